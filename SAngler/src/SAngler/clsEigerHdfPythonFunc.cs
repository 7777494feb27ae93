/*
 * Runs an embedded CPython runtime through Python.NET to read HDF detector parameters and frame
 * data via a "Worker" module, and converts the values it returns into .NET numbers, strings and
 * pixel arrays. The constructor starts the engine once per process and adds the import directory
 * to sys.path. GetParameters must succeed on a master file before CallMainData does anything, and
 * SetOrdersGetMainData must supply the orders it converts and batches. BeginPrc_GetMainData runs
 * that call on its own thread with a fresh queue and MainDataChecker. Received frames go through
 * GetData, which counts progress in ProcessedNum under _LockProcessed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using clsImgAggrPrj;
using Python.Runtime;

namespace SAngler
{
    /// <summary>
    /// Holds process-wide Python state (the thread-state token and a snapshot of two environment
    /// variables) next to per-run state (orders, averages, mask and coordinates). Dispose(bool)
    /// does no work; the environment snapshot is restored only by the finalizer.
    /// </summary>
    public class clsEigerHdfPythonFunc : IDisposable
    {
        /// <summary>
        /// Written by ConvGetMainData in place of any pixel value above 10^9, so such counts show
        /// up as a small negative value instead of a huge one.
        /// </summary>
        private const int VAL_OUTLIER = (-2);
        private const int VAL_MASK = (-1);

        /// <summary>
        /// Read by ConfirmPythonEngine to pick the libpython to load; its value before engine start
        /// is saved in the constructor and put back by the finalizer.
        /// </summary>
        private const string STR_ENV_VAR_PYTHONNET_PYDLL = "PYTHONNET_PYDLL";
        private const string STR_ENV_PATH = "PATH";

        /// <summary>
        /// Fallback library name, used only when PYTHONNET_PYDLL is unset or empty at the time the
        /// engine is first initialised.
        /// </summary>
        private const string STR_PYTHON_DLL = "libpython3.11.so.1.0";
        private Stopwatch _sw = null;

        /// <summary>
        /// Halved, with a floor of 1, in DoPrc_GetMainData to give the thread count for
        /// MainDataChecker.
        /// </summary>
        private int _ParallelNum = 0;
        public MainDataChecker MainChecker = null;
        private Thread _GetMainDataThread;

        /// <summary>
        /// Snapshots taken in the constructor; an unset variable is stored as "", and the finalizer
        /// then removes the variable instead of setting it.
        /// </summary>
        private string _BeforeEnvironmentalVariables = "";
        private string _BeforePath = "";
        /// <summary>
        /// Receives the values read back right after each restore in the finalizer.
        /// </summary>
        private string _CheckPath = "";
        /// <summary>
        /// Keeps the import directory only when it is non-empty; otherwise it stays "".
        /// </summary>
        private string _ImportPython = "";

        private string _WorkPath = "";

        /// <summary>
        /// The checker last handed to CallMainData.
        /// </summary>
        private MainDataChecker _Checker = null;
        /// <summary>
        /// Passed with the RecieveMainData queue into each new MainDataChecker, so both sides share
        /// one lock object for that queue.
        /// </summary>
        private object _Lock = new object();
        public object Lock { get; set; } = new object();
        private System.Timers.Timer _Tim;

        /// <summary>
        /// Bit flags from SetOutputPath; IsOutputUnit tests single OutputUnit bits against them.
        /// </summary>
        private int _OutputUnit = 0;

        /// <summary>
        /// Set only by GetParameters; CallMainData does nothing while this is false.
        /// </summary>
        public bool IsMasterFile { get; private set; } = false;
        /// <summary>
        /// Replaced with a new empty queue at the start of every DoPrc_GetMainData run and handed
        /// to that run's MainDataChecker.
        /// </summary>
        public Queue<stRecieveMainData> RecieveMainData { get; set; }
        public bool LockRecieve { get; set; } = false;
        /// <summary>
        /// Incremented under _LockProcessed by GetData and AddCountProcessedNum, and reset to 0 by
        /// BeginPrc_GetMainData before the worker thread starts.
        /// </summary>
        public int ProcessedNum { get; private set; } = 0;
        public bool Finish { get; private set; } = false;
        /// <summary>
        /// False from BeginPrc_GetMainData until CallMainData has returned on the worker thread.
        /// </summary>
        public bool CallbackEnd { get; private set; } = false;
        public bool OnPrc_GetMainData { get; private set; } = false;

        /// <summary>
        /// Lock guarding the ProcessedNum increments, which can come from more than one thread.
        /// </summary>
        public object _LockProcessed { get; private set; } = new object();
        private string _OutputTextPath = "";
        private string _OutputImagePath = "";

        public emResultState ResultState { get; private set; } = emResultState.None;

        /// <summary>
        /// One clsEigerMultiData per AverageId, built by SetMultiData and emptied whenever new
        /// orders are set.
        /// </summary>
        public List<clsEigerMultiData> EigerAverage = new List<clsEigerMultiData>();

        /// <summary>
        /// Array copy made by SetOrdersGetMainData; the elements are the caller's order objects,
        /// not copies. GetOrder searches it by Id.
        /// </summary>
        public clsEigerHdfOrder[] Orders { get; private set; } = null;
        /// <summary>
        /// Set once: SetClass ignores further values after the first value other than None.
        /// </summary>
        public emProcessClass PrcClass { get; private set; } = emProcessClass.None;
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        private Thread GetParametersThread;
        private Thread GetMainDataThread;

        /// <summary>
        /// Token returned by BeginAllowThreads when this instance initialised the engine; stays
        /// zero when the engine was already running.
        /// </summary>
        private IntPtr _threadState = IntPtr.Zero;
        private IntPtr _gilState = IntPtr.Zero;

        public bool OnPrc_GetParameters = false;

        /// <summary>
        /// Deep per-row copies from SetCoordinateData and SetMaskData, so later changes to the
        /// caller's arrays do not reach them.
        /// </summary>
        private Point[][] _CoordinateData = null;
        private int[][] _MaskData = null;

        private double _PxPitch = 0;
        private stAveragingInfo _AveInfo = new stAveragingInfo();

        private clsConfig _cConf = null;
        private bool _Debug = false;


        /// <summary>
        /// Python is initialised here on first use, then the GIL is taken. The import directory
        /// is appended to sys.path so that "Worker" can be imported later.
        /// </summary>
        public clsEigerHdfPythonFunc(string sImportPy, int iParallelNum, bool bDebug)
        {
            // An empty path leaves _ImportPython as "", but the same value is still appended to
            // sys.path below.
            if (sImportPy.Length > 0)
            {
                _ImportPython = sImportPy;
            }

            _ParallelNum = iParallelNum;

            _Debug = bDebug;

            // Saved before ConfirmPythonEngine can start the engine, so the finalizer can return
            // both variables to their values before construction; null becomes "".
            _BeforeEnvironmentalVariables = Environment.GetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL) ?? "";
            _BeforePath = Environment.GetEnvironmentVariable(STR_ENV_PATH) ?? "";
            // The engine must be running before Py.GIL() can be taken; ConfirmPythonEngine also
            // releases the initialising thread's GIL so the acquire below, and later ones from
            // other threads, can succeed.
            ConfirmPythonEngine();

            using (Py.GIL())
            {
                dynamic sys = Py.Import("sys");
                // Makes the "Worker" module in this directory importable by GetParameters and
                // CallMainData. The append happens on every construction, so repeated instances
                // add the path again.
                sys.path.append(sImportPy);
                string sPythonVer = string.Format("Python Ver:{0}", sys.version);
            }
        }

        /// <summary>
        /// Dispose(true) does no work here, and SuppressFinalize stops the finalizer, so after
        /// Dispose the environment variables are left as they are instead of being restored.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
        }

        /// <summary>
        /// Restores PYTHONNET_PYDLL and PATH to the constructor's snapshot. An empty snapshot
        /// passes null, which deletes the variable from the process environment.
        /// </summary>
        ~clsEigerHdfPythonFunc()
        {
            if (_BeforeEnvironmentalVariables.Length > 0)
            {
                Environment.SetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL, _BeforeEnvironmentalVariables);
            }
            else
            {
                Environment.SetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL, null);
            }
            _CheckPath = Environment.GetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL);

            if (_BeforePath.Length > 0)
            {
                Environment.SetEnvironmentVariable(STR_ENV_PATH, _BeforePath);
            }
            else
            {
                Environment.SetEnvironmentVariable(STR_ENV_PATH, null);
            }
            _CheckPath = Environment.GetEnvironmentVariable(STR_ENV_PATH);

            Dispose(false);
        }

        /// <summary>
        /// First value other than None wins. Example: SetClass(A) then SetClass(B) leaves A;
        /// SetClass(None) first leaves the slot open.
        /// </summary>
        public void SetClass(emProcessClass emClass)
        {
            if (PrcClass == emProcessClass.None)
            {
                PrcClass = emClass;
            }
        }

        /// <summary>
        /// Copies row by row, keeping ragged row lengths. A null argument keeps the previously
        /// stored mask.
        /// </summary>
        public void SetMaskData(int[][] arrMask)
        {
            if (arrMask != null)
            {
                _MaskData = new int[arrMask.Length][];
                for (int y = 0; y < arrMask.Length; y++)
                {
                    _MaskData[y] = new int[arrMask[y].Length];
                    Array.Copy(arrMask[y], _MaskData[y], arrMask[y].Length);
                }
            }
        }

        /// <summary>
        /// Same per-row copy as SetMaskData; null keeps the previous coordinates.
        /// </summary>
        public void SetCoordinateData(Point[][] arrCoord)
        {
            if (arrCoord != null)
            {
                _CoordinateData = new Point[arrCoord.Length][];
                for (int y = 0; y < arrCoord.Length; y++)
                {
                    _CoordinateData[y] = new Point[arrCoord[y].Length];
                    Array.Copy(arrCoord[y], _CoordinateData[y], arrCoord[y].Length);
                }
            }
        }

        public void SetPxPitch(double dPxPitch)
        {
            _PxPitch = dPxPitch;
        }

        public void SetAveragingInfo(stAveragingInfo stAve)
        {
            _AveInfo = stAve;
        }

        public void SetConfig(clsConfig cConf)
        {
            _cConf = cConf;
        }

        /// <summary>
        /// Prepends each non-empty path not already on PATH, for this process only. Each one is
        /// inserted at the front, so later arguments end up first. Example: PATH "a:b",
        /// AddEnvPath("c","d") gives "d:c:a:b".
        /// </summary>
        private void AddEnvPath(params string[] paths)
        {
            var envPaths = Environment.GetEnvironmentVariable(STR_ENV_PATH).Split(Path.PathSeparator).ToList();
            foreach (var path in paths)
            {
                if (path.Length > 0 && !envPaths.Contains(path))
                {
                    envPaths.Insert(0, path);
                }
            }
            Environment.SetEnvironmentVariable(STR_ENV_PATH, string.Join(Path.PathSeparator.ToString(), envPaths), EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Clears the averages as well as the orders, so results from an earlier run cannot merge
        /// into the new one. A null argument leaves Orders null.
        /// </summary>
        public void SetOrdersGetMainData(clsEigerHdfOrder[] arrOrders)
        {
            Orders = null;
            EigerAverage.Clear();

            if (arrOrders != null)
            {
                Orders = new clsEigerHdfOrder[arrOrders.Length];
                Array.Copy(arrOrders, Orders, arrOrders.Length);
            }
        }

        /// <summary>
        /// Flattens one order into the struct form sent to Python: one stEigerFileInfo per file,
        /// each carrying the order Id and its datalists with their own copies of the index arrays.
        /// </summary>
        private stMainOrder ConvStOrder(clsEigerHdfOrder cOrder)
        {
            List<stEigerFileInfo> listInfos = new List<stEigerFileInfo>();

            List<stDatalistInfo> listDatalists = new List<stDatalistInfo>();

            for (int i = 0; i < cOrder.Order.Files.Length; i++)
            {
                var stEigerInfo = new stEigerFileInfo();

                stEigerInfo.Id = cOrder.Id;
                stEigerInfo.File = cOrder.Order.Files[i].File;
                // The list is reused across files; without this clear, a file's datalists would
                // also include those of every earlier file.
                listDatalists.Clear();

                for (int t = 0; t < cOrder.Order.Files[i].Datalists.Length; t++)
                {
                    stDatalistInfo stListInfo = new stDatalistInfo();

                    stListInfo.Id = cOrder.Id;
                    stListInfo.DatalistIndex = cOrder.Order.Files[i].Datalists[t].DatalistIndex;
                    stListInfo.Datalist = cOrder.Order.Files[i].Datalists[t].Datalist;

                    stListInfo.Indexes = new int[cOrder.Order.Files[i].Datalists[t].Indexes.Length];
                    Array.Copy(cOrder.Order.Files[i].Datalists[t].Indexes, stListInfo.Indexes, cOrder.Order.Files[i].Datalists[t].Indexes.Length);

                    listDatalists.Add(stListInfo);
                }

                stEigerInfo.Datalists = new stDatalistInfo[listDatalists.Count];
                // The array is filled from a ToArray snapshot, so clearing the list for the next
                // file leaves this file's datalists intact.
                Array.Copy(listDatalists.ToArray(), stEigerInfo.Datalists, listDatalists.Count);

                listInfos.Add(stEigerInfo);
            }

            return new stMainOrder(cOrder.Id, listInfos.ToArray());
        }

        /// <summary>
        /// Converts the orders one by one, keeping their positions in the array.
        /// </summary>
        private stMainOrder[] ConvStOrders(clsEigerHdfOrder[] arrOrders)
        {
            List<stMainOrder> listOrders = new List<stMainOrder>();

            for (int i = 0; i < arrOrders.Length; i++)
            {
                var order = ConvStOrder(arrOrders[i]);
                listOrders.Add(order);
            }

            return listOrders.ToArray();
        }

        /// <summary>
        /// Returns false with ErrMsg set when the file is missing, is not a master file, or reports
        /// a non-positive width or height. retParam is replaced only on success.
        /// Worker.GetHdfParameters must return at least 34 values at fixed positions.
        /// </summary>
        public bool GetParameters(string sHdfFile, ref clsEigerHdfParameter retParam)
        {
            // Clears the messages of any earlier call, so they describe only this one.
            ErrMsg = "";
            ErrTrace = "";
            bool bDone = true;

            if (!clsCommonUtil.chkFileExists(sHdfFile))
            {
                this.ErrMsg = "- This file is not exists.";
                bDone = false;
                return bDone;
            }

            using (Py.GIL())
            {
                dynamic script = Py.Import("Worker");

                using (Py.CreateScope())
                {
                    // Reset before the check, so any failure below leaves it false, which also
                    // blocks CallMainData.
                    this.IsMasterFile = false;
                    // Parsed through its text; any value whose text parses to an integer greater
                    // than zero marks a master file.
                    object retIsMasterFile = script.IsMasterFile(sHdfFile);
                    int iRet_IsMasterFile = CastNum<int>(retIsMasterFile);
                    if (iRet_IsMasterFile > 0)
                    {
                        this.IsMasterFile = true;
                    }

                    if (this.IsMasterFile)
                    {
                        stDatalist[] arrOutputDatalist = null;
                        int[] arriParallelNum = null;
                        double dHighTimeRes = 0;
                        double dFrames = 0;
                        double dExposureTime = 0;
                        int iDetectorDistance = 0;
                        int iOmegaStart = 0;
                        double dOmegaStep = 0;
                        string sPhiStart = "";
                        int iPhiEnd = 0;
                        string sSerialNumber = "";
                        long lLapTime = 0;
                        string sEigerConf = "";
                        string sSoftwareVersion = "";
                        double dWaveLength = 0;
                        double dThreshold = 0;
                        int iCompression = 0;
                        int iBitDepth = 0;
                        long lCountCutoff = 0;
                        double dPixelSize = 0;
                        string sSensorMaterial = "";
                        string sSensorName = "";
                        int iWidth = 0;
                        int iHeight = 0;
                        double dAngleIncrement = 0;
                        string sDetectorDescription = "";
                        double dPhiStart = 0;
                        double dPhiIncrement = 0;
                        int iMatrixDepth = 0;
                        string sDetectorType = "";
                        double dBeamCenterX = 0;
                        double dBeamCenterY = 0;
                        double dDistance = 0;
                        double dThresholdEnergy = 0;

                        var retList = new List<object>();

                        var ret_Params = script.GetHdfParameters(sHdfFile);
                        retList.AddRange((object[])ret_Params);

                        // Position 0 holds the datalist names and position 1 the parallel numbers;
                        // width and height sit at 22 and 23 and are read first, because they
                        // decide whether the rest is read.
                        string[] arrOutputDatalists = CastDatalists(retList[0]);
                        arriParallelNum = CastNumArr<int>(retList[1]);
                        iWidth = CastNum<int>(retList[22]);
                        iHeight = CastNum<int>(retList[23]);

                        // Both sizes must be positive; otherwise none of the other fields are read
                        // and the call fails with the detector message.
                        if (iWidth > 0 && iHeight > 0)
                        {
                            dHighTimeRes = CastNum<double>(retList[2]);
                            dFrames = CastNum<double>(retList[3]);
                            dExposureTime = CastNum<double>(retList[4]);
                            iDetectorDistance = CastNum<int>(retList[5]);
                            iOmegaStart = CastNum<int>(retList[6]);
                            dOmegaStep = CastNum<double>(retList[7]);
                            // Text fields such as this one come back as sequences of byte values
                            // and are decoded by CastString.
                            sPhiStart = CastString(retList[8]);
                            iPhiEnd = CastNum<int>(retList[9]);
                            sSerialNumber = CastString(retList[10]);
                            lLapTime = CastNum<long>(retList[11]);
                            sEigerConf = CastString(retList[12]);
                            sSoftwareVersion = CastString(retList[13]);
                            dWaveLength = CastNum<double>(retList[14]);
                            dThreshold = CastNum<double>(retList[15]);
                            iCompression = CastNum<int>(retList[16]);
                            iBitDepth = CastNum<int>(retList[17]);
                            lCountCutoff = CastNum<long>(retList[18]);
                            dPixelSize = CastNum<double>(retList[19]);
                            sSensorMaterial = CastString(retList[20]);
                            sSensorName = CastString(retList[21]);
                            dAngleIncrement = CastNum<double>(retList[24]);
                            sDetectorDescription = CastString(retList[25]);
                            dPhiStart = CastNum<double>(retList[26]);
                            dPhiIncrement = CastNum<double>(retList[27]);
                            iMatrixDepth = CastNum<int>(retList[28]);
                            sDetectorType = CastString(retList[29]);
                            dBeamCenterX = CastNum<double>(retList[30]);
                            dBeamCenterY = CastNum<double>(retList[31]);
                            dDistance = CastNum<double>(retList[32]);
                            dThresholdEnergy = CastNum<double>(retList[33]);

                            arrOutputDatalist = new stDatalist[arrOutputDatalists.Length];

                            for (int i = 0; i < arrOutputDatalists.Length; i++)
                            {
                                // For each datalist name, Worker.GetDataNum returns at least three
                                // numbers: count at position 0, maximum at 1 and minimum at 2.
                                var arrDataNum = script.GetDataNum(sHdfFile, arrOutputDatalists[i]);
                                var retData = new List<object>();
                                retData.AddRange((object[])arrDataNum);

                                int lNum = CastNum<int>(retData[0]);
                                int lMax = CastNum<int>(retData[1]);
                                int lMin = CastNum<int>(retData[2]);

                                arrOutputDatalist[i].Name = arrOutputDatalists[i];
                                arrOutputDatalist[i].Value = lNum;
                                arrOutputDatalist[i].High = lMax;
                                arrOutputDatalist[i].Low = lMin;
                            }

                            retParam = new clsEigerHdfParameter();
                            retParam.SetParameter(sHdfFile, arrOutputDatalist, arriParallelNum, dHighTimeRes, dFrames, dExposureTime, iDetectorDistance, iOmegaStart, dOmegaStep, sPhiStart, iPhiEnd, sSerialNumber, lLapTime, sEigerConf, sSoftwareVersion, dWaveLength, dThreshold, iCompression, iBitDepth, lCountCutoff, dPixelSize, sSensorMaterial, sSensorName, iWidth, iHeight
                                , dAngleIncrement, sDetectorDescription, dPhiStart, dPhiIncrement, iMatrixDepth, sDetectorType, dBeamCenterX, dBeamCenterY, dDistance, dThresholdEnergy);
                        }
                        else
                        {
                            this.ErrMsg = "- Failed to acquire detector information.";
                            bDone = false;
                        }
                    }
                    else
                    {
                        this.ErrMsg = "- This file is not master file.";
                        bDone = false;
                    }
                }
            }

            return bDone;
        }

        /// <summary>
        /// Converts Orders and splits them into batches. Up to 25 orders go as one batch; more go
        /// in chunks of 50 with a shorter last chunk. Examples: 25 gives [25], 30 gives [30], 120
        /// gives [50, 50, 20]. The batches, total count, frame size, parallel limit and the checker
        /// are then passed to Worker.StartThread. The call needs Orders set and returns only when
        /// StartThread returns.
        /// </summary>
        public void CallMainData(int iWidth, int iHeight, ref MainDataChecker checker)
        {
            if (this.IsMasterFile)
            {
                _Checker = checker;

                this.Finish = false;

                var arrOrders = ConvStOrders(Orders);

                List<stMainOrder[]> listOrders = new List<stMainOrder[]>();

                if (arrOrders.Length <= 25)
                {
                    listOrders.Add(arrOrders);
                }
                else
                {
                    var devOrders = new List<stMainOrder[]>();

                    for (int i = 0; i < arrOrders.Length; i += 50)
                    {
                        stMainOrder[] stOrdersNum = null;

                        // A chunk is full only when orders remain past it; otherwise the remainder
                        // is taken. Example with 100 orders: i=0 copies 50, and i=50 copies the
                        // remaining 50.
                        if (i + 50 < arrOrders.Length)
                        {
                            stOrdersNum = new stMainOrder[50];
                            Array.Copy(arrOrders, i, stOrdersNum, 0, 50);
                        }
                        else if (i + 50 >= arrOrders.Length)
                        {
                            int iNum = arrOrders.Length - i;
                            stOrdersNum = new stMainOrder[iNum];
                            Array.Copy(arrOrders, i, stOrdersNum, 0, iNum);
                        }

                        listOrders.Add(stOrdersNum);
                    }
                }

                using (Py.GIL())
                {
                    dynamic script = Py.Import("Worker");
                    using (Py.CreateScope())
                    {
                        string scope = "";

                        // Wraps the .NET checker as a Python object, so Worker works on this same
                        // MainDataChecker and its queue.
                        var pyInput_Checker = checker.ToPython();

                        script.StartThread(listOrders.ToArray(), arrOrders.Length, iWidth, iHeight, scope, checker.ParallelMax, pyInput_Checker);
                    }
                }
            }
        }

        /// <summary>
        /// Empty strings leave the paths as ""; iUnit replaces the stored output bits in full.
        /// </summary>
        public void SetOutputPath(string sImagePath, string sTextPath, int iUnit)
        {
            _OutputImagePath = "";
            _OutputTextPath = "";
            _OutputUnit = iUnit;

            if (sImagePath.Length > 0)
            {
                _OutputImagePath = sImagePath;
            }

            if (sTextPath.Length > 0)
            {
                _OutputTextPath = sTextPath;
            }
        }

        /// <summary>
        /// Copies the frame into clsImgData (width from the first row, so at least one row is
        /// needed) and sets its max and min. Each non-null coordinate set is then aggregated as
        /// region i+1 over the same image and mask. Entries whose SetAggregateDist call fails are
        /// dropped, and an empty array is returned when every kept average is 0.
        /// </summary>
        private clsAggregateData[] GetAggregateData(double[][] arrData, int[][] arrMask, Point[][] arrCoord, int iItemNum, bool bSubThreshold, double dSignificant)
        {
            List<clsAggregateData> listAggregateData = new List<clsAggregateData>();
            List<string> listOutputResult = new List<string>();

            clsImgData clsImage = new clsImgData();
            clsImage.Width = arrData[0].Length;
            clsImage.Height = arrData.Length;
            clsImage.arrData = new double[arrData.Length][];
            for (int y = 0; y < arrData.Length; y++)
            {
                clsImage.arrData[y] = new double[arrData[y].Length];
                Array.Copy(arrData[y], clsImage.arrData[y], arrData[y].Length);
            }

            clsImage.setDataMaxMin();

            string sRetOutput = "";

            for (int i = 0; i < arrCoord.Length; i++)
            {
                Point[] arrPoint = arrCoord[i];

                if (arrPoint != null)
                {
                    sRetOutput = "";

                    string sFilePath = "";
                    string sOutputDataFilePath = "";

                    clsAggregateData info = new clsAggregateData();
                    // Region numbers follow positions in arrCoord, including skipped nulls.
                    // Example: [a, null, b] gives regions 1 and 3.
                    if (info.SetAggregateDist(clsImage, arrPoint, arrMask, i + 1, iItemNum, 0, dSignificant, bSubThreshold, ref sRetOutput, ref sFilePath, ref sOutputDataFilePath))
                    {
                        listAggregateData.Add(info);
                    }

                    info = null;

                    if (sRetOutput.Length > 0)
                    {
                        listOutputResult.Add(sRetOutput);
                    }
                }
            }


            // Counts regions with a non-zero average. Example: averages 0 and 5 give 1, and both
            // regions are kept; averages 0 and 0 give 0.
            int iChkValue = 0;
            for (int i = 0; i < listAggregateData.Count; i++)
            {
                if (listAggregateData[i].Average != 0)
                {
                    iChkValue++;
                }
            }

            // Locationまたは領域はあるが、取得した平均値は0しかなかった場合
            if (iChkValue == 0)
            {
                listAggregateData.Clear();
            }

            return listAggregateData.ToArray();
        }

        /// <summary>
        /// Groups frames by AverageId: the first frame for an id creates a clsEigerMultiData, and
        /// later ones are added to it with AddData. Returns false only for a null order.
        /// </summary>
        public bool SetMultiData(clsEigerHdfOrder cOrder, double[][] arrData)
        {
            bool bRet = false;

            if (cOrder != null)
            {
                // The empty-list branch does the same as the id-not-found branch below.
                if (EigerAverage.Count == 0)
                {
                    clsEigerMultiData multidata = new clsEigerMultiData(cOrder.AverageId, cOrder, arrData);
                    EigerAverage.Add(multidata);
                    bRet = true;
                }
                else
                {
                    int iIndex = -1;
                    for (int i = 0; i < EigerAverage.Count; i++)
                    {
                        if (EigerAverage[i].Id == cOrder.AverageId)
                        {
                            var ins = EigerAverage[i];
                            ins.AddData(cOrder.AverageId, cOrder, arrData);

                            // The updated entry goes back at the same index, so the list order
                            // stays as it was.
                            EigerAverage.RemoveAt(i);
                            EigerAverage.Insert(i, ins);

                            iIndex = i;

                            break;
                        }
                    }

                    if (iIndex < 0)
                    {
                        clsEigerMultiData multidata = new clsEigerMultiData(cOrder.AverageId, cOrder, arrData);
                        EigerAverage.Add(multidata);
                        bRet = true;
                    }
                    else
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns null when no order has st.Id. ProcessedNum is still counted, so every received
        /// item adds to progress whether or not it matched.
        /// </summary>
        public double[][] GetData(stRecieveMainData st)
        {
            double[][] arrData = null;
            clsEigerHdfOrder cOrder = GetOrder(st.Id);

            if (cOrder != null)
            {
                arrData = ConvGetMainData(st);

                int iItemNum = GetItemNum(cOrder.Order);
            }

            lock (_LockProcessed)
            {
                ProcessedNum++;
            }

            return arrData;
        }

        /// <summary>
        /// Counts an item that was handled without going through GetData, under the same lock.
        /// </summary>
        public void AddCountProcessedNum()
        {
            lock (_LockProcessed)
            {
                ProcessedNum++;
            }
        }

        public void FuncOutput(stRecieveMainData st)
        {
        }

        /// <summary>
        /// Linear search that returns the first order with a matching Id, or null when none
        /// matches.
        /// </summary>
        public clsEigerHdfOrder GetOrder(int iId)
        {
            clsEigerHdfOrder retOrder = null;
            for (int i = 0; i < Orders.Length; i++)
            {
                if (Orders[i].Id == iId)
                {
                    retOrder = Orders[i];
                    break;
                }
            }

            return retOrder;
        }

        /// <summary>
        /// Builds "&lt;name&gt;[&lt;tags&gt;&lt;suffixes&gt;]", where the tags come from
        /// GetTagHeader. Bit 2 is tested before bit 4, so a unit of 6 adds only "_average".
        /// Example: tags "2(1-3)", mask on, unit 2 gives "&lt;name&gt;[2(1-3)_masked_average]".
        /// </summary>
        private string GetFileHeaderToOrder(bool bIsMask, bool bIsNormalize, int iProcessUnit, stEigerFileInfo stFile)
        {
            string sFile = clsCommonUtil.getFileNameWithoutExtension(stFile.File);
            string sFileWithDatalists = GetTagHeader(stFile.Datalists);

            if (bIsMask)
            {
                sFileWithDatalists += "_masked";
            }

            if ((iProcessUnit & 2) > 0)
            {
                sFileWithDatalists += "_average";
            }
            else if ((iProcessUnit & 4) > 0)
            {
                sFileWithDatalists += "_total";
            }

            if (bIsNormalize)
            {
                sFileWithDatalists += "_normalize";
            }

            string sBaseNameHeader = string.Format("{0}[{1}]", sFile, sFileWithDatalists);

            return sBaseNameHeader;
        }

        /// <summary>
        /// True when any bit of emUnit is also set in _OutputUnit.
        /// </summary>
        private bool IsOutputUnit(OutputUnit emUnit)
        {
            bool bRet = false;

            if ((_OutputUnit & (int)emUnit) != 0)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Reads st.Data as [row, column] and parses each element through its text to long. Width
        /// or height of 0 or less returns null. Values above 10^9 become VAL_OUTLIER. Example:
        /// 2000000000 becomes -2, while exactly 1000000000 is kept.
        /// </summary>
        public double[][] ConvGetMainData(stRecieveMainData st)
        {
            double[][] arrData = null;

            object element = null;

            if ((st.Width > 0) && (st.Height > 0))
            {
                arrData = new double[st.Height][];

                for (int y = 0; y < st.Height; y++)
                {
                    arrData[y] = new double[st.Width];

                    for (int x = 0; x < st.Width; x++)
                    {
                        element = st.Data[y, x];
                        long ret = CastNum<long>(element);
                        arrData[y][x] = ret;

                        if (arrData[y][x] > Math.Pow(10, 9))
                        {
                            arrData[y][x] = (int)VAL_OUTLIER;
                        }
                    }
                }
            }

            return arrData;
        }

        /// <summary>
        /// Joins "file-part" blocks with "_". In each block, slashes in datalist names become "_"
        /// and datalists without indexes are skipped. Example: file a.h5, datalist "entry/data",
        /// indexes {3,1,2} gives "&lt;a&gt;-entry_data-1-3". GetIndexStr sorts each Indexes array
        /// in place, so the order's arrays are reordered as a side effect.
        /// </summary>
        private string GetSaveFileHeader(stMainOrder stOrder)
        {
            string sFileHeader = "";

            for (int i=0; i<stOrder.Files.Length; i++)
            {
                string sFileWithDatalists = "";
                for (int t = 0; t < stOrder.Files[i].Datalists.Length; t++)
                {
                    if (stOrder.Files[i].Datalists[t].Indexes.Length > 0)
                    {
                        string sIndexs = GetIndexStr(stOrder.Files[i].Datalists[t].Indexes);
                        string sFileNameWithDatalist = string.Format("{0}-{1}", stOrder.Files[i].Datalists[t].Datalist.Replace("/", "_"), sIndexs);

                        if (sFileWithDatalists.Length > 0)
                        {
                            sFileWithDatalists += "_";
                        }
                        sFileWithDatalists += sFileNameWithDatalist;
                    }
                }
                if (sFileHeader.Length > 0)
                {
                    sFileHeader += "_";
                }
                sFileHeader += string.Format("{0}-{1}", clsCommonUtil.getFileNameWithoutExtension(stOrder.Files[i].File), sFileWithDatalists);
            }

            return sFileHeader;
        }

        /// <summary>
        /// Each datalist with indexes adds "name(indexes) " with a trailing space, and each suffix
        /// starts with a space. Example: "d" with {5}, mask on, unit 4, normalize on gives "d(5)
        /// masked total normalize".
        /// </summary>
        public string GetTagName(bool bIsMask, bool bIsNormalize, int iProcessUnit, stDatalistInfo[] arrDatalists)
        {
            string strTagName = "";
            for (int i = 0; i < arrDatalists.Length; i++)
            {
                if (arrDatalists[i].Indexes.Length > 0)
                {
                    string strDatalist = arrDatalists[i].Datalist;
                    string sIndexs = GetIndexStr(arrDatalists[i].Indexes);
                    string strFormat = string.Format("{0}({1}) ", strDatalist, sIndexs);
                    strTagName += strFormat;
                }
            }

            if (bIsMask)
            {
                strTagName += " masked";
            }

            if ((iProcessUnit & 2) > 0)
            {
                strTagName += " average";
            }
            else if ((iProcessUnit & 4) > 0)
            {
                strTagName += " total";
            }

            if (bIsNormalize)
            {
                strTagName += " normalize";
            }

            return strTagName;
        }

        /// <summary>
        /// Uses the numeric DatalistIndex instead of the name, with no separator between entries.
        /// Example: index 0 with {1,2} and index 3 with {7} gives "0(1-2)3(7)".
        /// </summary>
        private string GetTagHeader(stDatalistInfo[] arrInfos)
        {
            string sTag = "";

            for (int i = 0; i < arrInfos.Length; i++)
            {
                if (arrInfos[i].Indexes.Length > 0)
                {
                    string strDatalist = string.Format("{0}", arrInfos[i].DatalistIndex);
                    string sIndexs = GetIndexStr(arrInfos[i].Indexes);
                    string strList = string.Format("{0}({1})", strDatalist, sIndexs);
                    sTag += strList;
                }
            }

            return sTag;
        }

        /// <summary>
        /// Sorts the caller's array in place with LogicalStringComparer, then merges runs where
        /// each value is one more than the one before it into "first-last" and joins groups with
        /// "_". Example: {1,2,3,5,7,8} gives "1", "1-", then 5 closes the run as "1-3_5", then
        /// "_7", "-", and the final check appends 8 to give "1-3_5_7-8". Duplicates stay separate:
        /// {2,2} gives "2_2".
        /// </summary>
        private string GetIndexStr(int[] arrIndexes)
        {
            string strIndexs = "";

            Array.Sort(arrIndexes, new LogicalStringComparer());

            int iPrevIndex = -1;
            for (int i = 0; i < arrIndexes.Length; i++)
            {
                if (i == 0)
                {
                    strIndexs = arrIndexes[0].ToString();
                }
                else if (iPrevIndex + 1 == arrIndexes[i])
                {
                    if (!strIndexs.Substring(strIndexs.Length - 1).Equals("-"))
                    {
                        strIndexs += "-";
                    }
                }
                else
                {
                    if (strIndexs.Substring(strIndexs.Length - 1).Equals("-"))
                    {
                        strIndexs += arrIndexes[i - 1].ToString();
                    }

                    strIndexs += "_" + arrIndexes[i].ToString();
                }

                iPrevIndex = arrIndexes[i];
            }

            if (strIndexs.Substring(strIndexs.Length - 1).Equals("-"))
            {
                strIndexs += arrIndexes[arrIndexes.Length - 1].ToString();
            }

            return strIndexs;
        }

        /// <summary>
        /// Acts only the first time in the process; when another instance already started the
        /// engine, nothing changes and _threadState stays zero.
        /// </summary>
        private void ConfirmPythonEngine()
        {
            if (!PythonEngine.IsInitialized)
            {
                // libpython は PYTHONNET_PYDLL から（無ければ STR_PYTHON_DLL）
                string sPyDll = Environment.GetEnvironmentVariable(STR_ENV_VAR_PYTHONNET_PYDLL);
                // The library must be chosen before Initialize, because the native library is
                // loaded during initialisation.
                Runtime.PythonDLL = string.IsNullOrEmpty(sPyDll) ? STR_PYTHON_DLL : sPyDll;
                PythonEngine.Initialize();
                // 初期化したスレッドの GIL を放し、どのスレッドからも Py.GIL() で取れるようにする
                _threadState = PythonEngine.BeginAllowThreads();
            }
        }

        /// <summary>
        /// Expects an object array whose elements are all strings; each one is cast directly,
        /// keeping its position.
        /// </summary>
        private string[] CastDatalists(object arrObj)
        {
            List<string> listStr = new List<string>();

            List<object> list_Datalists = new List<object>();
            list_Datalists.AddRange((object[])arrObj);

            for (int i = 0; i < (int)list_Datalists.Count; i++)
            {
                listStr.Add((string)list_Datalists[i]);
            }

            return listStr.ToArray();
        }

        /// <summary>
        /// The value arrives as a sequence of integers, one per byte. They are joined into bytes
        /// and decoded as UTF-8. Example: [72, 105] gives "Hi". An element outside 0–255 makes
        /// Convert.ToByte throw.
        /// </summary>
        private string CastString(object arrObj)
        {
            List<byte> listByte = new List<byte>();

            List<object> list_Chars = new List<object>();
            list_Chars.AddRange((object[])arrObj);

            for (int i = 0; i < (int)list_Chars.Count; i++)
            {
                listByte.Add(Convert.ToByte((int)list_Chars[i]));
            }

            return Encoding.GetEncoding("UTF-8").GetString(listByte.ToArray());
        }

        /// <summary>
        /// Converts through the object's text with the Parse method of T. Example: a value whose
        /// text is "12" gives 12 for int; text "3.5" makes Int32.Parse throw. A type not listed,
        /// such as byte, returns default(T).
        /// </summary>
        private T CastNum<T>(object obj)
        {
            var type = typeof(T);

            if (type == typeof(int))
            {
                return (T)(object)Int32.Parse(obj.ToString());
            }
            else if (type == typeof(short))
            {
                return (T)(object)Int16.Parse(obj.ToString());
            }
            else if (type == typeof(long))
            {
                return (T)(object)Int64.Parse(obj.ToString());
            }
            else if (type == typeof(ulong))
            {
                return (T)(object)UInt64.Parse(obj.ToString());
            }
            else if (type == typeof(double))
            {
                return (T)(object)Double.Parse(obj.ToString());
            }
            else if (type == typeof(float))
            {
                return (T)(object)float.Parse(obj.ToString());
            }

            return default(T);
        }

        /// <summary>
        /// Converts each element of an object array with CastNum, keeping their order.
        /// </summary>
        private T[] CastNumArr<T>(object arrObj)
        {
            List<object> listDyn = new List<object>();
            listDyn.AddRange((object[])arrObj);

            List<T> listCast = new List<T>();
            for (int i = 0; i < listDyn.Count; i++)
            {
                listCast.Add(CastNum<T>(listDyn[i]));
            }

            return listCast.ToArray();
        }

        /// <summary>
        /// Reads a flat row-major sequence: element (x, y) sits at y*width+x, so with width 3 the
        /// point (1, 2) is index 7. Each element is parsed to long first and then converted again
        /// to T through its text.
        /// </summary>
        private T[][] CastNumPolyArr<T>(dynamic dyn, int width, int height)
        {
            T[][] arrData = new T[height][];
            object element = null;

            for (int y = 0; y < height; y++)
            {
                arrData[y] = new T[width];

                for (int x = 0; x < width; x++)
                {
                    int iPos = y * width + x;

                    element = dyn[iPos];
                    long ret = CastNum<long>(element);
                    arrData[y][x] = CastNum<T>(ret);
                }
            }

            return arrData;
        }

        /// <summary>
        /// Total index count across datalists. Example: index arrays [1,2] and [5] give 3.
        /// </summary>
        public int GetIndexNum(stDatalistInfo[] arrInfo)
        {
            int iRet = 0;

            for (int d = 0; d < arrInfo.Length; d++)
            {
                iRet += arrInfo[d].Indexes.Length;
            }

            return iRet;
        }

        /// <summary>
        /// Same count across every file's datalists; null Files gives 0.
        /// </summary>
        private int GetItemNum(stMainOrder stOrder)
        {
            int iRet = 0;

            if (stOrder.Files != null)
            {
                for (int i = 0; i < stOrder.Files.Length; i++)
                {
                    for (int t = 0; t < stOrder.Files[i].Datalists.Length; t++)
                    {
                        iRet += stOrder.Files[i].Datalists[t].Indexes.Length;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Starts a run only when no worker thread is held; a call made while one is running is
        /// ignored. Width and height travel to the thread as an int[2].
        /// </summary>
        public void BeginPrc_GetMainData(int iWidth, int iHeight, string sWorkPath)
        {
            if (GetMainDataThread == null)
            {
                this.CallbackEnd = false;

                ProcessedNum = 0;

                int[] arrInt = new int[2];
                arrInt[0] = iWidth;
                arrInt[1] = iHeight;
                _WorkPath = sWorkPath;

                GetMainDataThread = new Thread(DoPrc_GetMainData);
                GetMainDataThread.Start(arrInt);
            }
        }

        /// <summary>
        /// Builds a fresh queue and checker for this run, with half the parallel number as thread
        /// count and at least 1. Example: 7 gives 3, and 1 gives 0, raised to 1. It then blocks in
        /// CallMainData before marking the callback as ended.
        /// </summary>
        private void DoPrc_GetMainData(object o)
        {
            int[] arrInt = (int[])o;
            int iWidth = arrInt[0];
            int iHeight = arrInt[1];

            RecieveMainData = null;
            MainChecker = null;
            LockRecieve = false;

            int iUseThreadNum = _ParallelNum / 2;
            if (iUseThreadNum == 0)
            {
                iUseThreadNum = 1;
            }

            RecieveMainData = new Queue<stRecieveMainData>();

            MainChecker = new MainDataChecker(RecieveMainData, _Lock, iUseThreadNum);

            // Passes the field itself by reference, so CallMainData stores this run's checker in
            // _Checker.
            CallMainData(iWidth, iHeight, ref MainChecker);

            this.CallbackEnd = true;
            OnPrc_GetMainData = false;
            // Clearing the reference lets the next BeginPrc_GetMainData start a new run.
            GetMainDataThread = null;
        }
    }
}
