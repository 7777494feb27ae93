/*
 * Holds a Point value and a list of per-point entries, each a clsPlotPointParam carrying one
 * clsData row, a transmittance and the shared plot properties. Entries are merged by Id in AddData
 * or replaced as a whole with SetData. The two range methods walk entries by list index and use
 * only those whose PlotFlg is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PointPickViewer
{
    using clsImgAggrPrj;

    public class clsPlotPointData : clsPlotBase
    {
        public double Point { get; set; }
        private List<clsPlotPointParam> m_arrData = new List<clsPlotPointParam>();
        public clsPlotPointParam[] arrData
        {
            // Returns a copy, so entries can't be added through it; use AddData or SetData.
            get { return m_arrData.ToArray(); }
        }

        public clsPlotPointData()
        {
        }

        /// <summary>
        /// リスト、リソース解放
        /// </summary>
        ~clsPlotPointData()
        {
            m_arrData.Clear();
            m_arrData = null;
        }

        /// <summary>
        /// データを一括設定
        /// </summary>
        /// <param name="arrData"></param>
        public void SetData(clsPlotPointParam[] arrData)
        {
            m_arrData = new List<clsPlotPointParam>(arrData);
        }

        /// <summary>
        /// 同じIdが存在する場合は上書き、存在しない場合は追加
        /// </summary>
        /// <param name="cData"></param>
        public void AddData(clsPlotPointParam cData)
        {
            // Entries are matched by Id; a match is replaced in place, otherwise the entry is
            // appended. Entries added without setting Id all share the default -1, so each such
            // add replaces the previous one.
            int iIndex = -1;
            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (cData.Id.Equals(m_arrData[ii].Id))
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

        /// <summary>
        /// データクリア
        /// </summary>
        public void ClearData()
        {
            m_arrData.Clear();
        }

        /// <summary>
        /// Y軸の最大値・最小値を取得
        /// 値はLog値か通常値を選択
        /// </summary>
        /// <param name="bLog">log値を参照する時True</param>
        /// <param name="iStartIndex">開始インデックス</param>
        /// <param name="iLastIndex">終了インデックス</param>
        /// <param name="retMax">最大値</param>
        /// <param name="retMin">最小値</param>
        public void GetMaxMinValue(Boolean bLog, int iStartIndex, int iLastIndex, ref double retMax, ref double retMin)
        {
            // iLastIndex is inclusive and is cut down to the last entry, but iStartIndex is not
            // checked and must lie within the list. For example, with five entries, indexes 1 to
            // 10 scan entries 1 to 4. Unlike clsPlotData.GetMaxMinValue, values are not screened
            // for validity. NaN results mean no flagged entry was found.
            retMax = Double.NaN;
            retMin = Double.NaN;

            double dMax = Double.MinValue;
            double dMin = Double.MaxValue;

            if (iLastIndex >= m_arrData.Count)
            {
                iLastIndex = m_arrData.Count - 1;
            }
            for (int ii = iStartIndex; ii <= iLastIndex; ii++)
            {
                if (m_arrData[ii].PlotFlg)
                {
                    double dVal = 0.0;
                    if (bLog)
                    {
                        dVal = m_arrData[ii].Data.LogCol2;
                    }
                    else
                    {
                        dVal = m_arrData[ii].Data.Col2;
                    }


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
        /// 透過率の最大値・最小値を取得
        /// </summary>
        /// <param name="iStartIndex">開始インデックス</param>
        /// <param name="iLastIndex">終了インデックス</param>
        /// <param name="retMax">最大値</param>
        /// <param name="retMin">最小値</param>
        public void GetMaxMinTransmittance(int iStartIndex, int iLastIndex, ref double retMax, ref double retMin)
        {
            // Here iLastIndex is exclusive: start 0 and last 3 examine entries 0, 1 and 2. Indexes
            // outside the list are never reached, and NaN results mean no flagged entry lay in the
            // range.
            retMax = Double.NaN;
            retMin = Double.NaN;

            double dMax = Double.MinValue;
            double dMin = Double.MaxValue;

            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                if (ii >= iStartIndex && ii < iLastIndex && m_arrData[ii].PlotFlg)
                {
                    double dVal = m_arrData[ii].Transmittance;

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

            if (!dMax.Equals(Double.MinValue))
            {
                retMax = dMax;
            }
            if (!dMin.Equals(Double.MaxValue))
            {
                retMin = dMin;
            }
        }
    }

    /// <summary>
    /// One point entry: the shared plot properties plus one data row and its transmittance.
    /// </summary>
    public class clsPlotPointParam : clsPlotBase
    {
        /// <summary>
        /// clsPlotPointData.GetMaxMinValue reads Col2 or LogCol2 from this row for each flagged
        /// entry.
        /// </summary>
        public clsData Data { get; set; }
        public double Transmittance { get; set; }

        public clsPlotPointParam()
        {
        }
    }
}
