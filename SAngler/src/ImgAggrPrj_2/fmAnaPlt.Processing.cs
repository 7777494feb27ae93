/*
 * Computes per-file scale factors against a chosen standard file, runs the settings and Guinier
 * result dialogs, carries out the chosen setting action, and writes operation logs for the
 * analysis plot form. The factor paths read each file's data through cOrgData, store the factor in
 * cShowData.dFactor and echo it into column 5 of dgPltFileList, with grid rows matching the order
 * of m_arrAnalysisList. Setting actions run only after the settings dialog closes with OK, and
 * they read m_cSettingInfo. Output and batch work run inside fmProgress. fAutorgAll, which takes a
 * BackgroundWorker as sender, writes m_arrAnaGuiResult at the same index as each m_arrAnalysisList
 * entry, so the two lists must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ImgAggrPrj_2
{
public partial class fmAnaPlt : Form
{
    #region "Function"

    /// <summary>
    /// Peak位置探索 関数(RangeStart-Last範囲のPeak座標を取得)
    /// </summary>
    /// <param name="cAna">clsAnalysisInfo</param>
    /// <param name="emCls">emAnaPltMode</param>
    /// <param name="cRange">clsDblRange</param>
    /// <param name="retPeak">結果格納</param>
    private void fGetPeakLocToRange(clsAnalysisInfo cAna, emAnaPltMode emCls, clsDblRange cRange, ref PointF retPeak)
    {
        // Reset first so that a failed or unsupported lookup returns (0,0), which
        // fSetFactorToPeakLoc treats as no peak.
        retPeak = new PointF();

        emMaxMinType emValue = emMaxMinType.None;

        clsDblRange cValue = new clsDblRange(double.NaN, double.NaN);
        clsDblRange cXValue = new clsDblRange(double.NaN, double.NaN);

        switch (emCls)
        {
            case emAnaPltMode.Log:
                emValue = emMaxMinType.I;
                break;

            case emAnaPltMode.Kratky:
                emValue = emMaxMinType.IQ2;
                break;

            case emAnaPltMode.Guinier:
                emValue = emMaxMinType.I;
                break;

            default:
                break;
        }

        if (!emValue.Equals(emMaxMinType.None))
        {
            switch (emCls)
            {
                case emAnaPltMode.Log:
                case emAnaPltMode.Kratky:
                    // Searches over X inside cRange and takes the Max of the returned X range and
                    // the Max of the value range as the peak point. A false return leaves (0,0).
                    if (cAna.cOrgData.getMaxMinToRangeX(cRange, emValue, ref cXValue, ref cValue))
                    {
                        retPeak.X = (float)cXValue.Max;
                        retPeak.Y = (float)cValue.Max;
                    }
                    break;

                case emAnaPltMode.Guinier:
                    // Guinier plots against X squared, so this path uses the squared-axis lookup
                    // instead.
                    if (cAna.cOrgData.getMaxMinToRangeXSq(cRange, emValue, ref cXValue, ref cValue))
                    {
                        retPeak.X = (float)cXValue.Max;
                        retPeak.Y = (float)cValue.Max;
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 倍率算出 関数①(Y/dIかY/dIQ2か)
    /// </summary>
    /// <param name="stStd">stAnalysisData</param>
    /// <param name="stData">stAnalysisData</param>
    /// <param name="emCls">emAnaPltMode</param>
    /// <returns>倍率</returns>
    private double fGetMagnificationValue(stAnalysisData stStd, stAnalysisData stData, emAnaPltMode emCls)
    {
        // Divides the standard's value by the data's value: dI in Log mode, dIQ2 in Kratky mode.
        // For example, 50 / 25 gives 2. Any other mode returns 0.
        double dRes = 0;

        switch (emCls)
        {
            case emAnaPltMode.Log:
                dRes = stStd.dI / stData.dI;
                break;

            case emAnaPltMode.Kratky:
                dRes = stStd.dIQ2 / stData.dIQ2;
                break;

            default:
                break;
        }

        return dRes;
    }

    /// <summary>
    /// 倍率算出 関数②(Y/dIかY/dIQ2の平均値)
    /// </summary>
    /// <param name="arrStd">絞込みStdArray</param>
    /// <param name="arrData">絞込みDataArray</param>
    /// <param name="emCls">emAnaPltMode</param>
    /// <returns>平均倍率</returns>
    private double fGetFactorToRange(List<stAnalysisData> arrStd, List<stAnalysisData> arrData, emAnaPltMode emCls)
    {
        double dRet = 0;
        double dAve = 0;
        // Pairs points by index, so arrData must hold at least as many entries as arrStd. The sum
        // of ratios is divided by arrStd.Count. For example, ratios 2 and 4 average to 3.
        for (int i = 0; i < arrStd.Count; i++)
        {
            dAve += fGetMagnificationValue(arrStd[i], arrData[i], emCls);
        }
        // A sum that is zero, negative or NaN returns 0 instead of an average.
        if (dAve > 0)
        {
            dRet = dAve / arrStd.Count;
        }
        return dRet;
    }

    /// <summary>
    /// 倍率設定 関数①(scaleSetting:範囲指定フィッティング)
    /// </summary>
    /// <param name="iStdIdx"></param>
    /// <param name="cRange"></param>
    /// <returns></returns>
    private bool fSetFactorToRange(int iStdIdx, clsDblRange cRange, ref string retErr)
    {
        retErr = "";
        bool bRet = false;

        clsAnalysisInfo cStdInfo = m_arrAnalysisList[iStdIdx];
        List<stAnalysisData> arrStdData = new List<stAnalysisData>();

        try
        {
            // The standard's points inside cRange are the reference. If the standard has none, no
            // factor changes and the method returns false.
            if (cStdInfo.cOrgData.getArrDataToRange(cRange, ref arrStdData) && arrStdData.Count > 0)
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    List<stAnalysisData> arrData = new List<stAnalysisData>();
                    // A file with no points in cRange keeps its previous factor.
                    if (m_arrAnalysisList[i].cOrgData.getArrDataToRange(cRange, ref arrData) && arrData.Count > 0)
                    {
                        // This path uses each file's own emClass, while the peak modes use the
                        // form-wide m_cAnaFrmData.emClass.
                        double dBai = fGetFactorToRange(arrStdData, arrData, m_arrAnalysisList[i].emClass);
                        m_arrAnalysisList[i].cShowData.dFactor = dBai;
                        // Shows the factor in column 5 of row i, formatted to
                        // CLS_OUTPUT.DigitConcFactor decimal places.
                        dgPltFileList[5, i].Value = dBai.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                    }
                }
                // Success only requires the standard to have data in range. Files that were
                // skipped do not change the result.
                bRet = true;
            }
        }
        catch (Exception e)
        {
            // Any exception, including one from a file in the middle of the loop, reports failure.
            // Factors already written for earlier rows stay in place.
            retErr = "- " + e.Message;
            bRet = false;
        }

        return bRet;
    }

    /// <summary>
    /// 倍率設定 関数②(scaleSetting:ピーク指定フィッティング)
    /// </summary>
    /// <param name="iStdIdx"></param>
    /// <param name="cRange"></param>
    /// <returns></returns>
    private bool fSetFactorToPeakLoc(int iStdIdx, clsDblRange cRange, ref string retErr)
    {
        retErr = "";
        bool bRet = false;

        clsAnalysisInfo cStdInfo = m_arrAnalysisList[iStdIdx];
        PointF stdPeak = new PointF();
        try
        {
            // Finds the standard's peak inside cRange using the form-wide mode.
            fGetPeakLocToRange(cStdInfo, m_cAnaFrmData.emClass, cRange, ref stdPeak);
            // PointF starts at (0,0), and fGetPeakLocToRange leaves it there when no peak is
            // found, so an empty point is treated as no peak. The NaN can only come from the data
            // itself.
            if (!double.IsNaN(stdPeak.Y) && !stdPeak.IsEmpty)
            {
                // Collapses the range to the single X of the standard's peak, so each file is read
                // at that X. For example, a peak Y of 120 and a file value of 40 give a factor of
                // 3.
                cRange = new clsDblRange(stdPeak.X, stdPeak.X);
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    double dData;
                    switch (m_cAnaFrmData.emClass)
                    {
                        case emAnaPltMode.Log:
                        case emAnaPltMode.Kratky:
                            dData = fGetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
                            // continue moves on to the next file and keeps this file's old factor.
                            if (double.IsNaN(dData))
                            {
                                continue;
                            }
                            double dBai = stdPeak.Y / dData;
                            m_arrAnalysisList[i].cShowData.dFactor = dBai;
                            dgPltFileList[5, i].Value = dBai.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                            break;

                        // Same arithmetic as the Log and Kratky case; the value is read through
                        // the Guinier mode.
                        case emAnaPltMode.Guinier:
                            dData = fGetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
                            if (double.IsNaN(dData))
                            {
                                continue;
                            }
                            double dBai2 = stdPeak.Y / dData;
                            m_arrAnalysisList[i].cShowData.dFactor = dBai2;
                            dgPltFileList[5, i].Value = dBai2.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                            break;

                        // Other modes change no factor, but the method still reports success once
                        // a peak was found.
                        default:
                            break;
                    }
                }
                bRet = true;
            }
        }
        catch (Exception e)
        {
            retErr = "- " + e.Message;
            bRet = false;
        }

        return bRet;
    }

    /// <summary>
    /// 倍率設定 関数③(scaleSetting:Peak相対値指定フィッティング)
    /// </summary>
    /// <param name="iStdIdx"></param>
    /// <param name="cRange"></param>
    /// <param name="retErr"></param>
    /// <returns></returns>
    private bool fSetFactorToPeakVal(int iStdIdx, clsDblRange cRange, ref string retErr)
    {
        retErr = "";
        bool bRet = false;

        clsAnalysisInfo cStdInfo = m_arrAnalysisList[iStdIdx];
        double dStd = double.NaN;
        try
        {
            // Unlike peak location mode, every file is read over the whole cRange, not at the
            // standard's peak X.
            dStd = fGetPeakValueToRange(cStdInfo, m_cAnaFrmData.emClass, cRange);
            if (!double.IsNaN(dStd))
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    double dData = fGetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
                    if (!double.IsNaN(dData))
                    {
                        // For example, a standard value of 90 and a file value of 30 give a factor
                        // of 3. A file whose value is NaN keeps its old factor.
                        double dBai = dStd / dData;
                        m_arrAnalysisList[i].cShowData.dFactor = dBai;
                        dgPltFileList[5, i].Value = dBai.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                    }
                }
                bRet = true;
            }
        }
        catch (Exception e)
        {
            retErr = "- " + e.Message;
            bRet = false;
        }

        return bRet;
    }

    /// <summary>
    /// 倍率リセット(Factor=1にする)
    /// </summary>
    private void fResetFactorValue()
    {
        // A factor of 1 leaves every curve unscaled.
        for (int i = 0; i < m_arrAnalysisList.Count; i++)
        {
            m_arrAnalysisList[i].cShowData.dFactor = 1;
        }
        // Pushes the reset values through the same store-and-redraw path that other factor changes
        // use.
        fUpdateFactor();
    }

    /// <summary>
    /// GUI変更があった時にFactor列再計算
    /// </summary>
    private void fUpdateFactor()
    {
        // Stores the list before fUpdatePlot runs. The redraw is wrapped in BeginControlUpdate and
        // EndControlUpdate on chtMain, and those two calls must stay paired.
        fSetArrAnalysisListToMem();
        BeginControlUpdate(chtMain);
        fUpdatePlot();
        EndControlUpdate(chtMain);
    }

    #endregion "Function"

    #region "Show"

    /// <summary>
    /// 各設定Formの表示
    /// </summary>
    /// <param name="emSet"></param>
    private void fShowSettingForm(emSettingMode emSet)
    {
        // Stops when fChkDataCount fails; the dialog below reads m_arrAnalysisList[0].
        if (!fChkDataCount())
        { return; }

        clsSettingInfo cSet;
        // Starts from defaults taken from the current view. When saved settings exist, a clone of
        // them is used instead, so the dialog edits a copy.
        cSet = fSetDefSettingInfo();
        if (m_cSettingInfo != null)
        {
            cSet = m_cSettingInfo.Clone();
        }

        fmAnaPltSettings fm = new fmAnaPltSettings(this, emSet, cSet, m_arrAnalysisList[0].cOrgData, m_sChartLabelX + m_sChartLabelXUnit, this.m_bDebug);
        DialogResult dret = fm.ShowDialog(this);
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
        fm.Dispose();

        if (dret == System.Windows.Forms.DialogResult.OK)
        {
            // Only OK starts processing. The processing steps read m_cSettingInfo, not the local
            // cSet.
            fProcessSetting(emSet);
        }
    }

    /// <summary>
    /// Gui解析Result結果の表示
    /// </summary>
    private void fShowGuiAnaForm(clsAnaGuiResult cRes, bool bAuto = false)
    {
        // Works on the selected file. The same index picks the slot in m_arrAnaGuiResult.
        clsAnalysisInfo cAnaInfo = m_arrAnalysisList[m_iFileListSelectIndex];
        // Gives the dialog the full X extent of all data, not just the visible range.
        clsDblRange cAllRange = new clsDblRange(PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MAX.X);

        clsGuinierAnalysis cGuiAna = new clsGuinierAnalysis(cAnaInfo.sId, cAnaInfo.sFileName, cAnaInfo.cOrgData, cRes, CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt);
        fmGuiAnalysis fm = new fmGuiAnalysis(bAuto, CLS_LOG, cGuiAna, m_cAnaFrmData, cAllRange, cAnaInfo.sDate, m_bDebug);

        DialogResult dret = fm.ShowDialog(this);
        fm.Dispose();

        if (dret == System.Windows.Forms.DialogResult.OK)
        {
            // Replaces the entry at the same index, so both lists stay aligned.
            m_arrAnaGuiResult.RemoveAt(m_iFileListSelectIndex);
            m_arrAnaGuiResult.Insert(m_iFileListSelectIndex, cGuiAna.ResultData);

            // Calls the scroll handler with null arguments to refresh the shown result. It then
            // redraws the Guinier line inside the chart update pair.
            sbvGuiResult_Scroll(null, null);
            BeginControlUpdate(chtMain);
            fDrawGuinierLine();
            EndControlUpdate(chtMain);
            Refresh();
        }
    }

    #endregion "Show"

    #region "FormProcessing"

    /// <summary>
    /// Form設定後の処理
    /// </summary>
    /// <param name="emSet"></param>
    private void fProcessSetting(emSettingMode emSet)
    {
        bool bRet = false;
        // isSp controls the success message. Range clears it, so a successful range change shows
        // nothing.
        bool isSp = true;
        string retErr = "";
        string err = "";

        try
        {
            // An emSet that matches no case leaves bRet false and shows the failure message.
            switch (emSet)
            {
                case emSettingMode.Range:
                    // 範囲設定処理
                    bRet = fProcEntryRange(ref err);
                    isSp = false;
                    break;

                case emSettingMode.OutData:
                    // Guiデータデータ出力
                    bRet = fProcEntryOutput(ref err);
                    break;

                case emSettingMode.OutResult:
                    // Guiデータ結果出力
                    bRet = fProcEntryOutResult(ref err);
                    break;

                case emSettingMode.Capture:
                    // キャプチャ画像出力
                    bRet = fProcEntryCapture(ref err);
                    break;

                case emSettingMode.Scale:
                    // スケール設定
                    bRet = fProcEntryScale(ref err);
                    break;
            }
        }
        catch (Exception e)
        {
            retErr = e.Message;
            bRet = false;
        }

        if (bRet)
        {
            if (isSp)
            {
                retErr = "The operation is completed." + "\r\n";
            }
        }
        else
        {
            // The failure text is followed by the step's own detail when the step set err.
            retErr = "The operation was failed." + "\r\n";
            if (err.Length > 0)
            { retErr += err; }
        }

        // retErr stays empty only when Range succeeds, so that is the one case with no message
        // box.
        if (retErr.Length > 0)
        {
            CLS_COMMON.showMsg(retErr, 0);
        }

    }

    /// <summary>
    /// 範囲設定の保存
    /// </summary>
    /// <returns></returns>
    private bool fProcEntryRange(ref string retErr)
    {
        retErr = "";

        fSetStatuslbl("Graph settings...");

        // Plot type and marker flag are copied from m_cSettingInfo before fDrawPlot runs.
        m_emPltType = m_cSettingInfo.emRngPltType;
        m_bPltMark = m_cSettingInfo.bRngPltMark;

        fDrawPlot();
        fDrawGuinierLine();

        // Stores the rounded lower corner from cRngStart and the upper corner from cRngLast before
        // fSetScaleArea runs.
        set_PLT_SHOW_VAL(false, m_cSettingInfo.cRngStart.X, m_cSettingInfo.cRngStart.Y);
        set_PLT_SHOW_VAL(true, m_cSettingInfo.cRngLast.X, m_cSettingInfo.cRngLast.Y);

        fSetScaleArea();

        fSetStatuslbl("Graph settings...Done.");

        return true;
    }

    /// <summary>
    /// 表示グラフ範囲指定の設定（有効桁数制限）
    /// </summary>
    /// <param name="bMax">Max or Min</param>
    /// <param name="dX">座標X</param>
    /// <param name="dY">座標Y</param>
    private void set_PLT_SHOW_VAL(bool bMax, double dX, double dY)
    {
        double dRes1 = 0.0;
        double dRes2 = 0.0;

        // Both corners are rounded to CLS_OUTPUT.DigitRange digits. The last argument to
        // getRoundNumeric is 1 for the upper corner and 2 for the lower corner.
        if (bMax)
        {
            dRes1 = CLS_COMMON.getRoundNumeric(dX, CLS_OUTPUT.DigitRange, 1);
            dRes2 = CLS_COMMON.getRoundNumeric(dY, CLS_OUTPUT.DigitRange, 1);
            PLT_SHOW_VAL_MAX = new PointF((float)dRes1, (float)dRes2);
            return;
        }

        dRes1 = CLS_COMMON.getRoundNumeric(dX, CLS_OUTPUT.DigitRange, 2);
        dRes2 = CLS_COMMON.getRoundNumeric(dY, CLS_OUTPUT.DigitRange, 2);
        PLT_SHOW_VAL_MIN = new PointF((float)dRes1, (float)dRes2);
    }

    private bool fProcEntryScale(ref string retErr)
    {
        retErr = "";
        string stX = "Scale ";

        // iSclFitMode 0 means peak fitting and 1 means range fitting. Any other value leaves only
        // "Scale " as the status text.
        if (m_cSettingInfo.iSclFitMode == 0)
        {
            stX += "peak fitting...";
        }
        else if (m_cSettingInfo.iSclFitMode == 1)
        {
            stX += "range fitting...";
        }

        fSetStatuslbl(stX);

        List<string> arrLog = new List<string>();

        arrLog.Clear();
        // The scale log is written before fSetFactorToScale changes any factor.
        fSetScaleLog(ref arrLog);
        CLS_LOG.Write(arrLog.ToArray(), true);

        bool bRet = fSetFactorToScale(ref retErr);

        fSetStatuslbl(stX + "Done.");

        return bRet;
    }

    private bool fProcEntryOutput(ref string retErr)
    {
        retErr = "";
        bool bRet = false;

        // Runs before the prompt, which shows m_cOutput.sPath.
        fSetOutputData();

        string sMsg = "";

        sMsg = "Output the data under the following folder?" + "\r\n\r\n";
        sMsg = sMsg + "[" + m_cOutput.sPath + "]" + "\r\n";

        // Only Yes goes on with the output. No and Cancel both stop here.
        if (CLS_COMMON.showMsg(sMsg, (int)MessageBoxButtons.YesNoCancel) != System.Windows.Forms.DialogResult.Yes)
        {
            retErr = "Processing was interrupted." + "\r\n";
            return false;
        }

        // Runs only after the user confirms with Yes.
        fSetArrAnalysisListToDG();

        fSetStatuslbl("Output analysis data...");

        List<string> arrLog = new List<string>();
        arrLog.Clear();

        fSetOutputAnalysisLog(emSettingMode.OutData, ref arrLog);
        CLS_LOG.Write(arrLog.ToArray(), true);

        bRet = fOutputAnalysisPrc();

        fSetStatuslbl("Output analysis data...Done.");

        return bRet;
    }

    private bool fProcEntryOutResult(ref string retErr)
    {
        retErr = "";
        bool bRet = false;

        fSetOutputData();

        string sMsg = "";

        sMsg = "Output the data under the following folder?" + "\r\n\r\n";
        sMsg = sMsg + "[" + m_cOutput.sPath + "]" + "\r\n";

        // Same Yes-only prompt as data output. This path does not call fSetArrAnalysisListToDG.
        if (CLS_COMMON.showMsg(sMsg, (int)MessageBoxButtons.YesNoCancel) != System.Windows.Forms.DialogResult.Yes)
        {
            retErr = "Processing was interrupted." + "\r\n";
            return false;
        }

        fSetStatuslbl("Output guinier result data...");

        List<string> arrLog = new List<string>();
        arrLog.Clear();

        fSetOutputAnalysisLog(emSettingMode.OutResult, ref arrLog);
        CLS_LOG.Write(arrLog.ToArray(), true);

        bRet = fOutputGuinierResultPrc();

        fSetStatuslbl("Output guinier result...Done.");

        return bRet;
    }

    private bool fProcEntryCapture(ref string retErr)
    {
        retErr = "";
        string sMsg = "Output capture image...";

        fSetStatuslbl(sMsg);

        List<string> arrLog = new List<string>();
        arrLog.Clear();

        fSetCaptureImageLog(ref arrLog);
        CLS_LOG.Write(arrLog.ToArray(), true);

        // Passes the saved capture file name, the info flag, the info placement and the image size
        // in pixels. retErr is passed on to fCapturePlot.
        bool bRet = fCapturePlot(m_cSettingInfo.sCapFile, m_cSettingInfo.bCapInfo, m_cSettingInfo.iCapInfoSpace, m_cSettingInfo.iCapImgWidth, m_cSettingInfo.iCapImgHeight, ref retErr);

        fSetStatuslbl(sMsg + "Done.");

        return bRet;
    }

    /// <summary>
    /// 現在の設定を取得
    /// </summary>
    /// <returns></returns>
    private clsSettingInfo fSetDefSettingInfo()
    {
        clsSettingInfo cRet = new clsSettingInfo();

        // Default range settings are the visible plot corners. The scale range spans the visible X
        // extent.
        cRet.cRngStart = new PointF(PLT_SHOW_VAL_MIN.X, PLT_SHOW_VAL_MIN.Y);
        cRet.cRngLast = new PointF(PLT_SHOW_VAL_MAX.X, PLT_SHOW_VAL_MAX.Y);
        cRet.emRngPltType = SeriesChartType.Line;

        cRet.cSclRange = new clsDblRange(PLT_SHOW_VAL_MIN.X, PLT_SHOW_VAL_MAX.X);

        cRet.sOutPath = "";

        cRet.bOutIndiv = true;
        cRet.bOutCollect = false;
        cRet.sOutCollect = "";

        cRet.bCapInfo = true;
        cRet.iCapInfoSpace = 0;
        cRet.bCapScale = true;
        cRet.iCapImgWidth = this.chtMain.Width;
        cRet.iCapImgHeight = this.chtMain.Height;
        // Aspect ratio is height over width; an 800 × 600 chart gives 0.75. This is double
        // division, so a zero width gives Infinity or NaN instead of an exception.
        cRet.dCapImgRaito = (double)cRet.iCapImgHeight / (double)cRet.iCapImgWidth;
        cRet.sCapFile = "";

        // Reset defaults cover the full data extent, not the visible one.
        cRet.cDefResetRangeStart = new PointF(PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
        cRet.cDefResetRangeLast = new PointF(PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);

        return cRet;
    }

    #endregion "FormProcessing"

    #region "ProcessingGuinierResult"

    /// <summary>
    /// Guinier解析結果保持リストProgressBar
    /// </summary>
    private bool fOutputGuinierResultPrc()
    {
        bool bRet = true;
        string retErr = "";

        CLS_LOG.WriteOneLine("-->> Output guinier result Start.", true);
        // fmProgress runs the handler. Cancel means the user stopped the work, Abort takes its
        // message from fm.getErrMsg, and any other result counts as success.
        fmProgress fm = new fmProgress("", bwOutputGuinierResult_DoWork);
        fm.Text = "Output guinier result";

        DialogResult dr = fm.ShowDialog(this);
        if (dr == DialogResult.Cancel)
        {
            retErr = "Processing was interrupted.";
            bRet = false;
        }
        else if (dr == DialogResult.Abort)
        {
            retErr = fm.getErrMsg();
            bRet = false;
        }
        // The error text is read before Dispose, because getErrMsg is called on fm.
        fm.Dispose();
        if (!bRet)
        {
            CLS_COMMON.showMsg(retErr, 0);
            CLS_LOG.WriteOneLine("Err fOutputGuinierResultPrc.", true);
        }
        // The end line is logged whether or not the work succeeded.
        CLS_LOG.WriteOneLine("<<-- Output guinier result End.", true);

        return bRet;
    }

    /// <summary>
    /// Autorg解析全ファイルProgressBar
    /// </summary>
    private bool fAutorgAllPrc()
    {
        bool bRet = true;
        string retErr = "";

        CLS_LOG.WriteOneLine("-->> Analysis Autorg all list files Start.", true);
        // Uses the same Cancel and Abort handling as the Guinier result output.
        fmProgress fm = new fmProgress("", bwAutorgAll_DoWork);
        fm.Text = "Autorg all list files.";

        DialogResult dr = fm.ShowDialog(this);
        if (dr == DialogResult.Cancel)
        {
            retErr = "Processing was interrupted.";
            bRet = false;
        }
        else if (dr == DialogResult.Abort)
        {
            retErr = fm.getErrMsg();
            bRet = false;
        }
        fm.Dispose();
        if (!bRet)
        {
            CLS_COMMON.showMsg(retErr, 0);
            CLS_LOG.WriteOneLine("Err fAutorgAllPrc.", true);
        }
        CLS_LOG.WriteOneLine("<<-- Analysis Autorg all list files End.", true);

        return bRet;
    }

    /// <summary>
    /// Output書込ProgressBar
    /// </summary>
    private bool fOutputAnalysisPrc()
    {
        bool bRet = true;
        string retErr = "";

        CLS_LOG.WriteOneLine("-->> Output Analysis data Start.", true);
        // Uses the same Cancel and Abort handling as the Guinier result output. Its failure log
        // line names fPltAnalysisPrc.
        fmProgress fm = new fmProgress("", bwOutputAnalysis_DoWork);
        fm.Text = "Output Analysis";

        DialogResult dr = fm.ShowDialog(this);
        if (dr == DialogResult.Cancel)
        {
            retErr = "Processing was interrupted.";
            bRet = false;
        }
        else if (dr == DialogResult.Abort)
        {
            retErr = fm.getErrMsg();
            bRet = false;
        }
        fm.Dispose();
        if (!bRet)
        {
            CLS_COMMON.showMsg(retErr, 0);
            CLS_LOG.WriteOneLine("Err fPltAnalysisPrc.", true);
        }
        CLS_LOG.WriteOneLine("<<-- Output Analysis End.", true);

        return bRet;
    }

    #endregion "ProcessingGuinierResult"

    #region "ProcessingOutputLog"

    /// <summary>
    /// ProcessingCancel返す
    /// </summary>
    /// <param name="bw"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    private bool fChkRunProcCancel(BackgroundWorker bw, DoWorkEventArgs e)
    {
        bool bRet = false;
        // Returns true to keep working. When a cancel is pending, it sets e.Cancel and returns
        // false, and callers then return at once.
        if (bw.CancellationPending)
        {
            e.Cancel = true;
        }
        else
        {
            bRet = true;
        }
        return bRet;
    }

    /// <summary>
    /// Log保持(解析データ、Guinier結果)
    /// </summary>
    /// <param name="emMode"></param>
    /// <param name="retArrLog"></param>
    private void fSetOutputAnalysisLog(emSettingMode emMode, ref List<string> retArrLog)
    {
        retArrLog.Clear();
        string sTmp = "";
        string sTmpType = "";

        string sTmpTitle = "";

        // Modes other than OutData and OutResult leave the type empty, so the title reads "Output
        // .".
        switch (emMode)
        {
            case emSettingMode.OutData:
                sTmpType = "analysis data";
                break;

            case emSettingMode.OutResult:
                sTmpType = "guinier result";
                break;
        }
        sTmpTitle = "Output " + sTmpType + ".";

        retArrLog.Add(sTmpTitle);
        retArrLog.Add(fGetLogFormInfo());
        retArrLog.Add(" - Output: " + m_cOutput.sPath);
        if (m_cOutput.bCollect)
        {
            sTmp = " - One File: " + m_cOutput.sCollectFile;
            retArrLog.Add(sTmp);
        }
        // The count includes every entry, disabled ones as well. The loop below writes a line only
        // for enabled entries.
        retArrLog.Add(" - File: " + CLS_COMMON.getFileNumStr(m_arrAnalysisList.Count));

        for (int i = 0; i < m_arrAnalysisList.Count; i++)
        {
            if (m_arrAnalysisList[i].bEnable)
            {
                sTmp = " -- " + m_arrAnalysisList[i].sFileName;
                sTmp += " Factor=" + m_arrAnalysisList[i].cShowData.dFactor.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                sTmp += " Conc=" + m_arrAnalysisList[i].cShowData.dConc.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                retArrLog.Add(sTmp);
            }
        }
    }

    /// <summary>
    /// Log保持(キャプチャ画像)
    /// </summary>
    /// <param name="retArrLog"></param>
    private void fSetCaptureImageLog(ref List<string> retArrLog)
    {
        retArrLog.Clear();
        retArrLog.Add("Output capture image.");
        retArrLog.Add(fGetLogFormInfo());
        retArrLog.Add(" - File: " + m_cSettingInfo.sCapFile);

        string sTmp = "None";
        // Placement is Top for 0 and Bottom for 1. With info turned off, or any other space value,
        // the log shows None.
        if (m_cSettingInfo.bCapInfo)
        {
            if (m_cSettingInfo.iCapInfoSpace == 0)
            {
                sTmp = "Top";
            }
            else if (m_cSettingInfo.iCapInfoSpace == 1)
            {
                sTmp = "Bottom";
            }
        }
        retArrLog.Add(" - Information: " + sTmp);

        sTmp = " - Plot size X=" + m_cSettingInfo.iCapImgWidth.ToString() + " Y=" + m_cSettingInfo.iCapImgHeight.ToString();
        retArrLog.Add(sTmp);

        sTmp = "";
        // Line with markers logs "Line+Point". Chart types other than Line and Point log an empty
        // value.
        if (m_emPltType.Equals(SeriesChartType.Line))
        {
            sTmp = "Line";
            if (m_bPltMark)
            { sTmp += "+Point"; }
        }
        else if (m_emPltType.Equals(SeriesChartType.Point))
        {
            sTmp = "Point";
        }

        retArrLog.Add(" - Plot type: " + sTmp);
    }

    /// <summary>
    /// Log保持(スケール)
    /// </summary>
    /// <param name="retArrLog"></param>
    private void fSetScaleLog(ref List<string> retArrLog)
    {
        retArrLog.Clear();

        string sTmp = "";
        if (m_cSettingInfo.iSclFitMode == 0)
        {
            sTmp = "Peak fit";
        }
        else if (m_cSettingInfo.iSclFitMode == 1)
        {
            sTmp = "Range fit";
        }

        retArrLog.Add("Scale: " + sTmp);
        retArrLog.Add(fGetLogFormInfo());

        // Range bounds use the default double ToString, with no digit limit.
        sTmp = " - Range: " + m_cSettingInfo.cSclRange.Min.ToString() + " - " + m_cSettingInfo.cSclRange.Max.ToString();
        retArrLog.Add(sTmp);
    }

    /// <summary>
    /// Log保持(AutorgAll開始)
    /// </summary>
    /// <param name="retArrLog"></param>
    private void fSetAllAutorgLog(ref List<string> retArrLog)
    {
        retArrLog.Clear();

        retArrLog.Add("Analysis all Autorg");
        retArrLog.Add(fGetLogFormInfo());

        // Lists every file, whatever its bEnable flag.
        retArrLog.Add(" - File: " + CLS_COMMON.getFileNumStr(m_arrAnalysisList.Count));
        for (int i = 0; i < m_arrAnalysisList.Count; i++)
        {
            retArrLog.Add(" -- " + m_arrAnalysisList[i].sFileName);
        }
    }

    /// <summary>
    /// Log保持(Autorg結果)
    /// </summary>
    /// <param name="sFile"></param>
    /// <param name="bSuccess"></param>
    /// <param name="retArrLog"></param>
    private void fSetAutorgLog(string sFile, bool bSuccess, ref List<string> retArrLog)
    {
        retArrLog.Clear();

        string sTmp = "OK.";
        if (!bSuccess)
        { sTmp = "NG."; }

        retArrLog.Add("Analysis Autorg");
        retArrLog.Add(fGetLogFormInfo());
        retArrLog.Add(" - File: " + sFile + " ..." + sTmp);
    }

    /// <summary>
    /// Log保持(FileList追加)
    /// </summary>
    /// <param name="arrAdd"></param>
    /// <param name="retArrLog"></param>
    private void fSetAddFileLog(List<string> arrAdd, ref List<string> retArrLog)
    {
        retArrLog.Clear();

        retArrLog.Add("Analysis FileList Add");
        retArrLog.Add(fGetLogFormInfo());

        retArrLog.Add(" - File: " + CLS_COMMON.getFileNumStr(arrAdd.Count));

        for (int i = 0; i < arrAdd.Count; i++)
        {
            retArrLog.Add(" -- " + arrAdd[i]);
        }
    }

    /// <summary>
    /// Log保持(FileList削除)
    /// </summary>
    /// <param name="sDelFile"></param>
    /// <param name="retArrLog"></param>
    private void fSetDelFileLog(string sDelFile, ref List<string> retArrLog)
    {
        retArrLog.Clear();

        retArrLog.Add("Analysis FileList Delete");
        retArrLog.Add(fGetLogFormInfo());
        retArrLog.Add(" - File: " + sDelFile);
    }

    /// <summary>
    /// Log情報のフォーマット
    /// </summary>
    /// <returns></returns>
    private string fGetLogFormInfo()
    {
        // Produces one line of the form " - Form: name/ Class: class/ Hwnd: handle". Every log
        // builder above inserts it as the second line.
        string sTmp = " - Form: " + m_cAnaFrmData.sName + "/";
        sTmp = sTmp + " Class: " + CLS_ANAPLT.getClassName(m_cAnaFrmData.emClass, false) + "/";
        sTmp = sTmp + " Hwnd: " + m_cAnaFrmData.hwndFrm.ToString();
        return sTmp;
    }

    #endregion "ProcessingOutputLog"

    #region "AutorgProc"

    /// <summary>
    /// Runs CLS_AUTORG.autorg on each file by name and rewrites the matching m_arrAnaGuiResult
    /// entry. It returns false only when cancelled, with e.Cancel set; otherwise it returns true
    /// even if some files failed.
    /// </summary>
    private bool fAutorgAll(object sender, DoWorkEventArgs e)
    {
        bool bRet = false;

        BackgroundWorker bw = (BackgroundWorker)sender;

        string sExeMsg = "";
        string sLogMsg = "";

        bool bRes = false;
        double dCal = 0.0;
        double dLim = 0.0;

        sLogMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> Analysis Autorg all Start";
        System.Console.WriteLine(sLogMsg);

        // Checks for a cancel before the shared format is set, so an early cancel changes nothing.
        if (!fChkRunProcCancel(bw, e))
        {
            return bRet;
        }

        // Sets the shared CLS_AUTORG output format once for all files.
        CLS_AUTORG.Format = emOutputFormat.Csv;

        // The first report carries tab-separated tagged parts: [max] with the file count, [cap]
        // with the caption, and [vis]. Later reports pass i as the progress value.
        sExeMsg = "[max]" + m_arrAnalysisList.Count.ToString();
        sExeMsg += "\t" + "[cap]Autorg all list files..." + "\t" + "[vis]";
        bw.ReportProgress(0, sExeMsg);

        for (int i = 0; i < m_arrAnalysisList.Count; i++)
        {
            if (!fChkRunProcCancel(bw, e))
            {
                return bRet;
            }

            // Results come back through the shared CLS_AUTORG.m_stResultData. They are read below
            // before the next file's call overwrites them.
            bRes = CLS_AUTORG.autorg(m_arrAnalysisList[i].sFileName);

            clsAnalysisInfo cAna = m_arrAnalysisList[i];
            // Slot i must already exist in m_arrAnaGuiResult, because the two lists are indexed
            // together.
            clsAnaGuiResult cRes = m_arrAnaGuiResult[i];

            cRes.dConc = cAna.cShowData.dConc;
            cRes.sId = cAna.sId;
            cRes.sFileName = cAna.sFileName;

            string sXType = "";
            // For example, a label "q^2" gives sXType "q". A label without "^2" gives an empty
            // string.
            if (System.Text.RegularExpressions.Regex.IsMatch(m_sChartLabelX, @"\^2"))
            {
                sXType = m_sChartLabelX.Replace("^2", "").Trim();
            }
            cRes.sXType = sXType;

            if (bRes)
            {
                cRes.bLineEnable = true;
                cRes.dRg = CLS_AUTORG.m_stResultData.dRg;
                cRes.dDRg = CLS_AUTORG.m_stResultData.dRgStdev;
                cRes.dI0 = CLS_AUTORG.m_stResultData.dI0;
                cRes.dDI0 = CLS_AUTORG.m_stResultData.dI0Stdev;
                // Per-concentration values divide by cOrgData.dConc, although dConc above is
                // copied from cShowData. A zero concentration gives Infinity or NaN.
                cRes.dI0PerC = cRes.dI0 / cAna.cOrgData.dConc;
                cRes.dDI0PerC = cRes.dDI0 / cAna.cOrgData.dConc;
                // Shifts the returned point numbers down by one for index use; points 5 to 40
                // become 4 to 39.
                cRes.cRangePt = new clsDblRange(CLS_AUTORG.m_stResultData.iFirstPoint - 1, CLS_AUTORG.m_stResultData.iLastPoint - 1);
                cRes.dQuality = CLS_AUTORG.m_stResultData.dQuality;
                cRes.iAggregated = CLS_AUTORG.m_stResultData.iAggregated;

                dCal = cAna.cOrgData.getAxisXValueToIndex(CLS_AUTORG.m_stResultData.iFirstPoint - 1);
                dLim = cAna.cOrgData.getAxisXValueToIndex(CLS_AUTORG.m_stResultData.iLastPoint - 1);
                cRes.cRangeX = new clsDblRange(dCal, dLim);

                // The same point range on the squared axis. The fitted line below spans it.
                dCal = cAna.cOrgData.getAxisXSqValueToIndex(CLS_AUTORG.m_stResultData.iFirstPoint - 1);
                dLim = cAna.cOrgData.getAxisXSqValueToIndex(CLS_AUTORG.m_stResultData.iLastPoint - 1);
                cRes.cRangeXsq = new clsDblRange(dCal, dLim);

                // cSRgLimit is filled through ref from the squared range and Rg.
                fGetSRgLimit(cAna, cRes.cRangeXsq, cRes.dRg, ref cRes.cSRgLimit);

                // The Guinier line is ln I = ln I0 − (Rg²/3)·X². For example, Rg 30 gives slope
                // −300, and I0 100 gives intercept about 4.605, so at 0.001 the line is about
                // 4.305.
                cRes.dLineIntercept = Math.Log(cRes.dI0);
                cRes.dLineSlope = -1 * (Math.Pow(cRes.dRg, 2) / 3);
                dCal = cRes.dLineSlope * cRes.cRangeXsq.Min + cRes.dLineIntercept;
                cRes.cLineFromPos = new PointF((float)cRes.cRangeXsq.Min, (float)dCal);
                dCal = cRes.dLineSlope * cRes.cRangeXsq.Max + cRes.dLineIntercept;
                cRes.cLineToPos = new PointF((float)cRes.cRangeXsq.Max, (float)dCal);
            }
            else
            {
                // A failed file gets NaN values, a disabled line, (0,0) endpoints and iAggregated
                // 0. cSRgLimit is not reset here.
                cRes.bLineEnable = false;
                cRes.dRg = double.NaN;
                cRes.dDRg = double.NaN;
                cRes.dI0 = double.NaN;
                cRes.dDI0 = double.NaN;
                cRes.dI0PerC = double.NaN;
                cRes.dDI0PerC = double.NaN;

                cRes.cRangePt = new clsDblRange(double.NaN, double.NaN);
                cRes.cRangeX = new clsDblRange(double.NaN, double.NaN);
                cRes.cRangeXsq = new clsDblRange(double.NaN, double.NaN);
                cRes.dQuality = double.NaN;
                cRes.iAggregated = 0;

                cRes.dLineIntercept = double.NaN;
                cRes.dLineSlope = double.NaN;
                cRes.cLineFromPos = new PointF();
                cRes.cLineToPos = new PointF();
            }

            // Replaces slot i in place, keeping order aligned with m_arrAnalysisList.
            m_arrAnaGuiResult.RemoveAt(i);
            m_arrAnaGuiResult.Insert(i, cRes);

            sExeMsg = "[cap]Autorg all list files...";
            bw.ReportProgress(i, sExeMsg);

            // Pauses 250 ms per file, so 20 files add at least 5 seconds.
            System.Threading.Thread.Sleep(250);

            string sTmp = "OK.";
            if (!bRes)
            { sTmp = "NG."; }

            // Logs one OK or NG line per file, whatever the outcome.
            sLogMsg = " - " + m_arrAnalysisList[i].sFileName;
            sLogMsg = sLogMsg + " ..." + sTmp;
            CLS_LOG.WriteOneLine(sLogMsg, true);
        }

        // The final report sends [notvis] with progress 0 after all files are done.
        sExeMsg = "[cap]All Complete!" + "\t" + "[notvis]";
        bw.ReportProgress(0, sExeMsg);
        System.Threading.Thread.Sleep(250);

        bRet = true;
        return bRet;
    }

    #endregion "AutorgProc"
}
}
