/*
 * Implements a correction (subtract) settings panel. It holds the facility and counter-column
 * combos, the Air, Cell, Background and Sample file grids, a category grid, the PSV-or-factor
 * choice, a conversion factor and an output folder. Init must run first: it stores the main form,
 * setup, log, plot and shared category objects, configures the controls and attaches every event
 * handler. Load then swaps in new category data and counter file names and copies the stored
 * m_cSubtraction conditions back into the controls, validating each stored category file on the
 * way. The Disposed handler releases the grids and the bitmaps that Init created.
 */
namespace SAngler
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using clsImgAggrPrj;

    /// <summary>
    ///     補正コントロールクラス
    /// </summary>
    public partial class uclSub2Control : UserControl
    {
        /// <summary>
        ///     Listなどのカウントが無い値を表す
        /// </summary>
        private const string DEF_STR = "---";

        /// <summary>
        ///     empty値の定数
        /// </summary>
        private const double SUBTRACT_PSV_DEF = 0.734;

        /// <summary>
        ///     .dat
        /// </summary>
        private const string EXTENSION_DAT = ".dat";

        /// <summary>
        ///     補正用カテゴリ数
        /// </summary>
        private const int CATEGORY_COUNT = 5;

        /// <summary>
        ///     メインフォーム
        /// </summary>
        private fmMain FORM_MAIN;

        /// <summary>
        ///     カテゴリ情報クラス
        /// </summary>
        private clsCategoryDataAll CategoryData;

        /// <summary>
        ///     カウンターファイルリスト
        /// </summary>
        private List<string> CounterFiles;

        /// <summary>
        ///     コンフィグ読み込み
        /// </summary>
        private clsSetup CLS_SETUP;

        /// <summary>
        ///     ログファイル出力クラス
        /// </summary>
        private clsLog CLS_LOG;

        /// <summary>
        ///     グラフ表示用クラス
        /// </summary>
        private uclPlot UCL_PLOT;

        /// <summary>
        ///     値変更前のデータGridViewの行
        /// </summary>
        private int m_iBeforeEnterIndex = -1;

        /// <summary>
        ///     値変更前のデータGridViewの値
        /// </summary>
        private string m_sBeforeEnter = "";


        /// <summary>
        ///     コンコガ変更前の算出用透過率の値
        /// </summary>
        private double m_dBeforeEnter;

        /// <summary>
        ///     カテゴリー平均情報クラス
        /// </summary>
        private stAverageInfo m_stCategoryAverage;

        /// <summary>
        ///     ディテクタ値情報クラス
        /// </summary>
        private stSetDetector m_stCalibrationDetector;

        /// <summary>
        ///     データGridViewの行の活性状態
        /// </summary>
        private bool[] m_arrDgvRowEnable = { true, true, true, true, true };

        /// <summary>
        ///     データGridViewの行の集計結果表示状態
        /// </summary>
        private bool[] m_arrDgvRowResultVisible = new bool[CATEGORY_COUNT];

        /// <summary>
        ///     デバッグモードか?
        /// </summary>
        private bool m_bDebug;

        /// <summary>
        ///     補正時Φ値又は補正係数の状態
        /// </summary>
        private clsImgAggrPrj.emAbsBaseType m_emConversionFactorType;

        /// <summary>
        ///     補正係数情報クラス(Config登録用)
        /// </summary>
        private clsCategoryDataInfo m_cCategorySample;

        /// <summary>
        ///     補正条件情報クラス
        /// </summary>
        private clsSubtractCondition2Info m_cSubtraction = new clsSubtractCondition2Info();

        /// <summary>
        ///     補正時エラー情報
        /// </summary>
        private List<string> m_arrSubtractSampeErr = new List<string>();

        /// <summary>
        /// Child controls created by InitializeComponent; Init and SetTabIndex refer to them
        /// directly, and Init addresses the category grid's columns by index 0 to 7.
        /// </summary>
        private IContainer components;
        private Button btnSubtract;
        private GroupBox grpBase;
        private Panel pnlPsvFactor;
        private PictureBox pbxPhi;
        private Panel pnlUsePsv;
        private Label lblPhi;
        private Label label77;
        private Label lblConc;
        private Label label30;
        private NumericUpDown ntbPsv;
        private Label label8;
        private NumericUpDown ntbFactor;
        private RadioButton rdbUseFactor;
        private RadioButton rdbUsePsv;
        private GroupBox grpFile;
        private Button btnSampleFileClear;
        private Button btnSampleFileBrowse;
        private DataGridView dgvSampleFile;
        private Button btnBackgroundFileClear;
        private Button btnBackgroundFileBrowse;
        private DataGridView dgvBackgroundFile;
        private Button btnCellFileClear;
        private Button btnCellFileBrowse;
        private DataGridView dgvCellFile;
        private Panel pnlCategoryFile;
        private Button btnAverage;
        private Button btnCategoryDelete;
        private Button btnCategoryClear;
        private DataGridView dgvCategory;
        private Label lblImageFileNum;
        private ListBox lstImageFile;
        private Label label73;
        private Label label69;
        private Panel pnlOutput;
        private Button btnOutputBrowse;
        private TextBox txtOutput;
        private ToolTip ttpBtn;
        private ToolTip ttpCounterFile;
        private Panel pnlCf;
        private Label lblConversionFactorFlg;
        private NumericUpDown ntbConversionFactor;
        private Label label50;
        private GroupBox grpCounter;
        private Label lblCounterFileNum;
        private Button btnCounterFile;
        private ComboBox cmbColI1;
        private Label label76;
        private ComboBox cmbColI0;
        private Label label75;
        private ComboBox cmbFacility;
        private Label label74;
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
        private DataGridViewTextBoxColumn dgSub2ColCategory;
        private DataGridViewButtonColumn dgSub2ColFileBtn;
        private DataGridViewTextBoxColumn dgSub2ColFile;
        private DataGridViewComboBoxColumn dgSub2ColCounter;
        private DataGridViewTextBoxColumn dgSub2ColAveI0;
        private DataGridViewTextBoxColumn dgSub2ColAveI1;
        private DataGridViewTextBoxColumn dgSub2ColAveI;
        private DataGridViewTextBoxColumn dgSub2ColTransmittance;
        private DataGridView dgvImageEiger;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        /// <summary>
        ///     Gets the エラーメッセージです
        /// </summary>
        public string ErrMsg { get; private set; } = "";

        /// <summary>
        ///     Gets the エラートレースメッセージです
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        ///     Initializes a new instance of the <see cref="uclSub2Control" /> class.
        /// </summary>
        public uclSub2Control()
        {
            // InitializeComponent must run before anything else here, because every control field
            // below is null until it does.
            this.InitializeComponent();
            // The control listens to its own Disposed event so that it can release the grids and
            // picture box images it holds.
            this.Disposed += uclSub2Control_Disposed;
        }

        /// <summary>
        ///     破棄処理
        /// </summary>
        private void uclSub2Control_Disposed(object sender, EventArgs e)
        {
            // This handler runs on the disposing thread when the control is disposed, and only
            // drops references and disposes images and grids.
            FORM_MAIN = null;
            // Only references are dropped here; the category data, counter list, setup, log and
            // plot objects belong to the caller of Init or Load and are not disposed.
            CategoryData = null;
            CounterFiles = null;
            CLS_SETUP = null;
            CLS_LOG = null;
            UCL_PLOT = null;
            // The null check skips disposal when no image was ever assigned to the Phi picture
            // box.
            if (pbxPhi.Image != null)
            {
                pbxPhi.Image.Dispose();
                pbxPhi.Image = null;
            }

            // Each grid is disposed and its field nulled, so no code in this class can reach these
            // grids after disposal.
            dgvBackgroundFile.Dispose();
            dgvBackgroundFile = null;

            dgvCategory.Dispose();
            dgvCategory = null;

            dgvAirFile.Dispose();
            dgvAirFile = null;

            dgvCellFile.Dispose();
            dgvCellFile = null;

            dgvSampleFile.Dispose();
            dgvSampleFile = null;

            // The bitmaps in pbxIndiv and pbxAllAve are created in Init, so this control owns them
            // and frees them here.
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

        /// <summary>
        ///     初期化処理
        /// </summary>
        /// <param name="frm">自フォーム</param>
        /// <param name="uclPlt">グラフ表示コントロールクラス</param>
        /// <param name="cSet">ファイル読み込みクラス</param>
        /// <param name="cLog">ログファイル出力クラス</param>
        /// <param name="bIsHdfData">Hdfファイル使用時='false'→1JPEG読み込み</param>
        /// <param name="bDebug">デバッグモードか?</param>
        /// <param name="retCatAll">カテゴリ情報クラス</param>
        /// <param name="retCounterFiles">カウンターファイル名</param>
        public void Init(Form frm, uclPlot uclPlt, clsSetup cSet, clsLog cLog, bool bIsHdfData, bool bDebug, ref clsCategoryDataAll retCatAll, ref List<string> retCounterFiles)
        {
            // The cast throws InvalidCastException unless frm is an fmMain; later code reads
            // colours, IsHdfData and the cross-control send method from it.
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            UCL_PLOT = uclPlt;
            // The ref parameters are only read, so the caller's variables are not reassigned;
            // CategoryData and CounterFiles refer to the same objects the caller holds, not
            // copies.
            CategoryData = retCatAll;
            CounterFiles = retCounterFiles;
            m_bDebug = bDebug;

            // The control and its base group box get fixed widths, overriding whatever size the
            // designer gave them.
            Width = 875;
            grpBase.Width = 845;

            // Each combo is emptied and shows the DEF_STR placeholder with no selection until
            // SetFacilityCmbBox and later selections fill it.
            cmbFacility.Items.Clear();
            cmbFacility.Text = DEF_STR;
            cmbFacility.SelectedIndex = -1;
            cmbColI0.Items.Clear();
            cmbColI0.Text = DEF_STR;
            cmbColI0.SelectedIndex = -1;
            cmbColI1.Items.Clear();
            cmbColI1.Text = DEF_STR;
            cmbColI1.SelectedIndex = -1;

            // 施設名一覧
            CLS_SETUP.SetFacilityCmbBox(cmbFacility);
            // 補正補正用カテゴリ数
            lblFileNum_SetText(lblImageFileNum, lstImageFile.Left + lstImageFile.Width, 0, true);
            // カウンターファイル数(補正用)
            lblFileNum_SetText(lblCounterFileNum, 0, true);

            // The Eiger image grid sits exactly over the image file list; Load later shows one of
            // them depending on FORM_MAIN.IsHdfData, and Init starts with the grid hidden.
            dgvImageEiger.Top = lstImageFile.Top;
            dgvImageEiger.Left = lstImageFile.Left;

            dgvImageEiger.Enabled = false;
            dgvImageEiger.Visible = false;

            // 出力先ディレクトリ(補正用)
            txtOutput.Text = "";
            // 補正係数
            ntbConversionFactor.Minimum = 0;
            // The conversion factor may be any non-negative decimal, shown to 7 places, and starts
            // at 1.
            ntbConversionFactor.Maximum = decimal.MaxValue;
            ntbConversionFactor.Value = 1;
            ntbConversionFactor.DecimalPlaces = 7;
            ntbConversionFactor.Increment = 0.1m;
            // PSV
            ntbPsv.Maximum = decimal.MaxValue;
            // PSV and a1 (ntbFactor) accept the full signed decimal range, so negative values are
            // allowed; both show 3 decimal places and step by 0.1.
            ntbPsv.Minimum = decimal.MinValue;
            ntbPsv.DecimalPlaces = 3;
            ntbPsv.Increment = 0.1m;
            // The default PSV written here is the same value as SUBTRACT_PSV_DEF.
            ntbPsv.Value = 0.734m;
            // a1
            ntbFactor.Maximum = decimal.MaxValue;
            ntbFactor.Minimum = decimal.MinValue;
            ntbFactor.DecimalPlaces = 3;
            ntbFactor.Increment = 0.1m;
            ntbFactor.Value = 0.000m;

            // 算出用濃縮度(補正-Transmittanceから濃縮度を算出)
            lbl_SetTextDouble(lblConc, 0, "", true);
            // Φ
            lbl_SetTextDouble(lblPhi, 0, "", true);

            pnlUsePsv.Enabled = false;
            ntbFactor.Enabled = false;

            // PSV mode is the default. InitEvent has not run yet, so the CheckedChanged handler it
            // attaches is not subscribed, and the panel and a1 box are enabled by hand on the next
            // two lines.
            rdbUsePsv.Checked = true;
            rdbUseFactor.Checked = false;
            pnlUsePsv.Enabled = rdbUsePsv.Checked;
            ntbFactor.Enabled = rdbUseFactor.Checked;
            // The conversion factor flag label starts in the NONE state.
            lblConversionFactorFlg_setText(lblConversionFactorFlg, emAbsBaseType.NONE);

            dgvCategory_Init();
            dgvCategory.AutoGenerateColumns = false;

            // In the category grid only column 3, the counter combo column, stays editable.
            // Columns 0 to 3 have a fixed width; columns 4 to 7 can be resized.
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

            // All rows are filled with the current category data first, then the selection is
            // cleared so that no cell starts highlighted.
            dgvCategory_SetAll(true);
            DgvClearSelection(dgvCategory);

            // The counter file names become combo items and are placed in column 3 under the name
            // "CounterFile", with a width of 100 and the main form's no-counter colour.
            string[] arrCounterFile = clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            // 第２引数が「ＢＬ」の場合に背景色を変更したいので、第６引数で指定可能にしました
            clsGuiUtil.dgv_setCmbItem(dgvCategory, arrCounterFile, 3, "CounterFile", 100, FORM_MAIN.COLOR_DGV_COUNTER_NON);

            // The image file list is emptied and its count label is reset to 0, aligned to the
            // right edge of the list.
            lstImageFile.Items.Clear();
            // 補正補正用カテゴリ数
            lblFileNum_SetText(lblImageFileNum, lstImageFile.Left + lstImageFile.Width, 0, true);

            // ラベルの色
            InitStringColor();

        // Tooltip delays are in milliseconds. The counter tooltip appears after 0.5 s and stays 30
        // s; the button tooltip appears after 1 s and stays 10 s. ShowAlways lets both appear
        // while the form is inactive.
        ttpCounterFile.InitialDelay = 500;
        ttpCounterFile.ReshowDelay = 1000;
        ttpCounterFile.AutoPopDelay = 30000;
        ttpCounterFile.ShowAlways = true;
        ttpBtn.InitialDelay = 1000;
        ttpBtn.ReshowDelay = 1000;
        ttpBtn.AutoPopDelay = 10000;
        ttpBtn.ShowAlways = true;

        ttpBtn.SetToolTip(btnOutputBrowse, "Browse");
        ttpBtn.SetToolTip(pbxPhi, "Phi:");


            // コントロールの重なり順を定義
            SetCtrlZOrder();
            // Tab順をセット
            SetTabIndex();

            // InitEvent uses +=, so calling Init a second time would attach every handler again
            // and run each one twice per event.
            InitEvent();

        // The average button is hidden and disabled in this panel.
        btnAverage.Visible = false;
        btnAverage.Enabled = false;

            // Each legend icon is a new bitmap the size of its picture box, with a 14 by 14 square
            // of the main form's colour drawn 1 pixel in from the top-left. The Disposed handler
            // frees these bitmaps.
            pbxIndiv.Image = new Bitmap(pbxIndiv.Width, pbxIndiv.Height);
            //底面に絵を描く
            using (Graphics g = Graphics.FromImage(pbxIndiv.Image))
            {
                // 滑らかにする
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillRectangle(
                    new SolidBrush(FORM_MAIN.COLOR_INDIV_ICON), 1, 1, 14, 14);
            }
            pbxAllAve.Image = new Bitmap(pbxAllAve.Width, pbxAllAve.Height);
            //底面に絵を描く
            using (Graphics g = Graphics.FromImage(pbxAllAve.Image))
            {
                // 滑らかにする
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.FillRectangle(
                    new SolidBrush(FORM_MAIN.COLOR_AVEALL_ICON), 1, 1, 14, 14);
            }


            // 平均計算の対象から除外する機能は、集計・補正では実装しておりません
            btnCategoryDelete.Enabled = false;

        // 今回は使用しません
            btnCategoryDelete.Visible = false;
        }

        /// <summary>
        ///     ラベルの色
        /// </summary>
        private void InitStringColor()
        {
            // These colours come from FORM_MAIN, so this method may only run after Init has
            // assigned it.
            lblConversionFactorFlg.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblCounterFileNum.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblConc.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblPhi.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        /// <summary>
        ///     コントロールの重なり順を定義
        /// </summary>
        private void SetCtrlZOrder()
        {
            // Each BringToFront places its control above all earlier ones, so after this sequence
            // the stacking from top down is pnlCategoryFile, grpFile, pnlOutput, grpCounter.
            grpCounter.BringToFront();
            pnlOutput.BringToFront();
            grpFile.BringToFront();
            pnlCategoryFile.BringToFront();
        }

        /// <summary>
        ///     Tab順をセット
        /// </summary>
        private void SetTabIndex()
        {
            // TabIndex only orders controls that share a parent, so the counter is reset to 0
            // before each group of controls that are tabbed through together.
            int iIndex = 0;
            grpBase.TabIndex = iIndex++;
            btnSubtract.TabIndex = iIndex++;

            iIndex = 0;
            pnlOutput.TabIndex = iIndex++;

            grpCounter.TabIndex = iIndex++;
            pnlCategoryFile.TabIndex = iIndex++;
            grpFile.TabIndex = iIndex++;
            pnlCf.TabIndex = iIndex++;
            pnlPsvFactor.TabIndex = iIndex++;

            iIndex = 0;
            txtOutput.TabIndex = iIndex++;
            btnOutputBrowse.TabIndex = iIndex++;

            iIndex = 0;
            cmbFacility.TabIndex = iIndex++;
            btnCounterFile.TabIndex = iIndex++;
            cmbColI0.TabIndex = iIndex++;
            cmbColI1.TabIndex = iIndex++;

            iIndex = 0;
            // The Air, Cell and Background grids and their Browse and Clear buttons share one run
            // of indices, 0 to 8, in that order.
            dgvAirFile.TabIndex = iIndex++;
            btnAirFileBrowse.TabIndex = iIndex++;
            btnAirFileClear.TabIndex = iIndex++;
            
            dgvCellFile.TabIndex = iIndex++;
            btnCellFileBrowse.TabIndex = iIndex++;
            btnCellFileClear.TabIndex = iIndex++;
            
            dgvBackgroundFile.TabIndex = iIndex++;
            btnBackgroundFileBrowse.TabIndex = iIndex++;
            btnBackgroundFileClear.TabIndex = iIndex++;

            iIndex = 0;
            // Both the image list and the Eiger grid get a tab slot, because Load decides which of
            // the two is visible.
            dgvCategory.TabIndex = iIndex++;
            lstImageFile.TabIndex = iIndex++;
            dgvImageEiger.TabIndex = iIndex++;

            btnCategoryClear.TabIndex = iIndex++;
            btnCategoryDelete.TabIndex = iIndex++;
            btnAverage.TabIndex = iIndex++;

            iIndex = 0;
            ntbConversionFactor.TabIndex = iIndex++;

            iIndex = 0;
            rdbUsePsv.TabIndex = iIndex++;
            pnlUsePsv.TabIndex = iIndex++;
            rdbUseFactor.TabIndex = iIndex++;
            ntbFactor.TabIndex = iIndex++;

            iIndex = 0;
            ntbPsv.TabIndex = iIndex++;
        }

        /// <summary>
        ///     イベント処理
        /// </summary>
        private void InitEvent()
        {
            // The Clear buttons of all four file grids share one handler, and so do their Browse
            // buttons.
            btnAirFileClear.Click += btnCategoryFileClear_Click;
            btnAirFileBrowse.Click += btnCategoryFileBrowse_Click;
            btnCellFileClear.Click += btnCategoryFileClear_Click;
            btnCellFileBrowse.Click += btnCategoryFileBrowse_Click;

            btnBackgroundFileClear.Click += btnCategoryFileClear_Click;
            btnBackgroundFileBrowse.Click += btnCategoryFileBrowse_Click;

            btnSampleFileClear.Click += btnCategoryFileClear_Click;
            btnSampleFileBrowse.Click += btnCategoryFileBrowse_Click;
            btnCounterFile.Click += btnCounterFile_Click;
            btnCategoryClear.Click += btnCategoryClear_Click;

            btnOutputBrowse.Click += btnOutputFileBrowse_Click;
            btnSubtract.Click += btnSubtract_Click;
            btnAverage.Click += btnAverage_Click;

            // イベント処理(個数のGetFocus,LostFocus)
            ntbPsv.Leave += ntbPsv_Leave;
            ntbPsv.Enter += ntbCheckValue_Enter;
            ntbFactor.Enter += ControlEnter;
            ntbFactor.Leave += NudLeave;
            ntbConversionFactor.Enter += ntbCheckValue_Enter;
            ntbConversionFactor.Leave += ntbConversionFactor_Leave;
            ntbConversionFactor.ValueChanged += ntbConversionFactor_ValueChanged;
            // cmbFacility
            cmbFacility.SelectedIndexChanged += cmbFacility_SelectedIndexChanged;
            // cmbColI0,cmbColI1
            cmbColI0.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
            cmbColI1.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
            // rdbUseFactor,rdbUsePsv
            rdbUseFactor.CheckedChanged += rdbPsvFactor_CheckedChange;
            rdbUsePsv.CheckedChanged += rdbPsvFactor_CheckedChange;
            // dgvItem
            dgvSampleFile.CellEnter += dgvSampleFile_CellEnter;
            
            // All four file grids share the same formatting, parsing, editing-control,
            // drag-and-drop and Leave handlers; DragEnter goes to the static clsGuiUtil helper.
            dgvSampleFile.CellFormatting += dgvEdit_CellFormatting;
            dgvSampleFile.CellParsing += dgvEdit_CellParsing;
            dgvSampleFile.CellValueChanged += dgvSampleFile_CellValueChanged;
            dgvSampleFile.EditingControlShowing += dgvFile_EditingControlShowing;
            dgvSampleFile.DragDrop += dgvCategoryFile_DragDrop;
            dgvSampleFile.DragEnter += clsGuiUtil.dgv_DragEnter;
            dgvSampleFile.Leave += DgvLeave;

            dgvBackgroundFile.CellFormatting += dgvEdit_CellFormatting;
            dgvBackgroundFile.CellParsing += dgvEdit_CellParsing;
            dgvBackgroundFile.EditingControlShowing += dgvFile_EditingControlShowing;
            dgvBackgroundFile.DragDrop += dgvCategoryFile_DragDrop;
            dgvBackgroundFile.DragEnter += clsGuiUtil.dgv_DragEnter;
            dgvBackgroundFile.Leave += DgvLeave;
            dgvBackgroundFile.CellValueChanged += dgvCategoryFile_CellValueChanged;

            dgvCellFile.CellFormatting += dgvEdit_CellFormatting;
            dgvCellFile.CellParsing += dgvEdit_CellParsing;
            dgvCellFile.EditingControlShowing += dgvFile_EditingControlShowing;
            dgvCellFile.DragDrop += dgvCategoryFile_DragDrop;
            dgvCellFile.DragEnter += clsGuiUtil.dgv_DragEnter;
            dgvCellFile.Leave += DgvLeave;
            dgvCellFile.CellValueChanged += dgvCategoryFile_CellValueChanged;

            dgvAirFile.CellFormatting += dgvEdit_CellFormatting;
            dgvAirFile.CellParsing += dgvEdit_CellParsing;
            dgvAirFile.EditingControlShowing += dgvFile_EditingControlShowing;
            dgvAirFile.DragDrop += dgvCategoryFile_DragDrop;
            dgvAirFile.DragEnter += clsGuiUtil.dgv_DragEnter;
            dgvAirFile.Leave += DgvLeave;
            dgvAirFile.CellValueChanged += dgvCategoryFile_CellValueChanged;

        // データGridView集計結果
            dgvCategory.CellContentClick += dgvCategory_CellContentClick;
            dgvCategory.CurrentCellChanged += dgvCategory_CurrentCellChanged;
            dgvCategory.Leave += DgvLeave;
            dgvCategory.CellValueChanged += dgvCategory_CellValueChanged;

        // テキストボックス
            txtOutput.Enter += ControlEnter;
            txtOutput.Leave += ControlLeave;
            txtOutput.DragEnter += clsGuiUtil.control_DragEnter;
            txtOutput.DragDrop += txtDir_DragDrop;
        }

        /// <summary>
        ///     選択時間によるコントロールの設定
        /// </summary>
        public void SetFacility()
        {
            // データ数が多いときには画面更新をオフする
            // AddItemsが使えればいいのですが、使えないので・・・
            clsGuiUtil.BeginUpdate(cmbFacility);

            // When called off the UI thread, each change is marshalled through the main form with
            // Invoke. Invoke blocks until its delegate finishes, so each Add reads the current
            // loop index i before it is incremented.
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate { cmbFacility.Items.Clear(); });

                FORM_MAIN.Invoke((MethodInvoker)delegate { cmbFacility.Text = DEF_STR; });

                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                {
                    FORM_MAIN.Invoke(
                        (MethodInvoker)
                        delegate { cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name); });
                }
            }
            else
            {
                // On the UI thread the combo is cleared and refilled directly. Items keep the
                // order of the configured facility list, and the text falls back to the DEF_STR
                // placeholder.
                cmbFacility.Items.Clear();
                cmbFacility.Text = DEF_STR;

                // ReSharper disable once ForCanBeConvertedToForeach
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                {
                    cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name);
                }
            }

            // データ数が多いときには画面更新をオフする
            // AddItemsが使えればいいのですが、使えないので・・・
            clsGuiUtil.EndUpdate(cmbFacility);
        }

        /// <summary>
        ///     コンフィグファイルより読み出した値を画面に展開
        /// </summary>
        /// <param name="cCatAll">カテゴリ情報クラス</param>
        /// <param name="arrCounterFiles">カウンターファイル名配列</param>
        public void Load(clsCategoryDataAll cCatAll, string[] arrCounterFiles)
        {
            // CategoryData takes the caller's object as it is. The counter names are copied into a
            // new List, so later changes to the array do not reach this control.
            CategoryData = cCatAll;
            CounterFiles = new List<string>(arrCounterFiles);

            // コンフィグに保存しました
            SetConditionToConfig();
            // コンフィグの設定を設定
            SetControlToCondition();

            // Exactly one of the Eiger grid and the image file list is shown and enabled, chosen
            // by FORM_MAIN.IsHdfData.
            dgvImageEiger.Visible = FORM_MAIN.IsHdfData;
            dgvImageEiger.Enabled = FORM_MAIN.IsHdfData;

            lstImageFile.Visible = !FORM_MAIN.IsHdfData;
            lstImageFile.Enabled = !FORM_MAIN.IsHdfData;
        }


        /// <summary>
        ///     コンフィグの設定を設定
        /// </summary>
        private void SetControlToCondition()
        {
            // Selects the combo item whose text equals the stored facility name, or clears the
            // selection with -1 when none matches. If the stored facility is null, the combo is
            // left as it was. Example: if the stored name equals item 2, SelectedIndex becomes 2
            // and SelectedIndexChanged fires when that differs from the current index.
            int index = -1;
            if (m_cSubtraction.Facility != null)
            {
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (m_cSubtraction.Facility.Name.Equals(cmbFacility.Items[i].ToString()))
                    {
                        index = i;
                        break;
                    }
                }
                cmbFacility.SelectedIndex = index;
            }

            // The I0 and I1 counter columns are matched by name in the same way. Each is left
            // untouched when its stored value is null.
            index = -1;
            if (m_cSubtraction.ColCounter0 != null)
            {
                for (int i = 0; i < cmbColI0.Items.Count; i++)
                {
                    if (m_cSubtraction.ColCounter0.Name.Equals(cmbColI0.Items[i].ToString()))
                    {
                        index = i;
                        break;
                    }
                }
                cmbColI0.SelectedIndex = index;
            }

            index = -1;
            if (m_cSubtraction.ColCounter1 != null)
            {
                for (int i = 0; i < cmbColI1.Items.Count; i++)
                {
                    if (m_cSubtraction.ColCounter1.Name.Equals(cmbColI1.Items[i].ToString()))
                    {
                        index = i;
                        break;
                    }
                }
                cmbColI1.SelectedIndex = index;
            }

            // The counter-file-related controls are refreshed after the three combo selections
            // have been set.
            SetControlToCounterFileData();

            // The radio buttons mirror PsvFlg. Setting Checked raises rdbPsvFactor_CheckedChange,
            // which InitEvent has attached by now.
            rdbUsePsv.Checked = m_cSubtraction.PsvFlg;
            rdbUseFactor.Checked = !m_cSubtraction.PsvFlg;

            // Double-to-decimal casts throw OverflowException for NaN or values out of decimal
            // range. NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum and
            // Maximum, so a stored negative conversion factor would fail against its minimum of 0.
            ntbConversionFactor.Value = (decimal)m_cSubtraction.ConversionFactor;
            ntbPsv.Value = (decimal)m_cSubtraction.Psv;
            ntbFactor.Value = (decimal)m_cSubtraction.Phi;
            lblConversionFactorFlg_setText(lblConversionFactorFlg, m_cSubtraction.ConversionFactorType);

            txtOutput.Text = m_cSubtraction.Output;

            // The message, result and category info are shared by the three file checks below, and
            // each block resets them before running its own check.
            string chkResultMsg = "";
            bool bCheckResult = true;
            clsCategoryDataInfo cCatInfo = null;

            // The Air row is loaded only when a file name is stored. The file is shown in the Air
            // grid and then checked, and the check may return a rebuilt category info in cCatInfo.
            if (m_cSubtraction.Air != null && m_cSubtraction.Air.File.Length > 0)
            {
                dgvCategoryFile_Set(dgvAirFile, emFileCategory.Air, m_cSubtraction);
                chkResultMsg = "";
                cCatInfo = null;
                bCheckResult = CheckCategoryDataEnableRow(
                    m_cSubtraction.Air.File, emFileCategory.Air, ref cCatInfo, ref chkResultMsg);

                // m_arrDgvRowEnable uses index 1 for Air, 2 for Cell and 3 for Background. An
                // entry whose file is not stored keeps its previous value, which starts as true.
                m_arrDgvRowEnable[1] = bCheckResult;

                // When the checked info differs from the one held for that category, it is sent to
                // the other tabs with this tab as the source and stored in CategoryData at index
                // 0.
                if (cCatInfo != null
                    && GetCategoryDataInfo(cCatInfo.Category).Equals(cCatInfo) == false)
                {
                    FORM_MAIN.SendCategoryDataToOtherControl(cCatInfo, emTabMainIndex.Subtract_2);
                    CategoryData.SetCategoryDataInfo(emFileCategory.Air, cCatInfo, 0);
                }
            }

            // The Cell row repeats the Air steps, writing its result to enable flag 2.
            if (m_cSubtraction.Cell != null && m_cSubtraction.Cell.File.Length > 0)
            {
                dgvCategoryFile_Set(dgvCellFile, emFileCategory.Cell, m_cSubtraction);

                chkResultMsg = "";
                cCatInfo = null;
                bCheckResult = CheckCategoryDataEnableRow(
                    m_cSubtraction.Cell.File, emFileCategory.Cell, ref cCatInfo, ref chkResultMsg);

                m_arrDgvRowEnable[2] = bCheckResult;

                if (cCatInfo != null
                    && GetCategoryDataInfo(cCatInfo.Category).Equals(cCatInfo) == false)
                {
                    FORM_MAIN.SendCategoryDataToOtherControl(cCatInfo, emTabMainIndex.Subtract_2);
                    CategoryData.SetCategoryDataInfo(emFileCategory.Cell, cCatInfo, 0);
                }
            }

            // The Background row repeats the same steps, writing its result to enable flag 3.
            if (m_cSubtraction.Background != null && m_cSubtraction.Background.File.Length > 0)
            {
                dgvCategoryFile_Set(dgvBackgroundFile, emFileCategory.Background, m_cSubtraction);

                chkResultMsg = "";
                cCatInfo = null;
                bCheckResult = CheckCategoryDataEnableRow(
                    m_cSubtraction.Background.File, emFileCategory.Background, ref cCatInfo, ref chkResultMsg);

                m_arrDgvRowEnable[3] = bCheckResult;

                if (cCatInfo != null
                    && GetCategoryDataInfo(cCatInfo.Category).Equals(cCatInfo) == false)
                {
                    FORM_MAIN.SendCategoryDataToOtherControl(cCatInfo, emTabMainIndex.Subtract_2);
                    CategoryData.SetCategoryDataInfo(emFileCategory.Background, cCatInfo, 0);
                }
            }

            // All category grid rows are rebuilt first, then the enable flags updated above are
            // applied; the other order would leave the rebuilt rows with default states.
            dgvCategory_SetAll(true);
            dgvCategory_SetEnable();
        }
    }
}
