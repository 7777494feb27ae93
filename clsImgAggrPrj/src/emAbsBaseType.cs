namespace clsImgAggrPrj
{
    /// <summary>
    /// 絶対強度化の基準 (水 / グラッシーカーボン) と換算係数の種類。値は設定ファイルに数値で残る。
    /// 水の測定はセルを、GCの測定は空気を差し引くので Cell は Water、Air は GlassyCarbon と同じ値。
    /// 同じ値の名前が複数あり、ToString() (ファイルの "# CF Type:" / "# Base:") は並び順で決まる:
    /// この並びで 0 → None, 1 → Water, 2 → GlassyCarbon になる。並びを変えないこと。
    /// </summary>
    public enum emAbsBaseType
    {
        NONE = 0,
        none = 0,
        No = 0,
        None = 0,
        DISABLE = 0,
        WATER = 1,
        AbsW = 1,
        Cell = 1,
        Water = 1,
        OutWidth = 1,
        Gc = 2,
        AbsGc = 2,
        Air = 2,
        GlassyCarbon = 2,
        GAS_CELL = 2,
        /// <summary>換算係数を手入力で変更</summary>
        MANUAL = 3,
        /// <summary>換算係数を手入力で変更 (表示用)</summary>
        Conv = 4,
        /// <summary>濃度による係数</summary>
        FactorByConc = 5,
    }
}
