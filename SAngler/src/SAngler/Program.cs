using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SAngler
{
    static class Program
    {
        /// <summary>
        /// Restores a minimized window to its normal size and position.
        /// </summary>
        private const int SW_NORMAL = 1;

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool runFromTutorial = false;

            // Any argument at all marks a tutorial launch, which skips the single-copy check.
            if (args.Length != 0)
            {
                runFromTutorial = true;
            }

            bool isNew = false;

            if (runFromTutorial == false)
            {
                if (ShowPrevProcess())
                {
                    return;
                }
            }
            else { isNew = true; }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new fmMain(isNew, args));
        }

        public static bool ShowPrevProcess()
        {
            // the current Process
            Process proc = Process.GetCurrentProcess();

            // get all processes by executable name
            Process[] procBy = Process.GetProcessesByName(proc.ProcessName);
            // Under Mono the other copies go by the runtime's name; their command line names this program.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                procBy = Array.FindAll(Process.GetProcesses(), IsSameProgram);
            }

            // Matching is by process name only, so another program with the same executable name
            // also counts as a running copy.
            int cur_pid = proc.Id;

            // search existing process in array
            foreach (Process prev in procBy)
            {
                // we are only interested in other processes, not the current one
                if (prev.Id != cur_pid)
                {
                    // Only the first other process with the same name is restored, even if several
                    // are running; its main window handle may be zero if it has no visible window
                    // yet.
                    // USER32 exists on Windows only; elsewhere this copy just ends.
                    if (Environment.OSVersion.Platform != PlatformID.Unix)
                    {
                        ShowWindow(prev.MainWindowHandle, SW_NORMAL);
                        SetForegroundWindow(prev.MainWindowHandle);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Whether process p is a Mono process running this program.
        /// </summary>
        private static bool IsSameProgram(Process p)
        {
            try
            {
                return p.ProcessName.StartsWith("mono")
                    && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(Path.GetFileName(Application.ExecutablePath));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
