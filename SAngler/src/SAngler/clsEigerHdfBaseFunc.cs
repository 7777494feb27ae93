/*
 * Runs an averaging job over detector data held by a back end reached through the main form.
 * Orders and per-file parameters are copied in, and a worker thread configures the back end and
 * starts its main-data retrieval. Two one-second, single-shot timers then poll the back end. The
 * process timer drains the received queue, hands each item to GetRecieveData in bounded parallel
 * batches, and, once the processed count equals the order count, averages the multi-data results
 * into TotalData and reports success. Processed file and item lists are kept under a lock, and an
 * hdf file is recorded as finished once every index of its datalists has appeared in the item
 * files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.IO;

using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Holds the shared state of one averaging run. Fields are protected and the thread and timer
    /// handlers are virtual, so a derived class can replace the run steps while keeping this state.
    /// </summary>
    public class clsEigerHdfBaseFunc
    {
        /// <summary>
        /// Image output formats, where None (-1) means no image output.
        /// </summary>
        public enum emOutputImage
        {
            None = -1,
            Tif = 0,
            Cbf = 1,
        }

        /// <summary>
        /// Text output formats, where None (-1) means no text output.
        /// </summary>
        public enum emOutputText
        {
            None = -1,
            Text = 0,
            Csv = 1,
        }

        protected fmMain _fmMain = null;
        /// <summary>
        /// Private copy of the parameter sets, looked up by exact HdfFile name through
        /// GetIndexHdfParameters.
        /// </summary>
        protected clsEigerHdfParameter[] _Parameters = null;
        protected clsLog _cLog = null;
        /// <summary>
        /// Averaging settings that DoPrc_PrcAverage hands to the back end before retrieval starts.
        /// </summary>
        protected stAveragingInfo _AveInfo;

        protected clsConfigProcess _cConfPrc = null;

        /// <summary>
        /// Number of received items passed to GetRecieveData in the current run. It is reset to
        /// zero when a run starts and grows by one batch size after each parallel batch.
        /// </summary>
        protected int _Processed = 0;

        /// <summary>
        /// Copy of the orders for the run. DoPrc_PrcAverage reads
        /// EigerOrder[0].Order.Files[0].File, so at least one order with one file must be set
        /// before a run starts.
        /// </summary>
        public clsEigerHdfOrder[] EigerOrder { get; protected set; } = null;

        /// <summary>
        /// Per-pixel average of a multi-data result. Each GetRecieveTotalData call replaces it, so
        /// after a completed run it holds the result of the last qualifying EigerAverage entry.
        /// </summary>
        public double[][] TotalData { get; protected set; } = null;

        protected List<string> _ProcessedFiles = new List<string>();
        /// <summary>
        /// Returns a snapshot array, so callers can enumerate it while workers keep adding entries.
        /// </summary>
        public string[] ProcessedFiles { get { return _ProcessedFiles.ToArray(); } }

        protected List<string> _ProcessedItems = new List<string>();
        public string[] ProcessedItems { get { return _ProcessedItems.ToArray(); } }

        protected List<string> _ProcessedHdfFiles = new List<string>();
        public string[] ProcessedHdfFiles { get { return _ProcessedHdfFiles.ToArray(); } }

        /// <summary>
        /// Non-null only while a run is active. BeginPrc_PrcAverage starts a thread only when this
        /// is null.
        /// </summary>
        protected Thread PrcAverageThread;

        public emResultState ResultStatus { get; protected set; } = emResultState.None;
        /// <summary>
        /// True from the start of a run until it finishes or is found ended. It guards
        /// BeginPrc_PrcAverage against starting a second run.
        /// </summary>
        protected bool OnPrc_PrcAverage = false;

        public string ErrMsg { get; protected set; } = "";
        public string ErrTrace { get; protected set; } = "";

        /// <summary>
        /// Public cancel flag read by the worker thread and both timers. It is reset to false only
        /// when a new worker thread is created.
        /// </summary>
        public bool OnCancel = false;
        protected string _StatusMsg = "";

        /// <summary>
        /// Polling timer for received data and completion. It is single-shot, so its handler
        /// restarts it whenever polling must continue.
        /// </summary>
        protected System.Timers.Timer _tmPrc = null; 

        protected System.Timers.Timer _tmProgress = null;

        public bool StatusProgressVisible { get; protected set; } = false;
        public bool StatusCounterVisible { get; protected set; } = false;

        protected bool _Debug = false;

        /// <summary>
        /// _LockData serialises the back-end GetData and SetMultiData calls made from parallel
        /// workers. _LockRecieve guards copying out the receive queue. _LockProcessedFile guards
        /// the three processed lists.
        /// </summary>
        protected object _LockData = new object();
        protected object _LockRecieve = new object();
        protected object _LockProcessedFile = new object();
        protected object _LockOrderId = new object();

        public clsEigerHdfBaseFunc() { }

        /// <summary>
        /// Builds both timers with a one-second interval. Setting Enabled starts a timer, AutoReset
        /// false makes it fire once, and Stop leaves it idle until StartTimerProcess,
        /// StartTimerProgress or DoPrc_PrcAverage starts it.
        /// </summary>
        public clsEigerHdfBaseFunc(fmMain fmM, clsLog cLog, clsConfigProcess cConfPrc, bool bProgressVisible, bool bCounterVisible, bool bDebug) 
        {
            _fmMain = fmM;
            _Parameters = null;
            _cLog = cLog;
            _cConfPrc = cConfPrc;

            _Debug = bDebug;

            StatusProgressVisible = bProgressVisible;
            StatusCounterVisible = bCounterVisible;

            _tmPrc = new System.Timers.Timer();
            _tmPrc.Interval = 1000;
            _tmPrc.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer_EigerProcess);
            _tmPrc.Enabled = true;
            _tmPrc.AutoReset = false;
            _tmPrc.Stop();

            // Progress表示用タイマー
            _tmProgress = new System.Timers.Timer();
            _tmProgress.Interval = 1000;
            _tmProgress.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer_Progress);
            _tmProgress.Enabled = true;
            _tmProgress.AutoReset = false;
            _tmProgress.Stop();
        }

        /// <summary>
        /// Finalizer that drops the form, log and config references and then runs the dispose hook
        /// with false.
        /// </summary>
        ~clsEigerHdfBaseFunc()
        {
            _fmMain = null;
            _cLog = null;
            _cConfPrc = null;

            Dispose(false);
        }

        /// <summary>
        /// Standard dispose pattern: runs the hook with true and skips the finalizer afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty hook that derived classes override to release their own resources.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
        }

        /// <summary>
        /// Stores a new array that holds the same order objects, so later changes to the caller's
        /// array do not affect it but changes to the order objects do. Passing null clears the
        /// orders.
        /// </summary>
        public void SetOrder(clsEigerHdfOrder[] arrOrder)
        {
            EigerOrder = null;
            if (arrOrder != null)
            {
                EigerOrder = new clsEigerHdfOrder[arrOrder.Length];
                Array.Copy(arrOrder, EigerOrder, arrOrder.Length);
            }
        }

        public void SetAveragingInfo(stAveragingInfo stAve) => _AveInfo = stAve;

        /// <summary>
        /// Same copying rule as SetOrder: the array is new, the parameter objects are shared, and
        /// null clears the field.
        /// </summary>
        public void SetParameters(clsEigerHdfParameter[] arrParam)
        {
            _Parameters = null;
            if (arrParam != null)
            {
                _Parameters = new clsEigerHdfParameter[arrParam.Length];
                Array.Copy(arrParam, _Parameters, arrParam.Length);
            }
        }

        public void SetStatusMsg(string sMsg) => _StatusMsg = sMsg;

        /// <summary>
        /// Sets the local cancel flag and, when the back end has a checker, passes the flag on so
        /// retrieval can stop too. _fmMain must be set, which only the form-taking constructor
        /// does.
        /// </summary>
        public void SetOnCancel()
        {
            OnCancel = true;

            if (_fmMain.Python.MainChecker != null)
            {
                _fmMain.Python.MainChecker.CancelOn = OnCancel;
            }
        }


        /// <summary>
        /// Copies the image rows into a clsImgData, computes its maximum and minimum, and then
        /// aggregates each non-null coordinate set with label ic + 1. Only sets for which
        /// SetAggregateDist succeeds are kept, and an all-zero outcome returns an empty array.
        /// </summary>
        private clsAggregateData[] GetAggregateData(double[][] arrData, int[][] arrMask, Point[][] arrCoord, int iItemNum, bool bSubThreshold, double dSignificant)
        {
            List<clsAggregateData> alAve = new List<clsAggregateData>();
            List<string> alErrMsg = new List<string>();

            clsImgData cImgData = new clsImgData();
            // Width is taken from the first row, so arrData must contain at least one row.
            cImgData.Width = arrData[0].Length;
            cImgData.Height = arrData.Length;
            cImgData.arrData = new double[arrData.Length][];
            for (int ih = 0; ih < arrData.Length; ih++)
            {
                cImgData.arrData[ih] = new double[arrData[ih].Length];
                Array.Copy(arrData[ih], cImgData.arrData[ih], arrData[ih].Length);
            }
            cImgData.setDataMaxMin();

            string sErrMsg = "";
            for (int ic = 0; ic < arrCoord.Length; ic++)
            {
                Point[] p = null;
                p = arrCoord[ic];
                if (p == null)
                {
                    continue;
                }

                sErrMsg = "";
                string sErrFile = "";
                string sErrTrace = "";
                clsAggregateData cAveData = new clsAggregateData();
                if (cAveData.SetAggregateDist(cImgData, p, arrMask, ic + 1, iItemNum, 0, dSignificant, bSubThreshold, ref sErrMsg, ref sErrFile, ref sErrTrace))
                {
                    alAve.Add(cAveData);
                }
                cAveData = null;

                if (sErrMsg.Length > 0)
                {
                    alErrMsg.Add(sErrMsg);
                }
            }

            //全て0ならNone
            int iZero = 0;
            for (int ia = 0; ia < alAve.Count; ia++)
            {
                if (alAve[ia].Average != 0)
                {
                    iZero++;
                }
            }
            if (iZero == 0)
            {
                alAve.Clear();
            }


            return alAve.ToArray();
        }

        /// <summary>
        /// Appends under the shared list lock. When bSort is set, the whole list is re-sorted with
        /// LogicalStringComparer and replaced by a new list, so readers of ProcessedFiles always
        /// see a complete snapshot.
        /// </summary>
        protected void SetProcessedFile(string sFile, bool bSort)
        {
            lock (_LockProcessedFile)
            {
                _ProcessedFiles.Add(sFile);

                if (bSort)
                {
                    string[] arrTemp = _ProcessedFiles.ToArray();
                    Array.Sort(arrTemp, new LogicalStringComparer());

                    _ProcessedFiles = new List<string>(arrTemp);
                }
            }
        }

        /// <summary>
        /// Same append-and-sort rule as SetProcessedFile. It then recomputes the finished hdf files
        /// while still holding the lock, because that step walks _ProcessedItems.
        /// </summary>
        protected void SetProcessedItem(string sItem, bool bSort)
        {
            lock (_LockProcessedFile)
            {
                _ProcessedItems.Add(sItem);

                if (bSort)
                {
                    string[] arrTemp = _ProcessedItems.ToArray();
                    Array.Sort(arrTemp, new LogicalStringComparer());

                    _ProcessedItems = new List<string>(arrTemp);
                }

                SetProcessedHdfFile();
            }
        }

        /// <summary>
        /// Re-reads every item file on each call. It takes the first line beginning with "# Item: "
        /// and splits the rest on tabs into hdf file, datalist name and index. The lists of
        /// remaining datalists and indexes carry over from one item to the next and are refilled
        /// only when empty. This method is called only from SetProcessedItem, under
        /// _LockProcessedFile.
        /// </summary>
        protected void SetProcessedHdfFile()
        {
            string sItemHdfFile = "";
            string sItemData = "";
            string sItemDataIndex = "";

            List<stDatalist> alDatalists = new List<stDatalist>();
            List<string> alIndexs = new List<string>();

            //Itemを解析し，DataliststもしくはIndexがなくなったらProcessedHdfFilesへ追加
            for (int ip = 0; ip < _ProcessedItems.Count; ip++)
            {
                string sRead = "";
                string[] arrFileContents = null;
                string sLine = "";

                sItemHdfFile = "";
                sItemData = "";
                sItemDataIndex = "";

                // Item確認
                if (clsCommonUtil.getFileContents(_ProcessedItems[ip], ref arrFileContents, ref sRead))
                {
                    for (int ic = 0; ic < arrFileContents.Length; ic++)
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(arrFileContents[ic], "^# Item: "))
                        {
                            sLine = arrFileContents[ic].Replace("# Item: ", "");
                            break;
                        }
                    }
                }

                // An item file without a "# Item: " line, or one that could not be read, leaves
                // sLine empty and is ignored.
                if (sLine.Length > 0)
                {
                    string[] arrItem = sLine.Split(new char[] { '\t' });

                    sItemHdfFile = arrItem[0];
                    if (arrItem.Length > 1)
                    {
                        sItemData = arrItem[1];
                        if (arrItem.Length > 2)
                        {
                            sItemDataIndex = arrItem[2];
                        }
                    }

                    if (!CheckFileNameInProcessedHdfFile(sItemHdfFile))
                    {
                        // alDatalistsが空なら設定ファイルからの情報セット
                        if (alDatalists.Count == 0)
                        {
                            clsEigerHdfParameter cParam = GetHdfParameter(sItemHdfFile);
                            for (int i = 0; i < cParam.Datalists.Length; i++)
                            {
                                alDatalists.Add(cParam.Datalists[i]);
                            }
                            alIndexs.Clear();


                        }

                        // Datalistの削除
                        for (int ia = 0; ia < alDatalists.Count; ia++)
                        {
                            if (sItemData.Equals(alDatalists[ia].Name))
                            {

                                // indexのセット
                                if (alIndexs.Count == 0)
                                {
                                    for (int i = 0; i < alDatalists[ia].Value; i++)
                                    {
                                        alIndexs.Add(string.Format("{0}", i));
                                    }
                                }

                                // indexの削除
                                for (int ii = 0; ii < alIndexs.Count; ii++)
                                {
                                    if (sItemDataIndex.Equals(alIndexs[ii]))
                                    {
                                        alIndexs.RemoveAt(ii);

                                        break;
                                    }
                                }

                                // 項目がなくなればalDastalistsをから
                                if (alIndexs.Count == 0)
                                {
                                    alDatalists.RemoveAt(ia);
                                }
                            }
                        }

                        if (alDatalists.Count == 0 && !CheckFileNameInProcessedHdfFile(sItemHdfFile))
                        {
                            _ProcessedHdfFiles.Add(sItemHdfFile);
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Linear, case-sensitive exact match against the finished hdf file list.
        /// </summary>
        private bool CheckFileNameInProcessedHdfFile(string sFile)
        {
            bool bExist = false;

            for (int ia = 0; ia < _ProcessedHdfFiles.Count; ia++)
            {
                if (sFile.Equals(_ProcessedHdfFiles[ia]))
                {
                    bExist = true;

                    break;
                }
            }

            return bExist;
        }

        /// <summary>
        /// Fetches a converted image for one received item. When averaging over more than one item,
        /// only positive pixels are divided by the item count, so 12 with 3 items becomes 4, while
        /// 0 and -1 stay as they are.
        /// </summary>
        private double[][] GetMainData(stRecieveMainData st, int iItemNum, bool bIsAverage)
        {
            double[][] arrData = null;

            arrData = _fmMain.Python.ConvGetMainData(st);

            if (bIsAverage && iItemNum > 1)
            {
                for (int ih = 0; ih < arrData.Length; ih++)
                {
                    for (int iw = 0; iw < arrData[ih].Length; iw++)
                    {
                        if (arrData[ih][iw] > 0)
                        {
                            arrData[ih][iw] = arrData[ih][iw] / iItemNum;
                        }
                    }
                }
            }

            return arrData;
        }

        /// <summary>
        /// Total number of indexes across all files and datalists of an order. For example,
        /// datalists with 3, 2 and 4 indexes give 9. Null Files gives 0.
        /// </summary>
        private int GetItemNum(stMainOrder stOrder)
        {
            int iItemNum = 0;

            if (stOrder.Files != null)
            {
                for (int ifi = 0; ifi < stOrder.Files.Length; ifi++)
                {
                    for (int id = 0; id < stOrder.Files[ifi].Datalists.Length; id++)
                    {
                        iItemNum += stOrder.Files[ifi].Datalists[id].Indexes.Length;
                    }
                }
            }

            return iItemNum;
        }

        /// <summary>
        /// Runs on Parallel.For workers, once per received item. It looks up the item's order by Id
        /// and fetches its data under _LockData. When bit value 2 of ProcessUnit is set, it adds
        /// the data to the back end's multi-data, also under that lock. The order must have at
        /// least one file, datalist and index, because element [0] of each is read.
        /// </summary>
        public void GetRecieveData(stRecieveMainData st)
        {
            double[][] arrData = null;
            clsEigerHdfOrder cOrder = null;

            //Orderの取得
            cOrder = _fmMain.Python.GetOrder(st.Id);
            int iPrcItemNum = GetItemNum(cOrder.Order);

            string sConsole = string.Format("{0}\t{1}\t{2}"
                , cOrder.Order.Files[0].File
                , cOrder.Order.Files[0].Datalists[0].Datalist
                , cOrder.Order.Files[0].Datalists[0].Indexes[0]
                );

            //Datalistの取得
            lock (_LockData)
            {
                arrData = _fmMain.Python.GetData(st);
            }



            if ((cOrder.ProcessUnit & 2) > 0)
            {
                lock (_LockData)
                {
                    _fmMain.Python.SetMultiData(cOrder, arrData);
                }
            }
            GC.Collect();
        }


        /// <summary>
        /// Copies the accumulated multi-data and divides every element by DataNum. A summed pixel
        /// of 30 with DataNum 3 becomes 10. The division is floating-point, so a DataNum of zero
        /// gives infinity or NaN rather than an exception. Returns false, with TotalData null, when
        /// cMulti is null.
        /// </summary>
        public bool GetRecieveTotalData(int iProcessUnit, clsEigerMultiData cMulti, clsEigerHdfOrder cOrder)
        {
            bool bRet = false;
            TotalData = null;

            if (cMulti != null)
            {
                TotalData = new double[cMulti.Data.Length][];

                for (int ih = 0; ih < cMulti.Data.Length; ih++)
                {
                    TotalData[ih] = new double[cMulti.Data[ih].Length];
                    Array.Copy(cMulti.Data[ih], TotalData[ih], cMulti.Data[ih].Length);
                    for (int iw = 0; iw < cMulti.Data[ih].Length; iw++)
                    {
                        TotalData[ih][iw] = TotalData[ih][iw] / cMulti.DataNum;
                    }
                }
            }

            GC.Collect();

            if (TotalData != null)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Returns the position of the first parameter set whose HdfFile equals the name exactly,
        /// or -1 when none matches or no parameters are set.
        /// </summary>
        private int GetIndexHdfParameters(string sHdfFile)
        {
            int index = -1;

            if (_Parameters != null)
            {
                List<clsEigerHdfParameter> al = new List<clsEigerHdfParameter>(_Parameters);

                index = al.FindIndex((item) => item.HdfFile.Equals(sHdfFile));
            }

            return index;
        }
        /// <summary>
        /// Returns a clone so callers can change it without affecting the stored set. Returns null
        /// when no set matches.
        /// </summary>
        public clsEigerHdfParameter GetHdfParameter(string sHdfFile)
        {
            clsEigerHdfParameter cParam = null;

            int index = GetIndexHdfParameters(sHdfFile);
            if (index >= 0)
            {
                cParam = _Parameters[index].Clone();
            }

            return cParam;
        }

        /// <summary>
        /// Starts the polling timer and always returns true.
        /// </summary>
        public bool StartTimerProcess()
        {
            _tmPrc.Start();

            return true;
        }

        public void StopTimerProcess() => _tmPrc.Stop();

        public bool StartTimerProgress()
        {
            _tmProgress.Start();

            return true;
        }

        public void StopTimerProgress() => _tmProgress.Stop();

        /// <summary>
        /// Starts at most one worker thread. A call made while a run is flagged or a thread
        /// reference is held does nothing. OnCancel is reset only here, just before the thread
        /// starts.
        /// </summary>
        protected virtual void BeginPrc_PrcAverage()
        {
            if (OnPrc_PrcAverage)
            {
                return;
            }

            if (PrcAverageThread == null)
            {
                OnCancel = false;
                PrcAverageThread = new Thread(new ThreadStart(DoPrc_PrcAverage));
                OnPrc_PrcAverage = true;
                PrcAverageThread.Start();
            }
        }

        /// <summary>
        /// Worker thread body. It sends the config, checks for cancel, and then prepares the back
        /// end in order: a fresh receive queue, the MainData class, the orders and the averaging
        /// info. It starts both timers before asking the back end to begin retrieval, and returns
        /// straight away. Completion and cleanup are left to OnTimer_EigerProcess.
        /// </summary>
        protected virtual void DoPrc_PrcAverage()
        {
            OnPrc_PrcAverage = true;

            _fmMain.Python.SetConfig(_cConfPrc.CONFIG_INFO);

            // キャンセルボタン押下確認
            if (OnCancel)
            {
                _fmMain.SetStatus(_StatusMsg + "Interrupted.", 0, false);
                ResultStatus = emResultState.Interruption;

                EndPrc_PrcAverage();

                return;
            }

            // Detector pixel sizes for the whole run come from the parameter set of the first
            // order's first file.
            clsEigerHdfParameter cParam = GetHdfParameter(EigerOrder[0].Order.Files[0].File);

            // A new empty queue is set before the class switches to MainData, so the timer never
            // drains items left over from an earlier run.
            _fmMain.Python.RecieveMainData = new Queue<stRecieveMainData>();

            ResultStatus = emResultState.None;

            _fmMain.Python.SetClass(emProcessClass.MainData);

            _fmMain.Python.SetOrdersGetMainData(EigerOrder);

            _fmMain.Python.SetAveragingInfo(_AveInfo);

            _Processed = 0;

            _StatusMsg = "データ取得中...";
            _fmMain.SetStatus(_StatusMsg, EigerOrder.Length, true);
            //バックグラウンド動作開始
            _tmPrc.Start();
            _tmProgress.Start();
            _fmMain.Python.BeginPrc_GetMainData(cParam.XPixelsInDetector, cParam.YPixelsInDetector, _fmMain.WorkPath);
        }

        /// <summary>
        /// Clears the run flag and thread reference so BeginPrc_PrcAverage can start a new run.
        /// </summary>
        public void EndPrc_PrcAverage()
        {
            OnPrc_PrcAverage = false;
            PrcAverageThread = null;
        }

        /// <summary>
        /// Timer handler that stops its timer first, so handler runs cannot overlap. It restarts
        /// the timer only while the run continues. If the back end is null, it returns without
        /// restarting and polling ends.
        /// </summary>
        protected virtual void OnTimer_EigerProcess(System.Object source, System.Timers.ElapsedEventArgs e)
        {
            _tmPrc.Stop();
            string sStatus = "";

            // メインデータ取得
            if (_fmMain.Python != null)
            {
                if (_fmMain.Python.PrcClass.Equals(emProcessClass.MainData))
                {
                    sStatus = _StatusMsg;
                    if (OnCancel)
                    {
                        sStatus = sStatus + "Interrupting.";
                    }

                    List<stRecieveMainData> alTempData = new List<stRecieveMainData>();
                    // The back end's LockRecieve flag is polled once per second until it clears,
                    // then set while the queue is copied into new structs and emptied, and cleared
                    // afterwards.
                    if (_fmMain.Python.RecieveMainData.Count > 0)
                    {
                        while (_fmMain.Python.MainChecker.LockRecieve)
                        {
                            Thread.Sleep(1000);
                        }
                        _fmMain.Python.MainChecker.LockRecieve = true;

                        lock (_LockRecieve)
                        {
                            foreach (stRecieveMainData item in _fmMain.Python.RecieveMainData)
                            {
                                stRecieveMainData st = new stRecieveMainData(item.Id, item.Width, item.Height, item.Processed, item.Data);
                                alTempData.Add(st);
                            }

                            _fmMain.Python.RecieveMainData.Clear();
                            GC.Collect();
                        }

                        _fmMain.Python.MainChecker.LockRecieve = false;
                    }

                    if (alTempData.Count > 0)
                    {
                        // Items are processed in batches of twice MaxParallelism. With
                        // MaxParallelism 4 and 20 items, the batches are [0,8), [8,16) and
                        // [16,20). Each batch must finish before the next starts.
                        ParallelOptions option = new ParallelOptions();

                        int iStep = _cConfPrc.SYSTEM_INFO.MaxParallelism * 2;
                        bool bLoop = true;
                        int iStart = 0;
                        int iEnd = 0;
                        while (bLoop)
                        {
                            iEnd = iStart + iStep;
                            if (iEnd > alTempData.Count)
                            {
                                iEnd = alTempData.Count;
                            }

                            // The degree is re-read for every batch, so a change in CallbackEnd
                            // takes effect from the next batch. MaxParallelism 5 gives 2 while the
                            // back end has not ended, and 1 still gives 1.
                            int maxPara = _cConfPrc.SYSTEM_INFO.MaxParallelism;
                            // While the back end has not reached CallbackEnd, only half the
                            // configured parallelism is used, but never less than one.
                            if (!_fmMain.Python.CallbackEnd)
                            {
                                maxPara = Math.Max(1, _cConfPrc.SYSTEM_INFO.MaxParallelism / 2);
                            }

                            option.MaxDegreeOfParallelism = maxPara;

                            System.Threading.Tasks.Parallel.For(iStart, iEnd, option, i =>
                            {
                                int j = i;
                                stRecieveMainData st = alTempData[j];
                                GetRecieveData(st);
                            }
                            );
                            _Processed += iEnd - iStart;

                            iStart += iStep;
                            if (iStart >= alTempData.Count)
                            {
                                bLoop = false;
                            }

                            GC.Collect();
                        }
                    }

                    alTempData.Clear();
                    alTempData = null;
                    GC.Collect();
                }

                if (_fmMain.Python.MainChecker != null)
                {
                    // 処理終了確認
                    if (_fmMain.Python.MainChecker.CallbackEnd)
                    {
                        _tmProgress.Stop();

                        OnPrc_PrcAverage = false;
                        PrcAverageThread = null;
                        _fmMain.Python.SetClass(emProcessClass.None);
                        if (_fmMain.Python != null)
                        {
                            if (_fmMain.Python.MainChecker != null)
                            {
                                _fmMain.Python.MainChecker = null;
                            }

                            if (_fmMain.Python.RecieveMainData != null)
                            {
                                _fmMain.Python.RecieveMainData = null;
                            }
                        }

                        sStatus = _StatusMsg + "Interrupted.";
                        ResultStatus = emResultState.Interruption;
                        _fmMain.SetStatus(sStatus, 0, false);

                        return;
                    }


                    //全てのOrderに対しGetMainDataが終了していればユーザ処理へ
                    if (_fmMain.Python.Orders.Length > 0 &&
                        _fmMain.Python.ProcessedNum == _fmMain.Python.Orders.Length)
                    {
                        if (_fmMain.Python.EigerAverage.Count > 0)
                        {
                            for (int ib = 0; ib < _fmMain.Python.EigerAverage.Count; ib++)
                            {
                                //MultiDataの出力確認
                                if ((_fmMain.Python.EigerAverage[ib].OutputOrder.ProcessUnit & 2) > 0)
                                {
                                    GetRecieveTotalData(2, _fmMain.Python.EigerAverage[ib], _fmMain.Python.EigerAverage[ib].OutputOrder);
                                }
                            }
                        }

                        _tmProgress.Stop();

                        OnPrc_PrcAverage = false;
                        PrcAverageThread = null;
                        _fmMain.Python.SetClass(emProcessClass.None);
                        if (_fmMain.Python != null)
                        {
                            if (_fmMain.Python.MainChecker != null)
                            {
                                _fmMain.Python.MainChecker = null;
                            }

                            if (_fmMain.Python.RecieveMainData != null)
                            {
                                _fmMain.Python.RecieveMainData = null;
                            }
                        }

                        // sStatus holds _StatusMsg only when the MainData branch above ran.
                        // Otherwise the status shows just "Done".
                        sStatus += "Done";
                        _fmMain.SetStatus(sStatus, 0, false);
                        ResultStatus = emResultState.Success;
                        EndPrc_PrcAverage();


                        return;
                    }
                    else
                    {
                        // Not complete yet, so the timer polls again after one second.
                        _tmPrc.Start();
                        return;
                    }
                }
                else
                {
                    // No checker is present yet, so polling continues.
                    _tmPrc.Start();
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the back end's processed count and then re-arms itself only while that count is
        /// below a non-zero order count. It therefore stops once all orders are processed, or at
        /// once when there are no orders.
        /// </summary>
        protected virtual void OnTimer_Progress(System.Object source, System.Timers.ElapsedEventArgs e)
        {
            _tmProgress.Stop();

            string sStatus = _StatusMsg;
            if (OnCancel)
            {
                sStatus = sStatus + "Interrupting";
            }

            _fmMain.UpdateStatus(sStatus, _fmMain.Python.ProcessedNum, StatusCounterVisible, StatusProgressVisible);
            if (_fmMain.Python.Orders.Length > 0 && _fmMain.Python.ProcessedNum < _fmMain.Python.Orders.Length)
            {
                _tmProgress.Start();
            }
        }

    }
}
