/*
 * Validates what the user has entered for image accumulation and stores the result before
 * averaging or subtracting runs. Grid rows 0 to 4 of dgvCategory stand for Dark, Air, Cell,
 * Background and Sample. Sample data is kept in the control's own m_cCategorySample, while the
 * other categories are read from and written to CategoryData. Each Check method first clears its
 * ref error string, then appends one "- ..." line per problem and returns false if any was found,
 * so a caller can join several checks into one message. SetAverageInfo copies the chosen counter
 * files, facility and columns into m_stCategoryAverage, and the background worker handlers hand
 * the heavy work to funcAverage and funcSubtract.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 画像アキュムレート処理用UserControl
    /// </summary>
    public partial class uclSub2Control : UserControl
    {
        /// <summary>
        /// COUTNERファイルのプルダウンにデータを設定する。
        /// </summary>
        private void SetControlToCounterFileData()
        {
            // Paired with EndUpdate at the end of the method; no return sits between them, so the
            // grid is always released after the rows are rewritten.
            clsGuiUtil.BeginUpdate(dgvCategory);

            // Runs before the loop writes a number into column 3 of each row.
            dgvCategory_CounterFileSet();

            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                String sNo = "";
                // Row i is turned into a category and its data object; the Sample row resolves to
                // m_cCategorySample rather than CategoryData.
                clsCategoryDataInfo cCategory = GetCategoryDataToDgvRow(i);

                // A category with no counter file keeps sNo empty, so its pulldown cell is written
                // as an empty string.
                if ((cCategory.CounterFile != null) && (cCategory.CounterFile.Length > 0))
                {
                    //COUNTERファイルから対象データを取得
                    clsCounterFileInfo cCounter = CategoryData.GetCounterFileInfo(cCategory.CounterFile, emCounterFileSearch.File);
                    // The counter file is looked up by file name; a null result also leaves sNo
                    // empty.
                    if (cCounter != null)
                    {
                        sNo = String.Format("{0:00}", cCounter.No);

                        //使用者指定の無いCOUNTERファイルで初期情報でCOUNTERファイルが設定されているかを確認し、
                        //プルダウンの有効/無効情報を更新する。
                        if (CheckCounterFileNo(sNo) && cCategory.FileLoad)
                        {
                            // The row is locked only when the number lies in 1..CounterFiles.Count
                            // and the category was filled from a dat file (FileLoad is true).
                            // Nothing here sets a flag back to true, so rows failing the test keep
                            // their earlier state.
                            m_arrDgvRowEnable[i] = false;
                        }
                    }
                }

                //プルダウンに設定する値
                dgvCategory.Rows[i].Cells[3].Value = sNo;
            }
            // The counter file count label is refreshed from the same CounterFiles list that
            // CheckCounterFileNo uses.
            lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count, false);

            clsGuiUtil.EndUpdate(dgvCategory);
            //ToolTIpに表示するCounterファイル情報更新
            SetCounterFileInTtp();
        }

        /// <summary>
        /// カテゴリ文字列に対応する情報オブジェクトを取得する
        /// </summary>
        /// <param name="emCat"></param>
        /// <returns></returns>
        private clsCategoryDataInfo GetCategoryDataInfo(emFileCategory emCat)
        {
            clsCategoryDataInfo cCat = null;

            // Sample is never looked up in CategoryData; every other category, None included, is
            // passed on to CategoryData.GetCategoryDataInfo.
            if (emCat.Equals(emFileCategory.Sample))
            {
                cCat = m_cCategorySample;
            }
            else
            {
                cCat = CategoryData.GetCategoryDataInfo(emCat);
            }

            return cCat;
        }

        /// <summary>
        /// 行から対象の情報列挙を取得する
        /// </summary>
        private emFileCategory GetFileCategoryToDgvRow(int iIndex)
        {
            // Any index outside 0..4, such as -1 or 5, leaves None, which callers then pass on
            // unchanged.
            emFileCategory emCat = emFileCategory.None;
            switch (iIndex)
            {
                case 0: emCat = emFileCategory.Dark; break;
                case 1: emCat = emFileCategory.Air; break;
                case 2: emCat = emFileCategory.Cell; break;
                case 3: emCat = emFileCategory.Background; break;
                case 4: emCat = emFileCategory.Sample; break;
            }


            return emCat;
        }

        /// <summary>
        /// Category列挙から表示対象のインデックスを取得する。
        /// </summary>
        /// <param name="emCat">検索列挙</param>
        /// <returns>行番号</returns>
        private int GetIndexToDgvRow(emFileCategory emCat)
        {
            // Inverse of GetFileCategoryToDgvRow: for example Background gives 3 and 3 gives back
            // Background; None or any unlisted value gives -1.
            int iIndex = -1;
            switch (emCat)
            {
                case emFileCategory.Dark: iIndex = 0; break;
                case emFileCategory.Air: iIndex = 1; break;
                case emFileCategory.Cell: iIndex = 2; break;
                case emFileCategory.Background: iIndex = 3; break;
                case emFileCategory.Sample: iIndex = 4; break;
            }
            return iIndex;
        }

        /// <summary>
        /// 対象ラインのデータを取得する
        /// </summary>
        private clsCategoryDataInfo GetCategoryDataToDgvRow(int iIndex)
        {

            emFileCategory emCat = emFileCategory.None;

            // Combines the row-to-category mapping with the Sample-aware lookup, so row 4 always
            // yields m_cCategorySample.
            emCat = GetFileCategoryToDgvRow(iIndex);

            return GetCategoryDataInfo(emCat);
        }

        /// <summary>
        /// bwAverage_DoWork
        /// 重い処理はこちらで
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAverage_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // DoWork runs on the worker's thread, not the UI thread. sender and e are passed
            // through unchanged, so funcAverage reports its result and cancellation through the
            // same event arguments.
            funcAverage(sender, e);
        }

        /// <summary>
        /// bwSubtraction_DoWork
        /// 重い処理はこちらで
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwSubtraction_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // Same arrangement as bwAverage_DoWork, handing the subtraction work to funcSubtract
            // on the worker thread.
            funcSubtract(sender, e);
        }

        /// <summary>
        /// 処理の前チェック(ファイル名が0も含め、使用できるCounterファイル数の範囲以内かをチェック)
        /// </summary>
        /// <param name="sNo">Counter No</param>
        /// <returns></returns>
        private bool CheckCounterFileNo(string sNo)
        {
            bool bChk = false;

            int iNo = 0;

            // A text that does not parse as an integer, including an empty string, returns false.
            if (int.TryParse(sNo, out iNo))
            {
                // The number is 1-based. With 3 counter files, "03" gives 3 and passes, while "00"
                // and "04" both fail.
                if ((iNo > 0) && (CounterFiles.Count >= iNo))
                {
                    bChk = true;
                }
            }

            return bChk;
        }

        /// <summary>
        /// カテゴリファイルエントリー時の事前チェック
        /// </summary>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns>チェック結果</returns>
        private bool CheckAddCategoryFile(ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            // The detector settings come from SetDetectorInfo; an empty image extension means none
            // were supplied yet.
            if (m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                bChk = false;
                retErr += "- Please entry the detector setting.\r\n";
            }

            return bChk;
        }

        /// <summary>
        /// カウンターファイルの情報エントリーの確認
        /// </summary>
        /// <param name="bCell">Cell処理が有るか</param>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns>チェック結果</returns>
        private bool CheckCounterFile(bool bCell, ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            clsCategoryDataInfo clsCat = null;

            // Category labels are gathered per error kind so that each kind becomes one message
            // line listing all affected categories.
            List<String> lstErrEmpty = new List<string>();
            List<String> lstErrNoExists = new List<string>();
            List<String> lstErrCheck = new List<string>();
            List<Int32> lstErrCode = new List<int>();

            String sVal = "";
            int iNo = -1;
            String sCat = "";

            int iErrNo = 0;
            String sErr = "";

            //処理確認
            int iSttIdx = 0; //0 = Dark
            // Every grid row is visited, which covers indexes 0..4 when the grid holds the five
            // category rows.
            int iEndIdx = dgvCategory.Rows.Count; //5 = Sample

            for (int i = iSttIdx; i < iEndIdx; i++)
            {
                iErrNo = 0;

                clsCat = GetCategoryDataToDgvRow(i);

                // Cell is checked only when the caller says a Cell file is in use; otherwise its
                // row is skipped.
                if (clsCat.Category.Equals(emFileCategory.Cell))
                {
                    if (!bCell)
                    {
                        continue;
                    }
                }

                bool bContinue = true;

                // Rows whose channel averages are already loaded (ChAve with at least one channel)
                // set bContinue and are skipped below. Only rows without loaded averages go
                // through the counter-number checks.
                if ((clsCat.ChAve == null) || (clsCat.ChAve.ChCount == 0))
                {
                    bContinue = false;
                }

                if (bContinue)
                {
                    continue;
                }

                // Sample gets the fixed label "Samp"; other categories take their label from
                // CategoryData.GetCategoryStr.
                if (clsCat.Category.Equals(emFileCategory.Sample))
                {
                    sCat = "Samp";
                }
                else
                {
                    sCat = CategoryData.GetCategoryStr(clsCat.Category, false, true);
                }

                // A null cell, an empty text, a non-number or an out-of-range number all give code
                // 1, reported as "Please entry the counter file".
                if (dgvCategory.Rows[i].Cells[3].Value == null)
                {
                    iErrNo = 1;
                }
                else
                {
                    sVal = dgvCategory.Rows[i].Cells[3].Value.ToString();

                    if (sVal.Length == 0)
                    {
                        iErrNo = 1;
                    }
                    else
                    {
                        if (!int.TryParse(sVal, out iNo))
                        {
                            iErrNo = 1;
                        }
                        else
                        {
                            // The pulldown holds a 1-based number and CounterFiles is 0-based. For
                            // example, "2" selects CounterFiles[1], and with 3 files "4" becomes
                            // 3, which is out of range.
                            iNo--;
                            if ((iNo < 0) || (iNo >= CounterFiles.Count))
                            {
                                iErrNo = 1;
                            }
                            else
                            {
                                // Code 2 marks a selected counter file that is not on disk.
                                if (!clsCommonUtil.chkFileExists(CounterFiles[iNo]))
                                {
                                    iErrNo = 2;
                                }
                                else
                                {
                                    if (clsCat.Category.Equals(emFileCategory.Sample))
                                    {
                                        clsCat = m_cCategorySample;
                                    }

                                    if (clsCat != null)
                                    {
                                        // The content check is delegated to CategoryData. Only
                                        // code 3 is reported below; 0 and any other code add no
                                        // message.
                                        iErrNo = CategoryData.CheckCounterFile(clsCat, sVal, FORM_MAIN.IsHdfData);
                                    }
                                }
                            }
                        }
                    }
                }

                // Every checked row adds its code here; the messages are built only from the three
                // label lists.
                lstErrCode.Add(iErrNo);
                switch (iErrNo)
                {
                    case 1: lstErrEmpty.Add(sCat); break;
                    case 2: lstErrNoExists.Add(sCat); break;
                    case 3: lstErrCheck.Add(sCat); break;
                    default: break;
                }

            }

            sErr = "";
            // The labels are joined into one line, for example "- Please entry the counter
            // file.[Air, Samp]".
            if (lstErrEmpty.Count > 0)
            {
                sErr = "- Please entry the counter file.[";
                for (int i = 0; i < lstErrEmpty.Count; i++)
                {
                    if (i > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += lstErrEmpty[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bChk = false;
            }

            sErr = "";
            // Same joining as above, for counter files that are missing on disk.
            if (lstErrNoExists.Count > 0)
            {
                sErr = "- The counter file does not exist.[";
                for (int i = 0; i < lstErrNoExists.Count; i++)
                {
                    if (i > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += lstErrNoExists[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bChk = false;
            }

            sErr = "";
            // Same joining as above, for counter files that CategoryData rejected.
            if (lstErrCheck.Count > 0)
            {
                sErr = "- The counter file is invalid.[";
                for (int i = 0; i < lstErrCheck.Count; i++)
                {
                    if (i > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += lstErrCheck[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bChk = false;
            }


            return bChk;
        }

        /// <summary>
        /// ファイル登録完了チェック
        /// </summary>
        /// <param name="bCell">Cell処理を行うか</param>
        /// <param name="retErr">戻り値エラー情報</param>
        /// <returns>True:入力完了 / False:入力未完了</returns>
        private bool CheckCategoryImageFileEntry(bool bCell, ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            //処理確認
            int iSttIdx = 0; //0 = Dark
            // A fixed five rows are checked here, not the grid's row count.
            int iEndIdx = 5; //4 = Sample

            bool bErr = false;
            String sErr = "";
            String sCat = "";
            for (int i = iSttIdx; i < iEndIdx; i++)
            {
                emFileCategory emCat = GetFileCategoryToDgvRow(i);
                if (emCat.Equals(emFileCategory.Cell))
                {
                    if (!bCell)
                    {
                        continue;
                    }
                }

                clsCategoryDataInfo clsCat = GetCategoryDataInfo(emCat);

                // The label comes from the category object itself, unlike CheckCounterFile, which
                // uses "Samp" for Sample.
                sCat = clsCat.GetCategoryStr(false, true);

                //指定のカウンターファイル用のファイルがエントリーされているか。
                if (clsCat.FileCount == 0)
                {
                    // Each category without image files is appended to a comma-separated list, so
                    // all of them appear in one message line.
                    bErr = true;
                    if (sErr.Length > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += sCat;
                }
            }

            if (bErr)
            {
                retErr += "- Please entry the image file.[" + sErr + "]\r\n";
                bChk = false;
            }


            return bChk;
        }

        /// <summary>
        /// Average用のデータチェック
        /// </summary>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns>チェック結果</returns>
        private bool CheckAverageEntry(ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            return bChk;
        }

        /// <summary>
        /// ccountファイルと各イメージファイルチェック
        /// </summary>
        /// <param name="sCounterFile">countファイル</param>
        /// <param name="arrFile">イメージファイル</param>
        /// <param name="retNoFile">一致データなしイメージファイル</param>
        /// <returns>チェック結果</returns>
        private bool CheckImageFileCounterData(String sCounterFile, String[] arrFile, ref String[] retNoFile)
        {
            // The result stays false, with an empty retNoFile, unless the facility check passes,
            // the facility is found and the counter file loads.
            bool bChk = false;
            List<String> lstNoCount = new List<string>();

            if (CategoryData.CheckFacility())
            {
                clsCounterFileInfo cCount = new clsCounterFileInfo();

                cCount.FileName = sCounterFile;

                clsFacility cFcl = null;
                // A facility must be selected in cmbFacility, because SelectedItem is read through
                // ToString.
                String sName = cmbFacility.SelectedItem.ToString();
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sName, emFacilitySearch.Name, ref cFcl))
                {
                    if (cCount.LoadFile(cFcl, FORM_MAIN.IsHdfData))
                    {
                        bChk = true;
                        // The result becomes true after the load and is reset to false by any
                        // image file that has no entry in the counter file. Every such file is
                        // collected, not only the first.
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            if (!cCount.IsCounterInfo(arrFile[i], FORM_MAIN.IsHdfData))
                            {
                                lstNoCount.Add(arrFile[i]);
                                bChk = false;
                            }
                        }
                    }
                }
            }

            // retNoFile is always assigned, so callers get an empty array rather than null when
            // nothing was collected.
            retNoFile = lstNoCount.ToArray();

            return bChk;
        }

        /// <summary>
        /// Category情報の確認（Subtraction）
        /// </summary>
        /// <param name="emCat">Category</param>
        /// <param name="sCounterNo">COUNTERのインデックス</param>
        /// <param name="retErr">戻り値エラー登録先</param>
        /// <returns>True:OK / False:NG</returns>
        private bool CheckCategoryInfo(emFileCategory emCat, String sCounterNo, ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            double dRetDec = 0;
            int iRet = 0;

            String sCat = CategoryData.GetCategoryStr(emCat, false, true);
            clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);

            DataGridView dgv = null;

            bool bLoadDat = false;

            // Categories with loaded channel averages skip the counter and image checks and go
            // straight to the multiplier checks.
            if ((cCat.ChAve != null) && (cCat.ChAve.ChCount > 0))
            {
                bLoadDat = true;
            }

            if (!bLoadDat)
            {
                // An empty counter number is accepted only for Cell; every other category reports
                // that the Counter No must be selected.
                if (sCounterNo.Length == 0)
                {
                    //Cellの処理が未ロードでも良い。(他の処理で値が入ってないのはエラー)
                    if (!cCat.Category.Equals(emFileCategory.Cell))
                    {
                        bChk = false;
                        retErr += String.Format("- Please select the Counter No.[{0}].\r\n", sCat);
                    }
                }
                else if (CheckCounterFileNo(sCounterNo))
                {
                    // The 1-based number was already checked against CounterFiles, so
                    // GetCounterFile gets a valid number here.
                    String sCounterFile = GetCounterFile(sCounterNo);

                    // A nonzero result may carry more than one error kind. Each kind is tested on
                    // its own, so both messages can be added.
                    iRet = clsCommonUtil.CheckFileDirEntry(sCounterFile, true);
                    if (iRet != 0)
                    {
                        bChk = false;
                        if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileEmpty))
                        {
                            retErr += String.Format("- Please entry the Counter file.[{0}].\r\n", sCat);
                        }
                        if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileErr))
                        {
                            retErr += String.Format("- The select Counter file is invalid.[{0}].\r\n", sCat);
                        }
                    }
                    else if (cCat.FileCount == 0)
                    {
                        //イメージファイルが登録されていない。
                        bChk = false;
                        retErr += String.Format("- Please entry the Image file.[{0}].\r\n", sCat);
                    }
                    else
                    {
                        //Countファイル情報との一致確認
                        bool bChkCount = true;
                        // Images are checked only after the counter file passes, and a counter
                        // file that CategoryData does not know counts as a mismatch.
                        clsCounterFileInfo cCounterFile = CategoryData.GetCounterFileInfo(sCounterFile, emCounterFileSearch.File);
                        if (cCounterFile == null)
                        {
                            bChkCount = false;
                        }
                        else
                        {
                            //一致確認は先頭データのみ行う
                            String sFile = cCat.Files[0];
                            if (!FORM_MAIN.IsHdfData)
                            {
                                sFile = clsCommonUtil.getFileName(sFile);
                            }

                            bChkCount = cCounterFile.IsCounterInfo(sFile, FORM_MAIN.IsHdfData);
                        }

                        if (!bChkCount)
                        {
                            bChk = false;
                            retErr += String.Format("- The select Counter file is invalid.[{0}].\r\n", sCat);
                        }
                    }
                }
                else
                {
                    // Reached when the number does not parse or lies outside
                    // 1..CounterFiles.Count.
                    bChk = false;
                    retErr += String.Format("The select Counter file is invalid.[{0}].\r\n", sCat);
                }
            }

            // Each category except Dark has its own file grid; Dark and None leave dgv null.
            switch (emCat)
            {
                case emFileCategory.Air: dgv = dgvAirFile; break;
                case emFileCategory.Cell: dgv = dgvCellFile; break;
                case emFileCategory.Background: dgv = dgvBackgroundFile; break;
                case emFileCategory.Sample: dgv = dgvSampleFile; break;
            }

            if (dgv != null)
            {
                // Multi is read from column 4 of the first row and must parse to a number other
                // than 0. For example "0.5" passes, while "0" and "abc" fail.
                if (dgv.Rows.Count > 0)
                {
                    if (!double.TryParse(dgv.Rows[0].Cells[4].Value.ToString(), out dRetDec))
                    {
                        bChk = false;
                        retErr += String.Format("- Input the  [{0} Multi] is invalid.\r\n", sCat);
                    }
                    else if (dRetDec == 0)
                    {
                        bChk = false;
                        retErr += String.Format("- Input the  [{0} Multi] is invalid.\r\n", sCat);
                    }

                    // Only Sample also needs a concentration, read from column 3 under the same
                    // rule.
                    if (emCat.Equals(emFileCategory.Sample))
                    {
                        if (!double.TryParse(dgv.Rows[0].Cells[3].Value.ToString(), out dRetDec))
                        {
                            bChk = false;
                            retErr += String.Format("- Input the  [{0} Conc] is invalid.\r\n", sCat);
                        }
                        else if (dRetDec == 0)
                        {
                            bChk = false;
                            retErr += String.Format("- Input the  [{0} Conc] is invalid.\r\n", sCat);
                        }
                    }


                }
                else if (emCat.Equals(emFileCategory.Background) ||
                         emCat.Equals(emFileCategory.Sample))
                {
                    // An empty grid is an error only for Background and Sample; Air and Cell may
                    // be left empty.
                    bChk = false;
                    retErr += String.Format("- Please entry the dat file.[{0}].\r\n", sCat);
                }
            }
            else
            {
                // A category without a grid is accepted only when it is Dark, so None gives the
                // identification error.
                if (!emCat.Equals(emFileCategory.Dark))
                {
                    bChk = false;
                    retErr += String.Format("- Category identification error.\r\n");
                }
            }

            return bChk;
        }

        /// <summary>
        /// Datファイル情報のエントリー
        /// </summary>
        /// <param name="emCat">カテゴリ識別</param>
        /// <param name="sDatFile">Datファイル名</param>
        /// <param name="retErr">戻り値エラーメッセージ</param>
        /// <returns>True:OK / False:NG</returns>
        private bool CheckDatFileEntry(emFileCategory emCat, String sDatFile, ref String retErr)
        {
            bool bChk = true;
            int iRet = 0;

            retErr = "";

            String sCat = CategoryData.GetCategoryStr(emCat, false, true);

            // The path must pass the entry check, then the extension check, and only then is the
            // dat file loaded; each stage runs only when the one before passed.
            iRet = clsCommonUtil.CheckFileDirEntry(sDatFile, true);
            if (iRet != 0)
            {
                if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileEmpty))
                {
                    bChk = false;
                    retErr += String.Format("- Please entry the [{0} file].\r\n", sCat);
                }
                if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileErr))
                {
                    bChk = false;
                    retErr += String.Format("- Input the [{0} file] is invalid.\r\n", sCat);
                }
            }
            else if(!clsCommonUtil.checkFileExtension(sDatFile, EXTENSION_DAT))
            {
                // The extension is compared with EXTENSION_DAT only after the path itself is
                // accepted.
                bChk = false;
                retErr += String.Format("- Input the [{0} file] extension is different.\r\n", sCat);
            }
            else
            {
                clsDatFile cFile = new clsDatFile();
                // Only a successfully loaded dat file changes any state; on failure the category
                // data stays untouched.
                if (cFile.LoadDatFile(sDatFile))
                {
                    clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                    if (cCat != null)
                    {
                        // The category is overwritten with the dat contents: its image list,
                        // FileLoad set to true, its counter file and its channel averages.
                        cCat.SetFile(cFile.ImageFiles);
                        cCat.FileLoad = true;
                        cCat.CounterFile = cFile.CounterFile;
                        // CounterNo is cleared and only the counter file name is kept;
                        // SetControlToCounterFileData later derives the pulldown number from that
                        // file name.
                        cCat.CounterNo = "";
                        cCat.SetChAveInfo(cFile.Ch);

                        //カテゴリがSample
                        if (emCat.Equals(emFileCategory.Sample))
                        {
                            //Sample情報格納
                            m_cCategorySample = cCat;
                        }
                        else
                        {
                            // The other categories are written back into CategoryData.
                            CategoryData.SetCategoryDataInfo(emCat, cCat, 0);
                        }

                    }
                    else
                    {
                        retErr += String.Format("- Failed to load the [{0} file].\r\n ", sCat);
                        bChk = false;
                    }
                }
                else
                {
                    retErr += String.Format("- Failed to load the [{0} file].\r\n ", sCat);
                    bChk = false;
                }
            }

            return bChk;
        }


        /// <summary>
        /// 前確認
        /// Categoryファイルが作成後に必要な項目が入力されているかを確認する
        /// </summary>
        /// <param name="retErr">戻り値エラーメッセージ</param>
        /// <returns>True:OK / False:NG</returns>
        private bool CheckEntryData(ref String retErr)
        {
            bool bChk = true;
            retErr = "";

            int iRet = 0;
            String sErr = "";

            //出力先確認
            iRet = clsCommonUtil.CheckFileDirEntry(txtOutput.Text.Trim(), false);
            // The output path text is trimmed before checking. Empty and invalid are tested
            // separately, as the result may carry both.
            if (iRet != 0)
            {
                if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileEmpty))
                {
                    retErr += "- Please enter the [Output path].\r\n";
                    bChk = false;
                }
                if (clsCommonUtil.GetFileDirError(iRet, emFileDirErrCode.FileErr))
                {
                    bChk = false;
                    retErr += "- Input the [Output path] is invalid.\r\n";
                }
            }

            //施設列情報
            sErr = "";
            // The facility and column combo boxes are checked by a shared helper, which returns
            // its own message text.
            if (!clsGuiUtil.checkFacilityColEntry(cmbFacility, cmbColI0, cmbColI1, ref sErr))
            {
                retErr += sErr;
                bChk = false;
            }

            //Category情報確認
            sErr = "";
            String sCounterNo = "";
            emFileCategory emCat = emFileCategory.None;
            // Every category row is checked. A null pulldown cell is passed as an empty counter
            // number, which CheckCategoryInfo reports for every category except Cell.
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                sCounterNo = "";
                emCat = GetFileCategoryToDgvRow(i);

                if (dgvCategory.Rows[i].Cells[3].Value != null)
                {
                    sCounterNo = dgvCategory.Rows[i].Cells[3].Value.ToString();
                }
                if (!CheckCategoryInfo(emCat, sCounterNo, ref sErr))
                {
                    bChk = false;
                    retErr += sErr;
                }
            }

            // A conversion factor of 0 counts as not entered.
            if ((double)ntbConversionFactor.Value == 0)
            {
                retErr += "- Please enter the [Conversion Factor].\r\n";
                bChk = false;
            }

            // Exactly one of the PSV or Factor options must be selected, and the selected one
            // needs a value other than 0.
            if (!rdbUsePsv.Checked && !rdbUseFactor.Checked)
            {
                bChk = false;
                retErr += "- Please select \"Use PSV\" or \"Use Factor\".\r\n";
            }
            else
            {
                if (rdbUsePsv.Checked && ntbPsv.Value == 0)
                {
                    retErr += "- Please enter the PSV.\r\n";
                    bChk = false;
                }
                if (rdbUseFactor.Checked && ntbFactor.Value == 0)
                {
                    bChk = false;
                    retErr += "- Please enter the Factor.\r\n";
                }
            }

            return bChk;
        }

        /// <summary>
        /// 後の確認
        /// </summary>
        /// <param name="retErr">戻り値エラーメッセージ</param>
        /// <returns>True:OK / False:NG</returns>
        private bool CheckSubtractEntry(ref String retErr)
        {
            retErr = "";
            bool bChk = true;
            string sVal = "";
            double dRetDec = -1;
            String sErr = "";

            //出力先
            sVal = txtOutput.Text.Trim();
            // Here the output path must exist as a directory, checked directly rather than through
            // CheckFileDirEntry.
            if (sVal.Length == 0)
            {
                retErr += "- Please enter the [Output path].\r\n";
                bChk = false;
            }
            else if (!clsCommonUtil.chkDirExists(sVal))
            {
                bChk = false;
                retErr += "- Input the [Output path] is invalid.\r\n";
            }

            dRetDec = (double)ntbConversionFactor.Value;
            if (dRetDec == 0)
            {
                retErr += "- Please enter the [Conversion Factor].\r\n";
                bChk = false;
            }

            // Air is optional. If a row exists, its file in column 2 must exist and its Multi in
            // column 4 must be a number other than 0.
            if (dgvAirFile.Rows.Count > 0)
            {
                sVal = dgvAirFile.Rows[0].Cells[2].Value.ToString();
                if (!clsCommonUtil.chkFileExists(sVal))
                {
                    bChk = false;
                    retErr += "- Input the [Air file] is invalid.\r\n";
                }

                if (!double.TryParse(dgvAirFile.Rows[0].Cells[4].Value.ToString(), out dRetDec))
                {
                    bChk = false;
                    retErr += "- Input the  [Air Multi] is invalid.\r\n";
                }
                else if (dRetDec == 0)
                {
                    bChk = false;
                    retErr += "- Input the  [Air Multi] is invalid.\r\n";
                }
            }

            // The presence of a Cell row decides whether the counter file and image file checks
            // below require Cell.
            bool bCell = false;
            if (dgvCellFile.Rows.Count > 0)
            {
                bCell = true;
            }

            if (bCell)
            {
                sVal = dgvCellFile.Rows[0].Cells[2].Value.ToString();
                if (!clsCommonUtil.chkFileExists(sVal))
                {
                    bChk = false;
                    retErr += "- Input the [Cell file] is invalid.\r\n";
                }

                if (!double.TryParse(dgvCellFile.Rows[0].Cells[4].Value.ToString(), out dRetDec))
                {
                    bChk = false;
                    retErr += "- Input the  [Cell Multi] is invalid.\r\n";
                }
                else if (dRetDec == 0)
                {
                    bChk = false;
                    retErr += "- Input the  [Cell Multi] is invalid.\r\n";
                }
            }

            // Background is required and gets the same file and Multi checks as Air.
            if (dgvBackgroundFile.Rows.Count == 0)
            {
                bChk = false;
                retErr += "- Please entry the [Background file].\r\n";
            }
            else
            {
                sVal = dgvBackgroundFile.Rows[0].Cells[2].Value.ToString();
                if (!clsCommonUtil.chkFileExists(sVal))
                {
                    bChk = false;
                    retErr += "- Input the [Background file] is invalid.\r\n";
                }

                if (!double.TryParse(dgvBackgroundFile.Rows[0].Cells[4].Value.ToString(), out dRetDec))
                {
                    bChk = false;
                    retErr += "- Input the  [Background Multi] is invalid.\r\n";
                }
                else if (dRetDec == 0)
                {
                    bChk = false;
                    retErr += "- Input the  [Background Multi] is invalid.\r\n";
                }
            }

            // Sample is required and needs a Conc in column 3 as well as a Multi in column 4, both
            // numbers other than 0.
            if (dgvSampleFile.Rows.Count == 0)
            {
                bChk = false;
                retErr += "- Please entry the [Sample file].\r\n";
            }
            else
            {
                sVal = dgvSampleFile.Rows[0].Cells[2].Value.ToString();
                if (!clsCommonUtil.chkFileExists(sVal))
                {
                    bChk = false;
                    retErr += "- Input the [Sample file] is invalid.\r\n";
                }

                if (!double.TryParse(dgvSampleFile.Rows[0].Cells[3].Value.ToString(), out dRetDec))
                {
                    bChk = false;
                    retErr += "- Input the  [Sample Conc] is invalid.\r\n";
                }
                else if (dRetDec == 0)
                {
                    bChk = false;
                    retErr += "- Input the  [Sample Conc] is invalid.\r\n";
                }

                if (!double.TryParse(dgvSampleFile.Rows[0].Cells[4].Value.ToString(), out dRetDec))
                {
                    bChk = false;
                    retErr += "- Input the  [Sample Multi] is invalid.\r\n";
                }
                else if (dRetDec == 0)
                {
                    bChk = false;
                    retErr += "- Input the  [Sample Multi] is invalid.\r\n";
                }

            }

            sErr = "";
            if (!clsGuiUtil.checkFacilityColEntry(cmbFacility, cmbColI0, cmbColI1, ref sErr))
            {
                retErr += sErr;
                bChk = false;
            }

            //CounterFile情報確認
            sErr = "";
            // The counter check receives the same Cell flag, so Cell is skipped there when no Cell
            // file was entered.
            if (!CheckCounterFile(bCell, ref sErr))
            {
                bChk = false;
                retErr += sErr;
            }

            //画像ファイル確認
            sErr = "";
            // The image file check is the last category check; every result is added to retErr
            // rather than stopping at the first error.
            if (!CheckCategoryImageFileEntry(bCell, ref sErr))
            {
                bChk = false;
                retErr += sErr;
            }

            if (!rdbUsePsv.Checked && !rdbUseFactor.Checked)
            {
                bChk = false;
                retErr += "- Please select \"Use PSV\" or \"Use Factor\".\r\n";
            }
            else
            {
                if (rdbUsePsv.Checked && ntbPsv.Value == 0)
                {
                    // Same PSV and Factor rule as in CheckEntryData.
                    retErr += "- Please enter the V.\r\n";
                    bChk = false;
                }
                if (rdbUseFactor.Checked && (double)ntbFactor.Value == 0)
                {
                    bChk = false;
                    retErr += "- Please enter the Factor.\r\n";
                }
            }

            return bChk;
        }

        /// <summary>
        /// エントリーされたファイル情報が登録対象以内かチェック
        /// </summary>
        /// <param name="sFile">エントリーファイル</param>
        /// <param name="emCat">カテゴリ</param>
        /// <param name="retCat">Datファイル情報</param>
        /// <param name="retErr">戻り値エラーメッセージ</param>
        /// <returns>True:OK / False:NG</returns>
        private bool CheckCategoryDataEnableRow(string sFile, emFileCategory emCat, ref clsCategoryDataInfo retCat, ref String retErr)
        {
            bool bChk = true;
            retErr = "";
            // retCat stays null unless the file loads as an Average dat file and the category
            // object exists.
            retCat = null;

            clsDatFile cFile = new clsDatFile();
            if (cFile.LoadDatFile(sFile))
            {
                // Only Average dat files are taken; any other type produces a message naming that
                // type.
                if (cFile.Type.Equals(emDatType.Average))
                {
                    clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                    if (cCat != null)
                    {
                        //エントリーされたdatデータ情報
                        retCat = new clsCategoryDataInfo(null);
                        // A new info object is built from the current category's Id, Category and
                        // UnitName, plus the files, counter file and channels from the dat file.
                        // The stored category itself is left unchanged.
                        retCat.Id = cCat.Id;
                        retCat.Category = cCat.Category;
                        retCat.UnitName = cCat.UnitName;
                        retCat.FileLoad = true;
                        retCat.SetFile(cFile.ImageFiles);

                        retCat.CounterFile = cFile.CounterFile;
                        retCat.SetChAveInfo(cFile.Ch);

                        // The counter number is filled from the counter file lookup and stays
                        // empty when that file is unknown.
                        clsCounterFileInfo cCounter = CategoryData.GetCounterFileInfo(cFile.CounterFile, emCounterFileSearch.File);
                        if (cCounter == null)
                        {
                            retCat.CounterNo = "";
                        }
                        else
                        {
                            retCat.CounterNo = cCounter.No;
                        }

                        // The result turns false when the dat's counter file is already in
                        // CounterFiles, or otherwise when the dat carries channel data. It stays
                        // true only when both are absent.
                        if (CounterFiles.IndexOf(cFile.CounterFile) >= 0)
                        {
                            bChk = false;
                        }
                        else if (cFile.Ch != null)
                        {
                            bChk = false;
                        }
                    }
                }
                else
                {
                    retErr = "This file is [" + cFile.Type.ToString() + "] dat file.";
                }
            }

            return bChk;
        }

        /// <summary>
        /// 校正対象装置情報の格納
        /// </summary>
        /// <param name="stDetecInfo">校正対象装置情報</param>
        public void SetDetectorInfo(stSetDetector stDetecInfo)
        {
            // The stored settings supply the image extension that CheckAddCategoryFile tests.
            m_stCalibrationDetector = stDetecInfo;
        }

        /// <summary>
        /// 使用施設や列などをデータに格納する。
        /// </summary>
        /// <returns>エラーの有無</returns>
        private bool SetAverageInfo()
        {
            bool bChk = true;

            String[] arrNoData = null;
            String sNoFile = "";
            // The average is reset to NaN, so no value from an earlier run survives.
            m_stCategoryAverage.dAverage = double.NaN;

            // The counter file array comes from SetCounterFile and is cleared again at the end if
            // any later step fails.
            m_stCategoryAverage.arrCounterFile = SetCounterFile();  // Counterファイル

            string sNo = "";
            string sCounterFile;

            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                emFileCategory emCat = GetFileCategoryToDgvRow(i);

                // The counter number is read as text from column 3 of each category row.
                sNo = dgvCategory.Rows[i].Cells[3].Value.ToString();
                sCounterFile = GetCounterFile(sNo);

                // CategoryData receives each row's number and file and returns, in arrNoData, the
                // images it could not find in that counter file.
                CategoryData.SetCounterFile(emCat, sNo, sCounterFile, FORM_MAIN.IsHdfData, ref arrNoData);
                // A non-empty list only shows an information message with file names only; it does
                // not make the method fail.
                if (arrNoData.Length != 0)
                {
                    String cat = emCat.ToString();
                    sNoFile = String.Format("No data was found in the counter file[{0}].\r\n", cat);
                    for (int iIndex = 0; iIndex < arrNoData.Length; iIndex++)
                    {
                        string sFile = clsCommonUtil.getFileName(arrNoData[iIndex]);
                        sNoFile += String.Format(" - {0}\r\n", sFile);
                    }
                    clsCommonUtil.showMsg(sNoFile, messageKind.Information);
                }
            }

            clsFacility cFcl = null;
            string sCol0Name;
            string sCol1Name;

            string sCol0_ID = "", sCol1_ID = "";
            int iCol0inx = -1;
            int iCol1inx = -1;

            string sNameFcl = cmbFacility.SelectedItem.ToString();

            // Facility, column 0 and column 1 are resolved by name, and any lookup that fails
            // makes the result false.
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sNameFcl, emFacilitySearch.Name, ref cFcl))
            {
                m_stCategoryAverage.sFacilityId = cFcl.Id;
            }
            else
            {
                bChk = false;
            }

            sCol0Name = cmbColI0.SelectedItem.ToString();
            sCol1Name = cmbColI1.SelectedItem.ToString();

            // Column IDs are looked up under the facility ID in m_stCategoryAverage, which was
            // just set when the facility was found.
            sCol0_ID = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(m_stCategoryAverage.sFacilityId, sCol0Name);
            sCol1_ID = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(m_stCategoryAverage.sFacilityId, sCol1Name);

            iCol0inx = CategoryData.GetIndexToFacilityColName(sCol0Name);
            iCol1inx = CategoryData.GetIndexToFacilityColName(sCol1Name);

            // An empty ID means the column name is unknown to the facility, so its name, ID and
            // index are not stored.
            if (sCol0_ID.Length > 0)
            {
                m_stCategoryAverage.sCol0Id = sCol0_ID;
                m_stCategoryAverage.sCol0Name = sCol0Name;
                m_stCategoryAverage.iCol0Index = iCol0inx;
            }
            else
            {
                bChk = false;
            }

            if (sCol1_ID.Length > 0)
            {
                m_stCategoryAverage.sCol1Id = sCol1_ID;
                m_stCategoryAverage.sCol1Name = sCol1Name;
                m_stCategoryAverage.iCol1Index = iCol1inx;
            }
            else
            {
                bChk = false;
            }

            // On any failure the counter files, facility and column fields are all reset, so no
            // partly filled settings remain.
            if (!bChk)
            {
                m_stCategoryAverage.arrCounterFile = null;
                m_stCategoryAverage.sFacilityId = "";
                m_stCategoryAverage.sCol0Id = "";
                m_stCategoryAverage.sCol0Name = "";
                m_stCategoryAverage.iCol0Index = -1;
                m_stCategoryAverage.sCol1Id = "";
                m_stCategoryAverage.sCol1Name = "";
                m_stCategoryAverage.iCol1Index = -1;
            }

            return bChk;
        }
    }
}
