/*
 * Checks the ring statistics of clsHistogram directly, then uses AzHarness to check the intensity
 * bars, the pitch list read from system.xml and the threshold saved to az_config.xml. Tests that
 * rewrite a settings file in the program's folder read it first and write it back in finally, so a
 * failing assertion leaves the file as it was for the next test. A second fmMain then shows what a
 * fresh window loads from that file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AzimuthalIntensityHistogram;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>Ring statistics, threshold and pitch rules of AzimuthalIntensityHistogram.</summary>
    [Collection("Azimuthal")]
    public class AzimuthalRuleTests
    {
        [Fact]
        public void RingStatisticsAreTheMeanTheStandardDeviationAndTheRelativeDeviation()
        {
            clsHistogram cHist = new clsHistogram();
            cHist.SetData(new double[] { 100, 300, 200, 200 });
            Assert.Equal(200, cHist.Average);
            // population S.D. (70.71), shown as "S.D."
            Assert.Equal(Math.Sqrt(5000), cHist.StdDev, 9);
            // Fluctuation is each pixel's distance from the mean over the mean: |100 - 200| / 200
            // = 0.5, and each 200 gives 0.
            Assert.Equal(new[] { 0.5, 0.5, 0, 0 }, cHist.Fluctuation);
            // Returns the position of every pixel with that value; here the two 200s are at 2 and
            // 3.
            Assert.Equal(new[] { 2, 3 }, cHist.GetDataIndex(200));
            Assert.Equal(100, cHist.MinData);
            Assert.Equal(300, cHist.MaxData);

            // a pixel exactly at the threshold is not flagged
            Assert.Equal(0, cHist.GetCountFluctuation(0.5));
            // At 0.49 the 100 and the 300, each 0.5 off, are both counted.
            Assert.Equal(2, cHist.GetCountFluctuation(0.49));

            // an empty ring keeps the earlier result
            cHist.SetData(new double[0]);
            Assert.Equal(4, cHist.DataCount);
        }

        [Fact]
        public void BarsRunFromTheLastPixelAndAreRedOnlyPastTheThreshold()
        {
            AzHarness.Run(new string[0], h =>
            {
                clsHistogram cHist = new clsHistogram();
                cHist.SetData(new double[] { 100, 300, 200, 200 });
                // Set straight into the private field, so no dialog or settings file is involved;
                // 0.4 lies below the 0.5 of the outer pixels.
                typeof(fmMain).GetField("_dDataThreshold", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(h.Form, 0.4);
                Series s = (Series)h.Call("GetSeriesIntensity", "r", cHist);
                // The points run in reverse pixel order (pixels 3, 2, 1, 0), so the two flagged
                // pixels, 300 and 100, are the last two points.
                Assert.Equal(new[] { 200.0, 200, 300, 100 }, s.Points.Select(p => p.YValues[0]));
                Assert.Equal(new[] { false, false, true, true }, s.Points.Select(p => p.Color == Color.Red));
            });
        }

        [Fact]
        public void PitchListFromSystemXmlHoldsOneOverOneToNWithoutTheNegativeEntries()
        {
            AzHarness.Run(new string[0], h =>
            {
                string sSys = Path.Combine(Application.StartupPath, "system.xml");
                string sKeep = File.ReadAllText(sSys);
                try
                {
                    // The whole PixPitch element is replaced: 6 shows up as 1 / 6, while -2 and -5
                    // add nothing.
                    File.WriteAllText(sSys, System.Text.RegularExpressions.Regex.Replace(sKeep, "<PixPitch>.*</PixPitch>", "<PixPitch>6, -2, -5</PixPitch>"));
                    using (fmMain fm = new fmMain(new string[0]))
                    {
                        ComboBox cmb = (ComboBox)fm.Controls.Find("cmbPixPitch", true).Single();
                        Assert.Equal(new[] { "1 / 1", "1 / 3", "1 / 4", "1 / 6" }, cmb.Items.Cast<string>());
                        cmb.SelectedIndex = 2;
                        // Index 2 is 1 / 4, shown with five decimals.
                        Assert.Equal("0.25000", fm.Controls.Find("lblPitch", true).Single().Text);
                    }
                }
                finally
                {
                    File.WriteAllText(sSys, sKeep);
                }
            });
        }

        [Fact]
        public void SettingSavesTheThresholdAndPutsItInTheWindow()
        {
            AzHarness.Run(new string[0], h =>
            {
                string sConf = Path.Combine(Application.StartupPath, "az_config.xml");
                string sKeep = File.ReadAllText(sConf);
                try
                {
                    // Queued before the click so that the dialog the menu item opens is answered
                    // by setting its only NumericUpDown to 0.8 and pressing OK.
                    h.Answer(f =>
                    {
                        f.Controls.OfType<NumericUpDown>().Single().Value = 0.8m;
                        f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    });
                    h.Get<ToolStripMenuItem>("tsmiSetting").PerformClick();
                    Assert.Equal(0.8m, h.C<NumericUpDown>("nudDataThreshold").Value);
                    Assert.Contains("<threshold>0.8</threshold>", File.ReadAllText(sConf));
                    // A new window reads the saved az_config.xml and shows the same threshold.
                    using (fmMain fm = new fmMain(new string[0]))
                    {
                        Assert.Equal(0.8m, ((NumericUpDown)fm.Controls.Find("nudDataThreshold", true).Single()).Value);
                    }
                }
                finally
                {
                    File.WriteAllText(sConf, sKeep);
                }
            });
        }
    }
}
