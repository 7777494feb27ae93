/*
 * Starts the application: a launch with no arguments counts as manual and first looks for another
 * process with the same name, restoring and bringing forward its main window and exiting if one
 * exists. A launch with any argument skips that check and opens fmMain with its flag set to true,
 * passing the arguments through.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ImgAggrPrj_2
{
    static class Program
    {
        // Summary:
        //     指定したウィンドウをアクティブにし、ウィンドウを表示する。
        private const int SW_NORMAL = 1;

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern int ShowWindow(System.IntPtr hWnd, int nCmdShow);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static bool ShowPrevProcess()
        {
            //　自分自身のプロセスIDを取得する。
            Process objCurrentProcess = System.Diagnostics.Process.GetCurrentProcess();
            // Matching is by process name only, so any other running process with the same name
            // counts as a previous instance.
            Process[] objProcesses = System.Diagnostics.Process.GetProcessesByName(objCurrentProcess.ProcessName);
            int objCurrentPID = objCurrentProcess.Id ;

            foreach (Process objP in objProcesses )
            {
                if (objP.Id != objCurrentPID)
                {
                   // Restore the window, 元のサイズにする
                   ShowWindow(objP.MainWindowHandle, SW_NORMAL);

                   //ウィンドウをフォアグラウンドに表示する。
                   SetForegroundWindow(objP.MainWindowHandle);
                   // Stops at the first other process found; any remaining matches are left alone.
                   return true;  //終了する。
                }
            }
            // Reached when the only matching process is this one.
            return false;
        }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            bool bolAuto = false;
            // Any argument at all, whatever its value, marks the launch as automatic.
            if (args.Length == 0)
            {
                Console.WriteLine("起動：手動");
            }
            else
            {
                Console.WriteLine("起動：自動");
                bolAuto = true;


            }

            bool show_main_form_flag=false;
            if (bolAuto == false)
            {
                //２重起動を防ぐ
                if (Program.ShowPrevProcess()==true)
                {
                    return;
                }
            }else
            {
                // Only automatic launches pass true to fmMain; manual launches pass false.
                show_main_form_flag = true;
            }
 
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            fmMain fm = new fmMain(show_main_form_flag, args);
            Application.Run(fm);
            fm = null;

            return;

        }
    }
}
