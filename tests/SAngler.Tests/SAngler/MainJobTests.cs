/*
 * Drives SAngler's main form in-process through reflection: private designer fields are read by
 * name, and click handlers are invoked directly with their button as sender. The constructor sets
 * anything up only when SAnglerHost.InChild is true, and every test returns at once when
 * SAnglerHost.RanInChild() is true. A WinForms timer ticking every 200 ms types a prepared name
 * into an open file dialog and answers message boxes, storing their texts in m_arrMsg for the
 * assertions. Because modal dialogs run their own message loop, the timer still fires while a
 * handler is blocked in one. The test images are generated with known pixel values so that
 * averaged, normalised or masked results can be checked exactly.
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

namespace SAngler.Tests
{
    /// <summary>
    /// Jobs of the Detector, Mask and Ave tabs through fmMain's own handlers, on Pilatus 300K images (487 x 619,
    /// the shipped default detector) made here. Message boxes are answered Yes / OK and their texts kept.
    /// </summary>
    [Collection("SAnglerForms")]
    public class MainJobTests : IDisposable
    {
        /// <summary>
        /// Reaches both public and private instance members, which covers designer fields and event
        /// handlers.
        /// </summary>
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_mainjob_" + Path.GetRandomFileName());
        private readonly fmMain m_fm;
        /// <summary>
        /// A System.Windows.Forms timer, so it ticks on the UI thread, including inside the modal
        /// loops of message boxes and file dialogs.
        /// </summary>
        private readonly Timer m_tmYes = new Timer { Interval = 200 };
        /// <summary>
        /// Filled for the lifetime of one test instance; tests assert on message fragments such as
        /// "[MaskFile]" or "ready".
        /// </summary>
        private readonly List<string> m_arrMsg = new List<string>();
        /// <summary>The file name typed into the next file dialog (Mono's CommonDialog+DialogForm).</summary>
        private string m_sFileAnswer;

        public MainJobTests()
        {
            // Outside the child, m_fm stays null, and Dispose returns before deleting the folder
            // that was never created.
            if (!SAnglerHost.InChild) { return; }
            Directory.CreateDirectory(m_sDir);
            m_tmYes.Tick += (s, e) =>
            {
                Form fd = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "DialogForm" && x.Visible);
                // The answer is used once and then cleared, so a later dialog is not answered with
                // the same name.
                if (fd != null && m_sFileAnswer != null)
                {
                    // The file name box is the editable DropDown combo whose type name does not
                    // start with "Dir".
                    SAnglerHost.All(fd).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !c.GetType().Name.StartsWith("Dir")).Text = m_sFileAnswer;
                    m_sFileAnswer = null;
                    Control b = SAnglerHost.All(fd).First(x => x is Button && (x.Text == "Save" || x.Text == "Open"));
                    // Calls the protected Control.OnClick directly, which raises Click as if the
                    // Save or Open button were pressed.
                    typeof(Control).GetMethod("OnClick", BF).Invoke(b, new object[] { EventArgs.Empty });
                }
                // ToArray copies the list first, because answering a box closes it and changes
                // Application.OpenForms during enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    m_arrMsg.Add(SAnglerHost.AnswerYes(f));
                }
            };
            // Started before SAnglerHost.Start, so any box raised while the form comes up is also
            // answered.
            m_tmYes.Start();
            m_fm = SAnglerHost.Start();
        }

        public void Dispose()
        {
            m_tmYes.Dispose();
            if (m_fm == null) { return; }
            m_fm.Dispose();
            Directory.Delete(m_sDir, true);
        }

        /// <summary>
        /// A wrong field name gives a null FieldInfo and so an exception at GetValue; a wrong T
        /// throws at the cast.
        /// </summary>
        private T Get<T>(string sName) { return (T)typeof(fmMain).GetField(sName, BF).GetValue(m_fm); }

        private object Call(string sName, params object[] arr)
        {
            // The overload is chosen by the runtime types of the arguments; a null argument is
            // matched as object, so it only fits a parameter typed object.
            return typeof(fmMain).GetMethod(sName, BF, null, arr.Select(o => o == null ? typeof(object) : o.GetType()).ToArray(), null).Invoke(m_fm, arr);
        }

        /// <summary>A 487 x 619 Pilatus TIFF: value (x + y) % 50 + iAdd.</summary>
        private string Tif(string sName, int iAdd)
        {
            double[][] d = new double[619][];
            for (int y = 0; y < 619; y++)
            {
                d[y] = new double[487];
                // Values run from iAdd to iAdd + 49; for example x = 7, y = 5 gives 12 + iAdd.
                for (int x = 0; x < 487; x++) { d[y][x] = (x + y) % 50 + iAdd; }
            }
            string sFile = Path.Combine(m_sDir, sName);
            File.WriteAllBytes(sFile, new clsPilatusTif().SetImgByteData(487, 619, 4096, "", d));
            return sFile;
        }

        /// <summary>
        /// Assumes the enum values match the tab page order.
        /// </summary>
        private void Tab(emTabMainIndex em) { Get<TabControl>("tabMain").SelectedIndex = (int)em; }

        [Fact]
        public void MaskDrawShowsTheImageInThePictureBox()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Mask);
            Get<TextBox>("txtMskImgFile").Text = Tif("img.tif", 10);
            Button btn = Get<Button>("btnMskDraw");
            // Invoked without Click, so the DoEvents on the next line is what lets queued layout
            // and paint messages run.
            typeof(fmMain).GetMethod("btnMskDraw_Click", BF).Invoke(m_fm, new object[] { btn, EventArgs.Empty });
            Application.DoEvents();
            object uclPict = Get<object>("uclPict");
            NumericUpDown ntb = (NumericUpDown)uclPict.GetType().GetField("ntbScale", BF).GetValue(uclPict);
            // The scale must be positive and within its bounds; on failure the message shows the
            // bounds, the value and any box texts.
            Assert.True(ntb.Value >= ntb.Minimum && ntb.Value <= ntb.Maximum && ntb.Value > 0, ntb.Minimum + " " + ntb.Value + " " + string.Join("|", m_arrMsg));
            Assert.Empty(m_arrMsg);
        }

        [Fact]
        public void DrawRefusedForItsMaskLeavesTheControlsUnlocked()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Calibration);
            string sMask = Path.Combine(m_sDir, "small.mask");
            // The mask header says 100 x 100 while the image is 487 x 619, so the draw is refused
            // with a [MaskFile] message.
            File.WriteAllLines(sMask, new[] { "# Width=100", "# Height=100", "1 1" });
            Get<TextBox>("txtCalImgFile").Text = Tif("img.tif", 10);
            Get<TextBox>("txtCalMaskFile").Text = sMask;
            // The Cal tab's button is passed as sender to btnMskDraw_Click, as Calibrate also
            // does.
            Click("btnCalDraw", "btnMskDraw_Click");
            Assert.Contains(m_arrMsg, x => x.Contains("[MaskFile]"));
            // After the refusal, the file group, the beam centre group and the detector Set button
            // must be enabled again.
            Assert.True(Get<GroupBox>("grpCalFile").Enabled);
            Assert.True(Get<GroupBox>("grpCalBC").Enabled);
            Assert.True(Get<Button>("btnDetcSet").Enabled);
        }
            [Fact]
        public void DetectorAveragesAFolderOfImagesIntoOneTiff()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            File.Move(Tif("a.tif", 10), Path.Combine(sIn, "a.tif"));
            File.Move(Tif("b.tif", 30), Path.Combine(sIn, "b.tif"));
            string sOut = Path.Combine(m_sDir, "ave.tif");
            Get<TextBox>("txtDetcInput").Text = sIn;
            Get<TextBox>("txtDetcOutput").Text = sOut;
            Get<ComboBox>("cmbDetcOutputFileType").SelectedIndex = 0;
            Get<RadioButton>("rdbDetcAve").Checked = true;

            // No DoEvents follows, so the read-back below relies on the handler writing the TIFF
            // before it returns.
            typeof(fmMain).GetMethod("btnDetcOutput_Click", BF).Invoke(m_fm, new object[] { Get<Button>("btnDetcOutput"), EventArgs.Empty });

            using (clsPilatusTif cTif = new clsPilatusTif())
            {
                // Opened with emDataUnKnown; the assertion message shows ErrMsg if the file cannot
                // be read.
                Assert.True(cTif.SetImageFile(sOut, emDataType.emDataUnKnown), cTif.ErrMsg);
                // ((x + y) % 50 + 10 + (x + y) % 50 + 30) / 2 at x = 7, y = 5
                Assert.Equal(32.0, cTif.getImgData(7, 5));
            }
        }

        [Fact]
        public void DetectorOutputOverALongerFileLeavesOnlyTheNewImage()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            File.Move(Tif("a.tif", 10), Path.Combine(sIn, "a.tif"));
            Get<TextBox>("txtDetcInput").Text = sIn;
            Get<ComboBox>("cmbDetcOutputFileType").SelectedIndex = 0;
            Get<RadioButton>("rdbDetcAve").Checked = true;
            string sNew = Path.Combine(m_sDir, "new.tif");
            Get<TextBox>("txtDetcOutput").Text = sNew;
            Click("btnDetcOutput", "btnDetcOutput_Click");
            // The same output over a file from an earlier run that is longer than the image.
            string sOld = Path.Combine(m_sDir, "old.tif");
            // A zero-filled file twice the length of the valid output; equal lengths afterwards
            // show the old tail was not left behind.
            File.WriteAllBytes(sOld, new byte[new FileInfo(sNew).Length * 2]);
            Get<TextBox>("txtDetcOutput").Text = sOld;
            Click("btnDetcOutput", "btnDetcOutput_Click");
            Assert.Equal(new FileInfo(sNew).Length, new FileInfo(sOld).Length);
        }
            /// <summary>
            /// Invokes the handler by name with the button as sender, then pumps messages so posted
            /// work completes before the assertions.
            /// </summary>
            private void Click(string sButton, string sHandler)
        {
            typeof(fmMain).GetMethod(sHandler, BF).Invoke(m_fm, new object[] { Get<Button>(sButton), EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Cal tab: draws the image, enters centre (243, 309), 0.1 nm and 1000 mm and registers them.</summary>
        private void Calibrate(string sImage)
        {
            Tab(emTabMainIndex.Calibration);
            Get<TextBox>("txtCalImgFile").Text = sImage;
            // The image is drawn before the centre, wavelength and distance are entered, then
            // btnRegist_Click registers them.
            typeof(fmMain).GetMethod("btnMskDraw_Click", BF).Invoke(m_fm, new object[] { Get<Button>("btnCalDraw"), EventArgs.Empty });
            Get<NumericUpDown>("ntbCenterX").Value = 243;
            Get<NumericUpDown>("ntbCenterY").Value = 309;
            Get<NumericUpDown>("ntbWaveLength").Value = 0.1m;
            Get<NumericUpDown>("ntbDistance").Value = 1000;
            Click("btnRegist", "btnRegist_Click");
        }

        [Fact]
        public void AveragingWritesOneDatPerUnitIntoTheOutputFolder()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            string sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            File.Move(Tif("a.tif", 10), Path.Combine(sIn, "a.tif"));
            File.Move(Tif("b.tif", 30), Path.Combine(sIn, "b.tif"));
            Calibrate(Path.Combine(sIn, "a.tif"));
            Tab(emTabMainIndex.Averaging);
            Get<TextBox>("txtAveInputPath").Text = sIn;
            Get<CheckBox>("ckbPrcAllIndiv").Checked = true;
            Get<CheckBox>("ckbPrcAllAve").Checked = true;
            Get<TextBox>("txtPrcAllAve").Text = "all";
            Get<CheckBox>("ckbNormlize").Checked = false;

            // The output folder left empty is refused.
            Get<TextBox>("txtAveOutputPath").Text = "";
            Click("btnAveRun", "btnAveRun_Click");
            Assert.Contains(m_arrMsg, x => x.Contains("[OutputDataPath]"));
            // A refused run must leave the output folder empty.
            Assert.Empty(Directory.GetFiles(sOut));

            Get<TextBox>("txtAveOutputPath").Text = sOut;
            Click("btnAveRun", "btnAveRun_Click");
            // One .dat per input image, named after it, plus the mean file named by txtPrcAllAve;
            // sorted because GetFiles order is not fixed.
            Assert.Equal(new[] { "a.dat", "all.dat", "b.dat" }, Directory.GetFiles(sOut).Select(Path.GetFileName).OrderBy(x => x));
            string[] arrA = File.ReadAllLines(Path.Combine(sOut, "a.dat"));
            string[] arrAll = File.ReadAllLines(Path.Combine(sOut, "all.dat"));
            Assert.Contains(arrA, x => x.StartsWith("#"));
            string[] arrRowA = arrA.Where(x => !x.StartsWith("#") && x.Length > 0).ToArray();
            Assert.True(arrRowA.Length > 10);
            // Every data row has exactly three tab-separated fields.
            Assert.All(arrRowA, x => Assert.Equal(3, x.Split('\t').Length));
            // Each ring of the mean image is the mean of the rings of the two images: I(all) = I(a) + 10.
            string[] arrRowAll = arrAll.Where(x => !x.StartsWith("#") && x.Length > 0).ToArray();
            // Image a carries +10 and image b +30; their mean carries +20, which is a's ring plus
            // 10.
            Assert.Equal(double.Parse(arrRowA[5].Split('\t')[1]) + 10, double.Parse(arrRowAll[5].Split('\t')[1]), 6);
            Assert.Contains(m_arrMsg, x => x.Contains("ready"));
        }

        [Fact]
        public void AveragingAtHalfPixelPitchGivesTwiceTheRings()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            string sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            File.Move(Tif("a.tif", 10), Path.Combine(sIn, "a.tif"));
            Calibrate(Path.Combine(sIn, "a.tif"));
            Tab(emTabMainIndex.Averaging);
            Get<TextBox>("txtAveInputPath").Text = sIn;
            Get<TextBox>("txtAveOutputPath").Text = sOut;
            Get<CheckBox>("ckbPrcAllIndiv").Checked = true;
            Get<CheckBox>("ckbNormlize").Checked = false;
            Func<int> Rows = () =>
            {
                // Deleting a.dat first stops a file from the previous run passing the existence
                // check.
                File.Delete(Path.Combine(sOut, "a.dat"));
                Click("btnAveRun", "btnAveRun_Click");
                Assert.True(File.Exists(Path.Combine(sOut, "a.dat")), string.Join("|", m_arrMsg));
                return File.ReadAllLines(Path.Combine(sOut, "a.dat")).Count(x => !x.StartsWith("#") && x.Length > 0);
            };
            // "1 / 1", then "1 / 2" of a pixel per ring.
            Get<ComboBox>("cmbAveMulti").SelectedIndex = 0;
            int iRows = Rows();
            Assert.True(iRows > 10);
            Get<ComboBox>("cmbAveMulti").SelectedIndex = 1;
            // Halving the ring width should double the rows; ±2 allows for rounding at the edges.
            Assert.InRange(Rows(), 2 * iRows - 2, 2 * iRows + 2);
        }

        [Fact]
        public void RaxisOscImagesAreAveragedThroughTheShippedDetectorSettings()
        {
            if (SAnglerHost.RanInChild()) { return; }
            // Detector tab: the shipped R-AXIS entry, its Custom model at 640 x 560, file type osc, Set.
            Tab(emTabMainIndex.Detector);
            // Selects the detector whose FileType entry has Id "RAXIS" in the loaded setup.
            Get<ComboBox>("cmbDetcName").SelectedIndex = Get<clsSetup>("CLS_SETUP").CLS_CONF_PRC.DETECTOR_INFO.FileType.FindIndex(t => t.Id == "RAXIS");
            ComboBox cmbModel = Get<ComboBox>("cmbDetcModel");
            // The last model in the list is used, with its size set by hand below.
            cmbModel.SelectedIndex = cmbModel.Items.Count - 1;
            Get<NumericUpDown>("ntbDetcWidth").Value = 640;
            Get<NumericUpDown>("ntbDetcHeight").Value = 560;
            Get<ComboBox>("cmbDetcFileType").SelectedIndex = Get<ComboBox>("cmbDetcFileType").Items.IndexOf("osc");
            Click("btnDetcSet", "btnDetcSet_Click");

            // Flat 100 and flat 40000, the latter stored by the overflow rule (32768 + 40000 / 8).
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            string sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            RaxisImgTests.WriteRaxis(Enumerable.Repeat((ushort)100, 640 * 560).ToArray(), 640, 560, 8f, Path.Combine(sIn, "r1.osc"));
            RaxisImgTests.WriteRaxis(Enumerable.Repeat((ushort)37768, 640 * 560).ToArray(), 640, 560, 8f, Path.Combine(sIn, "r2.osc"));
            // Calibrated on r1.osc after Set, so the image is read as an osc file of 640 x 560.
            Calibrate(Path.Combine(sIn, "r1.osc"));
            Tab(emTabMainIndex.Averaging);
            Get<TextBox>("txtAveInputPath").Text = sIn;
            Get<TextBox>("txtAveOutputPath").Text = sOut;
            Get<CheckBox>("ckbPrcAllIndiv").Checked = true;
            Get<CheckBox>("ckbPrcAllAve").Checked = true;
            Get<TextBox>("txtPrcAllAve").Text = "all";
            Get<CheckBox>("ckbNormlize").Checked = false;
            Click("btnAveRun", "btnAveRun_Click");

            // The mean of the flat 100 and flat 40000 images is (100 + 40000) / 2 = 20050.
            foreach (KeyValuePair<string, double> kv in new Dictionary<string, double> { { "r1", 100 }, { "r2", 40000 }, { "all", 20050 } })
            {
                // A bin with no pixels leaves its intensity empty.
                string[] arrI = File.ReadAllLines(Path.Combine(sOut, kv.Key + ".dat")).Where(x => !x.StartsWith("#") && x.Length > 0)
                    .Select(x => x.Split('\t')[1]).Where(x => x.Length > 0).ToArray();
                Assert.True(arrI.Length > 10, kv.Key + " " + string.Join("|", m_arrMsg));
                // Flat images give every filled bin the same value, checked to 6 decimal places.
                Assert.All(arrI, x => Assert.Equal(kv.Value, double.Parse(x), 6));
            }
        }

        [Fact]
        public void MaskFromAThresholdAndARectangleIsSavedAsShiftJisAndReadBack()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Mask);
            Get<TextBox>("txtMskImgFile").Text = Tif("img.tif", 10);
            Click("btnMskDraw", "btnMskDraw_Click");
            // (x + y) % 50 + 10 above 58: (x + y) % 50 from 49; and the square (2, 3)-(4, 5).
            Get<CheckBox>("ckbMskGreater").Checked = true;
            // Pixels run from 10 to 59, so "greater than 58" keeps only 59, where (x + y) % 50 is
            // 49.
            Get<NumericUpDown>("ntbMskGreater").Value = 58;
            Get<CheckBox>("ckbMskRange").Checked = true;
            Get<NumericUpDown>("ntbMskLeftX").Value = 2;
            Get<NumericUpDown>("ntbMskLeftY").Value = 3;
            Get<NumericUpDown>("ntbMskRightX").Value = 4;
            Get<NumericUpDown>("ntbMskRightY").Value = 5;
            // The rectangle is added to the list before Set builds the mask.
            Click("btnMskAddRange", "btnMskAddRange_Click");
            Click("btnMskSet", "btnMskSet_Click");
            // The mask is named after the image by default; the dialog is answered with a Japanese name.
            string sMask = Path.Combine(m_sDir, "マスク.mask");
            // Set before clicking Save; the timer types it into the file dialog the handler opens.
            m_sFileAnswer = sMask;
            Click("btnMskSave", "btnMskSave_Click");

            // The name contains Japanese characters, and the file is read back with the Shift_JIS
            // encoding.
            string[] arrLine = File.ReadAllLines(sMask, System.Text.Encoding.GetEncoding("Shift_JIS"));
            // The first three lines are the image path and its size.
            Assert.Equal(new[] { "# ImageFile=" + Path.Combine(m_sDir, "img.tif"), "# Width=487", "# Height=619" }, arrLine.Take(3));
            // Points are collected as "x y" strings across all tab-separated fields, so line
            // grouping and order do not matter.
            HashSet<string> setPt = new HashSet<string>(arrLine.Skip(3).SelectMany(x => x.Split('\t')));
            HashSet<string> setExpected = new HashSet<string>(Enumerable.Range(0, 619).SelectMany(y => Enumerable.Range(0, 487)
                .Where(x => (x + y) % 50 == 49 || (x >= 2 && x <= 4 && y >= 3 && y <= 5)).Select(x => x + " " + y)));
            Assert.True(setExpected.SetEquals(setPt), setPt.Count + " " + setExpected.Count);
            // Saving also fills the Ave tab's mask box with the new file.
            Assert.Equal(sMask, Get<TextBox>("txtAveMaskFile").Text);

            // Read back as the mask the averaging uses.
            clsSetup cSetup = new clsSetup();
            // The mask array is initialised to the image size before loading.
            cSetup.initMaskData(487, 619);
            Assert.True(cSetup.LoadMaskData(sMask, 487, 619), cSetup.ErrMsg);
            Assert.Equal(setExpected.Count, cSetup.MaskData.Sum(r => r.Count(v => v == 1)));
            // (3, 4) and (4, 3) both lie inside the square (2, 3)-(4, 5), so this holds whichever
            // index is the row.
            Assert.Equal(1, cSetup.MaskData[4][3]);
        }

        /// <summary>Plays AzimuthalIntensityHistogram's reply, in its own AppDomain (channels are per domain).</summary>
        public class AihReply : MarshalByRefObject
        {
            public string Send(string sProcess, string sMarshal, double dThreshold, string sMask)
            {
                global::SAngler.clsRemoteTraceFunc rtf = new global::SAngler.clsRemoteTraceFunc();
                // Returns "" when the channel opens and the threshold and mask list are sent,
                // otherwise the client's ErrMsg.
                return rtf.StartClientChannel(sProcess, sMarshal) && rtf.SendDataCommand(dThreshold, new[] { sMask }) ? "" : rtf.ErrMsg;
            }
        }

        [Fact]
        public void UniformityStartsTheHistogramWithTheMaskAndItsReplyIsApplied()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Mask);
            string sImg = Tif("img.tif", 10);
            string sMask = Path.Combine(m_sDir, "in.mask");
            // This header matches the image size, unlike the 100 x 100 mask in the refusal test.
            File.WriteAllLines(sMask, new[] { "# Width=487", "# Height=619", "1 1" });
            Get<TextBox>("txtMskImgFile").Text = sImg;
            Get<TextBox>("txtMskMaskFile").Text = sMask;
            Click("btnMskUniformity", "btnMskUniformity_Click");
            // The started child's process id is read from the label.
            int iPid = int.Parse(Get<Label>("lblMskChildPid").Text);
            try
            {
                // Reads the child's command line from Linux /proc, where the arguments are
                // separated by NUL bytes, and looks for the mask argument.
                Assert.Contains("MaskFile=" + sMask, File.ReadAllText("/proc/" + iPid + "/cmdline"));
                // The label stays hidden until a reply has been applied.
                Assert.False(Get<Label>("lblMskReflectUniformity").Visible);

                string sNew = Path.Combine(m_sDir, "uniform.mask");
                // Two points on one tab-separated line, so the reply names a different, valid
                // mask.
                File.WriteAllLines(sNew, new[] { "# Width=487", "# Height=619", "1 1\t7 5" });
                // The new domain reuses the current setup so that it resolves the test assembly.
                AppDomain dom = AppDomain.CreateDomain("aih", null, AppDomain.CurrentDomain.SetupInformation);
                AihReply aih = (AihReply)dom.CreateInstanceAndUnwrap(typeof(AihReply).Assembly.FullName, typeof(AihReply).FullName);
                // SAngler applies the reply on its UI thread: sent from another thread while this one pumps.
                System.Threading.Tasks.Task<string> tSend = System.Threading.Tasks.Task.Run(() =>
                    aih.Send(Get<Label>("lblMskProcessName").Text, Get<Label>("lblMskProcessMarshal").Text, 2.5, sNew));
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                // Pumps for up to 60 seconds, sleeping 20 ms between rounds.
                while (!tSend.IsCompleted && sw.Elapsed.TotalSeconds < 60) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Equal("", tSend.Result);
                // Unloading the domain closes its channel before the assertions.
                AppDomain.Unload(dom);

                // The reply's mask goes into both the Mask and Ave tabs, and its threshold becomes
                // ntbAveSignificant.
                Assert.Equal(sNew, Get<TextBox>("txtMskMaskFile").Text);
                Assert.Equal(sNew, Get<TextBox>("txtAveMaskFile").Text);
                Assert.Equal(2.5m, Get<NumericUpDown>("ntbAveSignificant").Value);
                Assert.True(Get<Label>("lblMskReflectUniformity").Visible);
            }
            finally
            {
                // Killed in finally so the histogram process does not outlive a failed assertion.
                System.Diagnostics.Process.GetProcessById(iPid).Kill();
            }
        }

        /// <summary>Silver behenate rings (λ 1 Å, 1000 mm, 0.172 mm pixels) around (240.3, 312.6) on a 300K image.</summary>
        private string RingTif(string sName)
        {
            double[][] d = new double[619][];
            for (int y = 0; y < 619; y++)
            {
                d[y] = new double[487];
                for (int x = 0; x < 487; x++)
                {
                    double r = Math.Sqrt(Math.Pow(x - 240.3, 2) + Math.Pow(y - 312.6, 2));
                    // Four ring spacings, each a whole fraction of 58.38. The radius in pixels is
                    // distance * tan(2 asin(λ / 2d)) / 0.172; for d = 58.38 this is about 17.13
                    // mm, or 99.6 px. Each ring is a Gaussian of height 1000 over a base of 10.
                    d[y][x] = 10 + new[] { 58.38, 29.19, 19.46, 14.595 }.Sum(dd =>
                        1000 * Math.Exp(-Math.Pow(r - 1000 * Math.Tan(2 * Math.Asin(1 / (2 * dd))) / 0.172, 2) / 4.5));
                }
            }
            string sFile = Path.Combine(m_sDir, sName);
            File.WriteAllBytes(sFile, new clsPilatusTif().SetImgByteData(487, 619, 4096, "", d));
            return sFile;
        }

        [Fact]
        public void CalibrationIsRefinedOnARingImageSavedAndLoadedBack()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Calibration);
            Get<TextBox>("txtCalImgFile").Text = RingTif("agbh.tif");
            Get<TextBox>("txtCalMaskFile").Text = "";
            typeof(fmMain).GetMethod("btnMskDraw_Click", BF).Invoke(m_fm, new object[] { Get<Button>("btnCalDraw"), EventArgs.Empty });
            // Drawing this image leaves Silver behenate selected as the calibrant.
            Assert.Equal("Silver behenate", Get<ComboBox>("cmbCalibrant").Text);
            // Start values are off from the true centre (240.3, 312.6) and distance 1000, so the
            // refinement has to move them.
            Get<NumericUpDown>("ntbCenterX").Value = 243;
            Get<NumericUpDown>("ntbCenterY").Value = 309;
            Get<NumericUpDown>("ntbWaveLength").Value = 1;
            Get<NumericUpDown>("ntbDistance").Value = 1030;
            Get<CheckBox>("ckbRefBC").Checked = true;
            Get<CheckBox>("ckbRefWL").Checked = true;
            Get<RadioButton>("rdbDistance").Checked = true;
            Click("btnRefine", "btnRefine_Click");
            // The refined centre must be within 0.5 px of the true one and the distance within 5
            // mm.
            Assert.InRange((double)Get<NumericUpDown>("ntbCenterX").Value, 239.8, 240.8);
            Assert.InRange((double)Get<NumericUpDown>("ntbCenterY").Value, 312.1, 313.1);
            Assert.InRange((double)Get<NumericUpDown>("ntbDistance").Value, 995, 1005);
            // One refinement adds one history row.
            Assert.Equal(1, Get<DataGridView>("dgvCalParamHistory").Rows.Count);

            // Save registers the refined values and writes the .cal; Load puts them back.
            string sCal = Path.Combine(m_sDir, "a.cal");
            m_sFileAnswer = sCal;
            Click("btnCalSave", "btnCalSave_Click");
            decimal dX = Get<NumericUpDown>("ntbCenterX").Value;
            // Saving must also register the centre in the configuration, matching the control to 3
            // decimal places.
            Assert.Equal((double)dX, Get<clsSetup>("CLS_SETUP").CLS_CONF_PRC.CONFIG_INFO.Center.X, 3);
            // Changed so the load has something to restore.
            Get<NumericUpDown>("ntbCenterX").Value = 200;
            m_sFileAnswer = sCal;
            Click("btnCalLoad", "btnCalLoad_Click");
            Assert.Equal(sCal, Get<TextBox>("txtCalLoadFile").Text);
            Assert.Equal(dX, Get<NumericUpDown>("ntbCenterX").Value);
        }

        [Fact]
        public void NormalisationDividesByTheFactorOrByTheCounterLessTheDarkValue()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sIn = Directory.CreateDirectory(Path.Combine(m_sDir, "in")).FullName;
            string sOut = Directory.CreateDirectory(Path.Combine(m_sDir, "out")).FullName;
            File.Move(Tif("a.tif", 10), Path.Combine(sIn, "a.tif"));
            string sCounter = Path.Combine(m_sDir, "counter.txt");
            // Tab-separated counter line: the file name a.tif followed by 210 and 50.
            File.WriteAllText(sCounter, "a.tif\t210\t50\n");
            Calibrate(Path.Combine(sIn, "a.tif"));
            Tab(emTabMainIndex.Averaging);
            Get<TextBox>("txtAveInputPath").Text = sIn;
            Get<TextBox>("txtAveOutputPath").Text = sOut;
            Get<CheckBox>("ckbPrcAllIndiv").Checked = true;
            // Deletes a.dat, runs, and returns the intensity of data row 5, so each call reflects
            // the current settings.
            Func<double> I5 = () =>
            {
                File.Delete(Path.Combine(sOut, "a.dat"));
                Click("btnAveRun", "btnAveRun_Click");
                Assert.True(File.Exists(Path.Combine(sOut, "a.dat")), string.Join("|", m_arrMsg));
                return double.Parse(File.ReadAllLines(Path.Combine(sOut, "a.dat")).Where(x => !x.StartsWith("#") && x.Length > 0).ElementAt(5).Split('\t')[1]);
            };
            Get<CheckBox>("ckbNormlize").Checked = false;
            double dRaw = I5();

            Get<CheckBox>("ckbNormlize").Checked = true;
            Get<RadioButton>("rdbUseFactor").Checked = true;
            Get<NumericUpDown>("ntbUseFactor").Value = 4;
            // Dividing by a fixed factor of 4 scales ring 5 by exactly 1 / 4.
            Assert.Equal(dRaw / 4, I5(), 6);

            // I0 of a.tif 210, dark value 10, thickness 0.5, multiplier 2: divided by (210 - 10) * 0.5 * 2.
            Get<RadioButton>("rdbUseFile").Checked = true;
            Get<ComboBox>("cmbFacility").SelectedItem = "PF";
            // The counter file list is set directly on the private field; SetControlAveCounterFile
            // then fills the counter controls for the PF facility looked up by name.
            typeof(fmMain).GetField("m_arrCounterFile", BF).SetValue(m_fm, new List<string> { sCounter });
            clsFacility cFaci = new clsFacility();
            Get<clsSetup>("CLS_SETUP").CLS_CONF_PRC.getFacilityInfo("PF", emFacilitySearch.Name, ref cFaci);
            Call("SetControlAveCounterFile", cFaci);
            Get<ComboBox>("cmbAveCounterFile").SelectedIndex = 0;
            Get<ComboBox>("cmbNormCol").SelectedItem = "I0";
            // The non-dark option with 10 in ntbAveAbsAverage gives the dark value that is
            // subtracted from the counter.
            Get<RadioButton>("rdbNonDark").Checked = true;
            Get<NumericUpDown>("ntbAveAbsAverage").Value = 10;
            Get<NumericUpDown>("ntbSampleThickness").Value = 0.5m;
            Get<NumericUpDown>("ntbMultipleFactor").Value = 2;
            Assert.Equal(dRaw / 200, I5(), 6);
        }
    }
}
