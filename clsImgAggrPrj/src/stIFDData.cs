namespace clsImgAggrPrj
{
    /// <summary>
    /// TIFF の IFD エントリ一つ (12 byte)。sData は ASCII 型のときだけ設定される。
    /// </summary>
    public struct stIFDData
    {
        public stIFDTag stTag;
        public int iDataType;
        public int iDataNum;
        public int iData;
        public string sData;
    }
}
