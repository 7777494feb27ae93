namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger HDF5 の処理指示（一つの出力に使う画像と、その出力方法）。
    /// </summary>
    public class clsEigerHdfOrder
    {
        /// <summary>指示 ID（Python から返る画像の Id）</summary>
        public int Id { get; private set; }
        /// <summary>平均（まとめて出力）する組の ID</summary>
        public int AverageId { get; private set; }
        /// <summary>処理単位（emProcessUnit のビットの組）</summary>
        public int ProcessUnit { get; private set; }
        /// <summary>マスクを使うか</summary>
        public bool IsMask { get; private set; }
        /// <summary>規格化するか</summary>
        public bool IsNormalize { get; private set; }
        /// <summary>出力ファイル名（拡張子なし）</summary>
        public string FileName { get; private set; }
        /// <summary>出力ファイル名を画像の連番にするか</summary>
        public bool IsSerialOutput { get; private set; }
        /// <summary>使う HDF ファイル・データリスト・画像番号</summary>
        public stMainOrder Order { get; private set; }

        /// <param name="iId">指示 ID</param>
        /// <param name="iAverageId">平均する組の ID</param>
        /// <param name="iProcessUnit">処理単位</param>
        /// <param name="bIsMask">マスクを使うか</param>
        /// <param name="bIsNormalize">規格化するか</param>
        /// <param name="bIsSubtractDark">ダーク補正するか（読む側はない）</param>
        /// <param name="sFileName">出力ファイル名</param>
        /// <param name="bIsSerialOutput">連番の出力名にするか</param>
        /// <param name="stOrder">使う画像</param>
        public clsEigerHdfOrder(int iId, int iAverageId, int iProcessUnit, bool bIsMask, bool bIsNormalize, bool bIsSubtractDark,
            string sFileName, bool bIsSerialOutput, stMainOrder stOrder)
        {
            Id = iId;
            AverageId = iAverageId;
            ProcessUnit = iProcessUnit;
            IsMask = bIsMask;
            IsNormalize = bIsNormalize;
            FileName = sFileName;
            IsSerialOutput = bIsSerialOutput;
            Order = stOrder;
        }
    }
}
