/*
 * Builds and manages a plot-analysis window that holds a chart, a checkable file list and up to
 * three Guinier result panels. The constructor stores the log, setup, linkage data, main form and
 * plot object, builds an output helper, sets tooltips and calls Init. Init fixes the form size,
 * resets the analysis list, colors and clears the three result panels and wires events and the
 * chart. InitPlacement lays out the split containers and keeps the result area only for Guinier
 * and N_Kratky modes. Shown starts the memory timer, and FormClosed stops it and drops every
 * shared reference.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection; // format
using System.Diagnostics;
using System.Runtime.InteropServices; // for DLL
using System.Reflection.Emit;
using Label = System.Windows.Forms.Label;
using System.Drawing; // image
using System.Windows.Forms.DataVisualization.Charting; // Add for Chart
using clsImgAggrPrj; // Color selection
using System.IO; // file*
using System.Threading; // for thread*
using System.Globalization; // for Show Text
using System.Runtime.Remoting;


namespace SAngler
{
    public partial class fmAnaPlt : Form
    {

        /// <summary>
        /// These references come in through the constructor, and FormClosed sets all of them to
        /// null. Any handler that runs after close and uses one of them would throw
        /// NullReferenceException.
        /// </summary>
        private clsLog CLS_LOG;
        private clsSetup CLS_SETUP;
        private clsFuncAutorg CLS_AUTORG;
        private clsAnalysisPlot CLS_ANAPLT;
        private clsAnalysisOutput CLS_OUTPUT;
        private fmMain FORM_MAIN;

        /// <summary>
        /// This is built by a field initializer, so it exists before the constructor body runs.
        /// FormClosed nulls it.
        /// </summary>
        private clsGuinierAnalysis CLS_GUI_ANA = new clsGuinierAnalysis("", "", null, null, 10);
        private clsImgAggrPrj.clsColorFunc CLS_COLORTABLE = new clsImgAggrPrj.clsColorFunc();

        private double[] m_arrDataRange; // Array of file number

        private bool m_bDebug;
        /// <summary>
        /// Placeholder text for labels that have no value yet. It is used for the scale limits, the
        /// plotted file name and the memory readout.
        /// </summary>
        private const string DEF_STR = "---";

        private const int FORM_WIDTH = 1280;
        private const int FORM_HEIGHT = 720;

        /// <summary>
        /// Becomes tmMemory.Interval in Init. A Windows Forms timer interval is in milliseconds, so
        /// the memory readout refreshes every 3 seconds once Shown enables the timer.
        /// </summary>
        private const int TOTALMEMORY_UPDATE = 3000;

        private int[] m_arrI_ResultCtrlLeft = new int[10];
        private double m_dBefValueDatagrid = double.NaN;

        private const int PNL_GUIRES_WIDTH = 450;
        /// <summary>
        /// Used as the vertical result scroll bar's LargeChange. This matches the three stacked
        /// result panels pnlGuiRes_0 to pnlGuiRes_2, so one page step moves by three results.
        /// </summary>
        private const int GUI_RESULT_SHOW = 3;
        private stLinkageExternalExe m_stLinkageExe;

        // === DrawData plot info ===
        private SeriesChartType m_emPltType = SeriesChartType.Line;
        private bool m_bShowRight;
        private bool m_bChartPointVal;
        private bool m_bChtZoomLimit;

        public clsSettingInfo m_cSettingInfo;

        private string m_sStatusMsg = "";

        private bool m_bPltMark;

        private int m_iFileListSelectIndex = -1;

        // --- 2024/04/18 ---
        // Optimize for Check/UnCheck All(false, true)
        private bool m_bInsert;
        // --- 2024/04/18 ---

        // Double logarithmic checked variable
        private bool m_bDoubleLog;

        // For zoom function
        private bool PLOT_ZOOM;
        private bool FLG_MOUSE_CAP;
        private Point LAST_MOUSE_POS;
        private Point START_MS_CAP_POS;
        private PointF MS_CAP_1, MS_CAP_2;
        private PointF PLT_AREA_PX_ST, PLT_AREA_PX_LT;                 // PLT_AREA_PX_ST represents the point in the upper left corner
        private PointF PLT_ALL_VAL_MIN, PLT_ALL_VAL_MAX;             // Used to save the minimum and maximum values of all data
        private PointF PLT_SHOW_VAL_MIN, PLT_SHOW_VAL_MAX;           // Used to save the minimum and maximum values currently displayed

        clsAnaFrmInfo m_cAnaFrmData = new clsAnaFrmInfo();
        List<clsAnalysisInfo> m_arrAnalysisList = new List<clsAnalysisInfo>();
        List<clsAnaGuiResult> m_arrAnaGuiResult = new List<clsAnaGuiResult>();

        /// <summary>
        /// Index 0 is an empty string, so only indexes 1 and 2 name an application.
        /// </summary>
        private string[] AUTORG_APP = { "", "autorg", "autorg_kek" };
        private string[] CAPTION_MSG = { "Drawing...", "Loading...", "Processing..." };

        private emAutorgAppIndex _emNkratkyAutorg;
        private clsAnaOutput m_cOutput = new clsAnaOutput();

        /// <summary>
        /// Relative path to a batch file. The verbatim string keeps the backslash literal.
        /// </summary>
        private const string APP_AUTORG_KEK = @"autorg_kek\autorg_kek_client.bat";

        /// <summary>
        /// Reads the mode from m_cAnaFrmData. That object is a fresh clsAnaFrmInfo from the field
        /// initializer, so before any data is set this returns that class's default emClass.
        /// </summary>
        public emAnaPltMode PlotMode { get { return m_cAnaFrmData.emClass; } }
        
        private string m_sFormTitle = "";
        private string m_sChartLabelX = "";
        private string m_sChartLabelY = "";
        private string m_sChartLabelXUnit = "";

        private readonly string[] OUTPUT_RESULT_LABEL = { "Conc.", "Rg", "dRg", "I(0)", "dI(0)", "I(0)/C", "dI(0)/C" };
        private readonly string[] ARR_IMG_TYPE = { ".jpg", ".png", ".bmp" };
        private readonly string[] ARR_INFO_SPACE = { "Top", "Bottom" };
        private readonly string[] ARR_OUTPUT_X_LABEL = { "X axis", "X squared", "" };

        // === Controls ===
        private System.ComponentModel.IContainer components;
        private Panel pnlMsCap;
        private ToolTip ttpBtn;
        private MenuStrip mnsTools;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem outputToolStripMenuItem;
        private ToolStripMenuItem outputFileToolStripMenuItem;
        private ToolStripMenuItem captureImageToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem standerdizationToolStripMenuItem;
        private ToolStripMenuItem scaleToolStripMenuItem;
        private ToolStripMenuItem cNormToolStripMenuItem;
        private ToolStripMenuItem resetToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem rangeSpecificationToolStripMenuItem;
        private SplitContainer spcnBkHorizontal;
        private Panel pnlAction;
        private Label lblCaption;
        private Chart chtMain;
        private Button btnAnaHideR;
        private DataGridView dgPltFileList;
        private DataGridView dgPltHideList;
        private ToolStripMenuItem inputToolStripMenuItem;
        private ToolStripMenuItem inputDatFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Panel pnlPointInfo;
        private GroupBox grpPointDetails;
        private Button btnUnChecked;
        private Button btnChecked;
        private Button btnChtDraw;
        private Label lblPltYHeader;
        private Label lblPltY;
        private Label lblPltX;
        private Label lblPltXHeader;
        private Label lblPltFile;
        private Label label1;
        private GroupBox groupBox2;
        private Label lblScaleMaxY;
        private Label label24;
        private Label lblScaleMinY;
        private GroupBox groupBox1;
        private Label lblScaleMaxX;
        private Label label15;
        private Label lblScaleMinX;
        private System.Windows.Forms.Timer tmMemory;
        private DataGridViewTextBoxColumn clH_Id;
        private DataGridViewImageColumn clH_Std;
        private DataGridViewImageColumn clH_Clr;
        private DataGridViewTextBoxColumn clH_File;
        private DataGridViewTextBoxColumn clH_Factor;
        private DataGridViewTextBoxColumn clH_Conc;
        private ToolStripMenuItem guinierAnalysisToolStripMenuItem;
        private ToolStripMenuItem manualToolStripMenuItem;
        private ToolStripMenuItem autoautorgToolStripMenuItem;
        private ToolStripMenuItem outputResultDataToolStripMenuItem;
        private Panel pnlGuiResult;
        private Panel pnlFileList;
        private Panel pnlGuiRes_0;
        private Label lblGuiResI0PerC_0;
        private Label lblGuiRes_HI0PerC_0;
        private Label lblGuiResI0_0;
        private Label lblGuiRes_HI0_0;
        private Label lblGuiResRg_0;
        private Label lblGuiRes_HRg_0;
        private Label lblGuiResLimit_0;
        private Label lblGuiRes_HLimit_0;
        private Label lblGuiResRngQ2_0;
        private Label lblGuiRes_HRngQ2_0;
        private VScrollBar sbvGuiResult;
        private HScrollBar sbhGuiResult;
        private SplitContainer spcnRightVertical;
        private Panel pnlGuiRes_2;
        private Label lblGuiResI0PerC_2;
        private Label lblGuiRes_HI0PerC_2;
        private Label lblGuiResI0_2;
        private Label lblGuiRes_HI0_2;
        private Label lblGuiResRg_2;
        private Label lblGuiRes_HRg_2;
        private Label lblGuiResLimit_2;
        private Label lblGuiRes_HLimit_2;
        private Label lblGuiResRngQ2_2;
        private Label lblGuiRes_HRngQ2_2;
        private Panel pnlGuiRes_1;
        private Label lblGuiResI0PerC_1;
        private Label lblGuiRes_HI0PerC_1;
        private Label lblGuiResI0_1;
        private Label lblGuiRes_HI0_1;
        private Label lblGuiResRg_1;
        private Label lblGuiRes_HRg_1;
        private Label lblGuiResLimit_1;
        private Label lblGuiRes_HLimit_1;
        private Label lblGuiResRngQ2_1;
        private Label lblGuiRes_HRngQ2_1;
        private Label lblGuiResFile_2;
        private Label lblGuiRes_HFile_2;
        private Label lblGuiResFile_1;
        private Label lblGuiRes_HFile_1;
        private Label lblGuiResFile_0;
        private Label lblGuiRes_HFile_0;
        private ContextMenuStrip cntMnGuiAna;
        private ToolStripMenuItem cntMnManualToolStripMenuItem;
        private ToolStripMenuItem cntMnAutoToolStripMenuItem;
        private DataGridViewCheckBoxColumn clChk;
        private DataGridViewTextBoxColumn clId;
        private DataGridViewImageColumn clStd;
        private DataGridViewImageColumn clColor;
        private DataGridViewTextBoxColumn clName;
        private DataGridViewTextBoxColumn clFactor;
        private DataGridViewTextBoxColumn clMulti;
        private DataGridViewTextBoxColumn clConc;
        private Label lblGuiResRngQ_0;
        private Label lblGuiRes_HRngQ_0;
        private Label lblGuiResRngQ_2;
        private Label lblGuiRes_HRngQ_2;
        private Label lblGuiResRngQ_1;
        private Label lblGuiRes_HRngQ_1;
        private Label lblGuiRes_HAggr_2;
        private Label lblGuiRes_Quality_2;
        private Label lblGuiRes_HQuality_2;
        private Label lblGuiRes_HAggr_1;
        private Label lblGuiRes_Quality_1;
        private Label lblGuiRes_HQuality_1;
        private Label lblGuiRes_HAggr_0;
        private Label lblGuiRes_Quality_0;
        private Label lblGuiRes_HQuality_0;
        private Button btnListDelete;
        private ToolStripMenuItem allAutoautorgToolStripMenuItem;
        private ToolStripMenuItem cntMnAllAutoautorgToolStripMenuItem;
        private StatusStrip sttAnalysis;
        private ToolStripStatusLabel tsStatus;
        private ToolStripProgressBar tsProgress;
        private ToolStripStatusLabel tsMem;
        private ToolStripMenuItem cntMnAutoautorgkekToolStripMenuItem;
        private ToolStripMenuItem cntMnAllAutoautorgkekToolStripMenuItem;
        private Label lblGuiRes_Autorg_0;
        private Label lblGuiRes_Autorg_1;
        private Label lblGuiRes_Autorg_2;
        private ToolStripMenuItem AutorgkekToolStripMenuItem;
        private ToolStripMenuItem AllAutoautorgkekToolStripMenuItem;
        private CheckBox ckbLogPlot;
        private Label lblGuiRes_Aggr_2;
        private Label lblGuiRes_Aggr_1;
        private Label lblGuiRes_Aggr_0;
        
        /// <summary>
        /// Order matters here. InitializeComponent must run first because the following lines set
        /// properties on designer-created controls such as ttpBtn. FORM_MAIN must be assigned
        /// before CLS_OUTPUT is built and before Init, because both read from the main form.
        /// </summary>
        public fmAnaPlt(clsLog cLog, clsSetup cSet, stLinkageExternalExe stLinkage, fmMain frm, clsAnalysisPlot cPlt, bool debug)
        {
            InitializeComponent();
            CLS_LOG = cLog;             // Log
            CLS_SETUP = cSet;           // Setup information
            // The constructor starts the autorg helper as null, and FormClosed clears it again.
            CLS_AUTORG = null;

            m_bDebug = debug;
            m_stLinkageExe = stLinkage;

            FORM_MAIN = frm;        // Main form
            CLS_ANAPLT = cPlt;
            // frm must not be null, because its AppName and AppVersion are read here to build the
            // output helper.
            CLS_OUTPUT = new clsAnalysisOutput(cSet, FORM_MAIN.AppName, FORM_MAIN.AppVersion, m_bDebug);

            // Initialize ToolTip control
            ttpBtn.InitialDelay = 1000;
            // Delays are in milliseconds: a tip appears after 1 s, reappears 1 s after moving
            // between controls and stays for 10 s. ShowAlways shows tips even when the form is not
            // active.
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            // Set ToolTip
            ttpBtn.SetToolTip(btnChecked, "All checked");
            ttpBtn.SetToolTip(btnUnChecked, "All unchecked");
            // The hide button's tip text comes from GetHideButtonToolTip. Init then runs the
            // hide-button click handler once.
            ttpBtn.SetToolTip(btnAnaHideR, GetHideButtonToolTip());
            //--------

            Init();
        }

        private void fmAnaPlt_Shown(object sender, EventArgs e)
        {
            // Setting TopMost true and then false lifts the window to the front of the z-order
            // without leaving it pinned above other windows.
            Activate();
            TopMost = true;
            TopMost = false;

            // The memory timer is enabled only here, so ticks start once the form is shown. Until
            // then the memory label keeps the DEF_STR set in Init.
            tmMemory.Enabled = true;
        }

        private void fmAnaPlt_ResizeBegin(object sender, EventArgs e)
        {
            // This pairs with the ResumeLayout in ResizeEnd, so layout is held back while the user
            // drags the border.
            this.SuspendLayout();
        }

        private void fmAnaPlt_ResizeEnd(object sender, EventArgs e)
        {
            // Invalidate queues a repaint, and the ResumeLayout below applies the layout deferred
            // by ResizeBegin.
            this.Invalidate();
            this.PerformLayout();
            // Resume call.
            this.ResumeLayout();
        }

        private void fmAnaPlt_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer is stopped first so no tick runs while the state below is being cleared.
            tmMemory.Enabled = false;
            m_arrAnalysisList.Clear();
            m_arrAnalysisList = null;
            // m_arrAnalysisList is already null when DelArrAnaListInfo runs, so that method must
            // not use the list.
            DelArrAnaListInfo();

            FORM_MAIN = null;
            CLS_ANAPLT = null;
            CLS_SETUP = null;
            CLS_LOG = null;
            CLS_AUTORG = null;
            CLS_GUI_ANA = null;
            CLS_COLORTABLE = null;
            CLS_OUTPUT = null;

            if (dgPltFileList != null) dgPltFileList.Dispose();
            if (dgPltHideList != null) dgPltHideList.Dispose();

            // Forces a garbage collection after the references are dropped and both grids are
            // disposed.
            System.GC.Collect();
        }

        /// <summary>
        /// Runs inside BeginUpdate/EndUpdate so the many position changes show as one update. Sizes
        /// come from the form's current size; the worked numbers below assume the 1280 by 720 size
        /// that Init sets.
        /// </summary>
        private void InitPlacement(emAnaPltMode emMode)
        {
            clsGuiUtil.BeginUpdate(this);

            spcnBkHorizontal.Left = 0;
            spcnBkHorizontal.Top = mnsTools.Height + 3;
            spcnBkHorizontal.Width = this.Width - 16;
            // Height is the form height minus the menu strip, a 3 px gap, the status strip and 40
            // px. At 720 high, with a 24 px menu and a 22 px status strip, that gives 720 − 89 =
            // 631.
            spcnBkHorizontal.Height = this.Height - (mnsTools.Height + 3 + sttAnalysis.Height + 40);
            spcnBkHorizontal.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            // With the form 1280 wide, the container is 1264 wide and the splitter sits at 764.
            // This leaves about 500 px on the right for the file list and results.
            spcnBkHorizontal.SplitterDistance = spcnBkHorizontal.Width - 500;

            pnlPointInfo.Dock = DockStyle.Bottom;

            spcnRightVertical.Left = 0;
            spcnRightVertical.Top = 0;
            spcnRightVertical.Width = spcnBkHorizontal.Panel2.Width - 2;
            // pnlPointInfo is docked to the bottom of the right panel, so the vertical container
            // stops just above it.
            spcnRightVertical.Height = spcnBkHorizontal.Panel2.Height - pnlPointInfo.Height;
            spcnRightVertical.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // GUI Ana file list
            pnlFileList.Dock = DockStyle.Fill;

            pnlGuiResult.Dock = DockStyle.Fill;

            // --- 2024/07/09 ---
            spcnRightVertical.SplitterDistance = spcnRightVertical.Height - (279 + sbhGuiResult.Height);
            spcnRightVertical.FixedPanel = FixedPanel.Panel2;
            spcnRightVertical.IsSplitterFixed = true;
            // --- 2024/07/09 ---

            // Set_every_pnlGuiResult.width - 7(V_Scroll_bar)
            sbhGuiResult.Width = pnlGuiResult.Width - (sbvGuiResult.Width + 3);
            sbvGuiResult.Height = pnlGuiResult.Height - (sbhGuiResult.Height + 3);

            sbhGuiResult.Left = 1;
            sbhGuiResult.Top = pnlGuiResult.Height - (sbhGuiResult.Height + 1);
            sbvGuiResult.Top = 1;
            sbvGuiResult.Left = pnlGuiResult.Width - (sbvGuiResult.Width + 1);

            // The horizontal bar stays on the bottom edge and stretches. The vertical bar only
            // follows the bottom-right corner and keeps its height.
            sbhGuiResult.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            sbvGuiResult.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);

            sbhGuiResult.Minimum = 0;
            sbhGuiResult.Value = 0;

            sbvGuiResult.Minimum = 0;
            sbvGuiResult.LargeChange = GUI_RESULT_SHOW;
            sbvGuiResult.Value = 0;

            // DATAGRID (GUINIER)
            pnlGuiRes_0.Left = 1;
            pnlGuiRes_0.Top = 1;
            pnlGuiRes_0.Width = sbhGuiResult.Width;
            pnlGuiRes_1.Left = pnlGuiRes_0.Left;
            pnlGuiRes_1.Top = 92;
            pnlGuiRes_1.Width = pnlGuiRes_0.Width;
            pnlGuiRes_2.Left = pnlGuiRes_0.Left;
            pnlGuiRes_2.Top = 183;
            pnlGuiRes_2.Width = pnlGuiRes_0.Width;

            //Initialization - PlotMode(Guinier | N_Kratky | Kratky | Log | Porod)
            if (emMode.Equals(emAnaPltMode.Guinier) || emMode.Equals(emAnaPltMode.N_Kratky))
            {
                pnlGuiRes_0.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                pnlGuiRes_1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                pnlGuiRes_2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                sbhGuiResult_SetMaximum();
            }
            else
            {
                spcnRightVertical.Panel2Collapsed = true;
            }

            // Checking Log Plot visible
            ckbLogPlot.Visible = false;
            ckbLogPlot.Enabled = false;
            if (emMode.Equals(emAnaPltMode.Log))
            {
                ckbLogPlot.Visible = true;
            }

            // The draw button sits 5 px inside the file panel's bottom-right corner. The delete
            // button sits to its left with a 1 px gap, and the check-all and uncheck-all buttons
            // sit at the left on the same row.
            btnChtDraw.Top = pnlFileList.Height - (btnChtDraw.Height + 5);
            btnChtDraw.Left = pnlFileList.Width - (btnChtDraw.Width + 5);
            btnListDelete.Top = btnChtDraw.Top;
            btnListDelete.Left = btnChtDraw.Left - (btnListDelete.Width + 1);
            btnChecked.Left = 3;
            btnChecked.Top = btnChtDraw.Top;
            btnUnChecked.Left = btnChecked.Left + btnChecked.Width + 1;
            btnUnChecked.Top = btnChtDraw.Top;

            btnChtDraw.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnListDelete.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnChecked.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            btnUnChecked.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);

            dgPltFileList.Left = 0;
            dgPltFileList.Top = 0;
            dgPltFileList.Width = pnlFileList.Width;
            // The grid fills the panel except a strip of button height plus 10 px at the bottom
            // for the button row.
            dgPltFileList.Height = pnlFileList.Height - (btnUnChecked.Height + 10);
            dgPltFileList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // --- hide control to show drawn datatools
            dgPltHideList.Left = -1024;
            dgPltHideList.Top = -1024;
            dgPltHideList.Visible = false;
            dgPltHideList.Enabled = false;

            chtMain.Dock = DockStyle.Fill;

            // The hide button sits at the top-right edge of the chart side, overlapping the panel
            // border by 1 px.
            btnAnaHideR.Left = spcnBkHorizontal.Panel1.Width - btnAnaHideR.Width + 1;
            btnAnaHideR.Top = -1;

            // Center placement panel
            pnlAction.Left = (spcnBkHorizontal.Panel1.Width - pnlAction.Width) / 2;
            pnlAction.Top = (spcnBkHorizontal.Panel1.Height - pnlAction.Height) / 2;
            // The action panel starts hidden.
            pnlAction.Visible = false;

            clsGuiUtil.EndUpdate(this);
        }

        // ================== MAIN FUNCTIONS ====================
        private void Init()
        {
            // Hide Default disable
            pnlGuiRes_0.Visible = false;
            pnlGuiRes_1.Visible = false;
            pnlGuiRes_2.Visible = false;
            sbvGuiResult.Visible = false;

            pnlMsCap.BackColor = FORM_MAIN.COLOR_BACKGROUND;

            clsGuiUtil.BeginUpdate(this);

            // The fixed starting size is 1280 by 720, before the minimum size and the control
            // widths below are computed from the current layout.
            this.Width = FORM_WIDTH;
            this.Height = FORM_HEIGHT;

            SetCtrl_ZOrder();
            SetCtrl_TabIndex();

            m_arrAnalysisList.Clear();

            // Set Color string
            InitStringColor();

            //--- pnlGuiResult ---
            pnlGuiResult_SetTop(0);
            pnlGuiResult_SetTop(1);
            pnlGuiResult_SetTop(2);

            pnlGuiResult_SetHeaderLeft(0);
            pnlGuiResult_SetHeaderLeft(1);
            pnlGuiResult_SetHeaderLeft(2);

            lblGuiRes_HRng_SetText("");

            pnlGuiResult_SetData(0, null);
            pnlGuiResult_SetData(1, null);
            pnlGuiResult_SetData(2, null);
            // ===============================================

            guinierAnalysisMenuItem_SetMenu();

            // Minimum width is 500. Minimum height is the point-info and result panel heights plus
            // 150, measured at this moment, so later changes to those panels do not update it.
            this.MinimumSize = new System.Drawing.Size(500, pnlPointInfo.Height + pnlGuiResult.Height + 150);

            pnlMsCap_SetVisible(false);

            lblScaleMinX.Text = DEF_STR;
            lblScaleMaxX.Text = DEF_STR;
            lblScaleMinY.Text = DEF_STR;
            lblScaleMaxY.Text = DEF_STR;

            // Called with null sender and event args, so that handler must not read them. It runs
            // the same hide-button logic a user click would.
            btnAnaHideR_Click(null, null);

            // The details box stretches to the panel's right edge less 5 px, and the file label
            // fills the box less 5 px. Both then follow horizontal resizing through their anchors.
            grpPointDetails.Width = pnlPointInfo.Width - (grpPointDetails.Left + 5);
            grpPointDetails.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            lblPltFile.Width = grpPointDetails.Width - (lblPltFile.Left + 5);
            lblPltFile.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            lblPltFile.Text = DEF_STR;
            lblPltHeader_Init(true);
            // Coordinate labels start with NaN for both X and Y, alongside DEF_STR for the file
            // name.
            lblPlt_SetValue(double.NaN, double.NaN);

            InitEvent();
            InitChart();
            SetStatuslbl("");
            SetTotalMem(DEF_STR);
            tsProgress_Visible(false);

            // Set Columns function
            dgPltFileList.Columns[0].Resizable = DataGridViewTriState.False;
            dgPltFileList.Columns[1].Resizable = DataGridViewTriState.False;
            dgPltFileList.Columns[2].Resizable = DataGridViewTriState.False;

            dgPltHideList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.0f, System.Drawing.FontStyle.Regular);

            // ---Running timer
            tmMemory.Interval = TOTALMEMORY_UPDATE;

            // --- 2024/04/18 ---
            // Double logarithmic checked variable
            m_bDoubleLog = false;
            // --- 2024/04/18 ---

            clsGuiUtil.EndUpdate(this);
        }

        /// <summary>
        /// Every value label in the three result panels, plus the point-value and scale-limit
        /// labels, takes the main form's setting-string color. The header labels are left
        /// unchanged, so values and captions differ in color.
        /// </summary>
        private void InitStringColor()
        {
            // GUI Analysis Result
            lblGuiResFile_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResFile_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResFile_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            lblGuiResRngQ2_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRngQ2_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRngQ2_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRngQ_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRngQ_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRngQ_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            lblGuiResLimit_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResLimit_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResLimit_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRg_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRg_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResRg_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            lblGuiResI0_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResI0_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResI0_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResI0PerC_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResI0PerC_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiResI0PerC_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            lblGuiRes_Quality_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Quality_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Quality_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Aggr_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Aggr_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Aggr_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Autorg_0.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Autorg_1.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGuiRes_Autorg_2.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            // ### FORMAT 2023/12/27 ###
            lblPltX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblPltY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            // ### FORMAT 2023/12/27 ###
            lblScaleMinX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblScaleMaxX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblScaleMinY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblScaleMaxY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

    }
}
