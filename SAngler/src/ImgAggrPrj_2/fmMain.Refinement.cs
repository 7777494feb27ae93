/*
 * Runs the refinement calibration as background work and also provides checks used before
 * analysis. The refinement starts from the parameters in BEFORE_CALI_PARAM and builds one
 * calibration circle per reference spacing in ARR_REFINE_CALI_D. Sector by sector, it locates a
 * survey peak on each circle, either with a local maximum and centre search or through the Gnuplot
 * link. Each circle is then adjusted in three RefineParameter passes, and the per-circle results
 * are merged into AFTER_CALI_PARAM. The remaining helpers check an analysis file list (dat
 * extension and file count) and count the enabled processes in ARR_RANGE_LIST.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        #region ---<分析ビューのページ管理>-------------------

        /// <summary>
        /// Expects a BackgroundWorker as sender. Returns true only when the peak search, the
        /// per-circle refinement and the global merge all finish. Cancellation and Gnuplot setup
        /// failures are thrown as exceptions, and the catch turns them into an "Err:" status. The
        /// finally block always sends that status and closes Gnuplot.
        /// </summary>
        private bool fRefCalibrationRev(System.Object sender, DoWorkEventArgs e)
        {
            bool bRetc = false;

            BackgroundWorker worker = (BackgroundWorker)sender;
            string sMax = "0";
            string sSts = "";
            List<string> ls = new List<string>();
            string sAllClearMsg = "";

            ls.Clear();

            // Writes a timestamped start line to the console, so a run's start can be told apart
            // from the log lines that follow.
            sSts = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> Refine Start";
            Console.WriteLine(sSts);

            //中断チェック
            if (!fChkRunProcCancel(worker, e))
                return bRetc;

            //準備
            sSts = "[cap]Preparing...\t[notvis]";
            // Progress messages are tagged strings. The integer argument is the sector or
            // reference index of the current phase.
            worker.ReportProgress(0, sSts);

            clsImgAggrPrj.clsSetting CLS_STRATEGY = new clsImgAggrPrj.clsSetting();

            //ｲﾒｰｼﾞｻｲｽﾞの取得 
            uint iImgSize_X = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
            uint iImgSize_Y = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;

            ArrayList alCal_Endless = new ArrayList();          //Theoryｸﾗｽにおいて、解析範囲外は""として返されてくる。そこで""を配列数に合わせるためのｸﾗｽ
            ArrayList alCal = new ArrayList();                  //↑を使用しないとインデックスがずれる。
            // Every measured peak distance below is taken from this pre-refinement centre, not
            // from a centre refined during this run.
            PointF pf_Center = new PointF(BEFORE_CALI_PARAM.pfCenter.X, BEFORE_CALI_PARAM.pfCenter.Y);

            //キャリブセクター数（解析で実際に分割する分割数
            AGGREGATE_ANGLE = 360d / REFINE_CALI_SECTOR;

            System.Collections.ArrayList alPt_Cf = new ArrayList();
            System.Collections.ArrayList alPt_Ch = new ArrayList();
            System.Collections.ArrayList alPt_Sf = new ArrayList();
            System.Collections.ArrayList alPt_Sh = new ArrayList();
            System.Collections.ArrayList alSf_2TH = new ArrayList();
            System.Collections.ArrayList alCell_CalVal = new ArrayList();
            System.Collections.ArrayList alCell_CalDbl = new ArrayList();

            List<clsImgAggrPrj.clsCalibrationCycleInfo> arrCalCycleInfoDetail = new List<clsImgAggrPrj.clsCalibrationCycleInfo>();
            List<clsImgAggrPrj.clsCalibrationCycleInfo> arrCalCycleInfoAve = new List<clsImgAggrPrj.clsCalibrationCycleInfo>();

            List<clsImgAggrPrj.stCalibrationParam> arrCalibParamAfter = new List<clsImgAggrPrj.stCalibrationParam>();

            string ap = "";
            string sErr = "";

            double dWaveLengthNM = BEFORE_CALI_PARAM.dWaveLength;
            // Scales the distance by 10^7. The same factor is applied again when a refined
            // distance is written back to a circle, so the circles stay on one scale.
            double dDistanceNM = BEFORE_CALI_PARAM.dDistance * (Math.Pow(10, 7));
            // Distance divided by pixel width. It is the divisor inside the arctangent that turns
            // a measured radius into a two-theta angle.
            double dDetectorPitch = BEFORE_CALI_PARAM.dDistance / CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth; //検出器サイズ／pixサイズ

            // Pixel width scaled by 10^7 and handed to RefineCalibrationParam for the final merge.
            double dPixelpitchPerDistance_nm = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth * (Math.Pow(10, 7));
            arrCalibParamAfter.Clear();


            clsImgAggrPrj.clsRefineCalibration m_RefCalibration = new clsImgAggrPrj.clsRefineCalibration();
            clsImgAggrPrj.clsFuncGnuplot gnuplot = null;        //Gnuplot 演算一時DAT連携処理ｸﾗｽ
            string sGnuplotExePath = "";
            string sGnuplotExeName = "";
            string sGnuplotLogPath = "";
            string sGnuplotDataPath = "";

            // Gnuplot is only created when linkage is on. Otherwise gnuplot stays null and is
            // passed as null into init.
            if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
            {
                //関数ｸﾞﾗﾌに使用するﾌｧｲﾙパス・ﾌｧｲﾙ名を取得
                //連携 Gnuplot の本体ﾌｫﾙﾀﾞ
                sGnuplotExePath = CLS_COMMON.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath);
                sGnuplotExeName = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExe;

                //Gnuplot 一時 データ ファイル（DMP） 保管用フォルダ
                sGnuplotLogPath = CLS_COMMON.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotDir);
                sGnuplotDataPath = CLS_COMMON.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotDir);

                //グローバル変数の利用は極力排除（スタックする可能性があるので、なるべく引数で渡したい
                gnuplot = new clsImgAggrPrj.clsFuncGnuplot(this.Left, this.Top, 0, 0);
                gnuplot.ExePath = sGnuplotExePath;
                gnuplot.ExeName = sGnuplotExeName;
                gnuplot.LogPath = sGnuplotLogPath;
                gnuplot.DataPath = sGnuplotDataPath;

            }

            List<string> arrTempFile = new List<string>();
            arrTempFile.Clear();

            try
            {
                // Each setup failure below clears bLinkageGnuplot before throwing, so later runs
                // skip the link. The finally block still calls exit on the created object.
                if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
                {
                    //--------------------【Gnuplotリンケージ設定】--------------------
                    //Gnuplot 起動
                    if (!gnuplot.start(sGnuplotExePath))
                    {
                        bRetc = false;
                        LINKAGE_EXTERNAL_EXE.bLinkageGnuplot = false;          //Gnuplotリンケージなし
                        throw new System.Exception("[Gnuplot] Start to fail.");
                    }

                    //** Ver0.9.1.1 ｺﾝｸﾘｰﾄ規約対応
                    //エラー、警告時のみ、複写先にログを作成する
                    if (!gnuplot.setLogFile(sGnuplotExePath, gnuplot.LogFile))
                    {
                        bRetc = false;
                        LINKAGE_EXTERNAL_EXE.bLinkageGnuplot = false;          //Gnuplotリンケージなし
                        throw new System.Exception("[Gnuplot] Failed to log file settings.");
                    }

                    m_iGnuplotWidth = GNUPLOT_WINDOW_WIDTH;
                    m_iGnuplotHeight = GNUPLOT_WINDOW_HEIGHT;

                    //--Gnuplot のウインドゥ位置は、アプリケーションの位置に関連付ける
                    if (!gnuplot.setWindowInfo(this.Left, this.Top, m_iGnuplotWidth, m_iGnuplotHeight))
                    {
                        bRetc = false;
                        LINKAGE_EXTERNAL_EXE.bLinkageGnuplot = false;          //Gnuplotリンケージなし
                        throw new System.Exception("[Gnuplot] Failed to window size setting.");
                    }

                    // With display unchecked, the window is minimised. A failure here is only
                    // logged and does not stop the run.
                    if (!ckbPltDisplay.Checked)
                    {
                        //--- Gnuplot のウインドゥを最小化
                        if (!gnuplot.hideWindow())
                        {
                            Console.WriteLine("Fault: Gnuplot window hide.");
                        }
                    }
                    //--------------------【Gnuplotリンケージ設定】--------------------
                }


                //画像ｻｲｽﾞ
                ulong lImgWidth = ((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
                ulong lImgHeight = ((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;

                // Image dimensions come from the first loaded image (m_ImgData[0]). Every circle
                // and survey line below is bounded by that size.
                m_RefCalibration.init(lImgWidth, lImgHeight, REFINE_CALI_SECTOR, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth, CLS_SETUP.MASK_DATA, gnuplot, DEBUG);
                
                //調整基準量
                double[] pmDistance = new double[ARR_REFINE_CALI_D.Count];
                // The overall parameters are set before any theory data is added, so each
                // reference spacing is placed using these starting values.
                m_RefCalibration.setCalibrationTotal(dWaveLengthNM, dDistanceNM, BEFORE_CALI_PARAM.dHorizontal, BEFORE_CALI_PARAM.dVertical, pf_Center);
                //基準量の入力
                for (int rdex = 0; rdex < ARR_REFINE_CALI_D.Count; rdex++)
                {
                    //中断チェック
                    if (!fChkRunProcCancel(worker, e))
                    {
                        bRetc = false;
                        throw new System.Exception("[Theory] Interrupted.");
                    }

                    // pmDistance, ARR_REFINE_CALI_D and the circle index all share one order.
                    // Index cdex later selects the same reference in all three.
                    pmDistance[rdex] = ARR_REFINE_CALI_D[rdex].d;
                    m_RefCalibration.setTheoryData(ARR_REFINE_CALI_D[rdex].d, ARR_REFINE_CALI_D[rdex].n);
                }

                // The [max] value tells the progress receiver how many sectors this phase will
                // report.
                sMax = "[max]" + REFINE_CALI_SECTOR.ToString() + "\t[cap]Peak Fitting...";
                worker.ReportProgress(0, sMax);

                Console.WriteLine("Theory: OK");

                #region 2015.11.15 Testcode

                //--------------------【Testcode】--------------------
                int iCImg_X = (int)(((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width);
                int iCImg_Y = (int)(((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height);
                // One pass per sector. Each reference circle gets one survey point at this
                // sector's theory angle.
                for (int rdexSec = 0; rdexSec < REFINE_CALI_SECTOR; rdexSec++)
                {
                    //中断チェック
                    if (!fChkRunProcCancel(worker, e))
                    {
                        bRetc = false;
                        throw new System.Exception("[Survey] Interrupted.");
                    }
                    //ワーカー：表示
                    sSts = "[cap]Peak Fitting...\t[vis]";
                    worker.ReportProgress(rdexSec, sSts);

                    //----------------------------------------------------------------------
                    //Debug  円弧取得　
                    clsImgAggrPrj.clsSurveyCalData[] pArrCalData = new clsImgAggrPrj.clsSurveyCalData[pmDistance.Length];
                    for (int cdex = 0; cdex < pmDistance.Length; cdex++)
                    {
                        pArrCalData[cdex] = new clsImgAggrPrj.clsSurveyCalData();

                        pArrCalData[cdex].d = pmDistance[cdex];
                        // Starts disabled. Only becomes enabled when fGetWidthSurveyData fills
                        // stArrData across the theory point, using that reference's iWidth band.
                        pArrCalData[cdex].bEnabled = false;

                        //サーベイ点の取得
                        clsImgAggrPrj.clsCalibrationCircle cali_circle = m_RefCalibration.getCalibrationCircle(cdex);
                        clsImgAggrPrj.stCalibrationPoint pt_theory = cali_circle.GetTheoryPoint(rdexSec);

                        if (fGetWidthSurveyData(pt_theory.pfPos, pt_theory.dAngle, ARR_REFINE_CALI_D[cdex].iWidth, iCImg_X, iCImg_Y, ref pArrCalData[cdex].stArrData))
                        {
                            pArrCalData[cdex].bEnabled = true;
                        }
                    }//End Of Debug  円弧取得　
                    //----------------------------------------------------------------------

                    Console.WriteLine("[" + rdexSec.ToString() + "]" + "Survey: 準備OK");


                    #region ======= 実際の画像データにおける補正後中心座標=解析開始　=======

                    double dMax;
                    double dMax_x;
                    double dMax_y;
                    int iMax_Ind = 0;
                    int iCenter_Ind = 0;
                    double dRateScale;              //pixからnmに変換するためのスケール
                    double d2TH;

                    dMax = 0d;
                    dMax_x = 0d;
                    dMax_y = 0d;
                    iMax_Ind = 0;
                    iCenter_Ind = 0;
                    dRateScale = 0d;
                    d2TH = 0d;
                    clsImgAggrPrj.clsCalibrationCircle CalibrationCircle;

                    // Without Gnuplot, the peak is found locally: take the maximum along the
                    // survey line, then refine the centre index from that maximum.
                    if (!LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
                    {
                        for (int cdex = 0; cdex < pArrCalData.Length; cdex++)
                        {
                            clsImgAggrPrj.stCalibrationPoint stPoint = new clsImgAggrPrj.stCalibrationPoint();

                            clsImgAggrPrj.clsCalibrationCircle cali_circle = m_RefCalibration.getCalibrationCircle(cdex);
                            clsImgAggrPrj.stCalibrationPoint pt_theory = cali_circle.GetTheoryPoint(rdexSec);

                            stPoint.dAngle = pt_theory.dAngle;

                            // The point rate depends on the angle. It turns the measured pixel
                            // distance into the scale used for the two-theta calculation.
                            dRateScale = cali_circle.GetPointRate(stPoint.dAngle);

                            if (pArrCalData[cdex].bEnabled)
                            {

                                //第dMax_ang[i]ピークの解析
                                List<clsImgAggrPrj.stImageInfo> list = new List<clsImgAggrPrj.stImageInfo>(pArrCalData[cdex].stArrData.ToArray());

                                stPoint.bEnable = true;

                                CLS_STRATEGY.getMaxValueInfo(1, list, ref iMax_Ind, ref dMax, ref dMax_x, ref dMax_y);

                                // If no centre index is found, both the theory and survey points
                                // for this sector are disabled. The refinement can then tell that
                                // the sector has no usable peak.
                                if (m_RefCalibration.getCenterValueInfo(list, iMax_Ind, ref iCenter_Ind))
                                {
                                    stPoint.pfPos = new PointF((float)(list[iCenter_Ind].pPos.X), (float)(list[iCenter_Ind].pPos.Y));
                                    d2TH = CLS_STRATEGY.getDistance2Point(stPoint.pfPos.X, stPoint.pfPos.Y, pf_Center.X, pf_Center.Y);

                                    stPoint.dDistance = d2TH;

                                    //2012.04.09 Add. Start ↓↓↓
                                    double dRates = d2TH / dRateScale;

                                    // Math.Atan returns radians. Example: d2TH = 100, dRateScale =
                                    // 1 and dDetectorPitch = 1000 give atan(0.1), about 0.0997
                                    // rad.
                                    stPoint.dTwoTheta = Math.Atan(dRates / dDetectorPitch);
                                    //2012.04.09 Add. Start ↑↑↑

                                    stPoint.dValue = list[iCenter_Ind].dValue;      //計算値
                                }
                                else
                                {
                                    pt_theory.bEnable = false;
                                    stPoint.bEnable = false;
                                }
                            }
                            else
                            {
                                pt_theory.bEnable = false;
                                stPoint.bEnable = false;
                            }

                            // Both points are written back and the circle is re-stored through
                            // updateCalibrationCircle, so the next sector and the refinement see
                            // this sector's result.
                            cali_circle.SetTheoryData(rdexSec, pt_theory);

                            cali_circle.SetSurveyData(rdexSec, stPoint);

                            m_RefCalibration.updateCalibrationCircle(cdex, cali_circle);

                            ap = "FLG=" + stPoint.bEnable.ToString() + " X=" + stPoint.pfPos.X.ToString() + " Y=" + stPoint.pfPos.Y.ToString() + " ";
                            ap = ap + "Angle=" + stPoint.dAngle.ToString() + " Dist=" + stPoint.dDistance.ToString() + " Val=" + stPoint.dValue.ToString();
                            Console.WriteLine(ap);

                        }//判定theory測定位置を探索＝＞平滑化＝＞Peak位置決定

                    }
                    else if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
                    {
                        //Gnuplotのデータファイル取得と画像表示、値の取得
                        clsImgAggrPrj.stSurveyPeak[] pPeak = null;

                        CalibrationCircle = m_RefCalibration.getCalibrationCircle(0);
                        clsImgAggrPrj.stCalibrationPoint pt_theory = CalibrationCircle.GetTheoryPoint(rdexSec);
                        // One Gnuplot call per sector fills pPeak for every reference at once. It
                        // uses the angle of circle 0's theory point for this sector, and pPeak is
                        // then read by the same cdex index.
                        m_RefCalibration.getPeakToGnuplot(pt_theory.dAngle, ckbPltDisplay.Checked, pmDistance, pArrCalData, ref pPeak);


                        for (int cdex = 0; cdex < pmDistance.Length; cdex++)
                        {
                            d2TH = 0d;
                            dRateScale = 0d;
                            clsImgAggrPrj.stCalibrationPoint stPoint = new clsImgAggrPrj.stCalibrationPoint();
                            CalibrationCircle = m_RefCalibration.getCalibrationCircle(cdex);

                            clsImgAggrPrj.stCalibrationPoint pt_theory_circle = CalibrationCircle.GetTheoryPoint(rdexSec);
                            stPoint.dAngle = pt_theory_circle.dAngle;

                            dRateScale = CalibrationCircle.GetPointRate(stPoint.dAngle);


                            // The enabled flag comes straight from the Gnuplot peak. The position
                            // and two theta are still computed when it is false.
                            stPoint.bEnable = pPeak[cdex].stPeak.bEnabled;          //1=OK，0はそのまま
                            stPoint.pfPos = new PointF((float)(pPeak[cdex].stPeak.pPos.X), (float)(pPeak[cdex].stPeak.pPos.Y));
                            d2TH = CLS_STRATEGY.getDistance2Point(stPoint.pfPos.X, stPoint.pfPos.Y, pf_Center.X, pf_Center.Y);

                            stPoint.dDistance = d2TH;

                            //2012.04.09 Add. Start ↓↓↓
                            double dRates = d2TH / dRateScale;

                            stPoint.dTwoTheta = Math.Atan(dRates / dDetectorPitch);
                            //2012.04.09 Add. Start ↑↑↑

                            stPoint.dValue = pPeak[cdex].stPeak.dValue;

                            // A failed Gnuplot peak also disables the theory point, matching what
                            // the local branch does.
                            if (!stPoint.bEnable)
                            {
                                pt_theory_circle.bEnable = false;
                            }

                            CalibrationCircle.SetSurveyData(rdexSec, stPoint);
                            CalibrationCircle.SetTheoryData(rdexSec, pt_theory_circle);

                            m_RefCalibration.updateCalibrationCircle(cdex, CalibrationCircle);

                            ap = "D=" + pmDistance[cdex].ToString() + " FLG=" + stPoint.bEnable.ToString() + " Pos X=" + stPoint.pfPos.X.ToString() + " Y=" + stPoint.pfPos.Y.ToString() + " ";
                            ap = ap + "Angle=" + stPoint.dAngle.ToString() + " Dist=" + stPoint.dDistance.ToString() + " Val=" + stPoint.dValue.ToString();
                            Console.WriteLine(ap);

                        }//End Of 判定theory測定位置を探索＝＞平滑化＝＞Peak位置決定
                    }

                    #endregion

                    System.Console.WriteLine("[" + rdexSec.ToString() + "]" + "Survey: 近似OK");
                    System.Console.WriteLine("[" + rdexSec.ToString() + "]" + "Survey: OK");


                } // End Of for (int i = 0; i < intピーク角数; i++) 【回折角数分のループ】
                //--------------------【Testcode】 End --------------------

                #endregion


                //補正値追加した検量処理
                //Band = intWidth
                //つまりは補正された座標位置に対して理論値を求めるec

                //初期値表示
                sMax = "[max]" + pmDistance.Length.ToString() + "\t[cap]Refine Parameters...\t[vis]";
                // Phase two reports one step per reference spacing.
                worker.ReportProgress(0, sMax);

                for (int rdex = 0; rdex < pmDistance.Length; rdex++)
                {
                    //中断チェック
                    if (!fChkRunProcCancel(worker, e))
                    {
                        bRetc = false;
                        throw new System.Exception("[Refine] Interrupted.");
                    }

                    sSts = "[cap]Refine Parameters...\t[vis]";
                    worker.ReportProgress(rdex, sSts);

                    clsImgAggrPrj.stCalibrationParam paramater = new clsImgAggrPrj.stCalibrationParam();

                    // Each circle is refined on its own. The same paramater instance is
                    // overwritten by each of the three passes.
                    clsImgAggrPrj.clsCalibrationCircle CalibrationCircle = m_RefCalibration.getCalibrationCircle(rdex);
                    //Band =  intWidth とする
                    for (int mdex = 0; mdex < 3; mdex++)
                    {
                        //検量演算計算
                        System.Console.WriteLine("[" + mdex.ToString() + "] Refine Calibration ---");

                        //微調整　最小2乗法による演算
                        CalibrationCircle.RefineParameter(REFINE_CALIBRAION, (long)iCImg_X, (long)iCImg_Y, pmDistance[rdex], ref paramater);

                        //画像情報より得られた検量結果：dbCal_Center,dbCal_Distance,dbCal_WaveLength
                        sErr = "[" + mdex.ToString() + "] Reliability=" + paramater.dReliability.ToString();
                        sErr = sErr + " Center X=" + paramater.pfCenter.X.ToString() + ", Y=" + paramater.pfCenter.Y.ToString();
                        sErr = sErr + " Wevelength=" + paramater.dWaveLength.ToString() + " Distance=" + paramater.dDistance.ToString();
                        sErr = sErr + " Horizontal=" + paramater.dHorizontal.ToString() + " Vertical=" + paramater.dVertical.ToString();
                        Console.WriteLine(sErr);


                        // Only the quantities enabled in REFINE_CALIBRAION are written back into
                        // the circle, so the next pass starts from them.
                        if (REFINE_CALIBRAION.bCenter)
                            CalibrationCircle.Center = paramater.pfCenter;

                        // The refined distance is scaled back by 10^7 to match the scale used when
                        // the circle was built.
                        if (REFINE_CALIBRAION.bDistance)
                            CalibrationCircle.Distance = (paramater.dDistance) * Math.Pow(10, 7);

                        if (REFINE_CALIBRAION.bWaveLength)
                            CalibrationCircle.Wavelength = paramater.dWaveLength;

                        // Tilts are re-applied from the circle's own current values; the
                        // horizontal and vertical values in paramater are not used here.
                        CalibrationCircle.SetTilts(CalibrationCircle.Horizontal, CalibrationCircle.Vertical);

                    }//End Of 収束するまで補正

                    ls.Clear();
                    fSetRefResultDLog(ARR_REFINE_CALI_D[rdex].d, ARR_REFINE_CALI_D[rdex].n, paramater, ref ls);
                    // Only the third pass's parameters are logged and added to arrCalibParamAfter,
                    // giving one entry per reference spacing.
                    this.CLS_LOG.Write(ls.ToArray(), true);


                    //追加
                    //補正セクター単位
                    arrCalibParamAfter.Add(paramater);


                } // End Of for (rdex = 0; rdex < pmDistance.Length; rdex++)

                //------------------------
                //----- Analysis 境界 -----
                //------------------------------------------

                //基準量->WIDTH調整
                //Band = intWidth とする

                sSts = "[cap]Refine Parameters...\t[vis]";
                worker.ReportProgress(pmDistance.Length, sSts);

                //画像サイズ
                long glImage_X = (long)(((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width);
                long glImage_Y = (long)(((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height);


                //全体最小2乗法検量演算

                //判定ｶｳﾝﾄｾｯﾄ          
                AFTER_CALI_PARAM = m_RefCalibration.RefineCalibrationParam(3, REFINE_CALIBRAION, arrCalibParamAfter.ToArray(), dPixelpitchPerDistance_nm, glImage_X, glImage_Y);

                // AFTER_CALI_PARAM has just been produced by RefineCalibrationParam from the
                // per-reference entries, and is written to the log here.
                ls.Clear();
                fSetRefResultLog(AFTER_CALI_PARAM, ref ls);
                this.CLS_LOG.Write(ls.ToArray(), true);

                sAllClearMsg = "[cap]All Complete!\t[notvis]";
                bRetc = true;

            }
            catch (System.Exception xc)
            {
                // Cancellation and Gnuplot failures arrive here as exceptions. Their message
                // becomes the final status that the finally block reports.
                sAllClearMsg = "Err: " + xc.Message;
                bRetc = false;
            }
            finally
            {
                //---バックグラウンド終了
                worker.ReportProgress(0, sAllClearMsg);

                // Runs on success and on failure, so a started Gnuplot process is closed and the
                // reference dropped.
                if (gnuplot != null)
                {
                    if (arrTempFile.Count > 0)
                    {
                        gnuplot.deleteDataFile(arrTempFile);
                    }

                    gnuplot.exit();
                    gnuplot = null;
                }
            }

            return bRetc;
        }


        //------------------------------
        //関数名称：解析ファイル種別チェック
        //戻 り 値：dat ファイルの場合は true、それ以外は false を戻します。
        //引　　数：１）sFile　：チェックするファイル
        //　　　　　２）retErr ：エラーメッセージ
        //------------------------------
        public bool fChkAnalysisType(string sFile, ref string retErr)
        {
            // Returns false only when fChkEntryDat rejects the file. For example, a file failing
            // that check sets retErr to "- Not dat file. [path]" followed by CRLF.
            bool bRetc = true;
            retErr = "";
            bool isErr = false;
            string sErrMsg = "";

            //拡張子
            if (!fChkEntryDat(sFile))
            {
                isErr = true;
                sErrMsg = "Not dat file.";
            }

            if (isErr)
            {
                retErr = "- " + sErrMsg + " [" + sFile + "]\r\n";
                bRetc = false;
            }

            return bRetc;
        }

        //------------------------------
        //関数名称：データファイルチェック
        //解析可能、不能チェック（関数では抜けられない）
        private bool fChkAnalysisLn(string[] arrFile, ref string retErr)
        {
            // An empty list or more files than AnalysisMaxPlot returns false right away; a count
            // equal to the maximum is allowed.
            bool bRetc = true;
            retErr = "";

            //------------------------------
            //登録(Fileの有無)チェック
            //------------------------------
            if (arrFile.Length == 0)
            {
                retErr = "- Please set the [Analysis file list].\r\n";
                bRetc = false;
                return bRetc;
            }

            //------------------------------
            //ファイルサイズチェック（ユーザ設定されたサイズを超えた場合）
            //------------------------------
            if (arrFile.Length > CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot)
            {
                retErr = "- The number of the selected file exceeds the maximum value.(MAX: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + ")\r\n";
                bRetc = false;
                return bRetc;
            }

            //------------------------------
            //解析可能、不能チェック
            string sErrMsg;
            // Per-file type errors are appended to retErr without changing the return value, so a
            // caller must check retErr as well as the result.
            for (int idx = 0; idx < arrFile.Length; idx++)
            {
                sErrMsg = "";
                if (!fChkAnalysisType(arrFile[idx], ref sErrMsg))
                {
                    retErr = retErr + sErrMsg;
                }
            }

            return bRetc;
        }

        //-----------------------
        //戻り値、解析ﾘｽﾄで有効な解析数を返します
        //関数名：fGetValidRangeListData
        //-----------------------
        private int fGetValidRangeListData()
        {
            // Counts process slots, not ranges. A range whose process is enabled for both
            // individual and average adds 2, so three such ranges return 6.
            int iRetc = 0;

            if (ARR_RANGE_LIST.Count > 0)
            {
                clsImgAggrPrj.clsRangeSpecification pRange = null;
                for (int idx = 0; idx < ARR_RANGE_LIST.Count; idx++)
                {
                    pRange = ARR_RANGE_LIST[idx];

                    if (CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(pRange.Process))
                    {
                        iRetc++;
                    }

                    if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(pRange.Process))
                    {
                        iRetc++;
                    }

                }
            }

            return iRetc;
        }
        #endregion
    }
}
