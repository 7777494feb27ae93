/*
 * Drives the main form's averaging tab: it starts and stops autorun, runs one averaging pass on
 * demand, edits the range and mask-range grids, and holds the helpers that update controls. The
 * autorun button works as a toggle. While CLS_SETUP.AUTORUN_ON is set, it pauses and tears down
 * the running autorun. Otherwise it validates parameters, gathers settings through
 * fmAutorunSetting into m_stAutorunInfo and m_cCategoryData, confirms, writes logs, saves config
 * and calls AutoProcess. The manual run saves config, calls prcAveraging and reports counter-file
 * and negative-denominator information. Range-list edits go to _EigerRangeList when IsHdfData is
 * true and to ARR_RANGE_LIST otherwise, and most control helpers go through Invoke when
 * InvokeRequired is true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RemoteTrance;
using clsImgAggrPrj;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Linq;

namespace SAngler
{
    public partial class fmMain
    {
        /// <summary>
        /// One button both stops a running autorun and configures and starts a new one. Starting
        /// passes through a parameter check, the settings dialog, a Yes/No confirmation, log setup
        /// and a config save before AutoProcess runs. A cancelled dialog or a No answer returns
        /// before AUTORUN_PRC_FLG is set.
        /// </summary>
        private void btnAveAuto_Click(object sender, EventArgs e)
        {
            List <string> secResult = new List<string>();
            string sMsg = "";
            // ----- Stop ------------------------
            if (CLS_SETUP.AUTORUN_ON)
            {
                // The timer stops before the prompt, so no autorun cycle fires while the question
                // is open. Answering No restarts the timer and changes nothing else.
                tmAuto.Stop();
                SetStatuslbl("[Autorun-mode]...Pause.");
                DialogResult res = clsCommonUtil.showMsg("Autorun-mode stop?", MessageBoxButtons.YesNo);
                if (res.Equals(DialogResult.No))
                {
                    tmAuto.Start();
                    SetStatuslbl("[Autorun-mode] Waiting...");
                    return;
                }
                // Teardown order: the file watcher goes off, the processing flag is cleared, and
                // the processed-file record, process unit and no-standard info are emptied. Only
                // then is the UI taken out of autorun mode, a closing line added to the autorun
                // log and PostProcessingAutorun called.
                CLS_LOG.WriteOneLine("<<-- Autorun-mode stop.");
                SetFileWatcher(false);
                CLS_SETUP.AUTORUN_PRC_FLG = false;
                CLS_SETUP.AUTORUN_PRCED_FILE.Clear();
                _ProcessUnit.ClearProcessUnit();
                CLS_SETUP.ARR_NO_STANDARD_INFO.Clear();

                SetStatuslbl("[Autorun-mode]...Stop.");
                SetAutorunMode(false);
                // _AutorunProcess is created only when a start completes, so it can still be null
                // here.
                if (_AutorunProcess != null) {
                    string sText = "Autorun stop.";
                    _AutorunProcess.WriteLine(sText);
                }
                PostProcessingAutorun();
                return;
            }

            // ----- Start ------------------------
            string sParam = "";
            // Passing true selects the autorun variant of the check. On failure sParam holds the
            // text shown to the user.
            if (!CheckProcessParam(true, ref sParam))
            {
                clsCommonUtil.showMsg(sParam, MessageBoxButtons.OK);
                return;
            }

            emAutorunMode emMode = emAutorunMode.None;
            string facilityId = "";
            string col0Id = "";
            string col1Id = "";
             
            bool flgExecution = false;
            string[] arrCounterErr = null;

            // A positive ConversionFactor on the form overrides the configured one. Zero or a
            // negative value leaves the config value in place.
            if (ConversionFactor > 0) {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor = ConversionFactor;
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.RefinePrefix != null) {
                int iLeng = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.RefinePrefix.Length;
            }

            // CounterFiles
            if (m_arrCounterFile.Count == 0 && CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count > 0) {
                // Counter files are seeded from configuration only while the in-memory list is
                // empty, so files already collected in this session are kept.
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++) {
                    m_arrCounterFile.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File);
                }
            }

            if (ConversionFactor > 0) {
                m_stAutorunInfo.dConversionFactor = ConversionFactor;
                m_stAutorunInfo.emConversionFactorType = ConversionFactorType;
            }

            // The configured mode is only the starting value offered to the dialog. On OK, the
            // dialog's AutorunMode replaces it in m_stAutorunInfo.emMode.
            emMode = (emAutorunMode)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Mode;
            clsFacility cFac = new clsFacility();
            // Facility and column names are resolved to ids to pre-fill the dialog. The column
            // lookups run with cFac.Id even when getFacilityInfo returns false, while facilityId
            // then stays empty.
            if (FacilityName.Length > 0) {
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(FacilityName.ToString(), emFacilitySearch.Name, ref cFac)) {
                    facilityId = cFac.Id;
                }

                if (Col0Name.Length > 0) {
                    col0Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFac.Id, Col0Name);
                }

                if (Col1Name.Length > 0) {
                    col1Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFac.Id, Col1Name);
                }
            }

            // The selected combo item, trimmed, becomes the default sample counter number. With no
            // selection, the earlier value in m_stAutorunInfo is kept.
            if (cmbAveCounterFile.SelectedIndex >= 0) {
                m_stAutorunInfo.sSampleCounterNo = cmbAveCounterFile.SelectedItem.ToString().Trim();
            }


            // Autorun Setting Form --->>
            m_cAutorunBaseSample = new clsCategoryDataInfo();
            // A new sample category record is created for each start attempt. Its counter number
            // and file are filled in only after the dialog returns OK.
            m_cAutorunBaseSample.Category = emFileCategory.Sample;

            // The dialog receives the current autorun settings, subtraction files, counter list,
            // facility and column ids, input path and Eiger filter as starting values. Nothing is
            // read back from it unless it returns OK.
            fmAutorunSetting fm = new fmAutorunSetting(this,
                this.CLS_SETUP, this.CLS_LOG, m_stCalibrationDetector, 
                emMode, m_cCategoryData, m_stAutorunInfo.dPoint, m_stAutorunInfo.sOutputPath,
                Air.File, Cell.File, Background.File,
                m_stAutorunInfo.dConversionFactor, m_stAutorunInfo.emConversionFactorType,
                m_stAutorunInfo.sPrefix, m_stAutorunInfo.sSampleCounterNo,
                m_arrCounterFile.ToArray(), facilityId, col0Id, col1Id,
                IsHdfData, txtAveInputPath.Text.Trim(), EigerMasterFilter,
                m_bDebug);
            DialogResult result = fm.ShowDialog();
            // On OK every setting is copied back from the dialog: mode, point and output path;
            // air, cell and background rebuilt as clsSubtractFile with their multipliers;
            // conversion factor; sample counter; facility and column ids; counter files; and
            // category data.
            if (result.Equals(DialogResult.OK))
            {
                m_stAutorunInfo.emMode = fm.AutorunMode;
                m_stAutorunInfo.dPoint = fm.Point;
                m_stAutorunInfo.sOutputPath = fm.OutputPath;

                Air = new clsSubtractFile(fm.AirFile, 0, fm.AirMulti);
                m_stAutorunInfo.sAirFile = fm.AirFile;
                m_stAutorunInfo.dAirMulti = fm.AirMulti;

                Cell = new clsSubtractFile(fm.CellFile, 0, fm.CellMulti);
                m_stAutorunInfo.sCellFile = fm.CellFile;
                m_stAutorunInfo.dCellMulti = fm.CellMulti;

                Background = new clsSubtractFile(fm.BackgroundFile, 0, fm.BackgroundMulti);
                m_stAutorunInfo.sBackgroundFile = fm.BackgroundFile;
                m_stAutorunInfo.dBackgroundMulti = fm.BackgroundMulti;

                m_stAutorunInfo.dConversionFactor = fm.ConversionFactor;
                m_stAutorunInfo.emConversionFactorType = fm.ConversionFactorType;
                m_stAutorunInfo.sSampleCounterNo = fm.SampleCounterNo;

                m_stAutorunInfo.sFacilityId = fm.FacilityId;
                m_stAutorunInfo.sCol0Id = fm.Col0Id;
                m_stAutorunInfo.sCol1Id = fm.Col1Id;

                m_arrCounterFile = new List<string>(fm.CounterFiles);

                // The dialog's category data goes through Clone here, before the dialog is
                // disposed further down.
                m_cCategoryData = fm.CategoryData.Clone();
                
                bool blRefineMode = fm.RefineMode.Equals(emMonitorRefine.Prefix);
                m_stAutorunInfo.sPrefix = fm.RefinePrefix;

                // The form-level factor now follows the dialog and its type is reset to None. On
                // the next start, if the factor is positive, the override above copies None into
                // m_stAutorunInfo.emConversionFactorType.
                ConversionFactor = fm.ConversionFactor;
                ConversionFactorType = emAbsBaseType.None;

                clsFacility cFacility = null;
                // The dialog's facility is applied to the category data only when it is found by
                // id and its name differs from the current facility's name.
                if (m_stAutorunInfo.sFacilityId.Length > 0) {
                    if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(m_stAutorunInfo.sFacilityId, emFacilitySearch.FacilityId, ref cFacility)) {
                        if (!m_cCategoryData.Facility.Name.Equals(cFacility.Name)) {
                            m_cCategoryData.SetFacility(cFacility);
                        }
                    }
                }
                // The chosen counter files, cell and background files, category data and columns
                // are pushed to the Averaging tab's controls, keeping that tab in step with the
                // autorun settings.
                SendCounterFileToOtherControl(fm.CounterFiles, emTabMainIndex.Averaging);
                SendCategoryFileToOtherControl(Cell.File, Cell.Multi, emFileCategory.Cell, emTabMainIndex.Averaging);
                SendCategoryFileToOtherControl(Background.File, Background.Multi, emFileCategory.Background, emTabMainIndex.Averaging);
                SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);

                clsCounterFile cCnt = null;
                // Each column id is turned back into a counter file name for the Averaging tab. An
                // id that getCounterFileInfo cannot resolve is skipped without a message.
                if (m_stAutorunInfo.sCol0Id.Length > 0) {
                    cCnt = null;
                    if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol0Id, emCounterFileSearch.CounterId, ref cCnt)) {
                        SendColToOtherControl(0, cCnt.Name, emTabMainIndex.Averaging);
                    }
                }

                if (m_stAutorunInfo.sCol1Id.Length > 0) {
                    cCnt = null;
                    if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol1Id, emCounterFileSearch.CounterId, ref cCnt)) {
                        SendColToOtherControl(1, cCnt.Name, emTabMainIndex.Averaging);
                    }
                }

                // Config
                SetConfigAutorunSetting(m_arrCounterFile.ToArray(),
                    m_stAutorunInfo.sFacilityId, m_stAutorunInfo.sCol0Id, m_stAutorunInfo.sCol1Id);


                // 試料
                string sFile = "";
                // The counter number is one-based text; "3" selects m_arrCounterFile[2].
                // TryParse sets 0 on failure, so a failed parse is reset to -1 and selects no
                // file.
                m_cAutorunBaseSample.CounterNo = m_stAutorunInfo.sSampleCounterNo;
                int iCounterNo = -1;
                if(int.TryParse(m_cAutorunBaseSample.CounterNo, out iCounterNo)) {
                    iCounterNo = iCounterNo - 1;
                } else {
                    iCounterNo = -1;
                }
                // With three counter files, "3" gives index 2 and picks the third file. "4", "0"
                // or non-numeric text give an index out of range, so CounterFile stays empty.
                if(iCounterNo >= 0 && iCounterNo < m_arrCounterFile.Count) {
                    sFile = m_arrCounterFile[iCounterNo];
                }
                m_cAutorunBaseSample.CounterFile = sFile;
                // The sample starts with no data files: SetFile receives an empty array.
                m_cAutorunBaseSample.SetFile(new string[0]);

                // A clone of the sample record is stored at position 0 of the Sample category,
                // then the counter file is set on the category data. arrCounterErr receives the
                // counter errors from that call but is not examined later in this method.
                m_cCategoryData.SetCategoryDataInfo(
                    emFileCategory.Sample, m_cAutorunBaseSample.Clone(), 0);

                m_cCategoryData.SetCounterFile(emFileCategory.Sample,
                    m_stAutorunInfo.sSampleCounterNo,
                    sFile, IsHdfData, ref arrCounterErr);


                // Only this point sets flgExecution, so the start code below needs both an OK
                // result and a finished copy of the dialog settings.
                flgExecution = true;
                // Clear Msg
                m_emNoShowInfo = emInformationMode.None;
                // Resets the not-show information mode to None and unticks its check box for the
                // new run.
                ckbNotShow.Checked = false;
            }
            // The dialog is disposed on every outcome, after all its values have been read.
            fm.Dispose();
            fm = null;
            // <<--- Autorun Setting Form

            if (!result.Equals(DialogResult.OK))
            {
                return;
            }
            if (!flgExecution)
            {
                return;
            }

            // By this point the dialog settings are already stored. Declining the confirmation
            // returns with them kept, but autorun is not started.
            SetAveragingInfo();

            string[] arrMsg = null;
            // SetAutorunConfirmMsg fills arrMsg as well as returning the prompt text. arrMsg later
            // becomes the first lines of the autorun log.
            DialogResult res2 = clsCommonUtil.showMsg(SetAutorunConfirmMsg(ref arrMsg), MessageBoxButtons.YesNo);
            if (res2.Equals(DialogResult.No))
            {
                return;
            }

            m_arrAutoSubSampleErrShow.Clear();

            // A new autorun log is opened for each start under the system log path. The send-file
            // list and error items are reset, so nothing carries over from an earlier run.
            _AutorunProcess = new clsCommonLog(LOGFILE_AUTORUN_STR, true);
            _AutorunProcess.SetPath(Path.Combine(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath, LOGFILE_AUTORUN_STR));
            _AutorunProcess.WriteLines(arrMsg);
            m_arrAutoSendFile.Clear();
            _arrErrItems = new List<stErrItem>();

            // ----- Log -----
            sMsg = "-->> Autorun-mode Start.";
            CLS_LOG.WriteOneLine(sMsg);
            secResult.Clear();
            // An empty prefix produces no prefix line in the log.
            if (m_stAutorunInfo.sPrefix.Length > 0) {
                sMsg = " - Prefix: " + m_stAutorunInfo.sPrefix;
                CLS_LOG.WriteOneLine(sMsg);
            }

            SetAveSettingLog(ref secResult);
            CLS_LOG.Write(secResult.ToArray());

            string[] _arrSubtractLog = SetAutorunSubtractionLog();
            // Subtraction lines are logged only when SetAutorunSubtractionLog returns at least
            // one.
            if (_arrSubtractLog.Length > 0) {
                CLS_LOG.Write(_arrSubtractLog);
            }

            // ----- Set Autorun -----
            tmAutoShow.Interval = AUTORUN_STR_HIDE;
            // tmAuto's interval is the configured auto cycle; WinForms timer intervals are in
            // milliseconds.
            tmAuto.Interval = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle;
            _ProcessUnit.OnAutorun = true;
            // The averaging settings are written into the config and saved to the application
            // folder before processing starts.
            SetConfAverage();
            string path = clsCommonUtil.chkPathEnd(Application.StartupPath);
            CLS_SETUP.CLS_CONF_PRC.saveConfig(path);

            // AUTORUN_PRC_FLG stays true while the processed files are cleared and the first
            // AutoProcess call runs, and is reset once that call returns.
            CLS_SETUP.AUTORUN_PRC_FLG = true;

            _ProcessUnit.ClearProcessedFile();

            // The three pick modes use the remote point-pick viewer, so the remote helper is
            // created on first use. Other modes send ViewerClose to an existing helper.
            if (m_stAutorunInfo.emMode.Equals(emAutorunMode.PickAverage) ||
                m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract1) ||
                m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract3)) {
                if (m_cRemote == null) {
                    m_cRemote = new clsRemoteTraceFunc();
                }
                StartPointPickViewer();

            } else {
                if (m_cRemote != null) {
                    m_cRemote.SendCommand(emRemoteTraceCommand.ViewerClose);
                }
            }

            // The form switches into autorun mode before the first AutoProcess call, so the stop
            // branch above applies to the next click of this button.
            SetAutorunMode(true);
            // -----------------------

            AutoProcess();
            CLS_SETUP.AUTORUN_PRC_FLG = false;
        }

        /// <summary>
        /// Runs one averaging pass on demand. It refuses to start while another process is running
        /// or the parameter check fails, and asks for a final confirmation.
        /// </summary>
        private void btnAveRun_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            List<string> secResult = new List<string>();

            // Other form
            if (!CheckOnProcess(ref sMsg))
            {
                clsCommonUtil.showMsg(string.Format("Another process is running.\r\n\r\n{0}", sMsg), MessageBoxButtons.OK);
                return;
            }

            // Prc Check
            if (IsHdfData) {
                // The file list is refreshed from the Eiger list or the plain averaging list,
                // according to IsHdfData, before the parameters are validated.
                ChangeAveEigerListAll();
            } else {
                ChangeAverageListAll();
            }

            // Param Check
            if (!CheckProcessParam(false, ref sMsg)) {
                clsCommonUtil.showMsg(sMsg, MessageBoxButtons.OK);
                return;
            }
            // ReConfirmation
            DialogResult res = clsCommonUtil.showMsg("Are you ready?", MessageBoxButtons.YesNo);
            if (res.Equals(DialogResult.No))
            {
                return;
            }

            SetStatuslbl("Averaging...");
            SetAveragingInfo();
            // Autorun info is reset to mode None with empty strings and zero values before the
            // manual run.
            SetAverageAutorunInfo(emAutorunMode.None, 0, "", "", "", "", emAbsBaseType.None, 0, "", "", "", "");
            _ProcessUnit.OnAutorun = false;
            SetConfAverage();
            string path = clsCommonUtil.chkPathEnd(Application.StartupPath);
            CLS_SETUP.CLS_CONF_PRC.saveConfig(path);

            // Counter file info is attached to the category data only when normalization is ticked
            // and CheckFacility returns true.
            if (ckbNormlize.Checked && m_cCategoryData.CheckFacility()) {
                m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), IsHdfData);
            }

            // Display Parameter
            secResult.Clear();
            SetAveSettingLog(ref secResult);
            CLS_LOG.HandleMessage(secResult.ToArray(), false, true, m_bDebug);
            // LockBtn(false) before processing pairs with LockBtn() after it. The second call runs
            // whether prcAveraging returns true or false.
            LockBtn(false);

            // Prc
            _arrErrItems = new List<stErrItem>();
            // _arrErrItems is replaced just before this call, so the report below covers only the
            // errors of this run.
            if (prcAveraging())
            {
                uclPlt.SetPlotColor();
                uclPlt.DrawPlotFileList(uclPlt.PlotTabSelectIndex, false);

                // Counter-file information is shown, then the shared list is cleared so the same
                // entries are not shown again.
                if (CLS_SETUP.ARR_NO_STANDARD_INFO != null)
                {
                    SetInformation(emInformationMode.CounterFile, "", CLS_SETUP.ARR_NO_STANDARD_INFO.ToArray());
                    CLS_SETUP.ARR_NO_STANDARD_INFO.Clear();
                }

                // Only DenominatorNegative errors are listed, sorted with LogicalStringComparer.
                // If errors exist but none has that type, SetInformation still receives an empty
                // array.
                if (_arrErrItems.Count > 0)
                {
                    List<string> lstItem = new List<string>();
                    for (int i = 0; i < _arrErrItems.Count; i++)
                    {
                        var err = _arrErrItems[i];
                        if (err.ErrType.Equals(emInformationMode.DenominatorNegative)) {
                            lstItem.Add(_arrErrItems[i].File);
                        }
                    }
                    string[] arrTemp = lstItem
                        .OrderBy(f => f, new LogicalStringComparer())
                        .ToArray();
                    SetInformation(emInformationMode.DenominatorNegative, "", arrTemp);
                }
            }
            LockBtn();
            SetStatusDone();
        }

        //------------------------------------------------------------
        // Autorun or Average (common)
        //------------------------------------------------------------
        // EigerFile Filter
        private void btnPrcEigerTargetReload_Click(object sender, EventArgs e)
        {
            // The trimmed filter is kept in _PrcAveFilter, and the Eiger file list is reloaded
            // from the input folder with it.
            _PrcAveFilter = txtPrcEigerFilter.Text.Trim();
            LoadEigerFileList(txtAveInputPath.Text, _PrcAveFilter);
        }

        private void dgvPrcEigerTargetFile_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            DataGridView iDgv = (DataGridView)sender;
            // A click in column 1 toggles the check box in column 0 of the same row. The cast
            // expects that cell to already hold a bool.
            if (e.ColumnIndex == 1) {
                bool bCheck = (bool)iDgv.Rows[e.RowIndex].Cells[0].Value;
                this.dgvPrcEigerTargetFile_SetCheck(e.RowIndex, !bCheck);
            }
        }

        private void dgvPrcEigerTargetFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Space on a column 1 cell does the same toggle from the keyboard, on the current row.
            if (e.KeyCode == Keys.Space && dgvPrcEigerTargetFile.CurrentCell != null &&
                dgvPrcEigerTargetFile.CurrentCell.ColumnIndex == 1) {
                int iRow = dgvPrcEigerTargetFile.CurrentCell.RowIndex;
                bool bCheck = (bool)dgvPrcEigerTargetFile.Rows[iRow].Cells[0].Value;
                this.dgvPrcEigerTargetFile_SetCheck(iRow, !bCheck);
            }

        }

        private void dgvPrcEigerTargetFile_SetCheck(int iRow, bool bChecked) {
            dgvPrcEigerTargetFile.Rows[iRow].Cells[0].Value = bChecked;
        }

        //------------------------------------------------------------
        // Control_Common
        //------------------------------------------------------------
        private void ControlEnter(object sender, EventArgs e)
        {
            // Highlights the control that gains focus. Off the UI thread, the colour change is
            // sent through Invoke.
            Control ctr = (Control)sender;
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    ctr.BackColor = Color.LemonChiffon;
                }));
            } else {
                ctr.BackColor = Color.LemonChiffon;
            }
        }

        private void ControlLeave(object sender, EventArgs e)
        {
            // Restores the default window background when the control loses focus, using the same
            // Invoke pattern.
            Control ctr = (Control)sender;
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    ctr.BackColor = SystemColors.Window;
                }));
            } else {
                ctr.BackColor = SystemColors.Window;
            }
        }

        private void NudLeave(object sender, EventArgs e)
        {
            string sValue;
            // Only senders whose runtime type name is exactly NumericUpDown are handled, so a
            // subclass returns here without the leave colour reset.
            if(!sender.GetType().Name.Equals("NumericUpDown")) {
                return;
            }
            NumericUpDown nud = (NumericUpDown)sender;
            // If the user emptied the text box, it is refilled from Value so the control does not
            // stay blank. The leave highlight is reset afterwards.
            if (nud.Text.Trim().Length == 0)
            {
                sValue = string.Format("{0}", nud.Value);
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate ()
                    {
                        nud.Text = sValue;
                    }));
                }
                else
                {
                    nud.Text = sValue;
                }

                nud.Text = nud.Value.ToString();
            }
            ControlLeave(sender, e);
        }

        private void DgvClear(DataGridView dgv) {
            // A null grid is ignored, and Rows.Clear runs only when the grid has rows.
            if (dgv != null) {
                if (dgv.Rows.Count > 0) {
                    if (this.InvokeRequired) {
                        this.Invoke(new MethodInvoker(delegate () {
                            dgv.Rows.Clear();
                        }));
                    } else {
                        dgv.Rows.Clear();
                    }
                }
            }
        }

        private void DgvClearSelection(DataGridView dgv) {
            if (dgv != null) {
                // Clears both the selection and the current cell. Off the UI thread these are sent
                // as two separate Invoke calls.
                if (this.InvokeRequired) {
                    this.Invoke(new MethodInvoker(delegate () {
                        dgv.ClearSelection();
                    }));
                    this.Invoke(new MethodInvoker(delegate () {
                        dgv.CurrentCell = null;
                    }));
                } else {
                    dgv.ClearSelection();
                    dgv.CurrentCell = null;
                }
            }
        }

        private void DgvLeave(object sender, EventArgs e)
        {
            // Leaving a grid drops its selection and current cell.
            DataGridView dgv = (DataGridView)sender;
            DgvClearSelection(dgv);


        }

        private void cmbSelectIndex(ComboBox cmb, int iIndex)
        {
            // Sets the combo's index on the UI thread, which raises its SelectedIndexChanged
            // handler there.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                     cmb.SelectedIndex = iIndex;
                }));
            }
            else
            {
                cmb.SelectedIndex = iIndex;
            }
        }

        /// <summary>
        /// The list is always cleared first, then each entry is added, showing only the file name
        /// unless bPath is true. A null array leaves the list empty, and off the UI thread each add
        /// is its own Invoke.
        /// </summary>
        private void lstFile_SetItem(ListBox lst, string[] arrFile, bool bPath = false) {
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    lst.Items.Clear();
                }));
            } else {
                lst.Items.Clear();
            }

            if (arrFile != null) {
                string sFile = "";
                for (int i = 0; i < arrFile.Length; i++) {
                    sFile = arrFile[i];
                    if (!bPath) {
                        sFile = clsCommonUtil.getFileName(sFile);
                    }
                    if (this.InvokeRequired) {
                        this.Invoke(new MethodInvoker(delegate () {
                            lst.Items.Add(sFile);
                        }));
                    } else {
                        lst.Items.Add(sFile);
                    }
                }
            }
        }



        private void ControlSetText(object sender, string str) {
            Control ctr = (Control)sender;
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    ctr.Text = str;
                }));
            } else {
                ctr.Text = str;
            }
        }

        private void ControlSetLeft(object sender, int left) {
            Control ctr = (Control)sender;
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    ctr.Left = left;
                }));
            } else {
                ctr.Left = left;
            }
        }

        private void lblFileNum_SetText(Label lbl, int iFileNum, bool bDef = false) {
            // With bDef true the label shows DEF_STR and iFileNum is ignored; otherwise it shows
            // getFileNumStr of the count.
            string sText = DEF_STR;
            if (!bDef) {
                sText = clsCommonUtil.getFileNumStr(iFileNum);
            }

            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(delegate () {
                    lbl.Text = sText;
                }));
            } else {
                lbl.Text = sText;
            }
        }

        /// <summary>
        /// The clicked button's name picks the target text box, and an unmatched button does
        /// nothing. The box receives whatever selectFolder puts in sSelectFolerPath, starting from
        /// the current text, and then takes focus.
        /// </summary>
        private void btnPathBrowse_Click(object sender, EventArgs e) {
            Button btn = (Button)sender;
            TextBox txt = null;
            switch (btn.Name) {
                case "btnDetcInputBrowse":
                    txt = txtDetcInput;
                    break;
                case "btnAveInBrowse":
                    txt = txtAveInputPath;
                    break;
                case "btnAveOutBrowse":
                    txt = txtAveOutputPath;
                    break;
            }
            if (txt != null) {
                string sSelectFolerPath = "";
                clsGuiUtil.selectFolder(txt.Text.Trim(), ref sSelectFolerPath);
                txt.Text = sSelectFolerPath;
                txt.Focus();
            }
        }

        //------------------------------------------------------------
        // Control_RangeList
        //------------------------------------------------------------
        private void btnRangeListClear_Click(object sender, EventArgs e) {
            // Clearing needs a non-empty grid and a Yes answer. Then the plain and Eiger range
            // lists, both grids and the item list are emptied together, the file count shows
            // DEF_STR, and the add-range flag and button colours are reset.
            if (dgvAveRangeList.Rows.Count == 0) {
                return;
            }

            DialogResult res = clsCommonUtil.showMsg("Range list clear?", MessageBoxButtons.YesNo);
            if (res.Equals(DialogResult.No)) {
                return;
            }

            ARR_RANGE_LIST.Clear();
            _EigerRangeList.Clear();
            DgvClear(dgvAveRangeList);
            lstAveRangeItem.Items.Clear();
            // Entry
            DgvClear(dgvAveRangeEiger);

            lblFileNum_SetText(lblAveFileNum, 0, true);
            ADD_RANGE_FLG = false;
            btnAddRange.BackColor = BTN_PASSIVE;
            btnAddRange.ForeColor = BTN_PASSIVE_STR;
        }


        private void btnRangeListDel_Click(object sender, EventArgs e) {
            // Deletes the first selected row after btnRangeListCheck passes. If the user declines,
            // that row is selected again and the grid refocused.
            if (!btnRangeListCheck()) {
                return;
            }
            int idx = -1;
            idx = dgvAveRangeList.SelectedRows[0].Index;
            if (!dgvAveRangeList_Delete(idx)) {
                dgvAveRangeList.Rows[idx].Selected = true;
                dgvAveRangeList.Focus();
            };
        }

        private bool btnRangeListCheck() {
            // True only when the grid has rows and a selected row with a valid index.
            if (dgvAveRangeList.Rows.Count == 0) {
                return false;
            }
            if (dgvAveRangeList.SelectedRows.Count == 0) {
                return false;
            }
            if (dgvAveRangeList.SelectedRows[0].Index == -1) {
                return false;
            }
            return true;
        }

        private void btnAddRange_Click(object sender, EventArgs e) {
            // Other form
            string sMsg = "";
            // A new entry takes the current list count as its index, one past the last entry: with
            // three ranges, the new one gets index 3.
            if (!CheckOnProcess(ref sMsg)) {
                clsCommonUtil.showMsg(string.Format("Another process is running.\r\n\r\n{0}", sMsg), MessageBoxButtons.OK);
                return;
            }

            int idx = -1;
            if (IsHdfData) {
                idx = _EigerRangeList.Count;
                EntryEigerRange(idx);
            } else {
                idx = ARR_RANGE_LIST.Count;
                EntryRange(idx);
            }
        }

        private void cmbAveOutCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the combo's text is emptied.
            if(cmbAveOutCol.SelectedIndex == -1) {
                cmbAveOutCol.Text = "";
                return;
            }
            int iIndex = cmbAveOutCol.SelectedIndex;
            string sName = cmbAveOutCol.SelectedItem.ToString();
        }

        private void dgvMskRange_RowEnter(object sender, DataGridViewCellEventArgs e) {
            // Selecting a mask row loads the ARR_MASK_RANGE entry at the same index into the
            // editor and focuses the left-X box. This relies on grid rows and list entries sharing
            // indexes; out-of-range rows are ignored.
            if (dgvMskRange.Rows.Count == 0 || ARR_MASK_RANGE.Count == 0) {
                return;
            }
            int iIndex = -1;
            if (dgvMskRange.SelectedRows.Count > 0) {
                iIndex = dgvMskRange.SelectedRows[0].Index;
            }

            if (iIndex < 0 || iIndex >= ARR_MASK_RANGE.Count) {
                return;
            }

            SetDataMskRange(ARR_MASK_RANGE[iIndex]);
            ntbMskLeftX.Focus();
        }

        private void dgvMskRange_Set(int iIndex, bool bCheck, stRangePoint stRange)
        {
            // Fills row iIndex, which must already exist, with the check state and both corners as
            // "(x,y)" text. A start of (10,20) and last of (110,220) show as "(10,20)", "-",
            // "(110,220)". Only the check cell stays editable.
            string sLeftUp = "(" + stRange.pStart.X.ToString() + "," + stRange.pStart.Y.ToString() + ")";
            string sRightBmm = "(" + stRange.pLast.X.ToString() + "," + stRange.pLast.Y.ToString() + ")";
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.CHK].Value = bCheck;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.CHK].ReadOnly = false;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.LEFT_UP].Value = sLeftUp;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.LEFT_UP].ReadOnly = true;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.SEPARATE].Value = "-";
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.SEPARATE].ReadOnly = true;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.RIGHT_BOTTOM].Value = sRightBmm;
            dgvMskRange.Rows[iIndex].Cells[(int)DGVC_RANGE.RIGHT_BOTTOM].ReadOnly = true;
        }

        private void dgvMskRange_SetEnable(bool bEnable)
        {
            // When disabled, the grid keeps the window background but gets ControlLight grid lines
            // and GrayText text. Header visual styles are turned off so the header colours set
            // here are used.
            Color colorBack = SystemColors.Window;
            Color colorControl = SystemColors.Control;
            Color colorControlFace = SystemColors.ButtonFace;
            Color colorChar = SystemColors.WindowText;
            Color colorGridLine_H = Color.Empty;
            Color colorGridLine_V = Color.Empty;

            if (!bEnable) {
                colorBack = SystemColors.Window;
                colorControl = SystemColors.ControlLight;
                colorControlFace = SystemColors.ScrollBar;
                colorChar = SystemColors.GrayText;
            }
            dgvMskRange.Enabled = bEnable;
            dgvMskRange.EnableHeadersVisualStyles = false;
            dgvMskRange.BackgroundColor = colorBack;
            dgvMskRange.GridColor = colorControl;
            dgvMskRange.ColumnHeadersDefaultCellStyle.BackColor = colorBack;
            dgvMskRange.ColumnHeadersDefaultCellStyle.ForeColor = colorChar;
            dgvMskRange.DefaultCellStyle.BackColor = colorBack;
            dgvMskRange.DefaultCellStyle.ForeColor = colorChar;
        }

        private void dgvMskRange_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvMskRange_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            // Commits a dirty check box edit at once. A WinForms check box cell otherwise keeps
            // its new value uncommitted until the cell is left.
            if (dgvMskRange.CurrentCellAddress.X == (int)DGVC_RANGE.CHK) {
                if (dgvMskRange.IsCurrentCellDirty) {
                    dgvMskRange.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void dgvAveRangeList_Entry() {
            // Opening an entry is ignored while ADD_RANGE_FLG is set or the grid is empty. The
            // flag is set and the grid disabled before the entry opens, so a second entry cannot
            // start meanwhile.
            if (ADD_RANGE_FLG) {
                return;
            }
            if (dgvAveRangeList.Rows.Count == 0) {
                return;
            }

            int idx = dgvAveRangeList.SelectedRows[0].Index;
            if (idx == -1) {
                return;
            }
            ADD_RANGE_FLG = true;
            dgvAveRangeList.Enabled = false;

            if (IsHdfData) {
                EntryEigerRange(idx);
            } else {
                EntryRange(idx);
            }
        }



        private bool dgvAveRangeList_Delete(int idx) {
            // Builds a confirmation summary of the entry: an item count for Eiger entries, or the
            // first file name for plain ranges, followed by "..." and the file count when there is
            // more than one file. The Prc line lists Individual and/or Average[name] from the
            // process flags, or None.
            int iProc = 0;
            string sName = "";
            string sInfo = "";
            if (IsHdfData) {
                clsEigerEntryList cEntry = _EigerRangeList[idx];
                iProc = cEntry.Process;
                sName = cEntry.AveName;
                int iNum = cEntry.GetItemNum();
                if (iNum > 0) {
                    sInfo = string.Format("- Item: {0} items.", iNum);
                } else {
                    sInfo += "- Item: None.";
                }
            } else {
                clsRangeSpecification cRange = ARR_RANGE_LIST[idx];
                iProc = cRange.Process;
                sName = cRange.Name;
                sInfo = "- File: ";
                if (cRange.RangeItem.Count > 0) {
                    sInfo += cRange.RangeItem[0].FileName;
                    if (cRange.RangeItem.Count > 1) {
                        sInfo += " ... " + clsCommonUtil.getFileNumStr(cRange.RangeItem.Count);
                    }
                } else {
                    sInfo += "None.";
                }
            }
            string sMsg = "Are you sure you want to delete?\r\n\r\n" +
                "- Prc: ";
            string sPrc = "";
            if (CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(iProc)) {
                sPrc += "Individual. ";
            }
            if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(iProc)) {
                sPrc += "Average[" + sName + "]. ";
            }
            if (sPrc.Length == 0) {
                sPrc = "None. ";
            }

            sMsg += sPrc + "\r\n"  
                + sInfo;

            DialogResult res = clsCommonUtil.showMsg(sMsg, MessageBoxButtons.YesNo);
            if (res.Equals(DialogResult.No)) {
                return false;
            }
            // On Yes the entry is removed from the list chosen by IsHdfData, the grid is rebuilt
            // and its selection cleared, and true is returned. No returns false with both lists
            // unchanged.
            if (IsHdfData) {
                _EigerRangeList.RemoveAt(idx);
            } else {
                ARR_RANGE_LIST.RemoveAt(idx);
            }
            dgvAveRangeList_Set();
            DgvClearSelection(dgvAveRangeList);
            return true;
        }

        private int GetEntryRangeListRowCount() {
            // Totals the item counts of all Eiger entries: entries with 2 and 3 items give 5. A
            // null or empty list gives 0.
            int iRow = 0;
            if (_EigerRangeList != null && _EigerRangeList.Count > 0) {
                for (int i = 0; i < _EigerRangeList.Count; i++) {
                    iRow += _EigerRangeList[i].Items.Count;
                }
            }
            return iRow;
        }
    }
}
