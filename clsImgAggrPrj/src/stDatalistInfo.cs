namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger HDF5 の一つのデータリスト (data_000001 など) と、その中で使う画像の番号。
    /// </summary>
    public struct stDatalistInfo
    {
        public int Id;
        public int DatalistIndex;
        public string Datalist;
        public int[] Indexes;

        public stDatalistInfo(int iId, int iDatalistIndex, string sDatalist, int[] arrIndexes)
        {
            Id = iId;
            DatalistIndex = iDatalistIndex;
            Datalist = sDatalist;
            Indexes = arrIndexes;
        }
    }
}
