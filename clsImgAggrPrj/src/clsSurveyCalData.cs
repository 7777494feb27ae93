namespace clsImgAggrPrj
{
    /// <summary>
    /// 一つのリングの理論点を通る動径方向の画素列 (ピーク探索の対象)。
    /// </summary>
    public class clsSurveyCalData
    {
        /// <summary>リングの面間隔</summary>
        public double d;
        /// <summary>読める画素が一つでもあれば true</summary>
        public bool bEnabled;
        public stImageInfo[] stArrData;
    }
}
