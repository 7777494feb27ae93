/*
 * Hosts two charts for data files dropped onto its list controls. The main chart draws every
 * checked file as a line on log-log axes. The excerpt chart plots, for each checked file, the
 * column-2 value of the point whose column 1 is closest to a value the user enters. Files are
 * parsed by setPlotFile, routed by setPlotDataParam into PLOT_AVE or PLOT_SUB according to
 * PLOT_MODE, mirrored into cklstPlotFile and dgPlotFile, then drawn by drawPlot; setPlotEx and
 * drawPlotEx build the excerpt from the same data. Drag, wheel and scrollbar zooming all edit one
 * shared window, MAIN_SCL_AREA_VL_ST/LT, and init must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// グラフ表示用ユーザーコントロール
    /// </summary>
    public partial class uclPlot : UserControl
    {
        #region  Const
        /// <summary>
        /// Width and height that init forces onto the control. InitializeComponent lays it out at
        /// 1391 by 660, so init moves the panels placed far to the right back into view.
        /// </summary>
        private const int MINE_WIDTH = 635;
        private const int MINE_HEIGHT = 660;
        /// <summary>
        /// Serves several unrelated limits. It is the initial scrollbar maximum and the most files
        /// setPlotDataParam keeps per collection, dropping the oldest at 100. It is also the
        /// used-colour threshold in getPlotColorIdx and the alpha of the drag-selection rectangle
        /// in chtMain_Paint.
        /// </summary>
        private const int PLOT_MAX = 100;
        /// <summary>
        /// Placeholder shown in every info label while nothing is selected. setPlotDataParam also
        /// treats a collection whose s1stCol still equals it as not yet typed.
        /// </summary>
        private const string DEF_STR = "---";
        private const int DEF_FONT_SIZE = 9;
        private const int ACT_FONT_SIZE = 12;
        /// <summary>
        /// Floor that getLog10Data substitutes for zero or negative values so they can sit on a
        /// logarithmic axis; 1e-15 is fifteen decades below 1.
        /// </summary>
        private const double DBL_MIN = 1e-15;
        private const double PLOT_SCALE_MIN = 1.0d;
        private const double PLOT_SCALE_MAX = Double.MaxValue;
        private const int PLOT_EX_VIEW = 20;
        /// <summary>
        /// Windows message that turns a window's painting off (wParam 0) or back on (wParam 1);
        /// BeginControlUpdate and EndControlUpdate send it.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        #endregion
        #region class
        private clsDatFunc CLS_DAT_FUNC;
        /// <summary>
        /// Colour table for series lines. init fills it, and getPlotColor and setPlotColor index it
        /// modulo m_arrColorIndex.Length.
        /// </summary>
        private clsColorFunc CLS_COLORTABLE = new clsColorFunc();
        #endregion
        #region Struct
        /// <summary>
        /// Pixel sizes of chtMain and chtExcerpt, captured in the constructor. The wheel handlers
        /// ignore events whose location falls outside these bounds.
        /// </summary>
        private PointF PLOT_MAIN_AREA = new PointF();
        private PointF PLOT_EXCERPT_AREA = new PointF();
        #endregion
        #region Win32
        /// <summary>
        /// Win32 SendMessage import, used only to send WM_SETREDRAW to a control handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion
        #region プロパティ
        /// <summary>
        /// -表示モード設定
        /// </summary>
        private emPlotMode PLOT_MODE;

        /// <summary>
        /// -グラフのズーム状態
        /// </summary>
        private bool PLOT_ZOOM;

        /// <summary>
        /// -抜粋グラフのズーム状態
        /// </summary>

        private bool PLOT_EX_ZOOM;

        /// <summary>
        /// -マウスキャプチャの状態
        /// </summary>
        private bool PLOT_PNL_SCALE;

        /// <summary>
        /// -一覧設定変更時の再描画制御
        /// </summary>
        private bool   m_bInsert;

        /// <summary>
        /// -ボタン表示色
        /// </summary>
        private Color BTN_ACTIVE = Color.Tomato;
        private Color BTN_PASSIVE = Color.Transparent;

        /// <summary>
        /// -出力種別
        /// </summary>
        public string OUTPUT_TYPE = "";

        /// <summary>
        /// -プロット対象ログスケール有無
        /// </summary>
        private bool LOG_MODE_FLG = true;

        /// <summary>
        /// -デバッグモード
        /// </summary>
        private bool m_bDebug = false;
        /// <summary>
        /// Write-only switch for the debug flag; init also overwrites m_bDebug from its own debug
        /// argument.
        /// </summary>
        public bool Debug
        {
            set
            {
                m_bDebug = value;
            }
        }
        /// <summary>
        /// -マウスキャプチャ中
        /// </summary>
        private bool FLG_MOUSE_CAP = false;

        /// <summary>
        /// -マウスポイント退避用
        /// </summary>
        private Point LAST_MOUSE_POS = new Point();
        /// <summary>
        /// Pixel where a left-button drag started in chtMain. chtMain_Paint draws the grey
        /// selection rectangle between this point and LAST_MOUSE_POS.
        /// </summary>
        private Point START_MS_CAP_POS = new Point();

        /// <summary>
        /// Chart values under the drag start (MS_CAP_1) and under the current or release point
        /// (MS_CAP_2), as returned by PixelPositionToValue. checkScaleParamMsCap orders them into
        /// the zoom window, and resetMsCapVal zeroes them after each drag.
        /// </summary>
        private PointF MS_CAP_1 = new PointF();
        private PointF MS_CAP_2 = new PointF();

        /// <summary>
        /// -スクロールバー操作用
        /// </summary>
        private PointF MAIN_PLT_AREA_PX_ST = new PointF();
        /// <summary>
        /// Pixel bounds of the whole data range inside chtMain, ordered so ST holds the smaller
        /// coordinate on each axis. getPlotAreaSize fills them, and checkPlotArea and chtMain_Paint
        /// test against them.
        /// </summary>
        private PointF MAIN_PLT_AREA_PX_LT = new PointF();

        /// <summary>
        /// Same pixel bounds for chtExcerpt; getPlotExAreaSize fills them and checkPlotExArea tests
        /// against them.
        /// </summary>
        private PointF EXCERPT_PLT_AREA_PX_ST = new PointF();
        private PointF EXCERPT_PLT_AREA_PX_LT = new PointF();

        /// <summary>
        /// Current visible window of the main chart, with ST the lower end and LT the upper end on
        /// each axis. In log mode these hold base-10 exponents, so an X window of -3 to 0 means
        /// 0.001 to 1.
        /// </summary>
        private PointF MAIN_SCL_AREA_VL_ST = new PointF();
        private PointF MAIN_SCL_AREA_VL_LT = new PointF();

        /// <summary>
        /// Visible X window of the excerpt chart in point positions (1, 2, 3...), rounded to whole
        /// numbers by chtExcerpt_MouseWheel.
        /// </summary>
        private double EXCERPT_SCL_AREA_VL_ST;
        private double EXCERPT_SCL_AREA_VL_LT;

        /// <summary>
        /// Full data range of the main chart as real values, after drawPlot widens it to whole
        /// decades, e.g. 0.001 to 1000.
        /// </summary>
        private PointF MAIN_ALL_VAL_MIN = new PointF();
        private PointF MAIN_ALL_VAL_MAX = new PointF();

        /// <summary>
        /// The same full range as base-10 exponents, e.g. -3 to 3. Only drawPlot refreshes it, and
        /// only in log mode; it is the clamp limit for wheel zoom and the base of the vertical
        /// scroll mapping.
        /// </summary>
        private PointF MAIN_ALL_LOG_MIN = new PointF();
        private PointF MAIN_ALL_LOG_MAX = new PointF();

        /// <summary>
        /// Scrollbar limits in scroll units. In log mode one decade is 100 units, so an X range of
        /// 10^-3 to 10^0 gives -300 to 0.
        /// </summary>
        private double MAIN_SCRL_MIN_X;
        private double MAIN_SCRL_MAX_X;
        private double MAIN_SCRL_MIN_Y;
        private double MAIN_SCRL_MAX_Y;
        /// <summary>
        /// Width and height of the visible window in scroll units. They also become the scrollbars'
        /// LargeChange, so the thumb size matches the visible share.
        /// </summary>
        private double MAIN_SCRL_WIDTH;
        private double MAIN_SCRL_HEIGHT;

        /// <summary>
        /// - スクロールの動いた向きを見る為のもの
        /// </summary>
        private int    MAIN_SCRL_BEF_VAL_H = -999;
        /// <summary>
        /// -999 is a sentinel for no previous position. setScrlAreaX and setScrlAreaY adopt the
        /// first value they see instead of computing a jump from -999.
        /// </summary>
        private int    MAIN_SCRL_BEF_VAL_V = -999;
       
        #endregion

        #region インスタンス
        private clsSetup    CLS_SETUP;
        /// <summary>
        /// Helper for messages, file names and number formats, used throughout the control.
        /// </summary>
        private clsCommon   CLS_COMMON = new clsCommon();

        /// <summary>
        /// Main-chart collections. PLOT_AVE holds ImgAverage files and PLOT_SUB holds DatAverage
        /// and Subtract files; getPlotDataParam picks one by PLOT_MODE.
        /// </summary>
        public clsPlot      PLOT_AVE = new clsPlot();
        public clsPlot      PLOT_SUB = new clsPlot();

        /// <summary>
        /// Excerpt collections matching PLOT_AVE and PLOT_SUB. setPlotEx rebuilds the active one
        /// with one entry per main-chart file, in the same order.
        /// </summary>
        public clsPlotEx    PLOT_EX_AVE = new clsPlotEx();
        public clsPlotEx    PLOT_EX_SUB = new clsPlotEx();
        /// <summary>
        /// Column-1 value at which the excerpt is taken, where 0 means no excerpt. The drop and
        /// redraw handlers only rebuild the excerpt while it is above 0.
        /// </summary>
        public double       PLOT_EXCERPT;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// -Constractor
        /// </summary>
        public uclPlot()
        {
            // InitializeComponent does not attach MouseWheel handlers, so they are added here.
            InitializeComponent();
            this.chtMain.MouseWheel += chtMain_MouseWheel;
            this.chtExcerpt.MouseWheel += chtExcerpt_MouseWheel;



            // Read after InitializeComponent, so these are the sizes set there: 570 by 320 and 590
            // by 364.
            PLOT_MAIN_AREA.X = (float)(chtMain.Width);
            PLOT_MAIN_AREA.Y = (float)(chtMain.Height);
            PLOT_EXCERPT_AREA.X = (float)(chtExcerpt.Width);
            PLOT_EXCERPT_AREA.Y = (float)(chtExcerpt.Height);
        }
        /// <summary>
        /// Finalizer that releases the colour sample bitmap and the grid, then forces a garbage
        /// collection.
        /// </summary>
        ~uclPlot()
        {
            if (pbxColorLine.Image != null)
            {
                pbxColorLine.Image.Dispose();
                pbxColorLine.Image = null;
            }
            if (dgPlotFile != null)
            {
                dgPlotFile.Dispose();
            }
            GC.Collect();
        }
        #endregion

        #region 初期設定系メソッド

        /// <summary>
        /// - 初期化
        /// </summary>
        public void init(clsSetup cSetUp, bool debug = false)
        {
            // Main setup entry; the control is unusable until this runs. CLS_SETUP and
            // CLS_DAT_FUNC are first set here, and the drop, wheel and selection handlers read
            // CLS_SETUP.AUTORUN_ON.
            m_bDebug = debug;
            CLS_SETUP = cSetUp;
            //チャートの作成
            this.Width = MINE_WIDTH;
            this.Height = MINE_HEIGHT;

            CLS_DAT_FUNC = new clsDatFunc(debug);

            //状態メッセージ初期化
            clsColorInfo colorInfo = new clsColorInfo(255, 0, 0, 255);
            // Builds the line colour table from a starting colour by hue; getPlotColor later maps
            // each file's iColor into it.
            CLS_COLORTABLE.createColorTable(colorInfo, 24, emColorTableMode.Hue, false);

            tabPlot.Width = 606;
            grpSetting.Width = 580;


            // Centres the Drawing... panel over chtMain. With tabPlot.Left 13, chtMain.Left 4 and
            // widths 570 and 247, the left edge is 13 + 4 + 161 = 178.
            pnlAction.Left = tabPlot.Left + chtMain.Left + ((chtMain.Width - pnlAction.Width) / 2);
            pnlAction.Top = tabPlot.Top + chtMain.Top + ((chtMain.Height - pnlAction.Height) / 2);
            pnlAction.Visible = false;

            // Centres the information panel horizontally: (635 - 450) / 2 = 92.
            pnlInformation.Left = (this.Width - pnlInformation.Width) / 2;
            pnlInformation.Top = (this.Width - pnlInformation.Height) / 2;
            txtInfomation.Text = "";
            pnlInformation.Visible = false;
            pnlInformation.Enabled = false;

            // Moves the scale read-out panel from its initial far-right position to sit under the
            // chart.
            pnlPltScale.Left = 8;
            pnlPltScale.Top = 395;

            pnlSubtract.Left = 2;
            pnlSubtract.Top = 14;
            pnlSubtract.Visible = false;

            pnlDatAve.Left = 2;
            pnlDatAve.Top = 14;
            pnlDatAve.Visible = false;

            // pnlHidden lies over the detail area of grpSetting and is 15 px taller than
            // pnlSubtract. It stays shown while no file is selected so the per-file labels are
            // covered; setPlotParam hides it again.
            pnlHidden.Left = 2;
            pnlHidden.Top = 14;
            pnlHidden.Width = pnlSubtract.Width;
            pnlHidden.Height = pnlSubtract.Height + 15;
            pnlHidden.Visible = true;

            pnlPltScale.Visible = false;
            pnlPltScale.Enabled = false;

            // The grid starts hidden and disabled. The checked list box is widened to 525 and is
            // the list the user sees.
            dgPlotFile.Visible = false;
            dgPlotFile.Enabled = false;

            cklstPlotFile.Width = 525;

            ttip_chkBtn.InitialDelay = 1000;
            ttip_chkBtn.ReshowDelay = 1000;
            ttip_chkBtn.AutoPopDelay = 10000;
            ttip_chkBtn.ShowAlways = true;
            ttip_chkBtn.SetToolTip(btnChecked, "All checked");
            ttip_chkBtn.SetToolTip(btnUnchecked, "All unchecked");

            // Order matters here. Z-order and tab order are set before initMain and initExcerpt
            // rebuild both charts. The lists are emptied before setBtnScaleEnabled, so it finds no
            // data and disables the list buttons.
            setCtrl_ZOrder();
            setTabIndex();
            initMain();
            initExcerpt();

            // Right-aligns the scale label 3 px to the left of the percent sign.
            lblPltScale.Left = lblPercent.Left - (lblPltScale.Width + 3); ;
            cklstPlotFile.Items.Clear();
            dgPlotFile_Clear();

            initScale();
            setBtnScaleEnabled();

        }
        /// <summary>
        /// Resets the main chart and its scroll state. The Log checkbox is hidden and disabled
        /// here, so LOG_MODE_FLG cannot be switched off from this control.
        /// </summary>
        private void initMain()
        {
            initPlot();
            lblLog.Visible = LOG_MODE_FLG;
            ckbPlotLog.Checked = LOG_MODE_FLG;
            ckbPlotLog.Visible = false;
            ckbPlotLog.Enabled = false;

            //メインプロット有効領域算出
            double pnl_with = Math.Round(chtMain.Width * 0.91);
            double pnl_height = Math.Round(chtMain.Height * 0.97);
            double pnl_left = Math.Round(chtMain.Width * 0.1);

            sclhPlot.Width = (int)pnl_with;
            sclhPlot.Left = chtMain.Left + (int)pnl_left - 14;
            sclhPlot.Minimum = 0;
            sclhPlot.Maximum = PLOT_MAX;
            sclhPlot.SmallChange = 2;
            sclhPlot.Value = sclhPlot.Minimum;
            sclhPlot.Visible = false;
            sclhPlot.Enabled = false;

            sclvPlot.Height = (int)pnl_height;
            sclvPlot.Minimum = 0;
            sclvPlot.Maximum = PLOT_MAX;
            sclvPlot.SmallChange = 2;
            sclvPlot.Value = sclvPlot.Minimum;
            sclvPlot.Visible = false;
            sclvPlot.Enabled = false;

            // NaN on both ends makes setMainRange show --- for each axis.
            setMainRange(true, Double.NaN, Double.NaN);
            setMainRange(false, Double.NaN, Double.NaN);

            // Clears the previous scroll positions so the first scroll afterwards is not read as a
            // jump.
            MAIN_SCRL_BEF_VAL_H = -999;
            MAIN_SCRL_BEF_VAL_V = -999;

        }
        /// <summary>
        /// Allows any non-negative excerpt value with 7 decimals and sets PLOT_EXCERPT to 0,
        /// meaning no excerpt.
        /// </summary>
        private void initExcerpt()
        {
            ntbExcVal.Maximum = decimal.MaxValue;
            ntbExcVal.Minimum = 0M;
            ntbExcVal.DecimalPlaces = 7;
            ntbExcVal.Value = 0M;
            PLOT_EXCERPT = 0;
            initPlotEx();
        }
        private void initScale()
        {
            lblScaleMinX.Text = DEF_STR;
            lblScaleMaxX.Text = DEF_STR;
            lblScaleMinY.Text = DEF_STR;
            lblScaleMaxY.Text = DEF_STR;
        }
        private void initMainScroll()
        {
            initMainScrollHorizontal();
            initMainScrollVartical();
        }
        /// <summary>
        /// Sets horizontal scroll limits from the full X range. In log mode each decade becomes 100
        /// units, so 0.01 to 100 gives Minimum -200 and Maximum 200. The range must be positive
        /// here, which drawPlot ensures through getLog10Data.
        /// </summary>
        private void initMainScrollHorizontal()
        {
            double ScrlMin = MAIN_ALL_VAL_MIN.X;
            double ScrlMax = MAIN_ALL_VAL_MAX.X;

            if (LOG_MODE_FLG)
            {
                ScrlMin = Math.Log10(ScrlMin) * 100;
                ScrlMax = Math.Log10(ScrlMax) * 100;
            }

            MAIN_SCRL_MIN_X = ScrlMin;
            MAIN_SCRL_MAX_X = ScrlMax;

            sclhPlot.Minimum = (int)Math.Round(MAIN_SCRL_MIN_X);
            sclhPlot.Maximum = (int)Math.Round(MAIN_SCRL_MAX_X);
        }
        /// <summary>
        /// Vertical counterpart of initMainScrollHorizontal, using the Y range.
        /// </summary>
        private void initMainScrollVartical()
        {
            double ScrlMin = MAIN_ALL_VAL_MIN.Y;
            double ScrlMax = MAIN_ALL_VAL_MAX.Y;

            if (LOG_MODE_FLG)
            {
                ScrlMin = Math.Log10(ScrlMin) * 100;
                ScrlMax = Math.Log10(ScrlMax) * 100;
            }

            MAIN_SCRL_MIN_Y = ScrlMin;
            MAIN_SCRL_MAX_Y = ScrlMax;

            sclvPlot.Minimum = (int)Math.Round(MAIN_SCRL_MIN_Y);
            sclvPlot.Maximum = (int)Math.Round(MAIN_SCRL_MAX_Y);
        }

        /// <summary>
        /// -表示モードの変更
        /// -ただし、意味は無く初版の名残となる。
        /// </summary>
        /// <param name="emMode">emPlotMode 設定する表示モード</param>
        public void setPlotMode(emPlotMode emMode)
        {
            // Switching mode clears both charts and the lists. It then rebuilds the list from the
            // newly selected collection and redraws through the Redraw button handler.
            PLOT_MODE = emMode;

            resetPlot();
            setListPlotFile();
            btnListRedraw_Click(null, null);
        }
        /// <summary>
        /// Stores a horizontal window with its ends in order, so (2, -1) becomes ST -1 and LT 2. It
        /// then resizes the scrollbar thumb to match.
        /// </summary>
        private void setMainScaleAreaHrizontal(double pos1, double pos2)
        {
            double ScaleMin = pos1;
            double ScaleMax = pos2;
            if (ScaleMin > ScaleMax)
            {
                ScaleMin = pos2;
                ScaleMax = pos1;
            }
            MAIN_SCL_AREA_VL_ST.X = (float)ScaleMin;
            MAIN_SCL_AREA_VL_LT.X = (float)ScaleMax;

            setMainScrolWidth();
        }
        /// <summary>
        /// Vertical counterpart: orders the ends, stores them in the Y fields and resizes the
        /// vertical thumb.
        /// </summary>
        private void setMainScaleAreaVartical(double pos1, double pos2)
        {
            double ScaleMin = pos1;
            double ScaleMax = pos2;
            if (ScaleMin > ScaleMax)
            {
                ScaleMin = pos2;
                ScaleMax = pos1;
            }
            MAIN_SCL_AREA_VL_ST.Y = (float)ScaleMin;
            MAIN_SCL_AREA_VL_LT.Y = (float)ScaleMax;

            setMainScrolHeight();
        }
        /// <summary>
        /// Shows the current window of both axes in the range labels.
        /// </summary>
        private void setMainRangeXY()
        {
            setMainRange(true, MAIN_SCL_AREA_VL_ST.X, MAIN_SCL_AREA_VL_LT.X);
            setMainRange(false, MAIN_SCL_AREA_VL_ST.Y, MAIN_SCL_AREA_VL_LT.Y);
        }
        /// <summary>
        /// Writes "start - last" into the X or Y range label, or --- when either end is NaN. In log
        /// mode it converts exponents back to values, so -2 and 1 read 0.01 - 10. The label is
        /// right-aligned to end at x 550, with its X:/Y: heading 3 px to its left.
        /// </summary>
        private void setMainRange(bool flgX, double start,double last)
        {
            double dStart = start;
            double dLast = last;

            if (LOG_MODE_FLG)
            {
                dStart = Math.Pow(10, dStart);
                dLast = Math.Pow(10, dLast);
            }

            Label lblHead = null;
            Label lblRange = null;

            string val = DEF_STR;

            if (flgX)
            {
                lblHead = lblMainHeadX;
                lblRange = lblMainRangeX;
            }
            else
            {
                lblHead = lblMainHeadY;
                lblRange = lblMainRangeY;
            }

            if (!Double.IsNaN(start) && !Double.IsNaN(last))
            {
                val = getStrMainPlotValue(flgX, dStart) + " - " + getStrMainPlotValue(flgX, dLast);
            }

            lblRange.Text = val;
            lblRange.Left = 550 - lblRange.Width;
            lblHead.Left = lblRange.Left - (lblHead.Width + 3);
        }
        /// <summary>
        /// Sets the horizontal LargeChange to the window width in scroll units; in log mode a
        /// window from -2 to -0.5 gives 150. A reversed window is clamped to 0, and any exception
        /// from the assignment is shown to the user.
        /// </summary>
        private void setMainScrolWidth()
        {
            double areaMin = MAIN_SCL_AREA_VL_ST.X;
            double areaMax = MAIN_SCL_AREA_VL_LT.X;

            if (LOG_MODE_FLG)
            {
                areaMin = areaMin * 100;
                areaMax = areaMax * 100;
            }

            MAIN_SCRL_WIDTH = areaMax - areaMin;
            if (MAIN_SCRL_WIDTH < 0)
            {
                MAIN_SCRL_WIDTH = 0;
                Console.WriteLine("sclhPlot.LargeChange 0以下!");
            }
            try
            {
                sclhPlot.LargeChange = (int)Math.Round(MAIN_SCRL_WIDTH);
            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message);
            }
        }
        /// <summary>
        /// Vertical counterpart of setMainScrolWidth, using the Y window.
        /// </summary>
        private void setMainScrolHeight()
        {
            double areaMin = MAIN_SCL_AREA_VL_ST.Y;
            double areaMax = MAIN_SCL_AREA_VL_LT.Y;

            if (LOG_MODE_FLG)
            {
                areaMin = areaMin * 100;
                areaMax = areaMax * 100;
            }

            MAIN_SCRL_HEIGHT = areaMax - areaMin;
            if (MAIN_SCRL_HEIGHT < 0)
            {
                MAIN_SCRL_HEIGHT = 0;
                Console.WriteLine("sclvPlot.LargeChange 0以下!");
            }
            try
            {
                sclvPlot.LargeChange = (int)Math.Round(MAIN_SCRL_HEIGHT);
            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message);
            }

        }
        /// <summary>
        /// Converts the window's lower X end to a scrollbar value; in log mode -1.234 becomes
        /// round(-123.4) = -123.
        /// </summary>
        private int getMainScrollHorizontalValue(double St)
        {
            if (LOG_MODE_FLG)
            {
                St = St * 100;
            }

            double retValue = St;

            retValue = Math.Round(retValue);
            return (int)retValue;
        }
        /// <summary>
        /// Maps the window's upper Y end to a vertical scroll value, inverted because the bar's top
        /// is the largest Y. With a Y range of -2 to 3 decades (scroll limits -200 to 300), Lt 3
        /// gives -200 and Lt 1 gives -200 + 200 = 0.
        /// </summary>
        private int getMainScrollVarticalValue(double Lt)
        {
            double nVal = MAIN_ALL_LOG_MAX.Y - Lt;

            if (LOG_MODE_FLG)
            {
                nVal = nVal * 100;
            }

            double retValue = MAIN_SCRL_MIN_Y + nVal;

            retValue = Math.Round(retValue);
            return (int)retValue;
        }
        /// <summary>
        /// Inverse of getMainScrollVarticalValue. With limits -200 to 300, value 0 gives 300 - 200
        /// = 100, which is 1 after dividing by 100.
        /// </summary>
        private double setMainScrollVarticalLtValue(int scrlValue)
        {
            double nVal = scrlValue - MAIN_SCRL_MIN_Y;
            double value = MAIN_SCRL_MAX_Y - nVal;

            if (LOG_MODE_FLG)
            {
                value = value / 100;
            }
            return value;
        }
        /// <summary>
        /// Each BringToFront puts its control above the ones raised before it, so later entries end
        /// up topmost within their containers.
        /// </summary>
        private void setCtrl_ZOrder()
        {
            tabPlot.BringToFront();
            dgPlotFile.BringToFront();
            cklstPlotFile.BringToFront();
            pnlPltScale.BringToFront();
            pnlAction.BringToFront();
            pnlInformation.BringToFront();
            pnlHidden.BringToFront();
        }

        /// <summary>
        /// TabIndex counts within each parent, so numbering restarts at 0 for the main tab, the
        /// excerpt tab and the information panel.
        /// </summary>
        private void setTabIndex()
        {
            int iIndex = 0;

            tabPlot.TabIndex = iIndex++;
            pnlPltScale.TabIndex = iIndex++;
            pnlInformation.TabIndex = iIndex++;
            cklstPlotFile.TabIndex = iIndex++;
            btnChecked.TabIndex = iIndex++;
            btnUnchecked.TabIndex = iIndex++;
            btnListRedraw.TabIndex = iIndex++;
            btnListClear.TabIndex = iIndex++;

            iIndex = 0;
            chtMain.TabIndex = iIndex++;
            ckbPlotLog.TabIndex = iIndex++;

            iIndex = 0;
            ntbExcVal.TabIndex = iIndex++;
            btnExPlot.TabIndex = iIndex++;
            chtExcerpt.TabIndex = iIndex++;

            iIndex = 0;
            btnInfoClose.TabIndex = iIndex++;
        }
        /// <summary>
        /// -プロットを初期化する。
        /// -グラフの設定を初期化する
        /// </summary>
        public void initPlot()
        {
            // Shared axis setup for the main chart: one-unit label interval and built-in grid off,
            // because chtMain_Paint draws its own decade lines. Built-in zoom and scrollbars are
            // off since the control zooms through ScaleView and its own scrollbars. Bounds are
            // reset to NaN so the chart returns to automatic scaling.
            Action<Axis> setAxis = axisInfo =>
            {
                axisInfo.IsLabelAutoFit = true;
                axisInfo.LabelAutoFitMaxFontSize = 7;
                axisInfo.LabelAutoFitMinFontSize = 6;
                axisInfo.LabelAutoFitStyle =
                    LabelAutoFitStyles.DecreaseFont;
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;
                axisInfo.MajorGrid.Enabled = false;
                axisInfo.MajorTickMark.Enabled = false;
                axisInfo.MinorGrid.Enabled = false;
                axisInfo.MinorTickMark.Enabled = false;

                axisInfo.Interval = 1;


                axisInfo.ScrollBar.Enabled = false;
                axisInfo.ScrollBar.Size = 13;
                axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                axisInfo.ScrollBar.IsPositionedInside = true;
                axisInfo.ScrollBar.BackColor = Color.White;
                axisInfo.ScrollBar.ButtonColor = Color.FromArgb(70, Color.Silver);
                axisInfo.ScrollBar.LineColor = Color.Black;

                axisInfo.ScaleView.Zoomable = false;
                axisInfo.ScaleView.ZoomReset();

                axisInfo.Maximum = Double.NaN;
                axisInfo.Minimum = Double.NaN;
                axisInfo.ScaleView.SmallScrollSize = Double.NaN;
                axisInfo.ScaleView.Position = Double.NaN;
                axisInfo.ScaleView.Size = Double.NaN;

            };

            // The chart area is recreated from scratch, which drops any zoom, custom labels and
            // bounds left from an earlier plot.
            chtMain.ChartAreas.Clear();

            //チャートエリア作成
            ChartArea chartArea = new ChartArea();
            chtMain.ChartAreas.Add(chartArea);
            setChartLog(chtMain, false);

            //縦横メモリの設定
            setAxis(chtMain.ChartAreas[0].AxisY);
            setAxis(chtMain.ChartAreas[0].AxisX);

            chtMain.ChartAreas[0].CursorX.AutoScroll = false;
            chtMain.ChartAreas[0].CursorY.AutoScroll = false;

            // Fixed inner plot position, in percent of the chart, keeps pixel/value conversions
            // and the scrollbar placement from shifting with label widths.
            chtMain.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtMain.ChartAreas[0].InnerPlotPosition.Width = 90;
            chtMain.ChartAreas[0].InnerPlotPosition.Height = 92;
            chtMain.ChartAreas[0].InnerPlotPosition.X = 8;
            chtMain.ChartAreas[0].InnerPlotPosition.Y = 3;

            chtMain.AntiAliasing = AntiAliasingStyles.None;

            chtMain.Series.Clear();
            chtMain.Legends.Clear();

            // Clears the detail labels after the chart is rebuilt.
            initParam();
        }
        /// <summary>
        /// -プロットを初期化する。
        /// -グラフの設定を初期化する
        /// </summary>
        public void initPlotEx()
        {
            // Excerpt axes differ from the main ones: grid on, automatic interval and user zoom
            // enabled.
            Action<Axis> setAxis = axisInfo =>
             {
                 axisInfo.IsLabelAutoFit = true;
                 axisInfo.LabelAutoFitMaxFontSize = 7;
                 axisInfo.LabelAutoFitMinFontSize = 7;
                 axisInfo.LabelStyle.ForeColor = this.ForeColor;
                 axisInfo.TitleForeColor = this.ForeColor;
                 axisInfo.MajorGrid.Enabled = true;
                 axisInfo.MinorGrid.Enabled = false;
                 axisInfo.Interval = Double.NaN;

                 axisInfo.ScrollBar.Size = 13;
                 axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                 axisInfo.ScrollBar.IsPositionedInside = true;
                 axisInfo.ScrollBar.BackColor = Color.White;
                 axisInfo.ScrollBar.ButtonColor = Color.FromArgb(70, Color.Silver);
                 axisInfo.ScrollBar.LineColor = Color.Black;

                 axisInfo.ScaleView.Zoomable = true;
                 axisInfo.ScaleView.ZoomReset();

                 axisInfo.Maximum = Double.NaN;
                 axisInfo.Minimum = Double.NaN;
                 axisInfo.ScaleView.SmallScrollSize = Double.NaN;
                 axisInfo.ScaleView.Position = Double.NaN;
                 axisInfo.ScaleView.Size = Double.NaN;

             };


            chtExcerpt.ChartAreas.Clear();

            //チャートエリア作成
            ChartArea chartArea = new ChartArea();
            chtExcerpt.ChartAreas.Add(chartArea);
            setChartLog(chtMain, false);

            //縦横メモリの設定
            setAxis(chtExcerpt.ChartAreas[0].AxisY);
            setAxis(chtExcerpt.ChartAreas[0].AxisX);

            // X labels are staggered because each point carries a three-digit id as its label.
            chtExcerpt.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;
            chtExcerpt.ChartAreas[0].AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;

            chtExcerpt.ChartAreas[0].CursorX.AutoScroll = true;
            chtExcerpt.ChartAreas[0].CursorY.AutoScroll = true;

            chtExcerpt.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            chtExcerpt.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;


            chtExcerpt.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Width = 85;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Height = 90;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.X = 10;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Y = 0;

            chtExcerpt.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;

            chtExcerpt.AntiAliasing = AntiAliasingStyles.None;

            chtExcerpt.Series.Clear();
            chtExcerpt.Legends.Clear();

            initParamEx();
        }

        public void init_PLOT_DATA()
        {
        }

        /// <summary>
        /// -臨時保存用データの初期化
        /// </summary>
        public void initPlotData()
        {
            // Only the collection for the current mode is emptied; the other mode keeps its data.
            switch (PLOT_MODE)
            {
                case emPlotMode.Average:
                    initPlotAveData();
                    break;
                case emPlotMode.Subtract:
                    initPlotSubData();
                    break;
            }
            OUTPUT_TYPE = "";
        }
        private void initPlotAveData()
        {
            PLOT_AVE.Clear();
            PLOT_EX_AVE.Clear();
        }
        private void initPlotSubData()
        {
            PLOT_SUB.Clear();
            PLOT_EX_SUB.Clear();
        }
        /// <summary>
        /// -公開パラメータの初期化
        /// </summary>
        private void initParam()
        {
            // Blanks every detail label, including the output type. It also parks the colour
            // sample, hidden, at the colour label's position.
            lblSet1col.Text = DEF_STR;
            lblSet2col.Text = DEF_STR;
            lblSetCenter.Text = DEF_STR;
            lblSetDate.Text = DEF_STR;
            lblSetDistance.Text = DEF_STR;
            lblSetFile.Text = DEF_STR;
            lblSetTilts.Text = DEF_STR;
            lblSetWL.Text = DEF_STR;

            lblBackFile.Text = DEF_STR;
            lblBackMulti.Text = DEF_STR;
            lblPsv.Text = DEF_STR;
            lblSmpFile.Text = DEF_STR;
            lblSmpConc.Text = DEF_STR;
            lblSmpMulti.Text = DEF_STR;

            lblFileNum.Text = DEF_STR;
            lblAveFiles.Text = DEF_STR;

            Font font = new Font("MS UI Gothic", DEF_FONT_SIZE, FontStyle.Regular);
            lblColor.Font = font;
            lblColor.Text = DEF_STR;
            pbxColorLine.Left = lblColor.Left;
            pbxColorLine.Top = lblColor.Top;
            pbxColorLine.Visible = false;
        }
        private void initParamEx()
        {
            lblExSet1col.Text = DEF_STR;
            // bDef true makes lblExcerpt_Set show --- instead of a number.
            lblExcerpt_Set(0d, true);
            lblExId.Text = DEF_STR;
            lblExName.Text = DEF_STR;
            lblExFile.Text = DEF_STR;
            lblExXHead.Text = "---:";
            lblExX.Text = DEF_STR;
            lblExY.Text = DEF_STR;

            // Keeps the value label 5 px after its heading, whose width changes with the text.
            lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;
        }
        private void resetParam()
        {
            // Unlike initParam, keeps the output type label and the colour sample's position, and
            // also hides the subtract panel.
            lblSet2col.Text = DEF_STR;
            lblSetCenter.Text = DEF_STR;
            lblSetDate.Text = DEF_STR;
            lblSetDistance.Text = DEF_STR;
            lblSetFile.Text = DEF_STR;
            lblSetTilts.Text = DEF_STR;
            lblSetWL.Text = DEF_STR;

            lblBackFile.Text = DEF_STR;
            lblBackMulti.Text = DEF_STR;
            lblPsv.Text = DEF_STR;
            lblSmpFile.Text = DEF_STR;
            lblSmpConc.Text = DEF_STR;
            lblSmpMulti.Text = DEF_STR;

            lblFileNum.Text = DEF_STR;
            lblAveFiles.Text = DEF_STR;

            Font font = new Font("MS UI Gothic", DEF_FONT_SIZE, FontStyle.Regular);
            lblColor.Font = font;
            lblColor.Text = DEF_STR;
            pbxColorLine.Visible = false;

            pnlSubtract.Visible = false;
        }
        private void resetParamEx()
        {
            lblExId.Text = DEF_STR;
            lblExName.Text = DEF_STR;
            lblExFile.Text = DEF_STR;
            lblExX.Text = DEF_STR;
            lblExY.Text = DEF_STR;
        }
        /// <summary>
        /// Stops a control from repainting; it must be paired with EndControlUpdate or the control
        /// stays frozen. Reading control.Handle creates the handle if it does not exist yet.
        /// </summary>
        public static void BeginControlUpdate(Control control)
        {
            SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// Turns painting back on and invalidates the control so changes made while it was frozen
        /// are drawn.
        /// </summary>
        public static void EndControlUpdate(Control control)
        {
            // Enable Redraw, allow control to draw again.
            SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Redraw control and children.
            control.Invalidate();
        }
        /// <summary>
        /// Shows the current zoom window in the scale panel as real values; in log mode an exponent
        /// of -2 displays as 0.01.
        /// </summary>
        private void setPnlScaleParam()
        {
            double areaMin_x = MAIN_SCL_AREA_VL_ST.X;
            double areaMin_y = MAIN_SCL_AREA_VL_ST.Y;
            double areaMax_x = MAIN_SCL_AREA_VL_LT.X;
            double areaMax_y = MAIN_SCL_AREA_VL_LT.Y;
            if (LOG_MODE_FLG)
            {
                areaMin_x = Math.Pow(10, areaMin_x);
                areaMax_x = Math.Pow(10, areaMax_x);
                areaMin_y = Math.Pow(10, areaMin_y);
                areaMax_y = Math.Pow(10, areaMax_y);
            }
            lblScaleMinX.Text = areaMin_x.ToString();
            lblScaleMinY.Text = areaMin_y.ToString();
            lblScaleMaxX.Text = areaMax_x.ToString();
            lblScaleMaxY.Text = areaMax_y.ToString();
        }
        /// <summary>
        /// Zeroes the main window; drawPlot or setChartZoomReset later sets it again from the data
        /// range.
        /// </summary>
        private void resetShowArea()
        {
            MAIN_SCL_AREA_VL_ST = new PointF();
            MAIN_SCL_AREA_VL_LT = new PointF();
        }
        private void resetShowExArea()
        {
            EXCERPT_SCL_AREA_VL_ST = 0;
            EXCERPT_SCL_AREA_VL_LT = 0;
        }
        /// <summary>
        /// メインプロットと抜粋プロット、パラメータ部分をリセットする。
        /// </summary>
        private void resetPlot()
        {
            // Full reset of both charts and the detail area. Log scale is turned off before the
            // zoom reset and before the series are cleared, the order used wherever series are
            // replaced.
            setChartLog(chtMain, false);
            setChartZoomReset();
            chtMain.Series.Clear();
            chtExcerpt.Series.Clear();
            PLOT_EXCERPT = 0;
            initParam();
            initParamEx();
            setMainRange(true, Double.NaN, Double.NaN);
            setMainRange(false, Double.NaN, Double.NaN);
            initScale();
            pnlSubtract.Visible = false;
            pnlDatAve.Visible = false;
            pnlHidden.Visible = true;
            cklstPlotFile.Items.Clear();
            dgPlotFile_Clear();
            resetShowArea();
            resetShowExArea();
            PLOT_ZOOM = false;
            PLOT_EX_ZOOM = false;
            setBtnScaleEnabled();
        }
        private void resetMsCapVal()
        {
            MS_CAP_1 = new PointF();
            MS_CAP_2 = new PointF();
        }
        #endregion

        #region Outherメソッド

        /// <summary>
        /// -メインプロットの軸のラベルとして表示する値の文字列を取得する
        /// </summary>
        private string getStrMainPlotValue(bool flgX, double value)
        {
            // Rounds a value for display to a number of decimals taken from the lowest decade of
            // the data: cutDigit = |floor(LOG_MIN) - 3|. With LOG_MIN.X = -3 that is 6 decimals,
            // so 0.0012345678 shows as 0.001235; with LOG_MIN.X = 2 it is 1 decimal.
            string retStr = "";

            double cutDigit = 0d;
            double fDigitValue = 0d;
            if (flgX)
            {
                cutDigit = Math.Abs(Math.Floor(MAIN_ALL_LOG_MIN.X) - 3);
            }
            else
            {
                cutDigit = Math.Abs(Math.Floor(MAIN_ALL_LOG_MIN.Y) - 3);
            }

            fDigitValue = Math.Round(value * Math.Pow(10, cutDigit)) / Math.Pow(10, cutDigit);
            retStr = fDigitValue.ToString();

            return retStr;
        }
        
        /// <summary>
        /// -抜粋グラフの指定点を選択する
        /// -物性体のグラフは最大100表示
        /// </summary>
        /// <param name="idx">選択index</param>
        /// <param name="retErr">エラー文言</param>
        private void selectPlotExPoint(int idx, ref string retErr)
        {
            // idx is the zero-based position among checked excerpt entries, which is also the
            // point index in the excerpt series. The point sits at X = idx + 1 because
            // getSeriesDataEx numbers points from 1.
            retErr = "";

            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotExParam == null)
            {
                return;
            }

            // Nothing is highlighted when the collection is empty or no entry is checked.
            if (cPlotExParam.arrParam.Count == 0)
            {
                return;
            }

            int plotCnt = 0;
            for (int i = 0; i < cPlotExParam.arrParam.Count; i++)
            {
                if (cPlotExParam.arrParam[i].bPlot)
                {
                    plotCnt++;
                }
            }
            if (plotCnt == 0)
            {
                return;
            }

            string id = DEF_STR;
            string name = DEF_STR;
            string file = DEF_STR;
            string x = DEF_STR;
            string y = DEF_STR;
            double dx = 0d;
            double dy = 0d;
            double Xvalue = idx + 1d;
            try
            {
                getPltExParam(idx, ref id, ref name, ref file, ref dx, ref dy);

                // Series 1 is the previous highlight; removing it keeps at most one lime marker on
                // the chart.
                if (chtExcerpt.Series.Count > 1)
                {
                    chtExcerpt.Series.RemoveAt(1);
                }

                Series series = new Series();
                series.Name = "Active";
                series.Color = Color.Lime;
                series.Points.AddXY(Xvalue, dy);
                series.ChartType = SeriesChartType.Line;
                series.MarkerStyle = MarkerStyle.Circle;
                series.MarkerSize = 10;

                chtExcerpt.Series.Add(series);

                x = dx.ToString();
                y = dy.ToString();
                // An empty id means getPltExParam found no entry at idx, so every label falls back
                // to ---.
                if (id.Length == 0)
                {
                    id = DEF_STR;
                    name = DEF_STR;
                    file = DEF_STR;
                    x = DEF_STR;
                    y = DEF_STR;
                }
            }
            catch (Exception ex)
            {
                // A failure is returned in retErr rather than shown; the labels are still written
                // with whatever was gathered.
                retErr = ex.Message;
            }
            lblExId.Text = id;
            lblExName.Text = name;
            lblExFile.Text = file;
            lblExX.Text = x;
            lblExY.Text = y;

        }
        /// <summary>
        /// -メインプロットの指定リストのプロットを選択して装飾する。
        /// </summary>
        /// <param name="idx">選択idx</param>
        private void selectPlot(int idx)
        {
            // Redraws the main chart with the series at idx drawn 3 px wide and added last, so it
            // is painted over the others. idx -1 redraws every checked file at normal width.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }

            if (cPlotParam.arrParam.Count == 0)
            {
                return;
            }

            int plotCnt = 0;
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                if (cPlotParam.arrParam[i].bPlot)
                {
                    plotCnt++;
                }
            }
            if (plotCnt == 0)
            {
                return;
            }

            //クリックされたチェック
            setChartLog(chtMain, false);
            Series cSeriesClick = null;

            // Log scale is off while the series collection is rebuilt and is switched back on at
            // the end, matching drawPlot.
            chtMain.Series.Clear();
            if (idx != -1)
            {
                //クリックされたチェック
                if (cPlotParam.arrParam[idx].bPlot)
                {
                    // An unchecked file is not highlighted, so selecting one leaves all lines
                    // thin.
                    cSeriesClick = getSeriesData(idx);
                    cSeriesClick.BorderWidth = 3;
                }
            }

            //チャートにグラフを追加
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                if (idx != i)
                {
                    if (cPlotParam.arrParam[i].bPlot)
                    {
                        Series series = getSeriesData(i);
                        chtMain.Series.Add(series);
                    }
                }
            }
            //クリックされたプロットを最後に追加
            if (cSeriesClick != null)
            {
                chtMain.Series.Add(cSeriesClick);
            }

            setChartLog(chtMain, LOG_MODE_FLG);
            Refresh();
        }
        /// <summary>
        /// - 抜粋プロットを描画する
        /// </summary>
        public void drawPlotEx()
        {
            // Draws the excerpt chart from the active excerpt collection, which setPlotEx must
            // have filled. The Drawing... panel is shown and painted first with Refresh, because
            // the work that follows runs on the UI thread.
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotExParam == null)
            {
                return;
            }

            setChartLog(chtExcerpt, false);
            chtExcerpt.Series.Clear();

            if (cPlotExParam.arrParam.Count == 0)
            {
                return;
            }

            pnlAction.Visible = true;
            Refresh();
            SuspendLayout();
            try
            {
                lblExSet1col.Text = OUTPUT_TYPE;
                lblExcerpt_Set(PLOT_EXCERPT, false);
                lblExXHead.Text = OUTPUT_TYPE + ":";
                lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;

                Series cSeries = getSeriesDataEx();
                chtExcerpt.Series.Add(cSeries);

                double ulimit = 0d;
                double llimit = 0d;
                double dt = 0d;
                // Y limits are rounded outward to the first significant decimal of the extremes.
                // With dMinY 0.0123 and dMaxY 0.0456 both scales are 1000. That gives llimit =
                // floor(12.3)/1000 = 0.012, ulimit = ceil(45.6)/1000 = 0.046 and an interval of
                // (0.046 - 0.012)/5 = 0.0068.
                double maxP = getDecimalPlases(cPlotExParam.dMaxY);
                double minP = getDecimalPlases(cPlotExParam.dMinY);

                llimit = Math.Floor(cPlotExParam.dMinY * minP) / minP;
                ulimit = Math.Ceiling(cPlotExParam.dMaxY * maxP) / maxP;
                // Equal limits, such as a single point, are spread by 0.01 each way so the axis
                // has a non-zero span.
                if (ulimit == llimit)
                {
                    ulimit = ulimit + 0.01;
                    llimit = llimit - 0.01;
                }

                // A limit that is exactly 0 is replaced by 0.01 at the top or -0.01 at the bottom.
                if (ulimit == 0d)
                {
                    ulimit = 0.01;
                }
                if (llimit == 0d)
                {
                    llimit = -0.01;
                }

                chtExcerpt.ChartAreas[0].AxisY.Maximum = ulimit;
                chtExcerpt.ChartAreas[0].AxisY.Minimum = llimit;
                dt = (ulimit - llimit) / 5;
                chtExcerpt.ChartAreas[0].AxisY.Interval = dt;

                // One label every 5 points. getPlotExAreaSize then reads the pixel bounds, once
                // the axis is set.
                chtExcerpt.ChartAreas[0].AxisX.Interval = 5;
                getPlotExAreaSize();

            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message);
            }

            pnlAction.Visible = false;
            ResumeLayout(false);

            Refresh();

        }
        /// <summary>
        /// メインプロットを描画する
        /// </summary>
        public void drawPlot()
        {
            // Rebuilds the main chart from every checked file of the active collection and derives
            // the shared ranges that zooming and scrolling use. It returns with nothing changed
            // when there is no collection or it is empty.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                return;
            }

            pnlAction.Visible = true;
            Refresh();
            SuspendLayout();

            // Log scale is off while series and bounds are replaced. The finally block below turns
            // it back on even if the scroll setup throws.
            setChartLog(chtMain, false);
            setChartZoomReset();
            chtMain.Series.Clear();
            try
            {
                lblSet1col.Text = OUTPUT_TYPE;

                //グラフを追加
                for (int i = 0; i < cPlotParam.arrParam.Count; i++)
                {
                    if (cPlotParam.arrParam[i].bPlot)
                    {
                        Series series = getSeriesData(i);
                        chtMain.Series.Add(series);
                    }
                }

                // Bounds are widened to whole decades and kept positive. An X maximum of 350
                // becomes 1000, an X minimum of 350 becomes 100, and a zero minimum becomes 1e-15
                // through getLog10Data.
                double xPlusMax = getLog10Data(getBuffMaxMin(true, cPlotParam.dXMax));
                double xPlusMin = getLog10Data(getBuffMaxMin(false, cPlotParam.dXMin));
                double yPlusMax = getLog10Data(getBuffMaxMin(true, cPlotParam.dYMax));
                double yPlusMin = getLog10Data(getBuffMaxMin(false, cPlotParam.dYMin));
                chtMain.ChartAreas[0].AxisX.Minimum = xPlusMin; //X座標最小値
                chtMain.ChartAreas[0].AxisX.Maximum = xPlusMax; //X座標最大値
                chtMain.ChartAreas[0].AxisY.Minimum = yPlusMin; //Y座標最小値
                chtMain.ChartAreas[0].AxisY.Maximum = yPlusMax; //Y座標最大値

                MAIN_ALL_VAL_MIN = new PointF((float)xPlusMin, (float)yPlusMin);
                MAIN_ALL_VAL_MAX = new PointF((float)xPlusMax, (float)yPlusMax);

                // The exponent form, e.g. -3 for 0.001, is what the log axes' view and the wheel
                // zoom compare against.
                if (LOG_MODE_FLG)
                {
                    MAIN_ALL_LOG_MIN = new PointF((float)Math.Log10(xPlusMin), (float)Math.Log10(yPlusMin));
                    MAIN_ALL_LOG_MAX = new PointF((float)Math.Log10(xPlusMax), (float)Math.Log10(yPlusMax));
                }

                initMainScroll();

                try
                {
                    // When zoomed, the existing window is kept and only the scrollbars are resized
                    // and moved to it. Otherwise the window becomes the whole range and the
                    // scrollbars are disabled.
                    if (PLOT_ZOOM)
                    {
                        setMainScrolWidth();
                        setMainScrolHeight();

                        sclhPlot.Value = getMainScrollHorizontalValue(MAIN_SCL_AREA_VL_ST.X);
                        sclvPlot.Value = getMainScrollVarticalValue(MAIN_SCL_AREA_VL_LT.Y);

                        MAIN_SCRL_BEF_VAL_H = sclhPlot.Value;
                        MAIN_SCRL_BEF_VAL_V = sclvPlot.Value;
                    }
                    else
                    {
                        if (LOG_MODE_FLG)
                        {
                            xPlusMin = MAIN_ALL_LOG_MIN.X; //X座標最小値
                            xPlusMax = MAIN_ALL_LOG_MAX.X; //X座標最大値
                            yPlusMin = MAIN_ALL_LOG_MIN.Y; //Y座標最小値
                            yPlusMax = MAIN_ALL_LOG_MAX.Y; //Y座標最大値
                        }

                        setMainScaleAreaHrizontal(xPlusMin, xPlusMax);
                        setMainScaleAreaVartical(yPlusMin, yPlusMax);
                        sclhPlot.Enabled = false;
                        sclvPlot.Enabled = false;

                        // Pixel bounds are only re-measured for the unzoomed view.
                        getPlotAreaSize();
                    }
                }
                finally
                {
                    setChartLog(chtMain, LOG_MODE_FLG);

                    if (LOG_MODE_FLG)
                    {
                        // Custom labels write each decade as 10^n, since the axis positions are
                        // exponents.
                        setChtMainLogXLavel(MAIN_ALL_VAL_MIN.X,MAIN_ALL_VAL_MAX.X);
                        setChtMainLogYLavel(MAIN_ALL_VAL_MIN.Y, MAIN_ALL_VAL_MAX.Y);
                    }
                }

                setMainRangeXY();
            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message);
            }

            pnlAction.Visible = false;
            ResumeLayout(false);
            Refresh();
        }
        /// <summary>
        /// Replaces the X labels with one per decade, each spanning its exponent ±0.5; min 0.001
        /// and max 100 give 10^-3 through 10^2. The (int) cast truncates toward zero, so a log of
        /// -2.7 starts the labels at -2.
        /// </summary>
        private void setChtMainLogXLavel(double min, double max)
        {
            chtMain.ChartAreas[0].AxisX.CustomLabels.Clear();

            double logMin = 0d;
            double logMax = 0d;
            logMin = Math.Log10(min);
            logMax = Math.Log10(max);
            double IntervalX = chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;

            string logstr = "";
            for (int i = (int)logMin; i <= (int)logMax; i++)
            {
                logstr = "10^" + i.ToString();

                CustomLabel customLabel = new CustomLabel();
                customLabel.Text = logstr;// ラベル
                customLabel.FromPosition = i - 0.5;// 開始位置
                customLabel.ToPosition = i + 0.5;// 終了位置
                customLabel.RowIndex = 0;
                customLabel.LabelMark = LabelMarkStyle.None;

                chtMain.ChartAreas[0].AxisX.CustomLabels.Add(customLabel);

            }
        }
        /// <summary>
        /// Y-axis counterpart of setChtMainLogXLavel.
        /// </summary>
        private void setChtMainLogYLavel(double min, double max)
        {
            chtMain.ChartAreas[0].AxisY.CustomLabels.Clear();

            double logMin = 0d;
            double logMax = 0d;
            logMin = Math.Log10(min);
            logMax = Math.Log10(max);

            for (int i = (int)logMin; i <= (int)logMax; i++)
            {
                string logstr = "10^" + i.ToString();

                CustomLabel customLabel = new CustomLabel();
                customLabel.Text = logstr;// ラベル
                customLabel.FromPosition = i - 0.5;// 開始位置
                customLabel.ToPosition = i + 0.5;// 終了位置
                customLabel.RowIndex = 0;
                customLabel.LabelMark = LabelMarkStyle.None;

                chtMain.ChartAreas[0].AxisY.CustomLabels.Add(customLabel);

            }
        }
        /// <summary>
        /// True when a chtMain pixel lies within the measured data area, edges included. Drags and
        /// focus changes outside the plot are ignored through it.
        /// </summary>
        public bool checkPlotArea(Point location)
        {
            //プロット範囲外なら範囲を設定しない
            if (location.X > MAIN_PLT_AREA_PX_LT.X || location.X < MAIN_PLT_AREA_PX_ST.X)
            {
                return false;
            }
            if (location.Y > MAIN_PLT_AREA_PX_LT.Y || location.Y < MAIN_PLT_AREA_PX_ST.Y)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same test against the excerpt chart's measured area.
        /// </summary>
        public bool checkPlotExArea(Point location)
        {
            //プロット範囲外なら範囲を設定しない
            if (location.X > EXCERPT_PLT_AREA_PX_LT.X || location.X < EXCERPT_PLT_AREA_PX_ST.X)
            {
                return false;
            }
            if (location.Y > EXCERPT_PLT_AREA_PX_LT.Y || location.Y < EXCERPT_PLT_AREA_PX_ST.Y)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// -プロットリストを作り直す
        /// </summary>
        public void setListPlotFile()
        {
            // Rebuilds both the checked list box and the grid in collection order, so item i
            // always stands for arrParam[i]. setListPlotFlg and the selection handlers rely on
            // that order.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }

            cklstPlotFile.Items.Clear();
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                cklstPlotFile.Items.Add(cPlotParam.arrParam[i].sFileName, cPlotParam.arrParam[i].bPlot);
            }
            dgPlotFile_Set(cPlotParam);

            lblSet1col.Text = OUTPUT_TYPE;

            lblExSet1col.Text = OUTPUT_TYPE;

            lblExXHead.Text = OUTPUT_TYPE + ":";
            lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;

        }
        /// <summary>
        /// -プロットーカラーをセットしなおす
        /// </summary>
        public void setPlotColor()
        {
            // Colours cycle by list position: each file gets i modulo the table length, so with an
            // n-entry table file n reuses colour 0.
            int tableIdx = 0;
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }

            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                tableIdx = i % CLS_COLORTABLE.m_arrColorIndex.Length;
                cPlotParam.arrParam[i].iColor = tableIdx;
            }
        }

        public void setPlotEx()
        {
            // Rebuilds the active excerpt collection with one entry per main-chart file, in the
            // same order and with the same check state, so index i of both lists is one file. Each
            // entry's id is its position padded to three digits, e.g. 000, 001.
            bool bPLot = false;
            double dMax = 0;
            double dMin = 99;

            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotParam == null || cPlotExParam == null)
            {
                return;
            }

            cPlotExParam.iId = 0;
            cPlotExParam.dExcerptVal = PLOT_EXCERPT;
            cPlotExParam.s1stCol = OUTPUT_TYPE;
            cPlotExParam.arrParam.Clear();

            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                bPLot = cPlotParam.arrParam[i].bPlot;

                clsPlotExParam cExParam = new clsPlotExParam();
                cExParam.bPlot = bPLot;
                cExParam.sId = CLS_COMMON.getDisitNumPadding(cPlotExParam.arrParam.Count.ToString(), "0", 3);
                cExParam.arrFile = new List<string>(cPlotParam.arrParam[i].arrFile);
                cExParam.sName = CLS_COMMON.getFileNameWithoutExtension(CLS_COMMON.getFileName(cPlotParam.arrParam[i].sFileName));
                // Each entry takes the point of its file whose column 1 is closest to the excerpt
                // value.
                getDataClosest(cPlotExParam.dExcerptVal, i, ref cExParam.cData);

                cPlotExParam.arrParam.Add(cExParam);

            }
            // The Y extremes over the checked entries become the excerpt axis limits in
            // drawPlotEx.
            getPlotExMaxMin(ref dMax, ref dMin);
            cPlotExParam.dMaxY = dMax;
            cPlotExParam.dMinY = dMin;
        }

        /// <summary>
        /// Both results are 0 when there is no collection or no checked entry. Otherwise min starts
        /// at 9999 and max at 0, so the returned max is never below 0.
        /// </summary>
        public void getPlotExMaxMin(ref double retMax, ref double retMin)
        {
            retMax = 0;
            retMin = 0;
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotExParam == null)
            {
                return;
            }

            int iCnt = checkPlotExFlg();
            if (iCnt == 0)
            {
                return;
            }

            retMin = 9999;
            retMax = 0;
            for (int i = 0; i < cPlotExParam.arrParam.Count; i++)
            {
                if (cPlotExParam.arrParam[i].bPlot)
                {
                    if (retMax < cPlotExParam.arrParam[i].cData.d2Col)
                    {
                        retMax = cPlotExParam.arrParam[i].cData.d2Col;
                    }
                    if (retMin > cPlotExParam.arrParam[i].cData.d2Col)
                    {
                        retMin = cPlotExParam.arrParam[i].cData.d2Col;
                    }
                }
            }
        }

        /// <summary>
        /// -選択されたファイルを読み込んで、引数のリストにセットする。
        /// -読込失敗が発生した時はメッセージ文言を返却する。
        /// -返却値に失敗内容を設定する。
        /// </summary>
        /// <param name="file">指定フィル名:フルパス</param>
        /// <param name="retArrParam">指定リスト格納先</param>
        /// <param name="retErr">エラーメッセージ格納先</param>
        public bool setPlotFile(string file, ref List<clsPlotParam> retArrParam, ref string retErr, ref string retDiff)
        {
            // Loads one file and appends it to retArrParam when the list is empty or its output
            // type matches the list's first entry. The file is read in one format and, failing
            // that, in the subtract format; only when both fail is false returned, with the
            // loader's message. A type mismatch still returns true but leaves the list unchanged
            // and describes the file in retDiff.
            bool retBln = false;
            retErr = "";
            retDiff = "";

            clsPlotParam cPlotParam = new clsPlotParam();
            if (!CLS_DAT_FUNC.loadDatToSAngler(file, ref cPlotParam))
            {
                cPlotParam = new clsPlotParam();
                if (!CLS_DAT_FUNC.loadDatSubtractToAxis(file, ref cPlotParam))
                {
                    retErr = CLS_DAT_FUNC.ErrMsg;
                    return retBln;
                }
            }

            bool bSet = true;
            if(retArrParam.Count > 0)
            {
                if (!retArrParam[0].sOutputType.Equals(cPlotParam.sOutputType))
                {
                    bSet = false;
                }
            }

            if (bSet)
            {
                retArrParam.Add(cPlotParam);
            }
            else
            {
                retDiff = cPlotParam.sFileName + " ...Output type: " + cPlotParam.s1stCol; 
            }
            retBln = true;
            return retBln;
        }
        /// <summary>
        /// Rounds a value outward to a whole power of ten. For 350, log10 is 2.544 and rounds to 3:
        /// as a maximum 3 is kept, giving 1000; as a minimum 3 is above 2.544, so it drops to 2,
        /// giving 100. A value of 0 has log10 -Infinity and comes back as 0.
        /// </summary>
        private double getBuffMaxMin(bool max, double value)
        {
            double retVal = 0;

            double dOrg = Math.Log10(value);
            double dLog = Math.Log10(value);
            dLog = Math.Round(dLog);
            if (max)
            {
                if (dLog < dOrg)
                {
                    dLog = dLog + 1;
                }
            }
            else
            {
                if (dLog > dOrg)
                {
                    dLog = dLog - 1;
                }
            }
            dLog = Math.Pow(10, dLog);

            retVal = dLog;
            return retVal;
        }
        /// <summary>
        /// Finds the index span of points whose column 1 lies between start and last, comparing
        /// clamped values in log mode. Both ends NaN means the whole range and returns the first
        /// file's point count; exactly one NaN is an error. If no value reaches start, all results
        /// stay 0.
        /// </summary>
        private bool getPlotRangeNum(clsPlotParam cPlotParam, double start, double last, ref double retStart, ref double retLast, ref int retNum, ref string retErr)
        {
            retStart = 0; //開始位置
            retLast = 0; //終了位置
            retErr = "";
            retNum = 0; //数
            bool retBln = false;

            clsPlot cPlot = getPlotDataParam(PLOT_MODE);
            if (cPlot == null)
            {
                return false;
            }

            bool bDatRange = true;
            bool bFind = false;
            double findVal = 0;
            if (double.IsNaN(start) && double.IsNaN(last))
            {
                retStart = start;
                retLast = last;
                retNum = cPlot.arrParam[0].arrData.Count;
                return bDatRange;
            }

            if (double.IsNaN(start) || double.IsNaN(last))
            {
                retErr = "Specified range is invalid.";
                bDatRange = false;
                return bDatRange;
            }

            for (int i = 0; i < cPlotParam.arrData.Count; i++)
            {
                findVal = cPlotParam.arrData[i].d1Col;

                if (LOG_MODE_FLG)
                {
                    findVal = getLog10Data(findVal);
                }

                if (!bFind)
                {
                    if (findVal >= start)
                    {
                        bFind = true;
                        retStart = i;
                    }
                }
                else
                {
                    if (findVal > last)
                    {
                        bFind = false;
                        retLast = i;
                        bDatRange = true;
                        break;
                    }
                    retNum = retNum + 1;
                }
            }
            // The data ended while still inside the range, so the span runs to the last point: 10
            // points from index 4 give retLast 9 and retNum 6.
            if (bFind)
            {
                retLast = cPlotParam.arrData.Count - 1;
                retNum = (int)(retLast - retStart + 1);
            }
            return bDatRange;
        }

        /// <summary>
        /// Returns the value unchanged unless it is zero or negative; those become DBL_MIN so they
        /// can be placed on a logarithmic axis.
        /// </summary>
        private double getLog10Data(double val)
        {
            double retVal = val;

            if (retVal <= 0)
            {
                retVal = DBL_MIN;
            }
            return retVal;
        }
        /// <summary>
        /// Returns a rounding scale for drawPlotEx: 10 raised to one more than the first non-zero
        /// digit's distance after the point. For 0.0123 the point is at string index 1 and the 1 at
        /// index 3, giving 10^3 = 1000. For 12.5 the first non-zero digit is before the point,
        /// giving 10.
        /// </summary>
        private double getDecimalPlases(double value)
        {
            double retVal = 0;

            string strVal = value.ToString();
            int iIndex = strVal.IndexOf(".");
            int iDigit = 0;
            int iVal = 0;
            for (int i = 0; i < strVal.Length; i++)
            {
                if (i != iIndex)
                {
                    int.TryParse(strVal.Substring(i, 1), out iVal);
                    if (iVal > 0)
                    {
                        iDigit = i;
                        break;
                    }
                }
            }
            if (iDigit < iIndex)
            {
                retVal = 10;
            }
            else
            {
                iDigit = (iDigit - iIndex) + 1;
                retVal = Math.Pow(10, iDigit);
            }
            return retVal;
        }

        /// <summary>
        /// Reports how far the first non-zero digit is from the decimal point and whether it lies
        /// after it: 0.00450 gives true and 3; 120.5 gives false and 3.
        /// </summary>
        private void getDecimalPlaces(string val, ref bool retDecimal, ref int retDigit)
        {
            retDecimal = false;
            retDigit = 0;

            int iIndex = val.IndexOf(".");
            int iDigit = 0;
            int iVal = 0;
            for (int i = 0; i < val.Length; i++)
            {
                if (i != iIndex)
                {
                    int.TryParse(val.Substring(i, 1), out iVal);
                    if (iVal > 0)
                    {
                        if (i > iIndex)
                        {
                            retDecimal = true;
                        }
                        retDigit = Math.Abs(i - iIndex);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// -プロットの表示情報を取得
        /// </summary>
        /// <param name="idx">Plotlistインデックス</param>
        /// <returns>グラフ表示用情報</returns>
        private Series getSeriesData(int idx)
        {
            // Builds the line for file idx, named after the file and coloured from its iColor.
            // Points with a column-2 value of 0 or less are skipped, so the log Y axis never
            // receives them, and X values are clamped through getLog10Data.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return null;
            }

            Series series = new Series(cPlotParam.arrParam[idx].sFileName);

            double dVal1 = 0;
            double dVal2 = 0;
            for (int j = 0; j < cPlotParam.arrParam[idx].arrData.Count; j++)
            {
                if (cPlotParam.arrParam[idx].arrData[j].d2Col > 0)
                {
                    dVal1 = getLog10Data(cPlotParam.arrParam[idx].arrData[j].d1Col);
                    dVal2 = cPlotParam.arrParam[idx].arrData[j].d2Col;
                    series.Points.AddXY(dVal1, dVal2);
                }
            }

            series.Color = getPlotColor(cPlotParam.arrParam[idx].iColor);
            series.ChartType = SeriesChartType.Line;

            return series;
        }
        /// <summary>
        /// -抜粋プロットの表示情報を取得
        /// </summary>
        /// <returns>グラフ表示用情報</returns>
        private Series getSeriesDataEx()
        {
            // Places each checked excerpt entry at X = 1, 2, 3... in list order, with its id as
            // the axis label. Unchecked entries are left out, so point index and checked-entry
            // position match.
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotExParam == null)
            {
                return null;
            }

            Series series = new Series();

            double iX_Value = 1;
            int iPt = 0;
            for (int i = 0; i < cPlotExParam.arrParam.Count; i++)
            {
                if (cPlotExParam.arrParam[i].bPlot)
                {
                    series.Points.AddXY(iX_Value, cPlotExParam.arrParam[i].cData.d2Col);
                    series.Points[iPt].AxisLabel = cPlotExParam.arrParam[i].sId;
                    iX_Value++;
                    iPt++;
                }
            }

            series.Color = Color.DarkCyan;
            series.ChartType = SeriesChartType.Line;
            series.BorderWidth = 2;
            series.MarkerSize = 8;
            series.MarkerStyle = MarkerStyle.Circle;

            return series;
        }
        /// <summary>
        /// Scans file idx for the point whose column 1 is nearest dExceprt; for 0.05 and points
        /// 0.04, 0.051, 0.06 it picks 0.051. The strict comparison keeps the first of equally close
        /// points. The starting distance 99 means a file with no point within 99 yields a default
        /// clsPlotData.
        /// </summary>
        private void getDataClosest(double dExceprt, int idx, ref clsPlotData retData)
        {
            clsPlot cPlot = getPlotDataParam(PLOT_MODE);
            if (cPlot == null)
            {
                return;
            }

            clsPlotParam cPlotParam = cPlot.arrParam[idx];
            clsPlotData cClosestData = new clsPlotData();

            double dMin = 99;
            double pltVal = 0;
            for (int i = 0; i < cPlotParam.arrData.Count; i++)
            {
                pltVal = Math.Abs(cPlotParam.arrData[i].d1Col - dExceprt);
                if (dMin > pltVal)
                {
                    cClosestData.d1Col = cPlotParam.arrData[i].d1Col;
                    cClosestData.d2Col = cPlotParam.arrData[i].d2Col;
                    dMin = pltVal;
                }
            }

            retData = cClosestData.Clone();

        }
        /// <summary>
        /// -マウスで選択されたエリア情報を取得
        /// </summary>
        /// <param name="start">開始座標</param>
        /// <param name="last">終了座標</param>
        /// <param name="retPos">表示用始点座標</param>
        /// <param name="retWidth">表示用幅</param>
        /// <param name="retHeight">表示用高さ</param>
        private void getScaleShowArea(Point start, Point last, ref Point retPos, ref int retWidth, ref int retHeight)
        {
            // Turns two drag corners into a top-left point plus size: start (100, 50) and last
            // (60, 80) give position (60, 50), width 40 and height 30.
            retWidth = 0;
            retHeight = 0;

            int st_X = start.X;
            int st_Y = start.Y;
            if (start.X > last.X)
            {
                st_X = last.X;
            }
            if (start.Y > last.Y)
            {
                st_Y = last.Y;
            }

            retWidth = Math.Abs(last.X - start.X);
            retHeight = Math.Abs(last.Y - start.Y);
            retPos = new Point(st_X, st_Y);
        }
        /// <summary>
        /// Converts a chtMain pixel to axis values. Callers compare the result with the exponent
        /// bounds, treating it as exponents on the log axes.
        /// </summary>
        private PointF getMainPixelPositionToValue(int x, int y)
        {
            double retX = chtMain.ChartAreas[0].AxisX.PixelPositionToValue(x);
            double retY = chtMain.ChartAreas[0].AxisY.PixelPositionToValue(y);
            PointF retF = new PointF((float)retX, (float)retY);
            return retF;
        }
        private PointF getExcerptPixelPositionToValue(int x, int y)
        {
            double retX = chtExcerpt.ChartAreas[0].AxisX.PixelPositionToValue(x);
            double retY = chtExcerpt.ChartAreas[0].AxisY.PixelPositionToValue(y);

            PointF retF = new PointF((float)retX, (float)retY);
            return retF;
        }
        #endregion

        #region Innnerメソッド
        /// <summary>
        /// -プロットリストを作成する。
        /// </summary>
        /// <param name="arrFile">呼出元ファイルリスト</param>
        private void entryPlotFileList(string[] arrFile)
        {
            // Loads dropped files into the active collection and redraws. Files with the wrong
            // extension are listed in one message box, and files of another output type are listed
            // in the information panel.
            string sErr = "";
            string sErrList = "";
            bool bSame = false;
            string sDiffMsg = "";
            string sUpdate = "";
            List<clsPlotParam> arrParam = new List<clsPlotParam>();
            arrParam.Clear();
            bool bEntry = false;

            List<string> sortFiles = new List<string>();

            if (!CLS_COMMON.sortList(arrFile, ref sortFiles, ref sErr))
            {
                CLS_COMMON.showMsg(sErr);
                return;
            }

            // arrParam grows across the loop and is passed whole to setPlotDataParam each time, so
            // earlier files are submitted again. add_PLOT_DATA_Param replaces entries with the
            // same file name, so they are not duplicated.
            foreach (string file in sortFiles.ToArray())
            {
                if (checkEntryFile(file, ref bSame))
                {
                    if (!bSame)
                    {
                        sErr = "";
                        sUpdate = "";
                        clsPlotParam cPlotParam = new clsPlotParam();
                        if (setPlotFile(file, ref arrParam, ref sErr, ref sUpdate))
                        {
                            bEntry = true;
                        }
                        setPlotDataParam(arrParam);

                        if (sUpdate.Length > 0)
                        {
                            if (sDiffMsg.Length == 0)
                            {
                                sDiffMsg = "Different type of output file has been specified.\r\n\r\n";
                            }
                            sDiffMsg = sDiffMsg + "  - "+ sUpdate + "\r\n";
                        }
                    }
                }
                else
                {
                    sErrList = sErrList + "- " + file + "\r\n";
                }
            }

            if (sErrList.Length > 0)
            {
                CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + sErrList);
            }

            // Lists, colours and charts are only rebuilt when at least one file was read.
            if (bEntry)
            {
                setPlotColor();
                setListPlotFile();
                setBtnScaleEnabled();
                pnlDatAve.Visible = false;
                pnlSubtract.Visible = false;
                pnlHidden.Visible = true;

                drawPlot();
                if (PLOT_ZOOM)
                {
                    setScaleArea();
                }

                chtExcerpt.Series.Clear();
                resetParamEx();
                PLOT_EX_ZOOM = false;
                // An excerpt value already set is reapplied to the new data.
                if (PLOT_EXCERPT > 0d)
                {
                    btnExPlot_Click(null, null);
                    drawPlotEx();
                }
            }

            if (sDiffMsg.Length > 0)
            {
                txtInfomation.Text = sDiffMsg;
                pnlInformation.Visible = true;
                pnlInformation.Enabled = true;
            }
        }
        /// <summary>
        /// Splits a line on '/' and takes the text after 'X: ' and 'Y: ', so 'X: 512.3 / Y: 498.1'
        /// gives 512.3 and 498.1. A missing part stays empty.
        /// </summary>
        private void getParamCenter(string line, ref string retCenterX, ref string retCenterY)
        {
            retCenterX = "";
            retCenterY = "";
            string[] items = line.Split('/');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Contains("X: "))
                {
                    retCenterX = items[i].Replace("X: ", "").Trim();
                }
                else if (items[i].Contains("Y: "))
                {
                    retCenterY = items[i].Replace("Y: ", "").Trim();
                }
            }
        }
        /// <summary>
        /// Same parsing for tilts, keyed on 'H: ' and 'V: '.
        /// </summary>
        private void getParamTilts(string line, ref string retHorizontal, ref string retVertical)
        {
            retHorizontal = "";
            retVertical = "";
            string[] items = line.Split('/');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Contains("H: "))
                {
                    retHorizontal = items[i].Replace("H: ", "").Trim();
                }
                else if (items[i].Contains("V: "))
                {
                    retVertical = items[i].Replace("V: ", "").Trim();
                }
            }
        }
        /// <summary>
        /// -項目追加対象の拡張子かを判定
        /// </summary>
        /// <returns>判定結果</returns>
        private bool checkEntryFile(string file, ref bool retSame)
        {
            // Accepts a file only when its extension matches the first entry of
            // SAVE_FILE_EXTENSION. retSame is always returned false, so callers always go on to
            // load an accepted file.
            bool retBln = false;
            retSame = false;

            //拡張子チェック NG
            if (!CLS_COMMON.getFileExtension(file).Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]))
            {
                return retBln;
            }
            retBln = true;
            return retBln;
        }
        /// <summary>
        /// Counts checked excerpt entries; -1 when there is no collection for the mode.
        /// </summary>
        private int checkPlotExFlg()
        {
            clsPlotEx cPlotParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return -1;
            }

            int  iCnt = 0;
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                if (cPlotParam.arrParam[i].bPlot)
                {
                    iCnt++;
                }
            }
            return iCnt;
        }
        /// <summary>
        /// Counts checked main-chart files; -1 when there is no collection.
        /// </summary>
        private int checkPlotFlg()
        {
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return -1;
            }

            int iCnt = 0;
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                if (cPlotParam.arrParam[i].bPlot)
                {
                    iCnt++;
                }
            }
            return iCnt;
        }
        /// <summary>
        /// -プロットリストのチェック状態をパラメータにセット
        /// </summary>
        private void setListPlotFlg()
        {
            // Copies the check marks of cklstPlotFile into bPlot of both collections by index.
            // This assumes the list box holds one item per file in collection order, as
            // setListPlotFile builds it, and that a non-empty excerpt list has the same length.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotParam == null || cPlotExParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                return;
            }

            bool bChk = false;
            for (int i = 0; i < cPlotParam.arrParam.Count; i++)
            {
                bChk = cklstPlotFile.GetItemChecked(i);
                cPlotParam.arrParam[i].bPlot = bChk;
                if (cPlotExParam.arrParam.Count > 0)
                {
                    cPlotExParam.arrParam[i].bPlot = bChk;
                }
            }
        }

        /// <summary>
        /// Enables or disables dropping, chart interaction and the list buttons together.
        /// </summary>
        public void setProcessMode(bool flg)
        {
            cklstPlotFile.AllowDrop = flg;
            dgPlotFile.AllowDrop = flg;
            chtMain.Enabled = flg;
            chtExcerpt.Enabled = flg;
            btnListClear.Enabled = flg;
            btnChecked.Enabled = flg;
            btnUnchecked.Enabled = flg;
            btnListRedraw.Enabled = flg;
            btnExPlot.Enabled = flg;
        }
        private void getPlotAreaSize()
        {
            // Measures where the full data range falls in chtMain pixels and stores the ends in
            // order. Y pixels grow downwards, so the maximum usually gives the smaller Y
            // coordinate and is swapped into ST.
            Axis axs_X = chtMain.ChartAreas[0].AxisX;
            Axis axs_Y = chtMain.ChartAreas[0].AxisY;

            double dXs = axs_X.ValueToPixelPosition(MAIN_ALL_VAL_MIN.X);
            double dXl = axs_X.ValueToPixelPosition(MAIN_ALL_VAL_MAX.X);
            double dYs = axs_Y.ValueToPixelPosition(MAIN_ALL_VAL_MIN.Y);
            double dYl = axs_Y.ValueToPixelPosition(MAIN_ALL_VAL_MAX.Y);

            MAIN_PLT_AREA_PX_ST.X = (float)dXs;
            MAIN_PLT_AREA_PX_LT.X = (float)dXl;
            if (dXs > dXl)
            {
                MAIN_PLT_AREA_PX_ST.X = (float)dXl;
                MAIN_PLT_AREA_PX_LT.X = (float)dXs;
            }

            MAIN_PLT_AREA_PX_ST.Y = (float)dYs;
            MAIN_PLT_AREA_PX_LT.Y = (float)dYl;
            if (dYs > dYl)
            {
                MAIN_PLT_AREA_PX_ST.Y = (float)dYl;
                MAIN_PLT_AREA_PX_LT.Y = (float)dYs;
            }
        }
        private void getPlotExAreaSize()
        {
            // Measures the excerpt chart's axis bounds in pixels and stores them ordered the same
            // way.
            Axis axs_X = chtExcerpt.ChartAreas[0].AxisX;
            Axis axs_Y = chtExcerpt.ChartAreas[0].AxisY;
            double dbl_Xs = axs_X.Minimum;
            double dbl_Ys = axs_Y.Minimum;
            double dbl_Xe = axs_X.Maximum;
            double dbl_Ye = axs_Y.Maximum;

            dbl_Xs = axs_X.ValueToPixelPosition(dbl_Xs);
            dbl_Xe = axs_X.ValueToPixelPosition(dbl_Xe);
            dbl_Ys = axs_Y.ValueToPixelPosition(dbl_Ys);
            dbl_Ye = axs_Y.ValueToPixelPosition(dbl_Ye);


            EXCERPT_PLT_AREA_PX_ST.X = (float)dbl_Xs; 
            EXCERPT_PLT_AREA_PX_LT.X = (float)dbl_Xe;
            if (dbl_Xs > dbl_Xe)
            {
                EXCERPT_PLT_AREA_PX_ST.X = (float)dbl_Xe;
                EXCERPT_PLT_AREA_PX_LT.X = (float)dbl_Xs;
            }

            EXCERPT_PLT_AREA_PX_ST.Y = (float)dbl_Ys;
            EXCERPT_PLT_AREA_PX_LT.Y = (float)dbl_Ye;
            if (dbl_Ys > dbl_Ye)
            {
                EXCERPT_PLT_AREA_PX_ST.Y = (float)dbl_Ye;
                EXCERPT_PLT_AREA_PX_LT.Y = (float)dbl_Ys;
            }


        }
        /// <summary>
        /// -プロットの色を取得
        /// </summary>
        /// <param name="idx">idx</param>
        /// <returns>プロット用色</returns>
        public Color getPlotColor(int idx)
        {
            // idx -1 gives Color.Empty. Any other index is wrapped into the table, so with n
            // entries index n + 1 yields entry 1.
            Color retColor = Color.Empty;
            if (idx != -1)
            {
                clsColorInfo cColorInfo = CLS_COLORTABLE.getColorInfo(idx % CLS_COLORTABLE.m_arrColorIndex.Length);
                retColor = Color.FromArgb(cColorInfo.Alpha, cColorInfo.R, cColorInfo.G, cColorInfo.B);
            }
            return retColor;
        }
        /// <summary>
        /// -使用州のカラーテーブル ID 取得
        /// </summary>
        /// <returns>使用色ID</returns>
        public int getPlotColorIdx()
        {
            // Returns the first table index not used by any file. iColorErr counts the used
            // indices passed over; above PLOT_MAX the first file's colour is returned. If every
            // index is used without passing that limit, the result stays 0.
            int iRetVal = 0;
            int i = 0;
            int iCnt = 0;
            int iColorErr = 0;
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return -1;
            }
            for (int j = 0; j < CLS_COLORTABLE.m_arrColorIndex.Length; j++)
            {
                iCnt = 0;
                for (i = 0; i < cPlotParam.arrParam.Count; i++)
                {
                    if (j.Equals(cPlotParam.arrParam[i].iColor))
                    {
                        break;
                    }
                    iCnt++;
                }
                if (iCnt >= cPlotParam.arrParam.Count)
                {
                    iRetVal = j;
                    break;
                }
                iColorErr++;
            }

            if (iColorErr > PLOT_MAX)
            {
                iRetVal = cPlotParam.arrParam[0].iColor;
            }
            return iRetVal;
        }
        /// <summary>
        /// -文言一行の色見本線描画
        /// </summary>
        /// <param name="color">色</param>
        private void drawSampleLine(int color)
        {

            // Fills a new bitmap the size of pbxColorLine with the file's colour and swaps it in,
            // disposing the previous image first.
            Color color1 = Color.Empty;

            color1 = getPlotColor(color);
            Bitmap image = new Bitmap(pbxColorLine.Width, pbxColorLine.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                SolidBrush solidBrush = new SolidBrush(color1);
                graphics.FillRectangle(solidBrush, 0, 0, pbxColorLine.Width, pbxColorLine.Height);
                solidBrush.Dispose();
                solidBrush = null;
            }

            if (pbxColorLine.Image != null)
            {
                pbxColorLine.Image.Dispose();
                pbxColorLine.Image = null;
            }

            pbxColorLine.Image = image;
        }
        /// <summary>
        /// -X、Y軸の固定表示
        /// </summary>
        private void drawScaleArea(bool reset = false)
        {
            // reset true returns to the full view and clears the zoom flag. Otherwise the stored
            // window is applied with setScaleArea and the view is marked zoomed, which drawPlot
            // later keeps.
            if (reset)
            {
                PLOT_ZOOM = false;
                setChartZoomReset();
                setMainRangeXY();
            }
            else
            {
                setScaleArea();
                PLOT_ZOOM = true;
            }
        }

        /// <summary>
        /// X、Y軸の固定表示  <- 抜粋
        /// </summary>
        private void drawScaleExArea(bool reset = false)
        {
            // Excerpt counterpart: reset returns to the full view, otherwise the stored X window
            // is applied.
            if (reset)
            {
                setChartExZoomReset();
                PLOT_EX_ZOOM = false;
            }
            else
            {
                setScaleExArea();
                PLOT_EX_ZOOM = true;
            }
        }
        private void setPlotParam(clsPlotParam param)
        {
            // Fills the detail area for one file and shows the panel for its type: Subtract shows
            // pnlSubtract, DatAverage shows pnlDatAve, and other types show neither. pnlHidden is
            // hidden first so the labels become visible.
            this.lblSet2col.Text = param.s2ndCol;
            this.lblSetCenter.Text = "X=" + param.sCenterX + "  Y=" + param.sCenterY;
            this.lblSetDate.Text = param.sDate;
            this.lblSetDistance.Text = param.sDistance + " [mm]";
            this.lblSetFile.Text = getParamFile1Low(param.arrFile);
            this.lblSetTilts.Text = "H=" + param.sHorizontal + "  V=" + param.sVertical;
            this.lblSetWL.Text = param.sWaveLength + " [A]";

            lblBackFile.Text = param.sBkFileName;
            // Multipliers and concentration are shown with three decimals through the shared
            // format helper.
            lblBackMulti.Text = param.dBkMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
            lblSmpFile.Text = param.sSmpFileName;
            lblSmpMulti.Text = param.dSmpMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
            lblSmpConc.Text = param.dSmpConc.ToString(CLS_COMMON.getFormatStrDecimalValue(3));

            if (param.bPSV)
            {
                lblPsv.Text = param.dPSV.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
            }
            else
            {
                lblPsv.Text = DEF_STR;
            }
            lblFileNum.Text = CLS_COMMON.getFileNumStr(param.arrFile.Count);
            string sAveLine = "";
            // Lists at most three source files. With more, the third line gets a note built from
            // the remaining count, which is 2 for 5 files.
            for (int i = 0; i < param.arrFile.Count; i++)
            {
                string sMore = "";
                if (param.arrFile.Count > 3)
                {
                    sMore = " ... " + CLS_COMMON.getFileNumStr(param.arrFile.Count - 3) + " in the addition.";
                }

                sAveLine = sAveLine + " - " + param.arrFile[i];
                if (i == 2)
                {
                    sAveLine = sAveLine + sMore;
                    break;
                }
                else
                {
                    sAveLine = sAveLine + "\r\n";
                }
            }
            lblAveFiles.Text = sAveLine;

            drawSampleLine(param.iColor);
            pbxColorLine.Visible = true;

            this.pnlSubtract.Visible = false;
            this.pnlDatAve.Visible = false;
            this.pnlHidden.Visible = false;


            switch (param.emType)
            {
                case emPlotType.Subtract:
                    this.pnlSubtract.Visible = true;
                    break;
                case emPlotType.DatAverage:
                    this.pnlDatAve.Visible = true;
                    break;
            }

        }

        public void add_PLOT_DATA_Param(clsPlotParam param)
        {
            // Adds one file to PLOT_AVE (ImgAverage) or PLOT_SUB (DatAverage, Subtract); other
            // types are ignored. Any entry with the same file name is deleted first, walking
            // backwards so removals do not skip indices.
            clsPlot PLOT_DATA = null;

            if (param.emType == emPlotType.ImgAverage)
            {
                PLOT_DATA = PLOT_AVE;
            }
            else if (param.emType == emPlotType.DatAverage || param.emType == emPlotType.Subtract)
            {
                PLOT_DATA = PLOT_SUB;
            }
            else
            {
                return;
            }

            if (PLOT_DATA.arrParam.Count > 0)
            {
                for (int i = PLOT_DATA.arrParam.Count - 1; i >= 0; i--)
                {
                    if (param.sFileName.Equals(PLOT_DATA.arrParam[i].sFileName))
                    {
                        delete_PLOT_DATA_Param(i, param.emType);
                    }
                }
            }

            PLOT_DATA.arrParam.Add(param);

            // -1 marks an unset extent: the first file supplies it and later files only widen it.
            // Y extents come only from positive values, matching the log Y axis.
            if (PLOT_DATA.dXMax == -1)
            {
                PLOT_DATA.dXMax = param.dXMax;
            }
            if (PLOT_DATA.dXMin == -1)
            {
                PLOT_DATA.dXMin = param.dXMin;
            }
            if (PLOT_DATA.dXMax < param.dXMax)
            {
                PLOT_DATA.dXMax = param.dXMax;
            }
            if (PLOT_DATA.dXMin > param.dXMin)
            {
                PLOT_DATA.dXMin = param.dXMin;
            }
            if (param.dYMax > 0)
            {
                if (PLOT_DATA.dYMax == -1)
                {
                    PLOT_DATA.dYMax = param.dYMax;
                }
                if (PLOT_DATA.dYMax < param.dYMax)
                {
                    PLOT_DATA.dYMax = param.dYMax;
                }
            }
            if (param.dYMin > 0)
            {
                if (PLOT_DATA.dYMin == -1)
                {
                    PLOT_DATA.dYMin = param.dYMin;
                }
                if (PLOT_DATA.dYMin > param.dYMin)
                {
                    PLOT_DATA.dYMin = param.dYMin;
                }
            }
        }

  

        private void delete_PLOT_DATA_Param(int idx, emPlotType emType)
        {
            // Removes entry idx and recomputes all four extents by scanning every remaining point,
            // since the removed file may have held an extreme. Y extents use positive values only;
            // with no points left, every extent is -1.
            clsPlot PLOT_DATA = null;

            if (emType ==emPlotType.ImgAverage)
            {
                PLOT_DATA = PLOT_AVE;
            }
            else if(emType == emPlotType.DatAverage || emType == emPlotType.Subtract)
            {
                PLOT_DATA = PLOT_SUB;
            }
            else
            {
                return;
            }

            PLOT_DATA.arrParam.RemoveAt(idx);

            double dMaxX = -1;
            double dMinX = -1;
            double dMaxY = -1;
            double dMinY = -1;

            for (int i = 0; i < PLOT_DATA.arrParam.Count; i++)
            {
                for (int j = 0; j < PLOT_DATA.arrParam[i].arrData.Count; j++)
                {
                    if (dMaxX == -1)
                    {
                        dMaxX = PLOT_DATA.arrParam[i].arrData[j].d1Col;
                    }
                    if (dMinX == -1)
                    {
                        dMinX = PLOT_DATA.arrParam[i].arrData[j].d1Col;
                    }
                    if (dMaxX < PLOT_DATA.arrParam[i].arrData[j].d1Col)
                    {
                        dMaxX = PLOT_DATA.arrParam[i].arrData[j].d1Col;
                    }
                    if (dMinX > PLOT_DATA.arrParam[i].arrData[j].d1Col)
                    {
                        dMinX = PLOT_DATA.arrParam[i].arrData[j].d1Col;
                    }
                    if (PLOT_DATA.arrParam[i].arrData[j].d2Col > 0)
                    {
                        if (dMaxY == -1)
                        {
                            dMaxY = PLOT_DATA.arrParam[i].arrData[j].d2Col;
                        }
                        if (dMinY == -1)
                        {
                            dMinY = PLOT_DATA.arrParam[i].arrData[j].d2Col;
                        }
                        if (dMaxY < PLOT_DATA.arrParam[i].arrData[j].d2Col)
                        {
                            dMaxY = PLOT_DATA.arrParam[i].arrData[j].d2Col;
                        }
                        if (dMinY > PLOT_DATA.arrParam[i].arrData[j].d2Col)
                        {
                            dMinY = PLOT_DATA.arrParam[i].arrData[j].d2Col;
                        }
                    }
                }
            }
            PLOT_DATA.dXMax = dMaxX;
            PLOT_DATA.dXMin = dMinX;
            PLOT_DATA.dYMax = dMaxY;
            PLOT_DATA.dYMin = dMinY;
        }

        public void setPlotDataParam(List<clsPlotParam> arrParam)
        {
            // Routes each parsed file to the collection of the current mode. ImgAverage files only
            // enter PLOT_AVE in Average mode, DatAverage or Subtract files only enter PLOT_SUB in
            // Subtract mode, and everything else is dropped.
            for (int i = 0; i < arrParam.Count; i++)
            {
                clsPlot PLOT_DATA = null;

                if (arrParam[i].emType == emPlotType.ImgAverage)
                {
                    if (PLOT_MODE == emPlotMode.Average)
                    {
                        PLOT_DATA = PLOT_AVE;
                    }
                }
                else if (arrParam[i].emType == emPlotType.DatAverage || arrParam[i].emType == emPlotType.Subtract)
                {
                    if (PLOT_MODE == emPlotMode.Subtract)
                    {
                        PLOT_DATA = PLOT_SUB;
                    }
                }

                if (PLOT_DATA != null)
                {

                    // A collection whose s1stCol still holds --- takes this file's header fields,
                    // sets OUTPUT_TYPE and is emptied, when checkPlotParam fails for the file's
                    // first column.
                    if (!PLOT_DATA.checkPlotParam(arrParam[i].s1stCol) && PLOT_DATA.s1stCol.Equals(DEF_STR))
                    {
                        PLOT_DATA.s1stCol = arrParam[i].s1stCol;
                        PLOT_DATA.s2ndCol = arrParam[i].s2ndCol;
                        PLOT_DATA.sCenterX = arrParam[i].sCenterX;
                        PLOT_DATA.sCenterY = arrParam[i].sCenterY;
                        PLOT_DATA.sWaveLength = arrParam[i].sWaveLength;
                        PLOT_DATA.sDistance = arrParam[i].sDistance;
                        PLOT_DATA.sHorizontal = arrParam[i].sHorizontal;
                        PLOT_DATA.sVertical = arrParam[i].sVertical;
                        OUTPUT_TYPE = PLOT_DATA.s1stCol;
                        PLOT_DATA.arrParam.Clear();
                    }

                    if (PLOT_DATA.checkPlotParam(arrParam[i].s1stCol))
                    {
                        // At 100 files the oldest, index 0, is deleted before the new one is
                        // added.
                        if (PLOT_DATA.arrParam.Count >= PLOT_MAX)
                        {
                            delete_PLOT_DATA_Param(0, arrParam[i].emType);
                        }
                        add_PLOT_DATA_Param(arrParam[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dragged rectangle's corners in the scale panel while dragging. This only
        /// happens when checkScaleParamMsCap accepts them, which also stores them as the main
        /// window.
        /// </summary>
        private void setPnlScaleParamMsCap()
        {
            PointF pntS = new PointF();
            PointF pntL = new PointF();
            string errMsg = "";

            if (checkScaleParamMsCap(ref pntS, ref pntL, ref errMsg))
            {
                lblScaleMinX.Text = getStrMainPlotValue(true,pntS.X);
                lblScaleMinY.Text = getStrMainPlotValue(false,pntS.Y);
                lblScaleMaxX.Text = getStrMainPlotValue(true, pntL.X);
                lblScaleMaxY.Text = getStrMainPlotValue(false,pntL.Y);

                Refresh();
            }
        }
        /// <summary>
        /// Rejects a window narrower than 0.01 on either axis by truncating each end times 100 to
        /// an integer. X ends 1.234 and 1.239 both give 123, a difference of 0, so the window is
        /// refused.
        /// </summary>
        private bool checkMainScale(double startX, double startY, double lastX, double lastY)
        {
            bool retBln = true;

            double wX = (int)(startX * 100) - (int)(lastX * 100);
            double hY = (int)(startY * 100) - (int)(lastY * 100);
            if ((int)wX == 0)
            {
                retBln = false;
            }
            if ((int)hY == 0)
            {
                retBln = false;
            }

            return retBln;
        }
        /// <summary>
        /// Orders the two drag points into a lower and an upper corner and stores them as the main
        /// window. Equal X or Y, as after a click without moving, returns false with no message; a
        /// window too small for checkMainScale returns false with a message. In log mode the
        /// returned corners are real values, while the stored window keeps exponents.
        /// </summary>
        private bool checkScaleParamMsCap(ref PointF retSt, ref PointF retLt, ref string retErr)
        {
            retErr = "";

            double xS = MS_CAP_1.X;
            double yS = MS_CAP_1.Y;
            double xL = MS_CAP_2.X;
            double yL = MS_CAP_2.Y;

            Console.WriteLine("Bef ST:X=" + xS.ToString() + " Y=" + yS.ToString() + " LT:X=" + xL.ToString() + " Y=" + yL.ToString());

            if (MS_CAP_1.X > MS_CAP_2.X)
            {
                xS = MS_CAP_2.X;
                xL = MS_CAP_1.X;
            }
            else if (MS_CAP_1.X == MS_CAP_2.X)
            {
                return false;
            }

            if (MS_CAP_1.Y > MS_CAP_2.Y)
            {
                yS = MS_CAP_2.Y;
                yL = MS_CAP_1.Y;
            }
            else if (MS_CAP_1.Y == MS_CAP_2.Y)
            {
                return false;
            }

            if (!checkMainScale(xS, yS, xL, yL))
            {
                retErr = "Was over the size that can be displayed.";
                return false;
            }

            Console.WriteLine("Aft ST:X=" + xS.ToString() + " Y=" + yS.ToString() + " LT:X=" + xL.ToString() + " Y=" + yL.ToString());

            MAIN_SCL_AREA_VL_ST = new PointF((float)xS, (float)yS);
            MAIN_SCL_AREA_VL_LT = new PointF((float)xL, (float)yL);

            if (LOG_MODE_FLG)
            {
                xS = Math.Pow(10, xS);
                yS = Math.Pow(10, yS);
                xL = Math.Pow(10, xL);
                yL = Math.Pow(10, yL);
            }

            Console.WriteLine("Show ST:X=" + xS.ToString() + " Y=" + yS.ToString() + " LT:X=" + xL.ToString() + " Y=" + yL.ToString());

            retSt = new PointF((float)xS, (float)yS);
            retLt = new PointF((float)xL, (float)yL);
            return true;
        }
        /// <summary>
        /// Counts points of the first file whose column 1 lies in [start, last], both ends
        /// included; -1 without a collection, 0 when it is empty.
        /// </summary>
        private int getRangeNumToX(double start, double last)
        {
            int retVal = 0;
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return -1;
            }

            if (cPlotParam.arrParam.Count > 0)
            {
                for (int j = 0; j < cPlotParam.arrParam[0].arrData.Count; j++)
                {
                    if (cPlotParam.arrParam[0].arrData[j].d1Col >= start && cPlotParam.arrParam[0].arrData[j].d1Col <= last)
                    {
                        retVal++;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// -X、Y軸の固定表示  -->メインプロット
        /// </summary>
        private void setScaleArea()
        {
            // Applies the stored window as a zoom on both axes. A window reaching the top of the
            // data is moved down by 0.00001 at both ends, with the upper end set just below the
            // maximum.
            double yMax = MAIN_ALL_VAL_MAX.Y;

            if (LOG_MODE_FLG)
            {
                yMax = MAIN_ALL_LOG_MAX.Y;
            }

            if (MAIN_SCL_AREA_VL_LT.Y >= yMax)
            {
                MAIN_SCL_AREA_VL_ST.Y = (float)(MAIN_SCL_AREA_VL_ST.Y - 0.00001);
                MAIN_SCL_AREA_VL_LT.Y = (float)(yMax - 0.00001);

            }
            Console.WriteLine("ST: X=" + MAIN_SCL_AREA_VL_ST.X.ToString() + " Y=" + MAIN_SCL_AREA_VL_ST.Y.ToString());
            Console.WriteLine("LT: X=" + MAIN_SCL_AREA_VL_LT.X.ToString() + " Y=" + MAIN_SCL_AREA_VL_LT.Y.ToString());

            chtMain.ChartAreas[0].AxisX.ScaleView.Zoom(MAIN_SCL_AREA_VL_ST.X, MAIN_SCL_AREA_VL_LT.X);
            chtMain.ChartAreas[0].AxisY.ScaleView.Zoom(MAIN_SCL_AREA_VL_ST.Y, MAIN_SCL_AREA_VL_LT.Y);
            setMainRangeXY();

            //実値の設定
            double startX = MAIN_SCL_AREA_VL_ST.X;
            double startY = MAIN_SCL_AREA_VL_ST.Y;
            double lastX = MAIN_SCL_AREA_VL_LT.X;
            double lastY = MAIN_SCL_AREA_VL_LT.Y;

            if (LOG_MODE_FLG)
            {
                startX = Math.Pow(10, startX);
                startY = Math.Pow(10, startY);
                lastX = Math.Pow(10, lastX);
                lastY = Math.Pow(10, lastY);
            }

            // Small scroll step. In log mode a window of 0.01 to 1 gives (1 - 0.01)/5 = 0.198,
            // whose log10 is -0.703, for a step of 0.00703.
            double dArrow = (lastX - startX) / 5;
            double dArrowY = (lastY - startY) / 5;

            if (LOG_MODE_FLG)
            {
                dArrow = Math.Log10(dArrow);
                dArrowY = Math.Log10(dArrowY);
            }

            // One label per unit, which on the log axes means one per decade.
            chtMain.ChartAreas[0].AxisX.Interval = 1;

            chtMain.ChartAreas[0].AxisY.Interval = 1;

            chtMain.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = Math.Abs((double)(dArrow / 100));

            chtMain.ChartAreas[0].AxisY.ScaleView.SmallScrollSize = Math.Abs((double)(dArrowY / 100));

            // Once zoomed, the scrollbars are shown and usable.
            sclhPlot.Visible = true;
            sclhPlot.Enabled = true;
            sclvPlot.Visible = true;
            sclvPlot.Enabled = true;



        }
        /// <summary>
        /// Zooms the excerpt X axis to the stored window, then sets the view size to a fifth of the
        /// window width, rounded. A window of 3 to 15 gives a size of 2, scrolled one point at a
        /// time.
        /// </summary>
        private void setScaleExArea()
        {
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.Zoom(EXCERPT_SCL_AREA_VL_ST, EXCERPT_SCL_AREA_VL_LT);

            double dW = EXCERPT_SCL_AREA_VL_LT - EXCERPT_SCL_AREA_VL_ST;
            double dArrow = dW / 5;
            dArrow = Math.Round(dArrow);
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 1;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.Size = dArrow;
            chtExcerpt.ChartAreas[0].AxisX.Interval = 1;

            Console.WriteLine("EX X.Interbal: " + chtExcerpt.ChartAreas[0].AxisX.Interval);
            Console.WriteLine("EX X.SmallScrollSize: " + chtExcerpt.ChartAreas[0].AxisX.ScaleView.SmallScrollSize);
            Console.WriteLine("EX X.Size: " + chtExcerpt.ChartAreas[0].AxisX.ScaleView.Size);

        }
        /// <summary>
        /// Shows the first file name plus a count of the others, so three files give the first name
        /// then "  ... 2 files in this addition."; an empty list gives ---.
        /// </summary>
        private string getParamFile1Low(List<string> arrList)
        {
            string retStr = DEF_STR;
            if (arrList.Count > 0)
            {
                retStr = arrList[0];
                if (arrList.Count > 1)
                {
                    int iCnt = arrList.Count - 1;
                    string strAdd = iCnt.ToString();
                    if (iCnt == 1)
                    {
                        strAdd = strAdd + " file";
                    }
                    else if (iCnt > 1)
                    {
                        strAdd = strAdd + " files";
                    }
                    retStr = retStr + "  ... " + strAdd + " in this addition.";
                }
            }
            return retStr;
        }
        public clsPlot getPlotDataParam(emPlotMode emMode)
        {
            // Returns PLOT_AVE in Average mode and PLOT_SUB in Subtract mode, decided by
            // PLOT_MODE. Any other mode gives null, which every caller checks.
            clsPlot retPlot = null;
            if (PLOT_MODE == emPlotMode.Average)
            {
                retPlot = PLOT_AVE;
            }
            else if (PLOT_MODE == emPlotMode.Subtract)
            {
                retPlot = PLOT_SUB;
            }

            return retPlot;
        }
        public clsPlotEx getPlotDataExParam(emPlotMode emMode)
        {
            // Same choice for the excerpt collections.
            clsPlotEx retPlot = null;
            if (PLOT_MODE == emPlotMode.Average)
            {
                retPlot = PLOT_EX_AVE;
            }
            else if (PLOT_MODE == emPlotMode.Subtract)
            {
                retPlot = PLOT_EX_SUB;
            }

            return retPlot;
        }
        public int getPlotDataParamCount(emPlotMode emMode)
        {
            // Number of files in the current collection, or -1 without one; handlers treat 0 or
            // less as nothing loaded.
            int iCnt = -1;

            clsPlot cPlot = getPlotDataParam(emMode);
            if (cPlot != null)
            {
                iCnt = cPlot.arrParam.Count;
            }
            return iCnt;
        }
        public int getPlotDataExParamCount(emPlotMode emMode)
        {
            int iCnt = -1;

            clsPlotEx cPlotEx = getPlotDataExParam(emMode);
            if (cPlotEx != null)
            {
                iCnt = cPlotEx.arrParam.Count;
            }
            return iCnt;
        }
        /// <summary>
        /// -ボタンEnableを設定する。
        /// </summary>
        public void setBtnScaleEnabled()
        {
            // List buttons are only enabled while at least one file is loaded.
            bool bFlg = false;
            if (getPlotDataParamCount(PLOT_MODE) > 0)
            {
                bFlg = true;
            }
            btnListClear.Enabled = bFlg;
            btnChecked.Enabled = bFlg;
            btnUnchecked.Enabled = bFlg;
            btnListRedraw.Enabled = bFlg;
        }
        /// <summary>
        /// Records the scale-work state and locks the list controls while it is on.
        /// </summary>
        private void setWorkScale(bool visible)
        {
            PLOT_PNL_SCALE = visible;

            lockCtrl(!visible);
        }
        private void lockCtrl(bool enabled)
        {
            btnListClear.Enabled = enabled;
            btnChecked.Enabled = enabled;
            btnUnchecked.Enabled = enabled;
            cklstPlotFile.Enabled = enabled;
            dgPlotFile.Enabled = enabled;
        }
        #endregion
        #region 各種ソートメソッド
        /// <summary>
        /// -渡した1列目をソートする。
        /// </summary>
        public void sortDataCol1(ref clsPlotParam cRetParam)
        {
            // Sorts by column 1 in ascending order. CompareCol1Data scales the difference by
            // 100000 and truncates it to int, so values closer than 0.00001 compare equal:
            // 0.100004 and 0.1 give (int)0.4 = 0.
            cRetParam.arrData.Sort(CompareCol1Data);
        }
        private static int CompareCol1Data(clsPlotData a, clsPlotData b)
        {
            double dA = (a.d1Col * 100000);
            double db = (b.d1Col * 100000);

            return (int)(dA - db);
        }
        /// <summary>
        /// -渡した2列目をソートする。
        /// </summary>
        public void sortDataCol2(ref clsPlotParam cRetParam)
        {
            cRetParam.arrData.Sort(CompareCol2Data);
        }
        /// <summary>
        /// Column-2 counterpart of CompareCol1Data, with the same 0.00001 resolution.
        /// </summary>
        private static int CompareCol2Data(clsPlotData a, clsPlotData b)
        {
            double dA = (a.d2Col * 100000);
            double db = (b.d2Col * 100000);

            return (int)(dA - db);
        }

        #endregion

        #region 各種フォーム操作

        /// <summary>
        /// -LOGを左右対称に揃えるために実装
        /// </summary>
        private void setChartLog(Chart cht, bool log)
        {
            // Picks the axes by the chart's Name. chtMain gets both axes logarithmic, chtExcerpt
            // only Y, and any other chart is left alone.
            if (cht.Name.Equals("chtMain"))
            {
                cht.ChartAreas[0].AxisX.IsLogarithmic = log;
                cht.ChartAreas[0].AxisY.IsLogarithmic = log;
            }
            else if (cht.Name.Equals("chtExcerpt"))
            {
                cht.ChartAreas[0].AxisY.IsLogarithmic = log;
            }
        }
        /// <summary>
        /// Clears intervals and zoom on the main chart. When not zoomed, the window is reset to the
        /// full range, skipped if any bound is infinite (such as log10 of 0), and the scrollbars
        /// are hidden. The scroll sentinels are reset in every case.
        /// </summary>
        private void setChartZoomReset()
        {
            SuspendLayout();

            chtMain.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtMain.ChartAreas[0].AxisY.Interval = Double.NaN;
            chtMain.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = Double.NaN;
            chtMain.ChartAreas[0].AxisY.ScaleView.SmallScrollSize = Double.NaN;
            chtMain.ChartAreas[0].AxisX.MinorGrid.Enabled = false;
            chtMain.ChartAreas[0].AxisY.MinorGrid.Enabled = false;

            chtMain.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            chtMain.ChartAreas[0].AxisY.ScaleView.ZoomReset();

            double xPlusMin = MAIN_ALL_VAL_MIN.X;
            double xPlusMax = MAIN_ALL_VAL_MAX.X;
            double yPlusMin = MAIN_ALL_VAL_MIN.Y;
            double yPlusMax = MAIN_ALL_VAL_MAX.Y;

            if (LOG_MODE_FLG)
            {
                xPlusMin = MAIN_ALL_LOG_MIN.X;
                xPlusMax = MAIN_ALL_LOG_MAX.X;
                yPlusMin = MAIN_ALL_LOG_MIN.Y;
                yPlusMax = MAIN_ALL_LOG_MAX.Y;
            }

            if (!PLOT_ZOOM)
            {
                if (!Double.IsInfinity(xPlusMin) && !Double.IsInfinity(xPlusMax)&& !Double.IsInfinity(yPlusMin) && !Double.IsInfinity(yPlusMax))
                {
                    setMainScaleAreaHrizontal(xPlusMin, xPlusMax);
                    setMainScaleAreaVartical(yPlusMin, yPlusMax);
                }

                sclhPlot.Value = sclhPlot.Minimum;
                sclhPlot.Visible = false;
                sclhPlot.Enabled = false;
                sclvPlot.Value = sclvPlot.Minimum;
                sclvPlot.Visible = false;
                sclvPlot.Enabled = false;
            }


            MAIN_SCRL_BEF_VAL_H = -999;
            MAIN_SCRL_BEF_VAL_V = -999;

            ResumeLayout(false);
        }
        /// <summary>
        /// Resets the excerpt zoom and restores one label every 5 points.
        /// </summary>
        private void setChartExZoomReset()
        {
            chtExcerpt.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.Interval = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.ScaleView.SmallScrollSize = Double.NaN;


            chtExcerpt.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            chtExcerpt.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            chtExcerpt.ChartAreas[0].AxisX.Interval = 5;
        }

        /// <summary>
        /// -背景色を設定する。
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            // Highlights the input that receives focus.
            Control ctrl = (Control)sender;
            ctrl.BackColor = Color.LemonChiffon;
            ctrl.Select();
        }

        /// <summary>
        /// -背景色を戻す
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            ctrl.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// -抜粋用値の未記入防止
        /// </summary>
        private void ntb_Leave(object sender, EventArgs e)
        {
            // A NumericUpDown left with empty text gets its current Value written back, so the box
            // never stays blank.
            NumericUpDown ntb = (NumericUpDown)sender;
            if (ntb.Text.Trim().Length == 0)
            {
                ntb.Text = ntb.Value.ToString();
            }
            control_Leave(sender, e);
        }

        /// <summary>
        /// -テーブルのチェック状態が変わった時の処理
        /// </summary>
        private void dgPlotFile_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox click only marks the cell dirty; committing at once makes
            // CellValueChanged fire on the click instead of when the cell loses focus.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                return;
            }

            // 編集したらすぐにコミットする
            // 行挿入中はコミットしない(RowEnter時にクリアするため)
            if (m_bInsert == false) {
                if (dgPlotFile.CurrentCellAddress.X == 0 &&
                   dgPlotFile.IsCurrentCellDirty)
                    dgPlotFile.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        /// <summary>
        /// -テーブルのチェック状態が変わった時の処理
        /// </summary>
        private void dgPlotFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts to the checkbox column only. It refreshes the bPlot flags and redraws the
            // main chart, plus the excerpt when an excerpt value is set; with nothing checked the
            // main chart is emptied. Painting of chtMain is frozen meanwhile.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            // 行挿入中は処理しない(RowEnter時にクリアするため)
            if (m_bInsert) { return; }

            if (e.ColumnIndex == 0)
            {
                BeginControlUpdate(chtMain);

                setListPlotFlg();
                int cnt = checkPlotFlg();

                chtExcerpt.Series.Clear();
                resetParamEx();
                if (cnt > 0)
                {
                    setBtnScaleEnabled();
                    setListPlotFile();
                    drawPlot();
                    if (PLOT_EXCERPT > 0d && cPlotExParam.arrParam.Count > 0)
                    {
                        cnt = checkPlotExFlg();
                        if (cnt > 0)
                        {
                            setPlotEx();
                            drawPlotEx();
                        }
                    }
                }
                else
                {
                    setChartLog(chtMain, false);
                    setChartZoomReset();
                    chtMain.Series.Clear();
                }
                // Selection is cleared so no line stays highlighted after the redraw.
                cklstPlotFile.SelectedIndex = -1;
                dgPlotFile.ClearSelection();

                EndControlUpdate(chtMain);
            }
        }

        private void dgPlotFile_Leave(object sender, EventArgs e)
        {
            dgPlotFile.ClearSelection();
        }
        /// <summary>
        /// Removes rows from the last one down so the indices of rows still to remove do not shift.
        /// </summary>
        private void dgPlotFile_Clear()
        {
            if (dgPlotFile.Rows.Count > 0)
            {
                for (int i = dgPlotFile.Rows.Count - 1; i >= 0; i--)
                {
                    dgPlotFile.Rows.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Refills the grid from the collection. m_bInsert is raised meanwhile so the dirty-state
        /// and value-changed handlers ignore these programmatic edits.
        /// </summary>
        private void dgPlotFile_Set(clsPlot cPlot)
        {
            dgPlotFile_Clear();

            // 行挿入中は処理しない(RowEnter時にクリアするため)
            m_bInsert = true;

            for (int i = 0; i < cPlot.arrParam.Count; i++)
            {

                clsPlotParam work=cPlot.arrParam[i];
       
                try
                {
                    dgPlotFile.Rows.Add();
                    dgPlotFile.Rows[i].Cells[0].Value = work.bPlot;
                    dgPlotFile.Rows[i].Cells[1].Value = work.sFileName;
                }
                catch (Exception ex)
                {
                    CLS_COMMON.showMsg(ex.Message);
                }
            }
            m_bInsert = false;
        }
        /// <summary>
        /// Accepts every drag; the drop handlers check the data themselves.
        /// </summary>
        private void cklstPlotFile_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }
        private void dgPlotFile_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }
        private void dgPlotFile_DragDrop(object sender, DragEventArgs e)
        {
            // Drops are ignored in autorun mode.
            if (CLS_SETUP.AUTORUN_ON) { return; }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //ドラッグされたファイル名を取得する
                string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                List<string> sortFiles = new List<string>();
                string sErr = "";

                if (!CLS_COMMON.sortList(fileName, ref sortFiles, ref sErr))
                {
                    CLS_COMMON.showMsg(sErr);
                    return;
                }

                // The panel is shown and painted before the load, which runs on the UI thread.
                pnlAction.Visible = true;
                Refresh();
                entryPlotFileList(sortFiles.ToArray());
                pnlAction.Visible = false;
                Refresh();
            }

        }
        private void dgPlotFile_RowEnter(object sender, DataGridViewCellEventArgs e)
        {

            // Selecting a row shows that file's details, highlights its line and, when an excerpt
            // exists, its excerpt point. An empty collection or row -1 resets the detail labels,
            // and autorun clears the selection. Entering on the checkbox column does nothing, so
            // ticking a box does not change the selection.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                initParam();
                initParamEx();
                return;
            }
            if (CLS_SETUP.AUTORUN_ON)
            {
                cklstPlotFile.SelectedIndex = -1;
                dgPlotFile.ClearSelection();
                resetParam();
                resetParamEx();
                return;
            }

            //チェックボックスの時はスキップ
            if (e.ColumnIndex == 0)
            {
                return;
            }

            int idx = e.RowIndex;
            if (idx == -1)
            {
                initParam();
                initParamEx();
                string strMode = OUTPUT_TYPE;
                if (strMode.Length == 0)
                {
                    strMode = DEF_STR;
                }

                lblSet1col.Text = strMode;

                lblExSet1col.Text = strMode;

                lblExXHead.Text = strMode + ":";
                lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;

                if (PLOT_EXCERPT > 0d)
                {
                    lblExcerpt_Set(PLOT_EXCERPT);
                }
                return;
            }

            clsPlotParam cSelectedParam = cPlotParam.arrParam[idx];
            setPlotParam(cSelectedParam);

            //選択したパラメータのプロットのみ太くして描画
            setChartLog(chtMain, false);
            selectPlot(idx);

            //抜粋散布図の選択


            int cnt = checkPlotExFlg();
            if (cnt > 0 && PLOT_EXCERPT > 0d)
            {
                if (chtExcerpt.Series.Count > 1)
                {
                    chtExcerpt.Series.RemoveAt(1);
                    resetParamEx();
                }

                //チェックがついてる時しか有効にしない。
                if (cPlotParam.arrParam[idx].bPlot)
                {
                    int ptNo = 0;
                    //プロット対象をスキャンして、チェックのカウント値を探す。
                    for (int i = 0; i < cPlotParam.arrParam.Count; i++)
                    {
                        if (idx == i)
                        {
                            break;
                        }
                        if (cPlotParam.arrParam[i].bPlot)
                        {
                            ptNo = ptNo + 1;
                        }
                    }
                    string errMsg = "";
                    selectPlotExPoint(ptNo, ref errMsg);
                }
            }
        }


        /// <summary>
        /// Leaving the list box drops its selection.
        /// </summary>
        private void cklst_Leave(object sender, EventArgs e)
        {
            cklstPlotFile.SelectedIndex = -1;
        }
        private void cklstPlotFile_DragDrop(object sender, DragEventArgs e)
        {
            // Same load flow as entryPlotFileList, written inline; it redraws even when no file
            // could be read.
            if (CLS_SETUP.AUTORUN_ON) { return; }

            bool bCheck = false;
            List<string> errFile = new List<string>();
            List<clsPlotParam> arrParam = new List<clsPlotParam>();
            errFile.Clear();
            arrParam.Clear();
            string strDiff = "";
            string sUpdate = "";
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //ドラッグされたファイル名を取得する
                string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                //出力種別が異なる場合は弾く

                string sErr = "";
                string sErrList = "";
                List<string> sortFiles = new List<string>();

                if (!CLS_COMMON.sortList(fileName, ref sortFiles, ref sErr))
                {
                    CLS_COMMON.showMsg(sErr);
                    return;
                }

                pnlAction.Visible = true;
                Refresh();

                foreach (string sFile in sortFiles.ToArray())
                {
                    if (checkEntryFile(sFile, ref bCheck))
                    {
                        if (!bCheck)
                        {
                            sErr = "";
                            sUpdate = "";
                            clsPlotParam cPlotParam = new clsPlotParam();
                            setPlotFile(sFile, ref arrParam, ref sErr, ref sUpdate);
                            setPlotDataParam(arrParam);

                            if (sUpdate.Length > 0)
                            {
                                if (strDiff.Length == 0)
                                {
                                    strDiff = "Different type of output file has been specified.\r\n\r\n";
                                }
                                strDiff = strDiff + "  - "+sUpdate + "\r\n";
                            }
                        }
                    }
                    else
                    {
                        sErrList = sErrList + "- " + sFile + "\r\n";
                    }
                }

                if (sErrList.Length > 0)
                {
                    CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + sErrList);
                }

                setPlotColor();
                setListPlotFile();
                setBtnScaleEnabled();
                pnlDatAve.Visible = false;
                pnlSubtract.Visible = false;
                pnlHidden.Visible = true;

                drawPlot();
                if (PLOT_ZOOM)
                {
                    setScaleArea();
                }

                chtExcerpt.Series.Clear();
                resetParamEx();
                PLOT_EX_ZOOM = false;
                if (PLOT_EXCERPT > 0)
                {
                    btnExPlot_Click(null, null);
                    drawPlotEx();
                }

                if (strDiff.Length > 0)
                {
                    txtInfomation.Text = strDiff;
                    pnlInformation.Visible = true;
                    pnlInformation.Enabled = true;
                }
                pnlAction.Visible = false;
                Refresh();
            }
        }

        /// <summary>
        /// List box counterpart of dgPlotFile_RowEnter, with the same resets and highlight.
        /// </summary>
        private void cklstPlotFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                initParam();
                initParamEx();
                return;
            }
            if (CLS_SETUP.AUTORUN_ON)
            {
                cklstPlotFile.SelectedIndex = -1;
                resetParam();
                resetParamEx();
                return;
            }

            int idx = cklstPlotFile.SelectedIndex;
            if (idx == -1)
            {
                initParam();
                initParamEx();
                string strMode = OUTPUT_TYPE;
                if (strMode.Length == 0)
                {
                    strMode = DEF_STR;
                }
                lblSet1col.Text = strMode;

                lblExSet1col.Text = strMode;

                lblExXHead.Text = strMode + ":";
                lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;


                if (PLOT_EXCERPT > 0d)
                {
                    lblExcerpt_Set(PLOT_EXCERPT);
                }
                return;
            }


            clsPlotParam cSelectedParam = cPlotParam.arrParam[idx];


            setPlotParam(cSelectedParam);


            //選択したパラメータのプロットのみ太くして描画
            setChartLog(chtMain, false);
            selectPlot(idx);


            //抜粋散布図の選択


            int cnt = checkPlotExFlg();
            if (cnt > 0 && PLOT_EXCERPT > 0d)
            {
                if (chtExcerpt.Series.Count > 1)
                {
                    chtExcerpt.Series.RemoveAt(1);
                    resetParamEx();
                }

                //チェックがついてる時しか有効にしない。
                if (cPlotParam.arrParam[idx].bPlot)
                {
                    int ptNo = 0;
                    //プロット対象をスキャンして、チェックのカウント値を探す。
                    for (int i = 0; i < cPlotParam.arrParam.Count; i++)
                    {
                        if (idx == i)
                        {
                            break;
                        }
                        if (cPlotParam.arrParam[i].bPlot)
                        {
                            ptNo = ptNo + 1;
                        }
                    }
                    string errMsg = "";
                    selectPlotExPoint(ptNo, ref errMsg);
                }
            }

        }

        private void ckbPlotLog_CheckedChanged(object sender, EventArgs e)
        {
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }

            // Applies the checkbox to LOG_MODE_FLG. With data loaded, it re-sets the
            // decade-rounded bounds with log off, then applies the new scale.
            LOG_MODE_FLG = ckbPlotLog.Checked;
            lblLog.Visible = ckbPlotLog.Checked;

            //プロットデータが存在する場合は再描画する。
            if (getPlotDataParamCount(PLOT_MODE) > 0)
            {
                setChartLog(chtMain, false);
                setChartZoomReset();
                chtMain.Invalidate();
                chtMain.ChartAreas[0].AxisX.Maximum = getLog10Data(getBuffMaxMin(true, cPlotParam.dXMax));
                chtMain.ChartAreas[0].AxisX.Minimum = getLog10Data(getBuffMaxMin(false, cPlotParam.dXMin));
                chtMain.ChartAreas[0].AxisY.Maximum = getLog10Data(getBuffMaxMin(true, cPlotParam.dYMax));
                chtMain.ChartAreas[0].AxisY.Minimum = getLog10Data(getBuffMaxMin(false, cPlotParam.dYMin));
                setChartLog(chtMain, LOG_MODE_FLG);
            }
        }

        /// <summary>
        /// -ビュー情報を初期化する。プロットリストをクリアする。
        /// -但し、簿記装飾、範囲情報はそのままで確認はする。
        /// </summary>
        private void btnListClear_Click(object sender, EventArgs e)
        {
            // After confirmation, empties the current mode's data and every view, sets the excerpt
            // value to 0 and disables the list buttons.
            if (CLS_COMMON.showMsg("Clear the plot?", emBtnType.YesNo) == DialogResult.Yes)
            {
                setChartLog(chtMain, false);
                setChartZoomReset();
                chtMain.Series.Clear();
                chtExcerpt.Series.Clear();
                PLOT_EXCERPT = 0;
                initPlotData();
                initParam();
                initParamEx();
                ntbExcVal.Value = 0;
                setMainRange(true, Double.NaN, Double.NaN);
                setMainRange(false, Double.NaN, Double.NaN);
                initScale();
                pnlSubtract.Visible = false;
                pnlDatAve.Visible = false;
                pnlHidden.Visible = true;
                cklstPlotFile.Items.Clear();
                dgPlotFile_Clear();
                resetShowArea();
                resetShowExArea();
                PLOT_ZOOM = false;
                PLOT_EX_ZOOM = false;
                setBtnScaleEnabled();
            }
        }
        /// <summary>
        /// Ends scale work and unlocks the list controls.
        /// </summary>
        private void btnPltCancel_Click(object sender, EventArgs e)
        {
            setWorkScale(false);
        }
        private void btnInfoClose_Click(object sender, EventArgs e)
        {
            // Hides the information panel that lists files of a different output type.
            pnlInformation.Visible = false;
            pnlInformation.Enabled = false;
        }
        /// <summary>
        /// -プロットリストの状態を、クラスフィールドにセットしてから描画を行う。
        /// -fieldがInitializeされている場合は行われない。（初期状態）
        /// </summary>
        private void btnListRedraw_Click(object sender, EventArgs e)
        {
            // Applies the list's check marks, then redraws like the grid handler. The main chart
            // is redrawn if any file is checked, and the excerpt too when an excerpt value and
            // excerpt data exist. setPlotMode calls this with null arguments.
            int cnt = 0;

            clsPlot cPlot = getPlotDataParam(PLOT_MODE);
            clsPlotEx cPlotEx = getPlotDataExParam(PLOT_MODE);
            if (cPlot == null || cPlotEx == null)
            {
                return;
            }
            if (cPlot.arrParam.Count == 0)
            {
                return;
            }

            setListPlotFlg();
            cnt = checkPlotFlg();

            chtExcerpt.Series.Clear();
            resetParamEx();
            if (cnt > 0)
            {
                setBtnScaleEnabled();
                setListPlotFile();
                drawPlot();
                if (PLOT_EXCERPT > 0d && cPlotEx.arrParam.Count > 0)
                {
                    cnt = checkPlotExFlg();
                    if (cnt > 0)
                    {
                        setPlotEx();
                        drawPlotEx();
                    }
                }
            }
            else
            {
                setChartLog(chtMain, false);
                setChartZoomReset();
                chtMain.Series.Clear();
            }
            cklstPlotFile.SelectedIndex = -1;
            dgPlotFile.ClearSelection();

        }

        /// <summary>
        /// Reads the excerpt value, refuses 0, rebuilds the excerpt collection and draws it when at
        /// least one file is checked. setPlotEx copies the stored flags before setListPlotFlg
        /// refreshes both lists from the list box.
        /// </summary>
        private void btnExPlot_Click(object sender, EventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            PLOT_EXCERPT = decimal.ToDouble(ntbExcVal.Value);

            if(PLOT_EXCERPT == 0)
            {
                CLS_COMMON.showMsg("Please enter a value greater than 0.");
                return;
            }
            lblExcerpt_Set(PLOT_EXCERPT);
            chtExcerpt.Series.Clear();
            resetParamEx();
            setPlotEx();
            setListPlotFlg();
            int cnt = checkPlotFlg();
            if (cnt == 0)
            {
                return;
            }
            drawPlotEx();
        }
        /// <summary>
        /// -プロットのOn/Offを一括で切り替える
        /// </summary>
        private void btnChecked_Click(object sender, EventArgs e)
        {
            // Shared by both buttons, which are told apart by control Name. It sets every list
            // item and every file flag, then refills the grid; nothing is redrawn until Redraw is
            // pressed.
            clsPlot cPlot = getPlotDataParam(PLOT_MODE);
            if (cPlot == null)
            {
                return;
            }
            int cnt = cPlot.arrParam.Count;
            if (cnt == 0)
            {
                return;
            }

            Control ctrl = (Control)sender;

            bool bChecked = false;
            if (ctrl.Name.Equals("btnChecked"))
            {
                bChecked = true;
            }
            else if (ctrl.Name.Equals("btnUnchecked"))
            {
                bChecked = false;
            }

            for (int i = 0; i < cnt; i++)
            {
                cklstPlotFile.SetItemChecked(i, bChecked);
            }

            dgPlotFile_SetAllChecked(bChecked, cPlot);
        }
        /// <summary>
        /// Wheel down returns to the full view; wheel up zooms to half the current width and
        /// height, centred on the cursor. Positions are exponent units on the log axes.
        /// </summary>
        private void chtMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            // Ignores the wheel outside the chart's original pixel size.
            if (e.Location.X < 0 || e.Location.X > PLOT_MAIN_AREA.X || e.Location.Y < 0 || e.Location.Y > PLOT_MAIN_AREA.Y)
            {
                return;
            }
            if (CLS_SETUP.AUTORUN_ON) { return; }


            SuspendLayout();

            //スクロールした時が縮小
            if (e.Delta < 0)
            {
                PLOT_ZOOM = false;
                setChartZoomReset();
                setMainRangeXY();
            }

            //スクロールした時が拡大表示
            if (e.Delta > 0)
            {
                double dWorkL = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                double dWorkR = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                double dWorkT = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                double dWorkB = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;

                // A cursor outside the data range cancels the zoom.
                PointF recBuf = getMainPixelPositionToValue(e.Location.X, e.Location.Y);
                if (recBuf.X > MAIN_ALL_LOG_MAX.X || recBuf.X < MAIN_ALL_LOG_MIN.X || recBuf.Y > MAIN_ALL_LOG_MAX.Y || recBuf.Y < MAIN_ALL_LOG_MIN.Y)
                {
                    ResumeLayout(false);
                    return;
                }

                // The half-width is a quarter of the current view, so the new view is half as
                // wide: a view from -3 to 1 around cursor 0 becomes -1 to 1.
                double dWidth = (dWorkR - dWorkL) / 4;
                double dHight = (dWorkB - dWorkT) / 4;
                double dMinX = recBuf.X - dWidth;
                double dMaxX = recBuf.X + dWidth;
                double dMinY = recBuf.Y - dHight;
                double dMaxY = recBuf.Y + dHight;
                double dAdj = 0;

                // A window that pokes past the data range is shifted back inside without changing
                // its size. With a minimum of -1.5, a window of -1.8 to 0.2 moves by 0.3 to -1.5
                // to 0.5.
                if (dMinX < MAIN_ALL_LOG_MIN.X)
                {
                    dAdj = MAIN_ALL_LOG_MIN.X - dMinX;
                }
                else if (dMaxX > MAIN_ALL_LOG_MAX.X)
                {
                    dAdj = MAIN_ALL_LOG_MAX.X - dMaxX;
                }
                dMinX = dMinX + dAdj;
                dMaxX = dMaxX + dAdj;

                dAdj = 0;
                if (dMinY < MAIN_ALL_LOG_MIN.Y)
                {
                    dAdj = MAIN_ALL_LOG_MIN.Y - dMinY;
                }
                else if (dMaxY > MAIN_ALL_LOG_MAX.Y)
                {
                    dAdj = MAIN_ALL_LOG_MAX.Y - dMaxY;
                }
                dMinY = dMinY + dAdj;
                dMaxY = dMaxY + dAdj;

                // A window under 0.01 on either axis is refused and the view stays as it was.
                if (!checkMainScale(dMinX, dMinY, dMaxX, dMaxY))
                {
                    Console.WriteLine("NG: St X=" + dMinX.ToString() + " Y=" + dMinY.ToString());
                    Console.WriteLine("NG: Lt X=" + dMaxX.ToString() + " Y=" + dMaxY.ToString());

                    Refresh();
                    ResumeLayout(false);
                    return;
                }

                MAIN_SCL_AREA_VL_ST = new PointF((float)dMinX, (float)dMinY);
                MAIN_SCL_AREA_VL_LT = new PointF((float)dMaxX, (float)dMaxY);

                // Thumb sizes are set before the scroll values. The previous positions are
                // recorded so the next scroll is measured from here.
                setMainScrolWidth();
                setMainScrolHeight();

                sclhPlot.Value = getMainScrollHorizontalValue(MAIN_SCL_AREA_VL_ST.X);
                sclvPlot.Value = getMainScrollVarticalValue(MAIN_SCL_AREA_VL_LT.Y);

                MAIN_SCRL_BEF_VAL_H = sclhPlot.Value;
                MAIN_SCRL_BEF_VAL_V = sclvPlot.Value;

                setScaleArea();
                PLOT_ZOOM = true;
            }
            Refresh();
            ResumeLayout(false);
            // Shows the final window in the scale panel.
            setPnlScaleParam();

        }
        /// <summary>
        /// Wheel down resets the excerpt view. Wheel up zooms to a third of the current width
        /// around the cursor, rounded to whole points, so a view of 1 to 31 around 10 becomes 5 to
        /// 15.
        /// </summary>
        private void chtExcerpt_MouseWheel(object sender, MouseEventArgs e)
        {
            if (getPlotDataExParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            if (e.Location.X < 0 || e.Location.X > PLOT_EXCERPT_AREA.X || e.Location.Y < 0 || e.Location.Y > PLOT_EXCERPT_AREA.Y)
            {
                return;
            }
            if (CLS_SETUP.AUTORUN_ON) { return; }

            SuspendLayout();
            //スクロールした時が縮小

            if (e.Delta < 0)
            {
                setChartExZoomReset();
                PLOT_EX_ZOOM = false;
            }

            //スクロールした時が拡大表示
            if (e.Delta > 0)
            {
                double dWorkL = chtExcerpt.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                double dWorkR = chtExcerpt.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                PointF recBuf = getExcerptPixelPositionToValue(e.Location.X, e.Location.Y);
                
                double minX = recBuf.X - ((dWorkR- dWorkL) / 6);
                double maxX = recBuf.X + ((dWorkR - dWorkL) / 6);

                EXCERPT_SCL_AREA_VL_ST = Math.Round(minX);
                EXCERPT_SCL_AREA_VL_LT = Math.Round(maxX);

                setScaleExArea();
                PLOT_EX_ZOOM = true;
            }
            Refresh();
            ResumeLayout(false);
        }

        /// <summary>
        /// Hovering over the plot gives the chart focus, so the wheel handler receives the wheel
        /// events.
        /// </summary>
        private void chtExcerpt_MouseMove(object sender, MouseEventArgs e)
        {
            if (getPlotDataExParamCount(PLOT_MODE) <= 0)
            {
                return;
            }
            if (!checkPlotExArea(e.Location))
            {
                return;
            }

            chtExcerpt.Focus();
        }
        /// <summary>
        /// A right click returns to the full view.
        /// </summary>
        private void chtMain_MouseClick(object sender, MouseEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                drawScaleArea(true);
            }
        }
        /// <summary>
        /// Starts a left-button zoom drag inside the data area. It records the start pixel and its
        /// value and shows the scale panel and the cross cursor; a second press during a drag is
        /// ignored.
        /// </summary>
        private void chtMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (FLG_MOUSE_CAP)
                {
                    return;
                }




                if (!checkPlotArea(e.Location))
                {
                    return;
                }

                START_MS_CAP_POS = e.Location;
                MS_CAP_1 = getMainPixelPositionToValue(e.Location.X, e.Location.Y);
                FLG_MOUSE_CAP = true;
                pnlPltScale.Visible = FLG_MOUSE_CAP;
                pnlPltScale.Enabled = FLG_MOUSE_CAP;
                if (FLG_MOUSE_CAP)
                {
                    chtMain.Cursor = Cursors.Cross;
                }
            }
        }
        /// <summary>
        /// Ends the drag. The release point updates MS_CAP_2 only inside the data area; otherwise
        /// the last position from MouseMove is kept. An accepted window sizes and positions the
        /// scrollbars and is applied, a too-small one shows a message, and the drag state is
        /// cleared in every case.
        /// </summary>
        private void chtMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (!FLG_MOUSE_CAP)
            {
                return;
            }

            if (checkPlotArea(e.Location))
            {
                LAST_MOUSE_POS = e.Location;
                MS_CAP_2 = getMainPixelPositionToValue(e.Location.X, e.Location.Y);
            }
            setPnlScaleParamMsCap();

            PointF strPoint = new PointF();
            PointF endPoint = new PointF();
            string errStr = "";

            if (checkScaleParamMsCap(ref strPoint, ref endPoint, ref errStr))
            {
                setMainScrolWidth();
                setMainScrolHeight();

                sclhPlot.Value = getMainScrollHorizontalValue(MAIN_SCL_AREA_VL_ST.X);
                sclvPlot.Value = getMainScrollVarticalValue(MAIN_SCL_AREA_VL_LT.Y);

                MAIN_SCRL_BEF_VAL_H = sclhPlot.Value;
                MAIN_SCRL_BEF_VAL_V = sclvPlot.Value;

                drawScaleArea();
            }
            else if (errStr.Length > 0)
            {
                CLS_COMMON.showMsg(errStr);
            }

            resetMsCapVal();

            FLG_MOUSE_CAP = false;
            pnlPltScale.Visible = FLG_MOUSE_CAP;
            pnlPltScale.Enabled = FLG_MOUSE_CAP;
            Refresh();
            chtMain.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Inside the data area, takes focus for wheel events and, while dragging, tracks the
        /// current corner. The Refresh in setPnlScaleParamMsCap repaints the selection rectangle.
        /// </summary>
        private void chtMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }
            if (!checkPlotArea(e.Location))
            {
                return;
            }


            chtMain.Focus();

            if (!FLG_MOUSE_CAP)
            {
                return;
            }

            LAST_MOUSE_POS = e.Location;

            MS_CAP_2 = getMainPixelPositionToValue(e.Location.X, e.Location.Y);
            setPnlScaleParamMsCap();
        }
        /// <summary>
        /// Cancels a drag when the control no longer holds the mouse capture, hiding the panel and
        /// clearing the captured values.
        /// </summary>
        private void chtMain_MouseCaptureChanged(object sender, EventArgs e)
        {
            //マウスキャプチャキャンセル(Disableの時に発動)
            if (!Capture && FLG_MOUSE_CAP)
            {
                FLG_MOUSE_CAP = false;
                pnlPltScale.Visible = FLG_MOUSE_CAP;
                pnlPltScale.Enabled = FLG_MOUSE_CAP;
                resetMsCapVal();
            }
        }

        /// <summary>
        /// Draws the decade grid by hand when both axes are logarithmic, limited to the measured
        /// data area. A grey line marks each power of ten, and translucent lines mark 2 to 9 times
        /// each. While dragging it also fills the selection rectangle in translucent grey.
        /// </summary>
        private void chtMain_Paint(object sender, PaintEventArgs e)
        {
            if (getPlotDataParamCount(PLOT_MODE) <= 0)
            {
                return;
            }



            //ラス表示エリアのXYとも対数表示
            if (chtMain.ChartAreas[0].AxisX.IsLogarithmic && chtMain.ChartAreas[0].AxisY.IsLogarithmic)
            {
                int iFont = 0;
                double idxV = 0;
                double maxV = 0;
                double subV=0;

                Pen pen= new Pen(Color.FromArgb(60, Color.Silver));

                idxV = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                maxV = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;

                if (!Double.IsNaN(idxV) && !Double.IsNaN(maxV) && !Double.IsInfinity(idxV) && !Double.IsInfinity(maxV))
                {
                    int iMinAreaY = (int)MAIN_PLT_AREA_PX_ST.Y;
                    int iMaxAreaY = (int)MAIN_PLT_AREA_PX_LT.Y;

                    // ViewMinimum and ViewMaximum are exponents here. Each is turned back into a
                    // value with Math.Pow before ValueToPixelPosition, so -2 gives the line at
                    // 0.01.
                    for (int y = (int)idxV; y <= (int)maxV; y++)
                    {
                        subV = Math.Pow(10, y);
                        iFont = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(subV);

                        if (iMinAreaY < iFont && iFont < iMaxAreaY)
                        {
                            e.Graphics.DrawLine(Pens.Gray, (int)MAIN_PLT_AREA_PX_ST.X, iFont, (int)MAIN_PLT_AREA_PX_LT.X, iFont);
                        }
                    }

                    double curMin = Math.Floor(idxV);
                    double curMax = Math.Ceiling(maxV);

                    for (int n = (int)curMin; n <= (int)curMax; n++)
                    {
                        // Between decades n and n+1 the lines sit at 2·10^n through 9·10^n, e.g.
                        // 0.2 to 0.9 for n = -1.
                        for (int i = 2; i < 10; i++)
                        {
                            subV = Math.Pow(10, n) * i;
                            iFont = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(subV);

                            if (iMinAreaY < iFont && iFont < iMaxAreaY)
                            {
                                e.Graphics.DrawLine(pen, (int)MAIN_PLT_AREA_PX_ST.X, iFont, (int)MAIN_PLT_AREA_PX_LT.X, iFont);
                            }
                        }
                    }
                }

                idxV = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                maxV = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                if (!Double.IsNaN(idxV) && !Double.IsNaN(maxV) && !Double.IsInfinity(idxV) && !Double.IsInfinity(maxV))
                {
                    int iMinAreaX = (int)MAIN_PLT_AREA_PX_ST.X;
                    int iMaxAreaX = (int)MAIN_PLT_AREA_PX_LT.X;

                    for (int x = (int)idxV; x <= (int)maxV; x++)
                    {
                        subV = Math.Pow(10, x);
                        iFont = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(subV);

                        if (iMinAreaX < iFont && iFont < iMaxAreaX)
                        {
                            e.Graphics.DrawLine(Pens.Gray, iFont, (int)MAIN_PLT_AREA_PX_ST.Y, iFont, (int)MAIN_PLT_AREA_PX_LT.Y);
                        }
                    }

                    double curMin2 = Math.Floor(idxV);
                    double curMax2 = Math.Ceiling(maxV);

                    for (int n = (int)curMin2; n <= (int)curMax2; n++)
                    {
                        for (int i = 2; i < 10; i++)
                        {
                            subV = Math.Pow(10, n) * i;
                            iFont = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(subV);

                            if (iMinAreaX < iFont && iFont < iMaxAreaX)
                            {
                                e.Graphics.DrawLine(pen, iFont, (int)MAIN_PLT_AREA_PX_ST.Y, iFont, (int)MAIN_PLT_AREA_PX_LT.Y);
                            }
                        }
                    }
                }
                pen.Dispose();
            }

            if (FLG_MOUSE_CAP)
            {
                Point retST = new Point();
                int retWidth = 0;
                int retHeight = 0;

                getScaleShowArea(START_MS_CAP_POS, LAST_MOUSE_POS, ref retST, ref retWidth, ref retHeight);

                Rectangle rect = new Rectangle(retST.X, retST.Y, retWidth, retHeight);

                // PLOT_MAX serves as the alpha, 100 of 255.
                SolidBrush solidBrush = new SolidBrush(Color.FromArgb(PLOT_MAX, 125, 125, 125));
                e.Graphics.FillRectangle(solidBrush, rect);
                solidBrush.Dispose();
            }
        }
        /// <summary>
        /// A right click resets the excerpt zoom; a left click on a point highlights it and shows
        /// its details. The old highlight series is removed before the hit test, so a hit can only
        /// land on the main series. That series' point index is the checked-entry position
        /// selectPlotExPoint expects.
        /// </summary>
        private void chtExcerpt_MouseClick(object sender, MouseEventArgs e)
        {
            if (getPlotDataExParamCount(PLOT_MODE) <= 0)
            {
                return;
            }

            chtExcerpt.Focus();

            if (e.Button == MouseButtons.Right)
            {
                drawScaleExArea(true);
            }
            else if (e.Button == MouseButtons.Left)
            {
                try
                {
                    if (chtExcerpt.Series.Count > 1)
                    {
                        chtExcerpt.Series.RemoveAt(1);
                        resetParamEx();
                    }

                    HitTestResult result = chtExcerpt.HitTest(e.X, e.Y);
                    if (result.ChartElementType == ChartElementType.DataPoint)
                    {
                        int iPts = result.PointIndex;
                        string errMsg = "";
                        selectPlotExPoint(iPts, ref errMsg);

                        if (errMsg.Length > 0)
                        {
                            CLS_COMMON.showMsg(errMsg);
                        }

                    }
                }
                catch (Exception ex)
                {
                    CLS_COMMON.showMsg(ex.Message);
                }
            }
        }
        /// <summary>
        /// Finds the idx-th checked excerpt entry, counting from 0, and returns its id, name, file
        /// summary and columns. With no match, every result stays empty or 0.
        /// </summary>
        private void getPltExParam(int idx, ref string retId, ref string retName, ref string retFile, ref double retCol1, ref double retCol2)
        {
            retId = "";
            retName = "";
            retFile = "";
            retCol1 = 0d;
            retCol2= 0d;

            clsPlotEx cPlotExParam = getPlotDataExParam(PLOT_MODE);
            if (cPlotExParam == null)
            {
                return;
            }

            int ptCnt = 0;
            for (int i = 0; i < cPlotExParam.arrParam.Count; i++)
            {
                if (cPlotExParam.arrParam[i].bPlot)
                {
                    if (idx == ptCnt)
                    {
                        retId = cPlotExParam.arrParam[i].sId;
                        retName = cPlotExParam.arrParam[i].sName;
                        retFile = getParamFile1Low(cPlotExParam.arrParam[i].arrFile);
                        retCol1 = cPlotExParam.arrParam[i].cData.d1Col;
                        retCol2 = cPlotExParam.arrParam[i].cData.d2Col;
                        
                        break;
                    }
                    ptCnt++;
                }
            }

        }

        /// <summary>
        /// -プロットリストの項目削除時の動作
        /// -１：プロットデータから該当ファイルの情報を除外する。
        /// -２：プロットリスト及びDataGridViewを更新
        /// -３：再描画処理を実行する
        /// </summary>
        /// <param name="idx"></param>
        private void cklstPlotFile_Delete(int idx)
        {
            // Removes one file after confirmation, then refreshes the lists and the main chart;
            // once the collection is empty, the chart and labels are reset completely. The list is
            // disabled while the dialog is open.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }

            string sMsg = cPlotParam.arrParam[idx].sFileName;
            sMsg = "Are you sure you want to delete?\r\n[" + sMsg + "]";
            cklstPlotFile.Enabled = false;
            if (CLS_COMMON.showMsg(sMsg, emBtnType.YesNo) == DialogResult.Yes)
            {
                delete_PLOT_DATA_Param(idx, cPlotParam.arrParam[idx].emType);
                setBtnScaleEnabled();
                setListPlotFile();
                drawPlot();
                if (cPlotParam.arrParam.Count > 0)
                {
                    resetParam();
                }
                else
                {
                    setChartLog(chtMain, false);
                    setChartZoomReset();
                    chtMain.Series.Clear();
                    initPlotData();
                    initParam();
                    initScale();
                }
            }
            cklstPlotFile.Enabled = true;
        }

        /// <summary>
        /// -プロットリストの項目削除時の動作
        /// -１：プロットデータから該当ファイルの情報を除外する。
        /// -２：プロットリスト及びDataGridViewを更新
        /// -３：再描画処理を実行する
        /// </summary>
        /// <param name="idx"></param>
        private void dgPlotFile_Delete(int idx)
        {
            // Grid counterpart of cklstPlotFile_Delete; it returns without asking when the
            // collection is empty.
            clsPlot cPlotParam = getPlotDataParam(PLOT_MODE);
            if (cPlotParam == null)
            {
                return;
            }
            if (cPlotParam.arrParam.Count == 0)
            {
                return;
            }

            string sMsg = cPlotParam.arrParam[idx].sFileName;
            sMsg = "Are you sure you want to delete?\r\n[" + sMsg+"]";
            dgPlotFile.Enabled = false;
            if (CLS_COMMON.showMsg(sMsg, emBtnType.YesNo) == DialogResult.Yes)
            {
                delete_PLOT_DATA_Param(idx, cPlotParam.arrParam[idx].emType);
                setBtnScaleEnabled();
                setListPlotFile();
                drawPlot();
                if (cPlotParam.arrParam.Count > 0)
                {
                    resetParam();
                }
                else
                {
                    setChartLog(chtMain, false);
                    setChartZoomReset();
                    chtMain.Series.Clear();
                    initPlotData();
                    initParam();
                    initScale();
                }
            }
            dgPlotFile.Enabled = true;
        }
        /// <summary>
        /// Sets every file's flag and refills the grid from the flags.
        /// </summary>
        private void dgPlotFile_SetAllChecked(bool bChecked, clsPlot cPlot)
        {
            if (cPlot.arrParam.Count == 0)
            {
                return;
            }

            for (int i = 0; i < cPlot.arrParam.Count; i++)
            {
                cPlot.arrParam[i].bPlot = bChecked;
            }

            dgPlotFile_Set(cPlot);
        }
        /// <summary>
        /// Formats the excerpt value with seven decimals, or shows --- when bDef is true.
        /// </summary>
        private void lblExcerpt_Set(double dValue, bool bDef = false)
        {

            string strVal = DEF_STR;
            if(!bDef)
            {
                strVal = dValue.ToString(CLS_COMMON.getFormatStrDecimalValue(7));
            }
            lblExcerpt.Text = strVal;
        }

        private void tabPlot_Selecting(object sender, TabControlCancelEventArgs e)
        {
        }

        private void sclhPlot_Scroll(object sender, ScrollEventArgs e)
        {
            // Each scroll shifts the stored window, then reapplies it as the zoom.
            setScrlAreaX(sclhPlot.Value);
            drawScaleArea();
        }
        private void sclvPlot_Scroll(object sender, ScrollEventArgs e)
        {
            setScrlAreaY(sclvPlot.Value);
            drawScaleArea();
        }
        /// <summary>
        /// Moves the X window by the scrollbar's change since the last event, converting scroll
        /// units back to exponents. If the move would push the upper end past the scroll maximum,
        /// it is cut so the end lands exactly on it. With LT -0.5 (-50), maximum 0 and a change of
        /// +80, the shift becomes 50 units, 0.5 decades.
        /// </summary>
        private void setScrlAreaX(int value)
        {
            if (MAIN_SCRL_BEF_VAL_H == -999)
            {
                MAIN_SCRL_BEF_VAL_H = value;
            }

            double dBuf = value - MAIN_SCRL_BEF_VAL_H;


            if (dBuf == 0)
            {
                return;
            }

            double dMax = MAIN_SCL_AREA_VL_LT.X;
            if (LOG_MODE_FLG)
            {
                dMax = dMax * 100;
            }

            dMax = dMax + dBuf;

            if (dMax > MAIN_SCRL_MAX_X)
            {
                double dTmp = MAIN_SCL_AREA_VL_LT.X;
                if (LOG_MODE_FLG)
                {
                    dTmp = dTmp * 100;
                }
                dBuf = MAIN_SCRL_MAX_X - dTmp;
            }

            if (LOG_MODE_FLG)
            {
                dBuf = dBuf / 100;
            }

            MAIN_SCL_AREA_VL_ST.X = (float)(MAIN_SCL_AREA_VL_ST.X + dBuf);
            MAIN_SCL_AREA_VL_LT.X = (float)(MAIN_SCL_AREA_VL_LT.X + dBuf);

            MAIN_SCRL_BEF_VAL_H = value;
        }

        /// <summary>
        /// Derives the new upper Y end from the inverted scrollbar value and keeps the window
        /// height. If the lower end would fall below the scroll minimum, the scrollbar is pushed
        /// back by the overshoot and the window is left unchanged.
        /// </summary>
        private void setScrlAreaY(int value)
        {
            if (MAIN_SCRL_BEF_VAL_V == -999)
            {
                MAIN_SCRL_BEF_VAL_V = value;
            }

            double dBuf = value - MAIN_SCRL_BEF_VAL_V;

            if (dBuf == 0)
            {
                return;
            }

            double dLt = setMainScrollVarticalLtValue(value);

            double dST = 0;

            if (LOG_MODE_FLG)
            {
                dLt = dLt * 100;
            }

            // In scroll units, an upper end of 50 with height 300 and minimum -200 gives 50 - 300
            // = -250, so the bar is moved back by 50.
            if (dLt - MAIN_SCRL_HEIGHT < MAIN_SCRL_MIN_Y)
            {
                dBuf = MAIN_SCRL_MIN_Y - (dLt - MAIN_SCRL_HEIGHT);
                dBuf = Math.Round(dBuf);
                sclvPlot.Value = sclvPlot.Value - (int)dBuf;
                return;
            }

            // Recomputed because dLt was scaled by 100 above; the lower end is the upper end minus
            // the height, in exponents.
            dLt = setMainScrollVarticalLtValue(value);

            if (LOG_MODE_FLG)
            {
                dST = ((dLt * 100) - MAIN_SCRL_HEIGHT) / 100;
            }
            else
            {
                dST = dLt - MAIN_SCRL_HEIGHT;
            }

            MAIN_SCL_AREA_VL_ST.Y = (float)dST;
            MAIN_SCL_AREA_VL_LT.Y = (float)dLt;

            MAIN_SCRL_BEF_VAL_V = value;

            Console.WriteLine("AFT ST.Y: " + MAIN_SCL_AREA_VL_ST.Y.ToString());
            Console.WriteLine("AFT LT.Y: " + MAIN_SCL_AREA_VL_LT.Y.ToString());
        }
        #endregion

    }

}
