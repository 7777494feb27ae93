/*
 * Writes a dated application log through System.Diagnostics.Trace and prunes old log files. The
 * constructor records the start day, and SetTempStart can buffer lines in memory before a folder
 * is known. SetPath then checks the folder, attaches a synchronized TextWriterTraceListener to the
 * shared Trace.Listeners collection, and replays the buffer. Every write goes through the private
 * WriteLine, which either buffers the line or writes it with an optional time prefix. ErrMsg and
 * ErrTrace hold the result of the last SetPath or delete call, and LogMode false silences the
 * public write and delete methods.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace SAngler
{
    /// <summary>
    /// ログライブラリ
    /// </summary>
    public class clsLog : IDisposable
    {
        /// <summary>
        /// Starts true and is set false only at 106 and 151; nothing sets it back, so one failed
        /// SetPath disables Write, WriteOneLine, Close and both delete methods for the rest of this
        /// instance.
        /// </summary>
        public bool LogMode { get; private set; } = true;
        public string LogPath { get; private set; } = "";
        public string StartupDay { get; private set; } = "";
        public string StartupTime { get; private set; } = "";
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";
        /// <summary>
        /// The whole array is the filter passed to getFileList, while element 0 supplies the
        /// extension for built names.
        /// </summary>
        private string[] FILE_EXTENSION = new string[] { ".log" };
        private const string FILE_SPECIFIC_STR = "sag_sys_";
        private string m_sFileName = "";
         private const string LOGMODE_ERR_MSG = "Located in the state where the log can not be output.";
        /// <summary>
        /// Stays null unless SetTempStart runs; SetPath replays it only when it is non-null.
        /// </summary>
        private List<string> m_arrTempOutput = null;
        /// <summary>
        /// DateTime.Today is midnight, so the cutoff in DeleteLogFile depends on the start day
        /// only, not on the time of day or how long the process has run.
        /// </summary>
        private DateTime m_dtStartup;
        private bool m_bTempStart;
        /// <summary>
        /// Null until SetPath attaches a listener; WriteLine uses a null value with buffering off
        /// to drop lines silently.
        /// </summary>
        private TextWriterTraceListener LOG_TL = null;
        /// <summary>
        /// Combines the folder and name; SetPath itself opens LogPath + m_sFileName, relying on
        /// chkPathEnd to add the trailing separator.
        /// </summary>
        public string FilePath
        {
            get 
            {
                // Before SetPath, LogPath is empty, and Path.Combine then returns just the
                // constructor's file name.
                return Path.Combine(LogPath, m_sFileName);
            }
        }

        public clsLog(string sFileHeader, bool bTime)
        {
            m_dtStartup = DateTime.Today;
            StartupDay = clsCommonUtil.getDay("yyyyMMdd");
            StartupTime = "";
            if (bTime)
            {
                StartupTime = clsCommonUtil.getTime("HHmmss");
            }

            // Gives a name such as header_20240101.log, or with time appended; SetPath later
            // replaces it with the fixed sag_sys_ name.
            m_sFileName = string.Format("{0}_{1}{2}{3}", sFileHeader, StartupDay, StartupTime, FILE_EXTENSION[0]);
        }

        #region IDisposable Support
        /// <summary>
        /// A second call finds both fields null and only forces the collection; the listener object
        /// still sits in Trace.Listeners after it is closed.
        /// </summary>
        public void Dispose()
        {
            if (LOG_TL is object)
            {
                LOG_TL.Close();
                LOG_TL.Dispose();
                LOG_TL = null;
            }
            if (m_arrTempOutput is object)
            {
                m_arrTempOutput.Clear();
                m_arrTempOutput = null;
            }
            GC.Collect();
        }
        #endregion

        /// <summary>
        /// 解析設定前の仮ログを出力する準備をするコード。この命令を実行後、SetPathでログ出力先を決めたら、仮ログを出力する。
        /// </summary>
        public void SetTempStart()
        {
            // The flag must be on before the WriteOneLine calls below so they go to the list
            // instead of being dropped for lack of a listener.
            m_bTempStart = true;
            // The list must exist before the first WriteOneLine, because WriteLine adds to it
            // without a null check.
            m_arrTempOutput = new List<string>();
            m_arrTempOutput.Clear();
            // Lines are buffered until SetPath opens the file and writes them out.
            WriteOneLine("", false);
            WriteOneLine("<<SAngler Open.>>");
        }

        #region パス設定
        /// <summary>
        /// Log出力フォルダーをセットする。
        /// </summary>
        /// <param name="path">出力フォルダのPath</param>
        /// <param name="iHwnd">親ハンドル</param>
        /// <returns>true ディレクトリが確認された</returns>
        public bool SetPath(string path, int iHwnd)
        {
            var sPath = clsCommonUtil.chkPathEnd(path);
            var bRet = clsCommonUtil.chkDirExists(sPath);
            ErrMsg = "";
            ErrTrace = "";
            // On a missing folder LogPath keeps its earlier value, the try block writes nothing
            // because LogMode is false, and the method returns false with the folder shown in
            // brackets on a second ErrMsg line.
            if (!bRet)
            {
                ErrMsg = "Error: Directory does not exist." + "\r\n";
                ErrMsg = ErrMsg + "   [" + path + "]";
                sPath = "";
                LogMode = false;
            }
            else
            {
                LogPath = sPath;
                // The header and time given to the constructor are dropped here; the name is
                // sag_sys_ plus the eight-digit day plus .log.
                m_sFileName = FILE_SPECIFIC_STR + StartupDay;
                m_sFileName = m_sFileName + FILE_EXTENSION[0];
            }

            try
            {
                if (LogMode)
                {
                    // Removing the default listener keeps trace output only in this file, and the
                    // process-wide Trace listeners are shared with any other trace writers.
                    Trace.Listeners.Remove("Default");
                    // Appends, so one file per day collects every session of that day.
                    var ws = new StreamWriter(LogPath + m_sFileName, true) { AutoFlush = true };
                    // Synchronized serializes writes from several threads, and AutoFlush pushes
                    // each line to disk as it is written.
                    var wsSync = TextWriter.Synchronized(ws);
                    var LOG_TL = new TextWriterTraceListener(wsSync, "SystemLog");
                    Trace.Listeners.Add(LOG_TL);
                    // The local declared at 125 shadows the field, so the field is assigned
                    // through this and read back by the listener name.
                    this.LOG_TL = (TextWriterTraceListener)Trace.Listeners["SystemLog"];
                    // Buffering is turned off before replaying, so the buffered lines go to the
                    // file rather than back into the buffer.
                    m_bTempStart = false;
                    // Replayed lines already carry the time taken when they were buffered, so they
                    // are written with bTime false to avoid a second prefix.
                    if (m_arrTempOutput is object)
                    {
                        Write(m_arrTempOutput.ToArray(), false);
                    }
                    else
                    {
                        // Without SetTempStart, the same blank line and open marker are written
                        // straight to the file.
                        WriteOneLine("", false);
                        WriteOneLine("<<SAngler Open.>>");
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // Here LOG_TL is the field. If the exception came before the field was assigned,
                // LogMode stays true, and later lines are dropped by WriteLine's null check or
                // kept buffered if the flag at 130 was not yet cleared.
                if (LOG_TL is object)
                {
                    LOG_TL.Close();
                    LOG_TL.Dispose();
                    LOG_TL = null;
                    LogMode = false;
                }

                bRet = false;
            }

            return bRet;
        }
            #endregion

        #region 書込み
        /// <summary>
        /// 1行 テキスト文を出力する。
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="bTime">True:時間付きで書き込む</param>
        private void WriteLine(string msg, bool bTime = true)
        {
            // Drops the line when no file is open and nothing is buffering, for example before
            // SetPath without SetTempStart.
            if (LOG_TL is null && !m_bTempStart)
            {
                return;
            }

            string sTime = "";
            if (bTime)
            {
                // Produces a prefix such as "12:34:56.789 " with milliseconds and a trailing
                // space.
                sTime = clsCommonUtil.getTime("HH:mm:ss.fff") + " ";
            }

            var str = "";
            if (m_bTempStart)
            {
                // Buffered text is stored as given and goes through the UTF-8 pass only when
                // SetPath replays it.
                str = sTime + msg;
                m_arrTempOutput.Add(str);
            }
            else
            {
                // Encoding to UTF-8 and back leaves valid text unchanged, but unpaired surrogates
                // become replacement characters.
                byte[] btTemp = Encoding.UTF8.GetBytes(msg);
                str = sTime + Encoding.UTF8.GetString(btTemp);
                LOG_TL.WriteLine(str);
            }
        }

        /// <summary>
        /// 複数行 テキスト文を出力する。
        /// </summary>
        /// <param name="arrMsg"></param>
        /// <param name="bTime">True:時間付きで書き込む</param>
        public void Write(string[] arrMsg, bool bTime = true)
        {
            if (!LogMode)
            {
                return;
            }

            // arrMsg must not be null; an empty array writes nothing but still flushes when
            // buffering is off.
            for (int i = 0, loopTo = arrMsg.Length - 1; i <= loopTo; i++)
                WriteLine(arrMsg[i], bTime);
            // Flushing is skipped while buffering because there is no listener yet.
            if (!m_bTempStart)
            {
                Flush();
            }
        }

        /// <summary>
        /// 1行 テキスト文を出力する。
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="bTime">True:時間付きで書き込む</param>
        public void WriteOneLine(string msg, bool bTime = true)
        {
            if (!LogMode)
            {
                return;
            }

            WriteLine(msg, bTime);
            if (!m_bTempStart)
            {
                Flush();
            }
        }
        #endregion

        #region 情報出力
        /// <summary>
        /// The message box is shown whatever LogMode is, while the log line needs both bLog and
        /// LogMode; bConsole is not read.
        /// </summary>
        public void HandleMessage(string sMessage, bool bMsgBox, bool bLog, bool bConsole)
        {
            if (bLog)
            {
                if (LogMode)
                {
                    WriteOneLine(sMessage);
                }
            }

            if (bMsgBox)
            {
                clsCommonUtil.showMsg(sMessage, 0);
            }
        }

        /// <summary>
        /// Messages are joined with CRLF into one box; bConsole is not used.
        /// </summary>
        public void HandleMessage(string[] sMessages, bool bMsgBox, bool bLog, bool bConsole)
        {
            if (bLog)
            {
                if (LogMode)
                {
                    // Each message becomes its own time-stamped log line, while the box below
                    // shows them joined.
                    Write(sMessages);
                }
            }

            if (bMsgBox)
            {
                var sTemp = "";
                foreach (var sMessage in sMessages)
                {
                    // A separator is added only after text exists, so ["", "a"] shows "a", but
                    // ["a", "", "b"] shows a blank line between a and b.
                    if (sTemp.Length > 0)
                        sTemp += "\r\n";
                    sTemp += sMessage;
                }

                clsCommonUtil.showMsg(sTemp, 0);
            }
        }

        #endregion

        public void Flush()
        {
            if (LOG_TL is object)
            {
                // AutoFlush is already on, so this mainly flushes the synchronized writer wrapper
                // held by the listener.
                LOG_TL.Flush();
            }
        }

        /// <summary>
        /// TraceListenerの閉店処理。
        /// </summary>
        public void Close()
        {
            if (!LogMode)
            {
                return;
            }

            // Only the close marker is written; the listener stays open until Dispose.
            WriteOneLine("<<SAngler Close.>>");
        }

        #region ログ削除部分
        /// <summary>
        /// ログファイルのデブリ（sag_sys_で始まらないファイル）を削除する
        /// </summary>
        /// <returns>互換</returns>
        public bool DeleteDebrisLog()
        {
            // Removes every .log file in LogPath whose name does not start with sag_sys_, such as
            // names built by the constructor; today's sag_sys_ file is kept.
            var ret = true;
            var list = new List<string>();

            int iDel = 0;
            ErrMsg = "";
            ErrTrace = "";
            string sMsg = "";
            if (!LogMode)
            {
                ErrMsg = LOGMODE_ERR_MSG;
                return false;
            }

            try
            {
                // Each entry is used as a bare file name, because it is appended to LogPath; on
                // failure the method returns before any Start or End line is written.
                bool bRet = clsCommonUtil.getFileList(LogPath, FILE_EXTENSION, false, ref list, ref sMsg);
                if (!bRet)
                {
                    ErrMsg = sMsg;
                    return false;
                }

                // The private WriteLine is used so progress lines are not flushed one by one; a
                // single Flush follows at the end.
                WriteLine("-->> DeleteDebrisLog Start.");
                for (int i = 0, loopTo = list.Count - 1; i <= loopTo; i++)
                {
                    // A name shorter than eight characters makes Substring throw, which ends the
                    // loop in the catch and leaves the remaining files unchecked.
                    var target = list[i].Substring(0, FILE_SPECIFIC_STR.Length);
                    if (!FILE_SPECIFIC_STR.Equals(target))
                    {
                        sMsg = "";
                        if (clsCommonUtil.deleteFile(LogPath + list[i], ref sMsg))
                        {
                            WriteLine("Delete: " + LogPath + list[i]);
                            iDel += 1;
                        }
                        else
                        {
                            // A failed delete does not stop the loop; ErrMsg gathers one bracketed
                            // line per file under a single heading, and the result becomes false.
                            if (ErrMsg.Length == 0)
                            {
                                ErrMsg = "It was not possible to delete the log file." + "\r\n";
                            }

                            ErrMsg = ErrMsg + "[" + LogPath + list[i] + "]" + "..." + sMsg + "\r\n";
                            WriteLine("NotDelete: " + LogPath + list[i]);
                            ret = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            // The zero-file line is also written when an exception stopped the loop before any
            // deletion.
            if (iDel == 0)
            {
                WriteLine("DeleteDebrisLog 0 File.");
            }

            WriteLine("<<-- DeleteDebrisLog End.");
            if (!m_bTempStart)
            {
                Flush();
            }

            return ret;
        }

        /// <summary>
        /// ログファイルの「days」で指定された日数以前の古いログファイルを削除する。
        /// </summary>
        /// <param name="days">今日の日から、引く日数</param>
        /// <returns>互換</returns>
        public bool DeleteLogFile(int days)
        {
            bool ret = true;
            var list = new List<string>();
            int iDel = 0;
            string sMsg = "";
            ErrMsg = "";
            ErrTrace = "";
            if (!LogMode)
            {
                ErrMsg = LOGMODE_ERR_MSG;
                return false;
            }

            try
            {
                // The list is not filtered by prefix, so every .log name here is read as if it
                // began with sag_sys_.
                bool bRet = clsCommonUtil.getFileList(LogPath, FILE_EXTENSION, false, ref list, ref sMsg);
                if (!bRet)
                {
                    ErrMsg = sMsg;
                    return false;
                }

                // 今日から、指定で示されている日数・時間を引いた日付
                var t = new TimeSpan(days, 0, 0, 0);
                // For example, starting on the 10th with days 7 gives a cutoff of the 3rd at
                // midnight, so files dated the 2nd or earlier go and the 3rd stays; days 0 removes
                // everything before today.
                var dt = m_dtStartup - t;

                WriteLine("-->> DeleteLog Start.");
                for (int i = 0, loopTo = list.Count - 1; i <= loopTo; i++)
                {
                    // チェック
                    var sLogDay = list[i].Substring(FILE_SPECIFIC_STR.Length, 8);
                    int y = 0, m = 0, d = 0;
                    int.TryParse(sLogDay.Substring(0, 4), out y);
                    int.TryParse(sLogDay.Substring(4, 2), out m);
                    int.TryParse(sLogDay.Substring(6, 2), out d);
                    // A part that fails to parse stays 0, and DateTime then throws on year, month
                    // or day 0.
                    if (new DateTime(y, m, d) < dt)
                    {
                        sMsg = "";
                        if (clsCommonUtil.deleteFile(LogPath + list[i], ref sMsg))
                        {
                            WriteLine("Delete: " + LogPath + list[i]);
                            iDel += 1;
                        }
                        else
                        {
                            if (ErrMsg.Length == 0)
                            {
                                ErrMsg = "It was not possible to delete the log file." + "\r\n";
                            }

                            ErrMsg = ErrMsg + "[" + LogPath + list[i] + "]" + "..." + sMsg + "\r\n";
                            WriteLine("NotDelete: " + LogPath + list[i]);
                            ret = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = false;
                ErrMsg = ex.Message;
                // Unlike DeleteDebrisLog, only the message is kept and ErrTrace is left empty.
                ErrTrace = "";
            }

            if (iDel == 0)
            {
                WriteLine("DeleteLog 0 File.");
            }

            WriteLine("<<-- DeleteLog End.");
            if (!m_bTempStart)
            {
                Flush();
            }

            return ret;
        }
        #endregion
    }
}
