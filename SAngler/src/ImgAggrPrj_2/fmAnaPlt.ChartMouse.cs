/*
 * Handles the main chart's mouse and paint events and the form's menu commands, and lays out the
 * Guinier result panel. The chart draws its own translucent major and minor grid lines, plus a
 * shaded selection rectangle while a left-button drag is active. Mouse down, move and up share
 * FLG_MOUSE_CAP, START_MS_CAP_POS, LAST_MOUSE_POS, MS_CAP_1 and MS_CAP_2, and move the floating
 * pnlMsCap along with the drag. A completed drag or a wheel-up step sets the shown range through
 * set_PLT_SHOW_VAL (first the minimum corner, then the maximum) and then redraws. The Guinier
 * menus fill a clsAnaGuiResult for the selected list index, either from the current view range or
 * from an autorg run, log the run and open the result form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Text.RegularExpressions;


namespace ImgAggrPrj_2
{
    public partial class fmAnaPlt : Form
    {
        #region 描画処理

        /// <summary>
        /// Paints the custom grid over the chart and, while a drag selection is active, the shaded
        /// selection box; nothing is drawn when fChkDataCount reports no data.
        /// </summary>
        private void chtMain_Paint(object sender, PaintEventArgs e)
        {
            if (!fChkDataCount()) { return; }
            int I;
            double X1;
            double X2;
            double GRID1;
            double MINI, MINMAX, MAXI;
            int POS_ST;
            int POS_LT;
            double MAJOR_GRID;
            double MINOR_GRID;

            // Both pens use alpha 100, so the grid is drawn semi-transparent over the plotted
            // data; the pens are disposed once the grids are drawn.
            Pen MAGRID_PEN = new Pen(Color.FromArgb(100, Color.Gray));
            Pen MIGRID_PEN = new Pen(Color.FromArgb(100, Color.Silver));

            // Refreshes PLT_AREA_PX_ST and PLT_AREA_PX_LT, the pixel corners of the plot area that
            // bound every grid line below, so it must run before the loops.
            fGetPlotAreaSize();

            //Y Major grid
            X1 = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
            X2 = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;
            // A NaN or infinite view limit (for example, before the axis has a range) would make
            // the grid index bounds meaningless, so that axis is skipped.
            if (Double.IsNaN(X1) == false & Double.IsNaN(X2) == false
                & Double.IsInfinity(X1) == false & Double.IsInfinity(X2) == false)
            {
                MAJOR_GRID = chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;
                MINOR_GRID = chtMain.ChartAreas[0].AxisY.MinorGrid.Interval;
                POS_ST = (int)PLT_AREA_PX_ST.Y;
                POS_LT = (int)PLT_AREA_PX_LT.Y;
                //Major
                MINI = Math.Ceiling(X1 / MAJOR_GRID);
                // Grid indices run from the first multiple of the interval at or above the view
                // minimum to the last one at or below the maximum; for a view of 0.3 to 2.7 with
                // interval 1, K runs from 1 to 2, giving lines at 1 and 2.
                MAXI = Math.Floor(X2 / MAJOR_GRID);
                for (double K = MINI; K <= MAXI; K++)
                {
                    GRID1 = K;
                    I = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(GRID1 * MAJOR_GRID);
                    // The strict comparison leaves out lines that fall on or beyond the plot-area
                    // edges, so the grid never covers the axis lines or spills outside the plot.
                    if (POS_ST < I & I < POS_LT)
                    {
                        e.Graphics.DrawLine(MAGRID_PEN,
                            (int)PLT_AREA_PX_ST.X, I, (int)PLT_AREA_PX_LT.X, I);
                    }
                }
                //Minor
                MINI = Math.Ceiling(X1 / MINOR_GRID);
                MAXI = Math.Floor(X2 / MINOR_GRID);
                for (double K = MINI; K <= MAXI; K++)
                {
                    GRID1 = K * MINOR_GRID;
                    // Minor positions that are also multiples of the major interval are skipped so
                    // the two pens are not drawn on top of each other; with major 1 and minor 0.5,
                    // the values 0.5 to 2.5 give minor lines only at 0.5, 1.5 and 2.5.
                    MINMAX = GRID1 % MAJOR_GRID;
                    if (MINMAX == 0) { continue; }
                    GRID1 = (double)K;
                    I = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(GRID1 * MINOR_GRID);
                    if (POS_ST < I & I < POS_LT)
                    {
                        e.Graphics.DrawLine(MIGRID_PEN,
                            (int)PLT_AREA_PX_ST.X, I, (int)PLT_AREA_PX_LT.X, I);
                    }
                }
            }

            //X Major grid
            X1 = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
            X2 = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
            // The X axis uses the same index arithmetic as the Y axis, but draws vertical lines
            // and clips them against the X pixel bounds.
            if (Double.IsNaN(X1) == false & Double.IsNaN(X2) == false
                & Double.IsInfinity(X1) == false & Double.IsInfinity(X2) == false)
            {
                MAJOR_GRID = chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;
                MINOR_GRID = chtMain.ChartAreas[0].AxisX.MinorGrid.Interval;
                POS_ST = (int)PLT_AREA_PX_ST.X;
                POS_LT = (int)PLT_AREA_PX_LT.X;
                //Major
                MINI = Math.Ceiling(X1 / MAJOR_GRID);
                MAXI = Math.Floor(X2 / MAJOR_GRID);
                for (double K = MINI; K <= MAXI; K++)
                {
                    GRID1 = K;
                    I = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(GRID1 * MAJOR_GRID);
                    if (POS_ST < I & I < POS_LT)
                    {
                        e.Graphics.DrawLine(MAGRID_PEN,
                            I, (int)PLT_AREA_PX_ST.Y, I, (int)PLT_AREA_PX_LT.Y);
                    }
                }
                //Minor
                MINI = Math.Ceiling(X1 / MINOR_GRID);
                MAXI = Math.Floor(X2 / MINOR_GRID);
                for (double K = MINI; K <= MAXI; K++)
                {
                    GRID1 = K * MINOR_GRID;
                    MINMAX = GRID1 % MAJOR_GRID;
                    if (MINMAX == 0) { continue; }
                    GRID1 = (double)K;
                    I = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(GRID1 * MINOR_GRID);
                    if (POS_ST < I & I < POS_LT)
                    {
                        e.Graphics.DrawLine(MIGRID_PEN,
                              I, (int)PLT_AREA_PX_ST.Y, I, (int)PLT_AREA_PX_LT.Y);
                    }
                }
            }

            MAGRID_PEN.Dispose();
            MIGRID_PEN.Dispose();
            MAGRID_PEN = null;
            MIGRID_PEN = null;

            //メインチャート上のマウス操作
            if (FLG_MOUSE_CAP)
            {

                //整理用表示範囲設定
                Point PLT_SCALE_UL = new Point();
                int FIG_WIDTH = 0;
                int FIG_HIGH = 0;

                // fGetScaleShowArea turns the drag start point and the last mouse point into an
                // upper-left corner plus a width and height, so the rectangle comes out right
                // whichever way the drag went.
                fGetScaleShowArea(
                    START_MS_CAP_POS, LAST_MOUSE_POS,
                    ref PLT_SCALE_UL, ref FIG_WIDTH, ref FIG_HIGH
                    );

                Rectangle Rec = new Rectangle(PLT_SCALE_UL.X, PLT_SCALE_UL.Y, FIG_WIDTH, FIG_HIGH);
                // The grey fill uses alpha 100 so the data under the selection stays visible.
                SolidBrush sb = new SolidBrush(Color.FromArgb(100, 125, 125, 125));
                e.Graphics.FillRectangle(sb, Rec);
                sb.Dispose();
            }
        }

        #endregion

        //キャプチャ変更
        private void chtMain_MouseCaptureChanged(object sender, EventArgs e)
        {
            // If the form loses mouse capture partway through a drag selection, the selection is
            // dropped and the floating panel is hidden, so a later mouse-up does not apply a stale
            // range.
            if (!(this.Capture) & FLG_MOUSE_CAP)
            {
                FLG_MOUSE_CAP = false;
                pnlMsCap.Visible = FLG_MOUSE_CAP;
                pnlMsCap.Enabled = FLG_MOUSE_CAP;
                // Clears the captured selection values so the next drag starts empty.
                fResetMsCapVal();
            }
        }

        #region プロットマウス動作

        //クリック
        private void chtMain_MouseClick(object sender, MouseEventArgs e)
        {
            // Mouse handlers do nothing while the analysis list is empty, because there are no
            // chart coordinates to convert.
            if (m_arrAnalysisList.Count == 0) { return; }

            if (e.Button == MouseButtons.Right)
            { // 拡大表示
                // A right click calls fDrawScaleArea with true; a completed left drag in
                // chtMain_MouseUp calls it with false.
                fDrawScaleArea(true);
            }
        }

        //ボタンダウン
        private void chtMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) { return; }

            if (e.Button == MouseButtons.Left)
            { // 拡大表示
                // A press while a selection is already running is ignored, so the start point of
                // that selection stays fixed.
                if (FLG_MOUSE_CAP) { return; }

                // Only presses inside the plot area start a selection; presses on axes or margins
                // are ignored.
                if (fChkPlotArea(e.Location) == false) { return; }

                START_MS_CAP_POS = e.Location;
                // The start point is kept both in pixels (for painting the box) and as chart
                // values (for the range labels and the final scale).
                MS_CAP_1 = fGetMainPixelPositionToValue(e.Location.X, e.Location.Y);
                if (FLG_MOUSE_CAP == false)
                {
                    FLG_MOUSE_CAP = true;
                    // Until the mouse moves, the minimum and maximum labels both show the start
                    // value.
                    lblScaleMinX.Text = MS_CAP_1.X.ToString();
                    lblScaleMinY.Text = MS_CAP_1.Y.ToString();

                    lblScaleMaxX.Text = MS_CAP_1.X.ToString();
                    lblScaleMaxY.Text = MS_CAP_1.Y.ToString();
                }
                // Control redrawing is suspended while the panel is moved and shown, and resumed
                // afterwards, so the panel does not flicker in steps.
                BeginControlUpdate(this);

                pnlMsCap.Left = e.Location.X;
                pnlMsCap.Top = e.Location.Y;
                pnlMsCap.Visible = FLG_MOUSE_CAP;
                pnlMsCap.Enabled = FLG_MOUSE_CAP;

                EndControlUpdate(this);

                if (FLG_MOUSE_CAP)
                {
                    // The cross cursor marks drag-selection mode; chtMain_MouseUp restores the
                    // default cursor.
                    chtMain.Cursor = Cursors.Cross;
                }
            }
        }

        //移動
        private void chtMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) { return; }
            if (fChkPlotArea(e.Location) == false) { return; }

            // When the last wheel zoom step was refused by fChkChartScale, m_bChtZoomLimit is
            // false and all move handling stops, including the point readout.
            if (m_bChtZoomLimit == false) { return; }

            // Focusing the chart on each move lets it receive the mouse wheel events that
            // chtMain_MouseWheel handles.
            chtMain.Focus();

            if (FLG_MOUSE_CAP)
            {
                LAST_MOUSE_POS = e.Location;
                // During a drag the current point is converted to chart values, the floating panel
                // is moved and its range fields are refreshed; otherwise the point under the
                // cursor is shown only while the cursor is over the chart.
                MS_CAP_2 = fGetMainPixelPositionToValue(e.Location.X, e.Location.Y);
                pnlMsCap_SetPosition();
                fSetPnlMsCapNowParam();
            }
            else
            {
                if (m_bChartPointVal)
                {
                    fGetChtPointData(e.X, e.Y);
                }
            }
        }

        //pnlMsCap位置設定
        private void pnlMsCap_SetPosition()
        {
            BeginControlUpdate(this);

            int nPanelLeft = 0;
            int nPanelTop = 0;
            int nLinQua = LAST_MOUSE_POS.X - START_MS_CAP_POS.X;
            int nPtinQua = LAST_MOUSE_POS.Y - START_MS_CAP_POS.Y;
            // When the drag runs rightward the panel's left edge sits at the cursor; when it runs
            // leftward the panel's right edge sits there. For example, with start X 200, cursor X
            // 150 and a panel 120 wide, the left edge is 30.
            if (nLinQua >= 0)
            {
                nPanelLeft = LAST_MOUSE_POS.X;
            }
            else
            {
                nPanelLeft = LAST_MOUSE_POS.X - pnlMsCap.Width;
            }
            if (nPtinQua >= 0)
            {
                nPanelTop = LAST_MOUSE_POS.Y;
            }
            else
            {
                nPanelTop = LAST_MOUSE_POS.Y - pnlMsCap.Height;
            }

            // The chart-relative position is turned into a form position by adding the offsets of
            // spcnBkHorizontal and its first panel.
            pnlMsCap.Left = spcnBkHorizontal.Left + spcnBkHorizontal.Panel1.Left + nPanelLeft;
            pnlMsCap.Top = spcnBkHorizontal.Top + spcnBkHorizontal.Panel1.Top + nPanelTop;

            // If the panel would start left of the form, it falls back to the drag start X
            // instead.
            if (pnlMsCap.Left < 0)
            {
                pnlMsCap.Left = spcnBkHorizontal.Left + spcnBkHorizontal.Panel1.Left + START_MS_CAP_POS.X;
            }
            if (pnlMsCap.Top < 0)
            {
                pnlMsCap.Top = spcnBkHorizontal.Top + spcnBkHorizontal.Panel1.Top + START_MS_CAP_POS.Y;
            }
            else
            {
                // The panel's bottom is kept 40 pixels above the form's height so the whole panel
                // stays on screen.
                int iFormLimit = pnlMsCap.Top + pnlMsCap.Height;
                if (iFormLimit > (this.Height - 40))
                {
                    pnlMsCap.Top = this.Height - 40 - pnlMsCap.Height;
                }
            }

            EndControlUpdate(this);

            // The form is refreshed so the chart repaints the selection rectangle for the new
            // mouse position.
            this.Refresh();
        }

        //ボタンアップ
        private void chtMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) { return; }

            if (e.Button != MouseButtons.Left) { return; }

            if (FLG_MOUSE_CAP == false) { return; }

            // A release outside the plot area keeps the last in-plot point as the selection end,
            // so the selection still ends inside the data.
            if (fChkPlotArea(e.Location))
            {
                LAST_MOUSE_POS = e.Location;
                MS_CAP_2 = fGetMainPixelPositionToValue(e.Location.X, e.Location.Y);
            }
            // The panel fields are updated from the final values before fChkScaleParamMsCap reads
            // and checks them.
            fSetPnlMsCapNowParam();

            PointF PtUL = new PointF();
            PointF PtLT = new PointF();
            string sErr = "";

            // On a valid selection the checked corners become the new shown minimum and maximum;
            // on an invalid one the error text is shown only if the check supplied one.
            if (fChkScaleParamMsCap(ref PtUL, ref PtLT, ref sErr))
            {
                set_PLT_SHOW_VAL(false, PtUL.X, PtUL.Y);
                set_PLT_SHOW_VAL(true, PtLT.X, PtLT.Y);

                fDrawScaleArea(false);
            }
            else
            {
                if (sErr.Length > 0)
                {
                    CLS_COMMON.showMsg(sErr, 0);
                }
            }

            // Whether or not the range was applied, the selection state is always reset, the panel
            // hidden and the cursor restored.
            fResetMsCapVal();
            FLG_MOUSE_CAP = false;
            pnlMsCap.Visible = FLG_MOUSE_CAP;
            pnlMsCap.Enabled = FLG_MOUSE_CAP;

            this.Refresh();
            chtMain.Cursor = Cursors.Default;
        }

        //ホイール
        private void chtMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) { return; }

            // Wheel events whose location lies outside the chart's client size are ignored.
            if ((e.Location.X >= 0 & e.Location.X <= chtMain.Width) &
                (e.Location.Y >= 0 & e.Location.Y <= chtMain.Height))
            {
                ;
            }
            else
            {
                return;
            }

            // Layout is suspended for the zoom step and resumed on every return path below.
            this.SuspendLayout();

            // Scrolling down resets the zoom to the full data; scrolling up zooms in around the
            // cursor.
            if (e.Delta < 0)
            {
                PLOT_ZOOM = false;
                fSetChartZoomReset();
            }
            if (e.Delta > 0)
            {
                //現在の表示範囲
                double XMIN = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                double XMAX = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                double YMIN = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                double YMAX = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;

                //座標
                PointF PT = fGetMainPixelPositionToValue(e.Location.X, e.Location.Y);
                // Zooming is refused when the cursor's value lies outside the full data range in
                // PLT_ALL_VAL_MIN to PLT_ALL_VAL_MAX.
                if (PT.X > PLT_ALL_VAL_MAX.X || PT.X < PLT_ALL_VAL_MIN.X ||
                    PT.Y > PLT_ALL_VAL_MAX.Y || PT.Y < PLT_ALL_VAL_MIN.Y)
                {
                    this.ResumeLayout(false);
                    return;
                }

                //表示範囲取る
                double XL = (XMAX - XMIN) / 3;
                double YL = (YMAX - YMIN) / 3;
                double XMIN20 = PT.X - XL;
                double XMAX20 = PT.X + XL;
                double YMIN20 = PT.Y - YL;
                double YMAX20 = PT.Y + YL;

                //表示範囲調整
                double TM = 0;
                if (XMIN20 < PLT_ALL_VAL_MIN.X)
                {
                    TM = PLT_ALL_VAL_MIN.X - XMIN20;
                }
                else if (XMAX20 > PLT_ALL_VAL_MAX.X)
                {
                    TM = PLT_ALL_VAL_MAX.X - XMAX20;
                }
                XMIN20 += TM;
                XMAX20 += TM;
                TM = 0;
                if (YMIN20 < PLT_ALL_VAL_MIN.Y)
                {
                    TM = PLT_ALL_VAL_MIN.Y - YMIN20;
                }
                else if (YMAX20 > PLT_ALL_VAL_MAX.Y)
                {
                    TM = PLT_ALL_VAL_MAX.Y - YMAX20;
                }
                YMIN20 += TM;
                YMAX20 += TM;


                // The check result is stored in m_bChtZoomLimit; a refused step leaves the view as
                // it is and also stops chtMain_MouseMove until a later step passes.
                m_bChtZoomLimit = fChkChartScale(XMIN20, YMIN20, XMAX20, YMAX20);
                if (m_bChtZoomLimit == false)
                {
                    this.Refresh();
                    this.ResumeLayout(false);

                    return;
                }

                // The minimum corner is set first and the maximum second, the same order
                // chtMain_MouseUp uses, before fSetScaleArea applies the range.
                set_PLT_SHOW_VAL(false, XMIN20, YMIN20);
                set_PLT_SHOW_VAL(true, XMAX20, YMAX20);
                fSetScaleArea();

                PLOT_ZOOM = true;
            }
            this.Refresh();

            this.ResumeLayout(false);

            // The floating panel's fields are refreshed from the new view range after the chart
            // has been redrawn.
            fSetPnlMsCapParam();
        }

        //マウスエンター
        private void chtMain_MouseEnter(object sender, EventArgs e)
        {
            // m_bChartPointVal turns on the point readout in chtMain_MouseMove while the cursor is
            // over the chart.
            m_bChartPointVal = true;
        }

        //マウスリーブ
        private void chtMain_MouseLeave(object sender, EventArgs e)
        {
            // On leaving the chart, the file label and the value labels are reset to their empty
            // display, and the readout stops.
            lblPltFile.Text = DEF_STR;
            lblPlt_SetValue(Double.NaN, Double.NaN);
            m_bChartPointVal = false;
        }
        #endregion

        //範囲指定パネルドラッグ
        private void pnlMsCap_MouseDown(object sender, MouseEventArgs e)
        {
            MovePanel(pnlMsCap.Handle);
        }
        /// <summary>
        /// Setting and then releasing mouse capture on the panel handle, then sending it
        /// WM_SYSCOMMAND, hands the drag over to the window system instead of moving the panel in
        /// code.
        /// </summary>
        private void MovePanel(IntPtr frmHandle)
        {
            SetCapture(frmHandle);
            ReleaseCapture();
            SendMessage(frmHandle, WM_SYSCOMMAND, 0xF012, 0);
        }

        #region メニュー

        //Close
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        //Range specification
        private void rangeSpecificationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fShowSettingForm(emSettingMode.Range);
        }

        //Input dat file
        private void inputDatFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The file dialog opens in the directory of the first listed file; if that directory
            // is empty, no default is given.
            if (fChkDataCount() == false) { return; }

            string sDefDir = CLS_COMMON.getDirectoryName(m_arrAnalysisList[0].sFileName);
            if (sDefDir.Length > 0)
            {
                sDefDir = CLS_COMMON.chkPathEnd(sDefDir);
            }

            string sDatType = "dat file(*.dat)|*.dat";
            string[] sFileList = null;

            if (fSelectFile(sDatType, sDefDir, true, ref sFileList))
            {
                // Controls are disabled and the progress panel is shown while the new files are
                // registered and the plot and Guinier lines are redrawn in one suspended update;
                // the scale area is then reapplied and the controls re-enabled.
                fSetCtrl_Enabled(false);

                //ファイル
                fEntryAnaFileList(sFileList);

                //画面描画
                //形成中分かりやすくする

                pnlAction_Show(true);

                BeginControlUpdate(chtMain);
                fDrawPlot();
                fDrawGuinierLine();
                EndControlUpdate(chtMain);

                fSetScaleArea();

                pnlAction_Show(false);

                fSetCtrl_Enabled(true);
            }
        }

        //Output file
        private void outputFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fShowSettingForm(emSettingMode.OutData);
        }

        //Output result data menu
        private void outputResultDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fShowSettingForm(emSettingMode.OutResult);
        }

        //Captureimage
        private void captureImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fShowSettingForm(emSettingMode.Capture);
        }

        //scaleメニュー 2022/10/6
        private void scaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Scaling needs at least two data sets, so with one data set or none a message is
            // shown and the settings form does not open.
            if (fGetDataCount() <= 1)
            {
                CLS_COMMON.showMsg("Cannot scaling in a single file.", 0);
                return;
            }

            fShowSettingForm(emSettingMode.Scale);

            // The state and title change to Scale after the settings form call returns, whatever
            // was done there.
            m_cAnaFrmData.emState = emStdState.Scale;
            fmAnaPlt_SetTitle();
        }

        //Conversion by conc.
        private void cNormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Converts the factors by concentration, then marks the state as CNorm so the title
            // and status line show it.
            if (fChkDataCount() == false) { return; }

            //C normalize
            fSetFactorToConc();

            m_cAnaFrmData.emState = emStdState.CNorm;
            fmAnaPlt_SetTitle();
            fSetStatuslbl("Concentration settings.");
        }

        //Reset normalization value menu
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fChkDataCount() == false) { return; }
            // Resets the factor values and sets the state back to None.
            fResetFactorValue();

            m_cAnaFrmData.emState = emStdState.None;
            fmAnaPlt_SetTitle();
            fSetStatuslbl("Normalization reset.");
        }
        #endregion


        #region ガイニエメニュー

        //Individual Guinier analysis
        private void guinierAnalysisMenuItem_SetMenu()
        {
            //autorg メニュー
            autoautorgToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAtsas;
            allAutoautorgToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAtsas;
        }

        //manualメニュー　      2021.01.19
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            // fChkGuinierAnalysis must pass before m_iFileListSelectIndex is used to index both
            // lists below; its message explains the refusal.
            if (fChkGuinierAnalysis(ref sMsg) == false)
            {
                CLS_COMMON.showMsg(sMsg, 0);
                return;
            }

            //全データリストをグリッドに反映
            fSetArrAnalysisListToDG();

            // The analysis entry and the result entry share one index, so m_arrAnalysisList and
            // m_arrAnaGuiResult must stay in step.
            clsAnalysisInfo clAna = m_arrAnalysisList[m_iFileListSelectIndex];

            clsAnaGuiResult clGui = m_arrAnaGuiResult[m_iFileListSelectIndex];

            clGui.dConc = clAna.cShowData.dConc;
            clGui.sId = clAna.sId;
            clGui.sFileName = clAna.sFileName;

            string sXType = "";
            // When the X label contains the literal "^2", the label without it becomes the X type;
            // for example, "q^2" gives "q", and any other label gives an empty type.
            if (System.Text.RegularExpressions.Regex.IsMatch(m_sChartLabelX, @"\^2"))
            {
                sXType = m_sChartLabelX.Replace("^2", "").Trim();
            }
            clGui.sXType = sXType;

            // The point range comes from the current shown X range, so a manual analysis starts
            // from whatever part of the plot is in view.
            clAna.cOrgData.getIndexRangeToAxisXSqRange(
                (double)PLT_SHOW_VAL_MIN.X, (double)PLT_SHOW_VAL_MAX.X, ref clGui.cRangePt
                );

            fShowGuiAnaForm(clGui, false);
        }

        //All autorg menu
        private void allAutoautorgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            string sQes = "";

            // With an empty list, only a message is shown and nothing is run.
            if (m_arrAnalysisList.Count == 0)
            {
                sMsg = "There is no target file.";
                CLS_COMMON.showMsg(sMsg, 0);
                return;
            }

            sQes = "Are you sure that you want to get the Rg value of all files in the list?\r\n";
            // Answering No to the confirmation stops the run and shows that processing was
            // interrupted.
            if (CLS_COMMON.showMsg(sQes, 3) == DialogResult.No)
            {
                sMsg = "Processing was interrupted.\r\n";
                CLS_COMMON.showMsg(sMsg, 0);
                return;
            }

            //データリストをグリッドに反映
            fSetArrAnalysisListToDG();

            fSetStatuslbl("Autorg all list files...");

            List<string> lstLog = new List<string>();
            lstLog.Clear();

            //Log出力
            fSetAllAutorgLog(ref lstLog);
            // The run log is written before processing starts.
            CLS_LOG.Write(lstLog.ToArray(), true);

            //プログレスバー
            pnlAction.Visible = true;
            this.Refresh();

            fAutorgAllPrc();

            //結果パネル表示更新
            sbvGuiResult_Scroll(null, null);

            //Rg Plot更新
            BeginControlUpdate(chtMain);
            fDrawGuinierLine();
            EndControlUpdate(chtMain);

            pnlAction.Visible = false;
            this.Refresh();

            fSetStatuslbl("Autorg all list files...Done.");
        }

        //Auto autorg menu
        private void autoautorgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            if (fChkGuinierAnalysis(ref sMsg) == false)
            {
                CLS_COMMON.showMsg(sMsg, 0);
                return;
            }

            double dX = 0;
            double dY = 0;

            //全データリストをグリッドに反映
            fSetArrAnalysisListToDG();

            //autorg
            bool blAutorg = false;
            // autorg runs on the selected file with CSV output; its results are read from
            // CLS_AUTORG.m_stResultData only when it returns true.
            CLS_AUTORG.Format = emOutputFormat.Csv;
            blAutorg = CLS_AUTORG.autorg(m_arrAnalysisList[m_iFileListSelectIndex].sFileName);

            clsAnalysisInfo clAna = m_arrAnalysisList[m_iFileListSelectIndex];
            clsAnaGuiResult clGui = m_arrAnaGuiResult[m_iFileListSelectIndex];

            clGui.dConc = clAna.cShowData.dConc;
            clGui.sId = clAna.sId;
            clGui.sFileName = clAna.sFileName;

            string sXType = "";
            if (System.Text.RegularExpressions.Regex.IsMatch(m_sChartLabelX, @"\^2"))
            {
                sXType = m_sChartLabelX.Replace("^2", "").Trim();
            }
            clGui.sXType = sXType;


            if (blAutorg)
            {
                clGui.dRg = CLS_AUTORG.m_stResultData.dRg;
                clGui.dDRg = CLS_AUTORG.m_stResultData.dRgStdev;
                clGui.dI0 = CLS_AUTORG.m_stResultData.dI0;
                clGui.dDI0 = CLS_AUTORG.m_stResultData.dI0Stdev;
                // The I0 per concentration values divide by the concentration in cOrgData, while
                // clGui.dConc above is taken from cShowData.
                clGui.dI0PerC = clGui.dI0 / clAna.cOrgData.dConc;
                clGui.dDI0PerC = clGui.dDI0 / clAna.cOrgData.dConc;
                // autorg's first and last point numbers are reduced by one before they are stored
                // as the point range and used as indices into cOrgData.
                clGui.cRangePt = new clsDblRange(
                    CLS_AUTORG.m_stResultData.iFirstPoint - 1,
                    CLS_AUTORG.m_stResultData.iLastPoint - 1);

                clGui.dQuality = CLS_AUTORG.m_stResultData.dQuality;
                clGui.iAggregated = CLS_AUTORG.m_stResultData.iAggregated;

                // cRangeX and cRangeXsq hold what getAxisXValueToIndex and getAxisXSqValueToIndex
                // return for the first and last indices.
                dX = clAna.cOrgData.getAxisXValueToIndex(CLS_AUTORG.m_stResultData.iFirstPoint - 1);
                dY = clAna.cOrgData.getAxisXValueToIndex(CLS_AUTORG.m_stResultData.iLastPoint - 1);
                clGui.cRangeX = new clsDblRange(dX, dY);

                dX = clAna.cOrgData.getAxisXSqValueToIndex(CLS_AUTORG.m_stResultData.iFirstPoint - 1);
                dY = clAna.cOrgData.getAxisXSqValueToIndex(CLS_AUTORG.m_stResultData.iLastPoint - 1);
                clGui.cRangeXsq = new clsDblRange(dX, dY);

                clGui.bLineEnable = false;
                // The fit line follows the Guinier relation ln I = ln I0 - Rg² x / 3, so the
                // intercept is ln(I0) and the slope is -Rg²/3; Rg = 3 gives a slope of -3.
                clGui.dLineIntercept = Math.Log(clGui.dI0);
                clGui.dLineSlope = -1 * (Math.Pow(clGui.dRg, 2) / 3);

                // The line's end points are evaluated at the ends of the squared-X range; with
                // slope -3, intercept 2 and range 0.01 to 0.1, they are (0.01, 1.97) and (0.1,
                // 1.7).
                dY = clGui.dLineSlope * clGui.cRangeXsq.Min + clGui.dLineIntercept;
                clGui.cLineFromPos = new PointF((float)clGui.cRangeXsq.Min, (float)dY);
                dY = clGui.dLineSlope * clGui.cRangeXsq.Max + clGui.dLineIntercept;
                clGui.cLineToPos = new PointF((float)clGui.cRangeXsq.Max, (float)dY);
            }
            else
            {
                //失敗時は、現在の範囲を使用
                clAna.cOrgData.getIndexRangeToAxisXSqRange(
                    (double)PLT_SHOW_VAL_MIN.X, (double)PLT_SHOW_VAL_MAX.X, ref clGui.cRangePt
                    );
                sMsg = CLS_AUTORG.ErrMsg;
                if (sMsg.Length > 0)
                {
                    CLS_COMMON.showMsg(sMsg, 0);
                }
            }

            List<string> lstLog = new List<string>();

            lstLog.Clear();

            // The log records the file and whether autorg succeeded; the result form is then told
            // the same outcome.
            fSetAutorgLog(clGui.sFileName, blAutorg, ref lstLog);
            CLS_LOG.Write(lstLog.ToArray(), true);

            //ガイニエ解析結果画面表示
            fShowGuiAnaForm(clGui, blAutorg);
        }

        //ContextMenuでのメニュー設定
        private void cntMnGuiAna_SetMenu()
        {
            //autorg メニュー
            cntMnAutoToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAtsas;
            // The context menu autorg items follow the same linkage flag as the main menu items.
            cntMnAllAutoautorgToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAtsas;
        }

        #endregion

        #region メモリタイマ

        private void tmMemory_Tick(object sender, EventArgs e)
        {
            // Each timer tick refreshes the total memory display.
            fSetTotalMem("");
        }

        #endregion

        #region ガイニエ解析結果パネル処理

        /// <summary>
        /// Sets the range header text from the chart's X label, then works out the value column
        /// positions and places result blocks 0 to 2 with no horizontal offset.
        /// </summary>
        private void pnlGuiResult_Load()
        {
            //ヘッダの設定内容設置
            lblGuiRes_HRng_SetText(m_sChartLabelX + " Range:");

            //各ブロック設置値
            pnlGuiResult_InitLeft();
            pnlGuiResult_SetLeft(0, 0);
            pnlGuiResult_SetLeft(1, 0);
            pnlGuiResult_SetLeft(2, 0);
        }

        //Left値を取得
        private void pnlGuiResult_InitLeft()
        {
            // Each value label starts 10 pixels right of its header's right edge, measured on
            // block 0; a header at 22 that is 60 wide puts its value at 92.
            m_arrI_ResultCtrlLeft[0] = lblGuiRes_HFile_0.Left + lblGuiRes_HFile_0.Width + 10;
            m_arrI_ResultCtrlLeft[1] = lblGuiRes_HRngQ2_0.Left + lblGuiRes_HRngQ2_0.Width + 10;
            m_arrI_ResultCtrlLeft[2] = lblGuiRes_HRngQ_0.Left + lblGuiRes_HRngQ_0.Width + 10;
            m_arrI_ResultCtrlLeft[3] = lblGuiRes_HLimit_0.Left + lblGuiRes_HLimit_0.Width + 10;
            m_arrI_ResultCtrlLeft[4] = lblGuiRes_HRg_0.Left + lblGuiRes_HRg_0.Width + 10;
            m_arrI_ResultCtrlLeft[5] = lblGuiRes_HI0_0.Left + lblGuiRes_HI0_0.Width + 10;
            m_arrI_ResultCtrlLeft[6] = lblGuiRes_HI0PerC_0.Left + lblGuiRes_HI0PerC_0.Width + 10;
            m_arrI_ResultCtrlLeft[7] = lblGuiRes_HQuality_0.Left + lblGuiRes_HQuality_0.Width + 10;
            // The message label sits 50 pixels right of the quality value column.
            m_arrI_ResultCtrlLeft[8] = m_arrI_ResultCtrlLeft[7] + 50;
        }

        //ヘッダ位置の設定
        private void pnlGuiResult_SetHeaderLeft(int idx)
        {
            Label LBLCTRL = null;
            try
            {
                LBLCTRL = lblGuiRes_HFile_Get(idx);
                LBLCTRL.Left = 22;
                LBLCTRL = lblGuiRes_HRangeQ2_Get(idx);
                LBLCTRL.Left = 22;
                LBLCTRL = lblGuiRes_HRangeQ_Get(idx);
                LBLCTRL.Left = 22;
                LBLCTRL = lblGuiRes_HLimit_Get(idx);
                LBLCTRL.Left = 22;
                LBLCTRL = lblGuiRes_HRg_Get(idx);
                LBLCTRL.Left = 220;
                LBLCTRL = lblGuiRes_HI0_Get(idx);
                LBLCTRL.Left = 22;
                LBLCTRL = lblGuiRes_HI0perC_Get(idx);
                LBLCTRL.Left = 220;
                LBLCTRL = lblGuiRes_HQuality_Get(idx);
                LBLCTRL.Left = 22;
            }
            catch (Exception E)
            {
                CLS_COMMON.showMsg("Err: " + E.Message, 0);
            }
            LBLCTRL = null;
        }

        //各ブロックのLeft座標を設定
        private void pnlGuiResult_SetLeft(int idx, int iValue)
        {
            Label LBLCTRL = null;
            try
            {
                LBLCTRL = lblGuiRes_HFile_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResFile_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[0] - iValue;

                LBLCTRL = lblGuiRes_HRangeQ2_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResRangeQ2_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[1] - iValue;

                LBLCTRL = lblGuiRes_HRangeQ_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResRangeQ_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[2] - iValue;

                LBLCTRL = lblGuiRes_HLimit_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResLimit_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[3] - iValue;

                LBLCTRL = lblGuiRes_HRg_Get(idx);
                LBLCTRL.Left = 220 - iValue;
                LBLCTRL = lblGuiResRg_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[4] - iValue;

                LBLCTRL = lblGuiRes_HI0_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResI0_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[5] - iValue;

                LBLCTRL = lblGuiRes_HI0perC_Get(idx);
                LBLCTRL.Left = 220 - iValue;
                LBLCTRL = lblGuiResI0perC_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[6] - iValue;

                LBLCTRL = lblGuiRes_HQuality_Get(idx);
                LBLCTRL.Left = 22 - iValue;
                LBLCTRL = lblGuiResQuality_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[7] - iValue;

                LBLCTRL = lblGuiResMsg_Get(idx);
                LBLCTRL.Left = m_arrI_ResultCtrlLeft[8] - iValue;
            }
            catch (Exception E)
            {
                CLS_COMMON.showMsg("Err: " + E.Message, 0);
            }
            LBLCTRL = null;
        }

        //各ブロックの設定
        private void pnlGuiResult_SetTop(int idx)
        {
            Label LBLCTRL = null;
            try
            {
                LBLCTRL = lblGuiRes_HFile_Get(idx);
                LBLCTRL.Top = 3;
                LBLCTRL = lblGuiResFile_Get(idx);
                LBLCTRL.Top = 3;
                LBLCTRL = lblGuiRes_HRangeQ2_Get(idx);
                LBLCTRL.Top = 17;
                LBLCTRL = lblGuiResRangeQ2_Get(idx);
                LBLCTRL.Top = 17;
                LBLCTRL = lblGuiRes_HRangeQ_Get(idx);
                LBLCTRL.Top = 31;
                LBLCTRL = lblGuiResRangeQ_Get(idx);
                LBLCTRL.Top = 31;

                //[maual]行
                LBLCTRL = lblGuiRes_HLimit_Get(idx);
                LBLCTRL.Top = 45;
                LBLCTRL = lblGuiResLimit_Get(idx);
                LBLCTRL.Top = 45;

                LBLCTRL = lblGuiRes_HRg_Get(idx);
                LBLCTRL.Top = 45;
                LBLCTRL = lblGuiResRg_Get(idx);
                LBLCTRL.Top = 45;

                LBLCTRL = lblGuiRes_HI0_Get(idx);
                LBLCTRL.Top = 59;
                LBLCTRL = lblGuiResI0_Get(idx);
                LBLCTRL.Top = 59;

                LBLCTRL = lblGuiRes_HI0perC_Get(idx);
                LBLCTRL.Top = 59;
                LBLCTRL = lblGuiResI0perC_Get(idx);
                LBLCTRL.Top = 59;

                LBLCTRL = lblGuiRes_HQuality_Get(idx);
                LBLCTRL.Top = 73;
                LBLCTRL = lblGuiResQuality_Get(idx);
                LBLCTRL.Top = 73;

                LBLCTRL = lblGuiResMsg_Get(idx);
                LBLCTRL.Top = 73;
            }
            catch (Exception E)
            {
                CLS_COMMON.showMsg("Err: " + E.Message, 0);
            }
            LBLCTRL = null;
        }

        //ブロックサイズ変更
        private void pnlGuiRes_0_Resize(object sender, EventArgs e)
        {
            // Resizing a block recalculates the horizontal scroll bar's maximum.
            sbhGuiResult_SetMaximum();
        }

        //ブロック選択時色反転
        private void pnlGuiResult_Select(string sId)
        {
            if (m_arrAnaGuiResult.Count == 0) { return; }

            for (int i = 0; i < 3; i++)
            {
                clsAnaGuiResult clGui = null;
                int iIdx = sbvGuiResult.Value + i;

                // Blocks beyond the end of the result list keep their current colour.
                if (iIdx < m_arrAnaGuiResult.Count)
                {
                    // Every visible block is reset to the window colour first, so only the
                    // matching block keeps the highlight.
                    Color bckClr = SystemColors.Window;

                    clGui = m_arrAnaGuiResult[iIdx];
                    if (sId.Equals(clGui.sId))
                    {
                        bckClr = Color.LemonChiffon;
                    }
                    Panel pnlCtl = pnlGuiResult_Get(i);
                    pnlCtl.BackColor = bckClr;
                }
            }
        }

        #endregion

    }
}
