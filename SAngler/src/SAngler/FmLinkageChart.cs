/*
 * Draws analysis results as a Log, Kratky or Guinier line chart, saves an image of it, and lists
 * each plotted file with its color, factor and concentration in a grid. Init sets up the form and
 * chart, builds the axis titles and assigns color indexes. Load then adds one series per enabled
 * result, plus fitted segments in Guinier mode, and works out the full and shown ranges kept in
 * the PLT_ fields. It then sets the grid intervals and labels and captures the chart. The Paint
 * handler draws the grid lines itself inside the plot area. Outside debug mode Load first runs
 * from the constructor and the form then closes itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 系解析
    /// </summary>
    public partial class fmLinkageChart : clsInvisibleForm
    {
        #region
        //===============================
        // Member variable
        //===============================
        private string m_sChartLabelX = "";
        /// <summary>
        /// The axis title parts are built once by GetChartLabel and read by DrawPlot: the X name,
        /// the Y name, and an X unit that keeps its leading space, such as " [1/nm]".
        /// </summary>
        private string m_sChartLabelY = "";
        private string m_sChartLabelXUnit = "";
        // Show値
        private PointF PLT_AREA_PX_ST = new PointF();
        /// <summary>
        /// These hold the plot area's pixel bounds, which GetPlotAreaSize recomputes on every
        /// paint. ST holds the smaller coordinate of each axis and LT the larger, whichever way the
        /// axis runs.
        /// </summary>
        private PointF PLT_AREA_PX_LT = new PointF();
        /// <summary>
        /// These are the rounded data extents over all results, set by DrawPlot. They stay at their
        /// previous values (zero on a first run) when there are no results, and they supply the
        /// default shown range and the Guinier Y fallback.
        /// </summary>
        private PointF PLT_ALL_VAL_MIN = new PointF();
        private PointF PLT_ALL_VAL_MAX = new PointF();
        /// <summary>
        /// This is the range that SetScaleArea applies to the axes, written only through
        /// Set_PLT_SHOW_VAL so each bound is rounded the same way. PointF stores float, so the
        /// rounded doubles keep only about seven significant digits.
        /// </summary>
        private PointF PLT_SHOW_VAL_MIN = new PointF();
        private PointF PLT_SHOW_VAL_MAX = new PointF();
        // クラス変数
        private clsImgAggrPrj.clsColorFunc CLS_COLORTABLE = new clsImgAggrPrj.clsColorFunc();
        // 解析対象
        private emAnaPltMode m_emClass = emAnaPltMode.None;
        /// <summary>
        /// When m_bDebug is set, Init skips Load, a successful Load leaves the form open, and the
        /// title gets a debug mark. The base constructor receives its negation.
        /// </summary>
        private bool m_bDebug = false;
        /// <summary>
        /// This flag changes text only: the title suffix and the tag in the error log, Indiv or
        /// Multi.
        /// </summary>
        private bool m_bIndiv = false;

        // 外部クラス
        private clsAnaOutput m_cOutput = null;
        /// <summary>
        /// CLS_SETUP supplies the chart width and height that Init reads.
        /// </summary>
        private clsSetup CLS_SETUP = null;
        private clsLog CLS_LOG = null;
        /// <summary>
        /// CLS_OUTPUT supplies the rounding and formatting digit settings and writes the captured
        /// image. m_cOutput holds the results list, the fitted lines and the output folder and file
        /// name.
        /// </summary>
        private clsAnalysisOutput CLS_OUTPUT = null;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cSet">環境設定</param>
        /// <param name="cLog">ログクラス</param>
        /// <param name="emClass">解析タイプ</param>
        /// <param name="bDebug">デバッグ有無</param>
        public fmLinkageChart(clsSetup cSet, clsLog cLog, clsAnalysisOutput cOutput, clsAnaOutput cDataOutput, emAnaPltMode emClass, bool bIndiv, bool bDebug = false) : base( !(bDebug))
        {
            // The designer controls must exist before Init resizes and configures them.
            InitializeComponent();

            // All references are stored before Init, because Init reads CLS_SETUP and m_cOutput
            // and, outside debug mode, runs the whole of Load through these fields.
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            CLS_OUTPUT = cOutput;
            m_cOutput = cDataOutput;
            m_bDebug = bDebug;
            m_bIndiv = bIndiv;
            m_emClass = emClass;

            // Outside debug mode, Init calls Load, so the chart is drawn and saved and Close is
            // called before the constructor returns.
            Init();

        }

        /// <summary>
        /// Shownイベント
        /// <para>フォーム表示した後に発生するイベントです</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fmLinkageChart_Shown(object sender, EventArgs e)
        {
            // Load runs here whenever Shown fires. In debug mode Init skips Load, so this is where
            // the chart is built, and a successful run leaves the form open to inspect.
            Load();
            // Clears any row highlight left after the grid is filled.
            clsGuiUtil.dgv_ClearSelection(dgPltHideList);

        }

        /// <summary>
        /// FormClosedイベント
        /// <para>フォームがクローズした後に発生するイベントです</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fmLinkageChart_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the shared setup, log and output references and the color table so the closed
            // form keeps none of them reachable. Any later call that relies on them would meet
            // null.
            CLS_SETUP = null;
            CLS_COLORTABLE = null;
            CLS_OUTPUT = null;
            CLS_LOG = null;
            m_cOutput = null;

            if (dgPltHideList != null)
            {
                dgPltHideList.Dispose();
            }

            // Forces a full collection right after the grid, with its swatch bitmaps, has been
            // disposed.
            GC.Collect();
        }

        /// <summary>
        /// Initメソッド
        /// <para>フォーム初期化</para>
        /// </summary>
        private void Init()
        {
            //FORM TITLE
            string sFormTitle = m_emClass.ToString();
            // The title is the mode name plus Indiv or Multi, and a debug mark when set. For
            // example, a debug run that is not Indiv in Guinier mode shows "Guinier Multi
            // [DEBUG]".
            if (m_bIndiv)
            {
                sFormTitle += " Indiv";
            }
            else
            {
                sFormTitle += " Multi";
            }
            if ( m_bDebug )
            {
                sFormTitle += " [DEBUG]";
            }
            this.Text = sFormTitle;

            // The chart is sized from the system info in CLS_SETUP before the grid is placed,
            // because the grid's top is taken from the chart's bottom edge plus 10 pixels.
            chtMain.Top = 1;

            chtMain.Width = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageChartWidth;
            chtMain.Height = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageChartHeight;

            dgPltHideList.Left = 1;
            dgPltHideList.Top = chtMain.Top + chtMain.Height + 10;

            dgPltHideList.Visible = true;

            // Refresh redraws the form with the new layout before the grid font and selection
            // colors change.
            this.Refresh();
            this.dgPltHideList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f);
        
            // Setting the selection colors to the normal window colors makes a selected row look
            // the same as any other.
            dgPltHideList.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            dgPltHideList.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;

            // Events are wired before InitChart and Load, so the Paint handler is already attached
            // when the chart first paints with its computed ranges.
            InitEvent();



            // InitChart clears the designer's series and legend and resets both axes. It must come
            // before DrawPlot, which relies on ChartAreas[0] being this fresh area.
            InitChart();

            // Labels and color indexes must be ready before Load: DrawPlot reads the titles and
            // GetSeriesData reads each result's iColor. GetChartLabel reads arrList[0], so an
            // empty results list throws here.
            GetChartLabel();
            SetPlotColor();

            // Outside debug mode, the whole build, capture and Close sequence runs during
            // construction.
            if (m_bDebug == false)
            {
                Load();
            }
            
        }

        /// <summary>
        /// Eventメソッド
        /// <para>フォームイベント</para>
        /// </summary>
        private void InitEvent()
        {
            // The Paint handler draws grid lines at the major interval in place of the chart's
            // built-in grids, which InitChart turns off.
            chtMain.Paint += new PaintEventHandler(chtMain_Paint);

            FormClosed += new FormClosedEventHandler(fmLinkageChart_FormClosed);
            Shown += new EventHandler(fmLinkageChart_Shown);
        }

        /// <summary>
        /// InitChartメソッド
        /// <para>グラフ初期化</para>
        /// </summary>
        private void InitChart()
        {
            //ﾁｬｰﾄｴﾘｱ
            ChartArea ca = new ChartArea();
            //ｸﾞﾗﾌのｴﾘｱを設定
            this.chtMain.ChartAreas.Clear();
            // One fresh area replaces the designer's ChartArea1. Every later access goes through
            // ChartAreas[0].
            this.chtMain.ChartAreas.Add(ca);

            //グラフの横軸と縦軸の設定 Action delegate
            System.Action<Axis> customizeAxis = (axisInfo) =>
            {
                //ラベル設定
                axisInfo.IsLabelAutoFit = true;
                // Label text shrinks between 15 and 12 points to fit, staggering into alternate
                // rows rather than overlapping.
                axisInfo.LabelAutoFitMaxFontSize = 15;//最大文字サイズ
                axisInfo.LabelAutoFitMinFontSize = 12;//最小文字サイズ
                axisInfo.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;
                axisInfo.LabelStyle.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Regular);
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;
                axisInfo.TitleFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular);

                //軸と目盛線の設定
                axisInfo.MajorGrid.Enabled = false;
                // Both built-in grids and tick marks are off. The line colors set here only matter
                // if a grid is switched back on.
                axisInfo.MajorGrid.LineColor = Color.Silver;
                axisInfo.MajorTickMark.Enabled = false;
                axisInfo.MinorGrid.Enabled = false;
                axisInfo.MinorGrid.LineColor = Color.Gainsboro;
                axisInfo.MinorTickMark.Enabled = false;

                //軸ラベル間隔
                axisInfo.Interval = 1.0f;

                //軸スクロールバー表示設定
                axisInfo.ScrollBar.Enabled = false;
                // The scroll bar is disabled, so its size, button style and colors only apply if
                // it is enabled later.
                axisInfo.ScrollBar.Size = 13.0f;
                axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                axisInfo.ScrollBar.IsPositionedInside = true;
                axisInfo.ScrollBar.BackColor = Color.White;
                axisInfo.ScrollBar.ButtonColor = Color.FromArgb(70, Color.Silver);
                axisInfo.ScrollBar.LineColor = Color.Black;

                //軸のズーム不可
                axisInfo.ScaleView.Zoomable = false;
                // Zoom is turned off and ZoomReset clears any existing zoom, so the view follows
                // the axis bounds.
                axisInfo.ScaleView.ZoomReset();

                //軸の限界値を自動設定
                axisInfo.Maximum = double.NaN;
                // NaN lets the chart choose bounds automatically until DrawPlot and SetScaleArea
                // set explicit values.
                axisInfo.Minimum = double.NaN;

                //軸表示範囲を自動設定
                axisInfo.ScaleView.SmallScrollSize = double.NaN;
                // A NaN view position and size keep the whole axis range in view. The Paint
                // handler reads that view back as ViewMinimum and ViewMaximum.
                axisInfo.ScaleView.Position = double.NaN;
                axisInfo.ScaleView.Size = double.NaN;
            };
            //縦軸の設定
            customizeAxis(this.chtMain.ChartAreas[0].AxisY);
            //横軸の設定
            customizeAxis(this.chtMain.ChartAreas[0].AxisX);

            //CursorX CursorY Auto  スクロールして閲覧する ON／OFF
            this.chtMain.ChartAreas[0].CursorX.AutoScroll = false;
            // With cursor auto-scroll off and zoom off, the view stays on the full axis range.
            this.chtMain.ChartAreas[0].CursorY.AutoScroll = false;

            // INNER PLOT POSITION 3D時は動かさない
            this.chtMain.ChartAreas[0].InnerPlotPosition.Auto = true;

            // GRID SET
            this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval = double.NaN;
            // Grid intervals start as NaN. SetScaleArea later stores the computed powers of ten
            // here, and both the Paint handler and the label builders read the major value back.
            this.chtMain.ChartAreas[0].AxisX.MinorGrid.Interval = double.NaN;
            this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval = double.NaN;
            this.chtMain.ChartAreas[0].AxisY.MinorGrid.Interval = double.NaN;

            // Antialiasing
            this.chtMain.AntiAliasing = AntiAliasingStyles.None;

            //系列setting
            this.chtMain.Series.Clear();
            // With the legends cleared, no legend is drawn. The grid's Clr and File columns show
            // which color belongs to which file.
            this.chtMain.Legends.Clear();

        }

        /// <summary>
        /// Load_dgPltHideListメソッド
        /// <para>一覧setting</para>
        /// </summary>
        private void Load_dgPltHideList()
        {
            // 一覧のセット
            this.dgPltHideList_Set();

            // The selection left by filling the grid is cleared before the grid is measured and
            // shown.
            clsGuiUtil.dgv_ClearSelection(this.dgPltHideList);

            // 画面をリフレッシュ
            Refresh();

            // 一覧サイズを取得
            int w = 0, h = 0;

            // 列の幅
            for (int l = 0; l < this.dgPltHideList.Columns.Count; l++)
            {
                // Only visible columns count toward the width. ID and STD are hidden, so with the
                // designer widths and the 100-pixel default for Factor and Conc, the width comes
                // to 35 + 550 + 100 + 100 + 3 = 788.
                if (this.dgPltHideList.Columns[l].Visible)
                { w += this.dgPltHideList.Columns[l].Width; }
            }
            // 行
            h = this.dgPltHideList.ColumnHeadersHeight;
            // The height is the header height plus every row's height. For example, four rows at
            // the 21-pixel template height add 84 before the 2-pixel margin.
            for (int l = 0; l < this.dgPltHideList.Rows.Count; l++)
            { h += this.dgPltHideList.Rows[l].Height; }
            // 列の幅
            w += 3;
            // The small margins leave room for the Fixed3D border. Scroll bars are off, so a grid
            // sized too small would hide its last rows.
            h += 2;

            // 一覧サイズセット
            this.dgPltHideList.Width = w;
            this.dgPltHideList.Height = h;
        }

        /// <summary>
        /// Loadメソッド
        /// <para>グラフをの作成</para>
        /// </summary>
        private void Load()
        {
            // エラーメッセージ
            string sErrMsg = "";

            /*
             * Chart
             */
            DrawPlot();
            // DrawPlot sets the axes and PLT_ALL_VAL from the data. DrawGuinierLine then adds the
            // fitted segments and returns at once outside Guinier mode.
            DrawGuinierLine();

            // 最小値の設定
            Set_PLT_SHOW_VAL(false, PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
            // 最大値の設定
            Set_PLT_SHOW_VAL(true, PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);

            // 範囲指定表示
            if (m_emClass.Equals(emAnaPltMode.Guinier))
            {
                // In Guinier mode, the shown range is narrowed around the fitted lines,
                // overwriting the full range set just above.
                SetRgRangeShowArea();
            }

            // SetScaleArea applies PLT_SHOW_VAL to the axes. It fails when GetPlotInterval leaves
            // an interval at NaN for a span that is not positive, or when applying the range
            // throws, and sErrMsg then carries the reason.
            if ( SetScaleArea(ref sErrMsg))
            {
                // The grid is sized to its content first; the form is then sized around the chart,
                // ending 50 pixels below the chart's bottom edge.
                Load_dgPltHideList();

                // フォームサイズセット
                this.Width = chtMain.Width + 20;
                this.Height = chtMain.Top + chtMain.Height + 50;
                this.Refresh();

                // Neither CapturePlot's result nor its message is checked or logged here, and
                // outside debug mode the form closes either way.
                sErrMsg = "";
                CapturePlot( ref sErrMsg );

                if (this.m_bDebug == false)
                {
                    Close();
                }
            }
            else
            {
                // ログファイルにエラーメッセージを記録後、
                // アプリケーションの実行を終了させる
                List<string> sLog = new List<string>();
                // The log gets two lines. For example, "[Guinier : Multi] Interval Error." is
                // followed by " - data value is invalid.".
                sLog.Clear();
                string sMsg = "";
                string sIndiv = "";
                if ( m_bIndiv)
                {
                    sIndiv = "Indiv";
                }
                else
                {
                    sIndiv = "Multi";
                }

                sMsg = "["+m_emClass.ToString() + " : " + sIndiv + "]" + " Interval Error.";
                sLog.Add(sMsg);
                sMsg = " - " + sErrMsg;
                sLog.Add(sMsg);
                CLS_LOG.Write(sLog.ToArray(), true);
                // The error path calls Close even in debug mode.
                Close();
            }
        }

        /// <summary>
        /// GetPlotAreaSizeメソッド
        /// <para>課題のサイズを取得</para>
        /// </summary>

        private void GetPlotAreaSize()
        {
            // Converts the axis bounds to pixels so the Paint handler can keep grid lines inside
            // the plot area. Pixel Y grows downward, so the Y minimum maps to the larger pixel,
            // and the swap below moves it into PLT_AREA_PX_LT.Y.
            Axis axisX = this.chtMain.ChartAreas[0].AxisX;
            Axis axisY = this.chtMain.ChartAreas[0].AxisY;

            // 最小値
            double xMin = axisX.ValueToPixelPosition(axisX.Minimum);
            double xMax = axisX.ValueToPixelPosition(axisX.Maximum);
            // 最大値
            double yMin = axisY.ValueToPixelPosition(axisY.Minimum);
            double yMax = axisY.ValueToPixelPosition(axisY.Maximum);

            this.PLT_AREA_PX_ST.X = (float)xMin;
            this.PLT_AREA_PX_LT.X = (float)xMax;
            if (xMin > xMax)
            {
                this.PLT_AREA_PX_ST.X = (float)xMax;
                this.PLT_AREA_PX_LT.X = (float)xMin;
            }
            this.PLT_AREA_PX_ST.Y = (float)yMin;
            this.PLT_AREA_PX_LT.Y = (float)yMax;
            if (yMin > yMax)
            {
                this.PLT_AREA_PX_ST.Y = (float)yMax;
                this.PLT_AREA_PX_LT.Y = (float)yMin;
            }
        }
        /// <summary>
        /// Draws each axis's grid by hand, one line at every multiple of the major interval that
        /// falls strictly inside the plot area. For example, with a view of 0 to 2.5 and interval
        /// 1, lines appear at 1 and 2, while 0 lands on the area's edge and is skipped.
        /// </summary>
        private void chtMain_Paint(object sender, PaintEventArgs e)
        {
            int iPos = 0;
            double dFirst = 0;
            double dLast = 0;
            double dWk_DAT = 0;
            double dInt = 0;
            double dEndVal = 0;

            int disp_start;
            int disp_end;

            double dInterval;

            // These semi-transparent gray pens are created and disposed within each paint.
            Pen mMinorGridpen = new Pen(Color.FromArgb(100, Color.Gray));
            Pen mMajorGridpen = new Pen(Color.FromArgb(100, Color.Silver));

            // The pixel bounds are recomputed on every paint, so they follow resizing and range
            // changes.
            GetPlotAreaSize();

            //--------------------
            // Y軸グリッド
            //--------------------
            dFirst = this.chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
            // Either view bound can fail the value check. That axis's grid is then skipped for
            // this paint.
            dLast = this.chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;
            // 正常値チェック
            if ( clsCommonUtil.checkDoubleValueEnable(dFirst) &&
                clsCommonUtil.checkDoubleValueEnable(dLast) )
            {
                // データ間隔
                dInterval = this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;

                // グリッド開始位置
                disp_start = (int)PLT_AREA_PX_ST.Y;
                // グリッド最終位置
                disp_end = (int)PLT_AREA_PX_LT.Y;
                // グリッド始終点
                dWk_DAT = dFirst / dInterval;
                // Dividing by the interval turns the view into grid indexes. For example, a view
                // of 0.02 to 0.35 with interval 0.1 gives a ceiling of 1 and a floor of 3, so
                // lines go at 0.1, 0.2 and 0.3.
                dEndVal = dLast / dInterval;
                // グリッド計算値
                double dstart;
                double dend;
                dstart = System.Math.Ceiling(dWk_DAT);
                dend = System.Math.Floor(dEndVal);
                // グリッド線描画
                for (dInt = dstart; dInt <= dend; dInt++)
                {
                    dWk_DAT = dInt;
                    // 開始位置からの表示位置
                    iPos = (int)this.chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(dWk_DAT * dInterval);
                    // 表示中のものに限る
                    if (disp_start < iPos && iPos < disp_end)
                    {
                        //PlottingArea内だけを線で結ぶ
                        e.Graphics.DrawLine(mMinorGridpen, (int)PLT_AREA_PX_ST.X, iPos, (int)PLT_AREA_PX_LT.X, iPos);
                    }
                }
            }

            //--------------------
            // X軸グリッド
            //--------------------
            dFirst = this.chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
            // The X axis repeats the same steps, drawing vertical lines from the area's top to its
            // bottom.
            dLast = this.chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
            // 正常値チェック
            if ( clsCommonUtil.checkDoubleValueEnable(dFirst) &&
                clsCommonUtil.checkDoubleValueEnable(dLast) )
            {
                // データ間隔
                dInterval = this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;

                // グリッド開始位置
                disp_start = (int)PLT_AREA_PX_ST.X;
                // グリッド最終位置
                disp_end = (int)PLT_AREA_PX_LT.X;
                // グリッド始終点
                dWk_DAT = dFirst / dInterval;
                dEndVal = dLast / dInterval;
                // グリッド計算値
                double dstart;
                double dend;
                dstart = System.Math.Ceiling(dWk_DAT);
                dend = System.Math.Floor(dEndVal);
                // グリッド線描画
                for (dInt = dstart; dInt <= dend; dInt++)
                {
                    dWk_DAT = dInt;
                    // 開始位置からの表示位置
                    iPos = (int)this.chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(dWk_DAT * dInterval);
                    // 表示中のものに限る
                    if ((disp_start < iPos) && (iPos < disp_end))
                    {
                        //PlottingArea内だけを線で結ぶ
                        e.Graphics.DrawLine(mMinorGridpen, iPos, (int)PLT_AREA_PX_ST.Y, iPos, (int)PLT_AREA_PX_LT.Y);
                    }
                }
            }
            // Both pens are released at the end of every paint, so each paint starts with new
            // ones.
            mMinorGridpen.Dispose();
            mMajorGridpen.Dispose();
            mMinorGridpen = null;
            mMajorGridpen = null;
        }

        /// <summary>
        /// DrawPlotメソッド
        /// <para>処理プロット描画</para>
        /// </summary>
        private void DrawPlot()
        {
            // Old series are removed first, so a second Load does not stack duplicates. With no
            // results, the method stops here and PLT_ALL_VAL keeps its previous values, which are
            // zero on a first run.
            this.chtMain.Series.Clear();

            // 処理結果が収集されていない場合
            if (m_cOutput.arrList.Count == 0) { return; }

            // 描画停止状態にする
            clsGuiUtil.BeginUpdate(chtMain);

            try
            {
                // The titles come from GetChartLabel, which must have run first. The unit already
                // carries its leading space.
                this.chtMain.ChartAreas[0].AxisX.Title = m_sChartLabelX + m_sChartLabelXUnit;
                this.chtMain.ChartAreas[0].AxisY.Title = m_sChartLabelY;

                // 描画
                for (int loop = 0; loop < m_cOutput.arrList.Count; loop++)
                {
                    // Disabled results get no series, but GetDataMinMax below still includes them
                    // in the ranges.
                    if (m_cOutput.arrList[loop].bEnable == false) continue;

                    // Each series is a line without markers, named by the result's file path with
                    // forward slashes. DrawGuinierLine later searches for that name.
                    Series list = GetSeriesData(loop, m_emClass, SeriesChartType.Line, false);
                    this.chtMain.Series.Add(list);
                }

                // 最小最大値の取得
                double dMinVal_X = 0, dMaxVal_X = 0, dMinVal_Y = 0, dMaxVal_Y = 0;
                // The mode decides which columns are used: Log uses X and LogI, Kratky uses X and
                // IQ2, and Guinier uses Xsq and LnI.
                GetDataMinMax(m_emClass, ref dMinVal_X, ref dMaxVal_X, ref dMinVal_Y, ref dMaxVal_Y);

                // メモリを見やすくする
                double nMinX = 0, nMaxX = 0, nMinY = 0, nMaxY = 0;
                // Minima are rounded with mode 2 and maxima with mode 1 of getRoundNumeric at
                // CLS_OUTPUT.DigitRange. Set_PLT_SHOW_VAL uses the same pairing, so the full range
                // and the shown range round alike.
                nMinX = clsCommonUtil.getRoundNumeric(dMinVal_X, CLS_OUTPUT.DigitRange, 2);
                nMinY = clsCommonUtil.getRoundNumeric(dMinVal_Y, CLS_OUTPUT.DigitRange, 2);
                nMaxX = clsCommonUtil.getRoundNumeric(dMaxVal_X, CLS_OUTPUT.DigitRange, 1);
                nMaxY = clsCommonUtil.getRoundNumeric(dMaxVal_Y, CLS_OUTPUT.DigitRange, 1);

                this.chtMain.ChartAreas[0].AxisX.Minimum = nMinX;
                this.chtMain.ChartAreas[0].AxisX.Maximum = nMaxX;
                this.chtMain.ChartAreas[0].AxisY.Minimum = nMinY;
                this.chtMain.ChartAreas[0].AxisY.Maximum = nMaxY;

                // The crossing is tied to the minimum just set, so it moves with each range;
                // SetScaleArea does the same after changing the bounds.
                this.chtMain.ChartAreas[0].AxisY.Crossing = this.chtMain.ChartAreas[0].AxisY.Minimum;

                // These rounded extents feed the default shown range in Load and the Guinier Y
                // fallback in SetRgRangeShowArea.
                PLT_ALL_VAL_MIN = new PointF((float)nMinX, (float)nMinY);
                PLT_ALL_VAL_MAX = new PointF((float)nMaxX, (float)nMaxY);


            }
            catch (Exception ex)
            {
                // Any exception is passed to clsCommonUtil.showMsg, and the chart keeps whatever
                // was set before the failure.
                clsCommonUtil.showMsg(ex.Message);
            }


            this.ResumeLayout(false);
            // 描画開始状態にする
            clsGuiUtil.EndUpdate(chtMain);

        }

        /// <summary>
        /// DrawGuinierLineメソッド
        /// <para>GuinierLineを描く</para>
        /// </summary>
        private void DrawGuinierLine()
        {
            // 処理結果が収集されていない場合
            if (m_cOutput.arrResult.Count == 0) return;
            // Only Guinier mode draws fitted lines, and the check just above also returns when
            // there are no fitted results.
            if ( !m_emClass.Equals(emAnaPltMode.Guinier))
            {
                return;
            }

            // 描画停止状態にする
            clsGuiUtil.BeginUpdate(chtMain);

            // Earlier segments, found by their _GuiLine suffix, are removed so a redraw does not
            // duplicate them.
            ClearSeriesGuiLine();

            try
            {

                // GuinierLine描画
                for (int loop = 0; loop < m_cOutput.arrResult.Count; loop++)
                {
                    // Only results whose fitted line is enabled get a segment.
                    if (m_cOutput.arrResult[loop].LineEnable)
                    {
                        // The result's file name without its extension is the key that ties the
                        // result to a data series.
                        string sStr = clsCommonUtil.getFilePathWithoutExtension(m_cOutput.arrResult[loop].FileName);

                        int wk_s;
                        wk_s = 0;
                        // The name is escaped before use as a regex pattern, so characters such as
                        // '.', '(' or '+' in a path match literally, and IsMatch finds the
                        // pattern anywhere in the name.
                        string sReg = System.Text.RegularExpressions.Regex.Escape(sStr.Replace("\\", "/")) + ".*";
                        // wk_s ends at the index of the first matching series. If no series
                        // matches, it ends at Series.Count and no segment is drawn for that
                        // result.
                        for (int s = 0; s < this.chtMain.Series.Count; s++)
                        {
                            if (System.Text.RegularExpressions.Regex.IsMatch(this.chtMain.Series[s].Name, sReg))
                            {
                                break;
                            }
                            wk_s++;
                        }
                        // Guinierプロット作成
                        if (wk_s < this.chtMain.Series.Count)
                        {
                            // The suffix marks the series for ClearSeriesGuiLine. For example, the
                            // key s1 gives a segment named s1_GuiLine, so it never counts as a
                            // data series.
                            sStr += "_GuiLine";

                            Series lines = new Series(sStr);
                            // A segment is just the two end points of the fitted line, plotted on
                            // the same axes as the Guinier data.
                            lines.Points.AddXY((double)m_cOutput.arrResult[loop].LineFromPos.X, (double)m_cOutput.arrResult[loop].LineFromPos.Y);
                            lines.Points.AddXY((double)m_cOutput.arrResult[loop].LineToPos.X, (double)m_cOutput.arrResult[loop].LineToPos.Y);
                            // The segment is drawn dark red and 6 pixels wide against the data's
                            // 2, so it shows over the data lines.
                            lines.Color = System.Drawing.Color.FromArgb(170, 0, 51);
                            lines.ChartType = SeriesChartType.Line;
                            lines.BorderWidth = 6;
                            // add Series to chart
                            this.chtMain.Series.Add(lines);
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // A failure is passed to showMsg; segments added before it stay on the chart.
                clsCommonUtil.showMsg(ex.Message);
            }

            // 描画開始状態にする
            clsGuiUtil.EndUpdate(chtMain);
        }

        /// <summary>
        /// GetChartLabelメソッド
        /// <para>グラフの縦横軸ラベル文字を取得</para>
        /// </summary>
        private void GetChartLabel()
        {
            // Axis X label
            string sOutputType = "";
            string sLabelX = "";
            string sLabelY = "";

            // Only the first result's output type is read, so every result is labeled by it. An
            // empty arrList makes this index throw.
            sOutputType = m_cOutput.arrList[0].sOutputType;
            // This is a lazy match of the first bracketed part. For "q [1/nm]" it finds "[1/nm]",
            // which becomes the unit " [1/nm]" and leaves "q" as the name.
            string reg = @"\[.+?\]";
            Regex regex = new Regex(reg, RegexOptions.IgnoreCase);
            Match m = regex.Match(sOutputType);
            string sWk = sOutputType.Trim();
            if (m.Success)
            {
                sWk = sOutputType.Replace(m.Value, "");
                sWk = sWk.Trim();
                m_sChartLabelXUnit = " " + m.Value;
            }
            // When nothing is left, such as for a type of just "[1/nm]" or a blank one, the name
            // falls back to Q.
            if ( sWk.Length == 0)
            {
                sOutputType = "Q";
            }
            else
            {
                sOutputType = sWk;
            }
            // For "q [1/nm]": Guinier gives X "q^2 [1/nm]" and Y "LnI", Log gives X "q [1/nm]" and
            // Y "LogI", and Kratky gives Y "I * q^2". Other modes leave Y empty.
            switch (this.m_emClass)
            {
                case emAnaPltMode.Guinier:
                    sOutputType += "^2";
                    sLabelY = "LnI";
                    break;
                case emAnaPltMode.Log:
                    sLabelY = "LogI";
                    break;
                case emAnaPltMode.Kratky:
                    sLabelY = "I * " + sOutputType + "^2";
                    break;
                default:
                    break;
            }
            m_sChartLabelX = sOutputType;
            m_sChartLabelY = sLabelY;
        }

        /// <summary>
        /// ClearSeriesGuiLineメソッド
        /// <para>GuinierLineを削除</para>
        /// </summary>
        private void ClearSeriesGuiLine()
        {
            // The loop walks backwards, so each RemoveAt shifts only series already checked.
            for (int loop = chtMain.Series.Count - 1; loop >= 0; loop--)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(chtMain.Series[loop].Name, "_GuiLine$"))
                {
                    chtMain.Series.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// GetSeriesDataメソッド
        /// <para>Plot Data</para>
        /// </summary>
        /// <param name="idx">Index</param>
        /// <param name="emCls">解析種別</param>
        /// <param name="emType">チャートタイプ</param>
        /// <param name="bMark">数値ポイント表示有無</param>
        /// <returns></returns>
        private Series GetSeriesData(int idx, emAnaPltMode emCls, SeriesChartType emType, Boolean bMark)
        {
            // Backslashes become slashes in the series name. DrawGuinierLine converts its key the
            // same way, so it can find this series.
            Series series = new Series(this.m_cOutput.arrList[idx].sFileName.Replace( "\\","/"));

            double dPosX = 0;
            double dPosY = 0;
            // Each mode takes its own X and Y fields from cShowData, so the plot follows the shown
            // data rather than cOrgData.
            for (int loop = 0; loop < m_cOutput.arrList[idx].cShowData.arrData.Count; loop++)
            {
                switch (emCls)
                {
                    case emAnaPltMode.Log:
                        // Log needs a positive intensity: a zero, negative or NaN dI fails the
                        // test and the point is dropped, as is a LogI that fails the value check.
                        if (!(m_cOutput.arrList[idx].cShowData.arrData[loop].dI > 0)) continue;
                        dPosX = m_cOutput.arrList[idx].cShowData.arrData[loop].dFirst;
                        dPosY = m_cOutput.arrList[idx].cShowData.arrData[loop].dLogI;

                        // 値チェック
                        if (!(clsCommonUtil.checkDoubleValueEnable(dPosY))) continue;

                        series.Points.AddXY(dPosX, dPosY);
                        break;
                    case emAnaPltMode.Kratky:
                        // Kratky adds every point without any check.
                        dPosX = m_cOutput.arrList[idx].cShowData.arrData[loop].dFirst;
                        dPosY = m_cOutput.arrList[idx].cShowData.arrData[loop].dIQ2;

                        series.Points.AddXY(dPosX, dPosY);
                        break;
                    case emAnaPltMode.Guinier:
                        // Guinier applies the same positive-intensity and value checks as Log, to
                        // the squared X and LnI values.
                        if (m_cOutput.arrList[idx].cShowData.arrData[loop].dI > 0)
                        {
                            dPosX = m_cOutput.arrList[idx].cShowData.arrData[loop].dFirstSq;
                            dPosY = m_cOutput.arrList[idx].cShowData.arrData[loop].dLnI;

                            // 値チェック
                            if (clsCommonUtil.checkDoubleValueEnable(dPosY))
                            {
                                series.Points.AddXY(dPosX, dPosY);
                            }
                        }
                        break;
                    // Any other mode produces an empty series, which still gets its color and
                    // style.
                    default:
                        break;
                }
            }

            // The color comes from the index that SetPlotColor stored on the result.
            series.Color = this.GetPlotColor(this.m_cOutput.arrList[idx].iColor);
            series.ChartType = emType;
            series.BorderWidth = 2;

            // Markers are circles only on request; DrawPlot passes false, so no markers are drawn.
            if (bMark)
            {
                series.MarkerStyle = MarkerStyle.Circle;
            }
            else
            {
                series.MarkerStyle = MarkerStyle.None;
            }
            series.MarkerSize = 6;

            return series;
        }

        /// <summary>
        /// SetPlotColorメソッド
        /// <para>Plot 色のセット</para>
        /// </summary>
        private void SetPlotColor()
        {
            // A rainbow table is built with one entry per result. Each result takes the index of
            // its own position, wrapped by the table length, so five results in a table of three
            // would get 0, 1, 2, 0, 1.
            clsColorInfo clsBgIntenColor = new clsColorInfo(255, 238, 0, 0);
            CLS_COLORTABLE.createColorTable(m_cOutput.arrList.Count, 0, clsBgIntenColor, null, null, null, emColorTableMode.Rainbow);
            for (int loop = 0; loop < m_cOutput.arrList.Count; loop++)
            {
                m_cOutput.arrList[loop].iColor = loop % (this.CLS_COLORTABLE.m_arrColorIndex.Length);
            }
        }

        /// <summary>
        /// GetPlotColorメソッド
        /// <para>Plot Color取得</para>
        /// <param name="idx">idx</param>
        /// <returns>Color</returns>
        /// </summary>
        private Color GetPlotColor(int idx)
        {
            Color cColor = Color.Empty;

            // An index of -1 means no color and returns Color.Empty. Any other index is wrapped by
            // the table length, so 7 in a table of 5 reads entry 2.
            if (idx != -1)
            {
                clsColorInfo ci = this.CLS_COLORTABLE.getColorInfo(idx % (this.CLS_COLORTABLE.m_arrColorIndex.Length));
                cColor = Color.FromArgb(ci.Alpha, ci.R, ci.G, ci.B);
            }

            return cColor;
        }

        /// <summary>
        /// GetDataMinMaxメソッド
        /// <para>最小最大値の取得</para>
        /// </summary>
        /// <param name="emCls">解析区分</param>
        /// <param name="retMinX">最小値X</param>
        /// <param name="retMaxX">最大値X</param>
        /// <param name="retMinY">最小値Y</param>
        /// <param name="retMaxY">最大値Y</param>
        private void GetDataMinMax(emAnaPltMode emCls,
            ref double retMinX, ref double retMaxX, ref double retMinY, ref double retMaxY)
        {
            // NaN marks an extent that is not yet set. In modes other than the three handled, Y
            // stays NaN.
            double dMinX = Double.NaN, dMaxX = Double.NaN, dMinY = Double.NaN, dMaxY = Double.NaN;

            for (int loop = 0; loop < this.m_cOutput.arrList.Count; loop++)
            {
                double wkMinX = Double.NaN;
                double wkMaxX = Double.NaN;
                double wkMinY = Double.NaN;
                double wkMaxY = Double.NaN;

                // X extents come from the X column, except in Guinier mode, which replaces them
                // with the squared-X extents.
                clsDblRange wkMaxMinX = this.m_cOutput.arrList[loop].cShowData.GetMaxMin(emMaxMinType.X);
                wkMinX = wkMaxMinX.Min;
                wkMaxX = wkMaxMinX.Max;

                switch (emCls)
                {
                    case emAnaPltMode.Log:
                        clsDblRange wkLogI = this.m_cOutput.arrList[loop].cShowData.GetMaxMin(emMaxMinType.LogI);
                        wkMinY = wkLogI.Min;
                        wkMaxY = wkLogI.Max;
                        break;
                    case emAnaPltMode.Kratky:
                        clsDblRange wkIQ2 = this.m_cOutput.arrList[loop].cShowData.GetMaxMin(emMaxMinType.IQ2);
                        wkMinY = wkIQ2.Min;
                        wkMaxY = wkIQ2.Max;
                        break;
                    case emAnaPltMode.Guinier:
                        clsDblRange wkMaxMinXsq = this.m_cOutput.arrList[loop].cShowData.GetMaxMin(emMaxMinType.Xsq);
                        wkMinX = wkMaxMinXsq.Min;
                        wkMaxX = wkMaxMinXsq.Max;
                        clsDblRange wkMaxMinLnI = this.m_cOutput.arrList[loop].cShowData.GetMaxMin(emMaxMinType.LnI);
                        wkMinY = wkMaxMinLnI.Min;
                        wkMaxY = wkMaxMinLnI.Max;
                        break;
                    default:
                        break;
                }

                // The first result seeds the totals and every later one can only widen them. A NaN
                // extent from a later result is ignored, because any comparison with NaN is false.
                if (loop == 0)
                {
                    dMinX = wkMinX;
                    dMaxX = wkMaxX;
                    dMinY = wkMinY;
                    dMaxY = wkMaxY;
                }

                if (dMinX > wkMinX) { dMinX = wkMinX; }
                if (dMaxX < wkMaxX) { dMaxX = wkMaxX; }
                if (dMinY > wkMinY) { dMinY = wkMinY; }
                if (dMaxY < wkMaxY) { dMaxY = wkMaxY; }

            }

            retMinX = dMinX;
            retMaxX = dMaxX;
            retMinY = dMinY;
            retMaxY = dMaxY;

        }

        /// <summary>
        /// SetScaleAreaメソッド
        /// <para>数値 エリア</para>
        /// </summary>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns></returns>
        private bool SetScaleArea( ref string retErr )
        {
            // The steps run in a fixed order: range, then intervals, then labels. The label
            // builders read back the major interval that the interval step stores on the axes.
            bool bRtn = false;
            retErr = "";

            try
            {
                // The bounds come from the float PLT_SHOW_VAL fields, so the axes get the
                // float-rounded form of the shown range.
                this.chtMain.ChartAreas[0].AxisX.Minimum = PLT_SHOW_VAL_MIN.X;
                this.chtMain.ChartAreas[0].AxisX.Maximum = PLT_SHOW_VAL_MAX.X;
                this.chtMain.ChartAreas[0].AxisY.Minimum = PLT_SHOW_VAL_MIN.Y;
                this.chtMain.ChartAreas[0].AxisY.Maximum = PLT_SHOW_VAL_MAX.Y;
                this.chtMain.ChartAreas[0].AxisY.Crossing = this.chtMain.ChartAreas[0].AxisY.Minimum;

                // 軸目盛のセット
                SetChartAxisXInterval(PLT_SHOW_VAL_MAX.X, PLT_SHOW_VAL_MIN.X);
                SetChartAxisYInterval(PLT_SHOW_VAL_MAX.Y, PLT_SHOW_VAL_MIN.Y);

                // The intervals are read back from the axes, not returned. A NaN here means the
                // span was zero, negative or invalid.
                double dIntervalX = this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;
                double dIntervalY = this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;

                // 値チェック
                if ( clsCommonUtil.checkDoubleValueEnable(dIntervalX) &&
                    clsCommonUtil.checkDoubleValueEnable(dIntervalY) )
                {

                    SetChtXLavel(PLT_SHOW_VAL_MIN.X, PLT_SHOW_VAL_MAX.X);
                    SetChtYLavel(PLT_SHOW_VAL_MIN.Y, PLT_SHOW_VAL_MAX.Y);

                    bRtn = true;
                }
                else
                {
                    // Leaving retErr set and returning false sends Load to its logging path.
                    retErr = "data value is invalid.";
                }
            }
            catch ( Exception ex )
            {
                // The exception text is converted with Shift_JIS through
                // clsCommonUtil.convEncoding before it reaches the log.
                retErr = clsCommonUtil.convEncoding( ex.Message, System.Text.Encoding.GetEncoding("Shift_JIS"));
                bRtn = false;
            }

            return bRtn;
        }

        /// <summary>
        /// SetRgRangeShowAreaメソッド
        /// <para>範囲指定エリア</para>
        /// </summary>
        private void SetRgRangeShowArea()
        {
            // Only Guinier mode narrows the shown range; other modes keep the full data range set
            // by Load.
            if (!m_emClass.Equals(emAnaPltMode.Guinier)) { return; }

            clsDblRange wkLineX = new clsDblRange(Double.NaN, Double.NaN);	//Xsqの値の範囲
            clsDblRange wkLineY = new clsDblRange(Double.NaN, Double.NaN);	//lnIの値の範囲

            double temp = 0;

            //Xsqの値の最小最大値を取得する
            GetGuinierRangeMaxMin(true, ref wkLineX);
            //lnIの値の最小最大値を取得する
            GetGuinierRangeMaxMin(false, ref wkLineY);

            // 未入力ならデフォルト値
            clsDblRange wkRange = new clsDblRange(Double.NaN, Double.NaN);	//Xsqの値の範囲
            // With no enabled fitted line, the X range falls back to the first result's original
            // squared-X extents, and the Y range below falls back to the full data extents from
            // DrawPlot.
            if ( clsCommonUtil.checkDoubleValueEnable(wkLineX.Min) == false )
            {
                wkRange = m_cOutput.arrList[0].cOrgData.GetMaxMin(emMaxMinType.Xsq);
                wkLineX.Min = wkRange.Min;
            }
            if (clsCommonUtil.checkDoubleValueEnable(wkLineX.Max) == false)
            {
                wkRange = m_cOutput.arrList[0].cOrgData.GetMaxMin(emMaxMinType.Xsq);
                wkLineX.Max = wkRange.Max;
            }
            // 大小値が逆
            if (wkLineX.Max < wkLineX.Min)
            {
                // The swaps keep Min at or below Max, whichever order the lines or fallbacks gave.
                temp = wkLineX.Min;
                wkLineX.Min = wkLineX.Max;
                wkLineX.Max = temp;
            }

            // 未入力ならデフォルト値
            if (clsCommonUtil.checkDoubleValueEnable(wkLineY.Min) == false)
            {
                wkLineY.Min = this.PLT_ALL_VAL_MIN.Y;
            }
            if (clsCommonUtil.checkDoubleValueEnable(wkLineY.Max) == false)
            {
                wkLineY.Max = this.PLT_ALL_VAL_MAX.Y;
            }
            // 大小値が逆
            if (wkLineY.Max < wkLineY.Min)
            {
                temp = wkLineY.Min;
                wkLineY.Min = wkLineY.Max;
                wkLineY.Max = temp;
            }

            // グラフ見やすく調整
            int iDec = clsCommonUtil.getDecimalPlaceToValue(wkLineY.Max - wkLineY.Min);
            // The Y span is padded on each side: by 1 when getDecimalPlaceToValue returns zero or
            // more, otherwise by 10 to that power. For example, a result of -2 widens each side by
            // 0.01.
            if (iDec >= 0)
            {
                wkLineY.Min = wkLineY.Min - 1;
                wkLineY.Max = wkLineY.Max + 1;
            }
            else
            {
                wkLineY.Min = wkLineY.Min - Math.Pow(10, iDec);
                wkLineY.Max = wkLineY.Max + Math.Pow(10, iDec);
            }

            // Xsqの値をindexにする
            int iMinX = m_cOutput.arrList[0].cOrgData.GetIndexToAxisXSqVal(wkLineX.Min);
            int iMaxX = m_cOutput.arrList[0].cOrgData.GetIndexToAxisXSqVal(wkLineX.Max);

            // グラフ見やすく調整
            iMinX -= 15;
            iMaxX += 3;
            if ( iMinX <= 0) { iMinX = 1;}
            if ( iMaxX > m_cOutput.arrList[0].cOrgData.arrData.Count) { iMaxX = m_cOutput.arrList[0].cOrgData.arrData.Count;}

            // An index whose squared X fails the value check is skipped: the lower bound steps up
            // and the upper bound steps down until a valid value is found.
            double dX1 = m_cOutput.arrList[0].cOrgData.GetAxisXSqValueToIndex(iMinX);
            while ( !(clsCommonUtil.checkDoubleValueEnable(dX1)) )
            {
                iMinX++;
                dX1 = m_cOutput.arrList[0].cOrgData.GetAxisXSqValueToIndex(iMinX);
            }
            double dX2 = m_cOutput.arrList[0].cOrgData.GetAxisXSqValueToIndex(iMaxX);
            while (!(clsCommonUtil.checkDoubleValueEnable(dX2)))
            {
                iMaxX--;
                dX2 = m_cOutput.arrList[0].cOrgData.GetAxisXSqValueToIndex(iMaxX);
            }

            // 大小値が逆
            if (dX2 < dX1)
            {
                // The bounds are reordered before being stored as the shown maximum and minimum
                // together with the padded Y range.
                temp = dX1;
                dX1 = dX2;
                dX2 = temp;
            }

            // 最大値の設定
            Set_PLT_SHOW_VAL(true, dX2, wkLineY.Max);

            // 最小値の設定
            Set_PLT_SHOW_VAL(false, dX1, wkLineY.Min);

        }

        /// <summary>
        /// GetGuinierRangeMaxMinメソッド
        /// <para>Guinier5xPointX値取得</para>
        /// </summary>
        /// <param name="bX">X/Y有無</param>
        /// <param name="retRange">最小最大値</param>
        private void GetGuinierRangeMaxMin(Boolean bX, ref clsDblRange retRange)
        {
            // Collects the overall span of all enabled fitted lines along one axis, X when bX is
            // true and Y otherwise. Both ends stay NaN when no line is enabled, and the caller
            // then falls back to its defaults.
            double dMin = Double.NaN;
            double dMax = Double.NaN;
            double dP1 = Double.NaN;
            double dP2 = Double.NaN;
            // すべてのデータから、start,endの値を取得する
            for (int loop = 0; loop < m_cOutput.arrResult.Count; loop++)
            {
                clsAnaGuiResult wkResult = this.m_cOutput.arrResult[loop];

                // Guinier直線リミット値チェック
                if (wkResult.LineEnable)
                {
                    if (bX)
                    {
                        dP1 = wkResult.LineFromPos.X;
                        dP2 = wkResult.LineToPos.X;
                    }
                    else
                    {
                        dP1 = wkResult.LineFromPos.Y;
                        dP2 = wkResult.LineToPos.Y;
                    }

                    // start > endの場合は値を入れ替える
                    if (dP2 < dP1)
                    {
                        // Each segment is ordered first, so a line drawn from its larger end to
                        // its smaller one still gives its smaller end as the minimum.
                        double dWk = dP2;
                        dP2 = dP1;
                        dP1 = dWk;
                    }

                    // 初回のみセット
                    if (!(clsCommonUtil.checkDoubleValueEnable(dMin)))
                    {
                        // The first enabled line seeds both ends while they still hold NaN; later
                        // lines can only widen the span.
                        dMin = dP1;
                    }
                    if (!(clsCommonUtil.checkDoubleValueEnable(dMax)))
                    {
                        dMax = dP2;
                    }

                    if (dMin > dP1)
                    {
                        dMin = dP1;
                    }
                    if (dMax < dP2)
                    {
                        dMax = dP2;
                    }

                }
            }

            retRange = new clsDblRange(dMin, dMax);
        }

        /// <summary>
        /// Set_PLT_SHOW_VALメソッド
        /// <para>最小最大値の取得</para>
        /// </summary>
        /// <param name="bMax">Max値有無</param>
        /// <param name="dX">X値</param>
        /// <param name="dY">Y値</param>
        private void Set_PLT_SHOW_VAL(Boolean bMax, double dX, double dY)
        {
            // メモリを見やすくする
            double nX = 0;
            double nY = 0;
            // Maximum and minimum use different getRoundNumeric modes, 1 and 2, the same pairing
            // DrawPlot uses. Both coordinates of a corner are replaced together.
            if (bMax)
            {
                nX = clsCommonUtil.getRoundNumeric(dX, CLS_OUTPUT.DigitRange, 1);
                nY = clsCommonUtil.getRoundNumeric(dY, CLS_OUTPUT.DigitRange, 1);
                PLT_SHOW_VAL_MAX = new PointF((float)nX, (float)nY);
            }
            else
            {
                nX = clsCommonUtil.getRoundNumeric(dX, CLS_OUTPUT.DigitRange, 2);
                nY = clsCommonUtil.getRoundNumeric(dY, CLS_OUTPUT.DigitRange, 2);
                PLT_SHOW_VAL_MIN = new PointF((float)nX, (float)nY);
            }
        }

        /// <summary>
        /// SetChartAxisXIntervalメソッド
        /// <para>横軸の目盛りをセットする</para>
        /// </summary>
        /// <param name="dShowMax">Max値</param>
        /// <param name="dShowMin">Min値</param>
        private void SetChartAxisXInterval(double dShowMax, double dShowMin)
        {
            double dMajor = Double.NaN, dMinor = Double.NaN;

            // The intervals are stored on the X axis, where SetScaleArea, SetChtXLavel and the
            // Paint handler read them. The minor interval on X is a tenth of the major.
            GetPlotInterval(dShowMax, dShowMin, true, ref dMajor, ref dMinor);

            this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval = dMajor;
            this.chtMain.ChartAreas[0].AxisX.MinorGrid.Interval = dMinor;
        }
        /// <summary>
        /// SetChartAxisYIntervalメソッド
        /// <para>縦軸の目盛りをセットする</para>
        /// </summary>
        /// <param name="dShowMax">Max値</param>
        /// <param name="dShowMin">Min値</param>
        private void SetChartAxisYInterval(double dShowMax, double dShowMin)
        {
            double dMajor = Double.NaN, dMinor = Double.NaN;

            // On Y the minor interval is half the major. Only the major interval is read back for
            // the hand-drawn grid and the labels.
            GetPlotInterval(dShowMax, dShowMin, false, ref dMajor, ref dMinor);

            this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval = dMajor;
            this.chtMain.ChartAreas[0].AxisY.MinorGrid.Interval = dMinor;
        }

        /// <summary>
        /// GetPlotIntervalメソッド
        /// <para>間隔の取得</para>
        /// </summary>
        /// <param name="dShowMax">Max値</param>
        /// <param name="dShowMin">Min値</param>
        /// <param name="retMajor">大間隔</param>
        /// <param name="retMinor">小間隔</param>
        private void GetPlotInterval(double dShowMax, double dShowMin, Boolean bAxis, ref double retMajor, ref double retMinor)
        {
            double dWk = 0;

            retMajor = Double.NaN;
            retMinor = Double.NaN;

            // The major interval is the largest power of ten not above the span. A span of 0.37
            // gives log10 of about -0.43, floor -1, major 0.1, while 250 gives 100. A span that is
            // zero, negative or fails the value check leaves both intervals NaN.
            dWk = dShowMax - dShowMin;

            // 間隔計算
            if (clsCommonUtil.checkDoubleValueEnable(dWk) && dWk > 0)
            {
                double dInt = Math.Log10(dWk);
                dInt = Math.Floor(dInt);

                retMajor = Math.Pow(10, dInt);

                if (bAxis)
                {
                    retMinor = retMajor / 10;
                }
                else
                {
                    retMinor = retMajor / 2;
                }
            }
        }

        /// <summary>
        /// SetChtXLavelメソッド
        /// <para>縦軸の目盛りラベルセット処理</para>
        /// </summary>
        /// <param name="min">Min値</param>
        /// <param name="max">Max値</param>
        private void SetChtXLavel(double min, double max)
        {
            // ラベルを削除する
            chtMain.ChartAreas[0].AxisX.CustomLabels.Clear();

            // ラベルを作成する
            CustomLabel customLabel;

            // Replaces the automatic X labels with one label per multiple of the major interval
            // from min to max, each spanning half an interval either side so its text centres on
            // the value. For min 0.02, max 0.35 and interval 0.1, the counter starts at
            // ceiling(0.2) = 1, and 0.1, 0.2 and 0.3 are added before 0.4 passes max.
            Boolean bLoop = true;
            double doubleLabel = 0;
            // 間隔取得
            double dIntVal = this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;
            // 開始値
            int iMinSttVal = (int)Math.Ceiling(min / dIntVal);
            // 値チェック
            if (!(clsCommonUtil.checkDoubleValueEnable(dIntVal))) { return; }
            // A NaN or zero interval returns after the clear, so the axis has no custom labels and
            // shows the chart's automatic ones.
            if (dIntVal == 0) { return; }

            while (bLoop)
            {
                doubleLabel = dIntVal * iMinSttVal;

                // The loop ends at the first value outside the range, which is normally the first
                // one past max.
                if (min <= doubleLabel && doubleLabel <= max)
                {
                    string stringLabel = "";
                    customLabel = new CustomLabel();
                    stringLabel = doubleLabel.ToString();
                    customLabel.Text = stringLabel;
                    customLabel.FromPosition = doubleLabel - (dIntVal / (double)2);
                    customLabel.ToPosition = doubleLabel + (dIntVal / (double)2);
                    customLabel.RowIndex = 0;
                    customLabel.LabelMark = LabelMarkStyle.None;
                    // ラベルを追加する
                    chtMain.ChartAreas[0].AxisX.CustomLabels.Add(customLabel);
                    // カウンタUP
                    iMinSttVal++;
                }
                else { bLoop = false; break; ; }
            }
        }

        /// <summary>
        /// SetChtYLavelメソッド
        /// <para>横軸の目盛りラベルセット処理</para>
        /// </summary>
        /// <param name="min">Min値</param>
        /// <param name="max">Max値</param>
        private void SetChtYLavel(double min, double max)
        {
            // ラベルを削除する
            chtMain.ChartAreas[0].AxisY.CustomLabels.Clear();

            CustomLabel customLabel;

            double doubleLabel = 0;
            // This is the same label builder for the Y axis, except that the interval is checked
            // before the start counter is computed.
            double dIntVal = this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;
            // 値チェック
            if (!(clsCommonUtil.checkDoubleValueEnable(dIntVal))) { return; }
            if (dIntVal == 0) { return; }

            int iMinSttVal = (int)Math.Ceiling(min / dIntVal);
            Boolean bLoop = true;
            while (bLoop)
            {
                doubleLabel = dIntVal * iMinSttVal;

                if (min <= doubleLabel && doubleLabel <= max)
                {
                    string stringLabel = "";
                    customLabel = new CustomLabel();
                    stringLabel = doubleLabel.ToString();
                    customLabel.Text = stringLabel;
                    customLabel.FromPosition = doubleLabel - (dIntVal / (double)2);
                    customLabel.ToPosition = doubleLabel + (dIntVal / (double)2);
                    customLabel.RowIndex = 0;
                    customLabel.LabelMark = LabelMarkStyle.None;
                    // ラベルを追加する
                    chtMain.ChartAreas[0].AxisY.CustomLabels.Add(customLabel);
                    // カウンタUP
                    iMinSttVal++;
                }
                else
                {
                    bLoop = false;
                    break;
                }
            }
        }

        /// <summary>
        /// GetSampleBmpメソッド
        /// <para>状態行取得</para>
        /// </summary>
        /// <param name="color">色</param>
        /// <returns>Bitmap</returns>
        private Bitmap GetSampleBmp(int color)
        {
            // The swatch for the grid's Clr column uses the same GetPlotColor lookup as the
            // series, so each row's color matches its line.
            Color GetBmpcolor = Color.Empty;
            GetBmpcolor = GetPlotColor(color);
            return clsCommonUtil.getSampleBitmap(Color.White, GetBmpcolor, 15, 10);
        }

        /// <summary>
        /// CapturePlotメソット
        /// <para>グラフのキャプチャを取る</para>
        /// </summary>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns>処理結果</returns>
        private bool CapturePlot( ref string retErr)
        {
            // Switches the chart to anti-aliasing and 24-point axis fonts, saves its image through
            // CLS_OUTPUT to the result folder, then restores the screen settings. The inner
            // finally restores them even when the save throws, and the outer catch turns the
            // exception into a false result and a message.
            bool bRtn = false;
            retErr =  "";

            Bitmap bmImage = null;

            try
            {
                // キャプチャ前にグラフ設定を変更する
                // デフォルト設定だと、PDFに変換した時に横軸縦軸の数値が見切れてしまう

                // Antialiasing
                chtMain.AntiAliasing = AntiAliasingStyles.All;

                // 横軸設定の退避・変更用
                Font fTmp = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                // The labels and titles on both axes share this one 24-point font object for the
                // capture.
                chtMain.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 24, FontStyle.Regular);
                chtMain.ChartAreas[0].AxisY.LabelStyle.Font = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisX.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisY.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;

                // The image is written by GDI+, which takes no backslash for a folder under Mono: joined with the system's separator.
                string sPath = System.IO.Path.Combine(m_cOutput.sPath, m_cOutput.sCollectFile);
                // 画面をキャプチャする
                try
                {
                    CLS_OUTPUT.SaveControlImage(chtMain, bmImage, (int)emPageMode.Land, sPath);
                }
                finally
                {
                    // Antialiasing
                    chtMain.AntiAliasing = AntiAliasingStyles.None;

                    // グラフ設定を解析前に戻す
                    chtMain.ChartAreas[0].AxisX.LabelStyle.Font = fTmp;
                    // InitChart gave all four the same 12-point Microsoft Sans Serif font, so
                    // restoring the saved X label font to each one brings back the original look.
                    chtMain.ChartAreas[0].AxisY.LabelStyle.Font = fTmp;
                    chtMain.ChartAreas[0].AxisX.TitleFont = fTmp;
                    chtMain.ChartAreas[0].AxisY.TitleFont = fTmp;
                }

                bRtn = true;
            }
            catch ( Exception ex )
            {
                bRtn = false;
                retErr = ex.Message;
            }
            finally
            {
                // グラフ画像を破棄する
                if (bmImage != null)
                {
                    bmImage.Dispose();
                    bmImage = null;
                }
            }

            return bRtn;
        }

        /// <summary>
        /// CreatCaptureInfoメソット
        /// <para>キャプチャ情報</para>
        /// </summary>
        /// <returns>Bitmap</returns>
        private Bitmap CreatCaptureInfo()
        {
            // Renders the grid into a new bitmap, after sizing the grid to its visible columns and
            // rows the same way Load_dgPltHideList does. The caller owns the returned bitmap and
            // must dispose it.
            Bitmap bmImage = null;

            // BufferImageの読み込みのみであるため、enableを有効にしておく。
            this.dgPltHideList.Visible = true;
            this.dgPltHideList.Enabled = true;

            // 一覧のセット
            this.dgPltHideList_Set();

            clsGuiUtil.dgv_ClearSelection(this.dgPltHideList);

            // 一覧サイズを取得
            int w = 0, h = 0;

            // 列の幅
            for (int l = 0; l < this.dgPltHideList.Columns.Count; l++)
            {
                if (this.dgPltHideList.Columns[l].Visible)
                { w += this.dgPltHideList.Columns[l].Width; }
            }
            // 行
            h = this.dgPltHideList.ColumnHeadersHeight;
            for (int l = 0; l < this.dgPltHideList.Rows.Count; l++)
            { h += this.dgPltHideList.Rows[l].Height; }
            // 列の幅
            w += 3;
            h += 2;

            // 一覧サイズセット
            this.dgPltHideList.Width = w;
            this.dgPltHideList.Height = h;

            // The bitmap and the drawn rectangle share the same w and h, so the whole grid lands
            // at the bitmap's origin.
            bmImage = new Bitmap(w, h);

            this.dgPltHideList.DrawToBitmap(bmImage, new Rectangle(0, 0, w, h));

            return bmImage;
        }


        /// <summary>
        /// dgPltHideList_Setメソット
        /// <para>Grid List</para>
        /// </summary>
        private void dgPltHideList_Set()
        { 
            //一覧クリア
            dgPltList_Clear(dgPltHideList);

            //一覧作成
            int iRowCnt=0;
            // iRowCnt counts the rows actually added, apart from i, because disabled results are
            // skipped and the grid rows stay packed together.
            for (int i = 0; i < this.m_cOutput.arrList.Count; i++)
            {
                clsAnalysisInfo wkInfo = this.m_cOutput.arrList[i];
                try
                {
                    if (wkInfo.bEnable)
                    {
                        //列のスペースを作成
                        dgPltHideList.Rows.Add();

                        //各列の設定
                        dgPltHideList.Rows[iRowCnt].Cells[0].Value = wkInfo.sId;
                        // The cells follow the designer column order: 0 ID, 2 swatch, 3 file, 4
                        // factor and 5 concentration. The STD image cell at index 1 is left unset.
                        dgPltHideList.Rows[iRowCnt].Cells[2].Value = GetSampleBmp(wkInfo.iColor);
                        dgPltHideList.Rows[iRowCnt].Cells[3].Value = wkInfo.sFileName;
                        // Factor and concentration share one number format built from
                        // CLS_OUTPUT.DigitConcFactor.
                        dgPltHideList.Rows[iRowCnt].Cells[4].Value = wkInfo.cShowData.dFactor.ToString(clsCommonUtil.getFormatToString(this.CLS_OUTPUT.DigitConcFactor));
                        dgPltHideList.Rows[iRowCnt].Cells[5].Value = wkInfo.cShowData.dConc.ToString(clsCommonUtil.getFormatToString(this.CLS_OUTPUT.DigitConcFactor));
                        //行インクリメント
                        iRowCnt++;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one result is passed to showMsg and the loop continues with the
                    // next result.
                    clsCommonUtil.showMsg(ex.Message);
                }
                
            }
            
            // 選択行を非選択にする
            clsGuiUtil.dgv_ClearSelection(dgPltHideList);
        }

        /// <summary>
        /// dgPltList_Clearメソド
        /// <para>Gridリスト初期化</para>
        /// </summary>
        /// <param name="dg">dg</param>
        private void dgPltList_Clear(DataGridView dg)
        {
            //一覧クリア
            if (dg.Rows.Count > 0)
            {
                // Removing from the last index down keeps each lower index valid as rows are
                // removed.
                for (int i = dg.Rows.Count - 1; i >= 0; i--)
                {
                    dg.Rows.RemoveAt(i);
                }
            }
        }
    }
}
