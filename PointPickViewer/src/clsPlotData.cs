/*
 * Stores one loaded curve as a list of clsData rows and answers statistics over an X range. Rows
 * come in through AddData, which merges rows with equal X, or through SetData, which replaces the
 * list as given. GetTotalY, GetAverageY, GetStdDivY and GetCountRangeX select rows whose Col1 lies
 * within cRangeX, bounds included, and read Col2 or LogCol2 according to bLog. GetMaxMinValue
 * finds the bounds of either axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using clsImgAggrPrj;

namespace PointPickViewer
{
    public class clsPlotData : clsPlotBase
    {
        private int m_iColor = -1;
        private List<clsData> m_arrData = new List<clsData>();
        public clsData[] arrData
        {
            // Returns a copy, so rows can't be added through it; use AddData or SetData.
            get { return m_arrData.ToArray(); }
        }
        public double Transmittance { get; set; }

        public clsPlotData()
        {
        }

        public clsPlotData(clsPlotData cSource)
        {
            this.Id = cSource.Id;
            this.PlotFlg = cSource.PlotFlg;
            this.FileName = cSource.FileName;
            this.OutputType = cSource.OutputType;
            this.PlotMode = cSource.PlotMode;
            this.SubType = cSource.SubType;
            this.m_iColor = cSource.m_iColor;
            // The copy gets its own list, so later additions or removals on either object don't
            // affect the other.
            this.m_arrData = new List<clsData>(cSource.m_arrData);
            this.Transmittance = cSource.Transmittance;
        }

        /// <summary>
        /// X軸範囲のY軸合計値を取得
        /// </summary>
        /// <param name="bLog"></param>
        /// <param name="cRangeX"></param>
        /// <param name="retCount"></param>
        /// <returns></returns>
        public double GetTotalY(Boolean bLog, clsDblRange cRangeX, ref int retCount)
        {
            // Only rows with usable values are summed and counted: LogCol2 must pass
            // clsCommonUtil.checkDoubleValueEnable, and Col2 must be greater than zero. For
            // example, rows in range with Col2 of 4, 0 and 6 give a total of 10 and retCount 2.
            int iCount = 0;
            double dTotal = 0.0;
            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (cRangeX.Min <= m_arrData[ii].Col1
                    && m_arrData[ii].Col1 <= cRangeX.Max)
                {

                    if (bLog)
                    {
                        if (clsCommonUtil.checkDoubleValueEnable(m_arrData[ii].LogCol2))
                        {
                            dTotal += m_arrData[ii].LogCol2;
                            iCount++;
                        }
                    }
                    else
                    {
                        if (0 < m_arrData[ii].Col2)
                        {
                            dTotal += m_arrData[ii].Col2;
                            iCount++;
                        }
                    }
                }
            }
            retCount = iCount;
            return dTotal;
        }

        /// <summary>
        /// X軸範囲のY軸平均値を取得
        /// </summary>
        /// <param name="bLog"></param>
        /// <param name="cRangeX"></param>
        /// <returns></returns>
        public double GetAverageY(Boolean bLog, clsDblRange cRangeX)
        {
            // Unlike GetTotalY, every row in range is summed and counted, whatever its value. For
            // example, Col2 values 2 and 4 give 3. With no row in range the result is -1.0, which
            // callers must tell apart from a real mean.
            int iCount = GetCountRangeX(cRangeX);
            double dTotal = 0.0;
            double dDiv = -1.0;
            if (0 < iCount)
            {
                for (int ii = 0; ii < m_arrData.Count; ii++)
                {
                    if (cRangeX.Min <= m_arrData[ii].Col1
                        && m_arrData[ii].Col1 <= cRangeX.Max)
                    {
                        if (bLog)
                        {
                            dTotal += m_arrData[ii].LogCol2;
                        }
                        else
                        {
                            dTotal += m_arrData[ii].Col2;
                        }
                    }
                }
                dDiv = dTotal / iCount;
            }
            return dDiv;
        }

        /// <summary>
        /// X軸範囲のY軸標準偏差を取得
        /// </summary>
        /// <param name="bLog"></param>
        /// <param name="cRangeX"></param>
        /// <returns></returns>
        public double GetStdDivY(Boolean bLog, clsDblRange cRangeX)
        {
            // Computes the population standard deviation, dividing by the row count rather than
            // count minus one. For example, values 2 and 4 have mean 3 and squared deviations
            // summing to 2, giving a result of 1. With no row in range it returns -1.0.
            double dStd = -1.0;
            int iCount = GetCountRangeX(cRangeX);
            if (0 < iCount)
            {
                double dMean = GetAverageY(bLog, cRangeX);
                double dSum = 0.0;
                for (int ii = 0; ii < m_arrData.Count; ii++)
                {
                    if (cRangeX.Min <= m_arrData[ii].Col1
                        && m_arrData[ii].Col1 <= cRangeX.Max)
                    {
                        Double dValueOfData = 0;
                        if (bLog)
                        {
                            dValueOfData = m_arrData[ii].LogCol2;
                        }
                        else
                        {
                            dValueOfData = m_arrData[ii].Col2;
                        }
                        dSum += Math.Pow(dMean - dValueOfData, 2);
                    }
                }
                dStd = Math.Sqrt(dSum / iCount);
            }
            return dStd;
        }

        /// <summary>
        /// X軸の有効範囲回数を取得
        /// </summary>
        /// <param name="cRangeX"></param>
        /// <returns></returns>
        public int GetCountRangeX(clsDblRange cRangeX)
        {
            // Both bounds are inclusive; a NaN bound makes every comparison false and the count
            // zero.
            int iCount = 0;
            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (cRangeX.Min <= m_arrData[ii].Col1
                    && m_arrData[ii].Col1 <= cRangeX.Max)
                {
                    iCount++;
                }
            }
            return iCount;
        }

        /// <summary>
        /// X軸またはY軸の最大値・最小値を取得
        /// 値はLog値か通常値を選択
        /// </summary>
        /// <param name="bLog">log値を参照する時True</param>
        /// <param name="bX">X軸最大値・最小値の時True</param>
        /// <param name="cRangeX">X軸最小最大値</param>
        /// <param name="retMax">最大値</param>
        /// <param name="retMin">最小値</param>
        public void GetMaxMinValue(Boolean bLog, Boolean bX, clsDblRange cRangeX, ref double retMax, ref double retMin)
        {
            // Results stay NaN when no row in range has a usable value. A range bound that fails
            // clsCommonUtil.checkDoubleValueEnable is replaced by an open bound. The range filter
            // always uses Col1, while the value read can be Col1, Col2 or their log forms.
            retMax = Double.NaN;
            retMin = Double.NaN;

            double dMax = Double.MinValue;
            double dMin = Double.MaxValue;
            double dRangeMax = Double.MaxValue;
            double dRangeMin = Double.MinValue;

            if (clsCommonUtil.checkDoubleValueEnable(cRangeX.Min)) { dRangeMin = cRangeX.Min; }
            if (clsCommonUtil.checkDoubleValueEnable(cRangeX.Max)) { dRangeMax = cRangeX.Max; }

            double dVal = 0.0;
            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (dRangeMin <= m_arrData[ii].Col1
                    && dRangeMax >= m_arrData[ii].Col1)
                {
                    dVal = 0.0;
                    if (bLog)
                    {
                        if (bX)
                        {
                            dVal = m_arrData[ii].LogCol1;
                        }
                        else
                        {
                            dVal = m_arrData[ii].LogCol2;
                        }
                    }
                    else
                    {
                        if (bX)
                        {
                            dVal = m_arrData[ii].Col1;
                        }
                        else
                        {
                            dVal = m_arrData[ii].Col2;
                        }
                    }

                    if (clsCommonUtil.checkDoubleValueEnable(dVal))
                    {
                        if (dMax < dVal)
                        {
                            dMax = dVal;
                        }
                        if (dMin > dVal)
                        {
                            dMin = dVal;
                        }
                    }
                }
            }

            if (!dMax.Equals(Double.MinValue))
            {
                retMax = dMax;
            }
            if (!dMin.Equals(Double.MaxValue))
            {
                retMin = dMin;
            }
        }
        /// <summary>
        /// データを一括設定
        /// </summary>
        /// <param name="arrData"></param>
        public void SetData(clsData[] arrData)
        {
            // Unlike AddData, rows are kept exactly as given, including repeated X values.
            m_arrData = new List<clsData>(arrData);
        }

        /// <summary>
        /// 同じX値が存在する場合は上書き、存在しない場合は追加
        /// </summary>
        /// <param name="cData"></param>
        public void AddData(clsData cData)
        {
            // Rows are matched by exact Col1 equality. A match is replaced at the same index, so
            // order is kept; otherwise the row is appended. For example, rows with X 1.0 and 2.0
            // plus a new 2.0 row leave two rows, with the second one replaced.
            int iIndex = -1;
            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (cData.Col1.Equals(m_arrData[ii].Col1))
                {
                    iIndex = ii;
                    break;
                }
            }
            if (iIndex < 0)
            {
                m_arrData.Add(cData);
            }
            else
            {
                m_arrData.RemoveAt(iIndex);
                m_arrData.Insert(iIndex, cData);
            }
        }
    }
}
