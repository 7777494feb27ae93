/*
 * Draws the viewer's two charts from the loaded plot files and keeps the detail labels in step
 * with them. SetFileList sorts and registers the files and resets the selection. SetData then
 * fills the grid, rebuilds the point-pick chart (per-entry Col2 and transmittance against Id) and
 * the main chart (one thinned line series per entry in m_stShowMainRange), and refreshes the info
 * labels. DrawMain sets m_cMainYRange before building any series, and the thinning flags read that
 * range, so that step must stay ahead of the series loop. SelectIndexControl updates the detail
 * box and overlays single-point highlight series on the point-pick chart, which DrawPointPick
 * removes whenever it clears that chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using clsImgAggrPrj;
using GraphMove;

namespace PointPickViewer
{
    public partial class fmMain : Form
    {
        #region main
        /// <summary>
        /// Rebuilds the main chart from scratch. The Y range is computed over the entries from
        /// m_iShowMainChIndex up to m_iMainPlotMax further, while the drawn series come from
        /// m_stShowMainRange. An exception inside leaves an empty chart and a log entry instead of
        /// propagating, and the labels at the end are refreshed even when there is no data.
        /// </summary>
        private void DrawMain()
        {
            // Start our stopwatch
            Stopwatch sWatch = new Stopwatch();
            sWatch.Start();

            // Paired with the EndUpdate call after the try block; the catch swallows drawing
            // exceptions, so EndUpdate is still reached.
            clsGuiUtil.BeginUpdate(chtMain);
            chtMain.Series.Clear();

            // NaN on an axis Maximum, Minimum or Interval puts the chart back on automatic
            // scaling, so limits from an earlier draw do not carry over.
            chtMain.ChartAreas[0].AxisX.Maximum = double.NaN;
            chtMain.ChartAreas[0].AxisX.Minimum = double.NaN;
            chtMain.ChartAreas[0].AxisX.Interval = double.NaN;

            chtMain.ChartAreas[0].AxisY.Maximum = double.NaN;
            chtMain.ChartAreas[0].AxisY.Minimum = double.NaN;
            chtMain.ChartAreas[0].AxisY.Interval = double.NaN;


            // With no target entries the chart is left empty, but the log checkboxes and labels
            // below are still refreshed.
            if (GetTargetPlotDataNum() > 0)
            {
                try
                {
                    int iStart = m_iShowMainChIndex;
                    // The scanned window is [iStart, iLast), capped by the entry count and, when
                    // positive, by m_stMainLimitRangeIndex.Max. Example: 10 entries, start 12 and
                    // plot max 5 give iLast 17, capped to 10.
                    int iLast = m_iShowMainChIndex + m_iMainPlotMax;
                    if (iLast >= m_arrPlotData.Count)
                    {
                        iLast = m_arrPlotData.Count;
                    }

                    if (m_stMainLimitRangeIndex.Max > 0 )
                    {
                        if(iLast > m_stMainLimitRangeIndex.Max)
                        {
                            iLast = m_stMainLimitRangeIndex.Max;
                        }
                    }

                    // An empty window becomes the single last entry, and the stored start index
                    // moves to iLast; continuing the example, m_iShowMainChIndex becomes 10 and
                    // iStart 9.
                    if (iStart >= iLast)
                    {
                        m_iShowMainChIndex = iLast;
                        iStart = iLast - 1;
                    }

                    // Defaults to the first entry's full point count and is replaced below by its
                    // count inside the X range when that range is usable.
                    int iMaxDataNum = m_arrPlotData[0].arrData.Length;
                    int iHeightStep, iHeightStepHalf;

                    // An X range with an end rejected by checkDoubleValueEnable is refilled from
                    // all data through GetAllRangeX; if that fails the range stays unusable, and
                    // GetSeriesMainData then treats X as unbounded.
                    if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Min) || !clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Max))
                    {
                        double dMin = 0;
                        double dMax = 0;
                        if (GetAllRangeX(ref dMin, ref dMax))
                        {
                            m_cMainXRange = new clsDblRange(dMin, dMax);
                        }
                    }
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Min) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Max))
                    {
                        iMaxDataNum = m_arrPlotData[0].GetCountRangeX(m_cMainXRange);
                    }
                    // Must run before the series loop: it sets m_cMainYRange, whose Max
                    // GetNonThinningOutFlg compares against, and m_cMainColorRange. Its false
                    // return is ignored, which leaves a NaN Y range when no valid values exist.
                    GetDataMaxMinValue(iStart, iLast, m_cMainXRange, ref m_cMainYRange);

                    iHeightStep = 1;
                    iHeightStepHalf = 1;
                    // iAreaNum is Max minus Min of the show range, one less than its entry count;
                    // both steps start at 1 and are then overwritten by GetThinningOutParam.
                    int iAreaNum = m_stShowMainRange.Max - m_stShowMainRange.Min;
                    GetThinningOutParam(iMaxDataNum, iAreaNum, ref iHeightStep, ref iHeightStepHalf);

                    int iDepth = 300;
                    int iGapDepth = CHART_MAIN_GAPDEPTH;
                    chtMain.ChartAreas[0].Area3DStyle.PointDepth = iDepth;
                    chtMain.ChartAreas[0].Area3DStyle.PointGapDepth = iGapDepth;

                    // One remainder is drawn for the whole pass, and only entries whose index
                    // modulo iHeightStepHalf matches it get a series. Example: step 3 and
                    // remainder 1 over indices 10 down to 0 keep 10, 7, 4 and 1.
                    int iBaseRandomRemainder = GetRamdomInt(iHeightStepHalf);
                    bool bAtention = false;
                    List<string> arrAtentionName = new List<string>();

                    int iTotalPoint = 0;

                    // Walks the show range downward with both ends inclusive and indexes
                    // m_arrPlotData directly, so an index outside the entry list throws and ends
                    // the draw through the catch.
                    for (int idx = m_stShowMainRange.Max; idx >= m_stShowMainRange.Min; idx--)
                    {
                        if (idx % iHeightStepHalf == iBaseRandomRemainder)
                        {
                            // A fresh per-series remainder and step go along with the log flags;
                            // the returned point count excludes thinned and invalid points.
                            int iRandomRemainder = GetRamdomInt(iHeightStep);
                            bool bTargetAtention = false;
                            int iPointNum = 0;
                            Series cTargetSerise = GetSeriesMainData(idx, m_bLogX, m_bLogY, iRandomRemainder, iHeightStep, ref bTargetAtention, ref iPointNum);
                            chtMain.Series.Add(cTargetSerise);
                            if (bTargetAtention)
                            {
                                // Once any series reports too many invalid points the warning
                                // stays raised for the rest of the pass, and each flagged series
                                // name is collected for the panel.
                                bAtention = bTargetAtention;
                                arrAtentionName.Add(cTargetSerise.Name);
                            }
                            iTotalPoint += iPointNum;
                        }
                    }

                    // The warning panel is only shown here; this method never hides it.
                    if (bAtention)
                    {
                        string strMsg = "These graphs contain many invalid data.";
                        pnlAtention_SetVisible(true, strMsg, arrAtentionName.ToArray());
                    }

                    SetChartMainLabel();

                    lblTotalPoint_SetText(iTotalPoint);
                }
                catch (Exception ex)
                {
                    // Series added before the failure are discarded so that a half-built chart is
                    // not shown; the log records the start index and the entry count at that
                    // moment.
                    chtMain.Series.Clear();
                    {
                        string strLog = "DrawMain Err: ";
                        strLog += ex.Message;
                        txtLog_SetLog(strLog);
                        strLog = " - m_iShowMainChIndex: " + m_iShowMainChIndex.ToString();
                        txtLog_SetLog(strLog);
                        strLog = " - m_arrPlotData.Count: " + m_arrPlotData.Count.ToString();
                        txtLog_SetLog(strLog);
                    }
                }
            }

            clsGuiUtil.EndUpdate(chtMain);

            // The handler is detached while syncing, because setting Checked to a different value
            // raises CheckedChanged and would run ckbLogX_CheckedChanged again.
            if (m_bLogX != ckbLogX.Checked)
            {
                ckbLogX.CheckedChanged -= new System.EventHandler(ckbLogX_CheckedChanged);
                ckbLogX.Checked = m_bLogX;
                ckbLogX.CheckedChanged += new System.EventHandler(ckbLogX_CheckedChanged);
            }
            // Same detach, set and reattach sequence for the Y checkbox.
            if (m_bLogY != ckbLogY.Checked)
            {
                ckbLogY.CheckedChanged -= new System.EventHandler(ckbLogY_CheckedChanged);
                ckbLogY.Checked = m_bLogY;
                ckbLogY.CheckedChanged += new System.EventHandler(ckbLogY_CheckedChanged);
            }

            // These labels are refreshed whether or not drawing succeeded.
            lblRangeX_SetText(m_cMainXRange, false);
            lblPlotMax_SetText(m_iMainPlotMax);
            lblDisplayRange_SetText(m_stMainLimitRangeIndex);

            // Stop our stopwatch
            sWatch.Stop();
            string strTime = string.Format("DrawMain: {0:0.### s}", sWatch.ElapsedMilliseconds / 1000.0);
            sWatch = null;

        }
        #endregion main

        #region PointPick
        /// <summary>
        /// Rebuilds the point-pick chart: a Col2 series and a transmittance series, each enabled by
        /// its own m_emGraphSwitch flag, with X limits tied to the Ids at the ends of the main show
        /// range. Legends are cleared and rebuilt together with the series.
        /// </summary>
        private void DrawPointPick()
        {
            // Start our stopwatch
            Stopwatch sWatch = new Stopwatch();
            sWatch.Start();

            clsGuiUtil.BeginUpdate(chtPointPick);

            // Clearing the series here also drops the ActivePointPick and ActiveTransmittance
            // highlights that SelectPoint adds.
            chtPointPick.Series.Clear();
            chtPointPick.Legends.Clear();

            // Only the Y axis returns to automatic scaling; the X limits are set explicitly below
            // once the series are built.
            chtPointPick.ChartAreas[0].AxisY.Maximum = double.NaN;
            chtPointPick.ChartAreas[0].AxisY.Minimum = double.NaN;
            chtPointPick.ChartAreas[0].AxisY.Interval = double.NaN;
            

            // Nested guards: plot data present, at least one target entry, and a non-empty point
            // array whose first element has Data. If any of them fails, the chart stays cleared.
            if (m_arrPlotData != null)
            {
                if (GetTargetPlotDataNum() > 0)
                {
                    if (m_cPointData.arrData != null)
                    {
                        if (m_cPointData.arrData.Length > 0)
                        {
                            if (m_cPointData.arrData[0].Data != null)
                            {
                                try
                                {
                                    // The switch is a flag set and each series is tested on its
                                    // own, so both, one or neither series can appear.
                                    if ((m_emGraphSwitch & emGraphSwitch.g_PointPick) > 0)
                                    {
                                        Series cTargetSerise = GetSeriesPointPickData(m_cPointData);
                                        cTargetSerise.IsVisibleInLegend = true;
                                        chtPointPick.Series.Add(cTargetSerise);
                                    }

                                    if ((m_emGraphSwitch & emGraphSwitch.g_Transmittance) > 0)
                                    {
                                        Series cTargetSerise = GetSeriesTransmittance(m_cPointData);
                                        cTargetSerise.IsVisibleInLegend = true;
                                        chtPointPick.Series.Add(cTargetSerise);
                                    }

                                    // X limits come from the Ids of the entries at the show range
                                    // ends; an index outside m_arrPlotData throws and is reported
                                    // through the catch.
                                    chtPointPick.ChartAreas[0].AxisX.Maximum = m_arrPlotData[m_stShowMainRange.Max].Id;
                                    chtPointPick.ChartAreas[0].AxisX.Minimum = m_arrPlotData[m_stShowMainRange.Min].Id;

                                    SetChartPointPickLabel();

                                    GetPlotExAreaSize();

                                    // One legend per series, named after that series and docked to
                                    // the first chart area.
                                    for (int iIndex = 0; iIndex < chtPointPick.Series.Count; iIndex++)
                                    {
                                        Legend legend = new Legend(chtPointPick.Series[iIndex].Name);
                                        legend.Position.Auto = true;
                                        legend.DockedToChartArea = chtPointPick.ChartAreas[0].Name;
                                        legend.TableStyle = LegendTableStyle.Wide;
                                        chtPointPick.Legends.Add(legend);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors here go to clsCommonUtil.showMsg, whereas DrawMain
                                    // writes its errors to the log.
                                    clsCommonUtil.showMsg(ex.Message);
                                }
                            }
                        }
                    }
                }
            }

            clsGuiUtil.EndUpdate(chtPointPick);


            sWatch.Stop();
            string strTime = string.Format("DrawPointPick: {0:0.### s}", sWatch.ElapsedMilliseconds / 1000.0);
            sWatch = null;

        }
        #endregion PointPick

        #region main(sub routine)
        /// <summary>
        /// Scans entries [iStartIndex, iLastIndex) for the largest and smallest displayed Y inside
        /// cRangeX and returns true only when both were found. In linear mode the minimum is forced
        /// to 0; in log mode the Y range stays in log units while m_cMainColorRange is converted
        /// back to linear.
        /// </summary>
        private bool GetDataMaxMinValue(int iStartIndex, int iLastIndex, clsDblRange cRangeX, ref clsDblRange retRangeY)
        {
            bool ret = false;

            // A failed scan leaves the caller with a NaN range instead of its previous value.
            retRangeY = new clsDblRange(double.NaN, double.NaN);
            if (m_arrPlotData.Count > 0)
            {
                // Sentinels at the extremes of double; the final check below uses them to tell
                // whether any entry supplied a value.
                double dMaxVal = double.MinValue;
                double dMinVal = double.MaxValue;

                // Only the upper bound is clamped; iStartIndex is used as given.
                if (iLastIndex > m_arrPlotData.Count)
                {
                    iLastIndex = m_arrPlotData.Count;
                }
                for (int i = iStartIndex; i < iLastIndex; i++)
                {
                    double dTmpMaxVal = 0;
                    double dTmpMinVal = 0;

                    double dTmpMaxLogVal = 0;
                    double dTmpMinLogVal = 0;

                    // This call uses the current log setting, and its results feed the comparisons
                    // below.
                    m_arrPlotData[i].GetMaxMinValue(m_bLogY, false, cRangeX, ref dTmpMaxVal, ref dTmpMinVal);
                    m_arrPlotData[i].GetMaxMinValue(false, false, cRangeX, ref dTmpMaxLogVal, ref dTmpMinLogVal);

                    // Values rejected by checkDoubleValueEnable are skipped, so one bad entry does
                    // not spoil the range.
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dTmpMaxVal))
                    {
                        if (dMaxVal < dTmpMaxVal)
                        {
                            dMaxVal = dTmpMaxVal;
                        }
                    }
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dTmpMinVal))
                    {
                        if (dMinVal > dTmpMinVal)
                        {
                            dMinVal = dTmpMinVal;
                        }
                    }
                }
                // Both values must pass the check and differ from their sentinels, which shows
                // that at least one max and one min were taken.
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMaxVal) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMinVal) && !dMaxVal.Equals(double.MinValue) && !dMinVal.Equals(double.MaxValue))
                {
                    // Linear mode pins the range to start at zero, so Y and color both span 0 to
                    // max.
                    if (!m_bLogY)
                    {
                        dMinVal = 0;
                        m_cMainColorRange = new clsDblRange(dMinVal, dMaxVal);
                    }
                    else
                    {
                        // Log mode keeps Y in log units and color in linear units. Example: a log
                        // min of -1 and a max of 3 give Y -1 to 3 and color 0.1 to 1000.
                        m_cMainColorRange = new clsDblRange(Math.Pow(10, dMinVal), Math.Pow(10, dMaxVal));
                    }
                    retRangeY = new clsDblRange(dMinVal, dMaxVal);
                    ret = true;

                }
            }

            return ret;
        }

        #endregion main(sub routine)

        #region "Tool Strip"
        /// <summary>
        /// Replaces the highlight on the point-pick chart. The previous ActivePointPick and
        /// ActiveTransmittance series and legends are removed first; then, if bSelectOn is set and
        /// idx is non-negative, one marked point is added for each enabled graph. idx counts only
        /// PlotFlg entries. Errors come back in retErr instead of being thrown.
        /// </summary>
        private void SelectPoint(int idx, bool bSelectOn, ref string retErr)
        {
            retErr = "";

            // An empty point array returns before the removals, so any old highlight stays in
            // place.
            if (m_cPointData.arrData.Length == 0) { return; }

            // IndexOf returns -1 when the name is absent, so removal is skipped on first use;
            // removing first stops repeated selections from adding a second series with the same
            // name.
            int iIndex = chtPointPick.Series.IndexOf("ActivePointPick");
            if (iIndex >= 0)
            {
                chtPointPick.Series.RemoveAt(iIndex);
            }
            iIndex = chtPointPick.Legends.IndexOf("ActivePointPick");
            if (iIndex >= 0)
            {
                chtPointPick.Legends.RemoveAt(iIndex);
            }
            iIndex = chtPointPick.Series.IndexOf("ActiveTransmittance");
            if (iIndex >= 0)
            {
                chtPointPick.Series.RemoveAt(iIndex);
            }
            iIndex = chtPointPick.Legends.IndexOf("ActiveTransmittance");
            if (iIndex >= 0)
            {
                chtPointPick.Legends.RemoveAt(iIndex);
            }

            int iId = -1;
            double dCol1 = 0;
            double dCol2 = 0;
            double dTransmittance = 0;
            try
            {
                // With bSelectOn false or a negative idx, the method only clears the highlight.
                if (bSelectOn)
                {
                    if (idx >= 0)
                    {
                        // When idx has no PlotFlg match, the defaults come back and the point-pick
                        // highlight is drawn at X -1, Y 0.
                        GetPlotPointData(idx, ref iId, ref dCol1, ref dCol2, ref dTransmittance);
                        if ((m_emGraphSwitch & emGraphSwitch.g_PointPick) > 0)
                        {
                            Series cTargetSerise = new Series();
                            cTargetSerise.YAxisType = AxisType.Primary;
                            cTargetSerise.Name = "ActivePointPick";
                            cTargetSerise.Legend = "";
                            cTargetSerise.IsVisibleInLegend = false;
                            cTargetSerise.Color = System.Drawing.Color.Lime;
                            // A single point on the primary axis at the entry's Id and Col2, which
                            // lines it up with the PointPick series.
                            cTargetSerise.Points.AddXY(iId, dCol2);
                            cTargetSerise.ChartType = SeriesChartType.Line;
                            cTargetSerise.MarkerStyle = MarkerStyle.Circle;
                            cTargetSerise.MarkerSize = 8;
                            chtPointPick.Series.Add(cTargetSerise);
                        }

                        if ((m_emGraphSwitch & emGraphSwitch.g_Transmittance) > 0)
                        {
                            // The transmittance highlight is skipped for zero or negative values,
                            // a case that also covers an unmatched idx.
                            if (dTransmittance > 0)
                            {
                                Series cTargetSerise = new Series();
                                cTargetSerise.YAxisType = AxisType.Secondary;
                                cTargetSerise.Name = "ActiveTransmittance";
                                cTargetSerise.Legend = "";
                                cTargetSerise.IsVisibleInLegend = false;
                                cTargetSerise.Color = System.Drawing.Color.Magenta;
                                cTargetSerise.Points.AddXY(iId, dTransmittance);
                                cTargetSerise.ChartType = SeriesChartType.Line;
                                cTargetSerise.MarkerStyle = MarkerStyle.Circle;
                                cTargetSerise.MarkerSize = 8;
                                chtPointPick.Series.Add(cTargetSerise);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retErr = ex.Message;
            }

        }

        /// <summary>
        /// Fills in the Id, both columns and the transmittance of the idx-th PlotFlg entry, or -1
        /// and zeros when there is no such entry.
        /// </summary>
        private void GetPlotPointData(int idx, ref int retId, ref double retCol1, ref double retCol2, ref double retTransmittance)
        {
            retId = -1;
            retCol1 = 0;
            retCol2 = 0;
            retTransmittance = 0;

            int iPoint = GetPlotPointArrayIndex(idx);
            if (iPoint >= 0)
            {
                retId = m_cPointData.arrData[iPoint].Id;
                retCol1 = m_cPointData.arrData[iPoint].Data.Col1;
                retCol2 = m_cPointData.arrData[iPoint].Data.Col2;
                retTransmittance = m_cPointData.arrData[iPoint].Transmittance;
            }
        }

        #endregion "Tool Strip"


        /// <summary>
        /// Loads a new file list: shows a busy panel, locks the controls, sorts and registers the
        /// files, resets the selection and redraws. RowEnter is detached so that refilling the grid
        /// does not trigger selection handling halfway through the load.
        /// </summary>
        private void SetFileList(string[] arrFileList)
        {
            pnlAction_SetVisible(true, "Drawing ...");
            LockControl(true);

            dgvFileList.RowEnter -= new DataGridViewCellEventHandler(this.dgvFileList_RowEnter);

            List<string> arrSortFileList = new List<string>();
            string strErr = "";
            // A sort failure is shown to the user, and the lock and panel are undone before
            // returning.
            if (!clsCommonUtil.sortList(arrFileList, ref arrSortFileList, ref strErr))
            {
                clsCommonUtil.showMsg(strErr);
                LockControl(false);
                pnlAction_SetVisible(false);
                return;
            }

            if (EntryPlotFileList(arrSortFileList.ToArray()))
            {
                // Selection state is reset before drawing so that indices left over from the
                // previous files are not reused.
                m_bSelectPlotOn = false;
                m_iSelectBefIndex = -1;

                // The show range must be set before SetData, because both chart builders index
                // m_arrPlotData through m_stShowMainRange.
                SetShowRangeIndex(0);

                SetPointData();

                SetData();

                dgvFileList.RowEnter += new DataGridViewCellEventHandler(this.dgvFileList_RowEnter);

                string strLog = "";
                strLog = "FileEntry --> ";
                strLog = strLog + "Pt=" + m_dPoint.ToString() + ", File=" + m_arrPlotData.Count.ToString() + "\r\n";
                txtLog_SetLog(strLog);
            }

            // Every return path out of this method, successful load or not, undoes the lock and
            // hides the busy panel.
            LockControl(false);
            pnlAction_SetVisible(false);
        }

        /// <summary>
        /// Does nothing when there are no entries or the first entry has no points. Otherwise it
        /// redraws the grid, the point-pick chart and the main chart in that order, then refreshes
        /// the info labels and clears the detail box.
        /// </summary>
        private void SetData()
        {
            if (m_arrPlotData.Count == 0)
            {
                return;
            }
            if (m_arrPlotData[0].arrData.Length == 0)
            {
                return;
            }

            string strMsg = "Plot draw ...";
            SetStatuslbl(strMsg);

            //リストビューを描く
            dgvFileList_SetAll();

            //プロットを描く
            DrawPointPick();

            //プロットを描く
            DrawMain();

            SetPickInfo(m_emOutputType, m_dPoint);

            // -1 resets the detail box to its default texts.
            SetDetailInfo(-1);
            
            SetMainInfo();

            pnlSlope_SetVisible(true);

            SetStatuslbl("");
        }
        #region rotation

        /// <summary>
        /// Forwards both angles to uclRotAssist unchanged.
        /// </summary>
        private void SetRotationInfo(double dInclination, double dRotation)
        {
            uclRotAssist.SetIncRot(dInclination, dRotation);
        }
        #endregion rotation


        #region selectIndex

        /// <summary>
        /// iIndex counts PlotFlg entries: SetDetailInfo receives it mapped to an arrData index,
        /// while SelectPoint does the mapping itself. Negative values do nothing, and an index with
        /// no match shows the default details.
        /// </summary>
        private void SelectIndexControl(int iIndex)
        {
            if (iIndex >= 0)
            {
                SetDetailInfo(GetPlotPointArrayIndex(iIndex));
                string strErr = "";
                SelectPoint(iIndex, m_bSelectPlotOn, ref strErr);
            }
        }

        /// <summary>
        /// Maps an index that counts only entries with PlotFlg set to the arrData index, or -1.
        /// </summary>
        private int GetPlotPointArrayIndex(int idx)
        {
            // Example: flags true, false, true, true with idx 2 return 3, because positions 0, 2
            // and 3 are flagged entries 0, 1 and 2. An idx beyond the last flagged entry gives -1.
            int iIndex = 0;
            for (int iPoint = 0; iPoint < m_cPointData.arrData.Length; iPoint++)
            {
                if (m_cPointData.arrData[iPoint].PlotFlg)
                {
                    if (idx == iIndex)
                    {
                        return iPoint;
                    }
                    iIndex++;
                }
            }
            return -1;
        }

        #endregion selectIndex
        #region Detail

        /// <summary>
        /// Shows the values of arrData[iIndex] directly, with no PlotFlg mapping, or the default
        /// texts when iIndex is negative; bDef tells the label helpers which of the two to show.
        /// </summary>
        private void SetDetailInfo(int iIndex)
        {
            bool bDef = true;
            double dCol1 = 0;
            double dCol2 = 0;
            double dTransmittance = 0;
            string strFile = DEF_STR;
            string sId = DEF_STR;
            clsImgAggrPrj.emOutputType emOutputType = new clsImgAggrPrj.emOutputType();

            clsGuiUtil.BeginUpdate(grpDetail);
            if (iIndex >= 0)
            {

                dCol1 = m_cPointData.arrData[iIndex].Data.Col1;
                dCol2 = m_cPointData.arrData[iIndex].Data.Col2;
                dTransmittance = m_cPointData.arrData[iIndex].Transmittance;

                emOutputType = m_cPointData.arrData[iIndex].OutputType;
                strFile = m_cPointData.arrData[iIndex].FileName;
                // The Id is padded to four digits and followed by a colon, so 7 becomes 0007:.
                sId = string.Format("{0:0000}:", m_cPointData.arrData[iIndex].Id);
                bDef = false;
            }

            lblQI_SetText(dCol1, true, bDef);
            lblQI_SetText(dCol2, false, bDef);

            lblTransmittance_SetText(dTransmittance, bDef);

            this.lblFile.Text = strFile;
            this.lblFileId.Text = sId;
            clsGuiUtil.EndUpdate(grpDetail);
        }
        #endregion Detail

        #region Pick Info.

        /// <summary>
        /// Writes the pick point and output type labels. The -1 check is made on emOutput, but the
        /// text and the H/Q label come from m_emOutputType; SetData passes that same field, so the
        /// two agree there.
        /// </summary>
        private void SetPickInfo(clsImgAggrPrj.emOutputType emOutput, double dPointPick, bool bDef = false)
        {
            clsGuiUtil.lbl_SetTextDouble(this.lblPoint, dPointPick, clsCommonUtil.getFormatToString(7), false);

            string sOutputType = DEF_STR;

            if (emOutput != (clsImgAggrPrj.emOutputType)(-1))
            {
                sOutputType = GetOutputTypeString(m_emOutputType);
            }

            lblOutputType.Text = sOutputType;

            lblH_Q_SetText(m_emOutputType, false);
        }


        #endregion Pick Info.
        #region Graph control


        /// <summary>
        /// Builds the Col2 series for the point-pick chart: one point per PlotFlg entry at X = Id,
        /// with a four-digit axis label. The chart type becomes FastLine when the smaller of the
        /// array length and m_iMainPlotMax exceeds 75; for example, 200 entries with a max of 50
        /// stay Line. The length counts unflagged entries too. Returns null on null input.
        /// </summary>
        private Series GetSeriesPointPickData(clsPlotPointData cPlotData)
        {
            if (cPlotData == null) { return null; }

            Series cRet = new Series();
            cRet.Name = "PointPick";
            cRet.LegendText = cRet.Name;
            cRet.IsVisibleInLegend = true;
            cRet.YAxisType = AxisType.Primary;

            for (int i = 0; i < cPlotData.arrData.Length; i++)
            {
                if (cPlotData.arrData[i].PlotFlg)
                {
                    cRet.Points.AddXY(cPlotData.arrData[i].Id, cPlotData.arrData[i].Data.Col2);
                    cRet.Points[cRet.Points.Count - 1].AxisLabel = string.Format("{0:0000}", cPlotData.arrData[i].Id);
                }
            }
            cRet.Color = Color.DarkCyan;
            SeriesChartType emTargetType = SeriesChartType.Line;
            if (cPlotData.arrData.Length < m_iMainPlotMax)
            {
                if (cPlotData.arrData.Length > 75)
                {
                    emTargetType = SeriesChartType.FastLine;
                }
            }
            else
            {
                if (m_iMainPlotMax > 75)
                {
                    emTargetType = SeriesChartType.FastLine;
                }
            }
            cRet.ChartType = emTargetType;
            cRet.BorderWidth = 2;
            cRet.MarkerSize = 6;
            cRet.MarkerStyle = MarkerStyle.Circle;

            return cRet;
        }

        /// <summary>
        /// Built the same way as the Col2 series but plots Transmittance on the secondary Y axis,
        /// so its scale is kept apart from Col2.
        /// </summary>
        private Series GetSeriesTransmittance(clsPlotPointData cPlotData)
        {
            if (cPlotData == null) { return null; }

            Series cRet = new Series();
            cRet.Name = "Transmittance";
            cRet.LegendText = cRet.Name;
            cRet.IsVisibleInLegend = true;
            cRet.YAxisType = AxisType.Secondary;

            for (int i = 0; i < cPlotData.arrData.Length; i++)
            {
                if (cPlotData.arrData[i].PlotFlg)
                {
                    cRet.Points.AddXY(cPlotData.arrData[i].Id, cPlotData.arrData[i].Transmittance);
                    cRet.Points[cRet.Points.Count - 1].AxisLabel = string.Format("{0:0000}", cPlotData.arrData[i].Id);
                }
            }
            cRet.Color = Color.DarkOrchid;
            SeriesChartType emTargetType = SeriesChartType.Line;
            if (cPlotData.arrData.Length < m_iMainPlotMax)
            {
                if (cPlotData.arrData.Length > 75)
                {
                    emTargetType = SeriesChartType.FastLine;
                }
            }
            else
            {
                if (m_iMainPlotMax > 75)
                {
                    emTargetType = SeriesChartType.FastLine;
                }
            }
            cRet.ChartType = emTargetType;
            cRet.BorderWidth = 2;
            cRet.MarkerSize = 6;
            cRet.MarkerStyle = MarkerStyle.Circle;

            return cRet;
        }

        /// <summary>
        /// Returns one value per point. For each adjacent pair it stores the step in LogCol2 when
        /// both Col2 values are positive, 1 when the sign flips, and 0 otherwise (a zero or two
        /// negatives). The last element stays 0. Example: LogCol2 2.0 followed by 2.5 gives 0.5.
        /// </summary>
        private double[] GetDifferentialData(clsData[] arrData)
        {
            double[] arrRet = new double[arrData.Length];
            for (int i = 0; i < arrData.Length - 1; i++)
            {
                double dDif = 0;
                if (arrData[i + 1].Col2 > 0 && arrData[i].Col2 > 0)
                {
                    dDif = arrData[i + 1].LogCol2 - arrData[i].LogCol2;
                }
                else if ((arrData[i + 1].Col2 < 0 && arrData[i].Col2 > 0) || (arrData[i + 1].Col2 > 0 && arrData[i].Col2 < 0))
                {
                    dDif = 1;
                }

                arrRet[i] = dDif;
            }
            return arrRet;
        }

        /// <summary>
        /// Flags values whose magnitude has a log10 above -0.1, that is a magnitude above about
        /// 0.794. Example: 0.5 gives about -0.30 and is not flagged, while the sign-flip marker 1
        /// gives 0 and is. Zero and NaN stay false.
        /// </summary>
        private bool[] GetNonThinningOutFlg(double[] arrData)
        {
            bool[] arrRet = new bool[arrData.Length];

            for (int i = 0; i < arrData.Length; i++)
            {
                bool bWork = false;
                double dVal = arrData[i];

                if (dVal != 0)
                {
                    if(Math.Log10(Math.Abs(dVal)) > -0.1)
                    {
                        bWork = true;
                    }
                }
                arrRet[i] = bWork;
            }

            return arrRet;
        }

        /// <summary>
        /// Widens each window-opening flag to 40 positions before and 39 after, marking neighbours
        /// only where arrReference is non-zero; the opening position itself is marked regardless.
        /// Scanning resumes at the window end, so flags inside the forward window open no window of
        /// their own. Example: a flag at 100 covers 60 to 139, and the scan continues at 140.
        /// arrReference must be at least as long as arrData.
        /// </summary>
        private bool[] GetMarginIndex(bool[] arrData, double[] arrReference)
        {
            bool[] arrRet = new bool[arrData.Length];
            int iMargin = 40;

            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i])
                {
                    arrRet[i] = true;
                    int iStart = i - iMargin;
                    int iLast = i + iMargin;

                    if (iStart < 0)
                    {
                        iStart = 0;
                    }
                    if (iLast >= arrData.Length)
                    {
                        iLast = arrData.Length;
                    }

                    for (int j = iStart; j < i; j++)
                    {
                        if (arrReference[j] != 0)
                        {
                            arrRet[j] = true;
                        }
                    }
                    for (int j = i; j < iLast; j++)
                    {
                        if (arrReference[j] != 0)
                        {
                            arrRet[j] = true;
                        }
                    }
                    i = iLast - 1;
                }
            }

            return arrRet;
        }
        /// <summary>
        /// Counts the true entries; callers divide the result by the point count to get the kept
        /// ratio.
        /// </summary>
        private int GetEnableNum(bool[] arrData)
        {
            int iRet = 0;

            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i])
                {
                    iRet++;
                }
            }

            return iRet;
        }

        /// <summary>
        /// Counts points whose Col1 lies in the inclusive range. A NaN Col1 fails both tests and is
        /// not counted; with the double.MinValue to MaxValue range, every finite value counts.
        /// </summary>
        private int GetRangeDataNum(clsDblRange cRange, clsData[] arrData)
        {
            int iRet = 0;
            for (int i = 0; i < arrData.Length; i++)
            {
                if(arrData[i].Col1 >= cRange.Min)
                {
                    if(arrData[i].Col1 <= cRange.Max)
                    {
                        iRet++;
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Keeps points at steep or sign-changing steps, and also forces in any point whose
        /// displayed Y equals m_cMainYRange.Max so that the peak survives thinning. This relies on
        /// DrawMain having set that range first, and the comparison is exact.
        /// </summary>
        private bool[] GetNonThinningOutFlg(clsData[] arrData)
        {
            double[] arrWork = GetDifferentialData(arrData);
            bool[] arrRet = GetNonThinningOutFlg(arrWork);

            for (int i = 0; i < arrRet.Length; i++)
            {
                if (m_bLogY)
                {
                    if (arrData[i].LogCol2 == m_cMainYRange.Max)
                    {
                        arrRet[i] = true;
                    }
                }
                else
                {
                    if (arrData[i].Col2 == m_cMainYRange.Max)
                    {
                        arrRet[i] = true;
                    }
                }
            }

            return arrRet;
        }

        /// <summary>
        /// Builds one main-chart line series for entry idx, walking its points from the upper X
        /// index down to the lower one and deciding for each point whether to keep it. retAtention
        /// is set when invalid points reach 80% of the entry length, and retPointNum counts the
        /// kept valid points. The series takes the file name, so two entries with the same name
        /// cannot both be added to the chart.
        /// </summary>
        private Series GetSeriesMainData(int idx, bool bLogX, bool bLogY, int iRemainder, int iThinningOut, ref bool retAtention, ref int retPointNum)
        {
            retAtention = false;
            Series cRet = new Series(m_arrPlotData[idx].FileName);

            // A leading point with X 0 and a NaN Y is added before any data; it is not counted in
            // retPointNum.
            cRet.Points.AddXY(0, double.NaN);

            double dPointX = 0;
            double dPointY = 0;
            Color cPointColor;

            // X range ends that fail the check fall back to the extremes of double, which leaves
            // that side unbounded.
            double dMaxCol1 = double.MaxValue;
            double dMinCol1 = double.MinValue;
            if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Min))
            {
                dMinCol1 = m_cMainXRange.Min;
            }
            if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Max))
            {
                dMaxCol1 = m_cMainXRange.Max;
            }

            // Example: 1000 points give a threshold of 800 invalid points, and 7 points give 5.6,
            // rounded to 6.
            int iMargin = (int)Math.Round(m_arrPlotData[idx].arrData.Length * 0.8, 0);
            int iCalcNg = 0;
            int iCalcOk = 0;
            int iRemainderCute = 0;
            bool[] arrThinningOutFlg = null;
            // With fewer than 100 points inside the X range, every point is kept.
            if (GetRangeDataNum(new clsDblRange(dMinCol1, dMaxCol1), m_arrPlotData[idx].arrData) < 100)
            {
                arrThinningOutFlg = new bool[ m_arrPlotData[idx].arrData.Length];
                for (int i = 0; i < arrThinningOutFlg.Length; i++)
                {
                    arrThinningOutFlg[i] = true;
                }
            }
            else
            {
                // Otherwise the gradient flags decide, plus random extras every iRemainderCute
                // indices: 100 by default, 25 when under 10% are flagged even after widening with
                // GetMarginIndex, and none when over 50% are flagged. Example: 2000 points with
                // 150 flagged (7.5%) get widened; if that yields 400 (20%), the step stays at 100.
                arrThinningOutFlg = GetNonThinningOutFlg(m_arrPlotData[idx].arrData);
                iRemainderCute = 100;
                double dWorkRate = (double)GetEnableNum(arrThinningOutFlg) / (double)m_arrPlotData[idx].arrData.Length;
                if (dWorkRate < 0.1)
                {
                    double[] arrReference = GetDifferentialData(m_arrPlotData[idx].arrData);
                    arrThinningOutFlg = GetMarginIndex(arrThinningOutFlg, arrReference);
                    dWorkRate = (double)GetEnableNum(arrThinningOutFlg) / (double)m_arrPlotData[idx].arrData.Length;
                    if (dWorkRate < 0.1)
                    {
                        iRemainderCute = 25;
                    }
                }
                else if(dWorkRate > 0.5)
                {
                    iRemainderCute = 0;
                }
            }

            // With the unbounded defaults, dQ minus any ordinary Col1 rounds to a magnitude of
            // double.MaxValue, which is not below the starting minimum, so -1 comes back and the
            // bounds fall back to the first and last index.
            int iIndexMin = GetIndexApproxQ(dMinCol1, m_arrPlotData[idx].arrData);
            int iIndexMax = GetIndexApproxQ(dMaxCol1, m_arrPlotData[idx].arrData);
            if (iIndexMin < 0)
            {
                iIndexMin = 0;
            }
            if (iIndexMax < 0)
            {
                iIndexMax = m_arrPlotData[idx].arrData.Length - 1;
            }


            // If iIndexMin is above iIndexMax, no data points are added.
            for (int i = iIndexMax; i >= iIndexMin; i--)
            {
                bool bNonThinningOutFlg = false;

                {
                    // The NUM_CHT_MAIN_STEP points at each end of the walked span are kept
                    // unconditionally, so neither end of the span is thinned.
                    if (i <= iIndexMax && i > iIndexMax - NUM_CHT_MAIN_STEP)
                    {
                        bNonThinningOutFlg = true;
                    }
                    else if (i < iIndexMin + NUM_CHT_MAIN_STEP && i >= iIndexMin)
                    {
                        bNonThinningOutFlg = true;
                    }
                    else if(arrThinningOutFlg[i])
                    {
                        bNonThinningOutFlg = true;
                    }
                    else if (iRemainderCute > 0)
                    {
                        // Random extras: i is kept when it and the random draw leave the same
                        // remainder modulo iRemainderCute.
                        int iRd = GetRamdomInt(0);
                        if ((i % iRemainderCute) == (iRd % iRemainderCute))
                        {
                            bNonThinningOutFlg = true;
                        }
                    }
                }

                dPointX = 0;
                dPointY = 0;
                cPointColor = Color.Empty;
                // An invalid point counts toward the warning even when thinning would have dropped
                // it; only valid points that are kept count as OK.
                if (GetMainPoint(m_arrPlotData[idx].arrData[i], bLogX, bLogY, ref dPointX, ref dPointY, ref cPointColor))
                {
                    if (bNonThinningOutFlg)
                    {
                        cRet.Points.AddXY(dPointX, dPointY);
                        // Each kept point uses one color for its line segment, its marker and its
                        // marker border.
                        cRet.Points[cRet.Points.Count - 1].Color = cPointColor;
                        cRet.Points[cRet.Points.Count - 1].MarkerColor = cPointColor;
                        cRet.Points[cRet.Points.Count - 1].MarkerBorderColor = cPointColor;
                        cRet.Points[cRet.Points.Count - 1].MarkerBorderWidth = 1;

                        iCalcOk++;
                    }
                }
                else
                {
                    iCalcNg++;
                }
            }
            if (iCalcNg >= iMargin)
            {
                retAtention = true;
            }

            cRet.ChartType = SeriesChartType.Line;
            int iCharSize;

            iCharSize = 1;
            cRet.BorderWidth = iCharSize;
            retPointNum = iCalcOk;

            return cRet;
        }

        /// <summary>
        /// Returns -1 when arrData is empty or when no difference magnitude falls below
        /// double.MaxValue; otherwise it returns an index picked during the scan.
        /// </summary>
        private int GetIndexApproxQ(double dQ, clsData[] arrData)
        {
            double dWork;
            double dMin = double.MaxValue;
            int iRet = -1;
            int iIndex = -1;
            for (int i = 0; i < arrData.Length; i++)
            {
                dWork = dQ - arrData[i].Col1;
                if (Math.Abs(dWork) < dMin)
                {
                    dMin = dWork;
                    iIndex = i;
                }
            }
            if (iIndex >= 0)
            {
                iRet = iIndex;
            }
            return iRet;
        }
        /// <summary>
        /// Produces the plotted X and Y for one point in the requested scales. It rejects the point
        /// when LogCol2 fails checkDoubleValueEnable, even in linear Y mode, or when the X value
        /// for the chosen scale fails it. The color is taken from linear Col2, matching
        /// m_cMainColorRange, which is kept in linear units in both modes. retColor is left
        /// untouched on rejection.
        /// </summary>
        private bool GetMainPoint(clsData cData, bool bLogX, bool bLogY, ref double retX, ref double retY, ref Color retColor)
        {
            bool bRet = false;
            retX = 0;
            retY = 0;

            if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cData.LogCol2))
            {
                bool bFormalPoint = false;
                if (bLogX)
                {
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cData.LogCol1))
                    {
                        bFormalPoint = true;
                    }
                }
                else
                {
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cData.Col1))
                    {
                        bFormalPoint = true;
                    }
                }

                if (bFormalPoint)
                {
                    if (bLogX)
                    {
                        retX = cData.LogCol1;
                    }
                    else
                    {
                        retX = cData.Col1;
                    }

                    if (bLogY)
                    {
                        retY = cData.LogCol2;
                    }
                    else
                    {
                        retY = cData.Col2;
                    }
                    retColor = GetPointColor(cData.Col2);
                    bRet = true;
                }
            }


            return bRet;
        }


        #endregion Graph

        /// <summary>
        /// Pools the sums and counts over entries [iStart, iLast) instead of averaging per-entry
        /// means. Example: a total of 30 over 3 points and one of 10 over 2 points give 40/5 = 8.
        /// Entries that report no points are skipped; if none report any, 0 is returned and
        /// retTotalCount stays 0.
        /// </summary>
        private double GetDataAverageY(bool bLog, clsDblRange cRangeX, int iStart, int iLast, ref int retTotalCount)
        {

            int iCountTotal = 0;
            int iCountWork = 0;
            retTotalCount = 0;
            double dTotal = 0;
            double dWorkNum = 0;
            double dRet = 0;
            for(int i = iStart; i < iLast; i++)
            {
                dWorkNum = m_arrPlotData[i].GetTotalY(bLog, cRangeX, ref iCountWork);
                if( iCountWork > 0)
                {
                    dTotal += dWorkNum;
                    iCountTotal += iCountWork;
                }
            }
            if(iCountTotal > 0)
            {
                dRet = dTotal / iCountTotal;
                retTotalCount = iCountTotal;
            }
            return dRet;
        }

        /// <summary>
        /// Standard deviation of linear Y across all entries, divided by the count from
        /// GetDataAverageY. Returns -1 when there are no entries, when the first entry is empty, or
        /// when no points were counted. The X range runs from the first to the last Col1 of the
        /// first entry.
        /// </summary>
        private double GetDataStdDivY()
        {
            double dRet = -1;
            int iCount = 0;
            if (m_arrPlotData.Count > 0)
            {
                if (m_arrPlotData[0].arrData.Length > 0)
                {
                    clsDblRange cRangeX = new clsDblRange(m_arrPlotData[0].arrData[0].Col1, m_arrPlotData[0].arrData[m_arrPlotData[0].arrData.Length - 1].Col1);
                    double dAve = GetDataAverageY(false, cRangeX, 0, m_arrPlotData.Count, ref iCount);
                    double dStdDiv = 0;

                    if (iCount > 0)
                    {
                        for (int iFile = 0; iFile < m_arrPlotData.Count; iFile++)
                        {
                            for (int i = 0; i < m_arrPlotData[iFile].arrData.Length; i++)
                            {
                                double dWork = 0;
                                // Only positive Col2 values within the X range add to the sum of squares.
                                if (m_arrPlotData[iFile].arrData[i].Col2 > 0 && m_arrPlotData[iFile].arrData[i].Col1 >= cRangeX.Min && m_arrPlotData[iFile].arrData[i].Col1 <= cRangeX.Max)
                                {
                                    dWork = m_arrPlotData[iFile].arrData[i].Col2;
                                    // Example: a mean of 4 over a count of 3 with values 2, 4 and
                                    // 6 sums 4 + 0 + 4 = 8, which gives sqrt(8/3), about 1.63.
                                    dStdDiv += Math.Pow((dAve - dWork), 2);
                                }
                            }
                        }
                        dRet = Math.Sqrt(dStdDiv / iCount);
                    }
                }
            }

            return dRet;
        }
        /// <summary>
        /// Caches the result in m_dMainPlotColorStdDiv, where -1 means there was no data.
        /// </summary>
        private void SetMainPlotStdDiv()
        {
            double dStdDiv = GetDataStdDivY();

            m_dMainPlotColorStdDiv = dStdDiv;
        }



    }
}
