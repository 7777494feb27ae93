/*
 * Each test runs in its own process. There the constructor creates a temporary folder with an out
 * subfolder and a counter file, starts a 200 ms timer that answers every message box, and starts
 * fmMain. The tests fill a panel's controls by reflection, drop or enter profiles written by
 * SubtractionData, call the panel's button handlers directly, and read back the written rows. Dat
 * adds a "# Ch:" header line with I0 and I1 counts for the named image. SetCategory prepares
 * facility, columns, counter file and dark image, and must come before any file is dropped.
 */
extern alias sangler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using clsImgAggrPrj;
using sangler::SAngler;
using Xunit;
using static SAngler.Tests.SAnglerHost;

namespace SAngler.Tests
{
    /// <summary>
    /// The jobs of the Subtraction 1/2/3 and ABS tabs, through the panels as fmMain holds them.
    /// Counts as in SubtractionRulesTests: T(air) 1, T(cell) 0.5, T(water) 0.4, T(GC) 0.2,
    /// T(back) 0.8, T(s1) 0.6.
    /// </summary>
    [Collection("SAnglerForms")]
    public class SubtractionJobTests : IDisposable
    {
        /// <summary>
        /// A random name per test instance keeps runs apart; the folder is created only in the
        /// child process.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_subjob_" + Path.GetRandomFileName());
        private readonly string m_sOut;
        private readonly string m_sCounter;
        private readonly fmMain m_fm;
        private readonly Timer m_tmYes = new Timer { Interval = 200 };

        /// <summary>
        /// These are the I0 and I1 counts per image name. Dat looks up its image here, so any image
        /// passed to Dat needs an entry, or the lookup throws.
        /// </summary>
        private static readonly Dictionary<string, string> CH = new Dictionary<string, string>
        {
            { "air.tif", "[I0]1100\t[I1]510" }, { "cell.tif", "[I0]1100\t[I1]260" }, { "water.tif", "[I0]1100\t[I1]210" },
            { "gc.tif", "[I0]1100\t[I1]110" }, { "back.tif", "[I0]1100\t[I1]410" }, { "s1.tif", "[I0]1100\t[I1]310" },
        };

