namespace clsImgAggrPrj
{
    /// <summary>
    /// 画像の画素データ型。
    /// </summary>
    public enum emDataType
    {
        None = 0,
        Short,
        UnsignedShort,
        Int,
        UnsignedInt,
        Long,
        UnsignedLong,
        Float,
        Double,
        Array32,
        emDataUnKnown = None,
    }
}
