using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Guinier fit of one profile on a range of points chosen by the user: weighted least squares of ln I
    /// against q^2 (clsGuinierAnalysis) giving Rg, I0, I0/C and their errors, shown with the fitted line.
    /// With an autorg result (bAuto) it opens on that result's range and values. OK keeps the result, with
    /// its line shown, in the clsGuinierAnalysis passed in.
    /// </summary>
    public class fmGuiAnalysis : Form
    {
        private clsLog CLS_LOG;
        /// <summary>
        /// Shared with the caller: every fit is written to this object and every value shown is
        /// read back from it.
        /// </summary>
        private clsGuinierAnalysis CLS_GUI_ANA;
        private string m_sFile = "";

        private Label lblFile;
        private Label lblRange;
        private NumericUpDown nudStart;
        private NumericUpDown nudLast;
        private Button btnCalc;
        private Label lblResult;
        private Chart chtGui;
        private Button btnOk;
        private Button btnCancel;

        public fmGuiAnalysis(bool bAuto, clsLog cLog, clsGuinierAnalysis cGui, clsSetup cSet, clsAnaFrmInfo cFrm, clsDblRange cRange,
                             string sDate, string sApp, string sVersion, emAutorgAppIndex emAutorg, bool bDebug)
        {
            InitializeComponent();
            CLS_LOG = cLog;
            CLS_GUI_ANA = cGui;
            clsAnaGuiResult cRes = cGui.ResultData;
            m_sFile = cRes.FileName;
            lblFile.Text = "[" + cFrm.sName + "] " + m_sFile;
            this.Text = "Guinier analysis" + (bAuto ? " (" + emAutorg.ToString().ToLower() + " " + cRes.AutorgVersion + ")" : "");

            // Points are shown counted from 1; a range that is not set starts at the first MinPoints points.
            int iCount = cGui.AnalysisData.arrData.Count;
            // The maximum is kept at 1 or more so it never falls below the Minimum of 1 set in
            // InitializeComponent, even for a profile with no points.
            nudStart.Maximum = nudLast.Maximum = Math.Max(iCount, 1);
            int iStart = 1, iLast = Math.Min(iCount, cGui.MinPoints);
            // The stored range holds 0-based indices as doubles. It is used only when both ends
            // are valid numbers, Min is 0 or more, Max is greater than Min and Max is a real
            // index. For example, with 100 points a stored range of 5..30 is shown as 6..31.
            if (clsCommonUtil.checkDoubleValueEnable(cRes.cRangePt.Min) && clsCommonUtil.checkDoubleValueEnable(cRes.cRangePt.Max)
                && cRes.cRangePt.Min >= 0 && cRes.cRangePt.Max > cRes.cRangePt.Min && cRes.cRangePt.Max < iCount)
            {
                iStart = (int)cRes.cRangePt.Min + 1;
                iLast = (int)cRes.cRangePt.Max + 1;
            }
            nudStart.Value = iStart;
            // With no points iLast is 0, so it is raised to the control's minimum of 1.
            nudLast.Value = Math.Max(iLast, 1);

            if (bAuto)
            {
                // An autorg result already holds its fit, so only the QRg limit and residual error
                // are worked out from its stored q² range before it is shown.
                CLS_GUI_ANA.SetSRgLimit(cRes.cRangeXsq);
                CLS_GUI_ANA.SetResidualError(cRes.cRangeXsq);
                ShowResult();
            }
            else
            {
                // If this first fit fails, only the message appears; the result label and chart
                // stay empty until a Calc succeeds.
                Calculate();
            }
        }

        /// <summary>
        /// Fits the chosen range; at least MinPoints points are needed. The result is a manual one.
        /// </summary>
        private bool Calculate()
        {
            // Converts back to 0-based indices: 6..31 on screen becomes 5..30, which is 26 points.
            int iStart = (int)nudStart.Value - 1;
            int iLast = (int)nudLast.Value - 1;
            // The count is inclusive. A Last below Start gives a count of zero or less, so it is
            // refused here as well.
            if (iLast - iStart + 1 < CLS_GUI_ANA.MinPoints)
            {
                clsCommonUtil.showMsg("At least " + CLS_GUI_ANA.MinPoints.ToString() + " points are needed for the Guinier fit.", 0);
                return false;
            }
            try
            {
                double dA = 0, dB = 0, dErrA = 0, dErrB = 0;
                CLS_GUI_ANA.SetRangePt(iStart, iLast);
                // The fitted coefficients and their errors are handed unchanged to GetRgI0, which
                // stores Rg and I0 in the result.
                if (!CLS_GUI_ANA.GetFormulaValue(ref dA, ref dB, ref dErrA, ref dErrB))
                {
                    clsCommonUtil.showMsg(CLS_GUI_ANA.ErrMsg, 0);
                    return false;
                }
                CLS_GUI_ANA.GetRgI0(dA, dB, dErrA, dErrB);
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg("Guinier fit failed: " + ex.Message, 0);
                return false;
            }
            clsAnaGuiResult cRes = CLS_GUI_ANA.ResultData;
            // Clearing the autorg fields marks the result as manual, so ShowResult leaves out the
            // aggregation message.
            cRes.Def = false;
            cRes.emAutorg = emAutorgAppIndex.None;
            cRes.AutorgVersion = "";
            CLS_GUI_ANA.SetGuiAnaData(cRes);
            CLS_LOG.WriteOneLine("Guinier analysis (manual): " + m_sFile + " points " + (iStart + 1).ToString() + "-" + (iLast + 1).ToString()
                                 + " Rg=" + CLS_GUI_ANA.GetValStr(cRes, emValueMode.Rg) + " I0=" + CLS_GUI_ANA.GetValStr(cRes, emValueMode.I0), true);
            ShowResult();
            return true;
        }

        /// <summary>
        /// Result lines, and the data near the range with the range marked and the fitted line.
        /// </summary>
        private void ShowResult()
        {
            clsAnaGuiResult cRes = CLS_GUI_ANA.ResultData;
            lblResult.Text =
                "Q^2 range: " + CLS_GUI_ANA.GetRangeStr(cRes, emValueMode.RangeQ2) + " (" + CLS_GUI_ANA.GetRangeStr(cRes, emValueMode.RangePt) + " pt)\r\n"
                + "Q range: " + CLS_GUI_ANA.GetRangeStr(cRes, emValueMode.RangeQ) + "\r\n"
                + "QRg limit: " + CLS_GUI_ANA.GetRangeStr(cRes, emValueMode.Limit) + "\r\n"
                + "Rg: " + CLS_GUI_ANA.GetValStr(cRes, emValueMode.Rg) + "\r\n"
                + "I0: " + CLS_GUI_ANA.GetValStr(cRes, emValueMode.I0) + "\r\n"
                + "I0/C: " + CLS_GUI_ANA.GetValStr(cRes, emValueMode.I0PerC) + "\r\n"
                + "Quality: " + CLS_GUI_ANA.GetValStr(cRes, emValueMode.Quality) + "   "
                + (cRes.emAutorg.Equals(emAutorgAppIndex.None) ? "" : CLS_GUI_ANA.GetMsgAggregated(cRes));

            chtGui.Series.Clear();
            Series srsData = new Series("data") { ChartType = SeriesChartType.Point, MarkerStyle = MarkerStyle.Circle, MarkerSize = 4, Color = Color.Gray };
            Series srsRange = new Series("range") { ChartType = SeriesChartType.Point, MarkerStyle = MarkerStyle.Circle, MarkerSize = 5, Color = Color.Blue };
            Series srsLine = new Series("line") { ChartType = SeriesChartType.Line, BorderWidth = 2, Color = Color.FromArgb(170, 0, 51) };
            int iStart = (int)nudStart.Value - 1, iLast = (int)nudLast.Value - 1;
            // Shows the range plus as many points again after it, capped at the last point. For
            // example, 5..30 shows points up to index 56.
            int iShowLast = Math.Min(CLS_GUI_ANA.AnalysisData.arrData.Count - 1, iLast + (iLast - iStart + 1));
            for (int i = 0; i <= iShowLast; i++)
            {
                stAnalysisData st = CLS_GUI_ANA.AnalysisData.arrData[i];
                if (!(st.dI > 0)) continue;
                ((i >= iStart && i <= iLast) ? srsRange : srsData).Points.AddXY(st.dFirstSq, st.dLnI);
            }
            // The line runs from q² = 0 to the last point shown. iShowLast is -1 when there is no
            // data, which would make the index invalid.
            if (clsCommonUtil.checkDoubleValueEnable(cRes.LineSlope) && iShowLast >= 0)
            {
                double dXMax = CLS_GUI_ANA.AnalysisData.arrData[iShowLast].dFirstSq;
                srsLine.Points.AddXY(0, CLS_GUI_ANA.GetLineValue(0));
                srsLine.Points.AddXY(dXMax, CLS_GUI_ANA.GetLineValue(dXMax));
            }
            chtGui.Series.Add(srsData);
            chtGui.Series.Add(srsRange);
            chtGui.Series.Add(srsLine);
            chtGui.Invalidate();
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            Calculate();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The dialog closes as soon as DialogResult is set.
            CLS_GUI_ANA.SetLineEnable(true);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label { Location = new Point(12, 9), Size = new Size(560, 16), AutoEllipsis = true };
            this.lblRange = new Label { Location = new Point(12, 36), AutoSize = true, Text = "Points:" };
            this.nudStart = new NumericUpDown { Location = new Point(64, 33), Size = new Size(70, 20), Minimum = 1 };
            this.nudLast = new NumericUpDown { Location = new Point(140, 33), Size = new Size(70, 20), Minimum = 1 };
            this.btnCalc = new Button { Location = new Point(220, 31), Size = new Size(75, 24), Text = "Calc" };
            this.lblResult = new Label { Location = new Point(12, 64), Size = new Size(560, 100) };
            this.chtGui = new Chart { Location = new Point(12, 168), Size = new Size(560, 300) };
            this.btnOk = new Button { Location = new Point(416, 478), Size = new Size(75, 25), Text = "OK" };
            this.btnCancel = new Button { Location = new Point(497, 478), Size = new Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };

            ChartArea cArea = new ChartArea();
            cArea.AxisX.Title = "Q^2";
            cArea.AxisY.Title = "LnI";
            this.chtGui.ChartAreas.Add(cArea);

            this.btnCalc.Click += new EventHandler(btnCalc_Click);
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.Controls.AddRange(new Control[] { lblFile, lblRange, nudStart, nudLast, btnCalc, lblResult, chtGui, btnOk, btnCancel });
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(584, 515);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
