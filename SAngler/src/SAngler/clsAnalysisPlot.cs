/*
 * Keeps the list of open analysis graph windows, each described by a clsAnaFrmInfo that holds its
 * id, list name, graph kind, conversion state, window handle and dat files. Entries are registered
 * with a running id, found by handle and name, replaced by handle, copied out for editing, and
 * removed by list position. The id counter is only ever incremented; removing or clearing entries
 * never resets it, so the names from GetListName keep rising. clsAnaOutput just bundles output
 * settings with the analysis data and the matching Guinier results.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 解析グラフ画面 1 枚分の情報
    /// </summary>
    public class clsAnaFrmInfo : ICloneable
    {
        /// <summary>識別番号</summary>
        public int iId;
        /// <summary>一覧での名称</summary>
        public string sName = "";
        /// <summary>グラフの種類</summary>
        public emAnaPltMode emClass = emAnaPltMode.None;
        /// <summary>換算状態</summary>
        public emStdState emState = emStdState.None;
        /// <summary>画面のハンドル</summary>
        public IntPtr hwndFrm = IntPtr.Zero;
        /// <summary>表示する dat ファイル</summary>
        public List<string> arrFile = new List<string>();

        /// <summary>
        /// クローン
        /// </summary>
        public clsAnaFrmInfo Clone()
        {
            // MemberwiseClone copies field references, so arrFile alone gets a new list. Without
            // it, adding files to the copy would also change the registered entry.
            clsAnaFrmInfo ret = (clsAnaFrmInfo)MemberwiseClone();
            ret.arrFile = new List<string>(arrFile);
            return ret;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    /// <summary>
    /// 解析結果の出力内容
    /// </summary>
    public class clsAnaOutput
    {
        /// <summary>出力フォルダ</summary>
        public string sPath = "";
        /// <summary>まとめて出力するファイル名</summary>
        public string sCollectFile = "";
        /// <summary>まとめて出力するか</summary>
        public bool bCollect;
        /// <summary>ファイルごとに出力するか</summary>
        public bool bIndiv;
        /// <summary>解析データ</summary>
        public List<clsAnalysisInfo> arrList = new List<clsAnalysisInfo>();
        /// <summary>ギニエ解析の結果（arrList と同じ順）</summary>
        public List<clsAnaGuiResult> arrResult = new List<clsAnaGuiResult>();
    }

    /// <summary>
    /// 開いている解析グラフ画面の一覧
    /// </summary>
    public class clsAnalysisPlot
    {
        /// <summary>画面の一覧</summary>
        private List<clsAnaFrmInfo> m_arrAnaListInfo = new List<clsAnaFrmInfo>();
        /// <summary>次に振る番号</summary>
        private int m_iNextId = 1;

        /// <summary>
        /// 画面の登録（番号を振る）
        /// </summary>
        public void AddArrAnaListInfo(clsAnaFrmInfo cAna)
        {
            // The id is read and then incremented, so the first window gets 1 and the next gets 2.
            // GetListName reads the same counter before registration, so its number matches the id
            // the next registered window receives.
            cAna.iId = m_iNextId++;
            m_arrAnaListInfo.Add(cAna);
        }

        /// <summary>
        /// 画面情報の更新（同じハンドルの画面を置き換える）
        /// </summary>
        public void UpdateArrAnaListInfo(clsAnaFrmInfo cAna)
        {
            // Entries are matched by window handle only. If no entry matches, the call does
            // nothing. If several share a handle, only the first is replaced. The passed object
            // itself is stored, not a copy.
            int idx = m_arrAnaListInfo.FindIndex(c => c.hwndFrm == cAna.hwndFrm);
            if (idx >= 0) m_arrAnaListInfo[idx] = cAna;
        }

        /// <summary>登録数</summary>
        public int GetCountData()
        {
            return m_arrAnaListInfo.Count;
        }

        /// <summary>指定番号の画面情報</summary>
        public clsAnaFrmInfo GetAnaFrmInfo(int idx)
        {
            // idx is a list position, not iId. Positions shift after DelArrAnaListInfo, and an
            // out-of-range position throws ArgumentOutOfRangeException.
            return m_arrAnaListInfo[idx];
        }

        /// <summary>指定番号の画面情報の複製</summary>
        public bool GetFrmInfoData(int idx, out clsAnaFrmInfo retInfo)
        {
            retInfo = null;
            // Unlike GetAnaFrmInfo, a bad position returns false with retInfo null. On success the
            // caller gets a clone, so its edits reach the list only through UpdateArrAnaListInfo.
            if (idx < 0 || idx >= m_arrAnaListInfo.Count) return false;
            retInfo = m_arrAnaListInfo[idx].Clone();
            return true;
        }

        /// <summary>ハンドルと名称で画面を探す（ないときは -1）</summary>
        public int GetIdxAnaListInfo(IntPtr hwnd, string sName)
        {
            // Both the handle and the name must match, with an ordinal, case-sensitive name
            // compare. The returned position is what GetAnaFrmInfo and DelArrAnaListInfo expect.
            return m_arrAnaListInfo.FindIndex(c => c.hwndFrm == hwnd && c.sName.Equals(sName));
        }

        /// <summary>画面の削除</summary>
        public void DelArrAnaListInfo(int idx)
        {
            m_arrAnaListInfo.RemoveAt(idx);
        }

        /// <summary>全画面の削除</summary>
        public void ClearAllArrAnaListInfo()
        {
            m_arrAnaListInfo.Clear();
        }

        /// <summary>画面にファイルを追加（既にあるときは何もしない）</summary>
        public void AddFileToFrmInfo(string sFile, ref clsAnaFrmInfo retInfo)
        {
            // The Contains check keeps the file list free of duplicates, so the single Remove in
            // DelFileToFrmInfo takes the file out completely.
            if (!retInfo.arrFile.Contains(sFile)) retInfo.arrFile.Add(sFile);
        }

        /// <summary>画面からファイルを削除</summary>
        public void DelFileToFrmInfo(string sFile, ref clsAnaFrmInfo retInfo)
        {
            retInfo.arrFile.Remove(sFile);
        }

        /// <summary>
        /// グラフの種類の名称
        /// </summary>
        /// <param name="emClass">グラフの種類</param>
        /// <param name="bLower">小文字にするか</param>
        public string GetClassName(emAnaPltMode emClass, bool bLower)
        {
            // None gives an empty name, so GetListName then produces a name that starts with "_".
            // Example: Kratky with bLower true gives "kratky".
            string sRet = emClass.Equals(emAnaPltMode.None) ? "" : emClass.ToString();
            return bLower ? sRet.ToLower() : sRet;
        }

        /// <summary>
        /// 一覧に出す新しい画面の名称（種類と番号、例 "Guinier_003"）
        /// </summary>
        public string GetListName(emAnaPltMode emClass)
        {
            // The number comes from m_iNextId, which is the id that the next AddArrAnaListInfo
            // call will assign.
            return GetClassName(emClass, false) + "_" + clsCommonUtil.getDisitNumPadding(m_iNextId.ToString(), "0", 3);
        }

        /// <summary>
        /// 換算状態の名称（Scale, CNorm, Factor 以外は ""）
        /// </summary>
        public string GetStateNameStandard(emStdState emState)
        {
            switch (emState)
            {
                case emStdState.Scale: return "Scale";
                // CNorm is shown as "Concentration" rather than as its enum name.
                case emStdState.CNorm: return "Concentration";
                case emStdState.Factor: return "Factor";
                default: return "";
            }
        }

        /// <summary>
        /// 1列目の種類の番号（設定の出力種類の並び、該当なしは -1）
        /// </summary>
        public int GetOutputType(string sOutputType)
        {
            // A new clsConfigProcess is made on every call, and its result is cast to int, so
            // CheckOutputType treats any negative value as no match.
            return (int)new clsConfigProcess().getOutputTypeToString(sOutputType);
        }

        /// <summary>
        /// 1列目の種類が設定の出力種類のどれかか
        /// </summary>
        public bool CheckOutputType(string sOutputType)
        {
            return GetOutputType(sOutputType) >= 0;
        }
    }
}
