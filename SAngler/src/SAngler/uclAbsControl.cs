/*
 * Builds and drives a WinForms panel that runs in one of two modes, Water or Gc, chosen once in
 * Init. The mode decides which calibration group box is shown, how tall the category grid and
 * image list are, how many category rows there are, and which grid row a chosen .dat file maps to.
 * Init must run first: it stores the main form, setup, log and plot objects, lays out the
 * controls, fills the combo boxes and grid, and attaches event handlers last. When a category file
 * is chosen, its .dat contents are checked and turned into a category record, and the row is
 * marked enabled or disabled. The record is then sent to the main form and stored in the shared
 * category data, and the grid is redrawn. Load later swaps in project data, and SetDetectorInfo
 * formats the detector label.
 */
using Microsoft.Win32.SafeHandles;
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        #region インスタンス変数

        /// <summary>
        /// Number of category grid rows for the current mode: CATEGORY_W_COUNT (4) in Water mode,
        /// CATEGORY_G_COUNT (3) in Gc mode. It is set in Init and stays unset for any other base
        /// type.
        /// </summary>
        private int m_iCategoryCount;
        /// <summary>
        /// Main form, cast from the Form passed to Init, so Init must receive an fmMain. It
        /// supplies colors and the HDF flag, marshals calls onto the UI thread, and receives
        /// forwarded category changes.
        /// </summary>
        private fmMain FORM_MAIN;
        private clsSetup CLS_SETUP;
        private clsLog CLS_LOG;
        /// <summary>
        /// Working data for this panel, created in Init for the chosen mode. Its CategoryData is
        /// the object handed to Init, and Load replaces it wholesale.
        /// </summary>
        private clsAbsDataAll m_cAbsData;
        /// <summary>
        /// Counter-file paths. Init keeps the list passed by reference, so caller and control share
        /// it; Load replaces it with a new list built from an array. A .dat whose counter file
        /// appears here makes its grid row disabled.
        /// </summary>
        private List<string> CounterFiles;
        private uclAbsPlt UCL_PLOT;

        /// <summary>
        /// Placeholder shown in labels and combo boxes until a real value is known.
        /// </summary>
        private const string DEF_STR = "---";

        private Color COLOR_DGV_BACK_ENABLE = System.Drawing.SystemColors.Window;
        private Color COLOR_DGV_FONT_ENABLE = System.Drawing.SystemColors.WindowText;
        private Color COLOR_DGV_BACK_DISENABLE = System.Drawing.SystemColors.Control;
        private Color COLOR_DGV_FONT_DISENABLE = System.Drawing.SystemColors.GrayText;
        private string[] CMB_NORM_ITEMS = new string[] { "None", "I0", "I1" };

        /* WaterControl, GcControlでそれぞれ設定する値 */
        private clsImgAggrPrj.emAbsBaseType m_emBaseType;
        /// <summary>
        /// Filled by SetDetectorInfo and formatted into lblDetector.
        /// </summary>
        private stSetDetector m_stCalibrationDetector;  //検出器

        private stAverageInfo m_stAbsAverage;
        private stAbsCalibrationInfo m_stCalibration;

        /// <summary>
        /// Per-row flags indexed by grid row: 1 is Air, 2 is Cell in Water mode or Gc in Gc mode,
        /// and 3 is Water. SetCategoryDataAndSendMainForm writes both arrays and reads their
        /// Length, so they must already exist when it runs.
        /// </summary>
        private bool[] m_arrDgvRowEnable;
        private bool[] m_arrDgvRowResultVisible;
        /// <summary>
        /// Debug flag from Init. In this file it only decides whether the base-type label and its
        /// header are visible.
        /// </summary>
        private bool m_bDebug;

        #endregion

        #region コントロール

        private IContainer components;
        private GroupBox grpWaterCalibration;
        private Label label61;
        private Label label29;
        private Label lblWCalibOutputFile;
        private Label lblAbsOutputHeader;
        private Label label64;
        private Label label39;
        private Panel pnlWCalibWater;
        private Button btnWCalibWaterBrowse;
        private TextBox txtWCalibWater;
        private Panel pnlWCalibCell;
        private Button btnWCalibCellBrowse;
        private TextBox txtWCalibCell;
        private Button btnWCalibrationRun;
        private GroupBox grpBase;
        private GroupBox grpCounter;
        private ComboBox cmbColI1;
        private Label label70;
        private ComboBox cmbColI0;
        private Label label71;
        private Label lblCounterFileNum;
        private Button btnCounterFile;
        private Label label68;
        private ComboBox cmbFacility;
        private Button btnCategoryDelete;
        private Button btnCategoryClear;
        private DataGridView dgvCategory;
        private Label lblFileNum;
        private Label lblDetector;
        private Label label63;
        private ListBox lstImageFile;
        private Label lblFileHeader;
        private GroupBox grpGcCalibration;
        private Label label2;
        private Label lblGcCalibOutputFile;
        private Label label4;
        private Label label5;
        private Label label6;
        private Panel pnlGcCalibStd;
        private Button btnGcCalibStdBrowse;
        private TextBox txtGcCalibStd;
        private Panel pnlGcCalibAir;
        private Button btnGcCalibAirBrowse;
        private TextBox txtGcCalibAir;
        private Button btnGcCalibrationRun;
        private Panel pnlBaseWAverage;
        private ComboBox cmbSetCol;
        private Button btnAverageSet;
        private Label label65;
        private TextBox txtAverage;
        private ToolTip ttpCounterFile;
        private Label lblBaseType;
        private Label lblBaseTypeHeader;
        private ToolTip ttpBtn;
        private Label label7;
        private Label label8;
        private Label label3;
        private Label label1;
        private ComboBox cmbNormCol;
        private Label label9;
        private Panel pnlWCalibAir;
        private Button btnWCalibAirBrowse;
        private TextBox txtWCalibAir;
        private DataGridViewTextBoxColumn dgAbsColCategory;
        private DataGridViewButtonColumn dgAbsColSetBtn;
        private DataGridViewTextBoxColumn dgAbsFileNum;
        private DataGridViewComboBoxColumn dgAbsColCounter;
        private DataGridViewTextBoxColumn dgAbsColI0;
        private DataGridViewTextBoxColumn dgAbsColI1;
        private DataGridViewTextBoxColumn dgAbsColAveValue;
        private DataGridViewTextBoxColumn dgAbsColTransmittance;
        private DataGridView dgvImageEiger;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        #endregion

        #region プロパティ

        private const int CTRL_WATER_TOP = 218;
        /// <summary>
        /// Water-mode sizes: grid height 121 and image-list height 172. The list and its header are
        /// placed 7 px below the grid's bottom edge.
        /// </summary>
        private const int CTRL_WATER_DGV_HEIGHT = 121;
        private const int CTRL_WATER_IMAGE_HEIGHT = 172;

        private const int CTRL_GC_TOP = 197;
        /// <summary>
        /// Gc-mode sizes: grid height 100 and image-list height 196. Init also passes
        /// CTRL_GC_DGV_HEIGHT to dgv_setCmbItem in either mode.
        /// </summary>
        private const int CTRL_GC_DGV_HEIGHT = 100;
        private const int CTRL_GC_IMAGE_HEIGHT = 196;

        /// <summary>
        /// Row counts copied into m_iCategoryCount by Init.
        /// </summary>
        private const int CATEGORY_W_COUNT = 4;
        private const int CATEGORY_G_COUNT = 3;

        /// <summary>
        /// Text remembered for a field; InitWater resets it to empty.
        /// </summary>
        private string m_sBeforeEnter = "";
        private int m_iBeforeEnterIndex = -1;

        /// <summary>エラーメッセージ</summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>エラー発生部分(スタックトレース)</summary>
        public string ErrTrace { get; private set; } = "";

        #endregion

        #region クラスの作成と初期設定

        /// <summary>コンストラクタ</summary>
        public uclAbsControl()
        {
            InitializeComponent();
        }
        /// <summary>デストラクタ開始</summary>
        ~uclAbsControl()
        {
            FORM_MAIN = null;
            CLS_SETUP = null;
            CLS_LOG = null;
            UCL_PLOT = null;
            m_cAbsData = null;
            CounterFiles = null;
            dgvCategory = null;
        }

        /// <summary>
        /// Must be called once, right after construction and before any other member, because every
        /// other method dereferences the references stored here. InitEvent subscribes with +=, so a
        /// second call would attach each handler again.
        /// </summary>
        public void Init(Form frm, uclAbsPlt uclPlt, clsSetup cSet, clsLog cLog, clsImgAggrPrj.emAbsBaseType emBase, bool bDebug, ref clsCategoryDataAll retCatAll, ref List<string> retCounterFile)
        {
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            UCL_PLOT = uclPlt;
            m_bDebug = bDebug;
            
            m_emBaseType = emBase; //この値によって WaterControl, GcControlの右半分が、それぞれのコントロールに切り替わる
            m_cAbsData = new clsAbsDataAll(m_emBaseType);
            m_cAbsData.CategoryData = retCatAll;
            CounterFiles = retCounterFile;

            /* CategoryDataAll 系 */
            clsCategoryDataInfo catData = new clsCategoryDataInfo();
            // Only the record for the active mode is created, from a fresh clsCategoryDataInfo
            // whose Category is set and then cloned. CheckCategoryDataEnableRow later uses
            // CategoryWater or CategoryGc as the template for those two categories.
            if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Water))
            {
                catData.Category = emFileCategory.Water;
                m_cAbsData.CategoryWater = catData.Clone();
            }
            else if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Gc))
            {
                catData.Category = emFileCategory.Gc;
                m_cAbsData.CategoryGc = catData.Clone();
            }

            if (m_emBaseType.Equals(emAbsBaseType.Water))
            {
                m_iCategoryCount = CATEGORY_W_COUNT;
            }
            else if (m_emBaseType.Equals(emAbsBaseType.Gc))
            {
                m_iCategoryCount = CATEGORY_G_COUNT;
            }

            // Both calibration group boxes share the same width and position and start hidden and
            // disabled. InitWater or InitGlassyCarbon then reveals the one that matches the mode;
            // any other base type leaves both hidden.
            this.Width = 875;
            grpBase.Width = 845;
            grpWaterCalibration.Width = grpBase.Width;
            grpGcCalibration.Width = grpBase.Width;
            grpGcCalibration.Left = grpWaterCalibration.Left;
            grpGcCalibration.Top = grpWaterCalibration.Top;
            grpWaterCalibration.Visible = false;
            grpWaterCalibration.Enabled = false;
            grpGcCalibration.Visible = false;
            grpGcCalibration.Enabled = false;
            pnlBaseWAverage.Visible = false;
            pnlBaseWAverage.Enabled = false;

            /* 規格化 */
            cmbNormCol_SetItem();
            cmbNormCol.SelectedIndex = 0;

            /* Make Backup にて、Program::updateTables(), updateFacilityInfo() を呼んでいた */
            lblDetector.Text = DEF_STR;
            // The facility, I0 and I1 combo boxes are emptied and show the placeholder with no
            // selection. SetFacilityCmbBox then fills the facility list.
            cmbFacility.Items.Clear();
            cmbFacility.Text = DEF_STR;
            cmbFacility.SelectedIndex = -1;

            cmbColI0.Items.Clear();
            cmbColI0.Text = DEF_STR;
            cmbColI0.SelectedIndex = -1;

            cmbColI1.Items.Clear();
            cmbColI1.Text = DEF_STR;
            cmbColI1.SelectedIndex = -1;

            /* Combo Box等をセットする */
            CLS_SETUP.SetFacilityCmbBox(cmbFacility);

            /* Backup を参考に SetCategoryFile を設定する */
            clsGuiUtil.lblFileNum_SetText(lblFileNum, lstImageFile, 0, true);
            clsGuiUtil.lblFileNum_SetText(lblCounterFileNum, 0, true);
            int iWth = 0;
            // Shows the mode's calibration group and sizes the grid and image list. iWth is not
            // changed here, so the width and button shifts below subtract 0.
            switch (m_emBaseType)
            {
                case emAbsBaseType.Water:
                    InitWater();
                    break;
                case emAbsBaseType.Gc:
                    InitGlassyCarbon();
                    break;
            }

            dgvCategory.Width = dgvCategory.Width - iWth;
            btnCategoryClear.Left = btnCategoryClear.Left - iWth;
            btnCategoryDelete.Left = btnCategoryDelete.Left - iWth;

            /* データグリッドビュー設定 */
            dgvCategory_Init(m_emBaseType);

            /* Backup の設定を元に、Designerに設定がないものを .NET側で設置する */
            /* Resizable はヘッダーを広げられるかのどうかの設定。一見すると、これは Designerで設定できてそう。*
             * ReadOnly は編集できるかどうかの設定。 */
            dgvCategory.AutoGenerateColumns = false;

            // Column 3 is the only editable column; every other column is read-only. Columns 0 to
            // 3 have fixed width, while columns 4 to 7 can be resized by the user.
            dgvCategory.Columns[1].Resizable = DataGridViewTriState.False;
            dgvCategory.Columns[1].ReadOnly = true;

            dgvCategory.Columns[0].Resizable = DataGridViewTriState.False;
            dgvCategory.Columns[0].ReadOnly = true;

            dgvCategory.Columns[2].Resizable = DataGridViewTriState.False;
            dgvCategory.Columns[2].ReadOnly = true;

            dgvCategory.Columns[4].Resizable = DataGridViewTriState.True;
            dgvCategory.Columns[4].ReadOnly = true;

            dgvCategory.Columns[5].Resizable = DataGridViewTriState.True;
            dgvCategory.Columns[5].ReadOnly = true;

            dgvCategory.Columns[6].Resizable = DataGridViewTriState.True;
            dgvCategory.Columns[6].ReadOnly = true;

            dgvCategory.Columns[7].Resizable = DataGridViewTriState.True;
            dgvCategory.Columns[7].ReadOnly = true;

            dgvCategory.Columns[3].Resizable = DataGridViewTriState.False;
            dgvCategory.Columns[3].ReadOnly = false;

            // Fills and colors the rows with the initial flag true, then clears the selection so
            // no cell starts highlighted.
            dgvCategory_SetAll(m_emBaseType, true);
            clsGuiUtil.dgv_ClearSelection(dgvCategory);

            /* カウンターファイル */
            string[] arrCmbItem = clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            // Column 3, the editable one, receives combo items derived from the current
            // CounterFiles list.
            clsGuiUtil.dgv_setCmbItem(dgvCategory, arrCmbItem, 3, "CounterFile", CTRL_GC_DGV_HEIGHT, FORM_MAIN.COLOR_DGV_COUNTER_NON);

            /* リストボックスを空で表示 */
            lstImageFile_SetItem(new string[0]);

            /* Hdf5Viewer の init = 初期化時、enable = false visible = false */
            dgvImageEiger.Top = lstImageFile.Top;
            dgvImageEiger.Left = lstImageFile.Left;
            dgvImageEiger.Enabled = false;
            dgvImageEiger.Visible = false;

            /* ToolTipの設定はココ Form_Load から移動 */
            ttpCounterFile.InitialDelay = 500;
            ttpCounterFile.ReshowDelay = 1000;
            ttpCounterFile.AutoPopDelay = 30000;
            ttpCounterFile.ShowAlways = true;

            InitStringColor();

            /* Backup の Form_Load()  で setAbsWBaseType を呼んでいた */
            lblBaseType.Text = m_emBaseType.ToString();
            // The base-type label is filled in every mode but is visible only in debug.
            lblBaseType.Visible = m_bDebug;
            lblBaseTypeHeader.Visible = m_bDebug;

            ttpBtn.InitialDelay = 1000;
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            ttpBtn.SetToolTip(btnGcCalibAirBrowse, "Browse");
            ttpBtn.SetToolTip(btnGcCalibStdBrowse, "Browse");

            ttpBtn.SetToolTip(btnWCalibCellBrowse, "Browse");
            ttpBtn.SetToolTip(btnWCalibWaterBrowse, "Browse");

            // Tab order and events come last. Because handlers are attached only now, the Text and
            // SelectedIndex assignments made above do not raise them; for example,
            // cmbSetCol.SelectedIndex = 0 in InitWater does not trigger its handler.
            SetTabIndex();
            InitEvent();

            //Category と Counter File が検出器の規格が違うことによって違うことがわかった時に編集可能状態にする
            btnCategoryDelete.Enabled = false;
            btnCategoryDelete.Visible = false;
        }

        private void InitStringColor()
        {
            // Paints value labels with the main form's setting color, so FORM_MAIN must already be
            // assigned.
            lblDetector.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblBaseType.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblCounterFileNum.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblWCalibOutputFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblGcCalibOutputFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        /// <summary>WaterControlに合わせて各コントロールを初期化する</summary>
        private void InitWater()
        {
            // Reveals the Water calibration box and clears the cell and water path boxes. The
            // averaging entry starts at 0 with its button and column combo disabled.
            grpWaterCalibration.Enabled = true;
            grpWaterCalibration.Visible = true;

            txtWCalibCell.Text = "";
            txtWCalibWater.Text = "";
            lblWCalibOutputFile.Text = DEF_STR;

            txtAverage.Text = "0";
            btnAverageSet.Enabled = false;
            cmbSetCol.Enabled = false;
            m_sBeforeEnter = "";

            dgvCategory.Height = CTRL_WATER_DGV_HEIGHT;

            lstImageFile.Height = CTRL_WATER_IMAGE_HEIGHT;
            // The header and list start 7 px below the grid, and the count label sits 2 px above
            // the list. With grid height 121, the list top is grid top + 128.
            lblFileHeader.Top = dgvCategory.Top + dgvCategory.Height + 7;
            lstImageFile.Top = lblFileHeader.Top;
            lblFileNum.Top = lstImageFile.Top - lblFileNum.Height - 2;

            // cmbSetCol offers I0 and I1, with I0 selected.
            cmbSetCol.Items.Clear();
            cmbSetCol.Items.Add("I0");
            cmbSetCol.Items.Add("I1");
            cmbSetCol.SelectedIndex = 0;
        }

        /// <summary>GcControlに合わせて各コントロールを初期化する</summary>
        private void InitGlassyCarbon()
        {
            // Reveals the Gc calibration box and clears its two path boxes. With grid height 100,
            // the list starts at grid top + 107 and is 196 tall.
            grpGcCalibration.Enabled = true;
            grpGcCalibration.Visible = true;

            txtGcCalibAir.Text = "";
            txtGcCalibStd.Text = "";
            lblGcCalibOutputFile.Text = DEF_STR;

            dgvCategory.Height = CTRL_GC_DGV_HEIGHT;

            lstImageFile.Height = CTRL_GC_IMAGE_HEIGHT;
            lblFileHeader.Top = dgvCategory.Top + dgvCategory.Height + 7;
            lstImageFile.Top = lblFileHeader.Top;
            lblFileNum.Top = lstImageFile.Top - lblFileNum.Height - 2;
        }

        private void SetTabIndex()
        {
            //EDABAS-51950_002 Make Tabindex Set Order
            int iTab = 0;
            // Numbering restarts at 0 for each container because TabIndex orders a control only
            // among the siblings in its own parent.
            grpBase.TabIndex = iTab++;
            grpWaterCalibration.TabIndex = iTab++;
            grpGcCalibration.TabIndex = iTab++;

            iTab = 0;
            grpCounter.TabIndex = iTab++;
            cmbNormCol.TabIndex = iTab++;
            dgvCategory.TabIndex = iTab++;
            btnCategoryClear.TabIndex = iTab++;
            btnCategoryDelete.TabIndex = iTab;
            lstImageFile.TabIndex = iTab++;
            dgvImageEiger.TabIndex = iTab++;
            pnlBaseWAverage.TabIndex = iTab++;

            iTab = 0;
            cmbFacility.TabIndex = iTab++;
            btnCounterFile.TabIndex = iTab++;
            cmbColI0.TabIndex = iTab++;
            cmbColI1.TabIndex = iTab++;

            iTab = 0;
            cmbSetCol.TabIndex = iTab++;
            txtAverage.TabIndex = iTab++;
            btnAverageSet.TabIndex = iTab++;

            iTab = 0;
            pnlWCalibAir.TabIndex = iTab++;
            pnlWCalibCell.TabIndex = iTab++;
            pnlWCalibWater.TabIndex = iTab++;
            btnWCalibrationRun.TabIndex = iTab++;

            iTab = 0;
            txtWCalibAir.TabIndex = iTab++;
            btnWCalibAirBrowse.TabIndex = iTab++;

            iTab = 0;
            txtWCalibCell.TabIndex = iTab++;
            btnWCalibCellBrowse.TabIndex = iTab++;

            iTab = 0;
            txtWCalibWater.TabIndex = iTab++;
            btnWCalibWaterBrowse.TabIndex = iTab++;

            iTab = 0;
            pnlGcCalibAir.TabIndex = iTab++;
            pnlGcCalibStd.TabIndex = iTab++;
            btnGcCalibrationRun.TabIndex = iTab++;

            iTab = 0;
            txtGcCalibAir.TabIndex = iTab++;
            btnGcCalibAirBrowse.TabIndex = iTab++;

            iTab = 0;
            txtGcCalibStd.TabIndex = iTab++;
            btnGcCalibStdBrowse.TabIndex = iTab++;
        }

        /// <summary> イベントのセット </summary>
        private void InitEvent()
        {
            /* Counter File */
            btnCounterFile.Click += new EventHandler(btnCounterFile_Click);

            /* 引用ボタン */
            btnWCalibAirBrowse.Click += btnCalibBrowse_Click;
            btnWCalibCellBrowse.Click += btnCalibBrowse_Click;
            btnWCalibWaterBrowse.Click += btnCalibBrowse_Click;

            btnGcCalibAirBrowse.Click += btnCalibBrowse_Click;
            btnGcCalibStdBrowse.Click += btnCalibBrowse_Click;

            btnWCalibrationRun.Click += new EventHandler(btnWCalibrationRun_Click);
            btnGcCalibrationRun.Click += new EventHandler(btnGcCalibrationRun_Click);

            /* データグリッドビュー　クリアボタンクリック */
            btnCategoryClear.Click += new EventHandler(btnCategoryClear_Click);

            /* テキスト系の処理 */
            //WaterControl
            txtWCalibAir.Enter += new EventHandler(ControlEnter);
            // Each of the five calibration path boxes gets the same handlers: Enter and Leave, the
            // shared clsGuiUtil drag-enter handler, a drop handler and a text-change handler. Only
            // the order of subscription differs.
            txtWCalibAir.Leave += new EventHandler(ControlLeave);
            txtWCalibAir.DragEnter += clsGuiUtil.control_DragEnter;
            txtWCalibAir.DragDrop += new DragEventHandler(txtFile_DragDrop);
            txtWCalibAir.TextChanged += new EventHandler(txtFile_TextChanged);

            txtWCalibCell.Enter += new EventHandler(ControlEnter);
            txtWCalibCell.Leave += new EventHandler(ControlLeave);
            txtWCalibCell.DragEnter += clsGuiUtil.control_DragEnter;
            txtWCalibCell.DragDrop += new DragEventHandler(txtFile_DragDrop);
            txtWCalibCell.TextChanged += new EventHandler(txtFile_TextChanged);

            txtWCalibWater.TextChanged += new EventHandler(txtFile_TextChanged);
            txtWCalibWater.Enter += new EventHandler(ControlEnter);
            txtWCalibWater.Leave += new EventHandler(ControlLeave);
            txtWCalibWater.DragEnter += clsGuiUtil.control_DragEnter;
            txtWCalibWater.DragDrop += new DragEventHandler(txtFile_DragDrop);

            //GcControl
            txtGcCalibAir.TextChanged += new EventHandler(txtFile_TextChanged);
            txtGcCalibAir.Enter += new EventHandler(ControlEnter);
            txtGcCalibAir.Leave += new EventHandler(ControlLeave);
            txtGcCalibAir.DragEnter += clsGuiUtil.control_DragEnter;
            txtGcCalibAir.DragDrop += new DragEventHandler(txtFile_DragDrop);

            txtGcCalibStd.Enter += new EventHandler(ControlEnter);
            txtGcCalibStd.Leave += new EventHandler(ControlLeave);
            txtGcCalibStd.DragEnter += clsGuiUtil.control_DragEnter;
            txtGcCalibStd.DragDrop += new DragEventHandler(txtFile_DragDrop);
            txtGcCalibStd.TextChanged += new EventHandler(txtFile_TextChanged);

            /* データグリッドビュー　セルの編集後 */
            dgvCategory.CellValueChanged += new DataGridViewCellEventHandler(dgvCategory_CellValueChanged);
            dgvCategory.CellContentClick += new DataGridViewCellEventHandler(dgvCategory_CellContentClick);

            /* エラー処理 */
            dgvCategory.CurrentCellChanged += new EventHandler(dgvCategory_CurrentCellChanged);

            // cmbColI0 and cmbColI1 share cmbCol_SelectedIndexChanged.
            cmbFacility.SelectedIndexChanged += new EventHandler(cmbFacility_SelectedIndexChanged);
            cmbSetCol.SelectedIndexChanged += new EventHandler(cmbSetCol_SelectedIndexChanged);
            cmbColI0.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
            cmbColI1.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
        }

        /// <summary>プロジェクトの _Config.xml に記載されている情報を取り込んでセットする</summary>
        public void SetFacility()
        {
            // Rebuilds the facility list from CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO, showing the
            // placeholder text; an empty facility list leaves the box with no items. Off the UI
            // thread, each change is sent through Invoke, which waits for the delegate to finish.
            // Because of that wait, the captured loop variable iFac still holds the intended index
            // when the delegate reads it.
            clsGuiUtil.BeginUpdate(cmbFacility);
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate {
                    cmbFacility.Items.Clear();
                });
                FORM_MAIN.Invoke((MethodInvoker)delegate {
                    cmbFacility.Text = DEF_STR;
                });
                for (int iFac = 0; iFac < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; iFac++)
                {
                    FORM_MAIN.Invoke((MethodInvoker)delegate {
                        cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[iFac].Name);
                    });
                }
            }
            else
            {
                cmbFacility.Items.Clear();
                cmbFacility.Text = DEF_STR;
                for (int iFac = 0; iFac < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; iFac++)
                {
                    cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[iFac].Name);
                }
            }
            clsGuiUtil.EndUpdate(cmbFacility);
        }

        /// <summary>プロジェクトのファイル内の記載からUIを再現する</summary>
        public void Load(clsCategoryDataAll cCatAll, string[] arrCounterFiles)
        {
            // Replaces the category data and copies the counter-file array into a new list; List
            // construction rejects a null array. It then calls SetConditionToConfig before
            // SetControlToCondition. Afterwards exactly one of the Eiger grid and the file list is
            // visible and enabled, chosen by FORM_MAIN.IsHdfData.
            m_cAbsData.CategoryData = cCatAll;
            CounterFiles = new List<string>(arrCounterFiles);
            SetConditionToConfig();
            SetControlToCondition();
            dgvImageEiger.Visible = FORM_MAIN.IsHdfData;
            dgvImageEiger.Enabled = FORM_MAIN.IsHdfData;
            lstImageFile.Visible = !FORM_MAIN.IsHdfData;
            lstImageFile.Enabled = !FORM_MAIN.IsHdfData;
        }

        public void SetDivideSig(bool bDivideSig)
        {
            // Only Water mode forwards the flag to the plot; in Gc mode the call does nothing.
            if (m_emBaseType.Equals(emAbsBaseType.Water))
            {
                UCL_PLOT.SetDivideSig(bDivideSig);
            }
        }

        /// <summary> チェックを行って、行の有効性を確かめる </summary>
        /// <param name="sFile">ファイル名</param>
        /// <param name="emCat">対象Category</param>
        /// <param name="retErr">エラー戻り値</param>
        private bool CheckCategoryDataEnableRow(string sFile, emFileCategory emCat, ref clsCategoryDataInfo retCat, ref string retErr)
        {
            // Returns whether the row stays enabled and, through retCat, a fresh record built from
            // the .dat. retCat is reset to null first. A missing file, a failed load, a
            // non-Average .dat or an absent template therefore all leave it null and return true.
            // Only the non-Average case also sets retErr.
            bool bRowEnable = true;
            retErr = "";
            retCat = null;
            if (clsCommonUtil.chkFileExists(sFile))
            {
                /* .DAT ファイルを取得する */
                clsDatFile cDat = new clsDatFile();
                if (cDat.LoadDatFile(sFile))
                {
                    if (cDat.Type.Equals(clsImgAggrPrj.emDatType.Average))
                    {
                        /* fileLoad を true にして、選択した .DAT ファイルを突っ込む */
                        clsCategoryDataInfo cCatInfo = null;
                        // The template comes from CategoryWater or CategoryGc for those two
                        // categories, and from the shared CategoryData for any other category.
                        switch (emCat)
                        {
                            case emFileCategory.Water:
                                cCatInfo = m_cAbsData.CategoryWater;
                                break;
                            case emFileCategory.Gc:
                                cCatInfo = m_cAbsData.CategoryGc;
                                break;
                            default:
                                cCatInfo = m_cAbsData.CategoryData.GetCategoryDataInfo(emCat);
                                break;
                        }
                        if (cCatInfo != null)
                        {
                            // Id, Category and UnitName come from the template, while files,
                            // counter file and channel averages come from the .dat. This builds a
                            // new object, so the template itself is left untouched.
                            retCat = new clsCategoryDataInfo();
                            retCat.Id = cCatInfo.Id;
                            retCat.Category = cCatInfo.Category;
                            retCat.UnitName = cCatInfo.UnitName;
                            retCat.FileLoad = true;
                            retCat.SetFile(cDat.ImageFiles);
                            retCat.CounterFile = cDat.CounterFile;
                            retCat.SetChAveInfo(cDat.Ch);
                            // CounterNo is the No of the counter-file entry matched by file name,
                            // or empty when nothing matches.
                            clsCounterFileInfo cCntInfo = m_cAbsData.CategoryData.GetCounterFileInfo(cDat.CounterFile, emCounterFileSearch.ByFile);
                            if (cCntInfo == null)
                            {
                                retCat.CounterNo = "";
                            }
                            else
                            {
                                retCat.CounterNo = cCntInfo.No;
                            }

                            //EDABAS-78435 CounterFile -
                            //EDABAS-61350 Prevention Error
                            if (CounterFiles.IndexOf(cDat.CounterFile) >= 0)
                            {
                                bRowEnable = false;
                            }
                            else if (cDat.Ch != null)
                            {
                                bRowEnable = false;
                            }
                        }
                    }
                    else
                    {
                        // For a .dat of another type the message names that type, and the caller
                        // shows it and stops.
                        retErr = "This file is [" + cDat.Type.ToString() + "] dat file.";
                    }
                }
            }
            return bRowEnable;
        }

        /// <summary> csvファイルから CategoryData にセットしていく </summary>
        private void SetCategoryDataAndSendMainForm(string sFile, double dMulti, emFileCategory emCat)
        {
            // The row enable flag defaults to true; only a completed check can turn it false.
            bool bRowEnable = true;
            bool bRowVisible = false;        //Result Visible はテキスト選択時はとりあえず false にしておく
            // Grid row per category: Air is 1 in both modes, Cell is 2 and Water is 3 in Water
            // mode, and Gc is 2 in Gc mode. A category that does not belong to the mode keeps -1
            // and leaves the row arrays untouched.
            const int CTRL_AIR = 1;
            const int CTRL_CELL = 2;
            const int CTRL_WATER = 3;
            const int CTRL_GC = 2;
            int iRowNo = -1;
            clsCategoryDataInfo cCatInfo = null;
            // Air and Cell start from their records in CategoryData; Water and Gc start from null
            // and get a record only from CheckCategoryDataEnableRow.
            switch (emCat)
            {
                case emFileCategory.Air:
                    iRowNo = CTRL_AIR;
                    cCatInfo = m_cAbsData.CategoryData.GetCategoryDataInfo(emFileCategory.Air);
                    break;
                case emFileCategory.Cell:
                    if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Water))
                    {
                        iRowNo = CTRL_CELL;
                        cCatInfo = m_cAbsData.CategoryData.GetCategoryDataInfo(emFileCategory.Cell);
                    }
                    break;
                case emFileCategory.Water:
                    if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Water))
                    {
                        iRowNo = CTRL_WATER;
                    }
                    break;
                case emFileCategory.Gc:
                    if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Gc))
                    {
                        iRowNo = CTRL_GC;
                    }
                    break;
            }

            // A non-empty name that does not exist or is not .dat skips the check. The row then
            // stays enabled and the record fetched above is sent unchanged.
            if (sFile.Length > 0)
            {
                //ファイルが存在するか、ファイル名が .dat になっているかを Form1_DragDrop でチェック
                if (clsCommonUtil.chkFileExists(sFile) && clsCommonUtil.checkFileExtension(sFile, ".dat"))
                {
                    /* 反射行の無効化のチェック */
                    string sErr = "";
                    // The check overwrites cCatInfo even when it yields null. If it also reports
                    // an error, a message is shown and the method returns before any row flag,
                    // main-form call or stored data changes. A failed load without a message
                    // carries on and sends and stores the null record.
                    bRowEnable = CheckCategoryDataEnableRow(sFile, emCat, ref cCatInfo, ref sErr);
                    if (sErr.Length > 0)
                    {
                        clsCommonUtil.showMsg(sErr);
                        return;
                    }
                }
            }
            else
            {
                // An empty name marks the existing record as not loaded and re-enables the row.
                if(cCatInfo != null) cCatInfo.FileLoad = false;
                bRowEnable = true;          
            }

            /* Row の Enable 設定 */
            if(iRowNo >= 0 && iRowNo < m_arrDgvRowEnable.Length)
            {
                m_arrDgvRowEnable[iRowNo] = bRowEnable;
                m_arrDgvRowResultVisible[iRowNo] = bRowVisible;
            }

            /* 処理を MainForm側に伝達させるイベントを送出 */
            emTabMainIndex emTabIndex = emTabMainIndex.AbsW;
            if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.Gc))
            {
                emTabIndex = emTabMainIndex.AbsGc;
            }
            FORM_MAIN.SendCategoryFileToOtherControl(sFile, dMulti, emCat, emTabIndex);
            FORM_MAIN.SendCategoryDataToOtherControl(cCatInfo, emTabIndex);

            m_cAbsData.CategoryData.SetCategoryDataInfo(emCat, cCatInfo, 0); //カテゴリーは 0 で

            /* Count は Abs値やカウンターファイル関係ないのでここでは書かない */

            /* データグリッドビューの色を最新化 */
            dgvCategory_SetAll(m_emBaseType, false);
        }

        private void SetCategoryFile(string sFile, emFileCategory emCategory)
        {
            // Cell and Air use concentration 0 and Water uses 1, all with multiplier 1. Gc and any
            // other category fall through with both values at 0.
            double dConc = 0;
            double dMulti = 0;
            switch (emCategory)
            {
                case emFileCategory.Cell:
                    dConc = 0;
                    dMulti = 1;
                    break;
                case emFileCategory.Air:
                    dConc = 0;
                    dMulti = 1;
                    break;
                case emFileCategory.Water:
                    dConc = 1;
                    dMulti = 1;
                    break;
            }

            SetCategoryFileData(emCategory, sFile, dConc, dMulti);
        }

        private void SetCategoryFileData(emFileCategory emCat, string sFile, double dConc, double dMulti)
        {
            // Loads the .dat again and, on success, stores it in the slot for its category, with
            // Gc going to StdFile. A failed load keeps the previous slot value, and categories
            // without a case are ignored.
            clsDatFile cDat = new clsDatFile();

            switch (emCat)
            {
                case emFileCategory.Air:
                    if (cDat.LoadDatFile(sFile))
                    {
                        m_cAbsData.AirFile = cDat;
                    }
                    break;
                case emFileCategory.Cell:
                    if (cDat.LoadDatFile(sFile))
                    {
                        m_cAbsData.CellFile = cDat;
                    }
                    break;
                case emFileCategory.Water:
                    if (cDat.LoadDatFile(sFile))
                    {
                        m_cAbsData.WaterFile = cDat;
                    }
                    break;
                case emFileCategory.Gc:
                    if (cDat.LoadDatFile(sFile))
                    {
                        m_cAbsData.StdFile = cDat;
                    }
                    break;
            }
        }

        public void SetDetectorInfo(stSetDetector stDetecInfo)
        {
            // Keeps the detector settings and shows their formatted text. A detector missing its
            // id, model or extension makes the label empty rather than the placeholder.
            m_stCalibrationDetector = stDetecInfo;
            string sStr = GetDetectorInfoStr(m_stCalibrationDetector);
            lblDetector.Text = sStr;
        }

        private string GetDetectorInfoStr(stSetDetector stDetector)
        {
            return GetDetectorInfoStr(stDetector.sId, stDetector.sModel, stDetector.lWidth, stDetector.lHeight, stDetector.sImgExtension);
        }

        private string GetDetectorInfoStr(string sFileTypeId, string sDetectorTypeId, long lWidth, long lHeight, string sImgExtension)
        {
            // sRes starts as the placeholder, so it is shown as is if GetDetectorName leaves it
            // unchanged.
            string sRes = DEF_STR;
            string sId = "";
            string sFileType = DEF_STR;
            string sRetStr = "";

            /* 該当しない場合は null がくる可能性あり */
            if (sFileTypeId == null || sDetectorTypeId == null || sImgExtension == null)
            {
                return sRetStr;
            }
            if (sFileTypeId.Length == 0 || sDetectorTypeId.Length == 0 || sImgExtension.Length == 0)
            {
                return sRetStr;
            }

            /* 検出器検索 */
            CLS_SETUP.GetDetectorName(sFileTypeId, ref sRes, ref sId);
            sFileType = GetDetectorFileType(sImgExtension);
            CLS_SETUP.GetDetectorModel(sDetectorTypeId, lWidth, lHeight);

            // Name followed by the file type in brackets: a name N with extension ".tif" gives "N
            // (tif file)".
            sRetStr = sRes + " (" + sFileType + ")";

            return sRetStr;
        }

        private string GetDetectorFileType(string sImgExtension)
        {
            string sFileType = "";
            // Every dot is removed, not only the leading one, so ".tif" gives "tif file". An empty
            // extension gives an empty string, though GetDetectorInfoStr has already returned by
            // then.
            if (sImgExtension.Length > 0)
            {
                sFileType = sImgExtension.Replace(".", "") + " file";
            }

            return sFileType;
        }

        #endregion

    }
}
