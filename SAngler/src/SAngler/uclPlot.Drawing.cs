/*
 * Draws and updates the plot control's two charts: a main chart with one line per loaded data
 * file, and an excerpt chart that shows, for each file, the data point nearest a chosen
 * first-column value. DrawPlotFileList drives a refresh. It refills the file grid through
 * SetListPlotFile, then calls DrawPlot for the main tab or DrawPlotEx for the excerpt tab, and
 * either keeps or resets the zoom window. DrawPlot fits the axes from the plot data ranges and
 * stores the full extent in MAIN_ALL_VAL_X and MAIN_ALL_VAL_Y, which the zoom logic reads later.
 * SetExcerptPlotParam builds the excerpt entries that DrawPlotEx and SelectPlotExPoint display
 * from the main data. SetPlotFile loads files and reports when their first-column type differs
 * from the one already loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;
using static System.Windows.Forms.DataVisualization.Charting.Axis;

namespace SAngler
{
    public partial class uclPlot : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Marks a clicked excerpt point with a lime one-point series and shows its id, name, file
        /// and values in the detail labels. It returns without touching the labels when there is no
        /// excerpt data or no entry has bPlot set. On an exception, retErr receives the message.
        /// </summary>
        private void SelectPlotExPoint(int idx, ref string retErr)
        {

            retErr = "";

            clsPlotEx cPlotData = GetExcerptPlotDataMode(m_emPlotMode);
            if (cPlotData == null)
            {
                return;
            }

            if (cPlotData.arrParam.Count == 0)
            {
                return;
            }

            int iPlotFlgCnt = 0;
            for (int i = 0; i < cPlotData.arrParam.Count; i++)
            {
                if (cPlotData.arrParam[i].bPlot)
                {
                    iPlotFlgCnt++;
                }
            }
            if (iPlotFlgCnt == 0)
            {
                return;
            }


            string sId = DEF_STR;
            string sName = DEF_STR;
            string sFileName = DEF_STR;
            string sX = DEF_STR;
            string sY = DEF_STR;
            double dX = 0;
            double dY = 0;

            // The excerpt series places its points at X = 1, 2, 3 and so on, so zero-based point
            // index idx lies at idx + 1; for example, idx 0 sits at X 1.
            double x = (double)(idx + 1);


            try
            {

                GetPltExParam(idx, ref sId, ref sName, ref sFileName, ref dX, ref dY);


                // Active-line remove
                if (chtExcerpt.Series.Count > 1)
                {
                    // Series 0 is the excerpt line added by DrawPlotEx, and a series at index 1 is
                    // the marker from an earlier click. Removing it keeps at most one highlighted
                    // point.
                    chtExcerpt.Series.RemoveAt(1);
                }

                Series chtActLine = new Series();
                chtActLine.Name = "Active";
                chtActLine.Color = Color.Lime;
                chtActLine.Points.AddXY(x, dY);
                chtActLine.ChartType = SeriesChartType.Line;
                chtActLine.MarkerStyle = MarkerStyle.Circle;
                chtActLine.MarkerSize = 10;
                chtExcerpt.Series.Add(chtActLine);


                // Get clicked point
                sX = dX.ToString();
                sY = dY.ToString();

                // An empty id resets every label, X and Y included, to DEF_STR, so the formatted
                // values are not shown.
                if (sId.Length == 0)
                {
                    sId = DEF_STR;
                    sName = DEF_STR;
                    sFileName = DEF_STR;
                    sX = DEF_STR;
                    sY = DEF_STR;
                }

            }
            catch (Exception ex)
            {
                retErr = ex.Message;
            }


            // These assignments sit after the try, so the labels are also written when an
            // exception was caught, using whatever values had been gathered by then.
            lblExId.Text = sId;
            lblExName.Text = sName;
            lblExFile.Text = sFileName;
            lblExX.Text = sX;
            lblExY.Text = sY;

        }


        // Click on DataPoint
        private void SelectPlot(int idx)
        {
            // Redraws the main chart with series idx given a 3-pixel line and added last, which
            // paints it over the other series because the chart draws series in collection order.
            // An idx of -1 redraws everything without a highlight. Exceptions are shown to the
            // user through showMsg.
            clsPlot cPlotData = GetMainPlotDataMode(m_emPlotMode);
            if (cPlotData == null)
            {
                return;
            }
            if (cPlotData.Params.Length == 0)
            {
                return;
            }

            // Only parameters that pass both PlotFlg and CheckMainPlotData are counted here; with
            // none, the chart is left exactly as it was.
            int iPlotFlgCnt = 0;
            try
            {

                for (int i = 0; i < cPlotData.Params.Length; i++)
                {
                    if (cPlotData.Params[i].PlotFlg && CheckMainPlotData(cPlotData.Params[i]))
                    {
                        iPlotFlgCnt++;
                    }
                }
                if (iPlotFlgCnt == 0)
                {
                    return;
                }

                Series orgSeries = null;
                // Clearing and re-adding every series rebuilds the drawing order from scratch on
                // each click.
                chtMain.Series.Clear();

                // data graph of selected items
                if (idx != -1 && cPlotData.Params[idx].PlotFlg)
                {
                    // The selected series is built first but added after the loop, so it ends up
                    // last in chtMain.Series.
                    orgSeries = GetMainSeriesData(idx, LOG_MODE_X);
                    orgSeries.BorderWidth = 3;
                }

                // data graph of not selected items
                for (int i = 0; i < cPlotData.Params.Length; i++)
                {
                    if (idx != i && cPlotData.Params[i].PlotFlg)
                    {
                        Series cSeries = GetMainSeriesData(i, LOG_MODE_X);
                        chtMain.Series.Add(cSeries);
                    }
                }

                if (orgSeries != null)
                {
                    chtMain.Series.Add(orgSeries);
                }

                this.Refresh();

            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, 0);
            }
        }


        /// <summary>
        /// Rebuilds the excerpt chart from the current excerpt entries as one line, with the Y axis
        /// snapped around dMinY and dMaxY. pnlAction is shown during the work and hidden again at
        /// the end, even after an exception has been reported.
        /// </summary>
        private void DrawPlotEx()
        {
            clsPlotEx cPlotData = GetExcerptPlotDataMode(m_emPlotMode);
            if (cPlotData == null)
            {
                return;
            }

            chtExcerpt.Series.Clear();

            // NaN hands the Y axis back to automatic scaling, so an empty or flat chart does not
            // keep the previous range.
            chtExcerpt.ChartAreas[0].AxisY.Maximum = double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.Minimum = double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.Interval = double.NaN;

            if (cPlotData.arrParam.Count == 0)
            {
                return;
            }

            pnlAction.Visible = true;
            this.Refresh();

            try
            {

                double dExcerptVal = GetExcerptValue(m_emPlotMode);
                lblExSet1col.Text = cPlotData.s1stCol;
                lbl_SetDouble(lblExcerpt, dExcerptVal, clsCommonUtil.getFormatToString(7), false);

                lblExXHead.Text = cPlotData.s1stCol + ":";
                lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;


                Series chtSeries = GetExcerptSeriesData();
                chtExcerpt.Series.Add(chtSeries);


                // Axis value
                double dAxisMax = 0;
                double dAxisMin = 0;
                double dAxisInterval = double.NaN;

                // GetDecimalPlases turns the Y span into a power of ten used to snap the axis
                // ends. For example, dMinY 1.23 and dMaxY 1.58 give a span of 0.35 and a factor of
                // 10.
                double dailyMaxMin = GetDecimalPlases(cPlotData.dMaxY - cPlotData.dMinY);

                dAxisMin = Math.Round(cPlotData.dMinY, (int)Math.Log10(dailyMaxMin) + 1);
                // Floor and Ceiling with the factor move both ends outward to the factor's step.
                // With the numbers above, the minimum becomes floor(12.3)/10 = 1.2 and the maximum
                // becomes ceil(15.8)/10 = 1.6.
                dAxisMin = Math.Floor(cPlotData.dMinY * dailyMaxMin) / dailyMaxMin;

                dAxisMax = Math.Round(cPlotData.dMaxY, (int)Math.Log10(dailyMaxMin) + 1);
                dAxisMax = Math.Ceiling(cPlotData.dMaxY * dailyMaxMin) / dailyMaxMin;

                // When every value is equal, the snapped ends coincide and the axis keeps the
                // automatic scaling set above.
                if (dAxisMax > dAxisMin)
                {
                    chtExcerpt.ChartAreas[0].AxisY.Maximum = dAxisMax;
                    chtExcerpt.ChartAreas[0].AxisY.Minimum = dAxisMin;
                    chtExcerpt.ChartAreas[0].AxisY.Crossing = chtExcerpt.ChartAreas[0].AxisY.Minimum;  // delete first and last gridline

                    dAxisInterval = clsCommonUtil.getIntervalMaxMin(dAxisMax, dAxisMin);
                    chtExcerpt.ChartAreas[0].AxisY.Interval = dAxisInterval;
                }
                // The excerpt points sit at whole X positions, so the X axis gets a fixed step of
                // 5 positions.
                chtExcerpt.ChartAreas[0].AxisX.Interval = 5;  // default

                GetPlotExAreaSize();

            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, 0);
            }


            pnlAction.Visible = false;
        }

        /// <summary>
        /// Shows or hides the busy panel. Refresh repaints at once, so the panel appears before the
        /// drawing work that follows on the same thread.
        /// </summary>
        public void pnlActionVisible(bool bVisible)
        {
            pnlAction.Visible = bVisible;
            this.Refresh();
        }


        /// <summary>
        /// A parameter can be drawn only when PlotFlg is set and both ends of its log Y range pass
        /// checkDoubleValueEnable. Both ends of the X range for the current mode must also pass:
        /// LogMaxMinX when LOG_MODE_X is set, otherwise MaxMinX.
        /// </summary>
        private bool CheckMainPlotData(clsPlotParam cParam)
        {
            bool bRet = false;

            if (cParam.PlotFlg && clsCommonUtil.checkDoubleValueEnable(cParam.LogMaxMinY.Min) && clsCommonUtil.checkDoubleValueEnable(cParam.LogMaxMinY.Max))
            {
                if (LOG_MODE_X)
                {
                    if (clsCommonUtil.checkDoubleValueEnable(cParam.LogMaxMinX.Min) && clsCommonUtil.checkDoubleValueEnable(cParam.LogMaxMinX.Max))
                    {
                        bRet = true;
                    }
                }
                else
                {
                    if (clsCommonUtil.checkDoubleValueEnable(cParam.MaxMinX.Min) && clsCommonUtil.checkDoubleValueEnable(cParam.MaxMinX.Max))
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Fits and fills the main chart from the current plot data. It returns false with a
        /// message in retErr when there is no data, when no parameter passes CheckMainPlotData, or
        /// when an exception occurs; in the last two cases the chart is left without series. On
        /// success it updates MAIN_ALL_VAL_X and MAIN_ALL_VAL_Y, which DrawPlotFileList compares
        /// with the previous view.
        /// </summary>
        private bool DrawPlot(ref string retErr)
        {
            bool bRet = false;
            retErr = "";

            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);
            if (oPlot == null)
            {
                retErr = "Failed to graph drawing." + "\r\n\r\n - Plot data is invalid.";
                return false;
            }

            if (oPlot.Params.Length == 0)
            {
                retErr = retErr = "Failed to graph drawing." + "\r\n\r\n - Plot data is nothing.";
                return false;
            }


            oPlot.SetMaxMin();
            SetMainAreaZoomReset();
            chtMain.Series.Clear();

            try
            {

                lblSet1col.Text = oPlot.Col1st;

                // This becomes true once at least one series is added; if every flagged parameter
                // fails the check, the method fails below.
                bool blnOutPut = false;

                for (int i = 0; i < oPlot.Params.Length; i++)
                {
                    if (oPlot.Params[i].PlotFlg)
                    {
                        bool checkData = CheckMainPlotData(oPlot.Params[i]);
                        if (checkData)
                        {
                            Series cSeries = GetMainSeriesData(i, LOG_MODE_X);
                            chtMain.Series.Add(cSeries);
                            blnOutPut = checkData;
                        }
                    }
                }


                if (!blnOutPut)
                {
                    chtMain.Series.Clear();
                    retErr = "Failed to graph drawing." + "\r\n\r\n - The value is invalid.";
                    return false;
                }


                // start:last
                clsDblRange rangeX = oPlot.MaxMinX;
                clsDblRange rangeLogX = oPlot.LogMaxMinX;

                double dXMax = 0;
                double dXMin = 0;

                double dLogXMax = 0;
                double dLogXMin = 0;

                double dLogYMax = 0;
                double dLogYMin = 0;


                // Each bound goes through getBuffMaxMin, with true for the upper end and false for
                // the lower, before it is used for the axes and the stored full range.
                dXMax = clsCommonUtil.getBuffMaxMin(true, oPlot.MaxMinX.Max);
                dXMin = clsCommonUtil.getBuffMaxMin(false, oPlot.MaxMinX.Min);

                dLogXMax = clsCommonUtil.getBuffMaxMin(true, oPlot.LogMaxMinX.Max);
                dLogXMin = clsCommonUtil.getBuffMaxMin(false, oPlot.LogMaxMinX.Min);

                dLogYMax = clsCommonUtil.getBuffMaxMin(true, oPlot.LogMaxMinY.Max);
                dLogYMin = clsCommonUtil.getBuffMaxMin(false, oPlot.LogMaxMinY.Min);


                // The Y axis always uses the log range; only the X axis switches between log and
                // linear bounds.
                if (LOG_MODE_X)
                {
                    chtMain_SetMaxMin(true, dLogXMax, dLogXMin);
                } else
                {
                    chtMain_SetMaxMin(true, dXMax, dXMin);
                }

                chtMain_SetMaxMin(false, dLogYMax, dLogYMin);


                // While zoomed, the stored full range is widened to cover both the old range and
                // the new bounds. For example, an X range of 0..10 with new bounds of -2..8 gives
                // -2..10. Without zoom, the range is simply replaced by the new bounds.
                if (GetAreaZoomFlg())
                {
                    // new plots are added. -> need to check overflowing
                    double chkMaxX = MAIN_ALL_VAL_X.Max;
                    double chkMinX = MAIN_ALL_VAL_X.Min;

                    double chkMaxY = MAIN_ALL_VAL_Y.Max;
                    double chkMinY = MAIN_ALL_VAL_Y.Min;

                    if (LOG_MODE_X)
                    {
                        if (chkMaxX < dLogXMax)
                        {
                            chkMaxX = dLogXMax;
                        }
                        if (chkMinX > dLogXMin)
                        {
                            chkMinX = dLogXMin;
                        }
                    } else
                    {
                        if (chkMaxX < dXMax)
                        {
                            chkMaxX = dXMax;
                        }
                        if (chkMinX > dXMin)
                        {
                            chkMinX = dXMin;
                        }
                    }


                    MAIN_ALL_VAL_X = new clsDblRange(chkMinX, chkMaxX);


                    if (chkMaxY < dLogYMax)
                    {
                        chkMaxY = dLogYMax;
                    }
                    if (chkMinY > dLogYMin)
                    {
                        chkMinY = dLogYMin;
                    }

                    MAIN_ALL_VAL_Y = new clsDblRange(chkMinY, chkMaxY);

                }
                else
                {
                    if (LOG_MODE_X)
                    {
                        MAIN_ALL_VAL_X = new clsDblRange(dLogXMin, dLogXMax);
                    } else
                    {
                        MAIN_ALL_VAL_X = new clsDblRange(dXMin, dXMax);
                    }

                    MAIN_ALL_VAL_Y = new clsDblRange(dLogYMin, dLogYMax);

                }


                // Scroll position and plot-area size are reset for the new axes before the grid
                // step is chosen from the resulting view.
                ResetMainScroll();
                GetPlotAreaSize();

                SetMainGridInterval(m_emPlotMode);

                bRet = true;

            }
            catch(Exception ex)
            {
                // On any failure the chart is emptied, so no partial set of series remains on
                // screen.
                chtMain.Series.Clear();

                retErr = "Failed to graph drawing." + "\r\n\r\n - " + ex.Message;
                bRet = false;
            }


            return bRet;
        }


        /// <summary>
        /// Chooses major grid steps for both main axes from the visible view range, aligns the
        /// gridlines to the view minimum, then passes both steps on to SetMainPlotInterval.
        /// </summary>
        private void SetMainGridInterval(emPlotMode emMode)
        {
            double dAreaMax = 0;
            double dAreaMin = 0;

            double dIntervalX = 0;
            double dIntervalY = 0;

            // ===========================================================
            // Major Grid

            dAreaMax = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
            // Rounding to 8 decimals drops floating-point noise from the view bounds before
            // getIntervalMaxMin picks a step.
            dAreaMax = Math.Round(dAreaMax, 8);
            dAreaMin = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
            dAreaMin = Math.Round(dAreaMin, 8);
            dIntervalX = clsCommonUtil.getIntervalMaxMin(dAreaMax, dAreaMin);


            chtMain.ChartAreas[0].AxisX.Interval = dIntervalX;
            double dIntervalOffset = clsCommonUtil.getOffsetValue(chtMain.ChartAreas[0].AxisX.Interval, dAreaMin);
            // The negated value from getOffsetValue shifts where the gridlines start relative to
            // the view minimum; the Y axis below is handled the same way.
            chtMain.ChartAreas[0].AxisX.IntervalOffset = -dIntervalOffset;


            dAreaMax = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;
            dAreaMax = Math.Round(dAreaMax, 8);
            dAreaMin = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
            dAreaMin = Math.Round(dAreaMin, 8);
            dIntervalY = clsCommonUtil.getIntervalMaxMin(dAreaMax, dAreaMin);

            chtMain.ChartAreas[0].AxisY.Interval = dIntervalY;
            dIntervalOffset = clsCommonUtil.getOffsetValue(chtMain.ChartAreas[0].AxisY.Interval, dAreaMin);
            chtMain.ChartAreas[0].AxisY.IntervalOffset = -dIntervalOffset;


            // ===========================================================
            // Label

            SetMainPlotInterval(emMode, dIntervalX, dIntervalY);

        }




        /// <summary>
        /// Writes "10^n" custom labels on the X axis for each whole exponent n from (int)min to
        /// (int)max, each centered on n and one unit wide. In log mode, min and max are already
        /// exponents. Otherwise they are raw values converted with Log10, which requires both to be
        /// positive; if not, a message is shown and the existing labels stay cleared.
        /// </summary>
        private void SetMainLabelX(double min, double max)
        {
            chtMain.ChartAreas[0].AxisX.CustomLabels.Clear();

            double dMin = 0;
            double dMax = 0;

            if (LOG_MODE_X)
            {
                // In case of Log plot
                dMin = min;
                dMax = max;
            } else
            {
                if (min <= 0 || max <= 0)
                {
                    clsCommonUtil.showMsg("Data is invalid.", 0);
                    return;
                }
                // For example, a min of 0.01 and a max of 1000 give exponents -2 and 3, so labels
                // 10^-2 through 10^3 are written.
                dMin = Math.Log10(min);
                dMax = Math.Log10(max);
            }


            int setInterval = (int)chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;

            string strLabel = "";
            CustomLabel header = null;
            // The int cast truncates toward zero, so a lower exponent of -2.5 starts the labels at
            // 10^-2, not 10^-3.
            for (int i = (int)dMin; i <= (int)dMax; i++)
            {
                strLabel = "10^" + i.ToString();
                header = new CustomLabel();
                header.Text = strLabel;
                header.FromPosition = i - 0.5;
                header.ToPosition = i + 0.5;
                header.RowIndex = 0;
                header.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisX.CustomLabels.Add(header);
            }
        }


        /// <summary>
        /// Applies the same labelling to the Y axis. Here dMin and dMax are used directly as
        /// exponents, with no conversion or positivity check.
        /// </summary>
        private void SetMainLabelY(double dMin, double dMax)
        {
            chtMain.ChartAreas[0].AxisY.CustomLabels.Clear();

            for (int i = (int)dMin; i <= (int)dMax; i++)
            {
                string strLabel = "10^" + i.ToString();
                CustomLabel header = new CustomLabel();
                header.Text = strLabel;
                header.FromPosition = i - 0.5;
                header.ToPosition = i + 0.5;
                header.RowIndex = 0;
                header.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisY.CustomLabels.Add(header);
            }
        }
        


        /// <summary>
        /// Returns true when the pixel location lies inside the main plot area, with
        /// MAIN_PLT_AREA_PX_ST as the lower corner and MAIN_PLT_AREA_PX_LT as the upper. Points on
        /// the edges count as inside.
        /// </summary>
        private bool CheckMainPlotArea(Point location)
        {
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
        /// Runs the same inclusive test against the excerpt chart's EXCERPT_PLT_AREA_PX_ST and
        /// EXCERPT_PLT_AREA_PX_LT corners.
        /// </summary>
        private bool CheckExcerptPlotArea(Point location)
        {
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
        /// Excerpt output is possible when CheckExcerptPlotFlg reports a count above zero for the
        /// mode.
        /// </summary>
        private bool CheckExcerptOutputData(emPlotMode emMode)
        {
            bool ret = false;

            if (CheckExcerptPlotFlg(emMode) > 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Refills the file grid from the current plot data and updates the first-column labels on
        /// both tabs. The line-details button is enabled only when at least one parameter exists.
        /// </summary>
        public void SetListPlotFile()
        {
            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);
            if (oPlot == null)
            {
                return;
            }

            btnLineDetails_SetEnabled(false);
            if (oPlot.Params.Length != 0)
            {
                btnLineDetails_SetEnabled(true);
            }


            clsGuiUtil.BeginUpdate(dgvPlotFile);
            // Handlers are detached while the grid is filled and the selection cleared, so
            // programmatic cell changes and row entries do not run the edit and selection
            // handlers. They are attached again after the grid is filled.
            dgvPlotFile.CellValueChanged -= new DataGridViewCellEventHandler(dgvPlotFile_CellValueChanged);
            dgvPlotFile.RowEnter -= new DataGridViewCellEventHandler(dgvPlotFile_RowEnter);

            dgvPlotFile_SetAll(oPlot);

            dgvPlotFile.ClearSelection();
            dgvPlotFile.CurrentCell = null;

            dgvPlotFile.RowEnter += new DataGridViewCellEventHandler(dgvPlotFile_RowEnter);
            dgvPlotFile.CellValueChanged += new DataGridViewCellEventHandler(dgvPlotFile_CellValueChanged);
            clsGuiUtil.EndUpdate(dgvPlotFile);

            
            lblSet1col.Text = oPlot.Col1st;

            lblExSet1col.Text = oPlot.Col1st;

            lblExXHead.Text = oPlot.Col1st + ":";
            // The value label is placed 5 pixels right of its header, measured from the header's
            // width after its text changes.
            lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;
        }


        /// <summary>
        /// Gives each parameter a color index that cycles through the color table by position; with
        /// a table of 8 entries, parameter 9 gets index 1 again.
        /// </summary>
        public void SetPlotColor()
        {
            int i_Color = 0;

            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);
            if (oPlot == null)
            {
                return;
            }

            for (int i = 0; i < oPlot.Params.Length; i++)
            {
                i_Color = i % CLS_COLORTABLE.m_arrColorIndex.Length;
                oPlot.Params[i].Color = i_Color;
            }
        }

        /// <summary>
        /// Rebuilds the excerpt list from the main data, with one entry per main parameter whether
        /// flagged or not. Each entry holds the data point nearest the current excerpt value.
        /// SetExcerptPlotDataMaxMin runs once every entry is in place.
        /// </summary>
        public void SetExcerptPlotParam()
        {
            bool bFlg = false;

            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);
            clsPlotEx oPlotEx = GetExcerptPlotDataMode(m_emPlotMode);

            if (oPlot == null || oPlotEx == null)
            {
                return;
            }

            oPlotEx.iId = 0;
            oPlotEx.dExcerptVal = GetExcerptValue(m_emPlotMode);
            oPlotEx.s1stCol = oPlot.Col1st;
            oPlotEx.arrParam.Clear();

            for (int i = 0; i < oPlot.Params.Length; i++)
            {
                bFlg = oPlot.Params[i].PlotFlg;

                clsPlotExParam cParam = new clsPlotExParam();
                cParam.bPlot = bFlg;
                // The id comes from the entry's 1-based position in arrParam, padded through
                // getDisitNumPadding with "0" and a width of 3.
                int c = oPlotEx.arrParam.Count + 1;
                cParam.sId = clsCommonUtil.getDisitNumPadding(c.ToString(), "0", 3);
                cParam.arrFile = oPlot.Params[i].Files.ToArray();
                cParam.sName = clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(oPlot.Params[i].FileName));
                cParam.sFileName = oPlot.Params[i].FileName;
                GetMainDataApproxmation(oPlotEx.dExcerptVal, i, ref cParam.cData);

                oPlotEx.arrParam.Add(cParam);
            }

            SetExcerptPlotDataMaxMin(ref oPlotEx);
        }

        /// <summary>
        /// Builds a single excerpt entry for a parameter that is not yet in arrParam. Its id uses
        /// Count + 1, matching the position it takes if appended next. Without excerpt data it
        /// returns an entry with default fields.
        /// </summary>
        private clsPlotExParam MakeExcertPlotDataParam(clsPlotParam cParam)
        {
            clsPlotExParam cPlotExData = new clsPlotExParam();
            clsPlotEx cPlotEx = GetExcerptPlotDataMode(m_emPlotMode);
            if (cPlotEx != null)
            {
                cPlotExData.bPlot = cParam.PlotFlg;
                int c = cPlotEx.arrParam.Count + 1;
                cPlotExData.sId = clsCommonUtil.getDisitNumPadding(c.ToString(), "0", 3);
                cPlotExData.arrFile = cParam.Files.ToArray();
                cPlotExData.sName = clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(cParam.FileName));
                cPlotExData.sFileName = cParam.FileName;
                GetMainDataApproxmation(cPlotEx.dExcerptVal, cParam, ref cPlotExData.cData);
            }

            return cPlotExData;
        }

        /// <summary>
        /// Loads one file and appends it to retArrParam when its first-column type matches the
        /// first entry, or unconditionally when the list is empty. A mismatch is not treated as an
        /// error: the method still returns true, leaves the file out and describes it in retDiff.
        /// </summary>
        public bool SetPlotFile(string file, ref List<clsPlotParam> retArrParam, ref string retErr, ref string retDiff)
        {
            bool ret = false;

            retErr = "";
            retDiff = "";

            string retBuf = "";

            ////////////////////////////////////////////////////////
            // SAngler Data
            ////////////////////////////////////////////////////////
            clsPlotParam cParam = new clsPlotParam();


            // The SAngler format is tried first. On failure, the file is reread as subtract data
            // into a fresh parameter, and only the second loader's message reaches retErr.
            if (!clsDatUtil.LoadDatToSAngler(file, ref cParam, ref retBuf))
            {
                cParam = new clsPlotParam();
                retBuf = "";

                // Plot Data
                if (!clsDatUtil.LoadSubtractDataToAxis(file, ref cParam, ref retBuf))
                {
                    // E R R O R
                    retErr = retBuf;
                    return ret;
                }
            }

            bool blnAdd = true;

            if (retArrParam.Count > 0 && !retArrParam[0].Col1st.Equals(cParam.Col1st))
            {
                blnAdd = false;
            }

            if (blnAdd)
            {
                retArrParam.Add(cParam);
            }
            else
            {
                retDiff = cParam.FileName +  " ...Output type: " + cParam.Col1st;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Loads one file and stores a clone of it in retParam. Every successful load returns true.
        /// An sOutputType equal to DEF_STR accepts any type, and a different type only fills
        /// retDiff, leaving the caller to decide whether to use the loaded data.
        /// </summary>
        public bool SetPlotFile(string file, string sOutputType, ref clsPlotParam retParam, ref string retErr, ref string retDiff)
        {
            bool ret = false;

            retErr = "";
            retDiff = "";

            string retBuf = "";

            ////////////////////////////////////////////////////////
            // SAngler Data
            ////////////////////////////////////////////////////////
            clsPlotParam cParam = new clsPlotParam();

            if (!clsDatUtil.LoadDatToSAngler(file, ref cParam, ref retBuf))
            {
                cParam = new clsPlotParam();
                retBuf = "";

                // Plot Data
                if (!clsDatUtil.LoadSubtractDataToAxis(file, ref cParam, ref retBuf))
                {
                    // E R R O R
                    retErr = retBuf;
                    return ret;
                }
            }


            if (sOutputType.Equals(DEF_STR))
            {
                // OK
                ret = true;
            }
            else if (sOutputType.Equals(cParam.Col1st))
            {
                // OK
                ret = true;
            }
            else
            {
                // ignore
                ret = true;
                retDiff = cParam.FileName + " ...Output type: " + cParam.Col1st;
            }


            retParam = cParam.Clone();

            return ret;
        }




        /// <summary>
        /// Refreshes the plot view after the file list changes. An iSelectTab of 0 redraws the main
        /// chart; 1 redraws the excerpt chart when an excerpt value is set. bMaxView forces the
        /// main chart back to its full range. With no parameters, both charts are reset. Exceptions
        /// inside are swallowed, and the busy panel is hidden afterwards.
        /// </summary>
        public void DrawPlotFileList(int iSelectTab, bool bMaxView)
        {
            string err = "";


            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            clsPlotEx cPlotEx = GetExcerptPlotDataMode(m_emPlotMode);

            if (cPlot == null || cPlotEx == null)
            {
                return;
            }

            // Empty
            if(cPlot.Params.Length == 0)
            {
                InitPlot();
                InitPlotEx();
                return;
            }


            pnlActionVisible(true);

            try
            {

                // RowEnter is detached so that clearing the current cell does not run the
                // row-entry handler.
                dgvPlotFile.RowEnter -= new DataGridViewCellEventHandler(dgvPlotFile_RowEnter);
                dgvPlotFile.CurrentCell = null;
                dgvPlotFile.ClearSelection();

                InitGraphDetails();
                InitExPointDetails();
                CheckMainPlotFlg(m_emPlotMode);


                btnExOutput_SetEnabled(false);

                bool bMain = false;
                bool bEx = false;

                SetBtnScaleEnabled();
                SetListPlotFile();

                // Graph
                if (iSelectTab == 0)
                {
                    bMain = true;


                    // Keep graph scale
                    PointF pStart = GetMainAreaValueStart(m_emPlotMode);
                    // The current view is captured before DrawPlot replaces MAIN_ALL_VAL_X and
                    // MAIN_ALL_VAL_Y.
                    PointF pLast = GetMainAreaValueLast(m_emPlotMode);

                    clsGuiUtil.BeginUpdate(chtMain);
                    DrawPlot(ref err);

                    // Keep graph scale
                    if (!GetAreaZoomFlg())
                    {
                        // A zero start point together with a zero last X counts as no view yet.
                        // Otherwise, any corner that differs from the new full range also triggers
                        // GetMainAreaMax.
                        if (pStart.X == 0 && pStart.Y == 0 && pLast.X == 0 && pLast.X == 0)
                        {
                            bMaxView = true;
                        }
                        else
                        {
                            if (!pStart.X.Equals(MAIN_ALL_VAL_X.Min) || !pStart.Y.Equals(MAIN_ALL_VAL_Y.Min)
                                || !pLast.X.Equals(MAIN_ALL_VAL_X.Max) || !pLast.Y.Equals(MAIN_ALL_VAL_Y.Max))
                            {
                                bMaxView = true;
                            }
                        }


                        if (bMaxView)
                        {
                            GetMainAreaMax(ref pStart, ref pLast);
                        }
                    }

                    
                    // While zoomed, the captured view is reapplied unchanged, so the zoom window
                    // survives the redraw.
                    SetMainPlotArea(pStart.X, pStart.Y, pLast.X, pLast.Y);
                    ShowMainPlotArea(false);

                    clsGuiUtil.EndUpdate(chtMain);
                }
                else if (iSelectTab == 1)
                {
                    bEx = true;
                    // The excerpt chart is cleared first, so it stays empty when
                    // CheckExcerptValueMode reports false for the mode.
                    chtExcerpt.Series.Clear();
                    
                    if (CheckExcerptValueMode(m_emPlotMode))
                    {
                        DrawPlotEx();
                        btnExOutput_SetEnabled(true);
                    }
                }


                grpSetting.Visible = bMain;
                grpExSetting.Visible = bEx;

                // SetListPlotFile reattached RowEnter above. This removal plus the re-add below
                // therefore leave exactly one subscription, since removing a handler that is not
                // attached does nothing.
                dgvPlotFile.RowEnter -= new DataGridViewCellEventHandler(dgvPlotFile_RowEnter);

                // Fouce cell
                dgvPlotFile.RowEnter += new DataGridViewCellEventHandler(dgvPlotFile_RowEnter);
            }
            catch(Exception)
            {
            }

            pnlActionVisible(false);
            tabPlot.Refresh();
        }



        /// <summary>
        /// Zero and negative input become DBL_MIN, and positive input is returned unchanged, so the
        /// result stays usable as a Log10 argument.
        /// </summary>
        private double GetLog10Data(double val)
        {
            double retVal = val;

            // When it is 0 or negative, set a small positive minimum value.
            if (retVal <= 0)
            {
                retVal = DBL_MIN;
            }

            return retVal;
        }


        // Decimal place value
        private double GetDecimalPlases(double value)
        {
            // Returns 10 raised to the position of the first nonzero digit of value. In exponent
            // form such as 1E-05, the exponent gives 5 and the factor 100000. Otherwise the digit
            // index is measured from the dot: 0.35 has index 2 minus dot position 1, giving 10,
            // while 123.4 has index 0 and gives 1.
            string buf = value.ToString();
            int idx = 0;

            // If you have an e, use that
            if (Regex.IsMatch(buf, "E-\\d{1,}"))
            {
                int start = buf.IndexOf("E-");
                int.TryParse((buf.Substring(start, buf.Length - start)).Replace("E-", ""), out idx);

            } else
            {
                int posDot = buf.IndexOf(".");

                int sVal = 0;
                for (int i = 0; i < buf.Length; i++)
                {
                    if (i != posDot)
                    {
                        int.TryParse(buf.Substring(i, 1), out sVal);
                        if (sVal > 0)
                        {
                            idx = i;
                            break;
                        }
                    }
                }

                if (idx > posDot)
                {
                    idx = idx - posDot;
                }
            }

            double pow = Math.Pow(10, (double)idx);
            return pow;
        }

        /// <summary>
        /// Finds the first nonzero digit of a number string. retDecimal is set when that digit lies
        /// after the dot, and retDigit holds its distance from the dot: "0.004" gives true and 3,
        /// and "12.5" gives false and 2. A string with no nonzero digit leaves false and 0.
        /// </summary>
        private void GetDecimalPlaces(string val, ref bool retDecimal, ref int retDigit)
        {
            retDecimal = false;
            retDigit = 0;

            int posDot = val.IndexOf(".");

            int sVal = 0;
            for(int i = 0; i < val.Length; i++)
            {
                if(i != posDot)
                {
                    int.TryParse(val.Substring(i, 1), out sVal);
                    if(sVal > 0)
                    {
                        if (i > posDot)
                        {
                            retDecimal = true;
                        }
                        retDigit = Math.Abs(i - posDot);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Builds the main chart line for parameter idx. A row is plotted only when LogCol2 passes
        /// checkDoubleValueEnable, together with LogCol1 in log mode or Col1 otherwise; Y is always
        /// LogCol2. The series is named after the file and colored from the parameter's color
        /// index.
        /// </summary>
        private Series GetMainSeriesData(int idx, bool bLog)
        {
            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);
            if (oPlot == null)
            {
                return null;
            }

            Series series = new Series(oPlot.Params[idx].FileName);
            
            double dValX = 0;
            double dValY = 0;

            for (int i = 0; i < oPlot.Params[idx].Datas.Length; i++)
            {
                if (clsCommonUtil.checkDoubleValueEnable(oPlot.Params[idx].Datas[i].LogCol2))
                {
                    bool blnSet = false;

                    // In case of log plot
                    if (bLog)
                    {
                        if (clsCommonUtil.checkDoubleValueEnable(oPlot.Params[idx].Datas[i].LogCol1))
                        {
                            blnSet = true;
                        }
                    }
                    else
                    {
                        if (clsCommonUtil.checkDoubleValueEnable(oPlot.Params[idx].Datas[i].Col1))
                        {
                            blnSet = true;
                        }
                    }

                    if (blnSet)
                    {
                        // In case of Log plot
                        if (bLog)
                        {
                            dValX = oPlot.Params[idx].Datas[i].LogCol1;
                        }
                        else
                        {
                            dValX = oPlot.Params[idx].Datas[i].Col1;
                        }
                        dValY = oPlot.Params[idx].Datas[i].LogCol2;

                        series.Points.AddXY(dValX, dValY);
                    }
                }
            }

            series.Color = GetPlotColor(oPlot.Params[idx].Color);
            series.ChartType = SeriesChartType.FastLine;

            return series;
        }


        /// <summary>
        /// Builds the excerpt line. Each entry with bPlot set becomes a point at the next X
        /// position starting from 1, with Y from its nearest data point and the entry's id as its
        /// axis label. Unflagged entries leave no gap.
        /// </summary>
        private Series GetExcerptSeriesData()
        {
            clsPlotEx cPlotEx = GetExcerptPlotDataMode(m_emPlotMode);
            if (cPlotEx == null)
            {
                return null;
            }

            Series series = new Series();

            double dValX = 1;
            int point = 0;

            for (int i = 0; i < cPlotEx.arrParam.Count; i++)
            {
                if (cPlotEx.arrParam[i].bPlot)
                {
                    series.Points.AddXY(dValX, cPlotEx.arrParam[i].cData.Col2);
                    // point counts only the points added so far, so it indexes the point just
                    // added even when earlier entries were skipped.
                    series.Points[point].AxisLabel = cPlotEx.arrParam[i].sId;
                    dValX++;
                    point++;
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
        /// Looks up parameter idx in the main plot and delegates to the overload below. With no
        /// plot data, retData is left as it was.
        /// </summary>
        private void GetMainDataApproxmation(double dValue, int idx, ref clsPlotData retData)
        {
            clsPlot oPlot = GetMainPlotDataMode(m_emPlotMode);

            if (oPlot == null)
            {
                return;
            }

            clsPlotParam param = oPlot.Params[idx];
            GetMainDataApproxmation(dValue, param, ref retData);
        }


        /// <summary>
        /// Picks the row whose Col1 is closest to dValue and returns a copy of its Col1 and Col2.
        /// Only differences below 99 qualify, and the first of several equal distances wins. For
        /// example, dValue 10 with Col1 values 8 and 11 picks 11. If no row lies within 99, a
        /// default clsPlotData is returned.
        /// </summary>
        private void GetMainDataApproxmation(double dValue, clsPlotParam cParam, ref clsPlotData retData)
        {
            clsPlotData nearData = new clsPlotData();

            double minVal = 99;
            double buf = 0;

            for (int i = 0; i < cParam.Datas.Length; i++)
            {
                buf = Math.Abs(cParam.Datas[i].Col1 - dValue);
                if (minVal > buf)
                {
                    nearData.Col1 = cParam.Datas[i].Col1;
                    nearData.Col2 = cParam.Datas[i].Col2;
                    minVal = buf;
                }
            }
            retData = nearData.Clone();
        }


        /// <summary>
        /// Turns two drag corners into a rectangle: retPos takes the smaller X and the smaller Y,
        /// and width and height are the absolute differences. For example, start (50, 80) and last
        /// (20, 30) give position (20, 30), width 30 and height 50.
        /// </summary>
        private void GetScaleShowArea(Point start, Point last, ref Point retPos, ref int retWidth, ref int retHeight)
        {
            retWidth = 0;
            retHeight = 0;

            int stX = start.X;
            int stY = start.Y;
            
            // start : in a negative area
            if (start.X > last.X)
            {
                stX = last.X;
            }

            if (start.Y > last.Y)
            {
                stY = last.Y;
            }

            retWidth = Math.Abs(last.X - start.X);
            retHeight = Math.Abs(last.Y - start.Y);

            retPos = new Point(stX, stY);
        }

        // END. -----------------------------------------------------
    }
}
