/*
 * Runs an unattended processing chain for detector images, driven by key=value startup arguments.
 * Init parses the arguments into paths, detector, facility, normalisation and concentration
 * settings, writes them into the shared CLS_SETUP configuration and a private averaging-info
 * struct, and creates the analysis writer only when parsing succeeds. procInitAverage then builds,
 * once per instance, the pixel rings around the calibrated image centre that every averaging pass
 * reads. procAutoAve is meant to be called repeatedly: each call rebuilds process units from the
 * image folder, averages new images ring by ring into .dat files, and records processed images so
 * later calls can skip them. After repeated empty calls it switches from per-image averaging to
 * ranged or combined averaging. procAutoSubtract and procAutoAnalysis then work only from files on
 * disk, with ErrMsg and ErrTrace shared by the helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using clsImgAggrPrj;
using emDataType = SAngler.emAutoDataType;

namespace SAngler
{
    /// <summary>
    /// Drives one unattended run: Init parses the startup arguments, procInitAverage builds the
    /// ring coordinates, procAutoAve averages images, procAutoSubtract removes the background and
    /// procAutoAnalysis runs Guinier analysis and writes results and charts.
    /// </summary>
    class clsAuto
    {
        #region 定数定義

        // ---------------------------<< 定数定義 >>----------------------------
        private const double THICKNESS_FACTOR = 3.291; //厚み補正係数
        // ---------------------------<< 定数定義 >>----------------------------

        #endregion 定数定義

        #region プライベート変数

        // ---------------------------<< 変数定義 >>---------------------------
        private stAveragingInfo m_stAveragingInfo; // 平均条件格納
        /// <summary>
        /// Turned on by any argument that begins with "debug" in any case; it is passed to the
        /// output, averaging-writer and fitting helpers, adds a Debug line to the settings log and
        /// makes each chart window modal.
        /// </summary>
        private bool m_bDebug; // デバッグ

        /// <summary>
        /// Detector kind chosen by filetype=: "p" and "r" give the two known kinds and any other
        /// letter gives None; it is only logged here, while m_sFileTypeId is what the configuration
        /// actually uses.
        /// </summary>
        private emFileType m_emFileType;
        /// <summary>
        /// Image width and height from imgsize=; they start at 0, a part that fails to parse keeps
        /// the earlier value, and SetConfigParam copies them into CONFIG_INFO before the
        /// calibration is loaded.
        /// </summary>
        private int m_iImgWidth;
        private int m_iImgHeight;
        /// <summary>
        /// Index of the entry in CONFIG_OUTPUT_TYPE that matched xunit=; it stays 0 when nothing
        /// matches, and SetConfigParam casts it straight to emOutputType, so that list and the enum
        /// must share their order.
        /// </summary>
        private int m_iXUnit;
        /// <summary>
        /// Facility from the facilitytype= letter, None when the letter is unknown; only
        /// emFacility.PF makes SetConfigParam attach a facility record to the averaging info.
        /// </summary>
        private emFacility m_emFacility;
        private int m_iImgColNo;

        /// <summary>
        /// True only when the absorbance file was read and GetConcValue produced a value; it is
        /// logged as ConcFlg, while the samples always take m_dConcValue, which stays 1.0
        /// otherwise.
        /// </summary>
        private bool m_bEnableConc;

        // Fileテータスの記録用
        private const string BACKGROUND_ALL = "background_all";

        /// <summary>
        /// Number of consecutive polls with nothing to average after which RunAutoAveProc reports
        /// completion (9).
        /// </summary>
        private const int AVERAGE_END_CNT = 3; // 平均処理fileがなくなった回数
        /// <summary>
        /// Consecutive polls that found nothing to average; any poll with work sets it back to 0
        /// and nothing else resets it, so once the limit is reached every further empty poll
        /// returns 9 again.
        /// </summary>
        private int m_iAverageEndCnt; // 平均処理fileがなくなった回数

        /// <summary>
        /// Set after the ring table is built, so procInitAverage builds CLS_SETUP.ARR_COORDINATE
        /// once per instance; nothing in this class clears it.
        /// </summary>
        private bool m_bCoordinateFlg;

        /// <summary>
        /// Shared setup object this class writes into: its configuration, ring table, mask data,
        /// normalisation mode and processed-file list are read back by the averaging helpers it
        /// calls.
        /// </summary>
        private clsSetup      CLS_SETUP;  // 初期設定管理クラス
        private clsLog        CLS_LOG;    // Log管理クラス
        /// <summary>
        /// Created by Init only after the arguments were accepted; data files, the Guinier table
        /// and the charts all go through it, so the analysis step depends on a successful Init.
        /// </summary>
        private clsAnalysisOutput CLS_OUTPUT; // Analysis結果Output
        /// <summary>
        /// Turns the averaging info into process units on every poll and holds them until the end
        /// of a successful pass.
        /// </summary>
        private clsProcessUnitFunc _ProcessUnit = new clsProcessUnitFunc();
        private clsEigerHdfPythonFunc _EigerPython;
        /// <summary>
        /// Built anew by each procAutoSubtract call; OutputSubtractLog reads its background and
        /// samples, so it must run after the samples are filled.
        /// </summary>
        private clsSubtractCondition1Info m_cSubCond = null;
        /// <summary>
        /// Wavelength and absorbance rows from the absorbance file, in file order; GetConcInfo
        /// clears and refills it, and the nearest-wavelength lookups search it from the start.
        /// </summary>
        public List<stConcItem> ARR_CONC_INFO;
        /// <summary>
        /// Logical processor count handed unchanged to every image load.
        /// </summary>
        private int _iTotalLogicalProcessor = 0;
        // ---------------------------<< 変数定義 >>---------------------------

        #endregion プライベート変数

        #region 公開プロパティー

        public emFileType FileType { get; private set; }
        public bool IsHdfData { get; private set; }
        /// <summary>
        /// Set from datatype=: "base" selects Background, "data" selects Sample, and any other
        /// value leaves it as it was; it decides the background handling in SetConfigParam and the
        /// split mode in SetUnitRange.
        /// </summary>
        public emDataType DataType { get; private set; }
        /// <summary>
        /// File name a sample run appends to the basepath folder; it is the BACKGROUND_ALL name of
        /// a background run's combined average with ".dat" added.
        /// </summary>
        public string BackgroundFileAll { get { return BACKGROUND_ALL + ".dat"; } }

        #endregion 公開プロパティー

        #region プライベート関数

        // Analysis
        private string[] ARR_OUTPUT_CLASS_DIR = { "log", "guinier", "kratky", "n_kratky" };
        /// <summary>
        /// Names used only for the log line; LinkageAutorg picks the entry, and
        /// SetDatDataToAnalysis uses the same value to choose which fitting call runs.
        /// </summary>
        private string[] AUTORG_APP = { "autorg", "autorg_kek" };

        // ---------------------------<< 変数定義 >>---------------------------
        clsCategoryDataAll m_cCategoryData = new clsCategoryDataAll();

        /// <summary>
        /// One category entry per process unit, individual units first and collect units after
        /// them; it is rebuilt on each poll that has work and replaced by the array each image load
        /// returns.
        /// </summary>
        private List<clsCategoryDataInfo> m_arrCategorySample = new List<clsCategoryDataInfo>();
        /// <summary>
        /// Application name and version, handed to the averaging, subtraction and analysis writers.
        /// </summary>
        private string m_sApplication = "";
        private string m_sVersion = "";

        private string m_sExePath = "";

        /// <summary>
        /// Detector file-type id found by exact name in DETECTOR_INFO for the filetype= letter;
        /// empty when that argument is missing or unmatched, which makes SetConfigParam refuse to
        /// start. It also selects the image extensions listed on each poll.
        /// </summary>
        private string m_sFileTypeId = "";
        /// <summary>
        /// Raw xunit= text, kept only to check that the argument was given.
        /// </summary>
        private string m_sXUnit = "";

        /// <summary>
        /// Counter column id that GetFacilityInfo takes from the facility's counter list for the
        /// channel; it is required only when a counter path is given.
        /// </summary>
        private string m_sNormColId = "";
        /// <summary>
        /// The chno= channel number itself, stored as the column index for image loading even when
        /// no column id was found.
        /// </summary>
        private int m_iNormColIndex = -1;
        /// <summary>
        /// NaN until normalizefactor= or darkfactor= parses; SetConfigParam rejects NaN only inside
        /// the counter block, so without a counter path they stay NaN and are just logged.
        /// </summary>
        private double m_dNormFactor = Double.NaN;
        private double m_dDarkFactor = Double.NaN;
        /// <summary>
        /// Counter file paths with slashes turned into backslashes; a counter path that exists
        /// switches on normalisation, and the dark counter path is copied along without an
        /// existence check.
        /// </summary>
        private string m_sCounterPath = "";
        private string m_sDarkCounterPath = "";

        /// <summary>
        /// Volume value; always 1.0, since the psv argument is not parsed.
        /// </summary>
        private double m_dPsv = 1.0;
        /// <summary>
        /// Sample and blank wavelengths: NaN when not given and -1 when they fail to parse, so
        /// either case falls outside the default 199 to 1000 range and no concentration is
        /// computed.
        /// </summary>
        private double m_dWavelength = Double.NaN;
        private double m_dSubWavelength = Double.NaN;
        /// <summary>
        /// Divisor of the concentration formula; NaN when absent and -1 when unparsable, both
        /// rejected by the greater-than-zero test in GetConcValue.
        /// </summary>
        private double m_dConcFactor = Double.NaN;
        /// <summary>
        /// Concentration given to every subtracted sample; GetConcValue resets it to 1.0 before
        /// trying to compute it.
        /// </summary>
        private double m_dConcValue = 1.0;
        /// <summary>
        /// Absorbance table path from absorbfile=; when the file does not exist SetConfigParam only
        /// adds an attention message.
        /// </summary>
        private string m_sAbsorbFile = "";
        /// <summary>
        /// Default absorbance wavelength range 199 to 1000, which a "min,max" system setting may
        /// override.
        /// </summary>
        private double m_dAbsorbRangeMin = 199;
        private double m_dAbsorbRangeMax = 1000;

        private int m_iAutorg = 1;

        /// <summary>
        /// Tab-joined list of arguments no key matched; it is only written to the settings log.
        /// </summary>
        private string m_sOther = "";

        private ArrayList ARR_RANGE_LIST = new ArrayList();
        // ---------------------------<< 変数定義 >>---------------------------

        #endregion プライベート関数

        #region 公開プロパティー

        public string CalFile { get; private set; } = "";
        public string MaskFile { get; private set; } = "";
        /// <summary>
        /// Image folder with a trailing separator; it is listed on every poll and required by
        /// SetConfigParam.
        /// </summary>
        public string ImgPath { get; private set; } = "";
        /// <summary>
        /// Full path of the background average a sample run subtracts; a background run clears it
        /// while parsing and SetConfigParam then sets "---", and procAutoSubtract waits for this
        /// file to appear.
        /// </summary>
        public string BackgroundFile { get; private set; } = "";
        public string PrefixPath { get; private set; } = "";
        public string LogPath { get; private set; } = "";
        /// <summary>
        /// Average folder with a trailing separator; averaged files are written here, subtraction
        /// reads its .dat files, and the subtract and analysis folders are derived from it, so both
        /// later steps need avepath.
        /// </summary>
        public string AveragePath { get; private set; } = "";
        public string SubtractionPath { get; private set; } = "";
        public string AnalysisPath { get; private set; } = "";
        /// <summary>
        /// Starts true so each poll averages images one by one; after the empty-poll limit
        /// RunAutoAveProc sets it false, and the next poll builds cumulative ranges for samples or
        /// one combined file for background instead.
        /// </summary>
        public bool Indiv { get; private set; } = true;
        /// <summary>
        /// Last error text and stack trace; most helpers clear them on entry and fill them on
        /// failure, so callers read them right after the failing call.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        #endregion 公開プロパティー

        #region コンストラクタ デストラクタ

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public clsAuto(string sPath, clsSetup cSet, clsLog cLog,clsEigerHdfPythonFunc cEiger, string sAppName, string sVersion, string[] args,int iTotalLogicalProcessor)
        {
            // The constructor only stores its collaborators and settings; nothing is parsed or
            // checked until Init is called with the arguments.
            m_sExePath = clsCommonUtil.chkPathEnd(sPath);
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            _EigerPython = cEiger;
            m_sApplication = sAppName;
            m_sVersion = sVersion;
            _iTotalLogicalProcessor = iTotalLogicalProcessor;
        }

        /// <summary>
        /// デストラクタ。インスタンス解放時に呼び出される処理を記述する
        /// </summary>
        ~clsAuto()
        {
            CLS_SETUP = null;
            CLS_LOG = null;
            m_cSubCond = null;
            CLS_OUTPUT = null;
            _ProcessUnit = null;
            _EigerPython = null;
            GC.Collect();
        }
        #endregion コンストラクタ デストラクタ

        #region Linkageパブリック関数

        /// <summary>
        /// Autorun初期化処理。
        /// </summary>
        /// <param name="args">起動時パラメータ</param>
        /// <returns>成功 - 初期化成功, 失敗 - 初期化失敗</returns>
        public bool Init(string[] args)
        {
            bool bRet = false;
            List<string> arrStr = new List<string>();
            List<string> arrErr = new List<string>();

            arrStr.Clear();
            arrErr.Clear();

            string sMsg = "Linkage Init Error.";

            // Darkの有無フラグ未設定の場合は無しに設定を行ってから起動時パラメータを確認する
            if (m_cCategoryData.DarkData == null)
            {
                // A dark entry is created when missing because SetConfigParam writes
                // DarkData.CounterFile when a counter path is given and would otherwise reach a
                // null entry.
                clsCategoryDataInfo cDark = new clsCategoryDataInfo();
                cDark.Category = emFileCategory.Dark;
                m_cCategoryData.SetCategoryDataInfo(emFileCategory.Dark, cDark, 0);
            }

            arrErr.Clear();

            // The absorbance range has to be read before the arguments are checked, because
            // SetConfigParam computes the concentration against it.
            SetAbsorbRange();

            // 起動時パラメータの確認
            if (SetConfigParam(args, ref arrErr) == false)
            {
                // 起動時パラメータエラー
                arrStr.Add(sMsg);
                // The error block lists every problem found, not only the first, because
                // SetConfigParam keeps checking after a failure.
                arrStr.AddRange(arrErr);

                OutputLog(arrStr.ToArray());

                bRet = false;
                return bRet;
            }
            else
            {
                // 起動時パラメータ動作

                bRet = true;
                // Success can still carry messages about optional settings that were dropped, such
                // as a missing mask, counter or absorbance file; these are logged as an attention
                // block rather than an error.
                if (arrErr.Count > 0)
                {
                    arrStr.Add("Linkage Init Attention.");
                    arrStr.AddRange(arrErr);
                    OutputLog(arrStr.ToArray());

                    arrErr.Clear();
                    arrStr.Clear();
                }
            }

            // The analysis writer exists only after a successful parse, so OutputAnalysisData and
            // the charts rely on Init having returned true.
            if(bRet) CLS_OUTPUT = new clsAnalysisOutput(CLS_SETUP, m_sApplication, m_sVersion, m_bDebug);

            return bRet;
        }

        private void SetAbsorbRange()
        {
            double dRangeValue = 0;
            // The setting must hold exactly two comma-separated values; a part that fails to parse
            // keeps its default.
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAbsorbRange.Length > 0)
            {
                // Example: "200,800" gives the range 200 to 800, "x,800" keeps 199 and sets 800,
                // and "200" alone or "1,2,3" keeps both defaults.
                string[] arrRange = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAbsorbRange.Split(',');
                if (arrRange.Length == 2)
                {
                    if (Double.TryParse(arrRange[0], out dRangeValue))
                    {
                        m_dAbsorbRangeMin = dRangeValue;
                    }
                    if (Double.TryParse(arrRange[1], out dRangeValue))
                    {
                        m_dAbsorbRangeMax = dRangeValue;
                    }
                }
            }
        }

        /// <summary>
        /// ログ出力。
        /// </summary>
        /// <param name="sMsgs">任意文字列</param>
        public void OutputLog(string[] sMsgs)
        {
            // Messages are dropped when log mode is off.
            if (CLS_LOG.LogMode)
            {
                CLS_LOG.Write(sMsgs);
            }
        }

        /// <summary>
        /// Logs every parsed setting in one block; SetConfigParam calls it at its end whether or
        /// not the checks passed, so a refused start still shows what was read.
        /// </summary>
        private void OutputSettingLog()
        {
            List<string> arrOutput = new List<string>();
            arrOutput.Clear();

            string sMsg1 = "";

            sMsg1 = "Config setting";
            arrOutput.Add(sMsg1);

            sMsg1 = "- DataType: " + DataType.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- BackgroundFile: " + BackgroundFile;
            arrOutput.Add(sMsg1);

            sMsg1 = "- Cali: " + CalFile;
            arrOutput.Add(sMsg1);

            sMsg1 = "- Mask: " + MaskFile;
            arrOutput.Add(sMsg1);

            sMsg1 = "- FileType: " + m_emFileType.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- ImgSize: W=" + m_iImgWidth.ToString() + " H=" + m_iImgHeight.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- ImgPath: " + ImgPath;
            arrOutput.Add(sMsg1);

            sMsg1 = "- AveragePath: " + AveragePath;
            arrOutput.Add(sMsg1);

            sMsg1 = "- XUnit: " + m_iXUnit.ToString();
            arrOutput.Add(sMsg1);

            // Factors that were never given print as NaN.
            sMsg1 = "- CntFactor: " + m_dNormFactor.ToString("0.0###");
            arrOutput.Add(sMsg1);

            sMsg1 = "- DarkFactor: " + m_dDarkFactor.ToString("0.0###");
            arrOutput.Add(sMsg1);

            sMsg1 = "- Facility: " + m_emFacility.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- CntPath: " + m_sCounterPath;
            arrOutput.Add(sMsg1);

            sMsg1 = "- CntCol: " + m_sNormColId;
            arrOutput.Add(sMsg1);

            sMsg1 = "- PSV: " + m_dPsv.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- ConcFlg: " + m_bEnableConc.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- WavlenA: " + m_dWavelength.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- WavlenB: " + m_dSubWavelength.ToString();
            arrOutput.Add(sMsg1);

            sMsg1 = "- AbsorbFile: " + m_sAbsorbFile;
            arrOutput.Add(sMsg1);

            sMsg1 = "- ConcFactor: " + m_dConcFactor.ToString("0.0###");
            arrOutput.Add(sMsg1);

            sMsg1 = "- ConcValue: " + m_dConcValue.ToString("0.0###");
            arrOutput.Add(sMsg1);
            
            sMsg1 = "- SubtractPath: " + SubtractionPath;
            arrOutput.Add(sMsg1);

            sMsg1 = "- AnalysisPath: " + AnalysisPath;
            arrOutput.Add(sMsg1);

            if(m_bDebug)
            {
                sMsg1 = "- Debug: " + m_bDebug.ToString();
                arrOutput.Add(sMsg1);
            }

            // Unrecognised arguments are listed last, tab separated as they were collected.
            sMsg1 = "- other: " + m_sOther;
            arrOutput.Add(sMsg1);

            OutputLog(arrOutput.ToArray());
        }

        /// <summary>
        /// Logs the background, the optional cell, the shared concentration and each sample path
        /// from m_cSubCond; it needs at least one sample, which the earlier GetDatList success
        /// provides.
        /// </summary>
        private void OutputSubtractLog()
        {
            List<string> arrOutput = new List<string>();
            arrOutput.Clear();

            string sMsg1 = "";

            sMsg1 = "SubtractInfo";
            arrOutput.Add(sMsg1);

            sMsg1 = "- BackgroundFile: " + m_cSubCond.Background.File;
            arrOutput.Add(sMsg1);

            string sCell = "";
            // A missing cell entry and one with an empty path both log a blank cell file.
            if (m_cSubCond.Cell != null)
            {
                if (m_cSubCond.Cell.File.Length > 0)
                {
                    sCell = m_cSubCond.Cell.File;
                }
            }
            sMsg1 = "- CellFile: " + sCell;
            arrOutput.Add(sMsg1);

            // Only the first sample's concentration is logged; all samples share it.
            sMsg1 = "- SampleConc: " + m_cSubCond.Samples[0].Conc.ToString(clsCommonUtil.getFormatToString(5));
            arrOutput.Add(sMsg1);

            for (int i = 0; i < m_cSubCond.Samples.Length; i++)
            {
                sMsg1 = "- Sample[" + i.ToString() + "]" + ": " + m_cSubCond.Samples[i].File;
                arrOutput.Add(sMsg1);
            }

            OutputLog(arrOutput.ToArray());
        }

        // -----------------------<< Averaging >>------------------------

        /// <summary>
        /// Averaging初期化処理。
        /// </summary>
        /// <returns>成功 - 初期化成功, 失敗 - 初期化失敗</returns>
        public bool procInitAverage()
        {
            // Returns true only on the call that builds the ring table; later calls skip the
            // build, still log the range and return false.
            bool bRet = false;
            List<string> arrStr = new List<string>();

            // 座標情報取得
            long lR = CLS_SETUP.CLS_IMG_OPE.GetCenterEdge(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                                                          CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y,
                                                          CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                                                          CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);

            double dR = 0;
            double dCosH = 0;
            double dCosV = 0;
            double dSh;
            double dSv;

            // 傾き方向での周回座標を取得する
            if (!m_bCoordinateFlg)
            {
                // The table lives on CLS_SETUP so every averaging pass reads the same rings; it is
                // replaced as a whole, never appended to.
                CLS_SETUP.ARR_COORDINATE = new List<Point[]>();

                // One ring of pixel coordinates per radius from 1 to the distance from the centre
                // to the image edge; ARR_COORDINATE[j-1] holds radius j.
                for (int j = 1; j <= lR; j++)
                {
                    List<Point> arrRetPt = new List<Point>();

                    // The tilt angles come from the calibration and are converted from degrees to
                    // radians on each pass; they do not depend on the radius.
                    dSh = clsSettingUtil.getRadianFromDegree(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH);
                    dSv = clsSettingUtil.getRadianFromDegree(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV);

                    dR = j;

                    // 傾きを考慮した座標取得
                    dCosH = dR * Math.Cos(dSh);
                    // Example: radius 10 with tilts of 0 and 60 degrees gives dCosH 10 and dCosV
                    // 5, and these projected radii go with the plain radius into the ring search.
                    dCosV = dR * Math.Cos(dSv);

                    CLS_SETUP.CLS_IMG_OPE.GetAllCoordinatesCircle(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center,
                                                                  CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                                                                  CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight,
                                                                  dR,
                                                                  dCosH,
                                                                  dCosV,
                                                                  ref arrRetPt);

                    CLS_SETUP.ARR_COORDINATE.Add(arrRetPt.ToArray());

                    arrRetPt = null;
                }
                m_bCoordinateFlg = true;
                bRet = true;
            }

            // The range line is logged on every call, also when the table already existed.
            arrStr.Clear();
            arrStr.Add("<<-- Coordinate End.");
            arrStr.Add("- Range: 0-" + lR.ToString());
            OutputLog(arrStr.ToArray());

            return bRet;
        }

        /// <summary>
        /// Reports whether the imgpath folder exists; it does not look for images, which
        /// CheckFileList does.
        /// </summary>
        public bool procCheckImgDir()
        {
            return clsCommonUtil.chkDirExists(ImgPath);
        }

        /// <summary>
        /// Averaging処理。
        /// </summary>
        /// <returns>-1:エラー、0:継続の必要あり(Indivが変わった場合も含む)、9処理の完了(Noticeの結果なども含む)</returns>
        public int procAutoAve()
        {
            // Wraps RunAutoAveProc and logs an error block only for negative results; 0, 1 and 9
            // go back unchanged for the caller's polling loop.
            List<string> arrStr = new List<string>();
            List<string> arrErr = new List<string>();
            arrStr.Clear();
            arrErr.Clear();

            string sMsg = "Linkage Average Error.";

            int iRet = RunAutoAveProc(ref arrErr);

            if (iRet < 0)
            {
                arrStr.Add(sMsg);
                arrStr.AddRange(arrErr);

                OutputLog(arrStr.ToArray());
            }

            return iRet;
        }

        /// <summary>
        /// Needs ARR_CONC_INFO loaded by GetConcInfo; SetConfigParam calls it only after that load
        /// succeeded and stores the outcome in m_dConcValue and m_bEnableConc.
        /// </summary>
        private bool GetConcValue(double dWavelength, double dSubWavelength, ref double retConc)
        {
            // The concentration is 1.0 unless absorbance gives a value.
            bool bRet = false;
            retConc = 1.0;

            // Concentration is computed only when both wavelengths lie inside the absorbance
            // range; otherwise retConc stays 1.0 and false is returned.
            if (dWavelength >= m_dAbsorbRangeMin && dWavelength <= m_dAbsorbRangeMax && dSubWavelength >= m_dAbsorbRangeMin && dSubWavelength <= m_dAbsorbRangeMax)
            {
                // The lookups use the member wavelengths, not the parameters; the caller passes
                // the same members, so the values match.
                double dAbsApprox = GetAbsToApproxWavelength(m_dWavelength);
                double dSubApprox = GetAbsToApproxWavelength(m_dSubWavelength);

                // A NaN from an empty table stops the calculation here, leaving 1.0.
                if ((clsCommonUtil.checkDoubleValueEnable(dAbsApprox)) && (clsCommonUtil.checkDoubleValueEnable(dSubApprox)))
                {
                    // Absorbance difference, sample wavelength minus blank wavelength.
                    double dAbsConc = dAbsApprox - dSubApprox;

                    // A negative absorbance difference, or a missing or bad concentration factor,
                    // is rejected, leaving the concentration at 1.0.
                    if ((dAbsConc >= 0) && m_dConcFactor > 0)
                    {
                        // Example: absorbances 0.80 and 0.30 give a difference of 0.50; with
                        // concfactor 1.0 the concentration is 0.50 times 3.0386, about 1.52.
                        retConc = (dAbsConc * 3.038590094196293) / m_dConcFactor;
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

     // -----------------------<< Analysis >>------------------------

        public bool procAutoSubtract()
        {
            bool bRet = true;

            List<string> arrStr = new List<string>();
            arrStr.Clear();

            string sMsg1 = "";
            string sMsg = "Linkage Subtract Error.";

            // A new condition object per call, so samples from an earlier call do not carry over.
            m_cSubCond = new clsSubtractCondition1Info();

            sMsg1 = "-->> Linkage Subtract Start.";
            arrStr.Add(sMsg1);
            OutputLog(arrStr.ToArray());
            arrStr.Clear();

            // The background file may still be written by another run, so the subtraction waits
            // for it.
            bool bLoop = false;
            int iWaitCount = 0;

            // Waits for the background file at most six times ten seconds, about one minute,
            // before giving up with an error.
            while (!bLoop)
            {
                //ファイル存在チェック
                if (clsCommonUtil.chkFileExists(BackgroundFile))
                {
                    bLoop = true;
                    break;
                }

                System.Threading.Thread.Sleep(10000);
                iWaitCount++;

                if (iWaitCount >= 6)
                {
                    arrStr.Add(sMsg);
                    sMsg1 = "- No file found.[BackgroundFile]";
                    arrStr.Add(sMsg1);
                    OutputLog(arrStr.ToArray());
                    bLoop = true;
                    bRet = false;
                    return bRet;
                }
            }

            //保存フォルダ確認
            if (!clsCommonUtil.chkDirExists(SubtractionPath))
            {
                sMsg1 = "";
                // A missing subtract folder is created before any sample is written; failing to
                // create it stops the step.
                if (!clsCommonUtil.createDirectory(SubtractionPath, ref sMsg1))
                {
                    arrStr.Add(sMsg);
                    arrStr.Add(sMsg1);
                    OutputLog(arrStr.ToArray());

                    // A folder creation failure is reported to the caller as a failure.
                    bRet = false;
                    return bRet;
                }
            }

            List<string> arrSuvFile = new List<string>();
            arrSuvFile.Clear();

            sMsg1 = "";
            // An empty average folder also fails here, with ErrMsg left empty, so after this check
            // at least one sample exists and Samples[0] can be logged.
            if (!GetDatList(AveragePath, ref arrSuvFile))
            {
                arrStr.Add(sMsg);
                sMsg1 = string.Format("{0}/ {1}", ErrMsg, ErrTrace);
                arrStr.Add(sMsg1);
                OutputLog(arrStr.ToArray());

                bRet = false;
                return bRet;
            }

            // Background情報
            m_cSubCond.SetBackground(BackgroundFile);
            // Outputs go to the subtract folder, and the conversion type and factor set here are
            // also copied into each output header below.
            m_cSubCond.Output = SubtractionPath;
            m_cSubCond.ConversionFactorType = emAbsBaseType.FactorByConc;
            m_cSubCond.ConversionFactor = 1.0;
            m_cSubCond.Samples = null;
            {
                List<clsSubtractSample> arrSample = new List<clsSubtractSample>();
                arrSample.Clear();

                for (int i = 0; i < arrSuvFile.Count; i++)
                {
                    clsSubtractSample sSample = new clsSubtractSample();

                    // Example: an averaged file "s_00001.dat" gives the output SubtractionPath +
                    // "s_00001" + CLS_SETUP.SubtractFileExtension.
                    string sOutput = clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(arrSuvFile[i]));
                    sOutput += CLS_SETUP.SubtractFileExtension;
                    sOutput = SubtractionPath + sOutput;

                    // Every sample takes the same concentration, found from the absorbance file or
                    // left at 1.0.
                    sSample.Multi = 1;
                    sSample.Id = i;
                    // List entries are joined to AveragePath here, so they are treated as bare
                    // file names.
                    sSample.File = AveragePath + arrSuvFile[i];
                    sSample.Output = sOutput;
                    sSample.Conc = m_dConcValue;

                    arrSample.Add(sSample);
                }
                m_cSubCond.Samples = arrSample.ToArray();
            }

            clsSubtractFileInfo xBackground = null;
            clsSubtractCondition1Info cSubBkg = new clsSubtractCondition1Info();
            {
                // A separate condition object loads the background data with its multiplier; only
                // its Background is kept after the empty-data check.
                cSubBkg.SetBackground(m_cSubCond.Background.File, m_cSubCond.Background.Multi);
                // An empty background data array stops the subtraction before any sample is
                // processed.
                if (cSubBkg.Background.Data.Length == 0)
                {
                    sMsg1 = "Load err: Background file";
                    arrStr.Add(sMsg1);
                    OutputLog(arrStr.ToArray());
                    bRet = false;
                    return bRet;
                }
                // The background is read once, and each sample gets its own clone so one
                // subtraction cannot change the next.
                xBackground = cSubBkg.Background.Clone();
            }
            cSubBkg = null;

            // Slashes become backslashes only for later reads of BackgroundFile; the condition
            // object and the output headers keep the path as it was set above.
            BackgroundFile = BackgroundFile.Replace("/", "\\");
            // A sample that fails to subtract is logged and skipped so the others still run; any
            // such failure makes the method return false.
            bool bSubtractErr = false;
            for (int i = 0; i < m_cSubCond.Samples.Length; i++)
            {
                clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                // Sampleファイルの読み込みと
                // 補正係数計算、Sample処理
                clsSubtract1Func cFunc = new clsSubtract1Func(m_cSubCond.ConversionFactorType,
                                                             xBackground.OutputType,
                                                             m_cSubCond.ConversionFactor);
                cFunc.Background = xBackground.Clone();
                // SubtractSample reads the sample with its concentration and multiplier, and
                // cFunc.Data then holds the result the writer receives.
                if (cFunc.SubtractSample(m_cSubCond.Samples[i].File,
                                         m_cSubCond.Samples[i].Conc,
                                         m_cSubCond.Samples[i].Multi) == true)
                {
                    clsOutputSubtract cOut = new clsOutputSubtract(m_sApplication, m_sVersion);
                    // The background is recorded with -1 in the concentration place and the sample
                    // with its own concentration; SetOutputFile receives the output folder and the
                    // sample path.
                    cOut.SetCategoryCondition(emFileCategory.Background,
                                            m_cSubCond.Background.File,
                                            m_cSubCond.Background.Multi,
                                            -1);
                    cOut.SetCategoryCondition(emFileCategory.Sample,
                                            m_cSubCond.Samples[i].File,
                                            m_cSubCond.Samples[i].Multi,
                                            m_cSubCond.Samples[i].Conc);
                    cOut.SetOutputFile(m_cSubCond.Output, m_cSubCond.Samples[i].File);
                    cOut.ConversionFactor = m_cSubCond.ConversionFactor;
                    cOut.ConversionFactorType = m_cSubCond.ConversionFactorType;
                    cOut.OutputType = cFunc.Sample.OutputType;
                    cOut.SetData(cFunc.Data);
                    bool bOutputRet = cOut.OutputData();

                    // A write failure stops the loop at once, unlike a subtraction failure, so
                    // later samples are not processed and the summary log is not written.
                    if (bOutputRet == false)
                    {
                        sMsg1 = cOut.ErrMsg;
                        arrStr.Add(sMsg1);
                        OutputLog(arrStr.ToArray());
                        bRet = false;
                        return bRet;
                    }
                    cOut = null;
                }
                else
                {
                    // The list is cleared before and after, so each failing sample logs only its
                    // own block.
                    arrStr.Clear();
                    arrStr.Add(sMsg);
                    arrStr.Add("- Subtract err: " + m_cSubCond.Samples[i].File);
                    OutputLog(arrStr.ToArray());
                    arrStr.Clear();
                    bSubtractErr = true;
                }
                cFunc = null;
            }

            // The summary is logged even when some samples failed.
            bRet = !bSubtractErr;
            OutputSubtractLog();

            arrStr.Clear();
            sMsg1 = "<<-- Linkage Subtract End.";
            arrStr.Add(sMsg1);
            OutputLog(arrStr.ToArray());

            return bRet;
        }

        public bool procAutoAnalysis()
        {
            // Every early exit returns false; true is set only after the data files, the Guinier
            // table and the charts were all reached.
            bool bRet = false;
            List<string> arrStr = new List<string>();
            arrStr.Clear();

            string sMsg1 = "";
            string sMsg = "Linkage Analysis Error.";

            List<clsAnalysisInfo> arrAna = new List<clsAnalysisInfo>();
            List<clsAnaGuiResult> arrResult = new List<clsAnaGuiResult>();

            arrAna.Clear();
            arrResult.Clear();

            sMsg1 = "-->> Linkage Analysis Start.";
            arrStr.Add(sMsg1);
            sMsg1 = "- Guinier analysis: ";
            // LinkageAutorg also indexes AUTORG_APP, so only 0 and 1 are valid.
            sMsg1 += AUTORG_APP[CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg];
            arrStr.Add(sMsg1);
            OutputLog(arrStr.ToArray());
            arrStr.Clear();

            //保存フォルダ確認
            if (!clsCommonUtil.chkDirExists(AnalysisPath))
            {
                sMsg1 = "";
                if (!clsCommonUtil.createDirectory(AnalysisPath, ref sMsg1))
                {
                    arrStr.Add(sMsg);
                    sMsg1 = "- " + sMsg1;
                    arrStr.Add(sMsg1);
                    OutputLog(arrStr.ToArray());

                    return bRet;
                }
            }

            List<string> arrSuvFile = new List<string>();
            arrSuvFile.Clear();

            sMsg1 = "";
            // The subtracted .dat files are the input, so an empty subtract folder stops the
            // analysis here.
            if (!GetDatList(SubtractionPath, ref arrSuvFile))
            {
                sMsg1 = string.Format("{0}/ {1}", ErrMsg, ErrTrace);
                arrStr.Add(sMsg);
                sMsg1 = "- " + sMsg1;
                arrStr.Add(sMsg1);
                OutputLog(arrStr.ToArray());

                return bRet;
            }
            clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

            string sVer = "";
            // Loads and fits every file; arrAna and arrResult come back in step, one pair per
            // loaded file, and sVer receives the fitting tool's version.
            bRet = SetDatDataToAnalysis(arrSuvFile.ToArray(), ref arrAna, ref arrResult, ref sVer);

            if (bRet == false)
            {
                sMsg1 = string.Format("{0}/ {1}", ErrMsg, ErrTrace);
                arrStr.Add(sMsg);
                sMsg1 = "- " + sMsg1;
                arrStr.Add(sMsg1);
                OutputLog(arrStr.ToArray());

                return bRet;
            }

            arrStr.Clear();
            sMsg1 = "- Version: " + sVer;
            arrStr.Add(sMsg1);
            OutputLog(arrStr.ToArray());

            // All rows are copied into one output object flagged individual;
            // OutputCaptureImageToAnalysis later splits them by file name into individual and
            // multi sets.
            clsAnaOutput cOutput = new clsAnaOutput();
            cOutput.arrList = new List<clsAnalysisInfo>(arrAna);
            cOutput.arrResult = new List<clsAnaGuiResult>(arrResult);
            cOutput.bCollect = false;
            cOutput.bIndiv = true;
            cOutput.sCollectFile = "";
            cOutput.sPath = AnalysisPath;

            // Data files and the combined Guinier table are written first; their failures only
            // show as NG lines in the log and do not change the result.
            OutputAnalysisData(cOutput);

            if (OutputCaptureImageToAnalysis(cOutput) == false)
            {
                sMsg1 = string.Format("{0}/ {1}", ErrMsg, ErrTrace);
                arrStr.Add(sMsg);
                sMsg1 = "- " + sMsg1;
                arrStr.Add(sMsg1);
                OutputLog(arrStr.ToArray());

                return bRet;
            }

            bRet = true;
            arrStr.Clear();
            sMsg1 = "<<-- Linkage Analysis End.";
            arrStr.Add(sMsg1);

            OutputLog(arrStr.ToArray());

            return bRet;
        }

        #endregion Linkageパブリック関数


        #region Linkageプライベート関数
        // -----------------------<< Autorun固有の関数 >>------------------------
        /// <summary>
        /// 起動時パラメータの確認。
        /// </summary>
        /// <returns>成功 - 起動時パラメータが正常, 失敗 - 起動時パラメータが不正</returns>
        private bool SetConfigParam(string[] args, ref List<string> retMsgs)
        {
            // Checks continue after a failure so every problem is reported together; bRet records
            // whether any required setting failed.
            bool bRet = true;
            retMsgs.Clear();
            string sMsg = "";

            // 起動時引数確認
            GetAutoRunParam(args);

            // range情報のセットは行っておかないと、２重Averagingのときに古いrange情報が残る事になる
            m_stAveragingInfo.Ranges = null;
            // Every averaging field is reset to a neutral default here, so values from an earlier
            // Init do not survive, and the checks below switch on only what the arguments support.
            m_stAveragingInfo.DarkCount = false;
            m_stAveragingInfo.MaskFlg = false;
            m_stAveragingInfo.NormalizeFlg = false;
            m_stAveragingInfo.SubtractDark = false;
            m_stAveragingInfo.UseFactor = false;
            m_stAveragingInfo.NormalizeFactor = 1;
            m_stAveragingInfo.DarkFactor = 0;
            m_stAveragingInfo.Multiplier = 0;
            // OutputType is replaced from xunit further down; SampleThickness keeps 0.1 for every
            // run.
            m_stAveragingInfo.SampleThickness = 0.1;
            m_stAveragingInfo.OutputType = (emOutputType)(-1);
            m_stAveragingInfo.ProcessAll = 0;
            m_stAveragingInfo.ColNo = "";
            m_stAveragingInfo.ColIndex = -1;
            m_stAveragingInfo.CounterFile = "";
            m_stAveragingInfo.DarkCounterFile = "";
            m_stAveragingInfo.InputPath = "";
            m_stAveragingInfo.MaskFile = "";
            m_stAveragingInfo.OutputPath = "";
            m_stAveragingInfo.PrcAllAveName = "";
            m_stAveragingInfo.Facility = null;

            // Concentration is optional: an absent absorbfile argument also takes the no-file
            // branch and adds its attention message, and a failed read leaves the concentration at
            // its current value, 1.0 on a first run.
            m_bEnableConc = false;
            if (clsCommonUtil.chkFileExists(m_sAbsorbFile))
            {
                if (GetConcInfo(m_sAbsorbFile))
                {
                    m_bEnableConc = GetConcValue(m_dWavelength, m_dSubWavelength, ref m_dConcValue);
                }
                else
                {
                    sMsg = "- " + ErrMsg + "[AbsorbFile]";
                    retMsgs.Add(sMsg);
                }
            }
            else
            {
                sMsg = "- It will cancel the setting because there is no the absorb file.[AbsorbFile]";
                retMsgs.Add(sMsg);
            }

            // CONFIG_INFO is replaced before the calibration loads, so the calibration and the
            // values set below fill a fresh configuration and nothing from the earlier
            // configuration object remains.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO = new clsConfig();

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 0;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = m_iImgWidth;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = m_iImgHeight;

            // Normalisation mode starts at 0 and is raised only in the counter block below.
            CLS_SETUP.SetNormlizeMode(0);

            clsFacility cFacCount = null;
            // Only emFacility.PF looks up a facility record; for any other facility the averaging
            // info gets null.
            if (m_emFacility.Equals(emFacility.PF))
            {
                CLS_SETUP.CLS_CONF_PRC.getFacilityInfo("PF", emFacilitySearch.Name, ref cFacCount);
            }
            m_stAveragingInfo.Facility = cFacCount;

            // The mask is optional: an empty maskfile is ignored, and a path that does not exist
            // is reported and dropped without refusing the start.
            if (MaskFile.Length > 0)
            {
                if (clsCommonUtil.chkFileExists(MaskFile))
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = MaskFile;
                    m_stAveragingInfo.MaskFlg = true;
                    m_stAveragingInfo.MaskFile = MaskFile;
                }
                else
                {
                    sMsg = "- It will cancel the setting because there is no the mask file.[MaskFile]";
                    retMsgs.Add(sMsg);
                }
            }


            //起動時パラメータの確認と取り込み
            if (CalFile.Length == 0)
            {
                sMsg = "- Startup parameter is not entered.[CalibrationFile]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            else
            {
                if (clsCommonUtil.chkFileExists(CalFile))
                {
                    // setConfCali runs after the load whether or not it succeeded; the failure is
                    // already recorded in bRet.
                    if (CLS_SETUP.CLS_CONF_PRC.loadCalibration(CalFile) == false)
                    {
                        sMsg = "- " + CLS_SETUP.CLS_CONF_PRC.ErrMsg + "[CalibrationFile]";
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

            if (m_sFileTypeId.Length == 0)
            {
                sMsg = "- Startup parameter is not entered.[FileID]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            else
            {
                // The id indexes the detector list, and pixel size and image extension are taken
                // from that entry.
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = m_sFileTypeId;

                int idx = CLS_SETUP.CLS_CONF_PRC.getFileTypeIdx(m_sFileTypeId);
                clsFileType cType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[idx];
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = cType.PixWidth;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = cType.PixHeight;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = cType.ImgExtension;
            }
            // Missing image or average folders refuse the start, but the average folder is still
            // copied into the configuration below.
            if (ImgPath.Length == 0)
            {
                sMsg = "- Startup parameter is not entered.[InputDataFolder]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            if (AveragePath.Length == 0)
            {
                sMsg = "- Startup parameter is not entered.[OutputDataFolder]";
                retMsgs.Add(sMsg);
                bRet = false;
            }

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder = AveragePath;
            m_stAveragingInfo.OutputPath = AveragePath;

            // Normalisation is set up only when counterpath is given; then a column id and valid
            // normalisation and dark factors become required.
            if (m_sCounterPath.Length > 0)
            {
                if (clsCommonUtil.chkFileExists(m_sCounterPath))
                {
                    m_stAveragingInfo.NormalizeFlg = true;
                    m_stAveragingInfo.CounterFile = m_sCounterPath;
                    m_stAveragingInfo.DarkCounterFile = m_sDarkCounterPath;
                    m_cCategoryData.DarkData.CounterFile = m_sDarkCounterPath;

                    // The category data gets the counter file as a one-element list, together with
                    // IsHdfData.
                    m_cCategoryData.SetCounterFileInfo(new string[] { m_sCounterPath }, IsHdfData);
                }
                else
                {
                    sMsg = "- It will cancel the setting because there is no the counter file.[CounterFile]";
                    retMsgs.Add(sMsg);

                    // A missing counter file turns normalisation off, but the checks below still
                    // run and can still refuse the start.
                    m_stAveragingInfo.NormalizeFlg = false;
                    m_stAveragingInfo.CounterFile = "";
                    m_cCategoryData.DarkData.CounterFile = "";
                }

                if (m_sNormColId.Length == 0)
                {
                    sMsg = "- Startup parameter is not entered.[ColumnNo.]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    m_stAveragingInfo.ColIndex = m_iNormColIndex;
                    m_stAveragingInfo.ColNo = m_sNormColId;
                }


                // A factor that never parsed is still NaN and is rejected here.
                if (clsCommonUtil.checkDoubleValueEnable(m_dNormFactor) == false) 
                {
                    sMsg = "- Startup parameter is invalid.[NormalizationFactor]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    // The same factor serves as both normalisation factor and multiplier.
                    m_stAveragingInfo.NormalizeFactor = m_dNormFactor;
                    m_stAveragingInfo.Multiplier = m_dNormFactor;
                }

                m_stAveragingInfo.DarkCount = false;
                if (clsCommonUtil.checkDoubleValueEnable(m_dDarkFactor) == false)
                {
                    sMsg = "- Startup parameter is invalid.[DarkFactor]";
                    retMsgs.Add(sMsg);
                    bRet = false;
                }
                else
                {
                    // The dark factor is also published on CLS_SETUP.ABS_AVE_VALUE for the image
                    // loader side.
                    CLS_SETUP.ABS_AVE_VALUE = m_dDarkFactor;
                    m_stAveragingInfo.DarkFactor = m_dDarkFactor;
                }

                int iNormMode = 0;
                // Normalisation mode becomes 2 only when every check so far passed and a counter
                // file was kept; DarkCount is set false just above, so mode 1 is not reached here.
                if (bRet && m_stAveragingInfo.CounterFile.Length > 0)
                {
                    if (m_stAveragingInfo.DarkCount)
                    {
                        iNormMode = 1;
                    }
                    else
                    {
                        iNormMode = 2;
                    }
                }
                // Example: all checks passed with an existing counter file gives mode 2; a missing
                // counter file leaves the counter path empty and gives 0.
                CLS_SETUP.SetNormlizeMode(iNormMode);
            }

            if (m_sXUnit.Length == 0)
            {
                sMsg = "- Startup parameter is not entered.[OutputItem]";
                retMsgs.Add(sMsg);
                bRet = false;
            }

            // The output type is set from m_iXUnit even when xunit was missing, in which case it
            // is 0.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType = m_iXUnit;
            m_stAveragingInfo.OutputType = (emOutputType)m_iXUnit;

            // ProcessAll starts at 1, so a background run ends with 3; SetUnitRange overwrites
            // ProcessAll and its name on every poll, and RunAutoAveProc copies those values here
            // again.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 1;
            m_stAveragingInfo.ProcessAll = 1;

            // Background runs add 2 to ProcessAll and average all images into a single file named
            // BACKGROUND_ALL in the average folder.
            if (DataType.Equals(emDataType.Background))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll += 2;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = AveragePath + BACKGROUND_ALL;
                m_stAveragingInfo.ProcessAll += 2;
                m_stAveragingInfo.PrcAllAveName = AveragePath + BACKGROUND_ALL;
            }
            else if (DataType.Equals(emDataType.Sample))
            {
                clsRangeSpecification cDummy = new clsRangeSpecification();
            }

            // A background run needs no background file; a sample run fails when none was given
            // through basepath.
            if (DataType.Equals(emDataType.Background))
            {
                // A background run logs "---" as its background file; GetAutoRunParam had already
                // emptied it.
                BackgroundFile = "---";
            }
            else if (DataType.Equals(emDataType.Sample) && BackgroundFile.Length == 0)
            {
                sMsg = "- Startup parameter is invalid.[BackgroundFile]";
                retMsgs.Add(sMsg);
                bRet = false;
            }
            // The settings are logged whether or not the checks passed.
            OutputSettingLog();
            return bRet;
        }

        /// <summary>
        /// Maps the facility letter to an enum value and display name, finds the facility record
        /// with that exact name, and takes the counter column id for the channel; true only when an
        /// id was set.
        /// </summary>
        private bool GetFacilityInfo(string sFacStr, int iChNo)
        {
            bool bRet = false;
            m_emFacility = emFacility.None;
            m_iImgColNo = -1;

            // The outputs are reset first, so a failed lookup leaves no column id from an earlier
            // call.
            m_sNormColId = "";

            string sFac = "";
            // Letters are matched exactly; GetAutoRunParam lowercases them first.
            switch (sFacStr)
            {
                case "p":
                    m_emFacility = emFacility.PF;
                    sFac = "PF";
                    break;
                case "s":
                    m_emFacility = emFacility.SPring_8;
                    sFac = "SPring-8, BL45XU";
                    break;
            }

            // An unknown facility letter leaves m_emFacility at None (0), and no counter column is
            // chosen.
            if ((int)m_emFacility == 0)
            {
                //文字が一致しなかったとき算出しない
                return bRet;
            }

            // The first record with a matching name wins; with none, the column id stays empty and
            // false comes back.
            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
            {
                if (sFac.Equals(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name))
                {
                    // The record goes to the category data and its image column is kept before the
                    // channel is checked.
                    m_cCategoryData.SetFacility(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i]);
                    m_iImgColNo = CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].ImgCol;
                    // A channel number past the facility's counter list keeps the image column but
                    // leaves the counter column id empty and returns false.
                    if (iChNo >= CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile.Count)
                    {
                        //chが不正の場合はループを抜ける
                        break;
                    }
                    // Example: chno=1 takes CounterFile[1], the second entry; with only two
                    // entries chno=2 fails the check above.
                    m_sNormColId = CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile[iChNo].Id;
                    bRet = true;
                    break;
                }
            }

            // GetAutoRunParam ignores this result; a missing column id is caught by SetConfigParam
            // only when a counter path is given.
            return bRet;
        }

        /// <summary>
        /// 起動パラメータ確認
        /// </summary>
        private void GetAutoRunParam(string[] args)
        {
            string strCheck = "";
            int iValue = -1;
            double dValue = Double.NaN;

            string sFstr = "p";
            int iFacilityChNo = 1;

            // Each argument is matched against key prefixes, ignoring case, in this fixed order
            // and handled by the first match; a key given twice keeps its last value.
            for (int i = 0; i < args.Length; i++)
            {
                string sItem = args[i];

                // PF/SPring8
                if (Regex.IsMatch(sItem, "^facilitytype=", RegexOptions.IgnoreCase))
                {
                    // The value is lowercased so "P" and "p" select the same facility.
                    strCheck = sItem.Replace("facilitytype=", "").Trim();
                    sFstr = strCheck.ToLower();
                }

                // PF/SPring8
                else if (Regex.IsMatch(sItem, "^chno=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("chno=", "").Trim();

                    // An unparsable channel keeps the earlier value, 1 by default.
                    if (Int32.TryParse(strCheck, out iValue))
                    {
                        iFacilityChNo = iValue;
                    }
                }

                // キャリブフロー
                else if (Regex.IsMatch(sItem, "^calfile=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("calfile=", "").Trim();
                    // Forward slashes become backslashes in every path argument, so either form is
                    // accepted.
                    strCheck = strCheck.Replace("/", "\\");
                    CalFile = strCheck;
                }

                // マスクデータ
                else if (Regex.IsMatch(sItem, "^maskfile=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("maskfile=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    MaskFile = strCheck;
                }
                // 画像の種類
                else if (Regex.IsMatch(sItem, "^filetype=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("filetype=", "").Trim();
                    strCheck = strCheck.ToLower();

                    string sFileType = "";
                    // Only "p" and "r" are known; their detector name is looked up by exact name
                    // in DETECTOR_INFO for the id, and an unknown letter or unmatched name leaves
                    // m_sFileTypeId as it was.
                    switch (strCheck)
                    {
                        case "p":
                            m_emFileType = emFileType.Pilatus;
                            sFileType = "Pilatus";
                            break;

                        case "r":
                            m_emFileType = emFileType.R_Axis;
                            sFileType = "SPring-8, BL45XU";
                            break;

                        default:
                            m_emFileType = emFileType.None;
                            break;
                    }

                    if (sFileType.Length > 0)
                    {
                        for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; j++)
                        {
                            if (CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[j].Name.Equals(sFileType))
                            {
                                m_sFileTypeId = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[j].Id;
                                break;
                            }
                        }
                    }
                }

                // 画像サイズ
                else if (Regex.IsMatch(sItem, "^imgsize=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("imgsize=", "").Trim();

                    // Example: "imgsize=1024,768" sets width 1024 and height 768; a value without
                    // exactly one comma leaves both unchanged.
                    string[] arrStr = strCheck.Split(',');
                    if (arrStr.Length == 2)
                    {
                        iValue = -1;
                        if (Int32.TryParse(arrStr[0], out iValue))
                        {
                            m_iImgWidth = iValue;
                        }

                        iValue = -1;
                        if (Int32.TryParse(arrStr[1], out iValue))
                        {
                            m_iImgHeight = iValue;
                        }
                    }
                }

                // 画像ファイルパス (画像格納先パス)
                else if (Regex.IsMatch(sItem, "^imgpath=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("imgpath=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    // chkPathEnd gives the folder a trailing separator, which later path
                    // concatenations rely on.
                    ImgPath = clsCommonUtil.chkPathEnd(strCheck);
                }
                // 平均ファイルパス
                else if (Regex.IsMatch(sItem, "^avepath=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("avepath=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    AveragePath = clsCommonUtil.chkPathEnd(strCheck);

                    // PrefixPath is three directory levels above the average folder, and the log,
                    // subtract and analysis folders are two levels above it.
                    PrefixPath = clsCommonUtil.getDirectoryName(AveragePath);
                    PrefixPath = clsCommonUtil.getDirectoryName(PrefixPath);
                    PrefixPath = clsCommonUtil.getDirectoryName(PrefixPath);
                    PrefixPath = clsCommonUtil.chkPathEnd(PrefixPath);

                    string sDir = clsCommonUtil.getDirectoryName(AveragePath);
                    sDir = clsCommonUtil.getDirectoryName(sDir);
                    sDir = clsCommonUtil.chkPathEnd(sDir);

                    // The log folder is the same folder that holds subtract and analysis.
                    LogPath = sDir;
                    SubtractionPath = sDir + "subtract\\";
                    AnalysisPath = sDir + "analysis\\";
                }
                // 背景ファイルパス
                else if (Regex.IsMatch(sItem, "^basepath=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("basepath=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    // basepath names a folder; the fixed file name background_all.dat is appended
                    // to it.
                    BackgroundFile = clsCommonUtil.chkPathEnd(strCheck);
                    BackgroundFile += BackgroundFileAll;
                }

                // X軸単位
                else if (Regex.IsMatch(sItem, "^xunit=", RegexOptions.IgnoreCase))
                {
                    // The value is compared exactly, case included, with each output type name
                    // stripped of spaces; the first match wins.
                    m_sXUnit = sItem.Replace("xunit=", "").Trim();
                    for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE.Length; j++)
                    {
                        string sOut = CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE[j].Replace(" ", "").Trim();
                        if (m_sXUnit.Equals(sOut))
                        {
                            m_iXUnit = j;
                            break;
                        }
                    }
                }


                // NormalizationFactor
                else if (Regex.IsMatch(sItem, "^normalizefactor=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("normalizefactor=", "").Trim();
                    dValue = Double.NaN;
                    // An unparsable value leaves the factor as before, NaN on first use, which
                    // SetConfigParam reports when a counter path is set.
                    if (Double.TryParse(strCheck, out dValue))
                    {
                        m_dNormFactor = dValue;
                    }
                }
                // DarkCountFactor
                else if (Regex.IsMatch(sItem, "^darkfactor=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("darkfactor=", "").Trim();
                    dValue = Double.NaN;
                    if (Double.TryParse(strCheck, out dValue))
                    {
                        m_dDarkFactor = dValue;
                    }
                }
                // CounterFilePath
                else if (Regex.IsMatch(sItem, "^counterpath=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("counterpath=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    m_sCounterPath = strCheck;
                }
                // DarkCounterFilePath
                else if (Regex.IsMatch(sItem, "^darkcounterpath=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("darkcounterpath=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    m_sDarkCounterPath = strCheck;
                }

                // DataType
                else if (Regex.IsMatch(sItem, "^datatype=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("datatype=", "").Trim();
                    strCheck = strCheck.ToLower();
                    // Only "base" and "data" are known; other values leave DataType unchanged.
                    switch (strCheck)
                    {
                        case "base":
                            DataType = emDataType.Background;
                            break;
                        case "data":
                            DataType = emDataType.Sample;
                            break;
                    }
                }

                // PSV
                else if (Regex.IsMatch(sItem, "^psv=", RegexOptions.IgnoreCase))
                {
                    // The parsed value is not used; PSV is always set to 1.
                    strCheck = sItem.Replace("psv=", "").Trim();
                    dValue = 1;
                    m_dPsv = dValue;
                }

                // 波長入力A
                else if (Regex.IsMatch(sItem, "^concwavlen=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("concwavlen=", "").Trim();
                    dValue = Double.NaN;

                    // An unparsable wavelength becomes -1, outside the default absorbance range,
                    // so no concentration follows from it.
                    if (Double.TryParse(strCheck, out dValue))
                    {
                        m_dWavelength = dValue;
                    }
                    else
                    {
                        m_dWavelength = -1;
                    }
                }
                // 波長入力ブランク
                else if (Regex.IsMatch(sItem, "^concsubwavlen=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("concsubwavlen=", "").Trim();
                    dValue = Double.NaN;

                    if (Double.TryParse(strCheck, out dValue))
                    {
                        m_dSubWavelength = dValue;
                    }
                    else
                    {
                        m_dSubWavelength = -1;
                    }
                }
                else if (Regex.IsMatch(sItem, "^absorbfile=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("absorbfile=", "").Trim();
                    strCheck = strCheck.Replace("/", "\\");
                    m_sAbsorbFile = strCheck;
                }
                else if (Regex.IsMatch(sItem, "^concfactor=", RegexOptions.IgnoreCase))
                {
                    strCheck = sItem.Replace("concfactor=", "").Trim();
                    dValue = Double.NaN;

                    if (Double.TryParse(strCheck, out dValue))
                    {
                        m_dConcFactor = dValue;
                    }
                    else
                    {
                        m_dConcFactor = -1;
                    }
                }

                // DEBUGフラグ
                else if (Regex.IsMatch(sItem, "^debug", RegexOptions.IgnoreCase))
                {
                    // Any argument starting with "debug" turns debug on; nothing turns it off
                    // again.
                    m_bDebug = true;
                }

                // other
                else
                {
                    // Unrecognised arguments are collected, tab separated, and only logged.
                    m_sOther = m_sOther + sItem + "\t";
                }
            }

            // Facility and channel default to "p" and 1 when not given, so the counter column is
            // looked up even without those arguments.
            if (sFstr.Length > 0 && iFacilityChNo >= 0)
            {
                m_iNormColIndex = iFacilityChNo;
                GetFacilityInfo(sFstr, iFacilityChNo);
            }

            // A background run clears any background file given, since it produces the background
            // itself.
            if (DataType == emDataType.Background)
            {
                //BackgroundのHDRは記入しない
                BackgroundFile = "";
            }
        }

        /// <summary>
        /// 平均化対象ファイルリストの確認。
        /// </summary>
        public bool CheckFileList(string sPath, bool bImg)
        {
            // Resets ErrMsg and ErrTrace, which GetImgList fills again only when the listing
            // itself fails.
            bool bRet = false;
            ErrMsg = "";
            ErrTrace = "";

            List<string> arrFile = new List<string>();

            arrFile.Clear();
            if (bImg)
            {
                // Only image lists are checked; with bImg false this always returns false.
                if (GetImgList(sPath, ref arrFile))
                {
                    if (arrFile.Count > 0)
                    {
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Replaces ARR_CONC_INFO with the rows of the absorbance file; true means the file was
        /// read even when no row qualified, which later leaves GetConcValue without a value.
        /// </summary>
        private bool GetConcInfo(string sPath)
        {
            bool bRet = false;
            ErrMsg = "";
            ErrTrace = "";

            if (ARR_CONC_INFO == null)
            {
                ARR_CONC_INFO = new List<stConcItem>();
            }
            ARR_CONC_INFO.Clear();

            StreamReader sr = null;

            try
            {
                // The file is decoded as Shift_JIS.
                sr = new StreamReader(sPath, System.Text.Encoding.GetEncoding("Shift_JIS"));

                while (!sr.EndOfStream)
                {
                    string sLine = sr.ReadLine();
                    // Fields are tab separated.
                    string[] arrStr = sLine.Split('\t');
                    // Split never returns an empty array, so this space-split fallback does not
                    // run; a space-separated line gives one field and is skipped.
                    if (arrStr.Length == 0)
                    {
                        arrStr = sLine.Split(' ');
                    }

                    //列数が７の行のみ採用する。
                    double dWaveVal = 0;
                    double dAbsVal = 0;
                    // Only rows with seven fields whose first and last fields parse as numbers are
                    // kept: the first field is the wavelength, the last the absorbance.
                    if (arrStr.Length == 7 && Double.TryParse(arrStr[0], out dWaveVal) && Double.TryParse(arrStr[6], out dAbsVal))
                    {
                        stConcItem stWaveData = new stConcItem(dWaveVal, dAbsVal);
                        ARR_CONC_INFO.Add(stWaveData);
                    }
                }
                bRet = true;
            }
            catch (Exception er)
            {
                // Rows read before the error stay in ARR_CONC_INFO; false is returned with the
                // message and trace.
                ErrMsg = er.Message;
                ErrTrace = er.StackTrace;
                bRet = false;
            }
            finally
            {
                // The reader is closed on every path.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Snaps the wavelength to the nearest tabulated one and returns that row's absorbance.
        /// Example: rows at 280 and 281 and a request for 280.4 give the absorbance of row 280; an
        /// empty table gives NaN.
        /// </summary>
        public double GetAbsToApproxWavelength(double dWavelength)
        {
            double dRet = Double.NaN;

            double dApprox = GetApproxWavelength(dWavelength);
            if (clsCommonUtil.checkDoubleValueEnable(dApprox))
            {
                dRet = GetAbsValue(dApprox);
            }
            return dRet;
        }

        /// <summary>
        /// ARR_CONC_INFO から dWavelength に対応した Abs を取得する
        /// </summary>
        /// <param name="dWavelength"></param>
        /// <returns></returns>
        private double GetAbsValue(double dWavelength)
        {
            double dRet = Double.NaN;
            for (int i = 0; i < ARR_CONC_INFO.Count; i++)
            {
                // Exact equality finds a row because GetAbsToApproxWavelength passes a wavelength
                // copied from the table; with repeated wavelengths the first row wins.
                if (dWavelength == ARR_CONC_INFO[i].dWavelength)
                {
                    dRet = ARR_CONC_INFO[i].dAbs;
                    break;
                }
            }
            return dRet;
        }

        /// <summary>
        /// Returns the tabulated wavelength nearest to dWavelength; on a tie the first row wins
        /// because only a strictly smaller difference replaces it. Returns NaN when the table is
        /// empty.
        /// </summary>
        private double GetApproxWavelength(double dWavelength)
        {
            double dRet = Double.NaN;
            double dWaveDif = Double.NaN;
            double dMinDif = Double.NaN;

            for (int i = 0; i < ARR_CONC_INFO.Count; i++)
            {
                dWaveDif = Math.Abs(ARR_CONC_INFO[i].dWavelength - dWavelength);
                // The first row seeds the minimum while it is still NaN; the strict test that
                // follows cannot replace it with itself.
                if (clsCommonUtil.checkDoubleValueEnable(dMinDif) == false)
                {
                    dMinDif = dWaveDif;
                    dRet = ARR_CONC_INFO[i].dWavelength;
                }
                if (dMinDif > dWaveDif)
                {
                    dMinDif = dWaveDif;
                    dRet = ARR_CONC_INFO[i].dWavelength;
                }
            }
            return dRet;
        }

        #region リスト取得
        /// <summary>
        /// Lists files whose extensions belong to the chosen file type; true only when at least one
        /// is found.
        /// </summary>
        public bool GetImgList(string sPath, ref List<string> retFileList)
        {
            bool bRet = false;

            ErrMsg = "";
            ErrTrace = "";

            // The extension set is derived from the file-type id given by filetype=.
            string sExten = CLS_SETUP.CLS_CONF_PRC.getExtensionToFileTypeId(m_sFileTypeId);
            string[] arrExten = CLS_SETUP.CLS_CONF_PRC.getImgExtension(sExten);

            string sMsgs = "";

            retFileList.Clear();

            sMsgs = "";
            if (clsCommonUtil.getFileList(sPath, arrExten, false, ref retFileList, ref sMsgs))
            {
                if (retFileList.Count > 0) bRet = true;
            }
            else
            {
                ErrMsg = sMsgs;
            }

            return bRet;
        }

        /// <summary>
        /// Lists .dat files in the folder; an empty folder returns false with ErrMsg left empty.
        /// </summary>
        public bool GetDatList(string sPath,ref List<string> retFileList)
        {
            bool bRet = false;

            string sExten1 = ".dat";

            string sMsgs = "";
            ErrMsg = "";

            string[] arrExten = { sExten1 };

            retFileList.Clear();

            sMsgs = "";
            if (clsCommonUtil.getFileList(sPath, arrExten, false, ref retFileList, ref sMsgs))
            {
                if (retFileList.Count > 0) bRet = true;
            }
            else
            {
                ErrMsg = sMsgs;
            }

            return bRet;
        }
        #endregion リスト取得

        // Analysis
        #region Range

        private void SetUnitRange(string sImgPath, bool bSample, bool bIndiv)
        {
            // Rebuilds the process mode and ranges in CONFIG_INFO on every poll, so the result
            // depends only on Indiv, the data type and the images now in the folder.
            string sMsg = "";
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 0;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = "";
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();

            // Individual mode averages each image alone; otherwise samples are split into
            // cumulative ranges and background is averaged into one file.
            if (bIndiv)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 1;
            }
            else
            {
                List<string> arrFile = new List<string>();
                arrFile.Clear();
                if (GetImgList(sImgPath, ref arrFile))
                {
                    if (arrFile.Count > 0)
                    {
                        // For samples ProcessAll stays 0 and only ranges are filled; for
                        // background no ranges are made.
                        if (bSample)
                        {
                            // Files are sorted before splitting, so each range takes the first
                            // files in sorted order and the name prefix comes from the first
                            // sorted file.
                            if (clsCommonUtil.sortList(arrFile.ToArray(), ref arrFile, ref sMsg))
                            {
                                int iSplitEnd = 0;
                                int iFilePerSp = 0;

                                string sPrefix = clsCommonUtil.getFileNameWithoutExtension(arrFile[0]);


                                // LinkageFileSplit from the system settings sets how many
                                // cumulative ranges are made.
                                int iMin = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageFileSplit;

                                // Splits the sorted files into iMin cumulative ranges: with 10
                                // files and iMin 3, iFilePerSp is 3 and the ranges hold the first
                                // 3, 6 and all 10 files.
                                if (arrFile.Count >= iMin)
                                {
                                    //SPに分割する数
                                    iFilePerSp = (int)Math.Floor((double)arrFile.Count / (double)iMin);
                                    iSplitEnd = iMin;
                                }
                                else
                                {
                                    //指定数未満のときはファイル数で分割する
                                    iSplitEnd = arrFile.Count;
                                }

                                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();

                                for (int j = 0; j < iSplitEnd; j++)
                                {
                                    clsRangeSpecification sRange = new clsRangeSpecification();
                                    // Ids follow the loop index, so ranges are numbered from 0.
                                    sRange.Id = clsCommonUtil.getDisitNumPadding((j).ToString(), "0", 3);
                                    string sName = sPrefix;
                                    int iTmpSp = 0;
                                    // The last range always takes every file, so the remainder
                                    // from the floor division is included there.
                                    if (j == iSplitEnd - 1)
                                    {
                                        //end
                                        iTmpSp = arrFile.Count;
                                    }
                                    else
                                    {
                                        // Earlier ranges end at multiples of iFilePerSp; only the
                                        // last one is stretched to the full file count.
                                        iTmpSp = (j + 1) * iFilePerSp;
                                    }
                                    // Range name is the first file's name plus "_m" and its file
                                    // count, which SetCaptureDataToAnalysis later matches with
                                    // "_m\d+_sub.dat".
                                    sName += "_m" + iTmpSp.ToString();

                                    sRange.Name = sName;
                                    sRange.Process = 2;

                                    // Each range lists its files from the start of the sorted
                                    // list, numbered from 0.
                                    for (int k = 0; k < iTmpSp; k++)
                                    {
                                        clsFileItem sFileItem = new clsFileItem();
                                        sFileItem.No = clsCommonUtil.getDisitNumPadding((k).ToString(), "0", 3);

                                        sFileItem.FileName = arrFile[k];

                                        sRange.RangeItem.Add(sFileItem);
                                    }

                                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Add(sRange);
                                }
                            }
                        }
                        else
                        {
                            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = 2;
                            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = BACKGROUND_ALL;
                        }
                    }
                }
            }
        }
        #endregion Range

        /// <summary>
        /// 平均化対象ファイルリストを作成する。
        /// </summary>
        private int RunAutoAveProc(ref List<string> retErrs)
        {
            // Error paths return -1; 0 and 9 come from empty polls and 1 from a finished pass.
            int retCode = -1;

            retErrs.Clear();

            string sMsg = "";
            List<string> arrLog = new List<string>();

            CLS_LOG.WriteOneLine("-->> Check file.");

            bool bSample = false;

            if (DataType.Equals(emDataType.Sample))
                bSample = true;

            // The split mode follows the data type and the current Indiv value.
            SetUnitRange(ImgPath, bSample, Indiv);
            // The units are made from the averaging info, so it takes what SetUnitRange set.
            m_stAveragingInfo.InputPath = ImgPath;
            m_stAveragingInfo.Ranges = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.ToArray();
            m_stAveragingInfo.ProcessAll = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll;
            m_stAveragingInfo.PrcAllAveName = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName;
            // While images are averaged one by one, those already averaged are skipped.
            _ProcessUnit.OnAutorun = Indiv;
            // The processed-file list is handed over on each poll; it grows only in the averaging
            // loops below.
            _ProcessUnit.SetProcessedFile(CLS_SETUP.AUTORUN_PRCED_FILE.ToArray());

            clsEigerHdfParameter[] cEigerInfo = null;
            // The units read in the rest of this method come from this call; a failure returns -1
            // before any image is read.
            if (!_ProcessUnit.MakeArrProcessUnit(null, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension, m_stAveragingInfo, null, "", "", ref cEigerInfo))
            {
                retErrs.Add("- " + CLS_SETUP.ErrMsg + "[makeUnit]");
                return retCode;
            }

            // When no process unit is found the call is counted as an empty poll; after
            // AVERAGE_END_CNT consecutive empty polls (three) it returns 9 and turns Indiv off,
            // otherwise 0 so the caller polls again.
            if (_ProcessUnit.GetProcessUnitNum(false) == 0)
            {
                m_iAverageEndCnt++;
                if (m_iAverageEndCnt >= AVERAGE_END_CNT)
                {
                    //終了処理のため
                    retCode = 9;
                    Indiv = false;
                }
                else
                {
                    retCode = 0;
                }

                return retCode;
            }

            CLS_LOG.WriteOneLine("-->> Averaging Start.");

            // Any poll that finds files resets the empty-poll counter, so only three empty polls
            // in a row end the run.
            m_iAverageEndCnt = 0;

            m_arrCategorySample = new List<clsCategoryDataInfo>();

            if (_ProcessUnit.ProcessUnitIndiv.Length != 0)
            {
                for (int i = 0; i < _ProcessUnit.ProcessUnitIndiv.Length; i++)
                {
                    // Each entry carries the counter file, column and file list of one unit.
                    clsCategoryDataInfo cSample = new clsCategoryDataInfo();
                    cSample.Category = emFileCategory.Sample;
                    cSample.CounterFile = m_stAveragingInfo.CounterFile;
                    cSample.CounterNo = m_stAveragingInfo.ColNo;
                    cSample.SetFile(_ProcessUnit.ProcessUnitIndiv[i].Files);
                    m_arrCategorySample.Add(cSample);
                }
            }

            if (_ProcessUnit.ProcessUnitCollect.Length != 0)
            {
                for (int i = 0; i < _ProcessUnit.ProcessUnitCollect.Length; i++)
                {
                    clsCategoryDataInfo cSample = new clsCategoryDataInfo();
                    cSample.Category = emFileCategory.Sample;
                    cSample.CounterFile = m_stAveragingInfo.CounterFile;
                    cSample.CounterNo = m_stAveragingInfo.ColNo;
                    cSample.SetFile(_ProcessUnit.ProcessUnitCollect[i].Files);
                    m_arrCategorySample.Add(cSample);
                }
            }

            string sMaskFn = "";
            // The mask is loaded again on each poll with work; MaskData is sized height rows by
            // width columns and initialised first, and a load failure returns -1.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                sMaskFn = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;

                CLS_SETUP.MaskData = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight][];
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; i++)
                    CLS_SETUP.MaskData[i] = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth];

                CLS_SETUP.initMaskData((int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);

                if (!CLS_SETUP.LoadMaskData(sMaskFn, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight))
                {
                    retErrs.Add("- " + CLS_SETUP.ErrMsg + "[loadMaskData]");
                    return retCode;
                }

            }

            // When normalising without a fixed factor, the facility record for the counter column
            // must be found, or the poll returns -1 before any image is read.
            if (m_stAveragingInfo.NormalizeFlg == true && m_stAveragingInfo.UseFactor == false)
            {
                //Pilatus/R-AxisのF/I補正
                string sMaskDir = m_stAveragingInfo.ColNo;
                string sMaskName = CLS_SETUP.CLS_CONF_PRC.getFacilityIdToCount(sMaskDir);
                clsFacility cFacCount = new clsFacility() ;
                if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sMaskName, emFacilitySearch.ID, ref cFacCount))
                {
                    retErrs.Add("- " + CLS_SETUP.CLS_CONF_PRC.ErrMsg + "[getFacilityInfo]");
                    return retCode;
                }
            }

            // Holds the averaged dark images when the dark block runs; it stays null otherwise,
            // and the averaging loops test it before passing a dark image on.
            clsImgAggr cImgAggr = null;

            List<string> arrRetSubFile = new List<string>();

            //Darkファイルの平均化処理
            if (m_stAveragingInfo.SubtractDark == true)
            {
                // DarkファイルとBackgroundファイルとCellのみ平均する
                arrLog.Clear();
                sMsg = "Dark File Averaging ...OK.";
                arrLog.Add(sMsg);

                arrRetSubFile = new List<string>(_ProcessUnit.DarkUnit.Files);

                if (!m_stAveragingInfo.UseFactor)
                {
                    CLS_SETUP.ARR_NO_STANDARD_INFO.AddRange(m_cCategoryData.GetNoEntryFileAll());
                }

                if (_ProcessUnit.DarkUnit.Files.Length != 0)
                {
                    cImgAggr = new clsImgAggr(CLS_SETUP.CLS_CONF_PRC, false);

                    clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                    List<clsAggregateData> arrAggr = new List<clsAggregateData>();

                    sMsg = " - DarkImageFile: " + arrRetSubFile[0];
                    if (arrRetSubFile.Count > 1)
                    {
                        sMsg += " ... " + clsCommonUtil.getFileNumStr(arrRetSubFile.Count);
                    }
                    arrLog.Add(sMsg);

                    clsCategoryDataInfo[] cSample = m_arrCategorySample.ToArray();
                    stErrItem[] cErrItem = null;
                    if (!CLS_SETUP.LoadImgData(arrRetSubFile.ToArray(),
                                               m_stAveragingInfo.NormalizeFlg,
                                               m_cCategoryData,
                                               "DarkAve",
                                               null,
                                               m_stAveragingInfo.ColIndex,
                                               m_stAveragingInfo.NormalizeFactor, m_stAveragingInfo.Multiplier, m_stAveragingInfo.DarkFactor, m_stAveragingInfo.SampleThickness,
                                               m_stAveragingInfo.SubtractDark, m_stAveragingInfo.DarkCount,
                                               _iTotalLogicalProcessor,
                                               false,
                                               ref cImgAggr,
                                               ref cSample,
                                               ref cErrItem))
                    {
                        throw (new Exception("- " + CLS_SETUP.ErrMsg + "[loadDarkImgData]"));
                    }

                    // The loader may change the category entries, so the returned array replaces
                    // the list.
                    m_arrCategorySample = new List<clsCategoryDataInfo>(cSample);

                    cImgAggr.SetMaskData(CLS_SETUP.MaskData);

                    sMsg = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " LoadDarkImage";
                    cImgAggr.SetCircleCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
                    sMsg = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " SetCenter X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString() + " Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString();

                    cImgAggr.ResultData.ClearAggrData();

                    for (int coodI = 0; coodI < CLS_SETUP.ARR_COORDINATE.Count; coodI++)
                    {
                        Point[] objPt = new Point[CLS_SETUP.ARR_COORDINATE[coodI].Length];
                        Array.Copy(CLS_SETUP.ARR_COORDINATE[coodI], objPt, CLS_SETUP.ARR_COORDINATE[coodI].Length);

                        clsAggregateData cAG = new clsAggregateData();
                        string sOutDist = "";
                        string sBkGndDist = "";
                        string sLast = "";

                        if (cAG.SetAggregateDist(cImgAggr.ImageObjectList[0],
                                                 objPt.ToArray(),
                                                 cImgAggr.MaskData,
                                                 coodI + 1,
                                                 arrRetSubFile.Count,
                                                 0,
                                                 -1,
                                                 false,
                                                 ref sOutDist,
                                                 ref sBkGndDist,
                                                 ref sLast))
                        {
                            arrAggr.Add(cAG);
                        }
                        cAG = null;
                    }

                    cImgAggr.ResultData.AddrangeAggrData(arrAggr.ToArray());
                }
            }


            //Sampleの処理
            for (int i = 0; i < _ProcessUnit.ProcessUnitIndiv.Length; i++)
            {
                // Each individual unit is loaded, reduced ring by ring over
                // CLS_SETUP.ARR_COORDINATE, and written as one averaged file at the unit's
                // ProcessName.
                stAveragingProcess xParam = _ProcessUnit.ProcessUnitIndiv[i];

                arrRetSubFile = new List<string>(xParam.Files);
                bool bGetFileCompEnd = false;

                arrLog.Clear();
                sMsg = "Averaging [" + i.ToString() + "] ...OK.";
                arrLog.Add(sMsg);

                // A unit with no files is skipped without writing a log block.
                if (xParam.Files.Length != 0)
                {
                    // Any failure inside throws into the catch below, which records the message;
                    // the loop then returns -1 after the log block is written.
                    try
                    {
                        clsImgAggr cSampleAggr = new clsImgAggr(CLS_SETUP.CLS_CONF_PRC, false);
                        string sFileName = xParam.ProcessName;
                        clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                        List<clsAggregateData> arrAggr = new List<clsAggregateData>();

                        clsImgData cImgData = null;

                        // When dark averaging ran, its first image is passed so the dark can be
                        // subtracted from each sample.
                        if (cImgAggr != null && cImgAggr.ImageObjectList != null)
                        {
                            cImgData = cImgAggr.ImageObjectList[0];
                        }
                        
                        clsCategoryDataInfo[] cSample = m_arrCategorySample.ToArray();
                        stErrItem[] cErrItem = null;
                        if (!CLS_SETUP.LoadImgData(arrRetSubFile.ToArray(),
                                                   m_stAveragingInfo.NormalizeFlg,
                                                   m_cCategoryData,
                                                   m_stAveragingInfo.PrcAllAveName,
                                                   cImgData,
                                                   m_stAveragingInfo.ColIndex,
                                                   m_stAveragingInfo.NormalizeFactor, m_stAveragingInfo.Multiplier, m_stAveragingInfo.DarkFactor, m_stAveragingInfo.SampleThickness,
                                                   m_stAveragingInfo.SubtractDark, m_stAveragingInfo.DarkCount,
                                                   _iTotalLogicalProcessor,
                                                   false,
                                                   ref cSampleAggr,
                                                   ref cSample,
                                                   ref cErrItem))
                        {
                            throw (new Exception("- " + CLS_SETUP.ErrMsg + "[loadImgData]"));
                        }

                        m_arrCategorySample = new List<clsCategoryDataInfo>(cSample);

                        // The mask goes to the aggregator only when SetConfigParam accepted a mask
                        // file.
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
                        {
                            cSampleAggr.SetMaskData(CLS_SETUP.MaskData);
                        }

                        sMsg = " - ImageFile: " + arrRetSubFile[0];
                        if (arrRetSubFile.Count > 1)
                        {
                            sMsg += " ... " + clsCommonUtil.getFileNumStr(arrRetSubFile.Count);
                        }
                        arrLog.Add(sMsg);

                        cSampleAggr.SetCircleCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);

                        // Cleared first so the result holds only the rings added below.
                        cSampleAggr.ResultData.ClearAggrData();

                        // Each ring is copied before use, so the shared table is not handed out;
                        // ring coodI has radius coodI + 1, as built by procInitAverage.
                        for (int coodI = 0; coodI < CLS_SETUP.ARR_COORDINATE.Count; coodI++)
                        {
                            Point[] objPt = new Point[CLS_SETUP.ARR_COORDINATE[coodI].Length];
                            Array.Copy(CLS_SETUP.ARR_COORDINATE[coodI], objPt, CLS_SETUP.ARR_COORDINATE[coodI].Length);

                            string sOutDist = "";
                            string sBkGndDist = "";
                            string sLast = "";
                            clsAggregateData cAG = new clsAggregateData();

                            // Only rings for which SetAggregateDist succeeds are kept, so the
                            // result can have fewer rows than there are rings; the image count is
                            // passed with each ring.
                            if (cAG.SetAggregateDist(cSampleAggr.ImageObjectList[0],
                                                     objPt.ToArray(),
                                                     cSampleAggr.MaskData,
                                                     coodI + 1,
                                                     arrRetSubFile.Count,
                                                     0,
                                                     -1,
                                                     false,
                                                     ref sOutDist,
                                                     ref sBkGndDist,
                                                     ref sLast))
                            {
                                arrAggr.Add(cAG);
                            }

                            cAG = null;
                        }

                        cSampleAggr.ResultData.AddrangeAggrData(arrAggr.ToArray());

                        //保存フォルダ確認
                        if (!clsCommonUtil.chkDirExists(AveragePath))
                        {
                            string sOutMsg = "";
                            // The average folder is created when missing; failing to create it
                            // throws and ends the poll with -1.
                            if (!clsCommonUtil.createDirectory(AveragePath, ref sOutMsg))
                            {
                                throw (new Exception("- " + sOutMsg + "[SaveOutput]"));
                            }
                        }

                        string sOutCnt = "";
                        clsCounterFile xCntFile = new clsCounterFile();
                        // The counter column's display name for the header is looked up by id and
                        // stays empty when not found.
                        if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAveragingInfo.ColNo, emCounterFileSearch.ID, ref xCntFile))
                        {
                            sOutCnt = xCntFile.Name;
                        }


                        emDataImage sType = emDataImage.None;
                        string sExt = clsCommonUtil.getFileExtension(arrRetSubFile[0]);
                        // The first image's extension picks the header format; the match is
                        // case-sensitive and other extensions give None.
                        switch (sExt)
                        {
                            case ".tif":
                                sType = emDataImage.Tiff;
                                break;
                            case ".stl":
                                sType = emDataImage.Img;
                                break;
                            case ".osc":
                                sType = emDataImage.Img;
                                break;
                            case ".cbf":
                                sType = emDataImage.Cbf;
                                break;
                        }

                        // ProcessName is split into folder and file name for the writer.
                        string sAvePath = clsCommonUtil.getDirectoryName(sFileName);
                        string sAveFile = clsCommonUtil.getFileName(sFileName);

                        List<string> arrDate = new List<string>(cSampleAggr.GetOutputHeaderLine(sType));

                        // The writer takes geometry from CONFIG_INFO and normalisation settings
                        // from the averaging info.
                        clsOutputAveraging xOut = new clsOutputAveraging(emOutputDataType.ImgAverage, m_sApplication, m_sVersion, m_bDebug);
                        xOut.Center = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center;
                        xOut.Wavelength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
                        xOut.Distance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;
                        xOut.Horizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
                        xOut.Vertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;
                        xOut.PixWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth;
                        xOut.CounterFile = m_stAveragingInfo.CounterFile;
                        xOut.DarkCounterFile = m_stAveragingInfo.DarkCounterFile;
                        xOut.NormalizeFactor = m_stAveragingInfo.NormalizeFactor;
                        xOut.DarkFactor = m_stAveragingInfo.DarkFactor;
                        xOut.Multiplier = m_stAveragingInfo.Multiplier;
                        xOut.NormCol = m_stAveragingInfo.ColNo;
                        xOut.NormColName = sOutCnt;
                        xOut.Normlize = m_stAveragingInfo.NormalizeFlg;
                        xOut.OutputType = m_stAveragingInfo.OutputType;
                        xOut.Facility = m_stAveragingInfo.Facility;

                        xOut.SetOutputFile(sAvePath, sAveFile);
                        xOut.SampleThickness = m_stAveragingInfo.SampleThickness;
                        xOut.SetImgHeader(arrDate.ToArray());

                        xOut.SetData(cSampleAggr.ResultData);
                        // Channel counts are read at index i of m_arrCategorySample, which lists
                        // the individual units first, so index i matches ProcessUnitIndiv[i].
                        xOut.SetChCount(null, m_arrCategorySample[i].ChAve);

                        // The writer also gets the unit's source images and is marked Individual.
                        xOut.SetFile(_ProcessUnit.ProcessUnitIndiv[i].Files.ToArray());
                        xOut.ProcessUnit = emProcessUnit.Individual;

                        if (!xOut.OutputData())
                        {
                            throw (new Exception("- " + cSampleAggr.ErrMsg + "[SaveOutput]"));
                        }

                        sMsg = " - OutputFile: " + sFileName;
                        arrLog.Add(sMsg);

                        arrAggr = null;
                        xCntFile = null;
                        arrDate = null;

                        // The aggregator is disposed before the next unit is loaded.
                        cSampleAggr.Dispose();
                        cSampleAggr = null;

                        //処理したファイルを配列に入れる
                        if (CLS_SETUP.AUTORUN_ON && xParam.Unit.Equals(emProcessUnit.Individual))
                        {
                            //配列に格納
                            if (xParam.Files.Length != 0)
                            {
                                // Only the first file of an individual unit is recorded, and only
                                // while CLS_SETUP.AUTORUN_ON is set; the next poll hands this list
                                // to the unit builder.
                                CLS_SETUP.AUTORUN_PRCED_FILE.Add(xParam.Files[0]);
                            }
                        }

                        GC.Collect();
                    }
                    catch (Exception e)
                    {
                        bGetFileCompEnd = true;
                        retErrs.Add(e.Message);
                        arrLog.Add(e.Message);
                    }
                    finally
                    {
                        // The unit's log block is written whether it succeeded or failed.
                        if (arrLog.Count > 0) CLS_LOG.Write(arrLog.ToArray());
                    }
                }

                // A failure in one unit ends the run with -1; units already written stay on disk.
                if (bGetFileCompEnd) return retCode;
            }



            //Sampleの処理
            for (int i = 0; i < _ProcessUnit.ProcessUnitCollect.Length; i++)
            {
                // Collect units go through the same load, ring and write steps as the individual
                // ones.
                stAveragingProcess xParam = _ProcessUnit.ProcessUnitCollect[i];

                arrRetSubFile = new List<string>(xParam.Files);
                bool bGetFileCompEnd = false;

                arrLog.Clear();
                sMsg = "Averaging [" + i.ToString() + "] ...OK.";
                arrLog.Add(sMsg);

                if (xParam.Files.Length != 0)
                {
                    try
                    {
                        clsImgAggr cSampleAggr = new clsImgAggr(CLS_SETUP.CLS_CONF_PRC,false);
                        string sFileName = xParam.ProcessName;
                        clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                        List<clsAggregateData> arrAggr = new List<clsAggregateData>();

                        clsImgData cImgData = null;

                        if (cImgAggr != null && cImgAggr.ImageObjectList != null)
                        {
                            cImgData = cImgAggr.ImageObjectList[0];
                        }
                        clsCategoryDataInfo[] cSample = m_arrCategorySample.ToArray();
                        stErrItem[] cErrItem = null;
                        if (!CLS_SETUP.LoadImgData(arrRetSubFile.ToArray(),
                                                   m_stAveragingInfo.NormalizeFlg,
                                                   m_cCategoryData,
                                                   m_stAveragingInfo.PrcAllAveName,
                                                   cImgData,
                                                   m_stAveragingInfo.ColIndex,
                                                   m_stAveragingInfo.NormalizeFactor, m_stAveragingInfo.Multiplier, m_stAveragingInfo.DarkFactor, m_stAveragingInfo.SampleThickness,
                                                   m_stAveragingInfo.SubtractDark, m_stAveragingInfo.DarkCount,
                                                  _iTotalLogicalProcessor,
                                                   false,
                                                   ref cSampleAggr,
                                                   ref cSample,
                                                   ref cErrItem))
                        {
                            throw (new Exception("- " + CLS_SETUP.ErrMsg + "[loadImgData]"));
                        }

                        m_arrCategorySample = new List<clsCategoryDataInfo>(cSample);

                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
                        {
                            cSampleAggr.SetMaskData(CLS_SETUP.MaskData);
                        }

                        sMsg = " - ImageFile: " + arrRetSubFile[0];
                        if (arrRetSubFile.Count > 1)
                        {
                            sMsg += " ... " + clsCommonUtil.getFileNumStr(arrRetSubFile.Count);
                        }
                        arrLog.Add(sMsg);

                        cSampleAggr.SetCircleCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
                        
                        cSampleAggr.ResultData.ClearAggrData();

                        for (int coodI = 0; coodI < CLS_SETUP.ARR_COORDINATE.Count; coodI++)
                        {
                            Point[] objPt = new Point[CLS_SETUP.ARR_COORDINATE[coodI].Length];
                            Array.Copy(CLS_SETUP.ARR_COORDINATE[coodI], objPt, CLS_SETUP.ARR_COORDINATE[coodI].Length);

                            string sOutDist = "";
                            string sBkGndDist = "";
                            string sLast = "";
                            clsAggregateData cAG = new clsAggregateData();

                            if (cAG.SetAggregateDist(cSampleAggr.ImageObjectList[0],
                                                     objPt.ToArray(),
                                                     cSampleAggr.MaskData,
                                                     coodI + 1,
                                                     arrRetSubFile.Count,
                                                     0,
                                                     -1,
                                                     false,
                                                     ref sOutDist,
                                                     ref sBkGndDist,
                                                     ref sLast))
                            {
                                arrAggr.Add(cAG);
                            }

                            cAG = null;
                        }

                        cSampleAggr.ResultData.AddrangeAggrData(arrAggr.ToArray());

                        //保存フォルダ確認
                        if (!clsCommonUtil.chkDirExists(AveragePath))
                        {
                            string sOutMsg = "";
                            if (!clsCommonUtil.createDirectory(AveragePath, ref sOutMsg))
                            {
                                throw (new Exception("- " + sOutMsg + "[SaveOutput]"));
                            }
                        }

                        string sOutCnt = "";
                        clsCounterFile xCntFile = new clsCounterFile();
                        if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAveragingInfo.ColNo, emCounterFileSearch.ID, ref xCntFile))
                        {
                            sOutCnt = xCntFile.Name;
                        }


                        emDataImage sType = emDataImage.None;
                        string sExt = clsCommonUtil.getFileExtension(arrRetSubFile[0]);
                        switch (sExt)
                        {
                            case ".tif":
                                sType = emDataImage.Tiff;
                                break;
                            case ".stl":
                                sType = emDataImage.Img;
                                break;
                            case ".osc":
                                sType = emDataImage.Img;
                                break;
                            case ".cbf":
                                sType = emDataImage.Cbf;
                                break;
                        }

                        string sAvePath = clsCommonUtil.getDirectoryName(sFileName);
                        string sAveFile = clsCommonUtil.getFileName(sFileName);

                        List<string> arrDate = new List<string>(cSampleAggr.GetOutputHeaderLine(sType));

                        clsOutputAveraging xOut = new clsOutputAveraging(emOutputDataType.ImgAverage, m_sApplication, m_sVersion, m_bDebug);
                        xOut.Center = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center;
                        xOut.Wavelength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
                        xOut.Distance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;
                        xOut.Horizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
                        xOut.Vertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;
                        xOut.PixWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth;
                        xOut.CounterFile = m_stAveragingInfo.CounterFile;
                        xOut.DarkCounterFile = m_stAveragingInfo.DarkCounterFile;
                        xOut.NormalizeFactor = m_stAveragingInfo.NormalizeFactor;
                        xOut.DarkFactor = m_stAveragingInfo.DarkFactor;
                        xOut.Multiplier = m_stAveragingInfo.Multiplier;
                        xOut.NormCol = m_stAveragingInfo.ColNo;
                        xOut.NormColName = sOutCnt;
                        xOut.Normlize = m_stAveragingInfo.NormalizeFlg;
                        xOut.OutputType = m_stAveragingInfo.OutputType;

                        xOut.SetOutputFile(sAvePath, sAveFile);
                        xOut.SampleThickness = m_stAveragingInfo.SampleThickness;
                        xOut.SetImgHeader(arrDate.ToArray());

                        xOut.SetData(cSampleAggr.ResultData);

                        xOut.SetFile(_ProcessUnit.ProcessUnitCollect[i].Files.ToArray());

                        if (!xOut.OutputData())
                        {
                            throw (new Exception("- " + cSampleAggr.ErrMsg + "[SaveOutput]"));
                        }

                        sMsg = " - OutputFile: " + sFileName;
                        arrLog.Add(sMsg);

                        arrAggr = null;
                        xCntFile = null;
                        arrDate = null;

                        cSampleAggr.Dispose();
                        cSampleAggr = null;

                        //処理したファイルを配列に入れる
                        if (CLS_SETUP.AUTORUN_ON && xParam.Unit.Equals(emProcessUnit.Individual))
                        {
                            //配列に格納
                            if (xParam.Files.Length != 0)
                            {
                                CLS_SETUP.AUTORUN_PRCED_FILE.Add(xParam.Files[0]);
                            }
                        }

                        GC.Collect();
                    }
                    catch (Exception e)
                    {
                        bGetFileCompEnd = true;
                        retErrs.Add(e.Message);
                        arrLog.Add(e.Message);
                    }
                    finally
                    {
                        if (arrLog.Count > 0) CLS_LOG.Write(arrLog.ToArray());
                    }
                }

                if (bGetFileCompEnd) return retCode;
            }

            // Units are cleared only after both loops finish; an early -1 return skips this.
            _ProcessUnit.ClearProcessUnit();
            CLS_LOG.WriteOneLine("<<-- Averaging End.");

            // 1 means files were averaged in this call; see procAutoAve for 0, 9 and -1.
            retCode = 1;
            return retCode;
        }

        // -----------------------<< Analysis >>------------------------

        /// <summary>
        /// Dat情報を解析用に読み込む
        /// </summary>
        /// <param name="arrFileList"></param>
        /// <returns></returns>
        private bool SetDatDataToAnalysis(string[] arrFileList, 
                                          ref List<clsAnalysisInfo> retData, 
                                          ref List<clsAnaGuiResult> retResult,
                                          ref string retAutorgVersion)
        {
            // Results hold only files that loaded; a failed Guinier fit still adds a row with NaN
            // values.
            retData.Clear();
            retResult.Clear();

            ErrMsg = "";
            ErrTrace = "";

            double dRangeMin = 0;
            double dRangeMax = 0;
            bool bRet = false;            

            string sMsgs = "";

            // An empty list fails with a message before any fitting tool is created.
            if (arrFileList.Length == 0)
            {
                ErrMsg = "There is no target file.";
                return bRet;
            }

            clsFuncAutorg cAutorg = null;

            try
            {
                // LinkageAutorg picks the tool: 0 runs the external autorg whose path is read from
                // the analysis config in the current directory, 1 runs autorg_kek; another value
                // leaves cAutorg null and the run fails.
                if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg == 0)
                {
                    clsAnalysisToolConfigProcess cAnaSys = new clsAnalysisToolConfigProcess();
                    // The tool configuration is read from the process's current directory.
                    string sPath = Directory.GetCurrentDirectory();
                    if (!cAnaSys.LoadAnaSystem(sPath))
                    {
                        ErrMsg = cAnaSys.ErrMsg;
                        ErrTrace = cAnaSys.ErrTrace;
                        return false;
                    }
                    cAutorg = new clsFuncAutorg(false, cAnaSys.ANA_SYSTEM_INFO.AutorgExe, m_bDebug);
                }
                else if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg == 1)
                {
                    cAutorg = new clsFuncAutorg(true, "", m_bDebug);
                }

                // CSV output format so no grapher files are written.
                cAutorg.Format = emOutputFormat.Csv; //grapherファイルを作成しないように変更
                for (int i = 0; i < arrFileList.Length; i++)
                {
                    clsAnalysisInfo cResultAna = new clsAnalysisInfo();
                    clsAnaGuiResult cResultGui = new clsAnaGuiResult();

                    // Names are bare and joined to SubtractionPath, matching the listing made in
                    // procAutoAnalysis.
                    string sFileAna = SubtractionPath + arrFileList[i];

                    // Each entry starts as a Guinier row with factor and concentration 1 before
                    // the loader fills it.
                    cResultAna.bEnable = true;
                    cResultAna.sFileName = sFileAna;
                    cResultAna.emClass = emAnaPltMode.Guinier;
                    cResultAna.cOrgData.dFactor = 1;
                    cResultAna.cOrgData.dConc = 1;
                    
                    sMsgs = "";
                    // Files that fail to load are skipped without an error, so the data and result
                    // lists stay the same length and in step.
                    if (clsDatUtil.LoadDatLnAnalysisToSAngler(sFileAna, "\t", emAnaPltMode.None, ref cResultAna, ref cResultGui, ref sMsgs))
                    {
                        retData.Add(cResultAna);

                        // The result row takes the id, file name and displayed concentration from
                        // the loaded data, so rows and data stay matched.
                        cResultGui.Id = cResultAna.sId;
                        cResultGui.FileName = cResultAna.sFileName;
                        cResultGui.Conc = cResultAna.cShowData.dConc;


                        bool bAutorg = false;

                        // The same LinkageAutorg value that chose the tool above chooses the
                        // fitting call for each file.
                        if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg == 0)
                        {
                            bAutorg = cAutorg.Autorg(cResultAna.sFileName);
                            cResultGui.emAutorg = emAutorgAppIndex.Autorg;
                        }
                        else if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.LinkageAutorg == 1)
                        {
                            // Autorgファイルの作成
                            bAutorg = cAutorg.Autorg_talvitec(cResultAna.sFileName);
                            cResultGui.emAutorg = emAutorgAppIndex.Autorg_kek;
                        }
                        

                        
                        if (bAutorg)
                        {
                            cResultGui.LineEnable = true;
                            cResultGui.Rg = cAutorg.m_cResultData.dRg;
                            cResultGui.DRg = cAutorg.m_cResultData.dRgStdev;
                            cResultGui.I0 = cAutorg.m_cResultData.dI0;
                            cResultGui.DI0 = cAutorg.m_cResultData.dI0Stdev;
                            // The original concentration is set to 1 just above, so I0/c equals I0
                            // unless the loader changes it.
                            cResultGui.I0PerC = cResultGui.I0 / cResultAna.cOrgData.dConc;
                            cResultGui.DI0PerC = cResultGui.DI0 / cResultAna.cOrgData.dConc;
                            // The analysis result gives first and last points counted from 1;
                            // subtracting 1 turns them into the zero-based indexes used by the
                            // data arrays.
                            cResultGui.cRangePt = new clsDblRange(cAutorg.m_cResultData.iFirstPoint - 1, cAutorg.m_cResultData.iLastPoint - 1);
                            cResultGui.Quality = cAutorg.m_cResultData.dQuality;
                            cResultGui.Aggregated = cAutorg.m_cResultData.dAggregated;

                            // The fit's point range is turned into x and x² values through the
                            // loaded data, for the charts and the limit check.
                            dRangeMin = cResultAna.cOrgData.GetAxisXValueToIndex(cAutorg.m_cResultData.iFirstPoint - 1);
                            dRangeMax = cResultAna.cOrgData.GetAxisXValueToIndex(cAutorg.m_cResultData.iLastPoint - 1);
                            cResultGui.cRangeX = new clsDblRange(dRangeMin, dRangeMax);

                            dRangeMin = cResultAna.cOrgData.GetAxisXSqValueToIndex(cAutorg.m_cResultData.iFirstPoint - 1);
                            dRangeMax = cResultAna.cOrgData.GetAxisXSqValueToIndex(cAutorg.m_cResultData.iLastPoint - 1);
                            cResultGui.cRangeXsq = new clsDblRange(dRangeMin, dRangeMax);

                            cResultGui.AutorgVersion = cAutorg.GetVerString();

                            // The qRg limits come from GetSRgLimit; when they cannot be found the
                            // limit stays NaN and the row is still kept.
                            GetSRgLimit(cResultAna, cResultGui.cRangeXsq, cResultGui.Rg, ref cResultGui.cSRgLimit);


                            double dIntercept = Double.NaN;
                            //LN(Iq->I0)
                            if (cResultGui.I0 > 0)
                            {
                                dIntercept = Math.Log(cResultGui.I0);
                            }

                            cResultGui.LineIntercept = dIntercept;
                            // The slope is -Rg²/3: Rg 30 gives -300.
                            cResultGui.LineSlope = -1 * ((Math.Pow(cResultGui.Rg, 2)) / 3);

                            // Line ends are taken at the two ends of the x² range. Example: slope
                            // -300, intercept 2 and x² from 0.0001 to 0.001 give the points
                            // (0.0001, 1.97) and (0.001, 1.7).
                            double dPos = cResultGui.LineSlope * cResultGui.cRangeXsq.Min + cResultGui.LineIntercept;
                            cResultGui.LineFromPos = new PointF((float)cResultGui.cRangeXsq.Min, (float)dPos);

                            dPos = cResultGui.LineSlope * cResultGui.cRangeXsq.Max + cResultGui.LineIntercept;
                            cResultGui.LineToPos = new PointF((float)cResultGui.cRangeXsq.Max, (float)dPos);
                        }
                        else
                        {
                            // A failed fit keeps the row with NaN values and a disabled line, so
                            // tables and charts still list the file.
                            cResultGui.LineEnable = false;
                            cResultGui.Rg = Double.NaN;
                            cResultGui.DRg = Double.NaN;
                            cResultGui.I0 = Double.NaN;
                            cResultGui.DI0 = Double.NaN;
                            cResultGui.I0PerC = Double.NaN;
                            cResultGui.DI0PerC = Double.NaN;
                            cResultGui.cRangePt = new clsDblRange(Double.NaN, Double.NaN);
                            cResultGui.cRangeX = new clsDblRange(Double.NaN, Double.NaN);
                            cResultGui.cRangeXsq = new clsDblRange(Double.NaN, Double.NaN);
                            cResultGui.Quality = Double.NaN;
                            cResultGui.Aggregated = Double.NaN;

                            cResultGui.LineIntercept = Double.NaN;
                            cResultGui.LineSlope = Double.NaN;
                            cResultGui.LineFromPos = new PointF();
                            cResultGui.LineToPos = new PointF();
                        }

                        retResult.Add(cResultGui);
                    }
                }
                // The version is read once, after the loop.
                retAutorgVersion = cAutorg.GetVerString();
                bRet = true;
            }
            catch (Exception e)
            {
                // Any exception turns into false with its message and trace.
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
                bRet = false;
            }
            finally
            {
                // The tool is disposed on every path.
                if (cAutorg != null)
                {
                    cAutorg.Dispose();
                    cAutorg = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// False, with a NaN range, when the squared-axis range cannot be turned into indexes.
        /// </summary>
        private bool GetSRgLimit(clsAnalysisInfo cAna, clsDblRange cRangeXSq, double dRg, ref clsDblRange retLimit)
        {
            bool bRet = false;
            retLimit = new clsDblRange(Double.NaN, Double.NaN);

            double dMinSize = Double.NaN;
            double dMaxSize = Double.NaN;
            double dMin = Double.NaN;
            double dMax = Double.NaN;

            clsDblRange cRange = new clsDblRange(Double.NaN, Double.NaN);

            // The x² range is turned back into index bounds in the loaded data.
            cAna.cOrgData.GetIndexRangeToAxisXSqRange(cRangeXSq, ref cRange);

            if (clsCommonUtil.checkDoubleValueEnable(cRange.Min) == false || clsCommonUtil.checkDoubleValueEnable(cRange.Max) == false)
            {
                bRet = false;
            }
            else
            {
                // Range bounds are indexes into the data; the first column at each end times Rg
                // gives the qRg limits.
                dMinSize = cAna.cOrgData.arrData[(int)cRange.Min].dFirst;
                dMaxSize = cAna.cOrgData.arrData[(int)cRange.Max].dFirst;

                // Example: first-column values 0.01 and 0.04 at the bounds with Rg 30 give limits
                // 0.3 and 1.2.
                dMin = dMinSize * dRg;
                dMax = dMaxSize * dRg;
                retLimit = new clsDblRange(dMin, dMax);

                bRet = true;
            }
            return bRet;
        }


        /// <summary>
        /// DatをAnalysis画面ように設定する。
        /// </summary>
        /// <param name="arrData"></param>
        /// <param name="arrResult"></param>
        /// <param name="bIndiv"></param>
        /// <returns></returns>
        private bool SetCaptureDataToAnalysis(List<clsAnalysisInfo> arrData, List<clsAnaGuiResult> arrResult, bool bIndiv, ref clsAnaOutput retOutput)
        {
            bool bRet = false;

            ErrMsg = "";
            ErrTrace = "";

            // The output is reset and flagged individual whatever bIndiv says; bIndiv only chooses
            // which rows are copied in.
            retOutput.bCollect = false;
            retOutput.bIndiv = true;
            retOutput.sCollectFile = "";
            retOutput.sPath = "";

            retOutput.arrList.Clear();
            retOutput.arrResult.Clear();

            if (arrData.Count == 0)
            {
                ErrMsg = "Thare is no target file.";
                return bRet;
            }

            for (int i = 0; i < arrData.Count; i++)
            {
                clsAnalysisInfo cResultAna = arrData[i];
                // Data and result lists are read at the same index, relying on
                // SetDatDataToAnalysis adding both together.
                clsAnaGuiResult cResultGui = arrResult[i];

                // Files named by cumulative ranges or the combined average go to the multi chart;
                // all others go to the individual chart.
                if (Regex.IsMatch(cResultAna.sFileName, "_m\\d{1,}_sub.dat$")
                 || Regex.IsMatch(cResultAna.sFileName, "_all_sub.dat$"))
                {
                    //統合処理
                    if (!bIndiv)
                    {
                        // Example: names ending "s_m6_sub.dat" or "background_all_sub.dat" belong
                        // to the multi set, and "s_00001_sub.dat" to the individual set.
                        retOutput.arrList.Add(cResultAna);
                        retOutput.arrResult.Add(cResultGui);
                    }
                }
                else
                {
                    //個別処理
                    if (bIndiv)
                    {
                        retOutput.arrList.Add(cResultAna);
                        retOutput.arrResult.Add(cResultGui);
                    }
                }
            }

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Analysisのデータを出力する。
        /// </summary>
        /// <returns></returns>
        private void OutputAnalysisData(clsAnaOutput cOutput)
        {
            ErrMsg = "";
            ErrTrace = "";

            List<string> arrList = new List<string>();
            arrList.Clear();

            string sMsg1 = "";
            clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

            // Each row is written four times, switching emClass so the writer's plot mode and the
            // folder change together; emClass is left at N_Kratky afterwards.
            string sPath = "";
            for (int i = 0; i < cOutput.arrList.Count; i++)
            {
                clsAnalysisInfo cAna = cOutput.arrList[i];
                clsAnaGuiResult cGui = cOutput.arrResult[i];

                cAna.emClass = emAnaPltMode.Log;
                // Each emClass value indexes ARR_OUTPUT_CLASS_DIR, so the enum order must match
                // "log", "guinier", "kratky", "n_kratky".
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass];
                sPath = clsCommonUtil.chkPathEnd(sPath);
                sMsg1 = "- [" + i.ToString() + "] Log " + cAna.sFileName + " ...";
                if (CLS_OUTPUT.OutputIndivAnalysisData(sPath, emStdState.None, cAna, cGui) == false)
                {
                    // On failure the NG line is added at once and a second line with ErrMsg
                    // follows it.
                    sMsg1 += "NG";
                    arrList.Add(sMsg1);
                    sMsg1 = "-- " + ErrMsg;
                }
                else
                {
                    sMsg1 += "OK";
                }
                arrList.Add(sMsg1);

                cAna.emClass = emAnaPltMode.Kratky;
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass];
                sPath = clsCommonUtil.chkPathEnd(sPath);
                sMsg1 = "- [" + i.ToString() + "] Kratky " + cAna.sFileName + " ...";
                if (CLS_OUTPUT.OutputIndivAnalysisData(sPath, emStdState.None, cAna, cGui) == false)
                {
                    sMsg1 += "NG";
                    arrList.Add(sMsg1);
                    sMsg1 = "-- " + ErrMsg;
                }
                else
                {
                    sMsg1 += "OK";
                }
                arrList.Add(sMsg1);

                cAna.emClass = emAnaPltMode.Guinier;
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass];
                sPath = clsCommonUtil.chkPathEnd(sPath);
                sMsg1 = "- [" + i.ToString() + "] Guinier " + cAna.sFileName + " ...";
                if (CLS_OUTPUT.OutputIndivAnalysisData(sPath, emStdState.None, cAna, cGui) == false)
                {
                    sMsg1 += "NG";
                    arrList.Add(sMsg1);
                    sMsg1 = "-- " + ErrMsg;
                }
                else
                {
                    sMsg1 += "OK";
                }
                arrList.Add(sMsg1);

                cAna.emClass = emAnaPltMode.N_Kratky;
                sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[(int)cAna.emClass];
                sPath = clsCommonUtil.chkPathEnd(sPath);
                sMsg1 = "- [" + i.ToString() + "] N_Kratky " + cAna.sFileName + " ...";
                if (CLS_OUTPUT.OutputIndivAnalysisData(sPath, emStdState.None, cAna, cGui) == false)
                {
                    sMsg1 += "NG";
                    arrList.Add(sMsg1);
                    sMsg1 = "-- " + ErrMsg;
                }
                else
                {
                    sMsg1 += "OK";
                }
                arrList.Add(sMsg1);
            }


            // The combined Guinier result goes to the folder at index 1, "guinier".
            sPath = cOutput.sPath + ARR_OUTPUT_CLASS_DIR[1];
            sPath = clsCommonUtil.chkPathEnd(sPath);

            // The combined table gets the fixed name guinier_result and covers every row in
            // cOutput.
            cOutput.sCollectFile = "guinier_result";

            sMsg1 = "- Guinier Result ...";
            // Failures of the data files and of this table are only logged; the method returns
            // nothing.
            if (CLS_OUTPUT.OutputCollectGuinierResult(sPath, cOutput) == false)
            {
                sMsg1 += "NG";
                arrList.Add(sMsg1);
                sMsg1 = "-- " + ErrMsg;
            }
            else
            {
                sMsg1 += "OK";
            }
            arrList.Add(sMsg1);

            OutputLog(arrList.ToArray());
        }
        /// <summary>
        /// Analysisの画像を作成する
        /// </summary>
        /// <param name="cOutput"></param>
        private bool OutputCaptureImageToAnalysis(clsAnaOutput cOutput)
        {
            bool bRet = false;

            // Two fresh output objects receive the individual and the multi rows; the incoming
            // object's lists are not changed.
            clsAnaOutput cIndivOutput = new clsAnaOutput();
            clsAnaOutput cMultiOutput = new clsAnaOutput();

            // Both individual and multi sets must be built; either failing stops the chart output
            // with no images written.
            if (SetCaptureDataToAnalysis(cOutput.arrList, cOutput.arrResult, true, ref cIndivOutput) == false)
            {
                return bRet;
            }

            if (SetCaptureDataToAnalysis(cOutput.arrList, cOutput.arrResult, false, ref cMultiOutput) == false)
            {
                return bRet;
            }

            // Charts are drawn for log, Kratky and Guinier; normalised Kratky gets data files but
            // no chart.
            OutputCaptureImage(cIndivOutput, cMultiOutput, emAnaPltMode.Log);
            OutputCaptureImage(cIndivOutput, cMultiOutput, emAnaPltMode.Kratky);
            OutputCaptureImage(cIndivOutput, cMultiOutput, emAnaPltMode.Guinier);

            bRet = true;
            return bRet;
        }


        /// <summary>
        /// グラフ作成処理。
        /// </summary>
        /// <param name="cOutput"></param>
        private void OutputCaptureImage(clsAnaOutput cIndiv, clsAnaOutput cCollect, emAnaPltMode emClass)
        {
            fmLinkageChart fmCap = null;

            // The chart folder uses the same ARR_OUTPUT_CLASS_DIR index as the data files, so each
            // png sits beside that mode's data.
            string sPath = AnalysisPath + ARR_OUTPUT_CLASS_DIR[(int)emClass];

            // The png name is the writer's text for the plot mode with an indiv or multi prefix.
            cIndiv.sCollectFile = "indiv" + CLS_OUTPUT.GetFileClass(emClass) + ".png";
            cIndiv.sPath = sPath;
            fmCap = new fmLinkageChart(CLS_SETUP, CLS_LOG, CLS_OUTPUT, cIndiv, emClass, true, m_bDebug);

            // With debug on each chart is modal and must be closed to continue; otherwise it is
            // shown without waiting.
            if (m_bDebug)
            {
                fmCap.ShowDialog();
            }
            else
            {
                fmCap.Show();
            }

            cCollect.sCollectFile = "multi" + CLS_OUTPUT.GetFileClass(emClass) + ".png";
            cCollect.sPath = sPath;

            fmCap = new fmLinkageChart(CLS_SETUP, CLS_LOG, CLS_OUTPUT, cCollect, emClass, false, m_bDebug);

            if (m_bDebug)
            {
                fmCap.ShowDialog();
            }
            else
            {
                fmCap.Show();
            }

            // Only the second chart is disposed here.
            fmCap.Dispose();
            fmCap = null;
        }
    #endregion Linkageプライベート関数
    }
}
