/*
 * Sets up the analysis plot form: it wires control and menu events, takes in the frame settings
 * and file list, styles the chart, works out the value range to show and applies it to the axes.
 * SetData stores a clone of the frame info, sets the title and the mode-dependent menus, and
 * enters any listed files while the controls are disabled. Load (after a modal selection step in
 * N_Kratky mode) draws the series inside a chart update bracket and picks the show range. That
 * range comes either from configured Guinier limits plus a Y scan over m_arrAnalysisList, or from
 * PLT_ALL_VAL_MIN/MAX. It is stored through Set_PLT_SHOW_VAL before SetScaleArea, which reads
 * PLT_SHOW_VAL_MIN/MAX, applies it to the axes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmAnaPlt : Form
    {
        //******************************************************
        // メッセージ
        //******************************************************

        private void InitEvent()
        {
            // Every line adds a handler rather than replacing one, so InitEvent must run once per
            // form instance; a second call would make each event run its handler twice.
            chtMain.MouseWheel += new MouseEventHandler(chtMain_MouseWheel);

            spcnBkHorizontal.Panel1.Resize += new EventHandler(spcnBkHorizontal_Panel1_Resize);
            spcnBkHorizontal.Panel2.Resize += new EventHandler(spcnBkHorizontal_Panel2_Resize);

            ckbLogPlot.CheckedChanged += new EventHandler(ckbLogPlot_CheckedChanged);

            chtMain.Paint += new PaintEventHandler(chtMain_Paint);
            chtMain.MouseClick += new MouseEventHandler(chtMain_MouseClick);
            chtMain.MouseCaptureChanged += new EventHandler(chtMain_MouseCaptureChanged);
            chtMain.MouseDown += new MouseEventHandler(chtMain_MouseDown);
            chtMain.MouseEnter += new EventHandler(chtMain_MouseEnter);
            chtMain.MouseLeave += new EventHandler(chtMain_MouseLeave);
            chtMain.MouseMove += new MouseEventHandler(chtMain_MouseMove);
            chtMain.MouseUp += new MouseEventHandler(chtMain_MouseUp);
            chtMain.Resize += new EventHandler(chtMain_Resize);

            btnAnaHideR.Click += new EventHandler(btnAnaHideR_Click);
            btnListDelete.Click += new EventHandler(btnListDelete_Click);
            btnUnChecked.Click += new EventHandler(btnUnChecked_Click);
            btnChecked.Click += new EventHandler(btnChecked_Click);
            btnChtDraw.Click += new EventHandler(btnChtDraw_Click);

            dgPltFileList.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgPltFileList_CellBeginEdit);
            dgPltFileList.CellContentClick += new DataGridViewCellEventHandler(dgPltFileList_CellContentClick);
            dgPltFileList.CellEndEdit += new DataGridViewCellEventHandler(dgPltFileList_CellEndEdit);
            dgPltFileList.CellFormatting += new DataGridViewCellFormattingEventHandler(dgPltFileList_CellFormatting);
            dgPltFileList.CellParsing += new DataGridViewCellParsingEventHandler(dgPltFileList_CellParsing);
            dgPltFileList.CellValueChanged += new DataGridViewCellEventHandler(dgPltFileList_CellValueChanged);
            dgPltFileList.CurrentCellDirtyStateChanged += new EventHandler(dgPltFileList_CurrentCellDirtyStateChanged);
            dgPltFileList.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgPltFileList_EditingControlShowing);
            dgPltFileList.SelectionChanged += new EventHandler(dgPltFileList_SelectionChanged);
            dgPltFileList.DragDrop += new DragEventHandler(dgPltFileList_DragDrop);
            // DragEnter goes to the shared clsGuiUtil.control_DragEnter handler, while the drop
            // itself is handled by this form's own dgPltFileList_DragDrop.
            dgPltFileList.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            dgPltFileList.MouseClick  += new MouseEventHandler(dgPltFileList_MouseClick);
            dgPltFileList.PreviewKeyDown += new PreviewKeyDownEventHandler(dgPltFileList_PreviewKeyDown);
            
            sbvGuiResult.Scroll += new ScrollEventHandler(sbvGuiResult_Scroll);
            sbhGuiResult.Scroll += new ScrollEventHandler(sbhGuiResult_Scroll);

            pnlGuiRes_0.Resize += new EventHandler(pnlGuiRes_0_Resize);

            pnlMsCap.MouseDown += new MouseEventHandler(pnlMsCap_MouseDown);

            inputDatFileToolStripMenuItem.Click      += new EventHandler(inputDatFileToolStripMenuItem_Click);
            outputFileToolStripMenuItem.Click        += new EventHandler(outputFileToolStripMenuItem_Click);
            outputResultDataToolStripMenuItem.Click  += new EventHandler(outputResultDataToolStripMenuItem_Click);
            captureImageToolStripMenuItem.Click      += new EventHandler(captureImageToolStripMenuItem_Click);
            closeToolStripMenuItem.Click             += new EventHandler(closeToolStripMenuItem_Click);
            scaleToolStripMenuItem.Click             += new EventHandler(scaleToolStripMenuItem_Click);
            cNormToolStripMenuItem.Click             += new EventHandler(cNormToolStripMenuItem_Click);
            resetToolStripMenuItem.Click             += new EventHandler(resetToolStripMenuItem_Click);
            manualToolStripMenuItem.Click            += new EventHandler(manualToolStripMenuItem_Click);
            autoautorgToolStripMenuItem.Click        += new EventHandler(autoautorgToolStripMenuItem_Click);
            allAutoautorgToolStripMenuItem.Click     += new EventHandler(allAutoautorgToolStripMenuItem_Click);
            // These two main-menu items are routed to the cntMn handlers, the same ones the
            // context-menu items below use, so both menus run identical code for these actions.
            AutorgkekToolStripMenuItem.Click         += new EventHandler(cntMnAutoautorgkekToolStripMenuItem_Click);
            AllAutoautorgkekToolStripMenuItem.Click  += new EventHandler(cntMnAllAutoautorgkekToolStripMenuItem_Click);
            rangeSpecificationToolStripMenuItem.Click+= new EventHandler(rangeSpecificationToolStripMenuItem_Click);
            tmMemory.Tick                            += new EventHandler(tmMemory_Tick);
            // The context-menu items reuse the main-menu handlers, so a change to any of these
            // handlers affects both menus.
            cntMnManualToolStripMenuItem.Click       += new EventHandler(manualToolStripMenuItem_Click);
            cntMnAutoToolStripMenuItem.Click         += new EventHandler(autoautorgToolStripMenuItem_Click);
            cntMnAllAutoautorgToolStripMenuItem.Click+= new EventHandler(allAutoautorgToolStripMenuItem_Click);
            cntMnAutoautorgkekToolStripMenuItem.Click+= new EventHandler(cntMnAutoautorgkekToolStripMenuItem_Click);
            cntMnAllAutoautorgkekToolStripMenuItem.Click += new EventHandler(cntMnAllAutoautorgkekToolStripMenuItem_Click);

            FormClosed += new FormClosedEventHandler(fmAnaPlt_FormClosed);
            Shown += new EventHandler(fmAnaPlt_Shown);
            ResizeBegin += new EventHandler(fmAnaPlt_ResizeBegin);
            ResizeEnd += new EventHandler(fmAnaPlt_ResizeEnd);

        }

        /// <summary>
        /// Keeps the result of cFrm.Clone() rather than the caller's object and forces its state to
        /// None, so this form's state starts from None whatever state cFrm carried.
        /// </summary>
        public void SetData(clsAnaFrmInfo cFrm)
        {
            m_cAnaFrmData = cFrm.Clone();
            m_cAnaFrmData.emState = emStdState.None;
            // The prefix comes from cFrm itself; for example, if GetClassName returned "Guinier"
            // and sName were "S1", the base title would be "[Guinier] S1".
            m_sFormTitle = "[" + CLS_ANAPLT.GetClassName(cFrm.emClass, false) + "] " + cFrm.sName;

            // InitClass runs before the title is set and before any file is entered, so placement
            // and the mode-dependent menu items are ready when the file list loads.
            fmAnaPlt_InitClass(cFrm.emClass);
            fmAnaPlt_SetTitle();

            // Files are entered only when the clone lists any; the buttons and log checkbox stay
            // disabled during EntryAnaFileList and GetChartLabel and are re-enabled afterwards, so
            // no click can start work on a half-loaded list.
            if (m_cAnaFrmData.arrFile.Count > 0)
            {
                SetCtrl_Enabled(false);
                EntryAnaFileList(m_cAnaFrmData.arrFile.ToArray());
                this.GetChartLabel();
                SetCtrl_Enabled(true);
            }
            return;
        }

        /// <summary>
        /// Builds the title from m_sFormTitle plus " / " and the state name only when that name is
        /// non-empty, then appends " - DEBUG Mode" when m_bDebug is set. Since SetData stores None
        /// as the state, the suffix there depends on what GetStateNameStandard returns for None.
        /// </summary>
        private void fmAnaPlt_SetTitle()
        {
            string sTitle = m_sFormTitle;

            string sStateTitle = CLS_ANAPLT.GetStateNameStandard(m_cAnaFrmData.emState);
            if (sStateTitle.Length > 0)
            {
                sTitle += " / " + sStateTitle;
            }

            this.Text = sTitle;
            if (m_bDebug)
            {
                this.Text += " - DEBUG Mode";
            }

            return;
        }

        /// <summary>
        /// Only Guinier and N_Kratky enable the Guinier analysis and result-output menu items;
        /// every other mode disables both. InitPlacement is called for each mode regardless.
        /// </summary>
        private void fmAnaPlt_InitClass(emAnaPltMode emMode)
        {
            bool bEnable = false;

            if ( emMode.Equals(emAnaPltMode.Guinier)
              || emMode.Equals(emAnaPltMode.N_Kratky))
            {
                bEnable = true;
            }
            this.InitPlacement(emMode);

            guinierAnalysisToolStripMenuItem.Enabled = bEnable;
            outputResultDataToolStripMenuItem.Enabled = bEnable;
        }

        /// <summary>
        /// 部品のZオーダーを設定
        /// </summary>
        private void SetCtrl_ZOrder()
        {
            // チラつき防止
            this.chtMain.BringToFront();
            // Each BringToFront lifts its control above its siblings, so the call order sets the
            // stacking: the later a control is brought forward, the higher it ends, leaving
            // pnlMsCap on top and chtMain beneath the others that share its parent.
            this.pnlAction.BringToFront();

            this.ckbLogPlot.BringToFront();
            this.btnAnaHideR.BringToFront();
            this.dgPltFileList.BringToFront();

            this.btnChecked.BringToFront();
            this.btnUnChecked.BringToFront();
            this.btnChtDraw.BringToFront();
            this.btnListDelete.BringToFront();

            this.sttAnalysis.BringToFront();
            this.pnlMsCap.BringToFront();
        }
        /// <summary>
        /// 部品のTabOrderを設定
        /// </summary>
        private void SetCtrl_TabIndex()
        {
            // The counter restarts at 0 for each group, giving btnAnaHideR 0, ckbLogPlot 1,
            // chtMain 2, and dgPltFileList 0 up to btnChtDraw 4. TabIndex only orders controls
            // within one parent, so the repeated zeros give a sensible order only when each group
            // sits in its own container.
            int iIndex = 0;
            this.spcnBkHorizontal.TabIndex = iIndex++;

            iIndex = 0;
            this.btnAnaHideR.TabIndex = iIndex++;
            this.ckbLogPlot.TabIndex = iIndex++;
            this.chtMain.TabIndex = iIndex++;

            iIndex = 0;
            this.dgPltFileList.TabIndex = iIndex++;
            this.btnChecked.TabIndex = iIndex++;
            this.btnUnChecked.TabIndex = iIndex++;
            this.btnListDelete.TabIndex = iIndex++;
            this.btnChtDraw.TabIndex = iIndex++;
        }

        /// <summary>
        /// コントロールの有効/無効を設定
        /// </summary>
        /// <param name="bEnable"> True: 有効, False: 無効 </param>
        private void SetCtrl_Enabled(bool bEnable)
        {
            this.btnAnaHideR.Enabled = bEnable;
            this.btnChecked.Enabled = bEnable;
            this.btnChtDraw.Enabled = bEnable;
            this.btnListDelete.Enabled = bEnable;
            this.btnUnChecked.Enabled = bEnable;

            // The log checkbox is touched only while visible; a hidden checkbox keeps whatever
            // Enabled value it already had.
            if (this.ckbLogPlot.Visible == true)
            {
                this.ckbLogPlot.Enabled = bEnable;
            }
        }

        /// <summary>
        /// チャートを初期化する。
        /// </summary>
        private void InitChart()
        {
            // Replaces every chart area with one fresh ChartArea, so all later code that indexes
            // ChartAreas[0] works on this one.
            ChartArea ChtArea = new ChartArea();

            // Chart 初期化
            //  ChartArea
            this.chtMain.ChartAreas.Clear();
            this.chtMain.ChartAreas.Add(ChtArea);

            // Applies the same label, grid, tick, scroll bar and view settings to an axis; it runs
            // for Y and then X below, so both axes start out identical.
            Action<Axis> initAxisInfo = (axisInfo) =>
                {
                    axisInfo.IsLabelAutoFit = true;
                    axisInfo.LabelAutoFitMaxFontSize = 15;
                    axisInfo.LabelAutoFitMinFontSize = 12;
                    axisInfo.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;
                    // A new Font object is created for the labels, and another for the title, on
                    // each call of the lambda.
                    axisInfo.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular); ;
                    axisInfo.LabelStyle.ForeColor = this.ForeColor;
                    axisInfo.TitleForeColor = this.ForeColor;
                    axisInfo.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular); ;
                    
                    // LineColor 設定
                    axisInfo.MajorGrid.Enabled   = false;
                    // Grid and tick colours are set while grids and ticks are disabled, so
                    // switching them on later needs no colour setting.
                    axisInfo.MajorGrid.LineColor = Color.Silver;
                    axisInfo.MajorTickMark.Enabled = false;

                    axisInfo.MinorGrid.Enabled   = false;
                    axisInfo.MinorGrid.LineColor = Color.Gainsboro;
                    axisInfo.MinorTickMark.Enabled = false;

                    // 目盛の間隔設定
                    axisInfo.Interval = 1;

                    //X軸標準目盛のスクロールバー
                    axisInfo.ScrollBar.Enabled = false;
                    // The axis scroll bar is styled but left disabled; these values only show if
                    // ScrollBar.Enabled is turned on.
                    axisInfo.ScrollBar.Size = 13;
                    axisInfo.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
                    axisInfo.ScrollBar.IsPositionedInside = true;
                    axisInfo.ScrollBar.BackColor = System.Drawing.Color.White;          // 外側
                    axisInfo.ScrollBar.ButtonColor = System.Drawing.Color.FromArgb(70, System.Drawing.Color.Silver);   // バー
                    axisInfo.ScrollBar.LineColor = Color.Black;

                    // 目盛の間隔を見やすくする？
                    axisInfo.ScaleView.Zoomable = false;
                    // Zooming is turned off and any existing zoom state is reset.
                    axisInfo.ScaleView.ZoomReset();

                    // スクロールバーを⾮表⽰に
                    axisInfo.Maximum = double.NaN;
                    // NaN Minimum and Maximum let the chart scale the axis automatically until
                    // SetScaleArea writes explicit limits; the NaN scale-view values below
                    // likewise leave the view showing the whole axis.
                    axisInfo.Minimum = double.NaN;

                    // スモールスクロールサイズ
                    axisInfo.ScaleView.SmallScrollSize = double.NaN;
                    // 軸の表示開始位置
                    axisInfo.ScaleView.Position = double.NaN;
                    // 軸の表示サイズ
                    axisInfo.ScaleView.Size = double.NaN;
                };

            // 基準軸設定
            initAxisInfo(this.chtMain.ChartAreas[0].AxisY);
            initAxisInfo(this.chtMain.ChartAreas[0].AxisX);

            //X軸の値標準のスクロールバー
            this.chtMain.ChartAreas[0].CursorX.AutoScroll = false;
            //Y軸の値標準のスクロールバー
            this.chtMain.ChartAreas[0].CursorY.AutoScroll = false;

            //プロットエリア
            this.chtMain.ChartAreas[0].InnerPlotPosition.Auto = true;

            //目盛の間隔
            this.chtMain.ChartAreas[0].AxisX.MajorGrid.Interval = double.NaN;
            // NaN grid intervals make the grid lines follow the axis interval instead of a
            // separate spacing.
            this.chtMain.ChartAreas[0].AxisX.MinorGrid.Interval = double.NaN;
            this.chtMain.ChartAreas[0].AxisY.MajorGrid.Interval = double.NaN;
            this.chtMain.ChartAreas[0].AxisY.MinorGrid.Interval = double.NaN;

            // アンチエイリアス
            this.chtMain.AntiAliasing = AntiAliasingStyles.None;

            // データ削除
            this.chtMain.Series.Clear();
            // Series and legends are removed, so the chart stays empty until DrawPlot adds series.
            this.chtMain.Legends.Clear();
        }

        /// <summary>
        /// 統計情報ラベルの X軸範囲(Q2)のテキストを設定
        /// </summary>
        /// <param name="text">PLT.HRNG</param>
        private void lblGuiRes_HRng_SetText(string text)
        {
            // Fills three Q² labels and three Q labels from one text. With empty text all six show
            // DEF_STR; otherwise the Q² labels show the text and the Q labels show it with every
            // "^2" removed, e.g. "A^2" becomes "A". The text must not be null, since its Length is
            // read first.
            string strQ2 = DEF_STR;
            string strQ = DEF_STR;

            if (text.Length > 0)
            {
                strQ2 = text;
                strQ = text.Replace("^2","");
            }
            this.lblGuiRes_HRngQ2_0.Text = strQ2;
            this.lblGuiRes_HRngQ2_1.Text = strQ2;
            this.lblGuiRes_HRngQ2_2.Text = strQ2;

            this.lblGuiRes_HRngQ_0.Text = strQ;
            this.lblGuiRes_HRngQ_1.Text = strQ;
            this.lblGuiRes_HRngQ_2.Text = strQ;
        }

        /// <summary>
        /// プロットを描画する。
        /// </summary>
        public void Load()
        {
            // In N_Kratky mode a modal selection dialog runs first; any result but OK closes the
            // form and returns without drawing, and on OK a false result from SetNKratkyAutorg
            // also closes it.
            if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.N_Kratky))
            {
                bool bErr = false;
                // X = v * Rg / I(0) 指定時
                fmAnaAutorgSelection cFrm = new fmAnaAutorgSelection(CLS_SETUP);

                // Modalで表示
                if (cFrm.ShowDialog() != DialogResult.OK)
                {
                    bErr = true;
                }
                // AutorgExe is read before Dispose, while the dialog object is still usable; it is
                // stored even when the dialog was cancelled, though Load then closes the form.
                this._emNkratkyAutorg = cFrm.AutorgExe;

                cFrm.Dispose();
                cFrm = null;

                if (bErr == true)
                {
                    this.Close();
                    return;
                }

                if (SetNKratkyAutorg(_emNkratkyAutorg) == false)
                {
                    // 失敗した場合は、Formを閉じる
                    this.Close();
                    return;
                }
            }

            // 解析中 表示ラベル
            this.pnlAction_Show(true, 1);

            // 統計情報 グラフ表示設定ラベル
            this.pnlGuiResult_Load();

            // Pairs with EndUpdate after SetScaleArea; drawing, range calculation and axis setup
            // all happen inside this bracket, so an early return added between them would leave it
            // open.
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
            
            // プロットデータ描画（ポイントデータ描画）
            DrawPlot();

            // Guinierグラフ線 描画
            DrawGuinierLine();

            // The show corners start as (0,0) and are overwritten on every branch below.
            PointF ptfMinVal = new PointF();
            PointF ptfMaxVal = new PointF();

            // Only Guinier mode uses configured limits, and only when the first analysis entry's
            // output type is 0 to 3; that entry is read directly, so m_arrAnalysisList must hold
            // at least one item here. Other output types and other modes fall back to
            // PLT_ALL_VAL_MIN/MAX.
            if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier))
            {
                // 統計情報に出力されているRgやI(0)が正しい値になるよう
                // Guinier出力を取り出す
                int iGuinierOutputType = CLS_ANAPLT.GetOutputType(this.m_arrAnalysisList[0].sOutputType);

                ptfMinVal = new PointF();
                ptfMaxVal = new PointF();
                
                //エリア設定
                if ((0 <= iGuinierOutputType)
                 && (4 > iGuinierOutputType))
                {
                    // 統計情報と等しい範囲にするため、
                    // ↓を上記設定の時間軸にしてこの関数を使い、最大最小値を求める
                    // 解析外でUDした値は考慮しない
                    double dblScaleMin = 0d;
                    double dblScaleMax = 0d;

                    double dMin = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMin;
                    double dMax = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GuinierViewMax;

                    // Both configured limits at zero count as unset and give the X range 0 to
                    // 0.005; any other pair is used as given, without checking that min is below
                    // max.
                    if ((dMin == 0d) && (dMax == 0d))
                    {
                        dMax = 0.005;
                    }

                    // Type 0 uses the limits directly, type 1 passes them through convNmToA, type
                    // 2 through convSToQ, and type 3 through convSToQ and then convNmToA.
                    switch (iGuinierOutputType)
                    {
                        case 0:
                            ptfMinVal.X = (float)dMin;
                            ptfMaxVal.X = (float)dMax;
                            break;
                        case 1:
                            dblScaleMin = clsImgAggrPrj.clsCommonUtil.convNmToA(dMin);
                            dblScaleMax = clsImgAggrPrj.clsCommonUtil.convNmToA(dMax);
                            ptfMinVal.X = (float)dblScaleMin;
                            ptfMaxVal.X = (float)dblScaleMax;
                            break;
                        case 2:
                            dblScaleMin = clsImgAggrPrj.clsCommonUtil.convSToQ(dMin);
                            dblScaleMax = clsImgAggrPrj.clsCommonUtil.convSToQ(dMax);
                            ptfMinVal.X = (float)dblScaleMin;
                            ptfMaxVal.X = (float)dblScaleMax;
                            break;
                        case 3:
                            dblScaleMin = clsImgAggrPrj.clsCommonUtil.convSToQ(dMin);
                            dblScaleMax = clsImgAggrPrj.clsCommonUtil.convSToQ(dMax);
                            dblScaleMin = clsImgAggrPrj.clsCommonUtil.convNmToA(dblScaleMin);
                            dblScaleMax = clsImgAggrPrj.clsCommonUtil.convNmToA(dblScaleMax);
                            ptfMinVal.X = (float)dblScaleMin;
                            ptfMaxVal.X = (float)dblScaleMax;
                            break;
                    }

                    // The Y range starts as NaN and GetRangeYtoXforGuinier replaces it with the
                    // lowest and highest dLnI among points whose dFirstSq lies in cRngX; if no
                    // point of any file falls in that band, both Y limits stay NaN.
                    clsImgAggrPrj.clsDblRange cRngX = new clsImgAggrPrj.clsDblRange((double)ptfMinVal.X, (double)ptfMaxVal.X);
                    clsImgAggrPrj.clsDblRange cRngY = new clsImgAggrPrj.clsDblRange(double.NaN, double.NaN);

                    GetRangeYtoX(cRngX, emAnaPltMode.Guinier, ref cRngY);
                    ptfMinVal.Y = (float)cRngY.Min;
                    ptfMaxVal.Y = (float)cRngY.Max;
                }
                else
                {
                    // Fallback: the show range is the whole-data range held in
                    // PLT_ALL_VAL_MIN/MAX.
                    ptfMinVal = new PointF(PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
                    ptfMaxVal = new PointF(PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);
                }
            }
            else
            {
                // Guinier 以外
                ptfMinVal = new PointF(PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
                ptfMaxVal = new PointF(PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);
            }

            // Called with false and the minimum corner, then true and the maximum; both must be
            // stored before SetScaleArea, which reads PLT_SHOW_VAL_MIN and PLT_SHOW_VAL_MAX.
            Set_PLT_SHOW_VAL(false, ptfMinVal.X, ptfMinVal.Y);
            Set_PLT_SHOW_VAL(true,  ptfMaxVal.X, ptfMaxVal.Y);

            m_bChtZoomLimit = true;

            // 計算した座標値でChart の範囲を設定
            SetScaleArea();

            clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);

            // ファイルList の全行数を選択解除
            clsImgAggrPrj.clsGuiUtil.dgv_ClearSelection(this.dgPltFileList);

            // 部品の現在の値を取得して、pnlPointInfo に設定
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(this.pnlPointInfo);

            // lblPltHeader_Init runs inside its own update bracket on pnlPointInfo, separate from
            // the chart's bracket.
            lblPltHeader_Init(false);

            clsImgAggrPrj.clsGuiUtil.EndUpdate(this.pnlPointInfo);

            // 解析中 表示ラベル 非表示設定
            this.pnlAction_Show(false, 0);

            // Chart設定後
            this.Refresh();
            return;
        }

        /// <summary>
        /// 一致するX軸帯の範囲で、最小値最大値を求める
        /// </summary>
        /// <param name="emMode"></param>
        /// <param name="cRangeX"></param>
        /// <param name="retRangeY"></param>
        /// <returns></returns>
        private void GetRangeYtoX(clsImgAggrPrj.clsDblRange cRangeX, emAnaPltMode emMode, ref clsImgAggrPrj.clsDblRange retRangeY)
        {
            // Only Log, Kratky and Guinier are dispatched; for any other mode, N_Kratky included,
            // retRangeY keeps whatever the caller passed in.
            switch (emMode)
            {
                case emAnaPltMode.Log:
                    GetRangeYtoXforLog(cRangeX, ref retRangeY);
                    break;
                case emAnaPltMode.Kratky:
                    GetRangeYtoXforKratky(cRangeX, ref retRangeY);
                    break;
                case emAnaPltMode.Guinier:
                    GetRangeYtoXforGuinier(cRangeX, ref retRangeY);
                    break;
            }
            return;
        }

        /// <summary>
        /// Keeps the lowest and highest dLogI among each file's cOrgData points whose dFirst lies
        /// in cX, bounds included; the first in-band value seeds min and max while
        /// checkDoubleValueEnable rejects them, as at their NaN start. After a file's first in-band
        /// point, its next out-of-band point ends that file's scan, so the whole band is covered
        /// only when points are sorted by X: with band 0.1 to 0.3 and X values 0.05, 0.1, 0.2,
        /// 0.35, 0.25, only 0.1 and 0.2 count. No in-band point anywhere gives NaN to NaN.
        /// </summary>
        private void GetRangeYtoXforLog(clsImgAggrPrj.clsDblRange cX, ref clsImgAggrPrj.clsDblRange retRangeLogI)
        {
            // 各ファイルの最小値最大値を
            // 大きい値で更新し最大値を
            // 小さい値で更新し最小値を
            // 求める

            bool bRngIn = false;
            double dMin = double.NaN;
            double dMax = double.NaN;

            for (int iFileIndex = 0; iFileIndex < this.m_arrAnalysisList.Count; iFileIndex++)
            {
                bRngIn = false;
                for (int i = 0; i < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData.Count; i++)
                {
                    if ((cX.Min <= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirst)
                     && (cX.Max >= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirst))
                    {
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMin))
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI;
                        }
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMax))
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI;
                        }

                        if (dMin > this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI)
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI;
                        }
                        if (dMax < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI)
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLogI;
                        }
                        bRngIn = true;
                    }
                    else
                    {
                        if (bRngIn) break;
                    }
                }
            }

            retRangeLogI = new clsImgAggrPrj.clsDblRange(dMin, dMax);
        }

        /// <summary>
        /// Same scan as the log version but collects dIQ2, matching dFirst against cX with
        /// inclusive bounds, stopping each file at its first out-of-band point after the band, and
        /// returning NaN to NaN when nothing matches.
        /// </summary>
        private void GetRangeYtoXforKratky(clsImgAggrPrj.clsDblRange cX, ref clsImgAggrPrj.clsDblRange retRangeIQ2)
        {
            // 各ファイルの最小値最大値を
            // 大きい値で更新し最大値を
            // 小さい値で更新し最小値を
            // 求める

            bool bRngIn = false;
            double dMin = double.NaN;
            double dMax = double.NaN;

            for (int iFileIndex = 0; iFileIndex < this.m_arrAnalysisList.Count; iFileIndex++)
            {
                bRngIn = false;
                for (int i = 0; i < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData.Count; i++)
                {
                    if ((cX.Min <= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirst)
                     && (cX.Max >= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirst))
                    {
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMin))
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2;
                        }
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMax))
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2;
                        }

                        if (dMin > this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2)
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2;
                        }
                        if (dMax < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2)
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dIQ2;
                        }
                        bRngIn = true;
                    }
                    else
                    {
                        if (bRngIn) break;
                    }
                }
            }

            retRangeIQ2 = new clsImgAggrPrj.clsDblRange(dMin, dMax);
        }

        /// <summary>
        /// Same scan again, but the band is matched against dFirstSq instead of dFirst and the
        /// collected value is dLnI, so cXsq is read as a range of squared X values.
        /// </summary>
        private void GetRangeYtoXforGuinier(clsImgAggrPrj.clsDblRange cXsq, ref clsImgAggrPrj.clsDblRange retRangeLnI)
        {
            // 各ファイルの最小値最大値を
            // 大きい値で更新し最大値を
            // 小さい値で更新し最小値を
            // 求める

            bool bRngIn = false;
            double dMin = double.NaN;
            double dMax = double.NaN;

            for (int iFileIndex = 0; iFileIndex < this.m_arrAnalysisList.Count; iFileIndex++)
            {
                bRngIn = false;
                for (int i = 0; i < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData.Count; i++)
                {
                    if ((cXsq.Min <= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirstSq)
                     && (cXsq.Max >= this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dFirstSq))
                    {
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMin))
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI;
                        }
                        if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMax))
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI;
                        }

                        if (dMin > this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI)
                        {
                            dMin = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI;
                        }
                        if (dMax < this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI)
                        {
                            dMax = this.m_arrAnalysisList[iFileIndex].cOrgData.arrData[i].dLnI;
                        }
                        bRngIn = true;
                    }
                    else
                    {
                        if (bRngIn) break;
                    }
                }
            }

            retRangeLnI = new clsImgAggrPrj.clsDblRange(dMin, dMax);
        }

        /// <summary>
        /// プロット図領域の真PIXEL値を取得。
        /// </summary>
        private void GetPlotAreaSize()
        {
            // Leaves the stored pixel corners unchanged when CheckDataCount fails. Otherwise
            // converts each axis's Minimum and Maximum to pixels and orders them so PLT_AREA_PX_ST
            // holds the smaller and PLT_AREA_PX_LT the larger coordinate on each axis.
            if (CheckDataCount() == false)
            {
                return;
            }

            Axis xAxis = chtMain.ChartAreas[0].AxisX;
            Axis yAxis = chtMain.ChartAreas[0].AxisY;

            //ピクセルposition                
            double pixelXst = xAxis.ValueToPixelPosition(xAxis.Minimum);
            double pixelXlt = xAxis.ValueToPixelPosition(xAxis.Maximum);
            double pixelYst = yAxis.ValueToPixelPosition(yAxis.Minimum);
            double pixelYlt = yAxis.ValueToPixelPosition(yAxis.Maximum);

            this.PLT_AREA_PX_ST.X = (float)pixelXst;
            this.PLT_AREA_PX_LT.X = (float)pixelXlt;

            // Swaps when the X axis runs right to left, so ST.X is always the left edge.
            if (pixelXst > pixelXlt)
            {
                this.PLT_AREA_PX_ST.X = (float)pixelXlt;
                this.PLT_AREA_PX_LT.X = (float)pixelXst;
            }

            this.PLT_AREA_PX_ST.Y = (float)pixelYst;
            this.PLT_AREA_PX_LT.Y = (float)pixelYlt;

            // Pixel Y grows downward, so the Y minimum normally maps to the larger pixel; e.g.
            // minimum at 400 and maximum at 50 store ST.Y = 50 and LT.Y = 400.
            if (pixelYst > pixelYlt)
            {
                this.PLT_AREA_PX_ST.Y = (float)pixelYlt;
                this.PLT_AREA_PX_LT.Y = (float)pixelYst;
            }

            return;
        }

        /// <summary>
        /// PIXEL座標をVALUE座標に変換する。
        /// </summary>
        /// <param name="x">変換PIXEL値X</param>
        /// <param name="y">変換PIXEL値Y</param>
        /// <returns>変換VALUE値XY</returns>
        private PointF GetMainPixelPositionToValue(int x, int y)
        {
            // Converts a pixel position to values on the axes of ChartAreas[0]; the doubles are
            // narrowed to float for the returned PointF.
            double xValue = chtMain.ChartAreas[0].AxisX.PixelPositionToValue(x);
            double yValue = chtMain.ChartAreas[0].AxisY.PixelPositionToValue(y);

            return new PointF((float)xValue, (float)yValue);
        }

        /// <summary>
        /// Widens a running range over each file's cShowData extremes, the first file seeding it. X
        /// comes from the X extremes, or Xsq in Guinier mode; Y comes from LogI, IQ2 or LnI
        /// depending on mode, with N_Kratky scaling both. Modes outside these four leave Y as NaN.
        /// The list must not be empty, as the LINQ Max and Min calls at the end throw on an empty
        /// array.
        /// </summary>
        private void GetDataMinMax(emAnaPltMode emCls, ref double retMinX, ref double retMaxX, ref double retMinY, ref double retMaxY)
        {
            double dMinX = double.NaN;
            double dMaxX = double.NaN;
            double dMinY = double.NaN;
            double dMaxY = double.NaN;

            double[] tmpMaxX = new double[this.m_arrAnalysisList.Count];
            double[] tmpMinX = new double[this.m_arrAnalysisList.Count];
            double[] tmpMaxY = new double[this.m_arrAnalysisList.Count];
            double[] tmpMinY = new double[this.m_arrAnalysisList.Count];

            for (int i = 0; i < this.m_arrAnalysisList.Count; i++)
            {
                double dMinfX = double.NaN;
                double dMaxfX = double.NaN;
                double dMinfY = double.NaN;
                double dMaxfY = double.NaN;

                clsImgAggrPrj.clsDblRange cTemp = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.X);
                dMinfX = cTemp.Min;
                dMaxfX = cTemp.Max;

                switch (emCls)
                {
                    case emAnaPltMode.Log:
                        clsImgAggrPrj.clsDblRange cTempLogI = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.LogI);
                        dMinfY = cTempLogI.Min;
                        dMaxfY = cTempLogI.Max;
                        break;
                    case emAnaPltMode.Kratky:
                        clsImgAggrPrj.clsDblRange cTempIQ2 = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.IQ2);
                        dMinfY = cTempIQ2.Min;
                        dMaxfY = cTempIQ2.Max;
                        break;
                    case emAnaPltMode.Guinier:
                        clsImgAggrPrj.clsDblRange cTempXsq = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.Xsq);
                        dMinfX = cTempXsq.Min;
                        dMaxfX = cTempXsq.Max;
                        clsImgAggrPrj.clsDblRange cTempLnI = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.LnI);
                        dMinfY = cTempLnI.Min;
                        dMaxfY = cTempLnI.Max;
                        break;
                    case emAnaPltMode.N_Kratky:
                        // N_Kratky scales X by Rg and Y by Rg²/I0 from m_arrAnaGuiResult at the
                        // same index, so that list must be at least as long as m_arrAnalysisList;
                        // e.g. Rg = 2 and I0 = 10 turn IQ2 0.5 to 3 into 0.2 to 1.2, and X 0.01 to
                        // 0.2 into 0.02 to 0.4.
                        dMinfX *= this.m_arrAnaGuiResult[i].Rg;
                        dMaxfX *= this.m_arrAnaGuiResult[i].Rg;
                        clsImgAggrPrj.clsDblRange cTempIQ2nK = this.m_arrAnalysisList[i].cShowData.GetMaxMin(emMaxMinType.IQ2);
                        dMinfY = (cTempIQ2nK.Min * Math.Pow(this.m_arrAnaGuiResult[i].Rg, 2)) / this.m_arrAnaGuiResult[i].I0;
                        dMaxfY = (cTempIQ2nK.Max * Math.Pow(this.m_arrAnaGuiResult[i].Rg, 2)) / this.m_arrAnaGuiResult[i].I0;
                        break;
                }

                tmpMaxX[i] = dMaxfX;
                tmpMinX[i] = dMinfX;
                tmpMaxY[i] = dMaxfY;
                tmpMinY[i] = dMinfY;

                // If the first file yields NaN, that NaN sticks: each comparison with NaN below is
                // false, so later files cannot replace it.
                if (i == 0)
                {
                    dMinX = dMinfX;
                    dMaxX = dMaxfX;
                    dMinY = dMinfY;
                    dMaxY = dMaxfY;
                }
                if (dMinX > dMinfX)
                {
                    dMinX = dMinfX;
                }
                if (dMaxX < dMaxfX)
                {
                    dMaxX = dMaxfX;
                }
                if (dMinY > dMinfY)
                {
                    dMinY = dMinfY;
                }
                if (dMaxY < dMaxfY)
                {
                    dMaxY = dMaxfY;
                }
            }

            retMinX = dMinX;
            retMaxX = dMaxX;
            retMinY = dMinY;
            retMaxY = dMaxY;

            string sTmp = string.Format("X Max: {0}, {1}", retMaxX, tmpMaxX.Max());
            sTmp = string.Format("X Min: {0}, {1}", retMinX, tmpMinX.Min());
            sTmp = string.Format("Y Max: {0}, {1}", retMaxY, tmpMaxY.Max());
            sTmp = string.Format("Y Min: {0}, {1}", retMinY, tmpMinY.Min());

            return;
        }

        /// <summary>
        /// Applies PLT_SHOW_VAL_MIN/MAX to the axes. In double-log mode the X limits become log10
        /// values, e.g. 0.01 and 1 become -2 and 0; a non-positive limit shows a message and sets X
        /// to NaN, i.e. automatic scaling. Y is used as stored, without conversion.
        /// </summary>
        private void SetScaleArea()
        {
            double dblMinX = PLT_SHOW_VAL_MIN.X;
            double dblMaxX = PLT_SHOW_VAL_MAX.X;
            if (m_bDoubleLog)
            {
                //X軸対数
                if ((dblMinX > 0d) && (dblMaxX > 0d))
                {
                    dblMinX = Math.Log10( dblMinX );
                    dblMaxX = Math.Log10( dblMaxX );
                }
                else
                {
                    // 通常ありえない
                    clsImgAggrPrj.clsCommonUtil.showMsg("SetScaleArea: Data is invalid.", 0);
                    dblMinX = double.NaN;
                    dblMaxX = double.NaN;
                }
            }

            //X軸値格納
            this.chtMain.ChartAreas[0].AxisX.Minimum = dblMinX;
            this.chtMain.ChartAreas[0].AxisX.Maximum = dblMaxX;

            //Y軸値格納
            this.chtMain.ChartAreas[0].AxisY.Minimum = PLT_SHOW_VAL_MIN.Y;
            this.chtMain.ChartAreas[0].AxisY.Maximum = PLT_SHOW_VAL_MAX.Y;
            // Crossing at the Y minimum places the X axis along the bottom of the shown range.
            this.chtMain.ChartAreas[0].AxisY.Crossing = this.chtMain.ChartAreas[0].AxisY.Minimum;

            // The interval setters take (max, min) while the label setters below take (min, max);
            // in double-log mode both receive the log10 X values.
            this.SetChartAxisXInterval(dblMaxX, dblMinX);
            this.SetChartAxisYInterval(PLT_SHOW_VAL_MAX.Y, PLT_SHOW_VAL_MIN.Y);

            this.SetChtXLavel(dblMinX, dblMaxX);
            this.SetChtYLavel(PLT_SHOW_VAL_MIN.Y, PLT_SHOW_VAL_MAX.Y);

            return;
        }
    }
}
