/*
 * Moves calibration and averaging parameters between the form's controls, working structures
 * (AFTER_CALI_PARAM, BEFORE_CALI_PARAM, m_stAveragingInfo, m_stAutorunInfo) and the shared
 * configuration in CLS_SETUP.CLS_CONF_PRC (CONFIG_INFO and CALIBRATION_INFO). Refinement results
 * are checked for NaN and all-zero values, then applied only to the ticked groups; changed boxes
 * turn red and the applied values are logged. History entries can be loaded back into the boxes.
 * For averaging, SetAveragingInfo reads the controls into m_stAveragingInfo, and SetConfAverage
 * writes that into CONFIG_INFO, ending with SetConfigToCommonToControl, which resolves facility
 * and column IDs and rebuilds the counter-file, category and subtraction entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// Applies the last refinement result in AFTER_CALI_PARAM to the configuration and the
        /// numeric boxes, but only for the groups whose refine checkboxes are ticked.
        /// BEFORE_CALI_PARAM is the reference that decides which boxes are marked red. It then logs
        /// the applied values, reloads input and refreshes the history grid.
        /// </summary>
        private void SetRefineCaliParam()
        {
            // Any NaN among centre, distance, wavelength or the two tilts aborts with a message
            // before anything is changed. Center's float coordinates are widened to double, which
            // keeps NaN. Match is not part of this check.
            if(double.IsNaN((double)AFTER_CALI_PARAM.Center.X) || 
               double.IsNaN((double)AFTER_CALI_PARAM.Center.Y) ||
               double.IsNaN(AFTER_CALI_PARAM.Distance) ||
               double.IsNaN(AFTER_CALI_PARAM.WaveLength) ||
               double.IsNaN(AFTER_CALI_PARAM.Horizontal) ||
               double.IsNaN(AFTER_CALI_PARAM.Vertical))
            {
                clsImgAggrPrj.clsCommonUtil.showMsg("Calibration cannot be carried out with accuracy by using this data.", 0);
                return;
            }
            // An all-zero result is treated as no refinement. This means a centre equal to default
            // PointF (0,0) and the four numbers all zero. After the message, AFTER_CALI_PARAM is
            // overwritten with the BEFORE values and the method returns without changing the
            // configuration, the log or any control. Match is not compared here either.
            if (AFTER_CALI_PARAM.Center == default(PointF) &&
               AFTER_CALI_PARAM.Distance == 0 &&
               AFTER_CALI_PARAM.WaveLength == 0 &&
               AFTER_CALI_PARAM.Horizontal == 0 &&
               AFTER_CALI_PARAM.Vertical == 0)
            {
                clsImgAggrPrj.clsCommonUtil.showMsg("Bat initial condition.", 0);

                AFTER_CALI_PARAM.Center = BEFORE_CALI_PARAM.Center;
                AFTER_CALI_PARAM.WaveLength = BEFORE_CALI_PARAM.WaveLength;
                AFTER_CALI_PARAM.Distance = BEFORE_CALI_PARAM.Distance;
                AFTER_CALI_PARAM.Horizontal = BEFORE_CALI_PARAM.Horizontal;
                AFTER_CALI_PARAM.Vertical = BEFORE_CALI_PARAM.Vertical;

                return;
            }
            // Lines collected here are written to CLS_LOG in a single call at the end: one header,
            // one line per applied group, and the match line.
            List<string> outLog = new List<string>();

            string str = "Reflect refine result.";
            outLog.Add(str);

            // マスクファイル
            if (txtCalMaskFile.Text.Trim().Length > 0)
            {
                // A non-blank calibration mask path switches masking on and is also copied into
                // the averaging mask box. A blank path leaves the existing mask settings
                // unchanged.
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = 1;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = txtCalMaskFile.Text.Trim();
                // 平均化マスクファイル
                txtAveMaskFile.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
            }

            // BC
            if (ckbRefBC.Checked)
            {
                // Equals is an exact float comparison, so any difference, however small, turns the
                // box red and loads the new value. Unchanged values keep their current text and
                // colour. The red marks stay until SetCalibrationToHistory resets them to black.
                if (!AFTER_CALI_PARAM.Center.X.Equals(BEFORE_CALI_PARAM.Center.X))
                {
                    ntbCenterX.ForeColor = Color.Red;
                    ntbCenterX.Value = (decimal)AFTER_CALI_PARAM.Center.X;
                }
                // The centre is written to the configuration whether or not it changed, so once
                // the BC group is ticked the config always matches AFTER_CALI_PARAM.
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center = AFTER_CALI_PARAM.Center;

                if (!AFTER_CALI_PARAM.Center.Y.Equals(BEFORE_CALI_PARAM.Center.Y))
                {
                    ntbCenterY.ForeColor = Color.Red;
                    ntbCenterY.Value = (decimal)AFTER_CALI_PARAM.Center.Y;
                }

                str = " - BC: X=" + AFTER_CALI_PARAM.Center.X.ToString() + " Y=" + AFTER_CALI_PARAM.Center.Y.ToString();
                outLog.Add(str);
            }
            // WL
            if (ckbRefWL.Checked)
            {
                // Only one of distance and wavelength is applied, chosen by the radio buttons; the
                // other keeps its configured value. If neither radio is checked, the WL group
                // writes and logs nothing even when ticked.
                if (rdbDistance.Checked)
                {
                    if (!AFTER_CALI_PARAM.Distance.Equals(BEFORE_CALI_PARAM.Distance))
                    {
                        ntbDistance.ForeColor = Color.Red;
                        ntbDistance.Value = (decimal)AFTER_CALI_PARAM.Distance;
                    }
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance = AFTER_CALI_PARAM.Distance;
                    str = " - Distance: " + AFTER_CALI_PARAM.Distance.ToString();
                    outLog.Add(str);
                }
                else if (rdbWavelength.Checked)
                {
                    if (!AFTER_CALI_PARAM.WaveLength.Equals(BEFORE_CALI_PARAM.WaveLength))
                    {
                        ntbWaveLength.ForeColor = Color.Red;
                        ntbWaveLength.Value = (decimal)AFTER_CALI_PARAM.WaveLength;
                    }
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength = AFTER_CALI_PARAM.WaveLength;
                    str = " - Wavelength: " + AFTER_CALI_PARAM.WaveLength.ToString();
                    outLog.Add(str);
                }
            }
            // Tilts
            if (ckbRefTilts.Checked)
            {
                // Horizontal and vertical tilts go to SlopeH and SlopeV, following the same
                // red-highlight rule as the centre. Both are logged on a single line.
                if (!AFTER_CALI_PARAM.Horizontal.Equals(BEFORE_CALI_PARAM.Horizontal))
                {
                    ntbHorizontal.ForeColor = Color.Red;
                    ntbHorizontal.Value = (decimal)AFTER_CALI_PARAM.Horizontal;
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH = AFTER_CALI_PARAM.Horizontal;

                if (!AFTER_CALI_PARAM.Vertical.Equals(BEFORE_CALI_PARAM.Vertical))
                {
                    ntbVertical.ForeColor = Color.Red;
                    ntbVertical.Value = (decimal)AFTER_CALI_PARAM.Vertical;
                }
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV = AFTER_CALI_PARAM.Vertical;
                str = " - Tilts: H=" + AFTER_CALI_PARAM.Horizontal.ToString() + " V=" + AFTER_CALI_PARAM.Vertical.ToString();
                outLog.Add(str);
            }

            // 精度
            SetMatch(AFTER_CALI_PARAM.Match, false);
            // Match is a fraction, shown as a percentage rounded to one decimal with halves away
            // from zero. For example, 0.98765 becomes 98.765, rounds to 98.8 and logs as " -
            // Match: 98.8 %"; 0.05 logs as "5.0 %". SetMatch receives the value regardless of
            // which groups were ticked.
            double doubVal = AFTER_CALI_PARAM.Match * 100.0;
            str = " - Match: " + Math.Round(doubVal, 1, MidpointRounding.AwayFromZero).ToString("##0.0") + " %";
            outLog.Add(str);

            CLS_LOG.Write(outLog.ToArray(), true);

            // LoadInput runs after the configuration has been updated. The history grid is then
            // rebuilt and the row at index Count - 1, matching the last ARR_PARAM_HISTORY entry,
            // is selected. With an empty history, no row is selected.
            LoadInput();

            dgvCalParamHistory_Set();
            if (ARR_PARAM_HISTORY.Count > 0)
            {
                dgvCalParamHistory.Rows[ARR_PARAM_HISTORY.Count - 1].Selected = true;
            }
        }

        /// <summary>
        /// Loads history entry iIndex into the six numeric boxes and clears the red change marks.
        /// It then resets the match display through SetMatch with 0 and removes survey points from
        /// uclPict. Indexes at or beyond the history count return without changes. No configuration
        /// is written here; SetCalibration is one method that later reads these boxes into
        /// CALIBRATION_INFO.
        /// </summary>
        private void SetCalibrationToHistory(int iIndex)
        {
            if (iIndex >= ARR_PARAM_HISTORY.Count)
            {
                return;
            }
            ntbCenterX.Value    = (decimal)ARR_PARAM_HISTORY[iIndex].Center.X;
            ntbCenterY.Value    = (decimal)ARR_PARAM_HISTORY[iIndex].Center.Y;
            ntbWaveLength.Value = (decimal)ARR_PARAM_HISTORY[iIndex].WaveLength;
            ntbDistance.Value   = (decimal)ARR_PARAM_HISTORY[iIndex].Distance;
            ntbHorizontal.Value = (decimal)ARR_PARAM_HISTORY[iIndex].Horizontal;
            ntbVertical.Value   = (decimal)ARR_PARAM_HISTORY[iIndex].Vertical;
            // Black restores the normal colour after the red highlighting applied by
            // SetRefineCaliParam.
            ntbCenterX.ForeColor    = Color.Black;
            ntbCenterY.ForeColor    = Color.Black;
            ntbWaveLength.ForeColor = Color.Black;
            ntbDistance.ForeColor   = Color.Black;
            ntbHorizontal.ForeColor = Color.Black;
            ntbVertical.ForeColor   = Color.Black;
            // 精度
            SetMatch(0, true);

            // Center Point remove
            uclPict.ClearSurveyPointData();
        }

        /// <summary>
        /// Redraws the image around the configured centre while LockBtn and the action panel
        /// bracket the work. SetConfigControl and LoadInput run first, so the centre passed to
        /// SetCenter is read from CONFIG_INFO after they finish. The panel is hidden again before
        /// the final LockBtn call.
        /// </summary>
        private void RegistCalibrationParam()
        {
            LockBtn(false, false, false);

            SetConfigControl();
            LoadInput();

            uclPict.pnlAction_Show(true);

            // The configured centre is cast to float for SetCenter. DrawImg with Color.Empty runs
            // before LoadImage.
            uclPict.SetCenter((float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, (float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
            uclPict.DrawImg(Color.Empty);
            uclPict.LoadImage();

            uclPict.pnlAction_Show(false);

            LockBtn(true, false, false);
        }

        /// <summary>
        /// Copies the calibration controls into CALIBRATION_INFO: centre, wavelength, distance,
        /// tilts, sector and the selected calibrant. It also copies detector fields from
        /// m_stCalibrationDetector and the match value parsed back out of lblCalMatch.
        /// </summary>
        private void SetCalibration()
        {
            int calSector = 0;

            // Decimal box values pass through double. The centre coordinates are then narrowed to
            // float.
            double doubVal = (double)(double)ntbCenterX.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.X = (float)doubVal;
            doubVal = (double)(double)ntbCenterY.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.Y = (float)doubVal;

            doubVal = (double)(double)ntbWaveLength.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.WaveLength = doubVal;
            doubVal = (double)(double)ntbDistance.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Distance = doubVal;

            // Precondition: cmbCalibrant.SelectedIndex must be a valid index into
            // CALIBRANT_INFO.Calibrant. Because the stored Id is looked up by position, the combo
            // items must be in the same order as that list for the Id to match the shown item.
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Calibrant = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[this.cmbCalibrant.SelectedIndex].Id;

            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.X = (float)ntbCenterX.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Center.Y = (float)ntbCenterY.Value;

            // File type and pixel sizes are updated only when the detector has an Id; otherwise
            // the previous values in CALIBRATION_INFO remain.
            if (this.m_stCalibrationDetector.sId.Length > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.FileType = m_stCalibrationDetector.sId;
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.PixWidth = m_stCalibrationDetector.dPxWidth;
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.PixHeight = m_stCalibrationDetector.dPxHeight;
            }
            // Unlike the Id fields, image width and height are always written. They become 0 when
            // the detector has no model name, while DetectorType keeps its previous value.
            long width = 0;
            long height = 0;
            if (this.m_stCalibrationDetector.sModel.Length > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.DetectorType = m_stCalibrationDetector.sModel;
                width = this.m_stCalibrationDetector.lWidth;
                height = this.m_stCalibrationDetector.lHeight;
            }
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgWidth = width;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgHeight = height;

            // ImgExtension is replaced only by a non-empty extension; otherwise the stored one is
            // kept.
            if (m_stCalibrationDetector.sImgExtension.Length > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgExtension = this.m_stCalibrationDetector.sImgExtension;
            }
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.SlopeH = (double)this.ntbHorizontal.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.SlopeV = (double)this.ntbVertical.Value;


            // The int cast truncates the sector box value toward zero, so 4.9 would become 4.
            calSector = (int)this.ntbSector.Value;
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Sector = calSector;

            // 精度設定
            string strVal = this.lblCalMatch.Text.Replace(" %", "");
            double matchVal = 0.0;
            // The label's " %" suffix is stripped and the text parsed; for example, "98.8 %" gives
            // 98.8, stored as 0.988. Text that fails to parse leaves matchVal at 0, TryParse's out
            // value. Values of 0 or below are stored without scaling.
            double.TryParse(strVal, out matchVal);
            if (matchVal > 0)
            {
                matchVal = matchVal / 100.0;
            }
            CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.Match = matchVal;
        }

        /// <summary>
        /// Delegates entirely to LoadCalibration.
        /// </summary>
        private void LoadConfCali()
        {
            LoadCalibration();
        }

        /// <summary>
        /// Builds a list of counter file paths chosen by the 1-based numbers in column iCol of a
        /// grid, mapped into categoryFile, which Average mode takes from m_arrCounterFile. The
        /// result stays null unless cDgvTmp refers to a grid. When it does, each file appears once,
        /// in first-seen row order.
        /// </summary>
        private string[] SetCounterFile(emCategoryMode emMode)
        {
            string[] arrFile = null;
            string sNo = "";
            int iIndex = -1;

            string[] categoryFile = null;
            DataGridView cDgvTmp = null;
            int iCol = 0;
            List<string> arrLstTmp = new List<string>();
            arrLstTmp.Clear();

            iCol = 0;       // No   コラム番号
            if (emMode == emCategoryMode.Average)
            {
                categoryFile = this.m_arrCounterFile.ToArray();
            }
            else
            {
                cDgvTmp = null;
                iCol = -1;
                categoryFile = null;
            }
            if (cDgvTmp != null)
            {
                // get values
                for (int idx = 0; idx < cDgvTmp.Rows.Count; idx++)
                {
                    sNo = "";
                    if (cDgvTmp.Rows[idx].Cells[iCol].Value != null)
                    {
                        sNo = cDgvTmp.Rows[idx].Cells[iCol].Value.ToString();
                        sNo = sNo.Trim();
                    }
                    // Empty cells, non-numeric text and numbers outside 1..categoryFile.Length are
                    // skipped without error. For example, with three files "3" maps to the third
                    // file, while "0" or "4" is ignored.
                    if (sNo.Length > 0 && int.TryParse(sNo, out iIndex))
                    {
                        iIndex--;   // 画面に表示させるときにONから1加算して表示
                                    // そのため、配列の位置に合わせるため、1減算する
                        if (iIndex >= 0 && iIndex < categoryFile.Length)
                        {
                            sNo = categoryFile[iIndex];

                            // 登録済のファイルでなければ追加
                            if (arrLstTmp.IndexOf(sNo) < 0)
                            {
                                // 登録
                                arrLstTmp.Add(sNo);
                            }
                        }
                    }
                }
                // The list is copied into the returned array in insertion order.
                arrFile = new string[arrLstTmp.Count];
                arrLstTmp.ToArray().CopyTo(arrFile, 0);   // counter file one
                cDgvTmp = null;
            }
            return arrFile;
        }
        /// <summary>
        /// Wraps each path in a clsCounterFileItem numbered from 1 with at least two digits. The
        /// first three become "01", "02" and "03", and the hundredth becomes "100". An empty array
        /// yields an empty result.
        /// </summary>
        private clsCounterFileItem[] GetCounterFileList(string[] arrCounterFiles)
        {
            List<clsCounterFileItem> arrLstItem = new List<clsCounterFileItem>();
            if (arrCounterFiles.Length > 0)
            {
                for (int idx = 0; idx < arrCounterFiles.Length; idx++)
                {
                    clsCounterFileItem cItem = new clsCounterFileItem();
                    cItem.No = string.Format("{0:00}", idx + 1);
                    cItem.File = arrCounterFiles[idx];
                    arrLstItem.Add(cItem);
                }
            }
            return arrLstItem.ToArray();
        }

        /// <summary>
        /// Rebuilds CONFIG_INFO.Categories from scratch, adding Dark, Air, Cell and Background in
        /// that fixed order. Each is added only when its item holds at least one file, so
        /// categories without files are absent rather than stored empty.
        /// </summary>
        private void SetConfigCategoryData()
        {
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories = new List<clsCategoryItem>();

            clsCategoryItem cItem = m_cCategoryData.GetConfCategoryItemToCategoryInfo(emFileCategory.Dark);
            if (cItem.File.Count > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Add(cItem);
            }
            cItem = m_cCategoryData.GetConfCategoryItemToCategoryInfo(emFileCategory.Air);
            if (cItem.File.Count > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Add(cItem);
            }
            cItem = m_cCategoryData.GetConfCategoryItemToCategoryInfo(emFileCategory.Cell);
            if (cItem.File.Count > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Add(cItem);
            }
            cItem = m_cCategoryData.GetConfCategoryItemToCategoryInfo(emFileCategory.Background);
            if (cItem.File.Count > 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Add(cItem);
            }
        }

        /// <summary>
        /// Resolves facility and column IDs into CONFIG_INFO. It then rebuilds the counter-file,
        /// category and Air/Cell/Background subtraction entries from the form's current data.
        /// </summary>
        public void SetConfigToCommonToControl(string sFacilityName, string sCol0Name, string sCol1Name)
        {
            // A blank facility name skips the ID lookup, leaving FacilityId, Col0 and Col1 as
            // configured, and goes straight to the rebuild. sFacilityName only gates this block;
            // the facility lookup itself uses the text of cmbFacility's selected item.
            if (sFacilityName.Length > 0)
            {
                string sFacilityId = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId;
                string sCol0Id = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0;
                string sCol1Id = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1;

                clsFacility fc = null;
                // If the facility is not found, the whole method returns here, so counter files,
                // categories and subtraction entries are not rebuilt either.
                if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.NAME, ref fc))
                {
                    return;
                }
                sFacilityId = fc.Id;

                clsCounterFile cc = null;
                // Each column name is looked up by number. A blank name or a failed lookup keeps
                // the ID already in the configuration.
                if (sCol0Name.Length > 0 && CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(sCol0Name, emCounterFileSearch.NO, ref cc))
                {
                    sCol0Id = cc.Id;
                }
                cc = null;
                if (sCol1Name.Length > 0 && CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(sCol1Name, emCounterFileSearch.NO, ref cc))
                {
                    sCol1Id = cc.Id;
                }

                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId = sFacilityId;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0 = sCol0Id;
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1 = sCol1Id;
            }

            // Counter files are renumbered through GetCounterFileList, so their numbers follow the
            // current order of m_arrCounterFile.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles = new List<clsCounterFileItem>(GetCounterFileList(this.m_arrCounterFile.ToArray()));
            SetConfigCategoryData();


            // New clsSubtractFile objects are built from the File, Conc and Multi values of the
            // form's Air, Cell and Background members.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = new clsSubtractFile(Air.File, Air.Conc, Air.Multi);
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell = new clsSubtractFile(Cell.File, Cell.Conc, Cell.Multi);
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background = new clsSubtractFile(Background.File, Background.Conc, Background.Multi);
        }

        /// <summary>
        /// Writes the values that SetAveragingInfo collects in m_stAveragingInfo into CONFIG_INFO,
        /// converting booleans to 1/0 integers. The input path is also stored in
        /// CLS_SETUP.FILE_PATH.
        /// </summary>
        private void SetConfAverage()
        {
            int iVal = 0;
            string strVal = "";

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder = m_stAveragingInfo.InputPath;
            CLS_SETUP.FILE_PATH = this.m_stAveragingInfo.InputPath;
            iVal = 0;
            strVal = "";
            // The mask file is stored only while the mask flag is set; otherwise the file is
            // cleared to "" and the flag set to 0.
            if (m_stAveragingInfo.MaskFlg)
            {
                iVal = 1;
                strVal = this.m_stAveragingInfo.MaskFile;
            }
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = iVal;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = strVal;

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = m_stAveragingInfo.ProcessAll;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = m_stAveragingInfo.PrcAllAveName;

            iVal = 0;
            // Both range lists are cleared before refilling. A null source therefore leaves them
            // empty instead of keeping earlier entries.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();
            if (m_stAveragingInfo.Ranges != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.AddRange(m_stAveragingInfo.Ranges);
            }

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange.Clear();
            if (m_stAveragingInfo.EigerRanges != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange.AddRange(m_stAveragingInfo.EigerRanges);
            }

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Filter = m_stAveragingInfo.Filters;

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder = this.m_stAveragingInfo.OutputPath;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixelPitch = m_stAveragingInfo.PixPitch;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType = (int)m_stAveragingInfo.OutputType;

            // The normalize, use-factor, subtract-dark and dark-count switches become 1 or 0 for
            // the Normalize section.
            int iNormalizeFlg = 0;
            if(m_stAveragingInfo.NormalizeFlg)
            {
                iNormalizeFlg = 1;
            }

            int iUseFactor = 0;
            if (m_stAveragingInfo.UseFactor == true)
            {
                iUseFactor = 1;
            }
            else
            {
                iUseFactor = 0;
            }

            int iSubtractDark = 0;
            if (m_stAveragingInfo.SubtractDark)
            {
                iSubtractDark = 1;
            }
            int iUseDarkCount = 0;
            if (m_stAveragingInfo.DarkCount)
            {
                iUseDarkCount = 1;
            }
            double dDarkFactor = m_stAveragingInfo.DarkFactor;
            string sFacilleyId = "";
            if (m_stAveragingInfo.Facility != null)
            {
                sFacilleyId = m_stAveragingInfo.Facility.Id;
            }
            string sCounterNo = "";
            // SampleCounterNo is the 1-based, two-digit position of the counter file in
            // m_arrCounterFile, the same numbering GetCounterFileList assigns; a match at index 2
            // gives "03". A blank or unlisted file leaves it as "".
            if (m_stAveragingInfo.CounterFile.Length > 0)
            {
                int i = Array.IndexOf(this.m_arrCounterFile.ToArray(), m_stAveragingInfo.CounterFile);
                if (i >= 0)
                {
                    sCounterNo = string.Format("{0:00}", i + 1);
                }
            }

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.NormFlg = iNormalizeFlg;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseFactor = iUseFactor;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.Multiplier = m_stAveragingInfo.Multiplier;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleThickness = m_stAveragingInfo.SampleThickness;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SubDark = iSubtractDark;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseDarkCount = iUseDarkCount;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.DarkFactor = dDarkFactor;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleCounterNo = sCounterNo;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.NormCol = m_stAveragingInfo.ColNo;

            // With a facility set, the common settings are refreshed. The empty column names mean
            // Col0 and Col1 keep their configured IDs.
            if (m_stAveragingInfo.Facility != null)
            {
                SetConfigToCommonToControl(m_stAveragingInfo.Facility.Name, "", "");
            }
        }

        /// <summary>
        /// Rebuilds m_stAveragingInfo from the averaging controls. Every field is first reset to a
        /// default, so values from an earlier call never survive into branches that do not set
        /// them. HDF5 data and other data take separate paths for processing mode, ranges, filters
        /// and target files.
        /// </summary>
        private void SetAveragingInfo()
        {
            int iVal = 0;
            string strVal = "";

            m_stAveragingInfo.Ranges = null;
            m_stAveragingInfo.DarkCount = false;
            m_stAveragingInfo.MaskFlg = false;
            m_stAveragingInfo.NormalizeFlg = false;
            m_stAveragingInfo.SubtractDark = false;
            m_stAveragingInfo.UseFactor = false;
            m_stAveragingInfo.DarkFactor = 0.0;
            m_stAveragingInfo.Multiplier = 0.0;
            m_stAveragingInfo.SampleThickness = 0.1;
            // OutputType starts at -1, the same value the cast at the end produces when the output
            // combo has no selection.
            m_stAveragingInfo.OutputType = (emOutputType)(-1);
            m_stAveragingInfo.ProcessAll = 0;
            m_stAveragingInfo.ColNo = "";
            m_stAveragingInfo.ColIndex = -1;
            m_stAveragingInfo.CounterFile = "";
            m_stAveragingInfo.DarkCounterFile = "";
            m_stAveragingInfo.InputPath = "";
            m_stAveragingInfo.MaskFile = "";
            m_stAveragingInfo.OutputPath = "";
            m_stAveragingInfo.PrcAllAveName = "";
            m_stAveragingInfo.PixPitch = 0.0;
            m_stAveragingInfo.Significant = 0.0;
            m_stAveragingInfo.Facility = null;

            // 入力パス
            strVal = txtAveInputPath.Text.Trim();
            // Input and output paths both pass through clsCommonUtil.chkPathEnd before being
            // stored.
            strVal = clsCommonUtil.chkPathEnd(strVal);
            m_stAveragingInfo.InputPath = strVal;

            // マスク設定
            strVal = txtAveMaskFile.Text.Trim();
            // MaskFlg follows whether the trimmed mask box is non-empty.
            bool blnFlg = false;
            if (strVal.Length > 0)
            {
                blnFlg = true;
            }
            m_stAveragingInfo.MaskFlg = blnFlg;
            m_stAveragingInfo.MaskFile = strVal;

            // HDF5フラグ
            m_stAveragingInfo.IsHdfData = IsHdfData;

            iVal = 0;
            strVal = "";
            // ProcessAll is a bit set: 1 for the ...Indiv checkbox and 2 for the ...TargetAll or
            // ...AllAve checkbox, giving 3 for both and 0 for neither. The name is read only when
            // bit 2 is set.
            if (IsHdfData)
            {
                if (chkPrcEigerTargetIndiv.Checked) iVal += 1;
                if (chkPrcEigerTargetAll.Checked)
                {
                    iVal += 2;
                    strVal = txtPrcEigerTargetAllName.Text.Trim();
                }
            }
            else
            {
                if (ckbPrcAllIndiv.Checked) iVal += 1;
                if (ckbPrcAllAve.Checked)
                {
                    iVal += 2;
                    strVal = txtPrcAllAve.Text.Trim();
                }
            }
            m_stAveragingInfo.ProcessAll = iVal;
            m_stAveragingInfo.PrcAllAveName = strVal;

            iVal = 0;
            // Range情報

            m_stAveragingInfo.Ranges = null;
            m_stAveragingInfo.EigerRanges = null;
            // Only entries with Process above 0 are kept. HDF5 data fills EigerRanges and leaves
            // Ranges null; other data does the reverse.
            if (IsHdfData)
            {
                List<clsEigerEntryList> lstEigerRanges = new List<clsEigerEntryList>();
                lstEigerRanges.Clear();
                for (int i = 0; i < _EigerRangeList.Count; i++)
                {
                    if (_EigerRangeList[i].Process > 0)
                    {
                        lstEigerRanges.Add(_EigerRangeList[i]);
                    }
                }
                m_stAveragingInfo.EigerRanges = lstEigerRanges.ToArray();
            }
            else
            {
                // デフォルトからデータ属性変更している場合があるため編集
                List<clsRangeSpecification> lstRanges = new List<clsRangeSpecification>();
                lstRanges.Clear();
                for (int i = 0; i < ARR_RANGE_LIST.Count; i++)
                {
                    clsRangeSpecification cTmp = ARR_RANGE_LIST[i];
                    if (cTmp.Process > 0)
                    {
                        lstRanges.Add(cTmp);
                    }
                }
                m_stAveragingInfo.Ranges = lstRanges.ToArray();
            }


            // Filter
            m_stAveragingInfo.Filters = "";
            if (IsHdfData)
            {
                // Filters remains "" for non-HDF5 data.
                m_stAveragingInfo.Filters = txtPrcEigerFilter.Text.Trim();

            }

            // 処理対象ファイル（Eigerのみ）
            m_stAveragingInfo.EigerTargetFile = null;
            // Target files are the grid rows whose column 0 checkbox is true, each joined to the
            // input path with Path.Combine. With no rows, EigerTargetFile stays null; with rows
            // but none checked, it becomes an empty array.
            if (IsHdfData)
            {
                if (dgvPrcEigerTargetFile.Rows.Count > 0)
                {
                    List<string> arrLstTmp = new List<string>();
                    for (int i = 0; i < dgvPrcEigerTargetFile.Rows.Count; i++)
                    {
                        if ((bool)dgvPrcEigerTargetFile.Rows[i].Cells[0].Value)
                        {
                            string strTmp = Path.Combine(this.m_stAveragingInfo.InputPath, dgvPrcEigerTargetFile.Rows[i].Cells[1].Value.ToString());
                            arrLstTmp.Add(strTmp);
                        }
                    }
                    m_stAveragingInfo.EigerTargetFile = arrLstTmp.ToArray();
                }
            }

            // ファイル取込みルール（Eigerのみ）
            m_stAveragingInfo.FileRuleSerial = false;
            if (IsHdfData)
            {
                // FileRuleSerial stays false for non-HDF5 data.
                m_stAveragingInfo.FileRuleSerial = this.rdbEigerRuleSerial.Checked;
            }

            // 出力パス
            strVal = txtAveOutputPath.Text.Trim();
            strVal = clsCommonUtil.chkPathEnd(strVal);
            m_stAveragingInfo.OutputPath = strVal;

            // ピクセルサイズ
            if (cmbAveMulti.SelectedIndex >= 0)
            {
                // PixPitch is read from m_stArrAvePixPitch at the combo's index. With no selection
                // it keeps the 0.0 reset value.
                m_stAveragingInfo.PixPitch = m_stArrAvePixPitch[cmbAveMulti.SelectedIndex].dValue;
            }

            // 正規化
            //   正規化なし：1、補正係数を使う
            //   ファイルから吸収補正係数を作成：空気散乱補正ファイル番号による
            double dNormFactor = 1.0;
            // These locals hold the non-normalized defaults: factor 1.0, multiplier 0, dark factor
            // 0, no column and thickness 0.1. They are copied into m_stAveragingInfo after the
            // branches, so any branch that does not set one leaves its default.
            double dMultiple = 0.0;
            double dDarkFactor = 0.0;
            string Col0 = "";
            int iCol = -1;
            bool tbSubDark = false;
            double dSampleThickness = 0.1;
            clsCounterFile ccTmp = new clsCounterFile();
            iVal = 0;


            m_stAveragingInfo.NormalizeFlg = ckbNormlize.Checked;
            m_stAveragingInfo.UseFactor = this.rdbUseFactor.Checked;
            m_stAveragingInfo.DarkCount = this.rdbUseDark.Checked;

            // Only the use-factor path changes NormalizeFactor, setting it to the entered factor,
            // which also becomes the multiplier. The file path keeps NormalizeFactor at 1.0 and
            // stores the multiple factor box as Multiplier.
            if (ckbNormlize.Checked)
            {
                if (rdbUseFactor.Checked)
                {
                    // 正規化補正係数で計算
                    dMultiple = (double)ntbUseFactor.Value;
                    dNormFactor = dMultiple;
                }
                else if (rdbUseFile.Checked)
                {
                    dSampleThickness = (double)ntbSampleThickness.Value;

                    dMultiple = (double)ntbMultipleFactor.Value;

                    iVal = cmbSubDark.SelectedIndex;
                    // cmbSubDark index 0 means no dark subtraction; any other index, including -1
                    // with no selection, turns it on.
                    if (cmbSubDark.SelectedIndex == 0)
                    {
                        tbSubDark = false;              // 暗補正なし
                    }
                    else
                    {
                        tbSubDark = true;               // 暗補正あり
                    }
                    // The dark factor is read from m_dDarkCountAverage after GetDarkCountAverage
                    // runs, or taken from the ntbAveAbsAverage box. If neither radio is checked,
                    // it stays 0.
                    if (rdbUseDark.Checked)
                    {
                        GetDarkCountAverage();

                        dDarkFactor = m_dDarkCountAverage;
                    }
                    else if (rdbNonDark.Checked)
                    {
                        dDarkFactor = (double)ntbAveAbsAverage.Value;
                    }

                    // The facility found by name is written straight into
                    // m_stAveragingInfo.Facility through ref. The norm column's index, counted
                    // from 0, selects the counter file whose Id becomes ColNo. If the facility is
                    // not found, ColNo stays "" and ColIndex stays -1.
                    if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.NAME, ref m_stAveragingInfo.Facility))
                    {
                        string sColName = cmbNormCol.SelectedItem.ToString();
                        // col index 0から
                        iCol = m_stAveragingInfo.Facility.indexOfCounterFileToName(sColName);
                        Col0 = m_stAveragingInfo.Facility.CounterFile[iCol].Id;
                    }

                    // 試料散乱補正selectedindex 0から
                    strVal = this.cmbAveCounterFile.SelectedItem.ToString();
                    // An empty sample selection falls back to the autorun sample counter number
                    // when one is set. In both cases the text is passed through GetCounterFile
                    // before being stored.
                    if (strVal.Length == 0)
                    {
                        if (!string.IsNullOrEmpty(this.m_stAutorunInfo.sSampleCounterNo))
                        {
                            strVal = this.m_stAutorunInfo.sSampleCounterNo;
                        }
                    }
                    // 入力を呼び出し時に変換
                    string sCounterId = "";
                    strVal = GetCounterFile(strVal, ref sCounterId);
                    m_stAveragingInfo.CounterFile = strVal;
                    // The dark counter file comes from column 3 of the first category row, and
                    // only when that cell holds a value; otherwise DarkCounterFile stays "".
                    if (dgvCategory.Rows[0].Cells[3].Value != null)
                    {
                        strVal = dgvCategory.Rows[0].Cells[3].Value.ToString();
                        sCounterId = "";
                        strVal = GetCounterFile(strVal, ref sCounterId);
                        m_stAveragingInfo.DarkCounterFile = strVal;
                    }
                }
            }
            else
            {
                // Without normalization, a non-null autorun sample counter number still sets
                // CounterFile; otherwise m_arrDarkFile is cleared. SubtractDark, the factors and
                // the column info keep their defaults.
                if (this.m_stAutorunInfo.sSampleCounterNo != null)
                {
                    strVal = this.m_stAutorunInfo.sSampleCounterNo;
                    string sCounterId = "";
                    strVal = GetCounterFile(strVal, ref sCounterId);
                    m_stAveragingInfo.CounterFile = strVal;
                }
                else
                {
                    m_arrDarkFile.Clear();
                }
            }
            m_stAveragingInfo.SubtractDark = tbSubDark;
            m_stAveragingInfo.NormalizeFactor = dNormFactor;
            m_stAveragingInfo.Multiplier = dMultiple;
            m_stAveragingInfo.DarkFactor = dDarkFactor;
            m_stAveragingInfo.ColNo = Col0;
            m_stAveragingInfo.ColIndex = iCol;
            m_stAveragingInfo.SampleThickness = dSampleThickness;

            if (ckbAveSignificant.Checked)
            {
                // Significant is set only when its checkbox is ticked; otherwise it stays 0.0.
                m_stAveragingInfo.Significant = (double)ntbAveSignificant.Value;
            }

            iVal = 0;
            // 出力データ形式
            iVal = cmbAveOutCol.SelectedIndex;
            // The combo index maps directly onto emOutputType, so the item order must match the
            // enum values.
            m_stAveragingInfo.OutputType = (emOutputType)iVal;
        }

        /// <summary>
        /// Replaces m_stAutorunInfo with a new instance holding the given values. Cell and
        /// background multipliers are fixed at 1.0. Fields not assigned here, such as
        /// sSampleCounterNo, which SetAveragingInfo reads, keep a new instance's defaults.
        /// </summary>
        private void SetAverageAutorunInfo(emAutorunMode emMode
                                        , double dPoint
                                        , string sOutput
                                        , string sAirFile
                                        , string sCellFile
                                        , string sBackgroundFile
                                        , emAbsBaseType emCfType
                                        , double dConversionFactor
                                        , string sPrefix
                                        , string sFacilityId
                                        , string sCol0Id
                                        , string sCol1Id)
        {
            m_stAutorunInfo = new stAverageAutorunInfo();
            m_stAutorunInfo.emMode = emMode;
            m_stAutorunInfo.dPoint = dPoint;
            m_stAutorunInfo.sOutputPath = sOutput;
            m_stAutorunInfo.sAirFile = sAirFile;
            m_stAutorunInfo.sCellFile = sCellFile;
            m_stAutorunInfo.dCellMulti = 1.0;
            m_stAutorunInfo.sBackgroundFile = sBackgroundFile;
            m_stAutorunInfo.dBackgroundMulti = 1.0;
            m_stAutorunInfo.emConversionFactorType = emCfType;
            m_stAutorunInfo.dConversionFactor = dConversionFactor;
            m_stAutorunInfo.sPrefix = sPrefix;

            m_stAutorunInfo.sFacilityId = sFacilityId;
            m_stAutorunInfo.sCol0Id = sCol0Id;
            m_stAutorunInfo.sCol1Id = sCol1Id;
        }
    }
}
