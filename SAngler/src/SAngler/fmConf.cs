/*
 * Settings dialog that shows and edits the system section of a shared configuration object and
 * writes it to disk. The constructor builds the controls, sets their ranges and defaults, wires
 * the event handlers and then loads the stored values, so those assignments fire the handlers that
 * enable the dependent panels. Stored values are turned into display form: milliseconds become
 * seconds, a type number becomes check boxes, and a parallelism count becomes two check boxes and
 * a number. Save runs the reverse mapping into the same configuration object before asking it to
 * persist. Closing the form drops its references to the main form, configuration, system info and
 * log.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using clsImgAggrPrj;
using System.Diagnostics;
using System.Threading;
using SAngler.Properties;

namespace SAngler
{
    public partial class fmConf : Form
    {
        const string DEF_STR = "---";
        /// <summary>
        /// Configuration holder shared with the caller; SetSystemConf writes straight into its
        /// SYSTEM_INFO, so edits reach the caller's object before saveSystem is attempted.
        /// </summary>
        clsConfigProcess _cConfPrc;
        clsLog _cLog = null;
        clsSystemInfoFunc _cSys = null;
        /// <summary>
        /// Needed for its setting-string colour; SetStringColor reads it during InitControl.
        /// </summary>
        fmMain FORM_MAIN;
        /// <summary>
        /// Startup folder plus "system\", filled by InitControl; used as the log folder whenever
        /// the text box is empty on load, browse or save.
        /// </summary>
        string DEF_SYSLOG_PATH = "";
        //-------------------------------------------------------
        // Initialize method
        //-------------------------------------------------------
        public fmConf(Form frm, clsConfigProcess cConf, clsSystemInfoFunc cSys, clsLog cLog)
        {
            // Must come first because every later step touches the designer-created controls.
            InitializeComponent();

            // The cast throws InvalidCastException unless the owner is an fmMain, and it has to be
            // assigned before Init because SetStringColor reads from it.
            FORM_MAIN = (fmMain)frm;
            _cConfPrc = cConf;
            _cSys = cSys;
            _cLog = cLog;

            // Init wires the handlers before Load assigns stored values, so those assignments
            // raise CheckedChanged, SelectedIndexChanged and ValueChanged and set panel states and
            // labels just as a user click would.
            Init();

            Load();
        }
        /// <summary>
        /// Runs on both Save and Cancel; the log line is written before _cLog is cleared, and any
        /// handler that touches these fields after this point would meet null references.
        /// </summary>
        private void fmConf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // for debug log.
            string msg = @"<<ConfigSetting Close.>>";
            _cLog.WriteOneLine(msg, true);

            FORM_MAIN = null;
            _cConfPrc = null;
            _cLog = null;
            _cSys = null;

        }
        /// <summary>
        /// InitControl sets ranges and starting values before InitEvent attaches handlers, so those
        /// first assignments raise no handlers.
        /// </summary>
        private void Init()
        {
            InitControl();
            SetTabIndex();
            InitEvent();

        }
        /// <summary>
        /// Each NumericUpDown gets Minimum and Maximum before Value, since the Value setter throws
        /// ArgumentOutOfRangeException outside that range; Load later relies on the same ranges.
        /// </summary>
        private void InitControl()
        {
            // Delays are in milliseconds: the tooltip appears after one second and stays up for
            // ten.
            ttpBtn.InitialDelay = 1000;
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            ttpBtn.SetToolTip(btnSysLogBrowse, "Browse");

            // <System>
            txtSysLogFolder.Text = @"";
            ckbPrevSetting.Checked = false;

            // The default system log folder is shown in brackets in lblSysLog so the user knows
            // what a blank box means.
            DEF_SYSLOG_PATH = clsCommonUtil.chkPathEnd(Application.StartupPath);
            DEF_SYSLOG_PATH += @"system\";
            lblSysLog.Text = @"[" + DEF_SYSLOG_PATH + @"]";

            // Autorun
            ntbAutoCycle.Maximum = Int32.MaxValue;
            // The interval is edited in whole seconds; 0 is allowed by the control but
            // CheckEntryData refuses to save it.
            ntbAutoCycle.Minimum = 0;
            ntbAutoCycle.DecimalPlaces = 0;
            ntbAutoCycle.Increment = 1;
            ntbAutoCycle.Value = 0;

            // Remove oldest (interval days)
            ntbDelSys.Maximum = Int32.MaxValue;
            // The days box stays disabled until ckbDelSysStart is checked; ckb_CheckedChanged
            // toggles pnlDelSysStart.
            ntbDelSys.Minimum = 0;
            ntbDelSys.DecimalPlaces = 0;
            ntbDelSys.Increment = 1;
            ntbDelSys.Value = 0;
            ckbDelSysStart.Checked = false;
            pnlDelSysStart.Enabled = false;


            // Autorun processing log
            chkAutorunProcessLog.Checked = true;


            // Zero stands for "no manual limit" when saved; the upper bound is the int range of
            // the saved count, and values above the processor total only raise the notice.
            ntbThreadNum.Minimum = 0;
            ntbThreadNum.Maximum = Int32.MaxValue;
            ntbThreadNum.DecimalPlaces = 0;
            ntbThreadNum.Increment = 1;
            ntbThreadNum.Value = 0;

            // Mask
            ntbMaskEditMinScale.Minimum = 10;
            // The control allows 10 to 7000, but CheckEntryData also rejects 7000, so the highest
            // value that can be saved is 6999.
            ntbMaskEditMinScale.Maximum = 7000;
            ntbMaskEditMinScale.DecimalPlaces = 0;
            ntbMaskEditMinScale.Increment = 1;
            ntbMaskEditMinScale.Value = 10;

            // The manual thread controls start disabled; ckbMultiThread_CheckedChanged and
            // ckb_CheckedChanged enable them once Load checks the boxes.
            ckbMultiThread.Enabled = true;
            ckbManualThread.Enabled = false;
            pnlManualThread.Enabled = false;

            SetStringColor();

        }

        /// <summary>
        /// The Enter and Leave handlers are shared helpers in clsGuiUtil; only ntbThreadNum also
        /// gets ValueChanged, which keeps the over-limit notice current.
        /// </summary>
        private void InitEvent()
        {
            // Averaging
            ntbAutoCycle.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbAutoCycle.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            // System log
            ntbDelSys.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbDelSys.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            // Max paralarism
            ntbThreadNum.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbThreadNum.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbThreadNum.ValueChanged += new EventHandler(ntbThreadNum_ValueChanged);

            // Mask
            ntbMaskEditMinScale.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbMaskEditMinScale.Leave += new EventHandler(clsGuiUtil.ntb_Leave);

            // Common event
            // Browse
            btnSysLogBrowse.Click += new EventHandler(btnSysLogBrowse_Click);
            // OK, Cancel
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // <System>
            // Textbox
            txtSysLogFolder.Enter += new EventHandler(clsGuiUtil.control_Enter);
            txtSysLogFolder.Leave += new EventHandler(clsGuiUtil.control_Leave);
            txtSysLogFolder.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            // A drop onto the log folder box goes to txtDir_DragDrop, which hands the dropped
            // paths to clsGuiUtil.txtDir_DragDrop.
            txtSysLogFolder.DragDrop += new DragEventHandler(txtDir_DragDrop);

            // CheckBox
            cmbCpuName.SelectedIndexChanged += new EventHandler(cmbCpuName_SelectedIndexChanged);
            // Three boxes share ckb_CheckedChanged, which tells them apart by control Name.
            ckbDelSysStart.CheckedChanged += new EventHandler(ckb_CheckedChanged);
            ckbPrevSetting.CheckedChanged += new EventHandler(ckb_CheckedChanged);
            ckbMultiThread.CheckedChanged += new EventHandler(ckbMultiThread_CheckedChanged);
            ckbManualThread.CheckedChanged += new EventHandler(ckb_CheckedChanged);

            // Other event
            FormClosing += new FormClosingEventHandler(fmConf_FormClosing);
        }

        /// <summary>
        /// Tab order is relative to each parent container, so the counter restarts at 0 for each
        /// group or panel: form level, grpMain, grpSystem, pnlPrevSetting, grpAveraging and
        /// pnlSysLog.
        /// </summary>
        private void SetTabIndex()
        {
            int tabIndex = 0;

            grpMain.TabIndex = tabIndex++;
            btnSave.TabIndex = tabIndex++;
            btnCancel.TabIndex = tabIndex++;

            // <grpMain>
            tabIndex = 0;

            grpSystem.TabIndex = tabIndex++;
            grpMask.TabIndex = tabIndex++;
            grpAveraging.TabIndex = tabIndex++;

            // <GrpTop>
            tabIndex = 0;
            //System
            pnlSysLog.TabIndex = tabIndex++;
            ckbDelSysStart.TabIndex = tabIndex++;            
            pnlDelSysStart.TabIndex = tabIndex++;
            ckbPrevSetting.TabIndex = tabIndex++;
            pnlPrevSetting.TabIndex = tabIndex++;
            ckbMultiThread.TabIndex = tabIndex++;
            ckbManualThread.TabIndex = tabIndex++;
            pnlManualThread.TabIndex = tabIndex++;
            grpCpuInfo.TabIndex = tabIndex++;
            ntbThreadNum.TabIndex = tabIndex++;
            grpCpuInfo.TabIndex = tabIndex++;

            tabIndex = 0;
            ckbSettingCommon.TabIndex = tabIndex++;
            ckbSettingAveraging.TabIndex = tabIndex++;
            ckbSettingSubtract1.TabIndex = tabIndex++;
            ckbSettingSubtract2.TabIndex = tabIndex++;
            ckbSettingSubtract3.TabIndex = tabIndex++;
            ckbSettingAbsW.TabIndex = tabIndex++;
            ckbSettingAbsGc.TabIndex = tabIndex++;
            ckbSettingAutorun.TabIndex = tabIndex++;

            // Autorun
            tabIndex = 0;
            ntbAutoCycle.TabIndex = tabIndex++;

            // <System>
            tabIndex = 0;
            txtSysLogFolder.TabIndex = tabIndex++;
            btnSysLogBrowse.TabIndex = tabIndex++;

        }

        /// <summary>
        /// Fills in processor information, then copies each SYSTEM_INFO value into its control. It
        /// assumes _cSys, _cConfPrc and _cLog are set and that stored numbers lie within the ranges
        /// InitControl gave, or the NumericUpDown setters throw.
        /// </summary>
        private void Load()
        {
            // With no processor entries the processor labels keep their "xx" placeholder and the
            // combo stays empty.
            if (_cSys.CpuNum > 0)
            {
                // Phisical Processors
                clsGuiUtil.lbl_SetTextInt(lblPhisicalProcessor, _cSys.CpuNum);

                // SystemCpuName
                int logicCore = 0;
                // Sums logical processors over all CPUs; for example, two CPUs with 8 each show 16
                // in lblParallelMax.
                for (int i = 0; i < _cSys.CpuNum; i++)
                {
                    stSystemInfo sInfo = _cSys.GetSystemInfo(i);
                    logicCore += (int)sInfo.uiLogicalProcessorNum;
                    cmbCpuName.Items.Add(sInfo.sName);
                }
                // Selecting index 0 raises cmbCpuName_SelectedIndexChanged, which shows the cores
                // and logical processors of the first CPU.
                cmbCpuName.SelectedIndex = 0;

                // maximum degree of parallelism
                string msg = string.Format("(Total logical processors: {0})", logicCore);
                clsGuiUtil.lbl_SetTextStr(lblParallelMax, msg);
            }

            // Notices
            bool bExeed = CheckThreadNum();
            // ntbThreadNum still holds 0 at this point; the later assignment of the stored count
            // raises ValueChanged and checks it again.
            lblNotice_SetVisible(bExeed);

            // <System>
            string sPath = _cConfPrc.SYSTEM_INFO.SysLogPath;
            // An empty stored path falls back to the default system folder.
            if (sPath.Length == 0)
            {
                sPath = DEF_SYSLOG_PATH;
            }
            txtSysLogFolder.Text = sPath;
            // Checking this box raises ckb_CheckedChanged, which enables pnlPrevSetting and ticks
            // all eight type boxes; the assignments below then overwrite them with the stored
            // choice, so they must stay after this.
            if (_cConfPrc.SYSTEM_INFO.PreviousSetting > 0)
            {
                ckbPrevSetting.Checked = true;
            }
            // Setting
            bool common = false;
            bool averaging = false;
            bool subtract1 = false;
            bool subtract2 = false;
            bool subtract3 = false;
            bool absw = false;
            bool absgc = false;
            bool autorun = false;
            // 255 is treated as every type on; any other value is tested type by type with
            // checkSettingType.
            if (_cConfPrc.SYSTEM_INFO.PreviousSettingType == 255)
            {
                // All on
                common = true;
                averaging = true;
                subtract1 = true;
                subtract2 = true;
                subtract3 = true;
                absw = true;
                absgc = true;
                autorun = true;
            }
            else
            {
                // common
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.common))
                {
                    common = true;
                }
                // averaging
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.averaging))
                {
                    averaging = true;
                }
                // subtract1
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.subtract1))
                {
                    subtract1 = true;
                }
                // subtract2
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.subtract2))
                {
                    subtract2 = true;
                }
                // subtract3
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.subtract3))
                {
                    subtract3 = true;
                }
                // absw
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.absw))
                {
                    absw = true;
                }
                // absgc
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.absgc))
                {
                    absgc = true;
                }
                // autorun
                if (_cConfPrc.checkSettingType(_cConfPrc.SYSTEM_INFO.PreviousSettingType, emSettingType.autorun))
                {
                    autorun = true;
                }
            }
            ckbSettingCommon.Checked = common;
            ckbSettingAveraging.Checked = averaging;
            ckbSettingSubtract1.Checked = subtract1;
            ckbSettingSubtract2.Checked = subtract2;
            ckbSettingSubtract3.Checked = subtract3;
            ckbSettingAbsW.Checked = absw;
            ckbSettingAbsGc.Checked = absgc;
            ckbSettingAutorun.Checked = autorun;


            // Autorun
            double value = 0;
            // Stored in milliseconds, shown in whole seconds rounded half away from zero: 2500 ms
            // shows 3 and 1499 ms shows 1; zero or negative shows 0.
            if (_cConfPrc.SYSTEM_INFO.AutoCycle > 0)
            {
                value = _cConfPrc.SYSTEM_INFO.AutoCycle / (double)1000;
                value = Math.Round(value, 0, MidpointRounding.AwayFromZero);
            }
            ntbAutoCycle.Value = (decimal)value;


            // Autorun output log for each process
            bool bOutput = false;
            // Any positive value turns the per-process log on; 0 or negative turns it off,
            // overriding the true set in InitControl.
            if (_cConfPrc.SYSTEM_INFO.AutoProcessLog > (int)0)
            {
                bOutput = true;
            }
            chkAutorunProcessLog.Checked = bOutput;


            // System Remove oldest
            if (_cConfPrc.SYSTEM_INFO.SysLogDelFlg > 0)
            {
                // When the flag is off the days box stays at 0 and disabled; checking the box
                // raises ckb_CheckedChanged to enable pnlDelSysStart.
                ckbDelSysStart.Checked = true;
                ntbDelSys.Value = (decimal)_cConfPrc.SYSTEM_INFO.SysLogDelDays;
            }

            // Multi-Thread
            bool bUseParallel = false;
            bool bManualThread = false;
            int maxParallel = 1;
            // 0 means multi-thread with no manual limit (the box shows 0), above 1 means a manual
            // count, and 1 or less means single thread with the box at 1; for example, 4 checks
            // both boxes and shows 4.
            if (_cConfPrc.SYSTEM_INFO.MaxParallelism == 0)
            {
                bUseParallel = true;
                maxParallel = 0;
            }
            else if (_cConfPrc.SYSTEM_INFO.MaxParallelism > 1)
            {
                bUseParallel = true;
                bManualThread = true;
                maxParallel = _cConfPrc.SYSTEM_INFO.MaxParallelism;
            }
            // These assignments raise ckbMultiThread_CheckedChanged and ckb_CheckedChanged, which
            // enable ckbManualThread and pnlManualThread to match.
            ckbMultiThread.Checked = bUseParallel;
            ckbManualThread.Checked = bManualThread;
            // Raises ntbThreadNum_ValueChanged, so lblNotice reflects the stored count.
            ntbThreadNum.Value = maxParallel;

            // Mask
            ntbMaskEditMinScale.Value = _cConfPrc.SYSTEM_INFO.MaskEditMinScale;


            // Debug log
            string sLog = @"<<ConfigSetting Open.>>";
            _cLog.WriteOneLine(sLog, true);

        }

        /// <summary>
        /// Reverse of Load: it reads every control and writes into _cConfPrc.SYSTEM_INFO without
        /// saving. btnSave_Click calls it only after CheckEntryData passes and the user confirms.
        /// </summary>
        private void SetSystemConf()
        {
            // <System>
            // SystemLogPath
            string folder = txtSysLogFolder.Text.Trim();
            // A blank box saves the default system folder; the text is trimmed first, so
            // whitespace alone counts as blank.
            if (folder.Length == 0)
            {
                folder = DEF_SYSLOG_PATH;
            }
            _cConfPrc.SYSTEM_INFO.SysLogPath = clsCommonUtil.chkPathEnd(folder);

            // Standard setting
            int iPrevSetting = 0;
            if (ckbPrevSetting.Checked)
            {
                iPrevSetting = 1;
            }
            _cConfPrc.SYSTEM_INFO.PreviousSetting = iPrevSetting;
            // Setting type
            int type = 0;
            // Types are collected only when the last-time setting box is checked; otherwise the
            // stored type is 0 whatever the type boxes show.
            if (_cConfPrc.SYSTEM_INFO.PreviousSetting > 0)
            {
                // Each checked box adds its emSettingType value to the total, which Load later
                // decodes with checkSettingType.
                if (ckbSettingCommon.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.common;
                }
                if (ckbSettingAveraging.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.averaging;
                }
                if (ckbSettingSubtract1.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.subtract1;
                }
                if (ckbSettingSubtract2.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.subtract2;
                }
                if (ckbSettingSubtract3.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.subtract3;
                }
                if (ckbSettingAbsW.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.absw;
                }
                if (ckbSettingAbsGc.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.absgc;
                }
                if (ckbSettingAutorun.Checked)
                {
                    type += (int)clsImgAggrPrj.emSettingType.autorun;
                }
            }
            _cConfPrc.SYSTEM_INFO.PreviousSettingType = type;

            // Autorun
            int iAutoCycle = Decimal.ToInt32(ntbAutoCycle.Value) * 1000; // [second]==>[ms]
            // For example, 3 seconds is stored as 3000.
            _cConfPrc.SYSTEM_INFO.AutoCycle = iAutoCycle;

            // System Delete old log
            int iDel = 0;
            int iClassDay = 0;
            // An unchecked box stores flag 0 and days 0, so the previous day count is not kept.
            if (ckbDelSysStart.Checked)
            {
                iDel = 1;
                iClassDay = Decimal.ToInt32(ntbDelSys.Value);
            }
            _cConfPrc.SYSTEM_INFO.SysLogDelDays = iClassDay;
            _cConfPrc.SYSTEM_INFO.SysLogDelFlg = iDel;

            // MultiThread
            int parallel = 0;
            // Inverse of Load: multi-thread off stores 1, multi-thread without a manual limit
            // stores 0, and manual stores the box value. A manual value of 0 or 1 therefore reads
            // back as automatic or single thread.
            if (ckbMultiThread.Checked)
            {
                if (ckbManualThread.Checked)
                {
                    parallel = Decimal.ToInt32(ntbThreadNum.Value);
                }
                else
                {
                    parallel = 0;
                }
            }
            else
            {
                parallel = 1;
            }
            _cConfPrc.SYSTEM_INFO.MaxParallelism = parallel;

            // Mask
            int scale = Decimal.ToInt32(ntbMaskEditMinScale.Value);
            // Once CheckEntryData has passed, this is a whole number from 10 to 6999.
            _cConfPrc.SYSTEM_INFO.MaskEditMinScale = scale;

            // Output log for each process
            int autoPrcLog = 0;
            // Stored as 1 or 0.
            if (chkAutorunProcessLog.Checked)
            {
                autoPrcLog = 1;
            }
            _cConfPrc.SYSTEM_INFO.AutoProcessLog = autoPrcLog;

        }
        /// <summary>
        /// True when the thread box exceeds the total logical processors reported by _cSys, for
        /// example 12 against a total of 8; it only drives lblNotice and does not block saving.
        /// </summary>
        private bool CheckThreadNum()
        {
            bool bExceed = false;
            if (Decimal.ToInt32(ntbThreadNum.Value) > _cSys.TotalLogicalProcessor)
            {
                bExceed = true;
            }
            return bExceed;
        }
        private bool CheckEntryData(ref string retErr)
        {
            // Every problem is appended to retErr as its own line, so the user sees all of them
            // together; the result is false if any was found.
            retErr = "";
            bool ret = true;

            // [Autorun]
            if (Decimal.ToInt32(ntbAutoCycle.Value) == 0)
            {
                // 0 seconds is the only value rejected here, since the control's minimum is 0.
                retErr += "- Please enter a numbers greater than zero.[AutorunInterval]\r\n";
                ret = false;
            }

            // Mask
            int minScale = Decimal.ToInt32(ntbMaskEditMinScale.Value);
            // The accepted range is 10 to 6999; 7000, though the control allows it, fails the last
            // branch.
            if (minScale == 0)
            {
                retErr += "- Please enter the Mask edit scale min value.\r\n";
                ret = false;
            }
            else if (minScale < 10)
            {
                retErr += "- Please enter the Mask edit scale min value greater than 10%.\r\n";
                ret = false;
            }
            else if (minScale >= 7000)
            {
                retErr += "- Please enter the Mask edit scale min value less than 7000%.\r\n";
                ret = false;
            }
             
            return ret;
        }

        /// <summary>
        /// Builds the lines logged after a successful save from SYSTEM_INFO, not from the controls.
        /// It covers the path, removal days, last-time setting and the interval in milliseconds,
        /// and clears the list first so the caller can reuse it.
        /// </summary>
        private void SetSystemConfLog(ref List<string> retArrLog)
        {
            retArrLog.Clear();

            // folder
            string sLog = @"";
            retArrLog.Add(@"Save SystemConfig parameters.");
            // SystemPath
            retArrLog.Add(@" - SystemPath: " + _cConfPrc.SYSTEM_INFO.SysLogPath);

            // Delete log
            sLog = @"None.";
            if (_cConfPrc.SYSTEM_INFO.SysLogDelFlg > 0)
            {
                sLog = _cConfPrc.SYSTEM_INFO.SysLogDelDays.ToString();
            }
            retArrLog.Add(@" - RemoveLog: " + sLog);

            // Standard setting
            sLog = @"None.";
            if (_cConfPrc.SYSTEM_INFO.PreviousSetting > 0)
            {
                sLog = "Save.";
            }
            retArrLog.Add(@" - LastTime Setting: " + sLog);

            // Autorun
            retArrLog.Add(@" - AutorunInterval: " + _cConfPrc.SYSTEM_INFO.AutoCycle.ToString());


        }
        //--------------------------------------------------------------------
        // Common function
        //--------------------------------------------------------------------
        private string SelectFile(string filter, string sDefFolder = "")
        {
            // Returns an empty string when the dialog is cancelled.
            string sFile = string.Empty;

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = filter;
            ofd.InitialDirectory = sDefFolder;
            ofd.Title = @"Select the data file.";
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                sFile = ofd.FileName;
            }
            ofd.Dispose();
            ofd = null;

            return sFile;
        }
        /// <summary>
        /// Returns true only on OK, and then retFiles holds every chosen path. On cancel, or on an
        /// exception shown as a warning, retFiles keeps what the caller passed in, and the dialog
        /// is disposed in finally either way.
        /// </summary>
        private bool SelectFile(string filter, string path, bool multi, ref string[] retFiles)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            bool ret = false;
            try
            {
                ofd.Filter = filter;
                ofd.Title = "select the file.";
                ofd.Multiselect = multi;
                // An empty path leaves the dialog's default starting folder.
                if (path.Length > 0)
                {
                    ofd.InitialDirectory = path;
                }

                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ret = true;
                    retFiles = ofd.FileNames;
                }
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, emMsgType.WARN);
            }
            finally
            {
                if (ofd != null)
                {
                    ofd.Dispose();
                    ofd = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the chosen folder, or an empty string when cancelled; sDefault seeds the
        /// starting selection.
        /// </summary>
        private string SelectFolder(string sDefault = "")
        {
            string sFolder = string.Empty;

            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = sDefault;
            dlg.Description = @"Select the data folder.";
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                sFolder = dlg.SelectedPath;
            }
            dlg.Dispose();
            dlg = null;

            return sFolder;
        }
        /// <summary>
        /// Called from ckb_CheckedChanged when the last-time setting box changes, so all eight type
        /// boxes follow it.
        /// </summary>
        private void SetSettingTypeAll(bool bChecked)
        {
            ckbSettingCommon.Checked = bChecked;
            ckbSettingAveraging.Checked = bChecked;
            ckbSettingSubtract1.Checked = bChecked;
            ckbSettingSubtract2.Checked = bChecked;
            ckbSettingSubtract3.Checked = bChecked;
            ckbSettingAbsW.Checked = bChecked;
            ckbSettingAbsGc.Checked = bChecked;
            ckbSettingAutorun.Checked = bChecked;
        }
        /// <summary>
        /// Colours the labels that receive runtime values with the main form's setting colour.
        /// </summary>
        private void SetStringColor()
        {
            lblCore.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblLogicalProcessor.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblPhisicalProcessor.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblParallelMax.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        //--------------------------------------------------------------------
        // Button function
        //--------------------------------------------------------------------
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Order: validate, confirm, copy controls into SYSTEM_INFO, save next to the
            // executable, log, then close only on success. A failed save leaves the form open with
            // the new values already in SYSTEM_INFO.
            string sRet = String.Empty;
            List<string> arrLog = new List<string>();


            if (!CheckEntryData(ref sRet))
            {
                clsCommonUtil.showMsg(sRet, emMsgType.WARN);
                return;
            }
            // Answering No leaves SYSTEM_INFO untouched, because SetSystemConf has not run yet.
            if (clsCommonUtil.showMsg(@"Do you want to save?", emMsgType.YESNO) == DialogResult.No)
            {
                return;
            }
            SetSystemConf();

            string sPath = clsCommonUtil.chkPathEnd(Application.StartupPath);
            string sLog = @" - SaveSystemConfig...";
            _cLog.WriteOneLine(@"-->> SaveSystemConfig Start.", true);
            // On failure the error text comes from _cConfPrc.ErrMsg.
            bool ret = _cConfPrc.saveSystem(sPath);
            if (!ret)
            {
                sRet = _cConfPrc.ErrMsg;
                _cLog.WriteOneLine(sLog + @"NG.", true);
                clsCommonUtil.showMsg(sRet, emMsgType.WARN);
            }
            else
            {
                _cLog.WriteOneLine(sLog + @"OK.", true);

                arrLog.Clear();
                SetSystemConfLog(ref arrLog);
                _cLog.Write(arrLog.ToArray(), true);

            }
            _cLog.WriteOneLine(@"<<-- SaveSystemConfig End.", true);


            // restart only
            if (ret)
            {
                // This method only saves the settings; the message asks the user to restart for
                // them to apply.
                MessageBox.Show("The setting changes will take effect after you restart SAngler.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // DialogResult is set before Close so the caller sees OK. It is set last: Mono
                // raises FormClosing (which clears the fields) as soon as it is set.
                DialogResult = DialogResult.OK;
                Close();
            }



        }
        /// <summary>
        /// Starts the folder dialog from the typed folder or the default; a cancelled dialog
        /// returns empty and leaves the text box as it was.
        /// </summary>
        private void btnSysLogBrowse_Click(object sender, EventArgs e)
        {
            string sFolder = "";
            // SystemLogDir
            sFolder = txtSysLogFolder.Text.Trim();
            if (sFolder.Length == 0)
            {
                sFolder = DEF_SYSLOG_PATH;
            }

            string sRet = SelectFolder(sFolder);
            if (sRet.Length > 0)
            {
                txtSysLogFolder.Text = sRet;
            }

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written to SYSTEM_INFO, but closing still runs fmConf_FormClosing.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void ckb_CheckedChanged(object sender, EventArgs e)
        {
            // Matches on the control's Name string, so renaming one of these boxes in the designer
            // drops it into the default branch and its panel stops following it.
            CheckBox ckb = (CheckBox)sender;
            Control setPanel = null;
            switch (ckb.Name)
            {
                case "ckbDelSysStart":
                    setPanel = pnlDelSysStart;
                    break;
                case "ckbPrevSetting":
                    setPanel = pnlPrevSetting;
                    // Toggling the last-time setting box also sets all eight type boxes to the
                    // same state.
                    SetSettingTypeAll(ckb.Checked);
                    break;
                case "ckbManualThread":
                    setPanel = pnlManualThread;
                    break;
                default:
                    break;
            }
            if (setPanel != null)
            {
                setPanel.Enabled = ckb.Checked;
            }
            setPanel = null;
            ckb = null;
        }
        private void ckbMultiThread_CheckedChanged(object sender, EventArgs e)
        {
            // Turning multi-thread off disables the manual box and its panel without unchecking
            // it, so the manual choice returns when multi-thread is turned back on.
            ckbManualThread.Enabled = ckbMultiThread.Checked;

            bool bEnabled = ((ckbManualThread.Checked & ckbManualThread.Enabled) == true);
            pnlManualThread.Enabled = bEnabled;

        }
        private void txtFile_DragDrop(object sender, DragEventArgs e)
        {
            // Reads the dropped file list and passes it to clsGuiUtil.txtFile_DragDrop together
            // with an ".exe" filter.
            TextBox txt = (TextBox)sender;
            string filter = @".exe";

            string[] arrFile = (string[])(e.Data.GetData(DataFormats.FileDrop, false));
            clsGuiUtil.txtFile_DragDrop(txt, arrFile, filter);
        }
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            TextBox txt = (TextBox)sender;

            string[] arrFile = (string[])(e.Data.GetData(DataFormats.FileDrop, false));
            clsGuiUtil.txtDir_DragDrop(txt, arrFile);
        }
        private void cmbCpuName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index outside 0 to CpuNum-1, such as -1 when nothing is selected, shows 0 cores
            // and 0 logical processors.
            int index = cmbCpuName.SelectedIndex;

            uint logicalProcessorNum = 0;
            uint coreNum = 0;
            if ((0 <= index) && (_cSys.CpuNum > index))
            {
                stSystemInfo sInfo = _cSys.GetSystemInfo(index);
                logicalProcessorNum = sInfo.uiLogicalProcessorNum;
                coreNum = sInfo.uiCoreNum;
            }

            // cores
            clsGuiUtil.lbl_SetTextInt(lblLogicalProcessor, (int)logicalProcessorNum);
            clsGuiUtil.lbl_SetTextInt(lblCore, (int)coreNum);
        }
        private void ntbThreadNum_ValueChanged(object sender, EventArgs e)
        {
            bool bExeed = CheckThreadNum();

            lblNotice_SetVisible(bExeed);
        }
        private void lblNotice_SetVisible(bool bVisible)
        {
            // Refresh repaints the form at once, so the notice shows or hides without waiting for
            // the next paint.
            lblNotice.Visible = bVisible;
            this.Refresh();
        }
    }

}
