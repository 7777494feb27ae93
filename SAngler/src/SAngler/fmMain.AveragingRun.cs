/*
 * Runs the averaging and normalization job on a BackgroundWorker thread, plus a subtraction
 * autorun, and reports progress as tab-separated tagged strings. funcAveraging first builds the
 * process units and prepares the mask and normalize mode in CLS_SETUP. It then builds coordinates
 * and aggregates dark data, and averages either HDF data through Eiger objects driven by the
 * Python wrapper or ordinary images through the individual and collective passes. Finally it loads
 * every produced file into the plot control. For HDF data, DoPrc_PrcDarkAverage and
 * DoPrc_PrcAverage queue orders on Python and start it, after which the caller polls the Eiger
 * object's ResultStatus until it leaves None. funcAutoSubtract1 loads one background, subtracts it
 * from each sample, writes the output and plots it, while the HDF helpers keep _HdfParameter keyed
 * by HdfFile.
 */
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;
using static clsImgAggrPrj.clsGuiUtil;
using System.ComponentModel;
using System.Linq;
namespace SAngler

{
    public partial class fmMain : clsInvisibleForm 
    {
        #region Common Process
        #region 実行処理本体
        /// <summary>
        ///  平均化･規格化処理本体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool funcAveraging(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // boResult starts false so that every early return below reports failure; it is set
            // true only after the final cleanup at the end of the method.
            bool boResult = false;
            ErrMsg = "";

            // sender is the BackgroundWorker running this method; each ReportProgress call sends a
            // progress value together with a tagged status string for the UI thread to read.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;

            string sParam = "";
            string sLog = "";

            List<string> arrProcessedPlot = new List<string>();
            arrProcessedPlot.Clear();

            List<clsPlotParam> listPlot = new List<clsPlotParam>();

            Stopwatch sw1 = new Stopwatch();
            Stopwatch sw2 = new Stopwatch();
            Stopwatch sw3 = new Stopwatch();
            // sw3 times the whole run, sw1 times each preparation and analysis phase, and sw2
            // times the averaging passes and the drawing loop.
            sw3.Start();
            sw1.Start();

            sLog = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " -->> Averaging start.";
            if (m_bDebug) { MyWriteDebug(sLog); }


            List<string> arrResult = new List<string>();

            // _arrProcessedPlot is a field read by the drawing loop at the end; clearing it here
            // keeps files from an earlier run out of this run's plot list.
            _arrProcessedPlot.Clear();

            //プログレスバーの初期化
            if (checkRunProcCancel(worker, e) == false) { return boResult; }

            // Status strings are tab-separated tagged fields: <cap> carries the caption, <max> the
            // bar maximum, and a trailing tag such as <vis>, <notvis> or <novis> is passed through
            // to the progress handler.
            sParam = "<cap>Preparing[TargetFile]...\t<vis>";
            worker.ReportProgress(0, sParam);

            clsEigerHdfParameter[] eigerHdfParameter = null;
            string autorunPath = "";
            // Only when an autorun is active is its file path passed to MakeArrProcessUnit;
            // otherwise an empty path is passed.
            if (_AutorunProcess != null)
            {
                autorunPath = _AutorunProcess.FilePath;
            }

            // MakeArrProcessUnit fills _ProcessUnit and can hand back HDF parameters through the
            // ref argument; a false result sets ErrMsg and cancels the worker.
            if (_ProcessUnit.MakeArrProcessUnit(Python, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension, m_stAveragingInfo, m_cCategoryData.DarkData, m_stAutorunInfo.sPrefix, autorunPath, ref eigerHdfParameter) == false)
            {
                ErrMsg = string.Format("Failed to create ProcessUnit.");
                e.Cancel = true;
                return boResult;
            }
            // _HdfParameter is replaced only when parameters come back, so a null result leaves
            // the list from before in place.
            if(eigerHdfParameter != null)
            {
                _HdfParameter = new List<clsEigerHdfParameter>(eigerHdfParameter);
            }

            sLog = " - Preparing[TargetFile]...OK";
            CLS_LOG.WriteOneLine(sLog, true);
         
            sw1.Stop();
            string sTmp0 = string.Format(" --> Preparing...{0}ms", sw1.ElapsedMilliseconds);

            if (checkRunProcCancel(worker, e) == false) { return boResult; }

            // workMax is the process unit count; it decides whether the "Averaging..." caption and
            // the final "All Complete !" report are sent.
            int workMax = _ProcessUnit.GetProcessUnitNum(IsHdfData);

            sParam = "<cap>Complete[TargetFile].\t<vis>";
            worker.ReportProgress(0, sParam);

            sw1.Reset();
            sw1.Start();

