/*
 * Starts the Windows Forms app and runs fmMain, given the command-line arguments, as its main
 * form.
 */
using System;
using System.Windows.Forms;

namespace PointPickViewer
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This must run before any form is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new fmMain(args));
        }
    }
}
