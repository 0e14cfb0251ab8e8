/*
 * Shows details for the stock in a clicked grid row. On Load it reads the row's Ticker cell,
 * fetches the stock with PolygonApiClient.GetStockInfoAsync and fills the labels, which read
 * "Loading" until then. A returned Stock with a null Ticker, as after a request failure or an
 * empty result, switches the form to an unavailable message with a Close button. An empty row
 * closes the form after a notice. The chart button passes the fetched Stock to form_Chart.
 */
using PolygonLibrary;
using PolygonLibrary.Types;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StockApp {
    public class form_Info : Form {
        private System.Windows.Forms.Label label_StockTicker;
        private System.Windows.Forms.Label label_StockDescription;
        private System.Windows.Forms.Label label_StockAddress;
        private System.Windows.Forms.Button button_StockCharts;
        private System.Windows.Forms.Button button_CloseForm;
        private System.Windows.Forms.Label label_UnavailableStock;
        private System.ComponentModel.IContainer components = null;

        public Stock Stock { get; set; }
        public DataGridViewRow ClickedRow { get; set; }

        public form_Info(DataGridViewRow clickedRow) {
            InitializeComponent();
            ClickedRow = clickedRow;
        }

        private void UpdateTextLabels() {
            label_StockTicker.Text = Stock.Name ?? "No information to display";
            label_StockDescription.Text = Stock?.Description ?? "No information to display";
            label_StockAddress.Text = Stock?.Address?.Street ?? "No information to display";
        }

        private void chartButton_Click(object sender, EventArgs e) {
            form_Chart charts = new form_Chart(Stock);
            charts.Show();
        }

        /// <summary>
        /// The handler yields to the message loop at the await, so the form stays responsive and
        /// shows its Loading labels until the reply arrives.
        /// </summary>
        private async void infoForm_Load(object sender, EventArgs e) {
            string ticker = ClickedRow.Cells["Ticker"].Value?.ToString();
            if (!String.IsNullOrEmpty(ticker)) {
                Stock = await PolygonApiClient.GetStockInfoAsync(ClickedRow.Cells["Ticker"].Value.ToString());

                UpdateTextLabels();

                // This check comes after the labels are filled, so a failure Stock first shows the
                // fallback texts and then hides them. Hiding the chart button keeps that empty
                // Stock from reaching form_Chart.
                if (Stock?.Ticker == null) {
                    label_StockTicker.Visible = false;
                    label_StockDescription.Visible = false;
                    label_StockAddress.Visible = false;
                    button_StockCharts.Visible = false;
                    label_UnavailableStock.Show();
                    button_CloseForm.Show();
                }
            }
            else {
                // A null or empty Ticker cell, such as the grid's blank new row, ends up here
                // instead of sending a request.
                DialogResult result = MessageBox.Show("You clicked an empty row, bud", "Notification", MessageBoxButtons.OK);
                if (result == DialogResult.OK) {
                    this.Close();
                }
            }
        }

        private void closeFormButton_Click(object sender, EventArgs e) {
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label_StockTicker = new System.Windows.Forms.Label();
            this.label_StockDescription = new System.Windows.Forms.Label();
            this.label_StockAddress = new System.Windows.Forms.Label();
            this.button_StockCharts = new System.Windows.Forms.Button();
            this.button_CloseForm = new System.Windows.Forms.Button();
            this.label_UnavailableStock = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_StockTicker
            // 
            this.label_StockTicker.AutoSize = true;
            this.label_StockTicker.Location = new System.Drawing.Point(549, 7);
            this.label_StockTicker.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_StockTicker.Name = "label_StockTicker";
            this.label_StockTicker.Size = new System.Drawing.Size(45, 13);
            this.label_StockTicker.TabIndex = 0;
            this.label_StockTicker.Text = "Loading";
            // 
            // label_StockDescription
            // 
            this.label_StockDescription.Location = new System.Drawing.Point(41, 84);
            this.label_StockDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_StockDescription.MaximumSize = new System.Drawing.Size(519, 124);
            this.label_StockDescription.Name = "label_StockDescription";
            this.label_StockDescription.Size = new System.Drawing.Size(519, 124);
            this.label_StockDescription.TabIndex = 1;
            this.label_StockDescription.Text = "Loading";
            // 
            // label_StockAddress
            // 
            this.label_StockAddress.AutoSize = true;
            this.label_StockAddress.Location = new System.Drawing.Point(41, 228);
            this.label_StockAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_StockAddress.Name = "label_StockAddress";
            this.label_StockAddress.Size = new System.Drawing.Size(45, 13);
            this.label_StockAddress.TabIndex = 2;
            this.label_StockAddress.Text = "Loading";
            // 
            // button_stockCharts
            // 
            this.button_StockCharts.Location = new System.Drawing.Point(44, 392);
            this.button_StockCharts.Margin = new System.Windows.Forms.Padding(2);
            this.button_StockCharts.Name = "button_StockCharts";
            this.button_StockCharts.Size = new System.Drawing.Size(115, 36);
            this.button_StockCharts.TabIndex = 3;
            this.button_StockCharts.Text = "View Price Chart";
            this.button_StockCharts.UseVisualStyleBackColor = true;
            this.button_StockCharts.Click += new System.EventHandler(this.chartButton_Click);
            // 
            // button_CloseForm
            // 
            this.button_CloseForm.Location = new System.Drawing.Point(485, 200);
            this.button_CloseForm.Margin = new System.Windows.Forms.Padding(2);
            this.button_CloseForm.Name = "button_CloseForm";
            this.button_CloseForm.Size = new System.Drawing.Size(173, 144);
            this.button_CloseForm.TabIndex = 5;
            this.button_CloseForm.Text = "Close";
            this.button_CloseForm.UseVisualStyleBackColor = true;
            this.button_CloseForm.Visible = false;
            this.button_CloseForm.Click += new System.EventHandler(this.closeFormButton_Click);
            // 
            // label_UnavailableStock
            // 
            this.label_UnavailableStock.AutoSize = true;
            this.label_UnavailableStock.Location = new System.Drawing.Point(424, 170);
            this.label_UnavailableStock.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_UnavailableStock.Name = "label_UnavailableStock";
            this.label_UnavailableStock.Size = new System.Drawing.Size(308, 13);
            this.label_UnavailableStock.TabIndex = 6;
            this.label_UnavailableStock.Text = "Sorry, this stock is not available. Press the close button to return";
            this.label_UnavailableStock.Visible = false;
            // 
            // form_Info
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1172, 587);
            this.Controls.Add(this.label_UnavailableStock);
            this.Controls.Add(this.button_CloseForm);
            this.Controls.Add(this.button_StockCharts);
            this.Controls.Add(this.label_StockAddress);
            this.Controls.Add(this.label_StockDescription);
            this.Controls.Add(this.label_StockTicker);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "form_Info";
            this.Text = "Information";
            this.Load += new System.EventHandler(this.infoForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
