/*
 * Loads per-image numeric factors from one or two delimited text files, a dark counter file and a
 * counter file, whose column layout comes from a facility definition, and answers lookups and
 * aggregate statistics over them. loadStandardInfo must run first: it fills m_cStandardList with
 * one clsStandard per accepted row, dark file rows first. getStandardInfo searches that list by
 * image name and column id. getValueConsiderationSubtract builds on it with a two-pass name match
 * and an offset. The averaging and percentage methods apply that lookup to whole file lists and
 * report the files they could not resolve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SAngler
{
    /// <summary>
    /// スタンダードファイルの情報を保持するクラス
    /// </summary>
    public class clsStandardInfo : ICloneable
    {
        // インスタンス

        /// <summary>
        /// 標準ファイルリスト
        /// </summary>
        private List<clsStandard> m_cStandardList;

        /// <summary>
        /// 設定ファイル処理クラス
        /// </summary>
        private clsImgAggrPrj.clsConfigProcess CLS_CONF_PRC;

        /// <summary>
        /// カウンタファイル名
        /// </summary>
        private string m_sCounterFile = "";

        /// <summary>
        /// プロパティ- カウンタファイル名
        /// </summary>
        public string CounterFile
        {
            get
            {
                return m_sCounterFile;
            }
            set
            {
                m_sCounterFile = value;
            }
        }

        /// <summary>
        /// ダークカウンタファイル名
        /// </summary>
        private string m_sDarkCounterFile = "";

        /// <summary>
        /// ダークカウンタファイル名
        /// </summary>
        public string DarkCounterFile
        {
            get
            { 
                return m_sDarkCounterFile;
            }
            set
            {
                m_sDarkCounterFile = value;
            }
        }

        /// <summary>
        /// 施設ID
        /// </summary>
        private string m_sFacilityId = "";

        /// <summary>
        /// 施設ID
        /// </summary>
        public string FacilityId
        { 
            get
            {
                return m_sFacilityId;
            }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_sErrMsg = "";

        /// <summary>
        /// プロパティ- エラーメッセージ
        /// </summary>
        public string ErrMsg
        {
            get
            {
                return m_sErrMsg;
            }
        }

        /// <summary>
        /// プロパティ- 全定義情報取得
        /// </summary>
        public clsStandard[] STANDARDINFO_ALL { get { return m_cStandardList.ToArray(); } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsStandardInfo()
        {
            m_cStandardList = new List<clsStandard>();
            // Created once here and reused by every loadStandardInfo call.
            CLS_CONF_PRC = new clsImgAggrPrj.clsConfigProcess();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsStandardInfo()
        {
            if (m_cStandardList != null)
            {
                m_cStandardList.Clear();
            }
            CLS_CONF_PRC = null;

            System.GC.Collect();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns></returns>
        public clsStandardInfo Clone()
        {
            // The clone starts with an empty error message because m_sErrMsg is not copied.
            clsStandardInfo rtnCls = new clsStandardInfo();
            rtnCls.m_sCounterFile = this.m_sCounterFile;
            rtnCls.m_sDarkCounterFile = this.m_sDarkCounterFile;
            rtnCls.m_sFacilityId = this.m_sFacilityId;
            // The list is new, so adding or removing entries does not affect the source. The
            // clsStandard objects inside are the same instances, so changing an entry's stFactor
            // shows in both.
            rtnCls.m_cStandardList = new List<clsStandard>(this.m_cStandardList);
            return rtnCls;
        }

        object ICloneable.Clone()
        {
            // Lets ICloneable callers get the typed copy from the public Clone.
            return this.Clone();
        }

        /// <summary>
        /// スタンダードファイルの読み込み
        /// </summary>
        /// <param name="cFacility">施設クラス</param>
        /// <returns></returns>
        public bool loadStandardInfo(clsImgAggrPrj.clsFacility cFacility)
        {
            bool bRtn = true;

            StreamReader sr = null;

            string sTemp = "";
            char cSplit = '\0';

            // maxCol is the zero-based index of the farthest factor column. For example, if the
            // highest Col is 5, maxCol is 4 and rows need at least 5 fields.
            int maxCol = getCounterMaxCol(cFacility);
            
            // Returning here happens before the list is cleared, so data from an earlier load
            // stays in place and ErrMsg is not updated.
            if (!CLS_CONF_PRC.getCountFileSplit(cFacility.Split, ref sTemp, ref cSplit)) return false;

            if (m_cStandardList == null)
            {
                m_cStandardList = new List<clsStandard>();
            }
            // Clearing makes each load replace, not extend, the previous contents.
            m_cStandardList.Clear();

            // ファイルが設定されていない場合はエラー
            if (m_sCounterFile.Length == 0 &&
                m_sDarkCounterFile.Length == 0)
            {
                // The list stays empty and FacilityId keeps its previous value.
                m_sErrMsg = "no counter file.";
                bRtn = false;
            }
            else
            {
                // 同じファイルが指定されている場合はダークカウンタファイルをクリアする
                if (m_sCounterFile == m_sDarkCounterFile)
                {
                    // Clearing the dark name means the shared file is read only once, as the
                    // counter file, instead of adding every row twice.
                    m_sDarkCounterFile = "";
                }

                try
                {
                    // 作業変数
                    bool result = false;
                    // Set to false as soon as any factor column of the current row fails to parse.
                    bool allDoubleCol = true;

                    // ファイルの読み込み
                    string buf = "";
                    string[] colStr = null;

                    double wNum = 0d;

                    // ダークカウンタ
                    if (m_sDarkCounterFile.Length > 0)
                    {
                        // The dark file is read before the counter file. Because getStandardInfo
                        // stops at the first name match, a dark row shadows a counter row with the
                        // same image name.
                        sr = new StreamReader(m_sDarkCounterFile, Encoding.GetEncoding("Shift_JIS"));

                        while (!sr.EndOfStream)
                        {
                            buf = sr.ReadLine();
                            // Each line is split on the single separator character. Fields are not
                            // trimmed or unquoted, so surrounding spaces or quotes stay in the
                            // text that gets parsed.
                            colStr = buf.Split(cSplit); ;

                            wNum = 0d;

                            // カラム数が足りない行は読み飛ばす。
                            if (colStr.Length > maxCol)
                            {
                                clsStandard cValue = new clsStandard();
                                cValue.stFactor = new stStandardFactor[cFacility.CounterFile.Count];

                                // ImgCol and each CounterFile Col are 1-based column numbers,
                                // hence the minus one.
                                cValue.sImgName = colStr[cFacility.ImgCol - 1];

                                result = false;
                                allDoubleCol = true;

                                for (int cnt = 0; cnt < cFacility.CounterFile.Count; cnt++)
                                {
                                    // TryParse uses the current culture, so the decimal separator
                                    // follows the system settings.
                                    result = double.TryParse(colStr[cFacility.CounterFile[cnt].Col - 1], out wNum);
                                    if (result)
                                    {
                                        // Only the magnitude is kept, so a field of -3.2 is stored
                                        // as 3.2. The id and name are copied from the facility
                                        // definition at the same index, so stFactor keeps the
                                        // facility's CounterFile order.
                                        cValue.stFactor[cnt].dFactor = Math.Abs(wNum);
                                        cValue.stFactor[cnt].sId = cFacility.CounterFile[cnt].Id;
                                        cValue.stFactor[cnt].sName = cFacility.CounterFile[cnt].Name;
                                    }
                                    else
                                    {
                                        allDoubleCol = false;
                                    }
                                }
                                
                                // A row with any non-numeric factor field is dropped entirely, not
                                // stored with gaps. A text header line is therefore skipped.
                                if (allDoubleCol)
                                {
                                    m_cStandardList.Add(cValue);
                                }
                            }
                        }
                    }

                    if (sr != null)
                    {
                        // The dark reader is released before the same variable is reused for the
                        // counter file.
                        sr.Close();
                        sr.Dispose();
                        sr = null;
                    }
                    
                    if (m_sCounterFile.Length > 0)
                    {
                        // ファイルの読み込み
                        sr = new StreamReader(m_sCounterFile, Encoding.GetEncoding("Shift_JIS"));

                        while (!sr.EndOfStream)
                        {
                            buf = sr.ReadLine();
                            colStr = buf.Split(cSplit); ;

                            wNum = 0d;

                            // カラム数が足りない行は読み飛ばす。
                            if (colStr.Length > maxCol)
                            {
                                clsStandard cValue = new clsStandard();
                                cValue.stFactor = new stStandardFactor[cFacility.CounterFile.Count];

                                // Same parsing rules as the dark file loop above. These rows are
                                // appended after the dark rows.
                                cValue.sImgName = colStr[cFacility.ImgCol - 1];

                                result = false;
                                allDoubleCol = true;

                                for (int cnt = 0; cnt < cFacility.CounterFile.Count; cnt++)
                                {
                                    result = double.TryParse(colStr[cFacility.CounterFile[cnt].Col - 1], out wNum);
                                    if (result)
                                    {
                                        cValue.stFactor[cnt].dFactor = Math.Abs(wNum);
                                        cValue.stFactor[cnt].sId = cFacility.CounterFile[cnt].Id;
                                        cValue.stFactor[cnt].sName = cFacility.CounterFile[cnt].Name;
                                    }
                                    else
                                    {
                                        allDoubleCol = false;
                                    }
                                }

                                if (allDoubleCol)
                                {
                                    m_cStandardList.Add(cValue);
                                }
                            }
                        }
                    }

                    // FacilityId is updated only after both files have been read without an
                    // exception.
                    m_sFacilityId = cFacility.Id;
                }
                catch (Exception ex)
                {
                    // Any I/O or indexing failure discards every row read so far, and the message
                    // goes to ErrMsg.
                    m_cStandardList = null;

                    m_sErrMsg = ex.Message;
                    bRtn = false;
                }
                finally
                {
                    // This runs on both the success and the failure path, so a reader left open by
                    // an exception is closed here.
                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                        sr = null;
                    }
                }
            }

            return bRtn;    // 処理終了

        }

        /// <summary>
        /// カウンタファイルの最大カラム番号取得
        /// </summary>
        /// <param name="cFalicity"></param>
        /// <returns></returns>
        private int getCounterMaxCol(clsImgAggrPrj.clsFacility cFalicity)
        {
            // With a null facility, 0 is returned unchanged.
            int iRtn = 0;
            if (cFalicity != null)
            {
                for (int counterFileCnt = 0; counterFileCnt < cFalicity.CounterFile.Count; counterFileCnt++)
                {
                    if (iRtn < cFalicity.CounterFile[counterFileCnt].Col)
                    {
                        iRtn = cFalicity.CounterFile[counterFileCnt].Col;
                    }
                }

                // Converts the highest 1-based column number into a zero-based index. If
                // CounterFile is empty, the result is -1, so every line passes the length check in
                // loadStandardInfo.
                iRtn -= 1;
            }
            return iRtn;
        }

        /// <summary>
        /// スタンダードファイルの値取得 引数拡張
        /// </summary>
        /// <param name="sFileName">ファイル名</param>:xyz.img
        /// <param name="columnNo">カラム名</param>
        /// <returns></returns>
        public bool getStandardInfo(string sFileName, string columnNo, bool bExtension, ref double retValue)
        {
            bool bRtn = false;

            // NaN marks "not found" for callers that ignore the return value.
            retValue = double.NaN;

            for (int counter = 0; counter < m_cStandardList.Count; counter++)
            {
                // By default, names are compared without their extension, so "a.img" and "a.tif"
                // both match "a".
                string sTemp1 = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(m_cStandardList[counter].sImgName);
                string sTemp2 = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(sFileName);

                // 拡張子ありの判定ファイルに、拡張子を付ける。
                if (bExtension)
                {
                    // In extension mode, the stored name and the argument are compared exactly as
                    // given.
                    sTemp1 = m_cStandardList[counter].sImgName;
                    sTemp2 = sFileName;
                }

                // ファイル名が一致 
                if (sTemp1.Equals(sTemp2))
                {
                    // Inside the matched entry, the factor is chosen by its sId, not by its
                    // position.
                    for (int colCounter = 0; colCounter < m_cStandardList[counter].stFactor.Count(); colCounter++)
                    {
                        if (columnNo.Equals(m_cStandardList[counter].stFactor[colCounter].sId))
                        {
                            retValue = m_cStandardList[counter].stFactor[colCounter].dFactor;
                            bRtn = true;

                            // Each successful lookup is written to the console.
                            Console.WriteLine("File: " + sFileName.ToString() + " Id: " + columnNo.ToString() + " Factor: " + retValue.ToString());

                            // 見つかったので検索終了
                            return bRtn;
                        }
                    }

                    // 対象のカラムがなかった
                    break;
                }
            }

            return bRtn;
        }

        /// <summary>
        /// スタンダードファイルの値取得(引数:ファイル名-パス・拡張子あり or なし)
        /// </summary>
        /// <param name="sFile">ファイル名</param>
        /// <param name="sColNo">カラム番号</param>
        /// <param name="dSubtract">減算値</param>
        /// <param name="retValue">帰り値</param>
        /// <param name="retErr">エラー理由</param>
        /// <returns></returns>
        public bool getValueConsiderationSubtract(string sFile, string sColNo, double dSubtract, ref double retValue, ref string retErr)
        {
            bool bRtn = false;
            retErr = "";
            // If the lookup fails, retValue stays 0, not NaN.
            retValue = 0d;
            double wNum = double.NaN;
            // Any directory part is removed so that only the file name is compared with the stored
            // image names.
            sFile = clsImgAggrPrj.clsCommonUtil.getFileName(sFile);
            // An exact match including the extension is tried first. The extension-less comparison
            // below runs only when that finds nothing.
            if (getStandardInfo(sFile, sColNo, true, ref wNum))
            {
                // 値がNaNのとき
                if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                {
                    // This branch is taken when checkDoubleValueEnable rejects the stored number.
                    // The lookup found the file, but the result is still false.
                    retErr = "value is NaN.";
                    bRtn = false;
                }
                else
                {
                    // 帰り値設定
                    retValue = wNum - dSubtract;
                    bRtn = true;
                }
            }
            else if (getStandardInfo(sFile, sColNo, false, ref wNum))
            {
                // 値がNaNのとき
                if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                {
                    retErr = "value is NaN.";
                    bRtn = false;
                }
                else
                {
                    // 帰り値設定
                    retValue = wNum - dSubtract;
                    bRtn = true;
                }
            }
            else
            {
                // This message covers both an unknown image name and a known name whose entry
                // lacks the column.
                retErr = "the file not found.";
            }
            return bRtn;
        }
        
        /// <summary>
        /// カテゴリの百分率を算出する
        /// </summary>
        /// <param name="sImgFileList">イメージファイルリスト</param>
        /// <param name="sColNo_0"></param>
        /// <param name="sColNo_1"></param>
        /// <param name="retValue"></param>
        /// <param name="retErr"></param>
        /// <param name="retNoFileList"></param>
        /// <returns></returns>
        public bool getPercentageValue(string[] sImgFileList, 
            string sColNo_0, double dSubtract_0, 
            string sColNo_1, double dSubtract_1, 
            ref double retValue, ref string retErr, 
            ref List<string> retNoFileList)
        {
            bool bRtn = false;

            retValue = double.NaN;
            retErr = "";

            // retNoFileList must not be null, because it is cleared before the try block and an
            // exception here is not caught.
            retNoFileList.Clear();

            double dSum = 0.0d;
            int iTargetCnt = 0;

            try
            {
                for (int fileCnt = 0; fileCnt < sImgFileList.Length; fileCnt++)
                {
                    double dStandard_0 = double.NaN;
                    double dStandard_1 = double.NaN;
                    // Per-file error texts from both lookups land here and are discarded; retErr
                    // always comes back empty.
                    string sTemp = "";

                    // ファイル名のみにする
                    string sStandardFileKey = clsImgAggrPrj.clsCommonUtil.getFileName(sImgFileList[fileCnt]);

                    bool standard0 = false;
                    bool standard1 = false;
                    standard0 = this.getValueConsiderationSubtract(sStandardFileKey, sColNo_0, dSubtract_0, ref dStandard_0, ref sTemp);
                    standard1 = this.getValueConsiderationSubtract(sStandardFileKey, sColNo_1, dSubtract_1, ref dStandard_1, ref sTemp);

                    // An image goes into retNoFileList if either column cannot be resolved, and it
                    // contributes nothing to the average.
                    if (!standard0 || !standard1)
                    {
                        retNoFileList.Add(sImgFileList[fileCnt]);
                        continue;
                    }

                    // This is the ratio of the second column to the first, each after its own
                    // subtraction. For example, images with (col0, col1) of (200, 50) and (100,
                    // 50) give 0.25 and 0.5, so retValue is 0.375.
                    double percentage = dStandard_1 / dStandard_0;

                    dSum += percentage;
                    iTargetCnt++;
                }

                // If no image resolved, retValue stays NaN while the method still returns true.
                // Callers must check both.
                if (iTargetCnt > 0)
                {
                    retValue = (dSum / (double)iTargetCnt);
                }
                bRtn = true;
            }
            catch (Exception ex)
            {
                // Failures are reported through ErrMsg, not retErr.
                m_sErrMsg = ex.Message;

                bRtn = false;
                retValue = double.NaN;
            }

            return bRtn;

        }

        /// <summary>
        /// スタンダードファイルの指定カラムの平均値取得(減算付き)
        /// </summary>
        /// <param name="sImgFileList">対象イメージファイルリスト</param>
        /// <param name="sColNo">対象カラム№</param>
        /// <param name="dSubtract">減算値</param>
        /// <param name="retAve">avarage</param>
        /// <param name="retErr">err message</param>
        /// <param name="retNoFileList">取得できなかったファイルリスト</param>
        /// <returns></returns>
        public bool getAverageCellValueSubtract(string[] sImgFileList, string sColNo, double dSubtract, ref double retAve, ref string retErr, ref List<string> retNoFileList)
        {
            bool bRtn = false;

            retAve = double.NaN;
            retErr = "";

            // retNoFileList must be non-null for the same reason as in getPercentageValue.
            retNoFileList.Clear();

            double dSum = 0.0d;
            int iTargetCnt = 0;

            try
            {
                for (int fileCnt = 0; fileCnt < sImgFileList.Length; fileCnt++)
                {
                    // 判定する拡張子付きファイル名
                    double wNum = double.NaN;

                    // ファイル名のみにする
                    string sWorkFile = clsImgAggrPrj.clsCommonUtil.getFileName(sImgFileList[fileCnt]);

                    // 判定フォルダなどの判定に拡張子は使用しない
                    if (getStandardInfo(sWorkFile, sColNo, true, ref wNum))
                    {
                        // 値がNaNのとき
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                        {
                            retNoFileList.Add(sImgFileList[fileCnt]);
                        }
                        else
                        {
                            // The offset is subtracted per value before summing. For example,
                            // values 10 and 14 with dSubtract 2 give (8 + 12) / 2 = 10.
                            dSum += (wNum - dSubtract);
                            iTargetCnt++;
                        }
                    }
                    else if (getStandardInfo(sWorkFile, sColNo, false, ref wNum))
                    {
                        // 値がNaNのとき
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                        {
                            retNoFileList.Add(sImgFileList[fileCnt]);
                        }
                        else
                        {
                            dSum += (wNum - dSubtract);
                            iTargetCnt++;
                        }
                    }
                    else
                    {
                        // Files whose name or column is not found are listed but do not stop the
                        // loop.
                        retNoFileList.Add(sImgFileList[fileCnt]);
                    }
                }

                // With no usable file, retAve stays NaN and the method returns true.
                if (iTargetCnt > 0)
                {
                    retAve = (dSum / (double)iTargetCnt);
                }
                bRtn = true;
            }
            catch (Exception ex)
            {
                m_sErrMsg = ex.Message;

                bRtn = false;
                retAve = double.NaN;
            }

            return bRtn;
        }

        /// <summary>
        /// スタンダードファイルの指定カラムの平均値取得
        /// </summary>
        /// <param name="sImgFileList">対象イメージファイルリスト</param>
        /// <param name="sColNo">対象カラム№</param>
        /// <param name="retAve">avarage</param>
        /// <param name="retErr">err message</param>
        /// <param name="retNoFileList">取得できなかったファイルリスト</param>
        /// <returns></returns>
        public bool getAverageCellValue(string[] sImgFileList, string sColNo, ref double retAve, ref string retErr, ref List<string> retNoFileList)
        {
            // Same flow as getAverageCellValueSubtract, but raw values are averaged without an
            // offset.
            bool bRtn = false;

            retAve = double.NaN;
            retErr = "";
            
            retNoFileList.Clear();

            double dSum = 0.0d;
            int iTargetCnt = 0;

            try
            {
                for (int fileCnt = 0; fileCnt < sImgFileList.Length; fileCnt++)
                {
                    // 判定する拡張子付きファイル名
                    double wNum = double.NaN;
                    
                    // ファイル名のみにする
                    string sWorkFile = clsImgAggrPrj.clsCommonUtil.getFileName(sImgFileList[fileCnt]);

                    // 判定フォルダなどの判定に拡張子は使用しない
                    if (getStandardInfo(sWorkFile, sColNo, true, ref wNum))
                    {
                        // 値がNaNのとき
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                        {
                            retNoFileList.Add(sImgFileList[fileCnt]);
                        }
                        else
                        {
                            // For example, values 10 and 14 average to 12.
                            dSum += wNum;
                            iTargetCnt++;
                        }
                    }
                    else if (getStandardInfo(sWorkFile, sColNo, false, ref wNum))
                    {
                        // 値がNaNのとき
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(wNum))
                        {
                            retNoFileList.Add(sImgFileList[fileCnt]);
                        }
                        else
                        {
                            dSum += wNum;
                            iTargetCnt++;
                        }
                    }
                    else
                    {
                        retNoFileList.Add(sImgFileList[fileCnt]);
                    }
                }

                // An empty or fully unresolved list leaves retAve as NaN while the method returns
                // true.
                if (iTargetCnt > 0)
                {
                    retAve = (dSum / (double)iTargetCnt);
                }
                bRtn = true;
            }
            catch (Exception ex)
            {
                m_sErrMsg = ex.Message;

                bRtn = false;
                retAve = double.NaN;
            }

            return bRtn;
        }

    }

    /// <summary>
    /// standard ファイルの定義
    /// </summary>
    public struct stStandardFactor
    {
        /// <summary>
        /// Copied from the facility's counter-file definition. getStandardInfo matches its column
        /// argument against this field.
        /// </summary>
        public string sId;
        public string sName;
        /// <summary>
        /// Always stored as an absolute value by loadStandardInfo.
        /// </summary>
        public double dFactor;
    }

    /// <summary>
    /// clsStandardは、基本的には複数含んでいるのでarrayに入れているが？
    /// </summary>
    public class clsStandard
    {
        /// <summary>
        /// One slot per CounterFile definition, in the facility's order. The array is sized before
        /// parsing, so every accepted row has the full length.
        /// </summary>
        public stStandardFactor[] stFactor;
        /// <summary>
        /// The image name exactly as read from the ImgCol field. Lookups compare against it with or
        /// without the extension.
        /// </summary>
        public string sImgName = "";
    }

    /// <summary>
    /// Pairs a file category with a set of file paths and a counter file path.
    /// </summary>
    public struct stTargetFile
    {
        public emFileCategory emTarget;
        public string[] arrFiles;
        public string sCounterFile;
    }

    public enum emAveCategoryColumn
    {
        /// <summary>
        /// The enum values are explicit, from 0 through 4.
        /// </summary>
        Category = 0,
        Button = 1,
        FileNum = 2,
        CounterFile = 3,
        Average = 4,
    }

}
