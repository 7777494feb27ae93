/*
 * Builds the main form at program start and prepares the process it runs in. The constructor
 * creates the picture and plot controls, fixes the working and temp folders, points the Python
 * runtime at a library, and puts an emb-python folder first on PATH. It then chooses linkage or
 * standalone start-up. Linkage start goes through InitAuto, which reads the setting files with
 * InitSetting and hands the arguments to clsAuto; it reaches InitEvent only when every linkage
 * step succeeds. Standalone start goes through Init, which lays out the controls, initializes each
 * tab and always ends with InitEvent. The fields below hold the state shared by later handlers.
 */
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SAngler.Properties;
using clsCommonUtil = clsImgAggrPrj.clsCommonUtil;

namespace SAngler
{
/// --------------------------------------------------------------
/// <summary>
///     画面イベント処理クラス</summary>
/// <remarks>
///     Python.Runtimeの利用</remarks>
/// --------------------------------------------------------------
  public partial class fmMain : clsInvisibleForm
  {
    /// <summary>
    /// Extensions used to recognize HDF input; the entries include the leading dot.
    /// </summary>
    private readonly string[] HDF_FILE_EXT = { ".h5" };       // HDFファイルの拡張子
//****************************************************************
#region " << Constant definition >>
    private bool AUTORUN_SHOW = true;               // 自動実行中に表示不可能処理を行うか否か
    private string m_sProcessName = STR_EMPTY;      // 補正処理実行中の処理名
    private List<stFacilityInfo> ARR_FACILITY = new List<stFacilityInfo>();
    /// <summary>
    /// Starts as NaN, meaning no value is stored yet; NaN compares unequal to every number, itself
    /// included, so any equality test against it fails until a real value is assigned.
    /// </summary>
    private double m_dCheckValueBefore = double.NaN;
    private Color BTN_ACTIVE = Color.Tomato;        // アクティブ時のボタン背景色
    private Color BTN_PASSIVE = Color.Transparent;  // パッシブ時のボタン背景色
    private Color BTN_ACTIVE_STR = Color.White;     // アクティブ時のボタン文字色
    private Color BTN_PASSIVE_STR = Color.Black;    // パッシブ時のボタン文字色

    // A bundle of various classes
    private clsAnalysisPlot CLS_ANAPLT = new clsAnalysisPlot();         // Plot display file
    private clsProcessUnitFunc _ProcessUnit = new clsProcessUnitFunc(); // 実行/中止関数

    private List<stRangePoint> ARR_MASK_RANGE = new List<stRangePoint>();
    private string MSK_SAVE_FILE = STR_EMPTY;
    private List<clsImgAggrPrj.clsEigerHdfParameter> _HdfParameter = new List<clsImgAggrPrj.clsEigerHdfParameter>();
    private string _CurrentPath = STR_EMPTY;
    private string _HdfTempImageFile = STR_EMPTY;
    private string _MskCalImageFile = STR_EMPTY;
    private string _MskCalMaskFile = STR_EMPTY;
    private string BEFORE_INPUT_PATH = STR_EMPTY;
    private List<clsImgAggrPrj.stCalibrationParam> ARR_PARAM_HISTORY = new List<clsImgAggrPrj.stCalibrationParam>();
    private List<stRefineCalibrantInfo> ARR_REFINE_CALI_D = new List<stRefineCalibrantInfo>();
    private List<clsImgAggrPrj.clsRangeSpecification> ARR_RANGE_LIST = new List<clsImgAggrPrj.clsRangeSpecification>(); // 平均化対象ファイルリスト
    private List<clsImgAggrPrj.clsEigerEntryList> _EigerRangeList = new List<clsImgAggrPrj.clsEigerEntryList>();

    // Variables for Linkage
    private string m_sMonitorKey = STR_EMPTY;                   // Table key
    private List<string> m_arrAutoSendFile = new List<string>();  // Only output files are written
    private List<string> m_arrAutoAveFile = new List<string>();  // Only Average output are written
    private List<string> m_arrAutoSubFile = new List<string>();  // Only Subtraction output are written
    private List<string> m_arrAutoSubSampleErr = new List<string>();    // supplemental information
    private List<string> m_arrAutoSubSampleErrShow = new List<string>();// supplemental information - display
    private string _EhcProcessName = STR_EMPTY;
    private string _EhcProcessMarshal = STR_EMPTY;
    /// <summary>
    /// Process ids of launched helper programs; -1 is the starting value, the same value
    /// InitControlMenu puts in each m_arrToolMenuItemPid slot.
    /// </summary>
    private int m_iConfigSettingPid = -1;
    private int m_iPointPickViewerPid = -1;
    private string m_sStatusMsg = STR_EMPTY;  // Output Status-strip message
    /// <summary>
    /// Starts at -1, an index no grid row can have.
    /// </summary>
    private int m_iBefIndexDatagridview = -1;

