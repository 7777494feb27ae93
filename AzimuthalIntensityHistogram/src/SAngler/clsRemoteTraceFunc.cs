/*
 * Drives an external trace server. StartServerExe launches it with a space-separated argument
 * string, remembers its process id in ServerPid and can restart it after asking the user;
 * CloseServerExe and CheckServerExe act on that id. Separately, StartClientChannel opens a
 * clsRemoteClient channel and remembers the process and marshal names it used. SendDataCommand and
 * SendCommand go through SendServer, which checks the channel and, if it is gone, reopens it with
 * those remembered names before passing the command, file list and point value to the client.
 * StartClientChannel must succeed once before sending; otherwise the reconnect is attempted with
 * empty names.
 */
using System;
using System.Linq;
using RemoteTrance;
using clsImgAggrPrj;
using System.Windows.Forms;
using System.IO;

namespace SAngler
{
    /// <summary>
    /// リモートトレーサーを制御するクラス.
    /// </summary>
    public class clsRemoteTraceFunc
    {
        /// <summary>
        /// RemoteTraceクライアントオブジェクト.
        /// </summary>
        public clsRemoteClient Client { get; private set; }
        /// <summary>
        /// プロセス名.
        /// </summary>
        private string _sProcessName = "";
        /// <summary>
        /// Marshal名.
        /// </summary>
        private string _sMarshal = "";
        /// <summary>
        /// RemoteTraceServerのProcessID.
        /// </summary>
        public int ServerPid { get; private set; } = -1;
        /// <summary>
        /// 実行ステータス.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// リモートトレーサースタックトレース情報.
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        public clsRemoteTraceFunc()
        {
        }
        ~clsRemoteTraceFunc()
        {
            // RemoteTraceクライアントオブジェクトを削除
            if (Client != null)
            {
                Client = null;
            }
        }

