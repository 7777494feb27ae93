// Stand-in for the framework's Chart control (System.Windows.Forms.DataVisualization.Charting), which Mono
// does not implement: series, data points, legends and the named collections, with only the members the
// suite uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Element of a chart that has a name</summary>
    public abstract class ChartNamedElement
    {
        /// <summary>Name the collections look the element up by</summary>
        public virtual string Name { get; set; } = "";
    }

    /// <summary>Collection of named elements belonging to one chart</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        internal readonly Chart m_cChart;
        private readonly string m_sPrefix;

        internal ChartNamedElementCollection(Chart chart, string prefix) { m_cChart = chart; m_sPrefix = prefix; }

        /// <summary>Index of the element with the given name, -1 when there is none</summary>
        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++) { if (this[i].Name == name) { return i; } }
            return -1;
        }

        protected override void InsertItem(int index, T item)
        {
            // An element added without a name gets the next free default name, as in the designer.
            for (int i = Count + 1; string.IsNullOrEmpty(item.Name); i++)
            {
                if (IndexOf(m_sPrefix + i) < 0) { item.Name = m_sPrefix + i; }
            }
            base.InsertItem(index, item);
            Attach(item);
            m_cChart?.Changed();
        }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Attach(item); m_cChart?.Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_cChart?.Changed(); }
        protected override void ClearItems() { base.ClearItems(); m_cChart?.Changed(); }
        internal virtual void Attach(T item) { }
    }

    /// <summary>Chart areas of a chart</summary>
    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart, "ChartArea") { }
        /// <summary>Adds a new chart area with the given name</summary>
        public ChartArea Add(string name) { ChartArea area = new ChartArea { Name = name }; Add(area); return area; }
        internal override void Attach(ChartArea item) { item.m_cChart = m_cChart; }
    }

    /// <summary>Series of a chart</summary>
    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart, "Series") { }
        internal override void Attach(Series item) { item.m_cChart = m_cChart; }
    }

    /// <summary>Legends of a chart</summary>
    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart, "Legend") { }
    }

    /// <summary>Chart title (only cleared by the suite)</summary>
    public class Title { }

    /// <summary>Titles of a chart</summary>
    public class TitleCollection : Collection<Title> { }

    /// <summary>Appearance shared by a series and its points; a point falls back on its series for what it does not set</summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        internal DataPointCustomProperties m_cParent;
        private readonly Dictionary<string, object> m_dicValue = new Dictionary<string, object>();

        internal T Get<T>(T def, [CallerMemberName] string name = null)
        {
            if (m_dicValue.TryGetValue(name, out object value)) { return (T)value; }
            return m_cParent != null ? m_cParent.Get(def, name) : def;
        }
        internal void Set(object value, [CallerMemberName] string name = null) { m_dicValue[name] = value; }

        /// <summary>Sets a named custom property (e.g. "PointWidth")</summary>
        public void SetCustomProperty(string name, string propertyValue) { Set(propertyValue, "Custom." + name); }
        internal string GetCustomProperty(string name) { return Get<string>(null, "Custom." + name); }

        public Color Color { get { return Get(Color.Empty); } set { Set(value); } }
        public int BorderWidth { get { return Get(1); } set { Set(value); } }
        public MarkerStyle MarkerStyle { get { return Get(MarkerStyle.None); } set { Set(value); } }
        public int MarkerSize { get { return Get(5); } set { Set(value); } }
        public Color MarkerColor { get { return Get(Color.Empty); } set { Set(value); } }
        public Color MarkerBorderColor { get { return Get(Color.Empty); } set { Set(value); } }
        public int MarkerBorderWidth { get { return Get(1); } set { Set(value); } }
        public string AxisLabel { get { return Get(""); } set { Set(value); } }
        public string LegendText { get { return Get(""); } set { Set(value); } }
        public bool IsVisibleInLegend { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>Series of data points drawn in one chart area</summary>
    public class Series : DataPointCustomProperties
    {
        internal Chart m_cChart;

        public Series() { Points = new DataPointCollection(this); }
        public Series(string name) : this() { Name = name; }

        /// <summary>Name of the chart area the series is drawn in ("" = the first)</summary>
        public string ChartArea { get; set; } = "";
        /// <summary>Name of the legend that lists the series ("" = the first)</summary>
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public AxisType YAxisType { get; set; } = AxisType.Primary;
        /// <summary>When true the points stand at X = 1, 2, 3 ... whatever their X values</summary>
        public bool IsXValueIndexed { get; set; }
        public DataPointCollection Points { get; }

        /// <summary>X value at which point i is drawn</summary>
        internal double X(int i) { return IsXValueIndexed ? i + 1 : Points[i].XValue; }
    }

    /// <summary>Data points of a series</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series m_cSeries;
        internal DataPointCollection(Series series) { m_cSeries = series; }

        /// <summary>Adds a point; NaN values are kept and left out of the drawing</summary>
        public int AddXY(double xValue, params double[] yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = yValue.Length > 0 ? yValue : new double[] { 0 } });
            return Count - 1;
        }
        protected override void InsertItem(int index, DataPoint item) { item.m_cParent = m_cSeries; base.InsertItem(index, item); m_cSeries.m_cChart?.Changed(); }
        protected override void ClearItems() { base.ClearItems(); m_cSeries.m_cChart?.Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_cSeries.m_cChart?.Changed(); }
    }

    /// <summary>One data point</summary>
    public class DataPoint : DataPointCustomProperties
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0 };
    }

    /// <summary>Legend listing the series</summary>
    public class Legend : ChartNamedElement
    {
        public Legend() { }
        public Legend(string name) { Name = name; }
        public bool Enabled { get; set; } = true;
        /// <summary>Name of the chart area the legend is drawn inside ("" = beside the chart areas)</summary>
        public string DockedToChartArea { get; set; } = "";
        public ElementPosition Position { get; } = new ElementPosition();
        public LegendTableStyle TableStyle { get; set; }
    }

    /// <summary>Result of Chart.HitTest</summary>
    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public Series Series { get; internal set; }
        /// <summary>Index of the point hit in Series.Points, -1 when no point is hit</summary>
        public int PointIndex { get; internal set; } = -1;
    }
}
