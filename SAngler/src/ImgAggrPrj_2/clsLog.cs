/*
 * Writes time-stamped lines to a daily file named sag_sys_ plus the start day as yyyyMMdd plus
 * .log through a Trace listener, and deletes stale or foreign .log files in that folder. Lines
 * written after setTempStart are held in memory until setPath opens the listener and replays them.
 * After that, Write and WriteOneLine go to the file and flush, Close adds the closing marker and
 * Dispose releases the listener. A failed setPath turns log mode off, after which writes and
 * deletions return at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

//----------------------------------------------------
//ログクラス
//----------------------------------------------------
namespace ImgAggrPrj_2
{
    public class clsLog : IDisposable
    {
        #region Fields

        private readonly string[] FILE_EXTENSION = { ".log" };
        /// <summary>
        /// deleteDebrisLog keeps listed .log files that start with this prefix and deletes the
        /// rest, and deleteLogFile reads the eight date digits right after it.
        /// </summary>
        private const string FILE_SPECIFIC_STR = "sag_sys_";
        private const string LOGMODE_ERR_MSG = "Located in the state where the log can not be output.";

        /// <summary>
        /// Lines held between setTempStart and setPath, each already time-stamped.
        /// </summary>
        private List<string> m_arrTempOutput;
        /// <summary>
        /// Midnight of the start day; deleteLogFile counts its retention days back from here.
        /// </summary>
        private DateTime m_dtStartup;
        private bool m_bLinkage;

        //ログ出力処理を行うかのフラグ
        private bool m_bLogMode = true;
        /// <summary>
        /// While true, WriteLine stores lines in m_arrTempOutput instead of the file, and no method
        /// flushes.
        /// </summary>
        private bool m_bTempStart;
        public bool LOG_MODE
        {
            get { return m_bLogMode; }
        }

        //パス
        private string m_sLogPath = "";
        /// <summary>
        /// The delete methods append file names directly to this, so it must end with a separator,
        /// as setPath ensures.
        /// </summary>
        public string LOG_PATH
        {
            set { m_sLogPath = value; }
            get { return m_sLogPath; }
        }

        //ファイル出力した開始日
        private string m_sStartupDay = "";
        /// <summary>
        /// setPath builds the file name from this value, so setting it first changes the file
        /// written, while the deletion cutoff stays at the constructor's day.
        /// </summary>
        public string STARTUP_DAY
        {
            set { m_sStartupDay = value; }
            get { return m_sStartupDay; }
        }

        //ファイル名
        private string m_sFileName = "";
        //エラーメッセージ
        private string m_sErrMsg = "";
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        //共通処理クラス
        private clsCommon CLS_COMMON = new clsCommon();
        
        //ログ出力用クラス
        TextWriterTraceListener LOG_TL = null;

        #endregion

        //---------------------------------------------
        // ログクラスのメソッド定義
        //---------------------------------------------
        #region Method

        public clsLog(bool bLinkage = false)
        {
            //ログ出力の開始日を取得
            m_dtStartup = System.DateTime.Today;

            //出力日設定
            m_sStartupDay = CLS_COMMON.getDay("yyyyMMdd");

            //ファイル名作成
            m_sFileName = FILE_SPECIFIC_STR + m_sStartupDay + FILE_EXTENSION[0];

            m_bLinkage = bLinkage;

        }

        /*
         * ログ出力の終了処理
         */
        public void Dispose()
        {
            // After this LOG_TL and the helper are null, so Close must come first and any later
            // write throws.
            if (LOG_TL != null)
            {
                LOG_TL.Close();
                LOG_TL.Dispose();
                LOG_TL = null;
            }

            CLS_COMMON = null;

            if (m_arrTempOutput != null)
            {
                m_arrTempOutput.Clear();
                m_arrTempOutput = null;
            }

            System.GC.Collect();
        }

        /*
         * TempStart
         */
        public void setTempStart()
        {
            // Starts a fresh buffer, dropping any earlier buffered lines; the opening blank line
            // goes in without a time stamp.
            m_bTempStart = true;
            m_arrTempOutput = new List<string>();
            m_arrTempOutput.Clear();

            WriteOneLine("", false);
            WriteOneLine("<<SAngler Open.>>");
        }

        /*
         * ログ出力先のパスを設定
         */
        public bool setPath(string path, int iHwnd)
        {
            // Returns true only when the directory exists and setup throws nothing; a missing
            // directory turns log mode off for the life of this object.
            bool bExistsDir;

            //ディレクトリの存在チェックを行い、有効な場合は末尾にセパレータを付加して戻してくる
            string chkPath = CLS_COMMON.chkPathEnd(path);

            bExistsDir = CLS_COMMON.chkDirExists(chkPath);

            //有効なパスがなければログ出力モードを停止
            if (!bExistsDir)
            {
                m_sErrMsg = CLS_COMMON.getErrMsg();

                chkPath = "";

                //ログ出力モードを停止
                m_bLogMode = false;
            }
            else
            {
                //有効なパスのば、変数にセットし、ファイル名を設定する
                m_sLogPath = chkPath;
                m_sFileName = FILE_SPECIFIC_STR + m_sStartupDay;
                m_sFileName += FILE_EXTENSION[0];
            }

            //ログ出力の準備を行う
            try
            {
                // Removing Default stops Trace output from also going to the debugger;
                // Trace.Listeners is process-wide, so any other Trace call writes to this file
                // too.
                if (m_bLogMode)
                {
                    //先ずはデフォルトを削除します!
                    Trace.Listeners.Remove("Default");

                    //ログ出力用クラスのインスタンスを作成
                    TextWriterTraceListener TL = new TextWriterTraceListener(m_sLogPath + m_sFileName, "SystemLog");

                    //リスナーにTextWriterTraceListenerを追加
                    Trace.Listeners.Add(TL);

                    //リスナーからTextWriterTraceListenerを取得しておく
                    LOG_TL = (TextWriterTraceListener)Trace.Listeners["SystemLog"];

                    // Buffering is turned off first so that Write sends the saved lines to the
                    // file instead of back into the list; they are replayed without new time
                    // stamps because each already has one.
                    m_bTempStart = false;
                    if (m_arrTempOutput != null)
                        Write(m_arrTempOutput.ToArray(), false);
                    else
                    {
                        WriteOneLine("", false);
                        WriteOneLine("<<SAngler Open.>>");
                    }
                }
            }
            catch (System.Exception e)
            {
                // Log mode is turned off only when LOG_TL had already been fetched; the result is
                // false either way.
                m_sErrMsg = e.Message;

                if (LOG_TL != null)
                {
                    LOG_TL.Close();
                    LOG_TL.Dispose();
                    LOG_TL = null;

                    //エラーがあれば、ログ出力モードを停止
                    m_bLogMode = false;
                }

                bExistsDir = false;
            }

            return bExistsDir;
        }

        /*
         * 日付つきでログ出力
         */
        private void WriteLine(string msg, bool bTime = true)
        {
            //出力する前にセットする
            String cSetTime = "";
            // For example "14:03:07 250 " goes in front of the message.
            if (bTime)
            { cSetTime = CLS_COMMON.getTime("HH:mm:ss fff") + " "; }

            string newMsg = "";
            // Buffered lines keep the time of the call, not of the replay. Outside buffering
            // LOG_TL must be set, so writing before setTempStart or a successful setPath throws.
            if (m_bTempStart)
            {
                newMsg = cSetTime + msg;
                m_arrTempOutput.Add(newMsg);
                return;
            }

            //受け取った文字列をUTF8に変換してから出力処理する
            byte[] convertCode = Encoding.UTF8.GetBytes(msg);

            //newMsgに出力時間を登録
            newMsg = cSetTime + Encoding.UTF8.GetString(convertCode);

            //ログファイルに出力する
            LOG_TL.WriteLine(newMsg);
        }

        /*
         * ログファイル出力メソッド
         * 
         * ファイル出力前にバッファに出力する。
         * このため、Flushを使用して、ファイルに出力する必要がある。
         * 
         * 最後にFlushを使用すること。
         */
        public void Write(string[] arrMsg, bool bTime = true)
        {
            // Each line gets its own time stamp, and the file is flushed once after the whole
            // array.
            if (!m_bLogMode) { return; }

            for (int i = 0; i < arrMsg.Length; i++)
            {
                WriteLine(arrMsg[i], bTime);
            }

            if (!m_bTempStart)
                Flush();
        }

        public void WriteOneLine(string msg, bool bTime = true)
        {
            if (!m_bLogMode) { return; }

            WriteLine(msg, bTime);

            if (!m_bTempStart)
                Flush();
        }

        /*
         * ファイルへ出力
         */
        public void Flush()
        {
            LOG_TL.Flush();
        }

        /*
         * クローズ処理
         */
        public void Close()
        {
            // Writes only the marker; the file stays open until Dispose.
            if (!m_bLogMode) { return; }

            WriteOneLine("<<SAngler Close.>>");
        }
        
        //---------------------------------------------
        // ログ使用中に出てくるゴミを削除する処理
        //---------------------------------------------
        /*
         * ゴミログファイルを削除する
         * 
         * ログ出力停止しているならば、処理を抜ける
         */
        public bool deleteDebrisLog()
        {
            // The result is false when log mode is off, the list can't be read, a deletion fails
            // or anything throws; ErrMsg then holds the reason, with one line per file not
            // deleted.
            bool bRslt = true;

            //ディレクトリ内のファイル一覧を取得
            List<string> arrList = new List<string>();

            //ゴミ表記カウント
            int iGarbagelog = 0;

            m_sErrMsg = "";

            //ログ出力できないなら抜ける
            if (!m_bLogMode)
            {
                m_sErrMsg = LOGMODE_ERR_MSG;
                return false;
            }

            try
            {
                if (!CLS_COMMON.getFileList(LOG_PATH, FILE_EXTENSION, ref arrList))
                {
                    m_sErrMsg = CLS_COMMON.getErrMsg();
                    return false;
                }

                // These marker and per-file lines are flushed together at the end of the method.
                WriteLine("-->> DeleteDebrisLog Start.");

                //ゴミログファイルを削除する
                for (int i = 0; i < arrList.Count; i++)
                {
                    // Own logs such as sag_sys_ plus a date plus .log are kept. A name shorter
                    // than the prefix makes Substring throw, and the catch ends the loop with a
                    // false result.
                    if (FILE_SPECIFIC_STR.Equals(arrList[i].Substring(0, FILE_SPECIFIC_STR.Length))) { continue; }

                    System.Console.WriteLine(LOG_PATH + arrList[i]);

                    if (CLS_COMMON.deleteFile(LOG_PATH + arrList[i]))
                    {
                        WriteLine("Delete: " + LOG_PATH + arrList[i]);
                        iGarbagelog++;
                    }
                    else
                    {
                        //エラーメッセージが未作成ならば登録する
                        if (m_sErrMsg.Length == 0) { m_sErrMsg = "It was not possible to delete the log file.\r\n"; }
                        m_sErrMsg += "[" + LOG_PATH + arrList[i] + "]" + "..." + CLS_COMMON.getErrMsg() + "\r\n";

                        WriteLine("NotDelete: " + LOG_PATH + arrList[i]);

                        //ファイルの削除に失敗していたならば、削除処理としてのフラグもエラーを立てる
                        bRslt = false;
                    }
                }
            }
            catch (Exception e)
            {
                bRslt = false;
                m_sErrMsg = e.Message;
            }

            // These lines run even after a caught exception, so the log still shows the end
            // marker.
            if (iGarbagelog == 0) { WriteLine("DeleteDebrisLog 0 File."); }
            WriteLine("<<-- DeleteDebrisLog End.");

            if (!m_bTempStart)
                Flush();

            return bRslt;
        }


        /*
         * ログファイル削除関係
         */
        public bool deleteLogFile(int days)
        {
            // Deletes listed files whose name date is more than days before the start day; the
            // result and ErrMsg follow the same rules as deleteDebrisLog.
            bool bRslt = true;

            //ディレクトリ内のファイル一覧を取得
            List<string> arrList = new List<string>();

            //日付表記文字列
            string strLogDate = "";

            //消去したファイルのカウント
            int iCountDelete = 0;
            m_sErrMsg = "";

            //ログ出力できないなら抜ける
            if (!m_bLogMode)
            {
                m_sErrMsg = LOGMODE_ERR_MSG;
                return false;
            }

            try
            {
                if (!CLS_COMMON.getFileList(LOG_PATH, FILE_EXTENSION, ref arrList))
                {
                    m_sErrMsg = CLS_COMMON.getErrMsg();
                    return false;
                }

                //一旦消すDateを作成する
                TimeSpan ts1 = new TimeSpan(days, 0, 0, 0);
                // With days = 7 and start day D, the cutoff is D - 7. A file dated D - 8 is
                // deleted and one dated D - 7 is kept, since the test is strict. Negative days
                // moves the cutoff after D.
                DateTime cDateForDeleteLogFile = m_dtStartup - ts1;

                WriteLine("-->> DeleteLog Start.");

                // Each name is read as the prefix followed by yyyyMMdd at characters 8 to 15,
                // without checking that the prefix is there.
                for (int i = 0; i < arrList.Count; i++)
                {
                    //ファイル名から日付部分を抜き出す
                    strLogDate = arrList[i].Substring(FILE_SPECIFIC_STR.Length, 8);

                    //DateTimeに変換するためにTryParseを使って変換する
                    Int32 cYear = 0;
                    Int32 cMonth = 0;
                    Int32 cDay = 0;
                    // A part that fails to parse leaves 0, and the DateTime constructor then
                    // throws. Like a name too short for Substring, this ends the loop through the
                    // catch with a false result.
                    Int32.TryParse(strLogDate.Substring(0, 4), out cYear);
                    Int32.TryParse(strLogDate.Substring(4, 2), out cMonth);
                    Int32.TryParse(strLogDate.Substring(6, 2), out cDay);
                    DateTime cFileDate = new DateTime(cYear, cMonth, cDay);

                    //消すかどうかの日付より古いならば、消す!
                    if (cFileDate < cDateForDeleteLogFile)
                    {
                        System.Console.WriteLine(LOG_PATH + arrList[i]);

                        if (CLS_COMMON.deleteFile(LOG_PATH + arrList[i]))
                        {
                            WriteLine("Delete: " + LOG_PATH + arrList[i]);
                            iCountDelete++;
                        }
                        else
                        {
                            //エラーメッセージが未作成ならば登録する
                            if (m_sErrMsg.Length == 0) { m_sErrMsg = "It was not possible to delete the log file.\r\n"; }
                            m_sErrMsg += "[" + LOG_PATH + arrList[i] + "]" + "..." + CLS_COMMON.getErrMsg() + "\r\n";

                            WriteLine("NotDelete: " + LOG_PATH + arrList[i]);

                            //ファイルの削除に失敗していたならば、削除処理としてのフラグもエラーを立てる
                            bRslt = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                bRslt = false;
                m_sErrMsg = e.Message;
            }

            if (iCountDelete == 0) { WriteLine("DeleteLog 0 File."); }
            WriteLine("<<-- DeleteLog End.");

            if (!m_bTempStart)
                Flush();

            return bRslt;
        }

        #endregion
    }
}
