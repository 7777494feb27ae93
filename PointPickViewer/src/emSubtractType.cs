/*
 * Subtraction choices numbered 0 to 4, with None as zero.
 */
namespace PointPickViewer
{
    public enum emSubtractType
    {
        None = 0,
        DatAverage,         // 1
        Subtract_1,         // 2
        Subtract_2,         // 3
        Subtract_3,         // 4
    }
}
