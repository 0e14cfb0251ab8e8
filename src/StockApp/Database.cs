/*
 * Stores ticker records in an SQLite file beside the executable and loads them back into a
 * DataTable. CreateDatabaseIfNotExists only makes the file, and the Stocks table is created only
 * by InsertStocksIntoDatabaseAsync. UpdateStocksTable's SELECT therefore fails until at least one
 * insert call has run. Each method opens and disposes its own connection, so no connection is
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using PolygonLibrary.Types;
using System.Data.SQLite;


namespace StockApp
{
    public class Database
    {
        private static string DatabaseFileName { get; } = "MyDatabase.db";
        private static string DatabaseFilePath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DatabaseFileName);
        private static string ConnectionString { get; } = $"Data Source={DatabaseFilePath};Version=3;";

        private static void CreateStocksTable(SQLiteConnection connection)
        {
            // IF NOT EXISTS lets this run on every insert call. SQLite does not enforce the
            // NVARCHAR lengths, so longer values are stored whole.
            string createTableQuery = @"
                CREATE TABLE IF NOT EXISTS Stocks (
                    Ticker NVARCHAR(10) PRIMARY KEY,
                    Name NVARCHAR(255),
                    PrimaryExchange NVARCHAR(255),
                    Type NVARCHAR(50),
                    Market NVARCHAR(50),
                    Currency NVARCHAR(10)
                );";

            using (SQLiteCommand command = new SQLiteCommand(createTableQuery, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public static async Task InsertStocksIntoDatabaseAsync(List<Stock> stocks)
        {
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                CreateStocksTable(connection);

                foreach (Stock stock in stocks)
                {
                    // INSERT OR IGNORE skips any stock whose Ticker is already stored, so an
                    // existing row is never updated, and the first of two equal tickers in one
                    // list wins. Each INSERT commits on its own in SQLite's autocommit mode, so
                    // rows written before a failure stay.
                    string query = @"
                        INSERT OR IGNORE INTO Stocks 
                        (Ticker, Name, PrimaryExchange, Type, Market, Currency) 
                        VALUES 
                        (@Ticker, @Name, @PrimaryExchange, @Type, @Market, @Currency);";

                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        // Values travel as parameters rather than SQL text, so names containing
                        // quotes are stored as given.
                        command.Parameters.AddWithValue("@Ticker", stock.Ticker);
                        command.Parameters.AddWithValue("@Name", stock.Name);
                        command.Parameters.AddWithValue("@PrimaryExchange", stock.PrimaryExchange);
                        command.Parameters.AddWithValue("@Type", stock.Type);
                        command.Parameters.AddWithValue("@Market", stock.Market);
                        command.Parameters.AddWithValue("@Currency", stock.Currency);

                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
        }

        public static void UpdateStocksTable(DataTable table)
        {
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();

                string query = "SELECT * FROM Stocks";
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(query, connection))
                {
                    // Fill adds the selected rows, and if the DataTable has no columns yet it
                    // first creates one for each Stocks column.
                    adapter.Fill(table);
                }
            }
        }

        public static void CreateDatabaseIfNotExists()
        {
            // An existing file is left as it is, so stored stocks survive restarts.
            if (!File.Exists(DatabaseFilePath))
            {
                SQLiteConnection.CreateFile(DatabaseFilePath);
            }
        }
    }
}
