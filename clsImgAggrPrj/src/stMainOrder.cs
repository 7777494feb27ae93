namespace clsImgAggrPrj
{
    /// <summary>
    /// 一回の処理 (一つの出力) で使う Eiger HDF5 のファイルとデータリスト。
    /// </summary>
    public struct stMainOrder
    {
        public int Id;
        public stEigerFileInfo[] Files;

        public stMainOrder(int iId, stEigerFileInfo[] arrFiles)
        {
            Id = iId;
            Files = arrFiles;
        }
    }
}
