/*
 * Shows one stock's candlesticks for a chosen interval and date range in three stacked chart areas
 * (price, volume, beauty), and lets the user mark candle patterns, peak and valley lines, and
 * Fibonacci retracements. An interval button fetches prices, caching them per interval, then
 * filters them by the date pickers, rescales the price axis, rebuilds the peak and valley lines
 * and rebinds the chart. Clicking two candles draws six Fibonacci levels and scores every candle
 * by how many of its values fall within 0.5% of a level. "Find Better Beauty" then tries each
 * later candle as the second endpoint and keeps the best-scoring one. The handlers share the
 * selection lists, fibLevels and OriginalBeauty, and find annotations by name prefix ("Peak_",
 * "Valley_", "Fib_", pattern name) or by Tag ("Peak", "Valley", "Hit").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using PolygonLibrary.Types;
using static PolygonLibrary.PolygonApiClient;
using System.Drawing;

namespace StockApp
{
    public partial class form_Chart : Form
    {
        private System.Windows.Forms.DataVisualization.Charting.Chart chart_Stock;
        private Button button_Day;
        private Button button_Week;
        private Button button_Month;
        private DateTimePicker dateTimePicker_Start;
        private Label label_Interval;
        private Label label_Start;
        private Label label_End;
        private DateTimePicker dateTimePicker_End;
        private Button button_Doji;
        private Button button_Hammer;
        private Button button_Neutral;
        private Button button_Marubozu;
        private Button button_Gravestone;
        private Button button_Dragonfly;
        private Button button_Bullish;
        private Button button_Bearish;
        private Button button_ClearPatterns;
        private Button button_ClearFib;
        private Label label_TotalBeauty;
        private Button button_FindBetterBeauty;
        private Button button_PeaksValleys;
        private Button button_ClearValleyPeak;
        /// <summary>
        /// Supplies Ticker for fetching prices and Name for the no-prices message.
        /// </summary>
        private Stock Stock { get; set; }
        /// <summary>
        /// Null until the first interval click, which is why button_Pattern_Click checks it. It is
        /// the chart's data source, so index i here matches point i of every series.
        /// </summary>
        public List<SmartCandleStick> FilteredCandleSticks { get; set; }
        /// <summary>
        /// Keyed by the lowercased interval button text ("day", "week", "month"), so each interval
        /// is fetched at most once per form.
        /// </summary>
        private Dictionary<string, List<SmartCandleStick>> CandleStickDictionary { get; set; } = new Dictionary<string, List<SmartCandleStick>>();
        /// <summary>
        /// The one or two clicked candle points. It is filled in step with PressedPoints and
        /// SelectedIndices, one entry per accepted click.
        /// </summary>
        private List<DataPoint> SelectedDataPoints { get; set; } = new List<DataPoint>();
        /// <summary>
        /// Mouse pixel positions of the clicks. Screen y grows downward, so a smaller y means a
        /// click higher on the chart, and that is how the trend direction is inferred.
        /// </summary>
        private List<(double x, double y)> PressedPoints { get; set; } = new List<(double x, double y)>();
        /// <summary>
        /// Series point indices of the clicked candles. They are used to re-fetch points after
        /// rebinding and to bound the validation loops.
        /// </summary>
        private List<int> SelectedIndices { get; set; } = new List<int>();
        /// <summary>
        /// The current Fibonacci prices. Beauty reads them, and ClearFibInfo or FindBetterBeauty
        /// resets them.
        /// </summary>
        private List<double> fibLevels = new List<double>();
        private TextBox textBox_Volume;
        private Button instructionsButton;
        /// <summary>
        /// Total beauty of the user's own selection, set by Beauties. It is the baseline that
        /// FindBetterBeauty must strictly beat.
        /// </summary>
        private double OriginalBeauty { get; set; } = 0.0;
        public form_Chart(Stock stock)
        {
            // Must run first because it creates the date pickers that the next call configures. No
            // prices are loaded until an interval button is pressed.
            InitializeComponent();
            InitializeDatePickers();
            Stock = stock;
        }

        /// <summary>
        /// Both pickers are limited to a window from two years ago up to one week ago. Start
        /// defaults to three months back and End to one week back.
        /// </summary>
        private void InitializeDatePickers()
        {
            dateTimePicker_Start.Value = DateTime.Now.AddMonths(-3);
            dateTimePicker_Start.MinDate = DateTime.Now.AddYears(-2);
            dateTimePicker_Start.MaxDate = DateTime.Now.AddDays(-7);

            dateTimePicker_End.Value = DateTime.Now.AddDays(-7);
            dateTimePicker_End.MinDate = DateTime.Now.AddYears(-2);
            dateTimePicker_End.MaxDate = DateTime.Now.AddDays(-7);
        }

        /// <summary>
        /// Shared by the Day, Week and Month buttons. The button text, lowercased, is the interval
        /// key passed to GetPrices.
        /// </summary>
        private async void intervalButtons_Click(object sender, EventArgs e)
        {
            // Any earlier two-click selection is dropped because the candle indices change with
            // the new data.
            SelectedDataPoints.Clear();
            PressedPoints.Clear();
            if (!IsDatePickersValid())
            {
                ShowInvalidDatePickerRangeMessageBox();
                return;
            }
            await GetPrices((sender as Button)?.Text.ToLower());
            // With no candles in the range the method returns before rebinding, so the chart keeps
            // showing the previous data.
            if (!FilteredCandleSticks.Any())
            {
                ShowNoPricesAvailableMessageBox();
                return;
            }
            // Order matters. The axis is scaled to the new data, old lines and hit markers are
            // removed, new peak and valley lines are built from the new list, and then the data is
            // bound. ClearFibInfo then binds again and resets the Fibonacci state.
            ConfigureChartAxes();
            ClearAnnotations("Peak");
            ClearAnnotations("Valley");
            RemoveHits();
            GetValleysAndPeaks(out List<int> peaks, out List<int> valleys);
            AddLinesToChart(peaks, valleys);
            BindDataToCharts();
            ClearFibInfo();
        }

        /// <summary>
        /// Pads the price axis by 1% of each extreme so the highest and lowest wicks are not drawn
        /// on the edge. For example, low 50 and high 200 give an axis from 49.5 to 202.
        /// </summary>
        private void ConfigureChartAxes()
        {
            decimal max = FilteredCandleSticks.Max(d => d.High);
            decimal min = FilteredCandleSticks.Min(p => p.Low);
            chart_Stock.ChartAreas["PriceArea"]
                .AxisY.Minimum = (double)(min - (min * 0.01m));
            chart_Stock.ChartAreas["PriceArea"]
                .AxisY.Maximum = (double)(max + (max * 0.01m));
        }

        /// <summary>
        /// Binding fills all three series from the designer's member names. CandleStickSeries
        /// YValues come in the order Low, High, Open, Close, which is why other code reads index 0
        /// as Low, 1 as High and 3 as Close.
        /// </summary>
        private void BindDataToCharts()
        {
            chart_Stock.DataSource = FilteredCandleSticks;
            chart_Stock.DataBind();
        }

        /// <summary>
        /// Rebinding replaces the series points, so each given annotation anchored to a current
        /// point is moved to the new point at the same index.
        /// </summary>
        private void BindDataToChartsKeepingAnchors(IEnumerable<Annotation> annotations)
        {
            // Positions are recorded before binding. Annotations that are not anchored to a
            // current candle point keep their anchors unchanged.
            var points = chart_Stock.Series["CandleStickSeries"].Points;
            var anchors = annotations.Where(a => points.Contains(a.AnchorDataPoint))
                .Select(a => (annotation: a, index: points.IndexOf(a.AnchorDataPoint))).ToList();
            BindDataToCharts();
            foreach (var anchor in anchors)
            {
                // Points is the same collection after binding, so the stored index picks the new
                // point. This relies on the rebound data having at least as many points as before,
                // as in both callers.
                anchor.annotation.AnchorDataPoint = points[anchor.index];
            }
        }

        /// <summary>
        /// Peak and valley lines are named with their list position, and the prefix lets
        /// ClearAnnotations find them. They start hidden until "Show Peaks and Valleys" is pressed.
        /// </summary>
        private void AddLinesToChart(List<int> peaks, List<int> valleys)
        {
            ClearAnnotations("Peak");
            ClearAnnotations("Valley");

            for (int i = 0; i < peaks.Count; i++)
            {
                // Peaks are drawn at the candle's High and valleys at its Low. CheckIfValleyOrPeak
                // later compares against these same prices.
                decimal value = FilteredCandleSticks[peaks[i]].High;
                chart_Stock.Annotations.Add(CreateHorizontalAnnotation(true, (double)value, i));
            }

            for (int i = 0; i < valleys.Count; i++)
            {
                decimal value = FilteredCandleSticks[valleys[i]].Low;
                chart_Stock.Annotations.Add(CreateHorizontalAnnotation(false, (double)value, i));
            }
            // New lines start hidden even if they were shown before the data changed.
            HideValleysAndPeaks();
        }

        /// <summary>
        /// Finds local extremes by strict comparison with direct neighbours. An inner candle is a
        /// peak when both neighbours have lower Highs, and a valley when both have higher Lows. The
        /// ends are compared with their single neighbour, and equal neighbours make neither. For
        /// example, Highs 10, 12, 11 make only index 1 a peak. An empty list returns two empty
        /// lists.
        /// </summary>
        public void GetValleysAndPeaks(out List<int> peakIndexes, out List<int> valleyIndexes)
        {
            peakIndexes = new List<int>();
            valleyIndexes = new List<int>();

            // A single candle has no neighbour, and the loop's i + 1 access would fail on it.
            if (FilteredCandleSticks.Count == 1)
            {
                peakIndexes.Add(0);  // Single candlestick is both peak and valley
                valleyIndexes.Add(0);
                return;
            }

            for (int i = 0; i < FilteredCandleSticks.Count; i++)
            {
                bool isFirst = i == 0;
                bool isLast = i == FilteredCandleSticks.Count - 1;
                if (isFirst)
                {
                    if (FilteredCandleSticks[i + 1].High < FilteredCandleSticks[i].High) peakIndexes.Add(i);
                    if (FilteredCandleSticks[i + 1].Low > FilteredCandleSticks[i].Low) valleyIndexes.Add(i);
                }
                else if (isLast)
                {
                    if (FilteredCandleSticks[i - 1].High < FilteredCandleSticks[i].High) peakIndexes.Add(i);
                    if (FilteredCandleSticks[i - 1].Low > FilteredCandleSticks[i].Low) valleyIndexes.Add(i);
                }
                else
                {
                    if (FilteredCandleSticks[i - 1].Low > FilteredCandleSticks[i].Low
                        && FilteredCandleSticks[i + 1].Low > FilteredCandleSticks[i].Low)
                        valleyIndexes.Add(i);

                    if (FilteredCandleSticks[i - 1].High < FilteredCandleSticks[i].High
                        && FilteredCandleSticks[i + 1].High < FilteredCandleSticks[i].High)
                        peakIndexes.Add(i);
                }
            }

        }

        /// <summary>
        /// Cached series are re-filtered with the current picker dates on every call, so changing
        /// only the dates reuses the cached data.
        /// </summary>
        private async Task GetPrices(string timeframe)
        {
            IEnumerable<SmartCandleStick> query;
            if (CandleStickDictionary.TryGetValue(timeframe, out List<SmartCandleStick> prices))
            {
                query = FilterDataQuery(prices);
            }
            else
            {
                prices = await GetStockPrices(Stock.Ticker, timeframe);
                // Cached under the interval key, so later clicks of the same interval skip the
                // fetch.
                CandleStickDictionary[timeframe] = prices;
                query = FilterDataQuery(prices);
            }
            // ToList runs the deferred filter here, so the picker values are read at this moment.
            FilteredCandleSticks = query.ToList();
        }

        /// <summary>
        /// Compares calendar dates only, so both ends are inclusive whatever time of day the
        /// pickers or candles carry.
        /// </summary>
        private IEnumerable<SmartCandleStick> FilterDataQuery(List<SmartCandleStick> data)
        => data.Where(p => p.Time.Date >= dateTimePicker_Start.Value.Date && p.Time.Date <= dateTimePicker_End.Value.Date);

        /// <summary>
        /// Compares the full DateTime values, and equal values count as valid.
        /// </summary>
        private bool IsDatePickersValid()
        => dateTimePicker_Start.Value <= dateTimePicker_End.Value;

        private void ShowInvalidDatePickerRangeMessageBox()
        {
            MessageBox.Show(
                    "Invalid Range Chosen. Start Date Must Be Less Then End Date",
                    "Invalid Range Selection",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }

        private void ShowNoPricesAvailableMessageBox()
        {
            MessageBox.Show(
                    $"No Prices Available For {Stock.Name}",
                    "No Prices Available",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }

        private void button_Pattern_Click(object sender, EventArgs e)
        {
            if (sender is Button button && FilteredCandleSticks != null)
            {
                DetermineAnnotation(button, out Func<SmartCandleStick, bool> patternCheck, out string patternName);
                // Removes callouts of this pattern from an earlier click so that repeated clicks
                // do not stack duplicates.
                ClearAnnotations(patternName);

                for (int i = 0; i < FilteredCandleSticks.Count; i++)
                {
                    if (patternCheck(FilteredCandleSticks[i]))
                    {
                        // Point i matches candle i because FilteredCandleSticks is the bound data
                        // source.
                        DataPoint dataPoint = chart_Stock.Series["CandleStickSeries"].Points[i];
                        CalloutAnnotation annotation = CreateCalloutAnnotation(dataPoint, patternName, i);
                        chart_Stock.Annotations.Add(annotation);
                    }
                }
            }
        }

        private void button_Instruction_Pressed(object sender, EventArgs e)
        {
            MessageBox.Show("Press one candle stick and then press another to see fib levels." +
                " The system will determine if you are going for a downtrend or an uptrend. If uptrend, fib will be calculated using the low of the first and\r\nthe high of the second." +
                " If downtrend, fib levels calculated based on the high of the first and the low of the second." +
                " Once you have selected two candlesticks you must clear the fib levels before creating\r\nnew fib levels. If you select invalid fib levels it an alert is shown and you will" +
                " need to press clear before making a new selection.\r\n\r\nYou can ask the system to find a better picture by clicking the \"Find Better Beauty\" button." +
                " This will find a better picture (if possible) by considering all the remaining possible selections after your selection\r\nto find a better picture and will" +
                " display the new selection and updated beauty. There must be a selection for it to be able to find a \"better\" picture so first make a selection" +
                " otherwise an error will be shown.\r\n",
                "Fibonacci Instructions",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// The name prefix lets ClearAnnotations find the lines, and the Tag is what show/hide and
        /// CheckIfValleyOrPeak match. The id is the position within the peak or valley list, so
        /// names are unique within each kind. IsInfinitive stretches the line across the whole
        /// price area.
        /// </summary>
        private HorizontalLineAnnotation CreateHorizontalAnnotation(bool peak, double value, int id)
        {
            HorizontalLineAnnotation horizontalLineAnnotation = new HorizontalLineAnnotation()
            {
                Name = peak ? $"Peak_{id}" : $"Valley_{id}",
                LineColor = peak ? Color.Green : Color.Red,
                Y = value,
                AxisY = chart_Stock.ChartAreas[0].AxisY,
                ClipToChartArea = chart_Stock.ChartAreas[0].Name,
                IsInfinitive = true,
                LineWidth = 2,
                LineDashStyle = ChartDashStyle.Dash,
                Tag = peak ? "Peak" : "Valley"
            };
            return horizontalLineAnnotation;
        }

        /// <summary>
        /// Named "&lt;pattern&gt;_&lt;candle index&gt;" so that ClearAnnotations(pattern) removes
        /// it. The callout points at the candle's Close (YValues[3]).
        /// </summary>
        private CalloutAnnotation CreateCalloutAnnotation(DataPoint dataPoint, string patternName, int id)
        {
            CalloutAnnotation calloutAnnotation = new CalloutAnnotation()
            {
                Name = patternName + $"_{id}",
                AxisX = chart_Stock.ChartAreas[0].AxisX,
                AxisY = chart_Stock.ChartAreas[0].AxisY,
                ClipToChartArea = chart_Stock.ChartAreas[0].Name,
                AnchorDataPoint = dataPoint,
                AnchorY = dataPoint.YValues[3],
                BackColor = Color.Blue,
                ForeColor = Color.White,
                Text = patternName
            };
            return calloutAnnotation;
        }

        /// <summary>
        /// Maps a button's designer Name to its candle predicate and label. The label also becomes
        /// the annotation name prefix. An unknown name yields nulls for both.
        /// </summary>
        private void DetermineAnnotation(Button button, out Func<SmartCandleStick, bool> patternCheck, out string patternName)
        {
            switch (button.Name)
            {
                case "button_Doji":
                    patternCheck = candlestick => candlestick.IsDoji();
                    patternName = "Doji"; break;
                case "button_Marubozu":
                    patternCheck = candlestick => candlestick.IsMarubozu();
                    patternName = "Marubozu"; break;
                case "button_Hammer":
                    patternCheck = candlestick => candlestick.IsHammer();
                    patternName = "Hammer"; break;
                case "button_Bullish":
                    patternCheck = candlestick => candlestick.IsBullish();
                    patternName = "Bullish"; break;
                case "button_Bearish":
                    patternCheck = candlestick => candlestick.IsBearish();
                    patternName = "Bearish"; break;
                case "button_Neutral":
                    patternCheck = candlestick => candlestick.IsNeutral();
                    patternName = "Neutral"; break;
                case "button_Dragonfly":
                    patternCheck = candlestick => candlestick.IsDragonflyDoji();
                    patternName = "Dragonfly"; break;
                case "button_Gravestone":
                    patternCheck = candlestick => candlestick.IsGravestoneDoji();
                    patternName = "Gravestone"; break;
                default:
                    patternCheck = null; patternName = null; break;
            }
        }

        /// <summary>
        /// The "_" suffix makes the match exact on the prefix, so "Fib" matches "Fib_0" to "Fib_5".
        /// Annotations with a null Name are skipped through ?? false.
        /// </summary>
        private void ClearAnnotations(string patternName)
        {
            List<Annotation> annotationsToRemove = chart_Stock.Annotations
                .Where(a => a.Name?.StartsWith(patternName + "_") ?? false)
                .ToList();

            // The matches are copied with ToList above because removing items from the collection
            // while enumerating it would break the enumeration.
            foreach (var annotation in annotationsToRemove)
            {
                chart_Stock.Annotations.Remove(annotation);
            }
        }

        /// <summary>
        /// Removes every annotation whose name contains none of "Peak", "Valley" or "Fib". For a
        /// null Name, !null == true is false, so unnamed annotations are kept.
        /// </summary>
        private void ClearPatternAnnotations()
        {
            List<Annotation> annotationsToRemove = chart_Stock.Annotations
                .Where(a => !a.Name?.Contains("Peak") == true && !a.Name?.Contains("Valley") == true && !a.Name?.Contains("Fib") == true)
                .ToList();
            foreach (var annotation in annotationsToRemove)
            {
                chart_Stock.Annotations.Remove(annotation);
            }
        }

        private void button_ClearPatterns_Click(object sender, EventArgs e)
        {
            ClearPatternAnnotations();
        }

        private void chart_Stock_Click(object sender, EventArgs e)
        {
            // The chart's Click event is raised with MouseEventArgs, and the pixel position is
            // needed both for the hit test and for PressedPoints.
            MouseEventArgs e2 = (MouseEventArgs)e;

            HitTestResult result = chart_Stock.HitTest(e2.X, e2.Y);

            if (result == null) return;
            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                DataPoint dataPoint = (DataPoint)result.Object;
                // Only two points can be selected. A third click is ignored until ClearFibInfo
                // empties the lists.
                if (SelectedDataPoints.Count < 0) return;
                if (SelectedDataPoints.Count > 1) return;
                // The click is recorded before validation, so every rejection path below must
                // clear all three lists together to keep them in step.
                SelectedDataPoints.Add(dataPoint);
                PressedPoints.Add((e2.X, e2.Y));
                SelectedIndices.Add(result.PointIndex);
                (bool valley, bool peak) isValleyOrPeak = CheckIfValleyOrPeak();
                dataPoint.BorderColor = Color.Blue;
                if (!isValleyOrPeak.peak && !isValleyOrPeak.valley)
                {
                    MessageBox.Show("Must Select a peak or valley!");
                    SelectedDataPoints.Clear();
                    PressedPoints.Clear();
                    SelectedIndices.Clear();
                    // Rebinding rebuilds the points, which also removes the blue selection border
                    // set above.
                    BindDataToCharts();
                    return;
                }

                if (SelectedIndices.Count == 2)
                {
                    // When the first candle matches both a peak and a valley line, either
                    // direction is accepted.
                    if (isValleyOrPeak.peak && isValleyOrPeak.valley)
                    {
                        if (!FibLevels()) return;
                        Beauties();
                        return;
                    }
                    // PressedPoints[0].y > PressedPoints[1].y means the second click was higher on
                    // screen, which is an uptrend. For example, a first click at y=300 and a
                    // second at y=120 is an uptrend, and that is rejected when starting from a
                    // peak.
                    if (isValleyOrPeak.peak && PressedPoints[0].y > PressedPoints[1].y)
                    {
                        MessageBox.Show("You started at a peak so you must go for a down trend");
                        SelectedDataPoints.Clear();
                        PressedPoints.Clear();
                        SelectedIndices.Clear();
                        BindDataToCharts();
                        return;
                    }
                    if (isValleyOrPeak.valley && PressedPoints[0].y < PressedPoints[1].y)
                    {
                        MessageBox.Show("You started at a valley so you must go for a up trend");
                        SelectedDataPoints.Clear();
                        PressedPoints.Clear();
                        SelectedIndices.Clear();
                        BindDataToCharts();
                        return;
                    }
                    if (!FibLevels()) return;
                    Beauties();
                }
            }
        }

        /// <summary>
        /// Uses exact double equality. It works because the lines were built from the same decimal
        /// prices cast to double. Any line whose price equals the candle's Close also counts, so a
        /// candle can match both kinds.
        /// </summary>
        private (bool valley, bool peak) CheckIfValleyOrPeak()
        {
            int index = SelectedIndices[0];
            var candleStick = FilteredCandleSticks[index];
            List<Annotation> valleys = chart_Stock.Annotations.Where(a => a.Tag?.ToString() == "Valley").ToList();
            bool valley = valleys.Any(v => v.Y == (double)candleStick.Low || v.Y == (double)candleStick.Close);
            List<Annotation> peaks = chart_Stock.Annotations.Where(a => a.Tag?.ToString() == "Peak").ToList();
            bool peak = peaks.Any(v => v.Y == (double)candleStick.High || v.Y == (double)candleStick.Close);
            return (valley, peak);
        }

        private bool FibLevels()
        {
            Console.WriteLine("Calculating Fib Levels");
            double min, max;
            // Direction comes from screen position, not from prices. The second click being higher
            // on screen means an uptrend.
            bool uptrend = (PressedPoints[0].y > PressedPoints[1].y);
            bool valid = ValidateFibSelection(uptrend);
            if (!valid)
            {
                ShowInvalidFibSelectionMessageBox();
                SelectedDataPoints.Clear();
                PressedPoints.Clear();
                SelectedIndices.Clear();
                BindDataToCharts();
                // Returning false tells chart_Stock_Click not to score beauty, since the selection
                // has already been reset.
                return false;
            }
            if (uptrend)
            {
                // An uptrend runs from the first candle's Low (YValues[0]) to the second candle's
                // High (YValues[1]). A downtrend runs from the first candle's High to the second
                // candle's Low.
                min = SelectedDataPoints[0].YValues[0];
                max = SelectedDataPoints[1].YValues[1];
            }
            else
            {
                max = SelectedDataPoints[0].YValues[1];
                min = SelectedDataPoints[1].YValues[0];
            }
            // Abs keeps the range positive even when the second endpoint lies beyond the first in
            // the unexpected direction.
            double range = Math.Abs(max - min);
            var levels = new List<double> { 0, 0.236, 0.382, 0.5, 0.618, 1 };
            var id = 0;
            foreach (var level in levels)
            {
                double fiblevel;
                if (uptrend)
                {
                    // For example, with low 100 and high 150 the range is 50 and the uptrend
                    // levels are 100, 111.8, 119.1, 125, 130.9 and 150. A downtrend with the same
                    // prices gives them from 150 down to 100.
                    fiblevel = min + range * level;
                }
                else
                {
                    fiblevel = max - range * level;
                }
                Console.WriteLine($"{fiblevel}");
                // Levels are appended, not replaced. The click handler allows only one selection
                // until ClearFibInfo empties the list.
                fibLevels.Add(fiblevel);
                chart_Stock.Annotations.Add(ShowFibLevel(fiblevel, id++));
            }
            return true;
        }

        /// <summary>
        /// Every candle from the first selected index up to, but not including, the second must
        /// stay inside the retracement range: between the first Low and second High for an uptrend,
        /// or between the second Low and first High for a downtrend. If the second index is not
        /// greater than the first, the loop does not run and the selection passes.
        /// </summary>
        private bool ValidateFibSelection(bool uptrend)
        {
            for (int i = SelectedIndices[0]; i < SelectedIndices[1]; i++)
            {
                if (uptrend)
                {
                    if ((double)FilteredCandleSticks[i].High > SelectedDataPoints[1].YValues[1]
                    || (double)FilteredCandleSticks[i].Low < SelectedDataPoints[0].YValues[0])
                    {
                        return false;
                    }
                }
                else
                {
                    if ((double)FilteredCandleSticks[i].Low < SelectedDataPoints[1].YValues[0]
                    || (double)FilteredCandleSticks[i].High > SelectedDataPoints[0].YValues[1])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The same range check as ValidateFibSelection, but with the candidate at index as the
        /// second endpoint, so FindBetterBeauty can test candidates before selecting them. The
        /// candidate candle itself is not checked.
        /// </summary>
        private bool ValidSelection(bool uptrend, int index)
        {
            for (int i = SelectedIndices[0]; i < index; i++)
            {
                if (uptrend)
                {
                    if ((double)FilteredCandleSticks[i].Low < SelectedDataPoints[0].YValues[0]
                    || FilteredCandleSticks[i].High > FilteredCandleSticks[index].High)
                    {
                        return false;
                    }
                }
                else
                {
                    if ((double)FilteredCandleSticks[i].High > SelectedDataPoints[0].YValues[1]
                    || FilteredCandleSticks[i].Low < FilteredCandleSticks[index].Low)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts values within ±0.5% of the level, inclusive. For example, level 125 has a
        /// tolerance of 0.625 and accepts 124.375 to 125.625.
        /// </summary>
        private bool inRange(double level, double yvalue)
        {
            double rangePercent = 0.005;
            double tolerance = level * rangePercent;
            return yvalue >= (level - tolerance) && yvalue <= (level + tolerance);
        }

        /// <summary>
        /// Counts every (level, value) pair within tolerance, so one value near two close levels
        /// scores twice. Each hit also adds a marker at point k, so k must be the candle's index in
        /// the bound series.
        /// </summary>
        private double Beauty(SmartCandleStick candleStick, int k)
        {
            var hits = 0;
            foreach (double fib in fibLevels)
            {
                foreach (decimal yvalue in candleStick.YValues)
                {
                    if (inRange(fib, (double)yvalue))
                    {
                        hits++;
                        AddFibHitAnnotation(chart_Stock.Series["CandleStickSeries"].Points[k], (double)yvalue);
                    }
                }
            }
            Console.WriteLine($"Hits : {hits}");
            return hits;
        }

        private void Beauties()
        {
            // Old markers are removed first because Beauty adds a new one for each hit.
            RemoveHits();
            int i = 0;
            double totalBeauty = 0;
            foreach (var candleStick in FilteredCandleSticks)
            {
                Console.WriteLine("Changing Beauty");
                candleStick.Beauty = Beauty(candleStick, i);
                totalBeauty += candleStick.Beauty;
                i++;
            }
            // Becomes the baseline that FindBetterBeauty must strictly exceed.
            OriginalBeauty = totalBeauty;
            label_TotalBeauty.Text = " Beauty: " + totalBeauty.ToString();
            // Rebinds so the Beauty series shows the new per-candle scores while callouts and hit
            // markers stay on their candles.
            BindDataToChartsKeepingAnchors(chart_Stock.Annotations);
            // The rebind replaced the points, so the selection is re-fetched by index before its
            // blue borders are reapplied.
            UpdateSelectedDataPoints();
            foreach (var dataPoint in SelectedDataPoints)
            {
                dataPoint.BorderColor = Color.Blue;
            }
        }

        /// <summary>
        /// Requires exactly two selected indices. It is called only after a complete, valid
        /// selection.
        /// </summary>
        private void UpdateSelectedDataPoints()
        {
            var collection = chart_Stock.Series["CandleStickSeries"].Points;
            SelectedDataPoints.Clear();
            SelectedDataPoints.Add(collection[SelectedIndices[0]]);
            SelectedDataPoints.Add(collection[SelectedIndices[1]]);
        }

        private void button_ClearFib_Click(object sender, EventArgs e)
        {
            ClearFibInfo();
        }

        /// <summary>
        /// Rebinding drops the blue borders. Only "Fib_" lines and hit markers are removed, so peak
        /// and valley lines and pattern callouts stay.
        /// </summary>
        private void ClearFibInfo()
        {
            chart_Stock.DataBind();
            PressedPoints.Clear();
            SelectedDataPoints.Clear();
            SelectedIndices.Clear();
            fibLevels.Clear();
            ClearAnnotations("Fib");
            RemoveHits();
        }

        /// <summary>
        /// Named Fib_0 to Fib_5 for ClearAnnotations. These lines have no Tag, so show/hide and
        /// CheckIfValleyOrPeak ignore them.
        /// </summary>
        private HorizontalLineAnnotation ShowFibLevel(double value, int id)
        {
            Console.WriteLine("Showing Fib Levels");
            HorizontalLineAnnotation horizontalLineAnnotation = new HorizontalLineAnnotation()
            {
                Name = $"Fib_{id}",
                LineColor = Color.Black,
                Y = value,
                AxisY = chart_Stock.ChartAreas[0].AxisY,
                ClipToChartArea = chart_Stock.ChartAreas[0].Name,
                IsInfinitive = true,
                LineWidth = 2,
                LineDashStyle = ChartDashStyle.Dash,
            };
            return horizontalLineAnnotation;
        }

        private void ShowInvalidFibSelectionMessageBox()
        {
            MessageBox.Show(
                    "Invalid Fib Selection",
                    "Fib Selection Invalid",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }

        private void button_FindBetterBeauty_Click(object sender, EventArgs e)
        {
            if (SelectedDataPoints.Count != 2)
            {
                MessageBox.Show("You must first select own fibonicci levels to use this feature!");
                return;
            }
            // The user's own result is the starting best. Its markers are cloned because
            // RemoveHits deletes the originals on each pass.
            var bestHits = chart_Stock.Annotations.OfType<EllipseAnnotation>()
                .Select(h => CloneAnnotation(h)).ToList();
            // The candles' Beauty values are overwritten for every candidate, so the best scores
            // are kept as deep copies.
            var bestDataPoints = FilteredCandleSticks.Select(c => c.DeepCopy()).ToList();
            List<double> bestFibs = new List<double>(fibLevels);
            double bestBeauty = OriginalBeauty;
            // Records the winning second index for the border. SelectedIndices keeps the user's
            // own second index.
            var secondSmartCandleStickIndex = SelectedIndices[1];
            // Keeps the user's first candle and tries each candle from the current second one to
            // the end as the new endpoint. The first candidate reproduces the user's own total,
            // and the strict > below keeps the original on ties.
            for (int i = SelectedIndices[1]; i < FilteredCandleSticks.Count; i++)
            {
                fibLevels.Clear();
                // Cleared on every pass, so a skipped candidate leaves no levels or markers and
                // the last scored candidate's markers remain until AddBestHitsToChart.
                RemoveHits();
                // The same screen-y rule as FibLevels: the second click higher on screen means an
                // uptrend, measured from the first candle's Low to the candidate's High.
                if (PressedPoints[1].y < PressedPoints[0].y)
                {
                    if (!ValidSelection(true, i)) continue;
                    double min = SelectedDataPoints[0].YValues[0];
                    double max = (double)FilteredCandleSticks[i].High;
                    double range = Math.Abs(max - min);
                    var levels = new List<double> { 0, 0.236, 0.382, 0.5, 0.618, 1 };
                    foreach (var level in levels)
                    {
                        double fiblevel = min + range * level;
                        fibLevels.Add(fiblevel);
                    }
                    double totalBeauty = 0;
                    int j = 0;
                    foreach (var candleStick in FilteredCandleSticks)
                    {
                        candleStick.Beauty = Beauty(candleStick, j);
                        totalBeauty += candleStick.Beauty;
                        j++;
                    }
                    if (totalBeauty > bestBeauty)
                    {
                        bestBeauty = totalBeauty;
                        bestFibs = new List<double>(fibLevels);
                        bestDataPoints = FilteredCandleSticks.Select(c => c.DeepCopy()).ToList();
                        secondSmartCandleStickIndex = i;
                        bestHits = chart_Stock.Annotations.OfType<EllipseAnnotation>()
                            .Select(h => CloneAnnotation(h)).ToList();
                    }
                }
                else
                {
                    // Downtrend: levels run from the first candle's High down to the candidate's
                    // Low.
                    if (!ValidSelection(false, i)) continue;
                    double max = SelectedDataPoints[0].YValues[1];
                    double min = (double)FilteredCandleSticks[i].Low;
                    double range = Math.Abs(max - min);
                    var levels = new List<double> { 0, 0.236, 0.382, 0.5, 0.618, 1 };
                    foreach (var level in levels)
                    {
                        double fiblevel = max - range * level;
                        fibLevels.Add(fiblevel);
                    }
                    double totalBeauty = 0;
                    int j = 0;
                    foreach (var candleStick in FilteredCandleSticks)
                    {
                        Console.WriteLine("Changing Beauty");
                        candleStick.Beauty = Beauty(candleStick, j);
                        totalBeauty += candleStick.Beauty;
                        j++;
                    }
                    if (totalBeauty > bestBeauty)
                    {
                        bestBeauty = totalBeauty;
                        bestFibs = new List<double>(fibLevels);
                        bestDataPoints = FilteredCandleSticks.Select(c => c.DeepCopy()).ToList();
                        secondSmartCandleStickIndex = i;
                        bestHits = chart_Stock.Annotations.OfType<EllipseAnnotation>()
                            .Select(h => CloneAnnotation(h)).ToList();
                    }
                }
            }

            // The shown levels are the ones that a later search starts from.
            fibLevels = bestFibs;
            // The search lines were never drawn, so the old "Fib_" lines are replaced with the
            // winning levels.
            ClearAnnotations("Fib");
            var id = 0;
            foreach (double fib in bestFibs)
            {
                chart_Stock.Annotations.Add(ShowFibLevel(fib, id++));
            }
            if (bestBeauty <= OriginalBeauty)
            {
                label_TotalBeauty.Text = "No Better Beauty Found:\n " + OriginalBeauty.ToString();
            }
            else if (bestBeauty > OriginalBeauty)
            {
                label_TotalBeauty.Text = "Better Beauty Found:\n" + bestBeauty.ToString();
            }
            // The list swap and rebind make the Beauty series show the winning candidate's
            // per-candle scores. The kept hits still point at the points before the rebind.
            FilteredCandleSticks = new List<SmartCandleStick>(bestDataPoints);
            BindDataToChartsKeepingAnchors(chart_Stock.Annotations.Concat(bestHits));
            // The border is set after rebinding, because rebinding replaces the point objects.
            chart_Stock.Series["CandleStickSeries"]
                .Points[SelectedIndices[0]]
                .BorderColor = Color.Blue;
            chart_Stock.Series["CandleStickSeries"]
                .Points[secondSmartCandleStickIndex]
                .BorderColor = Color.Blue;
            // Removes the markers left by the last candidate and adds the winning candidate's
            // cloned markers.
            AddBestHitsToChart(bestHits);
        }

        private void button_PeaksValleys_Click(object sender, EventArgs e)
        {
            // Peak and valley lines are found by Tag, not by name.
            var peaksAndValleys = chart_Stock.Annotations.Where(a => a.Tag?.ToString() == "Valley" || a.Tag?.ToString() == "Peak");
            foreach (var p in peaksAndValleys)
            {
                p.Visible = true;
            }
        }

        private void button_ClearValleyPeak_Click(object sender, EventArgs e)
        {
            HideValleysAndPeaks();
        }

        /// <summary>
        /// Also called by AddLinesToChart, so freshly built lines start hidden.
        /// </summary>
        private void HideValleysAndPeaks()
        {
            var peaksAndValleys = chart_Stock.Annotations.Where(a => a.Tag?.ToString() == "Valley" || a.Tag?.ToString() == "Peak");
            foreach (var p in peaksAndValleys)
            {
                p.Visible = false;
            }
            return;
        }

        private void AddFibHitAnnotation(DataPoint dataPoint, double anchorOffset)
        {
            ChartArea chartArea = chart_Stock.ChartAreas[0];
            // Sizes the marker as 20 divided by the x-axis range, clamped to 0.1 to 1.0. For
            // example, a range of 100 gives 0.2 and a range of 400 gives 0.1. A range that is not
            // positive, including NaN, gives 1.0.
            double visibleRange = chartArea.AxisX.Maximum - chartArea.AxisX.Minimum;

            double desiredY = 20;

            double highValue = visibleRange > 0 ? desiredY / visibleRange : 1.0;

            double size = Math.Max(0.1, Math.Min(1.0, highValue));


            // AxisY is set and AnchorY is the matched price, so the marker sits at that price on
            // the anchor candle. The "Hit" Tag is what RemoveHits looks for.
            EllipseAnnotation annotation = new EllipseAnnotation
            {
                AxisY = chart_Stock.ChartAreas[0].AxisY,
                ClipToChartArea = chart_Stock.ChartAreas[0].Name,
                AnchorDataPoint = dataPoint,
                AnchorY = anchorOffset,
                BackColor = Color.Blue,
                Tag = "Hit",
                Width = size,
                Height = size,
            };

            chart_Stock.Annotations.Add(annotation);
        }

        private void RemoveHits()
        {
            // Loops backwards so RemoveAt does not shift items that have not been checked yet.
            for (int i = chart_Stock.Annotations.Count - 1; i >= 0; i--)
            {
                var annotation = chart_Stock.Annotations[i];
                if (annotation.Tag?.ToString() == "Hit")
                {
                    chart_Stock.Annotations.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// A separate object survives RemoveHits removing the original. It still references the
        /// same AnchorDataPoint, which is why FindBetterBeauty re-anchors the clones while
        /// rebinding.
        /// </summary>
        private EllipseAnnotation CloneAnnotation(EllipseAnnotation annotation)
        {
            return new EllipseAnnotation
            {
                AxisX = annotation.AxisX,
                AxisY = annotation.AxisY,
                ClipToChartArea = annotation.ClipToChartArea,
                AnchorDataPoint = annotation.AnchorDataPoint,
                AnchorX = annotation.AnchorX,
                AnchorY = annotation.AnchorY,
                BackColor = annotation.BackColor,
                ForeColor = annotation.ForeColor,
                LineColor = annotation.LineColor,
                LineWidth = annotation.LineWidth,
                Tag = annotation.Tag,  
                Width = annotation.Width,
                Height = annotation.Height,
            };
        }

        private void AddBestHitsToChart(List<EllipseAnnotation> bestHits)
        {
            // Clears any markers still on the chart first, so only the given set is shown.
            RemoveHits();
            foreach (var hit in bestHits)
            {
                chart_Stock.Annotations.Add(hit);
            }
        }
    }
}
