/*
 * Connects as an IPC client to a clsFileInfo object published by another process. StartClient
 * registers a client channel through the base class and, on success, stores a proxy in FileInfo.
 * CheckClientChannel only reports whether both that channel and the proxy are set, and the
 * finalizer unregisters the channel. StartClient must run before FileInfo is used.
 */
using System;
using RemoteTranceObject;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
            
namespace RemoteTrance
{
    /// <summary>
    /// RemoteとのIPC通信のクライアントのクラスです
    /// </summary>
    public class clsRemoteClient : clsRemoteBase
    {

        /// <summary>
        /// IPC通信ように作った定数群です
        /// </summary>
        #region 内部固定値
        private const string STR_URI_HEADER = "ipc://";
        private const string STR_SPLIT = "/";
        #endregion

        private IpcClientChannel m_clientChannel;

        /// <summary>
        /// IPC用のURIです
        /// </summary>
        public string ProcessUri
        {
            get
            {
                return STR_URI_HEADER + ProcessName + STR_SPLIT + ProcessMarshal;
            }
        }

        /// <summary>
        /// クライアントのコンストラクタです
        /// </summary>
        /// <param name="sName">プロセス名</param>
        /// <param name="sMarshal">ポート名</param>
        public clsRemoteClient(string sName, string sMarshal) : base(sName, sMarshal) 
        {
            this.ProcessName = sName;
            this.ProcessMarshal = sMarshal;
        }

        /// <summary>
        /// デストラクタです
        /// </summary>
        ~clsRemoteClient()
        {
            if (m_clientChannel != null)
            {
                UnregistChannel(m_clientChannel);
            }
            m_clientChannel = null;
            FileInfo = null;
        }

        /// <summary>
        /// クライアントを開始します
        /// </summary>
        /// <returns>開始結果</returns>
        public bool StartClient()
        {
            bool bret = false;

            // A second call after a success does nothing and returns false, keeping the existing
            // proxy.
            if (FileInfo == null)
            {
                //IPCのクライアントを登録
                m_clientChannel = new IpcClientChannel();

                //チャンネルの登録
                if (RegistChannel(m_clientChannel, false))
                {
                    FileInfo = (clsFileInfo)System.Activator.GetObject(typeof(clsFileInfo), ProcessUri);
                    bret = true;
                }
                else
                {
                    // Clearing both fields lets a later StartClient call try again, since it only
                    // proceeds while FileInfo is null.
                    m_clientChannel = null;
                    FileInfo = null;
                }
            }

            return bret;
        }


        /// <summary>
        /// サーバーチャンネルとオブジェクトが有効かチェックします
        /// </summary>
        /// <returns>確認結果</returns>
        public bool CheckClientChannel()
        {
            // No call reaches the server here, so true does not prove the server process is still
            // running.
            bool bret = true;


            //サーバーチャンネルのチェック
            if (m_clientChannel == null)
            {
                bret = false;
            }

            //オブジェクトのチェック
            if (FileInfo == null)
            {
                bret = false;
            }

            return bret;
        }
    }
}
