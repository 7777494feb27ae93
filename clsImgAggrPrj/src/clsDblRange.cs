/*
 * Holds a double minimum and maximum, both NaN unless the constructor is given values.
 */
namespace clsImgAggrPrj
{
    public class clsDblRange
    {
        public double Min = double.NaN;
        public double Max = double.NaN;

        public clsDblRange(double min = double.NaN, double max = double.NaN)
        {
            Min = min;
            Max = max;
        }
    }
}
