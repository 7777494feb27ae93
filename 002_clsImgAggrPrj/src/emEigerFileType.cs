namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger ファイル登録画面 (fmEigerList) の起動モードの値（2 は区分ファイルの登録: 平均化の設定を出さない）。
    /// </summary>
    public enum emEigerFileType
    {
        AbsData = 2,
    }
}
