/*
 * Sets up the main window of a point-pick viewer. The constructor reads key=value command-line
 * arguments into fields and, in external mode, may start a remote server that raises file-trace
 * events. It then runs Init, which builds the color table, loads the system config, prepares
 * controls, custom menus, tab order, events and both charts, and writes the start settings to the
 * log. SetStartingMode has to run before Init, because SetControl, SetTitleStatus and
 * SetLogStartMode read the debug, external, process and monitor fields it fills. Later methods
 * share state through the many m_ fields declared here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Text.RegularExpressions;

using System.Windows.Forms.DataVisualization.Charting;

using RemoteTrance;

using clsImgAggrPrj;

namespace PointPickViewer
{
	public partial class fmMain : Form
	{
		//AppNameVersion
		private const string APPLICATION = "PointPickViewer";
		/// <summary>
		/// Shown in the window title through m_sAppTitle, which SetControl builds as APPLICATION +
		/// " " + VERSION.
		/// </summary>
		private const string VERSION = "1.0.24";

		/// <summary>
		/// Placeholder text for labels that have no value yet, such as the process URI, the memory
		/// label and the debug command box.
		/// </summary>
		private const string DEF_STR = "---";
		private readonly Color COLOR_SETTING_STRING = Color.MediumBlue;
		private readonly Color COLOR_HOVER_STRING = Color.Tomato;
		private readonly Color COLOR_DEF_STRING = SystemColors.WindowText;

		private const int FORM_WIDTH = 1000;
		private const int FORM_HEIGHT = 720;

		/// <summary>
		/// Interval in milliseconds for tmDraw and tmMonitor. It is also the unit that turns the
		/// Interval argument into a count of ticks.
		/// </summary>
		private const int TIME_DRAW_INTERVAL = 1000;
		private const int TIM_TOTALMEMORY_UPDATE = 3000;
		/// <summary>
		/// Starting value of ntbPlotMax, which SetControl copies into m_iMainPlotMax.
		/// </summary>
		private const int NUM_CHT_MAIN_MAX = 2000;
		private const int NUM_CHT_MAIN_STEP = 10;
		/// <summary>
		/// Interval of tmBtnClick. SetControl leaves that timer disabled.
		/// </summary>
		private const int TIM_BTNCLICK_INTERVAL = 300;
		private const int CHART_MAIN_GAPDEPTH = 700;
		private const int CHART_MAIN_DEPTH = 300;

		private const int CHAR_DEF_INCLINATION = 8;
		private const int CHAR_DEF_ROTATION = 9;

		private clsImgAggrPrj.clsColorFunc CLS_COLORTABLE = new clsImgAggrPrj.clsColorFunc();

		/// <summary>
		/// Created lazily by the first MonitorPath, Extension or Prefix argument, so those
		/// arguments can come in any order. It stays null when none of them is given.
		/// </summary>
		private clsMonitorDirectryFunc CLS_MONITOR;

		/// <summary>
		/// Set only by a Debug argument. It widens the border, enables grpDebug and tmMonitor, and
		/// adds the PID to the title.
		/// </summary>
		private bool m_bDebug = false;
		/// <summary>
		/// Set only by External=true. It is the sole switch that lets the constructor start
		/// CLS_SERVER and apply m_pLocation.
		/// </summary>
		private bool m_bExternal = false;
		private bool m_bLogShow;

		/// <summary>
		/// Stays 0 when ParentPID is missing or not numeric. SetLogStartMode logs any value of 0 or
		/// below as "None.".
		/// </summary>
		private int m_iParentPid = 0;
		/// <summary>
		/// Id of this process, read in the constructor before Init, so SetTitleStatus can already
		/// show it in debug mode.
		/// </summary>
		private int m_iPid = 0;

		/// <summary>
		/// True only when a MonitorPath argument was seen. Extension and Prefix alone create
		/// CLS_MONITOR but leave this false.
		/// </summary>
		private bool m_bOnMonitor = false;

		/// <summary>
		/// -1 means no main-chart channel is selected yet.
		/// </summary>
		private int m_iShowMainChIndex = -1;

		private int m_iMainPlotMax;

		/// <summary>
		/// All three ranges start as NaN on both ends, which marks them as not yet set.
		/// </summary>
		private clsImgAggrPrj.clsDblRange m_cMainXRange = new clsDblRange(double.NaN, double.NaN);
		private clsImgAggrPrj.clsDblRange m_cMainYRange = new clsDblRange(double.NaN, double.NaN);
		private clsImgAggrPrj.clsDblRange m_cMainColorRange = new clsDblRange(double.NaN, double.NaN);

		private stIntRange m_stShowMainRange;
		private stIntRange m_stMainLimitRangeIndex;

		private bool m_bLogX = false;
		private bool m_bLogY = false;

		private Point m_posMouseCapture;
		private bool m_bMouseOn = false;

		private int m_iOnInclination;
		private int m_iOnRotation;

		private double m_dPoint = 0.0;
		private double m_dEntryPoint = 0.0;

		private string m_sAppTitle = "";

		private Point m_pLocation;

		/// <summary>
		/// Starts as UNKNOWN. SetControl passes it to SetPickInfo and lblH_Q_SetText.
		/// </summary>
		private clsImgAggrPrj.emOutputType m_emOutputType = emOutputType.UNKNOWN;

		/// <summary>
		/// Starts with empty file name and date fields.
		/// </summary>
		private fmMain.stFileInfo m_stLastOutput = new fmMain.stFileInfo("", "");

		private string[] m_arrDoneFile = null;

		private List<string> m_arrOnTraceFile = new List<string>();

		private string m_sStatusMsg = "";

		private string m_sProcessName = "";
		private string m_sProcessMarshal = "";

		/// <summary>
		/// Count of draw-timer ticks, not milliseconds. It keeps 10 without an Interval argument
		/// and becomes -1 when Interval is not an integer.
		/// </summary>
		private int m_iDrawInterval = 10;

		private bool m_bMonitorStop = false;

		/// <summary>
		/// -1 means no row is selected. The same holds for the previous index below.
		/// </summary>
		private int m_iSelectIndex = -1;
		private int m_iSelectBefIndex = -1;

		private double m_dMainPlotColorStdDiv;

		private clsPlotPointData m_cPointData = new clsPlotPointData();

		private List<clsPlotData> m_arrPlotData = new List<clsPlotData>();

		/// <summary>
		/// SetControl sets this to Both, matching the two graph checkboxes it ticks.
		/// </summary>
		private fmMain.emGraphSwitch m_emGraphSwitch;
		private bool m_bTransmittanceEnable = false;

		private string _sCurrentPath = "";

		/// <summary>
		/// Stays null unless External is true and both Process and Marshal are non-empty.
		/// </summary>
		private RemoteTrance.clsRemoteServer CLS_SERVER = null;

		private int m_iDrawCount = 0;

		private Timer tmDraw;

		private bool m_bSelectPlotOn = false;
		private bool m_bRowEnter = false;

		private int m_iStepInclination;
		private int m_iStepRotation;
		private int m_iSlopeOnCount = 0;
		private bool m_bSlopeOn = false;

		private bool m_bPrcAction = false;
		private bool m_bAction = false;

		private bool m_bTrace = false;

		private bool m_bMonitor = false;

		private PointF POINTPICK_PLT_AREA_PX_ST = new PointF();
		private PointF POINTPICK_PLT_AREA_PX_LT = new PointF();

		/// <summary>
		/// Set to null when loadSystem fails, so InitControlMenu adds no custom menus.
		/// </summary>
		private clsImgAggrPrj.clsConfigProcess CLS_CONFPRC;

		/// <summary>
		/// Kept parallel to m_arrMenuItem: entry i of each array comes from the same configured
		/// function.
		/// </summary>
		private ToolStripMenuItem[] MenuItem;
		private fmMain.clsProcessStartInfo[] m_arrMenuItem;

		/// <summary>
		/// Cleared in Init before the controls are set up.
		/// </summary>
		private bool _bNoShowAtention;

		private IContainer components;
		private StatusStrip sttStatus;
		private ToolStripStatusLabel tsStatus;
		private ToolStripProgressBar tsProgress;
		private ToolStripStatusLabel tsMem;
		private Timer tmMemory;
		private Timer tmMonitor;
		private Timer tmBtnClick;
		private MenuStrip menuSt;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem outputToolStripMenuItem;
		private ToolStripMenuItem outputPointPickDataToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private Panel pnlBack;
		private Panel pnlMainSetting;
		private Button btnCloseSetting;
		private NumericUpDown ntbRangeLast;
		private Label label7;
		private NumericUpDown ntbRangeStart;
		private Label label6;
		private Button btnSetSetting;
		private NumericUpDown ntbPlotMax;
		private Label label8;
		private GroupBox grpDebug;
		private DataGridView dgvColorTable;
		private DataGridViewImageColumn clClr;
		private DataGridViewTextBoxColumn clR;
		private DataGridViewTextBoxColumn clG;
		private DataGridViewTextBoxColumn clB;
		private TextBox txtDebug;
		private Label label4;
		private NumericUpDown ntbDebugPoint;
		private Label label3;
		private Label lblDebugFileNum;
		private DataGridView dgvDebugSendData;
		private DataGridViewTextBoxColumn clDbNo;
		private DataGridViewTextBoxColumn clDbFile;
		private Label label2;
		private Button btnDebugSend;
		private ComboBox cmbDebugCommand;
		private Panel pnlChart;
		private SplitContainer splitChart;
		private CheckBox ckbLogX;
		private Label lblRangeX;
		private Label label10;
		private Button btnOpenSetting;
		private Label lblPlotMax;
		private Label label11;
		private Panel pnlSlope;
		private Label lblTotalPoint;
		private Button btnRight;
		private Button btnLeft;
		private Button btnDown;
		private Button btnUp;
		private Label lblInclination;
		private Label lblRotation;
		private Label lblMainNext;
		private Label lblMainPrev;
		private Label lblMainTitle;
		private Chart chtMain;
		private Panel pnlPointSet;
		private Button btnOutput;
		private NumericUpDown ntbPoint;
		private Label label9;
		private Button btnSetPoint;
		private Chart chtPointPick;
		private Label lblPoint;
		private Label lblH_Point;
		private Button btnLog;
		private Panel pnlInfo;
		private Label lblH_Pid;
		private Label lblPid;
		private Label lblH_DrawCount;
		private Label lblDrawCount;
		private Label lblH_ProcessUri;
		private Label lblProcessUri;
		private Label lblOutputType;
		private Label lblH_OutputType;
		private Label lblFileNum;
		private Button btnLogClear;
		private Label label1;
		private TextBox txtLog;
		private GroupBox grpDetail;
		private Label lblFileId;
		private Label lblFile;
		private Label lblH_I;
		private Label lblI;
		private Label lblH_Q;
		private Label lblQ;
		private Panel pnlAction;
		private Label lblActionMessage;
		private DataGridView dgvFileList;
		private Button btnResetRange;
		private Panel pnlAtention;
		private Button btnAtentionClose;
		private Label lblAtention;
		private DataGridView dgvAtentionItem;
		private DataGridViewTextBoxColumn dgInfoFile;
		private CheckBox ckbLogY;
		private Panel pnlGraphSwitch;
		private CheckBox ckbSwitchTransmittance;
		private CheckBox ckbSwitchPointPick;
		private Label lblH_Transmittance;
		private Label lblTransmittance;
		private Button btnReset;
		private ToolStripMenuItem output3dPlotDataToolStripMenuItem;
		private Button btn3dOutput;
		private GraphMove.uclRubic uclRotAssist;
		private CheckBox ckbRotAssist;
		private CheckBox ckbNoShow;
		private Panel pnlDisplayRange;
		private NumericUpDown ntbDisplayLast;
		private Label label5;
		private NumericUpDown ntbDisplayStart;
		private RadioButton rdbDisplayRange;
		private RadioButton rdbDisplayAll;
		private Label lblDisplayRange;
		private DataGridViewTextBoxColumn clNo;
		private DataGridViewTextBoxColumn clFile;

		/// <summary>
		/// グラフ表示切替（ビットマスク）：1 = PointPick, 2 = Transmittance
		/// </summary>
		public enum emGraphSwitch
		{
			/// <summary>
			/// Values are single bits, so Both can be tested against either flag.
			/// </summary>
			g_PointPick = 1,
			g_Transmittance = 2,
			Both = 3,
		}

		/// <summary>
		/// 最後に出力したファイルと日時
		/// </summary>
		public struct stFileInfo
		{
			/// <summary>
			/// Both fields start empty in m_stLastOutput.
			/// </summary>
			public string sFileName;
			public string sDate;

			public stFileInfo(string sFileName, string sDate)
			{
				this.sFileName = sFileName;
				this.sDate = sDate;
			}
		}

		/// <summary>
		/// 設定メニューから起動するプログラムの情報。Pid は未起動のとき -1。
		/// </summary>
		public class clsProcessStartInfo
		{
			/// <summary>
			/// InitControlMenu stores the generated ToolStripMenuItem.Name here, for example
			/// "Tools01", not the visible menu text.
			/// </summary>
			public string MenuName { get; private set; }
			public string Exe { get; private set; }
			public string Args { get; private set; }
			public int Pid { get; set; } = -1;

			public clsProcessStartInfo(string sMenuName, string sExe, string sArgs)
			{
				this.MenuName = sMenuName;
				this.Exe = sExe;
				this.Args = sArgs;
			}
		}

		/// <summary>
		/// リモートコマンドを UI スレッドで実行するためのデリゲート
		/// </summary>
		private delegate void RemoteTraceDelegate();

		/// <summary>
		/// Order matters here: arguments are parsed, then the optional server is started, then the
		/// PID is read, and only then does Init run. SetControl can therefore read CLS_SERVER,
		/// m_bDebug and m_iPid.
		/// </summary>
		public fmMain(string[] args)
		{
			InitializeComponent();

			if (args.Length > 0)
			{
				SetStartingMode(args);
			}

			if (m_bExternal)
			{
				// The server needs both a process name and a marshal name. With either one
				// missing, external mode runs without a server.
				if ((m_sProcessName.Length > 0) && (m_sProcessMarshal.Length > 0))
				{
					StartServer(m_sProcessName, m_sProcessMarshal);
				}
				this.Location = this.PointToClient(m_pLocation);
			}
			else
			{
				this.StartPosition = FormStartPosition.CenterScreen;
			}

			// The Id is copied before Dispose releases the Process object, so m_iPid stays valid
			// afterwards.
			Process CURR_PROCESS = Process.GetCurrentProcess();
			if (CURR_PROCESS != null)
			{
				m_iPid = CURR_PROCESS.Id;
				CURR_PROCESS.Dispose();
			}

			Init();
		}

		/// <summary>
		/// Returns at once if a server already exists, so calling it again keeps the first server.
		/// </summary>
		private void StartServer(string sProcess, string sMarshal)
		{
			if (this.CLS_SERVER != null)
			{
				return;
			}
			this.CLS_SERVER = new clsRemoteServer(sProcess, sMarshal);

			// Removing the handler before adding it keeps clsFileInfo_OnTrance attached once, even
			// if this code runs more than once on the same object.
			this.CLS_SERVER.FileInfo.OnTrance -= new RemoteTranceObject.clsFileInfo.CallEventHandler(this.clsFileInfo_OnTrance);
			this.CLS_SERVER.FileInfo.OnTrance += new RemoteTranceObject.clsFileInfo.CallEventHandler(this.clsFileInfo_OnTrance);
		}

		private void Init()
		{
			clsColorInfo cBgColor = new clsColorInfo(255, 255, 255, 0);
			clsColorInfo cTargetColor1 = new clsColorInfo(255, 255, 0, 25);
			clsColorInfo cTargetColor2 = new clsColorInfo(255, 100, 100, 100);
			// Fills the color table before any control uses it. dgvColorTable_SetAll in SetControl
			// lists this table.
			CLS_COLORTABLE.createColorTable(20, 15, cBgColor, cTargetColor1, cTargetColor2, null, clsImgAggrPrj.emColorTableMode.HSB360fromTargetColor, false, false);

			// Relative paths then resolve against the executable's folder. _sCurrentPath gets the
			// same folder after chkPathEnd has processed it.
			Environment.CurrentDirectory = Application.StartupPath;
			_sCurrentPath = clsCommonUtil.chkPathEnd(Application.StartupPath);

			this.CLS_CONFPRC = new clsImgAggrPrj.clsConfigProcess();
			// The object is discarded on failure rather than kept half-loaded. Later code tests
			// CLS_CONFPRC for null before reading SYSTEM_INFO.
			if (!this.CLS_CONFPRC.loadSystem(_sCurrentPath))
			{
				this.CLS_CONFPRC = null;
			}
			this._bNoShowAtention = false;

			// SetControl ends by clearing txtLog, so it must run before SetLogStartMode. In the
			// other order the startup log would be wiped.
			SetControl();

			SetTabIndex();

			SetCtrlZOrder();

			InitEvent();

			InitChartMain();
			InitChartPointPick();

			SetLogStartMode();

			lblSlope_SetText();

			// SetControl showed the action panel with pnlAction_SetVisible(true), and it is hidden
			// here once setup is done.
			pnlAction_SetVisible(false, "");
			pnlAtention_SetVisible(false);

			this.ShowInTaskbar = true;
			this.Show();
			this.Activate();
		}

		/// <summary>
		/// Each argument is matched by its key at the start of the string and the rest is trimmed.
		/// Unknown arguments are ignored, and a later argument with the same key overwrites an
		/// earlier one.
		/// </summary>
		private void SetStartingMode(string[] args)
		{
			string sValue = "";
			m_bDebug = false;
			m_bExternal = false;
			for (int i = 0; i < args.Length; i++)
			{
				string sArg = args[i];

				// External is case-insensitive: "External=TRUE" turns it on, and any other value
				// leaves it false.
				if (Regex.IsMatch(sArg, "^External="))
				{
					sValue = sArg.Replace("External=", "").Trim();
					sValue = sValue.ToLower();
					if (sValue.Equals("true"))
					{
						m_bExternal = true;
					}
				}
				else if (Regex.IsMatch(sArg, "^Process="))
				{
					sValue = sArg.Replace("Process=", "").Trim();
					m_sProcessName = sValue;
				}
				else if (Regex.IsMatch(sArg, "^Marshal="))
				{
					sValue = sArg.Replace("Marshal=", "").Trim();
					m_sProcessMarshal = sValue;
				}
				else if (Regex.IsMatch(sArg, "^Location="))
				{
					sValue = sArg.Replace("Location=", "").Trim();
					m_pLocation = GetLocation(sValue);
				}
				else if (Regex.IsMatch(sArg, "^Interval="))
				{
					// Example: Interval=2500 gives 2500 / 1000 = 2 ticks, and Interval=500 gives
					// 0, which Math.Max raises to 1.
					sValue = sArg.Replace("Interval=", "").Trim();
					// Interval comes in milliseconds and is counted here in ticks of
					// TIME_DRAW_INTERVAL, at least one. A non-numeric Interval leaves
					// m_iDrawInterval at -1 rather than keeping the default of 10.
					if (!int.TryParse(sValue, out m_iDrawInterval))
					{
						m_iDrawInterval = -1;
					}
					else m_iDrawInterval = Math.Max(1, m_iDrawInterval / TIME_DRAW_INTERVAL);
				}
				else if (Regex.IsMatch(sArg, "^MonitorPath="))
				{
					sValue = sArg.Replace("MonitorPath=", "").Trim();
					if(CLS_MONITOR == null)
					{
						CLS_MONITOR = new clsMonitorDirectryFunc();
					}
					// Only this argument sets m_bOnMonitor. The monitor object may already exist
					// from an earlier Extension or Prefix argument.
					CLS_MONITOR.MonitorPath = sValue;
					m_bOnMonitor = true;
				}
				else if (Regex.IsMatch(sArg, "^Extension="))
				{
					sValue = sArg.Replace("Extension=", "").Trim();
					// A comma-separated list such as "csv,txt" becomes two entries. Spaces around
					// the commas are not trimmed.
					string[] exts = sValue.Split(',');
					if (CLS_MONITOR == null)
					{
						CLS_MONITOR = new clsMonitorDirectryFunc();
					}
					CLS_MONITOR.SetFileExtension(exts);
				}
				else if (Regex.IsMatch(sArg, "^Prefix="))
				{
					sValue = sArg.Replace("Prefix=", "").Trim();
					string[] prefs = sValue.Split(',');
					if (CLS_MONITOR == null)
					{
						CLS_MONITOR = new clsMonitorDirectryFunc();
					}
					CLS_MONITOR.SetFilePrefix(prefs);
				}
				else if (Regex.IsMatch(sArg, "^Debug="))
				{
					sValue = sArg.Replace("Debug=", "").Trim();
					int iDebugMode = 0;
					// "true" in any letter case is rewritten to "1" so it takes the same numeric
					// path as Debug=1.
					if (sValue.ToLower().Equals("true")) sValue = "1";

					if (int.TryParse(sValue, out iDebugMode))
					{
						// Any positive integer, or True, turns debug on. Zero, a negative
						// number or other text leaves it off.
						if (iDebugMode > 0)
						{
							m_bDebug = true;
						}
					}
				}
				else if (Regex.IsMatch(sArg, "^ParentPID="))
				{
					sValue = sArg.Replace("ParentPID=", "").Trim();
					// A non-numeric value still gets written by TryParse, so it is reset to 0
					// explicitly to mean no parent.
					if (!int.TryParse(sValue, out m_iParentPid))
					{
						m_iParentPid = 0;
					}
				}
			}
		}

		/// <summary>
		/// Builds one multi-line text of all start settings and appends it through txtLog_SetLog.
		/// Missing monitor settings are logged as empty strings.
		/// </summary>
		private void SetLogStartMode()
		{
			string sMonitorPath = "";
			string sPrefix = "";
			string sExtension = "";
			string sParentPid = "";
			string sLog = "";

			if (CLS_MONITOR != null)
			{
				sMonitorPath = CLS_MONITOR.MonitorPath;
				// Joins the elements with commas and no spaces, so the log shows ".csv,.txt" for
				// two extensions.
				if (CLS_MONITOR.Extension.Length > 0)
				{
					foreach (string sElement in CLS_MONITOR.Extension)
					{
						if (sExtension.Length > 0)
						{
							sExtension += ",";
						}
						sExtension += sElement;
					}
				}
				if (CLS_MONITOR.Prefix.Length > 0)
				{
					foreach (string sElement in CLS_MONITOR.Prefix)
					{
						if (sPrefix.Length > 0)
						{
							sPrefix += ",";
						}
						sPrefix += sElement;
					}
				}
			}
			sParentPid = "None.";
			if (this.m_iParentPid > 0)
			{
				sParentPid = this.m_iParentPid.ToString();
			}

			sLog = "Start --> \r\n";
			sLog += " -External=" + this.m_bExternal.ToString()+", ";
			sLog += "Location=" + this.m_pLocation.ToString() + "\r\n";

			sLog += " -ParentPID=" + sParentPid+ "\r\n";

			sLog += " -Process=" + this.m_sProcessName+", ";
			sLog += "Marshal=" + this.m_sProcessMarshal + "\r\n";

			sLog += " -MonitorPath=" + sMonitorPath + "\r\n";
			sLog += " -Extension=" + sExtension+", ";
			sLog += "Prefix=" + sPrefix + "\r\n";

			// Logs the converted tick count rather than the millisecond value that was passed in.
			sLog += " -Intarval=" + this.m_iDrawInterval.ToString() + ", ";
			sLog += "Debug=" + this.m_bDebug.ToString() +"\r\n";

			txtLog_SetLog(sLog);
		}

		/// <summary>
		/// Switches a running window into the debug layout. It makes the same choices SetControl
		/// makes when m_bDebug is true, inside BeginUpdate/EndUpdate so the controls repaint once.
		/// </summary>
		private void SetControlDebug()
		{
			clsGuiUtil.BeginUpdate(this);

			SetTitleStatus();

			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.grpDebug.Enabled = true;

			this.dgvDebugSendData.AllowDrop = true;
			this.dgvDebugSendData.Enabled = true;

			this.lblH_ProcessUri.Visible = true;
			this.lblProcessUri.Visible = true;
			this.tsMem.Visible = true;

			this.tmMonitor.Enabled = true;

			clsGuiUtil.EndUpdate(this);
		}

		/// <summary>
		/// With sStatus "Busy" in debug mode, the title becomes "PointPickViewer 1.0.24 [Busy] -
		/// DEBUG [PID: n]". An empty status adds no brackets.
		/// </summary>
		private void SetTitleStatus(string sStatus = "")
		{
			string sTitle = m_sAppTitle;
			if (sStatus.Length > 0)
			{
				sTitle += " [" + sStatus + "]";
			}
			if (m_bDebug)
			{
				sTitle += string.Format(" - DEBUG [PID: {0}]", m_iPid);
			}
			this.Text = sTitle;
			// Refresh repaints straight away, so a status set before a long operation shows before
			// it starts.
			this.Refresh();
		}

		/// <summary>
		/// Puts every control into its starting state from the parsed arguments and constants. It
		/// relies on SetStartingMode, StartServer and the m_iPid read having already run.
		/// </summary>
		private void SetControl()
		{
			m_sAppTitle = APPLICATION + " " + VERSION;
			SetTitleStatus();

			InitStringColor();

			InitControlMenu();

			m_bLogShow = true;
			form_ShowLog();

			// The window size is fixed except in debug mode, where it can be resized.
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			if(m_bDebug)
			{
				this.FormBorderStyle = FormBorderStyle.Sizable;
			}

			// Centers the action panel across the form and vertically over splitChart. For
			// example, a 1000-wide form and a 400-wide panel give Left = 300.
			this.pnlAction.Left = (this.Width - pnlAction.Width) / 2;
			this.pnlAction.Top = splitChart.Top+(splitChart.Height - pnlAction.Height) / 2;
			this.lblActionMessage.Top = (pnlAction.Height - lblActionMessage.Height) / 2;

			// Anchors the attention panel near the lower right corner, 30 pixels from the right
			// edge and 150 from the bottom, with its close button centered 5 pixels above the
			// panel's bottom.
			this.pnlAtention.Left = this.Width - 30 - pnlAtention.Width;
			this.pnlAtention.Top = this.Height - 150 - pnlAtention.Height;
			this.btnAtentionClose.Left = (this.pnlAtention.Width - btnAtentionClose.Width) / 2;
			this.btnAtentionClose.Top = pnlAtention.Height - 5 - btnAtentionClose.Height;

			this.ckbRotAssist.Visible = false;
			this.ckbRotAssist.Enabled = false;
			this.uclRotAssist.Visible = false;
			this.uclRotAssist.Enabled = false;

			this.lblTotalPoint.Text = "";
			this.lblTotalPoint.Visible = true;

			// Places each value label 2 pixels to the right of its header label, so the pair does
			// not overlap.
			this.lblOutputType.Left = this.lblH_OutputType.Left+ this.lblH_OutputType.Width+ 2;
			this.lblPoint.Left = this.lblH_Point.Left + this.lblH_Point.Width + 2;

			SetPickInfo(m_emOutputType, m_dPoint);

			//列ヘッダの中央ぞろえ
			dgvFileList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			ntbPoint.DecimalPlaces = 7;
			ntbPoint.Maximum = decimal.MaxValue;
			ntbPoint.Minimum = decimal.Zero;
			// decimal(1,0,0,false,2) is 1 with scale 2, so the arrows step the point by 0.01.
			ntbPoint.Increment = new decimal(1,0,0,false,2);
			ntbPoint.Value = 0;

			this.ntbDebugPoint.DecimalPlaces = 7;
			this.ntbDebugPoint.Maximum = decimal.MaxValue;
			this.ntbDebugPoint.Minimum = decimal.Zero;
			this.ntbDebugPoint.Value = 0;

			this.ntbPlotMax.DecimalPlaces = 0;
			this.ntbPlotMax.Maximum = decimal.MaxValue;
			this.ntbPlotMax.Minimum = decimal.Zero;
			this.ntbPlotMax.Increment = 1;
			// Setting Value before m_iMainPlotMax is read below makes the plot limit start at
			// NUM_CHT_MAIN_MAX, 2000.
			this.ntbPlotMax.Value = NUM_CHT_MAIN_MAX;

			this.ntbRangeStart.DecimalPlaces = 5;
			this.ntbRangeStart.Maximum = decimal.MaxValue;
			this.ntbRangeStart.Minimum = decimal.Zero;
			this.ntbRangeStart.Increment = new decimal(1, 0, 0, false, 2);
			this.ntbRangeStart.Value = 0;

			this.ntbRangeLast.DecimalPlaces = 5;
			this.ntbRangeLast.Maximum = decimal.MaxValue;
			this.ntbRangeLast.Minimum = decimal.Zero;
			this.ntbRangeLast.Increment = new decimal(1, 0, 0, false, 2);
			this.ntbRangeLast.Value = 0;

			this.ntbDisplayStart.DecimalPlaces = 0;
			this.ntbDisplayStart.Maximum = decimal.MaxValue;
			this.ntbDisplayStart.Minimum = decimal.Zero;
			this.ntbDisplayStart.Increment = 1;
			this.ntbDisplayStart.Value = 0;

			this.ntbDisplayLast.DecimalPlaces = 0;
			this.ntbDisplayLast.Maximum = decimal.MaxValue;
			this.ntbDisplayLast.Minimum = decimal.Zero;
			this.ntbDisplayLast.Increment = 1;
			this.ntbDisplayLast.Value = 0;

			// "All" is the default display mode, so the start/last range inputs are disabled until
			// Range is chosen.
			this.rdbDisplayAll.Checked = true;
			this.rdbDisplayRange.Checked = false;
			this.pnlDisplayRange.Enabled = false;
			this.pnlAction_SetVisible(true);

			this.dgvFileList.AllowDrop = true;
			this.dgvFileList.Enabled = true;

			// The marshal name is appended whenever a process name exists, even without a server,
			// which gives "---/name". The label is visible only in debug mode.
			string sProcessUri = DEF_STR;
			if ((this.CLS_SERVER != null) && (CLS_SERVER.ProcessUri.Length > 0))
			{
				sProcessUri = CLS_SERVER.ProcessUri;
			}
			if (this.m_sProcessName.Length > 0)
			{
				sProcessUri += "/" + this.m_sProcessMarshal;
			}
			this.lblProcessUri.Text = sProcessUri;
			this.lblH_ProcessUri.Visible = this.m_bDebug;
			this.lblProcessUri.Visible = this.m_bDebug;

			m_iMainPlotMax = (int)this.ntbPlotMax.Value;
			lblPlotMax_SetText(m_iMainPlotMax);
			lblDisplayRange_SetText(m_stMainLimitRangeIndex);
			lblRangeX_SetText(m_cMainXRange, false);

			this.tsMem.Visible = this.m_bDebug;
			this.grpDebug.Enabled = this.m_bDebug;

			clsGuiUtil.dgv_Clear(this.dgvDebugSendData);
			clsGuiUtil.lblFileNum_SetText(this.lblDebugFileNum, 0);

			// Reads the PID again for lblPid. It gives the same value the constructor stored in
			// m_iPid.
			Process CURR_PROCESS = Process.GetCurrentProcess();
			string sPid = CURR_PROCESS.Id.ToString();
			CURR_PROCESS.Close();
			CURR_PROCESS.Dispose();

			this.lblPid.Text = sPid;

			this.ckbNoShow.Checked = false;

			cmbDebugCommand_SetItem();
			this.cmbDebugCommand.SelectedIndex = -1;
			this.cmbDebugCommand.Text = DEF_STR;

			this.lblDrawCount_Set(0);
			SetStatuslbl("");
			SetTotalMem(DEF_STR);

			this.tsProgress_Visible(false);

			clsGuiUtil.dgv_Clear(this.dgvDebugSendData);

			// tmDraw ticks every 1000 ms but starts disabled. tmMemory runs at once every 3000 ms,
			// and tmMonitor runs only in debug mode.
			this.tmDraw.Interval = TIME_DRAW_INTERVAL;
			this.tmDraw.Enabled = false;

			this.tmMemory.Interval = TIM_TOTALMEMORY_UPDATE;
			this.tmMemory.Enabled = true;

			this.tmMonitor.Interval = TIME_DRAW_INTERVAL;
			this.tmMonitor.Enabled = this.m_bDebug;

			this.tmBtnClick.Interval = TIM_BTNCLICK_INTERVAL;
			this.tmBtnClick.Enabled = false;

			clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.dgvFileList, 0);

			this.lblH_Q_SetText(m_emOutputType);

			this.SetDetailInfo(-1);

			this.lblMainPrev.Cursor = Cursors.Hand;
			this.lblMainNext.Cursor = Cursors.Hand;
			this.SetShowRangeIndex(0);
			this.SetMainInfo();

			this.pnlSlope_SetVisible(false);

			this.ckbLogX.Checked = this.m_bLogX;
			this.ckbLogY.Checked = this.m_bLogY;

			this.txtLog.Text = "";
			this.txtDebug.Text = "";

			dgvColorTable_SetAll();

			// Both graphs start on, matching Both = PointPick | Transmittance.
			this.ckbSwitchPointPick.Checked = true;
			this.ckbSwitchTransmittance.Checked = true;

			m_emGraphSwitch = emGraphSwitch.Both;
		}

		/// <summary>
		/// Adds one top-level menu per configured entry, each holding a submenu item per custom
		/// function. It also fills MenuItem and m_arrMenuItem in the same order so their indices
		/// match. Nothing happens without a config or with an empty menu list.
		/// </summary>
		private void InitControlMenu()
		{
			if((CLS_CONFPRC != null)&&(CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu.Count>0))
			{
				// Layout is suspended while items are added and resumed once with PerformLayout,
				// instead of relaying out after each item.
				this.SuspendLayout();

				List<ToolStripMenuItem> arrAddRootMenu = new List<ToolStripMenuItem>();
				List<ToolStripMenuItem> arrSubCustumMenu = new List<ToolStripMenuItem>();

				List<clsProcessStartInfo> arrInfo = new List<clsProcessStartInfo>();

				arrAddRootMenu.Add(this.fileToolStripMenuItem);

				for (int iRoot = 0; iRoot < this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu.Count; iRoot++)
				{
					ToolStripMenuItem itmRootSubCstm = new ToolStripMenuItem();
					itmRootSubCstm.Text = this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].MenuName;
					itmRootSubCstm.ToolTipText = this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].MenuName;

					ToolStripMenuItem[] arrMenu = new ToolStripMenuItem[this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].CustomFunc.Count];
					for (int iSub = 0; iSub < this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].CustomFunc.Count; iSub++)
					{
						arrMenu[iSub] = new ToolStripMenuItem();
						// The item name is the root menu name plus a two-digit, 1-based index, so
						// the first function under "Tools" is named "Tools01".
						arrMenu[iSub].Name = string.Format("{0}{1:00}", this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].MenuName, iSub + 1);
						arrMenu[iSub].Size = new System.Drawing.Size(159, 22);
						arrMenu[iSub].Text = this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].CustomFunc[iSub].Menu;

						// The start info takes the generated item Name, which links a clicked menu
						// item to its executable and arguments.
						clsProcessStartInfo clsInfo = new clsProcessStartInfo(arrMenu[iSub].Name, this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].CustomFunc[iSub].Exe, this.CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu[iRoot].CustomFunc[iSub].Args);

						arrSubCustumMenu.Add(arrMenu[iSub]);
						arrInfo.Add(clsInfo);
					}
					itmRootSubCstm.DropDownItems.AddRange(arrMenu);

					arrAddRootMenu.Add(itmRootSubCstm);
				}

				// The list begins with the existing File item, followed by the new root menus.
				this.menuSt.Items.AddRange(arrAddRootMenu.ToArray());
				this.ResumeLayout(false);
				this.PerformLayout();

				MenuItem = arrSubCustumMenu.ToArray();
				m_arrMenuItem = arrInfo.ToArray();
			}
		}

		/// <summary>
		/// Sets the keyboard tab order. The counter restarts at 0 for each group because TabIndex
		/// is compared only among controls that share a parent.
		/// </summary>
		private void SetTabIndex()
		{
			int index;

			index = 0;
			this.btn3dOutput.TabIndex = index++;
			this.btnLog.TabIndex = index++;
			this.splitChart.TabIndex = index++;
			this.ckbLogY.TabIndex = index++;
			this.btnOpenSetting.TabIndex = index++;
			this.pnlSlope.TabIndex = index++;
			this.pnlMainSetting.TabIndex = index++;
			this.ckbLogX.TabIndex = index++;
			this.pnlGraphSwitch.TabIndex = index++;
			this.pnlPointSet.TabIndex = index++;
			this.dgvFileList.TabIndex = index++;
			this.grpDebug.TabIndex = index++;

			index = 0;
			// Tab order of the slope-panel buttons: up, left, down, right, then reset and the
			// rotation-assist checkbox.
			this.btnUp.TabIndex = index++;
			this.btnLeft.TabIndex = index++;
			this.btnDown.TabIndex = index++;
			this.btnRight.TabIndex = index++;
			this.btnReset.TabIndex = index++;
			this.ckbRotAssist.TabIndex = index++;

			index = 0;
			// Tab order of the main-setting panel: from close, through the plot maximum, display
			// mode and range fields, to the set button.
			this.btnCloseSetting.TabIndex = index++;
			this.ntbPlotMax.TabIndex = index++;
			this.rdbDisplayAll.TabIndex = index++;
			this.rdbDisplayRange.TabIndex = index++;
			this.pnlDisplayRange.TabIndex = index++;
			this.ntbRangeStart.TabIndex = index++;
			this.ntbRangeLast.TabIndex = index++;
			this.btnResetRange.TabIndex = index++;
			this.btnSetSetting.TabIndex = index++;

			index = 0;
			this.ntbDisplayStart.TabIndex = index++;
			this.ntbDisplayLast.TabIndex = index++;

			index = 0;
			this.ckbSwitchPointPick.TabIndex = index++;
			this.ckbSwitchTransmittance.TabIndex = index++;

			index = 0;
			this.ntbPoint.TabIndex = index++;
			this.btnSetPoint.TabIndex = index++;
			this.btnOutput.TabIndex = index++;

			index = 0;
			this.cmbDebugCommand.TabIndex = index++;
			this.btnDebugSend.TabIndex = index++;
			this.ntbDebugPoint.TabIndex = index++;
			this.dgvDebugSendData.TabIndex = index++;

		}
	}
}
