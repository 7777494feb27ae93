/*
 * Fills and scrolls the results area at the bottom of the analysis form. The area has three fixed
 * panel slots (0–2), and each slot shows one entry of m_arrAnaGuiResult. The vertical scrollbar
 * picks which entry appears in slot 0, and the horizontal scrollbar shifts all three panels
 * sideways by one shared offset. The per-field getters map a slot number to its designer control
 * and return null for any other number, so callers either guard against null or catch the failure.
 * After a vertical scroll, pnlGuiResult_SetDataAll must run before pnlGuiResult_Select, because
 * only the second sets panel colours. The rest of the file covers the progress bar, the log-plot
 * checkbox and disposal.
 */
namespace SAngler {
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;



    public partial class fmAnaPlt : System.Windows.Forms.Form {

        //======================================================================
        // pnlGuiResult
    
        /// <summary>
        /// Setting the location of the label in the window 
        /// guiResult, with IDX being the number of a panel.
        /// </summary>
        private void pnlGuiResult_SetTop(int idx) {
            // The getters return null for an idx outside 0–2, so setting Top would throw; the
            // catch turns that into a message box instead of a crash.
            try {
                // Rows sit 14 pixels apart (3, 17, 31, 45, 59, 73), and each header label shares
                // its Top with its value label so the two read as one line.
                this.lblGuiRes_HFile_Get(idx).Top = 3;
                this.lblGuiResFile_Get(idx).Top = 3;

                this.lblGuiRes_HRangeQ2_Get(idx).Top = 17;
                this.lblGuiResRangeQ2_Get(idx).Top = 17;

                this.lblGuiRes_HRangeQ_Get(idx).Top = 31;
                this.lblGuiResRangeQ_Get(idx).Top = 31;

                this.lblGuiRes_HLimit_Get(idx).Top = 45;
                this.lblGuiResLimit_Get(idx).Top = 45;

                // Rg shares row 45 with the Limit pair, so only their horizontal positions keep
                // them apart.
                this.lblGuiRes_HRg_Get(idx).Top = 45;
                this.lblGuiResRg_Get(idx).Top = 45;

                this.lblGuiRes_HI0_Get(idx).Top = 59;
                this.lblGuiResI0_Get(idx).Top = 59;

                // I0 per C shares row 59 with I0, following the same pairing as Limit and Rg
                // above.
                this.lblGuiRes_HI0perC_Get(idx).Top = 59;
                this.lblGuiResI0perC_Get(idx).Top = 59;

                this.lblGuiRes_HQuality_Get(idx).Top = 73;                
                this.lblGuiResQuality_Get(idx).Top = 73;

                // Quality, Aggregated and the Autorg tag all share row 73; pnlGuiResult_SetData
                // decides whether the Autorg tag is visible.
                this.lblGuiRes_HAggr_Get(idx).Top = 73;
                this.lblGuiResAggregate_Get(idx).Top = 73;
                this.lblGuiResAutorg_Get(idx).Top = 73;
            } catch (Exception ex) {
                clsImgAggrPrj.clsCommonUtil.showMsg("Err: " + ex.Message, 0);
            }
        }
        /// <summary>
        /// A change in panel width changes how far the content can be shifted, so the horizontal
        /// scroll maximum is recomputed here.
        /// </summary>
        private void pnlGuiRes_0_Resize(object sender, EventArgs e) {
            sbhGuiResult_SetMaximum();
        }

        /// <summary>
        /// Highlights the slot whose result Id equals sId in LemonChiffon and resets the other
        /// filled slots to the window colour. Slot i maps to entry sbvGuiResult.Value + i, the same
        /// mapping pnlGuiResult_SetDataAll uses. For example, with Value 4 and six results, slots 0
        /// and 1 show entries 4 and 5, and slot 2 (index 6) is skipped.
        /// </summary>
        private void pnlGuiResult_Select(string sId) {
            // With no results there is nothing to colour. Slots past the end of the list keep
            // their old colour, but pnlGuiResult_SetDataAll hides them anyway.
            if (this.m_arrAnaGuiResult.Count == 0) {
                return;
            }

            for (int i = 0; i < 3; i++) {

                clsAnaGuiResult _cRes = null;
                int idx = this.sbvGuiResult.Value + i;

                if (idx < m_arrAnaGuiResult.Count) {

                    Color clrColor = SystemColors.Window;
                    _cRes = this.m_arrAnaGuiResult[idx];
                    // sId is the receiver of Equals, so a null sId would throw here rather than
                    // simply matching nothing.
                    if (sId.Equals(_cRes.Id)) {
                        clrColor = Color.LemonChiffon;
                    }

                    this.pnlGuiResult_Get(i).BackColor = clrColor;
                }
            }
        }

