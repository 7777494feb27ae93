/*
 * Drives SAngler's analysis plot window (fmAnaPlt) through the main form. Each test writes
 * subtracted profiles of an ideal Guinier particle, opens a plot in one mode, clicks menu items,
 * and checks fitted values, chart points, scaling factors or written files against the closed-form
 * curve. SAnglerHarness.Run supplies the working folder (h.Dir) and the main form. Dialogs a click
 * raises are answered by h.Answer entries registered before that click, and h.Pending == 0
 * afterwards checks none was left over. Controls and private fields are reached by name through
 * SAnglerHarness.Field, so renaming them in the forms breaks these tests.
 */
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
    /// <summary>
    /// xUnit runs tests of one collection one at a time; the tests rely on this, since
    /// Application.OpenForms must hold only the windows the running test opened for the Single()
    /// calls to succeed.
    /// </summary>
    [Collection("SAnglerForms")]
    public class AnalysisWindowTests
    {
        /// <summary>
        /// Two folders up from the test binaries, then bin; autorg.exe is taken from there.
        /// </summary>
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        /// <summary>
        /// Subtracted profile of a Guinier particle (sigma 1 % of I), as the subtraction writes it.
        /// </summary>
        internal static string WriteProfile(string sDir, string sName, double dRg, double dI0)
        {
            // The concentration of 2 in the header is what Concentration normalisation divides by,
            // giving the factor 0.5 and I0PerC = I0 / 2 checked below.
            StringBuilder sb = new StringBuilder("# X axis OutputType: Q [1/A]\n# Sample Conc: 2\n");
            // The points are q = 0.001 i, so q runs from 0.001 to 0.1 and Points[k] stands at q =
            // 0.001 (k + 1).
            for (int i = 1; i <= 100; i++)
            {
                double dQ = 0.001 * i;
                double dI = dI0 * Math.Exp(-dRg * dRg * dQ * dQ / 3);
                // Invariant culture keeps "." as the decimal mark whatever the machine's culture.
                // Example: for Rg 30, I0 1000 and q 0.05, Rg²q²/3 = 0.75, so I = 1000 e^-0.75 ≈
                // 472.4 and sigma ≈ 4.724.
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
                // Points the autorg path in the main form's setup at the copy under BIN.
                SAnglerHarness.Field<clsSetup>(h.Main, "CLS_SETUP").CLS_CONF_PRC.SYSTEM_INFO.AutorgExe = Path.Combine(BIN, "autorg.exe");

                // As the analysis list's Guinier button asks for it.
                clsAnaFrmInfo cInfo = new clsAnaFrmInfo { emClass = emAnaPltMode.Guinier, sName = "Guinier_01", arrFile = new List<string> { sA, sB } };
                // Series are named by full file path, in the order of arrFile.
                h.Main.AddFrmAnaPlt(cInfo);
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();
                Chart cht = SAnglerHarness.Field<Chart>(fmPlt, "chtMain");
                Assert.Equal(new[] { sA, sB }, cht.Series.Select(s => s.Name));
                Assert.Equal("[Guinier] Guinier_01", fmPlt.Text);

                // Tools > Guinier analysis > All auto (autorg).
                h.Answer("Yes");
                // The "Yes" registered just before answers the confirmation this menu item asks
                // for.
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "allAutoautorgToolStripMenuItem").PerformClick();
                List<clsAnaGuiResult> arrRes = SAnglerHarness.Field<List<clsAnaGuiResult>>(fmPlt, "m_arrAnaGuiResult");
                // The profiles are exact Guinier curves, so autorg should return the Rg each was
                // written with.
                Assert.Equal(30, arrRes[0].Rg, 3);
                Assert.Equal(20, arrRes[1].Rg, 3);
                // I0 1000 divided by the header concentration 2.
                Assert.Equal(500, arrRes[0].I0PerC, 2);
                // Only the first space-separated word of the label is compared; the label shows Rg
                // with two decimals.
                Assert.Equal("30.00", SAnglerHarness.Field<Label>(fmPlt, "lblGuiResRg_0").Text.Split(' ')[0]);
                // One fitted-line series, named with the suffix _GuiLine, per fitted file.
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
                // Seen is joined into the failure message so a dialog that went unanswered can be
                // identified.
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                // Only the collected output matches *result*, because the profile names do not
                // contain it.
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
                // The "OK" registered before this call accepts the window's question about which
                // program gives Rg and I0, with autorg chosen.
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.N_Kratky, sName = "N_Kratky_01", arrFile = new List<string> { sA, sB } });
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();

                // Every Guinier particle gives the same curve, (qRg)^2 exp(-(qRg)^2/3): top 3/e at qRg = sqrt(3).
                foreach (Series srs in SAnglerHarness.Field<Chart>(fmPlt, "chtMain").Series)
                {
                    // In normalised Kratky, y = (qRg)² I / I0 against x = qRg. Its derivative
                    // vanishes at x² = 3, so the top is 3/e ≈ 1.104 at x ≈ 1.732.
                    DataPoint ptTop = srs.Points.OrderByDescending(p => p.YValues[0]).First();
                    Assert.Equal(3 / Math.E, ptTop.YValues[0], 2);
                    // The grid does not hit qRg = √3 exactly. For Rg 30 the nearest point is q =
                    // 0.058, so qRg = 1.74; rounding both values to one decimal still gives 1.7.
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
                // The manual fit works on the selected row of the file list.
                SAnglerHarness.Field<DataGridView>(fmPlt, "dgPltFileList").Rows[0].Selected = true;

                // Tools > Guinier analysis > Manual: points 1 to 40 (q*Rg up to 1.2), Calc, OK.
                Label lblResult = null;
                h.Answer(f =>
                {
                    lblResult = SAnglerHarness.Field<Label>(f, "lblResult");
                    SAnglerHarness.Field<NumericUpDown>(f, "nudStart").Value = 1;
                    // nudStart and nudLast count from 1. Point 40 is q = 0.04, which gives qRg =
                    // 1.2 for Rg 30.
                    SAnglerHarness.Field<NumericUpDown>(f, "nudLast").Value = 40;
                    SAnglerHarness.Click(f, "Calc");
                    SAnglerHarness.Click(f, "OK");
                });
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "manualToolStripMenuItem").PerformClick();
                clsAnaGuiResult cRes = SAnglerHarness.Field<List<clsAnaGuiResult>>(fmPlt, "m_arrAnaGuiResult")[0];
                Assert.Equal(30, cRes.Rg, 3);
                Assert.Equal(1000, cRes.I0, 1);
                Assert.True(cRes.DRg > 0 && cRes.DI0 > 0);
                // The stored range is zero-based, so the last chosen point, 40, is expected as 39.
                Assert.Equal(39, cRes.cRangePt.Max);
                // Only autorg judges aggregation.
                Assert.DoesNotContain("aggregated", lblResult.Text);
                Assert.Contains(SAnglerHarness.Field<Chart>(fmPlt, "chtMain").Series, s => s.Name.EndsWith("_GuiLine"));

                // File > Output > Capture image, saved as PNG.
                string sPng = Path.Combine(h.Dir, "guinier.png");
                h.Answer("Save", "Yes");
                h.Answer(f =>
                {
                    // In the save dialog, this picks the editable combo box for the file name,
                    // skipping the one whose type name starts with "Dir".
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !c.GetType().Name.StartsWith("Dir")).Text = sPng;
                    SAnglerHarness.Click(f, "Save");
                });
                h.Answer("OK");
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "captureImageToolStripMenuItem").PerformClick();
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(sPng))
                {
                    // A size over 100 by 100 shows that a real plot image was written.
                    Assert.True(img.Width > 100 && img.Height > 100);
                }
            });
        }
            /// <summary>I of the Guinier particle that WriteProfile writes.</summary>
        private static double Guinier(double dRg, double dI0, double dQ)
        {
            // This must stay the same formula as in WriteProfile, or the expected values drift
            // from the written ones.
            return dI0 * Math.Exp(-dRg * dRg * dQ * dQ / 3);
        }

        [Fact]
        public void LogPlotShowsLogIAndKratkyPlotIQ2()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.Log, sName = "Log_01", arrFile = new List<string> { sA } });
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.Kratky, sName = "Kratky_01", arrFile = new List<string> { sA } });
                // This relies on OpenForms listing forms in the order they were opened: index 0 is
                // Log and index 1 is Kratky.
                fmAnaPlt[] arrPlt = Application.OpenForms.OfType<fmAnaPlt>().ToArray();

                // Log: log10 I against q.
                DataPoint pt = SAnglerHarness.Field<Chart>(arrPlt[0], "chtMain").Series.Single().Points[49];
                // Points[49] is i = 50, so q = 0.05.
                Assert.Equal(0.05, pt.XValue, 9);
                Assert.Equal(Math.Log10(Guinier(30, 1000, 0.05)), pt.YValues[0], 6);

                // Kratky: I q^2, top I0 3 / (e Rg^2) at q = sqrt(3) / Rg.
                DataPoint ptTop = SAnglerHarness.Field<Chart>(arrPlt[1], "chtMain").Series.Single().Points.OrderByDescending(p => p.YValues[0]).First();
                Assert.Equal(1000 * 3 / (Math.E * 900), ptTop.YValues[0], 2);
                // √3 / 30 ≈ 0.0577, and the nearest grid point, 0.058, rounds to the same three
                // decimals.
                Assert.Equal(Math.Sqrt(3) / 30, ptTop.XValue, 3);
            });
        }

        [Fact]
        public void ScalingByConcentrationPeakAndRangeSetsEachFactor()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                string sB = WriteProfile(h.Dir, "b_sub.dat", 20, 500);
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.Log, sName = "Log_01", arrFile = new List<string> { sA, sB } });
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();
                List<clsAnalysisInfo> arrAna = SAnglerHarness.Field<List<clsAnalysisInfo>>(fmPlt, "m_arrAnalysisList");
                // Reads each file's current factor, in file order.
                Func<double[]> getFactor = () => arrAna.Select(a => a.cShowData.dFactor).ToArray();
                Action<bool> scale = bPeak =>
                {
                    h.Answer(f =>
                    {
                        SAnglerHarness.Field<RadioButton>(f, bPeak ? "rdbSclPeak" : "rdbSclRange").Checked = true;
                        SAnglerHarness.Field<NumericUpDown>(f, "ntbSclRangeSt").Value = 0.05m;
                        SAnglerHarness.Field<NumericUpDown>(f, "ntbSclRangeLt").Value = 0.06m;
                        SAnglerHarness.Click(f, "Entry");
                    });
                    h.Answer("Yes", "OK");
                    SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "scaleToolStripMenuItem").PerformClick();
                    Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));
                };

                // Tools > Normalization > Concentration: 1 / conc. each, and the plot follows.
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "cNormToolStripMenuItem").PerformClick();
                // Both headers give concentration 2, so each factor is 1 / 2.
                Assert.Equal(new[] { 0.5, 0.5 }, getFactor());
                Assert.Equal(Math.Log10(0.5 * Guinier(30, 1000, 0.001)), SAnglerHarness.Field<Chart>(fmPlt, "chtMain").Series[0].Points[0].YValues[0], 6);

                // Scale, peak fit over q 0.05 to 0.06: the highest I there (at 0.05) onto the standard's (the first file).
                scale(true);
                // The concentration factors are expected to be replaced, not multiplied, so the
                // standard goes back to 1.
                Assert.Equal(1, getFactor()[0], 6);
                Assert.Equal(Guinier(30, 1000, 0.05) / Guinier(20, 500, 0.05), getFactor()[1], 4);

                // Range fit: the mean ratio over the 11 points of the range.
                scale(false);
                // q 0.050 to 0.060 holds i = 50 to 60, which is 11 points. The ratio 2 e^(-500
                // q²/3) falls from about 1.318 to 1.098 across them.
                Assert.Equal(Enumerable.Range(50, 11).Average(i => Guinier(30, 1000, 0.001 * i) / Guinier(20, 500, 0.001 * i)), getFactor()[1], 4);

                // Reset is expected to put every factor back to 1.
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "resetToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { 1.0, 1.0 }, getFactor());
            });
        }

        [Fact]
        public void OutputDataFileWritesTheMeasuredAndNormalisedValues()
        {
            SAnglerHarness.Run(h =>
            {
                string sA = WriteProfile(h.Dir, "a_sub.dat", 30, 1000);
                h.Main.AddFrmAnaPlt(new clsAnaFrmInfo { emClass = emAnaPltMode.Guinier, sName = "Guinier_01", arrFile = new List<string> { sA } });
                fmAnaPlt fmPlt = Application.OpenForms.OfType<fmAnaPlt>().Single();
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "cNormToolStripMenuItem").PerformClick();

                // File > Output > Output data file, one file per plot.
                string sOut = Directory.CreateDirectory(Path.Combine(h.Dir, "out")).FullName;
                h.Answer(f =>
                {
                    SAnglerHarness.Field<TextBox>(f, "txtOutput").Text = sOut;
                    SAnglerHarness.Field<CheckBox>(f, "ckbOutputIndiv").Checked = true;
                    SAnglerHarness.Click(f, "Save");
                });
                h.Answer("Yes", "OK");
                SAnglerHarness.Field<ToolStripMenuItem>(fmPlt, "outputFileToolStripMenuItem").PerformClick();
                Assert.True(h.Pending == 0, string.Join(" | ", h.Seen));

                // In Guinier mode, the written file name adds _gui to the profile's base name.
                string[] arrLine = File.ReadAllLines(Path.Combine(sOut, "a_sub_gui.dat"));
                // The _nm columns repeat the measured columns after the concentration factor is
                // applied.
                Assert.Contains("# X\tI\tSigI\tX_sqd\tLnI\tLnI_Sig\tX_nm\tI_nm\tSigI_nm\tX_sqd_nm\tLnI_nm\tLnI_Sig_nm", arrLine);
                double[] arrVal = arrLine.First(s => s.Length > 0 && !s.StartsWith("#")).Split('\t').Select(double.Parse).ToArray();
                double dI = Guinier(30, 1000, 0.001);
                Assert.Equal(new[] { 0.001, dI, 0.01 * dI, 1E-6, Math.Log(dI), 0.01, 0.001, 0.5 * dI, 0.005 * dI, 1E-6, Math.Log(0.5 * dI), 0.01 },
                             arrVal, new PrecisionComparer(1E-5));
            });
        }

        /// <summary>
        /// Compares doubles with a tolerance when Assert.Equal checks the expected and written
        /// columns element by element.
        /// </summary>
        private class PrecisionComparer : IEqualityComparer<double>
        {
            private readonly double m_dTol;
            public PrecisionComparer(double dTol) { m_dTol = dTol; }
            /// <summary>
            /// The tolerance is relative above magnitude 1 and absolute below it. Example: with
            /// 1E-5 it allows 0.01 around 1000, and 1E-5 around 1E-6, which leaves the q² column
            /// only loosely checked.
            /// </summary>
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= m_dTol * Math.Max(1, Math.Abs(a)); }
            /// <summary>
            /// A fixed hash puts every value in one bucket so that Equals decides; values within
            /// tolerance could not be given consistent distinct hashes.
            /// </summary>
            public int GetHashCode(double d) { return 0; }
        }
    }
}
