namespace StockApp
{
    partial class form_Search
    {
        private System.Windows.Forms.DataGridView dataGridView_Stocks;
        private System.Windows.Forms.TextBox textBox_TickerSearch;
        private System.Windows.Forms.Button button_SearchStocks;
        private System.Windows.Forms.TextBox textBox_NameSearch;
        private System.Windows.Forms.Label label_Ticker;
        private System.Windows.Forms.Label label_Name;
        private System.Windows.Forms.Button appInfoButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView_Stocks = new System.Windows.Forms.DataGridView();
            this.textBox_TickerSearch = new System.Windows.Forms.TextBox();
            this.button_SearchStocks = new System.Windows.Forms.Button();
            this.textBox_NameSearch = new System.Windows.Forms.TextBox();
            this.label_Ticker = new System.Windows.Forms.Label();
            this.label_Name = new System.Windows.Forms.Label();
            this.appInfoButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Stocks)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_Stocks
            // 
            this.dataGridView_Stocks.AllowUserToAddRows = false;
            this.dataGridView_Stocks.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            this.dataGridView_Stocks.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            this.dataGridView_Stocks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_Stocks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Stocks.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_Stocks.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_Stocks.Location = new System.Drawing.Point(182, 174);
            this.dataGridView_Stocks.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridView_Stocks.Name = "dataGridView_Stocks";
            this.dataGridView_Stocks.ReadOnly = true;
            this.dataGridView_Stocks.RowHeadersWidth = 51;
            this.dataGridView_Stocks.RowTemplate.Height = 34;
            this.dataGridView_Stocks.Size = new System.Drawing.Size(864, 378);
            this.dataGridView_Stocks.TabIndex = 2;
            this.dataGridView_Stocks.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.stockDataGridView_CellClick);
            // 
            // textBox_TickerSearch
            // 
            this.textBox_TickerSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_TickerSearch.Location = new System.Drawing.Point(382, 73);
            this.textBox_TickerSearch.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_TickerSearch.Name = "textBox_TickerSearch";
            this.textBox_TickerSearch.Size = new System.Drawing.Size(261, 38);
            this.textBox_TickerSearch.TabIndex = 4;
            this.textBox_TickerSearch.Click += new System.EventHandler(searchTextBox_Click);
            this.textBox_TickerSearch.TextChanged += new System.EventHandler(searchTextBox_TextChanged);
            // 
            // button_SearchStocks
            // 
            this.button_SearchStocks.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SearchStocks.Location = new System.Drawing.Point(663, 63);
            this.button_SearchStocks.Margin = new System.Windows.Forms.Padding(2);
            this.button_SearchStocks.Name = "button_SearchStocks";
            this.button_SearchStocks.Size = new System.Drawing.Size(238, 107);
            this.button_SearchStocks.TabIndex = 5;
            this.button_SearchStocks.Text = "Search";
            this.button_SearchStocks.UseVisualStyleBackColor = true;
            this.button_SearchStocks.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // textBox_NameSearch
            // 
            this.textBox_NameSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_NameSearch.Location = new System.Drawing.Point(382, 115);
            this.textBox_NameSearch.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_NameSearch.Name = "textBox_NameSearch";
            this.textBox_NameSearch.Size = new System.Drawing.Size(261, 38);
            this.textBox_NameSearch.TabIndex = 6;
            this.textBox_NameSearch.Click += new System.EventHandler(searchTextBox_Click);
            this.textBox_NameSearch.TextChanged += new System.EventHandler(searchTextBox_TextChanged);
            // 
            // label_Ticker
            // 
            this.label_Ticker.AutoSize = true;
            this.label_Ticker.Location = new System.Drawing.Point(336, 84);
            this.label_Ticker.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Ticker.Name = "label_Ticker";
            this.label_Ticker.Size = new System.Drawing.Size(37, 13);
            this.label_Ticker.TabIndex = 7;
            this.label_Ticker.Text = "Ticker";
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new System.Drawing.Point(338, 129);
            this.label_Name.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new System.Drawing.Size(35, 13);
            this.label_Name.TabIndex = 8;
            this.label_Name.Text = "Name";
            // 
            // appInfoButton
            // 
            this.appInfoButton.BackColor = System.Drawing.SystemColors.Info;
            this.appInfoButton.Location = new System.Drawing.Point(551, 7);
            this.appInfoButton.Name = "appInfoButton";
            this.appInfoButton.Size = new System.Drawing.Size(188, 51);
            this.appInfoButton.TabIndex = 9;
            this.appInfoButton.Text = "Help/Info";
            this.appInfoButton.UseVisualStyleBackColor = false;
            this.appInfoButton.Click += new System.EventHandler(this.appInfoButton_Click);
            // 
            // form_Search
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1288, 582);
            this.Controls.Add(this.appInfoButton);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.label_Ticker);
            this.Controls.Add(this.textBox_NameSearch);
            this.Controls.Add(this.button_SearchStocks);
            this.Controls.Add(this.textBox_TickerSearch);
            this.Controls.Add(this.dataGridView_Stocks);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "form_Search";
            this.Text = "Search";
            this.Load += new System.EventHandler(this.searchForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Stocks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
