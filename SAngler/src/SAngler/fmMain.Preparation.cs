/*
 * Keeps the main window's status bar and progress counter current from any thread, and checks the
 * detector, calibration and output entries, adding one line per failed check to a shared error
 * string. It runs the long jobs (image output, mask save, averaging and the two subtractions) as
 * background workers inside a modal fmProgress dialog, then turns the dialog's result into a log
 * entry or message. It also rebuilds the averaging range lists from the grid, places calibration
 * range rings from ring spacings, and turns autorun mode on or off, cleaning up its state file
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;
using System.Diagnostics;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        #region Delegate.

        /// <summary>
        /// Starts a new progress run: the bar is reset to 0 and, when bCounter is set, the counter
        /// reads "[0/iMax]", so iMax 20 gives "[0/20]". UpdateStatus later reads the Maximum set
        /// here to build its own counter.
        /// </summary>
        public void SetStatus(string sStatus, int iMax, bool bCounter, bool bProgressVisible)
        {
            // Invoke blocks the worker thread until the UI thread has run the same method with the
            // same arguments; the return stops the worker from also touching the controls itself.
            if (this.InvokeRequired)
            {
                //別スレッドから、メインスレッドのコントロールを操作する。
                this.Invoke(new Delegate_SetStatusCounter(SetStatus), new object[] { sStatus, iMax, bCounter, bProgressVisible });
                return;
            }

            tsStatus_SetText(sStatus);

            string sCount = "";
            if (bCounter)
            {
                sCount = string.Format("[0/{0}]", iMax);
            }
            tsProgressCount.Text = sCount;
            tsProgressCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            tsProgressCount.Visible = bProgressVisible;

            // Maximum is set before Value is reset so that 0 is always inside the bar's range.
            tsProgress.Maximum = iMax;
            tsProgress.Value = 0;
            tsProgress.Visible = bProgressVisible;

            // Refresh repaints at once, so the new text shows even while the UI thread is still
            // busy with the caller's work.
            this.Refresh();
        }

        /// <summary>
        /// This overload always asks for the counter; it forwards to the four-argument UpdateStatus
        /// with bCounter set to true.
        /// </summary>
        public void UpdateStatus(string sStatus, int iValue, bool bProgressVisible)
        {
            if (this.InvokeRequired)
            {
                //別スレッドから、メインスレッドのコントロールを操作する。
                this.Invoke(new Delegate_SetStatus(UpdateStatus), new object[] { sStatus, iValue, bProgressVisible });
                return;
            }

            UpdateStatus(sStatus, iValue, true, bProgressVisible);
        }

        /// <summary>
        /// The counter takes its total from tsProgress.Maximum, so SetStatus(..., 20, ...) followed
        /// by UpdateStatus(..., 7, ...) shows "[7/20]". iValue must lie between 0 and that Maximum,
        /// or the progress bar throws ArgumentOutOfRangeException.
        /// </summary>
        public void UpdateStatus(string sStatus, int iValue, bool bCounter, bool bProgressVisible)
        {
            if (this.InvokeRequired)
            {
                //別スレッドから、メインスレッドのコントロールを操作する。
                this.Invoke(new Delegate_SetStatusCounter(UpdateStatus), new object[] { sStatus, iValue, bCounter, bProgressVisible });
                return;
            }

            tsStatus_SetText(sStatus);

            string sCount = "";

            if (bCounter)
            {
                sCount = string.Format("[{0}/{1}]",
                            iValue,
                            tsProgress.Maximum);
            }
            tsProgressCount.Text = sCount;
            tsProgressCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            tsProgressCount.Visible = bProgressVisible;

            // When the bar is hidden its value is left untouched, so it keeps whatever the last
            // visible call set.
            if (bProgressVisible)
            {
                tsProgress.Value = iValue;
            }
            tsProgress.Visible = bProgressVisible;

            this.Refresh();
        }

        /// <summary>
        /// Writes the main status label, moving the write onto the UI thread through an anonymous
        /// MethodInvoker that captures str when called from another thread.
        /// </summary>
        private void tsStatus_SetText(string str)
        {
            if (this.InvokeRequired)
            {
                //別スレッドから、メインスレッドのコントロールを操作する。                
                this.Invoke(new System.Windows.Forms.MethodInvoker(
                    delegate ()
                    {
                        this.tsStatus.Text = str;
                    }));
                return;
            }

            this.tsStatus.Text = str;
        }

        /// <summary>
        /// Same marshalling as tsStatus_SetText, for any status-strip label passed in.
        /// </summary>
        private void ToolStripStatusLabel_SetText(System.Windows.Forms.ToolStripStatusLabel ts, string str)
        {
            if (this.InvokeRequired)
            {
                //別スレッドから、メインスレッドのコントロールを操作する。                
                this.Invoke(new System.Windows.Forms.MethodInvoker(
                    delegate ()
                    {
                        ts.Text = str;
                    }));
                return;
            }

            ts.Text = str;
        }
        #endregion


        /// <summary>
        /// A non-empty def replaces the measured memory figure. Outside debug mode the text is
        /// blanked, so the label is cleared rather than left holding an old value.
        /// </summary>
        private void SetTotalMem(string def = "")
        {
            string strMemInfo = "TotalMemory: ";
            if (def.Length == 0)
            {
                strMemInfo += string.Format("{0} byte.", clsCommonUtil.getMemoryInfo());
            }
            else
            {
                strMemInfo += def;
            }

            if (!m_bDebug)
            {
                strMemInfo = "";
            }
            ToolStripStatusLabel_SetText(tsMem, strMemInfo);
        }

        /// <summary>
        /// Maps a browse button to the text box that receives its chosen path, matched by the
        /// button's Name. An unknown name returns null, so callers must check for it.
        /// </summary>
        private TextBox GetPairedWithTextbox(Button btn)
        {
            TextBox txt = null;
            switch (btn.Name)
            {
                case "btnMskImgBrowse":
                    txt = txtMskImgFile;
                    break;
                case "btnMskMaskBrowse":
                    txt = txtMskMaskFile;
                    break;
                case "btnCalImgBrowse":
                    txt = txtCalImgFile;
                    break;
                case "btnCalMaskBrowse":
                    txt = txtCalMaskFile;
                    break;
                case "btnAveInBrowse":
                    txt = txtAveInputPath;
                    break;
                case "btnAveMaskBrowse":
                    txt = txtAveMaskFile;
                    break;
                case "btnAveOutBrowse":
                    txt = txtAveOutputPath;
                    break;
                default:
                    break;
            }

            return txt;
        }

        #region Calibration methods.

        /// <summary>
        /// Clears retErr first and fails only when the calibration detector has no image extension
        /// set.
        /// </summary>
        private bool CheckAddCategoryFile(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            if (this.m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the detector setting.\r\n";
            }

            return bRet;
        }

        /// <summary>
        /// Adds to retErr without clearing it, and runs every check instead of stopping at the
        /// first failure, so the caller gets all messages at once. An empty mask path is allowed;
        /// only a mask path that is given but missing fails.
        /// </summary>
        private bool CheckDrawImage(string sImage, string sMask, stSetDetector stDetector,
                                    string[] arrExt, ref string retErr)
        {
            bool bRet = true;

            if (sImage.Length == 0)
            {
                retErr += "- Please enter the image file.\r\n";
                bRet = false;
            }
            else if (!clsCommonUtil.chkFileExists(sImage))
            {
                retErr += "- The image file does not exist.\r\n";
                bRet = false;
            }

            if (sMask.Length > 0)
            {
                if (!clsCommonUtil.chkFileExists(sMask))
                {
                    retErr += "- The mask file does not exist.\r\n";
                    bRet = false;
                }

            }

            // A null id and an empty id give the same message.
            if (stDetector.sId == null)
            {
                retErr += "- Please select the detector name.\r\n";
                bRet = false;
            }
            else if (stDetector.sId.Length == 0)
            {
                retErr += "- Please select the detector name.\r\n";
                bRet = false;
            }

            if (stDetector.sModel == null)
            {
                retErr += "- Please select the detector model.\r\n";
                bRet = false;
            }
            else if (stDetector.sModel.Length == 0)
            {
                retErr += "- Please select the detector model.\r\n";
                bRet = false;
            }
            else
            {
                // Width and height are checked only once a model is set, so a missing model
                // reports one line instead of three.
                if (stDetector.lWidth <= 0)
                {
                    retErr += "- Please enter the image width.\r\n";
                    bRet = false;
                }

                if (stDetector.lHeight <= 0)
                {
                    retErr += "- Please enter the image height.\r\n";
                    bRet = false;
                }
            }

            if (stDetector.sImgExtension == null)
            {
                retErr += "- Please select the file type.\r\n";
                bRet = false;
            }
            else if (stDetector.sImgExtension.Length == 0)
            {
                retErr += "- Please select the file type.\r\n";
                bRet = false;
            }
            else if (sImage.Length > 0)
            {
                // The image's extension is used as the regular-expression pattern and is searched
                // for anywhere in sImgExtension. A substring match therefore passes, and any regex
                // characters in the extension (such as a dot) act as regex syntax.
                string sImgExt = clsCommonUtil.getFileExtension(sImage);

                if (!Regex.IsMatch(stDetector.sImgExtension, sImgExt))
                {
                    retErr += "- Chose a different file type.\r\n";
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Checks the detector controls on screen rather than a stored setting. An index of -1
        /// means nothing is selected in that combo box.
        /// </summary>
        private bool CheckDetectorEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            if (cmbDetcName.SelectedIndex == -1)
            {
                retErr += "- Please select the detector name.\r\n";
                bRet = false;
            }

            if (cmbDetcModel.SelectedIndex == -1)
            {
                retErr += "- Please select the detector model.\r\n";
                bRet = false;
            }
            else
            {
                if (ntbDetcWidth.Value <= 0)
                {
                    retErr += "- Please enter the image width.\r\n";
                    bRet = false;
                }

                if (ntbDetcHeight.Value <= 0)
                {
                    retErr += "- Please enter the image height.\r\n";
                    bRet = false;
                }
            }

            if (cmbDetcFileType.SelectedIndex == -1)
            {
                retErr += "- Please select the file type.\r\n";
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Clears retErr and checks the input folder, output file and output type. As a side effect
        /// it fills _arrDetcTargetFile through GetDetcTargetFile, which is the list of files the
        /// later output run works from.
        /// </summary>
        private bool CheckDetcOutputEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            if (this.m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                retErr += "- Please select the Input file type.\r\n";
                bRet = false;
            }

            string sInput = txtDetcInput.Text.Trim();
            if (sInput.Length == 0)
            {
                retErr += "- Please entry the Input path.\r\n";
                bRet = false;
            }
            else if (!clsCommonUtil.chkDirExists(sInput))
            {
                bRet = false;
                retErr += "- Input path does not exist.\r\n";
            }
            else
            {
                // GetDetcTargetFile returns at once when the path equals the last one it listed,
                // so an unchanged folder keeps its earlier file list.
                GetDetcTargetFile(sInput, this.m_stCalibrationDetector.sImgExtension);
                bool bError = false;
                if (_arrDetcTargetFile == null)
                {
                    bError = true;
                }
                else if (_arrDetcTargetFile.Length == 0)
                {
                    bError = true;
                }

                if (bError)
                {
                    retErr += "- There is no target file in the specified folder.\r\n";
                    bRet = false;
                }
            }

            if (cmbDetcOutputFileType.SelectedIndex == -1)
            {
                retErr += "- Please select the output image extension.\r\n";
                bRet = false;
            }
            else
            {
                sInput = txtDetcOutput.Text.Trim();
                if (sInput.Length == 0)
                {
                    retErr += "- Please entry the output file.\r\n";
                    bRet = false;
                }
                else
                {
                    // DETECTOR_OUTPUT_IMAGE_EXTENSION is indexed by the combo position, so its
                    // order must match the combo items. The output file's extension, with every
                    // dot removed, must equal the table entry exactly, case included.
                    string ext = DETECTOR_OUTPUT_IMAGE_EXTENSION[cmbDetcOutputFileType.SelectedIndex];
                    string fext = clsCommonUtil.getFileExtension(sInput);
                    fext = fext.Replace(".", "");
                    if (!ext.Equals(fext))
                    {
                        retErr += "- The file extension is incorrect.\r\n";
                        bRet = false;
                    }
                }
            }

            // At least one of the Add and Ave radio buttons must be checked.
            if (!rdbDetcAdd.Checked
                && !rdbDetcAve.Checked)
            {
                retErr += "- Please select the Output type[Ave/Add].\r\n";
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Locks the buttons, runs bwOutputImage_DoWork inside a modal progress dialog and logs the
        /// result, then unlocks the buttons with LockBtn(true, false, false) whatever the outcome.
        /// </summary>
        private void prcOutputImageFile(object sender, EventArgs e)
        {
            Control ct = ((System.Windows.Forms.Control)(sender));
            this.LockBtn(false, false, false);

            string err = "";
            string cmp = "";

            //計算処理を別スレッドで実行
            using (fmProgress fmPrg = new fmProgress("", new DoWorkEventHandler(this.bwOutputImage_DoWork)))
            {
                fmPrg.Text = "Output image file";

                // ShowDialog returns only when the worker ends. Cancel means the user stopped it,
                // Abort means the worker failed and left its text in fmPrg.ErrMsg, and OK means it
                // completed.
                switch (fmPrg.ShowDialog(this))
                {
                    case System.Windows.Forms.DialogResult.Cancel:
                        err = "Error: Outputing was interrupted.";
                        CLS_LOG.HandleMessage(err, true, true, m_bDebug);
                        break;
                    case System.Windows.Forms.DialogResult.Abort:
                        err = "Error: " + fmPrg.ErrMsg;
                        CLS_LOG.HandleMessage(err, true, true, m_bDebug);
                        break;
                    case System.Windows.Forms.DialogResult.OK:
                        cmp = "Complete!";
                        CLS_LOG.HandleMessage(cmp, true, true, m_bDebug);
                        break;
                    default:
                        break;
                }
            }
            this.LockBtn(true, false, false);
        }


        /// <summary>
        /// Fills the Eiger file grid with the .h5 files in path. A null or empty path does nothing,
        /// and a listing failure shows the error after the grid has already been cleared.
        /// </summary>
        private void LoadEigerFileList(string path, string filters)
        {
            string errorMsg = "";
            if (path != null && path.Length > 0)
            {
                clsGuiUtil.dgv_Clear(dgvPrcEigerTargetFile);
                string[] filterArray = null;
                if (filters != null && filters.Length > 0)
                {
                    // Filters are comma-separated and trimmed when compared, and a file must
                    // contain every term (case-sensitive) to be kept. For example, "abc, 001"
                    // keeps abc_001.h5 and drops abc_002.h5.
                    filterArray = filters.Split(',');
                }

                List<string> fileList = new List<string>();
                if (!clsCommonUtil.getFileList(path, new string[] { ".h5" }, false, ref fileList, ref errorMsg))
                {
                    //エラーメッセージ表示
                    clsCommonUtil.showMsg(errorMsg, 0);
                    return;
                }

                //フィルター掛ける
                if (fileList.Count > 0 && filterArray != null)
                {

                    // With filters, each kept entry is reduced to clsCommonUtil.getFileName of the
                    // listed path. Without filters, the entries from getFileList go into the grid
                    // unchanged.
                    string[] fileNameArray = fileList.ToArray();
                    fileList.Clear();
                    for (int i = 0; i < fileNameArray.Length; i++)
                    {
                        bool isEntry = true;
                        string filterTarget = clsCommonUtil.getFileName(fileNameArray[i]);
                        for (int j = 0; j < filterArray.Length; j++)
                        {
                            if (!filterTarget.Contains(filterArray[j].Trim()))
                            {
                                //バツ
                                isEntry = false;
                                break;
                            }
                        }
                        if (isEntry)
                        {
                            fileList.Add(filterTarget);
                        }
                    }
                }

                //グリッドビュー追加
                if (fileList.Count > 0)
                {
                    for (int i = 0; i < fileList.Count; i++)
                    {
                        // The grid was cleared above, so the row added on pass i is Rows[i].
                        // Column 0 is the selection checkbox, which starts unchecked.
                        dgvPrcEigerTargetFile.Rows.Add();
                        dgvPrcEigerTargetFile.Rows[i].Cells[0].Value = false;
                        dgvPrcEigerTargetFile.Rows[i].Cells[1].Value = fileList[i].ToString();
                    }
                }

                //件数
                string targetNum = fileList.Count.ToString();
                // Only counts above one take the plural: 0 and 1 give "file", 2 gives "files".
                if (fileList.Count > 1)
                {
                    targetNum = targetNum + " files";
                }
                else
                {
                    targetNum = targetNum + " file";
                }
                lblPrcEigerTargetNum.Text = targetNum;

                // Clears the select-all box so it does not claim to cover the newly loaded rows.
                this.chkPrcEigerTargetAllCheck.Checked = false;
            }
        }

        /// <summary>
        /// Asks for a save path, then acts according to the button that raised the event. An empty
        /// path means the dialog was cancelled, and a file name rejected by chkSaveFile stops the
        /// method before anything is saved.
        /// </summary>
        private void SaveFile(object sender, EventArgs e, string filter, string defext = "", string initfile = "")
        {
            //呼び出し元のボタン.
            System.Windows.Forms.Control ct = ((System.Windows.Forms.Control)(sender));
            string sSaveFile = "";
            sSaveFile = clsGuiUtil.getSaveFile(filter,
                                               defext,
                                               "",
                                               "",
                                               initfile);
            string retInfo = "";
            string retErr = "";

            if (sSaveFile.Length > 0)
            {
                string sFileName = clsCommonUtil.getFileName(sSaveFile);
                if (!clsCommonUtil.chkSaveFile(sFileName, ref retErr))
                {
                    clsCommonUtil.showMsg(retErr, 0);
                    return;
                }
                else
                {
                    switch (ct.Name)
                    {
                        case "btnMskSave":
                            LockBtn(false, false, false);

                            // The target path is stored before the progress dialog starts
                            // bwSaveMask_DoWork.
                            MSK_SAVE_FILE = sSaveFile;

                            using (fmProgress fmPrg = new fmProgress("", new DoWorkEventHandler(this.bwSaveMask_DoWork)))
                            {
                                fmPrg.Text = "Save MaskFile";
                                switch (fmPrg.ShowDialog(this))
                                {
                                    case System.Windows.Forms.DialogResult.Cancel:
                                        retErr = "Error: Saving was interrupted.";
                                        CLS_LOG.HandleMessage(retErr, true, true, m_bDebug);
                                        break;
                                    case System.Windows.Forms.DialogResult.Abort:
                                        retErr = "Error: " + fmPrg.ErrMsg;
                                        CLS_LOG.HandleMessage(retErr, true, true, m_bDebug);
                                        break;
                                    case System.Windows.Forms.DialogResult.OK:
                                        retInfo = "Complete!";
                                        //マスクデータはここで処理
                                        uclPict.IMG_PROCESS_ARR = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight][];
                                        for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight; i++)
                                        {
                                            uclPict.IMG_PROCESS_ARR[i] = new int[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth];
                                        }
                                        uclPict.FLG_PROCESS = false;
                                        txtMskMaskFile.Text = sSaveFile;
                                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = sSaveFile;
                                        txtAveMaskFile.Text = sSaveFile;
                                        //再描画（罫線とかマスク反映した画像を作る）
                                        btnMskDraw_Click(btnMskDraw, e);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            LockBtn(true, false, false);
                            break;
                        case "btnCalSave":
                            // Calibration is saved synchronously. retInfo starts as "Complete!"
                            // and is replaced by the configuration's error text if saveCalibration
                            // fails.
                            retInfo = "Complete!";
                            CLS_LOG.WriteOneLine("-->> SaveCalibrationData Start.", true);
                            CLS_LOG.WriteOneLine(string.Format("CalibrationFile: {0}", sSaveFile), true);
                            if (!CLS_SETUP.CLS_CONF_PRC.saveCalibration(sSaveFile))
                            {
                                retInfo = CLS_SETUP.CLS_CONF_PRC.ErrMsg;
                                CLS_LOG.WriteOneLine("Err SaveCalibrationData.", true);
                            }
                            CLS_LOG.WriteOneLine("<<-- SaveCalibrationData End.", true);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Only the calibration branch and a successful mask save set retInfo; mask-save
            // failures have already been logged through HandleMessage, so no second message
            // appears here.
            if (retInfo.Length > 0)
            {
                clsCommonUtil.showMsg(retInfo, 0);
            }
        }

        /// <summary>
        /// Caches the image files of sInput in _arrDetcTargetFile. Only the path is compared, so
        /// calling again with the same path and another extension returns without listing again. If
        /// the listing fails, the array stays null and the path is not recorded, so the next call
        /// tries again.
        /// </summary>
        private void GetDetcTargetFile(string sInput, string sImgExt)
        {
            if (sInput.Equals(this._sDetcBefInputPath))
            {
                //ここからは何もしない
                return;
            }

            // The old list is dropped before the checks, so an empty, missing or extension-less
            // request leaves _arrDetcTargetFile null.
            _arrDetcTargetFile = null;

            if (sInput.Length == 0)
            {
                return;
            }

            if (!clsCommonUtil.chkDirExists(sInput))
            {
                return;
            }

            if (sImgExt.Length == 0)
            {
                return;
            }

            string retErr = "";

            if (!_sDetcBefInputPath.Equals(sInput))
            {
                List<string> arrFiles = new List<string>();
                if (clsCommonUtil.getFileList(sInput, new string[] { sImgExt }, true, ref arrFiles, ref retErr))
                {
                    _arrDetcTargetFile = arrFiles.ToArray();
                    this._sDetcBefInputPath = sInput;
                }
            }
        }

        /// <summary>
        /// Rangeを表示用IMAGE情報に反映する.
        /// </summary>
        private bool SetRangeInfo(double centerX, double centerY, double wavelength, double distance, double pxWidth, double pxHeight,
                                  double horizontal, double vertical)
        {
            bool bRet = false;

            string retErr = "";
            // Ring input is checked first, and a failure shows the message and returns false
            // without clearing the existing rings.
            if (!this.CheckCalibDrawRing(ref retErr))
            {
                clsCommonUtil.showMsg(retErr, 0);
                return bRet;
            }

            double DBX = centerX;
            double DBY = centerY;
            double WAVE_LENGTH = wavelength;
            double DIST = distance;
            double PIXEL_X = pxWidth;
            double PIXEL_Y = pxHeight;
            // A single pixel size is taken as the mean of both axes; for example, 0.172 and 0.172
            // give 0.172.
            double PIXEL = (PIXEL_X + PIXEL_Y) / 2;
            double SIZEX = horizontal;
            double SIZEY = vertical;
            double D;
            double SITA;
            double HOKAN_RADI;
            double dr;
            double dWLen;

            double ringX;
            double ringY;
            // The calibrant spacing list and the ring list are rebuilt from scratch, so rings from
            // an earlier call do not remain.
            this.ARR_REFINE_CALI_D.Clear();
            this.SetEnableCalibrantInfo();
            uclPict.ARR_RANGERING.Clear();

            for (int i = 0; i < ARR_REFINE_CALI_D.Count; i++)
            {
                stRefineCalibrantInfo item = ARR_REFINE_CALI_D[i];
                if (item.bEnable)
                {
                    // This is Bragg's law: q = 2π/d and sinθ = λq/(4π), which reduces to sinθ =
                    // λ/(2d), with d and λ in the same units. For example, d 58.38, λ 1.0 and
                    // distance 2000 give θ ≈ 0.008565 and a radius of 2000·tan(0.01713) ≈ 34.26,
                    // which is about 199.2 px at pixel size 0.172. If λ/(2d) is above 1, Asin
                    // returns NaN.
                    D = 6.283185307179586 / item.d;
                    SITA = Math.Asin(WAVE_LENGTH * D / (4 * Math.PI));
                    HOKAN_RADI = DIST * Math.Tan(2 * SITA);
                    dr = HOKAN_RADI / PIXEL;
                    // The ring width from the calibrant item becomes a negative and a positive
                    // offset around the ring radius.
                    dWLen = item.iWidth;
                    ringY = -1 * dWLen;
                    ringX = dWLen;

                    // Only the slope calculation uses the beam centre shifted by the picture-box
                    // margins; SetRangeRingInfo receives the unshifted DBX and DBY.
                    double bcX = DBX + uclPict.PBX_MAIN.MarginWidth;
                    double bcY = DBY + uclPict.PBX_MAIN.MarginHeight;
                    clsSlopeCoordinate slope = new clsSlopeCoordinate(new PointF((float)(bcX)
                                                                               , (float)(bcY))
                                                                    , DIST, PIXEL_X, PIXEL_Y, 1, SIZEX, SIZEY);
                    // The two-theta that slope gives for the ring radius is halved before
                    // GetCoordinateArr builds the ring points over CALIBRATION_SECTOR_DEF.
                    double dTmpSita = slope.GetTwoTheta(HOKAN_RADI);
                    Point[] arrPt = slope.GetCoordinateArr(dr, dTmpSita / 2, CALIBRATION_SECTOR_DEF);

                    uclPict.SetRangeRingInfo(DBX, DBY, dr, ringY, ringX, SIZEX, SIZEY, arrPt);
                }
            }

            // Returns true once the checks pass, even when no calibrant entry is enabled and no
            // ring is added.
            bRet = true;

            return bRet;
        }

        /// <summary>
        /// 計数ファイルに指定されている、Percent const.PSVを、AverageTabページのComboboxへセットする.
        /// </summary>
        /// <param name="cFacility"></param>
        private void SetControlAveCounterFile(clsFacility cFacility)
        {
            // Keeps each category's counter-file number (column 3) across a rebuild of the counter
            // file items. A number is restored only if CheckCounterFileNo still accepts it, so "3"
            // survives with three or more counter files and is cleared to empty otherwise.
            string[] sArrPsv = null;
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            // The snapshot is taken before the rebuild calls. The restore loop indexes it by the
            // current row count, so the calls in between must not add rows.
            sArrPsv = new string[dgvCategory.Rows.Count];
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                sArrPsv[i] = "";
                if (dgvCategory.Rows[i].Cells[3].Value != null)
                {
                    sArrPsv[i] = dgvCategory.Rows[i].Cells[3].Value.ToString();
                }
            }
            //選択可能アイテムをセット.
            //計数ファイルのデータから作るのが原則
            this.dgvCategory_CounterFileSet();

            this.cmbAveCounterFile_SetItem();
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                string sTargetVal = "";
                if (sArrPsv[i].Length > 0)
                {
                    if (this.CheckCounterFileNo(sArrPsv[i]))
                    {
                        sTargetVal = sArrPsv[i];
                    }
                }

                dgvCategory.Rows[i].Cells[3].Value = sTargetVal;
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);

            this.lblFileNum_SetText(this.lblCounterFileNum, m_arrCounterFile.Count, false);

            // The facility is set only when the category data does not already have one.
            if (!m_cCategoryData.CheckFacility())
            {
                m_cCategoryData.SetFacility(cFacility);
            }

            m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), this.IsHdfData);

            this.SetCounterFileInTtp();

        }
        #endregion

        /// <summary>
        /// Returns 1 − dConc·dPsv/1000; for example, dConc 5 and dPsv 0.74 give 1 − 0.0037 =
        /// 0.9963, and a product of exactly 1000 gives 0.
        /// </summary>
        private double GetSub2Phi(double dConc, double dPsv)
        {
            double dRet = 0;
            double dTemp = dConc * dPsv / 1000;
            dRet = 1 - dTemp;
            return dRet;
        }
        #region Pour methods

        /// <summary>
        /// アイコンに任意の処理加工
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="emUnit"></param>
        public Bitmap GetUnitIcon(Bitmap bmp, emProcessUnit emUnit)
        {
            // Returns a copy of the icon, or a 13×13 sample bitmap in the unit's colour when the
            // unit is not None; units other than the two listed get Color.Empty. The passed bitmap
            // is always disposed, so the caller must not use it afterwards.
            Bitmap bmpRet = new Bitmap(bmp);
            if (!emUnit.Equals(emProcessUnit.None))
            {
                Color color = Color.Empty;
                switch (emUnit)
                {
                    case emProcessUnit.Individual:
                        color = COLOR_INDIV_ICON;
                        break;
                    case emProcessUnit.AllAverage:
                        color = COLOR_AVEALL_ICON;
                        break;
                }

                bmpRet = clsCommonUtil.getSampleBitmap(Color.White, color, 13, 13, 2);
            }

            bmp.Dispose();
            bmp = null;
            GC.Collect();

            return bmpRet;
        }
        #endregion   


        private void vsbChb_Scroll(object sender, ScrollEventArgs e)
        {
            if (cmbCalibrant.SelectedIndex != -1)
            {
                clsCalibrantItem item = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[cmbCalibrant.SelectedIndex];

                // Moves every spacing panel down to Top 999, then stacks the five panels starting
                // at the scroll value one BACKPANEL_HEIGHT apart. Value 2 shows panels 2 to 6, so
                // Value + 4 must stay inside myD_Backs.
                for (int i = 0; i < item.D.Count; i++)
                {
                    myD_Backs[i].Top = 999;
                }
                for(int i = 0; i < 5; i++)
                {
                    myD_Backs[vsbChb.Value + i].Top = BACKPANEL_HEIGHT * i;
                }
            }

        }
        /// <summary>
        /// Copies the grid's check columns and name into the range list row by row; grid row i must
        /// match list item i. Column 2 adds 1 and column 3 adds 2, so checking both gives Process
        /// 3.
        /// </summary>
        private void ChangeAverageListAll()
        {
            string fname = "";
            int iProcess = 0;
            for (int i = 0; i < ARR_RANGE_LIST.Count; i++)
            {
                clsRangeSpecification item = ARR_RANGE_LIST[i];
                iProcess = 0;
                fname = "";
                if (dgvAveRangeList[2, i].Value != null && (bool)dgvAveRangeList[2, i].Value)
                {
                    iProcess++;
                }
                if (dgvAveRangeList[3, i].Value != null && (bool)dgvAveRangeList[3, i].Value)
                {
                    iProcess += 2;
                }

                if (dgvAveRangeList[4, i].Value != null)
                {
                    fname = dgvAveRangeList[4, i].Value.ToString();
                }

                item.Process = iProcess;
                item.Name = fname;

                // Removing and inserting at i keeps the item in the same position in the list.
                ARR_RANGE_LIST.RemoveAt(i);
                ARR_RANGE_LIST.Insert(i, item);
            }
        }

        /// <summary>
        /// Same mapping as ChangeAverageListAll for the Eiger list, with column 4 going into
        /// AveName.
        /// </summary>
        private void ChangeAveEigerListAll()
        {
            string fname = "";
            int iProcess = 0;
            for (int i = 0; i < this._EigerRangeList.Count; i++)
            {
                clsEigerEntryList item = this._EigerRangeList[i];
                iProcess = 0;
                fname = "";
                if (dgvAveRangeList[2, i].Value != null && (bool)dgvAveRangeList[2, i].Value)
                {
                    iProcess++;
                }

                if (dgvAveRangeList[3, i].Value != null && (bool)dgvAveRangeList[3, i].Value)
                {
                    iProcess += 2;
                }

                if (dgvAveRangeList[4, i].Value != null)
                {
                    fname = dgvAveRangeList[4, i].Value.ToString();
                }

                item.Process = iProcess;
                item.AveName = fname;

                this._EigerRangeList.RemoveAt(i);
                this._EigerRangeList.Insert(i, item);

            }
        }


        /// <summary>
        /// 計数ファイル指定箇所に入力された番号をチェックする.
        /// </summary>
        /// <param name="sNo"></param>
        /// <returns></returns>
        private bool CheckCounterFileNo(string sNo)
        {
            // Accepts only whole numbers from 1 to the counter file count. With 4 files, "4"
            // passes while "0", "5" and "x" fail.
            bool bRet = false;
            int iNo = 0;
            if (int.TryParse(sNo, out iNo))
            {
                if (iNo > 0 && m_arrCounterFile.Count >= iNo)
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// An idx equal to the list count appends a new range, and any other idx replaces the range
        /// at that position. Files are numbered from 0 in list order, and RangeItem is cleared
        /// first so files from before do not remain.
        /// </summary>
        private void ChangeAverageList(int idx, string path, int iId, int iProcess, string sAveName, List<string> arrFile)
        {
            path = clsCommonUtil.chkPathEnd(path);

            clsRangeSpecification itemRange = null;
            if (idx == this.ARR_RANGE_LIST.Count)
            {
                itemRange = new clsRangeSpecification();
            }
            else
            {
                itemRange = (clsRangeSpecification)this.ARR_RANGE_LIST[idx];
            }
            itemRange.Id = clsCommonUtil.getDisitNumPadding(iId.ToString(), "0", 3);
            itemRange.Process = iProcess;
            itemRange.Name = sAveName;
            itemRange.RangeItem.Clear();
            for (int i = 0; i < arrFile.Count; i++)
            {
                clsFileItem itemFile = new clsFileItem();
                itemFile.No = clsCommonUtil.getDisitNumPadding(i.ToString(), "0", 3);
                itemFile.FileName = arrFile[i];
                itemRange.RangeItem.Add(itemFile);
            }

            if (idx == this.ARR_RANGE_LIST.Count)
            {
                this.ARR_RANGE_LIST.Add(itemRange);
            }
            else
            {
                this.ARR_RANGE_LIST.RemoveAt(idx);
                this.ARR_RANGE_LIST.Insert(idx, itemRange);
            }

            clsGuiUtil.BeginUpdate(this.tabMain);
            dgvAveRangeList_Set();

            //Rangeグリッドビューをクリックしたときの動き
            int iDispIdx = 0;
            // Scrolls so that up to two rows stay visible above the selected one: idx 5 makes row
            // 3 the first shown, and idx 0 to 2 keep row 0 at the top.
            if (idx > 2)
            {
                iDispIdx = idx - 2;
            }
            dgvAveRangeList.FirstDisplayedScrollingRowIndex = iDispIdx;
            dgvAveRangeList.Rows[idx].Selected = true;
            // The per-range file list is refreshed only when the data is not HDF.
            if (!IsHdfData)
            {
                lstAveRangeItem_SetList(idx);
            }

            clsGuiUtil.EndUpdate(this.tabMain);
        }


        /// <summary>
        /// Eiger version of ChangeAverageList. Id is the plain index, and Items gets one
        /// tab-separated "file, datalist, index" string for each index of each datalist of each
        /// file. For example, a.h5 with datalist X and indexes 0 and 1 gives two entries.
        /// </summary>
        private void ChangeAveRageEigerList(int index, int iProcess, string sAveName, clsEigerEntryFile[] arrFiles)
        {
            clsEigerEntryList item = null;
            if (index == this._EigerRangeList.Count)
            {
                item = new clsEigerEntryList();
            }
            else
            {
                item = this._EigerRangeList[index];
            }
            item.Id = index;
            item.Process = iProcess;
            item.AveName = sAveName;
            item.Items = new List<string>();

            for (int i = 0; i < arrFiles.Length; i++)
            {
                for (int j = 0; j < arrFiles[i].Datalists.Count; j++)
                {
                    for (int k = 0; k < arrFiles[i].Datalists[j].Indexes.Count; k++)
                    {
                        string val = string.Format("{0}\t{1}\t{2}", arrFiles[i].File, arrFiles[i].Datalists[j].Datalist, arrFiles[i].Datalists[j].Indexes[k]);
                        item.Items.Add(val);
                    }
                }

            }

            if (index == this._EigerRangeList.Count)
            {
                this._EigerRangeList.Add(item);
            }
            else
            {
                this._EigerRangeList.RemoveAt(index);
                this._EigerRangeList.Insert(index, item);
            }
            clsGuiUtil.BeginUpdate(this.tabMain);
            dgvAveRangeList_Set();

            //Rangeグリッドビューをクリックしたときの動き
            int iDispIdx = 0;
            if (index > 2)
            {
                iDispIdx = index - 2;
            }
            dgvAveRangeList.FirstDisplayedScrollingRowIndex = iDispIdx;
            dgvAveRangeList.Rows[index].Selected = true;
            dgvAveRangeEiger_SetAll(arrFiles);

            clsGuiUtil.EndUpdate(this.tabMain);

        }

        #region Autorun methods

        /// <summary>
        /// Autorun Mode: ON-OFFの切り替え.
        /// </summary>
        /// <param name="active"></param>
        private void SetAutorunMode(bool active)
        {
            // While autorun is on, the buttons are locked and both timers and the autorun panel
            // are active; turning it off reverses each of these.
            CLS_SETUP.AUTORUN_ON = active;

            this.btnAveAuto_BackColorSet(active);

            this.LockBtn(!active, true, false);

            this.uclPlt.SetAutorunMode(active);

            this.tmAutoShow.Enabled = active;
            this.tmAuto.Enabled = active;

            this.pnlAuto.Visible = active;
            this.pnlAuto.Enabled = active;

            //Pick Average, Pick Subtraction1, Pick Subtraction3 の場合はサーバーモニターURL出力
            if (m_stAutorunInfo.emMode.Equals(emAutorunMode.PickAverage)
                || m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract1)
                || m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract3)
                )
            {
                // The point-pick monitor is switched only in the three pick modes, and only when a
                // remote object exists and reports its server executable.
                if (this.m_cRemote != null && this.m_cRemote.CheckServerExe())
                {
                    this.MonitorPointPick(active);
                }
            }
        }
        /// <summary>
        /// Averaging後処理.
        /// </summary>
        private void PostProcessingAutorun()
        {
            // Runs after an autorun step: the state file is copied to the output folder when
            // AutoProcessLog is above 0, deleted unless in debug mode, and the process object is
            // then disposed and cleared.
            if (_AutorunProcess != null)
            {
                //ログ出力設定されている場合のみ処理後ログ出力.
                if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoProcessLog > 0)
                {
                    //状態ファイルの出力先は一時フォルダ、
                    //必要に応じて任意フォルダに保存
                    string targetFile = Path.Combine(m_stAveragingInfo.OutputPath, _AutorunProcess.FileName);
                    // File.Copy without overwrite throws IOException when a file of that name
                    // already exists in the output folder.
                    File.Copy(_AutorunProcess.FilePath, targetFile);
                }

                //状態ファイルを削除。
                string sErr = "";
                // Because of the short-circuit, deleteFile is never called in debug mode, so the
                // state file stays on disk.
                if (!m_bDebug && !clsCommonUtil.deleteFile(_AutorunProcess.FilePath, ref sErr))
                {
                    //Dubug中は削除しない.
                    string tmpMsg = string.Format("autorun log error: {0}", sErr);
                    CLS_LOG.HandleMessage(tmpMsg, false, true, m_bDebug);
                }

                _AutorunProcess.Dispose();
                _AutorunProcess = null;
            }
        }

        #endregion
        #region Pre processing methods.

        /// <summary>
        /// 平均化処理を行う.
        /// </summary>
        /// <returns></returns>
        private bool prcAveraging()
        {
            // Runs bwAveraging_DoWork in the progress dialog and returns false on cancel or abort,
            // which also switches autorun off. The form's ErrMsg is logged only after an abort.
            bool bRet = true;
            string retHalt = "";
            Stopwatch sw = new Stopwatch();
            sw.Start();

            CLS_LOG.HandleMessage("-->> Averaging Start.", false, true, m_bDebug);

            DialogResult dlgResult = System.Windows.Forms.DialogResult.None;

            //計算処理を別スレッドで実行
            using (fmProgress fmPrg = new fmProgress("", new DoWorkEventHandler(this.bwAveraging_DoWork)))
            {
                fmPrg.Text = "Averaging";

                dlgResult = fmPrg.ShowDialog(this);
                switch (dlgResult)
                {
                    case System.Windows.Forms.DialogResult.Cancel:
                        retHalt = "Processing was interrupted.";//項目の計算とファイルへの出力処理を中止しました.
                        bRet = false;
                        break;
                    case System.Windows.Forms.DialogResult.Abort:
                        retHalt = fmPrg.ErrMsg;
                        bRet = false;
                        break;
                    default:
                        break;
                }
            }

            if (!bRet)
            {
                if (CLS_SETUP.AUTORUN_ON)
                {
                    retHalt += "\r\n\r\n";
                    retHalt += "Stop the Autorun-mode.";
                    //中止.
                    this.SetAutorunMode(false);
                }

                CLS_LOG.HandleMessage(retHalt, true, true, m_bDebug);
                if (ErrMsg.Length > 0)
                {
                    if (System.Windows.Forms.DialogResult.Abort.Equals(dlgResult))
                    {
                        CLS_LOG.HandleMessage(string.Format("-- {0}", ErrMsg), true, true, m_bDebug);
                    }
                }
            }

            sw.Stop();
            // Integer division truncates the time to whole seconds, so 2500 ms logs as 2s.
            string tmpMsg = string.Format("--- Total Average time: {0}s", sw.ElapsedMilliseconds / 1000);
            CLS_LOG.HandleMessage(tmpMsg, false, true, m_bDebug);
            sw = null;
            CLS_LOG.HandleMessage("<<-- Averaging End.", false, true, m_bDebug);

            return bRet;
        }

        /// <summary>
        /// 差分( Subtraction 1.0)処理を行う.
        /// </summary>
        /// <returns></returns>
        private bool prcAutoSubtract1()
        {
            // Runs bwAutoSubtract1_DoWork. Unlike prcAveraging, a failure shows a message box and
            // logs ErrMsg after both cancel and abort, and it does not leave autorun mode.
            bool bRet = true;
            string retHalt = "";

            CLS_LOG.WriteOneLine("-->> Subtraction Start.", true);
            //計算処理を別スレッドで実行
            using (fmProgress fmPrg = new fmProgress("", new DoWorkEventHandler(this.bwAutoSubtract1_DoWork)))
            {
                fmPrg.Text = "Subtraction";

                switch (fmPrg.ShowDialog(this))
                {
                    case System.Windows.Forms.DialogResult.Cancel:
                        retHalt = "Subtracting was interrupted.";
                        bRet = false;
                        break;
                    case System.Windows.Forms.DialogResult.Abort:
                        retHalt = fmPrg.ErrMsg;
                        bRet = false;
                        break;
                    default:
                        break;
                }
            }
            if (!bRet)
            {
                clsCommonUtil.showMsg(retHalt, 0);
                CLS_LOG.WriteOneLine("Err prcAutoSubtract1.", true);
                CLS_LOG.WriteOneLine(string.Format("-- {0}", ErrMsg), true);
            }
            CLS_LOG.WriteOneLine("<<-- Subtraction End.", true);

            return bRet;
        }

        /// <summary>
        /// 差分( Subtraction 3.0)処理を行う.
        /// </summary>
        /// <returns></returns>
        private bool prcAutoSubtract3()
        {
            // Same flow as prcAutoSubtract1, with bwAutoSubtract3_DoWork as the worker.
            bool bRet = true;
            string retHalt = "";

            CLS_LOG.WriteOneLine("-->> Subtraction Start.", true);
            //計算処理を別スレッドで実行
            using (fmProgress fmPrg = new fmProgress("", new DoWorkEventHandler(this.bwAutoSubtract3_DoWork)))
            {
                fmPrg.Text = "Subtraction";

                switch (fmPrg.ShowDialog(this))
                {
                    case System.Windows.Forms.DialogResult.Cancel:
                        retHalt = "Subtracting was interrupted.";
                        bRet = false;
                        break;
                    case System.Windows.Forms.DialogResult.Abort:
                        retHalt = fmPrg.ErrMsg;
                        bRet = false;
                        break;
                    default:
                        break;
                }
            }
            if (!bRet)
            {
                clsCommonUtil.showMsg(retHalt, 0);
                CLS_LOG.WriteOneLine("Err prcAutoSubtract3.", true);
                CLS_LOG.WriteOneLine(string.Format("-- {0}", ErrMsg), true);
            }
            CLS_LOG.WriteOneLine("<<-- Subtraction End.", true);

            return bRet;
        }

        #endregion
    }
}
