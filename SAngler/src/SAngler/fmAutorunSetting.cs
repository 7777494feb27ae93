/*
 * Modal dialog that edits the autorun settings: average or background subtraction (Subtract_1 or
 * Subtract_3), an optional picking point, the output folder, the Air, Cell and Background dat
 * files, the conversion factor, the refine prefix, the facility and its I0/I1 counter columns, the
 * counter files and the image list of each category. The constructor copies the caller's values
 * into private fields; Init then prepares the controls before InitEvent wires the handlers, and
 * calls Load, whose control assignments raise those handlers to bring panels and grid rows into
 * the loaded state. Edits flow through the handlers into the shared m_cCategoryData and
 * m_arrCounterFile, while m_bDgvEnable and m_arrDgvRowEnable together decide which of the four
 * category rows accept input. Set runs CheckEntry and, only if it passes, SetDataEntry writes the
 * controls back into the fields and closes with OK; the caller then reads the results through the
 * read-only properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmAutorunSetting : Form
    {
        /// <summary>
        /// Owner form, cast from the constructor's Form argument, so passing any other form type
        /// throws InvalidCastException there. It supplies IsHdfData, the background colour, the
        /// no-counter cell colour and the Python object that is handed to the Eiger list dialog.
        /// </summary>
        private fmMain FORM_MAIN;
        /// <summary>
        /// Setup object whose CLS_CONF_PRC resolves facilities and counter columns by id or by
        /// name, and which fills the facility combo and the two column combos.
        /// </summary>
        private clsSetup CLS_SETUP;
        /// <summary>
        /// Log object passed on to the file list and Eiger list dialogs opened from this form.
        /// </summary>
        private clsLog CLS_LOG;

        /// <summary>
        /// Placeholder text shown in labels and in the sample counter combo when there is no value,
        /// for example no detector model, no image extension or no unit.
        /// </summary>
        private const string DEF_STR = "---";
        /// <summary>
        /// Number of category slots. The grid has CATEGORY_COUNT - 1 = 4 rows (Dark, Air, Cell,
        /// Background), so the row loops use the smaller count, while the bounds checks in
        /// EntryImageFile and btnCategoryDelete_Click accept any index below 5.
        /// </summary>
        private const int CATEGORY_COUNT = 5;

        #region enum

        /// <summary>カテゴリー列</summary>
        private enum emCategoryColumn
        {
            /// <summary>カテゴリー</summary>
            Category = 0,

            /// <summary>ボタン</summary>
            Button,

            /// <summary>ファイル個数</summary>
            FileNum,

            /// <summary>カウンターファイル</summary>
            CounterFile
        }

        /// <summary>カテゴリー行</summary>
        private enum emCategoryRow
        {
            /// <summary>暗電流データ</summary>
            Dark = 0,

            /// <summary>空気散乱データ</summary>
            Air,

            /// <summary>Cellデータ</summary>
            Cell,

            /// <summary>Backgroundデータ</summary>
            Background,
        }

        /// <summary>Eiger列</summary>
        private enum emEigerColumn
        {
            /// <summary>ファイル</summary>
            File = 0,

            /// <summary>データリスト</summary>
            Datalist,

            /// <summary>個数</summary>
            Num
        }
        #endregion

        /// <summary>
        /// Returns m_emMode, which after construction changes only in SetDataEntry; after Cancel
        /// the caller reads back the mode it passed in.
        /// </summary>
        public emAutorunMode AutorunMode { get { return m_emMode; } }
        /// <summary>
        /// After Set this is 0 unless the point pick box was checked, in which case it is the
        /// ntbPoint value converted from decimal to double.
        /// </summary>
        public double Point { get { return m_dPoint; } }
        /// <summary>
        /// After Set in subtraction mode this is the trimmed text passed through
        /// clsCommonUtil.chkPathEnd; in average mode it keeps the constructor value.
        /// </summary>
        public string OutputPath { get { return m_sOutputPath; } }
        /// <summary>
        /// Replaced by the trimmed Air text only when Set runs in Subtract_3 mode; an empty box
        /// then gives an empty string. Otherwise the constructor value stays.
        /// </summary>
        public string AirFile { get { return m_sAirFile; } }
        public double AirMulti { get { return m_dAirMulti; } }
        public string CellFile { get { return m_sCellFile; } }
        public double CellMulti { get { return m_dCellMulti; } }
        /// <summary>
        /// Updated on Set in both subtraction modes, unlike AirFile and CellFile, which change only
        /// for Subtract_3.
        /// </summary>
        public string BackgroundFile { get { return m_sBackgroundFile; } }
        public double BackgroundMulti { get { return m_dBackgroundMulti; } }
        /// <summary>
        /// Taken from ntbConversionFactor on Set in subtraction mode; CheckEntry rejects 0 there,
        /// so a subtraction result is above 0.
        /// </summary>
        public double ConversionFactor { get { return m_dConversionFactor; } }
        /// <summary>
        /// Returns the type given to the constructor; SetDataEntry does not change it, even though
        /// editing the factor clears the type label on screen.
        /// </summary>
        public clsImgAggrPrj.emAbsBaseType ConversionFactorType { get { return m_emConversionFactorType; } }
        /// <summary>
        /// Prefix mode once Load found a stored prefix or Set ran with the refine box checked;
        /// otherwise the field's default enum value.
        /// </summary>
        public emMonitorRefine RefineMode { get { return m_emRefineMode; } }
        public string RefinePrefix { get { return m_sRefinePrefix; } }
        /// <summary>
        /// On Set in Subtract_3 mode this becomes the text of the selected sample counter item.
        /// </summary>
        public string SampleCounterNo { get { return m_sSampleCounterNo; } }
        /// <summary>
        /// Builds a new array on each read, so a caller cannot change the dialog's list through it;
        /// the list itself is replaced whenever the counter file dialog closes with OK.
        /// </summary>
        public string[] CounterFiles { get { return m_arrCounterFile.ToArray(); } }
        /// <summary>
        /// Each read clones m_cCategoryData, so every read gives a separate object and the caller's
        /// changes to it stay out of the dialog's working set.
        /// </summary>
        public clsCategoryDataAll CategoryData { get { return m_cCategoryData.Clone(); } }
        /// <summary>
        /// The facility and column ids change on Set in Subtract_3 mode only when the selected
        /// facility name resolves; otherwise they keep the constructor values.
        /// </summary>
        public string FacilityId { get { return m_sFacilityId; } }
        public string Col0Id { get { return m_sCol0Id; } }
        public string Col1Id { get { return m_sCol1Id; } }

        /// <summary>
        /// Overwritten by the constructor argument. It decides whether the detector model and file
        /// type labels are shown and is passed to each child dialog.
        /// </summary>
        private bool m_bDebug = true;

        /// <summary>
        /// True when the detector has an image extension; it enables the Subtract_3 radio and hides
        /// the two notice labels next to the subtract radios.
        /// </summary>
        private bool m_bDetectorInfo;

        /// <summary>
        /// Last value seen by ntbConversionFactor_ValueChanged, used to tell a real change from the
        /// same value raised again.
        /// </summary>
        private double m_dBeforeEnter;
        /// <summary>
        /// Trimmed text of the drop target during a drop, compared with the dropped path so that
        /// dropping the path already shown does nothing.
        /// </summary>
        private string m_sBeforeEnter = "";

        /// <summary>
        /// Combines pick or no pick with Average, Subtract1 or Subtract3. Load splits it into the
        /// pick check box and the two radio groups, and SetDataEntry rebuilds it from them.
        /// </summary>
        private emAutorunMode m_emMode;
        private emMonitorRefine m_emRefineMode;
        private string m_sOutputPath = "";
        private double m_dPoint;
        private string m_sAirFile = "";
        private double m_dAirMulti = 1;
        private string m_sCellFile = "";
        private double m_dCellMulti = 1;
        private string m_sBackgroundFile = "";
        private double m_dBackgroundMulti = 1;
        private double m_dConversionFactor = 1;
        private clsImgAggrPrj.emAbsBaseType m_emConversionFactorType;
        private string m_sSampleCounterNo = "";

        private string m_sFacilityId = "";
        private string m_sCol0Id = "";
        private string m_sCol1Id = "";

        /// <summary>
        /// Working category set shown in the grid and the image views; it is not null after the
        /// constructor, and the handlers edit it in place.
        /// </summary>
        private clsCategoryDataAll m_cCategoryData;
        /// <summary>
        /// Own copy of the detector; its sImgExtension is the only file type offered by both image
        /// dialogs and is required by CheckAddCategoryFile before any image can be added.
        /// </summary>
        private stSetDetector m_stDetector;
        /// <summary>
        /// Counter files in order. Counter numbers are 1-based, so number "02" maps to index 1
        /// through GetCounterFile, and an empty list makes every number invalid.
        /// </summary>
        private List<string> m_arrCounterFile = new List<string>();
        /// <summary>
        /// Grid-wide enable flag. rdb_CheckedChanged makes it true only for subtraction with
        /// Subtract_3, and dgvCategory_SetEnable applies it to the whole grid and to each row.
        /// </summary>
        private bool m_bDgvEnable;
        /// <summary>
        /// One lock flag per grid row, in the order Dark, Air, Cell, Background; false keeps that
        /// row read-only even while the grid is enabled. txtFile_TextChanged and
        /// btnCounterFile_Click set the flags.
        /// </summary>
        private bool[] m_arrDgvRowEnable = { true, true, true, true };

        /// <summary>
        /// Stored prefix; an empty string means refine by prefix is off, both when Load sets the
        /// check box and after SetDataEntry.
        /// </summary>
        private string m_sRefinePrefix = "";

        /// <summary>
        /// Chooses how images are handled: true uses the Eiger grid and tab-joined file, data list
        /// and index entries, false uses the plain file list box.
        /// </summary>
        private bool _IsHdfData;
        /// <summary>
        /// Filter handed unchanged to fmEigerList.
        /// </summary>
        private string _EigerFilter = "";
        /// <summary>
        /// Start folder of the HDF dialog when a category has no files yet, and the base folder
        /// that ConvStringToEigerEntryFile combines with each selected file name.
        /// </summary>
        private string _InputPath = "";

        #region 初期化


        /// <summary>コンストラクタ</summary>
        /// <param name="frm"></param>
        /// <param name="cSet"></param>
        /// <param name="cLog"></param>
        /// <param name="stDetecInfo"></param>
        /// <param name="emMode"></param>
        /// <param name="cCatData"></param>
        /// <param name="dPoint"></param>
        /// <param name="sOutput"></param>
        /// <param name="sAirFile"></param>
        /// <param name="sCellFile"></param>
        /// <param name="sBackgroundFile"></param>
        /// <param name="dConvFactor"></param>
        /// <param name="emCfType"></param>
        /// <param name="sPrefix"></param>
        /// <param name="sSampleCounterNo"></param>
        /// <param name="arrCounterFile"></param>
        /// <param name="sFacilityId"></param>
        /// <param name="sCol0Id"></param>
        /// <param name="sCol1Id"></param>
        /// <param name="bIsHdfData"></param>
        /// <param name="sInputPath"></param>
        /// <param name="sEigerFilter"></param>
        /// <param name="bDebug"></param>
        public fmAutorunSetting(Form frm, clsSetup cSet, clsLog cLog, stSetDetector stDetecInfo, emAutorunMode emMode, clsCategoryDataAll cCatData
            , double dPoint, string sOutput, string sAirFile, string sCellFile, string sBackgroundFile, double dConvFactor, clsImgAggrPrj.emAbsBaseType emCfType
            , string sPrefix, string sSampleCounterNo, string[] arrCounterFile
            , string sFacilityId, string sCol0Id, string sCol1Id, bool bIsHdfData, string sInputPath, string sEigerFilter
            , bool bDebug)
        {
            // Must run before any control is touched; every member used below is created by the
            // designer code.
            InitializeComponent();
            FORM_MAIN = (fmMain)frm;
            this.CLS_SETUP = cSet;
            this.CLS_LOG = cLog;
            // Copies the detector fields into a new struct so the dialog never holds the caller's
            // instance.
            this.m_stDetector = new stSetDetector(stDetecInfo.sId, stDetecInfo.sModel, stDetecInfo.lWidth, stDetecInfo.lHeight, stDetecInfo.dPxWidth, stDetecInfo.dPxHeight, stDetecInfo.sImgExtension);
            this.m_bDebug = bDebug;
            this.m_emMode = emMode;
            this.m_sRefinePrefix = sPrefix;

            // An empty image extension means no detector is configured; m_bDetectorInfo then stays
            // false and Subtract_3 is disabled in SetControl.
            if (this.m_stDetector.sImgExtension.Length > 0)
            {
                this.m_bDetectorInfo = true;
            }
            // Starts from an empty set so m_cCategoryData is never null, even when cCatData is
            // null.
            this.m_cCategoryData = new clsCategoryDataAll();
            this.m_dPoint = dPoint;
            this.m_sOutputPath = sOutput;
            this.m_sBackgroundFile = sBackgroundFile;
            this.m_dConversionFactor = dConvFactor;
            this.m_emConversionFactorType = emCfType;
            if (cCatData != null)
            {
                // Works on a clone; edits made in the dialog reach the caller only through the
                // CategoryData property after Set.
                m_cCategoryData = cCatData.Clone();
            }

            this.m_sAirFile = sAirFile;
            this.m_sCellFile = sCellFile;

            this.m_sFacilityId = sFacilityId;
            this.m_sCol0Id = sCol0Id;
            this.m_sCol1Id = sCol1Id;
            if (arrCounterFile != null)
            {
                // Copies the array into a new list, so changes in the dialog do not alter the
                // caller's array.
                this.m_arrCounterFile = new List<string>(arrCounterFile);
            }
            // May be null; Load tests for null before matching it against the sample counter
            // items.
            this.m_sSampleCounterNo = sSampleCounterNo;

            // These three fields decide the grid header, which image view is visible and the HDF
            // dialog's folder, so they must be set before Init runs.
            this._IsHdfData = bIsHdfData;
            this._EigerFilter = sEigerFilter;
            this._InputPath = sInputPath;

            // Init must come last because Load reads every field assigned above.
            this.Init(emCfType);
        }

        /// <summary>初期化</summary>
        private void Init(clsImgAggrPrj.emAbsBaseType emCfType)
        {
            this.Text = "Autorun setting";

            // SetControl clears the radios and checkboxes before InitEvent attaches handlers, so
            // those resets raise no handler; Load then runs with the handlers attached.
            this.SetControl();
            this.SetCtrlTabIndex();
            this.InitEvent();

            // Load raises CheckedChanged and TextChanged handlers, which is what brings the panels
            // and grid rows into the loaded state.
            this.Load();
        }

        /// <summary>コントロールの初期化</summary>
        private void SetControl()
        {
            // Maximum is raised before Value is set; otherwise values loaded later could exceed
            // the default limit of 100 and throw.
            this.ntbPoint.Maximum = decimal.MaxValue;
            // Load casts m_dPoint to decimal for this control, so a negative stored point throws
            // ArgumentOutOfRangeException.
            this.ntbPoint.Minimum = 0; // カットオフなので、最小値は0固定
            // Seven decimals are displayed while each arrow press changes the value by 0.001.
            this.ntbPoint.DecimalPlaces = 7;
            this.ntbPoint.Increment = 0.001M;
            // Load overwrites this value; the reset only matters when there is no stored point.
            this.ntbPoint.Value = 0;

            // Configured like ntbPoint: zero up to decimal.MaxValue, seven decimals and steps of
            // 0.001.
            this.ntbConversionFactor.Maximum = decimal.MaxValue;
            this.ntbConversionFactor.Minimum = 0;
            this.ntbConversionFactor.DecimalPlaces = 7;
            this.ntbConversionFactor.Increment = 0.001M;
            // Defaults to 1.0 so a factor of 0, which CheckEntry rejects, never appears before the
            // user edits it.
            this.ntbConversionFactor.Value = 1.0M;
            // The type label starts blank; Load fills it from m_emConversionFactorType after it
            // has set the factor.
            this.lblConversionFactorFlg.Text = "";

            // Tooltips wait 1000 ms before showing and before reshowing, stay for 10000 ms, and
            // appear even while the form is not active.
            this.ttpBtn.InitialDelay = 1000;
            this.ttpBtn.ReshowDelay = 1000;
            this.ttpBtn.AutoPopDelay = 10000;
            this.ttpBtn.ShowAlways = true;
            this.ttpBtn.SetToolTip(this.btnBackgroundBrowse, "Browse");
            this.ttpBtn.SetToolTip(this.btnCellBrowse, "Browse");
            this.ttpBtn.SetToolTip(this.btnOutputPathBrowse, "Browse");

            // PointPickViewerチェックの初期値はオフ
            this.pnlUsePointPickViewer.Enabled = false;

            // SubtractもオフにしてRadioの初期状態を「変更なし」とする
            this.grpSubtract.Enabled = false;
            // Both radios start unchecked so that Load decides the mode; CheckEntry reports an
            // error if neither is checked.
            this.rdbAverage.Checked = false;
            this.rdbSubtraction.Checked = false;

            // RefineSuffixはオフにしてRadioの初期状態を「変更なし」とする
            this.ckbUsePointPickViewer.Checked = false;
            this.ckbRefinePrefix.Checked = false;
            // Disabled explicitly because the reset above raised no handler; when Load checks
            // ckbRefinePrefix, ckb_CheckedChanged enables the box again.
            this.txtPrefix.Enabled = false;

            // Subtractモードのチェック
            this.rdbSubtract1.Checked = false;
            // Both subtract radios are cleared here so that Load's assignment of one of them is a
            // real change and raises rdbSubtract_CheckedChanged.
            this.rdbSubtract3.Checked = false;

            // The rows must exist before the column headers and the per-row enable state below are
            // set.
            this.dgvCategory_Init();
            // Eiger形式の場合はボタン列のヘッダーを「Item」とする
            string sHeaderText = "File";
            if (this._IsHdfData)
            {
                sHeaderText = "Item";
            }
            // HDF data lists data-list items per row rather than plain files, so the button column
            // header changes with it.
            dgvCategory.Columns[(int)emCategoryColumn.Button].HeaderText = sHeaderText;

            // 「File」（外部参照で、厳密に語るとファイル名だけでなく、リストビューも含む）だが変更不可
            this.dgvCategory.Columns[(int)emCategoryColumn.Button].Resizable = DataGridViewTriState.False;
            // The button column is read-only, so its cells act only as buttons; clicks reach
            // dgvCategory_CellContentClick.
            this.dgvCategory.Columns[(int)emCategoryColumn.Button].ReadOnly = true;
            // 「Type」が変更不可
            this.dgvCategory.Columns[(int)emCategoryColumn.Category].Resizable = DataGridViewTriState.False;
            this.dgvCategory.Columns[(int)emCategoryColumn.Category].ReadOnly = true;
            // 「Num」が変更不可
            this.dgvCategory.Columns[(int)emCategoryColumn.FileNum].Resizable = DataGridViewTriState.False;
            this.dgvCategory.Columns[(int)emCategoryColumn.FileNum].ReadOnly = true;
            // 「Counter file」は変更可
            this.dgvCategory.Columns[(int)emCategoryColumn.CounterFile].Resizable = DataGridViewTriState.False;
            // Only the counter column stays editable; dgvCategory_SetEnable can still make a whole
            // row read-only, which also blocks this column in that row.
            this.dgvCategory.Columns[(int)emCategoryColumn.CounterFile].ReadOnly = false;

            clsGuiUtil.dgv_ClearSelection(dgvCategory);

            // Detectorの情報を設定する
            this.lblDetectorInfo_SetInfo(m_stDetector);
            // CategoryDgvの切り替え
            this.m_bDgvEnable = false;
            // The grid starts disabled; rdb_CheckedChanged and rdbSubtract_CheckedChanged enable
            // it again only for Subtract_3.
            this.dgvCategory_SetEnable();

            // Eiger一覧DGVの位置・高さをImage一覧ListViewにあわせる
            this.dgvImageEiger.Top = this.lstImageFile.Top;
            // The Eiger grid sits exactly over the list box; only one of them is visible,
            // depending on _IsHdfData.
            this.dgvImageEiger.Height = this.lstImageFile.Height;

            // Image一覧ListViewの切り替え
            dgvImageEiger.Visible = this._IsHdfData;
            dgvImageEiger.Enabled = this._IsHdfData;
            lstImageFile.Visible = !this._IsHdfData;
            lstImageFile.Enabled = !this._IsHdfData;

            // Only lstImageFile_SetEnable is applied to a control that may be hidden;
            // dgvImageEiger_SetEnable returns early when its grid is not visible.
            this.lstImageFile_SetEnable(false);

            dgvImageEiger_SetEnable(false);

            // Subtractによる切り替え
            this.rdbSubtract_CheckedChanged(null, null);


            // 選択されたインデックス数を設定。
            clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, 0, true);
            // CounterFileの数を設定
            clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblCounterFileNum, 0, true);

            // The facility list must be filled before Load, which selects the stored facility by
            // name.
            this.CLS_SETUP.SetFacilityCmbBox(this.cmbFacility);

            // Subtractモードの効力変更
            // Detectorデータを読み込めていれば[Mode_3を有効化
            //                            読み込めていなければ[Mode_3]を無効化
            this.rdbSubtract3.Enabled = this.m_bDetectorInfo;
            // The two notices are shown exactly when Subtract_3 is unavailable because no detector
            // extension was given.
            this.lblNoticeSubtract1.Visible = !this.m_bDetectorInfo;
            this.lblNoticeSubtract2.Visible = !this.m_bDetectorInfo;

            // 隠しているデバック用表示
            this.lblCounterFileNum.Visible = true;
            // Debug-only labels; lblCounterFileNum above stays visible regardless of the debug
            // flag.
            this.lblDetectorModel.Visible = this.m_bDebug;
            this.lblFileType.Visible = this.m_bDebug;

            // emProcessUnit.None maps to DEF_STR, so each unit label shows the placeholder until
            // txtFile_TextChanged reads a unit from a dat file.
            this.lblUnit_SetText(lblAirUnit, emProcessUnit.None);
            this.lblUnit_SetText(lblCellUnit, emProcessUnit.None);
            this.lblUnit_SetText(lblBackUnit, emProcessUnit.None);
        }

        /// <summary>イベント追加</summary>
        private void InitEvent()
        {
            // ntpValue
            this.ntbPoint.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            // Enter and Leave go to shared clsGuiUtil handlers. Only the conversion factor also
            // gets ValueChanged, so changing ntbPoint raises nothing in this form.
            this.ntbPoint.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.ntb_Leave);

            this.ntbConversionFactor.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.ntbConversionFactor.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.ntb_Leave);
            this.ntbConversionFactor.ValueChanged += new EventHandler(ntbConversionFactor_ValueChanged);

            // txtFile
            this.txtAirFile.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.txtAirFile.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Leave);
            this.txtAirFile.DragEnter += new DragEventHandler(clsImgAggrPrj.clsGuiUtil.control_DragEnter);
            // A dropped file is checked by txtFile_DragDrop before it reaches the box; any text
            // change, typed or dropped, runs txtFile_TextChanged, which reloads the category from
            // the dat file.
            this.txtAirFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
            this.txtAirFile.TextChanged += new EventHandler(this.txtFile_TextChanged);

            this.txtCellFile.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.txtCellFile.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Leave);
            this.txtCellFile.DragEnter += new DragEventHandler(clsImgAggrPrj.clsGuiUtil.control_DragEnter);
            this.txtCellFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
            this.txtCellFile.TextChanged += new EventHandler(this.txtFile_TextChanged);

            this.txtBackgroundFile.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.txtBackgroundFile.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Leave);
            this.txtBackgroundFile.DragEnter += new DragEventHandler(clsImgAggrPrj.clsGuiUtil.control_DragEnter);
            this.txtBackgroundFile.DragDrop += new DragEventHandler(this.txtFile_DragDrop);
            this.txtBackgroundFile.TextChanged += new EventHandler(this.txtFile_TextChanged);

            // txtDir
            this.txtOutputPath.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.txtOutputPath.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Leave);
            this.txtOutputPath.DragEnter += new DragEventHandler(clsImgAggrPrj.clsGuiUtil.control_DragEnter);
            // The output path box takes folder drops and has no TextChanged handler; its text is
            // read only by CheckEntry and SetDataEntry.
            this.txtOutputPath.DragDrop += new DragEventHandler(this.txtDir_DragDrop);

            this.txtPrefix.Enter += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Enter);
            this.txtPrefix.Leave += new EventHandler(clsImgAggrPrj.clsGuiUtil.control_Leave);

            // Radio
            this.rdbAverage.CheckedChanged += new EventHandler(rdb_CheckedChanged);
            // Both main radios share one handler that recomputes the state from the radios
            // themselves, so the result does not depend on which radio raised the event or how
            // often it ran.
            this.rdbSubtraction.CheckedChanged += new EventHandler(rdb_CheckedChanged);

            // Radio
            this.rdbSubtract1.CheckedChanged += new EventHandler(rdbSubtract_CheckedChanged);
            // The subtract radios likewise share rdbSubtract_CheckedChanged, which reads only
            // rdbSubtract3.
            this.rdbSubtract3.CheckedChanged += new EventHandler(rdbSubtract_CheckedChanged);

            // CheckBox
            this.ckbUsePointPickViewer.CheckedChanged += new EventHandler(ckb_CheckedChanged);
            // One handler serves both check boxes and tells them apart by control name.
            this.ckbRefinePrefix.CheckedChanged += new EventHandler(ckb_CheckedChanged);

            // Choosing a facility refills both column combos and passes the facility to
            // m_cCategoryData.
            this.cmbFacility.SelectedIndexChanged += new EventHandler(cmbFacility_SelectedIndexChanged);

            // Button
            this.btnAirBrowse.Click += new EventHandler(btnBrowse_Click);
            this.btnCellBrowse.Click += new EventHandler(btnBrowse_Click);
            // The three dat browse buttons share btnBrowse_Click, which finds the target box from
            // the button name.
            this.btnBackgroundBrowse.Click += new EventHandler(btnBrowse_Click);
            this.btnOutputPathBrowse.Click += new EventHandler(btnOutputPathBrowse_Click);

            this.btnSet.Click += new EventHandler(btnSet_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);

            this.btnCounterFile.Click += new EventHandler(this.btnCounterFile_Click);
            // The Delete key in the grid reaches the same handler through
            // dgvCategory_PreviewKeyDown, so both paths ask for confirmation.
            this.btnCategoryDelete.Click += new EventHandler(btnCategoryDelete_Click);
            this.btnCategoryClear.Click += new EventHandler(btnCategoryClear_Click);

            this.dgvCategory.CellContentClick += new DataGridViewCellEventHandler(dgvCategory_CellContentClick);
            this.dgvCategory.CurrentCellChanged += new EventHandler(dgvCategory_CurrentCellChanged);
            this.dgvCategory.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvCategory_PreviewKeyDown);
            // Edits in the counter column clear the category's FileLoad flag through this handler.
            this.dgvCategory.CellValueChanged += new DataGridViewCellEventHandler(dgvCategory_CellValueChanged);
        }

        /// <summary>コントロールのTabIndexの設定</summary>
        private void SetCtrlTabIndex()
        {
            // Tab order is counted per container, so the counter restarts at 0 for each parent
            // control.
            int nTabCnt = 0;

            // base
            nTabCnt = 0;
            // grpBase comes first in the form's own order, before Set and Cancel.
            this.grpBase.TabIndex = nTabCnt++;
            this.btnSet.TabIndex = nTabCnt++;
            this.btnCancel.TabIndex = nTabCnt++;

            // Base
            nTabCnt = 0;
            this.ckbRefinePrefix.TabIndex = nTabCnt++;
            this.ckbUsePointPickViewer.TabIndex = nTabCnt++;
            this.pnlUsePointPickViewer.TabIndex = nTabCnt++;
            this.txtPrefix.TabIndex = nTabCnt++;
            this.rdbAverage.TabIndex = nTabCnt++;
            this.rdbSubtraction.TabIndex = nTabCnt++;
            this.grpSubtract.TabIndex = nTabCnt++;

            // PointPick
            nTabCnt = 0;
            this.ntbPoint.TabIndex = nTabCnt++;

            // Subtration
            nTabCnt = 0;
            this.rdbSubtract1.TabIndex = nTabCnt++;
            this.rdbSubtract3.TabIndex = nTabCnt++;
            this.pnlOutputPath.TabIndex = nTabCnt++;
            this.pnlBackAir.TabIndex = nTabCnt++;
            this.pnlBackCell.TabIndex = nTabCnt++;
            this.pnlBackground.TabIndex = nTabCnt++;
            this.grpCounter.TabIndex = nTabCnt++;
            this.pnlCategory.TabIndex = nTabCnt++;
            this.ntbConversionFactor.TabIndex = nTabCnt++;

            // AIR
            nTabCnt = 0;
            this.txtAirFile.TabIndex = nTabCnt++;
            this.btnAirBrowse.TabIndex = nTabCnt++;
            // CELL
            nTabCnt = 0;
            this.txtCellFile.TabIndex = nTabCnt++;
            this.btnCellBrowse.TabIndex = nTabCnt++;
            // Background
            nTabCnt = 0;
            this.txtBackgroundFile.TabIndex = nTabCnt++;
            this.btnBackgroundBrowse.TabIndex = nTabCnt++;
            // OutputPath
            nTabCnt = 0;
            this.txtOutputPath.TabIndex = nTabCnt++;
            this.btnOutputPathBrowse.TabIndex = nTabCnt++;

            // CounterFile
            nTabCnt = 0;
            this.cmbFacility.TabIndex = nTabCnt++;
            this.btnCounterFile.TabIndex = nTabCnt++;
            this.cmbColI0.TabIndex = nTabCnt++;
            this.cmbColI1.TabIndex = nTabCnt++;

            // Category
            nTabCnt = 0;
            this.dgvCategory.TabIndex = nTabCnt++;
            this.btnCategoryClear.TabIndex = nTabCnt++;
            // No reset follows this block, so cmbSampleCounter below continues the count and gets
            // tab index 3.
            this.btnCategoryDelete.TabIndex = nTabCnt++;

            // SampleCounter
            this.cmbSampleCounter.TabIndex = nTabCnt++;
        }

        /// <summary>CatgoryDgvのカウンターファイル設定可能判定</summary>
        /// <param name="iRow"></param>
        /// <returns></returns>
        private bool GetDgvCategoryEnable(int iRow)
        {
            // A row accepts image and counter input only while the whole grid is enabled
            // (Subtract_3) and the row itself has not been locked.
            bool bRet = false;

            // A non-short-circuit & is used; for bools the result is the same as &&.
            if (m_bDgvEnable &
                m_arrDgvRowEnable[iRow])
            {
                bRet = true;
            }

            // For example, with Subtract_3 selected and the Air row locked by its dat file, row 1
            // returns false while unlocked rows return true.
            return bRet;
        }
        #endregion 初期化

        #region 設定ロード・チェック・限定表示
        /// <summary>設定（外部からの既存設定ロード）</summary>
        private void Load()
        {
            // Flags taken from the mode and applied later: the subtract radios right after the
            // switches, the main radios at the very end of Load.
            bool bAverage = false;
            bool bSubtract1 = false;
            // The first switch reads only the pick part of the mode and the second only the
            // processing part; any mode not listed counts as no pick.
            switch (this.m_emMode)
            {
                case emAutorunMode.PickAverage:
                case emAutorunMode.PickSubtract1:
                case emAutorunMode.PickSubtract3:
                    // A change here raises ckb_CheckedChanged, which enables or disables the
                    // picking point panel to match.
                    ckbUsePointPickViewer.Checked = true;
                    break;
                default:
                    ckbUsePointPickViewer.Checked = false;
                    break;
            }

            switch (this.m_emMode)
            {
                // For example, PickSubtract3 sets neither flag, so Subtraction and Subtract_3 end
                // up checked; NoPickAverage sets bAverage, and Subtract_3 is still checked inside
                // the disabled subtract group.
                case emAutorunMode.NoPickAverage:
                case emAutorunMode.PickAverage:
                    bAverage = true;
                    break;
                case emAutorunMode.NoPickSubtract1:
                case emAutorunMode.PickSubtract1:
                    bSubtract1 = true;
                    break;
                default:
                    break;
            }
            // Subtract3 is checked whenever the mode is not Subtract1, including average modes, so
            // a radio is always selected inside the subtraction group.
            rdbSubtract1.Checked = bSubtract1;
            rdbSubtract3.Checked = !bSubtract1;

            // RefinePrefix
            if (this.m_sRefinePrefix.Length > 0)
            {
                ckbRefinePrefix.Checked = true;
                // The refine mode is set only when a prefix exists; with an empty prefix the field
                // keeps its default.
                this.m_emRefineMode = emMonitorRefine.Prefix;
            }
            else
            {
                ckbRefinePrefix.Checked = false;
            }

            // Throws if m_dPoint is negative or NaN, because the decimal conversion and the
            // Minimum of 0 reject it.
            this.ntbPoint.Value = (decimal)this.m_dPoint;
            // Copied as stored; the path is normalised only on Set.
            this.txtOutputPath.Text = this.m_sOutputPath;


            // -1 means no selection. If the stored facility id does not resolve, both column
            // combos are still set to -1 further down.
            int iFacilityIndex = -1;
            int iCol0Index = -1;
            int iCol1Index = -1;
            // 測定施設設定を行う
            if (this.m_sFacilityId.Length > 0)
            {
                clsFacility cFacility = new clsFacility();
                // The stored facility id is turned into a name here, because cmbFacility items are
                // matched by their display text.
                if (this.CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.m_sFacilityId, clsImgAggrPrj.emFacilitySearch.id, ref cFacility))
                {
                    // 大分類（BL名）のインデックスを取得
                    for (int ii = 0; ii < this.cmbFacility.Items.Count; ii++)
                    {
                        if (cFacility.Name.Equals(this.cmbFacility.Items[ii].ToString()))
                        {
                            iFacilityIndex = ii;
                            break;
                        }
                    }
                    // Setting SelectedIndex raises cmbFacility_SelectedIndexChanged, which fills
                    // cmbColI0/cmbColI1; the column lookups below depend on those items. An index
                    // of -1 leaves both lists empty.
                    this.cmbFacility.SelectedIndex = iFacilityIndex;

                    // I0放射線の設定
                    clsCounterFile cCounter = new clsCounterFile();
                    // Each column id is resolved to a counter whose Name is matched against the
                    // items of its own combo; the same cCounter object is reused for the I1
                    // lookup.
                    if (this.CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(this.m_sCol0Id, clsImgAggrPrj.emCounterFileSearch.id, ref cCounter))
                    {
                        for (int ii = 0; ii < this.cmbColI0.Items.Count; ii++)
                        {
                            if (cCounter.Name.Equals(this.cmbColI0.Items[ii].ToString()))
                            {
                                iCol0Index = ii;
                                break;
                            }
                        }
                    }

                    // I1放射線の設定
                    if (this.CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(this.m_sCol1Id, clsImgAggrPrj.emCounterFileSearch.id, ref cCounter))
                    {
                        for (int ii = 0; ii < this.cmbColI1.Items.Count; ii++)
                        {
                            if (cCounter.Name.Equals(this.cmbColI1.Items[ii].ToString()))
                            {
                                iCol1Index = ii;
                                break;
                            }
                        }
                    }
                }

                // Assigned after the facility selection, so they override the index 0 that the
                // facility handler set.
                this.cmbColI0.SelectedIndex = iCol0Index;
                this.cmbColI1.SelectedIndex = iCol1Index;
            }

            // カウンターファイルのインデックス
            if (this.m_arrCounterFile.Count > 0)
            {
                // The grid combo items and sample counter items must be built from
                // m_arrCounterFile before the stored numbers below are selected.
                this.dgvCategory_CounterFileSet();
                // Fills the sample counter combo from the same counter list, keeping its previous
                // index only while it is still in range.
                this.cmbSampleCounter_SetItem();
                // Shows how many counter files were passed in.
                clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblCounterFileNum, this.m_arrCounterFile.Count, false);
                // 用意されたカウンターファイル情報のポップアップ
                this.SetEntryCounterFile();
            }

            // ConversionFactor
            this.ntbConversionFactor.Value = (decimal)this.m_dConversionFactor;
            // Set after the value because that assignment raises ntbConversionFactor_ValueChanged,
            // which clears this label whenever the new value differs from m_dBeforeEnter (0 at
            // first); loading a factor of 1.5 would otherwise leave the label blank.
            clsImgAggrPrj.clsGuiUtil.lblConversionFactorFlg_setText(this.lblConversionFactorFlg, this.m_emConversionFactorType);

            // RefinePrefix
            this.txtPrefix.Text = this.m_sRefinePrefix;

            // サンプルカウンター情報
            // カテゴリ情報に関してはinitで読み込んだカテゴリ情報から設定
            int iSampleCounterIndex = -1;
            // An unknown or empty counter number leaves the sample counter unselected (index
            // -1), which CheckEntry reports when Subtract_3 is chosen.
            if (m_sSampleCounterNo != null)
            {
                // The stored number must equal an item's text exactly; the items come from
                // getCounterCmbItemArr over the current counter list.
                for (int ii = 0; ii < cmbSampleCounter.Items.Count; ii++)
                {
                    if (m_sSampleCounterNo.Equals(cmbSampleCounter.Items[ii].ToString()))
                    {
                        iSampleCounterIndex = ii;
                        break;
                    }
                }
            }
            cmbSampleCounter.SelectedIndex = iSampleCounterIndex;

            // ファイル名・単位情報を設定
            txtAirFile.Text = this.m_sAirFile;
            // Assigning Text already raises TextChanged once; the explicit call runs it again,
            // so the row and unit label are refreshed even when the text did not change.
            txtFile_TextChanged(txtAirFile, null);

            txtCellFile.Text = this.m_sCellFile;
            txtFile_TextChanged(txtCellFile, null);

            txtBackgroundFile.Text = this.m_sBackgroundFile;
            txtFile_TextChanged(txtBackgroundFile, null);

            // CategoryのDgv設定
            this.dgvCategory_SetAll();

            // Set last: rdb_CheckedChanged reads rdbSubtract3, which was already set above, to
            // decide whether the grid is enabled.
            this.rdbAverage.Checked = bAverage;
            this.rdbSubtraction.Checked = !bAverage;
        }

        /// <summary>カウンターファイル設定判定（check only）</summary>
        /// <param name="sNo"></param>
        /// <returns></returns>
        private bool CheckCounterFileNo(string sNo)
        {
            bool bRet = false;

            int nRow = 0;
            // Accepts a 1-based number within the list: with three counter files "02" parses to 2
            // and passes, while "0", "4" or an empty string fail.
            if (int.TryParse(sNo, out nRow) &&
                nRow > 0 && m_arrCounterFile.Count >= nRow)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>Counterファイル指定チェック（check only）</summary>
        /// <param name="bCell"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckCounterFile(bool bCell, ref string retErr)
        {
            // Each row gets a code: 0 when it passes or is skipped, 1 when the number is missing
            // or out of range, 2 when the counter file is not on disk, and otherwise the code from
            // CategoryData.CheckCounterFile; codes 1, 2 and 3 add the row to a message list.
            bool bRet = true;
            retErr = "";

            // mode3以外では一致すること

            emFileCategory emCategory;
            List<string> arrNone = new List<string>();
            List<string> arrNoSelect = new List<string>();
            List<string> arrFileNotFound = new List<string>();
            List<int> arrCheck = new List<int>();

            int iRet = 0;
            string sCat = "";
            string sErr = "";
            string sVal;
            string sNo;
            for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
            {
                iRet = 0;

                emCategory = GetFileCategoryToDgvRow(ii);
                // The Cell row is skipped unless bCell is true; a skipped row records code 0 and
                // adds no error.
                if (!emCategory.Equals(emFileCategory.Cell) || bCell)
                {
                    sCat = m_cCategoryData.GetCategoryStr(emCategory, false, true);
                    if (this.dgvCategory.Rows[ii].Cells[(int)emCategoryColumn.CounterFile].Value == null)
                    {
                        iRet = 1;
                    }
                    else
                    {
                        sVal = this.dgvCategory.Rows[ii].Cells[(int)emCategoryColumn.CounterFile].Value.ToString();
                        if (sVal.Length == 0)
                        {
                            iRet = 1;
                        }
                        else
                        {
                            sNo = "";
                            // A non-numeric entry leaves sNo empty, which CheckCounterFileNo
                            // rejects, so it counts as code 1 just like a blank cell.
                            if (int.TryParse(sVal, out int row))
                            {
                                sNo = sVal;
                            }

                            if (!CheckCounterFileNo(sNo))
                            {
                                iRet = 1;
                            }
                            else
                            {
                                string sCounterFile = GetCounterFile(sNo);
                                if (!clsImgAggrPrj.clsCommonUtil.chkFileExists(sCounterFile))
                                {
                                    iRet = 2;
                                }
                                else
                                {
                                    // When the category is missing the code stays 0, so such a row
                                    // passes.
                                    clsCategoryDataInfo cCategory = this.CategoryData.GetCategoryDataInfo(emCategory);
                                    if (cCategory != null)
                                    {
                                        // CategoryData is a property that returns a clone, so this
                                        // check runs on a copy.
                                        iRet = CategoryData.CheckCounterFile(cCategory, sVal, FORM_MAIN.IsHdfData);
                                    }
                                }
                            }
                        }
                    }
                }

                arrCheck.Add(iRet);

                // Counter入力無し
                if (iRet == 1)
                {
                    arrNone.Add(sCat);
                }
                // ファイル検索失敗
                else if (iRet == 2)
                {
                    arrFileNotFound.Add(sCat);
                }
                // Counter情報無し
                else if (iRet == 3)
                {
                    arrNoSelect.Add(sCat);
                }
            }

            // Each error kind yields one line that lists its categories, so two rows without a
            // counter give one line naming both, separated by a comma.
            sErr = "";
            if (arrNone.Count > 0)
            {
                sErr = "- Please entry the counter file.[";
                for (int ii = 0; ii < arrNone.Count; ii++)
                {
                    if (ii > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += arrNone[ii];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }

            sErr = "";
            if (arrFileNotFound.Count > 0)
            {
                sErr = "- The counter file does not exist.[";
                for (int ii = 0; ii < arrFileNotFound.Count; ii++)
                {
                    if (ii > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += arrFileNotFound[ii];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }
            sErr = "";
            if (arrNoSelect.Count > 0)
            {
                sErr = "- The counter file is invalid.[";
                for (int ii = 0; ii < arrNoSelect.Count; ii++)
                {
                    if (ii > 0)
                    {
                        sErr += ", ";
                    }
                    sErr += arrNoSelect[ii];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }

            // False when any row produced code 1, 2 or 3; retErr then holds up to three lines, one
            // per error kind.
            return bRet;
        }

        /// <summary>
        /// 外部ファイル指定の際のカテゴリー入力許可チェック（check only）
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="emCat"></param>
        /// <param name="retErr">datファイル種別のエラー</param>
        /// <returns></returns>
        private bool CheckCategoryDataEnableRow(string sFile, emFileCategory emCat, ref string retErr)
        {
            // True means the row stays editable. False comes only from an Average dat whose
            // category exists and whose counter file is already in m_arrCounterFile or which
            // carries channel data. A file that fails to load returns true, and so does a dat of
            // another type, which also sets retErr.
            bool bRet = true;
            retErr = "";

            clsDatFile cDatFile = new clsDatFile();
            clsCategoryDataInfo COldCategory = null;
            clsCategoryDataInfo CCategory = null;
            // dat  読み込みチェック
            if (cDatFile.LoadDatFile(sFile))
            {
                // type Average
                if (cDatFile.Type.Equals(emDatType.Average))
                {
                    // 指定データの取得
                    COldCategory = CategoryData.GetCategoryDataInfo(emCat);
                    if (COldCategory != null)
                    {
                        // 画像情報の設定
                        CCategory = new clsCategoryDataInfo();
                        CCategory.Id = COldCategory.Id;
                        CCategory.Category = COldCategory.Category;
                        CCategory.UnitName = COldCategory.UnitName;
                        CCategory.SetFile(cDatFile.ImageFiles);
                        CCategory.CounterFile = cDatFile.CounterFile;
                        CCategory.SetChAveInfo(cDatFile.Ch);

                        // The counter number is found by the counter file path written in the dat;
                        // a path without counter info leaves the number empty.
                        clsCounterFileInfo cCounterFileInfo = CategoryData.GetCounterFileInfo(cDatFile.CounterFile, emCounterFileSearch.Number);
                        if (cCounterFileInfo == null)
                        {
                            CCategory.CounterNo = "";
                        }
                        else
                        {
                            CCategory.CounterNo = cCounterFileInfo.No;
                        }

                        // カテゴリーに対する画像データ情報の設定
                        CategoryData.SetCategoryDataInfo(emCat, CCategory, 0);

                        // カウンターファイルが登録済みの場合 ->入力不可
                        if (this.m_arrCounterFile.IndexOf(cDatFile.CounterFile) >= 0)
                        {
                            // IndexOf compares whole strings exactly, so the same file written
                            // with a different path string counts as not registered. A registered
                            // counter locks the row whether or not the dat has channel data.
                            bRet = false;
                        }
                        // chありの場合 ->入力不可
                        else if (cDatFile.Ch != null)
                        {
                            bRet = false;
                        }
                    }
                }
                else
                {
                    // bRet stays true here, so the caller learns of the wrong type only from
                    // retErr.
                    retErr = "This file is [" + cDatFile.Type.ToString() + "] dat file.";
                }
            }

            return bRet;
        }

        /// <summary>カテゴリー指定の画像ファイル指定チェック（check only）</summary>
        /// <param name="bCell"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckCategoryImageFileEntry(bool bCell, ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            bool bNoEntry = false;

            emFileCategory emCategory;
            string sCat = "";
            string sCatNoEntry = "";
            clsCategoryDataInfo cCategory;
            // Walks rows 0 to 3; with bCell false the Cell row is skipped, so only Dark, Air and
            // Background must have images.
            for (int ii = 0; ii < CATEGORY_COUNT - 1; ii++)
            {
                emCategory = GetFileCategoryToDgvRow(ii);
                if (!emCategory.Equals(emFileCategory.Cell) || bCell)
                {
                    cCategory = this.m_cCategoryData.GetCategoryDataInfo(emCategory);
                    sCat = cCategory.GetCategoryStr(false, true);
                    // cCategory is dereferenced with no null check; this relies on
                    // dgvCategory_SetAll having created every row's category.
                    if (cCategory.FileCount == 0)
                    {
                        bNoEntry = true;
                        if (sCatNoEntry.Length > 0)
                        {
                            sCatNoEntry += ", ";
                        }
                        sCatNoEntry += sCat;
                    }
                }
            }
            if (bNoEntry)
            {
                // All categories without images are reported in one line, separated by commas.
                retErr += "- Please entry the image file.[" + sCatNoEntry + "]\r\n";
                bRet = false;
            }

            return bRet;
        }

        /// <summary>Datファイル指定チェック（check only）</summary>
        /// <param name="emCat"></param>
        /// <param name="sDatFile"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckDatFileEntry(emFileCategory emCat, string sDatFile, ref string retErr)
        {
            // Checks run in stages: entry, then extension, then loading, and only the first
            // failing stage adds messages. On success the dat's image files, counter file and
            // channel data are written into a category object.
            bool bRet = true;
            int nRet = 0;
            retErr = "";

            string sCat = this.m_cCategoryData.GetCategoryStr(emCat, false, true);

            nRet = clsCommonUtil.CheckFileDirEntry(sDatFile, true);
            // ファイル・パス入力エラー時
            if (nRet != 0)
            {
                // 入力無しエラー
                if (clsCommonUtil.GetFileDirError(nRet, emFileDirErrCode.Blank))
                {
                    // The blank and invalid tests are independent, so one result can add both
                    // messages.
                    bRet = false;
                    retErr += string.Format("- Please entry the [{0} file].\r\n", sCat);
                }
                // 入力不正エラー
                if (clsCommonUtil.GetFileDirError(nRet, emFileDirErrCode.Invalid))
                {
                    bRet = false;
                    retErr += string.Format("- Input the [{0} file] is invalid.\r\n", sCat);
                }
            }
            // 拡張子チェック
            else if (!clsImgAggrPrj.clsCommonUtil.checkFileExtension(sDatFile, ".dat"))
            {
                // Only the .dat extension is accepted, tested by clsCommonUtil.checkFileExtension.
                bRet = false;
                retErr += string.Format("- Input the [{0} file] extension is different.\r\n", sCat);
            }
            else
            {
                clsDatFile cDatFile = new clsDatFile();
                if (cDatFile.LoadDatFile(sDatFile))
                {
                    // CategoryData returns a clone, so the file list set below is applied to that
                    // copy.
                    clsCategoryDataInfo cCategory = this.CategoryData.GetCategoryDataInfo(emCat);
                    if (cCategory != null)
                    {
                        cCategory.SetFile(cDatFile.ImageFiles);
                        // FileLoad marks the category as filled from a dat file, and CounterNo is
                        // cleared so that a number must be chosen again.
                        cCategory.FileLoad = true;
                        cCategory.CounterFile = cDatFile.CounterFile;
                        cCategory.CounterNo = "";
                        cCategory.SetChAveInfo(cDatFile.Ch);
                        CategoryData.SetCategoryDataInfo(emCat, cCategory, 0);
                    }
                    else
                    {
                        retErr += string.Format("- Failed to load the [{0} file].\r\n ", sCat);
                        bRet = false;
                    }
                }
                else
                {
                    retErr += string.Format("- Failed to load the [{0} file].\r\n ", sCat);
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>CategoryData情報設定チェック（check only）</summary>
        /// <param name="emCat"></param>
        /// <param name="sCounterNo"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckCategoryInfo(emFileCategory emCat, string sCounterNo, ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            int nRet = 0;
            string sCat = this.m_cCategoryData.GetCategoryStr(emCat, false, true);

            // 平均化のフラグ
            clsCategoryDataInfo cCategory = this.m_cCategoryData.GetCategoryDataInfo(emCat);
            bool bIsAve = false;
            // A category holding channel-average data needs no counter number, so the counter
            // checks are skipped for it.
            if (cCategory.ChAve != null && cCategory.ChAve.ChCount > 0)
            {
                bIsAve = true;
            }

            // Counterファイル指定のファイル要素のチェック
            if (!bIsAve)
            {
                // An empty counter number is an error for every category but Cell.
                if (sCounterNo.Length == 0)
                {
                    // 入力が必須でない[Cell]が入力無しの場合はエラーとしない
                    if (!emCat.Equals(emFileCategory.Cell))
                    {
                        bRet = false;
                        retErr = retErr + string.Format("- Please select the Counter No.[{0}].\r\n", sCat);
                    }
                }
                // Counterファイル指定情報のチェック
                else
                {
                    // The number must lie between 1 and the counter file count; for example "05"
                    // with three counter files goes to the final else branch.
                    if (CheckCounterFileNo(sCounterNo))
                    {
                        string sCounterFile = GetCounterFile(sCounterNo);
                        // Counterファイルの入力チェック
                        nRet = clsCommonUtil.CheckFileDirEntry(sCounterFile, true);
                        // ファイル・パス入力エラー時
                        if (nRet != 0)
                        {
                            bRet = false;
                            // 入力無しエラー
                            if (clsCommonUtil.GetFileDirError(nRet, emFileDirErrCode.Blank))
                            {
                                retErr = retErr + string.Format("- Please entry the Counter file.[{0}].\r\n", sCat);
                            }
                            // 入力不正エラー
                            if (clsCommonUtil.GetFileDirError(nRet, emFileDirErrCode.Invalid))
                            {
                                retErr = retErr + string.Format("- The select Counter file is invalid.[{0}].\r\n", sCat);
                            }
                        }
                        // Imageファイル入力無し
                        else if (cCategory.FileCount == 0)
                        {
                            bRet = false;
                            retErr = retErr + string.Format("- Please entry the Image file.[{0}].\r\n", sCat);
                        }
                        else
                        {
                            // カウンターファイルが不正
                            bool bRetExists = true;
                            // Counter info is looked up by the resolved path; if none is found the
                            // row is reported as invalid.
                            clsCounterFileInfo cCounterFileInfo = m_cCategoryData.GetCounterFileInfo(sCounterFile, emCounterFileSearch.Number);
                            if (cCounterFileInfo == null)
                            {
                                bRetExists = false;
                            }
                            else
                            {
                                // Only the first image file is checked against the counter file;
                                // Files is known to be non-empty because FileCount was tested
                                // above.
                                string sImageFile = cCategory.Files[0];
                                bRetExists = cCounterFileInfo.IsCounterInfo(sImageFile, this._IsHdfData);
                            }
                            if (!bRetExists)
                            {
                                bRet = false;
                                retErr = retErr + string.Format("- The select Counter file is invalid.[{0}].\r\n", sCat);
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                        retErr = retErr + string.Format("The select Counter file is invalid.[{0}].\r\n", sCat);
                    }
                }
            }

            return bRet;
        }

        /// <summary>設定値チェック（check only）</summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckEntry(ref string retErr)
        {
            // Collects every problem into retErr instead of stopping at the first, so the message
            // box lists them all at once.
            retErr = "";
            string sVal = "";
            string sErr = "";
            bool bRet = true;

            // RefinePrefixの入力チェック
            if (ckbRefinePrefix.Checked)
            {
                // Trim makes a prefix of only spaces count as empty.
                sVal = txtPrefix.Text.Trim();
                if (sVal.Length == 0)
                {
                    bRet = false;
                    retErr += "- Please entry the Refine prefix.\r\n";
                }
            }

            // Neither main radio checked is reported here, and the remaining checks are then
            // skipped.
            if (!rdbAverage.Checked && !rdbSubtraction.Checked)
            {
                bRet = false;
                retErr += "- Please select the [Normal average] or [PointPick and BackSubtract].\r\n";
            }

            // PointPick
            else
            {
                // PointPickのチェック
                if (ckbUsePointPickViewer.Checked &&
                    ntbPoint.Value == 0)
                {
                    // A picking point of 0 counts as not entered, so with the pick box checked the
                    // point must be above 0.
                    bRet = false;
                    retErr += "- Please entry the PickingPoint.\r\n";
                }

                // Everything below applies only to subtraction; average mode needs just a main
                // radio, the prefix and the picking point checks above.
                if (rdbSubtraction.Checked)
                {
                    // Mode1or3？
                    if (!rdbSubtract1.Checked && !rdbSubtract3.Checked)
                    {
                        bRet = false;
                        retErr += "- Please select the [Subtract_1] or [Subtract_3].\r\n";
                    }

                    #region PointPick- BackSubtract
                    // Output path, background file and conversion factor are required in both
                    // subtract modes.
                    sVal = txtOutputPath.Text.Trim();
                    sErr = "";
                    if (!clsCommonUtil.checkEntryPath(sVal, ref sErr))
                    {
                        bRet = false;
                        retErr += sErr + "[OutputPath]\r\n";
                    }

                    // The background must be non-empty and exist on disk; only its existence is
                    // tested here.
                    sVal = txtBackgroundFile.Text.Trim();
                    if (sVal.Length == 0)
                    {
                        bRet = false;
                        retErr = retErr + "- Please entry the Background file.\r\n";
                    }
                    else if (!clsCommonUtil.chkFileExists(sVal))
                    {
                        bRet = false;
                        retErr = retErr + "- Input Background file is invalid.\r\n";
                    }

                    // ConversionFactorの入力チェック
                    if (ntbConversionFactor.Value == 0)
                    {
                        bRet = false;
                        retErr = retErr + "- Please entry the ConversionFactor.\r\n";
                    }

                    // MODE3である場合に、入力チェック
                    if (rdbSubtract3.Checked)
                    {
                        // Subtract_3 adds the checks for the cell file, facility columns, per-row
                        // counters and sample counter.
                        sErr = "";

                        // cell
                        // Cell必須では無いので、無し時の指定はしない
                        // しかし、指定有の場合は、不正時はエラーとする
                        if (this.txtCellFile.Text.Trim().Length > 0)
                        {
                            sVal = txtCellFile.Text.Trim();
                            if (!clsCommonUtil.chkFileExists(sVal))
                            {
                                bRet = false;
                                retErr += "- Input Cell file is invalid.\r\n";
                            }
                        }

                        // 測定施設情報のチェック
                        if (!clsGuiUtil.checkFacilityColEntry(this.cmbFacility, this.cmbColI0, this.cmbColI1, ref sErr))
                        {
                            retErr += sErr;
                            bRet = false;
                        }

                        sErr = "";
                        string sDgvText = "";
                        emFileCategory emCat = emFileCategory.None;
                        // Every grid row is checked, including Cell, which CheckCategoryInfo lets
                        // through when its counter is empty.
                        for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
                        {
                            sDgvText = "";
                            emCat = GetFileCategoryToDgvRow(ii);
                            if (dgvCategory.Rows[ii].Cells[(int)emCategoryColumn.CounterFile].Value != null)
                            {
                                sDgvText = dgvCategory.Rows[ii].Cells[(int)emCategoryColumn.CounterFile].Value.ToString();
                            }
                            // sErr is overwritten by each call, so every row's errors are added to
                            // retErr separately.
                            if (!CheckCategoryInfo(emCat, sDgvText, ref sErr))
                            {
                                bRet = false;
                                retErr += sErr;
                            }
                        }

                        // 「Sample Counter file」は必須
                        if (cmbSampleCounter.SelectedItem == null ||
                            cmbSampleCounter.SelectedItem.ToString().Length == 0)
                        {
                            // SelectedItem is null when the index is -1, as Load leaves it for a
                            // stored number that matches no item.
                            bRet = false;
                            retErr += "- Please select the [Sample Counter file].\r\n";
                        }
                    }
                    #endregion PointPick- BackSubtract
                }
            }

            return bRet;
        }
        #endregion 設定ロード・チェック・限定表示


        #region 外部渡し情報設定
        /// <summary>データ設定</summary>
        private void SetDataEntry()
        {
            // sVal stays empty when the prefix box is clear, so the stored prefix is cleared on
            // Set.
            string sVal = "";

            // RefinePrefix
            if (ckbRefinePrefix.Checked)
            {
                // Once chosen, the prefix mode is not reset when the box is cleared; only the
                // prefix text becomes empty.
                m_emRefineMode = emMonitorRefine.Prefix;
                sVal = txtPrefix.Text.Trim();
            }
            m_sRefinePrefix = sVal;

            string[] retArr = null;
            string sMsg = "";

            // PointPick無-AVE
            if (rdbAverage.Checked)
            {
                // The mode comes from the two radio groups plus the pick box; for example
                // Subtraction, Subtract_1 and a checked pick box give PickSubtract1. CheckEntry
                // has already made sure a radio is chosen in each group that is used.
                if (this.ckbUsePointPickViewer.Checked)
                {
                    this.m_emMode = emAutorunMode.PickAverage;
                }
                else
                {
                    this.m_emMode = emAutorunMode.NoPickAverage;
                }
            }
            else if (rdbSubtraction.Checked)
            {
                if (this.ckbUsePointPickViewer.Checked)
                {
                    if (rdbSubtract1.Checked)
                    {
                        this.m_emMode = emAutorunMode.PickSubtract1;
                    }
                    else if (rdbSubtract3.Checked)
                    {
                        this.m_emMode = emAutorunMode.PickSubtract3;
                    }
                }
                else
                {
                    if (rdbSubtract1.Checked)
                    {
                        this.m_emMode = emAutorunMode.NoPickSubtract1;
                    }
                    else if (rdbSubtract3.Checked)
                    {
                        this.m_emMode = emAutorunMode.NoPickSubtract3;
                    }
                }
            }
            // PointPick設定の場合設定を行う
            // AVEでもSETされているが、ここで再度書き換えを行っておく
            this.m_dPoint = 0;
            if (ckbUsePointPickViewer.Checked)
            {
                this.m_dPoint = (double)ntbPoint.Value;
            }

            if (rdbSubtraction.Checked)
            {
                // Background 「Subtract_3」では「Air」「Cell」「Background」に分けて管理されるようになりました
                // これにあわせて、Background行でグループ指定を管理する
                this.m_sBackgroundFile = txtBackgroundFile.Text.Trim();

                // アウトプット先の取得
                this.m_sOutputPath = clsCommonUtil.chkPathEnd(txtOutputPath.Text.Trim());
                // ConversionFector
                this.m_dConversionFactor = (double)ntbConversionFactor.Value;


                // mode3の場合データ登録の実行→Setする情報は残しておくよう書き換え
                if (rdbSubtract3.Checked)
                {
                    // air
                    this.m_sAirFile = "";

                    // An empty Air box stores an empty path, not the previous one.
                    if (this.txtAirFile.Text.Trim().Length > 0)
                    {
                        this.m_sAirFile = this.txtAirFile.Text.Trim();
                    }

                    // cell
                    this.m_sCellFile = "";

                    if (this.txtCellFile.Text.Trim().Length > 0)
                    {
                        this.m_sCellFile = this.txtCellFile.Text.Trim();
                    }

                    // CheckEntry's facility check makes sure a facility and both columns are
                    // selected before these values are read.
                    string sFacilityName = this.cmbFacility.SelectedItem.ToString();
                    clsFacility cFac = null;
                    // If the selected name no longer resolves, the ids and all the counter
                    // assignments below are skipped and keep their previous values.
                    if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFacilityName, clsImgAggrPrj.emFacilitySearch.name, ref cFac))
                    {
                        m_sFacilityId = cFac.Id;
                        string sColname = this.cmbColI0.SelectedItem.ToString();
                        // Column ids are looked up by facility id plus the column's display name.
                        m_sCol0Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFac.Id, sColname);
                        sColname = this.cmbColI1.SelectedItem.ToString();
                        m_sCol1Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFac.Id, sColname);

                        string sCouNo;
                        string sCouFile;
                        // Rows are addressed by position: 0 Dark, 1 Air, 2 Cell, 3 Background, the
                        // same order as emCategoryRow.
                        if (this.m_cCategoryData.DarkData.FileCount > 0)
                        {
                            // Column 3 is the counter column. A row with files is assumed to have
                            // a counter number, because CheckCategoryInfo requires one for every
                            // category except Cell.
                            sCouNo = this.dgvCategory.Rows[0].Cells[3].Value.ToString();
                            sCouFile = GetCounterFile(sCouNo);
                            // Assigns the counter to the Dark images; retArr comes back with the
                            // images that have no entry in that counter file.
                            m_cCategoryData.SetCounterFile(emFileCategory.Dark, sCouNo, sCouFile, this.FORM_MAIN.IsHdfData, ref retArr);
                            // retArr is assumed to be non-null after SetCounterFile; it lists
                            // image files with no entry in the counter file.
                            if (retArr.Length != 0)
                            {
                                sMsg = "No data was found in the counter file.[Dark]\r\n\r\n";
                                for (int ii = 0; ii < retArr.Length; ii++)
                                {
                                    string sFileName = clsCommonUtil.getFileName(retArr[ii]);
                                    sMsg += string.Format(" - {0}\r\n", sFileName);
                                }
                                // The message only informs; Set still closes the dialog with OK
                                // afterwards.
                                clsImgAggrPrj.clsCommonUtil.showMsg(sMsg);
                            }
                        }
                        if (this.m_cCategoryData.AirData.FileCount > 0)
                        {
                            sCouNo = this.dgvCategory.Rows[1].Cells[3].Value.ToString();
                            sCouFile = GetCounterFile(sCouNo);
                            m_cCategoryData.SetCounterFile(emFileCategory.Air, sCouNo, sCouFile, this.FORM_MAIN.IsHdfData, ref retArr);
                            if (retArr.Length != 0)
                            {
                                sMsg = "No data was found in the counter file.[Air]\r\n\r\n";
                                for (int ii = 0; ii < retArr.Length; ii++)
                                {
                                    string sFileName = clsCommonUtil.getFileName(retArr[ii]);
                                    sMsg += string.Format(" - {0}\r\n", sFileName);
                                }
                                clsImgAggrPrj.clsCommonUtil.showMsg(sMsg);
                            }
                        }
                        // Cleared so that a Cell row without a counter sends empty values below,
                        // rather than the Air row's values.
                        sCouFile = "";
                        sCouNo = "";
                        if (this.m_cCategoryData.CellData.FileCount > 0)
                        {
                            // Without a counter number the Cell images are removed, so Cell is
                            // passed on empty instead of carrying images with no counter.
                            if (this.dgvCategory.Rows[2].Cells[3].Value != null)
                            {
                                sCouNo = this.dgvCategory.Rows[2].Cells[3].Value.ToString();
                                sCouFile = GetCounterFile(sCouNo);
                            }
                            else
                            {
                                // カウンターファイルの指定が無いため、ファイル指定を無しにし直す
                                clsCategoryDataInfo cTemp = this.m_cCategoryData.GetCategoryDataInfo(emFileCategory.Cell);
                                cTemp.SetFile(new string[] { });
                                m_cCategoryData.SetCategoryDataInfo(emFileCategory.Cell, cTemp, 0);
                            }
                        }

                        // Always runs, even with no Cell files, so the Cell counter assignment is
                        // reset to empty.
                        m_cCategoryData.SetCounterFile(emFileCategory.Cell, sCouNo, sCouFile, this.FORM_MAIN.IsHdfData, ref retArr);
                        if (retArr.Length != 0)
                        {
                            sMsg = "No data was found in the counter file.[Cell]\r\n\r\n";
                            for (int ii = 0; ii < retArr.Length; ii++)
                            {
                                string sFileName = clsCommonUtil.getFileName(retArr[ii]);
                                sMsg += string.Format(" - {0}\r\n", sFileName);
                            }
                            clsImgAggrPrj.clsCommonUtil.showMsg(sMsg);
                        }

                        if (this.m_cCategoryData.BackgroundData.FileCount > 0)
                        {
                            sCouNo = this.dgvCategory.Rows[3].Cells[3].Value.ToString();
                            sCouFile = GetCounterFile(sCouNo);
                            m_cCategoryData.SetCounterFile(emFileCategory.Background, sCouNo, sCouFile, this.FORM_MAIN.IsHdfData, ref retArr);
                            if (retArr.Length != 0)
                            {
                                sMsg = "No data was found in the counter file.[Background]\r\n\r\n";
                                for (int ii = 0; ii < retArr.Length; ii++)
                                {
                                    string sFileName = clsCommonUtil.getFileName(retArr[ii]);
                                    sMsg += string.Format(" - {0}\r\n", sFileName);
                                }
                                clsImgAggrPrj.clsCommonUtil.showMsg(sMsg);
                            }
                        }

                        // いったんクリア
                        clsCategoryDataInfo cSampleInfo = new clsCategoryDataInfo();
                        cSampleInfo.Category = emFileCategory.Sample;
                        m_cCategoryData.SetCategoryDataInfo(emFileCategory.Sample, cSampleInfo, 0);

                        // 「Sample Counter file」の登録
                        sCouNo = cmbSampleCounter.SelectedItem.ToString();
                        sCouFile = GetCounterFile(sCouNo);
                        m_cCategoryData.SetCounterFile(emFileCategory.Sample, sCouNo, sCouFile, this.FORM_MAIN.IsHdfData, ref retArr);
                        // Stored as the item text, which Load matches against the combo items the
                        // next time the dialog opens.
                        m_sSampleCounterNo = cmbSampleCounter.SelectedItem.ToString();
                    }
                }
            }
        }

        /// <summary>カウンターファイル一覧のツールチップ設定</summary>
        private void SetEntryCounterFile()
        {
            string sTip = "";
            string sNo;
            for (int ii = 0; ii < m_arrCounterFile.Count; ii++)
            {
                if (sTip.Length > 0)
                {
                    sTip += "\r\n";
                }

                // Numbers are 1-based with two digits, matching the counter numbers used in the
                // grid: the first file is "[01] ".
                sNo = "[" + clsImgAggrPrj.clsCommonUtil.getDisitNumPadding((ii + 1).ToString(), "0", 2) + "] ";
                sTip += sNo;
                sTip += m_arrCounterFile[ii];
            }
            // With no counter files the tooltip text is empty.
            this.ttpCounterFile.SetToolTip(btnCounterFile, sTip);
        }
        #endregion


        #region Private メソッド

        /// <summary>カテゴリー情報取得（get only）</summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private clsCategoryDataInfo GetCategoryDataToDgvRow(int iIndex)
        {
            // The row index goes through the row map first, so any row outside 0 to 3 looks up
            // category None.
            emFileCategory emCat = GetFileCategoryToDgvRow(iIndex);
            return m_cCategoryData.GetCategoryDataInfo(emCat);
        }

        /// <summary>Dgv列情報からカテゴリー取得（get only）</summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private emFileCategory GetFileCategoryToDgvRow(int iIndex)
        {
            // The default None covers every index outside the four grid rows.
            emFileCategory emCategory = emFileCategory.None;
            switch (iIndex)
            {
                case (int)(emCategoryRow.Dark):
                    emCategory = emFileCategory.Dark;
                    break;
                case (int)(emCategoryRow.Air):
                    emCategory = emFileCategory.Air;
                    break;
                case (int)(emCategoryRow.Cell):
                    emCategory = emFileCategory.Cell;
                    break;
                case (int)(emCategoryRow.Background):
                    emCategory = emFileCategory.Background;
                    break;
                default:
                    break;
            }
            return emCategory;
        }

        /// <summary>カウンターファイル情報取得（get only）</summary>
        /// <param name="sNo"></param>
        /// <returns></returns>
        private string GetCounterFile(string sNo)
        {
            // Inverse of the 1-based numbering: "03" gives index 2; a non-number, 0 or a number
            // above the count gives an empty string.
            string sFile = "";

            int nCounter = -1;
            if (int.TryParse(sNo, out nCounter))
            {
                nCounter--;
                if (nCounter >= 0 && nCounter < m_arrCounterFile.Count)
                {
                    sFile = m_arrCounterFile[nCounter];
                }
            }

            return sFile;
        }

        /// <summary>カテゴリー画像ファイル情報追加のエラーチェック</summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckAddCategoryFile(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            // Without an image extension the file dialog has no filter, so adding images is
            // refused.
            if (this.m_stDetector.sImgExtension.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the detector setting.\r\n";
            }

            return bRet;
        }

        /// <summary>カテゴリー画像ファイル情報追加</summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private bool EntryImageFile(int iIndex)
        {
            // Opens the file dialog for one grid row and, on OK, replaces that category's file
            // list; returns false on cancel, for an index out of range or when the category is
            // missing.
            bool bRet = false;

            // Allows index 4, but the grid has only four rows and GetFileCategoryToDgvRow maps 4
            // to None.
            if (iIndex >= 0 && iIndex < CATEGORY_COUNT)
            {
                List<string> arrFile = new List<string>();
                string sPath = "";

                clsCategoryDataInfo cInfo = GetCategoryDataToDgvRow(iIndex);
                if (cInfo != null)
                {
                    // The dialog opens in the folder of the first image already entered. An HDF
                    // entry is "file<TAB>datalist<TAB>index", so the file part is taken first.
                    if (cInfo.Files != null &&
                       cInfo.Files.Length > 0 &&
                       cInfo.Files[0].Length > 0)
                    {
                        // 直前の入力ファイルの情報を利用
                        if (this._IsHdfData)
                        {
                            // キーのためのファイル名をもらう形に
                            sPath = cInfo.Files[0].Split(ENTRY_TAB)[(int)emEigerEntryFile.file];
                        }
                        else
                        {
                            sPath = cInfo.Files[0];
                        }
                        sPath = clsCommonUtil.getDirectoryName(sPath);
                    }

                    if (this._IsHdfData)
                    {
                        // hdfならデフォルトで入力ファイル(最後に入力されたファイル)のパスを入れる
                        if (sPath.Length == 0)
                        {
                            // A category with no files starts the HDF dialog in _InputPath; the
                            // non-HDF dialog starts with an empty path in that case.
                            sPath = this._InputPath;
                        }
                        string[] arrEntry = null;
                        // The current entries are passed so the dialog can show them; arrEntry
                        // stays null unless the dialog returns OK.
                        bRet = EntryEigerCategoryFile(cInfo.Category, sPath, cInfo.Files, true, ref arrEntry);
                        if (bRet)
                        {
                            // hdfはファイルとデータリスト番目
                            arrFile.AddRange(arrEntry);
                        }
                    }
                    else
                    {
                        // hdf以外ならそのまま
                        bRet = EntryCategoryFile(cInfo.Category, sPath, cInfo.Files, true, ref arrFile);
                    }

                    if (bRet)
                    {
                        // The list replaces the category's files only when the dialog returned OK;
                        // on cancel the old files are kept.
                        m_cCategoryData.SetFile(cInfo.Category, arrFile.ToArray(), 0);
                    }
                }
            }

            return bRet;
        }

        /// <summary>カテゴリー画像ファイル登録</summary>
        /// <param name="emCat"></param>
        /// <param name="sPath"></param>
        /// <param name="arrFiles"></param>
        /// <param name="bPathChange"></param>
        /// <param name="retFiles"></param>
        /// <returns></returns>
        private bool EntryCategoryFile(emFileCategory emCat, string sPath, string[] arrFiles, bool bPathChange, ref List<string> retFiles)
        {
            bool bRet = false;
            // retFiles is replaced by a new list below, so the caller's list object is only
            // cleared, not filled.
            retFiles.Clear();

            if (arrFiles != null &&
                arrFiles.Length > 0)
            {
                retFiles = new List<string>(arrFiles);
            }

            // The list dialog offers only the detector's image extension and opens in sPath.
            fmFileList cFrmFileList = new fmFileList(
                this.CLS_LOG
                , emDatType.Abs
                , this.FORM_MAIN.COLOR_BACKGROUND
                , sPath
                , new string[] { this.m_stDetector.sImgExtension }
                , m_bDebug
                , bPathChange);

            // カテゴリー名をタイトルに設定
            string sTitle = emCat.ToString();
            cFrmFileList.Text = sTitle + " image file select";

            // 初期選択ファイルを指定リストに指定しておき、フルパスに復調
            cFrmFileList.SetInitOther(retFiles);

            // 外部参照ファイル一覧の設定
            if (cFrmFileList.ShowDialog(this) == DialogResult.OK)
            {
                // 処理終了後こローカル情報に登録
                retFiles = new List<string>(cFrmFileList.ListEntry);
                bRet = true;
            }

            // Disposed explicitly because a form shown with ShowDialog is not disposed when it
            // closes.
            cFrmFileList.Dispose();
            cFrmFileList = null;

            return bRet;
        }

        /// <summary>カテゴリーEigerファイル登録</summary>
        /// <param name="emCat"></param>
        /// <param name="sPath"></param>
        /// <param name="arrItems"></param>
        /// <param name="bPathChange"></param>
        /// <param name="retItems"></param>
        /// <returns></returns>
        private bool EntryEigerCategoryFile(emFileCategory emCat, string sPath, string[] arrItems, bool bPathChange, ref string[] retItems)
        {
            bool bRet = false;
            retItems = null;

            fmEigerList cFrmFileList = new fmEigerList(
                  this.CLS_LOG
                , CLS_SETUP.CLS_CONF_PRC
                , FORM_MAIN.Python
                , FORM_MAIN.COLOR_BACKGROUND
                , new string[] { this.m_stDetector.sImgExtension }
                , 2
                , arrItems
                , sPath
                , this._EigerFilter
                , bPathChange
                , null
                , m_bDebug
                );

            if (cFrmFileList.ShowDialog(this).Equals(DialogResult.OK))
            {
                // 処理終了後こローカル情報に登録
                retItems = ConvStringToEigerEntryFile(cFrmFileList.EntryItem);
                bRet = true;
            }
            cFrmFileList.Dispose();
            cFrmFileList = null;

            return bRet;
        }

        /// <summary>Eiger一覧入力配列からstring配列に変換</summary>
        /// <param name="arrFile"></param>
        /// <returns></returns>
        private string[] ConvStringToEigerEntryFile(clsEigerEntryFile[] arrFile)
        {
            List<string> arrRet = new List<string>();

            // Builds one entry per index, "path<TAB>datalist<TAB>index": a file with one data list
            // of indexes 0,1,2 gives three strings.
            string sEntry = "";
            for (int ii = 0; ii < arrFile.Length; ii++)
            {
                for (int jj = 0; jj < arrFile[ii].Datalists.Count; jj++)
                {
                    for (int kk = 0; kk < arrFile[ii].Datalists[jj].Indexes.Count; kk++)
                    {
                        // The file is combined with _InputPath; Path.Combine returns the file
                        // unchanged if it is already absolute.
                        sEntry = string.Format("{0}{3}{1}{3}{2}", System.IO.Path.Combine(this._InputPath, arrFile[ii].File), arrFile[ii].Datalists[jj].Datalist, arrFile[ii].Datalists[jj].Indexes[kk], Convert.ToChar(ENTRY_TAB));
                        arrRet.Add(sEntry);
                    }
                }
            }

            return arrRet.ToArray();
        }

        /// <summary>string配列からEiger一覧入力配列に変換</summary>
        /// <param name="arrItems"></param>
        /// <returns></returns>
        private clsEigerEntryFile[] ConvEigerEntryFileToString(string[] arrItems)
        {
            // Reverse of ConvStringToEigerEntryFile: groups tab-joined entries by file and then by
            // data list. For example a.h5/d/0, a.h5/d/1 and a.h5/e/0 give one file with two data
            // lists holding indexes [0, 1] and [0]; null or empty input gives an empty array.
            List<clsEigerEntryFile> arrRet = new List<clsEigerEntryFile>();
            if (arrItems != null &&
                arrItems.Length > 0)
            {
                string sFile = "";
                string sDatalist = "";

                int nIndex = -1;
                // hdf向けにはファイル・データリスト・番号で構成される
                for (int ii = 0; ii < arrItems.Length; ii++)
                {
                    sFile = "";
                    sDatalist = "";
                    nIndex = -1;
                    // A missing data list field leaves it empty and a missing index leaves -1; a
                    // present but non-numeric index becomes 0, because TryParse writes 0 when it
                    // fails.
                    string[] arrTemp = arrItems[ii].Split(ENTRY_TAB);
                    sFile = arrTemp[(int)emEigerEntryFile.file].Trim();
                    if (arrTemp.Length > 1)
                    {
                        sDatalist = arrTemp[(int)emEigerEntryFile.datalist].Trim();
                        if (arrTemp.Length > 2)
                        {
                            string sVal = arrTemp[(int)emEigerEntryFile.index].Trim();
                            nIndex = -1;
                            int.TryParse(sVal, out nIndex);
                        }
                    }

                    int nFile = -1;
                    // A linear search per item, so the cost grows with the number of distinct
                    // files times the number of items.
                    for (int jj = 0; jj < arrRet.Count; jj++)
                    {
                        // Files are matched by exact trimmed text, so the same file written with a
                        // different path string starts a new group.
                        if (arrRet[jj].File.Equals(sFile))
                        {
                            int ndata = -1;
                            clsEigerEntryFile cEigFile = null;
                            for (int kk = 0; kk < arrRet[jj].Datalists.Count; kk++)
                            {
                                cEigFile = arrRet[jj];
                                if (cEigFile.Datalists[kk].Datalist.Equals(sDatalist))
                                {
                                    // The updated entry is removed and reinserted at the same
                                    // position, which writes it back even if the element type is a
                                    // value type.
                                    clsEigerEntryDatalist cDatalist = cEigFile.Datalists[kk];
                                    cDatalist.Datalist = sDatalist;
                                    cDatalist.Indexes.Add(nIndex);
                                    cEigFile.Datalists.RemoveAt(kk);
                                    cEigFile.Datalists.Insert(kk, cDatalist);
                                    ndata = kk;
                                    break;
                                }

                            }
                            // cEigFile is null here only when the matched file has no data lists,
                            // because it is assigned inside the loop.
                            if (ndata < 0)
                            {
                                clsEigerEntryDatalist cDatalist = new clsEigerEntryDatalist();
                                // A new data list's index is its position in the file's list, so
                                // the second data list of a file gets 1.
                                cDatalist.DatalistIndex = arrRet[jj].Datalists.Count;
                                cDatalist.Datalist = sDatalist;
                                cDatalist.Indexes = new List<int>();
                                cDatalist.Indexes.Add(nIndex);
                                if (cEigFile == null)
                                {
                                    cEigFile = new clsEigerEntryFile();
                                    cEigFile.File = sFile;
                                    cEigFile.Datalists = new List<clsEigerEntryDatalist>();
                                }
                                cEigFile.Datalists.Add(cDatalist);
                            }
                            // The file entry is written back in place the same way.
                            arrRet.RemoveAt(jj);
                            arrRet.Insert(jj, cEigFile);
                            nFile = jj;
                            break;
                        }
                    }
                    if (nFile < 0)
                    {
                        clsEigerEntryDatalist cDatalist = new clsEigerEntryDatalist();
                        cDatalist.DatalistIndex = 0;
                        cDatalist.Datalist = sDatalist;
                        cDatalist.Indexes = new List<int>();
                        cDatalist.Indexes.Add(nIndex);

                        clsEigerEntryFile cEigFile = new clsEigerEntryFile();
                        cEigFile.File = sFile;
                        cEigFile.Datalists = new List<clsEigerEntryDatalist>();
                        cEigFile.Datalists.Add(cDatalist);
                        arrRet.Add(cEigFile);
                    }
                }
            }

            return arrRet.ToArray();
        }

        #endregion Private メソッド

        #region Event

        /// <summary>カテゴリー追加ボタンクリック</summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            string sCaption = "";
            TextBox txt = null;
            // Each button name is mapped to its text box. An unknown name leaves txt null, and the
            // Trim below would then throw.
            switch (btn.Name)
            {
                case "btnAirBrowse":
                    sCaption = emFileCategory.Air.ToString();
                    txt = this.txtAirFile;
                    break;
                case "btnCellBrowse":
                    sCaption = emFileCategory.Cell.ToString();
                    txt = this.txtCellFile;
                    break;
                case "btnBackgroundBrowse":
                    sCaption = emFileCategory.Background.ToString();
                    txt = this.txtBackgroundFile;
                    break;
            }
            // The dialog filter shows only .dat files, labelled with the category name.
            string sTitle = sCaption + " data file(*.dat)|*.dat";

            string sInitPath = txt.Text.Trim();
            if (sInitPath.Length > 0)
            {
                // An entered path is reduced to its folder, so the dialog opens where the current
                // file lies.
                sInitPath = clsCommonUtil.getDirectoryName(sInitPath);
            }

            string sPath = "";
            string sFile = "";
            // The text box changes only when a file is picked, and this assignment raises
            // txtFile_TextChanged.
            if (clsGuiUtil.selectFileOne(sTitle, sInitPath, ref sPath, ref sFile))
            {
                txt.Text = sPath;
                txt.Focus();
            }

            txt = null;
        }

        /// <summary>OutputPath参照ボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOutputPathBrowse_Click(object sender, EventArgs e)
        {
            string sInitPath = "";
            sInitPath = txtOutputPath.Text.Trim();
            if (sInitPath.Length > 0)
            {
                sInitPath = clsCommonUtil.getDirectoryName(sInitPath);
            }

            string sPath = "";
            // The result is assigned even if the picker is cancelled; what sPath holds then is
            // decided by selectFolder.
            clsGuiUtil.selectFolder(sInitPath, ref sPath);
            txtOutputPath.Text = sPath;
            txtOutputPath.Focus();
        }

        /// <summary>Cancelボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // SetDataEntry does not run on Cancel, so the mode, paths and factors keep their
            // constructor values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>Setボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSet_Click(object sender, EventArgs e)
        {
            string sErr = "";
            if (CheckEntry(ref sErr))
            {
                // SetDataEntry runs only after validation, so its casts and SelectedItem reads can
                // rely on a selection.
                this.SetDataEntry();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // On failure the dialog stays open and all collected messages are shown together.
                clsCommonUtil.showMsg(sErr, 0);
            }
        }

        /// <summary>Dgvのカテゴリー削除ボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategoryDelete_Click(object sender, EventArgs e)
        {
            // Throws if the grid has no current row; when Delete is pressed, PreviewKeyDown calls
            // this handler directly.
            int nCurrentRow = dgvCategory.CurrentRow.Index;
            if (nCurrentRow < 0 ||
                nCurrentRow >= CATEGORY_COUNT)
            {
                return;
            }

            clsCategoryDataInfo cDataInfo = null;
            cDataInfo = GetCategoryDataToDgvRow(nCurrentRow);
            string sTitle = cDataInfo.GetCategoryStr(false, false);
            // Answering No leaves the category untouched.
            if (clsCommonUtil.showMsg("Detelte the [" + sTitle + "] data?", 3) ==
                DialogResult.No)
            {
                return;
            }

            // Resets only this category, then reads it back so the row shows the cleared state.
            m_cCategoryData.InitCategoryDataInfo(cDataInfo.Category, 0);

            cDataInfo = m_cCategoryData.GetCategoryDataInfo(cDataInfo.Category);
            dgvCategory_Set(nCurrentRow, cDataInfo, true);

            // The image views showed the deleted row's files, so they are emptied and the count
            // label reset to 0.
            this.lstImageFile.Items.Clear();
            clsGuiUtil.dgv_Clear(this.dgvImageEiger);
            clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, 0, true);

            this.Refresh();
        }

        /// <summary>Dgvのカテゴリークリアボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategoryClear_Click(object sender, EventArgs e)
        {
            if (clsCommonUtil.showMsg("Clear data all?", 3) ==
                DialogResult.No)
            {
                return;
            }

            // 指定情報をカラにして、未指定にもどしてから画面展開する
            clsCategoryDataInfo cTemp;
            clsCategoryDataInfo cInfo;
            for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
            {
                // Each category keeps its Id and type; all files and counter settings are removed.
                cTemp = GetCategoryDataToDgvRow(ii);
                cInfo = new clsCategoryDataInfo();
                cInfo.Id = cTemp.Id;
                cInfo.Category = cTemp.Category;
                m_cCategoryData.SetCategoryDataInfo(cTemp.Category, cInfo, 0);
            }
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            // Redraws all four rows from the emptied categories inside one update block.
            this.dgvCategory_SetAll(true);
            clsGuiUtil.EndUpdate(this.dgvCategory);


            this.lstImageFile.Items.Clear();
            clsGuiUtil.dgv_Clear(this.dgvImageEiger);
            clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, 0, true);
            clsGuiUtil.dgv_ClearSelection(dgvCategory);

            this.Refresh();
        }

        /// <summary>カウンターファイルの指定ボタンクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCounterFile_Click(object sender, EventArgs e)
        {
            // Counter files need a facility, whose file extension is passed to the counter file
            // dialog.
            if (this.cmbFacility.SelectedIndex == -1)
            {
                clsCommonUtil.showMsg("Please select the Facility.");
                return;
            }

            clsFacility cFac = new clsFacility();
            // A facility name that no longer resolves ends the handler without a message or a
            // tooltip update.
            if (!this.CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(), clsImgAggrPrj.emFacilitySearch.name, ref cFac))
            {
                return;
            }

            fmCounterFile frmCounterFile = new fmCounterFile(
                cFac.Extension
                , m_arrCounterFile.ToArray()
                , this.FORM_MAIN.COLOR_BACKGROUND
                , this.m_bDebug);
            frmCounterFile.Text = "Counter file select";
            if (frmCounterFile.ShowDialog(this) == DialogResult.OK)
            {
                // A new counter list unlocks every row; rows are locked again below when their
                // dat-loaded counter file appears in the new list.
                m_arrDgvRowEnable = new bool[] { true, true, true, true };

                m_arrCounterFile = new List<string>(frmCounterFile.CounterFiles);

                // カテゴリーデータへCounterInfoを設定し、取得を可能とする
                if (!m_cCategoryData.CheckFacility())
                {
                    m_cCategoryData.SetFacility(cFac);
                }
                // Registers the new counter files in the category data; the GetCounterFileInfo
                // lookups below depend on it.
                m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), FORM_MAIN.IsHdfData);

                // カウンターファイルの読み込みとチェック処理の実施
                string sCounterNo;
                clsCounterFileInfo cCounter;
                clsCategoryDataInfo cCategory;
                clsGuiUtil.BeginUpdate(this.dgvCategory);
                // The grid combo items and the sample counter combo are rebuilt from the new list
                // before any number is written into a cell.
                dgvCategory_CounterFileSet();
                this.cmbSampleCounter_SetItem();
                for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
                {
                    sCounterNo = "";
                    cCategory = GetCategoryDataToDgvRow(ii);
                    if (cCategory.CounterFile != null)
                    {
                        if (cCategory.CounterFile.Length > 0)
                        {
                            cCounter = m_cCategoryData.GetCounterFileInfo(cCategory.CounterFile, emCounterFileSearch.Number);
                            if (cCounter != null)
                            {
                                // The number is padded to two digits to match the grid items: 3
                                // becomes "03".
                                sCounterNo = string.Format("{0:00}", cCounter.No);
                                // A row is locked when its counter number is valid for the new
                                // list and its files came from a dat file (FileLoad).
                                if (CheckCounterFileNo(sCounterNo) && cCategory.FileLoad)
                                {
                                    m_arrDgvRowEnable[ii] = false;
                                }
                            }
                        }
                        // Written only when the category has a counter file; otherwise the cell
                        // keeps whatever value it had.
                        dgvCategory.Rows[ii].Cells[3].Value = sCounterNo;
                    }
                }
                clsGuiUtil.lblFileNum_SetText(this.lblCounterFileNum, m_arrCounterFile.Count, false);
                clsGuiUtil.EndUpdate(this.dgvCategory);

                // Rebuilds the rows from category data, then applies the row locks on top, because
                // SetAll restores the grid-wide enable state.
                dgvCategory_SetAll();
                for (int ii = 0; ii < m_arrDgvRowEnable.Length; ii++)
                {
                    dgvCategory_SetEnable(ii, m_arrDgvRowEnable[ii]);
                }
            }
            // The dialog is disposed whether or not it returned OK, and the tooltip is refreshed
            // either way.
            frmCounterFile.Dispose();
            frmCounterFile = null;

            // ツールチップの変更
            this.SetEntryCounterFile();
        }

        /// <summary>Facility変更時コンボ変化</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so columns from the previous facility never stay selected.
            this.cmbColI0.SelectedIndex = -1;
            this.cmbColI1.SelectedIndex = -1;

            if (this.cmbFacility.SelectedIndex == -1)
            {
                // With no facility, the category data forgets its facility as well.
                m_cCategoryData.SetFacility(null);
                return;
            }

            string sFaciityName = this.cmbFacility.SelectedItem.ToString();
            // Both column combos are filled with the chosen facility's counter columns.
            this.CLS_SETUP.cmbCol_SetItem(this.cmbColI0, sFaciityName, true);
            this.CLS_SETUP.cmbCol_SetItem(this.cmbColI1, sFaciityName, true);
            // Index 0 assumes cmbCol_SetItem added at least one item; an empty list would throw
            // here.
            this.cmbColI0.SelectedIndex = 0;
            this.cmbColI1.SelectedIndex = 0;

            clsFacility cFac = null;
            if (this.CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFaciityName, clsImgAggrPrj.emFacilitySearch.name, ref cFac))
            {
                m_cCategoryData.SetFacility(cFac);
            }
        }

        private void cmbSampleCounter_SetItem()
        {
            clsGuiUtil.BeginUpdate(this.cmbSampleCounter);

            this.cmbSampleCounter.Text = DEF_STR;

            // Read before the items are cleared; the old index is kept if it is still in range,
            // otherwise the selection becomes -1.
            int iSel = cmbSampleCounter.SelectedIndex;
            cmbSampleCounter.Items.Clear();
            string[] arrNo = clsImgAggrPrj.clsGuiUtil.getCounterCmbItemArr(m_arrCounterFile.ToArray());
            cmbSampleCounter.Items.AddRange(arrNo);
            // For example, a previous index of 2 with only two new items becomes -1, while an
            // index of 1 is kept.
            if (iSel >= cmbSampleCounter.Items.Count)
            {
                iSel = -1;
            }
            this.cmbSampleCounter.SelectedIndex = iSel;

            clsImgAggrPrj.clsGuiUtil.EndUpdate(this.cmbSampleCounter);
        }

        /// <summary>各Checkチェック変化</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ckb = (CheckBox)sender;
            switch (ckb.Name)
            {
                case "ckbUsePointPickViewer":
                    this.pnlUsePointPickViewer.Enabled = ckb.Checked;
                    break;
                case "ckbRefinePrefix":
                    txtPrefix.Enabled = ckb.Checked;
                    break;
                default:
                    break;
            }
        }

        /// <summary>Radioのチェック変化</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdb_CheckedChanged(object sender, EventArgs e)
        {
            // The subtract group is usable only while Subtraction is checked.
            this.grpSubtract.Enabled = rdbSubtraction.Checked;
            // The grid is enabled only for subtraction with Subtract_3; the row locks then apply
            // on top of that.
            this.m_bDgvEnable =
                this.grpSubtract.Enabled &
                this.rdbSubtract3.Checked;
            this.dgvCategory_SetEnable();
        }

        /// <summary>Subtractの選択BOXのチェック変化</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbSubtract_CheckedChanged(object sender, EventArgs e)
        {
            // Also run from SetControl with null arguments to set the initial state. Subtract_1
            // disables the Air and Cell panels, the counter group, the category panel, the grid
            // and the image views, and Subtract_3 enables them.
            bool bMode3 = rdbSubtract3.Checked;

            // Here the grid flag follows Subtract_3 alone; rdb_CheckedChanged also requires
            // Subtraction when it runs.
            this.m_bDgvEnable = bMode3;
            this.dgvCategory_SetEnable();
            this.lstImageFile_SetEnable(bMode3);
            dgvImageEiger_SetEnable(bMode3);
            pnlBackAir.Enabled = bMode3;
            pnlBackCell.Enabled = bMode3;
            grpCounter.Enabled = bMode3;
            pnlCategory.Enabled = bMode3;
        }

        /// <summary>ConvFactorの表示更新</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntbConversionFactor_ValueChanged(object sender, EventArgs e)
        {
            bool bChenge = false;

            double dCf = 0;
            dCf = (double)ntbConversionFactor.Value;
            // The type label is cleared only for a valid value that differs from the previous one.
            // The first event after load clears it as well, because m_dBeforeEnter starts at 0.
            if (clsCommonUtil.checkDoubleValueEnable(dCf))
            {
                if (this.m_dBeforeEnter != dCf)
                {
                    bChenge = true;
                }
            }

            if (bChenge)
            {
                // Userが値を変更したら種別表示を初期化する
                // これはUserの設定が参照ファイルと異なる物を入れるかもしれないため
                clsGuiUtil.lblConversionFactorFlg_setText(this.lblConversionFactorFlg, clsImgAggrPrj.emAbsBaseType.none);
            }
            // Stored on every event, valid or not, so the next comparison is with the latest
            // value.
            m_dBeforeEnter = dCf;

        }

        /// <summary>DetectorInfoの表現を設定</summary>
        /// <param name="stDetector"></param>
        private void lblDetectorInfo_SetInfo(stSetDetector stDetector)
        {
            // Empty detector fields show DEF_STR in the debug labels.
            string sModel = DEF_STR;
            string sExtension = DEF_STR;
            if (stDetector.sModel.Length > 0)
            {
                sModel = stDetector.sModel;
            }
            if (stDetector.sImgExtension.Length > 0)
            {
                sExtension = stDetector.sImgExtension;
            }
            this.lblDetectorModel.Text = "Detec model: " + sModel;
            this.lblFileType.Text = "FileType: " + sExtension;
        }

        /// <summary>単位表示設定用</summary>
        /// <param name="lbl"></param>
        /// <param name="emUnit"></param>
        private void lblUnit_SetText(Label lbl, emProcessUnit emUnit)
        {
            string sUnit = DEF_STR;

            if (!emUnit.Equals(emProcessUnit.None))
            {
                sUnit = emUnit.ToString();
            }
            lbl.Text = sUnit;
        }

        /// <summary>Image一覧ListViewの利用チェック</summary>
        /// <param name="bEnable"></param>
        private void lstImageFile_SetEnable(bool bEnable)
        {
            // A disabled list gets the Control colour so it looks greyed out.
            Color clrBack = SystemColors.Window;
            if (!bEnable) { clrBack = SystemColors.Control; }
            this.lstImageFile.Enabled = bEnable;
            this.lstImageFile.BackColor = clrBack;
        }

        #region Eiger

        private void dgvImageEiger_SetEnable(bool bEnable)
        {
            // The hidden grid (non-HDF) is left untouched.
            if (!dgvImageEiger.Visible)
            {
                return;
            }

            Color clrBack = SystemColors.Window;
            Color clrGrid = SystemColors.Control;
            Color clrHeadercellFore = SystemColors.WindowText;

            if (!bEnable)
            {
                clrBack = SystemColors.Control;
                clrGrid = SystemColors.ControlLight;
                clrHeadercellFore = SystemColors.GrayText;
            }
            this.dgvImageEiger.Enabled = bEnable;
            // Header visual styles must be off for the header colours set below to take effect.
            dgvImageEiger.EnableHeadersVisualStyles = false;
            dgvImageEiger.BackgroundColor = clrBack;
            dgvImageEiger.GridColor = clrGrid;
            dgvImageEiger.ColumnHeadersDefaultCellStyle.BackColor = clrBack;
            dgvImageEiger.ColumnHeadersDefaultCellStyle.ForeColor = clrHeadercellFore;
        }

        #endregion Eiger

        #region CounterDGV Event

        /// <summary>Dgvの初期化</summary>
        private void dgvCategory_Init()
        {
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            clsGuiUtil.dgv_Clear(this.dgvCategory);
            // Selection uses a transparent background and black text, so selecting a cell does not
            // paint the usual highlight.
            dgvCategory.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvCategory.DefaultCellStyle.SelectionBackColor = Color.Transparent;
            dgvCategory.DefaultCellStyle.SelectionForeColor = Color.Black;

            // Adds CATEGORY_COUNT - 1 = 4 rows, Dark to Background; the fifth category has no row.
            for (int ii = 0; ii < CATEGORY_COUNT; ii++)
            {
                if (ii < CATEGORY_COUNT - 1)
                {
                    dgvCategory.Rows.Add();
                }
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);
        }

        /// <summary>Dgv行の利用チェック</summary>
        /// <param name="iRow"></param>
        /// <param name="bEnable"></param>
        private void dgvCategory_SetEnable(int iRow, bool bEnable)
        {
            // Columns 0 to 2 are coloured directly: window and button colours when enabled,
            // Control, ScrollBar and grey text when disabled. The counter cell goes through
            // dgv_setBackColorToEnabled with one colour pair while empty and another once it holds
            // a number.
            Color clrBack = SystemColors.Window;
            Color clrBackBtn = SystemColors.ButtonFace;
            Color clrHeaderCellBack = SystemColors.WindowText;
            Color clrHeadercellFore = Color.Empty;
            Color clrCellFore = Color.Empty;

            if (!bEnable)
            {
                clrBack = SystemColors.Control;
                clrBackBtn = SystemColors.ScrollBar;

                clrHeaderCellBack = SystemColors.GrayText;
            }

            // The counter cell colours are set by dgv_setBackColorToEnabled; its colours change
            // once the cell holds a number.
            clrHeadercellFore = FORM_MAIN.COLOR_DGV_COUNTER_NON;
            clrCellFore = SystemColors.ScrollBar;

            // A read-only row blocks edits in every cell, including the otherwise editable counter
            // column.
            this.dgvCategory.Rows[iRow].ReadOnly = !bEnable;
            this.dgvCategory.Rows[iRow].Cells[0].Style.BackColor = clrBack;
            this.dgvCategory.Rows[iRow].Cells[0].Style.ForeColor = clrHeaderCellBack;
            this.dgvCategory.Rows[iRow].Cells[1].Style.BackColor = clrBackBtn;
            this.dgvCategory.Rows[iRow].Cells[1].Style.ForeColor = clrHeaderCellBack;
            this.dgvCategory.Rows[iRow].Cells[2].Style.BackColor = clrBack;
            this.dgvCategory.Rows[iRow].Cells[2].Style.ForeColor = clrHeaderCellBack;
            this.dgvCategory.Rows[iRow].Cells[3].Style.ForeColor = clrHeaderCellBack;

            if (dgvCategory.Rows[iRow].Cells[3].Value != null &&
                dgvCategory.Rows[iRow].Cells[3].Value.ToString().Length > 0)
            {
                clrHeadercellFore = SystemColors.Window;
                clrCellFore = SystemColors.Control;
            }
            clsGuiUtil.dgv_setBackColorToEnabled(dgvCategory.Rows[iRow].Cells[3], bEnable, clrHeadercellFore, clrCellFore);
        }

        /// <summary>Dgvの利用チェック</summary>
        private void dgvCategory_SetEnable()
        {
            Color clrBack = SystemColors.Window;
            Color clrGrid = SystemColors.Control;
            Color clrHeadercellFore = SystemColors.WindowText;

            if (!m_bDgvEnable)
            {
                clrBack = SystemColors.Control;
                clrGrid = SystemColors.ControlLight;
                clrHeadercellFore = SystemColors.GrayText;
            }

            // Disabling the control blocks all clicks; the colour changes below only make that
            // visible.
            this.dgvCategory.Enabled = m_bDgvEnable;
            dgvCategory.EnableHeadersVisualStyles = false;
            dgvCategory.BackgroundColor = clrBack;
            dgvCategory.GridColor = clrGrid;
            dgvCategory.ColumnHeadersDefaultCellStyle.BackColor = clrBack;
            dgvCategory.ColumnHeadersDefaultCellStyle.ForeColor = clrHeadercellFore;

            // Rows are fixed at four, Dark to Background; each row's state combines the grid flag
            // with its own lock.
            dgvCategory_SetEnable(0, GetDgvCategoryEnable(0));
            dgvCategory_SetEnable(1, GetDgvCategoryEnable(1));
            dgvCategory_SetEnable(2, GetDgvCategoryEnable(2));
            dgvCategory_SetEnable(3, GetDgvCategoryEnable(3));
        }

        /// <summary>Dgv情報の設定</summary>
        private void dgvCategory_SetAll(bool bDef = false)
        {
            clsCategoryDataInfo CInfo = null;

            clsGuiUtil.BeginUpdate(this.dgvCategory);
            for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
            {
                CInfo = GetCategoryDataToDgvRow(ii);
                // カテゴリーの必須チェック
                if (CInfo == null)
                {
                    // A missing category is created with its type and a two-digit Id from its
                    // position, so row 2 gets "03".
                    emFileCategory emCat = GetFileCategoryToDgvRow(ii);
                    CInfo = new clsCategoryDataInfo();
                    CInfo.Category = emCat;
                    CInfo.Id = clsCommonUtil.getDisitNumPadding((ii + 1).ToString(), "0", 2);
                    m_cCategoryData.SetCategoryDataInfo(emCat, CInfo, 0);
                }
                dgvCategory_Set(ii, CInfo, bDef);
            }
            dgvCategory_SetEnable();
            clsGuiUtil.EndUpdate(this.dgvCategory);
        }

        /// <summary>Dgvの行情報の設定</summary>
        /// <param name="iRowIdx"></param>
        private void dgvCategory_Set(int iRowIdx, clsCategoryDataInfo cCategory, bool bDef = false)
        {
            // An out-of-range row is ignored instead of throwing.
            if (iRowIdx < 0 || iRowIdx >= dgvCategory.Rows.Count)
            {
                return;
            }

            string sCategory = DEF_STR;
            string sFileNum = DEF_STR;
            string sNo = DEF_STR;

            // Category text, file count and counter number come from the category object,
            // replacing the DEF_STR defaults whenever the row is in range.
            sCategory = cCategory.GetCategoryStr(false, true);
            sFileNum = cCategory.FileCount.ToString();
            sNo = cCategory.CounterNo;

            // Column 1 shows the label Entry on the button that opens the image dialog.
            this.dgvCategory.Rows[iRowIdx].Cells[1].Value = "Entry";
            this.dgvCategory.Rows[iRowIdx].Cells[0].Value = sCategory;
            this.dgvCategory.Rows[iRowIdx].Cells[0].ReadOnly = true;
            this.dgvCategory.Rows[iRowIdx].Cells[2].Value = sFileNum;
            this.dgvCategory.Rows[iRowIdx].Cells[2].ReadOnly = true;
            this.dgvCategory.Rows[iRowIdx].Cells[3].Value = sNo;
            // 本管理はReadOnlyでない設定になっている

        }

        /// <summary>
        /// Changing a counter number marks the category as no longer loaded from a dat file, so a
        /// later counter-file entry does not lock its row.
        /// </summary>
        private void dgvCategory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int iVal = (int)emCategoryColumn.CounterFile;

            if (e.ColumnIndex == iVal)
            {
                // 指定したらカウンター番号列はObjectColorにするルールとなった
                clsGuiUtil.dgv_setBackColorToValue(dgvCategory[e.ColumnIndex, e.RowIndex], Color.White, FORM_MAIN.COLOR_DGV_COUNTER_NON);

                clsCategoryDataInfo cInfo = GetCategoryDataToDgvRow(e.RowIndex);
                if (cInfo != null)
                {
                    cInfo.FileLoad = false;
                    m_cCategoryData.SetCategoryDataInfo(cInfo.Category, cInfo, 0);
                }
            }
        }

        /// <summary>Dgvのカテゴリーセルクリック</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int iCol = e.ColumnIndex;
            switch (iCol)
            {
                case (int)emCategoryColumn.Button:
                    // Locked rows ignore the button, so their dat-loaded files cannot be replaced.
                    if (e.RowIndex >= 0 && m_arrDgvRowEnable[e.RowIndex])
                    {
                        string sErr = "";
                        if (CheckAddCategoryFile(ref sErr))
                        {
                            dgvCategoryColButton_Click(e.RowIndex);
                        }
                        else
                        {
                            clsCommonUtil.showMsg(sErr, 0);
                        }
                    }
                    break;
                // Clicking a counter cell also clears FileLoad, so a later counter file entry does
                // not lock that row.
                case (int)emCategoryColumn.CounterFile:
                    clsCategoryDataInfo cInfo = GetCategoryDataToDgvRow(e.RowIndex);
                    if (cInfo != null)
                    {
                        cInfo.FileLoad = false;
                        m_cCategoryData.SetCategoryDataInfo(cInfo.Category, cInfo, 0);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// カテゴリー列でのBtnクリック時のイベント
        /// </summary>
        /// <param name="iIndex"></param>
        private void dgvCategoryColButton_Click(int iIndex)
        {
            bool bFil = false;

            bFil = EntryImageFile(iIndex);

            // The category is read again because EntryImageFile may have replaced its files.
            clsCategoryDataInfo cInfo = GetCategoryDataToDgvRow(iIndex);
            if (cInfo != null)
            {
                if (bFil)
                {
                    // The count is taken from the entries: for HDF each data-list index counts as
                    // one.
                    dgvCategory.Rows[iIndex].Cells[(int)emCategoryColumn.FileNum].Value = cInfo.Files.Length.ToString();

                    if (this._IsHdfData)
                    {
                        // hdfはデータリストがPython側にあるので、そちらからDataGirdviewに設定する
                        clsEigerEntryFile[] arrFile = ConvEigerEntryFileToString(cInfo.Files);
                        dgvEigerFile_SetAll(this.dgvImageEiger, arrFile);
                    }
                    else
                    {
                        // hdf以外はListBoxに情報を登録する
                        clsGuiUtil.lstFile_SetItem(this.lstImageFile, cInfo.Files, true);
                    }
                    // The count label uses the number of entries, also for HDF where each index is
                    // one entry.
                    clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, cInfo.Files.Length, false);
                }
            }
        }

        /// <summary>CounterファイルDGVのクリア</summary>
        private void dgvCategory_ConterFileClear()
        {
            for (int ii = 0; ii < dgvCategory.Rows.Count; ii++)
            {
                // Uses an empty string rather than null, and dgvCategory_SetEnable treats both as
                // unset.
                dgvCategory.Rows[ii].Cells[3].Value = "";
            }
        }

        /// <summary>CounterファイルDGVのセット</summary>
        private void dgvCategory_CounterFileSet()
        {
            // Column 3 becomes a combo column whose items are built from the current counter list.
            string[] arrNo = clsImgAggrPrj.clsGuiUtil.getCounterCmbItemArr(m_arrCounterFile.ToArray());
            clsImgAggrPrj.clsGuiUtil.dgv_setCmbItem(dgvCategory, arrNo, 3, "CounterFile", 75, FORM_MAIN.COLOR_DGV_COUNTER_NON);
        }

        /// <summary>DataGridViewのKeyDown時処理</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete acts as the Delete button, with its confirmation prompt.
                btnCategoryDelete_Click(sender, e);
            }
        }

        /// <summary>セル変更時のファイル情報表示</summary>
        private void dgvCategory_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvCategory.CurrentCell != null)
            {
                // Both image views are cleared first, so a row change does not leave the previous
                // row's files on screen.
                this.lstImageFile.Items.Clear();
                clsGuiUtil.dgv_Clear(dgvImageEiger);

                int iIndex = dgvCategory.CurrentCell.RowIndex;
                clsCategoryDataInfo cInfo = null;
                cInfo = GetCategoryDataToDgvRow(iIndex);
                // bErr stays true only when the row has no category; a category without files
                // shows 0 without the error state.
                bool bErr = true;
                int iFile = 0;

                if (cInfo != null)
                {
                    bErr = false;
                    if (cInfo.Files != null)
                    {
                        iFile = cInfo.Files.Length;
                        if (this._IsHdfData)
                        {
                            // hdfはデータリストがPython側にあるので、そちらからDataGirdviewに設定する
                            clsEigerEntryFile[] arrFile = ConvEigerEntryFileToString(cInfo.Files);
                            dgvEigerFile_SetAll(this.dgvImageEiger, arrFile);
                        }
                        else
                        {
                            // hdf以外はListBoxに情報を登録する
                            clsGuiUtil.lstFile_SetItem(this.lstImageFile, cInfo.Files, true);
                        }
                    }
                }
                // falseでもOKにすることで　0 Filesと表示するようにした現状
                clsImgAggrPrj.clsGuiUtil.lblFileNum_SetText(this.lblFileNum, this.lstImageFile, iFile, bErr);
            }
        }

        // 色分け表示のためのハンドラ追加　親クラスで共通化

        /// <summary>カテゴリーセル描画時　色設定（一覧の描画時）</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_CellPainting(
            object sender,
            DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.RowIndex >= 0)
            {
                // Copies the painted cell colours into the row's selection colours, so a selected
                // row looks like an unselected one.
                dgv.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = e.CellStyle.BackColor;
                dgv.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>カテゴリーセル描画時　枠設定（一覧の描画時）</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_RowPostPaint(
            object sender,
            DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentRow != null &&
                e.RowIndex == dgv.CurrentRow.Index)
            {
                // Draws a 2-pixel navy frame around the current row, from the row header edge to
                // the end of the last visible column.
                Pen pen = new Pen(Color.Navy, 2);
                int startX = 0;
                if (dgv.RowHeadersVisible) { startX = dgv.RowHeadersWidth; } // HeaderCell表示時の描画位置
                // The top line sits one pixel below the row's top and the bottom line on its last
                // pixel, inside the row bounds.
                int top = e.RowBounds.Top + 1;
                // The border's right edge follows the visible column widths minus the horizontal
                // scroll, so it stays aligned while scrolling.
                int right = startX + dgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - dgv.HorizontalScrollingOffset;
                e.Graphics.DrawLine(pen, startX, top, right, top);
                e.Graphics.DrawLine(pen, startX, top, startX, top + e.RowBounds.Height - 1);
                e.Graphics.DrawLine(pen, right, top, right, top + e.RowBounds.Height - 1);
                top = e.RowBounds.Top + e.RowBounds.Height - 1;
                e.Graphics.DrawLine(pen, startX, top, right, top);
            }
        }

        #endregion CounterDGV Event

        #region Eiger DGV

        /// <summary>
        /// Separates the file, data-list and index fields in an HDF entry string; every split and
        /// join in this form uses it.
        /// </summary>
        const char ENTRY_TAB = '\t';

        /// <summary>Eiger用DGVの情報設定</summary>
        /// <param name="dgv"></param>
        /// <param name="files"></param>
        private void dgvEigerFile_SetAll(DataGridView dgv, clsEigerEntryFile[] files)
        {
            clsGuiUtil.BeginUpdate(dgv);
            clsGuiUtil.dgv_Clear(dgv);
            if (files != null)
            {
                for (int ii = 0; ii < files.Length; ii++)
                {
                    for (int jj = 0; jj < files[ii].Datalists.Count; jj++)
                    {
                        // One grid row per data list, showing the bare file name, the data list
                        // and its index count; a list with indexes 0, 1 and 2 shows 3.
                        dgv.Rows.Add();
                        dgv.Rows[dgv.Rows.Count - 1].Cells[(int)emEigerColumn.File].Value = clsCommonUtil.getFileName(files[ii].File);
                        dgv.Rows[dgv.Rows.Count - 1].Cells[(int)emEigerColumn.Datalist].Value = files[ii].Datalists[jj].Datalist;
                        dgv.Rows[dgv.Rows.Count - 1].Cells[(int)emEigerColumn.Num].Value = string.Format("{0}", files[ii].Datalists[jj].Indexes.Count);
                    }
                }
            }
            clsGuiUtil.EndUpdate(dgv);
            clsGuiUtil.dgv_ClearSelection(dgv);
        }
        #endregion Eiger DGV

        #region DragDropEvent

        /// <summary>ファイルTextBOxのDropEvent</summary>
        private void txtFile_DragDrop(object sender, DragEventArgs e)
        {
            TextBox txt = (TextBox)sender;

            string sExt = ".dat";
            emFileCategory emCat = emFileCategory.None;
            // FileDrop data is an array of the dropped paths.
            string[] strFile = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            m_sBeforeEnter = "";
            // Exactly one dropped file is accepted; a drop of several files does nothing.
            if (strFile.Length == 1)
            {
                switch (txt.Name)
                {
                    case "txtAirFile":
                        emCat = emFileCategory.Air;
                        break;
                    case "txtCellFile":
                        emCat = emFileCategory.Cell;
                        break;
                    case "txtBackgroundFile":
                        emCat = emFileCategory.Background;
                        break;
                    default:
                        break;
                }
                if (txt != null)
                {
                    m_sBeforeEnter = txt.Text.Trim();
                    // Dropping the same path again is ignored. A new path must pass
                    // CheckDatFileEntry before the text box is changed.
                    if (!m_sBeforeEnter.Equals(strFile[0]))
                    {
                        string sErr = "";
                        if (!CheckDatFileEntry(emCat, strFile[0], ref sErr))
                        {
                            clsCommonUtil.showMsg(sErr, 0);
                            return;
                        }

                        clsGuiUtil.txtFile_DragDrop(txt, strFile, sExt);
                    }

                    // m_sBeforeEnter is cleared on normal exit but not on the early error return
                    // above.
                    m_sBeforeEnter = "";
                }
            }
        }

        /// <summary>ディレクトリTextBOxのDropEvent</summary>
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            string[] strFile = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            clsGuiUtil.txtDir_DragDrop(txt, strFile);
        }

        #endregion

        /// <summary>各ファイル入力のTextchanged</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            Label lbl = null;
            int iRow = -1;
            emProcessUnit emUnit = emProcessUnit.None;

            emFileCategory emCat = emFileCategory.None;
            // A sender without a matching name leaves iRow at -1, and indexing m_arrDgvRowEnable
            // with it would throw.
            switch (txt.Name)
            {
                case "txtAirFile":
                    lbl = this.lblAirUnit;
                    iRow = (int)emCategoryRow.Air;
                    emCat = emFileCategory.Air;
                    break;
                case "txtCellFile":
                    lbl = this.lblCellUnit;
                    iRow = (int)emCategoryRow.Cell;
                    emCat = emFileCategory.Cell;
                    break;
                case "txtBackgroundFile":
                    lbl = this.lblBackUnit;
                    iRow = (int)emCategoryRow.Background;
                    emCat = emFileCategory.Background;
                    break;
                default:
                    break;
            }

            // The trimmed text must name an existing file to change the category or the row lock.
            string sVal = txt.Text.Trim();
            if (clsImgAggrPrj.clsCommonUtil.chkFileExists(sVal))
            {
                // An existing file that is not .dat leaves the row lock as it was and resets the
                // unit label to DEF_STR.
                if (clsImgAggrPrj.clsCommonUtil.chkFileExists(sVal) &&
                    clsImgAggrPrj.clsCommonUtil.checkFileExtension(sVal, ".dat"))
                {
                    clsDatFile cDatFile = new clsDatFile();
                    clsCategoryDataInfo COldCategory = null;
                    clsCategoryDataInfo CCategory = null;
                    // dat  読み込みチェック
                    if (cDatFile.LoadDatFile(sVal))
                    {
                        // The unit shown next to the box comes from the dat file.
                        emUnit = cDatFile.Unit;
                        COldCategory = m_cCategoryData.GetCategoryDataInfo(emCat);
                        if (COldCategory != null)
                        {
                            // Clones the old category so the counter number, Id and unit survive
                            // the new file list.
                            CCategory = COldCategory.Clone();
                            CCategory.Id = COldCategory.Id;
                            CCategory.Category = COldCategory.Category;
                            CCategory.UnitName = COldCategory.UnitName;
                            CCategory.FileLoad = true;
                            CCategory.SetFile(cDatFile.ImageFiles);
                            CCategory.CounterFile = COldCategory.CounterFile;
                            CCategory.SetChAveInfo(cDatFile.Ch);

                            clsCounterFileInfo cCounterFileInfo = m_cCategoryData.GetCounterFileInfo(COldCategory.CounterFile, emCounterFileSearch.Number);
                            if (cCounterFileInfo == null)
                            {
                                CCategory.CounterNo = "";
                            }
                            else
                            {
                                CCategory.CounterNo = cCounterFileInfo.No;
                            }

                        }
                        m_cCategoryData.SetCategoryDataInfo(emCat, CCategory, 0);
                    }

                    string sErrRet = "";
                    // Read back so the row shows what is stored, which is still the old category
                    // when the dat failed to load.
                    CCategory = m_cCategoryData.GetCategoryDataInfo(emCat);
                    // Locks the row when CheckCategoryDataEnableRow returns false: the counter is
                    // already in the list, or the dat has channel data. A missing file unlocks it.
                    m_arrDgvRowEnable[iRow] = CheckCategoryDataEnableRow(sVal, emCat, ref sErrRet);
                    this.dgvCategory_Set(iRow, CCategory);
                }
            }
            else
            {
                m_arrDgvRowEnable[iRow] = true;
            }
            // The row's look is refreshed from the grid flag and the lock just set.
            dgvCategory_SetEnable(iRow, GetDgvCategoryEnable(iRow));
            if (lbl != null)
            {
                this.lblUnit_SetText(lbl, emUnit);
            }
            txt = null;
            lbl = null;
        }

        #endregion Event

    }
}
