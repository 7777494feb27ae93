/*
 * Runs SAngler's Eiger (HDF5) jobs end to end on master files that WorkerTests.WriteEigerFiles
 * writes into a per-test temporary folder, which the constructor creates and Dispose deletes.
 * Private form members are reached by reflection: Call finds a method by name and argument count,
 * and Get from SAnglerHost reads a named field. Each test returns at once when
 * SAnglerHost.RanInChild reports true. The averaging and converter tests set the Eiger detector
 * before any job setup, so the main form treats its input as HDF data. The converter test then
 * keeps the message loop running until the converted image comes back.
 */
extern alias sangler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;
using sangler::SAngler;
using Xunit;
using static SAngler.Tests.SAnglerHost;

namespace SAngler.Tests
{
    /// <summary>
    /// SAngler's Eiger jobs on a small master file written by WorkerTests.WriteEigerFiles, with Worker read through
    /// clsEigerHdfPythonFunc. Form tests run in their own process (SAnglerHost).
    /// </summary>
    public class EigerJobTests : IDisposable
    {
        /// <summary>
        /// Instance members of any visibility, so reflection reaches the forms' private handlers
        /// and fields as well as public ones.
        /// </summary>
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own random folder.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_eigerjob_" + Path.GetRandomFileName());

        public EigerJobTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the data files, write.py and the "out" subfolder.
            Directory.Delete(m_sDir, true);
        }

        private static object Call(object o, string sName, params object[] arr)
        {
            // Overloads are told apart only by parameter count, so the first method with that name
            // and that count is the one invoked.
            return o.GetType().GetMethods(BF).First(m => m.Name == sName && m.GetParameters().Length == arr.Length).Invoke(o, arr);
        }

        private static string PyFolder([CallerFilePath] string sSource = "")
        {
            // CallerFilePath fills in this source file's path at compile time, so the py folder is
            // found three levels up in the source tree, not next to the build output.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sSource), "..", "..", "..", "SAngler", "py"));
        }

