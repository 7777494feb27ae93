extern alias SAnglerExe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SAnglerExe::SAngler;
using Xunit;

namespace SAngler.Tests
{
    [Collection("SAnglerForms")]
    public class AnalysisWindowTests
    {
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        /// <summary>
        /// Subtracted profile of a Guinier particle (sigma 1 % of I), as the subtraction writes it.
        /// </summary>
        internal static string WriteProfile(string sDir, string sName, double dRg, double dI0)
        {
            StringBuilder sb = new StringBuilder("# X axis OutputType: Q [1/A]\n# Sample Conc: 2\n");
            for (int i = 1; i <= 100; i++)
            {
                double dQ = 0.001 * i;
                double dI = dI0 * Math.Exp(-dRg * dRg * dQ * dQ / 3);
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:E6}\t{1:E6}\t{2:E6}\n", dQ, dI, 0.01 * dI);
            }
            string sFile = Path.Combine(sDir, sName);
            File.WriteAllText(sFile, sb.ToString());
            return sFile;
        }

        [Fact]
        public void GuinierWindowFitsEveryFileWithAutorgAndOutputsTheResults()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                string sB = WriteProfile(h.Dir, "b_sub.dat", 20, 500);
                SAnglerHarness.Field<clsSetup>(h.Main, "CLS_SETUP").CLS_CONF_PRC.SYSTEM_INFO.AutorgExe = Path.Combine(BIN, "autorg.exe");

                // As the analysis list's Guinier button asks for it.
                clsAnaFrmInfo cInfo = new clsAnaFrmInfo { emClass = emAnaPltMode.Guinier, sName = "Guinier_01", arrFile = new List<string> { sA, sB } };
                h.Main.AddFrmAnaPlt(cInfo);
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();
                Chart cht = SAnglerHarness.Field<Chart>(fmPlt, "chtMain");
                Assert.Equal(new[] { sA, sB }, cht.Series.Select(s => s.Name));
                Assert.Equal("[Guinier] Guinier_01", fmPlt.Text);

                // Tools > Guinier analysis > All auto (autorg).
                h.Answer("Yes");
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "allAutoautorgToolStripMenuItem").PerformClick();
                List<clsAnaGuiResult> arrRes = SAnglerHarness.Field<List<clsAnaGuiResult>>(fmPlt, "m_arrAnaGuiResult");
                Assert.Equal(30, arrRes[0].Rg, 3);
                Assert.Equal(20, arrRes[1].Rg, 3);
                Assert.Equal(500, arrRes[0].I0PerC, 2);
                Assert.Equal("30.00", SAnglerHarness.Field<Label>(fmPlt, "lblGuiResRg_0").Text.Split(' ')[0]);
                Assert.Equal(2, cht.Series.Count(s => s.Name.EndsWith("_GuiLine")));

                // File > Output > Output result data, into one file.
                h.Answer(f =>
                {
                    SAnglerHarness.Field<TextBox>(f, "txtOutput").Text = h.Dir;
                    SAnglerHarness.Field<CheckBox>(f, "ckbOutputCollect").Checked = true;
                    SAnglerHarness.Field<TextBox>(f, "txtOutputCollect").Text = "result";
                    SAnglerHarness.Click(f, "Save");
                });
                h.Answer("Yes", "OK");
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "outputResultDataToolStripMenuItem").PerformClick();
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                string sResult = Directory.GetFiles(h.Dir, "*result*").Single();
                string sText = File.ReadAllText(sResult);
                Assert.Contains("a_sub.dat", sText);
                Assert.Contains("30.00", sText);
                Assert.Contains("20.00", sText);
            });
        }

        [Fact]
        public void NormalisedKratkyPlotTakesRgAndI0FromTheChosenAutorg()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                string sB = WriteProfile(h.Dir, "b_sub.dat", 20, 500);
                SAnglerHarness.Field<clsSetup>(h.Main, "CLS_SETUP").CLS_CONF_PRC.SYSTEM_INFO.AutorgExe = Path.Combine(BIN, "autorg.exe");

                // The window first asks which program gives Rg and I0: autorg.
                h.Answer("OK");
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.N_Kratky, sName = "N_Kratky_01", arrFile = new List<string> { sA, sB } });
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();

                // Every Guinier particle gives the same curve, (qRg)^2 exp(-(qRg)^2/3): top 3/e at qRg = sqrt(3).
                foreach (Series srs in SAnglerHarness.Field<Chart>(fmPlt, "chtMain").Series)
                {
                    DataPoint ptTop = srs.Points.OrderByDescending(p => p.YValues[0]).First();
                    Assert.Equal(3 / Math.E, ptTop.YValues[0], 2);
                    Assert.Equal(Math.Sqrt(3), ptTop.XValue, 1);
                }
            });
        }

        [Fact]
        public void ManualGuinierFitOfTheSelectedFileAndCaptureOfThePlot()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.Guinier, sName = "Guinier_01", arrFile = new List<string> { sA } });
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();
                SAnglerHarness.Field<DataGridView>(fmPlt, "dgPltFileList").Rows[0].Selected = true;

                // Tools > Guinier analysis > Manual: points 1 to 40 (q*Rg up to 1.2), Calc, OK.
                h.Answer(f =>
                {
                    SAnglerHarness.Field<NumericUpDown>(f, "nudStart").Value = 1;
                    SAnglerHarness.Field<NumericUpDown>(f, "nudLast").Value = 40;
                    SAnglerHarness.Click(f, "Calc");
                    SAnglerHarness.Click(f, "OK");
                });
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "manualToolStripMenuItem").PerformClick();
                clsAnaGuiResult cRes = SAnglerHarness.Field<List<clsAnaGuiResult>>(fmPlt, "m_arrAnaGuiResult")[0];
                Assert.Equal(30, cRes.Rg, 3);
                Assert.Equal(1000, cRes.I0, 1);
                Assert.True(cRes.DRg > 0 && cRes.DI0 > 0);
                Assert.Equal(39, cRes.cRangePt.Max);
                Assert.Contains(SAnglerHarness.Field<Chart>(fmPlt, "chtMain").Series, s => s.Name.EndsWith("_GuiLine"));

                // File > Output > Capture image, saved as PNG.
                string sPng = Path.Combine(h.Dir, "guinier.png");
                h.Answer("Save", "Yes");
                h.Answer(f =>
                {
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !c.GetType().Name.StartsWith("Dir")).Text = sPng;
                    SAnglerHarness.Click(f, "Save");
                });
                h.Answer("OK");
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "captureImageToolStripMenuItem").PerformClick();
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(sPng))
                {
                    Assert.True(img.Width > 100 && img.Height > 100);
                }
            });
        }
    }
}
