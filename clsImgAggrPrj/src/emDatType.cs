/*
 * Data kinds numbered 0 to 5 in declaration order, None being zero.
 */
namespace clsImgAggrPrj
{
    public enum emDatType
    {
        None = 0,
        Average,
        DatAverage,
        Subtract,       // ユーザ定義
        Analysis,       // 線形近似
        Abs,           // ユーザ定義
    }
}
