namespace clsImgAggrPrj
{
    /// <summary>
    /// 一つのリングの、一つの方位で求めたピーク。
    /// </summary>
    public struct stSurveyPeak
    {
        public stImageInfo stPeak;
    }
}