        private static void Pump(Func<bool> done, string sWhat)
        {
            // Keeps the WinForms message loop running so work posted to the UI thread can
            // complete, polling every 20 ms for up to 60 s. The final check of done fails with
            // sWhat on a timeout.
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), sWhat);
        }

        /// <summary>The shipped detector.xml's ".h5" detector, its last (Custom) model, set as the detector tab's Set button does.</summary>
        private static void SetEigerDetector(fmMain fm, int iWidth, int iHeight)
        {
            // Single throws if the detector configuration lists no ".h5" file type or more than
            // one.
            clsFileType cType = Get<clsSetup>(fm, "CLS_SETUP").CLS_CONF_PRC.DETECTOR_INFO.FileType.Single(t => t.ImgExtension == ".h5");
            stSetDetector st = new stSetDetector(cType.Id, cType.DetectorType.Last().Id, iWidth, iHeight, cType.PixWidth, cType.PixHeight, ".h5");
            typeof(fmMain).GetField("m_stCalibrationDetector", BF).SetValue(fm, st);
            Call(fm, "SetConfDetector", st);
            Call(fm, "SetAveDetectorInfo", ".h5", cType.PixWidth, cType.PixHeight);
            // Confirms the form now treats input as HDF data before the test sets up a job.
            Assert.True(fm.IsHdfData);
        }

        /// <summary>
        /// With inlining off, the bridge stays local to this frame, so once DropBridge returns the
        /// caller holds no reference to it and a collection can finalize it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DropBridge()
        {
            new clsEigerHdfPythonFunc(PyFolder(), 1, false);
        }

        [Fact]
        public void EigerListShowsTheDatalistsAndFramesOfThePickedMasterFileAndEntersThem()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sMaster = WorkerTests.WriteEigerFiles(m_sDir);
            clsEigerHdfPythonFunc cPython = new clsEigerHdfPythonFunc(PyFolder(), 2, false);
            using (fmEigerList fm = new fmEigerList(null, new clsConfigProcess(), cPython, Color.White, new[] { ".h5" }, 1, 0, 0, "",
                null, m_sDir, "_master", false, null, false))
            {
                // DoEvents after Show lets the form's load handling fill the file combo before the
                // test reads it.
                fm.Show();
                Application.DoEvents();
                // The number is the place among all .h5 files of the folder; the filter shows the master file.
                ComboBox cmbFile = Get<ComboBox>(fm, "cmbHdfFile");
                // Sorted, the folder's .h5 files are test_data_000001.h5, test_data_000002.h5 and
                // test_master.h5, so the master is third, at place 2 counting from 0.
                Assert.Equal(new object[] { "0002: test_master.h5" }, cmbFile.Items.Cast<object>().ToArray());

                // The datalist combo is read straight after this selection, so picking a file
                // fills it at once.
                cmbFile.SelectedIndex = 0;
                ComboBox cmbList = Get<ComboBox>(fm, "cmbDatalist");
                Assert.Equal(new object[] { "data_000001", "data_000002" }, cmbList.Items.Cast<object>().ToArray());
                // Index 1 is data_000002, which holds two frames, so the grid lists the indexes 0
                // and 1 within that data file.
                cmbList.SelectedIndex = 1;
                DataGridView dgvIndex = Get<DataGridView>(fm, "dgvIndex");
                Assert.Equal(new object[] { "0", "1" }, dgvIndex.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());

                // All rows are selected so that the add button queues both frames of the chosen
                // datalist.
                dgvIndex.SelectAll();
                Call(fm, "btnAddEntry_Click", null, EventArgs.Empty);
                Get<CheckBox>(fm, "chkIndiv").Checked = true;
                Call(fm, "btnEntry_Click", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, fm.DialogResult);
                Assert.Equal(1, fm.Process);
                clsEigerEntryFile cEntry = Assert.Single(fm.EntryItem);
                // The folder comes back joined with SAngler's "\\" (MONO_IOMAP maps it); the file is the master file.
                Assert.Equal("test_master.h5", Path.GetFileName(cEntry.File));
                Assert.Equal("data_000002", Assert.Single(cEntry.Datalists).Datalist);
                // The indexes are sorted before the comparison, so the order in which the selected
                // rows reach the entry does not matter.
                Assert.Equal(new[] { 0, 1 }, cEntry.Datalists[0].Indexes.OrderBy(i => i).ToArray());
            }
        }

        [Fact]
        public void AveragingAnEigerRangeWritesTheAverageOfItsFramesToADat()
        {
            if (SAnglerHost.RanInChild()) { return; }
            // Frames are 40 x 30 so that there is a ring of pixels around the centre set below.
            // The detector is set to the same size.
            string sMaster = WorkerTests.WriteEigerFiles(m_sDir, 40, 30);
            string sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            using (fmMain fm = SAnglerHost.Start())
            {
                SetEigerDetector(fm, 40, 30);
                clsConfig cConf = Get<clsSetup>(fm, "CLS_SETUP").CLS_CONF_PRC.CONFIG_INFO;
                // The centre (20, 15) is the point that the expected mean further down is computed
                // at.
                cConf.Center = new PointF(20, 15);
                cConf.Distance = 1000;
                cConf.WaveLength = 1.5;
                Get<TextBox>(fm, "txtAveInputPath").Text = m_sDir;
                Get<TextBox>(fm, "txtAveOutputPath").Text = sOut;
                // A range of frames 0-2 of data_000001, averaged (Process bit 2) as "ave1".
                clsEigerEntryFile cEntry = new clsEigerEntryFile { File = sMaster, Datalists = new List<clsEigerEntryDatalist> {
                    new clsEigerEntryDatalist { Datalist = "data_000001", DatalistIndex = 0, Indexes = new List<int> { 0, 1, 2 } } } };
                Call(fm, "ChangeAveRageEigerList", 0, 2, "ave1", new[] { cEntry });

                // Copies the form's paths and list into the averaging job before prcAveraging runs
                // it. prcAveraging returns true when the job succeeds.
                Call(fm, "SetAveragingInfo");
                Assert.True((bool)Call(fm, "prcAveraging"));

                string[] arrLine = File.ReadAllLines(Path.Combine(sOut, "ave1.dat"));
                // The average's header names the range's first frame (the order it is written for).
                Assert.Contains("# Item: " + sMaster + "\tdata_000001\t0", arrLine);
                string[] arrRow = arrLine.Where(l => !l.StartsWith("#")).ToArray();
                Assert.NotEmpty(arrRow);
                // Frames k hold 100 * k + (40 * y + x): their mean over a ring about (20, 15) is 100 + 40 * 15 + 20.
                Assert.Equal(720, double.Parse(arrRow[0].Split('\t')[1]), 6);
            }
            // After the form is disposed, ave1.dat is the only file the job has left in the output
            // folder.
            Assert.Empty(Directory.GetFiles(sOut).Where(f => Path.GetFileName(f) != "ave1.dat"));
        }

        [Fact]
        public void EigerHdfConverterFromTheToolsMenuSendsTheSumImageBackAndItIsDrawn()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sMaster = WorkerTests.WriteEigerFiles(m_sDir);
            // SAngler starts the converter from its own folder; the build puts it in bin/.
            string sExe = Path.Combine(Application.StartupPath, "EigerHdfConverter.exe");
            // The converter is copied next to the test runner only when it is not already there.
            if (!File.Exists(sExe))
            {
                File.Copy(Path.Combine(PyFolder(), "..", "..", "bin", "EigerHdfConverter.exe"), sExe);
            }
            using (fmMain fm = SAnglerHost.Start())
            {
                SetEigerDetector(fm, 4, 3);
                Get<TextBox>(fm, "txtMskImgFile").Text = sMaster;
                clsSetup cSetup = Get<clsSetup>(fm, "CLS_SETUP");
                // Clearing the list makes the Pump condition true only once the converter's result
                // has been drawn.
                cSetup.CLS_IMG_OPE.ImageObjectList = null;
                // A Python bridge dropped and collected leaves PATH as it was, so the converter still starts.
                DropBridge();
                // Forces the dropped bridge's finalizer to run now, before the converter is
                // started.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // The image comes back asynchronously after this click, so the test pumps the
                // message loop rather than reading the result at once.
                Call(fm, "eigerHdfConverterToolStripMenuItem_Click", null, EventArgs.Empty);

                Pump(() => cSetup.CLS_IMG_OPE.ImageObjectList != null, "the converted image was not drawn");
                clsImgData cImg = (clsImgData)cSetup.CLS_IMG_OPE.ImageObjectList[0];
                // Sum of the 5 frames: 5 * 6 + 100 * (0 + 1 + 2 + 3 + 4) at (2, 1); frame 4's 0xFFFFFFFF makes (3, 2) -2.
                Assert.Equal(1030, cImg.arrData[1][2]);
                Assert.Equal(-2, cImg.arrData[2][3]);
                // The mask image box still holds the master file's path after the converted image
                // is drawn.
                Assert.Equal(sMaster, Get<TextBox>(fm, "txtMskImgFile").Text);
            }
        }
    }
}
