/*
 * Builds a filtered list of files under a monitored folder. Callers set MonitorPath and,
 * optionally, the extension list, the prefix list and an exclusion list. GetFileList then asks
 * clsCommonUtil.getFileList for files matching the extensions, keeps those whose file name matches
 * a prefix pattern when prefixes are set, and removes any path on the exclusion list. These
 * settings live in fields and persist between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace PointPickViewer
{
    using clsImgAggrPrj;

    public class clsMonitorDirectryFunc
    {
        private List<string> m_arrFileList;
        private List<string> m_arrNotCoveredFile;
        private List<string> m_arrFileExtension;
        private List<string> m_arrFilePrefix;
        private string m_sMonitorPath = "";

        public string[] FileList
        {
            // This getter and the three below each return a new array copy, so changing it does
            // not change the stored list.
            get { return m_arrFileList.ToArray(); }
        }

        public string[] NotCoveredFile
        {
            get { return m_arrNotCoveredFile.ToArray(); ; }
        }

        public string[] Extension
        {
            get { return m_arrFileExtension.ToArray(); ; }
        }

        public string[] Prefix
        {
            get { return m_arrFilePrefix.ToArray(); ; }
        }

        public string MonitorPath
        {
            get { return m_sMonitorPath; }
            set { m_sMonitorPath = value; }
        }

        public clsMonitorDirectryFunc()
        {
            m_arrFileList = new List<string>();
            m_arrNotCoveredFile = new List<string>();
            m_arrFileExtension = new List<string>();
            m_arrFilePrefix = new List<string>();
        }
        ~clsMonitorDirectryFunc()
        {
            m_arrFileList = null;
            m_arrNotCoveredFile = null;
            m_arrFileExtension = null;
            m_arrFilePrefix = null;
        }

        /// <summary>
        /// 参照拡張子設定
        /// </summary>
        /// <param name="arrExtension"></param>
        public void SetFileExtension(string[] arrExtension)
        {
            // Replaces the list wholesale; passing null makes the List constructor throw.
            m_arrFileExtension = new List<string>(arrExtension);
        }

        public void SetFilePrefix(string[] arrPrefix)
        {
            m_arrFilePrefix = new List<string>(arrPrefix);

        }

        /// <summary>
        /// 参照から除外対象ファイルを追加
        /// </summary>
        public void AddNotCoveredFile(string sFile)
        {
            m_arrNotCoveredFile.Add(sFile);
        }
        public void AddNotCoveredFile(string[] arrFile)
        {
            m_arrNotCoveredFile.AddRange(arrFile);
        }

        /// <summary>
        /// 参照から除外対象ファイル一覧をクリア
        /// </summary>
        public void ClearNotCoveredFile()
        {
            m_arrNotCoveredFile.Clear();
        }

        /// <summary>
        /// 除外対象ファイルであるか
        /// </summary>
        public Boolean CheckNotCoveredFile(string sFile)
        {
            Boolean bOk = false;
            // Matching is exact and case-sensitive on the whole path string, so the same file
            // written with different case or separators is not excluded.
            if (IndexOf(m_arrNotCoveredFile.ToArray(), sFile) >= 0)
            {
                bOk = true;
            }
            return bOk;
        }

        /// <summary>
        /// 文字列インデックスを取得(見つからない時は-1)
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="sSearch"></param>
        /// <returns></returns>
        private int IndexOf(string[] arr, string sSearch)
        {
            int iIndex = -1;
            for (int ii = 0; ii < arr.Length; ii++)
            {
                if (sSearch.Equals(arr[ii]))
                {
                    iIndex = ii;
                    break;
                }
            }
            return iIndex;
        }

        private string[] GetFileListObject()
        {
            List<string> lstRetFiles = new List<string>();
            lstRetFiles.Clear();
            string sErr = "";
            // On a failed listing the prefix filter is skipped, whatever the list holds is
            // returned, and the error text is discarded.
            if (clsCommonUtil.getFileList(m_sMonitorPath, m_arrFileExtension.ToArray(), true, ref lstRetFiles, ref sErr))
            {
                // An empty prefix list means no name filtering.
                if (m_arrFilePrefix.Count > 0)
                {
                    lstRetFiles = new List<string>(GetFileListPrefix(lstRetFiles.ToArray(), m_arrFilePrefix.ToArray()));
                }
            }
            return lstRetFiles.ToArray();
        }

        /// <summary>
        /// ファイル名先頭条件
        /// </summary>
        /// <param name="arrFile"></param>
        /// <param name="arrPrefix"></param>
        /// <returns></returns>
        private string[] GetFileListPrefix(string[] arrFile, string[] arrPrefix)
        {
            List<string> lstReturn = new List<string>();
            lstReturn.Clear();

            // Prefixes are joined into one regular-expression alternation, trimmed except when
            // there is only one; for example ab and cd become "ab|cd". The pattern is not
            // anchored, so it matches anywhere in the file name unless a prefix starts with ^.
            // Prefixes are also read as regex syntax, not literal text.
            string sRegx = "";
            if (arrPrefix.Length == 1)
            {
                sRegx = arrPrefix[0];
            }
            else
            {
                for (int ii = 0; ii < arrPrefix.Length; ii++)
                {
                    if (ii >= 1) { sRegx += "|"; }
                    sRegx += arrPrefix[ii].Trim();
                }
            }

            for (int ii = 0; ii < arrFile.Length; ii++)
            {
                // Only the file name part from clsCommonUtil.getFileName is tested, not the folder
                // path.
                if (Regex.IsMatch(clsCommonUtil.getFileName(arrFile[ii]), sRegx))
                {
                    lstReturn.Add(arrFile[ii]);
                }
            }
            return lstReturn.ToArray();
        }

        /// <summary>
        /// 除外対象ファイル除外
        /// </summary>
        /// <param name="arrFile"></param>
        /// <returns></returns>
        private string[] GetFileListCovered(string[] arrFile)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            List<string> lstRetFiles = new List<string>();
            lstRetFiles.Clear();
            // Each path is checked against the whole exclusion list, so the cost grows with the
            // number of files times the number of exclusions.
            foreach (string ss in arrFile)
            {
                if (!CheckNotCoveredFile(ss))
                {
                    lstRetFiles.Add(ss);
                }
            }
            sw.Stop();
            sw = null;

            return lstRetFiles.ToArray();
        }
        public string[] GetFileList()
        {
            string[] arrFiles = GetFileListObject();
            string[] arrCovered = GetFileListCovered(arrFiles);
            return arrCovered;
        }
        public string[] GetFileList(string[] arrExtension, string[] arrPrefix)
        {
            // A null argument keeps the earlier setting; a non-null one replaces it for this call
            // and all later ones.
            if (arrExtension != null)
            {
                SetFileExtension(arrExtension);
            }
            if (arrPrefix != null)
            {
                SetFilePrefix(arrPrefix);
            }
            return GetFileList();
        }
    }
}
