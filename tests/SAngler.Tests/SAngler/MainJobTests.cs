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
    public class MainJobTests : IDisposable
    {
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_mainjob_" + Path.GetRandomFileName());
        private readonly fmMain m_fm;
        private readonly Timer m_tmYes = new Timer { Interval = 200 };
        private readonly List<string> m_arrMsg = new List<string>();

        public MainJobTests()
        {
            if (!SAnglerHost.InChild) { return; }
            Directory.CreateDirectory(m_sDir);
            m_tmYes.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BF);
                    m_arrMsg.Add(fi == null ? f.Text : (string)fi.GetValue(f));
                    Control b = All(f).FirstOrDefault(x => x is Button && (x.Text.Contains("Yes") || x.Text.Contains("OK"))) ?? All(f).First(x => x is Button);
                    ((Button)b).PerformClick();
                }
            };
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

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) { yield return y; } }
        }

        private T Get<T>(string sName) { return (T)typeof(fmMain).GetField(sName, BF).GetValue(m_fm); }

        private object Call(string sName, params object[] arr)
        {
            return typeof(fmMain).GetMethod(sName, BF, null, arr.Select(o => o == null ? typeof(object) : o.GetType()).ToArray(), null).Invoke(m_fm, arr);
        }

        /// <summary>A 487 x 619 Pilatus TIFF: value (x + y) % 50 + iAdd.</summary>
        private string Tif(string sName, int iAdd)
        {
            double[][] d = new double[619][];
            for (int y = 0; y < 619; y++)
            {
                d[y] = new double[487];
                for (int x = 0; x < 487; x++) { d[y][x] = (x + y) % 50 + iAdd; }
            }
            string sFile = Path.Combine(m_sDir, sName);
            File.WriteAllBytes(sFile, new clsPilatusTif().SetImgByteData(487, 619, 4096, "", d));
            return sFile;
        }

        private void Tab(emTabMainIndex em) { Get<TabControl>("tabMain").SelectedIndex = (int)em; }

        [Fact]
        public void MaskDrawShowsTheImageInThePictureBox()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Tab(emTabMainIndex.Mask);
            Get<TextBox>("txtMskImgFile").Text = Tif("img.tif", 10);
            Button btn = Get<Button>("btnMskDraw");
            typeof(fmMain).GetMethod("btnMskDraw_Click", BF).Invoke(m_fm, new object[] { btn, EventArgs.Empty });
            Application.DoEvents();
            object uclPict = Get<object>("uclPict");
            NumericUpDown ntb = (NumericUpDown)uclPict.GetType().GetField("ntbScale", BF).GetValue(uclPict);
            Assert.True(ntb.Value >= ntb.Minimum && ntb.Value <= ntb.Maximum && ntb.Value > 0, ntb.Minimum + " " + ntb.Value + " " + string.Join("|", m_arrMsg));
            Assert.Empty(m_arrMsg);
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

            typeof(fmMain).GetMethod("btnDetcOutput_Click", BF).Invoke(m_fm, new object[] { Get<Button>("btnDetcOutput"), EventArgs.Empty });

            using (clsPilatusTif cTif = new clsPilatusTif())
            {
                Assert.True(cTif.SetImageFile(sOut, emDataType.emDataUnKnown), cTif.ErrMsg);
                // ((x + y) % 50 + 10 + (x + y) % 50 + 30) / 2 at x = 7, y = 5
                Assert.Equal(32.0, cTif.getImgData(7, 5));
            }
        }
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
            Assert.Empty(Directory.GetFiles(sOut));

            Get<TextBox>("txtAveOutputPath").Text = sOut;
            Click("btnAveRun", "btnAveRun_Click");
            Assert.Equal(new[] { "a.dat", "all.dat", "b.dat" }, Directory.GetFiles(sOut).Select(Path.GetFileName).OrderBy(x => x));
            string[] arrA = File.ReadAllLines(Path.Combine(sOut, "a.dat"));
            string[] arrAll = File.ReadAllLines(Path.Combine(sOut, "all.dat"));
            Assert.Contains(arrA, x => x.StartsWith("#"));
            string[] arrRowA = arrA.Where(x => !x.StartsWith("#") && x.Length > 0).ToArray();
            Assert.True(arrRowA.Length > 10);
            Assert.All(arrRowA, x => Assert.Equal(3, x.Split('\t').Length));
            // Each ring of the mean image is the mean of the rings of the two images: I(all) = I(a) + 10.
            string[] arrRowAll = arrAll.Where(x => !x.StartsWith("#") && x.Length > 0).ToArray();
            Assert.Equal(double.Parse(arrRowA[5].Split('\t')[1]) + 10, double.Parse(arrRowAll[5].Split('\t')[1]), 6);
            Assert.Contains(m_arrMsg, x => x.Contains("ready"));
        }
    }
}
