using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 分類 (Dark / Air / Cell / Background など) ごとの画像ファイルとカウンタ番号 (設定に保存する)。
    /// Type は emFileCategory の名前。
    /// </summary>
    public class clsCategoryItem
    {
        public string Type { get; set; } = "";
        public string CounterNo { get; set; } = "";
        public List<string> File { get; set; } = new List<string>();
    }
}