    // Detector
    private string _sDetcBefInputPath = STR_EMPTY;
    private string _sDetcOutputPath = STR_EMPTY;
    private emDetcOutputType _emDetcOutputType = emDetcOutputType.None;
    private string _sDetcOutputImageExtention = STR_EMPTY;
    /// <summary>
    /// Entries here carry no leading dot, while HDF_FILE_EXT entries do, so code that compares
    /// against either must match that form.
    /// </summary>
    private readonly string[] DETECTOR_OUTPUT_IMAGE_EXTENSION = new string[] { "tif", "cbf" };

    // Averaging/Subtraction
    private string _PrcAveFilter = STR_EMPTY;  // AVE method
    private List<string> _arrProcessedPlot = new List<string>();        // For the number of plots to display
    private List<string> _arrEigerProcessedFile = new List<string>();

//****************************************************************
#region Linkage Dark
//---------------------------------------------------------------
// For Linkage Dark.
    private bool m_bLinkageTimeoutEnabled = true;       // Timer for averaging light process timeout
    private bool m_bLinkageIntervalEnabled = true;      // Timer for Procedure confirmation
    private List<string> m_arrDarkFile = new List<string>();
    private double m_dDarkCountAverage = -1;
    /// <summary>
    /// Items for the dark-subtraction choice; index 0 is the no-subtraction entry.
    /// </summary>
    private readonly string[] CMBITEM_SUBDARK = { "None", "I(Dark)" };
//---------------------------------------------------------------
#endregion Linkage Dark

//****************************************************************
#region Color / AutoRun_mode

    public Color COLOR_DGV_COUNTER_NON = Color.FromArgb(255, 119, 102);  // Counter file missing color
    public Color COLOR_SETTING_STRING = Color.MediumBlue;
    public Color COLOR_BACKGROUND = SystemColors.GradientInactiveCaption; // clsPictPltClass default background color
    public Color COLOR_INFO_BACK = Color.AliceBlue;                       // Information Panel Background Color
    public Color COLOR_IMG_BACK = Color.LightSlateGray;                   // Information Panel Background Color-グラフ背景色
    public Color COLOR_INDIV_ICON = Color.Orange;
    public Color COLOR_AVEALL_ICON = Color.Green;

#endregion Color / AutoRun_mode

//****************************************************************
#region Counter file
//---------------------------------------------------------------
// Exclusion control.
    private clsCategoryDataAll m_cCategoryData = new clsCategoryDataAll();   // Category compound data
    private List<string> m_arrCounterFile = new List<string>();        // Counter file
    private string _sDefAveDarkCounterNo = string.Empty;
    private string _sDefAveDarkCounterFile = string.Empty;
//---------------------------------------------------------------
#endregion Counter file

    private object _syncLock = new object();         // For thread synchronization

    /// <summary>
    /// Hold the Python library variable and PATH as found at start, or empty when they were unset;
    /// the constructor records them before changing either.
    /// </summary>
    private string _sBeforeEnvironmentalVariables = STR_EMPTY;
    private string _sBeforePath = STR_EMPTY;         // @20251024-2(add)

    // Tab page amount of information acquisition.
    private stTabPageItem[] m_stTabPageInfo = new stTabPageItem[]
                                            { new stTabPageItem("tbpDetector",    "Detector"),
                                              new stTabPageItem("tbpMask",        "Mask"  ),
                                              new stTabPageItem("tbpCalibration", "Cal"   ),
                                              new stTabPageItem("tbpAveraging",   "Ave"   ),
                                              new stTabPageItem("tbpSubtract1",   "Sub_1" ),
                                              new stTabPageItem("tbpSubtract2",   "Sub_2" ),
                                              new stTabPageItem("tbpSubtract3",   "Sub_3" ),
                                              new stTabPageItem("tbpAbsW",        "ABS_W" ),
                                              new stTabPageItem("tbpAbsGc",       "ABS_GC" ) };

