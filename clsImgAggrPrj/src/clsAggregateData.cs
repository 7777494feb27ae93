/*
 * Reduces one ring of detector pixels to a per-image mean intensity and its standard error.
 * SetAggregateDist sorts each pixel into one of three groups: invalid (off the image or masked),
 * dead (below the lower limit) or kept. Kept values are divided by the image count and passed to
 * SetStatistics. An optional second pass drops values far from the first mean and computes the
 * statistics again. The properties are written only inside this class, so a new object keeps NaN
 * Average and StdDev until it is aggregated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 一つの円環の集計値。出力 .dat の 1 行 (x, I, SE) になる。
    /// </summary>
    public class clsAggregateData
    {
        /// <summary>円環番号 (1 から)。半径[画素] = Distance × 円環の刻み。</summary>
        public int Distance { get; private set; }
        /// <summary>集計した画素値の合計 (画像 1 枚あたり)。</summary>
        public double Total { get; private set; }
        /// <summary>集計した画素数。</summary>
        public int Count { get; private set; }
        /// <summary>平均強度 (画像 1 枚あたり)。集計画素がなければ NaN。</summary>
        public double Average { get; private set; } = double.NaN;
        /// <summary>平均の標準誤差 (母標準偏差 / √Count)。</summary>
        public double StdDev { get; private set; } = double.NaN;
        /// <summary>下限値未満の画素 (検出器の不感画素) の数。</summary>
        public int Dead { get; private set; }
        /// <summary>画像外、マスク、有意範囲外で除いた画素の数。</summary>
        public int Invalid { get; private set; }

        /// <summary>
        /// 円環 arrPoint の画素を集計する。
        /// </summary>
        /// <param name="cImg">画像 (iItemNum 枚の和)</param>
        /// <param name="arrPoint">円環の画素</param>
        /// <param name="arrMask">マスク [y][x] (0 以外は除く、null ならマスクなし)</param>
        /// <param name="iDistance">円環番号 (1 から)</param>
        /// <param name="iItemNum">和をとった画像の枚数</param>
        /// <param name="iMinValue">これ未満の画素値は不感画素 (Dead)</param>
        /// <param name="dSignificant">有意な値割合。0 より大きいとき、|値 − 平均| / 平均 がこれを超える画素を除く</param>
        /// <param name="bSubThreshold">(呼び出し側はすべて false。形を合わせるためだけの引数)</param>
        /// <param name="retErr">エラーメッセージ</param>
        /// <param name="retErrLog">エラーの起きた円環</param>
        /// <param name="retTrace">スタックトレース</param>
        /// <returns>false: 例外</returns>
        public bool SetAggregateDist(clsImgData cImg, Point[] arrPoint, int[][] arrMask, int iDistance, int iItemNum,
            int iMinValue, double dSignificant, bool bSubThreshold, ref string retErr, ref string retErrLog, ref string retTrace)
        {
            retErr = "";
            retErrLog = "";
            retTrace = "";
            try
            {
                Distance = iDistance;
                Dead = 0;
                Invalid = 0;
                // Clamping to 1 means a zero or negative image count never divides by zero or
                // flips signs; for example, iItemNum 0 divides by 1.
                double dItem = Math.Max(iItemNum, 1);
                List<double> arrValue = new List<double>();
                foreach (Point pt in arrPoint)
                {
                    // Bounds are tested before the mask is read, so off-image points never index
                    // the mask. The mask is read as [y][x] and must cover every in-image point it
                    // is asked about.
                    if (pt.X < 0 || pt.Y < 0 || pt.X >= cImg.Width || pt.Y >= cImg.Height
                        || (arrMask != null && arrMask[pt.Y][pt.X] != 0))
                    {
                        Invalid++;
                        continue;
                    }
                    double dVal = cImg.arrData[pt.Y][pt.X];
                    // The dead threshold is compared with the summed raw value, before it is
                    // divided by the image count.
                    if (dVal < iMinValue)
                    {
                        Dead++;
                        continue;
                    }
                    arrValue.Add(dVal / dItem);
                }

                SetStatistics(arrValue);
                if (dSignificant > 0 && Count > 0)
                {
                    double dAve = Average;
                    int iBefore = arrValue.Count;
                    // The relative deviation is measured against the first-pass mean. For example,
                    // with mean 100 and dSignificant 0.2, values below 80 or above 120 are
                    // dropped.
                    arrValue.RemoveAll(d => Math.Abs(d - dAve) / dAve > dSignificant);
                    // Removed outliers count as Invalid, not Dead, and Count and Total shrink in
                    // the recompute that follows.
                    Invalid += iBefore - arrValue.Count;
                    SetStatistics(arrValue);
                }
                return true;
            }
            catch (Exception ex)
            {
                // On an exception, Distance, Dead and Invalid may already hold new values while
                // the statistics are left from before.
                retErr = ex.Message;
                retErrLog = "SetAggregateDist: " + iDistance.ToString();
                retTrace = ex.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// An empty list gives Count 0, Total 0, and NaN for both Average and StdDev.
        /// </summary>
        private void SetStatistics(List<double> arrValue)
        {
            Count = arrValue.Count;
            Total = 0;
            foreach (double d in arrValue)
            {
                Total += d;
            }
            Average = (Count > 0) ? Total / Count : double.NaN;
            double dSq = 0;
            foreach (double d in arrValue)
            {
                dSq += (d - Average) * (d - Average);
            }
            // The population variance (divided by Count) is then divided by √Count. For example,
            // values 2 and 4 give mean 3, variance 1 and StdDev 1/√2 ≈ 0.707.
            StdDev = (Count > 0) ? Math.Sqrt(dSq / Count) / Math.Sqrt(Count) : double.NaN;
        }
    }
}
