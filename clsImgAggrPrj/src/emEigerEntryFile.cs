namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger の登録項目 "ファイル TAB データリスト TAB 画像番号" の列。
    /// </summary>
    public enum emEigerEntryFile
    {
        file = 0,
        datalist,
        index,
    }
}
