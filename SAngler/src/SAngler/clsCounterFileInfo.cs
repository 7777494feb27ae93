/*
 * Reads a delimited counter file into rows, each an image name with correction factors from the
 * columns the facility configuration lists, then answers lookups by image name and factor Id.
 * LoadFile must run first, since it empties and refills the row list that IsCounterInfo,
 * GetCounterItemInfo, GetCounterInfoPlus and GetAverageValue search. Names come as a plain file
 * name or as an hdf key of three tab-separated parts whose first part is a path. Lookups try the
 * name with its extension first and then an extension-less form, and GetAverageValue collects
 * unresolved names in a no-file list kept until ClearNoFileList.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAngler
{
    /// <summary>
    /// Holds one loaded counter file; ErrMsg and ErrStackTrace describe the last failure and are
    /// reset only when LoadFile starts.
    /// </summary>
    public class clsCounterFileInfo : ICloneable
    {
        #region public プロパティ
        /// <summary>
        /// [No.]値取得・設定
        /// </summary>
        public string No { get; set; }
        /// <summary>
        /// [Image file name]値取得・設定
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// [ImageDataInfo]値取得・設定
        /// </summary>
        public clsCounterItemInfo[] Items
        {
            // Returns a new array on each call, but the row objects are shared, so editing a
            // returned row changes the stored row.
            get { return m_arrItem.ToArray(); }
            set
            {
                // A null assignment empties the current list instead of storing null; any other
                // array is copied into a fresh list.
                if (value == null)
                {
                    m_arrItem.Clear();
                }
                else
                {
                    this.m_arrItem = new List<clsCounterItemInfo>(value);
                }
            }
        }

        /// <summary>
        /// Holds the entries passed to GetAverageValue that had no match, each once, and is
        /// returned as a copy.
        /// </summary>
        public string[] NoFileList { get { return m_arrNoFileList.ToArray(); } }
        #endregion public プロパティ

        #region private フィールド
        /// <summary>
        /// Rows in file order; filled only by LoadFile and emptied again when a load starts past
        /// its first checks or throws.
        /// </summary>
        private List<clsCounterItemInfo> m_arrItem;
        private clsConfigProcess m_cConfPrc;
        private List<string> m_arrNoFileList;
        #endregion private フィールド
        #region public プロパティー
        /// <summary>
        /// 【プロパティ】エラーメッセージ取得
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrStackTrace { get; private set; } = "";
        #endregion public プロパティー

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsCounterFileInfo()
        {
            m_arrItem = new List<clsCounterItemInfo>();
            m_cConfPrc = new clsConfigProcess();
            m_arrNoFileList = new List<string>();

            //プロパティの初期化
            No = "";
            FileName = "";
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsCounterFileInfo()
        {
            if (m_arrItem != null)
            {
                m_arrItem.Clear();
            }
            m_arrItem = null;

            m_arrNoFileList.Clear();
            m_arrNoFileList = null;

            m_cConfPrc = null;
        }

        /// <summary>
        /// このインスタンスのコピーを作成
        /// </summary>
        /// <returns></returns>
        public clsCounterFileInfo Clone()
        {
            // The copy gets its own row list holding the same row objects, and its no-file list
            // starts empty from the constructor.
            return new clsCounterFileInfo()
            {
                No = No,
                FileName = FileName,
                m_sFacilityId = m_sFacilityId,
                m_arrItem = new List<clsCounterItemInfo>(this.m_arrItem),
            };
        }
        /// <summary>
        /// このインスタンスのコピーを作成
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// [Counter file]ファイルを読み込んで、カウンター情報を取得する。
        /// </summary>
        /// <param name="cFacility">選択されている施設情報</param>
        /// <param name="bIsHdfData">char(9)+tab+int+tab+int(8bit-hdf)</param>
        /// <returns>処理結果</returns>
        public bool LoadFile(clsFacility cFacility, bool bIsHdfData)
        {
            bool bRetValue = true;
            ErrMsg = "";
            ErrStackTrace = "";

            string sSplit = "";
            char cSplit = (char)0;
            // Computed before any check; for configured Col values 3, 5 and 4 this is 4, so a line
            // needs at least 5 fields to be read.
            int iMaxCol = this.GetCounterMaxCol(cFacility);

            // Returns before the list is cleared, so rows from an earlier load stay available when
            // the path is missing.
            if (!clsCommonUtil.chkFileExists(this.FileName))
            {
                ErrMsg = "This path does not exist.";
                return false;
            }

            //ファイルの区切り情報がない場合は処理終了
            if (!m_cConfPrc.getCountFileSplit(cFacility.Split, ref sSplit, ref cSplit))
            {
                return false;
            }

            if (this.m_arrItem == null)
            {
                this.m_arrItem = new List<clsCounterItemInfo>();
            }
            // From here on, a failing load leaves the row list empty.
            this.m_arrItem.Clear();

            if (FileName.Length == 0)
            {
                ErrMsg = "no counter file.";
                bRetValue = false;
                return bRetValue;
            }

            try
            {
                bool bIsParse = true;
                string[] arrLine = null;
                double dValue = 0;

                string[] sTmp = null;
                string sErr = "";
                // Up to five reads in total: the first attempt plus four retries, each after a
                // one-second pause, and the loop breaks on the fifth failure without sleeping
                // again.
                int iTryCountMax = 5;
                int iTryCount = 0;
                bool bFlag = false;
                bFlag = !(clsCommonUtil.getFileContents(this.FileName, ref sTmp, ref sErr));
                while (bFlag == true)

                {
                    iTryCount++;
                    if (iTryCount >= iTryCountMax)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(1000);
                    sTmp = null;
                    sErr = "";
                    bFlag = !(clsCommonUtil.getFileContents(this.FileName, ref sTmp, ref sErr));
                }

                // bFlag is false only when some read succeeded; after the loop gives up, sErr
                // holds the message from the last attempt.
                if (bFlag == false)
                {
                    foreach (string strSplit in sTmp)
                    {
                        arrLine = strSplit.Split(cSplit);
                        dValue = 0;
                        // Lines with fewer fields than the highest configured Col are skipped
                        // without an error. The factor lookup below reads index Col-1.
                        if (arrLine.Length > iMaxCol)
                        {
                            clsCounterItemInfo retInfo = new clsCounterItemInfo();
                            // One slot per configured counter column in configuration order, so
                            // Factors[i] belongs to CounterFile[i].
                            stCounterFactor[] arrFactor = new stCounterFactor[cFacility.CounterFile.Count];

                            // The number comes from the count of rows already accepted, so lines
                            // dropped for bad values leave no gap in the numbering.
                            retInfo.No = (this.m_arrItem.Count + 1).ToString().getDisitNumPadding("0", 4);

                            //イメージ項目名
                            string sImgFileName = "";
                            // ImgCol is 1-based, so ImgCol 1 reads the first field.
                            sImgFileName = arrLine[cFacility.ImgCol - 1];
                            // hdfの場合は、Ch+(2+Ch)
                            if (bIsHdfData)
                            {
                                // The hdf key joins the image field with the two fields after it
                                // by tabs; for example, fields "x.h5", "3" and "7" give
                                // "x.h5\t3\t7", the same three-part form that the lookup methods
                                // rebuild from their input.
                                sImgFileName += string.Format("\t{0}\t{1}", arrLine[cFacility.ImgCol], arrLine[cFacility.ImgCol + 1]);
                            }
                            retInfo.ImgName = sImgFileName;

                            bIsParse = true;

                            //補正因子値配列設定
                            for (int i = 0; i < cFacility.CounterFile.Count; i++)
                            {
                                // Only the absolute value is kept, so -1.5 is stored as 1.5; a
                                // field that fails to parse marks the whole line for rejection,
                                // but the remaining columns are still visited.
                                if (double.TryParse(arrLine[cFacility.CounterFile[i].Col - 1], out dValue))
                                {
                                    arrFactor[i] = new stCounterFactor(cFacility.CounterFile[i].Id, cFacility.CounterFile[i].Name, Math.Abs(dValue));
                                }
                                else
                                {
                                    bIsParse = false;
                                }
                            }
                            // A line with any non-numeric factor is dropped without an error and
                            // without using up a row number.
                            if (bIsParse)
                            {
                                retInfo.Factors = arrFactor;
                                this.m_arrItem.Add(retInfo);
                            }
                        }
                    }
                }
                else
                {
                    //エラー情報セット
                    ErrMsg = sErr;
                    bRetValue = false;
                }
                // The facility Id is recorded after both a successful and a failed read, since
                // this line follows the if/else inside the try.
                this.m_sFacilityId = cFacility.Id;
            }
            catch (Exception err)
            {
                // After an exception the list is emptied, so the lookup methods find no rows
                // until LoadFile runs again.
                this.m_arrItem.Clear();
                ErrMsg = err.Message;
                ErrStackTrace = err.StackTrace;
                bRetValue = false;
            }

            return bRetValue;
        }

        /// <summary>
        /// カウンターファイルの列数のMaxの値
        /// </summary>
        /// <param name="cFacility">施設情報</param>
        /// <returns></returns>
        private int GetCounterMaxCol(clsFacility cFacility)
        {
            // Returns the highest 1-based Col minus one, which is the index of the last needed
            // field; with no counter columns this is -1, so every line passes the length check,
            // and with a null facility it is 0.
            int max = 0;
            if (cFacility != null)
            {
                for (int i = 0; i < cFacility.CounterFile.Count; i++)
                {
                    if (max < cFacility.CounterFile[i].Col)
                    {
                        max = cFacility.CounterFile[i].Col;
                    }
                }
                max--;
            }
            return max;
        }

        /// <summary>
        /// 対象ファイルが、カウンター情報にあるかどうか
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public bool IsCounterInfo(string sFilePath, bool bIsHdfData = false)
        {
            bool bRetValue = false;

            string sFileName = "";
            string sNoExtFile = "";

            // In hdf mode sFilePath must contain at least two tabs, or indexing sSplit[2] throws;
            // only the first part is reduced to a file name, and the channel parts are kept as
            // given.
            if (bIsHdfData)
            {
                string[] sSplit = sFilePath.Split('\t');
                string sFile = clsCommonUtil.getFileName(sSplit[0]);
                sFileName = string.Format("{0}\t{1}\t{2}", sFile, sSplit[1], sSplit[2]);
                sNoExtFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileNameWithoutExtension(sFile), sSplit[1], sSplit[2]);
            }
            else
            {
                sFileName = clsCommonUtil.getFileName(sFilePath);
                sNoExtFile = clsCommonUtil.getFileNameWithoutExtension(sFileName);
            }

            //ファイル名に拡張子を含む検索
            bool bNoExtension = false;

            // The first pass compares the stored ImgName with the name including its extension,
            // and only whether any row matches counts.
            var Items =
                from item in this.m_arrItem
                select new { Item = item } into ano
                where ano.Item.ImgName == sFileName
                select ano.Item.ImgName;
            List<string> lstItems = Items.ToList();
            if (lstItems.Count == 0)
            {
                bNoExtension = true;
            }
            else
            {
                bRetValue = true;
            }

            // The second pass compares the stored ImgName unchanged with the extension-less key,
            // so it matches rows whose image name was written without an extension in the counter
            // file.
            if (bNoExtension)
            {
                //拡張子なしの検索
                var ItemsNoExtension =
                    from item in this.m_arrItem
                    select new { Item = item } into ano
                    where ano.Item.ImgName == sNoExtFile
                    select ano.Item.ImgName;

                List<string> lstNoExtItems = ItemsNoExtension.ToList();
                if (lstNoExtItems.Count == 0)
                {
                    bRetValue = false;
                }
                else
                {
                    bRetValue = true;
                }
            }

            return bRetValue;
        }

        /// <summary>
        /// ファイル名に該当するカウンター情報を取得
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <returns>カウンター情報</returns>
        public clsCounterItemInfo GetCounterItemInfo(string sFileName, bool bIsHdfData)
        {
            // Returns a clone of the first matching row, or null if none matches, so callers
            // cannot change the loaded rows through the result.
            clsCounterItemInfo retValue = null;
            string sFile = sFileName;
            string sNoExtFile = "";
            if (bIsHdfData)
            {
                string[] sSplit = sFile.Split('\t');
                sFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileName(sSplit[0]), sSplit[1], sSplit[2]);
                sNoExtFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(sSplit[0])), sSplit[1], sSplit[2]);
            }
            else
            {
                sFile = clsCommonUtil.getFileName(sFileName);
                sNoExtFile = clsCommonUtil.getFileNameWithoutExtension(sFile);
            }

            for (int i = 0; i < this.m_arrItem.Count; i++)
            {
                string sKey = m_arrItem[i].ImgName;
                string sFind = sFile;

                // Plain names pass through getFileNameWithoutExtension on both sides before
                // comparing, while hdf keys compare the full stored ImgName exactly with sFile.
                if (!bIsHdfData)
                {
                    sKey = clsCommonUtil.getFileNameWithoutExtension(m_arrItem[i].ImgName);
                    sFind = sNoExtFile;
                }

                if (sKey.Equals(sFind))
                {
                    retValue = m_arrItem[i].Clone();
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// [Image file name]と[カラム番号]を指定して、[補正値]を取得し、[補正値]がNaNの場合はfalseを返却する
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <param name="sColNo">読み込む列数</param>
        /// <param name="retValue">値</param>
        /// <returns>処理結果 成功:true 失敗:false</returns>
        public bool GetCounterInfoPlus(string sFileName, string sColNo, ref double retValue)
        {
            // Returns true only when a row matches and its factor for sColNo passes
            // checkDoubleValueEnable; retValue stays NaN when no row or factor matches, and ErrMsg
            // names the failure.
            bool bRetValue = false;

            retValue = double.NaN;
            string sFile = sFileName;
            string sNoExtFile = "";

            //sFileNameの拡張子を除くファイル名を取得
            string[] sSplit = sFile.Split('\t');
            bool bIsHdfData = false;

            try
            {
                // The input form is chosen by tab count: two or more tabs mean an hdf key and no
                // tab a plain name; with exactly one tab neither branch runs, sFile stays the raw
                // input and sNoExtFile stays empty, so only the first lookup is tried.
                if (sSplit.Length > 2)
                {
                    sFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileName(sSplit[0]), sSplit[1], sSplit[2]);
                    sNoExtFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(sSplit[0])), sSplit[1], sSplit[2]);

                    bIsHdfData = true;
                }
                else if (sSplit.Length < 2)
                {
                    sFile = clsCommonUtil.getFileName(sFileName);
                    sNoExtFile = clsCommonUtil.getFileNameWithoutExtension(sFile);

                    bIsHdfData = false;
                }

                //拡張子付きの情報を検索
                if (GetCounterInfo(sFile, sColNo, bIsHdfData, true, ref retValue) == true)
                {
                    if (!(clsCommonUtil.checkDoubleValueEnable(retValue)))
                    {
                        ErrMsg = "value is NaN.";
                    }
                    else
                    {
                        bRetValue = true;
                    }
                }
                else
                {
                    // An empty extension-less key leaves no fallback, so the result is reported as
                    // not found.
                    if (sNoExtFile.Length > 0)
                    {
                        //拡張子付きが見つからないので、拡張子なしで検索
                        if (GetCounterInfo(sNoExtFile, sColNo, bIsHdfData, false, ref retValue) == true)
                        {
                            if (!(clsCommonUtil.checkDoubleValueEnable(retValue)))
                            {
                                ErrMsg = "value is NaN.";
                            }
                            else
                            {
                                bRetValue = true;
                            }

                        }
                        else
                        {
                            ErrMsg = "the file not found.";
                        }
                    }
                    else
                    {
                        ErrMsg = "the file not found.";
                    }
                }
            }
            catch (Exception e)
            {
                bRetValue = false;
                ErrMsg = e.Message;
            }

            return bRetValue;
        }
        /// <summary>
        /// [Image file name]と[カラム番号]を指定して、[補正値]を取得
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <param name="sColNo">読み込む列数</param>
        /// <param name="retValue">値</param>
        /// <returns>処理結果 成功:true 失敗:false</returns>
        private bool GetCounterInfo(string sFileName, string columnNo, bool bIsHdfData, bool bExtension, ref double retValue)
        {
            // Only the first row whose key matches is examined: if it has no factor whose Id
            // equals columnNo, the loop breaks and false is returned even if a later row carries
            // the same name.
            bool bRetValue = false;

            retValue = double.NaN;
            for (int i = 0; i < this.m_arrItem.Count; i++)
            {
                string sKey = "";
                string sFind = "";
                sKey = m_arrItem[i].ImgName;
                sFind = sFileName;
                if (bIsHdfData == false)
                {
                    sKey = clsCommonUtil.getFileNameWithoutExtension(m_arrItem[i].ImgName);
                    sFind = sFileName;
                }
                // bExtension overrides the hdf choice above, so a search that includes the
                // extension compares the raw ImgName in both modes.
                if (bExtension == true)
                {
                    sKey = m_arrItem[i].ImgName;
                    sFind = sFileName;
                }
                if (sKey.Equals(sFind))
                {
                    for (int j = 0; j < m_arrItem[i].Factors.Length; j++)
                    {
                        // Ids are compared by exact string equality, so "3" and "03" do not match.
                        if (columnNo.Equals(m_arrItem[i].Factors[j].Id))
                        {
                            retValue = m_arrItem[i].Factors[j].Factor;
                            bRetValue = true;
                            return bRetValue;
                        }
                    }
                    break;
                }
            }

            return bRetValue;
        }

        /// <summary>
        /// 該当ファイルが存在しない場合に、No fileの導出リストをクリア
        /// </summary>
        public void ClearNoFileList()
        {
            // Clears the list between batches, since GetAverageValue only ever appends to it.
            this.m_arrNoFileList.Clear();
        }

        /// <summary>
        /// Averages the factor sColNo over each image in sImgFileList that resolves to a row; for
        /// example, values 2.0 and 4.0 plus one unmatched name give 3.0 and add that name to the
        /// no-file list, and the method returns false with NaN when nothing resolves.
        /// </summary>
        public bool GetAverageValue(string[] sImgFileList, string sColNo, ref double retAve)
        {
            bool bRetValue = false;

            retAve = double.NaN;
            double dSum = 0;
            int iCnt = 0;

            try
            {
                // sImgFileListを走査する
                for (int i = 0; i < sImgFileList.Length; i++)
                {
                    double dValue = double.NaN;
                    string sFile = "";
                    string[] sSplits = sImgFileList[i].Split('\t');
                    // Normalises each entry as GetCounterInfoPlus does; an entry with exactly one
                    // tab leaves sFile as an empty string here.
                    if (sSplits.Length > 2)
                    {
                        sFile = string.Format("{0}\t{1}\t{2}", clsCommonUtil.getFileName(sSplits[0]), sSplits[1], sSplits[2]);
                    }
                    else if (sSplits.Length < 2)
                    {
                        sFile = clsCommonUtil.getFileName(sImgFileList[i]);
                    }

                    // カウンター情報を取得 Image file名に対応するカウンター情報を取得
                    if (GetCounterInfoPlus(sFile, sColNo, ref dValue))
                    {
                        // カウンターが見つかった場合
                        dSum += dValue;
                        iCnt++;
                    }
                    else
                    {
                        // カウンターが見つからない場合
                        AddNoFileList(sImgFileList[i]);
                    }
                }

                // 平均値
                if (iCnt > 0)
                {
                    // Each resolved image counts once, and iCnt above zero also guards the
                    // division.
                    retAve = dSum / iCnt;
                }

                if (iCnt > 0)
                {
                    bRetValue = true;
                }
                else
                {
                    bRetValue = false;
                }
            }
            catch (Exception err)
            {
                ErrMsg = err.Message;
                ErrStackTrace = err.StackTrace;
                bRetValue = false;

                retAve = double.NaN;
            }

            return bRetValue;
        }

        private void AddNoFileList(string sFile)
        {
            if (m_arrNoFileList == null)
            {
                m_arrNoFileList = new List<string>();
            }

            // Duplicates are found by exact string comparison, so an image missing in two batches
            // is listed once until ClearNoFileList runs.
            if (Array.IndexOf<string>(m_arrNoFileList.ToArray(), sFile) < 0)
            {
                m_arrNoFileList.Add(sFile);
            }
        }

        private string m_sFacilityId = "";
    }

    /// <summary>
    /// One counter-file row: its image key and the factors read from the configured columns, in
    /// configuration order.
    /// </summary>
    public class clsCounterItemInfo : ICloneable
    {
        #region public プロパティ
        /// <summary>
        /// [No.]値取得・設定
        /// </summary>
        public string No { get; set; }
        /// <summary>
        /// [Image file name]値取得・設定
        /// </summary>
        public string ImgName { get; set; }
        /// <summary>
        /// 【プロパティ】補正値配列
        /// </summary>
        public stCounterFactor[] Factors
        {
            // Returns a new array, and because stCounterFactor is a struct, editing an element of
            // that array does not change the stored factors.
            get { return m_arrFactor.ToArray(); }
            set
            {
                // A null assignment empties the list instead of storing null, so Count and the
                // getter keep working.
                if (value == null)
                {
                    m_arrFactor.Clear();
                }
                else
                {
                    m_arrFactor = new List<stCounterFactor>(value);
                }
            }
        }
        /// <summary>
        /// 【プロパティ】補正因子数取得
        /// </summary>
        public int Count { get { return m_arrFactor.Count; } }
        #endregion public プロパティ
        #region private フィールド
        private List<stCounterFactor> m_arrFactor = new List<stCounterFactor>();
        #endregion private フィールド

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsCounterItemInfo()
        {
            m_arrFactor.Clear();
            m_arrFactor = null;
        }

        /// <summary>
        /// このインスタンスのコピーを作成
        /// </summary>
        /// <returns></returns>
        public clsCounterItemInfo Clone()
        {
            // The copied list holds struct values, so the clone's factors are independent of this
            // row's.
            return new clsCounterItemInfo() { No = No, ImgName = ImgName, m_arrFactor = new List<stCounterFactor>(this.m_arrFactor) };
        }
        /// <summary>
        /// このインスタンスのコピーを作成
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    /// <summary>
    /// カウンター因子
    /// </summary>
    public struct stCounterFactor
    {
        /// <summary>
        /// Taken from the counter column configuration and compared by string equality with the
        /// sColNo given to GetCounterInfoPlus and GetAverageValue.
        /// </summary>
        public string Id;
        public string Name;
        /// <summary>
        /// LoadFile stores the absolute value of the parsed field here.
        /// </summary>
        public double Factor;

        public stCounterFactor(string sId, string sName, double dFactor)
        {
            this.Id = sId;
            this.Name = sName;
            this.Factor = dFactor;
        }
    }
}
