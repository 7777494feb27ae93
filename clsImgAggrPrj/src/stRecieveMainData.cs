namespace clsImgAggrPrj
{
    /// <summary>
    /// Python (Worker) から受け取った一つの指示の画像（指示の画像の和）。Data は [y, x]。
    /// </summary>
    public struct stRecieveMainData
    {
        public int Id;
        public int Width;
        public int Height;
        public bool Processed;
        public long[,] Data;

        public stRecieveMainData(int iId, int iWidth, int iHeight, bool bProcessed, long[,] arrData)
        {
            Id = iId;
            Width = iWidth;
            Height = iHeight;
            Processed = bProcessed;
            Data = arrData;
        }
    }
}
