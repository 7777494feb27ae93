/*
 * Runs a timer-driven processing loop without status text. A one-second, one-shot timer drains the
 * received-main-data queue of a shared clsEigerHdfPythonFunc object, calls FuncOutput on each item
 * in parallel batches, and then either ends the run or re-arms itself. The run ends when
 * MainChecker reports CallbackEnd or when ProcessedNum equals a non-empty order count. At that
 * point OnPrc_EigerProcess is cleared, and the shared object is reset to process class None with
 * its checker and queue dropped. SetCancel only records a request while a run is flagged as
 * active.
 */
using clsImgAggrPrj;
using SAngler.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SAngler
{
    /// <summary>
    /// EigerHDF5データメイン
    /// </summary>
    internal class clsEigerHdfDataFunc : IDisposable
    {
        /// <summary>
        /// The shared object that supplies the queue, process class, orders and completion flags.
        /// </summary>
        private clsEigerHdfPythonFunc _cPython;
        private Stopwatch _swTotal = null;
        private System.Timers.Timer _tmPrc;
        public Thread EigerProcessThread = null;
        /// <summary>
        /// Fixed by the constructor; gives both the batch size, which is twice its value, and the
        /// top parallelism.
        /// </summary>
        private int _ParallelNum;
        /// <summary>
        /// Counts items handed to FuncOutput, including ones that threw.
        /// </summary>
        private int _Processed = 0;
        private bool _Debug;

        /// <summary>
        /// Becomes true only through SetCancel, and only while a run is active.
        /// </summary>
        public bool OnCancel
        {
            get;
            private set;
        } = false;

        /// <summary>
        /// Cleared when the timer handler sees the run end.
        /// </summary>
        public bool OnPrc_EigerProcess
        {
            get;
            private set;
        } = false;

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
            // Dropping _cPython makes the next timer tick do nothing and leave the timer stopped,
            // which ends polling; the shared object itself is not disposed.
            _cPython = null;
        }

        /// <summary>
        /// Guards the copy-and-clear of the shared queue in the timer handler.
        /// </summary>
        private object _Lock = new object();
        private emResultState _ResultStatus = emResultState.None;

        /// <summary>
        /// エラーメッセージプロパティ
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// エラー時のスタックトレース
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iParallelNum">並列実行数</param>
        public clsEigerHdfDataFunc(int iParallelNum, bool bDebug)
        {
            _ParallelNum = iParallelNum;
            _Debug = bDebug;

            // Timer
            _tmPrc = new System.Timers.Timer();
            // A 1000 ms interval with AutoReset false means each Start gives a single tick one
            // second later. Setting Enabled to true starts the timer, and the Stop right after
            // leaves it created but idle.
            _tmPrc.Interval = 1000;
            _tmPrc.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer_EigerProcess);
            _tmPrc.Enabled = true;
            _tmPrc.AutoReset = false;
            _tmPrc.Stop();
        }

        /// <summary>
        /// キャンセルフラグを立てる
        /// </summary>
        public void SetCancel()
        {
            // A cancel request made while no run is active is dropped rather than kept for a later
            // run.
            if (OnPrc_EigerProcess)
            {
                OnCancel = true;
            }
        }

        /// <summary>
        /// EigerHDF5データ処理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimer_EigerProcess(object source, System.Timers.ElapsedEventArgs e)
        {

            // Stopped first so processing cannot overlap the next tick; only the paths that find
            // the run still going call Start again.
            _tmPrc.Stop();

            if (_cPython != null)
            {
                if (_cPython.PrcClass.Equals(emProcessClass.MainData))
                {
                    List<stRecieveMainData> arrTemp = new List<stRecieveMainData>();

                    // キューのまま内部処理するとフリーズするので、選択状態を再現したコピー変数を作成
                    if (0 < _cPython.RecieveMainData.Count)
                    {
                        string.Format("-->OnTimer Queue: {0}", _cPython.RecieveMainData.Count);

                        // The queue is copied into new stRecieveMainData values and cleared while
                        // _Lock is held, so processing works from the copy while the queue is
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
                        // With _ParallelNum 3 and 10 items, batches hold 6 items: indexes 0–5,
                        // then 6–9.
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
                            // While CallbackEnd is false, parallelism is halved with integer
                            // division: 3 becomes 1, and 1 becomes 0, which Math.Max lifts back to
                            // 1.
                            if (!_cPython.CallbackEnd)
                            {
                                prm_max = Math.Max(1, _ParallelNum / 2);
                            }

                            opts.MaxDegreeOfParallelism = prm_max;
                            System.Threading.Tasks.Parallel.For(start, end, opts, i =>
                            {
                                stRecieveMainData mainData = arrTemp[i];

                                // Exceptions are caught per item, so one failure does not stop the
                                // batch; ErrMsg and ErrTrace keep whichever values were written
                                // last.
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

                            // In the 10-item example the second batch adds 4, not 6, because end
                            // was capped at the item count.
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

                // Without a MainChecker the end of the run cannot be detected yet, so the timer is
                // re-armed.
                if (_cPython.MainChecker != null)
                {
                    // Interrupted end: the run flag clears, and the shared object returns to
                    // process class None and drops its checker and queue.
                    if (_cPython.MainChecker.CallbackEnd)
                    {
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
                        // The stopwatch is stopped and reset so the next run times from zero.
                        _swTotal.Reset();
                    }
                    else
                    {
                        // A normal end needs at least one order and ProcessedNum equal to the
                        // order count. ProcessedNum comes from the shared object, not from
                        // _Processed, which counts only the items handled here.
                        if (_cPython.Orders.Length > 0 && _cPython.ProcessedNum == _cPython.Orders.Length)
                        {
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
                            _swTotal.Reset();
                        }
                        else
                        {
                            // The run is not finished yet, so the timer is re-armed for another
                            // tick one second later.
                            _tmPrc.Start();
                        }
                    }
                }
                else
                {
                    _tmPrc.Start();
                }
            }
        }
    }
}
