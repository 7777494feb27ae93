/*
 * Sets up and resets the plot control: it switches plot modes, shows range labels and scroll bar
 * positions from the stored main-area start and last values, configures the main and excerpt
 * charts, clears detail labels and wires events. SetPlotMode is the entry point for a mode change.
 * It stores m_emPlotMode, refreshes the mode's parameters and file list, and resets ranges,
 * excerpt values and scrolling only when the transition calls for it. Most helpers read
 * m_emPlotMode to pick per-mode values. Y values, and X values when LOG_MODE_X is set, are held as
 * base-10 exponents. They are shown as powers of ten and mapped to scroll units by multiplying by
 * 100 and rounding.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using clsImgAggrPrj;

using System.Windows.Forms.DataVisualization.Charting;

namespace SAngler
{
    public partial class uclPlot : UserControl
    {
        #region === 公開メソッド ===

        /// <summary>
        /// Switches the control to a new plot mode and its subtraction type. Both setting groups
        /// are hidden first, so a None mode leaves them hidden. The previous mode is kept in
        /// emBefMode so the transition can be judged after m_emPlotMode is overwritten.
        /// </summary>
        public void SetPlotMode(emPlotMode emMode, emSubtractType emSubType)
        {
            bool bRangeChg = false, bNextPlotMode = false, bNextSubTypeMode = false;

            grpSetting.Visible = false;
            grpExSetting.Visible = false;

            emPlotMode emBefMode = m_emPlotMode;

            m_emPlotMode = emMode;

            // Returning here leaves m_emPlotMode at None with both groups and the details panel
            // state untouched; nothing else is refreshed.
            if (emMode == emPlotMode.None)
                return;

            if (emMode == emPlotMode.Average)
                bNextPlotMode = true;

            if (emBefMode == emPlotMode.None)
            {
                // The XOR below is true when exactly one flag is set. From None to Average gives
                // true^false, and from None to another mode gives false^true, so both reset.
                // Average to Average gives true^true, so nothing resets. Average to another mode
                // gives false^true and resets. Any other mode to Average gives true^false and
                // resets. Two non-Average, non-None modes give false^false, so no reset happens.
                bNextSubTypeMode = !bNextPlotMode;
            }
            else if (emBefMode == emPlotMode.Average)
                bNextSubTypeMode = true;

            // モード間移行
            if (bNextSubTypeMode ^ bNextPlotMode)
                bRangeChg = true;

            // 詳細エリア非表示
            pnlGraphDetails.Visible = false;
            btnDetClose.Enabled = false;

            // パラメータ設定
            SetGrpMode(emMode, emSubType);
            SetListPlotFile();

            bool bSuv = false;
            bool bExcerpt = false;

            // The group shown follows the selected tab: index 0 shows grpSetting, index 1 shows
            // grpExSetting, and any other index leaves both hidden.
            if (tabPlot.SelectedIndex == 0)
                bSuv = true;
            else if (tabPlot.SelectedIndex == 1)
                bExcerpt = true;


            grpSetting.Visible = bSuv;
            grpExSetting.Visible = bExcerpt;
            
            // On a reset, SetMainRangeXY(true) passes NaN so the range labels fall back to DEF_STR
            // when the value check fails. SetExcerptParam(false) reloads the excerpt value of the
            // new mode, and the scroll bars are reset before the file list is redrawn for the
            // current tab.
            if (bRangeChg)
            {
                SetMainRangeXY(true);
                SetExcerptParam(false);

                // スクロール設定
                ResetMainScroll();

                DrawPlotFileList(tabPlot.SelectedIndex, false);
            }
        }

        /// <summary>
        /// Stores a horizontal main-area range from two positions given in either order. The
        /// smaller becomes the start, and both are rounded to 5 decimals before the cast to float.
        /// For example, pos1 = 2.1234567 and pos2 = 0.5 store start 0.5 and last 2.12346.
        /// </summary>
        private void SetMainAreaValueHorizontal(double pos1, double pos2)
        {
            double ptSt = pos1;
            double ptLt = pos2;

            if (ptSt > ptLt)
            {
                ptSt = pos2;
                ptLt = pos1;
            }

            ptSt = Math.Round(ptSt, 5);
            ptLt = Math.Round(ptLt, 5);

            SetMainAreaValue(true, true, (float)ptSt);
            SetMainAreaValue(false, true, (float)ptLt);
        }
        /// <summary>
        /// Vertical counterpart of SetMainAreaValueHorizontal. It orders the two positions, rounds
        /// them to 5 decimals and stores them with the horizontal flag false.
        /// </summary>
        private void SetMainAreaValueVartical(double pos1, double pos2)
        {
            double ptSt = pos1;
            double ptLt = pos2;

            if (ptSt > ptLt)
            {
                ptSt = pos2;
                ptLt = pos1;
            }

            // 数値を丸める
            ptSt = Math.Round(ptSt, 5);
            ptLt = Math.Round(ptLt, 5);

            SetMainAreaValue(true, false, (float)ptSt);
            SetMainAreaValue(false, false, (float)ptLt);
        }

        /// <summary>
        /// Fills the excerpt input and label. With bDef true both show 0.0 and the first-column
        /// text is DEF_STR; otherwise the value comes from GetExcerptValue for the current mode.
        /// </summary>
        private void SetExcerptParam(bool bDef)
        {
            double dVal = 0.0;

            // 1行表示
            SetExcerpt1stColParam(bDef);

            if (!bDef)
            {
                GetExcerptPlotDataMode(m_emPlotMode);

                dVal = GetExcerptValue(m_emPlotMode);
            }

            ntbExcVal.Value = (decimal)dVal;
            // The label shows the same value as ntbExcVal, formatted with the string
            // clsCommonUtil.getFormatToString returns for 7.
            lbl_SetDouble(lblExcerpt, dVal, clsCommonUtil.getFormatToString(7), false);
        }

        /// <summary>
        /// Sets the first-column caption of the excerpt area. It stays DEF_STR unless bDef is
        /// false, CheckExcerptValueMode accepts the current mode, and that mode's s1stCol is
        /// non-empty.
        /// </summary>
        private void SetExcerpt1stColParam(bool bDef)
        {
            string str1Col = DEF_STR;

            if (!bDef)
            {
                if (CheckExcerptValueMode(m_emPlotMode))
                {
                    clsPlotEx cPltEx = GetExcerptPlotDataMode(m_emPlotMode);

                    if (cPltEx.s1stCol.Length > 0)
                        str1Col = cPltEx.s1stCol;
                }
            }

            lblExSet1col.Text = str1Col;
            lblExXHead.Text = str1Col + ":";
            // Keeps lblExX 5 pixels to the right of the header's right edge after the header text
            // is replaced.
            lblExX.Left = (lblExXHead.Left + lblExXHead.Width) + 5;
        }

        /// <summary>
        /// Writes the X and Y range labels. With bDef true all four bounds are NaN; otherwise they
        /// are read from the stored start and last points of the current mode. Y is always treated
        /// as logarithmic, and X only when LOG_MODE_X is set.
        /// </summary>
        private void SetMainRangeXY(bool bDef)
        {
            double dStX = 0.0, dStY = 0.0;
            double dLtX = 0.0, dLtY = 0.0;

            if (bDef)
            {
                dStX = double.NaN;
                dStY = double.NaN;
                dLtX = double.NaN;
                dLtY = double.NaN;
            }
            else
            {
                PointF pfStart = GetMainAreaValueStart(m_emPlotMode);
                PointF pfLast = GetMainAreaValueLast(m_emPlotMode);

                dStX = pfStart.X;
                dStY = pfStart.Y;

                dLtX = pfLast.X;
                dLtY = pfLast.Y;
            }

            SetMainRange(true, LOG_MODE_X, dStX, dLtX);
            SetMainRange(false, true, dStY, dLtY);
        }
        /// <summary>
        /// Formats one axis range as "[start] - [last]" into the X or Y label pair. The label shows
        /// DEF_STR unless both bounds pass clsCommonUtil.checkDoubleValueEnable. When bLog is true
        /// the stored values are exponents, so a start of 2 is shown as 100.
        /// </summary>
        private void SetMainRange(bool bFlgX, bool bLog, double start, double last)
        {
            double dConvStart = start;
            double dConvLast = last;

            string strVal = DEF_STR;

            Label pRangeHead = null;
            Label pRange = null;

            if (bFlgX)
            {
                pRangeHead = lblMainHeadX;
                pRange = lblMainRangeX;
            }
            else
            {
                pRangeHead = lblMainHeadY;
                pRange = lblMainRangeY;
            }

            if (clsCommonUtil.checkDoubleValueEnable(start) && clsCommonUtil.checkDoubleValueEnable(last))
            {
                if (bLog)
                {
                    dConvStart = Math.Pow(10, dConvStart);
                    dConvLast = Math.Pow(10, dConvLast);
                }

                strVal = "["
                       + GetStrMainPlotValue(bFlgX, dConvStart)
                       + "] - ["
                       + GetStrMainPlotValue(bFlgX, dConvLast)
                       + "]";
            }

            // The range label is right-aligned so its right edge sits at x = 300, and the header
            // sits 3 pixels to its left. For example, a range 120 wide gets Left 180, and a header
            // 40 wide gets Left 137.
            pRange.Text = strVal;
            pRange.Left = 300 - pRange.Width;
            pRangeHead.Left = pRange.Left - (pRangeHead.Width + 3);
        }

        /// <summary>
        /// Updates both main scroll bars from the stored area of the current mode, width first and
        /// then height.
        /// </summary>
        private void SetMainScroll()
        {
            SetMainScrollWidth();
            SetMainScrollHeight();
        }
        /// <summary>
        /// Sizes and positions the horizontal scroll bar. It returns without changes if any of the
        /// four stored coordinates fails the value check.
        /// </summary>
        private void SetMainScrollWidth()
        {
            PointF pfStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pfLtst = GetMainAreaValueLast(m_emPlotMode);

            if ((!clsCommonUtil.checkDoubleValueEnable(pfStart.X))
            || (!clsCommonUtil.checkDoubleValueEnable(pfStart.Y))
            || (!clsCommonUtil.checkDoubleValueEnable(pfLtst.X))
            || (!clsCommonUtil.checkDoubleValueEnable(pfLtst.Y)))
                return;

            double St = Math.Round(pfStart.X, 5);
            double Lt = Math.Round(pfLtst.X, 5);

            if (LOG_MODE_X)
            {
                // In log mode scroll units are hundredths of a decade. For example, start -1.23456
                // and last 0.5 become -123 and 50, which gives a width of 173.
                St = Math.Round(St*100, 0);
                Lt = Math.Round(Lt*100, 0);
            }

            m_dMainScrolWidth = Lt - St;

            // A reversed range would give a negative width. It is clamped to 0 because a negative
            // LargeChange is rejected by the scroll bar.
            if (m_dMainScrolWidth < 0)
                m_dMainScrolWidth = 0;

            try
            {
                // Setting Value outside Minimum..Maximum throws in WinForms. The message is shown,
                // and m_iMainScrolBeforeHoriValue keeps its old value because the assignment after
                // the failing line is skipped.
                sclhPlot.LargeChange = (int)Math.Round(m_dMainScrolWidth);
                sclhPlot.Value = GetMainScrollHorizontalValue(pfStart.X);

                m_iMainScrolBeforeHoriValue = sclhPlot.Value;
            }
            catch (Exception e)
            {
                clsCommonUtil.showMsg(e.Message, 0);
            }
        }
        /// <summary>
        /// Sizes and positions the vertical scroll bar. It returns early under the same check as
        /// SetMainScrollWidth, and Y is always scaled by 100 whatever LOG_MODE_X says.
        /// </summary>
        private void SetMainScrollHeight()
        {
            PointF pfStart = GetMainAreaValueStart(m_emPlotMode);
            PointF pfLtst = GetMainAreaValueLast(m_emPlotMode);

            if ((!clsCommonUtil.checkDoubleValueEnable(pfStart.X))
            || (!clsCommonUtil.checkDoubleValueEnable(pfStart.Y))
            || (!clsCommonUtil.checkDoubleValueEnable(pfLtst.X))
            || (!clsCommonUtil.checkDoubleValueEnable(pfLtst.Y)))
                return;

            double St = Math.Round(pfStart.Y, 5);
            double Lt = Math.Round(pfLtst.Y, 5);

            St = Math.Round(St*100, 0);
            Lt = Math.Round(Lt*100, 0);

            // Widens Maximum and Minimum to include the scaled range so the bar can cover it. For
            // example, Y from -3.2 to -1.5 becomes -320 to -150, and the height is 170.
            if (sclvPlot.Maximum < (int)Lt)
                sclvPlot.Maximum = (int)Lt;

            if (sclvPlot.Minimum > (int)St)
                sclvPlot.Minimum = (int)St;

            m_dMainScrolHeight = Lt - St;

            if (m_dMainScrolHeight < 0)
                m_dMainScrolHeight = 0;

            try
            {
                sclvPlot.LargeChange = (int)Math.Round(m_dMainScrolHeight);
                // The vertical Value is computed from the last (upper) Y through the inverted
                // mapping in GetMainScrollVarticalValue, not from St, so the top of the bar
                // corresponds to the highest Y.
                sclvPlot.Value = GetMainScrollVarticalValue(pfLtst.Y);

                m_iMainScrolBeforeVertValue = sclvPlot.Value;
            }
            catch (Exception e)
            {
                clsCommonUtil.showMsg(e.Message, 0);
            }
        }

        /// <summary>
        /// Converts a horizontal start into a scroll position. The value is rounded to 5 decimals
        /// and, in log mode, multiplied by 100, so 0.456 becomes 46 in log mode and 0 otherwise.
        /// </summary>
        private int GetMainScrollHorizontalValue(double St)
        {
            double start = Math.Round(St, 5);

            if (LOG_MODE_X)
            {
                start *= 100;
            }

            return (int)Math.Round(start, 0);
        }
        /// <summary>
        /// Maps the upper Y bound to a vertical scroll position measured downward from
        /// MAIN_ALL_VAL_Y.Max. With Max 0 and Lt -1.5, the offset is 150, added to MAIN_SCRL_MIN_Y.
        /// </summary>
        private int GetMainScrollVarticalValue(double Lt)
        {
            double dLast = Math.Round(Lt, 5);
            double dConv = MAIN_ALL_VAL_Y.Max - dLast;

            dConv *= 100;
            return (int)Math.Round(MAIN_SCRL_MIN_Y + dConv, 0);
        }

        /// <summary>
        /// Turns a vertical scroll position back into a Y value. A position 150 above
        /// MAIN_SCRL_MIN_Y gives (MAIN_SCRL_MAX_Y - 150) / 100.
        /// </summary>
        private double SetMainScrollVarticalLtValue(int scrlValue)
        {
            double dScrl = scrlValue - MAIN_SCRL_MIN_Y;

            return (MAIN_SCRL_MAX_Y - dScrl) / 100;
        }
        #endregion

        #region === 非公開メソッド ===
        /// <summary>
        /// Each BringToFront puts a control on top of its siblings, so the call order is the
        /// stacking order among controls sharing a parent. Later calls end higher, and pnlHidden
        /// ends on top. Moving a line changes which control covers another.
        /// </summary>
        private void SetCtrl_ZOrder()
        {
            tabPlot.BringToFront();
            dgvPlotFile.BringToFront();
            pnlPltScale.BringToFront();
            pnlAction.BringToFront();
            pnlInformation.BringToFront();

            grpAveCal.BringToFront();

            grpSub1.BringToFront();
            grpSub2.BringToFront();

            chtMain.BringToFront();

            sclhPlot.BringToFront();
            sclvPlot.BringToFront();
            pnlChartRange.BringToFront();

            pnlGraphDetails.BringToFront();
            pnlDummy.BringToFront();

            pnlHidden.BringToFront();
        }

        /// <summary>
        /// TabIndex orders a control only among siblings in its container, so the counter restarts
        /// at 0 for each group. Within a group, the assignment order is the Tab key order.
        /// </summary>
        private void SetTabIndex()
        {
            int iTab = 0;

            tabPlot.TabIndex = iTab++;

            // 各 設定詳細
            pnlPltScale.TabIndex = iTab++;   // 設定
            pnlInformation.TabIndex = iTab++;   // 情報
            dgvPlotFile.TabIndex = iTab++;   // 一覧
            btnChecked.TabIndex = iTab++;
            btnUnchecked.TabIndex = iTab++;
            btnLineDetails.TabIndex = iTab++;
            btnListRedraw.TabIndex = iTab++;
            btnListClear.TabIndex = iTab++;

            iTab = 0;
            chtMain.TabIndex = iTab++;
            ckbPlotLog.TabIndex = iTab++;

            iTab = 0;
            ntbExcVal.TabIndex = iTab++;
            btnExPlot.TabIndex = iTab++;
            btnExOutput.TabIndex = iTab++;
            chtExcerpt.TabIndex = iTab++;

            iTab = 0;
            btnInfoClose.TabIndex = iTab++;
        }

        /// <summary>
        /// ピクSUBの初期化
        /// </summary>
        public void InitPlot()
        {
            // Rebuilds the main chart with one fresh ChartArea. The same axis settings are applied
            // to both axes, and the lambda is used for X as well. Zooming and the chart's own
            // scroll bars are disabled because sclhPlot and sclvPlot drive the view.
            ChartArea ca = new ChartArea();

            if (chtMain.Series.Count > 0)
            {
                chtMain.Series.Clear();
            }
            if (chtMain.ChartAreas.Count > 0)
            {
                chtMain.ChartAreas.Clear();
            }

            chtMain.ChartAreas.Add(ca);

            Action<Axis> SetY = axisInfo =>
            {
                // 右下ラベルを自動的に小さく
                axisInfo.IsLabelAutoFit = true;
                axisInfo.IsLogarithmic = false;
                axisInfo.LabelAutoFitMaxFontSize = 7;
                axisInfo.LabelAutoFitMinFontSize = 6;
                axisInfo.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;

                // 軸線
                axisInfo.MajorGrid.Enabled = false;
                axisInfo.MajorGrid.Interval = 1;
                axisInfo.MajorGrid.LineColor = Color.Gray;
                axisInfo.MajorTickMark.Enabled = false;

                // 補助線
                axisInfo.MinorGrid.Enabled = false;
                axisInfo.MinorGrid.LineColor = Color.Gainsboro;
                axisInfo.MinorGrid.Interval = 0.5;
                axisInfo.MinorTickMark.Enabled = false;

                // ラベル間隔
                axisInfo.Interval = 1;

                // スクロール色
                axisInfo.ScrollBar.Enabled = false;
                axisInfo.ScrollBar.Size = 13;
                axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                axisInfo.ScrollBar.IsPositionedInside = true;
                axisInfo.ScrollBar.BackColor = Color.White;
                axisInfo.ScrollBar.ButtonColor = Color.FromArgb(70, Color.Silver);
                axisInfo.ScrollBar.LineColor = Color.Black;

                axisInfo.ScaleView.Zoomable = false;
                // NaN for Maximum, Minimum and the ScaleView values lets the chart compute them
                // automatically again after a previous plot.
                axisInfo.ScaleView.ZoomReset();

                // 初期化
                axisInfo.Maximum = double.NaN;
                axisInfo.Minimum = double.NaN;
                axisInfo.ScaleView.SmallScrollSize = double.NaN;
                axisInfo.ScaleView.Position = double.NaN;
                axisInfo.ScaleView.Size = double.NaN;
            };

            SetY(chtMain.ChartAreas[0].AxisY);
            SetY(chtMain.ChartAreas[0].AxisX);

            chtMain.ChartAreas[0].CursorX.AutoScroll = false;
            chtMain.ChartAreas[0].CursorY.AutoScroll = false;

            // InnerPlotPosition values are percentages of the chart area. The plot starts 8% from
            // the left, is 90% wide and fills 95% of the height from the top.
            chtMain.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtMain.ChartAreas[0].InnerPlotPosition.Width = 90;
            chtMain.ChartAreas[0].InnerPlotPosition.Height = 95;
            chtMain.ChartAreas[0].InnerPlotPosition.X = 8;
            chtMain.ChartAreas[0].InnerPlotPosition.Y = 0;
            chtMain.AntiAliasing = AntiAliasingStyles.None;
            chtMain.Series.Clear();
            chtMain.Legends.Clear();

            // The detail labels are cleared together with the chart, so no stale line details
            // remain for an empty plot.
            InitDetailsParam();
        }

        /// <summary>
        /// 波形抜き出しの初期化
        /// </summary>
        public void InitPlotEx()
        {
            // Rebuilds the excerpt chart. Unlike the main chart it is zoomable, shows major grid
            // lines, uses automatic label intervals and fixed 7-point labels, and lets the cursor
            // auto-scroll while user selection stays off.
            ChartArea ca = new ChartArea();

            if (chtExcerpt.Series.Count > 0)
            {
                chtExcerpt.Series.Clear();
            }
            if (chtExcerpt.ChartAreas.Count > 0)
            {
                chtExcerpt.ChartAreas.Clear();
            }

            chtExcerpt.ChartAreas.Add(ca);

            Action<Axis> SetY = axisInfo =>
            {
                // 右下ラベルを自動的に小さく
                axisInfo.IsLabelAutoFit = true;
                axisInfo.IsLogarithmic = false;
                axisInfo.LabelAutoFitMaxFontSize = 7;
                axisInfo.LabelAutoFitMinFontSize = 7;
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;

                // 軸線
                axisInfo.MajorGrid.Enabled = true;

                // 補助線
                axisInfo.MinorGrid.Enabled = false;

                // ラベル間隔
                axisInfo.Interval = double.NaN;

                // スクロール
                axisInfo.ScrollBar.Size = 13;
                axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                axisInfo.ScrollBar.IsPositionedInside = true;
                axisInfo.ScrollBar.BackColor = Color.White;
                axisInfo.ScrollBar.ButtonColor = Color.FromArgb(70, Color.Silver);
                axisInfo.ScrollBar.LineColor = Color.Black;

                axisInfo.ScaleView.Zoomable = true;
                axisInfo.ScaleView.ZoomReset();

                // 初期化
                axisInfo.Maximum = double.NaN;
                axisInfo.Minimum = double.NaN;
                axisInfo.ScaleView.SmallScrollSize = double.NaN;
                axisInfo.ScaleView.Position = double.NaN;
                axisInfo.ScaleView.Size = double.NaN;
            };

            SetY(chtExcerpt.ChartAreas[0].AxisY);
            SetY(chtExcerpt.ChartAreas[0].AxisX);

            // 右下ラベルを自動的に小さく
            chtExcerpt.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;

            chtExcerpt.ChartAreas[0].AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;

            chtExcerpt.ChartAreas[0].CursorX.AutoScroll = true;
            chtExcerpt.ChartAreas[0].CursorY.AutoScroll = true;

            chtExcerpt.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            chtExcerpt.ChartAreas[0].CursorY.IsUserSelectionEnabled = false;

            chtExcerpt.ChartAreas[0].InnerPlotPosition.Auto = false;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Width = 85;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Height = 90;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.X = 10;
            chtExcerpt.ChartAreas[0].InnerPlotPosition.Y = 3;

            chtExcerpt.ChartAreas[0].AxisX.Interval = double.NaN;
            chtExcerpt.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;

            chtExcerpt.AntiAliasing = AntiAliasingStyles.None;
            chtExcerpt.Series.Clear();
            chtExcerpt.Legends.Clear();
        }

        /// <summary>
        /// Puts the details panel in its closed state. m_bGraphDetailsOpen is set false,
        /// m_iOpenCloseAnimationNow is set to -1, pnlDummy is shrunk to 1x1 and hidden, and the
        /// grid selection is cleared so no row appears selected.
        /// </summary>
        private void InitGraphDetails()
        {
            pnlGraphDetails.Visible = false;
            pnlDummy.Visible = false;

            m_bGraphDetailsOpen = false;
            m_iOpenCloseAnimationNow = -1;

            pnlDummy.Width = 1;
            pnlDummy.Height = 1;

            dgvPlotFile.CurrentCell = null;
            dgvPlotFile.ClearSelection();
        }

        /// <summary>
        /// Clears the stored plot data of the current mode only. Average and Subtract each clear
        /// their main and excerpt collections and zero their excerpt value, and any other mode does
        /// nothing.
        /// </summary>
        public void InitPlotData()
        {
            switch (m_emPlotMode)
            {
                case emPlotMode.Average:
                    InitPlotAveData();
                    break;

                case emPlotMode.Subtract:
                    InitPlotSubData();
                    break;

                default:
                    break;
            }
        }

        private void InitPlotAveData()
        {
            PLOT_MAIN_AVE.Clear();
            PLOT_EX_AVE.Clear();
            m_dPlotAveExcerpt = 0.0;
        }

        private void InitPlotSubData()
        {
            PLOT_MAIN_SUB.Clear();
            PLOT_EX_SUB.Clear();
            m_dPlotSubExcerpt = 0.0;
        }

        /// <summary>
        /// Resets every details label to DEF_STR and every numeric label to 0.0. It also restores
        /// the excerpt header to "---:" with lblExX realigned 5 pixels after it, and hides the
        /// color line placed one pixel above lblColor.
        /// </summary>
        private void InitDetailsParam()
        {
            lblSet1col.Text = DEF_STR;
            lblSet2col.Text = DEF_STR;
            lblSetCenter.Text = DEF_STR;
            lblSetDate.Text = DEF_STR;
            lblSetDistance.Text = DEF_STR;
            lblSetFile.Text = DEF_STR;
            lblSetTilts.Text = DEF_STR;
            lblSetWL.Text = DEF_STR;
            lblCellFile.Text = DEF_STR;
            lblBackFile.Text = DEF_STR;
            lblSmpFile.Text = DEF_STR;
            lbl_SetDouble(lblPhi, 0.0, "", true);
            lbl_SetDouble(lblPsv, 0.0, "", true);
            lbl_SetDouble(lblConversionFactor, 0.0, "", true);   // NON
            lbl_SetDouble(lblCellMulti, 0.0, "", true);   // NON
            lbl_SetDouble(lblBackMulti, 0.0, "", true);   // NON
            lbl_SetDouble(lblSmpMulti, 0.0, "", true);   // NON
            lbl_SetDouble(lblSmpConc, 0.0, "", true);   // NON
            lblFileName.Text = DEF_STR;
            lblFileNum.Text = DEF_STR;
            lblAveFiles.Text = DEF_STR;
            lblExId.Text = DEF_STR;
            lblExName.Text = DEF_STR;
            lblExFile.Text = DEF_STR;

            lblExX.Text = DEF_STR;
            lblExY.Text = DEF_STR;

            lblExXHead.Text = "---:";
            lblExX.Left = (lblExXHead.Left + lblExXHead.Width) + 5;

            // A new Font object is created on each call and assigned to lblColor.
            Font ft = new Font("MS UI Gothic", 9, FontStyle.Regular);
            lblColor.Font = ft;
            lblColor.Text = DEF_STR;
            pbxColorLine.Left = lblColor.Left;
            pbxColorLine.Top = lblColor.Top - 1;
            pbxColorLine.Visible = false;
        }


        /// <summary>
        /// Clears the line details like InitDetailsParam. It leaves lblSet1col, lblFileName and the
        /// excerpt labels as they are, and also hides pnlSubtract.
        /// </summary>
        private void ResetParam()
        {
            lblSet2col.Text = DEF_STR;
            lblSetCenter.Text = DEF_STR;
            lblSetDate.Text = DEF_STR;
            lblSetDistance.Text = DEF_STR;
            lblSetFile.Text = DEF_STR;
            lblSetTilts.Text = DEF_STR;
            lblSetWL.Text = DEF_STR;
            lblCellFile.Text = DEF_STR;
            lblBackFile.Text = DEF_STR;
            lblSmpFile.Text = DEF_STR;
            lbl_SetDouble(lblPhi, 0.0, "", true);
            lbl_SetDouble(lblPsv, 0.0, "", true);
            lbl_SetDouble(lblConversionFactor, 0.0, "", true);   // NON
            lbl_SetDouble(lblCellMulti, 0.0, "", true);   // NON
            lbl_SetDouble(lblBackMulti, 0.0, "", true);   // NON
            lbl_SetDouble(lblSmpConc, 0.0, "", true);   // NON
            lbl_SetDouble(lblSmpMulti, 0.0, "", true);   // NON
            lblFileNum.Text = DEF_STR;
            lblAveFiles.Text = DEF_STR;
            Font ft = new Font("MS UI Gothic", 9, FontStyle.Regular);
            lblColor.Font = ft;
            lblColor.Text = DEF_STR;
            pbxColorLine.Visible = false;
            pnlSubtract.Visible = false;
        }

        /// <summary>
        /// Clears only the labels of the selected excerpt point; the header and first-column
        /// caption are kept.
        /// </summary>
        private void InitExPointDetails()
        {
            lblExId.Text = DEF_STR;
            lblExName.Text = DEF_STR;
            lblExFile.Text = DEF_STR;

            lblExX.Text = DEF_STR;
            lblExY.Text = DEF_STR;
        }

        /// <summary>
        /// Subscribes all handlers. Each call adds another subscription, so it must run only once
        /// per control, or every handler fires repeatedly. btnChecked and btnUnchecked share one
        /// handler.
        /// </summary>
        private void InitEvent()
        {
            // クリア・再描画
            btnListClear.Click += btnListClear_Click;
            btnInfoClose.Click += btnInfoClose_Click;
            btnListRedraw.Click += btnListRedraw_Click;

            // 波形抜き出し
            btnExOutput.Click += btnExOutput_Click;
            btnExPlot.Click += btnExPlot_Click;

            // 線データ詳細
            btnDetClose.Click += btnDetClose_Click;
            btnDetClose.MouseEnter += btnDetClose_MouseEnter;
            btnLineDetails.Click += btnLineDetails_Click;

            btnUnchecked.Click += btnChecked_Click;
            btnChecked.Click += btnChecked_Click;

            tabPlot.SelectedIndexChanged += tabPlot_SelectedIndexChanged;

            sclvPlot.Scroll += sclvPlot_Scroll;
            sclhPlot.Scroll += sclhPlot_Scroll;
            ckbPlotLog.CheckedChanged += ckbPlotLog_CheckedChanged;

            // メイン
            // 描画処理(自動イべント)
            chtMain.Paint += chtMain_Paint;

            // マウスキャプチャ(自動イベント)
            chtMain.MouseCaptureChanged += chtMain_MouseCaptureChanged;
            // クリック
            chtMain.MouseClick += chtMain_MouseClick;
            // 押下
            chtMain.MouseDown += chtMain_MouseDown;
            // 移動
            chtMain.MouseMove += chtMain_MouseMove;
            // 上げる
            chtMain.MouseUp += chtMain_MouseUp;
            // ホイール
            chtMain.MouseWheel += chtMain_MouseWheel;

            // ex チャート
            chtExcerpt.MouseWheel += chtExcerpt_MouseWheel;
            chtExcerpt.MouseClick += chtExcerpt_MouseClick;
            chtExcerpt.MouseMove += chtExcerpt_MouseMove;

            // 数値コントロール
            ntbExcVal.Enter += clsGuiUtil.control_Enter;
            ntbExcVal.Leave += clsGuiUtil.ntb_Leave;

            // dgv
            dgvPlotFile.CellValueChanged += dgvPlotFile_CellValueChanged;
            dgvPlotFile.CurrentCellDirtyStateChanged += dgvPlotFile_CurrentCellDirtyStateChanged;
            dgvPlotFile.RowEnter += dgvPlotFile_RowEnter;
            dgvPlotFile.DragDrop += dgvPlotFile_DragDrop;
            dgvPlotFile.DragEnter += clsGuiUtil.dgv_DragEnter;
            dgvPlotFile.MouseUp += dgvPlotFile_MouseUp;

            // 詳細エリア
            // マウスキャプチャ(自動イベント)
            pnlGraphDetails.MouseCaptureChanged += pnlGraphDetails_MouseCaptureChanged;
            // 押下
            pnlGraphDetails.MouseDown += pnlGraphDetails_MouseDown;
            pnlGraphDetails.MouseEnter += pnlGraphDetails_MouseEnter;
            // 移動
            pnlGraphDetails.MouseMove += pnlGraphDetails_MouseMove;
            // 上げる
            pnlGraphDetails.MouseUp += pnlGraphDetails_MouseUp;

            // 拡大エリア
            // 押下
            pnlPltScale.MouseDown += pnlPltScale_MouseDown;

            // アニメーションタイマ
            tmOpenClose.Tick += tmOpenClose_Tick;
        }

        /// <summary>
        /// Sets the stored horizontal and vertical areas to zero width at 0.0 and then
        /// reinitialises the scroll bars.
        /// </summary>
        private void InitMainAreaValue()
        {
            SetMainAreaValueHorizontal(0.0, 0.0);
            SetMainAreaValueVartical(0.0, 0.0);

            InitMainScroll();
        }

        /// <summary>
        /// Zeroes the stored Y range of the excerpt view area.
        /// </summary>
        private void ResetShowExArea()
        {
            // Y値
            EXCERPT_SCL_AREA_VL_ST = 0.0;
            EXCERPT_SCL_AREA_VL_LT = 0.0;
        }

        /// <summary>
        /// Resets both mouse capture points to (0,0).
        /// </summary>
        private void ResetMainMsCapVal()
        {
            MS_CAP_1 = new PointF();
            MS_CAP_2 = new PointF();
        }

        /// <summary>
        /// Rounds an axis value before display. The number of decimals is |floor(min) - 3| of that
        /// axis's whole range, and non-log X uses 0. For example, a Y minimum of -4.2 gives |-5 -
        /// 3| = 8 decimals, and a minimum of 2.5 gives |2 - 3| = 1.
        /// </summary>
        private string GetStrMainPlotValue(bool flgX, double value)
        {
            // 軸スケール
            double scale = 0.0;

            // 丸めた値
            double round = 0.0;

            if (flgX)
            {
                if (LOG_MODE_X)
                {
                    scale = Math.Abs(Math.Floor(MAIN_ALL_VAL_X.Min) - 3);
                }
            }
            else
            {
                scale = Math.Abs(Math.Floor(MAIN_ALL_VAL_Y.Min) - 3);
            }

            round = Math.Round(value * Math.Pow(10, scale)) / Math.Pow(10, scale);

            return GetScaleStr(round, false);
        }

        /// <summary>
        /// Picks a display format from the decimal magnitude of the value, after converting from an
        /// exponent when bLog is true. A value of 0 or below keeps iScale 0.
        /// </summary>
        private string GetScaleStr(double dValue, bool bLog)
        {
            int iScale = 0;
            string strFormat = "";

            if (bLog)
            {
                dValue = Math.Pow(10, dValue);
            }

            // 数値のスケールを得る
            if (dValue > 0)
            {
                // For example, 123.4 gives iScale 2 and 0.004 gives iScale -3.
                iScale = (int)Math.Floor(Math.Log10(dValue));
            }

            // フォーマットを決める
            // 指数表示
            if (iScale < -5)
            {
                strFormat = "G6";
            }
                // 指数は通常表示
            else if (iScale >= -5 && iScale < 0)
            {
                strFormat = clsCommonUtil.getFormatToString(6);
            }
                // 指数に合わせて桁数を変える
            else if (iScale >= 0
            && iScale < 5)
            {
                // The digit count shrinks as the magnitude grows: 123.4 (iScale 2) gets 6 - 2 = 4,
                // and 5.0 gets 6.
                strFormat = clsCommonUtil.getFormatToString(6 - iScale);
            }
            else if (iScale > 5)
            {
                strFormat = clsCommonUtil.getFormatToString(6);
            }

            return dValue.ToString(strFormat);
        }
        /// <summary>
        /// 詳細の表示・非表示
        /// </summary>
        private void ShowGraphDetails(bool bOpen)
        {
            // The close button is enabled only while the panel is shown, and the line-details
            // button only while it is hidden.
            pnlGraphDetails.Visible = bOpen;
            btnDetClose.Enabled = bOpen;
            btnLineDetails_SetEnabled(!bOpen);
        }
        #endregion
    }
}
