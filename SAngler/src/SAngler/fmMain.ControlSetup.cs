/*
 * Connects the main form's controls to their handlers, sets which overlapping controls are drawn
 * on top, and sets the Tab key order. InitEvent attaches handlers for the menu, timers, form
 * lifecycle and the pnlAuto panel, then calls one helper per tab page: detector, mask, calibration
 * and averaging. SetControl_ZOrder and SetTabIndex each work through the form's top-level controls
 * first and then call helpers for the tab pages. Each += adds one more subscription, so if
 * InitEvent ran twice, every handler would run twice per event. Z-order and TabIndex are both
 * relative to a control's parent, so each helper only orders siblings.
 */
using clsImgAggrPrj;
using System;
using System.IO.Pipes;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;
using System.Diagnostics.Eventing.Reader;

namespace SAngler
{
    //--------------------------------------------------------------------------
    // Main form
    //--------------------------------------------------------------------------
    public partial class fmMain : clsInvisibleForm
    {
        #region Initialize
        //-------------------------------------------------
        // Event
        //-------------------------------------------------
        private void InitEvent()
        {
            // These menu items share the EventHandler signature, so each Click is wired directly
            // to a handler named after its item.
            closeToolStripMenuItem.Click += new System.EventHandler(closeToolStripMenuItem_Click);
            toolsToolStripMenuItem.Click += new System.EventHandler(toolsToolStripMenuItem_Click);
            pointPickViewerToolStripMenuItem.Click += new System.EventHandler(pointPickViewerToolStripMenuItem_Click);
            eigerHdfConverterToolStripMenuItem.Click += new System.EventHandler(eigerHdfConverterToolStripMenuItem_Click);
            // The custom items exist only once InitControlMenu has built them (after the settings
            // are read; never in linkage mode).
            if (toolsMenuItem != null)
            {
                // The loop bound comes from the configured custom function list, not from
                // toolsMenuItem, so the array must hold at least CustomFunc.Count entries or
                // indexing throws. With three custom functions, items 0, 1 and 2 are wired.
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc.Count; i++)
                {
                    // Every custom item gets the same handler, which can tell them apart only
                    // through the sender argument.
                    toolsMenuItem[i].Click += new System.EventHandler(toolsMenuItem_Click);
                }
            }
            // Option, config and about items are wired after the custom tool items, but the order
            // only matters within one control's Click event, not across controls.
            optionToolStripMenuItem.Click += new System.EventHandler(optionToolStripMenuItem_Click);
            configSettingToolStripMenuItem.Click += new System.EventHandler(configSettingToolStripMenuItem_Click);
            configCustomToolStripMenuItem.Click += new System.EventHandler(configCustomToolStripMenuItem_Click);
            aboutToolStripMenuItem.Click += new System.EventHandler(aboutToolStripMenuItem_Click);
            AnalysisToolToolStripMenuItem.Click += new System.EventHandler(AnalysisToolToolStripMenuItem_Click);
            // Selecting is raised before the tab page changes and can be cancelled through
            // e.Cancel, while SelectedIndexChanged is raised only after a change has gone through.
            // Both are hooked, so one handler can block a switch and the other can react to it.
            tabMain.SelectedIndexChanged += new System.EventHandler(tabMain_SelectedIndexChanged);
            tabMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Selecting);
            // Only the Tick handlers are attached here; a timer raises Tick only while it is
            // enabled.
            tmMemory.Tick += new System.EventHandler(tmMemory_Tick);
            tmAutoShow.Tick += new System.EventHandler(this.tmAutoShow_Tick);
            tmAuto.Tick += new System.EventHandler(tmAuto_Tick);
            tmLinkageInterval.Tick += new System.EventHandler(tmLinkageInterval_Tick);
            tmLinkageTimeout.Tick += new System.EventHandler(tmLinkageTimeout_Tick);
            btnInfoClose.Click += new System.EventHandler(btnInfoClose_Click);
            // FormClosing can still cancel the close, while FormClosed is raised once the form is
            // already closing, so the two handlers run at different points.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fmMain_FormClosed);
            this.Shown += new System.EventHandler(this.fmMain_Shown);
            // Press, move and release are all hooked, so the handlers can follow a full
            // press-drag-release sequence on pnlAuto.
            pnlAuto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlAuto_MouseDown);
            pnlAuto.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlAuto_MouseMove);
            pnlAuto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlAuto_MouseUp);

            // The per-tab wiring runs last, after the shared menu, timer and form events are
            // attached.
            InitEventDetector();

            InitEventMask();

            InitEventCalibration();

            InitEventAveraging();
        }
        /// <summary>
        /// Wires the detector tab: combo selection changes, browse buttons, size fields and the
        /// input and output path boxes.
        /// </summary>
        private void InitEventDetector()
        {
            btnDetcSet.Click += new System.EventHandler(btnDetcSet_Click);
            // The input browse button uses the shared btnPathBrowse_Click, which the averaging tab
            // also uses. The output browse button has its own handler.
            btnDetcInputBrowse.Click += new System.EventHandler(btnPathBrowse_Click);
            btnDetcOutputBrowse.Click += new System.EventHandler(btnDetcOutputBrowse_Click);
            cmbDetcFileType.SelectedIndexChanged += new System.EventHandler(cmbDetcFileType_SelectedIndexChanged);
            cmbDetcName.SelectedIndexChanged += new System.EventHandler(cmbDetcName_SelectedIndexChanged);
            cmbDetcModel.SelectedIndexChanged += new System.EventHandler(cmbDetcModel_SelectedIndexChanged);
            cmbDetcOutputFileType.SelectedIndexChanged += new System.EventHandler(cmbDetcOutputFileType_SelectedIndexChanged);

            // Numeric boxes pair ControlEnter with NudLeave, while the text boxes below pair it
            // with ControlLeave.
            ntbDetcWidth.Enter += new System.EventHandler(ControlEnter);
            ntbDetcWidth.Leave += new EventHandler(NudLeave);
            ntbDetcHeight.Enter += new System.EventHandler(ControlEnter);
            ntbDetcHeight.Leave += new EventHandler(NudLeave);

            // The input box also handles TextChanged, so its handler runs on every edit and on
            // drag-drop, not only when focus leaves.
            txtDetcInput.Enter += new System.EventHandler(ControlEnter);
            txtDetcInput.Leave += new System.EventHandler(ControlLeave);
            txtDetcInput.TextChanged += new System.EventHandler(txtDetcInput_TextChanged);
            // A single static DragEnter handler from clsGuiUtil is shared by all drop targets on
            // the form. Only the DragDrop handler differs between the directory and file fields.
            txtDetcInput.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            // The input box takes drops through txtDir_DragDrop, while the output box below uses
            // txtFile_DragDrop.
            txtDetcInput.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
            txtDetcOutput.Enter += new System.EventHandler(ControlEnter);
            txtDetcOutput.Leave += new System.EventHandler(ControlLeave);
            txtDetcOutput.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtDetcOutput.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);

            // Sets the target-number label with a count of 0, so it shows a value before any input
            // path is set.
            lblFileNum_SetText(lblDetcTargetNum, 0, true);

            // The output button is wired separately from its browse button and the Set button.
            btnDetcOutput.Click += new System.EventHandler(btnDetcOutput_Click);
        }
        /// <summary>
        /// Wires the mask tab: drawing, paint and uniformity actions, the mask range grid, and the
        /// file fields.
        /// </summary>
        private void InitEventMask()
        {
            btnMskDraw.Click += new System.EventHandler(btnMskDraw_Click);
            // btnMaskClear_Click is shared with the calibration tab's clear button, so the handler
            // gets the clicked button only as sender.
            btnMskMaskClear.Click += new System.EventHandler(btnMaskClear_Click);
            // All three browse buttons on this tab, plus those on the calibration and averaging
            // tabs, share btnFileBrowse_Click.
            btnMskMaskBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnMskImgBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnMskAddMaskBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnMskPaint.Click += new System.EventHandler(this.btnMskPaint_Click);
            // The modify and add range buttons both call btnMskAddRange_Click. The handler can
            // tell them apart only through sender.
            btnMskModRange.Click += new System.EventHandler(this.btnMskAddRange_Click);
            btnMskAddRange.Click += new System.EventHandler(this.btnMskAddRange_Click);
            btnMskSet.Click += new System.EventHandler(this.btnMskSet_Click);
            btnMskSave.Click += new System.EventHandler(this.btnMskSave_Click);
            btnMskReadMask.Click += new System.EventHandler(this.btnMskReadMask_Click);
            btnMskUniformity.Click += new System.EventHandler(this.btnMskUniformity_Click);

            // Each file box here pairs ControlEnter and ControlLeave, accepts drops through
            // txtFile_DragDrop, and uses the shared DragEnter handler.
            txtMskMaskFile.Enter += new System.EventHandler(ControlEnter);
            txtMskMaskFile.Leave += new System.EventHandler(ControlLeave);
            txtMskMaskFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtMskMaskFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);

            txtMskImgFile.Enter += new System.EventHandler(ControlEnter);
            txtMskImgFile.Leave += new System.EventHandler(ControlLeave);
            txtMskImgFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtMskImgFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
            // Only the image file box reacts to text changes here. The calibration image box below
            // uses the same txtImageFile_TextChanged handler.
            txtMskImgFile.TextChanged += new System.EventHandler(txtImageFile_TextChanged);

            txtMskAddMask.Enter += new System.EventHandler(ControlEnter);
            txtMskAddMask.Leave += new System.EventHandler(ControlLeave);
            txtMskAddMask.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtMskAddMask.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);

            // The threshold and range corner boxes all use the shared numeric enter and leave
            // pair.
            ntbMskGreater.Enter += new System.EventHandler(ControlEnter);
            ntbMskGreater.Leave += new System.EventHandler(NudLeave);
            ntbMskRightY.Enter += new System.EventHandler(ControlEnter);
            ntbMskRightY.Leave += new System.EventHandler(NudLeave);
            ntbMskRightX.Enter += new System.EventHandler(ControlEnter);
            ntbMskRightX.Leave += new System.EventHandler(NudLeave);
            ntbMskLeftY.Enter += new System.EventHandler(ControlEnter);
            ntbMskLeftY.Leave += new System.EventHandler(NudLeave);
            ntbMskLeftX.Enter += new System.EventHandler(ControlEnter);
            ntbMskLeftX.Leave += new System.EventHandler(NudLeave);

            // RowEnter is raised when the current row changes, before the user edits anything in
            // it.
            dgvMskRange.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMskRange_RowEnter);
            // For grids, CellValueChanged is raised only once an edit is committed, while
            // CurrentCellDirtyStateChanged is raised as soon as the cell is edited. Both are
            // hooked so a handler can act at either point.
            dgvMskRange.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMskRange_CellValueChanged);
            dgvMskRange.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvMskRange_CurrentCellDirtyStateChanged);

            // The greater-than and less-than-zero check boxes use the general ckb_CheckedChanged,
            // but the range check box has its own handler.
            ckbMskGreater.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            ckbMskRange.CheckedChanged += new System.EventHandler(ckbMskRange_CheckedChanged);
            ckbMskLess0.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
        }
        /// <summary>
        /// Wires the calibration tab: the parameter history grid, refine and save actions, the
        /// calibration value fields, the calibrant list and the file fields.
        /// </summary>
        private void InitEventCalibration()
        {
            // The history grid handles both DoubleClick and MouseUp, so the handlers can respond
            // to a double click and to a button release.
            dgvCalParamHistory.DoubleClick += new System.EventHandler(dgvCalParamHistory_DoubleClick);
            dgvCalParamHistory.MouseUp += new System.Windows.Forms.MouseEventHandler(dgvCalParamHistory_MouseUp);
            btnHistoryClear.Click += new System.EventHandler(btnHistoryClear_Click);
            btnParamSet.Click += new System.EventHandler(btnParamSet_Click);
            btnCalLoad.Click += new System.EventHandler(this.btnCalLoad_Click);
            btnRefine.Click += new System.EventHandler(this.btnRefine_Click);
            btnCalSave.Click += new System.EventHandler(btnCalSave_Click);
            btnRegist.Click += new System.EventHandler(this.btnRegist_Click);
            btnCalMaskClear.Click += new System.EventHandler(this.btnMaskClear_Click);
            btnRefRedraw.Click += new System.EventHandler(this.btnRefRedraw_Click);
            // The draw button reuses the mask tab's btnMskDraw_Click, so that handler serves both
            // tabs.
            btnCalDraw.Click += new System.EventHandler(this.btnMskDraw_Click);
            btnCalImgBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnCalMaskBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnCalibLoad.Click += new System.EventHandler(btnCalibLoad_Click);

            // The sector and D value boxes use the generic numeric enter and leave pair, unlike
            // the six calibration values below.
            ntbSector.Enter += new System.EventHandler(ControlEnter);
            ntbSector.Leave += new System.EventHandler(NudLeave);
            ntbD_AddW.Enter += new System.EventHandler(ControlEnter);
            ntbD_AddW.Leave += new System.EventHandler(NudLeave);
            ntbD_Add.Enter += new System.EventHandler(ControlEnter);
            ntbD_Add.Leave += new System.EventHandler(NudLeave);

            // The centre, wavelength, distance and tilt boxes use their own enter handler, not
            // ControlEnter.
            ntbCenterX.Enter += new System.EventHandler(ntbCheckValue_Enter);
            ntbCenterY.Enter += new System.EventHandler(ntbCheckValue_Enter);
            ntbWaveLength.Enter += new System.EventHandler(ntbCheckValue_Enter);
            ntbDistance.Enter += new System.EventHandler(ntbCheckValue_Enter);
            ntbHorizontal.Enter += new System.EventHandler(ntbCheckValue_Enter);
            ntbVertical.Enter += new System.EventHandler(ntbCheckValue_Enter);
            // The same six boxes share ntbCalibration_Leave, so one handler runs for whichever of
            // them loses focus.
            ntbCenterX.Leave += new System.EventHandler(this.ntbCalibration_Leave);
            ntbCenterY.Leave += new System.EventHandler(this.ntbCalibration_Leave);
            ntbWaveLength.Leave += new System.EventHandler(this.ntbCalibration_Leave);
            ntbDistance.Leave += new System.EventHandler(this.ntbCalibration_Leave);
            ntbHorizontal.Leave += new System.EventHandler(this.ntbCalibration_Leave);
            ntbVertical.Leave += new System.EventHandler(this.ntbCalibration_Leave);

            // Toggling this check box runs its own handler and not the shared ckb_CheckedChanged.
            ckbRefDisplay.CheckedChanged += new System.EventHandler(ckbRefDisplay_CheckedChanged);
            cmbCalibrant.SelectedIndexChanged += new System.EventHandler(this.cmbCalibrant_SelectedIndexChanged);
            // The calibrant combo gets ControlEnter but no Leave handler, unlike the paired text
            // and numeric fields.
            cmbCalibrant.Enter += new System.EventHandler(ControlEnter);

            // The Scroll event is raised for each scroll step, so the handler runs repeatedly
            // during one drag of the bar.
            vsbChb.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vsbChb_Scroll);

            txtCalImgFile.Enter += new System.EventHandler(ControlEnter);
            txtCalImgFile.Leave += new System.EventHandler(ControlLeave);
            txtCalImgFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtCalImgFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
            txtCalImgFile.TextChanged += new System.EventHandler(txtImageFile_TextChanged);

            txtCalMaskFile.Enter += new System.EventHandler(ControlEnter);
            txtCalMaskFile.Leave += new System.EventHandler(ControlLeave);
            txtCalMaskFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtCalMaskFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);

            // The load file box handles drops with its own handler and has no enter, leave or text
            // handlers.
            txtCalLoadFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtCalLoadFile.DragDrop += new System.Windows.Forms.DragEventHandler(txtCalLoadFile_DragDrop);
        }
        /// <summary>
        /// Wires the averaging tab: the range list, category and Eiger target grids, the input,
        /// output and mask paths, normalization options and the factor fields.
        /// </summary>
        private void InitEventAveraging()
        {
            // The range list grid hooks the dirty-state, row-enter, double-click, key and focus
            // events. It is the only grid on this tab with an Enter handler here.
            dgvAveRangeList.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvAveRangeList_CurrentCellDirtyStateChanged);
            dgvAveRangeList.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAveRangeList_RowEnter);
            dgvAveRangeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvAveRangeList_MouseDoubleClick);
            // PreviewKeyDown is raised before the grid handles the key, so the handler sees keys
            // that the grid would otherwise consume itself.
            dgvAveRangeList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgvAveRangeList_PreviewKeyDown);
            dgvAveRangeList.Enter += new System.EventHandler(dgvAveRangeList_Enter);

            // The delete and clear buttons act on the range list, and btnAddRange adds to it.
            btnRangeListDel.Click += new System.EventHandler(btnRangeListDel_Click);
            btnRangeListClear.Click += new System.EventHandler(btnRangeListClear_Click);
            btnAddRange.Click += new System.EventHandler(this.btnAddRange_Click);
            btnAveRun.Click += new System.EventHandler(btnAveRun_Click);
            btnAveAuto.Click += new System.EventHandler(btnAveAuto_Click);
            // The reload button and the target file grid below are wired separately from the
            // general input path.
            btnPrcEigerTargetReload.Click += new System.EventHandler(btnPrcEigerTargetReload_Click);
            btnAveInBrowse.Click += new System.EventHandler(this.btnPathBrowse_Click);
            btnAveMaskBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            btnAveOutBrowse.Click += new System.EventHandler(this.btnPathBrowse_Click);
            btnCounterFile.Click += new System.EventHandler(this.btnCounterFile_Click);


            // CellContentClick is raised for clicks on cell content, such as a check box or
            // button, not for clicks anywhere in the cell.
            dgvCategory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCategory_CellContentClick);
            dgvCategory.Leave += new System.EventHandler(this.DgvLeave);
            dgvCategory.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dgvCategory_PreviewKeyDown);
            dgvCategory.CellValueChanged += new DataGridViewCellEventHandler(dgvCategory_CellValueChanged);

            // This grid gets ControlEnter and ControlLeave further down, after its click and key
            // handlers.
            dgvPrcEigerTargetFile.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPrcEigerTargetFile_CellContentClick);
            dgvPrcEigerTargetFile.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dgvPrcEigerTargetFile_PreviewKeyDown);


            txtPrcAllAve.Enter += new System.EventHandler(ControlEnter);
            txtPrcAllAve.Leave += new System.EventHandler(ControlLeave);

            txtAveOutputPath.Enter += new System.EventHandler(ControlEnter);
            txtAveOutputPath.Leave += new System.EventHandler(ControlLeave);

            txtAveMaskFile.Enter += new System.EventHandler(ControlEnter);
            txtAveMaskFile.Leave += new System.EventHandler(ControlLeave);
            txtAveMaskFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtAveMaskFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);

            txtAveInputPath.Enter += new System.EventHandler(ControlEnter);
            // The input path box leaves through its own handler, not ControlLeave, so focus loss
            // on this field runs different code from the other path boxes.
            txtAveInputPath.Leave += new System.EventHandler(txtAveInputPath_Leave);
            txtAveInputPath.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            txtAveInputPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
            // The output path box gets its drag-drop handlers here, apart from its enter and leave
            // pair above. It also accepts drops through txtDir_DragDrop, like the input path.
            this.txtAveOutputPath.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            this.txtAveOutputPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);

            txtPrcEigerFilter.Enter += new System.EventHandler(ControlEnter);
            txtPrcEigerFilter.Leave += new System.EventHandler(ControlLeave);

            txtPrcEigerTargetAllName.Enter += new System.EventHandler(ControlEnter);
            txtPrcEigerTargetAllName.Leave += new System.EventHandler(ControlLeave);

            // ckbPrcAllAve, ckbAveSignificant, chkPrcEigerTargetAll and rdbUseFactor all reuse
            // ckb_CheckedChanged. The normalize check box and select-all check box each have their
            // own handler.
            ckbPrcAllAve.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
            ckbNormlize.CheckedChanged += new System.EventHandler(ckbNormlize_CheckedChanged);
            ckbAveSignificant.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);

            chkPrcEigerTargetAll.CheckedChanged += new System.EventHandler(this.ckb_CheckedChanged);
            chkPrcEigerTargetAllCheck.CheckedChanged += new System.EventHandler(this.chkPrcEigerTargetAllCheck_CheckedChanged);

            dgvPrcEigerTargetFile.Enter += new System.EventHandler(ControlEnter);
            dgvPrcEigerTargetFile.Leave += new System.EventHandler(ControlLeave);

            // For two radio buttons in one container, CheckedChanged is raised on both when the
            // choice moves: once on the button that clears and once on the one that checks.
            rdbUseFile.CheckedChanged += new System.EventHandler(rdbUseFile_CheckedChanged);
            rdbUseFactor.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // Both dark-option radio buttons share one handler, so it runs twice per switch, once
            // for each button.
            rdbNonDark.CheckedChanged += new System.EventHandler(rdbDarkOrNonDark_CheckedChanged);
            rdbUseDark.CheckedChanged += new System.EventHandler(rdbDarkOrNonDark_CheckedChanged);

            this.ntbAveAbsAverage.Enter += new System.EventHandler(ControlEnter);
            this.ntbAveAbsAverage.Leave += new System.EventHandler(NudLeave);

            this.ntbMultipleFactor.Enter += new System.EventHandler(ControlEnter);
            this.ntbMultipleFactor.Leave += new System.EventHandler(NudLeave);

            this.ntbSampleThickness.Enter += new System.EventHandler(ControlEnter);
            this.ntbSampleThickness.Leave += new System.EventHandler(NudLeave);

            this.ntbUseFactor.Enter += new System.EventHandler(ControlEnter);
            this.ntbUseFactor.Leave += new System.EventHandler(NudLeave);

            this.ntbAveSignificant.Enter += new System.EventHandler(ControlEnter);
            this.ntbAveSignificant.Leave += new System.EventHandler(NudLeave);

            // Each combo box here has its own SelectedIndexChanged handler. The event is also
            // raised when the index is changed by code.
            this.cmbFacility.SelectedIndexChanged += new System.EventHandler(cmbFacility_SelectedIndexChanged);
            this.cmbSubDark.SelectedIndexChanged += new System.EventHandler(cmbSubDark_SelectedIndexChanged);
            this.cmbNormCol.SelectedIndexChanged += new System.EventHandler(cmbNormCol_SelectedIndexChanged);
            this.cmbAveMulti.SelectedIndexChanged += new EventHandler(cmbAveMulti_SelectedIndexChanged);
        }
        /// <summary>
        /// Runs the per-tab z-order helpers in a fixed order. Each helper only reorders controls
        /// within their own parents.
        /// </summary>
        private void Set_tabMain_ZOrder()
        {
            Set_Calibration_ZOrder();
            Set_Averaging_ZOrder();
            Set_Subtraction_1_ZOrder();
        }
        /// <summary>
        /// Each BringToFront moves a control to the front of its parent's controls, so among
        /// siblings the control called last is drawn on top.
        /// </summary>
        private void Set_Calibration_ZOrder()
        {
            ///校正
            grpCalBC.BringToFront();
            // Called in sequence, the panels below end up above the group boxes above them if they
            // overlap within the same parent.
            grpCalWLSD.BringToFront();
            grpRefTilts.BringToFront();
            pnlParamHistory.BringToFront();
            pnlRefine.BringToFront();
            // The three refine check boxes are brought forward after the groups and panels, so
            // each ends up above any sibling it overlaps.
            ckbRefBC.BringToFront();
            ckbRefWL.BringToFront();
            ckbRefTilts.BringToFront();            
        }
        /// <summary>
        /// Same last-called-is-topmost rule as the calibration helper, applied to the averaging
        /// groups.
        /// </summary>
        private void Set_Averaging_ZOrder()
        {
            grpAveInput.BringToFront();
            grpAveOutput.BringToFront();
            grpAveNormlize.BringToFront();
            // The normalize check box comes after grpAveNormlize, and rdbUseFile after grpUseFile,
            // so each control stays visible above the group it sits on.
            ckbNormlize.BringToFront();
            grpUseFile.BringToFront();
            rdbUseFile.BringToFront();
            pnlNonOrDark.BringToFront();
        }
        /// <summary>
        /// The first subtraction tab needs only its user control raised.
        /// </summary>
        private void Set_Subtraction_1_ZOrder()
        {
            uclSub1.BringToFront();
        }
        /// <summary>
        /// Orders the form's top-level controls from back to front: background, then tab control,
        /// then the viewer controls, and finally the status strip and overlay panels.
        /// </summary>
        private void SetControl_ZOrder()
        {
            // pbxBack goes first so every control brought forward later is drawn above it.
            pbxBack.BringToFront();
            tabMain.BringToFront();

            // The four viewer user controls come after tabMain, so if they overlap it among the
            // same siblings they are drawn over it, with uclAbsGc frontmost of the four.
            uclPlt.BringToFront();
            uclPict.BringToFront();
            uclAbs.BringToFront();
            uclAbsGc.BringToFront();

            // The tab helpers only reorder controls inside their own parents, so calling them here
            // does not move tabMain relative to the viewers.
            Set_tabMain_ZOrder();

            // These three come last, so pnlAuto is frontmost among its siblings, then
            // pnlInformation, then sttStatus.
            sttStatus.BringToFront();
            pnlInformation.BringToFront();
            pnlAuto.BringToFront();
        }
        //-------------------------------------------------
        // TabStop
        //-------------------------------------------------
        private void SetTabIndex()
        {
            // TabIndex is compared only among controls with the same parent, so a single counter
            // numbers this level's controls 0 through 6.
            int ii = 0;
            menuStrip1.TabIndex = ii++;
            tabMain.TabIndex = ii++;

            // The information panel gets index 2, right after the tab control, and the viewers
            // follow as 3 to 6, in a different order from the z-order above.
            pnlInformation.TabIndex = ii++;
            uclPict.TabIndex = ii++;
            uclPlt.TabIndex = ii++;
            uclAbs.TabIndex = ii++;
            uclAbsGc.TabIndex = ii++;

            // Each tab page helper restarts its own numbering, because its controls belong to
            // other containers.
            SetTabIdx_Detector();
            SetTabIdx_Mask();
            SetTabIdx_Calibration();
            SetTabIdx_Averaging();
            SetTabIdx_Subtraction_1();
            SetTabIdx_Subtraction_2();
            SetTabIdx_Subtraction_3();
            SetTabIdx_AbsW();
            SetTabIdx_AbsGc();
        }
        /// <summary>
        /// Numbers the mask tab's controls. The counter resets to 0 whenever the code moves to
        /// controls of a different parent.
        /// </summary>
        private void SetTabIdx_Mask()
        {
            int ii;
            ii = 0;
            // grpMsk is 0 and btnMskSave is 1, so Tab visits the whole group before the save
            // button.
            grpMsk.TabIndex = ii++;
            btnMskSave.TabIndex = ii++;
            // Restarts at 0 for the controls inside the mask group: btnMskDraw is 0 through
            // grpMskValue at 5.
            ii = 0;
            btnMskDraw.TabIndex = ii++;
            grpMskSetting.TabIndex = ii++;
            pnlMskImg.TabIndex = ii++;
            pnlMskMsk.TabIndex = ii++;
            btnMskMaskClear.TabIndex = ii++;
            grpMskValue.TabIndex = ii++;
            // The image and mask file rows each pair a text box at 0 with its browse button at 1.
            ii = 0;
            txtMskImgFile.TabIndex = ii++;
            btnMskImgBrowse.TabIndex = ii++;
            ii = 0;
            txtMskMaskFile.TabIndex = ii++;
            btnMskMaskBrowse.TabIndex = ii++;
            // Sets the order of the value conditions: the less-than-zero check comes first, then
            // the greater-than option and its box, then the range option and panel, and the action
            // buttons last, ending with btnMskSet at 10.
            ii = 0;
            ckbMskLess0.TabIndex = ii++;
            pnlMskInc.TabIndex = ii++;
            ckbMskGreater.TabIndex = ii++;
            ntbMskGreater.TabIndex = ii++;
            ckbMskRange.TabIndex = ii++;
            pnlMskRange.TabIndex = ii++;
            btnMskPaint.TabIndex = ii++;
            btnMskUniformity.TabIndex = ii++;
            pnlMskAddMask.TabIndex = ii++;
            btnMskReadMask.TabIndex = ii++;
            btnMskSet.TabIndex = ii++;
            // ckbMskInclude0 is the only control numbered at this level.
            ii = 0;
            ckbMskInclude0.TabIndex = ii++;
            ii = 0;
            txtMskAddMask.TabIndex = ii++;
            btnMskAddMaskBrowse.TabIndex = ii++;
            // The range grid comes first, then the range group, then the modify and add buttons.
            ii = 0;
            dgvMskRange.TabIndex = ii++;
            grpMskRange.TabIndex = ii++;
            btnMskModRange.TabIndex = ii++;
            btnMskAddRange.TabIndex = ii++;
            ii = 0;
            pnlMskRangeSt.TabIndex = ii++;
            pnlMskRangeLt.TabIndex = ii++;
            ii = 0;
            ntbMskLeftX.TabIndex = ii++;
            ntbMskLeftY.TabIndex = ii++;
            ii = 0;
            ntbMskRightX.TabIndex = ii++;
            ntbMskRightY.TabIndex = ii++;
        }
        /// <summary>
        /// Numbers the calibration tab the same way: one counter, restarted for each parent
        /// container.
        /// </summary>
        private void SetTabIdx_Calibration()
        {
            int ii;
            ///校正           
            ii = 0;
            // Top-level order runs from file and detector groups through settings, refine and
            // history, ending with the register and save buttons at 5 and 6.
            grpCalFile.TabIndex = ii++;
            grpCalDetector.TabIndex = ii++;
            grpCalSetting.TabIndex = ii++;
            pnlRefine.TabIndex = ii++;
            pnlParamHistory.TabIndex = ii++;
            btnRegist.TabIndex = ii++;
            btnCalSave.TabIndex = ii++;

            ii = 0;
            btnCalLoad.TabIndex = ii++;

            ii = 0;
            btnCalDraw.TabIndex = ii++;
            pnlCalImg.TabIndex = ii++;
            pnlCalMask.TabIndex = ii++;
            btnCalMaskClear.TabIndex = ii++;
            grpCalBC.TabIndex = ii++;
            grpCalWLSD.TabIndex = ii++;
            grpRefTilts.TabIndex = ii++;
            ckbRefSurveyPoint.TabIndex = ii++;
            ckbRefDisplay.TabIndex = ii++;
            btnRefRedraw.TabIndex = ii++;
            grpCalCalibrant.TabIndex = ii++;

            // In each refine group the check box comes before the values it controls. For example,
            // ckbRefBC is 0 and pnlCalRefBC is 1, with centre X and Y as 0 and 1 inside that
            // panel.
            ii = 0;
            ckbRefBC.TabIndex = ii++;
            pnlCalRefBC.TabIndex = ii++;
            ii = 0;
            ntbCenterX.TabIndex = ii++;
            ntbCenterY.TabIndex = ii++;

            // The wavelength and distance radio buttons each come right before their value box, at
            // 0–1 and 2–3.
            ii = 0;
            ckbRefWL.TabIndex = ii++;
            pnlInput01.TabIndex = ii++;
            ii = 0;
            rdbWavelength.TabIndex = ii++;
            ntbWaveLength.TabIndex = ii++;
            rdbDistance.TabIndex = ii++;
            ntbDistance.TabIndex = ii++;

            ii = 0;
            ckbRefTilts.TabIndex = ii++;
            ntbHorizontal.TabIndex = ii++;
            ntbVertical.TabIndex = ii++;

            // The calibrant combo and its load button come first, then the D list panel, its
            // scroll bar and the add panel.
            ii = 0;
            cmbCalibrant.TabIndex = ii++;
            btnCalibLoad.TabIndex = ii++;
            pnlD.TabIndex = ii++;
            vsbChb.TabIndex = ii++;
            pnlCalAdd.TabIndex = ii++;
            ii = 0;
            ckbAdd.TabIndex = ii++;
            ntbD_Add.TabIndex = ii++;
            ntbD_AddW.TabIndex = ii++;
            ii = 0;
            ntbSector.TabIndex = ii++;
            btnRefine.TabIndex = ii++;
            // The history grid comes before its clear and set buttons.
            ii = 0;
            dgvCalParamHistory.TabIndex = ii++;
            btnHistoryClear.TabIndex = ii++;
            btnParamSet.TabIndex = ii++;
        }
        /// <summary>
        /// Numbers the averaging tab's controls, restarting at 0 for each parent container.
        /// </summary>
        private void SetTabIdx_Averaging()
        {
            int ii;

            ///平均整形           
            ii = 0;
            // Input and output groups lead, and the auto and run buttons close the tab at 5 and 6.
            grpAveInput.TabIndex = ii++;
            grpAveOutput.TabIndex = ii++;
            grpI_pUnit.TabIndex = ii++;
            ckbAveSignificant.TabIndex = ii++;
            ntbAveSignificant.TabIndex = ii++;
            btnAveAuto.TabIndex = ii++;
            btnAveRun.TabIndex = ii++;

            // The data group is the only control numbered at this level.
            ii = 0;
            grpAveData.TabIndex = ii++;
            ii = 0;
            pnlAveInput.TabIndex = ii++;
            pnlAveMaskFile.TabIndex = ii++;
            ii = 0;
            txtAveInputPath.TabIndex = ii++;
            btnAveInBrowse.TabIndex = ii++;
            ii = 0;
            txtAveMaskFile.TabIndex = ii++;
            btnAveMaskBrowse.TabIndex = ii++;
            // The three processing groups are numbered 0 to 2, in the order all, Eiger all, then
            // range.
            ii = 0;
            grpPrcAll.TabIndex = ii++;
            grpPrcEigerAll.TabIndex = ii++;
            grpPrcRange.TabIndex = ii++;
            ii = 0;
            ckbPrcAllIndiv.TabIndex = ii++;
            ckbPrcAllAve.TabIndex = ii++;
            pnlPrcAllAve.TabIndex = ii++;
            ii = 0;
            txtPrcAllAve.TabIndex = ii++;
            // Eiger controls run from the filter box through the target grid and reload button to
            // the individual and all-in-one options.
            ii = 0;
            txtPrcEigerFilter.TabIndex = ii++;
            chkPrcEigerTargetAllCheck.TabIndex = ii++;
            dgvPrcEigerTargetFile.TabIndex = ii++;
            btnPrcEigerTargetReload.TabIndex = ii++;
            chkPrcEigerTargetIndiv.TabIndex = ii++;
            chkPrcEigerTargetAll.TabIndex = ii++;
            pnlPrcAllAve.TabIndex = ii++;
            pnlPrcEigerIndividual.TabIndex = ii++;
            ii = 0;
            txtPrcEigerTargetAllName.TabIndex = ii++;
            // The range list grid comes before its clear, delete and add buttons.
            ii = 0;
            dgvAveRangeList.TabIndex = ii++;
            btnRangeListClear.TabIndex = ii++;
            btnRangeListDel.TabIndex = ii++;
            btnAddRange.TabIndex = ii++;

            // The output panel, column and multi combos, then the normalize check box ahead of its
            // group.
            ii = 0;
            pnlAveOutput.TabIndex = ii++;
            cmbAveOutCol.TabIndex = ii++;
            cmbAveMulti.TabIndex = ii++;
            ckbNormlize.TabIndex = ii++;
            grpAveNormlize.TabIndex = ii++;
            ii = 0;
            txtAveOutputPath.TabIndex = ii++;
            btnAveOutBrowse.TabIndex = ii++;
            ii = 0;
            rdbUseFactor.TabIndex = ii++;
            pnlUseFactor.TabIndex = ii++;
            rdbUseFile.TabIndex = ii++;
            grpUseFile.TabIndex = ii++;
            // In the counter-file group the facility combo leads, followed by the counter file
            // button, its combo and the standard factor panel.
            ii = 0;
            cmbFacility.TabIndex = ii++;
            btnCounterFile.TabIndex = ii++;
            cmbAveCounterFile.TabIndex = ii++;
            pnlAveStdFactor.TabIndex = ii++;
            // The dark and column combos come before the dark panel, thickness and multiple
            // factor.
            ii = 0;
            cmbSubDark.TabIndex = ii++;
            cmbNormCol.TabIndex = ii++;
            pnlNonOrDark.TabIndex = ii++;
            ntbSampleThickness.TabIndex = ii++;
            ntbMultipleFactor.TabIndex = ii++;
            // The dark options come before the absolute average box.
            ii = 0;
            rdbUseDark.TabIndex = ii++;
            rdbNonDark.TabIndex = ii++;
            ntbAveAbsAverage.TabIndex = ii++;
            ii = 0;
            cmbAveOutCol.TabIndex = ii++;
            // The two Eiger naming-rule radio buttons are numbered 0 and 1.
            ii = 0;
            rdbEigerRuleDatalist.TabIndex = ii++;
            rdbEigerRuleSerial.TabIndex = ii++;
        }

        /// <summary>
        /// The subtraction tab's user control gets 0, so it is first among its siblings.
        /// </summary>
        private void SetTabIdx_Subtraction_1()
        {
            int ii = 0;
            uclSub1.TabIndex = ii++;
        }

        private void SetTabIdx_Subtraction_2()
        {
            int ii = 0;
            uclSub2.TabIndex = ii++;
        }

        private void SetTabIdx_Subtraction_3()
        {
            int ii = 0;
            uclSub3.TabIndex = ii++;
        }

        /// <summary>
        /// Numbers the detector tab, restarting the counter for each container.
        /// </summary>
        private void SetTabIdx_Detector()
        {
            int ii;
            /// 検出器
            ii = 0;
            // Tab goes through the detector group, its Set button, the output image group and then
            // the output button.
            grpDetc.TabIndex = ii++;
            btnDetcSet.TabIndex = ii++;
            grpDetcOutputImage.TabIndex = ii++;
            btnDetcOutput.TabIndex = ii++;

            // Name, file type and model combos, then the custom panel.
            ii = 0;
            cmbDetcName.TabIndex = ii++;
            cmbDetcFileType.TabIndex = ii++;            
            cmbDetcModel.TabIndex = ii++;
            pnlDetcCustom.TabIndex = ii++;

            // Width comes before height inside the custom panel.
            ii = 0;
            ntbDetcWidth.TabIndex = ii++;
            ntbDetcHeight.TabIndex = ii++;

            // The input panel, then the average and add radio buttons, then the output panel.
            ii = 0;
            pnlDetcInput.TabIndex = ii++;
            rdbDetcAve.TabIndex = ii++;
            rdbDetcAdd.TabIndex = ii++;
            pnlDetcOutput.TabIndex = ii++;

            // Each path row puts the text box at 0 and its browse button at 1.
            ii = 0;
            txtDetcInput.TabIndex = ii++;
            btnDetcInputBrowse.TabIndex = ii++;

            ii = 0;
            txtDetcOutput.TabIndex = ii++;
            btnDetcOutputBrowse.TabIndex = ii++;
        }

        /// <summary>
        /// The W user control gets index 0, first among its siblings.
        /// </summary>
        private void SetTabIdx_AbsW()
        {
            int ii = 0;
            uclCtrlW.TabIndex = ii++;
        }

        /// <summary>
        /// The Gc user control gets index 0, first among its siblings.
        /// </summary>
        private void SetTabIdx_AbsGc()
        {
            int ii = 0;
            uclCtrlGc.TabIndex = ii++;
        }

        #endregion
    }
}
