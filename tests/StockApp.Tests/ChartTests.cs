/*
 * Drives the stock windows end to end. Each test opens form_Info for a one-row grid, clicks
 * through to form_Chart, and binds candles with an interval button. It then checks the Chart's
 * series, annotations and labels against PolygonApiClient's prices and the SmartCandleStick rules.
 * Pixels turns a candle index into screen coordinates through Chart.HitTest, and ClickChart feeds
 * those coordinates to the chart's OnClick. So the Fibonacci clicks depend on HitTest and the
 * painting sharing one geometry. Any test that reads candles must first await Show, since the
 * pattern, peak and Fibonacci checks all read FilteredCandleSticks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using PolygonLibrary;
using PolygonLibrary.Types;
using Xunit;

namespace StockApp.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Opens the Information window for a grid row, then the Chart window from its button.
        /// </summary>
        private static async Task<form_Chart> Open(string ticker = "AAPL")
        {
            var grid = new DataGridView();
            grid.Columns.Add("Ticker", "Ticker");
            grid.Rows.Add(ticker);
            var info = new form_Info(grid.Rows[0]);
            info.Show();
            await Ui.Until(() => info.Stock != null);
            Ui.Click(info, "button_StockCharts");
            info.Close();
            return Ui.Open<form_Chart>();
        }

        private static Chart ChartOf(form_Chart form) => Ui.Get<Chart>(form, "chart_Stock");

        /// <summary>
        /// The name lookup uses First, so a missing series name throws instead of returning null.
        /// </summary>
        private static ElementCollection<DataPoint> Candles(form_Chart form) => ChartOf(form).Series["CandleStickSeries"].Points;

        /// <summary>
        /// This compares list references rather than counts. A click that rebinds to the same
        /// number of candles still waits for the new list, and the wait also needs the chart's
        /// points to have caught up with that list.
        /// </summary>
        private static async Task Show(form_Chart form, string button)
        {
            var before = form.FilteredCandleSticks;
            Ui.Click(form, button);
            await Ui.Until(() => form.FilteredCandleSticks != before && Candles(form).Count == form.FilteredCandleSticks.Count);
        }

        /// <summary>
        /// A null tag selects every annotation of the type. Otherwise the Tag's string must match,
        /// so an untagged annotation never matches a tag.
        /// </summary>
        private static List<T> Annotations<T>(form_Chart form, string tag = null) where T : Annotation
            => ChartOf(form).Annotations.OfType<T>().Where(a => tag == null || a.Tag?.ToString() == tag).ToList();

        /// <summary>
        /// A candle's column of pixels (found through the volume column below it), from its High to
        /// its Low, as HitTest reports them.
        /// </summary>
        private static (int x, int top, int bottom) Pixels(form_Chart form, int index)
        {
            Chart chart = ChartOf(form);
            ChartArea volume = chart.ChartAreas["VolumeArea"];
            int row = (int)(chart.Height * (volume.Position.Y + volume.Position.Height - 1) / 100);
            int x = Enumerable.Range(0, chart.Width).First(i => chart.HitTest(i, row).PointIndex == index);
            var ys = Enumerable.Range(0, chart.Height).Where(y => chart.HitTest(x, y).Object == Candles(form)[index]).ToList();
            return (x, ys.Min(), ys.Max());
        }

        /// <summary>
        /// The click goes through the chart's protected OnClick with a left-button MouseEventArgs
        /// at (x, y), so no real mouse input is needed.
        /// </summary>
        private static void ClickChart(form_Chart form, int x, int y)
            => Ui.Call(ChartOf(form), "OnClick", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        [Fact]
        public void IntervalButtonsBindTheCandlesInThePickerRange()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                DateTime start = Ui.Get<DateTimePicker>(form, "dateTimePicker_Start").Value.Date;
                DateTime end = Ui.Get<DateTimePicker>(form, "dateTimePicker_End").Value.Date;
                foreach (string timeframe in new[] { "Day", "Week", "Month" })
                {
                    await Show(form, "button_" + timeframe);
                    // The timeframe is lowercased to day, week or month for the price request. The
                    // picker dates are compared by date on both ends and inclusively, as the
                    // window filters.
                    var expected = (await PolygonApiClient.GetStockPrices("AAPL", timeframe.ToLower()))
                        .Where(c => c.Time.Date >= start && c.Time.Date <= end).ToList();
                    Assert.NotEmpty(expected);
                    Assert.Equal(expected.Count, Candles(form).Count);
                    Assert.Equal(expected.Count, ChartOf(form).Series["VolumeSeries"].Points.Count);
                    // YValues run Low, High, Open, Close, the order the chart's candle painting
                    // reads them in.
                    Assert.Equal(new[] { (double)expected[0].Low, (double)expected[0].High, (double)expected[0].Open, (double)expected[0].Close }, Candles(form)[0].YValues);
                }
                form.Close();
            });
        }

        [Fact]
        public void AnInvalidRangeOrNoPricesShowsABox()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                // Moving the end six months before now must be refused. FilteredCandleSticks stays
                // null, because nothing was bound.
                Ui.Get<DateTimePicker>(form, "dateTimePicker_End").Value = DateTime.Now.AddMonths(-6);
                // CloseBox is started before the click so it is waiting when the message box
                // opens. Awaiting it gives the string compared below.
                var box = Ui.CloseBox();
                Ui.Click(form, "button_Day");
                Assert.Equal("Invalid Range Selection", await box);
                Assert.Null(form.FilteredCandleSticks);
                form.Close();

                // With the relay in stubs, a ticker that is not in its stock list gets an empty
                // results array, which the window reports as having no prices.
                form = new form_Chart(new Stock { Ticker = "QQQZ", Name = "Unknown" });
                form.Show();
                box = Ui.CloseBox();
                Ui.Click(form, "button_Week");
                Assert.Equal("No Prices Available", await box);
                form.Close();
            });
        }

        [Fact]
        public void PatternButtonsMarkTheCandlesTheirRuleAccepts()
        {
            // Each pattern button is paired with the rule that should choose exactly the candles
            // it marks.
            var rules = new Dictionary<string, Func<SmartCandleStick, bool>>
            {
                ["button_Bearish"] = c => c.IsBearish(),
                ["button_Neutral"] = c => c.IsNeutral(),
                ["button_Marubozu"] = c => c.IsMarubozu(),
                ["button_Hammer"] = c => c.IsHammer(),
                ["button_Doji"] = c => c.IsDoji(),
                ["button_Dragonfly"] = c => c.IsDragonflyDoji(),
                ["button_Gravestone"] = c => c.IsGravestoneDoji(),
                ["button_Bullish"] = c => c.IsBullish(),
            };
            Ui.Run(async () =>
            {
                var form = await Open();
                await Show(form, "button_Day");
                foreach (var rule in rules)
                {
                    // Clearing first leaves only this button's callouts. Their anchors, mapped
                    // back to indices in the candle series, must equal the accepted indices in the
                    // same order.
                    Ui.Click(form, "button_ClearPatterns");
                    Assert.Empty(Annotations<CalloutAnnotation>(form));
                    Ui.Click(form, rule.Key);
                    var expected = Enumerable.Range(0, form.FilteredCandleSticks.Count).Where(i => rule.Value(form.FilteredCandleSticks[i]));
                    Assert.Equal(expected, Annotations<CalloutAnnotation>(form).Select(a => Candles(form).IndexOf(a.AnchorDataPoint)));
                }
                Assert.NotEmpty(Annotations<CalloutAnnotation>(form));
                Ui.Click(form, "button_ClearPatterns");
                Assert.Empty(Annotations<CalloutAnnotation>(form));
                form.Close();
            });
        }

        [Fact]
        public void PeaksAndValleysAreShownAndHidden()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                await Show(form, "button_Day");
                form.GetValleysAndPeaks(out List<int> peaks, out List<int> valleys);
                // Peak lines sit at the peak candles' High and valley lines at the valley candles'
                // Low, in index order. All of them start hidden, so they are drawn only after the
                // toggle.
                Assert.Equal(peaks.Select(i => (double)form.FilteredCandleSticks[i].High), Annotations<HorizontalLineAnnotation>(form, "Peak").Select(a => a.Y));
                Assert.Equal(valleys.Select(i => (double)form.FilteredCandleSticks[i].Low), Annotations<HorizontalLineAnnotation>(form, "Valley").Select(a => a.Y));
                var lines = Annotations<HorizontalLineAnnotation>(form, "Peak").Concat(Annotations<HorizontalLineAnnotation>(form, "Valley")).ToList();
                Assert.All(lines, a => Assert.False(a.Visible));
                Ui.Click(form, "button_PeaksValleys");
                Assert.All(lines, a => Assert.True(a.Visible));
                Ui.Click(form, "button_ClearValleyPeak");
                Assert.All(lines, a => Assert.False(a.Visible));
                form.Close();
            });
        }

        private static List<double> FibLevels(form_Chart form)
            => Annotations<HorizontalLineAnnotation>(form).Where(a => a.Name.StartsWith("Fib_")).Select(a => a.Y).ToList();

        private static double Beauty(form_Chart form)
            => double.Parse(Ui.Get<Label>(form, "label_TotalBeauty").Text.Split(':').Last());

        [Fact]
        public void TwoClicksFromAValleyDrawFibLevelsAndBetterBeautyNeverLowersThem()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                await Show(form, "button_Day");
                // Marking bullish candles first gives callouts whose anchors must survive the
                // rebinds that the Fibonacci clicks cause.
                Ui.Click(form, "button_Bullish");
                // Hits and callouts stay on the points that the chart shows after each rebind.
                void Anchored() => Assert.All(Annotations<Annotation>(form).Where(a => a.AnchorDataPoint != null), a => Assert.Contains(a.AnchorDataPoint, Candles(form)));
                var candles = form.FilteredCandleSticks;
                form.GetValleysAndPeaks(out List<int> peaks, out List<int> valleys);
                // The chosen valley's next candle has a High at least the valley's. Clicking the
                // valley's bottom and then that candle's top therefore selects an upward move.
                int valley = valleys.First(v => v + 1 < candles.Count && candles[v + 1].High >= candles[v].High);
                var first = Pixels(form, valley);
                var second = Pixels(form, valley + 1);
                ClickChart(form, first.x, first.bottom);
                ClickChart(form, second.x, second.top);

                double low = (double)candles[valley].Low, range = (double)candles[valley + 1].High - low;
                // For example, a Low of 100 and a High of 110 give levels 100, 102.36, 103.82,
                // 105, 106.18 and 110.
                Assert.Equal(new[] { 0, 0.236, 0.382, 0.5, 0.618, 1 }.Select(l => low + range * l), FibLevels(form));
                Assert.StartsWith(" Beauty: ", Ui.Get<Label>(form, "label_TotalBeauty").Text);
                // The label reads " Beauty: N", and Beauty parses the text after the last colon. N
                // must equal both the number of hit ellipses and the sum of the candles' Beauty.
                double beauty = Beauty(form);
                Assert.Equal(beauty, Annotations<EllipseAnnotation>(form, "Hit").Count);
                Assert.Equal(beauty, candles.Sum(c => c.Beauty));
                Anchored();

                Ui.Click(form, "button_FindBetterBeauty");
                // The lower bound is the beauty from before, so a better search may keep the
                // beauty but never lower it.
                Assert.InRange(Beauty(form), beauty, double.MaxValue);
                Assert.Equal(Beauty(form), Annotations<EllipseAnnotation>(form, "Hit").Count);
                Assert.Equal(6, FibLevels(form).Count);
                Anchored();

                // From the better candle itself nothing better is found, however often asked.
                int better = Enumerable.Range(valley + 1, candles.Count - valley - 1).First(i => Candles(form)[i].BorderColor == Color.Blue);
                Ui.Click(form, "button_ClearFib");
                ClickChart(form, first.x, first.bottom);
                var betterPixels = Pixels(form, better);
                ClickChart(form, betterPixels.x, betterPixels.top);
                Ui.Click(form, "button_FindBetterBeauty");
                // The levels are captured after the first search. A second search from the same
                // pair must report that nothing better exists and leave them unchanged.
                var kept = FibLevels(form);
                Ui.Click(form, "button_FindBetterBeauty");
                Assert.StartsWith("No Better Beauty Found", Ui.Get<Label>(form, "label_TotalBeauty").Text);
                Assert.Equal(kept, FibLevels(form));

                Ui.Click(form, "button_ClearFib");
                Assert.Empty(FibLevels(form));
                Assert.Empty(Annotations<EllipseAnnotation>(form));
                form.Close();
            });
        }

        [Fact]
        public void BadFibSelectionsAreRefused()
        {
            Ui.Run(async () =>
            {
                var form = await Open();
                var box = Ui.CloseBox();
                // With no candles bound yet, the search still opens a box; only its closing is
                // awaited here.
                Ui.Click(form, "button_FindBetterBeauty");
                await box;
                await Show(form, "button_Day");
                var candles = form.FilteredCandleSticks;
                form.GetValleysAndPeaks(out List<int> peaks, out List<int> valleys);

                // A first click off every peak and valley line.
                int plain = Enumerable.Range(0, candles.Count).First(i => !peaks.Contains(i) && !valleys.Contains(i)
                    && !Annotations<Annotation>(form).Any(a => a.Y == (double)candles[i].Close));
                var pixels = Pixels(form, plain);
                box = Ui.CloseBox();
                ClickChart(form, pixels.x, pixels.top);
                await box;
                Assert.Empty(Ui.Get<List<int>>(form, "SelectedIndices"));

                // From a valley, a second click lower is a down trend.
                int valley = valleys.First(v => !peaks.Contains(v) && v + 1 < candles.Count && Pixels(form, v + 1).bottom > Pixels(form, v).top);
                var first = Pixels(form, valley);
                var second = Pixels(form, valley + 1);
                ClickChart(form, first.x, first.top);
                box = Ui.CloseBox();
                ClickChart(form, second.x, second.bottom);
                await box;
                Assert.Empty(Ui.Get<List<int>>(form, "SelectedIndices"));

                // Up to a candle lower than one in between.
                int after = Enumerable.Range(valley + 1, candles.Count - valley - 1)
                    .First(i => candles.Skip(valley).Take(i - valley).Any(c => c.High > candles[i].High) && Pixels(form, i).top < first.bottom);
                ClickChart(form, first.x, first.bottom);
                box = Ui.CloseBox();
                var afterPixels = Pixels(form, after);
                ClickChart(form, afterPixels.x, afterPixels.top);
                // The refused selection leaves no Fibonacci lines behind.
                Assert.Equal("Fib Selection Invalid", await box);
                Assert.Empty(FibLevels(form));
                form.Close();
            });
        }

        [Fact]
        public void InstructionsShowTheirBox()
        {
            Ui.Run(async () =>
            {
                var form = new form_Chart(new Stock { Ticker = "AAPL" });
                var box = Ui.CloseBox();
                // The handler is called directly with a null sender, without a button click.
                Ui.Call(form, "button_Instruction_Pressed", null, EventArgs.Empty);
                Assert.Equal("Fibonacci Instructions", await box);
                form.Dispose();
            });
        }
    }
}
