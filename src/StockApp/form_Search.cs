/*
 * Runs the main search window. Stock lists fetched through PolygonApiClient go to UpdateState,
 * which stores them via Database, passes MyTable to Database.UpdateStocksTable, binds the table to
 * the grid and then filters it with Search. MyTable, keyed on Ticker, and LastTypedTextbox, which
 * chooses name or ticker filtering, are the shared state. Clicking a grid row opens a form_Info
 * for that row.
 */
using PolygonLibrary;
using PolygonLibrary.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace StockApp
{
    public partial class form_Search : Form
    {
        /// <summary>
        /// Keyed on the Ticker column set in SetPrimaryKey, so two rows with the same ticker cannot
        /// coexist in it.
        /// </summary>
        public DataTable MyTable { get; set; } = new DataTable();
        private TextBox LastTypedTextbox { get; set; }
        public form_Search()
        {
            InitializeComponent();
            SetPrimaryKey();
            // Starts in name mode, so the first Search after loading filters by an empty name and
            // shows every row.
            this.LastTypedTextbox = this.textBox_NameSearch;
        }

        private void SetPrimaryKey()
        {
            var pk = new DataColumn[1];
            var column = new DataColumn
            {
                DataType = System.Type.GetType("System.String"),
                ColumnName = "Ticker",
            };
            MyTable.Columns.Add(column);
            pk[0] = column;
            MyTable.PrimaryKey = pk;
        }

        private async void searchForm_Load(object sender, EventArgs e)
        {
            List<Stock> stocks = await PolygonApiClient.GetTickersAsync("");
            UpdateState(stocks);
        }

        private void stockDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header report RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = this.dataGridView_Stocks.Rows[e.RowIndex];
                Form infoForm = new form_Info(row);
                infoForm.Show();
            }
        }

        private async void searchButton_Click(object sender, EventArgs e)
        {
            List<Stock> stocks;
            // Both branches query the client with the text of whichever box was clicked last.
            if(LastTypedTextbox == textBox_TickerSearch)
            {
                string searchTerm = textBox_TickerSearch.Text;
                stocks = await PolygonApiClient.GetTickersAsync(searchTerm);
            }
            else
            {
                string searchTerm = textBox_NameSearch.Text;
                stocks = await PolygonApiClient.GetTickersAsync(searchTerm);
            }
            UpdateState(stocks);
        }

        private async void UpdateState(List<Stock> stocks)
        {
            try
            {
                // The stocks are stored first, then MyTable is refreshed from Database before
                // binding, and Search narrows the bound view to the current filter. Any failure in
                // these steps is shown in a message box instead of escaping this async void
                // method.
                await Database.InsertStocksIntoDatabaseAsync(stocks);
                Database.UpdateStocksTable(MyTable);
                dataGridView_Stocks.DataSource = MyTable.AsDataView();

                Search();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void Search()
        {
            if (LastTypedTextbox == textBox_NameSearch)
            {
                //Search by name
                string searchTerm = CapitalizeFirstChar(textBox_NameSearch.Text);
                // Matching is case-sensitive after only the first letter is raised: "apple"
                // becomes "Apple" and matches "Apple Inc." but not "Pineapple Co.". Empty text
                // matches every name.
                EnumerableRowCollection<DataRow> searchedStocks = MyTable.AsEnumerable().Where(stock => stock.Field<string>("Name").Contains(searchTerm));
                dataGridView_Stocks.DataSource = searchedStocks.AsDataView();
            }
            else
            {
                //Search by ticker
                string searchTerm = textBox_TickerSearch.Text.ToUpper();
                // Ticker matching is exact after upper-casing, so "aapl" finds only "AAPL", and
                // empty text finds no row with a non-empty ticker.
                EnumerableRowCollection<DataRow> searchedStocks = MyTable.AsEnumerable().Where(stock => stock.Field<string>("Ticker").Equals(searchTerm));
                dataGridView_Stocks.DataSource = searchedStocks.AsDataView();
            }
        }

        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Fires for typing and also for the clears done in searchTextBox_Click.
            if(sender is TextBox) { Search(); };
        }

        public string CapitalizeFirstChar(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            // Convert the first character to uppercase and concatenate with the rest of the string
            return char.ToUpper(input[0]) + input.Substring(1);
        }

        private void searchTextBox_Click(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if( textBox != null )
            {
                if (textBox == this.textBox_NameSearch) 
                {
                    // The mode is set before the other box is cleared, because clearing raises
                    // TextChanged and that Search must already use the new mode.
                    this.LastTypedTextbox = this.textBox_NameSearch;
                    this.textBox_TickerSearch.Text = "";
                    Search();
                }
                else
                {
                    this.LastTypedTextbox = this.textBox_TickerSearch;
                    this.textBox_NameSearch.Text = "";
                    Search();
                }
            }
        }

        private void appInfoButton_Click(object sender, EventArgs e)
        {
            string message = "This application gets stock information in real time\r\nusing Polygon.io API. When application is started, 100\r\nstocks appear. If there is a specific stock you're looking\r\nfor type the name in the Name field. If it doesnt show up\r\ninitially, click the search button. When you find the stock you \r\nwant click it.";
            MessageBox.Show(message, "Stock Forms Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
