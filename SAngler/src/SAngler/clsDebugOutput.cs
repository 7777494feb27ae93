/*
 * Writes a plain-text debug log through a named System.Diagnostics trace listener. The constructor
 * fixes a startup stamp and an optional file prefix. SetPath must run next: it checks or creates
 * the folder, builds the file name from the prefix and stamp, swaps in a new listener called
 * DebugLog and writes the start marker. Write, WriteOneLine and Close then append lines and flush
 * once per call, but only while OutputMode is true. A folder that cannot be found or created turns
 * OutputMode off, so later calls return at once. Dispose closes and releases the listener.
 */
using clsImgAggrPrj;
using System;
using System.Diagnostics;
using System.Text;

namespace SAngler
{
    /// <summary>
    /// デバッグログの操作クラス
    /// </summary>
    public class clsDebugOutput
    {
        #region 定数

        /// <summary>
        /// ファイル固有文字列
        /// </summary>
        private const string FILE_SPECIFIC_STR = "debug_";
        /// <summary>
        /// ログ出力モードエラーメッセージ
        /// </summary>
        private const string LOGMODE_ERR_MSG = "Located in the state where the log can not be output.";

        #endregion

        #region メンバー変数

        /// <summary>
        /// ファイル拡張子リスト
        /// </summary>
        private string[] FILE_EXTENSION = { ".txt" };
        /// <summary>
        /// Debugログ出力するか？
        /// </summary>
        private bool m_bOutputMode = true;
        /// <summary>
        /// ファイル・パス（末尾に\マーク付き）
        /// </summary>
        private string m_sPath = "";
        /// <summary>
        /// 起動日
        /// </summary>
        private string m_sStartupDay = "";
        /// <summary>
        /// ログファイル名
        /// </summary>
        private string m_sFileName = "";
        /// <summary>
        /// ファイルヘッダ
        /// </summary>
        private string m_sFileHeader = "";
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_sErrMsg = "";

        /// <summary>
        /// 起動時間
        /// </summary>
        private DateTime m_dtStartup;
        /// <summary>
        /// トレースリスナー
        /// </summary>
        private TextWriterTraceListener LOG_TL;

        /// <summary>
        /// 起動日
        /// </summary>
        public string StartupDay
        {
            get { return m_sStartupDay; }
            // Changing this before SetPath changes the log file name, since SetPath reads
            // m_sStartupDay when it builds the name.
            set { m_sStartupDay = value; }
        }

        /// <summary>
        /// ファイル出力パス（ログ出力用パス）
        /// </summary>
        public string Path
        {
            get { return m_sPath; }
            set { m_sPath = value; }
        }

