/*
 * Loads .dat files into the analysis list and keeps that list in step with the plot file grid, the
 * parallel Guinier result list and the chart. fEntryAnaFileList sorts and checks the chosen paths,
 * reads each file with several delimiters in turn, and either adds an entry or replaces one with
 * the same path; it then refreshes the grid, recolors every entry and writes a log. Grid edits
 * flow back into m_arrAnalysisList through fSetArrAnalysisListToDG, list values flow out to the
 * grid through fSetArrAnalysisListToMem, and both recompute the shown intensities with
 * fUpdateAnaShowData. Zoom uses the captured points MS_CAP_1 and MS_CAP_2, which are put in order
 * and checked against a minimum span before the chart range is changed. Scaling, image capture and
 * the file and folder dialogs round out the form's helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

namespace ImgAggrPrj_2
{
    public partial class fmAnaPlt : Form
    {
        //===========[色]===========

        /// <summary>
        /// 指定したIndexの色を返す
        /// </summary>
        /// <param name="idx">Index</param>
        /// <returns>Indexから取得したColor</returns>
        public Color fGetPlotColor(int idx)
        {
            // Color.Empty is the result for index -1; any other index is first wrapped into the
            // color table.
            Color color = Color.Empty;

            // -1 means no color assigned, and it returns Color.Empty. Other indexes wrap by the
            // table length.
            if (idx != -1)
            {
                //Indexから色情報を取得
                clsColorInfo info = CLS_COLORTABLE.getColorInfo(idx % CLS_COLORTABLE.m_arrColorIndex.Length);
                // The table entry's alpha and RGB channels build a new Color. For example, with a
                // table of 8 colors, idx 10 reads entry 2.
                color = Color.FromArgb(info.Alpha, info.R, info.G, info.B);
            }

            return color;
        }
        //========================
        /// <summary>
        /// 指定した座標のデータ取得
        /// </summary>
        /// <param name="iPosX">X座標</param>
        /// <param name="iPosY">Y座標</param>
        private void fGetChtPointData(int iPosX, int iPosY)
        {
            // Writes the series name, the X value and the first Y value of the data point under
            // the given pixel into the three labels. When anything other than a data point is hit,
            // the labels get DEF_STR.
            System.Windows.Forms.DataVisualization.Charting.HitTestResult hit = null;

            string sFile = DEF_STR;
            string sXVal = DEF_STR;
            string sYVal = DEF_STR;

            try
            {
                // The third argument makes the hit test ignore transparent elements, so a click on
                // an empty part of the chart area does not count as a hit on a point.
                hit = chtMain.HitTest(iPosX, iPosY, true);

                // Any other element type, such as an axis or the plot background, leaves all three
                // values at DEF_STR. Those defaults are then written to the labels after the try
                // block.
                if (hit.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
                {
                    // Series named with the _GuiLine suffix are skipped, so the labels keep their
                    // previous text when such a series is hit.
                    if (Regex.IsMatch( hit.Series.Name, "_GuiLine$"))
                    {
                        return;
                    }
                    int pointIndex = hit.PointIndex;
                    // PointIndex indexes the Points collection of the hit series. YValues[0] is
                    // the point's first Y value, which is the only one shown.
                    System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint = hit.Series.Points[pointIndex];

                    sFile = hit.Series.Name;
                    sXVal = dataPoint.XValue.ToString();
                    sYVal = dataPoint.YValues[0].ToString();
                }
            }
            catch (Exception ex)
            {
                // The labels are still written after the catch. Any value not yet assigned when
                // the exception occurred stays at DEF_STR.
                CLS_COMMON.showMsg(ex.Message, 0);
            }
            finally
            {
                hit = null;
            }

            lblPltFile.Text = sFile;
            lblPltX.Text = sXVal;
            lblPltY.Text = sYVal;
        }
        //=================================================================

        /// <summary>
        /// 読み込むファイルが適正なファイルかのチェック
        /// </summary>
        /// <param name="file">ファイルのフルパス</param>
        /// <param name="retErr">エラーの場合、エラーメッセージを返す</param>
        /// <returns>true:拡張子 .dat だった</returns>
        private bool fChkEntryDat(string file, ref string retErr)
        {
            // retErr is cleared on entry, so a file that passes leaves the caller's message
            // variable empty.
            retErr = "";
            //適正なファイルか？

            if (!CLS_COMMON.getFileExtension(file).Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]))
            {
                // string.Equals is ordinal and case-sensitive, so the extension returned by
                // getFileExtension must match SAVE_FILE_EXTENSION[0] exactly, letter case
                // included.
                retErr = retErr + " - Not a dat file.\r\n";
                retErr = retErr + "  [" + file + "]" + "\r\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 受け取った配列ファイルから、解析リストに表示する
        /// </summary>
        /// <param name="arrFile">ファイル群の配列</param>
        private void fEntryAnaFileList(string[] arrFile)
        {
            // Sorts the given paths, then checks, reads and enters each one into
            // m_arrAnalysisList. When at least one file was entered, it refreshes the Guinier
            // panel, the main form's list, the colors, the grid and the log.
            string sMsg = "";
            bool bEntryFile = false; //解析リストインスタンスを追加するか
            int iProgress = 0;
            List<string> arrName = new List<string>();
            arrName.Clear();


            List<string> sortList = new List<string>();
            // If sorting fails, its message is shown and the method returns before the progress
            // bar or the status label is touched.
            if (!CLS_COMMON.sortList(arrFile, ref sortList, ref sMsg))
            {
                CLS_COMMON.showMsg(sMsg, 0);
                return;
            }


            fSetStatuslbl("dat file loading...");

            // The progress maximum is the sorted count, and each file checked adds one step to it,
            // whether it was accepted or not.
            tsProgress_Set(sortList.Count, 0);
            tsProgress_Visible(true);

            foreach (string sFile in sortList.ToArray())
            {
                // The limit is checked before each file. Files past the maximum are neither read
                // nor counted in the progress bar, which is why it is forced to full after the
                // loop.
                if (m_arrAnalysisList.Count >= CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot)
                {
                    sMsg = "- The number of the selected file exceeds the maximum value.(MAX: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + ")\r\n";
                    break;
                }

                // fChkEntryDat clears sMsg. A later rejected file overwrites an earlier message,
                // and a valid file clears it, so only the last file's outcome reaches the summary
                // dialog.
                if (fChkEntryDat(sFile, ref sMsg))
                {
                    // A fresh info object is built for each file, so nothing from a previous file
                    // carries over into this one.
                    clsAnalysisInfo anaInfo = new clsAnalysisInfo();
                    clsAnaGuiResult guiRes = new clsAnaGuiResult();
                    anaInfo.bEnable = true;
                    anaInfo.sFileName = sFile;

                    // The original factor and concentration start at 1.0 before reading. After a
                    // retry with another delimiter, they hold whatever the loader left.
                    anaInfo.cOrgData.dFactor = 1.0;
                    anaInfo.cOrgData.dConc = 1.0;

                    //データ読み込み次第でファイル読み込みをストップ
                    bool bReadChk = false; //DATファイルの読み込みが成功したか

                    // The tab delimiter is tried first. A load that succeeds but yields zero rows
                    // falls through to the next delimiter.
                    if (CLS_DAT_FUNC.loadDatLnAnalysisToSAngler(sFile, "\t", m_cAnaFrmData.emClass, ref anaInfo))
                    {
                        if (anaInfo.cOrgData.arrData.Count > 0)
                        {
                            bReadChk = true;
                        }
                        else
                        {
                            // Each retry reuses the same anaInfo. The delimiters are tried in
                            // order: tab, two spaces, one space, then comma. The first one that
                            // yields at least one row wins.
                            if (CLS_DAT_FUNC.loadDatLnAnalysisToSAngler(sFile, "  ", m_cAnaFrmData.emClass, ref anaInfo))
                            {
                                if (anaInfo.cOrgData.arrData.Count > 0)
                                {
                                    bReadChk = true;
                                }
                                else
                                {
                                    if (CLS_DAT_FUNC.loadDatLnAnalysisToSAngler(sFile, " ", m_cAnaFrmData.emClass, ref anaInfo))
                                    {
                                        if (anaInfo.cOrgData.arrData.Count > 0)
                                        {
                                            bReadChk = true;
                                        }
                                        else if (CLS_DAT_FUNC.loadDatLnAnalysisToSAngler(sFile, ",", m_cAnaFrmData.emClass, ref anaInfo))
                                        {
                                            if (anaInfo.cOrgData.arrData.Count > 0)
                                            {
                                                bReadChk = true;
                                            }
                                        }
                                    }

                                }
                            }

                        }
                    }

                    // If every delimiter fails or yields no rows, the loader's ErrMsg is shown for
                    // this file in its own dialog, and the loop goes on to the next file.
                    if (bReadChk)
                    {
                        // The entry takes the form's current plot mode, which also decides whether
                        // a Guinier result is kept for it.
                        anaInfo.emClass = m_cAnaFrmData.emClass;
                        // The first file entered into an empty list becomes the reference sample.
                        if (m_arrAnalysisList.Count == 0)
                        {
                            anaInfo.bStd = true;
                        }
                        // addFileToFrmInfo runs for both new and replaced entries. The file count
                        // it builds is later used to size the color table.
                        CLS_ANAPLT.addFileToFrmInfo(anaInfo.sFileName, ref m_cAnaFrmData);
                        // guiRes only gets a file name and a place in the result list in Guinier
                        // mode. In other modes it is discarded.
                        if (anaInfo.emClass == emAnaPltMode.Guinier)
                        {
                            guiRes.sFileName = anaInfo.sFileName;
                        }

                        int iDubIdx = 0;
                        // If the same path is loaded again, it replaces the entry at the same
                        // index and keeps its Id and reference flag. Its place in the plot order
                        // and the row mapping stay unchanged.
                        if (fChkDuplicateData(sFile, ref iDubIdx))
                        {
                            anaInfo.sId = m_arrAnalysisList[iDubIdx].sId;
                            anaInfo.bStd = m_arrAnalysisList[iDubIdx].bStd;
                            m_arrAnalysisList.RemoveAt(iDubIdx);
                            m_arrAnalysisList.Insert(iDubIdx, anaInfo);

                            if (anaInfo.emClass == emAnaPltMode.Guinier)
                            {
                                // The Guinier result is replaced at the same index. This relies on
                                // m_arrAnaGuiResult being kept parallel to m_arrAnalysisList.
                                guiRes.sId = m_arrAnaGuiResult[iDubIdx].sId;
                                m_arrAnaGuiResult.RemoveAt(iDubIdx);
                                m_arrAnaGuiResult.Insert(iDubIdx, guiRes);
                            }

                        }
                        else
                        {
                            // Ids are the list count at the time of adding, written with two
                            // digits, e.g. the 4th file gets "03".
                            anaInfo.sId = m_arrAnalysisList.Count.ToString("00");
                            // -1 marks the entry as having no color for now. The color loop
                            // further down gives every entry a real index.
                            anaInfo.iColor = -1;
                            m_arrAnalysisList.Add(anaInfo);

                            if (anaInfo.emClass == emAnaPltMode.Guinier)
                            {
                                guiRes.sId = anaInfo.sId;
                                m_arrAnaGuiResult.Add(guiRes);
                            }
                        }

                        // This flag gates all of the refresh work after the loop. A run where
                        // every file is rejected changes nothing on screen except the messages and
                        // the status label.
                        bEntryFile = true;

                        //リストのログに登録するファイル名 
                        arrName.Add(anaInfo.sFileName);

                    }
                    else
                    {
                        CLS_COMMON.showMsg(CLS_DAT_FUNC.ErrMsg, 0);
                    }
                }

                // iProgress counts checked files, not entered ones, so rejected files also move
                // the bar forward.
                iProgress += 1;

                tsProgress_Update(iProgress);
            }

            // Forcing the bar to its maximum covers the case where the max-plot break left steps
            // unreported.
            tsProgress_Update(tsProgress.Maximum);
            tsProgress_Visible(false);

            fSetStatuslbl("dat file loading...Done.");
                
            // sMsg holds a non-extension message here only if the max-plot limit was hit or the
            // last checked file had the wrong extension.
            if (sMsg.Length > 0)
            {
                sMsg = "File load was failed." + "\r\n\r\n" + sMsg;
                CLS_COMMON.showMsg(sMsg, 0);
            }

            // The refresh steps below run only when at least one file was entered during this
            // call.
            if (bEntryFile)
            {

                // ************************************
                // プロットが変更されたときに呼び出す


                if (m_cAnaFrmData.emClass == emAnaPltMode.Guinier)
                {
                    // The Guinier panel is refilled from the scrollbar's current position, and the
                    // scroll maximum is then updated to cover any new results.
                    pnlGuiResult_SetDataAll(this.sbvGuiResult.Value);
                    sbvGuiResult_SetMaximum();
                }

                // ************************************


                CLS_ANAPLT.updateArrAnaListInfo(m_cAnaFrmData);

                ((fmMain)FORM_MAIN).fUpdateAnaPltList();

                //プロット色に使う色の取得、作成
                clsColorInfo cColor = new clsColorInfo(255, 238, 0, 0);
                // The color table is rebuilt for the whole file count. Colors are then reassigned
                // by list position, so every entry may change color after a load.
                CLS_COLORTABLE.createColorTable(cColor, m_cAnaFrmData.arrFile.Count, emColorTableMode.Hue, false);

                //プロットファイルリスト更新
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    // The modulo wraps indexes when there are more entries than colors. For
                    // example, with 10 colors, entry 12 gets color 2.
                    m_arrAnalysisList[i].iColor = i % CLS_COLORTABLE.m_arrColorIndex.Length;
                }

                // The grid is rebuilt after the colors are reassigned, so each row's color sample
                // matches its entry's new iColor.
                dgPltFileList_Set();

                //LOG書き込み
                List<string> arrMsg = new List<string>();
                // arrMsg is filled by fSetAddFileLog from the names of the files entered in this
                // call, and it is then written to the log in one call.
                arrMsg.Clear();
                fSetAddFileLog(arrName, ref arrMsg);
                CLS_LOG.Write(arrMsg.ToArray(), true);
            }
        }

        /// <summary>
        /// True if at least one entry is enabled. An empty list returns false.
        /// </summary>
        private bool fChkDataCount()
        {
            bool bRes = false;

            if (m_arrAnalysisList.Count == 0)
            {
                bRes = false;
            }

            // The scan stops at the first enabled entry, so the cost depends on where that entry
            // is, not on the list size.
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                if (m_arrAnalysisList[i].bEnable)
                {
                    bRes = true;
                    break;
                }
            }

            return bRes;
        }

        /// <summary>
        /// Counts enabled entries; returns 0 for an empty list.
        /// </summary>
        private int fGetDataCount()
        {
            // Unlike fChkDataCount, this counts every enabled entry rather than stopping at the
            // first one.
            int iCnt = 0;
            if (m_arrAnalysisList.Count > 0)
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    if (m_arrAnalysisList[i].bEnable)
                    {
                        iCnt += 1;
                    }
                }
            }

            return iCnt;
        }

        /// <summary>
        /// 解析情報表示ボタン用のメッセージを取得
        /// </summary>
        /// <returns></returns>
        private string fGetMsgOnttpBtn()
        {
            // The text describes what the button will do next. While the information panel is
            // shown, it offers to hide it.
            string buf = "";

            if (m_bShowRight)
            {
                buf = "Hide the information";
            }
            else
            {
                buf = "Display the information";
            }

            return buf;
        }

        /// <summary>
        /// ファイルのIDが重複しているかを確認する
        /// </summary>
        /// <param name="sFile">登録対象のファイルパス</param>
        /// <param name="retIndex">取得したIndexを返却する</param>
        /// <returns></returns>
        private bool fChkDuplicateData(string sFile, ref int retIndex)
        {
            // Paths are compared with string.Equals, which is ordinal and case-sensitive. The same
            // file reached by a path of different case or form counts as a new entry.
            bool bRes = false;
            // retIndex is 0 when no match is found, so callers must check the returned flag before
            // using the index.
            retIndex = 0;
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                if (sFile.Equals(m_arrAnalysisList[i].sFileName))
                {
                    bRes = true;
                    retIndex = i;
                    break;
                }
            }
            return bRes;
        }
        //プロットファイルリスト

        /// <summary>
        /// 指定のIndexにあたる色のBitmapを返却する
        /// </summary>
        /// <param name="color">Index</param>
        /// <returns>Indexで指定した色のBitmap</returns>
        private Bitmap fGetSampleBmp(int color)
        {
            //色を指定するコード
            Color cPlotColor = Color.Empty;
            // For index -1, fGetPlotColor returns Color.Empty, which has alpha 0. The inner
            // rectangle then adds nothing visible, and the swatch stays plain white.
            cPlotColor = fGetPlotColor(color);

            //Bitmapを作成
            Bitmap bmp = new Bitmap(15, 10);
            // The 15 by 10 bitmap is filled white, then the 13 by 8 inner rectangle leaves a
            // one-pixel white border around the color.
            Graphics g = Graphics.FromImage(bmp);
            SolidBrush sb = new SolidBrush(cPlotColor);

            //背景と色を描く
            g.FillRectangle(new SolidBrush(Color.White), 0, 0, 15, 10);
            g.FillRectangle(sb, 1, 1, 13, 8);

            //ブラシのオブジェクトを解放
            sb.Dispose();
            //画像のオブジェクトを解放
            g.Dispose();

            // The bitmap is not disposed here. The caller owns it and must dispose it.
            return bmp;
        }

        /// <summary>
        /// 基準が選択チェックされているか
        /// </summary>
        /// <returns>-1:基準なし</returns>
        private int fGetStdIdxToDgPltFileList()
        {
            // Returns the index of the first entry that is both enabled and marked as reference. A
            // disabled entry with bStd set still gives -1.
            int iRes = -1;
            // An empty list or a list with no enabled entry skips the scan and returns -1.
            if (fChkDataCount())
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    if (m_arrAnalysisList[i].bEnable && m_arrAnalysisList[i].bStd)
                    {
                        iRes = i;
                        break;
                    }
                }
            }

            return iRes;
        }

        //====================[指定範囲内のデータ取得]
        /// <summary>
        /// 指定範囲内からソースの最大値・最小値を探す
        /// </summary>
        /// <param name="cAna">対象の解析データ</param>
        /// <param name="cRangeXSq">対象の範囲</param>
        /// <param name="dRg">Rg</param>
        /// <param name="retLimit">最大値と最小値</param>
        /// <returns>true:探したものがあった false:探したものがなかった</returns>
        private bool fGetSRgLimit(clsAnalysisInfo cAna,clsDblRange cRangeXSq, double dRg, ref clsDblRange retLimit)
        {
            bool bRes = false;
            retLimit = new clsDblRange(double.NaN, double.NaN);

            double dMax = double.NaN;
            double dMin = double.NaN;
            double dValMax = double.NaN;
            double dValMin = double.NaN;

            clsDblRange cRgIdx = new clsDblRange(double.NaN, double.NaN);
            // The range is in squared-X units, the same units the Guinier peak search uses. The
            // result is a pair of point indexes into cOrgData.arrData, held as doubles.
            cAna.cOrgData.getIndexRangeToAxisXSqRange(cRangeXSq, ref cRgIdx);

            // A NaN bound means no point fell inside the squared-X range. retLimit stays (NaN,
            // NaN) and false is returned.
            if (double.IsNaN(cRgIdx.Min) || double.IsNaN(cRgIdx.Max))
            {
                bRes = false;
            }
            else
            {
                // cRgIdx holds point indexes stored as doubles, so they are cast back to int. dMax
                // takes the first value at the low index, and dMin takes the one at the high
                // index.
                dMax = cAna.cOrgData.arrData[(int)cRgIdx.Min].dFirst;
                dMin = cAna.cOrgData.arrData[(int)cRgIdx.Max].dFirst;

                // The bounds cross over: the low index of the range (smaller q) times Rg becomes
                // the lower limit. Example: q 0.01 and 0.05 with Rg 30 give the range 0.3 to 1.5.
                dValMin = dMax * dRg;
                dValMax = dMin * dRg;

                retLimit = new clsDblRange(dValMin, dValMax);

                bRes = true;
            }

            return bRes;
        }
        //==========[基準]==========

        //基準リストの整数値を変更
        private void fSetBaseArrList(int idx)
        {
            // Exactly one entry ends up marked as reference. An idx outside the list, such as -1,
            // clears the flag on every entry.
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                if (i == idx)
                {
                    m_arrAnalysisList[i].bStd = true;
                }
                else
                {
                    m_arrAnalysisList[i].bStd = false;
                }
            }
        }

        /// <summary>
        /// 解析対象を一列に計算
        /// </summary>
        /// <param name="retAna"></param>
        private void fUpdateAnaShowData(ref clsAnalysisInfo retAna)
        {
            // Rebuilds each shown point from the original point scaled by cShowData.dFactor, adds
            // log10 and natural log values, and records the log ranges of the positive
            // intensities.
            double dMinLog = double.NaN;
            double dMaxLog = double.NaN;

            double dMinLogSq = double.NaN;
            double dMaxLogSq = double.NaN;

            double dMinLn = double.NaN;
            double dMaxLn = double.NaN;

            // The loop runs over the shown list but reads cOrgData at the same index, so both
            // lists must line up point for point.
            for (int i = 0; i < retAna.cShowData.arrData.Count; i++)
            {
                stAnalysisData info = retAna.cShowData.arrData[i];
                info.dLogI = double.NaN;
                info.dLogSigma = double.NaN;

                // Example: an original dI of 200 with dFactor 0.5 gives 100, so dLogI is 2 and
                // dLnI is about 4.605.
                info.dI = retAna.cOrgData.arrData[i].dI * retAna.cShowData.dFactor;
                info.dSigma = retAna.cOrgData.arrData[i].dSigma * retAna.cShowData.dFactor;
                info.dIQ2 = retAna.cOrgData.arrData[i].dIQ2 * retAna.cShowData.dFactor;
                info.dIQ2Sigma = retAna.cOrgData.arrData[i].dIQ2Sigma * retAna.cShowData.dFactor;
                info.dLnI = double.NaN;
                info.dLnSigma = double.NaN;

                // An intensity of zero or below leaves both log values at NaN and keeps the point
                // out of the log and ln ranges.
                if (info.dI > 0)
                {
                    info.dLogI = Math.Log10(info.dI);
                    info.dLnI = Math.Log(info.dI);
                    // The first positive point seeds both min and max, so a single positive point
                    // gives a range where min equals max.
                    if (double.IsNaN(dMaxLog))
                    {
                        dMaxLog = info.dLogI;
                    }
                    if (double.IsNaN(dMinLog))
                    {
                        dMinLog = info.dLogI;
                    }

                    if (dMaxLog < info.dLogI)
                    {
                        dMaxLog = info.dLogI;
                    }

                    if (dMinLog > info.dLogI)
                    {
                        dMinLog = info.dLogI;
                    }

                    if (double.IsNaN(dMaxLn))
                    {
                        dMaxLn = info.dLnI;
                    }
                    if (double.IsNaN(dMinLn))
                    {
                        dMinLn = info.dLnI;
                    }

                    if (dMaxLn < info.dLnI)
                    {
                        dMaxLn = info.dLnI;
                    }
                    if (dMinLn > info.dLnI)
                    {
                        dMinLn = info.dLnI;
                    }
                }

                // The sigma logs are computed on their own. A point can have log intensity values
                // with NaN sigma logs, or the reverse.
                if (info.dSigma > 0)
                {
                    info.dLogSigma = Math.Log10(info.dSigma);
                    info.dLnSigma = Math.Log(info.dSigma);
                }

                // stAnalysisData is replaced at its index rather than edited in place, so the new
                // values are kept in the list.
                retAna.cShowData.arrData.RemoveAt(i);
                retAna.cShowData.arrData.Insert(i, info);
            }

            // The ranges are only overwritten when at least one point had I > 0. Otherwise the old
            // range stays.
            if (!double.IsNaN(dMinLog))
            {
                retAna.cShowData.cLogMaxMin.Min = dMinLog;
            }

            if (!double.IsNaN(dMaxLog))
            {
                retAna.cShowData.cLogMaxMin.Max = dMaxLog;
            }

            if (!double.IsNaN(dMinLogSq))
            {
                retAna.cShowData.cIQ2MaxMin.Min = dMinLogSq;
            }

            if (!double.IsNaN(dMaxLogSq))
            {
                retAna.cShowData.cIQ2MaxMin.Max = dMaxLogSq;
            }

            if (!double.IsNaN(dMinLn))
            {
                retAna.cShowData.cLnMaxMin.Min = dMinLn;
            }

            if (!double.IsNaN(dMaxLn))
            {
                retAna.cShowData.cLnMaxMin.Max = dMaxLn;
            }
        }

        /// <summary>
        /// guiViewerのリストから解析リストへ
        /// </summary>
        private void fSetArrAnalysisListToDG()
        {
            // Copies each grid row's check state, concentration and factor into the list entry
            // with the same Id. The shown data is recomputed only when the factor cell parses.
            for (int i = 0; i < dgPltFileList.Rows.Count; i++)
            {
                //アナログインスタンスを作りidは解析リストから取得するので nullで変数宣言
                clsAnalysisInfo cAnaData = null;

                //行のIDからMainのアナログデータのインスタンスを探しだす

                string sId = dgPltFileList[(int)emAnalysisFileListDG.ID, i].Value.ToString();

                // An empty Id stops the whole method. Rows before it have already been applied,
                // and rows after it are left untouched.
                if (sId.Length == 0)
                {
                    Console.WriteLine(@"Func: [fSetArrAnalysisListToDG] Err: ID None.");
                    return;
                }
                else
                {
                    int idx = 0;
                    for (idx = 0; idx < m_arrAnalysisList.Count; idx++)
                    {
                        if (sId.Equals(m_arrAnalysisList[idx].sId))
                        {
                            cAnaData = m_arrAnalysisList[idx];
                            break;
                        }
                    }

                    // An Id with no matching entry also stops the method, leaving the remaining
                    // rows unapplied.
                    if (cAnaData == null)
                    {
                        Console.WriteLine(@"Func: [fSetArrAnalysisListToDG] Err: Data None.");
                        return;
                    }
                }

                //行チェックボックス
                cAnaData.bEnable = (bool)dgPltFileList[(int)emAnalysisFileListDG.Valid, i].Value;

                // TryParse uses the current culture. A cell that does not parse leaves the entry's
                // concentration unchanged without any message.
                double result = 0.0;

                //行の濃度のデータを取得します
                if (double.TryParse(dgPltFileList[(int)emAnalysisFileListDG.Conc7, i].Value.ToString(), out result))
                {
                    cAnaData.cShowData.dConc = result;
                }

                // Only a factor that parses triggers fUpdateAnaShowData. A concentration change
                // alone does not alter the shown intensities.
                result = 0.0;
                //行の6列目のデータを取得します 比率
                if (double.TryParse(dgPltFileList[(int)emAnalysisFileListDG.Factor, i].Value.ToString(), out result))
                {
                    cAnaData.cShowData.dFactor = result;

                    //計算処理
                    this.fUpdateAnaShowData(ref cAnaData);
                }


                //この結果をメインのアナログデータに戻します
                m_arrAnalysisList.RemoveAt(i);
                // The entry found by Id is written back at row index i, which assumes that row i
                // and list index i refer to the same entry.
                m_arrAnalysisList.Insert(i, cAnaData);
            }
        }

        /// <summary>
        /// メインのデータからDataGridViewの表を作り直す(ID合致でデータを更新)
        /// </summary>
        private void fSetArrAnalysisListToMem()
        {
            // For each list entry, writes its check state, concentration and factor into the grid
            // row with the same Id. The entry's shown data is recomputed even when no row matches.
            for (int analIdx = 0; analIdx < m_arrAnalysisList.Count; analIdx++)
            {
                clsAnalysisInfo cAnaData = m_arrAnalysisList[analIdx];

                for (int i = 0; i < dgPltFileList.Rows.Count; i++)
                {
                    //存在チェック
                    string sId = dgPltFileList[(int)emAnalysisFileListDG.ID, i].Value.ToString();
                    // An empty Id in any row ends the method at once. Entries after the current
                    // one are then neither written to the grid nor recomputed.
                    if (sId.Length == 0)
                    {
                        Console.WriteLine(@"Func: [fSetArrAnalysisListToMem] Err: ID None. ");
                        return;
                    }
                    else
                    {
                        if (sId.Equals(cAnaData.sId))
                        {
                            dgPltFileList[(int)emAnalysisFileListDG.Valid, i].Value = cAnaData.bEnable;
                            // Concentration and factor are both formatted with DigitConcFactor
                            // decimal places, so the grid may show rounded values while the list
                            // keeps full precision.
                            dgPltFileList[(int)emAnalysisFileListDG.Conc7, i].Value = cAnaData.cShowData.dConc.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                            dgPltFileList[(int)emAnalysisFileListDG.Factor, i].Value = cAnaData.cShowData.dFactor.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                            break;
                        }
                    }

                }

                fUpdateAnaShowData(ref cAnaData);
                m_arrAnalysisList.RemoveAt(analIdx);
                m_arrAnalysisList.Insert(analIdx, cAnaData);
            }
        }

        /// <summary>
        /// Copies each entry's shown concentration into its Guinier result and divides I0 and its
        /// error by it. Example: dI0 50 with dConc 2 gives dI0PerC 25. Values still NaN are left
        /// alone.
        /// </summary>
        private void fSetConcArrGuiResultData()
        {
            // The gui results are indexed in parallel with m_arrAnalysisList, so both must have
            // the same count. A concentration of 0 makes the per-concentration values infinite or
            // NaN.
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                m_arrAnaGuiResult[i].dConc = m_arrAnalysisList[i].cShowData.dConc;
                if (!double.IsNaN(m_arrAnaGuiResult[i].dI0))
                {
                    m_arrAnaGuiResult[i].dI0PerC = m_arrAnaGuiResult[i].dI0 / m_arrAnaGuiResult[i].dConc;
                }
                if (!double.IsNaN(m_arrAnaGuiResult[i].dDI0))
                {
                    m_arrAnaGuiResult[i].dDI0PerC = m_arrAnaGuiResult[i].dDI0 / m_arrAnaGuiResult[i].dConc;
                }
            }
        }

        /// <summary>
        /// save fileに問い合わせる
        /// </summary>
        /// <param name="filter">文字列</param>
        /// <param name="defext">文字列</param>
        /// <param name="title">文字列</param>
        /// <param name="defDir">文字列</param>
        /// <param name="initfile">文字列</param>
        /// <returns>選択したファイルのパス(キャンセル時は空文字)</returns>
        private string fGetSaveFile(string filter, string defext, string title, string defDir = "", string initfile = "")
        {
            // An empty string is returned when the dialog is cancelled, so callers test for length
            // 0.
            string retstr = "";
            SaveFileDialog sfd = new SaveFileDialog();

            // With AddExtension set, DefaultExt is appended when the user types a name without an
            // extension.
            sfd.DefaultExt = defext;
            sfd.AddExtension = true;
            // RestoreDirectory makes the dialog put the process's current directory back after it
            // closes.
            sfd.RestoreDirectory = true;
            sfd.Filter = filter;
            // FilterIndex is 1-based, so the first filter in the list is preselected.
            sfd.FilterIndex = 1;
            sfd.InitialDirectory = defDir;
            sfd.FileName = initfile;
            sfd.Title = title;
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                retstr = sfd.FileName;
            }

            sfd.Dispose();
            sfd = null;

            return retstr;
        }
        /// <summary>
        /// ダイアログボックスを表示して、ファイル選択
        /// </summary>
        /// <param name="filter">選択形式</param>
        /// <param name="path">ダイアログボックスの開始path</param>
        /// <param name="multi">複数選択</param>
        /// <param name="retFiles">取得したファイル配列(複数)</param>
        /// <returns>true:成功</returns>
        private bool fSelectFile(string filter, string path, bool multi, ref string[] retFiles)
        {
            // Returns true and the chosen paths only when the user confirms. Cancel or an
            // exception returns false.
            OpenFileDialog LocoadFiledialog = new OpenFileDialog();
            bool bRes = false;
            try
            {
                LocoadFiledialog.Filter = filter;
                LocoadFiledialog.Title = "select the file.";
                LocoadFiledialog.Multiselect = multi;
                if (path.Length > 0)
                {
                    // InitialDirectory is left at the dialog default when path is empty.
                    LocoadFiledialog.InitialDirectory = path;
                }
                // The dialog itself refuses paths to files or folders that do not exist, so the
                // returned paths existed at selection time.
                LocoadFiledialog.CheckFileExists = true;
                LocoadFiledialog.CheckPathExists = true;
                if (LocoadFiledialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bRes = true;
                    // retFiles is only assigned on OK; otherwise the caller's array is left as it
                    // was.
                    retFiles = LocoadFiledialog.FileNames;
                }
            }
            catch (Exception ex)
            {
                // A dialog exception is shown to the user, and false is returned with retFiles
                // left as it was.
                CLS_COMMON.showMsg(ex.Message, 0);

            }
            finally
            {
                if (LocoadFiledialog != null)
                {
                    LocoadFiledialog.Dispose();
                    LocoadFiledialog = null;
                }
            }
            return bRes;
        }
        /// <summary>
        /// フォルダ選択ダイアログを開く
        /// </summary>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="defDir">ダイアログの開始path</param>
        /// <param name="retPath">取得したフォルダのパス</param>
        /// <returns>true:成功 false:失敗</returns>
        private bool fSelectFolder(string title, string defDir, ref string retPath)
        {
            // retPath is cleared first, so a cancelled dialog returns false with an empty path.
            retPath = "";
            bool bRes = false;
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();

            //パスの初期値
            fbd.SelectedPath = defDir;
            //ダイアログのタイトルを設定する
            fbd.Description = title;
            //ダイアログに[新しいフォルダーの作成]ボタンを表示する(Vistaのときに有効)
            fbd.ShowNewFolderButton = true;
            //ダイアログを表示する
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //選択されたフォルダを表示する
                retPath = fbd.SelectedPath;
                // The dialog is disposed on both the OK path and the cancel path before returning.
                bRes = true;
            }
            fbd.Dispose();
            fbd = null;
            return bRes;
        }


        //==========[コントロール制御]==========
        /// <summary>
        /// 隠し用のDGを作成し、非表示にいれた時、表示されていた状態のデータをBitmapにする
        /// </summary>
        /// <returns>Bitmapを返す</returns>
        private Bitmap fCreatCaptureInfo()
        {
            // Fills the hidden grid, sizes it to fit its visible content, and renders it into a
            // bitmap used as the information part of the captured image.
            Bitmap bmp = null;

            // Updates to the hidden grid are suspended while it is shown, filled and resized. The
            // matching EndControlUpdate comes after it is hidden again.
            BeginControlUpdate(this.dgPltHideList);

            dgPltHideList.Visible = true;
            dgPltHideList.Enabled = true;

            dgPltHideList_Set();
            dgPltHideList.ClearSelection();

            //コントロールの大きさ調節
            int iWidth = 0;
            int iHeight = 0;

            //横幅の合計
            for (int i = 0; i < dgPltHideList.Columns.Count; i++)
            {
                // Only visible columns are added up, so hidden columns add no width to the image.
                if (dgPltHideList.Columns[i].Visible)
                {
                    iWidth += dgPltHideList.Columns[i].Width;
                }
            }

            //高さの合計
            iHeight = dgPltHideList.ColumnHeadersHeight;
            // The height is the header height plus every row's height, so the bitmap fits the
            // whole table without scrolling.
            for (int i = 0; i < dgPltHideList.Rows.Count; i++)
            {
                iHeight += dgPltHideList.Rows[i].Height;
            }

            //微調整もろもろ
            iWidth += 3;
            // The extra 3 pixels of width and 2 of height are added to the sum so the grid's drawn
            // edges fit inside the bitmap.
            iHeight += 2;

            //大きさ調整
            dgPltHideList.Width = iWidth;
            dgPltHideList.Height = iHeight;

            //領域を確保してコントロールの見た目をdgPltTableImage用にDrawToする
            bmp = new Bitmap(iWidth, iHeight);
            // DrawToBitmap renders the control as laid out at its new size. The caller owns the
            // returned bitmap.
            dgPltHideList.DrawToBitmap(bmp, new Rectangle(0, 0, iWidth, iHeight));

            //使い終わったので非表示
            dgPltHideList.Visible = false;
            dgPltHideList.Enabled = false;
            EndControlUpdate(dgPltHideList);

            return bmp;
        }

        /// <summary>
        /// プロット結果表示
        /// </summary>
        /// <param name="sFile">結果ファイルのパス</param>
        /// <param name="bInfo">Bitmapを貼り付ける？</param>
        /// <param name="iSpace">グラフと情報の間隔</param>
        /// <param name="width">画像の横幅</param>
        /// <param name="height">画像の縦幅</param>
        /// <param name="retErr">エラーメッセージを返す</param>
        /// <returns>true:成功 false:失敗</returns>
        private bool fCapturePlot(string sFile, bool bInfo, int iSpace, int width, int height, ref string retErr)
        {
            // Renders the chart at the requested pixel size, with larger axis fonts and an
            // optional information table, saves it to sFile, and then restores the on-screen
            // chart.
            bool bRes = false;
            retErr = "";
            Bitmap dgPltTableImage = null;

            try
            {
                CLS_LOG.WriteOneLine("-->> Output capture image Start.", true);

                //情報が入った際に登録する部分のBimap
                if (bInfo)
                {
                    // The information bitmap is only built when bInfo is set. It is disposed in
                    // the outer finally block whatever the outcome.
                    dgPltTableImage = fCreatCaptureInfo();
                }


                BeginControlUpdate(chtMain);

                // Anti-aliasing is turned on for the saved image, and Dock is set to None so that
                // the explicit Width and Height below take effect.
                chtMain.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.All;
                chtMain.Dock = System.Windows.Forms.DockStyle.None;

                //今現在の画面の大きさを保存
                int iOldWidth = chtMain.Width;
                int iOldHeight = chtMain.Height;

                //不具合を避ける為にコントロール自体の大きさの調整
                chtMain.Width = width;
                // The chart is resized to the output size before saving, so the image is drawn at
                // that size rather than scaled from the screen size.
                chtMain.Height = height;

                //軸フォントの退避
                Font orgLabelFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;

                //変更した事による不具合を避ける為にここで大きさの調整
                chtMain.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 24f, FontStyle.Regular);
                // One 24-point font object is shared by the label and title fonts of both axes.
                // The restore below puts the saved X label font back into all four.
                chtMain.ChartAreas[0].AxisY.LabelStyle.Font = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisX.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisY.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;

                try
                {
                    //result_image保存
                    CLS_OUTPUT.saveControlImage(chtMain, dgPltTableImage, iSpace, sFile);
                }
                finally
                {
                    //コントロールの大きさを元に戻す
                    chtMain.Width = iOldWidth;
                    // The restore is in a finally block, so a failed save still returns the chart
                    // to its on-screen size and fonts.
                    chtMain.Height = iOldHeight;

                    //軸フォントを元に戻す
                    chtMain.ChartAreas[0].AxisX.LabelStyle.Font = orgLabelFont;
                    chtMain.ChartAreas[0].AxisY.LabelStyle.Font = orgLabelFont;
                    chtMain.ChartAreas[0].AxisX.TitleFont = orgLabelFont;
                    chtMain.ChartAreas[0].AxisY.TitleFont = orgLabelFont;


                    // Anti-aliasing and Dock are restored to the fixed values None and Fill, not
                    // to values saved before the capture.
                    chtMain.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.None;
                    chtMain.Dock = System.Windows.Forms.DockStyle.Fill;

                    EndControlUpdate(chtMain);
                }

                CLS_LOG.WriteOneLine("<<-- Output capture image End.", true);

                bRes = true;
            }
            catch (Exception ex)
            {
                // The exception message is handed back through retErr, and the end line is not
                // written to the log.
                bRes = false;
                retErr = ex.Message;
            }
            finally
            {
                if (dgPltTableImage != null)
                {
                    dgPltTableImage.Dispose();
                    dgPltTableImage = null;
                }
            }

            return bRes;
        }


        //===Function Mouse Capture===
        /// <summary>
        /// 開始時点と終了時点の座標から範囲座標の矩形を取得
        /// </summary>
        /// <param name="start">開始座標</param>
        /// <param name="last">終了座標</param>
        /// <param name="retPos">範囲の左上座標</param>
        /// <param name="retWidth">横幅</param>
        /// <param name="retHeight">高さ</param>
        private void fGetScaleShowArea(Point start, Point last, ref Point retPos, ref int retWidth, ref int retHeight)
        {
            // Example: a start of (50,80) and a last point of (20,30) give a top-left of (20,30),
            // a width of 30 and a height of 50.
            retWidth = 0;
            retHeight = 0;

            int iLeft = start.X;
            int iTop = start.Y;

            if (start.X > last.X)
            {
                iLeft = last.X;
            }
            if (start.Y > last.Y)
            {
                iTop = last.Y;
            }

            // Works for a drag in any direction. The top-left corner is the smaller of each
            // coordinate.
            retWidth = Math.Abs(last.X - start.X);
            retHeight = Math.Abs(last.Y - start.Y);

            retPos = new Point(iLeft, iTop);
        }

        private void fResetMsCapVal()
        {
            // Resetting both points to (0,0) makes their X values equal, so fChkScaleParamMsCap
            // rejects any zoom until new points are captured.
            MS_CAP_1 = new PointF();
            MS_CAP_2 = new PointF();
        }

        /// <summary>
        /// 最大・最小が特定の数値を超えていないか
        /// </summary>
        /// <param name="startX">始まりX</param>
        /// <param name="startY">始まりY</param>
        /// <param name="lastX">終わりX</param>
        /// <param name="lastY">終わりY</param>
        /// <returns>true:OK(許容可能) false:NG</returns>
        private bool fChkChartScale(double startX, double startY, double lastX, double lastY)
        {
            // When m_bChtZoomLimit is false, the method returns false, so fChkScaleParamMsCap
            // reports the area as too large to show.
            bool bRes = false;
            if (!m_bChtZoomLimit)
            {
                return bRes;
            }

            double dWidth = lastX - startX;
            double dHeight = lastY - startY;

            // The spans are compared in decades. A width of 0.0005 gives about -3.3 and passes,
            // while 1e-7 gives -7 and fails. A zero span gives negative infinity and fails.
            double dAxisWidth = Math.Log10(dWidth);
            double dAxisHeight = Math.Log10(dHeight);

            //最小単位は 10^-6 以下にならないように.

            if (dAxisWidth > -6 && dAxisHeight > -6)
            {
                bRes = true;
            }

            return bRes;
        }

        /// 軸の数値を表示
        private void fSetPnlMsCapParam()
        {
            // Shows the current shown-range corners in the four scale labels, using default number
            // formatting.
            double startX = PLT_SHOW_VAL_MIN.X;
            double startY = PLT_SHOW_VAL_MIN.Y;
            double lastX = PLT_SHOW_VAL_MAX.X;
            double lastY = PLT_SHOW_VAL_MAX.Y;

            lblScaleMinX.Text = startX.ToString();

            lblScaleMinY.Text = startY.ToString();

            lblScaleMaxX.Text = lastX.ToString();

            lblScaleMaxY.Text = lastY.ToString();
        }

        private void fSetPnlMsCapNowParam()
        {
            // Shows the dragged rectangle's corners in the scale labels while the drag is valid.
            // Its error text is not used, and an invalid drag leaves the labels as they were.
            PointF stSt;
            stSt = new PointF();
            PointF stLt;
            stLt = new PointF();

            string sErr = "";


            if (fChkScaleParamMsCap(ref stSt, ref stLt, ref sErr))
            {
                lblScaleMinX.Text = stSt.X.ToString();
                lblScaleMinY.Text = stSt.Y.ToString();
                lblScaleMaxX.Text = stLt.X.ToString();
                lblScaleMaxY.Text = stLt.Y.ToString();
                // Refresh repaints the form at once, so the labels update during the drag rather
                // than after it.
                this.Refresh();
            }
        }

        /// <summary>
        /// プロットエリアにするか確認(色々考えましたが、スクリーン領域取得してます)
        /// </summary>
        /// <param name="location">対象の点</param>
        /// <returns>true:範囲内 false:範囲外</returns>
        public bool fChkPlotArea(Point location)
        {
            //カーソルがプロットエリア内？
            if (location.X > PLT_AREA_PX_LT.X || location.X < PLT_AREA_PX_ST.X)
            {
                // The bounds are inclusive, so a point on the edge of the plot area counts as
                // inside. PLT_AREA_PX_ST is the low corner and PLT_AREA_PX_LT the high one.
                return false;
            }

            //カーソルがプロットエリア内？
            if (location.Y > PLT_AREA_PX_LT.Y || location.Y < PLT_AREA_PX_ST.Y)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///ズームに関する初期化をしています
        /// </summary>
        private void fSetChartZoomReset()
        {
            // The shown range is reset to the full data range before the scale area is redrawn,
            // and zoom and its limit are reset only after that.
            this.SuspendLayout();
            // The first argument picks which corner is set: false sets the minimum corner and true
            // the maximum, both taken from the full data range.
            set_PLT_SHOW_VAL(false, PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
            set_PLT_SHOW_VAL(true, PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);
            fSetScaleArea();

            PLOT_ZOOM = false;
            m_bChtZoomLimit = true;
            // ResumeLayout(false) resumes layout without forcing a layout pass at once.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Guinier解析が可能かチェック
        /// </summary>
        /// <param name="retErr">エラー時メッセージ</param>
        /// <returns>true:可能 false:不可能</returns>
        private bool fChkGuinierAnalysis(ref string retErr)
        {
            // The only check is whether a row of the file list is selected; -1 means no row is
            // selected.
            bool bRes = true;
            retErr = "";
            if (m_iFileListSelectIndex == -1)
            {
                retErr = "Please select the dat file.";
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// ドラッグした範囲内の最大・最小座標を図る
        /// </summary>
        /// <param name="retSt">縮小した座標(左下)</param>
        /// <param name="retLt">縮小した座標(右上)</param>
        /// <param name="retErr">エラー時メッセージ</param>
        /// <returns>true:指定範囲に変更 false:変更なし</returns>
        private bool fChkScaleParamMsCap(ref PointF retSt, ref PointF retLt, ref string retErr)
        {
            // Orders the two captured points into a low corner and a high corner. Example:
            // MS_CAP_1 (0.3,5) and MS_CAP_2 (0.1,2) give (0.1,2) and (0.3,5).
            retErr = "";
            double dStartX = MS_CAP_1.X;
            double dStartY = MS_CAP_1.Y;
            double dLastX = MS_CAP_2.X;
            double dLastY = MS_CAP_2.Y;
            if (MS_CAP_1.X > MS_CAP_2.X)
            {
                dStartX = MS_CAP_2.X;
                dLastX = MS_CAP_1.X;
            }
            else if (MS_CAP_1.X == MS_CAP_2.X)
            {
                // Equal X or equal Y values mean a zero-width or zero-height drag. It returns
                // false with retErr empty, unlike the size failure below.
                return false;
            }

            if (MS_CAP_1.Y > MS_CAP_2.Y)
            {
                dStartY = MS_CAP_2.Y;
                dLastY = MS_CAP_1.Y;
            }
            else if (MS_CAP_1.Y == MS_CAP_2.Y)
            {
                return false;
            }

            //大きく拡大しようとしているか

            bool bRes = fChkChartScale(dStartX, dStartY, dLastX, dLastY);
            if (!bRes)
            {
                // Only this failure sets a message, so a caller can tell a rejected zoom from a
                // drag with no area.
                retErr = "Was over the size that can be displayed.";
                return false;
            }


            // The corners are narrowed to float for the PointF results, so very close values may
            // lose precision.
            retSt = new PointF((float)dStartX, (float)dStartY);
            retLt = new PointF((float)dLastX, (float)dLastY);
            return true;
        }

        //全行のチェック状態を設定
        private void fSetdgAnaFileListAllChecked(bool bChecked)
        {
            // An empty list returns early, so neither the grid nor the chart is redrawn.
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                m_arrAnalysisList[i].bEnable = bChecked;
            }

            // The grid is rebuilt first so its check boxes show the new state. The plot and the
            // scale area are then redrawn inside one update block.
            dgPltFileList_Set();

            BeginControlUpdate(chtMain);
            fDrawPlot();
            fSetScaleArea();
            EndControlUpdate(chtMain);
        }

        private void fSetFactorToConc()
        {
            // Each factor is written to grid row i, so the grid rows must be in the same order as
            // the list.
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                double iRes = 0;

                // No guard on dConc: a concentration of 0 gives a factor of +Infinity, and a
                // negative one gives a negative factor. Example: dConc 2.5 gives dFactor 0.4.
                iRes = 1 / m_arrAnalysisList[i].cShowData.dConc;

                m_arrAnalysisList[i].cShowData.dFactor = iRes;
                dgPltFileList[(int)emAnalysisFileListDG.Factor, i].Value = iRes.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
            }

            // fUpdateFactor runs once after all factors are set, not once per entry.
            fUpdateFactor();
        }


        /// <summary>
        /// 基本のIndexを使ってScale計算
        /// </summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool fSetFactorToScale(ref string retErr)
        {
            // Scales the other entries against the enabled reference entry, using either peak fit
            // or range fit as chosen in the settings.
            retErr = "";
            bool bRes = false;
            string sErr = "";
            //基準選択
            int iStd = fGetStdIdxToDgPltFileList();

            string sMsg = "";
            // With no enabled reference entry, nothing is logged or changed. The method returns
            // false with the generic message.
            if (iStd >= 0)
            {
                sMsg = "Scale: ";
                // A fit mode other than ref_val or range_fit leaves bRes false, so the message is
                // set and no factor changes.
                if (m_cSettingInfo.iSclFitMode == emAnaSclFitMode.ref_val)
                {
                    sMsg += "peak fit";
                }
                else if (m_cSettingInfo.iSclFitMode == emAnaSclFitMode.range_fit)
                {
                    sMsg += "range fit";
                }
                CLS_LOG.WriteOneLine("-->> " + sMsg + " Start.", true);

                if (m_cSettingInfo.iSclFitMode == emAnaSclFitMode.ref_val)
                {
                    bRes = fSetFactorToPeakVal(iStd, m_cSettingInfo.cSclRange, ref sErr);
                }
                else if (m_cSettingInfo.iSclFitMode == emAnaSclFitMode.range_fit)
                {
                    bRes = fSetFactorToRange(iStd, m_cSettingInfo.cSclRange, ref sErr);
                }

                if (bRes)
                {
                    // Factors are applied only after the chosen fit succeeds. On failure, the
                    // entries keep their previous factors.
                    fUpdateFactor();
                }

                CLS_LOG.WriteOneLine("<<-- " + sMsg + " End.", true);

            }

            if (!bRes)
            {
                retErr = "Cannot get the reference value." + "\r\n";
                if (sErr.Length > 0)
                {
                    retErr += sErr;
                }
            }

            return bRes;
        }

        /// <summary>
        /// 指定範囲内のピーク値を取得
        /// </summary>
        /// <param name="cAna">対象の解析データ</param>
        /// <param name="emCls">プロットモード</param>
        /// <param name="cRange">対象の範囲</param>
        /// <returns>ピーク値(取得できない場合はNaN)</returns>
        private double fGetPeakValueToRange(clsAnalysisInfo cAna, emAnaPltMode emCls, clsDblRange cRange)
        {
            double dPeak = double.NaN;
            emMaxMinType emType = emMaxMinType.None;
            clsDblRange cRetVal = new clsDblRange(double.NaN, double.NaN);
            clsDblRange cRetIdx = new clsDblRange(double.NaN, double.NaN);

            // Kratky takes the peak of I·Q²; Log and Guinier take the peak of I. Guinier searches
            // over the squared-X range, the others over plain X. Any other mode returns NaN.
            switch (emCls)
            {
                case emAnaPltMode.Log:
                    emType = emMaxMinType.I;
                    break;
                case emAnaPltMode.Kratky:
                    emType = emMaxMinType.IQ2;
                    break;
                case emAnaPltMode.Guinier:
                    emType = emMaxMinType.I;
                    break;
            }

            if (emType != emMaxMinType.None)
            {
                switch (emCls)
                {
                    case emAnaPltMode.Log:
                    case emAnaPltMode.Kratky:
                        // cRetVal.Max is the largest value of the chosen quantity in the range. If
                        // the search finds nothing, dPeak stays NaN.
                        if (cAna.cOrgData.getMaxMinToRangeX(cRange, emType, ref cRetIdx, ref cRetVal))
                        {
                            dPeak = cRetVal.Max;
                        }
                        break;
                    case emAnaPltMode.Guinier:
                        if (cAna.cOrgData.getMaxMinToRangeXSq(cRange, emType, ref cRetIdx, ref cRetVal))
                        {
                            dPeak = cRetVal.Max;
                        }
                        break;
                }
            }

            return dPeak;
        }

    }
}
