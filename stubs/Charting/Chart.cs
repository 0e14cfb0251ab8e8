// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono's throws
// NotImplementedException): binds its series to a list and paints candles, columns and
// annotations plainly; HitTest uses the same geometry as the painting.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ElementCollection<ChartArea>(() => this);
            Series = new ElementCollection<Series>(() => this);
            Titles = new ElementCollection<Title>(() => this);
            Annotations = new ElementCollection<Annotation>(() => this);
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public ElementCollection<ChartArea> ChartAreas { get; }
        public ElementCollection<Series> Series { get; }
        public ElementCollection<Title> Titles { get; }
        public ElementCollection<Annotation> Annotations { get; }
        public object DataSource { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Gives every series one point per item of DataSource: X from XValueMember, the YValues
        /// from YValueMembers in their order.
        /// </summary>
        public void DataBind()
        {
            if (!(DataSource is IEnumerable items)) return;
            foreach (Series series in Series)
            {
                string[] members = series.YValueMembers.Split(',').Select(m => m.Trim()).ToArray();
                series.Points.Clear();
                foreach (object item in items)
                {
                    series.Points.Add(new DataPoint
                    {
                        Series = series,
                        Index = series.Points.Count,
                        XValue = Member(item, series.XValueMember),
                        YValues = members.Select(m => Member(item, m)).ToArray()
                    });
                }
            }
            Invalidate();
        }

        private static double Member(object item, string name)
        {
            object value = item.GetType().GetProperty(name).GetValue(item);
            return value is DateTime time ? time.ToOADate() : Convert.ToDouble(value);
        }

        /// <summary>
        /// This stub reports only DataPoint or Nothing. The library's HitTest also reports axes,
        /// gridlines, the plotting area and other chart elements.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            foreach (Series series in Series)
            {
                Frame frame = FrameOf(AreaOf(series.ChartArea));
                for (int i = 0; i < series.Points.Count; i++)
                {
                    if (frame.PointBounds(series.Points[i]).Contains(x, y))
                    {
                        return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = series.Points[i], PointIndex = i };
                    }
                }
            }
            return new HitTestResult { ChartElementType = ChartElementType.Nothing };
        }

        private ChartArea AreaOf(string name) => ChartAreas.FirstOrDefault(a => a.Name == name) ?? ChartAreas.FirstOrDefault();

        /// <summary>
        /// An area's plot rectangle and value range: AxisY's Minimum and Maximum where set, else
        /// its series' values (columns from zero).
        /// </summary>
        private Frame FrameOf(ChartArea area)
        {
            ElementPosition p = area.Position;
            RectangleF band = p.Auto ? ClientRectangle
                : new RectangleF(Width * p.X / 100, Height * p.Y / 100, Width * p.Width / 100, Height * p.Height / 100);
            var series = Series.Where(s => AreaOf(s.ChartArea) == area).ToList();
            var values = series.SelectMany(s => s.Points.SelectMany(d => d.YValues)).ToList();
            if (series.Any(s => s.ChartType == SeriesChartType.Column)) values.Add(0);
            double min = double.IsNaN(area.AxisY.Minimum) ? (values.Count > 0 ? values.Min() : 0) : area.AxisY.Minimum;
            double max = double.IsNaN(area.AxisY.Maximum) ? (values.Count > 0 ? values.Max() : 1) : area.AxisY.Maximum;
            return new Frame
            {
                Plot = RectangleF.FromLTRB(band.Left + 60, band.Top + 8, band.Right - 10, band.Bottom - 4),
                Min = min,
                Max = max > min ? max : min + 1,
                Count = series.Count > 0 ? series.Max(s => s.Points.Count) : 0
            };
        }

        private struct Frame
        {
            public RectangleF Plot;
            public double Min, Max;
            public int Count;

            private float Slot => Plot.Width / Math.Max(Count, 1);

            public float X(int index) => Plot.Left + (index + 0.5f) * Slot;

            public float Y(double value) => Plot.Bottom - (float)((value - Min) / (Max - Min)) * Plot.Height;

            /// <summary>
            /// A candle from its High to its Low, a column from its value down to the bottom.
            /// </summary>
            public RectangleF PointBounds(DataPoint point)
            {
                float half = Math.Max(1, Slot * 0.35f);
                float top = Y(point.YValues.Max());
                float bottom = point.Series.ChartType == SeriesChartType.Candlestick ? Y(point.YValues.Min()) : Plot.Bottom;
                return new RectangleF(X(point.Index) - half, top, 2 * half, Math.Max(bottom - top, 2));
            }
        }

        /// <summary>
        /// Unlike the library chart, this stub paints no titles, gridlines, tick marks or axis
        /// labels. The only labels are the Y range's two ends.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var frames = ChartAreas.ToDictionary(a => a, FrameOf);
            foreach (ChartArea area in ChartAreas)
            {
                Frame frame = frames[area];
                g.DrawRectangle(Pens.Gray, Rectangle.Round(frame.Plot));
                g.DrawString(frame.Max.ToString("0.##"), Font, Brushes.Black, frame.Plot.Left - 58, frame.Plot.Top);
                g.DrawString(frame.Min.ToString("0.##"), Font, Brushes.Black, frame.Plot.Left - 58, frame.Plot.Bottom - Font.Height);
                g.SetClip(frame.Plot);
                foreach (Series series in Series.Where(s => AreaOf(s.ChartArea) == area))
                {
                    foreach (DataPoint point in series.Points)
                    {
                        PaintPoint(g, frame, series, point);
                    }
                }
                g.ResetClip();
            }
            foreach (Annotation annotation in Annotations.Where(a => a.Visible))
            {
                PaintAnnotation(g, frames[AreaOf(annotation.ClipToChartArea)], annotation);
            }
        }

        private void PaintPoint(Graphics g, Frame frame, Series series, DataPoint point)
        {
            RectangleF bounds = frame.PointBounds(point);
            Color border = point.BorderColor.IsEmpty ? Color.Black : point.BorderColor;
            if (series.ChartType != SeriesChartType.Candlestick)
            {
                // Columns here are always filled SteelBlue. The library chart colours each series
                // from its Color or its palette.
                g.FillRectangle(Brushes.SteelBlue, bounds);
                return;
            }
            // YValues are Low, High, Open, Close.
            double open = point.YValues[2], close = point.YValues[3];
            string color = close > open ? CustomProperty(series, "PriceUpColor") : CustomProperty(series, "PriceDownColor");
            float top = frame.Y(Math.Max(open, close));
            var body = new RectangleF(bounds.Left, top, bounds.Width, Math.Max(frame.Y(Math.Min(open, close)) - top, 1));
            using (var pen = new Pen(border, point.BorderColor.IsEmpty ? 1 : 2))
            using (var brush = new SolidBrush(color == null ? Color.Gray : Color.FromName(color)))
            {
                g.DrawLine(pen, frame.X(point.Index), bounds.Top, frame.X(point.Index), bounds.Bottom);
                g.FillRectangle(brush, body);
                g.DrawRectangle(pen, body.X, body.Y, body.Width, body.Height);
            }
        }

        private static string CustomProperty(Series series, string key)
            => series.CustomProperties.Split(',').Select(p => p.Split('='))
                .Where(p => p.Length == 2 && p[0].Trim() == key).Select(p => p[1].Trim()).FirstOrDefault();

        private void PaintAnnotation(Graphics g, Frame frame, Annotation annotation)
        {
            if (annotation is HorizontalLineAnnotation line)
            {
                float y = frame.Y(line.Y);
                if (y < frame.Plot.Top || y > frame.Plot.Bottom) return;
                using (var pen = new Pen(line.LineColor, line.LineWidth))
                {
                    pen.DashStyle = line.LineDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid;
                    g.DrawLine(pen, frame.Plot.Left, y, frame.Plot.Right, y);
                }
                return;
            }
            // A point that a rebind has replaced has no place in its series any more.
            if (annotation.AnchorDataPoint == null || !annotation.AnchorDataPoint.Series.Points.Contains(annotation.AnchorDataPoint)) return;
            float x = frame.X(annotation.AnchorDataPoint.Index);
            float anchorY = frame.Y(annotation.AnchorY);
            using (var back = new SolidBrush(annotation.BackColor))
            {
                if (annotation is CalloutAnnotation callout)
                {
                    SizeF size = g.MeasureString(callout.Text, Font);
                    var box = new RectangleF(x - size.Width / 2, anchorY - 24 - size.Height, size.Width, size.Height);
                    g.DrawLine(Pens.Black, x, anchorY, x, box.Bottom);
                    g.FillRectangle(back, box);
                    using (var fore = new SolidBrush(callout.ForeColor))
                    {
                        g.DrawString(callout.Text, Font, fore, box.Location);
                    }
                }
                else
                {
                    float width = (float)(Width * annotation.Width / 100), height = (float)(Height * annotation.Height / 100);
                    g.FillEllipse(back, x - width / 2, anchorY - height / 2, width, height);
                }
            }
        }
    }
}
