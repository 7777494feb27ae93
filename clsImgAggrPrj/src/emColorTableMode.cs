namespace clsImgAggrPrj
{
    /// <summary>
    /// カラーテーブルの作成方法 (clsColorFunc.createColorTable)。
    /// </summary>
    public enum emColorTableMode
    {
        /// <summary>色相を一周する (基準色の色相から等間隔)</summary>
        Rainbow = 0,
        /// <summary>JET (濃青→青→水色→黄→赤→濃赤)</summary>
        JET,
        /// <summary>指定色の間をRGB立方体の中で直線補間</summary>
        NCube,
        /// <summary>指定色の間をHSB (色相360度) で補間</summary>
        HSB360fromTargetColor,
    }
}
