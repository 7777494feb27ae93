/*
 * Pair of double-precision X and Y values held as plain fields.
 */
namespace clsImgAggrPrj
{
    public struct stDblCoordinate
    {
        public double X;
        public double Y;
    }
}
