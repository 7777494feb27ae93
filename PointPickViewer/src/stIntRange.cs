namespace PointPickViewer
{
    /// <summary>
    /// A pair of integer bounds (file indexes). The default (0, 0) means "no limit".
    /// </summary>
    public struct stIntRange
    {
        public int Min;
        public int Max;

        public stIntRange(int iMin, int iMax)
        {
            Min = iMin;
            Max = iMax;
        }
    }
}
