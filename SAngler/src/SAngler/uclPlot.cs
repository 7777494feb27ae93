/*
 * Implements a plot user control that holds a main chart, an excerpt chart, detail and formula
 * panels, scroll bars and a file table. The constructor records both charts' designer sizes and
 * binds the owning fmMain. Init must follow it, because Init reads that form's colours, places
 * every panel and group box at fixed coordinates, then calls InitMain and InitExcerpt to reset the
 * charts, scroll bars and excerpt input, and finally clears the table and the axis labels. Y
 * values, and X values when LOG_MODE_X is set, are treated as base-10 exponents: SetMainScaleParam
 * raises them with 10^v for display, and the scroll reset methods scale them by 100 into integer
 * scroll ranges. SetGrpMode takes a mode and subtract type of the kind GetPlotMode produces and
 * shows the matching formula group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq.Expressions;

using clsImgAggrPrj;

using System.Windows.Forms.DataVisualization.Charting;
using static System.Math;
using static SAngler.clsPlot;

namespace SAngler
{
  using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

  /// <summary> Plot画面 <see cref="UserControl" />
  /// <para>Notes：</para>
  /// <list type="number">
  ///   <item><description>Plotメイン画面用のCtrlです。</description></item>
  ///   <item><description>初期設定クラス<see cref="clsSetup" />を使用しています。</description></item>
  /// </list>
  /// </summary>
  public partial class uclPlot : UserControl
  {

    /* ----- 定数 ----- */
    #region ■ 定 数

    /// <summary>画面サイズ Width</summary>
    private const int MINE_WIDTH = 635;
    /// <summary>画面サイズ Height</summary>
    private const int MINE_HEIGHT = 660;
    /// <summary>詳細表示パネル　Width</summary>
    private const int PANEL_GRAPHDETAILS_WIDTH = 606;
    /// <summary>詳細表示パネル　Height</summary>
    private const int PANEL_GRAPHDETAILS_HEIGHT = 90;
    /// <summary>グラフ領域Height</summary>
    private const int CHTMAIN_HEIGHT = 330;
    /// <summary>画像平均計算Height</summary>
    private const int GRPAVECAL_HEIGHT = 63;
    /// <summary>グラフ領域Top</summary>
    private const int CHTMAIN_TOP = 96;
    /// <summary>グラフ領域Top(平均、差分非表示時)</summary>
    private const int CHTMAIN_NON_TOP = 33;
    /// <summary>グラフ直線範囲表示Top</summary>
    private const int PNLCHTRANGE_TOP = 69;
    /// <summary>グラフ直線範囲表示Top(平均、差分非表示時)</summary>
    private const int PNLCHTRANGE_NON_TOP = 3;
    /// <summary>詳細情報エリアLeft</summary>
    private const int GRPINFO_LEFT = 6;
    /// <summary>詳細情報エリアTop</summary>
    private const int GRPINFO_TOP = 2;
    /// <summary>算出式①１行目位置調整のためのTop</summary>
    private const int SUB1_FORMULA1_TOP = 19;
    /// <summary>算出式①２行目位置調整のためのTop</summary>
    private const int SUB1_FORMULA2_TOP = 39;
    /// <summary>算出式１</summary>
    private const string SUB1_FORMULA = "I(export) = (1/CF) * [{ I(Sample) * Multi } - { I(Background) * Multi }]";
    /// <summary>算出式２（１行目）</summary>
    private const string SUB2_FORMULA_1 = "deltaI = [ ( I sample&&cell / T sample&&cell ) - ( I cell / T cell ) ]";
    /// <summary>算出式２（２行目）</summary>
    private const string SUB2_FORMULA_2 = "- Phi [ ( I background&&cell / T background&&cell ) - ( I cell / T cell ) ]";
    /// <summary>算出式２注釈</summary>
    private const string SUB2_ANNOTATION = "* T = Transmittance";
    /// <summary>算出式３（１行目）</summary>
    private const string SUB3_FORMULA1 = "I(export) = (1/CF) * [{ I(Samp) * Multi / T(Samp) } - { I(Back) * Multi / T(Back) }]";
    /// <summary>算出式３注釈</summary>
    private const string SUB3_FORMULA2 = "* T = Transmittance";
    /// <summary>パネル表示アニメーション速度ミリ秒単位</summary>
    private const int PANEL_OPENCLOSE_ANIMATION_SEC = 100;
    /// <summary>パネル表示アニメーションコマ数</summary>
    private const int PANEL_OPENCLOSE_ANIMATION_NUM = 10;
    /// <summary>Scroll最大値</summary>
    private const int PLOT_MAX = 100;
    /// <summary>未設定時の表示文字</summary>
    private const string DEF_STR = "---";
    /// <summary>標準フォントサイズ</summary>
    private const int DEF_FONT_SIZE = 9;
    /// <summary>アクティブ時フォントサイズ</summary>
    private const int ACT_FONT_SIZE = 12;
    /// <summary>最小値</summary>
    private const double DBL_MIN = 1e-15;
    /// <summary>拡大率 最小値</summary>
    private const double PLOT_SCALE_MIN = 1d;
    /// <summary>拡大率 最大値</summary>
    private const double PLOT_SCALE_MAX = double.MaxValue;

    #endregion

    #region ■ enum,struct

    /// <summary>
    /// 詳細表示パネル開閉状態
    /// </summary>
    private bool m_bGraphDetailsOpen;
    /// <summary>
    /// 開閉アニメーション位置
    /// </summary>
    private int m_iOpenCloseAnimationNow = -1;

    #endregion


    /* ----- クラス変数 ----- */
    #region ■ クラス変数

    /* ---- フォーム ---- */
    /// <summary>CLASS:メインフォーム</summary>
    private fmMain FORM_MAIN;
    /// <summary> 構成ファイルクラスクラス</summary>
    clsSetup CLS_SETUP;
    /// <summary> カラーテーブル処理 </summary>
    clsColorFunc CLS_COLORTABLE = new clsColorFunc();

    /// <summary> デバッグフラグ</summary>
    private bool m_bDebug;
    /// <summary> 自動実行フラグ</summary>
    private bool m_bAutorun;

    /* ---- 平均差分切り替え ---- */
    /// <summary> 拡大表示モード</summary>
    private emPlotMode m_emPlotMode;
    /// <summary> 拡大表示差分モード</summary>
    private emSubtractType m_emSubType;
    /// <summary> 平均エリアズーム判定</summary>
    private bool m_bAreaZoomAve = false;
    /// <summary> 差分エリアズーム判定</summary>
    private bool m_bAreaZoomSub = false;

    /* ---- GRAPH ---- */
    /// <summary> GRAPH 非表示パネル使用有無 </summary>
    private bool PLOT_PNL_SCALE = false;
    /// <summary>ボタンアクティブ色</summary>
    Color BTN_ACTIVE = Color.Tomato;
    /// <summary>ボタン非アクティブ色</summary>
    Color BTN_PASSIVE = Color.Transparent;
    /// <summary>X軸ログ表示モードフラグ</summary>
    private Boolean LOG_MODE_X = true;

    /// <summary> X軸最小最大値 保持情報 </summary>
    clsDblRange MAIN_ALL_VAL_X = new clsDblRange(double.NaN, double.NaN);
    /// <summary> Y軸最小最大値 保持情報 </summary>
    clsDblRange MAIN_ALL_VAL_Y = new clsDblRange(double.NaN, double.NaN);

    /// <summary>プロット領域サイズ（ピクセル：電卓上のポインタ）</summary>
    PointF PLOT_MAIN_AREA;  	 	   /// Main       MAX
    /// <summary>
    /// Size of chtExcerpt as set by the designer, captured in the constructor before Init moves or
    /// resizes anything.
    /// </summary>
    PointF PLOT_EXCERPT_AREA;          /// Excerpt    MAX

    /// <summary>グラフ初期位置</summary>
    bool m_bInsert = false;            /// false : 初期表示整形

    /// <summary> チャート情報 </summary>
    public clsPlot PLOT_MAIN_AVE = new clsPlot();       /// Main plot[0..avg]
    public clsPlot PLOT_MAIN_SUB = new clsPlot();       /// Main plot[1..sub]

    /// <summary> 抜き出したデータ </summary>
    public clsPlotEx PLOT_EX_AVE = new clsPlotEx();     /// 抜き出したデータ[0]
    public clsPlotEx PLOT_EX_SUB = new clsPlotEx();     /// 抜き出したデータ[1]

    /// <summary> キーマッピング：マウスドラッグ時 </summary>
    private Point LAST_MOUSE_POS = new Point();
    /// <summary> マウスドラッグ時の前回移動値 </summary>
    private Point START_MS_CAP_POS = new Point();

    /// <summary>
    /// True only while a mouse drag capture is in progress; the two capture points below hold the
    /// drag's corners.
    /// </summary>
    bool FLG_MOUSE_CAP = false;    /// マウスドラッグフラグ(T:キャプチャ中 F:OFF)

    /// <summary>
    /// First capture point in chart value space; SetMainScaleParam treats its Y (and its X when
    /// LOG_MODE_X is set) as a base-10 exponent.
    /// </summary>
    PointF MS_CAP_1;               /// マウスポイント1(X,Y）
    /// <summary>
    /// Second capture point, used only when SetMainScaleParam is called with scene 2, where it
    /// forms the opposite corner of the selection.
    /// </summary>
    PointF MS_CAP_2;               /// マウスポイント2(X,Y)

    /// <summary>X軸Scrol値（ピクセル）</summary>
    PointF MAIN_PLT_AREA_PX_ST;             /// Main始点
    PointF MAIN_PLT_AREA_PX_LT;             /// Main終点
    /// <summary>抜き出しグラフY軸Scrol値（ピクセル）</summary>
    PointF EXCERPT_PLT_AREA_PX_ST;             /// Excerpt始点
    PointF EXCERPT_PLT_AREA_PX_LT;             /// Excerpt終点
    /// <summary> 範囲選択Scrol値（ピクセル） </summary>
    stChartAreaInfo m_stMainScrolAreaAve;    /// Main始点
    stChartAreaInfo m_stMainScrolAreaSub;    /// Main始点

    /// <summary>抜き出したデータY軸値</summary>
    double EXCERPT_SCL_AREA_VL_ST;        /// Excerpt始点
    double EXCERPT_SCL_AREA_VL_LT;        /// Excerpt終点

    /// <summary>Main用Scrol 最小値,最大値比較</summary>
    double MAIN_SCRL_MIN_X, MAIN_SCRL_MAX_X;
    double MAIN_SCRL_MIN_Y, MAIN_SCRL_MAX_Y;

    /// <summary>
    /// Scroll extent in scroll units, kept within the -100..100 range named by the field.
    /// </summary>
    double m_dMainScrolWidth;      /// Scrolサイズ（-100～100）Width
    double m_dMainScrolHeight;     /// Scrolサイズ（-100～100）Height

    /// <summary>
    /// -999 acts as a "no previous value" marker for the last horizontal and vertical scroll
    /// positions, and InitMain resets both to it.
    /// </summary>
    int m_iMainScrolBeforeHoriValue = -999;     /// Main Scrol用変数
    int m_iMainScrolBeforeVertValue = -999;     /// Main Scrol用変数

    double m_dMainIntervalAveX;               /// 平均軸Intervalサイズ X軸
    double m_dMainIntervalAveY;               /// 平均軸Intervalサイズ Y軸
    double m_dMainIntervalSubX;               /// 差分軸Intervalサイズ X軸
    double m_dMainIntervalSubY;               /// 差分軸Intervalサイズ Y軸

    /// <summary>
    /// Last chosen excerpt position for the average view; InitExcerpt starts it at 0.0 together
    /// with the subtract view's value below.
    /// </summary>
    double m_dPlotAveExcerpt;           /// 拡大表示選択位置（平均）
    double m_dPlotSubExcerpt;           /// 拡大表示選択位置（差分）

    /// <summary>
    /// Fixed display size for the excerpt view, set two larger than the size that is fetched.
    /// </summary>
    const int PLOT_EX_VIEW = 20;		        // 拡大表示の表示サイズ（取得サイズ+2）
    private bool m_bMoveDetails = false;
    private Point m_pMoveDetails;

    #endregion


    /* ----- コントロール ----- */
    #region ■ コントロール

    private System.Windows.Forms.Button btnListClear;
    private System.Windows.Forms.Panel pnlAction;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label lblPercent;
    private System.Windows.Forms.Label lblPltScale;
    private System.Windows.Forms.Panel pnlInformation;
    private System.Windows.Forms.Button btnInfoClose;
    private System.Windows.Forms.TextBox txtInfomation;
    private System.Windows.Forms.Button btnListRedraw;
    private System.Windows.Forms.Button btnChecked;
    private System.Windows.Forms.Button btnUnchecked;
    private System.Windows.Forms.TabControl tabPlot;
    private System.Windows.Forms.TabPage tabMain;
    private System.Windows.Forms.Label lblLog;
    private System.Windows.Forms.Label lblSet1col;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.CheckBox ckbPlotLog;
    private Chart chtMain;
    private System.Windows.Forms.TabPage tabExcerpt;
    private System.Windows.Forms.Label lblExSet1col;
    private System.Windows.Forms.Label label10;
    private Chart chtExcerpt;
    private System.Windows.Forms.NumericUpDown ntbExcVal;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Button btnExPlot;
    private System.Windows.Forms.Label lblExcerpt;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.ToolTip ttip_chkBtn;
    private System.Windows.Forms.Panel pnlPltScale;
    private System.Windows.Forms.GroupBox grpScaleY;
    private System.Windows.Forms.GroupBox grpScaleX;
    private System.Windows.Forms.Label lblScaleMaxY;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.Label lblScaleMinY;
    private System.Windows.Forms.Label lblScaleMaxX;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label lblScaleMinX;
    private System.Windows.Forms.HScrollBar sclhPlot;
    private System.Windows.Forms.VScrollBar sclvPlot;
    private System.Windows.Forms.DataGridView dgvPlotFile;
    private System.Windows.Forms.Button btnExOutput;
    private System.Windows.Forms.Panel pnlGraphDetails;
    private System.Windows.Forms.GroupBox grpSetting;
    private System.Windows.Forms.Panel pnlHidden;
    private System.Windows.Forms.Panel pnlDatAve;
    private System.Windows.Forms.Label lblAveFiles;
    private System.Windows.Forms.Label lblFileNum;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.Panel pnlSubtract;
    private System.Windows.Forms.Label lblSmpMulti;
    private System.Windows.Forms.Label lblBackMulti;
    private System.Windows.Forms.Label lblSmpConc;
    private System.Windows.Forms.Label lblSmpFile;
    private System.Windows.Forms.Label lblPsv;
    private System.Windows.Forms.Label lblBackFile;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.PictureBox pbxColorLine;
    private System.Windows.Forms.Label lblColor;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label lblSetTilts;
    private System.Windows.Forms.Label lblSetDistance;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label lblSetWL;
    private System.Windows.Forms.Label lblSetCenter;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label lblSet2col;
    private System.Windows.Forms.Label lblSetDate;
    private System.Windows.Forms.Label lblSetFile;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btnDetClose;
    private System.Windows.Forms.Timer tmOpenClose;
    private System.Windows.Forms.Panel pnlDummy;
    private System.Windows.Forms.Panel pnlChartRange;
    private System.Windows.Forms.Label lblMainRangeY;
    private System.Windows.Forms.Label lblMainHeadY;
    private System.Windows.Forms.Label lblMainRangeX;
    private System.Windows.Forms.Label lblMainHeadX;
    private System.Windows.Forms.Panel pnlInfo;
    private System.Windows.Forms.GroupBox grpAveCal;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label28;
    private System.Windows.Forms.Label label29;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Label lblDetectorName;
    private System.Windows.Forms.Label lblCenter;
    private System.Windows.Forms.Label lblTilts;
    private System.Windows.Forms.Label lblDetectorModel;
    private System.Windows.Forms.Label lblDistance;
    private System.Windows.Forms.Label lblWavelength;
    private System.Windows.Forms.Button btnLineDetails;
    private System.Windows.Forms.GroupBox grpSub2;
    private System.Windows.Forms.PictureBox pbxFormula;
    private System.Windows.Forms.Label lblCellMulti;
    private System.Windows.Forms.Label lblCellFile;
    private System.Windows.Forms.Label label33;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.Label lblPhi;
    private System.Windows.Forms.Label label32;
    private System.Windows.Forms.GroupBox grpExSetting;
    private System.Windows.Forms.Label lblExId;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label lblExY;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label lblExX;
    private System.Windows.Forms.Label lblExXHead;
    private System.Windows.Forms.Label lblExName;
    private System.Windows.Forms.Label lblExFile;
    private System.Windows.Forms.Label lbl14;
    private System.Windows.Forms.Label lbl17;
    private System.Windows.Forms.Label lblFileName;
    private System.Windows.Forms.Label lblConversionFactor;
    private System.Windows.Forms.Label label36;
    private System.Windows.Forms.GroupBox grpSub1;
    private System.Windows.Forms.Label lblFormula1;
    private System.Windows.Forms.Label lblFormula2;
    private System.Windows.Forms.Label lblProcessUnit;
    private System.Windows.Forms.Label label37;
    private System.Windows.Forms.DataGridViewCheckBoxColumn clCheck;
    private System.Windows.Forms.DataGridViewTextBoxColumn clFile;

    #endregion


    /* ----- プロパティ ----- */
    #region ■ プロパティ
    /// <summary> 平均・差分Grp選択Index</summary>
    public int PlotTabSelectIndex
    { get { return tabPlot.SelectedIndex; } }
    /// <summary> 拡大表示グラフモード</summary>
    public emPlotMode PlotMode { get { return m_emPlotMode; } }
    /// <summary> 拡大表示　差分グラフモード</summary>
    public emSubtractType SubType { get { return m_emSubType; } }

    #endregion


    /* ----- コンストラクタ関数 ----- */
    #region ■ コンストラクタ
    /// <summary>
    /// コンストラクタ_データロードフォームクラス
    /// </summary>
    public uclPlot(System.Windows.Forms.Form frm)
    {
      // Must run first so that chtMain and chtExcerpt exist before their sizes are read below.
      InitializeComponent();       /// デザイナファイル初期化

      /// プロット領域サイズ取得
      PLOT_MAIN_AREA.X = chtMain.Width;
      // Chart sizes are taken here, before Init changes the layout, so PLOT_MAIN_AREA holds the
      // designer size of the main chart.
      PLOT_MAIN_AREA.Y = chtMain.Height;

      PLOT_EXCERPT_AREA.X = chtExcerpt.Width;
      PLOT_EXCERPT_AREA.Y = chtExcerpt.Height;

      // The owner must be an fmMain; any other Form makes this cast throw InvalidCastException.
      // Init later reads FORM_MAIN's colours, so this binding has to be in place before Init runs.
      FORM_MAIN = (fmMain)frm;
      // Hooks the cleanup below, which frees the control's images and table when the control is
      // disposed.
      this.Disposed += uclPlot_Disposed;
    }

    /// <summary>
    /// Frees the two PictureBox images, which are replaced at run time, and drops the references to
    /// the setup, colour table and main form so the disposed control no longer keeps them alive.
    /// </summary>
    private void uclPlot_Disposed(object sender, EventArgs e) {
      if (pbxColorLine.Image != null) {
        pbxColorLine.Image.Dispose();
        pbxColorLine.Image = null;
      }
      if (pbxFormula.Image != null) {
        pbxFormula.Image.Dispose();
        pbxFormula.Image = null;
      }
      // The grid is disposed and nulled here; any later use of dgvPlotFile after disposal would
      // find null.
      if (dgvPlotFile != null) {
        dgvPlotFile.Dispose();
        dgvPlotFile = null;
      }
      CLS_COLORTABLE = null;
      CLS_SETUP = null;
      FORM_MAIN = null;
    }

    #endregion


    #region Init_初期化系


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="cSetUp">構成ファイルクラス</param>
    /// <param name="debug">デバッグフラグ</param>
    public void Init(clsSetup cSetUp, bool debug = false)
    {

      // Stores the flags and setup first; the layout below then depends on FORM_MAIN, which the
      // constructor set.
      m_bDebug = debug;               /// デバッグフラグ
      CLS_SETUP = cSetUp;          /// 構成ファイルクラスクラス

      /// ■ Panel初期化
      /// ① Panel サイズ
      this.Width = MINE_WIDTH;
      // Fixes the control at 635 x 660 pixels; the tab control and info panel widths below are
      // derived from this width.
      this.Height = MINE_HEIGHT;
      
      // Reads a colour from the main form, so this method fails if the constructor was given a
      // form that is not an fmMain.
      pnlInfo.BackColor = FORM_MAIN.COLOR_INFO_BACK;

      // Applies the main form's setting-string colour to every value label in the detail and
      // excerpt panels.
      InitStringColor();

      /// データー表示用：色コードクラス（Main用）
      clsColorInfo stBaseCol = new clsColorInfo(
                           (int)255, /// 赤色
                           (int)0,
                           (int)0,
                           (int)255);

      /// テーブル作成
      CLS_COLORTABLE.createColorTable(
                      (int)24,
                      (int)0, /// カラーテーブル数分割に関係なくカラー毎の開始位置を指定
                      stBaseCol);

      /// 処理割当クラス初期化
      /// 表示サイズ自動補正
      tabPlot.Width = MINE_WIDTH + 21;
      // grpSetting is fixed at 525 x 120, and grpExSetting is laid exactly on top of it with the
      // same size and position, so only one of them is meant to be shown at a time; both start
      // hidden.
      grpSetting.Width    = 525;
      grpSetting.Height   = 120;
      grpExSetting.Width  = grpSetting.Width;
      grpExSetting.Height = grpSetting.Height;
      grpExSetting.Left   = grpSetting.Left;
      grpExSetting.Top    = grpSetting.Top;
      grpSetting.Visible = false;
      grpExSetting.Visible = false;

      /// 横幅調整
      pnlInfo.Width = tabPlot.Width;

      /// 画像平均計算 グループボックス
      grpAveCal.Left = GRPINFO_LEFT;
      grpAveCal.Top = GRPINFO_TOP;
      // The average-calculation box spans the info panel minus 12 pixels (ACT_FONT_SIZE reused as
      // a margin); with a tab width of 656, it is 644 wide.
      grpAveCal.Width = pnlInfo.Width - ACT_FONT_SIZE;

      /// 平均差分計算 グループボックス
      grpSub1.Left = grpAveCal.Left;
      grpSub1.Top = grpAveCal.Top;
      grpSub1.Width = grpAveCal.Width;
      grpSub2.Left = grpAveCal.Left;
      grpSub2.Top = grpAveCal.Top;
      grpSub2.Width = grpAveCal.Width;
      grpAveCal.Visible = false;
      grpSub1.Visible = false;
      grpSub2.Visible = false;

      // The three formula boxes share one position and width, so SetGrpMode can show at most one
      // of them in the same place.
      pnlPltScale.BackColor = this.BackColor;

      /// Action用Label
      pnlAction.Left = tabPlot.Left + chtMain.Left + (chtMain.Width - pnlAction.Width) / 2;
      // Centres pnlAction over the chart in the control's coordinates, e.g. tabPlot.Left 0,
      // chtMain.Left 10, chart width 600 and panel width 200 gives Left = 0 + 10 + 200 = 210; the
      // same rule is applied to Top.
      pnlAction.Top = tabPlot.Top + chtMain.Top + (chtMain.Height - pnlAction.Height) / 2;

      pnlAction.Visible = false;

      /// 情報表示用
      pnlInformation.Left = (this.Width - pnlInformation.Width) / 2;
      // Centres the information panel in the 635 x 660 control area, then clears and hides it
      // until it is needed.
      pnlInformation.Top = (this.Height - pnlInformation.Height) / 2;
      txtInfomation.Text = ""; /// 表示内容リセット

      pnlInformation.Visible = false;
      pnlInformation.Enabled = false;

      /// 抜き出しグラフ倍率操作用
      pnlPltScale.Left = 8;
      // The excerpt scale panel is placed at a fixed position and stays hidden and disabled until
      // enabled elsewhere.
      pnlPltScale.Top = 395;

      /// 差分用
      pnlSubtract.Left = 2;
      // The subtract, average and hidden panels all sit at the same spot (Left 2, Top 12), so they
      // overlap; only pnlHidden starts visible.
      pnlSubtract.Top = ACT_FONT_SIZE;
      pnlSubtract.Visible = false;

      /// 平均用
      pnlDatAve.Left = 2;
      pnlDatAve.Top = ACT_FONT_SIZE;
      pnlDatAve.Visible = false;

      /// 非表示時
      pnlHidden.Left = 2;
      pnlHidden.Top = ACT_FONT_SIZE;
      pnlHidden.Width = pnlSubtract.Width;
      // pnlHidden copies pnlSubtract's width and is 15 pixels taller, so it fully covers the area
      // of the subtract panel.
      pnlHidden.Height = pnlSubtract.Height + 15;
      pnlHidden.Visible = true;

      pnlPltScale.Visible = false;

      pnlPltScale.Enabled = false;

      /// 抜き出しデータテーブル
      dgvPlotFile.Left = 13;
      // The file table sits at a fixed position with no row or column headers, and its first
      // column cannot be resized.
      dgvPlotFile.Top = 503;
      dgvPlotFile.Width = 590;
      dgvPlotFile.Height = 121;
      dgvPlotFile.RowHeadersVisible = false;
      dgvPlotFile.ColumnHeadersVisible = false;
      // Indexes column 0 directly, so the designer must have created at least one column before
      // Init runs.
      dgvPlotFile.Columns[0].Resizable = DataGridViewTriState.False;

      // ボタンのツールチップ
      ttip_chkBtn.InitialDelay = 1000;      // 表示までの時間
      // Tooltips appear after 1 s, reappear after 1 s and stay for 10 s, for the check, uncheck
      // and close-details buttons.
      ttip_chkBtn.ReshowDelay = 1000;       // 再表示までの時間
      ttip_chkBtn.AutoPopDelay = 10000;     // 表示時間
      ttip_chkBtn.ShowAlways = true;        // ウィンドウアクティブ時でなくても表示する
      ttip_chkBtn.SetToolTip(btnChecked, "All checked");
      ttip_chkBtn.SetToolTip(btnUnchecked, "All unchecked");
      ttip_chkBtn.SetToolTip(btnDetClose, "Close details");


      /// ▼ レイアウトここまで ★★★ 

      InitEvent();         /// イベント初期化
      // Runs after all layout assignments above, so event wiring, z-order and tab order are set up
      // on controls that are already in their final places.
      SetCtrl_ZOrder();    /// 表示位置指定
      SetTabIndex();       /// Tabの挙動の順


      /// 平均・差分コントロール 初期化
      InitMain();
      /// 抜き出しグラフ 初期化
      InitExcerpt();

      // Right-aligns lblPltScale 3 pixels before lblPercent: with lblPercent.Left 300 and a label
      // width 60, Left becomes 300 - 63 = 237.
      lblPltScale.Left = lblPercent.Left - (lblPltScale.Width + 3);

      /// 抜き出しテーブル初期化
      dgvPlotFile_Clear();

      /// 軸情報初期化
      SetMainScaleParam(0);

      // Buttonのアクティブ状態初期化
      SetBtnScaleEnabled();
    }

    /// <summary>
    /// 「拡大表示詳細」のラベルの色を設定
    /// </summary>
    private void InitStringColor() {
      //----- 拡大表示の設定 -----
      lblSet1col.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblScaleMaxX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblScaleMinX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblScaleMaxY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblScaleMinY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblDetectorName.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblDetectorModel.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblCenter.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblTilts.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblDistance.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblWavelength.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetCenter.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetTilts.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetWL.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetDistance.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSet2col.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSetDate.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblColor.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      //----- 拡大表示の明細の設定 -----
      lblCellFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblCellMulti.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblPhi.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblPsv.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblConversionFactor.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblBackFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblBackMulti.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSmpFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSmpMulti.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblSmpConc.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblFileNum.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExId.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExName.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExX.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExY.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExSet1col.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
      lblExcerpt.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
    }

    /// <summary>
    /// Mainコントロールの初期状態設定
    /// ▼プロパティ、イベント、グラフ初期化まで 
    /// </summary>
    private void InitMain()
    {
      // Sets the chart up first; the log flag, scroll bar sizes and axis range below are then
      // applied to it.
      InitPlot();                       /// グラフ初期化

      /// X軸に対数を使うか
      lblLog.Visible = LOG_MODE_X;
      // The log checkbox mirrors LOG_MODE_X but is disabled and hidden, so the X-axis log mode
      // cannot be switched from this control's UI.
      ckbPlotLog.Checked = LOG_MODE_X;
      ckbPlotLog.Enabled = false;
      ckbPlotLog.Visible = false;

      /// Scroll サイズ補正
      double dTmpWidth = System.Math.Round(chtMain.Width * 0.91);
      // Scroll bar lengths are taken as fixed fractions of the chart size: a 600-pixel-wide chart
      // gives a 546-pixel horizontal bar, and a 330-pixel-tall chart gives a 320-pixel vertical
      // bar.
      double dTmpHeight = System.Math.Round(chtMain.Height * 0.97);

      /// 差し引き分、位置修正
      double dTmpTop = System.Math.Round(chtMain.Width * 0.1);

      // Offsets the horizontal bar by 10% of the chart width minus 14 pixels; for a 600-pixel
      // chart it starts 46 pixels right of chtMain.Left.
      sclhPlot.Width = (int)dTmpWidth;
      sclhPlot.Left = chtMain.Left + (int)dTmpTop - 14;

      // This height is temporary; SetGrpMode later sets the vertical bar's top and height equal to
      // the chart's.
      sclvPlot.Height = (int)dTmpHeight;

      // Puts both scroll bars in a 0..100 range and hides them, before the axis range is applied.
      InitMainScroll();

      /// グラフ軸 初期化
      SetMainRangeXY(true);

      /// Scroll値クリア
      m_iMainScrolBeforeHoriValue = -999;
      // Resets the last scroll positions to the -999 marker after the axis setup, so the next
      // scroll is treated as having no previous value.
      m_iMainScrolBeforeVertValue = -999;

      //　拡大表示用ラベルの幅設定
      lblSetFile.Width = grpSetting.Width - lblSetFile.Left - 10;
      // File and value labels are stretched to end 10 pixels before grpSetting's right edge; the
      // second-column label also gets two lines' height (36).
      lblSet2col.Width = grpSetting.Width - lblSet2col.Left - 10;
      lblSet2col.Height = 36;
      lblCellFile.Width = grpSetting.Width - lblCellFile.Left - 10;
      lblBackFile.Width = grpSetting.Width - lblBackFile.Left - 10;
      lblSmpFile.Width = grpSetting.Width - lblSmpFile.Left - 10;


      /// 現在地点表示 初期化
      btnDetClose.Left = grpSetting.Left + grpSetting.Width + 3;
      // Places the close button 3 pixels to the right of grpSetting. The details panel is sized to
      // enclose both the group and the button, with a 4-pixel right margin and a 5-pixel bottom
      // margin.
      btnDetClose.Top = 2;
      pnlGraphDetails.Width = btnDetClose.Width + btnDetClose.Left + 4;
      pnlGraphDetails.Height = grpSetting.Top + grpSetting.Height + 5;

      /// 座標情報　位置調整
      pnlChartRange.Visible = true;

      /// 座標情報表示　クローズ
      pnlGraphDetails.Left = tabPlot.Left + tabPlot.Width - pnlGraphDetails.Width;
      // The details panel is right-aligned to the tab control's right edge and aligned with the
      // info panel's top; it starts hidden.
      pnlGraphDetails.Top = pnlInfo.Top;
      pnlGraphDetails.Visible = false;
      // pnlDummy is kept level with the details panel so both share the same top.
      pnlDummy.Top = pnlGraphDetails.Top;

      // Runs last, after the details panel has its final size and position.
      InitGraphDetails();
    }

    /// <summary>
    /// Main軸Scroll状態の初期表示制御
    /// </summary>
    private void InitMainScroll()
    {
      /// Horizontal
      InitMainScrollHorizontal();

      /// Vertical
      InitMainScrollVertical();
    }

    /// <summary>
    /// Main軸Sroll Horizontal
    /// </summary>
    private void InitMainScrollHorizontal()
    {
      // 動かせる範囲、スモール、ビッグの切替
      sclhPlot.Minimum = 0;                     // 0より下には動かせない
      // Until real data ranges are known, both bars use the fixed 0..PLOT_MAX range with a step of
      // 2.
      sclhPlot.Maximum = PLOT_MAX;              // +100より上には動かせない
      sclhPlot.SmallChange = 2;                 // スモールチェンジ
      // Value is set only after Minimum and Maximum, because a ScrollBar throws
      // ArgumentOutOfRangeException when Value falls outside its current range.
      sclhPlot.Value = sclhPlot.Minimum;        // 表示位置

      // Scrollコントロール位置切替
      sclhPlot.Visible = false;
      sclhPlot.Enabled = false;
    }

    /// <summary>
    /// Main軸Sroll Vertical
    /// </summary>
    private void InitMainScrollVertical()
    {
      // 動かせる範囲、スモール、ビッグの切替
      sclvPlot.Minimum = 0;                     // 0より下には動かせない
      sclvPlot.Maximum = PLOT_MAX;              // +100より上には動かせない
      sclvPlot.SmallChange = 2;                 // スモールチェンジ
      sclvPlot.Value = sclvPlot.Minimum;        // 表示位置

      // Scrollコントロール位置切替
      sclvPlot.Visible = false;
      sclvPlot.Enabled = false;
    }

    /// <summary>
    /// 抜き出し部分 初期化
    /// ▼プロパティ、イベント、グラフ初期化まで
    /// </summary>
    private void InitExcerpt()
    {
      // 入力範囲と小数桁数
      ntbExcVal.Maximum = decimal.MaxValue;
      // A minimum of 0 rejects negative excerpt positions, and a maximum of decimal.MaxValue
      // leaves no practical upper limit; values keep 7 decimal places.
      ntbExcVal.Minimum = 0.0000000M;
      ntbExcVal.DecimalPlaces = 7;
      /// 抜き出し表示位置初期化
      ntbExcVal.Value = 0M;              // 表示値は 0.0000000 で開始
      m_dPlotAveExcerpt = 0.0;           // 表示位置
      m_dPlotSubExcerpt = 0.0;           // 表示位置

      // ボタン制御
      btnExOutput_SetEnabled(false);    /// 出力ボタン :false(Disable)

      /// 抜き出し用グラフ規定値設定
      InitPlotEx();
    }

    /// <summary>
    /// メイングラフ軸最小最大値ラベル初期化
    /// </summary>
    /// <param name="iScene">軸停止時のポインタ（0…初期化）</param>
    private void SetMainScaleParam(int iScene)
    {
      // Every label shows "---" unless a capture scene (1 or 2) supplies values; scene 0, as used
      // by Init, only resets the labels.
      string strMainAveX = DEF_STR;
      string strMainAveY = DEF_STR;
      string strMainSubX = DEF_STR;
      string strMainSubY = DEF_STR;

      if (iScene > 0) {
        /// 各軸の最小値・最大値を取得
        double aX = 0.0d;
        double bX = 0.0d;
        double aY = 0.0d;
        double bY = 0.0d;
        // Scene 1 is a single point, so its coordinates become both the minimum and the maximum;
        // scene 2 takes the two corners of a drag.
        if (iScene == 1) {
          aX = this.MS_CAP_1.X;
          bX = this.MS_CAP_1.X;
          aY = this.MS_CAP_1.Y;
          bY = this.MS_CAP_1.Y;
        } else if (iScene == 2) {
          aX = this.MS_CAP_1.X;
          bX = this.MS_CAP_2.X;
          aY = this.MS_CAP_1.Y;
          bY = this.MS_CAP_2.Y;
          // Orders each axis independently so that a always holds the smaller value, e.g. capture
          // X values 2 and 1 give aX = 1 and bX = 2, whichever way the drag went.
          if (aX > bX) { aX = this.MS_CAP_2.X; bX = this.MS_CAP_1.X; }
          if (aY > bY) { aY = this.MS_CAP_2.Y; bY = this.MS_CAP_1.Y; }
        }
        //　X軸は対数処理している場合は、逆の数値を表示させる
        if (LOG_MODE_X) {
          // X is raised from exponent form only in log mode; with aX = 1 and bX = 2, the labels
          // show 10 and 100.
          aX = Pow(10, aX);
          bX = Pow(10, bX);
        }

        // Y is always treated as a base-10 exponent, so Y = -1 is shown as 0.1 whatever the X mode
        // is.
        aY = Pow(10, aY);
        bY = Pow(10, bY);

        /// 軸ラベルへ表示
        strMainAveX = GetStrMainPlotValue(true, aX);
        // The first argument picks X (true) or Y (false) formatting. The "Ave" strings carry the
        // smaller corner and the "Sub" strings the larger one, as the Min and Max label
        // assignments below show.
        strMainAveY = GetStrMainPlotValue(false, aY);
        strMainSubX = GetStrMainPlotValue(true, bX);
        strMainSubY = GetStrMainPlotValue(false, bY);
      }

      /// グラフ最大最小値情報▼
      this.lblScaleMinX.Text = strMainAveX;
      this.lblScaleMaxX.Text = strMainSubX;
      this.lblScaleMinY.Text = strMainAveY;
      this.lblScaleMaxY.Text = strMainSubY;

    }

    /// <summary>
    /// Scroll状態をリセット
    /// </summary>
    private void ResetMainScroll()
    {
      /// Horizontal
      ResetMainScrollHorizontal();
      /// Vartical
      ResetMainScrollVartical();

      /// Horizontal
      sclhPlot.Value = sclhPlot.Minimum;
      // Scrollコントロール停止
      sclhPlot.Visible = false;
      sclhPlot.Enabled = false;

      /// Vartical
      sclvPlot.Value = sclvPlot.Minimum;
      // Scrollコントロール停止
      sclvPlot.Visible = false;
      sclvPlot.Enabled = false;
    }

    /// <summary>
    /// Scroll状態をリセット_Horizontal
    /// </summary>
    private void ResetMainScrollHorizontal()
    {
      // Builds the horizontal scroll range from the overall X range. In log mode the values are
      // multiplied by 100, so an X range of 0.5..2.3 becomes 50..230.
      double aX = MAIN_ALL_VAL_X.Min;
      double bX = MAIN_ALL_VAL_X.Max;

      if (LOG_MODE_X) {
        aX *= 100d;       /// 100をかける
        bX *= 100d;
      }

      /// Scroll 軸設定値をコントロール用に調整
      MAIN_SCRL_MIN_X = System.Math.Round(aX);
      // Values are rounded before the int cast so that scroll limits land on the nearest whole
      // unit instead of being truncated.
      MAIN_SCRL_MAX_X = System.Math.Round(bX);

      /// Scroll コントロールエリア登録
      sclhPlot.Minimum = (int)MAIN_SCRL_MIN_X;
      sclhPlot.Maximum = (int)MAIN_SCRL_MAX_X;
    }

    /// <summary>
    /// Scroll状態をリセット_Vartical
    /// </summary>
    private void ResetMainScrollVartical()
    {
      // Y is always multiplied by 100, e.g. a range of -1.25..3.4 becomes -125..340 scroll units;
      // negative minimums are allowed.
      double aY = MAIN_ALL_VAL_Y.Min * 100d;
      double bY = MAIN_ALL_VAL_Y.Max * 100d;

      /// Scroll 軸設定値をコントロール用に調整
      MAIN_SCRL_MIN_Y = System.Math.Round(aY);
      MAIN_SCRL_MAX_Y = System.Math.Round(bY);

      /// Scroll コントロールエリア登録
      sclvPlot.Minimum = (int)MAIN_SCRL_MIN_Y;
      sclvPlot.Maximum = (int)MAIN_SCRL_MAX_Y;
    }

    /// <summary>
    /// Main 見え方切替
    /// </summary>
    /// <param name="emType">モード</param>
    private void GetPlotMode(emPlotType emType, ref emPlotMode retMode, ref emSubtractType retSubType)
    {
      /// 状態
      retMode = emPlotMode.None;
      // Both outputs are reset first, so None and any unmatched type leave both as None.
      retSubType = emSubtractType.None;

      switch (emType) {
        case emPlotType.None:
          break;
        // The image average maps to Average mode, and the data average maps to Subtract mode with
        // the DatAverage subtype. Subtract gives Subtract mode but leaves the subtype None, so the
        // caller has to supply the specific subtract type.
        case emPlotType.ImgAverage:
          retMode = emPlotMode.Average;
          break;
        case emPlotType.DatAverage:
          retMode = emPlotMode.Subtract;
          retSubType = emSubtractType.DatAverage;
          break;
        case emPlotType.Subtract:
          retMode = emPlotMode.Subtract;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Groupの表示・非表示切替
    /// </summary>
    /// <param name="emMode">モード</param>
    /// <param name="emSubType">モード</param>
    private void SetGrpMode(emPlotMode emMode, emSubtractType emSubType) {
      /// グラフ領域初期値
      pnlChartRange.Top = PNLCHTRANGE_NON_TOP;
      // Each call first puts the chart back at the compact top (33) and fixed height (330) and
      // hides all three formula boxes, so a box stays visible only if the chosen mode selects it.
      chtMain.Top = CHTMAIN_NON_TOP;
      chtMain.Height = CHTMAIN_HEIGHT;

      bool bVisAve = false;
      bool bVisSub1 = false;
      bool bVisSub2 = false;
      string strGrpSub1 = "";

      /// 初期化
      grpAveCal.Visible = false;
      grpSub1.Visible = false;
      grpSub2.Visible = false;

      switch(emMode) {
        case emPlotMode.Average:
          /// 平均画像表示
          bVisAve = true;
          break;
        case emPlotMode.Subtract:
          /// 差分画像表示
          switch (emSubType) {
            // DatAverage has no statements of its own and shares the Subtract_1 branch, so both
            // use grpSub1 and SetSub1Formula.
            case emSubtractType.DatAverage:
              /// 差分①表示
            case emSubtractType.Subtract_1:
              /// 差分①表示
              bVisSub1 = true;
              // The group title is the enum member's name, e.g. "Subtract_1".
              strGrpSub1 = emSubType.ToString();  /// タイトル表示文字切替
              SetSub1Formula(emSubType);          /// 算出式表示文字切替
              break;
            case emSubtractType.Subtract_2:
            case emSubtractType.Subtract_3:
              /// 差分②③表示
              bVisSub2 = true;
              /// ▼ 算出式画像差し替え
              clsGuiUtil.BeginUpdate(pbxFormula);
              if (pbxFormula.Image != null) {
                pbxFormula.Image.Dispose();
                pbxFormula.Image = null;
              }
              if (emSubType.Equals(emSubtractType.Subtract_2)) {
                pbxFormula.Image = Properties.Resources.formula_sub2;
              } else if (emSubType.Equals(emSubtractType.Subtract_3)) {
                pbxFormula.Image = Properties.Resources.formula_sub3;
              }
              clsGuiUtil.EndUpdate(pbxFormula);
              break;
          }
          break;
      }

      /// 表示切替▼
      /// 平均
      grpAveCal.Visible = bVisAve;
      /// 差分①
      grpSub1.Text = strGrpSub1;
      grpSub1.Visible = bVisSub1;
      /// 差分②③
      grpSub2.Text = emSubType.ToString();
      grpSub2.Visible = bVisSub2;

      /// 縦Scroll調整
      sclvPlot.Top = chtMain.Top;
      // The vertical bar is aligned to the chart's current top and height, which replaces the 97%
      // height set in InitMain.
      sclvPlot.Height = chtMain.Height;

      /// SelectionChangedイベントが発生するように処理を追加する
      dgvPlotFile.CurrentCell = null;
      // Clearing both the current cell and the selection means that selecting any row afterwards,
      // even the one that was selected before, counts as a selection change.
      dgvPlotFile.ClearSelection();
    }

    /// <summary>
    /// 差分①算出式表示
    /// </summary>
    /// <param name="emSubType">差分タイプ</param>
    private void SetSub1Formula(emSubtractType emSubType) {
      string strFormula1 = "";
      string strFormula2 = "";

      lblFormula1.Visible = false;
      lblFormula2.Visible = false;

      // Only Subtract_1 gets formula text; DatAverage falls to default, so its label is made
      // visible with empty text.
      switch (emSubType) {
        case emSubtractType.Subtract_1:
          /// 算出式
          strFormula1 = SUB1_FORMULA;
          break;

        default:
          break;
      }

      /// 算出式　アノテーション
      lblFormula1.Text = strFormula1;
      lblFormula2.Text = strFormula2;

      lblFormula1.Visible = true;
      if (lblFormula2.Text.Length == 0) {
        /// 算出式２行目空の場合
        lblFormula2.Visible = false;
        // With no second line, the first line is centred vertically plus 5 pixels, e.g. a 63-pixel
        // group and a 13-pixel label give Top = 25 + 5 = 30.
        int nFormula1Top = (grpSub1.Height - lblFormula1.Height) / 2 + 5;
        lblFormula1.Top = nFormula1Top;
      } else {
        lblFormula2.Visible = true;
        /// 算出式 表示位置
        lblFormula1.Top = SUB1_FORMULA1_TOP;
        lblFormula2.Top = SUB1_FORMULA2_TOP;
        // With two lines, they use fixed tops 19 and 39, and the second line is right-aligned to
        // the first line's right edge.
        lblFormula2.Left = lblFormula1.Left + lblFormula1.Width - lblFormula2.Width;
      }
    }

    #endregion


  }
}
