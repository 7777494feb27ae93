/*
 * Sets up the main form's two charts, wires its event handlers, writes the header lines for the
 * output files, and keeps track of which block of plot data the 3D main chart shows. InitEvent,
 * InitChartCommon and the two chart init methods prepare the form; after that, SetShowRangeIndex
 * picks the visible index window, and SetMainInfo turns that window into the title and the
 * previous/next labels. Mouse drags on the main chart go through GetMsMove into SetChartMainSlope,
 * which changes the 3D view angles either directly or through the rotation assist control. The
 * window logic reads and writes shared fields: m_iShowMainChIndex, m_stShowMainRange,
 * m_stMainLimitRangeIndex, m_iMainPlotMax and m_arrPlotData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.IO;

using clsImgAggrPrj;

namespace PointPickViewer
{
    public partial class fmMain : Form
    {
        /// <summary>
        /// Parses text of the form "X,Y" into a Point. A part that does not parse as an int leaves
        /// that coordinate at 0, so "abc,45" gives (0,45). Text with no comma has no second
        /// element, so it must contain at least one comma.
        /// </summary>
        private Point GetLocation(string sLocation)
        {
            string[] arrBuff = sLocation.Split(',');
            int iLocationX = 0;
            int iLocationY = 0;
            int iInterVal;
            if (int.TryParse(arrBuff[0], out iInterVal))
            {
                iLocationX = iInterVal;
            }
            if (int.TryParse(arrBuff[1], out iInterVal))
            {
                iLocationY = iInterVal;
            }
            return new Point(iLocationX, iLocationY);
        }

        /// <summary>
        /// Each BringToFront call puts its control on top of its siblings, so the order of the
        /// calls sets the stacking. The last one ends up topmost: pnlAction is above pnlAtention,
        /// which is above pnlMainSetting, which is above uclRotAssist.
        /// </summary>
        private void SetCtrlZOrder()
        {
            uclRotAssist.BringToFront();
            pnlMainSetting.BringToFront();
            pnlAtention.BringToFront();
            pnlAction.BringToFront();
        }

        /// <summary>
        /// Each call adds the handlers again, so a second call would make every event run its
        /// handler twice.
        /// </summary>
        private void InitEvent()
        {
            this.FormClosed += new FormClosedEventHandler(fmMain_FormClosed);
            this.FormClosing += new FormClosingEventHandler(fmMain_FormClosing);
            this.Shown += new EventHandler(fmMain_Shown);

            // All the numeric text boxes share the clsGuiUtil Enter and ntb_Leave handlers, so
            // behaviour on focus changes is the same for each of them.
            ntbPoint.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbPoint.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbDebugPoint.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbDebugPoint.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbPlotMax.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbPlotMax.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbRangeStart.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbRangeStart.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbRangeLast.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbRangeLast.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbDisplayStart.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbDisplayStart.Leave += new EventHandler(clsGuiUtil.ntb_Leave);
            ntbDisplayLast.Enter += new EventHandler(clsGuiUtil.control_Enter);
            ntbDisplayLast.Leave += new EventHandler(clsGuiUtil.ntb_Leave);

            btnOutput.Click += new EventHandler(btnOutput_Click);
            btn3dOutput.Click += new EventHandler(btn3dOutput_Click);
            btnSetPoint.Click += new EventHandler(btnSetPoint_Click);
            btnLogClear.Click += new EventHandler(btnLogClear_Click);
            btnDebugSend.Click += new EventHandler(btnDebugSend_Click);
            btnLog.Click += new EventHandler(btnLog_Click);
            btnOpenSetting.Click += new EventHandler(btnOpenSetting_Click);
            btnCloseSetting.Click += new EventHandler(btnCloseSetting_Click);
            btnSetSetting.Click += new EventHandler(btnSetSetting_Click);
            btnResetRange.Click += new EventHandler(btnResetRange_Click);

            // The four direction buttons share one handler each for Click, MouseDown and MouseUp;
            // btnReset has its own Click handler.
            btnUp.Click += new EventHandler(btnSlope_Click);
            btnDown.Click += new EventHandler(btnSlope_Click);
            btnLeft.Click += new EventHandler(btnSlope_Click);
            btnRight.Click += new EventHandler(btnSlope_Click);
            btnReset.Click += new EventHandler(btnReset_Click);
            btnUp.MouseDown += new MouseEventHandler(btnSlope_MouseDown);
            btnUp.MouseUp += new MouseEventHandler(btnSlope_MouseUp);
            btnDown.MouseDown += new MouseEventHandler(btnSlope_MouseDown);
            btnDown.MouseUp += new MouseEventHandler(btnSlope_MouseUp);
            btnLeft.MouseDown += new MouseEventHandler(btnSlope_MouseDown);
            btnLeft.MouseUp += new MouseEventHandler(btnSlope_MouseUp);
            btnRight.MouseDown += new MouseEventHandler(btnSlope_MouseDown);
            btnRight.MouseUp += new MouseEventHandler(btnSlope_MouseUp);
            btnAtentionClose.Click += new EventHandler(btnAtentionClose_Click);

            chtMain.MouseCaptureChanged += new EventHandler(chtMain_MouseCaptureChanged);
            chtMain.MouseDown += new MouseEventHandler(chtMain_MouseDown);
            chtMain.MouseMove += new MouseEventHandler(chtMain_MouseMove);
            chtMain.MouseUp += new MouseEventHandler(chtMain_MouseUp);

            openToolStripMenuItem.Click += new EventHandler(mnOpenToolStripMenuItem_Click);
            outputPointPickDataToolStripMenuItem.Click += new EventHandler(mnOutputPointPickDataToolStripMenuItem_Click);
            output3dPlotDataToolStripMenuItem.Click += new EventHandler(mnOutput3dPlotDataToolStripMenuItem_Click);
            closeToolStripMenuItem.Click += new EventHandler(mnCloseToolStripMenuItem_Click);
            // The extra menu items are wired only when a configuration was loaded and lists menu entries.
            if ((CLS_CONFPRC != null) && (CLS_CONFPRC.SYSTEM_INFO.PointPickViewerMenu.Count > 0))
            {
                // Every entry in MenuItem is routed to the single MenuItem_Click handler.
                for (var i = 0; i < this.MenuItem.Length; i++)
                {
                    this.MenuItem[i].Click += new System.EventHandler(this.MenuItem_Click);
                }
            }

            chtPointPick.MouseClick += new MouseEventHandler(chtPointPick_MouseClick);
            ckbLogX.CheckedChanged += new EventHandler(ckbLogX_CheckedChanged);
            ckbLogY.CheckedChanged += new EventHandler(ckbLogY_CheckedChanged);
            // Both graph switch check boxes use the same handler, as do the two display radio
            // buttons below.
            ckbSwitchPointPick.CheckedChanged += new EventHandler(ckbGraphSwitch_CheckedChanged);
            ckbSwitchTransmittance.CheckedChanged += new EventHandler(ckbGraphSwitch_CheckedChanged);
            ckbRotAssist.CheckedChanged += new EventHandler(ckbRotAssist_CheckedChanged);

            rdbDisplayAll.CheckedChanged += new EventHandler(rdbDisplay_CheckedChanged);
            rdbDisplayRange.CheckedChanged += new EventHandler(rdbDisplay_CheckedChanged);

            dgvFileList.DragDrop += new DragEventHandler(dgvFileList_DragDrop);
            // Both grids share dgv_DragEnter but have separate DragDrop handlers.
            dgvFileList.DragEnter += new DragEventHandler(dgv_DragEnter);
            dgvFileList.RowEnter += new DataGridViewCellEventHandler(dgvFileList_RowEnter);
            dgvFileList.PreviewKeyDown += new PreviewKeyDownEventHandler(dgvFileList_PreviewKeyDown);
            dgvFileList.CellContentClick += new DataGridViewCellEventHandler(dgvFileList_CellContentClick);

            dgvDebugSendData.DragDrop += new DragEventHandler(dgvDebugSendData_DragDrop);
            dgvDebugSendData.DragEnter += new DragEventHandler(dgv_DragEnter);

            // The combo box uses control_Leave instead of ntb_Leave, unlike the numeric boxes
            // above.
            cmbDebugCommand.Enter += new EventHandler(clsGuiUtil.control_Enter);
            cmbDebugCommand.Leave += new EventHandler(clsGuiUtil.control_Leave);

            tmDraw.Tick += new EventHandler(tmDraw_Tick);
            tmMemory.Tick += new EventHandler(tmMemory_Tick);
            tmMonitor.Tick += new EventHandler(tmMonitor_Tick);
            tmBtnClick.Tick += new EventHandler(tmBtnClick_Tick);
            // Prev and Next share the same click and hover handlers.
            lblMainNext.Click += new EventHandler(lblMainPrevNext_Click);
            lblMainNext.MouseEnter += new EventHandler(lblMainPrevNext_MouseEnter);
            lblMainNext.MouseLeave += new EventHandler(lblMainPrevNext_MouseLeave);
            lblMainPrev.Click += new EventHandler(lblMainPrevNext_Click);
            lblMainPrev.MouseEnter += new EventHandler(lblMainPrevNext_MouseEnter);
            lblMainPrev.MouseLeave += new EventHandler(lblMainPrevNext_MouseLeave);
        }

        /// <summary>
        /// Gives every settings label the shared COLOR_SETTING_STRING colour.
        /// </summary>
        private void InitStringColor()
        {
            lblOutputType.ForeColor = COLOR_SETTING_STRING;
            lblPoint.ForeColor = COLOR_SETTING_STRING;
            lblProcessUri.ForeColor = COLOR_SETTING_STRING;
            lblPid.ForeColor = COLOR_SETTING_STRING;
            lblQ.ForeColor = COLOR_SETTING_STRING;
            lblI.ForeColor = COLOR_SETTING_STRING;
            lblPlotMax.ForeColor = COLOR_SETTING_STRING;
            lblDisplayRange.ForeColor = COLOR_SETTING_STRING;
            lblRangeX.ForeColor = COLOR_SETTING_STRING;
        }

        /// <summary>
        /// Resets a chart to a single, freshly created chart area with no series and no legends, so
        /// ChartAreas[0] afterwards is always that new area. Only the primary X and Y axes get the
        /// shared settings here; AxisY2 is left at its defaults.
        /// </summary>
        private void InitChartCommon(System.Windows.Forms.DataVisualization.Charting.Chart cht)
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea CA;
            CA = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            if (cht.Series.Count > 0) cht.Series.Clear();
            if (cht.Legends.Count > 0) cht.Legends.Clear();
            if (cht.ChartAreas.Count > 0) cht.ChartAreas.Clear();
            // The clears above must come first, otherwise the new area would be added after any
            // old areas and ChartAreas[0] would not refer to it.
            cht.ChartAreas.Add(CA);

            Action<System.Windows.Forms.DataVisualization.Charting.Axis> setAxisInfo = new Action<System.Windows.Forms.DataVisualization.Charting.Axis>((axisInfo) =>
            {
                axisInfo.IsLabelAutoFit = true;
                axisInfo.IsLogarithmic = false;
                axisInfo.LabelAutoFitMaxFontSize = 7;
                axisInfo.LabelAutoFitMinFontSize = 7;
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;
                axisInfo.MajorGrid.Enabled = true;
                axisInfo.MinorGrid.Enabled = false;
                // In the charting library, Double.NaN on Interval, Minimum, Maximum and the
                // ScaleView values means automatic. Resetting them here, after ZoomReset, drops
                // any fixed scale or scroll position left over from earlier data.
                axisInfo.Interval = Double.NaN;
                axisInfo.ScrollBar.Size = 13;
                axisInfo.ScrollBar.ButtonStyle = System.Windows.Forms.DataVisualization.Charting.ScrollBarButtonStyles.SmallScroll;
                axisInfo.ScrollBar.IsPositionedInside = true;
                axisInfo.ScrollBar.BackColor = System.Drawing.Color.White;
                axisInfo.ScrollBar.ButtonColor = System.Drawing.Color.FromArgb(70, System.Drawing.Color.Silver);
                axisInfo.ScrollBar.LineColor = System.Drawing.Color.Black;
                axisInfo.ScaleView.Zoomable = false;
                axisInfo.ScaleView.ZoomReset();
                axisInfo.Maximum = Double.NaN;
                axisInfo.Minimum = Double.NaN;
                axisInfo.ScaleView.SmallScrollSize = Double.NaN;
                axisInfo.ScaleView.Position = Double.NaN;
                axisInfo.ScaleView.Size = Double.NaN;
            });
            setAxisInfo(cht.ChartAreas[0].AxisY);
            setAxisInfo(cht.ChartAreas[0].AxisX);
        }

        /// <summary>
        /// Builds on InitChartCommon and then fixes the plot layout and grid styles for the point
        /// pick chart.
        /// </summary>
        private void InitChartPointPick()
        {
            InitChartCommon(chtPointPick);

            chtPointPick.ChartAreas[0].AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels;
            chtPointPick.ChartAreas[0].AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            chtPointPick.ChartAreas[0].CursorX.AutoScroll = true;
            chtPointPick.ChartAreas[0].CursorY.AutoScroll = true;
            chtPointPick.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            chtPointPick.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;
            // With Auto off, the inner plot position is given in percent of the chart area. With X
            // 8 and width 85 the plot spans 8% to 93% horizontally; with Y 3 and height 83 it
            // spans 3% to 86% vertically.
            chtPointPick.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtPointPick.ChartAreas[0].InnerPlotPosition.Width = 85;
            chtPointPick.ChartAreas[0].InnerPlotPosition.Height = 83;
            chtPointPick.ChartAreas[0].InnerPlotPosition.X = 8;
            chtPointPick.ChartAreas[0].InnerPlotPosition.Y = 3;
            chtPointPick.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtPointPick.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chtPointPick.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.Gray;
            chtPointPick.ChartAreas[0].AxisX.MinorGrid.Enabled = false;
            chtPointPick.ChartAreas[0].AxisX.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chtPointPick.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            chtPointPick.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.Gray;
            chtPointPick.ChartAreas[0].AxisY.MinorGrid.Enabled = false;
            chtPointPick.ChartAreas[0].AxisY.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
            // The secondary Y axis gets a dashed major grid so it can be told apart from the solid
            // primary Y grid.
            chtPointPick.ChartAreas[0].AxisY2.MajorGrid.Enabled = true;
            chtPointPick.ChartAreas[0].AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gray;
            chtPointPick.ChartAreas[0].AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chtPointPick.ChartAreas[0].AxisY2.MinorGrid.Enabled = false;
            chtPointPick.ChartAreas[0].AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chtPointPick.ChartAreas[0].AxisY2.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chtPointPick.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.None;
            // Series and legends were already cleared in InitChartCommon; clearing them again has
            // no further effect at this point.
            chtPointPick.Series.Clear();
            chtPointPick.Legends.Clear();
        }

        /// <summary>
        /// Prepares the main chart as a 3D area. The Inclination and Rotation set here are the
        /// starting angles that SetChartMainSlope later adds drag and button offsets to.
        /// </summary>
        private void InitChartMain()
        {
            InitChartCommon(chtMain);

            chtMain.ChartAreas[0].AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels;
            chtMain.ChartAreas[0].AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            chtMain.ChartAreas[0].CursorX.AutoScroll = true;
            chtMain.ChartAreas[0].CursorY.AutoScroll = true;
            chtMain.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            chtMain.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;
            chtMain.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtMain.ChartAreas[0].InnerPlotPosition.Width = 95;
            chtMain.ChartAreas[0].InnerPlotPosition.Height = 88;
            chtMain.ChartAreas[0].InnerPlotPosition.X = 8;
            chtMain.ChartAreas[0].InnerPlotPosition.Y = 0;
            chtMain.ChartAreas[0].AxisX.Interval = Double.NaN;
            chtMain.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.Black;

            chtMain.ChartAreas[0].Area3DStyle.Enable3D = true;
            chtMain.ChartAreas[0].Area3DStyle.WallWidth = 1;
            chtMain.ChartAreas[0].Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.None;
            chtMain.ChartAreas[0].Area3DStyle.Inclination = 8;
            chtMain.ChartAreas[0].Area3DStyle.Rotation = 9;
            // Point depth and gap depth set how deep each series slice is drawn along the 3D depth
            // axis.
            chtMain.ChartAreas[0].Area3DStyle.PointGapDepth = CHART_MAIN_GAPDEPTH;
            chtMain.ChartAreas[0].Area3DStyle.PointDepth = 300;

            chtMain.ChartAreas[0].ShadowColor = System.Drawing.Color.Empty;
            chtMain.ChartAreas[0].ShadowOffset = 0;
            chtMain.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.None;
            chtMain.Series.Clear();
            chtMain.Legends.Clear();
        }

        /// <summary>
        /// Returns the comment header for a point pick output file. Every line starts with "#" and
        /// the block ends with a "##" line. cData.arrData must have at least one entry, because
        /// element 0 supplies the value in brackets on the picking point line.
        /// </summary>
        private string[] GetOutputHeaderLine(clsPlotPointData cData, string sDate)
        {
            List<string> listOutput = new List<string>();
            listOutput.Clear();
            string sLine = "";
            sLine = "# Date: " + sDate;
            listOutput.Add(sLine);
            sLine = "# PointPickViewer Version: 1.0.24";
            listOutput.Add(sLine);
            sLine = "# Type: Point pick DATA";
            listOutput.Add(sLine);
            sLine = "# Output type: " + GetOutputTypeString(m_emOutputType);
            listOutput.Add(sLine);
            // The picked position m_dPoint is formatted through
            // clsCommonUtil.getFormatToString(7), followed by the Col1 value of the first data
            // entry.
            sLine = "# Picking point: " + m_dPoint.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(7))
                + " (" + cData.arrData[0].Data.Col1.ToString() + ")";
            listOutput.Add(sLine);
            // Writes one line per source file, with its Id zero-padded to four digits. For
            // example, Id 7 and name a.csv give "# File: [0007] a.csv".
            for (var i = 0; i < cData.arrData.Length; i++)
            {
                sLine = string.Format("# File: [{0:0000}] {1}", cData.arrData[i].Id, cData.arrData[i].FileName);
                listOutput.Add(sLine);
            }
            listOutput.Add("##");
            return listOutput.ToArray();
        }

        /// <summary>
        /// Same layout as GetOutputHeaderLine, but for the 3D output. There is no picking point
        /// line; instead, two lines describe the columns: the first column holds the output type
        /// value and each further column holds one file.
        /// </summary>
        private string[] GetOutput3dHeaderLine(clsPlotPointData cData, string sDate)
        {
            List<string> listOutput = new List<string>();
            listOutput.Clear();
            string sLine = "";
            sLine = "# Date: " + sDate;
            listOutput.Add(sLine);
            sLine = "# PointPickViewer Version: 1.0.24";
            listOutput.Add(sLine);
            sLine = "# Type: Point pick 3d data";
            listOutput.Add(sLine);
            sLine = "# 1st column: " + GetOutputTypeString(m_emOutputType);
            listOutput.Add(sLine);
            sLine = "# In the second and subsequent columns, each file information.";
            listOutput.Add(sLine);
            for (var i = 0; i < cData.arrData.Length; i++)
            {
                sLine = string.Format("# File: [{0:0000}] {1}", cData.arrData[i].Id, cData.arrData[i].FileName);
                listOutput.Add(sLine);
            }
            listOutput.Add("##");
            return listOutput.ToArray();
        }

        /// <summary>
        /// Removes the files listed in m_arrDoneFile from m_arrOnTraceFile and then discards the
        /// list, so a second call does nothing until a new list is set. A null list means there is
        /// nothing to remove.
        /// </summary>
        private void DeleteOnTraceFile()
        {
            if (m_arrDoneFile != null)
            {
                int iIndex = -1;
                for (var i = 0; i < m_arrDoneFile.Length; i++)
                {
                    iIndex = -1;
                    // IndexOf followed by RemoveAt removes only the first match. If a name appears
                    // twice in m_arrOnTraceFile, one copy stays after one pass.
                    iIndex = m_arrOnTraceFile.IndexOf(m_arrDoneFile[i]);
                    if (iIndex >= 0)
                    {
                        m_arrOnTraceFile.RemoveAt(iIndex);
                    }
                }
                m_arrDoneFile = null;
            }
        }

        /// <summary>
        /// Both calls read m_iShowMainChIndex and m_stShowMainRange, so SetShowRangeIndex must run
        /// before this to keep the title and the labels matching the shown data.
        /// </summary>
        private void SetMainInfo()
        {
            clsGuiUtil.BeginUpdate(splitChart.Panel1);
            SetMainTitle();
            SetMainPrevNext();
            clsGuiUtil.EndUpdate(splitChart.Panel1);
        }

        /// <summary>
        /// Shows the previous and next labels only when there is more data on that side of the
        /// current window. A negative m_iShowMainChIndex hides both.
        /// </summary>
        private void SetMainPrevNext()
        {
            bool bPrevExist = false;
            bool bNextExist = false;
            if (m_iShowMainChIndex >= 0)
            {
                int iMinDataNum = 0;
                iMinDataNum = m_stMainLimitRangeIndex.Min;
                if (m_iShowMainChIndex > iMinDataNum) bPrevExist = true;
                int iDataTarget = m_arrPlotData.Count;
                // The end of the data is the full count, unless a positive limit Max is smaller
                // than the count. Example: count 30, no limit, m_iMainPlotMax 10. At index 15, 25
                // < 30, so Next shows; at index 20, 30 < 30 fails, so Next is hidden.
                if (m_stMainLimitRangeIndex.Max > 0 && m_arrPlotData.Count > m_stMainLimitRangeIndex.Max) iDataTarget = m_stMainLimitRangeIndex.Max;
                if ((m_iShowMainChIndex + m_iMainPlotMax) < iDataTarget) bNextExist = true;
            }
            lblMainPrev.Visible = bPrevExist;
            lblMainPrev.Enabled = bPrevExist;
            lblMainNext.Visible = bNextExist;
            lblMainNext.Enabled = bNextExist;
        }

        /// <summary>
        /// Sets m_iShowMainChIndex and the inclusive index range m_stShowMainRange for a window
        /// that starts at iStartIndex and holds up to m_iMainPlotMax items.
        /// </summary>
        private void SetShowRangeIndex(int iStartIndex)
        {
            bool bMaxMinZero = false;
            int iMaxIndex = 0;
            // A limit whose Min and Max are both 0 is treated as no limit; in that case the start
            // index is used as given.
            if (m_stMainLimitRangeIndex.Max == 0 && m_stMainLimitRangeIndex.Min == 0)
            {
                bMaxMinZero = true;
                if (m_arrPlotData.Count > 0) iMaxIndex = m_arrPlotData.Count - 1;
                // Example without a limit: count 30, plot max 10, start 5. iMaxIndex starts at 29,
                // which is greater than 15, so it becomes 14 and the range is 5 to 14.
                if (iMaxIndex > (iStartIndex + m_iMainPlotMax)) iMaxIndex = iStartIndex + m_iMainPlotMax - 1;
            }
            if (!bMaxMinZero)
            {
                // With a limit, the start is raised to the limit Min, and the end is capped first
                // at the last index and then at a positive limit Max. Example: Min 10, Max 20,
                // count 50, plot max 15, start 3. The start becomes 10, the end 24 is cut to 20,
                // and the range is 10 to 20.
                if (iStartIndex < m_stMainLimitRangeIndex.Min) iStartIndex = m_stMainLimitRangeIndex.Min;
                iMaxIndex = iStartIndex + m_iMainPlotMax - 1;
                if (iMaxIndex >= m_arrPlotData.Count) iMaxIndex = m_arrPlotData.Count - 1;
                if (m_stMainLimitRangeIndex.Max > 0 && iMaxIndex > m_stMainLimitRangeIndex.Max) iMaxIndex = m_stMainLimitRangeIndex.Max;
            }
            m_iShowMainChIndex = iStartIndex;
            m_stShowMainRange = new stIntRange(iStartIndex, iMaxIndex);
        }

        /// <summary>
        /// Returns how many items lie inside the limit window. Example: count 50, Min 10, Max 20
        /// gives 10. It returns 0 when the data is shorter than a positive Min, and uses the full
        /// count when Max is 0 or not smaller than the count.
        /// </summary>
        private int GetTargetPlotDataNum()
        {
            int iMinDataNum = 0;
            int iMaxDataNum = m_arrPlotData.Count;
            if (m_stMainLimitRangeIndex.Min > 0)
            {
                if (m_arrPlotData.Count < m_stMainLimitRangeIndex.Min) return 0;
                iMinDataNum = m_stMainLimitRangeIndex.Min;
            }
            if (m_stMainLimitRangeIndex.Max > 0 && m_arrPlotData.Count > m_stMainLimitRangeIndex.Max) iMaxDataNum = m_stMainLimitRangeIndex.Max;
            return (iMaxDataNum - iMinDataNum);
        }
        
        /// <summary>
        /// Builds a title such as "0005 - 0014" from the zero-padded Ids of the first and last
        /// items in m_stShowMainRange. The title is empty when the index is negative or when the
        /// limit window holds no data, and in the second case the range is not read at all.
        /// </summary>
        private void SetMainTitle()
        {
            string sTitle = "";
            string sMinDataId = "";
            string sMaxDataId = "";
            if (m_iShowMainChIndex >= 0)
            {
                if (GetTargetPlotDataNum() > 0)
                {
                    sMinDataId = string.Format("{0:0000}", m_arrPlotData[m_stShowMainRange.Min].Id);
                    sMaxDataId = string.Format("{0:0000}", m_arrPlotData[m_stShowMainRange.Max].Id);
                }
                sTitle = sMinDataId;
                if (sMaxDataId.Length > 0) sTitle = sTitle + " - " + sMaxDataId;
            }
            lblMainTitle.Text = sTitle;
        }

        /// <summary>
        /// Turns the pixel distance since the last captured mouse position into angle offsets for
        /// the main chart. m_bPrcAction makes a nested call, for example one reached while
        /// SetChartMainSlope pumps messages, return at once.
        /// </summary>
        private void GetMsMove(Point pMove)
        {
            if (m_bPrcAction) return;
            m_bPrcAction = true;
            // Dragging right gives a negative rotation and dragging down a positive inclination,
            // because the two differences are taken in opposite orders.
            int iMoveX = m_posMouseCapture.X - pMove.X;
            int iMoveY = pMove.Y - m_posMouseCapture.Y;
            int iAddRotation = 0;
            int iAddInclination = 0;
            if (0 <= m_arrPlotData.Count && m_arrPlotData.Count < 50)
            {
                iAddRotation = iMoveX;
                iAddInclination = iMoveY;
            }
            else if (50 <= m_arrPlotData.Count)
            {
                // With 50 or more plots, the offsets are cut to multiples of 5, with integer
                // division rounding toward zero: 12 becomes 10, -7 becomes -5, and 4 becomes 0.
                // The capture point is still moved to pMove below, so a movement under 5 pixels is
                // dropped and does not add up over several moves.
                if (iMoveX != 0) iAddRotation = iMoveX / 5 * 5;
                if (iMoveY != 0) iAddInclination = iMoveY / 5 * 5;
            }
            SetChartMainSlope(iAddInclination, iAddRotation);
            m_posMouseCapture = new Point(pMove.X, pMove.Y);
            m_bPrcAction = false;
        }

        /// <summary>
        /// Adds the given offsets to the current 3D angles. When the assist control is on, the new
        /// angles are handed to uclRotAssist.SetIncRot and the chart is not changed here. Otherwise
        /// the chart angles are set directly.
        /// </summary>
        private void SetChartMainSlope(int iAddInclination, int iAddRotation)
        {
            int iInclination = 0;
            int iRotation = 0;
            if (ckbRotAssist.Checked)
            {
                // 補助画面の角度は、「增傾角」は上下がマイナスでグラフ表示に規定のものが反転するのでマイナスにしている。
                iInclination = (-uclRotAssist.Inclination) + iAddInclination;
                iRotation = uclRotAssist.Rotation + iAddRotation;
                uclRotAssist.SetIncRot(iInclination, iRotation);
            }
            else
            {
                iInclination = chtMain.ChartAreas[0].Area3DStyle.Inclination + iAddInclination;
                iRotation = chtMain.ChartAreas[0].Area3DStyle.Rotation + iAddRotation;

                // Limits inclination to -90..90 and rotation to -180..180. For example, an
                // inclination of 85 plus an offset of 10 becomes 90.
                if (iInclination < -90) iInclination = -90;
                if (iInclination > 90) iInclination = 90;
                if (iRotation < -180) iRotation = -180;
                if (iRotation > 180) iRotation = 180;

                chtMain.ChartAreas[0].Area3DStyle.Inclination = iInclination;
                chtMain.ChartAreas[0].Area3DStyle.Rotation = iRotation;
                // DoEvents lets pending window messages, including the chart repaint, run before
                // the slope label is updated. Any input handled during that time goes through the
                // normal handlers, which is why GetMsMove guards against being called again.
                System.Windows.Forms.Application.DoEvents();
                lblSlope_SetText();
            }
        }
    }
}
