/*
 * Moves subtraction settings between the saved condition (m_cSubtraction), the controls on this
 * tab, the shared config and log lines, checks entries before a run, keeps the sample list, and
 * builds category averages inside a BackgroundWorker. SetControlToCondition fills the controls
 * from the condition. SetSubtractionData reads them back into m_cSubtraction and CategoryData, and
 * SetConfigToCondition and SetSubtractionLog then read that condition. State shared across these
 * methods is m_cSubtraction, m_arrSubSample, m_arrDgvRowEnable, CategoryData and CounterFiles.
 * Sample-grid edits must be pulled back with SetArrSubSampleList before the sample list is rebuilt
 * or saved, or the edits are lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        #region "--- 設定値 <-> 条件 <-> 画面 ---"
        /// <summary>
        /// 条件（設定ファイルから読んだもの）を画面に表示する
        /// </summary>
        private void SetControlToCondition()
        {
            // The facility goes first because the I0 and I1 column lists are refilled from the
            // selected facility's name, and the column names are then looked up in those refilled
            // lists.
            if (m_cSubtraction.Facility != null)
            {
                // A saved name that is not in the list gives IndexOf -1, which is what
                // cmbSelectIndex receives.
                cmbSelectIndex(cmbFacility, cmbFacility.Items.IndexOf(m_cSubtraction.Facility.Name));
                // The column lists are refilled only when a facility is actually selected;
                // otherwise they keep their current items.
                if (cmbFacility.SelectedIndex != -1)
                {
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, cmbFacility.SelectedItem.ToString(), true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, cmbFacility.SelectedItem.ToString(), true);
                }
            }
            // A null counter leaves the current column selection as it is.
            if (m_cSubtraction.ColCounter0 != null)
            {
                cmbSelectIndex(cmbColI0, cmbColI0.Items.IndexOf(m_cSubtraction.ColCounter0.Name));
            }
            if (m_cSubtraction.ColCounter1 != null)
            {
                cmbSelectIndex(cmbColI1, cmbColI1.Items.IndexOf(m_cSubtraction.ColCounter1.Name));
            }

            // The counter columns are selected before the counter-file data is applied.
            SetControlToCounterFileData();
            // The sample counter is chosen only after SetControlToCounterFileData has refilled
            // cmbSampleCounter's items, so the saved number is searched in the current list.
            cmbSelectIndex(cmbSampleCounter, cmbSampleCounter.Items.IndexOf(m_cSubtraction.SampleCounterNo));

            ntbConversionFactor_setValue(m_cSubtraction.ConversionFactor, m_cSubtraction.ConversionFactorType);
            txtOutput.Text = m_cSubtraction.Output;

            // A category row is filled only when a file path is saved.
            SetControlToCategoryFile(dgvAirFile, emFileCategory.Air, m_cSubtraction.Air, 1);
            // The row index passed in (1 air, 2 cell, 3 background) is the same m_arrDgvRowEnable
            // index that SetCategoryDataAndSendMainForm uses.
            SetControlToCategoryFile(dgvCellFile, emFileCategory.Cell, m_cSubtraction.Cell, 2);
            SetControlToCategoryFile(dgvBackground, emFileCategory.Background, m_cSubtraction.Background, 3);

            // A new list is built from the array, so adding or removing entries does not touch
            // m_cSubtraction.Samples until UpdateArrSubtractSample writes the list back; the
            // sample objects themselves are shared.
            m_arrSubSample = new List<clsSubtractSample>(m_cSubtraction.Samples);
            dgvSample_SetAll(true);
            lblFileNum_SetText(lblSampleNum, dgvSample, m_arrSubSample.Count, false);

            // The category grid is redrawn after the row-enable flags above have been written.
            dgvCategory_SetAll(true);
            dgvCategory_SetEnable();
        }

        /// <summary>
        /// Does nothing for a null info or an empty path, so that row's enable flag keeps its
        /// value. Otherwise it shows the file, reads the dat file to decide whether the row is
        /// locked, and passes any category info it gets to the other tabs and to CategoryData.
        /// </summary>
        private void SetControlToCategoryFile(DataGridView dgv, emFileCategory emCat, clsSubtractFileInfo cFile, int iRow)
        {
            if (cFile == null || cFile.File.Length == 0)
            {
                return;
            }
            dgvCategoryFile_Set(dgv, emCat, m_cSubtraction);

            string sMsg = "";
            clsCategoryDataInfo cCatInfo = null;
            // The flag is false only for an Average dat whose counter file is in CounterFiles or
            // which carries Ch data; a file that fails to load or has no stored category leaves
            // the row enabled.
            m_arrDgvRowEnable[iRow] = CheckCategoryDataEnableRow(cFile.File, emCat, ref cCatInfo, ref sMsg);
            // cCatInfo is non-null only when the file loaded as an Average dat and its category
            // exists in CategoryData.
            if (cCatInfo != null)
            {
                FORM_MAIN.SendCategoryDataToOtherControl(cCatInfo, emTabMainIndex.Subtract_3);
                CategoryData.SetCategoryDataInfo(emCat, cCatInfo, 0);
            }
        }

        /// <summary>
        /// 画面の値を減算条件に格納する
        /// </summary>
        private void SetSubtractionData()
        {
            // If the selected facility name cannot be resolved, the method returns before any part
            // of the condition is changed.
            clsFacility cFacility = null;
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref cFacility))
            {
                return;
            }
            m_cSubtraction.Facility = cFacility;

            // A column name not found for this facility keeps the counter already in the
            // condition; cCol is reset between the two lookups so the second one does not start
            // from the first result.
            clsCounterFile cCol = null;
            if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfoToColName(cFacility.Id, cmbColI0.SelectedItem.ToString(), ref cCol))
            {
                m_cSubtraction.ColCounter0 = cCol;
            }
            cCol = null;
            if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfoToColName(cFacility.Id, cmbColI1.SelectedItem.ToString(), ref cCol))
            {
                m_cSubtraction.ColCounter1 = cCol;
            }

            // The same trimmed and chkPathEnd-processed text is also used by
            // UpdateArrSubtractSample to build each sample's output path.
            m_cSubtraction.Output = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());
            m_cSubtraction.ConversionFactor = (double)ntbConversionFactor.Value;
            m_cSubtraction.ConversionFactorType = m_emConversionFactorType;

            // Air, cell and background take the file and multiplier shown in their grids; an
            // empty grid gives an empty file.
            m_cSubtraction.SetAir(dgvCategoryFile_getData(dgvAirFile, 0, 2), GetMulti(dgvAirFile));
            m_cSubtraction.SetCell(dgvCategoryFile_getData(dgvCellFile, 0, 2), GetMulti(dgvCellFile));
            m_cSubtraction.SetBackground(dgvCategoryFile_getData(dgvBackground, 0, 2), GetMulti(dgvBackground));

            // Copies edited Conc and Multi values from the sample grid and refreshes
            // m_cSubtraction.Samples before the sample settings are stored.
            SetArrSubSampleList();
            // With nothing selected the sample counter number is stored as an empty string.
            m_cSubtraction.SampleCounterNo = (cmbSampleCounter.SelectedItem == null) ? "" : cmbSampleCounter.SelectedItem.ToString();
            m_cSubtraction.SetCounterFiles(CounterFiles.ToArray());

            // A facility already held by CategoryData is kept even if it differs from the one
            // selected here.
            if (!CategoryData.CheckFacility())
            {
                CategoryData.SetFacility(cFacility);
            }
            // The counter-file list is handed to CategoryData before the per-row counter files are
            // assigned below.
            CategoryData.SetCounterFileInfo(CounterFiles.ToArray(), FORM_MAIN.IsHdfData);

            // Each category row without channel averages takes the counter file chosen in its row.
            string[] arrNoFile = null;
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                clsCategoryDataInfo cCat = GetCategoryDataToDgvRow(i);
                // Rows with channel averages are skipped, except Dark, which always takes its
                // combo's counter file. For example, an Air row with ChAve.ChCount 3 is skipped,
                // while a Dark row with ChCount 3 is still assigned.
                if (cCat.ChAve != null && cCat.ChAve.ChCount > 0 && cCat.Category != emFileCategory.Dark)
                {
                    continue;
                }
                string sCounterNo = Convert.ToString(dgvCategory.Rows[i].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value);
                // An empty combo leaves that category's counter file unchanged.
                if (sCounterNo.Length > 0)
                {
                    CategoryData.SetCounterFile(cCat.Category, sCounterNo, GetCounterFile(sCounterNo), FORM_MAIN.IsHdfData, ref arrNoFile);
                }
            }
        }

        /// <summary>
        /// Reads the multiplier from column 4 of the first row: "1.5" gives 1.5, while an empty or
        /// unparsable cell gives 0.
        /// </summary>
        private double GetMulti(DataGridView dgv)
        {
            double dMulti = 0;
            double.TryParse(dgvCategoryFile_getData(dgv, 0, 4), out dMulti);
            return dMulti;
        }

        /// <summary>
        /// 減算条件を設定ファイルの値にする
        /// </summary>
        private void SetConfigToCondition()
        {
            // Writes straight into the shared config object; each category is copied into a new
            // clsSubtractFile with only its file, Conc and Multi.
            clsConfig cConf = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO;
            cConf.Air = new clsSubtractFile(m_cSubtraction.Air.File, m_cSubtraction.Air.Conc, m_cSubtraction.Air.Multi);
            cConf.Cell = new clsSubtractFile(m_cSubtraction.Cell.File, m_cSubtraction.Cell.Conc, m_cSubtraction.Cell.Multi);
            cConf.Background = new clsSubtractFile(m_cSubtraction.Background.File, m_cSubtraction.Background.Conc, m_cSubtraction.Background.Multi);
            cConf.Sub3OutputFolder = m_cSubtraction.Output;
            cConf.Sub3SampleCounterNo = m_cSubtraction.SampleCounterNo;
            cConf.Sub3Samples = new List<clsSubtractFile>();
            // The sample list is rebuilt from scratch; Id, Unit and Output are not carried into
            // the config.
            foreach (clsSubtractSample cSmp in m_cSubtraction.Samples)
            {
                cConf.Sub3Samples.Add(new clsSubtractFile(cSmp.File, cSmp.Conc, cSmp.Multi));
            }
            cConf.ConversionFactor = m_cSubtraction.ConversionFactor;
            cConf.ConversionFactorType = (int)m_cSubtraction.ConversionFactorType;

            // Needs Facility, ColCounter0 and ColCounter1 to be set; a null one would throw a
            // NullReferenceException here.
            FORM_MAIN.SetConfigToCommonToControl(m_cSubtraction.Facility.Name, m_cSubtraction.ColCounter0.Name, m_cSubtraction.ColCounter1.Name);
        }

        /// <summary>
        /// 減算条件をログの行にする
        /// </summary>
        private void SetSubtractionLog(ref List<string> retArrLog)
        {
            // The caller's list is emptied first, so it ends up holding only this setting block.
            retArrLog.Clear();
            retArrLog.Add("Subtraction3 Setting.");
            retArrLog.Add(" - Output: " + m_cSubtraction.Output);
            retArrLog.Add(" - Facility: " + m_cSubtraction.Facility.Name);
            retArrLog.Add(" - I0: " + m_cSubtraction.ColCounter0.Name + ", I1: " + m_cSubtraction.ColCounter1.Name);
            // Each category row adds two lines, its file count and then its counter file.
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                clsCategoryDataInfo cCat = GetCategoryDataToDgvRow(i);
                retArrLog.Add(" - " + cCat.GetCategoryStr(false, false) + ": " + clsCommonUtil.getFileNumStr(cCat.FileCount));
                retArrLog.Add(" -- CounterFile: " + cCat.CounterFile);
            }
            // Multi and Conc use the getFormatToString(5) format, and the conversion factor uses
            // getFormatToString(7).
            retArrLog.Add(" - Air: " + m_cSubtraction.Air.File + " Multi=" + m_cSubtraction.Air.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            retArrLog.Add(" - Cell: " + m_cSubtraction.Cell.File + " Multi=" + m_cSubtraction.Cell.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            retArrLog.Add(" - Background: " + m_cSubtraction.Background.File + " Multi=" + m_cSubtraction.Background.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            retArrLog.Add(" - Sample: " + m_cSubtraction.Samples.Length.ToString() + " CounterNo=" + m_cSubtraction.SampleCounterNo);
            foreach (clsSubtractSample cSmp in m_cSubtraction.Samples)
            {
                retArrLog.Add(" -- File: " + cSmp.File + " Conc=" + cSmp.Conc.ToString(clsCommonUtil.getFormatToString(5)) + " Multi=" + cSmp.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            }
            // The type is formatted through string.Format, so an enum value prints its name inside
            // the brackets.
            retArrLog.Add(string.Format(" - ConversionFactor: {0}[{1}]", m_cSubtraction.ConversionFactor.ToString(clsCommonUtil.getFormatToString(7)), m_cSubtraction.ConversionFactorType));
        }
        #endregion

        #region "--- カウンターファイル ---"
        /// <summary>
        /// カテゴリのカウンタ番号と試料のカウンタ番号の選択肢をカウンターファイル一覧に合わせる
        /// </summary>
        private void SetControlToCounterFileData()
        {
            // Paired with the EndUpdate call once all rows have been written.
            clsGuiUtil.BeginUpdate(dgvCategory);
            // The counter-number combos are refilled before any row value is set, so each value
            // written below is matched against the current list.
            dgvCategory_CounterFileSet();
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                // sNo stays empty when the category has no counter file or CategoryData does not
                // know that file, which clears the row's combo.
                string sNo = "";
                clsCategoryDataInfo cCategory = GetCategoryDataToDgvRow(i);
                if ((cCategory.CounterFile != null) && (cCategory.CounterFile.Length > 0))
                {
                    clsCounterFileInfo cCounter = CategoryData.GetCounterFileInfo(cCategory.CounterFile, emCounterFileSearch.File);
                    if (cCounter != null)
                    {
                        sNo = cCounter.No;
                        // A row whose data came from a loaded dat file with a listed counter file
                        // is locked.
                        if (cCategory.FileLoad)
                        {
                            // Rows are only ever locked here, never unlocked, so a row already
                            // disabled stays disabled.
                            m_arrDgvRowEnable[i] = false;
                        }
                    }
                }
                dgvCategory.Rows[i].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value = sNo;
            }
            lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count, false);
            clsGuiUtil.EndUpdate(dgvCategory);

            // The sample combo is refilled after the grid; SetControlToCondition chooses its item
            // only after this call.
            cmbSampleCounter_SetItem();
            SetCounterFileInTtp();
        }

        /// <summary>
        /// カウンターファイル一覧をツールチップに設定する
        /// </summary>
        private void SetCounterFileInTtp()
        {
            // One line per counter file, numbered from 1 and padded to two digits: the third file
            // gives "[03] " followed by its path.
            string sTip = "";
            for (int i = 0; i < CounterFiles.Count; i++)
            {
                if (sTip.Length > 0)
                {
                    sTip += "\r\n";
                }
                sTip += "[" + clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 2) + "] " + CounterFiles[i];
            }
            ttpCounterFile.SetToolTip(btnCounterFile, sTip);
        }

        /// <summary>
        /// カウンタ番号（"01" から）が一覧の中か
        /// </summary>
        private bool CheckCounterFileNo(string sNo)
        {
            // With 3 counter files, "03" is valid and "04" is not; "0", an empty string or
            // non-numeric text are also invalid.
            int iNo = 0;
            return int.TryParse(sNo, out iNo) && iNo > 0 && iNo <= CounterFiles.Count;
        }

        /// <summary>
        /// 番号とファイルの一方からもう一方を埋める
        /// </summary>
        private bool GetCounterFileInfoToArray(ref string retNo, ref string retFile)
        {
            // The number fills the file only when the file is empty and the number is in range.
            if (retFile.Length == 0 && CheckCounterFileNo(retNo))
            {
                retFile = GetCounterFile(retNo);
            }
            // The file fills the number only when the number is empty: index 4 gives "05". A file
            // not in CounterFiles leaves the number empty.
            if (retFile.Length > 0 && retNo.Length == 0)
            {
                int iTmp = CounterFiles.IndexOf(retFile);
                if (iTmp >= 0)
                {
                    retNo = string.Format("{0:00}", iTmp + 1);
                }
            }
            // True only when both values are filled, so a file with no number and no match in the
            // list returns false.
            return retFile.Length > 0 && retNo.Length > 0;
        }

        /// <summary>
        /// カテゴリのカウンタ番号とファイルを揃えた複製を返す
        /// </summary>
        private clsCategoryDataInfo EntryCounterFile(clsCategoryDataInfo cCategory)
        {
            // The clone is returned either way; when the pair cannot be completed, it keeps the
            // original number and file.
            clsCategoryDataInfo retCat = cCategory.Clone();
            string sNo = cCategory.CounterNo ?? "";
            string sFile = cCategory.CounterFile ?? "";
            if (GetCounterFileInfoToArray(ref sNo, ref sFile))
            {
                retCat.CounterNo = sNo;
                retCat.CounterFile = sFile;
            }
            return retCat;
        }
        #endregion

        #region "--- カテゴリ ---"
        /// <summary>
        /// カテゴリファイルエントリー時の事前チェック
        /// </summary>
        private bool CheckAddCategoryFile(ref String retErr)
        {
            // Only the detector's image extension is checked; null or empty fails.
            retErr = "";
            if (m_stCalibrationDetector.sImgExtension == null || m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                retErr += "- Please entry the detector setting.\r\n";
                return false;
            }
            return true;
        }

        /// <summary>
        /// イメージファイルがすべてカウンターファイルにあるか。無いファイルは retNoFile に返す。
        /// </summary>
        private bool CheckImageFileCounterData(String sCounterFile, String[] arrFile, ref String[] retNoFile)
        {
            // bChk stays false when CategoryData has no facility, the facility is not found, or
            // the counter file fails to load; in those cases retNoFile comes back empty even
            // though the result is false.
            bool bChk = false;
            List<String> lstNoCount = new List<string>();

            clsFacility cFcl = null;
            if (CategoryData.CheckFacility()
                && CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref cFcl))
            {
                clsCounterFileInfo cCount = new clsCounterFileInfo();
                cCount.FileName = sCounterFile;
                if (cCount.LoadFile(cFcl, FORM_MAIN.IsHdfData))
                {
                    bChk = true;
                    for (int i = 0; i < arrFile.Length; i++)
                    {
                        // Every image is checked rather than stopping at the first miss, so
                        // retNoFile lists all images the counter file lacks.
                        if (!cCount.IsCounterInfo(arrFile[i], FORM_MAIN.IsHdfData))
                        {
                            lstNoCount.Add(arrFile[i]);
                            bChk = false;
                        }
                    }
                }
            }
            retNoFile = lstNoCount.ToArray();
            return bChk;
        }

        /// <summary>
        /// Average の dat ファイルからカテゴリ情報（イメージ、カウンターファイル、Ch 平均）を作る。
        /// そのカウンターファイルが一覧にあるか Ch を持つときは、行は入力不可（false）。
        /// </summary>
        private bool CheckCategoryDataEnableRow(string sFile, emFileCategory emCat, ref clsCategoryDataInfo retCat, ref String retErr)
        {
            // Failed loads and categories missing from CategoryData return true with retCat null;
            // a non-Average dat also returns true but sets retErr.
            bool bChk = true;
            retErr = "";
            retCat = null;

            clsDatFile cFile = new clsDatFile();
            if (cFile.LoadDatFile(sFile))
            {
                if (cFile.Type.Equals(emDatType.Average))
                {
                    clsCategoryDataInfo cCat = CategoryData.GetCategoryDataInfo(emCat);
                    if (cCat != null)
                    {
                        // A new info object is built instead of editing the stored one; callers
                        // decide whether to store it.
                        retCat = new clsCategoryDataInfo(null);
                        retCat.Id = cCat.Id;
                        retCat.Category = cCat.Category;
                        retCat.UnitName = cCat.UnitName;
                        retCat.FileLoad = true;
                        retCat.SetFile(cFile.ImageFiles);
                        retCat.CounterFile = cFile.CounterFile;
                        retCat.SetChAveInfo(cFile.Ch);

                        clsCounterFileInfo cCounter = CategoryData.GetCounterFileInfo(cFile.CounterFile, emCounterFileSearch.File);
                        // CounterNo is empty when CategoryData does not know the dat's counter
                        // file.
                        retCat.CounterNo = (cCounter == null) ? "" : cCounter.No;

                        // The test is on Ch being non-null, not on its channel count, so a dat
                        // with an empty Ch object still locks the row.
                        if (CounterFiles.IndexOf(cFile.CounterFile) >= 0 || cFile.Ch != null)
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
        /// Datファイル情報のエントリー（カテゴリに dat ファイルのイメージとカウンタを入れる）
        /// </summary>
        private bool CheckDatFileEntry(emFileCategory emCat, String sDatFile, ref String retErr)
        {
            retErr = "";
            String sCat = CategoryData.GetCategoryStr(emCat, false, true);

            // Each check returns at the first failure, so retErr holds exactly one message line.
            int iRet = clsCommonUtil.CheckFileDirEntry(sDatFile, true);
            if (iRet != 0)
            {
                retErr += String.Format("- Input the [{0} file] is invalid.\r\n", sCat);
                return false;
            }
            if (!clsCommonUtil.checkFileExtension(sDatFile, EXTENSION_DAT))
            {
                retErr += String.Format("- Input the [{0} file] extension is different.\r\n", sCat);
                return false;
            }
            clsDatFile cFile = new clsDatFile();
            clsCategoryDataInfo cCat = CategoryData.GetCategoryDataInfo(emCat);
            // Unlike CheckCategoryDataEnableRow, this edits and stores the category object held by
            // CategoryData itself.
            if (cCat == null || !cFile.LoadDatFile(sDatFile))
            {
                retErr += String.Format("- Failed to load the [{0} file].\r\n", sCat);
                return false;
            }
            // The category is filled from the dat file; the counter number is taken again from the
            // grid.
            cCat.SetFile(cFile.ImageFiles);
            cCat.FileLoad = true;
            cCat.CounterFile = cFile.CounterFile;
            cCat.CounterNo = "";
            cCat.SetChAveInfo(cFile.Ch);
            CategoryData.SetCategoryDataInfo(emCat, cCat, 0);
            return true;
        }

        /// <summary>
        /// カテゴリの dat ファイルを減算条件に設定する（Multi 1）
        /// </summary>
        private void SetCategoryFile(string sFile, emFileCategory emCategory)
        {
            // Other categories, such as Dark or Sample, are ignored.
            switch (emCategory)
            {
                case emFileCategory.Air: m_cSubtraction.SetAir(sFile, 1); break;
                case emFileCategory.Cell: m_cSubtraction.SetCell(sFile, 1); break;
                case emFileCategory.Background: m_cSubtraction.SetBackground(sFile, 1); break;
            }
        }

        /// <summary>
        /// 指定ファイルのカテゴリ情報を設定し、メイン画面へ送る（メイン画面から各タブへ戻る）
        /// </summary>
        private void SetCategoryDataAndSendMainForm(string sFile, double dMulti, emFileCategory emCat)
        {
            // Rows 1 to 3 of the row-state arrays hold air, cell and background.
            int iRowIdx = -1;
            switch (emCat)
            {
                case emFileCategory.Air: iRowIdx = 1; break;
                case emFileCategory.Cell: iRowIdx = 2; break;
                case emFileCategory.Background: iRowIdx = 3; break;
            }
            clsCategoryDataInfo cData = CategoryData.GetCategoryDataInfo(emCat);
            bool bEnabled = true;
            // An existing .dat path is read and may replace cData; a missing file or other
            // extension leaves cData and the row enabled; an empty path clears FileLoad.
            if (sFile.Length > 0)
            {
                if (clsCommonUtil.chkFileExists(sFile) && clsCommonUtil.checkFileExtension(sFile, EXTENSION_DAT))
                {
                    string sMsg = "";
                    // cData becomes null unless the file is an Average dat and its category
                    // exists, and that null is then sent and stored.
                    bEnabled = CheckCategoryDataEnableRow(sFile, emCat, ref cData, ref sMsg);
                    // A message (a non-Average dat) stops everything: no row flag changes and
                    // nothing is sent or stored.
                    if (sMsg.Length > 0)
                    {
                        clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                        return;
                    }
                }
            }
            else if (cData != null)
            {
                cData.FileLoad = false;
            }
            m_arrDgvRowEnable[iRowIdx] = bEnabled;
            // The row's result column is hidden whenever its file changes.
            m_arrDgvRowResultVisible[iRowIdx] = false;

            // The file goes to the other tabs before the category data; the data is then stored
            // locally and the grid redrawn.
            FORM_MAIN.SendCategoryFileToOtherControl(sFile, dMulti, emCat, emTabMainIndex.Subtract_3);
            FORM_MAIN.SendCategoryDataToOtherControl(cData, emTabMainIndex.Subtract_3);
            CategoryData.SetCategoryDataInfo(emCat, cData);
            dgvCategory_SetAll();
        }

        /// <summary>
        /// 行のイメージファイルを選ぶ（dat ならファイル一覧、HDF なら Eiger 一覧）
        /// </summary>
        private bool EntryImageFile(ref bool retChange, ref clsCategoryDataInfo retCat)
        {
            retChange = false;
            string sTop = "";
            bool bEiger = FORM_MAIN.IsHdfData;
            // Only the first entry decides the mode and the start folder; with no files, IsHdfData
            // decides.
            if (retCat.FileCount > 0 && retCat.Files[0].Length > 0)
            {
                // An Eiger entry is "[mainpath][TAB][proctrl][TAB][file]".
                string[] arrTab = retCat.Files[0].Split('\t');
                // A tab in the first entry selects the Eiger list; entries without a tab use the
                // file list even when IsHdfData is true.
                bEiger = arrTab.Length > 1;
                sTop = clsCommonUtil.getDirectoryName(arrTab[0]);
            }

            List<string> arrEntryFile = new List<string>();
            bool bRet;
            if (bEiger)
            {
                string[] arrFiles = null;
                bRet = EntryEigerCategoryFile(retCat.Category, sTop, retCat.Files, true, ref arrFiles);
                if (bRet)
                {
                    arrEntryFile.AddRange(arrFiles);
                }
            }
            else
            {
                bRet = EntryCategoryFile(retCat.Category, sTop, retCat.Files, true, ref arrEntryFile);
            }
            // On cancel the category's files are left unchanged and retChange stays false.
            if (bRet)
            {
                retCat.SetFile(arrEntryFile.ToArray());
                retChange = true;
            }
            return bRet;
        }

        private bool EntryCategoryFile(emFileCategory emCat, string sPath, string[] arrFiles, bool bPathChange, ref List<string> retFiles)
        {
            bool bRet = false;
            // The dialog starts from a copy of the current files; null gives an empty list.
            retFiles = (arrFiles == null) ? new List<string>() : new List<string>(arrFiles);
            string[] sExt = { m_stCalibrationDetector.sImgExtension };
            fmFileList frmSubList = new fmFileList(CLS_LOG, emDatType.Abs, FORM_MAIN.COLOR_BACKGROUND, sPath, sExt, m_bDebug, bPathChange);
            frmSubList.Text = emCat.ToString() + " image file select";
            frmSubList.SetInitOther(retFiles);
            // On OK the selection replaces retFiles; on cancel retFiles still holds the starting
            // copy, but the false result tells callers to ignore it.
            if (frmSubList.ShowDialog(this) == DialogResult.OK)
            {
                retFiles = new List<string>(frmSubList.ListEntry);
                bRet = true;
            }
            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            frmSubList.Dispose();
            return bRet;
        }

        private bool EntryEigerCategoryFile(emFileCategory emCat, string sPath, string[] arrItems, bool bPathChange, ref string[] retItems)
        {
            bool bRet = false;
            // retItems stays null unless the dialog returns OK.
            retItems = null;
            string[] sExt = { m_stCalibrationDetector.sImgExtension };
            fmEigerList frmSubEigerList = new fmEigerList(CLS_LOG, CLS_SETUP.CLS_CONF_PRC,
                FORM_MAIN.Python, FORM_MAIN.COLOR_BACKGROUND, sExt, 2,
                arrItems, sPath, FORM_MAIN.EigerMasterFilter, bPathChange, null, m_bDebug);
            if (frmSubEigerList.ShowDialog(this).Equals(DialogResult.OK))
            {
                retItems = FORM_MAIN.ConvStringToEigerEntryFile(sPath, frmSubEigerList.EntryItem);
                bRet = true;
            }
            frmSubEigerList.Dispose();
            return bRet;
        }
        #endregion

        #region "--- 入力チェック ---"
        /// <summary>
        /// 減算に必要な項目が入力されているか
        /// </summary>
        private bool CheckEntryData(ref String retErr)
        {
            // All problems are gathered into retErr instead of stopping at the first one; the
            // result is true only when none were found.
            retErr = "";
            string sErr = "";

            if (clsCommonUtil.CheckFileDirEntry(txtOutput.Text.Trim(), false) != 0)
            {
                retErr += "- Input the [Output path] is invalid.\r\n";
            }
            if (!clsGuiUtil.checkFacilityColEntry(cmbFacility, cmbColI0, cmbColI1, ref sErr))
            {
                retErr += sErr;
            }
            // Dark, air and background need counter data; the cell is optional.
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                clsCategoryDataInfo cCat = GetCategoryDataToDgvRow(i);
                string sCounterNo = Convert.ToString(dgvCategory.Rows[i].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value);
                // Rows with loaded channel averages skip both the counter and the image checks.
                bool bLoadDat = cCat.ChAve != null && cCat.ChAve.ChCount > 0;
                // Air with "" or "07" when only 3 files exist gets a counter error; Air with a
                // valid "02" and no images gets an image error; Cell with "" gets none.
                if (!bLoadDat && !cCat.Category.Equals(emFileCategory.Cell) && !CheckCounterFileNo(sCounterNo))
                {
                    retErr += String.Format("- Please select the Counter No.[{0}].\r\n", cCat.GetCategoryStr(false, true));
                }
                else if (!bLoadDat && sCounterNo.Length > 0 && cCat.FileCount == 0)
                {
                    retErr += String.Format("- Please entry the Image file.[{0}].\r\n", cCat.GetCategoryStr(false, true));
                }
            }
            // Background is checked by its grid rows; air and cell files are not required here.
            if (dgvBackground.Rows.Count == 0)
            {
                retErr += "- Please entry the dat file.[Background].\r\n";
            }
            if (m_arrSubSample.Count == 0)
            {
                retErr += "- Please entry the dat file.[Sample].\r\n";
            }
            if (cmbSampleCounter.SelectedIndex < 0)
            {
                retErr += "- Please select the Counter No.[Sample].\r\n";
            }
            // A factor of zero is rejected.
            if ((double)ntbConversionFactor.Value == 0)
            {
                retErr += "- Please enter the [Conversion Factor].\r\n";
            }
            return retErr.Length == 0;
        }
        #endregion

        #region "--- 試料一覧 ---"
        /// <summary>
        /// dat ファイルを試料一覧に加える（Conc 1, Multi 1）。既にある試料は加えない。
        /// </summary>
        private void EntryDatFileSampleList(string[] arrFiles)
        {
            // Grid edits are saved first so they survive the grid rebuild below.
            SetArrSubSampleList();
            string sMsg = "";
            string sErr = "";
            foreach (string sFile in arrFiles)
            {
                // Invalid files are listed in the message, and the remaining files are still
                // processed.
                if (!clsCommonUtil.checkEntryPath(sFile, ref sErr) || !clsCommonUtil.checkFileExtension(sFile, EXTENSION_DAT))
                {
                    sMsg += "- " + sFile + "\r\n";
                    continue;
                }
                clsSubtractSample cSmp = new clsSubtractSample();
                // This Id is provisional; UpdateArrSubtractSample renumbers all samples
                // afterwards.
                cSmp.Id = m_arrSubSample.Count;
                cSmp.File = sFile;
                cSmp.Unit = clsDatUtil.GetUnitToDatFile(sFile);
                cSmp.Conc = 1;
                cSmp.Multi = 1;
                SetSubSampleData(cSmp);
            }
            UpdateArrSubtractSample();
            dgvSample_SetAll(true);
            lblFileNum_SetText(lblSampleNum, dgvSample, m_arrSubSample.Count, false);
            if (sMsg.Length > 0)
            {
                // All invalid files are reported in one message after the valid ones have been
                // added.
                clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n" + sMsg, 0);
            }
        }

        /// <summary>
        /// 一覧で編集した Conc と Multi を試料に戻す
        /// </summary>
        private void SetArrSubSampleList()
        {
            // Runs over the shorter of the grid and the list. Column 3 is Conc and column 4 is
            // Multi: "2.5" gives 2.5, and "abc" keeps the old value.
            for (int i = 0; i < dgvSample.Rows.Count && i < m_arrSubSample.Count; i++)
            {
                double dVal = 0;
                if (double.TryParse(Convert.ToString(dgvSample.Rows[i].Cells[3].Value), out dVal))
                {
                    m_arrSubSample[i].Conc = dVal;
                }
                if (double.TryParse(Convert.ToString(dgvSample.Rows[i].Cells[4].Value), out dVal))
                {
                    m_arrSubSample[i].Multi = dVal;
                }
            }
            // The list is written back every time, even when no cell changed.
            UpdateArrSubtractSample();
        }

        /// <summary>
        /// 試料一覧を減算条件へ（Id は並び順、出力は 出力フォルダ + 試料名 + 拡張子）
        /// </summary>
        private void UpdateArrSubtractSample()
        {
            // Takes the output folder from the text box, not from m_cSubtraction.Output, so a
            // folder edited before saving is already used here.
            string sOutPath = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());
            for (int i = 0; i < m_arrSubSample.Count; i++)
            {
                // Ids are renumbered 0 to n-1, which closes any gaps left by removed samples.
                m_arrSubSample[i].Id = i;
                m_arrSubSample[i].Output = sOutPath + clsCommonUtil.getFileNameWithoutExtension(m_arrSubSample[i].File) + CLS_SETUP.SubtractFileExtension;
            }
            // The array is a snapshot; later list changes need this call again before
            // m_cSubtraction sees them.
            m_cSubtraction.Samples = m_arrSubSample.ToArray();
        }

        /// <summary>
        /// 削除する試料が選ばれているか
        /// </summary>
        private bool CheckSubSample()
        {
            // True only when the grid has rows and at least one of them is selected.
            return dgvSample.Rows.Count > 0 && dgvSample.SelectedRows.Count > 0;
        }

        /// <summary>
        /// 試料のカテゴリ（dat ファイルのイメージ、カウンタ、Ch 平均）を作る。dat に Ch が無ければ
        /// カウンターファイルから求め、カウンタの無いイメージは NoFiles に残る。
        /// </summary>
        private clsCategoryDataInfo GetCategorySample(clsSubtractSample cSmp)
        {
            // If the dat fails to load, the category carries only its Category and UnitName.
            clsCategoryDataInfo cCat = new clsCategoryDataInfo(null);
            cCat.Category = emFileCategory.Sample;
            cCat.UnitName = clsCommonUtil.getFileNameWithoutExtension(cSmp.File);

            clsDatFile cDat = new clsDatFile();
            if (!cDat.LoadDatFile(cSmp.File))
            {
                return cCat;
            }
            cCat.SetFile(cDat.ImageFiles);
            clsCounterFileInfo cInfo = null;
            // The counter is looked up by the dat's own counter file first; if that is absent or
            // unknown, it falls back to the selected sample counter number.
            if (cDat.CounterFile != null && cDat.CounterFile.Length > 0)
            {
                cInfo = CategoryData.GetCounterFileInfo(cDat.CounterFile, emCounterFileSearch.File);
            }
            if (cInfo == null)
            {
                cInfo = CategoryData.GetCounterFileInfo(m_cSubtraction.SampleCounterNo, emCounterFileSearch.No);
            }
            if (cInfo != null)
            {
                cCat.CounterNo = cInfo.No;
                cCat.CounterFile = cInfo.FileName;
            }
            // Channels stored in the dat are used directly; otherwise SetChCount works them out
            // and its returned object replaces cCat.
            if (cDat.Ch != null && cDat.Ch.ChCount > 0)
            {
                cCat.SetAverageChInfo(cDat.Ch.GetChAll());
            }
            else
            {
                cCat = CategoryData.SetChCount(cCat, FORM_MAIN.IsHdfData);
            }
            return cCat;
        }
        #endregion

        #region "--- カテゴリ平均 ---"
        /// <summary>
        /// Dark, Air, Cell, Background のカウンタ平均（Air/Cell/Background は dat ファイルの Ch があればそれ）と
        /// 試料ごとのカテゴリを揃える。開始時に中断されていれば false。
        /// </summary>
        private bool funcCategoryAverageData(object sender, DoWorkEventArgs e, bool bCell, string[] arrCounterFile,
                                             clsFacility cFacility, clsCounterFile cCount0, clsCounterFile cCount1)
        {
            // Cancellation is checked only once, before any work; after that the method always
            // runs to the end.
            BackgroundWorker bw = (BackgroundWorker)sender;
            if (!clsGuiUtil.checkRunProcCancel(bw, e)) { return false; }

            // Progress is reported at 0 on start and 4 at the end.
            bw.ReportProgress(0, "<max>4\t<cap>Category Processing...\t<vis>\t<percent>");

            if (!CategoryData.CheckFacility())
            {
                CategoryData.SetFacility(cFacility);
            }
            CategoryData.SetCounterFileInfo(arrCounterFile, FORM_MAIN.IsHdfData);

            // Dark only gets its unit name when it has a counter file; no channel average is set
            // for it here.
            clsCategoryDataInfo cData = CategoryData.GetCategoryDataInfo(emFileCategory.Dark);
            if (cData.CounterFile != null && cData.CounterFile.Length > 0)
            {
                cData.UnitName = "DarkAve";
                CategoryData.SetCategoryDataInfo(emFileCategory.Dark, cData, 0);
            }
            // Cell is processed only when bCell is true; otherwise its stored category stays as it
            // is.
            SetCategoryAverage(emFileCategory.Air, m_cSubtraction.Air, "AirAve");
            if (bCell)
            {
                SetCategoryAverage(emFileCategory.Cell, m_cSubtraction.Cell, "CellAve");
            }
            SetCategoryAverage(emFileCategory.Background, m_cSubtraction.Background, "BackAve");

            // Sample categories are rebuilt on every run, in the order of m_cSubtraction.Samples.
            m_arrCategorySample = new List<clsCategoryDataInfo>();
            foreach (clsSubtractSample cSmp in m_cSubtraction.Samples)
            {
                m_arrCategorySample.Add(GetCategorySample(cSmp));
            }

            bw.ReportProgress(4, "<cap>Category Process Done !\t<vis>\t<percent>");
            return true;
        }

        /// <summary>
        /// カテゴリにカウンターファイルがあれば、その dat ファイルの Ch を平均にする
        /// </summary>
        private void SetCategoryAverage(emFileCategory emCat, clsSubtractFileInfo cFile, string sUnitName)
        {
            // With a counter file, the dat's channels replace the average when it has any. Without
            // a counter file and with no ChAve, nothing changes. In the other cases the unit is
            // renamed and the category is stored again.
            clsCategoryDataInfo cData = CategoryData.GetCategoryDataInfo(emCat);
            if (cData.CounterFile != null && cData.CounterFile.Length > 0)
            {
                clsCounterCh clsC = clsDatUtil.GetChInfoToDatFile(cFile.File, 1);
                if (clsC != null && clsC.ChCount > 0)
                {
                    cData.SetAverageChInfo(clsC.GetChAll());
                }
            }
            else if (cData.ChAve == null)
            {
                return;
            }
            cData.UnitName = sUnitName;
            CategoryData.SetCategoryDataInfo(emCat, cData, 0);
        }
        #endregion
    }
}
