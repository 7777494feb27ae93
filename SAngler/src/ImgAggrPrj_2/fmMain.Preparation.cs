/*
 * Helpers for the main form that check user entries, run file and folder dialogs, start long jobs
 * in fmProgress dialogs, and move values between the form's controls and the
 * CLS_SETUP.CLS_CONF_PRC settings. The check methods add one message line per problem to retErr
 * and return false if any check failed, so callers can show every problem at once. The job methods
 * map the progress dialog's result the same way: Cancel means interrupted, Abort means the
 * worker's own message from getErrMsg, and anything else counts as success. The list methods
 * change the shared lists ARR_SUBTRACT_SMP, ARR_ANALYSIS_LIST, ARR_RANGE_LIST and ARR_AVE_LIST,
 * then call the matching refresh method, which redraws the control from the list.
 */
namespace ImgAggrPrj_2
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class fmMain : clsInvisibleForm
    {
        
        /// <summary>
        /// Checks a detector set-up for drawing an image and runs every check without stopping at
        /// the first failure. Each failure adds a "- ..." line to retErr and clears the result.
        /// retErr is appended to, not reset, so a caller can gather messages from several checks
        /// into one text. The arrExt argument is not read.
        /// </summary>
        private bool fChkDrawImage(string sImage, string sMask, fmMain.stSetDetector stDetector, string[] arrExt, ref string retErr) {
            bool flg = true;
            if ((sImage.Length == 0))
            {
                retErr = (retErr + "- Please enter the image file.\r\n");
                flg = false;
            }
            else
            {
                if (CLS_COMMON.chkFileExists(sImage) == false)
                {
                    retErr = (retErr + "- The image file does not exist.\r\n");
                    flg = false;
                }
            }
            // The mask is optional: an empty path skips the check, and only a path that was
            // entered must exist.
            if ((sMask.Length > 0))
            {
                if (CLS_COMMON.chkFileExists(sMask) == false)
                {
                    retErr = (retErr + "- The mask file does not exist.\r\n");
                    flg = false;
                }
            }
            // A null name and an empty name give the same message, so the struct may come in with
            // unset strings.
            if (stDetector.sName == null)
            {
                retErr = (retErr + "- Please select the detector name.\r\n");
                flg = false;
            }
            else
            {
                if ((stDetector.sName.Length == 0))
                {
                    retErr = (retErr + "- Please select the detector name.\r\n");
                    flg = false;
                }
            }
            if (stDetector.sModel == null)
            {
                retErr = (retErr + "- Please select the detector model.\r\n");
                flg = false;
            }
            else
            {
                if ((stDetector.sModel.Length == 0))
                {
                    retErr = (retErr + "- Please select the detector model.\r\n");
                    flg = false;
                }
                else
                {
                    // Width and height are checked only when a model is set, so a missing model
                    // gives one message and not three.
                    if ((stDetector.lWidth <= 0))
                    {
                        retErr = (retErr + "- Please enter the image width.\r\n");
                        flg = false;
                    }
                    if ((stDetector.lHeight <= 0))
                    {
                        retErr = (retErr + "- Please enter the image height.\r\n");
                        flg = false;
                    }
                }
            }
            if (stDetector.sImgExtension == null)
            {
                retErr = (retErr + "- Please select the file type.\r\n");
                flg = false;
            }
            else
            {
                if ((stDetector.sImgExtension.Length == 0))
                {
                    retErr = (retErr + "- Please select the file type.\r\n");
                    flg = false;
                }
                else
                {
                    // When no image was entered, its missing value is already reported above and
                    // the type check is skipped. Otherwise the image's extension is used as the
                    // regex pattern and searched for inside the detector's extension text, so any
                    // match anywhere in that text passes.
                    if ((sImage.Length > 0))
                    {
                        string ext = CLS_COMMON.getFileExtension(sImage);
                        if ((System.Text.RegularExpressions.Regex.IsMatch(stDetector.sImgExtension, ext) == false))
                        {
                            retErr = (retErr + "- Chose a different file type.\r\n");
                            flg = false;
                        }
                    }
                }
            }
            return flg;
        }
        
        /// <summary>
        /// Checks the detector controls on the form, not a struct, and resets retErr first, so the
        /// returned text holds only this check's messages. A SelectedIndex of -1 means nothing was
        /// chosen in that combo box.
        /// </summary>
        private bool fChkDetectorEntry(ref string retErr) {
            bool flg = true;
            retErr = "";
            if ((this.cmbDetcName.SelectedIndex == -1))
            {
                retErr = (retErr + "- Please select the detector name.\r\n");
                flg = false;
            }
            if ((this.cmbDetcModel.SelectedIndex == -1))
            {
                retErr = (retErr + "- Please select the detector model.\r\n");
                flg = false;
            }
            else
            {
                // As in fChkDrawImage, the size boxes are checked only once a model is chosen.
                if ((this.ntbDetcWidth.Value <= 0))
                {
                    retErr = (retErr + "- Please enter the image width.\r\n");
                    flg = false;
                }
                if ((this.ntbDetcHeight.Value <= 0))
                {
                    retErr = (retErr + "- Please enter the image height.\r\n");
                    flg = false;
                }
            }
            if ((this.cmbDetcFileType.SelectedIndex == -1))
            {
                retErr = (retErr + "- Please select the file type.\r\n");
                flg = false;
            }
            return flg;
        }
        
        /// <summary>
        /// Shows a save dialog, then decides what to save from the sender control's Name. Only
        /// "btnMskSave" (mask file, run in a progress dialog) and "btnCalSave" (calibration file,
        /// saved on this thread) do any work. For any other name nothing is written and no message
        /// appears, because retOk stays empty. The final message is shown only when retOk has text.
        /// </summary>
        private void fSaveFile(object sender, EventArgs e, string filter, string defexe = "", string initfile = "") {
            Control objCtl = ((Control)(sender));
            string retFile = "";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = defexe;
            dlg.AddExtension = true;
            dlg.RestoreDirectory = true;
            dlg.Filter = filter;
            dlg.FilterIndex = 1;
            dlg.FileName = initfile;
            string retOk = "";
            string retErr = "";
            if ((dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                retFile = dlg.FileName;
                // The chosen file name is checked before any work starts. If the check fails, its
                // error text is shown and the method returns at once.
                if ((CLS_COMMON.chkSaveFile(CLS_COMMON.getFileName(retFile)) == false))
                {
                    CLS_COMMON.showMsg(CLS_COMMON.getErrMsg(), 0);
                    return;
                }
                if ((objCtl.Name == "btnMskSave"))
                {
                    // Buttons are locked for the whole save and unlocked after any result.
                    // MSK_SAVE_FILE is set before the progress dialog starts bwSaveMask_DoWork.
                    this.fLockBtn(false, false);
                    MSK_SAVE_FILE = retFile;
                    fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwSaveMask_DoWork));
                    fmProg.Text = "Save MaskFile";
                    DialogResult result = fmProg.ShowDialog(this);
                    if ((result == System.Windows.Forms.DialogResult.Cancel))
                    {
                        retErr = "Saving was interrupted.";
                        CLS_COMMON.showMsg(retErr, 0);

                        CLS_LOG.WriteOneLine("Err SaveMaskData.", true);
                    }
                    else
                    {
                        if ((result == System.Windows.Forms.DialogResult.Abort))
                        {
                            retErr = fmProg.getErrMsg();
                            CLS_COMMON.showMsg(retErr, 0);

                            CLS_LOG.WriteOneLine("Err SaveMaskData.", true);
                        }
                        else
                        {
                            if ((result == System.Windows.Forms.DialogResult.OK))
                            { // Successful completion
                                retOk = "Complete!";
                                // After a mask is saved, the processed-pixel array is rebuilt at
                                // the configured image size, and the new file becomes the active
                                // mask in the config and on the averaging tab. It is then drawn
                                // through the draw button's handler.
                                uclPict.IMG_PROCESS_ARR = new bool[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight];
                                uclPict.FLG_PROCESS = false;
                                txtMskMaskFile.Text = retFile;
                                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = retFile;
                                this.ckbAveMask.Checked = true;
                                this.txtAveMaskFile.Text = retFile;
                                this.btnMskDraw_Click(this.btnMskDraw, e);
                            }
                        }
                    }
                    fmProg.Dispose();
                    this.fLockBtn(true, false);
                }
                else
                {
                    if ((objCtl.Name == "btnCalSave"))
                    {
                        // retOk starts as the success text and is replaced by the settings
                        // object's error text if saveCalibration fails. Either way the single
                        // message at the end reports the outcome.
                        retOk = "Complete!";

                        CLS_LOG.WriteOneLine("-->> SaveCalibrationData Start.", true);
                        CLS_LOG.WriteOneLine("CalibrationFile: " + retFile, true);

                        if ((CLS_SETUP.CLS_CONF_PRC.saveCalibration(retFile) == false))
                        {
                            retOk = CLS_SETUP.CLS_CONF_PRC.getErrMsg();

                            CLS_LOG.WriteOneLine("Err SaveCalibrationData.", true);
                        }

                        CLS_LOG.WriteOneLine("<<-- SaveCalibrationData End.", true);
                    }
                }
            }
            else
            {
                // If the dialog is cancelled, no message is shown.
                retOk = "";
            }
            dlg.Dispose();
            dlg = null;
            if ((retOk.Length > 0))
            {
                CLS_COMMON.showMsg(retOk, 0);
            }
        }
        
        private void fClosePnlSubSmpl() {
            // Setting FLG_SUBTRACTION_PNL to 0 marks that no subtraction sub-panel is open, before
            // the panel's controls are unlocked and focus goes back to the grid.
            FLG_SUBTRACTION_PNL = 0;
            this.fLockPnlSubSample(false);
            this.dgSmplFile.Focus();
        }
        
        private void fClosePnlSubAve(int idx) {
            FLG_SUBTRACTION_PNL = 0;
            this.fLockPnlSubAverage(false);
            // An idx of -1 means there is no row to select again. Any other value must be a valid
            // index into lstvSubAveList.Items.
            if ((idx != -1))
            {
                this.lstvSubAveList.Items[idx].Selected = true;
            }
            this.lstvSubAveList.Focus();
        }
        
        /// <summary>
        /// Rebuilds the range rings in uclPict, one ring per entry that fSetEnableCalibrantInfo
        /// leaves in ARR_REFINE_CALI_D. Both lists are cleared first, so rings from an earlier call
        /// do not remain. It returns false, after showing the message, only when fChkCalibDrawRing
        /// fails. Otherwise it returns true, even when the list is empty and no ring is drawn.
        /// </summary>
        private bool fSetRangeInfo(double centerX, double centerY, double wavelength, double distance, double pxWidth, double pxHeight, double horizontal, double vertical) {
            bool retVal = false;
            string strErrMsg = "";
            if ((this.fChkCalibDrawRing(ref strErrMsg) == false))
            {
                CLS_COMMON.showMsg(strErrMsg, 0);
                return retVal;
            }
            double cx = 0;
            double cy = 0;
            double wL = 0;
            double dist = 0;
            double pxW = 0;
            double pxH = 0;
            double hori = 0;
            double vert = 0;
            double q_val = 0;
            double sita = 0;
            double sita_rad = 0;
            double r_val = 0;
            int iWidth = 0;
            double l_val = 0;
            double r = 0;
            cx = centerX;
            cy = centerY;
            wL = wavelength;
            dist = distance;
            pxW = pxWidth;
            pxH = pxHeight;
            hori = horizontal;
            vert = vertical;
            ARR_REFINE_CALI_D.Clear();
            this.fSetEnableCalibrantInfo();
            uclPict.ARR_RANGERING.Clear();
            for (int i = 0; (i
                        <= (ARR_REFINE_CALI_D.Count - 1)); i = (i + 1))
            {
                // In q = 2π/(d·n) and sinθ = n·λ·q/(4π), n cancels, so sinθ = λ/(2d). Example: λ =
                // 1 and d = 2 give sinθ = 0.25 and θ ≈ 0.2527 rad. With dist = 100, r =
                // 100·tan(0.5054) ≈ 55.2, in the same units as dist. When λ/(2d) is above 1,
                // Math.Asin returns NaN and the radius becomes NaN.
                q_val = ((2
                            * (System.Math.PI
                                / (ARR_REFINE_CALI_D[i].d * ARR_REFINE_CALI_D[i].n))));
                sita = System.Math.Asin(((ARR_REFINE_CALI_D[i].n * wL * q_val) / (4 * System.Math.PI)));
                r_val = (dist * System.Math.Tan((2 * sita)));
                iWidth = ARR_REFINE_CALI_D[i].iWidth;
                // The band reaches from -iWidth to +iWidth around the ring radius.
                l_val = (-1
                            * iWidth);
                r = iWidth;
                System.Drawing.PointF pfCenter = new System.Drawing.PointF(((float)(cx)), ((float)(cy)));
                // A new slope-coordinate object is built for each ring from the same centre,
                // distance, pixel size and tilts. Its Left, Right, Top and Bottom rates,
                // multiplied by r_val, give the ring's reach in each direction. These rates are
                // read after setRadiusRate(r_val).
                clsImgAggrPrj.clsSlopeCoordinate refClsSlopeCoordinate = new clsImgAggrPrj.clsSlopeCoordinate(pfCenter, dist, pxW, pxH, hori, vert);
                refClsSlopeCoordinate.setRadiusRate(r_val);
                System.Drawing.Point[] refPtDrawRing = refClsSlopeCoordinate.getCoordinateArr(r_val, 60);
                uclPict.setRangeRingInfo(cx, cy, r_val, l_val, r, hori, vert, (r_val * refClsSlopeCoordinate.LeftRate), (r_val * refClsSlopeCoordinate.RightRate), (r_val * refClsSlopeCoordinate.TopRate), (r_val * refClsSlopeCoordinate.BottomRate), refPtDrawRing);
            }
            retVal = true;
            return retVal;
        }
        
        /// <summary>
        /// Opens a file dialog for the text box paired with the clicked button. If no text box is
        /// paired, no dialog is shown. The text changes only when the user confirms.
        /// </summary>
        private void fSelectFile(object sender, EventArgs e, string filter) {
            Control objCtl = ((Control)(sender));
            TextBox txtFile = this.fGetPairedWithTextbox(((Button)(objCtl)));
            if ((txtFile == null))
            {
                return;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = filter;
            dlg.Title = "Select the data file.";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            if ((dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                txtFile.Text = dlg.FileName;
            }
            dlg.Dispose();
            dlg = null;
        }
        
        /// <summary>
        /// Returns true and sets retFiles only when the user confirms. Otherwise retFiles keeps its
        /// value. With Multiselect off, FileNames holds the single chosen file. Any exception is
        /// shown as a message and the method returns false, and the dialog is disposed in every
        /// case.
        /// </summary>
        private bool fSelectFile(string filter, string path, bool multi, ref string[] retFiles) {
            OpenFileDialog dlg = new OpenFileDialog();
            bool ret = false;
            try
            {
                dlg.Filter = filter;
                dlg.Title = "select the file.";
                dlg.Multiselect = multi;
                // An empty path leaves the dialog's default starting folder.
                if ((path.Length > 0))
                {
                    dlg.InitialDirectory = path;
                }
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                if ((dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    ret = true;
                    retFiles = dlg.FileNames;
                }
            }
            catch (Exception ex)
            {
                CLS_COMMON.showMsg(ex.Message, 0);
            }
            finally
            {
                if ((dlg != null))
                {
                    dlg.Dispose();
                    dlg = null;
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Opens a folder dialog that starts at the paired text box's current path and writes the
        /// chosen folder back only on OK. If no text box is paired, nothing happens.
        /// </summary>
        private void fSelectFolder(object sender, EventArgs e) {
            string tmp = "";
            Control objCtl = ((Control)(sender));
            TextBox txtPath = this.fGetPairedWithTextbox(((Button)(objCtl)));
            if ((txtPath == null))
            {
                return;
            }
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            tmp = txtPath.Text;
            dlg.SelectedPath = tmp;
            dlg.Description = "Select the data folder.";
            dlg.ShowNewFolderButton = true;
            if ((dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                txtPath.Text = dlg.SelectedPath;
            }
            dlg.Dispose();
            dlg = null;
        }
        
        /// <summary>
        /// Scrolls the calibrant rows by hand. Every row panel of the selected calibrant is first
        /// moved to Top 999. Then five panels, starting at the scroll bar's Value, are placed one
        /// BACKPANEL_HEIGHT apart. Example: Value 3 puts panels 3 to 7 at 0, H, 2H, 3H and 4H.
        /// myD_Backs must hold an entry at Value + 4.
        /// </summary>
        private void vsbChb_Scroll(object sender, ScrollEventArgs e) {
            if ((this.cmbCalibrant.SelectedIndex != -1))
            {
                clsImgAggrPrj.clsCalibrantItem item = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[this.cmbCalibrant.SelectedIndex];
                for (int j = 0; (j
                            <= (item.Count - 1)); j = (j + 1))
                {
                    this.myD_Backs[j].Top = 999;
                }
                for (int j = 0; (j <= 4); j = (j + 1))
                {
                    this.myD_Backs[(this.vsbChb.Value + j)].Top = (BACKPANEL_HEIGHT * j);
                }
            }
        }
        
        /// <summary>
        /// Adds sample files to ARR_SUBTRACT_SMP and skips any whose full path is already listed,
        /// then refreshes the grid.
        /// </summary>
        private void fAddSubSmplList(string path, List<string> arrFile) {
            path = CLS_COMMON.chkPathEnd(path);
            for (int i = 0; (i
                        <= (arrFile.Count - 1)); i = (i + 1))
            {
                // The folder is normalised by chkPathEnd and joined to each entry, so arrFile
                // holds names relative to path.
                string strFile = (path + arrFile[i]);
                int iIndex = 0;
                // A linear search. iIndex reaches the list count only when no entry matched,
                // because a match breaks before the count goes up.
                for (int j = 0; (j
                            <= (ARR_SUBTRACT_SMP.Count - 1)); j = (j + 1))
                {
                    if (strFile.Equals(ARR_SUBTRACT_SMP[j].sFile))
                    {
                        break;
                    }
                    iIndex = (iIndex + 1);
                }
                if ((iIndex >= ARR_SUBTRACT_SMP.Count))
                {
                    string outPath = CLS_COMMON.chkPathEnd(this.txtSubSubOutput.Text.Trim());
                    string sFile0 = CLS_COMMON.getFileNameWithoutExtension(strFile);
                    // The output name is the input's name without its extension plus the first
                    // entry of SAVE_FILE_EXTENSION. The id is the list count before the add, and
                    // both factors start at 1.
                    string sFile = (sFile0 + CLS_SETUP.SAVE_FILE_EXTENSION[0]);
                    clsSubtractSample item = new clsSubtractSample();
                    item.iId = ARR_SUBTRACT_SMP.Count;
                    item.sFile = strFile;
                    item.sOutput = sFile;
                    item.dConc = 1;
                    item.dMulti = 1;
                    ARR_SUBTRACT_SMP.Add(item);
                }
            }
            this.dgSmplFile_Set();
        }
        
        /// <summary>
        /// Replaces ARR_ANALYSIS_LIST with the given entries as they are, then refreshes the list
        /// control. An empty arrFile leaves the list empty.
        /// </summary>
        private void fAddAnalysisList(string path, List<string> arrFile) {
            path = CLS_COMMON.chkPathEnd(path);
            ARR_ANALYSIS_LIST.Clear();
            for (int i = 0; (i
                        <= (arrFile.Count - 1)); i = (i + 1))
            {
                string strFile = arrFile[i];
                ARR_ANALYSIS_LIST.Add(strFile);
            }
            this.lstAnaList_Set();
        }

        /// <summary>
        /// Opens a new analysis plot form for cAna and registers it with CLS_ANAPLT and the
        /// analysis list control.
        /// </summary>
        public void fAddFrmAnaPlt(ImgAggrPrj_2.clsAnaFrmInfo cAna)
        {
            //Plt画像表示
            fmAnaPlt fmP = new fmAnaPlt(CLS_LOG,
                                    CLS_SETUP,
                                    LINKAGE_EXTERNAL_EXE,
                                    this,
                                    CLS_ANAPLT,
                                    DEBUG
                                );

            // Reading Handle creates the form's window handle if it does not yet exist, so cAna
            // holds the window before the form is shown. The data is set and the entry registered
            // before fLoad runs, and the list control is refreshed after the entry is added.
            cAna.hwndFrm = fmP.Handle;
            fmP.Show();
            fmP.fSetData(cAna);
            CLS_ANAPLT.addArrAnaListInfo(cAna);
            this.uclAna.updateList();
            fmP.fLoad();
        }

        /// <summary>
        /// Creates or edits a range entry. An idx equal to ARR_RANGE_LIST.Count means a new entry
        /// is appended. Any smaller idx edits that entry and puts it back at the same position.
        /// arrInfo must hold at least three values: id, process and name.
        /// </summary>
        private void fChgAverageList(int idx, string path, List<string> arrInfo, List<string> arrFile) {
            path = CLS_COMMON.chkPathEnd(path);
            clsImgAggrPrj.clsRangeSpecification item = null;
            if ((idx == ARR_RANGE_LIST.Count))
            {
                item = new clsImgAggrPrj.clsRangeSpecification();
            }
            else
            {
                item = ARR_RANGE_LIST[idx];
            }
            int rId = 0;
            // A value that does not parse leaves 0, so a bad id or process becomes 0 and not an
            // error.
            int.TryParse(arrInfo[0], out rId);
            int process = 0;
            int.TryParse(arrInfo[1], out process);
            item.Id = CLS_COMMON.getDisitNumPadding(rId.ToString(), "0", 3);
            item.Process = process;
            item.Name = arrInfo[2];
            // The entry's file items are rebuilt from arrFile. They are numbered from 0 in list
            // order, and each number is passed through getDisitNumPadding with "0" and 3, the same
            // call used for the entry's id.
            item.RangeItem.Clear();
            for (int i = 0; (i
                        <= (arrFile.Count - 1)); i = (i + 1))
            {
                clsImgAggrPrj.clsRangeItem rItem = new clsImgAggrPrj.clsRangeItem();
                rItem.No = CLS_COMMON.getDisitNumPadding(i.ToString(), "0", 3);
                rItem.FileName = arrFile[i];
                item.RangeItem.Add(rItem);
            }
            if ((idx == ARR_RANGE_LIST.Count))
            {
                ARR_RANGE_LIST.Add(item);
            }
            else
            {
                // RemoveAt followed by Insert at the same index keeps the entry in its place in
                // the list.
                ARR_RANGE_LIST.RemoveAt(idx);
                ARR_RANGE_LIST.Insert(idx, item);
            }
            this.lstvI_RangeList_Set();
        }

        /// <summary>
        /// Same create-or-edit rule as fChgAverageList, for ARR_AVE_LIST. arrInfo needs at least
        /// two values, id and name. The input folder is the normalised path, and the output folder
        /// is read from txtSubAveOutput at call time.
        /// </summary>
        private void fChgDatAveList(int idx, string path, List<string> arrInfo, List<string> arrFile) {
            path = CLS_COMMON.chkPathEnd(path);
            clsAverageSpecification item = null;
            if ((idx == ARR_AVE_LIST.Count))
            {
                item = new clsAverageSpecification();
            }
            else
            {
                item = ARR_AVE_LIST[idx];
            }
            int rId = 0;
            int.TryParse(arrInfo[0], out rId);
            item.iId = rId;
            item.sInput = path;
            item.sOutput = this.txtSubAveOutput.Text.Trim();
            item.sName = arrInfo[1];
            item.AveItem.Clear();
            for (int i = 0; (i
                        <= (arrFile.Count - 1)); i = (i + 1))
            {
                clsImgAggrPrj.clsRangeItem sItem = new clsImgAggrPrj.clsRangeItem();
                sItem.No = CLS_COMMON.getDisitNumPadding(i.ToString(), "0", 3);
                sItem.FileName = arrFile[i];
                item.AveItem.Add(sItem);
            }
            if ((idx == ARR_AVE_LIST.Count))
            {
                ARR_AVE_LIST.Add(item);
            }
            else
            {
                ARR_AVE_LIST.RemoveAt(idx);
                ARR_AVE_LIST.Insert(idx, item);
            }
            this.lstvSubAveList_Set();
        }
        
        /// <summary>
        /// Switches auto-run mode on or off together with everything that depends on it. While it
        /// is active, buttons are locked, the plot control leaves process mode, both timers run and
        /// the auto panel shows. Turning it off reverses each of these.
        /// </summary>
        private void fSetAutorunMode(bool active) {
            CLS_SETUP.AUTORUN_ON = active;
            this.btnAveAuto_BackColorSet(active);
            this.fLockBtn((active == false), true);
            this.uclPlt.setProcessMode((active == false));
            this.tmAutoShow.Enabled = active;
            this.tmAuto.Enabled = active;
            this.pnlAuto.Visible = active;
            this.pnlAuto.Enabled = active;
        }
        
        /// <summary>
        /// Runs the averaging worker in a progress dialog and returns false only for Cancel or
        /// Abort, after showing the message and logging the error. Any result other than OK also
        /// clears the plot's averaged parameter lists. For a result that is neither OK, Cancel nor
        /// Abort, the lists are cleared but true is still returned.
        /// </summary>
        private bool fAveragingPrc() {
            bool retFlg = true;
            string retErr = "";

            CLS_LOG.WriteOneLine("-->> Averaging Start.", true);

            fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwAggProcess_DoWork));
            fmProg.Text = "Averaging";
            DialogResult result = fmProg.ShowDialog(this);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                this.uclPlt.PLOT_AVE.arrParam.Clear();
                this.uclPlt.PLOT_EX_AVE.arrParam.Clear();
            }
            if ((result == System.Windows.Forms.DialogResult.Cancel))
            {
                retErr = "Processing was interrupted.";
                retFlg = false;
            }
            else
            {
                if ((result == System.Windows.Forms.DialogResult.Abort))
                {
                    retErr = fmProg.getErrMsg();
                    retFlg = false;
                }
            }
            fmProg.Dispose();
            if ((retFlg == false))
            {
                CLS_COMMON.showMsg(retErr, 0);

                CLS_LOG.WriteOneLine("Err fAveragingPrc.", true);
            }

            CLS_LOG.WriteOneLine("<<-- Averaging End.", true);

            return retFlg;
        }
        
        /// <summary>
        /// Same pattern for the .dat averaging worker. Nothing is cleared on failure here.
        /// </summary>
        private bool fDatAveragePrc() {
            bool retFlg = true;
            string retErr = "";

            CLS_LOG.WriteOneLine("-->> DatAveraging Start.", true);

            fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwDatAverage_DoWork));
            fmProg.Text = "DatAveraging";
            DialogResult result = fmProg.ShowDialog(this);
            if ((result == System.Windows.Forms.DialogResult.Cancel))
            {
                retErr = "dat Data Averaging was interrupted.";
                retFlg = false;
            }
            else
            {
                if ((result == System.Windows.Forms.DialogResult.Abort))
                {
                    retErr = fmProg.getErrMsg();
                    retFlg = false;
                }
            }
            fmProg.Dispose();
            if ((retFlg == false))
            {
                CLS_COMMON.showMsg(retErr, 0);

                CLS_LOG.WriteOneLine("Err fDatAveragePrc.", true);
            }

            CLS_LOG.WriteOneLine("<<-- DatAveraging End.", true);

            return retFlg;
        }
        
        /// <summary>
        /// Same pattern for the subtraction worker. The start and end log lines are written
        /// whatever the result.
        /// </summary>
        private bool fSubtractionPrc() {
            bool retFlg = true;
            string retErr = "";

            CLS_LOG.WriteOneLine("-->> Subtraction Start.", true);

            fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwSubtraction_DoWork));
            fmProg.Text = "Subtraction";
            DialogResult result = fmProg.ShowDialog(this);
            if ((result == System.Windows.Forms.DialogResult.Cancel))
            {
                retErr = "Subtracting was interrupted.";
                retFlg = false;
            }
            else
            {
                if ((result == System.Windows.Forms.DialogResult.Abort))
                {
                    retErr = fmProg.getErrMsg();
                    retFlg = false;
                }
            }
            fmProg.Dispose();
            if ((retFlg == false))
            {
                CLS_COMMON.showMsg(retErr, 0);

                CLS_LOG.WriteOneLine("Err fSubtractionPrc.", true);
            }

            CLS_LOG.WriteOneLine("<<-- Subtraction End.", true);

            return retFlg;
        }
        
        /// <summary>
        /// Same pattern for the ABS averaging worker.
        /// </summary>
        private bool fAbsAveragingPrc() {
            bool retFlg = true;
            string retErr = "";

            CLS_LOG.WriteOneLine("-->> ABS averaging Start.", true);

            fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwAbsAverage_DoWork));
            fmProg.Text = "ABS";
            DialogResult result = fmProg.ShowDialog(this);
            if ((result == System.Windows.Forms.DialogResult.Cancel))
            {
                retErr = "Processing was interrupted.";
                retFlg = false;
            }
            else
            {
                if ((result == System.Windows.Forms.DialogResult.Abort))
                {
                    retErr = fmProg.getErrMsg();
                    retFlg = false;
                }
            }
            fmProg.Dispose();
            if ((retFlg == false))
            {
                CLS_COMMON.showMsg(retErr, 0);

                CLS_LOG.WriteOneLine("Err fAbsAveragingPrc.", true);
            }

            CLS_LOG.WriteOneLine("<<-- ABS averaging End.", true);

            return retFlg;
        }
        
        /// <summary>
        /// Same pattern for the ABS calibration worker.
        /// </summary>
        private bool fAbsCalibrationPrc() {
            bool retFlg = true;
            string retErr = "";

            CLS_LOG.WriteOneLine("-->> ABS calibration Start.", true);
            
            fmProgress fmProg = new fmProgress("", new DoWorkEventHandler(this.bwAbsCalibration_DoWork));
            fmProg.Text = "ABS";
            DialogResult result = fmProg.ShowDialog(this);
            if ((result == System.Windows.Forms.DialogResult.Cancel))
            {
                retErr = "Processing was interrupted.";
                retFlg = false;
            }
            else
            {
                if ((result == System.Windows.Forms.DialogResult.Abort))
                {
                    retErr = fmProg.getErrMsg();
                    retFlg = false;
                }
            }
            fmProg.Dispose();
            if ((retFlg == false))
            {
                CLS_COMMON.showMsg(retErr, 0);

                CLS_LOG.WriteOneLine("Err fAbsCalibrationPrc.", true);
            }

            CLS_LOG.WriteOneLine("<<-- ABS calibration End.", true);

            return retFlg;
        }
        
        /// <summary>
        /// Applies the refined calibration results to the settings and the form. If any refined
        /// value is NaN, nothing is applied. Each group is applied only when its checkbox is
        /// ticked, and a changed value is shown in red.
        /// </summary>
        private void fSetRefineCaliParam() {
            if (((Double.IsNaN(AFTER_CALI_PARAM.pfCenter.X) | Double.IsNaN(AFTER_CALI_PARAM.pfCenter.Y))
                        | (Double.IsNaN(AFTER_CALI_PARAM.dDistance)
                        | (Double.IsNaN(AFTER_CALI_PARAM.dWaveLength)
                        | (Double.IsNaN(AFTER_CALI_PARAM.dHorizontal) | Double.IsNaN(AFTER_CALI_PARAM.dVertical))))))
            {
                CLS_COMMON.showMsg("Calibration cannot be carried out with accuracy by using this data.", 0);
                return;
            }
            List<string> retAry = new List<string>();
            string envInfo = "Reflect refine result.";
            retAry.Add(envInfo);
            // A comparison with "" that is greater than 0 holds for any non-empty text, so any
            // mask path given on the calibration tab becomes the active mask.
            if ((System.String.Compare(this.txtCalMaskFile.Text.Trim(), "") > 0))
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = this.txtCalMaskFile.Text.Trim();
                this.ckbAveMask.Checked = true;
                this.txtAveMaskFile.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
            }
            if ((this.ckbRefBC.Checked == true))
            {
                // Exact float comparison: the field turns red for any difference, however small.
                // The config value is written even when nothing changed.
                float tmpVal = AFTER_CALI_PARAM.pfCenter.X;
                if (tmpVal.Equals(BEFORE_CALI_PARAM.pfCenter.X) == false)
                {
                    this.ntbCenterX.ForeColor = Color.Red;
                    this.ntbCenterX.Value = ((decimal)(AFTER_CALI_PARAM.pfCenter.X));
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X = AFTER_CALI_PARAM.pfCenter.X;
                tmpVal = AFTER_CALI_PARAM.pfCenter.Y;
                if (tmpVal.Equals(BEFORE_CALI_PARAM.pfCenter.Y) == false)
                {
                    this.ntbCenterY.ForeColor = Color.Red;
                    this.ntbCenterY.Value = ((decimal)(AFTER_CALI_PARAM.pfCenter.Y));
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y = AFTER_CALI_PARAM.pfCenter.Y;
                envInfo = (" - BC: X=" + (AFTER_CALI_PARAM.pfCenter.X + (" Y=" + AFTER_CALI_PARAM.pfCenter.Y)));
                retAry.Add(envInfo);
            }
            if ((this.ckbRefWL.Checked == true))
            {
                // The distance and wavelength options are exclusive, so only one of them is
                // applied, and neither if no option is chosen.
                if ((this.rdbDistance.Checked == true))
                {
                    if (AFTER_CALI_PARAM.dDistance.Equals(BEFORE_CALI_PARAM.dDistance) == false)
                    {
                        this.ntbDistance.ForeColor = Color.Red;
                        this.ntbDistance.Value = ((decimal)(AFTER_CALI_PARAM.dDistance));
                    }
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance = AFTER_CALI_PARAM.dDistance;
                    envInfo = (" - Distance: " + AFTER_CALI_PARAM.dDistance);
                    retAry.Add(envInfo);
                }
                else
                {
                    if ((this.rdbWavelength.Checked == true))
                    {
                        if (AFTER_CALI_PARAM.dWaveLength.Equals(BEFORE_CALI_PARAM.dWaveLength) == false)
                        {
                            this.ntbWaveLength.ForeColor = Color.Red;
                            this.ntbWaveLength.Value = ((decimal)(AFTER_CALI_PARAM.dWaveLength));
                        }
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength = AFTER_CALI_PARAM.dWaveLength;
                        envInfo = (" - Wavelength: " + AFTER_CALI_PARAM.dWaveLength);
                        retAry.Add(envInfo);
                    }
                }
            }
            if ((this.ckbRefTitls.Checked == true))
            {
                if (AFTER_CALI_PARAM.dHorizontal.Equals(BEFORE_CALI_PARAM.dHorizontal) == false)
                {
                    this.ntbHorizontal.ForeColor = Color.Red;
                    this.ntbHorizontal.Value = ((decimal)(AFTER_CALI_PARAM.dHorizontal));
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH = AFTER_CALI_PARAM.dHorizontal;
                if (AFTER_CALI_PARAM.dVertical.Equals(BEFORE_CALI_PARAM.dVertical) == false)
                {
                    this.ntbVertical.ForeColor = Color.Red;
                    this.ntbVertical.Value = ((decimal)(AFTER_CALI_PARAM.dVertical));
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV = AFTER_CALI_PARAM.dVertical;
                envInfo = (" - Tilts: H=" + (AFTER_CALI_PARAM.dHorizontal + (" V=" + AFTER_CALI_PARAM.dVertical)));
                retAry.Add(envInfo);
            }
            // The log gets the heading line plus one line for each group applied. fLoadInput then
            // runs.
            CLS_LOG.Write(((string[])(retAry.ToArray())), true);
            this.fLoadInput();
        }
        
        /// <summary>
        /// Copies the calibration tab's values into CALIBRATION_INFO. cmbCalibrant must have a
        /// selection, because its SelectedIndex is used directly as an index. The detector's sName,
        /// sModel and sImgExtension must not be null.
        /// </summary>
        private void fSetCalibration() {
            int sector = 0;
            double val = ((double)(this.ntbCenterX.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.X = ((float)(val));
            val = ((double)(this.ntbCenterY.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.Y = ((float)(val));
            val = ((double)(this.ntbWaveLength.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.WaveLength = val;
            val = ((double)(this.ntbDistance.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Distance = val;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Calibrant = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[this.cmbCalibrant.SelectedIndex].Id;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.X = ((float)(((float)(this.ntbCenterX.Value))));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.Y = ((float)(((float)(this.ntbCenterY.Value))));
            // Name, pixel size and extension are copied only when set, so earlier values stay. The
            // image size, however, becomes 0 by 0 when no model is set.
            if ((this.m_stCalibrationDetector.sName.Length > 0))
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.FileType = this.m_stCalibrationDetector.sName;
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.PixWidth = this.m_stCalibrationDetector.dPxWidth;
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.PixHeight = this.m_stCalibrationDetector.dPxHeight;
            }
            long tmpWidth = 0;
            long tmpHeight = 0;
            if ((this.m_stCalibrationDetector.sModel.Length > 0))
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.DetectorType = this.m_stCalibrationDetector.sModel;
                tmpWidth = this.m_stCalibrationDetector.lWidth;
                tmpHeight = this.m_stCalibrationDetector.lHeight;
            }
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgWidth = tmpWidth;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgHeight = tmpHeight;
            if ((this.m_stCalibrationDetector.sImgExtension.Length > 0))
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgExtension = this.m_stCalibrationDetector.sImgExtension;
            }
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.SlopeH = ((double)(this.ntbHorizontal.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.SlopeV = ((double)(this.ntbVertical.Value));
            sector = ((int)(this.ntbSector.Value));
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Sector = sector;
        }
        
        private void fLoadConfCali() {
            // The sector is restored after fLoadCalibration.
            this.fLoadCalibration();
            this.ntbSector.Value = ((decimal)(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Sector));
        }
        
        /// <summary>
        /// Stores the cell and water file paths. It then builds the output path from the water
        /// file's folder and name without extension, plus clsDatSubtract's ABSSUB_FILE_EXTENSION.
        /// Example: a water file "w.x" in folder F gives F, then "w", then that extension.
        /// </summary>
        private void fSetAbsCalibrationInfo() {
            string val = "";
            val = this.txtAbsCalCell.Text.Trim();
            this.m_stAbsCalibration.sCellFile = val;
            val = this.txtAbsCalWater.Text.Trim();
            this.m_stAbsCalibration.sWaterFile = val;
            clsImgAggrPrj.clsDatSubtract cls = new clsImgAggrPrj.clsDatSubtract();
            val = this.txtAbsCalWater.Text.Trim();
            string path = CLS_COMMON.getDirectoryName(val);
            path = CLS_COMMON.chkPathEnd(path);
            string tmp0 = CLS_COMMON.getFileNameWithoutExtension(val);
            val = (path + (tmp0 + cls.ABSSUB_FILE_EXTENSION));
            this.m_stAbsCalibration.sOutputFile = val;
            cls = null;
        }
        
        /// <summary>
        /// Fills the ABS averaging settings and resets dAveValue to NaN. It returns true only when
        /// the counter-file column matching the facility id and the chosen target is found.
        /// Otherwise the path, file, facility and column fields are cleared. cmbAbsTarget must have
        /// a selected item, because SelectedItem is used without a null check.
        /// </summary>
        private bool fSetAbsAverageInfo() {
            bool retFlg = false;
            string val = "";
            this.m_stAbsAverage.dAveValue = double.NaN;
            val = this.txtAbsImgPath.Text.Trim();
            this.m_stAbsAverage.sImagePath = val;
            val = this.txtAbsCntFile.Text.Trim();
            this.m_stAbsAverage.sCounterFile = val;
            string cmpCol = this.lblAbsFacId.Text.Trim();
            this.m_stAbsAverage.sFacilityId = cmpCol;
            string column = this.cmbAbsTarget.SelectedItem.ToString();
            column = column.Trim();
            clsImgAggrPrj.clsCounterFile cnt = new clsImgAggrPrj.clsCounterFile();
            if ((CLS_SETUP.CLS_CONF_PRC.getCounterFileInfoToColName(cmpCol, column, ref cnt) == true))
            {
                this.m_stAbsAverage.sColId = cnt.Id;
                retFlg = true;
            }
            else
            {
                this.m_stAbsAverage.sImagePath = "";
                this.m_stAbsAverage.sCounterFile = "";
                this.m_stAbsAverage.sFacilityId = "";
                this.m_stAbsAverage.sColId = "";
                retFlg = false;
            }
            return retFlg;
        }
    }
}