    #endregion Constant definition
//****************************************************************
    //============================================================
    //  Constructor
    //============================================================
    public fmMain(bool bInvisible, string[] args) : base(bInvisible)
    {
      // InitializeComponent runs first so the form's designer controls exist before the lines
      // below and Init set their properties.
      InitializeComponent();
      // Trace messages reach an attached debugger through this listener.
      Trace.Listeners.Add(new DefaultTraceListener());

      //--------------------------------------------
      //  Image / plot user controls
      //--------------------------------------------
      uclPict = new uclPictBox(this);
      // uclPict and uclPlt are built in code with a reference to this form and added to Controls
      // so they are drawn on it.
      uclPlt = new uclPlot(this);
      this.Controls.Add(uclPict);
      this.Controls.Add(uclPlt);

      uclPict.BackColor = COLOR_BACKGROUND;
      // These positions and sizes hold only in linkage mode; standalone start calls Init, which
      // moves the picture and plot to left 880, top UCL_TOP, and resizes them to UCL_WIDTH by
      // UCL_HEIGHT.
      uclPict.Location = new System.Drawing.Point(581, UCL_TOP);
      uclPict.Name = "uclPict";
      uclPict.RangeRingFlg = false;
      uclPict.Size = new System.Drawing.Size(700, 660);
      uclPict.SurveyCircleFlg = false;

      uclPlt.BackColor = COLOR_BACKGROUND;
      uclPlt.Location = new System.Drawing.Point(10, 667);
      uclPlt.Name = "uclPlt";
      uclPlt.Size = new System.Drawing.Size(UCL_WIDTH, 660);

      uclAbs.BackColor = COLOR_BACKGROUND;
      uclAbsGc.BackColor = COLOR_BACKGROUND;

      //--------------------------------------------
      //  Current / work directory
      //--------------------------------------------
      Environment.CurrentDirectory = Application.StartupPath;
      string sPath = clsCommonUtil.chkPathEnd(Application.StartupPath);
      _CurrentPath = sPath;
      // WorkPath is the plain concatenation of sPath and STR_TEMP_DIR, so it depends on the form
      // chkPathEnd gives sPath; the folder is created only when it is missing.
      WorkPath = string.Format("{0}{1}", _CurrentPath, STR_TEMP_DIR);
      if (!clsCommonUtil.chkDirExists(WorkPath))
      {
        string sErrMsg = STR_EMPTY;
        clsCommonUtil.createDirectory(WorkPath, ref sErrMsg);
      }

      // In the invisible case the form runs in linkage mode; the flag and the raw arguments are
      // stored before the branch below, and InitAuto later hands m_arrArgs to clsAuto.
      m_bLinkage = bInvisible;
      m_arrArgs = args;

      //--------------------------------------------
      //  Python runtime environment variables
      //--------------------------------------------
      try
      {
        // Both variables are changed only for this process. Any exception is reported in a message
        // box and start-up continues with the branch below.
        string sEnv = Environment.GetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL);
        // The Python library named in the environment, else in the setting, else the embedded one.
        string sPyDll = ConfigurationManager.AppSettings[STR_ENV_VAR_PYTHONNET_PYDLL] ?? STR_PYTHON_DLL;
        _sBeforeEnvironmentalVariables = STR_EMPTY;
        if (sEnv != null && sEnv.Length > 0)
        {
          _sBeforeEnvironmentalVariables = sEnv;
          sPyDll = sEnv;
        }
        // The chosen library is written to the process environment, where the Python runtime reads
        // it, so it has to be set before that runtime starts.
        Environment.SetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL, sPyDll);

        sEnv = Environment.GetEnvironmentVariable(STR_ENV_PATH);
        string sEmbPython = Path.Combine(Application.StartupPath, "emb-python");
        _sBeforePath = STR_EMPTY;
        if (sEnv != null && sEnv.Length > 0)
        {
          _sBeforePath = sEnv;
        }
        // The emb-python folder beside the executable goes to the front of PATH, so a library
        // there is found before any same-named one later in the list.
        AddEnvPath(Environment.ExpandEnvironmentVariables(sEmbPython));
      }
      catch (Exception ex)
      {
        // A message box is used here because CLS_LOG is only created later, by Init or InitAuto.
        clsCommonUtil.showMsg(string.Format("ERR: Env [{0}]", ex.Message));
      }

      //--------------------------------------------
      //  Linkage / standalone initialization
      //--------------------------------------------
      if (m_bLinkage)
      {
        // InitAuto sets m_bAutoStartNg when any linkage step fails.
        InitAuto(sPath);
        // A refused start returns before InitEvent; fmMain_Shown then closes the program.
        if (m_bAutoStartNg) Shown += new EventHandler(fmMain_Shown);
      }
      else
      {
        Init();
        LockBtn(false, false, false);
      }

      // Show makes the form visible at the end of construction in both modes, after all
      // initialization above.
      Show();

