/*
 * Builds an averaged-image result from a set of sample image files and writes it to an output
 * file. The constructor stores the shared setup, logs, categorized file data and averaging
 * settings, and `DarkUnit` and `AveUnit` must be assigned before the load methods read their file
 * lists. MakeDarkAggrData can first load dark frames into DarkAggr, whose first image
 * MakeImgAggrData then passes to the loader as a reference. MakeImgAggrData loads the sample files
 * into ImgAggr, builds one aggregate per configured coordinate and stores them in
 * ImgAggr.ResultData. OutputAve copies configuration and those results into a clsOutputAveraging
 * writer. AveragingProcess chains the build and the output and reports progress as log lines and
 * error items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using Python.Runtime;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Plain value pair; the constructor sets both fields together.
    /// </summary>
    public struct stConcItem
    {
        public double dWavelength;
        public double dAbs;

        public stConcItem(double wavelength, double abs)
        {
            dWavelength = wavelength;
            dAbs = abs;
        }
    }

    /// <summary>
    /// クラス（高速化時の平均化データ作成＋出力）
    /// </summary>
    public class clsAveragingFunc
    {
        /// <summary>
        /// Averaging settings fixed at construction; read by the loading calls and again when
        /// OutputAve fills the writer.
        /// </summary>
        private stAveragingInfo _stAveInfo;

        public string AppName { get; private set; } = "";

        public string AppVersion { get; private set; } = "";

        public stAveragingProcess AveUnit
        { get; set; }

        public stAveragingProcess DarkUnit
        { get; set; }

        public clsImgAggrPrj.clsImgAggr DarkAggr
        { get; private set; }

        public clsImgAggrPrj.clsImgAggr ImgAggr
        { get; private set; }

        /// <summary>
        /// Returns a copy of the error items. Only MakeImgAggrData replaces the list, and only when
        /// the loader reports at least one item.
        /// </summary>
        public stErrItem[] ErrItem
        {
            get { return _arrErrItem.ToArray(); }
        }

        // 除外ファイル一覧
        private List<string> _arrErrFile = new List<string>();
        /// <summary>
        /// Returns a copy of the list, which Init clears when the object is constructed.
        /// </summary>
        public string[] ErrFile
        {
            get { return _arrErrFile.ToArray(); }
        }

        private clsCategoryDataAll _cCategoryData = null;

        /// <summary>
        /// Hdfファイル読み込み制御用クラスインスタンス
        /// </summary>
        private clsEigerHdfPythonFunc _cPython = null;

        private bool _bDebug = false;

        /// <summary>
        /// Processor count and parallel flag handed to CLS_SETUP.LoadImgData. MakeImgAggrData takes
        /// its own parallel argument instead of _bParallel.
        /// </summary>
        private int _iTotalLogicalProcessor = 0;

        private bool _bParallel = false;

        private clsSetup CLS_SETUP;

        private clsLog CLS_LOG;

        private clsCommonLog _AutorunLog = null;

        private List<stErrItem> _arrErrItem = new List<stErrItem>();    // 除外情報
        private object _syncLock = new object();
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsAveragingFunc(clsSetup cSetup,
            clsLog cLog, clsCommonLog cAutorunLog,
            clsCategoryDataAll cCatAll, stAveragingInfo stAveInfo, clsImgAggr cDarkAggr,
            string sAppName, string sAppVersion, int iTotalLogicalProcessor, bool bParallel, bool bDebug)
        {

            CLS_SETUP = cSetup;

            CLS_LOG = cLog;

            _AutorunLog = cAutorunLog;

            // 平均化用、分類済み情報
            _cCategoryData = cCatAll;

            // 平均化時の暗電流データ情報
            if (cDarkAggr != null)
            { DarkAggr = cDarkAggr; }

            _iTotalLogicalProcessor=iTotalLogicalProcessor;
			_bParallel = bParallel;
			
			_bDebug = bDebug;

            _stAveInfo = stAveInfo;

            this.AppName = sAppName;

            this.AppVersion = sAppVersion;

            this.Init();
        }

        /// <summary>
        /// Drops the held references and forces a garbage collection when the object is finalized.
        /// </summary>
        ~clsAveragingFunc()
        {

            CLS_SETUP = null;

            CLS_LOG = null;

            _AutorunLog = null;

            _cCategoryData = null;

            DarkAggr = null;

            _cPython = null;

            GC.Collect();
        }

        private void Init()
        {
            _arrErrFile.Clear();
        }

        /// <summary>
        /// 制御用PythonクラスのSet
        /// </summary>
        /// <param name="cPython">Hdfファイル読み込み制御用クラス</param>
        public void SetHdfPythonFunc(clsEigerHdfPythonFunc cPython)
        { _cPython = null; if (cPython != null) { _cPython = cPython; } }

        /// <summary>
        /// 暗電流ファイルの読み込み
        /// </summary>
        public bool MakeDarkAggrData()
        {
            // Returns false, with DarkAggr left as it was, when the settings mark the data as HDF;
            // only non-HDF dark files are loaded here.
            bool bRet = false;

            clsImgAggr clsDark = new clsImgAggr(CLS_SETUP.CLS_CONF_PRC, _bDebug, null);

            clsCategoryDataInfo[] arrErr = null;
            stErrItem[] arrErrMsg = null;

            if (!_stAveInfo.IsHdfData)
            {
                // 暗電流用画像ファイルの読み込み
                // （平均化設定用チャネル情報は不要のためカウンタ情報は取得しない）
                if (CLS_SETUP.LoadImgData(DarkUnit.Files, false, this._cCategoryData, DarkUnit.ProcessName, null, -1, 1.0, 0.0,
                            0.0, 0.0, false, false,
                            _iTotalLogicalProcessor, _bParallel, ref clsDark, ref arrErr, ref arrErrMsg, null))
                {
                    bRet = true;
                    DarkAggr = clsDark;
                    // 除外ピクセル情報
                    DarkAggr.SetMaskData(CLS_SETUP.MaskData);
                }
                else
                {
                    DarkAggr = null;
                    bRet = false;
                }
            }

            return bRet;
        }
        /// <summary>
        /// 平均化本処理
        /// </summary>
        public bool MakeImgAggrData(bool bParallel)
        {
            // Returns true only when loading succeeds and the first loaded image is a clsImgData.
            // If loading succeeds but that check fails, ImgAggr is still replaced while the method
            // returns false.
            bool bRet = false;

            clsImgAggr clsImg = new clsImgAggr(CLS_SETUP.CLS_CONF_PRC, _bDebug, null);

            List<clsAggregateData> arrRetData = new List<clsAggregateData>();

            Stopwatch objStopWatch = new Stopwatch();
            objStopWatch.Start();

            clsImgData clsImgRefAve = null;
            // The first dark image is the reference handed to the loader; it stays null without
            // dark data.
            if (DarkAggr != null && DarkAggr.ImageObjectList != null)
            { clsImgRefAve = ((clsImgData)DarkAggr.ImageObjectList[0]); }

            // （Sampleフォルダで１フォルダ指定時）以下解析処理

            // でデータ数は「１」」
            clsCategoryDataInfo cSample = new clsCategoryDataInfo(null);

            cSample.Category = emFileCategory.Sample; // サンプルファイル

            // ファイル情報
            // カレントフォルダ内のファイルを対象
            cSample.SetFile(this.AveUnit.Files);

            // 解析対象のギガファイル名
            cSample.CounterFile = _stAveInfo.CounterFile;

            // Falls back to the first file when the unit has no name, then keeps only the
            // file-name part.
            string sUnitName = cSample.UnitName;
			if(sUnitName.Length == 0)
			{ sUnitName = cSample.Files[0]; }
			sUnitName = clsCommonUtil.getFileName(sUnitName);

            // Passed by reference, so the loader may replace this array.
            clsCategoryDataInfo[] arrCatInfo = new List<clsCategoryDataInfo>() { cSample }.ToArray();
            
            stErrItem[] arrErrMsg = null;

            // Fills clsImg by reference and returns excluded-item messages in arrErrMsg.
            // Normalization, column index, factors, thickness and dark-count options all come from
            // the averaging settings.
            bool bLoadImgData = CLS_SETUP.LoadImgData(AveUnit.Files, _stAveInfo.NormalizeFlg, _cCategoryData, AveUnit.ProcessName, clsImgRefAve, _stAveInfo.ColIndex,
                _stAveInfo.NormalizeFactor, _stAveInfo.Multiplier, _stAveInfo.DarkFactor, _stAveInfo.SampleThickness, _stAveInfo.SubtractDark, _stAveInfo.DarkCount,
				_iTotalLogicalProcessor, bParallel, ref clsImg, ref arrCatInfo, ref arrErrMsg, null);

			if (bLoadImgData)
            {
                ImgAggr = clsImg;
                ImgAggr.SetMaskData(CLS_SETUP.MaskData);

                // A load with no messages leaves the earlier error list in place.
                if (arrErrMsg != null && arrErrMsg.Length != 0)
                { this._arrErrItem = new List<stErrItem>(arrErrMsg); }

                // 円環の中心座標の設定
                ImgAggr.SetCircleCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
                // Earlier results are cleared before this run's aggregates are added.
                ImgAggr.ResultData.ClearAggrData();

                List<string> arrLog = new List<string>();
                string sLog = "";

                // 平均データ化処理
                if (ImgAggr.ImageObjectList[0] != null && ImgAggr.ImageObjectList[0] is clsImgData)
                {
                    Stopwatch objWatch = new Stopwatch();
                    objWatch.Start();

                    bool bMakeImageCheck = false;

                    // One aggregate per coordinate, built from the first image only. Null
                    // coordinates are skipped, and i + 1 gives each aggregate a 1-based index, so
                    // the third list entry gets 3.
                    for (int i = 0; i < CLS_SETUP.ARR_COORDINATE.Count; i++)
                    {
                        var coordinate = CLS_SETUP.ARR_COORDINATE[i];
                        if (coordinate != null)
                        {
                            sLog = "";
                            string sChkLog = "";
                            string sFile = "";
                            var aggregateData = new clsAggregateData();
                            // Only aggregates that report success are kept; any log text is
                            // gathered whether or not they succeed.
                            if (aggregateData.SetAggregateDist((clsImgData)ImgAggr.ImageObjectList[0], coordinate,
                                ImgAggr.MaskData, (i + 1), AveUnit.Files.Length, 0, _stAveInfo.Significant,
                                bMakeImageCheck,
                                ref sLog, ref sChkLog, ref sFile))
                            {
                                arrRetData.Add(aggregateData);
                            }
                            aggregateData = null;
                            if (sLog.Length > 0)
                            { arrLog.Add(sLog); }
                        }
                    }

                    // 画像値平均がすべて0なら出力データなし
                    int iSum = 0;
                    for (int i = 0; i < arrRetData.Count; i++)
                    {
                        if (arrRetData[i].Average != 0.0)
                        { iSum++; }
                    }
                    if (iSum == 0)
                    { arrRetData.Clear(); }

                    ImgAggr.ResultData.AddrangeAggrData(arrRetData.ToArray());

                    bRet = true;

                    objWatch.Stop();
                    objWatch = null;
                }
            }
            else
            {
                // 画像ファイルの平均化失敗
                bRet = false;
            }

            objStopWatch.Stop();

            objStopWatch = null;

            return bRet;
        }

        /// <summary>
        /// 平均化データ出力
        /// </summary>
        /// <param name="cDarkCh">平均化設定用暗電流チャネル情報</param>
        /// <param name="cCh">平均化設定用チャネル情報</param>
        /// <returns></returns>
        public bool OutputAve(clsCounterCh cDarkCh, clsCounterCh cCh)
        {
            // The process name supplies both the output folder and the output file name.
            string sUnitName = this.AveUnit.ProcessName;
            clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

            // 規格化カウンタ情報ファイル名の取得
            string sNormCounterFileName = "";
            clsCounterFile cSearch = new clsCounterFile();

            // Looks up the counter file whose number matches the normalization column. The name
            // stays empty if none is found.
            if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(_stAveInfo.ColNo, emCounterFileSearch.No, ref cSearch))
            {
                sNormCounterFileName = cSearch.Name;
            }

            // 画像ファイルの種別を取得(D2Aでは、emLoadData.TIF固定)
            emDataImage emDateImageMode = emDataImage.None;

            // The first input file's extension picks the header mode. ".stl" and ".osc" both map
            // to STL, and any other extension leaves None.
            string sExt = clsCommonUtil.getFileExtension(AveUnit.Files[0]);
            switch (sExt)
            {
                case ".tif":
                    emDateImageMode = emDataImage.D2A;
                    break;
                case ".stl":
                    emDateImageMode = emDataImage.STL;
                    break;
                case ".osc":
                    emDateImageMode = emDataImage.STL;
                    break;
                case ".cbf":
                    emDateImageMode = emDataImage.Cbf;
                    break;
            }


            // 出力先フォルダ
            string sOutputFolder = clsCommonUtil.getDirectoryName(sUnitName);

            // 出力ファイル
            string sFile = clsCommonUtil.getFileName(sUnitName);

            // 出力に付与予定のヘッダ情報か取得
            List<string> arrHeader = new List<string>(ImgAggr.GetOutputHeaderLine(emDateImageMode));


            // Geometry, normalization and dark settings below come from the setup configuration
            // and the averaging settings, so the written file records how the averages were
            // produced.
            clsOutputAveraging cAve = new clsOutputAveraging(emOutputDataType.ImgAverage, this.AppName, this.AppVersion, _bDebug);




            // 変換設定情報
            //--------------------
            // 円環中心座標値(X,Y)
            cAve.Center = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center;
            // 波長
            cAve.Wavelength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
            // 検出器間距離
            cAve.Distance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;
            // 画素密度横
            cAve.Horizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
            // 画素密度縦
            cAve.Vertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;
            // 画素数
            cAve.PixWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth;
            // ピクセルピッチ
            cAve.PixPitch = _stAveInfo.PixPitch;

            // サンプルカウンタ情報ファイル名
            cAve.CounterFile = _stAveInfo.CounterFile;
            // 暗電流カウンタ情報ファイル名
            cAve.DarkCounterFile = _stAveInfo.DarkCounterFile;
            // 暗電流強度
            cAve.DarkFactor = _stAveInfo.DarkFactor;
            // 規格化しきい値
            cAve.NormalizeFactor = _stAveInfo.NormalizeFactor;
            // 乗数
            cAve.Multiplier = _stAveInfo.Multiplier;
            // 平均化設定用確認情報
            cAve.NormCol = _stAveInfo.ColNo;
            // Empty when no counter file matched the normalization column above.
            cAve.NormColName = sNormCounterFileName;
            // true: 規格化を行う, false: 行わない
            cAve.Normlize = _stAveInfo.NormalizeFlg;
            // true: 規格化処理で強度を使用する
            cAve.UseFactor = _stAveInfo.UseFactor;
            // 平均化設定確認用暗電流システムカウント情報
            cAve.UseDarkCount = _stAveInfo.DarkCount;
            // 出力ファイルタイプ
            cAve.OutputType = _stAveInfo.OutputType;


            //-------------------
            // 出力先フォルダ、ファイル
            cAve.SetOutputFile(sOutputFolder, sFile);
            // サンプル厚み
            cAve.SampleThickness = _stAveInfo.SampleThickness;
            // 有意軸数
            cAve.Significant = _stAveInfo.Significant;
            // 暗電流補正
            cAve.SubtractDark = _stAveInfo.SubtractDark;

            // 出力ファイルのヘッダ情報
            cAve.SetImgHeader(arrHeader.ToArray());

            // 出力データの設定
            cAve.SetData(ImgAggr.ResultData);

            // 入力ファイルの設定
            cAve.SetFile(AveUnit.Files);
            // The dark file list is taken from the categorized data's dark entry, not from
            // DarkUnit.
            cAve.SetDarkFile(_cCategoryData.DarkData.Files);

            cAve.ProcessUnit = AveUnit.Unit;

            // facilityを一致するファイルのみ出力
            cAve.Facility = _stAveInfo.Facility;
            
            //IcoCalc用
            if (_stAveInfo.UseFactor == false)
            {
                cAve.SetChCount(cDarkCh, cCh);
            }

            // The writer's success flag becomes this method's result.
            bool bRet = cAve.OutputData();

            cAve = null;

            System.GC.Collect();

            return bRet;
        }


        /// <summary>
        /// Always replaces retLog with a fresh list. retErrItems stays null unless error items
        /// exist after a successful build.
        /// </summary>
        public bool AveragingProcess(clsCategoryDataInfo cSample, bool bParallel, ref List<string> retLog, ref stErrItem[] retErrItems)
        {
            bool bRet = false;

            string sLog = "";

            retLog = new List<string>();
            retLog.Clear();
            retErrItems = null;

            List<clsPlotParam> arrPlot = new List<clsPlotParam>();

            // A failed build adds one error line and returns false.
            if (MakeImgAggrData(bParallel))
            {
                string sUnitName = cSample.UnitName;
                if (sUnitName.Length == 0)
                { sUnitName = cSample.Files[0]; }
                sUnitName = clsCommonUtil.getFileName(sUnitName);

                // Records how many of the sample's files are listed under NoFiles.
                sLog = string.Format("[{0}] NoFile: {1}", sUnitName, cSample.NoFiles.Length);
                retLog.Add(sLog);

                // Hands the caller a copy of the current error items.
                if (ErrItem != null && this.ErrItem.Length != 0)
                {
                    retErrItems = new stErrItem[ErrItem.Length];
                    Array.Copy(ErrItem, retErrItems, ErrItem.Length);
                }

                // パラメタあり、出力あり
                if (cSample.NoFiles.Length == 0)
                {
                    string sFile = "";
                    // A single-file sample is labelled by that file name; otherwise by the process
                    // name without its extension.
                    if (cSample.FileCount == 1)
                    {
                        sFile = clsCommonUtil.getFileName(cSample.Files[0]);
                    }
                    else
                    {
                        sFile = clsCommonUtil.getFileNameWithoutExtension(AveUnit.ProcessName);
                    }
                    sLog = " [" + sFile + "] ";
                    retLog.Add(sLog);

                    sLog = " - OutputFile: " + AveUnit.ProcessName;

                    // 平均化処理(OutputAve)
                    if (this.OutputAve(_cCategoryData.DarkData.ChAve, cSample.ChAve) == false)
                    {
                        sLog += "...NG.";
                        retLog.Add(sLog);

                        bRet = false;
                        return bRet;
                    }
                    // The autorun log gets the output name and the first sample file only after a
                    // successful write.
                    if (_AutorunLog != null)
                    {
                        List<string> arrLine = new List<string>();
                        arrLine.Add(string.Format(" - File: {0}",AveUnit.ProcessName));
                        arrLine.Add(string.Format(" \t... {0}", cSample.Files[0]));
                        _AutorunLog.WriteLines(arrLine.ToArray());
                    }

                    sLog += "...OK.";
                    retLog.Add(sLog);

                    bRet = true;
                }
            }
            else
            {
                sLog = string.Format("Image Aggregate Error: [{0}]", AveUnit.ProcessName);
                retLog.Add(sLog);

                bRet = false;
                return bRet;
            }
            return bRet;
        }
    }

    
}
