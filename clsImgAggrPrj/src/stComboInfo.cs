namespace clsImgAggrPrj
{
    /// <summary>
    /// コンボボックスの一項目 (表示名と値)。
    /// </summary>
    public struct stComboInfo
    {
        public string sName;
        public double dValue;
    }
}
