namespace clsImgAggrPrj
{
    /// <summary>
    /// 画像上に描く点の形。
    /// </summary>
    public enum emDotMark
    {
        Circle = 0,
        Plus,
        Cross,
        Square,
    }
}
