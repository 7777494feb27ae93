/*
 * Builds and refreshes the analysis chart for the loaded data files, and loads new dat files into
 * the form's shared lists. EntryAnaFileList parses each file into m_arrAnalysisList. In Guinier
 * and N_Kratky modes it also adds an entry at the same index in m_arrAnaGuiResult. It then
 * rebuilds the X value list with UpdateDataRange and assigns colours from CLS_COLORTABLE.
 * UpdatePlot redraws the chart: DrawPlot turns each enabled entry into a Series through
 * GetSeriesData and sets the axis limits, and DrawGuinierLine adds fitted line series whose names
 * end in "_GuiLine". Grid steps come from GetPlotInterval, and SetChtXLavel/SetChtYLavel read the
 * step already set on the axis, so the interval must be set before the labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmAnaPlt : Form
    {
        #region "chart Axis"

        /// <summary>
        /// Set Axis X
        /// </summary>
        /// <param name="dShowMax"></param>
        /// <param name="dShowMin"></param>
        private void SetChartAxisXInterval(double dShowMax, double dShowMin)
        {
            // NaN is only a starting value; GetPlotInterval overwrites both outputs before they
            // are assigned to the grid.
            double dMajorTmp = double.NaN;
            double dMinorTmp = double.NaN;

            // The X axis gets a finer minor grid, a fifth of the major step, while the Y axis gets
            // half of it.
            GetPlotInterval(
                dShowMax, dShowMin,
                true,
                ref dMajorTmp, ref dMinorTmp);

            // SetChtXLavel reads this major interval back from the axis, so it must be set before
            // the custom labels are built.
            chtMain.ChartAreas[0].AxisX.MajorGrid.Interval = dMajorTmp;
            chtMain.ChartAreas[0].AxisX.MinorGrid.Interval = dMinorTmp;
        }

        /// <summary>
        /// Set Axis Y
        /// </summary>
        /// <param name="dShowMax"></param>
        /// <param name="dShowMin"></param>
        private void SetChartAxisYInterval(double dShowMax, double dShowMin)
        {
            double dMajorTmp = double.NaN;
            double dMinorTmp = double.NaN;

            // Same calculation as for X, but the minor grid becomes half of the major step.
            GetPlotInterval(
                dShowMax, dShowMin,
                false,
                ref dMajorTmp, ref dMinorTmp);

            // SetChtYLavel reads this major interval back, so set it before building the Y labels.
            chtMain.ChartAreas[0].AxisY.MajorGrid.Interval = dMajorTmp;
            chtMain.ChartAreas[0].AxisY.MinorGrid.Interval = dMinorTmp;
        }

        /// <summary>
        /// Get Plot interval
        /// </summary>
        /// <param name="dShowMax"></param>
        /// <param name="dShowMin"></param>
        /// <param name="bAxisX"></param>
        /// <param name="retMajor"></param>
        /// <param name="retMinor"></param>
        private void GetPlotInterval(
                    double dShowMax, double dShowMin,
                    bool bAxisX,
                    ref double retMajor, ref double retMinor)
        {
            // Both outputs are reset here, so the values the callers passed in never matter.
            retMajor = double.NaN;
            retMinor = double.NaN;
            // The starting step comes from the shared helper; the loop below only ever enlarges
            // it, by powers of ten.
            double dTmp = clsCommonUtil.getIntervalMaxMin(dShowMax, dShowMin);
            bool bCount = true;
            while (bCount)
            {
                // Example: if the helper gives 0.01 for a span of 0 to 1, then 1/0.01 = 100 > 20
                // and the step becomes 0.1. Next, 1/0.1 = 10 ends the loop, so at most 20 major
                // steps cross the span.
                if (((dShowMax - dShowMin) / dTmp) > 20)
                {
                    dTmp *= 10;
                }
                else
                {
                    bCount = false;
                }
            }
            retMajor = dTmp;
            // With a major step of 0.1, the X axis gets a minor step of 0.02 and the Y axis gets
            // 0.05.
            if (bAxisX)
            {
                retMinor = dTmp / 5;
            }
            else
            {
                retMinor = dTmp / 2;
            }
        }

        private void SetChtXLavel(double min,
                                    double max)
        {
            // Old labels are cleared first so repeated calls do not stack them; if the interval is
            // unusable, the axis is left with no custom labels.
            chtMain.ChartAreas[0].AxisX.CustomLabels.Clear();

            double dblInterval = chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;

            if (!clsCommonUtil.checkDoubleValueEnable(dblInterval))
            {
                return;
            }

            CustomLabel cLabel = null;

            // The int casts truncate toward zero. Example: min 0.03, max 0.52 and interval 0.1
            // give intStart 0 and intEnd 5, so there are six labels from 0 to 0.5. A min of -0.25
            // gives intStart -2, so the first label is -0.2.
            int intStart = (int)(min / dblInterval);
            int intEnd = (int)(max / dblInterval);
            // The number of decimal digits in the label format follows the interval through the
            // two helpers, so finer steps show more digits.
            string strFormat = clsCommonUtil.getFormatToString((int)Math.Abs(clsCommonUtil.getDecimalPlaceToValue(dblInterval)));
            for (int i = 0; i <= (intEnd - intStart); i++)
            {
                double val = dblInterval * (i + intStart);

                string strTmp = "";
                cLabel = new CustomLabel();
                strTmp = val.ToString(strFormat);
                cLabel.Text = strTmp;
                // Each label spans half a step on either side of its value, which centres it on
                // the grid line at val.
                cLabel.FromPosition = val - (dblInterval / 2);
                cLabel.ToPosition = val + (dblInterval / 2);
                cLabel.RowIndex = 0;
                cLabel.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisX.CustomLabels.Add(cLabel);
            }
        }

        private void SetChtYLavel(double min,
                            double max)
        {
            // Same steps as SetChtXLavel, but reading the Y axis major interval and filling the Y
            // custom labels.
            chtMain.ChartAreas[0].AxisY.CustomLabels.Clear();

            double dblInterval = chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;

            if (!clsCommonUtil.checkDoubleValueEnable(dblInterval))
            {
                return;
            }

            CustomLabel cLabel = null;

            int intStart = (int)(min / dblInterval);
            int intEnd = (int)(max / dblInterval);
            string strFormat = clsCommonUtil.getFormatToString((int)Math.Abs(clsCommonUtil.getDecimalPlaceToValue(dblInterval)));
            for (int i = 0; i <= (intEnd - intStart); i++)
            {
                double val = dblInterval * (i + intStart);

                string strTmp = "";
                cLabel = new CustomLabel();
                strTmp = val.ToString(strFormat);
                cLabel.Text = strTmp;
                cLabel.FromPosition = val - (dblInterval / 2);
                cLabel.ToPosition = val + (dblInterval / 2);
                cLabel.RowIndex = 0;
                cLabel.LabelMark = LabelMarkStyle.None;
                chtMain.ChartAreas[0].AxisY.CustomLabels.Add(cLabel);
            }
        }

        #endregion

        #region "Form Display"

        /// <summary>
        /// Plotを更新
        /// </summary>
        public void UpdatePlot()
        {
            // The progress panel stays visible while the chart is redrawn and is hidden only after
            // EndUpdate.
            pnlAction_Show(true);

            //描画抑止
            clsGuiUtil.BeginUpdate(this.chtMain);

            // DrawPlot rebuilds the series and the full-range axes first; SetScaleArea then works
            // on the freshly built chart.
            DrawPlot();
            SetScaleArea();

            //描画抑止解除
            clsGuiUtil.EndUpdate(this.chtMain);

            pnlAction_Show(false);
            this.Refresh();
        }

        /// <summary>
        /// グラフ描画
        /// </summary>
        public void DrawPlot()
        {
            // Series are cleared before the empty check, so with no files loaded the chart is left
            // blank and the axes keep their earlier limits.
            this.chtMain.Series.Clear();
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }
            try
            {
                string strAxisX = "";

                // In double-log mode the X title gets a "Log" prefix and no unit; otherwise
                // N_Kratky shows the label without a unit. The label texts come from
                // GetChartLabel.
                if (m_bDoubleLog)
                {
                    strAxisX = "Log" + m_sChartLabelX;
                }
                else
                {
                    switch (m_cAnaFrmData.emClass)
                    {
                        case emAnaPltMode.Guinier:
                        case emAnaPltMode.Log:
                        case emAnaPltMode.Kratky:
                            strAxisX = m_sChartLabelX + m_sChartLabelXUnit;
                            break;
                        case emAnaPltMode.N_Kratky:
                            strAxisX = m_sChartLabelX;
                            break;
                    }
                }

                // グラフタイトルを設定
                this.chtMain.ChartAreas[0].AxisX.Title = strAxisX;
                this.chtMain.ChartAreas[0].AxisY.Title = m_sChartLabelY;

                // Disabled entries get no series; the index i passed to GetSeriesData still
                // matches m_arrAnalysisList and m_arrAnaGuiResult.
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    if (m_arrAnalysisList[i].bEnable)
                    {
                        Series srsNewSeries = GetSeriesData(i, this.m_cAnaFrmData.emClass, m_emPltType, m_bPltMark);
                        this.chtMain.Series.Add(srsNewSeries);
                    }
                }

                //初期表示用Min,Maxを取得する

                double dMinXTmp = 0;
                double dMaxXTmp = 0;
                double dMinYTmp = 0;
                double dMaxYTmp = 0;

                // GetDataMinMax receives the current mode, so the limits are taken in the same
                // mode the series were built for.
                GetDataMinMax(
                    this.m_cAnaFrmData.emClass,
                    ref dMinXTmp, ref dMaxXTmp,
                    ref dMinYTmp, ref dMaxYTmp);

                double dMinX = 0;
                double dMinY = 0;
                double dMaxX = 0;
                double dMaxY = 0;
                // All four limits are rounded to CLS_OUTPUT.DigitRange; the maximum calls pass an
                // extra argument 1 that the minimum calls do not.
                dMinX = clsCommonUtil.getRoundNumeric(dMinXTmp, this.CLS_OUTPUT.DigitRange);
                dMinY = clsCommonUtil.getRoundNumeric(dMinYTmp, this.CLS_OUTPUT.DigitRange);
                dMaxX = clsCommonUtil.getRoundNumeric(dMaxXTmp, this.CLS_OUTPUT.DigitRange, 1);
                dMaxY = clsCommonUtil.getRoundNumeric(dMaxYTmp, this.CLS_OUTPUT.DigitRange, 1);

                this.chtMain.ChartAreas[0].AxisX.Minimum = dMinX;
                this.chtMain.ChartAreas[0].AxisX.Maximum = dMaxX;

                this.chtMain.ChartAreas[0].AxisY.Minimum = dMinY;
                this.chtMain.ChartAreas[0].AxisY.Maximum = dMaxY;

                this.chtMain.ChartAreas[0].AxisY.Crossing = this.chtMain.ChartAreas[0].AxisY.Minimum;
                // The rounded full-data extent is kept in PLT_ALL_VAL_MIN/MAX as float-precision
                // points.
                PLT_ALL_VAL_MIN = new PointF((float)dMinX, (float)dMinY);
                PLT_ALL_VAL_MAX = new PointF((float)dMaxX, (float)dMaxY);
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box, and the chart keeps whatever series
                // were added before the failure.
                clsCommonUtil.showMsg(ex.Message, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// ギニエプロット時用解析結果線を引く
        /// </summary>
        public void DrawGuinierLine()
        {
            // Returns before clearing anything when the list is empty or the mode is not Guinier.
            if (this.m_arrAnalysisList.Count == 0)
            {
                return;
            }
            if (!this.m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier))
            {
                return;
            }
            // Existing fitted lines are removed first, so repeated calls do not add duplicate
            // "_GuiLine" series.
            ClearSeriesGuiLine();
            try
            {
                for (int i = 0; i < m_arrAnaGuiResult.Count; i++)
                {
                    if (m_arrAnaGuiResult[i].LineEnable)
                    {
                        // Example: "data\a.dat" becomes "data\a". A line is drawn only if some
                        // current series name contains that text, so results whose file has no
                        // series, such as a disabled entry, get no line.
                        string sTmp = Path.ChangeExtension(m_arrAnaGuiResult[i].FileName, null);

                        int iCheckCnt = 0;
                        // All regex metacharacters in the path are escaped so that the file path can
                        // be used as a literal regex prefix.
                        string sPattern = System.Text.RegularExpressions.Regex.Escape(sTmp) + @".*";
                        for (int j = 0; j < chtMain.Series.Count; j++)
                        {
                            if (System.Text.RegularExpressions.Regex.IsMatch(chtMain.Series[j].Name, sPattern))
                            {
                                break;
                            }
                            iCheckCnt++;
                        }

                        // iCheckCnt reaches the series count only when the loop found no matching
                        // series.
                        if (iCheckCnt < chtMain.Series.Count)
                        {
                            // The "_GuiLine" suffix is how ClearSeriesGuiLine and GetChtPointData
                            // recognise these fitted-line series.
                            sTmp = sTmp + "_GuiLine";
                            Series newData = new Series(sTmp);
                            // The fitted line is a two-point series from LineFromPos to LineToPos,
                            // drawn in a fixed colour at width 2.
                            newData.Points.AddXY(
                                m_arrAnaGuiResult[i].LineFromPos.X,
                                m_arrAnaGuiResult[i].LineFromPos.Y);
                            newData.Points.AddXY(
                                m_arrAnaGuiResult[i].LineToPos.X,
                                m_arrAnaGuiResult[i].LineToPos.Y);
                            Color cTmp = Color.FromArgb(170, 00, 51);
                            newData.Color = cTmp;

                            newData.ChartType = SeriesChartType.Line;
                            newData.BorderWidth = 2;
                            this.chtMain.Series.Add(newData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// ギニエプロット用解析結果ラインを描画中系列から取り除く
        /// </summary>
        private void ClearSeriesGuiLine()
        {
            // The loop walks backwards so that RemoveAt does not shift series that have not yet
            // been checked.
            for (int i = this.chtMain.Series.Count - 1; i >= 0; i--)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(
                                                    chtMain.Series[i].Name, @"_GuiLine$"))
                {
                    this.chtMain.Series.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// scale area
        /// </summary>
        /// <remarks>
        /// scale area + left-click drag <=> rectangle zoom in
        /// scale area + right-click <=> rectangle zoom out
        /// </remarks>
        private void DrawScaleArea(bool reset = false)
        {
            // Reset clears PLOT_ZOOM and restores the view through SetChartZoomReset, without
            // redrawing the scale area.
            if (reset)
            {
                PLOT_ZOOM = false;
                SetChartZoomReset();
                return;
            }

            // The flag is set after the area is drawn, so PLOT_ZOOM is true only once SetScaleArea
            // has run.
            SetScaleArea();
            PLOT_ZOOM = true; //scale area is drew
        }

        /// <summary>
        /// Get AxisX,Y Label
        /// </summary>
        private void GetChartLabel()
        {
            string strAxisX = "";
            string strAxisY = "";

            // Only the first entry's sOutputType is read, so the list must not be empty, and the
            // first loaded file's label is used for the whole chart.
            strAxisX = m_arrAnalysisList[0].sOutputType;

            // The lazy pattern matches only the first bracketed group in the text.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\[.+?\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match ms = regex.Match(strAxisX);

            string strTmp = strAxisX.Trim();
            // A bracketed part such as "[1/nm]" is split off as the unit. With no brackets the
            // unit field keeps its earlier value and the whole text is the label.
            if (ms.Success)
            {
                //調整式を変換して取得できた時
                strTmp = strAxisX.Replace(ms.Value, "").Trim();
                m_sChartLabelXUnit = " " + ms.Value;
            }

            // If nothing remains after removing the unit, "Q" is used as the X label.
            if (strTmp.Length == 0)
            {
                strAxisX = "Q";
            }
            else
            {
                strAxisX = strTmp;
            }

            // Example with "Q [1/nm]": Guinier gives X "Q^2" and Y "LnI"; Log keeps X "Q" with Y
            // "LogI"; Kratky gives Y "I * Q^2"; N_Kratky gives X "QRg" and Y "I / I0 * (QRg)^2".
            switch (m_cAnaFrmData.emClass)
            {
                case emAnaPltMode.Guinier:
                    strAxisX += "^2";
                    strAxisY = "LnI";
                    break;
                case emAnaPltMode.Log:
                    strAxisY = "LogI";
                    break;
                case emAnaPltMode.Kratky:
                    strAxisY = "I * " + strAxisX + "^2";
                    break;
                case emAnaPltMode.N_Kratky:
                    strAxisX += "Rg";
                    strAxisY = "I / I0 * (" + strAxisX + ")^2";
                    break;
            }
            // These fields supply the axis titles that DrawPlot sets.
            m_sChartLabelX = strAxisX;
            m_sChartLabelY = strAxisY;
        }

        /// <summary>
        /// プロデータ作成
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="emCls"></param>
        /// <param name="emType"></param>
        /// <returns></returns>
        private Series GetSeriesData(int idx, emAnaPltMode emCls, SeriesChartType emType, bool bMark)
        {
            // The series is named with the full file name; DrawGuinierLine and the hover labels
            // rely on this name.
            Series newData = new Series(this.m_arrAnalysisList[idx].sFileName);

            double dX = 0;
            double dY = 0;
            for (int i = 0; i < this.m_arrAnalysisList[idx].cShowData.arrData.Count; i++)
            {
                switch (emCls)
                {
                    case emAnaPltMode.Log:
                        // Log and Guinier skip rows whose dI is not positive (a NaN dI also fails
                        // this test) and rows whose log value is unusable, so these series can
                        // hold fewer points than there are rows.
                        if (!(this.m_arrAnalysisList[idx].cShowData.arrData[i].dI > 0))
                        {
                            continue;
                        }

                        if (m_bDoubleLog)
                        {
                            // Double-log mode uses the stored dLogFirst as X instead of dFirst.
                            dX = this.m_arrAnalysisList[idx].cShowData.arrData[i].dLogFirst;
                        }
                        else
                        {
                            dX = this.m_arrAnalysisList[idx].cShowData.arrData[i].dFirst;
                        }
                        dY = this.m_arrAnalysisList[idx].cShowData.arrData[i].dLogI;
                        if (!clsCommonUtil.checkDoubleValueEnable(dY))
                        {
                            continue;
                        }
                        newData.Points.AddXY(dX, dY);
                        break;

                    case emAnaPltMode.Kratky:
                        // Kratky adds every row with no filtering.
                        dX = this.m_arrAnalysisList[idx].cShowData.arrData[i].dFirst;
                        dY = this.m_arrAnalysisList[idx].cShowData.arrData[i].dIQ2;
                        newData.Points.AddXY(dX, dY);
                        break;

                    case emAnaPltMode.Guinier:
                        if (!(this.m_arrAnalysisList[idx].cShowData.arrData[i].dI > 0))
                        {
                            continue;
                        }
                        dX = this.m_arrAnalysisList[idx].cShowData.arrData[i].dFirstSq;
                        dY = this.m_arrAnalysisList[idx].cShowData.arrData[i].dLnI;
                        if (!clsCommonUtil.checkDoubleValueEnable(dY))
                        {
                            continue;
                        }
                        newData.Points.AddXY(dX, dY);
                        break;

                    // N_Kratky scales each row by the Guinier result at the same index: X = dFirst
                    // * Rg and Y = dIQ2 * Rg^2 / I0. Example: dFirst 0.05, Rg 20, dIQ2 0.4 and I0
                    // 100 give X 1.0 and Y 1.6. This requires m_arrAnaGuiResult to hold an entry
                    // for idx.
                    case emAnaPltMode.N_Kratky:
                        dX = this.m_arrAnalysisList[idx].cShowData.arrData[i].dFirst;
                        dX *= this.m_arrAnaGuiResult[idx].Rg;
                        dY = this.m_arrAnalysisList[idx].cShowData.arrData[i].dIQ2;
                        dY *= Math.Pow(m_arrAnaGuiResult[idx].Rg, 2.0);//Rg^2
                        dY = dY / this.m_arrAnaGuiResult[idx].I0;
                        newData.Points.AddXY(dX, dY);
                        break;
                }
            }

            // An iColor of -1 gives Color.Empty from GetPlotColor.
            newData.Color = GetPlotColor(this.m_arrAnalysisList[idx].iColor);

            //plot count check
            if (this.m_arrAnalysisList[idx].cShowData.arrData.Count > 500)
            {
                //500dataFlow : fast data flow
                if (emType.Equals(SeriesChartType.Line) && bMark == false)
                {
                    // Above 500 rows the faster chart types are used. Line switches only when
                    // markers are off, Point switches either way, and other types are kept. The
                    // count is of all rows, not of the points actually added.
                    emType = SeriesChartType.FastLine;
                }
                else if (emType.Equals(SeriesChartType.Point))
                {
                    emType = SeriesChartType.FastPoint;
                }
            }
            newData.ChartType = emType;
            newData.BorderWidth = 2;

            // The marker size is set in both cases but only shows with the circle style.
            if (bMark)
            {
                newData.MarkerStyle = MarkerStyle.Circle;
            }
            else
            {
                newData.MarkerStyle = MarkerStyle.None;
            }
            newData.MarkerSize = 6;
            return newData;
        }

        /// <summary>
        /// JET
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public Color GetPlotColor(int idx)
        {
            // An index of -1 marks an entry that has no colour yet and returns Color.Empty. Other
            // indexes wrap modulo the colour table size; with a 3-entry table, idx 4 uses entry 1.
            Color cTmp = Color.Empty;
            if (idx != -1)
            {
                clsColorInfo ci = CLS_COLORTABLE.getColorInfo(
                                    idx % CLS_COLORTABLE.m_arrColorIndex.Length);
                cTmp = Color.FromArgb(ci.Alpha, ci.R, ci.G, ci.B);
            }
            return cTmp;
        }

        #endregion

        #region "Chart Event"

        /// <summary>
        /// 座標の値取得
        /// </summary>
        /// <param name="iPosX"></param>
        /// <param name="iPosY"></param>
        private void GetChtPointData(int iPosX, int iPosY)
        {
            // グラフの要素の情報を取得
            HitTestResult result = null;
            // The labels fall back to DEF_STR when the cursor is not on a data point or when the
            // hit test throws.
            string strFile = DEF_STR;
            string strX = DEF_STR;
            string strY = DEF_STR;

            try
            {
                // Passing true makes the hit test ignore transparent chart elements.
                result = chtMain.HitTest(iPosX, iPosY, true)
                    ;

                // グラフの要素がデータポイントの場合
                if (result.ChartElementType == ChartElementType.DataPoint)
                {
                    // Hovering over a fitted Guinier line returns early, so the three labels keep
                    // their previous text.
                    if (System.Text.RegularExpressions.Regex.IsMatch(
                                                result.Series.Name, @"_GuiLine$"))
                    {
                        return;
                    }
                    int pointIndex = result.PointIndex;
                    DataPoint point = result.Series.Points[pointIndex];

                    strFile = result.Series.Name;
                    // Values are shown with the default ToString, not with the axis label format.
                    strX = point.XValue.ToString();
                    strY = point.YValues[0].ToString();

                }
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, MessageBoxIcon.None);
            }
            finally
            {
                result = null;
            }
            lblPltFile.Text = strFile; //ファイル名を表示
            lblPltX.Text = strX; //X座標を表示
            lblPltY.Text = strY; //Y座標を表示
        }
        #endregion

        #region "File Handring"

        /// <summary>
        /// check plot file
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckEntryDat(string file, ref string retErr)
        {
            // Only the extension is checked, against the first entry of SAVE_FILE_EXTENSION using
            // case-sensitive string equality. retErr is reset on every call, so it describes only
            // this file.
            retErr = "";
            bool bRtn = true;

            string strExt = clsCommonUtil.getFileExtension(file);
            if (!strExt.Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]))
            {
                retErr += " - Not a dat file.\r\n";
                retErr += "  [" + file + "]\r\n";
                bRtn = false;
            }

            return bRtn;
        }

        /// <summary>
        /// 解析対象ファイルを選択する
        /// </summary>
        /// <param name="arrFile"></param>
        private void EntryAnaFileList(string[] arrFile)
        {
            // エラーメッセージの初期化
            string strErr = "";
            // 登録ファイルの有無
            bool bRegExist = false;

            int iFileCnt = 0;
            List<string> lstFile = new List<string>();

            lstFile.Clear();

            List<string> lstFileTmp = new List<string>();
            // sortList fills lstFileTmp from arrFile. On failure its message is shown and the
            // method returns before the progress bar appears or any file is loaded.
            if (!clsCommonUtil.sortList(arrFile, ref lstFileTmp, ref strErr))
            {
                //フォルダ選択時にエラー
                clsCommonUtil.showMsg(strErr, MessageBoxIcon.None);
                return;
            }
            SetStatuslbl("dat file loading...");
            tsProgress_Set(lstFileTmp.Count(), 0);
            tsProgress_Visible(true);
            foreach (string file in lstFileTmp.ToArray())
            {
                // The limit counts entries already in the list and is checked before duplicate
                // detection, so at the limit even a reload of a listed file is refused. The loop
                // stops there and the message is kept for the summary at the end.
                if (m_arrAnalysisList.Count >= this.CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot)
                {
                    strErr = "- The number of the selected file exceeds the maximum value.(MAX: " + this.CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + ")" + "\r\n";
                    break;
                }

                //ファイル単位にチェック
                if (CheckEntryDat(file,
                                    ref strErr))
                {
                    // A new entry starts enabled, with factor and concentration set to 1, before
                    // the file is parsed.
                    clsAnalysisInfo cTmpAna = new clsAnalysisInfo();
                    clsAnaGuiResult cTmpGui = new clsAnaGuiResult();
                    cTmpAna.bEnable = true;
                    cTmpAna.sFileName = file;
                    cTmpAna.cOrgData.dFactor = 1;
                    cTmpAna.cOrgData.dConc = 1;

                    // datファイル読み込み処理を呼出
                    //LnAnalysisを使用して読み込み
                    bool bRead = false;
                    // Each load attempt starts with an empty error, so only the latest attempt's
                    // message remains.
                    strErr = "";

                    // Delimiters are tried in this order: tab, two spaces, one space, comma. The
                    // first one that yields at least one row wins. A load call that returns false
                    // ends the chain without trying the remaining delimiters.
                    if (clsDatUtil.LoadDatLnAnalysisToSAngler(file, "\t",
                                        this.m_cAnaFrmData.emClass,
                                        ref cTmpAna, ref cTmpGui, ref strErr))
                    {
                        if (cTmpAna.cOrgData.arrData.Count > 0)
                        {
                            bRead = true;
                        }
                        else
                        {
                            //スペース
                            strErr = "";
                            if (clsDatUtil.LoadDatLnAnalysisToSAngler(file, "  ",
                                                this.m_cAnaFrmData.emClass,
                                                ref cTmpAna, ref cTmpGui, ref strErr))
                            {
                                if (cTmpAna.cOrgData.arrData.Count > 0)
                                {
                                    bRead = true;
                                }
                                else
                                {
                                    //スペース
                                    strErr = "";
                                    if (clsDatUtil.LoadDatLnAnalysisToSAngler(file, " ",
                                                        this.m_cAnaFrmData.emClass,
                                                        ref cTmpAna, ref cTmpGui, ref strErr))
                                    {
                                        if (cTmpAna.cOrgData.arrData.Count > 0)
                                        {
                                            bRead = true;
                                        }
                                        else
                                        {
                                            //カンマ
                                            strErr = "";
                                            if (clsDatUtil.LoadDatLnAnalysisToSAngler(file, ",",
                                                                this.m_cAnaFrmData.emClass,
                                                                ref cTmpAna, ref cTmpGui, ref strErr))
                                            {
                                                if (cTmpAna.cOrgData.arrData.Count > 0)
                                                {
                                                    bRead = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (bRead)
                    {
                        cTmpAna.emClass = this.m_cAnaFrmData.emClass;
                        // The first file loaded into an empty list becomes the standard entry
                        // (bStd).
                        if (m_arrAnalysisList.Count == 0)
                        {
                            cTmpAna.bStd = true;
                        }

                        // This is called for every successfully read file, including files that
                        // replace an existing entry.
                        CLS_ANAPLT.AddFileToFrmInfo(cTmpAna.sFileName, ref m_cAnaFrmData);

                        if (cTmpAna.emClass.Equals(emAnaPltMode.Guinier))
                        {
                            cTmpGui.FileName = cTmpAna.sFileName;
                        }

                        // A file already in the list under exactly this name is replaced in place,
                        // keeping its position, sId and bStd.
                        int iExisId = CheckDuplicateData(file);

                        if (iExisId >= 0)
                        {
                            //同じファイルが解析一覧に存在している時
                            cTmpAna.sId = m_arrAnalysisList[iExisId].sId;
                            cTmpAna.bStd = m_arrAnalysisList[iExisId].bStd;
                            m_arrAnalysisList.RemoveAt(iExisId);
                            m_arrAnalysisList.Insert(iExisId, cTmpAna);

                            // The Guinier result is replaced at the same index; this relies on
                            // m_arrAnaGuiResult staying index-aligned with m_arrAnalysisList in
                            // these two modes.
                            if (cTmpAna.emClass.Equals(emAnaPltMode.Guinier)
                                || cTmpAna.emClass.Equals(emAnaPltMode.N_Kratky))
                            {
                                //ガイニエ、N_クラッキー場合は追加
                                cTmpGui.Id = m_arrAnaGuiResult[iExisId].Id;
                                // N_Kratky plotting needs Rg and I0, so the Autorg variant chosen
                                // in _emNkratkyAutorg is run here, while loading.
                                if (cTmpAna.emClass.Equals(emAnaPltMode.N_Kratky))
                                {
                                    //N_クラッキー解析の場合は計算
                                    GetGuiResultUpdate(cTmpAna,
                                                        _emNkratkyAutorg,
                                                        ref cTmpGui);
                                }
                                m_arrAnaGuiResult.RemoveAt(iExisId);
                                m_arrAnaGuiResult.Insert(iExisId, cTmpGui);
                            }
                        }
                        else
                        {
                            // New entries get a two-digit id from the current count, so the third
                            // file gets "02". An iColor of -1 means no colour until the table is
                            // rebuilt further down.
                            cTmpAna.sId = m_arrAnalysisList.Count.ToString("00");
                            cTmpAna.iColor = -1;
                            m_arrAnalysisList.Add(cTmpAna);

                            if (cTmpAna.emClass.Equals(emAnaPltMode.Guinier)
                                || cTmpAna.emClass.Equals(emAnaPltMode.N_Kratky))
                            {
                                //ガイニエ、N_クラッキー場合は追加
                                cTmpGui.Id = cTmpAna.sId;
                                if (cTmpAna.emClass.Equals(emAnaPltMode.N_Kratky))
                                {
                                    //N_クラッキー解析の場合は計算
                                    GetGuiResultUpdate(cTmpAna,
                                                        _emNkratkyAutorg,
                                                        ref cTmpGui);
                                }
                                m_arrAnaGuiResult.Add(cTmpGui);
                            }
                        }

                        // 解析対象ファイルあり
                        bRegExist = true;
                        lstFile.Add(cTmpAna.sFileName);
                    }
                    else
                    {
                        // A file that fails to parse reports its error immediately, and the
                        // remaining files are still processed.
                        clsCommonUtil.showMsg(strErr, MessageBoxIcon.None);
                    }
                }
                // Progress advances for every file, including files rejected by CheckEntryDat.
                iFileCnt++;
                tsProgress_Update(iFileCnt);
            }
            // 解析対象プロット対象データ格納
            UpdateDataRange();
            // Progress is forced to full before hiding, because the loop may stop early at the
            // plot limit.
            tsProgress_Update(tsProgress.Maximum);
            tsProgress_Visible(false);
            SetStatusDone();

            // strErr holds either the plot-limit message or the latest file's error; it is shown
            // under a heading.
            if (strErr.Length > 0)
            {
                strErr = "File load was failed." + "\r\n" + "\r\n" + strErr;
                clsCommonUtil.showMsg(strErr, MessageBoxIcon.None);
            }

            // The rest of the refresh runs only when at least one file was loaded in this call.
            if (bRegExist)
            {
                if (this.m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier)
                    || this.m_cAnaFrmData.emClass.Equals(emAnaPltMode.N_Kratky))
                {
                    //再読込
                    pnlGuiResult_SetDataAll(sbvGuiResult.Value);
                    sbvGuiResult_SetMaximum();
                }

                //CLS_CONFから再読込しないように対応
                CLS_ANAPLT.UpdateArrAnaListInfo(this.m_cAnaFrmData);
                this.FORM_MAIN.UpdateAnaPltList();

                // The table is rebuilt in JET mode with one colour per file in
                // m_cAnaFrmData.arrFile, starting from the given colour. Each entry then takes
                // colour j modulo the table size, replacing any -1.
                clsColorInfo cColStrat = new clsColorInfo(255, 238, 0, 0);
                CLS_COLORTABLE.createColorTable(this.m_cAnaFrmData.arrFile.Count, 0, cColStrat, null, null, null, emColorTableMode.JET, false, false);

                for (int j = 0; j < m_arrAnalysisList.Count; j++)
                {
                    m_arrAnalysisList[j].iColor = j % CLS_COLORTABLE.m_arrColorIndex.Length;
                }

                // The grid's change handler is detached while dgPltFileList_Set refills the grid,
                // so the refill does not run the handler cell by cell; it is reattached
                // afterwards.
                this.dgPltFileList.CellValueChanged -= this.dgPltFileList_CellValueChanged;
                dgPltFileList_Set();
                this.dgPltFileList.CellValueChanged += this.dgPltFileList_CellValueChanged;
                //log
                List<string> logArr = new List<string>();
                logArr.Clear();
                // Only the files loaded in this call are written to the log.
                SetAddFileLog(lstFile, ref logArr);

                CLS_LOG.Write(logArr.ToArray(), true);
            }
        }

        /// <summary>
        /// ガイニエプロット用Autorgで解析結果更新
        /// </summary>
        /// <param name="cAna"></param>
        /// <returns></returns>
        private bool GetGuiResultUpdate(clsAnalysisInfo cAna,
                                        emAutorgAppIndex emAutorg,
                                        ref clsAnaGuiResult retResult)
        {
            // Any emAutorg value other than the two handled leaves the result false.
            bool bRtn = false;
            switch (emAutorg)
            {
                case emAutorgAppIndex.Autorg:
                    bRtn = AutorgOne(cAna, ref retResult);
                    break;
                case emAutorgAppIndex.Autorg_kek:
                    bRtn = AutorgKekOne(cAna, ref retResult);
                    break;
            }

            // cSRgLimit is recomputed only when the fit succeeded, using its X-squared range and
            // Rg.
            if (bRtn)
            {
                GetSRgLimit(cAna, retResult.cRangeXsq,
                            retResult.Rg, ref retResult.cSRgLimit);
            }

            return bRtn;
        }

        /// <summary>
        /// 解析対象プロット対象データ格納
        /// </summary>
        private void UpdateDataRange()
        {
            // Collects the distinct X values of every entry, disabled ones included, from the
            // original data (cOrgData, not the shown data) in the current mode's X form, then
            // sorts them ascending. Example: 0.3, 0.1 and 0.3 give {0.1, 0.3}.
            m_arrDataRange = null;

            List<double> lstRange = new List<double>();
            lstRange.Clear();

            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                for (int j = 0; j < m_arrAnalysisList[i].cOrgData.arrData.Count; j++)
                {
                    double dValue = 0;
                    switch (this.m_cAnaFrmData.emClass)
                    {
                        case emAnaPltMode.Guinier:
                            dValue = m_arrAnalysisList[i].cOrgData.arrData[j].dFirstSq;
                            break;
                        case emAnaPltMode.Log:
                        case emAnaPltMode.Kratky:
                            dValue = m_arrAnalysisList[i].cOrgData.arrData[j].dFirst;
                            break;
                        case emAnaPltMode.N_Kratky:
                            dValue = m_arrAnalysisList[i].cOrgData.arrData[j].dFirst;
                            // As in GetSeriesData, N_Kratky reads the Guinier result at the same
                            // index to scale X by Rg.
                            dValue *= m_arrAnaGuiResult[i].Rg;
                            break;
                    }

                    // Duplicates are found by exact equality through a linear search of the values
                    // collected so far.
                    if (Array.IndexOf(lstRange.ToArray(), dValue) < 0)
                    {
                        lstRange.Add(dValue);
                    }
                }
            }
            m_arrDataRange = new double[lstRange.Count];
            m_arrDataRange = lstRange.ToArray();
            Array.Sort(m_arrDataRange);
        }

        /// <summary>
        /// データがあるかチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckDataCount()
        {
            // Returns true as soon as any entry is enabled; an empty list, or one where every
            // entry is disabled, gives false.
            bool bRtn = false;
            if (m_arrAnalysisList.Count == 0)
            {
                bRtn = false;
            }

            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                if (m_arrAnalysisList[i].bEnable)
                {
                    bRtn = true;
                    break;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// データの個数取得
        /// </summary>
        /// <returns></returns>
        private int GetDataCount()
        {
            // Counts only enabled entries; an empty list gives 0.
            int iCnt = 0;

            if (m_arrAnalysisList.Count > 0)
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    if (m_arrAnalysisList[i].bEnable)
                    {
                        iCnt++;
                    }
                }
            }
            return iCnt;
        }

        /// <summary>
        /// change ontopButton
        /// </summary>
        /// <returns></returns>
        private string GetHideButtonToolTip()
        {
            string cTmp = "";
            // The tooltip describes the action a click will take, based on whether the right-side
            // panel is shown.
            if (m_bShowRight)
            {
                cTmp = "Hide the information";
            }
            else
            {
                cTmp = "Display the information";
            }
            return cTmp;
        }

        /// <summary>
        /// Check for duplicate analyzed data
        /// </summary>
        /// <param name="sFile"></param>
        /// <returns></returns>
        private int CheckDuplicateData(string sFile)
        {
            // Returns the index of the first entry whose sFileName equals sFile exactly
            // (case-sensitive), or -1 if there is none.
            int iRtn = -1;
            var q = m_arrAnalysisList.Select((item, index) => new { item, index })
                                    .Where(ano => ano.item.sFileName == sFile)
                                    .Select(ano => ano.index);

            List<int> lstDulicate = q.ToList();

            if (lstDulicate.Count == 0)
            {
                iRtn = -1;
            }
            else if (lstDulicate[0] < 0)
            {
                iRtn = -1;
            }
            else
            {
                iRtn = lstDulicate[0];
            }

            return iRtn;
        }

        #endregion

        #region "PltFileList action"

        /// <summary>
        /// make cell bitmap
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private Bitmap GetSampleBmp(int color)
        {
            Color cTmp = Color.Empty;
            // An index of -1 passes Color.Empty to the bitmap helper.
            cTmp = GetPlotColor(color);

            return clsCommonUtil.getSampleBitmap(Color.White, cTmp);
        }

        /// <summary>
        /// Get Base Index
        /// </summary>
        /// <returns></returns>
        private int GetStdIdxToDgPltFileList()
        {
            // Returns the first entry that is both enabled and marked bStd. It gives -1 when no
            // entry is enabled or when the standard entry is disabled.
            int iRtn = -1;
            if (CheckDataCount())
            {
                for (int i = 0; i < m_arrAnalysisList.Count; i++)
                {
                    if (m_arrAnalysisList[i].bEnable && m_arrAnalysisList[i].bStd)
                    {
                        iRtn = i;
                        break;
                    }
                }
            }

            return iRtn;
        }

        /// <summary>
        /// イニエプロット用Rgの直線Sq範囲を取得する
        /// </summary>
        /// <param name="cRangeXSq"></param>
        /// <param name="retLimit"></param>
        private bool GetSRgLimit(clsAnalysisInfo cAna,
                                    clsDblRange cRangeXSq,
                                    double dRg,
                                    ref clsDblRange retLimit)
        {
            bool bRtn = false;

            // The output is reset to a NaN pair first, so a failed lookup leaves NaN in retLimit.
            retLimit = new clsDblRange(double.NaN, double.NaN);

            double dSRgBegin = double.NaN;
            double dSRgFin = double.NaN;

            double dSTmpX = double.NaN;

            clsDblRange cRangeIdx = new clsDblRange(double.NaN, double.NaN);

            // The X-squared range is mapped to row indexes of the original data; both ends must be
            // usable values.
            cAna.cOrgData.GetIndexRangeToAxisXSqRange(
                        cRangeXSq, ref cRangeIdx);

            if (!clsCommonUtil.checkDoubleValueEnable(cRangeIdx.Min)
                || !clsCommonUtil.checkDoubleValueEnable(cRangeIdx.Max))
            {
                bRtn = false;
            }
            else
            {
                // The indexes arrive as doubles and are cast to int. The limit is dFirst at each
                // end multiplied by dRg; for example, 0.02 and 0.08 with Rg 15 give 0.3 to 1.2.
                dSTmpX = cAna.cOrgData.arrData[(int)cRangeIdx.Min].dFirst;
                double dETmpX = cAna.cOrgData.arrData[(int)cRangeIdx.Max].dFirst;

                dSRgBegin = dSTmpX * dRg;
                dSRgFin = dETmpX * dRg;

                retLimit = new clsDblRange(dSRgBegin, dSRgFin);
                bRtn = true;
            }
            return bRtn;
        }

        /// <summary>
        /// SetStaICheckBox
        /// </summary>
        /// <param name="cell"></param>
        private void SetBaseArrList(int idx)
        {
            // Only the entry at idx is marked as the standard and all others are cleared; an idx
            // outside the list leaves no standard entry.
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                if (i.Equals(idx))
                {
                    m_arrAnalysisList[i].bStd = true;
                }
                else
                {
                    m_arrAnalysisList[i].bStd = false;
                }
            }
        }
        #endregion
    }
}
