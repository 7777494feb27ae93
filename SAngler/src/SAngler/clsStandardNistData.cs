/*
 * Loads a two-column, tab-separated reference curve from a fixed file name in a given folder and
 * answers lookups against it. LoadData passes each non-comment line to GetDataToLine, which also
 * precomputes X squared and log10 of Y, and keeps only the rows that parse. GetApproxIndexToX and
 * GetApproxYToX find the row whose X is nearest a requested value. GetMaxMinToX reports the linear
 * or log Y span of the rows inside an X window. The row list is the only state, and each LoadData
 * call replaces it, so every query sees whatever the most recent load kept.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// NIST標準データ処理用クラス
    /// </summary>
    public class clsStandardNistData : ICloneable
    {
        //--------------------------------------------
        // Constant
        //--------------------------------------------
        /// <summary>NIST Gel Correlation ファイル名</summary>
        private const string NIST_GC_FILE = "NIST_GC_data.txt";

        //--------------------------------------------
        // Member variables
        //--------------------------------------------
        /// <summary>NIST Gel Correlation 保管リスト</summary>
        private List<stPlotParam> m_arrData = null;

        //--------------------------------------------
        // Public property
        //--------------------------------------------

        #region 値取得プロパティー

        public stPlotParam[] arrData
        {
            // ToArray builds a fresh copy on every read, so callers cannot change the stored rows.
            // The loops below that index arrData therefore copy the list on each access.
            get { return m_arrData.ToArray(); }
        }

        #endregion

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// クラスコンストラクター
        /// </summary>
        public clsStandardNistData()
        {
            // Created empty so queries made before any load see zero rows rather than a null list.
            m_arrData = new List<stPlotParam>();
        }

        /// <summary>
        /// クラスデストラクタ
        /// </summary>
        ~clsStandardNistData()
        {
            // The finalizer empties and drops the list, then forces a full garbage collection.
            m_arrData.Clear();
            m_arrData = null;

            GC.Collect();
        }

        #endregion

        #region Public method

        /// <summary>
        /// オブジェクトのクローン処理
        /// </summary>
        /// <returns>結果</returns>
        public clsStandardNistData Clone()
        {
            clsStandardNistData cData = new clsStandardNistData();
            if (this.m_arrData != null)
            {
                // The clone gets a new list holding the same rows, so adding or clearing rows on
                // the clone leaves this instance's list unchanged.
                cData.m_arrData = new List<stPlotParam>(this.m_arrData);
            }
            return cData;
        }

        /// <summary>
        /// 実装インターフェースメソッド
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// NIST Gel Correlation データ取得処理
        /// </summary>
        /// <param name="sPath">パス</param>
        /// <param name="retErr">エラー時の理由</param>
        public bool LoadData(string sPath, ref string retErr)
        {
            bool bRes = false;

            // Set Err Message.
            retErr = "";

            // File exists check.
            string sFile = clsCommonUtil.chkPathEnd(sPath) + NIST_GC_FILE;

            // A missing file returns false and leaves previously loaded rows in place. Once the
            // file exists, the rows are cleared before reading, so a failed read leaves the list
            // empty.
            if (clsCommonUtil.chkFileExists(sFile))
            {
                // データ読み込み
                m_arrData.Clear();
                string[] arrLine = null;
                string retMsg = "";

                if (clsCommonUtil.getFileContents(sFile, ref arrLine, ref retMsg))
                {
                    for (int ii = 0; ii < arrLine.Length; ii++)
                    {
                        string sLine = arrLine[ii].Trim();

                        // Lines are trimmed first, so a comment is any line that starts with "# "
                        // after leading whitespace, and blank lines are skipped. A "#" followed by
                        // anything other than a space goes to the parser and is rejected there.
                        if (!Regex.IsMatch(sLine, "^# ")
                                && sLine.Length > 0)
                        {
                            stPlotParam cData = new stPlotParam();
                            // A line that fails to parse is dropped and does not stop the load.
                            // Each call resets retErr, so after the loop it reflects only the last
                            // line that reached the parser.
                            if (GetDataToLine(sLine, ref cData, ref retErr))
                            {
                                m_arrData.Add(cData);
                            }
                        }
                    }
                    
                    // Success needs at least one kept row. A file holding only comments or
                    // unparsable lines returns false, and retErr stays empty if no line reached
                    // the parser.
                    if (m_arrData.Count > 0)
                    {
                        bRes = true;
                    }
                }
                else
                {
                    retErr = retMsg;
                    bRes = false;
                }   // End if file open.
            }
            else
            {
                retErr = "The NIST data does not exist.";
                bRes = false;
            }   // End if - file exists.

            return bRes;
        }   // End of LoadData method.

        /// <summary>
        /// NIST Gel Correlation データ 取得メソッド
        /// </summary>
        /// <param name="sLine">1行データ文字列</param>
        /// <param name="retData">データ</param>
        /// <param name="retErr">エラー時の理由</param>
        private bool GetDataToLine(string sLine, ref stPlotParam retData, ref string retErr)
        {
            bool bRes = true;

            // Set Error default.
            retErr = "";

            // Data default.
            retData = new stPlotParam();

            double dTmp = 0;

            // Split on tab only, and exactly two fields are accepted, so space separators or a
            // third column reject the line. Example: "0.05\t12.3" gives dX 0.05, dXsq 0.0025, dY
            // 12.3 and dYlog about 1.09. TryParse without a culture argument uses the current
            // culture's number format.
            string[] arrLine = sLine.Split('\t');
            // ( X[Å] \t Y )
            if (arrLine.Length == 2)
            {
                // X data
                dTmp = 0;
                if (double.TryParse(arrLine[0].Trim(), out dTmp))
                {
                    retData.dX = dTmp;
                    retData.dXsq = Math.Pow(dTmp, 2);
                }
                else
                {
                    bRes = false;
                }

                // Y data
                dTmp = 0;
                if (double.TryParse(arrLine[1].Trim(), out dTmp))
                {
                    retData.dY = dTmp;

                    // log10 is defined only for positive values, so when Y is zero or negative,
                    // dYlog keeps the value of a freshly created stPlotParam.
                    if(retData.dY > 0)
                    {
                        retData.dYlog = Math.Log10(retData.dY);
                    }
                }
                else
                {
                    bRes = false;
                }
            }
            else
            {
                bRes = false;
            }   // End if data length.

            // Result error.
            if (!bRes)
            {
                // If any field fails, retData is reset and both values are discarded, so a
                // half-parsed row is never returned.
                retErr = "data is invalid.";
                retData = new stPlotParam();
            }

            return bRes;
        }   // End of GetDataToLine method.

        /// <summary>
        /// Q値を引数にデータセットの求める近似値を返す
        /// </summary>
        /// <param name="dX">Q値</param>
        public double GetApproxYToX(double dX)
        {
            // Returns -1 when there are no rows, the same sentinel GetApproxIndexToX uses.
            double dRet = -1;
            int iIndex = GetApproxIndexToX(dX);

            if (iIndex >= 0 && iIndex < arrData.Length)
            {
                dRet = arrData[iIndex].dY;
            }

            return dRet;
        }   // End of GetApproxYToX method.

        /// <summary>
        /// Q値を引数にデータセットで近似するインデックスを返す
        /// </summary>
        /// <param name="dX">Q値</param>
        public int GetApproxIndexToX(double dX)
        {
            double dSub = 0;
            double dSave = double.MaxValue;
            int iRet = -1;

            // A linear scan over all rows that assumes no ordering of X. Example: with X values
            // 0.1, 0.2 and 0.3 and dX 0.16, the distances 0.06, 0.04 and 0.14 select index 1. The
            // strict comparison keeps the first row on ties, and -1 is returned only for an empty
            // list.
            for (int ii = 0; ii < arrData.Length; ii++)
            {
                dSub = Math.Abs(dX - arrData[ii].dX);
                if (dSave > dSub)
                {
                    dSave = dSub;
                    iRet = ii;
                }
            }

            return iRet;
        }   // End of GetApproxIndexToX method.

        /// <summary>
        /// Mid-Range範囲でのNISTデータのMax/Minを取得
        /// </summary>
        public clsDblRange GetMaxMinToX(clsDblRange cRangeX, bool bLog)
        {
            clsDblRange cRange = new clsDblRange(double.NaN, double.NaN);
            double dMax = double.MinValue;
            double dMin = double.MaxValue;
            double dTmp = 0.0;

            for (int ii = 0; ii < m_arrData.Count; ii++)
            {
                // 範囲内
                if (m_arrData[ii].dX >= cRangeX.Min && m_arrData[ii].dX <= cRangeX.Max)
                {
                    dTmp = m_arrData[ii].dY;
                    // With bLog set, the log column is used. For rows with non-positive Y, that
                    // column holds the default described in GetDataToLine.
                    if (bLog) dTmp = m_arrData[ii].dYlog;

                    if (dMax < dTmp) { dMax = dTmp; }
                    if (dMin > dTmp) { dMin = dTmp; }
                }
            }   // End of for.

            // If no row fell inside the window, the sentinels remain and both ends of the result
            // stay NaN, which callers can test with double.IsNaN.
            if (dMax > double.MinValue && dMin < double.MaxValue)
            {
                cRange = new clsDblRange(dMin, dMax);
            }

            return cRange;
        }   // End of GetMaxMinToX method.

        #endregion
    }   // End of class.
}
