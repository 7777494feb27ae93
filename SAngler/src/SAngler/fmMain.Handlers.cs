/*
 * Event handlers and helpers for the main form. They paint the match-rate indicator and format
 * value labels, apply detector settings, start image output, fill the information grid, and put
 * dropped files or folders into text boxes. Many setters check InvokeRequired and marshal control
 * writes through Invoke, so worker threads can call them. Detector choices go from the combo and
 * numeric controls into m_stCalibrationDetector, which then drives configuration, averaging
 * settings and the reloading of absorption data. The auto panel is dragged through a mouse down,
 * move and up sequence that shares m_bAutoPanelMove and m_pAutoPanelPos.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Concurrent;
using System.Reflection;
using System.Management;
using System.Text.RegularExpressions;
using RemoteTranceObject;
using clsImgAggrPrj;

namespace SAngler {
    public partial class fmMain : clsInvisibleForm {

        /// <summary>
        /// Set a color to the correct percentage control.
        /// </summary>
        /// <param name="dMatch">Match rate value(0.0～1.0).</param>
        /// <param name="bDef">Whether to clear.</param>
        private void pbxCalMatch_SetColor(double dMatch, bool bDef) {
            // The previous bitmap is disposed before a new one is made, so repeated calls do not
            // pile up GDI images. Setting Image to null afterwards keeps the box from drawing a
            // disposed bitmap.
            if (pbxCalMatch.Image != null) {
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(delegate { pbxCalMatch.Image.Dispose(); }));
                    Invoke(new MethodInvoker(delegate { pbxCalMatch.Image = null; }));
                } else {
                    pbxCalMatch.Image.Dispose();
                    pbxCalMatch.Image = null;
                }
            }
            // A new bitmap sized to the picture box's current size is made on every call, so a
            // resized box is filled completely.
            Bitmap bmp = new Bitmap(pbxCalMatch.Width, pbxCalMatch.Height);
            Color setColor = SystemColors.Control;
            Graphics g = Graphics.FromImage(bmp);
            string sMsg = "";
            try {
                // Thresholds: below 0.5 is OrangeRed, 0.5 up to but not including 0.8 is Gold, and
                // 0.8 or more is MediumSeaGreen, so 0.79 gives Gold and 0.8 gives green. With
                // bDef, or with NaN (every comparison is false), the colour stays
                // SystemColors.Control and the indicator looks blank.
                if (!bDef) {
                    if (dMatch < 0.5) {
                        setColor = Color.OrangeRed;
                    } else if (0.5 <= dMatch && dMatch < 0.8) {
                        setColor = Color.Gold;
                    } else if (0.8 <= dMatch) {
                        setColor = Color.MediumSeaGreen;
                    }
                }
                g.FillRectangle(
                       new SolidBrush(setColor),
                       0, 0,
                       bmp.Width, bmp.Height);

            } catch (Exception ex) {
                sMsg = "Err pbxCalMatch_SetColor: " + ex.Message;
                CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);
            } finally {
                if (g != null) {
                    g.Dispose();
                    g = null;
                }
                // The bitmap is assigned in finally, so the box still gets an image if filling
                // failed. In that case it is just an unpainted bitmap.
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(delegate { pbxCalMatch.Image = bmp; }));
                } else {
                    pbxCalMatch.Image = bmp;
                }
            }
        }


        private void lblCalMatch_SetText(double dMatch, bool bDef) {
            string sMsg = DEF_STR;
            if (!bDef) {
                // The fraction becomes a percentage rounded to one decimal: 0.8765 becomes 87.65,
                // rounded away from zero to 87.7, shown as "87.7". The format keeps at least one
                // integer digit, so 0.004 shows as "0.4".
                sMsg = Math.Round((dMatch * 100), 1, MidpointRounding.AwayFromZero).ToString("##0.0");
            }
            // The suffix is appended in both cases, so a cleared label reads DEF_STR followed by "
            // %".
            sMsg += " %";
            ControlSetText(lblCalMatch, sMsg);
        }

        private void btnDetcSet_Click(object sender, EventArgs e) {
            string sMsg = "";
            // Invalid entries show the validation message and leave every setting unchanged.
            if (!CheckDetectorEntry(ref sMsg)) {
                clsCommonUtil.showMsg(sMsg);
                return;
            }
            // Only Yes continues and applies the settings. No and Cancel abort.
            if (clsCommonUtil.showMsg("Set as the initial value?", MessageBoxButtons.YesNoCancel)
                != DialogResult.Yes) {
                return;
            }
            // The detector's SelectedIndex indexes the configured FileType list, and the model
            // combo's index then indexes that entry's DetectorType list. Each combo must point
            // inside its list, or the indexing throws.
            clsFileType detc = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[cmbDetcName.SelectedIndex];
            m_stCalibrationDetector.sId = detc.Id;
            m_stCalibrationDetector.dPxWidth = detc.PixWidth;
            m_stCalibrationDetector.dPxHeight = detc.PixHeight;
            m_stCalibrationDetector.sModel = detc.DetectorType[cmbDetcModel.SelectedIndex].Id;
            m_stCalibrationDetector.lWidth = (long)ntbDetcWidth.Value;
            m_stCalibrationDetector.lHeight = (long)ntbDetcHeight.Value;
            m_stCalibrationDetector.sImgExtension = m_sDetcImgExtension[cmbDetcFileType.SelectedIndex];
            // The struct is stored in the configuration first, then echoed to the controls and
            // averaging info. Only after that are the absorption W and Gc data reinitialized and
            // reloaded, and the averaging settings updated.
            SetConfDetector(m_stCalibrationDetector);
            SetDetectorInfoToControl(m_stCalibrationDetector);
            SetAveDetectorInfo(m_stCalibrationDetector.sImgExtension,
                m_stCalibrationDetector.dPxWidth,
                m_stCalibrationDetector.dPxHeight);
            InitAbsW(true); LoadAbsW();
            InitAbsGc(true); LoadAbsGc();
            SetDetectorToAveSetting(m_stCalibrationDetector);
        }

        private void btnDetcOutput_Click(object sender, EventArgs e) {
            string sMsg = "";
            if (!CheckDetcOutputEntry(ref sMsg)) {
                clsCommonUtil.showMsg(sMsg);
                return;
            }
            // As with the detector setting, only Yes proceeds; No and Cancel stop the output.
            if (clsCommonUtil.showMsg("Output the image file?", MessageBoxButtons.YesNoCancel)
                != DialogResult.Yes) {
                return;
            }
            // The status label is set before output and marked done after prcOutputImageFile
            // returns. That method gets the same sender and event args as this click.
            SetStatuslbl("Image data processing...");
            SetDetcOutputImageInfo();
            this.prcOutputImageFile(sender, e);
            SetStatusDone();
        }

        private void dgvInfoItem_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            DataGridView dgv = (DataGridView)sender;
            int col = 0; int width = 0;
            // Only column 1 reacts. Text longer than 73 characters switches it to AllCells so the
            // column widens to fit; shorter text restores a fixed 575 pixels.
            col = 1; width = 575;
            if (e.ColumnIndex == col) {
                int num = dgvInfoItem.Rows[e.RowIndex].Cells[col].Value.ToString().Length;
                if (num > 73) {
                    dgvInfoItem.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                } else {
                    dgvInfoItem.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dgvInfoItem.Columns[col].Width = width;
                }
            }
        }

        private void dgvInfoItem_Set(string[] arrList = null) {
            // A null list leaves the grid as it is. A non-null list clears it and rebuilds it
            // inside BeginUpdate and EndUpdate.
            if (arrList != null) {
                clsGuiUtil.BeginUpdate(dgvInfoItem);
                DgvClear(dgvInfoItem);
                for (int i = 0; i < arrList.Length; i++) {
                    dgvInfoItem.Rows.Add();
                    // The row number i+1 goes through getDisitNumPadding with "0" and 3. Column 1
                    // holds the entry with each tab replaced by "--".
                    string iNum = clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 3);
                    dgvInfoItem.Rows[i].Cells[0].Value = iNum;
                    dgvInfoItem.Rows[i].Cells[1].Value
                        = arrList[i].Replace("\t", "--");
                }
                clsGuiUtil.EndUpdate(dgvInfoItem);
                dgvInfoItem.ScrollBars = ScrollBars.Both;
            }
        }

        /// <summary>
        /// Set the ntbMultipleFactor value.
        /// </summary>
        /// <param name="dValue">Set value.</param>
        public void ntbStandard_SetValue(double dValue) {
            // The value is written to ntbMultipleFactor. Casting NaN, infinity or a value outside
            // decimal's range to decimal throws OverflowException.
            if (InvokeRequired) {
                Invoke(new MethodInvoker(delegate {
                    ntbMultipleFactor.Value = (decimal)dValue;
                }));
                Invoke(new MethodInvoker(delegate { this.Refresh(); }));
            } else {
                ntbMultipleFactor.Value = (decimal)dValue;
                this.Refresh();
            }
        }

        /// <summary>
        /// Sets the value of the specified control.
        /// </summary>
        /// <param name="dValue">Setting value.</param>
        public void ntbAveAbsAverage_SetValue(double dValue) {
            // Values rejected by checkDoubleValueEnable are ignored, and the control keeps its
            // previous value.
            if (clsCommonUtil.checkDoubleValueEnable(dValue)) {
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(delegate {
                        ntbAveAbsAverage.Value = (decimal)dValue;
                    }));
                } else {
                    ntbAveAbsAverage.Value = (decimal)dValue;
                }
            }
        }

        private void rdbDarkOrNonDark_CheckedChanged(object sender, EventArgs e) {
            ctrlAveDark_SetEnabled();
            // The manual absorption average can only be typed when the non-dark option is
            // selected.
            ntbAveAbsAverage.Enabled = rdbNonDark.Checked;

            // With dark use on, the category grid refreshes only if the dark count average was
            // computed. Otherwise a fresh Dark category info with channel counts is stored at
            // index 0, replacing the earlier dark data.
            if (rdbUseDark.Checked) {
                if (GetDarkCountAverage()) {
                    dgvCategory_Set();
                }
            } else {
                clsCategoryDataInfo dataInfo =
                    new clsCategoryDataInfo(emFileCategory.Dark);
                dataInfo = m_cCategoryData.SetChCount(dataInfo, IsHdfData);
                m_cCategoryData.SetCategoryDataInfo(
                    emFileCategory.Dark, dataInfo, 0);
            }
        }

        private void lbl_SetTextDouble(
            Label lbl, double dValue, string sFormat, bool bDef) {
            // Formats with the caller's format string, so 1.23456 with "0.00" gives "1.23". bDef
            // shows DEF_STR instead.
            string sMsg = DEF_STR;
            if (!bDef) {
                sMsg = dValue.ToString(sFormat);
            }
            ControlSetText(lbl, sMsg);
        }

        private void pnlInformation_SetVisible(bool bVisible,
            string sTitleMsg = "", string[] arrList = null) {
            string sTitle = "Information";
            // An empty title keeps the default "Information". Enabled and Visible always change
            // together.
            if (sTitleMsg.Length > 0) {
                sTitle = sTitleMsg;
            }
            lblInfoTitle.Text = sTitle;
            pnlInformation.Enabled = bVisible;
            pnlInformation.Visible = bVisible;
            dgvInfoItem_Set(arrList);
            // The file count is 0 for a null list, which the grid code above also leaves
            // untouched.
            int iNum = 0;
            if (arrList != null) {
                iNum = arrList.Length;
            }
            clsGuiUtil.lblFileNum_SetText(lblInfoFileNum, dgvInfoItem, iNum);
            this.Refresh();
        }

        private void cmbNormCol_SelectedIndexChanged(object sender, EventArgs e) {
            // SelectedIndex -1 means no selection, so the dark average and grid refresh are
            // skipped. The grid refreshes only when the average succeeds.
            if ((cmbNormCol.SelectedIndex != -1) &&
                (GetDarkCountAverage())) {
                dgvCategory_Set();
            }
        }

        private void cmbAveMulti_SelectedIndexChanged(object sender, EventArgs e) {
            if (cmbAveMulti.SelectedIndex >= 0) {
                // m_stArrAvePixPitch is indexed in parallel with the combo items. The pitch is
                // formatted with the string returned by getFormatToString(5).
                lblAvePitch.Text
                    = m_stArrAvePixPitch[cmbAveMulti.SelectedIndex].dValue.ToString(
                    clsCommonUtil.getFormatToString(5));

            }
        }

        private void cmbSubDark_SelectedIndexChanged(object sender, EventArgs e) {
            // Enablement is updated before the dark average is recomputed. The category data is
            // passed on to the Averaging tab only when that succeeds.
            ctrlAveDark_SetEnabled();
            if (GetDarkCountAverage()) {
                SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);
            }
        }

        private void cmbDetcOutputFileType_SetItem() {
            clsGuiUtil.BeginUpdate(cmbDetcOutputFileType);
            cmbDetcOutputFileType.Items.Clear();
            // Items are added in array order, so a SelectedIndex maps straight to
            // DETECTOR_OUTPUT_IMAGE_EXTENSION. Selection is reset to -1 afterwards.
            for (int i = 0; i < DETECTOR_OUTPUT_IMAGE_EXTENSION.Length; i++) {
                cmbDetcOutputFileType.Items.Add(DETECTOR_OUTPUT_IMAGE_EXTENSION[i]);
            }
            cmbSelectIndex(cmbDetcOutputFileType, -1);
            clsGuiUtil.EndUpdate(cmbDetcOutputFileType);
        }

        private void ctrlAveDark_SetEnabled() {
            bool bCkbNormlize = ckbNormlize.Checked;
            bool bUseFile = rdbUseFile.Checked;
            bool bUseDark = rdbUseDark.Checked;
            int iIndex = cmbSubDark.SelectedIndex;
            bool bEnabled = false;
            // Editing is enabled only with normalization checked and file input chosen, and with
            // either dark use or a subtraction index of 1 or more. With normalize on, file input
            // and index 0, it stays disabled.
            if (bCkbNormlize && bUseFile) {
                if (bUseDark || (1 <= iIndex)) {
                    bEnabled = true;
                }
            }
            dgvCategory_SetEnable(bEnabled);
            // HDF data uses the Eiger image grid; other data uses the image file list.
            if (IsHdfData) {
                dgvImageEiger_SetEnable(bEnabled);
            } else {
                lstImageFile_SetEnable(bEnabled);
            }
        }

        private void clsFileInfo_OnTrance(clsFileInfo.clsFileInfoEventArg e) {
            // _bTrace is true only while ReceiveCommand runs, so code reached from it can tell a
            // traced command is being handled.
            _bTrace = true;
            string cmd = GetCommandString(e.Command);
            string sMsg = "OnTrace --> " +
                "Cmd=" + cmd + ", " +
                "Pt=" + e.Point.ToString() + ", " +
                "File=" + e.FileList.Length.ToString() + "\r\n";
            ReceiveCommand(e.Command, e.Point, e.FileList);
            _bTrace = false;
        }

        /// <summary>
        /// Same routing as the handler above, but to ReceiveEhcCommand, and _bTrace is left
        /// unchanged.
        /// </summary>
        private void Ehc_OnTrance(clsFileInfo.clsFileInfoEventArg e) {
            string cmd = GetCommandString(e.Command);
            string sMsg = "OnTrace --> " +
                "Cmd=" + cmd + ", " +
                "Pt=" + e.Point.ToString() + ", " +
                "File=" + e.FileList.Length.ToString() + "\r\n";
            ReceiveEhcCommand(e.Command, e.Point, e.FileList);
        }

        private void txtImageFile_TextChanged(object sender, EventArgs e) {
            TextBox txt = (TextBox)sender;
            // Any edit that makes the trimmed text differ from _HdfTempImageFile clears it, so the
            // stored temp path survives only while the box still shows it.
            if (!txt.Text.Trim().Equals(_HdfTempImageFile)) {
                _HdfTempImageFile = "";
            }
        }
        private void txtCalLoadFile_DragDrop(object sender, DragEventArgs e) {
            string sExt = ".cal";
            string sTxtPath = "";
            string sTxtName = "";
            string sMsg = "";
            string[] sFileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Whatever the box holds after the ".cal" drop helper is loaded. A rejected drop
            // therefore reloads the earlier text.
            clsGuiUtil.txtFile_DragDrop(txtCalLoadFile, sFileName, sExt);
            sTxtPath = txtCalLoadFile.Text.Trim();
            // A failed load logs the error, marks the status and clears the box. Only a successful
            // load fills the calibration info.
            if (!CLS_SETUP.CLS_CONF_PRC.loadCalibration(sTxtPath)) {
                sMsg = "Err LoadCalibrationFile: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
                SetStatuslbl("Calibration file loading...Err");
                CLS_LOG.HandleMessage(sMsg, true, true, m_bDebug);
                txtCalLoadFile.Text = "";
                return;
            }
            SetCalInfoData();
        }

        private void txtFile_DragDrop(object sender, DragEventArgs e) {
            TextBox txt = (TextBox)sender;
            string sExt = "";
            // The extension filter is chosen by control name. Image boxes follow the current
            // detector's extension. Unlisted names keep "", which the overload below treats as
            // accepting any file.
            switch (txt.Name) {
                case "txtMskImgFile":
                case "txtCalImgFile":
                    sExt = m_stCalibrationDetector.sImgExtension;
                    break;
                case "txtDetcOutput":
                    sExt = _sDetcOutputImageExtention;
                    break;
                case "txtMskAddMask":
                case "txtMskMaskFile":
                case "txtCalMaskFile":
                case "txtAveMaskFile":
                    sExt = ".mask";
                    break;
                case "txtCalLoadFile":
                    sExt = ".cal";
                    break;
            }
            string[] sFileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            txtFile_DragDrop(txt, sFileName, sExt);
        }

        private void txtFile_DragDrop(TextBox txt, string[] sFileName, string sExt) {
            // Only single-item drops are taken; with more items the text is left as it was. Focus
            // moves to the box either way.
            if (sFileName.Length == 1) {
                bool bSt = true;
                if (sExt.Length > 0) {
                    bSt = false;
                    if (clsCommonUtil.checkFileExtension(sFileName[0], sExt)) {
                        bSt = true;
                    }
                }
                if (bSt) {
                    if (InvokeRequired) {
                        Invoke(new MethodInvoker(delegate { txt.Text = sFileName[0].Trim(); }));
                    } else {
                        txt.Text = sFileName[0].Trim();
                    }
                }
            }
            txt.Focus();
        }

        private void txtDir_DragDrop(object sender, DragEventArgs e) {
            TextBox txt = (TextBox)sender;
            string[] sFileDir = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            txtDir_DragDrop(txt, sFileDir);
        }

        private void txtDir_DragDrop(TextBox txt, string[] sFileDir) {
            if (sFileDir.Length == 1) {
                string sMsg = "";
                // Only paths accepted by checkEntryPath are written, after trimming and
                // chkPathEnd.
                if (clsCommonUtil.checkEntryPath(sFileDir[0], ref sMsg)) {
                    string sPath = sFileDir[0].Trim();
                    sPath = clsCommonUtil.chkPathEnd(sPath);
                    if (InvokeRequired) {
                        Invoke(new MethodInvoker(delegate { txt.Text = sPath; }));
                    } else {
                        txt.Text = sPath;
                    }
                }
            }
            txt.Focus();
        }

        /// <summary>
        /// Start moving this panel with the mouse.
        /// </summary>
        private void pnlAuto_MouseDown(object sender, MouseEventArgs e) {
            // A drag starts only on a visible panel with the left button. The grab point is stored
            // in panel coordinates for the move handler.
            if (!pnlAuto.Visible) {
                return;
            }
            if (e.Button != MouseButtons.Left) {
                return;
            }
            Cursor.Current = Cursors.Hand;
            m_bAutoPanelMove = true;
            m_pAutoPanelPos = e.Location;
        }

        private void pnlAuto_MouseMove(object sender, MouseEventArgs e) {
            if (!m_bAutoPanelMove) {
                return;
            }
            // New position = current location + mouse position − grab point. For a panel at
            // (100,50) grabbed at (10,5) with the mouse at (30,8), it moves to (120,53). Only the
            // left and top edges are clamped at 0.
            int xPos = pnlAuto.Location.X + e.X - m_pAutoPanelPos.X;
            int yPos = pnlAuto.Location.Y + e.Y - m_pAutoPanelPos.Y;
            if (xPos <= 0) {
                xPos = 0;
            }
            if (yPos <= 0) {
                yPos = 0;
            }
            if (InvokeRequired) {
                Invoke(new MethodInvoker(delegate {
                    pnlAuto.Location = new Point(xPos, yPos);
                }));
                Invoke(new MethodInvoker(delegate {
                    this.Refresh();
                }));
            } else {
                pnlAuto.Location = new Point(xPos, yPos);
                this.Refresh();
            }
        }

        private void pnlAuto_MouseUp(object sender, MouseEventArgs e) {
            // Any button release ends the drag and restores the cursor.
            Cursor.Current = Cursors.Default;
            m_bAutoPanelMove = false;
        }

        private void txtDetcInput_TextChanged(object sender, EventArgs e) {
            string sDir = txtDetcInput.Text.Trim();
            // GetDetcTargetFile fills _arrDetcTargetFile for the typed folder. The count label
            // updates only when that array is non-null.
            GetDetcTargetFile(sDir, m_stCalibrationDetector.sImgExtension);
            if (_arrDetcTargetFile != null) {
                lblFileNum_SetText(lblDetcTargetNum, _arrDetcTargetFile.Length);
            }
        }

        private void txtAveInputPath_Leave(object sender, EventArgs e) {
            clsGuiUtil.control_Leave(sender, e);
            // The Python HDF helper is created once, only after a valid .h5 path, and reused
            // afterwards.
            if (IsHdfData) {
                string sImgFile = txtAveInputPath.Text.Trim();
                if (CheckEntryHdfFile(sImgFile)) {
                    if (Python == null) {
                        Python = new clsEigerHdfPythonFunc(
                            fmMain.STR_IMPORT_PYTHON, CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism, m_bDebug);
                    }
                }
            }
        }
        private bool CheckEntryHdfFile(string sFile) {
            bool bEnabled = true;
            // The file must be non-empty, exist and have an extension equal to ".h5" under
            // case-sensitive Equals.
            if (sFile.Length == 0) {
                bEnabled = false;
            } else if (!clsCommonUtil.chkFileExists(sFile)) {
                bEnabled = false;
            } else if (!((clsCommonUtil
                .getFileExtension(sFile))
                .Equals(".h5"))) {
                bEnabled = false;
            }
            return bEnabled;
        }

        private void dgvAveRangeList_Enter(object sender, EventArgs e) {
            // Switching scroll bars to None and back to Both inside an update block makes the grid
            // rebuild its scroll bars when it gains focus.
            clsGuiUtil.BeginUpdate(dgvAveRangeList);
            dgvAveRangeList.ScrollBars = ScrollBars.None;
            dgvAveRangeList.ScrollBars = ScrollBars.Both;
            clsGuiUtil.EndUpdate(dgvAveRangeList);
        }
        protected override void Dispose(bool disposing) {
            // Releases the designer component container before the base form's disposal.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
