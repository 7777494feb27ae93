/*
 * Runs an unattended pipeline driven by key=value startup arguments. init parses the arguments
 * into fields, validates them and writes them into the shared CLS_SETUP configuration.
 * procInitAverage builds the ring coordinate lists once, and procAutoAve is polled to average
 * detector images into .dat profiles. procAutoSubtract then subtracts the background profile from
 * every averaged profile into a subtract folder. procAutoAnalysis runs AUTORG on those results,
 * writes Log, Kratky and Guinier files and draws chart images. Each step reads what the step
 * before it produced, on disk and in CLS_SETUP, so they must run in that order; errors surface
 * through return values, m_sErrMsg and outputLog.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// Keeps every setting parsed from the startup arguments in private m_ fields, so each public
    /// step works from the same values without reading the arguments again. The heavy state lives
    /// in CLS_SETUP, which is passed in and shared with the caller. This class overwrites its
    /// CONFIG_INFO, ARR_COORDINATE, MASK_DATA, ARR_PROCESS_UNIT_ALL and subtraction helper as it
    /// goes, so the caller sees every change.
    /// </summary>
    class clsAuto
    {
        /// <summary>
        /// Used as 10 / THICKNESS_FACTOR when scaling absorbance to concentration (10 / 3.291 ≈
        /// 3.039).
        /// </summary>
        private const double THICKNESS_FACTOR = 3.291;
        /// <summary>
        /// Base name for the average of all background images. setConfigParam and setUnitRange both
        /// put it into CONFIG_INFO.ProcessAllName, and BackgroundFileAll adds ".dat" to it to give
        /// the file name that the basepath argument is completed with.
        /// </summary>
        private const string BACKGROUND_ALL = "background_all";
        /// <summary>
        /// With 3, the first and second empty polls return 0 and the third returns 9. The counter
        /// is not reset on that return, so every later empty poll returns 9 again until a poll
        /// finds work.
        /// </summary>
        private const int AVERAGE_END_CNT = 3;

        /// <summary>
        /// Set by any argument that starts with "debug", whatever follows it. It adds a line to the
        /// settings log, is passed on to clsAnalysisOutput and clsFuncAutorg, and makes
        /// outputCaptureImage open its chart windows modally.
        /// </summary>
        private bool m_bDebug;                               // Debug
        private emFileType m_emFileType;                     // File Type
        private int m_iImgWidth;                             // Image Size(Width)
        private int m_iImgHeight;                            // Image Size(Height)
        /// <summary>
        /// Position of the xunit argument within CONFIG_OUTPUT_TYPE; setConfigParam copies it into
        /// CONFIG_INFO.OutputType.
        /// </summary>
        private int m_iXUnit;                                // unit No.
        private emFacility m_emFacility;                     // Facility(PF/SPring-8)
        /// <summary>
        /// Set by getFacilityInfo to the matched facility's ImgCol, or to -1 when the facility
        /// letter is neither "p" nor "s".
        /// </summary>
        private int m_iImgColNo;                             // Facility counter ID
        private bool m_bEnableConc;                          // Enable Conc
        private emDataType m_emDataType;                     // Input data type
        /// <summary>
        /// Counts consecutive polls of runAutoAveProc that found no process units. It starts at 0
        /// and goes back to 0 whenever a poll has units to average.
        /// </summary>
        private int m_iAverageEndCnt;                        // Average End Count
        /// <summary>
        /// False until procInitAverage has built CLS_SETUP.ARR_COORDINATE. Once true, later calls
        /// leave the coordinate lists as they are and return false, so the ring geometry stays
        /// fixed for the life of this object even if CONFIG_INFO changes afterwards.
        /// </summary>
        private bool m_bCoordinateFlg;
        /// <summary>
        /// Subfolder names under the analysis path, one per plot type. outputAnalysisData also uses
        /// index 2, "guinier", directly for the collected Guinier result.
        /// </summary>
        private string[] ARR_OUTPUT_CLASS_DIR =              // Analysis Output File
            new string[] { "log", "kratky", "guinier" };

        private string m_sExePath = "";                      // Application Path
        private string m_sCalFile = "";                      // Calibration File
        private string m_sMaskFile = "";                     // Mask File
        private string m_sFileTypeId = "";                   // File Type
        private string m_sImgPath = "";                      // Input Data Path
        private string m_sPrefixPath = "";                   // Subject path under input data path
        private string m_sLogPath = "";                      // Input Log Path
        /// <summary>
        /// Folder for the averaged .dat files, set from avepath. getAutoRunParam derives the
        /// subtract, analysis, log and prefix folders from it, and procAutoSubtract reads its
        /// sample list from here.
        /// </summary>
        private string m_sAveragePath = "";                  // Output Data Path
        private string m_sSubtractionPath = "";              // Subtraction Output Path
        private string m_sAnalysisPath = "";                 // Analysis Output Path
        private string m_sXUnit = "";                        // xunit
        private string m_sNormColId = "";                    // Normalize counter ID
        /// <summary>
        /// NaN means the argument was absent or did not parse. setConfigParam treats NaN as invalid
        /// only when a counter path was given, so without one these values are never checked.
        /// </summary>
        private double m_dNormFactor = double.NaN;           // Normalization value
        private double m_dDarkFactor = double.NaN;           // Darkcount value
        private string m_sCounterPath = "";                  // counter path
        private double m_dPsv = 1;                           // Psv value
        /// <summary>
        /// Both wavelengths start as NaN and become -1 when their argument does not parse. In
        /// either case the range test in getConcValue fails, because comparisons with NaN are
        /// false, and concentration stays disabled.
        /// </summary>
        private double m_dWavelength = double.NaN;           // Concwavlen
        private double m_dSubWavelength = double.NaN;        // Concsubwavlen
        /// <summary>
        /// NaN when absent and -1 when unparsable. getConcValue accepts only a value above 0, so
        /// both cases leave the concentration at 1.
        /// </summary>
        private double m_dConcFactor = double.NaN;           // Concfactor
        /// <summary>
        /// Concentration copied into every subtract sample's dConc. It stays 1 unless getConcValue
        /// succeeds.
        /// </summary>
        private double m_dConcValue = 1.0f;                  // Conc value
        private string m_sAbsorbFile = "";                   // Absorbfile path
        /// <summary>
        /// Wavelength bounds for the concentration lookup. setAbsorbRange may replace them from
        /// LinkageAbsorbRange before the arguments are parsed.
        /// </summary>
        private double m_dAbsorbRangeMin = 199;              // Absorb range of Min
        private double m_dAbsorbRangeMax = 1000;              // Absorb range of Max
        private string m_sOther = "";                        // Other parameter
        private string m_sAutorgPath = "";
        /// <summary>
        /// Full path of the background profile for sample runs, built from basepath. For background
        /// runs getAutoRunParam clears it, and setConfigParam then sets the log placeholder.
        /// </summary>
        private string m_sBackgroundFile = "";               // Background data file path(With file name)
        /// <summary>
        /// Chooses per-image averaging in setUnitRange. It starts true, and runAutoAveProc sets it
        /// to false when it returns 9. Nothing in this class sets it back to true.
        /// </summary>
        private bool m_bIndiv = true;
        /// <summary>
        /// Last error text from the helpers that set it: getConcInfo, getImgList, getDatList,
        /// setDatDataToAnalysis and setCaptureDataToAnalysis. Some of them return false without
        /// setting it, so a caller that logs it can show text left over from an earlier failure.
        /// </summary>
        private string m_sErrMsg = "";                       // Error message

        /// <summary>
        /// Shared setup object from the caller. This class reads its system, detector and facility
        /// tables and writes CONFIG_INFO and the working lists.
        /// </summary>
        private clsSetup CLS_SETUP;
        private clsCommon CLS_COMMON = new clsCommon();
        private clsLog CLS_LOG;
        /// <summary>
        /// Created by init only after setConfigParam succeeds. procAutoAnalysis uses it through
        /// outputAnalysisData and outputCaptureImage, so init must have returned true before
        /// analysis runs.
        /// </summary>
        private clsAnalysisOutput CLS_OUTPUT;
        private clsDatFunc CLS_DAT_FUNC = new clsDatFunc(false);
        /// <summary>
        /// Created anew by each procAutoSubtract call and read by outputSubtractLog at the end of
        /// that same call.
        /// </summary>
        private clsSubtraction SUB_DATA;

        private ArrayList ARR_RANGE_LIST = new ArrayList();

        /// <summary>
        /// Wavelength and absorbance pairs read from the absorb file. It stays null until
        /// getConcInfo runs, and getAbsToApproxWavelength reads it without a null check. That
        /// public method therefore needs init to have loaded an existing absorb file first.
        /// </summary>
        public List<stConcItem> ARR_CONC_INFO;

        // *--------------------------*
        // *  Property                *
        // *--------------------------*
        public string CalFile
        {
            get { return m_sCalFile; }
        }

        public string MaskFile
        {
            get { return m_sMaskFile; }
        }

        public emFileType FileType
        {
            get { return m_emFileType; }
        }

        public string ImgPath
        {
            get { return m_sImgPath; }
        }

        public string PrefixPath
        {
            get { return m_sPrefixPath; }
        }

        public string LogPath
        {
            get { return m_sLogPath; }
        }

        public string AveragePath
        {
            get { return m_sAveragePath; }
        }

        public string SubtractionPath
        {
           get { return m_sSubtractionPath; }
        }

        public string AnalysisPath
        {
            get { return m_sAnalysisPath; }
        }

        public emDataType DataType
        {
            get { return m_emDataType; }
        }

        public string BackgroundFile
        {
            get { return m_sBackgroundFile; }
        }

        /// <summary>
        /// Always the bare file name "background_all.dat" with no folder; getAutoRunParam appends
        /// it to the basepath folder.
        /// </summary>
        public string BackgroundFileAll
        {
            get { return BACKGROUND_ALL + ".dat"; }
        }

        public bool Indiv
        {
            get { return m_bIndiv; }
        }

        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        // *--------------------------*
        // *  Method                  *
        // *--------------------------*
        /// <summary>
        /// Linkage Start Proc.
        /// </summary>
        /// <param name="sPath">Exe Path</param>
        public clsAuto(string sPath, clsSetup cSet, clsLog cLog, string[] args)
        {
            // Only the executable path is normalised here; the startup arguments are parsed later,
            // by init.
            m_sExePath = CLS_COMMON.chkPathEnd(sPath);
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
        }

        /// <summary>
        /// The finalizer only drops references; it releases no resources.
        /// </summary>
        ~clsAuto()
        {
            CLS_SETUP = null;
            CLS_COMMON = null;
            CLS_LOG = null;
            CLS_DAT_FUNC = null;
            SUB_DATA = null;
            CLS_OUTPUT = null;
        }

        /// <summary>
        /// Initialize process(Setting).
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public bool init(string[] args)
        {
            // init must run once before the other steps. setAbsorbRange comes first because
            // setConfigParam, through getConcValue, tests the wavelengths against the range it
            // loads.
            bool bRet = false;
            List<string> arrMsgs = new List<string>();
            List<string> arrMsg = new List<string>();

            arrMsgs.Clear();
            arrMsg.Clear();

            string sMsgBase = "Linkage Init Error.";

            arrMsg.Clear();

            // Absorb range
            setAbsorbRange();

            // Config setting
            if (setConfigParam(args, ref arrMsg))
            {
                bRet = true;
                // Messages that come back from a successful setConfigParam are only notices, such
                // as a missing mask, counter or absorb file. They are logged under an attention
                // header, and init still succeeds.
                if (arrMsg.Count > 0)
                {
                    arrMsgs.Add("Linkage Init Attention.");
                    arrMsgs.AddRange(arrMsg);
                    outputLog(arrMsgs.ToArray());
                    arrMsg.Clear();
                    arrMsgs.Clear();
                }

                if (bRet)
                {
                    // clsAnalysisOutput is created only here, so the analysis step depends on an
                    // init that succeeded.
                    CLS_OUTPUT = new clsAnalysisOutput(CLS_SETUP, m_bDebug);
                }
                else
                {
                    outputLog(arrMsgs.ToArray());
                }
            }
            else
            {
                // On failure every collected message is logged under one header, so a single run
                // reports all missing or invalid parameters together.
                arrMsgs.Add(sMsgBase);
                arrMsgs.AddRange(arrMsg);
                outputLog(arrMsgs.ToArray());
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Reads "min,max" from LinkageAbsorbRange. Either bound that fails to parse keeps its
        /// default (199 or 1000), and any other field count keeps both defaults.
        /// </summary>
        private void setAbsorbRange()
        {
            double dVal = 0;
            string sMsg = "";

            // An empty LinkageAbsorbRange keeps both defaults without any split.
            string sAbsRange = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAbsorbRange;
            if (sAbsRange.Length > 0)
            {
                string[] arrVal = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAbsorbRange.Split(',');
                // Example: "200,800" gives Min 200 and Max 800. "abc,800" keeps Min 199 and sets
                // Max 800. "200" or "200,500,800" keep both 199 and 1000.
                if (2 == arrVal.Length)
                {
                    if (double.TryParse(arrVal[0], out dVal))
                    {
                        m_dAbsorbRangeMin = dVal;
                    }
                    if (double.TryParse(arrVal[1], out dVal))
                    {
                        m_dAbsorbRangeMax = dVal;
                    }
                }
            }

            // The chosen range goes to the console only, not to CLS_LOG.
            sMsg = "AbsorbRange: Min=" + m_dAbsorbRangeMin.ToString()
                 + ", Max=" + m_dAbsorbRangeMax.ToString();
            Console.WriteLine(sMsg);
        }



        /// <summary>
        /// Output Log
        /// </summary>
        /// <param name="sMsgs">Output string</param>
        /// <returns>None</returns>
        public void outputLog(string[] sMsgs)
        {
            // Every line goes to the console. The same lines go to CLS_LOG, as one write, only
            // when its LOG_MODE is on.
            for (int i = 0; i < sMsgs.Length; i++)
            {
                Console.WriteLine(sMsgs[i]);
            }

            if (CLS_LOG.LOG_MODE)
            {
                CLS_LOG.Write(sMsgs, true);
            }
        }

        private void outputSettingLog()
        {
            // Writes every parsed setting as one log block. setConfigParam calls it on both
            // success and failure, so the log shows the values that were checked even when
            // validation fails. Absent numbers appear as NaN.
            List<string> arrMsgs = new List<string>();

            arrMsgs.Clear();

            string sMsg = "";

            sMsg = "Config setting";
            arrMsgs.Add(sMsg);

            sMsg = "- DataType: " + m_emDataType.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- BackgroundFile: " + m_sBackgroundFile;
            arrMsgs.Add(sMsg);

            sMsg = "- Cali: " + m_sCalFile;
            arrMsgs.Add(sMsg);

            sMsg = "- Mask: " + m_sMaskFile;
            arrMsgs.Add(sMsg);

            sMsg = "- FileType: " + m_emFileType.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- ImgSize: W=" + m_iImgWidth.ToString() + " H=" + m_iImgHeight.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- ImgPath: " + m_sImgPath;
            arrMsgs.Add(sMsg);

            sMsg = "- AveragePath: " + m_sAveragePath;
            arrMsgs.Add(sMsg);

            sMsg = "- XUnit: " + m_iXUnit.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- CntFactor: " + m_dNormFactor.ToString("0.0###");
            arrMsgs.Add(sMsg);

            sMsg = "- DarkFactor: " + m_dDarkFactor.ToString("0.0###");
            arrMsgs.Add(sMsg);

            sMsg = "- Facility: " + m_emFacility.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- CntPath: " + m_sCounterPath;
            arrMsgs.Add(sMsg);

            sMsg = "- CntCol: " + m_sNormColId;
            arrMsgs.Add(sMsg);

            sMsg = "- PSV: " + m_dPsv.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- ConcFlg: " + m_bEnableConc.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- WavlenA: " + m_dWavelength.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- WavlenB: " + m_dSubWavelength.ToString();
            arrMsgs.Add(sMsg);

            sMsg = "- AbsorbFile: " + m_sAbsorbFile;
            arrMsgs.Add(sMsg);

            sMsg = "- ConcFactor: " + m_dConcFactor.ToString("0.0###");
            arrMsgs.Add(sMsg);

            sMsg = "- ConcValue: " + m_dConcValue.ToString("0.0###");
            arrMsgs.Add(sMsg);

            sMsg = "- SubtractPath: " + m_sSubtractionPath;
            arrMsgs.Add(sMsg);

            sMsg = "- AnalysisPath: " + m_sAnalysisPath;
            arrMsgs.Add(sMsg);

            if (m_bDebug)
            {
                sMsg = "- Debug: " + m_bDebug.ToString();
                arrMsgs.Add(sMsg);
            }

            // Unrecognised arguments, tab-separated, as getAutoRunParam collected them.
            sMsg = "- other: " + m_sOther;
            arrMsgs.Add(sMsg);

            outputLog(arrMsgs.ToArray());
        }

        private void outputSubtractLog()
        {
            // Reads SUB_DATA as procAutoSubtract filled it. Only the first sample's concentration
            // is logged, because every sample was given the same m_dConcValue.
            List<string> arrMsgs = new List<string>();

            arrMsgs.Clear();

            string sMsg = "";

            sMsg = "SubtractInfo";
            arrMsgs.Add(sMsg);

            sMsg = "- BackgroundFile: " + SUB_DATA.sBackFile;
            arrMsgs.Add(sMsg);

            sMsg = "- CellFile: " + SUB_DATA.sCellFile;
            arrMsgs.Add(sMsg);

            sMsg = "- Psv: " + SUB_DATA.dPsv.ToString("0.000");
            arrMsgs.Add(sMsg);

            // Assumes at least one sample; procAutoSubtract returns before this point when the
            // list is empty.
            sMsg = "- SampleConc: " + SUB_DATA.arrSample[0].dConc.ToString("0.000");
            arrMsgs.Add(sMsg);

            for (int i = 0; i < SUB_DATA.arrSample.Count; i++)
            {
                string sKey = "- Sample[" + i.ToString() + "]";
                sMsg = sKey + ": " + SUB_DATA.arrSample[i].sFile;
                arrMsgs.Add(sMsg);
            }

            outputLog(arrMsgs.ToArray());
        }



        /// <summary>
        /// Process Init of Average.
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public bool procInitAverage()
        {
            // Builds the ring coordinate lists that every averaging unit sums over. runAutoAveProc
            // reads them by index, so this must run before procAutoAve. It returns true only on
            // the call that builds them.
            bool bRet = false;
            List<string> arrMsg = new List<string>();

            clsImgAggrPrj.clsSetting cFunc = new clsImgAggrPrj.clsSetting();

            // iCenter serves as the largest ring radius in pixels; it bounds the loop below and is
            // logged as the range.
            long iCenter = CLS_SETUP.CLS_IMG_OPE.getCenterEdge(
                (double)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                (double)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y,
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight
                );

            double dDegLength = 0;
            double dDegLengthH = 0;
            double dRadH = 0;
            double dRadV = 0;

            if (!m_bCoordinateFlg)
            {
                // The list is replaced, not appended to, so index k always holds the ring of
                // radius k + 1, with radius 1 at index 0.
                CLS_SETUP.ARR_COORDINATE = new ArrayList();

                for (int i = 1; i <= iCenter; i++)
                {
                    List<Point> tempCoordinateList = new List<Point>();

                    // The slope angles are stored in degrees in CONFIG_INFO and converted to
                    // radians for Math.Cos.
                    dRadH = cFunc.getRadianFromDegree(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH);
                    dRadV = cFunc.getRadianFromDegree(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV);

                    // The ring lengths are shortened by the cosine of the detector tilt on each
                    // axis. A slope of 0° leaves the radius unchanged, and 60° halves it.
                    dDegLength = i * Math.Cos(dRadH);
                    dDegLengthH = i * Math.Cos(dRadV);

                    // Each ring gets a new point list, filled through ref from the centre, the
                    // image size, the nominal radius i and the two tilt-shortened lengths.
                    CLS_SETUP.CLS_IMG_OPE.getAllCoordinatesCircle(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center,
                                                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                                                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight,
                                                        (double)i,
                                                        dDegLength, dDegLengthH, ref tempCoordinateList);

                    CLS_SETUP.ARR_COORDINATE.Add(tempCoordinateList);
                    tempCoordinateList = null;
                }

                m_bCoordinateFlg = true;
                bRet = true;
            }



            arrMsg.Clear();
            arrMsg.Add("<<-- Coordinate End.");
            // The same message is logged on later calls too, when nothing was rebuilt and the
            // result is false.
            arrMsg.Add("- Range: 0-" + iCenter.ToString());
            outputLog(arrMsg.ToArray());

            return bRet;
        }


        /// <summary>
        /// Check Image file.
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public bool procCheckImgDir()
        {
            // Only checks that the input folder exists; chkFileList checks whether it holds
            // images.
            bool bRet = CLS_COMMON.chkDirExists(m_sImgPath);

            return bRet;
        }


        /// <summary>
        /// Process of Auto run Averaging.
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public Int32 procAutoAve()
        {
            // The int from runAutoAveProc is passed back unchanged, so the caller decides what to
            // do with 0 (nothing yet), 1 (averaged) and 9 (finished). Only negative codes are
            // logged here, together with the error lines that runAutoAveProc collected.
            List<string> arrLog = new List<string>();
            List<string>arrErrs = new List<string>();

            arrLog.Clear();
            arrErrs.Clear();

            string sMsgBase = "Linkage Average Error.";

            // Average(Ave, SD)
            int iRetAveProc = runAutoAveProc(ref arrErrs);
            if (iRetAveProc < 0)
            {
                arrLog.Add(sMsgBase);
                arrLog.AddRange(arrErrs);
                outputLog(arrLog.ToArray());
            }

            return iRetAveProc;
        }

        /// <summary>
        /// Derives concentration from the absorbance difference between two wavelengths, both of
        /// which must lie inside the absorb range. On any failure retConc stays 1.0 and the method
        /// returns false, so the callers' default concentration of 1 stands. Example: absorbances
        /// 0.80 and 0.30 give 0.50; 0.50 × (10 / 3.291) ≈ 1.519; with a concentration factor of 2
        /// the result is ≈ 0.760.
        /// </summary>
        private bool getConcValue(double dWavelength, double dSubWavelength, ref double retConc)
        {
            bool bRet = false;
            retConc = 1.0f;

            // Both wavelengths must lie within the absorb range, bounds included. With the
            // defaults of 199 and 1000, 280 and 340 pass, and 150 fails.
            if (dWavelength >= m_dAbsorbRangeMin && dWavelength <= m_dAbsorbRangeMax
                && dSubWavelength >= m_dAbsorbRangeMin && dSubWavelength <= m_dAbsorbRangeMax)
            {
                // Each absorbance comes from the listed wavelength nearest the requested one, so
                // it is NaN only when the absorb list is empty.
                double dAbsVal = getAbsToApproxWavelength(m_dWavelength);
                double dSubAbsVal = getAbsToApproxWavelength(m_dSubWavelength);
                if (!double.IsNaN(dAbsVal) && !double.IsNaN(dSubAbsVal))
                {
                    // A negative difference is rejected, so the concentration can never come out
                    // negative.
                    double dTargetVal = dAbsVal - dSubAbsVal;
                    // m_dConcFactor must be above 0. The NaN of a missing factor and the -1 of an
                    // unparsable one both fail this test, so retConc stays at 1.
                    if (dTargetVal >= 0 && m_dConcFactor > 0)
                    {
                        retConc = dTargetVal * (10 / THICKNESS_FACTOR) / m_dConcFactor;
                        bRet = true;
                    }
                }
            }

            return bRet;
        }



        /// <summary>
        /// Process auto subtraction.
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public bool procAutoSubtract()
        {
            // Subtracts the background profile from every averaged .dat file in the average folder
            // and writes one result per sample into the subtract folder. It waits for the
            // background file, builds SUB_DATA, then loads and subtracts sample by sample. Any
            // load, subtract or write error stops the run and returns false.
            bool bRet = false;
            List<string> arrMsg = new List<string>();
            arrMsg.Clear();

            string strBuf = "";
            string sMsgBase = "Linkage Subtract Error.";

            SUB_DATA = new clsSubtraction();

            strBuf = "-->> Linkage Subtract Start.";
            arrMsg.Add(strBuf);
            outputLog(arrMsg.ToArray());
            arrMsg.Clear();

            // Polls for the background file: check, sleep 10 s, count. After the sixth sleep,
            // about 60 s in all, it gives up without a final check, logs the error and returns
            // false.
            bool bLoop = false;
            int iCnt = 0;
            while (!bLoop)
            {
                if (CLS_COMMON.chkFileExists(m_sBackgroundFile))
                {
                    bLoop = true;
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(10000);
                }
                iCnt++;
                if (iCnt >= 6)
                {
                    arrMsg.Add(sMsgBase);
                    strBuf = "- No file found.[BackgroundFile]";
                    arrMsg.Add(strBuf);
                    outputLog(arrMsg.ToArray());

                    bLoop = true;
                    bRet = false;
                    return bRet;
                }
            }

            // Check Output path
            if (!CLS_COMMON.chkDirExists(m_sSubtractionPath))
            {
                if (!CLS_COMMON.createDirectory(m_sSubtractionPath))
                {
                    arrMsg.Add(sMsgBase);
                    strBuf = CLS_COMMON.getErrMsg();
                    arrMsg.Add(strBuf);
                    outputLog(arrMsg.ToArray());
                    return bRet;
                }
            }

            List<string> arrDatList = new List<string>();

            arrDatList.Clear();


            strBuf = "";

            // Get Sample file
            if (!getDatList(m_sAveragePath, ref arrDatList))
            {
                arrMsg.Add(sMsgBase);
                strBuf = m_sErrMsg;
                arrMsg.Add(strBuf);
                outputLog(arrMsg.ToArray());
                return bRet;
            }

            // Set Subtract Info
            SUB_DATA.bPsv = false;
            SUB_DATA.dBkMulti = 1;
            SUB_DATA.dCellMulti = 1;
            SUB_DATA.dPsv = m_dPsv;
            SUB_DATA.sBackFile = m_sBackgroundFile;
            SUB_DATA.sCellFile = "";
            SUB_DATA.sInput = "";
            SUB_DATA.sOutput = m_sSubtractionPath;
            SUB_DATA.arrSample.Clear();
            for (int i = 0; i < arrDatList.Count; i++)
            {
                clsSubtractSample cSample = new clsSubtractSample();

                // Output naming: the sample's base name plus SUBTRACT_FILE_EXTENSION, placed in
                // the subtract folder. The listed name is joined to m_sAveragePath below to give
                // the input path.
                string fname = CLS_COMMON.getFileNameWithoutExtension(CLS_COMMON.getFileName(arrDatList[i]));
                string fnameNew = fname + CLS_SETUP.CLS_DATSUB.SUBTRACT_FILE_EXTENSION;
                string fPathNew = m_sSubtractionPath + fnameNew;

                cSample.dMulti = 1;
                cSample.iId = i;
                cSample.sFile = m_sAveragePath + arrDatList[i];
                cSample.sOutput = fPathNew;
                // Every sample gets the same concentration, either from the absorb calculation or
                // the default of 1.
                cSample.dConc = m_dConcValue;

                SUB_DATA.arrSample.Add(cSample);
            }


            // initSubtraction resets the helper, so the output path is set only after it.
            CLS_SETUP.CLS_DATSUB.initSubtraction();

            // Set of base parameter of Subtraction.
            CLS_SETUP.CLS_DATSUB.SUBTRACT_OUTPUT_PATH = m_sSubtractionPath;

            // -----------------------------
            // Background
            // -----------------------------
            // load File
            if (!CLS_SETUP.CLS_DATSUB.SUBTRACT_BACKGROUND_FILE.loadDatFile(m_sBackgroundFile))
            {
                arrMsg.Add(strBuf);
                strBuf = CLS_SETUP.CLS_DATSUB.getErrMsg();
                arrMsg.Add(strBuf);
                outputLog(arrMsg.ToArray());
                return bRet;
            }
            // The separator is normalised only after loading, so the path stored in SUB_DATA keeps
            // its original slashes.
            m_sBackgroundFile = m_sBackgroundFile.Replace("/", "\\");

            // -----------------------------
            // Cell(Optional)
            // -----------------------------
            // Check Use flag
            if (SUB_DATA.bPsv)
            {
                CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.Clear();
                if (!CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.loadDatFile(SUB_DATA.sCellFile))
                {
                    return bRet;
                }
            }

            // ----------------
            // Subtract
            // ----------------
            CLS_SETUP.CLS_DATSUB.ARR_SUBTRACT_RESULT.Clear();
            // The result list is cleared, so it holds only this run's samples, in sample order,
            // minus any that were skipped.
            for (int i = 0; i < SUB_DATA.arrSample.Count; i++)
            {
                clsDatFile cData = new clsDatFile();
                clsSubtractResult cResult = new clsSubtractResult();

                // Each sample is stamped with the time it is processed, and that time is passed to
                // outputSubtractData.
                string sTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                cResult.sBackground = SUB_DATA.sBackFile;
                cResult.dBkMulti = SUB_DATA.dBkMulti;
                cResult.sCell = SUB_DATA.sCellFile;
                cResult.dCellMulti = SUB_DATA.dCellMulti;
                cResult.sOutput = SUB_DATA.arrSample[i].sOutput;


                cResult.bPsv = SUB_DATA.bPsv;
                cResult.dPsv = SUB_DATA.dPsv;
                cResult.dConc = SUB_DATA.arrSample[i].dConc;
                cResult.dMulti = SUB_DATA.arrSample[i].dMulti;

                cResult.cFile = new clsDatFile();

                // A sample that fails to load stops the whole run. Result files already written
                // for earlier samples stay on disk.
                if (!cData.loadDatFile(SUB_DATA.arrSample[i].sFile))
                {
                    arrMsg.Add(strBuf);
                    strBuf = CLS_SETUP.CLS_DATSUB.getErrMsg();
                    arrMsg.Add(strBuf);
                    outputLog(arrMsg.ToArray());
                    return bRet;
                }

                bool bChk = true;
                // A sample whose point count differs from the background (or from the cell file
                // when the cell is used) is skipped without error and gets no result entry.
                if (CLS_SETUP.CLS_DATSUB.SUBTRACT_BACKGROUND_FILE.arrData.Count != cData.arrData.Count)
                {
                    bChk = false;
                }
                else
                {
                    if (cResult.bPsv)
                    {
                        if (CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.arrData.Count != cData.arrData.Count)
                        {
                            bChk = false;
                        }
                    }
                }
                if (bChk)
                {
                    // subtractSample fills cResult from cData and the loaded background, and
                    // outputSubtractData then writes it. Only a result that passed both steps is
                    // added to ARR_SUBTRACT_RESULT.
                    if (!CLS_SETUP.CLS_DATSUB.subtractSample(cData, ref cResult))
                    {
                        arrMsg.Add(strBuf);
                        strBuf = CLS_SETUP.CLS_DATSUB.getErrMsg();
                        arrMsg.Add(strBuf);
                        outputLog(arrMsg.ToArray());
                        return bRet;
                    }

                    if (!CLS_SETUP.CLS_DATSUB.outputSubtractData(cResult, sTime))
                    {
                        arrMsg.Add(strBuf);
                        strBuf = CLS_SETUP.CLS_DATSUB.getErrMsg();
                        arrMsg.Add(strBuf);
                        outputLog(arrMsg.ToArray());
                        return bRet;
                    }
                    CLS_SETUP.CLS_DATSUB.ARR_SUBTRACT_RESULT.Add(cResult);
                }
            }

            // True even when every sample was skipped for a point-count mismatch, in which case no
            // subtract file is written.
            bRet = true;

            // Output log
            outputSubtractLog();


            arrMsg.Clear();

            strBuf = "<<-- Linkage Subtract End.";
            arrMsg.Add(strBuf);
            outputLog(arrMsg.ToArray());

            return bRet;
        }


        /// <summary>
        /// Process auto Analysis.
        /// </summary>
        /// <returns>True=OK, False=NG</returns>
        public bool procAutoAnalysis()
        {
            // Runs AUTORG on every .dat file in the subtract folder, writes the Log, Kratky and
            // Guinier files and the collected Guinier result, then draws the chart images. It
            // needs init to have created CLS_OUTPUT and procAutoSubtract to have filled the
            // subtract folder. Folder errors, listing errors, analysis errors and a failed capture
            // all return false.
            bool bRet = false;
            List<string> arrMsg = new List<string>();
            arrMsg.Clear();

            string strBuf = "";
            string sMsgBase = "Linkage Analysis Error.";
            List<clsAnalysisInfo> arrAna = new List<clsAnalysisInfo>();
            List<clsAnaGuiResult> arrRetResult = new List<clsAnaGuiResult>();

            arrAna.Clear();
            arrRetResult.Clear();

            strBuf = "-->> Linkage Analysis Start.";
            arrMsg.Add(strBuf);
            outputLog(arrMsg.ToArray());
            arrMsg.Clear();

            // Check Output path
            if (!CLS_COMMON.chkDirExists(m_sAnalysisPath))
            {
                if (!CLS_COMMON.createDirectory(m_sAnalysisPath))
                {
                    strBuf = CLS_COMMON.getErrMsg();
                    arrMsg.Add(sMsgBase);
                    arrMsg.Add("- " + strBuf);
                    outputLog(arrMsg.ToArray());
                    return bRet;
                }
            }

            List<string> arrDatList = new List<string>();

            arrDatList.Clear();

            strBuf = "";

            // Get Sample file
            if (!getDatList(m_sSubtractionPath, ref arrDatList))
            {
                strBuf = m_sErrMsg;
                arrMsg.Add(sMsgBase);
                arrMsg.Add("- " + strBuf);
                outputLog(arrMsg.ToArray());
                return bRet;
            }

            string sTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

            // Set sample data to Analysis
            bRet = setDatDataToAnalysis(arrDatList.ToArray(), ref arrAna, ref arrRetResult);
            if (!bRet)
            {
                strBuf = m_sErrMsg;
                arrMsg.Add(sMsgBase);
                arrMsg.Add("- " + strBuf);
                outputLog(arrMsg.ToArray());
                return bRet;
            }

            // stOutput gets its own copies of both lists, with individual mode on and the analysis
            // folder as its path.
            clsAnaOutput stOutput = new clsAnaOutput();
            stOutput.arrList = new List<clsAnalysisInfo>(arrAna);
            stOutput.arrResult = new List<clsAnaGuiResult>(arrRetResult);
            stOutput.bCollect = false;
            stOutput.bIndiv = true;
            stOutput.sCollectFile = "";
            stOutput.sPath = m_sAnalysisPath;

            // Output analysis data(Log/Kratky/Guinier)
            outputAnalysisData(stOutput);

            // Output capture data to Windoes Image
            bRet = outputCaptureImageToAnalysis(stOutput);
            if (!bRet)
            {
                strBuf = m_sErrMsg;
                arrMsg.Add(sMsgBase);
                arrMsg.Add("- " + strBuf);
                outputLog(arrMsg.ToArray());
                return bRet;
            }

            bRet = true;


            arrMsg.Clear();

            strBuf = "<<-- Linkage Analysis End.";
            arrMsg.Add(strBuf);
            outputLog(arrMsg.ToArray());

            return bRet;
        }




        /// <summary>
        /// Validates the parsed arguments and writes them into a fresh CONFIG_INFO. Missing
        /// optional files (absorb, mask, counter) only add a notice. Missing required items
        /// (calibration, file type, folders, xunit, and for samples the background) make the result
        /// false. Every problem is collected in retMsgs rather than stopping at the first.
        /// </summary>
        bool setConfigParam(string[] args, ref List<string> retMsgs)
        {
            bool bRet = true;
            retMsgs.Clear();

            string sMsg = "";

            // All fields are filled from the arguments first. Everything below validates them and
            // copies them into CLS_SETUP.
            getAutoRunParam(args);

            

            m_bEnableConc = false;
            // Concentration stays disabled, with m_dConcValue at 1, unless the absorb file loads
            // and both wavelengths fall inside the range.
            bool bChk = CLS_COMMON.chkFileExists(m_sAbsorbFile);
            if (bChk)
            {
                if (getConcInfo(m_sAbsorbFile))
                {
                    // m_dConcValue is passed by ref, so it is written directly. On failure
                    // getConcValue leaves it at 1.
                    m_bEnableConc = getConcValue(m_dWavelength, m_dSubWavelength, ref m_dConcValue);
                }
                else
                {
                    sMsg = "- " + m_sErrMsg + "[AbsorbFile]";
                    retMsgs.Add(sMsg);
                }
            }
            else
            {
                sMsg = "- It will cancel the setting because there is no the absorb file.[AbsorbFile]";
                retMsgs.Add(sMsg);
            }
            
            // CONFIG_INFO is replaced here, so anything set on it earlier is dropped; the
            // calibration loaded below fills it again.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO = new clsImgAggrPrj.clsConfig();      // Backup Org
            // Masking is off unless a mask file is named and exists. A file that is named but
            // missing adds only a notice.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 0;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = m_iImgWidth;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = m_iImgHeight;

            if (m_sMaskFile.Length > 0)
            {
                if (CLS_COMMON.chkFileExists(m_sMaskFile))
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = m_sMaskFile;
                }
                else
                {
                    sMsg = "- It will cancel the setting because there is no the mask file.[MaskFile]";
                    retMsgs.Add(sMsg);
                }
            }


            // Calibration file
            if (0 == m_sCalFile.Length)
            {
                sMsg = "- Startup parameter is not entered.[CalibrationFile]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            else
            {
                // setConfCali runs after every load attempt on an existing file, whether or not
                // loadCalibration reported an error.
                if (CLS_COMMON.chkFileExists(m_sCalFile))
                {
                    if (!CLS_SETUP.CLS_CONF_PRC.loadCalibration(m_sCalFile))
                    {
                        sMsg = "- " + CLS_SETUP.CLS_CONF_PRC.getErrMsg() + "[CalibrationFile]";
                        retMsgs.Add(sMsg);
                        bRet = false;
                    }
                    CLS_SETUP.CLS_CONF_PRC.setConfCali();
                }
                else
                {
                    sMsg = "- It is no the Calibration file.[CalibrationFile]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
            }

            if (0 == m_sFileTypeId.Length)
            {
                sMsg = "- Startup parameter is not entered.[FileID]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            else
            {
                // Pixel size and image extension come from the detector table entry for this file
                // type id.
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = m_sFileTypeId;
                // getFileTypeIdx is used directly as a list index, with no bounds check in this
                // method.
                int iId = CLS_SETUP.CLS_CONF_PRC.getFileTypeIdx(m_sFileTypeId);
                clsFileType cType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iId];
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = cType.PixWidth;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = cType.PixHeight;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = cType.ImgExtension;
            }

            if (0 == m_sImgPath.Length)
            {
                sMsg = "- Startup parameter is not entered.[InputDataFolder]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            // OutputFolder is assigned even when avepath is missing; the empty value only produces
            // an error message.
            if (0 == m_sAveragePath.Length)
            {
                sMsg = "- Startup parameter is not entered.[OutputDataFolder]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder = m_sAveragePath;

            // Normalisation factor, dark factor and column are required only when a counter path
            // is given.
            if (m_sCounterPath.Length > 0)
            {
                // A missing counter file is only a notice and turns counter use off. The column id
                // and both factors are still required, though, so a bad value among them still
                // fails.
                if (CLS_COMMON.chkFileExists(m_sCounterPath))
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg = 1;
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile = m_sCounterPath;
                }
                else
                {
                    sMsg = "- It will cancel the setting because there is no the counter file.[CounterFile]";
                    retMsgs.Add(sMsg);
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg = 0;
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile = "";
                }
                

                // The column id comes from getFacilityInfo, not directly from an argument: chno
                // selects the counter entry of the chosen facility.
                if (0 == m_sNormColId.Length)
                {
                    sMsg = "- Startup parameter is not entered.[ColumnNo.]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo = m_sNormColId;
                }

                if (double.IsNaN(m_dNormFactor))
                {
                    sMsg = "- Startup parameter is invalid.[NormalizationFactor]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue = m_dNormFactor;
                }

                if (double.IsNaN(m_dDarkFactor))
                {
                    sMsg = "- Startup parameter is invalid.[DarkFactor]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    // The dark factor is stored in CLS_SETUP.ABS_AVE_VALUE, which runAutoAveProc
                    // later passes to getOutputHeaderLine.
                    CLS_SETUP.ABS_AVE_VALUE = m_dDarkFactor;
                }

                // STANDARD_MODE is turned on only when every check so far has passed and the
                // counter file was accepted.
                if (bRet)
                {
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile.Length > 0)
                    {
                        CLS_SETUP.STANDARD_MODE = 1;
                    }
                }

            }

            if (0 == m_sXUnit.Length)
            {
                sMsg = "- Startup parameter is not entered.[OutputItem]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            // OutputType is set even when xunit is missing. It then holds the index from an
            // earlier match, or 0.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType = m_iXUnit;

            // ProcessAll = 1 for individual processing, and a background run adds 2 so that an
            // all-image average named BACKGROUND_ALL is also produced.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 1;
            // Example: a background run ends with ProcessAll 3 and ProcessAllName set to
            // m_sAveragePath followed by background_all, and a sample run keeps 1. setUnitRange
            // overwrites both on every averaging poll.
            if (m_emDataType.Equals(emDataType.Background))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll + 2;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = m_sAveragePath + BACKGROUND_ALL;
            }
            else if (m_emDataType.Equals(emDataType.Sample))
            {
                clsImgAggrPrj.clsRangeSpecification cRange = new clsImgAggrPrj.clsRangeSpecification();

            }

            if (m_emDataType.Equals(emDataType.Background))
            {
                // "---" is a placeholder for background runs, used only in the settings log.
                m_sBackgroundFile = "---";
            }
            else if (m_emDataType.Equals(emDataType.Sample))
            {
                // A sample run needs the basepath argument, because the background file is built
                // only from it.
                if (0 == m_sBackgroundFile.Length)
                {
                    sMsg = "- Startup parameter is invalid.[BackgroundFile]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
            }



            // The AUTORG path is read from the system settings, not from the arguments.
            m_sAutorgPath = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe;

            outputSettingLog();

            return bRet;
        }


        /// <summary>
        /// Get Facility information.
        /// </summary>
        /// <param name="sFacStr">Facility ID(Use p/s)</param>
        /// <param name="iChNo">Normalize counter channel No.</param>
        /// <returns>True=OK, False=NG</returns>
        bool getFacilityInfo(string sFacStr, int iChNo)
        {
            // Maps the facility letter to a facility name and finds the facility whose Name
            // matches it exactly. iChNo is used as a 0-based index into that facility's
            // CounterFile list, so the default channel 1 picks the second entry. Example: "s" with
            // channel 0 looks up "SPring-8, BL45XU" and takes CounterFile[0].Id. An out-of-range
            // channel still sets ImgCol, but leaves the column id empty and returns false.
            bool bRet = false;

            m_emFacility = emFacility.None;
            m_iImgColNo = -1;
            m_sNormColId = "";

            string sName = "";
            switch (sFacStr)
            {
                case "p":
                    m_emFacility = emFacility.PF;
                    sName = "PF";
                    break;
                case "s":
                    m_emFacility = emFacility.SPring_8;
                    sName = "SPring-8, BL45XU";
                    break;
                default:
                    break;
            }
            // An unknown letter leaves the facility as None, the column number as -1 and the
            // column id empty.
            if (m_emFacility.Equals(emFacility.None))
            {
                return bRet;
            }


            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
            {
                if (sName.Equals(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name))
                {
                    m_iImgColNo = CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].ImgCol;

                    if (iChNo >= CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile.Count )
                    {
                        break;
                    }

                    m_sNormColId = CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile[iChNo].Id;
                    bRet = true;
                    break;
                }
            }


            return bRet;
        }


        /// <summary>
        /// Get startup Parameter
        /// </summary>
        /// <param name="args">argument(string[])</param>
        /// <returns>None</returns>
        void getAutoRunParam(string[] args)
        {
            // Each argument is tested against the keys in the order below and handled by the first
            // match, and a repeated key overwrites the earlier value. The facility lookup waits
            // until after the loop, so facilitytype and chno may appear in any order.
            string sBuf = "";
            int iValue = -1;
            double dValue = double.NaN;

            // Defaults to facility "p" and channel 1 when no facilitytype or chno argument is
            // given.
            string sFacilityStr = "p";      // default=PF
            int iFacilityCh = 1;            // default=CH1

            for (int i = 0; i < args.Length; i++)
            {
                string str = args[i];
                // Keys are matched case-insensitively, but Replace strips only the lower-case key,
                // so an upper-case key leaves its prefix inside the value.
                if (Regex.IsMatch(str, "^facilitytype=", RegexOptions.IgnoreCase))
                {
                    // The letter is lowercased, so "P" and "p" both select the first facility.
                    sBuf = str.Replace("facilitytype=", "").Trim();
                    sFacilityStr = sBuf.ToLower();
                }
                else if (Regex.IsMatch(str, "^chno=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("chno=", "").Trim();
                    // A chno that does not parse as an integer keeps the previous channel.
                    if (Int32.TryParse(sBuf, out iValue))
                    {
                        iFacilityCh = iValue;
                    }
                }
                else if (Regex.IsMatch(str, "^calfile=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("calfile=", "").Trim();
                    // Forward slashes become backslashes in every path argument, so paths can be
                    // given in either form.
                    sBuf = sBuf.Replace("/", "\\");
                    m_sCalFile = sBuf;
                }
                else if (Regex.IsMatch(str, "^maskfile=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("maskfile=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    m_sMaskFile = sBuf;
                }
                else if (Regex.IsMatch(str, "^filetype=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("filetype=", "").Trim();
                    // The detector letter is lowercased, so "R" and "r" are the same.
                    sBuf = sBuf.ToLower();

                    string sTypeName = "";
                    switch (sBuf)
                    {
                        case "p":
                            m_emFileType = emFileType.Pilatus;
                            sTypeName = "Pilatus";
                            break;
                        // R_Axis looks up the detector type by the name "SPring-8, BL45XU". An
                        // unknown letter leaves m_sFileTypeId empty, and setConfigParam then
                        // reports FileID missing.
                        case "r":
                            m_emFileType = emFileType.R_Axis;
                            sTypeName = "SPring-8, BL45XU";
                            break;
                        default:
                            m_emFileType = emFileType.None;
                            break;
                    }

                    if (sTypeName.Length > 0)
                    {
                        // Check File Type(Name)
                        for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; j++)
                        {
                            // The detector name must match exactly, case included, and the first
                            // entry with that name supplies m_sFileTypeId.
                            if (CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[j].Name.Equals(sTypeName))
                            {
                                m_sFileTypeId = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[j].Id;
                                break;
                            }
                        }
                    }

                }
                else if (Regex.IsMatch(str, "^imgsize=", RegexOptions.IgnoreCase))
                {
                    // Expects "width,height": "1475,1679" gives width 1475 and height 1679. A part
                    // that does not parse keeps its previous size, and any other field count
                    // changes neither.
                    sBuf = str.Replace("imgsize=", "").Trim();
                    string[] arrVal = sBuf.Split(',');
                    if (arrVal.Length == 2)
                    {
                        iValue = -1;
                        if (Int32.TryParse(arrVal[0], out iValue))
                        {
                            m_iImgWidth = iValue;
                        }
                        iValue = -1;
                        if (Int32.TryParse(arrVal[1], out iValue))
                        {
                            m_iImgHeight = iValue;
                        }
                    }
                }
                else if (Regex.IsMatch(str, "^imgpath=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("imgpath=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    // Folder arguments go through chkPathEnd because later code appends file names
                    // straight onto them.
                    m_sImgPath = CLS_COMMON.chkPathEnd(sBuf);
                }
                else if (Regex.IsMatch(str, "^avepath=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("avepath=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    // The subtract, analysis and log paths are all derived from avepath through
                    // two getDirectoryName steps, and the prefix path through three. Changing the
                    // depth of the averaging folder therefore moves all of them.
                    m_sAveragePath = CLS_COMMON.chkPathEnd(sBuf);
                    m_sPrefixPath = CLS_COMMON.getDirectoryName(m_sAveragePath);
                    m_sPrefixPath = CLS_COMMON.getDirectoryName(m_sPrefixPath);
                    m_sPrefixPath = CLS_COMMON.getDirectoryName(m_sPrefixPath);
                    m_sPrefixPath = CLS_COMMON.chkPathEnd(m_sPrefixPath);

                    string sTempLogPath = CLS_COMMON.getDirectoryName(m_sAveragePath);
                    sTempLogPath = CLS_COMMON.getDirectoryName(sTempLogPath);
                    sTempLogPath = CLS_COMMON.chkPathEnd(sTempLogPath);
                    m_sLogPath = sTempLogPath;
                    // The subtract and analysis folders sit side by side under the log path, each
                    // with a trailing backslash.
                    m_sSubtractionPath = sTempLogPath + "subtract\\";
                    m_sAnalysisPath = sTempLogPath + "analysis\\";
                }
                else if (Regex.IsMatch(str, "^basepath=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("basepath=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    // The background file is always "<basepath>\background_all.dat", matching the
                    // name that background averaging writes.
                    m_sBackgroundFile = CLS_COMMON.chkPathEnd(sBuf);
                    // The basepath is treated as a folder, and the fixed file name is appended to
                    // it.
                    m_sBackgroundFile += BackgroundFileAll;
                }
                else if (Regex.IsMatch(str, "^xunit=", RegexOptions.IgnoreCase))
                {
                    m_sXUnit = str.Replace("xunit=", "").Trim();
                    // xunit must equal a CONFIG_OUTPUT_TYPE entry once spaces are removed. Without
                    // a match, m_iXUnit keeps its previous value, which starts at 0.
                    for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE.Length; j++)
                    {
                        // Spaces are stripped from the table entry only, so an entry "a b" matches
                        // the argument "ab" but not "a b".
                        string sTemp = CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE[j].Replace(" ", "").Trim();
                        if (m_sXUnit.Equals(sTemp))
                        {
                            m_iXUnit = j;
                            break;
                        }
                    }
                }

                else if (Regex.IsMatch(str, "^normalizefactor=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("normalizefactor=", "").Trim();
                    dValue = double.NaN;
                    // An unparsable factor keeps the previous value, NaN unless an earlier
                    // occurrence parsed, and setConfigParam reports NaN as invalid when a counter
                    // path is set.
                    if (Double.TryParse(sBuf, out dValue))
                    {
                        m_dNormFactor = dValue;
                    }
                }

                else if (Regex.IsMatch(str, "^darkfactor=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("darkfactor=", "").Trim();
                    dValue = double.NaN;
                    if (Double.TryParse(sBuf, out dValue))
                    {
                        m_dDarkFactor = dValue;
                    }
                }

                else if (Regex.IsMatch(str, "^counterpath=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("counterpath=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    m_sCounterPath = sBuf;
                }

                else if (Regex.IsMatch(str, "^datatype=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("datatype=", "").Trim();
                    sBuf = sBuf.ToLower();
                    // Only "base" and "data" are recognised, in any case. Anything else leaves
                    // m_emDataType unchanged.
                    switch (sBuf)
                    {
                        case "base":
                            m_emDataType = emDataType.Background;
                            break;
                        case "data":
                            m_emDataType = emDataType.Sample;
                            break;
                        default:
                            break;
                    }
                }

                else if (Regex.IsMatch(str, "^psv=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("psv=", "").Trim();
                    dValue = 1.0;
                    m_dPsv = dValue;
                }
                else if (Regex.IsMatch(str, "^concwavlen=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("concwavlen=", "").Trim();
                    dValue = double.NaN;
                    if (Double.TryParse(sBuf, out dValue))
                    {
                        m_dWavelength = dValue;
                    }
                    else
                    {
                        // An unparsable wavelength becomes −1, which falls below any positive
                        // absorb-range minimum, so concentration stays disabled.
                        m_dWavelength = -1;         // unuse
                    }
                }
                else if (Regex.IsMatch(str, "^concsubwavlen=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("concsubwavlen=", "").Trim();
                    dValue = double.NaN;
                    if (Double.TryParse(sBuf, out dValue))
                    {
                        m_dSubWavelength = dValue;
                    }
                    else
                    {
                        m_dSubWavelength = -1;     // unuse
                    }
                }
                else if (Regex.IsMatch(str, "^absorbfile=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("absorbfile=", "").Trim();
                    sBuf = sBuf.Replace("/", "\\");
                    m_sAbsorbFile = sBuf;
                }
                else if (Regex.IsMatch(str, "^concfactor=", RegexOptions.IgnoreCase))
                {
                    sBuf = str.Replace("concfactor=", "").Trim();
                    dValue = double.NaN;
                    if (Double.TryParse(sBuf, out dValue))
                    {
                        m_dConcFactor = dValue;
                    }
                    else
                    {
                        m_dConcFactor = -1;     // unuse
                    }
                }
                else if (Regex.IsMatch(str, "^debug", RegexOptions.IgnoreCase))
                {
                    // The match is a prefix test, so any argument that begins with debug, such as
                    // debug=0, turns debug on.
                    m_bDebug = true;
                }
                else
                {
                    // Unrecognised arguments are kept only for the settings log.
                    m_sOther = m_sOther + str + "\t";
                }
            }


            // Get Facility information.
            if (sFacilityStr.Length > 0)
            {
                // A negative chno skips the lookup, leaving the facility fields at their initial
                // values, so the column id stays empty.
                if (iFacilityCh >= 0)
                {
                    getFacilityInfo(sFacilityStr, iFacilityCh);
                }
            }


            // Bk
            if (m_emDataType == emDataType.Background)
            {
                // Any basepath given is dropped for background runs.
                m_sBackgroundFile = "";
            }
        }




        /// <summary>
        /// Check Image list
        /// </summary>
        /// <param name="sPath">Target folder</param>
        /// <param name="bImg">Check image files</param>
        /// <returns>True=OK, False=NG</returns>
        public bool chkFileList(string sPath, bool bImg)
        {
            // Only bImg = true lists anything; with false the method returns false. m_sErrMsg is
            // cleared first, so after a false result it holds a listing error, or stays empty when
            // the folder simply had no images.
            bool bRet = false;

            m_sErrMsg = "";

            List<string> arrImgFile = new List<string>();
            arrImgFile.Clear();

            // Get files in the folder.
            if (bImg)
            {
                if (getImgList(sPath, ref arrImgFile) && arrImgFile.Count > 0)
                {
                    bRet = true;
                }
            }

            return bRet;
        }



        /// <summary>
        /// Get Absorb Info
        /// </summary>
        /// <param name="sPath">Target Path(Full path)</param>
        /// <returns>True=OK, False=NG</returns>
        private bool getConcInfo(string sPath)
        {
            // Reads the absorb file as Shift_JIS text and keeps the lines that split on single
            // spaces into exactly seven fields, taking field 0 as the wavelength and field 6 as
            // the absorbance. A line with doubled spaces gets extra empty fields and is skipped
            // unless its count still comes to seven. Lines whose numbers do not parse are skipped
            // too. The list is cleared first, so it holds only the latest file.
            bool bRet = false;

            if (null == ARR_CONC_INFO)
            {
                ARR_CONC_INFO = new List<stConcItem>();
            }

            ARR_CONC_INFO.Clear();

            System.IO.StreamReader cSr = null;
            try
            {
                cSr = new System.IO.StreamReader(sPath,
                    System.Text.Encoding.GetEncoding("Shift_JIS"));

                // A file with no usable line still returns true with an empty list. getConcValue
                // then gets NaN and keeps the concentration at 1.
                while (cSr.EndOfStream == false)
                {
                    string line = cSr.ReadLine();
                    string[] values = line.Split(' ');
                    double dVal = 0;

                    if (7 == values.Length)
                    {
                        stConcItem stTemp = new stConcItem();
                        if (double.TryParse(values[0], out dVal))
                        {
                            stTemp.dWavelength = dVal;

                            dVal = 0;

                            if (double.TryParse(values[6], out dVal))
                            {
                                stTemp.dAbs = dVal;
                                ARR_CONC_INFO.Add(stTemp);
                            }
                        }

                    }
                }

                bRet = true;
            }
            catch (System.Exception e)
            {
                // Any read error, such as a missing or locked file, returns false with the
                // exception text in m_sErrMsg.
                m_sErrMsg = e.Message;
                bRet = false;
            }
            finally
            {
                if (cSr != null)
                {
                    cSr.Close();
                    cSr.Dispose();
                    cSr = null;
                }
            }
            return bRet;
        }

        public double getAbsToApproxWavelength(double dWavelength)
        {
            // Works in two steps: snap the request to the nearest listed wavelength, then fetch
            // the absorbance stored for that exact value. Example: with entries 279 → 0.81 and 281
            // → 0.79, a request of 280 snaps to 279 and returns 0.81.
            double dRetAbsVal = double.NaN;

            double wave = getApproxWavelength(dWavelength);
            if (!double.IsNaN(wave))
            {
                dRetAbsVal = getAbsValue(wave);
            }

            return dRetAbsVal;
        }

        /// <summary>
        /// Exact equality is reliable here because the caller passes in a wavelength taken from
        /// ARR_CONC_INFO itself. Returns NaN when nothing matches.
        /// </summary>
        private double getAbsValue(double dWavelength)
        {
            // Returns the first entry with that wavelength, so a duplicated wavelength always
            // yields its earlier absorbance.
            double dRetVal = double.NaN;
            for (int i = 0; i < ARR_CONC_INFO.Count; i++)
            {
                if (dWavelength == ARR_CONC_INFO[i].dWavelength)
                {
                    dRetVal = ARR_CONC_INFO[i].dAbs;
                    break;
                }
            }

            // Picks the listed wavelength nearest to the requested one, so a requested value
            // between two sampled points still finds an absorbance. A tie keeps the earlier entry
            // because the test is a strict "greater than". An empty list returns NaN. For example,
            // with entries 279 and 281 and a request of 280, 279 is returned.
            return dRetVal;
        }

        private double getApproxWavelength(double dWavelength)
        {
            double dRet = double.NaN;
            double dTempVal = double.NaN;
            double dTemp = double.NaN;
            // dTemp starts as NaN, and every comparison with NaN is false, so the first entry
            // seeds the best distance before the strict comparison takes over.
            for (int i = 0; i < ARR_CONC_INFO.Count; i++)
            {
                dTempVal = Math.Abs(ARR_CONC_INFO[i].dWavelength - dWavelength);
                if (double.IsNaN(dTemp))
                {
                    dTemp = dTempVal;
                    dRet = ARR_CONC_INFO[i].dWavelength;
                }

                if (dTemp > dTempVal)
                {
                    dTemp = dTempVal;
                    dRet = ARR_CONC_INFO[i].dWavelength;
                }
            }
            return dRet;
        }


        /// <summary>
        /// Returns false both on a listing error (m_sErrMsg set) and on an empty folder (m_sErrMsg
        /// unchanged).
        /// </summary>
        public bool getImgList(string sPath, ref List<string> retFileList)
        {
            bool bRat = false;

            // The extensions come from the file type chosen by the filetype argument, so only
            // files of that detector format are listed.
            string sFileTypeId = CLS_SETUP.CLS_CONF_PRC.getExtensionToFileTypeId(m_sFileTypeId);
            string[] arrTgtExt = CLS_SETUP.CLS_CONF_PRC.getImgExtension(sFileTypeId);

            retFileList.Clear();

            if (CLS_COMMON.getFileList(sPath, arrTgtExt, ref retFileList))
            {
                if (retFileList.Count > 0)
                {
                    bRat = true;
                }
            }
            else
            {
                m_sErrMsg = CLS_COMMON.getErrMsg();
            }

            return bRat;
        }


        public bool getDatList(string sPath, ref List<string> retFileList)
        {
            bool bRat = false;

            // Same contract as getImgList, but lists only .dat files.
            string[] arrTgtExt = new string[1] { ".dat" };

            retFileList.Clear();

            if (CLS_COMMON.getFileList(sPath, arrTgtExt, ref retFileList))
            {
                if (retFileList.Count > 0)
                {
                    bRat = true;
                }
            }
            else
            {
                m_sErrMsg = CLS_COMMON.getErrMsg();
            }

            return bRat;
        }

        /// <summary>
        /// Fills CONFIG_INFO.Range before makeArrProcessUnit. In individual mode it sets ProcessAll
        /// = 1 and returns, so each image is averaged on its own. Otherwise, sample images are
        /// grouped into growing cumulative ranges, and background images are all averaged together
        /// under BACKGROUND_ALL (ProcessAll = 2).
        /// </summary>
        private void setUnitRange(string sImgPath, bool bSample, bool bIndiv)
        {
            // Everything is reset first, so the ProcessAll and ProcessAllName set by
            // setConfigParam are replaced on every poll. If listing or sorting fails, no range is
            // added and ProcessAll stays 0.
            string sErrMsg = "";

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 0;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = "";
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();

            if (bIndiv)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 1;
                return;
            }

            List<string> arrSampleFiles = new List<string>();

            arrSampleFiles.Clear();

            // Get sample files in the folder 
            if (getImgList(sImgPath, ref arrSampleFiles) && arrSampleFiles.Count > 0)
            {
                // Sort file name
                if (bSample)
                {
                    // Sample files are sorted by name, so the cumulative ranges follow file order.
                    if (CLS_COMMON.sortList(arrSampleFiles.ToArray(), ref arrSampleFiles, ref sErrMsg))
                    {
                        int iCnt = 0;
                        int iAddCnt = 0;

                        // Replace Range time
                        string sTempNameBase = CLS_COMMON.getFileNameWithoutExtension(arrSampleFiles[0]);

                        //10分割
                        int iSplit = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageFileSplit;

                        // Cumulative split example: 25 files with LinkageFileSplit = 10 give
                        // iAddCnt = 2 and 10 ranges covering the first 2, 4, …, 18 files, and the
                        // last range covers all 25. With fewer files than the split count, each
                        // range grows by one file. An iSplit of 0 would make the division by
                        // iSplit below undefined.
                        if (arrSampleFiles.Count >= iSplit)
                        {
                            //デフォルト値 = floor(ファイル数 / 10)
                            iAddCnt = (int)Math.Floor((double)arrSampleFiles.Count / (double)iSplit);
                            iCnt = iSplit;
                        }
                        else
                        {
                            //ファイルが10以下なら個別にする
                            iCnt = arrSampleFiles.Count;          // use non process
                        }

                        // With fewer files than iSplit, iAddCnt remains 0. For 4 files the ranges
                        // are therefore _m0, _m0, _m0 and _m4, and only the last one holds files.
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();

                        // division 100%
                        for (int i = 0; i < iCnt; i++)
                        {
                            clsImgAggrPrj.clsRangeSpecification stTemp = new clsImgAggrPrj.clsRangeSpecification();
                            // Range ids are the index padded to three digits: 000, 001, and so on.
                            stTemp.Id = CLS_COMMON.getDisitNumPadding(i.ToString(), "0", 3);
                            string sTempName = sTempNameBase;

                            int iVal = 0;

                            // The last range always takes every file, so the remainder left over
                            // by the floor division is not lost.
                            if (i == iCnt - 1)
                            {
                                // number of all 
                                iVal = arrSampleFiles.Count;
                            }
                            else
                            {
                                // Portion
                                iVal = (i + 1) * iAddCnt;
                            }

                            // The "_m<count>" suffix is what setCaptureDataToAnalysis later
                            // matches to tell cumulative results from individual ones.
                            sTempName = sTempName + "_m" + iVal.ToString();

                            stTemp.Name = sTempName;
                            stTemp.Process = 2;         //for calculate
                            // Each range starts from file 0 after the sort, so ranges overlap and
                            // are cumulative, not disjoint.
                            for (int j = 0; j < iVal; j++)
                            {
                                clsRangeItem cTemp = new clsRangeItem();
                                cTemp.No = CLS_COMMON.getDisitNumPadding(j.ToString(), "0", 3);
                                cTemp.FileName = arrSampleFiles[j];
                                stTemp.RangeItem.Add(cTemp);
                            }
                            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Add(stTemp);
                        }
                    }
                }
                else
                {
                    // Background
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 2;
                    // Background images are not split into ranges; the single name BACKGROUND_ALL
                    // covers them all.
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = BACKGROUND_ALL;
                }
            }
        }

        /// <summary>
        /// Loads each subtracted profile and runs AUTORG on it. retData and retResult stay
        /// index-aligned because both are added to only when the file loads. A failed AUTORG still
        /// yields a result row whose values are all NaN, so every loaded file appears in the
        /// output.
        /// </summary>
        private bool setDatDataToAnalysis(string[] arrFileList, ref List<clsAnalysisInfo> retData, ref List<clsAnaGuiResult> retResult )
        {
            retData.Clear();
            retResult.Clear();

            m_sErrMsg = "";

            double dStartVal = 0.0f;
            double dEndVal = 0.0f;

            bool bRet = false;
            // An empty list fails at once with a message. Otherwise the method returns true even
            // when no file loaded, leaving both lists empty.
            if (0 == arrFileList.Length)
            {
                m_sErrMsg = "There is no target file.";
                return bRet;
            }

            clsFuncAutorg cFunc = null;
            try
            {
                // One AUTORG helper, set to CSV output, serves all files and is disposed in
                // finally, even when a file throws.
                cFunc = new clsFuncAutorg(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe, m_bDebug);
                cFunc.Format = emOutputFormat.Csv;

                // Data Set
                for (int i = 0; i < arrFileList.Length; i++)
                {
                    clsAnalysisInfo stAna = new clsAnalysisInfo();
                    clsAnaGuiResult stGui = new clsAnaGuiResult();

                    // File names from getDatList are joined to the subtract folder to rebuild the
                    // full path.
                    string sPath = m_sSubtractionPath + arrFileList[i];

                    stAna.bEnable = true;

                    stAna.sFileName = sPath;
                    stAna.emClass = emAnaPltMode.Guinier;

                    ////
                    // Original data
                    ////
                    stAna.cOrgData.dFactor = 1.0;
                    stAna.cOrgData.dConc = 1.0;

                    // load file(SAngler's original format)
                    bool bLoad = CLS_DAT_FUNC.loadDatLnAnalysisToSAngler(sPath, "\t", emAnaPltMode.None, ref stAna);
                    // A file that fails to load is skipped without an error and adds nothing to
                    // either list.
                    if (bLoad)
                    {
                        // add analysis list
                        retData.Add(stAna);


                        stGui.sId = stAna.sId;
                        stGui.sFileName = stAna.sFileName;
                        // The concentration shown comes from cShowData as the loader filled it,
                        // while I0 per concentration below uses cOrgData.
                        stGui.dConc = stAna.cShowData.dConc;


                        // Perform Autorg run
                        bool bRetAutorg = cFunc.autorg(stAna.sFileName);

                        // cFunc.m_stResultData is read only when this call returned true, so a
                        // failed fit never picks up values from the previous file.
                        if (bRetAutorg)
                        {
                            stGui.bLineEnable = true;
                            stGui.dRg = cFunc.m_stResultData.dRg;
                            stGui.dDRg = cFunc.m_stResultData.dRgStdev;
                            stGui.dI0 = cFunc.m_stResultData.dI0;
                            stGui.dDI0 = cFunc.m_stResultData.dI0Stdev;
                            // I0 per concentration divides by cOrgData.dConc, which is set to 1.0
                            // above before loading.
                            stGui.dI0PerC = (stGui.dI0) / stAna.cOrgData.dConc;
                            stGui.dDI0PerC = (stGui.dDI0) / stAna.cOrgData.dConc;
                            // AUTORG point numbers are 1-based, and the profile indices are
                            // 0-based, hence the − 1.
                            stGui.cRangePt
                                = new clsDblRange(cFunc.m_stResultData.iFirstPoint - 1, cFunc.m_stResultData.iLastPoint - 1);
                            stGui.dQuality = cFunc.m_stResultData.dQuality;
                            stGui.iAggregated = cFunc.m_stResultData.iAggregated;


                            // Get q value.(min-max)
                            dStartVal = stAna.cOrgData.getAxisXValueToIndex(cFunc.m_stResultData.iFirstPoint - 1);
                            dEndVal = stAna.cOrgData.getAxisXValueToIndex(cFunc.m_stResultData.iLastPoint - 1);
                            stGui.cRangeX
                                = new clsDblRange(dStartVal, dEndVal);


                            // Get q^2 value.(min-max)
                            dStartVal = stAna.cOrgData.getAxisXSqValueToIndex(cFunc.m_stResultData.iFirstPoint - 1);
                            dEndVal = stAna.cOrgData.getAxisXSqValueToIndex(cFunc.m_stResultData.iLastPoint - 1);
                            stGui.cRangeXsq
                                = new clsDblRange(dStartVal, dEndVal);


                            // Get SRgLimit(q^2 range value to Rg)
                            getSRgLimit(stAna, stGui.cRangeXsq, stGui.dRg, ref stGui.cSRgLimit);

                            // Guinier line: ln I = ln I0 − (Rg² / 3)·q². For example, Rg = 20
                            // gives a slope of −133.33, and I0 = 100 gives an intercept of ≈
                            // 4.605. The endpoints span the fitted q² range.
                            stGui.dLineIntercept = Math.Log(stGui.dI0);
                            stGui.dLineSlope = -1.0f * (Math.Pow(stGui.dRg, 2) / 3.0f);
                            double dY = (stGui.dLineSlope * stGui.cRangeXsq.Min) + stGui.dLineIntercept;
                            stGui.cLineFromPos = new PointF((float)stGui.cRangeXsq.Min, (float)dY);

                            dY = (stGui.dLineSlope * stGui.cRangeXsq.Max) + stGui.dLineIntercept;
                            stGui.cLineToPos = new PointF((float)stGui.cRangeXsq.Max, (float)dY);


                        }
                        else
                        {
                            // On a failed fit every value is NaN except iAggregated, which is 0,
                            // and the line endpoints, which are default (0, 0) points.
                            stGui.bLineEnable = false;
                            stGui.dRg = double.NaN;
                            stGui.dDRg = double.NaN;
                            stGui.dI0 = double.NaN;
                            stGui.dDI0 = double.NaN;
                            stGui.dI0PerC = double.NaN;
                            stGui.dDI0PerC = double.NaN;
                            stGui.cRangePt = new clsDblRange(double.NaN, double.NaN);
                            stGui.cRangeX = new clsDblRange(double.NaN, double.NaN);
                            stGui.cRangeXsq = new clsDblRange(double.NaN, double.NaN);
                            stGui.dQuality = double.NaN;
                            stGui.iAggregated = 0;
                            stGui.dLineIntercept = double.NaN;
                            stGui.dLineSlope = double.NaN;
                            stGui.cLineFromPos = new PointF();
                            stGui.cLineToPos = new PointF();
                        }

                        retResult.Add(stGui);
                    }
                }

                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            finally
            {
                if (cFunc != null)
                {
                    cFunc.Dispose();
                    cFunc = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Converts the fitted q² range back to point indices and returns q·Rg at both ends (for
        /// example, q = 0.02 with Rg = 20 gives 0.4). If either index cannot be found, the limit
        /// stays NaN and false is returned.
        /// </summary>
        private bool getSRgLimit(clsAnalysisInfo cAna, clsDblRange cRangeXSq, double dRg, ref clsDblRange retLimit)
        {
            // cRange receives the indices whose q² values bound cRangeXSq. Its Min and Max are
            // truncated to int for the lookup, and the first-column value dFirst at each index is
            // multiplied by dRg.
            bool bRet = false;
            retLimit = new clsDblRange(double.NaN, double.NaN);

            double dStart = double.NaN;
            double dEnd = double.NaN;
            double dLimitStart = double.NaN;
            double dLimitEnd = double.NaN;

            clsDblRange cRange = new clsDblRange(double.NaN, double.NaN);

            cAna.cOrgData.getIndexRangeToAxisXSqRange(cRangeXSq, ref cRange);
            if (double.IsNaN(cRange.Min) || double.IsNaN(cRange.Max))
            {
                bRet = false;
            }
            else
            {
                dStart = cAna.cOrgData.arrData[(int)cRange.Min].dFirst;
                dEnd = cAna.cOrgData.arrData[(int)cRange.Max].dFirst;
                dLimitStart = dStart * dRg;
                dLimitEnd = dEnd * dRg;
                retLimit = new clsDblRange(dLimitStart, dLimitEnd);

                bRet = true;
            }

            return bRet;
        }



        /// <summary>
        /// Splits the results by file name: names ending "_m&lt;n&gt;_sub.dat" or "_all_sub.dat"
        /// are cumulative and go to the collect output when bIndiv is false, and all other names go
        /// to the individual output when bIndiv is true. arrResult must be index-aligned with
        /// arrData.
        /// </summary>
        private bool setCaptureDataToAnalysis(
                List<clsAnalysisInfo> arrData, 
                List<clsAnaGuiResult> arrResult, 
                bool bIndiv,
                ref clsAnaOutput retOutput
                )
        {
            // retOutput is reset and its lists are cleared first, so only this call's selection is
            // left in it.
            bool bRet = false;

            retOutput.bCollect = false;
            retOutput.bIndiv = true;
            retOutput.sCollectFile = "";
            retOutput.sPath = "";

            retOutput.arrList.Clear();
            retOutput.arrResult.Clear();


            // False only when the input list is empty. An output that receives no entries still
            // counts as success.
            if (0 == arrData.Count)
            {
                m_sErrMsg = "Thare is no target file.";
                return bRet;
            }

            for (int i = 0; i < arrData.Count; i++)
            {
                clsAnalysisInfo cAna = arrData[i];
                clsAnaGuiResult stResult = arrResult[i];

                // Filename updown amount
                if (Regex.IsMatch(cAna.sFileName, "_m\\d{1,}_sub.dat$")
                    || Regex.IsMatch(cAna.sFileName, "_all_sub.dat$"))
                {
                    // Example: "x_m10_sub.dat" and "x_all_sub.dat" count as cumulative, and
                    // "x_001_sub.dat" as individual. Across the pair of calls from
                    // outputCaptureImageToAnalysis, each result lands in exactly one of the two
                    // outputs.
                    if (!bIndiv)
                    {
                        retOutput.arrList.Add(cAna);
                        retOutput.arrResult.Add(stResult);
                    }
                }
                else
                {
                    if (bIndiv)
                    {
                        retOutput.arrList.Add(cAna);
                        retOutput.arrResult.Add(stResult);
                    }
                }
            }

            bRet = true;

            return bRet;
        }



        /// <summary>
        /// Return codes: -1 means an error (details in retErrs), 0 means nothing to process on this
        /// poll, 1 means all units were averaged, and 9 means AVERAGE_END_CNT consecutive empty
        /// polls have passed. Each 9 also switches m_bIndiv to false, so the next call builds
        /// cumulative or "all" ranges instead of per-image ones.
        /// </summary>
        private int runAutoAveProc(ref List<string> retErrs)
        {
            int iRet = -1;
            retErrs.Clear();

            string sBuf = "";
            List<string> arrMsg = new List<string>();

            clsImgAggrPrj.clsSetting CLS_FUNC2 = new clsImgAggrPrj.clsSetting();

            // ***************************
            // *  Check input image file
            // ***************************
            Console.WriteLine("<check>: " + GC.GetTotalMemory(false));

            // The data type decides the grouping: sample runs may get cumulative ranges, and
            // background runs get an all-image average.
            CLS_LOG.WriteOneLine("-->> Check file.", true);
            bool bLinkageProcessData = false;
            if (m_emDataType.Equals(emDataType.Sample))
            {
                bLinkageProcessData = true;
            }
            // The range setup must happen before makeArrProcessUnit, which builds the units from
            // CONFIG_INFO.Range and ProcessAll.
            setUnitRange(m_sImgPath, bLinkageProcessData, m_bIndiv);

            if (!CLS_SETUP.makeArrProcessUnit())
            {
                retErrs.Add("- " + CLS_SETUP.getErrMsg() + "[makeUnit]");
                return iRet;
            }

            // An empty unit list means there is nothing to do this poll, and no error is raised.
            if (0 == CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count)
            {
                // Counts consecutive empty polls. It is reset to 0 once there is work to do, so
                // only an unbroken run of empty polls ends the loop.
                m_iAverageEndCnt++;

                if (m_iAverageEndCnt >= AVERAGE_END_CNT)
                {
                    iRet = 9;           // end
                    m_bIndiv = false;
                }
                else
                {
                    iRet = 0;           // nonprocess
                }
                
                return iRet;
            }


            // ***************************
            // *  Start proc  
            // ***************************
            Console.WriteLine("<Start Ave>: Mem=" + GC.GetTotalMemory(false));

            CLS_LOG.WriteOneLine("-->> Averaging Start.", true);
            // Work was found, so the empty-poll count starts over.
            m_iAverageEndCnt = 0;

            // Lists every unit's files on the console before processing, for tracing.
            for (int i = 0; i < CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count; i++)
            {
                clsAveragingProcess stObg = CLS_SETUP.ARR_PROCESS_UNIT_ALL[i];

                List<string> arrTempProcData = new List<string>(stObg.arr_Process);
                for (int j = 0; j < arrTempProcData.Count; j++)
                {
                    string s = i.ToString() + "[" + j.ToString() + "] " + arrTempProcData[j].ToString();
                    Console.WriteLine(s);
                }
            }


            // mask data
            string sMaskFile = "";
            // The mask array is sized width × height from CONFIG_INFO and must match the
            // dimensions passed to loadMaskData.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                sMaskFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
                // A new mask array is made on every poll that has work, then initialised and
                // filled from the mask file. A load failure ends the poll with -1 before any unit
                // is averaged.
                CLS_SETUP.MASK_DATA = new bool[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight];
                CLS_SETUP.initMaskData((int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);
                if (!CLS_SETUP.loadMaskData(sMaskFile, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight))
                {
                    retErrs.Add("- " + CLS_SETUP.getErrMsg() + "[loadMaskData]");
                    return iRet;
                }
            }

            // Count load
            string sCountFile = "";
            // Counter normalisation is loaded only when StandardFlg == 1, which setConfigParam
            // sets only when the counter file exists.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
            {
                // StandardFlg values other than 1 load no counter file here.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 1)
                {
                    sCountFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile;

                    // Get Facility info
                    string sFacilityId = CLS_SETUP.CLS_CONF_PRC.getFacilityIdToCount(
                            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo);

                    clsFacility cFacilityTemp = new clsFacility();
                    if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFacilityId, 2, ref cFacilityTemp))
                    {
                        retErrs.Add("- " + CLS_SETUP.CLS_CONF_PRC.getErrMsg() + "[getFacilityInfo]");
                        return iRet;
                    }

                    if (!CLS_SETUP.loadStandardInfo(sCountFile, cFacilityTemp))
                    {
                        retErrs.Add("- " + CLS_SETUP.getErrMsg() + "[loadStandardInfo]");
                        return iRet;
                    }
                }
            }

            // Units are averaged in list order. Each unit loads its images, sums every ring and
            // saves one profile.
            for (int i = 0; i < CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count; i++)
            {
                clsAveragingProcess stObg = CLS_SETUP.ARR_PROCESS_UNIT_ALL[i];

                List<string> arrTempProcData = new List<string>(stObg.arr_Process);
                List<string> arrNameList = new List<string>();

                bool bErr = false;

                arrMsg.Clear();

                sBuf = "Averaging [" + i.ToString() + "] ...OK.";
                arrMsg.Add(sBuf);

                // A unit with no files is skipped silently and still counts as success.
                if (stObg.arr_Process.Count > 0)
                {
                    try
                    {
                        clsImgAggrPrj.clsImgAggr clsAverage = null;

                        // A new aggregator is made for each unit from the shared config and
                        // disposed after its file is saved.
                        clsAverage = new clsImgAggrPrj.clsImgAggr(CLS_SETUP.CLS_CONF_PRC);

                        string outStr = stObg.sName;

                        string TimeString = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");              // Measurement start time

                        List<clsAggregateData> arrOutDataAll = new List<clsAggregateData>();


                        // The StandardFlg test decides whether loadImgData applies counter
                        // normalisation to the images.
                        if (!CLS_SETUP.loadImgData(arrTempProcData,
                            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0 ? true : false,
                            ref clsAverage, null))
                        {
                            
                            // Errors inside a unit are thrown as exceptions whose text carries a
                            // bracketed step tag, so the catch below records which step failed.
                            throw new Exception("- " + CLS_SETUP.getErrMsg() + "[loadImgData]");
                        }

                        // mask data set
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
                        {
                            clsAverage.setMaskData(CLS_SETUP.MASK_DATA);
                        }


                        // The log names the first image and, when there are several images, a file
                        // count.
                        sBuf = " - ImageFile: " + arrTempProcData[0];
                        if (arrTempProcData.Count > 1)
                        {
                            sBuf = sBuf + " ... " + CLS_COMMON.getFileNumStr(arrTempProcData.Count);
                        }
                        arrMsg.Add(sBuf);

                        // Center coordinates setting
                        clsAverage.setCircleCenter((double)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                                                   (double)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
                        // clear data
                        clsAverage.RESULT_DATA.clearAggrData();



                        // SUM始め　******************
                        // Ring-shaped pixel sum
                        for (int iCnt = 0; iCnt < CLS_SETUP.ARR_COORDINATE.Count; iCnt++)
                        {
                            // Rings are summed in the order procInitAverage built them, and each
                            // gets radius iCnt + 1. A ring for which setAggregateDist returns
                            // false is left out of the profile, so the output can have fewer rows
                            // than there are rings.
                            List<Point> tempPointList = (List<Point>)CLS_SETUP.ARR_COORDINATE[iCnt];

                            clsAggregateData clsOutCalcAgrData = new clsAggregateData();
                            if (clsAverage.setAggregateDist(tempPointList, iCnt + 1, arrTempProcData.Count, ref clsOutCalcAgrData))
                            {
                                arrOutDataAll.Add(clsOutCalcAgrData);
                            }
                            clsOutCalcAgrData = null;
                            tempPointList = null;
                        }
                        // Add list of calculation
                        clsAverage.RESULT_DATA.addrangeAggrData(arrOutDataAll);   // Data list -> List

                        // SUM終り    ******************

                        // check output folder
                        if (!CLS_COMMON.chkDirExists(m_sAveragePath))
                        {
                            // The average folder is created on demand, checked again for every
                            // unit.
                            if (!CLS_COMMON.createDirectory(m_sAveragePath))
                            {
                                throw new Exception("- " + CLS_COMMON.getErrMsg() + "[SaveOutput]");
                            }
                        }



                        string sColNo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo;
                        clsCounterFile cTemp = new clsCounterFile();
                        // The header shows the counter's name when the column id is found, and the
                        // raw id otherwise.
                        if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(sColNo, ref cTemp))
                        {
                            sColNo = cTemp.Name;
                        }


                        // Output File extension
                        // 0=None, 1=TIFF, 2=Rigaku, 3=CBF
                        int iExtId = 0;
                        // The output format code follows the first image's extension, compared
                        // exactly as getFileExtension returns it: .tif gives 1, .stl and .osc give
                        // 2, .cbf gives 3, and anything else gives 0.
                        string sExtension = CLS_COMMON.getFileExtension(arrTempProcData[0]);
                        if (sExtension.Equals(".tif"))
                        {
                            iExtId = 1;
                        }
                        else if (sExtension.Equals(".stl"))
                        {
                            iExtId = 2;
                        }
                        else if (sExtension.Equals(".osc"))
                        {
                            iExtId = 2;
                        }
                        else if (sExtension.Equals(".cbf"))
                        {
                            iExtId = 3;
                        }

                        List<string> arrOutHeaderList = new List<string>();

                        arrOutHeaderList = clsAverage.getOutputHeaderLine(TimeString, arrTempProcData, iExtId,
                                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO, sColNo, CLS_SETUP.ABS_AVE_VALUE);

                        // File Output
                        if (!clsAverage.saveAggrDataFile(outStr, "\t", arrOutHeaderList, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO))
                        {
                            throw new Exception("- " + clsAverage.getErrMsg() + "[SaveOutput]");
                        }
                        sBuf = " - OutputFile: " + outStr;
                        arrMsg.Add(sBuf);



                        arrOutDataAll = null;
                        cTemp = null;
                        arrOutHeaderList = null;


                        clsAverage.Dispose();
                        clsAverage = null;


                        // Add history of file number
                        if (CLS_SETUP.AUTORUN_ON && stObg.iUnit == 1 && stObg.arr_Process.Count > 0)
                        {
                            CLS_SETUP.AUTORUN_PRCED_FILE.Add(stObg.arr_Process[0]);
                        }

                        // A full collection runs after each unit, before the next set of images is
                        // loaded.
                        GC.Collect();
                    }
                    catch (Exception e)
                    {
                        bErr = true;
                        
                        retErrs.Add(e.Message);
                        arrMsg.Add(e.Message);
                    }
                    finally
                    {
                        // The unit's messages go to CLS_LOG in finally, whether it succeeded or
                        // threw. On an error the list holds the pre-set OK line followed by the
                        // error text.
                        if (arrMsg.Count > 0)
                        {
                            CLS_LOG.Write(arrMsg.ToArray(), true);
                        }
                    }
                }

                // The first failing unit aborts the rest. ARR_PROCESS_UNIT_ALL is then left
                // uncleared, and the units already written stay on disk.
                if (bErr)
                {
                    return iRet;
                }
                stObg = null;

                Console.WriteLine("[" + i.ToString() + "] Output: " + CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff"));
            }
            // Clearing the units here means a later poll rebuilds them from scratch.
            CLS_SETUP.ARR_PROCESS_UNIT_ALL.Clear();

            Console.WriteLine("<end> " + CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff"));

            CLS_LOG.WriteOneLine("<<-- Averaging End.", true);
            Console.WriteLine("Mem=" + GC.GetTotalMemory(false));

            iRet = 1;
            return iRet;
        }



        /// <summary>
        /// Writes a Log, a Kratky and a Guinier file for each profile into the matching subfolder
        /// of cOutput.sPath, then one collected Guinier result. A failed write adds an NG line and
        /// a detail line built from m_sErrMsg, which this method cleared at the start, and the loop
        /// carries on. Nothing is returned.
        /// </summary>
        private void outputAnalysisData(clsAnaOutput cOutput)
        {
            m_sErrMsg = "";

            List<string> arrMsg = new List<string>();
            arrMsg.Clear();

            string sMsg = "";

            string sTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");
            string sPath = "";

            //
            // Output analysis individual result
            //
            for (int i = 0; i < cOutput.arrList.Count; i++)
            {
                clsAnalysisInfo cAna = cOutput.arrList[i];
                clsAnaGuiResult cResult = cOutput.arrResult[i];
                // The same clsAnalysisInfo is reused for three plot types, so its emClass ends as
                // Guinier after the loop.
                cAna.emClass = emAnaPltMode.Log;
                // The folder index is (int)emClass − 1, so Log, Kratky and Guinier must map to 1,
                // 2 and 3 to pick "log", "kratky" and "guinier".
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass - 1];
                sPath = CLS_COMMON.chkPathEnd(sPath);
                sMsg = "- [" + i.ToString() + "] Log " + cAna.sFileName + " ...";
                if (!CLS_OUTPUT.outputIndivAnalysisData(sTime, sPath, emStdState.None, cAna, cResult))
                {
                    sMsg += "NG";
                    arrMsg.Add(sMsg);
                    sMsg = "-- " + m_sErrMsg;
                }
                else
                {
                    sMsg += "OK";
                }
                arrMsg.Add(sMsg);

                cAna.emClass = emAnaPltMode.Kratky;
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass - 1];
                sPath = CLS_COMMON.chkPathEnd(sPath);
                sMsg = "- [" + i.ToString() + "] Kratky " + cAna.sFileName + " ...";
                if (!CLS_OUTPUT.outputIndivAnalysisData(sTime, sPath, emStdState.None, cAna, cResult))
                {
                    sMsg += "NG";
                    arrMsg.Add(sMsg);
                    sMsg = "-- " + m_sErrMsg;
                }
                else
                {
                    sMsg += "OK";
                }
                arrMsg.Add(sMsg);

                cAna.emClass = emAnaPltMode.Guinier;
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass - 1];
                sPath = CLS_COMMON.chkPathEnd(sPath);
                sMsg = "- [" + i.ToString() + "] Guinier " + cAna.sFileName + " ...";
                if (!CLS_OUTPUT.outputIndivAnalysisData(sTime, sPath, emStdState.None, cAna, cResult))
                {
                    sMsg += "NG";
                    arrMsg.Add(sMsg);
                    sMsg = "-- " + m_sErrMsg;
                }
                else
                {
                    sMsg += "OK";
                }
                arrMsg.Add(sMsg);

            }

            //
            // Output collect guinier result
            //

            sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[2];
            sPath = CLS_COMMON.chkPathEnd(sPath);

            // Every profile in cOutput goes into one collected result whose file name is set to
            // guinier_result, in the guinier folder.
            cOutput.sCollectFile = "guinier_result";
            sMsg = "- Guinier Result ...";
            if (!CLS_OUTPUT.outputCollectGuinierResult(sTime, sPath, cOutput))
            {
                sMsg += "NG";
                arrMsg.Add(sMsg);
                sMsg = "-- " + m_sErrMsg;
            }
            else
            {
                sMsg += "OK";
            }
            arrMsg.Add(sMsg);



            outputLog(arrMsg.ToArray());
        }



        /// <summary>
        /// Splits the results twice from the same lists, once for individual names and once for
        /// cumulative names, and each chart type then gets one image of each group. It returns
        /// false only when the result list is empty.
        /// </summary>
        private bool outputCaptureImageToAnalysis(clsAnaOutput cOutput)
        {
            bool bRet = false;

            clsAnaOutput cIndiv = new clsAnaOutput();
            clsAnaOutput cCollect = new clsAnaOutput();

            if (!setCaptureDataToAnalysis(
                    cOutput.arrList,
                    cOutput.arrResult,
                    true, ref cIndiv
                    ))
            {
                return bRet;
            }

            if (!setCaptureDataToAnalysis(
                    cOutput.arrList,
                    cOutput.arrResult,
                    false, ref cCollect
                    ))
            {
                return bRet;
            }


            // Output image data
            outputCaptureImage(cIndiv, cCollect, emAnaPltMode.Log);
            outputCaptureImage(cIndiv, cCollect, emAnaPltMode.Kratky);
            outputCaptureImage(cIndiv, cCollect, emAnaPltMode.Guinier);

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Draws two charts per plot type: one from the individual profiles ("indiv…png") and one
        /// from the cumulative profiles ("multi…png").
        /// </summary>
        private void outputCaptureImage(
            clsAnaOutput cIndiv,
            clsAnaOutput cCollect,
            emAnaPltMode emClass
            )
        {
            fmLinkageChart frmGraph = null;

            // Unlike the paths in outputAnalysisData, this path gets no trailing separator here.
            // cIndiv and cCollect are reused for all three plot types, with only the file name and
            // the path changed.
            string sPath = m_sAnalysisPath + ARR_OUTPUT_CLASS_DIR[(int)emClass - 1];

            // Output Individual picture
            cIndiv.sCollectFile = "indiv" + CLS_OUTPUT.getFileClass(emClass) + ".png";
            cIndiv.sPath = sPath;
            // The chart form receives cIndiv with the flag true for the individual image, and
            // cCollect with false below. What each form draws and saves is handled inside
            // fmLinkageChart.
            frmGraph = new fmLinkageChart(CLS_SETUP, CLS_LOG, CLS_OUTPUT, cIndiv, emClass, true, m_bDebug);
            // In debug mode ShowDialog blocks until each chart window is closed. Otherwise the
            // windows open modelessly and the run continues.
            if (m_bDebug)
            {
                frmGraph.ShowDialog();
            }
            else
            {
                frmGraph.Show();
            }


            // Output Collect picture
            cCollect.sCollectFile = "multi" + CLS_OUTPUT.getFileClass(emClass) + ".png";
            cCollect.sPath = sPath;
            frmGraph = new fmLinkageChart(CLS_SETUP, CLS_LOG, CLS_OUTPUT, cCollect, emClass, false, m_bDebug);
            if (m_bDebug)
            {
                frmGraph.ShowDialog();
            }
            else
            {
                frmGraph.Show();
            }

            frmGraph.Dispose();
            frmGraph = null;
        }
    }
}