        public SubtractionJobTests()
        {
            if (!SAnglerHost.InChild) { return; }
            Directory.CreateDirectory(m_sDir);
            m_sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            m_sCounter = SubtractionData.WriteCounter(m_sDir, "counter.txt");
            // Message boxes are answered Yes (or OK).
            m_tmYes.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, because answering a box closes it and changes
                // OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    AnswerYes(f);
                }
            };
            m_tmYes.Start();
            m_fm = SAnglerHost.Start();
        }

        public void Dispose()
        {
            m_tmYes.Dispose();
            // A test-host instance created no form and no folder, so there is nothing more to
            // remove.
            if (m_fm == null) { return; }
            m_fm.Dispose();
            Directory.Delete(m_sDir, true);
        }

        private string Dat(string sName, string sImage, string sRows)
        {
            string sFile = SubtractionData.WriteDat(m_sDir, sName, new[] { sImage }, sRows, m_sCounter);
            // The Ch line goes right after the counter-file header. If WriteDat's header text ever
            // differs from "# Counter file: <path>\n", Replace changes nothing and the profile
            // carries no counts.
            File.WriteAllText(sFile, File.ReadAllText(sFile).Replace("# Counter file: " + m_sCounter + "\n",
                "# Counter file: " + m_sCounter + "\n# Ch: " + CH[sImage] + "\n"));
            return sFile;
        }

        private static void Drop(object u, string sGrid, string sFile)
        {
            // The data has the same shape as a file dragged from a file manager. The drop handler
            // gets the grid as its sender.
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { sFile });
            Call(u, "dgvCategoryFile_DragDrop", Get<DataGridView>(u, sGrid), new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>Facility PF with I0 / I1, the counter file, and the dark image in row 0.</summary>
        private void SetCategory(UserControl u, int iTab)
        {
            Get<TabControl>(m_fm, "tabMain").SelectedIndex = iTab;
            ComboBox cmbF = Get<ComboBox>(u, "cmbFacility");
            // IndexOf gives -1 when PF is not listed, and that clears the selection instead of
            // choosing a facility.
            cmbF.SelectedIndex = cmbF.Items.IndexOf("PF");
            // I0 is read from the counter file's column 0 and I1 from column 1, matching the Ch
            // lines in CH.
            Get<ComboBox>(u, "cmbColI0").SelectedIndex = 0;
            Get<ComboBox>(u, "cmbColI1").SelectedIndex = 1;
            // As the panel's counter-file button does: the main window first, then the panel.
            m_fm.SendCounterFileToOtherControl(new[] { m_sCounter }, (emTabMainIndex)iTab);
            Call(u, "RecieveCounterFileToOtherControl", new List<string> { m_sCounter });
            // The dark image is set in fmMain's shared category data, not in the panel itself.
            Get<clsCategoryDataAll>(m_fm, "m_cCategoryData").SetFile(emFileCategory.Dark, new[] { Path.Combine(m_sDir, "dark.tif") });
            Get<DataGridView>(u, "dgvCategory").Rows[0].Cells[3].Value = "01";
        }

        private string[] Rows(string sFile)
        {
            // Header lines starting with "#" are dropped; the data rows are compared as written,
            // including the number formatting.
            return File.ReadAllLines(sFile).Where(s => !s.StartsWith("#")).ToArray();
        }

        [Fact]
        public void Subtraction1WritesSampleMinusBackgroundOverCf()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclSub1Control u = Get<uclSub1Control>(m_fm, "uclSub1");
            // Rows are q, intensity, error; these profiles name no image and no counter file.
            string sBack = SubtractionData.WriteDat(m_sDir, "bg.dat", null, "0.1\t6\t3\n0.2\t4\t0\n");
            string s1 = SubtractionData.WriteDat(m_sDir, "s1.dat", null, "0.1\t10\t4\n0.2\t8\t1\n");
            // s2 has one point where the background has two.
            string s2 = SubtractionData.WriteDat(m_sDir, "s2.dat", null, "0.1\t10\t4\n");
            Get<TextBox>(u, "txtOutput").Text = m_sOut;
            Get<TextBox>(u, "txtBackground").Text = sBack;
            Call(u, "EntryDatFileSampleList", (object)new[] { s1, s2 });
            // Cell 3 holds s1's factor, the 2 that multiplies 10 in the expected (10 * 2 - 6) / 2.
            Get<DataGridView>(u, "dgvSample").Rows[0].Cells[3].Value = "2";
            Get<NumericUpDown>(u, "ntbConversionFactor").Value = 2;

            Call(u, "btnSubtract_Click", null, EventArgs.Empty);

            // (10 * 2 - 6) / 2 and [(4 * 2)^2 + 3^2]^(1/2) / 2; s2 has another number of points.
            Assert.Equal(new[] { "0.1\t7\t" + (Math.Sqrt(73) / 2), "0.2\t6\t1" }, Rows(Path.Combine(m_sOut, "s1_sub.dat")));
            // A sample with a mismatched point count is skipped, leaving no output file.
            Assert.False(File.Exists(Path.Combine(m_sOut, "s2_sub.dat")));
        }

        [Fact]
        public void Subtraction2AveragesTransmittancesAndSubtractsWithPhiFromPsv()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclSub2Control u = Get<uclSub2Control>(m_fm, "uclSub2");
            SetCategory(u, (int)emTabMainIndex.Subtract_2);
            Drop(u, "dgvAirFile", Dat("air.dat", "air.tif", "0.1\t1\t0.1\n"));
            Drop(u, "dgvBackgroundFile", Dat("back.dat", "back.tif", "0.1\t4\t0.2\n"));
            Drop(u, "dgvSampleFile", Dat("s1.dat", "s1.tif", "0.1\t6\t0.3\n"));
            // This 10 is the value that enters Phi below as 10 * 0.73 / 1000.
            Get<DataGridView>(u, "dgvSampleFile").Rows[0].Cells[3].Value = "10.00000";
            Get<TextBox>(u, "txtOutput").Text = m_sOut;
            Get<RadioButton>(u, "rdbUsePsv").Checked = true;
            Get<NumericUpDown>(u, "ntbPsv").Value = 0.73m;
            Get<NumericUpDown>(u, "ntbConversionFactor").Value = 2;

            // Averaging fills column 7 of rows 1, 3 and 4 (air, background and sample) with the
            // transmittances 1, 0.8 and 0.6.
            Call(u, "btnAverage_Click", null, EventArgs.Empty);
            DataGridView dgv = Get<DataGridView>(u, "dgvCategory");
            Assert.Equal(new[] { "1.00000", "0.80000", "0.60000" }, new[] { 1, 3, 4 }.Select(i => dgv.Rows[i].Cells[7].Value));

            // The button lies inside the tab, where a user can click it.
            Assert.True(u.ClientRectangle.Contains(Get<Button>(u, "btnSubtract").Bounds));
            Call(u, "btnSubtract_Click", null, EventArgs.Empty);
            // Phi = 1 - 10 * 0.73 / 1000; (6 / 0.6 - Phi * 4 / 0.8) / 2
            string[] arr = Rows(Path.Combine(m_sOut, "s1_sub.dat"))[0].Split('\t');
            // Phi is 1 - 0.0073 = 0.9927, so the expected value is (10 - 4.9635) / 2 = 2.51825,
            // compared to nine decimals.
            Assert.Equal((10 - 0.9927 * 5) / 2, double.Parse(arr[1]), 9);
        }

        [Fact]
        public void Subtraction3SubtractsEachSampleAndListsOneWithoutCounterData()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclSub3Control u = Get<uclSub3Control>(m_fm, "uclSub3");
            // A counter file entered in another tab is offered for the samples.
            m_fm.SendCounterFileToOtherControl(new[] { m_sCounter }, emTabMainIndex.Subtract_2);
            Get<TabControl>(m_fm, "tabMain").SelectedIndex = (int)emTabMainIndex.Subtract_3;
            Assert.Single(Get<ComboBox>(u, "cmbSampleCounter").Items);
            SetCategory(u, (int)emTabMainIndex.Subtract_3);
            foreach (Tuple<string, emFileCategory> t in new[] { Tuple.Create(Dat("air.dat", "air.tif", "0.1\t1\t0.1\n"), emFileCategory.Air),
                                                                Tuple.Create(Dat("back.dat", "back.tif", "0.1\t4\t0.2\n"), emFileCategory.Background) })
            {
                // The third element is an out parameter for the error text. Invoke writes it back
                // into arr, so a failure reports the panel's own message.
                object[] arr = { t.Item2, t.Item1, "" };
                Assert.True((bool)Call(u, "CheckDatFileEntry", arr), (string)arr[2]);
                Call(u, "SetCategoryDataAndSendMainForm", t.Item1, 1.0, t.Item2);
            }
            string s1 = Dat("s1.dat", "s1.tif", "0.1\t6\t0.3\n");
            // s2 names s3.tif, which has no CH entry, and it is written without a Ch line, so its
            // counts cannot be found.
            string s2 = SubtractionData.WriteDat(m_sDir, "s2.dat", new[] { "s3.tif" }, "0.1\t6\t0.3\n", m_sCounter);
            Call(u, "EntryDatFileSampleList", (object)new[] { s1, s2 });
            Get<ComboBox>(u, "cmbSampleCounter").SelectedIndex = 0;
            Get<TextBox>(u, "txtOutput").Text = m_sOut;
            Get<NumericUpDown>(u, "ntbConversionFactor").Value = 2;

            Call(u, "btnSubtract_Click", null, EventArgs.Empty);

            // (6 / 0.6 - 4 / 0.8) / 2, [(0.3 / 0.6)^2 + (0.2 / 0.8)^2]^(1/2) / 2
            Assert.Equal(new[] { "0.1\t2.5\t" + (Math.Sqrt(0.3125) / 2) }, Rows(Path.Combine(m_sOut, "s1_sub.dat")));
            Assert.False(File.Exists(Path.Combine(m_sOut, "s2_sub.dat")));
            // The failed sample is recorded in fmMain by its image path, not by its profile path.
            Assert.Contains(Path.Combine(m_sDir, "s3.tif"), Get<List<string>>(m_fm, "m_arrAutoSubSampleErrShow"));
        }

        [Fact]
        public void Subtraction2KeepsTheAirMultiplierWhenAnotherAirFileIsDroppedWithTheFileCellCurrent()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclSub2Control u = Get<uclSub2Control>(m_fm, "uclSub2");
            SetCategory(u, (int)emTabMainIndex.Subtract_2);
            Drop(u, "dgvAirFile", Dat("air.dat", "air.tif", "0.1\t1\t0.1\n"));
            DataGridView dgv = Get<DataGridView>(u, "dgvAirFile");
            // Column 2 of the first row is made current before the second drop; the multiplier
            // must stay at its 1.0.
            dgv.CurrentCell = dgv[2, 0];

            Drop(u, "dgvAirFile", Dat("air2.dat", "air.tif", "0.1\t1\t0.1\n"));

            Assert.Equal(1.0, Get<clsSubtractCondition2Info>(u, "m_cSubtraction").Air.Multi);
        }

        [Fact]
        public void Subtraction3KeepsTheAirMultiplierWhenAnotherAirFileIsDroppedWithTheFileCellCurrent()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclSub3Control u = Get<uclSub3Control>(m_fm, "uclSub3");
            SetCategory(u, (int)emTabMainIndex.Subtract_3);
            Drop(u, "dgvAirFile", Dat("air.dat", "air.tif", "0.1\t1\t0.1\n"));
            DataGridView dgv = Get<DataGridView>(u, "dgvAirFile");
            dgv.CurrentCell = dgv[2, 0];

            Drop(u, "dgvAirFile", Dat("air2.dat", "air.tif", "0.1\t1\t0.1\n"));

            Assert.Equal(1.0, Get<clsSubtractCondition3Info>(u, "m_cSubtraction").Air.Multi);
        }

        [Fact]
        public void AbsWaterWritesWaterMinusCellAndSetsTheFactorInTheSubtractionTabs()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclAbsControl u = Get<uclAbsControl>(m_fm, "uclCtrlW");
            SetCategory(u, (int)emTabMainIndex.AbsW);
            Get<TextBox>(u, "txtWCalibAir").Text = Dat("air.dat", "air.tif", "0.1\t1\t0.1\n0.2\t1\t0.1\n");
            Get<TextBox>(u, "txtWCalibCell").Text = Dat("cell.dat", "cell.tif", "0.1\t1\t0.3\n0.2\t0.5\t0.1\n");
            // The water profile carries no Ch: its counts come from the counter file it names.
            Get<TextBox>(u, "txtWCalibWater").Text = SubtractionData.WriteDat(m_sDir, "water.dat", new[] { "water.tif" }, "0.1\t2\t0.4\n0.2\t1\t0.2\n", m_sCounter);

            Call(u, "btnWCalibrationRun_Click", null, EventArgs.Empty);

            // 2 / 0.4 - 1 / 0.5 = 3, 1 / 0.4 - 0.5 / 0.5 = 1.5
            string[] arr = Rows(Path.Combine(m_sDir, "water_abs.dat"));
            Assert.Equal(new[] { "3", "1.5" }, arr.Select(s => s.Split('\t')[1]));
            Assert.Contains("# T_water: 0.4", File.ReadAllLines(Path.Combine(m_sDir, "water_abs.dat")));

            // CF = mean I / 0.0165 = 2.25 / 0.0165
            uclAbsPlt p = Get<uclAbsPlt>(m_fm, "uclAbs");
            // The ABS plot panel averages the profile's intensities, writes water_abs.abs beside
            // it, and puts the factor into the Subtraction 3 panel.
            Call(p, "btnSetAverage_Click", null, EventArgs.Empty);
            // The mean of 3 and 1.5 is 2.25, so the factor is about 136.36, compared to six
            // decimals.
            Assert.Equal(2.25 / 0.0165, (double)Get<NumericUpDown>(Get<uclSub3Control>(m_fm, "uclSub3"), "ntbConversionFactor").Value, 6);
            Assert.True(File.Exists(Path.Combine(m_sDir, "water_abs.abs")));
        }

        [Fact]
        public void AbsGlassyCarbonFactorIsTheMeanRatioToNist()
        {
            if (SAnglerHost.RanInChild()) { return; }
            uclAbsControl u = Get<uclAbsControl>(m_fm, "uclCtrlGc");
            uclAbsPlt p = Get<uclAbsPlt>(m_fm, "uclAbsGc");
            // The reference file sits in the test folder with the same two q values as the glassy
            // carbon profile, so each point has a reference value.
            File.WriteAllText(Path.Combine(m_sDir, "NIST_GC_data.txt"), "0.1\t20\n0.2\t10\n");
            clsStandardNistData cNist = new clsStandardNistData();
            string sErr = "";
            Assert.True(cNist.LoadData(m_sDir, ref sErr), sErr);
            // The plot panel needs the reference data before averaging, because the factor is the
            // mean ratio to it.
            p.SetNistData(cNist);
            SetCategory(u, (int)emTabMainIndex.AbsGc);
            Get<TextBox>(u, "txtGcCalibAir").Text = Dat("air.dat", "air.tif", "0.1\t1\t0.1\n0.2\t1\t0.1\n");
            Get<TextBox>(u, "txtGcCalibStd").Text = Dat("gc.dat", "gc.tif", "0.1\t3\t0.2\n0.2\t2\t0.2\n");

            Call(u, "btnGcCalibrationRun_Click", null, EventArgs.Empty);

            // 3 / 0.2 - 1 = 14, 2 / 0.2 - 1 = 9; CF = (14 / 20 + 9 / 10) / 2
            Assert.Equal(new[] { "14", "9" }, Rows(Path.Combine(m_sDir, "gc_abs.dat")).Select(s => s.Split('\t')[1]));
            Call(p, "btnSetAverage_Click", null, EventArgs.Empty);
            // 14 / 20 = 0.7 and 9 / 10 = 0.9, whose mean 0.8 is written with seven decimals.
            Assert.Contains("# CF: 0.8000000", File.ReadAllLines(Path.Combine(m_sDir, "gc_abs.abs")));
        }
    }
}
