/*
 * Drives the calibration and averaging screens of the main form: the one-row category grid for
 * dark data, the counter-file choices, and the calibrant, refine, register and history buttons.
 * Grid and combo updates read shared form state: m_cCategoryData.DarkData, m_arrCounterFile and
 * the CLS_SETUP configuration objects. Refine and redraw actions first validate with
 * CheckRefineCalibration, then turn the numeric boxes into range data through SetRangeInfo before
 * uclPict redraws. Whenever validation fails, ckbRefDisplay is unchecked with its handler
 * detached, so the check and its message do not run a second time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        #region Common Method
        /// <summary>
        /// Opens the file-list dialog for one category, filtered to the single image extension of
        /// the calibration detector. Returns true only when the dialog ends with OK, and then
        /// retFiles is replaced by the dialog's ListEntry. On any other result, retFiles holds a
        /// fresh copy of arrFiles, or an empty list when arrFiles is null or empty. Because
        /// retFiles is passed by ref, the caller's variable ends up pointing at a new list rather
        /// than the one it passed in.
        /// </summary>
        private bool EntryCategoryFile(emFileCategory emCat, string sPath, string[] arrFiles, bool bPathChange, ref List<string> retFiles)
        {
            bool bRet = false;
            // The caller's list is emptied first, so an empty arrFiles still leaves the dialog
            // with no preselected entries.
            retFiles.Clear();
            if (arrFiles != null && arrFiles.Length > 0)
            {
                retFiles = new List<string>(arrFiles);
            }

            string[] arrExtentions = new string[1] { m_stCalibrationDetector.sImgExtension };

            fmFileList fmFiles = new fmFileList(CLS_LOG, emDatType.Abs, COLOR_BACKGROUND, sPath, arrExtentions, m_bDebug, bPathChange);
            string sFormTitle = emCat.ToString();
            fmFiles.Text = sFormTitle + " image file select";
            // Preloads the dialog with the current selection so the user edits the existing list
            // instead of starting over.
            fmFiles.SetInitOther(retFiles);

            if (fmFiles.ShowDialog(this) == DialogResult.OK)
            {
                retFiles = new List<string>(fmFiles.ListEntry);
                bRet = true;
            }
            // The dialog is disposed on every path, whatever result it returned.
            fmFiles.Dispose();
            fmFiles = null;

            return bRet;
        }
        #endregion

        #region DataGridView
        private void dgvCategory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Keys key = e.KeyCode;
        }
        private void dgvCategory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            int iCol = e.ColumnIndex;
            // Only column 1 reacts to clicks; dgvCategory_Set labels that column "Entry".
            if (iCol != 1) return;
            string sErrMsg = "";
            // The file dialog opens only after CheckAddCategoryFile passes; otherwise its error
            // text is shown and nothing else happens.
            if (!CheckAddCategoryFile(ref sErrMsg))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                return;
            }
            dgvCategoryColButton_Click();
        }

        private void dgvCategory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Edits are ignored unless the Averaging tab is active, so programmatic fills on other
            // tabs do not trigger recalculation.
            if (SelectTabIndex != (int)emTabMainIndex.Averaging) return;

            int iCol = e.ColumnIndex;
            // Column 3 is the counter column; changing it recomputes the dark-count average and
            // redraws the row only when GetDarkCountAverage succeeds, while the enabled state is
            // refreshed in either case.
            if (iCol == 3)
            {
                if (GetDarkCountAverage())
                {
                    dgvCategory_Set();
                }
                ctrlAveDark_SetEnabled();
            }
        }

        /// <summary>
        /// Fills row 0 of dgvCategory from m_cCategoryData.DarkData: category text, file count,
        /// counter number and the formatted average. Cells that every path leaves at DEF_STR stay
        /// at the default text. Columns 0, 2 and 4 are made read-only so that only the counter cell
        /// stays editable.
        /// </summary>
        void dgvCategory_Set()
        {
            string sCategory = DEF_STR;
            string sFileNum = DEF_STR;
            string sAverage = DEF_STR;
            string sCounterFile = DEF_STR;

            Color clrDark = Color.Red; // Active
            int iAlignAverage = (int)DataGridViewContentAlignment.MiddleCenter;

            dgvAveRangeList.Visible = true;
            dgvAveRangeList.Enabled = true;

            sCategory = m_cCategoryData.DarkData.GetCategoryStr(false, true);
            sFileNum = m_cCategoryData.DarkData.FileCount.ToString();
            sCounterFile = m_cCategoryData.DarkData.CounterNo;
            if (m_cCategoryData.DarkData.CounterNo.Length > 0) clrDark = Color.White; // Passive

            DataGridViewAutoSizeColumnMode emAutoSize = DataGridViewAutoSizeColumnMode.None;

            //
            // Show Average
            //
            if (m_cCategoryData.DarkData.Files != null &&
                m_cCategoryData.DarkData.Files.Length > 0)
            {
                // -1 acts as a "no average" marker. It is replaced only when a normalization
                // column is selected in cmbNormCol and DarkData.NoFiles is empty.
                double dValueAverage = -1;
                if (cmbNormCol.SelectedItem != null && m_cCategoryData.DarkData.NoFiles.Length == 0)
                {
                    dValueAverage = m_cCategoryData.DarkData.ChAve.GetCh(cmbNormCol.SelectedItem.ToString()).dCh;
                }
                // An average is shown only when it passes checkDoubleValueEnable and is not the -1
                // marker; it is then right-aligned, while placeholder text stays centred.
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dValueAverage) && dValueAverage != -1)
                {
                    // With a length of 9, the value is rounded so that its digits fit in 8 places;
                    // see GetStrAverage.
                    sAverage = GetStrAverage(dValueAverage, 9);
                    iAlignAverage = (int)DataGridViewContentAlignment.MiddleRight;
                }
            }

            // Display
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { clsImgAggrPrj.clsGuiUtil.BeginUpdate(dgvCategory); }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[1].Value = "Entry"; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[0].Value = sCategory; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[0].ReadOnly = true; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[2].Value = sFileNum; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[2].ReadOnly = true; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[3].Value = sCounterFile; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[4].Value = sAverage; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[4].Style.Alignment = (DataGridViewContentAlignment)iAlignAverage; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Rows[0].Cells[4].ReadOnly = true; }));

                Invoke(new MethodInvoker(() => { dgvCategory.Columns[4].AutoSizeMode = emAutoSize; }));

                Invoke(new MethodInvoker(() => { clsImgAggrPrj.clsGuiUtil.EndUpdate(dgvCategory); }));
                return;
            }
            dgvCategory.Rows[0].Cells[1].Value = "Entry";
            dgvCategory.Rows[0].Cells[0].Value = sCategory;
            dgvCategory.Rows[0].Cells[0].ReadOnly = true;
            dgvCategory.Rows[0].Cells[2].Value = sFileNum;
            dgvCategory.Rows[0].Cells[2].ReadOnly = true;
            dgvCategory.Rows[0].Cells[3].Value = sCounterFile;
            dgvCategory.Rows[0].Cells[4].Value = sAverage;
            dgvCategory.Rows[0].Cells[4].Style.Alignment = (DataGridViewContentAlignment)iAlignAverage;
            dgvCategory.Rows[0].Cells[4].ReadOnly = true;

            dgvCategory.Columns[4].AutoSizeMode = emAutoSize;
        }

        /// <summary>
        /// Rounds a positive value so that its integer digits plus its decimals come to iLength -
        /// 1. iCount is the number of integer digits, from floor(log10) + 1. With iLength 9 and
        /// 1234.56789, iCount is 4 and iDeg is 4, giving 1234.5679. A value of 123456789.4 has 9
        /// integer digits, more than 8, so it is rounded to 0 decimals and gives 123456789. For
        /// 0.00123, floor(log10) is -3, so iCount is -2 and it is rounded to 10 decimals. Zero is
        /// handled first because log10 of 0 is negative infinity.
        /// </summary>
        string GetStrAverage(double dValue, int iLength)
        {
            string sRet = "";
            if (dValue == 0)
            {
                sRet = dValue.ToString();
                return sRet;
            }
            int iLen = iLength - 1;
            int iCount = Convert.ToInt32(Math.Floor(Math.Log10(dValue))) + 1;
            double dRoud = 0;
            if (iCount > iLen)
            {
                dRoud = Math.Round(dValue, 0, MidpointRounding.AwayFromZero);
            }
            else
            {
                int iDeg = iLen - iCount;
                dRoud = Math.Round(dValue, iDeg, MidpointRounding.AwayFromZero);
            }
            sRet = dRoud.ToString();
            return sRet;
        }

        /// <summary>
        /// Sets the enabled state and colours of dgvCategory together. Headers get explicit colours
        /// because EnableHeadersVisualStyles is turned off, and column 1 takes the button colour.
        /// The counter cell in column 3 is then coloured per row, based on whether it holds a
        /// value.
        /// </summary>
        void dgvCategory_SetEnable(bool bEnable)
        {
            Color clrBack = SystemColors.Window;
            Color clrGrid = SystemColors.Control;
            Color clrButton = SystemColors.ButtonFace;
            Color clrText = SystemColors.WindowText;
            Color clrCntEnable = Color.Empty;
            Color clrCntDisable = Color.Empty;
            if (!bEnable)
            {
                clrBack = SystemColors.Window;
                clrGrid = SystemColors.ControlLight;
                clrButton = SystemColors.ScrollBar;
                clrText = SystemColors.GrayText;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { dgvCategory.Enabled = bEnable; }));
                Invoke(new MethodInvoker(() => { dgvCategory.EnableHeadersVisualStyles = false; }));
                Invoke(new MethodInvoker(() => { dgvCategory.BackgroundColor = clrBack; }));
                Invoke(new MethodInvoker(() => { dgvCategory.GridColor = clrGrid; }));
                Invoke(new MethodInvoker(() => { dgvCategory.ColumnHeadersDefaultCellStyle.BackColor = clrBack; }));
                Invoke(new MethodInvoker(() => { dgvCategory.ColumnHeadersDefaultCellStyle.ForeColor = clrText; }));
                Invoke(new MethodInvoker(() => { dgvCategory.DefaultCellStyle.BackColor = clrBack; }));
                Invoke(new MethodInvoker(() => { dgvCategory.DefaultCellStyle.ForeColor = clrText; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Columns[1].DefaultCellStyle.BackColor = clrButton; }));
                Invoke(new MethodInvoker(() => { dgvCategory.Columns[1].DefaultCellStyle.ForeColor = clrText; }));
            }
            else
            {
                dgvCategory.Enabled = bEnable;
                dgvCategory.EnableHeadersVisualStyles = false;
                dgvCategory.BackgroundColor = clrBack;
                dgvCategory.GridColor = clrGrid;
                dgvCategory.ColumnHeadersDefaultCellStyle.BackColor = clrBack;
                dgvCategory.ColumnHeadersDefaultCellStyle.ForeColor = clrText;
                dgvCategory.DefaultCellStyle.BackColor = clrBack;
                dgvCategory.DefaultCellStyle.ForeColor = clrText;
                dgvCategory.Columns[1].DefaultCellStyle.BackColor = clrButton;
                dgvCategory.Columns[1].DefaultCellStyle.ForeColor = clrText;
            }

            // Counter cell colour: an empty cell shows COLOR_DGV_COUNTER_NON when enabled and
            // ScrollBar when disabled; a filled cell shows Window when enabled and Control when
            // disabled.
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                clrCntEnable = COLOR_DGV_COUNTER_NON;
                clrCntDisable = SystemColors.ScrollBar;
                if (dgvCategory.Rows[i].Cells[3].Value != null && dgvCategory.Rows[i].Cells[3].Value.ToString().Length > 0)
                {
                    clrCntEnable = SystemColors.Window;
                    clrCntDisable = SystemColors.Control;
                }
                Color clr = clrCntDisable;
                if (bEnable) clr = clrCntEnable;

                if (InvokeRequired)
                {
                    // Invoke blocks until the delegate has run, so the captured loop variable i
                    // still holds this row's index when the cell is written.
                    Invoke(new MethodInvoker(() => { dgvCategory.Rows[i].Cells[3].Style.BackColor = clr; }));
                }
                else
                {
                    dgvCategory.Rows[i].Cells[3].Style.BackColor = clr;
                }
            }
        }

        /// <summary>
        /// CounterFile selection button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCounterFile_Click(object sender, EventArgs e)
        {
            // A facility must be selected, because its configuration supplies the file extension
            // used by the counter-file dialog.
            if (cmbFacility.SelectedIndex == -1)
            {
                clsImgAggrPrj.clsCommonUtil.showMsg("Please select the Facility.");
                return;
            }

            clsImgAggrPrj.clsFacility clsFaci = new clsImgAggrPrj.clsFacility();
            bool bEnable = CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref clsFaci);
            // If the facility lookup fails, the method returns silently with no message.
            if (!bEnable) return;

            // The dialog starts from the current m_arrCounterFile list, so cancelling leaves the
            // list and the category data unchanged.
            fmCounterFile fmCnt = new fmCounterFile(clsFaci.Extension, m_arrCounterFile.ToArray(), COLOR_BACKGROUND, m_bDebug);
            fmCnt.Text = "Counter file select";
            if (fmCnt.ShowDialog(this) == DialogResult.OK)
            {
                m_arrCounterFile = new List<string>(fmCnt.CounterFiles);

                // Counter items already stored in the category data are cleared before the
                // controls are rebuilt from the new list, so that no entries refer to files that
                // are no longer selected.
                m_cCategoryData.ClearCounterDataItem();
                SetControlAveCounterFile(clsFaci);
            }
            fmCnt.Dispose();
            fmCnt = null;
        }
        /// <summary>
        /// Rebuilds the combo choices of grid column 3 from m_arrCounterFile. The column back
        /// colour is Silver while the grid is disabled and COLOR_DGV_COUNTER_NON while it is
        /// enabled.
        /// </summary>
        void dgvCategory_CounterFileSet()
        {
            string[] arrCounterCmbItem = clsImgAggrPrj.clsGuiUtil.getCounterCmbItemArr(m_arrCounterFile.ToArray());
            Color clrBack = Color.Silver;
            if (dgvCategory.Enabled) clrBack = COLOR_DGV_COUNTER_NON;

            clsImgAggrPrj.clsGuiUtil.dgv_setCmbItem(dgvCategory, arrCounterCmbItem, 3, "Counter", 50, clrBack);
        }
        /// <summary>
        /// Refills cmbAveCounterFile from m_arrCounterFile and keeps the earlier selected index
        /// when it still falls within the new item count; otherwise the selection is cleared to -1.
        /// </summary>
        void cmbAveCounterFile_SetItem()
        {
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(cmbAveCounterFile);
            int iIndex = cmbAveCounterFile.SelectedIndex;
            cmbAveCounterFile.Items.Clear();
            string[] arrCounterCmbItem = clsImgAggrPrj.clsGuiUtil.getCounterCmbItemArr(m_arrCounterFile.ToArray());
            cmbAveCounterFile.Items.AddRange(arrCounterCmbItem);
            if (iIndex >= cmbAveCounterFile.Items.Count) iIndex = -1;
            cmbSelectIndex(cmbAveCounterFile, iIndex);
            clsImgAggrPrj.clsGuiUtil.EndUpdate(cmbAveCounterFile);
        }
        #endregion

        #region Button Click
        private void btnHistoryClear_Click(object sender, EventArgs e)
        {
            // Does nothing when the history is already empty; only a Yes answer clears it, while
            // No or Cancel leave it as it is.
            if (ARR_PARAM_HISTORY.Count == 0) return;

            if (clsImgAggrPrj.clsCommonUtil.showMsg("Clear the Calibration history data ?", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
            {
                return;
            }

            ARR_PARAM_HISTORY.Clear();

            dgvCalParamHistory_Set();

            // The history grid is rebuilt and the whole tab is refreshed so that the emptied
            // history shows at once.
            tabMain.Refresh();
        }

        private void btnRefRedraw_Click(object sender, EventArgs e)
        {
            Refresh();

            string sErrMsg = "";
            // The false argument runs the check used for drawing the ring. On failure, the
            // checkbox is unchecked with its handler detached so that ckbRefDisplay_CheckedChanged
            // does not repeat the check and message, and the ring is then removed directly.
            if (!CheckRefineCalibration(false, ref sErrMsg))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                if(ckbRefDisplay.Checked)
                {
                    ckbRefDisplay.CheckedChanged -= ckbRefDisplay_CheckedChanged;
                    ckbRefDisplay.Checked = false;
                    ckbRefDisplay.CheckedChanged+=ckbRefDisplay_CheckedChanged;
                    DrawRefineRing(false);
                }
                return;
            }

            double dCentX = Decimal.ToDouble(ntbCenterX.Value);
            double dCentY = Decimal.ToDouble(ntbCenterY.Value);
            double dLength = Decimal.ToDouble(ntbWaveLength.Value);
            // The distance and both pixel sizes are multiplied by the same factor of 10^7, and the
            // pixel sizes are also passed through getRoundNumeric(…, 5, 0), before all of them go
            // to SetRangeInfo.
            double dDistance = Decimal.ToDouble(ntbDistance.Value) * Math.Pow(10, 7);
            double dWidth = m_stCalibrationDetector.dPxWidth * Math.Pow(10, 7);
            dWidth = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(dWidth, 5, 0);
            double dHeight = m_stCalibrationDetector.dPxHeight * Math.Pow(10, 7);
            dHeight = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(dHeight, 5, 0);
            double dHorz = Decimal.ToDouble(ntbHorizontal.Value);
            double dVrtc = Decimal.ToDouble(ntbVertical.Value);

            if (!SetRangeInfo(dCentX, dCentY, dLength, dDistance, dWidth, dHeight, dHorz, dVrtc))
            {
                // Here the handler stays attached, so unchecking runs ckbRefDisplay_CheckedChanged
                // and its redraw logic.
                ckbRefDisplay.Checked = false;
                return;
            }

            uclPict.SetCenter(dCentX, dCentY);
            uclPict.RangeRingFlg = true;
            uclPict.SurveyCircleFlg = ckbRefSurveyPoint.Checked;
            // The redraw reuses the mask draw handler, with btnCalDraw as the sender.
            btnMskDraw_Click(btnCalDraw, e);
        }

        private void btnCalibLoad_Click(object sender, EventArgs e)
        {
            // The calibrant configuration is loaded from the application's startup folder, with
            // the path passed through chkPathEnd.
            string sCalibFile = clsImgAggrPrj.clsCommonUtil.chkPathEnd(System.Windows.Forms.Application.StartupPath);
            string sErrMsg = "";
            // On a load failure the error is logged and the combo is left as it was; on success
            // the calibrant list and item count are rebuilt.
            if (!CLS_SETUP.CLS_CONF_PRC.loadCalibrant(sCalibFile))
            {
                sErrMsg = "Err CALIBRANT ConfigFile load: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
                CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
                return;
            }

            cmbCalibrant_Set();
            SetCaliItemCount();
        }

        private void btnRefine_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            // The strict check (true) gates the refinement. If it fails, the lighter check (false)
            // decides whether the ring display must also be turned off. A state that passes only
            // the lighter check keeps its ring visible.
            if (!CheckRefineCalibration(true, ref sErrMsg))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                if (!CheckRefineCalibration(false, ref sErrMsg))
                {
                    if (ckbRefDisplay.Checked)
                    {
                        ckbRefDisplay.CheckedChanged -= ckbRefDisplay_CheckedChanged;
                        ckbRefDisplay.Checked = false;
                        ckbRefDisplay.CheckedChanged += ckbRefDisplay_CheckedChanged;
                        DrawRefineRing(false);
                    }
                }
                return;
            }

            List<string> arrLog = new List<string>();
            arrLog.Clear();
            if (clsImgAggrPrj.clsCommonUtil.showMsg("Run refinement?", MessageBoxButtons.YesNoCancel) != DialogResult.Yes) return;

            // The flag is set before the run starts and stays set on every later path, including
            // cancel or error.
            m_bDebugOmitCalibration = true;
            string sCalImgFile = txtCalImgFile.Text.Trim();
            string sCalMskFile = txtCalMaskFile.Text.Trim();
            int iSector = (int)ntbSector.Value;

            SetStatuslbl("Refine parameters...");

            SetConfigControl();

            // Buttons stay locked while the progress dialog runs the work, and are unlocked with
            // LockBtn(true, false, false) afterwards, whatever the outcome.
            LockBtn(false);

            SetMatch(0, true);    // ゲージ

            bool bRun = false;
            SetRefCalibrationInfo();
            uclPict.SurveyCircleFlg = ckbRefSurveyPoint.Checked;

            // The refine settings are written to the log before the run, so failed runs are still
            // recorded with their inputs.
            SetRefCaliSettingLog(sCalImgFile, sCalMskFile, iSector, ref arrLog);
            CLS_LOG.Write(arrLog.ToArray(), true);

            CLS_LOG.WriteOneLine("-->> RefineParameters Start.", true);
            sErrMsg = "";
            // fmProgress runs bwRefCalibration_DoWork while shown as a modal dialog. Cancel means
            // the user stopped the run, Abort carries the dialog's ErrMsg, and any other result
            // counts as success.
            fmProgress fmProg = new fmProgress("", bwRefCalibration_DoWork);
            fmProg.Text = "Refine Parameters";
            DialogResult drResult = fmProg.ShowDialog(this);
            switch (drResult)
            {
                case DialogResult.Cancel:
                    sErrMsg = "Refine was interrupted.";
                    break;
                case DialogResult.Abort:
                    sErrMsg = fmProg.ErrMsg;
                    break;
                default:
                    bRun = true;
                    break;
            }
            fmProg.Dispose();

            LockBtn(true, false, false);

            SetStatusDone();

            if (bRun)
            {
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(tabMain);

                // On success the refined parameters are applied first. The picture is then centred
                // on AFTER_CALI_PARAM, and BEFORE_CENTER records the configured center for
                // comparison.
                SetRefineCaliParam();

                uclPict.pnlAction_Show(true);
                uclPict.SetCenter(AFTER_CALI_PARAM.Center.X, AFTER_CALI_PARAM.Center.Y);
                BEFORE_CENTER.X = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
                BEFORE_CENTER.Y = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;
                // When the ring display is on, range data are rebuilt from the boxes
                // SetRefineCaliParam has just updated, using the same conversion as
                // btnRefRedraw_Click; the result of SetRangeInfo is not checked here.
                if (ckbRefDisplay.Checked)
                {
                    double dCentX = Decimal.ToDouble(ntbCenterX.Value);
                    double dCentY = Decimal.ToDouble(ntbCenterY.Value);
                    double dLength = Decimal.ToDouble(ntbWaveLength.Value);
                    double dDistance = Decimal.ToDouble(ntbDistance.Value) * Math.Pow(10, 7);
                    double dWidth = m_stCalibrationDetector.dPxWidth * Math.Pow(10, 7);
                    dWidth = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(dWidth, 5, 0);
                    double dHeight = m_stCalibrationDetector.dPxHeight * Math.Pow(10, 7);
                    dHeight = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(dHeight, 5, 0);
                    double dHorz = Decimal.ToDouble(ntbHorizontal.Value);
                    double dVrtc = Decimal.ToDouble(ntbVertical.Value);
                    SetRangeInfo(dCentX, dCentY, dLength, dDistance, dWidth, dHeight, dHorz, dVrtc);
                }
                clsImgAggrPrj.clsGuiUtil.EndUpdate(tabMain);

                // The image is redrawn and reloaded after EndUpdate, with uclPict's action panel
                // shown while this runs.
                uclPict.DrawImg(Color.Empty);
                uclPict.LoadImage();
                uclPict.pnlAction_Show(false);
            }
            else
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                CLS_LOG.WriteOneLine("Err RefineParameter.", true);
            }
            CLS_LOG.WriteOneLine("<<-- RefineParameters End.", true);

            Refresh();
        }

        private void btnRegist_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            // Registration requires CheckRegistCalibration to pass and then a Yes answer; any
            // other path returns without changes.
            if (!CheckRegistCalibration(ref sErrMsg))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                return;
            }

            if (clsImgAggrPrj.clsCommonUtil.showMsg("Do you want to register?", MessageBoxButtons.YesNoCancel) != DialogResult.Yes) return;

            RegistCalibrationParam();
        }

        #endregion

        #region CheckBox&ComboBox Change

        private void ckbRefDisplay_CheckedChanged(object sender, EventArgs e)
        {
            Refresh();

            string sErrMsg = "";
            // If the state cannot be drawn, the user's check is reverted with the handler detached
            // to avoid re-entering this method, and the ring is cleared.
            if (!CheckRefineCalibration(false, ref sErrMsg))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg);
                ckbRefDisplay.CheckedChanged -= ckbRefDisplay_CheckedChanged;
                ckbRefDisplay.Checked = false;
                ckbRefDisplay.CheckedChanged += ckbRefDisplay_CheckedChanged;
                DrawRefineRing(false);
                return;
            }

            // The shared checkbox handler runs first, then the ring is shown or hidden to match
            // the new checked state.
            ckb_CheckedChanged(sender, e);

            DrawRefineRing(ckbRefDisplay.Checked);
        }

        private void cmbCalibrant_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetCaliItemCount();
            // Both ring checkboxes are enabled only when a calibrant is selected and an image list
            // exists. With no selection (-1) their enabled state is left unchanged.
            if (cmbCalibrant.SelectedIndex >= 0)
            {
                ckbRefDisplay.Enabled = false;
                ckbRefSurveyPoint.Enabled = false;
                if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList != null)
                {
                    ckbRefDisplay.Enabled = true;
                    ckbRefSurveyPoint.Enabled = true;
                }
            }
        }
        private void cmbCalibrant_Leave(object sender, EventArgs e)
        {
            ControlLeave(sender, e);

            // Leaving the combo without a valid selection, such as typed text that matches no
            // item, resets its text and removes every control from pnlD, hiding the vsbChb
            // scrollbar along with it.
            if (cmbCalibrant.SelectedIndex == -1)
            {
                cmbCalibrant.Text = DEF_STR;
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(pnlD);
                pnlD.Controls.Clear();
                vsbChb.Visible = false;
                vsbChb.Enabled = false;
                clsImgAggrPrj.clsGuiUtil.EndUpdate(pnlD);
                pnlD.Refresh();
            }
        }

        /// <summary>
        /// Fills cmbCalibrant with the names from CALIBRANT_INFO.Calibrant in list order, so a
        /// combo index matches the same entry in that list. A null or empty list leaves the combo
        /// empty.
        /// </summary>
        void cmbCalibrant_Set()
        {
            cmbCalibrant.Items.Clear();
            cmbCalibrant.Text = DEF_STR;
            cmbCalibrant.BeginUpdate();
            if (CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant != null && CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant.Count > 0)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant.Count; i++)
                {
                    string sName = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[i].Name;
                    cmbCalibrant.Items.Add(sName);
                }
            }
            cmbCalibrant.EndUpdate();
        }

        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The normalization column and the dark-file list are reset before the facility is
            // checked, so they stay cleared when the selection is removed or the facility lookup
            // fails.
            cmbSelectIndex(cmbNormCol, -1);
            m_arrDarkFile.Clear();

            if (cmbFacility.SelectedIndex != -1)
            {
                clsImgAggrPrj.clsFacility clsFaci = null;
                bool bEnable = CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref clsFaci);
                if (!bEnable) return;

                // With a valid facility, the normalization columns are loaded for it and the
                // facility is passed to the other Averaging controls. The category data are sent
                // on only when the dark-count average can be computed.
                CLS_SETUP.cmbCol_SetItem(cmbNormCol, cmbFacility.SelectedItem.ToString(), false);

                SendFacilityToOtherControl(cmbFacility.SelectedItem.ToString(), emTabMainIndex.Averaging);

                ctrlAveDark_SetEnabled();

                if (GetDarkCountAverage())
                {
                    SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);
                }
            }
        }

        #endregion

        /// <summary>
        /// Switches btnAveAuto between its active and passive colour pairs.
        /// </summary>
        private void btnAveAuto_BackColorSet(bool Active)
        {
            if (Active)
            {
                btnAveAuto.BackColor = BTN_ACTIVE;
                btnAveAuto.ForeColor = BTN_ACTIVE_STR;
            }
            else
            {
                btnAveAuto.BackColor = BTN_PASSIVE;
                btnAveAuto.ForeColor = BTN_PASSIVE_STR;
            }
        }
    }
}
