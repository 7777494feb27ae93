using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 登録した一つのデータリスト (data_000001 など) と、その中で使う画像の番号。
    /// </summary>
    public class clsEigerEntryDatalist
    {
        /// <summary>ファイル内のデータリストの番号</summary>
        public int DatalistIndex { get; set; }
        /// <summary>データリスト名</summary>
        public string Datalist { get; set; }
        /// <summary>画像の番号（0 から）</summary>
        public List<int> Indexes { get; set; }
    }
}
