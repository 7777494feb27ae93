using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 画像上の一画素の情報 (番号、有効、位置、値)。
    /// </summary>
    public struct stImageInfo
    {
        public int i;
        public bool bEnabled;
        public Point pPos;
        public double dValue;
    }
}
