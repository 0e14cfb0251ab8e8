/*
 * Drives form_Search and the form_Info it opens as a user would, through Ui's reflection helpers
 * that read private controls by field name and call private handlers directly. Each test opens its
 * own form, waits for the asynchronous load to fill the grid, then checks grid rows, stored stocks
 * or a failure's message box. All tests share one database file, so rows one test inserts appear
 * in later grids.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolygonLibrary.Types;
using Xunit;

namespace StockApp.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Opens the Search window as Program.Main does and waits for the relay's stocks.
        /// </summary>
        private static async Task<form_Search> Open()
        {
            var form = new form_Search();
            form.Show();
            // Show returns at once and the grid fills asynchronously; 100 is the relay's
            // unfiltered list size, and >= allows extra rows already stored.
            await Ui.Until(() => Grid(form).Rows.Count >= 100);
            return form;
        }

        private static DataGridView Grid(form_Search form) => Ui.Get<DataGridView>(form, "dataGridView_Stocks");

        private static List<string> Column(form_Search form, string name)
            => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value?.ToString()).ToList();

        private static void Type(form_Search form, string box, string text)
        {
            var textBox = Ui.Get<TextBox>(form, box);
            // The click handler runs first with the text box as sender, as a real click precedes
            // typing; setting Text then filters.
            Ui.Call(form, "searchTextBox_Click", textBox, System.EventArgs.Empty);
            textBox.Text = text;
        }

        private static List<string> StoredTickers()
        {
            var table = new DataTable();
            // Reads saved tickers from the database rather than the grid, so a filtered grid
            // doesn't hide them.
            Database.UpdateStocksTable(table);
            return table.Rows.Cast<DataRow>().Select(r => (string)r["Ticker"]).ToList();
        }

        [Fact]
        public void OpeningListsAndStoresTheRelaysStocks()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                Assert.Contains("AAPL", Column(form, "Ticker"));
                Assert.Contains("Apple Inc.", Column(form, "Name"));
                Assert.Contains("AAPL", StoredTickers());
                form.Close();
            });
        }

        [Fact]
        public void AnUnreachableRelayShowsTheFailureBoxOnOpeningAndOnSearch()
        {
            Ui.Run(() => Ui.WithoutRelay(async () =>
            {
                // The wait starts before Show because opening the form already raises the failure
                // box; a second wait covers the search button's request.
                var box = Ui.CloseBox();
                var form = new form_Search();
                form.Show();
                Assert.Equal("Polygon.io Request Failure", await box);
                box = Ui.CloseBox();
                Ui.Click(form, "button_SearchStocks");
                Assert.Equal("Polygon.io Request Failure", await box);
                form.Close();
            }));
        }

        [Fact]
        public void NameFilterKeepsNamesContainingTheRaisedText()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                // The filter applies without waiting, and the lowercase text keeps the same four
                // tickers the relay search returns.
                Type(form, "textBox_NameSearch", "micro");
                Assert.Equal(new[] { "AMD", "MCHP", "MSFT", "MU" }, Column(form, "Ticker").OrderBy(t => t));
                form.Close();
            });
        }

        [Fact]
        public void TickerFilterKeepsOnlyTheWholeTicker()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                Type(form, "textBox_TickerSearch", "aapl");
                Assert.Equal(new[] { "AAPL" }, Column(form, "Ticker"));
                // Matching ignores case but needs the whole ticker, so a three-letter prefix
                // leaves the grid empty.
                Type(form, "textBox_TickerSearch", "aap");
                Assert.Empty(Column(form, "Ticker"));
                form.Close();
            });
        }

        [Fact]
        public void SearchButtonAddsWhatOnlyTheRelaysSearchFinds()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                // The ticker is absent after loading, so only the button's relay search can add
                // it; it arrives asynchronously and is also saved.
                Assert.DoesNotContain("ZTS", Column(form, "Ticker"));
                Type(form, "textBox_NameSearch", "zoetis");
                Ui.Click(form, "button_SearchStocks");
                await Ui.Until(() => Column(form, "Ticker").Contains("ZTS"));
                Assert.Contains("ZTS", StoredTickers());
                form.Close();
            });
        }

        [Fact]
        public void ClickingARowShowsThatStock()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                Type(form, "textBox_TickerSearch", "MSFT");
                // The handler is called for row 0, the only row after filtering; it opens
                // form_Info, whose labels fill asynchronously.
                Ui.Call(form, "stockDataGridView_CellClick", Grid(form), new DataGridViewCellEventArgs(0, 0));
                var info = Ui.Open<form_Info>();
                await Ui.Until(() => Ui.Get<Label>(info, "label_StockTicker").Text == "Microsoft Corporation");
                Assert.StartsWith("Develops", Ui.Get<Label>(info, "label_StockDescription").Text);
                Assert.Equal("One Microsoft Way", Ui.Get<Label>(info, "label_StockAddress").Text);
                info.Close();
                form.Close();
            });
        }

        [Fact]
        public void RowsOfUnknownOrMissingTickersGiveNoStock()
        {
            Ui.Run(async () =>
            {
                // Both tickers are stored before the form opens, so they appear as grid rows that
                // no relay lookup can satisfy.
                await Database.InsertStocksIntoDatabaseAsync(new List<Stock> { new Stock { Ticker = "QQQZ", Name = "Unknown" }, new Stock { Ticker = "", Name = "Blank" } });
                var form = await Open();
                Type(form, "textBox_TickerSearch", "qqqz");
                var box = Ui.CloseBox();
                // form_Info still opens for the unknown ticker; after the failure box it shows
                // only the unavailable label and a close button, which disposes it.
                Ui.Call(form, "stockDataGridView_CellClick", Grid(form), new DataGridViewCellEventArgs(0, 0));
                var info = Ui.Open<form_Info>();
                Assert.Equal("Polygon.io Request Failure", await box);
                await Ui.Until(() => Ui.Get<Label>(info, "label_UnavailableStock").Visible);
                Assert.True(Ui.Get<Button>(info, "button_CloseForm").Visible);
                Assert.False(Ui.Get<Button>(info, "button_StockCharts").Visible);
                Ui.Click(info, "button_CloseForm");
                Assert.True(info.IsDisposed);

                // An empty filter keeps just the blank-ticker row, matching whole-ticker equality.
                Type(form, "textBox_TickerSearch", "");
                Assert.Equal(new[] { "" }, Column(form, "Ticker"));
                box = Ui.CloseBox();
                // A blank ticker gets a notification box instead of a lookup, and the form_Info
                // found afterwards is already disposed.
                Ui.Call(form, "stockDataGridView_CellClick", Grid(form), new DataGridViewCellEventArgs(0, 0));
                Assert.Equal("Notification", await box);
                Assert.True(Ui.Open<form_Info>().IsDisposed);
                form.Close();
            });
        }

        [Fact]
        public void HelpShowsTheInformationBox()
        {
            Ui.Run(async () =>
            {
                var form = new form_Search();
                var box = Ui.CloseBox();
                // The handler runs with a null sender on a form never shown, needing neither.
                Ui.Call(form, "appInfoButton_Click", null, System.EventArgs.Empty);
                Assert.Equal("Stock Forms Information", await box);
                form.Dispose();
            });
        }
    }
}
