/*
 * Runs one external program without the shell and blocks until it exits, optionally capturing its
 * standard output and standard error as text. Results come back through the out and ref
 * parameters. The return value is true only when the process started and exited with code 0. Any
 * exception while starting or waiting returns false, with the exception message in retErr.
 */
using System;
using System.Diagnostics;

namespace HdfDataRead
{
    /// <summary>
    /// 外部プログラムを1回実行し、終了まで待つ
    /// </summary>
    public static class clsProcessUtil
    {
        /// <summary>
        /// 外部プログラムを実行して終了を待つ
        /// </summary>
        /// <param name="sExePath">実行ファイル</param>
        /// <param name="sCommand">引数</param>
        /// <param name="bRedirect">標準出力・標準エラーを受け取るか</param>
        /// <param name="bNoWindow">ウィンドウを出さないか</param>
        /// <param name="retPid">プロセス ID</param>
        /// <param name="retExitCode">終了コード</param>
        /// <param name="retErr">標準エラー（または例外の内容）</param>
        /// <param name="retResult">標準出力</param>
        /// <returns>起動できて終了コードが 0 のとき true</returns>
        public static bool StartProcess(string sExePath, string sCommand, bool bRedirect, bool bNoWindow,
                                        out int retPid, out int retExitCode, out string retErr, ref string retResult)
        {
            // The out values are set before the try block so the failure path returns -1 for the
            // PID and exit code, and an empty error string until the catch block overwrites it.
            retPid = -1;
            retExitCode = -1;
            retErr = "";
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(sExePath, sCommand);
                // Redirecting the standard streams requires UseShellExecute to be false, so this
                // line must stay ahead of the redirect flags.
                psi.UseShellExecute = false;
                psi.CreateNoWindow = bNoWindow;
                psi.RedirectStandardOutput = bRedirect;
                psi.RedirectStandardError = bRedirect;
                using (Process p = Process.Start(psi))
                {
                    retPid = p.Id;
                    if (bRedirect)
                    {
                        // retResult is a ref parameter, so when bRedirect is false the caller's
                        // value is left unchanged.
                        retResult = p.StandardOutput.ReadToEnd();
                        retErr = p.StandardError.ReadToEnd();
                    }
                    // ExitCode can only be read after the process has exited, so this wait must
                    // come before the next line.
                    p.WaitForExit();
                    retExitCode = p.ExitCode;
                }
            }
            catch (Exception ex)
            {
                retErr = ex.Message;
                return false;
            }
            return retExitCode == 0;
        }
    }
}
