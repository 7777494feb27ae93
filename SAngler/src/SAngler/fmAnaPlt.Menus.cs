using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Chart mouse handling, the menu handlers and the Guinier result panel layout of the analysis window.
    /// </summary>
    public partial class fmAnaPlt : Form
    {
        /// <summary>
        /// Left of each result header, in emResultCtrlLeftIndex order (File … Aggregate; Autorg has none).
        /// </summary>
        private readonly int[] RESULT_HEADER_LEFT = { 22, 22, 22, 22, 220, 22, 220, 22, 220 };

        #region Chart mouse

        /// <summary>
        /// Plot value of an X axis value: the axis holds log10(X) while the double-logarithmic view is on.
        /// </summary>
        private double GetPlotValueX(double dAxisX)
        {
            return m_bDoubleLog ? Math.Pow(10, dAxisX) : dAxisX;
        }

        private void chtMain_MouseEnter(object sender, EventArgs e)
        {
            // The point readout runs only while the pointer is over the chart.
            m_bChartPointVal = true;
        }

        private void chtMain_MouseLeave(object sender, EventArgs e)
        {
            lblPltFile.Text = DEF_STR;
            lblPlt_SetValue(double.NaN, double.NaN);
            m_bChartPointVal = false;
        }

        /// <summary>
        /// While a zoom box is dragged, follows it; otherwise shows the data point under the pointer.
        /// </summary>
        private void chtMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) return;
            if (!CheckPlotArea(e.Location)) return;
            if (m_bChtZoomLimit == false) return;

            // Focus lets the chart receive wheel events.
            chtMain.Focus();

            if (FLG_MOUSE_CAP)
            {
                LAST_MOUSE_POS = e.Location;
                MS_CAP_2 = GetMainPixelPositionToValue(e.X, e.Y);
                pnlMsCap_SetPosition();
                SetPnlMsCapNowParam();
            }
            else if (m_bChartPointVal)
            {
                GetChtPointData(e.X, e.Y);
            }
        }

        /// <summary>
        /// Ends a zoom box: the box becomes the shown range when it is big enough to show.
        /// </summary>
        private void chtMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) return;
            if (e.Button != MouseButtons.Left) return;
            if (FLG_MOUSE_CAP == false) return;

            // Released outside the plot area, the last point inside it is the second corner.
            if (CheckPlotArea(e.Location))
            {
                LAST_MOUSE_POS = e.Location;
                MS_CAP_2 = GetMainPixelPositionToValue(e.X, e.Y);
            }
            SetPnlMsCapNowParam();

            PointF ptStart = new PointF();
            PointF ptLast = new PointF();
            string sErr = "";
            if (CheckScaleParamMsCap(ref ptStart, ref ptLast, ref sErr))
            {
                Set_PLT_SHOW_VAL(false, GetPlotValueX(ptStart.X), ptStart.Y);
                Set_PLT_SHOW_VAL(true, GetPlotValueX(ptLast.X), ptLast.Y);
                DrawScaleArea(false);
            }
            else if (sErr.Length > 0)
            {
                clsCommonUtil.showMsg(sErr, 0);
            }

            ResetMsCapVal();
            FLG_MOUSE_CAP = false;
            pnlMsCap_SetVisible(FLG_MOUSE_CAP);
            this.Refresh();
            chtMain.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Wheel up: shows 2/3 of the current span around the pointer, kept inside the data; wheel down: full view.
        /// </summary>
        private void chtMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0) return;
            if (e.X < 0 || e.X > chtMain.Width || e.Y < 0 || e.Y > chtMain.Height) return;

            this.SuspendLayout();
            if (e.Delta < 0)
            {
                PLOT_ZOOM = false;
                SetChartZoomReset();
            }
            else if (e.Delta > 0)
            {
                double dXMin = GetPlotValueX(chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                double dXMax = GetPlotValueX(chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                double dYMin = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                double dYMax = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;
                PointF pt = GetMainPixelPositionToValue(e.X, e.Y);
                double dX = GetPlotValueX(pt.X);

                // Zooming only about a point inside the whole data.
                if (dX > PLT_ALL_VAL_MAX.X || dX < PLT_ALL_VAL_MIN.X || pt.Y > PLT_ALL_VAL_MAX.Y || pt.Y < PLT_ALL_VAL_MIN.Y)
                {
                    this.ResumeLayout(false);
                    return;
                }

                double dXL = (dXMax - dXMin) / 3;
                double dYL = (dYMax - dYMin) / 3;
                double dNewXMin = dX - dXL, dNewXMax = dX + dXL;
                double dNewYMin = pt.Y - dYL, dNewYMax = pt.Y + dYL;

                // The window is shifted, not resized, back inside the data.
                double dShift = dNewXMin < PLT_ALL_VAL_MIN.X ? PLT_ALL_VAL_MIN.X - dNewXMin
                              : dNewXMax > PLT_ALL_VAL_MAX.X ? PLT_ALL_VAL_MAX.X - dNewXMax : 0;
                dNewXMin += dShift;
                dNewXMax += dShift;
                dShift = dNewYMin < PLT_ALL_VAL_MIN.Y ? PLT_ALL_VAL_MIN.Y - dNewYMin
                       : dNewYMax > PLT_ALL_VAL_MAX.Y ? PLT_ALL_VAL_MAX.Y - dNewYMax : 0;
                dNewYMin += dShift;
                dNewYMax += dShift;

                // Mouse-move tracking stops once the zoom is too fine to show.
                m_bChtZoomLimit = CheckChartScale(dNewXMin, dNewYMin, dNewXMax, dNewYMax);
                if (m_bChtZoomLimit == false)
                {
                    this.Refresh();
                    this.ResumeLayout(false);
                    return;
                }
                Set_PLT_SHOW_VAL(false, dNewXMin, dNewYMin);
                Set_PLT_SHOW_VAL(true, dNewXMax, dNewYMax);
                SetScaleArea();
                PLOT_ZOOM = true;
            }
            this.Refresh();
            this.ResumeLayout(false);
            SetPnlMsCapParam();
        }

        private void pnlMsCap_SetVisible(bool bVisible)
        {
            pnlMsCap.Visible = bVisible;
            pnlMsCap.Enabled = bVisible;
        }

        /// <summary>
        /// Puts the range panel at the dragged corner, on the side away from the start, inside the form.
        /// </summary>
        private void pnlMsCap_SetPosition()
        {
            clsGuiUtil.BeginUpdate(this);

            int iLeft = LAST_MOUSE_POS.X >= START_MS_CAP_POS.X ? LAST_MOUSE_POS.X : LAST_MOUSE_POS.X - pnlMsCap.Width;
            int iTop = LAST_MOUSE_POS.Y >= START_MS_CAP_POS.Y ? LAST_MOUSE_POS.Y : LAST_MOUSE_POS.Y - pnlMsCap.Height;

            // The mouse position is relative to the chart, the panel lies on the form.
            int iOffsetX = spcnBkHorizontal.Left + spcnBkHorizontal.Panel1.Left;
            int iOffsetY = spcnBkHorizontal.Top + spcnBkHorizontal.Panel1.Top;
            pnlMsCap.Left = iOffsetX + iLeft;
            pnlMsCap.Top = iOffsetY + iTop;
            if (pnlMsCap.Left < 0)
            {
                pnlMsCap.Left = iOffsetX + START_MS_CAP_POS.X;
            }
            if (pnlMsCap.Top < 0)
            {
                pnlMsCap.Top = iOffsetY + START_MS_CAP_POS.Y;
            }
            else if (pnlMsCap.Top + pnlMsCap.Height > this.Height - 40)
            {
                pnlMsCap.Top = this.Height - 40 - pnlMsCap.Height;
            }

            clsGuiUtil.EndUpdate(this);
            this.Refresh();
        }

        private void pnlMsCap_MouseDown(object sender, MouseEventArgs e)
        {
            clsGuiUtil.movePanel(pnlMsCap.Handle);
        }

        #endregion

        #region Menu

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void rangeSpecificationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingForm(emSettingMode.Range);
        }

        private void outputFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingForm(emSettingMode.OutData);
        }

        private void outputResultDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingForm(emSettingMode.OutResult);
        }

        private void captureImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingForm(emSettingMode.Capture);
        }

        /// <summary>
        /// Adds .dat files chosen in the folder of the first file, and redraws.
        /// </summary>
        private void inputDatFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckDataCount() == false) return;

            string sDefDir = clsCommonUtil.getDirectoryName(m_arrAnalysisList[0].sFileName);
            if (sDefDir.Length > 0)
            {
                sDefDir = clsCommonUtil.chkPathEnd(sDefDir);
            }
            string[] arrFile = null;
            if (SelectFile("dat file(*.dat)|*.dat", sDefDir, true, ref arrFile))
            {
                SetCtrl_Enabled(false);
                EntryAnaFileList(arrFile);
                pnlAction_Show(true);
                clsGuiUtil.BeginUpdate(chtMain);
                DrawPlot();
                DrawGuinierLine();
                clsGuiUtil.EndUpdate(chtMain);
                SetScaleArea();
                pnlAction_Show(false);
                SetCtrl_Enabled(true);
            }
        }

        /// <summary>
        /// Scaling matches the curves to the standard one, so it needs two of them.
        /// </summary>
        private void scaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetDataCount() <= 1)
            {
                clsCommonUtil.showMsg("Cannot scaling in a single file.", 0);
                return;
            }
            ShowSettingForm(emSettingMode.Scale);
            m_cAnaFrmData.emState = emStdState.Scale;
            fmAnaPlt_SetTitle();
        }

        private void cNormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckDataCount() == false) return;
            SetFactorToConc();
            m_cAnaFrmData.emState = emStdState.CNorm;
            fmAnaPlt_SetTitle();
            SetStatuslbl("Concentration settings.");
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckDataCount() == false) return;
            ResetFactorValue();
            m_cAnaFrmData.emState = emStdState.None;
            fmAnaPlt_SetTitle();
            SetStatuslbl("Normalization reset.");
        }

        private void tmMemory_Tick(object sender, EventArgs e)
        {
            SetTotalMem("");
        }

        #endregion

        #region Guinier analysis menu

        /// <summary>
        /// autorg entries need the autorg program of the system settings, autorg_talvitec ones its linkage.
        /// </summary>
        private void guinierAnalysisMenuItem_SetMenu()
        {
            bool bAutorg = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe.Length > 0;
            autoautorgToolStripMenuItem.Enabled = bAutorg;
            allAutoautorgToolStripMenuItem.Enabled = bAutorg;
            AutorgkekToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAutorgTalvitec;
            AllAutoautorgkekToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAutorgTalvitec;
        }

        private void cntMnGuiAna_SetMenu()
        {
            bool bAutorg = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe.Length > 0;
            cntMnAutoToolStripMenuItem.Enabled = bAutorg;
            cntMnAllAutoautorgToolStripMenuItem.Enabled = bAutorg;
            cntMnAutoautorgkekToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAutorgTalvitec;
            cntMnAllAutoautorgkekToolStripMenuItem.Enabled = m_stLinkageExe.bLinkageAutorgTalvitec;
        }

        /// <summary>
        /// Manual Guinier fit of the selected file; in the Guinier plot the shown q^2 range is the first guess.
        /// </summary>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            if (CheckGuinierAnalysis(ref sMsg) == false)
            {
                clsCommonUtil.showMsg(sMsg, 0);
                return;
            }
            SetArrAnalysisListToDG();
            clsAnalysisInfo cAna = m_arrAnalysisList[m_iFileListSelectIndex];
            clsAnaGuiResult cGui = m_arrAnaGuiResult[m_iFileListSelectIndex];
            SetGuiResultFileInfo(cAna, cGui);
            if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier))
            {
                cAna.cOrgData.GetIndexRangeToAxisXSqRange(PLT_SHOW_VAL_MIN.X, PLT_SHOW_VAL_MAX.X, ref cGui.cRangePt);
            }
            ShowGuiAnaForm(cGui, false);
        }

        private void autoautorgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutorgSelectFile(emAutorgAppIndex.Autorg);
        }

        private void cntMnAutoautorgkekToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutorgSelectFile(emAutorgAppIndex.Autorg_kek);
        }

        private void allAutoautorgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutorgAllFiles(false);
        }

        private void cntMnAllAutoautorgkekToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutorgAllFiles(true);
        }

        /// <summary>
        /// Runs the chosen autorg program on the selected file and shows the result in the Guinier dialog
        /// (manual, from the shown range, when autorg fails).
        /// </summary>
        private void AutorgSelectFile(emAutorgAppIndex emAutorg)
        {
            string sMsg = "";
            if (CheckGuinierAnalysis(ref sMsg) == false || SetAutorg(emAutorg, ref sMsg) == false)
            {
                clsCommonUtil.showMsg(sMsg, 0);
                return;
            }
            SetArrAnalysisListToDG();
            clsAnalysisInfo cAna = m_arrAnalysisList[m_iFileListSelectIndex];
            clsAnaGuiResult cGui = m_arrAnaGuiResult[m_iFileListSelectIndex].Clone();
            bool bKek = emAutorg.Equals(emAutorgAppIndex.Autorg_kek);

            SetStatuslbl(AUTORG_APP[(int)emAutorg] + "...");
            bool bAutorg = bKek ? AutorgKekOne(cAna, ref cGui) : AutorgOne(cAna, ref cGui);
            SetStatusDone();
            if (!bAutorg)
            {
                cAna.cOrgData.GetIndexRangeToAxisXSqRange(PLT_SHOW_VAL_MIN.X, PLT_SHOW_VAL_MAX.X, ref cGui.cRangePt);
                if (CLS_AUTORG.ErrMsg.Length > 0)
                {
                    clsCommonUtil.showMsg(CLS_AUTORG.ErrMsg, 0);
                }
            }

            List<string> lstLog = new List<string>();
            SetAutorgLog(cGui.FileName, bAutorg, bKek, CLS_AUTORG.GetVerString(), ref lstLog);
            CLS_LOG.Write(lstLog.ToArray(), true);

            ShowGuiAnaForm(cGui, bAutorg);
        }

        /// <summary>
        /// Runs the chosen autorg program on every file of the list, then redraws the results and fit lines.
        /// </summary>
        private void AutorgAllFiles(bool bKek)
        {
            if (m_arrAnalysisList.Count == 0)
            {
                clsCommonUtil.showMsg("There is no target file.", 0);
                return;
            }
            if (clsCommonUtil.showMsg("Are you sure that you want to get the Rg value of all files in the list?\r\n", 3) == DialogResult.No)
            {
                clsCommonUtil.showMsg("Processing was interrupted.\r\n", 0);
                return;
            }
            SetArrAnalysisListToDG();
            SetStatuslbl("Autorg all list files...");

            List<string> lstLog = new List<string>();
            SetAllAutorgLog(bKek, ref lstLog);
            CLS_LOG.Write(lstLog.ToArray(), true);

            pnlAction_Show(true, 2);
            if (bKek)
            {
                AutorgKekAllPrc();
            }
            else
            {
                AutorgAllPrc();
            }
            sbvGuiResult_Scroll(null, null);

            clsGuiUtil.BeginUpdate(chtMain);
            UpdateDataRange();
            DrawPlot();
            DrawGuinierLine();
            SetScaleArea();
            clsGuiUtil.EndUpdate(chtMain);
            pnlAction_Show(false, 0);
            SetStatusDone();
        }

        /// <summary>
        /// N-Kratky needs Rg and I0 of every file: runs the chosen autorg program on all of them. False (the
        /// window then closes) when the program is not set or a file gives no result.
        /// </summary>
        private bool SetNKratkyAutorg(emAutorgAppIndex emAutorg)
        {
            string sErr = "";
            if (SetAutorg(emAutorg, ref sErr) == false)
            {
                clsCommonUtil.showMsg(sErr, 0);
                return false;
            }
            pnlAction_Show(true, 2);
            SetStatuslbl(AUTORG_APP[(int)emAutorg] + "...");
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                clsAnaGuiResult cGui = m_arrAnaGuiResult[i];
                if (!GetGuiResultUpdate(m_arrAnalysisList[i], emAutorg, ref cGui))
                {
                    sErr += " - " + m_arrAnalysisList[i].sFileName + "\r\n";
                }
                m_arrAnaGuiResult[i] = cGui;
            }
            pnlAction_Show(false, 0);
            SetStatusDone();
            if (sErr.Length > 0)
            {
                clsCommonUtil.showMsg("Rg and I0 could not be obtained, so the N-Kratky plot cannot be drawn.\r\n\r\n" + sErr, 0);
                return false;
            }
            UpdateDataRange();
            pnlGuiResult_SetDataAll(sbvGuiResult.Value);
            return true;
        }

        /// <summary>
        /// Makes CLS_AUTORG for the autorg program (path from the system settings) or autorg_talvitec.
        /// </summary>
        private bool SetAutorg(emAutorgAppIndex emAutorg, ref string retErr)
        {
            bool bKek = emAutorg.Equals(emAutorgAppIndex.Autorg_kek);
            string sExe = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe;
            if (!bKek && sExe.Length == 0)
            {
                retErr = "The autorg program is not set in the system settings.";
                return false;
            }
            if (CLS_AUTORG != null)
            {
                CLS_AUTORG.Dispose();
            }
            CLS_AUTORG = new clsFuncAutorg(bKek, bKek ? "" : sExe, m_bDebug);
            CLS_AUTORG.Format = emOutputFormat.Csv;
            return true;
        }

        private bool AutorgOne(clsAnalysisInfo cAna, ref clsAnaGuiResult retResult)
        {
            bool bRet = CLS_AUTORG.Autorg(cAna.sFileName);
            SetAutorgResult(cAna, bRet, emAutorgAppIndex.Autorg, retResult);
            return bRet;
        }

        private bool AutorgKekOne(clsAnalysisInfo cAna, ref clsAnaGuiResult retResult)
        {
            bool bRet = CLS_AUTORG.Autorg_talvitec(cAna.sFileName);
            SetAutorgResult(cAna, bRet, emAutorgAppIndex.Autorg_kek, retResult);
            return bRet;
        }

        /// <summary>
        /// Puts the result CLS_AUTORG read back into cResult: Rg, I0 (and per concentration), their errors, the
        /// range (autorg counts points from 1) and the Guinier line ln I = ln I0 - Rg^2/3 q^2 over it.
        /// Nothing but the file information changes when autorg failed.
        /// </summary>
        private void SetAutorgResult(clsAnalysisInfo cAna, bool bAutorg, emAutorgAppIndex emAutorg, clsAnaGuiResult cResult)
        {
            SetGuiResultFileInfo(cAna, cResult);
            if (!bAutorg) return;

            clsAutorgResultData cData = CLS_AUTORG.m_cResultData;
            cResult.Def = false;
            cResult.emAutorg = emAutorg;
            cResult.AutorgVersion = CLS_AUTORG.AutorgVersion;
            cResult.Rg = cData.dRg;
            cResult.DRg = cData.dRgStdev;
            cResult.I0 = cData.dI0;
            cResult.DI0 = cData.dI0Stdev;
            cResult.I0PerC = cResult.I0 / cResult.Conc;
            cResult.DI0PerC = cResult.DI0 / cResult.Conc;
            cResult.Quality = cData.dQuality;
            cResult.Aggregated = cData.dAggregated;
            int iFirst = cData.iFirstPoint - 1;
            int iLast = cData.iLastPoint - 1;
            cResult.cRangePt = new clsDblRange(iFirst, iLast);
            cResult.cRangeX = new clsDblRange(cAna.cOrgData.GetAxisXValueToIndex(iFirst), cAna.cOrgData.GetAxisXValueToIndex(iLast));
            cResult.cRangeXsq = new clsDblRange(cAna.cOrgData.GetAxisXSqValueToIndex(iFirst), cAna.cOrgData.GetAxisXSqValueToIndex(iLast));

            cResult.LineEnable = true;
            cResult.LineIntercept = Math.Log(cResult.I0);
            cResult.LineSlope = -Math.Pow(cResult.Rg, 2) / 3;
            cResult.LineFromPos = new PointF((float)cResult.cRangeXsq.Min, (float)(cResult.LineSlope * cResult.cRangeXsq.Min + cResult.LineIntercept));
            cResult.LineToPos = new PointF((float)cResult.cRangeXsq.Max, (float)(cResult.LineSlope * cResult.cRangeXsq.Max + cResult.LineIntercept));
        }

        /// <summary>
        /// File, id and shown concentration of the result; the X type is the axis name when it is squared.
        /// </summary>
        private void SetGuiResultFileInfo(clsAnalysisInfo cAna, clsAnaGuiResult cResult)
        {
            cResult.Id = cAna.sId;
            cResult.FileName = cAna.sFileName;
            cResult.Conc = cAna.cShowData.dConc;
            cResult.XType = m_sChartLabelX.Contains("^2") ? m_sChartLabelX.Replace("^2", "").Trim() : "";
        }

        #endregion

        #region Guinier result panel

        private Label[] pnlGuiResult_GetHeaders(int idx)
        {
            return new[] { lblGuiRes_HFile_Get(idx), lblGuiRes_HRangeQ2_Get(idx), lblGuiRes_HRangeQ_Get(idx), lblGuiRes_HLimit_Get(idx),
                lblGuiRes_HRg_Get(idx), lblGuiRes_HI0_Get(idx), lblGuiRes_HI0perC_Get(idx), lblGuiRes_HQuality_Get(idx), lblGuiRes_HAggr_Get(idx) };
        }

        private Label[] pnlGuiResult_GetValues(int idx)
        {
            return new[] { lblGuiResFile_Get(idx), lblGuiResRangeQ2_Get(idx), lblGuiResRangeQ_Get(idx), lblGuiResLimit_Get(idx),
                lblGuiResRg_Get(idx), lblGuiResI0_Get(idx), lblGuiResI0perC_Get(idx), lblGuiResQuality_Get(idx), lblGuiResAggregate_Get(idx),
                lblGuiResAutorg_Get(idx) };
        }

        /// <summary>
        /// Header texts for the X axis, then the value columns placed after their headers.
        /// </summary>
        private void pnlGuiResult_Load()
        {
            lblGuiRes_HRng_SetText(m_sChartLabelX + " Range:");

            // Each value starts 10 px after its header; the autorg name 65 px after the aggregation score.
            Label[] arrHeader = pnlGuiResult_GetHeaders(0);
            for (int i = 0; i < arrHeader.Length; i++)
            {
                m_arrI_ResultCtrlLeft[i] = arrHeader[i].Left + arrHeader[i].Width + 10;
            }
            m_arrI_ResultCtrlLeft[(int)emResultCtrlLeftIndex.Autorg] = m_arrI_ResultCtrlLeft[(int)emResultCtrlLeftIndex.Aggregate] + 65;

            pnlGuiResult_SetLeft(0, 0);
            pnlGuiResult_SetLeft(1, 0);
            pnlGuiResult_SetLeft(2, 0);
        }

        private void pnlGuiResult_SetHeaderLeft(int idx)
        {
            pnlGuiResult_SetLeft(idx, 0, false);
        }

        /// <summary>
        /// Shifts the headers (and the values) of one result block left by the horizontal scroll value.
        /// </summary>
        private void pnlGuiResult_SetLeft(int idx, int iValue, bool bValues = true)
        {
            Label[] arrHeader = pnlGuiResult_GetHeaders(idx);
            for (int i = 0; i < arrHeader.Length; i++)
            {
                arrHeader[i].Left = RESULT_HEADER_LEFT[i] - iValue;
            }
            if (bValues)
            {
                Label[] arrValue = pnlGuiResult_GetValues(idx);
                for (int i = 0; i < arrValue.Length; i++)
                {
                    arrValue[i].Left = m_arrI_ResultCtrlLeft[i] - iValue;
                }
            }
        }

        #endregion
    }
}
