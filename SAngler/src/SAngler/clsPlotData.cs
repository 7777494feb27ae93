using System;

namespace SAngler
{
    /// <summary>
    /// グラフの 1 点（dat ファイルの 1 行：1列目、2列目、誤差と、その常用対数）
    /// </summary>
    public class clsPlotData : ICloneable
    {
        /// <summary>1列目</summary>
        public double Col1 { get; set; }
        /// <summary>1列目の Log10（負の値のときは NaN のまま）</summary>
        public double LogCol1 { get; set; } = double.NaN;
        /// <summary>2列目</summary>
        public double Col2 { get; set; }
        /// <summary>2列目の Log10（負の値のときは NaN のまま）</summary>
        public double LogCol2 { get; set; } = double.NaN;
        /// <summary>誤差</summary>
        public double Se { get; set; }

        /// <summary>
        /// クローン
        /// </summary>
        public clsPlotData Clone()
        {
            return new clsPlotData() { Col1 = Col1, LogCol1 = LogCol1, Col2 = Col2, LogCol2 = LogCol2, Se = Se };
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
