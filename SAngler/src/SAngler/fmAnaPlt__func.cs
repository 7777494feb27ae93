/*
 * Implements the analysis plot form's dialog-driven work: the Guinier fit dialog, the settings
 * actions (redraw range, scale, data and result output, image capture), batch Autorg runs, and log
 * text building. Each settings action goes through ProcessSetting, which calls a procEntry method
 * that sets the status label, shows the action panel, logs, runs the work and hides the panel
 * again. Output and batch Autorg run on a BackgroundWorker inside a modal fmProgress dialog whose
 * DoWork handler calls the worker method here. The worker methods read m_cOutput,
 * m_arrAnalysisList and m_arrAnaGuiResult. m_arrAnaGuiResult is kept index-aligned with
 * m_arrAnalysisList, so results are always swapped in place rather than appended.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmAnaPlt : Form
    {
        #region Gui Analysis
        /// <summary>
        /// Opens the Guinier dialog for the selected list entry and, only on OK, stores its fit and
        /// redraws the chart. The dialog is disposed explicitly because a form shown with
        /// ShowDialog is not disposed when it closes.
        /// </summary>
        private void ShowGuiAnaForm( clsAnaGuiResult cRes, bool bAuto = false )
        {
            clsAnalysisInfo cInfo = m_arrAnalysisList[ m_iFileListSelectIndex ];
            // The full data range, not the zoomed view, is passed to the dialog as its X limits.
            clsDblRange cRange = new clsDblRange( ( double )PLT_ALL_VAL_MIN.X, ( double )PLT_ALL_VAL_MAX.X );
            clsGuinierAnalysis cGui = new clsGuinierAnalysis( cInfo.sId, cInfo.sFileName, cInfo.cOrgData, cRes, CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierMinPt );

            fmGuiAnalysis fmDlg = new fmGuiAnalysis( bAuto, CLS_LOG, cGui, CLS_SETUP, m_cAnaFrmData, cRange, cInfo.sDate, FORM_MAIN.AppName, FORM_MAIN.AppVersion, cRes.emAutorg, m_bDebug );
            DialogResult emRes = fmDlg.ShowDialog( this );

            fmDlg.Dispose();

            // On Cancel or any other result the stored fit and the chart are left as they were.
            if ( emRes == DialogResult.OK )
            {
                // 線形近似結果情報
                m_arrAnaGuiResult.RemoveAt( m_iFileListSelectIndex );
                // RemoveAt followed by Insert replaces the entry at the same index, so the result
                // list stays aligned with m_arrAnalysisList.
                m_arrAnaGuiResult.Insert( m_iFileListSelectIndex, cGui.ResultData );

                sbvGuiResult_Scroll( null, null );

                // Plot, fit line and scale area are rebuilt between BeginUpdate and EndUpdate so
                // the chart does not repaint halfway through.
                clsGuiUtil.BeginUpdate( chtMain );

                DrawPlot();

                DrawGuinierLine();

                SetScaleArea();

                clsGuiUtil.EndUpdate( chtMain );

                // 描画
                chtMain.Refresh();
            }

            System.GC.Collect();
        }
        #endregion

        #region Setting  
        /// <summary>
        /// Maps a settings mode to its progress text; any mode without a case returns an empty
        /// string.
        /// </summary>
        private string GetStatusMsg( emSettingMode emSet )
        {
            string sMsg = "";
            switch ( emSet )
            {
                case emSettingMode.Range:
                    sMsg = "Drawing...";
                    break;

                case emSettingMode.OutData:
                    sMsg = "Outputting...";
                    break;

                case emSettingMode.OutResult:
                    sMsg = "Outputting result...";
                    break;

                case emSettingMode.Capture:
                    sMsg = "Capturing...";
                    break;

                case emSettingMode.Scale:
                    sMsg = "Scaling...";
                    break;
            }

            return sMsg;
        }

        /// <summary>
        /// Runs one settings action and reports its outcome in a message box. Range succeeds
        /// silently, so nothing is shown in that case because sMsg stays empty. Success in any
        /// other mode shows the completion text. Failure shows the failure text followed by sErr,
        /// e.g. declining the output folder gives "The operation was failed.\r\nProcessing was
        /// interrupted.\r\n".
        /// </summary>
        private void ProcessSetting( emSettingMode emSet )
        {
            bool bRet = false;
            bool bDoneMsg = true;
            string sMsg = "";
            string sErr = "";

            try
            {
                switch ( emSet )
                {
                    case emSettingMode.Range:
                        bRet = procEntryRange( ref sErr );
                        // A redraw already shows its result on the chart and in the status bar, so
                        // no completion box is wanted.
                        bDoneMsg = false;
                        break;

                    case emSettingMode.OutData:
                        bRet = procEntryOutput( ref sErr );
                        break;

                    case emSettingMode.OutResult:
                        bRet = procEntryOutResult( ref sErr );
                        break;

                    case emSettingMode.Capture:
                        bRet = procEntryCapture( ref sErr );
                        break;

                    case emSettingMode.Scale:
                        bRet = procEntryScale( ref sErr );
                        break;
                }
            }
            catch ( Exception ex )
            {
                sMsg = ex.Message;
                bRet = false;
            }

            if ( bRet )
            {
                if ( bDoneMsg )
                {
                    sMsg = "The operation is completed.\r\n";
                }
            }
            else
            {
                sMsg = "The operation was failed.\r\n";
                if ( sErr.Length > 0 )
                {
                    sMsg += sErr;
                }
            }

            if ( sMsg.Length > 0 )
            {
                clsCommonUtil.showMsg( sMsg, 0 );
            }
        }
        #endregion

        #region Setting  
        /// <summary>
        /// Applies the range settings to the chart. It always returns true; an exception from
        /// drawing reaches the catch in ProcessSetting instead.
        /// </summary>
        private bool procEntryRange( ref string retErr )
        {
            retErr = "";

            // statuslabel
            SetStatuslbl( "Graph settings..." );

            // 更新値
            m_emPltType = m_cSettingInfo.emRngPltType;
            m_bPltMark = m_cSettingInfo.bRngPltMark;

            // Refresh after showing the panel forces it to paint before the synchronous redraw
            // keeps the UI thread busy.
            pnlAction_Show( true, 0 );

            // ProcessPanelを表示して再表示する。
            Refresh();

            clsGuiUtil.BeginUpdate( chtMain );

            DrawPlot();

            DrawGuinierLine();

            // The shown range is set after the series and fit line are drawn and before
            // SetScaleArea, which shows the scale information for that range.
            Set_PLT_SHOW_VAL( false, m_cSettingInfo.cRngStart.X, m_cSettingInfo.cRngStart.Y );
            Set_PLT_SHOW_VAL( true, m_cSettingInfo.cRngLast.X, m_cSettingInfo.cRngLast.Y );

            // 計算したスケール情報を表示
            SetScaleArea();

            clsGuiUtil.EndUpdate( chtMain );

            pnlAction_Show( false, 0 );

            SetStatusDone();
            Refresh();

            return true;
        }

        /// <summary>
        /// Stores the rounded start or end corner of the shown range. Both coordinates use
        /// CLS_OUTPUT.DigitRange digits; the end corner passes 1 and the start corner 2 as the last
        /// argument of getRoundNumeric. The rounded doubles are narrowed to float for PointF.
        /// </summary>
        private void Set_PLT_SHOW_VAL( bool bMax, double dX, double dY )
        {
            double dVal_X = 0f;
            double dVal_Y = 0f;

            if ( bMax )
            {
                dVal_X = clsCommonUtil.getRoundNumeric( dX, CLS_OUTPUT.DigitRange, 1 );
                dVal_Y = clsCommonUtil.getRoundNumeric( dY, CLS_OUTPUT.DigitRange, 1 );

                PLT_SHOW_VAL_MAX = new PointF( ( float )dVal_X, ( float )dVal_Y );
            }
            else
            {
                dVal_X = clsCommonUtil.getRoundNumeric( dX, CLS_OUTPUT.DigitRange, 2 );
                dVal_Y = clsCommonUtil.getRoundNumeric( dY, CLS_OUTPUT.DigitRange, 2 );

                PLT_SHOW_VAL_MIN = new PointF( ( float )dVal_X, ( float )dVal_Y );
            }
        }

        /// <summary>
        /// Logs the scale settings and applies the scale factor, returning the result of
        /// SetFactorToScale. Fit mode 0 is labelled peak fitting and 1 range fitting; any other
        /// mode leaves the status text as just "Scale ".
        /// </summary>
        private bool procEntryScale( ref string retErr )
        {
            retErr = "";

            string sMsg = "Scale ";
            if ( m_cSettingInfo.iSclFitMode == 0 )
            {
                sMsg += "peak fitting...";
            }
            else if ( m_cSettingInfo.iSclFitMode == 1 )
            {
                sMsg += "range fitting...";
            }

            // statuslabel
            SetStatuslbl( sMsg );

            pnlAction_Show( true, 2 );

            Refresh();

            List<string> arrLog = new List<string>();
            arrLog.Clear();
            // The log is written before SetFactorToScale, so the settings are recorded even when
            // scaling fails.
            SetScaleLog( ref arrLog );

            CLS_LOG.Write( arrLog.ToArray(), true );

            bool bRet = SetFactorToScale( ref retErr );

            // ProcessPanelを隠して、再表示させる。
            pnlAction_Show( false, 0 );

            SetStatusDone();
            Refresh();

            return bRet;
        }

        /// <summary>
        /// Writes the enabled analysis data to the chosen folder after the user confirms it.
        /// SetOutputData runs first because the confirmation text shows m_cOutput.sPath, which it
        /// fills.
        /// </summary>
        private bool procEntryOutput( ref string retErr )
        {
            retErr = "";

            // 出力データ設定
            SetOutputData();

            string sMsg = "Output the data under the following folder?\r\n\r\n";
            sMsg += "[" + m_cOutput.sPath + "]\r\n";

            // Answering No returns false with the interruption text, which ProcessSetting appends
            // to its failure message.
            if ( clsCommonUtil.showMsg( sMsg, 3 ) == DialogResult.No )
            {
                retErr = "Processing was interrupted.\r\n";

                return false;
            }

            SetArrAnalysisListToDG();

            pnlAction_Show( true, 2 );

            SetStatuslbl( "Output analysis data..." );
            Refresh();

            List<string> arrLog = new List<string>();

            // 出力
            arrLog.Clear();
            SetOutputAnalysisLog( emSettingMode.OutData, ref arrLog );
            CLS_LOG.Write( arrLog.ToArray(), true );

            // The return value is the outcome of the progress dialog run; errors have already been
            // shown there.
            bool bRet = OutputAnalysisPrc();

            pnlAction_Show( false, 0 );

            SetStatusDone();
            Refresh();

            return bRet;
        }

        /// <summary>
        /// Same confirm, log and run sequence as procEntryOutput, but for the Guinier result text,
        /// and without refreshing the data grid.
        /// </summary>
        private bool procEntryOutResult( ref string retErr )
        {
            retErr = "";

            // 出力データ設定
            SetOutputData();

            string sMsg = "Output the data under the following folder?\r\n\r\n";
            sMsg += "[" + m_cOutput.sPath + "]\r\n";

            if ( clsCommonUtil.showMsg( sMsg, 3 ) == DialogResult.No )
            {
                retErr = "Processing was interrupted.\r\n";

                return false;
            }

            pnlAction_Show( true, 2 );

            SetStatuslbl( "Output guinier result data..." );
            Refresh();

            List<string> arrLog = new List<string>();

            // 出力
            arrLog.Clear();
            SetOutputAnalysisLog( emSettingMode.OutResult, ref arrLog );
            CLS_LOG.Write( arrLog.ToArray(), true );

            bool bRet = OutputGuinierResultPrc();

            pnlAction_Show( false, 0 );

            SetStatusDone();
            Refresh();

            return bRet;
        }

        /// <summary>
        /// Captures the chart to an image file with no confirmation step. CapturePlot gets the
        /// file, information-block and size settings and may fill retErr, which ProcessSetting
        /// shows on failure.
        /// </summary>
        private bool procEntryCapture( ref string retErr )
        {
            retErr = "";

            // ProcessPanelを表示
            pnlAction_Show( true, 2 );

            SetStatuslbl( "Output capture image..." );

            Refresh();

            List<string> arrLog = new List<string>();

            // Setting情報
            arrLog.Clear();
            SetCaptureImageLog( ref arrLog );
            CLS_LOG.Write( arrLog.ToArray(), true );

            bool bRet = CapturePlot( m_cSettingInfo.sCapFile, m_cSettingInfo.bCapInfo, m_cSettingInfo.iCapInfoSpace, m_cSettingInfo.iCapImgWidth, m_cSettingInfo.iCapImgHeight, ref retErr );

            // ProcessPanelを隠して、再表示させる。
            pnlAction_Show( false, 0 );

            SetStatusDone();
            Refresh();

            return bRet;
        }

        /// <summary>
        /// Builds the settings the reset button restores. Range and scale limits come from the
        /// currently shown range, the capture size from the chart's current size, and the reset
        /// limits from the full data range.
        /// </summary>
        private clsSettingInfo SetDefSettingInfo()
        {
            clsSettingInfo cRes = new clsSettingInfo();

            //-------------------------------------
            // リセットボタンで設定する設定状態
            float fMinX = PLT_SHOW_VAL_MIN.X;
            float fMaxX = PLT_SHOW_VAL_MAX.X;

            cRes.cRngStart = new PointF( fMinX, PLT_SHOW_VAL_MIN.Y );
            cRes.cRngLast = new PointF( fMaxX, PLT_SHOW_VAL_MAX.Y );
            cRes.emRngPltType = SeriesChartType.Line;

            // リセットボタンで設定するOutput情報
            cRes.sOutPath = "";
            cRes.bOutIndiv = true;
            cRes.bOutCollect = false;

            cRes.sOutCollect = "";

            // 拡大率
            cRes.cSclRange = new clsDblRange( fMinX, fMaxX );

            // 表示しているグラフサイズを変数に格納
            cRes.bCapInfo = true;
            cRes.iCapInfoSpace = 0;

            cRes.bCapScale = true;

            cRes.iCapImgWidth = this.chtMain.Width;
            cRes.iCapImgHeight = this.chtMain.Height;
            // Height over width, e.g. an 800 by 600 chart gives 0.75. Both operands are doubles,
            // so a zero width yields Infinity (NaN if the height is zero too) rather than an
            // exception.
            cRes.dCapImgRaito = ( double )cRes.iCapImgHeight / ( double )cRes.iCapImgWidth;
            cRes.sCapFile = "";

            cRes.cDefResetRangeStart = new PointF( PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y );
            cRes.cDefResetRangeLast = new PointF( PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y );
 
            return cRes;
        }
        #endregion

        #region Thread process
        /// <summary>
        /// Runs bwOutputGuinierResult_DoWork in a modal progress dialog. Cancel and Abort count as
        /// failure, with Abort taking its text from the dialog's ErrMsg; any other result counts as
        /// success. The failure box and error line are emitted before the end log line, which is
        /// written in every case.
        /// </summary>
        private bool OutputGuinierResultPrc()
        {
            bool bRet = true;

            string sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> Output guinier result Start.", true );

            fmProgress fmProg = new fmProgress( "", new DoWorkEventHandler( bwOutputGuinierResult_DoWork ) );
            fmProg.Text = "Output guinier result";

            DialogResult emRes = fmProg.ShowDialog( this );
            if ( emRes == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if ( emRes == DialogResult.Abort )
            {
                // ErrMsg is read here because the dialog is disposed just below.
                sErrMsg = fmProg.ErrMsg;
                bRet = false;
            }

            fmProg.Dispose();

            if ( bRet == false )
            {
                clsCommonUtil.showMsg( sErrMsg, 0 );

                CLS_LOG.WriteOneLine( "Err fOutputGuinierResultPrc.", true );
            }

            CLS_LOG.WriteOneLine( "<<-- Output guinier result End.", true );

            System.GC.Collect();

            return bRet;
        }

        /// <summary>
        /// Same progress-dialog pattern as OutputGuinierResultPrc, running Autorg over every list
        /// entry.
        /// </summary>
        private bool AutorgAllPrc()
        {
            bool bRet = true;

            string sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> Analysis Autorg all list files Start.", true );

            fmProgress fmProg = new fmProgress( "", new DoWorkEventHandler( bwAutorgAll_DoWork ) );
            fmProg.Text = "Autorg all list files.";

            DialogResult emRes = fmProg.ShowDialog( this );
            if ( emRes == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if ( emRes == DialogResult.Abort )
            {
                sErrMsg = fmProg.ErrMsg;
                bRet = false;
            }

            fmProg.Dispose();

            if ( bRet == false )
            {
                clsCommonUtil.showMsg( sErrMsg, 0 );

                CLS_LOG.WriteOneLine( "Err fAutorgAllPrc.", true );
            }

            CLS_LOG.WriteOneLine( "<<-- Analysis Autorg all list files End.", true );

            System.GC.Collect();

            return bRet;
        }

        /// <summary>
        /// Same pattern again, running the Autorg_kek variant over every list entry.
        /// </summary>
        private bool AutorgKekAllPrc()
        {
            bool bRet = true;

            string sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> Analysis Autorg_kek all list files Start.", true );

            fmProgress fmProg = new fmProgress( "", new DoWorkEventHandler( bwAutorgKekAll_DoWork ) );
            fmProg.Text = "Autorg_kek all list files.";

            DialogResult emRes = fmProg.ShowDialog( this );
            if ( emRes == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if ( emRes == DialogResult.Abort )
            {
                sErrMsg = fmProg.ErrMsg;
                bRet = false;
            }

            fmProg.Dispose();

            if ( bRet == false )
            {
                clsCommonUtil.showMsg( sErrMsg, 0 );

                CLS_LOG.WriteOneLine( "Err fAutorgKekAllPrc.", true );
            }

            CLS_LOG.WriteOneLine( "<<-- Analysis Autorg_kek all list files End.", true );

            System.GC.Collect();

            return bRet;
        }

        /// <summary>
        /// Same pattern again for writing analysis data through OutputPltAnalysis.
        /// </summary>
        private bool OutputAnalysisPrc()
        {
            bool bRet = true;

            string sErrMsg = "";

            CLS_LOG.WriteOneLine( "-->> Output Analysis data Start.", true );

            fmProgress fmProg = new fmProgress( "", new DoWorkEventHandler( bwOutputAnalysis_DoWork ) );
            fmProg.Text = "Output Analysis";

            DialogResult emRes = fmProg.ShowDialog( this );
            if ( emRes == DialogResult.Cancel )
            {
                sErrMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if ( emRes == DialogResult.Abort )
            {
                sErrMsg = fmProg.ErrMsg;
                bRet = false;
            }

            fmProg.Dispose();

            if ( bRet == false )
            {
                clsCommonUtil.showMsg( sErrMsg, 0 );

                CLS_LOG.WriteOneLine( "Err fPltAnalysisPrc.", true );
            }

            CLS_LOG.WriteOneLine( "<<-- Output Analysis End.", true );

            System.GC.Collect();

            return bRet;
        }

        /// <summary>
        /// Returns true when the worker should go on. When cancellation is pending it sets
        /// e.Cancel, so the worker's run is reported as cancelled, and returns false.
        /// </summary>
        private bool CheckRunProcCancel( BackgroundWorker bw, DoWorkEventArgs e )
        {
            bool bRunProc = false;

            if ( bw.CancellationPending )
            {
                e.Cancel = true;
            }
            else
            {
                bRunProc = true;
            }

            return bRunProc;
        }
        #endregion 

        #region Log
        /// <summary>
        /// Fills the log lines for a data or result output from m_cOutput, so SetOutputData must
        /// have run first. A mode other than OutData or OutResult gives the line "Output .".
        /// </summary>
        private void SetOutputAnalysisLog( emSettingMode emMode, ref List<string> retArrLog )
        {
            retArrLog.Clear();

            string sLog = "";
            string sValue = "";
            string sMsg = "";

            // モード
            switch ( emMode )
            {
                case emSettingMode.OutData:
                    sValue = "analysis data";
                    break;

                case emSettingMode.OutResult:
                    sValue = "guinier result";
                    break;
            }

            sMsg = "Output " + sValue + ".";
            retArrLog.Add( sMsg );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            // Output先 
            sLog = " - Output: " + m_cOutput.sPath;
            retArrLog.Add( sLog );

            // コレクト情報
            if ( m_cOutput.bCollect )
            {
                sLog = " - One File: " + m_cOutput.sCollectFile;
                retArrLog.Add( sLog );
            }

            // 解析リスト情報
            sLog = " - File: " + clsCommonUtil.getFileNumStr( m_arrAnalysisList.Count );
            retArrLog.Add( sLog );

            // List 
            for ( int i = 0; i < m_arrAnalysisList.Count; ++i )
            {
                if ( m_arrAnalysisList[ i ].bEnable == false )
                {
                    continue;
                }

                // 志料情報
                sLog = " -- " + m_arrAnalysisList[ i ].sFileName;
                // Factor and concentration share the digit count CLS_OUTPUT.DigitConcFactor.
                sLog = sLog + " Factor=" + m_arrAnalysisList[ i ].cShowData.dFactor.ToString( clsCommonUtil.getFormatToString( CLS_OUTPUT.DigitConcFactor ) );
                sLog = sLog + " Conc=" + m_arrAnalysisList[ i ].cShowData.dConc.ToString( clsCommonUtil.getFormatToString( CLS_OUTPUT.DigitConcFactor ) );

                retArrLog.Add( sLog );
            }
        }

        /// <summary>
        /// Fills the log lines for an image capture from m_cSettingInfo and the current plot style.
        /// </summary>
        private void SetCaptureImageLog( ref List<string> retArrLog )
        {
            retArrLog.Clear();

            string sLog = "";

            retArrLog.Add( "Output capture image." );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            // 情報
            sLog = " - File: " + m_cSettingInfo.sCapFile;
            retArrLog.Add( sLog );

            // Info場所
            sLog = "None";
            // Information space 0 logs Top and 1 logs Bottom; a disabled information block, or any
            // other space value, logs None.
            if ( m_cSettingInfo.bCapInfo )
            {
                if ( m_cSettingInfo.iCapInfoSpace == 0 )
                {
                    sLog = "Top";
                }
                else if ( m_cSettingInfo.iCapInfoSpace == 1 )
                {
                    sLog = "Bottom";
                }
            }
            retArrLog.Add( " - Information: " + sLog );

            // 表示サイズ   
            sLog = " - Plot size X="
                + m_cSettingInfo.iCapImgWidth.ToString() 
                + " Y="
                + m_cSettingInfo.iCapImgHeight.ToString();

            retArrLog.Add( sLog );

            // プロットスタイル
            sLog = "";
            // Line logs "Line", or "Line+Point" when markers are on; Point logs "Point"; any other
            // chart type leaves the style empty.
            if ( m_emPltType.Equals( SeriesChartType.Line ) )
            {
                sLog = "Line";
                if ( m_bPltMark )
                {
                    sLog += "+Point";
                }
            }
            else if ( m_emPltType.Equals( SeriesChartType.Point ) )
            {
                sLog = "Point";
            }

            retArrLog.Add( " - Plot type: " + sLog );
        }

        /// <summary>
        /// Fills the scale log lines. Fit mode 0 is Peak fit and 1 Range fit; other values leave
        /// the label empty.
        /// </summary>
        private void SetScaleLog( ref List<string> retArrLog )
        {
            retArrLog.Clear();

            string sLog = "";
            if ( m_cSettingInfo.iSclFitMode == 0 )
            {
                sLog = "Peak fit";
            }
            else if ( m_cSettingInfo.iSclFitMode == 1 )
            {
                sLog = "Range fit";
            }

            // 目印
            retArrLog.Add( "Scale: " + sLog );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            // 範囲
            sLog = " - Range: " + m_cSettingInfo.cSclRange.Min.ToString() + " - " + m_cSettingInfo.cSclRange.Max.ToString();

            retArrLog.Add( sLog );
        }

        /// <summary>
        /// Fills the header lines for a batch Autorg run, listing every entry whether enabled or
        /// not.
        /// </summary>
        private void SetAllAutorgLog( bool bKek, ref List<string> retArrLog )
        {
            string sLog = "";
            sLog = "Analysis all Autorg";
            if ( bKek )
            {
                sLog += "_kek";
            }

            retArrLog.Clear();

            // 目印
            retArrLog.Add( sLog );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            // 解析リスト情報
            sLog = " - File: " + clsCommonUtil.getFileNumStr( m_arrAnalysisList.Count );
            retArrLog.Add( sLog );

            // List 
            for ( int i = 0; i < m_arrAnalysisList.Count; ++i )
            {
                retArrLog.Add( " -- " + m_arrAnalysisList[ i ].sFileName );
            }
        }

        /// <summary>
        /// Fills the log lines for one Autorg run. bKek with version v gives "Analysis Autorg_kek -
        /// v", and the file line ends in "...OK." or "...NG." depending on bSuccess.
        /// </summary>
        private void SetAutorgLog( string sFile, bool bSuccess, bool bKek, string sVersion, ref List<string> retArrLog )
        {
            string sLog = "";
            sLog = "Analysis Autorg";
            if ( bKek )
            {
                sLog += "_kek";
            }
            sLog = sLog + " - " + sVersion;

            retArrLog.Clear();

            // 目印
            string sMsg = "OK.";
            if ( !bSuccess )
            {
                sMsg = "NG.";
            }
            retArrLog.Add( sLog );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            // ファイル名
            retArrLog.Add( " - File: " + sFile + " ..." + sMsg );
        }

        /// <summary>
        /// Fills the log lines for files added to the list: a count line, then one line per path in
        /// arrAdd order.
        /// </summary>
        private void SetAddFileLog( List<string> arrAdd, ref List<string> retArrLog )
        {
            retArrLog.Clear();

            retArrLog.Add( "Analysis FileList Add" );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            retArrLog.Add( " - File: " + clsCommonUtil.getFileNumStr( arrAdd.Count ) );

            for ( int i = 0; i < arrAdd.Count; i++ )
            {
                retArrLog.Add( " -- " + arrAdd[ i ] );
            }
        }

        /// <summary>
        /// Fills the log lines for a file removed from the list.
        /// </summary>
        private void SetDelFileLog( string sDelFile, ref List<string> retArrLog )
        {
            retArrLog.Clear();

            retArrLog.Add( "Analysis FileList Delete" );

            // Form情報
            retArrLog.Add( GetLogFormInfo() );

            retArrLog.Add( " - File: " + sDelFile );
        }
        #endregion 

        #region Log parts
        /// <summary>
        /// Returns the form-identity line used in every log block, e.g. " - Form: name/ Class: cls/
        /// Hwnd: h", with the class text from CLS_ANAPLT.
        /// </summary>
        private string GetLogFormInfo()
        {
            string sRet =
                " - Form: " + m_cAnaFrmData.sName + "/"
                + " Class: " + CLS_ANAPLT.GetClassName( m_cAnaFrmData.emClass, false ) + "/"
                + " Hwnd: " + m_cAnaFrmData.hwndFrm;

            return sRet;
        }

        #endregion

        #region Autorg
        /// <summary>
        /// Worker body that runs Autorg on every list entry, whether enabled or not, writing each
        /// result back into m_arrAnaGuiResult at the same index. It needs a configured Autorg
        /// executable and returns false at once without one. Cancellation is checked before each
        /// file; a cancel partway leaves the earlier entries updated.
        /// </summary>
        private bool AutorgAll( object sender, DoWorkEventArgs e )
        {
            bool bRet = false;

            BackgroundWorker bw = ( BackgroundWorker )sender;

            string sMsg = "";
            string sLog = "";

            bool bStartLog = false;

            // ログ
            sLog = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss fff" ) + " --> Analysis Autorg all Start";

            // 実行チェック "Autorg"
            if ( CheckRunProcCancel( bw, e ) == false )
            {
                return bRet;
            }

            if ( CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe.Length == 0 )
            {
                return false;
            }

            // 変換クラス
            if ( CLS_AUTORG != null )
            {
                CLS_AUTORG.Dispose();
                CLS_AUTORG = null;
                GC.Collect();
            }

            CLS_AUTORG = new clsFuncAutorg( false, CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe, m_bDebug );
            CLS_AUTORG.Format = emOutputFormat.Csv;

            // 実行の設定
            sMsg = "<max>" + m_arrAnalysisList.Count.ToString() + "\t<cap>Autorg all list files...\t<vis>";
            // The first report carries tagged, tab-separated fields: <max> with the file count, a
            // caption, and <vis>. Each pass then reports i + 1, so with 3 files the values go 1,
            // 2, 3.
            bw.ReportProgress( 0, sMsg );

            for ( int i = 0; i < m_arrAnalysisList.Count; ++i )
            {
                // キャンセルされたかどうか
                if ( CheckRunProcCancel( bw, e ) == false )
                {
                    return bRet;
                }

                sMsg = "<cap>Autorg all list files...\t<vis>";
                bw.ReportProgress( i + 1, sMsg );

                clsAnalysisInfo cAnaList = m_arrAnalysisList[ i ];

                clsAnaGuiResult cAnaGui = m_arrAnaGuiResult[ i ];

                // cAnaGui is passed by ref, so AutorgOne can replace the object; the result is
                // therefore reinserted below rather than assumed updated in place.
                bool bRetOne = AutorgOne( cAnaList, ref cAnaGui );

                // The converter version is logged once, after the first file has been processed.
                if ( bStartLog == false )
                {
                    sLog = " - Version: " + CLS_AUTORG.GetVerString();
                    CLS_LOG.WriteOneLine( sLog, true );

                    bStartLog = true;
                }

                // 発見の下限値を設定する
                if ( bRetOne )
                {
                    GetSRgLimit( cAnaList, cAnaGui.cRangeXsq, cAnaGui.Rg, ref cAnaGui.cSRgLimit );
                }
                 
                // 值保存
                m_arrAnaGuiResult.RemoveAt( i );
                m_arrAnaGuiResult.Insert( i, cAnaGui );

                // 見やすくするだけ
                System.Threading.Thread.Sleep( 250 );

                string sNg = "OK.";
                if ( bRetOne == false )
                {
                    sNg = "NG.";
                }

                sLog = " - " + m_arrAnalysisList[ i ].sFileName;
                sLog = sLog + " ..." + sNg;

                CLS_LOG.WriteOneLine( sLog, true );
            }

            // 完了した場合、パネルを隠す
            sMsg = "<cap>All Complete!\t<notvis>";
            bw.ReportProgress( 0, sMsg );

            System.Threading.Thread.Sleep( 250 );

            bRet = true;

            return bRet;
        }

        /// <summary>
        /// Same batch flow as AutorgAll using the Autorg_kek converter, which is built with no
        /// executable path, so this variant does not check the configured executable.
        /// </summary>
        private bool AutorgKekAll( object sender, DoWorkEventArgs e )
        {
            bool bRet = false;

            BackgroundWorker bw = ( BackgroundWorker )sender;

            string sMsg = "";
            string sLog = "";

            bool bStartLog = false;

            // ログ
            sLog = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss fff" ) + " --> Analysis Autorg_kek all Start";

            // 実行チェック
            if ( CheckRunProcCancel( bw, e ) == false )
            {
                return bRet;
            }

            // 変換クラス
            if ( CLS_AUTORG != null )
            {
                CLS_AUTORG.Dispose();
                CLS_AUTORG = null;
                GC.Collect();
            }

            CLS_AUTORG = new clsFuncAutorg( true, "", m_bDebug );
            CLS_AUTORG.Format = emOutputFormat.Csv;

            sMsg = "<max>" + m_arrAnalysisList.Count.ToString() + "\t<cap>Autorg_kek all list files...\t<vis>";
            bw.ReportProgress( 0, sMsg );

            for ( int i = 0; i < m_arrAnalysisList.Count; ++i )
            {
                // キャンセルされたかどうか
                if ( CheckRunProcCancel( bw, e ) == false )
                {
                    return bRet;
                }

                sMsg = "<cap>Autorg_kek all list files...\t<vis>";
                bw.ReportProgress( i + 1, sMsg );

                clsAnalysisInfo cAnaList = m_arrAnalysisList[ i ]; 

                clsAnaGuiResult cAnaGui = m_arrAnaGuiResult[ i ];

                bool bRetOne = AutorgKekOne( cAnaList, ref cAnaGui );

                if ( bStartLog == false )
                {
                    sLog = " - Version: " + CLS_AUTORG.GetVerString();
                    CLS_LOG.WriteOneLine( sLog, true );

                    bStartLog = true;
                }

                // 発見の下限値を設定する
                if ( bRetOne )
                {
                    GetSRgLimit( cAnaList, cAnaGui.cRangeXsq, cAnaGui.Rg, ref cAnaGui.cSRgLimit );
                }

                // 值保存
                m_arrAnaGuiResult.RemoveAt( i );
                m_arrAnaGuiResult.Insert( i, cAnaGui );

                // 見やすくするだけ
                System.Threading.Thread.Sleep( 250 );

                string sNg = "OK.";
                if ( bRetOne == false )
                {
                    sNg = "NG.";
                }

                sLog = " - " + cAnaList.sFileName;
                sLog = sLog + " ..." + sNg;

                CLS_LOG.WriteOneLine( sLog, true );
            }

            // 完了した場合、パネルを隠す
            sMsg = "<cap>All Complete!\t<notvis>";
            bw.ReportProgress( 0, sMsg );

            System.Threading.Thread.Sleep( 250 );

            bRet = true;

            return bRet;
        }
        #endregion

        #region Output
        /// <summary>
        /// PltAnalysis(Graph) 出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool OutputPltAnalysis( object sender, DoWorkEventArgs e )
        {
            // Runs both output forms when both are enabled: per-file first, then collected. Either
            // writer returning false sets e.Cancel and stops the run, so a failed per-file write
            // also skips the collected file. With neither form enabled, nothing is written and
            // success is still reported.
            bool bRet = false;

            BackgroundWorker bw = ( BackgroundWorker )sender;

            string sMsg = "";

            List<string> arrLog = new List<string>();
            arrLog.Clear();

            sMsg = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss fff" ) + " --> Output data Start";

            // 実行チェック
            if ( CheckRunProcCancel( bw, e ) == false )
            {
                return bRet;
            }

            // １ファイルごとの形式の出力
            if ( m_cOutput.bIndiv )
            {
                // 実行の設定
                sMsg = string.Format( "<max>{0}\t<cap>Output individual data...\t<vis>",
                    m_cOutput.arrList.Count );
                bw.ReportProgress( 0, sMsg );

                for ( int i = 0; i < m_cOutput.arrList.Count; i++ )
                {
                    clsAnaGuiResult cGuiRes = null;

                    // Only Guinier and N_Kratky entries are given a fit result; other classes are
                    // written with null. The result is taken from m_cOutput.arrResult at the same
                    // index i as the entry.
                    if ( m_cOutput.arrList[ i ].emClass.Equals( emAnaPltMode.Guinier )
                        || m_cOutput.arrList[ i ].emClass.Equals( emAnaPltMode.N_Kratky ) )
                    {
                        cGuiRes = m_cOutput.arrResult[ i ];
                    }

                    // 変換
                    if ( !CLS_OUTPUT.OutputIndivAnalysisData(
                        m_cOutput.sPath,
                        m_cAnaFrmData.emState,
                        m_cOutput.arrList[ i ],
                        cGuiRes ) )
                    {
                        e.Cancel = true;
                        return bRet;
                    }

                    sMsg = "<cap>Output individual data...\t<vis>";
                    // Progress is reported as the 0-based index after each file, then the full
                    // count after the loop, e.g. 0, 1, 2 and then 3 for three files.
                    bw.ReportProgress( i, sMsg );

                    // 見やすくするだけ
                    System.Threading.Thread.Sleep( 250 );
                }

                sMsg = "<cap>Output individual data...\t<vis>";
                bw.ReportProgress( m_cOutput.arrList.Count, sMsg );
                
                // 見やすくするだけ
                System.Threading.Thread.Sleep( 250 );
            }

            // コレクト形式の出力   
            if ( m_cOutput.bCollect )
            {
                string sDate = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss" );

                // 変換
                if ( !CLS_OUTPUT.OutputCollectAnalysisData( m_cOutput.sPath, m_cAnaFrmData.emState, m_cOutput ) )
                {
                    e.Cancel = true;

                    return bRet;
                }

                // 完了した場合、パネルを隠す
                sMsg = "<cap>Output collected data...\t<notvis>";
                bw.ReportProgress( 0, sMsg );

                // 見やすくするだけ
                System.Threading.Thread.Sleep( 250 );
            }

            sMsg = "<cap>All Complete!\t<notvis>";
            bw.ReportProgress( 0, sMsg );

            System.Threading.Thread.Sleep( 250 );

            bRet = true;

            return bRet;
        }

        /// <summary>
        /// GuinierResult(Text) 出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool OutputGuinierResult( object sender, DoWorkEventArgs e )
        {
            // Writes the Guinier results only in collected form. With collected output off,
            // nothing is written, yet the run still reports completion and returns true.
            bool bRet = false;

            BackgroundWorker bw = ( BackgroundWorker )sender;

            string sMsg = "";

            List<string> arrLog = new List<string>();
            arrLog.Clear();

            sMsg = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss fff" ) + " --> Output Result Start";

            // 実行チェック
            if ( CheckRunProcCancel( bw, e ) == false )
            {
                return bRet;
            }

            // コレクト形式の出力   
            if ( m_cOutput.bCollect )
            {
                string sDate = clsCommonUtil.getDate( "yyyy/MM/dd", "HH:mm:ss" );

                // 変換
                if ( !CLS_OUTPUT.OutputCollectGuinierResult( m_cOutput.sPath, m_cOutput ) )
                {
                    e.Cancel = true;

                    return bRet;
                }

                // 完了した場合、パネルを隠す
                sMsg = "<cap>Output collected data...\t<notvis>";
                bw.ReportProgress( 0, sMsg );

                // 見やすくするだけ
                System.Threading.Thread.Sleep( 250 );
            }

            sMsg = "<cap>All Complete!\t<notvis>";
            bw.ReportProgress( 0, sMsg );

            System.Threading.Thread.Sleep( 250 );

            bRet = true;

            return bRet;
        }

        /// <summary>
        /// Rebuilds m_cOutput from the current settings and list. The output path and collected
        /// file name are set here, and the list is clear before refilling, so repeated outputs do
        /// not accumulate entries.
        /// </summary>
        private void SetOutputData()
        {
            //  Output情報 
            string sOut = "";
            // The output folder is passed through clsCommonUtil.chkPathEnd before being stored.
            sOut = clsCommonUtil.chkPathEnd( m_cSettingInfo.sOutPath );
            m_cOutput.sPath = sOut;

            m_cOutput.arrList.Clear();
            m_cOutput.arrResult.Clear();
            // Analysis情報 
            for ( int i = 0; i < m_arrAnalysisList.Count; ++i )
            {
                if ( m_arrAnalysisList[ i ].bEnable == false )
                {
                    continue;
                }

                clsAnalysisInfo cAnaList = m_arrAnalysisList[ i ];
                m_cOutput.arrList.Add( cAnaList );

                if ( cAnaList.emClass.Equals( emAnaPltMode.Guinier )
                    || cAnaList.emClass.Equals( emAnaPltMode.N_Kratky ) )
                {
                    // The result is read with the index of the full analysis list, which
                    // m_arrAnaGuiResult matches, not the index of the filtered output list.
                    clsAnaGuiResult cAnaGui = m_arrAnaGuiResult[ i ];

                    m_cOutput.arrResult.Add( cAnaGui );
                }
            }

            // 一ファイルごと出力
            m_cOutput.bIndiv = m_cSettingInfo.bOutIndiv;
            // ひとつに吐き出す
            m_cOutput.bCollect = m_cSettingInfo.bOutCollect;
            // The collected file name is the user's name plus the first configured save extension,
            // and empty when collected output is off.
            m_cOutput.sCollectFile = "";
            if ( m_cSettingInfo.bOutCollect )
            {
                m_cOutput.sCollectFile = m_cSettingInfo.sOutCollect + CLS_SETUP.SAVE_FILE_EXTENSION[ 0 ];
            }
        }
        #endregion

        #region Sub Method
        /// <summary>
        /// Removes this form's entry from CLS_ANAPLT and refreshes the main form's list. With no
        /// entries it returns before the refresh. The refresh otherwise runs even when no matching
        /// entry is found.
        /// </summary>
        private void DelArrAnaListInfo()
        {
            int iCnt = CLS_ANAPLT.GetCountData();

            if ( iCnt == 0 )
            {
                return;
            }

            // 閉じた解析Form情報の削除
            int iIdx = CLS_ANAPLT.GetIdxAnaListInfo( m_cAnaFrmData.hwndFrm, m_cAnaFrmData.sName );
            // The index is range-checked, so a negative "not found" index deletes nothing.
            if ( iIdx >= 0 && iIdx < iCnt )
            {
                CLS_ANAPLT.DelArrAnaListInfo( iIdx );
            }

            // 表示更新
            FORM_MAIN.UpdateAnaPltList();
        }

        /// <summary>
        /// Appends " Done." to the last label set through SetStatuslbl, e.g. "Graph settings...
        /// Done.".
        /// </summary>
        private void SetStatusDone()
        {
            string sMag = m_sStatusMsg + " Done.";
            SetStatus( sMag );
        }

        private void SetStatuslbl( string sMsg )
        {
            m_sStatusMsg = sMsg;
            SetStatus( m_sStatusMsg );
        }

        /// <summary>
        /// ステータスバー
        /// </summary>
        /// <param name="status"></param>
        private void SetStatus( string status )
        {
            this.tsStatus.Text = status;
        }

        /// <summary>
        /// Shows total memory, or the given text instead, only in debug mode; otherwise the label
        /// is built and then cleared.
        /// </summary>
        private void SetTotalMem( string def = "" )
        {
            this.tsMem.Text = "TotalMemory: ";
            if ( def.Length == 0 )
            {
                this.tsMem.Text += clsCommonUtil.getMemoryInfo() + " byte.";
            }
            else
            {
                this.tsMem.Text += def;
            }

            if ( m_bDebug == false )
            {
                this.tsMem.Text = "";
            }
        }
 
        #endregion

        #region BackgroundWorker
        /// <summary>
        /// DoWork handlers run on the worker thread. The bool returned by the worker method is not
        /// passed on, so the dialog learns the outcome only from e.Cancel and the worker's progress
        /// reports.
        /// </summary>
        private void bwOutputAnalysis_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker bw = ( BackgroundWorker )sender;

            OutputPltAnalysis( sender, e );
        }

        private void bwOutputGuinierResult_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker bw = ( BackgroundWorker )sender;

            OutputGuinierResult( sender, e );
        }

        private void bwAutorgAll_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker bw = ( BackgroundWorker )sender;

            AutorgAll( sender, e );
        }

        private void bwAutorgKekAll_DoWork( object sender, DoWorkEventArgs e )
        {
            BackgroundWorker bw = ( BackgroundWorker )sender;

            AutorgKekAll( sender, e );
        }
        #endregion

    }
}
