/*
 * Drives a subtraction settings panel. Init stores the parent main form, setup, log and plot
 * objects. It also resets the four combo boxes, the background and sample grids, the image list
 * and the conversion factor box, draws two icon bitmaps and attaches all event handlers, so it has
 * to run before SetFacility, Load or any user input. SetFacility fills the facility list from the
 * setup's facility entries, marshalling onto the main form's thread when needed, and Load takes a
 * new category set and counter file list and pushes them into the controls. Category samples are
 * looked up by unit name or by file name, and subtracted samples are collected with at most one
 * entry per file. The Disposed handler drops the shared references and frees the grids and icon
 * images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        #region 定数定義

        /// <summary>
        /// Placeholder text for a combo box with nothing selected; Init writes it to all four combo
        /// boxes and SetFacility writes it again after clearing the facility list.
        /// </summary>
        private const string DEF_STR = "---";
        private const string EXTENSION_DAT = ".dat";
        /// <summary>
        /// Length of the two per-row flag arrays below. Those arrays are created with an explicit
        /// size and a four-item initializer, and C# rejects an initializer whose length differs
        /// from the size, so changing this value means editing both initializers.
        /// </summary>
        private const int CATEGORY_COUNT = 4;

        #endregion

        #region 定義
        //--------------------------------------------------------------------------
        //  定義
        //--------------------------------------------------------------------------
        // 親画面情報
        private fmMain FORM_MAIN = null;
        // 共通設定情報格納クラス
        private clsSetup CLS_SETUP = null;
        // 共通ログ衛門
        private clsLog CLS_LOG = null;
        // Plotエリア
        private uclPlot UCL_PLOT = null;
        // 入力カテゴリ情報
        private clsCategoryDataAll CategoryData = null;
        // 試料数
        private List<clsCategoryDataInfo> m_arrCategorySample = null;
        // 処理条件
        private clsSubtractCondition3Info m_cSubtraction = new clsSubtractCondition3Info();
        // Counter情報
        private List<string> CounterFiles = null;
        // 試料でエラーとなったものの一時記録用（差分演算時）
        private List<string> m_arrSubtractSampeErr = new List<string>();
        // Enter前比較用
        private double m_dBeforeEnter = 0.0;
        private string m_sBeforeEnter = "";
        private int m_iBeforeEnterIndex = -1;
        // 差分演算済みの試料データ
        private int m_iSubSampleBefIndex = -1;
        /// <summary>
        /// Filled by SetSubSampleData, which keeps only the first entry for each File, and emptied
        /// by Init. Init clears this same list object rather than replacing it.
        /// </summary>
        private List<clsSubtractSample> m_arrSubSample = new List<clsSubtractSample>();

        /// <summary>
        /// Replaced wholesale by SetDetectorInfo; Init does not touch it, so it keeps its value
        /// across a repeated Init.
        /// </summary>
        private stSetDetector m_stCalibrationDetector; // 装置情報
        private bool m_bDebug = false;

        // Dgv が表示されているか
        private bool[] m_arrDgvRowEnable = new bool[CATEGORY_COUNT] { true, true, true, true };
        // Category差分結果が表示中か
        private bool[] m_arrDgvRowResultVisible = new bool[CATEGORY_COUNT] { false, false, false, false };
        // Hdfファイルデータ
        private bool _IsHdfData = false;
        // 差分係数の読み込みタイプ
        clsImgAggrPrj.emAbsBaseType m_emConversionFactorType = clsImgAggrPrj.emAbsBaseType.DISABLE;

        public DataGridView m_dgvActive;

        /// <summary>
        /// Readable from outside but set only inside the control; both start as empty strings
        /// rather than null.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";
        #endregion

        #region コントロール
        private System.ComponentModel.IContainer components;
        private ToolTip ttpBtn;
        private ToolTip ttpCounterFile;
        private GroupBox grpBase;
        private Label label54;
        private Panel pnlOutput;
        private Button btnOutputBrowse;
        private TextBox txtOutput;
        private GroupBox grpSample;
        private Button btnSampleBrowse;
        private DataGridView dgvSample;
        private Button btnSampleClear;
        private Button btnSampleDel;
        private GroupBox grpCounter;
        private ComboBox cmbColI1;
        private Label label70;
        private ComboBox cmbColI0;
        private Label label71;
        private Label lblCounterFileNum;
        private Button btnCounterFile;
        private Label label68;
        private ComboBox cmbFacility;
        private Button btnSubtract;
        private ComboBox cmbSampleCounter;
        private Label label1;
        private Panel pnlCategory;
        private Button btnCategoryDelete;
        private Button btnCategoryClear;
        private DataGridView dgvCategory;
        private Label lblFileNum;
        private ListBox lstImageFile;
        private Label lblFileHeader;
        private Panel pnlCf;
        private Label lblConversionFactorFlg;
        private NumericUpDown ntbConversionFactor;
        private Label label46;
        private GroupBox grpFile;
        private Button btnBackgroundClear;
        private Button btnBackgroundBrowse;
        private DataGridView dgvBackground;
        private Button btnCellFileClear;
        private Button btnCellFileBrowse;
        private DataGridView dgvCellFile;
        private Label lblSampleNum;
        private Label label3;
        private Label label2;
        private PictureBox pbxAllAve;
        private PictureBox pbxIndiv;
        private Button btnAirFileClear;
        private Button btnAirFileBrowse;
        private DataGridView dgvAirFile;
        private DataGridViewTextBoxColumn clAirId;
        private DataGridViewImageColumn clAirUnit;
        private DataGridViewTextBoxColumn clAirFile;
        private DataGridViewTextBoxColumn clAirConc;
        private DataGridViewTextBoxColumn clAirMulti;
        private DataGridViewTextBoxColumn clId;
        private DataGridViewImageColumn clUnit;
        private DataGridViewTextBoxColumn clFile;
        private DataGridViewTextBoxColumn clConc;
        private DataGridViewTextBoxColumn clMulti;
        private DataGridViewTextBoxColumn clAverage;
        private DataGridViewTextBoxColumn cmTrancmittance;
        private DataGridViewTextBoxColumn clBkId;
        private DataGridViewImageColumn clBkUnit;
        private DataGridViewTextBoxColumn clBkFile;
        private DataGridViewTextBoxColumn clBkConc;
        private DataGridViewTextBoxColumn clBkMulti;
        private DataGridViewTextBoxColumn clCellId;
        private DataGridViewImageColumn clCellUnit;
        private DataGridViewTextBoxColumn clCellFile;
        private DataGridViewTextBoxColumn clCellConc;
        private DataGridViewTextBoxColumn clCellMulti;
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

        #region Constructor
        public uclSub3Control()
        {
            InitializeComponent();
            // Subscribing here rather than in Init means cleanup is registered even for an
            // instance that is never initialized; the handler then finds null references and null
            // images.
            this.Disposed += new EventHandler(uclSub3Control_Disposed);
        }

        /// <summary>
        /// Runs when the control is disposed, on the thread that disposes it, and releases the
        /// references and the icon images.
        /// </summary>
        private void uclSub3Control_Disposed(object sender, EventArgs e)
        {
            // Dropping these references ends this control's hold on the main form, setup, log,
            // plot and category objects; after this point any handler that still fires would meet
            // nulls.
            FORM_MAIN = null;
            CLS_SETUP = null;
            CLS_LOG = null;
            UCL_PLOT = null;
            CategoryData = null;

            CounterFiles = null;

            // Disposes the five data grids and sets each field to null one by one, so the fields
            // must still hold the grids when this handler starts.
            dgvBackground.Dispose();
            dgvBackground = null;
            dgvCategory.Dispose();
            dgvCategory = null;
            dgvAirFile.Dispose();
            dgvAirFile = null;
            dgvCellFile.Dispose();
            dgvCellFile = null;
            dgvSample.Dispose();
            dgvSample = null;

            // The icon bitmaps are created by Init, so they are freed here; the null checks cover
            // an instance whose Init never ran.
            if (pbxIndiv.Image != null)
            {
                pbxIndiv.Image.Dispose();
                pbxIndiv.Image = null;
            }
            if (pbxAllAve.Image != null)
            {
                pbxAllAve.Image.Dispose();
                pbxAllAve.Image = null;
            }
        }
        #endregion;

        #region 初期化

        /// <summary>
        /// Must run before the other public members, since it stores the parent form, the setup
        /// object and the counter list that later code reads. The parent form is cast to fmMain, so
        /// any other Form type throws InvalidCastException. The ref parameters are only read:
        /// CategoryData and CounterFiles end up pointing at the caller's objects, so changes to
        /// that list are shared until Load replaces it. retCounterFile must not be null because
        /// CounterFiles.ToArray() is called below.
        /// </summary>
        public void Init(Form frm, uclPlot uclPlt, clsSetup cSet, clsLog cLog, bool bDebug,
            ref clsCategoryDataAll retCatAll, ref List<string> retCounterFile)
        {
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            UCL_PLOT = uclPlt;
            CategoryData = retCatAll;
            CounterFiles = retCounterFile;
            m_bDebug = bDebug;

            // Fixed widths in pixels; the group box is 30 pixels narrower than the control, 845
            // against 875.
            this.Width = 875;
            grpBase.Width = 845;

            #region 設定項目
            //  設定項目
            txtOutput.Text = "";
            lblConversionFactorFlg_setText(lblConversionFactorFlg, clsImgAggrPrj.emAbsBaseType.DISABLE);
            cmbFacility.Items.Clear();
            cmbFacility.Text = DEF_STR;
            cmbSelectIndex(cmbFacility, -1);
            cmbColI0.Items.Clear();
            cmbColI0.Text = DEF_STR;
            cmbSelectIndex(cmbColI0, -1);
            cmbColI1.Items.Clear();
            cmbColI1.Text = DEF_STR;
            cmbSelectIndex(cmbColI1, -1);
            cmbSampleCounter.Items.Clear();
            cmbSampleCounter.Text = DEF_STR;
            cmbSelectIndex(cmbSampleCounter, -1);

            // カウンターファイル数
            lblFileNum_SetText(lblCounterFileNum, 0, true);

            // Hdfファイル表示
            dgvImageEiger.Top = lstImageFile.Top;
            // The Hdf image grid sits exactly over the image file list and starts hidden; Load
            // later shows one and hides the other by FORM_MAIN.IsHdfData, so the two share this
            // spot.
            dgvImageEiger.Left = lstImageFile.Left;
            dgvImageEiger.Enabled = false;
            dgvImageEiger.Visible = false;

            // 変換係数入力
            ntbConversionFactor.Minimum = 0;
            // Minimum and Maximum are set before Value, so 1 is inside the range when it is
            // assigned; NumericUpDown throws ArgumentOutOfRangeException for a value outside it.
            // The result is any non-negative decimal, stepping by 0.1 and shown with seven
            // decimals, so 1 appears as 1.0000000.
            ntbConversionFactor.Maximum = Decimal.MaxValue;
            ntbConversionFactor.Value = 1;
            ntbConversionFactor.Increment = (Decimal)0.1;
            ntbConversionFactor.DecimalPlaces = 7;
            #endregion

            #region Dgv初期化
            // DgvClear is applied to the background and sample grids only; the air and cell grids
            // are not cleared here.
            DgvClear(dgvBackground);
            DgvClear(dgvSample);

            // ファイル数
            lblFileNum_SetText(lblSampleNum, dgvSample, 0, true);
            #endregion

            // 差分後データ
            m_arrSubSample.Clear();
            // A fresh condition object replaces any settings left from an earlier Init.
            m_cSubtraction = new clsSubtractCondition3Info();

            #region カテゴリ
            dgvCategory_Init();
            // After dgvCategory_Init, every column except index 3 is made read-only. Columns 0 to
            // 3 get a fixed width and 4 to 7 stay resizable. Column 3 is the one that receives the
            // counter file combo items below, so it is the only category cell the user can edit.
            dgvCategory.AutoGenerateColumns = false;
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
            // 空行表示
            dgvCategory_SetAll(true);

            //*Dgv内　選択行情報クリア（安全対策）
            clsImgAggrPrj.clsGuiUtil.dgv_ClearSelection(dgvCategory);
            // 測定データ名
            string[] sCounterItems = clsImgAggrPrj.clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            // The combo items come from the counter list passed to Init, so the counter column
            // starts with exactly those entries, in a column 100 wide with the main form's
            // no-counter color.
            clsImgAggrPrj.clsGuiUtil.dgv_setCmbItem(
                dgvCategory, sCounterItems, 3,
                "CounterFile", 100, FORM_MAIN.COLOR_DGV_COUNTER_NON);
            #endregion

            // 読込ファイル
            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblFileNum, 0, true);

            // 文字色設定
            InitStringColor();
            // Tooltip情報
            ttpCounterFile.InitialDelay = 500;
            // Delays are in milliseconds: counter-file tips appear after half a second and stay up
            // to 30 seconds, and button tips appear after one second for up to 10 seconds.
            // ShowAlways lets them appear even when the form is not active.
            ttpCounterFile.ReshowDelay = 1000;
            ttpCounterFile.AutoPopDelay = 30000;
            ttpCounterFile.ShowAlways = true;
            ttpBtn.InitialDelay = 1000;
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            ttpBtn.SetToolTip(btnOutputBrowse, "Browse");

            // 再表示時背景塗りつぶし防止
            SetCtrlZOrder();
            // TabIndex
            SetTabIndex();
            // イベント初期化
            InitEvent();

            // アイコン用画像
            pbxIndiv.Image = new Bitmap(pbxIndiv.Width, pbxIndiv.Height);
            // Each icon bitmap takes the size of its picture box and gets a 14 by 14 square at
            // offset (1,1), so a 16 by 16 box, for example, shows the color with a one-pixel empty
            // border. The using block disposes only the Graphics; the bitmap stays with the
            // picture box until the Disposed handler frees it.
            using (Graphics g = Graphics.FromImage(pbxIndiv.Image))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillRectangle(new SolidBrush(FORM_MAIN.COLOR_INDIV_ICON), 1, 1, 14, 14);
            }
            pbxAllAve.Image = new Bitmap(pbxAllAve.Width, pbxAllAve.Height);
            using (Graphics g = Graphics.FromImage(pbxAllAve.Image))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillRectangle(new SolidBrush(FORM_MAIN.COLOR_AVEALL_ICON), 1, 1, 14, 14);
            }

            // 試料削除
            btnCategoryDelete.Enabled = false; //非対応
            // Both disabled and hidden, so the button can be neither clicked nor reached with Tab,
            // even though SetTabIndex gives it an index.
            btnCategoryDelete.Visible = false; //非対応

            // 試料選択枠内のセルを直接ダブルクリックで入力可とする
            dgvSample.EditMode = DataGridViewEditMode.EditOnF2;
        }

        // 施設情報を変更（プログラム開始時、施設変更したとき）
        public void SetFacility()
        {
            // Both branches are bracketed by clsGuiUtil.BeginUpdate and EndUpdate. From another
            // thread each change goes separately through FORM_MAIN.Invoke, which waits for the UI
            // thread to run the delegate, so the loop variable i captured by the lambda still
            // holds the current index when the name is read. Names are added in the order of the
            // setup's facility list, duplicates included.
            clsGuiUtil.BeginUpdate(cmbFacility);
            if (FORM_MAIN.InvokeRequired)
            {
                // スレッド間でアクセスが必要な操作
                FORM_MAIN.Invoke(new MethodInvoker(() => { cmbFacility.Items.Clear(); }));
                FORM_MAIN.Invoke(new MethodInvoker(() => { cmbFacility.Text = DEF_STR; }));
                {
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                    {
                        FORM_MAIN.Invoke(new MethodInvoker(() => { cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name); }));
                    }
                }
            }
            else
            {
                // このスレッドから直接操作が可能
                cmbFacility.Items.Clear();
                cmbFacility.Text = DEF_STR;
                {
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                    {
                        cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name);
                    }
                }
            }
            clsGuiUtil.EndUpdate(cmbFacility);
        }

        // 設定情報でGUI初期化（プログラム開始時 or Load時）
        public void Load(clsCategoryDataAll cCatAll, string[] arrCounterFiles)
        {
            // Both arguments replace what Init stored. CategoryData now points at cCatAll, and
            // CounterFiles becomes a new list copied from the array, so later edits to it are no
            // longer shared with the list given to Init. A null array makes the List constructor
            // throw ArgumentNullException.
            CategoryData = cCatAll;

            List<string> listCounterFiles = new List<string>(arrCounterFiles);
            CounterFiles = listCounterFiles;

            // 設定情報にチェック処理結果を反映
            SetConditionToConfig();
            // 設定情報をGUIに反映
            SetControlToCondition();

            // Hdfファイル
            dgvImageEiger.Visible = FORM_MAIN.IsHdfData;
            // The Hdf grid and the image list are switched in opposite ways on the same flag, so
            // exactly one of the two overlapping controls is visible and enabled.
            dgvImageEiger.Enabled = FORM_MAIN.IsHdfData;
            lstImageFile.Visible = ! FORM_MAIN.IsHdfData;
            lstImageFile.Enabled = ! FORM_MAIN.IsHdfData;
        }

        // 文字色設定初期化
        private void InitStringColor()
        {
            // Reads FORM_MAIN, so it relies on Init having stored the parent form first.
            lblConversionFactorFlg.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        // 最前面に表示
        private void SetCtrlZOrder()
        {
            // Each BringToFront moves a control to the top of its parent's z-order, so the last
            // one called, grpSample, ends on top and grpCounter lowest of these five.
            grpCounter.BringToFront();
            pnlOutput.BringToFront();
            grpFile.BringToFront();
            pnlCategory.BringToFront();
            grpSample.BringToFront();
        }

        // TabIndex 設定
        private void SetTabIndex()
        {
            // TabIndex counts within each parent container, so the counter restarts at 0 for each
            // set of siblings: the base group and subtract button, the panels and groups, then
            // each panel's own children. Within a set, Tab follows the order of these lines.
            int iTabIdx = 0;

            grpBase.TabIndex = iTabIdx++;
            btnSubtract.TabIndex = iTabIdx++;

            iTabIdx = 0;
            pnlOutput.TabIndex = iTabIdx++;
            grpCounter.TabIndex = iTabIdx++;
            pnlCategory.TabIndex = iTabIdx++;
            grpFile.TabIndex = iTabIdx++;
            grpSample.TabIndex = iTabIdx++;
            pnlCf.TabIndex = iTabIdx++;

            iTabIdx = 0;
            txtOutput.TabIndex = iTabIdx++;
            btnOutputBrowse.TabIndex = iTabIdx++;

            iTabIdx = 0;
            cmbFacility.TabIndex = iTabIdx++;
            btnCounterFile.TabIndex = iTabIdx++;
            cmbColI0.TabIndex = iTabIdx++;
            cmbColI1.TabIndex = iTabIdx++;

            iTabIdx = 0;
            dgvCategory.TabIndex = iTabIdx++;
            btnCategoryClear.TabIndex = iTabIdx++;
            btnCategoryDelete.TabIndex = iTabIdx++;
            lstImageFile.TabIndex = iTabIdx++;
            dgvImageEiger.TabIndex = iTabIdx++;

            iTabIdx = 0;
            dgvAirFile.TabIndex = iTabIdx++;
            btnAirFileBrowse.TabIndex = iTabIdx++;
            btnAirFileClear.TabIndex = iTabIdx++;
            dgvCellFile.TabIndex = iTabIdx++;
            btnCellFileBrowse.TabIndex = iTabIdx++;
            btnCellFileClear.TabIndex = iTabIdx++;
            dgvBackground.TabIndex = iTabIdx++;
            btnBackgroundBrowse.TabIndex = iTabIdx++;
            btnBackgroundClear.TabIndex = iTabIdx++;

            iTabIdx = 0;
            cmbSampleCounter.TabIndex = iTabIdx++;
            dgvSample.TabIndex = iTabIdx++;
            btnSampleBrowse.TabIndex = iTabIdx++;
            btnSampleClear.TabIndex = iTabIdx++;
            btnSampleDel.TabIndex = iTabIdx++;

            iTabIdx = 0;
            ntbConversionFactor.TabIndex = iTabIdx++;
        }

        // イベント初期化
        private void InitEvent()
        {
            // The air, cell and background grids and their Browse and Clear buttons share one
            // handler per event, and each handler receives the originating control as sender. The
            // sample grid has its own drop, leave and key handlers. Every += adds a further
            // subscription, so a repeated Init makes each handler run twice per event.
            btnOutputBrowse.Click += new EventHandler(btnFolderBrowse_Click);
            #region イベント

            btnAirFileBrowse.Click += new EventHandler(btnCategoryFileBrowse_Click);
            btnAirFileClear.Click += new EventHandler(btnCategoryFileClear_Click);

            btnCellFileBrowse.Click += new EventHandler(btnCategoryFileBrowse_Click);
            btnCellFileClear.Click += new EventHandler(btnCategoryFileClear_Click);

            btnBackgroundBrowse.Click += new EventHandler(btnCategoryFileBrowse_Click);
            btnBackgroundClear.Click += new EventHandler(btnCategoryFileClear_Click);

            btnSampleBrowse.Click += new EventHandler(btnSampleBrowse_Click);
            btnSampleClear.Click += new EventHandler(btnSampleClear_Click);
            btnSampleDel.Click += new EventHandler(btnSampleDel_Click);

            btnSubtract.Click += new EventHandler(btnSubtract_Click);
            btnCounterFile.Click += new EventHandler(btnCounterFile_Click);

            btnCategoryClear.Click += new EventHandler(btnCategoryClear_Click);
            // テキストボックスでのドラッグアンドドロップ

            txtOutput.Enter += new EventHandler(ControlEnter);
            txtOutput.Leave += new EventHandler(ControlLeave);
            txtOutput.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            txtOutput.DragDrop += new DragEventHandler(txtDir_DragDrop);

            //試料関係
            cmbFacility.SelectedIndexChanged += new System.EventHandler(cmbFacility_SelectedIndexChanged);
            cmbColI0.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
            cmbColI1.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
            dgvAirFile.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvFile_CellBeginEdit);
            dgvAirFile.CellEndEdit += new DataGridViewCellEventHandler(dgvFile_CellEndEdit);
            dgvAirFile.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvEdit_CellFormatting);
            dgvAirFile.CellParsing += new DataGridViewCellParsingEventHandler(dgvEdit_CellParsing);
            dgvAirFile.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvFile_EditingControlShowing);
            dgvAirFile.DragDrop += new DragEventHandler(dgvCategoryFile_DragDrop);
            dgvAirFile.DragEnter += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
            dgvAirFile.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvCategoryFile_PreviewKeyDown);
            dgvAirFile.CellValueChanged += new DataGridViewCellEventHandler(dgvCategoryFile_CellValueChanged);

            dgvCellFile.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvFile_CellBeginEdit);
            dgvCellFile.CellEndEdit += new DataGridViewCellEventHandler(dgvFile_CellEndEdit);
            dgvCellFile.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvEdit_CellFormatting);
            dgvCellFile.CellParsing += new DataGridViewCellParsingEventHandler(dgvEdit_CellParsing);
            dgvCellFile.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvFile_EditingControlShowing);
            dgvCellFile.DragDrop += new DragEventHandler(dgvCategoryFile_DragDrop);
            dgvCellFile.DragEnter += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
            dgvCellFile.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvCategoryFile_PreviewKeyDown);
            dgvCellFile.CellValueChanged += new DataGridViewCellEventHandler(dgvCategoryFile_CellValueChanged);

            dgvBackground.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvFile_CellBeginEdit);
            dgvBackground.CellEndEdit += new DataGridViewCellEventHandler(dgvFile_CellEndEdit);
            dgvBackground.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvEdit_CellFormatting);
            dgvBackground.CellParsing += new DataGridViewCellParsingEventHandler(dgvEdit_CellParsing);
            dgvBackground.CellValueChanged += new DataGridViewCellEventHandler(dgvCategoryFile_CellValueChanged);
            dgvBackground.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvFile_EditingControlShowing);
            dgvBackground.DragDrop += new DragEventHandler(dgvCategoryFile_DragDrop);
            dgvBackground.DragEnter += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
            dgvBackground.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvCategoryFile_PreviewKeyDown);

            dgvSample.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvFile_CellBeginEdit);
            dgvSample.CellEndEdit += new DataGridViewCellEventHandler(dgvFile_CellEndEdit);
            dgvSample.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvEdit_CellFormatting);
            dgvSample.CellParsing += new DataGridViewCellParsingEventHandler(dgvEdit_CellParsing);
            dgvSample.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvFile_EditingControlShowing);
            dgvSample.DragDrop += new DragEventHandler(dgvSample_DragDrop);
            dgvSample.DragEnter += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
            dgvSample.Leave += new EventHandler(dgvSample_Leave);
            dgvSample.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvSample_PreviewKeyDown);

            dgvCategory.CellContentClick += new DataGridViewCellEventHandler(dgvCategory_CellContentClick);
            dgvCategory.CurrentCellChanged += new EventHandler(dgvCategory_CurrentCellChanged);
            dgvCategory.Leave += new EventHandler(DgvLeave);

            dgvCategory.CellValueChanged += new DataGridViewCellEventHandler(dgvCategory_CellValueChanged);

            ntbConversionFactor.Enter += new EventHandler(ntbConvFactor_Enter);
            ntbConversionFactor.Leave += new EventHandler(ntbConvFactor_Leave);
            ntbConversionFactor.ValueChanged += new EventHandler(ntbConvFactor_ValueChanged);
            #endregion
        }
        #endregion

        #region ファイル選択
        /// <summary>
        /// Returns what the clsGuiUtil helper reports, with the file filter limited to .dat files.
        /// retFiles is reset to null first, so in multi mode it stays null unless the helper fills
        /// it. In single mode it is a one-element array whose only slot the helper writes through
        /// ref, so a non-null array alone does not show that a file was chosen.
        /// </summary>
        private bool GetDatFileToDialogBox(string sPath, bool bMulti, ref string[] retFiles, ref string retErr)
        {
            bool bRet = false;
            string sFilter = "dat file(*.dat)|*.dat";
            retFiles = null;

            if (bMulti)
            {
                bRet = clsGuiUtil.selectFileMulti(sFilter, sPath, ref retFiles, ref retErr);
            }
            else
            {
                retFiles = new string[1];
                bRet = clsGuiUtil.selectFileOne(sFilter, sPath, ref retFiles[0], ref retErr);
            }

            return bRet;
        }
        #endregion

        #region カテゴリのデータ処理
        // カテゴリ情報を取得
        private clsCategoryDataInfo GetCategorySampleToUnit(string sUnit)
        {
            // Returns null when no sample matches sUnit; otherwise returns the entry at the index
            // found by IndexOfSampleToUnit.
            clsCategoryDataInfo cRet = null;

            int iIndex = IndexOfSampleToUnit(sUnit);
            if (0 <= iIndex)
                cRet = m_arrCategorySample[iIndex];

            return cRet;
        }

        /// <summary>
        /// Matches a unit either by UnitName or by a file name without extension, and returns -1
        /// when the list is null, empty or has no match. A UnitName match stops the whole scan at
        /// once. A file-name match breaks only the inner loop, so the scan goes on and a later
        /// sample that matches replaces the index. sUnit must not be null, since Equals is called
        /// on it.
        /// </summary>
        private int IndexOfSampleToUnit(string sUnit)
        {
            int iRet = -1;

            if (m_arrCategorySample != null)
            {
                for (int i = 0; i < m_arrCategorySample.Count; i++)
                {
                    if (sUnit.Equals(m_arrCategorySample[i].UnitName))
                    {
                        iRet = i;
                        break;
                    }
                    else
                    {
                        // FileCount bounds the loop, so it must not exceed the length of Files.
                        for (int j = 0; j < m_arrCategorySample[i].FileCount; j++)
                        {
                            string sFile = m_arrCategorySample[i].Files[j];
                            // Entries may carry extra tab-separated fields, and only the text
                            // before the first tab is used as the path. For example, "a.dat\tx" is
                            // passed on as "a.dat", while an entry without a tab splits into one
                            // part and is used unchanged.
                            string[] sVal = sFile.Split('\t');
                            if (sVal.Length > 1) sFile = sVal[0];
                            if (sUnit.Equals(clsCommonUtil.getFileNameWithoutExtension(sFile)))
                            {
                                iRet = i;
                                break;
                            }
                        }
                    }
                }
            }

            return iRet;
        }
        #endregion

        #region 差分演算済みデータ
        // ---------------------------------------------------
        //  差分演算済みデータ
        // 
        private void SetSubSampleData(clsSubtractSample cSmp)
        {
            // 同一データが無ければ追加
            int iFind = 0;
            // iFind counts the entries checked before the first one with the same File; if none
            // matches, it ends equal to Count and the sample is appended. Example: with three
            // entries and a match at index 1, iFind stops at 1 and nothing is added; with no match
            // it reaches 3 and the new sample becomes the fourth. String.Equals is exact and
            // case-sensitive, the existing entry wins over the new one, and a null cSmp.File
            // throws.
            for (int i = 0; i < m_arrSubSample.Count; i++)
            {
                if (cSmp.File.Equals(m_arrSubSample[i].File))
                {
                    break;
                }
                iFind++;
            }
            if (iFind >= m_arrSubSample.Count)
            {
                m_arrSubSample.Add(cSmp);
            }
        }
        #endregion

        // 装置情報
        public void SetDetectorInfo(stSetDetector stDetecInfo)
        {
            // Replaces the stored detector settings; they persist across a repeated Init until the
            // next call.
            m_stCalibrationDetector = stDetecInfo;
        }

    }
}
