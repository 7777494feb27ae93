/*
 * Handles three jobs for the plot user control: it converts chart pixels to axis values, keeps
 * separate Average and Subtract state, and writes picked-point data to disk. That state covers
 * scroll areas, excerpt values and the main and excerpt data sets, and m_emPlotMode picks which of
 * the pair most setters touch. Dropped files pass through EntryPlotFileList, which sorts them,
 * filters them by extension and parses them with SetPlotFile. SetPlotDataParam then stores each
 * result in its mode's clsPlot. When an excerpt value is set, it also stores the result in the
 * clsPlotEx, whose plotted Y range is recomputed on every add or delete. For output,
 * GetOutputHeaderLine builds the header lines and SaveOutputExData writes them before the data
 * rows.
 */
using clsImgAggrPrj;
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Text;
using System.Linq;

namespace SAngler
{
    public partial class uclPlot : UserControl
    {
        //-----------------------------------------------
        //  Private Function
        //-----------------------------------------------
        /// <summary>メイングラフ座標値取得</summary>
        /// <param name="x">座標</param>
        /// <param name="y">座標</param>
        /// <returns>PointF 実座標値</returns>
        private PointF GetMainPixelPositionToValue(int x, int y)
        {
            // PixelPositionToValue uses the axis scale in effect at call time, so the same pixel
            // gives a different value after zooming or scrolling.
            double retX = chtMain.ChartAreas[0].AxisX.PixelPositionToValue(x);
            double retY = chtMain.ChartAreas[0].AxisY.PixelPositionToValue(y);
            // Narrowing both doubles to float keeps only about seven significant digits of the
            // axis value.
            PointF retValue = new PointF((float)retX, (float)retY);

            string str = "";
            str = "getMainPixelPositionToValue: x=" + x.ToString() + " y=" + y.ToString();
            str += " / PosX=" + retX.ToString() + " PosY=" + retY.ToString();

            return retValue;
        }
        /// <summary>抜粋メイングラフ座標値取得</summary>
        /// <param name="x">座標</param>
        /// <param name="y">座標</param>
        /// <returns>PointF 実座標値</returns>
        private PointF GetExcerptPixelPositionToValue(int x, int y)
        {
            // Same conversion as the main chart, but against the excerpt chart's first chart area.
            double retX = chtExcerpt.ChartAreas[0].AxisX.PixelPositionToValue(x);
            double retY = chtExcerpt.ChartAreas[0].AxisY.PixelPositionToValue(y);

            return new PointF((float)retX, (float)retY);
        }

