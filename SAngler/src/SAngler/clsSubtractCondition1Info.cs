/*
 * Holds the inputs of a background subtraction: background and cell files, each with a multiplier,
 * plus the sample list, output folder, and conversion factor with its type. Every entry starts
 * empty with multiplier 1, so an unset file is still a valid object, and the two setters swap in
 * new entries.
 */
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Subtraction1 の減算条件（Background と試料一覧）。Subtraction2/3 の条件はこれを広げる。
    /// ファイルは Set 時に読み込み、読めないファイルは File が空になる。
    /// </summary>
    public class clsSubtractCondition1Info
    {
        /// <summary>Background</summary>
        public clsSubtractFileInfo Background { get; set; } = new clsSubtractFileInfo("", 0, 1);
        /// <summary>Cell（未使用時は File が空）</summary>
        public clsSubtractFileInfo Cell { get; set; } = new clsSubtractFileInfo("", 0, 1);
        /// <summary>試料一覧</summary>
        public clsSubtractSample[] Samples { get; set; } = new clsSubtractSample[0];
        /// <summary>出力フォルダ</summary>
        public string Output { get; set; } = "";
        /// <summary>変換係数</summary>
        public double ConversionFactor { get; set; } = 1.0;
        /// <summary>変換係数の種類</summary>
        public emAbsBaseType ConversionFactorType { get; set; } = emAbsBaseType.None;

        /// <summary>Background を読み込む</summary>
        public void SetBackground(string sFile, double dMulti = 1.0)
        {
            // Builds a new entry instead of changing the old one, so a reference taken earlier
            // keeps the previous file; the multiplier defaults to 1.0.
            Background = new clsSubtractFileInfo(sFile, 0, dMulti);
        }

        /// <summary>Cell を読み込む</summary>
        public void SetCell(string sFile, double dMulti)
        {
            Cell = new clsSubtractFileInfo(sFile, 0, dMulti);
        }
    }
}
