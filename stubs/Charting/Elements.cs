// Stand-in for the parts of System.Windows.Forms.DataVisualization.Charting that the chart window
// uses (Mono's throws NotImplementedException): areas, series, points, titles and annotations.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Column, Candlestick }
    public enum ChartValueType { Double, UInt64, DateTime }
    public enum ChartDashStyle { Solid, Dash }
    public enum ChartElementType { Nothing, DataPoint }

    /// <summary>
    /// A part of a chart; a change to one that is shown repaints the chart.
    /// </summary>
    public class ChartElement
    {
        internal Chart Chart { get; set; }
        public string Name { get; set; }

        protected void Repaint() => Chart?.Invalidate();
    }

    /// <summary>
    /// Elements by position, or by name; adding or removing one repaints the chart.
    /// </summary>
    public class ElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Func<Chart> chart;

        internal ElementCollection(Func<Chart> chart)
        {
            this.chart = chart;
        }

        public T this[string name] => this.First(e => e.Name == name);

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart();
            base.InsertItem(index, item);
            chart()?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            chart()?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart()?.Invalidate();
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// Minimum and Maximum are NaN until set; the chart then scales to its data.
    /// </summary>
    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MajorTickMark { get; } = new Grid();
    }

    /// <summary>
    /// In percent of the chart.
    /// </summary>
    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class ChartArea : ChartElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ElementPosition Position { get; } = new ElementPosition();
        public string AlignWithChartArea { get; set; }
    }

    public class Title : ChartElement
    {
        public Font Font { get; set; }
    }

    public class DataPoint : ChartElement
    {
        private Color borderColor;

        /// <summary>
        /// Where the point was bound in its series; annotations anchored to it are not drawn once a
        /// rebind has replaced it.
        /// </summary>
        internal Series Series { get; set; }
        internal int Index { get; set; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }

        public Color BorderColor
        {
            get => borderColor;
            set { borderColor = value; Repaint(); }
        }
    }

    public class Series : ChartElement
    {
        public Series()
        {
            Points = new ElementCollection<DataPoint>(() => Chart);
        }

        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        /// <summary>
        /// "Key=Value, Key=Value"; candles read PriceUpColor and PriceDownColor from it.
        /// </summary>
        public string CustomProperties { get; set; } = "";
        public bool IsXValueIndexed { get; set; }
        public Color LabelForeColor { get; set; }
        public string XValueMember { get; set; }
        public ChartValueType XValueType { get; set; }
        public string YValueMembers { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
        public ChartValueType YValueType { get; set; }
        public ElementCollection<DataPoint> Points { get; }
    }

    public class Annotation : ChartElement
    {
        private bool visible = true;

        public object Tag { get; set; }
        public bool Visible
        {
            get => visible;
            set { visible = value; Repaint(); }
        }
        public double Y { get; set; } = double.NaN;
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public string ClipToChartArea { get; set; }
        public DataPoint AnchorDataPoint { get; set; }
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        /// <summary>
        /// In percent of the chart's width and height.
        /// </summary>
        public double Width { get; set; } = 1;
        public double Height { get; set; } = 1;
    }

    public class HorizontalLineAnnotation : Annotation
    {
        public bool IsInfinitive { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class CalloutAnnotation : Annotation
    {
        public string Text { get; set; }
    }

    public class EllipseAnnotation : Annotation
    {
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
    }
}
