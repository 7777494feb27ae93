/*
 * Polls, on timers, a shared clsEigerHdfPythonFunc object that queues received main data, and
 * drives the output work for each item. The process timer handler snapshots and empties the queue
 * under a lock, then runs FuncOutput on the snapshot in fixed-size batches with Parallel.For,
 * keeping the last exception in ErrMsg and ErrTrace. It then checks whether the run has ended,
 * either by interruption when MainChecker reports CallbackEnd or by completion when ProcessedNum
 * reaches the number of orders. On either end it resets the shared object and writes StatusMsg;
 * otherwise it re-arms itself. A second timer re-arms itself only while orders remain unprocessed.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SAngler
{
    /// <summary>
    /// EigerHDF5データからPr等算出メイン
    /// </summary>
    internal class clsEigerHdfAggregateFunc
    {
        /// <summary>
        /// _cPython is the shared source of queued data, process class, orders and completion
        /// flags; once Dispose nulls it, the process handler does nothing and leaves its timer
        /// stopped.
        /// </summary>
        private clsEigerHdfPythonFunc _cPython;
        private BackgroundWorker _Worker = null;
        private DoWorkEventArgs _Event = null;
        private Stopwatch _swTotal = new Stopwatch();
        private System.Timers.Timer _tmProcess;
        private System.Timers.Timer _tmProgress;
        private Thread EigerProcessThread = null;
        private int _InterruptionCount;
        /// <summary>
        /// _ParallelNum sets both the batch size, which is twice this value, and the maximum
        /// parallelism in the process handler.
        /// </summary>
        private int _ParallelNum;
        private clsEigerHdfOrder[] _Orders;
        /// <summary>
        /// _Processed grows by each batch's size, whether its items succeeded or threw.
        /// </summary>
        private int _Processed = 0;
        private bool _Debug;

        /// <summary>
        /// 中断判定用変数
        /// </summary>
        public bool OnPrc_EigerProcess { get; private set; } = false;
        /// <summary>
        /// 返却値
        /// </summary>
        public emResultState ResultStatus { get; private set; } = emResultState.None;

        /// <summary>
        /// Guards the copy-and-clear of the received-data queue in the process handler.
        /// </summary>
        private object _Lock = new object();

        /// <summary>
        /// 画面表示用の文言
        /// </summary>
        public string StatusMsg { get; private set; } = "";
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// エラー時のスタックトレース
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cPython">python構造体</param>
        /// <param name="worker">worker構造体</param>
        /// <param name="ev">イベント構造体</param>
        /// <param name="debug">デバッグ</param>
        public clsEigerHdfAggregateFunc(clsEigerHdfPythonFunc cPython, BackgroundWorker worker, DoWorkEventArgs ev, bool debug)
        {
            _cPython = cPython;
            // The worker and its DoWorkEventArgs are kept only for the cancellation check that
            // both timer handlers pass to clsGuiUtil.checkRunProcCancel.
            _Worker = worker;
            _Event = ev;
            _Debug = debug;
        }

        ~clsEigerHdfAggregateFunc()
        {
            // The finalizer and Dispose take the same path; the bDisposing flag changes nothing
            // here.
            Dispose(false);
        }

        /// <summary>
        /// インスタンスの削除
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// インスタンス削除
        /// </summary>
        /// <param name="bDisposing">trueなら.Dispose()の場合・falseならファイナライザから</param>
        protected virtual void Dispose(bool bDisposing)
        {
            // Only the reference is dropped; the shared object itself is not disposed, and the
            // timers are left as they are.
            _cPython = null;
        }

        /// <summary>
        /// EigerHDF5集計処理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimer_EigerProcess(object source, System.Timers.ElapsedEventArgs e)
        {

            // The timer is stopped first so a long run cannot overlap the next tick. Only the
            // paths that find the run still going start it again; a null _cPython also leaves it
            // stopped.
            _tmProcess.Stop();
            string sStatus = "";

            if (_cPython != null)
            {
                if (_cPython.PrcClass.Equals(emProcessClass.MainData))
                {
                    sStatus = StatusMsg;
                    // When the cancellation check returns false, "Interrupting." is added to the
                    // local status text, which reaches StatusMsg only through the "Done" branch
                    // below.
                    if (!clsGuiUtil.checkRunProcCancel(_Worker, _Event))
                    {
                        sStatus += "Interrupting.";
                    }

                    List<stRecieveMainData> arrTemp = new List<stRecieveMainData>();

                    // キューのまま内部処理するとフリーズするので、選択状態を再現したコピー変数を作成
                    string.Format("-->OnTimer Queue: {0}", _cPython.RecieveMainData.Count);
                    if (0 < _cPython.RecieveMainData.Count)
                    {
                        // The queue is copied into new stRecieveMainData values and then cleared
                        // while _Lock is held. Items are processed from the copy, and the queue is
                        // emptied for new data.
                        lock (_Lock)
                        {
                            foreach (stRecieveMainData st in _cPython.RecieveMainData)
                            {
                                stRecieveMainData stNew = new stRecieveMainData(st.Id, st.Width, st.Height, st.Processed, st.Data);
                                arrTemp.Add(stNew);
                            }
                            _cPython.RecieveMainData.Clear();
                            GC.Collect();
                        }
                    }

                    if (0 < arrTemp.Count)
                    {
                        ParallelOptions opts = new ParallelOptions();
                        // Batches hold twice _ParallelNum items; with _ParallelNum 4 and 19 items,
                        // the passes cover indexes 0–7, 8–15 and 16–18.
                        int add = _ParallelNum * 2;
                        bool st = true;
                        int start = 0;
                        int end = 0;
                        while (st)
                        {
                            end = start + add;
                            if (end > arrTemp.Count)
                            {
                                end = arrTemp.Count;
                            }

                            // 全体の処理数を増減させる
                            int prm_max = _ParallelNum;
                            // While the shared object's CallbackEnd is false, parallelism is
                            // halved but never drops below 1: 4 becomes 2, and 1 stays 1. The
                            // check is repeated before every batch.
                            if (!_cPython.CallbackEnd)
                            {
                                prm_max = Math.Max(1, _ParallelNum / 2);
                            }

                            opts.MaxDegreeOfParallelism = prm_max;
                            System.Threading.Tasks.Parallel.For(start, end, opts, i =>
                            {
                                stRecieveMainData mainData = arrTemp[i];

                                // A failing item does not stop the others. Only the last caught
                                // exception remains in ErrMsg and ErrTrace, since parallel items
                                // overwrite each other's values.
                                try
                                {
                                    _cPython.FuncOutput(mainData);
                                }
                                catch (Exception ex)
                                {
                                    ErrMsg = ex.Message;
                                    ErrTrace = ex.StackTrace;
                                }
                            });

                            // end - start is the real batch size, so in the 19-item example the
                            // short last batch adds 3.
                            _Processed = _Processed + (end - start);
                            start += add;

                            if (start >= arrTemp.Count)
                            {
                                st = false;
                            }
                            GC.Collect();
                        }
                    }

                    arrTemp.Clear();
                    arrTemp = null;
                    GC.Collect();
                }

                // Without a MainChecker the end of the run cannot be detected, so the timer is
                // simply re-armed.
                if (_cPython.MainChecker != null)
                {
                    if (_cPython.MainChecker.CallbackEnd)
                    {
                        // Interrupted end: the progress timer stops and the run flag clears. The
                        // shared object returns to process class None and drops its checker and
                        // queue.
                        _tmProgress.Stop();
                        OnPrc_EigerProcess = false;
                        EigerProcessThread = null;

                        _cPython.SetClass(emProcessClass.None);
                        if (_cPython != null)
                        {
                            if (_cPython.MainChecker != null)
                            {
                                _cPython.MainChecker = null;
                            }
                            if (_cPython.RecieveMainData != null)
                            {
                                _cPython.RecieveMainData = null;
                            }
                        }

                        _swTotal.Stop();
                        // Elapsed time is shown as seconds with three decimals, e.g. 12345 ms
                        // gives "12.345s", and appears in brackets only in debug mode. The
                        // stopwatch is then reset for the next run.
                        string sElapsed = string.Format("{0:0.000}s", (double)(_swTotal.ElapsedMilliseconds) / 1000.0);
                        // Replaces any "Interrupting." added above, giving the previous StatusMsg
                        // followed by "Interrupted.".
                        sStatus = StatusMsg + "Interrupted.";
                        if (_Debug)
                        {
                            sStatus += string.Format("[{0}]", sElapsed);
                        }
                        _swTotal.Reset();
                        StatusMsg = sStatus;
                    }
                    else
                    {
                        // A normal end needs at least one order and ProcessedNum equal to the
                        // order count; an empty order list never ends here and keeps the timer
                        // polling.
                        if (_cPython.Orders.Length > 0 && _cPython.ProcessedNum == _cPython.Orders.Length)
                        {
                            _tmProgress.Stop();
                            OnPrc_EigerProcess = false;
                            EigerProcessThread = null;

                            _cPython.SetClass(emProcessClass.None);
                            if (_cPython != null)
                            {
                                if (_cPython.MainChecker != null)
                                {
                                    _cPython.MainChecker = null;
                                }
                                if (_cPython.RecieveMainData != null)
                                {
                                    _cPython.RecieveMainData = null;
                                }
                            }

                            _swTotal.Stop();
                            string sElapsed = string.Format("{0:0.000}s", (double)(_swTotal.ElapsedMilliseconds) / 1000.0);
                            // If the process class was not MainData on this tick, sStatus is still
                            // empty, and StatusMsg becomes just "Done", dropping the earlier
                            // status text.
                            sStatus += "Done";
                            if (_Debug)
                            {
                                sStatus += string.Format("[{0}]", sElapsed);
                            }
                            _swTotal.Reset();
                            StatusMsg = sStatus;
                        }
                        else
                        {
                            _tmProcess.Start();
                        }
                    }
                }
                else
                {
                    _tmProcess.Start();
                }
            }
        }

        private void OnTimer_Progress(object source, System.Timers.ElapsedEventArgs e)
        {
            // The progress timer is stopped first and restarted only while at least one order
            // exists and ProcessedNum is below the order count. It therefore stays stopped once
            // all orders are processed, or when there are none.
            _tmProgress.Stop();

            string sStatus = StatusMsg;
            if (!clsGuiUtil.checkRunProcCancel(_Worker, _Event))
            {
                sStatus += "Interrupting";
            }

            // 進捗タイマー有効チェック
            bool bPrcOn = _tmProcess.Enabled;
            if (_cPython.Orders.Length > 0 && _cPython.ProcessedNum < _cPython.Orders.Length)
            {
                _tmProgress.Start();
            }

        }
    }
}