        /// <summary>
        /// RemoteTraceクライアントのチャンネルを開く.
        /// </summary>
        /// <param name="sProcessName">プロセス名.</param>
        /// <param name="sMarshal">Marshal名.</param>
        /// <returns>true：正常終了, false : 異常終了.</returns>
        public bool StartClientChannel(string sProcessName, string sMarshal)
        {
            bool bRet = false;

            // Any previous client is dropped before a new one is built, so a failed start leaves
            // Client null rather than the old channel.
            if (Client != null)
            {
                Client = null;
            }

            // クライアントチャンネルを初期化する
            Client = new clsRemoteClient(sProcessName, sMarshal);
            if (!Client.StartClient())
            {
                // On failure the names from an earlier successful call are kept, so later
                // reconnects still use them.
                ErrMsg = Client.ErrMsg;
                Client = null;
                bRet = false;
            }
            else
            {
                this._sProcessName = sProcessName;
                this._sMarshal = sMarshal;
                bRet = true;
            }

            return bRet;
        }
        /// <summary>
        /// クライアント接続サーバ起動コマンド作成
        /// </summary>
        /// <param name="bExternal"></param>
        /// <param name="pLocation"></param>
        /// <param name="sProcessName"></param>
        /// <param name="sMarshal"></param>
        /// <param name="iInterval"></param>
        /// <param name="bDebug"></param>
        /// <returns></returns>
        private string GetStartServerCommand(bool bExternal, System.Drawing.Point pLocation, string sProcessName, string sMarshal, int iInterval,
                                              bool bDebug)
        {
            string sCommand = "";
            // bool.ToString gives True or False. For example, false, point (10,20), process p,
            // marshal m, interval 100 and no debug produce External=False Location=10,20 Process=p
            // Marshal=m Interval=100 Debug=False.
            sCommand = "External=" + bExternal.ToString();
            sCommand += " Location=" + pLocation.X.ToString() + "," + pLocation.Y.ToString();
            sCommand += " Process=" + sProcessName;
            sCommand += " Marshal=" + sMarshal;
            sCommand += " Interval=" + iInterval.ToString();
            sCommand += " Debug=" + bDebug.ToString();

            return sCommand;
        }
        /// <summary>
        /// クライアントアプリケーション起動処理
        /// </summary>
        /// <param name="sStartExe"></param>
        /// <param name="pLocation"></param>
        /// <param name="bDebug"></param>
        /// <returns></returns>
        private bool StartExe(string sStartExe, bool bExternal, System.Drawing.Point pLocation, string sProcessName, string sMarshal, int iInterval,
                                              bool bDebug)
        {
            bool bRet = false;

            // 起動パラメータ設定
            string sCommand = this.GetStartServerCommand(bExternal, pLocation, sProcessName, sMarshal, iInterval, bDebug);

            // RemoteTraceServer起動
            string sData = "";
            string sErrMsg = "";
            // Up to 10 launch attempts are made, and iNum counts every attempt whether it succeeds
            // or not.
            int iCount = 10;
            int iNum = 0;
            bool bWhile = true;
            int iPid = -1;
            ServerPid = -1;

            while (bWhile)
            {
                if (!(clsCommonUtil.startProcess(sStartExe, sCommand, false, ref iPid, ref sData, ref sErrMsg)))
                {
                    // A failed launch only shows a message box; the loop still goes on to check
                    // iPid and try again.
                    clsCommonUtil.showMsg("Err: PointPickViewer starting error. ---" + sErrMsg, (int)Utility.eMsgBox.MSGBOX_ERROR);
                }

                // プロセスを保存
                ServerPid = iPid;

                // プロセスが入っていなければやり直し
                if (ServerPid >= 0)
                {
                    // プロセスが立ち上がるまでの時間を考慮する
                    System.Threading.Thread.Sleep(1000);

                    // プロセス起動確認
                    if (clsCommonUtil.checkProcessByPid(ServerPid))
                    {
                        bWhile = false;
                        bRet = true;
                    }
                }

                iNum++;
                if (iNum >= iCount)
                {
                    // カウント数を超えたら終了
                    bWhile = false;
                }
            }

            return bRet;
        }
        /// <summary>
        /// RemoteTraceServerの起動.
        /// </summary>
        /// <param name="sStartExe">実行ファイル名.</param>
        /// <param name="bExternal">外部のプロセスを指定.</param>
        /// <param name="pLocation">画像を置く場所の座標.</param>
        /// <param name="sProcessName">プロセス名.</param>
        /// <param name="sMarshal">Marshal名.</param>
        /// <param name="iInterval">描写までの間隔（ミリ秒）.</param>
        /// <param name="bDebug">デバッグフラグ.</param>
        /// <returns></returns>
        public bool StartServerExe(string sStartExe, bool bExternal, System.Drawing.Point pLocation, string sProcessName, string sMarshal, int iInterval,
                                              bool bDebug)
        {
            bool bRet = false;

            // 起動済みであれば閉じるか確認
            bool bStart = true;
            // Only a tracked process that is still alive triggers the question; answering No
            // returns false without launching anything.
            if (CheckServerExe())
            {
                if (clsCommonUtil.showMsg("Do you want to restart it?", (int)Utility.eMsgBox.YESNO_QUESTION) == DialogResult.Yes)
                {
                    // 再起動
                    CloseServerExe();
                }
                else
                {
                    bStart = false;
                }
            }

            // 新規起動
            if (bStart)
            {
                bRet = StartExe(sStartExe, bExternal, pLocation, sProcessName, sMarshal, iInterval, bDebug);
            }

            return bRet;
        }
        /// <summary>
        /// RemoteTraceServer終了.
        /// </summary>
        public void CloseServerExe()
        {
            if (CheckServerExe())
            {
                // If the tracked process is already gone, nothing is closed and ServerPid keeps
                // its old value.
                clsCommonUtil.closeProcess(ServerPid);
                ServerPid = -1;
            }
        }
        /// <summary>
        /// RemoteTraceServer実行状態確認.
        /// </summary>
        /// <returns></returns>
        public bool CheckServerExe()
        {
            bool bRet = false;

            // -1 means that no server is tracked.
            if (ServerPid >= 0)
            {
                bRet = clsCommonUtil.checkProcessByPid(ServerPid);
            }

            return bRet;
        }
        /// <summary>
        /// RemoteTraceクライアントのチャンネル接続を行っているかを確認する.
        /// </summary>
        /// <returns>true：正常終了, false : 異常終了.</returns>
        public bool CheckClient()
        {
            // The result is true only when a client exists and its channel check passes.
            bool bRet = true;

            if (Client == null)
            {
                bRet = false;
            }
            else
            {
                if (!Client.CheckClientChannel())
                {
                    bRet = false;
                }
            }

            return bRet;
        }
        /// <summary>
        /// サーバ指令送信
        /// </summary>
        /// <param name="emCommand"></param>
        /// <param name="arrFile"></param>
        /// <param name="dPoint"></param>
        /// <returns></returns>
        private bool SendServer(emRemoteTraceCommand emCommand, string[] arrFile, double dPoint)
        {
            bool bRet = false;

            // サーバ処理前に実行状態を確認
            ErrMsg = "";
            ErrTrace = "";
            // A lost channel is replaced here, using the names saved by the last successful
            // StartClientChannel.
            if (!CheckClient())
            {
                Client = null;

                // 再立ち上げ
                if (!StartClientChannel(_sProcessName, _sMarshal))
                {
                    // Client is null after a failed reopen, so the send below is skipped and false
                    // is returned, with ErrMsg set by the reopen.
                    bRet = false;
                }
            }

            // 確認できたらサーバ処理をする
            if (Client != null)
            {
                // サーバ処理開始
                try
                {
                    // The enum is sent as its integer code; any exception from the client becomes
                    // ErrMsg, ErrTrace and a false result.
                    Client.FileInfo.DataTrance((int)emCommand, arrFile, dPoint);

                    bRet = true;
                }
                catch (Exception ex)
                {
                    ErrMsg = "sendServer Err: Cmd=" + emCommand.ToString() + " Msg=" + ex.Message;
                    ErrTrace = ex.StackTrace;
                    bRet = false;
                }
            }

            return bRet;
        }
        /// <summary>
        /// サーバへ描写依頼コマンド送信
        /// </summary>
        /// <param name="dPoint"></param>
        /// <param name="arrFile"></param>
        /// <returns></returns>
        public bool SendDataCommand(double dPoint, string[] arrFile)
        {
            // ToArray passes a new array holding the same file names; a null list throws before
            // anything is sent.
            return SendServer(emRemoteTraceCommand.TRACE_DATA, arrFile.ToArray(), dPoint);
        }
        /// <summary>
        /// サーバへコマンド送信
        /// </summary>
        /// <param name="emCom"></param>
        /// <returns></returns>
        public bool SendCommand(emRemoteTraceCommand emCom)
        {
            // Commands without data send an empty file list and a point of 0.
            return SendServer(emCom, new string[0], 0);
        }
        /// <summary>
        /// 既に起動済みのサーバと紐づける
        /// </summary>
        /// <param name="iPid"></param>
        /// <returns></returns>
        public bool SetServerPID(int iPid)
        {
            bool bRet = false;

            if (iPid >= 0)
            {
                // An id is adopted only if that process is running; otherwise ServerPid is left as
                // it was.
                bRet = clsCommonUtil.checkProcessByPid(iPid);
                if (bRet)
                {
                    ServerPid = iPid;
                }               
            }

            return bRet;
        }
    }
}
