using System;
using System.Collections.Generic;

namespace SAngler
{
    /// <summary>
    /// The open analysis plot windows (fmAnaPlt), shared by fmMain, its analysis controls and the windows
    /// themselves, and the names used for plot kinds, scaling states and output units.
    /// </summary>
    public class clsAnalysisPlot
    {
        private readonly string[] CLASS_NAME = { "Log", "Guinier", "Kratky", "N_Kratky" };
        private readonly string[] CLASS_NAME_SHORT = { "Log", "Gui", "Kra", "NKra" };

        private List<clsAnaFrmInfo> m_arrAnaInfo = new List<clsAnaFrmInfo>();
        private int m_iLastId = 0;
        private int m_iNameCount = 0;

        #region Names

        /// <summary>
        /// Name of a new window of the kind: the kind and a running number, e.g. "Guinier_03".
        /// </summary>
        public string GetListName(emAnaPltMode emCls)
        {
            m_iNameCount++;
            return GetClassName(emCls, false) + "_" + m_iNameCount.ToString("00");
        }

        /// <summary>
        /// Name of the plot kind ("" for None); bShort gives the short form.
        /// </summary>
        public string GetClassName(emAnaPltMode emCls, bool bShort)
        {
            int idx = (int)emCls;
            if (idx < 0 || idx >= CLASS_NAME.Length)
            {
                return "";
            }
            return bShort ? CLASS_NAME_SHORT[idx] : CLASS_NAME[idx];
        }

        /// <summary>
        /// Name of the scaling state shown in the window title ("" when not scaled).
        /// </summary>
        public string GetStateNameStandard(emStdState emState)
        {
            switch (emState)
            {
                case emStdState.Scale: return "Scale";
                case emStdState.CNorm: return "Concentration";
                case emStdState.Factor: return "Factor";
                default: return "";
            }
        }

        /// <summary>
        /// Index of a .dat file's X-axis unit in the configured output types, -1 when unknown.
        /// </summary>
        public int GetOutputType(string sOutputType)
        {
            return (int)new clsImgAggrPrj.clsConfigProcess().getOutputTypeToString(sOutputType);
        }

        /// <summary>
        /// True when the X-axis unit is one of the configured output types.
        /// </summary>
        public bool CheckOutputType(string sOutputType)
        {
            return GetOutputType(sOutputType) >= 0;
        }

        #endregion

        #region Window list

        /// <summary>
        /// Enters a new window with the next number.
        /// </summary>
        public void AddArrAnaListInfo(clsAnaFrmInfo cInfo)
        {
            cInfo.iId = ++m_iLastId;
            m_arrAnaInfo.Add(cInfo.Clone());
        }

        /// <summary>
        /// Replaces the entry of the same window (by handle) with a copy of cInfo; its number is kept.
        /// </summary>
        public void UpdateArrAnaListInfo(clsAnaFrmInfo cInfo)
        {
            int idx = m_arrAnaInfo.FindIndex(c => c.hwndFrm == cInfo.hwndFrm);
            if (idx >= 0)
            {
                clsAnaFrmInfo cNew = cInfo.Clone();
                cNew.iId = m_arrAnaInfo[idx].iId;
                m_arrAnaInfo[idx] = cNew;
            }
        }

        public int GetCountData()
        {
            return m_arrAnaInfo.Count;
        }

        public clsAnaFrmInfo GetAnaFrmInfo(int idx)
        {
            return m_arrAnaInfo[idx];
        }

        /// <summary>
        /// Copy of the entry at idx; false (and an empty entry) when there is none.
        /// </summary>
        public bool GetFrmInfoData(int idx, out clsAnaFrmInfo retInfo)
        {
            bool bRet = idx >= 0 && idx < m_arrAnaInfo.Count;
            retInfo = bRet ? m_arrAnaInfo[idx].Clone() : new clsAnaFrmInfo();
            return bRet;
        }

        /// <summary>
        /// Index of the entry of the window with this handle and name, -1 if none.
        /// </summary>
        public int GetIdxAnaListInfo(IntPtr hwndFrm, string sName)
        {
            return m_arrAnaInfo.FindIndex(c => c.hwndFrm == hwndFrm && c.sName == sName);
        }

        public void DelArrAnaListInfo(int idx)
        {
            m_arrAnaInfo.RemoveAt(idx);
        }

        public void ClearAllArrAnaListInfo()
        {
            m_arrAnaInfo.Clear();
        }

        #endregion

        #region Files of a window

        /// <summary>
        /// Adds the file to the window's list unless it is there already.
        /// </summary>
        public void AddFileToFrmInfo(string sFile, ref clsAnaFrmInfo retInfo)
        {
            if (!retInfo.arrFile.Contains(sFile))
            {
                retInfo.arrFile.Add(sFile);
            }
        }

        public void DelFileToFrmInfo(string sFile, ref clsAnaFrmInfo retInfo)
        {
            retInfo.arrFile.Remove(sFile);
        }

        #endregion
    }
}
