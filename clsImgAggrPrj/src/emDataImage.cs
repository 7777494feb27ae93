/*
 * Enum of source image kinds for an output .dat, numbered 0 to 4.
 */
namespace clsImgAggrPrj
{
    /// <summary>
    /// 出力 .dat の元になった画像の種類 (clsImgAggr.GetOutputHeaderLine)。同じ種類に二つの綴りがある。
    /// </summary>
    public enum emDataImage
    {
        NONE = 0,
        None = NONE,
        D2A,
        Tiff = D2A,
        /// <summary>
        /// STL takes 2, one past Tiff's value 1, so aliases never shift later values.
        /// </summary>
        STL,
        Img = STL,
        CBF,
        Cbf = CBF,
        Aggregate,
    }
}
