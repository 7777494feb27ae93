/*
 * Runs the final-reference calibration refinement on a BackgroundWorker, plus small fmMain helpers
 * around it. RefCalibrationParam starts from BEFORE_CALI_PARAM and builds one calibration circle
 * per ring in ARR_REFINE_CALI_D inside a clsRefineCalibration. It measures how far observed ring
 * points stray from theory, then runs rounds that refine centre, wavelength/distance and tilts as
 * the REFINE_CALIBRAION flags select and average the per-ring results. A round is kept only while
 * the mean dispersion does not grow by more than 100 (CompareDispersion), and the outcome goes to
 * AFTER_CALI_PARAM and ARR_PARAM_HISTORY. The other methods map grid rows to file categories, pass
 * remotely received peak values and file paths to UI controls on the UI thread, look up and
 * allocate range-list IDs (integer IDs for HDF data, three-digit text IDs otherwise), and count
 * the outputs selected in the range list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SAngler {
    /// 画面クラス
    public partial class fmMain : clsInvisibleForm {
        /// <summary>
        /// BackgroundWorkerで呼ばれるファイナルリファレンス補正計算
        /// </summary>
        /// <param name="sender">ファイナルリファレンス補正ボタン押下相当のオブジェクト</param>
        /// <param name="e">BackgroundWorker型の変数</param>
        /// <returns>処理結果（キャンセル・エラー時はfalse）</returns>
        private bool RefCalibrationParam(object sender, DoWorkEventArgs e) {
            // Stays false on every failure path; it is set true only at the end of the try block,
            // after the final parameters and the result log have been produced.
            bool rstStatus = false;
            BackgroundWorker bw = (BackgroundWorker)sender;
            string sStatus = "";
            string sOpt = "";
            string sPercent = "";
            int iTotalCnt = 0;
            List<string> arrLog = new List<string>();
            arrLog.Clear();
            string sMsg = "";
            string sInfo = "";
            string sErr = "";
            string startDateStr = clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff") + " --> Refine Start";

            // This cancellation check runs before the try block, so returning here skips the
            // finally: no final status message is reported and CLS_DEBUG is left as it is.
            if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e)) {
                return rstStatus;
            }

            // Status strings are tab-separated fields marked with tags such as <cap>, <max>, <vis>
            // and <notvis>, sent as the UserState of ReportProgress for the progress handler to
            // read.
            sStatus = "<cap>Preparing...\t<notvis>";
            bw.ReportProgress(0, sStatus);

            // cRefCali holds one calibration circle per ring, index-aligned with
            // ARR_REFINE_CALI_D; GetSurveyData fills it and CreateTheoryCircles and
            // JudgeSurveyData update it, which is why it is passed by ref.
            clsImgAggrPrj.clsRefineCalibration cRefCali = new clsImgAggrPrj.clsRefineCalibration();
            List<clsImgAggrPrj.stCalibrationParam> arrMatchCaliResult = new List<clsImgAggrPrj.stCalibrationParam>();
            clsImgAggrPrj.stCalibrationParam pstBefore, pstCurrent;
            pstBefore = new clsImgAggrPrj.stCalibrationParam();
            pstCurrent = new clsImgAggrPrj.stCalibrationParam();

            // Image size comes from the first entry of ImageObjectList. This is read before the
            // try block, so an empty list or a first entry that is not a clsImgData throws
            // straight out of this method rather than into the catch below.
            int iImageWidth = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Width;
            int iImageHeigth = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Height;

            // Mean of the configured pixel width and height, e.g. 75 and 75 give 75.0; it is
            // handed to GetSurveyData with the ring d values.
            double gwWave = (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight) / 2d;
            arrMatchCaliResult.Clear();

            double[] dCali2theta = null;
            double[] dCaliSigma2theta = new double[this.ARR_REFINE_CALI_D.Count];

            double EvCaliSigmaBef = 0d;
            double EvCaliSigma = 0d;
            double EvCaliSigmaSum = 0d;
            double dMinCaliSigma = 0d;
            bool bRevert = false;
            bool bRefineOk = false;
            double gcEvSampleNumSum = 0d;

            string sFitting = "";
            List<string> arrFittingLog = new List<string>();

            try {
                // One d value per ring, in the same order as ARR_REFINE_CALI_D, so index i here
                // and circle i in cRefCali describe the same ring.
                dCali2theta = new double[ARR_REFINE_CALI_D.Count];

                for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++) {
                    dCali2theta[i] = ARR_REFINE_CALI_D[i].d;
                }

                // 校正パラメータ探索処理
                pstBefore.D = 0.0d;
                // The search starts from the geometry in BEFORE_CALI_PARAM; only the counters and
                // reliability are zeroed.
                pstBefore.EnableDataNum = 0;
                pstBefore.N = 0;
                pstBefore.Reliability = 0.0d;
                pstBefore.Center = new PointF(this.BEFORE_CALI_PARAM.Center.X, this.BEFORE_CALI_PARAM.Center.Y);
                pstBefore.WaveLength = this.BEFORE_CALI_PARAM.WaveLength;
                pstBefore.Distance = this.BEFORE_CALI_PARAM.Distance;
                pstBefore.Horizontal = this.BEFORE_CALI_PARAM.Horizontal;
                pstBefore.Vertical = this.BEFORE_CALI_PARAM.Vertical;

                // 探索最大数を画面上の[progress max]に設定する
                int iEnableNum = 0;
                // Sent as the progress maximum in the <max> field, and reported again as the
                // progress value at the end so the bar shows full.
                int iTotalDataCount = 11;
                bool bFirstUpdate = false;
                for (int num = 0; num < 1; num++) {
                    if (bFirstUpdate) {
                        break;
                    }

                    if (num > 0) {
                        if (this.REFINE_CALIBRAION.bCenter) pstBefore.Center = new PointF(pstCurrent.Center.X, pstCurrent.Center.Y);
                        if (this.REFINE_CALIBRAION.bWaveLength) pstBefore.WaveLength = pstCurrent.WaveLength;
                        if (this.REFINE_CALIBRAION.bDistance) pstBefore.Distance = pstCurrent.Distance;
                        if (this.REFINE_CALIBRAION.bTilts) {
                            pstBefore.Horizontal = pstCurrent.Horizontal;
                            pstBefore.Vertical = pstCurrent.Vertical;
                        }

                        pstCurrent = new clsImgAggrPrj.stCalibrationParam();
                    }

                    // 理論値計算＆観測ピーク情報取得
                    if (!GetSurveyData(
                        bw, e, iImageWidth, iImageHeigth, dCali2theta, gwWave, pstBefore, num, 1,
                        ref cRefCali, ref sErr)) {
                        // A false result is turned into an exception so the catch block logs it
                        // and the method returns false.
                        rstStatus = false;
                        throw new Exception("[Data] Failed.");
                    }

                    sPercent = "<vis>\t<percent>";
                    sStatus = "<max>" + iTotalDataCount.ToString() + "\t";
                    sStatus += "<cap>Refine Parameters...";
                    sStatus += sOpt;
                    sStatus += "\t";
                    sStatus += sPercent;
                    bw.ReportProgress(0, sStatus);

                    // The pre-pass below measures each ring's dispersion with the unchanged
                    // starting parameters; their mean becomes the baseline EvCaliSigmaBef that
                    // later rounds are compared against.
                    EvCaliSigmaSum = 0d;
                    bw.ReportProgress(iTotalCnt++, sStatus);

                    // 補正前の分散算出
                    sFitting = "Action before...";
                    arrFittingLog.Clear();
                    for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                        clsImgAggrPrj.clsCalibrationCircle rCalCircle = cRefCali.getCalibrationCircle(idx);
                        rCalCircle.Center = new PointF(pstBefore.Center.X, pstBefore.Center.Y);
                        // Distance is multiplied by 10^7 before it is given to the circle, e.g.
                        // 0.25 becomes 2,500,000; every place that sets rCalCircle.Distance uses
                        // the same factor.
                        rCalCircle.Distance = pstBefore.Distance * Math.Pow(10, 7);
                        rCalCircle.Wavelength = pstBefore.WaveLength;
                        rCalCircle.SetTilts(pstBefore.Horizontal, pstBefore.Vertical);
                        // SetTwoTheta and SetDefRadius are called after centre, distance,
                        // wavelength and tilts are set, so the derived angle and radius match the
                        // new geometry.
                        rCalCircle.SetTwoTheta();
                        rCalCircle.SetDefRadius();

                        arrFittingLog.Clear();
                        arrFittingLog = rCalCircle.DebugLogDifferencePosition(sFitting);

                        double diffpos = rCalCircle.GetCircleCenterDispersion();
                        var rStRefineInfo = this.ARR_REFINE_CALI_D[idx]; // ref取得のためにいったん別変数に受ける

                        // A negative dispersion marks a ring that cannot be evaluated: it is
                        // disabled and left out of both the sum and the count.
                        if (diffpos < 0) {
                            rStRefineInfo.bEnable = false;
                        } else {
                            rStRefineInfo.bEnable = true;
                            EvCaliSigmaSum += diffpos;
                            iEnableNum++;
                        }
                        // The changed copy is put back at the same index with RemoveAt and Insert,
                        // so the list keeps its order and count.
                        this.ARR_REFINE_CALI_D.RemoveAt(idx);
                        this.ARR_REFINE_CALI_D.Insert(idx, rStRefineInfo);
                    }
                    // Mean over enabled rings only; if no ring is enabled this is 0/0 in double
                    // arithmetic and gives NaN.
                    EvCaliSigmaBef = EvCaliSigmaSum / iEnableNum;

                    // 探索実行(校正中心・距離・波長)
                    for (int iBeg = 0; iBeg < 5; iBeg++) {
                        if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e)) {
                            rstStatus = false;
                            throw new Exception("[Refine] Interrupted.");
                        }
                        sStatus = "<cap>Refine Parameters..." + sOpt;
                        sStatus += "\t";
                        sStatus += sPercent;
                        bw.ReportProgress(iTotalCnt++, sStatus);
                        // From the second round on, the previous round's result becomes the new
                        // start for centre, wavelength and distance, each only if its flag is set;
                        // pstBefore's tilts are not replaced here.
                        if (iBeg > 0) {
                            if (this.REFINE_CALIBRAION.bCenter) {
                                pstBefore.Center = new PointF(pstCurrent.Center.X, pstCurrent.Center.Y);
                            }
                            if (this.REFINE_CALIBRAION.bWaveLength) {
                                pstBefore.WaveLength = pstCurrent.WaveLength;
                            }
                            if (this.REFINE_CALIBRAION.bDistance) {
                                pstBefore.Distance = pstCurrent.Distance;
                            }
                            pstCurrent = new clsImgAggrPrj.stCalibrationParam();
                        }
                        dCaliSigma2theta = new double[ARR_REFINE_CALI_D.Count];
                        arrMatchCaliResult.Clear();
                        // Theory circles are rebuilt for the current start parameters before
                        // JudgeSurveyData, so survey and theory point flags refer to the same
                        // geometry.
                        CreateTheoryCircles(pstBefore, ref cRefCali);
                        JudgeSurveyData(ref cRefCali);

                        List<stDebugSurveyPoint> arrDebugSurveyPoints = new List<stDebugSurveyPoint>();
                        arrDebugSurveyPoints.Clear();
                        // Collects, for display only, every point whose survey and theory entries
                        // are both enabled; iNo numbers these points from 0 within each ring.
                        for (int idxD = 0; idxD < this.ARR_REFINE_CALI_D.Count; idxD++) {
                            var rCalCircle = cRefCali.getCalibrationCircle(idxD);
                            int iCalCnt = 0;
                            for (int iCal = 0; iCal < rCalCircle.Count; iCal++) {
                                if (rCalCircle.m_arrSurvey[iCal].bEnable && rCalCircle.m_arrTheory[iCal].bEnable) {
                                    // Rounded to the nearest pixel with halves away from zero,
                                    // e.g. 12.5 gives 13 and -12.5 gives -13.
                                    int iGetX = (int)Math.Round(rCalCircle.m_arrSurvey[iCal].pfPos.X, 0, MidpointRounding.AwayFromZero);
                                    int iGetY = (int)Math.Round(rCalCircle.m_arrSurvey[iCal].pfPos.Y, 0, MidpointRounding.AwayFromZero);
                                    stDebugSurveyPoint rDebugSurveyPoint = new stDebugSurveyPoint();
                                    rDebugSurveyPoint.iIdxD = idxD;
                                    rDebugSurveyPoint.iNo = iCalCnt;

                                    rDebugSurveyPoint.pos = new Point(iGetX, iGetY);
                                    arrDebugSurveyPoints.Add(rDebugSurveyPoint);
                                    iCalCnt++;
                                }
                            }
                        }

                        stDebugSurveyPoint[] arrDebug = new stDebugSurveyPoint[arrDebugSurveyPoints.Count];
                        arrDebug = arrDebugSurveyPoints.ToArray();
                        this.uclPict.SetSurveyPointData(arrDebug);

                        // Per-ring results, read below by ring index in step with
                        // ARR_REFINE_CALI_D.
                        arrMatchCaliResult = new List<clsImgAggrPrj.stCalibrationParam>(GetDataEnabledNum(cRefCali));

                        // 計算結果が得られた場合に処理を抜ける
                        if (CheckDataEnableNum(arrMatchCaliResult.ToArray())) {
                            // Defaults to the start centre, so when the centre is not refined the
                            // averaged result keeps it unchanged.
                            PointF mcurCenter = new PointF(pstBefore.Center.X, pstBefore.Center.Y);
                            if (this.REFINE_CALIBRAION.bCenter) {
                                double gwEvR2 = 0d;
                                // A failed centre search ends the rounds with pstCurrent set back
                                // to this round's start parameters; bRevert then skips the final
                                // dispersion check after the loop.
                                if (!this.RefineCenter(pstBefore, cRefCali, out gwEvR2, out mcurCenter)) {
                                    bRefineOk = false;
                                    sInfo = "Refine Center Err!";
                                    pstCurrent = pstBefore; // no centre found: back to the parameters this step started from
                                    bRevert = true;
                                    break;
                                }
                                pstBefore.Center = new PointF(mcurCenter.X, mcurCenter.Y);
                                for (int i = 0; i < arrMatchCaliResult.Count; i++) {
                                    var tmpResult = arrMatchCaliResult[i];
                                    tmpResult.Center = new PointF(mcurCenter.X, mcurCenter.Y);
                                    arrMatchCaliResult.RemoveAt(i);
                                    arrMatchCaliResult.Insert(i, tmpResult);
                                }
                                // With the new centre, the theory circles are rebuilt and the
                                // per-ring results fetched again, so the steps below work from
                                // geometry at the refined centre.
                                CreateTheoryCircles(pstBefore, ref cRefCali);
                                arrMatchCaliResult = new List<clsImgAggrPrj.stCalibrationParam>(GetDataEnabledNum(cRefCali));
                            }

                            if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e)) {
                                rstStatus = false;
                                throw new Exception("[Refine] Interrupted.");
                            }

                            sStatus = "<cap>Refine Parameters..." + sOpt;
                            sStatus += "\t";
                            sStatus += sPercent;
                            bw.ReportProgress(iTotalCnt++, sStatus);
                            // Each ring is refined separately, starting from the same pstBefore
                            // geometry.
                            for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                clsImgAggrPrj.stCalibrationParam rResult = arrMatchCaliResult[idx];

                                // そろぞれのリングの中心、距離を再補正する
                                var rCalCircle = cRefCali.getCalibrationCircle(idx);
                                rCalCircle.Center = new PointF(pstBefore.Center.X, pstBefore.Center.Y);
                                rCalCircle.Distance = pstBefore.Distance * Math.Pow(10, 7);
                                rCalCircle.Wavelength = pstBefore.WaveLength;
                                rCalCircle.SetTilts(pstBefore.Horizontal, pstBefore.Vertical);
                                rCalCircle.SetTwoTheta();
                                rCalCircle.SetDefRadius();

                                // Reset for each ring, so only this ring's refinement decides its
                                // state; sInfo keeps the text of the last failure.
                                bRefineOk = true;
                                // A ring needs more than 4 enabled points to be refined. Rings
                                // with 4 or fewer keep the result from GetDataEnabledNum and the
                                // bEnable state set in the last dispersion pass.
                                if (rCalCircle.GetEnableDataNum() > 4) {
                                    for (int i = 0; i < 1; i++) {
                                        if (i > 0) {
                                            pstBefore.Distance = rResult.Distance;
                                            pstBefore.WaveLength = rResult.WaveLength;
                                            pstBefore.Horizontal = rResult.Horizontal;
                                            pstBefore.Vertical = rResult.Vertical;
                                        }
                                        // Wavelength and distance are refined together when either
                                        // flag is set. Otherwise the start values are copied, so
                                        // the weighted average below passes them through
                                        // unchanged.
                                        if (this.REFINE_CALIBRAION.bDistance || this.REFINE_CALIBRAION.bWaveLength) {
                                            if (!rCalCircle.RefineWavelengthDistance(this.REFINE_CALIBRAION, pstBefore.Horizontal, pstBefore.Vertical, ref rResult.WaveLength, ref rResult.Distance)) {
                                                bRefineOk = false;
                                                sInfo = "Refine WavelengthDistance Err!";
                                            }
                                        } else {
                                            rResult.Distance = pstBefore.Distance;
                                            rResult.WaveLength = pstBefore.WaveLength;
                                        }
                                        // The circle takes this ring's own refined values, so the
                                        // dispersion read below measures this ring's fit and not
                                        // the shared start parameters.
                                        rCalCircle.Distance = rResult.Distance * Math.Pow(10, 7);
                                        rCalCircle.Wavelength = rResult.WaveLength;
                                        rCalCircle.SetTwoTheta();
                                        rCalCircle.SetDefRadius();

                                        rCalCircle.SetTilts(pstBefore.Horizontal, pstBefore.Vertical);

                                        arrFittingLog.Clear();
                                        sFitting = $"[{i + 1}]Calibration Center & Distance/Wavelength...";
                                        arrFittingLog = rCalCircle.DebugLogDifferencePosition(sFitting);
                                    }
                                    var rStRefineInfo = this.ARR_REFINE_CALI_D[idx]; // ref取得のためにいったん別変数に受ける

                                    if (bRefineOk) {
                                        dCaliSigma2theta[idx] = rCalCircle.GetCircleCenterDispersion();
                                        rStRefineInfo.bEnable = true;
                                    } else {
                                        rStRefineInfo.bEnable = false;

                                        // A failed ring is disabled and its result zeroed. -1 in
                                        // dCaliSigma2theta marks it, and the averaging loops skip
                                        // it because bEnable is false.
                                        rResult.Horizontal = 0d;
                                        rResult.Vertical = 0d;
                                        rResult.WaveLength = 0d;
                                        rResult.Distance = 0d;
                                        rResult.Center = new PointF(0.0f, 0.0f);
                                        rResult.Reliability = 0.0d;
                                        rResult.EnableDataNum = 0;
                                        dCaliSigma2theta[idx] = -1f;
                                    }

                                    this.ARR_REFINE_CALI_D.RemoveAt(idx);
                                    this.ARR_REFINE_CALI_D.Insert(idx, rStRefineInfo);

                                    // The ring's result is written back at its own index so it
                                    // stays aligned with ARR_REFINE_CALI_D.
                                    arrMatchCaliResult.RemoveAt(idx);
                                    arrMatchCaliResult.Insert(idx, rResult);
                                }
                            }

                            pstCurrent = new clsImgAggrPrj.stCalibrationParam();

                            // 補正値加重平均算出
                            double gcEvI = 0.0d;
                            double gcEvS = 0.0d;
                            double gcEvH = 0.0d;
                            double gcEvV = 0.0d;
                            gcEvSampleNumSum = 0.0d;
                            double gcEvNSum = 0.0d;
                            double gcEvNMax = 0.0d;

                            for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                if (this.ARR_REFINE_CALI_D[idx].bEnable) {
                                    gcEvSampleNumSum += arrMatchCaliResult[idx].EnableDataNum * (double)arrMatchCaliResult[idx].N;
                                    gcEvNSum += (double)arrMatchCaliResult[idx].N;
                                    if (gcEvNMax < arrMatchCaliResult[idx].N) {
                                        gcEvNMax = (double)arrMatchCaliResult[idx].N;
                                    }
                                }
                            }

                            int iEnableCal = 0;
                            for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                if (this.ARR_REFINE_CALI_D[idx].bEnable) {
                                    double gcEvSampleNum = arrMatchCaliResult[idx].EnableDataNum * (double)arrMatchCaliResult[idx].N;
                                    double gcEvW = (double)arrMatchCaliResult[idx].WaveLength;
                                    double gcEvD = (double)arrMatchCaliResult[idx].Distance;
                                    // The weights are divided by sums over enabled rings only; if
                                    // none is enabled the sums are 0 and the averages become NaN.
                                    gcEvI += gcEvW * (gcEvSampleNum / gcEvSampleNumSum);
                                    gcEvS += gcEvD * (gcEvSampleNum / gcEvSampleNumSum);
                                    gcEvH += (double)arrMatchCaliResult[idx].Horizontal * (arrMatchCaliResult[idx].N / gcEvNSum);
                                    gcEvV += (double)arrMatchCaliResult[idx].Vertical * (arrMatchCaliResult[idx].N / gcEvNSum);
                                    iEnableCal++;
                                }
                            }

                            // 加重平均校正パラメータ
                            pstCurrent.Center = new PointF(mcurCenter.X, mcurCenter.Y);
                            pstCurrent.WaveLength = gcEvI;
                            pstCurrent.Distance = gcEvS;

                            if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e)) {
                                rstStatus = false;
                                throw new Exception("[Refine] Interrupted.");
                            }

                            sStatus = "<cap>Refine Parameters..." + sOpt;
                            sStatus += "\t";
                            sStatus += sPercent;
                            bw.ReportProgress(iTotalCnt++, sStatus);

                            if (this.REFINE_CALIBRAION.bTilts) { // TILTSの探索実行
                                clsImgAggrPrj.stCalibrationParam averageCalibrationParam;
                                averageCalibrationParam = new clsImgAggrPrj.stCalibrationParam();
                                // Tilt search starts from the averaged centre, wavelength and
                                // distance, with the tilts the round started from.
                                averageCalibrationParam.Center = new PointF(pstCurrent.Center.X, pstCurrent.Center.Y);
                                averageCalibrationParam.Distance = pstCurrent.Distance;
                                averageCalibrationParam.WaveLength = pstCurrent.WaveLength;
                                averageCalibrationParam.Horizontal = pstBefore.Horizontal;
                                averageCalibrationParam.Vertical = pstBefore.Vertical;

                                // HVTilt
                                for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                    clsImgAggrPrj.stCalibrationParam arrResult = arrMatchCaliResult[idx];
                                    var rCalCircle = cRefCali.getCalibrationCircle(idx);
                                    rCalCircle.Center = new PointF(averageCalibrationParam.Center.X, averageCalibrationParam.Center.Y);
                                    rCalCircle.Distance = averageCalibrationParam.Distance * Math.Pow(10, 7);
                                    rCalCircle.Wavelength = averageCalibrationParam.WaveLength;
                                    rCalCircle.SetTwoTheta();
                                    rCalCircle.SetDefRadius();
                                    rCalCircle.RefineTiltsOne(iImageWidth, iImageHeigth, averageCalibrationParam.Horizontal, averageCalibrationParam.Vertical,
                                        ref arrResult.Horizontal, ref arrResult.Vertical);
                                    arrMatchCaliResult.RemoveAt(idx);
                                    arrMatchCaliResult.Insert(idx, arrResult);
                                }

                                // The tilt averages are rebuilt from the new per-ring tilts, again
                                // weighting each enabled ring by its N.
                                gcEvH = 0.0d;
                                gcEvV = 0.0d;
                                gcEvSampleNumSum = 0.0d;
                                gcEvNSum = 0.0d;
                                gcEvNMax = 0.0d;
                                for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                    if (this.ARR_REFINE_CALI_D[idx].bEnable) {
                                        gcEvNSum += (double)arrMatchCaliResult[idx].N;
                                        if (gcEvNMax < arrMatchCaliResult[idx].N) {
                                            gcEvNMax = (double)arrMatchCaliResult[idx].N;
                                        }
                                    }
                                }
                                iEnableCal = 0;
                                for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                    if (this.ARR_REFINE_CALI_D[idx].bEnable) {
                                        gcEvH += (double)arrMatchCaliResult[idx].Horizontal * (arrMatchCaliResult[idx].N / gcEvNSum);
                                        gcEvV += (double)arrMatchCaliResult[idx].Vertical * (arrMatchCaliResult[idx].N / gcEvNSum);
                                        iEnableCal++;
                                    }
                                }

                                pstCurrent.Horizontal = gcEvH;
                                pstCurrent.Vertical = gcEvV;
                            } else {
                                // Without tilt refinement the tilts from the round's start are
                                // kept.
                                pstCurrent.Horizontal = pstBefore.Horizontal;
                                pstCurrent.Vertical = pstBefore.Vertical;
                            }

                            // マッチングスコア算定
                            pstCurrent.Match = GetCalMatch(pstCurrent, cRefCali, iImageWidth, iImageHeigth);

                            sInfo = "[" + iBeg.ToString() + "] Param";
                            sInfo = "Center X=" + pstCurrent.Center.X.ToString() + " Y=" + pstCurrent.Center.Y.ToString();
                            sInfo = sInfo + " Wavelength=" + pstCurrent.WaveLength.ToString() + " Distance=" + pstCurrent.Distance.ToString();
                            sInfo = sInfo + " Tilts H=" + pstCurrent.Horizontal.ToString() + " V=" + pstCurrent.Vertical.ToString();
                            sInfo = sInfo + " Match=" + pstCurrent.Match.ToString();

                            // Every ring's dispersion is measured again with the full averaged
                            // parameter set. This also refreshes each ring's bEnable, which the
                            // next round's averaging uses.
                            EvCaliSigma = 0.0d;
                            EvCaliSigmaSum = 0.0d;
                            gcEvSampleNumSum = 0.0d;
                            iEnableNum = 0;
                            for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                                clsImgAggrPrj.clsCalibrationCircle rCalCircle = cRefCali.getCalibrationCircle(idx);
                                rCalCircle.Center = new PointF(pstCurrent.Center.X, pstCurrent.Center.Y);
                                rCalCircle.Distance = pstCurrent.Distance * Math.Pow(10, 7);
                                rCalCircle.Wavelength = pstCurrent.WaveLength;
                                rCalCircle.SetTilts(pstCurrent.Horizontal, pstCurrent.Vertical);
                                rCalCircle.SetTwoTheta();
                                rCalCircle.SetDefRadius();
                                double diffpos = rCalCircle.GetCircleCenterDispersion();

                                var rStRefineInfo = this.ARR_REFINE_CALI_D[idx]; // ref取得のためにいったん別変数に受ける

                                if (diffpos < 0) {
                                    rStRefineInfo.bEnable = false;
                                } else {
                                    rStRefineInfo.bEnable = true;
                                    EvCaliSigmaSum += diffpos;
                                    iEnableNum++;
                                }

                                this.ARR_REFINE_CALI_D.RemoveAt(idx);
                                this.ARR_REFINE_CALI_D.Insert(idx, rStRefineInfo);
                            }
                            // Mean dispersion after this round; NaN if no ring is enabled.
                            EvCaliSigma = EvCaliSigmaSum / iEnableNum;
                            sInfo = "[" + iBeg.ToString() + "] Disp Def=" + dMinCaliSigma.ToString() + " Bef=" + EvCaliSigmaBef.ToString() + " Aft=" + EvCaliSigma.ToString();

                            // While the dispersion has not grown by more than 100, the lower of the
                            // two becomes the new baseline; a larger growth reverts and ends the loop.
                            if (this.CompareDispersion(EvCaliSigmaBef, EvCaliSigma)) {
                                // Only a drop moves the baseline. Example with baseline 250: 320
                                // is accepted and the baseline stays 250; 200 is accepted and
                                // becomes the new baseline; 400 grew by 150, so the round is
                                // reverted.
                                if (EvCaliSigmaBef > EvCaliSigma) {
                                    EvCaliSigmaBef = EvCaliSigma;
                                }
                            } else {
                                // Reverting gives the parameters this round started from; the loop
                                // ends and bRevert skips the final check below.
                                pstCurrent = pstBefore; // 結果悪化したら、最小値のパラメータに戻す
                                bRevert = true;
                                break;
                            }
                        } else {
                            // 無（解析不能）判定
                            pstCurrent = this.BEFORE_CALI_PARAM;
                            bFirstUpdate = true;
                            break;
                        }
                    }
                }

                // Reached only when every round completed without a revert and data stayed
                // analysable. The final parameters are measured once more against the lowest
                // baseline seen.
                if (!bFirstUpdate && !bRevert) { // 外側のLoopに抜けるとき用
                    EvCaliSigmaSum = 0.0d; iEnableNum = 0;
                    for (int idx = 0; idx < this.ARR_REFINE_CALI_D.Count; idx++) {
                        clsImgAggrPrj.clsCalibrationCircle rCalCircle = cRefCali.getCalibrationCircle(idx);
                        rCalCircle.Center = new PointF(pstCurrent.Center.X, pstCurrent.Center.Y);
                        rCalCircle.Distance = pstCurrent.Distance * Math.Pow(10, 7);
                        rCalCircle.Wavelength = pstCurrent.WaveLength;
                        rCalCircle.SetTwoTheta();
                        rCalCircle.SetDefRadius();
                        // Here the tilts are set after SetTwoTheta and SetDefRadius, unlike the
                        // other passes, which set them before.
                        rCalCircle.SetTilts(pstCurrent.Horizontal, pstCurrent.Vertical);
                        double diffpos = rCalCircle.GetCircleCenterDispersion();
                        var rStRefineInfo = this.ARR_REFINE_CALI_D[idx]; // ref取得のためにいったん別変数に受ける
                        if (diffpos < 0) {
                            rStRefineInfo.bEnable = false;
                        } else {
                            rStRefineInfo.bEnable = true;
                            EvCaliSigmaSum += diffpos;
                            iEnableNum++;
                        }
                        this.ARR_REFINE_CALI_D.RemoveAt(idx);
                        this.ARR_REFINE_CALI_D.Insert(idx, rStRefineInfo);
                    }
                    // Same averaging as in the rounds: enabled rings only, NaN when none is
                    // enabled.
                    EvCaliSigma = EvCaliSigmaSum / iEnableNum;
                    // A dispersion grown by more than 100 in this final pass restores pstBefore.
                    if (!CompareDispersion(EvCaliSigmaBef, EvCaliSigma)) {
                        pstCurrent = pstBefore;
                    }
                }

                // 最終的なパラメータセットを設定
                this.AFTER_CALI_PARAM = pstCurrent;
                this.ARR_PARAM_HISTORY.Add(pstCurrent);

                sStatus = "<cap>Refine Parameters..." + sOpt;
                sStatus += "\t";
                sStatus += sPercent;
                // Reports the progress maximum so the bar shows complete before the final message.
                bw.ReportProgress(iTotalDataCount, sStatus);

                // Pauses the worker thread for AUTORUN_STR_HIDE milliseconds before the completion
                // message is reported.
                System.Threading.Thread.Sleep(AUTORUN_STR_HIDE);

                // 校正結果項目のset
                arrLog.Clear();
                arrLog = new List<string>(SetRefResultLog(this.AFTER_CALI_PARAM));
                // Completion message; it is reported in the finally block, not here.
                sMsg = "<cap>All Complete!\t<notvis>";
                rstStatus = true;
            } catch (Exception stError) {
                // Cancellations and data failures are thrown as exceptions in the try block, so
                // they all end here: the message is logged and false returned.
                sMsg = "Err fRefCalibrationParam: " + stError.Message;
                this.CLS_LOG.HandleMessage(sMsg, false, true, true);
                rstStatus = false;
            } finally {
                // This always sends the final status, whether the run succeeded, failed or was
                // cancelled.
                bw.ReportProgress(0, sMsg);
                // The debug output object is closed, disposed and cleared once per run, whichever
                // way the try block ended.
                if (this.CLS_DEBUG != null) {
                    this.CLS_DEBUG.Close();
                    this.CLS_DEBUG.Dispose();
                    this.CLS_DEBUG = null;
                }
            }

            return rstStatus;
        }

        /// <summary>
        /// 入力された行No.が、どの測定タイプか取得する
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private emFileCategory GetFileCategoryToDgvRow(int iIndex) {
            // Grid rows 0 to 4 map to Dark, Air, Cell, Background and Sample in that order; any
            // other index gives None.
            emFileCategory emCategory = emFileCategory.None;
            switch (iIndex) {
                case 0:
                    emCategory = emFileCategory.Dark;
                    break;
                case 1:
                    emCategory = emFileCategory.Air;
                    break;
                case 2:
                    emCategory = emFileCategory.Cell;
                    break;
                case 3:
                    emCategory = emFileCategory.Background;
                    break;
                case 4:
                    emCategory = emFileCategory.Sample;
                    break;
            }
            return emCategory;
        }

        /// <summary>
        /// 入力された行No.の項目情報を取得
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private clsCategoryDataInfo GetCategoryDataToDgvRow(int iIndex, emCategoryMode emMode) {
            emFileCategory emGetCategory = emFileCategory.None;
            emGetCategory = GetFileCategoryToDgvRow(iIndex);
            clsCategoryDataAll target = null;
            // Only Subtract_2 assigns target, and the lookup below calls a method on target, so
            // callers must pass Subtract_2.
            switch (emMode) {
                case emCategoryMode.Average:
                    break;
                case emCategoryMode.Subtract_2:
                    target = this.m_cCategoryData;
                    break;
            }
            clsCategoryDataInfo datainfo = target.GetCategoryDataInfo(emGetCategory);
            target = null;
            return datainfo;
        }

        //--- Private --------------------------------------------------------
        /// 分散比較処理
        private bool CompareDispersion(double dBefore, double dCurrent) {
            bool blRtn = false;
            // Positive when the dispersion grew, e.g. 250 to 350.5 gives 100.5, which fails the
            // test below. A drop gives a negative value and passes. Written as !(x > 100), a NaN
            // also passes.
            double dElapsed = dCurrent - dBefore;
            // True unless the dispersion grew by more than 100; the revert paths test this.
            if (!(dElapsed > 100)) {
                blRtn = true;
            }
            return blRtn;
        }

        /// コマンド文字列取得処理
        private string GetCommandString(int iCommand) {
            string sRtn = "Unknown";
            RemoteTrance.emRemoteTraceCommand emCommand = (RemoteTrance.emRemoteTraceCommand)(-1);
            try {
                // Casting an int to an enum accepts any value; ToString then gives the member
                // name, or the number as digits when no member has that value, e.g. 99 becomes
                // "99".
                emCommand = (RemoteTrance.emRemoteTraceCommand)iCommand;
                sRtn = emCommand.ToString();
            } catch (Exception) {
            }
            return sRtn;
        }

        /// <summary>
        /// パス受取処理
        /// </summary>
        /// <param name="dPoint">ピーク</param>
        /// <param name="sFile">ファイルパス</param>
        private void ReceiveData(double dPoint, string sFile) {
            // Called from other threads; Invoke runs this same method again on the UI thread with
            // the same arguments and waits for it to finish.
            if (this.InvokeRequired) {
                this.Invoke(new Delegate_ReceiveData(this.ReceiveData), new object[] { dPoint, sFile });
            } else {
                try {
                    this.lblMskSignificant.Text = dPoint.ToString();
                    // The double to decimal cast throws OverflowException for NaN, infinity or
                    // very large values; the catch below takes it, and the controls after it are
                    // then left unchanged.
                    this.ntbAveSignificant.Value = (decimal)dPoint;

                    this.txtMskMaskFile.Text = sFile;
                    // Calls the draw button's click handler directly with null event args, after
                    // the mask file path has been set.
                    this.btnMskDraw_Click(this.btnMskDraw, null);
                    this.lblMskReflectUniformity_SetVisible(true);

                    this.txtAveMaskFile.Text = sFile;

                } catch (Exception stError) {
                    string sMsg = string.Format("ReceiveData Err: {0}", stError.Message);
                }
            }
        }

        private void ReceiveEhcData(double dPoint, string sFile) {
            if (this.InvokeRequired) {
                this.Invoke(new Delegate_ReceiveData(this.ReceiveEhcData), new object[] { dPoint, sFile });
            } else {
                try {
                    // The received path is stored in _HdfTempImageFile; SetDramImgInfo is then
                    // called with the mask-calibration image and mask fields, and the draw handler
                    // runs.
                    this._HdfTempImageFile = sFile;
                    this.SetDramImgInfo(this._MskCalImageFile, this._MskCalMaskFile);

                    this.btnMskDraw_Click(this.btnMskDraw, null);
                } catch (Exception stError) {
                    string sMsg = string.Format("ReceiveEhcData Err: {0}", stError.Message);
                }
            }
        }

        /// <summary>
        /// リモートデータの受取処理
        /// </summary>
        /// <param name="iCommand">アクション</param>
        /// <param name="dPoint">ピーク</param>
        /// <param name="arrFile">ファイルパス</param>
        private void ReceiveCommand(int iCommand, double dPoint, string[] arrFile) {
            // Only SUBTRACT leads to work, using just the first path, so arrFile must have at
            // least one entry for that command; the other listed commands and any undefined values
            // do nothing.
            RemoteTrance.emRemoteTraceCommand emCommand = (RemoteTrance.emRemoteTraceCommand)iCommand;
            switch (emCommand) {
                case RemoteTrance.emRemoteTraceCommand.MASK:
                case RemoteTrance.emRemoteTraceCommand.SIGNIFICANT:
                case RemoteTrance.emRemoteTraceCommand.SIGNIFICANT_RANGE:
                case RemoteTrance.emRemoteTraceCommand.CONSIDER:
                case RemoteTrance.emRemoteTraceCommand.AVERAGE:
                    break;

                case RemoteTrance.emRemoteTraceCommand.SUBTRACT:
                    this.ReceiveData(dPoint, arrFile[0]);
                    break;
            }

            return;
        }

        private void ReceiveEhcCommand(int iCommand, double dPoint, string[] arrFile) {
            // Same dispatch as ReceiveCommand, but SUBTRACT goes to ReceiveEhcData.
            RemoteTrance.emRemoteTraceCommand emCommand = (RemoteTrance.emRemoteTraceCommand)iCommand;
            switch (emCommand) {
                case RemoteTrance.emRemoteTraceCommand.MASK:
                case RemoteTrance.emRemoteTraceCommand.SIGNIFICANT:
                case RemoteTrance.emRemoteTraceCommand.SIGNIFICANT_RANGE:
                case RemoteTrance.emRemoteTraceCommand.CONSIDER:
                case RemoteTrance.emRemoteTraceCommand.AVERAGE:
                    break;

                case RemoteTrance.emRemoteTraceCommand.SUBTRACT:
                    this.ReceiveEhcData(dPoint, arrFile[0]);
                    break;
            }

            return;
        }

        /// 検索ID一致データインデックス取得処理
        private int GetIndexToId(bool isHdfData, string sId, int iId) {
            // Returns the index of the first entry with a matching ID, or -1 when none matches.
            // HDF data compares the integer iId in _EigerRangeList; other data compares the text
            // sId with ARR_RANGE_LIST, which needs sId to be non-null.
            int iGetIdx = -1;
            if (isHdfData) {
                for (int i = 0; i < this._EigerRangeList.Count; i++) {
                    if (iId == this._EigerRangeList[i].Id) {
                        iGetIdx = i;
                        break;
                    }
                }
            } else {
                for (int i = 0; i < this.ARR_RANGE_LIST.Count; i++) {
                    if (sId.Equals(this.ARR_RANGE_LIST[i].Id)) {
                        iGetIdx = i;
                        break;
                    }
                }
            }
            return iGetIdx;
        }

        /// レンジリスト登録ID最大値取得処理
        private int GetRangeId(bool isHdfData) {
            int iGetId = -1, iGetFreeId = -1;
            bool bErr = false;

            if (isHdfData) {
                // The candidate is the last entry's ID plus one, so the list must not be empty.
                // Example: IDs 0, 1, 5 give 6, which is free and is returned.
                iGetId = this._EigerRangeList[this._EigerRangeList.Count - 1].Id + 1;
                if (iGetId > 999) {
                    bErr = true;
                } else {
                    // A candidate over 999 or already in use triggers the search below for the
                    // lowest free ID.
                    if (this.GetIndexToId(this.IsHdfData, "", iGetId) >= 0) {
                        bErr = true;
                    }
                }
                if (bErr) {
                    // Scans IDs 0 to 998 and takes the first one no entry uses. Example: IDs 0, 1,
                    // 999 give candidate 1000, so 2 is returned. If all of 0 to 998 are taken, the
                    // candidate from above is returned unchanged.
                    for (int iCurr = 0; iCurr < 999; iCurr++) {
                        iGetFreeId = iCurr;
                        for (int j = 0; j < this._EigerRangeList.Count; j++) {
                            if (iCurr == this._EigerRangeList[j].Id) {
                                iGetFreeId = -1;
                                break;
                            }
                        }
                        if (iGetFreeId >= 0) {
                            iGetId = iGetFreeId;
                            break;
                        }
                    }
                }
            } else {
                int iGetInt = 0;
                // Text IDs are parsed as integers. When the last ID does not parse, iGetId keeps
                // -1 going into the checks below.
                if (Int32.TryParse(this.ARR_RANGE_LIST[this.ARR_RANGE_LIST.Count - 1].Id, out iGetInt)) {
                    iGetId = iGetInt + 1;
                }
                if (iGetId > 999) {
                    bErr = true;
                } else {
                    // Text IDs are compared in three-digit form, e.g. 42 is looked up as "042".
                    if (this.GetIndexToId(this.IsHdfData, string.Format("{0:000}", iGetId), -1) >= 0) {
                        bErr = true;
                    }
                }
                if (bErr) {
                    for (int iCurr = 0; iCurr < 999; iCurr++) {
                        iGetFreeId = iCurr;
                        for (int j = 0; j < this.ARR_RANGE_LIST.Count; j++) {
                            if (string.Format("{0:000}", iCurr).Equals(this.ARR_RANGE_LIST[j].Id)) {
                                iGetFreeId = -1;
                                break;
                            }
                        }
                        if (iGetFreeId >= 0) {
                            iGetId = iGetFreeId;
                            break;
                        }
                    }
                }
            }

            return iGetId;
        }

        /// OK出力範囲数取得処理
        private int GetValidRangeListData() {
            int gcCnt = 0;
            if (this.IsHdfData) {
                if (this._EigerRangeList.Count > 0) {
                    for (int i = 0; i < this._EigerRangeList.Count; i++) {
                        clsImgAggrPrj.clsEigerEntryList rRangeListData = this._EigerRangeList[i];
                        // For HDF data, bits 1 and 2 of Process each count as one output, so an
                        // entry with Process 3 adds 2 and one with 0 adds nothing.
                        if ((rRangeListData.Process & 1) > 0) {
                            gcCnt++;
                        }
                        if ((rRangeListData.Process & 2) > 0) {
                            gcCnt++;
                        }
                    }
                }
            } else {
                if (this.ARR_RANGE_LIST.Count > 0) {
                    for (int i = 0; i < this.ARR_RANGE_LIST.Count; i++) {
                        clsImgAggrPrj.clsRangeSpecification rRangeListData = this.ARR_RANGE_LIST[i];
                        // For other data, getPrcIndiv and getPrcAverage each add one output when
                        // they report true for the entry's Process value.
                        if (this.CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(rRangeListData.Process)) {
                            gcCnt++;
                        }
                        if (this.CLS_SETUP.CLS_CONF_PRC.getPrcAverage(rRangeListData.Process)) {
                            gcCnt++;
                        }
                    }
                }
            }
            return gcCnt;
        }
    }
}
