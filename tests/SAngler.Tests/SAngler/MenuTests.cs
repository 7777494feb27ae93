/*
 * Each test, in its own process, starts fmMain, clicks one menu item with PerformClick, and
 * compares the processes running the program's full path before and after. Running finds those
 * processes by reading each command line from /proc, so it relies on a /proc file system. The
 * arguments that follow the program path are what the tests check. Click copies a missing program
 * into the startup folder and waits half a second after each click. Its finally block kills every
 * new process before the result reaches the test's assertions.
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
    /// The menus that start other programs from SAngler's folder (Option > ConfigCustom, Tools > PointPickViewer,
    /// Tools > the system settings' custom items, Analysis > AnalysisTool), clicked on fmMain's own menu items.
    /// The started programs are found by their command line and killed afterwards.
    /// </summary>
    [Collection("SAnglerForms")]
    public class MenuTests
    {
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// This is two folders up from the test assembly's base folder, then bin; programs missing
        /// from the startup folder are copied from here.
        /// </summary>
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));

        /// <summary>Pid and arguments of each running process that runs sPath.</summary>
        private static Dictionary<int, string[]> Running(string sPath)
        {
            Dictionary<int, string[]> dic = new Dictionary<int, string[]>();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    // cmdline holds the arguments separated by NUL bytes, with a NUL at the end.
                    // Trimming that last NUL avoids an empty final element:
                    // "mono\0/x/Tool.exe\0Mode=1\0" becomes [mono, /x/Tool.exe, Mode=1].
                    string[] arr = File.ReadAllText("/proc/" + p.Id + "/cmdline").TrimEnd('\0').Split('\0');
                    // The exact path is searched anywhere in the array, because under mono it is
                    // not the first element. In the example above i is 1, and Skip(2) leaves
                    // [Mode=1].
                    int i = Array.IndexOf(arr, sPath);
                    // A process whose file cannot be read, such as one that has ended, throws and
                    // is passed over by the catch.
                    if (i >= 0) { dic[p.Id] = arr.Skip(i + 1).ToArray(); }
                }
                catch (Exception)
                {
                    // ended meanwhile
                }
            }
            return dic;
        }

        /// <summary>
        /// Clicks the item iClicks times and returns pid and arguments of each process of sExe (beside SAngler) the
        /// clicks started; those are killed.
        /// </summary>
        private static KeyValuePair<int, string[]>[] Click(ToolStripItem item, string sExe, int iClicks)
        {
            string sPath = Path.Combine(Application.StartupPath, sExe);
            // The copy happens only when the file is missing, so an existing program in the
            // startup folder is used as it is.
            if (!File.Exists(sPath)) { File.Copy(Path.Combine(BIN, sExe), sPath); }
            // Processes already running this path before the clicks are left out of the result and
            // are not killed.
            int[] arrBefore = Running(sPath).Keys.ToArray();
            try
            {
                for (int i = 0; i < iClicks; i++)
                {
                    item.PerformClick();
                    // The pause gives a started process time to appear in /proc before the next
                    // click or the final count.
                    Thread.Sleep(500);
                }
                // With two clicks, a result holding one process means the second click started
                // nothing.
                return Running(sPath).Where(kv => !arrBefore.Contains(kv.Key)).ToArray();
            }
            finally
            {
                // Running is read again instead of reusing the result, so a process that appeared
                // after the result was taken is killed as well.
                foreach (int iPid in Running(sPath).Keys.Except(arrBefore)) { clsCommonUtil.closeProcess(iPid); }
            }
        }

        [Fact]
        public void OptionConfigCustomStartsTheProgramAndASecondClickStartsNoOther()
        {
            if (SAnglerHost.RanInChild()) { return; }
            using (fmMain fm = SAnglerHost.Start())
            {
                // Two clicks are made; Single checks that only one instance started, and an empty
                // Value checks that it got no arguments.
                KeyValuePair<int, string[]>[] arr = Click(Get<ToolStripMenuItem>(fm, "configCustomToolStripMenuItem"), "ConfigCustom.exe", 2);
                Assert.Single(arr);
                Assert.Empty(arr[0].Value);
            }
        }

        [Fact]
        public void ToolsPointPickViewerStartsTheViewer()
        {
            if (SAnglerHost.RanInChild()) { return; }
            using (fmMain fm = SAnglerHost.Start())
            {
                KeyValuePair<int, string[]>[] arr = Click(Get<ToolStripMenuItem>(fm, "pointPickViewerToolStripMenuItem"), "PointPickViewer.exe", 1);
                Assert.Single(arr);
                Assert.Empty(arr[0].Value);
            }
        }

        [Fact]
        public void ToolsCustomItemStartsTheConfiguredProgramWithItsArgumentsOnce()
        {
            if (SAnglerHost.RanInChild()) { return; }
            using (fmMain fm = SAnglerHost.Start())
            {
                // The shipped system settings name AnalysisTool.exe as the example entry.
                clsCustomFunc cFunc = Get<clsSetup>(fm, "CLS_SETUP").CLS_CONF_PRC.SYSTEM_INFO.CustomFunc[0];
                Assert.Equal("AnalysisTool.exe", cFunc.Exe);
                // The quoted part contains a space and must arrive as one argument without its
                // quotes, as asserted below.
                cFunc.Args = "Mode=1 \"Out=/tmp/a b\"";
                // toolsMenuItem is an array; its first item must belong to CustomFunc[0], which
                // the menu text check confirms.
                ToolStripMenuItem item = Get<ToolStripMenuItem[]>(fm, "toolsMenuItem")[0];
                Assert.Equal(cFunc.Menu, item.Text);

                // Two clicks are made, yet exactly one process with the configured arguments is
                // expected.
                KeyValuePair<int, string[]>[] arr = Click(item, cFunc.Exe, 2);
                Assert.Single(arr);
                Assert.Equal(new[] { "Mode=1", "Out=/tmp/a b" }, arr[0].Value);
            }
        }

        [Fact]
        public void AnalysisAnalysisToolStartsTheProgram()
        {
            if (SAnglerHost.RanInChild()) { return; }
            using (fmMain fm = SAnglerHost.Start())
            {
                KeyValuePair<int, string[]>[] arr = Click(Get<ToolStripMenuItem>(fm, "AnalysisToolToolStripMenuItem"), "AnalysisTool.exe", 1);
                Assert.Single(arr);
                Assert.Empty(arr[0].Value);
            }
        }
    }
}
