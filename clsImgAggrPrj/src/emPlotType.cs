/*
 * Plot kinds numbered 0 to 5; ImgSubtract shares Subtract's value 3, and DatSubtract takes 6.
 */
namespace clsImgAggrPrj
{
    public enum emPlotType
    {
        None = 0,
        ImgAverage,
        DatAverage,
        Subtract,
        AnalysisLn,
        AbsSubtract,
        /// <summary>画像の差分 (Subtract と同じ値)</summary>
        ImgSubtract = Subtract,
        /// <summary>datファイルの差分</summary>
        DatSubtract = 6,
    }
}
