using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 登録した Eiger HDF5 の一つのマスターファイルと、その中で使うデータリスト。
    /// </summary>
    public class clsEigerEntryFile
    {
        /// <summary>マスターファイル</summary>
        public string File { get; set; }
        /// <summary>データリストと画像番号</summary>
        public List<clsEigerEntryDatalist> Datalists { get; set; }
    }
}
