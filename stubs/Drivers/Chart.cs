// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships only an empty shell of it).
// A plain renderer: it keeps the points and draws each series as a line in its colour
// over the area's axis range (the data's range where Minimum/Maximum are unset).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// A one-area line renderer. OnPaint reads only ChartAreas[0]. Each axis range comes from its
    /// set Minimum/Maximum, or otherwise from all series' points. A grid with five labelled ticks
    /// per axis is drawn, then each series clipped to the plot. Adding points or areas calls
    /// Redraw. Unlike the real Chart, other areas, legends, titles and non-line chart types are
    /// never drawn.
    /// </summary>
    public enum SeriesChartType { Line, FastLine, StepLine }
    public enum ChartValueType { Auto, Double }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public class Chart : Control
    {
        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            var area = ChartAreas[0];
            var points = Series.SelectMany(s => s.Points).ToList();
            double xMin = Bound(area.AxisX.Minimum, points.Select(p => p.XValue), true);
            double xMax = Bound(area.AxisX.Maximum, points.Select(p => p.XValue), false);
            double yMin = Bound(area.AxisY.Minimum, points.Select(p => p.YValues[0]), true);
            double yMax = Bound(area.AxisY.Maximum, points.Select(p => p.YValues[0]), false);
            if (xMax <= xMin) xMax = xMin + 1;
            if (yMax <= yMin) yMax = yMin + 1;

            var plot = new Rectangle(60, 10, Math.Max(1, Width - 75), Math.Max(1, Height - 35));
            Func<double, float> px = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);
            var g = e.Graphics;

            using (var grid = new Pen(area.AxisY.MajorGrid.LineColor) { DashStyle = ToDash(area.AxisY.MajorGrid.LineDashStyle) })
            using (var text = new SolidBrush(ForeColor))
            {
                for (int i = 0; i <= 4; i++)
                {
                    double y = yMin + (yMax - yMin) * i / 4, x = xMin + (xMax - xMin) * i / 4;
                    g.DrawLine(grid, plot.Left, py(y), plot.Right, py(y));
                    g.DrawLine(grid, px(x), plot.Top, px(x), plot.Bottom);
                    g.DrawString(Label(y, area.AxisY.LabelStyle.Format), Font, text, 0, py(y) - 6);
                    g.DrawString(Label(x, area.AxisX.LabelStyle.Format), Font, text, px(x) - 10, plot.Bottom + 3);
                }
                g.DrawRectangle(Pens.Gray, plot);
            }

            g.SetClip(plot);
            foreach (var s in Series)
            {
                if (s.Points.Count < 2) continue;
                var line = new System.Collections.Generic.List<PointF>();
                for (int i = 0; i < s.Points.Count; i++)
                {
                    var p = s.Points[i];
                    if (s.ChartType == SeriesChartType.StepLine && i > 0)
                        line.Add(new PointF(px(p.XValue), py(s.Points[i - 1].YValues[0])));
                    line.Add(new PointF(px(p.XValue), py(p.YValues[0])));
                }
                using (var pen = new Pen(s.Color, Math.Max(1, s.BorderWidth)))
                    g.DrawLines(pen, line.ToArray());
            }
        }

        static double Bound(double set, System.Collections.Generic.IEnumerable<double> data, bool min)
        {
            if (!double.IsNaN(set)) return set;
            var list = data.ToList();
            if (list.Count == 0) return min ? 0 : 1;
            return min ? list.Min() : list.Max();
        }

        static string Label(double v, string format)
        {
            return string.IsNullOrEmpty(format) ? v.ToString("0.###") : string.Format(format, v);
        }

        static DashStyle ToDash(ChartDashStyle s)
        {
            switch (s)
            {
                case ChartDashStyle.Dash: return DashStyle.Dash;
                case ChartDashStyle.DashDot: return DashStyle.DashDot;
                case ChartDashStyle.DashDotDot: return DashStyle.DashDotDot;
                case ChartDashStyle.Dot: return DashStyle.Dot;
                default: return DashStyle.Solid;
            }
        }

        internal void Redraw()
        {
            if (IsHandleCreated && !InvokeRequired) Invalidate();
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        readonly Chart chart;
        internal ChartAreaCollection(Chart chart) { this.chart = chart; }
        protected override void InsertItem(int index, ChartArea item) { base.InsertItem(index, item); chart.Redraw(); }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly Chart chart;
        internal SeriesCollection(Chart chart) { this.chart = chart; }
        protected override void InsertItem(int index, Series item) { item.Points.Owner = chart; base.InsertItem(index, item); }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
    }

    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.LightGray;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class LabelStyle
    {
        public string Format { get; set; } = string.Empty;
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; }
        /// <summary>
        /// ZoomReset does nothing and Zoomable has no effect here. The real AxisScaleView undoes
        /// the given number of zoom steps.
        /// </summary>
        public void ZoomReset(int numberOfViews) { }
    }

    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; }
    }

    public class Cursor
    {
        /// <summary>
        /// Cursor and selection flags are stored but never read, so no cursor or range selection
        /// appears, unlike the real Chart.
        /// </summary>
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        /// <summary>
        /// Defaults to Line here, whereas the real Series defaults to Column.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        /// <summary>
        /// Every series defaults to blue here. The real Chart gives a series with no colour set one
        /// from its palette.
        /// </summary>
        public Color Color { get; set; } = Color.Blue;
        public int BorderWidth { get; set; } = 1;
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[] { 0 };
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Chart Owner;

        public void AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new double[] { yValue } });
        }

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); Owner?.Redraw(); }
        protected override void ClearItems() { base.ClearItems(); Owner?.Redraw(); }
    }
}
