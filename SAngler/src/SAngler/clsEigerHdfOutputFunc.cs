/*
 * Turns per-item detector images from the main form's Python processing object into region
 * aggregates and writes them as .dat files. DoPrc_PrcAverage configures that object and starts two
 * one-shot, one-second timers. OnTimer_EigerProcess drains the received-data queue and passes each
 * entry to OutputAggregate, which dark-subtracts and normalizes the image. OutputAggregate then
 * stores the image for a later multi-item average, writes it as an individual aggregate, or both.
 * Once every order is processed, the stored multi averages are written through
 * OutputAggregateData. Mask, coordinate and counter data come from the setters, and items with no
 * counter values are collected in NoCounterItem.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using static clsImgAggrPrj.clsCommonUtil;

namespace SAngler
{
    /// <summary>
    /// Works on inherited members such as _fmMain, _AveInfo, _Parameters, _Debug, the two timers
    /// and the locks _LockData and _LockRecieve.
    /// </summary>
    public class clsEigerHdfOutputFunc : clsEigerHdfBaseFunc
    {
        #region 定数定義
        /// <summary>
        /// Extension added to every aggregate output path built here, both per-item and combined.
        /// </summary>
        private const string _ExtOutputAggr = ".dat";

        /// <summary>
        /// In GetSaveFileHeader names this separates a file name from its datalists, and each
        /// datalist from its index string.
        /// </summary>
        private const string SPLIT_STR = "__";

        /// <summary>
        /// Joins the successive datalists of one file in a GetSaveFileHeader name.
        /// </summary>
        private const string SPLIT_DATALIST_STR = "&&";

        /// <summary>
        /// Goes before each file's part after the first in a GetSaveFileHeader name.
        /// </summary>
        private const string SPLIT_FILE_STR = "##";
        #endregion

        #region 列挙型定義
        /// <summary>
        /// The values after None are 0 and 1, which match the positions of their extensions in
        /// _ExtImage.
        /// </summary>
        public enum emOutputImage {
            None = -1,
            Tif,
            Cbf,
        }
        /// <summary>
        /// The values after None are 0 and 1, which match the positions of their extensions in
        /// _ExtText.
        /// </summary>
        public enum emOutputText {
            None = -1,
            Text,
            Csv,
        }
        #endregion

        #region メンバ変数

        private clsCategoryDataAll _cCategoryData;

        private clsCommonLog _AutorunLog;

        private clsEigerHdfAggregate _cAggr;

        /// <summary>
        /// Copy of the dark data's file list, passed to every output writer as the dark items. It
        /// stays null when the category has no dark data or no files.
        /// </summary>
        private string[] _DarkItems;

        /// <summary>
        /// Row-by-row copy of the dark image. OutputAggregate subtracts it element by element when
        /// SubtractDark is set, so it needs at least the rows and columns of each incoming image.
        /// </summary>
        private double[][] _DarkData;

        /// <summary>
        /// Clone made by SetCounterData. Counter values are looked up in it by keys made of file,
        /// datalist and index joined by tabs.
        /// </summary>
        private clsCounterFileInfo _CounterInfo;

        /// <summary>
        /// Averaged dark counter channel, passed to the writer with each item's channel when a
        /// fixed normalization factor is not used.
        /// </summary>
        private clsCounterCh _DarkCh;

        private string[] _ExtImage = { ".tif", ".cbf", };

        private string[] _ExtText = { ".txt", ".csv" };

        private double _Significant;

        private double _PxPitch;

        /// <summary>
        /// Row copy made by SetMaskData, passed both to region aggregation and to the Python
        /// processing object.
        /// </summary>
        private int[][] _MaskData;

        /// <summary>
        /// Each inner array holds one region's points. A region's number in the aggregate is its
        /// array position plus one.
        /// </summary>
        private System.Drawing.Point[][] _CoordinateData;

        private bool _SubThreshold;

        private clsImgAggr _cImgAggr;

        public string AppName { get; private set; } = "";

        public string AppVersion { get; private set; } = "";

        private string _InputPath = "";

        /// <summary>
        /// Guards _NoCounterItem, which OutputAggregate appends to from the process timer's thread.
        /// </summary>
        private object _objLock = new object();

        private string _OutputFile = "";

        #region NoCounterItem
        /// <summary>
        /// Tab-joined file, datalist and index keys of items whose counter data was missing; those
        /// items were skipped without any output.
        /// </summary>
        private List<string> _NoCounterItem = new List<string>();

        public string[] NoCounterItem
        {
            get
            {
                // Returns a new array, so callers get a snapshot rather than the live list.
                return _NoCounterItem.ToArray();
            }
        }

        /// <summary>
        /// Takes the same lock as the appends in OutputAggregate, so a clear cannot interleave with
        /// an add.
        /// </summary>
        public void ClearNoCounterItem()
        {
            lock (_objLock)
            {
                _NoCounterItem.Clear();
            }
        }
        #endregion
        #endregion

        #region メソッド

        #region コンストラクタ
        public clsEigerHdfOutputFunc()
        {
        }

        /// <summary>
        /// Copies the dark file list and every dark row, so later changes by the caller do not
        /// reach this object. It also takes the application name and version from the form and
        /// builds the process and progress timers.
        /// </summary>
        public clsEigerHdfOutputFunc(fmMain fmM, clsLog cLog, clsCommonLog cAutorunLog, clsConfigProcess cConfPrc,
            clsCategoryDataAll cCat, clsImgAggr cDarkAggr, double[][] arrDarkData,
            bool bProgressVisible, bool bCounterVisible, bool bDebug)
            : base(fmM, cLog, cConfPrc, bProgressVisible, bCounterVisible, bDebug)
        {
            this._cCategoryData = cCat;
            clsCategoryDataInfo cDark = cCat.DarkData;
            _AutorunLog = cAutorunLog;
            _DarkCh = cDark?.ChAve;
            // The dark file list is copied. A null DarkData leaves the dark channel and the dark
            // file list unset.
            if ((cCat.DarkData != null) && (cCat.DarkData.Files != null)) {
                _DarkItems = new string[cCat.DarkData.Files.Length];
                Array.Copy(cCat.DarkData.Files, _DarkItems, cCat.DarkData.Files.Length);
            }

            if (arrDarkData != null) {
                _DarkData = new double[arrDarkData.Length][];
                for (int i = 0; i < arrDarkData.Length; i++) {
                    _DarkData[i] = new double[arrDarkData[i].Length];
                    Array.Copy(arrDarkData[i], _DarkData[i], arrDarkData[i].Length);
                }
            }

            this.AppName = _fmMain.AppName;
            this.AppVersion = _fmMain.AppVersion;

            // Each timer has a one-second interval and, with AutoReset off, fires once per Start.
            // Stop leaves both idle until DoPrc_PrcAverage starts them, and their handlers restart
            // them only while work remains.
            this._tmPrc = new System.Timers.Timer();
            this._tmPrc.Interval = 1000;
            this._tmPrc.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer_EigerProcess);
            this._tmPrc.Enabled = true; // GetMainDataプロセスチェック用
            this._tmPrc.AutoReset = false;
            this._tmPrc.Stop();

            _tmProgress = new System.Timers.Timer();
            _tmProgress.Interval = 1000;
            _tmProgress.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer_Progress);
            _tmProgress.Enabled = true;
            _tmProgress.AutoReset = false;
            _tmProgress.Stop();
        }

        /// <summary>
        /// Drops the references to the log, the category data and the dark image, then runs the
        /// base disposal with false, which is the finalizer path.
        /// </summary>
        ~clsEigerHdfOutputFunc()
        {
            this._AutorunLog = null;
            this._cCategoryData = null;
            this._DarkData = null;
            Dispose(false);
        }
        #endregion

        #region 画像マスクデータ設定メソッド
        /// <summary>
        /// Deep-copies each row. A null argument leaves any earlier mask in place.
        /// </summary>
        public void SetMaskData(int[][] arrMask)
        {
            if (arrMask != null) {
                _MaskData = new int[arrMask.Length][];
                for (int i = 0; i < arrMask.Length; i++) {
                    _MaskData[i] = new int[arrMask[i].Length];
                    Array.Copy(arrMask[i], _MaskData[i], arrMask[i].Length);
                }
            }
        }
        #endregion

        #region 抜き出し座標データ設定メソッド
        /// <summary>
        /// Deep-copies each region's point array. A null argument keeps the earlier coordinates.
        /// Region order matters, since region numbers come from array positions.
        /// </summary>
        public void SetCoordinateData(System.Drawing.Point[][] arrCoord)
        {
            if (arrCoord != null)
            {
                _CoordinateData = new System.Drawing.Point[arrCoord.Length][];
                for (int i = 0; i < arrCoord.Length; i++)
                {
                    _CoordinateData[i] = new System.Drawing.Point[arrCoord[i].Length];
                    Array.Copy(arrCoord[i], _CoordinateData[i], arrCoord[i].Length);
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores a clone, so later edits to the caller's counter info are not seen during
        /// processing.
        /// </summary>
        public void SetCounterData(clsCounterFileInfo cInfo)
        {
            _CounterInfo = cInfo.Clone();
        }

        #region 平均値・集計データ取得メソッド
        /// <summary>
        /// Builds an image whose width is the first row's length and whose height is the row count,
        /// so arrData needs at least one row. Each non-null coordinate set becomes region i+1, and
        /// regions that SetAggregateDist rejects are dropped.
        /// </summary>
        private clsImgAggrPrj.clsAggregateData[] GetAggregateData(double[][] arrData, int[][] arrMask, System.Drawing.Point[][] arrCoord, int iItemNum, bool bSubThreshold, double dSignificant)
        {
            List<clsImgAggrPrj.clsAggregateData> lstData = new List<clsAggregateData>();
            List<string> lstMsg = new List<string>();

            clsImgAggrPrj.clsImgData cAggrData = new clsImgData();
            cAggrData.Width = arrData[0].Length;
            cAggrData.Height = arrData.Length;
            // The setter copies the rows.
            cAggrData.arrData = arrData;
            cAggrData.setDataMaxMin();

            string sMsg = "";
            for (int i = 0; i < arrCoord.Length; i++)
            {
                System.Drawing.Point[] arrPoint = arrCoord[i];
                if (arrPoint != null)
                {
                    sMsg = "";
                    string sRegName = "";
                    string sCommentAll = "";
                    clsImgAggrPrj.clsAggregateData cData = new clsAggregateData();
                    // Any message the aggregation reports is gathered whether or not the region is
                    // kept.
                    if (cData.SetAggregateDist(cAggrData, arrPoint, arrMask, i + 1, iItemNum, 0, dSignificant, bSubThreshold, ref sMsg, ref sRegName, ref sCommentAll))
                    {
                        lstData.Add(cData);
                    }
                    cData = null;
                    if (sMsg.Length > 0)
                    {
                        lstMsg.Add(sMsg);
                    }
                }
            }

            // If every kept region averages exactly zero, the whole result is discarded. Three
            // regions with averages 0, 0, 0 give an empty array, while 0, 0, 4 keep all three.
            int iCnt = 0;
            for (int i = 0; i < lstData.Count; i++)
            {
                if (lstData[i].Average != 0)
                {
                    iCnt++;
                }
            }
            if (iCnt == 0)
            {
                lstData.Clear();
            }

            return lstData.ToArray();
        }
        #endregion

        /// <summary>
        /// Averages counter factors over every order item found in cInfo. The first match's factor
        /// array is copied, later matches add to it channel by channel, and the sums are divided by
        /// the match count. Two matches with factors 100 and 300 on one channel give 200. Returns
        /// null when no item matches.
        /// </summary>
        private clsCounterItemInfo GetAverageCounterItemInfo(clsCounterFileInfo cInfo, clsImgAggrPrj.stMainOrder stOrder)
        {
            clsCounterItemInfo cRet = null;

            string sFile = "";
            string sDatalist = "";
            stCounterFactor[] arrFactors = null;
            int iFiles = 0;
            for (int i = 0; i < stOrder.Files.Length; i++)
            {
                sFile = stOrder.Files[i].File;
                for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                {
                    sDatalist = stOrder.Files[i].Datalists[j].Datalist;
                    for (int k = 0; k < stOrder.Files[i].Datalists[j].Indexes.Length; k++)
                    {
                        string sName = string.Format("{0}\t{1}\t{2}", sFile, sDatalist, stOrder.Files[i].Datalists[j].Indexes[k]);
                        clsCounterItemInfo cInfoItem = cInfo.GetCounterItemInfo(sName, true);
                        if (cInfoItem != null)
                        {
                            if (arrFactors == null)
                            {
                                arrFactors = new stCounterFactor[cInfoItem.Factors.Length];
                                Array.Copy(cInfoItem.Factors, arrFactors, cInfoItem.Factors.Length);
                            }
                            else
                            {
                                // Walks the current item's factors, so each matched item is
                                // expected to have no more channels than the first.
                                for (int l = 0; l < cInfoItem.Factors.Length; l++)
                                {
                                    arrFactors[l].Factor += cInfoItem.Factors[l].Factor;
                                }
                            }
                            iFiles++;
                        }
                    }
                }
            }

            if (iFiles == 0)
            {
                cRet = null;
            }
            else
            {
                cRet = new clsCounterItemInfo();
                cRet.ImgName = "Average";
                for (int i = 0; i < arrFactors.Length; i++)
                {
                    double dAve = arrFactors[i].Factor / iFiles;
                    arrFactors[i].Factor = dAve;
                }
                cRet.Factors = arrFactors;
            }

            return cRet;
        }

        /// <summary>
        /// Writes the combined aggregate for one stored multi-item average. Aggregation uses the
        /// _MaskData and _CoordinateData fields, and the file goes to OutputPath as cOrder.FileName
        /// plus .dat. Returns true only when the writer succeeds, after which the file is marked
        /// processed.
        /// </summary>
        public bool OutputAggregateData(int iProcessUnit, clsEigerMultiData cMulti, int[][] arrMask, 
            System.Drawing.Point[][] arrCoord, clsImgAggrPrj.clsEigerHdfOrder cOrder)
        {
            bool bRet = false;
            clsCounterItemInfo cCounterInfo = null;

            double[][] arrData = cMulti.Data;
            clsAggregateData[] arrAggregate = GetAggregateData(arrData, _MaskData, _CoordinateData, cMulti.DataNum, _SubThreshold, _Significant);
            clsImgAggr cImgAggr = new clsImgAggrPrj.clsImgAggr(null, false, null);
            cImgAggr.ResultData.AddrangeAggrData(arrAggregate);

            string sTagName = GetTagName(cOrder.IsMask, cOrder.IsNormalize, cOrder.ProcessUnit, cOrder.Order.Files[0].Datalists);

            string sAggrFile = cOrder.FileName;
            string sOutputFile = System.IO.Path.Combine(_AveInfo.OutputPath, sAggrFile + _ExtOutputAggr);
            string[] arrHeader = GetOutputHeader(cOrder.Order, sTagName);
            // When normalizing by counter values rather than a fixed factor, the counter channels
            // written with the file are the average over all of the order's items.
            if (_AveInfo.NormalizeFlg && !_AveInfo.UseFactor)
            {
                cCounterInfo = GetAverageCounterItemInfo(_CounterInfo, cOrder.Order);
            }
            
            if (OutputAve(_fmMain.AppName, _fmMain.AppVersion, _cConfPrc.CONFIG_INFO, _AveInfo, cOrder.Order, _DarkItems, cImgAggr, 
                sOutputFile, "", emDataImage.Aggregate, emProcessUnit.AllAverage, _DarkCh, cCounterInfo, arrHeader))
            {
                List<string> lstOut = new List<string>();
                string sFile="";
                string sDatalist="";
                int iIndex = -1;
                for (int i = 0; i < cOrder.Order.Files.Length; i++)
                {
                    sFile = cOrder.Order.Files[i].File;
                    for (int j = 0; j < cOrder.Order.Files[i].Datalists.Length; j++)
                    {
                        sDatalist = cOrder.Order.Files[i].Datalists[j].Datalist;
                        for (int k = 0; k < cOrder.Order.Files[i].Datalists[j].Indexes.Length; k++)
                        {
                            iIndex = cOrder.Order.Files[i].Datalists[j].Indexes[k];
                            stDatalistInfo stInfo = new stDatalistInfo(0, 0, sDatalist,  new int[] { iIndex });
                            stEigerFileInfo stFileInfo = new stEigerFileInfo(0, sFile, new stDatalistInfo[] {stInfo } );
                            stMainOrder stOrder = new stMainOrder(0, new stEigerFileInfo[] { stFileInfo });
                            string sSaveFileHeader = GetSaveFileHeader(stOrder);
                            string sSaveFile = System.IO.Path.Combine(_AveInfo.OutputPath, sSaveFileHeader + _ExtOutputAggr);
                            lstOut.Add(sSaveFile);
                        }
                    }
                }

                //出力データに対しての処理
                SetProcessedFile(sOutputFile, true);
                bRet = true;
            }

            GC.Collect();
            
            return bRet;
        }
        
        /// <summary>
        /// Fetches an image from the Python object. When averaging more than one item, each
        /// positive pixel is divided by the item count and zero or negative pixels stay as they
        /// are. With three items a pixel of 30 becomes 10, while -5 stays -5.
        /// </summary>
        private double[][] GetMainData(stRecieveMainData st, int iItemNum, bool bIsAverage)
        {
            double[][] arrRet = null;

            arrRet= _fmMain.Python.ConvGetMainData(st);

            //平均用
            if (bIsAverage && iItemNum > 1)
            {
                for (int i = 0; i < arrRet.Length; i++)
                {
                    for (int j = 0; j < arrRet[i].Length; j++)
                    {
                        if (arrRet[i][j] > 0)
                        {
                            arrRet[i][j] /= iItemNum;
                        }
                    }

                }
            }

            return arrRet;
        }

        /// <summary>
        /// Counts every index across all datalists of all files. Two datalists with 3 and 2 indexes
        /// give 5, and a null Files array gives 0.
        /// </summary>
        private int GetItemNum(clsImgAggrPrj.stMainOrder stOrder)
        {
            int iRet = 0;
            if (stOrder.Files != null)
            {
                for (int i = 0; i < stOrder.Files.Length; i++)
                {
                    for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                    {
                        iRet += stOrder.Files[i].Datalists[j].Indexes.Length;
                    }
                }
            }

            return iRet;
        }

        public void MakeDarkAggregate(stRecieveMainData st)
        {
        }

        /// <summary>
        /// Writes one line per datalist with the file, the datalist and its indexes joined by comma
        /// and space, then a last line with the saved path. Nothing is written without an autorun
        /// log.
        /// </summary>
        private void OutputAutorunLog(clsImgAggrPrj.stMainOrder stOrder, string sSaveFile)
        {
            if (_AutorunLog != null)
            {
                List<string> lstLine = new List<string>();
                string sFile = "";
                string sDatalist = "";
                string sIndexes = "";
                string sLine = "";
                for (int i = 0; i < stOrder.Files.Length; i++)
                {
                    sFile = stOrder.Files[i].File;
                    for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                    {
                        sDatalist = stOrder.Files[i].Datalists[j].Datalist;
                        sIndexes = "";
                        for (int k = 0; k < stOrder.Files[i].Datalists[j].Indexes.Length; k++)
                        {
                            if (k > 0)
                            {
                                sIndexes += ", ";
                            }
                            sIndexes += string.Format("{0}", stOrder.Files[i].Datalists[j].Indexes[k]);
                        }

                        sLine = string.Format(">> Averaging: {0}\t{1}\t{2}", sFile, sDatalist, sIndexes);
                        lstLine.Add(sLine);
                    }
                }

                sLine = string.Format("\t... {0}", sSaveFile);
                lstLine.Add(sLine);

                _AutorunLog.WriteLines(lstLine.ToArray());
            }
        }

        /// <summary>
        /// Copies geometry from the config and normalization settings from the averaging info into
        /// an averaging writer. It then sets the writer's header, aggregate data and item lists,
        /// and returns the writer's result. The save path is split into directory and name without
        /// extension for the writer.
        /// </summary>
        public bool OutputAve(string sAppName, string sAppVersion, clsImgAggrPrj.clsConfig cConf, stAveragingInfo stAve, clsImgAggrPrj.stMainOrder stItems, string[] arrDarkItems, clsImgAggrPrj.clsImgAggr cAggr, string sSaveFile, string sColNoName, emDataImage emImage, emProcessUnit emUnit, clsCounterCh cDarkCh, clsCounterItemInfo cChInfo, string[] arrHeader)
        {
            string strDate = clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            string sSaveDirectory = clsImgAggrPrj.clsCommonUtil.getDirectoryName(sSaveFile);
            string sSaveFileNameWoExt = clsImgAggrPrj.clsCommonUtil.getFileName(sSaveFile);

            clsOutputEigerAveraging cOut = new clsOutputEigerAveraging(emOutputDataType.ImgAverage, sAppName, sAppVersion, _Debug);

            //コンフィグ
            cOut.Center = cConf.Center;
            cOut.Wavelength = cConf.WaveLength;
            cOut.Distance = cConf.Distance;
            cOut.Horizontal = cConf.SlopeH;
            cOut.Vertical = cConf.SlopeV;
            cOut.PixWidth = cConf.PixWidth;

            //平均
            cOut.PixPitch = stAve.PixPitch;
            cOut.CounterFile = stAve.CounterFile;
            cOut.DarkCounterFile = stAve.DarkCounterFile;
            cOut.DarkFactor = stAve.DarkFactor;
            cOut.NormalizeFactor = stAve.NormalizeFactor;
            cOut.Multiplier = stAve.Multiplier;
            cOut.NormCol = stAve.ColNo;
            cOut.NormColName = sColNoName;
            cOut.Normlize = stAve.NormalizeFlg;
            cOut.UseFactor = stAve.UseFactor;
            cOut.UseDarkCount = stAve.DarkCount;
            cOut.OutputType = stAve.OutputType;
            cOut.SetOutputFile(sSaveDirectory, sSaveFileNameWoExt);
            cOut.SampleThickness = stAve.SampleThickness;
            cOut.Significant = stAve.Significant;
            cOut.SubtractDark = stAve.SubtractDark;

            //ヘッダー
            cOut.SetImgHeader(arrHeader);

            cOut.SetData(cAggr.ResultData);
            cOut.SetItems(stItems);
            cOut.SetDarkItems(arrDarkItems);
            cOut.ProcessUnit = emUnit;
            cOut.Facility = stAve.Facility;

            // Channel counts reach the writer only when normalizing by counter values. The item's
            // channels are keyed by the order's first file, datalist and index, and a null cChInfo
            // passes null alongside the dark channel.
            if (!stAve.UseFactor)
            {
                clsCounterCh cInfo = null;
                if (cChInfo != null)
                {
                    string sKey = string.Format("{0}\t{1}\t{2}", stItems.Files[0].File, stItems.Files[0].Datalists[0].Datalist, stItems.Files[0].Datalists[0].Indexes[0]);
                    cInfo = ConvCounterChToItemInfo(sKey, cChInfo);
                }
                cOut.SetChCount(cDarkCh, cInfo);
            }

            //出力
            bool bRet = cOut.OutputData();
            cOut = null;
            GC.Collect();

            return bRet;
        }

        /// <summary>
        /// Turns each of the item's Count factors into a channel count with its name, its value and
        /// a zero third field, all under the key sFile.
        /// </summary>
        private clsCounterCh ConvCounterChToItemInfo(string sFile, clsCounterItemInfo cItem)
        {
            List<stChCount> lstCount = new List<stChCount>();
            for (int i = 0; i < cItem.Count; i++)
            {
                stChCount cInfo = new stChCount(cItem.Factors[i].Name, cItem.Factors[i].Factor, 0);
                lstCount.Add(cInfo);
            }

            clsCounterCh cRet = new clsCounterCh(sFile, lstCount.ToArray());
            return cRet;
        }

        #region EigerHdfOutput作成
        /// <summary>
        /// Handles one received item: the order and image are fetched under _LockData, the image is
        /// normalized, and the process-unit flags decide whether it is stored, written, or both.
        /// The counter lookup key is the order's first file, first datalist and first index joined
        /// by tabs.
        /// </summary>
        public void OutputAggregate(stRecieveMainData st)
        {
            double[][] dataXY = null;
            clsCounterItemInfo cChInfo = null;
            clsImgAggrPrj.clsEigerHdfOrder cOrder = null;
            int iItems = 0;
            string sChInfoName = "";
            lock (_LockData)
            {
                // These Python calls are made under _LockData, the same lock taken around
                // SetMultiData below.
                cOrder = _fmMain.Python.GetOrder(st.Id);
                iItems = GetItemNum(cOrder.Order);

                sChInfoName = string.Format("{0}\t{1}\t{2}", cOrder.Order.Files[0].File, cOrder.Order.Files[0].Datalists[0].Datalist, cOrder.Order.Files[0].Datalists[0].Indexes[0]);
                
                //一つしか取り出さない場合
                dataXY = _fmMain.Python.GetData(st);
            }

            // All three start at 1, so without normalization the division below leaves the data
            // unchanged.
            double dNormFac = 1;
            double dThickness = 1;
            double dMultiplier = 1;

            // The divisor is factor times thickness times multiplier. A counter value of 1000 with
            // DarkFactor 100, thickness 2 and multiplier 0.5 gives 900 * 2 * 0.5 = 900, so a pixel
            // of 1800 becomes 2.
            if (_AveInfo.NormalizeFlg)
            {
                //正規化
                dNormFac = 0;
                dThickness = _AveInfo.SampleThickness;
                dMultiplier = _AveInfo.Multiplier;
                if (_AveInfo.UseFactor)
                {
                    dNormFac = _AveInfo.NormalizeFactor;
                }
                else
                {
                    double dTmp = 0;
                    cChInfo = _CounterInfo.GetCounterItemInfo(sChInfoName, true);
                    // A missing counter item returns before any storage or output, leaving its key
                    // in _NoCounterItem.
                    if (cChInfo == null)
                    {
                        lock (_objLock)
                        {
                            _NoCounterItem.Add(sChInfoName);
                        }
                        return;
                    }

                    // Reads the value of column ColNo for the item. A failure is handled like a
                    // missing item.
                    if (!_CounterInfo.GetCounterInfoPlus(sChInfoName, _AveInfo.ColNo, ref dTmp))
                    {
                        lock (_objLock)
                        {
                            _NoCounterItem.Add(sChInfoName);
                        }
                        return;
                    }
                    dNormFac = dTmp - _AveInfo.DarkFactor;
                }
            }

            // Dark subtraction comes before the division, so the dark image is removed at raw
            // scale.
            for (int i = 0; i < dataXY.Length; i++)
            {
                for (int j = 0; j < dataXY[i].Length; j++)
                {
                    if (_AveInfo.SubtractDark)
                    {
                        double dMain = dataXY[i][j];
                        double dDark = _DarkData[i][j];
                        dataXY[i][j] = dMain - dDark;
                    }
                    // A zero divisor, as when the counter value equals DarkFactor, gives
                    // infinities or NaN under double division rather than an exception.
                    dataXY[i][j] /= (dNormFac * dThickness * dMultiplier);
                }
            }

            // The process unit is a bit set, and Multi and Individual are tested separately, so
            // one item can be both stored and written.
            if ((cOrder.ProcessUnit & (int)emProcessUnit.Multi) > 0)
            {
                lock (_LockData)
                {
                    _fmMain.Python.SetMultiData(cOrder, dataXY);
                }
            }

            if ((cOrder.ProcessUnit & (int)emProcessUnit.Individual) > 0)
            {
                clsAggregateData[] arrAggregate = GetAggregateData(dataXY, _MaskData, _CoordinateData, iItems, _SubThreshold, _Significant);
                clsImgAggr cImgAggr = new clsImgAggrPrj.clsImgAggr(null, false, null);
                cImgAggr.ResultData.AddrangeAggrData(arrAggregate);

                string sTagName = "";
                sTagName = GetTagName(cOrder.IsMask, cOrder.IsNormalize, cOrder.ProcessUnit, cOrder.Order.Files[0].Datalists);
                string sSaveFileHeader = "";
                
                // Serial output names the file by detector serial numbers. Otherwise the name is
                // built from the file, its datalists and their index ranges.
                if (cOrder.IsSerialOutput)
                {
                    sSaveFileHeader = GetSaveFileSerialNo(cOrder.Order);
                }
                else
                {
                    sSaveFileHeader=GetSaveFileHeader(cOrder.Order);
                }

                string sSaveFile = System.IO.Path.Combine(_AveInfo.OutputPath, sSaveFileHeader + _ExtOutputAggr);

                string[] arrHeader = GetOutputHeader(cOrder.Order, sTagName);

                // The counter file name for the chosen column becomes the writer's normalization
                // column name. It stays empty when the config has no such entry.
                clsCounterFile cCounterFile = new clsCounterFile();
                string sCounterFile = "";
                if (_cConfPrc.getCounterFileInfo(_AveInfo.ColNo, emCounterFileSearch.Factor, ref cCounterFile))
                {
                    sCounterFile = cCounterFile.Name;
                }
                // The autorun log and the processed mark happen only when the writer succeeds.
                if (OutputAve(AppName, AppVersion, _cConfPrc.CONFIG_INFO, _AveInfo, cOrder.Order, _DarkItems, cImgAggr,
                    sSaveFile, sCounterFile, emDataImage.Aggregate, emProcessUnit.Individual, _DarkCh, cChInfo, arrHeader))
                {
                    //オートランログ
                    OutputAutorunLog(cOrder.Order, sSaveFile);
                    //出力データに対しての処理
                    SetProcessedFile(sSaveFile, true);
                }
            }

            GC.Collect();
        }

        /// <summary>
        /// Builds a name from each file, with its extension and any _master text removed, followed
        /// by its datalists and compressed index ranges. Datalists with no indexes are skipped. A
        /// file with datalist d1 at indexes 1, 2, 3 and d2 at index 5 gives
        /// name__d1__1-3&amp;&amp;d2__5. A file whose datalists all lack indexes still adds name
        /// followed by the bare separator.
        /// </summary>
        private string GetSaveFileHeader(clsImgAggrPrj.stMainOrder stOrder)
        {
            string sRet = "";

            for (int i = 0; i < stOrder.Files.Length; i++)
            {
                stEigerFileInfo stInfo = stOrder.Files[i];
                string sDatalists = "";
                for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                {
                    if (stOrder.Files[i].Datalists[j].Indexes.Length == 0)
                    {
                        continue;
                    }
                    string sDatalist = stOrder.Files[i].Datalists[j].Datalist;
                    sDatalist = clsImgAggrPrj.clsCommonUtil.getFileName(sDatalist);
                    string sIndex = GetIndexStr(stOrder.Files[i].Datalists[j].Indexes);
                    string sDatalistIndex = string.Format("{0}{1}{2}", sDatalist, SPLIT_STR, sIndex);
                    if (sDatalists.Length > 0)
                    {
                        sDatalists += SPLIT_DATALIST_STR;
                    }
                    sDatalists += sDatalistIndex;
                }

                if (sRet.Length > 0)
                {
                    sRet += SPLIT_FILE_STR;
                }
                string sFile=clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(stOrder.Files[i].File);
                sFile = sFile.Replace("_master", "");
                sRet += string.Format("{0}{1}{2}", sFile, SPLIT_STR, sDatalists);
            }

            return sRet;
        }

        /// <summary>
        /// Names the output by serial number for each index. Each part is the file name without
        /// extension and _master, then an underscore and the serial padded to six digits, and the
        /// parts are joined by __. Serials 7 and 8 from one file give scan_000007__scan_000008.
        /// </summary>
        private string GetSaveFileSerialNo(clsImgAggrPrj.stMainOrder stOrder)
        {
            string sRet = "";

            string sFile = "";
            string sDatalist = "";
            int iIndex = -1;
            int iSerialNo = -1;
            for (int i = 0; i < stOrder.Files.Length; i++)
            {
                sFile = stOrder.Files[i].File;
                for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                {
                    sDatalist = stOrder.Files[i].Datalists[j].Datalist;

                    for (int k = 0; k < stOrder.Files[i].Datalists[j].Indexes.Length; k++)
                    {
                        iIndex = stOrder.Files[i].Datalists[j].Indexes[k];
                        iSerialNo = GetSerialNoToOrderItem(sFile, sDatalist, iIndex);
                        if (sRet.Length > 0)
                        {
                            sRet += SPLIT_STR;
                        }
                        string sName = clsImgAggrPrj.clsCommonUtil.getFileName(sFile);
                        sName = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(sName);
                        sName = sName.Replace("_master", "");
                        sRet += string.Format("{0}_{1:000000}", sName, iSerialNo);
                    }
                }
            }

            return sRet;
        }

        /// <summary>
        /// The serial is the index plus the datalist's Low value minus one, or plus zero when Low
        /// is not positive. With Low 5 and index 3 it is 4 + 3 = 7. Returns -1 when the file has no
        /// parameters or no datalist has exactly that name.
        /// </summary>
        private int GetSerialNoToOrderItem(string sFile, string sDatalist, int iIndex)
        {
            int iRet = -1;

            clsEigerHdfParameter cParameter = GetHdfParameter(sFile);
            if (cParameter != null)
            {
                //対象となるインデックスのシリアルナンバーを取得
                for (int i = 0; i < cParameter.Datalists.Length; i++)
                {
                    if (sDatalist.Equals(cParameter.Datalists[i].Name))
                    {
                        int iFirst = 0;
                        if (cParameter.Datalists[i].Low > 0){
                            iFirst = cParameter.Datalists[i].Low - 1;
                        }
                        iRet = iFirst + iIndex;
                        break;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Position of the first parameter whose HdfFile equals the path exactly, or -1 when none
        /// matches or no parameters are loaded.
        /// </summary>
        private int GetIndexHdfParameters(string sHdfFile)
        {
            int iRet = -1;
            if (_Parameters !=null){
                List<clsEigerHdfParameter> lst = new List<clsEigerHdfParameter>(_Parameters);
                iRet = lst.FindIndex(item => item.HdfFile.Equals(sHdfFile));
            }
            return iRet;
        }

        /// <summary>
        /// Returns a clone, so callers can change it without altering the stored parameters.
        /// </summary>
        public clsEigerHdfParameter GetHdfParameter(string sHdfFile)
        {
            clsEigerHdfParameter cRet = null;
            int iIndex = GetIndexHdfParameters(sHdfFile);
            if (iIndex >= 0)
            {
                cRet = _Parameters[iIndex].Clone();
            }

            return cRet;
        }

        /// <summary>
        /// Header lines come from the first file's parameters only. When the order holds several
        /// files, a title line naming the first file goes before them. No files or no matching
        /// parameters give an empty array.
        /// </summary>
        public string[] GetOutputHeader(clsImgAggrPrj.stMainOrder stOrder, string sTagName)
        {
            List<string> lstHeader = new List<string>();

            if (stOrder.Files.Length > 0)
            {
                clsEigerHdfParameter cInfo = GetHdfParameter(stOrder.Files[0].File);
                if (cInfo != null)
                {
                    string[] arrHdrInfo = cInfo.GetOutputHeader(stOrder, sTagName);
                    if (stOrder.Files.Length > 1)
                    {
                        string sHdfTitle = string.Format("The following information is data \"{0}\"", stOrder.Files[0].File);
                        lstHeader.Add(sHdfTitle);
                    }
                    lstHeader.AddRange(arrHdrInfo);
                }
            }
            return lstHeader.ToArray();
        }

        /// <summary>
        /// Joins each non-empty datalist as name(ranges) with a trailing space, then adds masked,
        /// average or total, and normalize. Multi wins over AllAverage, so total appears only
        /// without Multi. Datalist d1 with indexes 1 and 2, masked and Multi, gives d1(1-2)  masked
        /// average with two spaces.
        /// </summary>
        private string GetTagName(bool bIsMask, bool bIsNormalize, int iProcessUnit, clsImgAggrPrj.stDatalistInfo[] arrDatalists)
        {
            string sRet = "";

            for (int i = 0; i < arrDatalists.Length; i++)
            {
                if (arrDatalists[i].Indexes.Length == 0)
                {
                    continue;
                }

                string sDatalist = arrDatalists[i].Datalist;
                string sIndex = GetIndexStr(arrDatalists[i].Indexes);
                string sItem = string.Format("{0}({1}) ", sDatalist, sIndex);
                sRet += sItem;
            }

            if (bIsMask)
            {
                sRet += " masked";
            }

            if ((iProcessUnit & (int)emProcessUnit.Multi) > 0)
            {
                sRet += " average";
            }
            else if ((iProcessUnit & (int)emProcessUnit.AllAverage) > 0)
            {
                sRet += " total";
            }

            if (bIsNormalize)
            {
                sRet += " normalize";
            }
            
            return sRet;
        }

        /// <summary>
        /// Same as the datalist part of GetTagName, but it uses each entry's DatalistIndex and adds
        /// no spaces or suffixes.
        /// </summary>
        private string GetTagHeader(clsImgAggrPrj.stDatalistInfo[] arrInfos)
        {
            string sRet = "";

            for (int i = 0; i < arrInfos.Length; i++)
            {
                if (arrInfos[i].Indexes.Length == 0)
                {
                    continue;
                }

                string sDatalists = string.Format("{0}", arrInfos[i].DatalistIndex);
                string sIndex = GetIndexStr(arrInfos[i].Indexes);
                string sItem = string.Format("{0}({1})", sDatalists, sIndex);
                sRet += sItem;
            }
            return sRet;
        }

        /// <summary>
        /// Sorts the caller's array in place and compresses runs of consecutive values to
        /// first-last, joining separate values or runs with underscores. Ascending 1, 2, 3, 5, 7, 8
        /// gives 1-3_5_7-8. Callers skip datalists with no indexes, so the array has at least one
        /// element.
        /// </summary>
        private string GetIndexStr(int[] arrIndexes)
        {
            string sRet = "";

            Array.Sort(arrIndexes, new clsImgAggrPrj.LogicalStringComparer());

            int iPrev = -1;
            for (int i = 0; i < arrIndexes.Length; i++)
            {
                if (i == 0)
                {
                    sRet = arrIndexes[0].ToString();
                }
                else if (iPrev +1 == arrIndexes[i])
                {
                    // Inside a run one dash marks it open, and further consecutive values add
                    // nothing.
                    if (!sRet.Substring(sRet.Length-1).Equals("-"))
                    {
                        sRet += "-";
                    }
                }
                else
                {
                    // A break closes any open run with the previous value before the new value is
                    // appended.
                    if (sRet.Substring(sRet.Length-1).Equals("-")){
                        sRet += arrIndexes[i-1].ToString();
                    }
                    sRet = sRet + "_" + arrIndexes[i].ToString();
                }
                iPrev = arrIndexes[i];
            }

            // Closes a run still open at the end with the last value.
            if (sRet.Substring(sRet.Length - 1).Equals("-"))
            {
                sRet += arrIndexes[arrIndexes.Length - 1].ToString();
            }

            return sRet;
        }
        #endregion

        /// <summary>
        /// On a one-shot timer Start schedules a single tick, and the handler decides whether to
        /// start it again.
        /// </summary>
        public bool StartTimerProcess()
        {
            _tmPrc.Start();
            return true;
        }

        public void StopTimerProcess()
        {
            _tmPrc.Stop();
        }

        public bool StartTimerProgress()
        {
            _tmProgress.Start();
            return true;
        }

        public void StopTimerProgress()
        {
            _tmProgress.Stop();
        }

        /// <summary>
        /// Starts DoPrc_PrcAverage on a new thread unless a run is flagged as active or a thread
        /// reference remains. The cancel flag is cleared first.
        /// </summary>
        private void BeginPrc_PrcAverage()
        {
            if (OnPrc_PrcAverage) return;

            if (PrcAverageThread == null)
            {
                // スレッドを作成する
                OnCancel = false;
                PrcAverageThread = new System.Threading.Thread(new System.Threading.ThreadStart(DoPrc_PrcAverage));
                OnPrc_PrcAverage = true;
                PrcAverageThread.Start();	// スレッドを開始する
            }
        }
        
        /// <summary>
        /// A cancel seen right after SetConfig ends the run as interrupted before anything is
        /// queued. Detector pixel sizes come from the parameters of the first order's first file.
        /// </summary>
        private void DoPrc_PrcAverage()
        {
            OnPrc_PrcAverage = true;

            _fmMain.Python.SetConfig(_cConfPrc.CONFIG_INFO);

            if (OnCancel)
            {
                _fmMain.SetStatus(_StatusMsg + "Interrupted.");
                ResultStatus = emResultState.Interruption;
                EndPrc_PrcAverage();
                return;
            }
            clsEigerHdfParameter cParameter = GetHdfParameter(this.EigerOrder[0].Order.Files[0].File);
            // A fresh queue and the MainData class are set before the orders and settings. The
            // timers start before the Python side begins, so received items are picked up as they
            // arrive.
            _fmMain.Python.RecieveMainData = new Queue<stRecieveMainData>();
            ResultStatus = emResultState.None;
            _fmMain.Python.SetClass(emProcessClass.MainData);
            _fmMain.Python.SetOrdersGetMainData(EigerOrder);      //計算指示IDを設定する
            _fmMain.Python.SetMaskData(_MaskData);
            _fmMain.Python.SetCoordinateData(_CoordinateData);
            _fmMain.Python.SetPxPitch(_PxPitch);
            _fmMain.Python.SetAveragingInfo(_AveInfo);      //平均化情報を設定する
           
            // Resets the progress count for the new run.
            _Processed = 0;
            _StatusMsg = "データ取得中...";
            _fmMain.SetStatus(_StatusMsg, EigerOrder.Length, true);

            _tmPrc.Start();
            _tmProgress.Start();
            _fmMain.Python.BeginPrc_GetMainData(cParameter.XPixelsInDetector, cParameter.YPixelsInDetector, _fmMain.WorkPath);
        }
        
        /// <summary>
        /// Clearing both lets BeginPrc_PrcAverage start a new thread.
        /// </summary>
        public void EndPrc_PrcAverage()
        {
            this.OnPrc_PrcAverage = false;
            this.PrcAverageThread = null;
        }

        /// <summary>
        /// Stops itself first because it is one-shot; it restarts only in the branches where
        /// processing continues.
        /// </summary>
        private void OnTimer_EigerProcess(object source, System.Timers.ElapsedEventArgs e)
        {
            _tmPrc.Stop();
            string sMsg = "";
            // With no Python object the timer is not restarted, and polling ends.
            if (_fmMain.Python != null)
            {
                // The queue is drained only while the Python object is in the MainData class, and
                // the completion checks below run either way.
                if (_fmMain.Python.PrcClass.Equals(emProcessClass.MainData))
                {
                    //平均値取得中はメインプロセスから値を受け取り、集計処理を行う。
                    sMsg = _StatusMsg;
                    if (OnCancel)
                    {
                        sMsg += "Interrupting.";
                    }

                    List<stRecieveMainData> lstRecieve = new List<stRecieveMainData>();
                    // Waits in one-second sleeps for the MainChecker flag to clear, then holds
                    // both that flag and _LockRecieve while the queue is copied and cleared.
                    if (_fmMain.Python.RecieveMainData.Count > 0) //ここに別プロセスから书き込みが行われる
                    {
                        string sQueueMsg = string.Format("-->OnTimer Queue: {0}", _fmMain.Python.RecieveMainData.Count);
                        while (_fmMain.Python.MainChecker.LockRecieve)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        _fmMain.Python.MainChecker.LockRecieve = true;
                        lock (_LockRecieve)
                        {
                            foreach (stRecieveMainData st in _fmMain.Python.RecieveMainData)
                            {
                                stRecieveMainData stTmp = new stRecieveMainData(st.Id, st.Width, st.Height, st.Processed, st.Data);
                                lstRecieve.Add(stTmp);
                            }

                            _fmMain.Python.RecieveMainData.Clear();
                            GC.Collect();
                        }
                        _fmMain.Python.MainChecker.LockRecieve = false;
                    }
                    // Items are processed one after another on this timer thread. The stopped
                    // timer cannot tick again until this finishes.
                    if (lstRecieve.Count > 0)
                    {
                        ParallelOptions po = new ParallelOptions();
                        int iMaxParallelism = _cConfPrc.SYSTEM_INFO.MaxParallelism;
                        for (int i = 0; i < lstRecieve.Count; i++)
                        {
                            int index = i;
                            stRecieveMainData st = lstRecieve[index];
                            OutputAggregate(st);
                        }
                    }
                    lstRecieve.Clear();
                    lstRecieve = null;
                    GC.Collect();
                }

                if (_fmMain.Python.MainChecker != null)
                {
                    // When the Python side reports CallbackEnd, the run is torn down and marked
                    // interrupted without writing any multi averages.
                    if (_fmMain.Python.MainChecker.CallbackEnd)
                    {
                        //プログレスバー非表示
                        _tmProgress.Stop();
                        //スレッドを停止する
                        OnPrc_PrcAverage = false;
                        PrcAverageThread = null;
                        _fmMain.Python.SetClass(emProcessClass.None);
                        //メインプロセスのチェッカーを破棄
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

                        sMsg = _StatusMsg + "Interrupted.";
                        ResultStatus = emResultState.Interruption;
                        _fmMain.SetStatus(sMsg);
                        return; // 一旦終了
                    }
                    else if (_fmMain.Python.Orders.Length > 0 && _fmMain.Python.ProcessedNum == _fmMain.Python.Orders.Length)
                    {
                        if (_fmMain.Python.EigerAverage.Count>0) {
                            for (int i = 0; i < _fmMain.Python.EigerAverage.Count; i++) {
                                if ((_fmMain.Python.EigerAverage[i].OutputOrder.ProcessUnit & (int)emProcessUnit.Multi) > 0) {
                                    // Multipleを合計する場合
                                    string sMultiFile = System.IO.Path.Combine(_AveInfo.OutputPath, _AveInfo.PrcAllAveName + _ExtOutputAggr);
                                    OutputAggregateData((int)emProcessUnit.Multi, _fmMain.Python.EigerAverage[i], _MaskData, _CoordinateData, _fmMain.Python.EigerAverage[i].OutputOrder);
                                }
                            }
                            
                        }
                        
                        //プログレスバー非表示
                        _tmProgress.Stop();
                        OnPrc_PrcAverage = false;
                        PrcAverageThread = null;
                        _fmMain.Python.SetClass(emProcessClass.None);
                        //チェッカーを破棄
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

                        sMsg += "Done";
                        _fmMain.SetStatus(sMsg);
                        ResultStatus = emResultState.Success;
                        EndPrc_PrcAverage();
                        return; // 一旦終了
                    }
                    else
                    {
                        // Work remains, so the next check is scheduled.
                        _tmPrc.Start();
                    }
                }
                else
                {
                    // Without a checker there is nothing to test yet, so polling continues.
                    _tmPrc.Start();
                }
            }
        }

        /// <summary>
        /// Refreshes the status with the processed count. It restarts itself only while orders
        /// remain and no cancel is requested, so it stops on its own at completion or on cancel.
        /// </summary>
        protected override void OnTimer_Progress(object source, System.Timers.ElapsedEventArgs e)
        {
            _tmProgress.Stop();
            string sMsg = _StatusMsg;
            if (OnCancel)
            {
                sMsg += "Interrupting";
            }
            _fmMain.UpdateStatus(sMsg, _fmMain.Python.ProcessedNum, StatusCounterVisible, StatusProgressVisible);

            if (_fmMain.Python.Orders.Length > 0 && _fmMain.Python.ProcessedNum < _fmMain.Python.Orders.Length && !OnCancel)
            {
                _tmProgress.Start();
            }
        }
        #endregion
    }
}
