extern alias sangler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using sangler::SAngler;

namespace SAngler.Tests
{
    /// <summary>
    /// SAngler reads its settings from Application.StartupPath and makes it the current folder, so its form tests
    /// run in their own process (`mono SAngler.Tests.exe azimuthal Class Method`), where that is the test folder.
    /// </summary>
    internal static class SAnglerHost
    {
        private static readonly string s_sDir = Path.GetDirectoryName(new Uri(typeof(SAnglerHost).Assembly.CodeBase).LocalPath);

        /// <summary>True in the test's own process.</summary>
        public static bool InChild { get { return Application.StartupPath == s_sDir; } }

        /// <summary>
        /// In the test host: runs the calling test in its own process, fails with its error, and returns true. The
        /// settings files the program saves into its folder are put back afterwards.
        /// </summary>
        public static bool RanInChild()
        {
            if (InChild) { return false; }
            Dictionary<string, byte[]> dicXml = Directory.GetFiles(s_sDir, "*.xml").ToDictionary(x => x, File.ReadAllBytes);
            MethodBase test = new StackTrace().GetFrames().Select(f => f.GetMethod()).First(m => m.IsDefined(typeof(Xunit.FactAttribute), false));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(s_sDir, "SAngler.Tests.exe") + "\" azimuthal " + test.DeclaringType.FullName + " " + test.Name);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            // A HOME of its own: Mono's file dialog remembers its last folder there and stops on a message box when
            // that folder has since been deleted.
            psi.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saxs_home_" + Path.GetRandomFileName())).FullName;
            try
            {
                // Mono's X11 driver now and then stalls a child's windows outright; only then is it run once more.
                for (int iTry = 1; ; iTry++)
                {
                    using (Process p = Process.Start(psi))
                    {
                        var err = p.StandardError.ReadToEndAsync();
                        if (!p.WaitForExit(180000))
                        {
                            p.Kill();
                            if (iTry < 2)
                            {
                                foreach (KeyValuePair<string, byte[]> kv in dicXml) { File.WriteAllBytes(kv.Key, kv.Value); }
                                continue;
                            }
                            throw new TimeoutException(test.Name + " hung");
                        }
                        Xunit.Assert.True(p.ExitCode == 0, err.Result);
                        break;
                    }
                }
            }
            finally
            {
                foreach (KeyValuePair<string, byte[]> kv in dicXml) { File.WriteAllBytes(kv.Key, kv.Value); }
                Directory.Delete(psi.EnvironmentVariables["HOME"], true);
            }
            return true;
        }

        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Every control below c.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) { yield return y; } }
        }

        /// <summary>A field of any visibility.</summary>
        public static T Get<T>(object o, string sName) { return (T)o.GetType().GetField(sName, BF).GetValue(o); }

        /// <summary>A method of any visibility.</summary>
        public static object Call(object o, string sName, params object[] arr) { return o.GetType().GetMethod(sName, BF).Invoke(o, arr); }

        /// <summary>Answers a message box Yes (or OK, else its first button) and returns its text.</summary>
        public static string AnswerYes(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BF);
            string sText = fi == null ? f.Text : (string)fi.GetValue(f);
            Control b = All(f).FirstOrDefault(x => x is Button && (x.Text.Contains("Yes") || x.Text.Contains("OK"))) ?? All(f).First(x => x is Button);
            ((Button)b).PerformClick();
            return sText;
        }

        /// <summary>Starts fmMain as Program does and pumps messages until ReflectForm has filled the tabs.</summary>
        public static fmMain Start(params string[] args)
        {
            fmMain fm = new fmMain(args.Length != 0, args);
            FieldInfo fi = typeof(fmMain).GetField("_bLoadConf", BindingFlags.Instance | BindingFlags.NonPublic);
            Stopwatch sw = Stopwatch.StartNew();
            while (!(bool)fi.GetValue(fm) && sw.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Xunit.Assert.True((bool)fi.GetValue(fm), "ReflectForm did not run");
            return fm;
        }
    }
}
