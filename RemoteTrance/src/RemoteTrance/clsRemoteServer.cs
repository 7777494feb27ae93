/*
 * Publishes one clsFileInfo instance over an IPC server channel so other processes can call it.
 * The constructor starts the server at once and drops the result, so a caller detects failure by
 * FileInfo staying null, ProcessUri staying empty or ErrMsg being set. StartServer builds and
 * registers the channel, stores its URI, then marshals the object under ProcessMarshal. The
 * finalizer unregisters the channel.
 */
using RemoteTranceObject;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;


namespace RemoteTrance
{
    /// <summary>
    /// RemoteとのIPC通信のサーバーのクラスです
    /// </summary>
    public class clsRemoteServer : clsRemoteBase
    {
        /// <summary>
        /// RemoteServerChannelです
        /// </summary>
        private IpcServerChannel m_servChannel;
        /// <summary>
        /// IPC用のURIです
        /// </summary>
        public string ProcessUri { get; private set; } = "";

        /// <summary>
        /// サーバーのコンストラクタです
        /// </summary>
        /// <param name="sProcessName">プロセス名</param>
        /// <param name="sMarshal">ポート名</param>
        public clsRemoteServer(string sProcessName, string sMarshal) : base(sProcessName, sMarshal) 
        {
            StartServer();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsRemoteServer()
        {
            if (m_servChannel != null)
            {
                UnregistChannel(m_servChannel);
            }
            m_servChannel = null;
        }

        /// <summary>
        /// サーバーとしてIPCを開始する
        /// </summary>
        /// <returns>開始結果</returns>
        private bool StartServer()
        {
            bool bret = false;

            // With an empty port name or object name nothing is registered and false is returned.
            if (ProcessName.Length > 0 && ProcessMarshal.Length > 0)
            {
                //IPCのサーバを登録
                IDictionary props = new Hashtable();
                props["portName"] = ProcessName;
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    // Only callers running under the current Windows account may open the pipe.
                    props["authorizedGroup"] = identity.Name;
                }
                BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
                // Low keeps the binary formatter from deserializing the wider set of types that
                // Full allows in incoming calls.
                provider.TypeFilterLevel = TypeFilterLevel.Low;
                m_servChannel = new IpcServerChannel(props, provider);

                //チャンネルの登録
                if (RegistChannel(m_servChannel, false))
                {

                    //IPC用のURIを保存
                    ProcessUri = m_servChannel.GetChannelUri();

                    //インスタンスを作る
                    FileInfo = new clsFileInfo();

                    //URIを取得して、リモートオブジェクトを登録
                    RemotingServices.Marshal(FileInfo, ProcessMarshal, typeof(clsFileInfo));


                    bret = true;

                }
            }
            return bret;
        }

    }

}
