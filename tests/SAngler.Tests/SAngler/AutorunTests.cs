/*
 * Runs SAngler's autorun end to end in a child test host, with images generated here. The
 * constructor starts the form and calibrates it. It also starts a 200 ms timer that answers
 * message boxes, fills the autorun settings dialog once through m_fill, and fills the counter-file
 * dialog from m_sCounter. Each form Fact prepares folders and an image, presses Auto through
 * Start, then adds a second image to the input folder. It waits for the next tmAuto pass to write
 * that image's output and compares column values of the .dat files. Outside the child the
 * constructor does nothing, and the form Facts return early when RanInChild says so.
 */
extern alias sangler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;
using sangler::SAngler;
using Xunit;
using static SAngler.Tests.SAnglerHost;

namespace SAngler.Tests
{
    /// <summary>
    /// Autorun from the Ave tab: the Auto button, fmAutorunSetting filled and Set, then new images dropped into the input
    /// folder are handled on the next tmAuto tick. Images are 487 x 619 Pilatus TIFFs made here (centre 243, 309).
    /// Message boxes are answered Yes / OK.
    /// </summary>
    [Collection("SAnglerForms")]
    public class AutorunTests : IDisposable
    {
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_autorun_" + Path.GetRandomFileName());
        private readonly fmMain m_fm;
        /// <summary>
        /// A Forms timer ticks on the UI thread whenever messages are pumped, including inside a
        /// modal dialog's own loop, so it can answer dialogs that block the test thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_tm = new System.Windows.Forms.Timer { Interval = 200 };
        /// <summary>
        /// One-shot: Start sets it and the tick clears it once it has been used, so Start's null
        /// check proves the settings dialog appeared.
        /// </summary>
        private Action<Form> m_fill;
        /// <summary>
        /// Path given to the counter-file dialog; it stays empty except in the Subtraction 3 test.
        /// </summary>
        private string m_sCounter = "";

