namespace StockApp
{
    partial class form_Chart
    {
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
        /// Required method for Designer support - - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chart_Stock = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.button_Day = new System.Windows.Forms.Button();
            this.button_Week = new System.Windows.Forms.Button();
            this.button_Month = new System.Windows.Forms.Button();
            this.dateTimePicker_Start = new System.Windows.Forms.DateTimePicker();
            this.label_Start = new System.Windows.Forms.Label();
            this.label_Interval = new System.Windows.Forms.Label();
            this.label_End = new System.Windows.Forms.Label();
            this.dateTimePicker_End = new System.Windows.Forms.DateTimePicker();
            this.button_Doji = new System.Windows.Forms.Button();
            this.button_Hammer = new System.Windows.Forms.Button();
            this.button_Neutral = new System.Windows.Forms.Button();
            this.button_Marubozu = new System.Windows.Forms.Button();
            this.button_Gravestone = new System.Windows.Forms.Button();
            this.button_Dragonfly = new System.Windows.Forms.Button();
            this.button_Bullish = new System.Windows.Forms.Button();
            this.button_Bearish = new System.Windows.Forms.Button();
            this.button_ClearPatterns = new System.Windows.Forms.Button();
            this.button_ClearFib = new System.Windows.Forms.Button();
            this.label_TotalBeauty = new System.Windows.Forms.Label();
            this.button_FindBetterBeauty = new System.Windows.Forms.Button();
            this.button_PeaksValleys = new System.Windows.Forms.Button();
            this.button_ClearValleyPeak = new System.Windows.Forms.Button();
            this.textBox_Volume = new System.Windows.Forms.TextBox();
            this.instructionsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart_Stock)).BeginInit();
            this.SuspendLayout();
            // 
            // chart_Stock
            // 
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.Name = "PriceArea";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 60F;
            chartArea1.Position.Width = 100F;
            chartArea2.AlignWithChartArea = "PriceArea";
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.Name = "VolumeArea";
            chartArea2.Position.Auto = false;
            chartArea2.Position.Height = 30F;
            chartArea2.Position.Width = 100F;
            chartArea2.Position.Y = 60F;
            chartArea3.AlignWithChartArea = "VolumeArea";
            chartArea3.AxisX.MajorGrid.Enabled = false;
            chartArea3.AxisX.MajorTickMark.Enabled = false;
            chartArea3.AxisY.MajorGrid.Enabled = false;
            chartArea3.AxisY.MajorTickMark.Enabled = false;
            chartArea3.Name = "BeautyArea";
            chartArea3.Position.Auto = false;
            chartArea3.Position.Height = 10F;
            chartArea3.Position.Width = 100F;
            chartArea3.Position.Y = 90F;
            this.chart_Stock.ChartAreas.Add(chartArea1);
            this.chart_Stock.ChartAreas.Add(chartArea2);
            this.chart_Stock.ChartAreas.Add(chartArea3);
            this.chart_Stock.Location = new System.Drawing.Point(139, 11);
            this.chart_Stock.Margin = new System.Windows.Forms.Padding(2);
            this.chart_Stock.Name = "chart_Stock";
            series1.ChartArea = "PriceArea";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick;
            series1.CustomProperties = "PriceDownColor=Red, PriceUpColor=Lime";
            series1.IsXValueIndexed = true;
            series1.LabelForeColor = System.Drawing.Color.White;
            series1.Name = "CandleStickSeries";
            series1.XValueMember = "Time";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series1.YValueMembers = "Low, High, Open, Close";
            series1.YValuesPerPoint = 4;
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series2.ChartArea = "VolumeArea";
            series2.IsXValueIndexed = true;
            series2.Name = "VolumeSeries";
            series2.XValueMember = "Time";
            series2.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series2.YValueMembers = "Volume";
            series2.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.UInt64;
            series3.ChartArea = "BeautyArea";
            series3.IsXValueIndexed = true;
            series3.Name = "BeautySeries";
            series3.XValueMember = "Time";
            series3.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series3.YValueMembers = "Beauty";
            series3.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            this.chart_Stock.Series.Add(series1);
            this.chart_Stock.Series.Add(series2);
            this.chart_Stock.Series.Add(series3);
            this.chart_Stock.Size = new System.Drawing.Size(1270, 644);
            this.chart_Stock.TabIndex = 0;
            this.chart_Stock.Text = "stockChart";
            title1.Font = new System.Drawing.Font("Times New Roman", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "StockTitle";
            this.chart_Stock.Titles.Add(title1);
            this.chart_Stock.Click += new System.EventHandler(this.chart_Stock_Click);
            // 
            // button_Day
            // 
            this.button_Day.Location = new System.Drawing.Point(1144, 677);
            this.button_Day.Margin = new System.Windows.Forms.Padding(2);
            this.button_Day.Name = "button_Day";
            this.button_Day.Size = new System.Drawing.Size(90, 36);
            this.button_Day.TabIndex = 1;
            this.button_Day.Text = "Day";
            this.button_Day.UseVisualStyleBackColor = true;
            this.button_Day.Click += new System.EventHandler(this.intervalButtons_Click);
            // 
            // button_Week
            // 
            this.button_Week.Location = new System.Drawing.Point(1053, 677);
            this.button_Week.Margin = new System.Windows.Forms.Padding(2);
            this.button_Week.Name = "button_Week";
            this.button_Week.Size = new System.Drawing.Size(88, 35);
            this.button_Week.TabIndex = 5;
            this.button_Week.Text = "Week";
            this.button_Week.UseVisualStyleBackColor = true;
            this.button_Week.Click += new System.EventHandler(this.intervalButtons_Click);
            // 
            // button_Month
            // 
            this.button_Month.Location = new System.Drawing.Point(973, 677);
            this.button_Month.Margin = new System.Windows.Forms.Padding(2);
            this.button_Month.Name = "button_Month";
            this.button_Month.Size = new System.Drawing.Size(76, 34);
            this.button_Month.TabIndex = 6;
            this.button_Month.Text = "Month";
            this.button_Month.UseVisualStyleBackColor = true;
            this.button_Month.Click += new System.EventHandler(this.intervalButtons_Click);
            // 
            // dateTimePicker_Start
            // 
            this.dateTimePicker_Start.Location = new System.Drawing.Point(295, 685);
            this.dateTimePicker_Start.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePicker_Start.Name = "dateTimePicker_Start";
            this.dateTimePicker_Start.Size = new System.Drawing.Size(189, 20);
            this.dateTimePicker_Start.TabIndex = 14;
            this.dateTimePicker_Start.Value = new System.DateTime(2024, 10, 14, 0, 0, 0, 0);
            // 
            // label_Start
            // 
            this.label_Start.AutoSize = true;
            this.label_Start.Location = new System.Drawing.Point(252, 686);
            this.label_Start.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Start.Name = "label_Start";
            this.label_Start.Size = new System.Drawing.Size(32, 13);
            this.label_Start.TabIndex = 15;
            this.label_Start.Text = "Start:";
            // 
            // label_Interval
            // 
            this.label_Interval.AutoSize = true;
            this.label_Interval.Location = new System.Drawing.Point(927, 689);
            this.label_Interval.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Interval.Name = "label_Interval";
            this.label_Interval.Size = new System.Drawing.Size(42, 13);
            this.label_Interval.TabIndex = 16;
            this.label_Interval.Text = "Interval";
            // 
            // label_End
            // 
            this.label_End.AutoSize = true;
            this.label_End.Location = new System.Drawing.Point(499, 689);
            this.label_End.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_End.Name = "label_End";
            this.label_End.Size = new System.Drawing.Size(29, 13);
            this.label_End.TabIndex = 18;
            this.label_End.Text = "End:";
            // 
            // dateTimePicker_End
            // 
            this.dateTimePicker_End.Location = new System.Drawing.Point(529, 684);
            this.dateTimePicker_End.Margin = new System.Windows.Forms.Padding(2);
            this.dateTimePicker_End.Name = "dateTimePicker_End";
            this.dateTimePicker_End.Size = new System.Drawing.Size(189, 20);
            this.dateTimePicker_End.TabIndex = 17;
            this.dateTimePicker_End.Value = new System.DateTime(2024, 10, 14, 0, 0, 0, 0);
            // 
            // button_Doji
            // 
            this.button_Doji.Location = new System.Drawing.Point(11, 349);
            this.button_Doji.Margin = new System.Windows.Forms.Padding(2);
            this.button_Doji.Name = "button_Doji";
            this.button_Doji.Size = new System.Drawing.Size(100, 19);
            this.button_Doji.TabIndex = 20;
            this.button_Doji.Text = "Dojis";
            this.button_Doji.UseVisualStyleBackColor = true;
            this.button_Doji.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Hammer
            // 
            this.button_Hammer.Location = new System.Drawing.Point(11, 325);
            this.button_Hammer.Margin = new System.Windows.Forms.Padding(2);
            this.button_Hammer.Name = "button_Hammer";
            this.button_Hammer.Size = new System.Drawing.Size(100, 19);
            this.button_Hammer.TabIndex = 21;
            this.button_Hammer.Text = "Hammers";
            this.button_Hammer.UseVisualStyleBackColor = true;
            this.button_Hammer.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Neutral
            // 
            this.button_Neutral.Location = new System.Drawing.Point(11, 282);
            this.button_Neutral.Margin = new System.Windows.Forms.Padding(2);
            this.button_Neutral.Name = "button_Neutral";
            this.button_Neutral.Size = new System.Drawing.Size(100, 19);
            this.button_Neutral.TabIndex = 22;
            this.button_Neutral.Text = "Neutrals";
            this.button_Neutral.UseVisualStyleBackColor = true;
            this.button_Neutral.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Marubozu
            // 
            this.button_Marubozu.Location = new System.Drawing.Point(11, 305);
            this.button_Marubozu.Margin = new System.Windows.Forms.Padding(2);
            this.button_Marubozu.Name = "button_Marubozu";
            this.button_Marubozu.Size = new System.Drawing.Size(100, 19);
            this.button_Marubozu.TabIndex = 23;
            this.button_Marubozu.Text = "Marubozus";
            this.button_Marubozu.UseVisualStyleBackColor = true;
            this.button_Marubozu.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Gravestone
            // 
            this.button_Gravestone.Location = new System.Drawing.Point(11, 395);
            this.button_Gravestone.Margin = new System.Windows.Forms.Padding(2);
            this.button_Gravestone.Name = "button_Gravestone";
            this.button_Gravestone.Size = new System.Drawing.Size(100, 19);
            this.button_Gravestone.TabIndex = 24;
            this.button_Gravestone.Text = "Gravestones";
            this.button_Gravestone.UseVisualStyleBackColor = true;
            this.button_Gravestone.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Dragonfly
            // 
            this.button_Dragonfly.Location = new System.Drawing.Point(11, 372);
            this.button_Dragonfly.Margin = new System.Windows.Forms.Padding(2);
            this.button_Dragonfly.Name = "button_Dragonfly";
            this.button_Dragonfly.Size = new System.Drawing.Size(100, 19);
            this.button_Dragonfly.TabIndex = 25;
            this.button_Dragonfly.Text = "Dragonflys";
            this.button_Dragonfly.UseVisualStyleBackColor = true;
            this.button_Dragonfly.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Bullish
            // 
            this.button_Bullish.BackColor = System.Drawing.Color.Lime;
            this.button_Bullish.Location = new System.Drawing.Point(11, 236);
            this.button_Bullish.Margin = new System.Windows.Forms.Padding(2);
            this.button_Bullish.Name = "button_Bullish";
            this.button_Bullish.Size = new System.Drawing.Size(100, 19);
            this.button_Bullish.TabIndex = 26;
            this.button_Bullish.Text = "Bullish";
            this.button_Bullish.UseVisualStyleBackColor = false;
            this.button_Bullish.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_Bearish
            // 
            this.button_Bearish.BackColor = System.Drawing.Color.Red;
            this.button_Bearish.Location = new System.Drawing.Point(11, 259);
            this.button_Bearish.Margin = new System.Windows.Forms.Padding(2);
            this.button_Bearish.Name = "button_Bearish";
            this.button_Bearish.Size = new System.Drawing.Size(100, 19);
            this.button_Bearish.TabIndex = 27;
            this.button_Bearish.Text = "Bearish";
            this.button_Bearish.UseVisualStyleBackColor = false;
            this.button_Bearish.Click += new System.EventHandler(this.button_Pattern_Click);
            // 
            // button_ClearPatterns
            // 
            this.button_ClearPatterns.Location = new System.Drawing.Point(11, 214);
            this.button_ClearPatterns.Margin = new System.Windows.Forms.Padding(2);
            this.button_ClearPatterns.Name = "button_ClearPatterns";
            this.button_ClearPatterns.Size = new System.Drawing.Size(100, 19);
            this.button_ClearPatterns.TabIndex = 28;
            this.button_ClearPatterns.Text = "Clear Patterns";
            this.button_ClearPatterns.UseVisualStyleBackColor = true;
            this.button_ClearPatterns.Click += new System.EventHandler(this.button_ClearPatterns_Click);
            // 
            // button_ClearFib
            // 
            this.button_ClearFib.Location = new System.Drawing.Point(11, 65);
            this.button_ClearFib.Margin = new System.Windows.Forms.Padding(2);
            this.button_ClearFib.Name = "button_ClearFib";
            this.button_ClearFib.Size = new System.Drawing.Size(104, 19);
            this.button_ClearFib.TabIndex = 29;
            this.button_ClearFib.Text = "Clear Fib";
            this.button_ClearFib.UseVisualStyleBackColor = true;
            this.button_ClearFib.Click += new System.EventHandler(this.button_ClearFib_Click);
            // 
            // label_TotalBeauty
            // 
            this.label_TotalBeauty.AutoSize = true;
            this.label_TotalBeauty.Location = new System.Drawing.Point(22, 641);
            this.label_TotalBeauty.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_TotalBeauty.Name = "label_TotalBeauty";
            this.label_TotalBeauty.Size = new System.Drawing.Size(73, 13);
            this.label_TotalBeauty.TabIndex = 30;
            this.label_TotalBeauty.Text = "Total Beauty :";
            // 
            // button_FindBetterBeauty
            // 
            this.button_FindBetterBeauty.Location = new System.Drawing.Point(11, 584);
            this.button_FindBetterBeauty.Margin = new System.Windows.Forms.Padding(2);
            this.button_FindBetterBeauty.Name = "button_FindBetterBeauty";
            this.button_FindBetterBeauty.Size = new System.Drawing.Size(100, 46);
            this.button_FindBetterBeauty.TabIndex = 31;
            this.button_FindBetterBeauty.Text = "Find Better Beauty";
            this.button_FindBetterBeauty.UseVisualStyleBackColor = true;
            this.button_FindBetterBeauty.Click += new System.EventHandler(this.button_FindBetterBeauty_Click);
            // 
            // button_PeaksValleys
            // 
            this.button_PeaksValleys.Location = new System.Drawing.Point(11, 102);
            this.button_PeaksValleys.Margin = new System.Windows.Forms.Padding(2);
            this.button_PeaksValleys.Name = "button_PeaksValleys";
            this.button_PeaksValleys.Size = new System.Drawing.Size(104, 39);
            this.button_PeaksValleys.TabIndex = 32;
            this.button_PeaksValleys.Text = "Show Peaks and Valleys";
            this.button_PeaksValleys.UseVisualStyleBackColor = true;
            this.button_PeaksValleys.Click += new System.EventHandler(this.button_PeaksValleys_Click);
            // 
            // button_ClearValleyPeak
            // 
            this.button_ClearValleyPeak.Location = new System.Drawing.Point(11, 142);
            this.button_ClearValleyPeak.Margin = new System.Windows.Forms.Padding(2);
            this.button_ClearValleyPeak.Name = "button_ClearValleyPeak";
            this.button_ClearValleyPeak.Size = new System.Drawing.Size(104, 49);
            this.button_ClearValleyPeak.TabIndex = 33;
            this.button_ClearValleyPeak.Text = "Hide Valleys and Peaks";
            this.button_ClearValleyPeak.UseVisualStyleBackColor = true;
            this.button_ClearValleyPeak.Click += new System.EventHandler(this.button_ClearValleyPeak_Click);
            // 
            // textBox_Volume
            // 
            this.textBox_Volume.Location = new System.Drawing.Point(12, 472);
            this.textBox_Volume.Name = "textBox_Volume";
            this.textBox_Volume.ReadOnly = true;
            this.textBox_Volume.Size = new System.Drawing.Size(99, 20);
            this.textBox_Volume.TabIndex = 35;
            this.textBox_Volume.Text = "Volume";
            this.textBox_Volume.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // instructionsButton
            // 
            this.instructionsButton.BackColor = System.Drawing.SystemColors.Info;
            this.instructionsButton.Location = new System.Drawing.Point(11, 24);
            this.instructionsButton.Name = "instructionsButton";
            this.instructionsButton.Size = new System.Drawing.Size(100, 36);
            this.instructionsButton.TabIndex = 36;
            this.instructionsButton.Text = "See Instructions";
            this.instructionsButton.UseVisualStyleBackColor = false;
            this.instructionsButton.Click += new System.EventHandler(this.button_Instruction_Pressed);
            this.instructionsButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Instruction_Pressed);
            // 
            // form_Chart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1453, 748);
            this.Controls.Add(this.instructionsButton);
            this.Controls.Add(this.textBox_Volume);
            this.Controls.Add(this.button_ClearValleyPeak);
            this.Controls.Add(this.button_PeaksValleys);
            this.Controls.Add(this.button_FindBetterBeauty);
            this.Controls.Add(this.label_TotalBeauty);
            this.Controls.Add(this.button_ClearFib);
            this.Controls.Add(this.button_ClearPatterns);
            this.Controls.Add(this.button_Bearish);
            this.Controls.Add(this.button_Bullish);
            this.Controls.Add(this.button_Dragonfly);
            this.Controls.Add(this.button_Gravestone);
            this.Controls.Add(this.button_Marubozu);
            this.Controls.Add(this.button_Neutral);
            this.Controls.Add(this.button_Hammer);
            this.Controls.Add(this.button_Doji);
            this.Controls.Add(this.label_End);
            this.Controls.Add(this.dateTimePicker_End);
            this.Controls.Add(this.label_Interval);
            this.Controls.Add(this.label_Start);
            this.Controls.Add(this.dateTimePicker_Start);
            this.Controls.Add(this.button_Month);
            this.Controls.Add(this.button_Week);
            this.Controls.Add(this.button_Day);
            this.Controls.Add(this.chart_Stock);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "form_Chart";
            this.Text = "Chart";
            ((System.ComponentModel.ISupportInitialize)(this.chart_Stock)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
