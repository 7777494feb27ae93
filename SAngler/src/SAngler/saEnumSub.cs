namespace SAngler
{
    /// <summary>
    /// Subtraction3 のカテゴリ一覧（dgvCategory）の列。値は uclSub3Control.Designer.cs の列の並び順と一致する。
    /// </summary>
    public enum emSubCategoryTaskDataCategory
    {
        Category = 0,
        Entry,
        Num,
        CounterNoCmb,
        I0Ave,
        I1Ave,
        Ch1Ave,
        Transmitance,
    }

    /// <summary>絶対強度化で差分に掛ける規格化列（cmbNormCol の先頭項目）</summary>
    public enum emAbsNormColumn
    {
        None = 0,
    }

    /// <summary>GC の NIST データへの合わせ方（".abs" の ScaleSetting）</summary>
    public enum emAbsGcFit
    {
        /// <summary>Q 範囲での比 I(GC)/I(NIST) の平均</summary>
        Range = 0,
    }

    /// <summary>設定ファイルの UsePsv（1: PSV から Phi、0: Factor を直接）</summary>
    public enum emUsePsv
    {
        NO = 0,
    }
}
