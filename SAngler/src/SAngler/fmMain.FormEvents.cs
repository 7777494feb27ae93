/*
 * Partial form code that passes the user's choices (category files, facility, counter files,
 * detector selections) into the shared category data and the sub-tab controls, and handles the
 * form's lifetime: timers, closing and cleanup. Most Send... methods end by calling
 * SendCategoryDataToOtherControl, which rebuilds the category grid and the image file list from
 * m_cCategoryData. Autorun and linkage timers share CLS_SETUP.AUTORUN_PRC_FLG as a busy flag, so
 * only one of their ticks does work at a time. Closing runs in two stages: FormClosing asks the
 * user, saves or resets the config and restores environment variables; FormClosed releases
 * resources and deletes the working folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using clsImgAggrPrj;
using System.Threading;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// Stores the file and multiplier on the Air, Cell or Background holder, then forwards the
        /// path to the four sub-tab controls. Other categories are not stored here but can still be
        /// forwarded. emIndex is not read.
        /// </summary>
        public void SendCategoryFileToOtherControl(string sFile, double dMulti, emFileCategory emCategory, emTabMainIndex emIndex)
        {
            switch (emCategory)
            {
                case emFileCategory.Air:
                    Air.File = sFile;
                    Air.Multi = dMulti;
                    break;
                case emFileCategory.Cell:
                    Cell.File = sFile;
                    Cell.Multi = dMulti;
                    break;
                case emFileCategory.Background:
                    Background.File = sFile;
                    Background.Multi = dMulti;
                    break;
            }

            bool bSend = false;
            // An empty path is forwarded so the receivers can clear the category. A non-empty path
            // that does not exist is still stored above but is not forwarded, so the sub-tabs keep
            // their old file.
            if (sFile.Length == 0)
            {
                bSend = true;
            }
            else
            {
                if (clsCommonUtil.chkFileExists(sFile))
                {
                    bSend = true;
                }
            }

            if (bSend)
            {
                uclSub2.RecieveCategoryFileToOtherControl(sFile, emCategory);
                uclSub3.RecieveCategoryFileToOtherControl(sFile, emCategory);
                uclCtrlW.RecieveCategoryFileToOtherControl(sFile, emCategory);
                uclCtrlGc.RecieveCategoryFileToOtherControl(sFile, emCategory);
            }
        }
        /// <summary>
        /// Does nothing unless the facility name is found in the setup config. The name is also
        /// matched against the facility combo so the combo follows the choice.
        /// </summary>
        public void SendFacilityToOtherControl(string sFacilityName, emTabMainIndex emIndex)
        {
            clsFacility cFacility = null;
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFacilityName, emFacilitySearch.Name, ref cFacility))
            {
                // Stays -1 if the name is not in the combo list, which is then passed to
                // cmbSelectIndex.
                int index = -1;
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (sFacilityName.Equals(cmbFacility.Items[i].ToString()))
                    {
                        index = i;
                        break;
                    }
                }
                // Selects only on a change, so the combo is not set again to the index it already
                // has.
                if (cmbFacility.SelectedIndex != index)
                {
                    cmbSelectIndex(cmbFacility, index);
                }

                FacilityName = sFacilityName;

                m_cCategoryData.SetFacility(cFacility);
                // Counter files loaded for another facility are dropped when the first file's
                // extension differs from the facility's Extension. Example: a facility with
                // extension ".dat" and a first counter file "x.csv" clears the list and sends the
                // empty list on.
                if (m_arrCounterFile.Count > 0)
                {
                    string sExt = clsCommonUtil.getFileExtension(m_arrCounterFile[0]);
                    if (!cFacility.Extension.Equals(sExt))
                    {
                        m_arrCounterFile.Clear();
                        // The empty-list send refreshes the counter data and also calls
                        // SendCategoryDataToOtherControl itself, before the call below does so
                        // again.
                        SendCounterFileToOtherControl(m_arrCounterFile.ToArray(), emTabMainIndex.Averaging);
                    }
                }
                SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);
            }
        }

        /// <summary>
        /// Stores the column name in Col0Name for flag 0 or Col1Name for flag 1; any other flag
        /// stores nothing.
        /// </summary>
        public void SendColToOtherControl(int iColFlg, string sColName, emTabMainIndex emIndex)
        {
            if (iColFlg == 0)
            {
                Col0Name = sColName;
            }
            else if (iColFlg == 1)
            {
                Col1Name = sColName;
            }

            switch (emIndex)
            {
                case emTabMainIndex.Averaging:
                    break;
                case emTabMainIndex.Subtract_1:
                    break;
                case emTabMainIndex.Subtract_2:
                    break;
                case emTabMainIndex.Subtract_3:
                    break;
                case emTabMainIndex.AbsW:
                    break;
                case emTabMainIndex.AbsGc:
                    break;
            }
        }

        /// <summary>
        /// A null array is handled as an empty list. Counter data is rebuilt only when the new list
        /// differs from m_arrCounterFile, but the category views are refreshed in every case.
        /// </summary>
        public void SendCounterFileToOtherControl(string[] arrCounterFile, emTabMainIndex emIndex)
        {
            bool bSend = false;
            int iLen = 0;
            if (arrCounterFile != null)
            {
                iLen = arrCounterFile.Length;
            }
            // Lists are compared by length first, then item by item in order. Example: stored [a,
            // b] and new [a, c] have the same length but differ at index 1, so bSend is set; [a,
            // b] against [a] differ in length and go straight to the else branch.
            if (iLen == m_arrCounterFile.Count)
            {
                for (int i = 0; i < iLen; i++)
                {
                    if (!arrCounterFile[i].Equals(m_arrCounterFile[i]))
                    {
                        bSend = true;
                    }
                }
            }
            else
            {
                bSend = true;
            }

            if (bSend)
            {
                // A new list is built, so m_arrCounterFile never shares storage with the caller's
                // array.
                m_arrCounterFile = new List<string>();
                if (arrCounterFile != null)
                {
                    m_arrCounterFile = new List<string>(arrCounterFile);
                }

                // Old counter data is cleared before the new file info is set, so no entries from
                // the previous list remain.
                m_cCategoryData.ClearCounterDataItem();

                m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), this.IsHdfData);
                // The averaging counter-file controls are updated only when a facility is selected
                // and its config can be found.
                if (this.cmbFacility.SelectedIndex >= 0)
                {
                    clsFacility cFacility = null;
                    if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref cFacility))
                    {
                        SetControlAveCounterFile(cFacility);
                    }
                }
            }
            SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);
        }
        /// <summary>
        /// Merges cCat into the shared category data when it is given, then redraws the category
        /// grid, the averaging counter-file controls and the file view. Passing null only refreshes
        /// the views.
        /// </summary>
        public void SendCategoryDataToOtherControl(clsCategoryDataInfo cCat, emTabMainIndex emIndex)
        {
            bool bDebug = m_bDebug;

            if (cCat != null)
            {
                m_cCategoryData.SetCategoryDataInfo(cCat.Category, cCat);
                if (cCat.Category.Equals(emFileCategory.Dark))
                {
                    // GetDarkCountAverage reads the dark counter number from this tab's grid.
                    dgvCategory.Rows[0].Cells[3].Value = cCat.CounterNo;
                    GetDarkCountAverage();
                }
            }

            dgvCategory_Set();

            if (m_cCategoryData.Facility != null)
            {
                SetControlAveCounterFile(m_cCategoryData.Facility);
            }

            // For HDF data the Eiger grid replaces the file list, and the method stops there.
            if (this.IsHdfData)
            {
                dgvImageEiger_SetItem();
                return;
            }

            // Otherwise the image list shows the dark data files of the shared category data.
            lstFile_SetItem(this.lstImageFile, m_cCategoryData.DarkData.Files, true);
        }
        public void SetCommonInterrupted(bool bFlg)
        {
            this.CommonInterrupted = bFlg;
        }

        /// <summary>
        /// Clears each group of config fields whose setting type is not selected, so a saved config
        /// keeps only the selected groups. A Reset type returns at once and clears nothing.
        /// </summary>
        private void ResetConfigData(int iSettingType)
        {
            if (iSettingType == (int)emSettingType.Reset)
            {
                return;
            }

            // The averaging group is tested against the stored PreviousSettingType from the system
            // info, while each later group is tested against iSettingType.
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSettingType, emSettingType.Average))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0 = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1 = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background = null;
            }
            // Height group: mask, geometry, calibrant, centre, slopes, pixel and image sizes,
            // range, output folder and normalisation.
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Height))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center = new PointF(0, 0);
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH = 0.0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV = 0.0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = 0L;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = 0L;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.NormCol = "";
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Nist))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DatAverageInputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DatAverageOutputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1Background = null;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1OutputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1Samples = null;
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Subtract))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub2OutputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.UsePsv = (int)emUsePsv.NO;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Phi = 0;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Psv = 0;
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Ratio))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3OutputFolder = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3SampleCounterNo = "";
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples = null;
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Water))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsWWaterFile = "";
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.CalcGc))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsGcGcFile = "";
            }
            if (!CLS_SETUP.CLS_CONF_PRC.checkSettingType(iSettingType, emSettingType.Autorun))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun = null;
            }
        }

        /// <summary>
        /// When "do not show" is checked, the kind of message now shown is kept in m_emNoShowInfo
        /// before the panel is hidden.
        /// </summary>
        private void btnInfoClose_Click(object sender, EventArgs e)
        {
            if (ckbNotShow.Checked)
            {
                m_emNoShowInfo = m_emInformation;
            }
            pnlInformation_SetVisible(false, "", null);
        }

        private void tmMemory_Tick(object sender, EventArgs e)
        {
            SetTotalMem();
        }

        /// <summary>
        /// Runs one autorun step per tick. The shared busy flag drops a tick while another autorun
        /// or linkage step is running.
        /// </summary>
        private void tmAuto_Tick(object sender, EventArgs e)
        {
            if (CLS_SETUP.AUTORUN_PRC_FLG)
            {
                return;
            }
            CLS_SETUP.AUTORUN_PRC_FLG = true;
            // The timer is stopped during AutoProcess so ticks cannot pile up while it runs; it is
            // restarted below only if AutoProcess returns true.
            tmAuto.Stop();

            pnlInformation_SetVisible(false, "", null);
            // Refresh redraws the form with the info panel hidden before the step starts.
            this.Refresh();

            bool bOn = AutoProcess(); // ret == running

            CLS_SETUP.AUTORUN_PRC_FLG = false;

            if (bOn)
            {
                tmAuto.Start();
            }
        }

        /// <summary>
        /// Blinks the autorun status label. Each tick shows or hides the label and sets how long
        /// that state lasts, then flips the flag. Example: with AUTORUN_SHOW true the label is
        /// shown for AUTORUN_STR_SHOW ms, and the next tick hides it for AUTORUN_STR_HIDE ms.
        /// </summary>
        private void tmAutoShow_Tick(object sender, EventArgs e)
        {
            lblAutoStatus.Visible = AUTORUN_SHOW;
            if (AUTORUN_SHOW)
            {
                tmAutoShow.Interval = AUTORUN_STR_SHOW;
            }
            else
            {
                tmAutoShow.Interval = AUTORUN_STR_HIDE;
            }
            AUTORUN_SHOW = !AUTORUN_SHOW;
        }

        /// <summary>
        /// Linkage mode skips the prompts and the config save, and only stops its timers.
        /// Otherwise, an autorun that is waiting is paused while the user is asked to confirm.
        /// Answering No or Cancel resumes autorun and cancels the close.
        /// </summary>
        private void fmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            string sMsg = "";

            if (m_bLinkage)
            {
                tmLinkageInterval.Enabled = false;
                tmLinkageTimeout.Enabled = false;

                // In linkage mode CLS_AUTO is released here; this branch saves no config.
                CLS_AUTO = null;
            }
            else
            {
                if (CLS_SETUP.AUTORUN_ON)
                {
                    // The autorun timer is stopped while the prompt is open so no step starts
                    // during it. Any answer other than Yes restarts the timer and cancels the
                    // close.
                    tmAuto.Stop();
                    if (clsCommonUtil.showMsg("In autorun mode waiting, quit?",
                                        MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                    {
                        tmAuto.Start();

                        e.Cancel = true;
                        return;
                    }
                }

                // Timers are turned off before the config is saved, so no tick can change state
                // during the save.
                tmMemory.Enabled = false;
                tmAutoShow.Enabled = false;
                tmAuto.Enabled = false;

                string sFolder = clsCommonUtil.chkPathEnd(Application.StartupPath);
                bool bSave = false;
                // bSave true makes the config a new clsConfig, which drops every setting.
                // Answering Yes keeps the fields of the previous setting type through
                // ResetConfigData instead. The config is saved only when it was loaded at
                // start-up.
                if (_bLoadConf)
                {
                    bSave = true;
                    DialogResult ret;
                    if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSetting > 0)
                    {
                        ret = clsCommonUtil.showMsg("Do you want to save the previous settings?",
                                                            MessageBoxButtons.YesNo);
                        if (ret == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else if (ret == DialogResult.Yes)
                        {
                            bSave = false;
                        }
                    }
                }
                if (bSave)
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO = new clsConfig();
                }
                else
                {
                    ResetConfigData(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSettingType);
                }
                if (_bLoadConf)
                {
                    sMsg = " - SaveConfig ...";
                    if (CLS_LOG != null)
                    {
                        CLS_LOG.WriteOneLine("-->> SaveConfig Start.");
                    }
                    // A failed save is shown to the user and logged as NG, but the close goes on.
                    if (!CLS_SETUP.CLS_CONF_PRC.saveConfig(sFolder))
                    {
                        clsCommonUtil.showMsg("failed to save the configuration file.\r\n" + "[" + CLS_SETUP.CLS_CONF_PRC.ErrMsg + "]",
                                                MessageBoxButtons.OK);
                        if (CLS_LOG != null)
                        {
                            CLS_LOG.WriteOneLine(sMsg + "NG.");
                        }
                    }
                    else
                    {
                        if (CLS_LOG != null)
                        {
                            CLS_LOG.WriteOneLine(sMsg + "OK.");
                        }
                    }
                    if (CLS_LOG != null)
                    {
                        CLS_LOG.WriteOneLine("<<-- SaveConfig End.");
                    }
                }
            }

            // While the external process named by APP_AUTORG_TALVITEC runs, its server is asked to
            // close, and the process list is polled every AUTORUN_STR_HIDE ms until it is gone.
            // The loop has no upper bound.
            if (clsCommonUtil.chkProcess(APP_AUTORG_TALVITEC))
            {
                clsFuncAutorg cFuncAutorg = new clsFuncAutorg(true, "");
                cFuncAutorg.CloseAutorg_talvitec_server();

                do
                {
                    Thread.Sleep(AUTORUN_STR_HIDE);
                } while (clsCommonUtil.chkProcess(APP_AUTORG_TALVITEC));
                cFuncAutorg.Dispose();
                cFuncAutorg = null;
            }

            if (_cStartInfo != null)
            {
                // OnClose tells the start-info holder that the form is closing.
                _cStartInfo.OnClose = true;
                if (this.CLS_LOG != null && CLS_LOG.LogMode)
                {
                    CLS_LOG.HandleMessage("-->>Form closing.", false, true, m_bDebug);
                }
            }

            // Restores the pythonnet DLL variable and PATH to the values kept before they were
            // changed. An empty saved value deletes the variable from the process environment,
            // since SetEnvironmentVariable with null deletes it.
            if (_sBeforeEnvironmentalVariables.Length > 0)
            {
                Environment.SetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL, _sBeforeEnvironmentalVariables);
            }
            else
            {
                Environment.SetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL, null);
            }
            string sEnvironmentalVariables = Environment.GetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL);
            if (_sBeforePath.Length > 0)
            {
                Environment.SetEnvironmentVariable(STR_ENV_PATH, _sBeforePath);
            }
            else
            {
                Environment.SetEnvironmentVariable(STR_ENV_PATH, null);
            }
            string sPath = Environment.GetEnvironmentVariable(STR_ENV_PATH);

            // Any cancel still set on the event at this point is cleared, so the close goes on.
            if (e.Cancel)
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Releases what FormClosing left. Python is disposed first, and the thread then waits
        /// TIMER_PROCESS_MGR ms before the rest is torn down. Each disposable member is nulled
        /// after use so it is not used again.
        /// </summary>
        private void fmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.Python != null)
            {
                this.Python.Dispose();
                this.Python = null;

                Thread.Sleep(TIMER_PROCESS_MGR);
            }

            PBX_IMG = null;

            if (CLS_LOG != null)
            {
                CLS_LOG.Close();
                CLS_LOG.Dispose();
                CLS_LOG = null;
            }

            // Post-processing runs only when an autorun process object exists.
            if (_AutorunProcess != null)
            {
                PostProcessingAutorun();
            }

            NistData = null;

            if (CLS_DEBUG != null)
            {
                CLS_DEBUG.Close();
                CLS_DEBUG.Dispose();
                CLS_DEBUG = null;
            }

            // The remote server executable is closed before the reference is dropped.
            if (m_cRemote != null)
            {
                m_cRemote.CloseServerExe();
                m_cRemote = null;
            }

            // Picture box images are disposed and cleared so their bitmaps are released now, not
            // at finalisation.
            if (this.pbxMsk.Image != null)
            {
                this.pbxMsk.Image.Dispose();
                this.pbxMsk.Image = null;
            }
            if (this.pbxBack.Image != null)
            {
                this.pbxBack.Image.Dispose();
                this.pbxBack.Image = null;
            }
            if (this.pbxCalMatch.Image != null)
            {
                this.pbxCalMatch.Image.Dispose();
                this.pbxCalMatch.Image = null;
            }

            CLS_SETUP = null;
            _cServer = null;
            _cSys = null;
            _EhcServer = null;

            // 作業フォルダ削除
            bool bDel = false;
            string sMsg = "";
            // The working folder is deleted only if it exists. In debug mode the user is asked
            // first, and No keeps the folder.
            if (clsCommonUtil.chkDirExists(this.WorkPath))
            {
                bDel = true;
                if (m_bDebug)
                {
                    bDel = false;
                    if (clsCommonUtil.showMsg(
                            "Do you want to delete the working folder?",
                            MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
                    {
                        bDel = true;
                    }
                }
            }
            if (bDel)
            {
                sMsg = "";
                // A failed delete only shows its message; the close still completes.
                if (!clsCommonUtil.deleteDirectory(this.WorkPath, true, ref sMsg))
                {
                    clsCommonUtil.showMsg(sMsg);
                }
            }
            _ProcessUnit = null;
            // GC.Collect is called once all references above have been dropped.
            System.GC.Collect();
        }

        /// <summary>
        /// In linkage mode the form closes at once if auto start failed. Otherwise it starts at the
        /// directory check and enables both the polling and timeout timers.
        /// </summary>
        private void fmMain_Shown(object sender, EventArgs e)
        {
            if (m_bLinkage)
            {
                if (m_bAutoStartNg)
                {
                    this.Close();
                    return;
                }
                m_emLinkageStatus = emLinkageStatus.CheckDirectory;
                tmLinkageInterval.Enabled = true;
                tmLinkageTimeout.Enabled = true;
            }
        }

        /// <summary>
        /// Sets Minimum before Maximum; callers pass the maximum first.
        /// </summary>
        public void tsProgress_Set(int iMax, int iMin)
        {
            tsProgress.Minimum = iMin;
            tsProgress.Maximum = iMax;
        }

        /// <summary>
        /// Each update redraws the form and then blocks the calling thread for 200 ms, so a loop of
        /// N updates takes at least N times 200 ms.
        /// </summary>
        private void tsProgress_Update(int iValue)
        {
            this.tsProgress.Value = iValue;
            this.Refresh();
            Thread.Sleep(200);
        }

        /// <summary>
        /// Linkage state machine driven by the polling timer: CheckDirectory waits for the image
        /// folder, then FileLoad waits for files and runs averaging. It shares the autorun busy
        /// flag, so a tick that finds it set does nothing.
        /// </summary>
        private void tmLinkageInterval_Tick(object sender, EventArgs e)
        {
            if (CLS_SETUP.AUTORUN_PRC_FLG)
            {
                return;
            }
            CLS_SETUP.AUTORUN_PRC_FLG = true;

            // The timer is stopped during the step and restarted at the end only while
            // m_bLinkageIntervalEnabled is still true.
            tmLinkageInterval.Stop();
            bool bDebug = m_bDebug;
            string sMsg = "";
            switch (m_emLinkageStatus)
            {
                case emLinkageStatus.CheckDirectory:
                    // Keeps polling enabled until the folder check passes; this state never clears
                    // the timeout flag.
                    m_bLinkageIntervalEnabled = true;
                    if (CLS_AUTO.procCheckImgDir())
                    {
                        sMsg = "ImgDir Check ...OK.";
                        CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);

                        // The checked image path becomes the input folder in the config and the
                        // setup's file path before the state moves to FileLoad.
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder = CLS_AUTO.ImgPath;
                        CLS_SETUP.FILE_PATH = CLS_AUTO.ImgPath;
                        m_emLinkageStatus = emLinkageStatus.FileLoad;
                    }
                    break;

                case emLinkageStatus.FileLoad:
                    if (CLS_AUTO.CheckFileList(CLS_AUTO.ImgPath, true))
                    {
                        // Once the files are found the timeout is stopped. When averaging reports
                        // End (no more files), polling stops and the linkage run goes on.
                        tmLinkageTimeout.Enabled = false;
                        m_bLinkageTimeoutEnabled = false;

                        if (CLS_AUTO.procAutoAve() == (int)emErrorStatus.End)
                        {
                            tmLinkageInterval.Enabled = false;
                            m_bLinkageIntervalEnabled = false;
                        }
                    }
                    else
                    {
                        // A failed file check with no message is retried on the next tick without
                        // logging.
                        sMsg = CLS_AUTO.ErrMsg;

                        if (sMsg.Length > 0)
                        {
                            CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);
                        }
                    }
                    break;

                default:
                    break;
            }

            // The busy flag is cleared before LinkageAutorun runs, so the autorun step can take
            // the flag itself.
            CLS_SETUP.AUTORUN_PRC_FLG = false;

            // Both flags are false only after FileLoad has found files and averaging has reported
            // End; LinkageAutorun is then called once, from the FileLoad state only.
            if (!m_bLinkageIntervalEnabled && !m_bLinkageTimeoutEnabled)
            {
                switch (m_emLinkageStatus)
                {
                    case emLinkageStatus.FileLoad:
                        LinkageAutorun();
                        break;


                    case emLinkageStatus.CheckDirectory:
                    default:
                        break;
                }
            }
            else
            {
                if (m_bLinkageIntervalEnabled)
                {
                    tmLinkageInterval.Start();
                }
            }
        }

        /// <summary>
        /// Fires when no files have appeared in time. If a step is busy, it tries again 2000 ms
        /// later rather than closing mid-step.
        /// </summary>
        private void tmLinkageTimeout_Tick(object sender, EventArgs e)
        {
            bool bDebug = m_bDebug;
            if (CLS_SETUP.AUTORUN_PRC_FLG)
            {
                tmLinkageTimeout.Interval = 2000;
                tmLinkageTimeout.Start();
                return;
            }

            tmLinkageInterval.Enabled = false;
            tmLinkageTimeout.Enabled = false;

            string sMsg = "FileMonitor is timeout.";
            CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);

            // Close goes through FormClosing's linkage branch, which stops the timers and drops
            // CLS_AUTO.
            this.Close();
        }

        /// <summary>
        /// Resets the detector size fields to 0, then fills them from the config entry picked by
        /// the name and model combos. Example: name index 1 and model index 2 read
        /// FileType[1].DetectorType[2]. The custom panel is enabled only when the detector type id
        /// is a custom type.
        /// </summary>
        private void cmbDetectorModel_SelectedIndexChanged()
        {
            ntbDetcWidth.Value = 0;
            ntbDetcHeight.Value = 0;
            if (cmbDetcModel.SelectedIndex != -1)
            {
                int iName = cmbDetcName.SelectedIndex;
                int iModel = cmbDetcModel.SelectedIndex;
                clsDetectorType cType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].DetectorType[iModel];
                ntbDetcWidth.Value = cType.Width;
                ntbDetcHeight.Value = cType.Height;
                pnlDetcCustom.Enabled = false;
                if (CLS_SETUP.CLS_CONF_PRC.checkDetectorTypeCustom(cType.Id))//Customの場合
                {
                    pnlDetcCustom.Enabled = true;
                }
            }
            // The model index is recorded even when nothing is selected, so the guard in
            // cmbDetcModel_SelectedIndexChanged sees the next real change.
            m_stBeforeCmbValueArr.iModel = cmbDetcModel.SelectedIndex;
        }

        /// <summary>
        /// The stored previous index skips events that reselect the same name. A new name shows its
        /// pixel size, rebuilds the model and file-type lists and leaves both with no selection.
        /// </summary>
        private void cmbDetcName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_stBeforeCmbValueArr.iName != cmbDetcName.SelectedIndex)
            {
                if (cmbDetcName.SelectedIndex != -1)
                {
                    int iName = cmbDetcName.SelectedIndex;
                    string sName = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].Name;
                    string sPxSize = "(";
                    sPxSize = sPxSize + CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].PixWidth.ToString() + " x ";
                    sPxSize = sPxSize + CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].PixHeight.ToString();
                    sPxSize = sPxSize + " [mm/px])";
                    lblDetcPxSize.Text = sPxSize;
                    InitDetectorModel(iName);

                    // The recorded model index is set to -1 after clearing the selection, and the
                    // model handler is called here so the size fields and custom panel are cleared
                    // too.
                    cmbSelectIndex(cmbDetcModel, -1);
                    m_stBeforeCmbValueArr.iModel = -1;
                    cmbDetectorModel_SelectedIndexChanged();
                    InitDetectorFileType(iName);

                    cmbSelectIndex(cmbDetcFileType, -1);
                    m_stBeforeCmbValueArr.iFileType = -1;
                }
                m_stBeforeCmbValueArr.iName = cmbDetcName.SelectedIndex;
            }
        }

        private void cmbDetcModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_stBeforeCmbValueArr.iModel != cmbDetcModel.SelectedIndex)
            {
                cmbDetectorModel_SelectedIndexChanged();
            }
        }

        private void cmbDetcFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_stBeforeCmbValueArr.iFileType != cmbDetcFileType.SelectedIndex)
            {
                m_stBeforeCmbValueArr.iFileType = cmbDetcFileType.SelectedIndex;
            }
        }

        /// <summary>
        /// Keeps the chosen output extension and shows it as "&lt;ext&gt; file." through
        /// lblImageExtension_SetText. SelectedItem must not be null here.
        /// </summary>
        private void cmbDetcOutputFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _sDetcOutputImageExtention = cmbDetcOutputFileType.SelectedItem.ToString();
            lblImageExtension_SetText(lblDetcOutputFileType, _sDetcOutputImageExtention);
        }

        /// <summary>
        /// Finds the multiplier by exact double equality with each pixel-pitch entry. A value with
        /// no exact match passes -1 to cmbSelectIndex.
        /// </summary>
        private void cmbAveMulti_SetIndex(double dValue)
        {
            int index = -1;
            for (int i = 0; i < m_stArrAvePixPitch.Length; i++)
            {
                if (dValue == m_stArrAvePixPitch[i].dValue)
                {
                    index = i;
                    break;
                }
            }
            cmbSelectIndex(cmbAveMulti, index);
        }

        /// <summary>
        /// Builds the detector name and model text for the averaging settings and hands them to
        /// uclPlt. If any of id, model or extension is null, it returns and uclPlt is not updated.
        /// An empty part falls back to DEF_STR.
        /// </summary>
        private void SetDetectorToAveSetting(stSetDetector stDetector)
        {
            string sName = DEF_STR;
            string sModel = DEF_STR;
            string sFileType = DEF_STR;

            if (stDetector.sId == null || stDetector.sModel == null || stDetector.sImgExtension == null)
            {
                return;
            }
            if (stDetector.sId.Length > 0)
            {
                clsFileType cType = CLS_SETUP.CLS_CONF_PRC.getFileType(stDetector.sId, emFileTypeSearch.Id);
                sName = cType.Name;
                string sPxSize = "(" + cType.PixWidth.ToString("0.#####") + " x " + cType.PixHeight.ToString("0.#####") + " [mm/px])";
            }
            if (stDetector.sImgExtension.Length > 0)
            {
                sFileType = stDetector.sImgExtension.Replace(".", "") + " file";
            }
            if (stDetector.sModel.Length > 0)
            {
                clsDetectorType cDetcType = CLS_SETUP.CLS_CONF_PRC.getDetectorType(stDetector.sModel);
                // A model id not found in the config is shown as "Unknown"; a found one gets its
                // size appended, e.g. "<model> (2048 x 2048 [px])".
                if (cDetcType == null)
                {
                    sModel = "Unknown";
                }
                else
                {
                    sModel = cDetcType.Name;
                    sModel += " (" + stDetector.lWidth.ToString() + " x " + stDetector.lHeight.ToString() + " [px])";
                }
            }
            m_stAveParam.sDetectorName = sName + " (" + sFileType + ")";
            m_stAveParam.sDetectorModel = sModel;

            this.uclPlt.SetAverageSetting(m_stAveParam);
        }

        /// <summary>
        /// Returns "" for an empty extension and for one with no dot, so "tif" gives "" while
        /// ".tif" gives "tif file". Every dot is removed, not only the first.
        /// </summary>
        private string GetDetectorFileType(string sImgExtension)
        {
            string sFileType = "";

            if (sImgExtension.Length > 0)
            {
                string sImgExt = sImgExtension;
                if (sImgExt.IndexOf(".") >= 0)
                {
                    sImgExt = sImgExt.Replace(".", "");
                    sFileType = sImgExt + " file";
                }
            }

            return sFileType;
        }

        private void lblMskReflectUniformity_SetVisible(bool bVisible)
        {
            lblMskReflectUniformity.Visible = bVisible;
        }

        private void lblDetector_SetText(emTabMainIndex emSelect, stSetDetector stDetector)
        {
            lblDetector_SetText(emSelect, stDetector.sId, stDetector.sModel, stDetector.lWidth, stDetector.lHeight, stDetector.sImgExtension);
        }

        /// <summary>
        /// Fills the detector labels of the Mask or Calibration tab; other tabs are ignored. Null
        /// or empty ids or extension return early, and the labels keep their old text.
        /// </summary>
        private void lblDetector_SetText(emTabMainIndex emSelect,
            string sFileTypeId, string sDetectorTypeId, long lWidth, long lHeight, string sImgExtension)
        {
            string sName = DEF_STR;
            string sPxSize = "";
            string sModel = DEF_STR;
            string sFileType = DEF_STR;

            if (sFileTypeId == null || sDetectorTypeId == null || sImgExtension == null)
            {
                return;
            }
            if (sFileTypeId.Length == 0 || sDetectorTypeId.Length == 0 || sImgExtension.Length == 0)
            {
                return;
            }

            CLS_SETUP.GetDetectorName(sFileTypeId, ref sName, ref sPxSize);
            sFileType = GetDetectorFileType(sImgExtension);
            sModel = CLS_SETUP.GetDetectorModel(sDetectorTypeId, lWidth, lHeight);

            // When called off the UI thread, each label is set through its own Invoke, which
            // blocks until the UI thread has run it.
            if (this.InvokeRequired)
            {
                switch (emSelect)
                {
                    case emTabMainIndex.Mask:
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblMskDetcName.Text = sName + " " + sPxSize;
                        }));
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblMskDetcModel.Text = sModel;
                        }));
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblMskDetcFileType.Text = sFileType;
                        }));
                        break;

                    case emTabMainIndex.Calibration:
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblCalDetcName.Text = sName + " " + sPxSize;
                        }));
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblCalDetcModel.Text = sModel;
                        }));
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            this.lblCalDetcFileType.Text = sFileType;
                        }));
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (emSelect)
                {
                    case emTabMainIndex.Mask:
                        this.lblMskDetcName.Text = sName + " " + sPxSize;
                        this.lblMskDetcModel.Text = sModel;
                        this.lblMskDetcFileType.Text = sFileType;
                        break;

                    case emTabMainIndex.Calibration:
                        this.lblCalDetcName.Text = sName + " " + sPxSize;
                        this.lblCalDetcModel.Text = sModel;
                        this.lblCalDetcFileType.Text = sFileType;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// With bDef true the label shows DEF_STR and the extension is ignored. Otherwise dots are
        /// removed and a trailing period is added, e.g. ".h5" shows "h5 file.". The text is
        /// marshalled to the UI thread when needed.
        /// </summary>
        private void lblImageExtension_SetText(Label lbl, string sExtention, bool bDef = false)
        {
            string sText = DEF_STR;

            if (!bDef) {
                sExtention = sExtention.Replace(".", "");
                sText = string.Format("{0} file.", sExtention);
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    lbl.Text = sText;
                }));
            }
            else
            {
                lbl.Text = sText;
            }
        }
    }
}
