/*
 * Runs the form's long jobs on a BackgroundWorker: ring-by-ring image averaging,
 * absolute-intensity averaging and calibration, averaging of groups of dat files, and background
 * subtraction, plus the linkage autorun chain and error logging. Each job takes the worker as
 * sender together with its DoWorkEventArgs and calls fChkRunProcCancel between steps. It reports
 * progress as tagged strings such as [cap] and [max]. On a cancel request or any failed load,
 * subtraction or save it sets e.Cancel and returns false, and it returns true only after reaching
 * the end. The jobs share state through CLS_SETUP, m_cAbsData, SUBTRACTION_DATA and the plot
 * control uclPlt, and several of them leave their results in shared lists for later use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using ImgAggrPrj_2;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// Image averaging job, run in steps. It builds the work units, prepares the mask and the
        /// optional standard values, and precomputes the pixel coordinates of each ring around the
        /// configured centre. Then, for each unit, it loads the images, aggregates them ring by
        /// ring, and writes one tab-separated result file named after the unit.
        /// </summary>
        private bool fRunProcess(object sender, DoWorkEventArgs e)
        {

            bool fRet = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sMsg = "";
            string sLogMsg = "";

            // Used only to convert the slope angles from degrees to radians.
            clsImgAggrPrj.clsSetting CLS_SETTING = new clsImgAggrPrj.clsSetting();

            // Plot parameters shared by every unit's setPlotFile call in the main loop.
            List<clsPlotParam> ARR_PARAM = new List<clsPlotParam>();

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " -->> Averaging start.";
            Console.WriteLine(sLogMsg);


            // Log lines for one unit; they are written to CLS_LOG in one call once that unit's
            // output has been saved.
            List<string> arrWriteMsg = new List<string>();

            // fChkRunProcCancel already sets e.Cancel when it returns false, so only fRet (false)
            // is returned here.
            if (!fChkRunProcCancel(bw, e)) return fRet;


            sMsg = "[cap]Preparing[TargetFile]...";

            bw.ReportProgress(0, sMsg);

            //処理対象ファイルリストを作る
            if (!CLS_SETUP.makeArrProcessUnit())
            {
                // Without a unit list there is nothing to average, so the job ends as cancelled.
                e.Cancel = true;
                return fRet;
            }

            sMsg = " - Preparing[TargetFile]...OK";
            CLS_LOG.WriteOneLine(sMsg, true);

            if (!fChkRunProcCancel(bw, e)) return fRet;

            //アベレージング処理予定件数
            int iCount = CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count;

            // iCount is taken here because ARR_PROCESS_UNIT_ALL is cleared at the end of the job.
            // It is the unit total sent under [max] and as the final progress value.
            int iMainLoopCount = 0;

            sMsg = "[cap]Complete[TargetFile].\t[vis]";

            bw.ReportProgress(0, sMsg);

            //debug
            if (DEBUG)
            {
                // Debug dump of every unit, printed as "unit[file] name", for example "0[1] b.tif"
                // for the second file of the first unit.
                for (int k = 0; k < CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count; k++)
                {
                    clsAveragingProcess clsPrcss = CLS_SETUP.ARR_PROCESS_UNIT_ALL[k];

                    ArrayList arrAll = new ArrayList(clsPrcss.arr_Process);

                    for (int j = 0; j < arrAll.Count; j++)
                    {
                        string sMsg_debug = k.ToString() + "[" + j.ToString() + "] " + arrAll[j].ToString();
                        fWriteDebugLine(sMsg_debug);
                        Console.WriteLine(sMsg_debug);
                    }
                }
            }

            string pathToMaskFile = "";

            // The mask is reallocated as [width, height] on every run and initialised before it is
            // optionally loaded. Every unit then shares this same array through setMaskData.
            CLS_SETUP.MASK_DATA = null;
            CLS_SETUP.MASK_DATA = new bool[
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight];

            CLS_SETUP.initMaskData(
                (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);

            // A MaskFlg of 0 keeps the initialised mask. A positive value loads the mask file, and
            // if that load fails the whole job is cancelled.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                pathToMaskFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;

                if (!CLS_SETUP.loadMaskData(
                    pathToMaskFile,
                    (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                     (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight))
                {
                    e.Cancel = true;
                    return fRet;
                }
            }

            //基準値情報 ロード   2013/07/11
            string pathToStandardFile = "";
            // StandardFlg 0 uses no standard values. Flag 1 loads them from a file for one
            // facility, and flag 2 applies the single configured StandardValue. A flag of 1 or 2
            // also sets fIdx for the image loads further down.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
            {
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 1)
                {
                    pathToStandardFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile;

                    // The facility is resolved from the configured ColumnNo and then looked up by
                    // its Id column. If either lookup or the file load fails, the job is
                    // cancelled.
                    string sFacilityId =
                        CLS_SETUP.CLS_CONF_PRC.getFacilityIdToCount(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo);

                    clsImgAggrPrj.clsFacility cFacility = new clsImgAggrPrj.clsFacility();
                    if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(
                        sFacilityId, (int)clsImgAggrPrj.emColumnHeader.Id, ref cFacility))
                    {
                        e.Cancel = true;
                        return fRet;
                    }

                    if (!CLS_SETUP.loadStandardInfo(
                        pathToStandardFile,
                        cFacility))
                    {
                        e.Cancel = true;
                        return fRet;
                    }
                }
                else if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 2)
                {
                    CLS_SETUP.setStandardFact(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue);
                }
            }


            // lEdge is the largest ring index, measured from the centre, that getCenterEdge
            // derives for this image size. The coordinate loop below builds rings 1 through lEdge.
            long lEdge = CLS_SETUP.CLS_IMG_OPE.getCenterEdge(
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y,
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);

            if (!fChkRunProcCancel(bw, e)) return fRet;

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " Range:0-" + lEdge.ToString();
            Console.WriteLine(sLogMsg);

            sLogMsg = " - Range: 0-" + lEdge.ToString();
            CLS_LOG.WriteOneLine(sLogMsg, true);



            sMsg = "[cap]Complete[Distance].\t[vis]";
            bw.ReportProgress(0, sMsg);

            // The calibration parameters are read once here and written back through
            // fSetAggPrcParam after all units are done.
            clsImgAggrPrj.stCalibrationParam stCalibParam =
                        fGetAggPrcParam();

            double dPercent = 0;
            double dRotaionSlopeH = 0;
            double dRotaionSlopeV = 0;
            double dDistanceInNm = 0;
            double dPixWidhtInNm = 0;
            double dPixHeightInNm = 0;

            // The coordinate table is rebuilt only when fChkAggPrcParam accepts the parameters.
            // Otherwise ARR_COORDINATE is left as it was before this run.
            if (fChkAggPrcParam(stCalibParam))
            {
                sMsg = "[max]100\t[cap]Preparing[Coordinate]...\t[vis]\t[percent]";
                bw.ReportProgress(0, sMsg);

                CLS_LOG.WriteOneLine("-->> Preparing[Coordinate] Start.", true);

                CLS_SETUP.ARR_COORDINATE = null;
                CLS_SETUP.ARR_COORDINATE = new ArrayList();

                dRotaionSlopeH =
                    CLS_SETTING.getRadianFromDegree(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH);

                dRotaionSlopeV =
                    CLS_SETTING.getRadianFromDegree(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV);

                // Distance and both pixel sizes are each multiplied by 10^7 so that they share one
                // scale. For example, a PixWidth of 0.172 becomes 1,720,000.
                dDistanceInNm =
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance *
                    Math.Pow(10, 7);

                dPixWidhtInNm =
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth *
                    Math.Pow(10, 7);

                dPixHeightInNm =
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight *
                    Math.Pow(10, 7);

                clsImgAggrPrj.clsSlopeCoordinate clsCdn =
                    new clsImgAggrPrj.clsSlopeCoordinate(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center,
                        dDistanceInNm,     //mm→nm
                        dPixWidhtInNm,     //mm→nm
                        dPixHeightInNm,    //mm→nm
                        dRotaionSlopeH,
                        dRotaionSlopeV);


                // Entry k-1 of ARR_COORDINATE holds the points of ring k. The aggregation loop
                // relies on this by passing k+1 for index k.
                for (int k = 1; k <= lEdge; k++)
                {
                    if (!fChkRunProcCancel(bw, e)) return fRet;

                    List<Point> arrPoint = new List<Point>();

                    CLS_SETUP.CLS_IMG_OPE.getAllCoordinatesCircle(
                         clsCdn,
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight,
                        k,
                        ref arrPoint);


                    //Debug
                    Console.WriteLine("[" + k.ToString() + "] " + arrPoint.Count.ToString());

                    CLS_SETUP.ARR_COORDINATE.Add(arrPoint);


                    // Progress here is a percentage. For example, k = 25 with lEdge = 100 gives
                    // 25, and the last ring always gives 100.
                    dPercent = Math.Round(((double)k / (double)lEdge) * 100);

                    sMsg = "[cap]Preparing[Coordinate]...\t[vis]\t[percent]";
                    bw.ReportProgress((int)dPercent, sMsg);
                }

                CLS_LOG.WriteOneLine("<<-- Preparing[Coordinate] End.", true);
            }

            if (!fChkRunProcCancel(bw, e)) return fRet;

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " GetCoordinate: " + lEdge.ToString();
            Console.WriteLine(sLogMsg);

            sMsg = "[cap]Complete[Coordinate].\t[vis]";
            bw.ReportProgress(0, sMsg);

            // Cleared once for the whole run, not once per unit.
            ARR_PARAM.Clear();

            // From here on, progress values count units rather than percent, and [max] carries the
            // total. With no units, no [max] is sent and the final report is skipped.
            if (iCount > 0)
            {
                sMsg = "[max]" + iCount.ToString() + "\t[cap]Averaging...\t[vis]";
                bw.ReportProgress(0, sMsg);
            }

            // Each unit is one output file built from one or more images. A cancel request is
            // honoured only between units.
            for (int i = 0; i < CLS_SETUP.ARR_PROCESS_UNIT_ALL.Count; i++)
            {

                if (!fChkRunProcCancel(bw, e)) return fRet;

                iMainLoopCount = i;
                // Cleared at the start of each unit. For a unit with no files, the message added
                // below is never written to the log.
                arrWriteMsg.Clear();

                sMsg = "[cap]Averaging...\t[vis]";

                // Progress is reported as the index of the unit being started, so the value shown
                // is one behind the count of units finished.
                bw.ReportProgress(iMainLoopCount, sMsg);

                sLogMsg = "Averaging [" + i.ToString() + "] ...OK.";
                arrWriteMsg.Add(sLogMsg);

                clsAveragingProcess clsPrcss = CLS_SETUP.ARR_PROCESS_UNIT_ALL[i];

                // Copying the list keeps the file names used below independent of the unit's own
                // list.
                List<string> arrFileName = new List<string>(clsPrcss.arr_Process);

                List<string> arrMsg = new List<string>();

                //基準値ファイル内の基準値が存在しない装置記号を保持 2013/07/20
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 1)
                {
                    // Only standard-file mode checks each unit. The messages about missing
                    // standard values are added to ARR_NO_STANDARD_INFO across all units and are
                    // not cleared here.
                    if (!CLS_SETUP.chkStandardInfo(ref clsPrcss, ref arrMsg))
                    {
                        CLS_SETUP.ARR_NO_STANDARD_INFO.AddRange(arrMsg);
                    }
                }

                // Units with no files are skipped entirely; only the autorun bookkeeping below
                // still runs for them.
                if (clsPrcss.arr_Process.Count > 0)
                {
                    //外周規格化実行　輝度値の保存を行うかの判断フラグを保持　2013/07/05
                    clsImgAggrPrj.clsImgAggr iA =
                        new clsImgAggrPrj.clsImgAggr(
                            CLS_SETUP.CLS_CONF_PRC,
                            DEBUG
                        );


                    //アベレージング結果判別文字列(ファイル名)
                    string sGroupName = clsPrcss.sName;

                    //アベレージング開始時間(ログの開始時間)
                    string sSTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                    //処理実行中ログ出力
                    List<clsImgAggrPrj.clsAggregateData> arrAggData =
                       new List<clsImgAggrPrj.clsAggregateData>();


                    // Index 0 is safe here because of the Count > 0 guard. The log shows the first
                    // file name, followed by the file-count text when the unit has more than one
                    // file.
                    sLogMsg = " - ImageFile: " + arrFileName[0];

                    if (arrFileName.Count > 1)
                    {
                        sLogMsg = sLogMsg + " ... " + CLS_COMMON.getFileNumStr(arrFileName.Count);
                    }

                    arrWriteMsg.Add(sLogMsg);

                    // Set whenever any standard mode is active, whether from a file or a fixed
                    // value. It is passed to loadImgData.
                    bool fIdx = false;

                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
                    {
                        fIdx = true;
                    }


                    //画像ファイルロード
                    if (!CLS_SETUP.loadImgData(
                        arrFileName,
                        fIdx,
                        ref iA,
                        null))
                    {
                        e.Cancel = true;
                        return fRet;
                    }

                    //マスク部分設定
                    iA.setMaskData(CLS_SETUP.MASK_DATA);


                    //Debug
                    sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " LoadImage";
                    // The image load must succeed before the mask and centre are set on iA; a
                    // failed load cancels the whole job instead of skipping the unit.
                    Console.WriteLine(sLogMsg);

                    //サークル中心座標
                    iA.setCircleCenter(
                       CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                       CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);


                    //Debug
                    sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " SetCenter " +
                        "X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString() + " " +
                        "Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString();
                    Console.WriteLine(sLogMsg);


                    // The result store is cleared first so that it holds only this unit's rings.
                    iA.RESULT_DATA.clearAggrData();

                    // One aggregation per ring, using the precomputed points together with the
                    // ring number (k+1) and the image count.
                    for (int k = 0; k < CLS_SETUP.ARR_COORDINATE.Count; k++)
                    {
                        List<Point> posList = (List<Point>)CLS_SETUP.ARR_COORDINATE[k];

                        clsImgAggrPrj.clsAggregateData aggData =
                            new clsImgAggrPrj.clsAggregateData();

                        // A ring is kept only when setAggregateDist succeeds, so the output can
                        // have fewer rows than ARR_COORDINATE has rings.
                        if (iA.setAggregateDist(posList, k + 1, arrFileName.Count, ref aggData))
                        {
                            arrAggData.Add(aggData);
                        }

                        aggData = null;
                    }

                    // All successful rings are added in ring order, in one call.
                    iA.RESULT_DATA.addrangeAggrData(arrAggData);


                    sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " [" + i.ToString() + "] " + "Arrgenate";
                    Console.WriteLine(sLogMsg);


                    //カウンターファイルの選択
                    string sColumnName = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo;
                    clsImgAggrPrj.clsCounterFile cCntrFl = new clsImgAggrPrj.clsCounterFile();
                    // The column label written to the header is the counter file's Name when
                    // ColumnNo maps to one. Otherwise it is the raw ColumnNo.
                    if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(sColumnName, ref cCntrFl))
                    {
                        sColumnName = cCntrFl.Name;
                    }

                    //基本情報ファイル(処理結果を入れるため追加/上書したいので保存はココ)
                    int iPrm = 0;
                    // Maps the first file's extension to a header type: .tif gives 1, .stl and
                    // .osc give 2, and .cbf gives 3. The string comparison is ordinal and
                    // case-sensitive, so any other extension or casing leaves 0.
                    string sExt = CLS_COMMON.getFileExtension(arrFileName[0]);
                    if (sExt.Equals(".tif"))
                    {
                        iPrm = 1;
                    }
                    else if (sExt.Equals(".stl"))
                    {
                        iPrm = 2;
                    }
                    else if (sExt.Equals(".osc"))
                    {
                        iPrm = 2;
                    }
                    else if (sExt.Equals(".cbf"))
                    {
                        iPrm = 3;
                    }

                    List<string> arrOutMsg = new List<string>();
                    // The header records the start time, every input file, the type code, the
                    // configuration, the column label and ABS_AVE_VALUE.
                    arrOutMsg = iA.getOutputHeaderLine(
                        sSTime,
                        arrFileName,
                        iPrm,
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO,
                        sColumnName, CLS_SETUP.ABS_AVE_VALUE);

                    // Writes the tab-delimited result under the unit name. A save failure cancels
                    // the job and leaves the remaining units unprocessed.
                    if (!iA.saveAggrDataFile(
                        sGroupName,
                        "\t",
                        arrOutMsg,
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO))
                    {
                        e.Cancel = true;
                        return fRet;
                    }

                    sLogMsg = " - OutputFile: " + sGroupName;
                    arrWriteMsg.Add(sLogMsg);


                    //plot確認
                    string sNo = "";
                    string sExp = "";
                    // Registers the new result file with the plot control. A non-empty sExp resets
                    // the plot data before any parameters are applied.
                    uclPlt.setPlotFile(sGroupName, ref ARR_PARAM, ref sNo, ref sExp);
                    if (sExp.Length > 0)
                    {
                        uclPlt.initPlotData();
                    }

                    if (ARR_PARAM.Count > 0)
                    {
                        uclPlt.setPlotDataParam(ARR_PARAM);
                    }

                    if (uclPlt.PLOT_EXCERPT > 0)
                    {
                        uclPlt.setPlotEx();
                    }

                    sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " [" + i.ToString() + "] " + "Output";
                    Console.WriteLine(sLogMsg);

                    // Written only after the output file has been saved, so the log lists only
                    // units that completed.
                    CLS_LOG.Write(arrWriteMsg.ToArray(), true);

                    // Disposed at the end of each unit; a new clsImgAggr is created for every
                    // unit.
                    iA.Dispose();
                    iA = null;
                }


                // In autorun mode, the first file of each single-file unit (iUnit == 1) that has
                // files is recorded in AUTORUN_PRCED_FILE.
                if (CLS_SETUP.AUTORUN_ON)
                {
                    if (clsPrcss.iUnit == 1 &&
                        clsPrcss.arr_Process.Count > 0)
                    {
                        CLS_SETUP.AUTORUN_PRCED_FILE.Add(clsPrcss.arr_Process[0]);
                    }
                }
            }

            // The unit list is consumed here, so a later run must rebuild it with
            // makeArrProcessUnit.
            CLS_SETUP.ARR_PROCESS_UNIT_ALL.Clear();

            // Stores the calibration parameters that were read at the start of the job.
            fSetAggPrcParam(stCalibParam);

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " <<-- Averaging End.";
            Console.WriteLine(sLogMsg);

            // The final progress value equals the unit total sent under [max].
            if (iCount > 0)
            {
                sMsg = "[cap]All Complete !\t[vis]";

                bw.ReportProgress(iCount, sMsg);

                System.Threading.Thread.Sleep(250);
            }

            fRet = true;
            return fRet;
        }


        /// <summary>
        /// Computes one average for each absolute-intensity category (Dark, Air, Cell, Water) from
        /// a counter file loaded for the chosen facility. Each average is stored back into
        /// m_cAbsData, and the names of files that have no standard value are collected in
        /// m_sNoStandardFileList.
        /// </summary>
        private bool fAbsAverage(object sender, DoWorkEventArgs e)
        {

            bool fRet = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sMsg = "";
            string sLogMsg = "";


            // Standard info for this job lives in this local object, separate from the copy held
            // by CLS_SETUP.
            clsStandardInfo cStandardInfo = new clsStandardInfo();

            List<clsPlotParam> ARR_PARAM = new List<clsPlotParam>();

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " -->> ABS averaging start.";
            Console.WriteLine(sLogMsg);


            List<string> arrWriteMsg = new List<string>();

            if (!fChkRunProcCancel(bw, e)) return fRet;


            sMsg = "[cap]CounterFile load...";
            bw.ReportProgress(0, sMsg);

            clsImgAggrPrj.clsFacility cFacility = new clsImgAggrPrj.clsFacility();
            // A failure in either the facility lookup or the counter-file load cancels the job
            // before any category is processed.
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(
                m_stAbsAverage.sFacilityId, (int)clsImgAggrPrj.emColumnHeader.Id, ref cFacility))
            {
                e.Cancel = true;
                return fRet;
            }

            if (!cStandardInfo.loadStandardInfo(
                m_stAbsAverage.sCounterFile,
                cFacility))
            {
                e.Cancel = true;
                return fRet;
            }

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " CounterAll:" + cStandardInfo.STANDARDINFO_ALL.Length.ToString();
            Console.WriteLine(sLogMsg);


            if (!fChkRunProcCancel(bw, e)) return fRet;


            // Created on first use and emptied on every run, so the list holds only this run's
            // missing files.
            if (m_sNoStandardFileList == null)
            {
                m_sNoStandardFileList = new List<string>();
            }
            m_sNoStandardFileList.Clear();

            sMsg = "[cap]Averaging...";
            bw.ReportProgress(0, sMsg);

            // Unlike the other jobs, this loop never checks for cancellation.
            for (int i = 0; i < m_cAbsData.Count; i++)
            {
                List<string> arrWriteMsgNoFile = new List<string>();
                double dAve = double.NaN;
                string sErrId = "";
                emAbsCategory emCat = emAbsCategory.None;
                clsAbsDataInfo cAbsDataInfo = null;

                // The loop index stands for the category through the enum's integer values. Any
                // index that does not match Dark, Air, Cell or Water leaves None.
                switch (i)
                {
                    case (int)(emAbsCategory.Dark):
                        emCat = emAbsCategory.Dark;
                        break;
                    case (int)(emAbsCategory.Air):
                        emCat = emAbsCategory.Air;
                        break;
                    case (int)(emAbsCategory.Cell):
                        emCat = emAbsCategory.Cell;
                        break;
                    case (int)(emAbsCategory.Water):
                        emCat = emAbsCategory.Water;
                        break;
                }

                // An unmapped index cancels the whole job, including when m_cAbsData holds more
                // entries than there are categories.
                if (emCat.Equals(emAbsCategory.None))
                {
                    e.Cancel = true;
                    return fRet;
                }

                cAbsDataInfo = m_cAbsData.getCategoryAbsData(emCat);

                // dAve starts as NaN. It is stored through setAverage only when
                // getAverageCellValue succeeds, so a failed category keeps its previous average.
                if (cStandardInfo.getAverageCellValue(
                    cAbsDataInfo.FilePath,
                    m_stAbsAverage.sColId,
                    ref dAve, ref sErrId, ref arrWriteMsgNoFile))
                {
                    m_cAbsData.setAverage(emCat, dAve);
                }

                if (arrWriteMsgNoFile.Count > 0)
                {
                    m_sNoStandardFileList.AddRange(arrWriteMsgNoFile);
                }

                sMsg = "[cap]Averaging...";
                bw.ReportProgress(i+1, sMsg);
            }

            // Only the Dark average is logged. DEF_STR is printed when that average is NaN.
            string sLogMsgAve = DEF_STR;
            if (!double.IsNaN(m_cAbsData.DarkData.Average))
            {
                sLogMsgAve = m_cAbsData.DarkData.Average.ToString();
            }

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " Average: " + sLogMsgAve;
            Console.WriteLine(sLogMsg);

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " NoFileCount: " + m_sNoStandardFileList.Count.ToString();
            Console.WriteLine(sLogMsg);


            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " <<-- ABS averaging End.";
            Console.WriteLine(sLogMsg);

            sMsg = "[cap]All Complete !\t[vis]";

            bw.ReportProgress(0, sMsg);

            System.Threading.Thread.Sleep(250);


            fRet = true;
            return fRet;

        }

        /// <summary>
        /// Loads the cell and water dat files into fresh objects on m_cAbsData, then subtracts and
        /// writes the result to the configured output file. Both steps run only when the two files
        /// have the same number of data rows.
        /// </summary>
        private bool fAbsCalibration(object sender, DoWorkEventArgs e)
        {

            bool fRet = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sMsg = "";
            string sLogMsg = "";

            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " -->> ABS calibration start.";
            Console.WriteLine(sLogMsg);

            List<string> arrWriteMsg = new List<string>();

            // New file objects are created on every run, so no data from a previous calibration
            // carries over.
            m_cAbsData.cCellFile = new clsImgAggrPrj.clsDatFile();
            m_cAbsData.cWaterFile = new clsImgAggrPrj.clsDatFile();

            if (!fChkRunProcCancel(bw, e)) return fRet;


            sMsg = "[cap]CellFile Loading...";
            bw.ReportProgress(0, sMsg);
            m_cAbsData.cCellFile.Clear();
            if (!m_cAbsData.cCellFile.loadDatFile(m_stAbsCalibration.sCellFile))
            {
                e.Cancel = true;
                return fRet;
            }

            sMsg = "[cap]WaterFile Loading...";
            bw.ReportProgress(0, sMsg);
            m_cAbsData.cWaterFile.Clear();
            if (!m_cAbsData.cWaterFile.loadDatFile(m_stAbsCalibration.sWaterFile))
            {
                e.Cancel = true;
                return fRet;
            }


            sMsg = "[cap]Subtracting...\t[vis]";
            bw.ReportProgress(0, sMsg);


            m_cAbsData.cOutputFile = new clsImgAggrPrj.clsDatFile();
            m_cAbsData.cOutputFile.sFileName = m_stAbsCalibration.sOutputFile;
            // The output keeps the water file's output type.
            m_cAbsData.cOutputFile.sOutputType = m_cAbsData.cWaterFile.sOutputType;

            string sSTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

            m_cAbsData.Date = sSTime;

            //データ数が違ったら減算しない
            bool bColOk = true;
            // When the row counts differ, nothing is subtracted or written and the job still
            // returns true.
            if (m_cAbsData.cCellFile.arrData.Count != m_cAbsData.cWaterFile.arrData.Count)
            {
                bColOk = false;
            }

            if (bColOk)
            {
                //減算実行
                clsImgAggrPrj.clsDatSubtract datSubt = new clsImgAggrPrj.clsDatSubtract();

                // A failure in either the subtraction or the output cancels the job.
                if (!m_cAbsData.subtractAbs())
                {
                    e.Cancel = true;
                    return fRet;
                }

                //Output
                if (!m_cAbsData.outputAbsSubtractData(sSTime))
                {
                    e.Cancel = true;
                    return fRet;
                }
            }

            //Calibrationはサブトラクションの様にリストファイルが無いのでPlotは行わない

            sMsg = "[cap]All Complete!";
            bw.ReportProgress(SUBTRACTION_DATA.arrSample.Count, sMsg);

            System.Threading.Thread.Sleep(250);


            fRet = true;
            return fRet;
        }


        /// <summary>
        /// Returns the FileName of each AveItem, in item order. An empty specification yields an
        /// empty list.
        /// </summary>
        private List<string> fGetDatAveFileList(clsAverageSpecification ave)
        {

            List<string> arrFiles = new List<string>();

            arrFiles.Clear();

            for (int i = 0; i < ave.AveItem.Count; i++)
            {
                string sFileName = ave.AveItem[i].FileName;

                arrFiles.Add(sFileName);

            }

            return arrFiles;

        }


        /// <summary>
        /// For each averaging specification in ARR_AVE_LIST, it averages the listed dat files into
        /// one output file, keeps the result in ARR_DAT_AVERAGE and registers the output with the
        /// plot control.
        /// </summary>
        private bool fDatAverage(object sender, DoWorkEventArgs e)
        {

            bool fRet = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sMsg = "";
            string sLogMsg = "";

            List<string> arrWriteMsg = new List<string>();
            List<clsPlotParam> ARR_PARAM = new List<clsPlotParam>();

            arrWriteMsg.Clear();
            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> DatAverage Start";
            Console.WriteLine(sLogMsg);

            if (!fChkRunProcCancel(bw, e)) return fRet;

            // [max] carries the specification count, which matches the final progress value.
            sMsg = "[max]" + ARR_AVE_LIST.Count.ToString() +
                "\t[cap]DatFile Averaging...\t[vis]";

            bw.ReportProgress(0, sMsg);

            // Resets the dat-averaging state before the first specification is processed.
            CLS_SETUP.CLS_DATSUB.initDatAverage();

            for (int i = 0; i < ARR_AVE_LIST.Count; i++)
            {
                clsImgAggrPrj.clsDatAverage clsAve =
                    new clsImgAggrPrj.clsDatAverage();

                // The output name is chkPathEnd(sOutput) followed by sName and the first entry of
                // SAVE_FILE_EXTENSION.
                clsAve.sOutputName =
                    CLS_COMMON.chkPathEnd(ARR_AVE_LIST[i].sOutput) +
                    ARR_AVE_LIST[i].sName +
                    CLS_SETUP.SAVE_FILE_EXTENSION[0];


                //DatFileList取得
                List<string> arrFiles = fGetDatAveFileList(ARR_AVE_LIST[i]);


                // Fills clsAve from the listed files. Its output must be written successfully
                // before the result is kept.
                CLS_SETUP.CLS_DATSUB.setAveDatFile(arrFiles, ref clsAve);


                //アベレージング開始時間(ログの開始時間)
                string sSTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                // A single failed write cancels the job, leaving the later specifications
                // unprocessed.
                if (!CLS_SETUP.CLS_DATSUB.outputDatAverageData(clsAve, sSTime))
                {
                    e.Cancel = true;
                    return fRet;
                }

                //結果リストに保持             
                CLS_SETUP.CLS_DATSUB.ARR_DAT_AVERAGE.Add(clsAve);


                //plot確認
                string sNo = "";
                string sExp = "";
                // The same plot steps as in image averaging, applied to this output file.
                uclPlt.setPlotFile(clsAve.sOutputName, ref ARR_PARAM, ref sNo, ref sExp);
                if (sExp.Length > 0)
                {
                    uclPlt.initPlotData();
                }

                if (ARR_PARAM.Count > 0)
                {
                    uclPlt.setPlotDataParam(ARR_PARAM);
                }

                if (uclPlt.PLOT_EXCERPT > 0)
                {
                    uclPlt.setPlotEx();
                }


                // Cancellation is checked after each file has been written, so a cancel request
                // takes effect only once the current specification is finished.
                if (!fChkRunProcCancel(bw, e)) return fRet;

                sMsg = "[cap]DatFile Averaging...";
                // Reports i after item i is finished, so the last value reported inside the loop
                // is Count-1. The final report then sends Count.
                bw.ReportProgress(i, sMsg);

            }

            sMsg = "[cap]All Complete!";
            bw.ReportProgress(ARR_AVE_LIST.Count, sMsg);

            System.Threading.Thread.Sleep(250);


            fRet = true;
            return fRet;
        }

        /// <summary>
        /// Loads the background file and, in PSV mode, the cell file. It then subtracts them from
        /// each sample in SUBTRACTION_DATA and writes one output file per sample. Samples whose row
        /// count does not match are recorded in ARR_SUBTRACTION_SMPL_ERR instead of stopping the
        /// run.
        /// </summary>
        private bool fSubtractSample(object sender, DoWorkEventArgs e)
        {

            bool fRet = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sMsg = "";
            string sLogMsg = "";

            List<string> arrWriteMsg = new List<string>();
            List<clsPlotParam> ARR_PARAM = new List<clsPlotParam>();

            arrWriteMsg.Clear();
            sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> Subtraction Start";
            Console.WriteLine(sLogMsg);

            if (!fChkRunProcCancel(bw, e)) return fRet;

            sMsg = "[cap]BackgroundFile Loading...";
            bw.ReportProgress(0, sMsg);
            CLS_SETUP.CLS_DATSUB.SUBTRACT_BACKGROUND_FILE.Clear();
            // The background file is required, so a failed load cancels the job before any sample
            // is processed.
            if (!CLS_SETUP.CLS_DATSUB.SUBTRACT_BACKGROUND_FILE.loadDatFile(SUBTRACTION_DATA.sBackFile))
            {
                e.Cancel = true;
                return fRet;
            }


            // The cell file is loaded only when bPsv is set, and only then is it checked against
            // each sample below.
            if (SUBTRACTION_DATA.bPsv)
            {
                sMsg = "[cap]CellFile Loading...";
                bw.ReportProgress(0, sMsg);
                CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.Clear();
                if (!CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.loadDatFile(SUBTRACTION_DATA.sCellFile))
                {
                    e.Cancel = true;
                    return fRet;
                }
            }


            sMsg = "[max]" + SUBTRACTION_DATA.arrSample.Count.ToString() +
                "\t[cap]Subtracting...\t[vis]";

            bw.ReportProgress(0, sMsg);

            // Both result lists are emptied so that they describe only this run.
            CLS_SETUP.CLS_DATSUB.ARR_SUBTRACT_RESULT.Clear();
            ARR_SUBTRACTION_SMPL_ERR.Clear();
            for (int i = 0; i < SUBTRACTION_DATA.arrSample.Count; i++)
            {

                clsImgAggrPrj.clsDatFile clsSmpl = new clsImgAggrPrj.clsDatFile();
                // Each result record copies the shared multipliers and PSV settings, plus the
                // sample's own output name, concentration and multiplier.
                clsImgAggrPrj.clsSubtractResult clsRslt = new clsImgAggrPrj.clsSubtractResult();
                string sSTime = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                clsRslt.sBackground = SUBTRACTION_DATA.sBackFile;
                clsRslt.dBkMulti = SUBTRACTION_DATA.dBkMulti;
                clsRslt.sCell = SUBTRACTION_DATA.sCellFile;
                clsRslt.dCellMulti = SUBTRACTION_DATA.dCellMulti;
                clsRslt.sOutput = SUBTRACTION_DATA.arrSample[i].sOutput;
                clsRslt.bPsv = SUBTRACTION_DATA.bPsv;
                clsRslt.dPsv = SUBTRACTION_DATA.dPsv;
                clsRslt.dConc = SUBTRACTION_DATA.arrSample[i].dConc;
                clsRslt.dMulti = SUBTRACTION_DATA.arrSample[i].dMulti;
                clsRslt.cFile = new clsImgAggrPrj.clsDatFile();

                if (!fChkRunProcCancel(bw, e)) return fRet;

                sMsg = "[cap]Subtracting...";
                bw.ReportProgress(i, sMsg);

                if (!clsSmpl.loadDatFile(SUBTRACTION_DATA.arrSample[i].sFile))
                {
                    e.Cancel = true;
                    return fRet;
                }

                // A sample is subtracted only when its row count equals the background's count
                // and, in PSV mode, also the cell file's count.
                bool bColOk = true;

                if (CLS_SETUP.CLS_DATSUB.SUBTRACT_BACKGROUND_FILE.arrData.Count !=
                        clsSmpl.arrData.Count)
                {
                    bColOk = false;
                }

                // When bPsv is false, the cell file's row count is ignored.
                if (clsRslt.bPsv &&
                    CLS_SETUP.CLS_DATSUB.SUBTRACT_CELL_FILE.arrData.Count !=
                    clsSmpl.arrData.Count)
                {
                    bColOk = false;
                }

                if (bColOk)
                {
                    if (!CLS_SETUP.CLS_DATSUB.subtractSample(clsSmpl, ref clsRslt))
                    {
                        e.Cancel = true;
                        return fRet;
                    }

                    //Output
                    if (!CLS_SETUP.CLS_DATSUB.outputSubtractData(clsRslt, sSTime))
                    {
                        e.Cancel = true;
                        return fRet;
                    }

                    CLS_SETUP.CLS_DATSUB.ARR_SUBTRACT_RESULT.Add(clsRslt);


                    //plot確認
                    string sNo = "";
                    string sExp = "";
                    uclPlt.setPlotFile(clsRslt.sOutput, ref ARR_PARAM, ref sNo, ref sExp);
                    if (sExp.Length > 0)
                    {
                        uclPlt.initPlotData();
                    }

                    if (ARR_PARAM.Count > 0)
                    {
                        uclPlt.setPlotDataParam(ARR_PARAM);
                    }

                    if (uclPlt.PLOT_EXCERPT > 0)
                    {
                        uclPlt.setPlotEx();
                    }
                }
                else
                {
                    // A row-count mismatch skips only this sample and records its file name. Load,
                    // subtract and output failures, by contrast, cancel the whole job.
                    ARR_SUBTRACTION_SMPL_ERR.Add(clsSmpl.sFileName);
                }
            }


            sMsg = "[cap]All Complete!";
            bw.ReportProgress(SUBTRACTION_DATA.arrSample.Count, sMsg);

            System.Threading.Thread.Sleep(250);


            fRet = true;
            return fRet;
        }

        /// <summary>
        /// Returns true to continue. When cancellation is pending, it sets e.Cancel and returns
        /// false, and callers then return at once.
        /// </summary>
        private bool fChkRunProcCancel(BackgroundWorker bw, DoWorkEventArgs e)
        {
            bool fRet = false;
            if (bw.CancellationPending)
            {
                //「Cancel」が押された場合
                e.Cancel = true;
            }
            else
            {
                fRet = true;
            }

            return fRet;
        }

        private void fSetFileWatcher(bool start)
        {

            //FileWatcherの仕様変更により監視停止
        }

        /// <summary>
        /// Every message is printed to the console, but it is written to the log only when LOG_MODE
        /// is on.
        /// </summary>
        private void fLinkageErrorHandling(string[] sErrs)
        {

            for (int i = 0; i < sErrs.Length; i++)
            {
                Console.WriteLine(sErrs[i]);
            }

            if (CLS_LOG.LOG_MODE)
            {
                CLS_LOG.Write(sErrs, true);
            }
        }

        /// <summary>
        /// Linkage chain: run the automatic average, then, for sample data only, the subtraction
        /// and the analysis, and finally close the form.
        /// </summary>
        private void fLinkageAutorun()
        {

            List<String> log = new List<string>();
            log.Clear();

            string sErr = "";

            // A result of 1 is the only value treated as success. Any other value logs the error
            // and returns without closing the form.
            int iProc = CLS_AUTO.procAutoAve();

            if (iProc == 1)
            {

                // For background data, outputLog is called with the empty log list. Background
                // data then passes the Sample check below, so it goes straight to Close.
                if (CLS_AUTO.DataType.Equals(emDataType.Background))
                {
                    //background計測成功
                    CLS_AUTO.outputLog(log.ToArray());
                }

            }
            else
            {
                sErr = "Linkage Average Error.";
                log.Add(sErr);
                CLS_AUTO.outputLog(log.ToArray());
                return;
            }


            // The analysis runs only for sample data and only when procAutoSubtract returns true.
            if ((CLS_AUTO.DataType.Equals(emDataType.Sample)) &&
                (CLS_AUTO.procAutoSubtract()))
            {

                CLS_AUTO.procAutoAnalysis();
            }

            // Reached after any successful average, whether or not the subtraction or analysis
            // ran.
            Close();
        }
    }
}
