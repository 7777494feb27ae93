namespace clsImgAggrPrj
{
    /// <summary>
    /// Region of the image: origin and size.
    /// </summary>
    public struct stImageRegion
    {
        public double dX;
        public double dY;
        public long lWidth;
        public long lHeight;
    }
}
