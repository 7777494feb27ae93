/*
 * Runs the main window: loads image files and an optional mask, splits the image into indexed
 * pixel coordinate sets from the entered geometry, builds one histogram per set, and marks pixels
 * whose fluctuation exceeds a threshold. btnStart_Click copies inputs into fields, and
 * StartProcess runs funcStart on a progress dialog worker; funcStart loads data, rebuilds
 * coordinates only when geometry changed, fills the histograms and ends in funcSet, which renders
 * the picture. btnSet_Click reruns funcSet alone, tsmiOutput_Click saves the mask, and
 * btnReflect_Click sends it to the parent process. Worker and UI code share the data fields, so
 * each long step locks the controls first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;

using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using clsImgAggrPrj;

using RemoteTrance;
using RemoteTranceObject;

using SAngler;

namespace AzimuthalIntensityHistogram
{
	public partial class fmMain : Form
	{
		// Application
		private const string APP_NAME = "Azimuthal Intensity Histogram";
		private const string APP_VERSION = "0.0.16";

		/// <summary>
		/// Client size used by InitControl; debug mode widens the form to 1480 so the log box and
		/// PID field on the right become visible.
		/// </summary>
		private const int FORM_WIDTH = 1280;
		private const int FORM_HEIGHT = 720;

		// æãç≈ëÂî{ó¶
		private const int PBX_MAIN_MAX_SCALE = 7000;

		// TotalMemory çXêVÉrÉbÉgêî
		private const int TOTALMEMORY_UPDATE = 3000;

		// åÛï‚îÕàÕ
		private int PBX_MAIN_MIN_SCALE = 100;

		/// <summary>
		/// Placeholder text that every label setter shows when its bDef flag is true or no data is
		/// loaded yet.
		/// </summary>
		private const string DEF_STR = "---";
		/// <summary>
		/// Looked up in the application folder by InitControl; when it cannot be loaded the pixel
		/// pitch list falls back to the built-in pitch string.
		/// </summary>
		private const string XML_SYSTEM = "system.xml";

		// ä«óùÉtÉ@ÉCÉãägí£éq
		private readonly string[] IMAGE_EXTENSION = new string[] { "tif", "cbf", "osc" ,"stl"};

		// ÉeÅ[ÉuÉãÉCÉìÉfÉbÉNÉXíËêî
		private enum emLevelTableColumn
		{
			Color = 0,
			Level,
			Value
		}

		// JOBä÷òA

		// è¡ãééËíiÅiãNìÆéûÇ…éÊìæÇ≈Ç´ÇÈÇÊÇ§Ç…ÇµÇΩÇÊÇ§Ç»ÉèÅ[ÉLÉìÉOÉfÉBÉåÉNÉgÉäÅj
		private static readonly string WORKING_FOLDER = "AihTmp" + Path.DirectorySeparatorChar;
		/// <summary>
		/// Set only when working-image mode is on; the summed image and its .dat dump are written
		/// here and may be deleted when the form closes.
		/// </summary>
		private string _sWorkingPath = "";
		private string _sWorkingFileHeader = "";

		// ï€ë∂ÉtÉHÉãÉç
		private readonly Color COLOR_THRESHOLD = Color.Gold;

		// ïœêî
		private DoWorkEventHandler _befDoWork;              // äÆóπÉCÉxÉìÉg
		/// <summary>
		/// Mirrors the rows of dgvImage after a drop; rebuilt from the grid each time so dropped
		/// files merge with the files already listed.
		/// </summary>
		private List<string> _arrEntryFile = null;          // dgv_LdData ìoò^ÉfÅ[É^

		/// <summary>
		/// When true, multi-file runs write their combined data to the working folder, and closing
		/// the form offers to delete that folder.
		/// </summary>
		private bool _bWorkingImage = false;              // çÏã∆âÊëúä«óù
		private bool _bDebug = true;
		/// <summary>
		/// Application folder with a trailing separator; config, system file, companion executables
		/// and the working folder are all resolved against it.
		/// </summary>
		private string _sCurrentPath = "";                      // åªç›Ç≈Ç»ÇË
		private string _sStatusMsg = "";

		private string _sProcessName = "";
		private string _sProcessMarshal = "";
		private string _sMaskFile = "";

		/// <summary>
		/// Describes the loaded image size for mouse hit tests and the minimum zoom; recreated with
		/// every rendered bitmap.
		/// </summary>
		private clsShowImg _cShow = null;
		/// <summary>
		/// Owns the drawing surface, transform matrix and margins of the main picture; disposed and
		/// replaced on every render, so callers must not hold it across a run.
		/// </summary>
		private clsImageFunc _cPictImage = null;            // âÊëúÇÃä«óù
		/// <summary>
		/// Holds the loaded pixel data, mask and colour levels; replaced on each Start and updated
		/// in place when a mask is saved.
		/// </summary>
		private clsDataIntensity _cIntensity = null;        // âÊëúÉfÅ[É^îzóÒÇµÇ›
		/// <summary>
		/// Pixel coordinate sets, one per index; reused across runs while CheckCoordinateInfo
		/// reports the same geometry and image size.
		/// </summary>
		private clsImageCoordinate _cCoordinate = null;     // âÊëúç¿ïW

		/// <summary>
		/// One entry per coordinate index, including empty ones, so a list position always equals
		/// the coordinate index used by _cCoordinate.
		/// </summary>
		private List<clsHistogram> _arrHistogram = null;
		/// <summary>
		/// Distinct pixels whose fluctuation exceeded _dDataThreshold in the last funcSet run;
		/// these are drawn in COLOR_THRESHOLD and added to the mask on save.
		/// </summary>
		private List<Point> _arrThresholdCoord = null;
		/// <summary>
		/// Becomes true only after a mask file was saved successfully; sending the mask to the
		/// parent process is offered only then.
		/// </summary>
		private bool _bChangeMask = false;

		private clsAzConfigPrc _cAzPrc = null;

		// ç≈å„é¿çsï‚ê≥èÓïÒÇÃï€ê∏óp

		// åƒÇ—èoÇµÉpÉâÉÅÅ[É^â∫ÇÃèÓïÒÅ@
		private stCoordinateInfo _stBefCoordInfo;

		// ProcessControl
		private int _iPid = 0;

		/// <summary>
		/// True only when both Process= and Marshal= arguments were given; the window is then
		/// placed at the Location= argument instead of being centred.
		/// </summary>
		private bool _bExternal = false;
		private int _iParentPID = 0;
		private Point _pLocation;
		/// <summary>
		/// Picks the target application named in the reflect button, the window title and the
		/// confirmation prompts.
		/// </summary>
		private bool _bFlounder = false;
		/// <summary>
		/// Last calibration path loaded successfully, so retyping or re-dropping the same path does
		/// not reload it.
		/// </summary>
		private string _sBeforeText = "";

		// MainPicture
		private int _iMainScale = 100;
		/// <summary>
		/// Last scale pushed to the scale controls; starts at -1 so the first SetMainScale call
		/// always writes them.
		/// </summary>
		private int _iMainBeforeScale = -1;
		/// <summary>
		/// True while a left-button drag is panning the picture; MouseMove moves the image by the
		/// offset from _posMainLastMsPos.
		/// </summary>
		private bool _bMsCapMain = false;
		/// <summary>
		/// First and last histogram indices that hold data, zero based; the index track bar shows
		/// them plus one.
		/// </summary>
		private int _iIndexStart = -1;
		private int _iIndexLast = -1;
		private Point _posMainLastMsPos = new Point();

		/// <summary>
		/// Threshold of the last successful funcSet; Cancel or Abort of a run copies it back into
		/// _dDataThreshold so the shown value matches the drawn markers.
		/// </summary>
		private double _dBefThreshold = 1.0;
		private double _dDataThreshold = 1.0;

		// PixPitch
		private stComboInfo[] _arrPixPitch = null;

		/// <summary>
		/// Transform kept from the disposed picture object so the next SetImage restores the same
		/// zoom and pan instead of resetting the view.
		/// </summary>
		private Matrix _mtxPrev = null;

		// ÉpÉâÊç¿ïW
		private PointF _pfCenter = new PointF();
		/// <summary>
		/// Geometry copied from the controls by SetParamControl; the worker reads these fields, not
		/// the controls, so edits after Start take effect only on the next Start.
		/// </summary>
		private double _dDistance = 0;
		private double _dWavelength = 0;
		private double _dHorizontal = 0;
		private double _dVertical = 0;
		private double _dPixWidth = 0;
		private double _dPixHeight = 0;
		/// <summary>
		/// Fraction from the selected pitch entry, for example 0.25 for the "1 / 4" entry.
		/// </summary>
		private double _dPixPitch = 0;

		// É¢Å[C¶Ýó
		// BackgroundWorkerópï
		private object _workerAugument = null;
		/// <summary>
		/// When true, progress values are turned into percent of _iProcessMax before they reach the
		/// status bar.
		/// </summary>
		private bool _bProcessPercent = false;      // í èÌï‚ê≥åWêî 1: äÑçáÅC0: íºê⁄
		private int _iProcessMax = 0;
		private int _iProcessCurrent = 0;
		private object _objResult = null;
		/// <summary>
		/// Re-entry guard for progress handling; a progress call that arrives while one is being
		/// shown is dropped.
		/// </summary>
		private bool _bProgressAction = false;      // True:è àóíÜ/ÉçÉbÉNÅC False:èàóâ¬

		private bool _bTrace = false;
		/// <summary>
		/// Current enabled state of the reflect button, kept by btnReflect_SetEnable; closing the
		/// form offers to send the mask only while it is true.
		/// </summary>
		private bool _bOutputChange = false;        // èoóÕêÊïœçX True: èoóÕêÊïœçXÅCfalse:ïœçXñ≥Çµ

		public fmMain(string[] args)
		{
			// The designer controls must exist first, because SetStartingMode already writes each
			// argument into txtLog.
			InitializeComponent();
			// Arguments are parsed before Init because Init and InitControl read the debug,
			// external and location flags set here.
			SetStartingMode(args);
			Init();
		}

		// èâä˙âª
		private void Init()
		{
			// Both lists start empty, so index and threshold handlers that check Count do nothing
			// before the first run.
			_arrHistogram = new List<clsHistogram>();
			_arrThresholdCoord = new List<Point>();

			_sCurrentPath = Application.StartupPath;
			_sCurrentPath += Path.DirectorySeparatorChar;
			Process pMyself = Process.GetCurrentProcess();

			// Only the process id is kept; it is shown in the debug title.
			if (pMyself != null)
			{
				_iPid = pMyself.Id;
				pMyself.Dispose();
				pMyself = null;
			}

			_cAzPrc = new clsAzConfigPrc();
			// A missing or unreadable config is ignored and the defaults of _cAzPrc stay in use,
			// including the initial threshold read by InitControl.
			try
			{
				if (_cAzPrc.CheckConfig(_sCurrentPath))
				{
					_cAzPrc.loadConfig(_sCurrentPath);
				}
			}
			catch (Exception) { }

			_arrEntryFile = new List<string>();

			// Must run after _sCurrentPath is set, since it looks for companion executables in
			// that folder.
			SetWorkingSetting();

			// InitControl sets control values before InitEvent attaches handlers, so those initial
			// assignments trigger none of the form's own ValueChanged handlers.
			InitControl();
			SetTabIndex();

			InitEvent();
		}

		private void SetStartingMode(string[] args)
		{
			string sBuff = "";

			// The field initialiser of _bDebug is overridden here, so debug mode needs an explicit
			// Debug= argument greater than zero.
			_bDebug = false;

			_bExternal = false;

			int iBuff = 0;

			// Each argument is a Key=value pair matched by its prefix; unknown arguments are only
			// logged. For example ParentPID=1234 sets _iParentPID, and Flounder=0 leaves the flag
			// false.
			foreach (string arg in args)
			{
				if (Regex.IsMatch(arg, "^ParentPID="))
				{
					sBuff = arg.Replace("ParentPID=", "").Trim();
					iBuff = 0;
					if (int.TryParse(sBuff, out iBuff))
					{
						// A value that does not parse leaves _iParentPID at 0, which later
						// disables sending the mask.
						_iParentPID = iBuff;
					}
				}
				else if (Regex.IsMatch(arg, "^Flounder="))
				{
					sBuff = arg.Replace("Flounder=", "").Trim();
					iBuff = 0;
					if (int.TryParse(sBuff, out iBuff))
					{
						if (iBuff > 0)
						{
							_bFlounder = true;
						}
					}
				}
				else if (Regex.IsMatch(arg, "^Process="))
				{
					sBuff = arg.Replace("Process=", "").Trim();
					_sProcessName = sBuff;
				}
				else if (Regex.IsMatch(arg, "^Marshal="))
				{
					sBuff = arg.Replace("Marshal=", "").Trim();
					_sProcessMarshal = sBuff;
				}
				else if (Regex.IsMatch(arg, "^Location="))
				{
					sBuff = arg.Replace("Location=", "").Trim();
					// Expects "x,y"; see GetLocation for how each part is parsed.
					_pLocation = GetLocation(sBuff);
				}
				else if (Regex.IsMatch(arg, "^MaskFile="))
				{
					sBuff = arg.Replace("MaskFile=", "").Trim();
					_sMaskFile = sBuff;
				}
				else if (Regex.IsMatch(arg, "^Debug="))
				{
					sBuff = arg.Replace("Debug=", "").Trim();
					iBuff = 0;
					if (int.TryParse(sBuff, out iBuff))
					{
						if (iBuff > 0)
						{
							_bDebug = true;
						}
					}
				}

				txtLog_AddText(arg);
			}

			// External mode needs both the process name and the marshal name, because SendMaskFile
			// passes both to StartClientChannel.
			if (_sProcessName.Length > 0 && _sProcessMarshal.Length > 0)
			{
				_bExternal = true;
			}
		}

		// ÉRÉìÉgÉçÅ[Éãèâä˙âª
		private void InitControl()
		{
			string sTitle = APP_NAME + " " + APP_VERSION;

			if (_bFlounder)
			{
				sTitle += " FLOUNDER Ver.";
			}

			if (_bDebug)
			{
				sTitle += string.Format(" -DEBUG [PID: {0}]", _iPid);
			}

			this.Text = sTitle;
			this.Width = FORM_WIDTH;
			if (_bDebug)
			{
				this.Width = 1480;
			}
			this.Height = FORM_HEIGHT;

			// StartPosition is set again here because the designer value is CenterScreen; Manual
			// is required for the Location assignment to be honoured.
			if (_bExternal)
			{
				StartPosition = FormStartPosition.Manual;
				this.Location = _pLocation;
			}
			else
			{
				StartPosition = FormStartPosition.CenterScreen;
			}

			string sApp = "Apply to ";
			if (_bFlounder)
			{
				sApp += "FLOUNDER";
			} else
			{
				sApp += "SAngler";
			}
			btnReflect.Text = sApp;

			clsGuiUtil.dgv_Clear(dgvImage);
			// Prefills the mask box with the MaskFile= argument, empty when none was given.
			txtMask_SetText(_sMaskFile);
			txtCal.Text = "";
			// Set stays disabled until a Start run has produced coordinates; btnStart_Click
			// enables it.
			btnSet.Enabled = false;

			lblImgExtension.Visible = _bDebug;
			lblImgExtension_SetText("",true);
			txtParentPid.Enabled = _bDebug;
			txtParentPid.Text = "";
			// âÊëúê›íË

			// æãî{ó¶ê›íË
			nudScale.Maximum = PBX_MAIN_MAX_SCALE;
			nudScale.Minimum = PBX_MAIN_MIN_SCALE;
			nudScale.Increment = 1;
			nudScale.DecimalPlaces = 0;
			nudScale.Value = 100;

			// Geometry boxes accept any decimal; zero is rejected later by CheckEntryCondition,
			// while negative values pass.
			nudCenterX.Maximum = decimal.MaxValue;
			nudCenterX.Minimum = decimal.MinValue;
			nudCenterX.DecimalPlaces = 5;
			nudCenterX.Increment = 1;
			nudCenterX.Value = 0;

			nudCenterY.Maximum = decimal.MaxValue;
			nudCenterY.Minimum = decimal.MinValue;
			nudCenterY.DecimalPlaces = 5;
			nudCenterY.Increment = 1;
			nudCenterY.Value = 0;


			nudDistance.Maximum = decimal.MaxValue;
			nudDistance.Minimum = decimal.MinValue;
			nudDistance.DecimalPlaces = 5;
			nudDistance.Increment = 1;
			nudDistance.Value = 0;

			nudWavelength.Maximum = decimal.MaxValue;
			nudWavelength.Minimum = decimal.MinValue;
			nudWavelength.DecimalPlaces = 5;
			nudWavelength.Increment = 1;
			nudWavelength.Value = 0;

			// Tilts are limited to the range -90 to 90.
			nudHorizontal.Maximum = 90;
			nudHorizontal.Minimum = -90;
			nudHorizontal.DecimalPlaces = 5;
			nudHorizontal.Increment = 1;
			nudHorizontal.Value = 0;

			nudVertical.Maximum = 90;
			nudVertical.Minimum = -90;
			nudVertical.DecimalPlaces = 5;
			nudVertical.Increment = 1;
			nudVertical.Value = 0;

			nudPixWidth.Maximum = decimal.MaxValue;
			nudPixWidth.Minimum = decimal.MinValue;
			nudPixWidth.DecimalPlaces = 3;
			nudPixWidth.Increment = 1;
			nudPixWidth.Value = 0;

			nudPixHeight.Maximum = decimal.MaxValue;
			nudPixHeight.Minimum = decimal.MinValue;
			nudPixHeight.DecimalPlaces = 3;
			nudPixHeight.Increment = 1;
			nudPixHeight.Value = 0;

			// Zero is allowed here, but CheckEntryThreshold rejects values that are not positive
			// before Set runs.
			nudDataThreshold.Maximum = decimal.MaxValue;
			nudDataThreshold.Minimum = 0;
			nudDataThreshold.DecimalPlaces = 3;
			nudDataThreshold.Increment = (decimal)0.1;
			nudDataThreshold.Value = (decimal)this._cAzPrc.AzConf.Threshold;

			InitChart();

			clsConfigProcess cConf = new clsConfigProcess();
			// Fallback pitch list used when the system file cannot be loaded; InitPixPitch turns
			// it into selectable fractions.
			string sPitch = "5, -3";
			if (cConf.loadSystem(_sCurrentPath + XML_SYSTEM))
			{
				sPitch = cConf.SYSTEM_INFO.PixPitch;
			}
			InitPixPitch(sPitch);
			cmbPixPitch_SetItem();
			cConf = null;

			// The handler is called by hand because InitEvent has not attached it yet, and
			// lblPitch would otherwise stay unset.
			cmbPixPitch.SelectedIndex = 0;
			cmbPixPitch_SelectedIndexChanged(null, null);

			// Every info label starts with its placeholder text until a run finishes.
			lblActPos_SetText(0, 0, true);
			lblDataIntensity_SetText(0.00,true);
			clsGuiUtil.lblFileNum_SetText(lblImageFileNum, 0,true);
			SetDataInfo(true);
			SetCircleInfo(null,0,null,true);

			// Must match nudScale limits, since both handlers only copy a value across when it
			// lies inside the other control's range.
			tbScale.Maximum = PBX_MAIN_MAX_SCALE;
			tbScale.Minimum = PBX_MAIN_MIN_SCALE;
			tbScale.Value = 100;

			// The index bar stays hidden until StartProcess or AfterOutput knows the range of
			// indices with data.
			pnlIndex_SetVisible(false);

			_bOutputChange = false;
			btnReflect_SetEnable(false);

			tsProgress_Visible(false);
			tsStatus_SetText("");

			// ToolTip
			ttpBtn.InitialDelay = 1000;
			ttpBtn.ReshowDelay = 1000;
			ttpBtn.AutoPopDelay = 10000;
			ttpBtn.ShowAlways = true;

			ttpBtn.SetToolTip(btnImageBrowse, "Browse");
			ttpBtn.SetToolTip(btnMaskBrowse, "Browse");
			ttpBtn.SetToolTip(btnCalBrowse, "Browse");

			// Timer.Interval is in milliseconds, so the memory label refreshes every three
			// seconds; it stays blank outside debug mode.
			tmMemory.Interval = TOTALMEMORY_UPDATE;
			tmMemory.Enabled = true;
		}

		private void SetWorkingSetting()
		{
			string sSAngler = _sCurrentPath + "SAngler.exe";
			string sFlounder = _sCurrentPath + "Flounder.exe";

			// Either companion executable in the application folder, or debug mode, turns on
			// writing of working images.
			if (clsCommonUtil.chkFileExists(sSAngler))
			{
				_bWorkingImage = true;
			}
			else if (clsCommonUtil.chkFileExists(sFlounder))
			{
				_bWorkingImage = true;
			}

			if (_bDebug)
			{
				_bWorkingImage = true;
			}

			if (_bWorkingImage)
			{
				_sWorkingPath = _sCurrentPath + WORKING_FOLDER;
			}
		}
		// ÉOÉâÉtÇÃèâä˙âª
		private void InitChart()
		{
			chtHistogram.Series.Clear();
			chtHistogram.Legends.Clear();
		}

		// PixPitchÇÃèâä˙âª

		private void InitPixPitch(string sPitch)
		{
			// Non-negative entries set the count of fractions, and later ones overwrite earlier
			// ones; negative entries name denominators to leave out. For "5, -3": iMax is 5 and -3
			// is excluded, giving four entries: 1 / 1, 1 / 2, 1 / 4 and 1 / 5.
			string[] arrPitch = sPitch.Split(',');
			List<int> lstNeg = new List<int>();
			lstNeg.Clear();

			int iMax = -1;

			for (int i = 0; i < arrPitch.Length; i++)
			{
				int iTmp = -1;
				if (Int32.TryParse(arrPitch[i], out iTmp))
				{
					if (iTmp < 0)
					{
						lstNeg.Add(iTmp);
					}
					else
					{
						iMax = iTmp;
					}
				}
			}

			// The array size assumes each negative entry lies between 1 and iMax in magnitude, so
			// that every excluded denominator removes exactly one slot.
			_arrPixPitch = new stComboInfo[iMax - lstNeg.Count];
			int iCnt = 0;
			for (int i = 0; i < iMax; i++)
			{
				int iDiv = 0;
				// iDiv reaches lstNeg.Count only when no negative entry matches i + 1; a match
				// breaks early and the denominator is skipped.
				for (int ii = 0; ii < lstNeg.Count; ii++)
				{
					int iNeg = (int)(Math.Abs(lstNeg[ii]));
					if (i + 1 == iNeg)
					{
						break;
					}
					iDiv++;
				}

				if (iDiv >= lstNeg.Count)
				{
					_arrPixPitch[iCnt] = new stComboInfo();
					_arrPixPitch[iCnt].sName = "1 / " + (i + 1).ToString();
					// The combo index equals the array index, so SetParamControl and
					// cmbPixPitch_SelectedIndexChanged can read _arrPixPitch[SelectedIndex]
					// directly.
					_arrPixPitch[iCnt].dValue = 1.0 / (i + 1);
					iCnt += 1;
				}
			}
		}

		// Event
		private void InitEvent()
		{
			this.btnStart.Click += new EventHandler(btnStart_Click);
			this.btnMaskClear.Click += new EventHandler(btnMaskClear_Click);
			this.btnImageClear.Click += new EventHandler(btnImageClear_Click);
			this.btnHome.Click += new EventHandler(btnHome_Click);
			btnSet.Click += new EventHandler(btnSet_Click);
			btnReflect.Click += new EventHandler(btnReflect_Click);
			// The three browse buttons share one handler, which tells them apart by control name,
			// so a renamed button would fall through its switch.
			this.btnImageBrowse.Click += new EventHandler(btnFileBrowse_Click);
			this.btnMaskBrowse.Click += new EventHandler(btnFileBrowse_Click);
			this.btnCalBrowse.Click += new EventHandler(btnFileBrowse_Click);
			btnOutput.Click += new EventHandler(tsmiOutput_Click);

			this.dgvImage.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.dgvImage.Leave += new EventHandler(clsGuiUtil.control_Leave);
			this.dgvImage.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
			this.dgvImage.DragDrop += new DragEventHandler(dgvImage_DragDrop);

			this.txtMask.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.txtMask.Leave += new EventHandler(clsGuiUtil.control_Leave);
			this.txtMask.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
			this.txtMask.DragDrop += new DragEventHandler(this.txtFile_DragDrop);

			this.txtCal.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.txtCal.Leave += new EventHandler(clsGuiUtil.control_Leave);
			this.txtCal.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
			this.txtCal.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
			txtCal.TextChanged += new EventHandler(txtCal_TextChanged);

			this.nudCenterX.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudCenterX.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudCenterY.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudCenterY.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudDistance.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudDistance.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudWavelength.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudWavelength.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudHorizontal.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudHorizontal.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudVertical.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudVertical.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudPixWidth.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudPixWidth.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			this.nudPixHeight.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudPixHeight.Leave += new EventHandler(clsGuiUtil.ntb_Leave);

			this.nudDataThreshold.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudDataThreshold.Leave += new EventHandler(clsGuiUtil.ntb_Leave);

			// The four scale and index handlers are detached and re-attached around every
			// programmatic change, so each detach must be paired with an attach or the control
			// goes dead.
			this.nudIndex.ValueChanged += new EventHandler(nudIndex_ValueChanged);
			this.nudIndex.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudIndex.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			nudScale.ValueChanged += new EventHandler(nudScale_ValueChanged);
			this.nudScale.Enter += new EventHandler(clsGuiUtil.control_Enter);
			this.nudScale.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			this.cmbPixPitch.SelectedIndexChanged += new EventHandler(cmbPixPitch_SelectedIndexChanged);
			tsmiClose.Click += new EventHandler(this.tsmiClose_Click);
			tsmiOutput.Click += new EventHandler(this.tsmiOutput_Click);
			tsmiAbout.Click += new EventHandler(this.tsmiAbout_Click);

			tsmiSetting.Click +=new EventHandler(this.tsmiSetting_Click);
			
			pbxMain.MouseWheel += new MouseEventHandler(this.pbx_MouseWheel);
			pbxMain.MouseCaptureChanged += new EventHandler(this.pbxMain_MouseCaptureChanged);
			pbxMain.MouseDown += new MouseEventHandler(this.pbxMain_MouseDown);
			pbxMain.MouseEnter += new EventHandler(this.pbxMain_MouseEnter);
			pbxMain.MouseMove += new MouseEventHandler(this.pbxMain_MouseMove);
			pbxMain.MouseUp += new MouseEventHandler(this.pbxMain_MouseUp);

			tmMemory.Tick += new EventHandler(tmMemory_Tick);

			// FormClosing can cancel the close and may send the mask; FormClosed releases the data
			// and may delete the working folder.
			FormClosing += new FormClosingEventHandler(fmMain_FormClosing);
			FormClosed += new FormClosedEventHandler(fmMain_FormClosed);
		}

		private void SetTabIndex()
		{
			// Tab order is numbered from zero inside each container, so every group restarts the
			// counter.
			int iIndex = 0;
			grpCondition.TabIndex = iIndex++;
			pnlDataThreshold.TabIndex = iIndex++;
			btnStart.TabIndex = iIndex++;
			btnOutput.TabIndex = iIndex++;
			btnReflect.TabIndex = iIndex++;
			pnlDataInfo.TabIndex = iIndex++;
			pnlScale.TabIndex = iIndex++;
			pnlIndex.TabIndex = iIndex++;

			iIndex = 0;
			pnlImage.TabIndex = iIndex++;
			pnlMask.TabIndex = iIndex++;
			btnMaskClear.TabIndex = iIndex++;
			pnlCal.TabIndex = iIndex++;
			nudCenterX.TabIndex = iIndex++;
			nudCenterY.TabIndex = iIndex++;
			nudDistance.TabIndex = iIndex++;
			nudWavelength.TabIndex = iIndex++;
			nudHorizontal.TabIndex = iIndex++;
			nudVertical.TabIndex = iIndex++;
			nudPixWidth.TabIndex = iIndex++;
			nudPixHeight.TabIndex = iIndex++;
			cmbPixPitch.TabIndex = iIndex++;


			iIndex = 0;
			nudDataThreshold.TabIndex = iIndex++;
			btnSet.TabIndex = iIndex++;

			iIndex = 0;
			dgvImage.TabIndex = iIndex++;
			btnImageBrowse.TabIndex = iIndex++;
			btnImageClear.TabIndex = iIndex++;

			iIndex = 0;
			txtMask.TabIndex = iIndex++;
			btnMaskBrowse.TabIndex = iIndex++;

			iIndex = 0;
			tbScale.TabIndex = iIndex++;
			nudScale.TabIndex = iIndex++;

			iIndex = 0;
			tbIndex.TabIndex = iIndex++;
			nudIndex.TabIndex = iIndex++;

		}

		private Point GetLocation(string sLocation)
		{
			// Splits "x,y" on the comma; a part that does not parse becomes 0, so "100,abc" gives
			// (100, 0).
			string[] arrLoc = sLocation.Split(',');
			int iX = 0;
			int iY = 0;
			int iBuff = 0;
			if (int.TryParse(arrLoc[0], out iBuff))
			{
				iX = iBuff;
			}
			if (int.TryParse(arrLoc[1], out iBuff))
			{
				iY = iBuff;
			}

			return new Point(iX, iY);
		}

		private bool CheckEntryCondition(ref string retErr)
		{
			// Every failed check appends its own line, so the user sees all missing inputs at once
			// rather than one per attempt.
			bool bRet = true;
			retErr = "";

			// âÊëúÉtÉ@ÉCÉãÇÃíÆìoò^É`ÉFÉbÉN
			if (dgvImage.Rows.Count == 0)
			{
				bRet = false;
				retErr += " - Please entry the image file..\r\n";
			}

			// DistanceÇÃÉ`ÉFÉbÉN
			if ((double)nudDistance.Value == 0)
			{
				bRet = false;
				retErr += " - Please entry the distance.\r\n";
			}

			// WavelengÉ`ÉFÉbÉN
			if ((double)nudWavelength.Value == 0)
			{
				bRet = false;
				retErr += " - Please entry the wavelength.\r\n";
			}

			// PixWidthÉ`ÉFÉbÉN
			if ((double)nudPixWidth.Value == 0)
			{
				bRet = false;
				retErr += " - Please entry the pixwidth.\r\n";
			}

			// PixHeightÉ`ÉFÉbÉN
			if ((double)nudPixHeight.Value == 0)
			{
				bRet = false;
				retErr += " - Please entry the pixheight.\r\n";
			}

			// PitchÉ`ÉFÉbÉN
			if (cmbPixPitch.SelectedIndex < 0)
			{
				bRet = false;
				retErr += " - Please select the PixPitch.\r\n";
			}

			return bRet;
		}

		private bool CheckEntryThreshold(ref string retErr)
		{
			bool bRet = true;
			retErr = "";

			// é¸íIã≠ìxÉ`ÉFÉbÉN
			if ((double)nudDataThreshold.Value <= 0)
			{
				bRet = false;
				retErr = "- The entry Threshold data is invalid.\t";
			}
			return bRet;
		}

		private bool CheckEntryDataLoad(string sFile, ref string retErr)
		{
			bool bRet = true;

			// ÉtÉ@ÉCÉãÇÃçÏê¨Ç≥ÇÍÇƒÇ¢ÇÈÇ©ÇÃÉ`ÉFÉbÉN
			if (sFile.Length == 0)
			{
				bRet = false;
				retErr = "- Please entry the load data file.";
			}
			// ÉtÉ@ÉCÉãÇÃêÆçáê´Çä˘Ç…É`ÉFÉbÉN
			else if (!clsCommonUtil.chkFileExists(sFile))
			{
				bRet = false;
				retErr = string.Format("- The entry data file is invalid.\r\n\r\n[{0}]\r\n",sFile);
			}
			else
			{
				// The extension is compared with IMAGE_EXTENSION exactly, so upper-case extensions
				// such as TIF are rejected.
				string sExt = clsCommonUtil.getFileExtension(sFile);
				sExt = sExt.Replace(".", "");
				if (Array.IndexOf(IMAGE_EXTENSION, sExt) < 0)
				{
					bRet = false;
					retErr = string.Format("- The entry data file extension is wrong.\r\n\r\n[{0}]\r\n",sFile);
				}
			}

			return bRet;
		}

		private bool CheckCoordinateInfo(PointF pfCenter, double dDistance, double dWavelength, double dHorizontal, double dVertical,
								double dPixWidth, double dPixHeight, double dPixPitch, int iImageWidth, int iImageHeight)
		{
			// Returns true only when all ten values equal the ones stored when _cCoordinate was
			// last built, which lets funcStart reuse the existing coordinate sets.
			bool bRet = true;

			if (pfCenter != _stBefCoordInfo.Center)
			{
				bRet = false;
			}
			if (dDistance != _stBefCoordInfo.Distance)
			{
				bRet = false;
			}
			if (dWavelength != _stBefCoordInfo.Wavelength)
			{
				bRet = false;
			}
			if (dHorizontal != _stBefCoordInfo.Horizontal)
			{
				bRet = false;
			}
			if (dVertical != _stBefCoordInfo.Vertical)
			{
				bRet = false;
			}
			if (dPixWidth != _stBefCoordInfo.PixWidth)
			{
				bRet = false;
			}
			if (dPixHeight != _stBefCoordInfo.PixHeight)
			{
				bRet = false;
			}
			if (dPixPitch != _stBefCoordInfo.PixPitch)
			{
				bRet = false;
			}
			if (iImageWidth != _stBefCoordInfo.ImageWidth)
			{
				bRet = false;
			}
			if (iImageHeight != _stBefCoordInfo.ImageHeight)
			{
				bRet = false;
			}
			return bRet;
		}

		private bool CheckOutputMask(ref string retErr)
		{
			bool bRet = true;
			retErr = "";

			// Saving is refused when the last threshold run found no pixels, because the mask
			// would then gain nothing.
			if (_arrThresholdCoord.Count == 0)
			{
				retErr += "- New masked pixel could not be added because no abnormal pixel values are found according to the current threshold.\r\n";
				bRet = false;
			}
			return bRet;
		}

		// çÏã∆âÊëúÇÃçÌèú
		private bool DeleteWorkingImage(ref string retErr)
		{
			bool bRet = true;
			retErr = "";

			// Deletes only in working-image mode and only when the folder exists; exceptions are
			// turned into the returned message.
			if (_bWorkingImage)
			{
				if (clsCommonUtil.chkDirExists(_sWorkingPath))
				{
					try
					{
						string sMsg = "";
						bRet = clsCommonUtil.deleteDirectory(_sWorkingPath, true, ref sMsg);
						if (!bRet)
						{
							retErr = "- " + sMsg + "\r\n";
						}
					}
					catch (Exception ex)
					{
						retErr = "- " + ex.Message + "\r\n";
						bRet = false;
					}
				}
			}

			return bRet;
		}
		// çÏã∆ópÉtÉHÉãÉçÇê∂ê¨
		private bool CreateWorkingFolder(ref string retErr)
		{
			retErr = "";
			bool bRet = true;
			if (!clsCommonUtil.chkDirExists(_sWorkingPath))
			{
				bRet = clsCommonUtil.createDirectory(_sWorkingPath, ref retErr);
			}

			return bRet;
		}

		private string SetWorkingFileHeader()
		{
			string sHeader = "";
			bool bLoop = true;

			while (bLoop)
			{
				// The name is the current date and time down to milliseconds with "_sum" appended;
				// the loop repeats until no .tif with that name exists, so two outputs never share
				// one file name.
				sHeader = clsCommonUtil.getDate("yyyyMMdd", "HHmmssfff").Replace(" ", "") + "_sum";
				if (!clsCommonUtil.chkFileExists(_sWorkingPath + sHeader + ".tif"))
				{
					bLoop = false;
				}
			}
			return sHeader;
		}

		// ÉtÉ@ÉCÉãëIë
		private bool GetFileToDialogBox(string sPath, string[] arrExt, bool bMulti,
										  ref string[] retFiles, ref string retErr)
		{
			// ÉtÉ@ÉCÉãÇ™ë¶ëIë¬Ç≥ÇÍÅAOKÇ™âüÇ≥ÇÍÇΩéûÇÕtrueÅA
			// OKÇ™âüÇ≥ÇÍÇ∏ã≠êßèIóπÇ≥ÇÍÇΩèÍçáÇÕfalseÇ∆Ç»ÇÈ

			bool bRet = false;

			string sExt = "";

			// Builds a dialog filter with one entry per extension; for {"tif", "cbf"} it gives
			// "tif file(*.tif)|*.tif|cbf file(*.cbf)|*.cbf".
			for (int i = 0; i < arrExt.Length; i++)
			{
				if (i > 0)
				{
					sExt += "|";
				}

				sExt += arrExt[i] + " file(*." + arrExt[i] + ")|*." + arrExt[i];
			}

			retFiles = null;

			if (bMulti)
			{
				bRet = clsGuiUtil.selectFileMulti(sExt, sPath, ref retFiles, ref retErr);

				if (bRet)
				{
					// Multi-selected files are sorted by path, so the grid order does not depend
					// on the click order.
					Array.Sort(retFiles);
				}
			}
			else
			{
				// Single selection still returns an array so callers handle both modes alike.
				retFiles = new string[1];
				bRet = clsGuiUtil.selectFileOne(sExt, sPath, ref retFiles[0], ref retErr);
			}
			return bRet;
		}

		// âÊëúÇÃï`âÊ
		private void DrawImage()
		{
			// PictureçÏê¨
			Bitmap bmpTmp = _cPictImage.MainBitmap();
			if (bmpTmp == null)
			{
				return;
			}

			try
			{
				// The stored matrix carries the current zoom and pan onto the freshly created
				// Graphics.
				if (_cPictImage.MainMatrix != null)
				{
					_cPictImage.MainGraphics.Transform = _cPictImage.MainMatrix;
				}

				// îwåitÉNÉäÉA
				_cPictImage.MainGraphics.Clear(pbxMain.BackColor);
				// Drawn at the origin; the transform alone decides where the image lands and how
				// large it is.
				_cPictImage.MainGraphics.DrawImage(bmpTmp, 0, 0);

				// pbxMain is refreshed only on the UI thread. When this is called from a
				// worker, the refresh is left to later UI code.
				if (!InvokeRequired)
				{
					pbxMain.Refresh();
				}

				// Tells the picture object the visible area after each redraw, so later position
				// conversions use the current box size.
				SetMainSize();
			}
			catch (Exception ex)
			{
				clsCommonUtil.showMsg("DrawImage: " + ex.Message + "\r\n" +
										" --Trace: " + ex.StackTrace);
			}


		}

		// æãî{ó¶ÅÅtbì‡ÇÃâÊëú

		private void DrawScaleImage(double dScale)
		{
			// PictureçÏê¨
			try
			{
				// dScale is a target in percent; dividing by the current percent gives the
				// relative factor, for example 300 over a current 200 gives 1.5.
				double dBase = _cPictImage.MainScale100;
				float fScale = (float)dScale / (float)dBase;

				// îwåitÉNÉäÉA
				int ix = pbxMain.Width / 2;
				int iy = pbxMain.Height / 2;
				// Zooms about the centre of the picture box, so the central point stays fixed on
				// screen.
				pbxMain_SetScale(ix, iy, fScale);
			}
			catch (Exception) { }

		}

		private void SetMainSize()
		{
			_cPictImage.SetMainShowSize(pbxMain.Width, pbxMain.Height);
		}

		// ï\é¶âÊÉTÉCÉYÇÉZÉbÉg
		private Point ConvPoint(Point pos)
		{
			// Adds the picture margins to a position from GetActualPositionToMain.
			int iX = pos.X + _cPictImage.MarginWidth;
			int iY = pos.Y + _cPictImage.MarginHeight;

			return new Point(iX, iY);
		}

		// ç≈å„ÇÃÉ}ÉEÉXç¿ïWê›íË
		private void SetMainLastMousePosition(int x, int y)
		{
			Point pTmp = new Point(x, y);
			if (_posMainLastMsPos != pTmp)
			{
				_posMainLastMsPos = pTmp;
			}
		}

		private void SetActualPosition(int x, int y)
		{
			// Does nothing before data is loaded.
			if (_cIntensity.Data == null)
			{
				return;
			}

			clsGuiUtil.BeginUpdate(this.pnlDataInfo);

			lblActPos_SetText(x, y);

			double dValue = 0;
			bool bDef = true;
			// Outside the data the intensity label shows the placeholder while the position label
			// still shows the raw coordinates; data is indexed row first as Data[y][x].
			if (x >= 0 && x < _cIntensity.DataWidth && y >= 0 && y < _cIntensity.DataHeight)
			{
				dValue = _cIntensity.Data[y][x];
				bDef = false;
			}
			lblDataIntensity_SetText(dValue, bDef);

			clsGuiUtil.EndUpdate(this.pnlDataInfo);
			pnlDataInfo.Refresh();
		}

		private void SetMainScale()
		{
			// Writes the controls only on a change, so repeated zoom steps at the same scale do
			// not rewrite them.
			_iMainScale = _cPictImage.MainScale100;
			if (_iMainBeforeScale != _iMainScale)
			{
				_iMainBeforeScale = _iMainScale;
				nudScale.Value = _iMainScale;
				tbScale.Value = _iMainScale;
			}
		}

		private void SetCalibrationFile(clsCalibration cCal)
		{
			// Called when a calibration file loads; these assignments overwrite any values typed
			// before.
			nudCenterX.Value = (decimal)cCal.Center.X;
			nudCenterY.Value = (decimal)cCal.Center.Y;
			nudDistance.Value = (decimal)cCal.Distance;
			nudWavelength.Value = (decimal)cCal.WaveLength;
			nudHorizontal.Value = (decimal)cCal.SlopeH;
			nudVertical.Value = (decimal)cCal.SlopeV;
			nudPixWidth.Value = (decimal)cCal.PixWidth;
			nudPixHeight.Value = (decimal)cCal.PixHeight;
		}

		private void SetDataInfo(bool bDef=false)
		{
			string sFile = DEF_STR;
			string sMask = DEF_STR;
			int iWidth = 0;
			int iHeight = 0;
			PointF pfCenter = new PointF();
			int iLength = 0;

			if (!bDef)
			{
				// Shows the first file and a count when there are several, for example "a.tif ...3
				// files." for three files.
				sFile = _cIntensity.Files[0];
				if (_cIntensity.Files.Length > 1)
				{
					sFile += string.Format(" ...{0} files.", _cIntensity.Files.Length);
				}

				sMask = _cIntensity.MaskFile;
				iWidth = _cCoordinate.Width;
				iHeight = _cCoordinate.Height;
				pfCenter = new PointF(_cCoordinate.Center.X, _cCoordinate.Center.Y);
				iLength = _cCoordinate.Length;
			}
			lblString_SetText(lblFile, sFile,bDef);
			lblString_SetText(lblMask, sMask, bDef);
			lblSize_SetText(iWidth, iHeight, bDef);
			lblCenter_SetText(pfCenter, bDef);

			// The stored index range is zero based; lblDataLength_SetText shows it one based.
			lblDataLength_SetText(iLength, _iIndexStart, _iIndexLast, bDef);
		}

		private void SetCircleInfo(clsHistogram cHist=null,int iCoordNum = 0,Point[] arrRemoveMaskCoord=null, bool bDef=false)
		{
			double dMax = 0;
			double dMin = 0;
			List<Point> lstMax = new List<Point>();
			List<Point> lstMin = new List<Point>();
			int iEffective = 0;
			double dAve = 0;
			double dStdDev = 0;
			double dThreshold = 0;
			int iTarget = 0;

			if (!bDef && cHist != null )
			{
				// A set whose coordinates are all masked has no data and leaves every statistic at
				// zero.
				if (cHist.DataCount > 0)
				{
					dMax = cHist.MaxData;
					dMin = cHist.MinData;
					// GetDataIndex returns histogram positions; they index the unmasked coordinate
					// list passed in, so that list must follow the same order as the histogram
					// data.
					int[] iMax = cHist.GetDataIndex(dMax);
					int[] iMin = cHist.GetDataIndex(dMin);

					for (int i = 0; i < iMax.Length; i++)
					{
						lstMax.Add(arrRemoveMaskCoord[iMax[i]]);
					}

					for (int i = 0; i < iMin.Length; i++)
					{
						lstMin.Add(arrRemoveMaskCoord[iMin[i]]);
					}

					iEffective = cHist.DataCount;
					dAve = cHist.Average;
					dStdDev = cHist.StdDev;
					dThreshold = this._dDataThreshold;
					// Counts the entries of this set whose fluctuation exceeds the current
					// threshold, shown as the target count.
					iTarget = cHist.GetCountFluctuation(dThreshold);
				}
			}

			lblDouble_SetText(lblCircleMax, dMax, bDef);
			lblDouble_SetText(lblCircleMin, dMin, bDef);
			lblCirclePos_SetText(lblMaxPos, lstMax.ToArray(),bDef);
			lblCirclePos_SetText(lblMinPos, lstMin.ToArray(), bDef);
			lblInt_SetText(lblCoordNum, iCoordNum, bDef);
			lblInt_SetText(lblEffectiveNum, iEffective, bDef);
			lblDouble_SetText(lblAverage, dAve, bDef);
			lblDouble_SetText(lblStdDev, dStdDev, bDef);
			lblDouble_SetText(lblDataThreshold, dThreshold,bDef);
			lblInt_SetText(lblTargetNum, iTarget,bDef);
		}

		// è åèì‡ÇÃç¿ïWÇ›é˙ìæ
		private Point[] GetThresholdCoord(double dThreshold)
		{
			List<Point> lstCoord = new List<Point>();
			Stopwatch sw = new Stopwatch();
			sw.Start();
			for (int i = 0; i < _arrHistogram.Count; i++)
			{
				Point[] arrCoord = GetEffectiveCoord(_cCoordinate.GetCoordinate(i));

				for (int ii = 0; ii < _arrHistogram[i].DataCount; ii++)
				{
					if (dThreshold < _arrHistogram[i].Fluctuation[ii])
					{
						if (Array.IndexOf(lstCoord.ToArray(), arrCoord[ii]) < 0)
						{
							lstCoord.Add(arrCoord[ii]);
						}
					}
				}
			}
			sw.Stop();
			sw = null;
			return lstCoord.ToArray();
		}

		// è åèì‡ÇÃç¿ïWÇ›é˙ìæ
		private Point[] funcGetThresholdCoord(object sender, DoWorkEventArgs e,double dThreshold)
		{
			// Worker-side search for over-threshold pixels across all coordinate sets; the result
			// feeds the markers, the mask file and the output check.
			BackgroundWorker bw = (BackgroundWorker)sender;

			List<Point> lstCoord = new List<Point>();

			// The dictionary answers duplicate checks quickly while lstCoord keeps first-seen
			// order; a pixel shared by several sets is kept once.
			Dictionary<Point, int> dicCoord = new Dictionary<Point, int>();

			Stopwatch sw = new Stopwatch();
			sw.Start();

			string sMsg = "Get threshold coordinate...";
			// Progress is tagged text; here it counts the histograms.
			string sArg = string.Format("<max>{0}\t<cap>{1}\t<vis>", _arrHistogram.Count, sMsg);
			bw.ReportProgress(0, sArg);
			Thread.Sleep(10);

			int i = 0;
			int ii = 0;
			Point[] arrCoord = null;
			try
			{
				for (i = 0; i < _arrHistogram.Count; i++)
				{
					if (_arrHistogram[i].DataCount > 0)
					{
						if (!clsGuiUtil.checkRunProcCancel(bw, e))
						{
							return null;
						}

						// Fluctuation[ii] is paired with the ii-th unmasked coordinate, the same
						// pairing SetCircleInfo uses for its max and min positions.
						arrCoord = GetEffectiveCoord(_cCoordinate.GetCoordinate(i));


						for (ii = 0; ii < arrCoord.Length; ii++)
						{
							// Strictly greater than the threshold; a value equal to it is not
							// marked. With threshold 1.0, fluctuations 0.9, 1.0 and 1.2 mark only
							// the last pixel.
							if (dThreshold < _arrHistogram[i].Fluctuation[ii])
							{
								Stopwatch sw2 = new Stopwatch();
								sw2.Start();
								// Dictionary
								if (dicCoord.Count == 0)
								{
									dicCoord.Add(arrCoord[ii], 0);
									lstCoord.Add(arrCoord[ii]);
								}
								else
								{
									if (!dicCoord.ContainsKey(arrCoord[ii]))
									{
										dicCoord.Add(arrCoord[ii], 0);
										lstCoord.Add(arrCoord[ii]);
									}
								}
								sw2.Stop();
							}
						}

						// Progress moves only for sets that hold data, so empty sets make the bar
						// skip ahead.
						bw.ReportProgress(i + 1, sArg);
						Thread.Sleep(10);
					}
				}
			}
			catch (Exception ex)
			{
				// A failure is shown and the pixels found so far are still returned.
				clsCommonUtil.showMsg("Err: "+ex.Message + "\r\n" +
									"Trace: " + ex.StackTrace);
			}

			sArg = string.Format("<max>{0}\t<cap>{1}done.\t<vis>", _arrHistogram.Count, sMsg);
			bw.ReportProgress(_arrHistogram.Count, sArg);
			Thread.Sleep(10);


			sw.Stop();
			sw = null;

			bw = null;

			return lstCoord.ToArray();
		}

		// ê±Ç¢ïÊÇÃîÕàÕéÊìæ
		private void GetRangeHistogram(ref int retStart, ref int retLast)
		{
			// î€ÉÅÉbÉZÅ[ÉWÉ{ÉbÉNÉXÇë_ÇÈÇΩÇﬂÇ…ê∂ÇÃílÇï‘ÇµÇƒì‡ïîägí£Ç≈ƒÎÇÊÇ§Ç…Ç∑ÇÈ
			retStart = -1;
			// Both stay -1 when no histogram holds data.
			retLast = -1;

			// Start:ÉCÉìÉfÉbÉNÉXÇÃç≈è¨ílÇéÊìæ
			for (int i = 0; i < _arrHistogram.Count; i++)
			{
				// Scans from the front for the first set with data; the loop below scans from the
				// back for the last. For counts 0, 0, 5, 3, 0 the range is 2 to 3, shown as 3 to
				// 4.
				if (_arrHistogram[i].DataCount > 0)
				{
					retStart = i;
					break;
				}
			}

			// Last:ÉCÉìÉfÉbÉNÉXÇÃç≈ëÂílÇéÊìæ
			for (int i = _arrHistogram.Count - 1; i >= 0; i--)
			{
				if (_arrHistogram[i].DataCount > 0)
				{
					retLast = i;
					break;
				}
			}
		}

		// óLå¯å¿ïWà íuÇÃÇ›ìoò^
		private Point[] GetEffectiveCoord(Point[] arrCoord)
		{
			List<Point> lstCoord = new List<Point>();
			for (int i = 0; i < arrCoord.Length; i++)
			{
				// A zero mask value marks a usable pixel; the mask is indexed row first like the
				// data.
				if (_cIntensity.Mask[arrCoord[i].Y][arrCoord[i].X] == 0)
				{
					lstCoord.Add(arrCoord[i]);
				}

			}
			return lstCoord.ToArray();
		}

		// BackgroundWorkerÇìnÇ≥ÇÍÇΩÉÅÉbÉZÅ[ÉWÇ©ÇÁï\é¶Ç∑ÇÈÉèÅ[ÉNÉoÅ[Ç÷Ç≥ÇÁÇÃägí£ï∂éöóÒéÊìæ
		private string GetCaptionBackWorker(string sRecvMsg)
		{
			string sRet = "";
			string[] arrRecvMsg = sRecvMsg.Split('\t');

			for (int i = 0; i < arrRecvMsg.Length; i++)
			{
				if (Regex.IsMatch(arrRecvMsg[i], "^<cap>"))
				{
					sRet = arrRecvMsg[i].Replace("<cap>", "");
				}
			}

			return sRet;
		}

		// âÊëú èÓïÒêßå‰
		private void SetCircleData(int iIndex)
		{
			try
			{
				if (_cCoordinate != null)
				{
					// Draws all pixels of the chosen set as translucent aqua over the base image,
					// then loads it and updates the statistics and chart.
					Point[] arrCoord = _cCoordinate.GetCoordinate(iIndex);
					if (arrCoord != null)
					{
						if (arrCoord.Length > 0)
						{
							Bitmap bmpTmp = _cPictImage.DrawArrangement(0, true);
							bmpTmp = _cPictImage.DrawPoint(Color.FromArgb(50, Color.Aqua), arrCoord, true, false, bmpTmp);

							_cPictImage.DrawPostProcess(1, true, bmpTmp);
							// The overlay layer becomes the visible layer before LoadImage redraws
							// the picture box.
							_cPictImage.EnableLayer = 1;
							LoadImage();

							SetCircleInfo(_arrHistogram[iIndex],arrCoord.Length,GetEffectiveCoord(arrCoord));
						}
					}
				}

				// The chart is redrawn even when the set has no coordinates; DrawChart then only
				// clears it.
				DrawChart(iIndex);
			}
			catch (Exception) { }
		}

		// āqÉXÉgÉOÉâÉÄÅiÉpÉåÉbÉgÅj
		private Series GetSeriesHistogram(string sName, clsHistogram cHist)
		{
			Series sTmp = new Series(sName);

			for (int i = 0; i < cHist.DataCount; i++)
			{
				sTmp.Points.AddXY(i, cHist.GetData(i));
			}

			sTmp.ChartType = SeriesChartType.Column;
			sTmp.SetCustomProperty("PointWidth", "1.0");
			return sTmp;
		}
		// āqÉXÉgÉOÉâÉÄÅiÉpÉåÉbÉgÅj
		private Series GetSeriesIntensity(string sName, clsHistogram cHist)
		{
			Series sTmp = new Series(sName);

			int i = 0;
			// Points are added in reverse, so x = 0 holds the last histogram entry; with four
			// entries x = 0 shows entry 3 and x = 3 shows entry 0.
			for (int ii = cHist.DataCount -1; ii >=0; ii--)
			{
				sTmp.Points.AddXY(i, cHist.GetData(ii));
				Color clrBar = Color.CornflowerBlue;
				if (_dDataThreshold > 0)
				{
					// A bar turns red when its fluctuation exceeds the threshold, the same test
					// used for the image markers.
					if (cHist.Fluctuation[ii] > this._dDataThreshold)
					{
						clrBar = Color.Red;
					}
				}
				sTmp.Points[i].Color = clrBar;
				i++;
			}

			sTmp.ChartType = SeriesChartType.Column;
			sTmp.SetCustomProperty("PointWidth", "1.0");
			return sTmp;
		}



		private void DrawChart(int iIndex)
		{
			clsGuiUtil.BeginUpdate(chtHistogram);
			try
			{
				chtHistogram.Series.Clear();
				chtHistogram.Legends.Clear();

				if (_arrHistogram[iIndex].DataCount > 0)
				{
					// Series name is the first file name without extension plus the four-digit
					// index, for example "a_0012".
					string sSeries = string.Format("{0}_{1:0000}", clsCommonUtil.getFileNameWithoutExtension(_cIntensity.Files[0]), iIndex);
					Series sTmp = GetSeriesIntensity(sSeries, _arrHistogram[iIndex]);

					chtHistogram.Series.Add(sTmp);

					double dMaxX = (double)(_arrHistogram[iIndex].DataCount - 1);
					// With a single entry the X range would be zero, so it is widened to 1.
					if (dMaxX == 0)
					{
						dMaxX = 1;
					}
					chtHistogram.ChartAreas[0].AxisX.Maximum = dMaxX;
					chtHistogram.ChartAreas[0].AxisX.Minimum = 0;
					chtHistogram.ChartAreas[0].AxisY.Maximum = _arrHistogram[iIndex].MaxData;
					// The Y minimum sits one below the smallest value so the shortest bar still
					// has visible height.
					chtHistogram.ChartAreas[0].AxisY.Minimum = _arrHistogram[iIndex].MinData - 1;

					chtHistogram_SetMajorInterval(_arrHistogram[iIndex].DataCount);
				}
			}
			catch (Exception ex)
			{
				clsCommonUtil.showMsg(ex.Message + " \r\n" +
									" StackTrace: ");
			}
			clsGuiUtil.EndUpdate(chtHistogram);
		}

//--------------------------------
// ÉÅÉCÉìâÊëúï`âÊ
//--------------------------------
		// clsImageFuncÇ÷ÇÃÉZÉbÉg
		private void SetImage(Bitmap bmp)
		{
			if (bmp != null)
			{
				if (_cPictImage != null)
				{
					if (_cPictImage.MainMatrix != null)
					{
						// The old transform is kept before the old object is disposed, so the new
						// picture object inherits the view.
						_mtxPrev = _cPictImage.MainMatrix;
					}
					_cPictImage.Dispose();
				}

			}
			_cPictImage = new clsImageFunc(bmp, bmp.Width, bmp.Height, 0, 0, _cIntensity.Mask, false);

			if (_mtxPrev != null)
			{
				_cPictImage.MainMatrix = _mtxPrev;
			}
			else
			{
				// On the very first image the picture is shifted by the margins times the scale so
				// the image, not the margin, starts at the top left.
				double dMgnW = _cPictImage.MarginWidth * _cPictImage.MainScaleWidth;
				double dMgnH = _cPictImage.MarginHeight * _cPictImage.MainScaleHeight;
				_cPictImage.MovePicture((int)-dMgnW, (int)-dMgnH);
			}
		}

		// ì«Ç›çûÇ›âÊëú
		public void LoadImage()
		{
			// édén
			// 1. clsImageFuncÇ÷ÇÃÉZÉbÉg
			// 2. èâä˙ï`âÊ
			//		Maté‰ÇÃâÊëúã÷è·ï`âÊÅyç≈èâÇÃÇ›Åz
			//		Main
			//		Sub
			// 3. âÊëúÉTÉCÉYê›íË

			// 1

			if (_cPictImage.MainGraphics != null)
			{
				try
				{
					// Reads the current transform back from the Graphics before disposing it, so
					// zoom and pan survive the rebuild.
					_cPictImage.MainMatrix = _cPictImage.MainGraphics.Transform;
				}
				catch (Exception ex)
				{
					clsCommonUtil.showMsg("loadImage: " + ex.Message);
				}
				finally
				{
					_cPictImage.MainGraphics.Dispose();
					_cPictImage.MainGraphics = null;
				}
			}

			// 2

			// MainÇÃÉOÉâÉtÉBÉbÉNÉIÉuÉWÉFÉNÉgçÏê¨
			Bitmap bmpMain = new Bitmap(pbxMain.Width, pbxMain.Height);

			// MainÇ÷ï`âÊ
			// â¬éãäEâÊëúÇÃç≈èâÇÃÇ›Ç©Ç«Ç§Ç©
			if (pbxMain.Image != null)
			{
				// The previous bitmap is disposed before replacement so repeated loads do not pile
				// up image memory.
				pbxMain.Image.Dispose();
				pbxMain.Image = null;
			}

			pbxMain.Image = (Bitmap)bmpMain;
			// The picture object draws into the bitmap now shown by the picture box.
			_cPictImage.SetGraphics(Graphics.FromImage(pbxMain.Image));

			DrawImage();
		}

		// ÉäÉåê›íËéûÇÃæÇu‡ÇÃË‡
		private void SetMainScaleMin()
		{
			if (_cShow == null)
			{
				return;
			}

			// Drawing size is the image plus a margin on each side.
			int iDraw = _cShow.WidthBase + _cShow.MarginWidth * 2;
			int iDrawH = _cShow.HeightBase + _cShow.MarginHeight * 2;

			int iTmp = iDraw;
			double dWin = pbxMain.Width;
			// ècïùÇ™î‰ärëŒè€ÇÃÇ∆Ç´
			if (iDraw < iDrawH)
			{
				iTmp = iDrawH;
				dWin = pbxMain.Height;
			}

			// ëŒè€âÊëúâEí[ÅAâ∫í[äÓèÄÇÃèÍçáÅiâÊëúsizeÅ®ÉfÉBÉXÉvÉåÉCÉTÉCÉYÅj
			if (iTmp > 0)
			{
				// Minimum zoom in percent that fits the whole drawing in the box; width 1000 with
				// margin 50 gives 1100, and a 482-pixel box gives 43.8, rounded to 44.
				double dMin = ((double)dWin / (double)iTmp) * 100;
				dMin = Math.Round(dMin);
				// This field is not constant; it is updated here and copied into both scale
				// controls, and later minimum-zoom calls use the new value.
				PBX_MAIN_MIN_SCALE = (int)dMin;
				tbScale.Minimum = (int)dMin;
				nudScale.Minimum = (decimal)dMin;
			}
		}

		// - PictureèoóÕ--------------------------------------------------------------------

		// ÉTÉìÉvÉãâÊëúê∂ê¨
		private Bitmap GetSampleBmp(Color clr)
		{
			// A 15 by 10 white swatch with a 13 by 8 fill, leaving a one-pixel white border around
			// the colour.
			Bitmap bmpSample = new Bitmap(15, 10);

			using (Graphics g = Graphics.FromImage(bmpSample))
			{
				using (SolidBrush b = new SolidBrush(clr))
				{
					g.FillRectangle(new SolidBrush(Color.White), 0, 0, 15, 10);
					g.FillRectangle(b, 1, 1, 13, 8);
				}
			}
			return bmpSample;
		}
		// - èàóùëÄçÏ----------------------------------------------------------------

		// ÉXÉeÅ[É^ÉXÉåÉxÉãã≠êßèIóπéûÇÃÉãÅ[É`Éìèàóù
		private void SetStatusInterrupt()
		{
			// Appends to the caption last set by SetStatuslbl, so the status reads like "Get
			// data... interrupted.".
			string sMsg = _sStatusMsg + " interrupted.";
			tsStatus_SetText(sMsg);
		}

		// ÉXÉeÅ[É^ÉXÉåÉxÉãèàóùäÆóπéûÇÃÉãÅ[É`Éìèàóù
		private void SetStatusDone()
		{
			string sMsg = _sStatusMsg + " Done.";
			tsStatus_SetText(sMsg);
		}

		// ÉXÉeÅ[É^ÉXÉåÉxÉãçXêVÉãÅ[É`Éìèàóù
		private void SetStatuslbl(string sMsg)
		{
			_sStatusMsg = sMsg;
			tsStatus_SetText(_sStatusMsg);
		}

		// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
		private void LockControl(bool bEnable)
		{
			// Disables every input panel and action button while a worker runs; the reflect button
			// is handled separately by btnReflect_SetEnable.
			this.pnlDataInfo.Enabled = bEnable;
			this.pnlScale.Enabled = bEnable;
			this.pnlIndex.Enabled = bEnable;
			
			this.grpCondition.Enabled = bEnable;
			this.pnlDataThreshold.Enabled = bEnable;
			this.btnStart.Enabled = bEnable;
			btnOutput.Enabled = bEnable;
		}


		// ê›íËèàóù
		private bool SetProcess()
		{
			bool bRet = false;

			// ÇπÇ¡Ç©Ç≠ì¸óÕÇµÇΩÇ†ÇÍÇ±ÇÍÇ‡ÇªÇÍÇ±ÇÍÇ»ÇÃÇ≈ãµè„éûÅA
			// ñàâÒÇøÇÂÇ¡Ç∆Ç∏Ç¬possesÇ∑ÇÈÇÊÇ§Ç…ÇµÇΩÇ¢Ç∆Ç±ÇÎÇæÇ™
			// ÇªÇÍÇ™Ç»Çé¿ëïÇÕflickerÇ™ï‚Ç§ãCÇ™Ç∑Ç∞Ç…ÇËÅI
			LockControl(false);

			// ÉvÉçÉOÉåÉXçÏê¨
			fmProgress fmProg = new fmProgress("Set threshold",
				new DoWorkEventHandler(bwSet_DoWork));

			// Blocks until the worker ends; the worker sets e.Cancel when its step fails, and the
			// result is checked for Cancel, Abort and OK.
			DialogResult dr = fmProg.ShowDialog(this);

			switch (dr)
			{
				case DialogResult.Cancel:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					// A failed or cancelled run restores the threshold of the last successful run,
					// matching the markers still on screen.
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.Abort:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.OK:
					//* åªç›ÇÕâΩÇ‡êUÇÈïëÇ¢ÇÕÇ»Ç¢
					bRet = true;
					SetStatusDone();
					break;
			}

			// Writes the effective threshold back to the box, so a cancelled change reverts on
			// screen.
			nudDataThreshold.Value = (decimal)_dDataThreshold;

			LockControl(true);

			return bRet;
		}

		private bool SaveFile(string sFile)
		{
			string sMsg = "";
			string sErr = "";
			bool bRet = true;
			if (sFile.Length > 0)
			{
				// ÉtÉHÉãÉ_ÅÅÉtÉ@ÉCÉãÇ™çÏê¨Ç≈Ç´ÇÈÇ©ÉAÉNÉZÉXÇ≈Ç´ÇÈÇ©
				if (!clsCommonUtil.chkSaveFile(clsCommonUtil.getFileName(sFile), ref sErr))
				{
					clsCommonUtil.showMsg(sErr);
					return false;
				}

				// ï€ë∂ÉtÉ@ÉCÉãï€éù
				_sMaskFile = sFile;

				// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
				LockControl(false);

				// ÉvÉçÉOÉåÉXçÏê¨
				fmProgress fmProg = new fmProgress("Save mask file",
					new DoWorkEventHandler(bwSaveMask_DoWork));

				// çƒåvéZ
				DialogResult dr = fmProg.ShowDialog(this);

				switch (dr)
				{
					case DialogResult.Cancel:               // É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
						if (fmProg.ErrMsg.Length > 0)
						{
							sMsg = fmProg.ErrMsg + "\r\n" +
								fmProg.ErrTrace;
						}
						SetStatusInterrupt();
						break;
					case DialogResult.Abort:                // É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
						if (fmProg.ErrMsg.Length > 0)
						{
							sMsg = fmProg.ErrMsg + "\r\n" +
								fmProg.ErrTrace;
						}
						SetStatusInterrupt();
						break;
					case DialogResult.OK:
						SetStatusDone();
						// Only a successful save enables sending the mask to the parent process.
						_bChangeMask = true;
						bRet = true;
						break;
				}

				// äÆóπÉ|ÉbÉvÉAÉbÉvÉçÉbÉZÅ[ÉW
				if (dr == DialogResult.OK)
				{
					_sMaskFile = sFile;
					// Yes puts the saved path into the mask box and reruns the histograms against
					// the updated mask through AfterOutput.
					if (clsCommonUtil.showMsg("Do you want to update to the latest information?", 3) == DialogResult.Yes)
					{
						txtMask.Text = _sMaskFile;
						AfterOutput();
					}
				}

				// ÉRÉìÉgÉçÅ[Éì
				LockControl(true);
			}
			// Only a failed or cancelled save with an error text reaches this message, and it also
			// makes the result false.
			if (sMsg.Length > 0)
			{
				clsCommonUtil.showMsg(sMsg);
				bRet = false;
			}
			return bRet;
		}

		// èàóùéûÇÃçÏã∆âÊëúÇÃèoóÕ
		private bool OutputWorkingImage(clsDataIntensity cInt, object objImage, emImageDataType emImg)
		{
			bool bRet = false;
			string sErr = "";
			try
			{
				if (!clsCommonUtil.chkDirExists(_sWorkingPath))
				{
					if (!clsCommonUtil.createDirectory(_sWorkingPath, ref sErr))
					{
						clsCommonUtil.showMsg(sErr);
						return bRet;
					}
				}

				_sWorkingFileHeader = SetWorkingFileHeader();
				string sFile = _sWorkingPath + _sWorkingFileHeader;

				if (objImage != null)
				{
					clsPilatusTif cPilatus = null;
					bool bTif = false;
					// Each supported input type is turned into one TIFF writer; any other type
					// leaves cPilatus null and bTif false, so the function returns false.
					if (emImg.Equals(emImageDataType.Tif))
					{
						cPilatus = new clsPilatusTif((clsImgData)objImage);
						bTif = true;
					}
					else if (emImg.Equals(emImageDataType.Raxis))
					{
						cPilatus = new clsPilatusTif();
						bTif = cPilatus.ConvertTif((clsRaxisImg)objImage);
					}
					else if (emImg.Equals(emImageDataType.Cbf))
					{
						cPilatus = new clsPilatusTif();
						bTif = cPilatus.ConvertTif((clsPilatusCbf)objImage);
					}

					sErr = "";
					bool bErr = false;
					if (cPilatus == null)
					{
						sErr = "Error: OutputWorkingImage.\r\n";
						sErr += "-- ImageDataType error.\r\n";
						bErr = true;
					}

					if (!bTif)
					{
						sErr = "Error: OutputWorkingImage.\r\n";
						sErr += "-- Convert Tif error.\r\n";
						bErr = true;
					}
					else
					{
						cPilatus.SetOutputModel("AzimuthalIntensityHistogram");
					}
					
					if (bErr)
					{
						return false;
					}

					// ÉiÉìÉoÅ[å`éÆÇ…Çµíºê⁄èoóÕ
					byte[] bytTif = cPilatus.SetImgByteData(cPilatus.Width, cPilatus.Height, (int)cPilatus.Offset, "", cPilatus.arrData);

					// OpenWrite does not truncate, but SetWorkingFileHeader has already picked a
					// name with no existing .tif.
					using (Stream inStream = System.IO.File.OpenWrite(sFile + ".tif"))
					{
						using (BinaryWriter streamWriter = new BinaryWriter(inStream))
						{
							streamWriter.Write(bytTif);
						}
					}
				}

				// èÓïÒÇèoóÕ
				string sPath = sFile + ".dat";
				System.IO.StreamWriter sw = null;
				// The text dump lists the file count, each file, width and height, then one
				// tab-separated line of values per data row.
				sw = new System.IO.StreamWriter(sPath, false, System.Text.Encoding.GetEncoding("shift_jis"));

				string sData = "";

				sData = string.Format("# File: {0}",clsCommonUtil.getFileNumStr(cInt.Files.Length));
				sw.WriteLine(sData);
				for (int i = 0; i < cInt.Files.Length; i++)
				{
					sData = string.Format("# - {0}", cInt.Files[i]);
					sw.WriteLine(sData);
				}
				sData = string.Format("# Width: {0}", cInt.DataWidth);
				sw.WriteLine(sData);
				sData = string.Format("# Height: {0}", cInt.DataHeight);
				sw.WriteLine(sData);

				for (int i = 0; i < cInt.DataHeight; i++)
				{
					sData = "";
					for (int j = 0; j < cInt.DataWidth; j++)
					{
						if (j > 0)
						{
							sData += "\t";
						}
						sData += cInt.Data[i][j].ToString();
					}
					sw.WriteLine(sData);
				}

				sw.Close();
				sw.Dispose();
				sw = null;
				bRet = true;
			}
			catch (Exception)
			{
				bRet = false;
			}
			return bRet;
		}

		// ç›óIíºç¿ïWÇçÏê¨µÅÉJÉâÅ[É}ÉbÉv
		private Bitmap DrawThresholdPosition(Bitmap bmp, Point[] arrThresholdCoord)
		{
			Stopwatch sw = new Stopwatch();
			sw.Start();

			// Works on a copy, so the caller's bitmap stays unmarked.
			Bitmap bmpThreshold = new Bitmap((Image)bmp);
			BitmapPlus ubmp = new BitmapPlus(bmpThreshold);

			ubmp.BeginAccess();

			for (int i = 0; i < arrThresholdCoord.Length; i++)
			{
				// Each coordinate is painted with COLOR_THRESHOLD between BeginAccess and
				// EndAccess.
				ubmp.SetPixel(arrThresholdCoord[i].X, arrThresholdCoord[i].Y, COLOR_THRESHOLD);
			}

			ubmp.EndAccess();
			sw.Stop();
			sw = null;
			return bmpThreshold;
		}

		// -		ê›íËèàóù	------------------------------------------------------------------

		// äJénèàóù
		private bool funcStart(object sender, DoWorkEventArgs e)
		{
			bool bRes = false;

			BackgroundWorker bw = (BackgroundWorker)sender;

			string sArg = "";
			string sMsg = "";


			try
			{
				// âÊëúì«Ç›çûÇ›
				string[] arrFiles = dgvImage_GetFile();
				string sMask = _sMaskFile;
				// Every Start reloads the data from scratch and disposes the previous picture, so
				// nothing from the last run is drawn meanwhile.
				_cIntensity = new clsDataIntensity(false, null, 0, 0, 0, 0, false);
				_cShow = null;

				if (_cPictImage != null)
				{
					_cPictImage.Dispose();
				}
				_cPictImage = null;

				object objTmp = null;
				emImageDataType emType = emImageDataType.Unknown;
				// Loading takes the worker so it can report progress and honour cancel; on failure
				// its error and trace are shown and the run stops.
				if (!_cIntensity.LoadImageData(bw, e, arrFiles, sMask, ref objTmp, ref emType))
				{
					clsCommonUtil.showMsg(_cIntensity.ErrMsg + "\r\n\r\n" +
									_cIntensity.ErrTrace);
					return bRes;
				}

				// A working image is written only for multi-file runs.
				if (this._bWorkingImage && _cIntensity.Files.Length > 1)
				{
					OutputWorkingImage(_cIntensity, objTmp, emType);
				}

				int iWidth = _cIntensity.DataWidth;
				int iHeight = _cIntensity.DataHeight;

				_dDataThreshold = (double)nudDataThreshold.Value;



				// Coordinate sets are rebuilt only when geometry or image size changed, since
				// building them is the costly step.
				if (!CheckCoordinateInfo(this._pfCenter, this._dDistance, this._dWavelength, this._dHorizontal, this._dVertical,
										this._dPixWidth, this._dPixHeight, this._dPixPitch, iWidth, iHeight))
				{
					string sErr = "";
					if (!funcGetCoordinate(bw, e, ref sErr))
					{
						return false;
					}
				}

				// ÉqÉXÉgÉOÉâÉÄç¿ïWê∂ê¨
				_arrHistogram.Clear();

				sMsg = "Get histogram...";
				sArg = string.Format("<max>{0}\t<cap>{1}\t<percent>\t<vis>", _cCoordinate.Length, sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				for (int i = 0; i < _cCoordinate.Length; i++)
				{
					if (!clsGuiUtil.checkRunProcCancel(bw, e))
					{
						return bRes;
					}

					clsHistogram cHist = new clsHistogram();
					Point[] arrTmpCoord = _cCoordinate.GetCoordinate(i);

					// An empty coordinate set still gets an empty histogram so list positions keep
					// matching coordinate indices.
					if (arrTmpCoord.Length > 0)
					{
						// The set index is passed here, while funcAfterOutput passes -1 for the
						// same call.
						double[] arrDouble = _cIntensity.GetData(arrTmpCoord, i);
						cHist.SetData(arrDouble);
					}
					_arrHistogram.Add(cHist);

					bw.ReportProgress(i, sArg);
					Thread.Sleep(10);
				}

				bw.ReportProgress(_cCoordinate.Length, sArg);
				Thread.Sleep(10);

				_sMaskFile = sMask;

				// Histograms are ready, so the shared render step finishes the run; its failure
				// fails the whole Start.
				if (!funcSet(bw, e))
				{
					return false;
				}
				bRes = true;


			}
			catch (Exception exp)
			{
				string sAns = "Err funcStart: " + exp.Message;
				clsCommonUtil.showMsg(sAns);
				bRes = false;
			}
			bw = null;

			return bRes;
		}

		// ägí£èoóÕå„ÅÅÉqÉXÉgÉOÉâÉÄç¿ïWê∂ê¨
		private bool funcAfterOutput(object sender, DoWorkEventArgs e)
		{
			// Rebuilds the histograms against the current data and mask without reloading files or
			// rebuilding coordinates; it runs after a mask save.
			bool bRes = false;

			BackgroundWorker bw = (BackgroundWorker)sender;

			string sArg = "";
			string sMsg = "";

			try
			{
				// ÉqÉXÉgÉOÉâÉÄç¿ïWê∂ê¨
				_arrHistogram.Clear();

				sMsg = "Get histogram...";
				sArg = string.Format("<max>{0}\t<cap>{1}\t<percent>\t<vis>", _cCoordinate.Length, sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				for (int i = 0; i < _cCoordinate.Length; i++)
				{
					if (!clsGuiUtil.checkRunProcCancel(bw, e))
					{
						return bRes;
					}

					clsHistogram cHist = new clsHistogram();
					Point[] arrTmpCoord = _cCoordinate.GetCoordinate(i);

					if (arrTmpCoord.Length > 0)
					{
						double[] arrDouble = _cIntensity.GetData(arrTmpCoord, -1);
						cHist.SetData(arrDouble);
					}
					_arrHistogram.Add(cHist);

					bw.ReportProgress(i, sArg);
					Thread.Sleep(10);
				}

				bw.ReportProgress(_cCoordinate.Length, sArg);
				Thread.Sleep(10);

				if (!funcSet(bw, e))
				{
					return false;
				}
				bRes = true;
			}
			catch (Exception exp)
			{
				string sAns = "Err funcStart: " + exp.Message;
				clsCommonUtil.showMsg(sAns);
			}
			bw = null;

			return bRes;
		}

		// åvéZÅ¢É}Éìà⁄ìÆÉmÅ[É}ÉãÇ¢Å[ÉW
		private bool funcSet(object sender, DoWorkEventArgs e)
		{
			// Shared render step of Start, Set and AfterOutput: finds over-threshold pixels,
			// builds the coloured bitmap with markers and loads it into the picture box.
			bool bRes = false;

			BackgroundWorker bw = (BackgroundWorker)sender;

			string sArg = "";
			string sMsg = "";

			try
			{
				// âÊëúï`âÊ
				Stopwatch sw = new Stopwatch();

				sMsg = "Get data...";
				sArg = string.Format("<max>0\t<cap>{0}\t<vis>", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);
				// ÉfÅ[É^âÊëú
				// ó÷à ëŒçÙ
				_cShow = null;
				// The old picture object is released before the new bitmap is built, so only one
				// full-size picture lives at a time.
				if (_cPictImage != null)
				{
					_cPictImage.Dispose();
				}
				_cPictImage = null;

				_arrThresholdCoord = new List<Point>(funcGetThresholdCoord(sender, e, this._dDataThreshold));

				// The centre is truncated to whole pixels before being passed to MakeBitmap.
				Point ptTmp = new Point((int)_cCoordinate.Center.X, (int)_cCoordinate.Center.Y);
				Bitmap bmpImg = _cIntensity.MakeBitmap(ptTmp, _cIntensity.DataWidth, _cIntensity.DataHeight, _cIntensity.DataWidth, _cIntensity.DataHeight);
				if (_arrThresholdCoord.Count > 0)
				{
					// The marked copy is copied once more so the temporary marked bitmap can be
					// disposed at once.
					Bitmap bmpTmp = DrawThresholdPosition(bmpImg, _arrThresholdCoord.ToArray());
					bmpImg = new Bitmap((Image)bmpTmp);
					bmpTmp.Dispose();
				}
				sArg = string.Format("<max>0\t<cap>{0}done.\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				if (!clsGuiUtil.checkRunProcCancel(bw, e))
				{
					return false;
				}


				sMsg = "Set image...";
				sArg = string.Format("<max>0\t<cap>{0}\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				sw.Start();

				// SetImage keeps the previous transform, so a new threshold keeps the current view
				// until the caller resets it.
				SetImage(bmpImg);

				_cShow = new clsShowImg(0, 0);
				_cShow.SetBitmap(bmpImg);
				_cShow.SetImgInfo(_cIntensity.DataWidth, _cIntensity.DataHeight, PBX_MAIN_MIN_SCALE);

				sw.Stop();
				sw.Reset();
				sArg = string.Format("<max>0\t<cap>{0}done.\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				// ÉLÉÉÉìÉZÉãíÜé~ÉRÉ}ÉìÉhîªíË
				if (!clsGuiUtil.checkRunProcCancel(bw, e))
				{
					return false;
				}

				sMsg = "Load image...";
				sArg = string.Format("<max>0\t<cap>{0}\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				sw.Start();
				// LoadImage touches pbxMain, so it runs on the UI thread through Invoke; this
				// worker waits until it returns.
				Invoke((MethodInvoker)delegate { LoadImage(); });

				sw.Stop();
				sw.Reset();

				sArg = string.Format("<max>0\t<cap>{0}done.\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				// The minimum zoom depends on the new _cShow, so it is computed after the image is
				// set and before zooming to it.
				Invoke((MethodInvoker)delegate { SetMainScaleMin(); });
				// Å¶èCê≥
				Invoke((MethodInvoker)delegate { DrawScaleImage(PBX_MAIN_MIN_SCALE); });

				// Recorded only after a full success, so Cancel and Abort restore a threshold that
				// was really drawn.
				_dBefThreshold = _dDataThreshold;

				bRes = true;
				sw = null;
			}
			catch (Exception ex)
			{
				string sAns = "Err funcSet: " + ex.Message;
				clsCommonUtil.showMsg(sAns);
				bRes = false;
			}

			bw = null;

			return bRes;
		}

		// ÉqÉXÉgÉOÉâÉÄçÏê¨

		private bool funcGetHistogramData(BackgroundWorker bw, ref string retErr)
		{
			bool bRes = true;
			retErr = "";
			try
			{
				string sMsg = "Get data...";
				Stopwatch sw = new Stopwatch();
				sw.Start();

				for (int i = 0; i < _cCoordinate.Length; i++)
				{
					clsHistogram cHist = new clsHistogram();
					Point[] arrTmpCoord = _cCoordinate.GetCoordinate(i);


					if (arrTmpCoord.Length > 0)
					{

						double[] arrDouble = _cIntensity.GetData(arrTmpCoord, i);

						cHist.SetData(arrDouble);
					}
					_arrHistogram.Add(cHist);

					bw.ReportProgress(i + 1, sMsg);
				}
				sw.Stop();
				sw = null;
			}
			catch (Exception exp)
			{
				bRes = false;
				retErr = exp.Message + "\r\n";
				retErr += "StackTrace: " + exp.StackTrace + "\r\n";
			}


			return bRes;
		}
		
		// é¸íIã≠ìxè˙ïÒÇÃ◊∞ID

		private bool funcSetThreshold(object sender, DoWorkEventArgs e)
		{
			bool bRes = false;

			BackgroundWorker bw = (BackgroundWorker)sender;

			bw = null;

			return bRes;
		}

		// ç¿ïWç◊ï÷ê∂ê¨
		private bool funcGetCoordinate(object sender, DoWorkEventArgs e, ref string retErr)
		{
			// Builds coordinate sets with the worker for progress and cancel and records the
			// inputs so CheckCoordinateInfo can detect the next change.
			bool bRes = false;

			retErr = "";
			BackgroundWorker bw = (BackgroundWorker)sender;

			try
			{
				int iWidth = _cIntensity.DataWidth;
				int iHeight = _cIntensity.DataHeight;

				_cCoordinate = new clsImageCoordinate(sender, e, _pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch,
					iWidth, iHeight);
				// Stored only after construction succeeds; if it throws, the old record stays and
				// the next run tries again.
				_stBefCoordInfo = new stCoordinateInfo(_pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch, iWidth, iHeight);

				bRes = true;
			}
			catch (Exception exp)
			{
				retErr = "Err funcGetCoordinate: " + exp.Message;
				bRes = false;
			}


			bw = null;

			return bRes;
		}

		// ç¿ïWç◊ï÷ê∂ê¨
		private bool funcGetCoordinate()
		{
			bool bRes = false;

			try
			{
				int iWidth = _cIntensity.DataWidth;
				int iHeight = _cIntensity.DataHeight;

				_cCoordinate = new clsImageCoordinate(_pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch,
					iWidth, iHeight);
				_stBefCoordInfo = new stCoordinateInfo(_pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch, iWidth, iHeight);

				bRes = true;
			}
			catch (Exception)
			{
				bRes = false;
			}

			return bRes;
		}


		// â◊Ç≥ïœçXéûÇÃâÊëúï`âÊ
		private bool funcLoadImage(object sender, DoWorkEventArgs e, Bitmap bmp, ref string retErr)
		{
			// âÊëúï`âÊ
			bool bRes = false;

			// BackGroundWorker
			BackgroundWorker bw = (BackgroundWorker)sender;

			retErr = "";
			Stopwatch sw = new Stopwatch();
			string sArg = "";
			string sMsg = "";

			try
			{
				sMsg = "Set image...";
				sArg = string.Format("<max>1\t<cap>{0}\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				SetImage(bmp);

				_cShow = new clsShowImg(0, 0);
				_cShow.SetBitmap(bmp);
				_cShow.SetImgInfo(_cIntensity.DataWidth, _cIntensity.DataHeight, PBX_MAIN_MIN_SCALE);


				sw.Stop();
				sw.Reset();

				sArg = string.Format("<max>1\t<cap>{0}done.\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				// ÉLÉÉÉìÉZÉãíÜé~ÉRÉ}ÉìÉhîªíË
				if (!clsGuiUtil.checkRunProcCancel(bw, e))
				{
					return false;
				}

				sMsg = "Load image...";
				sArg = string.Format("<max>1\t<cap>{0}\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				sw.Start();

				LoadImage();

				sw.Stop();
				sw.Reset();

				SetMainScaleMin();
				// Å¶èCê≥
				DrawScaleImage(PBX_MAIN_MIN_SCALE);

				sArg = string.Format("<max>1\t<cap>{0}done.\t", sMsg);
				bw.ReportProgress(0, sArg);
				Thread.Sleep(10);

				bRes = true;
			}
			catch (Exception exp)
			{
				retErr = "Err funcLoadImage: " + exp.Message;
				bRes = false;
			}

			bw = null;

			return bRes;
		}

		// É}ÉXÉNÉtÉ@ÉCÉãï€ë∂
		private bool funcSaveMaskData(object sender, DoWorkEventArgs e)
		{
			bool bRes = false;
			StreamWriter sw = null;

			// BackGroundWorker
			BackgroundWorker bw = (BackgroundWorker)sender;

			List<string> lstStr = new List<string>();

			string sArg = string.Format("<max>{0}\t<cap>Mask data saving...\t<percent>\t<vis>", _cIntensity.DataHeight);
			bw.ReportProgress(0, sArg);


			try
			{
				// Without a target path or loaded data nothing is written and the result is false.
				if (_sMaskFile.Length == 0)
				{
					return bRes;
				}

				if (_cIntensity == null)
				{
					return bRes;
				}

				// The found pixels are merged into the in-memory mask first, so the file lists old
				// and new masked pixels together.
				_cIntensity.AddMaskData(_arrThresholdCoord.ToArray());

				int iHeight = _cIntensity.DataHeight;
				int iWidth = _cIntensity.DataWidth;

				// ÉtÉ@ÉCÉãï€ë∂
				sw = new StreamWriter(_sMaskFile, false, Encoding.GetEncoding("shift_jis"));

				string sTmp = "";

				for (int i = 0; i < _cIntensity.Files.Length; i++)
				{
					// Header lines start with "#" and record the source files, size, threshold
					// with three decimals and the count of added pixels.
					sw.WriteLine("# ImageFile={0}", _cIntensity.Files[i]);
				}
				sw.WriteLine("# Width={0}", iWidth);
				sw.WriteLine("# Height={0}", iHeight);

				sw.WriteLine("# DataThreshold={0:0.000}", _dDataThreshold);
				sw.WriteLine("# CoordinateNum={0}", _arrThresholdCoord.Count);
				// 0ÉpÉâÉÅÅ[É^Ç²Ç∆èoóÕÇÃÇ›ÇÃÉ}ÉXÉNÉtÉ@ÉCÉãèëÇ´çûÇ›--------

				for (int i = 0; i < _cIntensity.DataHeight; i++)
				{
					if (!clsGuiUtil.checkRunProcCancel(bw, e))
					{
						return bRes;
					}

					bool bCom = false;
					// Each data row becomes one line of "x y" pairs separated by tabs for its
					// nonzero mask entries; row 2 with masked x = 5 and 9 gives "5 2\t9 2", and a
					// row with none gives an empty line.
					for (int ii = 0; ii < _cIntensity.DataWidth; ii++)
					{
						if (!_cIntensity.Mask[i][ii].Equals(0))
						{
							if (bCom)
							{
								sTmp += "\t";
							}
							sTmp += string.Format("{0} {1}", ii, i);
							bCom = true;
						}
					}

					sw.WriteLine(sTmp);
					// Flushed per row so the file grows steadily while progress reports each row.
					sw.Flush();
					sTmp = "";
					bCom = false;

					bw.ReportProgress(i, sArg);
					Thread.Sleep(10);
				}

				sArg = "<cap>All complete.\t<vis>\t<percent>";
				bw.ReportProgress(_cIntensity.DataHeight, sArg);
				Thread.Sleep(250);
				bRes = true;
			}
			catch (Exception ex)
			{
				string sAns = "Err SaveMaskData: " + ex.Message;
				clsCommonUtil.showMsg(sAns);
				bRes = false;
			}
			finally
			{
				// The writer is closed on every path, including cancel and failure.
				if (sw != null)
				{
					sw.Close();
					sw.Dispose();
					sw = null;
				}
			}

			return bRes;
		}

		// ìùàÍèàóùÅyèIóπéûÅEóvãÅéûÅz
		// ÉvÉçÉOÉåÉXï\é¶

		private void ProgressChanged(int iProgressPercentage)
		{
			if (_bProgressAction)
			{
				return;
			}

			_bProgressAction = true;
			int iTmp = 0;
			try
			{
				if (iProgressPercentage < 0)
				{
					_iProcessCurrent = 0;
				}
				else if (_iProcessMax <= iProgressPercentage)
				{
					_iProcessCurrent = _iProcessMax;
				}
				else
				{
					_iProcessCurrent = iProgressPercentage;
				}

				iTmp = _iProcessCurrent;

				if (_bProcessPercent)
				{
					iTmp = (_iProcessCurrent * 100) / _iProcessMax;
				}
				tsProgress_Update(iTmp);

			}
			catch (Exception)
			{ }
			finally
			{
				_bProgressAction = false;
			}

		}

		// â÷ÉqÉXÉgÉOÉâÉÄÅiÉpÉåÉbÉgÅjê∂ê¨
		private void bwSaveMask_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = (BackgroundWorker)sender;
			// A false result is reported as a cancelled run, so the dialog's caller can tell
			// failure from success.
			if (!funcSaveMaskData(sender,e))
			{
				e.Cancel = true;
			}
		}

		// ê›íË
		private void bwSet_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = (BackgroundWorker)sender;
			if (!funcSet(sender,e))
			{
				e.Cancel = true;
			}
		}

		// ÇÊÇÍècÇƒíˆÇÈèàóù
		private void bwStart_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = (BackgroundWorker)sender;
			if (!funcStart(sender,e))
			{
				e.Cancel = true;
			}
		}

		// â◊êîä÷åWçƒåvéZèàóù
		private void bwAfterOutput_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker bw = (BackgroundWorker)sender;
			if (!funcAfterOutput(sender, e))
			{
				e.Cancel = true;
			}
		}


		// ------------------------------
		// RemoteTrace
		// ------------------------------

		private void ReceiveCommand(int iCommand, double dPoint, string[] arrFile)
		{
		}

		private void ReceiveData(double dPoint, string[] arrFile)
		{
		}


		// TraceÇ≥ÇÍÇƒÇ´ÇΩCommandÇäiî[Ç∑ÇÈInt32ímà±ÇïsñæCommandÇ…ê›íËÇ∑ÇÈ
		private string GetCommandString(int iCommand)
		{
			string sRet = "Unknown";
			emRemoteTraceCommand em = (emRemoteTraceCommand)(-1);

			try
			{
				em = (emRemoteTraceCommand)iCommand;
				sRet = em.ToString();
			}
			catch (Exception exp)
			{
				Console.WriteLine("Err: fGetCommandString " + exp.Message);
			}

			return sRet;
		}

		// éüópÇÃÉpÉâÉÅÅ[É^ê›íË
		private void SetParamControl()
		{
			// Copies the controls into the fields the worker reads; the pitch comes from the
			// selected list entry.
			_pfCenter = new PointF((float)nudCenterX.Value,
									(float)nudCenterY.Value);
			_dDistance = (double)nudDistance.Value;
			_dWavelength = (double)nudWavelength.Value;
			_dHorizontal = (double)nudHorizontal.Value;
			_dVertical = (double)nudVertical.Value;
			_dPixWidth = (double)nudPixWidth.Value;
			_dPixHeight = (double)nudPixHeight.Value;
			_dPixPitch = _arrPixPitch[cmbPixPitch.SelectedIndex].dValue;
		}


		// -------------------------------------------------------
		// ÇªÇÃëº
		// -------------------------------------------------------

		// âÊëúï`âÊÅÅtï`âÊèàóù
		private bool StartProcess()
		{
			bool bRet = false;

			SetStatuslbl("Load image...");

			// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
			LockControl(false);

			// èàóùíÜÇÃÉRÉìÉgÉçÅ[ÉãçsìÆêßå‰
			tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);
			// Picture box painting is held back until the whole result is in place.
			clsGuiUtil.BeginUpdate(pbxMain);

			// ÉvÉçÉOÉåÉXçÏê¨
			fmProgress fmProg = new fmProgress("Processing by input condition",
				new DoWorkEventHandler(bwStart_DoWork));

			// çƒåvéZ
			DialogResult dr = fmProg.ShowDialog(this);

			switch (dr)
			{
				case DialogResult.Cancel:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.Abort:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.OK:
					//* åªç›ÇÕâΩÇ‡êUÇÈïëÇ¢ÇÕÇ»Ç¢
					bRet = true;
					SetStatusDone();
					break;
			}

			if (dr == DialogResult.OK)
			{
				// A new image gets a new minimum zoom, and the view starts fully zoomed out at
				// that scale.
				SetMainScaleMin();
				tbScale.Value = PBX_MAIN_MIN_SCALE;
				nudScale.Value = (decimal)PBX_MAIN_MIN_SCALE;

				DrawScaleImage(PBX_MAIN_MIN_SCALE);

				// ÉzÅ[ÉÄÇ…à⁄ìÆ
				btnHome_Click(null, null);

				// ê±Ç¢ó⁄Ç©ÇÁîÕàÕïœçX
				GetRangeHistogram(ref _iIndexStart, ref _iIndexLast);
				stTrackBarParam stPrm = new stTrackBarParam((_iIndexStart + 1), (_iIndexLast + 1), (_iIndexStart + 1), 1, TickStyle.None);
				this.tbIndex_SetParam(stPrm);

				pnlIndex_SetVisible(true);
				nudIndex_SetParam((_iIndexStart + 1), (_iIndexLast + 1), (_iIndexStart + 1));

				// Shows the first set with data, so the picture, chart and statistics agree with
				// the index bar.
				SetCircleData(_iIndexStart);
				SetDataInfo(false);

				dgvColorTable_SetAll();
			}
			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			clsGuiUtil.EndUpdate(pbxMain);

			nudDataThreshold.Value = (decimal)_dDataThreshold;
			// ÉRÉìÉgÉçÅ[Éì
			LockControl(true);

			return bRet;
		}

		// âÊëúï`âÊÅÅtï`âÊèàóùÅIì¸óÕå„Ç…ÇªÇÃÇ‹ÇæÇØ
		private bool AfterOutput()
		{
			// Same flow as StartProcess, but the worker only rebuilds the histograms from the
			// saved mask.
			bool bRet = false;

			SetStatuslbl("Reflect data...");

			// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
			LockControl(false);

			// èàóùíÜÇÃÉRÉìÉgÉçÅ[ÉçsìÆêßå‰
			tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);
			clsGuiUtil.BeginUpdate(pbxMain);

			// ÉvÉçÉOÉåÉXçÏê¨
			fmProgress fmProg = new fmProgress("Processing by input condition",
				new DoWorkEventHandler(bwAfterOutput_DoWork));

			// çƒåvéZ
			DialogResult dr = fmProg.ShowDialog(this);
			switch (dr)
			{
				case DialogResult.Cancel:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.Abort:		// É†ÉbÉZÅ[ÉWÇì`Ç¶ÇÍÇ–ÇÏ
					if (fmProg.ErrMsg.Length > 0)
					{
						string sTmp = fmProg.ErrMsg + "\r\n" + fmProg.ErrTrace;
					}
					_dDataThreshold = _dBefThreshold;
					SetStatusInterrupt();
					break;
				case DialogResult.OK:
					//* åªç›ÇÕâΩÇ‡êUÇÈïëÇ¢ÇÕÇ»Ç¢
					bRet = true;
					SetStatusDone();
					break;
			}

			if (dr == DialogResult.OK)
			{
				SetMainScaleMin();
				tbScale.Value = PBX_MAIN_MIN_SCALE;
				nudScale.Value = (decimal)PBX_MAIN_MIN_SCALE;
				// Å¶èCê≥
				DrawScaleImage(PBX_MAIN_MIN_SCALE);

				// ÉzÅ[ÉÄÇ…à⁄ìÆ
				btnHome_Click(null, null);

				// ê±Ç¢ó⁄Ç©ÇÁîÕàÕïœçX
				GetRangeHistogram(ref _iIndexStart, ref _iIndexLast);
				stTrackBarParam stPrm = new stTrackBarParam((_iIndexStart + 1), (_iIndexLast + 1), (_iIndexStart + 1), 1, TickStyle.None);
				this.tbIndex_SetParam(stPrm);

				pnlIndex_SetVisible(true);
				nudIndex_SetParam((_iIndexStart + 1), (_iIndexLast + 1), (_iIndexStart + 1));

				SetCircleData(_iIndexStart);
				SetDataInfo(false);

				dgvColorTable_SetAll();
			}

			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			clsGuiUtil.EndUpdate(pbxMain);

			nudDataThreshold.Value = (decimal)_dDataThreshold;
			// ÉRÉìÉgÉçÅ[Éì
			LockControl(true);

			return bRet;
		}


		// âÊëúï`âÊÅÅtï`âÊèàóù
		private void _StartProcess()
		{
			// âÊëúì«Ç›çûÇ›
			string[] arrFiles = dgvImage_GetFile();
			string sMask = _sMaskFile;
			_cIntensity = new clsDataIntensity(false, null, 0, 0, 0, 0, false);
			_cShow = null;

			if (_cPictImage != null)
			{
				_cPictImage.Dispose();
			}
			_cPictImage = null;

			SetStatuslbl("Load image...");
			if (!_cIntensity.LoadImageData(arrFiles,sMask))
			{
				clsCommonUtil.showMsg(_cIntensity.ErrMsg + "\r\n\r\n" +
								_cIntensity.ErrTrace);
				SetStatusInterrupt();
				return;
			}

			int iWidth = _cIntensity.DataWidth;
			int iHeight = _cIntensity.DataHeight;

			_dDataThreshold = (double)nudDataThreshold.Value;



			SetStatusDone();

			if (!CheckCoordinateInfo(this._pfCenter, this._dDistance, this._dWavelength, this._dHorizontal, this._dVertical,
									this._dPixWidth, this._dPixHeight, this._dPixPitch, iWidth, iHeight))
			{
				SetStatuslbl("Get coordinate...");
				funcGetCoordinate();
				_cCoordinate = new clsImageCoordinate(_pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch,
					iWidth, iHeight);
				_stBefCoordInfo = new stCoordinateInfo(_pfCenter, _dDistance, _dWavelength,
					_dHorizontal, _dVertical, _dPixWidth, _dPixHeight, _dPixPitch, iWidth, iHeight);
				SetStatusDone();
			}

			// ÉqÉXÉgÉOÉâÉÄç¿ïWê∂ê¨
			_arrHistogram.Clear();

			SetStatuslbl("Get data...");

			for (int i = 0; i < _cCoordinate.Length; i++)
			{

				clsHistogram cHist = new clsHistogram();
				Point[] arrTmpCoord = _cCoordinate.GetCoordinate(i);

				if (arrTmpCoord.Length > 0)
				{
					double[] arrDouble = _cIntensity.GetData(arrTmpCoord, -1);
					cHist.SetData(arrDouble);
				}

				_arrHistogram.Add(cHist);
			}

			// è åèì‡îªíËrçÏê¨
			_arrThresholdCoord = new List<Point>(GetThresholdCoord(_dDataThreshold));

			SetStatusDone();
			SetStatuslbl("Draw image...");

			// âÊëúï`âÊ
			clsGuiUtil.BeginUpdate(pbxMain);
			
			// âÊëúï`âÊ
			// ÉfÅ[É^âÊëú
			Point ptTmp = new Point((int)_pfCenter.X, (int)_pfCenter.Y);
			Bitmap bmpImg = _cIntensity.MakeBitmap(ptTmp, _cIntensity.DataWidth, _cIntensity.DataHeight, _cIntensity.DataWidth, _cIntensity.DataHeight);

			if (_arrThresholdCoord.Count > 0)
			{
				Bitmap bmp = DrawThresholdPosition(bmpImg, _arrThresholdCoord.ToArray());
				bmpImg = new Bitmap((Image)bmp);
				bmp.Dispose();
			}

			SetImage(bmpImg);
			_cShow = new clsShowImg(0, 0);
			_cShow.SetBitmap(bmpImg);
			_cShow.SetImgInfo(_cIntensity.DataWidth, _cIntensity.DataHeight, PBX_MAIN_MIN_SCALE);
			LoadImage();

			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);

			SetMainScaleMin();
			tbScale.Value = PBX_MAIN_MIN_SCALE;
			nudScale.Value = (decimal)PBX_MAIN_MIN_SCALE;
			// Å¶èCê≥
			DrawScaleImage(PBX_MAIN_MIN_SCALE);

			// ÉzÅ[ÉÄÇ…à⁄ìÆ
			btnHome_Click(null, null);

			// ê±Ç¢ó⁄Ç©ÇÁîÕàÕïœçX
			GetRangeHistogram(ref _iIndexStart, ref _iIndexLast);

			tbIndex.Minimum = (_iIndexStart + 1);
			tbIndex.Maximum = (_iIndexLast + 1);
			tbIndex.Value = tbIndex.Minimum;
			tbIndex.TickFrequency = 1;
			tbIndex.TickStyle = TickStyle.None;
			pnlIndex.Visible = true;
			pnlIndex.Enabled = true;
			nudIndex.Maximum = tbIndex.Maximum;
			nudIndex.Minimum = tbIndex.Minimum;
			nudIndex.Value = tbIndex.Value;

			SetCircleData(_iIndexStart);
			SetDataInfo(false);

			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			clsGuiUtil.EndUpdate(pbxMain);

			dgvColorTable_SetAll();

			_sMaskFile = sMask;
			SetStatusDone();
		}

		private bool SendMaskFile(double dThreshold, string sMask)
		{
			string sRetMsg = "";
			string sTmp = "";

			bool bRet = false;

			// In debug mode a PID typed into the box overrides the one from the command line.
			if (this._bDebug)
			{
				if (txtParentPid.Text.Trim().Length > 0)
				{
					int iBuf = 0;
					if (Int32.TryParse(txtParentPid.Text.Trim(), out iBuf))
					{
						_iParentPID = iBuf;
					}
				}
			}

			// ÇSÇDÇÎÇóåsÅimaskÉtÉ@ÉCÉãÇí«â¡÷Çè„èëÇ´Åj---------------------------------------
			clsRemoteTraceFunc rtf = new clsRemoteTraceFunc();

			// sTmp always names the last step tried, so in debug mode a failure message shows
			// where the chain stopped.
			sTmp = "Set ServerPid: ";
			// Without a parent PID the chain stops at the first step and bRet stays false.
			if (_iParentPID > 0)
			{
				bRet = rtf.SetServerPID(_iParentPID);
			}

			if (bRet)
			{
				sTmp += "OK.";

				sTmp = "Check ServerExe: ";
				if (rtf.CheckServerExe())
				{

					sTmp += "OK.";

					sTmp = "Start ClientChennel: ";
					bRet = rtf.StartClientChannel(_sProcessName, _sProcessMarshal);

					if (bRet)
					{
						sTmp += "OK.";

						sTmp = "Start ClientChennel: ";
						// The values sent are the form's current threshold and mask path fields.
						bRet = rtf.SendDataCommand(_dDataThreshold, new string[] { _sMaskFile });
						if (bRet)
						{
							sTmp += "OK.";
						}
						else
						{
							sTmp += "NG.";
						}
					}
					else
					{
						sTmp += "NG.";
					}
				}
				else
				{
					sTmp += "NG.";
				}
			}
			else
			{
				sTmp += "NG.";
			}

			// ìùàÍèàóù

			if (bRet)
			{
				sRetMsg = "It succeeded in reflecting the mask file.";
			}
			else
			{
				sRetMsg = "Failed to reflect the mask file.";
				if (_bDebug)
				{
					sRetMsg += "\r\n" + sTmp;
				}
			}

			clsCommonUtil.showMsg(sRetMsg);

			return bRet;
		}



		// -------------------------------------------------------
		// ÉCÉxÉìÉg
		// -------------------------------------------------------

		// é¸îgêîå©ñŸÇµÅ{EXÉgÉåÉCÉA
		private void _btnSet_Click(object sender, EventArgs e)
		{
			// èåèÇêõíËÇµÇƒÇ»Ç¢
			if (_cCoordinate == null) { return; }

			Stopwatch sw = new Stopwatch();
			sw.Start();

			SetStatuslbl("Get data...");

			// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
			LockControl(false);

			clsGuiUtil.BeginUpdate(pbxMain);

			// ïœêîèâä˙âªÇƒÇ◊Ç∆
			_cShow = null;
			if (_cPictImage != null)
			{
				_cPictImage.Dispose();
			}
			_cPictImage = null;

			_dDataThreshold = (double)nudDataThreshold.Value;
			_arrThresholdCoord = new List<Point>(GetThresholdCoord(_dDataThreshold));

			Stopwatch sw2 = new Stopwatch();		// é¸íIã≠ìxè˙ïÒêßå‰

			// Image
			Point ptTmp = new Point((int)_cCoordinate.Center.X, (int)_cCoordinate.Center.Y);
			Bitmap bmpTmp = _cIntensity.MakeBitmap(ptTmp, _cIntensity.DataWidth, _cIntensity.DataHeight, _cIntensity.DataWidth, _cIntensity.DataHeight);

			// Å¶é¸îgêîè˙ïÒÅ{ïœé≤Åy0çÏÇÈÅ{É}ÉXÉNóêÇ·ÇÇ´Ç÷ÅzÇçƒå©Ç´ÅÒ
			// é¸íIã≠ìxÇ™è„â∫åãç\ÇÕÇ‡Ç—ÇΩÇ¡ÇÕÇ‡Ç‡+É}ÉXÉNèCê≥ÅˆÇ‡Ç±ÇÍ>àÍî ìIé¸íIã≠ìxÉ`ÉFÉbÉNÅˆ>èÊéZâÊëúÅÅâÊëúïœä∑
			if (_arrThresholdCoord.Count > 0)
			{
				Bitmap bmp = DrawThresholdPosition(bmpTmp,_arrThresholdCoord.ToArray());
				bmpTmp = new Bitmap((Image)bmp);
				bmp.Dispose();
			}

			// âÊëúÇÃï`âÊ
			sw2.Start();
			SetImage(bmpTmp);
			_cShow = new clsShowImg(0, 0);
			_cShow.SetBitmap(bmpTmp);
			_cShow.SetImgInfo(_cIntensity.DataWidth, _cIntensity.DataHeight, PBX_MAIN_MIN_SCALE);
			sw2.Stop();
			sw2.Reset();

			sw2.Start();
			LoadImage();
			sw2.Stop();
			sw2.Reset();

			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);

			SetMainScaleMin();
			tbScale.Value = PBX_MAIN_MIN_SCALE;
			nudScale.Value = (decimal)PBX_MAIN_MIN_SCALE;
			// Å¶èCê≥
			DrawScaleImage(PBX_MAIN_MIN_SCALE);

			// ÉzÅ[ÉÄÇ…à⁄ìÆ
			btnHome_Click(null, null);

			// âÊëúèÓïÒÇÃï\é¶
			SetCircleData((int)nudIndex.Value-1);

			// ÉRÉìÉgÉçÅ[Éì
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			clsGuiUtil.EndUpdate(pbxMain);

			_sMaskFile = txtMask.Text.Trim();
			// ÉRÉìÉgÉçÅ[Éì
			LockControl(true);

			SetStatusDone();

			sw.Stop();
		}

		// é¸îgêîå©ñŸÇµÅP æåÇ®Ç‚ÇÒÇ‹Å„è•ê§Ç‚
		private void btnSet_Click(object sender, EventArgs e)
		{
			// èåèÇêõíËÇµÇƒÇ»Ç¢
			if (_cCoordinate == null) { return; }

			// Needs a finished Start, since the threshold is tested against histograms already
			// built.
			string sErr = "";
			if (!CheckEntryThreshold(ref sErr))
			{
				clsCommonUtil.showMsg(sErr);
				return;
			}


			Stopwatch sw = new Stopwatch();
			sw.Start();

			SetStatuslbl("Get data...");

			// ÉRÉìÉgÉçÅ[Éãì¸óÕçsìÆêßå‰
			LockControl(false);

			clsGuiUtil.BeginUpdate(pbxMain);



			// ïœêîèâä˙âªÇƒÇ◊Ç∆
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);
			nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
			tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);

			// The new threshold is stored before SetProcess; if the run fails, SetProcess restores
			// the previous one.
			_dDataThreshold = (double)this.nudDataThreshold.Value;
			SetProcess();


			// A new threshold resets the view to the minimum zoom and home position.
			tbScale.Value = PBX_MAIN_MIN_SCALE;
			nudScale.Value = (decimal)PBX_MAIN_MIN_SCALE;

			// ÉzÅ[ÉÄÇ…à⁄ìÆ
			btnHome_Click(null, null);

			// âÊëúèÓïÒÇÃï\é¶
			SetCircleData((int)nudIndex.Value - 1);

			// ÉRÉìÉgÉçÅ[Éì
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);
			nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
			tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);
			clsGuiUtil.EndUpdate(pbxMain);

			// Picks up any path typed into the mask box since the last run, for the next save and
			// Start.
			_sMaskFile = txtMask.Text.Trim();
			// ÉRÉìÉgÉçÅ[Éì
			LockControl(true);

			SetStatusDone();

			sw.Stop();
		}

		// îΩâfäJén
		private void btnReflect_Click(object sender, EventArgs e)
		{
			if (_bChangeMask)
			{
				bool bOutput = false;
				// Sending needs a saved mask, a parent PID and both process names; without them
				// the click only reapplies the button state.
				if (_bChangeMask && _iParentPID > 0 && _sProcessName.Length > 0 && _sProcessMarshal.Length > 0)
				{
					string sApp = "SAngler";
					if (_bFlounder)
					{
						sApp = "FLOUNDER";
					}

					if (clsCommonUtil.showMsg(string.Format("Do you want to reflect the mask file to {0}?",sApp),3) == DialogResult.Yes)
					{
						// Failure leaves the button enabled for another try; success disables it.
						bOutput = !SendMaskFile(this._dDataThreshold, _sMaskFile);
					}
				}
				btnReflect_SetEnable(bOutput);
			}
		}

		// âÊñ èâä˙âª
		private void btnHome_Click(object sender, EventArgs e)
		{
			// Rebuilds the transform from scratch: uniform scale MainScale and an offset of minus
			// margin times scale; margin 50 at scale 0.5 gives an offset of -25 on both axes.
			if (_cPictImage != null)
			{
				_cPictImage.MainGraphics.Dispose();
				_cPictImage.MainGraphics = null;


				double dWid = _cPictImage.MarginWidth;
				double dHei = _cPictImage.MarginHeight;
				double dSca = _cPictImage.MainScale;

				double dX = dWid * dSca;
				double dY = dHei * dSca;

				_cPictImage.MainMatrix = new Matrix((float)dSca, 0, 0, (float)dSca, (float)-dX, (float)-dY);
				_cPictImage.SetGraphics(Graphics.FromImage(pbxMain.Image));
				DrawImage();

				pbxMain.Refresh();
			}
		}
		
		private void btnReflect_SetEnable(bool bEnable)
		{
			// The stored state changes only when sending is possible; otherwise the button keeps
			// its previous state.
			if (_bChangeMask && _iParentPID > 0 && _sProcessName.Length > 0 && _sProcessMarshal.Length > 0)
			{
				_bOutputChange = bEnable;
			}
			btnReflect.Enabled = _bOutputChange;
		}


		// backworkerÇÃèàóùÉeÉXÉg

		private bool func(object sender, DoWorkEventArgs e)
		{
			bool bRest = true;

			BackgroundWorker bw = (BackgroundWorker)sender;

			System.Collections.Generic.List<string> lstMsg = new System.Collections.Generic.List<string>();
			string sCaption = string.Format("<cap>{0}\t", _sStatusMsg);

			return bRest;
		}

		// ÉXÉ^Å[Ég
		private void btnStart_Click(object sender, EventArgs e)
		{
			string sErr = "";
			if (!CheckEntryCondition(ref sErr))
			{
				clsCommonUtil.showMsg(sErr);
				return;
			}

			if (clsCommonUtil.showMsg("Start processing?",3) != DialogResult.Yes)
			{
				return;
			}

			// Start uses the path in the mask box, which also replaces any MaskFile= argument.
			_sMaskFile = txtMask.Text.Trim();

			SetParamControl();
			LockControl(false);

			StartProcess();
			LockControl(true);

			bool bRet = false;
			if (_cCoordinate != null)
			{
				bRet = true;
			}
			// Set becomes available only once a run has produced coordinate sets.
			btnSet.Enabled = bRet;

		}

		// É}ÉXÉNÉtÉ@ÉCÉãÉNÉäÉA
		private void btnMaskClear_Click(object sender, EventArgs e)
		{
			txtMask_SetText("");
		}

		// âÊëúÉtÉ@ÉCÉãÉNÉäÉA
		private void btnImageClear_Click(object sender, EventArgs e)
		{
			// An empty grid is cleared without a prompt.
			if (dgvImage.Rows.Count > 0)
			{
				if (clsCommonUtil.showMsg("Image file clear?",3) != DialogResult.Yes)
				{
					return;
				}
				_arrEntryFile.Clear();
				clsGuiUtil.dgv_Clear(dgvImage);

			}
		}

		// ÉtÉ@ÉCÉãÉÅÉjÉÖÅ[à¯ÇÁî≤Ç≠åp
		private void btnFileBrowse_Click(object sender, EventArgs e)
		{
			Button btnTmp = (Button)sender;

			TextBox tbx = null;

			string[] sFiles = null;
			string sBuff = "";

			string sPath = "";
			string[] arrExt = null;
			bool bMulti = false;
			// The button name decides the file types, multi-select and the target box; images
			// accept several files, mask and calibration one each.
			switch (btnTmp.Name)
			{
				case "btnImageBrowse":
					arrExt = new string[this.IMAGE_EXTENSION.Length];
					Array.Copy(this.IMAGE_EXTENSION, arrExt, this.IMAGE_EXTENSION.Length);
					tbx = null;
					bMulti = true;
					break;
				case "btnMaskBrowse":
					arrExt = new string[] { "mask" };
					tbx = this.txtMask;
					break;
				case "btnCalBrowse":
					arrExt = new string[] { "cal" };
					tbx = this.txtCal;
					break;
			}



			if (GetFileToDialogBox(sPath, arrExt, bMulti, ref sFiles, ref sBuff))
			{
				string sScaling = "";
				// image
				if (btnTmp.Name.Equals("btnImageBrowse"))
				{
					sBuff = "";
					// ÉäÉìÉNÉtÉ@ÉCÉãÇìoò^
					if (!CheckEntryDataLoad(sFiles[0],ref sBuff))
					{
						clsCommonUtil.showMsg(sBuff);
						return;
					}
					// Browsing replaces the whole image list, unlike dropping files, which adds to
					// it.
					dgvImage_SetAll(sFiles);
					clsGuiUtil.lblFileNum_SetText(lblImageFileNum,sFiles.Length,false);

					string sExt = clsCommonUtil.getFileExtension(sFiles[0]);
					sExt = sExt.Replace(".", "");

					lblImgExtension_SetText(sExt,false);
					return;
				}
				else
				{
					for (int i = 0; i < sFiles.Length; i++)
					{
						if (i > 0)
						{
							sScaling += "\r\n";
						}

						sScaling += sFiles[i];
					}
				}
				// Filling the calibration box raises TextChanged, which loads the file into the
				// geometry controls.
				tbx.Text = sScaling;
				tbx.Focus();
				tbx = null;
			}

		}

		// ÉtÉ@ÉCÉãÉhÉçÉbÉv
		private void txtFile_DragDrop(object sender, DragEventArgs e)
		{
			TextBox tmpTb = (TextBox)sender;

			string[] TmpFileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);

			string sType = "";
			// Only a single dropped file is accepted, and the box name decides the expected
			// extension.
			if (TmpFileName.Length == 1)
			{
				switch (tmpTb.Name)
				{
					case "txtMask":
						sType = "mask";
						break;
					case "txtCal":
						sType = "cal";
						break;
					default:
						break;
				}
			}

			if (sType.Length > 0)
			{
				clsGuiUtil.txtFile_DragDrop(tmpTb, TmpFileName, sType);
			}
		}

		// ----------------
		// calLoading
		// ----------------
		private void txtCal_TextChanged(object sender, EventArgs e)
		{
			string sCal = txtCal.Text.Trim();
			if (sCal.Length > 0)
			{
				// Skips loading when the path equals the last loaded one; a failed load does not
				// record the path, so a later change tries again.
				if (!this._sBeforeText.Equals(sCal))
				{
					clsConfigProcess cConf = new clsConfigProcess();
					if (cConf.loadCalibration(sCal))
					{
						SetCalibrationFile(cConf.CALIBRATION_INFO);
						_sBeforeText = sCal;
					}
				}
			}
		}

		// ÉeÉLÉXÉgÉZÉbÉgÅiÉtÉ@ÉCÉãÉpÉXÅj
		private delegate void SetMaskFile(string sText);
		public void txtMask_SetText(string mask)
		{
			// Marshals to the UI thread when called from a worker; the other setters built on a
			// delegate follow the same pattern.
			if (InvokeRequired)
			{
				Invoke(new SetMaskFile(txtMask_SetText), mask);
			}
			else
			{
				// txtMaskÇ…mask(ïœêî)ÇÃílÇîΩâfÇ≥ÇπÇÈ

				txtMask.Text = mask;
				txtMask.Refresh();
			}
		}



		private delegate void SetTbIndexParam(stTrackBarParam stParam);
		// TrackBarÇÃê›íË
		private void tbIndex_SetParam(stTrackBarParam stParam)
		{
			if (InvokeRequired)
			{
				Invoke(new SetTbIndexParam(tbIndex_SetParam), stParam);
			}
			else
			{
				// Minimum and maximum are set before Value so the new value falls inside the new
				// range.
				tbIndex.Minimum = stParam.Min;
				tbIndex.Maximum = stParam.Max;
				tbIndex.Value = stParam.Value;
				tbIndex.TickFrequency = stParam.TickFrequency;
				tbIndex.TickStyle = stParam.TickStyle;

			}
		}

		private delegate void SetNudIndexParam(int iMin, int iMax, int iValue);
		// NumericUpDownÇÃê›íË
		private void nudIndex_SetParam(int iMin,int iMax,int iValue)
		{
			if (InvokeRequired)
			{
				Invoke(new SetNudIndexParam(nudIndex_SetParam), iMin, iMax, iValue);
			}
			else
			{
				nudIndex.Minimum = iMin;
				nudIndex.Maximum = iMax;
				nudIndex.Value = iValue;
			}
		}

		private delegate void SetPnlIndexVisible(bool bVisible);

		// â∫íiÉpÉlÉãÇÃï\é¶è¡ãé
		private void pnlIndex_SetVisible(bool bVisible)
		{
			if (InvokeRequired)
			{
				Invoke(new SetPnlIndexVisible(pnlIndex_SetVisible), bVisible);
			}
			else
			{
				pnlIndex.Visible = bVisible;
				pnlIndex.Enabled = bVisible;
			}
		}

		// åªç›à íuÇÃï\é¶
		private void lblActPos_SetText(int x = 0, int y = 0,bool bDef=false)
		{
			string sText = "[X=---, Y=---]";
			if (!bDef)
			{
				sText = string.Format("[X={0}, Y={1}]", x, y);
			}
			lblActPos.Text = sText;
		}

		private void lblDataLength_SetText(int iDataLength,int iStart,int iLast,bool bDef=false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				// Start and last are zero based, so length 200 with range 2 to 150 shows "200
				// [3-151]".
				sAns = string.Format("{0} [{1}-{2}]", iDataLength, iStart + 1, iLast + 1);
			}
			lblDataLength.Text = sAns;
		}

		private void lblString_SetText(Label lbl,string s,bool bDef=false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				sAns = s;
			}
			lbl.Text = sAns;
		}

		private void lblInt_SetText(Label lbl, int i, bool bDef = false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				sAns = string.Format("{0}", i);
			}
			lbl.Text = sAns;
		}

		private void lblDouble_SetText(Label lbl, double dValue, bool bDef = false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				sAns = string.Format("{0:0.000}", dValue);
			}
			lbl.Text = sAns;
		}

		private void lblCenter_SetText(PointF pfCenter, bool bDef = false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				sAns = string.Format("X={0:0.###}, Y={1:0.###}", pfCenter.X, pfCenter.Y);
			}
			lblCenter.Text = sAns;
		}

		private void lblSize_SetText(int iWidth, int iHeight, bool bDef = false)
		{
			string sAns = DEF_STR;

			if (!bDef)
			{
				sAns = string.Format("W={0}, H={1}", iWidth, iHeight);
			}

			lblSize.Text = sAns;
		}

		private void lblImgExtension_SetText(string sExt, bool bDef = false)
		{
			string sAns = "Ext: ";

			bool bDefExt = false;
			if (bDef)
			{
				bDefExt = true;
			}
			else if (sExt.Length == 0)
			{
				bDefExt = true;
			}

			// An empty extension also shows the placeholder.
			if (bDefExt)
			{
				sAns += DEF_STR;
			}
			else
			{
				sAns += sExt;
			}

			lblImgExtension.Text = sAns;
		}



		private void lblDataIntensity_SetText(double dValue, bool bDef = false)
		{
			string sAns = DEF_STR;
			if (!bDef)
			{
				// Shows thousands separators and three decimals, for example 12345.6 as
				// "12,345.600".
				sAns = string.Format("{0:#,##0.000}", dValue);
			}

			lblDataIntensity.Text = sAns;
		}

		private void lblCirclePos_SetText(Label lbl, Point[] arrPos, bool bDef = false)
		{
			// Unlike the other setters, the placeholder here is an empty string, and all positions
			// are joined as "[x, y], [x, y]".
			string sAns = "";
			if (!bDef)
			{
				sAns = "";

				for (int i = 0; i < arrPos.Length; i++)
				{
					if (i > 0)
					{
						sAns += ", ";
					}
					sAns += string.Format("[{0}, {1}]", arrPos[i].X, arrPos[i].Y);
				}
			}

			lbl.Text = sAns;
		}

		// Main ÉCÉxÉìÉg---------------------------------------

		// É}ÉEÉXÉzÉCÉXãZèpÇÇ¶Ç‡ÇHópÅ¢	Å¶ÉxÅ[ÉX=äÓèÄ

		private void pbx_MouseWheel(object sender, MouseEventArgs e)
		{
			if (_cPictImage == null) { return; }

			bool bSub = false;

			if (((PictureBox)sender).Name.Equals("pbxSub"))
			{
				bSub = true;
			}

			// fScale stays 0 when already at a limit, which skips the redraw below.
			float fScale = 0;
			// É}ÉEÉXÉzÉCÉãÇñ≥Ç±Ç¡ÇƒróÇ◊ÇÍÇŒÅA25Åïèkè¨
			if (e.Delta > 0)
			{
				// æÇu‡ÇÃË‡ãSêßå¿åˆçí
				double dMax = 70;

				// Zoom in is 25 percent per notch, capped at a MainScale factor of 70; at 60 the
				// step 1.25 would give 75, so it becomes 70 / 60, about 1.167.
				if (this._cPictImage.MainScale <= dMax)
				{
					fScale = 1.25f;
					if (this._cPictImage.MainScale * fScale > dMax)
					{
						fScale = (float)(dMax / this._cPictImage.MainScale);
					}
				}
			}
			else
			{
				// æÇu‡ÇÃË‡èkè¨åˆçí
				float fMin = (float)PBX_MAIN_MIN_SCALE / 100;

				// Zoom out multiplies by 0.8 but stops at the minimum fit, expressed here as a
				// factor; a minimum of 44 percent gives 0.44.
				if (this._cPictImage.MainScale >= fMin)
				{
					fScale = 0.8f;
					if (this._cPictImage.MainScale * fScale < fMin)
					{
						fScale = fMin / (float)(this._cPictImage.MainScale);
					}
				}
			}

			if (fScale > 0)
			{
				//ÉTÉuâÊëúémîFópÇÃÉçÅ[ÉJÉãïœêîçÏê¨
				int ix = e.X;
				int iy = e.Y;

				// É~Éj´é˘»ÊÇÃìKópî÷àÕÇå¿íËâ¬î\Ç»ÅÖhÉTÉuâÊè„Ç…ÉJÅ[É\Ég,íÜâõïiïsÇ™ÇÄÅI
				if (bSub)
				{
					Point pt = this._cPictImage.GetMainMsPosToThumb(new Point(e.X, e.Y), this.pbxMain.Width, this.pbxMain.Height);
					ix = pt.X;
					iy = pt.Y;
				}

				clsGuiUtil.BeginUpdate(this);

				// Zooms about the cursor so the point under it stays in place.
				pbxMain_SetScale(ix, iy, fScale);
				clsGuiUtil.EndUpdate(this);
				this.Refresh();
			}
		}



		// É}ÉEÉXÉZÉìÉ^Å[ìÆìÆâÊÇ¬ÇØÇÈÇÊÇ§Ç…ÅÅÅÅÅu¢‚¢òÇ´ç~ÇËÇcñhé~ÅI(292,292Ç≈ïúãAÇ∑ÇÈÇ∆Ç±)
		private void pbxMain_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (_cPictImage == null) { return; }
			// éÊÇË∂Ç‹ÇÍÇΩ
			if (!this.Capture && _bMsCapMain)
			{
				_bMsCapMain = false;
				pbxMain.Cursor = Cursors.Default;

			}
		}

		private void pbxMain_MouseDown(object sender, MouseEventArgs e)
		{
			// è°ìÀÇ‡Ç©ÇÒÇø
			if (_cPictImage == null) { return; }

			if (_bMsCapMain) { return; }

			// Right button resets the view to home; left button starts a pan. Both then show the
			// clicked pixel and its value.
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				Point ptPos = _cPictImage.GetActualPositionToMain(e.X, e.Y, false);

				if (e.Button == MouseButtons.Right)
				{
					// âÊëúÇÉzÅ[ÉÄÇ…à⁄ìÆ
					btnHome_Click(null, null);
				}
				else if (e.Button == MouseButtons.Left)		// ÉÅÉCÉìâÊëúïœçÏ
				{
					_bMsCapMain = true;
					Point pt = ConvPoint(ptPos);
				}

				SetMainLastMousePosition(e.X, e.Y);
				SetActualPosition(ptPos.X, ptPos.Y);

				pbxMain.Refresh();
			}
		}

		private void pbxMain_MouseEnter(object sender, EventArgs e)
		{
			if (this._cPictImage == null) { return; }
			// Right-clickñàÇ…ì«Ç›çûÇ‹ÇÍÇÈÇÃÇ¿Ç·Ç§ÇÒÅ®äﬂÇ®ÇÒÅA

			if (!pbxMain.Focused)
			{
				pbxMain.Focus();
			}
		}

		private void pbxMain_MouseMove(object sender, MouseEventArgs e)
		{
			// ï`âÊèàóù(e.Button == MouseButtons.Left) OR âÊëúÇÃà⁄ìÆèàóù(_bMsCapThu)
			if (_cPictImage == null) { return; }

			Point ptPos = _cPictImage.GetActualPositionToMain(e.X, e.Y, false);
			Point ptCtl = ConvPoint(ptPos);

			// âÊëúà⁄ìÆèàóùóp
			if (_bMsCapMain)
			{
				// The image moves by the mouse offset since the last event, and the last position
				// is updated after drawing so each move adds only its own delta.
				clsGuiUtil.BeginUpdate(pbxMain);
				_cPictImage.MovePicture(e.X - _posMainLastMsPos.X, e.Y - _posMainLastMsPos.Y);
				clsGuiUtil.EndUpdate(pbxMain);

				pbxMain.Refresh();

				DrawImage();
				//â^Ç›ï‚Ç≤Ç∆ÅﬂÅﬂÅ©âÊëúñ Ç…ì`ÇÌÇ¡ÇƒÇ¢ÇÈÉ}ÉEÉXç¿ïW
				SetMainLastMousePosition(e.X, e.Y);
			}

			// When not panning, hovering inside the image shows the pixel position and value.
			if (!_bMsCapMain  &&
				0 <= ptPos.X && ptPos.X < _cShow.Width &&
				0 <= ptPos.Y && ptPos.Y < _cShow.Height)
			{
				SetActualPosition(ptPos.X, ptPos.Y);
			}
		}

		private void pbxMain_MouseUp(object sender, MouseEventArgs e)
		{
			if (_cPictImage == null) { return; }
			// ïsñØÉ{É^Éìèàóù
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// âÊëúà⁄ìÆèàóù
			if (_bMsCapMain)
			{
				// îƒã›éˆë˙óp
				Point ptPos = _cPictImage.GetActualPositionToMain(e.X, e.Y, false);
				Point ptCtl = ConvPoint(ptPos);
			}
			// Pan state is cleared on every left release, even if no pan was active.
			_bMsCapMain = false;
			pbxMain.Cursor = Cursors.Default;
			pbxMain.Refresh();
		}


		// MainÇÃä‚ë„ï\é¶Queue
		private void pbxMain_SetScale(int x, int y, float fScale)
		{
			// Zooms by fScale about screen point (x, y), redraws, then syncs the scale controls
			// through SetMainScale.
			Point ptAct = _cPictImage.GetActualPositionToMain(x, y, false);

			// âÊëúïœä∑
			_cPictImage.SetScale(x, y, fScale, false);

			// âÊëú`âÊ
			DrawImage();

			// á^Éìé¸îgêîÇ»Ç«ÇÃä‚ë„ï\ÅÖè‚åõ
			SetMainScale();
		}

		private void cmbPixPitch_SetItem()
		{
			// Combo entries follow _arrPixPitch order, so the selected index maps straight back to
			// an array entry.
			clsGuiUtil.BeginUpdate(cmbPixPitch);
			cmbPixPitch.Items.Clear();
			for (int i = 0; i < _arrPixPitch.Length; i++)
			{
				cmbPixPitch.Items.Add(_arrPixPitch[i].sName);
			}
			clsGuiUtil.EndUpdate(cmbPixPitch);
		}

		// -------------------------------------------------------
		// ÉIÉuÉWÉFÉNÉgÉCÉxÉìÉg
		// -------------------------------------------------------
		// ---------------------------------
		// PixPitch
		// ---------------------------------
		private void cmbPixPitch_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbPixPitch.SelectedIndex >= 0)
			{
				// Shows the decimal value of the chosen fraction with the format from
				// clsCommonUtil.getFormatToString(5).
				lblPitch.Text = _arrPixPitch[cmbPixPitch.SelectedIndex].dValue.ToString(clsCommonUtil.getFormatToString(5));
			}
		}

		// ---------------------------------
		// TrackBar
		// ---------------------------------
		// æåîzí˜
		private void tbScale_ValueChanged(object sender, EventArgs e)
		{
			if (_cPictImage == null) { return; }

			double dScale = tbScale.Value;
			// Both handlers are detached so updating the number box does not call back into this
			// handler and redraw twice.
			nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
			tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);

			nudScale.Value = (decimal)dScale;
			nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
			tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);

			DrawScaleImage(dScale);
		}


		// é¸îgêî
		private void tbIndex_ValueChanged(object sender, EventArgs e)
		{
			// Ignored before the first run, when there are no histograms.
			if (_arrHistogram.Count > 0)
			{
				int iValue = tbIndex.Value;
				nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
				tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);

				nudIndex.Value = (decimal)iValue;
				nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
				tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);

				SetCircleData(iValue - 1);
			}
		}

		// ---------------------------------
		// NumericUpDown
		// ---------------------------------

		// é¸îgêî
		private void nudIndex_ValueChanged(object sender, EventArgs e)
		{
			int iValue = (int)nudIndex.Value;
			// Values outside the track bar range are ignored, so the bar never receives a value it
			// would reject.
			if (iValue >= tbIndex.Minimum && iValue <= tbIndex.Maximum)
			{
				nudIndex.ValueChanged -= new EventHandler(this.nudIndex_ValueChanged);
				tbIndex.ValueChanged -= new EventHandler(tbIndex_ValueChanged);
				tbIndex.Value = iValue;

				nudIndex.ValueChanged += new EventHandler(this.nudIndex_ValueChanged);
				tbIndex.ValueChanged += new EventHandler(tbIndex_ValueChanged);

				SetCircleData(iValue - 1);
			}
		}

		// æåîzí˜
		private void nudScale_ValueChanged(object sender, EventArgs e)
		{
			int iValue = (int)nudScale.Value;
			if (iValue >= tbScale.Minimum && iValue <= tbScale.Maximum)
			{
				nudScale.ValueChanged -= new EventHandler(this.nudScale_ValueChanged);
				tbScale.ValueChanged -= new EventHandler(tbScale_ValueChanged);
				// í éûÉ|ÉCÉìÉgÇîFéØ
				tbScale.Value = iValue;
				nudScale.ValueChanged += new EventHandler(this.nudScale_ValueChanged);
				tbScale.ValueChanged += new EventHandler(tbScale_ValueChanged);

				DrawScaleImage(iValue);
			}
		}

		// ---------------------------------
		// Chart
		// ---------------------------------

		private void chtHistogram_SetMajorInterval(int iDataCount)
		{
			bool bMinus = false;

			double dAxisX = 0;
			double dAxisY = 0;
			double dDiffX = 0;
			double dDiffY = 0;

			// The X interval is the largest power of ten not above the axis range, lowered one
			// decade when that leaves fewer than three intervals on more than ten points. Range 99
			// gives 10, while range 25 gives 10, then 1.
			dDiffX = chtHistogram.ChartAreas[0].AxisX.Maximum - chtHistogram.ChartAreas[0].AxisX.Minimum;
			if (dDiffX < 0)
			{
				bMinus = true;
				dDiffX = -dDiffX;
			}

			if (dDiffX > 0)
			{
				double dTmp = Math.Log10(dDiffX);
				double dIndex = 0;
				if (bMinus)
				{
					dIndex = Math.Ceiling(dTmp);
				}
				else
				{
					dIndex = Math.Floor(dTmp);
				}
				dAxisX = Math.Pow(10, dIndex);

				if ((iDataCount > 10) && ((dDiffX / dAxisX) < 3))
				{
					dIndex--;
					dAxisX = Math.Pow(10, dIndex);
				}


				chtHistogram.ChartAreas[0].AxisX.MajorGrid.Interval = dAxisX;
				chtHistogram.ChartAreas[0].AxisX.Interval = dAxisX;
			}

			// The Y interval starts at the largest power of ten within the range and drops one
			// decade when fewer than two intervals would remain.
			dDiffY = chtHistogram.ChartAreas[0].AxisY.Maximum - chtHistogram.ChartAreas[0].AxisY.Minimum;
			if (dDiffY < 0)
			{
				bMinus = true;
				dDiffY = -dDiffY;
			}

			if (dDiffY > 0)
			{
				double dTmp = Math.Log10(dDiffY);
				double dIndex = 0;
				if (bMinus)
				{
					dIndex = Math.Ceiling(dTmp);
				}
				else
				{
					dIndex = Math.Floor(dTmp);
				}
				dAxisY = Math.Pow(10, dIndex);
				// iMod counts whole intervals and rounds the remainder up when it is at least half
				// an interval; range 101 with interval 100 gives 1, so the interval drops to 10.
				int iMod = (int)(dDiffY / dAxisY);
				double dz = dDiffY % dAxisY;

				dz = Math.Round(dz / dAxisY, 0);
				if (dz >= 1)
				{
					iMod += 1;
				}

				if ((iDataCount > 1) && (iMod < 2))
				{
					dIndex--;
					dAxisY = Math.Pow(10, dIndex);
				}

				chtHistogram.ChartAreas[0].AxisY.MajorGrid.Interval = dAxisY;
				chtHistogram.ChartAreas[0].AxisY.Interval = dAxisY;

				// The offset moves grid lines onto multiples of the interval; a minimum of 19 with
				// interval 10 gives an offset of -9, so lines fall on 20, 30 and so on.
				dz = chtHistogram.ChartAreas[0].AxisY.Minimum % dAxisY;
				chtHistogram.ChartAreas[0].AxisY.IntervalOffset = -dz;

			}
		}

		// ---------------------------------
		// dgvImage
		// ---------------------------------
		private void dgvImage_DragDrop(object sender, DragEventArgs e)
		{
			// Dropped files are sorted and added to the files in the grid, and the whole list is sorted
			// again; duplicates are kept. Only the first dropped file is validated.
			string[] TmpFileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);

			// ÉåÉRÅ[ÉhçÏê¨
			string sExt = clsCommonUtil.getFileExtension(TmpFileName[0]);
			// The extension label follows the first dropped file as given, before sorting.
			sExt = sExt.Replace(".", "");

			Array.Sort(TmpFileName);
			string sBuff = "";
			// ÉäÉìÉNÇùÃå|
			if (!CheckEntryDataLoad(TmpFileName[0],ref sBuff))
			{
				clsCommonUtil.showMsg(sBuff);
				return;
			}

			// ëÉêîÇ™ë¨ìxìIÇ…ñ ÇˆÇ¬ÇÃÇ≈èIóπÇ≥ÇπÇƒÇ¸ÇÈ
			_arrEntryFile = new List<string>(dgvImage_GetFile());
			_arrEntryFile.AddRange(TmpFileName);
			string[] sTmp = _arrEntryFile.ToArray();
			Array.Sort(sTmp);
			_arrEntryFile = new List<string>(sTmp);

			dgvImage_SetAll(_arrEntryFile.ToArray());
			// This overload also takes the right edge of the grid, which the browse path does not
			// pass.
			clsGuiUtil.lblFileNum_SetText(lblImageFileNum,this.dgvImage.Left + this.dgvImage.Width,_arrEntryFile.Count, false);

			lblImgExtension_SetText(sExt,false);
		}

		// DataGridViewÅÅImage
		private void dgvImage_SetAll(string[] arrFile)
		{
			clsGuiUtil.BeginUpdate(this.dgvImage);
			clsGuiUtil.dgv_Clear(dgvImage);

			if (arrFile != null)
			{
				for (int i = 0; i < arrFile.Length; i++)
				{
					dgvImage.Rows.Add();
					dgvImage.Rows[i].Cells[0].Value = arrFile[i];
				}
			}
			clsGuiUtil.dgv_ClearSelection(dgvImage);
			clsGuiUtil.EndUpdate(this.dgvImage);
		}

		private string[] dgvImage_GetFile()
		{
			List<string> lstGetFiles = new List<string>();
			for (int i = 0; i < dgvImage.Rows.Count; i++)
			{
				// Each row holds one path in its only column; rows come back in grid order, which
				// is sorted order.
				string sFile = dgvImage.Rows[i].Cells[0].Value.ToString();
				lstGetFiles.Add(sFile);
			}
			return lstGetFiles.ToArray();
		}

		// ---------------------------------
		// dgvLevel
		// ---------------------------------
		// ÉJÉâÅ[ÉeÅ[ÉuÉãÇÃèÄî∏
		private void dgvColorTable_SetAll()
		{
			if (_cIntensity != null)
			{
				clsGuiUtil.BeginUpdate(dgvColorTable);
				clsGuiUtil.dgv_Clear(dgvColorTable);

				// ÉfÅ[É^ê›íË
				if (_cIntensity.ValueLevel.Length > 0)
				{
					// One row per colour level: a swatch, the level number and its value with
					// three decimals.
					for (int i = 0; i < _cIntensity.ValueLevel.Length; i++)
					{
						dgvColorTable.Rows.Add();

						// ÉTÉìÉvÉãênê∂ê¨
						Color clr = _cIntensity.GetColor(_cIntensity.ValueLevel[i]);
						dgvColorTable.Rows[i].Cells[0].Value = GetSampleBmp(clr);

						dgvColorTable.Rows[i].Cells[1].Value = (i).ToString();
						dgvColorTable.Rows[i].Cells[2].Value = string.Format("{0:#,##0.000}",_cIntensity.ValueLevel[i]);
					}

					clsGuiUtil.dgv_ClearSelection(dgvColorTable);
				}
				clsGuiUtil.EndUpdate(dgvColorTable);
			}
		}

		// ---------------------------------
		// txtLog
		// ---------------------------------
		private void txtLog_AddText(string sText)
		{
			txtLog.Text += string.Format("- {0}\r\n", sText);
		}


		// ---------------------------------
		// ÇªÇÃëº
		// ---------------------------------
		// èoóÕ
		private void tsmiOutput_Click(object sender, EventArgs e)
		{
			string sMsg = "Save mask data?";
			string sFile = "";
			string sErr = "";

			// Saving is refused when the last threshold run marked no pixels.
			if (!CheckOutputMask(ref sErr))
			{
				clsCommonUtil.showMsg(sErr);
				return;
			}

			if (!clsCommonUtil.showMsg(sMsg, 3).Equals(DialogResult.Yes))
			{
				return;
			}

			SetStatuslbl("Mask data saving...");

			string sTitle = "mask file(*.mask)|*.mask";
			string sGetExt = "mask";
			// No mask yet: the dialog opens without a folder (GetDirectoryName throws on "").
			string sPlacePath = _sMaskFile.Length > 0 ? clsCommonUtil.getDirectoryName(_sMaskFile) : "";
			// The current mask path is offered as the default name, so saving over the loaded mask
			// is one click.
			sFile = clsGuiUtil.getSaveFile(sTitle, sGetExt, "Save mask file", sPlacePath, _sMaskFile);

			bool bOutput = false;
			if (sFile.Length > 0)
			{
				bOutput = SaveFile(sFile);
			}
			else
			{
				SetStatusInterrupt();
			}

			// A failed or cancelled save passes false, which disables the reflect button when
			// sending is possible.
			btnReflect_SetEnable(bOutput);

		}

		// èIóπ
		private void tsmiClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		// ê›íË
		private void tsmiSetting_Click(object sender, EventArgs e)
		{
			fmSetting frmSetting = new fmSetting(this._cAzPrc, this._sCurrentPath);
			frmSetting.ShowDialog(this);
			// Only an OK result copies the configured threshold into the box; the markers stay
			// unchanged until Set is pressed.
			if (frmSetting.Return == DialogResult.OK)
			{
				nudDataThreshold.Value = (decimal)this._cAzPrc.AzConf.Threshold;
			}
			frmSetting.Dispose();
		}

		// ÉoÅ[ÉWÉáÉìïÒ
		private void tsmiAbout_Click(object sender, EventArgs e)
		{
			List<string> lstMsg = new List<string>();
			string sTmp = "";

			sTmp = "Created by A. Writer and B. Writer and C. Writer and D. Writer";
			lstMsg.Add(sTmp);
			sTmp = "Copyright (C) Example Group, Example Facility, Example Institute, 2019 - ";
			lstMsg.Add(sTmp);

			fmAbout fm = new fmAbout(Color.MediumBlue, APP_NAME , APP_VERSION, lstMsg.ToArray());
			fm.Text = "About";
			fm.ShowDialog(this);
			fm.Dispose();
		}

		// ÉTÅ[ÉoÅ[ÇÃï€éùèàóù
		private void fmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// â÷ÉRÉRÇ…ì¸ÇÍÇﬁí‚é¸îgêîÅÅÅÅÅ@é¸îgêîèÓïÒÇÇ®ÇÒÇ»Ç≥Ç¢
			bool bEnd = false;
			// Closing needs a confirmation; a failed send of the mask also keeps the window open.
			if (clsCommonUtil.showMsg("Close Azimuthal Intensity Histogram?",3) == DialogResult.Yes)
			{
				bEnd = true;
			}

			if (bEnd)
			{
				if (this._bOutputChange)
				{
					if (_bChangeMask && _iParentPID > 0 && _sProcessName.Length > 0 && _sProcessMarshal.Length > 0)
					{
						string sApp = "SAngler";
						if (_bFlounder)
						{
							sApp = "FLOUNDER";
						}

						// Offered only while the reflect button is enabled and sending is
						// possible, so a mask already sent is not offered again.
						if (clsCommonUtil.showMsg(string.Format("Do you want to apply the mask file to {0}?", sApp), 3) == DialogResult.Yes)
						{
							bEnd = SendMaskFile(this._dDataThreshold, this._sMaskFile);

							if (!bEnd)
							{
								clsCommonUtil.showMsg("Failed to save the mask file.");
							}
						}
					}

				}
			}

			if (bEnd)
			{
				// A confirmed close clears any earlier cancel request; otherwise the close is
				// cancelled.
				if (e.Cancel)
				{
					e.Cancel = false;
				}
			}
			else
			{
				e.Cancel = true;
			}
			
		}

		// ê›íËÉqÉXÉgÉâÉÄÅiÉpÉåÉbÉgÅjÉNÉäÉA
		private void fmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// _cShowÇÕç°ièion Main
			_cShow = null;
			// Releases the picture and the large data arrays before the optional folder deletion.
			if (_cPictImage != null)
			{
				_cPictImage.Dispose();
			}
			_cPictImage = null;
			_cIntensity = null;
			_cCoordinate = null;

			_arrHistogram = null;
			_arrThresholdCoord = null;

			// çÏã∆âÊëúÇÃçÌèú
			if (_bWorkingImage)
			{
				if (clsCommonUtil.chkDirExists(_sWorkingPath))
				{
					// The working folder is deleted only after the user confirms.
					if (clsCommonUtil.showMsg("Do you want to delete the working folder?\r\n\r\n" +
												string.Format("\"{0}\"",_sWorkingPath),3).Equals(DialogResult.Yes))
					{
						string sErr = "";
						if(!DeleteWorkingImage(ref sErr))
						{
							clsCommonUtil.showMsg(sErr);
						}
					}
				}
			}

			if (_cAzPrc != null)
			{
				_cAzPrc = null;
			}

			_arrEntryFile = null;

			// Forces a collection so the released image data is freed at once.
			System.GC.Collect();
		}


		// StatusBar
		private delegate void SetStatusCaption(string sText);

		public void tsStatus_SetText(string status)
		{
			if (InvokeRequired)
			{
				Invoke(new SetStatusCaption(tsStatus_SetText), status);
			}
			else
			{
				tsStatus.Text = status;
				sttStatus.Refresh();
			}
		}

		private void tsMem_SetText(string def="")
		{
			tsMem.Text = "TotalMemory: ";
			// With no argument the label shows the memory figure from clsCommonUtil.getMemoryInfo.
			if (def.Length == 0)
			{
				tsMem.Text += clsCommonUtil.getMemoryInfo() + " byte.";
			}
			else
			{
				tsMem.Text += def;
			}

			// Outside debug mode the label is blanked after being set, so only debug runs show
			// memory use.
			if (!_bDebug)
			{
				tsMem.Text = "";
			}
			sttStatus.Refresh();
		}
		// ProgressBar
		private void tsProgress_Set(int iMax, int iMin)
		{
			tsProgress.Minimum = iMin;
			tsProgress.Maximum = iMax;
		}

		// ÉvÉçÉOÉåÉXÉoÅ[ÇÃï\é¶óLñ≥

		private delegate void SetVisibleProgress(bool bVisible);

		private void tsProgress_Visible(bool bVisible)
		{
			if (InvokeRequired)
			{
				Invoke(new SetVisibleProgress(tsProgress_Visible), bVisible);
			}
			else
			{
				tsProgress.Visible = bVisible;
				Refresh();
			}
		}

		private delegate void UpdateProgress(int iValue);

		// ÉvÉçÉOÉåÉXÉoÅ[ÇÃçXêV
		public void tsProgress_Update(int iValue)
		{
			if (InvokeRequired)
			{
				Invoke(new UpdateProgress(tsProgress_Update), iValue);
			}
			else
			{
				// The value must lie within the progress bar range.
				tsProgress.Value = iValue;
				Refresh();
			}
		}

		// ------------------------------
		// BackgroundWorker
		// ------------------------------
		// ÉvÉçÉOÉåÉXî‘çÜï\é¶
		private void backworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (_bProgressAction)
			{
				return;
			}

			_bProgressAction = true;
			int iTmp = 0;
			try
			{
				if (e.ProgressPercentage < 0)
				{
					_iProcessCurrent = 0;
				}
				else if (_iProcessMax <= e.ProgressPercentage)
				{
					_iProcessCurrent = _iProcessMax;
				}
				else
				{
					_iProcessCurrent = e.ProgressPercentage;
				}

				iTmp = _iProcessCurrent;

				if (_bProcessPercent)
				{
					iTmp = (_iProcessCurrent * 100) / _iProcessMax;
				}
				tsProgress_Update(iTmp);

				// ÉÅÉãÉVÉXï¿çs
				string sRead = (string)e.UserState;
				string sCap = GetCaptionBackWorker(sRead);
				SetStatuslbl(sCap);
			}
			catch (Exception)
			{ }
			finally
			{
				_bProgressAction = false;
			}

		}

		// TotalMemoryçXêV
		private void tmMemory_Tick(object sender, EventArgs e)
		{
			tsMem_SetText();
		}

		// --------------------------
		//
		// --------------------------
		private void clsFileInfo_OnTrance(clsFileInfo.clsFileInfoEventArg e)
		{
			// ë´ÇËÇ»ÇØÇÍÇŒåpè≥ÅEå§úpÇµÇÒ
			_bTrace = true;
			string sWork = "";

			string sCmd = GetCommandString(e.Command);

			sWork = "OnTrace --> ";
			sWork = sWork + "Cmd=" + sCmd + ", ";
			sWork = sWork + "Pt=" + e.Point.ToString() + ", ";
			sWork = sWork + "File=" + e.FileList.Length.ToString() + "\r\n";
			txtLog_AddText(sWork);
			ReceiveCommand(e.Command, e.Point, e.FileList);

			_bTrace = false;
		}
	}
}
