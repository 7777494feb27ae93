/*
 * Drives SAngler's automatic linkage analysis end to end on the shared UI thread of
 * SAnglerHarness.RunUi. The harness creates and deletes the working folder h.Dir, and the test
 * fills it with two subtracted profiles and an ana_system.xml naming autorg.exe. It loads the
 * system settings, then builds clsAuto by reflection and sets its paths and output object
 * directly. procAutoAnalysis is invoked, and the test waits for the six charts to appear. It then
 * checks the Guinier result file, the two per-profile files in each output folder, and one
 * N-Kratky value traced from autorg's Rg and I0.
 */
extern alias SAnglerExe;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SAnglerExe::SAngler;
using Xunit;

namespace SAngler.Tests
{
    [Collection("SAnglerForms")]
    public class LinkageAnalysisTests
    {
        /// <summary>
        /// Two folders above the test assembly's base directory, then bin, where autorg.exe is
        /// looked up.
        /// </summary>
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        [Fact]
        public void LinkageAnalysisFitsEverySubtractedFileAndDrawsTheCharts()
        {
            // RunUi restores the working directory and deletes h.Dir afterwards, so the change of
            // directory below does not leak into other tests.
            SAnglerHarness.RunUi(h =>
            {
                // What the linkage run leaves: subtracted files in subtract/, one per image and the average of all;
                // the autorg program named in ana_system.xml of the working folder.
                string sSub = Path.Combine(h.Dir, "subtract") + Path.DirectorySeparatorChar;
                // Both folder paths end in a separator, the form in which they are set into
                // clsAuto.
                string sAna = Path.Combine(h.Dir, "analysis") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(sSub);
                // The individual profile (Rg 30) and the average (Rg 20) differ, so "30.00" and
                // "20.00" in the result show that each file was fitted on its own.
                AnalysisWindowTests.WriteProfile(sSub, "s_00001_sub.dat", 30, 1000);
                AnalysisWindowTests.WriteProfile(sSub, "s_all_sub.dat", 20, 500);
                File.WriteAllText(Path.Combine(h.Dir, "ana_system.xml"),
                    "<ana_system><autorg_exe>" + Path.Combine(BIN, "autorg.exe") + "</autorg_exe></ana_system>");
                // ana_system.xml sits in h.Dir, so the analysis has to run with h.Dir as its
                // working folder.
                Environment.CurrentDirectory = h.Dir;

                clsSetup cSet = new clsSetup();
                Assert.True(cSet.CLS_CONF_PRC.loadSystem(AppDomain.CurrentDomain.BaseDirectory), cSet.CLS_CONF_PRC.ErrMsg);
                Assert.Equal(0, cSet.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg);
                // clsAuto is reached by name and built through the constructor matching these
                // eight arguments.
                Type tAuto = typeof(clsSetup).Assembly.GetType("SAngler.clsAuto");
                object cAuto = Activator.CreateInstance(tAuto, h.Dir, cSet, new clsLog("sag_test", false), null, "SAngler", "test", new string[0], 1);
                tAuto.GetProperty("SubtractionPath").SetValue(cAuto, sSub);
                tAuto.GetProperty("AnalysisPath").SetValue(cAuto, sAna);
                // A non-public field, so it is set by reflection with a fresh clsAnalysisOutput
                // that does not show anything.
                tAuto.GetField("CLS_OUTPUT", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cAuto, new clsAnalysisOutput(cSet, "SAngler", "test", false));

                // Invoked without arguments; clsAuto's ErrMsg becomes the failure message.
                Assert.True((bool)tAuto.GetMethod("procAutoAnalysis").Invoke(cAuto, null), (string)tAuto.GetProperty("ErrMsg").GetValue(cAuto));
                // Wait pumps messages for up to 60 s, until at least six PNGs exist anywhere under
                // the analysis folder.
                SAnglerHarness.Wait(() => Directory.GetFiles(sAna, "*.png", SearchOption.AllDirectories).Length >= 6);

                // Single fails unless exactly one Guinier result file was written.
                string sResult = Directory.GetFiles(Path.Combine(sAna, "guinier"), "guinier_result*").Single();
                string sText = File.ReadAllText(sResult);
                Assert.Contains("30.00", sText);
                Assert.Contains("20.00", sText);
                foreach (string sDir in new[] { "log", "guinier", "kratky", "n_kratky" })
                {
                    // One s_* file per profile, two profiles, in each of the four folders.
                    Assert.Equal(2, Directory.GetFiles(Path.Combine(sAna, sDir), "s_*").Length);
                }
                // N-Kratky data from autorg's Rg and I0: (qRg)^2 exp(-(qRg)^2 / 3) against qRg, the same for every particle.
                string[] arrRow = File.ReadAllLines(Path.Combine(sAna, "n_kratky", "s_00001_sub_nkr.dat")).Where(s => s.Length > 0 && !s.StartsWith("#")).ToArray();
                // The 50th data row, where column 3 is q·Rg = 1.5: (1.5)² e^(−1.5²/3) = 2.25
                // e^(−0.75) ≈ 1.063 in column 4.
                double[] arrVal = arrRow[49].Split('\t').Select(double.Parse).ToArray();
                Assert.Equal(1.5, arrVal[3], 4);
                Assert.Equal(2.25 * Math.Exp(-0.75), arrVal[4], 4);
                // Three individual and three multi charts, compared after sorting by file name.
                Assert.Equal(new[] { "indiv_gui.png", "indiv_kra.png", "indiv_log.png", "multi_gui.png", "multi_kra.png", "multi_log.png" },
                    Directory.GetFiles(sAna, "*.png", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(s => s));
            });
        }
    }
}
