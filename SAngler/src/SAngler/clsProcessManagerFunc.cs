/*
 * Runs one executable once per command string, one at a time, all at once through Parallel.For, or
 * in timed batches of at most ParallelMax processes, and records each run's pid, exit code and
 * output lines. SetProcessStatus must be called first to fill _arrStatus with one unprocessed
 * clsProcessStatus per command; StartProcess then picks the mode from ParallelMax. Every run goes
 * through StartProcessOne, which copies its entry under the _sys lock, runs a clsProcessOneFunc
 * and swaps in a new entry through ChangeProcessStatus. In batch mode two one-shot timers re-arm
 * themselves: one starts the next batch while fewer than ParallelMax entries are monitored, the
 * other drops monitored pids that are no longer running and counts them in ComplatedCount.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;

namespace SAngler
{
    /// <summary>
    /// 내부 프로그램을 병렬 실행한다.
    /// </summary>
    public class clsProcessManagerFunc
    {
        /// <summary>
        /// Interval in milliseconds for both one-shot timers, so each check comes about one second
        /// after the previous handler re-enabled its timer.
        /// </summary>
        private const int TIMER_MONITOR = 1000;

        /// <summary>
        /// One entry per command, where the list position equals the Id that SetProcessStatus gave
        /// it; entries are replaced as whole objects by ChangeProcessStatus, never changed in
        /// place.
        /// </summary>
        protected List<clsProcessStatus> _arrStatus;
        /// <summary>
        /// Batch-mode entries whose run has returned; SetMonitorStatus removes those whose pid is
        /// gone, and Count against ParallelMax decides how many commands the next tick starts.
        /// </summary>
        protected List<clsProcessStatus> _arrMonitor;

        private System.Timers.Timer _Timer;
        private System.Timers.Timer _Monitor;
        private System.Timers.Timer _tmMonitor = new System.Timers.Timer();

        /// <summary>
        /// Taken around the copy and the replacement in StartProcessOne, where several Parallel.For
        /// workers touch _arrStatus at the same time.
        /// </summary>
        private object _sys = new object();
        private bool _bNoWindow;
        private bool _bUseShell;
        private bool _bRedirect;

        /// <summary>
        /// Index of the next command to start in batch mode; StartProcess sets it to 0 and
        /// OnTimeProcessMonitor advances it by the size of each batch.
        /// </summary>
        private int _iExecIndex;

        /// <summary>
        /// Raised only by SetMonitorStatus when a monitored pid disappears, so after StartProcess
        /// resets it only batch mode changes it.
        /// </summary>
        public int ComplatedCount { get; private set; }

        public bool MonitorStop { get; set; }
        public bool ProcessStop { get; set; }

        public string ErrMsg { get; protected set; } = "";
        public string ErrTrace { get; protected set; } = "";

        /// <summary>
        /// ToArray copies the list, so callers get a snapshot of the entries as they were at that
        /// moment.
        /// </summary>
        public clsProcessStatus[] Status { get { return _arrStatus.ToArray(); } }

        /// <summary>
        /// 모니터의 실행 cycle
        /// 단위: 초
        /// </summary>
        public int MonitorCycle { get; protected set; } = 0; // 초 단위

        /// <summary>
        /// 실행 종료 여부
        /// </summary>
        public bool ExecDone { get; private set; } = false;

        // 작업 상태
        public emOperationStatus OperationStatus { get; private set; } = emOperationStatus.None;

        /// <summary>
        /// 병렬 실행 최대 수
        /// </summary>
        public int ParallelMax { get; protected set; } = 1; // 병렬 최대 실행 수
        /// <summary>
        /// Passed to every run; its file name without extension is also what SetMonitorStatus
        /// compares with process names.
        /// </summary>
        public string ExePath { get; protected set; } = "";

        // 생성자
        public clsProcessManagerFunc(string sExePath, int iParallelMax, int iMonitorCycle)
        {
            _arrStatus = new List<clsProcessStatus>();

            ExePath = sExePath;
            ParallelMax = iParallelMax;
            this.MonitorCycle = iMonitorCycle;

            _arrMonitor = new List<clsProcessStatus>();
        }
        // 소멸자
        ~clsProcessManagerFunc()
        {
            _arrStatus = null;

            _tmMonitor.Enabled = false;
            _tmMonitor = null;
        }

        /// <summary>
        /// 프로세스 실행을 시작한다.
        /// </summary>
        /// <param name="bNoWindow"></param>
        /// <param name="bUseShell">쉘 수행시 추가적인 명령어 사용이 가능하다.</param>
        /// <param name="bRedirect">결과확인 여부</param>
        public void StartProcess( bool bNoWindow
                                , bool bUseShell
                                , bool bRedirect)
        {
            _bNoWindow = bNoWindow;
            _bUseShell = bUseShell;
            _bRedirect = bRedirect;

            bool bOK = false;

            ExecDone = false;        // 실행이 끝났음 상태 초기화
            // Counters and index are reset so a second call starts again from the first command
            // with a completion count of zero.
            ComplatedCount = 0;
            _iExecIndex = 0;
            ProcessStop = false;
            OperationStatus = emOperationStatus.InOperation;

            // Value 1 runs sequentially on the caller's thread, a negative value runs every
            // command through Parallel.For (ParallelOptions accepts -1 as no limit), and more than
            // 1 starts the timers; 0 matches no branch.
            if (ParallelMax == 1)
            {
                bOK = StartProcessSingle();
            }
            else if (ParallelMax < 0)
            {
                // Returns only after Parallel.For has finished every index.
                bOK = StartProcessParallel();
            }
            else if (ParallelMax > 1)
            {
                // 진행중 관리 모니터 설정
                SetTimerMonitor();

                // 각 작업의 시작 후 종료를 모니터 링하기 위한 처리
                SetTimerMonitorStatus();

                // 실행 여부를 확인해서,
                // 최대 실행 가능 개수를 넘지 않는 경우 추가 실행을 한다.
           }

            // In timer mode bOK is still false here because the batches run later on timer
            // threads, so this block is also entered for that mode and for ParallelMax 0.
            if (!bOK)
            {
                string s = String.Format("StartProcess Err: {0}", ErrMsg);
                s = String.Format("-- {0}", ErrTrace);
            }
        }

        /// <summary>
        /// Starts commands iStart to iStart + iCount - 1 with at most ParallelMax at once; an
        /// exception from any run surfaces as an AggregateException.
        /// </summary>
        private bool StartProcessParallel(int iStart, int iCount)
        {
            bool bOK = false;
            ErrMsg = "";
            ErrTrace = "";

            var opts = new ParallelOptions();
            opts.MaxDegreeOfParallelism = ParallelMax;

            try
            {
                // The upper bound is exclusive: iStart 4 and iCount 3 run indexes 4, 5 and 6;
                // iCount 0 runs nothing and still returns true.
                Parallel.For(iStart, iStart + iCount, opts,
                        (int i) =>
                        {
                            // The bool from StartProcessOne does not reach bOK; only a thrown
                            // exception makes this method return false.
                            StartProcessOne(i, _bRedirect, _bNoWindow, _bUseShell);
                        }
                );

                bOK = true;
            }
            catch (Exception ex)
            {
                // ErrMsg takes the AggregateException's own message; the single errors sit in its
                // InnerExceptions, which are not kept.
                bOK = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bOK;
        }
        /// <summary>
        /// Runs every command with Parallel.For and, unlike the ranged overload, marks the whole
        /// run finished itself when no worker threw.
        /// </summary>
        private bool StartProcessParallel()
        {
            bool bOK = false;
            ErrMsg = "";
            ErrTrace = "";

            var opts = new ParallelOptions();
            opts.MaxDegreeOfParallelism = ParallelMax;

            try
            {
                Parallel.For(0, _arrStatus.Count, opts,
                        (int i) =>
                        {
                            int j = i;
                            StartProcessOne(j, _bRedirect, _bNoWindow, _bUseShell);
                        }
                );

                bOK = true;
                // Reached only after Parallel.For returned for every index, so ExecDone means
                // every run has returned.
                ExecDone = true;
                OperationStatus = emOperationStatus.None;
                ProcessStop = false;
            }
            catch (Exception ex)
            {
                bOK = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bOK;
        }
        /// <summary>
        /// Runs the commands in index order; an exception stops the loop at that index, leaving
        /// later entries unprocessed and ExecDone false.
        /// </summary>
        private bool StartProcessSingle()
        {
            bool bOK = false;
            ErrMsg = "";
            ErrTrace = "";

            try
            {
                for (int i = 0; i < _arrStatus.Count; i++)
                {
                    // A run that returns false leaves its entry unchanged with ErrMsg set by
                    // StartProcessOne, and the loop goes on with the next command.
                    StartProcessOne(i, _bRedirect, _bNoWindow, _bUseShell);
                }

                ExecDone = true;
                OperationStatus = emOperationStatus.None;
                ProcessStop = false;
                bOK = true;
            }
            catch (Exception ex)
            {
                bOK = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bOK;
        }

        /// <summary>
        /// 단일 프로그램 실행
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="bRedirect"></param>
        private bool StartProcessOne( int iIndex
                                    , bool bRedirect
                                    , bool bNoWindow
                                    , bool bUseShell)
        {
            bool bOK = false;

            clsProcessStatus s;
            lock (_sys)
            {
                // The copy is made inside the lock because another worker may be in
                // ChangeProcessStatus, whose RemoveAt and Insert briefly shift list positions.
                s = new clsProcessStatus(_arrStatus[iIndex]);
            }
            clsProcessOneFunc c = new clsProcessOneFunc(ExePath, s.Command, bRedirect, bNoWindow, bUseShell);

            bOK = c.Execute();

            if (bOK)
            {
                bool bDone = false;
                // Execute always splits its output into at least one element, so empty output ""
                // gives one empty line, Length 1 and bDone true.
                if (c.Result != null && c.Result.Length > 0) bDone = true;
                // The new entry is marked processed and keeps Id equal to iIndex, so position and
                // Id stay aligned after the swap.
                clsProcessStatus n = new clsProcessStatus( true
                                                         , iIndex
                                                         , s.Command
                                                         , c.Pid
                                                         , bDone
                                                         , c.ExitCode
                                                         , c.Result);
                lock (_sys)
                {
                    // This replacement object is the one the timer branch later finds in
                    // _arrStatus and adds to _arrMonitor.
                    ChangeProcessStatus(iIndex, n);
                }

                // Each successful run writes InOperation; the modes set None only after all their
                // runs have returned, so this never overwrites the final state.
                OperationStatus = emOperationStatus.InOperation;

                string s1 = String.Format("-->Monitor Id: {0}\tPID: {1}\tCmd: {2}\t", n.Id, n.Pid, n.Command);
                n = null;
            }
            else
            {
                // ErrMsg holds the error of the last failing run; the entry keeps Processed false,
                // so batch mode never monitors it.
                ErrMsg = c.ErrMsg;
                ErrTrace = c.ErrTrace;
            }

            s = null;
            c = null;

            return bOK;
        }

        /// <summary>
        /// Indexes outside 0 to Count - 1 are ignored without error; removing and inserting at the
        /// same index leaves the length and every other position unchanged once it returns.
        /// </summary>
        public void ChangeProcessStatus(int iIndex, clsProcessStatus cNew)
        {
            if (iIndex >= 0 && iIndex < _arrStatus.Count)
            {
                _arrStatus.RemoveAt(iIndex);
                _arrStatus.Insert(iIndex, cNew);
            }
        }

        /// <summary>
        /// Calls CheckUpdateProcess on every entry in order; an exception from one entry is caught
        /// so the remaining entries are still checked.
        /// </summary>
        public void UpdateProcess()
        {
            ErrMsg = "";
            ErrTrace = "";

            List<int> arrPid = new List<int>();
            string s = Path.GetFileNameWithoutExtension(ExePath);

            for (int i = 0; i < _arrStatus.Count; i++)
            {
                clsProcessStatus cStatus = _arrStatus[i];

                try
                {
                    cStatus.CheckUpdateProcess();
                }
                catch (Exception exc)
                {
                    string s1 = String.Format("UpdateProcess Err: PID[{0}]", cStatus.Pid);
                    s1 = String.Format("-- {0}", exc.Message);
                    s1 = String.Format("-- {0}", exc.StackTrace);
                }

            }
        }


        /// <summary>
        /// 실행 명령어를 설정한다.
        /// </summary>
        /// <param name="arrCommand"></param>
        public void SetProcessStatus(string[] arrCommand)
        {
            if (_arrStatus == null)
            {
                _arrStatus = new List<clsProcessStatus>();
            }

            // Clearing first means each call replaces all earlier commands together with their
            // results.
            _arrStatus.Clear();

            for (int i = 0; i < arrCommand.Length; i++)
            {
                // Each command starts unprocessed with Id equal to its position, pid 0, exit code
                // -1 and no output, so CheckUpdateProcess stays false until a run writes a real
                // pid.
                clsProcessStatus c = new clsProcessStatus(false, i, arrCommand[i], 0, false, -1, null);
                _arrStatus.Add(c);
            }
        }

        // 1초마다 진행상황 확인
        private void SetTimerMonitor()
        {
            // With AutoReset false the timer fires once, and the handler re-enables it only while
            // work remains, so ticks never overlap even when a batch takes longer than a second.
            _Timer = new System.Timers.Timer(TIMER_MONITOR);
            _Timer.Elapsed += new ElapsedEventHandler(OnTimeProcessMonitor);
            // 자동 갱신 사용 여부
            _Timer.AutoReset = false;
            _Timer.Enabled = true;
        }

        private void SetTimerMonitorStatus()
        {
            // Second one-shot timer that watches the pids in _arrMonitor independently of the
            // batch timer.
            _Monitor = new System.Timers.Timer(TIMER_MONITOR);
            _Monitor.Elapsed += new ElapsedEventHandler(OnTimerMonitorStatus);
            _Monitor.AutoReset = false;
            _Monitor.Enabled = true;
            // Setting MonitorStop to true from outside ends the watcher after its current tick,
            // because OnTimerMonitorStatus re-arms only while it is false.
            MonitorStop = false;
        }
        private void SetMonitorStatus()
        {
            // One snapshot of all processes per tick; every monitored pid is looked up in this
            // same array.
            Process[] arrProcess = Process.GetProcesses();
            string sector = Path.GetFileNameWithoutExtension(ExePath);

            // Process 목록에 Monitor Pid가 있는지 확인
            for (int i = _arrMonitor.Count - 1; i >= 0; i--)
            {
                int index = -1;
                foreach (Process p in arrProcess)
                {
                    // A process counts as still running only when both its id and its name match,
                    // since the system can give an ended process's id to an unrelated program.
                    try
                    {
                        if (_arrMonitor[i].Pid == p.Id)
                        {
                            if ( p.ProcessName.Equals(clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(sector)))
                            {
                                index = i;
                                break;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Reading a property of a process that exited after the snapshot can
                        // throw; the error is written to the console and the search goes on with
                        // the next process.
                        Console.WriteLine("Error: {0}", ex.Message);
                    }
                }

                // Not found means the run has ended: for example with ParallelMax 3 and three
                // monitored entries, one vanished pid gives Count 2 and the batch timer may then
                // start one more command.
                if (index < 0)
                {
                    index = -1;
                    for (int j = 0; j < _arrStatus.Count; j++)
                    {
                        if (_arrMonitor[i].Pid == _arrStatus[j].Pid)
                        {
                            clsProcessStatus ss = _arrStatus[j];
                        }
                    }
                    ComplatedCount++;
                    // Walking from the end lets RemoveAt drop this entry without moving the
                    // entries still to be visited.
                    _arrMonitor.RemoveAt(i);
                }
            }
        }
        // 실행 상태 갱신
        private void OnTimerMonitorStatus(Object source, ElapsedEventArgs e)
        {
            _Monitor.Enabled = false;
            SetMonitorStatus();
            // The timer is switched off before the scan and switched on again only afterwards, so
            // a slow scan never runs twice at once.
            if (!MonitorStop)
            {
                _Monitor.Enabled = true;
            }
        }

        /// <summary>
        /// 진행상황을 모니터링한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimeProcessMonitor(Object source, ElapsedEventArgs e)
        {
            _Timer.Enabled = false;

            // An outside ProcessStop turns the state to Stop, after which no branch re-enables the
            // timer and ExecDone stays false.
            if (ProcessStop)
            {
                OperationStatus = emOperationStatus.Stop;
            }

            if (OperationStatus == emOperationStatus.InOperation)
            {

                // 실행 여부를 확인해서
                // 최대 실행 가능 개수를 넘지 않는 경우 추가 실행을 한다.
                if (_arrMonitor.Count < ParallelMax)
                {
                    // Example: ParallelMax 4, one entry monitored, _iExecIndex 8 and 10 commands
                    // give cnt 3, which the next check cuts to 2, so commands 8 and 9 run; a full
                    // monitor list skips starting and waits for the next tick.
                    int cnt = ParallelMax - _arrMonitor.Count;
                    int start = _iExecIndex;
                    if (start + cnt > _arrStatus.Count) cnt = _arrStatus.Count - start;

                    // StartProcessOne waits on Execute; these cnt commands run in parallel and
                    // the next tick comes only after all of them return.
                    bool bOK = StartProcessParallel(start, cnt);

                    for (int i = 0; i < cnt; i++)
                    {
                        // The entries are added after the runs finished and their Pid was written,
                        // so SetMonitorStatus sees the real pid. These are the objects that
                        // ChangeProcessStatus put in _arrStatus; a run that failed was never
                        // processed and is not monitored.
                        if (_arrStatus[start + i].Processed)
                        {
                            _arrMonitor.Add(_arrStatus[start + i]);
                        }
                    }
                    // A run that threw stops the batch with its error kept in ErrMsg, as in the
                    // other modes.
                    if (!bOK)
                    {
                        OperationStatus = emOperationStatus.Stop;
                        return;
                    }
                    // _iExecIndex is reset by StartProcess, so each run begins at the first
                    // command.
                    _iExecIndex = start + cnt;
                }

                // 다음 실행할 인덱스가 개수보다 크거나 같으면
                // 실행을 종료한다.
                if (_iExecIndex < _arrStatus.Count)
                {
                    // ProcessStop is read again because it may have been set while the batch ran;
                    // then the timer stays off and OperationStatus is left as it was.
                    if (!ProcessStop)
                    {
                        _Timer.Enabled = true;
                    }
                }
                else
                {
                    // Here every command has been started and returned; the watcher timer keeps
                    // running on its own until MonitorStop is set.
                    ExecDone = true;
                    OperationStatus = emOperationStatus.None;
                    ProcessStop = false;
                }
            }
        }

        /// <summary>
        /// 하나의 객체를 관리하는 클래스.
        /// 프로세스 관리에서는 하나의 객체를 관리하지 않는다.
        /// </summary>
        public class clsProcessOneFunc
        {
            /// <summary>
            /// Output lines of the last Execute; empty until Execute has run.
            /// </summary>
            private List<string> _arrResult;

            public string ExePath { get; private set; } = "";
            public string Command { get; private set; } = "";
            public int Pid { get; private set; }
            public int ExitCode { get; private set; } = -1;

            public bool Redirect { get; private set; }
            public bool NoWindow { get; private set; }

            public string ErrMsg { get; private set; } = "";
            public string ErrTrace { get; private set; } = "";

            /// <summary>
            /// Before Execute this returns an empty array, never null.
            /// </summary>
            public string[] Result { get { return _arrResult.ToArray(); } }

            // 생성자/소멸자
            public clsProcessOneFunc(string sExePath, string sCommand, bool bRedirect, bool bNoWindows, bool bUseShell)
            {
                ExePath = sExePath;
                Command = sCommand;
                Redirect = bRedirect;
                NoWindow = bNoWindows;

                _arrResult = new List<string>();
            }
            ~clsProcessOneFunc()
            {
                _arrResult = null;
            }

            /// <summary>
            /// 실행을 한다.
            /// </summary>
            /// <returns></returns>
            public bool Execute()
            {
                int iPid = -1;
                int iExitCode = -1;
                string sResult = "";
                string sErrResult = "";

                bool bOK = HdfDataRead.clsProcessUtil.StartProcess(ExePath, Command, Redirect, NoWindow, out iPid, out iExitCode, out sErrResult, ref sResult);

                // Pid and ExitCode are copied even when the helper returns false, so a failed run
                // still exposes whatever the helper wrote to them.
                Pid = iPid;
                ExitCode = iExitCode;

                // 실행 결과를 리스트로 정리한다.
                string[] arrResult = sResult.Replace("\r\n", "\n").Split('\n', '\r');
                // The text was split just above: CRLF becomes LF first so a Windows line break
                // splits once, then a lone CR or LF also splits; "a\r\nb\n" becomes "a\nb\n" and
                // then three entries, "a", "b" and a trailing "".
                _arrResult = new List<string>(arrResult);

                string s = String.Format("-->Monitor PID: {0}\tCmd: {1}\tExitCode: {2}", Pid, Command, ExitCode);
                // Split returns at least one element, so index 0 exists even for empty output.
                s = String.Format("---- Result: {0}", _arrResult[0]);

                return bOK;
            }
        }

    }

    /// <summary>
    /// 대상 프로세스 상태 정보를 한번에 관리하기 위한 클래스
    /// </summary>
    public class clsProcessStatus
    {
        /// <summary>
        /// True only for entries that StartProcessOne built after a successful run.
        /// </summary>
        public bool Processed { get; protected set; }

        /// <summary>
        /// Defaults to -1 in the constructor, while SetProcessStatus passes 0 for commands not yet
        /// run.
        /// </summary>
        public int Pid { get; protected set; }

        public bool Done { get; protected set; }

        /// <summary>
        /// Starts as an empty list so Result never returns null.
        /// </summary>
        private List<string> _arrResult = new List<string>();
        public string[] Result { get { return _arrResult.ToArray(); } }

        public int Id { get; protected set; } = -1;
        public string Command { get; protected set; } = "";
        public int ExitCode { get; protected set; } = -1;

        // 생성자
        public clsProcessStatus( bool bProcess = false
                                , int iId = -1
                                , string sCommand = ""
                                , int iPid = -1
                                , bool bDone = false
                                , int iExitCode = -1
                                , string[] arrResult = null)
        {
            Processed = bProcess;

            Id = iId;
            Command = sCommand;

            Pid = iPid;
            Done = bDone;
            ExitCode = iExitCode;
            // A null array keeps the empty list from the field initializer, so Result gives an
            // empty array.
            if (arrResult != null)
            {
                _arrResult = new List<string>(arrResult);
            }
        }
        public clsProcessStatus(clsProcessStatus source)
        {
            // Copies every field; the output goes into a new list built from source.Result, which
            // is itself a fresh array.
            Processed = source.Processed;

            Id = source.Id;
            Command = source.Command;

            Pid = source.Pid;
            Done = source.Done;
            ExitCode = source.ExitCode;
            _arrResult = new List<string>(source.Result);
        }

        /// <summary>
        ///  업데이트 대상 여부와 결과를 리턴한다.
        /// </summary>
        /// <returns></returns>
        public bool CheckUpdateProcess()
        {
            bool result = false;

            // For example Pid 1234, Processed true and Done false give true; an entry from
            // SetProcessStatus with Pid 0 gives false.
            if (Pid>0 && Processed && !Done)
            {
                result = true;
            }

            return result;
        }
    }

    
}
