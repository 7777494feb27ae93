namespace clsImgAggrPrj
{
    /// <summary>
    /// HSV色情報 (色相 H: 0～359、彩度 S・明度 V: 0～255)。
    /// </summary>
    public class clsHSV
    {
        public int H;
        public int S;
        public int V;

        public clsHSV(int iH, int iS, int iV)
        {
            H = iH;
            S = iS;
            V = iV;
        }
    }
}
