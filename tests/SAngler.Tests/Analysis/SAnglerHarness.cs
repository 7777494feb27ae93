extern alias SAnglerExe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using fmMain = SAnglerExe::SAngler.fmMain;

namespace SAngler.Tests
{
    /// <summary>
    /// Form tests of SAngler run alone: they share one UI thread and the working directory.
    /// </summary>
    [CollectionDefinition("SAnglerForms", DisableParallelization = true)]
    public class SAnglerFormsCollection { }

    /// <summary>
    /// Runs SAngler's main window (fmMain, settings loaded from the test's folder) on one UI thread and answers
    /// its modal dialogs from a queue, the way a user would; other dialogs are closed and noted.
    /// </summary>
    internal sealed class SAnglerHarness
    {
        public fmMain Main;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());
        public readonly List<string> Seen = new List<string>();
        private readonly Queue<Action<Form>> m_arrAnswer = new Queue<Action<Form>>();

        private static readonly System.Collections.Concurrent.BlockingCollection<Action> s_queue = StartUi();

        private static System.Collections.Concurrent.BlockingCollection<Action> StartUi()
        {
            var q = new System.Collections.Concurrent.BlockingCollection<Action>();
            Thread th = new Thread(() => { foreach (Action a in q.GetConsumingEnumerable()) { a(); } }) { IsBackground = true };
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            return q;
        }

        /// <summary>Runs body with a loaded fmMain; every window is closed afterwards.</summary>
        public static void Run(Action<SAnglerHarness> body)
        {
            // In its own process, where the settings are in the program's folder (see SAnglerHost).
            if (SAnglerHost.RanInChild()) { return; }
            RunUi(h =>
            {
                string sPath = Environment.GetEnvironmentVariable("PATH");
                h.Main = new fmMain(false, new string[0]);
                Wait(() => h.Get<bool>("_bLoadConf"));
                // Without SAngler.exe.config the test host has no Python library: the Python bridge fails
                // and, once finalized, takes PATH away (reported). Finalize it now and put PATH back.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Environment.SetEnvironmentVariable("PATH", sPath);
                body(h);
            });
        }

        /// <summary>Runs body on the UI thread, answering dialogs; every window is closed afterwards.</summary>
        public static void RunUi(Action<SAnglerHarness> body)
        {
            SAnglerHarness h = new SAnglerHarness();
            Directory.CreateDirectory(h.Dir);
            string sCwd = Environment.CurrentDirectory;
            Exception err = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            s_queue.Add(() =>
            {
                System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer { Interval = 100 };
                tm.Tick += (s, e) => h.Tick();
                tm.Start();
                try
                {
                    body(h);
                }
                catch (Exception ex) { err = ex; }
                finally
                {
                    tm.Stop();
                    tm.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != h.Main).ToArray()) { f.Dispose(); }
                    if (h.Main != null) { h.Main.Dispose(); }
                    Environment.CurrentDirectory = sCwd;
                    Directory.Delete(h.Dir, true);
                    done.Set();
                }
            });
            if (!done.Wait(180000)) { throw new TimeoutException("form test hung; dialogs seen: " + string.Join(" | ", h.Seen)); }
            if (err != null) { throw new Exception(err.Message + "\ndialogs seen: " + string.Join(" | ", h.Seen), err); }
        }

        /// <summary>Clicks the button with this text in each of the next dialogs.</summary>
        public void Answer(params string[] arrButton)
        {
            foreach (string s in arrButton) { m_arrAnswer.Enqueue(f => Click(f, s)); }
        }

        /// <summary>Runs an action on the next dialog.</summary>
        public void Answer(Action<Form> act) { m_arrAnswer.Enqueue(act); }

        public int Pending { get { return m_arrAnswer.Count; } }

        private void Tick()
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && x.GetType().Name != "fmProgress");
            if (f == null) { return; }
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Seen.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
            if (m_arrAnswer.Count > 0)
            {
                try { m_arrAnswer.Dequeue()(f); }
                catch (Exception ex) { Seen.Add("(answer failed: " + ex.Message + ")"); f.Close(); }
            }
            else { Seen.Add("(unexpected, closed)"); f.Close(); }
        }

        /// <summary>
        /// Clicks the button once the current event is done, so a dialog it opens is answered too.
        /// </summary>
        public static void Click(Form f, string sText)
        {
            Control b = All(f).First(c => c is Button && c.Text.Replace("&", "") == sText);
            f.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty })));
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) { yield return y; } }
        }

        /// <summary>Private field of fmMain.</summary>
        public T Get<T>(string sName)
        {
            return Field<T>(Main, sName);
        }

        /// <summary>Private field of any object.</summary>
        public static T Field<T>(object obj, string sName)
        {
            return (T)obj.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>Pumps messages until the condition holds (or 60 s pass).</summary>
        public static void Wait(Func<bool> cond)
        {
            DateTime tEnd = DateTime.Now.AddSeconds(60);
            while (!cond() && DateTime.Now < tEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