        /// <summary>
        /// Loads the three slots with entries iStartIdx, iStartIdx+1 and iStartIdx+2. An index past
        /// the end gives a null result, so that slot is reset and hidden. For example, with 5
        /// results and iStartIdx 3, slots 0 and 1 show entries 3 and 4, and slot 2 is hidden.
        /// </summary>
        private void pnlGuiResult_SetDataAll(int iStartIdx) {
            for (int i = 0; i < 3; i++) {

                bool bVisible = true;
                int idx = iStartIdx + i;
                clsAnaGuiResult _cRes = null;

                if (idx < m_arrAnaGuiResult.Count) {
                    _cRes = this.m_arrAnaGuiResult[idx];
                }
                
                // pnlGuiResult_SetData is called even for a null result so the slot's labels are
                // reset to placeholders before the panel is hidden.
                pnlGuiResult_SetData(i, _cRes);
                if (_cRes == null) {
                    bVisible = false;
                }

                this.pnlGuiResult_Get(i).Visible = bVisible;
            }
        }
        /// <summary>
        /// Writes one result into slot idx. Each field starts as DEF_STR and is replaced only when
        /// a result is present. Range fields also need both Min and Max to pass
        /// checkDoubleValueEnable, and Quality and Aggregated need their single value to pass it.
        /// Rg, I0 and I0 per C are formatted without that check. A null result therefore leaves
        /// every text field at DEF_STR.
        /// </summary>
        private void pnlGuiResult_SetData(int idx, clsAnaGuiResult cResult) {

            string sVal = "";
            Label lbl = null;

            // File
            sVal = DEF_STR;            
            if (cResult != null) {
                sVal = cResult.FileName;
            }            
            lbl = this.lblGuiResFile_Get(idx);
            // The label getters return null for a slot outside 0–2, so each text write is guarded.
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // RangeQ2
            sVal = DEF_STR;            
            if (cResult != null) {
                // The q² range gets the point range appended in parentheses, giving text shaped
                // like "<q² range> (<point range> pt)". The point range is only shown when the q²
                // bounds are valid.
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cRangeXsq.Min) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cRangeXsq.Max)) {
                    sVal = this.CLS_GUI_ANA.GetRangeStr(cResult, emValueMode.RangeQ2);
                    sVal = sVal + " (" + this.CLS_GUI_ANA.GetRangeStr(cResult, emValueMode.RangePt) + " pt)";
                }                
            }            
            lbl = this.lblGuiResRangeQ2_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }
            
            // RangeQ
            sVal = DEF_STR;            
            if (cResult != null) {
                // The plain q range is checked separately from the q² range, so one can show
                // values while the other shows DEF_STR.
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cRangeX.Min) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cRangeX.Max)) {
                    sVal = this.CLS_GUI_ANA.GetRangeStr(cResult, emValueMode.RangeQ);
                }
            }            
            lbl = this.lblGuiResRangeQ_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }
            
            // SRgLimit
            sVal = DEF_STR;
            if (cResult != null) {
                // The limit range uses the cSRgLimit bounds and follows the same rule: both ends
                // must be valid, or the label shows DEF_STR.
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cSRgLimit.Min) && clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.cSRgLimit.Max)) {
                    sVal = this.CLS_GUI_ANA.GetRangeStr(cResult, emValueMode.Limit);
                }
            } 
            lbl = this.lblGuiResLimit_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }
           
            // Rg
            sVal = DEF_STR;            
            if (cResult != null) {
                // Rg, I0 and I0 per C go straight to GetValStr without the validity check used for
                // the range fields, so formatting of invalid values is left to that method.
                sVal = this.CLS_GUI_ANA.GetValStr(cResult, emValueMode.Rg);
            }            
            lbl = this.lblGuiResRg_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // I0
            sVal = DEF_STR;
            if (cResult != null) {
                sVal = this.CLS_GUI_ANA.GetValStr(cResult, emValueMode.I0);
            }          
            lbl = this.lblGuiResI0_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // I0%
            sVal = DEF_STR;
            if (cResult != null) {
                sVal = this.CLS_GUI_ANA.GetValStr(cResult, emValueMode.I0PerC);
            } 
            lbl = this.lblGuiResI0perC_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // Quality
            sVal = DEF_STR;            
            if (cResult != null) {
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.Quality)) {
                    sVal = this.CLS_GUI_ANA.GetValStr(cResult, emValueMode.Quality);
                }
            }          
            lbl = this.lblGuiResQuality_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // Aggregated
            sVal = DEF_STR;           
            if (cResult != null) {
                if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(cResult.Aggregated)) {
                    sVal = this.CLS_GUI_ANA.GetValStr(cResult, emValueMode.Aggregated);
                }
            }           
            lbl = this.lblGuiResAggregate_Get(idx);
            if (lbl != null) {
                lbl.Text = sVal;
            }

            // Autorg-App
            lbl = lblGuiResAutorg_Get(idx);
            // The Autorg tag is hidden first so that a reused slot never keeps the tag of the
            // result it showed before the scroll.
            lbl.Visible = false;
            if (cResult != null) {
                if (!cResult.emAutorg.Equals(emAutorgAppIndex.None)) {

                    // The enum value is used directly as an index into AUTORG_APP, so that array's
                    // order must follow emAutorgAppIndex. The label reads "[<app> <version>]".
                    int iIdx = (int)cResult.emAutorg;                   
                    sVal = "[" + this.AUTORG_APP[iIdx] + " ";
                    sVal = sVal + cResult.AutorgVersion + "]";
                    lbl.Text = sVal;
                    lbl.Visible = true;
                }               
            }                       
            lbl = null;            
        }

        /// <summary>
        /// Maps slot number to panel; any number other than 0, 1 or 2 returns null.
        /// </summary>
        private Panel pnlGuiResult_Get(int idx) {
            Panel pnl = null;
            switch (idx) {
                case 0:
                    pnl = this.pnlGuiRes_0;
                    break;
                case 1:
                    pnl = this.pnlGuiRes_1;
                    break;
                case 2:
                    pnl = this.pnlGuiRes_2;
                    break;
            }
            return pnl;
        }

        /// <summary>
        /// PnlActionの表示切替
        /// </summary>
        private void pnlAction_Show(bool bVisible, int iMsgIndex = 0) {
            // iMsgIndex selects the caption from CAPTION_MSG. The label is then centred with a 10
            // pixel allowance: for a panel 300 wide and a label 100 wide, Left = (300 - 110) / 2 =
            // 95.
            lblCaption.Text = this.CAPTION_MSG[iMsgIndex];
            lblCaption.Left = (pnlAction.Width - (lblCaption.Width + 10)) / 2;
            pnlAction.Visible = bVisible;
            // Refresh repaints at once, so the panel change shows even if the caller goes on to
            // block the UI thread.
            this.Refresh();
        }

        /// <summary>
        /// This getter and the ones after it share one pattern: slot 0–2 maps to the header (H) or
        /// value label of that slot, and anything else returns null.
        /// </summary>
        private Label lblGuiRes_HFile_Get(int idx) {
            Label lbl = null;           
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HFile_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HFile_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HFile_2;
                    break;
            }
            return lbl;
        }
        /// <summary>
        /// Returns the value label for the file name, the label pnlGuiResult_SetData writes to;
        /// lblGuiRes_HFile_Get returns its header.
        /// </summary>
        private Label lblGuiResFile_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResFile_0;
                    break;
                case 1:
                    lbl = this.lblGuiResFile_1;
                    break;
                case 2:
                    lbl = this.lblGuiResFile_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HRangeQ2_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HRngQ2_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HRngQ2_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HRngQ2_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResRangeQ2_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResRngQ2_0;
                    break;
                case 1:
                    lbl = this.lblGuiResRngQ2_1;
                    break;
                case 2:
                    lbl = this.lblGuiResRngQ2_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HRangeQ_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HRngQ_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HRngQ_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HRngQ_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResRangeQ_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResRngQ_0;
                    break;
                case 1:
                    lbl = this.lblGuiResRngQ_1;
                    break;
                case 2:
                    lbl = this.lblGuiResRngQ_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HLimit_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HLimit_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HLimit_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HLimit_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResLimit_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResLimit_0;
                    break;
                case 1:
                    lbl = this.lblGuiResLimit_1;
                    break;
                case 2:
                    lbl = this.lblGuiResLimit_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HRg_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HRg_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HRg_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HRg_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResRg_Get(int idx) {
            Label lbl = null;           
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResRg_0;
                    break;
                case 1:
                    lbl = this.lblGuiResRg_1;
                    break;
                case 2:
                    lbl = this.lblGuiResRg_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HI0_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HI0_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HI0_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HI0_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResI0_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResI0_0;
                    break;
                case 1:
                    lbl = this.lblGuiResI0_1;
                    break;
                case 2:
                    lbl = this.lblGuiResI0_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HI0perC_Get(int idx) {
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HI0PerC_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HI0PerC_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HI0PerC_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResI0perC_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiResI0PerC_0;
                    break;
                case 1:
                    lbl = this.lblGuiResI0PerC_1;
                    break;
                case 2:
                    lbl = this.lblGuiResI0PerC_2; 
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HQuality_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HQuality_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HQuality_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HQuality_2; 
                    break;
            }
            return lbl;
        }
        /// <summary>
        /// The Quality value label fields carry an extra underscore in their names
        /// (lblGuiRes_Quality_n), unlike most other value labels.
        /// </summary>
        private Label lblGuiResQuality_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_Quality_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_Quality_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_Quality_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiRes_HAggr_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_HAggr_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_HAggr_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_HAggr_2;
                    break;
            }
            return lbl;
        }
        /// <summary>
        /// Returns the Autorg tag label, the only label whose visibility pnlGuiResult_SetData
        /// changes.
        /// </summary>
        private Label lblGuiResAutorg_Get(int idx) {            
            Label lbl = null;            
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_Autorg_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_Autorg_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_Autorg_2;
                    break;
            }
            return lbl;
        }
        private Label lblGuiResAggregate_Get(int idx) {
            Label lbl = null;
            switch (idx) {
                case 0:
                    lbl = this.lblGuiRes_Aggr_0;
                    break;
                case 1:
                    lbl = this.lblGuiRes_Aggr_1;
                    break;
                case 2:
                    lbl = this.lblGuiRes_Aggr_2;
                    break;
            }
            return lbl;
        }

        /// <summary>
        /// The horizontal scroll range is the content width PNL_GUIRES_WIDTH minus the current
        /// panel width. For example, 800 - 600 gives a maximum of 200. When the panel is at least
        /// as wide as the content (result below 1), the bar is hidden and disabled with a maximum
        /// of 0.
        /// </summary>
        private void sbhGuiResult_SetMaximum() {
            bool bEnable = true;
            int iMax = PNL_GUIRES_WIDTH - this.pnlGuiRes_0.Width;
            if (iMax < 1) {
                iMax = 0;
                bEnable = false;
            }
            this.sbhGuiResult.Maximum = iMax;
            this.sbhGuiResult.Visible = bEnable;
            this.sbhGuiResult.Enabled = bEnable;
        }

        /// <summary>
        /// All three slots get the same offset so their columns stay lined up while scrolling
        /// sideways.
        /// </summary>
        private void sbhGuiResult_Scroll(object sender, ScrollEventArgs e) {
            this.pnlGuiResult_SetLeft(0, sbhGuiResult.Value);
            this.pnlGuiResult_SetLeft(1, sbhGuiResult.Value);
            this.pnlGuiResult_SetLeft(2, sbhGuiResult.Value);
        }

        /// <summary>
        /// The new vertical value becomes the index shown in slot 0, and the slots are refilled.
        /// The highlight is then applied again, because refilling does not set panel colours.
        /// </summary>
        private void sbvGuiResult_Scroll(object sender, ScrollEventArgs e) {            
            this.pnlGuiResult_SetDataAll(this.sbvGuiResult.Value);

            // A negative m_iFileListSelectIndex means no analysis is selected in the file list, so
            // no slot is highlighted.
            if (this.m_iFileListSelectIndex >= 0) {

                // 画面下部GuiResultsのパネルを強調表示する。
                clsAnalysisInfo cAna = this.m_arrAnalysisList[this.m_iFileListSelectIndex];
                this.pnlGuiResult_Select(cAna.sId);
            }
        }

        /// <summary>
        /// The vertical maximum is the count minus 1, so the last entry can be scrolled into slot
        /// 0. For example, 7 entries give a maximum of 6. An empty list also resets Value to 0. The
        /// bar only appears with more than 3 entries, the number of slots. The count comes from
        /// m_arrAnalysisList, not m_arrAnaGuiResult.
        /// </summary>
        private void sbvGuiResult_SetMaximum() {
            bool bEnable = false;
            int iCnt = m_arrAnalysisList.Count;
            if (iCnt > 0) {
                sbvGuiResult.Maximum = iCnt - 1;
            } else {
                sbvGuiResult.Maximum = 0;
                sbvGuiResult.Value = 0;
            }
            if (iCnt > 3) {
                bEnable = true;
            }
            this.sbvGuiResult.Visible = bEnable;
            this.sbvGuiResult.Enabled = bEnable;
        }

        /// <summary>
        /// The arguments come in the order maximum then minimum, the reverse of the order they are
        /// applied.
        /// </summary>
        private void tsProgress_Set(int iMax, int iMin) {
            this.tsProgress.Minimum = iMin;
            this.tsProgress.Maximum = iMax;
        }
        private void tsProgress_Visible(bool bVisible) {
            this.tsProgress.Visible = bVisible;
        }
        /// <summary>
        /// Refresh repaints the form right away so the new value is visible. The 200 ms sleep then
        /// runs on the calling thread, so each update adds that delay to the caller's loop.
        /// </summary>
        private void tsProgress_Update(int iValue) {
            this.tsProgress.Value = iValue;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
        }

        /// <summary>
        /// A log X axis needs both shown X limits to be positive. For example, a minimum of 0 or
        /// -0.5 rejects the check. The handler is detached while the box is unchecked, so the
        /// programmatic change does not run this method again, and then it is reattached. Otherwise
        /// the new state is stored, and the point-details headers and the chart are rebuilt, each
        /// inside its own BeginUpdate/EndUpdate pair.
        /// </summary>
        private void ckbLogPlot_CheckedChanged(object sender, EventArgs e) {
            if (ckbLogPlot.Checked) {
                if (this.PLT_SHOW_VAL_MAX.X <= 0 || this.PLT_SHOW_VAL_MIN.X <= 0) {
                    ckbLogPlot.CheckedChanged -= new System.EventHandler(this.ckbLogPlot_CheckedChanged);
                    ckbLogPlot.Checked = false;
                    ckbLogPlot.CheckedChanged += new System.EventHandler(this.ckbLogPlot_CheckedChanged);
                    clsImgAggrPrj.clsCommonUtil.showMsg("X-axis could not be displayed in Log scale because of the negative number or zero.", 0);
                    return;
                }
            }

            // The flag is stored before the headers and the plot are rebuilt below.
            m_bDoubleLog = ckbLogPlot.Checked;
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(this.grpPointDetails);
            this.lblPltHeader_Init(false);
            this.grpPointDetails.Refresh();
            clsImgAggrPrj.clsGuiUtil.EndUpdate(this.grpPointDetails);

            clsImgAggrPrj.clsGuiUtil.BeginUpdate(this.chtMain);
            this.UpdatePlot();
            clsImgAggrPrj.clsGuiUtil.EndUpdate(this.chtMain);
        }

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, not from a
        /// finalizer, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
