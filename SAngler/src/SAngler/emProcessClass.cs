namespace SAngler
{
    /// <summary>
    /// Python (Worker) に今させている処理。
    /// </summary>
    public enum emProcessClass
    {
        None = 0,
        /// <summary>指示ごとの画像の取得</summary>
        MainData,
    }
}
