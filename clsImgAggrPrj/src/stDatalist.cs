namespace clsImgAggrPrj
{
    /// <summary>
    /// マスターファイルの一つのデータリスト: 名前、画像の数、画像番号の最大 (image_nr_high) と最小 (image_nr_low)。
    /// </summary>
    public struct stDatalist
    {
        public string Name;
        public int Value;
        public int High;
        public int Low;
    }
}
