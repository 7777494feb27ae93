/*
 * Holds a mutable pair of double coordinates, both defaulting to zero.
 */
namespace ImgAggrPrj_2
{
    public class clsDblPoint
    {
        public double X;
        public double Y;

        public clsDblPoint(double x = 0, double y = 0)
        {
            X = x;
            Y = y;
        }
    }
}
