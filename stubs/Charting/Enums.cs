// Stand-in for the framework's Chart control (System.Windows.Forms.DataVisualization.Charting), which Mono
// does not implement: the enums the suite uses, with the framework's numeric values.
namespace System.Windows.Forms.DataVisualization.Charting
{
    [Flags] public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }
    public enum AxisEnabled { Auto, True, False }
    public enum AxisType { Primary, Secondary }
    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    /// <summary>
    /// The framework also defines values 10 to 15 (scroll-bar parts) and members after DataPoint;
    /// this stub has none of them.
    /// </summary>
    public enum ChartElementType { Nothing, Title, PlottingArea, Axis, TickMarks, Gridlines, StripLines, AxisLabelImage, AxisLabels, AxisTitle, DataPoint = 16 }
    [Flags] public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4, LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }
    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }
    public enum LegendTableStyle { Auto, Wide, Tall }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
    [Flags] public enum ScrollBarButtonStyles { None = 0, SmallScroll = 1, ResetZoom = 2, All = 3 }
    /// <summary>
    /// Framework chart types after Column, such as Pie, are missing from this stub.
    /// </summary>
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column }
}
