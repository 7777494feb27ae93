namespace clsImgAggrPrj
{
    /// <summary>
    /// 出力の横軸の種類。値は設定の出力タイプ一覧 (CONFIG_OUTPUT_TYPE) の位置で、-1 は未設定。
    /// </summary>
    public enum emOutputType
    {
        None = -1,
        NONE = None,
        none = None,
        UNKNOWN = None,
        Invalid = None,
    }
}
