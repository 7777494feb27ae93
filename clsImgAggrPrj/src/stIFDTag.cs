namespace clsImgAggrPrj
{
    /// <summary>
    /// TIFF の IFD タグ番号と名前。
    /// </summary>
    public struct stIFDTag
    {
        public int iId;
        public string sTag;
    }
}