        public AutorunTests()
        {
            // Outside the child host no form or folder is made; m_fm stays null, and Dispose then
            // skips cleanup.
            if (!SAnglerHost.InChild) { return; }
            Directory.CreateDirectory(m_sDir);
            m_tm.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, because answering a box or closing a dialog changes
                // OpenForms while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    string sType = f.GetType().Name;
                    if (sType.Contains("MessageBox"))
                    {
                        AnswerYes(f);
                    }
                    else if (sType == "fmAutorunSetting" && m_fill != null)
                    {
                        // Run from the dialog's own message loop, so this timer answers what the filling opens.
                        Action<Form> fill = m_fill;
                        // Cleared before posting, so a later tick cannot fill the same dialog a
                        // second time while the posted action is still waiting.
                        m_fill = null;
                        f.BeginInvoke(new Action(() => { fill(f); Call(f, "btnSet_Click", null, EventArgs.Empty); }));
                    }
                    else if (sType == "fmCounterFile" && f.Visible)
                    {
                        Get<TextBox>(f, "txtCntFile").Text = m_sCounter;
                        Call(f, "btnAddFile_Click", null, EventArgs.Empty);
                        Call(f, "btnEntry_Click", null, EventArgs.Empty);
                    }
                }
            };
            m_tm.Start();
            m_fm = SAnglerHost.Start();
            // Calibrates on a flat image (offset 0, no spot) before any test runs.
            Calibrate(Tif("cal.tif", 0, 0));
        }

        public void Dispose()
        {
            m_tm.Dispose();
            // In the parent host there is no form and no folder to remove.
            if (m_fm == null) { return; }
            // A viewer left open would hold the test host's stderr pipe.
            Get<sangler::SAngler.clsRemoteTraceFunc>(m_fm, "m_cRemote")?.CloseServerExe();
            m_fm.Dispose();
            // The folder is deleted only after the form is disposed, once the form no longer uses
            // it.
            Directory.Delete(m_sDir, true);
        }

        /// <summary>A Pilatus TIFF in the test folder: (x + y) % 50 + iAdd and a Gaussian spot of dSpot at the centre.</summary>
        private string Tif(string sName, int iAdd, double dSpot)
        {
            // The image is 619 rows by 487 columns, indexed [y][x].
            double[][] d = new double[619][];
            for (int y = 0; y < 619; y++)
            {
                d[y] = new double[487];
                // Example: at the centre (243, 309) with iAdd 10 and spot 500, (552 % 50) = 2
                // gives 2 + 10 + 500 = 512. The spot falls to e^(−1) of its peak 60 pixels away.
                for (int x = 0; x < 487; x++) { d[y][x] = (x + y) % 50 + iAdd + dSpot * Math.Exp(-((x - 243.0) * (x - 243.0) + (y - 309.0) * (y - 309.0)) / 3600); }
            }
            string sFile = Path.Combine(m_sDir, sName);
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            File.WriteAllBytes(sFile, new clsPilatusTif().SetImgByteData(487, 619, 4096, "", d));
            return sFile;
        }

        /// <summary>Cal tab: centre (243, 309), 0.1 nm, 1000 mm, registered.</summary>
        private void Calibrate(string sImage)
        {
            // The Calibration tab is selected first, so the draw and register handlers act on that
            // tab's controls.
            Get<TabControl>(m_fm, "tabMain").SelectedIndex = (int)emTabMainIndex.Calibration;
            Get<TextBox>(m_fm, "txtCalImgFile").Text = sImage;
            Call(m_fm, "btnMskDraw_Click", Get<Button>(m_fm, "btnCalDraw"), EventArgs.Empty);
            Get<NumericUpDown>(m_fm, "ntbCenterX").Value = 243;
            Get<NumericUpDown>(m_fm, "ntbCenterY").Value = 309;
            Get<NumericUpDown>(m_fm, "ntbWaveLength").Value = 0.1m;
            Get<NumericUpDown>(m_fm, "ntbDistance").Value = 1000;
            Call(m_fm, "btnRegist_Click", Get<Button>(m_fm, "btnRegist"), EventArgs.Empty);
            Get<TabControl>(m_fm, "tabMain").SelectedIndex = (int)emTabMainIndex.Averaging;
            // After registering, the Averaging tab is left to process every image on its own with
            // normalisation off; the +20 comparison in the Average test relies on plain
            // intensities.
            Get<CheckBox>(m_fm, "ckbPrcAllIndiv").Checked = true;
            Get<CheckBox>(m_fm, "ckbNormlize").Checked = false;
        }

        /// <summary>Ave tab input and output folders (made here).</summary>
        private string Folders(string sIn, string sOut)
        {
            Get<TextBox>(m_fm, "txtAveInputPath").Text = Directory.CreateDirectory(Path.Combine(m_sDir, sIn)).FullName;
            // The assignment's value is the output folder's full path, which callers use to find
            // the .dat files.
            return Get<TextBox>(m_fm, "txtAveOutputPath").Text = Directory.CreateDirectory(Path.Combine(m_sDir, sOut)).FullName;
        }

        /// <summary>The Ave tab's Run on the images given: one .dat per image in folder "ref".</summary>
        private string Average(params string[] arrImage)
        {
            string sOut = Folders("refimg", "ref");
            // The images are moved out of the test folder into "refimg", so only they are
            // averaged. Callers then call Folders again, because this one changes the Ave tab's
            // input and output paths.
            foreach (string s in arrImage) { File.Move(s, Path.Combine(m_sDir, "refimg", Path.GetFileName(s))); }
            Call(m_fm, "btnAveRun_Click", Get<Button>(m_fm, "btnAveRun"), EventArgs.Empty);
            return sOut;
        }

        /// <summary>The Auto button with the dialog filled by fill; returns after the first pass.</summary>
        private void Start(Action<Form> fill)
        {
            m_fill = fill;
            Call(m_fm, "btnAveAuto_Click", Get<Button>(m_fm, "btnAveAuto"), EventArgs.Empty);
            // A null m_fill shows the timer found the settings dialog, filled it and pressed Set
            // before the Auto handler returned.
            Assert.Null(m_fill);
            Assert.True(Get<clsSetup>(m_fm, "CLS_SETUP").AUTORUN_ON, "autorun did not start");
        }

        /// <summary>Pumps messages until the file is there (the next tmAuto tick), at most 40 s.</summary>
        private static void WaitFor(string sFile)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Checked every 50 ms, with messages pumped between checks so the form's tmAuto can
            // tick.
            while (!File.Exists(sFile) && sw.Elapsed.TotalSeconds < 40) { Application.DoEvents(); Thread.Sleep(50); }
            // One more pump after the file appears lets any pending messages run before the caller
            // reads it.
            Application.DoEvents();
            Assert.True(File.Exists(sFile), sFile + " was not written");
        }

        private void Stop()
        {
            // The same Auto button toggles autorun, so a second press stops it.
            Call(m_fm, "btnAveAuto_Click", Get<Button>(m_fm, "btnAveAuto"), EventArgs.Empty);
            Assert.False(Get<clsSetup>(m_fm, "CLS_SETUP").AUTORUN_ON);
        }

        /// <summary>A column of a .dat; a ring with no pixels (empty value) is NaN.</summary>
        private static double[] Column(string sFile, int iCol)
        {
            // Lines that are empty or start with '#' are skipped; the rest are split on tabs, and
            // an empty field becomes NaN.
            return File.ReadAllLines(sFile).Where(s => s.Length > 0 && !s.StartsWith("#")).Select(s => s.Split('\t')[iCol])
                       .Select(s => s.Length == 0 ? double.NaN : double.Parse(s)).ToArray();
        }

        [Fact]
        public void AutorunLogHeldByAnotherWriterGivesUpWithItsError()
        {
            string sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saxs_log_" + Path.GetRandomFileName())).FullName;
            try
            {
                clsCommonLog cLog = new clsCommonLog("sag_autorun", false);
                Assert.True(cLog.SetPath(sDir));
                // FileShare.None keeps the log file locked for the whole block, so every write
                // attempt meets a held file.
                using (new FileStream(cLog.FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // A background thread does not keep the process alive if WriteLines hangs, and
                    // Join bounds the wait at 30 s.
                    Thread t = new Thread(() => cLog.WriteLines(new[] { "line" })) { IsBackground = true };
                    t.Start();
                    Assert.True(t.Join(30000), "WriteLines did not return");
                }
                // After giving up, the log records the failure in ErrMsg.
                Assert.NotEqual("", cLog.ErrMsg);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void AverageOnlyAveragesEachNewImageOnTheNextTickAndLogsIt()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sOut = Folders("in", "out");
            // a.tif is in place before Start, so the first pass, finished when Start returns, has
            // already written a.dat.
            Tif(Path.Combine("in", "a.tif"), 10, 0);
            Start(f => Get<RadioButton>(f, "rdbAverage").Checked = true);
            Assert.True(File.Exists(Path.Combine(sOut, "a.dat")));

            // With offset 30 instead of 10 and no spot, every pixel of b is 20 higher, so each
            // averaged intensity is 20 higher.
            Tif(Path.Combine("in", "b.tif"), 30, 0);
            WaitFor(Path.Combine(sOut, "b.dat"));
            // b is a + 20 everywhere.
            Assert.Equal(Column(Path.Combine(sOut, "a.dat"), 1)[5] + 20, Column(Path.Combine(sOut, "b.dat"), 1)[5], 6);
            string sLog = File.ReadAllText(Get<clsCommonLog>(m_fm, "_AutorunProcess").FilePath);
            Assert.Contains("b.dat", sLog);
            Assert.Contains("Mode: Average [NoPointPickViewer]", sLog);
            Stop();
        }

        [Fact]
        public void PointPickStartsTheViewerFeedsItEachNewFileAndClosesItWithTheProgram()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Folders("in", "out");
            Tif(Path.Combine("in", "a.tif"), 10, 0);
            Start(f =>
            {
                Get<RadioButton>(f, "rdbAverage").Checked = true;
                Get<CheckBox>(f, "ckbUsePointPickViewer").Checked = true;
                Get<NumericUpDown>(f, "ntbPoint").Value = 0.5m;
            });
            sangler::SAngler.clsRemoteTraceFunc cRemote = Get<sangler::SAngler.clsRemoteTraceFunc>(m_fm, "m_cRemote");
            Process pViewer = Process.GetProcessById(cRemote.ServerPid);
            // /proc/<pid>/cmdline holds the process arguments separated by NUL characters.
            string[] arrArg = File.ReadAllText("/proc/" + pViewer.Id + "/cmdline").Split('\0');
            Assert.Contains(arrArg, x => x.EndsWith("PointPickViewer.exe"));
            // The viewer draws on the autorun's cycle, handed on in milliseconds.
            Assert.Contains("Interval=" + Get<clsSetup>(m_fm, "CLS_SETUP").CLS_CONF_PRC.SYSTEM_INFO.AutoCycle, arrArg);

            Tif(Path.Combine("in", "b.tif"), 30, 0);
            // The form appends the name of each .dat it hands to the viewer; the test polls this
            // list for up to 40 s until two have gone.
            List<string> arrSent = Get<List<string>>(m_fm, "m_arrAutoSendFile");
            Stopwatch sw = Stopwatch.StartNew();
            while (arrSent.Count < 2 && sw.Elapsed.TotalSeconds < 40) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.Equal(new[] { "a.dat", "b.dat" }, arrSent.Select(Path.GetFileName));
            // The last send reached the viewer over IPC.
            Assert.True(cRemote.ErrMsg.Length == 0, cRemote.ErrMsg);
            Assert.False(pViewer.HasExited);

            Stop();
            // Closing SAngler must also end the viewer process within 20 s.
            m_fm.Close();
            Assert.True(pViewer.WaitForExit(20000), "PointPickViewer stayed open");
        }

        [Fact]
        public void Subtraction1WritesASubDatForEachNewImage()
        {
            if (SAnglerHost.RanInChild()) { return; }
            // The background is averaged first into ref/back.dat; Folders then points the Ave tab
            // back at in and out.
            string sBack = Path.Combine(Average(Tif("back.tif", 10, 0)), "back.dat");
            string sOut = Folders("in", "out"), sSub = Path.Combine(m_sDir, "sub");
            // The sample adds a spot of 500 at the centre, so it differs from the background by
            // more than a constant.
            Tif(Path.Combine("in", "s0.tif"), 10, 500);
            Start(f =>
            {
                Get<RadioButton>(f, "rdbSubtraction").Checked = true;
                Get<RadioButton>(f, "rdbSubtract1").Checked = true;
                Get<TextBox>(f, "txtOutputPath").Text = Directory.CreateDirectory(sSub).FullName;
                Get<TextBox>(f, "txtBackgroundFile").Text = sBack;
                Get<NumericUpDown>(f, "ntbConversionFactor").Value = 1;
            });
            Assert.True(File.Exists(Path.Combine(sSub, "s0_sub.dat")));

            Tif(Path.Combine("in", "s1.tif"), 20, 500);
            WaitFor(Path.Combine(sSub, "s1_sub.dat"));
            // Subtract 1 with conversion factor 1 is sample minus background; row 5 is compared to
            // six places.
            Assert.Equal(Column(Path.Combine(sOut, "s1.dat"), 1)[5] - Column(sBack, 1)[5], Column(Path.Combine(sSub, "s1_sub.dat"), 1)[5], 6);
            Stop();
        }

        [Fact]
        public void Subtraction3DividesByTheTransmittancesFromTheCounterFile()
        {
            if (SAnglerHost.RanInChild()) { return; }
            m_sCounter = Path.Combine(m_sDir, "counter.txt");
            // Columns are name, I0 and I1; the dark row supplies the offsets 100 and 10 used in
            // the worked transmittances below.
            File.WriteAllText(m_sCounter, "dark.tif\t100\t10\nair.tif\t1000\t500\nback.tif\t1000\t400\ns0.tif\t1000\t300\ns1.tif\t1000\t300\n");
            string sRef = Average(Tif("air.tif", 5, 0), Tif("back.tif", 10, 0));
            string sOut = Folders("in", "out"), sSub = Path.Combine(m_sDir, "sub");
            // The dark image, as the Ave tab's Dark entry leaves it.
            Get<clsCategoryDataAll>(m_fm, "m_cCategoryData").SetFile(emFileCategory.Dark, new[] { Tif("dark.tif", 1, 0) });
            Tif(Path.Combine("in", "s0.tif"), 10, 800);
            Start(f =>
            {
                Get<RadioButton>(f, "rdbSubtraction").Checked = true;
                Get<RadioButton>(f, "rdbSubtract3").Checked = true;
                Get<TextBox>(f, "txtOutputPath").Text = Directory.CreateDirectory(sSub).FullName;
                Get<TextBox>(f, "txtAirFile").Text = Path.Combine(sRef, "air.dat");
                Get<TextBox>(f, "txtBackgroundFile").Text = Path.Combine(sRef, "back.dat");
                Call(f, "btnCounterFile_Click", null, EventArgs.Empty);
                DataGridView dgv = Get<DataGridView>(f, "dgvCategory");
                foreach (int i in new[] { 0, 1, 3 }) { dgv.Rows[i].Cells[3].Value = "01"; }
                Get<ComboBox>(f, "cmbSampleCounter").SelectedIndex = 0;
                Get<NumericUpDown>(f, "ntbConversionFactor").Value = 1;
            });
            Assert.True(File.Exists(Path.Combine(sSub, "s0_sub.dat")));

            Tif(Path.Combine("in", "s1.tif"), 20, 800);
            WaitFor(Path.Combine(sSub, "s1_sub.dat"));
            // T = (I1 - dark I1) / (I0 - dark I0) relative to air: 490 / 900 for air, 390 / 900 and 290 / 900.
            double dTb = 390.0 / 490, dTs = 290.0 / 490;
            double dExpect = Column(Path.Combine(sOut, "s1.dat"), 1)[5] / dTs - Column(Path.Combine(sRef, "back.dat"), 1)[5] / dTb;
            Assert.Equal(dExpect, Column(Path.Combine(sSub, "s1_sub.dat"), 1)[5], 4);
            Stop();
        }
    }
}
