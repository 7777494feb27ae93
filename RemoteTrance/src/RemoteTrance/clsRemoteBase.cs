using System;
using System.Runtime.Remoting.Channels;
using RemoteTranceObject;

namespace RemoteTrance
{
    /// <summary>
    /// Codes are grouped by hundreds (form, monitor, data, plot). None (-1) matches the default
    /// Command of the event arguments. The programs name the same codes differently: a name that
    /// one program sends and another handles has the handler's value.
    /// </summary>
    public enum emRemoteTraceCommand : int
    {
        None = -1,
        FormShow = 1,
        FormClose = 99,
        MonitorStart = 101,
        MonitorStop = 199,
        DataSend = 201,
        DataOutput = 202,
        DrawPlot = 301,

        // PointPickViewer (受信側)
        ID_NONE = None,
        ID_SHOW_FORM = FormShow,
        ID_CLOSE_FORM = FormClose,
        ID_MONITOR_START = MonitorStart,
        ID_MONITOR_STOP = MonitorStop,
        ID_START_SEND_DATA = DataSend,
        ID_SEND_OUTPUT_DATA = DataOutput,
        ID_DRAWING_POINTPICK = DrawPlot,
        ID_EXECUTE = 401,

        // SAngler (受信側): SUBTRACT は AzimuthalIntensityHistogram の TRACE_DATA を受ける
        SUBTRACT = DataSend,
        MASK = 203,
        SIGNIFICANT = 204,
        SIGNIFICANT_RANGE = 205,
        CONSIDER = 206,
        AVERAGE = 207,

        // SAngler / AzimuthalIntensityHistogram (送信側)
        TRACE_DATA = DataSend,
        ViewerClose = FormClose,

        // PointPickViewer デバッグ送信
        SendPltDat = DataSend,
        PathPget = 901,
        Reset = 902,
        IsRunnning = 903,
        Finished = 904,
        Shutdown = 905,
        ErrCatch = 906
    }

    /// <summary>
    /// TraceFileクラス基本クラスです
    /// </summary>
    public class clsRemoteBase
    {

        /// <summary>
        /// プロセス間通信用のデータクラスです
        /// </summary>
        public clsFileInfo FileInfo { get; protected set; }
        /// <summary>
        /// エラーメッセージの格納用のメンバです
        /// </summary>
        public string ErrMsg { get; protected set; } = "";
        /// <summary>
        /// エラートレースの格納用のメンバです
        /// </summary>
        public string ErrTrace { get; protected set; } = "";
        /// <summary>
        /// プロセス名の格納用のメンバです
        /// </summary>
        public string ProcessName { get; protected set; } = "";
        /// <summary>
        /// ポート名の格納用のメンバです
        /// </summary>
        public string ProcessMarshal { get; protected set; } = "";

        /// <summary>
        /// クライアント/サーバーのコンストラクタです
        /// </summary>
        /// <param name="sName">プロセス名</param>
        /// <param name="sMarshal">ポート名</param>
        public clsRemoteBase(string sName, string sMarshal)
        {
            // Both values may be empty here; the server checks their length before using them.
            this.ProcessMarshal = sMarshal;
            this.ProcessName = sName;
        }

        /// <summary>
        /// デストラクタです
        /// </summary>
        ~clsRemoteBase()
        {
            if (FileInfo != null)
            {
                FileInfo = null;
            }
            // Forcing a collection from inside a finalizer adds work to the finalizer thread and
            // does not release the channel.
            GC.Collect();
        }


        /// <summary>
        /// チャンネルを登録します
        /// </summary>
        /// <param name="chn">IPC</param>
        /// <param name="bSecurity">チャンネルセキュリティ</param>
        /// <returns>登録結果</returns>
        protected bool RegistChannel(IChannel chn, bool bSecurity)
        {
            //初期化
            ErrMsg = "";
            // Clearing first means ErrMsg only ever describes the outcome of this call.
            ErrTrace = "";

            bool bret = false;
            // If the name is already registered by a client channel, that channel is unregistered
            // before the new one is registered; proxies made through it keep working. A failed
            // unregister skips registration, and the method returns false. A server channel is not
            // unregistered, since that would stop it listening: registering then fails.
            bool bRegist = true;

            //すでに登録されているかチェック
            IChannel chnOld = System.Runtime.Remoting.Channels.ChannelServices.GetChannel(chn.ChannelName);
            if (chnOld != null && !(chnOld is IChannelReceiver))
            {
                //すでに登録されていて登録解除に失敗したら、登録失敗扱いとする
                bRegist = UnregistChannel(chnOld);
            }

            if (bRegist == true)
            {
                try
                {
                    //チャンネルの登録
                    System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(chn, ensureSecurity: bSecurity);

                    //登録確認
                    bool bCont = true;
                    // The registration is polled up to 10 times with a one-second wait after each
                    // miss, so the worst case is about 10 seconds before the method returns false.
                    int iRetryMax = 10;     //リトライ回数
                    int iRetry = 0;         //リトライ回数
                    while (bCont)
                    {
                        if (System.Runtime.Remoting.Channels.ChannelServices.GetChannel(chn.ChannelName) != null)
                        {
                            bCont = false;
                            bret = true;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1000);
                            iRetry++;
                        }
                        // This check runs after every pass, so the loop ends on success or when
                        // the retry count is used up.
                        if (iRetry >= iRetryMax)
                        {
                            bCont = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    //初期化
                    ErrMsg = "registChannel Err: " + ex.Message;
                    // A failure leaves bret false. A successful UnregistChannel earlier has
                    // already cleared the error fields, so only this catch sets them.
                    ErrTrace = ex.StackTrace;
                
                }
            }

            return bret;

        }

        /// <summary>
        /// チャンネルを解除します
        /// </summary>
        /// <param name="chn">IPC</param>
        /// <returns>解除結果</returns>
        protected bool UnregistChannel(IChannel chn)
        {
            bool bret = false;

            //初期化
            ErrMsg = "";
            // The fields are cleared even when this method is called from RegistChannel, which
            // overwrites any earlier error.
            ErrTrace = "";

            try
            {
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chn);
                bret = true;
            }
            catch (Exception ex)
            {
                //初期化
                bret = false;
                ErrMsg = "unregistChannel Err: " + ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bret;

        }

        /// <summary>
        /// コマンドコードを取得します
        /// </summary>
        /// <param name="sCommand">コマンド名</param>
        /// <returns>コマンドコード</returns>
        public emRemoteTraceCommand GetCommandToString(string sCommand)
        {
            emRemoteTraceCommand tempCommand = emRemoteTraceCommand.None;
            // The comparison uses an enum member name, such as "DataSend" or "TRACE_DATA", not the
            // numeric code. It is case-sensitive, any unknown text gives None, and a null argument throws.
            if (Enum.IsDefined(typeof(emRemoteTraceCommand), sCommand))
            {
                tempCommand = (emRemoteTraceCommand)Enum.Parse(typeof(emRemoteTraceCommand), sCommand);
            }

            return tempCommand;
        }
    }
    
}
