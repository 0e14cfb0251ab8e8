/*
 * Checks that the database file is created beside the test binaries and that inserting an existing
 * ticker again leaves the first stored row as it was.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PolygonLibrary.Types;
using Xunit;

namespace StockApp.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public async Task StoresStocksOncePerTickerAndFillsATable()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyDatabase.db");
            Database.CreateDatabaseIfNotExists();
            Assert.True(File.Exists(file));

            await Database.InsertStocksIntoDatabaseAsync(new List<Stock> { new Stock { Ticker = "DBT", Name = "First", Currency = "usd" } });
            // Single proves there is one row for the ticker, and its name and currency still come
            // from the first insert.
            await Database.InsertStocksIntoDatabaseAsync(new List<Stock> { new Stock { Ticker = "DBT", Name = "Second" } });

            var table = new DataTable();
            Database.UpdateStocksTable(table);
            DataRow row = table.Rows.Cast<DataRow>().Single(r => (string)r["Ticker"] == "DBT");
            Assert.Equal("First", row["Name"]);
            Assert.Equal("usd", row["Currency"]);
        }
    }
}
