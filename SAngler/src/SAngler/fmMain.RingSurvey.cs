/*
 * Runs the main form's background jobs and ring-calibration steps: saving the drawn mask as text,
 * writing an aggregated detector image to a binary file, and measuring diffraction rings sector by
 * sector. The survey path starts in GetSurveyData. It prepares a clsRefineCalibration with one
 * circle per ARR_REFINE_CALI_D entry. Then, for each of REFINE_CALI_SECTOR sectors, it samples a
 * strip of pixels around every theory point with GetWidthSurveyData and passes the strips to one
 * peak-picking helper. Each helper writes a survey point and a theory point, possibly disabled,
 * back into circle i, so circle i, ARR_REFINE_CALI_D[i] and strip i must stay aligned. The
 * remaining methods read those circles afterwards to judge points, count enabled points per d,
 * score theory against survey positions and estimate a refined center.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// Mask保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool SaveMaskData(object sender, DoWorkEventArgs e)
        {
            // Returns true only after the loop over all rows completes. An empty MSK_SAVE_FILE, a
            // failed mask read, a cancel or any exception leaves the result false. The output is
            // Shift_JIS text: three '#' header lines, then one line per image row that has mask
            // points.
            bool bRet = false;
            StreamWriter sw = null;
            BackgroundWorker worker = (BackgroundWorker)sender;

            List<string> arrSetting = new List<string>();
            string sFormat = "";
            try
            {

                if (this.MSK_SAVE_FILE.Length == 0)
                {
                    return bRet;
                }

                //
                // ここからメインループ
                //

                //
                // 出力枠の取得
                //  [y][x]
                long lHeight = this.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0].Height;
                long lWidth = this.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0].Width;
                string sImgFile = this.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0].FileName;

                // The jagged buffer is [row][column], one int per pixel of the first loaded image,
                // and uclPict.GetMaskData fills it below. At least one image must be loaded; an
                // empty ImageObjectList throws into the catch, which logs and returns false.
                int[][] iMaskData = new int[lHeight][];
                //  [y][x]
                for (int y = 0; y < (int)lHeight; y++)
                {
                    iMaskData[y] = new int[lWidth];
                }

                string sRet = "";

                sFormat = "<cap>Saving...\t<max>100\t<percent>";
                worker.ReportProgress(0, sFormat);

                // setting
                arrSetting.Add("-->> MaskSave Start.");
                arrSetting.Add(" - MaskFile: " + MSK_SAVE_FILE);
                arrSetting.Add(" - ImgFile: " + sImgFile);
                arrSetting.Add(" - Size: W=" + lWidth.ToString() + " H=" + lHeight.ToString());
                CLS_LOG.Write(arrSetting.ToArray(), true);

                // Opening with append set to false truncates an existing file. A failed mask read
                // or a cancel later therefore leaves a file holding only the header or the rows
                // written so far; the finally block closes it in every case.
                sw = new StreamWriter(MSK_SAVE_FILE, false, Encoding.GetEncoding("shift_jis"));


                bool bDebugOut = m_bDebug;

                string sTemp = "";

                sTemp = "";
                sTemp = "# ImageFile=" + sImgFile;

                sw.WriteLine(sTemp);

                sTemp = "# Width=" + lWidth.ToString();
                sw.WriteLine(sTemp);
                sTemp = "# Height=" + lHeight.ToString();
                sw.WriteLine(sTemp);


                // 1ラインごとのデータ取得
                //  [y][x]へ格納
                if (!uclPict.GetMaskData(ref iMaskData, ref sRet))
                {
                    // GetMaskData returns its error text through sRet; it is logged and the method
                    // returns false with the header already in the file.
                    CLS_LOG.HandleMessage(sRet, false, true, this.m_bDebug);
                    return bRet;
                }

                double dPercent = 0;

                //
                for (long lY = 0; lY < lHeight; lY++)
                {
                    // A cancel returns false at once; rows already written stay in the file, which
                    // finally closes.
                    if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(worker, e))
                    {
                        return (bRet);
                    }

                    int iCount = 0;
                    // 1 x-Line
                    Point[] arrPtLine = uclPict.GetMaskData1Line(iMaskData, (int)lY);

                    // Each point becomes 'X Y' and points are joined by tabs, e.g. points (3,7)
                    // and (4,7) give '3 7\t4 7'. A row with no points writes no line, so the file
                    // can hold fewer data lines than Height.
                    sRet = "";
                    for (int x = 0; x < arrPtLine.Length; x++)
                    {
                        if (iCount > 0)
                        {
                            sRet += "\t";
                        }

                        sRet = sRet + arrPtLine[x].X.ToString() + " " + arrPtLine[x].Y.ToString();
                        iCount++;
                    }
                    if (sRet.Length > 0)
                    {
                        sw.WriteLine(sRet);
                    }

                    // Percent is the share of rows done, rounded half away from zero: with Height
                    // 3 the three rows report 33, 67 and 100.
                    dPercent = Math.Round((((double)(lY + 1) / (double)lHeight) * 100), 0, MidpointRounding.AwayFromZero);

                    sFormat = "<cap>Saving...\t<percent>\t<vis>";
                    worker.ReportProgress((int)dPercent, sFormat);

                }//for


                sFormat = "<cap>All Complete !\t<vis>\t<percent>";

                worker.ReportProgress((int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight, sFormat);
                System.Threading.Thread.Sleep(250);// for inactivity of apply button

                bDebugOut = m_bDebug;

                CLS_LOG.WriteOneLine("<<-- MaskSave End.", true);
                bRet = true;

            }
            catch (Exception ex)
            {
                string sMessage = "Err fSaveMaskData: " + ex.Message;
                CLS_LOG.HandleMessage(sMessage, false, false, this.m_bDebug);

            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }
            return (bRet);
        }

        private bool funcOutputImageFile(object sender, DoWorkEventArgs e)
        {
            // Loads _arrDetcTargetFile into a fresh clsImgAggr, wraps its first image in
            // clsPilatusTif and writes the resulting bytes to _sDetcOutputPath. Returns true only
            // after the write. A LoadImgData that returns false gives false without touching
            // e.Cancel; an exception is logged with its stack trace and sets e.Cancel.
            bool bRet = false;
            StreamWriter sw = null;
            BackgroundWorker worker = (BackgroundWorker)sender;

            List<string> arrSetting = new List<string>();
            string sFormat = "";

            sFormat = "<cap>Output image file...\t<novis>";
            worker.ReportProgress(0, sFormat);

            clsImgAggr clsAggr = new clsImgAggr(null, false);
            clsCategoryDataInfo[] pCategory = null;
            stErrItem[] arrErr = null;

            try
            {
                if (CLS_SETUP.LoadImgData(_arrDetcTargetFile, false, null, "OutputImage", null, 0, 1.0f, 0.0, 0.0, 0.0, false, false, _iTotalLogicalProcessor, false, ref clsAggr, ref pCategory, ref arrErr))
                {
                    // Only the first aggregated image is wrapped; Offset and DataByte are set on
                    // the wrapper before any type change or byte conversion below.
                    clsPilatusTif clsPil = new clsPilatusTif(clsAggr.ImageObjectList[0])
                    {
                        Offset = 4096,
                        DataByte = 4
                    };

                    // Ave switches both types to double and calls AveImgData with the wrapper's
                    // file count; Add switches to long. Any other output type keeps whatever types
                    // the wrapper already had.
                    if (_emDetcOutputType.Equals(emDetcOutputType.Ave))
                    {
                        clsPil.DataType = emDataType.Double;
                        clsPil.ShowType = emDataType.Double;

                        clsPil.AveImgData(clsPil.FileCount);
                    }
                    else if (_emDetcOutputType.Equals(emDetcOutputType.Add))
                    {
                        clsPil.DataType = emDataType.Long;
                        clsPil.ShowType = emDataType.Long;
                    }

                    // SetImgByteData builds the whole output as one byte array, written in a
                    // single call below.
                    byte[] bytIMG = clsPil.SetImgByteData();

                    // File.Create truncates any existing file, so only the new data remains.
                    using (Stream fs = File.Create(_sDetcOutputPath))
                    {
                        using (var bw = new BinaryWriter(fs))
                        {
                            bw.Write(bytIMG);
                        }
                    }

                    // arrErr entries, per the message text, are inputs whose dark count exceeded
                    // the image count. Their file names go to SetInformation as one notice, while
                    // the image is still written and the method still returns true.
                    if (arrErr != null && arrErr.Length != 0)
                    {
                        List<string> lslFile = new List<string>();
                        for (int i = 0; i < arrErr.Length; i++)
                        {
                            lslFile.Add(arrErr[i].File);
                        }

                        string sMess = string.Format("The count value of Dark is larger than the count value of each image, and the denominator is negative.");

                        SetInformation(emInformationMode.DenominatorNegative, sMess, lslFile.ToArray());
                    }

                    bRet = true;
                    sFormat = "<cap>Output image file...done.\t<novis>";
                    worker.ReportProgress(0, sFormat);

                }

            }
            catch (Exception ex)
            {
                string sMessage = "Err funcOutputImageFile: " + ex.Message + "\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sMessage, false, false, this.m_bDebug);
                e.Cancel = true;
                bRet = false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }
            return (bRet);
        }

        #region Functions

        private void DebugWriteConsoleTheory(List<clsCalibrationCycleInfo> arrTheory)
        {
            bool bDebugOut = m_bDebug;

            // Formats each theory entry as one tab-separated line: enable flag, angle, X, Y,
            // distance, theta and value.
            for (int i = 0; i < arrTheory.Count; i++)
            {
                string sOutput =
                    arrTheory[i].bEnable.ToString() + "\t" +
                    arrTheory[i].dAngle.ToString() + "\t" +
                    arrTheory[i].pfPos.X.ToString() + "\t" +
                    arrTheory[i].pfPos.Y.ToString() + "\t" +
                    arrTheory[i].dDistance.ToString() + "\t" +
                    arrTheory[i].dTheta.ToString() + "\t" +
                    arrTheory[i].dValue.ToString();
            }


        }

        #endregion

        public void SetConversionFactor(emAbsBaseType emMode, double dValue)
        {
            // Stores the mode and factor on the form, then passes the same pair to all three
            // sub-panels so their conversion-factor boxes show one value.
            ConversionFactorType = emMode;
            ConversionFactor = dValue;

            uclSub1.ntbConversionFactor_setValue(dValue, emMode);
            uclSub2.ntbConversionFactor_setValue(dValue, emMode);
            uclSub3.ntbConversionFactor_setValue(dValue, emMode);
        }

        private bool GetWidthSurveyData(PointF pos, double angle, int width, int imgWidth, int imgHeight, ref stImageInfo[] retArr)
        {
            // Samples the strip that clsSettingUtil.getCoordinate2Distance builds from pos, angle
            // and width, and fills each point's value from the first loaded image. Points outside
            // the imgWidth by imgHeight frame, or with a non-zero mask value, stay in the list
            // marked disabled with a NaN value, so retArr stays aligned with the strip. Returns
            // true if at least one point received an image value.
            List<stImageInfo> arrRet = new List<stImageInfo>();
            bool Ret = false;

            clsSettingUtil.getCoordinate2Distance(pos, angle, width, ref arrRet);

            // Walking from the end lets each changed copy be written back by RemoveAt and Insert
            // at the same index, leaving the order of the other entries unchanged.
            for (int i = arrRet.Count - 1; i >= 0; i--)
            {
                stImageInfo stRet = arrRet[i];

                // Bounds are checked before the mask and image are read, so those lookups only see
                // in-frame coordinates; with imgWidth 1024 a point at X=1024 is rejected.
                if (stRet.pPos.X >= imgWidth || stRet.pPos.Y >= imgHeight || stRet.pPos.X < 0 || stRet.pPos.Y < 0)
                {
                    stRet.bEnabled = false;
                    stRet.dValue = double.NaN;

                    arrRet.RemoveAt(i);
                    arrRet.Insert(i, stRet);
                    continue;
                }

                // A mask value of 0 is the only case that reads the image and counts toward a true
                // result.
                if (CLS_SETUP.GetMaskData(stRet.pPos.X, stRet.pPos.Y) == 0)
                {
                    double dImg = CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0].getImgData(stRet.pPos.X, stRet.pPos.Y);

                    stRet.dValue = dImg;

                    arrRet.RemoveAt(i);
                    arrRet.Insert(i, stRet);

                    Ret = true;
                }
                else
                {
                    stRet.bEnabled = false;
                    stRet.dValue = double.NaN;

                    arrRet.RemoveAt(i);
                    arrRet.Insert(i, stRet);

                }

                string sTemp = stRet.i.ToString()
                    + "\t" + stRet.pPos.X.ToString()
                    + "\t"
                    + stRet.pPos.Y.ToString()
                    + "\t"
                    + stRet.dValue.ToString()
                    ;
            }


            retArr = arrRet.ToArray();

            return (Ret);
        }

        private bool GetSurveyData(BackgroundWorker bw, DoWorkEventArgs e,
            int iWidth,
            int iHeight,
            double[] arrD,
            double dPxDist,
            stCalibrationParam stParam,
            int iCount,
            int iMax,
            ref clsRefineCalibration retRef,
            ref string retErr)
        {
            // Prepares retRef, then measures every sector, and returns true when at least one
            // sector completes. With REFINE_CALI_SECTOR at 0 no sector runs and the result is
            // false. Any error or cancel is caught and logged, and its message is left in retErr.
            bool bRet = false;

            string sFormat = "";
            string sOption = "";

            // The parameter distance is multiplied by 10^7 before it reaches the calibration, the
            // same scaling GetCalMatch and RefineCenter apply.
            double dM = stParam.Distance * Math.Pow(10, 7);

            double dDistConverter = Math.Pow(10, 7);

            retErr = "";

            try
            {

                if (m_bDebugOmitCalibration)
                {
                    if (m_bDebug)
                    {
                    }
                }
                else
                {
                    bool ret = LINKAGE_EXTERNAL_EXE.bLinkageGnuplot;
                }

                // init runs first with the image size, sector count, pixel distance and the
                // current mask. Total parameters are set next, then setTheoryData is called once
                // per d in ARR_REFINE_CALI_D order; later code reads circle i as the one for
                // ARR_REFINE_CALI_D[i].
                retRef.init(iWidth, iHeight, REFINE_CALI_SECTOR, dPxDist,
                          CLS_SETUP.MaskData, m_bDebug);

                retRef.setCalibrationTotal(
                    stParam.WaveLength,
                    dM,
                    stParam.Horizontal,
                    stParam.Vertical,
                    stParam.Center);

                //
                // 各Dに対応するテーブルを取得
                //
                for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
                {
                    retRef.setTheoryData(ARR_REFINE_CALI_D[i].d);
                }

                //
                //Peak search and fitting
                //
                sOption = "<max>" + REFINE_CALI_SECTOR.ToString() + "\t<cap>Peak Fitting...";

                // A batch counter appears only for more than one run: iCount 0 of iMax 3 gives '
                // [1/3] '. With a single run sFormat stays empty and every caption in the loop
                // lacks a counter.
                if (iMax > 1)
                {
                    sFormat = " [" + (iCount + 1).ToString() + "/" + iMax.ToString() + "] ";
                }

                sOption += sFormat;

                sOption += "\t";
                bw.ReportProgress(0, sOption);

                bool bDebugOut = m_bDebug;

                // iDivMax is the progress step when m_bDebugOmitCalibration is set, clamped to
                // 1..10. 36 sectors give 3, so sectors 0, 3, 6 and so on report; 360 give 36,
                // clamped to 10; 5 give 0, raised to 1 so the modulo never divides by zero.
                int iDivMax = REFINE_CALI_SECTOR / 10;
                if (iDivMax > 10)
                {
                    iDivMax = 10;
                }
                if (iDivMax == 0)
                {
                    iDivMax = 1;
                }

                bool bRefDebug = false;




                for (int i = 0; i < REFINE_CALI_SECTOR; i++)
                {
                    // A cancel is turned into an exception so the catch logs it and returns false
                    // with retErr holding the interruption text.
                    if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e))
                    {
                        bRet = false;
                        throw new Exception("[Survey] Interrupted.");
                    }

                    // Without m_bDebugOmitCalibration every sector reports progress.
                    if (m_bDebugOmitCalibration)
                    {
                        if (i % iDivMax == 0)
                        {
                            bRefDebug = true;
                        }
                        else
                        {
                            bRefDebug = false;
                        }
                    }
                    else
                    {
                        bRefDebug = true;
                    }

                    if (bRefDebug)
                    {
                        sOption = "<cap>Peak Fitting...";

                        sOption += sFormat;

                        sOption += "\t<vis>";
                        bw.ReportProgress(i, sOption);
                    }


                    //
                    // theory position
                    //



                    clsSurveyCalData[] arrSurCal = new clsSurveyCalData[ARR_REFINE_CALI_D.Count];

                    // A fresh strip array per sector holds one entry per d. An entry is enabled
                    // only when GetWidthSurveyData finds at least one unmasked in-frame pixel
                    // around that circle's theory point for sector i, sampled over the width
                    // configured for that d.
                    for (int j = 0; j < ARR_REFINE_CALI_D.Count; j++)
                    {
                        arrSurCal[j] = new clsSurveyCalData();
                        arrSurCal[j].d = ARR_REFINE_CALI_D[j].d;
                        arrSurCal[j].bEnabled = false;
                        // 寄せ集めデータテーブル
                        stCalibrationPoint stPt = retRef.getCalibrationCircle(j).GetTheoryPoint(i);
                        if (GetWidthSurveyData(stPt.pfPos, stPt.dAngle, ARR_REFINE_CALI_D[j].iWidth, iWidth, iHeight, ref arrSurCal[j].stArrData))
                        {
                            arrSurCal[j].bEnabled = true;
                        }
                    }



                    // With m_bDebugOmitCalibration set, the brightest sample is taken directly;
                    // otherwise, with gnuplot linkage off, the center-value helper runs. With
                    // linkage on and the flag off, neither helper runs in this loop. A helper
                    // returning false ends all remaining sectors through the catch.
                    if (m_bDebugOmitCalibration)
                    {
                        if (!GetSurveyDataOmitGaussian(bw, e, i,
                            arrD,
                            ref retRef,
                            ref arrSurCal,
                            ref retErr))
                        {
                            throw new Exception("[Error] OmitGaussianFitting error.");
                        }
                    }
                    else if (!LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
                    {
                        if (!GetSurveyDataNoGnuplot(bw, e, i,
                            arrD,
                            ref retRef,
                            ref arrSurCal,
                            ref retErr))
                        {
                            throw new Exception("[Error] NonGnuplot error.");
                        }
                    }


                    bRet = true;

                    bDebugOut = m_bDebug;

                }


            }
            catch (Exception ex)
            {
                bRet = false;

                retErr = ex.Message;

                string sMessage = string.Format("GetSurveyData Err: {0}", ex.Message);
                CLS_LOG.HandleMessage(sMessage, false, true, true);

            }


            return (bRet);
        }

        private bool GetSurveyDataGnuplot(BackgroundWorker bw,
            DoWorkEventArgs e,
            int iIndex,
            double[] arrD,
            ref clsRefineCalibration retRef,
            ref clsSurveyCalData[] retSurCal,
            ref string retErr)
        {
            // Asks retRef.getPeakToGnuplot for peaks at the angle of circle 0's theory point for
            // this sector, then stores peak i as the survey point of circle i. The returned bool
            // is the peak call's result. arrPeak is indexed for every ARR_REFINE_CALI_D entry, so
            // it must hold that many items.
            bool bRet = false;
            retErr = "";

            string sTemp = "";

            List<string> arrTempDebug = new List<string>();
            arrTempDebug.Clear();

            //
            //Gnuplotの結果を反映させる
            //


            double dDistance = 0;


            stSurveyPeak[] arrPeak = null;

            clsCalibrationCircle cRef = retRef.getCalibrationCircle(0);
            stCalibrationPoint stTheory = cRef.GetTheoryPoint(iIndex);

            bRet = retRef.getPeakToGnuplot(stTheory.dAngle, false,
                arrD, retSurCal, out arrPeak);

            //
            // 求めた Peak位置から距離を計算する
            // 
            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                stCalibrationPoint stSurvey = new stCalibrationPoint();
                cRef = retRef.getCalibrationCircle(i);
                stTheory = cRef.GetTheoryPoint(iIndex);

                dDistance = 0;

                stSurvey.dAngle = stTheory.dAngle;

                stSurvey.bEnable = arrPeak[i].stPeak.bEnabled;
                stSurvey.pfPos = new PointF(
                   arrPeak[i].stPeak.pPos.X,
                   arrPeak[i].stPeak.pPos.Y
                   );

                dDistance = clsSettingUtil.getDistance2Point(
                    stSurvey.pfPos.X,
                    stSurvey.pfPos.Y,
                    cRef.Center.X,
                    cRef.Center.Y);
                stSurvey.dDistance = dDistance;

                // 2θ comes from the radial pixel distance: dY = distance × PxDist / Distance and
                // dTwoTheta = atan(dY) in radians. For example, distance 500, PxDist 0.1 and
                // Distance 100 give dY 0.5 and about 0.4636.
                double dY = dDistance * cRef.PxDist / cRef.Distance;

                stSurvey.dTwoTheta = Math.Atan(dY);


                stSurvey.dValue = arrPeak[i].stPeak.dValue;

                // A failed peak also disables the theory point for this sector, so GetCalMatch
                // skips the pair.
                if (!stSurvey.bEnable)
                {
                    stTheory.bEnable = false;
                }

                cRef.SetSurveyData(iIndex, stSurvey);

                cRef.SetTheoryData(iIndex, stTheory);

                // updateCalibrationCircle writes the edited circle back under index i once both
                // points are set.
                retRef.updateCalibrationCircle(i, cRef);

                sTemp = "D=" + arrD[i].ToString() +
                         " FLG=" + stSurvey.bEnable.ToString() +
                         " Pos X=" + stSurvey.pfPos.X.ToString() +
                         " Y=" + stSurvey.pfPos.Y.ToString() +
                         " ";

                sTemp += "Angle=" + stSurvey.dAngle.ToString() +
                         " Dist=" + stSurvey.dDistance.ToString() +
                         " Val=" + stSurvey.dValue.ToString();

            }//for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)

            return (bRet);
        }

        private bool GetSurveyDataNoGnuplot(BackgroundWorker bw,
            DoWorkEventArgs e,
            int iIndex,
            double[] arrD,
            ref clsRefineCalibration retRef,
            ref clsSurveyCalData[] retSurCal,
            ref string retErr)
        {
            // For each d, the survey point is the sample that retRef.getCenterValueInfo selects,
            // starting from the strip's brightest sample. If the strip is disabled or no sample is
            // selected, both the survey and theory points of this sector are disabled. Always
            // returns true. arrD must be no longer than retSurCal and the circle list, since all
            // three are indexed by i.
            retErr = "";

            string sTemp = "";

            int iMaxIndex = 0;
            int iMinIndex = 0;

            double dDistance = 0;

            for (int i = 0; i < arrD.Length; i++)
            {
                stCalibrationPoint stSurvey = new stCalibrationPoint();

                clsCalibrationCircle cRef = retRef.getCalibrationCircle(i);
                stCalibrationPoint stTheory = cRef.GetTheoryPoint(iIndex);

                stSurvey.dAngle = stTheory.dAngle;

                if (retSurCal[i].bEnabled)
                {
                    List<stImageInfo> arrRet = new List<stImageInfo>(retSurCal[i].stArrData);

                    stSurvey.bEnable = true;

                    // getMaxValueInfo gives the index of the largest value, which
                    // getCenterValueInfo takes as its start; the index it returns supplies
                    // position, distance and value.
                    clsSettingUtil.getMaxValueInfo(arrRet, out iMaxIndex);

                    if (retRef.getCenterValueInfo(arrRet, iMaxIndex, out iMinIndex))
                    {
                        stSurvey.pfPos = new PointF(arrRet[iMinIndex].pPos.X, arrRet[iMinIndex].pPos.Y);

                        dDistance = clsSettingUtil.getDistance2Point(
                            stSurvey.pfPos.X,
                            stSurvey.pfPos.Y,
                            cRef.Center.X,
                            cRef.Center.Y);

                        stSurvey.dDistance = dDistance;

                        double dY = stSurvey.dDistance * cRef.PxDist / cRef.Distance;


                        stSurvey.dTwoTheta = Math.Atan(dY);


                        stSurvey.dValue = arrRet[iMinIndex].dValue;

                    }
                    else
                    {
                        stTheory.bEnable = false;
                        stSurvey.bEnable = false;
                    }
                }
                else
                {
                    stTheory.bEnable = false;
                    stSurvey.bEnable = false;
                }


                // Both points are stored at sector iIndex even when disabled, so every sector of
                // every circle ends up with an entry.
                cRef.SetTheoryData(iIndex, stTheory);
                cRef.SetSurveyData(iIndex, stSurvey);

                retRef.updateCalibrationCircle(i, cRef);

                sTemp = "FLG=" + stSurvey.bEnable.ToString() +
                            " X=" + stSurvey.pfPos.X.ToString() +
                            " Y=" + stSurvey.pfPos.Y.ToString() +
                            " ";

                sTemp += "Angle=" + stSurvey.dAngle.ToString() +
                        " Dist=" + stSurvey.dDistance.ToString() +
                        " Val=" + stSurvey.dValue.ToString();
            }

            return (true);
        }

        private bool GetSurveyDataOmitGaussian(BackgroundWorker bw,
            DoWorkEventArgs e,
            int iIndex,
            double[] arrD,
            ref clsRefineCalibration retRef,
            ref clsSurveyCalData[] retSurCal,
            ref string retErr)
        {
            // Same loop as the center-value path, but the survey point is simply the strip's
            // brightest sample with no further search; only a disabled strip disables the points.
            // Always returns true.
            retErr = "";

            string sTemp = "";

            int iMaxIndex = 0;


            double dDistance = 0;


            for (int i = 0; i < arrD.Length; i++)
            {
                stCalibrationPoint stSurvey = new stCalibrationPoint();

                clsCalibrationCircle cRef = retRef.getCalibrationCircle(i);
                stCalibrationPoint stTheory = cRef.GetTheoryPoint(iIndex);

                stSurvey.dAngle = stTheory.dAngle;

                if (retSurCal[i].bEnabled)
                {
                    List<stImageInfo> arrRet = new List<stImageInfo>(retSurCal[i].stArrData);

                    stSurvey.bEnable = true;

                    clsSettingUtil.getMaxValueInfo(arrRet, out iMaxIndex);


                    stSurvey.pfPos = new PointF(arrRet[iMaxIndex].pPos.X, arrRet[iMaxIndex].pPos.Y);

                    // Distance runs from the circle center to the brightest sample and becomes 2θ
                    // the same way as in the other two paths.
                    dDistance = clsSettingUtil.getDistance2Point(cRef.Center, stSurvey.pfPos);
                    stSurvey.dDistance = dDistance;

                    double dY = stSurvey.dDistance * cRef.PxDist / cRef.Distance;


                    stSurvey.dTwoTheta = Math.Atan(dY);


                    stSurvey.dValue = arrRet[iMaxIndex].dValue;

                }
                else
                {
                    stTheory.bEnable = false;
                    stSurvey.bEnable = false;
                }


                cRef.SetTheoryData(iIndex, stTheory);
                cRef.SetSurveyData(iIndex, stSurvey);

                retRef.updateCalibrationCircle(i, cRef);

                sTemp = "FLG=" + stSurvey.bEnable.ToString() +
                            " X=" + stSurvey.pfPos.X.ToString() +
                            " Y=" + stSurvey.pfPos.Y.ToString() +
                            " ";

                sTemp += "Angle=" + stSurvey.dAngle.ToString() +
                        " Dist=" + stSurvey.dDistance.ToString() +
                        " Val=" + stSurvey.dValue.ToString();
            }

            return (true);
        }

        private void CreateTheoryCircles(stCalibrationParam stCondition, ref clsRefineCalibration retRef)
        {


            // Builds each circle's theory points from the same condition, one call per
            // ARR_REFINE_CALI_D entry.
            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                retRef.getCalibrationCircle(i).CreateTheoryCircle(stCondition);
            }

        }

        private void JudgeSurveyData(ref clsRefineCalibration retRef)
        {
            double dWidth = 0d;

            // Each circle judges its points with the strip width configured for its d, passed as a
            // double.
            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                dWidth = ARR_REFINE_CALI_D[i].iWidth;

                retRef.getCalibrationCircle(i).JudgeEnableData(dWidth);
            }

        }


        /// <summary>
        /// 配列中に帯数が1以上であるデータがあるかどうかを調べる
        /// </summary>
        /// <param name="arrParam"></param>
        /// <returns></returns>
        private bool CheckDataEnableNum(stCalibrationParam[] arrParam)
        {
            // True as soon as one parameter has at least one enabled point; an empty array gives
            // false.
            bool bRet = false;

            for (int i = 0; i < arrParam.Length; i++)
            {
                if (arrParam[i].EnableDataNum > 0)
                {
                    bRet = true;
                    break;
                }
            }

            return (bRet);
        }


        /// <summary>
        /// 帯数を取得する
        /// 与えられた配列になく、新たにDが追加された場合は帯数0として
        /// 配列へ１つ追加する
        /// </summary>
        /// <param name="cRef"></param>
        /// <returns></returns>
        private stCalibrationParam[] GetDataEnabledNum(clsRefineCalibration cRef)
        {
            // The list starts empty on every call, so a d is found only when the same d occurs
            // earlier in ARR_REFINE_CALI_D. A repeat keeps the first entry's D and N but takes the
            // later circle's count: d values 2.0, 1.5, 2.0 give two entries, and the 2.0 entry
            // holds circle 2's count. Output order follows first appearance.
            List<stCalibrationParam> arrParam = new List<stCalibrationParam>();

            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                stCalibrationParam stParam = new stCalibrationParam();

                // Matching uses exact equality on d, so values that differ only by rounding count
                // as different d.
                List<int> liFind = arrParam.Select((item, index) => new { item, index }).Where(ano => ano.item.D == ARR_REFINE_CALI_D[i].d).Select(ano => ano.index).ToList();
                int iFind = -1;
                if (liFind.Count == 0)
                {
                    iFind = -1;
                }
                else if (liFind[0] < 0)
                {
                    iFind = -1;
                }
                else
                {
                    iFind = liFind[0];
                }

                if (iFind < 0)
                {
                    stParam.D = ARR_REFINE_CALI_D[i].d;
                    stParam.N = ARR_REFINE_CALI_D[i].n;
                }
                else
                {
                    stParam = arrParam[iFind];
                }

                int iEnabled = cRef.getCalibrationCircle(i).GetEnableDataNum();

                stParam.EnableDataNum = iEnabled;

                if (iFind < 0)
                {
                    arrParam.Add(stParam);
                }
                else
                {
                    arrParam.RemoveAt(iFind);
                    arrParam.Insert(iFind, stParam);
                }

            }

            return (arrParam.ToArray());
        }




        /// <summary>
        /// Returns:
        ///     理論点と実測点の一致率。
        ///         位置が一致すれば 1.0 、 1ピクセル以内なら 0.8 として平均する
        /// </summary>
        /// <param name="stCondition"></param>
        /// <param name="cRef"></param>
        /// <returns></returns>
        private double GetCalMatch
            (stCalibrationParam stCondition, clsRefineCalibration cRef
            , long lImgWidth, long lImgHeight)
        {
            // Besides scoring, this rewrites every circle's center, distance (times 10^7),
            // wavelength and tilts from stCondition and recomputes its two-theta values and
            // default radii, so cRef is left set to this condition.
            double dMatchRatio = 0d;
            double q = 0d;
            double r = 0d;
            double sc = 0d;

            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                clsCalibrationCircle cDat = cRef.getCalibrationCircle(i);
                cDat.Center = new PointF(stCondition.Center.X, stCondition.Center.Y);
                cDat.Distance = stCondition.Distance * Math.Pow(10, 7); ;
                cDat.Wavelength = stCondition.WaveLength;
                cDat.SetTilts(stCondition.Horizontal, stCondition.Vertical);
                cDat.SetTwoTheta(); // だいぶ処理が重い、、、
                cDat.SetDefRadius();

                for (int j = 0; j < cDat.Count; j++)
                {
                    stCalibrationPoint stSur = cDat.GetSurveyPoint(j);
                    stCalibrationPoint stThe = cDat.GetTheoryPoint(j);

                    // A pair counts only if both points are enabled and both lie inside the image.
                    // Each counted pair adds 1.0 for an exact match, 0.8 within one pixel and 0
                    // beyond.
                    if (
                        (stSur.pfPos.X >= 0) &&
                        (stSur.pfPos.X < lImgWidth) &&
                        (stSur.pfPos.Y >= 0) &&
                        (stSur.pfPos.Y < lImgHeight) &&

                        (stThe.pfPos.X >= 0) &&
                        (stThe.pfPos.X < lImgWidth) &&
                        (stThe.pfPos.Y >= 0) &&
                        (stThe.pfPos.Y < lImgHeight) &&


                        (stSur.bEnable) &&
                        (stThe.bEnable))
                    {
                        double dDistance = clsSettingUtil.getDistance2Point(
                            stSur.pfPos,
                            stThe.pfPos);

                        double d = 0d;
                        if (dDistance == 0)
                        {
                            d = 1.0d;
                        }
                        else if (dDistance <= 1.0f)
                        {
                            d = 0.8;
                        }
                        sc += d;
                        q++;
                    }

                }
            }

            // Example: distances 0, 0.5 and 2 give sc 1.8 over q 3, a ratio of 0.6. With no
            // counted pair, or none within one pixel, the result is 0.
            if ((sc > 0) && (q > 0))
            {
                dMatchRatio = sc / q;
            }

            return (dMatchRatio);
        }


        /// <summary>
        /// 与えられた中心地より最も誤差が少ない中心点の推定点を得る。
        /// </summary>
        /// <param name="stCondition"></param>
        /// <param name="cRef"></param>
        /// <param name="retReliability"></param>
        /// <param name="retCenter"></param>
        /// <returns></returns>
        private bool RefineCenter(stCalibrationParam stCondition, clsRefineCalibration cRef
            , out double retReliability, out PointF retCenter)
        {
            // Sets every circle to stCondition, then asks two circles for a refined center: the
            // one with the most enabled points (the first on ties) and the first circle with at
            // least 15 enabled points. Success needs both, and the result is their average, e.g.
            // (100,200) and (102,198) give (101,199), with reliability the mean of the two. One
            // circle can fill both roles. On failure retCenter stays (0,0) and retReliability NaN.
            bool bRet = false;

            retCenter = new PointF();
            retReliability = double.NaN;

            PointF centerDist1 = new PointF();
            PointF centerDist2 = new PointF();

            double relDist1 = double.NaN;
            double relDist2 = double.NaN;

            int iFlg = 0;

            int iCount = 1;
            bool bDebug = m_bDebug;

            // With iCount 1 the loop runs once; a pass after the first would restart from the
            // center found so far.
            for (int k = 0; k < iCount; k++)
            {
                if (k > 0)
                {
                    stCondition.Center = new PointF(retCenter.X, retCenter.Y);
                }

                int iMaxF1EnableDataNum = -1;
                int iIndX = -1;

                for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
                {
                    clsCalibrationCircle cDat = cRef.getCalibrationCircle(i);
                    cDat.Center = new PointF(stCondition.Center.X, stCondition.Center.Y);
                    cDat.Distance = stCondition.Distance * Math.Pow(10, 7);
                    cDat.Wavelength = stCondition.WaveLength;
                    cDat.SetTilts(stCondition.Horizontal, stCondition.Vertical);
                    cDat.SetTwoTheta();
                    cDat.SetDefRadius();

                    int iEnableDataNum = cDat.GetEnableDataNum();
                    if (iMaxF1EnableDataNum < iEnableDataNum)
                    {
                        iIndX = i;
                        iMaxF1EnableDataNum = iEnableDataNum;
                    }
                }

                // iFlg gains 1 here for the most-populated circle and 2 below for the first circle
                // with 15 or more points, so only 3 means both refinements succeeded.
                if (iIndX >= 0 && cRef.getCalibrationCircle(iIndX).RefineCenter(ref centerDist2, out relDist2))
                {
                    iFlg++;
                }

                for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
                {
                    clsCalibrationCircle cDat = cRef.getCalibrationCircle(i);
                    if (cDat.GetEnableDataNum() >= 15 && cDat.RefineCenter(ref centerDist1, out relDist1))
                    {
                        iFlg += 2;
                        break;
                    }
                }

                if (iFlg == 3)
                {
                    retCenter.X = (centerDist1.X + centerDist2.X) / 2f;
                    retCenter.Y = (centerDist1.Y + centerDist2.Y) / 2f;
                    retReliability = (relDist1 + relDist2) / 2d;

                    if (bDebug)
                    {
                    }

                    bRet = true;
                    break;
                }
            }

            if (bDebug)
            {
            }
            return (bRet);
        }



    }
}
