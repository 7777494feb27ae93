/*
 * Shows and edits the system section of CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO: the system log folder,
 * start-up log removal, gnuplot and autorg.exe locations, the autorun interval and the analysis
 * and Guinier graph limits. The constructor builds the controls, sets control ranges and defaults
 * in fInit, then copies the stored values into the controls in fLoad. On Save, fChkEntryData
 * validates the controls, and fSetSystemConf writes them back into the shared SYSTEM_INFO object.
 * saveSystem then persists them, and fSetSystemConfLog records the stored values in CLS_LOG.
 * CLS_LOG is used until the form closes, when it is set to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// ConfigSetting.
    /// </summary>
    public class fmConf : Form
    {
        /// <summary>
        /// Helper object whose path, file-name and message-box methods are used throughout the
        /// form; it is created here rather than passed in.
        /// </summary>
        clsCommon CLS_COMMON = new clsCommon();
        /// <summary>
        /// Settings object supplied by the caller; fSetSystemConf writes straight into its
        /// SYSTEM_INFO, so the caller's in-memory values change as soon as Save passes validation,
        /// even if saveSystem then fails.
        /// </summary>
        clsSetup CLS_SETUP;
        /// <summary>
        /// Log supplied by the caller; fmConf_FormClosing sets it to null, so no handler may write
        /// to it after the form has closed.
        /// </summary>
        clsLog CLS_LOG;
        
        /// <summary>
        /// Fallback log folder (the application start-up folder plus "system\\"), filled in by
        /// fInit and used whenever the log folder text box is empty.
        /// </summary>
        private string DEF_SYSLOG_PATH = "";

        /// <summary>
        /// Container that owns the tooltip component; Dispose releases it along with the form.
        /// </summary>
        private IContainer components = null;
        private GroupBox grpMain;
        private GroupBox grpAveraging;
        private CheckBox ckbPrevSetting;
        private GroupBox grpSystem;
        private Label label1;
        private Button btnSave;
        private Label label2;
        private Panel pnlSysLog;
        private Button btnSysLogBrowse;
        private TextBox txtSysLogFolder;
        private Label lblSysLog;
        private Button btnCancel;
        private NumericUpDown ntbAutoCycle;
        private Label label4;
        private Label label3;
        private Label label5;
        private Panel pnlDelSysStart;
        private Label label7;
        private NumericUpDown ntbDelSys;
        private Label label6;
        private CheckBox ckbDelSysStart;
        private Label label8;
        private Panel pnlUseGnuplot;
        private Label label10;
        private Button btnGnuplotPathBrowse;
        private TextBox txtGnuplotExe;
        private Label label9;
        private CheckBox ckbUseGnuplot;
        private Label label13;
        private Label label12;
        private Label label11;
        private TextBox txtGnuplotPath;
        private Button btnGnuplotDataBrowse;
        private TextBox txtGnuplotData;
        private ToolTip ttpBtn;
        private Panel pnlLinkageAtsas;
        private Label label16;
        private Button btnAutorgPathBrowse;
        private TextBox txtAutorgPath;
        private Label label14;
        private CheckBox ckbLinkageAtsas;
        private GroupBox grpAnalysis;
        private Label label18;
        private NumericUpDown ntbGuiAnaMinPt;
        private Label label19;
        private Label label15;
        private NumericUpDown ntbAnaMaxPlot;
        private Label label17;
        private Label label21;
        private NumericUpDown ntbGuiAnaViewMin;
        private Label label20;
        private NumericUpDown ntbGuiAnaViewMax;
        private Label label22;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cSetup"></param>
        public fmConf(clsSetup cSetup, clsLog cLog)
        {
            /* Initialize */
            this.InitializeComponent();

            // parameter
            CLS_SETUP = cSetup;
            // The settings and log objects must be assigned before fLoad runs, because fLoad reads
            // CLS_SETUP and writes the "Open" line to CLS_LOG.
            CLS_LOG = cLog;

            // Settings of tooltip 
            ttpBtn.InitialDelay = 1000;
            // Delays are in milliseconds: the tooltip appears after 1 s, reappears after 1 s and
            // stays up for 10 s.
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            // Each of the four browse buttons shows only an icon, so the tooltip is the only text
            // label on it.
            ttpBtn.SetToolTip(this.btnSysLogBrowse, "Browse");
            ttpBtn.SetToolTip(this.btnGnuplotPathBrowse, "Browse");
            ttpBtn.SetToolTip(this.btnGnuplotDataBrowse, "Browse");
            ttpBtn.SetToolTip(this.btnAutorgPathBrowse, "Browse");
            // fInit must run before fLoad: it widens the NumericUpDown ranges from the designer
            // defaults (0 to 100). Otherwise, for example, fLoad's default of 300 plots would be
            // outside Maximum and the Value assignment would throw ArgumentOutOfRangeException.
            fInit();
            fLoad();
        }

        /// <summary>
        /// FormClosing event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fmConf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close line is written whether the form was saved or cancelled, and it must come
            // before CLS_LOG is cleared on the next line.
            CLS_LOG.WriteOneLine("<<ConfigSetting Close.>>", true);

            CLS_LOG = null;
        }

        #region "fInit()"
        private void fInit()
        {
            // Tab order is set first, independently of any values, so it applies whatever fLoad
            // later loads.
            fSetTabIndex();
            /* system */
            txtSysLogFolder.Text = "";
            ckbPrevSetting.Checked = false;
            // The default log folder is built from the start-up path passed through chkPathEnd
            // plus "system\\". It is shown in brackets in lblSysLog as the value used when no
            // folder is entered.
            DEF_SYSLOG_PATH = CLS_COMMON.chkPathEnd(Application.StartupPath);
            DEF_SYSLOG_PATH = DEF_SYSLOG_PATH + "system\\";
            lblSysLog.Text = "[" + DEF_SYSLOG_PATH + "]";
            ckbUseGnuplot.Checked = false;
            // The gnuplot, log-removal and ATSAS panels start disabled; their CheckedChanged
            // handlers enable them only when fLoad, or the user, ticks the matching checkbox.
            pnlUseGnuplot.Enabled = false;
            txtGnuplotExe.Text = "";
            txtGnuplotPath.Text = "";
            txtGnuplotData.Text = "";
            // The interval is edited in whole seconds from 0 upward; 0 is allowed here but
            // rejected by fChkEntryData.
            ntbAutoCycle.Maximum = int.MaxValue;
            ntbAutoCycle.Minimum = 0;
            ntbAutoCycle.DecimalPlaces = 0;
            ntbAutoCycle.Increment = 1;
            ntbAutoCycle.Value = 0;
            ntbDelSys.Maximum = int.MaxValue;
            ntbDelSys.Minimum = 0;
            ntbDelSys.DecimalPlaces = 0;
            ntbDelSys.Increment = 1;
            ntbDelSys.Value = 0;
            ckbDelSysStart.Checked = false;
            pnlDelSysStart.Enabled = false;
            ckbLinkageAtsas.Checked = false;
            pnlLinkageAtsas.Enabled = false;
            txtAutorgPath.Text = "";
            // analysis(maxplot/guinier)
            ntbAnaMaxPlot.Minimum = 1;
            ntbAnaMaxPlot.Maximum = int.MaxValue;
            ntbAnaMaxPlot.DecimalPlaces = 0;
            ntbAnaMaxPlot.Increment = 1;
            ntbAnaMaxPlot.Value = 1;
            ntbGuiAnaMinPt.Minimum = 1;
            ntbGuiAnaMinPt.Maximum = int.MaxValue;
            ntbGuiAnaMinPt.DecimalPlaces = 0;
            ntbGuiAnaMinPt.Increment = 1;
            ntbGuiAnaMinPt.Value = 1;
            ntbGuiAnaViewMin.Minimum = 0;
            ntbGuiAnaViewMin.Maximum = decimal.MaxValue;
            // The Guinier view range is edited with seven decimal places and steps of 0.001,
            // because stored values such as the 0.005 default are well below 1.
            ntbGuiAnaViewMin.DecimalPlaces = 7;
            ntbGuiAnaViewMin.Increment = 0.001M;
            ntbGuiAnaViewMin.Value = 0;
            ntbGuiAnaViewMax.Minimum = 0;
            ntbGuiAnaViewMax.Maximum = decimal.MaxValue;
            ntbGuiAnaViewMax.DecimalPlaces = 7;
            ntbGuiAnaViewMax.Increment = 0.001M;
            ntbGuiAnaViewMax.Value = 0;
        }

        /// <summary>
        /// TabIndex 設定
        /// </summary>
        private void fSetTabIndex()
        {
            // TabIndex is relative to the parent container, so the counter restarts at 0 for each
            // group or panel. For example, grpMain, btnSave and btnCancel get 0, 1 and 2 on the
            // form, and grpSystem, grpAveraging and grpAnalysis get 0, 1 and 2 inside grpMain.
            int tbIndex = 0;
            this.grpMain.TabIndex = tbIndex++;
            this.btnSave.TabIndex = tbIndex++;
            this.btnCancel.TabIndex = tbIndex++;
            tbIndex = 0;
            this.grpSystem.TabIndex = tbIndex++;
            this.grpAveraging.TabIndex = tbIndex++;
            this.grpAnalysis.TabIndex = tbIndex++;
            tbIndex = 0;
            this.pnlSysLog.TabIndex = tbIndex++;
            this.ckbDelSysStart.TabIndex = tbIndex++;
            this.pnlDelSysStart.TabIndex = tbIndex++;
            this.ckbUseGnuplot.TabIndex = tbIndex++;
            this.pnlUseGnuplot.TabIndex = tbIndex++;
            this.ckbLinkageAtsas.TabIndex = tbIndex++;
            this.pnlLinkageAtsas.TabIndex = tbIndex++;
            tbIndex = 0;
            this.ckbPrevSetting.TabIndex = tbIndex++;
            this.ntbAutoCycle.TabIndex = tbIndex++;
            tbIndex = 0;
            this.txtSysLogFolder.TabIndex = tbIndex++;
            this.btnSysLogBrowse.TabIndex = tbIndex++;
            tbIndex = 0;
            this.txtGnuplotExe.TabIndex = tbIndex++;
            this.btnGnuplotPathBrowse.TabIndex = tbIndex++;
            this.txtGnuplotData.TabIndex = tbIndex++;
            this.btnGnuplotDataBrowse.TabIndex = tbIndex++;
            tbIndex = 0;
            this.txtAutorgPath.TabIndex = tbIndex++;
            this.btnAutorgPathBrowse.TabIndex = tbIndex++;
            tbIndex = 0;
            this.ntbAnaMaxPlot.TabIndex = tbIndex++;
            this.ntbGuiAnaMinPt.TabIndex = tbIndex++;
            this.ntbGuiAnaViewMin.TabIndex = tbIndex++;
            this.ntbGuiAnaViewMax.TabIndex = tbIndex++;
        }
        #endregion

        #region "fLoad()"
        private void fLoad()
        {
            /* system */
            string wPath = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath;
            // An empty stored log path is shown as the default folder, so the text box is never
            // blank after loading.
            if (wPath.Length == 0)
            {
                wPath = DEF_SYSLOG_PATH;
            }
            txtSysLogFolder.Text = wPath;
            wPath = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath;
            // gnuplot counts as enabled when a stored executable folder exists. Ticking the box
            // fires ckbUseGnuplot_CheckedChanged, which is already wired by InitializeComponent,
            // and that enables pnlUseGnuplot.
            if (wPath.Length > 0)
            {
                ckbUseGnuplot.Checked = true;
            }
            txtGnuplotPath.Text = wPath;
            // The full executable path shown to the user is rebuilt from the stored folder and
            // file name, which fSetSystemConf stores separately.
            string wFile = CLS_COMMON.chkPathEnd(wPath) + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExe;
            txtGnuplotExe.Text = wFile;
            txtGnuplotData.Text = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotDir;
            wFile = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe;
            // A non-empty stored autorg path ticks the ATSAS checkbox, which enables its panel
            // through ckbLinkageAtsas_CheckedChanged.
            if (wFile.Length > 0)
            {
                ckbLinkageAtsas.Checked = true;
            }
            txtAutorgPath.Text = wFile;
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSetting > 0)
            {
                ckbPrevSetting.Checked = true;
            }
            double wNum = 0;
            // AutoCycle is stored as seconds times 1000, and the box shows whole seconds.
            // Math.Round uses banker's rounding, so a stored 2500 shows as 2 and is saved back as
            // 2000, while 3500 shows as 4.
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle > 0)
            {
                wNum = Math.Round(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle / 1000.0);
            }
            ntbAutoCycle.Value = (decimal)wNum;
            // Days are loaded only when the removal flag is set; otherwise ntbDelSys keeps the 0
            // from fInit.
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelFlg > 0)
            {
                ckbDelSysStart.Checked = true;
                ntbDelSys.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelDays;
            }
            // Stored values of zero or less fall back to defaults: 300 plots, 10 Guinier points,
            // and a view range from 0 to 0.005.
            int wMaxPlot = 300;
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot > 0)
            {
                wMaxPlot = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot;
            }
            ntbAnaMaxPlot.Value = (decimal)wMaxPlot;
            int wMinPt = 10;
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt > 0)
            {
                wMinPt = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt;
            }
            ntbGuiAnaMinPt.Value = (decimal)wMinPt;
            double wDblVal1 = 0;
            double wDblVal2 = 0.005;
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMin > 0)
            {
                wDblVal1 = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMin;
            }
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMax > 0)
            {
                wDblVal2 = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMax;
            }
            // Both view values are at least 0 here, which satisfies the Minimum of 0 set in fInit.
            // Converting a double to decimal would throw only for a value beyond decimal's range.
            ntbGuiAnaViewMin.Value = (decimal)wDblVal1;
            ntbGuiAnaViewMax.Value = (decimal)wDblVal2;
            // The "Open" line is logged only after every control has been filled, so a load
            // exception leaves no open entry.
            CLS_LOG.WriteOneLine("<<ConfigSetting Open.>>", true);
        }
        #endregion

        #region "fSetSystemConf()"
        private void fSetSystemConf()
        {
            string wPath = "";
            /* system */
            wPath = txtSysLogFolder.Text.Trim();
            // A blank folder is replaced by the default and then passed through chkPathEnd, so an
            // empty SysLogPath is never written.
            if (wPath.Length == 0)
            {
                wPath = DEF_SYSLOG_PATH;
            }
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath = CLS_COMMON.chkPathEnd(wPath);
            int wPrev = 0;
            if (ckbPrevSetting.Checked)
            {
                wPrev = 1;
            }
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSetting = wPrev;
            int wCycle = (int)ntbAutoCycle.Value;
            // Seconds are converted to the stored unit by multiplying by 1000: an entry of 5 is
            // stored as 5000.
            wCycle *= 1000;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle = wCycle;
            int wFlg = 0;
            int wDays = 0;
            // When removal is unticked, both the flag and the day count are stored as 0, whatever
            // the hidden box holds.
            if (ckbDelSysStart.Checked)
            {
                wFlg = 1;
                wDays = (int)ntbDelSys.Value;
            }
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelDays = wDays;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelFlg = wFlg;
            string wGnuplotPath = "";
            string wGnuplotFile = "";
            string wGnuplotData = "";
            // With gnuplot unticked, all three gnuplot fields are stored as empty strings, which
            // fLoad reads as "gnuplot off". When ticked, the typed full path is split into a file
            // name and a folder.
            if (ckbUseGnuplot.Checked)
            {
                wGnuplotData = txtGnuplotData.Text.Trim();
                wGnuplotData = CLS_COMMON.chkPathEnd(wGnuplotData);
                wPath = txtGnuplotExe.Text.Trim();
                wGnuplotFile = CLS_COMMON.getFileName(wPath);
                wGnuplotPath = CLS_COMMON.chkPathEnd(CLS_COMMON.getDirectoryName(wPath));
            }
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExe = wGnuplotFile;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath = wGnuplotPath;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotDir = wGnuplotData;
            string wAutorgFile = "";
            // An unticked ATSAS link stores an empty path, which fLoad reads as "not linked".
            if (ckbLinkageAtsas.Checked)
            {
                wAutorgFile = txtAutorgPath.Text.Trim();
            }
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe = wAutorgFile;
            int wInt = (int)ntbAnaMaxPlot.Value;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot = wInt;
            wInt = (int)ntbGuiAnaMinPt.Value;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt = wInt;
            // The decimal values from the view boxes are narrowed to double for storage;
            // fChkEntryData has already ensured that max is greater than min.
            double wDbl1 = (double)ntbGuiAnaViewMin.Value;
            double wDbl2 = (double)ntbGuiAnaViewMax.Value;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMin = wDbl1;
            CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMax = wDbl2;
        }
        #endregion

        #region "fChkEntryData()"
        /// <summary>
        /// 入力値チェック
        /// </summary>
        ///<param name="retErr"></param>
        ///<returns></returns>
        private bool fChkEntryData(ref string retErr)
        {
            // Every failed rule appends one "\r\n"-terminated line to retErr and the checks
            // continue, so the user sees all problems at once. The result is true only when no
            // rule failed.
            retErr = "";
            bool wRet = true;
            string wStr = "";
            int wInt = (int)ntbAutoCycle.Value;
            // An interval of 0 seconds is rejected here, although fInit allows 0 as the box's
            // minimum.
            if (wInt == 0)
            {
                retErr = retErr + "- Please enter a numbers greater than zero.[AutorunInterval]\r\n";
                wRet = false;
            }
            if (ckbUseGnuplot.Checked)
            {
                wStr = txtGnuplotExe.Text.Trim();
                if (wStr.Length == 0)
                {
                    retErr = retErr + "- Please enter the gnuplot exe.[GnuplotPath]\r\n";
                    wRet = false;
                }
                // txtGnuplotPath is read-only and is filled only by the browse button or by
                // txtGnuplotExe_Leave when the typed file exists, so this check fails until one of
                // those has run.
                wStr = txtGnuplotPath.Text.Trim();
                if (wStr.Length == 0)
                {
                    retErr = retErr + "- Please enter the gnuplot path.[GnuplotExe]\r\n";
                    wRet = false;
                }
                wStr = txtGnuplotData.Text.Trim();
                if (wStr.Length == 0)
                {
                    retErr = retErr + "- Please specify the folder you want to use in the gnuplot.[GnuplotData]\r\n";
                    wRet = false;
                }
            }
            if (ckbLinkageAtsas.Checked)
            {
                wStr = txtAutorgPath.Text.Trim();
                if (wStr.Length == 0)
                {
                    retErr = retErr + "- Please enter the \"autorg.exe\".[autorgPath]\r\n";
                    wRet = false;
                }
            }
            double wMin = (double)ntbGuiAnaViewMin.Value;
            double wMax = (double)ntbGuiAnaViewMax.Value;
            // Equal bounds are rejected as well, so the defaults of 0 and 0.005 pass, but 0.005 to
            // 0.005 does not.
            if (wMax <= wMin)
            {
                retErr = retErr + "- Please enter the guinier graph range.\r\n";
                wRet = false;
            }
            return wRet;
        }
        #endregion

        #region "fSetSystemConfLog()"
        private void fSetSystemConfLog(ref List<string> retArrLog)
        {
            // The list is cleared first, so the caller receives only this save's lines. Values are
            // read back from SYSTEM_INFO, not from the controls, so the log shows exactly what
            // fSetSystemConf stored.
            retArrLog.Clear();
            string wStr = "";
            retArrLog.Add("Save SystemConfig parameters.");
            retArrLog.Add(" - SystemPath: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath);
            wStr = "None.";
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelFlg > 0)
            {
                int wDay = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelDays;
                wStr = wDay.ToString();
            }
            retArrLog.Add(" - RemoveLog: " + wStr);
            wStr = "None.";
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSetting > 0)
            {
                wStr = "Save.";
            }
            retArrLog.Add(" - LastTime Setting: " + wStr);
            // The interval is logged in its stored form, for example 5000 for a 5-second entry.
            retArrLog.Add(" - AutorunInterval: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle.ToString());
            // The gnuplot and autorg lines are written only when their stored values are
            // non-empty, which is how a disabled feature appears in the log.
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath.Length > 0)
            {
                retArrLog.Add(" - GnuplotPath: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath);
                retArrLog.Add(" - GnuplotData: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotDir);
            }
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe.Length > 0)
            {
                retArrLog.Add(" - AutorgPath: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe);
            }
            retArrLog.Add(" - AnalysisMaxPlot: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString());
            retArrLog.Add(" - GuinierAnalysisMinPoints: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt.ToString());
        }
        #endregion

        #region "fSelectFile(文字列,文字列,文字列)"
        /// <summary>
        /// ファイル選択（単数選択用）
        /// </summary>
        /// <param name="filter">フィルター文字列</param>
        /// <param name="sDefFolder">初期設定上書きフォルダ（省略可能パラメータ）</param>
        /// <returns>選択ファイル名</returns>
        private string fSelectFile(string filter, string sDefFolder = "")
        {
            // Returns an empty string when the dialog is cancelled; callers treat an empty result
            // as "keep the current value".
            string strRet = "";
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = filter;

            // The starting folder is set even when sDefFolder is empty, in which case the dialog
            // chooses its own start location.
            ofd.InitialDirectory = sDefFolder;

            // Title
            ofd.Title = "Select the data file.";

            // Select file
            ofd.CheckFileExists = true;
            // Select forder
            ofd.CheckPathExists = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // selection file name get
                strRet = ofd.FileName;
            }
            // The dialog is disposed on each call. There is no try block here, so an exception
            // from ShowDialog skips the Dispose call.
            ofd.Dispose();
            ofd = null;
            return strRet;
        }

        /// <summary>
        /// ファイル選択
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="path"></param>
        /// <param name="retFiles"></param>
        /// <returns></returns>
        private bool fSelectFile(string filter, string path, bool multi, ref string[] retFiles)
        {
            // Unlike the single-file overload, this one returns true only on OK and fills retFiles
            // with every selected name. On cancel, retFiles is left untouched, and any exception
            // is shown as a message and gives false.
            OpenFileDialog ofd = new OpenFileDialog();
            bool wRet = false;
            try
            {
                // File filter
                ofd.Filter = filter;

                // Title
                ofd.Title = "select the file.";

                // Multiselect
                ofd.Multiselect = multi;

                // An empty path leaves InitialDirectory unset, so the dialog's own default is
                // used.
                if (path.Length > 0)
                {
                    ofd.InitialDirectory = path;
                }

                // Select file
                ofd.CheckFileExists = true;
                // Select forder
                ofd.CheckPathExists = true;
                // show dialog
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    wRet = true;
                    // get  file name
                    retFiles = ofd.FileNames;
                }
            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message);
            }
            finally
            {
                // The finally block disposes the dialog on every path, including after an
                // exception.
                if (ofd != null)
                {
                    ofd.Dispose();
                    ofd = null;
                }
            }
            return wRet;
        }
        #endregion

        #region "fSelectFolder(string)"
        /// <param name="sDefault"></param>
        /// <returns></returns>
        private string fSelectFolder(string sDefault = "")
        {
            // Returns an empty string when cancelled; sDefault only preselects a folder in the
            // dialog.
            string strRet = "";
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = sDefault;

            // Title
            fbd.Description = "Select the data folder.";

            // [新しいフォルダを作成する] ボタンを表示するかどうかを指定
            fbd.ShowNewFolderButton = true;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                strRet = fbd.SelectedPath;
            }
            fbd.Dispose();
            fbd = null;
            return strRet;
        }
        #endregion

        #region "イベント処理(文字列)"
        /// <summary>
        /// Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_Enter(object sender, EventArgs e)
        {
            // Every text and numeric box shares this handler, which highlights the box that has
            // focus; control_Leave or ntb_Leave restores the window colour.
            Control wCtr = (Control)sender;
            wCtr.BackColor = Color.LemonChiffon;
            wCtr.Select();
        }

        /// <summary>
        /// Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_Leave(object sender, EventArgs e)
        {
            Control wCtr = (Control)sender;
            wCtr.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntb_Leave(object sender, EventArgs e)
        {
            NumericUpDown wcNtb = (NumericUpDown)sender;
            // A NumericUpDown can be left with blank text while Value keeps the last valid number.
            // Rewriting Text from Value makes the display match what fSetSystemConf will read.
            if (wcNtb.Text.Trim().Length == 0)
            {
                wcNtb.Text = wcNtb.Value.ToString();
            }
            // The colour is restored after the text is repaired, so the box keeps the same leave
            // behaviour as the others.
            this.control_Leave(sender, e);
        }
        #endregion

        #region "btnSave_Click(object,イベント引数)"
        /// <summary>
        /// btnSave_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The order is: validate, confirm, copy the controls into SYSTEM_INFO, persist, then
            // log. A validation failure or a "No" answer returns before anything is written or
            // logged.
            string wErr = "";
            bool save = false;
            // List
            List<string> wArrLog = new List<string>();

            //check
            if (fChkEntryData(ref wErr) == false)
            {
                CLS_COMMON.showMsg(wErr);
                return;
            }
            // 保存確認
            if (CLS_COMMON.showMsg("Do you want to save?", 3) == DialogResult.No)
            {
                return;
            }
            // 設定値の取得
            fSetSystemConf();
            // logフォルダ
            string wLogPath = CLS_COMMON.chkPathEnd(Application.StartupPath);
            string wMsg = " - SaveSystemConfig...";
            CLS_LOG.WriteOneLine("-->> SaveSystemConfig Start.", true);
            save = CLS_SETUP.CLS_CONF_PRC.saveSystem(wLogPath);
            if (save == false)
            {
                // On failure the error text is read from the settings object and shown. The form
                // stays open for correction, but SYSTEM_INFO already holds the edited values.
                wErr = CLS_SETUP.CLS_CONF_PRC.getErrMsg();
                CLS_LOG.WriteOneLine(wMsg + "NG.", true);
                CLS_COMMON.showMsg(wErr);
            }
            else
            {
                // DialogResult is set to OK only after a successful save, so the caller can tell a
                // save apart from a cancel or a plain close.
                this.DialogResult = DialogResult.OK;
                CLS_LOG.WriteOneLine(wMsg + "OK.", true);
                // 設定値をログに残す
                wArrLog.Clear();
                fSetSystemConfLog(ref wArrLog);
                CLS_LOG.Write(wArrLog.ToArray(), true);
            }
            // The End line is written before Close, because Close runs fmConf_FormClosing, which
            // sets CLS_LOG to null.
            CLS_LOG.WriteOneLine("<<-- SaveSystemConfig End.", true);

            if (save)
            {
                Close();
            }
        }
        #endregion

        #region "btnSysLogBrowse_Click(object,イベント引数)"
        /// <summary>
        /// btnSysLogBrowse_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnSysLogBrowse_Click(object sender, EventArgs e)
        {
            // default
            string wFolder = "";
            // default folder
            wFolder = txtSysLogFolder.Text.Trim();
            // An empty folder box starts the folder dialog at the default log folder.
            if (wFolder.Length == 0)
            {
                wFolder = DEF_SYSLOG_PATH;
            }
            // ファイルを選択させます
            string wRetFolder = fSelectFolder(wFolder);
            if (wRetFolder.Length > 0)
            {
                txtSysLogFolder.Text = wRetFolder;
            }
        }
        #endregion

        #region "btnGnuplotPathBrowse_Click(object,イベント引数)"
        /// <summary>
        /// btnGnuplotPathBrowse_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnGnuplotPathBrowse_Click(object sender, EventArgs e)
        {
            // default
            string wFolder = "";
            // default folder
            wFolder = txtGnuplotExe.Text.Trim();
            // The starting location passed to the dialog is the whole text of the exe box.
            string wFilter = "exe file(*.exe)|*.exe";
            // ファイルを選択させます
            string wRetFile = fSelectFile(wFilter, wFolder);
            if (wRetFile.Length > 0)
            {
                // The chosen file fills two boxes: txtGnuplotExe gets the full file path, and the
                // read-only txtGnuplotPath gets its folder. fChkEntryData needs both.
                string wGnuplotPath = wRetFile;
                string wExe = CLS_COMMON.getDirectoryName(wRetFile);
                txtGnuplotPath.Text = wExe;
                txtGnuplotExe.Text = wGnuplotPath;
            }
        }
        #endregion

        #region "btnGnuplotDataBrowse_Click(object,イベント引数)"
        /// <summary>
        /// btnGnuplotDataBrowse_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnGnuplotDataBrowse_Click(object sender, EventArgs e)
        {
            // default
            string wFolder = "";
            // default folder
            wFolder = txtGnuplotData.Text.Trim();
            // ファイルを選択させます
            string wRetFile = fSelectFolder(wFolder);
            // A cancelled dialog returns an empty string and leaves the current data folder
            // unchanged.
            if (wRetFile.Length > 0)
            {
                txtGnuplotData.Text = wRetFile;
            }
        }
        #endregion

        #region "btnAutorgPathBrowse_Click(object,イベント引数)"
        /// <summary>
        /// btnAutorgPathBrowse_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnAutorgPathBrowse_Click(object sender, EventArgs e)
        {
            // default
            string wFolder = txtAutorgPath.Text.Trim();
            // When a path is already entered, the dialog starts in that file's folder; otherwise
            // it gets an empty folder.
            if (wFolder.Length > 0)
            {
                wFolder = CLS_COMMON.getDirectoryName(wFolder);
            }
            string wFilter = "exe file(*.exe)|*.exe";
            // ファイルを選択させます
            string wRetFile = fSelectFile(wFilter, wFolder);
            if (wRetFile.Length > 0)
            {
                txtAutorgPath.Text = wRetFile;
            }
        }
        #endregion

        #region "btnCancel_Click(object,イベント引数)"
        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // DialogResult Cancel tells the caller nothing was saved; the closing handler still
            // logs the close.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region "ckbDelSysStart_CheckedChanged(object,イベント引数)"
        /// <summary>
        /// 前回発行分ログ削除チェックボックスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbDelSysStart_CheckedChanged(object sender, EventArgs e)
        {
            // The log-removal panel is enabled only while its checkbox is ticked; when unticked,
            // fSetSystemConf stores a flag and day count of 0.
            pnlDelSysStart.Enabled = ckbDelSysStart.Checked;
        }
        #endregion

        #region "ckbUseGnuplot_CheckedChanged(object,イベント引数)"
        /// <summary>
        /// Gnuplotを使って解析処理する
        /// イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbUseGnuplot_CheckedChanged(object sender, EventArgs e)
        {
            // The gnuplot panel follows the checkbox. When it is unticked, fChkEntryData skips the
            // gnuplot checks and fSetSystemConf stores empty gnuplot values.
            pnlUseGnuplot.Enabled = ckbUseGnuplot.Checked;
        }
        #endregion

        #region "ckbLinkageAtsas_CheckedChanged(object,イベント引数)"
        /// <summary>
        /// autorg.exe 使用チェックボックスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbLinkageAtsas_CheckedChanged(object sender, EventArgs e)
        {
            // The autorg panel follows the checkbox, so its path is edited, checked and saved only
            // while the box is ticked.
            pnlLinkageAtsas.Enabled = ckbLinkageAtsas.Checked;
        }
        #endregion

        #region "txtGnuplotExe_Leave(object,イベント引数)"
        /// <summary>
        /// txtGnuplotExe_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>		
        private void txtGnuplotExe_Leave(object sender, EventArgs e)
        {
            // The leave colour is restored first, because the early return below would otherwise
            // skip it.
            this.control_Leave(sender, e);
            string wFile = this.txtGnuplotExe.Text.Trim();
            // The read-only folder box is updated only when chkFileExists accepts the typed path;
            // otherwise it keeps its previous value.
            if (CLS_COMMON.chkFileExists(wFile) == false)
            {
                return;
            }
            string wFolder = CLS_COMMON.getDirectoryName(wFile);
            this.txtGnuplotPath.Text = wFolder;
            GC.Collect();
        }
        #endregion

        /// <summary>
        /// Disposing the components container also disposes the tooltip it owns, before the base
        /// form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the control tree and wires the handlers. Numeric boxes use control_Enter and
        /// ntb_Leave; text boxes use control_Enter and control_Leave, except txtGnuplotExe, which
        /// uses txtGnuplotExe_Leave. The read-only txtGnuplotPath has no handlers. The TabIndex
        /// values set here are overwritten by fSetTabIndex, and the NumericUpDown ranges keep their
        /// defaults until fInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmConf));
            this.grpMain = new System.Windows.Forms.GroupBox();
            this.grpAnalysis = new System.Windows.Forms.GroupBox();
            this.ntbGuiAnaViewMax = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.ntbGuiAnaViewMin = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.ntbAnaMaxPlot = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.ntbGuiAnaMinPt = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.grpAveraging = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ntbAutoCycle = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ckbPrevSetting = new System.Windows.Forms.CheckBox();
            this.grpSystem = new System.Windows.Forms.GroupBox();
            this.pnlLinkageAtsas = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.btnAutorgPathBrowse = new System.Windows.Forms.Button();
            this.txtAutorgPath = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ckbLinkageAtsas = new System.Windows.Forms.CheckBox();
            this.pnlUseGnuplot = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtGnuplotPath = new System.Windows.Forms.TextBox();
            this.btnGnuplotDataBrowse = new System.Windows.Forms.Button();
            this.txtGnuplotData = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnGnuplotPathBrowse = new System.Windows.Forms.Button();
            this.txtGnuplotExe = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ckbUseGnuplot = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlDelSysStart = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.ntbDelSys = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.ckbDelSysStart = new System.Windows.Forms.CheckBox();
            this.lblSysLog = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlSysLog = new System.Windows.Forms.Panel();
            this.btnSysLogBrowse = new System.Windows.Forms.Button();
            this.txtSysLogFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.grpMain.SuspendLayout();
            this.grpAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaViewMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaViewMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAnaMaxPlot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaMinPt)).BeginInit();
            this.grpAveraging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAutoCycle)).BeginInit();
            this.grpSystem.SuspendLayout();
            this.pnlLinkageAtsas.SuspendLayout();
            this.pnlUseGnuplot.SuspendLayout();
            this.pnlDelSysStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDelSys)).BeginInit();
            this.pnlSysLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMain
            // 
            this.grpMain.Controls.Add(this.grpAnalysis);
            this.grpMain.Controls.Add(this.grpAveraging);
            this.grpMain.Controls.Add(this.grpSystem);
            this.grpMain.Location = new System.Drawing.Point(6, 2);
            this.grpMain.Name = "grpMain";
            this.grpMain.Size = new System.Drawing.Size(1076, 473);
            this.grpMain.TabIndex = 1;
            this.grpMain.TabStop = false;
            // 
            // grpAnalysis
            // 
            this.grpAnalysis.Controls.Add(this.ntbGuiAnaViewMax);
            this.grpAnalysis.Controls.Add(this.label22);
            this.grpAnalysis.Controls.Add(this.label21);
            this.grpAnalysis.Controls.Add(this.ntbGuiAnaViewMin);
            this.grpAnalysis.Controls.Add(this.label20);
            this.grpAnalysis.Controls.Add(this.label15);
            this.grpAnalysis.Controls.Add(this.ntbAnaMaxPlot);
            this.grpAnalysis.Controls.Add(this.label17);
            this.grpAnalysis.Controls.Add(this.label18);
            this.grpAnalysis.Controls.Add(this.ntbGuiAnaMinPt);
            this.grpAnalysis.Controls.Add(this.label19);
            this.grpAnalysis.Location = new System.Drawing.Point(540, 98);
            this.grpAnalysis.Name = "grpAnalysis";
            this.grpAnalysis.Size = new System.Drawing.Size(528, 100);
            this.grpAnalysis.TabIndex = 3;
            this.grpAnalysis.TabStop = false;
            this.grpAnalysis.Text = "Analysis";
            // 
            // ntbGuiAnaViewMax
            // 
            this.ntbGuiAnaViewMax.Location = new System.Drawing.Point(407, 71);
            this.ntbGuiAnaViewMax.Name = "ntbGuiAnaViewMax";
            this.ntbGuiAnaViewMax.Size = new System.Drawing.Size(85, 19);
            this.ntbGuiAnaViewMax.TabIndex = 16;
            this.ntbGuiAnaViewMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbGuiAnaViewMax.Enter += new System.EventHandler(this.control_Enter);
            this.ntbGuiAnaViewMax.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(389, 74);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(11, 12);
            this.label22.TabIndex = 15;
            this.label22.Text = "-";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(258, 74);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(34, 12);
            this.label21.TabIndex = 14;
            this.label21.Text = "Q^2 =";
            // 
            // ntbGuiAnaViewMin
            // 
            this.ntbGuiAnaViewMin.Location = new System.Drawing.Point(297, 71);
            this.ntbGuiAnaViewMin.Name = "ntbGuiAnaViewMin";
            this.ntbGuiAnaViewMin.Size = new System.Drawing.Size(85, 19);
            this.ntbGuiAnaViewMin.TabIndex = 13;
            this.ntbGuiAnaViewMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbGuiAnaViewMin.Enter += new System.EventHandler(this.control_Enter);
            this.ntbGuiAnaViewMin.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(11, 74);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(211, 12);
            this.label20.TabIndex = 12;
            this.label20.Text = "- The default range of the guinier graph.";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(390, 17);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(30, 12);
            this.label15.TabIndex = 11;
            this.label15.Text = "plots";
            // 
            // ntbAnaMaxPlot
            // 
            this.ntbAnaMaxPlot.Location = new System.Drawing.Point(336, 14);
            this.ntbAnaMaxPlot.Name = "ntbAnaMaxPlot";
            this.ntbAnaMaxPlot.Size = new System.Drawing.Size(50, 19);
            this.ntbAnaMaxPlot.TabIndex = 10;
            this.ntbAnaMaxPlot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbAnaMaxPlot.Enter += new System.EventHandler(this.control_Enter);
            this.ntbAnaMaxPlot.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(11, 17);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(305, 12);
            this.label17.TabIndex = 9;
            this.label17.Text = "- The maximum number that can be displayed at one time.";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(390, 45);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(36, 12);
            this.label18.TabIndex = 8;
            this.label18.Text = "points";
            // 
            // ntbGuiAnaMinPt
            // 
            this.ntbGuiAnaMinPt.Location = new System.Drawing.Point(336, 42);
            this.ntbGuiAnaMinPt.Name = "ntbGuiAnaMinPt";
            this.ntbGuiAnaMinPt.Size = new System.Drawing.Size(50, 19);
            this.ntbGuiAnaMinPt.TabIndex = 7;
            this.ntbGuiAnaMinPt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbGuiAnaMinPt.Enter += new System.EventHandler(this.control_Enter);
            this.ntbGuiAnaMinPt.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(11, 45);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(201, 12);
            this.label19.TabIndex = 6;
            this.label19.Text = "- Minimum points by guinier analysis. ";
            // 
            // grpAveraging
            // 
            this.grpAveraging.Controls.Add(this.label5);
            this.grpAveraging.Controls.Add(this.ntbAutoCycle);
            this.grpAveraging.Controls.Add(this.label4);
            this.grpAveraging.Controls.Add(this.label3);
            this.grpAveraging.Controls.Add(this.ckbPrevSetting);
            this.grpAveraging.Location = new System.Drawing.Point(540, 20);
            this.grpAveraging.Name = "grpAveraging";
            this.grpAveraging.Size = new System.Drawing.Size(528, 72);
            this.grpAveraging.TabIndex = 2;
            this.grpAveraging.TabStop = false;
            this.grpAveraging.Text = "Averaging";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(289, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "seconds interval";
            // 
            // ntbAutoCycle
            // 
            this.ntbAutoCycle.Location = new System.Drawing.Point(235, 41);
            this.ntbAutoCycle.Name = "ntbAutoCycle";
            this.ntbAutoCycle.Size = new System.Drawing.Size(50, 19);
            this.ntbAutoCycle.TabIndex = 4;
            this.ntbAutoCycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbAutoCycle.Enter += new System.EventHandler(this.control_Enter);
            this.ntbAutoCycle.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(217, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "- Processing cycle time of autorun mode.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "-";
            // 
            // ckbPrevSetting
            // 
            this.ckbPrevSetting.AutoSize = true;
            this.ckbPrevSetting.Location = new System.Drawing.Point(24, 17);
            this.ckbPrevSetting.Name = "ckbPrevSetting";
            this.ckbPrevSetting.Size = new System.Drawing.Size(203, 16);
            this.ckbPrevSetting.TabIndex = 1;
            this.ckbPrevSetting.Text = "Save the settings for the last time.";
            this.ckbPrevSetting.UseVisualStyleBackColor = true;
            // 
            // grpSystem
            // 
            this.grpSystem.Controls.Add(this.pnlLinkageAtsas);
            this.grpSystem.Controls.Add(this.label14);
            this.grpSystem.Controls.Add(this.ckbLinkageAtsas);
            this.grpSystem.Controls.Add(this.pnlUseGnuplot);
            this.grpSystem.Controls.Add(this.label9);
            this.grpSystem.Controls.Add(this.ckbUseGnuplot);
            this.grpSystem.Controls.Add(this.label8);
            this.grpSystem.Controls.Add(this.pnlDelSysStart);
            this.grpSystem.Controls.Add(this.label6);
            this.grpSystem.Controls.Add(this.ckbDelSysStart);
            this.grpSystem.Controls.Add(this.lblSysLog);
            this.grpSystem.Controls.Add(this.label2);
            this.grpSystem.Controls.Add(this.pnlSysLog);
            this.grpSystem.Controls.Add(this.label1);
            this.grpSystem.Location = new System.Drawing.Point(6, 18);
            this.grpSystem.Name = "grpSystem";
            this.grpSystem.Size = new System.Drawing.Size(528, 449);
            this.grpSystem.TabIndex = 1;
            this.grpSystem.TabStop = false;
            this.grpSystem.Text = "System";
            // 
            // pnlLinkageAtsas
            // 
            this.pnlLinkageAtsas.Controls.Add(this.label16);
            this.pnlLinkageAtsas.Controls.Add(this.btnAutorgPathBrowse);
            this.pnlLinkageAtsas.Controls.Add(this.txtAutorgPath);
            this.pnlLinkageAtsas.Location = new System.Drawing.Point(13, 297);
            this.pnlLinkageAtsas.Name = "pnlLinkageAtsas";
            this.pnlLinkageAtsas.Size = new System.Drawing.Size(496, 45);
            this.pnlLinkageAtsas.TabIndex = 61;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 4);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(248, 12);
            this.label16.TabIndex = 10;
            this.label16.Text = "Please specify the location of the \"autorg.exe\".";
            // 
            // btnAutorgPathBrowse
            // 
            this.btnAutorgPathBrowse.Image = global::ImgAggrPrj_2.Properties.Resources.ico_folder01;
            this.btnAutorgPathBrowse.Location = new System.Drawing.Point(458, 15);
            this.btnAutorgPathBrowse.Name = "btnAutorgPathBrowse";
            this.btnAutorgPathBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnAutorgPathBrowse.TabIndex = 9;
            this.btnAutorgPathBrowse.UseVisualStyleBackColor = true;
            this.btnAutorgPathBrowse.Click += new System.EventHandler(this.btnAutorgPathBrowse_Click);
            // 
            // txtAutorgPath
            // 
            this.txtAutorgPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtAutorgPath.Location = new System.Drawing.Point(12, 17);
            this.txtAutorgPath.Name = "txtAutorgPath";
            this.txtAutorgPath.Size = new System.Drawing.Size(444, 19);
            this.txtAutorgPath.TabIndex = 8;
            this.txtAutorgPath.TabStop = false;
            this.txtAutorgPath.Enter += new System.EventHandler(this.control_Enter);
            this.txtAutorgPath.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(11, 283);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(11, 12);
            this.label14.TabIndex = 60;
            this.label14.Text = "-";
            // 
            // ckbLinkageAtsas
            // 
            this.ckbLinkageAtsas.AutoSize = true;
            this.ckbLinkageAtsas.Location = new System.Drawing.Point(24, 282);
            this.ckbLinkageAtsas.Name = "ckbLinkageAtsas";
            this.ckbLinkageAtsas.Size = new System.Drawing.Size(172, 16);
            this.ckbLinkageAtsas.TabIndex = 59;
            this.ckbLinkageAtsas.Text = "Linked \"ATSAS\" to analysis.";
            this.ckbLinkageAtsas.UseVisualStyleBackColor = true;
            this.ckbLinkageAtsas.CheckedChanged += new System.EventHandler(this.ckbLinkageAtsas_CheckedChanged);
            // 
            // pnlUseGnuplot
            // 
            this.pnlUseGnuplot.Controls.Add(this.label13);
            this.pnlUseGnuplot.Controls.Add(this.label12);
            this.pnlUseGnuplot.Controls.Add(this.label11);
            this.pnlUseGnuplot.Controls.Add(this.txtGnuplotPath);
            this.pnlUseGnuplot.Controls.Add(this.btnGnuplotDataBrowse);
            this.pnlUseGnuplot.Controls.Add(this.txtGnuplotData);
            this.pnlUseGnuplot.Controls.Add(this.label10);
            this.pnlUseGnuplot.Controls.Add(this.btnGnuplotPathBrowse);
            this.pnlUseGnuplot.Controls.Add(this.txtGnuplotExe);
            this.pnlUseGnuplot.Location = new System.Drawing.Point(12, 180);
            this.pnlUseGnuplot.Name = "pnlUseGnuplot";
            this.pnlUseGnuplot.Size = new System.Drawing.Size(497, 96);
            this.pnlUseGnuplot.TabIndex = 58;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 69);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(54, 12);
            this.label13.TabIndex = 9;
            this.label13.Text = "DataPath:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 12);
            this.label12.TabIndex = 8;
            this.label12.Text = "ExePath:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(18, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 12);
            this.label11.TabIndex = 7;
            this.label11.Text = "ExeName:";
            // 
            // txtGnuplotPath
            // 
            this.txtGnuplotPath.Location = new System.Drawing.Point(73, 42);
            this.txtGnuplotPath.Name = "txtGnuplotPath";
            this.txtGnuplotPath.ReadOnly = true;
            this.txtGnuplotPath.Size = new System.Drawing.Size(383, 19);
            this.txtGnuplotPath.TabIndex = 6;
            this.txtGnuplotPath.TabStop = false;
            // 
            // btnGnuplotDataBrowse
            // 
            this.btnGnuplotDataBrowse.Image = global::ImgAggrPrj_2.Properties.Resources.ico_folder01;
            this.btnGnuplotDataBrowse.Location = new System.Drawing.Point(458, 64);
            this.btnGnuplotDataBrowse.Name = "btnGnuplotDataBrowse";
            this.btnGnuplotDataBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnGnuplotDataBrowse.TabIndex = 5;
            this.btnGnuplotDataBrowse.UseVisualStyleBackColor = true;
            this.btnGnuplotDataBrowse.Click += new System.EventHandler(this.btnGnuplotDataBrowse_Click);
            // 
            // txtGnuplotData
            // 
            this.txtGnuplotData.BackColor = System.Drawing.SystemColors.Window;
            this.txtGnuplotData.Location = new System.Drawing.Point(73, 66);
            this.txtGnuplotData.Name = "txtGnuplotData";
            this.txtGnuplotData.Size = new System.Drawing.Size(383, 19);
            this.txtGnuplotData.TabIndex = 4;
            this.txtGnuplotData.TabStop = false;
            this.txtGnuplotData.Enter += new System.EventHandler(this.control_Enter);
            this.txtGnuplotData.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(302, 12);
            this.label10.TabIndex = 3;
            this.label10.Text = "This system is using the gnuplot at the following location.";
            // 
            // btnGnuplotPathBrowse
            // 
            this.btnGnuplotPathBrowse.Image = global::ImgAggrPrj_2.Properties.Resources.ico_folder01;
            this.btnGnuplotPathBrowse.Location = new System.Drawing.Point(458, 15);
            this.btnGnuplotPathBrowse.Name = "btnGnuplotPathBrowse";
            this.btnGnuplotPathBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnGnuplotPathBrowse.TabIndex = 2;
            this.btnGnuplotPathBrowse.UseVisualStyleBackColor = true;
            this.btnGnuplotPathBrowse.Click += new System.EventHandler(this.btnGnuplotPathBrowse_Click);
            // 
            // txtGnuplotExe
            // 
            this.txtGnuplotExe.BackColor = System.Drawing.SystemColors.Window;
            this.txtGnuplotExe.Location = new System.Drawing.Point(73, 17);
            this.txtGnuplotExe.Name = "txtGnuplotExe";
            this.txtGnuplotExe.Size = new System.Drawing.Size(383, 19);
            this.txtGnuplotExe.TabIndex = 1;
            this.txtGnuplotExe.TabStop = false;
            this.txtGnuplotExe.Enter += new System.EventHandler(this.control_Enter);
            this.txtGnuplotExe.Leave += new System.EventHandler(this.txtGnuplotExe_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 165);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 12);
            this.label9.TabIndex = 57;
            this.label9.Text = "-";
            // 
            // ckbUseGnuplot
            // 
            this.ckbUseGnuplot.AutoSize = true;
            this.ckbUseGnuplot.Location = new System.Drawing.Point(24, 164);
            this.ckbUseGnuplot.Name = "ckbUseGnuplot";
            this.ckbUseGnuplot.Size = new System.Drawing.Size(170, 16);
            this.ckbUseGnuplot.TabIndex = 56;
            this.ckbUseGnuplot.Text = "Use \"gnuplot\" to calibration.";
            this.ckbUseGnuplot.UseVisualStyleBackColor = true;
            this.ckbUseGnuplot.CheckedChanged += new System.EventHandler(this.ckbUseGnuplot_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(21, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(134, 12);
            this.label8.TabIndex = 55;
            this.label8.Text = "* Effect after the restart.";
            // 
            // pnlDelSysStart
            // 
            this.pnlDelSysStart.Controls.Add(this.label7);
            this.pnlDelSysStart.Controls.Add(this.ntbDelSys);
            this.pnlDelSysStart.Location = new System.Drawing.Point(36, 128);
            this.pnlDelSysStart.Name = "pnlDelSysStart";
            this.pnlDelSysStart.Size = new System.Drawing.Size(468, 30);
            this.pnlDelSysStart.TabIndex = 54;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(60, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "days before.";
            // 
            // ntbDelSys
            // 
            this.ntbDelSys.Location = new System.Drawing.Point(4, 4);
            this.ntbDelSys.Name = "ntbDelSys";
            this.ntbDelSys.Size = new System.Drawing.Size(50, 19);
            this.ntbDelSys.TabIndex = 0;
            this.ntbDelSys.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbDelSys.Enter += new System.EventHandler(this.control_Enter);
            this.ntbDelSys.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 53;
            this.label6.Text = "-";
            // 
            // ckbDelSysStart
            // 
            this.ckbDelSysStart.AutoSize = true;
            this.ckbDelSysStart.Location = new System.Drawing.Point(24, 111);
            this.ckbDelSysStart.Name = "ckbDelSysStart";
            this.ckbDelSysStart.Size = new System.Drawing.Size(216, 16);
            this.ckbDelSysStart.TabIndex = 52;
            this.ckbDelSysStart.Text = "Remove the previous files on startup.";
            this.ckbDelSysStart.UseVisualStyleBackColor = true;
            this.ckbDelSysStart.CheckedChanged += new System.EventHandler(this.ckbDelSysStart_CheckedChanged);
            // 
            // lblSysLog
            // 
            this.lblSysLog.AutoSize = true;
            this.lblSysLog.Location = new System.Drawing.Point(30, 77);
            this.lblSysLog.Name = "lblSysLog";
            this.lblSysLog.Size = new System.Drawing.Size(31, 12);
            this.lblSysLog.TabIndex = 51;
            this.lblSysLog.Text = "[xxx]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(177, 12);
            this.label2.TabIndex = 50;
            this.label2.Text = "* It looks like this: If it is not set.";
            // 
            // pnlSysLog
            // 
            this.pnlSysLog.Controls.Add(this.btnSysLogBrowse);
            this.pnlSysLog.Controls.Add(this.txtSysLogFolder);
            this.pnlSysLog.Location = new System.Drawing.Point(12, 30);
            this.pnlSysLog.Name = "pnlSysLog";
            this.pnlSysLog.Size = new System.Drawing.Size(497, 29);
            this.pnlSysLog.TabIndex = 1;
            // 
            // btnSysLogBrowse
            // 
            this.btnSysLogBrowse.Image = global::ImgAggrPrj_2.Properties.Resources.ico_folder01;
            this.btnSysLogBrowse.Location = new System.Drawing.Point(458, 3);
            this.btnSysLogBrowse.Name = "btnSysLogBrowse";
            this.btnSysLogBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnSysLogBrowse.TabIndex = 2;
            this.btnSysLogBrowse.UseVisualStyleBackColor = true;
            this.btnSysLogBrowse.Click += new System.EventHandler(this.btnSysLogBrowse_Click);
            // 
            // txtSysLogFolder
            // 
            this.txtSysLogFolder.BackColor = System.Drawing.SystemColors.Window;
            this.txtSysLogFolder.Location = new System.Drawing.Point(7, 5);
            this.txtSysLogFolder.Name = "txtSysLogFolder";
            this.txtSysLogFolder.Size = new System.Drawing.Size(449, 19);
            this.txtSysLogFolder.TabIndex = 1;
            this.txtSysLogFolder.TabStop = false;
            this.txtSysLogFolder.Enter += new System.EventHandler(this.control_Enter);
            this.txtSysLogFolder.Leave += new System.EventHandler(this.control_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "- Save the system log in the following location.";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(926, 481);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(1007, 481);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // fmConf
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1087, 511);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "fmConf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fmConf_FormClosing);
            this.grpMain.ResumeLayout(false);
            this.grpAnalysis.ResumeLayout(false);
            this.grpAnalysis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaViewMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaViewMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAnaMaxPlot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbGuiAnaMinPt)).EndInit();
            this.grpAveraging.ResumeLayout(false);
            this.grpAveraging.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAutoCycle)).EndInit();
            this.grpSystem.ResumeLayout(false);
            this.grpSystem.PerformLayout();
            this.pnlLinkageAtsas.ResumeLayout(false);
            this.pnlLinkageAtsas.PerformLayout();
            this.pnlUseGnuplot.ResumeLayout(false);
            this.pnlUseGnuplot.PerformLayout();
            this.pnlDelSysStart.ResumeLayout(false);
            this.pnlDelSysStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDelSys)).EndInit();
            this.pnlSysLog.ResumeLayout(false);
            this.pnlSysLog.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
