/*
 * Builds the main form's setup controls from the configuration held in CLS_SETUP.CLS_CONF_PRC:
 * detector combo boxes, facility and counter-file lists, and a scrollable panel with one d-spacing
 * row per calibrant line. Refinement settings flow from the checkboxes and those rows into
 * REFINE_CALIBRAION, REFINE_CALI_SECTOR and ARR_REFINE_CALI_D, and fSetRefCalibrationInfo clears
 * that list before fSetEnableCalibrantInfo fills it again. fJudgeEnableCoordinate then thins
 * paired theory and survey points before they are used. fLoadImage loads images and an optional
 * mask into CLS_SETUP and hands the first image to the picture controls. Several methods fill
 * string lists describing each processing step for logging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        #region Detector type InitControl

        /// <summary>
        /// Init combobox for select  detector type.
        /// </summary>
        /// <param name="FileType"> index of file type</param>
        private void fInitDetectorModel(int FileType)
        {
            // The list is emptied and DEF_STR shown first, so an index of -1 leaves an empty combo
            // box rather than stale entries from an earlier file type.
            this.cmbDetcModel.Items.Clear();
            this.cmbDetcModel.Text = DEF_STR;
            if (FileType != -1)
            {
                // BeginUpdate/EndUpdate stop the combo box from repainting once per added item.
                this.cmbDetcModel.BeginUpdate();
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType.Count; i++)
                {
                    clsDetectorType DetectorType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType[i];
                    // Each entry shows the detector name followed by its size, for example "Name
                    // (1024x1024)" for a 1024 by 1024 detector.
                    string sDetcModel = " (" + DetectorType.Width.ToString() + "x" + DetectorType.Height.ToString() + ")";
                    string sDetcId = CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(DetectorType.Id);
                    // Detectors whose type id maps to CODE_CUSTOM are listed by name only, because
                    // their size is not fixed.
                    if (sDetcId.Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM) == true)
                    {
                        sDetcModel = "";
                    }
                    string sDispNm = DetectorType.Name + sDetcModel;
                    this.cmbDetcModel.Items.Add(sDispNm);
                }
                this.cmbDetcModel.EndUpdate();
            }
        }

        /// <summary>
        /// Init combobox for select detector file type.
        /// </summary>
        /// <param name="iName">Index of file type</param>
        private void fInitDetectorFileType(int iName)
        {
            // Clearing the items and showing DEF_STR first means a negative index leaves the box
            // empty and leaves m_sDetcImgExtension unchanged.
            this.cmbDetcFileType.Items.Clear();
            this.cmbDetcFileType.Text = DEF_STR;

            if (iName >= 0)
            {
                this.cmbDetcFileType.BeginUpdate();
                string sExtension = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].ImgExtension;
                string[] arrExtensions = null;

                // m_sDetcImgExtension keeps the extension list, with its dots, for use elsewhere
                // on the form; the combo box is filled from a copy of it.
                m_sDetcImgExtension = CLS_SETUP.CLS_CONF_PRC.getImgExtension(sExtension);
                arrExtensions = new string[m_sDetcImgExtension.Length];
                Array.Copy(m_sDetcImgExtension, arrExtensions, m_sDetcImgExtension.Length);

                for (int i = 0; i < arrExtensions.Length; i++)
                {
                    // The dot is removed only for display, so ".tif" appears as "tif".
                    var ext = arrExtensions[i].Replace(".", "");
                    this.cmbDetcFileType.Items.Add(ext);
                }
                this.cmbDetcFileType.EndUpdate();
            }
        }

        /// <summary>
        /// Init combobox for select detector type of the detector unit.
        /// </summary>
        /// <param name="cmbModel">Combobox</param>
        /// <param name="FileType">Index of file type</param>
        private void fInitDetectorType(ComboBox cmbModel, string FileType)
        {
            // Unlike fInitDetectorModel, the file type is matched by its Id string, not by index,
            // and the target combo box is passed in so that several controls can share this code.
            cmbModel.Items.Clear();
            cmbModel.Text = DEF_STR;
            if (FileType.Length > 0)
            {
                // Every file type is checked, so if two file types shared an Id their detector
                // lists would both be appended to the same combo box.
                for (int iIdx = 0; iIdx < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; iIdx++)
                {
                    if (FileType.Equals(CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iIdx].Id) == true)
                    {
                        cmbModel.BeginUpdate();
                        for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iIdx].DetectorType.Count; i++)
                        {
                            clsDetectorType DetectorType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iIdx].DetectorType[i];
                            string sDetcModel = " (" + DetectorType.Width.ToString() + "x" + DetectorType.Height.ToString() + ")";
                            string sDetcId = CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(DetectorType.Id);
                            if (sDetcId.Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM) == true)
                            {
                                sDetcModel = "";
                            }
                            string sDispNm = DetectorType.Name + sDetcModel;
                            cmbModel.Items.Add(sDispNm);
                        }
                        cmbModel.EndUpdate();
                    }
                }
            }
            // No entry is preselected, even when the list was filled, so the user must choose a
            // detector before a value is read.
            cmbModel.SelectedIndex = -1;
        }

        #endregion

        #region Calibrant new panel

        /// <summary>
        /// Set the number of items defined in the calibrant information
        /// </summary>
        public void fSetCaliItemCount()
        {
            // A selection index below zero still clears pnlD, so deselecting the calibrant removes
            // every row; the myD_ arrays keep their previous contents in that case.
            int idxCali = cmbCalibrant.SelectedIndex;
            // Layout is suspended while rows are built and resumed once at the end, so the panel
            // is not laid out again for each added control.
            this.SuspendLayout();
            this.pnlD.Controls.Clear();
            if (idxCali >= 0)
            {
                clsCalibrantItem CalibrantItem = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[idxCali];
                int iCnt = CalibrantItem.Count;
                // The five parallel arrays share one index per calibrant line;
                // fSetEnableCalibrantInfo reads them by that same index, so they must stay the
                // same length.
                this.myD_Ckbs = new CheckBox[iCnt];
                this.myD_Values = new NumericUpDown[iCnt];
                this.myD_Widths = new NumericUpDown[iCnt];
                this.myD_lblWidths = new Label[iCnt];
                this.myD_Backs = new Panel[iCnt];

                // The scroll bar covers one step per row, so Maximum is the count minus one; for 8
                // rows it runs from 0 to 7 and moves 5 rows on a large change.
                vsbChb.Minimum = 0;
                vsbChb.Maximum = iCnt - 1;
                vsbChb.LargeChange = 5;
                vsbChb.SmallChange = 1;
                vsbChb.Value = 0;
                vsbChb.Visible = false;
                // The scroll bar is shown only when there are more than five rows.
                if (iCnt > 5)
                {
                    vsbChb.Visible = true;
                    vsbChb.Enabled = true;
                }

                for (int i = 0; i < iCnt; i++)
                {
                    int iDisp = i + 1;
                    myD_Backs[i] = new Panel();
                    myD_Backs[i].Name = "pnlBack" + iDisp.ToString();
                    myD_Backs[i].Width = 200;
                    myD_Backs[i].Height = BACKPANEL_HEIGHT;
                    // Rows are stacked by index: row 0 sits at y = 0, row 1 at y =
                    // BACKPANEL_HEIGHT, and so on.
                    myD_Backs[i].Location = new Point(2, myD_Backs[i].Height * i);

                    myD_Ckbs[i] = new CheckBox();
                    myD_Ckbs[i].Name = "ckbD" + iDisp.ToString();
                    // Labels are 1-based, so the first row reads "d1=" and its number matches the
                    // order n sent on to refinement.
                    myD_Ckbs[i].Text = "d" + iDisp.ToString() + "=";
                    myD_Ckbs[i].Checked = true;
                    myD_Ckbs[i].AutoSize = true;
                    myD_Ckbs[i].Location = new Point(4, 4);

                    myD_Values[i] = new NumericUpDown();
                    myD_Values[i].Name = "ntbD_Value" + iDisp.ToString();
                    // Built from raw decimal bits: all three 32-bit words set and scale 0 make the
                    // largest decimal value, so the upper limit never blocks entry.
                    myD_Values[i].Maximum = new decimal(new int[] { -1, -1, -1, 0 });
                    myD_Values[i].Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                    myD_Values[i].Width = 70;
                    myD_Values[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                    myD_Values[i].DecimalPlaces = 5;
                    // Raw decimal bits with value 1 and scale 1 give an increment of 0.1, while
                    // five decimal places are shown.
                    myD_Values[i].Increment = new decimal(new int[] { 1, 0, 0, 65536 });
                    // Row n starts at the calibrant's d divided by n, the spacing for order n; for
                    // d = 6.0 the third row starts at 2.0.
                    myD_Values[i].Value = Convert.ToDecimal(CalibrantItem.d / iDisp);
                    myD_Values[i].Location = new Point(52, 4);
                    // Each numeric box is wired to the form's shared Enter and Leave handlers, the
                    // same ones used by the other numeric inputs.
                    myD_Values[i].Enter += new EventHandler(control_Enter);
                    myD_Values[i].Leave += new EventHandler(ntb_Leave);

                    myD_lblWidths[i] = new Label();
                    myD_lblWidths[i].Name = "lblWidth" + iDisp.ToString();
                    myD_lblWidths[i].Text = "+/-";
                    myD_lblWidths[i].AutoSize = true;
                    myD_lblWidths[i].Location = new Point(125, 7);

                    myD_Widths[i] = new NumericUpDown();
                    myD_Widths[i].Name = "ntbD_Width" + iDisp.ToString();
                    myD_Widths[i].Maximum = new decimal(new int[] { -1, -1, -1, 0 });
                    myD_Widths[i].Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                    myD_Widths[i].Width = 45;
                    // Every row starts with a width of 15 that steps by whole units.
                    myD_Widths[i].Value = new decimal(new int[] { 15, 0, 0, 0 });
                    myD_Widths[i].Increment = new decimal(new int[] { 1, 0, 0, 0 });
                    myD_Widths[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                    myD_Widths[i].Location = new Point(150, 4);
                    myD_Widths[i].Enter += new EventHandler(control_Enter);
                    myD_Widths[i].Leave += new EventHandler(ntb_Leave);

                    myD_Backs[i].Controls.Add(myD_Ckbs[i]);
                    myD_Backs[i].Controls.Add(myD_lblWidths[i]);
                    myD_Backs[i].Controls.Add(myD_Values[i]);
                    myD_Backs[i].Controls.Add(myD_Widths[i]);
                }

                // Adding the whole row array at once keeps the panel's child order equal to the
                // row index.
                this.pnlD.Controls.AddRange(myD_Backs);
                CalibrantItem = null;
            }
            this.ResumeLayout(false);
            this.Refresh();
        }

        /// <summary>
        /// Enable each calibrant information.
        /// </summary>
        private void fSetEnableCalibrantInfo()
        {
            // Requires fSetCaliItemCount to have built the row arrays. Entries are appended to
            // ARR_REFINE_CALI_D without clearing it, so the caller must clear the list first, as
            // fSetRefCalibrationInfo does.
            int iCnt = myD_Backs.Count();
            for (int i = 0; i < iCnt; i++)
            {
                if (myD_Ckbs[i].Checked == true)
                {
                    stRefineCalibrantInfo stRefCaliInfo = new stRefineCalibrantInfo();
                    // n is the 1-based row number, the same order that set the row's starting
                    // value in fSetCaliItemCount.
                    stRefCaliInfo.n = i + 1;
                    stRefCaliInfo.d = Decimal.ToDouble(myD_Values[i].Value);
                    stRefCaliInfo.iWidth = (int)myD_Widths[i].Value;
                    ARR_REFINE_CALI_D.Add(stRefCaliInfo);
                }
            }

            // The extra entry supplies its own order n, d and width, so a reflection not in the
            // calibrant list can also be refined.
            if (ckbAdd.Checked == true)
            {
                stRefineCalibrantInfo stRefCaliInfo = new stRefineCalibrantInfo();
                stRefCaliInfo.n = (int)ntbD_AddN.Value;
                stRefCaliInfo.d = Decimal.ToDouble(ntbD_Add.Value);
                stRefCaliInfo.iWidth = (int)ntbD_AddW.Value;
                ARR_REFINE_CALI_D.Add(stRefCaliInfo);
            }
        }

        #endregion

        #region Caliblation

        /// <summary>
        /// Initialize parameters related to calibration settings.
        /// </summary>
        private void fSetRefCalibrationInfo()
        {
            // All flags are reset first, so wavelength and distance stay false whenever ckbRefWL
            // is unchecked, whatever the radio buttons show.
            REFINE_CALIBRAION.bCenter = false;
            REFINE_CALIBRAION.bDistance = false;
            REFINE_CALIBRAION.bTilts = false;
            REFINE_CALIBRAION.bWaveLength = false;

            // The d list must be emptied here because fSetEnableCalibrantInfo only appends;
            // calling this twice without the clear would repeat every line.
            this.ARR_REFINE_CALI_D.Clear();
            REFINE_CALI_SECTOR = 0;

            REFINE_CALIBRAION.bCenter = ckbRefBC.Checked;
            REFINE_CALIBRAION.bTilts = ckbRefTitls.Checked;
            if (ckbRefWL.Checked == true)
            {
                // The two radio buttons decide which of wavelength or distance is refined, so at
                // most one is set when they form a single group.
                REFINE_CALIBRAION.bWaveLength = rdbWavelength.Checked;
                REFINE_CALIBRAION.bDistance = rdbDistance.Checked;
            }
            REFINE_CALI_SECTOR = (int)ntbSector.Value;

            this.fSetEnableCalibrantInfo();

            // Numeric boxes go back to black, which clears any highlight left on them by an
            // earlier run.
            ntbCenterX.ForeColor = Color.Black;
            ntbCenterY.ForeColor = Color.Black;
            ntbDistance.ForeColor = Color.Black;
            ntbWaveLength.ForeColor = Color.Black;
            ntbHorizontal.ForeColor = Color.Black;
            ntbVertical.ForeColor = Color.Black;

            fSetBefCaliParam();
        }

        /// <summary>
        /// To determine the difference between correction data and survey data
        /// </summary>
        /// <param name="retArrTeory">correction data</param>
        /// <param name="retArrSurvey">survey data</param>
        private void fJudgeEnableCoordinate(ref List<clsCalibrationCycleInfo> retArrTeory, ref List<clsCalibrationCycleInfo> retArrSurvey)
        {
            // Both lists are indexed in step, so retArrTeory must hold at least as many entries as
            // retArrSurvey; entry i of each describes the same point.
            int iCnt = retArrSurvey.Count;

            // Discrimination between correction data and survey data.
            for (int i = 0; i < iCnt; i++)
            {
                // A point already disabled in the theory list is dropped from the survey list too,
                // so the two lists agree.
                if (retArrTeory[i].bEnable == false)
                {
                    // Exclude points that shift beyond the diffraction curve.
                    retArrSurvey[i].bEnable = false;
                    continue;
                }

                // Bounds come from the first loaded image, so a survey position counts as valid
                // only where 0 <= X < width and 0 <= Y < height.
                long width = (long)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
                long height = (long)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;
                if (retArrSurvey[i].pfPos.X < 0
                    || (retArrSurvey[i].pfPos.X >= width)
                    || (retArrSurvey[i].pfPos.Y < 0)
                    || (retArrSurvey[i].pfPos.Y >= height)
                    )
                {
                    // Exclusion of data beyond the image size
                    retArrSurvey[i].bEnable = false;
                    retArrTeory[i].bEnable = false;
                    continue;
                }
                else
                {
                    // Positions of the points that are kept are written to the console for
                    // tracing.
                    Console.WriteLine("x=" + retArrSurvey[i].pfPos.X.ToString() + " y=" + retArrSurvey[i].pfPos.Y.ToString());
                }
            }

            // The second pass keeps only points that have an enabled partner exactly opposite them
            // on the ring.
            int j;
            double dTarAngle;
            for (int i = 0; i < iCnt; i++)
            {
                if (retArrSurvey[i].bEnable == true)
                {
                    // The opposite angle is found by adding 180 and wrapping at 360: 30 gives 210,
                    // and 270 gives 90.
                    dTarAngle = (retArrSurvey[i].dAngle + 180) % 360;
                    for (j = 0; j < iCnt; j++)
                    {
                        // The match needs exact equality of the double angles and an enabled
                        // partner, so a partner removed by the first pass or earlier in this pass
                        // does not count.
                        if ((retArrSurvey[j].dAngle == dTarAngle) && (retArrSurvey[j].bEnable == true))
                        {
                            break;
                        }
                    }
                    // j reaching iCnt means the inner loop found no partner, so both the survey
                    // and the theory entry are disabled.
                    if (j >= iCnt)
                    {
                        retArrSurvey[i].bEnable = false;
                        retArrTeory[i].bEnable = false;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Output log contents.
        /// </summary>
        /// <param name="msg">Output message</param>
        private void fWriteDebugLine(string msg)
        {
            // Each line is prefixed with the date and time to milliseconds and ends with CR LF, so
            // appended messages stay one per line in the text box.
            string sDate = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " " + msg + "\r\n";
            txtDebug.Text += sDate;
        }

        /// <summary>
        /// Get the detector types based on the width/height/input data type
        /// </summary>
        /// <param name="iFileTypeIdx">Index of file type</param>
        /// <param name="lWidth">Image width</param>
        /// <param name="lHeight">Image height</param>
        /// <param name="retIdx">Index of the detector type found</param>
        /// <returns>True if a detector type was found</returns>
        private bool fGetDetectorTypeIdx(int iFileTypeIdx, long lWidth, long lHeight, ref int retIdx)
        {
            bool bRet = false;
            // retIdx is set to -1 up front, so a caller reading it after a false result sees no
            // valid index.
            retIdx = -1;

            // An empty id means the index did not map to a file type, and the detector lookup is
            // skipped.
            var FileTypeId = CLS_SETUP.CLS_CONF_PRC.getFileTypeId(iFileTypeIdx);
            if (FileTypeId.Length > 0)
            {
                retIdx = CLS_SETUP.CLS_CONF_PRC.getDetectorTypeIdx(FileTypeId, lWidth, lHeight);
                if (retIdx >= 0)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        #endregion

        #region Load data

        /// <summary>
        /// image data reading process
        /// </summary>
        /// <param name="arrFile">File name reading list</param>
        /// <param name="mask">Mask file name</param>
        /// <returns>Loading result flag</returns>
        private bool fLoadImage(List<string> arrFile, string mask = "")
        {
            bool bRet = false;
            this.Refresh();
            bool bRst = false;

            // Loading fills CLS_SETUP.CLS_IMG_OPE; only then are the first image's size and a mask
            // of the same size available.
            if (CLS_SETUP.loadImgData(arrFile, false, ref CLS_SETUP.CLS_IMG_OPE) == true)
            {
                int iWidth = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
                int iHeight = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;

                // Set the mask information array
                CLS_SETUP.MASK_DATA = new bool[iWidth, iHeight];
                CLS_SETUP.initMaskData(iWidth, iHeight);

                // A named mask must load without error, otherwise the load counts as failed; with
                // no mask name, the freshly initialised mask is used.
                if (mask.Length > 0)
                {
                    if (CLS_SETUP.loadMaskData(mask, iWidth, iHeight) == true)
                    {
                        bRst = true;
                    }
                }
                else
                {
                    bRst = true;
                }
            }

            // Either failure leaves the picture controls and buttons untouched and returns false.
            if (bRst == false)
            {
                return bRet;
            }

            // Set the beam center to the image information
            CLS_SETUP.CLS_IMG_OPE.setCircleCenter(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
            string sFName = ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).FileName;
            ulong ulWidth = ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
            ulong ulHeight = ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;
            ulong ulSize = ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Size;
            double dBcX = 0;
            double dBcY = 0;

            PBX_IMG.setImgData(CLS_SETUP);
            PBX_IMG.ulWidthBase = ulWidth;
            PBX_IMG.ulHeightBase = ulHeight;
            // With a display scale of 1, the shown size equals the image size; a different scale
            // would multiply both dimensions.
            PBX_IMG.dShowScale = 1;
            PBX_IMG.ulWidth = (ulong)(PBX_IMG.ulWidthBase * PBX_IMG.dShowScale);
            PBX_IMG.ulHeight = (ulong)(PBX_IMG.ulHeightBase * PBX_IMG.dShowScale);
            ulong uiWidth = PBX_IMG.ulWidth;
            ulong uiHeight = PBX_IMG.ulHeight;

            double dMax = 0;
            double dMin = 0;
            // The image's minimum and maximum, cut to whole numbers, set the initial display
            // intensity range; the average of 500 and the brightness of 200.0 are passed both to
            // the init call and to the properties below.
            CLS_SETUP.CLS_IMG_OPE.getImgMaxMin(ref dMax, ref dMin);
            long initMaxS = (long)dMax;
            long initMinS = (long)dMin;
            long lDist = (initMaxS - initMinS) / 2;

            PBX_IMG.setDataIntensityInit(initMinS, initMaxS, 500, 200.0, true);
            PBX_IMG.MaxValue = initMaxS;
            PBX_IMG.MinValue = initMinS;
            PBX_IMG.AveValue = 500;
            PBX_IMG.BrightScale = 200.0;
            // The bitmap is built only after the intensity range is set, because it is drawn from
            // those values.
            PBX_IMG.makeBitmap();

            CLS_SETUP.CLS_IMG_OPE.getCircleCenter(ref dBcX, ref dBcY);
            CLS_SETUP.CLS_IMG_OPE.getCenterEdge(dBcX, dBcY);
            // uclPict receives the picture data, the image operations object and the configured
            // center together, so it draws from the same state just prepared.
            uclPict.setImgData(PBX_IMG, CLS_SETUP.CLS_IMG_OPE, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center);
            // Mask editing controls are enabled only after a successful load.
            btnMskSave.Enabled = true;
            grpMskValue.Enabled = true;
            btnMskPaint.Enabled = true;
            fLockCalControl(true);
            bRet = true;
            return bRet;
        }

        #endregion

        #region Panel abs initialize and judgment.
        /// <summary>
        /// The exhibition institution control information is set.
        /// </summary>
        public void fInitFacility()
        {
            // The counter-file list is cleared too, so it never shows entries from a facility that
            // is no longer listed.
            cmbFacility.Items.Clear();
            cmbStdCol.Items.Clear();
            cmbFacility.Text = DEF_STR;
            cmbFacility.BeginUpdate();
            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
            {
                cmbFacility.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name);
            }
            cmbFacility.EndUpdate();
        }

        /// <summary>
        /// Set the counter file Display control information.
        /// </summary>
        /// <param name="Name">Facility name</param>
        private void fInitStdCol(string Name)
        {
            cmbStdCol.Items.Clear();
            // An empty name leaves the counter-file list empty. Facilities are matched by exact
            // name, and each counter file of the match is listed.
            if (Name.Length > 0)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                {
                    if (Name.Equals(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name) == true)
                    {
                        cmbStdCol.BeginUpdate();
                        for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile.Count; j++)
                        {
                            cmbStdCol.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile[j].Name);
                        }
                        cmbStdCol.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Set calibrant Display control information.
        /// </summary>
        private void fInitCalibrant()
        {
            cmbCalibrant_Set();
        }
        #endregion

        #region Log file settting

        private void fSetRefResultLog(stCalibrationParam stCal, ref List<string> retArrLog)
        {
            // Every log builder clears the list first, so the caller gets just this block of
            // lines.
            retArrLog.Clear();

            retArrLog.Add("RefineCalibration TotalResult.");
            retArrLog.Add(" - BC: X=" + stCal.pfCenter.X.ToString() + " Y=" + stCal.pfCenter.Y.ToString());
            retArrLog.Add(" - Wavelength: " + stCal.dWaveLength.ToString());
            retArrLog.Add(" - Distance: " + stCal.dDistance.ToString());
            retArrLog.Add(" - Tilts: H=" + stCal.dHorizontal.ToString() + " V=" + stCal.dVertical.ToString());
        }

        /// <summary>
        /// Same layout as the total result, with an extra line naming the d value and order n that
        /// this result belongs to.
        /// </summary>
        private void fSetRefResultDLog(double d, int n, stCalibrationParam stCal, ref List<string> retArrLog)
        {
            retArrLog.Clear();
            retArrLog.Add("RefineCalibration Result.");
            retArrLog.Add(" - d=" + d.ToString() + " n=" + n.ToString());
            retArrLog.Add(" - BC: X=" + stCal.pfCenter.X.ToString() + " Y=" + stCal.pfCenter.Y.ToString());
            retArrLog.Add(" - Wavelength: " + stCal.dWaveLength.ToString());
            retArrLog.Add(" - Distance: " + stCal.dDistance.ToString());
            retArrLog.Add(" - Tilts: H=" + stCal.dHorizontal.ToString() + " V=" + stCal.dVertical.ToString());
        }

        private void fSetRefCaliSettingLog(string img, string mask, int sector, ref List<string> retArrLog)
        {
            retArrLog.Clear();
            retArrLog.Add("RefineCalibration Setting.");
            retArrLog.Add(" - ImgFile: " + img);
            // An empty mask name is logged as "None." so the line is never left blank.
            if (mask.Length == 0)
            {
                mask = "None.";
            }
            retArrLog.Add(" - MaskFile: " + mask);
            // The beam center, wavelength, distance and tilts are read from CONFIG_INFO, so this
            // logs the settings in effect before refinement.
            retArrLog.Add(" - BC: X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString() + " Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString());
            retArrLog.Add(" - Wavelength: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength.ToString());
            retArrLog.Add(" - Distance: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance.ToString());
            retArrLog.Add(" - Tilts: H=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH.ToString() + " V=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV.ToString());
            retArrLog.Add(" - Calibrant: " + CLS_SETUP.CLS_CONF_PRC.getCalibrantName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant));
            retArrLog.Add(" - Sector: " + sector.ToString());
        }

        private void fSetAbsAveragingLog(ref List<string> retArrLog)
        {
            retArrLog.Clear();
            string sInfo = "";
            retArrLog.Add("Abs averaging.");
            retArrLog.Add(" - ImagePath: " + m_stAbsAverage.sImagePath);
            retArrLog.Add(" - CounterFile: " + m_stAbsAverage.sCounterFile);
            retArrLog.Add(" - FacislityID: " + m_stAbsAverage.sFacilityId);
            retArrLog.Add(" - ColID: " + m_stAbsAverage.sColId);

            // A category is logged only when its FilePath is set and not empty; the count passed
            // to getFileNumStr is the Length of FilePath.
            if ((m_cAbsData.DarkData.FilePath != null) && (m_cAbsData.DarkData.FilePath.Length > 0))
            {
                sInfo = " - " + m_cAbsData.DarkData.getIdAlphabetStr(true) + " " + m_cAbsData.DarkData.getCategoryStr(false);
                sInfo += " Image: " + CLS_COMMON.getFileNumStr(m_cAbsData.DarkData.FilePath.Length) + ".";
                retArrLog.Add(sInfo);
            }
            if ((m_cAbsData.AirData.FilePath != null) && (m_cAbsData.AirData.FilePath.Length > 0))
            {
                sInfo = " - " + m_cAbsData.AirData.getIdAlphabetStr(true) + " " + m_cAbsData.AirData.getCategoryStr(false);
                sInfo += " Image: " + CLS_COMMON.getFileNumStr(m_cAbsData.AirData.FilePath.Length) + ".";
                retArrLog.Add(sInfo);
            }
            if ((m_cAbsData.CellData.FilePath != null) && (m_cAbsData.CellData.FilePath.Length > 0))
            {
                sInfo = " - " + m_cAbsData.CellData.getIdAlphabetStr(true) + " " + m_cAbsData.CellData.getCategoryStr(false);
                sInfo += " Image: " + CLS_COMMON.getFileNumStr(m_cAbsData.CellData.FilePath.Length) + ".";
                retArrLog.Add(sInfo);
            }
            if ((m_cAbsData.WaterData.FilePath != null) && (m_cAbsData.WaterData.FilePath.Length > 0))
            {
                sInfo = " - " + m_cAbsData.WaterData.getIdAlphabetStr(true) + " " + m_cAbsData.WaterData.getCategoryStr(false);
                sInfo += " Image: " + CLS_COMMON.getFileNumStr(m_cAbsData.WaterData.FilePath.Length) + ".";
                retArrLog.Add(sInfo);
            }
        }

        private void fSetAbsCalibrationLog(ref List<string> retArrLog)
        {
            string sInfo = DEF_STR;
            retArrLog.Clear();
            retArrLog.Add("Abs calibration.");

            sInfo = DEF_STR;
            // NaN means no average is available for that category, and DEF_STR is logged in its
            // place.
            if (!double.IsNaN(m_cAbsData.DarkData.Average))
            { sInfo = m_cAbsData.DarkData.Average.ToString(); }
            retArrLog.Add(" - Dark: " + sInfo);

            sInfo = DEF_STR;
            if (!double.IsNaN(m_cAbsData.AirData.Average))
            { sInfo = m_cAbsData.AirData.Average.ToString(); }
            retArrLog.Add(" - Air: " + sInfo);

            sInfo = DEF_STR;
            if (!double.IsNaN(m_cAbsData.CellData.Average))
            { sInfo = m_cAbsData.CellData.Average.ToString(); }
            retArrLog.Add(" - Cell: " + sInfo);

            sInfo = DEF_STR;
            if (!double.IsNaN(m_cAbsData.WaterData.Average))
            { sInfo = m_cAbsData.WaterData.Average.ToString(); }
            retArrLog.Add(" - Water: " + sInfo);


            retArrLog.Add(" - CellFile: " + m_stAbsCalibration.sCellFile);
            retArrLog.Add(" - WaterFile: " + m_stAbsCalibration.sWaterFile);
            retArrLog.Add(" - Output: " + m_stAbsCalibration.sOutputFile);
        }

        private void fSetAveSettingLog(ref List<string> retArrLog)
        {
            retArrLog.Clear();
            string sInfo = "";
            retArrLog.Add("Averaging Setting.");
            retArrLog.Add(" - BC: X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString() + " Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString());
            retArrLog.Add(" - Wavelength: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength.ToString());
            retArrLog.Add(" - Distance: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance.ToString());
            retArrLog.Add(" - Tilts: H=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH.ToString() + " V=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV.ToString());
            // Path to input folder
            retArrLog.Add(" - InputPath: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder);
            // Path to use mask file
            sInfo = "None.";
            // The mask path is logged only when MaskFlg is positive; otherwise "None." is logged.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                sInfo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
            }
            retArrLog.Add(" - MaskFile: " + sInfo);
            // Path to output folder
            retArrLog.Add(" - OutputPath: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder);
                // Path to use Normalization file
                sInfo = "None.";
            // StandardFlg 1 logs the normalization file with its column, ABS_AVE_VALUE and
            // standard value, and 2 logs only the value. Any other positive flag logs no
            // normalization line, and zero or less logs "None.".
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
            {
                // File
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 1)
                {
                    sInfo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile;
                    retArrLog.Add(" - Normalization: " + sInfo);
                    // 規格化ファイルの情報
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
                    {
                        sInfo = " -- [C" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo.ToString() + "]";
                        sInfo = sInfo + "-" + CLS_SETUP.ABS_AVE_VALUE.ToString();
                        sInfo = sInfo + " " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue.ToString();
                        retArrLog.Add(sInfo);
                    }
                }
                // Value
                else if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 2)
                {
                    sInfo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue.ToString();
                    retArrLog.Add(" - Normalization: " + sInfo);
                }
            }
            else
            {
                retArrLog.Add(" - Normalization: " + sInfo);
            }
            // Output file type
            retArrLog.Add(" - OutputType: " + CLS_SETUP.CLS_CONF_PRC.getOutputType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType));
            // Input data type
            retArrLog.Add(" - FileType: " + CLS_SETUP.CLS_CONF_PRC.getFileTypeName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType));
            // Detector type
            retArrLog.Add(" - DetectorType: " + CLS_SETUP.CLS_CONF_PRC.getDetectorTypeName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType));
            // Individual processing
            if (CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
            {
                retArrLog.Add(" - Unit: All individual.");
            }
            // Average processing
            if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
            {
                retArrLog.Add(" - Unit: All Average.");
                retArrLog.Add(" -- Name: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName);
            }
            // Range information
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Count > 0)
            {
                retArrLog.Add(" - Unit: Range");
                for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Count; j++)
                {
                    sInfo = " -- " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[j].Name;
                    // Each range logs its first file name, and a file count when it holds more
                    // than one; this reads RangeItem[0], so every range needs at least one item.
                    sInfo += " [" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[j].RangeItem[0].FileName;
                    if (1 < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[j].RangeItem.Count)
                    {
                        sInfo = sInfo + " ... " + CLS_COMMON.getFileNumStr(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[j].RangeItem.Count);
                    }
                    sInfo += "]";
                    retArrLog.Add(sInfo);
                }
            }
        }

        private void fSetDatAverageLog(ref List<string> retArrLog)
        {
            retArrLog.Clear();
            retArrLog.Add("DatAverage Setting.");

            for (int i = 0; i < this.ARR_AVE_LIST.Count; i++)
            {
                // The output name is the entry's name plus the first extension in
                // SAVE_FILE_EXTENSION. The first input file and the file count follow, and the
                // count is written even for a single file.
                retArrLog.Add(" - Output: " + this.ARR_AVE_LIST[i].sName + CLS_SETUP.SAVE_FILE_EXTENSION[0]);
                string sInfo = " -- File: " + this.ARR_AVE_LIST[i].AveItem[0].FileName;
                sInfo = sInfo + " ..." + CLS_COMMON.getFileNumStr(this.ARR_AVE_LIST[i].AveItem.Count);
                retArrLog.Add(sInfo);
            }

        }

        private void fSetSubtractionLog(ref List<string> retArrLog)
        {
            retArrLog.Clear();
            string sInfo = "";
            retArrLog.Add("Subtraction Setting.");
            retArrLog.Add(" - Input: " + SUBTRACTION_DATA.sInput);
            retArrLog.Add(" - Output: " + SUBTRACTION_DATA.sOutput);
            retArrLog.Add(" - Psv=" + SUBTRACTION_DATA.dPsv.ToString());
            sInfo = " - Background: " + SUBTRACTION_DATA.sBackFile;
            // Multipliers and concentrations use the format string from
            // getFormatStrDecimalValue(7), so all sample lines line up in the log.
            sInfo = sInfo + " Multi=" + SUBTRACTION_DATA.dBkMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(7));
            retArrLog.Add(sInfo);
            retArrLog.Add(" - Sample: " + CLS_COMMON.getFileNumStr(SUBTRACTION_DATA.arrSample.Count));
            for (int i = 0; i < SUBTRACTION_DATA.arrSample.Count; i++)
            {
                sInfo = " -- " + SUBTRACTION_DATA.arrSample[i].sFile;
                sInfo = sInfo + " Conc=" + SUBTRACTION_DATA.arrSample[i].dConc.ToString(CLS_COMMON.getFormatStrDecimalValue(7));
                sInfo = sInfo + " Multi=" + SUBTRACTION_DATA.arrSample[i].dMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(7));
                retArrLog.Add(sInfo);
            }
        }
        #endregion

        #region Mask

        /// <summary>
        /// Check the input information when saving the mask file.
        /// </summary>
        /// <param name="retErr">Error message</param>
        /// <returns>True if the input is valid</returns>
        private bool fChkMskSaveEntry(ref string retErr)
        {
            // Each check can only clear bRet, so false is returned when either the image data or
            // the picture's process array is missing, and both give the same message.
            retErr = "";
            bool bRet = true;

            if (CLS_SETUP.CLS_IMG_OPE.m_ImgData == null)
            {
                bRet = false;
                retErr = "Please select the image.\r\n";
            }
            if (uclPict.IMG_PROCESS_ARR == null)
            {
                bRet = false;
                retErr = "Please select the image.\r\n";
            }
            return bRet;
        }
        #endregion

    }
}
