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
    }
}
