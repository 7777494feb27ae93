namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger HDF5 の一つのファイルと、その中で使うデータリスト。
    /// </summary>
    public struct stEigerFileInfo
    {
        public int Id;
        public string File;
        public stDatalistInfo[] Datalists;

        public stEigerFileInfo(int iId, string sFile, stDatalistInfo[] arrDatalists)
        {
            Id = iId;
            File = sFile;
            Datalists = arrDatalists;
        }
    }
}