            string sMaskFile = "";
            // The mask is rebuilt as a jagged array of ImgHeight rows, each ImgWidth ints long,
            // for example 512 rows of 1024 ints for a 1024 by 512 image, before initMaskData is
            // called with the same size.
            CLS_SETUP.MaskData = null;
            CLS_SETUP.MaskData = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight][];
            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; i++)
            {
                CLS_SETUP.MaskData[i] = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth];
            }
            CLS_SETUP.initMaskData((int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);
            // step1: load MaskData
            if (m_stAveragingInfo.MaskFlg == true)
            {
                sParam = "<cap>loading[MaskData]...\t<notvis>";
                worker.ReportProgress(0, sParam);

                sMaskFile = m_stAveragingInfo.MaskFile;
                if (CLS_SETUP.LoadMaskData(sMaskFile, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight) == false)
                {
                    e.Cancel = true;
                    return boResult;
                }
            }

            sw1.Stop();
            string sTmp1 = string.Format(" --> Mask loading...{0}ms", sw1.ElapsedMilliseconds);

            // Mode 0 is set first so that, when normalization is off or a fixed factor is used, no
            // mode from an earlier run stays in CLS_SETUP.
            CLS_SETUP.SetNormlizeMode(0);
            // step2: normalize
            if (m_stAveragingInfo.NormalizeFlg == true)
            {
                sw1.Reset();
                sw1.Start();

                sParam = "<cap>Preparing[Normlization]...\t<notvis>";
                worker.ReportProgress(0, sParam);

                // With UseFactor the Multiplier is applied and the mode stays 0; otherwise mode 1
                // is chosen when DarkCount is set and mode 2 when it is not.
                if (m_stAveragingInfo.UseFactor == true)
                {
                    CLS_SETUP.SetNormlizeFactor(m_stAveragingInfo.Multiplier);
                }
                else
                {
                    int iNormalizeMode = 0;
                    if (m_stAveragingInfo.DarkCount == true)
                    {
                        iNormalizeMode = 1;
                    }
                    else
                    {
                        iNormalizeMode = 2;
                    }
                    CLS_SETUP.SetNormlizeMode(iNormalizeMode);

                    // Counter file info is set only for dark count or dark subtraction; the
                    // facility from the averaging settings is applied first only when
                    // CheckFacility fails and a facility is given.
                    if (m_stAveragingInfo.DarkCount == true || m_stAveragingInfo.SubtractDark == true)
                    {
                        if (m_cCategoryData.CheckFacility() == false)
                        {
                            if (m_stAveragingInfo.Facility != null)
                            {
                                m_cCategoryData.SetFacility(m_stAveragingInfo.Facility);
                            }
                        }
                        m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), IsHdfData);
                    }
                }
                sParam = "<cap>Complete[Standardization].\t<notvis>";
                worker.ReportProgress(0, sParam);

                sw1.Stop();
                string sTmp2 = string.Format(" --> Preparing[Normlization]...{0}ms", sw1.ElapsedMilliseconds);

            }

            //座標取得
            sw1.Reset();
            sw1.Start();
            // The calibration parameters read here are written back with SetAggPrcParam after
            // drawing, at the end of a run that was not cancelled.
            stCalibrationParam stAggPrc = GetAggPrcParam();
            // This runs before dark aggregation and averaging, both of which read
            // CLS_SETUP.ARR_COORDINATE; a failure sets ErrMsg and returns false.
            if (funcMakeCoordinate(worker, e, stAggPrc) == false)
            {
                ErrMsg = string.Format("Failed to get coordinates.");
                return false;
            }
            sw1.Stop();
            stThreadInfo ret = clsThreadInfoUtil.GetThreadInfo();
            string sTmp3 = string.Format(" -->[{0}] funcMakeCoordinate...{1}ms", ret.ThreadId, sw1.ElapsedMilliseconds);

            List<string> arrResult0 = new List<string>();
            List<string> errFileList = new List<string>();

            sw1.Reset();
            sw1.Start();

            // imgAggrDark and dblTotalData stay null when no dark data is aggregated, and are
            // passed on to the averaging step in that state.
            clsImgAggr imgAggrDark = null;
            double[][] dblTotalData = null;
            // For HDF input, dark data is read only when normalizing with dark subtraction or dark
            // count; non-HDF input always goes through funcAggregateDark.
            if (IsHdfData == true)
            {
                if (m_stAveragingInfo.NormalizeFlg == true)
                {
                    if (m_stAveragingInfo.SubtractDark == true || m_stAveragingInfo.DarkCount == true)
                    {
                        // A new Eiger reader is built for the dark files, and the parameters of
                        // each dark HDF file are read through Python; files whose parameters come
                        // back null are left out of the list.
                        _cEigerDark = new clsEigerHdfBaseFunc(this, CLS_LOG, CLS_SETUP.CLS_CONF_PRC, false, false, m_bDebug);

                        clsCategoryDataInfo cDataInfo = m_cCategoryData.GetCategoryDataInfo(emFileCategory.Dark);
                        var arrDarkParam = ConvEigerHdfOrderToString(cDataInfo.Files);
                        List<clsEigerHdfParameter> arrParamDark = new List<clsEigerHdfParameter>();
                        string[] arrFullDarkFile = GetHdfFileToString(cDataInfo.Files);
                        for (int i = 0; i < arrFullDarkFile.Length; i++)
                        {
                            clsEigerHdfParameter param = null;
                            Python.GetParameters(arrFullDarkFile[i], ref param);
                            if(param != null)
                            {
                                arrParamDark.Add(param);
                            }
                        }

                        // Parameters, averaging info and order are all set before
                        // DoPrc_PrcDarkAverage, which reads _cEigerDark.EigerOrder to start the
                        // Python work.
                        _cEigerDark.SetParameters(arrParamDark.ToArray());
                        _cEigerDark.SetAveragingInfo(m_stAveragingInfo);
                        _cEigerDark.SetOrder(arrDarkParam.ToArray());

                        string sStatus = "Get dark data...";
                        // <max> is set to the number of dark orders, and the polling loop below
                        // reports Python.ProcessedNum against it.
                        sParam = string.Format("<max>{0}\t<cap>{1}\t<vis>", arrDarkParam.ToArray().Length, sStatus);
                        worker.ReportProgress(0, sParam);
                        // DoPrc_PrcDarkAverage only starts the work; this thread then polls every
                        // TIMER_PROCESS_MGR ms while ResultStatus is None, calling SetOnCancel
                        // when a cancel is seen and polling on until the status changes.
                        DoPrc_PrcDarkAverage(sender, e);
                        while (_cEigerDark.ResultStatus.Equals(emResultState.None))
                        {
                            if (checkRunProcCancel(worker, e) == false)
                            {
                                _cEigerDark.SetOnCancel();
                                boResult = false;
                            }
                            else
                            {
                                sParam = string.Format("<cap>{0}\t<vis>", sStatus);
                            }

                            worker.ReportProgress(Python.ProcessedNum, sParam);
                            System.Threading.Thread.Sleep(TIMER_PROCESS_MGR);
                        }
                        // Any end state other than Success returns false here, before any dark
                        // data is copied.
                        if (_cEigerDark.ResultStatus.Equals(emResultState.Success) == false)
                        { return false; }
                        // The dark totals are copied row by row into new arrays, so dblTotalData
                        // keeps them after _cEigerDark is disposed below; this copy goes to the
                        // output object.
                        dblTotalData = new double[_cEigerDark.TotalData.Length][];
                        for(int n = 0; n < _cEigerDark.TotalData.Length;n ++)
                        {
                            dblTotalData[n] = new double[_cEigerDark.TotalData[n].Length];
                            Array.Copy(_cEigerDark.TotalData[n], dblTotalData[n], _cEigerDark.TotalData[n].Length);
                        }

                        // The dark totals are also aggregated through the mask and coordinates,
                        // using the data count of the first EigerAverage entry, into a clsImgAggr
                        // that serves as the dark input to averaging.
                        var AggregateDark = GetAggregateData(_cEigerDark.TotalData, CLS_SETUP.MaskData, CLS_SETUP.ARR_COORDINATE.ToArray(), Python.EigerAverage[0].DataNum, false, 0);
                        imgAggrDark = new clsImgAggr(null, false, null);
                        imgAggrDark.ResultData.AddrangeAggrData(AggregateDark);

                        // EigerAverage is cleared and the dark reader disposed before the sample
                        // pass starts its own Python work.
                        Python.EigerAverage.Clear();
                        _cEigerDark.Dispose();
                        _cEigerDark = null;
                    }
                }
            }
            else
            {
                //カウンターファイルをまとめて解析する
                if (funcAggregateDark(worker, e, ref imgAggrDark) == false)
                {
                    // A dark aggregation failure sets ErrMsg, cancels the worker and returns
                    // false.
                    ErrMsg = string.Format("Failed to aggregate Dark information.");
                    e.Cancel = true;
                    boResult = false;
                    return boResult;
                }
            }
            sw1.Stop();
            string sTmp6 = string.Format(" -->[{0}] funcAggregateDark...{1}ms", ret.ThreadId, sw1.ElapsedMilliseconds);

            sw1.Reset();
            sw1.Start();
            SetCategorySample();
            sw1.Stop();
            string sTmp8 = string.Format(" -->[{0}] SetCategorySample...{1}ms", ret.ThreadId, sw1.ElapsedMilliseconds);

            listPlot.Clear();

            if (workMax > 0)
            {
                sParam = "<cap>Averaging...\t<novis>";
                worker.ReportProgress(0, sParam);
            }

            // The category sample list is copied to an array after SetCategorySample has run.
            clsCategoryDataInfo[] arrCategorySample = m_arrCategorySample.ToArray();

            sw1.Reset();
            sw1.Start();
            sw2.Start();

            if (m_stAveragingInfo.IsHdfData == true)
            {
                if(_ProcessUnit.EigerProcessUnit.Length > 0)
                {
                    // The output object gets the dark aggregation and the copied dark totals at
                    // construction, then HDF parameters, mask, coordinates and averaging info;
                    // SetOrder is called last, just before the Python work starts.
                    _cEigerOutput = new clsEigerHdfOutputFunc(this, CLS_LOG, _AutorunProcess, CLS_SETUP.CLS_CONF_PRC, m_cCategoryData, imgAggrDark, dblTotalData, false, false, m_bDebug);
                    _cEigerOutput.SetParameters(_HdfParameter.ToArray());

                    if (CLS_SETUP.MaskData != null)
                    {
                        _cEigerOutput.SetMaskData(CLS_SETUP.MaskData);
                    }

                    if (CLS_SETUP.ARR_COORDINATE != null)
                    {
                        _cEigerOutput.SetCoordinateData(CLS_SETUP.ARR_COORDINATE.ToArray());
                    }
                    _cEigerOutput.SetAveragingInfo(m_stAveragingInfo);

                    // Counter data is set only when normalizing without a fixed factor; the
                    // counter file is looked up with the Samename search mode.
                    if (m_stAveragingInfo.NormalizeFlg == true && m_stAveragingInfo.UseFactor == false)
                    {
                        clsCategoryDataInfo cDataIno = new clsCategoryDataInfo(emFileCategory.Sample);
                        List<string> errExcluds = new List<string>();

                        clsCounterFileInfo counterInfo = m_cCategoryData.GetCounterFileInfo(m_stAveragingInfo.CounterFile, clsImgAggrPrj.emCounterFileSearch.Samename);
                        _cEigerOutput.SetCounterData(counterInfo);
                    }

                    _cEigerOutput.SetOrder(_ProcessUnit.EigerProcessUnit);

                    string sStatus = "Get and output data...";
                    sParam = string.Format("<max>{0}\t<cap>{1}\t<vis>", _ProcessUnit.EigerProcessUnit.Length, sStatus);
                    worker.ReportProgress(0, sParam);

                    // The polling mirrors the dark pass, but on every poll any items in
                    // NoCounterItem are also appended to CLS_SETUP.ARR_NO_STANDARD_INFO.
                    DoPrc_PrcAverage(sender, e);
                    while (_cEigerOutput.ResultStatus.Equals(emResultState.None))
                    {
                        if (checkRunProcCancel(worker, e) == false)
                        {
                            _cEigerOutput.SetOnCancel();
                            sParam = "<cap>Interrupted...\t<vis>";
                            boResult = false;
                        }
                        else
                        {
                            sParam = string.Format("<cap>{0}\t<vis>", sStatus);
                        }
                        worker.ReportProgress(Python.ProcessedNum, sParam);
                        if (_cEigerOutput.NoCounterItem.Length > 0)
                        {
                            CLS_SETUP.ARR_NO_STANDARD_INFO.AddRange(_cEigerOutput.NoCounterItem);
                        }

                        System.Threading.Thread.Sleep(TIMER_PROCESS_MGR);
                    }

                    // Processed plot and HDF file lists are taken only on Success; otherwise
                    // _arrProcessedPlot stays empty from the clear at the start.
                    if (_cEigerOutput.ResultStatus.Equals(emResultState.Success))
                    {
                        _arrProcessedPlot = new List<string>(_cEigerOutput.ProcessedFiles);
                        _arrEigerProcessedFile = new List<string>(_cEigerOutput.ProcessedHdfFiles);
                        _ProcessUnit.SetProcessedFile(_arrEigerProcessedFile.ToArray());
                    }
                }
            }
            else
            {
                // Individual units are averaged with a start value of 0, and collective units
                // afterwards get the number of individual units as their start value.
                if (_ProcessUnit.ProcessUnitIndiv.Length > 0)
                {
                    //個別の平均化
                    if (funcAveragingIndiv(sender, e, 0, imgAggrDark) == false)
                    {
                        // In autorun mode a failed individual pass does not stop the run; plot
                        // names are still collected and the collective pass still runs.
                        if (CLS_SETUP.AUTORUN_ON == false)
                        {
                            ErrMsg = string.Format("Individual averaging failed.");
                            boResult = false;

                            return boResult;
                        }
                    }

                   string[] plotFiles = null;
                    // In autorun mode, plot names come from the units together with
                    // _ProcessUnit.ProcessedFile; otherwise from the units alone.
                    if (CLS_SETUP.AUTORUN_ON == true)
                    {
                        plotFiles = SetProcessedFileNameToAutorun(_ProcessUnit.ProcessUnitIndiv, _ProcessUnit.ProcessedFile);
                    }     
                    else
                    {
                        plotFiles = SetProcessedFileName(_ProcessUnit.ProcessUnitIndiv);
                    }        

                    // GetArrAddRange appends only names that are not already present, so a file
                    // produced by both passes is listed once.
                    _arrProcessedPlot = new List<string>(GetArrAddRange(_arrProcessedPlot.ToArray(), plotFiles));
                }
                sw2.Stop();
                // Integer division logs whole seconds; for example, 2500 ms is logged as 2s.
                sLog = string.Format("----indiv: {0}s", sw2.ElapsedMilliseconds / 1000);
                CLS_LOG.HandleMessage(sLog, false, m_bDebug, m_bDebug);
                Application.DoEvents();

                sw2.Reset();
                sw2.Start();
                if (_ProcessUnit.ProcessUnitCollect.Length > 0)
                {
                    if (funcAveragingCollect(sender, e, _ProcessUnit.ProcessUnitIndiv.Length, imgAggrDark) == false)
                    {
                        ErrMsg = string.Format("All averaging failed.");
                        boResult = false;

                        return boResult;
                    }

                    var plotFiles = SetProcessedFileName(_ProcessUnit.ProcessUnitCollect);

                    _arrProcessedPlot = new List<string>(GetArrAddRange(_arrProcessedPlot.ToArray(), plotFiles));
                }
                sw2.Stop();
                sLog = string.Format("----Collect: {0}s", sw2.ElapsedMilliseconds / 1000);
                CLS_LOG.HandleMessage(sLog, false, m_bDebug, m_bDebug);
            }
            sw1.Stop();
            sLog = string.Format("----TotalAnalysis: {0}ms", sw1.ElapsedMilliseconds);
            CLS_LOG.HandleMessage(sLog, false, m_bDebug, m_bDebug);

            // Files are sorted with LogicalStringComparer, so they are added to the plot and to
            // m_arrAutoAveFile in that order.
            var arrPlot = _arrProcessedPlot.ToArray();
            Array.Sort(arrPlot, new LogicalStringComparer());
            _arrProcessedPlot = new List<string>(arrPlot);

            sw2.Reset();
            sw2.Start();
            // Drawing, clearing process units, rebuilding the no-counter list and restoring
            // calibration parameters happen only when no cancel is pending; debug cleanup and the
            // true result follow either way.
            if (worker.CancellationPending == false)
            {
                sParam = "<cap>Draw plot...\t<novis>";
                worker.ReportProgress(0, sParam);
                for (int i = 0; i < _arrProcessedPlot.Count; i++)
                {
                    string sPlotTitle = "";
                    string sErrMsg = "";
                    // For each file, SetPlotFile fills listPlot; an error message resets the plot
                    // data first, and a non-empty listPlot is then applied as the plot parameters.
                    m_arrAutoAveFile.Add(_arrProcessedPlot[i]);

                    uclPlt.SetPlotFile(_arrProcessedPlot[i], ref listPlot, ref sPlotTitle, ref sErrMsg);
                    if (sErrMsg.Length > 0)
                    {
                        //ここでPlotDataが初期化される
                        uclPlt.InitPlotData();
                    }
                    if (listPlot.Count > 0)
                    {
                        uclPlt.SetPlotDataParam(listPlot.ToArray());
                    }

                    if (uclPlt.CheckExcerptValueType(emPlotType.ImgAverage) == true)
                    {
                        uclPlt.SetExcerptPlotParam();
                    }
                }
                sw2.Stop();
                sLog = string.Format("----Draw: {0}s", sw2.ElapsedMilliseconds / 1000);
                CLS_LOG.HandleMessage(sLog, false, m_bDebug, m_bDebug);
                sw2 = null;

                _ProcessUnit.ClearProcessUnit();

                var arrNoCounterFile = GetNoCounterFile();
                // ARR_NO_STANDARD_INFO is replaced, not appended to, with the result of
                // GetNoCounterFile.
                CLS_SETUP.ARR_NO_STANDARD_INFO = new List<string>(arrNoCounterFile);

                SetAggPrcParam(stAggPrc);
                sLog = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " <<-- Averaging End.";
                if (m_bDebug) { MyWriteDebug(sLog); }

                if (workMax > 0)
                {
                    sParam = "<cap>All Complete !\t<vis>";
                    // Reporting workMax fills the bar, and the thread then pauses 250 ms before
                    // cleanup.
                    worker.ReportProgress(workMax, sParam);
                    System.Threading.Thread.Sleep(250);
                }
            }
            // The debug writer is closed and released by every run that reaches this point,
            // whether or not it was cancelled.
            if (CLS_DEBUG != null)
            {
                CLS_DEBUG.Close();
                CLS_DEBUG.Dispose();
                CLS_DEBUG = null;
            }
            GC.Collect();

            sw3.Stop();
            sLog = string.Format(" <-- Total: {0}ms", sw3.ElapsedMilliseconds);
            sw2 = null;
            sw3 = null;
            sw1 = null;
            boResult = true;

            return boResult;
        }

        /// <summary>
        /// Returns arrBase followed by the items of arrAdd not yet in the result, using default
        /// string equality. For example, base {a, b} with add {b, c, c} gives {a, b, c}, because
        /// the second c is already present when it is checked. Duplicates inside arrBase are kept,
        /// and each check copies the list to an array.
        /// </summary>
        private string[] GetArrAddRange(string[] arrBase, string[] arrAdd)
        {
            List<string> arrResult = new List<string>(arrBase);
            for (int i = 0; i < arrAdd.Length; i++)
            {
                if (Array.IndexOf(arrResult.ToArray(), arrAdd[i]) < 0)
                {
                    arrResult.Add(arrAdd[i]);
                }
            }
            return arrResult.ToArray();
        }
        /// <summary>
        /// 差分1.0オートラン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool funcAutoSubtract1(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // boResult stays false on every early return; it becomes true only after all samples
            // are processed.
            bool boResult = false;
            ErrMsg = "";

            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;

            string sParam = "";
            string sLog = "";

            List<string> listAveFile = new List<string>();
            listAveFile.Clear();

            List<clsPlotParam> listPlot = new List<clsPlotParam>();

            sLog = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " --> Subtraction Start";
            if (m_bDebug) { MyWriteDebug(sLog); }

            //バックグラウンドファイルのロード
            sParam = "<cap>BackgroundFile Loading...";
            worker.ReportProgress(0, sParam);

            // The background file is loaded with its multiplier; empty data sets ErrMsg and
            // cancels the run before any sample is touched.
            clsSubtractCondition1Info _Background = new clsSubtractCondition1Info();
            _Background.SetBackground(m_cAutoSubtract1Cond.Background.File, m_cAutoSubtract1Cond.Background.Multi);
            if (_Background.Background.Data.Length == 0)
            {
                ErrMsg = string.Format("No data in background file.");
                _Background = null;
                e.Cancel = true;
                return boResult;
            }

            // Only a clone of the background file info is kept, and each sample's subtractor gets
            // its own clone of that at the start of its iteration.
            clsSubtractFileInfo _bgFile = _Background.Background.Clone();
            _Background = null;

            if (checkRunProcCancel(worker, e) == false) { return boResult; }

            // 差分ファイルの作成
            sParam = "<max>" + m_cAutoSubtract1Cond.Samples.Length.ToString() + "\t<cap>Subtracting...\t<vis>";
            worker.ReportProgress(0, sParam);

            m_arrAutoSubSampleErr.Clear();

            // For each sample: subtract, then, on success, write the output, log it for autorun
            // and load it into the plot. A sample whose error message equals "The number of data
            // is different." is recorded in m_arrAutoSubSampleErr, whether SubtractSample returned
            // true or false, and gets no output.
            for (int i = 0; i < m_cAutoSubtract1Cond.Samples.Length; i++)
            {
                //start
                string sStart = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                //背景ファイル差し込み
                clsSubtract1Func _func = new clsSubtract1Func(m_cAutoSubtract1Cond.ConversionFactorType, _bgFile.OutputType, m_cAutoSubtract1Cond.ConversionFactor);
                _func.Background = _bgFile.Clone();

                if (_func.SubtractSample(m_cAutoSubtract1Cond.Samples[i].File, m_cAutoSubtract1Cond.Samples[i].Conc, m_cAutoSubtract1Cond.Samples[i].Multi) == true)
                {
                    if (_func.ErrMsg.Equals("The number of data is different.") == true)
                    {
                        m_arrAutoSubSampleErr.Add(m_cAutoSubtract1Cond.Samples[i].File);
                    }
                    else
                    {
                        //outputデータ
                        clsOutputSubtract output = new clsOutputSubtract(AppName, AppVersion);
                        //background情報
                        output.SetCategoryCondition(emFileCategory.Background, m_cAutoSubtract1Cond.Background.File, m_cAutoSubtract1Cond.Background.Multi, -1);
                        //出力のサンプル情報 対象
                        output.SetCategoryCondition(emFileCategory.Sample, m_cAutoSubtract1Cond.Samples[i].File, m_cAutoSubtract1Cond.Samples[i].Multi, m_cAutoSubtract1Cond.Samples[i].Conc);
                        // The background is registered with -1 in the concentration slot, the
                        // sample with its own concentration, and the output path is derived from
                        // the Output setting and the sample file.
                        output.SetOutputFile(m_cAutoSubtract1Cond.Output, m_cAutoSubtract1Cond.Samples[i].File);
                        output.ConversionFactor = m_cAutoSubtract1Cond.ConversionFactor;
                        output.ConversionFactorType = m_cAutoSubtract1Cond.ConversionFactorType;


                        output.OutputType = _func.Sample.OutputType;

                        output.SetData(_func.Data);

                        // A failed write sets ErrMsg and cancels the whole run, so later samples
                        // are not processed.
                        if (output.OutputData() == false)
                        {
                            ErrMsg = string.Format("Failed to output.[{0}]", m_cAutoSubtract1Cond.Samples[i].File);
                            e.Cancel = true;
                            return boResult;
                        }

                        //プロット一覧に追加
                        string sPlotTitle = "";
                        string sErrMsg = "";


                        // In autorun mode each sample output path is added to m_arrAutoSubFile
                        // once; the two-line autorun log entry is written only the first time a
                        // path is seen, and only when an autorun process exists.
                        if (CLS_SETUP.AUTORUN_ON == true)
                        {
                            int iPos = -1;
                            if (m_arrAutoSubFile.Count > 0)
                            {
                                iPos = Array.IndexOf(m_arrAutoSubFile.ToArray(), m_cAutoSubtract1Cond.Samples[i].Output);
                            }

                            if (iPos < 0)
                            {
                                m_arrAutoSubFile.Add(m_cAutoSubtract1Cond.Samples[i].Output);

                                if (_AutorunProcess != null)
                                {
                                    //autolog output
                                    List<string> lines = new List<string>
                                {
                                    string.Format(">> Subtract1: {0}", m_cAutoSubtract1Cond.Samples[i].File),
                                    string.Format("\t... {0}",m_cAutoSubtract1Cond.Samples[i].Output)
                                };

                                    _AutorunProcess.WriteLines(lines.ToArray());
                                }
                            }
                        }


                        //plot結果もここで保持
                        //plotデータ取得
                        uclPlt.SetPlotFile(m_cAutoSubtract1Cond.Samples[i].Output, ref listPlot, ref sPlotTitle, ref sErrMsg);
                        // As in the averaging pass, a plot error resets the plot data, a non-empty
                        // listPlot is applied, and excerpt parameters are set for the Subtract
                        // plot type.
                        if (sErrMsg.Length > 0)
                        {
                            //ここでPlotDataが初期化される
                            uclPlt.InitPlotData();
                        }

                        if (listPlot.Count > 0)
                        {
                            uclPlt.SetPlotDataParam(listPlot.ToArray());
                        }

                        if (uclPlt.CheckExcerptValueType(clsImgAggrPrj.emPlotType.Subtract) == true)
                        {
                            uclPlt.SetExcerptPlotParam();
                        }
                    }
                }
                else
                {
                    if (_func.ErrMsg.Equals("The number of data is different.") == true)
                    {
                        m_arrAutoSubSampleErr.Add(m_cAutoSubtract1Cond.Samples[i].File);
                    }
                }
                // Cancellation is checked once per sample, so a cancel takes effect only between
                // samples.
                if (checkRunProcCancel(worker, e) == false) { return boResult; }

                sParam = "<cap>Subtracting...\t<vis>";
                worker.ReportProgress(i, sParam);

                //End
                string sEnd = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                _func = null;
            }

            //Plot
            sParam = "<cap>All Complete!"; 
            worker.ReportProgress(m_cAutoSubtract1Cond.Samples.Length, sParam);
            System.Threading.Thread.Sleep(250);

            _bgFile = null;

            boResult = true;
            return boResult;
        }

        /// <summary>
        /// Hdf情報を登録あるいは更新する
        /// </summary>
        /// <param name="cParam"></param>
        private void SetHdfParameter(clsEigerHdfParameter cParam)
        {
            // Entries are matched by HdfFile: an unknown file is appended, and a known one is
            // replaced at its current index, so the list order is kept.
            int iIndex = GetIndexHdfParameters(cParam.HdfFile);
            if (iIndex < 0)
            {
                _HdfParameter.Add(cParam);
            }
            else
            {
                _HdfParameter.RemoveAt(iIndex);
                _HdfParameter.Insert(iIndex, cParam);
            }
        }

        /// <summary>
        /// Hdfファイル名でパラメータのリストのIndexを取得する
        /// </summary>
        /// <param name="sHdfFile"></param>
        /// <returns></returns>
        private int GetIndexHdfParameters(string sHdfFile)
        {
            // FindIndex returns the first match or -1; Equals is called on each stored HdfFile, so
            // no stored entry may have a null HdfFile.
            return _HdfParameter.FindIndex(item => item.HdfFile.Equals(sHdfFile));
        }

        /// <summary>
        /// Hdfファイル名でパラメータを取得する
        /// </summary>
        /// <param name="sHdfFile"></param>
        /// <returns></returns>
        private clsEigerHdfParameter GetHdfParameter(string sHdfFile)
        {
            clsEigerHdfParameter param = null;
            int iIndex = GetIndexHdfParameters(sHdfFile);
            if(iIndex >= 0)
            {
                // Returns a clone rather than the stored entry, or null when the file is not in
                // the list.
                param = _HdfParameter[iIndex].Clone();
            }
            return param;
        }
        #endregion
        #region onBackGroundWork-Eventハンドラ
        #endregion

        #region 進捗処理
        #endregion
        #endregion
        #region Python処理
        #region 非同期プロセス
        /// <summary>
        /// Hdfの平均化処理開始処理
        /// </summary>
        private void DoPrc_PrcAverage(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // A pending cancel only updates the status message and returns, without starting any
            // Python work.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;

            if (checkRunProcCancel(worker, e) == false)
            {
                SetStatus(m_sStatusMsg + "Interrupted.", 0, false);
                return;
            }
            // A new receive queue and the MainData class are set before orders are queued, so
            // items left in an earlier queue are not part of this pass.
            Python.RecieveMainData = new System.Collections.Generic.Queue<stRecieveMainData>();
            Python.SetClass(emProcessClass.MainData);

            Python.SetOrdersGetMainData(_cEigerOutput.EigerOrder);

            _Processed = 0;

            // The detector size comes from the parameters of the first file of the first order, so
            // EigerOrder must hold at least one order with one file, and that file must be in
            // _HdfParameter.
            clsEigerHdfParameter cParam = GetHdfParameter(_cEigerOutput.EigerOrder[0].Order.Files[0].File);

            // The "[Autorun-mode]" prefix is dropped from the status when the autorun mode is
            // None.
            string sFirst = "[Autorun-mode]";
            if (m_stAutorunInfo.emMode.Equals(emAutorunMode.None))
            {
                sFirst = "";
            }
            m_sStatusMsg = string.Format("{0} Averaging...", sFirst);
            _cEigerOutput.SetStatusMsg(m_sStatusMsg);

            SetStatus(m_sStatusMsg, _cEigerOutput.EigerOrder.Length, false, false);
            // Both timers on the output object are started before BeginPrc_GetMainData launches
            // the Python work with the detector's X and Y pixel counts and WorkPath.
            _cEigerOutput.StartTimerProcess();
            _cEigerOutput.StartTimerProgress();
            Python.BeginPrc_GetMainData(cParam.XPixelsInDetector, cParam.YPixelsInDetector, WorkPath);
        }

        /// <summary>
        /// Hdfの平均化処理開始処理
        /// </summary>
        private void DoPrc_PrcDarkAverage(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;

            if (checkRunProcCancel(worker, e) == false)
            {
                SetStatus(m_sStatusMsg + "Interrupted.", 0, false);
                return;
            }
            // This mirrors DoPrc_PrcAverage, but takes parameters from _cEigerDark's own
            // GetHdfParameter instead of _HdfParameter, and always labels the status as autorun
            // mode.
            Python.RecieveMainData = new System.Collections.Generic.Queue<stRecieveMainData>();
            Python.SetClass(emProcessClass.MainData);

            Python.SetOrdersGetMainData(_cEigerDark.EigerOrder);

            _Processed = 0;

            clsEigerHdfParameter cParam = _cEigerDark.GetHdfParameter(_cEigerDark.EigerOrder[0].Order.Files[0].File);

            m_sStatusMsg = "[Autorun-mode] Get dark data...";
            _cEigerDark.SetStatusMsg(m_sStatusMsg);

            SetStatus(m_sStatusMsg, _cEigerDark.EigerOrder.Length, false, false);
            _cEigerDark.StartTimerProcess();
            _cEigerDark.StartTimerProgress();
            Python.BeginPrc_GetMainData(cParam.XPixelsInDetector, cParam.YPixelsInDetector, WorkPath);
        }
        #endregion
        #endregion
    }
}
