using clsImgAggrPrj;
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SAngler
{
    /// <summary>
    /// Graph output user control class
    /// </summary>
    public partial class uclPlot : UserControl
    {
        /// <summary>
        /// Returns true if it is within the area of the main graph
        /// </summary>
        /// <param name="dX"></param>
        /// <param name="dY"></param>
        /// <param name="bLog"></param>
        /// <returns></returns>
        private bool CheckMainWithinValidRange(double dX, double dY, bool bLog)
        {
            bool bWithin = true;

            // A point exactly on a bound counts as inside. bLog is not used, so the same limits
            // apply in log mode.
            if (dX < MAIN_ALL_VAL_X.Min)
            {
                bWithin = false;
            }
            else if (dX > MAIN_ALL_VAL_X.Max)
            {
                bWithin = false;
            }
            else if (dY < MAIN_ALL_VAL_Y.Min)
            {
                bWithin = false;
            }
            else if (dY > MAIN_ALL_VAL_Y.Max)
            {
                bWithin = false;
            }
            return bWithin;
        }

        /// <summary>
        /// Get the number of data sets up to the specified X
        /// </summary>
        /// <param name="start"></param>
        /// <param name="last"></param>
        /// <returns></returns>
        private int GetRangeNumToX(double start, double last)
        {
            int iCount = 0;

            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                // -1 means no plot for the current mode; 0 means a plot with nothing in range.
                return -1;
            }
            if (cPlot.Params.Length > 0)
            {
                // Only the first file's Col1 values are counted, so the result assumes every file
                // shares that X column. Both ends of the range are inclusive.
                for (int i = 0; i < cPlot.Params[0].Datas.Length; i++)
                {
                    if ((cPlot.Params[0].Datas[i].Col1 >= start) && (cPlot.Params[0].Datas[i].Col1 <= last))
                    {
                        iCount++;
                    }
                }
            }
            return iCount;
        }

        /// <summary>
        /// Determine if you are zoomed in on the main chart
        /// </summary>
        /// <param name="bHorizontal"></param>
        /// <returns>False: Not zoomed in/True: Zoomed in</returns>
        private bool GetMainZoom(bool bHorizontal)
        {
            bool ret = false;
            PointF pfStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pfLast = GetMainAreaValueLast(m_emPlotMode);
            double dStart = 0;
            double dLast = 0;
            double dMin = 0;
            double dMax = 0;
            if (bHorizontal)
            {
                dStart = pfStart.X;
                dLast = pfLast.X;
                dMin = MAIN_ALL_VAL_X.Min;
                dMax = MAIN_ALL_VAL_X.Max;
            }
            else
            {
                dStart = pfStart.Y;
                dLast = pfLast.Y;
                dMin = MAIN_ALL_VAL_Y.Min;
                dMax = MAIN_ALL_VAL_Y.Max;
            }
            // All four values are rounded to 5 decimals before comparing, so float-to-double noise
            // from the PointF values does not read as a zoom.
            dStart = Math.Round(dStart, 5);
            dLast = Math.Round(dLast, 5);
            dMin = Math.Round(dMin, 5);
            dMax = Math.Round(dMax, 5);
            // A start or last value of exactly 0 after rounding is taken as "no area set", so that
            // axis counts as not zoomed even when 0 differs from the full range.
            if ((!dStart.Equals(0)) && (!dLast.Equals(0)))
            {
                if ((!dStart.Equals(dMin)) || (!dLast.Equals(dMax)))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Set the setting status of the scroll bar
        /// </summary>
        private void SetMainScrolZoom()
        {
            bool bEnabled = false;
            bEnabled = GetMainZoom(true);
            sclhPlot.Visible = bEnabled;
            sclhPlot.Enabled = bEnabled;
            bEnabled = GetMainZoom(false);
            sclvPlot.Visible = bEnabled;
            sclvPlot.Enabled = bEnabled;
        }

        /// <summary>
        /// Returns the maximum area width of the main chart
        /// </summary>
        /// <param name="retStart"></param>
        /// <param name="retLast"></param>
        private void GetMainAreaMax(ref PointF retStart, ref PointF retLast)
        {
            retStart = GetMainAreaMaxStart();
            retLast = GetMainAreaMaxLast();
        }

        /// <summary>
        /// Returns the starting value of the maximum area of the main graph
        /// </summary>
        /// <returns></returns>
        private PointF GetMainAreaMaxStart()
        {
            return new PointF((float)MAIN_ALL_VAL_X.Min, (float)MAIN_ALL_VAL_Y.Min);
        }

        /// <summary>
        /// Returns the last value of the maximum area of the main graph
        /// </summary>
        /// <returns></returns>
        private PointF GetMainAreaMaxLast()
        {
            return new PointF((float)MAIN_ALL_VAL_X.Max, (float)MAIN_ALL_VAL_Y.Max);
        }

        /// <summary>
        /// Returns the current zoom status of the main graph
        /// </summary>
        /// <param name="pfStart"></param>
        /// <param name="pfLast"></param>
        /// <returns>-1:initial status/0:Not zoomed in/1:Only X direction is zoomed/2:Only Y direction is zoomed/Only 3:X and Y direction is zoomed</returns>
        private int GetMainAreaState(PointF pfStart, PointF pfLast)
        {
            int iState = 0;
            if (CheckMainAreaInit(pfStart, pfLast))
            {
                iState = -1;
                return iState;
            }
            int iMax = CheckMainAreaMax(pfStart, pfLast);
            if (iMax > 0)
            {
                iState = iMax;
            }
            return iState;
        }

        /// <summary>
        /// Initial value 
        /// </summary>
        /// <param name="pfStart"></param>
        /// <param name="pfLast"></param>
        /// <returns></returns>
        private bool CheckMainAreaInit(PointF pfStart, PointF pfLast)
        {
            bool bInit = false;
            // All four coordinates at 0 is read as an area that was never set, which is why
            // GetMainAreaState returns -1 ahead of any zoom test.
            if ((pfStart.X == 0) && (pfStart.Y == 0) && (pfLast.X == 0) && (pfLast.Y == 0))
            {
                bInit = true;
            }
            return bInit;
        }

        /// <summary>
        /// State check of zoom in
        /// </summary>
        /// <param name="pfStart"></param>
        /// <param name="pfLast"></param>
        /// <returns></returns>
        private int CheckMainAreaMax(PointF pfStart, PointF pfLast)
        {
            int iMax = 0;
            double dStartX = pfStart.X;
            double dStartY = pfStart.Y;
            double dLastX = pfLast.X;
            double dLastY = pfLast.Y;
            if (!CheckMainAreaX(dStartX, dLastX))
            {
                // Bit 1 marks X as zoomed and bit 2 marks Y, so 3 means both axes are zoomed.
                iMax++;
            }
            if (!CheckMainAreaY(dStartY, dLastY))
            {
                iMax += 2;
            }
            return iMax;
        }

        /// <summary>
        /// Check the maximum X width of the main graph
        /// </summary>
        /// <param name="dStartX"></param>
        /// <param name="dLastX"></param>
        /// <returns></returns>
        private bool CheckMainAreaX(double dStartX, double dLastX)
        {
            bool ret = false;
            // Only the view edges are rounded here; MAIN_ALL_VAL_X.Min and Max are compared as
            // stored, so they must already be within 5 decimals for the full range to match.
            double dWorkStart = Math.Round(dStartX, 5);
            double dWorkLast = Math.Round(dLastX, 5);
            if ((dWorkStart.Equals(MAIN_ALL_VAL_X.Min)) && (dWorkLast.Equals(MAIN_ALL_VAL_X.Max)))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Check the maximum Y width of the main graph
        /// </summary>
        /// <param name="dStartY"></param>
        /// <param name="dLastY"></param>
        /// <returns></returns>
        private bool CheckMainAreaY(double dStartY, double dLastY)
        {
            bool ret = false;
            // Same rounding rule as CheckMainAreaX; the full Y range values are compared as
            // stored.
            double dWorkStart = Math.Round(dStartY, 5);
            double dWorkLast = Math.Round(dLastY, 5);
            if ((dWorkStart.Equals(MAIN_ALL_VAL_Y.Min)) && (dWorkLast.Equals(MAIN_ALL_VAL_Y.Max)))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Set the maximum area display width of the main graph
        /// </summary>
        private void SetMainAreaScale()
        {
            PointF pfStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pfLast = GetMainAreaValueLast(m_emPlotMode);
            int iState = GetMainAreaState(pfStart, pfLast);

            // holds display area
            if (iState > 0)
            {
                // Within range: zoom in
                SetMainAreaZoom(pfStart, pfLast);
                return;
            }
            // Display area maximum
            SetMainAreaZoomReset();
        }

        /// <summary>
        /// Set point pick graph details display width scale: chtExpert
        /// </summary>
        private void SetScaleExArea()
        {
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.Zoom(EXCERPT_SCL_AREA_VL_ST, EXCERPT_SCL_AREA_VL_LT);
            // The visible X window is a fifth of the point pick range, rounded to a whole number,
            // and scrolls one unit at a time. For example, a range of 0 to 100 shows 20 units.
            double dValue = (EXCERPT_SCL_AREA_VL_LT - EXCERPT_SCL_AREA_VL_ST) / 5;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 1;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.Size = Math.Round(dValue);
            chtExcerpt.ChartAreas[0].AxisX.Interval = 1;
        }

        /// <summary>
        /// Truncate and return the leftmost list with the specified number of characters
        /// </summary>
        /// <param name="list"></param>
        /// <param name="iLimit"></param>
        /// <returns></returns>
        private string GetParamFile1Low(List<string> arrList, int iLimit)
        {
            return GetParamFile1Low(arrList.ToArray(), iLimit);
        }

        /// <summary>
        /// Truncate and return the leftmost list with the specified number of characters
        /// </summary>
        /// <param name="list"></param>
        /// <param name="iLimit"></param>
        /// <returns></returns>
        private string GetParamFile1Low(string[] arrList, int iLimit)
        {
            // An empty list returns DEF_STR unchanged.
            string strRet = DEF_STR;
            if (arrList.Length > 0)
            {
                int handleLen = 0;
                string strHandle = "";
                // With a single entry no suffix is added, so handleLen is 0 and the whole limit
                // goes to the name.
                if (arrList.Length > 1)
                {
                    // The count shown is the number of entries after the first, so two entries
                    // read "1 file".
                    int iCount = arrList.Length - 1;
                    strHandle = iCount.ToString();
                    if (iCount == 1)
                    {
                        strHandle += " file";
                    }
                    else if (iCount > 1)
                    {
                        strHandle += " files";
                    }
                    strHandle = " ... " + strHandle + " in this addition.";
                }
                strRet = arrList[0];
                handleLen = strHandle.Length;
                // The suffix is counted at about two thirds of its length when it is taken off the
                // limit. For example, " ... 3 files in this addition." is 30 characters, so 20 are
                // reserved and a limit of 60 leaves 40 for the first name.
                handleLen = (int)Math.Round(strHandle.Length * 0.6666666666666666, 0);
                // A limit of 0 or less keeps the first name at full length.
                if (iLimit > 0)
                {
                    strRet = clsCommonUtil.getStrCharacterLimit(strRet, iLimit - handleLen);
                }
                strRet += strHandle;
            }
            return strRet;
        }

        /// <summary>
        /// Match the modes managed by type
        /// </summary>
        /// <param name="emType"></param>
        /// <param name="retMode"></param>
        /// <returns></returns>
        private void GetMainPlotModeToType(emPlotType emType, ref emPlotMode retMode)
        {
            // A type not listed leaves the mode as None, and the mode-based lookups then return
            // null.
            retMode = emPlotMode.None;
            switch (emType)
            {
                case emPlotType.ImgAverage:
                    retMode = emPlotMode.Average;
                    break;
                // DatAverage is shown in Subtract mode and shares PLOT_MAIN_SUB and PLOT_EX_SUB
                // with Subtract, so both types edit the same data.
                case emPlotType.DatAverage:
                    retMode = emPlotMode.Subtract;
                    break;
                case emPlotType.Subtract:
                    retMode = emPlotMode.Subtract;
                    break;
            }
        }

        /// <summary>
        /// Matches the graph data instance managed by type
        /// </summary>
        /// <param name="emType"></param>
        /// <returns></returns>
        private clsPlot GetMainPlotDataType(emPlotType emType)
        {
            clsPlot cPlot = null;
            switch (emType)
            {
                // average image
                case emPlotType.ImgAverage:
                    cPlot = PLOT_MAIN_AVE;
                    break;
                // Average data/Subtraction image
                case emPlotType.DatAverage:
                case emPlotType.Subtract:
                    cPlot = PLOT_MAIN_SUB;
                    break;
            }
            return cPlot;
        }

        /// <summary>
        /// Matches the point pick graph data instance managed by type
        /// </summary>
        /// <param name="emType"></param>
        /// <returns></returns>
        private clsPlotEx GetExcerptPlotDataType(emPlotType emType)
        {
            clsPlotEx cPlot = null;
            switch (emType)
            {
                // average image
                case emPlotType.ImgAverage:
                    cPlot = PLOT_EX_AVE;
                    break;
                // Average data/Subtraction image
                case emPlotType.DatAverage:
                case emPlotType.Subtract:
                    cPlot = PLOT_EX_SUB;
                    break;
            }
            return cPlot;
        }

        /// <summary>
        /// Matches the graph data instance managed by mode
        /// </summary>
        /// <param name="emMode"></param>
        /// <returns></returns>
        private clsPlot GetMainPlotDataMode(emPlotMode emMode)
        {
            clsPlot cPlot = null;
            switch (emMode)
            {
                // average image
                case emPlotMode.Average:
                    cPlot = PLOT_MAIN_AVE;
                    break;
                // Average data/Subtraction image
                case emPlotMode.Subtract:
                    cPlot = PLOT_MAIN_SUB;
                    break;
            }
            return cPlot;
        }

        /// <summary>
        /// Matches the point pick graph data instance managed by mode
        /// </summary>
        /// <param name="emMode"></param>
        /// <returns></returns>
        private clsPlotEx GetExcerptPlotDataMode(emPlotMode emMode)
        {
            clsPlotEx cPlot = null;
            switch (emMode)
            {
                // average image
                case emPlotMode.Average:
                    cPlot = PLOT_EX_AVE;
                    break;
                // Average data/Subtraction image
                case emPlotMode.Subtract:
                    cPlot = PLOT_EX_SUB;
                    break;
            }
            return cPlot;
        }

        /// <summary>
        /// Matches graphical data instances managed by mode or type
        /// </summary>
        /// <param name="emMode"></param>
        /// <param name="emType"></param>
        /// <returns></returns>
        private clsPlot GetMainPlotDataModeType(emPlotMode emMode, emPlotType emType)
        {
            clsPlot cPlot = null;
            // A plot is returned only when the type and mode agree; any other pair gives null.
            if (emType == emPlotType.ImgAverage)
            {
                if (emMode == emPlotMode.Average)
                {
                    cPlot = PLOT_MAIN_AVE;
                }
            }

            if ((emType == emPlotType.DatAverage) ||
                (emType == emPlotType.Subtract))
            {
                if (emMode == emPlotMode.Subtract)
                {
                    cPlot = PLOT_MAIN_SUB;
                }
            }
            return cPlot;
        }

        /// <summary>
        /// Matches the number of registered instances of main plot data based on mode
        /// </summary>
        /// <param name="emMode"></param>
        /// <returns></returns>
        private int GetMainPlotDataCount(emPlotMode emMode)
        {
            // -1 means no plot for this mode, so callers that test "> 0" also treat a missing plot
            // as empty.
            int iRet = -1;
            clsPlot cPlot = GetMainPlotDataMode(emMode);
            if (cPlot != null)
            {
                iRet = cPlot.Params.Length;
            }
            return iRet;
        }

        /// <summary>
        /// Acquires the number of registered instances of point pick data based on mode 
        /// </summary>
        /// <param name="emMode"></param>
        /// <returns></returns>
        private int GetExcerptPlotDataCount(emPlotMode emMode)
        {
            int iRet = -1;
            clsPlotEx cPlot = GetExcerptPlotDataMode(emMode);
            if (cPlot != null)
            {
                iRet = cPlot.arrParam.Count;
            }
            return iRet;
        }
        
        /// <summary>
        /// Returns the value of the grid interval in the specified mode
        /// </summary>
        /// <param name="emMode"></param>
        /// <param name="retIntervalX"></param>
        /// <param name="retIntervalY"></param>
        private void GetMainPlotInterval(emPlotMode emMode, ref double retIntervalX, ref double retIntervalY)
        {
            // Modes other than Average and Subtract leave the ref values unchanged, so callers
            // keep whatever they passed in.
            switch (emMode)
            {
                // average
                case emPlotMode.Average:
                    retIntervalX = m_dMainIntervalAveX;
                    retIntervalY = m_dMainIntervalAveY;
                    break;
                // subtraction
                case emPlotMode.Subtract:
                    retIntervalX = m_dMainIntervalSubX;
                    retIntervalY = m_dMainIntervalSubY;
                    break;
            }
        }

        /// <summary>
        /// Sets the value of the grid interval in the specified mode
        /// </summary>
        /// <param name="emMode"></param>
        /// <param name="dIntervalX"></param>
        /// <param name="dIntervalY"></param>
        private void SetMainPlotInterval(emPlotMode emMode, double dIntervalX, double dIntervalY)
        {
            switch (emMode)
            {
                // average
                case emPlotMode.Average:
                    m_dMainIntervalAveX = dIntervalX;
                    m_dMainIntervalAveY = dIntervalY;
                    break;
                // subtraction
                case emPlotMode.Subtract:
                    m_dMainIntervalSubX = dIntervalX;
                    m_dMainIntervalSubY = dIntervalY;
                    break;
            }
        }

        /// <summary>
        /// Button status assignment
        /// </summary>
        public void SetBtnScaleEnabled()
        {
            bool bEnabled = false;
            // In auto run the list buttons are always disabled, whatever data is loaded.
            if (!m_bAutorun)
            {
                if (GetMainPlotDataCount(m_emPlotMode) > 0)
                {
                    bEnabled = true;
                }
            }

            btnListClear.Enabled = bEnabled;
            btnChecked.Enabled = bEnabled;
            btnUnchecked.Enabled = bEnabled;
            btnLineDetails_SetEnabled(bEnabled);
            btnListRedraw.Enabled = bEnabled;
            btnDetClose.Enabled = bEnabled;
        }

        /// <summary>
        /// Log display frag
        /// </summary>
        /// <returns></returns>
        private bool GetMainChartLog()
        {
            bool ret = false;
            // Log is reported only when both axes are logarithmic; a log scale on one axis alone
            // reads as false.
            if ((chtMain.ChartAreas[0].AxisX.IsLogarithmic) && (chtMain.ChartAreas[0].AxisY.IsLogarithmic))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Full width the main graph
        /// </summary>
        private void SetMainAreaAll()
        {
            chtMain_SetMaxMin(true, MAIN_ALL_VAL_X.Max, MAIN_ALL_VAL_X.Min);
            chtMain_SetMaxMin(false, MAIN_ALL_VAL_Y.Max, MAIN_ALL_VAL_Y.Min);
        }

        /// <summary>
        /// Main chart area maximum area display server
        /// </summary>
        private void SetMainAreaZoomReset()
        {
            SetMainAreaAll();
            // NaN returns these ScaleView settings to the chart's automatic values.
            chtMain.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = Double.NaN;
            chtMain.ChartAreas[0].AxisY.ScaleView.SmallScrollSize = Double.NaN;
            chtMain.ChartAreas[0].AxisX.ScaleView.Position = Double.NaN;
            chtMain.ChartAreas[0].AxisY.ScaleView.Position = Double.NaN;
            chtMain.ChartAreas[0].AxisX.ScaleView.Size = Double.NaN;
            chtMain.ChartAreas[0].AxisY.ScaleView.Size = Double.NaN;
            ResetMainScroll();
            // -999 marks that there is no earlier scroll position, so the next scroll is not taken
            // as a move from a stored value.
            m_iMainScrolBeforeHoriValue = -999;
            m_iMainScrolBeforeVertValue = -999;
        }

        /// <summary>
        /// Set/release area enlargement/reduction frag
        /// </summary>
        /// <param name="bFlg"></param>
        private void SetAreaZoomFlg(bool bFlg)
        {
            // Each mode keeps its own zoom flag; in any other mode the set is ignored and the get
            // returns false.
            switch (m_emPlotMode)
            {
                // average
                case emPlotMode.Average:
                    m_bAreaZoomAve = bFlg;
                    break;
                // subtraction
                case emPlotMode.Subtract:
                    m_bAreaZoomSub = bFlg;
                    break;
            }
        }

        /// <summary>
        /// Get area enlargement/reduction frag
        /// </summary>
        /// <returns></returns>
        private bool GetAreaZoomFlg()
        {
            bool bRet = false;
            switch (m_emPlotMode)
            {
                // average
                case emPlotMode.Average:
                    bRet = m_bAreaZoomAve;
                    break;
                // subtraction
                case emPlotMode.Subtract:
                    bRet = m_bAreaZoomSub;
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Set display area of main chart
        /// </summary>
        /// <param name="pfStart">Start</param>
        /// <param name="pfLast">Last</param>
        private void SetMainAreaZoom(PointF pfStart, PointF pfLast)
        {
            double dStartX = pfStart.X;
            double dStartY = pfStart.Y;

            double dLastX = pfLast.X;
            double dLastY = pfLast.Y;
            // The axes are first opened to the full range and redrawn, so an axis the view does
            // not narrow is left at its full range.
            SetMainAreaAll();
            chtMain.Refresh();

            // Only an axis whose view differs from the full range is narrowed; an axis that
            // matches is left as SetMainAreaAll set it.
            if (!CheckMainAreaX(dStartX, dLastX))
            {
                chtMain_SetMaxMin(true, pfLast.X, pfStart.X);
            }
            if (!CheckMainAreaY(dStartY, dLastY))
            {
                chtMain_SetMaxMin(false, pfLast.Y, pfStart.Y);
            }
            chtMain.Refresh();

            // The scroll bars are set after the axis limits, since they follow the final view.
            SetMainScroll();
        }

        /// <summary>
        /// Reset chart details: chtExpert
        /// </summary>
        private void SetChartExZoomReset()
        {
            chtExcerpt.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.Interval = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisY.ScaleView.SmallScrollSize = Double.NaN;
            chtExcerpt.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            chtExcerpt.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            // The X interval is set to 5 after the reset, so the details chart keeps fixed label
            // steps instead of automatic ones.
            chtExcerpt.ChartAreas[0].AxisX.Interval = 5;
        }

        /// <summary>
        /// The check box is immediately reflected 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPlotFile_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }
            if (cPlot.Params.Length == 0)
            {
                return;
            }

            // When calling EntryPlotFileList, inserted data and the existing plot flag conflict
            if (m_bInsert)
            {
                return;
            }

            // Immediately reflect checkbox changes
            if (dgvPlotFile.CurrentCellAddress.X == 0)
            {
                if (dgvPlotFile.IsCurrentCellDirty)
                {
                    dgvPlotFile.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        /// Data list: value change, redraw
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPlotFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }
            // When calling EntryPlotFileList, inserted data and the existing plot flag conflict
            if (m_bInsert)
            {
                return;
            }
            switch (e.ColumnIndex)
            {
                // Plot flag
                case 0:
                    bool bFlg = false;
                    if (dgvPlotFile[0, e.RowIndex] != null)
                    {
                        // The value is cast straight to bool, so column 0 must always hold a bool.
                        bFlg = (bool)dgvPlotFile[0, e.RowIndex].Value;
                    }
                    // Grid rows and Params share an index; this holds because dgvPlotFile_SetAll
                    // builds one row per parameter in the same order.
                    cPlot.Params[e.RowIndex].PlotFlg = bFlg;
                    if (CheckExcerptValueMode(m_emPlotMode))
                    {
                        // The point pick list is indexed by the same row, so it must hold one
                        // entry per main parameter.
                        GetExcerptPlotDataMode(m_emPlotMode).arrParam[e.RowIndex].bPlot = bFlg;
                    }
                    dgvPlotFile_Set(e.RowIndex, cPlot.Params[e.RowIndex]);
                    int iFlg = CheckMainPlotFlg(m_emPlotMode);
                    clsGuiUtil.BeginUpdate(tabPlot);
                    chtExcerpt.Series.Clear();
                    InitExPointDetails();
                    // With no file checked, the view is reset and the series are cleared rather
                    // than redrawn.
                    if (iFlg > 0)
                    {
                        DrawPlotFileList(tabPlot.SelectedIndex, false);
                    }
                    else
                    {
                        SetMainAreaZoomReset();
                        chtMain.Series.Clear();
                    }
                    clsGuiUtil.EndUpdate(tabPlot);
                    break;
                case 1:
                    int AUTO_SIZE = 495;
                    // Names longer than 80 characters let the column grow to fit; shorter ones go
                    // back to the fixed width of 495.
                    if (dgvPlotFile.Rows[e.RowIndex].Cells[1].Value.ToString().Length > 80)
                    {
                        dgvPlotFile.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    }
                    else
                    {
                        dgvPlotFile.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        dgvPlotFile.Columns[1].Width = AUTO_SIZE;
                    }
                    break;
            }
        }

        /// <summary>
        /// Data list: Clear data list
        /// </summary>
        private void dgvPlotFile_Clear()
        {
            // Rows are removed from the end, so the indexes still to be removed do not shift.
            for (int i = dgvPlotFile.Rows.Count - 1; i >= 0; i--)
            {
                dgvPlotFile.Rows.RemoveAt(i);
            }
        }

        /// <summary>
        /// Data list: Set data list
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="cParam"></param>
        private void dgvPlotFile_Set(int iIndex, clsPlotParam cParam)
        {
            dgvPlotFile.Rows[iIndex].Cells[0].Value = cParam.PlotFlg;
            dgvPlotFile.Rows[iIndex].Cells[1].Value = cParam.FileName;
        }

        /// <summary>
        /// Data list: Display all
        /// </summary>
        /// <param name="cPlot"></param>
        private void dgvPlotFile_SetAll(clsPlot cPlot)
        {
            // Insertion start
            m_bInsert = true;
            // Execute BeginUpdate
            clsGuiUtil.BeginUpdate(dgvPlotFile);
            // clear list
            dgvPlotFile_Clear();
            // Generate a list and set the data
            for (int i = 0; i < cPlot.Params.Length; i++)
            {
                clsPlotParam cParam = cPlot.Params[i];
                try
                {
                    dgvPlotFile.Rows.Add();
                    dgvPlotFile_Set(i, cParam);
                }
                catch (Exception ex)
                {
                    clsCommonUtil.showMsg(ex.Message, clsConst.emMsgFlg.DEFAULT);
                }
            }
            // Finish
            clsGuiUtil.EndUpdate(dgvPlotFile);
            m_bInsert = false;
        }

        /// <summary>
        /// Data list: Draw a graph by dragging and dropping the file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPlotFile_DragDrop(object sender, DragEventArgs e)
        {
            // cannot drop in the automatic processing
            if (m_bAutorun)
            {
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Sort the dropped files
                string[] arrDropFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                List<string> list = new List<string>();
                string strErr = "";
                // Dropped files are sorted before the plot is built; if the sort fails, the
                // message is shown and nothing is added.
                if (!clsCommonUtil.sortList(arrDropFiles, ref list, ref strErr))
                {
                    clsCommonUtil.showMsg(strErr, clsConst.emMsgFlg.DEFAULT);
                    return;
                }
                // Show/hide operation area
                pnlActionVisible(true);
                // Draw the graph using the plot file passed
                EntryPlotFileList(list.ToArray());
                // Show/hide operation area
                pnlActionVisible(false);
            }
        }

        /// <summary>
        /// Detail details: display graph details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPlotFile_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }

            // No plot occurrences
            if (cPlot.Params.Length == 0)
            {
                InitDetailsParam();
                SetExcerptParam(true);
                return;
            }
            // Auto run
            if (m_bAutorun)
            {
                // Undraw
                ResetParam();
                // Erase plotted points of point picks
                InitExPointDetails();
                return;
            }

            // Plot flag only
            if (e.ColumnIndex == 0)
            {
                return;
            }
            int iIndex = e.RowIndex;
            // Row -1 (the header) shows the default details and the column title, with DEF_STR
            // used when the title is empty.
            if (iIndex == -1)
            {
                InitDetailsParam();
                SetExcerptParam(true);

                string strDef = cPlot.Col1st;
                if (strDef.Length == 0)
                {
                    strDef = DEF_STR;
                }
                lblSet1col.Text = strDef;
                lblExSet1col.Text = strDef;
                lblExXHead.Text = strDef + ":";
                // The value label is placed 5 pixels to the right of the header label, which is
                // sized to its text.
                lblExX.Left = lblExXHead.Left + lblExXHead.Width + 5;
                if (CheckExcerptValueMode(m_emPlotMode))
                {
                    // point pick value
                    double dValue = GetExcerptValue(m_emPlotMode);
                    lbl_SetDouble(lblExcerpt, dValue, clsCommonUtil.getFormatToString(7), false);
                }
                return;
            }
            clsPlotParam plotParam = cPlot.Params[iIndex];

            // Data Details Settings
            SetPlotParam(plotParam);

            // Red plot is displayed earlier
            SelectPlot(iIndex);

            if ((CheckExcerptPlotFlg(m_emPlotMode) > 0) && (CheckExcerptValueMode(m_emPlotMode)))
            {
                // Plot Existing Point Pick Plot
                if (chtExcerpt.Series.Count > 1)
                {
                    chtExcerpt.Series.RemoveAt(1);
                    InitExPointDetails();
                }
                if (cPlot.Params[iIndex].PlotFlg)
                {
                    int iQueue = 0;
                    string strX = "";
                    // The point pick series holds only checked files, so the row index becomes the
                    // count of checked files above it.
                    for (int i = 0; i < cPlot.Params.Length; i++)
                    {
                        if (iIndex == i)
                        {
                            break;
                        }
                        if (cPlot.Params[i].PlotFlg)
                        {
                            iQueue++;
                        }
                    }

                    // Red plot is displayed earlier
                    SelectPlotExPoint(iQueue, ref strX);
                }
            }
        }

        /// <summary>
        /// Log display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbPlotLog_CheckedChanged(object sender, EventArgs e)
        {
            if (GetMainPlotDataMode(m_emPlotMode) == null)
            {
                return;
            }
            LOG_MODE_X = ckbPlotLog.Checked;
            lblLog.Visible = ckbPlotLog.Checked;
            if (GetMainPlotDataCount(m_emPlotMode) > 0)
            {
                DrawPlotFileList(tabPlot.SelectedIndex, false);
            }
        }

        /// <summary>
        /// Clear list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListClear_Click(object sender, EventArgs e)
        {
            if (clsCommonUtil.showMsg("Clear the plot?", clsConst.emMsgFlg.OKCANCEL) == DialogResult.OK)
            {
                // Erase graph
                chtMain.Series.Clear();
                // All-zero bounds are the state CheckMainAreaInit reads as "never set".
                SetMainPlotArea(0, 0, 0, 0);
                ShowMainPlotArea(true);
                // erase point pick
                chtExcerpt.Series.Clear();
                // unload data
                InitPlotData();

                // Data details: bore
                InitDetailsParam();
                SetExcerptParam(true);
                // Line details close
                InitGraphDetails();

                // display switching
                pnlSubtract.Visible = false;
                pnlDatAve.Visible = false;
                pnlHidden.Visible = true;

                //dataGridView list clear
                dgvPlotFile_Clear();

                ResetShowExArea();

                // zoom frag
                SetAreaZoomFlg(false);

                // button status setting
                SetBtnScaleEnabled();
                btnExOutput_SetEnabled(false);

                // A full collection is forced after the plot data is unloaded, so the memory of
                // the cleared data is freed at once.
                GC.Collect();
            }
        }

        /// <summary>
        /// Line details button enabled setting
        /// </summary>
        /// <param name="bEnabled"></param>
        private void btnLineDetails_SetEnabled(bool bEnabled)
        {
            if (bEnabled)
            {
                if (m_bAutorun)
                {
                    // set not available in automatic processing
                    bEnabled = false;
                }
                else
                {
                    // Exclude plot data
                    int iCount = 0;
                    // Tab 0 checks the main list count and tab 1 the point pick count; any other
                    // tab leaves the count at 0 and disables the button.
                    switch (tabPlot.SelectedIndex)
                    {
                        // list
                        case 0:
                            iCount = GetMainPlotDataCount(m_emPlotMode);
                            break;
                        // point pick
                        case 1:
                            iCount = GetExcerptPlotDataCount(m_emPlotMode);
                            break;
                    }
                    if (iCount <= 0)
                    {
                        bEnabled = false;
                    }
                }
            }
            btnLineDetails.Enabled = bEnabled;
        }

        /// <summary>
        /// Line details display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLineDetails_Click(object sender, EventArgs e)
        {
            if (m_iOpenCloseAnimationNow != -1)
            {
                return;
            }
            // m_iOpenCloseAnimationNow of -1 means no open/close animation is running; setting it
            // to 0 here makes a second click or a right click on the list return early until the
            // timer puts it back.
            m_iOpenCloseAnimationNow = 0;
            tmOpenClose.Interval = PANEL_OPENCLOSE_ANIMATION_NUM;
            m_bGraphDetailsOpen = true;

            pnlGraphDetails.Top = pnlInfo.Top;
            pnlGraphDetails.Left = tabPlot.Left + tabPlot.Width - pnlGraphDetails.Width;

            // 実体パネル初期化
            pnlDummy.Width = 1;
            pnlDummy.Height = 1;
            pnlDummy.Left = pnlGraphDetails.Left + pnlGraphDetails.Width - pnlDummy.Width;
            pnlDummy.Top = pnlGraphDetails.Top;
            pnlDummy.Visible = true;
            tmOpenClose.Start();
        }

        /// <summary>
        /// Information panel: Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInfoClose_Click(object sender, EventArgs e)
        {
            pnlInformation.Visible = false;
            pnlInformation.Enabled = false;
        }

        /// <summary>
        /// Redraw the graph
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListRedraw_Click(object sender, EventArgs e)
        {
            DrawPlotFileList(tabPlot.SelectedIndex, false);
        }

        /// <summary>
        /// Line details display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPlotFile_MouseUp(object sender, MouseEventArgs e)
        {
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }

            // - Cells 0 cannot be selected
            if (cPlot.Params.Length == 0)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // Right clicks are ignored while a panel animation is running, so open and close
                // cannot overlap.
                if (m_iOpenCloseAnimationNow != -1)
                {
                    return;
                }
                if (m_bGraphDetailsOpen)
                {
                    btnDetClose_Click(sender, e);
                }
                else
                {
                    btnLineDetails_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Line details display Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDetClose_Click(object sender, EventArgs e)
        {
            if (m_iOpenCloseAnimationNow != -1)
            {
                return;
            }

            // The flag is cleared before ShowGraphDetails so the panel is told to hide, while
            // pnlDummy takes the full panel size and is shrunk by the timer.
            m_bGraphDetailsOpen = false;
            m_iOpenCloseAnimationNow = 0;
            tmOpenClose.Interval = PANEL_OPENCLOSE_ANIMATION_NUM;

            // Physical panel settings
            pnlDummy.Width = pnlGraphDetails.Width;
            pnlDummy.Height = pnlGraphDetails.Height;
            pnlDummy.Left = pnlGraphDetails.Left;
            pnlDummy.Top = pnlGraphDetails.Top;
            pnlDummy.Visible = true;

            ShowGraphDetails(m_bGraphDetailsOpen);
            tmOpenClose.Start();
        }

        /// <summary>
        /// Point pick implementation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExPlot_Click(object sender, EventArgs e)
        {
            // Point pick value is set
            double dValue = decimal.ToDouble(ntbExcVal.Value);
            // Only 0 is rejected here; the input control's own range limits all other values.
            if (dValue == 0)
            {
                clsCommonUtil.showMsg("Please enter a value greater than 0.", clsConst.emMsgFlg.DEFAULT);
                return;
            }
            SetExcerptValue(m_emPlotMode, dValue);

            // Point pick param set
            SetExcerptParam(false);

            // Point pick Plot set
            SetExcerptPlotParam();

            // Point pick display update
            DrawPlotFileList(tabPlot.SelectedIndex, false);
        }

        /// <summary>
        /// Set output button setting 2 (point pick)
        /// </summary>
        /// <param name="bEnabled"></param>
        private void btnExOutput_SetEnabled(bool bEnabled)
        {
            if (bEnabled)
            {
                // set not available in automatic processing
                if (m_bAutorun)
                {
                    bEnabled = false;
                }
                // Exclude plot data
                else if (GetExcerptPlotDataCount(m_emPlotMode) <= 0)
                {
                    bEnabled = false;
                }
            }
            btnExOutput.Enabled = bEnabled;
        }

        /// <summary>
        /// Output button handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExOutput_Click(object sender, EventArgs e)
        {
            if (!CheckExcerptOutputData(m_emPlotMode))
            {
                return;
            }
            string filter = "dat file(*.dat)|*.dat";
            string defExt = "dat";
            string title = "Save average point pick data";
            string strFile = clsGuiUtil.getSaveFile(filter, defExt, title, "", "");
            // An empty path means the dialog was cancelled, so nothing is written.
            if (strFile.Length == 0)
            {
                return;
            }

            // output
            string strSaveDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            clsPlotEx cPlot = GetExcerptPlotDataMode(m_emPlotMode);
            string[] arrHeaderLine = GetOutputHeaderLine(cPlot, strSaveDate);
            string retMsg = "";
            string resultErrMsg = "";
            if (SaveOutputExData(strFile, arrHeaderLine, cPlot, ref resultErrMsg))
            {
                retMsg = "Complete!";
            }
            else
            {
                retMsg = resultErrMsg;
            }

            clsCommonUtil.showMsg(retMsg, clsConst.emMsgFlg.DEFAULT);
        }

        /// <summary>
        /// checkbox: + button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChecked_Click(object sender, EventArgs e)
        {
            clsPlot cPlot = GetMainPlotDataMode(m_emPlotMode);
            if (cPlot == null)
            {
                return;
            }

            // - Cells 0 cannot be selected
            if (cPlot.Params.Length == 0)
            {
                return;
            }
            Control cTarget = (Control)sender;
            bool bFlg = false;
            // One handler serves both buttons; the sender's name picks the state, and any other
            // sender clears the checks.
            if (cTarget.Name.Equals(btnChecked.Name))
            {
                bFlg = true;
            }
            else if (cTarget.Name.Equals(btnUnchecked.Name))
            {
                bFlg = false;
            }

            dgvPlotFile_SetAllChecked(bFlg, cPlot);
        }
    }
}
