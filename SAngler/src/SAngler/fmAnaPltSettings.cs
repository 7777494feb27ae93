/*
 * Settings dialog for a plot window that runs in one of five modes (plot range, scale, data
 * output, result output or image capture), shows only the panel for that mode and sizes itself
 * around it. The constructor copies the caller's settings, lays out and resets every panel, wires
 * the events and then loads the incoming values into the controls. On a double-log plot, X values
 * are shown as log10. The shared Entry button picks a routine by mode. That routine validates the
 * inputs, writes the edited fields into a cloned settings object, hands a clone of it to the
 * parent form's m_cSettingInfo and closes with DialogResult.OK. Close returns Cancel and leaves
 * the parent untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmAnaPltSettings : Form
    {
        #region 構造体

        /// <summary>
        /// 設定画面情報
        /// </summary>
        private struct stFrmInfo
        {
            /// <summary>
            /// 設定種類
            /// </summary>
            public emSettingMode    emMode;

            /// <summary>
            /// フォーム幅
            /// </summary>
            public int              iWidth;

            /// <summary>
            /// タイトル
            /// </summary>
            public string           sTitle;

            /// <summary>
            /// ボタンキャプション
            /// </summary>
            public string           sBtnCaption;
        }

        #endregion

        #region 定数

        /// <summary>
        /// デフォルトの文字列
        /// </summary>
        private const string DEF_STR = "---";   

        #endregion

        #region 変数

        /// <summary>
        /// 画面情報
        /// </summary>
        private stFrmInfo[] m_arrFrmSetting = new stFrmInfo[6];

        /// <summary>
        /// firla open直後の設定値
        /// </summary>
        private clsSettingInfo  m_cDefSetting = new clsSettingInfo();

        /// <summary>
        /// Working copy that the entry routines edit. It starts as a clone of the incoming
        /// settings, so fields the current mode does not touch keep their incoming values when it
        /// is passed back.
        /// </summary>
        private clsSettingInfo  m_cRetSetting = new clsSettingInfo();

        /// <summary>
        /// デバッグモード
        /// </summary>
        private bool            m_bDebug;

        /// <summary>
        /// Chosen mode. It indexes m_arrFrmSetting, picks the visible panel in Init and picks the
        /// entry routine in btnEntry_Click.
        /// </summary>
        private emSettingMode   m_emMode;

        /// <summary>
        /// 出力対象
        /// </summary>
        private string          m_sOutputType = "";

        /// <summary>
        /// 対数変換
        /// </summary>
        private bool            m_bDoubleLog;

        /// <summary>
        /// データの値範囲
        /// </summary>
        private double[]        m_arrDataRange;

        /// <summary>
        /// 親フォーム
        /// </summary>
        private fmAnaPlt        FRM_PARENT = null;

        /// <summary>
        /// Extensions offered by the capture save dialog; each one becomes one filter pair, in this
        /// order.
        /// </summary>
        private string[]        ARR_IMG_TYPE = new string[] { ".jpg", ".png", ".bmp" };

        /// <summary>
        /// Items of the information-position combo box. The selected index is what is stored as
        /// iCapInfoSpace, so 0 means Top and 1 means Bottom.
        /// </summary>
        private string[]        ARR_INFO_SPACE = new string[] { "Top", "Bottom" };

        private string[]        ARR_OUTPUT_FILE_CLASS = new string[] { "_ln", "_kra", "_gui" };

        private string[]        ARR_OUTPUT_INDIV_LABEL = new string[] { "I", "Sigma", "Ln_I", "Ln_Sigma", 
                                                            "I_Org", "Sigma_Org", "Ln_I_Org", "Ln_Sigma_Org"};

        /// <summary>
        /// Two rows of twelve column labels, each row read as four X/value/error triples. The rows
        /// differ only in whether the second and fourth triples use Ln or I*Q2 names.
        /// </summary>
        private string[,]       OUTPUT_INDIV_LABEL = new string[,] { 
            { "X", "I", "Sig", "X", "LnI", "LnI_Sig",   "X", "I_ana", "Sig_ana", "X", "LnI_ana", "LnI_Sig_ana" },
            { "X", "I", "Sig", "X", "I*Q2", "I*Q2_Sig", "X", "I_ana", "Sig_ana", "X", "I*Q2_ana", "I*Q2_Sig_ana" }
        };

        #endregion

        #region 初期設定

        /// <summary>
        /// オブジェクトのインスタンスを生成します。
        /// </summary>
        public fmAnaPltSettings(fmAnaPlt fmPrt,
                                emSettingMode emMode,
                                clsSettingInfo cDef,
                                double[] arrDataRange,
                                string sOutputType,
                                bool bDoubleLog,
                                bool debug = false)
        {
            // The designer controls must exist before anything below sets their properties or
            // handlers.
            this.InitializeComponent();

            // Parent form; PassParentSettingInfo writes the result directly into its
            // m_cSettingInfo field.
            this.FRM_PARENT = fmPrt;                                // 生成元

            // 選択されたアイテム（スペクトル）情報
            this.m_emMode             = emMode;                     // モード
            this.m_bDebug             = debug;                      // デバッグモード
            // Kept by reference and only read in this form. It supplies the initial control
            // values, the reset ranges and the capture aspect ratio.
            this.m_cDefSetting          = cDef;                     // firla open直後の設定値
            // Edits are written to the object returned by Clone, not to m_cDefSetting.
            this.m_cRetSetting          = cDef.Clone();             // 返却用
            // The data values are copied into a new array, so later changes to the caller's array
            // do not change the nearest-value lookup in GetDataToApprox.
            this.m_arrDataRange         = new double[arrDataRange.Length];                      // データの値範囲
            Array.Copy(arrDataRange, this.m_arrDataRange, arrDataRange.Length);
            this.m_sOutputType        = sOutputType;                // 出力対象
            this.m_bDoubleLog         = bDoubleLog;                 // 対数変換

            // Tooltip設定
            ttpBtn.InitialDelay = 1000;
            // Together with the one-second initial delay, the tooltip also waits one second before
            // reshowing, stays up ten seconds and shows even while the form is inactive.
            ttpBtn.ReshowDelay  = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways   = true;
            ttpBtn.SetToolTip(this.btnOutputBrowse, "Browse");

            // 初期化
            this.cmbCapInfoSpace.Items.AddRange(this.ARR_INFO_SPACE);       // 情報挿入位置
            // Order matters here. The combo items must exist before Load assigns SelectedIndex.
            // InitFrmInfo must fill the titles and widths before Init reads them. Init resets
            // every panel and wires the events before Load fills in the incoming values, so Load's
            // checkbox changes already run the CheckedChanged handlers.
            this.InitFrmInfo();
            this.Init();
            // Replaces the designer's tab order with the order set in SetCtrlTabIndex.
            this.SetCtrlTabIndex();
            this.Load();
        }

        /// <summary>
        /// 画面情報の初期化をします。
        /// </summary>
        private void InitFrmInfo()
        {
            // 表示情報の初期化をします。
            this.m_arrFrmSetting[(int)emSettingMode.None].emMode        = emSettingMode.None;
            // The None slot stays blank. The array has six slots indexed by the int value of each
            // mode, so every mode used here must map inside 0 to 5.
            this.m_arrFrmSetting[(int)emSettingMode.None].iWidth        = 0;
            this.m_arrFrmSetting[(int)emSettingMode.None].sTitle        = "";
            this.m_arrFrmSetting[(int)emSettingMode.None].sBtnCaption   = "";

            this.m_arrFrmSetting[(int)emSettingMode.Range].emMode       = emSettingMode.Range;
            // Each width is the mode's panel width plus 10: 300 becomes 310 here, and likewise 440
            // to 450, 330 to 340 and 400 to 410 below.
            this.m_arrFrmSetting[(int)emSettingMode.Range].iWidth       = 310;
            this.m_arrFrmSetting[(int)emSettingMode.Range].sTitle       = "Graph settings";
            this.m_arrFrmSetting[(int)emSettingMode.Range].sBtnCaption  = "Entry";

            // Both output modes share title, width and caption. They differ only in the checkbox
            // states that InitPnlOutput sets.
            this.m_arrFrmSetting[(int)emSettingMode.OutData].emMode       = emSettingMode.OutData;
            this.m_arrFrmSetting[(int)emSettingMode.OutData].iWidth       = 450;
            this.m_arrFrmSetting[(int)emSettingMode.OutData].sTitle       = "Output settings";
            this.m_arrFrmSetting[(int)emSettingMode.OutData].sBtnCaption  = "Save";

            this.m_arrFrmSetting[(int)emSettingMode.OutResult].emMode       = emSettingMode.OutResult;
            this.m_arrFrmSetting[(int)emSettingMode.OutResult].iWidth       = 450;
            this.m_arrFrmSetting[(int)emSettingMode.OutResult].sTitle       = "Output settings";
            this.m_arrFrmSetting[(int)emSettingMode.OutResult].sBtnCaption  = "Save";

            this.m_arrFrmSetting[(int)emSettingMode.Capture].emMode       = emSettingMode.Capture;
            this.m_arrFrmSetting[(int)emSettingMode.Capture].iWidth       = 340;
            this.m_arrFrmSetting[(int)emSettingMode.Capture].sTitle       = "Capture settings";
            this.m_arrFrmSetting[(int)emSettingMode.Capture].sBtnCaption  = "Save";

            this.m_arrFrmSetting[(int)emSettingMode.Scale].emMode       = emSettingMode.Scale;
            this.m_arrFrmSetting[(int)emSettingMode.Scale].iWidth       = 410;
            this.m_arrFrmSetting[(int)emSettingMode.Scale].sTitle       = "Scale settings";
            this.m_arrFrmSetting[(int)emSettingMode.Scale].sBtnCaption  = "Entry";
        }

        /// <summary>
        /// 画面内の初期化をします。
        /// </summary>
        private void Init()
        {
            // パネルおよび入力項目を非表示にする
            this.pnlRange.Visible   = false;
            // Every panel starts hidden and disabled, so the hidden ones take no input and only
            // the panel chosen below is shown and usable.
            this.pnlRange.Enabled   = false;
            this.pnlScale.Visible   = false;
            this.pnlScale.Enabled   = false;
            this.pnlOutput.Visible  = false;
            this.pnlOutput.Enabled  = false;
            this.pnlCapture.Visible = false;
            this.pnlCapture.Enabled = false;

            Panel pnl = null;
            // Only the five listed modes assign pnl. The layout code after the switch reads
            // pnl.Top, so the form must be opened with one of them.
            switch (this.m_emMode)
            {
                case emSettingMode.Range:   // 範囲指定
                    // The chosen panel moves to the top-left corner, since the designer places the
                    // panels side by side on a larger surface.
                    this.pnlRange.Left      = 0;
                    this.pnlRange.Top       = 0;
                    this.pnlRange.Visible   = true;
                    this.pnlRange.Enabled   = true;
                    pnl                     = this.pnlRange;
                    break;
                case emSettingMode.Scale:   // スケール
                    this.pnlScale.Left      = 0;
                    this.pnlScale.Top       = 0;
                    this.pnlScale.Visible   = true;
                    this.pnlScale.Enabled   = true;
                    pnl                     = this.pnlScale;
                    break;
                case emSettingMode.OutData: // 出力（データ）
                    this.pnlOutput.Left     = 0;
                    this.pnlOutput.Top      = 0;
                    this.pnlOutput.Visible  = true;
                    this.pnlOutput.Enabled  = true;
                    pnl                     = this.pnlOutput;
                    break;
                case emSettingMode.OutResult:   // 出力（処理結果）
                    // Result output reuses the data output panel. Its different checkbox states
                    // are applied in InitPnlOutput.
                    this.pnlOutput.Left     = 0;
                    this.pnlOutput.Top      = 0;
                    this.pnlOutput.Visible  = true;
                    this.pnlOutput.Enabled  = true;
                    pnl                     = this.pnlOutput;
                    break;
                case emSettingMode.Capture: // 画像キャプチャ
                    this.pnlCapture.Left    = 0;
                    this.pnlCapture.Top     = 0;
                    this.pnlCapture.Visible = true;
                    this.pnlCapture.Enabled = true;
                    pnl                     = this.pnlCapture;
                    break;
                default:
                    break;
            }

            // Title and Entry caption come from the mode table, for example "Output settings" and
            // "Save" for both output modes.
            this.Text                   = this.m_arrFrmSetting[(int)this.m_emMode].sTitle;
            this.btnEntry.Text          = this.m_arrFrmSetting[(int)this.m_emMode].sBtnCaption;

            // OKボタン、CANCELボタンの補正値
            int offsetY = pnl.Top + pnl.Height + 5;
            // offsetY puts the buttons 5 px below the panel; for the range panel (Top 0, Height
            // 165) that gives 170. Save sits at the left edge, and Close is right-aligned 10 px
            // inside the panel's right edge.
            this.btnEntry.Top   = offsetY;
            this.btnEntry.Left  = 5;
            this.btnClose.Top   = offsetY;
            this.btnClose.Left  = pnl.Left + pnl.Width - (btnClose.Width + 10);
            pnl                 = null;

            // フォームの高さを調整する
            int x = offsetY + this.btnEntry.Height + 43;
            // Height is offsetY plus the button height plus 43 px, which must also cover the title
            // bar and border because Form.Height is the outer height. For the range panel that is
            // 170 + 23 + 43 = 236.
            this.Width  = this.m_arrFrmSetting[(int)this.m_emMode].iWidth;
            this.Height = x;

            // 各イベント割り当て
            this.InitEvent();

            // 各パネルのコントロールを初期化
            this.InitPnlRange();
            // All four panels are reset whatever the mode; Load then overwrites their values from
            // the incoming settings.
            this.InitPnlScale();
            this.InitPnlCapture();
            this.InitPnlOutput();
        }

        /// <summary>
        /// Wires this form's handlers; it must run once, since a second call would attach every
        /// handler again. Numeric boxes share clsGuiUtil's enter and leave handlers, except the
        /// image-size and scale boxes, whose own leave handlers call clsGuiUtil.ntb_Leave first and
        /// then do their own work.
        /// </summary>
        private void InitEvent()
        {
            this.btnRngReset.Click              += new EventHandler(this.btnRngReset_Click);
            this.btnOutputBrowse.Click          += new EventHandler(this.btnOutputBrowse_Click);
            this.btnSclReset.Click              += new EventHandler(this.btnSclReset_Click);
            this.btnEntry.Click                 += new EventHandler(this.btnEntry_Click);
            this.btnClose.Click                 += new EventHandler(this.btnClose_Click);

            this.ntbRngLtY.Enter                += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbRngLtY.Leave                += new EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbRngStY.Enter                += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbRngStY.Leave                += new EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbRngLtX.Enter                += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbRngLtX.Leave                += new EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbRngStX.Enter                += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbRngStX.Leave                += new EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbCapImgHeight.Enter          += new EventHandler(clsGuiUtil.control_Enter);
            // Leaving either image-size box can recompute the other to keep the stored aspect
            // ratio; see ntbImgScale_Leave.
            this.ntbCapImgHeight.Leave          += new EventHandler(this.ntbImgScale_Leave);
            this.ntbCapImgWidth.Enter           += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbCapImgWidth.Leave           += new EventHandler(this.ntbImgScale_Leave);
            this.ntbSclRangeLt.Enter            += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbSclRangeLt.Leave            += new EventHandler(this.ntbSclRange_Leave);
            this.ntbSclRangeSt.Enter            += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbSclRangeSt.Leave            += new EventHandler(this.ntbSclRange_Leave);

            this.ckbCapInfo.CheckedChanged      += new EventHandler(ckbCapInfo_CheckedChanged);
            this.ckbOutputCollect.CheckedChanged += new EventHandler(ckbOutputCollect_CheckedChanged);

            this.txtOutputCollect.Enter          += new EventHandler(clsGuiUtil.control_Enter);
            this.txtOutputCollect.Leave          += new EventHandler(clsGuiUtil.control_Leave);

            this.txtOutput.Enter                += new EventHandler(clsGuiUtil.control_Enter);
            this.txtOutput.Leave                += new EventHandler(clsGuiUtil.control_Leave);
            this.txtOutput.DragEnter            += new DragEventHandler(clsGuiUtil.control_DragEnter);
            // Dropping a folder onto the output path box fills it through txtDir_DragDrop.
            this.txtOutput.DragDrop             += new DragEventHandler(this.txtDir_DragDrop);

            // Runs cleanup when the dialog closes, whichever button closed it.
            this.FormClosed                     += new FormClosedEventHandler(fmAnaPltSettings_FormClosed);
        }

        /// <summary>
        /// In OutResult mode the individual-file option is locked off and single-file output is
        /// preselected, with its file-name box enabled. In OutData mode both options start
        /// unchecked, and the name box stays disabled until One file is checked.
        /// </summary>
        public void InitPnlOutput()
        {
            bool bEnabled   = true;
            bool bCollect   = false;
            if (this.m_emMode.Equals(emSettingMode.OutResult))
            {
                bEnabled    = false;
                bCollect    = true;
            }

            this.ckbOutputIndiv.Checked  = false;
            this.ckbOutputIndiv.Enabled  = bEnabled;
            this.ckbOutputCollect.Checked   = bCollect;
            this.ckbOutputCollect.Enabled   = true;
            this.txtOutputCollect.Enabled   = bCollect;
        }

        private void InitPnlCapture()
        {
            // Limits are the decimal extremes and decimals are 0, so the size boxes take any whole
            // number. CheckEntryCapture rejects only a zero width or height.
            this.ntbCapImgWidth.Maximum     = decimal.MaxValue;
            this.ntbCapImgWidth.Minimum     = decimal.MinValue;
            this.ntbCapImgWidth.DecimalPlaces = 0;
            this.ntbCapImgWidth.Increment     = 1;
            this.ntbCapImgWidth.Value         = 0;

            this.ntbCapImgHeight.Maximum        = decimal.MaxValue;
            this.ntbCapImgHeight.Minimum        = decimal.MinValue;
            this.ntbCapImgHeight.DecimalPlaces  = 0;
            this.ntbCapImgHeight.Increment      = 1;
            this.ntbCapImgHeight.Value          = 0;
        }

        private void InitPnlRange()
        {
            // Limits are opened to the full decimal range so any loaded value fits. Values keep
            // eight decimal places, and the arrows step by 0.01 (decimal 1 with scale 2).
            this.ntbRngStX.Maximum          = decimal.MaxValue;
            this.ntbRngStX.Minimum          = decimal.MinValue;
            this.ntbRngStX.DecimalPlaces    = 8;
            this.ntbRngStX.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbRngStX.Value            = 0;

            this.ntbRngLtX.Maximum          = decimal.MaxValue;
            this.ntbRngLtX.Minimum          = decimal.MinValue;
            this.ntbRngLtX.DecimalPlaces    = 8;
            this.ntbRngLtX.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbRngLtX.Value            = 0;

            this.ntbRngStY.Maximum          = decimal.MaxValue;
            this.ntbRngStY.Minimum          = decimal.MinValue;
            this.ntbRngStY.DecimalPlaces    = 8;
            this.ntbRngStY.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbRngStY.Value            = 0;

            this.ntbRngLtY.Maximum          = decimal.MaxValue;
            this.ntbRngLtY.Minimum          = decimal.MinValue;
            this.ntbRngLtY.DecimalPlaces    = 8;
            this.ntbRngLtY.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbRngLtY.Value            = 0;

            // Both plot types start off; Load checks them from the incoming plot type.
            this.ckbRngPltLine.Checked      = false;
            this.ckbRngPltDot.Checked       = false;
        }

        private void InitPnlScale()
        {
            // Same limits, precision and 0.01 step as the range boxes.
            this.ntbSclRangeSt.Maximum          = decimal.MaxValue;
            this.ntbSclRangeSt.Minimum          = decimal.MinValue;
            this.ntbSclRangeSt.DecimalPlaces    = 8;
            this.ntbSclRangeSt.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbSclRangeSt.Value            = 0;

            this.ntbSclRangeLt.Maximum          = decimal.MaxValue;
            this.ntbSclRangeLt.Minimum          = decimal.MinValue;
            this.ntbSclRangeLt.DecimalPlaces    = 8;
            this.ntbSclRangeLt.Increment        = new decimal(1, 0, 0, false, 2);     // 0.01ずつ
            this.ntbSclRangeLt.Value            = 0;

            this.rdbSclPeak.Checked = false;
            this.rdbSclRange.Checked = false;

            // The labels show the data value nearest to each scale box, or DEF_STR. They stay
            // hidden unless in debug mode, yet btnSclEntryClick still reads their text as the
            // stored range.
            this.lblSclRangeSt.Text = DEF_STR;
            this.lblSclRangeLt.Text = DEF_STR;
            this.lblSclRangeSt.Visible = this.m_bDebug;
            this.lblSclRangeLt.Visible = this.m_bDebug;
        }

        #endregion

        #region 処理

        /// <summary>
        /// 初期表示
        /// </summary>
        private void Load()
        {
            // グラフ表示の初期化
            double minX = this.m_cDefSetting.cRngStart.X;
            double maxX = this.m_cDefSetting.cRngLast.X;
            // On a double-log plot the X boxes hold log10 values: a range of 0.01 to 100 shows as
            // -2 to 2, and a non-positive bound shows as 0 because its log is undefined. The entry
            // routines raise 10 to the box values to convert back. Y is never converted.
            if (this.m_bDoubleLog)
            {
                if (minX > 0)
                    minX = Math.Log10(minX);
                else
                    minX = 0;

                if (maxX > 0)
                    maxX = Math.Log10(maxX);
                else
                    maxX = 0;
            }
            // Arguments go in the order minX, minY, maxX, maxY.
            this.ntbRng_SetValue(minX, 
                                 this.m_cDefSetting.cRngStart.Y,
                                 maxX,
                                 this.m_cDefSetting.cRngLast.Y);

            // Line maps to the Line checkbox, plus Marker when bRngPltMark is set. Point maps to
            // Marker alone. Any other chart type leaves both unchecked, so CheckEntryRange will
            // ask for a plot type.
            if (this.m_cDefSetting.emRngPltType.Equals(SeriesChartType.Line))
            {
                this.ckbRngPltLine.Checked = true;
                if (this.m_cDefSetting.bRngPltMark)
                    this.ckbRngPltDot.Checked = true;
            }
            else if (this.m_cDefSetting.emRngPltType.Equals(SeriesChartType.Point))
            {
                this.ckbRngPltDot.Checked = true;
            }

            // 規格化の初期化
            minX = this.m_cDefSetting.cSclRange.Min;
            // The scale range gets the same log10 conversion as the plot range above.
            maxX = this.m_cDefSetting.cSclRange.Max;
            if (this.m_bDoubleLog)
            {
                if (minX > 0)
                    minX = Math.Log10(minX);
                else
                    minX = 0;

                if (maxX > 0)
                    maxX = Math.Log10(maxX);
                else
                    maxX = 0;
            }
            this.ntbSclRange_SetValue(minX,
                                      maxX);
            // Calling the leave handler directly fills the nearest-data labels for the loaded
            // values, since no focus change has happened yet.
            this.ntbSclRange_Leave(this.ntbSclRangeSt, null);
            this.ntbSclRange_Leave(this.ntbSclRangeLt, null);

            // Axis caption for the scale range, built from the output type passed by the caller.
            this.lblSclAxisX.Text = this.m_sOutputType + ":";

            // Fit mode 0 selects peak normalization and 1 selects range normalization. Any other
            // value leaves both unselected, so CheckEntryScale will ask for a type.
            if (this.m_cDefSetting.iSclFitMode == 0)
            {
                this.rdbSclRange.Checked = false;
                this.rdbSclPeak.Checked = true;
            }
            else if (this.m_cDefSetting.iSclFitMode == 1)
            {
                this.rdbSclPeak.Checked = false;
                this.rdbSclRange.Checked = true;
            }

            // 出力ファイルの初期化
            this.txtOutput.Text                  = this.m_cDefSetting.sOutPath;

            // 画像キャプチャファイルの初期化
            this.ckbCapInfo.Checked             = this.m_cDefSetting.bCapInfo;
            // Needs the items added in the constructor. iCapInfoSpace must be -1, 0 or 1, because
            // ComboBox throws on any other index.
            this.cmbCapInfoSpace.SelectedIndex  = this.m_cDefSetting.iCapInfoSpace;
            this.ckbCapScale.Checked            = this.m_cDefSetting.bCapScale;
            this.ntbCapImgWidth.Value           = this.m_cDefSetting.iCapImgWidth;
            this.ntbCapImgHeight.Value          = this.m_cDefSetting.iCapImgHeight;
        }

        /// <summary>
        /// TabIndex is relative to each control's parent container, so the counter restarts at 0
        /// for every group of siblings: the top-level panels and buttons, then the contents of each
        /// group box and panel in turn.
        /// </summary>
        private void SetCtrlTabIndex()
        {
            int i = 0;
            this.pnlRange.TabIndex          = i++;
            this.pnlScale.TabIndex          = i++;
            this.pnlCapture.TabIndex        = i++;
            this.pnlOutput.TabIndex         = i++;
            this.btnEntry.TabIndex          = i++;
            this.btnClose.TabIndex          = i++;

            // グラフ範囲
            i = 0;
            this.grpRngPltType.TabIndex     = i++;
            this.grpRngPltRange.TabIndex    = i++;
            i = 0;
            this.ckbRngPltLine.TabIndex     = i++;
            this.ckbRngPltDot.TabIndex      = i++;
            i = 0;
            this.ntbRngStX.TabIndex         = i++;
            this.ntbRngLtX.TabIndex         = i++;
            this.ntbRngStY.TabIndex         = i++;
            this.ntbRngLtY.TabIndex         = i++;
            this.btnRngReset.TabIndex       = i++;

            i = 0;
            this.rdbSclPeak.TabIndex        = i++;
            this.rdbSclRange.TabIndex       = i++;
            this.grpSclRange.TabIndex       = i++;
            i = 0;
            this.ntbSclRangeSt.TabIndex     = i++;
            this.ntbSclRangeLt.TabIndex     = i++;
            this.btnSclReset.TabIndex       = i++;
            i = 0;
            this.pnlOutBrowse.TabIndex      = i++;
            this.ckbOutputIndiv.TabIndex    = i++;
            this.ckbOutputCollect.TabIndex  = i++;
            this.txtOutputCollect.TabIndex  = i++;

            i = 0;
            this.txtOutput.TabIndex         = i++;
            this.btnOutputBrowse.TabIndex   = i++;

            // 画像キャプチャファイルの初期化
            i = 0;
            this.ckbCapInfo.TabIndex        = i++;
            this.pnlCapInfo.TabIndex        = i++;
            this.ntbCapImgWidth.TabIndex    = i++;
            this.ntbCapImgHeight.TabIndex   = i++;
            this.ckbCapScale.TabIndex       = i++;
                // The combo box is the only control in pnlCapInfo given an index; the label beside
                // it is not.
                i = 0;
            this.cmbCapInfoSpace.TabIndex   = i++;
        }

        /// <summary>
        /// ディレクトリ選択画面起動
        /// </summary>
        private bool SelectFolder(string sTitle, string sDefDir, ref string sRetPath)
        {
            // Cleared first, so a cancelled dialog leaves the caller with an empty string.
            sRetPath = "";

            bool bReg = false;
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath         = sDefDir;
            dialog.Description          = sTitle;
            dialog.ShowNewFolderButton  = true;

            // Only OK returns true together with the selected path; any other result returns
            // false.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                sRetPath    = dialog.SelectedPath;
                bReg        = true;
            }

            // The dialog is created locally and is not in components, so it is disposed here.
            dialog.Dispose();
            dialog      = null;

            return bReg;
        }

        /// <summary>
        /// 親クラスの設定情報クラスに設置情報を登録
        /// </summary>
        private void PassParentSettingInfo(clsSettingInfo cData)
        {
            // The parent's field receives the object returned by Clone, not m_cRetSetting itself.
            if (this.FRM_PARENT.m_cSettingInfo == null)
                this.FRM_PARENT.m_cSettingInfo = new clsSettingInfo();

            this.FRM_PARENT.m_cSettingInfo = cData.Clone();
        }

        /// <summary>
        /// 指定の値に最も近いデータの値を返します
        /// </summary>
        private double GetDataToApprox(double dApprox)
        {
            // Linear scan for the data value nearest to dApprox. For [1, 2, 3] and 2.4 it returns
            // 2. The strict less-than keeps the earlier value on a tie: 1.5 returns 1. An empty
            // array returns NaN.
            double dRet     = double.NaN;
            double dDefVal  = 0;
            double dDefDiff = double.MaxValue;
            for (int i = 0; i < this.m_arrDataRange.Length; i++)
            {
                dDefVal = Math.Abs(this.m_arrDataRange[i] - dApprox);
                if (dDefVal < dDefDiff)
                {
                    dRet    = this.m_arrDataRange[i];
                    dDefDiff = dDefVal;
                }
            }
            return dRet;
        }
        #endregion

        #region 実行系処理

        /// <summary>
        /// Range-mode entry: validates, reads the four boxes, converts X back from log10 on a
        /// double-log plot, records the plot type and bounds, and returns them to the parent.
        /// </summary>
        private void btnRngEntryClick()
        {
            string sErrMsg  = "";
            if (!this.CheckEntryRange(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                // On an error the dialog stays open with focus on the range panel.
                this.pnlRange.Focus();
                return;
            }

            // 入力値で反映値を設定
            double minX     = decimal.ToDouble(this.ntbRngStX.Value);
            double maxX     = decimal.ToDouble(this.ntbRngLtX.Value);
            double minY     = decimal.ToDouble(this.ntbRngStY.Value);
            double maxY     = decimal.ToDouble(this.ntbRngLtY.Value);
            if (this.m_bDoubleLog)
            {
                // Undoes the log10 display: a box value of 2 becomes an X bound of 100.
                minX = Math.Pow(10, minX);
                maxX = Math.Pow(10, maxX);
            }

            // Line checked gives Line, with markers when Marker is also checked. Marker alone
            // gives Point. CheckEntryRange has already rejected the case with neither checked.
            SeriesChartType emType = SeriesChartType.Line;
            bool            bMark = false;
            if (this.ckbRngPltLine.Checked)
            {
                if (this.ckbRngPltDot.Checked)
                    bMark = true;
            }
            else if (this.ckbRngPltDot.Checked)
            {
                emType = SeriesChartType.Point;
            }

            this.m_cRetSetting.emRngPltType  = emType;
            this.m_cRetSetting.bRngPltMark   = bMark;
            // The bounds are stored as float, so they keep about seven significant digits.
            this.m_cRetSetting.cRngStart     = new PointF((float)minX, (float)minY);
            this.m_cRetSetting.cRngLast      = new PointF((float)maxX, (float)maxY);
            // The scale range is also overwritten with the linear X bounds of the new plot range.
            this.m_cRetSetting.cSclRange     = new clsDblRange(minX, maxX);

            // 返すデータのセット
            this.PassParentSettingInfo(this.m_cRetSetting);

            // 正常終了
            this.DialogResult   = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 画面キャプチャ画面
        /// </summary>
        private void btnCapEntryClick()
        {
            // Capture-mode entry: validates the size and info position, asks for confirmation,
            // asks for an image file name and stores the capture settings. Declining either prompt
            // returns without changing anything.
            string sMsg     = "";
            string sErrMsg  = "";
            if (!this.CheckEntryCapture(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                return;
            }

            // 入力値の確認
            string sInfoSpaceName   = (this.cmbCapInfoSpace.SelectedItem != null) ? this.cmbCapInfoSpace.SelectedItem.ToString() : DEF_STR;
            // The casts drop any fraction, though DecimalPlaces is 0 for these boxes. The
            // info-space name above falls back to DEF_STR when nothing is selected, which
            // validation allows only while ckbCapInfo is unchecked.
            int iWidth              = (int)this.ntbCapImgWidth.Value;
            int iHeight             = (int)this.ntbCapImgHeight.Value;

            sMsg        = "Capture the Graph under the following conditions?" + "\r\n" + "\r\n";
            sMsg        += "- Information space: [ " + sInfoSpaceName + " ]" + "\r\n";
            sMsg        += "- Image size: [ Width= " + iWidth + " Height= " + iHeight + " ]" + "\r\n";

            // A No answer stops before the save dialog opens.
            if (clsCommonUtil.showMsg(sMsg, 3) == DialogResult.No)
                return;

            // 保存先選択
            string sFilter          = "";
            string sFile            = "";
            string sTitle           = "";
            string sDefDir          = "";
            // Builds "jpg file(*.jpg)|*.jpg|png file(*.png)|*.png|bmp file(*.bmp)|*.bmp", adding
            // the separator only between pairs.
            for (int i = 0; i < ARR_IMG_TYPE.Length; i++)
            {
                string sExt             = this.ARR_IMG_TYPE[i].Replace(".", "");
                if (sFilter.Length > 0)
                    sFilter += "|";

                sFilter += sExt + " file(*" + this.ARR_IMG_TYPE[i] + ")|*" + this.ARR_IMG_TYPE[i];
            }
            sTitle      = "Capture screen plot";
            sDefDir     = "";
            sFile       = clsGuiUtil.getSaveFile(sFilter,
                                                 sFile,
                                                 sTitle,
                                                 sDefDir,
                                                 "");
            // An empty name means no file was chosen; nothing is stored and the dialog stays open.
            if (sFile.Length == 0)
                return;

            // 登録
            this.m_cRetSetting.bCapInfo      = this.ckbCapInfo.Checked;
            // The combo index is stored even when ckbCapInfo is unchecked, in which case it may be
            // -1.
            this.m_cRetSetting.iCapInfoSpace = this.cmbCapInfoSpace.SelectedIndex;
            this.m_cRetSetting.iCapImgWidth  = iWidth;
            this.m_cRetSetting.iCapImgHeight = iHeight;
            this.m_cRetSetting.sCapFile      = sFile;

            // 返すデータのセット
            this.PassParentSettingInfo(this.m_cRetSetting);

            // 正常終了
            this.DialogResult   = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 保存処理ボタンイベントの実装
        /// </summary>
        private void btnOutEntryClick()
        {
            // Output-mode entry, shared by OutData and OutResult: validates, stores the folder,
            // the two output choices and the single-file name, then returns them.
            string sErrMsg  = "";
            if (!this.CheckEntryOutput(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                return;
            }

            // 登録
            this.m_cRetSetting.sOutPath     = clsCommonUtil.chkPathEnd(this.txtOutput.Text.Trim());
            this.m_cRetSetting.bOutIndiv    = this.ckbOutputIndiv.Checked;
            this.m_cRetSetting.bOutCollect  = this.ckbOutputCollect.Checked;
            this.m_cRetSetting.sOutCollect  = this.txtOutputCollect.Text.Trim();

            // 返すデータのセット
            this.PassParentSettingInfo(this.m_cRetSetting);

            // 正常終了
            this.DialogResult   = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Scale-mode entry: validates, confirms, then stores the fit mode and the nearest-data
        /// range shown in the labels.
        /// </summary>
        private void btnSclEntryClick()
        {
            string sMsg     = "";
            string sErrMsg  = "";
            if (!this.CheckEntryScale(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                return;
            }

            // 入力値で反映値を設定
            int iSclMode    = 0;
            string sMode    = "";
            // Radio buttons in one group exclude each other, and CheckEntryScale has ensured one
            // is checked, so exactly one branch applies.
            if (this.rdbSclPeak.Checked)
            {
                iSclMode    = 0;
                sMode       = "Peak fit";
            }
            if (this.rdbSclRange.Checked)
            {
                iSclMode    = 1;
                sMode       = "Range fit";
            }

            // 確認
            sMsg        = "Scale at the specified settings?" + "\r\n";
            sMsg        += "- Scale mode: [ " + sMode + " ]" + "\r\n";
            // The message shows the box values as typed, which are log10 values on a double-log
            // plot.
            sMsg        += "- Range: [ " + this.ntbSclRangeSt.Value.ToString() + " - " + this.ntbSclRangeLt.Value.ToString() + " ]" + "\r\n";

            if (clsCommonUtil.showMsg(sMsg, 3) == DialogResult.No)
                return;


            this.m_cRetSetting.iSclFitMode       = iSclMode;

            // 規格化位置
            this.ntbSclRange_Leave(this.ntbSclRangeSt, null);
            this.ntbSclRange_Leave(this.ntbSclRangeLt, null);

            // The stored range is the nearest actual data values from the labels, not the typed
            // values. A label left at DEF_STR fails TryParse and yields 0.
            double minSclRx     = 0;
            double maxSclRx     = 0;
            double.TryParse(this.lblSclRangeSt.Text, out minSclRx);
            double.TryParse(this.lblSclRangeLt.Text, out maxSclRx);
            this.m_cRetSetting.cSclRange     = new clsDblRange(minSclRx, maxSclRx);

            // 返すデータのセット
            this.PassParentSettingInfo(this.m_cRetSetting);

            // 正常終了
            this.DialogResult   = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region 入力チェック

        /// <summary>
        /// 入力チェック
        /// </summary>
        private bool CheckEntryRange(ref string retErr)
        {
            // Collects every problem found into one message, which the caller shows in a single
            // box.
            retErr      = "";
            bool bReg   = true;

            // 入力値で反映値を設定
            double minX     = decimal.ToDouble(this.ntbRngStX.Value);
            double maxX     = decimal.ToDouble(this.ntbRngLtX.Value);
            double minY     = decimal.ToDouble(this.ntbRngStY.Value);
            double maxY     = decimal.ToDouble(this.ntbRngLtY.Value);
            // X is converted back to linear so it can be compared with the linear reset range
            // below.
            if (this.m_bDoubleLog)
            {
                minX = Math.Pow(10, minX);
                maxX = Math.Pow(10, maxX);
            }

            // グラフ描画
            if (!this.ckbRngPltLine.Checked && !this.ckbRngPltDot.Checked)
            {
                bReg    = false;
                retErr  += "- Please select the plot type." + "\r\n";
            }

            // 範囲
            if (((maxX <= minX)) || ((maxY <= minY)))
            {
                // Equal bounds are rejected as well as reversed ones.
                bReg    = false;
                retErr  += "- Maximum value and the minimum value is invalid." + "\r\n";
            }
            else
            {
                // X is rejected only when the entered range lies wholly outside the reset range.
                // With a reset range of 0 to 10, input 12 to 20 fails because minX exceeds 10,
                // while 5 to 20 passes because it overlaps.
                if ((maxX < this.m_cDefSetting.cDefResetRangeStart.X) || (minX > this.m_cDefSetting.cDefResetRangeLast.X))
                {
                    bReg    = false;
                    retErr  += "- Range of the X-axis is invalid." + "\r\n";
                }

                // Y uses non-strict comparisons, so a range that only touches the reset range at
                // one edge is rejected. For example, maxY equal to the reset start Y fails.
                if ((maxY <= this.m_cDefSetting.cDefResetRangeStart.Y) || (minY >= this.m_cDefSetting.cDefResetRangeLast.Y))
                {
                    bReg    = false;
                    retErr  += "- Range of the Y-axis is invalid." + "\r\n";
                }

                // 狭すぎる範囲が入っていたら警告
                double subX  = maxX - minX;
                // A span below 1e-6 on either axis is rejected. For example, 1.0 to 1.0000005
                // gives log10(5e-7), about -6.3.
                double subY  = maxY - minY;

                if ((subX > 0) && (subY > 0))
                {
                    double sqrX = Math.Log10(subX);
                    double sqrY = Math.Log10(subY);
                    if ((sqrX < -6) || (sqrY < -6))
                    {
                        bReg    = false;
                        retErr  += "- Input range is too narrow." + "\r\n";
                    }
                }
                else
                {
                    bReg    = false;
                    retErr  = "";
                }
            }

            if (!bReg)
            {
                // The general header is prepended to the itemized lines only when something
                // failed.
                retErr  = "Input value is invalid." + "\r\n" + retErr;
            }
            return bReg;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        private bool CheckEntryCapture(ref string retErr)
        {
            // Rejects a zero width or height, and requires an information position whenever
            // information output is checked.
            retErr      = "";
            bool bReg   = true;

            // 幅・高さ
            int iWidth  = (int)this.ntbCapImgWidth.Value;
            int iHeight     = (int)this.ntbCapImgHeight.Value;
            if ((iWidth == 0) || (iHeight == 0))
            {
                bReg    = false;
                retErr  += "- Please specify the image size." + "\r\n";
            }

            // 上下への情報
            if (this.ckbCapInfo.Checked && this.cmbCapInfoSpace.SelectedIndex == -1)
            {
                bReg    = false;
                retErr  += "- Please select the information position." + "\r\n";
            }

            if (!bReg)
            {
                retErr  = "Input value is invalid." + "\r\n" + retErr;
            }
            return bReg;
        }
        /// <summary>
        /// 入力チェック
        /// </summary>
        private bool CheckEntryOutput(ref string retErr)
        {
            // The folder must pass chkDirExists, at least one output method must be chosen, and
            // single-file output needs a name that passes chkSaveFile, whose own message is added
            // to the list.
            retErr      = "";
            bool bReg   = true;

            // 出力先
            string sPath = "";

            // データフォルダ
            sPath = this.txtOutput.Text.Trim();
            if (!clsCommonUtil.chkDirExists(sPath))
            {
                bReg    = false;
                retErr  += "- Input path is invalid." + "\r\n";
            }

            if (!this.ckbOutputIndiv.Checked && !this.ckbOutputCollect.Checked)
            {
                bReg    = false;
                retErr  += "- Please select the output method." + "\r\n";
            }

            if (this.ckbOutputCollect.Checked)
            {
                // sPath is reused here to hold the single-file name.
                sPath = this.txtOutputCollect.Text.Trim();
                if (sPath.Length == 0)
                {
                    bReg    = false;
                    retErr  += "- Please enter the output file name." + "\r\n";
                }
                else
                {
                    string sMsg = "";
                    if (!clsCommonUtil.chkSaveFile(sPath, ref sMsg))
                    {
                        bReg    = false;
                        retErr  += "- " + sMsg + "\r\n";
                    }
                }
            }

            if (!bReg)
            {
                retErr  = "Input value is invalid." + "\r\n" + retErr;
            }
            return bReg;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        private bool CheckEntryScale(ref string retErr)
        {
            // Requires a scaling type, then compares the two boxes. maxRx reads the start box and
            // minRx the end box, so a start above the end is rejected. Equal values pass, which is
            // how a single point is chosen.
            retErr      = "";
            bool bReg   = true;

            if (!this.rdbSclPeak.Checked && !this.rdbSclRange.Checked)
            {
                bReg        = false;
                retErr  += "- Please select the scaling type." + "\r\n";
            }
            else
            {
                double maxRx = decimal.ToDouble(this.ntbSclRangeSt.Value);
                double minRx = decimal.ToDouble(this.ntbSclRangeLt.Value);

                // 上下限の入れ替え
                if (maxRx > minRx)
                {
                    bReg        = false;
                    retErr      = "";
                    retErr      += "- Maximum value and the minimum value is invalid." + "\r\n";
                }
            }

            if (!bReg)
            {
                retErr  = "Input value is invalid." + "\r\n" + retErr;
            }
            return bReg;
        }
        #endregion

        #region イベント処理

        private void fmAnaPltSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops this form's reference to the data copy and then forces a full garbage
            // collection.
            this.m_arrDataRange = null;

            System.GC.Collect();
        }

        /// <summary>
        /// 画像サイズ_フォーカスが外れたとき
        /// </summary>
        private void ntbImgScale_Leave(object sender, EventArgs e)
        {
            // The shared handler runs first, then the other size box is recomputed if the rate is
            // fixed.
            clsGuiUtil.ntb_Leave(sender, e);

            if (this.ckbCapScale.Checked)
            {
                int iWidth  = (int)this.ntbCapImgWidth.Value;
                int iHeight = (int)this.ntbCapImgHeight.Value;
                string sName = ((Control)sender).Name;
                switch (sName)
                {
                    case "ntbCapImgWidth":
                        // The box is identified by its Name. Height = round(ratio × width): with a
                        // ratio of 0.75, a width of 800 gives a height of 600.
                        iHeight = (int)Math.Round(this.m_cDefSetting.dCapImgRaito * iWidth);
                        this.ntbCapImgHeight.Value = iHeight;
                        break;
                    case "ntbCapImgHeight":
                        // The inverse: with a ratio of 0.75, a height of 600 gives a width of 800.
                        iWidth  = (int)Math.Round((double)iHeight / this.m_cDefSetting.dCapImgRaito);
                        this.ntbCapImgWidth.Value = iWidth;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts the box value to linear on a double-log plot, finds the nearest data value and
        /// shows it in the matching label. It also runs directly from Load, from the scale reset
        /// and from the scale entry, which is why e may be null.
        /// </summary>
        private void ntbSclRange_Leave(object sender, EventArgs e)
        {
            clsGuiUtil.ntb_Leave(sender, e);

            NumericUpDown ntb   = ((NumericUpDown)sender);
            double tv       = decimal.ToDouble(ntb.Value);
            // A log10 box value of 1.5 becomes about 31.6 before the lookup.
            if (this.m_bDoubleLog)
                tv = Math.Pow(10, tv);

            double rv       = 0;
            string sVal     = DEF_STR;
            // The label keeps DEF_STR unless both the typed value and the nearest data value pass
            // checkDoubleValueEnable. For example, an empty data array makes the lookup return
            // NaN.
            if (clsCommonUtil.checkDoubleValueEnable(tv))
            {
                rv = this.GetDataToApprox(tv);
                if (clsCommonUtil.checkDoubleValueEnable(rv))
                {
                    sVal    = rv.ToString();
                }
            }

            // The label is chosen by the control's Name, so renaming the boxes would stop the
            // labels from updating.
            string sName = ((NumericUpDown)sender).Name;
            switch (sName)
            {
                case "ntbSclRangeSt":
                    this.lblSclRangeSt.Text = sVal;
                    break;
                case "ntbSclRangeLt":
                    this.lblSclRangeLt.Text = sVal;
                    break;
            }
        }

        /// <summary>
        /// 特定出力フォルダーチェック変更
        /// </summary>
        private void ckbOutputCollect_CheckedChanged(object sender, EventArgs e)
        {
            // The file-name box is usable only while single-file output is checked.
            this.txtOutputCollect.Enabled = this.ckbOutputCollect.Checked;
        }

        /// <summary>
        /// 情報を付けるチェック
        /// </summary>
        private void ckbCapInfo_CheckedChanged(object sender, EventArgs e)
        {
            // The information-position panel is usable only while information output is checked.
            this.pnlCapInfo.Enabled = this.ckbCapInfo.Checked;
        }

        /// <summary>
        /// "実行"アクションをイベント処理中で発生させます。
        /// </summary>
        /// <param name="sender">オブジェクトからイベントが発生するソースが入ります。</param>
        /// <param name="e">e が入ります。</param>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            // None does nothing, and both output modes share one routine.
            switch (this.m_emMode)
            {
                case emSettingMode.None:        // 設定なし
                    break;
                case emSettingMode.Range:       // 範囲指定
                    this.btnRngEntryClick();
                    break;
                case emSettingMode.Scale:       // スケール
                    this.btnSclEntryClick();
                    break;
                case emSettingMode.OutData:     // 出力（データ）
                case emSettingMode.OutResult:   // 出力（処理結果）
                    this.btnOutEntryClick();
                    break;
                case emSettingMode.Capture:     // 画像キャプチャ
                    this.btnCapEntryClick();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// "キャンセル"アクションをイベント処理中で発生させます。
        /// </summary>
        /// <param name="sender">オブジェクトからイベントが発生するソースが入ります。</param>
        /// <param name="e">e が入ります。</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The parent's settings stay as they were, because only the entry routines call
            // PassParentSettingInfo.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnRngReset_Click(object sender, EventArgs e)
        {
            // Restores the default reset range, not the values loaded on open, with the same log10
            // display conversion for X. Y is used as stored.
            double minX = this.m_cDefSetting.cDefResetRangeStart.X;
            double maxX = this.m_cDefSetting.cDefResetRangeLast.X;
            if (this.m_bDoubleLog)
            {
                if (minX > 0)
                    minX = Math.Log10(minX);
                else
                    minX = 0;

                if (maxX > 0)
                    maxX = Math.Log10(maxX);
                else
                    maxX = 0;
            }
            this.ntbRng_SetValue(minX,
                                 this.m_cDefSetting.cDefResetRangeStart.Y,
                                 maxX,
                                 this.m_cDefSetting.cDefResetRangeLast.Y);
        }

        private void btnSclReset_Click(object sender, EventArgs e)
        {
            // The scale boxes are reset to the X bounds of the default reset range, and their
            // nearest-data labels are refreshed afterwards.
            double minX = this.m_cDefSetting.cDefResetRangeStart.X;
            double maxX = this.m_cDefSetting.cDefResetRangeLast.X;
            if (this.m_bDoubleLog)
            {
                if (minX > 0)
                    minX = Math.Log10(minX);
                else
                    minX = 0;

                if (maxX > 0)
                    maxX = Math.Log10(maxX);
                else
                    maxX = 0;
            }
            this.ntbSclRange_SetValue(minX,
                                      maxX);
            this.ntbSclRange_Leave(this.ntbSclRangeSt, null);
            this.ntbSclRange_Leave(this.ntbSclRangeLt, null);
        }

        /// <summary>
        /// パスボタンを踏んだらフォルダ選択ダイアログ表示
        /// </summary>
        private void btnOutputBrowse_Click(object sender, EventArgs e)
        {
            string sPath = "";
            // The folder dialog starts at the current text; a cancelled dialog leaves the text
            // unchanged.
            if (this.SelectFolder("Select the data folder.", this.txtOutput.Text.Trim(), ref sPath))
            {
                this.txtOutput.Text = sPath;
            }
        }

        /// <summary>
        /// 設定値を表示画面に反映する
        /// </summary>
        private void ntbRng_SetValue(double dMinX, double dMinY, double dMaxX, double dMaxY)
        {
            // X軸
            this.ntbRngStX.Value = (decimal)clsCommonUtil.getRoundNumeric(dMinX, ntbRngStX.DecimalPlaces, 2);
            // Values are rounded to the box's eight decimal places. Start boxes pass 2 and end
            // boxes pass 1 as the last argument of getRoundNumeric.
            this.ntbRngLtX.Value = (decimal)clsCommonUtil.getRoundNumeric(dMaxX, ntbRngLtX.DecimalPlaces, 1);

            // Y軸
            this.ntbRngStY.Value = (decimal)clsCommonUtil.getRoundNumeric(dMinY, ntbRngStY.DecimalPlaces, 2);
            this.ntbRngLtY.Value = (decimal)clsCommonUtil.getRoundNumeric(dMaxY, ntbRngLtY.DecimalPlaces, 1);
        }

        /// <summary>
        /// 設定値を表示画面に反映する
        /// </summary>
        private void ntbSclRange_SetValue(double dMin, double dMax)
        {
            // 規格化
            this.ntbSclRangeSt.Value = (decimal)clsCommonUtil.getRoundNumeric(dMin, ntbRngStX.DecimalPlaces, 2);
            // The place count is read from range boxes, which InitPnlRange also sets to 8, the
            // same as the scale boxes.
            this.ntbSclRangeLt.Value = (decimal)clsCommonUtil.getRoundNumeric(dMax, ntbRngStY.DecimalPlaces, 1);
        }

        #region ドラッグアンドドロップ

        /// <summary>
        /// Output DragDrop
        /// </summary>
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            TextBox txtPath     = (TextBox)sender;
            // The dropped items arrive as an array of paths; clsGuiUtil decides what ends up in
            // the box.
            string[] sPaths     = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            clsGuiUtil.txtDir_DragDrop(txtPath, sPaths);
        }

        #endregion

        #endregion
    }
}
