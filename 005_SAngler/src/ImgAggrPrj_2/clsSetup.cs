using clsImgAggrPrj;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 設定情報クラス
    /// </summary>
    public class clsSetup : ICloneable
    {
        private clsCommon CLS_COMMON = new clsCommon();         // 共通クラス
        public clsImgAggr CLS_IMG_OPE;                          // 計算種類にあうデータクラスを納めるクラス
        public clsDatSubtract CLS_DATSUB = new clsDatSubtract();// データ強度演算クラス
        public clsConfigProcess CLS_CONF_PRC = new clsConfigProcess();  // 演算設定クラス
        public bool[,] MASK_DATA;                               // マスクデータ配列
        public List<clsAveragingProcess> ARR_PROCESS_UNIT_ALL = new List<clsAveragingProcess>();
        public bool AUTORUN_PRC_FLG;
        public bool AUTORUN_ON;
        public List<string> AUTORUN_PRCED_FILE = new List<string>();

        public clsStandardInfo CLS_STANDARD = new clsStandardInfo();    // 標準試料ファイル情報
        public int STANDARD_MODE;
        public List<clsStandard> ARR_STANDARD_INFO_ALL;
        public double ABS_AVE_VALUE;
        public List<string> ARR_NO_STANDARD_INFO;
        public double ENTER_STANDARD_FACTOR;
        public ArrayList ARR_COORDINATE;

        private const char IMG_MASK_SPLIT = '\t';

        public string[] SAVE_FILE_EXTENSION = new string[] {".dat"};
        public string FILE_PATH = "";
        public List<string> ARR_ALL_FILE = new List<string>();
        public string ERR_MSG = "";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsSetup()
        {
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsSetup()
        {
            CLS_COMMON = null;
            CLS_IMG_OPE = null;
            CLS_CONF_PRC = null;
        }
        /// <summary>
        /// 設定情報のクローン
        /// </summary>
        /// <returns>クローンのオブジェクト</returns>
        public clsSetup Clone()
        {
            clsSetup retObj = new clsSetup();

            // CLS_IMG_OPE must not be null, because it is cloned without a check. CLS_COMMON and
            // CLS_DATSUB are new objects in the copy, not copies of this one's.
            retObj.CLS_IMG_OPE = this.CLS_IMG_OPE.Clone();
            if (MASK_DATA != null)
            {
                retObj.MASK_DATA = (bool[,])this.MASK_DATA.Clone();
            }
            retObj.CLS_CONF_PRC = this.CLS_CONF_PRC.Clone();
            if (ARR_PROCESS_UNIT_ALL != null)
            {
                // The list itself is new, but it holds the same clsAveragingProcess objects, so
                // changing a unit changes it in both copies.
                retObj.ARR_PROCESS_UNIT_ALL = new List<clsAveragingProcess>(this.ARR_PROCESS_UNIT_ALL);
            }
            if (CLS_STANDARD != null)
            {
                retObj.CLS_STANDARD = this.CLS_STANDARD.Clone();
            }
            if (ARR_NO_STANDARD_INFO != null)
            {
                retObj.ARR_NO_STANDARD_INFO = new List<string>(ARR_NO_STANDARD_INFO);
            }
            if (ARR_COORDINATE != null)
            {
                retObj.ARR_COORDINATE = new ArrayList(this.ARR_COORDINATE);
            }
            // The extension array is shared, not copied.
            retObj.SAVE_FILE_EXTENSION = this.SAVE_FILE_EXTENSION;
            retObj.FILE_PATH = this.FILE_PATH;
            if (ARR_ALL_FILE != null)
            {
                retObj.ARR_ALL_FILE = new List<string>(ARR_ALL_FILE);
            }
            retObj.ERR_MSG = this.ERR_MSG;

            return retObj;
        }
        /// <summary>
        /// クローン追加機能
        /// </summary>
        /// <returns>クローンのオブジェクト</returns>
        object System.ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// エラー情報の取得
        /// </summary>
        /// <returns>エラー情報</returns>
        public string getErrMsg()
        {
            return this.ERR_MSG;
        }
        /// <summary>
        /// 保存ファイル名の作成
        /// </summary>
        /// <param name="arrFile"></param>
        /// <returns></returns>
        public string makeSaveFileName(List<string> arrFile)
        {
            // フォルダ・ファイル名を結合
            string strIniPath = CLS_COMMON.chkPathEnd(this.CLS_CONF_PRC.CONFIG_INFO.OutputFolder);
            string strIniFileName = CLS_COMMON.getFileNameWithoutExtension(arrFile[0].ToString());
            if (arrFile.Count > 1)
            {
                // A multi-file name joins the first and last names, for example
                // "img_001-img_010.dat". The list's order decides which names are used; arrFile
                // must not be empty.
                strIniFileName = strIniFileName + "-" + CLS_COMMON.getFileNameWithoutExtension(arrFile[arrFile.Count - 1].ToString());
            }
            strIniFileName = strIniFileName + this.SAVE_FILE_EXTENSION[0];

            return strIniPath + strIniFileName;
        }
        /// <summary>
        /// 保存ファイル名の作成
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string makeSaveFileName(string file)
        {
            // フォルダ・ファイル名を結合
            string strIniPath = CLS_COMMON.chkPathEnd(this.CLS_CONF_PRC.CONFIG_INFO.OutputFolder);
            string strIniFileName = file + this.SAVE_FILE_EXTENSION[0];

            return strIniPath + strIniFileName;
        }
        /// <summary>
        /// マスク情報の取得
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool getMaskData(int x, int y)
        {
            bool bRet = false;
            try
            {
                // An index outside the mask shows a message with the coordinates and returns
                // false, so that pixel is treated as not masked.
                bRet = MASK_DATA[x, y];
            }
            catch (Exception ex)
            {
                string strMsg;

                strMsg = ex.Message + "\r\n";
                strMsg = strMsg + "x=" + x.ToString() + " y=" + y.ToString();
                CLS_COMMON.showMsg(strMsg, 0);
            }

            return bRet;
        }
        /// <summary>
        /// 連結画像ファイルの画像番号を分離する
        /// </summary>
        /// <param name="file">ファイル名</param>
        /// <param name="chkHead">先頭ファイル名</param>
        /// <param name="cycle">サイクル</param>
        /// <param name="img">画像番号</param>
        /// <returns>true:実行 false:エラー</returns>
        public bool getImgNo(string file, ref string chkHead, ref string cycle, ref string img)
        {
            bool bRet = false;
            cycle = "";
            img = "";

            string strWk = CLS_COMMON.getFileNameWithoutExtension(file);
            string[] strArr = strWk.Split('_');
            // A name without '_' returns false, and chkHead is left as it was. cycle and img are
            // then empty.
            if (strArr.Length > 1)
            {
                img = strArr[strArr.Length - 1];
                if (strArr.Length > 2)
                {
                    cycle = strArr[strArr.Length - 2];
                }

                // The head is the first part joined to the parts before the third from last. For
                // example, "a_b_c_d_e" gives head "a_b", cycle "d" and image "e"; part "c" is not
                // used.
                chkHead = strArr[0];
                if (strArr.Length > 3)
                {
                    for (int i = 1; i < strArr.Length - 3; i++)
                    {
                        chkHead = chkHead + '_' + strArr[i];
                    }
                }
                bRet = true;
            }

            return bRet;
        }
        /// <summary>
        /// ファイルの連番読み込み処理
        /// </summary>
        /// <param name="start">開始ファイル</param>
        /// <param name="end">終了ファイル</param>
        /// <param name="arrRet">都合するファイル配列</param>
        /// <returns>true:実行 false:エラー</returns>
        public bool getTargetFile(string start, string end, ref ArrayList arrRet)
        {
            bool bRet = false;
            ArrayList arrFile = new ArrayList();

            arrRet.Clear();
            ERR_MSG = "";

            int intStart = -1;
            int intEnd = -1;

            arrFile = new ArrayList();
            // arrRet is set to null after being cleared, so a caller gets null rather than an
            // empty list when no file falls in the range, even though true is returned.
            arrRet = null;

            try
            {
                // The search stops as soon as both names are found. If a name appears more than
                // once, the first match after the other name is found is the one kept.
                for (int i = 0; i < ARR_ALL_FILE.Count; i++)
                {
                    if (start.Equals(ARR_ALL_FILE[i]))
                    {
                        intStart = i;
                    }
                    if (end.Equals(ARR_ALL_FILE[i]))
                    {
                        intEnd = i;
                    }

                    if (intStart >= 0 && intEnd >= 0)
                    {
                        break;
                    }
                }
                // Files are copied by their index in ARR_ALL_FILE, from start to end inclusive. If
                // end comes before start in that list, nothing is copied.
                if (intStart >= 0 || intEnd >= 0)
                {
                    for (int i = intStart; i <= intEnd; i++)
                    {
                        arrFile.Add(ARR_ALL_FILE[i]);
                    }
                }
                if (arrFile.Count > 0)
                {
                    arrRet = new ArrayList(arrFile);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 実行する演算単位の配列の作成
        /// </summary>
        /// <returns>true:作成完了 false:エラー</returns>
        public bool makeArrProcessUnit()
        {
            List<string> arrAllFile = new List<string>();
            bool bRet = false;

            // The list is rebuilt from scratch. Its order is: individual units for all files, then
            // the average of all files, then for each range its individual units followed by its
            // average.
            ARR_PROCESS_UNIT_ALL.Clear();

            string strWk = "";
            string[] strArr = null;

            strWk = this.CLS_CONF_PRC.CONFIG_INFO.ImgExtension;
            strArr = this.CLS_CONF_PRC.getImgExtension(strWk);

            // 指定した拡張子のファイル達を、全て調べます
            if (!CLS_COMMON.getFileList(this.FILE_PATH, strArr, ref this.ARR_ALL_FILE))
            {
                return bRet;
            }
            arrAllFile.AddRange(this.ARR_ALL_FILE);

            // proc_individual
            if (this.CLS_CONF_PRC.getPrcIndiv(this.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
            {
                // An empty folder or an empty range adds no unit; this is not treated as an error.
                if (arrAllFile.Count > 0)
                {
                    List<clsAveragingProcess> arrProcessUnit = new List<clsAveragingProcess>();
                    if (!getPrcIndividual(arrAllFile, ref arrProcessUnit))
                    {
                        return bRet;
                    }
                    this.ARR_PROCESS_UNIT_ALL.AddRange(arrProcessUnit);
                }
            }

            // 全ファイルに対する「平均化/標準化」の処理を、追加します
            if (this.CLS_CONF_PRC.getPrcAverage(this.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
            {
                if (arrAllFile.Count > 0)
                {
                    clsAveragingProcess cPrc = new clsAveragingProcess();
                    if (!getPrcAverage(arrAllFile, this.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName, ref cPrc))
                    {
                        return bRet;
                    }
                    this.ARR_PROCESS_UNIT_ALL.Add(cPrc);
                }
            }

            // 範囲指定ごとの演算単位を、追加します
            for (int i = 0; i < this.CLS_CONF_PRC.CONFIG_INFO.Range.Count; i++)
            {
                clsRangeSpecification cRangeSpec = this.CLS_CONF_PRC.CONFIG_INFO.Range[i];

                List<string> arrRange = new List<string>();
                for (int j = 0; j < cRangeSpec.RangeItem.Count; j++)
                {
                    arrRange.Add(cRangeSpec.RangeItem[j].FileName);
                }

                if (this.CLS_CONF_PRC.getPrcIndiv(cRangeSpec.Process))
                {
                    if (arrRange.Count > 0)
                    {
                        List<clsAveragingProcess> arrProcessUnit = new List<clsAveragingProcess>();
                        if (!getPrcIndividual(arrRange, ref arrProcessUnit))
                        {
                            return bRet;
                        }
                        this.ARR_PROCESS_UNIT_ALL.AddRange(arrProcessUnit);
                    }
                }
                if (this.CLS_CONF_PRC.getPrcAverage(cRangeSpec.Process))
                {
                    if (arrRange.Count > 0)
                    {
                        clsAveragingProcess cPrc = new clsAveragingProcess();
                        if (!getPrcAverage(arrRange, cRangeSpec.Name, ref cPrc))
                        {
                            return bRet;
                        }
                        this.ARR_PROCESS_UNIT_ALL.Add(cPrc);
                    }
                }
            }

            bRet = true;

            return bRet;
        }
        /// <summary>
        /// 標準値を置き換える
        /// </summary>
        /// <param name="factor"></param>
        public void setStandardFact(double factor)
        {
            this.STANDARD_MODE = 2;
            this.ENTER_STANDARD_FACTOR = factor;
        }
        /// <summary>
        /// 計測器の最大カラムを取得
        /// </summary>
        /// <param name="cFalicity"></param>
        /// <returns></returns>
        private int getCounterMaxCol(clsFacility cFalicity)
        {
            int iMax = 0;

            for (int i = 0; i < cFalicity.CounterFile.Count; i++)
            {
                if (iMax < cFalicity.CounterFile[i].Col)
                {
                    iMax = cFalicity.CounterFile[i].Col;
                }
            }

            // The result is the largest column number less one, and -1 when there are no counter
            // files.
            return (iMax - 1);
        }
        /// <summary>
        /// 標準試験情報ファイルの読込
        /// </summary>
        /// <param name="strFile">ファイル名</param>
        /// <param name="cFacility"></param>
        /// <returns></returns>
        public bool loadStandardInfo(string strFile, clsFacility cFacility)
        {
            bool bRet = true;
            // Loading a file switches normalization to mode 1 even if the load fails.
            // setStandardFact switches to mode 2.
            this.STANDARD_MODE = 1;

            if (this.ARR_NO_STANDARD_INFO == null)
            {
                this.ARR_NO_STANDARD_INFO = new List<string>();
            }
            // The list of images with no standard value is reset on each load. After a failed load
            // it is set to null, so readers must check for null.
            this.ARR_NO_STANDARD_INFO.Clear();

            if (!this.CLS_STANDARD.loadStandardInfo(strFile, cFacility))
            {
                this.ARR_NO_STANDARD_INFO = null;

                this.ERR_MSG = this.CLS_STANDARD.ErrMsg;
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// 個別の演算単位を作成
        /// </summary>
        /// <param name="arrFile">演算ファイル</param>
        /// <param name="retList">返還する構造体リスト</param>
        /// <returns>true：実行 false：エラー</returns>
        public bool getPrcIndividual(List<string> arrFile, ref List<clsAveragingProcess> retList)
        {
            retList.Clear();

            string strFile = "";
            string targetpath = CLS_COMMON.chkPathEnd(this.FILE_PATH);
            bool bRet = true;

            try
            {
                for (int i = 0; i < arrFile.Count; i++)
                {
                    List<string> arrWork = new List<string>();
                    clsAveragingProcess wTmpPrc = new clsAveragingProcess();

                    // 出力名(拡張子あり)：ファイル名
                    wTmpPrc.sName = makeSaveFileName(CLS_COMMON.getFileNameWithoutExtension(arrFile[i]));
                    // 単位：個別
                    wTmpPrc.iUnit = 1;

                    strFile = arrFile[i];
                    // A name with no backslash is taken to be relative to FILE_PATH.
                    if (strFile.IndexOf(System.Convert.ToChar(@"\")) < 0)
                    {
                        // ファイル名はパスがない場合
                        strFile = targetpath + strFile;
                    }

                    // In autorun mode, files already listed in AUTORUN_PRCED_FILE get no unit. The
                    // full path is compared, so the list must hold the same form of path.
                    if (this.AUTORUN_ON)
                    {
                        bool bSkip = false;
                        for (int ii = 0; ii < this.AUTORUN_PRCED_FILE.Count; ii++)
                        {
                            if (strFile.Equals(this.AUTORUN_PRCED_FILE[ii]))
                            {
                                bSkip = true;
                                break;
                            }
                        }

                        if (bSkip)
                        {
                            strFile = "";
                        }
                    }

                    if (strFile.Length > 0)
                    {
                        arrWork.Add(strFile);
                        wTmpPrc.arr_Process = new List<string>(arrWork);

                        retList.Add(wTmpPrc);
                    }
                }
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// 平均化する演算単位を作成
        /// </summary>
        /// <param name="arrFile">演算ファイル</param>
        /// <param name="name">演算名</param>
        /// <param name="retAve">返還する構造体</param>
        /// <returns></returns>
        public bool getPrcAverage(List<string> arrFile, string name, ref clsAveragingProcess retAve)
        {
            string strFile = "";
            string targetpath = CLS_COMMON.chkPathEnd(this.FILE_PATH);
            bool bRet = true;

            try
            {
                List<string> arrWork = new List<string>();
                // A new object replaces the caller's, so the cPrc passed in is not filled in
                // place.
                retAve = new clsAveragingProcess();

                // 出力名(拡張子あり)：演算名.dat
                retAve.sName = makeSaveFileName(name);
                // 単位：平均化
                retAve.iUnit = 2;

                for (int i = 0; i < arrFile.Count; i++)
                {
                    strFile = arrFile[i];
                    if (strFile.IndexOf(System.Convert.ToChar(@"\")) < 0)
                    {
                        // ファイル名はパスがない場合
                        strFile = targetpath + strFile;
                    }

                    arrWork.Add(strFile);
                }
                retAve.arr_Process = new List<string>(arrWork);
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// 演算対象の画像ファイルと、標準値の整合性
        /// </summary>
        /// <param name="cPrc"></param>
        /// <param name="retArrErr"></param>
        /// <returns></returns>
        public bool chkStandardInfo(ref clsAveragingProcess cPrc, ref List<string> retArrErr)
        {
            bool bRet = true;
            string strFile = "";

            retArrErr.Clear();
            // The list is walked from the end so that RemoveAt below only shifts entries already
            // checked, and every remaining entry is still visited once.
            for (int i = cPrc.arr_Process.Count - 1; i >= 0; i--)
            {
                // パスなしのファイル名
                strFile = CLS_COMMON.getFileName(cPrc.arr_Process[i]);

                // 演算対象の画像ファイルの標準値を検索
                int j = 0;
                // A match is accepted on either the exact file name or the name without extension,
                // so "a.tif" in the standard file also matches "a.cbf". If nothing matches, j ends
                // equal to the array length, which the check below relies on.
                for (j = 0; j < this.CLS_STANDARD.STANDARDINFO_ALL.Length; j++)
                {
                    string strWk1 = this.CLS_STANDARD.STANDARDINFO_ALL[j].sImgName;
                    string strWk2 = strFile;
                    string strWk3 = CLS_COMMON.getFileNameWithoutExtension(this.CLS_STANDARD.STANDARDINFO_ALL[j].sImgName);
                    string strWk4 = CLS_COMMON.getFileNameWithoutExtension(strFile);

                    if (strWk1.Equals(strWk2) ||
                        strWk3.Equals(strWk4))
                    {
                        break;
                    }
                }

                // 演算対象の画像ファイルに対応する、標準値情報がない場合
                if (j >= this.CLS_STANDARD.STANDARDINFO_ALL.Length)
                {
                    // A file with no standard value is dropped from the unit itself, so the
                    // caller's cPrc is left holding only files that can be normalized; the dropped
                    // names come back in retArrErr.
                    cPrc.arr_Process.RemoveAt(i);   // 対象リストから削除
                    retArrErr.Add(strFile); // エラーファイルを追加
                    bRet = false;
                }
            }

            return bRet;
        }
        /// <summary>
        /// 演算ファイルの読込
        /// </summary>
        /// <param name="arrFile"></param>
        /// <param name="stdFlg"></param>
        /// <param name="retImgAggr"></param>
        /// <param name="tsProgress"></param>
        /// <returns></returns>
        public bool loadImgData(List<string> arrFile, bool stdFlg, ref clsImgAggr retImgAggr, ToolStripProgressBar tsProgress = null)
        {
            bool bRet = false;
            // The caller's data is cleared first, so after a failure retImgAggr is left empty
            // rather than holding stale images.
            retImgAggr.bMaskArr = null;
            retImgAggr.m_ImgData = null;

            clsImgAggr cImgAggr = null;
            clsPilatusTif cImgWkTif = null;
            clsPilatusTif cImgSumTif = null;
            clsPilatusCbf cImgWkCbf = null;
            clsPilatusCbf cImgSumCbf = null;
            clsRaxisImg cImgWkRaxis = null;
            clsRaxisImg cImgSumRaxis = null;

            try
            {
                retImgAggr.m_ImgData = new ArrayList();
                retImgAggr.m_ImgData.Clear();

                cImgAggr = new clsImgAggr(null, false);

                // 拡張子フィルター
                string strExt = CLS_COMMON.getFileExtension(arrFile[0]);
                if (strExt.Equals(".tif"))
                {
                    cImgSumTif = new clsPilatusTif();
                    for (int i = 0; i < arrFile.Count; i++)
                    {
                        // Each working image is disposed after its data has been added, and the
                        // sum object outlives the loop. Normalization must come before summing, so
                        // that each file is divided by its own factor.
                        using (cImgWkTif = new clsPilatusTif())
                        {
                            // ファイルの読込
                            if (!cImgAggr.setImgData(arrFile[i], ref cImgWkTif))
                            {
                                return bRet;
                            }

                            // 標準値による補正
                            if (stdFlg)
                            {
                                string strWk = CLS_COMMON.getFileName(arrFile[i]);
                                if (!adjustStdData(strWk, ref cImgWkTif))
                                {
                                    return bRet;
                                }
                            }

                            // ファイル読込データを加算
                            if (!sumImgData(cImgWkTif, ref cImgSumTif))
                            {
                                return bRet;
                            }
                        }
                    }
                    retImgAggr.m_ImgData.Add(cImgSumTif);
                }
                else if (strExt.Equals(".stl"))
                {
                    cImgSumRaxis = new clsRaxisImg();
                    for (int i = 0; i < arrFile.Count; i++)
                    {
                        using (cImgWkRaxis = new clsRaxisImg())
                        {
                            // ファイルの読込
                            if (!cImgAggr.setImgData(arrFile[i], ref cImgWkRaxis))
                            {
                                return bRet;
                            }

                            // 標準値による補正
                            if (stdFlg)
                            {
                                string strWk = CLS_COMMON.getFileName(arrFile[i]);
                                if (!adjustStdData(strWk, ref cImgWkRaxis))
                                {
                                    return bRet;
                                }
                            }

                            // ファイル読込データを加算
                            if (!sumImgData(cImgWkRaxis, ref cImgSumRaxis))
                            {
                                return bRet;
                            }
                        }
                    }
                    retImgAggr.m_ImgData.Add(cImgSumRaxis);
                }
                else if (strExt.Equals(".osc"))
                {
                    cImgSumRaxis = new clsRaxisImg();
                    for (int i = 0; i < arrFile.Count; i++)
                    {
                        using (cImgWkRaxis = new clsRaxisImg())
                        {
                            // ファイルの読込
                            if (!cImgAggr.setImgData(arrFile[i], ref cImgWkRaxis))
                            {
                                return bRet;
                            }

                            // 標準値による補正
                            if (stdFlg)
                            {
                                string strWk = CLS_COMMON.getFileName(arrFile[i]);
                                if (!adjustStdData(strWk, ref cImgWkRaxis))
                                {
                                    return bRet;
                                }
                            }

                            // ファイル読込データを加算
                            if (!sumImgData(cImgWkRaxis, ref cImgSumRaxis))
                            {
                                return bRet;
                            }
                        }
                    }
                    retImgAggr.m_ImgData.Add(cImgSumRaxis);
                }
                else if (strExt.Equals(".cbf"))
                {
                    cImgSumCbf = new clsPilatusCbf();
                    for (int i = 0; i < arrFile.Count; i++)
                    {
                        using (cImgWkCbf = new clsPilatusCbf())
                        {
                            // ファイルの読込
                            if (!cImgAggr.setImgData(arrFile[i], ref cImgWkCbf))
                            {
                                return bRet;
                            }

                            // 標準値による補正
                            if (stdFlg)
                            {
                                string strWk = CLS_COMMON.getFileName(arrFile[i]);
                                if (!adjustStdData(strWk, ref cImgWkCbf))
                                {
                                    return bRet;
                                }
                            }

                            // ファイル読込データを加算
                            if (!sumImgData(cImgWkCbf, ref cImgSumCbf))
                            {
                                return bRet;
                            }
                        }
                    }
                    retImgAggr.m_ImgData.Add(cImgSumCbf);
                }

                bRet = true;

            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
                System.Console.WriteLine(ERR_MSG);
            }

            // cImgAggr is disposed on every path that reaches here, including after an exception.
            // The early returns inside the loops skip this step.
            if (cImgAggr != null)
            {
                cImgAggr.Dispose();
                cImgAggr = null;
            }
            return bRet;
        }
        /// <summary>
        /// マスクファイル読込
        /// </summary>
        /// <param name="file"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public bool loadMaskData(string file, int width, int height)
        {
            bool bRet = false;

            StreamReader stream = null;
            try
            {
                // ファイル読み込み
                stream = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
                // Lines that contain '#' anywhere are skipped. Every other line is split on tabs
                // into "x y" pairs.
                while (stream.EndOfStream == false)
                {
                    string line = stream.ReadLine();

                    // #が含まれたら
                    if (line.Contains("#"))
                        continue;

                    string[] sLine = line.Split(IMG_MASK_SPLIT );
                    if (this.setMaskData(sLine, width, height))
                    {
                        bRet = true;
                    }
                }
                // true is returned once the file has been read to the end, even if setMaskData
                // failed on some lines; only an exception while reading returns false.
                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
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

            return bRet;
        }
        /// <summary>
        /// マスクファイル読込
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retImg"></param>
        /// <returns></returns>
        public bool loadMaskData(string file, clsImgInfoData retImg)
        {
            bool bRet = false;

            StreamReader stream = null;
            try
            {
                // ファイル読み込み
                stream = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
                while (stream.EndOfStream == false)
                {
                    string line = stream.ReadLine();

                    // #が含まれたら
                    if (line.Contains("#"))
                        continue;

                    string[] sLine = line.Split(IMG_MASK_SPLIT);
                    if (this.setMaskData(sLine, (int)retImg.ulWidth, (int)retImg.ulHeight))
                    {
                        bRet = true;
                    }
                }
                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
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

            return bRet;
        }
        /// <summary>
        /// マスク自動作成
        /// </summary>
        /// <param name="less"></param>
        /// <param name="greater"></param>
        /// <param name="include0"></param>
        /// <param name="bRetArr"></param>
        /// <returns></returns>
        public bool makeMaskData(double less, double greater, bool include0, ref bool[,] bRetArr)
        {
            bool bRet = false;

            try
            {
                // Only the first image in CLS_IMG_OPE.m_ImgData is used for the thresholds, and
                // its size sets the loop bounds.
                int height = (int)((clsImgData)CLS_IMG_OPE.m_ImgData[0]).Height;
                int width = (int)((clsImgData)CLS_IMG_OPE.m_ImgData[0]).Width;
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Each pixel is reset first, so the result depends only on this call and
                        // not on what bRetArr held before. bRetArr must be at least width by
                        // height of the first image.
                        bRetArr[x, y] = false;

                        double dValue = ((clsImgData)CLS_IMG_OPE.m_ImgData[0]).getImgData(x, y);
                        // -999 means that bound is not set. With greater 100 and less -999, only
                        // pixels above 100 are masked. A pixel that passes either test is masked.
                        if (!greater.Equals(-999))
                        {
                            if (greater < dValue)
                            {
                                bRetArr[x, y] = true;
                            }
                        }
                        if (!less.Equals(-999))
                        {
                            // include0 decides whether a pixel equal to less is masked as well.
                            // With less 0, it decides whether zero-valued pixels are masked.
                            if (include0)
                            {
                                if (dValue <= less)
                                {
                                    bRetArr[x, y] = true;
                                }
                            }
                            else
                            {
                                if (dValue < less)
                                {
                                    bRetArr[x, y] = true;
                                }
                            }
                        }
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// マスク初期化
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void initMaskData(int width, int height)
        {
            // A new bool array is all false already; the loops make the cleared state explicit.
            this.MASK_DATA = new Boolean[width, height];

            for (int h = 0; h < height; h++)
            {
                for (int w = 0; w < width; w++)
                {
                    this.MASK_DATA[w, h] = false;
                }
            }
        }
        /// <summary>
        /// マスク情報の設定
        /// </summary>
        /// <param name="maskArr"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public bool setMaskData(string[] maskArr, int width, int height)
        {
            bool bRet = false;

            try
            {
                int x = 0;
                int y = 0;
                for (int i = 0; i < maskArr.Length; i++)
                {
                    string[] sTmp = maskArr[i].Split(new string[] { " " }, StringSplitOptions.None);
                    // Each entry must be "x y" separated by one space. A malformed entry raises an
                    // exception, which stops the rest of that line but keeps the points already
                    // set. Points outside width by height are ignored.
                    x = int.Parse(sTmp[0]);
                    y = int.Parse(sTmp[1]);
                    if (0 <= x && x < width)
                    {
                        if (0 <= y && y < height)
                        {
                            // Points are only ever set to true, so a file adds to the mask already
                            // in MASK_DATA. initMaskData must be called first.
                            this.MASK_DATA[x, y] = true;
                        }
                    }                    
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// マスク情報の設定
        /// </summary>
        /// <param name="maskArr"></param>
        /// <returns></returns>
        public bool setMaskData(bool[,] maskArr)
        {
            bool bRet = false;

            try
            {
                for (int h = 0; h < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; h++)
                {
                    for (int w = 0; w < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgWidth; w++)
                    {
                        // Only true cells are copied, so this merges maskArr into the existing
                        // mask and never clears a point. The loop is bounded by the configured
                        // image size, not by maskArr's size.
                        if (maskArr[w, h] == true)
                        {
                            this.MASK_DATA[w, h] = maskArr[w, h];
                        }
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 標準値による補正
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool adjustStdData(string file, ref clsImgInfoData retImgData)
        {
            bool bRet = false;
            double dStdVal = 0;
            double dStdFact = 0;

            // 標準試料による補正を行わない場合
            if (this.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 0)
            {
                return true;
            }

            // 標準値による補正を実行
            if (this.STANDARD_MODE == 1)
            {
                // 標準試料ファイルから指定した列のデータを取得
                if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, true, ref dStdVal))
                {
                    // The lookup is tried first with true and then with false for the same file
                    // and column; the image fails only when both return false.
                    if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, false, ref dStdVal))
                    {
                        return bRet;
                    }
                }

                // A NaN reading fails this image, and the whole load with it, instead of filling
                // every pixel with NaN.
                if (double.IsNaN(dStdVal))
                {
                    return bRet;
                }

                // The divisor is StandardValue times the standard reading less ABS_AVE_VALUE. For
                // example, StandardValue 2, a reading of 5 and an average of 1 give 2 * (5 - 1) =
                // 8, so a pixel of 80 becomes 10.
                dStdFact = (this.CLS_CONF_PRC.CONFIG_INFO.StandardValue) * (dStdVal - ABS_AVE_VALUE);
            }
            else if (this.STANDARD_MODE == 2)
            {
                dStdFact = this.ENTER_STANDARD_FACTOR;
            }

            try
            {
                // データ画素数分の繰り返し
                for (int h = 0; h < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; h++)
                {
                    for (int w = 0; w < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgWidth; w++)
                    {
                        // データを標準化する
                        retImgData.dDataArr[w, h] = retImgData.dDataArr[w, h] / dStdFact;
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 標準値による補正
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool adjustStdData(string file, ref clsPilatusTif retImgData)
        {
            bool bRet = false;
            double dStdVal = 0;
            double dStdFact = 0;

            // 標準試料による補正を行わない場合
            if (this.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 0)
            {
                return true;
            }

            // 標準値による補正を実行
            if (this.STANDARD_MODE == 1)
            {
                // 標準試料ファイルから指定した列のデータを取得
                if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, true, ref dStdVal))
                {
                    if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, false, ref dStdVal))
                    {
                        return bRet;
                    }
                }

                if (double.IsNaN(dStdVal))
                {
                    return bRet;
                }

                dStdFact = (this.CLS_CONF_PRC.CONFIG_INFO.StandardValue) * (dStdVal - ABS_AVE_VALUE);
            }
            else if (this.STANDARD_MODE == 2)
            {
                dStdFact = this.ENTER_STANDARD_FACTOR;
            }

            try
            {
                // データ画素数分の繰り返し
                for (int h = 0; h < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; h++)
                {
                    for (int w = 0; w < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgWidth; w++)
                    {
                        double dData = retImgData.getImgData(w, h) / dStdFact;
                        retImgData.setImgData(w, h, dData);
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 標準値による補正
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool adjustStdData(string file, ref clsRaxisImg retImgData)
        {
            bool bRet = false;
            double dStdVal = 0;
            double dStdFact = 0;

            // 標準試料による補正を行わない場合
            if (this.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 0)
            {
                return true;
            }

            // 標準値による補正を実行
            if (this.STANDARD_MODE == 1)
            {
                // 標準試料ファイルから指定した列のデータを取得
                if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, true, ref dStdVal))
                {
                    if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, false, ref dStdVal))
                    {
                        return bRet;
                    }
                }

                if (double.IsNaN(dStdVal))
                {
                    return bRet;
                }

                dStdFact = (this.CLS_CONF_PRC.CONFIG_INFO.StandardValue) * (dStdVal - ABS_AVE_VALUE);
            }
            else if (this.STANDARD_MODE == 2)
            {
                dStdFact = this.ENTER_STANDARD_FACTOR;
            }

            try
            {
                // データ画素数分の繰り返し
                for (int h = 0; h < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; h++)
                {
                    for (int w = 0; w < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgWidth; w++)
                    {
                        double dData = retImgData.getImgData(w, h) / dStdFact;
                        retImgData.setImgData(w, h, dData);
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 標準値による補正
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool adjustStdData(string file, ref clsPilatusCbf retImgData)
        {
            bool bRet = false;
            double dStdVal = 0;
            double dStdFact = 0;

            // 標準試料による補正を行わない場合
            if (this.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 0)
            {
                return true;
            }

            // 標準値による補正を実行
            if (this.STANDARD_MODE == 1)
            {
                // 標準試料ファイルから指定した列のデータを取得
                if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, true, ref dStdVal))
                {
                    if (!this.CLS_STANDARD.getStandardInfo(file, this.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, false, ref dStdVal))
                    {
                        return bRet;
                    }
                }

                if (double.IsNaN(dStdVal))
                {
                    return bRet;
                }

                dStdFact = (this.CLS_CONF_PRC.CONFIG_INFO.StandardValue) * (dStdVal - ABS_AVE_VALUE);
            }
            else if (this.STANDARD_MODE == 2)
            {
                dStdFact = this.ENTER_STANDARD_FACTOR;
            }

            try
            {
                // データ画素数分の繰り返し
                for (int h = 0; h < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; h++)
                {
                    for (int w = 0; w < (int)this.CLS_CONF_PRC.CONFIG_INFO.ImgWidth; w++)
                    {
                        double dData = 0;
                        // In this variant a zero factor writes 0 to every pixel instead of
                        // dividing.
                        if (dStdFact != 0)
                        {
                            dData = retImgData.getImgData(w, h) / dStdFact;
                        }
                        retImgData.setImgData(w, h, dData);
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// データの加算
        /// </summary>
        /// <param name="cImgData"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool sumImgData(clsImgInfoData cImgData, ref clsImgInfoData retImgData)
        {
            bool bRet = false;

            try
            {

                // 格納先配列が、未初期化の場合
                if (retImgData.dDataArr == null)
                {
                    // The first image that is added sets the size and header fields of the sum.
                    // Later images are added over their own width and height, so all files in one
                    // unit are expected to have the same dimensions.
                    retImgData.dDataArr = new double[cImgData.ulWidth, cImgData.ulHeight];
                    retImgData.ulHeight = cImgData.ulHeight;
                    retImgData.ulWidth = cImgData.ulWidth;
                    retImgData.ulSize = cImgData.ulSize;
                    retImgData.sFileName = cImgData.sFileName;
                    retImgData.lOffset = cImgData.lOffset;
                    retImgData.iDataByte = cImgData.iDataByte;
                    retImgData.arrIFDInfo = new List<clsIFDData>(cImgData.arrIFDInfo);
                }

                // 配列データを加算する
                for (int h = 0; h < (int)cImgData.ulHeight; h++)
                {
                    for (int w = 0; w < (int)cImgData.ulWidth; w++)
                    {
                        retImgData.dDataArr[w, h] = retImgData.dDataArr[w, h] + cImgData.dDataArr[w, h];
                    }
                }
                // Max and min are summed together with the pixels, so after n files they are the
                // sums of each file's max and min, not the extremes of the summed image.
                retImgData.dMax = retImgData.dMax + cImgData.dMax;
                retImgData.dMin = retImgData.dMin + cImgData.dMin;

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// データの加算
        /// </summary>
        /// <param name="cImgData"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool sumImgData(clsPilatusTif cImgData, ref clsPilatusTif retImgData)
        {
            bool bRet = false;

            try
            {

                // 格納先配列が、未初期化の場合
                if (retImgData.isNullDataArr())
                {
                    // The same rule holds here: the first file creates the array and copies the
                    // metadata, and later files only add pixel values.
                    retImgData.createDataArr((int)cImgData.Width, (int)cImgData.Height);
                    retImgData.Height = cImgData.Height;
                    retImgData.Width = cImgData.Width;
                    retImgData.Size = cImgData.Size;
                    retImgData.FileName = cImgData.FileName;
                    retImgData.Offset = cImgData.Offset;
                    retImgData.DataByte = cImgData.DataByte;
                    // The IFD list is copied into a new list, so later changes to the sum's list
                    // do not reach the source image.
                    retImgData.m_arrIFDInfo = new List<stIFDData>(cImgData.m_arrIFDInfo);
                }

                // 配列データを加算する
                for (int h = 0; h < (int)cImgData.Height; h++)
                {
                    for (int w = 0; w < (int)cImgData.Width; w++)
                    {
                        double dRetData = retImgData.getImgData(w, h);
                        double dData = cImgData.getImgData(w, h);

                        double dSum = dRetData + dData;
                        retImgData.setImgData(w, h, dSum);
                    }
                }
                retImgData.DataMax = retImgData.DataMax + cImgData.DataMax;
                retImgData.DataMin = retImgData.DataMin + cImgData.DataMin;

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// データの加算
        /// </summary>
        /// <param name="cImgData"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool sumImgData(clsPilatusCbf cImgData, ref clsPilatusCbf retImgData)
        {
            bool bRet = false;

            try
            {

                // 格納先配列が、未初期化の場合
                if (retImgData.isNullDataArr())
                {
                    retImgData.createDataArr((int)cImgData.Width, (int)cImgData.Height);
                    retImgData.Height = cImgData.Height;
                    retImgData.Width = cImgData.Width;
                    retImgData.Size = cImgData.Size;
                    retImgData.FileName = cImgData.FileName;
                    retImgData.DataByte = cImgData.DataByte;
                    // The header is cloned rather than shared, so the sum does not keep hold of a
                    // working image that is disposed at the end of its using block.
                    retImgData.m_cHeader = cImgData.m_cHeader.Clone();
                }

                // 配列データを加算する
                for (int h = 0; h < (int)cImgData.Height; h++)
                {
                    for (int w = 0; w < (int)cImgData.Width; w++)
                    {
                        double dRetData = retImgData.getImgData(w, h);
                        double dData = cImgData.getImgData(w, h);

                        double dSum = dRetData + dData;
                        retImgData.setImgData(w, h, dSum);
                    }
                }
                retImgData.DataMax = retImgData.DataMax + cImgData.DataMax;
                retImgData.DataMin = retImgData.DataMin + cImgData.DataMin;

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// データの加算
        /// </summary>
        /// <param name="cImgData"></param>
        /// <param name="retImgData"></param>
        /// <returns></returns>
        private bool sumImgData(clsRaxisImg cImgData, ref clsRaxisImg retImgData)
        {
            bool bRet = false;

            try
            {

                // 格納先配列が、未初期化の場合
                if (retImgData.isNullDataArr())
                {
                    retImgData.createDataArr((int)cImgData.Width, (int)cImgData.Height);
                    retImgData.Height = cImgData.Height;
                    retImgData.Width = cImgData.Width;
                    retImgData.Size = cImgData.Size;
                    retImgData.FileName = cImgData.FileName;
                    retImgData.Offset = cImgData.Offset;
                    retImgData.DataByte = cImgData.DataByte;
                    // The header is cloned because cImgData is disposed by its using block right
                    // after the addition.
                    retImgData.m_cHeaderData = cImgData.m_cHeaderData.Clone();

                }

                // 配列データを加算する
                for (int h = 0; h < (int)cImgData.Height; h++)
                {
                    for (int w = 0; w < (int)cImgData.Width; w++)
                    {
                        double dRetData = retImgData.getImgData(w, h);
                        double dData = cImgData.getImgData(w, h);

                        double dSum = dRetData + dData;
                        retImgData.setImgData(w, h, dSum);
                    }
                }
                retImgData.DataMax = retImgData.DataMax + cImgData.DataMax;
                retImgData.DataMin = retImgData.DataMin + cImgData.DataMin;

                bRet = true;
            }
            catch (Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return bRet;
        }
    }
}