        /// <summary>出力ファイルヘッダー情報行を取得</summary>
        /// <param name="cPltEx">出力データパラメータ</param>
        /// <param name="sDate">日付</param>
        /// <returns>ヘッダー情報行</returns>
        private string[] GetOutputHeaderLine(clsPlotEx cPltEx, string sDate)
        {
            // The order of Add calls below is the order the header lines appear in the saved file.
            List<string> retLine = new List<string>();
            retLine.Clear();
            string sLine = "";

            //Date
            sLine = "# Date: " + sDate;
            // sDate is written exactly as passed in; no formatting is applied here.
            retLine.Add(sLine);

            //Ver
            sLine = "# " + FORM_MAIN.AppName + " Version: " + FORM_MAIN.AppVersion;
            retLine.Add(sLine);

            //type
            sLine = "# Type: Point pick DATA";
            retLine.Add(sLine);

            //file type info.
            sLine = "# Output type: " + cPltEx.s1stCol;
            retLine.Add(sLine);

            //picking point info.
            sLine = "# Picking point: " + cPltEx.dExcerptVal.ToString(clsCommonUtil.getFormatToString(7));
            sLine += " (" + cPltEx.arrParam[0].cData.Col1.ToString() + ")";
            retLine.Add(sLine);

            //file
            for (int i = 0; i < cPltEx.arrParam.Count; i++)
            {
                // Each source file gets its own line with its id in brackets, in arrParam order,
                // so the ids match the data rows written later.
                sLine = "# File: [" + cPltEx.arrParam[i].sId + "] " + cPltEx.arrParam[i].sFileName;
                retLine.Add(sLine);
            }
            // "##" closes the header block; SaveOutputExData writes the count and column lines
            // after it.
            retLine.Add("##");

            return retLine.ToArray();
        }
        /// <summary>出力ファイル保存</summary>
        /// <param name="sSaveFile">保存ファイル</param>
        /// <param name="arrHeader">ヘッダー情報</param>
        /// <param name="cPltEx">出力データパラメータ</param>
        /// <returns>成功/失敗 失敗時は[返り値_エラー内容]</returns>
        private bool SaveOutputExData(string sSaveFile, string[] arrHeader, clsPlotEx cPltEx, ref string retErrMsg)
        {
            bool bRet = false;
            retErrMsg = "";
            StreamWriter sw = null;
            try
            {
                string sLine = "";
                // The append argument is false, so an existing file is overwritten. Text is
                // encoded as Shift_JIS, so file names in the header are written in that code page.
                sw = new StreamWriter(sSaveFile, false, System.Text.Encoding.GetEncoding("shift_jis"));

                //header
                for (int i = 0; i < arrHeader.Length; i++)
                {
                    sw.WriteLine(arrHeader[i]);
                }

                //file number
                sLine = "# Number of DATA: " + cPltEx.arrParam.Count.ToString();
                sw.WriteLine(sLine);

                //menber
                sLine = "# FileID\tI";
                sw.WriteLine(sLine);

                //data
                for (int i = 0; i < cPltEx.arrParam.Count; i++)
                {
                    // Each row is the entry's id and its picked data's Col2. Col2 is converted
                    // with default ToString, so the decimal separator follows the current culture.
                    sLine = cPltEx.arrParam[i].sId + "\t" + cPltEx.arrParam[i].cData.Col2.ToString();
                    sw.WriteLine(sLine);
                }

                // Only reached after every line is written; any exception on the way leaves the
                // result false and puts the exception text in retErrMsg.
                bRet = true;
            }
            catch (Exception ex)
            {
                // Only the message is kept; showing it to the user is left to the caller.
                retErrMsg = ex.Message;
            }
            finally
            {
                // Runs on success and failure alike, so the file handle is released even after a
                // write error; Close also flushes any buffered lines.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }

            return bRet;
        }



        private void EntryPlotFileList(string[] arrFile)
        {
            // The accumulators let one drop of many files produce a single message per problem
            // kind instead of one dialog per file.
            string retMsg = "";
            string sErr = "";
            bool bSame = false;
            string sNotSupport = "";
            string sDiffType = "";
            // stdCol1 starts at DEF_STR and becomes the first-column name of the last file parsed
            // successfully. Each later file is therefore parsed against the column type already
            // accepted in this batch.
            string stdCol1 = DEF_STR;
            List<clsPlotParam> lstParam = new List<clsPlotParam>();
            lstParam.Clear();
            bool bSet = false;

            List<string> lstfile = new List<string>();
            // If sorting fails, the error is shown and nothing is registered.
            if (!clsCommonUtil.sortList(arrFile, ref lstfile, ref retMsg))
            {
                clsCommonUtil.showMsg(retMsg);
                return;
            }

            foreach (string file in lstfile.ToArray())
            {
                // A file rejected by CheckEntryFile (wrong extension) is collected for the
                // "Invalid file" message and skipped.
                if (!CheckEntryFile(file, ref bSame))
                {
                    sNotSupport += "- " + file + Environment.NewLine;
                    continue;
                }

                if (bSame)
                {
                    continue;
                }
                retMsg = "";
                sErr = "";
                clsPlotParam rtnClsParam = new clsPlotParam();
                // The return value and sErr are checked separately, so a file whose type differs
                // can be reported even though it was not added.
                if (SetPlotFile(file, stdCol1, ref rtnClsParam, ref retMsg, ref sErr))
                {
                    lstParam.Add(rtnClsParam);
                    stdCol1 = rtnClsParam.Col1st;
                    bSet = true;
                }
                if (sErr.Length > 0)
                {
                    if (sDiffType.Length == 0)
                    {
                        // The heading is written only before the first mismatch, so the list under
                        // it grows one line per file.
                        sDiffType = "Different type of output file has been specified." + Environment.NewLine + Environment.NewLine;
                    }
                    sDiffType += "  - " + sErr + Environment.NewLine;
                }
            }

            // Called even when nothing parsed; an empty array makes its loop do nothing.
            SetPlotDataParam(lstParam.ToArray());

            if (sNotSupport.Length > 0)
            {
                clsCommonUtil.showMsg("Invalid file has been selected." + Environment.NewLine + Environment.NewLine + sNotSupport);
            }

            // The list, colors and scale buttons are refreshed only when at least one file was
            // added. The detail panels are reset to the hidden state until a row is selected
            // again.
            if (bSet)
            {
                SetPlotColor();
                SetListPlotFile();
                SetBtnScaleEnabled();
                pnlDatAve.Visible = false;
                pnlSubtract.Visible = false;
                pnlHidden.Visible = true;
                DrawPlotFileList(tabPlot.SelectedIndex, false);
            }
            // Type mismatches appear in the information panel rather than a dialog, after any
            // invalid-file dialog above.
            if (sDiffType.Length > 0)
            {
                txtInfomation.Text = sDiffType;
                pnlInformation.Visible = true;
                pnlInformation.Enabled = true;
            }
        }

        //center取得
        private void GetParamCenter(string line, ref string retCenterX, ref string retCenterY)
        {
            // Both outputs are cleared first, so a missing part comes back as an empty string
            // rather than a stale value.
            retCenterX = "";
            retCenterY = "";
            // For example, "X: 512.3 / Y: 498.1" splits into two parts, yielding "512.3" and
            // "498.1". A later part with the same key overwrites an earlier one, and a part
            // holding both keys counts as X only.
            string[] sBuf = line.Split(new char[] { '/' });
            for (int i = 0; i < sBuf.Length; i++)
            {
                if (sBuf[i].Contains("X: "))
                {
                    retCenterX = sBuf[i].Replace("X: ", "").Trim();
                }
                else if (sBuf[i].Contains("Y: "))
                {
                    retCenterY = sBuf[i].Replace("Y: ", "").Trim();
                }
            }
        }

        //tilts取得
        private void GetParamTilts(string line, ref string retHorizontal, ref string retVertical)
        {
            retHorizontal = "";
            retVertical = "";
            // Same parsing as GetParamCenter with keys "H: " and "V: "; for example, "H: 0.5 / V:
            // -1.2" gives "0.5" and "-1.2".
            string[] sBuf = line.Split(new char[] { '/' });
            for (int i = 0; i < sBuf.Length; i++)
            {
                if (sBuf[i].Contains("H: "))
                {
                    retHorizontal = sBuf[i].Replace("H: ", "").Trim();
                }
                else if (sBuf[i].Contains("V: "))
                {
                    retVertical = sBuf[i].Replace("V: ", "").Trim();
                }
            }
        }



        private bool CheckEntryFile(string file, ref bool retSame)
        {
            bool bRet = false;
            retSame = false;

            // string.Equals here is ordinal and case-sensitive, so the extension from
            // getFileExtension must match the EXT_I_DAT entry exactly.
            if (!clsCommonUtil.getFileExtension(file).Equals(CLS_SETUP.SAVE_FILE_EXTENSION[(int)emExtSave.EXT_I_DAT]))
            {
                return bRet;
            }
     
            bRet = true;
            return bRet;
        }


        /// <summary>抜粋しているプロット数取得</summary>
        /// <param name="emMode">グラフ種別</param>
        /// <returns>-1:エラー 0-:抜粋データ数</returns>
        private int CheckExcerptPlotFlg(emPlotMode emMode)
        {
            // -1 means no excerpt container exists for the mode, which differs from 0, meaning a
            // container with no plotted entries.
            int retNum = -1;
            clsPlotEx clsPlotEx = GetExcerptPlotDataMode(emMode);
            if (clsPlotEx == null)
            {
                return retNum;
            }
            retNum = 0;
            // Counts only entries whose bPlot is set; for example, three entries with two checked
            // give 2.
            for (int i = 0; i < clsPlotEx.arrParam.Count; i++)
            {
                if (clsPlotEx.arrParam[i].bPlot)
                {
                    retNum++;
                }
            }
            return retNum;
        }

        /// <summary>表示しているプロット数取得</summary>
        /// <param name="emMode">グラフ種別</param>
        /// <returns>-1:エラー 0-:表示データ数</returns>
        private int CheckMainPlotFlg(emPlotMode emMode)
        {
            // Same counting as CheckExcerptPlotFlg, but over the main plot's PlotFlg values.
            int retNum = -1;
            clsPlot clsPlot = GetMainPlotDataMode(emMode);
            if (clsPlot == null)
            {
                return retNum;
            }
            retNum = 0;
            for (int i = 0; i < clsPlot.Params.Length; i++)
            {
                if (clsPlot.Params[i].PlotFlg)
                {
                    retNum++;
                }
            }
            return retNum;
        }


        //PnlListのプロットチェックチェックボックスクリック時、エクセプトを確認する
        private void SetListPlotFlg()
        {
            clsPlot clsPlot = GetMainPlotDataMode(m_emPlotMode);
            clsPlotEx clsPlotEx = GetExcerptPlotDataMode(m_emPlotMode);
            if ((clsPlot == null) || (clsPlotEx == null))
            {
                return;
            }
            if (clsPlot.Params.Length == 0)
            {
                return;
            }

            bool flg = false;
            // The grid rows are assumed to be in the same order as Params, and the excerpt list,
            // when not empty, is assumed to be parallel to them by index.
            for (int i = 0; i < clsPlot.Params.Length; i++)
            {
                // The cast requires the check box cell to hold a bool; a null cell value would
                // throw here.
                flg = (bool)dgvPlotFile[(int)emDgvcPlot.PlotFlg, i].Value;
                clsPlot.Params[i].PlotFlg = flg;
                if (clsPlotEx.arrParam.Count > 0)
                {
                    clsPlotEx.arrParam[i].bPlot = flg;
                }
            }
        }


        public void SetAutorunMode(bool flg)
        {
            // With flg true, the control's drag-and-drop, chart and button interactions are all
            // disabled; false turns them back on.
            m_bAutorun = flg;
            dgvPlotFile.AllowDrop = !flg;
            chtMain.Enabled = !flg;
            chtExcerpt.Enabled = !flg;
            btnListClear.Enabled = !flg;
            btnChecked.Enabled = !flg;
            btnUnchecked.Enabled = !flg;
            btnLineDetails_SetEnabled(!flg);
            btnListRedraw.Enabled = !flg;
            btnExPlot.Enabled = !flg;
            btnExOutput_SetEnabled(!flg);
            btnDetClose.Enabled = !flg;
        }


        //メイングラフエリア開始位置実座表取得
        private PointF GetMainAreaValueStart(emPlotMode emMode)
        {
            // Modes other than Average and Subtract return (0, 0), the default PointF.
            PointF retPos = new PointF();
            switch (emMode)
            {
                case emPlotMode.Average:
                    retPos = new PointF(m_stMainScrolAreaAve.pfStart.X, m_stMainScrolAreaAve.pfStart.Y);
                    break;
                case emPlotMode.Subtract:
                    retPos = new PointF(m_stMainScrolAreaSub.pfStart.X, m_stMainScrolAreaSub.pfStart.Y);
                    break;
                default:
                    break;
            }

            return retPos;
        }
        //メイングラフエリア終了位置実座表取得
        private PointF GetMainAreaValueLast(emPlotMode emMode)
        {
            PointF retPos = new PointF();
            switch (emMode)
            {
                case emPlotMode.Average:
                    retPos = new PointF(m_stMainScrolAreaAve.pfLast.X, m_stMainScrolAreaAve.pfLast.Y);
                    break;
                case emPlotMode.Subtract:
                    retPos = new PointF(m_stMainScrolAreaSub.pfLast.X, m_stMainScrolAreaSub.pfLast.Y);
                    break;
                default:
                    break;
            }

            return retPos;
        }
        //メイングラフエリア開始位置実座表設定
        private void SetMainAreaValueStart(PointF pfSt)
        {
            // Writes go through SetMainAreaValue, which stores into the area of the current
            // m_emPlotMode, not a mode passed by the caller.
            SetMainAreaValue(true, true, pfSt.X);
            SetMainAreaValue(true, false, pfSt.Y);
        }
        //メイングラフエリア終了位置実座表設定
        private void SetMainAreaValueLast(PointF pfLt)
        {
            SetMainAreaValue(false, true, pfLt.X);
            SetMainAreaValue(false, false, pfLt.Y);
        }


        //メイングラフエリア初期化フラグ設定
        private void SetMainAreaDefault(bool bDefault)
        {
            string sLine = "setMainAreaDefault: ";
            // Only Average and Subtract keep a flag; any other mode leaves both flags unchanged.
            switch (m_emPlotMode)
            {
                case emPlotMode.Average:
                    sLine += "Ave ";
                    m_stMainScrolAreaAve.bDefault = bDefault;
                    break;
                case emPlotMode.Subtract:
                    sLine += "Sub ";
                    m_stMainScrolAreaSub.bDefault = bDefault;
                    break;
                default:
                    sLine = "No Mode.";
                    break;
            }
            sLine += bDefault.ToString();
        }
        //メイングラフエリア初期化フラグ取得
        private bool GetMainAreaDefault()
        {
            string sLine = "getMainAreaDefault: ";
            bool bRet = false;
            // Any mode other than Average or Subtract reads as false.
            switch (m_emPlotMode)
            {
                case emPlotMode.Average:
                    sLine += "Ave ";
                    bRet = m_stMainScrolAreaAve.bDefault;
                    break;
                case emPlotMode.Subtract:
                    sLine += "Sub ";
                    bRet = m_stMainScrolAreaSub.bDefault;
                    break;
                default:
                    sLine = "No Mode.";
                    break;
            }
            sLine += bRet.ToString();

            return bRet;
        }

        private void SetMainAreaValue(bool bStart, bool bX, float fValue)
        {
            // The value is rounded to seven decimals before storing; for example, 1.23456789
            // becomes 1.2345679.
            float retValue = (float)Math.Round(fValue, 7);

            // bStart chooses between the start and last corners, and bX chooses the X or Y
            // coordinate; modes other than Average and Subtract store nothing.
            switch (m_emPlotMode)
            {
                case emPlotMode.Average:
                    if (bStart)
                    {
                        if (bX)
                        {
                            m_stMainScrolAreaAve.pfStart.X = retValue;
                        }
                        else
                        {
                            m_stMainScrolAreaAve.pfStart.Y = retValue;
                        }
                    }
                    else
                    {
                        if (bX)
                        {
                            m_stMainScrolAreaAve.pfLast.X = retValue;
                        }
                        else
                        {
                            m_stMainScrolAreaAve.pfLast.Y = retValue;
                        }
                    }
                    break;
                case emPlotMode.Subtract:
                    if (bStart)
                    {
                        if (bX)
                        {
                            m_stMainScrolAreaSub.pfStart.X = retValue;
                        }
                        else
                        {
                            m_stMainScrolAreaSub.pfStart.Y = retValue;
                        }
                    }
                    else
                    {
                        if (bX)
                        {
                            m_stMainScrolAreaSub.pfLast.X = retValue;
                        }
                        else
                        {
                            m_stMainScrolAreaSub.pfLast.Y = retValue;
                        }
                    }
                    break;
                default:
                    break;
            }
       }


        //エクセプト値取得
        public double GetExcerptValue(emPlotMode emMode)
        {
            // 0 is returned for other modes, which CheckExcerptValueMode and CheckExcerptValueType
            // read as "no excerpt set".
            double dRetValue = 0;
            switch (emMode)
            {
                case emPlotMode.Average:
                    dRetValue = m_dPlotAveExcerpt;
                    break;
                case emPlotMode.Subtract:
                    dRetValue = m_dPlotSubExcerpt;
                    break;
                default:
                    break;
            }

            return dRetValue;
        }
        //エクセプト値設定
        public void SetExcerptValue(emPlotMode emMode, double dValue)
        {
            // Values for modes other than Average and Subtract are dropped without effect.
            switch (emMode)
            {
                case emPlotMode.Average:
                    m_dPlotAveExcerpt = dValue;
                    break;
                case emPlotMode.Subtract:
                    m_dPlotSubExcerpt = dValue;
                    break;
                default:
                    break;
            }
        }

        /// <summary>エクセプトタイプからエクセプト値をチェックする</summary>
        /// <param name="emMode">汎用型グラフ種別</param>
        /// <returns>エクセプト値状態 TRUE:設定あり　FALSE:なし</returns>
        public bool CheckExcerptValueMode(emPlotMode emMode)
        {
            bool bRet = false;
            switch (emMode)
            {
                case emPlotMode.Average:
                    // Only a strictly positive value counts as set, so 0 or a negative value means
                    // no excerpt.
                    if (m_dPlotAveExcerpt > 0)
                    {
                        bRet = true;
                    }
                    break;
                case emPlotMode.Subtract:
                    if (m_dPlotSubExcerpt > 0)
                    {
                        bRet = true;
                    }
                    break;
                default:
                    break;
            }

            return bRet;
        }

        /// <summary>エクセプトタイプからエクセプト値をチェックする</summary>
        /// <param name="emType">画像用グラフ種別</param>
        /// <returns>エクセプト値状態 TRUE:設定あり　FALSE:なし</returns>
        public bool CheckExcerptValueType(emPlotType emType)
        {
            bool bRet = false;
            switch (emType)
            {
                // Image types map onto the two stored values: ImgAverage reads the Average value,
                // while ImgSubtract and DatSubtract read the Subtract value. Every other type,
                // such as DatAverage or Subtract, gives false.
                case emPlotType.ImgAverage:
                    if (m_dPlotAveExcerpt > 0)
                    {
                        bRet = true;
                    }
                    break;
                case emPlotType.ImgSubtract:
                case emPlotType.DatSubtract:
                    if (m_dPlotSubExcerpt > 0)
                    {
                        bRet = true;
                    }
                    break;
                default:
                    break;
            }
            return bRet;
        }

        //メイングラフピクチャ座標の取得
        private void GetPlotAreaSize()
        {
            // Converts the full data range MAIN_ALL_VAL_X and MAIN_ALL_VAL_Y into pixel bounds of
            // the plotted area. ST holds the smaller pixel and LT the larger.
            Axis xAxis = chtMain.ChartAreas[0].AxisX;
            Axis yAxis = chtMain.ChartAreas[0].AxisY;
            double chartXAxisMin = 0.0;
            double chartXAxisMax = 0.0;
            double chartYAxisMin = 0.0;
            double chartYAxisMax = 0.0;
            try
            {
                chartXAxisMin = xAxis.ValueToPixelPosition(MAIN_ALL_VAL_X.Min);
                chartXAxisMax = xAxis.ValueToPixelPosition(MAIN_ALL_VAL_X.Max);
                chartYAxisMin = yAxis.ValueToPixelPosition(MAIN_ALL_VAL_Y.Min);
                chartYAxisMax = yAxis.ValueToPixelPosition(MAIN_ALL_VAL_Y.Max);


                MAIN_PLT_AREA_PX_ST.X = (float)chartXAxisMin;
                MAIN_PLT_AREA_PX_LT.X = (float)chartXAxisMax;
                // Pixel order can be the reverse of value order. For example, on the Y axis the
                // minimum value may map to pixel 400 and the maximum to 20, giving ST.Y = 20 and
                // LT.Y = 400.
                if (chartXAxisMin > chartXAxisMax)
                {
                    MAIN_PLT_AREA_PX_ST.X = (float)chartXAxisMax;
                    MAIN_PLT_AREA_PX_LT.X = (float)chartXAxisMin;
                }

                MAIN_PLT_AREA_PX_ST.Y = (float)chartYAxisMin;
                MAIN_PLT_AREA_PX_LT.Y = (float)chartYAxisMax;
                if (chartYAxisMin > chartYAxisMax)
                {
                    MAIN_PLT_AREA_PX_ST.Y = (float)chartYAxisMax;
                    MAIN_PLT_AREA_PX_LT.Y = (float)chartYAxisMin;
                }
            }
            catch(Exception)
            {

            }

            return;
        }
        /// <summary>エクセプトグラフピクチャ座標の取得</summary>
        private void GetPlotExAreaSize()
        {
            Axis xAxis = chtExcerpt.ChartAreas[0].AxisX;
            Axis yAxis = chtExcerpt.ChartAreas[0].AxisY;
            double chartXAxisMin = 0.0;
            double chartYAxisMin = 0.0;
            double chartXAxisMax = 0.0;
            double chartYAxisMax = 0.0;

            //最大値
            chartXAxisMin = xAxis.Minimum;
            chartYAxisMin = yAxis.Minimum;
            chartXAxisMax = xAxis.Maximum;
            chartYAxisMax = yAxis.Maximum;
            // If any limit fails checkDoubleValueEnable, the method returns and the earlier
            // EXCERPT pixel bounds stay in place.
            if (!clsCommonUtil.checkDoubleValueEnable(chartXAxisMin) || !clsCommonUtil.checkDoubleValueEnable(chartXAxisMax) ||
                !clsCommonUtil.checkDoubleValueEnable(chartYAxisMin) || !clsCommonUtil.checkDoubleValueEnable(chartYAxisMax))
            {
                return;
            }
            chartXAxisMin = xAxis.ValueToPixelPosition(chartXAxisMin);
            chartXAxisMax = xAxis.ValueToPixelPosition(chartXAxisMax);
            chartYAxisMin = yAxis.ValueToPixelPosition(chartYAxisMin);
            chartYAxisMax = yAxis.ValueToPixelPosition(chartYAxisMax);

            EXCERPT_PLT_AREA_PX_ST.X = (float)chartXAxisMin;
            EXCERPT_PLT_AREA_PX_LT.X = (float)chartXAxisMax;
            // The swap applies the same ordering as GetPlotAreaSize, so ST is always the smaller
            // pixel on each axis.
            if (chartXAxisMin > chartXAxisMax)
            {
                EXCERPT_PLT_AREA_PX_ST.X = (float)chartXAxisMax;
                EXCERPT_PLT_AREA_PX_LT.X = (float)chartXAxisMin;
            }

            EXCERPT_PLT_AREA_PX_ST.Y = (float)chartYAxisMin;
            EXCERPT_PLT_AREA_PX_LT.Y = (float)chartYAxisMax;
            if (chartYAxisMin > chartYAxisMax)
            {
                EXCERPT_PLT_AREA_PX_ST.Y = (float)chartYAxisMax;
                EXCERPT_PLT_AREA_PX_LT.Y = (float)chartYAxisMin;
            }
        }

        /// <summary>プロットカラー情報取得</summary>
        /// <param name="idx">カラーインデックス</param>
        /// <returns>Color カラー情報</returns>
        public Color GetPlotColor(int idx)
        {
            Color retColor = Color.Empty;
            // -1 means "no color" and gives Color.Empty, which has zero alpha and so draws as
            // transparent.
            if (idx != -1)
            {
                // The index wraps around the color table; for example, with 10 entries, index 13
                // uses entry 3.
                clsColorInfo ci = CLS_COLORTABLE.getColorInfo(idx % CLS_COLORTABLE.m_arrColorIndex.Length);
                retColor = Color.FromArgb(ci.Alpha, ci.R, ci.G, ci.B);
            }

            return retColor;
        }


        /// <summary>プロットカラーインデックス取得</summary>
        /// <returns>プロットカラーインデックス(色被り無。なければデフォルトカラー)</returns>
        public int GetPlotColorIdx()
        {
            int ci = 0;
            int cc = 0;
            int cnt = 0;
            clsPlot clsPlot = GetMainPlotDataMode(m_emPlotMode);
            if (clsPlot == null)
            {
                return -1;
            }

            // Looks for the first table index that no plot uses. cc counts the plots checked
            // before a match, so cc reaching Params.Length means the index is free. For example,
            // with colors 0, 1 and 3 in use, the result is 2, and with no plots the result is 0.
            for (int i = 0; i < CLS_COLORTABLE.m_arrColorIndex.Length; i++)
            {
                cc = 0;
                for (int j = 0; j < clsPlot.Params.Length; j++)
                {
                    if (i.Equals(clsPlot.Params[j].Color))
                    {
                        break;
                    }
                    cc++;
                }
                if (cc >= clsPlot.Params.Length)
                {
                    ci = i;
                    break;
                }
                cnt++;
            }
            // cnt counts the indexes skipped as used; when more than 100 were skipped, the first
            // plot's color replaces whatever index was found.
            if (cnt > 100)
            {
                ci = clsPlot.Params[0].Color;
            }

            return ci;
        }

        /// <summary>グラフカラーサンプルライン描画</summary>
        /// <param name="color">カラーインデックス</param>
        private void DrawSampleLine(int color)
        {
            Color scol = Color.Empty;
            scol = GetPlotColor(color);
            // A new bitmap is built on each call and filled entirely with the plot color to serve
            // as the sample swatch.
            Bitmap dispbmp = new Bitmap(pbxColorLine.Width, pbxColorLine.Height);
            using (Graphics g = Graphics.FromImage(dispbmp))
            {
                SolidBrush br = new SolidBrush(scol);
                g.FillRectangle(br, 0, 0, pbxColorLine.Width, pbxColorLine.Height);
                br.Dispose();
                br = null;
            }
            // The previous image is disposed before replacement so each redraw does not keep the
            // old bitmap's GDI resources alive.
            if (pbxColorLine.Image != null)
            {
                pbxColorLine.Image.Dispose();
                pbxColorLine.Image = null;
            }
            pbxColorLine.Image = dispbmp;
        }

        /// <summary>グラフ抜粋値調整</summary>
        /// <param name="reset">リセットフラグ TRUE:リセット</param>
        private void DrawScaleExArea(bool reset = false)
        {
            // reset restores the excerpt chart's default zoom; otherwise the excerpt scale is
            // recomputed from the current settings.
            if (reset)
            {
                SetChartExZoomReset();
            }
            else
            {
                SetScaleExArea();
            }
        }


        public void SetAverageSetting(stAverageParametor stParam, bool bDef = false)
        {
            string sWL = DEF_STR;
            string sDist = DEF_STR;
            string sCenter = DEF_STR;
            string sTilts = DEF_STR;
            string sDetName = DEF_STR;
            string sDetModel = DEF_STR;

            if (sDetName.Length == 0)
            {
                sDetName = DEF_STR;
            }
            if (sDetModel.Length == 0)
            {
                sDetModel = DEF_STR;
            }
            // With bDef true, every label shows DEF_STR. Otherwise the values from stParam are
            // shown with their units, using the format from getFormatToString(5).
            if (!bDef)
            {
                sDetName = stParam.sDetectorName;
                sDetModel = stParam.sDetectorModel;
                sWL = stParam.dWavelength.ToString(clsCommonUtil.getFormatToString(5)) + " [A]";
                sDist = stParam.dDistance.ToString(clsCommonUtil.getFormatToString(5)) + " [mm]";
                sCenter = "X=" + stParam.pfCenter.X.ToString(clsCommonUtil.getFormatToString(5)) + ", Y=" + stParam.pfCenter.Y.ToString(clsCommonUtil.getFormatToString(5)) + " [px]";
                sTilts = "H=" + stParam.dHorizontal.ToString(clsCommonUtil.getFormatToString(5)) + ", V=" + stParam.dVertical.ToString(clsCommonUtil.getFormatToString(5)) + " [degree]";
            }
            lblDetectorName.Text = sDetName;
            lblDetectorModel.Text = sDetModel;
            lblWavelength.Text = sWL;
            lblDistance.Text = sDist;
            lblCenter.Text = sCenter;
            lblTilts.Text = sTilts;
        }

        /// <summary>データパラメータ表示</summary>
        private void SetPlotParam(clsPlotParam param)
        {
            string emF = "";
            double dF = 0.0;
            bool init = true;

            // Header values are shown as the raw strings stored in the parameter, with units
            // appended where the label needs them.
            lblSet2col.Text = param.Col2nd;
            lblSetCenter.Text = "X=" + param.CenterX + "  Y=" + param.CenterY;
            lblSetDate.Text = param.Date;
            lblSetDistance.Text = param.Distance + " [mm]";
            lblSetFile.Text = GetParamFile1Low(param.Files, -1);
            lblSetTilts.Text = "H=" + param.Horizontal + "  V=" + param.Vertical;
            lblSetWL.Text = param.Wavelength + " [A]";
            lblProcessUnit.Text = param.ProcessUnit.ToString();

            //*****************************************************
            // Background Subtraction Data コントロール
            //*****************************************************
            //lblCellFile
            lbl_SetText(lblCellFile, clsCommonUtil.getStrCharacterLimit(param.CellFile, 81));

            //lblBackFile
            lbl_SetText(lblBackFile, clsCommonUtil.getStrCharacterLimit(param.BackgroundFile, 74));

            //lblSmpFile
            lbl_SetText(lblSmpFile, clsCommonUtil.getStrCharacterLimit(param.SampleFile, 78));

            //lblCellMulti
            emF = clsCommonUtil.getFormatToString(3);
            lbl_SetDouble(lblCellMulti, param.CellMulti, emF, false);

            //lblBackMulti
            lbl_SetDouble(lblBackMulti, param.BackgroundMulti, emF, false);

            //lblSmpConc
            lbl_SetDouble(lblSmpConc, param.SampleConc, emF, false);

            //lblSmpMulti
            lbl_SetDouble(lblSmpMulti, param.SampleMulti, emF, false);

            //lblPsv
            emF = "";
            dF = 0.0;
            init = true;
            // PSV is shown only when PsvFlg is set; otherwise lbl_SetDouble gets init true, a zero
            // value and an empty format.
            if (param.PsvFlg)
            {
                emF = clsCommonUtil.getFormatToString(3);
                dF = param.Psv;
                init = false;
            }
            lbl_SetDouble(lblPsv, dF, emF, init);

            //lblPhi
            emF = clsCommonUtil.getFormatToString(5);
            lbl_SetDouble(lblPhi, param.Phi, emF, false);

            //lblConversionFactor
            emF = clsCommonUtil.getFormatToString(7);
            lbl_SetDouble(lblConversionFactor, param.ConversionFactor, emF, false);


            //*****************************************************
            // Averaged Curve コントロール
            //*****************************************************
            //lblFileNum
            lblFileNum.Text = clsCommonUtil.getFileNumStr(param.Files.Length);

            //lblFileName
            lblFileName.Text = param.FileName;

            //lblAveFiles
            string sLine = "";
            // The label shows at most two lines. The first file is cut to 88 characters, and when
            // there are more files, a second line summarises the rest, padded to 110 characters.
            // For example, three files give " ... " followed by the count for two files.
            if (param.Files.Length != 0)
            {
                sLine = " - " + param.Files[0];
                sLine = clsCommonUtil.getStrCharacterLimit(sLine, 88);
                if (param.Files.Length > 1)
                {
                    string sNext = " ... " + clsCommonUtil.getFileNumStr(param.Files.Length - 1) + " in the addition.";
                    sLine += Environment.NewLine;
                    sLine += clsCommonUtil.getDisitNumPadding(sNext, " ", 110);
                }
            }
            lblAveFiles.Text = sLine;

            //pbxColorLine 
            DrawSampleLine(param.Color);
            pbxColorLine.Visible = true;

            //各種Panel表示切替
            pnlSubtract.Visible = false;
            pnlDatAve.Visible = false;
            pnlHidden.Visible = false;
            // Only Subtract and DatAverage get a detail panel; for any other plot type all three
            // panels stay hidden.
            if (param.PlotType.Equals(emPlotType.Subtract))
            {
                pnlSubtract.Visible = true;
            }
            else if (param.PlotType.Equals(emPlotType.DatAverage))
            {
                pnlDatAve.Visible = true;
            }
        }



        //paramデータ追加
        private void AddMainPlotData(clsPlotParam param)
        {
            clsPlot clsPlot = GetMainPlotDataType(param.PlotType);
            if (clsPlot == null)
            {
                return;
            }

            //同情報で更新があれば、古い情報を削除
            if (clsPlot.Params.Length != 0)
            {
                // Iterating backwards keeps the indexes not yet visited valid while entries are
                // removed.
                for (int i = clsPlot.Params.Length - 1; i >= 0; i--)
                {
                    if (param.FileName.Equals(clsPlot.Params[i].FileName))
                    {
                        DeleteMainPlotDataType(i, param.PlotType);
                    }
                }
            }
            clsPlot.AddParam(param);
        }

        //paramデータ追加
        private void AddExcerptPlotData(clsPlotExParam paramEx, emPlotMode emMode)
        {
            clsPlotEx cPlotEx = GetExcerptPlotDataMode(emMode);
            if (cPlotEx == null)
            {
                return;
            }

            //同情報で更新があれば、古い情報を削除
            if (cPlotEx.arrParam.Count > 0)
            {
                // Same replace-by-file-name rule as AddMainPlotData, scanned backwards for the
                // same reason.
                for (int i = cPlotEx.arrParam.Count - 1; i >= 0; i--)
                {
                    if (paramEx.sFileName.Equals(cPlotEx.arrParam[i].sFileName))
                    {
                        DeleteExcerptPlotDataMode(i, emMode);
                    }
                }
            }
            cPlotEx.arrParam.Add(paramEx);

            // The plotted Y range is recomputed after each add so the excerpt chart's limits
            // include the new value.
            SetExcerptPlotDataMaxMin(ref cPlotEx);
        }

        /// <summary> 指定モードのグラフデータ削除</summary>
        /// <param name="idx">データ削除位置</param>
        /// <param name="emMode">グラフ種別</param>
        private void DeleteMainPlotDataMode(int idx, emPlotMode emMode)
        {
            DeleteMainPlotData(idx, emMode);
        }

        private void DeleteMainPlotDataType(int idx, emPlotType emType)
        {
            emPlotMode emMode = emPlotMode.None;
            // The plot type is first mapped to its mode, and deletion then goes through the
            // mode-based path.
            GetMainPlotModeToType(emType, ref emMode);
            DeleteMainPlotData(idx, emMode);
        }

        private void DeleteMainPlotData(int idx, emPlotMode emMode)
        {
            clsPlot clsPlot = GetMainPlotDataMode(emMode);

            if (clsPlot == null)
            {
                return;
            }
            if (clsPlot.Params.Length == 0)
            {
                return;
            }
            // An index past the end is ignored without error.
            if (idx >= clsPlot.Params.Length)
            {
                return;
            }
            clsPlot.RemoveParam(idx);
        }


        /// <summary>指定タイプグラフ抜粋データ削除</summary>
        /// <param name="idx">データ削除位置</param>
        /// <param name="emType">汎用型グラフ種別</param>
        private void DeleteExcerptPlotDataType(int idx, emPlotType emType)
        {
            clsPlotEx cPlotEx = GetExcerptPlotDataType(emType);
            if (cPlotEx == null)
            {
                return;
            }
            DeleteExcerptPlotData(idx, cPlotEx);
        }
        private void DeleteExcerptPlotDataMode(int idx, emPlotMode emMode)
        {
            clsPlotEx cPlotEx = GetExcerptPlotDataMode(emMode);
            if (cPlotEx == null)
            {
                return;
            }
            DeleteExcerptPlotData(idx, cPlotEx);
        }
        private void DeleteExcerptPlotData(int idx, clsPlotEx cPlotEx)
        {
            if (cPlotEx == null)
            {
                return;
            }
            // An index past the end is ignored, and the Y range is then not recomputed.
            if (idx >= cPlotEx.arrParam.Count)
            {
                return;
            }
            cPlotEx.arrParam.RemoveAt(idx);

            // The range is recomputed after removal so a deleted extreme value no longer sets the
            // chart limits.
            SetExcerptPlotDataMaxMin(ref cPlotEx);
        }


        //抜粋対象Yデータ最大・最小セット
        private void SetExcerptPlotDataMaxMin(ref clsPlotEx retPlotEx)
        {
            double retMax = double.MinValue;
            // The maximum starts at double.MinValue and the minimum at PLOT_SCALE_MAX. If every
            // plotted value exceeds PLOT_SCALE_MAX, dMinY stays at PLOT_SCALE_MAX.
            double retMin = PLOT_SCALE_MAX;

            if (retPlotEx == null)
            {
                return;
            }
            
            // The plotted count is taken for the current m_emPlotMode's container. When it is 0,
            // the method returns and the previous dMaxY and dMinY stay unchanged.
            if (CheckExcerptPlotFlg(m_emPlotMode) == 0)
            {
                return;
            }

            // Only checked entries count. For example, Col2 values 3.2 (checked), 5.0 (unchecked)
            // and 1.1 (checked) give a maximum of 3.2 and a minimum of 1.1.
            for (int i = 0; i < retPlotEx.arrParam.Count; i++)
            {
                if (retPlotEx.arrParam[i].bPlot)
                {
                    if (retMax < retPlotEx.arrParam[i].cData.Col2)
                    {
                        retMax = retPlotEx.arrParam[i].cData.Col2;
                    }
                    if (retMin > retPlotEx.arrParam[i].cData.Col2)
                    {
                        retMin = retPlotEx.arrParam[i].cData.Col2;
                    }
                }
            }
            retPlotEx.dMaxY = retMax;
            retPlotEx.dMinY = retMin;
        }

      

        //プロットファイルdataのパラメータを取得し)
        public void SetPlotDataParam(clsPlotParam[] arrParam)
        {
            for (int i = 0; i < arrParam.Length; i++)
            {
                //mode毎のデータ処理実行
                clsPlot clsPlot = GetMainPlotDataModeType(m_emPlotMode, arrParam[i].PlotType);
                if (clsPlot == null)
                {
                    continue;
                }

                //1列目の情報が最初に追加されたファイルと異なれば、最初に追加しているファイルに合わせる
                if (!clsPlot.CheckPlotParam(arrParam[i].Col1st))
                {
                    if (clsPlot.Col1st.Equals(DEF_STR))
                    {
                        clsPlot.Col1st = arrParam[i].Col1st;
                        clsPlot.Col2nd = arrParam[i].Col2nd;

                        clsPlot.CenterX = arrParam[i].CenterX;
                        clsPlot.CenterY = arrParam[i].CenterY;
                        clsPlot.Wavelength = arrParam[i].Wavelength;
                        clsPlot.Distance = arrParam[i].Distance;
                        clsPlot.Horizontal = arrParam[i].Horizontal;
                        clsPlot.Vertical = arrParam[i].Vertical;
                        clsPlot.ClearParam();
                    }
                }
                if (clsPlot.CheckPlotParam(arrParam[i].Col1st))
                {
                    //プロット数超過時
                    if (clsPlot.Params.Length >= 100)
                    {
                        DeleteMainPlotDataType(0, arrParam[i].PlotType);
                    }

                    //paramデータ追加
                    AddMainPlotData(arrParam[i]);

                    //エクセプトデータ追加
                    if (CheckExcerptValueType(arrParam[i].PlotType))
                    {
                        clsPlotEx clsPlotEx = GetExcerptPlotDataType(arrParam[i].PlotType);
                        // s1stCol is overwritten by each added entry and later appears as "Output
                        // type" in the saved header.
                        clsPlotEx.s1stCol = arrParam[i].Col1st;
                        clsPlotExParam cPlotExParam = MakeExcertPlotDataParam(arrParam[i]);

                        //プロット数超過時
                        if (clsPlotEx.arrParam.Count >= 100)
                        {
                            DeleteExcerptPlotDataType(0, arrParam[i].PlotType);
                        }
                        AddExcerptPlotData(cPlotExParam, m_emPlotMode);
                    }
                }
            }
        }




        private void SetPnlScaleParamMsCap()
        {
            PointF retStart = new PointF();
            PointF retLast = new PointF();
            string retErr = "";

            //グラフ数値範囲の確認
            if (!CheckMainScaleMsCap(ref retStart, ref retLast, ref retErr))
            {
                return;
            }

            SetMainScaleParam(2);
            Refresh();
        }

        private bool CheckMainScale(double startX, double startY, double lastX, double lastY)
        {
            bool bRet = true;

            //Yの範囲を取得(単位を10の～にしているため、小数点以下が桁落ちしてしまうため、整数で確認)
            if (((int)(startY * 100) - (int)(lastY * 100)) == 0)
            {
                bRet = false;
            }

            //Xの範囲を取得(単位を10の～にしているため、小数点以下が桁落ちしてしまうため、整数で確認)
            if (LOG_MODE_X)
            {
                if (((int)(startX * 100) - (int)(lastX * 100)) == 0)
                {
                    bRet = false;
                }
            }
            else
            {
                if ((lastX - startX) < 0.0000001)
                {
                    bRet = false;
                }
            }

            return bRet;
        }


        /// <summary>目盛選択値軸取得</summary>
        /// <param name="retStart">開始位置座標</param>
        /// <param name="retLast">終了座標</param>
        /// <returns>TRUE:範囲あり/FALSE:エラー</returns>
        private bool GetMainAreaMsCap(ref PointF retStart, ref PointF retLast)
        {
            bool bRet = true;
            float startX = MS_CAP_1.X;
            float startY = MS_CAP_1.Y;
            float lastX = MS_CAP_2.X;
            float lastY = MS_CAP_2.Y;
            // The two captured points are ordered so start holds the smaller X and Y.
            if (MS_CAP_1.X > MS_CAP_2.X)
            {
                startX = MS_CAP_2.X;
                lastX = MS_CAP_1.X;
            }
            else if (MS_CAP_1.X == MS_CAP_2.X)
            {
                // An equal coordinate makes the result false, but the ordered points are still
                // written out.
                bRet = false;
            }

            if (MS_CAP_1.Y > MS_CAP_2.Y)
            {
                startY = MS_CAP_2.Y;
                lastY = MS_CAP_1.Y;
            }
            else if (MS_CAP_1.Y == MS_CAP_2.Y)
            {
                bRet = false;
            }

            retStart = new PointF(startX, startY);
            retLast = new PointF(lastX, lastY);

            return bRet;
        }


        /// <summary>目盛選択値軸チェック</summary>
        /// <param name="retSt">開始位置座標</param>
        /// <param name="retLt">終了座標</param>
        /// <param name="retErr">エラー内容</param>
        /// <returns>TRUE:範囲あり/FALSE:エラー</returns>
        private bool CheckMainScaleMsCap(ref PointF retSt, ref PointF retLt, ref string retErr)
        {
            retErr = "";
            double startX = MS_CAP_1.X;
            double startY = MS_CAP_1.Y;
            double lastX = MS_CAP_2.X;
            double lastY = MS_CAP_2.Y;
            // The corners are ordered the same way as in GetMainAreaMsCap. An equal X or Y returns
            // false without setting retErr, so callers cannot tell it from a size error by the
            // message alone.
            if (MS_CAP_1.X > MS_CAP_2.X)
            {
                startX = MS_CAP_2.X;
                lastX = MS_CAP_1.X;
            }
            else if (MS_CAP_1.X == MS_CAP_2.X)
            {
                return false;
            }

            if (MS_CAP_1.Y > MS_CAP_2.Y)
            {
                startY = MS_CAP_2.Y;
                lastY = MS_CAP_1.Y;
            }
            else if (MS_CAP_1.Y == MS_CAP_2.Y)
            {
                return false;
            }

            if (!CheckMainScale(startX, startY, lastX, lastY))
            {
                retErr = "Was over the size that can be displayed.";
                return false;
            }

            // Captured coordinates are exponents on a log axis and are turned back into values
            // here: X only in log mode, Y always. For example, corners (0,1) and (2,3) with log X
            // become (1,10) and (100,1000).
            if (LOG_MODE_X)
            {
                startX = Math.Pow(10, startX);
                lastX = Math.Pow(10, lastX);
            }

            lastY = Math.Pow(10, lastY);
            startY = Math.Pow(10, startY);

            retSt = new PointF((float)startX, (float)startY);
            retLt = new PointF((float)lastX, (float)lastY);

            return true;
        }

     }
}
