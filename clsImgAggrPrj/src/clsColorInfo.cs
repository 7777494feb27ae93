/*
 * Holds one color as four public integer fields, alpha, red, green and blue, set together by the
 * constructor.
 */
namespace clsImgAggrPrj
{
    /// <summary>
    /// 色情報 (不透明度とRGB、各0～255)。
    /// </summary>
    public class clsColorInfo
    {
        public int Alpha;
        public int R;
        public int G;
        public int B;

        public clsColorInfo(int iAlpha, int iR, int iG, int iB)
        {
            Alpha = iAlpha;
            R = iR;
            G = iG;
            B = iB;
        }
    }
}
