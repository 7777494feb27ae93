/*
 * Event handlers for the main form's calibration, averaging, absolute-intensity and subtraction
 * tabs, sharing form fields and the global CLS_SETUP configuration. Most run actions follow one
 * sequence: a fChk* check of the inputs, a Yes/No confirmation, copying the settings into the
 * configuration, writing a settings block to CLS_LOG, and locking the buttons with fLockBtn(false,
 * false). The processing call then runs, and the plot, image or grid is refreshed only if it
 * succeeds, before the buttons are unlocked again. The range list and the DatFile average list are
 * edited through shared helpers that rebuild their ListViews from ARR_RANGE_LIST and ARR_AVE_LIST.
 * The Autorun button both starts and stops a timer-driven mode, depending on CLS_SETUP.AUTORUN_ON.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {

        //[[ Designer 関連 ]]*******************************************
        private void btnRefine_Click(object sender, EventArgs e)
        {

            // Runs the refinement on a worker inside a modal progress dialog; the refined values
            // are copied into the configuration and the image only if that dialog ends without
            // Cancel or Abort.
            Console.WriteLine("btnRefine_Click");

            // Filled by fChkRefineCalibration when the check fails; it is reused later for the
            // error text of the progress dialog.
            string sErrMsg = "";

            //[CHECK 引継ぎ項目]
            if (!fChkRefineCalibration(ref sErrMsg))
            {
                // A failed check stops here, before the confirmation, any configuration change or
                // any logging.
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            //List作成
            List<string> LogDataList = new List<string>();
            LogDataList.Clear();

            // Answering No returns before the configuration or the button state is touched, so
            // nothing needs to be undone.
            if (CLS_COMMON.showMsg("Run refinement?", MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            //***** Don't use uclPict.getHeaderInfo()
            string sImgFile = txtCalImgFile.Text.Trim();
            // The image path, mask path and sector value are read here only to be written into the
            // settings log below.
            string sMaskFile = txtCalMaskFile.Text.Trim();
            int iWSector = (int)ntbSector.Value;

            // The steps from here on are ordered: the form settings go into the configuration, the
            // buttons are locked, the refinement parameters are prepared, and only then is the log
            // written.
            fSetStatuslbl("Refine parameters...");

            //***** 指定条件をコンフィグに設定
            fSetConfig();

            // The buttons stay locked while the modal progress dialog runs, and are unlocked again
            // whatever the dialog's result.
            fLockBtn(false, false);

            // Stays false unless the dialog returns something other than Cancel or Abort.
            bool bRetFlag = false;

            //Refine用パラメて設定
            fSetRefCalibrationInfo();

            //Log Entory
            fSetRefCaliSettingLog(sImgFile, sMaskFile, iWSector, ref LogDataList);
            // Writes the settings block first, then a start marker, so each run in the log is
            // bracketed by the Start and End lines.
            CLS_LOG.Write(LogDataList.ToArray());
            CLS_LOG.WriteOneLine("-->> RefineParameters Start.");


            // Cleared so that a success leaves no earlier message behind.
            sErrMsg = "";

            //マルチスレッド
            fmProgress frmProgress = new fmProgress("", new System.ComponentModel.DoWorkEventHandler(bwRefCalibration_DoWork));
            // The dialog runs bwRefCalibration_DoWork as its DoWork handler, and its DialogResult
            // reports how the work ended.
            frmProgress.Text = "Refine Parameters";
            // Blocks until the worker finishes or the user cancels; ShowDialog(this) makes the
            // dialog modal to the main form.
            DialogResult dRetDialog = frmProgress.ShowDialog(this);
            // Cancel means the user stopped the run; Abort means the worker failed and left its
            // message on the progress form. Any other result counts as success.
            if (dRetDialog == DialogResult.Cancel)
            {
                sErrMsg = "Refine was interrupted.";
            }
            else if (dRetDialog == DialogResult.Abort)
            {
                // Read before Dispose below, because the message is held by the progress form.
                sErrMsg = frmProgress.getErrMsg();
            }
            else
            {
                bRetFlag = true;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released
            // explicitly here.
            frmProgress.Dispose();


            // Unlocks the buttons before the result is applied, so they are released on both the
            // success and the failure path.
            fLockBtn(true, false);

            // Reports Done even when the run failed; the error is shown separately below.
            fSetStatuslbl("Refine parameters...Done.");

            //***** RefineCalibration の出力結果をconfigに張り込む
            if (bRetFlag)
            {
                //***** フォーム：ConfigAveraging
                fSetRefineCaliParam();

                //ヘッダ情報更新 center x/y [def]
                uclPict.pnlAction_Show(true);
                // fSetRefineCaliParam has just written the refined center into CONFIG_INFO, so the
                // picture control picks up the new center from there.
                uclPict.setCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);

                // Keeps a copy of the refined center in BEFORE_CENTER.
                BEFORE_CENTER.X = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
                BEFORE_CENTER.Y = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;

                //Ring描画
                if (ckbRefDisplay.Checked)
                {
                    //***** 描画用パラメータを作成. (Calibration パラメータから作成)
                    new clsImgAggrPrj.clsSetting();

                    // The ring parameters come from the numeric boxes on the form, which
                    // fSetRefineCaliParam has just updated, rather than straight from the
                    // configuration.
                    double dInputCenterX = Convert.ToDouble(ntbCenterX.Value);     //[CenterX]
                    double dInputCenterY = Convert.ToDouble(ntbCenterY.Value);     //[CenterY]
                    double dWavelength = Convert.ToDouble(ntbWaveLength.Value);    //[Wavelength]
                    // The distance and both pixel sizes are multiplied by the same factor of 10^7,
                    // so they share one scale in fSetRangeInfo; a distance of 0.25 becomes
                    // 2,500,000.
                    double dDistance = Convert.ToDouble(ntbDistance.Value) * Math.Pow(10, 7);               //[Distance]

                    // The pixel sizes come from the detector held in m_stCalibrationDetector, not
                    // from a form control.
                    double dPixelSize1 = m_stCalibrationDetector.dPxWidth * Math.Pow(10, 7);                 //[PixelSize1]
                    double dPixelSize2 = m_stCalibrationDetector.dPxHeight * Math.Pow(10, 7);                //[PixelSize2]

                    double dSVList = Convert.ToDouble(ntbHorizontal.Value);                             //[SVList][HorizontalHalfAngle]
                    double dSHList = Convert.ToDouble(ntbVertical.Value);                               //[SHList][VerticalHalfAngle]

                    //描画用Range情報作成
                    fSetRangeInfo(dInputCenterX, dInputCenterY, dWavelength, dDistance, dPixelSize1, dPixelSize2, dSVList, dSHList);
                }

                //img表示
                uclPict.drawImg();
                // drawImg is called before loadImage, and pnlAction is shown around both steps and
                // hidden once they finish.
                uclPict.loadImage();
                uclPict.pnlAction_Show(false);
            }
            else
            {
                // sErrMsg holds either the interruption text or the worker's error, as chosen
                // after the dialog closed.
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);

                //パラメータReファインメントエラー
                CLS_LOG.WriteOneLine("Err RefineParameter.");
            }

            // Written on both success and failure, closing the block opened by the Start line.
            CLS_LOG.WriteOneLine("<<-- RefineParameters End.");
        }

        /// <summary>
        /// Registers the calibration without refining it: it exports the settings, loads the input
        /// and redraws the image at the configured center.
        /// </summary>
        private void btnRegist_Click(object sender, EventArgs e)
        {

            // Set by fChkRegistCalibration when the check fails.
            string sErrMsg = "";

            //[CHECK 引継ぎ項目]
            if (!fChkRegistCalibration(ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            if (CLS_COMMON.showMsg("Do you want to register?", MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            // Locked before the export and load, and unlocked only after the image has been
            // redrawn.
            fLockBtn(false, false);

            //[CONFIG] Export
            fSetConfig();

            //入力ファイル格納
            fLoadInput();

            // fLoadInput runs before the center is set and the image drawn, so the redraw uses the
            // newly loaded input.
            uclPict.pnlAction_Show(true);

            //ヘッダ情報更新 center x/y [def]
            uclPict.setCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);

            //img表示
            uclPict.drawImg();

            // The same drawImg then loadImage order as in the refinement path.
            uclPict.loadImage();
            uclPict.pnlAction_Show(false);

            fLockBtn(true, false);
        }

        /// <summary>
        /// Shows or hides the refinement ring when the checkbox changes.
        /// </summary>
        private void ckbRefDisplay_CheckedChanged(object sender, EventArgs e)
        {
            // The form is repainted first; the shared checkbox handler then runs before the ring
            // is redrawn or removed.
            this.Refresh();

            Console.WriteLine("ckbRefDisplay_CheckedChanged");

            ckb_CheckedChanged(sender, e);

            // Passes the new checked state, so unchecking removes the ring and checking draws it.
            fDrawRefineRing(ckbRefDisplay.Checked);
        }

        /// <summary>
        /// Updates the calibrant item count, then decides whether the ring checkbox can be used.
        /// </summary>
        private void cmbCalibrant_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every index change, including a change to no selection.
            fSetCaliItemCount();

            // With a calibrant selected, the ring checkbox is enabled only while image data is
            // loaded. With no selection, its enabled state is left as it was.
            if (cmbCalibrant.SelectedIndex >= 0)
            {
                ckbRefDisplay.Enabled = false;
                if (CLS_SETUP.CLS_IMG_OPE.m_ImgData != null)
                {
                    ckbRefDisplay.Enabled = true;
                }
            }
        }

        /// <summary>
        /// On leaving the combo without a real selection, the text goes back to DEF_STR and the
        /// calibrant panel pnlD is emptied.
        /// </summary>
        private void cmbCalibrant_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);
            // SelectedIndex is -1 when the typed text matches no item, or when nothing was chosen.
            if (cmbCalibrant.SelectedIndex == -1)
            {
                cmbCalibrant.Text = DEF_STR;
                // SuspendLayout and ResumeLayout(false) group the panel clear and the scrollbar
                // hiding into one layout pass; Refresh then repaints.
                this.SuspendLayout();
                pnlD.Controls.Clear();
                vsbChb.Visible = false;
                vsbChb.Enabled = false;
                this.ResumeLayout(false);
                this.Refresh();
            }
        }

        /// <summary>
        /// Fills the calibrant combo with the names from CALIBRANT_INFO, in list order.
        /// </summary>
        private void cmbCalibrant_Set()
        {
            // Cleared first, so calling this again does not duplicate entries; the text is reset
            // to DEF_STR because the old selection is gone.
            cmbCalibrant.Items.Clear();
            cmbCalibrant.Text = DEF_STR;

            // BeginUpdate and EndUpdate stop the combo from redrawing once per item added.
            cmbCalibrant.BeginUpdate();
            for (int ii = 0; ii < CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant.Count; ii++)
            {
                string sCali = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[ii].Name;
                cmbCalibrant.Items.Add(sCali);
            }
            cmbCalibrant.EndUpdate();
        }

        /// <summary>
        /// A new facility invalidates the chosen standard column, so the column selection is
        /// cleared before it is refilled.
        /// </summary>
        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared even when no facility is selected, so no stale column remains.
            cmbStdCol.SelectedIndex = -1;

            if (cmbFacility.SelectedIndex != -1)
            {
                // The facility's display text is the key used to fill the standard column choices.
                fInitStdCol(cmbFacility.SelectedItem.ToString());
            }
        }

        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the shared leave handling applies to this combo.
        /// </summary>
        private void cmbFileType_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);
        }

        private void cmbDetectorType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cmbDetectorType_Leave(object sender, EventArgs e)
        {
        }


        //***** Averaging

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

        /// <summary>
        /// Toggles the Autorun mode. When it is off, this validates, confirms, runs one averaging
        /// pass at once and leaves the timer to continue; when it is on, it pauses the timer and
        /// asks whether to stop.
        /// </summary>
        private void btnAveAuto_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            string sMsg = "";
            List<string> LogDataList = new List<string>();
            string stmp = "";

            //*********************
            if (!CLS_SETUP.AUTORUN_ON)
            {
                //[CHECK 引継ぎ項目]
                if (!fChkProcessParam(true, ref sErrMsg))
                {
                    // The true argument selects the autorun variant of the parameter check; the
                    // manual Run button passes false.
                    CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                    return;
                }

                // The confirmation shows "None." for the mask unless MaskFlg is above EXIST_NONE.
                string sMask = "None.";
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > EXIST_NONE)
                {
                    sMask = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;

                }
                string sNormalization = "None.";
                string sAbsFactor = "";
                // StandardFlg picks how normalization is shown: EXIST_ONE shows the standard file
                // plus a column and value detail line, EXIST_TWO shows only the standard value.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > EXIST_NONE)
                {
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == EXIST_ONE)
                    {
                        sNormalization = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile;
                        // Builds the extra detail line; for example, column 3, ABS_AVE_VALUE 100
                        // and StandardValue 2.5 give " -- [C3]-100 2.5".
                        sAbsFactor = " -- [C" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo.ToString() + "]";
                        sAbsFactor += "-" + CLS_SETUP.ABS_AVE_VALUE.ToString();
                        sAbsFactor += " " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue.ToString();
                    }
                    else if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == EXIST_TWO)
                    {
                        sNormalization = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue.ToString();
                    }
                }

                sMsg = "Autorun-mode start with the following settings.\r\n";
                stmp = " - Input: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;
                sMsg += stmp + "\r\n";
                stmp = " - Mask: " + sMask;
                sMsg += stmp + "\r\n";
                stmp = " - Output: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder;
                sMsg += stmp + "\r\n";
                stmp = " - Normalization: " + sNormalization;
                sMsg += stmp + "\r\n";
                // The detail line is added only in the EXIST_ONE case, the only case where
                // sAbsFactor is filled.
                if (sAbsFactor.Length > 0)
                {
                    sMsg += sAbsFactor + "\r\n";
                }
                // getOutputType turns the stored OutputType code into the text shown to the user.
                stmp = " - OutputType: " + CLS_SETUP.CLS_CONF_PRC.getOutputType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType);
                sMsg += stmp;
                // No aborts before anything is logged or any timer is changed.
                if (CLS_COMMON.showMsg(sMsg, MSG_CONFIRM) == DialogResult.No)
                {
                    return;
                }

                stmp = "-->> Autorun-mode Start.";
                CLS_LOG.WriteOneLine(stmp);
                //Log Entory
                LogDataList.Clear();
                fSetAveSettingLog(ref LogDataList);
                CLS_LOG.Write(LogDataList.ToArray());

                // The two timer intervals are set before the mode is switched on; tmAuto's cycle
                // comes from SYSTEM_INFO.AutoCycle.
                tmAutoShow.Interval = AUTORUN_STR_HIDE;
                tmAuto.Interval = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle;

                // Switches the form into autorun mode before the first pass runs.
                fSetAutorunMode(true);

                //****************

                fSetConfAve();

                sMsg = "[Autorun-mode] Averaging...";
                fSetStatuslbl(sMsg);
                fSetAutoStatus(sMsg);

                // AUTORUN_PRC_FLG is true only while fAveragingPrc runs, marking that an autorun
                // pass is in progress.
                CLS_SETUP.AUTORUN_PRC_FLG = true;
                // The first pass runs right away instead of waiting for the first timer tick.
                bool bRtn = fAveragingPrc();
                CLS_SETUP.AUTORUN_PRC_FLG = false;

                sMsg = "[Autorun-mode] Averaging...Done.";
                fSetStatuslbl(sMsg);
                fSetAutoStatus(sMsg);

                // On success the plots and information are refreshed and the status moves to
                // Waiting for the next cycle; on failure the whole mode is stopped.
                if (bRtn)
                {
                    //色合わせ
                    uclPlt.setPlotColor();
                    // In this path the plot is drawn before the plot file list is set, the reverse
                    // of the manual Run button.
                    uclPlt.drawPlot();
                    uclPlt.setListPlotFile();

                    //インフォメーション
                    txtInformation.Text = "";
                    fSetInformation(emInformationMode.Standard, CLS_SETUP.ARR_NO_STANDARD_INFO);

                    //拡大プロット
                    if (uclPlt.PLOT_EXCERPT > 0)
                    {
                        uclPlt.drawPlotEx();
                    }

                    sMsg = "[Autorun-mode] Waiting...";
                    fSetStatuslbl(sMsg);
                    fSetAutoStatus(sMsg);
                }
                //エラー
                else
                {
                    // A failed first pass shuts the mode down completely rather than leaving the
                    // timer running.
                    CLS_COMMON.showMsg("Stop the Autorun-mode.", ERR_CLOSE);

                    CLS_SETUP.AUTORUN_PRC_FLG = false;
                    // The list of processed files is emptied whenever the mode stops, on both stop
                    // paths.
                    CLS_SETUP.AUTORUN_PRCED_FILE.Clear();

                    sMsg = "[Autorun-mode]...Stop.";

                    CLS_LOG.WriteOneLine("<<-- Autorun-mode stop.");
                    fSetStatuslbl(sMsg);
                    fSetAutoStatus(sMsg);
                    fSetAutorunMode(false);
                }
            }
            //***********************
            else
            {
                // The timer is stopped before the question is asked, so no cycle fires while the
                // dialog is open.
                tmAuto.Stop();

                fSetStatuslbl("[Autorun-mode]...Pause.");

                sErrMsg = "Autorun-mode stop?";
                if (CLS_COMMON.showMsg(sErrMsg, MSG_CONFIRM) == DialogResult.No)
                {
                    // Answering No restarts the timer and leaves the mode on.
                    tmAuto.Start();

                    fSetStatuslbl("[Autorun-mode] Waiting...");
                    return;
                }
                CLS_LOG.WriteOneLine("<<-- Autorun-mode stop.");

                // Stopping also turns the file watcher off; the mode is then switched off after
                // the flags and the processed list are reset.
                fSetFileWatcher(false);

                CLS_SETUP.AUTORUN_PRC_FLG = false;
                CLS_SETUP.AUTORUN_PRCED_FILE.Clear();

                fSetStatuslbl("[Autorun-mode]...Stop.");
                fSetAutorunMode(false);
            }
        }

        /// <summary>
        /// Runs one manual averaging pass with the current settings and refreshes the plots if it
        /// succeeds.
        /// </summary>
        private void btnAveRun_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";

            List<string> LogDataList = new List<string>();

            //[CHECK 引継ぎ項目]
            if (!fChkProcessParam(false, ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            string sMsg = "Are you ready?";

            if (CLS_COMMON.showMsg(sMsg, MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            fSetStatuslbl("Averaging...");

            // The averaging settings are copied into the configuration before they are logged, so
            // the log shows what was actually used.
            fSetConfAve();

            //Log Entory
            LogDataList.Clear();
            fSetAveSettingLog(ref LogDataList);
            CLS_LOG.Write(LogDataList.ToArray());

            fLockBtn(false, false);

            // The buttons stay locked for the whole pass and are unlocked after it, whether it
            // succeeded or not.
            if (fAveragingPrc())
            {
                //色合わせ
                uclPlt.setPlotColor();
                uclPlt.setListPlotFile();
                uclPlt.drawPlot();

                //拡大プロット
                if (uclPlt.PLOT_EXCERPT > 0)
                {
                    uclPlt.drawPlotEx();
                }

                // Re-enables the plot scale buttons now that plot data exists.
                uclPlt.setBtnScaleEnabled();

                //インフォメーション
                txtInformation.Text = "";
                // The files without standard information are shown, then the list is emptied
                // below, so the next run starts with an empty list.
                fSetInformation(emInformationMode.Standard, CLS_SETUP.ARR_NO_STANDARD_INFO);

                //Clear
                if (CLS_SETUP.ARR_NO_STANDARD_INFO != null)
                {
                    CLS_SETUP.ARR_NO_STANDARD_INFO.Clear();
                }
            }

            fLockBtn(true, false);

            fSetStatuslbl("Averaging...Done.");
        }

        //***** AbsCalibration

        private void btnAbsCalRun_Click(object sender, EventArgs e)
        {
            List<string> LogDataList = new List<string>();
            string sErrMsg = "";

            //[CHECK 引継ぎ項目]
            if (!fChkAbsCalibrationEntry(ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            //Abs Calibration粗をセット
            fSetAbsCalibrationInfo();
            lblAbsOutputFile.Text = m_stAbsCalibration.sOutputFile;

            // Repaints so the output file label is visible while the confirmation is open.
            this.Refresh();

            if (CLS_COMMON.showMsg("ABS calibration?", MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            fSetStatuslbl("ABS calibration...");

            LogDataList.Clear();
            fSetAbsCalibrationLog(ref LogDataList);
            CLS_LOG.Write(LogDataList.ToArray());

            fLockBtn(false, false);
            // The buttons stay locked during the calibration and are unlocked on every outcome.
            if (fAbsCalibrationPrc())
            {
                // The range's FileName is set to the output file name before the data is handed to
                // uclAbs.
                m_cAbsData.cRange.FileName = m_cAbsData.cOutputFile.sFileName;
                uclAbs.setData(m_cAbsData);
            }

            fLockBtn(true, false);

            fSetStatuslbl("ABS calibration...Done.");
        }

        //***** Abs Averaging
        private void btnAbsAveRun_Click(object sender, EventArgs e)
        {
            List<string> LogDataList = new List<string>();
            string sErrMsg = "";

            //[CHECK 引継ぎ項目]
            if (!fChkAbsAverageEntry(ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            if (CLS_COMMON.showMsg("ABS averaging?", MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            //Average初期化
            txtAbsAverage.Text = "0";
            txtAbsAverage.BackColor = System.Drawing.SystemColors.Control;
            btnAbsAveSet.Enabled = false;
            this.Refresh();

            //ファイルチェック＋パラメータセット
            bool bRtn = fSetAbsAverageInfo();
            if (bRtn == false)
            {
                CLS_COMMON.showMsg("Err: fSetAbsAverageInfo", ERR_CLOSE);
                return;
            }

            fSetStatuslbl("ABS averaging...");

            LogDataList.Clear();
            fSetAbsAveragingLog(ref LogDataList);
            CLS_LOG.Write(LogDataList.ToArray());

            fLockBtn(false, false);
            if (fAbsAveragingPrc())
            {
                // A NaN dark average leaves the display at "0" with the Set button disabled, and
                // skips the grid and the result log line; the information list is still shown.
                if (!Double.IsNaN(m_cAbsData.DarkData.Average))
                {

                    double dtmp = CLS_COMMON.getRoundNumeric(m_cAbsData.DarkData.Average, 1, 0);

                    // The pink background marks a freshly computed average.
                    txtAbsAverage.BackColor = System.Drawing.Color.Pink;
                    txtAbsAverage.Text = dtmp.ToString();

                    btnAbsAveSet.Enabled = true;

                    // Layout is suspended while the rows are set, then resumed once with
                    // ResumeLayout(false) and repainted.
                    dgAbsAverage.SuspendLayout();
                    // Each row index is mapped, through the EN_ABS_DATA constants, to the matching
                    // data set. An index that matches no case passes null to dgAbsAverage_Set.
                    for (int ii = 0; ii < m_cAbsData.Count; ii++)
                    {
                        clsAbsDataInfo cAbsData = null;
                        switch (ii)
                        {
                            case EN_ABS_DATA.Dark:
                                cAbsData = m_cAbsData.DarkData;
                                break;
                            case EN_ABS_DATA.Air:
                                cAbsData = m_cAbsData.AirData; 
                                break;
                            case EN_ABS_DATA.Cell:
                                cAbsData = m_cAbsData.CellData;
                                break;
                            case EN_ABS_DATA.Water:
                                cAbsData = m_cAbsData.WaterData;
                                break;
                        }
                        
                        dgAbsAverage_Set(ii, cAbsData);
                    }
                    dgAbsAverage.ResumeLayout(false);
                    this.Refresh();

                    LogDataList.Clear();
                    // The "#.0" format always shows one decimal and drops a leading zero, so 12.34
                    // gives "12.3" and 0.4 gives ".4".
                    LogDataList.Add("AverageResult: " + dtmp.ToString(@"#.0"));
                    CLS_LOG.Write(LogDataList.ToArray());
                }

                txtInformation.Text = "";
                fSetInformation(emInformationMode.Standard, m_sNoStandardFileList);
                // Emptied after display, so the next run lists only its own files.
                m_sNoStandardFileList.Clear();
            }
            fLockBtn(true, false);

            fSetStatuslbl("Abs averaging...Done.");
        }

        private void btnAbsImgBrowse_Click(object sender, EventArgs e)
        {
            //Folder選択
            fSelectFolder(sender, e);

            txtAbsImgPath.Focus();
        }

        private void btnAbsCntBrowse_Click(object sender, EventArgs e)
        {
            // Passes no filter, so fSelectFile gets an empty filter string for the counter file.
            string sFilter = "";

            //ファイル選択
            fSelectFile(sender, e, sFilter);

            txtAbsCntFile.Focus();
        }


        private void btnAbsCalBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "";
            TextBox txtTarget = null;
            // The same handler serves both calibration browse buttons; the button's Name decides
            // which text box gets the focus after selection.
            Button btn = (Button)sender;

            sFilter = "dat file(*.dat)|*.dat";

            //ファイル選択
            fSelectFile(sender, e, sFilter);

            switch (btn.Name)
            {
                case "btnAbsCalCellBrowse":
                    txtTarget = txtAbsCalCell;
                    break;
                case "btnAbsCalWaterBrowse":
                    txtTarget = txtAbsCalWater;
                    break;
            }

            // A button name matching neither case leaves txtTarget null, and no focus is moved.
            if (txtTarget != null)
            {
                txtTarget.Focus();
            }
        }


        private void btnAveInBrowse_Click(object sender, EventArgs e)
        {
            //Folder選択
            fSelectFolder(sender, e);

            txtAveInputPath.Focus();
        }

        private void btnAveMaskBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "";

            sFilter = "mask file(*.mask)|*.mask";

            //ファイル選択
            fSelectFile(sender, e, sFilter);

            txtAveMaskFile.Focus();
        }

        private void btnAveOutBrowse_Click(object sender, EventArgs e)
        {
            //フォルダ選択
            fSelectFolder(sender, e);

            txtAveOutputPath.Focus();
        }

        /// <summary>
        /// Builds the file filter from the selected facility's extension, so only that facility's
        /// counter files are offered.
        /// </summary>
        private void btnAveStdBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "";

            //Facility未選択
            if (cmbFacility.SelectedIndex == -1)
            {
                return;
            }

            clsFacility cFacility = new clsFacility();
            bool bGetFacility = CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), 1, ref cFacility);
            if (!bGetFacility)
            {
                return;
            }

            // For an extension ".xyz", the filter becomes "counter file(*.xyz)|*.xyz".
            sFilter = "counter file(*";
            sFilter += cFacility.Extension;
            sFilter += ")|*";
            sFilter += cFacility.Extension;
            //ファイル選択
            fSelectFile(sender, e, sFilter);

            txtAveStdFile.Focus();
        }

        private void btnRangeListClear_Click(object sender, EventArgs e)
        {
            // An empty list returns without asking.
            if (lstvI_RangeList.Items.Count == 0)
            {
                return;
            }

            if (CLS_COMMON.showMsg("Range list clear?", MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            // The whole backing list is emptied, then fUpdInputRangeList refreshes the display.
            ARR_RANGE_LIST.Clear();

            fUpdInputRangeList();
        }

        /// <summary>
        /// Deletes the selected range after confirmation; if the user declines, the same row is
        /// reselected and focused.
        /// </summary>
        private void btnRangeListDel_Click(object sender, EventArgs e)
        {

            //未選択
            if (!btnRangeListCheck())
            {
                return;
            }

            // btnRangeListCheck has confirmed a selection exists, so SelectedItems[0] is present
            // here.
            int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;

            //削除処理
            if (!lstvI_RangeList_Delete(iSelIdx))
            {
                lstvI_RangeList.Items[iSelIdx].Selected = true;
                lstvI_RangeList.Focus();
            }
        }

        /// <summary>
        /// True only when the range ListView has items and at least one selected row; the add, edit
        /// and delete handlers share this guard.
        /// </summary>
        private bool btnRangeListCheck()
        {
            if (lstvI_RangeList.Items.Count == 0)
            {
                return false;
            }

            if (lstvI_RangeList.SelectedItems.Count == 0)
            {
                return false;
            }

            int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;
            if (iSelIdx == -1)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Passing the current item count as the index makes fEntryRange treat the entry as a new
        /// one appended at the end.
        /// </summary>
        private void btnAddRange_Click(object sender, EventArgs e)
        {
            //入力
            int iSelIdx = lstvI_RangeList.Items.Count;
            fEntryRange(iSelIdx);
        }

        /// <summary>
        /// Clears the combo text when nothing is selected.
        /// </summary>
        private void cmbAveOutCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbAveOutCol.SelectedIndex == -1)
            {
                cmbAveOutCol.Text = "";
                return;
            }

            int iIdx = cmbAveOutCol.SelectedIndex;
            string sList = cmbAveOutCol.SelectedItem.ToString();
        }

        private void lstvI_RangeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left-button double-click on a selected row opens the range for editing.
            if (e.Button == MouseButtons.Left)
            {
                //未選択
                if (btnRangeListCheck())
                {
                    int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;
                    //入力
                    fEntryRange(iSelIdx);
                }
            }
        }

        private void lstvI_RangeList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter edits the selected range, and Delete goes through the same path as the delete
            // button, confirmation included.
            if (e.KeyCode == Keys.Return)
            {
                //未選択
                if (btnRangeListCheck())
                {
                    int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;
                    //入力
                    fEntryRange(iSelIdx);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                //削除
                btnRangeListDel_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens the selected range for editing, disabling the list and setting ADD_RANGE_FLG so
        /// that selection changes are ignored while editing.
        /// </summary>
        private void lstvI_RangeList_Entry()
        {
            // A set ADD_RANGE_FLG means an edit is already open, so a second one is not started.
            if (ADD_RANGE_FLG)
            {
                return;
            }

            if (lstvI_RangeList.Items.Count == 0)
            {
                return;
            }

            int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;
            if (iSelIdx == -1)
            {
                return;
            }

            ADD_RANGE_FLG = true;
            lstvI_RangeList.Enabled = false;

            //入力
            fEntryRange(iSelIdx);
        }

        /// <summary>
        /// Asks for confirmation with a summary of the range at idx, removes it and rebuilds the
        /// list; returns false when the user declines.
        /// </summary>
        private bool lstvI_RangeList_Delete(int idx)
        {
            clsRangeSpecification ImgRng = ARR_RANGE_LIST[idx];

            string sConfMsg = "Are you sure you want to delete?" + "\r\n\r\n";
            sConfMsg += "- Prc: ";

            string sProcess = "";
            // Process is tested as bit flags: bit 1 adds "Individual." and bit 2 adds
            // "Average[name].", so both can appear. "None." is shown when neither applies.
            if ((ImgRng.Process & 1) > EXIST_NONE)
            {
                sProcess += "Individual. ";
            }
            if ((ImgRng.Process & 2) > EXIST_NONE)
            {
                sProcess += "Average[" + ImgRng.Name + "]. ";
            }
            if (sProcess.Length == EXIST_NONE)
            {
                sProcess = "None. ";
            }

            sConfMsg += sProcess + "\r\n";

            sConfMsg += "- File: ";

            string strtmp = "";
            // The file summary shows the first file name, adds a count text when there is more
            // than one file, and shows "None." when there are no files.
            if (ImgRng.RangeItem.Count > 0)
            {
                strtmp = ImgRng.RangeItem[0].FileName;

                if (ImgRng.RangeItem.Count > EXIST_ONE)
                {
                    strtmp += " ... " + CLS_COMMON.getFileNumStr(ImgRng.RangeItem.Count);
                }
            }
            else
            {
                strtmp = "None.";
            }

            sConfMsg += strtmp;


            if (CLS_COMMON.showMsg(sConfMsg, MSG_CONFIRM) == DialogResult.No)
            {
                return false;
            }

            // After the removal the list is rebuilt, which renumbers the Ids of the entries that
            // follow.
            ARR_RANGE_LIST.RemoveAt(idx);

            lstvI_RangeList_Set();

            return true;

        }

        /// <summary>
        /// Rebuilds the range ListView from ARR_RANGE_LIST and renumbers each entry's Id from its
        /// position, so the Ids follow list order after adds and deletes.
        /// </summary>
        private void lstvI_RangeList_Set()
        {
            lstvI_RangeList.Items.Clear();
            // The detail list and file count label are reset too, since the rebuilt list has no
            // selection.
            lstI_RangeItem.Items.Clear();
            lblI_FileNum.Text = "--- file";

            lstvI_RangeList.BeginUpdate();
            for (int ii = 0; ii < ARR_RANGE_LIST.Count; ii++)
            {
                clsRangeSpecification ImgRng = ARR_RANGE_LIST[ii];
                // The Id is derived from the index ii through getDisitNumPadding; the selection
                // handler matches rows to entries by this Id.
                ImgRng.Id = CLS_COMMON.getDisitNumPadding(ii.ToString(), "0", 3);
                // The updated entry is written back at the same index, so the list holds the
                // renumbered entry.
                ARR_RANGE_LIST.RemoveAt(ii);
                ARR_RANGE_LIST.Insert(ii, ImgRng);

                ListViewItem lstvItem = fGetRangeListItem(ImgRng);
                lstvI_RangeList.Items.Add(lstvItem);
            }
            lstvI_RangeList.EndUpdate();
        }

        /// <summary>
        /// Shows the file names and file count of the selected range in the detail list.
        /// </summary>
        private void lstvI_RangeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strLblFile = "--- file";

            // Selection changes during an edit (ADD_RANGE_FLG set) are ignored, leaving the detail
            // list as it is.
            if (ADD_RANGE_FLG)
            {
                return;
            }

            //クリアタイミング
            lstI_RangeItem.Items.Clear();

            //未選択タイミング
            if (lstvI_RangeList.SelectedItems.Count == 0)
            {
                lblI_FileNum.Text = strLblFile;
                return;
            }

            int iSelIdx = lstvI_RangeList.SelectedItems[0].Index;
            if (iSelIdx == -1)
            {
                lblI_FileNum.Text = strLblFile;
                return;
            }

            // The selected row's text is compared with each entry's Id to find the backing range,
            // not looked up by position.
            string sSelIdx = lstvI_RangeList.Items[iSelIdx].Text;
            for (int ii = 0; ii < ARR_RANGE_LIST.Count; ii++)
            {
                clsRangeSpecification ImgRng = ARR_RANGE_LIST[ii];
                if (sSelIdx.Equals(ImgRng.Id))
                {
                    //ファイル数表示
                    lblI_FileNum.Text = CLS_COMMON.getFileNumStr(ImgRng.RangeItem.Count);

                    lstI_RangeItem.BeginUpdate();
                    for (int idx = 0; idx < ImgRng.RangeItem.Count; idx++)
                    {
                        lstI_RangeItem.Items.Add(CLS_COMMON.getFileName(ImgRng.RangeItem[idx].FileName));
                    }
                    lstI_RangeItem.EndUpdate();
                }
            }

        }


        private void txtAveInputPath_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);
        }

        private void txtAveStdFile_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);
        }

        private void btnSubInputBrowse_Click(object sender, EventArgs e)
        {
        }

        private void btnSubOutputBrowse_Click(object sender, EventArgs e)
        {
        }

        private void btnSubAveInputBrowse_Click(object sender, EventArgs e)
        {
            //Folder選択
            fSelectFolder(sender, e);

            txtSubAveInput.Focus();
        }

        private void btnSubAveOutputBrowse_Click(object sender, EventArgs e)
        {
            //Folder選択
            fSelectFolder(sender, e);

            txtSubAveOutput.Focus();
        }

        private void btnSubSubOutputBrowse_Click(object sender, EventArgs e)
        {
            //Folder選択
            fSelectFolder(sender, e);

            txtSubSubOutput.Focus();
        }

        /// <summary>
        /// Picks one .dat file for either the background or the cell slot, depending on the
        /// button's Name.
        /// </summary>
        private void btnSubBkFileBrowse_Click(object sender, EventArgs e)
        {
            //フォルダ、ファイルフィルタ
            string sFilter = "dat file(*.dat)|*.dat";
            string[] sRtnSelectFiles = null;
            string sInitFolder = "";

            //ファイル選択、folder指定無
            if (fSelectFile(sFilter, sInitFolder, false, ref sRtnSelectFiles))
            {
                string sPath = CLS_COMMON.chkPathEnd(sInitFolder);
                //***** 参照ボタンの場合は、入力元のFolderをチェック
                if (!sRtnSelectFiles[0].StartsWith(sPath))
                {
                    CLS_COMMON.showMsg("Please specify the file in the [Input data path].", ERR_CLOSE);
                    return;
                }

                Button bt = (Button)sender;
                switch (bt.Name)
                {
                    //入力Av(C)→DS
                    case "btnSubCellFileBrowse":
                        // After the cell file is stored, its grid is refreshed and focused; the
                        // background case does the same with its own grid.
                        fSetSubCellFile(sRtnSelectFiles[0], 1);

                        //画面ファイルリスト更新
                        dgSubCellFile_Set();

                        dgSubCellFile.Focus();
                        break;
                    case "btnSubBkFileBrowse":
                        fSetSubBkFile(sRtnSelectFiles[0], 1);
                        dgSubBkFile_Set();

                        dgSubBkFile.Focus();
                        break;
                }
            }
        }

        private void btnSubSmplBrowse_Click(object sender, EventArgs e)
        {
            //フォルダ、ファイルフィルタ
            string sFilter = "dat file(*.dat)|*.dat";
            string[] sRtnSelectFiles = null;
            string sInitFolder = "";

            //ファイル選択、folder指定無
            if (fSelectFile(sFilter, sInitFolder, true, ref sRtnSelectFiles))
            {
                //利用してるグリッドなので、共通フォルダのみ
                fEntryDatFileSmplList(sRtnSelectFiles);
                dgSmplFile.Focus();
            }
        }

        private void btnAnaListBrowse_Click(object sender, EventArgs e)
        {
            //フォルダ、ファイルフィルタ
            string sFilter = "dat file(*.dat)|*.dat";
            string[] sRtnSelectFiles = null;
            string sInitFolder = "";

            //ファイル選択、folder指定無
            if (fSelectFile(sFilter, sInitFolder, true, ref sRtnSelectFiles))
            {
                //入力を許可する項目
                fEntryDatFileAnalysisList(sRtnSelectFiles);
                lstAnaList.Focus();
            }
        }

        /// <summary>
        /// Clears the background file and its multiplier after confirmation; an empty file name
        /// means there is nothing to clear.
        /// </summary>
        private void btnSubBkFileClear_Click(object sender, EventArgs e)
        {
            if (SUBTRACTION_DATA.sBackFile.Length == 0)
            {
                return;
            }

            if (CLS_COMMON.showMsg("Background file clear?", MSG_CONFIRM) == DialogResult.Yes)
            {
                SUBTRACTION_DATA.sBackFile = "";
                // The multiplier is reset to 0 together with the file name, and the grid is
                // emptied.
                SUBTRACTION_DATA.dBkMulti = 0;
                clear_dg(dgSubBkFile);
            }

        }

        private void btnSubCellFileClear_Click(object sender, EventArgs e)
        {
            if (SUBTRACTION_DATA.sCellFile.Length == 0)
            {
                return;
            }

            if (CLS_COMMON.showMsg("Cell file clear?", MSG_CONFIRM) == DialogResult.Yes)
            {
                SUBTRACTION_DATA.sCellFile = "";
                SUBTRACTION_DATA.dCellMulti = 0;
                clear_dg(dgSubCellFile);
            }
        }

        /// <summary>
        /// True only when the average list has entries, no subtraction panel is active
        /// (FLG_SUBTRACTION_PNL not above 0) and a row is selected.
        /// </summary>
        private bool btnSubAveCheck()
        {
            if (ARR_AVE_LIST.Count == 0)
            {
                return false;
            }

            if (FLG_SUBTRACTION_PNL > 0)
            {
                return false;
            }

            if (lstvSubAveList.SelectedItems.Count == 0)
            {
                return false;
            }

            int iSelIdx = lstvSubAveList.SelectedItems[0].Index;
            if (iSelIdx == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empties the DatFile average list and its ListView, detail list and count label together.
        /// </summary>
        private void btnSubAveClear_Click(object sender, EventArgs e)
        {
            if (ARR_AVE_LIST.Count == 0)
            {
                return;
            }

            if (CLS_COMMON.showMsg("DatFile average list clear?", MSG_CONFIRM) == DialogResult.Yes)
            {
                ARR_AVE_LIST.Clear();

                lstvSubAveList.Items.Clear();
                lstSubAveItem.Items.Clear();
                lblSubAveFileNum.Text = "--- file";
            }
        }

        /// <summary>
        /// The same delete pattern as the range list: on decline, the row is reselected and
        /// focused.
        /// </summary>
        private void btnSubAveDel_Click(object sender, EventArgs e)
        {
            //未選択
            if (!btnSubAveCheck())
            {
                return;
            }

            int iSelIdx = lstvSubAveList.SelectedItems[0].Index;

            //削除処理
            if (!lstvSubAveList_Delete(iSelIdx))
            {
                lstvSubAveList.Items[iSelIdx].Selected = true;
                lstvSubAveList.Focus();
            }
        }

        private void btnSubAveAdd_Click(object sender, EventArgs e)
        {
            //入力
            int iSelIdx = lstvSubAveList.Items.Count;
            // The current item count as the index appends a new entry.
            fSetSubAveListEntry(iSelIdx);
        }

        /// <summary>
        /// Runs the DatFile averaging and refreshes the plots and information if it succeeds.
        /// </summary>
        private void btnSubAverage_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            string sErrMsg = "";

            //[CHECK 引継ぎ項目]
            if (!fChkSubAverage(ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, ERR_CLOSE);
                return;
            }

            sMsg = "Do you want to start the DatFile Average process?";
            if (CLS_COMMON.showMsg(sMsg, MSG_CONFIRM) == DialogResult.No)
            {
                return;
            }

            // The averaging data is gathered only after the confirmation, and before it is logged
            // and processed.
            fSetDatAverageData();

            fSetStatuslbl("DatAveraging...");

            //Log Entory
            List<string> LogDataList = new List<string>();
            LogDataList.Clear();
            fSetDatAverageLog(ref LogDataList);
            CLS_LOG.Write(LogDataList.ToArray());

            fLockBtn(false, false);
            // Buttons stay locked during processing and are unlocked on every outcome.
            if (fDatAveragePrc())
            {
                //色合わせ
                uclPlt.setPlotColor();
                uclPlt.setListPlotFile();
                uclPlt.drawPlot();

                //拡大プロット
                if (uclPlt.PLOT_EXCERPT > 0)
                {
                    uclPlt.drawPlotEx();
                }

                uclPlt.setBtnScaleEnabled();

                //インフォメーション
                txtInformation.Text = "";
                // Unlike the manual averaging run, this list is not cleared after display.
                fSetInformation(emInformationMode.Standard, CLS_SETUP.ARR_NO_STANDARD_INFO);
            }

            fLockBtn(true, false);

            fSetStatuslbl("DatAveraging...Done.");
        }


        /// <summary>
        /// Clears the sample files from both ARR_SUBTRACT_SMP and SUBTRACTION_DATA.arrSample, and
        /// their grid.
        /// </summary>
        private void btnSubSmplClear_Click(object sender, EventArgs e)
        {
            if (ARR_SUBTRACT_SMP.Count == 0)
            {
                return;
            }

            if (CLS_COMMON.showMsg("Sample file list clear?", MSG_CONFIRM) == DialogResult.Yes)
            {
                // The previous sample index is reset to -1 along with the lists, so no stale index
                // points into the emptied list.
                SUBTRACT_SMPL_BEF_IDX = -1;
                ARR_SUBTRACT_SMP.Clear();
                SUBTRACTION_DATA.arrSample.Clear();

                clear_dg(dgSmplFile);
            }
        }

        private void btnSubSmplAdd_Click(object sender, EventArgs e)
        {
        }
    }
}
