/*
 * Defines the object shared between processes: the server marshals one instance and clients call
 * DataTrance on a proxy to it. Each call runs in the server process, where DataTrance wraps the
 * command, file list and point in a clsFileInfoEventArg and raises OnTrance for the handlers
 * subscribed there. Returning null from InitializeLifetimeService gives the object an unlimited
 * lease, so it is not disconnected when idle.
 */
using System;

/// <summary>
/// リモート処理で使用するオブジェクトクラスです
/// </summary>
namespace RemoteTranceObject
{
    /// <summary>
    /// プロセス間通信用のデータクラスです
    /// </summary>
    public class clsFileInfo : System.MarshalByRefObject
    {

        /// <summary>
        /// 生存期間ポリシー
        /// </summary> 
        public override object InitializeLifetimeService()
        {
            //再生キュー数分だけオブジェクトが残ってしまう場合を考慮
            return null;
        }

        #region イベントセットアップ イベントデータクラス
        /// <summary>
        /// イベントのデリゲートの定義です。                                               
        /// </summary>
        public delegate void CallEventHandler(clsFileInfoEventArg e);
        /// <summary>
        /// 再生処理時のイベントハンドラです(このイベントをクライアントで受ける)
        /// </summary>
        public event CallEventHandler OnTrance;
        /// <summary> 
        /// クライアントから処理を実行するためのメソッドです
        /// </summary>
        public void DataTrance(int iCommand, string[] arrFileList, double dPoint)
        {
            //イベントを呼んで各処理を行う
            if (OnTrance != null)
            {
                //イベントの引数に値をセットして予備
                clsFileInfoEventArg clsEventArg = new clsFileInfoEventArg(iCommand, arrFileList, dPoint);

                // Handlers run in turn on the calling thread; if there are none the call does
                // nothing, and an exception from a handler stops the rest and ends the call with
                // that exception.
                OnTrance(clsEventArg);
            }

        }

        /// <summary>
        /// イベントで使う引数を作ります。                                               
        /// </summary>                                                                    
        public class clsFileInfoEventArg : EventArgs
        {
            /// <summary>
            /// コマンドの格納用のメンバです
            /// </summary>
            public int Command { get; private set; } = -1;
            /// <summary>
            /// ファイルリストの格納用のメンバです
            /// </summary>
            public string[] FileList { get; private set; }
            /// <summary>
            /// プロットデータの格納用のメンバです
            /// </summary>
            public double Point { get; set; }
            /// <summary>
            /// イベント引数のコンストラクタです
            /// </summary>
            /// <param name="iCommand">コマンド</param>
            /// <param name="arrFileList">ファイルリスト</param>
            /// <param name="dPoint">プロット</param>
            public clsFileInfoEventArg(int iCommand, string[] arrFileList, double dPoint)
            {
                this.Command = iCommand;
                // A null list throws here, so DataTrance needs a non-null array whenever a handler
                // is subscribed; the copy keeps handlers from changing the array that was passed
                // in.
                this.FileList = new string[arrFileList.Length];
                Array.Copy(arrFileList, this.FileList, arrFileList.Length);
                this.Point = dPoint;
            }
        }
        #endregion
    }

}
