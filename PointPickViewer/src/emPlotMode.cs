/*
 * Plot modes numbered in order: None 0, Average 1, Subtract 2.
 */
namespace PointPickViewer
{
    public enum emPlotMode
    {
        None = 0,
        Average,
        Subtract,
    }
}
