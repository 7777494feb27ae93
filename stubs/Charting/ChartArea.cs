// Stand-in for the framework's Chart control (System.Windows.Forms.DataVisualization.Charting), which Mono
// does not implement: chart areas and axes, with only the members the suite uses. The axis ranges, the plot
// rectangle and the value/pixel mapping are worked out here, and the Chart draws with the same numbers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Position in percent: of the chart (Position) or of the chart area (InnerPlotPosition)</summary>
    public class ElementPosition
    {
        /// <summary>When true the stand-in lays the element out itself and X/Y/Width/Height are not used</summary>
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        internal RectangleF Of(RectangleF r)
        {
            return new RectangleF(r.X + r.Width * X / 100, r.Y + r.Height * Y / 100, r.Width * Width / 100, r.Height * Height / 100);
        }
    }

    /// <summary>3-D settings; kept only, the stand-in draws every chart flat</summary>
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; } = 30;
        public int Rotation { get; set; } = 30;
        public int PointDepth { get; set; } = 100;
        public int PointGapDepth { get; set; } = 100;
        public int WallWidth { get; set; } = 7;
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
    }

    /// <summary>Cursor and range selection of an axis (kept only)</summary>
    public class Cursor
    {
        public bool IsUserSelectionEnabled { get; set; }
        public bool AutoScroll { get; set; } = true;
    }

    /// <summary>Grid lines of an axis; Interval NaN or 0 follows the axis interval</summary>
    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; } = double.NaN;
        public double IntervalOffset { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    /// <summary>Tick marks of an axis (drawn outside the plot, 4 pixels long)</summary>
    public class TickMark : Grid { }

    /// <summary>Font and colour of the axis labels</summary>
    public class LabelStyle
    {
        public Font Font { get; set; } = Chart.DefaultChartFont;
        public Color ForeColor { get; set; } = Color.Black;
    }

    /// <summary>Label drawn at the middle of FromPosition..ToPosition instead of the axis' own numbers</summary>
    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; } = "";
        public int RowIndex { get; set; }
        public LabelMarkStyle LabelMark { get; set; }
    }

    /// <summary>Custom labels of an axis</summary>
    public class CustomLabelsCollection : Collection<CustomLabel> { }

    /// <summary>Scroll bar of an axis (kept only, not drawn)</summary>
    public class AxisScrollBar
    {
        public bool Enabled { get; set; } = true;
        public double Size { get; set; } = 14;
        public ScrollBarButtonStyles ButtonStyle { get; set; } = ScrollBarButtonStyles.All;
        public bool IsPositionedInside { get; set; } = true;
        public Color BackColor { get; set; } = Color.White;
        public Color ButtonColor { get; set; } = Color.LightGray;
        public Color LineColor { get; set; } = Color.Black;
    }

    /// <summary>Shown part of an axis, in axis units (exponents on a logarithmic axis)</summary>
    public class AxisScaleView
    {
        private readonly Axis m_cAxis;
        internal AxisScaleView(Axis axis) { m_cAxis = axis; }

        /// <summary>Start of the view; NaN = the axis minimum</summary>
        public double Position { get; set; } = double.NaN;
        /// <summary>Width of the view; NaN = not zoomed</summary>
        public double Size { get; set; } = double.NaN;
        public double SmallScrollSize { get; set; } = double.NaN;
        public bool Zoomable { get; set; } = true;

        public double ViewMinimum { get { m_cAxis.View(out double lo, out double hi); return lo; } }
        public double ViewMaximum { get { m_cAxis.View(out double lo, out double hi); return hi; } }

        /// <summary>Shows viewStart..viewEnd</summary>
        public void Zoom(double viewStart, double viewEnd)
        {
            Position = Math.Min(viewStart, viewEnd);
            Size = Math.Abs(viewEnd - viewStart);
            m_cAxis.Changed();
        }
        /// <summary>Shows the whole axis again</summary>
        public void ZoomReset() { Position = double.NaN; Size = double.NaN; m_cAxis.Changed(); }
    }

    /// <summary>Value/pixel mapping of one axis in the current layout</summary>
    internal struct AxisScale
    {
        public double Lo, Hi;
        public float Start, Length;
        public bool Log;

        public double T(double v) { return Log ? (v > 0 ? Math.Log10(v) : double.NaN) : v; }
        public double PixT(double t) { return Start + (t - Lo) / (Hi - Lo) * Length; }
        public double Pix(double v) { return PixT(T(v)); }
        public double Val(double p)
        {
            double t = Lo + (p - Start) / Length * (Hi - Lo);
            return Log ? Math.Pow(10, t) : t;
        }
    }

    /// <summary>Axis of a chart area. Minimum, Maximum and Interval NaN are worked out from the data.</summary>
    public class Axis
    {
        internal ChartArea m_cArea;
        /// <summary>0 = X, 1 = Y, 2 = Y2</summary>
        internal int m_iKind;
        private double m_dMin = double.NaN, m_dMax = double.NaN, m_dInterval = double.NaN;

        internal Axis(ChartArea area, int kind)
        {
            m_cArea = area;
            m_iKind = kind;
            ScaleView = new AxisScaleView(this);
        }

        public double Minimum { get { if (!double.IsNaN(m_dMin)) { return m_dMin; } Range(out double lo, out double hi); return Real(lo); } set { m_dMin = value; Changed(); } }
        public double Maximum { get { if (!double.IsNaN(m_dMax)) { return m_dMax; } Range(out double lo, out double hi); return Real(hi); } set { m_dMax = value; Changed(); } }
        /// <summary>Label and grid interval in axis units (decades on a logarithmic axis); NaN or 0 = automatic</summary>
        public double Interval { get { if (m_dInterval > 0) { return m_dInterval; } View(out double lo, out double hi); return Step(lo, hi); } set { m_dInterval = value; Changed(); } }
        /// <summary>Labels and grid lines stand at ViewMinimum + IntervalOffset + k * Interval</summary>
        public double IntervalOffset { get; set; }
        public double Crossing { get; set; } = double.NaN;
        public bool IsLogarithmic { get; set; }
        public bool IsReversed { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark { Enabled = false };
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = Chart.DefaultChartFont;
        public Color TitleForeColor { get; set; } = Color.Black;

        /// <summary>Pixel position (in the chart) of an axis value, as drawn</summary>
        public double ValueToPixelPosition(double axisValue) { return GetScale().Pix(axisValue); }
        /// <summary>Axis value at a pixel position (in the chart), as drawn</summary>
        public double PixelPositionToValue(double position) { return GetScale().Val(position); }

        internal void Changed() { m_cArea.m_cChart?.Changed(); }
        private double T(double v) { return IsLogarithmic ? (v > 0 ? Math.Log10(v) : double.NaN) : v; }
        private double Real(double t) { return IsLogarithmic ? Math.Pow(10, t) : t; }

        /// <summary>Whether the axis runs up the left (or right) side of the plot</summary>
        internal bool Vertical { get { return (m_iKind == 0) == m_cArea.Swapped; } }

        /// <summary>Series drawn against this axis</summary>
        internal IEnumerable<Series> SeriesOf()
        {
            foreach (Series s in m_cArea.SeriesOf())
            {
                if (m_iKind == 0 || (s.YAxisType == AxisType.Secondary) == (m_iKind == 2)) { yield return s; }
            }
        }

        /// <summary>Whole axis range in axis units: the set Minimum/Maximum, or the data range rounded to the interval</summary>
        internal void Range(out double lo, out double hi)
        {
            lo = T(m_dMin);
            hi = T(m_dMax);
            if (!double.IsNaN(lo) && !double.IsNaN(hi) && hi > lo) { return; }

            double dLo = double.NaN, dHi = double.NaN, dGap = double.PositiveInfinity;
            bool bBars = false;
            foreach (Series s in SeriesOf())
            {
                bool bBar = s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar;
                double dPrev = double.NaN;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double t = T(m_iKind == 0 ? s.X(i) : s.Points[i].YValues[0]);
                    if (double.IsNaN(t) || double.IsInfinity(t)) { continue; }
                    if (!(t >= dLo)) { dLo = t; }
                    if (!(t <= dHi)) { dHi = t; }
                    if (m_iKind == 0 && bBar)
                    {
                        bBars = true;
                        if (t != dPrev && !double.IsNaN(dPrev)) { dGap = Math.Min(dGap, Math.Abs(t - dPrev)); }
                        dPrev = t;
                    }
                }
            }
            if (double.IsNaN(dLo)) { dLo = 0; dHi = IsLogarithmic ? 2 : 100; }
            // Y axes start from zero; X axes of column and bar charts leave half a bar on each side.
            if (m_iKind != 0 && !IsLogarithmic) { dLo = Math.Min(dLo, 0); dHi = Math.Max(dHi, 0); }
            if (bBars) { double m = double.IsInfinity(dGap) ? 0.5 : dGap / 2; dLo -= m; dHi += m; }
            if (!double.IsNaN(lo)) { dLo = lo; }
            if (!double.IsNaN(hi)) { dHi = hi; }
            if (dHi <= dLo) { double d = dLo == 0 ? 1 : Math.Abs(dLo) * 0.1; if (!double.IsNaN(lo)) { dHi = dLo + d; } else { dLo = dHi - d; } }

            double step = IsLogarithmic ? 1 : Nice((dHi - dLo) / 10);
            if (double.IsNaN(lo)) { lo = Math.Floor(dLo / step) * step; }
            if (double.IsNaN(hi)) { hi = Math.Ceiling(dHi / step) * step; }
            if (hi <= lo) { if (double.IsNaN(T(m_dMin))) { lo = hi - step; } else { hi = lo + step; } }
        }

        /// <summary>Shown range in axis units (the ScaleView inside the whole range)</summary>
        internal void View(out double lo, out double hi)
        {
            Range(out lo, out hi);
            double size = ScaleView.Size, pos = ScaleView.Position;
            if (size > 0 && size < hi - lo)
            {
                if (double.IsNaN(pos)) { pos = lo; }
                pos = Math.Max(lo, Math.Min(pos, hi - size));
                lo = pos;
                hi = pos + size;
            }
        }

        /// <summary>Label interval for the view lo..hi</summary>
        internal double Step(double lo, double hi)
        {
            if (m_dInterval > 0) { return m_dInterval; }
            return IsLogarithmic ? Math.Max(1, Math.Ceiling((hi - lo) / 8)) : Nice((hi - lo) / 5);
        }

        private static double Nice(double x)
        {
            if (!(x > 0) || double.IsInfinity(x)) { return 1; }
            double e = Math.Pow(10, Math.Floor(Math.Log10(x)));
            double f = x / e;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
        }

        /// <summary>Positions base + k * step inside lo..hi, base = lo + offset</summary>
        internal static IEnumerable<double> Steps(double lo, double hi, double step, double offset)
        {
            if (!(step > 0) || (hi - lo) / step > 1000) { yield break; }
            double b = lo + (double.IsNaN(offset) ? 0 : offset);
            double eps = step * 1e-9;
            for (double k = Math.Ceiling((lo - b) / step - 1e-9); b + k * step <= hi + eps; k++) { yield return b + k * step; }
        }

        /// <summary>Labels of the view: the custom labels, else the points' axis labels (X), else the numbers at each interval</summary>
        internal List<KeyValuePair<double, string>> Labels(double lo, double hi)
        {
            List<KeyValuePair<double, string>> ret = new List<KeyValuePair<double, string>>();
            double eps = (hi - lo) * 1e-9;
            foreach (CustomLabel c in CustomLabels)
            {
                double t = (c.FromPosition + c.ToPosition) / 2;
                if (t >= lo - eps && t <= hi + eps) { ret.Add(new KeyValuePair<double, string>(t, c.Text)); }
            }
            if (ret.Count > 0 || CustomLabels.Count > 0) { return ret; }
            if (m_iKind == 0)
            {
                foreach (Series s in SeriesOf())
                {
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        string sLabel = s.Points[i].AxisLabel;
                        double t = T(s.X(i));
                        if (sLabel.Length > 0 && t >= lo - eps && t <= hi + eps) { ret.Add(new KeyValuePair<double, string>(t, sLabel)); }
                    }
                }
                if (ret.Count > 0) { return ret; }
            }
            double step = Step(lo, hi);
            int iDigits = (int)Math.Max(0, Math.Min(15, Math.Ceiling(-Math.Log10(step)) + 2));
            foreach (double t in Steps(lo, hi, step, IntervalOffset))
            {
                double v = IsLogarithmic ? Math.Pow(10, t) : Math.Round(t, iDigits);
                if (Math.Abs(v) < step * 1e-9) { v = 0; }
                ret.Add(new KeyValuePair<double, string>(t, IsLogarithmic ? v.ToString("G6") : v.ToString()));
            }
            return ret;
        }

        /// <summary>Whether the axis is drawn: X and Y always, Y2 when a series uses it</summary>
        internal bool Shown { get { if (m_iKind < 2) { return true; } foreach (Series s in SeriesOf()) { return true; } return false; } }

        /// <summary>Room the tick marks, labels and title take beside the plot (pixels)</summary>
        internal float Extent(Graphics g)
        {
            View(out double lo, out double hi);
            float f = (MajorTickMark.Enabled ? 4 : 0) + 3;
            float fLabel = 0;
            foreach (KeyValuePair<double, string> l in Labels(lo, hi))
            {
                SizeF sz = g.MeasureString(l.Value, LabelStyle.Font);
                fLabel = Math.Max(fLabel, Vertical ? sz.Width : sz.Height);
            }
            f += fLabel;
            if (!string.IsNullOrEmpty(Title)) { f += g.MeasureString(Title, TitleFont).Height + 2; }
            return f;
        }

        /// <summary>Value/pixel mapping in the current layout</summary>
        internal AxisScale GetScale()
        {
            AxisScale s = new AxisScale { Log = IsLogarithmic };
            View(out s.Lo, out s.Hi);
            RectangleF r = m_cArea.Plot();
            if (Vertical) { s.Start = IsReversed ? r.Top : r.Bottom; s.Length = IsReversed ? r.Height : -r.Height; }
            else { s.Start = IsReversed ? r.Right : r.Left; s.Length = IsReversed ? -r.Width : r.Width; }
            if (s.Length == 0) { s.Length = 1; }
            return s;
        }
    }

    /// <summary>Chart area: a plot rectangle with its axes</summary>
    public class ChartArea : ChartNamedElement
    {
        internal Chart m_cChart;

        public ChartArea()
        {
            AxisX = new Axis(this, 0);
            AxisY = new Axis(this, 1);
            AxisY2 = new Axis(this, 2);
        }
        public ChartArea(string name) : this() { Name = name; }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public Color BackColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.NotSet;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public int ShadowOffset { get; set; }
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();

        internal IEnumerable<Series> SeriesOf()
        {
            if (m_cChart == null) { yield break; }
            foreach (Series s in m_cChart.Series) { if (m_cChart.AreaOf(s) == this) { yield return s; } }
        }

        /// <summary>Bar charts turn the axes: X runs up the left side, Y along the bottom</summary>
        internal bool Swapped { get { foreach (Series s in SeriesOf()) { if (s.ChartType == SeriesChartType.Bar) { return true; } } return false; } }

        /// <summary>Rectangle of the whole chart area in chart pixels</summary>
        internal RectangleF Outer()
        {
            if (m_cChart == null) { return new RectangleF(0, 0, 300, 300); }
            Size sz = m_cChart.ClientSize;
            RectangleF all = new RectangleF(0, 0, sz.Width, sz.Height);
            if (!Position.Auto) { return Position.Of(all); }
            all.Width -= m_cChart.LegendWidth();
            int n = Math.Max(1, m_cChart.ChartAreas.Count), i = Math.Max(0, m_cChart.ChartAreas.IndexOf(this));
            RectangleF r = new RectangleF(all.X, all.Height * i / n, all.Width, all.Height / n);
            r.Inflate(-Math.Min(6, r.Width / 20), -Math.Min(6, r.Height / 20));
            return r;
        }

        /// <summary>Plot rectangle in chart pixels: InnerPlotPosition, or the area less the room for labels and titles</summary>
        internal RectangleF Plot()
        {
            RectangleF a = Outer();
            if (!InnerPlotPosition.Auto) { return InnerPlotPosition.Of(a); }
            Graphics g = Chart.MeasureGraphics;
            float fBottom = 0, fLeft = 0, fRight = 0;
            foreach (Axis ax in new[] { AxisX, AxisY, AxisY2 })
            {
                if (!ax.Shown) { continue; }
                float f = ax.Extent(g);
                if (!ax.Vertical) { fBottom = f; }
                else if (ax.m_iKind == 2) { fRight = f; }
                else { fLeft = f; }
            }
            float fTop = g.MeasureString("0", AxisY.LabelStyle.Font).Height / 2 + 2;
            fRight = Math.Max(fRight, 12);
            RectangleF r = new RectangleF(a.X + fLeft, a.Y + fTop, a.Width - fLeft - fRight, a.Height - fTop - fBottom);
            if (r.Width < 1) { r.Width = 1; }
            if (r.Height < 1) { r.Height = 1; }
            return r;
        }
    }
}
