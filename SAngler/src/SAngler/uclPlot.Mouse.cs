/*
 * Handles user interaction for the plot control: wheel zoom, right-click reset and left-drag
 * rectangle zoom on the main chart; wheel zoom and point picking on the excerpt chart; scroll-bar
 * panning; plot-file deletion; and moving and animating the details panels. Every main-chart path
 * ends the same way, passing a value range to SetMainPlotArea and then calling ShowMainPlotArea to
 * refresh labels, scale parameters and scroll state. Drag zoom is a sequence that shares state
 * across handlers: MouseDown sets FLG_MOUSE_CAP and MS_CAP_1, MouseMove updates LAST_MOUSE_POS,
 * MS_CAP_2 and the scale panel, Paint shades the rectangle, and MouseUp applies the zoom and
 * clears the flag. Most handlers return at once when the current plot mode has no data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;

using System.Linq;

using Python.Runtime;

using System.Windows.Forms.DataVisualization.Charting;
using ChartArea = System.Windows.Forms.DataVisualization.Charting.ChartArea;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;
using AxisEnabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled;
using UserControl = System.Windows.Forms.UserControl;
using ChartTypes = System.Windows.Forms.DataVisualization.Charting.SeriesChartType;

namespace SAngler
{
	public partial class uclPlot : UserControl
	{
        #region MainPlotの動作関係
        /// <summary>
        /// Wheel down restores the range returned by GetMainAreaMaxStart and GetMainAreaMaxLast,
        /// and wheel up halves the visible range around the value under the cursor. A Delta of zero
        /// matches neither branch, so nothing is redrawn. Events are ignored outside
        /// 0..PLOT_MAIN_AREA in pixels, bounds included, and while m_bAutorun is set.
        /// </summary>
        private void chtMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (GetMainPlotDataCount(m_emPlotMode) <= 0) { return; }

            //グラフ内での処理かを調べ、グラフ外ならば戻る
            if (e.Location.X < 0 || e.Location.X > PLOT_MAIN_AREA.X || e.Location.Y < 0 || e.Location.Y > PLOT_MAIN_AREA.Y)
            {
                return;
            }
            if (m_bAutorun) { return; }

            string sMsg = "chtMain_MouseWheel: ";
            double dStartX = 0d;
            double dLastX = 0d;
            double dStartY = 0d;
            double dLastY = 0d;

            double dStartNowX = 0d;
            double dLastNowX = 0d;
            double dStartNowY = 0d;
            double dLastNowY = 0d;

            PointF pCenter = new PointF();

            bool bPlot = false;
            //'縮小
            if (e.Delta < 0)
            {
                PointF pStartArea = GetMainAreaMaxStart();
                PointF pLastArea = GetMainAreaMaxLast();
                dStartX = pStartArea.X;
                dStartY = pStartArea.Y;
                dLastX = pLastArea.X;
                dLastY = pLastArea.Y;

                bPlot = true;

            }
            //'拡大
            if (e.Delta > 0)
            {
                dStartNowX = System.Math.Round(this.chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum, 8);
                dLastNowX = System.Math.Round(this.chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum, 8);
                dStartNowY = System.Math.Round(this.chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum, 8);
                dLastNowY = System.Math.Round(this.chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum, 8);

                // The cursor pixel is converted to chart values. If CheckMainWithinValidRange,
                // given LOG_MODE_X, rejects that point, the wheel step is dropped without
                // redrawing.
                pCenter = GetMainPixelPositionToValue(e.Location.X, e.Location.Y);
                if (!CheckMainWithinValidRange(pCenter.X, pCenter.Y, LOG_MODE_X))
                {
                    sMsg += "checkMainWithinValidRange False";
                    return;
                }

                double dHalfRangeX = 0d;
                double dHalfRangeY = 0d;
                // A quarter of the current span on each side of the cursor gives a new span half
                // as wide. Example: a view of X 0..100 with the cursor at 30 gives 25 on each
                // side, so the new range is 5..55.
                dHalfRangeX = (dLastNowX - dStartNowX) / 4d;
                dHalfRangeY = (dLastNowY - dStartNowY) / 4d;
                dStartX = pCenter.X - dHalfRangeX;
                dLastX = pCenter.X + dHalfRangeX;
                dStartY = pCenter.Y - dHalfRangeY;
                dLastY = pCenter.Y + dHalfRangeY;

                // If the halved window sticks out past MAIN_ALL_VAL_X or MAIN_ALL_VAL_Y, it is
                // shifted back inside on that axis, not shrunk. Example: limits 0..100, cursor at
                // 10 and a span of 50 give -15..35, and an offset of 15 moves it to 0..50. When
                // the start is below Min, the end is not checked.
                double dofstXVal = 0d;
                double dofstYVal = 0d;
                if (dStartX < MAIN_ALL_VAL_X.Min)
                {
                    dofstXVal = MAIN_ALL_VAL_X.Min - dStartX;
                }
                else if (dLastX > MAIN_ALL_VAL_X.Max)
                {
                    dofstXVal = MAIN_ALL_VAL_X.Max - dLastX;
                }

                if (dStartY < MAIN_ALL_VAL_Y.Min)
                {
                    dofstYVal = MAIN_ALL_VAL_Y.Min - dStartY;
                }
                else if (dLastY > MAIN_ALL_VAL_Y.Max)
                {
                    dofstYVal = MAIN_ALL_VAL_Y.Max - dLastY;
                }

                dStartX += dofstXVal;
                dLastX += dofstXVal;
                dStartY += dofstYVal;
                dLastY += dofstYVal;


                bPlot = true;

                // If CheckMainScale rejects the new range, bPlot is cleared and the view stays as
                // it was.
                if (!this.CheckMainScale(dStartX, dStartY, dLastX, dLastY))
                {
                    bPlot = false;
                }
            }
            //グラフに描画
            if (bPlot)
            {
                SetMainPlotArea(dStartX, dStartY, dLastX, dLastY);
                ShowMainPlotArea(false);
            }
        }

        /// <summary>
        /// Stores a new value range for the main chart: the horizontal limits, then the vertical
        /// limits, then SetMainAreaScale, which runs only after both limits are stored. Callers
        /// follow it with ShowMainPlotArea to make the range visible.
        /// </summary>
        private void SetMainPlotArea(double dStartX, double dStartY, double dLastX, double dLastY)
        {
            SetMainAreaValueHorizontal(dStartX, dLastX);
            SetMainAreaValueVartical(dStartY, dLastY);
            SetMainAreaScale();
        }

        /// <summary>
        /// Redraws the main chart from the stored area values for m_emPlotMode. When bDef is false,
        /// the axis labels are set from the stored start and end points; when bDef is true,
        /// labelling is skipped. SetMainScaleParam receives 2 if GetMainZoom reports zoom on either
        /// axis and 0 otherwise, and then the scroll bars and XY range are updated.
        /// </summary>
        private void ShowMainPlotArea(bool bDef)
        {
            PointF pStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pLast = GetMainAreaValueLast(m_emPlotMode);
            bool bXzoom = GetMainZoom(true);//X軸ズームされているか 
            bool bYzoom = GetMainZoom(false);//Y軸ズームされているか

            int iFlg = 0;
            if (bDef)
            { //Ｘ軸が固定なのでここでスケーリング
                iFlg = 0;
            }
            else
            {
                this.SetMainLabelX(pStart.X, pLast.X);
                this.SetMainLabelY(pStart.Y, pLast.Y);
            }
            //ズームされているかに依存する
            if (bXzoom | bYzoom) { iFlg = 2; }
            this.SetMainScaleParam(iFlg);

            this.SetMainScrolZoom();
            SetMainRangeXY(bDef);
        }
        #endregion

        #region "ExcertPlotの動作関係"
        /// <summary>
        /// Wheel down calls SetChartExZoomReset. Wheel up narrows the excerpt X view to a third of
        /// its width, centred on the cursor. Example: a view of 0..60 with the cursor at 30 gives
        /// 30 ± 10, so 20..40, which is stored in EXCERPT_SCL_AREA_VL_ST and EXCERPT_SCL_AREA_VL_LT
        /// and applied by SetScaleExArea. Math.Round uses banker's rounding here, so 2.5 becomes 2.
        /// The chart is refreshed for any Delta once the area and autorun checks pass.
        /// </summary>
        private void chtExcerpt_MouseWheel(object sender, MouseEventArgs e)
        {
            if (GetExcerptPlotDataCount(m_emPlotMode) <= 0) { return; }

            if (e.Location.X < 0 || e.Location.X > PLOT_EXCERPT_AREA.X || e.Location.Y < 0 || e.Location.Y > PLOT_EXCERPT_AREA.Y)
            {
                return;
            }
            if (m_bAutorun) { return; }

            double dStartX = 0d;
            double dLastX = 0d;
            if (e.Delta < 0)
            {
                //選択エリアリセット
                SetChartExZoomReset();
            }
            if (e.Delta > 0)
            {
                dStartX = this.chtExcerpt.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                dLastX = this.chtExcerpt.ChartAreas[0].AxisX.ScaleView.ViewMaximum;

                PointF pPos = GetExcerptPixelPositionToValue(e.Location.X, e.Location.Y);

                double dVlStart = pPos.X - (dLastX - dStartX) / 6d;
                double dVlLast = pPos.X + (dLastX - dStartX) / 6d;
                EXCERPT_SCL_AREA_VL_ST = System.Math.Round(dVlStart);
                EXCERPT_SCL_AREA_VL_LT = System.Math.Round(dVlLast);
                SetScaleExArea();
            }

            this.chtExcerpt.Refresh();
        }
        /// <summary>
        /// Focusing the excerpt chart while the pointer is over its plot area lets it receive wheel
        /// events, which WinForms sends to the focused control.
        /// </summary>
        private void chtExcerpt_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.GetExcerptPlotDataCount(this.m_emPlotMode) <= 0)
            {
                return;
            }
            if (!this.CheckExcerptPlotArea(e.Location))
            {
                return;
            }
            this.chtExcerpt.Focus();
        }
        #endregion
        #region "MS_CAP"
        //---------------------------------------
        private void chtMain_MouseClick(object sender, MouseEventArgs e)
        {
            if (GetMainPlotDataCount(m_emPlotMode) <= 0) { return; }

            // A right click resets the main chart to the GetMainAreaMax range, clears the zoom
            // flag and redraws. Chart drawing is suspended between BeginUpdate and EndUpdate, so
            // the intermediate steps are not painted.
            if (e.Button == MouseButtons.Right)
            {
                //      '描画をすべて止める
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
                //      '初期スケール
                PointF pStartM = GetMainAreaMaxStart();
                PointF pLastM = GetMainAreaMaxLast();
                SetMainPlotArea(pStartM.X, pStartM.Y, pLastM.X, pLastM.Y);
                //      '表示ズームフラグリセット
                SetAreaZoomFlg(false);
                ShowMainPlotArea(false);
                //        '描画を再開
                clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
            }
        }
         //各マウスアクションで、緑の矩形を表示
         private void chtMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.GetMainPlotDataCount(this.m_emPlotMode) <= 0)
            {
                return;
            }
            //左クリックならば始点終点を取る
            if (e.Button == MouseButtons.Left)
            {
                // A second left press during a running capture is ignored, so the first corner
                // stays fixed.
                if (this.FLG_MOUSE_CAP)
                {
                    return;
                }
                //グラフ上か調べ、グラフ外ならば戻る
                if (!this.CheckMainPlotArea(e.Location))
                {
                    return;
                }
                // The start pixel is kept for drawing the shaded rectangle and for positioning
                // pnlPltScale. MS_CAP_1 holds the same point in chart values for working out the
                // zoom range. LAST_MOUSE_POS starts equal to the start pixel, so the rectangle is
                // empty until the mouse moves.
                this.START_MS_CAP_POS = e.Location;
                this.LAST_MOUSE_POS = e.Location;
                this.MS_CAP_1 = this.GetMainPixelPositionToValue(e.Location.X, e.Location.Y);
                if (!this.FLG_MOUSE_CAP)
                {
                    this.FLG_MOUSE_CAP = true;
                }
                this.pnlPltScale_SetPosition();
                this.pnlPltScale.Visible = this.FLG_MOUSE_CAP;
                this.pnlPltScale.Enabled = this.FLG_MOUSE_CAP;
                // During a capture the scale parameters are set with mode 1, while
                // ShowMainPlotArea uses 0 or 2.
                this.SetMainScaleParam(1);

                if (this.FLG_MOUSE_CAP)
                {
                    this.chtMain.Cursor = Cursors.Cross;
                }
            }
        }
       
        /// <summary>
        /// Ends a drag zoom. A release inside the plot area becomes the second corner; a release
        /// outside keeps the last corner recorded by MouseMove. Only when GetMainAreaMsCap returns
        /// true are the range applied and the zoom flag set. In every case, the capture values,
        /// flag, panel and cursor are reset afterwards.
        /// </summary>
        private void chtMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.GetMainPlotDataCount(this.m_emPlotMode) <= 0)
            {
                return;
            }
            //左クリックならば始点終点を取る
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (!this.FLG_MOUSE_CAP)
            {
                return;
            }
            //グラフ上か調べ、グラフ外ならばキーをおろして戻る
            if (this.CheckMainPlotArea(e.Location))
            {
                //座標取得
                this.LAST_MOUSE_POS = e.Location;
                this.MS_CAP_2 = this.GetMainPixelPositionToValue(e.Location.X, e.Location.Y);
            }

            PointF pStart = new PointF();
            PointF pLast = new PointF();
            if (this.GetMainAreaMsCap(ref pStart, ref pLast))
            {
                this.SetMainPlotArea(pStart.X, pStart.Y, pLast.X, pLast.Y);
                this.SetAreaZoomFlg(true);
                ShowMainPlotArea(false);
            }
            this.ResetMainMsCapVal();
            this.FLG_MOUSE_CAP = false;
            this.pnlPltScale.Visible = this.FLG_MOUSE_CAP;
            this.pnlPltScale.Enabled = this.FLG_MOUSE_CAP;
            this.Refresh();
            this.chtMain.Cursor = Cursors.Default;
        }      
       
        //キャプチャー中のマウスの動態により四角を表示
        private void chtMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.GetMainPlotDataCount(this.m_emPlotMode) <= 0)
            {
                return;
            }
            if (!this.CheckMainPlotArea(e.Location))
            {
                return;
            }
            // Focus moves to the chart whenever the pointer is over its plot area, even without a
            // capture, so wheel zoom works without a click first.
            this.chtMain.Focus();

            if (!this.FLG_MOUSE_CAP)
            {
                return;
            }

            //キャプチャ中
            this.LAST_MOUSE_POS = e.Location;
            // Moves outside the plot area have already returned, so the second corner only tracks
            // positions inside it.
            this.MS_CAP_2 = this.GetMainPixelPositionToValue(e.Location.X, e.Location.Y);
            this.pnlPltScale_SetPosition();

            // SetPnlScaleParamMsCap fills the scale panel from the current corners, after
            // pnlPltScale_SetPosition has moved the panel next to the pointer.
            this.SetPnlScaleParamMsCap();
        }
        /// <summary>
        /// Cancels a running drag when this control no longer holds mouse capture before MouseUp.
        /// The panel is hidden and the capture values cleared, and no zoom is applied.
        /// </summary>
        private void chtMain_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (!this.Capture && this.FLG_MOUSE_CAP)
            {
                this.FLG_MOUSE_CAP = false;
                this.pnlPltScale.Visible = this.FLG_MOUSE_CAP;
                this.pnlPltScale.Enabled = this.FLG_MOUSE_CAP;
                this.ResetMainMsCapVal();
            }
        }

        //-----------------------------------------
        private void chtMain_SetMaxMin(bool bX, double dMax, double dMin)
        {
            // Sets a main-chart axis to dMin..dMax with grid lines; nothing changes unless both
            // values pass checkDoubleValueEnable. The major grid interval comes from
            // getIntervalMaxMin, and its offset is the negated result of getOffsetValue for the
            // axis minimum.
            double dInterval = double.NaN;
            double dOffsetValue = -1d;
            if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMax) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMin))
            {
                dInterval = clsImgAggrPrj.clsCommonUtil.getIntervalMaxMin(dMax, dMin);
                System.Windows.Forms.DataVisualization.Charting.Axis ax = null;
                if (bX)
                {
                    ax = this.chtMain.ChartAreas[0].AxisX;
                }
                else
                {
                    ax = this.chtMain.ChartAreas[0].AxisY;
                }
                ax.Maximum = clsImgAggrPrj.clsCommonUtil.correctErrorValue(dMax);
                ax.Minimum = clsImgAggrPrj.clsCommonUtil.correctErrorValue(dMin);
                ax.MajorGrid.Enabled = true;
                ax.MajorGrid.Interval = dInterval;
                System.Math.Abs(ax.Maximum - ax.Minimum);
                dOffsetValue = clsImgAggrPrj.clsCommonUtil.getOffsetValue(ax.Interval, ax.Minimum);
                ax.MajorGrid.IntervalOffset = -dOffsetValue;
                ax.MinorGrid.Enabled = false;
                // Y axis only: when the range holds at most one whole major interval (after
                // integer truncation), a minor grid at a tenth of the interval is turned on.
                // Example: with max 1.8, min 0.5 and an interval of 1, the quotient 1.3 truncates
                // to 1, so minor lines fall every 0.1.
                if (!bX)
                {
                    if ((int)(System.Math.Abs(dMax - dMin) / dInterval) <= 1)
                    {
                        ax.MinorGrid.Enabled = true;
                        ax.MinorGrid.Interval = dInterval / 10;
                    }
                    dOffsetValue = clsImgAggrPrj.clsCommonUtil.getOffsetValue(ax.MinorGrid.Interval, ax.Minimum);
                    ax.MinorGrid.IntervalOffset = -dOffsetValue;
                }
                ax = null;
            }
        }
        /// <summary>
        /// Shades the drag rectangle over the main chart while FLG_MOUSE_CAP is set.
        /// pnlPltScale_SetPosition calls Refresh on each captured move, which repaints the chart
        /// and this rectangle.
        /// </summary>
        private void chtMain_Paint(object sender, PaintEventArgs e)
        {
            if (this.GetMainPlotDataCount(this.m_emPlotMode) <= 0)
            {
                return;
            } if (this.CheckMainPlotFlg(this.m_emPlotMode) <= 0)
            {
                return;
            }
            if (this.FLG_MOUSE_CAP)
            {
                Point pLoc = new Point();
                int iW = 0;
                int iH = 0;
                // GetScaleShowArea turns the start and current pixels into a top-left point, a
                // width and a height for the rectangle.
                this.GetScaleShowArea(this.START_MS_CAP_POS, this.LAST_MOUSE_POS, ref pLoc, ref iW, ref iH);
                Rectangle r1 = new Rectangle(pLoc.X, pLoc.Y, iW, iH);
                // An alpha of 100 out of 255 gives a semi-transparent grey, so the data shows
                // through. The brush is disposed after each paint.
                SolidBrush sb = new SolidBrush(System.Drawing.Color.FromArgb(100, 125, 125, 125));
                e.Graphics.FillRectangle(sb, r1);
                sb.Dispose();
            }
        }

        #endregion
        #region "Ex"
        private void chtExcerpt_MouseClick(object sender, MouseEventArgs e)
        {
            if (GetExcerptPlotDataCount(m_emPlotMode) <= 0) { return; }
            chtExcerpt.Focus();
            // A right click calls DrawScaleExArea(true) and skips point selection.
            if (e.Button == MouseButtons.Right)
            {
                DrawScaleExArea(true);
                return;
            }
            if (e.Button == MouseButtons.Left)
            {


                try
                {
                    // A left click first removes the series at index 1, if there is one, and
                    // resets the point details before the new hit test.
                    if (chtExcerpt.Series.Count > 1)
                    {
                        chtExcerpt.Series.RemoveAt(1);
                        InitExPointDetails();
                    }
                    // Only a hit on a data point selects anything. Clicks on axes, grid or empty
                    // space leave the selection cleared.
                    HitTestResult result = chtExcerpt.HitTest(e.X, e.Y);
                    if (result.ChartElementType == ChartElementType.DataPoint)
                    {
                        //データポイントを取得
                        int pIndex = result.PointIndex;
                        string sMsg = "";
                        // SelectPlotExPoint reports problems through sMsg, and a non-empty message
                        // is shown in a dialog.
                        this.SelectPlotExPoint(pIndex, ref sMsg);
                        if (sMsg.Length>0) { clsImgAggrPrj.clsCommonUtil.showMsg(sMsg, MessageBoxButtons.OK); }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is shown in a message box instead of leaving the event
                    // handler.
                    clsImgAggrPrj.clsCommonUtil.showMsg("Err chtExcerpt_MouseClick: " + ex.Message, MessageBoxButtons.OK);
                }
            }
        }
        /// <summary>
        /// Looks up the excerpt parameter for a point index, counting only entries whose bPlot is
        /// set. Example: with bPlot flags false, true, true, idx 1 maps to arrParam[2]. All outputs
        /// are reset first, so they stay as empty strings and zeros when there is no excerpt plot
        /// or idx is past the last plotted entry.
        /// </summary>
        private void GetPltExParam(int idx, ref string retId, ref string retName, ref string retFile,
        ref double retCol1, ref double retCol2)
        {
            retId = "";
            retName = "";
            retFile = "";
            retCol1 = 0d;
            retCol2 = 0d;
            clsPlotEx cPlot = GetExcerptPlotDataMode(m_emPlotMode);
            if (cPlot == null) { return; }
            int iCnt = 0;
            for (int i = 0; i < cPlot.arrParam.Count; i++)
            {
                if (cPlot.arrParam[i].bPlot)
                {
                    if (idx == iCnt)
                    {
                        retId = cPlot.arrParam[i].sId;
                        retName = cPlot.arrParam[i].sName;
                        string sFile ="";
                        // With no arrFile entries, the single sFileName is reported; otherwise
                        // GetParamFile1Low picks from the array, with -1 as its second argument.
                        if (cPlot.arrParam[i].arrFile.Length == 0)
                        {
                            sFile = cPlot.arrParam[i].sFileName;
                        }
                        else
                        {
                            sFile = GetParamFile1Low(cPlot.arrParam[i].arrFile, -1);
                        }
                        retFile = sFile;
                        retCol1 = cPlot.arrParam[i].cData.Col1;
                        retCol2 = cPlot.arrParam[i].cData.Col2;

                        return;
                    }
                    iCnt++;
                }
            }
        }
        #endregion

        private void dgvPlotFile_Delete(int idx)
        {
            // Deletes plot file idx after a Yes/No/Cancel prompt, and only Yes deletes. The grid
            // is disabled during the prompt and re-enabled after any answer. Main data is always
            // deleted, but excerpt data only when CheckExcerptValueType accepts the file's
            // PlotType, which is read before deletion.
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }
            if (cPlot.Params.Length == 0) { return; }
            string file = cPlot.Params[idx].FileName;
            string sMsg = "Are you sure you want to delete?\r\n[" + file + "]";
            this.dgvPlotFile.Enabled = false;
            if (clsImgAggrPrj.clsCommonUtil.showMsg(sMsg, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {

                var plotType = cPlot.Params[idx].PlotType;
                DeleteMainPlotDataType(idx, plotType);
                if (CheckExcerptValueType(plotType))
                {
                    DeleteExcerptPlotDataType(idx, plotType);
                }               
                this.DrawPlotFileList(this.tabPlot.SelectedIndex,false);
                // After the file list is redrawn, Params.Length is read again. If files remain,
                // ResetParam runs; if the list is empty, plot data, details and scale parameters
                // (mode 0) are reinitialised.
                if (cPlot.Params.Length != 0)
                {
                    this.ResetParam();
                }
                else
                {
                    InitPlotData();
                    InitDetailsParam();
                    SetMainScaleParam(0);
                }

            }
            this.dgvPlotFile.Enabled = true;
        }

        private void dgvPlotFile_SetAllChecked(bool bChecked, clsPlot cPlot)
        {
            // Sets PlotFlg on every file in cPlot to bChecked, then dgvPlotFile_SetAll updates the
            // grid. An empty list returns without touching the grid.
            if (cPlot.Params.Length == 0) { return; }
            for (int i = 0; i < cPlot.Params.Length; i++)
            {
                cPlot.Params[i].PlotFlg = bChecked;
            }
            this.dgvPlotFile_SetAll(cPlot);
        }

        #region lbl
        public void dgvPlotFile_ClearSelection()
        {
            this.dgvPlotFile.ClearSelection();
            // Clearing CurrentCell as well as the selection leaves no cell current or highlighted.
            this.dgvPlotFile.CurrentCell = null;
        }

        private void lbl_SetDouble(Label lbl, double dValue, string sFormat, bool bDef)
        {
            // Shows dValue formatted with sFormat, or the DEF_STR placeholder when bDef is true.
            string sTxt = DEF_STR;
            if (!bDef)
            {
                sTxt = dValue.ToString(sFormat);
            }
            lbl.Text = sTxt;
        }
        private void lbl_SetText(Label lbl, string sText)
        {
            // Empty text is replaced by DEF_STR. A null sText would throw when Length is read.
            if (sText.Length == 0)
            {
                sText = DEF_STR;
            }
            lbl.Text = sText;
        }
        #endregion

        //プロット
        private void tabPlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs closes the graph details and hides both setting groups. With no
            // files, the main and excerpt plots are reinitialised; otherwise the file list for the
            // new tab is redrawn and the line-details button is enabled. Grid selection is cleared
            // in every case, including when the mode has no plot data.
            InitGraphDetails();
            this.grpSetting.Visible = false;
            this.grpExSetting.Visible = false;
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot != null)
            {
                if (cPlot.Params.Length == 0)
                {
                    this.InitPlot();
                    this.InitPlotEx();
                }
                else if (cPlot.Params.Length!=0)
                {
                    this.DrawPlotFileList(this.tabPlot.SelectedIndex, false);
                    this.btnLineDetails_SetEnabled(true);
                }
            }
            this.dgvPlotFile.CurrentCell = null;
            this.dgvPlotFile.ClearSelection();
        }

        #region "スクロール
        private void sclhPlot_Scroll(object sender, ScrollEventArgs e)
        {
            // Pans the main chart by the change in the scroll bar. Drawing is suspended while the
            // area values and scale are updated.
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
            SetMainScrlAreaX(sclhPlot.Value);
            SetMainAreaScale();
            ShowMainPlotArea(false);
            clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
        }
        private void sclvPlot_Scroll(object sender, ScrollEventArgs e)
        {
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
            SetMainScrlAreaY(sclvPlot.Value);
            SetMainAreaScale();
            ShowMainPlotArea(false);
            clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
        }

        private void SetMainScrlAreaX(int value)
        {
            // A stored value of -999 is replaced by the current one, so that call sees zero change
            // and returns. Otherwise the X window moves by the change since the last scroll value,
            // and both ends shift together so the width stays.
            if (this.m_iMainScrolBeforeHoriValue == -999)
            {
                m_iMainScrolBeforeHoriValue = value;
            }
            double dWidth = value - m_iMainScrolBeforeHoriValue;
            if (dWidth == 0d) { return; }
            PointF pStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pLast = GetMainAreaValueLast(m_emPlotMode);
            double dVal =pLast.X;
            if (LOG_MODE_X) { dVal *= 100; }
            dVal += dWidth;
            // Example: previous 10, new 15 and last X 80 give 85. If MAIN_SCRL_MAX_X is 83, the
            // shift shrinks to 3 and the window ends at 83. In log mode, X values are multiplied
            // by 100 for this comparison, and the shift is divided by 100 before use.
            if (dVal > MAIN_SCRL_MAX_X)
            {
                double dTmp = pLast.X;
                if (LOG_MODE_X) { dTmp *= 100; }
                dWidth = MAIN_SCRL_MAX_X - dTmp;
            }
            if (LOG_MODE_X) { dWidth /= 100d; }
            SetMainAreaValue(true, true, (float)(pStart.X + dWidth));
            SetMainAreaValue(false, true, (float)(pLast.X + dWidth));
            m_iMainScrolBeforeHoriValue = value;
        }

        private void SetMainScrlAreaY(int value)
        {
            if (this.m_iMainScrolBeforeVertValue == -999)
            {
                m_iMainScrolBeforeVertValue = value;
            }
            double dHeight = value - m_iMainScrolBeforeVertValue;
            if (dHeight == 0d) { return; }
            // Pans vertically with a fixed window: the end comes from
            // SetMainScrollVarticalLtValue, and the start is the end times 100 minus
            // m_dMainScrolHeight, divided by 100. Example: an end of 0.5 and a height of 20 give
            // 50 − 20 = 30, so the start is 0.3.
            double dLasty = SetMainScrollVarticalLtValue(value);
            double dStarty = 0d;
            dLasty *= 100d;
            // If the start would fall below MAIN_SCRL_MIN_Y, the scroll bar is moved back by the
            // rounded shortfall and the area is left unchanged. m_iMainScrolBeforeVertValue is not
            // updated on this path.
            if (dLasty - m_dMainScrolHeight < MAIN_SCRL_MIN_Y)
            {
                dHeight = MAIN_SCRL_MIN_Y - (dLasty - m_dMainScrolHeight);
                dHeight = System.Math.Round(dHeight);
                this.sclvPlot.Value = (this.sclvPlot.Value - (int)dHeight);

                return;
            }
            dLasty = SetMainScrollVarticalLtValue(value);
            dStarty = (dLasty * 100.0 - this.m_dMainScrolHeight) / 100.0;
            SetMainAreaValue(true, false, (float)dStarty);
            SetMainAreaValue(false, false, (float)dLasty);
            m_iMainScrolBeforeVertValue = value;

            PointF pStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pLast = GetMainAreaValueLast(m_emPlotMode);
        }
        #endregion

        #region "状態詳細の開閉アニメーション"

        private void tmOpenClose_Tick(object sender, EventArgs e)
        {
            // Runs one frame of the details open/close animation. The timer is stopped during the
            // frame and restarted at its end. After the last frame, pnlDummy is hidden, the
            // counter is set to -1 and the real panel is shown or hidden according to
            // m_bGraphDetailsOpen.
            tmOpenClose.Stop();
            m_iOpenCloseAnimationNow++;
            if (m_iOpenCloseAnimationNow > PANEL_OPENCLOSE_ANIMATION_NUM)
            {
                //アニメーション終了
                this.pnlDummy.Visible = false;
                m_iOpenCloseAnimationNow = -1;
                ShowGraphDetails(m_bGraphDetailsOpen);
                this.Refresh();
                return;
            }

            // Opening grows pnlDummy by 60 by 9 pixels per frame, so frame 3 gives 180 by 27.
            // Closing subtracts the same amounts from PANEL_GRAPHDETAILS_WIDTH and
            // PANEL_GRAPHDETAILS_HEIGHT.
            int WIDTH = 60 * m_iOpenCloseAnimationNow;
            int HEIGHT = 9 * m_iOpenCloseAnimationNow;

            if (!this.m_bGraphDetailsOpen)
            {
                WIDTH = PANEL_GRAPHDETAILS_WIDTH - WIDTH;
                HEIGHT = PANEL_GRAPHDETAILS_HEIGHT - HEIGHT;
            }
            this.pnlDummy.Width = WIDTH;
            this.pnlDummy.Height = HEIGHT;
            // Keeping pnlDummy's right edge on pnlGraphDetails' right edge makes it grow and
            // shrink toward the left.
            this.pnlDummy.Left = this.pnlGraphDetails.Left + this.pnlGraphDetails.Width - this.pnlDummy.Width;
            this.Refresh();
            tmOpenClose.Start();
        }
        #endregion

        //---開閉ウィンドウを移動
        private void pnlGraphDetails_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press starts dragging the details panel. m_pMoveDetails keeps the grab
            // point in panel coordinates.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            this.pnlGraphDetails.Cursor = Cursors.Hand;
            this.m_bMoveDetails = true;
            this.m_pMoveDetails = e.Location;
        }

        private void pnlGraphDetails_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_bMoveDetails) { return; }
            // The new position is the old position plus the pointer's offset from the grab point,
            // clamped within this control's Width and Height. Example: a panel at (100, 50)
            // grabbed at (10, 10) with the pointer at (15, 12) moves to (105, 52).
            int currentleft = pnlGraphDetails.Location.X + e.X - m_pMoveDetails.X;
            int currenttop = pnlGraphDetails.Location.Y + e.Y - m_pMoveDetails.Y;
            if (currentleft <= 0)
                currentleft = 0;
            else if (currentleft > this.Width - pnlGraphDetails.Width)
                currentleft = this.Width - pnlGraphDetails.Width;

            if (currenttop <= 0)
                currenttop = 0;
            else if (currenttop > this.Height - pnlGraphDetails.Height)
                currenttop = this.Height - pnlGraphDetails.Height;

            pnlGraphDetails.Location = new Point(currentleft, currenttop);
        }

        private void pnlGraphDetails_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            pnlGraphDetails.Cursor = Cursors.Default;
            m_bMoveDetails = false;
        }

        private void pnlGraphDetails_MouseEnter(object sender, EventArgs e)
        {
            pnlGraphDetails.Cursor = Cursors.SizeAll;
        }
        private void pnlGraphDetails_MouseCaptureChanged(object sender, EventArgs e)
        {
        }
        private void btnDetClose_MouseEnter(object sender, EventArgs e)
        {
            // Entering the close button resets the panel cursor from SizeAll to the default.
            this.pnlGraphDetails.Cursor = Cursors.Default;
        }


        //パネル移動用
        private void pnlPltScale_MouseDown(object sender, MouseEventArgs e)
        {
            clsImgAggrPrj.clsGuiUtil.movePanel(pnlPltScale.Handle);
        }

        private void pnlPltScale_SetPosition()
        {
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(this);
            int left = 0;
            int top = 0;
            int iW = this.LAST_MOUSE_POS.X - this.START_MS_CAP_POS.X;
            int iH = this.LAST_MOUSE_POS.Y - this.START_MS_CAP_POS.Y;
            // Puts pnlPltScale beside the pointer, on the side away from the drag start. Dragging
            // right or down puts its top-left at the pointer; dragging left or up puts its right
            // or bottom edge there.
            if (iW >= 0) { left = this.LAST_MOUSE_POS.X; } else { left = this.LAST_MOUSE_POS.X - pnlPltScale.Width; }
            if (iH >= 0) { top = this.LAST_MOUSE_POS.Y; } else { top = this.LAST_MOUSE_POS.Y - pnlPltScale.Height; }

            // Adding the tabPlot, tabMain and chtMain offsets converts chart pixels into this
            // control's coordinates.
            pnlPltScale.Left = this.tabPlot.Left + this.tabMain.Left + this.chtMain.Left + left;

            pnlPltScale.Top = this.tabPlot.Top + this.tabMain.Top + this.chtMain.Top + top;

            //選択範囲が領域を超えないように
            if (pnlPltScale.Left < 0)
            {
                // Past the left edge, the panel moves to the pointer's right. Past the right edge,
                // it moves one panel width left. Past the top, it is aligned to the drag start's
                // Y.
                pnlPltScale.Left = this.tabPlot.Left + this.tabMain.Left + this.chtMain.Left + this.LAST_MOUSE_POS.X;
            }
            else if (pnlPltScale.Left > this.Width - pnlPltScale.Width)
            {
                pnlPltScale.Left -= pnlPltScale.Width;
            }
            if (pnlPltScale.Top < 0)
            {
                pnlPltScale.Top = this.tabPlot.Top + this.tabMain.Top + this.chtMain.Top + this.START_MS_CAP_POS.Y;
            }
            clsImgAggrPrj.clsGuiUtil.EndUpdate(this);
            // Refresh also repaints the main chart, which draws the shaded capture rectangle.
            this.Refresh();
        }
        #region Windows フォーム デザイナで生成されたコード 

        //UserControl のオーバーライド関数は、コンポーネントの一覧後処理に使用されます。
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; then the base control disposes
            // itself.
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
