/*
 * Drives the ABS control's category grid and the calibration inputs around it. It handles the two
 * calibration runs (GC and Water), counter file selection, clearing category data, browsing for or
 * dropping .dat files, and the facility and I0/I1 column combos. All of these read and write the
 * shared category data in m_cAbsData and the per-row flag arrays m_arrDgvRowEnable and
 * m_arrDgvRowResultVisible. Most changes are mirrored to the other ABS tab through FORM_MAIN's
 * Send methods: the target is AbsGc when m_emBaseType is Gc, otherwise AbsW. dgvCategory_Init must
 * run before the other grid methods, because dgvCategory_InitRow sizes the flag arrays that they
 * index by row.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        /// <summary>
        /// Looks up the selected facility by name to get its file extension, then opens the counter
        /// file picker seeded with the current CounterFiles. On OK the chosen list is sent to the
        /// other ABS tab and applied to this control.
        /// </summary>
        private void btnCounterFile_Click(object sender, EventArgs e)
        {
            // SelectedIndex -1 means no facility is chosen; SelectedItem would then be null in the
            // lookup below.
            if (this.cmbFacility.SelectedIndex == -1)
            {
                clsCommonUtil.showMsg("Please select the Facility.", emMessageBoxButton.OK);
                return;
            }

            clsFacility cFacility = new clsFacility();
            // If the lookup by name fails, the handler returns without opening the dialog.
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref cFacility))
            {
                return;
            }

            fmCounterFile frame = new fmCounterFile(cFacility.Extension, this.CounterFiles.ToArray(), FORM_MAIN.COLOR_BACKGROUND, this.m_bDebug);
            frame.Text = "Counter file select";

            if (frame.ShowDialog(this) == DialogResult.OK)
            {
                // The tab index names the other ABS tab to notify: AbsGc for a Gc base type, AbsW
                // for every other value.
                emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
                if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
                {
                    emTabIndex = emTabMainIndex.AbsGc;
                }
                FORM_MAIN.SendCounterFileToOtherControl(frame.CounterFiles, emTabIndex);
                // A new List is built from the dialog's array, so this control keeps its own list
                // object rather than the dialog's array.
                this.RecieveCounterFileToOtherControl(new List<string>(frame.CounterFiles));
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            frame.Dispose();
            frame = null;

            // This runs after both OK and Cancel, so the tooltip always reflects the current base
            // type's counter files.
            this.SetCounterFileInTtp(this.m_emBaseType);
        }
        /// <summary>
        /// ABS Calibration
        /// </summary>
        private void btnGcCalibrationRun_Click(object sender, EventArgs e)
        {
            // Validates the average entry and then the GC calibration entry, stopping at the first
            // check that fails and showing its message. It applies the settings and shows the
            // output directory, then asks for confirmation, writes the calibration log and runs
            // prcGcCalibration. After a successful run it stores the configuration, plots the
            // result, refreshes the grid and reports categories that have no counter file.
            List<string> listCalibrationLog = new List<string>();
            string sMessage = "";

            //AverageCheck
            sMessage = "";
            // sMessage is reset before each check, so a message shown comes only from the check
            // that failed.
            if (!this.CheckAverageEntry(ref sMessage))
            {
                clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                return;
            }
            sMessage = "";
            if (!this.CheckGcCalibrationEntry(ref sMessage))
            {
                clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                return;
            }
            // The average info and GC conditions are applied before the confirmation prompt, so
            // they stay applied even if the user answers No.
            this.SetAverageInfo();
            this.SetConditionToControlGc();

            string sOutputDir = m_stCalibration.sOutputDir;
            // chkPathEnd normalizes the end of the directory path before it is shown in the label.
            sOutputDir = clsCommonUtil.chkPathEnd(sOutputDir);
            this.lblGcCalibOutputFile.Text = sOutputDir;

            // Repainting here makes the updated output label visible while the modal confirmation
            // box is open.
            this.Refresh();
            if (clsCommonUtil.showMsg("ABS GC calibration?", emMessageBoxButton.YesNo) == DialogResult.No)
            {
                return;
            }
            FORM_MAIN.SetStatuslbl("ABS GC calibration...");

            listCalibrationLog.Clear();
            // The log lines are built from the settings just applied and written before the
            // calibration starts.
            this.SetCalibrationLog(ref listCalibrationLog);
            CLS_LOG.Write(listCalibrationLog.ToArray(), true);

            // Buttons are locked only after confirmation, so the earlier returns never leave them
            // locked. The unlock near the end runs whether prcGcCalibration succeeds or fails.
            FORM_MAIN.LockBtn(false, false, true);
            if (this.prcGcCalibration())
            {
                this.SetConfigToConditionGc();

                // Pointing Range.FileName at the calibration output file makes the plot below use
                // that output.
                this.m_cAbsData.Range.FileName = this.m_cAbsData.OutputFile.FileName;
                UCL_PLOT.SetData(this.m_cAbsData);

                // The average is taken for the column chosen in cmbSetCol; a NaN result skips the
                // average display and the grid refresh.
                double dAverge = this.GetAverage(this.cmbSetCol.SelectedIndex);
                if (!double.IsNaN(dAverge))
                {
                    //Average
                    double dAbs = 0;
                    // Only the None base type copies the average into txtAverage, marks it pink
                    // and enables btnAverageSet and cmbSetCol; the Gc case changes nothing here.
                    switch (this.m_emBaseType)
                    {
                        case emAbsBaseType.None:
                            dAbs = dAverge;
                            this.txtAverage.BackColor = System.Drawing.Color.Pink;
                            this.txtAverage.Text = dAbs.ToString();
                            this.btnAverageSet.Enabled = true;
                            this.cmbSetCol.Enabled = true;
                            break;
                        case emAbsBaseType.Gc:
                            break;
                    }

                    clsGuiUtil.BeginUpdate(this.dgvCategory);
                    // bDef false lets rows whose result-visible flag is set show their ABS and
                    // transmittance values.
                    this.dgvCategory_SetAll(m_emBaseType, false);
                    clsGuiUtil.EndUpdate(this.dgvCategory);
                    this.Refresh();

                    // Categories without a counter file are listed in the main form's information
                    // area, and their no-entry data is then cleared.
                    string[] arrCounterNone = this.GetNoCounterFileListCategoryAll();
                    if (arrCounterNone.Length > 0)
                    {
                        FORM_MAIN.SetInformation(emInformationMode.CounterFile, "", arrCounterNone);
                        this.m_cAbsData.CategoryData.ClearNoEntryAll();
                    }
                }
            }
            FORM_MAIN.LockBtn(true, false, true);
            FORM_MAIN.SetStatusDone();
        }
        /// <summary>
        /// ABS Calibration
        /// </summary>
        private void btnWCalibrationRun_Click(object sender, EventArgs e)
        {
            // Runs the same sequence as the GC handler, using the water checks, conditions and
            // output label. The None branch fills txtAverage but does not enable btnAverageSet or
            // cmbSetCol.
            List<string> listCalibrationLog = new List<string>();
            string sMessage = "";

            //AverageCheck
            sMessage = "";
            if (!this.CheckAverageEntry(ref sMessage))
            {
                clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                return;
            }
            sMessage = "";
            // Runs after the average check passes; either failure shows its own message and stops
            // before any settings are applied.
            if (!this.CheckWaterCalibrationEntry(ref sMessage))
            {
                clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                return;
            }

            this.SetAverageInfo();
            // As in the GC handler, these settings are applied before the Yes/No prompt.
            this.SetConditionToControlWater();

            string sOutputDir = m_stCalibration.sOutputDir;
            sOutputDir = clsCommonUtil.chkPathEnd(sOutputDir);
            this.lblWCalibOutputFile.Text = sOutputDir;

            this.Refresh();
            // Answering No returns before logging or locking, so the buttons stay usable.
            if (clsCommonUtil.showMsg("ABS Water calibration?", emMessageBoxButton.YesNo) == DialogResult.No)
            {
                return;
            }
            FORM_MAIN.SetStatuslbl("ABS Water calibration...");

            listCalibrationLog.Clear();
            this.SetCalibrationLog(ref listCalibrationLog);
            CLS_LOG.Write(listCalibrationLog.ToArray(), true);

            FORM_MAIN.LockBtn(false, false, true);
            // The buttons stay locked while the water calibration runs. The unlock below runs
            // whether or not prcWaterCalibration succeeds.
            if (this.prcWaterCalibration())
            {
                //ABS setting
                this.SetConfigToConditionWater();

                // The plot's range file becomes the newly written output file before the data is
                // handed to UCL_PLOT.
                this.m_cAbsData.Range.FileName = this.m_cAbsData.OutputFile.FileName;
                UCL_PLOT.SetData(this.m_cAbsData);

                // A NaN average leaves the grid and txtAverage untouched, even though the
                // calibration itself succeeded.
                double dAverge = this.GetAverage(this.cmbSetCol.SelectedIndex);
                if (!double.IsNaN(dAverge))
                {
                    //Average
                    double dAbs = 0;
                    switch (this.m_emBaseType)
                    {
                        case emAbsBaseType.None:
                            dAbs = dAverge;
                            this.txtAverage.BackColor = System.Drawing.Color.Pink;
                            this.txtAverage.Text = dAbs.ToString();
                            break;
                        case emAbsBaseType.Gc:
                            break;
                    }

                    clsGuiUtil.BeginUpdate(this.dgvCategory);
                    // The grid is redrawn with bDef false, so result columns appear for rows
                    // flagged visible.
                    this.dgvCategory_SetAll(m_emBaseType, false);
                    clsGuiUtil.EndUpdate(this.dgvCategory);
                    this.Refresh();


                    // Any category still lacking a counter file is reported, and its no-entry data
                    // is cleared.
                    string[] arrCounterNone = this.GetNoCounterFileListCategoryAll();
                    if (arrCounterNone.Length > 0)
                    {
                        FORM_MAIN.SetInformation(emInformationMode.CounterFile, "", arrCounterNone);
                        this.m_cAbsData.CategoryData.ClearNoEntryAll();
                    }
                }
            }

            // Unlocks the buttons and sets the status to done after both success and failure.
            FORM_MAIN.LockBtn(true, false, true);
            FORM_MAIN.SetStatusDone();
        }
        /// <summary>
        /// Category Data init
        /// </summary>
        private void InitCategoryData()
        {
            // Resets the Dark, Air and Cell entries to fresh info objects that keep only the Id
            // and Category read from clones of the current entries. Then only the Water category
            // (base type None) or the GC category (base type Gc) is replaced; with any other base
            // type neither is touched.
            clsCategoryDataInfo cInfo = this.m_cAbsData.CategoryData.DarkData.Clone();
            clsCategoryDataInfo cInitInfo = new clsCategoryDataInfo(null);
            cInitInfo.Id = cInfo.Id;
            cInitInfo.Category = cInfo.Category;
            this.m_cAbsData.CategoryData.SetCategoryDataInfo(cInfo.Category, cInitInfo, 0);

            cInfo = this.m_cAbsData.CategoryData.AirData.Clone();
            cInitInfo = new clsCategoryDataInfo(null);
            cInitInfo.Id = cInfo.Id;
            cInitInfo.Category = cInfo.Category;
            this.m_cAbsData.CategoryData.SetCategoryDataInfo(cInfo.Category, cInitInfo, 0);

            cInfo = this.m_cAbsData.CategoryData.CellData.Clone();
            cInitInfo = new clsCategoryDataInfo(null);
            cInitInfo.Id = cInfo.Id;
            cInitInfo.Category = cInfo.Category;
            this.m_cAbsData.CategoryData.SetCategoryDataInfo(cInfo.Category, cInitInfo, 0);

            // Only the category belonging to this control's base type is reset; the other one
            // keeps its data.
            if (this.m_emBaseType.Equals(emAbsBaseType.None))
            {
                this.m_cAbsData.CategoryWater = new clsCategoryDataInfo(null);
                this.m_cAbsData.CategoryWater.Category = emFileCategory.Water;
            }
            else if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                this.m_cAbsData.CategoryGc = new clsCategoryDataInfo(null);
                this.m_cAbsData.CategoryGc.Category = emFileCategory.Gc;
            }
        }
        /// <summary>
        /// Category clear
        /// </summary>
        private void btnCategoryClear_Click(object sender, EventArgs e)
        {
            // After a Yes answer, resets category data and row flags, sends empty data for Air,
            // Cell, Water and Gc to the main form, and redraws the grid. It also empties the file
            // list and selection and clears three calibration text boxes.
            if (clsCommonUtil.showMsg("Clear data all?", emMessageBoxButton.YesNo) == DialogResult.No)
            {
                return;
            }
            this.InitCategoryData();
            // dgvCategory_InitRow marks every row enabled with results hidden and already redraws
            // the grid with bDef true; the later dgvCategory_SetAll redraws it again with bDef
            // false.
            this.dgvCategory_InitRow();
            this.SetCategoryDataAndSendMainForm("", 1, emFileCategory.Air);
            this.SetCategoryDataAndSendMainForm("", 1, emFileCategory.Cell);
            this.SetCategoryDataAndSendMainForm("", 1, emFileCategory.Water);
            this.SetCategoryDataAndSendMainForm("", 1, emFileCategory.Gc);

            clsGuiUtil.BeginUpdate(this.dgvCategory);
            this.dgvCategory_SetAll(this.m_emBaseType, false);
            clsGuiUtil.EndUpdate(this.dgvCategory);

            // An empty array, not null, gives a file count of zero with the default flag off in
            // lstImageFile_SetItem.
            lstImageFile_SetItem(new string[0]);

            DgvClearSelection(this.dgvCategory);
            this.Refresh();
            this.txtWCalibWater.Text = "";
            this.txtGcCalibAir.Text = "";
            this.txtGcCalibStd.Text = "";
        }
        /// <summary>
        /// Category delete
        /// </summary>
        private void btnCategoryDelete_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Data file select
        /// </summary>
        private void btnCalibBrowse_Click(object sender, EventArgs e)
        {
            // One handler serves five browse buttons and maps each button's Name to its text box.
            // A button with any other name leaves txt null, so the dialog still opens but its
            // result is discarded.
            string sFilter = "dat file(*.dat)|*.dat";
            string sDir = "";

            Button control = (Button)sender;
            TextBox txt = null;
            switch (control.Name)
            {
                case "btnWCalibAirBrowse":
                    txt = this.txtWCalibAir;
                    break;
                case "btnWCalibCellBrowse":
                    txt = this.txtWCalibCell;
                    break;
                case "btnWCalibWaterBrowse":
                    txt = this.txtWCalibWater;
                    break;
                case "btnGcCalibAirBrowse":
                    txt = this.txtGcCalibAir;
                    break;
                case "btnGcCalibStdBrowse":
                    txt = this.txtGcCalibStd;
                    break;
            }
            // The dialog starts in the directory of the current text; empty text or an unmatched
            // button starts it with an empty directory.
            if (txt != null)
            {
                sDir = txt.Text.Trim();
                if (sDir.Length > 0)
                {
                    sDir = clsCommonUtil.getDirectoryName(sDir);
                }
            }

            string sFile = "";
            string sCurrentDir = "";
            if (clsGuiUtil.selectFileOne(sFilter, sDir, ref sCurrentDir, ref sFile))
            {
                if (txt != null)
                {
                    // The text box receives the value returned through sCurrentDir and then takes
                    // focus.
                    txt.Text = sCurrentDir;
                    txt.Focus();
                }
            }
        }
        /// <summary>
        /// Value DataGridView Init
        /// </summary>
        private void dgvCategory_Init(emAbsBaseType emBase)
        {
            // Clears the grid, sets cell selection with a transparent selection back color and
            // black text, and adds m_iCategoryCount empty rows. dgvCategory_InitRow runs after
            // EndUpdate, because it sizes the flag arrays from Rows.Count.
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            clsGuiUtil.dgv_Clear(this.dgvCategory);
            this.dgvCategory.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // With a transparent selection back color and black selection text, selected cells
            // keep their own colors.
            this.dgvCategory.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Transparent;
            this.dgvCategory.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            for (int iIdx = 0; iIdx < this.m_iCategoryCount; iIdx++)
            {
                this.dgvCategory.Rows.Add();
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);

            this.dgvCategory_InitRow();
        }

        private void dgvCategory_InitRow()
        {
            // Both flag arrays are sized to the real row count, so indexing them by any valid row
            // is in range. Every row starts enabled with its results hidden.
            this.m_arrDgvRowEnable = new bool[this.dgvCategory.Rows.Count];
            this.m_arrDgvRowResultVisible = new bool[this.dgvCategory.Rows.Count];
            for (int iRow = 0; iRow < this.dgvCategory.Rows.Count; iRow++)
            {
                this.m_arrDgvRowEnable[iRow] = true;
                this.m_arrDgvRowResultVisible[iRow] = false;
            }
            // bDef true suppresses the ABS and transmittance columns for every row on this first
            // draw.
            this.dgvCategory_SetAll(m_emBaseType, true);
        }
        /// <summary>
        /// 活性／非活性 DGVの状態
        /// </summary>
        private void dgvCategory_SetEnable()
        {
            // Clears the selection, then applies each row's color and editability from
            // m_arrDgvRowEnable. The array must already cover every row, which dgvCategory_InitRow
            // ensures.
            clsGuiUtil.dgv_ClearSelection(this.dgvCategory);
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            for (int iRow = 0; iRow < this.dgvCategory.Rows.Count; iRow++)
            {
                this.dgvCategory_SetEnable(iRow, m_arrDgvRowEnable[iRow]);
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);
        }

        private void dgvCategory_SetEnable(int iRow, bool bEnable)
        {
            // Colors columns 0 to 7 of one row with the enabled or disabled palette. Column 3
            // becomes read-only only for disabled rows, because bValueEnable is true exactly when
            // bEnable is false.
            System.Drawing.Color cBack = System.Drawing.Color.Empty;
            System.Drawing.Color cFont = System.Drawing.Color.Empty;
            bool bValueEnable = false;

            if (bEnable)
            {
                cBack = COLOR_DGV_BACK_ENABLE;
                cFont = COLOR_DGV_FONT_ENABLE;
                bValueEnable = false;
            }
            else
            {
                cBack = COLOR_DGV_BACK_DISENABLE;
                cFont = COLOR_DGV_FONT_DISENABLE;
                bValueEnable = true;
            }
            this.dgvCategory[0, iRow].Style.BackColor = cBack;
            this.dgvCategory[0, iRow].Style.ForeColor = cFont;
            this.dgvCategory[1, iRow].Style.BackColor = cBack;
            this.dgvCategory[1, iRow].Style.ForeColor = cFont;
            this.dgvCategory[2, iRow].Style.BackColor = cBack;
            this.dgvCategory[2, iRow].Style.ForeColor = cFont;

            this.dgvCategory[3, iRow].Style.BackColor = cBack;
            if (bEnable)
            {
                // For enabled rows, dgv_setBackColorToValue is then applied to the counter cell
                // with the enable color and COLOR_DGV_COUNTER_NON; disabled rows keep the plain
                // disabled color.
                clsGuiUtil.dgv_setBackColorToValue(this.dgvCategory[3, iRow], COLOR_DGV_BACK_ENABLE, FORM_MAIN.COLOR_DGV_COUNTER_NON);
            }
            this.dgvCategory[3, iRow].Style.ForeColor = cFont;
            this.dgvCategory[3, iRow].ReadOnly = bValueEnable;

            this.dgvCategory[4, iRow].Style.BackColor = cBack;
            this.dgvCategory[4, iRow].Style.ForeColor = cFont;
            this.dgvCategory[5, iRow].Style.BackColor = cBack;
            this.dgvCategory[5, iRow].Style.ForeColor = cFont;
            this.dgvCategory[6, iRow].Style.BackColor = cBack;
            this.dgvCategory[6, iRow].Style.ForeColor = cFont;
            this.dgvCategory[7, iRow].Style.BackColor = cBack;
            this.dgvCategory[7, iRow].Style.ForeColor = cFont;
        }

        private void dgvCategory_SetAll(emAbsBaseType emBase, bool bDef = false)
        {
            // Loops over m_iCategoryCount rows, maps each row to its category for emBase and
            // writes it; bDef is passed through unchanged.
            clsCategoryDataInfo cCategory = null;

            clsGuiUtil.BeginUpdate(this.dgvCategory);
            for (int iRow = 0; iRow < this.m_iCategoryCount; iRow++)
            {
                cCategory = GetCategoryDataToDgvRow(iRow, emBase);
                dgvCategory_Set(iRow, cCategory, bDef);
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);
        }

        private void dgvCategory_Set(int iRowIdx, clsCategoryDataInfo cCategory, bool bDef)
        {
            // Rows outside the grid are ignored, so calls for rows that do not exist change
            // nothing.
            if (iRowIdx < 0 || iRowIdx >= this.dgvCategory.Rows.Count)
            {
                return;
            }

            // Each text starts as DEF_STR and centered. A number replaces it, aligned right, only
            // when it passes checkDoubleValueEnable; channel averages and ABS must also be zero or
            // more.
            string sId = DEF_STR;
            string sFile = DEF_STR;
            string sChAveI0 = DEF_STR;
            string sChAveI1 = DEF_STR;
            string sAbs = DEF_STR;
            string sTrans = DEF_STR;
            string sCounter = "";

            DataGridViewContentAlignment iHAlIgnI0 = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewContentAlignment iHAlIgnI1 = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewContentAlignment iHAlAbs = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewContentAlignment iHAlTrans = DataGridViewContentAlignment.MiddleCenter;

            // The status column always shows "Entry".
            string sStatus = "Entry";

            sId = cCategory.GetIdAlphabetStr(true);
            sFile = cCategory.GetCategoryStr(false, true);
            // Column 2 ends up showing the category's file count.
            sId = cCategory.FileCount.ToString();

            // The counter column prefers CounterNo. Otherwise it shows the No of the counter file
            // info found by CounterFile's file name, and it stays empty when neither gives a
            // value.
            if (cCategory.CounterNo.Length > 0)
            {
                sCounter = cCategory.CounterNo;
            }
            else if (cCategory.CounterFile != null && cCategory.CounterFile.Length > 0)
            {
                clsCounterFileInfo info = this.m_cAbsData.CategoryData.GetCounterFileInfo(cCategory.CounterFile, emCounterFileSearch.FileName);
                if (info != null)
                {
                    sCounter = String.Format("{0}", info.No);
                }
            }

            // Both the I0 and I1 combos must resolve to facility column indexes of zero or more;
            // otherwise columns 4 to 7 keep their defaults.
            int iSelectIndexI0 = -1, iSelectIndexI1 = -1;
            if (this.cmbColI0.SelectedIndex != -1)
            {
                iSelectIndexI0 = this.m_cAbsData.CategoryData.GetIndexToFacilityColName(this.cmbColI0.SelectedItem.ToString());
            }
            if (this.cmbColI1.SelectedIndex != -1)
            {
                iSelectIndexI1 = this.m_cAbsData.CategoryData.GetIndexToFacilityColName(this.cmbColI1.SelectedItem.ToString());
            }

            if (iSelectIndexI0 >= 0 && iSelectIndexI1 >= 0)
            {
                // Dark rows with files show per-channel averages for I0 and I1; for example
                // 12.3456789 formats as "12.34568" with "#0.#####".
                if (cCategory.Category.Equals(emFileCategory.Dark))
                {
                    if (cCategory.Files != null && cCategory.Files.Length > 0)
                    {
                        double dAve = -1;
                        double dSub = -1;
                        if (cCategory.ChAve != null)
                        {
                            dAve = cCategory.ChAve.GetCh(iSelectIndexI0).dCh;
                            if (clsCommonUtil.checkDoubleValueEnable(dAve) && dAve >= 0)
                            {
                                sChAveI0 = dAve.ToString("#0.#####");
                                iHAlIgnI0 = DataGridViewContentAlignment.MiddleRight;
                            }

                            dSub = cCategory.ChAve.GetCh(iSelectIndexI1).dCh;
                            if (clsCommonUtil.checkDoubleValueEnable(dSub) && dSub >= 0)
                            {
                                sChAveI1 = dSub.ToString("#0.#####");
                                iHAlIgnI1 = DataGridViewContentAlignment.MiddleRight;
                            }
                        }
                    }
                }
                else
                {
                    // Other rows show ABS and transmittance only when bDef is false, the row's
                    // result-visible flag is set and FileCount is above zero. ABS is computed
                    // against the Dark data.
                    if (!bDef)
                    {
                        if (this.m_arrDgvRowResultVisible[iRowIdx])
                        {
                            if (cCategory.FileCount > 0)
                            {
                                double dAbs = cCategory.GetAverageCh(this.m_cAbsData.CategoryData.DarkData, iSelectIndexI0, iSelectIndexI1);
                                if (clsCommonUtil.checkDoubleValueEnable(dAbs) && dAbs >= 0)
                                {
                                    sAbs = dAbs.ToString(clsCommonUtil.getFormatToString(3));
                                    iHAlAbs = DataGridViewContentAlignment.MiddleRight;

                                    // Transmittance is tried only after a valid ABS, and it is
                                    // shown even when negative, since only checkDoubleValueEnable
                                    // gates it.
                                    double dTrans = this.m_cAbsData.CategoryData.GetTransmittance(cCategory, iSelectIndexI0, iSelectIndexI1);
                                    if (clsCommonUtil.checkDoubleValueEnable(dTrans))
                                    {
                                        sTrans = dTrans.ToString(clsCommonUtil.getFormatToString(5));
                                        iHAlTrans = DataGridViewContentAlignment.MiddleRight;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            this.dgvCategory.Rows[iRowIdx].Cells[1].Value = sStatus;
            this.dgvCategory.Rows[iRowIdx].Cells[0].Value = sFile;
            this.dgvCategory.Rows[iRowIdx].Cells[2].Value = sId;

            this.dgvCategory.Rows[iRowIdx].Cells[4].Value = sChAveI0;
            this.dgvCategory.Rows[iRowIdx].Cells[4].Style.Alignment = iHAlIgnI0;
            this.dgvCategory.Rows[iRowIdx].Cells[5].Value = sChAveI1;
            this.dgvCategory.Rows[iRowIdx].Cells[5].Style.Alignment = iHAlIgnI1;

            this.dgvCategory.Rows[iRowIdx].Cells[6].Value = sAbs;
            this.dgvCategory.Rows[iRowIdx].Cells[6].Style.Alignment = iHAlAbs;
            this.dgvCategory.Rows[iRowIdx].Cells[7].Value = sTrans;
            this.dgvCategory.Rows[iRowIdx].Cells[7].Style.Alignment = iHAlTrans;

            this.dgvCategory.Rows[iRowIdx].Cells[3].Value = sCounter;
        }

        private void dgvCategory_CounterFileSet()
        {
            // Turns CounterFiles into combo items and installs them in column 3, then reapplies
            // every row's enable colors and read-only state.
            string[] sItem = clsGuiUtil.getCounterCmbItemArr(this.CounterFiles.ToArray());
            clsGuiUtil.dgv_setCmbItem(dgvCategory, sItem, 3, "CounterFile", CTRL_GC_DGV_HEIGHT, FORM_MAIN.COLOR_DGV_COUNTER_NON);

            dgvCategory_SetEnable();
        }

        private void dgvCategory_ConterFileClear()
        {
            // Setting Value raises CellValueChanged. With an empty value that handler finds no
            // file path and leaves the category data unchanged.
            for (int iRow = 0; iRow < this.dgvCategory.Rows.Count; iRow++)
            {
                this.dgvCategory.Rows[iRow].Cells[3].Value = "";
            }
        }
        /// <summary>
        /// Counter file change
        /// </summary>
        private void dgvCategory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Returns unless the main form's selected tab is this control's tab, so edits made
            // while another tab is selected are neither processed nor re-sent.
            emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
            if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                emTabIndex = emTabMainIndex.AbsGc;
            }
            if (FORM_MAIN.SelectTabIndex != (int)emTabIndex)
            {
                return;
            }

            int iColCounterFileNo = 3;
            string[] sFileArr = null;

            string sMessage = "";
            // Only the counter column (3) is handled; the cell's back color is refreshed before
            // anything else.
            if (e.ColumnIndex == iColCounterFileNo)
            {
                clsCategoryDataInfo cCat = this.GetCategoryDataToDgvRow(e.RowIndex, this.m_emBaseType);
                clsGuiUtil.dgv_setBackColorToValue(this.dgvCategory[e.ColumnIndex, e.RowIndex], System.Drawing.Color.White, FORM_MAIN.COLOR_DGV_COUNTER_NON);
                string sCounterNo = "";
                if (this.dgvCategory.Rows[e.RowIndex].Cells[iColCounterFileNo].Value != null)
                {
                    sCounterNo = this.dgvCategory.Rows[e.RowIndex].Cells[iColCounterFileNo].Value.ToString();
                }

                bool bExec = false;
                // Work is done only when the cell's number differs from the category's stored
                // CounterNo.
                if (cCat.CounterNo != sCounterNo)
                {
                    bExec = true;
                }
                if (bExec)
                {
                    string sFilePath = "";
                    // The number is looked up by No; an empty or unknown number gives an empty
                    // path, and the category is left unchanged.
                    if (sCounterNo.Length > 0)
                    {
                        clsCounterFileInfo cInfo = this.m_cAbsData.CategoryData.GetCounterFileInfo(sCounterNo, emCounterFileSearch.No);
                        if (cInfo != null)
                        {
                            sFilePath = cInfo.FileName;
                        }
                    }

                    if (sFilePath.Length > 0 && cCat.Files != null)
                    {
                        // sFileArr receives the category's image files listed in the message as
                        // having no data in the counter file; an empty result accepts the counter
                        // file.
                        this.CheckImageFileCounterData(sFilePath, cCat.Files, ref sFileArr);
                        if (sFileArr.Length == 0)
                        {
                            cCat.CounterNo = sCounterNo;
                            cCat.CounterFile = sFilePath;

                            // EntryCounterFile returns the category that is then sent to the other
                            // ABS tab.
                            cCat = this.EntryCounterFile(cCat);

                            FORM_MAIN.SendCategoryDataToOtherControl(cCat, emTabIndex);
                        }
                        else
                        {
                            // The missing file names are listed in the message and the cell is
                            // blanked. The blank value re-enters this handler, finds no path and
                            // does nothing further.
                            sMessage = String.Format("No data was found in the counter file.[{0}]\r\n\r\n\n", cCat.Category.ToString());
                            for (int iFIdx = 0; iFIdx < sFileArr.Length; iFIdx++)
                            {
                                string sFile = clsCommonUtil.getFileName(sFileArr[iFIdx]);
                                sMessage += String.Format(" - {0}\r\n", sFile);
                            }
                            clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                            this.dgvCategory.Rows[e.RowIndex].Cells[iColCounterFileNo].Value = "";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Value DGV Button Click
        /// </summary>
        private void dgvCategory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 1 on an enabled row validates and then opens file entry for that row. Column
            // 3 clears the category's FileLoad flag and sends the category to the other ABS tab.
            switch (e.ColumnIndex)
            {
                case 1:
                    if (this.m_arrDgvRowEnable[e.RowIndex])
                    {
                        string sMessage = "";
                        // A failed CheckAddCategoryFile shows its message and stops before file
                        // entry starts.
                        if (!this.CheckAddCategoryFile(ref sMessage))
                        {
                            clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                            return;
                        }
                        this.dgvCategoryColButton_Click(e.RowIndex);
                    }
                    break;
                case 3:
                    clsCategoryDataInfo cCat = this.GetCategoryDataToDgvRow(e.RowIndex, this.m_emBaseType);
                    emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
                    if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
                    {
                        emTabIndex = emTabMainIndex.AbsGc;
                    }
                    if (cCat != null)
                    {
                        cCat.FileLoad = false;
                        FORM_MAIN.SendCategoryDataToOtherControl(cCat, emTabIndex);
                    }
                    break;
            }
        }
        /// <summary>
        /// Value DGV Button Click
        /// </summary>
        private void dgvCategoryColButton_Click(int iIndex)
        {
            // EntryImageFile reports through ref whether files were entered (bEntry) and whether
            // the category is new (bNew). On entry the row is redrawn with bDef true and the file
            // list and count label are updated. The category is sent on only when its files all
            // have counter data.
            bool bNew = false;
            string[] sFile = null;
            string sCounterFile = "";
            string[] sFileArr = null;
            string sMessage = "";
            clsCategoryDataInfo cCatN = this.GetCategoryDataToDgvRow(iIndex, this.m_emBaseType);
            if (cCatN != null)
            {
                bool bEntry = this.EntryImageFile(ref bNew, ref cCatN);

                //register category
                if (bNew)
                {
                    if (cCatN.Equals(emFileCategory.Water) && cCatN.Equals(emFileCategory.Gc))
                    {
                        if (cCatN.Equals(emFileCategory.Water))
                        {
                            this.m_cAbsData.CategoryWater = cCatN.Clone();
                        }
                        else if (cCatN.Equals(emFileCategory.Gc))
                        {
                            this.m_cAbsData.CategoryGc = cCatN.Clone();
                        }
                        cCatN = null;
                    }
                }
                else
                {
                    cCatN = null;
                }
                if (bEntry)
                {
                    //dgv update
                    this.dgvCategory_Set(iIndex, cCatN, true);

                    //表示更新
                    if (FORM_MAIN.IsHdfData)
                    {
                        dgvImageEiger_SetItem(cCatN);
                    }
                    else
                    {
                        clsGuiUtil.lstFile_SetItem(this.lstImageFile, cCatN.Files, true);
                    }

                    clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, cCatN.Files.Length, false);
                }

                // Files and the counter path are read only while cCatN is set; when it is null,
                // sFile stays null and the check and send below are skipped.
                if (cCatN != null)
                {
                    if (cCatN.Files != null)
                    {
                        sFile = cCatN.Files;
                    }
                    if (cCatN.CounterFile != null)
                    {
                        sCounterFile = cCatN.CounterFile;
                    }
                }
            }
            emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
            if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                emTabIndex = emTabMainIndex.AbsGc;
            }

            // Both image files and a counter file path are required before the counter data is
            // checked.
            if (sFile != null && sCounterFile.Length > 0)
            {
                this.CheckImageFileCounterData(sCounterFile, sFile, ref sFileArr);
                // If any file lacks counter data, the message lists it and the method returns
                // without sending the category.
                if (sFileArr.Length > 0)
                {
                    sMessage = String.Format("No data was found in the counter file.[{0}]\r\n\r\n\n", cCatN.Category.ToString());
                    for (int iFIdx = 0; iFIdx < sFileArr.Length; iFIdx++)
                    {
                        string sFile1 = clsCommonUtil.getFileName(sFileArr[iFIdx]);
                        sMessage += String.Format(" - {0}\r\n", sFile1);
                    }
                    clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                    return;
                }
                FORM_MAIN.SendCategoryDataToOtherControl(cCatN, emTabIndex);
            }
        }
        /// <summary>
        /// Enter Key Press
        /// </summary>
        private void dgvCategory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
        /// <summary>
        /// Value Cell Current Index
        /// </summary>
        private void dgvCategory_CurrentCellChanged(object sender, EventArgs e)
        {
            // Stores the new current row in m_iBeforeEnterIndex, clears both file views, and fills
            // the Eiger grid or the file list with that row's category files. The count label gets
            // the list's right edge, the file count and the default flag set to true.
            if (this.dgvCategory.CurrentCell != null)
            {
                int iIndex = this.dgvCategory.CurrentCell.RowIndex;
                this.m_iBeforeEnterIndex = iIndex;
                clsCategoryDataInfo cCat = this.GetCategoryDataToDgvRow(iIndex, this.m_emBaseType);

                lstImageFile_SetItem(new string[0]);
                clsGuiUtil.dgv_Clear(this.dgvImageEiger);
                bool bDefValue = true;
                int iFileNum = 0;
                if (cCat != null && cCat.Files != null)
                {
                    iFileNum = cCat.Files.Length;
                    if (FORM_MAIN.IsHdfData)
                    {
                        this.dgvImageEiger_SetItem(cCat);
                    }
                    else
                    {
                        this.lstFile_SetItem(this.lstImageFile, cCat.Files, true);
                    }
                }
                clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile.Left + this.lstImageFile.Width, iFileNum, bDefValue);
            }
        }
        /// <summary>
        /// DataGridView(Eiger)更新
        /// </summary>
        private void dgvImageEiger_SetItem(clsCategoryDataInfo cCat)
        {
            // Rebuilds the Eiger grid inside Begin/EndUpdate; a category with FileCount of zero
            // leaves it empty.
            clsGuiUtil.BeginUpdate(this.dgvImageEiger);
            clsGuiUtil.dgv_Clear(this.dgvImageEiger);
            if (cCat.FileCount > 0)
            {
                this.dgvImageEiger_SetAll(cCat.Files);
            }
            clsGuiUtil.EndUpdate(this.dgvImageEiger);
        }

        private void dgvImageEiger_SetAll(string[] arrItems)
        {
            // File strings are converted by FORM_MAIN into Eiger entries before the grid is
            // filled.
            clsEigerEntryFile[] arrItem = FORM_MAIN.ConvEigerEntryFileToString(arrItems);
            FORM_MAIN.dgvEigerFile_SetAll(this.dgvImageEiger, arrItem);
        }
        /// <summary>
        /// File List Control Initialize Item
        /// </summary>
        private void lstImageFile_SetItem(string[] arrFile)
        {
            // A null array gives a count of zero with the default flag set; an empty array gives
            // zero with the flag off.
            clsGuiUtil.lstFile_SetItem(lstImageFile, arrFile, true);

            bool bDefValue = false;
            int iFileNum = 0;
            if (arrFile == null)
            {
                bDefValue = true;
            }
            else
            {
                iFileNum = arrFile.Length;
            }

            clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, iFileNum, bDefValue);
        }
        /// <summary>
        /// Facility Name Change
        /// </summary>
        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only on this control's active tab. It sends the facility to the other tab, then
            // resets and refills the I0 and I1 combos with the facility's columns.
            emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
            if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                emTabIndex = emTabMainIndex.AbsGc;
            }
            if (FORM_MAIN.SelectTabIndex != (int)emTabIndex)
            {
                return;
            }

            // Convert.ToString turns a null SelectedItem into an empty string, so a cleared
            // facility is sent as "".
            FORM_MAIN.SendFacilityToOtherControl(Convert.ToString(this.cmbFacility.SelectedItem), emTabIndex);

            this.cmbColI0.SelectedIndex = -1;
            this.cmbColI1.SelectedIndex = -1;
            if (this.cmbFacility.SelectedIndex != -1)
            {
                string sFacility = this.cmbFacility.SelectedItem.ToString();
                CLS_SETUP.cmbCol_SetItem(this.cmbColI0, sFacility, true);
                CLS_SETUP.cmbCol_SetItem(this.cmbColI1, sFacility, true);

                // Selecting index 0 in each combo fires cmbCol_SelectedIndexChanged, which sends
                // the column and redraws row 0.
                this.cmbColI0.SelectedIndex = 0;
                this.cmbColI1.SelectedIndex = 0;
            }
        }

        private void cmbCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Serves both column combos: the combo named cmbColI1 maps to index 1, and any other
            // to 0. Unlike the facility handler, it does not check the selected tab.
            ComboBox cmbBox = (ComboBox)sender;

            // The -1 resets made by the facility handler leave SelectedItem null, so nothing is
            // sent for them.
            if (cmbBox.SelectedItem != null)
            {
                string sCol = cmbBox.SelectedItem.ToString();
                int iIndex = 0;
                if (cmbBox.Name.Equals("cmbColI1"))
                {
                    iIndex = 1;
                }
                emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
                if (this.m_emBaseType.Equals(emAbsBaseType.Gc))
                {
                    emTabIndex = emTabMainIndex.AbsGc;
                }
                FORM_MAIN.SendColToOtherControl(iIndex, sCol, emTabIndex);

                // Only grid row 0 is redrawn, from the Dark data, with bDef false.
                dgvCategory_Set(0, this.m_cAbsData.CategoryData.DarkData, false);
            }
        }

        private void cmbSetCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            //EntryVisible
            if (!this.btnAverageSet.Enabled)
            {
                return;
            }

            double dAve = 0;
            dAve = GetAverage(this.cmbSetCol.SelectedIndex);

            // An average that fails checkDoubleValueEnable leaves the text box's previous value.
            if (clsCommonUtil.checkDoubleValueEnable(dAve))
            {
                this.txtAverage.Text = dAve.ToString();
            }
        }

        private void cmbNormCol_SetItem()
        {
            // Replaces the normalization combo's items with CMB_NORM_ITEMS inside Begin/EndUpdate.
            clsGuiUtil.BeginUpdate(this.cmbNormCol);
            this.cmbNormCol.Items.Clear();
            this.cmbNormCol.Items.AddRange(CMB_NORM_ITEMS);
            clsGuiUtil.EndUpdate(this.cmbNormCol);
        }
        /// <summary>
        /// Drag and Drop Event
        /// </summary>
        private void txtFile_DragDrop(object sender, DragEventArgs e)
        {
            // Serves the calibration .dat text boxes and maps each box's Name to a file category;
            // any other name keeps None. Only a drop of exactly one file is handled.
            TextBox txt = (TextBox)sender;
            string sExtension = ".dat";
            emFileCategory emCategory = emFileCategory.None;

            string[] arrFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // m_sBeforeEnter holds the box's previous text while the drop is handled and is set
            // back to "" once it completes.
            this.m_sBeforeEnter = "";
            if (arrFiles.Length == 1)
            {
                switch (txt.Name)
                {
                    case "txtWCalibCell":
                        emCategory = emFileCategory.Cell;
                        break;
                    case "txtWCalibWater":
                        emCategory = emFileCategory.Water;
                        break;
                    case "txtGcCalibAir":
                    case "txtWCalibAir":
                        emCategory = emFileCategory.Air;
                        break;
                    case "txtGcCalibStd":
                        emCategory = emFileCategory.Gc;
                        break;
                }

                if (txt != null)
                {
                    this.m_sBeforeEnter = txt.Text.Trim();
                    // Dropping the file already shown does nothing.
                    if (!this.m_sBeforeEnter.Equals(arrFiles[0]))
                    {
                        string sMessage = "";
                        // CheckDatFileEntry validates the file for its category; a failure shows
                        // the message and leaves the text unchanged.
                        if (!this.CheckDatFileEntry(emCategory, arrFiles[0], ref sMessage))
                        {
                            clsCommonUtil.showMsg(sMessage, emMessageBoxButton.OK);
                            return;
                        }
                        clsGuiUtil.txtFile_DragDrop(txt, arrFiles, sExtension);
                        // The category data is set from the box's resulting text, with 1 as the
                        // second argument, and sent to the main form; row enable states are then
                        // reapplied.
                        this.SetCategoryDataAndSendMainForm(txt.Text, 1, emCategory);

                        this.dgvCategory_SetEnable();
                    }
                    this.m_sBeforeEnter = "";
                }
            }
        }
    }
}
