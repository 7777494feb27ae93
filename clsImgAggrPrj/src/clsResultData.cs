/*
 * Keeps the per-ring aggregate values in the order they were appended, and reads them back by
 * index or count.
 */
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 円環ごとの集計値 (clsAggregateData) の並び。clsImgAggr.ResultData。
    /// </summary>
    public class clsResultData
    {
        private List<clsAggregateData> m_arrAggrData = new List<clsAggregateData>();

        public void ClearAggrData()
        {
            m_arrAggrData.Clear();
        }

        /// <summary>
        /// Appends without clearing, so call ClearAggrData first to replace the previous results.
        /// </summary>
        public void AddrangeAggrData(clsAggregateData[] arrData)
        {
            m_arrAggrData.AddRange(arrData);
        }

        public int GetAggrCnt()
        {
            return m_arrAggrData.Count;
        }

        public clsAggregateData GetAggrData(int iIndex)
        {
            return m_arrAggrData[iIndex];
        }
    }
}
