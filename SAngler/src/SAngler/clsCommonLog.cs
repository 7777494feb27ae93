/*
 * Appends time-stamped lines to one log file whose name is fixed in the constructor. SetPath
 * chooses or creates the folder; until it succeeds, FilePath is just the bare file name. Each
 * write opens the file in append mode as UTF-8, writes, flushes and closes it. WriteLines retries
 * failed appends, while WriteLine does not catch errors. Dispose closes any writer still held.
 */
using System;
using System.Text;
using System.IO;

using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 共通ログチェック系
    /// </summary>
    public class clsCommonLog
    {
        public string FilePath
        { get { return Path.Combine( _LogPath, FileName ); } }

        public string FileName { get; private set; } = "";

        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        private StreamWriter _Sw;
        private string _LogPath = "";


        private const string ExtensionStr = ".log";
        private const int WriteRetryMax = 10;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sFileHeader">ファイル名</param>
        /// <param name="bTime">ファイル名付与日付指定</param>
        public clsCommonLog(string sFileHeader, bool bTime)
        {
            string sDate = clsCommonUtil.getDay("yyyyMMdd");
            string sTime = "";
            if (bTime)
            { sTime = clsCommonUtil.getTime("HHmmss"); }

            // The date and optional time are joined with no separator: header "Auto" gives "Auto_"
            // + 8 date digits, then 6 time digits when bTime is set, then ".log".
            FileName = string.Format("{0}_{1}{2}{3}", sFileHeader, sDate, sTime, ExtensionStr);
        }

        #region "IDisposable Support"
        public void Dispose()
        {

            Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes any writer still held and records a close error instead of throwing. bDisposing
        /// is not consulted.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {

            if (this._Sw != null)
            {
                try
                {
                    this._Sw.Close();
                    this._Sw.Dispose();
                    this._Sw = null;
                }
                catch (Exception ex)
                {
                    this.ErrMsg = ex.Message;
                    this.ErrTrace = ex.StackTrace;
                }
            }
        }
        ~clsCommonLog()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Clears the stored folder first, so a failed call leaves later writes aimed at the bare
        /// file name. A missing folder is created, and a creation error is kept in ErrMsg.
        /// </summary>
        public bool SetPath(string sLogPath)
        {
            this.ErrMsg = "";
            this.ErrTrace = "";

            bool bRet = false;
            _LogPath = "";

            if (clsCommonUtil.chkDirExists(sLogPath))
            {
                bRet = true;
            }
            else
            {
                string sErrMsg = "";
                if (clsCommonUtil.createDirectory(sLogPath, ref sErrMsg))
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                    this.ErrMsg = sErrMsg;
                }
            }
            if (bRet)
                _LogPath = sLogPath;

            return bRet;
        }
        /// <summary>
        /// Opens, writes and closes the file on every call, with no retry; an I/O error reaches the
        /// caller.
        /// </summary>
        public void WriteLine( string sLine)
        {
            string sTime = string.Format("{0}", clsCommonUtil.getTime("HH:mm:ss.fff"));
            string sWriteLine = string.Format("{0} {1}", sTime, sLine );
      
            using ( this._Sw = new StreamWriter(FilePath, true, Encoding.GetEncoding("UTF-8")))
            {
                this._Sw.WriteLine( sWriteLine );
                this._Sw.Flush();
            }
        }
        public void WriteLines( string[] arrLines)
        {
            // One timestamp is taken for the whole batch, so every line in it carries the same
            // time.
            string sTime = string.Format("{0}", clsCommonUtil.getTime("HH:mm:ss.fff"));

            bool bFlg = true;
            int iRetry = 0;

            // Retries every 500 ms until the append succeeds, up to WriteRetryMax attempts. If the
            // file never becomes writable, the last error is left in ErrMsg and ErrTrace.
            while(bFlg)
            {
                try
                {
                    using (this._Sw = new StreamWriter(FilePath, true, Encoding.GetEncoding("UTF-8")))
                    {
                        foreach (string sLine in arrLines)
                        {
                            string sWriteLine = string.Format("{0} {1}", sTime, sLine);
                            this._Sw.WriteLine(sWriteLine);
                        }
                        this._Sw.Flush();
                        bFlg = false;
                    }
                }
                catch (Exception ex)
                {
                    this.ErrMsg = ex.Message;
                    this.ErrTrace = ex.StackTrace;
                    // With WriteRetryMax at 10, the tenth failure stops the loop without sleeping.
                    // That gives at most 10 attempts and 9 waits of 500 ms, about 4.5 s in all.
                    if (++iRetry >= WriteRetryMax)
                    { bFlg = false; }
                    else
                    { System.Threading.Thread.Sleep(500); }
                }
            }
        }
    }
}
