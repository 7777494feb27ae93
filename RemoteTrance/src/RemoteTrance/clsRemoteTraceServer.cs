/*
 * Hosts one clsFileInfo object over IPC remoting so other processes on the same machine can reach
 * it by name. The base constructor stores the process name and marshal name first, then
 * startServer opens an IPC port named after the process, registers it and publishes the object
 * under the marshal name. If either name is empty or registration fails, nothing is hosted and
 * ProcessUri stays empty. The finalizer unregisters the channel.
 */
namespace RemoteTrance
{
    public class clsRemoteTraceServer : clsRemoteBase
    {
        /// <summary>サーバー用チャンネル</summary>
        private System.Runtime.Remoting.Channels.Ipc.IpcServerChannel m_servChannel;

        /// <summary>サーバーURi</summary>
        public string ProcessUri {
            get
            {
                // Stays empty until registration in startServer succeeds.
                return m_sProcessUri;
            }
        }

        /// <summary>エラーメッセージ</summary>
        public string ErrMsg 
        {
            get
            {
                return m_sErrMsg;
            }
        }

        /// <summary>サーバープロセスが持つURIの変数</summary>
        private string m_sProcessUri = "";

        /// <summary>
        /// The base constructor runs first, so both names are set before startServer reads them.
        /// </summary>
        public clsRemoteTraceServer(string sProcessName, string sMarshal) : base(sProcessName, sMarshal)
        {
            startServer();
        }

        /// <summary>
        /// サーバー側デストラクタ
        /// ・サーバー側チャンネルを解除する
        /// ・サーバー側チャンネル用の変数を解除する
        /// </summary>
        ~clsRemoteTraceServer()
        { 
            // The finalizer runs at an unpredictable time on the garbage collector's thread, so
            // the port stays registered until then.
            if (m_servChannel != null)
            {
                unregistChannel(m_servChannel);
            }

            m_servChannel = null;
        }

        /// <summary>
        /// サーバープロセス起動ルーチン
        /// </summary>
        private bool startServer()
        {
            bool r = false;   // 戻り用の変数を定義

            // サーバー側のプロセス名および、マーシャル名が定義されていたら、サーバープロセスを起動する
            if (m_sProcessName.Length > 0 && m_sProcessMarshal.Length > 0)
            {
                // IPC通信を使用するサーバー側チャンネルを作成する
                System.Collections.Hashtable props = new System.Collections.Hashtable();
                props["portName"] = m_sProcessName;
                // Restricts pipe access to the account that runs this process.
                props["authorizedGroup"] = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                // Passing null selects the default server sink providers.
                m_servChannel = new System.Runtime.Remoting.Channels.Ipc.IpcServerChannel(props, null);

                // REMOTINGシステムにサーバー側のチャンネルを登録する
                if (registChannel(m_servChannel, true))
                {
                    // サーバーの持つURIを取得する
                    m_sProcessUri = m_servChannel.GetChannelUri();

                    // インスタンスを作成する
                    m_cFileInfo = new RemoteTranceObject.clsFileInfo();

                    // クライアント側から取得するオブジェクトをマーシャリングしてサーバー側のプロセスにホストする
                    System.Runtime.Remoting.RemotingServices.Marshal(  m_cFileInfo
                                                                     , m_sProcessMarshal
                                                                     , typeof(RemoteTranceObject.clsFileInfo));

                    // 戻り値を設定する＞＞＞成功
                    r = true;
                }
                
            }

            // 戻り値を返す
            return r;
        }
    }
}
