/*
 * Runs the averaging stage of the main form on a BackgroundWorker, reporting progress through
 * tagged strings. SetCategorySample builds the list of sample categories, funcMakeCoordinate fills
 * the shared CLS_SETUP.ARR_COORDINATE with one ring of pixel points per radius step, and
 * funcAggregateDark optionally builds a dark-frame aggregate. funcAveragingIndiv and
 * funcAveragingCollect then hand each process unit, its category from m_arrCategorySample by
 * position, and a dark aggregate to clsAveragingFunc. Error items and processed unit names from
 * all units collect in _arrErrItems and _arrProcessedPlot, guarded by _syncLock where units run in
 * parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using clsImgAggrPrj;

using WF = System.Windows.Forms;

namespace SAngler
{
  // *****************************************************
  //
  //   SAngler
  //
  // *****************************************************
  public partial class fmMain : clsInvisibleForm   //Form
  {
    /// <summary>
    /// Builds one sample category per process unit. Each category records the averaging counter
    /// file and the file list of its unit, and gets its channel count from m_cCategoryData.
    /// </summary>
    private void SetCategorySample()
    {
      // A new list on each call, so categories from an earlier run are not carried over.
      m_arrCategorySample = new List<clsCategoryDataInfo>();

      if(IsHdfData)
      {
        string sHdfFile = "";
        string sHdfDataSets = "";
        Int32 iHdfIndex = -1;
        // ProcessUnit毎のデータを調べてファイル名、データセット、インデックスを確認する
        for(Int32 i = 0; i < _ProcessUnit.EigerProcessUnit.Length; i++)
        {
          // 雑にチェック
          if((_ProcessUnit.EigerProcessUnit[i].ProcessUnit & (int)emProcessUnit.Individual) <= 0)
          {
            // Units without the Individual bit set get no category.
            continue;
          }
          // Only units naming exactly one file, one dataset and one index qualify. Skipped units
          // leave no entry, so positions in m_arrCategorySample count qualifying units only.
          if(_ProcessUnit.EigerProcessUnit[i].Order.Files.Length != 1)
          {
            continue;
          }
          if(_ProcessUnit.EigerProcessUnit[i].Order.Files[0].Datalists.Length != 1)
          {
            continue;
          }
          if(_ProcessUnit.EigerProcessUnit[i].Order.Files[0].Datalists[0].Indexes.Length != 1)
          {
            continue;
          }
          sHdfFile = _ProcessUnit.EigerProcessUnit[i].Order.Files[0].File;
          sHdfDataSets = _ProcessUnit.EigerProcessUnit[i].Order.Files[0].Datalists[0].Datalist;
          iHdfIndex = _ProcessUnit.EigerProcessUnit[i].Order.Files[0].Datalists[0].Indexes[0];

          // hdf5ファイル名とデータセットは\t区切り 
          // 処理単位での指定は基本的にはファイル名で指定した場合でも何かしらのデータセットが定義されているはず

          Debug.Assert(m_arrCounterFile.Count > 0);

          // Tab-joined key, e.g. file "scan.h5", dataset "data" and index 3 give
          // "scan.h5\tdata\t3".
          string sFile = string.Format("{0}\t{1}\t{2}", sHdfFile, sHdfDataSets, iHdfIndex);

          string counterNo = "";
          // CounterNo is the 1-based, two-digit position of the averaging counter file in
          // m_arrCounterFile: the third entry gives "03" and the twelfth gives "12". If the file
          // is not found, it stays "".
          for(Int32 n = 0; n < m_arrCounterFile.Count; n++)
          {
            if(m_stAveragingInfo.CounterFile.Equals(m_arrCounterFile[n]))
            {
              counterNo = string.Format("{0:00}", ( n + 1 ));
              break;
            }
          }

          // ファイル分類関係データの初期化
          clsCategoryDataInfo CategorySample = new clsCategoryDataInfo(null);

          CategorySample.Category = emFileCategory.Sample;
          CategorySample.CounterNo = counterNo;
          CategorySample.CounterFile = m_stAveragingInfo.CounterFile;
          CategorySample.SetFile(new string[] { sFile });
          // SetChCount returns the category that replaces the local one.
          CategorySample = m_cCategoryData.SetChCount(CategorySample, IsHdfData);

          m_arrCategorySample.Add(CategorySample);
        }
      }
      else
      {
        // MA_5
        for(Int32 i = 0; i < _ProcessUnit.GetProcessUnitNumIndex(); i++)
        {
          // Individual units are added first, so category i pairs with ProcessUnitIndiv[i], the
          // pairing funcAveragingIndiv relies on.
          string counterNo = "";
          for(Int32 n = 0; n < m_arrCounterFile.Count; n++)
          {
            if(m_stAveragingInfo.CounterFile.Equals(m_arrCounterFile[n]))
            {
              counterNo = string.Format("{0:00}", ( n + 1 ));
              break;
            }
          }
          // ファイル分類関係データの初期化
          clsCategoryDataInfo CategorySample = new clsCategoryDataInfo(null);

          CategorySample.Category = emFileCategory.Sample;
          CategorySample.CounterNo = counterNo;
          CategorySample.CounterFile = m_stAveragingInfo.CounterFile;
          CategorySample.SetFile(_ProcessUnit.ProcessUnitIndiv[i].Files);
          CategorySample = m_cCategoryData.SetChCount(CategorySample, IsHdfData);

          m_arrCategorySample.Add(CategorySample);
        }

        // MA_5
        for(Int32 i = 0; i < _ProcessUnit.GetProcessUnitNumCollect(); i++)
        {
          // Collected units follow the individual ones. funcAveragingCollect reads arCategory[i +
          // iStartIndex], so iStartIndex has to equal the number of individual entries: with 4 of
          // them, collected unit 0 is at position 4.
          string counterNo = "";
          for(Int32 n = 0; n < m_arrCounterFile.Count; n++)
          {
            if(m_stAveragingInfo.CounterFile.Equals(m_arrCounterFile[n]))
            {
              counterNo = string.Format("{0:00}", ( n + 1 ));
              break;
            }
          }
          // ファイル分類関係データの初期化
          clsCategoryDataInfo CategorySample = new clsCategoryDataInfo(null);

          CategorySample.Category = emFileCategory.Sample;
          CategorySample.CounterNo = counterNo;
          CategorySample.CounterFile = m_stAveragingInfo.CounterFile;
          CategorySample.SetFile(_ProcessUnit.ProcessUnitCollect[i].Files);
          CategorySample = m_cCategoryData.SetChCount(CategorySample, IsHdfData);

          m_arrCategorySample.Add(CategorySample);
        }
      }
    }

    /// <summary>
    /// Returns a new array holding the same elements as arrSampleCh, in the same order and with the
    /// same length.
    /// </summary>
    private stChCount[] GetNormFactorToFile(stChCount[] arrSampleCh, double dMultiplier, double dSampleThickness)
    {
      // 規格化
      stChCount[] ret = new stChCount[arrSampleCh.Length];
      Array.Copy(arrSampleCh, ret, arrSampleCh.Length);

      return ret;
    }

    /// <summary>
    /// Gets the points of ring iIndex, whose radius is (iIndex + 1) * dPixPitch. Index 0 is one
    /// pitch out from the center, not radius zero, so a pitch of 2.5 gives radii 2.5, 5.0, 7.5 and
    /// so on.
    /// </summary>
    private Point[] GetOneCoordinates(
      clsSlopeCoordinate cSlope, int iIndex,
      int iWidth, int iHeight, double dPixPitch)
    {
      Point[] arPoints = null;

      CLS_SETUP.CLS_IMG_OPE.GetAllCoordinatesCircle(cSlope, iWidth, iHeight, (iIndex + 1) * dPixPitch,
          ref arPoints);
      return arPoints;
    }

    /// <summary>
    /// Computes the same ring as GetOneCoordinates but stores a fresh copy in retCoord[iIndex].
    /// Each call writes only its own slot, and retCoord must be longer than iIndex.
    /// </summary>
    private void ParallelCoordinate(
      clsSlopeCoordinate cSlope, int iIndex,
      int iWidth, int iHeight, double dPixPitch,
      ref Point[][] retCoord)
    {
      Point[] arPoints = null;

      CLS_SETUP.CLS_IMG_OPE.GetAllCoordinatesCircle(cSlope, iWidth, iHeight, (iIndex + 1) * dPixPitch,
          ref arPoints);
      retCoord[iIndex] = new Point[arPoints.Length];
      Array.Copy(arPoints, retCoord[iIndex], arPoints.Length);
    }

    /// <summary>
    /// 座標計算
    /// </summary> 
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <param name="stNowParam"></param>
    /// <returns></returns>
    private bool funcMakeCoordinate(object sender, DoWorkEventArgs e, stCalibrationParam stNowParam)
    {
      // Returns false when checkRunProcCancel reports a stop or ring computation throws, and true
      // otherwise. It also returns true when CheckAggPrcParam rejects stNowParam, in which case
      // ARR_COORDINATE is not touched.
      bool bRet = false;

      BackgroundWorker bw = (BackgroundWorker)sender;
      string sSend = "";
      string sLog = "";

      // 計測スタート
      Stopwatch sw = new Stopwatch();
      sw.Start();

      //***************************************
      // STEP.1 : 半径指定、中心がずれる分だけ多く、軸方向に余分に取る
      //***************************************
      sSend = "<cap>Preparing[Distance]...\t<notvis>";
      bw.ReportProgress(0, sSend);

      long edge =
          CLS_SETUP.CLS_IMG_OPE.GetCenterEdge(
              CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
              CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y,
              CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth,
              CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight);
      // Edge distance divided by the pixel pitch and floored gives the ring count. Edge 1000 with
      // pitch 2.5 gives 400 rings, with radii 2.5 to 1000; pitch 3 gives floor(333.3) = 333.
      edge = (long)Math.Floor(edge / m_stAveragingInfo.PixPitch);
      int end = (int)( edge );

      if(!clsGuiUtil.checkRunProcCancel(bw, e))
      {
        return bRet;
      }

      sLog = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " Range:" + "0-" + edge.ToString();
      sLog = " - Range: 0-" + edge.ToString();

      CLS_LOG.WriteOneLine(sLog, true);

      //***************************************
      // STEP.2 : 座標計算開始
      //***************************************
      sSend = "<cap>Complete[Distance].\t<notvis>";
      bw.ReportProgress(0, sSend);

      double dAngleH = 0.0;
      double dAngleV = 0.0;

      double outputThickness = 0.0;
      double outputWidth = 0.0;
      double outputHeight = 0.0;

      if(CheckAggPrcParam(stNowParam))
      {
        // The <max> tag sets edge as the progress maximum, and each ring later reports ii + 1, so
        // the bar reaches edge on the last ring.
        sSend = string.Format("<max>{0}\t<cap>Preparing[Coordinate]...\t<vis>\t<parcent>", edge);
        bw.ReportProgress(0, sSend);

        CLS_LOG.WriteOneLine("-->> Preparing[Coordinate] Start.", true);

        // The shared list is reset before computing, so a cancelled or failed run leaves it empty
        // rather than holding rings from a previous run.
        CLS_SETUP.ARR_COORDINATE = null;
        CLS_SETUP.ARR_COORDINATE = new List<Point[]>();

        dAngleH = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
        dAngleV = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;

        double dRadH = clsSettingUtil.getRadianFromDegree(dAngleH);
        double dRadV = clsSettingUtil.getRadianFromDegree(dAngleV);

        // Distance and pixel sizes from the config are scaled by 10^7 before going to
        // clsSlopeCoordinate. Center, pitch and the slope angles in degrees go with them.
        outputThickness = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance * Math.Pow(10, 7);
        outputWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth * Math.Pow(10, 7);
        outputHeight = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight * Math.Pow(10, 7);

        clsSlopeCoordinate cSlope = new clsSlopeCoordinate(
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center,
            outputThickness,
            outputWidth,
            outputHeight,
          m_stAveragingInfo.PixPitch,
          dAngleH, dAngleV);

        // One slot per ring. The array is sized by edge, and the loop runs to end, which holds the
        // same value.
        Point[][] arrPointsMultiArray = new Point[edge][];

        try
        {
          // Parallelでやる必要なし
          int itmpEnd = end;
          for(Int32 i = 0; i < itmpEnd; i++)
          {
            // Cancellation is checked before every ring, so a stop returns false with
            // ARR_COORDINATE still the empty list.
            if(!clsGuiUtil.checkRunProcCancel(bw, e))
            {
              return bRet;
            }

            int ii = i;
            arrPointsMultiArray[ii] = GetOneCoordinates(cSlope, ii, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, (int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight, m_stAveragingInfo.PixPitch);

            Int32 iProgressVal = (Int32)Math.Round(( ( ( (double)i + 1 ) / (double)end ) * 100 ), 0, MidpointRounding.AwayFromZero);
            sSend = "<cap>Preparing[Coordinate]...\t<vis>\t<percent>";
            bw.ReportProgress(ii + 1, sSend);
          }
          // The shared list is filled only after all rings succeed. An exception returns false and
          // leaves it empty.
          CLS_SETUP.ARR_COORDINATE = new List<Point[]>(arrPointsMultiArray);
        }
        catch(Exception Exc)
        {
          Console.WriteLine(Exc.Message + "\r\n" + Exc.StackTrace);
          return bRet;
        }

        CLS_LOG.WriteOneLine("<<-- Preparing[Coordinate] End.", true);
      }
      sSend = "<cap>Preparing[Coordinate]...\t<vis>\t<parcent>";
      // This final report sets progress to edge whether or not rings were computed.
      bw.ReportProgress((int)edge, sSend);

      sLog = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " GetCoordinate: " + edge.ToString();

      // 停止
      sw.Stop();

      if(m_bDebug)
      {
        // Elapsed milliseconds shown as seconds, e.g. 1530 ms prints as 1.53 s.
        string sMessage = string.Format("--- Coordinate: {0} s", sw.ElapsedMilliseconds / 1000.0);
        CLS_LOG.HandleMessage(sMessage, false, true, m_bDebug);
      }
      sw = null;

      sSend = "<cap>Complete[Coordinate].\t<vis>\t<parcent>";
      bw.ReportProgress(0, sSend);

      bRet = true;
      return bRet;
    }

    /// <summary>
    /// Darkファイル取得
    /// </summary> 
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <param name="retDark"></param>
    /// <returns></returns>
    private bool funcAggregateDark(object sender, DoWorkEventArgs e, ref clsImgAggr retDark)
    {
      bool bRet = false;

      BackgroundWorker bw = (BackgroundWorker)sender;
      string sSend = "";
      string sMessage = "";
      List<string> retarrMessage = new List<string>();

      clsDebugOutput clsDbgOut = null;
      // A null retDark means no dark data. When SubtractDark is off, the method returns true with
      // retDark still null.
      retDark = null;

      //*************************************************
      // Darkファイルの Group / Dataset 情報を取得
      //  1.1 データ情報の取得
      //*************************************************
      if(m_stAveragingInfo.SubtractDark)
      {
        if(!clsGuiUtil.checkRunProcCancel(bw, e))
        {
          return bRet;
        }

        retarrMessage.Clear();
        sSend = "<cap>Dark File Averaging...\t<notvis>";
        bw.ReportProgress(0, sSend);

        // The dark pass gets a null dark aggregate and a false parallel flag. Only DarkUnit is set
        // before MakeDarkAggrData runs.
        clsAveragingFunc clsProc = new clsAveragingFunc(
            CLS_SETUP, CLS_LOG, _AutorunProcess, m_cCategoryData, m_stAveragingInfo, null,
            APPLICATION, VERSION, _iTotalLogicalProcessor, false, m_bDebug);

        clsProc.DarkUnit = _ProcessUnit.DarkUnit;

        if(!clsProc.MakeDarkAggrData())
        {
          return bRet;
        }
        // The caller receives a Clone of DarkAggr rather than clsProc's own object, and clsProc is
        // then dropped.
        retDark = clsProc.DarkAggr.Clone();
        clsProc = null;

        sSend = "<cap>Dark File Averaging...\t<notvis>";
        bw.ReportProgress(0, sSend);

        sMessage = "Dark File Averaging ...OK.";
        retarrMessage.Add(sMessage);

        //  暗視野像作成のヒストグラム作成(lock)
        if(clsDbgOut != null)
        {
          clsDbgOut.Close();
          clsDbgOut.Dispose();
          clsDbgOut = null;
        }

        // The message reaches the log only when the dark aggregate was built.
        CLS_LOG.Write(retarrMessage.ToArray(), true);
      }

      bRet = true;
      return bRet;
    }

    /// <summary>
    /// 実行カタログ指定された出力、記録処理
    /// </summary>
    /// <param name="iIndex">処理対象インデックス</param>
    /// <param name="stAveProc">平均処理単位</param>
    /// <param name="cDark">Darkデータ</param>
    /// <param name="cSample">サンプルのファイル分類関係データ</param>
    /// <param name="bParallel">並列実行の場合True</param>
    private bool parallelAverage(
        int iIndex, stAveragingProcess stAveProc, clsImgAggr cDark, clsCategoryDataInfo cSample, bool bParallel
        )
    {
      // Averages one process unit with its own clsAveragingFunc, so concurrent calls share only
      // _arrErrItems, which is locked. Any exception is swallowed and gives false, and in that
      // case the unit's log lines are not written.
      bool bRet = false;

      try
      {
        List<clsPlotParam> arrPlotParam = new List<clsPlotParam>();

        // NewInstance
        clsAveragingFunc clsProc = new clsAveragingFunc(CLS_SETUP, CLS_LOG, _AutorunProcess, m_cCategoryData, m_stAveragingInfo, cDark,
                  APPLICATION, VERSION, _iTotalLogicalProcessor, bParallel, m_bDebug);

        // AveUnit and DarkUnit must be set before AveragingProcess runs.
        clsProc.AveUnit = stAveProc;
        clsProc.DarkUnit = _ProcessUnit.DarkUnit;

        bool bPlot = false;

        List<string> arrLog = new List<string>();


        stErrItem[] arrErrItems = null;

        if(clsProc.AveragingProcess(cSample, bParallel, ref arrLog, ref arrErrItems))
        {
          if(arrErrItems != null && arrErrItems.Length > 0)
          {
            // Calls from funcAveragingIndiv's Parallel.For reach here at the same time, so the
            // shared error list is changed only under _syncLock.
            lock(_syncLock)
            {
              for(int i = 0; i< arrErrItems.Length; i++)
              {
                // Errors are merged by File. With "a" already present and "a" and "b" incoming,
                // only "b" is appended. A repeated incoming File is also added once, because each
                // addition is seen by the next check.
                var matchingItems = _arrErrItems
                  .Select((item, index) => new { item, index })
                  .Where(x => x.item.File == arrErrItems[i].File)
                  .Select(x => x.index)
                  .ToList();

                int indexOf = -1; 
                if(matchingItems.Count == 0)
                {
                  // 一致する項目がなかった場合の処理
                  indexOf = -1;
                }
                else if(matchingItems[0] < 0)
                {
                  indexOf = -1;
                }
                else
                {
                  // 一致する項目があった場合の処理
                  indexOf = matchingItems[0];
                }

                if(indexOf < 0)
                {
                  _arrErrItems.Add(arrErrItems[i]);
                }
              }
            }
          }

          bPlot = true;

          // The image aggregate is disposed only on success. A failed unit keeps bPlot false.
          clsProc.ImgAggr.Dispose();
          clsProc = null;

          bRet = true;
        }
        else
        {
          bRet = false;
        }

        // In autorun mode, the first file of a successful Individual unit is recorded in
        // AUTORUN_PRCED_FILE and marked processed. Otherwise m_arrAutoAveFile is cleared after
        // every unit, whatever the outcome.
        if(CLS_SETUP.AUTORUN_ON)
        {
          //autorunモードのとき、実行したファイルはListViewから削除する
          if(bPlot)
          {
            if(stAveProc.Unit.Equals(emProcessUnit.Individual) && stAveProc.Files.Length > 0)
            {
              CLS_SETUP.AUTORUN_PRCED_FILE.Add(stAveProc.Files[0]);

              _ProcessUnit.SetProcessedFile(stAveProc.Files[0]);
            }
          }
        }
        else
        {
          m_arrAutoAveFile.Clear();
        }

        CLS_LOG.HandleMessage(arrLog.ToArray(), false, true, m_bDebug);
      }
      catch(Exception)
      {
      }
      return bRet;
    }

    /// <summary>
    /// 実行カタログ指定された個別ファイル出力、記録処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <returns></returns> 
    private bool funcAveragingIndiv(object sender, DoWorkEventArgs e, int iStartIndex, clsImgAggr cDarkArr)
    {
      // bRet becomes false only on cancellation. A unit that fails simply is not added to
      // _arrProcessedPlot.
      bool bRet = true;

      BackgroundWorker bw = (BackgroundWorker)sender;
      string sSend = "";
      string sFileCategory = "";
      List<string> arrLog = new List<string>();

      // Individual
      stAveragingProcess[] arrProcess = null;
      arrProcess = _ProcessUnit.ProcessUnitIndiv;
      sFileCategory = "Individual";

      int end = arrProcess.Length;

      // arCategory[i] is paired with arrProcess[i], which depends on SetCategorySample putting
      // individual units first.
      clsCategoryDataInfo[] arCategory = m_arrCategorySample.ToArray();
      List<clsPlotParam> arrPlotParam = new List<clsPlotParam>();
      SynchronizationContext context = SynchronizationContext.Current;

      int counter = 0;
      sSend = "<max>" + end.ToString() + "\t<cap>Averaging " + sFileCategory + "...\t<vis>";
      bw.ReportProgress(0, sSend);

      // A MaxParallelism above 1 caps the degree of parallelism and 0 sets -1, which means no
      // limit. A value of 1 or a negative value runs the units one after another.
      if(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism > 1 || CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism == 0)
      {
        ParallelOptions para = new ParallelOptions();
        if(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism > 1)
        {
          para.MaxDegreeOfParallelism = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism;
        }
        else if(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism == 0)
        {
          // Automatic setting
          para.MaxDegreeOfParallelism = -1;
        }
        clsThreadInfoUtil.GetStrThreadPoolInfo(clsThreadInfoUtil.GetThreadPoolInfo());

        Parallel.For(0, end, para, (i, loopState) =>
        {
          stAveragingProcess tmp = arrProcess[i];
          bool b = parallelAverage(i, arrProcess[i], cDarkArr, arCategory[i], false);
          if(b)
          {
            lock(_syncLock)
            {
              // Several loop bodies add processed names at once, so the list is changed under
              // _syncLock.
              _arrProcessedPlot.Add(arrProcess[i].ProcessName);
            }
          }
          if(!clsGuiUtil.checkRunProcCancel(bw, e))
          {
            bRet = false;
            // Break stops iterations with higher indexes from starting, while lower ones not yet
            // run may still run.
            loopState.Break();
            sSend = "<cap>Interrupted...\t<vis>";
            return;
          }
          bw.ReportProgress(++counter, sSend);
        });
      }
      else
      {
        // In the sequential path a stop returns at once, before the sort and SetProcessedFile
        // below.
        for(int i = 0; i < end; i++)
        {
          if(!clsGuiUtil.checkRunProcCancel(bw, e))
          {
            bRet = false;
            return bRet;
          }
          stAveragingProcess tmp = arrProcess[i];
          if(parallelAverage(i, arrProcess[i], cDarkArr, arCategory[i], false))
          {
            _arrProcessedPlot.Add(arrProcess[i].ProcessName);
          }
          sSend = "<cap>Averaging " + sFileCategory + "...\t<vis>";
          bw.ReportProgress(i, sSend);
        } //End of For
      }

      //Plot表示対象ファイルソート
      string[] processedPlot = _arrProcessedPlot.ToArray();
      // In the parallel path units finish in any order, so names are sorted before being passed to
      // SetProcessedFile.
      Array.Sort<string>(processedPlot, new clsImgAggrPrj.LogicalStringComparer());
      _arrProcessedPlot = new List<string>(processedPlot);
      _ProcessUnit.SetProcessedFile(_arrProcessedPlot.ToArray());

      return bRet;
    }

    /// <summary>
    /// 実行カタログ指定された全ファイルを
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <param name="iStartIndex"></param>
    /// <param name="cDarkArr"></param>
    /// <returns></returns>
    private bool funcAveragingCollect(object sender, DoWorkEventArgs e, int iStartIndex, clsImgAggr cDarkArr)
    {
      bool bRet = false;

      BackgroundWorker bw = (BackgroundWorker)sender;
      string sSend = "";
      string sMessage = "";
      string sFileCategory = "";
      List<string> arrLog = new List<string>();

      // All Composite
      stAveragingProcess[] arrProcess = null;
      arrProcess = _ProcessUnit.ProcessUnitCollect;
      sFileCategory = "All";

      int end = arrProcess.Length;

      // bIsMultiProcess is false only when MaxParallelism is 0. It is passed to clsAveragingFunc,
      // while AveragingProcess itself is always called with true.
      bool bIsMultiProcess = true;
      if(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism == 0)
      {
        bIsMultiProcess = false;
      }

      clsCategoryDataInfo[] arCategory = m_arrCategorySample.ToArray();
      List<clsPlotParam> arrPlotParam = new List<clsPlotParam>();

      sSend = "<max>" + end.ToString() + "\t<cap>Averaging " + sFileCategory + "...\t<vis>";
      bw.ReportProgress(0, sSend);

      // 並列処理不可。処理ごとに多くのメモリを確保している。
      for(int i = 0; i < end; i++)
      {
        // A stop returns false before the next unit starts.
        if(!clsGuiUtil.checkRunProcCancel(bw, e))
        {
          return bRet;
        }

        arrLog.Clear();
        sSend = "<cap>Averaging " + sFileCategory + "...\t<vis>";
        bw.ReportProgress(i, sSend);
        sMessage = "Averaging " + sFileCategory + " [" + arrProcess[i].ProcessName + "]";

        stAveragingProcess stProcTmp = arrProcess[i];

        //i + iStartIndex => 最後が１個で他が複数個の場合, +1ずれてしまうためそのための修正
        clsAveragingFunc clsProc = new clsAveragingFunc(
            CLS_SETUP, CLS_LOG, _AutorunProcess, m_cCategoryData, m_stAveragingInfo,
            cDarkArr,
            APPLICATION, VERSION, _iTotalLogicalProcessor, bIsMultiProcess, m_bDebug);

        clsProc.AveUnit = stProcTmp;
        clsProc.DarkUnit = _ProcessUnit.DarkUnit;

        bool bPlot = false;

        List<string> arrLogErr = new List<string>();


        stErrItem[] arrErrItems = null;

        // Collected categories sit after the individual ones, hence the iStartIndex offset.
        if(clsProc.AveragingProcess(arCategory[i + iStartIndex], true, ref arrLogErr, ref arrErrItems))
        {
          arrLog.AddRange(arrLogErr.ToArray());

          bPlot = true;

          // Added without the lock because this loop runs units one at a time.
          _arrProcessedPlot.Add(stProcTmp.ProcessName);

          if(arrErrItems != null && arrErrItems.Length > 0)
          {
            lock(_syncLock)
            {
              for(int z = 0; z < arrErrItems.Length; z++)
              {
                var matchingItems = _arrErrItems
                  .Select((item, index) => new { item, index })
                  .Where(x => x.item.File == arrErrItems[z].File)
                  .Select(x => x.index)
                  .ToList();

                int indexOf = -1;
                if(matchingItems.Count == 0)
                {
                  // 一致する項目がなかった場合の処理
                  indexOf = -1;
                }
                else if(matchingItems[0] < 0)
                {
                  indexOf = -1;
                }
                else
                {
                  // 一致する項目があった場合の処理
                  indexOf = matchingItems[0];
                }
                if(indexOf < 0)
                {
                  _arrErrItems.Add(arrErrItems[z]);
                }
              }
            }
          }

          // Plot Range
          string sFileName = "";
          string sRowCount = "";
          // SetPlotFile fills arrPlotParam, sFileName and sRowCount for this unit's name. A
          // non-empty row count reinitializes the plot data, and any parameters are then applied.
          uclPlt.SetPlotFile(arrProcess[i].ProcessName, ref arrPlotParam, ref sFileName, ref sRowCount);
          if(sRowCount.Length != 0)
          {
            uclPlt.InitPlotData();
          }
          if(arrPlotParam.Count > 0)
          {
            uclPlt.SetPlotDataParam(arrPlotParam.ToArray());
          }

          // Check Excerpt
          if(uclPlt.CheckExcerptValueType(emPlotType.ImgAverage))
          {
            uclPlt.SetExcerptPlotParam();
          }

          // The message becomes, e.g., "Averaging All [run01]...OK.", or "...NG." when averaging
          // fails.
          sMessage += "...OK.";

          clsProc.ImgAggr.Dispose();
          clsProc = null;
        }
        else
        {
          sMessage += "...NG.";
          bRet = false;
        }
        arrLog.Add(sMessage);

        // The autorun handling is the same as in parallelAverage: only successful Individual units
        // record their first file.
        if(CLS_SETUP.AUTORUN_ON)
        {
          //autorunモードのとき、実行したファイルはListViewから削除する
          if(bPlot)
          {
            if(stProcTmp.Unit.Equals(emProcessUnit.Individual) && stProcTmp.Files.Length > 0)
            {
              CLS_SETUP.AUTORUN_PRCED_FILE.Add(stProcTmp.Files[0]);

              _ProcessUnit.SetProcessedFile(stProcTmp.Files[0]);
            }
          }
        }
        else
        {
          m_arrAutoAveFile.Clear();
        }
      } //End of For

      CLS_LOG.HandleMessage(arrLog.ToArray(), false, true, m_bDebug);

      bRet = true;

      return bRet;
    }

  }
}
