/*
 * Each test runs twice: in the test host, RanInChild runs only that test in a separate process and
 * returns, while in that child the constructor starts the answering timer and then fmMain. A test
 * calls one menu handler through reflection and pumps messages. It then compares, in order, the
 * texts the timer collected in m_arrMsg. Where settings are saved, a fresh clsConfigProcess reads
 * them back from disk, so the test sees what was written rather than what is held in memory.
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
    /// The menu jobs of the main window through fmMain's own handlers: Option > ConfigSetting, About and File > Close.
    /// A timer answers the dialogs as a user would (fmConf: autorun cycle 9 s, Save; About: Close; message boxes: Yes / OK)
    /// and keeps what they showed.
    /// </summary>
    [Collection("SAnglerForms")]
    public class MenuJobTests : IDisposable
    {
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly fmMain m_fm;
        private readonly Timer m_tm = new Timer { Interval = 200 };
        private readonly List<string> m_arrMsg = new List<string>();

        public MenuJobTests()
        {
            // In the test host the constructor does nothing, so m_fm stays null and Dispose skips
            // it.
            if (!SAnglerHost.InChild) { return; }
            m_tm.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToArray())
                {
                    // Tag marks a settings dialog as already handled, so a later tick before it
                    // closes neither records its title again nor clicks Save a second time.
                    if (f is fmConf && f.Tag == null)
                    {
                        f.Tag = m_arrMsg;
                        m_arrMsg.Add(f.Text);
                        // The dialog takes seconds; the Config Setting test expects 9000 when the
                        // file is read back.
                        Get<NumericUpDown>(f, "ntbAutoCycle").Value = 9;
                        // BeginInvoke posts the click to the dialog's queue, so Save's own message
                        // boxes open after this tick has returned.
                        f.BeginInvoke((Action)Get<Button>(f, "btnSave").PerformClick);
                    }
                    else if (f is fmAbout)
                    {
                        m_arrMsg.Add(Get<Label>(f, "lblVersion").Text + "|" + Get<RichTextBox>(f, "rtxtMemo").Text);
                        Get<Button>(f, "btnClose").PerformClick();
                    }
                    else if (f.GetType().Name.Contains("MessageBox"))
                    {
                        m_arrMsg.Add(AnswerYes(f));
                    }
                }
            };
            // A Windows Forms timer ticks only while messages are pumped: in Start's wait loop, in
            // Menu's DoEvents, or inside a modal dialog's own loop.
            m_tm.Start();
            m_fm = SAnglerHost.Start();
            m_fm.Show();
        }

        public void Dispose()
        {
            m_tm.Dispose();
            if (m_fm != null) { m_fm.Dispose(); }
        }

        private void Menu(string sHandler)
        {
            // The handler gets a null sender. Any modal dialog it opens runs its own loop, in
            // which the timer answers it, so Invoke returns only once the dialogs are closed.
            typeof(fmMain).GetMethod(sHandler, BF).Invoke(m_fm, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// This is the live settings object in fmMain. The Close test changes it so that the file
        /// Close writes must carry these values.
        /// </summary>
        private clsConfigProcess Conf { get { return Get<clsSetup>(m_fm, "CLS_SETUP").CLS_CONF_PRC; } }

        [Fact]
        public void ConfigSettingSavesTheSystemSettingsThatTheNextStartLoads()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Menu("configSettingToolStripMenuItem_Click");

            // The expected order is the dialog's title, then the save question, then the restart
            // notice.
            Assert.Equal(new[] { "Config Setting", "Do you want to save?", "The setting changes will take effect after you restart SAngler." }, m_arrMsg);
            clsConfigProcess cConf = new clsConfigProcess();
            // loadSystem returns false on failure, and ErrMsg then becomes the assertion's
            // message.
            Assert.True(cConf.loadSystem(Application.StartupPath), cConf.ErrMsg);
            Assert.Equal(9000, cConf.SYSTEM_INFO.AutoCycle);
        }

        [Fact]
        public void AboutShowsTheVersionAndTheWriters()
        {
            if (SAnglerHost.RanInChild()) { return; }
            Menu("aboutToolStripMenuItem_Click");

            string sAbout = Assert.Single(m_arrMsg);
            // The recorded text is the version label, a "|", then the memo text.
            Assert.StartsWith("Ver. 3.0.2 1Beta|Written by", sAbout);
        }

        [Fact]
        public void CloseKeepsThePreviousSettingsInTheUserConfigWhenAnsweredYes()
        {
            if (SAnglerHost.RanInChild()) { return; }
            string sFile = Path.Combine(Application.StartupPath, "config.xml");
            // With the file deleted first, the file read afterwards can only be the one Close
            // wrote.
            File.Delete(sFile);
            Conf.SYSTEM_INFO.PreviousSetting = 1;
            Conf.SYSTEM_INFO.PreviousSettingType = (int)emSettingType.Reset;
            Conf.CONFIG_INFO.Distance = 1234.5;

            Menu("closeToolStripMenuItem_Click");

            Assert.Equal(new[] { "Do you want to save the previous settings?" }, m_arrMsg);
            clsConfigProcess cConf = new clsConfigProcess();
            Assert.True(cConf.loadConfig(sFile), cConf.ErrMsg);
            Assert.Equal(1234.5, cConf.CONFIG_INFO.Distance);
            // The detector type is not set by this test; it shows that the other live settings are
            // written along with the changed distance.
            Assert.Equal("PILATUS_300K", cConf.CONFIG_INFO.DetectorType);
        }
    }
}