      if (!m_bLinkage)
      {
        // In standalone mode only, clsStartInfoFunc gets the form, log, path and version, and its
        // BeginProcess starts once the form is shown.
        _cStartInfo = new clsStartInfoFunc(this, CLS_LOG, sPath, VERSION, m_bLinkage);
        _cStartInfo.BeginProcess();
      }
    }

    #region " << Function >>
    //============================================================
    //  Environmental variables Temporary Path Setting 
    //============================================================
    private void AddEnvPath(params string[] paths)
    {
      // Splits the current process PATH into entries, inserts each new folder at the front, and
      // writes the list back joined by the platform separator.
      var currentPaths = Environment.GetEnvironmentVariable(STR_ENV_PATH)
                                    .Split(Path.PathSeparator)
                                    .ToList();
      foreach (var path in paths)
      {
        // Empty arguments and exact duplicates are skipped, so calling again with the same folder
        // leaves PATH unchanged; Contains compares whole strings case-sensitively.
        if (!path.Equals(STR_EMPTY) && !currentPaths.Contains(path))
        {
          // Each insert goes to index 0, so with PATH "A;B" and paths ("X","Y") the result is
          // "Y;X;A;B": later arguments end up first.
          currentPaths.Insert(0, path);
        }
      }
      // EnvironmentVariableTarget.Process limits the change to this process and the child
      // processes it starts; the user and machine PATH are untouched.
      Environment.SetEnvironmentVariable(STR_ENV_PATH, string.Join(Path.PathSeparator.ToString(), currentPaths), EnvironmentVariableTarget.Process);
    }

    //============================================================
    //  Configuration file loading/preliminary processing
    //============================================================
    private void InitSetting(string sPath)
    {
      // Loads the setting files in a fixed order. The spelling fix and system file come first,
      // because the linkage flag, debug flag, log path and thread count below all read
      // SYSTEM_INFO. Then come facility, detector, calibrant and NIST data, and in standalone mode
      // the user config. Failures before the log is ready go to message boxes; later ones go to
      // HandleMessage.
      string sTmp;
      int iTmp;
      string sMsg = "";
      string sErrMsg = "";

      //--------------------------------------------
      //  Log warm start
      //--------------------------------------------
      CLS_LOG = new clsLog(LOGFILE_SPECIFIC_STR, false);

      //--------------------------------------------
      //  Correct the content of the configuration file
      //--------------------------------------------
      if (CLS_SETUP.CLS_CONF_PRC.fixSpell(sPath) == false)
      {
        sErrMsg = CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        clsCommonUtil.showMsg(sErrMsg);
      }
      //--------------------------------------------
      //  Configuration file loading (mandatory)
      //--------------------------------------------
      if (CLS_SETUP.CLS_CONF_PRC.loadSystem(sPath) == false)
      {
        sErrMsg = "[SYSTEM] " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        clsCommonUtil.showMsg(sErrMsg);
      }

      //--------------------------------------------
      //  Setting the linkage flag
      //--------------------------------------------
      SetLinkageFlg();

      //--------------------------------------------
      //  Debug mode
      //--------------------------------------------
      if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.Debug.Length > 0)
      {
        if (int.TryParse(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.Debug, out iTmp) && iTmp > 0)
        {
          m_bDebug = true;
        }
      }
      else
      {
        m_bDebug = false;
      }

      //--------------------------------------------
      //  Confirm before writing to the log file becomes available
      //--------------------------------------------
      if (m_bLinkage == true)
      {
        CLS_LOG.SetTempStart();
        LOGMODE = true;
      }
      else
      {
        //--------------------------------------------
        //  Determine the log file output location by configuration file information
        //--------------------------------------------
        if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath.Length > 0)
        {
          // In standalone mode a log file is set only when SysLogPath is non-empty; SetPath gets
          // the folder and m_iPid, and LOGMODE stays as it was when SetPath fails.
          sTmp = clsCommonUtil.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath);
        }
        else
        {
          sTmp = "";
        }

        //--------------------------------------------
        //  Set log file path
        //--------------------------------------------
        if (sTmp.Length > 0)
        {
          if (CLS_LOG.SetPath(sTmp, m_iPid) == true)
          {
            LOGMODE = true;
          }
          else
          {
            clsCommonUtil.showMsg(CLS_LOG.ErrMsg);
          }
        }
      }

      //--------------------------------------------
      //  Log surroundings start
      //--------------------------------------------
      if (LOGMODE == true)
      {
        // With the flags appended, a linkage run in debug logs "Version: 3.0.2 1Beta LINKAGE DEBUG
        // mode", followed by the OS version string and platform.
        sMsg = "Version: 3.0.2 1Beta";
        if (m_bLinkage)
        {
          sMsg += " LINKAGE";
        }
        //--------------------------------------------
        //  Debug mode
        //--------------------------------------------
        if (m_bDebug)
        {
          sMsg += " DEBUG mode";
        }

        CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);

        OperatingSystem oSysInfo = Environment.OSVersion;
        sMsg = string.Format("OS: {0}", oSysInfo.VersionString);
        CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);
        sMsg = string.Format("Platform: {0}", oSysInfo.Platform);
        CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);

        if (!m_bLinkage)
        {
          // Old logs are cleaned here only in standalone mode; in linkage mode InitAuto calls
          // DeleteLogFile once the clsAuto log path is set.
          DeleteLogFile();
        }
      }
      //--------------------------------------------
      // Number of threads during parallel processing [No zero setting or hardware value specified]
      //--------------------------------------------
      // For Standalone
      if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism == -1)
      {
        // The thread count is half the logical processors, rounded down by integer division: 12
        // gives 6, 1 gives 1, the minimum. It is written back to the system file, so this prompt
        // appears only while MaxParallelism is still -1.
        int ParallelCnt = _cSys.TotalLogicalProcessor;
        int AlarmCnt = Math.Max(1, ParallelCnt / 2);
        clsCommonUtil.showMsg("The number of threads for parallel processing is set to 1/2" +
                              " the number of logical processors in this PC.\r\n\r\n" +
                              " Number of threads for parallel processing: " + AlarmCnt + "\r\n" +
                              " [Logical processors: " + ParallelCnt + "]\r\n\r\n" +
                              "(*) To change the settings, open [Options] - [Config setting].");
        CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism = AlarmCnt;
        CLS_SETUP.CLS_CONF_PRC.saveSystem(sPath);
      }

      //--------------------------------------------
      // Configuration file loading
      //--------------------------------------------
      if (CLS_SETUP.CLS_CONF_PRC.loadFacility(sPath) == false)
      {  //(Postfix)
        // From here on, load failures go to HandleMessage instead of a message box, and loading
        // goes on with the next file, so a missing facility, detector or calibrant file does not
        // stop start-up.
        sErrMsg = "Err FACILITY ConfigFile load: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
      }
      if (CLS_SETUP.CLS_CONF_PRC.loadDetector(sPath) == false)
      {  //(Prefix)
        sErrMsg = "Err DETECTOR ConfigFile load: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
      }
      if (CLS_SETUP.CLS_CONF_PRC.loadCalibrant(sPath) == false)
      {
        sErrMsg = "Err CALIBRANT ConfigFile load: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
      }
      //-----------------------------------------------
      // Calibrant NIST data load
      //-----------------------------------------------
      NistData = new clsStandardNistData();
      sErrMsg = "";
      if (NistData.LoadData(sPath, ref sErrMsg) == false)
      {
        sErrMsg = "Err Standard NIST Data Load: " + sErrMsg;
        NistData = null;  // Release
        CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
      }

      //--------------------------------------------
      // Configuration temporary file
      //--------------------------------------------
      if (!m_bLinkage && !CLS_SETUP.CLS_CONF_PRC.loadConfig(sPath))
      {
        sErrMsg = "Err UserConfigFile load: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
        CLS_LOG.HandleMessage(sErrMsg, true, true, m_bDebug);
      }
    }

    /// <summary>
    /// Removes leftover logs first, then, when SysLogDelFlg is above zero, calls DeleteLogFile with
    /// SysLogDelDays; a failure of the first step is shown and does not stop the second.
    /// </summary>
    private void DeleteLogFile()
    {
      //--------------------------------------------
      //  Remove debris log files
      //--------------------------------------------
      if (!CLS_LOG.DeleteDebrisLog())
      {
        clsCommonUtil.showMsg("DeleteDebrisLog Err: " + CLS_LOG.ErrMsg);
      }

      //--------------------------------------------
      //  Log file deletion judgment
      //--------------------------------------------
      if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelFlg > 0)
      {
        if (!CLS_LOG.DeleteLogFile(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogDelDays))
        {
          clsCommonUtil.showMsg("DeleteLogFile Err: " + CLS_LOG.ErrMsg);
        }
      }
    }

    //============================================================
    // Linkage mode initialization
    //============================================================
    private void InitAuto(string sPath)
    {
      //--------------------------------------------
      //  Read system file
      //--------------------------------------------
      CLS_SETUP = new clsSetup();
      // Runs the linkage start in order: setup and log, InitSetting, creation and Init of clsAuto
      // with the arguments, the log path from clsAuto, then the averaging start, event wiring and
      // timers.
      CLS_LOG = new clsLog(LOGFILE_SPECIFIC_STR, false);

      InitSetting(sPath);

      //--------------------------------------------
      //  Linkage class instantiation
      //--------------------------------------------
      CLS_AUTO = new clsAuto(sPath, CLS_SETUP, CLS_LOG, Python, APPLICATION, VERSION, m_arrArgs, _iTotalLogicalProcessor);

      string sErrMsg = string.Empty;

      if (CLS_AUTO.Init(m_arrArgs) == false)
      {
        // A failed Init marks the start refused but does not return, so the log path below can
        // still be set and DeleteLogFile run; the return comes just after that.
        m_bAutoStartNg = true;
      }
      //--------------------------------------------
      //  Determine log file output destination
      //--------------------------------------------
      if (CLS_AUTO.LogPath.Length == 0)
      {
        // An empty LogPath returns at once, before any log file is set.
        m_bAutoStartNg = true;
        return;
      }

      // The current process id is passed to SetPath with the folder; the Process object is
      // released right after its Id is read.
      Process oCurrentProc = Process.GetCurrentProcess();
      int iPid = oCurrentProc.Id;
      oCurrentProc.Close();
      oCurrentProc.Dispose();
      //--------------------------------------------
      //  Set log file path
      //--------------------------------------------
      if (CLS_LOG.SetPath(CLS_AUTO.LogPath, iPid))
      {
        LOGMODE = true;
        DeleteLogFile();
      }
      else
      {
        clsCommonUtil.showMsg(CLS_LOG.ErrMsg);
      }

      if (m_bAutoStartNg)
      {
        return;
      }

      //--------------------------------------------
      //  Class data acquisition
      //--------------------------------------------
      CLS_SETUP.AUTORUN_ON = true;
      CLS_SETUP.AUTORUN_PRC_FLG = false;

      // The image aggregator is created after InitSetting because it takes the loaded CLS_CONF_PRC
      // and the debug flag.
      CLS_SETUP.CLS_IMG_OPE = new clsImgAggrPrj.clsImgAggr(CLS_SETUP.CLS_CONF_PRC, m_bDebug, null);

      // The status becomes Coordinate and the start is logged before procInitAverage runs.
      m_emLinkageStatus = emLinkageStatus.Coordinate;

      string sMsg = "-->> Coordinate Start.";
      CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);
      if (CLS_AUTO.procInitAverage() == false)
      {
        clsCommonUtil.showMsg(sErrMsg);
        m_bAutoStartNg = true;
        return;
      }
      // Events are wired only after procInitAverage succeeds, so a refused start never reaches
      // InitEvent.
      InitEvent();

      //--------------------------------------------
      //  Initial setting of average lighting count / timer
      //--------------------------------------------
      tmLinkageInterval.Interval = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAveInterval;
      // Timer intervals come from LinkageAveInterval and LinkageTimeout in the loaded system
      // settings.
      tmLinkageTimeout.Interval = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageTimeout;
    }

    //============================================================
    //  Initial read of background image
    //============================================================
    private void LoadBackImage()
    {
      // Draws img_back onto a new bitmap of the same size at 20 percent opacity. The colour matrix
      // keeps red, green and blue and multiplies alpha by 0.2, so an opaque pixel (alpha 255)
      // comes out with alpha 51.
      System.Drawing.Bitmap img = new Bitmap(Resources.img_back.Width, Resources.img_back.Height);

      Graphics g = Graphics.FromImage(img);
      System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();

      cm.Matrix00 = 1.0f;
      cm.Matrix11 = 1.0f;
      cm.Matrix22 = 1.0f;
      cm.Matrix33 = 0.2f;
      cm.Matrix44 = 1.0f;
      System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
      ia.SetColorMatrix(cm);

      g.DrawImage(Resources.img_back,
                  new Rectangle(0, 0, Resources.img_back.Width, Resources.img_back.Height), 0, 0,
                  Resources.img_back.Width, Resources.img_back.Height, GraphicsUnit.Pixel, ia);
      // The Graphics is disposed after drawing, but the bitmap is kept as pbxBack's image, so it
      // must live as long as the picture box shows it.
      g.Dispose();
      pbxBack.Image = img;
    }

    //============================================================
    //  Standalone/auto common initialization
    //============================================================
    private void Init()
    {
      //--------------------------------------------
      //  Read system file
      //--------------------------------------------
      CLS_SETUP = new clsSetup();
      CLS_LOG = new clsLog(LOGFILE_SPECIFIC_STR, false);

      // The window blinks white when opening a form in Win11, but it did not appear in the logs 
      this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint |
                    ControlStyles.AllPaintingInWmPaint, true);

      //--------------------------------------------
      // Various initialization settings
      //--------------------------------------------
      this.Text = "SAngler 3.0.2 1Beta";
      this.Width = FORM_WIDTH;
      this.Height = FORM_HEIGHT;

      // Maximizing the window is prohibited.
      // → The size of the main form becomes invalid and the component layout collapses during maximization.
      MaximizeBox = false;

      tabMain.Width = 875;
      tabMain.Height = UCL_LEFT;

      SetControl_ZOrder();
      SetTabIndex();

      //--------------------------------------------
      //  for graph
      //--------------------------------------------
      int iLeft = 880;

      //--------------------------------------------
      //  画像
      //--------------------------------------------
      uclPict.Height = UCL_HEIGHT;
      // The picture, plot and both ABS graphs share one area, left 880, top UCL_TOP, UCL_WIDTH by
      // UCL_HEIGHT, so they overlap exactly; all four start hidden and disabled further down.
      uclPict.Width = UCL_WIDTH;
      uclPict.Left = iLeft;
      uclPict.Top = UCL_TOP;

      // Debug is set before Init so uclPict's Init sees the flag.
      uclPict.Debug = m_bDebug;
      uclPict.Init();

      //--------------------------------------------
      //  Plot
      //--------------------------------------------
      uclPlt.Init(CLS_SETUP, m_bDebug);
      // 描画エリアサイズ設定
      uclPlt.Height = UCL_HEIGHT;
      uclPlt.Width = UCL_WIDTH;
      // 描画エリア座標設定
      uclPlt.Left = iLeft;
      uclPlt.Top = UCL_TOP;

      //--------------------------------------------
      //  Graph drawing (ABS for)
      //--------------------------------------------
      uclAbs.Init(this, m_bDebug, clsImgAggrPrj.emAbsBaseType.OutWidth);// For OutWidth specification
      // 描画エリアサイズ設定
      uclAbs.Height = UCL_HEIGHT;
      uclAbs.Width = UCL_WIDTH;
      // 描画エリア座標設定
      uclAbs.Left = iLeft;
      uclAbs.Top = UCL_TOP;
      // The two ABS graphs differ only in the base type given to Init: OutWidth for uclAbs and
      // GlassyCarbon for uclAbsGc.
      uclAbsGc.Init(this, m_bDebug, clsImgAggrPrj.emAbsBaseType.GlassyCarbon);// For GlassyCarbon specification
      // 描画エリアサイズ設定
      uclAbsGc.Height = UCL_HEIGHT;
      uclAbsGc.Width = UCL_WIDTH;
      // 描画エリア座標設定
      uclAbsGc.Left = iLeft;
      uclAbsGc.Top = UCL_TOP;

      //--------------------------------------------
      //  Fixed position control
      //--------------------------------------------
      uclPict.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      // Anchored to top and right, the four graph areas keep their distance from the form's right
      // edge when it is resized.
      uclPlt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      uclAbs.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      uclAbsGc.Anchor = AnchorStyles.Top | AnchorStyles.Right;

      //--------------------------------------------
      // Setting the size of the image data
      //--------------------------------------------
      //  Background image size setting
      pbxBack.Width = 350;
      pbxBack.Height = 350;
      // The 350-pixel background image sits 30 pixels in from the right and 20 above the status
      // and menu strips; with a FORM_WIDTH of 1600, for example, Left is 1600 - 380 = 1220.
      pbxBack.Left = FORM_WIDTH - (pbxBack.Width + 30);
      pbxBack.Top = FORM_HEIGHT - (pbxBack.Height +
                                  sttStatus.Height + menuStrip1.Height + 20);
      pbxBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      //--------------------------------------------
      // Read background image
      //--------------------------------------------
      LoadBackImage();

      //--------------------------------------------
      // Information panel initialization
      //--------------------------------------------
      pnlInformation.Left = (FORM_WIDTH - pnlInformation.Width) / 2;
      // Centres the information panel in the form and its close button in the panel; a 400-wide
      // panel on a 1600-wide form, for example, gets Left 600.
      pnlInformation.Top = (FORM_HEIGHT - pnlInformation.Height) / 2;
      btnInfoClose.Left = (pnlInformation.Width - btnInfoClose.Width) / 2;
      // Set character string
      lblInfoTitle.Text = DEF_STR;
      lblInfoFileNum.Text = DEF_STR;

      // DatagridView Initial view
      dgvInfoItem.ScrollBars = ScrollBars.Both;

      // Both information modes start at None, then the panel is hidden through
      // pnlInformation_SetVisible with no title or data.
      m_emNoShowInfo = emInformationMode.None;

      m_emInformation = emInformationMode.None;
      pnlInformation_SetVisible(false, string.Empty, null);

      //--------------------------------------------
      // Autonomous operation panel initialization
      //--------------------------------------------
      pnlAuto.BackColor = Color.Tomato;
      lblAutoTitle.ForeColor = Color.White;
      lblAutoStatus.ForeColor = Color.White;
      //  Panel position setting
      pnlAuto.Left = (FORM_WIDTH - pnlAuto.Width) / 2;
      // The top is one fifteenth of the free height, placing the panel near the top; it starts
      // hidden and disabled in standalone.
      pnlAuto.Top = (FORM_HEIGHT - pnlAuto.Height) / 15;
      pnlAuto.Visible = false;                            // Set to invisible(standalone)
      pnlAuto.Enabled = false;

      // Linkage screen string
      SetAutoTitle("[Autorun-mode]");

      // Status bar
      tsStatus.Visible = true;
      SetStatuslbl(STR_EMPTY);
      tsProgress.Visible = false;
      tsProgressCount.Text = STR_EMPTY;
      tsProgressCount.Visible = false;
      SetTotalMem(DEF_STR);

      // Both tooltips reshow after TIMER_PROCESS_MGR; the counter-file tooltip waits
      // AUTORUN_STR_HIDE before first showing and stays 30 seconds instead of 10.
      ttpBtn.InitialDelay = TIMER_PROCESS_MGR;
      ttpBtn.ReshowDelay = TIMER_PROCESS_MGR;
      ttpBtn.AutoPopDelay = 10000;
      ttpBtn.ShowAlways = true;

      ttpCounterFile.InitialDelay = AUTORUN_STR_HIDE;
      ttpCounterFile.ReshowDelay = TIMER_PROCESS_MGR;
      ttpCounterFile.AutoPopDelay = 30000;
      ttpCounterFile.ShowAlways = true;

      //--------------------------------------------
      // Class variable declaration
      //--------------------------------------------
      FacilityName = STR_EMPTY;

      //--------------------------------------------
      // Graph column name
      // Note: Memory area is required for events that enable editing in the data grid
      //--------------------------------------------
      Col0Name = STR_EMPTY;
      Col1Name = STR_EMPTY;

      //--------------------------------------------
      // ABS for conversion Factor-related
      //--------------------------------------------
      ConversionFactorType = clsImgAggrPrj.emAbsBaseType.None;
      ConversionFactor = 1.0;

      //--------------------------------------------
      // Set Tab page
      //--------------------------------------------
      SetTabPage();

      //--------------------------------------------
      // Initialization for each tab
      //--------------------------------------------
      InitDetector();
      // Tabs are initialized in display order, Detector through ABS_GC; the two ABS tabs get
      // false.
      InitMask();
      InitCalibration();
      InitAveraging();
      InitSubtraction_1();
      InitSubtraction_2();
      InitSubtraction_3();
      InitAbsW(false);
      InitAbsGc(false);

      //--------------------------------------------
      // Memory amount reading timer start
      //--------------------------------------------
      tmMemory.Interval = TOTALMEMORY_UPDATE;
      // The memory readout starts as DEF_STR and this timer refreshes it every TOTALMEMORY_UPDATE.
      tmMemory.Enabled = true;

      //--------------------------------------------
      // Hide the plot
      //--------------------------------------------
      uclPict.Visible = false;
      uclPict.Enabled = false;
      uclPlt.Visible = false;
      uclPlt.Enabled = false;

      // For abs
      uclAbs.Visible = false;
      uclAbs.Enabled = false;
      uclAbsGc.Visible = false;
      uclAbsGc.Enabled = false;

      // The calibration detector record is cleared to empty strings and zero sizes, so its fields
      // are defined before any detector is picked.
      m_stCalibrationDetector.sId = STR_EMPTY;
      m_stCalibrationDetector.sModel = STR_EMPTY;
      m_stCalibrationDetector.sImgExtension = STR_EMPTY;
      m_stCalibrationDetector.lWidth = 0;
      m_stCalibrationDetector.lHeight = 0;
      m_stCalibrationDetector.dPxWidth = 0.0;
      m_stCalibrationDetector.dPxHeight = 0.0;

      // InitEvent runs last, after every control and tab is set, so the changes made above do not
      // reach handlers wired there.
      InitEvent();
    }
    //================================================================
    //  Generate Pulldown Menu Items
    //================================================================
    private void InitControlMenu()
    {
      // Adds one Tools menu entry per CustomFunc item, after a separator; with no items nothing is
      // built, and the menu and arrays stay as they were. Item i shows CustomFunc[i].Menu and its
      // pid slot m_arrToolMenuItemPid[i] starts at -1, so items and slots share CustomFunc's
      // index.
      if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc.Count > 0)
      {
        // Layout is suspended while items are added and resumed with one PerformLayout, instead of
        // being relaid out after each addition.
        this.SuspendLayout();
        menuStrip1.SuspendLayout();

        //--------------------------------------------
        // Array instantiation
        //--------------------------------------------
        toolsMenuItem = new ToolStripMenuItem[CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc.Count];
        m_arrToolMenuItemPid = new int[CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc.Count];

        //--------------------------------------------
        // Generate pulldown objects
        //--------------------------------------------
        for (int iCnt = 0; iCnt < CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc.Count; iCnt++)
        {
          toolsMenuItem[iCnt] = new ToolStripMenuItem();
          // Names run toolsMenuItem0, toolsMenuItem1 and so on; every item shares the one
          // toolsMenuItem_Click handler.
          toolsMenuItem[iCnt].Name = "toolsMenuItem" + iCnt.ToString();
          toolsMenuItem[iCnt].Size = new System.Drawing.Size(159, 22);
          toolsMenuItem[iCnt].Text = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc[iCnt].Menu;
          toolsMenuItem[iCnt].Click += new EventHandler(toolsMenuItem_Click);
          m_arrToolMenuItemPid[iCnt] = -1;
        }

        //--------------------------------------------
        // Integrated Processing
        //--------------------------------------------
        toolsToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
        toolsToolStripMenuItem.DropDownItems.AddRange(toolsMenuItem);

        menuStrip1.ResumeLayout(false);
        menuStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
      }
    }
    //================================================================
    // Input tab
    //================================================================
    private void SetTabPage()
    {
      // Copies the short labels from m_stTabPageInfo onto the tabs by position, so the designer's
      // tab order must match the array: page 0 gets Detector, page 2 Cal and page 8 ABS_GC. The
      // array has nine entries, so tabMain must not hold more pages.
      for (int iCntVal = 0; iCntVal < tabMain.TabCount; iCntVal++)
      {
        tabMain.TabPages[iCntVal].Text = m_stTabPageInfo[iCntVal].sDisplay;
      }
    }
#endregion //<< Function >>
  }
}
