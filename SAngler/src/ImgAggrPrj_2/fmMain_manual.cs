/*
 * Validates and gathers user input on the main form before processing runs. Most checks return a
 * bool and append "- "-prefixed lines to a ref error string, so a caller can show every problem in
 * one message. Range entry opens the modal fmFileList dialog with the current range's index,
 * process, name and checked files. On OK it hands the dialog's lists to fChgAverageList. Analysis
 * entry sorts the chosen files, filters them by type and duplicates into ARR_ANALYSIS_LIST, then
 * refreshes the list, while smaller helpers fill the information panel, status and memory labels
 * and map Browse buttons to their text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Diagnostics;
using ExMarshallingDemo;
using imGIXS;
using clsImgAggrPrj;
using clsPltPrj;
using ImgAggrPrj_2.Properties;
using System.Runtime.CompilerServices;
namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// The function which enter range list.
        /// </summary>
        /// <param name="idx">The index number of range list</param>
        private void fEntryRange(int idx)
        {
            // ADD_RANGE_FLG works as a busy guard: while it is set the call does nothing. This
            // method only clears it, at the end, whether or not the dialog was confirmed.
            if (ADD_RANGE_FLG)
            {
                return;
            }
            else if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length == 0)
            {
                // The configured extension later filters what the dialog lists, so an empty file
                // type or extension stops here, before the panel is locked.
                CLS_COMMON.showMsg("Please select the file type in the detector configuration.");
                return;
            }
            else if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim().Length == 0)
            {
                CLS_COMMON.showMsg("Please select the image extension in the file type.");
                return;
            }

            // The average panel stays locked for the whole modal dialog and is unlocked only after
            // the dialog has been disposed.
            fLockPnlAverage(true);


            //set data -------------------------------------------------------
            List<string> arr_check = new List<string>();
            // arr_info is positional: item 0 is the index padded with "0" to three places, item 1
            // the process value and item 2 the range name, in the order of the Add calls below.
            List<string> arr_info = new List<string>();
            // src_info carries every existing range as an Id/name pair, the Id being its position
            // in ARR_RANGE_LIST.
            List<stFileListInfo> src_info = new List<stFileListInfo>();

            //Input
            arr_info.Add(CLS_COMMON.getDisitNumPadding(idx.ToString(), "0", 3));
            //flag
            string sName = "";
            int iProcess = 0;

            src_info.Clear();
            arr_check.Clear();
            // An idx at or past the list view's item count means a new range, which keeps process
            // 0, an empty name and no checked files. The list view count guards an index into
            // ARR_RANGE_LIST, so both must hold the same number of items.
            if (idx < this.lstvI_RangeList.Items.Count)
            {
                clsRangeSpecification cRanSpe = this.ARR_RANGE_LIST[idx];

                //flag
                sName = cRanSpe.Name;
                iProcess = cRanSpe.Process;

                //check items
                for (int j = 0; j < cRanSpe.RangeItem.Count; j++)
                {
                    // Only the bare file name of each stored item is passed as a checked entry,
                    // not its full path.
                    arr_check.Add(CLS_COMMON.getFileName(cRanSpe.RangeItem[j].FileName));
                }
            }
            //flag
            arr_info.Add(iProcess.ToString());
            arr_info.Add(sName);



            //range specification list
            for (int i = 0; i < this.ARR_RANGE_LIST.Count; i++)
            {
                stFileListInfo stInfo = new stFileListInfo();
                stInfo.Id = i;
                stInfo.File = this.ARR_RANGE_LIST[i].Name;
                src_info.Add(stInfo);
            }
            //----------------------------------------------------------------


            //set image path
            string sInput = this.txtAveInputPath.Text.Trim();

            //extension
            string[] arrExtension = new string[] { CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim() };

            //call form
            fmFileList fm = new fmFileList(this.CLS_LOG
                , emDatType.Average
                , sInput
                , arrExtension
                , DEBUG
                , true);
            // The dialog is set up for average image selection, rooted at the average input path
            // text and filtered to the one configured image extension.
            fm.Text = "Average image file select";
            fm.fSetInitAverage(arr_info, arr_check, src_info);
            DialogResult ret = fm.ShowDialog(this);

            // On OK the dialog's entry lists are copied into new lists before the dialog is
            // disposed; any other result leaves the range list unchanged.
            if (ret == DialogResult.OK)
            {
                arr_check = new List<string>(fm.ARR_LIST_ENTRY);
                arr_info = new List<string>(fm.ARR_ENTRY_INFO);

                // sInput is the path read before the dialog opened, not re-read from the text box.
                fChgAverageList(idx, sInput, arr_info, arr_check);
            }

            fm.Dispose();
            fm = null;


            fLockPnlAverage(false);
            // Cleared after the panel is unlocked so that a later range entry is not blocked.
            ADD_RANGE_FLG = false;
        }
        /// <summary>
        /// Display information
        /// </summary>
        /// <param name="emMode">The information mode</param>
        /// <param name="arrList">The list</param>
        private void fSetInformation(emInformationMode emMode, List<string> arrList)
        {
            // A null list is ignored; otherwise it is converted and handled by the array overload,
            // which also ignores an empty list.
            if (arrList != null)
            {
                string[] arrSet = arrList.ToArray();
                fSetInformation(emMode, arrSet);
            }
        }
        /// <summary>
        /// Display information
        /// </summary>
        /// <param name="emMode">The information mode</param>
        /// <param name="arrList">The list</param>
        private void fSetInformation(emInformationMode emMode, string[] arrList)
        {
            // Null or empty input returns before the panel is touched, so a call with nothing to
            // report leaves the information panel as it was.
            if (arrList == null)
            {
                return;
            }
            else if (arrList.Length == 0)
            {
                return;
            }


            string strMsg = "";
            string addStr = "";
            // Standard and Subtraction each add their own heading; any other mode shows only the
            // bullet lines.
            switch (emMode)
            {
                case emInformationMode.Standard:
                    strMsg = "There were no counter values of the following data in the specified counter file.\r\n\r\n";
                    break;
                case emInformationMode.Subtraction:
                    strMsg = "Because the number of data in the file of the Background and Sample\r\n";
                    strMsg += "are different, it could not be subtracted.\r\n\r\n";
                    break;
                default:
                    break;
            }

            // Each entry becomes one bullet line and a blank line closes the block, e.g.
            // {"a.dat","b.dat"} gives " - a.dat", " - b.dat" and then an empty line.
            for (int i = 0; i < arrList.Length; i++)
            {
                addStr += " - " + arrList[i] + "\r\n";
            }
            addStr += "\r\n";


            //Information
            this.txtInformation.Text += strMsg + addStr;

            // The text was appended to what was already shown, so several calls build up one
            // report; the panel is then shown and enabled.
            pnlInformation.Visible = true;
            pnlInformation.Enabled = true;
        }
        /// <summary>
        /// Set auto status label.
        /// </summary>
        /// <param name="status"></param>
        private void fSetAutoStatus(string status)
        {
            lblAutoStatus.Text = status;
            // The label is centred in pnlAuto from its current size: a panel 300 wide and a label
            // 100 wide give Left 100, and integer division drops any odd pixel.
            lblAutoStatus.Left = (pnlAuto.Width - lblAutoStatus.Width) / 2;
            lblAutoStatus.Top = (pnlAuto.Height - lblAutoStatus.Height) / 2;
        }
        /// <summary>
        /// The function which set status labl
        /// </summary>
        /// <param name="status"></param>
        private void fSetStatuslbl(string status)
        {
            tsStatus.Text = status;
        }
        /// <summary>
        /// Set total memory label
        /// </summary>
        /// <param name="def">put under character string</param>
        private void fSetTotalMem(string def = "")
        {
            // The text is built first and then blanked when DEBUG is off, so the memory figure is
            // only visible in debug mode, although getMemoryInfo is still called.
            this.tsMem.Text = "TotalMemory: ";
            // An empty def, the default, asks CLS_COMMON for the memory figure; any other text is
            // shown as given.
            if (def.Length == 0)
            {
                this.tsMem.Text += CLS_COMMON.getMemoryInfo() + " byte.";
            }
            else
            {
                this.tsMem.Text += def;
            }

            if (!this.DEBUG)
            {
                this.tsMem.Text = "";
            }
        }
        /// <summary>
        /// Get paired textbox.
        /// </summary>
        /// <param name="btn">The button</param>
        /// <returns>Paired textbox</returns>
        private TextBox fGetPairedWithTextbox(Button btn)
        {
            TextBox txtBox = null;
            // Buttons are matched by their Name string, so renaming a button in the designer needs
            // the matching case renamed too. An unknown name returns null, and callers must allow
            // for that.
            switch (btn.Name)
            {
                #region Image to Data
                //Calibration--------------------------------------------------
                //Browse : Entry image file
                case "btnMskImgBrowse":
                    txtBox = this.txtMskImgFile;
                    break;
                //Browse : Entry mask file.
                case "btnMskMaskBrowse":
                    txtBox = this.txtMskMaskFile;
                    break;

                //Average------------------------------------------------------
                //Browse : Entry image file
                case "btnCalImgBrowse":
                    txtBox = this.txtCalImgFile;
                    break;
                //Browse : Entry mask file.
                case "btnCalMaskBrowse":
                    txtBox = this.txtCalMaskFile;
                    break;
                //-------------------------------------------------------------

                //Image to Data -----------------------------------------------
                //Average
                //Browse : Images path
                case "btnAveInBrowse":
                    txtBox = this.txtAveInputPath;
                    break;
                //Browse : Mask file
                case "btnAveMaskBrowse":
                    txtBox = this.txtAveMaskFile;
                    break;
                //Browse : Output path
                case "btnAveOutBrowse":
                    txtBox = this.txtAveOutputPath;
                    break;
                //Browse : Standard file
                case "btnAveStdBrowse":
                    txtBox = this.txtAveStdFile;
                    break;
                //-------------------------------------------------------------
                #endregion

                #region Subtraction
                //Average
                //Browse : Images path
                case "btnSubAveInputBrowse":
                    txtBox = this.txtSubAveInput;
                    break;
                //Browse : Output path
                case "btnSubAveOutputBrowse":
                    txtBox = this.txtSubAveOutput;
                    break;
                //-------------------------------------------------------------
                //Average
                //Browse : Output path
                case "btnSubSubOutputBrowse":
                    txtBox = this.txtSubSubOutput;
                    break;
                //-------------------------------------------------------------
                #endregion

                #region Abs
                //Average
                case "btnAbsImgBrowse":
                    txtBox = this.txtAbsImgPath;
                    break;
                //Counter
                case "btnAbsCntBrowse":
                    txtBox = this.txtAbsCntFile;
                    break;

                case "btnAbsCalCellBrowse":
                    txtBox = this.txtAbsCalCell;
                    break;
                case "btnAbsCalWaterBrowse":
                    txtBox = this.txtAbsCalWater;
                    break;
                #endregion
            }

            return txtBox;
        }
        /// <summary>
        /// Check standard file.
        /// </summary>
        /// <param name="file">entry file</param>
        /// <param name="cFacility">Facility</param>
        private void fChkStdFile(string file, clsFacility cFacility)
        {
            // Loading and checking are left entirely to CLS_SETUP.loadStandardInfo for the given
            // facility; this wrapper adds no check of its own.
            CLS_SETUP.loadStandardInfo(file, cFacility);
        }
        /// <summary>
        /// The function which check entry path.
        /// </summary>
        /// <param name="path">Entry path</param>
        /// <param name="retErr">The retrurn error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkEntryPath(string path, ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            // The empty check comes first, so a blank path gets the "enter" message rather than
            // "invalid". Messages start with "- " so callers can append a bracketed field name.
            if (path.Length == 0)
            {
                bRet = false;
                retErr = "- Please enter the path.";
            }
            else if (!CLS_COMMON.chkDirExists(path))
            {
                bRet = false;
                retErr = "- Input path is invalid.";
            }

            return bRet;
        }
        /// <summary>
        /// The function which check in put of the subtraction - average.
        /// </summary>
        /// <param name="retErr">The retrurn error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkSubAvePath(ref string retErr)
        {
            retErr = "";
            bool bRet = true;
            string sErr_sub = "";

            //average input path
            string sPath = this.txtSubAveInput.Text.Trim();
            // Both paths are checked even when the first fails, so an empty input and output give
            // two lines, e.g. "- Please enter the path.[Average input path]" followed by the same
            // for the output path.
            sPath = CLS_COMMON.chkPathEnd(sPath);
            if (!fChkEntryPath(sPath, ref sErr_sub))
            {
                retErr += sErr_sub + "[Average input path]\r\n";
                bRet = false;
            }

            //average output path
            sPath = this.txtSubAveOutput.Text.Trim();
            sPath = CLS_COMMON.chkPathEnd(sPath);
            if (!fChkEntryPath(sPath, ref sErr_sub))
            {
                retErr += sErr_sub + "[Average output path]\r\n";
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// The function which check in put of the subtraction - subtract.
        /// </summary>
        /// <param name="retErr">The retrurn error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkSubSubPath(ref string retErr)
        {
            retErr = "";
            bool bRet = true;
            string sErr_sub = "";

            // Same pattern as the average check, applied to the single subtract output path.
            string sPath = this.txtSubSubOutput.Text.Trim();
            sPath = CLS_COMMON.chkPathEnd(sPath);
            if (!fChkEntryPath(sPath, ref sErr_sub))
            {
                retErr += sErr_sub + "[Subtract output path]\r\n";
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// The function which entyr file analysis list.
        /// </summary>
        /// <param name="arrFile"></param>
        private void fEntryDatFileAnalysisList(string[] arrFile)
        {
            string sErr = "";
            string sErr_sub = "";
            List<string> arrAddDat = new List<string>();

            //file short check
            if (!CLS_COMMON.sortList(arrFile, ref arrAddDat, ref sErr_sub))
            {
                // If sorting fails its message is shown and nothing is added to the analysis list.
                CLS_COMMON.showMsg(sErr_sub);
                return;
            }

            foreach (string fn in arrAddDat.ToArray())
            {
                // Each file must pass fChkAnalysisType, whose message is collected on failure.
                // Valid files already in ARR_ANALYSIS_LIST are skipped without any message.
                if (fChkAnalysisType(fn, ref sErr_sub))
                {
                    if (fChkDuplicateAnaEntry(fn))
                    {
                        //add analysis entry list
                        ARR_ANALYSIS_LIST.Add(fn);
                    }
                }
                else
                {
                    sErr += sErr_sub;
                }
            }

            // Rejected files are reported together after the loop, and the list and its count are
            // refreshed either way so accepted files still appear.
            if (sErr.Length > 0)
            {
                CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + sErr);
            }

            //list set
            lstAnaList_Set();
            lblAnaListNum_SetText(ARR_ANALYSIS_LIST.Count, false);
        }

        /// <summary>
        /// Update AnaPlt list
        /// </summary>
        public void fUpdateAnaPltList()
        {
            this.uclAna.updateList();
        }
        /// <summary>
        /// The function which check add abs file.
        /// </summary>
        /// <param name="retErr">The return error.</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkAddAbsFile(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            string sPath = this.txtAbsImgPath.Text.Trim();
            // Extension and folder checks run only when a path was given, and both run, so both
            // messages can appear together.
            if (sPath.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the image path.\r\n";
            }
            else
            {
                // The detector extension is needed because fEntryAbsFile uses it as the only
                // filter of the Abs image dialog.
                if (m_stCalibrationDetector.sImgExtension.Length == 0)
                {
                    bRet = false;
                    retErr += "- Please entry the detector setting.\r\n";
                }
                if (!CLS_COMMON.chkDirExists(sPath))
                {
                    bRet = false;
                    retErr += "- The image path does not exist.\r\n";
                }
            }

            return bRet;
        }
        /// <summary>
        /// The function which check absolute   average calibration entry.
        /// </summary>
        /// <param name="retErr">Ref - error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkAbsAverageEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            // bRet starts from the image-path result and retErr keeps its lines; the checks below
            // only append, so every problem is reported in one message.
            bRet = this.fChkAddAbsFile(ref retErr);

            //checn the counter entry
            string sPath = this.txtAbsCntFile.Text.Trim();
            if (sPath.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the counter file.\r\n";
            }
            else if (!CLS_COMMON.chkFileExists(sPath))
            {
                bRet = false;
                retErr += "- The counter file does not exist.\r\n";
            }

            //check the target file
            if (this.cmbAbsTarget.SelectedIndex == -1)
            {
                bRet = false;
                retErr += "- Please select the col target.\r\n";
            }

            //#---Check image rows---#
            bool bOneImg = true;
            // At least one of the four categories must have image files entered; the error is
            // raised only when all four report none.
            if (!m_cAbsData.chkEntryImgFile(emAbsCategory.Dark)
                && !m_cAbsData.chkEntryImgFile(emAbsCategory.Air)
                && !m_cAbsData.chkEntryImgFile(emAbsCategory.Cell)
                && !m_cAbsData.chkEntryImgFile(emAbsCategory.Water))
            {
                bOneImg = false;
            }

            if (!bOneImg)
            {
                bRet = false;
                retErr += "- Please entry the image file.\r\n";
            }
            //#-----------------------#

            return bRet;
        }
        /// <summary>
        /// The function which check absolute calibration entry.
        /// </summary>
        /// <param name="retErr">Ref - error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkAbsCalibrationEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            //check average result
            bool bAver = false;

            // A NaN average means that category's counter value has not been averaged yet; all
            // four must be real numbers to pass.
            if (!double.IsNaN(m_cAbsData.DarkData.Average)
                && !double.IsNaN(m_cAbsData.AirData.Average)
                && !double.IsNaN(m_cAbsData.CellData.Average)
                && !double.IsNaN(m_cAbsData.WaterData.Average))
            {
                bAver = true;
            }

            if (!bAver)
            {
                bRet = false;
                retErr += "- Please averaging the counter value.\r\n";
            }


            //Cell
            string sPath = this.txtAbsCalCell.Text.Trim();
            // Cell and Water dat files are each checked for emptiness first and existence second,
            // and each failure adds its own line.
            if (sPath.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the Cell dat file.\r\n";
            }
            else if (!CLS_COMMON.chkFileExists(sPath))
            {
                bRet = false;
                retErr += "- The Cell dat file does not exist.\r\n";
            }
            //Water
            sPath = this.txtAbsCalWater.Text.Trim();
            if (sPath.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the Water dat file.\r\n";
            }
            else if (!CLS_COMMON.chkFileExists(sPath))
            {
                bRet = false;
                retErr += "- The Water dat file does not exist.\r\n";
            }

            return bRet;
        }
        /// <summary>
        /// The function which check entry subtraction panel.
        /// </summary>
        /// <param name="retErr">Return error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkSubtract(ref string retErr)
        {
            retErr = "";
            // fChkSubSubPath resets retErr, so it must run before anything else is appended here.
            bool ret = true;


            //Check image type
            if (!fChkSubSubPath(ref retErr))
            {
                ret = false;
            }

            //PSV
            if (ckbSubPsv.Checked)
            {
                // With PSV on, a zero PSV value counts as not entered and at least one Cell file
                // row is required; with PSV off neither is checked.
                if (this.ntbSubPsv.Value == 0)
                {
                    retErr += "- Please enter the [PSV].\r\n";
                    ret = false;
                }

                //Cell
                if (dgSubCellFile.Rows.Count == 0)
                {
                    retErr += "- Please enter the [Cell file].\r\n";
                    ret = false;
                }
            }


            //Background file
            if (dgSubBkFile.Rows.Count == 0)
            {
                // At least one background row is required because fSetSubtractionData reads the
                // background file and multiplier from row 0.
                retErr += "- Please enter the [Background file].\r\n";
                ret = false;
            }

            
            //Sample file list
            if (ARR_SUBTRACT_SMP.Count == 0)
            {
                // Samples are counted in ARR_SUBTRACT_SMP, not in the grid, so that list must be
                // filled before this check.
                retErr += "- Please set the [Sample file list].\r\n";
                ret = false;
            }


            return ret;
        }
        /// <summary>
        /// The function which check entry subtraction panel.
        /// </summary>
        /// <param name="retErr">Return error message</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkSubAverage(ref string retErr)
        {
            retErr = "";
            bool ret = true;


            // The path check resets retErr, so it runs before the list check appends to it.
            if (!this.fChkSubAvePath(ref retErr))
            {
                ret = false;
            }


            //Average file set list
            if (ARR_AVE_LIST.Count == 0)
            {
                // An empty ARR_AVE_LIST fails even when both paths are valid.
                retErr += "- Please set the [Average file list].\r\n";
                ret = false;
            }


            return ret;
        }
    }
}
