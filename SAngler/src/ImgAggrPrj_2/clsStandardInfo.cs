/*
 * Loads a delimited Shift_JIS text file of per-image reference values for one facility and answers
 * lookups and averages over it. loadStandardInfo turns each row into a clsStandard holding the
 * image name and one factor per configured counter column. getStandardInfo looks up one factor for
 * an image name, comparing names with or without the extension. getAverageCellValue calls it for a
 * list of image files to build a mean. A load must succeed first: a failed load leaves the list
 * null, and the lookups read it without a check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 標準製品版の情報を管理するクラスです．
    /// </summary>
    public class clsStandardInfo : ICloneable
    {

        // --------------------
        // クラス定数の定義
        // --------------------
        private List<clsStandard> m_cStandardList;
        /// <summary>
        /// Used only by loadStandardInfo, to turn the facility's Split setting into a delimiter
        /// character.
        /// </summary>
        private clsImgAggrPrj.clsConfigProcess CLS_CONF_PRC;
        /// <summary>
        /// Supplies the file-name helpers used in lookups and the rounding applied to averages.
        /// </summary>
        private clsCommon CLS_COMMON;

        // --------------------
        // クラス変数の定義
        // --------------------
        private string m_sFilePath = "";        // ファイルバス名
        private string m_sFacilityId = "";      // 所属施設名
        private string m_sErrMsg = "";          // エラーメッセージ

        // --------------------
        // プロパティ
        // --------------------

        /// <summary>
        /// ファイルパス
        /// </summary>
        public String FilePath
        {
            get { return m_sFilePath; }
        }

        /// <summary>
        /// 所属施設名
        /// </summary>
        public String FacilityId
        {
            get { return m_sFacilityId; }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public String ErrMsg
        {
            get { return m_sErrMsg; }
        }

        /// <summary>
        /// 標準製品版全情報(配列型)
        /// </summary>
        public clsStandard[] STANDARDINFO_ALL
        {
            // Each call returns a new array, but its elements are the same clsStandard objects the
            // list holds.
            get { return m_cStandardList.ToArray(); }
        }

        // --------------------
        // コンストラクタ
        // --------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsStandardInfo()
        {
            // インスタンス宣言
            m_cStandardList = new List<clsStandard>();
            CLS_CONF_PRC = new clsImgAggrPrj.clsConfigProcess();
            CLS_COMMON = new clsCommon();
        }
        
        /// <summary>
        /// デストラクタ(インスタンスの破棄)
        /// </summary>
        ~clsStandardInfo()
        {
            // Runs on the finalizer thread; the list may be null after a failed load, so it is
            // cleared only when set.
            if (m_cStandardList != null) m_cStandardList.Clear();

            CLS_CONF_PRC = null;
            CLS_COMMON = null;
        }

        // --------------------
        // クラスメソッド
        // --------------------
        /// <summary>
        /// 標準製品版情報管理クラスのコピーを行います．
        /// </summary>
        /// <returns></returns>
        public clsStandardInfo Clone()
        {
            // The object initializer runs after the constructor, so it replaces the constructor's
            // empty list with a copy of this one. That copy holds the same clsStandard references,
            // so entries are shared between the two objects. ErrMsg is not copied, and the clone
            // gets its own helper instances.
            clsStandardInfo cClone = new clsStandardInfo()
            {
                m_sFilePath = this.m_sFilePath,
                m_sFacilityId = this.m_sFacilityId,
                m_cStandardList = new List<clsStandard>(this.m_cStandardList)

            };
            return cClone;

        }

        /// <summary>
        /// Clone objectCloneMethod
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// 標準製品版情報ロード
        /// </summary>
        /// <param name="file"></param>
        /// <param name="cFacility"></param>
        /// <returns></returns>
        public bool loadStandardInfo(string file, clsImgAggrPrj.clsFacility cFacility)
        {
            bool ret = true;
            StreamReader stream = null;
            string delimiter = "";
            char split = '\0';
            // The largest 1-based counter column sets the minimum field count a row must have. For
            // example, columns 3, 5 and 4 give 5.
            int maxcol = getCounterMaxCol(cFacility);

            /// 区切文字取得
            if (!CLS_CONF_PRC.getCountFileSplit(cFacility.Split, ref delimiter,ref split))
            {
                // Returns before the list is cleared, so previously loaded data stays in place and
                // ErrMsg is not updated.
                return false;
            }
            // The list can be null here after an earlier load failed in the catch block below.
            if (m_cStandardList == null)
            {
                m_cStandardList = new List<clsStandard>();
            }
            m_cStandardList.Clear();
            try
            {
                stream = new StreamReader(file, Encoding.GetEncoding("Shift_JIS")); ;
                // Every line is treated as a data row. A header row is dropped only because its
                // first counter field does not parse as a number.
                while (!stream.EndOfStream)
                {
                    string line = stream.ReadLine();
                    string[] data = line.Split(split);
                    double value = 0.0;
                    // Shorter rows are skipped silently. With maxcol 5, a 4-field row is ignored.
                    // The image column is not part of this check.
                    if (data.Length >= (maxcol))
                    {
                        clsStandard cSt =new clsStandard();
                        cSt.stFactor = new stStandardFactor[cFacility.CounterFile.Count];

                        cSt.sImgName = data[cFacility.ImgCol - 1];
                        Boolean bNumeric = false;
                        for (int i = 0; i < cFacility.CounterFile.Count; i++)
                        {
                            // TryParse uses the current culture, so the decimal separator follows
                            // the machine's settings.
                            if (!double.TryParse(data[cFacility.CounterFile[i].Col - 1], out value))
                            {
                                value = double.NaN;
                            }
                            // Parse failure matters only for the first counter column. If it
                            // fails, bNumeric stays false, the loop stops, and the row is dropped.
                            // With no counter columns the loop never runs, so no row is kept.
                            bNumeric = !double.IsNaN(value) || (i > 0);
                            if(!bNumeric && (i == 0))
                            {
                                break;
                            }

                            // A later column that fails to parse stores NaN, so its image
                            // counts as not found for that column only.
                            cSt.stFactor[i].dFactor = Math.Abs(value);
                            cSt.stFactor[i].sId = cFacility.CounterFile[i].Id;
                            cSt.stFactor[i].sName = cFacility.CounterFile[i].Name;
                        }
                        // This reflects only the first counter column, so a row whose later
                        // columns are non-numeric is still kept when the first one parsed.
                        if(bNumeric){
                            m_cStandardList.Add(cSt);
                        }
                    }
                }
                // The path and facility are recorded only after the whole file has been read.
                m_sFilePath = file;
                m_sFacilityId = cFacility.Id;
                ret = true;
            }
            catch (Exception ex)
            {
                // The partly filled list is discarded rather than kept, and the exception text is
                // exposed through ErrMsg.
                m_cStandardList = null;
                m_sErrMsg = ex.Message;
                ret = false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// カウンターファイルのコラム最大値を取得
        /// </summary>
        /// <param name="cFalicity"></param>
        /// <returns></returns>
        private int getCounterMaxCol(clsImgAggrPrj.clsFacility cFalicity)
        {
            int maxcol = 0;
            for (int i = 0;i < cFalicity.CounterFile.Count;i++)
            {
                if(maxcol < cFalicity.CounterFile[i].Col){
                    maxcol = cFalicity.CounterFile[i].Col;
                }
            }
            return maxcol;
        }

        /// <summary>
        /// 標準製品版情報を取得
        /// </summary>
        /// <param name="sFileName">読み込み対象</param>
        /// <param name="columnNo">読み込みコラム</param>
        /// <param name="bExtension">拡張子有無（true:有り/false:無し)</param>
        /// <param name="retValue">戻り値</param>
        /// <returns></returns>
        public bool getStandardInfo(string sFileName,string columnNo,bool bExtension, ref double retValue)
        {
            // The result is false when no entry has a matching name, or when the first matching
            // entry has no factor with this id.
            bool ret = false;
            // A true result can still carry NaN, when that column failed to parse for the matching
            // row.
            retValue = Double.NaN;
            for (int i = 0; i < m_cStandardList.Count; i++)
            {

                string sImgName = CLS_COMMON.getFileNameWithoutExtension(m_cStandardList[i].sImgName);
                string sCmpFileName = CLS_COMMON.getFileNameWithoutExtension(sFileName);
                // With bExtension true, the stored name and the argument are compared as given.
                // Otherwise both lose their extensions first.
                if (bExtension)
                {
                    sImgName = m_cStandardList[i].sImgName;
                    sCmpFileName = sFileName;
                }
                // The comparison is exact and case-sensitive.
                if (sImgName.Equals(sCmpFileName))
                {
                    for (int j = 0; j < m_cStandardList[i].stFactor.Count(); j++)
                    {
                        if (columnNo.Equals(m_cStandardList[i].stFactor[j].sId))
                        {
                            retValue = m_cStandardList[i].stFactor[j].dFactor;
                            ret = true;
                            Console.WriteLine("File: " + sFileName.ToString() + " Id: " + columnNo.ToString() + " Factor: " + retValue.ToString());
                            break;
                        }
                    }
                    // The scan stops at the first entry whose name matches, even when the id was
                    // not found. Later rows with the same name are never consulted.
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 平均値を算出
        /// </summary>
        /// <param name="sImgFileList">検索対象画像ファイルリスト</param>
        /// <param name="sColNo">コラム</param>
        /// <param name="retAve">平均値（戻り値）</param>
        /// <param name="retErr">エラーメッセージ（戻り値）</param>
        /// <param name="retNoFileList">該当なしファイルリスト（戻り値）</param>
        /// ★画像ファイル名に拡張子がない場合は拡張子なし比較
        /// ★画像ファイル名に拡張子がある場合は拡張子あり比較
        /// <returns></returns>
        public bool getAverageCellValue(string[] sImgFileList, string sColNo, ref double retAve, ref string retErr, ref List<string> retNoFileList)
        {
            bool ret = false;
            retAve = Double.NaN;
            retErr = "";
            // retNoFileList must be non-null, because it is cleared before the try block begins.
            retNoFileList.Clear();
            double dTotal = 0.0;
            int iCnt = 0;
            try
            {
                for (int i = 0; i < sImgFileList.Length; i++)
                {
                    double dValue = Double.NaN;
                    string sFileName = CLS_COMMON.getFileName(sImgFileList[i]);
                    // An exact-name match is tried first. The extension-less comparison in the
                    // next branch is the fallback.
                    if (getStandardInfo(sFileName, sColNo,true, ref dValue))
                    {
                        // A name found with a NaN factor counts as missing, just like an image
                        // with no row.
                        if (Double.IsNaN(dValue))
                        {
                            retNoFileList.Add(sImgFileList[i]);
                        }
                        else
                        {
                            dTotal += dValue;
                            iCnt++;
                        }
                    }
                    else if (getStandardInfo(sFileName, sColNo,false, ref dValue))
                    {
                        if (Double.IsNaN(dValue))
                        {
                            retNoFileList.Add(sImgFileList[i]);
                        }
                        else
                        {
                            dTotal += dValue;
                            iCnt++;
                        }
                    }
                    else
                    {
                        retNoFileList.Add(sImgFileList[i]);
                    }
                }
                // When nothing matched, retAve stays NaN, yet the method still returns true. For
                // factors 10, 20 and one NaN, the total is 30 over 2 matches, the mean is 15
                // before rounding, and one file is listed as missing.
                if (iCnt > 0)
                {
                    retAve = dTotal / iCnt;
                    retAve = CLS_COMMON.getRoundNumeric(retAve, 0, 0) ;
                }
                ret = true;
            }
            catch (Exception ex)
            {
                // Exceptions are reported through ErrMsg, while retErr stays empty.
                m_sErrMsg = ex.Message;
                ret = false;
                retAve = Double.NaN;
            }

            return ret;
        }

    }
    /// <summary>
    /// 標準製品版の構造体
    /// </summary>
    public class clsStandard
    {
        /// <summary>
        /// The array has one slot per configured counter column, in configuration order. Each slot
        /// holds the factor value, id and name.
        /// </summary>
        public stStandardFactor[] stFactor;     // 因子
        /// <summary>
        /// This is the raw text of the image column, which may or may not include an extension.
        /// </summary>
        public string sImgName = "";        // 画像ファイル名

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public clsStandard()
        {
        }
    }
}
