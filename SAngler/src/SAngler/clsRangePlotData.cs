/*
 * Holds one file's name and an array of plot points, and answers lookups between X values (dX or
 * dXsq, picked by a flag) and Y values (dY or dYlog, picked by another flag). Every lookup scans
 * the array from the start. The exact-match methods compare with ==, and GetApproxIndexToX does
 * the nearest-X search used by the approximate and index-range methods. Most methods read
 * m_stDataArr directly, so it must be set before they are called.
 */
using clsImgAggrPrj;
using System;
using System.Linq;

namespace SAngler
{
    public class clsRangePlotData : ICloneable
    {
        private string m_sFileName = "";
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }
        /// <summary>
        /// Public, so callers fill the points directly. It stays null when the constructor gets a
        /// count of zero or less.
        /// </summary>
        public stPlotParam[] m_stDataArr = null;

        public clsRangePlotData(int iDataCnt = 0)
        {
            if (iDataCnt > 0)
                m_stDataArr = new stPlotParam[iDataCnt];
        }
        ~clsRangePlotData()
        {
            if (m_stDataArr != null)
                m_stDataArr = null;
        }
        /// <summary>
        /// Gives the clone its own array of the same length, filled by Array.Copy, so replacing an
        /// element in one array does not change the other. A null array stays null in the clone.
        /// </summary>
        public clsRangePlotData Clone()
        {
            clsRangePlotData cRet = new clsRangePlotData();
            cRet.m_sFileName = m_sFileName;
            if (m_stDataArr != null)
            {
                cRet.m_stDataArr = new stPlotParam[m_stDataArr.Length];
                Array.Copy(m_stDataArr, cRet.m_stDataArr, m_stDataArr.Length);
            }
            return cRet;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Takes every point whose chosen X lies inside cRangeX, with both bounds included, and
        /// puts the smallest and largest of their Y values into retY. The NaN checks seed both
        /// bounds with the first matching Y. Example: X {1,2,3} and Y {5,2,8} with range [1,2]
        /// gives retY (2,5). With no match or a null array, retY stays (NaN,NaN).
        /// </summary>
        public bool GetMinMaxToX(clsDblRange cRangeX, bool bXsq, bool bYLog, ref clsDblRange retY)
        {
            bool bRet = false;
            retY = new clsDblRange(double.NaN, double.NaN);
            if (m_stDataArr != null)
            {
                double dMin = double.NaN;
                double dMax = double.NaN;
                bool bInRange = false;
                for (int i = 0; i < m_stDataArr.Length; i++)
                {
                    bInRange = false;
                    if (bXsq)
                    {
                        if (cRangeX.Min <= m_stDataArr[i].dXsq && m_stDataArr[i].dXsq <= cRangeX.Max)
                            bInRange = true;
                    }
                    else
                    {
                        if (cRangeX.Min <= m_stDataArr[i].dX && m_stDataArr[i].dX <= cRangeX.Max)
                            bInRange = true;
                    }
                    if (bInRange)
                    {
                        double dY = GetDataYToIndex(i, bYLog);
                        if (double.IsNaN(dMin))
                            dMin = dY;
                        if (double.IsNaN(dMax))
                            dMax = dY;
                        if (dMin > dY)
                            dMin = dY;
                        if (dMax < dY)
                            dMax = dY;
                    }
                }
                retY = new clsDblRange(dMin, dMax);
            }
            return bRet;
        }
        /// <summary>
        /// Returns the first index whose Y equals dValueY exactly, or -1. A computed value that
        /// differs only in its last bits does not match.
        /// </summary>
        public int GetIndexToDataY(double dValueY, bool bLog)
        {
            int iRet = -1;

            for (int i = 0; i < m_stDataArr.Length; i++)
            {
                double dValY = m_stDataArr[i].dY;
                if (bLog)
                    dValY = m_stDataArr[i].dYlog;
                if (dValueY == dValY)
                {
                    iRet = i;
                    break;
                }
            }
            return iRet;
        }
        public int GetIndexToDataX(double dValueX, bool bXsq)
        {
            int iRet = -1;

            //SearchClosestNeighbor
            iRet = GetApproxIndexToX(dValueX, bXsq);
            return iRet;
        }
        public double GetDataXToIndex(int iIdx, bool bXsq)
        {
            double dRet = double.NaN;
            // A negative index, such as the -1 from a failed search, gives NaN instead of reading
            // the array.
            if (iIdx >= 0)
            {
                if (bXsq)
                    dRet = m_stDataArr[iIdx].dXsq;
                else
                    dRet = m_stDataArr[iIdx].dX;
            }
            return dRet;
        }
        public double GetDataYToIndex(int iIdx, bool bLog)
        {
            double dRet = double.NaN;
            if (bLog)
                dRet = m_stDataArr[iIdx].dYlog;
            else
                dRet = m_stDataArr[iIdx].dY;
            return dRet;
        }
        /// <summary>
        /// Needs an exact X match, and the first hit wins. Returns NaN when no point has that X.
        /// </summary>
        public double GetDataYToX(double dX, bool bXsq, bool bYLog)
        {
            double dRet = double.NaN;
            for (int i = 0; i < m_stDataArr.Length; i++)
            {
                double dDataX = m_stDataArr[i].dX;
                if (bXsq)
                    dDataX = m_stDataArr[i].dXsq;
                if (dX == dDataX)
                {
                    dRet = GetDataYToIndex(i, bYLog);
                    break;
                }
            }
            return dRet;
        }
        public int GetApproxIndexToX(double dApproxX, bool bXsq)
        {
            int iRet = -1;
            double dDiff = 0;
            double dTmpDiff = double.MaxValue;
            int iSaveChk = -1;
            for (int i = 0; i < m_stDataArr.Length; i++)
            {
                double dDataX = m_stDataArr[i].dX;
                if (bXsq)
                    dDataX = m_stDataArr[i].dXsq;

                dDiff = Math.Abs(dApproxX - dDataX);

                // The strict comparison keeps the earliest point on a tie. For X {1,3,5} and
                // dApproxX 2, the diffs are 1, 1 and 3, so index 0 is kept. A NaN X gives a NaN
                // diff, which never passes this test. An empty array leaves iSaveChk at -1.
                if (dTmpDiff > dDiff)
                {
                    dTmpDiff = dDiff;
                    iSaveChk = i;
                }
            }
            if (iSaveChk >= 0)
                iRet = iSaveChk;
            return iRet;
        }
        public double GetApproximateDataToX(double dApproxX, bool bXsq, bool bYLog)
        {
            double dRet = double.NaN;
            int idx = GetApproxIndexToX(dApproxX, bXsq);
            if (idx >= 0)
            {
                dRet = GetDataYToIndex(idx, bYLog);
            }
            return dRet;
        }

        public void GetIndexRangeToDataXRange(clsDblRange cRngXSq, bool bXsq, ref clsDblRange cRetRng)
        {
            GetIndexRangeToDataXRange(cRngXSq.Min, cRngXSq.Max, bXsq, ref cRetRng);
        }
        /// <summary>
        /// Maps each X bound to the index of its nearest point and returns the two indices as a
        /// range. A bound outside the data maps to whichever point lies closest.
        /// </summary>
        public void GetIndexRangeToDataXRange(double dRngXMin, double dRngXMax, bool bXsq, ref clsDblRange cRetRng)
        {
            cRetRng = new clsDblRange(double.NaN, double.NaN);
            int iMin = GetIndexToDataX(dRngXMin, bXsq);
            int iMax = GetIndexToDataX(dRngXMax, bXsq);
            cRetRng = new clsDblRange(iMin, iMax);
        }
    }
}