        /// <summary>
        /// Debugログに出力するモード
        /// </summary>
        public bool OutputMode
        {
            get { return m_bOutputMode; }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sFileHeader">ファイルヘッダー</param>
        public clsDebugOutput(string sFileHeader = "")
        {
            // 起動時間
            m_dtStartup = DateTime.Today;
            // 起動日の算出
            m_sStartupDay = clsCommonUtil.getDay("yyyyMMdd") + clsCommonUtil.getTime("HHmmss");

            // A non-empty header becomes the file prefix plus an underscore, e.g. "Main" gives
            // "Main_". An empty header leaves the prefix empty, so SetPath falls back to "debug_".
            // sFileHeader must not be null, because its Length is read.
            if (0 < sFileHeader.Length)
            {
                m_sFileHeader = sFileHeader + "_";
            }
        }

        /// <summary>
        /// インスタンスの削除
        /// （リリースしたいタイミングで利用してください）
        /// </summary>
        public void Dispose()
        {
            // The listener is closed, disposed and nulled, so a second Dispose call skips this
            // block.
            if (LOG_TL != null)
            {
                LOG_TL.Close();
                LOG_TL.Dispose();
                LOG_TL = null;
            }

            GC.Collect();
        }

        /// <summary>
        /// 出力パスの指定
        /// ※インスタンスを作成した直後に設定してください。
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public bool SetPath(string sPath)
        {
            // sTempPath is the path with its end normalised by chkPathEnd; existence is checked on
            // it, while createDirectory receives the caller's sPath.
            string sTempPath = clsCommonUtil.chkPathEnd(sPath);
            string sMsg = "";
            bool bFlg = clsCommonUtil.chkDirExists(sTempPath);

            if (!bFlg)
            {
                bFlg = clsCommonUtil.createDirectory(sPath, ref sMsg);
            }
            // Without a folder the log is switched off for the rest of this instance's life,
            // because no shown code sets m_bOutputMode back to true. The try block below is then
            // skipped and false is returned.
            if (!bFlg)
            {
                m_sErrMsg = sMsg;
                sTempPath = "";
                m_bOutputMode = false;
            }
            else
            {
                // ディレクトリが存在したら
                m_sPath = sTempPath;
                // ログファイル名の生成
                if (0 < m_sFileHeader.Length)
                {
                    m_sFileName = m_sFileHeader;
                }
                else
                {
                    m_sFileName = FILE_SPECIFIC_STR;
                }
                // With header "Main" the name is "Main_" + StartupDay + ".txt"; with no header it
                // is "debug_" + StartupDay + ".txt". StartupDay is the yyyyMMdd date followed by
                // the HHmmss time taken at construction.
                m_sFileName += (m_sStartupDay + FILE_EXTENSION[0]);
            }

            // LOG出力
            try
            {
                // Runs only while output is still on, so a failed directory check never creates a
                // listener.
                if (m_bOutputMode)
                {
                    // TRACEの一時的な削除処理
                    // テストメソッドを実行するとTRACEという引数になって動かない
                    Trace.Listeners.Remove("Default");      // 例外処理 or VSからの動作
                    // Removing an earlier DebugLog listener matters because the lookup below
                    // fetches the listener by name. If the old one stayed in the collection, a
                    // second SetPath could bind LOG_TL to the old file.
                    Trace.Listeners.Remove("DebugLog");     // ログの切り替え時

                    // トレースリスナーの生成（出力文字コードは指定できないので、自分で調整してください）
                    TextWriterTraceListener tr1 = new TextWriterTraceListener(m_sPath + m_sFileName, "DebugLog");
                    Trace.Listeners.Add(tr1);
                    LOG_TL = (TextWriterTraceListener)Trace.Listeners["DebugLog"];

                    // 開始メッセージをDebugログに出力する
                    WriteOneLine("");
                    // The blank line written just before this marker separates this run from any
                    // text already in the file.
                    WriteOneLine("<<Output Start.>>");
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating the listener or from the first writes is kept in
                // ErrMsg, and the method returns false. The listener is closed and output is
                // switched off only if LOG_TL had already been assigned.
                m_sErrMsg = ex.Message;
                // LOGの破棄
                if (LOG_TL != null)
                {
                    LOG_TL.Close();
                    LOG_TL.Dispose();
                    LOG_TL = null;

                    // デバグモードをOFFにする
                    m_bOutputMode = false;
                }

                bFlg = false;
            }

            return bFlg;
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="msg">出力文字列</param>
        private void WriteLine(string msg)
        {
            string sHeader = "";
            string sOut = "";

            // The message is encoded to UTF-8 and decoded back, so the written text is the same
            // string, except that unpaired surrogate characters come back as U+FFFD. sHeader is
            // empty, so nothing is prefixed.
            byte[] stMsg = Encoding.UTF8.GetBytes(msg);

            sOut = sHeader + Encoding.UTF8.GetString(stMsg);
            // Needs the LOG_TL created by a successful SetPath; the public callers check only
            // m_bOutputMode, which is already true before SetPath runs.
            LOG_TL.WriteLine(sOut);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="arrMsg">出力文字列</param>
        public void Write(string[] arrMsg)
        {
            if (!m_bOutputMode)
            {
                return;
            }

            // Each array element becomes its own line, and a single Flush follows the whole batch;
            // an empty array writes nothing but still flushes.
            foreach (string msg in arrMsg)
            {
                WriteLine(msg);
            }
            Flush();
        }

        /// <summary>
        /// ログ出力(1行)
        /// </summary>
        /// <param name="msg">出力文字列</param>
        public void WriteOneLine(string msg)
        {
            if (!m_bOutputMode)
            {
                return;
            }

            WriteLine(msg);
            Flush();
        }

        /// <summary>
        /// Flush
        /// </summary>
        public void Flush()
        {
            // Flush does not check OutputMode, so it too relies on the listener created by
            // SetPath.
            LOG_TL.Flush();
        }

        /// <summary>
        /// 終了メッセージ出力
        /// </summary>
        public void Close()
        {
            if (!m_bOutputMode)
            {
                return;
            }

            // Writes the end marker and flushes but leaves the listener open; Dispose is the call
            // that releases the file.
            WriteOneLine("<<Output End.>>");
        }
    }
}
