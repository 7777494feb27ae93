/*
 * Writes picked-point and multi-trace data to tab-separated Shift_JIS text files, redraws the form
 * when a set of traced files is drawn, and fits axis ranges, tick intervals, offsets and custom
 * labels for the main chart and the point-pick chart. DrawData locks the controls and registers
 * the files. It then resets the shown range, sets the point data and the chart data in that order,
 * and restores the grid selection. SetChartMainLabel rounds the X and Y ranges outward, then calls
 * SetChartMainLabelX and SetChartMainLabelY. SetChartPointPickLabel picks 1-2-5 step intervals and
 * labels the primary Y axis, and also the Y2 axis when transmittance is enabled. These methods
 * share form state such as m_iShowMainChIndex, m_arrPlotData, m_cPointData, m_bLogX and
 * m_bTransmittanceEnable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;

using clsImgAggrPrj;


using System.Windows.Forms.DataVisualization.Charting;

namespace PointPickViewer
{
    public partial class fmMain : Form
    {
        #region // function

        // データ出力
        private bool SaveOutputData(string sSaveFile, string[] arrHeader, clsPlotPointData cData, ref string retErrMsg)
        {
            // Returns true only after every line has been written. Any exception is caught, and
            // its message is handed back through retErrMsg with a false result.
            bool bRet = false;
            retErrMsg = "";


            StreamWriter sr = null;
            try
            {
                string wBuffer = "";

                // The second argument false means an existing file is overwritten, not appended
                // to, and the text is encoded as Shift_JIS.
                sr = new StreamWriter(sSaveFile, false, Encoding.GetEncoding("shift_jis"));

                // The caller's header lines are written verbatim, ahead of the data count and the
                // column header.
                for (int i = 0; i < arrHeader.Length; i++)
                {
                    sr.WriteLine(arrHeader[i]);
                }

                wBuffer = "# Number of DATA: " + cData.arrData.Length.ToString();
                sr.WriteLine(wBuffer);

                // The Transmittance column is added only when m_bTransmittanceEnable is set. The
                // same flag is tested for every data row below, so the header and the rows always
                // have the same number of columns.
                wBuffer = "# FileID" + "\t" + "I";
                if (m_bTransmittanceEnable == true)
                {
                    wBuffer += "\t" + "Transmittance";
                }
                sr.WriteLine(wBuffer);

                for (int i = 0; i < cData.arrData.Length; i++)
                {
                    wBuffer = string.Format("{0:0000}", cData.arrData[i].Id) + "\t" + cData.arrData[i].Data.Col2.ToString();
                    if (m_bTransmittanceEnable == true)
                    {
                        // Transmittance is formatted with the format string that
                        // clsCommonUtil.getFormatToString returns for 5.
                        wBuffer += "\t" + cData.arrData[i].Transmittance.ToString(clsCommonUtil.getFormatToString(5));
                    }
                    sr.WriteLine(wBuffer);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                retErrMsg = ex.Message;
                // Returning here still runs the finally block, so the writer is closed on the
                // failure path too.
                return bRet;
            }
            finally
            {
                // Closes the writer on success and on failure, which releases the file handle even
                // when a write throws partway through.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
            }

            return bRet;
        }


        // データ出力
        private bool SaveOutput3dData(string sSaveFile, string[] arrHeader, clsPlotData[] cDatas, ref string retErrMsg)
        {
            // Same contract as SaveOutputData: true on success, false with the exception message
            // in retErrMsg.
            bool bRet = false;
            retErrMsg = "";


            StreamWriter sr = null;
            try
            {
                string wBuffer = "";

                sr = new StreamWriter(sSaveFile, false, Encoding.GetEncoding("shift_jis"));

                for (int i = 0; i < arrHeader.Length; i++)
                {
                    sr.WriteLine(arrHeader[i]);
                }

                // The row count and the X column both come from the first trace, so cDatas must
                // hold at least one trace. Every other trace needs at least as many points. An
                // empty array or a shorter trace throws inside the try, which gives false with a
                // partly written file.
                int iLen = cDatas[0].arrData.Length;
                wBuffer = "# Number of DATA: " + iLen.ToString();
                sr.WriteLine(wBuffer);

                // The header starts with the text for m_emOutputType, followed by one four-digit
                // Id per trace. For example, Ids 3 and 12 give "# <type>\t0003\t0012".
                wBuffer = "# " + GetOutputTypeString(m_emOutputType);
                for (int i = 0; i < cDatas.Length; i++)
                {
                    wBuffer += string.Format("\t{0:0000}", cDatas[i].Id);
                }
                sr.WriteLine(wBuffer);

                // Each row holds the shared X (Col1 of the first trace) followed by every trace's
                // Col2 at the same index. The result is a matrix with one column per trace.
                for (int j = 0; j < cDatas[0].arrData.Length; j++)
                {
                    wBuffer = cDatas[0].arrData[j].Col1.ToString();
                    for (int i = 0; i < cDatas.Length; i++)
                    {
                        wBuffer += "\t" + cDatas[i].arrData[j].Col2.ToString();
                    }
                    sr.WriteLine(wBuffer);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                retErrMsg = ex.Message;
                return bRet;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
            }

            return bRet;
        }




        private void DrawData()
        {

            // Stays empty unless drawing completes or an exception is caught. When
            // EntryPlotFileList returns false, an empty string is passed to the log.
            string wLogMsg = "";

            // With no traced files, nothing is locked, drawn or logged.
            if (m_arrOnTraceFile.Count > 0)
            {

                try
                {

                    // The busy panel and the control lock go on before any work, so the user
                    // cannot change settings while the charts are rebuilt.
                    pnlAction_SetVisible(true, "Drawing ...");
                    LockControl(true);

                    // RowEnter is detached while the grid is repopulated and its selection
                    // cleared. This keeps those programmatic row changes from running the
                    // row-enter handler. It is reattached only after ClearSelection.
                    dgvFileList.RowEnter -= dgvFileList_RowEnter;

                    // Snapshot of the traced file list, used for registration, the log count and
                    // m_arrDoneFile.
                    string[] arrFiles = m_arrOnTraceFile.ToArray();

                    if (EntryPlotFileList(arrFiles) == true)
                    {

                        // The shown range goes back to index 0 before the point data and then the
                        // chart data are set.
                        SetShowRangeIndex(0);

                        SetPointData();

                        SetData();

                        clsGuiUtil.dgv_ClearSelection(dgvFileList);
                        dgvFileList.RowEnter += dgvFileList_RowEnter;
                        // The previous selection is restored only if its index still exists in
                        // m_cPointData.arrData. For example, a selection of 5 with only 3 points
                        // resets m_iSelectIndex to -1.
                        if (m_iSelectIndex >= 0)
                        {
                            if (m_cPointData.arrData.Length > m_iSelectIndex)
                            {
                                dgvFileList.Rows[m_iSelectIndex].Selected = true;
                                // The select flag is set before SelectIndexControl runs for the
                                // restored index.
                                m_bSelectPlotOn = true;
                                SelectIndexControl(m_iSelectIndex);
                            }
                            else
                            {
                                m_iSelectIndex = -1;
                            }
                        }

                        wLogMsg = "Draw --> ";
                        wLogMsg += "Pt=" + m_dPoint.ToString() + ", ";
                        wLogMsg += "File=" + arrFiles.Length.ToString() + ", ";
                        wLogMsg += "SelectIdx=" + m_iSelectIndex.ToString() + "\r\n";

                        // Records the files that were just drawn as a separate array, so later
                        // edits to m_arrOnTraceFile do not change it.
                        m_arrDoneFile = m_arrOnTraceFile.ToArray();

                    }

                }
                catch (Exception e)
                {
                    // On failure the log text becomes the error message instead of the draw
                    // summary.
                    wLogMsg = string.Format("DrawData Err: {0}", e.Message);
                }

                // Unlocking, hiding the panel and logging run after both a successful draw and a
                // caught exception.
                LockControl(false);
                pnlAction_SetVisible(false, "");

                txtLog_SetLog(wLogMsg);
            }

        }


        // Chart 目盛数値の調整
        private void SetChartMainLabel()
        {
            // Fits the main chart. The X bounds come from the shown plot's extremes and the Y
            // bounds from m_cMainYRange. Both are rounded outward, given an interval and offset,
            // and then given custom labels.
            double xMax = 0;
            double xMin = 0;
            double yMin = 0;
            double yMax = 0;
            double interval = double.NaN;
            double wXV = 0;
            double wMinMax = 0;

            double wMaxXv = 0;
            double wMinXv = 0;



            // Gets the X extremes of the plot at m_iShowMainChIndex, passing m_bLogX and
            // m_cMainXRange through to GetMaxMinValue.
            m_arrPlotData[m_iShowMainChIndex].GetMaxMinValue(m_bLogX, true, m_cMainXRange, ref wMaxXv, ref wMinXv);


            // The minimum is floored and the maximum ceilinged at the factor from
            // GetDecimalPlases, so the axis always encloses the data. With a factor of 10, min
            // 1.23 becomes floor(12.3)/10 = 1.2 and max 4.56 becomes ceil(45.6)/10 = 4.6.
            wMinMax = GetDecimalPlases(wMinXv);
            xMin = System.Math.Floor(wMinXv * wMinMax) / wMinMax;
            wMinMax = GetDecimalPlases(wMaxXv);
            xMax = System.Math.Ceiling(wMaxXv * wMinMax) / wMinMax;


            // X axis
            chtMain.ChartAreas[0].AxisX.Minimum = xMin;
            chtMain.ChartAreas[0].AxisX.Maximum = xMax;

            // チャート間隔調整
            interval = clsCommonUtil.getIntervalMaxMin(xMax, xMin);

            chtMain.ChartAreas[0].AxisX.Interval = interval;

            //増減値
            wXV = clsCommonUtil.getOffsetValue(chtMain.ChartAreas[0].AxisX.Interval, chtMain.ChartAreas[0].AxisX.Minimum);
            // The offset is the negated result of getOffsetValue for the interval and minimum just
            // set. It shifts the tick positions relative to the axis minimum.
            chtMain.ChartAreas[0].AxisX.IntervalOffset = -wXV;


            // Y axis
            wMinMax = GetDecimalPlases(m_cMainYRange.Min);
            // Y uses the same outward rounding as X, applied to the stored Y range instead of the
            // plot's extremes.
            yMin = System.Math.Floor(m_cMainYRange.Min * wMinMax) / wMinMax;
            wMinMax = GetDecimalPlases(m_cMainYRange.Max);
            yMax = System.Math.Ceiling(m_cMainYRange.Max * wMinMax) / wMinMax;


            // チャート間隔調整
            interval = clsCommonUtil.getIntervalMaxMin(yMax, yMin);

            chtMain.ChartAreas[0].AxisY.Minimum = yMin;
            chtMain.ChartAreas[0].AxisY.Maximum = yMax;


            chtMain.ChartAreas[0].AxisY.Interval = interval;

            //増減値
            wXV = clsCommonUtil.getOffsetValue(chtMain.ChartAreas[0].AxisY.Interval, chtMain.ChartAreas[0].AxisY.Minimum);
            chtMain.ChartAreas[0].AxisY.IntervalOffset = -wXV;

            // The Y crossing value is pinned to the new Y minimum.
            chtMain.ChartAreas[0].AxisY.Crossing = chtMain.ChartAreas[0].AxisY.Minimum;


            // The custom labels read the axis minimum, maximum and interval set above, so these
            // two calls must come last.
            SetChartMainLabelX();
            SetChartMainLabelY();

        }

        private void SetChartPointPickLabel()
        {
            // Fits the point-pick chart. The X interval comes from its current bounds. The Y
            // bounds come from the point data of the plots on display, with headroom above. The Y2
            // axis is fitted from transmittance when that is enabled.
            double xMax = 0;
            double xMin = 0;
            double yMin = 0;
            double yMax = 0;
            double interval = double.NaN;
            int[] arrRange = new int[] { 1, 2, 5 };

            int i = 0;
            int j = 0;
            bool bLoop = true;
            double wDw = 0;
            double wWxv = 0;
            int wMaxIdx = 0;
            double wMinMax = 0;
            double wDw1 = 0;
            double wMaxXv = 0;
            double wMinXv = 0;
            double wXV = 0;
            // X axis
            wDw1 = chtPointPick.ChartAreas[0].AxisX.Maximum - chtPointPick.ChartAreas[0].AxisX.Minimum;

            bLoop = true;
            // Tries steps 1, 2, 5, 10, 20, 50 and so on until the span holds at most 10 steps. A
            // span of 37 gives 37 > 10 and 18.5 > 10, then 7.4, so the interval is 5. Since j
            // starts at 0, X never gets a step below 1.
            while (bLoop == true)
            {
                wDw = arrRange[i] * System.Math.Pow(10, j);
                wDw = clsCommonUtil.correctErrorValue(wDw);
                if ((wDw1 / wDw) > 10)
                {
                    i++;
                    if (i >= arrRange.Length)
                    {
                        i = 0;
                        j++;
                    }
                }
                else
                {
                    interval = wDw;
                    bLoop = false;
                }
            }
            chtPointPick.ChartAreas[0].AxisX.Interval = interval;

            // Aligns ticks to multiples of the step. For interval 2 with minimum 3, 3 % 2 = 1
            // gives offset -1. Steps of 5 and above all align to 5. A negative remainder leaves
            // the offset unchanged, and so does an interval of 1.
            if (interval == 2)
            {
                wWxv = System.Math.Round(chtPointPick.ChartAreas[0].AxisX.Minimum % 2, 0, System.MidpointRounding.AwayFromZero);

                if (wWxv > 0)
                {
                    chtPointPick.ChartAreas[0].AxisX.IntervalOffset = -wWxv;
                }
                else if (wWxv == 0)
                {
                    chtPointPick.ChartAreas[0].AxisX.IntervalOffset = 0;
                }
            }
            else if (interval >= 5)
            {

                wWxv = System.Math.Round(chtPointPick.ChartAreas[0].AxisX.Minimum % 5, 0, System.MidpointRounding.AwayFromZero);

                if (wWxv > 0)
                {
                    chtPointPick.ChartAreas[0].AxisX.IntervalOffset = -wWxv;
                }
                else if (wWxv == 0)
                {
                    chtPointPick.ChartAreas[0].AxisX.IntervalOffset = 0;
                }
            }





            // The end index of the shown plots is clamped to the plot count. For example, start 8
            // with m_iMainPlotMax 5 and 10 plots gives 10.
            wMaxIdx = m_iShowMainChIndex + m_iMainPlotMax;
            if (wMaxIdx > m_arrPlotData.Count)
            {
                wMaxIdx = m_arrPlotData.Count;
            }
            // Y extremes of the picked points over the shown plots only, with log scaling off.
            m_cPointData.GetMaxMinValue(false, m_iShowMainChIndex, wMaxIdx, ref wMaxXv, ref wMinXv);


            wMinMax = wMaxXv - wMinXv;
            // The rounding factor is ten times the factor for the data span, so the bounds keep
            // one more digit than the span needs.
            wDw = GetDecimalPlases(wMinMax) * 10;
            yMin = System.Math.Floor(wMinXv * wDw) / wDw;
            yMax = System.Math.Ceiling(wMaxXv * wDw) / wDw;



            // The starting step from getIntervalMaxMin is scaled by 1, 2, 5, 10, 20 and so on
            // until the range holds at most 5 steps. Range 1.3 with step 0.1 gives 13 and then
            // 6.5, so 0.5 is chosen. The step never shrinks below the starting one.
            interval = clsCommonUtil.getIntervalMaxMin(yMax, yMin);

            wDw = interval;
            i = 0;
            j = 0;
            bLoop = true;
            while (bLoop == true)
            {
                wDw = interval * arrRange[i] * System.Math.Pow(10, j);
                wDw = clsCommonUtil.correctErrorValue(wDw);
                if (clsCommonUtil.correctErrorValue((yMax - yMin) / wDw) > 5)
                {
                    i++;
                    if (i >= arrRange.Length)
                    {
                        i = 0;
                        j++;
                    }
                }
                else
                {
                    interval = wDw;
                    bLoop = false;
                }
            }
            chtPointPick.ChartAreas[0].AxisY.Interval = interval;


            // Headroom above the maximum is two intervals, or one when the range spans fewer than
            // 3. For example, 1.3 / 0.5 = 2.6 gives one interval.
            wDw1 = 2;
            if (((yMax - yMin) / interval) < 3)
            {
                wDw1 = 1;
            }

            // Flat data at zero gets a fixed 0 to 1 axis with step 1. Flat non-zero data uses the
            // rounded bounds without headroom. If the maximum is below the minimum, the Y bounds
            // are left as they were.
            if (wMaxXv == wMinXv)
            {
                if (wMaxXv == 0)
                {
                    chtPointPick.ChartAreas[0].AxisY.Minimum = 0;
                    chtPointPick.ChartAreas[0].AxisY.Maximum = 1;
                    chtPointPick.ChartAreas[0].AxisY.Interval = 1;
                }
                else
                {
                    chtPointPick.ChartAreas[0].AxisY.Minimum = yMin;
                    chtPointPick.ChartAreas[0].AxisY.Maximum = yMax;
                }
            }
            else if (wMaxXv > wMinXv)
            {
                chtPointPick.ChartAreas[0].AxisY.Minimum = yMin;
                chtPointPick.ChartAreas[0].AxisY.Maximum = yMax + (interval * wDw1);
            }

            chtPointPick.ChartAreas[0].AxisY.Crossing = chtPointPick.ChartAreas[0].AxisY.Minimum;
            wXV = clsCommonUtil.getOffsetValue(chtPointPick.ChartAreas[0].AxisY.Interval, chtPointPick.ChartAreas[0].AxisY.Minimum);
            chtPointPick.ChartAreas[0].AxisY.IntervalOffset = -wXV;
            chtPointPick.ChartAreas[0].AxisY.MinorGrid.Enabled = false;

            // When fewer than two whole intervals fit between the bounds, a minor grid at one
            // fifth of the interval is turned on and offset from the minimum the same way as the
            // major ticks.
            if ((int)((chtPointPick.ChartAreas[0].AxisY.Maximum - chtPointPick.ChartAreas[0].AxisY.Minimum) / interval) < 2)
            {
                chtPointPick.ChartAreas[0].AxisY.MinorGrid.Enabled = true;
                chtPointPick.ChartAreas[0].AxisY.MinorGrid.Interval = chtPointPick.ChartAreas[0].AxisY.Interval / 5;
                wXV = clsCommonUtil.getOffsetValue(chtPointPick.ChartAreas[0].AxisY.MinorGrid.Interval, chtPointPick.ChartAreas[0].AxisY.Minimum);
                chtPointPick.ChartAreas[0].AxisY.MinorGrid.IntervalOffset = -wXV;
            }


            // Labels are built only after the bounds, interval and offset are final, because
            // SetPointPickLabelY reads them from the axis.
            SetPointPickLabelY(false);

            if (m_bTransmittanceEnable == true)
            {
                // Transmittance extremes over the same plot range feed the secondary axis.
                m_cPointData.GetMaxMinTransmittance(m_iShowMainChIndex, wMaxIdx, ref wMaxXv, ref wMinXv);

                wMinMax = wMaxXv - wMinXv;
                // Unlike the primary Y axis, this factor is not multiplied by 10, and there is no
                // special case for flat data.
                wDw = GetDecimalPlases(wMinMax);
                yMin = System.Math.Floor(wMinXv * wDw) / wDw;
                yMax = System.Math.Ceiling(wMaxXv * wDw) / wDw;

                interval = clsCommonUtil.getIntervalMaxMin(yMax, yMin);

                wDw = interval;
                i = 0;
                j = 0;
                bLoop = true;
                while (bLoop == true)
                {
                    wDw = interval * arrRange[i] * System.Math.Pow(10, j);
                    wDw = clsCommonUtil.correctErrorValue(wDw);
                    if (((yMax - yMin) / wDw) > 5)
                    {
                        i++;
                        if (i >= arrRange.Length)
                        {
                            i = 0;
                            j++;
                        }
                    }
                    else
                    {
                        interval = wDw;
                        bLoop = false;
                    }
                }

                // Same headroom rule as the primary axis: two intervals, or one when the range
                // spans fewer than 3.
                wDw1 = 2;
                if (((yMax - yMin) / interval) < 3)
                {
                    wDw1 = 1;
                }


                chtPointPick.ChartAreas[0].AxisY2.Interval = interval;
                chtPointPick.ChartAreas[0].AxisY2.Minimum = yMin;
                chtPointPick.ChartAreas[0].AxisY2.Maximum = yMax + (interval * wDw1);

                chtPointPick.ChartAreas[0].AxisY2.Crossing = chtPointPick.ChartAreas[0].AxisY2.Minimum;

                wXV = clsCommonUtil.getOffsetValue(chtPointPick.ChartAreas[0].AxisY2.Interval, chtPointPick.ChartAreas[0].AxisY2.Minimum);
                chtPointPick.ChartAreas[0].AxisY2.IntervalOffset = -wXV;
                chtPointPick.ChartAreas[0].AxisY2.MinorGrid.Enabled = false;

                // Same minor-grid rule as the primary Y axis, applied to Y2.
                if ((int)((chtPointPick.ChartAreas[0].AxisY2.Maximum - chtPointPick.ChartAreas[0].AxisY2.Minimum) / interval) < 2)
                {
                    chtPointPick.ChartAreas[0].AxisY2.MinorGrid.Enabled = true;
                    chtPointPick.ChartAreas[0].AxisY2.MinorGrid.Interval = chtPointPick.ChartAreas[0].AxisY2.Interval / 5;
                    wXV = clsCommonUtil.getOffsetValue(chtPointPick.ChartAreas[0].AxisY2.MinorGrid.Interval, chtPointPick.ChartAreas[0].AxisY2.Minimum);
                    chtPointPick.ChartAreas[0].AxisY2.MinorGrid.IntervalOffset = -wXV;
                }


                SetPointPickLabelY(true);
            }

        }

        private void LockControl(bool bLock)
        {

            // Passing true disables and false re-enables the setting panels, the point entry, the
            // graph switch, the file grid, the paging labels and the point-pick chart.
            pnlMainSetting.Enabled = !bLock;
            pnlSlope.Enabled = !bLock;
            btnOpenSetting.Enabled = !bLock;

            ckbLogX.Enabled = !bLock;
            ckbLogY.Enabled = !bLock;

            btnSetPoint.Enabled = !bLock;
            ntbPoint.Enabled = !bLock;

            pnlGraphSwitch.Enabled = !bLock;

            // The output buttons are touched only outside monitor mode, so in monitor mode they
            // keep whatever state they had.
            if (m_bMonitor == false)
            {
                btnOutput.Enabled = !bLock;
                btn3dOutput.Enabled = !bLock;
            }

            dgvFileList.Enabled = !bLock;

            lblMainNext.Enabled = !bLock;
            lblMainPrev.Enabled = !bLock;

            chtPointPick.Enabled = !bLock;

            // The immediate repaint makes the locked or unlocked state visible before any long
            // work that follows on the same thread.
            this.Refresh();
        }

        // Chart 目盛数値の調整
        private void SetChartMainLabelX()
        {
            // Labels run from index min/interval to max/interval, each truncated toward zero. Both
            // indices stay 0 when checkDoubleValueEnable rejects the bound or the interval.
            chtMain.ChartAreas[0].AxisX.CustomLabels.Clear();

            double xMin = chtMain.ChartAreas[0].AxisX.Minimum;
            double xMax = chtMain.ChartAreas[0].AxisX.Maximum;
            double xInterval = chtMain.ChartAreas[0].AxisX.Interval;

            string wStrX = "";
            CustomLabel wCusLabel = null;
            double wRangeMin = 0;
            double wRangeMax = 0;

            int iMin = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMin) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                iMin = (int)(xMin / xInterval);
            }

            int iMax = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMax) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                iMax = (int)(xMax / xInterval);
            }

            for (int i = iMin; i <= iMax; i++)
            {
                // In log mode the label text is the index itself, placed at i ± 0.5, rather than i
                // × interval.
                if (m_bLogX == true)
                {
                    wStrX = i.ToString();

                    wRangeMin = i - 0.5;
                    wRangeMax = i + 0.5;
                }
                else
                {
                    // In linear mode each label shows i × interval over a fixed ±0.5 band.
                    // Interval 10 over 0 to 30 gives labels 0, 10, 20 and 30.
                    wStrX = (i * xInterval).ToString();
                    wRangeMin = (i * xInterval) - 0.5;
                    wRangeMax = (i * xInterval) + 0.5;
                }


                wCusLabel = new CustomLabel();
                wCusLabel.Text = wStrX;

                wCusLabel.FromPosition = wRangeMin;
                wCusLabel.ToPosition = wRangeMax;

                wCusLabel.RowIndex = 0;
                wCusLabel.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisX.CustomLabels.Add(wCusLabel);
            }

        }

        private void SetChartMainLabelY()
        {
            chtMain.ChartAreas[0].AxisY.CustomLabels.Clear();

            double xMin = chtMain.ChartAreas[0].AxisY.Minimum;
            double xMax = chtMain.ChartAreas[0].AxisY.Maximum;
            // The interval is recomputed from the bounds instead of read from the axis.
            double xInterval = clsCommonUtil.getIntervalMaxMin(xMax, xMin);


            string wStrX = "";
            CustomLabel wCusLabel = null;
            double wRangeMin = 0;
            double wRangeMax = 0;

            int iMin = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMin) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                // Ceiling and Floor keep every label inside the bounds. Min 0.3 and max 2.7 with
                // interval 1 give the labels 1 and 2.
                iMin = (int)System.Math.Ceiling(xMin / xInterval);
            }

            int iMax = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMax) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                iMax = (int)System.Math.Floor(xMax / xInterval);
            }

            for (int i = iMin; i <= iMax; i++)
            {
                wStrX = "";

                double wVal = (i * xInterval);
                wStrX = wVal.ToString();

                wRangeMin = wVal - 0.5;
                wRangeMax = wVal + 0.5;

                wCusLabel = new CustomLabel();
                wCusLabel.Text = wStrX;

                wCusLabel.FromPosition = wRangeMin;
                wCusLabel.ToPosition = wRangeMax;

                wCusLabel.RowIndex = 0;
                wCusLabel.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisY.CustomLabels.Add(wCusLabel);


            }

        }


        /// <summary>
        /// bY2 chooses the transmittance axis (Y2) or the intensity axis (Y). Both are labeled from
        /// the axis's own bounds and interval.
        /// </summary>
        private void SetPointPickLabelY(bool bY2)
        {
            double xMin = 0;
            double xMax = 0;
            double xInterval = 0;
            string strYTitle = "";

            if (bY2 == true)
            {

                chtPointPick.ChartAreas[0].AxisY2.CustomLabels.Clear();

                xMin = chtPointPick.ChartAreas[0].AxisY2.Minimum;
                xMax = chtPointPick.ChartAreas[0].AxisY2.Maximum;
                xInterval = chtPointPick.ChartAreas[0].AxisY2.Interval;

                strYTitle = "Transmittance";
            }
            else
            {
                chtPointPick.ChartAreas[0].AxisY.CustomLabels.Clear();

                xMin = chtPointPick.ChartAreas[0].AxisY.Minimum;
                xMax = chtPointPick.ChartAreas[0].AxisY.Maximum;
                xInterval = chtPointPick.ChartAreas[0].AxisY.Interval;

                strYTitle = "I";
            }

            string wStrX = "";
            CustomLabel wCusLabel = null;
            double wRangeMin = 0;
            double wRangeMax = 0;

            int iMin = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMin) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                iMin = (int)(xMin / xInterval);
            }

            int iMax = 0;
            if ((clsCommonUtil.checkDoubleValueEnable(xMax) == true) && (clsCommonUtil.checkDoubleValueEnable(xInterval) == true))
            {
                iMax = (int)(xMax / xInterval);
            }

            // The number of decimals shown comes from the magnitude of the interval's decimal
            // place, so every label uses the same precision.
            string wFormatStr = clsCommonUtil.getFormatToString((int)System.Math.Abs((double)clsCommonUtil.getDecimalPlaceToValue(xInterval)));

            // Walks from iMin to iMax. Each value is passed through correctErrorValue before
            // formatting, and each label spans half an interval on either side so neighbouring
            // labels do not overlap.
            for (int i = 0; i <= iMax - iMin; i++)
            {
                double wVal = ((i + iMin) * xInterval);
                wVal = clsCommonUtil.correctErrorValue(wVal);
                wStrX = wVal.ToString(wFormatStr);

                wRangeMin = wVal - (xInterval / 2);
                wRangeMax = wVal + (xInterval / 2);

                wCusLabel = new CustomLabel();
                wCusLabel.Text = wStrX;

                wCusLabel.FromPosition = wRangeMin;
                wCusLabel.ToPosition = wRangeMax;

                wCusLabel.RowIndex = 0;
                wCusLabel.LabelMark = LabelMarkStyle.None;

                if (bY2 == true)
                {
                    chtPointPick.ChartAreas[0].AxisY2.CustomLabels.Add(wCusLabel);
                    // The axis title is set inside the loop, so it is set only when at least one
                    // label is produced.
                    chtPointPick.ChartAreas[0].AxisY2.Title = strYTitle;
                }
                else
                {
                    chtPointPick.ChartAreas[0].AxisY.CustomLabels.Add(wCusLabel);
                    chtPointPick.ChartAreas[0].AxisY.Title = strYTitle;
                }
            }
        }



        #region // Plot Point List
        private void SelectPlot(int iIdx, bool bSelectOn)
        {

        }

        private int GetRamdomInt(int iRange = 0)
        {
            // An iRange of 0 falls back to NUM_CHT_MAIN_STEP.
            int iRa = 0;
            if (iRange == 0)
            {
                iRa = NUM_CHT_MAIN_STEP;
            }
            else
            {
                iRa = iRange;
            }

            Random wRnd = new Random();
            int wValue = 0;
            // Sums iRa remainders of Next() and then takes the remainder again. For a non-zero
            // range the result lies from 0 up to |iRa| - 1.
            for (int i = 0; i < iRa; i++)
            {
                int wValue1 = (int)System.Math.Abs(wRnd.Next() % iRa);
                wValue += wValue1;
            }


            return (int)System.Math.Abs(wValue % iRa);
        }

        private void GetThinningOutParam(int iLineCount, int iShowPlot, ref int retX, ref int retZ)
        {
            // Both outputs are set to 1 whatever counts are passed in.
            retX = 1;
            retZ = 1;
        }

        #endregion


        #endregion


    }
}
