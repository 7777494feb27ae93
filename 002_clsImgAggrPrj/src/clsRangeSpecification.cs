using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 平均化の範囲指定: 名前、処理 (getPrcIndiv / getPrcAverage で判定するフラグ、0 は処理しない) と対象ファイル。
    /// </summary>
    public class clsRangeSpecification
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public int Process { get; set; }
        public List<clsFileItem> RangeItem { get; set; } = new List<clsFileItem>();
    }
}
