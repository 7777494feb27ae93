/*
 * Gathers startup information on a worker thread and exposes it to the main form through read-only
 * properties. BeginProcess starts DoProcess, which runs a fixed sequence: spelling fix-up, XML
 * settings, log setup, process ID, processor count and OS details, a default for parallel threads,
 * the NIST reference data, and the external-program flags. Most steps are skipped once OnClose is
 * set or when no form is attached. The settings object Prc, loaded early, feeds the log path, log
 * cleanup and thread count, so later steps depend on this order. Failures collect in ErrMsg and
 * ResultState, and unless the application is closing, the finally block hands control back to the
 * form's ReflectForm on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public enum emNeedConfig : int
    {
        None = 0,
        ConfigSetting,
        ConfigCounterName
    }

    /// <summary>
    /// スタートアップ情報処理
    /// </summary>
    public class clsStartInfoFunc
    {
        //--------------------------------------------
        // Parent form values
        //--------------------------------------------

        /// <summary>親フォームオブジェクト</summary>
        private fmMain FormParent;

        //--------------------------------------------
        // Constant
        //--------------------------------------------

        /// <summary>論理プロセッサ数 割り算</summary>
        private const int LOGICAL_PROCESSOR_DIV = 2;

        //--------------------------------------------
        // Variables
        //--------------------------------------------

        /// <summary>カウンター名リスト</summary>
        private List<string> _arrCounterFiles = null;


        //--------------------------------------------
        // Delegate
        //--------------------------------------------
        /// <summary>表示処理のデリゲート</summary>
        public delegate void DelegateReflectForm();
        public System.EventHandler OnCompleted;

        /// <summary>表示処理のデリゲート</summary>
        public delegate void BroadcastStatus(string str);
        public BroadcastStatus broadcastStatus = null;

        /// <summary>メッセージ表示処理のデリゲート</summary>
        public delegate DialogResult DelegateShowMessage(string msg, int kind = 0);
        //--------------------------------------------
        // Public property (Get only)
        //--------------------------------------------

        /// <summary>カウンターのFileList</summary>
        public string[] CounterFiles
        {
            get { return _arrCounterFiles.ToArray(); }
        }
        /// <summary>検出器情報</summary>
        public stSetDetector Detector { get; private set; }
        /// <summary>カテゴリー情報</summary>
        public clsCategoryDataAll CategoryData { get; private set; }
        /// <summary>Air減算クラス</summary>
        public clsSubtractFile Air { get; private set; }
        /// <summary>Cell減算クラス</summary>
        public clsSubtractFile Cell { get; private set; }
        /// <summary>Background減算クラス</summary>
        public clsSubtractFile Background { get; private set; }
        /// <summary>施設名</summary>
        public string FacilityName { get; private set; } = "";
        /// <summary>Log出力クラス</summary>
        public clsLog Log { get; private set; }
        /// <summary>Log出力FLG</summary>
        public bool LogOn { get; private set; }
        /// <summary>検出器-1 カウンター名</summary>
        public string Col0Name { get; private set; } = "";
        /// <summary>検出器-2 カウンター名</summary>
        public string Col1Name { get; private set; } = "";
        /// <summary>アプリケーション バージョン</summary>
        public string AppVersion { get; private set; } = "";
        /// <summary>実行結果 SYSTEM情報</summary>
        public clsConfigProcess Prc { get; private set; }
        /// <summary>実行結果 この処理の状態</summary>
        public emResultState ResultState { get; private set; } = emResultState.None;
        /// <summary>エラー文 (状態が emResultState.Error の時)</summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>エラー文 (状態が emResultState.Error の時)</summary>
        public string ErrTrace { get; private set; } = "";
        /// <summary>カレントパス (アプリケーション設置パス)</summary>
        public string CurrentPath { get; private set; } = "";
        /// <summary>NIST標準データ情報</summary>
        public clsStandardNistData NistData { get; private set; }
        /// <summary>プロセス名</summary>
        public string ProcessName { get; private set; } = "";
        /// <summary>OSバージョン</summary>
        public string OSVersion { get; private set; } = "";
        /// <summary>プラットフォーム</summary>
        public string Platform { get; private set; } = "";
        /// <summary>外部EXE連携処理情報</summary>
        public stLinkageExternalExe LinkageExe { get; private set; }
        /// <summary>外部EXE連携処理FLG</summary>
        public bool Linkage { get; private set; }
        /// <summary>System情報</summary>
        public clsSystemInfoFunc Sys { get; private set; }
        /// <summary>論理プロセッサ数(合算値)</summary>
        public int TotalLogicalProcessor { get; private set; }
        /// <summary>preprocess(汎用前処理アプリ)向け Process ID</summary>
        public int PID { get; private set; }
        /// <summary>デバッグ モードであるか</summary>
        public bool DebugFlg { get; private set; }

        /// <summary>
        /// 初期値表示情報再読込 Configuration setting 修正後に設定
        /// </summary>
        public emNeedConfig NeedConfig { get; private set; }

        /// <summary>アプリケーション 終了</summary>
        public bool OnClose { get; set; }

        //--------------------------------------------
        // Thread
        //--------------------------------------------
        /// <summary>非同期処理実施状態</summary>
        private bool _bOnProcess = false;
        /// <summary>非同期処理</summary>
        private Thread LoadStartInfoThread;

        //--------------------------------------------
        // initial/destructor
        //--------------------------------------------

        /// <summary>
        /// クラスコンストラクター
        /// </summary>
        /// <param name="frm">親フォームオブジェクト</param>
        /// <param name="cLog">Logクラスオブジェクト</param>
        /// <param name="sPath">アプリケーション起動パス</param>
        /// <param name="sAppVer">アプリケーション バージョン</param>
        /// <param name="bLinkage">外部EXE連携処理FLG</param>
        public clsStartInfoFunc(fmMain frm, clsLog cLog, string sPath, string sAppVer, bool bLinkage)
        {
            // Only stores the arguments; no work begins until BeginProcess. Linkage, set here,
            // already decides how LoadXmlConfig and SetLog behave.
            FormParent = frm;
            Log = cLog;
            CurrentPath = sPath;
            AppVersion = sAppVer;
            Linkage = bLinkage;
        }

        #region Public method

        /// <summary>
        /// 起動時処理　開始
        /// </summary>
        public void BeginProcess()
        {
            // _bOnProcess blocks overlapping starts. It is set before Start so the worker begins
            // with it true, and DoProcess's finally block clears it.
            if (this._bOnProcess)
            {
                return;
            }

            // The thread field is never reset, so startup runs at most once per instance, even
            // after the first run finishes.
            if (null == this.LoadStartInfoThread)
            {
                this.LoadStartInfoThread = new Thread(this.DoProcess);
                this._bOnProcess = true;
                ResultState = emResultState.None;

                this.LoadStartInfoThread.Start();
            }
        }

        /// <summary>
        /// 起動時処理
        /// </summary>
        private void DoProcess()
        {
            // Clearing the outcome fields first means the form sees only this run's result.
            ResultState = emResultState.None;
            ErrMsg = "";
            ErrTrace = "";

            string sMsg = "";

            // Step results are buffered here because the log destination is unknown until SetLog
            // runs; they are written in one batch afterwards.
            List<string> arrLogSL = new List<string>();
            arrLogSL.Add("-->> Set Startup info.");

            try
            {
                string sErr = "";

                // Process Info for Form#1
                Prc = new clsConfigProcess();

                //-------------------------------------------------------------
                // タグ付け文字列の修正
                //-------------------------------------------------------------
                if(!OnClose && FormParent != null)
                {
                    sMsg = " - Check fix spell ...";
                    FormParent.SetStatus("Fix spell...");
                    sErr = "";

                    // A failure here or in LoadXmlConfig ends the run at once because later steps
                    // read Prc. ErrMsg is replaced rather than appended, and the return still
                    // passes through finally, so the form is notified.
                    if (!FixSpell(ref sErr))
                    {
                        ErrMsg = sErr;
                        this.ResultState = emResultState.Error;
                        return;
                    }
                    sMsg += "OK.";
                    arrLogSL.Add(sMsg);
                }

                //-------------------------------------------------------------
                // データ設定ファイルパスの取得
                //-------------------------------------------------------------
                if (!OnClose && FormParent != null)
                {
                    sMsg = " - Load xml config file ...";
                    FormParent.SetStatus("Load config file...");
                    sErr = "";

                    if (!LoadXmlConfig(ref sErr))
                    {
                        ErrMsg = sErr;
                        this.ResultState = emResultState.Error;
                        return;
                    }
                    sMsg += "OK.";
                    arrLogSL.Add(sMsg);
                }

                //--------------------------------------------
                // ログ出力
                //--------------------------------------------
                if (!OnClose && FormParent != null)
                {
                    sMsg = " - Set log file ...";
                    FormParent.SetStatus("Init Log info...");
                    sErr = "";

                    // From this step on, a failure marks Error but the run continues, appending
                    // its text to ErrMsg so several failures can be reported together.
                    if (!SetLog(ref sErr))
                    {
                        ErrMsg += sErr;
                        sMsg += "NG.";
                        this.ResultState = emResultState.Error;
                    }
                    else
                    {
                        sMsg += "OK.";
                    }

                    arrLogSL.Add(sMsg);

                    // The buffered lines, including this step's, are written only if SetLog turned
                    // logging on. With no log path configured, they are dropped.
                    if (this.LogOn)
                    {
                        this.Log.Write(arrLogSL.ToArray(), true);
                    }
                }

                //--------------------------------------------
                // プロセス情報取得
                //--------------------------------------------
                if (!OnClose && FormParent != null)
                {
                    sMsg = " - Get process info ...";
                    FormParent.SetStatus("Get process info...");
                    sErr = "";

                    if (!GetProcessInfo(ref sErr))
                    {
                        sMsg += "NG.";
                        ErrMsg += sErr;
                        this.ResultState = emResultState.Error;
                    }
                    else
                    {
                        sMsg += "OK.";
                    }

                    if (this.LogOn)
                    {
                        this.Log.WriteOneLine(sMsg, true);
                    }
                }

                //--------------------------------------------
                // システム&OS情報
                //--------------------------------------------
                if(!OnClose)
                {
                    // The message is prepared even without a form, but the system query, and so
                    // TotalLogicalProcessor, is filled in only when FormParent is present.
                    sMsg = " - Get System & OS info ...";

                    if (FormParent != null)
                    {
                        FormParent.SetStatus("Get System info...");
                        sErr = "";

                        if (!GetSystemInfo(ref sErr))
                        {
                            ErrMsg += sErr;
                            this.ResultState = emResultState.Error;
                            sMsg += "NG.";
                        }
                        else
                        {
                            sMsg += "OK.";
                        }

                        if (this.LogOn)
                        {
                            this.Log.WriteOneLine(sMsg, true);
                        }
                    }
                }

                // The version, OS and platform lines are not gated by OnClose or LogOn.
                sMsg = "  -- Version: " + AppVersion;
                if (this.Linkage) { sMsg += " LINKAGE"; }

                if (this.DebugFlg) { sMsg += " DEBUG mode"; }

                this.Log.HandleMessage(sMsg, false, true, this.DebugFlg);

                // Reads Environment.OSVersion directly rather than the OSVersion property, so
                // these lines have values even when GetSystemInfo was skipped.
                System.OperatingSystem osInfo = Environment.OSVersion;

                sMsg = string.Format("  -- OS: {0}", osInfo.VersionString);
                this.Log.HandleMessage(sMsg, false, true, this.DebugFlg);

                sMsg = string.Format("  -- Platform: {0}", osInfo.Platform);
                this.Log.HandleMessage(sMsg, false, true, this.DebugFlg);

                // -1 marks an unset thread count. This block is not gated by OnClose, and it runs
                // after GetSystemInfo so it can use the summed processor count.
                if (Prc.SYSTEM_INFO.MaxParallelism == -1) // Default
                {
                    int iLogicalProcessors = this.TotalLogicalProcessor;
                    // Integer division. Example: 8 logical processors give 4 threads; 1 processor
                    // gives 1, the minimum. TotalLogicalProcessor is 0 if the system step was skipped.
                    int iParallelism = Math.Max(1, iLogicalProcessors / LOGICAL_PROCESSOR_DIV);

                    // MessageBox.Show blocks this worker thread until the user closes the box, so
                    // all later steps wait. ServiceNotification shows the box on the active
                    // desktop without an owner window.
                    MessageBox.Show(
                        string.Format("The number of threads for parallel processing is set to 1/{0} the number of logical processors in this PC.\r\n\r\n", LOGICAL_PROCESSOR_DIV)
                            + string.Format(" Number of threads for parallel processing: {0}\r\n", iParallelism)
                            + string.Format(" [Logical processors: {0}]\r\n\r\n", iLogicalProcessors)
                            + "(*) To change the settings, open [Options] - [ConfigSetting]."
                        , "SAngler", MessageBoxButtons.OK
                        , MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1
                        , MessageBoxOptions.ServiceNotification);
                    // The computed count is stored in Prc and saved through saveSystem under
                    // CurrentPath. This branch runs only while the stored value is still -1.
                    Prc.SYSTEM_INFO.MaxParallelism = iParallelism;
                    Prc.saveSystem(this.CurrentPath);

                }

                //--------------------------------------------
                // NIST散乱データ取得
                //--------------------------------------------
                if (!OnClose && FormParent != null)
                {
                    sMsg = " - Load NIST data ...";
                    FormParent.SetStatus("Load NIST data...");
                    sErr = "";

                    // A failed NIST load marks Error but lets startup continue; NistData is null
                    // afterwards.
                    if (!LoadNistData(ref sErr))
                    {
                        ErrMsg += sErr;
                        this.ResultState = emResultState.Error;
                        sMsg += "NG.";
                    }
                    else
                    {
                        sMsg += "OK.";
                    }

                    if (this.LogOn)
                    {
                        this.Log.WriteOneLine(sMsg, true);
                    }
                }

                //--------------------------------------------
                // 外部EXE連携処理
                //--------------------------------------------
                sMsg = "<<-- Set Startup info.";
                this.Log.WriteOneLine(sMsg, true);

                this.LinkageExe = SetLinkageFlg();
            }
            catch (Exception ex)
            {
                // ResultState is not changed here, so an exception leaves it at whatever the
                // earlier steps set, which may still be None. The return still runs the finally
                // block.
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                // The busy flag is cleared before the form is notified, so ReflectForm already
                // sees the work as finished.
                this._bOnProcess = false;

                if (!OnClose && FormParent != null)
                {
                    // Invoke runs ReflectForm on the form's UI thread and blocks this worker until
                    // it returns. It is skipped when OnClose is set or no form is attached.
                    FormParent.Invoke(new DelegateReflectForm(FormParent.ReflectForm));
                }
            }

        }

        /// <summary>
        /// タグ付け文字列の修正
        /// ErrMsgには値を備忘的に設定する
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool FixSpell(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // Prc.fixSpell receives CurrentPath. On failure, its ErrMsg is wrapped with a prefix
            // and returned.
            if (!Prc.fixSpell(this.CurrentPath))
            {
                bRet = false;
                retErr += string.Format("Err FixSpell: {0}\r\n", Prc.ErrMsg);
            }

            return bRet;
        }

        /// <summary>
        /// Log出力
        /// ErrMsgには値を備忘的に設定する
        /// 絶対失敗できない処理
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool SetLog(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // Log出力
            if (Log == null)
            {
                bRet = false;
                retErr += string.Format("Err SetLog: Could not create object.\r\n");
            }
            else
            {
                string sLogPath = "";

                // 外部EXE連携処理の場合、テンポラリフォルダをセットする
                if (Linkage)
                {
                    // In linkage mode the log goes to a temporary start location and logging is
                    // always on; the configured log path is ignored.
                    Log.SetTempStart();
                    this.LogOn = true;
                }
                else
                {
                    // SysLogPath comes from the system settings that LoadXmlConfig reads, so that
                    // step must run before this one.
                    if (Prc.SYSTEM_INFO.SysLogPath.Length > 0)
                    {
                        sLogPath = clsCommonUtil.chkPathEnd(Prc.SYSTEM_INFO.SysLogPath);
                    }

                    // An empty path is not an error: LogOn stays false, the method returns true,
                    // and nothing is written to a log.
                    if (sLogPath.Length > 0)
                    {
                        // PID is passed here, but DoProcess calls GetProcessInfo only after this
                        // step, so on that path PID still holds its default of 0.
                        if (Log.SetPath(sLogPath, this.PID))
                        {
                            this.LogOn = true;
                        }
                        else
                        {
                            retErr += string.Format("Err SetPath: {0}.\r\n", Log.ErrMsg);
                            bRet = false;
                            // Returns at once, so old-log cleanup is not attempted when the log
                            // folder could not be set.
                            return bRet;
                        }
                    }
                }

                // ログファイル削除
                if (this.LogOn)
                {
                    // Cleanup runs only for a configured log path, never in linkage mode.
                    if (!this.Linkage)
                    {
                        string sErr = "";
                        if (!DeleteLogFile(ref sErr))
                        {
                            retErr += sErr;
                            bRet = false;
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// データ設定ファイルパスの取得(XMLファイル)
        /// ErrMsgには正常に読み込めた物や失敗した物を備忘的に設定する
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool LoadXmlConfig(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // 共通設定
            if (!Prc.loadSystem(this.CurrentPath))
            {
                // Each loader is tried even after an earlier one fails, and each message is tagged
                // with its section, so one call reports every bad file. Prc.ErrMsg is read right
                // after each failure, before the next load can change it.
                retErr = string.Format("[SYSTEM] {0}\r\n", Prc.ErrMsg);
                bRet = false;
            }

            // ファシリティー設定
            if (!Prc.loadFacility(this.CurrentPath))
            {
                retErr += string.Format("[FACILITY] {0}\r\n", Prc.ErrMsg);
                bRet = false;
            }

            // 検出器設定
            if (!Prc.loadDetector(this.CurrentPath))
            {
                retErr += string.Format("[DETECTOR] {0}\r\n", Prc.ErrMsg);
                bRet = false;
            }

            // 物質情報ファイル
            if (!Prc.loadCalibrant(this.CurrentPath))
            {
                retErr += string.Format("[CALIBRANT] {0}\r\n", Prc.ErrMsg);
                bRet = false;
            }

            // 外部EXE連携モード時はConfig.xmlを読み込まない(Configファイルが生成されていないため)
            if (!this.Linkage)
            {
                // プロセス処理情報(Configファイルにデータが無い場合はDefault値で補間)
                if (!Prc.loadConfig(this.CurrentPath))
                {
                    retErr += string.Format("[CONFIG] {0}\r\n", Prc.ErrMsg);
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// システム情報取得
        /// ErrMsgには値を備忘的に設定する
        /// 絶対失敗できない処理
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool GetSystemInfo(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            Sys = new clsSystemInfoFunc();
            // The total is reset before summing, so a repeated call does not add to an earlier
            // count.
            this.TotalLogicalProcessor = 0;

            if (Sys != null)
            {
                for (int ii = 0; ii < Sys.CpuNum; ii++)
                {
                    stSystemInfo cInfo = Sys.GetSystemInfo(ii);
                    // Adds uiLogicalProcessorNum from each of the CpuNum entries. Example: two
                    // entries reporting 8 each give 16, which the parallelism step in DoProcess
                    // halves to 8 threads.
                    this.TotalLogicalProcessor += (int)cInfo.uiLogicalProcessorNum;
                }
            }
            else
            {
                bRet = false;
                retErr += string.Format("Err GetSystemInfo: Could not Fetching the System info.\r\n");
            }

            // Get OS info.
            // OS情報の取得
            System.OperatingSystem objOSInfo = Environment.OSVersion;

            if (objOSInfo != null)
            {
                // These strings are kept for the form; DoProcess builds its own log lines from
                // Environment.OSVersion.
                this.OSVersion = objOSInfo.VersionString;
                this.Platform = objOSInfo.Platform.ToString();
                objOSInfo = null;
            }
            else
            {
                bRet = false;
                retErr += string.Format("Err GetSystemInfo: Could not Fetching the OS info.\r\n");
            }

            return bRet;
        }

        /// <summary>
        /// Process情報取得
        /// ErrMsgには値を備忘的に設定する
        /// 絶対失敗できない処理
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool GetProcessInfo(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // ProcessID、ProcessNameの取得
            System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
            if (proc != null)
            {
                // Id and name are copied before Dispose releases the process handle, so both
                // values stay usable afterwards.
                this.PID = proc.Id;
                this.ProcessName = proc.ProcessName;
                proc.Dispose();
                proc = null;
            }
            else
            {
                bRet = false;
                retErr += string.Format("Err GetProcessInfo: Could not Fetching the process.\r\n");
            }

            return bRet;
        }

        /// <summary>
        /// ログファイル削除処理
        /// ErrMsgには値を備忘的に設定する
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool DeleteLogFile(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // SAnglerがシステム的なエラーで起動できなかったログファイルを削除
            if (!Log.DeleteDebrisLog())
            {
                bRet = false;
                retErr += string.Format("Err DeleteLogFile: {0}\r\n", Log.ErrMsg);
            }

            // ログファイル削除
            if (Prc.SYSTEM_INFO.SysLogDelFlg > 0) // 削除対象とする場合のみ
            {
                // SysLogDelDays is passed as the age limit; this removal happens only when
                // SysLogDelFlg is positive.
                if (!Log.DeleteLogFile(Prc.SYSTEM_INFO.SysLogDelDays))
                {
                    bRet = false;
                    retErr += string.Format("Err DeleteLogFile: {0}", Log.ErrMsg);
                }
            }

            return bRet;
        }

        /// <summary>
        /// NIST標準データのロード
        /// ErrMsgには値を備忘的に設定する
        /// ※１エラーが発生してもプログラムは起動できるようにする
        /// </summary>
        /// <param name="retErr">エラー時の理由</param>
        private bool LoadNistData(ref string retErr)
        {
            bool bRet = true;

            // A new object is created on each call. On failure it is replaced by null, so readers
            // of NistData must handle null after a failed load.
            this.NistData = new clsStandardNistData();

            retErr = "";

            if (!NistData.LoadData(this.CurrentPath, ref retErr))
            {
                // The loader's own reason is kept inside the prefixed message.
                retErr = string.Format("Err Standard NIST Data Load: {0}\r\n", retErr);
                NistData = null;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 外部EXE連携処理情報
        /// </summary>
        private stLinkageExternalExe SetLinkageFlg()
        {
            stLinkageExternalExe stLinkageExe = new stLinkageExternalExe();
            stLinkageExe.bLinkageAtsas = false;
            stLinkageExe.bLinkageGnuplot = false;
            // Only the Autorg/Talvitec linkage is enabled.
            stLinkageExe.bLinkageAutorgTalvitec = true;

            return stLinkageExe;
        }

        #endregion
    }
}
