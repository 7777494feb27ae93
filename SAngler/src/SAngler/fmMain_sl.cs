/*
 * Builds the log text and runs the input checks for the main form's autorun subtraction,
 * averaging, mask, calibration and range-entry screens. The log builders read the shared autorun,
 * averaging, category and configuration state and turn it into ordered lines. The Check methods
 * validate user entries and return false with an error message for the caller to show.
 * SetAggPrcParam stores a snapshot of the aggregation parameters, and CheckAggPrcParam later
 * compares against it to tell whether anything changed. The range-entry methods open a selection
 * dialog while the average panel is locked and the grid's change handler is detached, then restore
 * both, and the status methods update labels, marshalling to the UI thread where needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmMain
    {
        #region Log

        #region 減算処理
        /// <summary>
        /// 減算時ログ取得
        /// </summary>
        private string[] SetAutorunSubtractionLog()
        {
            // Lines are collected in display order and returned as an array. An empty array means
            // the current autorun mode is not a subtraction mode, so the caller gets nothing to
            // log.
            List<string> arrLog = new List<string>();
            string log = "";

            clsCounterFileInfo fileInfo;

            // Picking and non-picking variants share one heading. Any other mode leaves log empty,
            // and the check below turns that into an early return.
            switch (m_stAutorunInfo.emMode)
            {
                case emAutorunMode.NoPickSubtract1:
                case emAutorunMode.PickSubtract1:
                    log = "Autorun Subtract1 Setting.";
                    break;
                case emAutorunMode.NoPickSubtract3:
                case emAutorunMode.PickSubtract3:
                    log = "Autorun Subtract3 Setting.";
                    break;
            }

            if (log.Length == 0)
            {
                return arrLog.ToArray();
            }

            arrLog.Add(log);

            log = " - Output: " + m_stAutorunInfo.sOutputPath;
            arrLog.Add(log);

            // In the three-input subtraction modes, an Air or Cell input given as a single file is
            // logged here with its multiplier, near the top. When no file is set, that input is
            // logged further down as a file list instead, in the matching block after Dark.
            if (m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickSubtract3) || m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract3))
            {
                if (m_stAutorunInfo.sAirFile.Length > 0)
                {
                    log = " - Air:";
                    arrLog.Add(log);

                    log = " -- File: " + m_stAutorunInfo.sAirFile;
                    log += " Multi: " + m_stAutorunInfo.dAirMulti.ToString(clsCommonUtil.getFormatToString(5));
                    arrLog.Add(log);

                    log = " -- CounterFile: " + m_cCategoryData.AirData.CounterFile;
                    arrLog.Add(log);
                }

                if (m_stAutorunInfo.sCellFile.Length > 0)
                {
                    log = " - Cell:";
                    arrLog.Add(log);

                    log = " -- File: " + m_stAutorunInfo.sCellFile;
                    log += " Multi: " + m_stAutorunInfo.dCellMulti.ToString(clsCommonUtil.getFormatToString(5));
                    arrLog.Add(log);

                    log = " -- CounterFile: " + m_cCategoryData.CellData.CounterFile;
                    arrLog.Add(log);
                }
            }

            // The background, sample, facility and dark sections are written in every subtraction
            // mode; only Air and Cell depend on the Subtract3 modes.
            log = " - Background: ";
            arrLog.Add(log);

            log = " -- File: " + m_stAutorunInfo.sBackgroundFile;
            log += " Multi=" + m_stAutorunInfo.dBackgroundMulti.ToString(clsCommonUtil.getFormatToString(5));
            arrLog.Add(log);

            log = " -- CounterFile: " + m_cCategoryData.BackgroundData.CounterFile;
            arrLog.Add(log);

            log = " - Sample: ";
            arrLog.Add(log);

            // The sample path is logged with fixed concentration and multiplier text rather than
            // values read from state.
            log = " -- Path: " + m_stAveragingInfo.OutputPath;
            log += " Conc=1.00000 Multi=1.00000";
            arrLog.Add(log);

            // The sample counter file is looked up by ID. When no entry matches (null), the
            // CounterFile line is left out rather than printed empty.
            fileInfo = m_cCategoryData.GetCounterFileInfo(m_stAutorunInfo.sSampleCounterNo, emCounterFileSearch.ID);

            if (fileInfo != null)
            {
                log = " -- CounterFile: " + fileInfo.FileName;
                arrLog.Add(log);
            }

            log = " - Facility: " + this.FacilityName;
            arrLog.Add(log);

            clsCounterFile f0 = null;
            clsCounterFile f1 = null;

            // The && short-circuits, so the I1 lookup is skipped when I0 fails. The line appears
            // only when both IDs resolve to counter file entries.
            if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol0Id, emCounterFileSearch.ID, ref f0) &&
                CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol1Id, emCounterFileSearch.ID, ref f1))
            {
                log = " - I0: " + f0.Name + ", I1: " + f1.Name;
                arrLog.Add(log);
            }

            log = " - Dark: " + clsCommonUtil.getFileNumStr(m_cCategoryData.DarkData.FileCount);
            arrLog.Add(log);

            // One File line is written per dark file, from index 0 to FileCount - 1. With zero
            // files, only the count header and the counter file line are written.
            for (int ii = 0; ii < m_cCategoryData.DarkData.FileCount; ii++)
            {
                log = " -- File: " + m_cCategoryData.DarkData.Files[ii];
                arrLog.Add(log);
            }

            log = " -- CounterFile: " + m_cCategoryData.DarkData.CounterFile;
            arrLog.Add(log);

            // This mirrors the earlier Air/Cell block and handles the empty-file case, listing
            // every loaded Air and Cell data file. Each input therefore appears in exactly one of
            // the two blocks.
            if (m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickSubtract3) || m_stAutorunInfo.emMode.Equals(emAutorunMode.PickSubtract3))
            {
                if (m_stAutorunInfo.sAirFile.Length == 0)
                {
                    log = " - Air: " + clsCommonUtil.getFileNumStr(m_cCategoryData.AirData.FileCount);
                    arrLog.Add(log);

                    for (int ii = 0; ii < m_cCategoryData.AirData.FileCount; ii++)
                    {
                        log = " -- File: " + m_cCategoryData.AirData.Files[ii];
                        arrLog.Add(log);
                    }

                    log = " -- CounterFile: " + m_cCategoryData.AirData.CounterFile;
                    arrLog.Add(log);
                }

                if (m_stAutorunInfo.sCellFile.Length == 0)
                {
                    log = " - Cell: " + clsCommonUtil.getFileNumStr(m_cCategoryData.CellData.FileCount);
                    arrLog.Add(log);

                    for (int ii = 0; ii < m_cCategoryData.CellData.FileCount; ii++)
                    {
                        log = " -- File: " + m_cCategoryData.CellData.Files[ii];
                        arrLog.Add(log);
                    }

                    log = " -- CounterFile: " + m_cCategoryData.CellData.CounterFile;
                    arrLog.Add(log);
                }
            }

            // The factor is formatted with getFormatToString(7), and the type enum value is
            // printed inside the square brackets through string.Format.
            log = string.Format(" - ConversionFactor: {0}[{1}]",
                m_stAutorunInfo.dConversionFactor.ToString(clsCommonUtil.getFormatToString(7)),
                m_stAutorunInfo.emConversionFactorType);
            arrLog.Add(log);

            return arrLog.ToArray();
        }
        #endregion

        /// <summary>
        /// Averageログ取得
        /// </summary>
        private void SetAveSettingLog(ref List<string> retArrLog)
        {
            // The caller's list is emptied first, so afterwards it holds only this log, with
            // entries appended in display order.
            retArrLog.Clear();

            string log = "";

            retArrLog.Add("Averaging Setting.");
            // Beam center, wavelength, distance and tilts come from the shared detector
            // configuration, not from the averaging struct, and are printed with default ToString
            // formatting.
            retArrLog.Add(" - BC: " + "X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString() +
                " Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString());
            retArrLog.Add(" - Wavelength: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength.ToString());
            retArrLog.Add(" - Distance: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance.ToString());
            retArrLog.Add(" - Tilts: " + "H=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH.ToString() +
                " V=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV.ToString());
            retArrLog.Add(" - InputPath: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder);

            // The mask file is reported only when MaskFlg is positive. Zero or a negative value
            // prints "None." even if a file name is stored.
            log = "None.";
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                log = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
            }
            retArrLog.Add(" - MaskFile: " + log);

            retArrLog.Add(" - OutputPath: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder);

            // Normalization has three outcomes. When disabled it prints "None.", with UseFactor it
            // prints just the multiplier, and otherwise an empty heading is followed by dark and
            // counter details.
            log = "None.";
            string colNo = "";
            clsCounterFile counterFile = new clsCounterFile();
            if (m_stAveragingInfo.NormalizeFlg)
            {
                if (m_stAveragingInfo.UseFactor)
                {
                    log = m_stAveragingInfo.Multiplier.ToString();
                    retArrLog.Add(" - Normalization: " + log);
                }
                else
                {
                    log = "";
                    retArrLog.Add(" - Normalization: " + log);

                    // The column ID is replaced by the counter file's name when the lookup
                    // succeeds; otherwise the raw ID is printed inside the brackets.
                    colNo = m_stAveragingInfo.ColNo;
                    counterFile = new clsCounterFile();
                    if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(colNo, emCounterFileSearch.ID, ref counterFile))
                    {
                        colNo = counterFile.Name;
                    }

                    // When SubtractDark is set, CMBITEM_SUBDARK[1] is picked, otherwise [0], so
                    // that array needs at least two entries.
                    int ii = 0;
                    if (m_stAveragingInfo.SubtractDark)
                    {
                        ii = 1;
                    }

                    log = " -- " + CMBITEM_SUBDARK[ii];
                    log += " - [" + colNo + "]";
                    retArrLog.Add(log);

                    log = " -- DarkCounterFile: " + m_cCategoryData.DarkData.CounterFile;
                    retArrLog.Add(log);

                    // DarkCount decides whether DarkFactor is labelled as an averaged dark count
                    // or as a plain factor. The printed value is the same field either way.
                    if (m_stAveragingInfo.DarkCount)
                    {
                        log = " -- DarkCountsAverage: " + m_stAveragingInfo.DarkFactor.ToString();
                        retArrLog.Add(log);
                    }
                    else
                    {
                        log = " - DarkFactor: " + m_stAveragingInfo.DarkFactor.ToString();
                        retArrLog.Add(log);
                    }

                    log = " -- Factor: " + m_stAveragingInfo.Multiplier.ToString();
                    retArrLog.Add(log);

                    if (m_stAveragingInfo.DarkCount)
                    {
                        colNo = m_stAveragingInfo.ColNo;
                        counterFile = new clsCounterFile();
                        if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(colNo, emCounterFileSearch.ID, ref counterFile))
                        {
                            colNo = counterFile.Name;
                        }

                        // All dark files go into one list entry, each on its own CRLF-separated
                        // line, so the log shows them as a block under the DarkCounts header.
                        log = " -- DarkCounts [" + colNo + "]";
                        for (int jj = 0; jj < m_cCategoryData.DarkData.FileCount; jj++)
                        {
                            log += "\r\n";
                            log += " --- " + m_cCategoryData.DarkData.Files[jj];
                        }
                        retArrLog.Add(log);
                    }

                    log = " -- SampleThickness: " + m_stAveragingInfo.SampleThickness.ToString();
                    retArrLog.Add(log);
                }
            }
            else
            {
                retArrLog.Add(" - Normalization: " + log);
            }

            // A Significant value of zero or below is reported as "None.".
            log = " - Threshold: ";
            if (m_stAveragingInfo.Significant > 0)
            {
                log += string.Format("{0}", m_stAveragingInfo.Significant);
            }
            else
            {
                log += "None.";
            }
            retArrLog.Add(log);

            log = " - MaxParallelism: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism.ToString();
            retArrLog.Add(log);

            // The output type is turned into display text by the configuration object.
            retArrLog.Add(" - OutputType: " + CLS_SETUP.CLS_CONF_PRC.getOutputType(m_stAveragingInfo.OutputType));


            // The file and detector types are looked up from their configured IDs; when a lookup
            // returns null, that line is dropped.
            clsFileType fileType = CLS_SETUP.CLS_CONF_PRC.getFileType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType, emFileTypeSearch.Id);
            if (fileType != null)
            {
                retArrLog.Add(" - FileType: " + fileType.Name);
            }

            clsDetectorType detectorType = CLS_SETUP.CLS_CONF_PRC.getDetectorType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType);
            if (detectorType != null)
            {
                retArrLog.Add(" - DetectorType: " + detectorType.Name);
            }

            // ProcessAll is interpreted by the configuration object. The individual and average
            // units are checked separately, so both lines can appear together.
            if (CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(m_stAveragingInfo.ProcessAll))
            {
                retArrLog.Add(" - Unit: All individual.");
            }

            if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(m_stAveragingInfo.ProcessAll))
            {
                retArrLog.Add(" - Unit: All Average.");
                retArrLog.Add(" -- Name: " + m_stAveragingInfo.PrcAllAveName);
            }

            // 範囲指定
            if (m_stAveragingInfo.Ranges != null && m_stAveragingInfo.Ranges.Length > 0)
            {
                // Each range is summarised by its name and its first file, with " ... " and the
                // getFileNumStr count appended only when it has more than one item. RangeItem[0]
                // is read unconditionally, so each range must hold at least one item.
                retArrLog.Add(" - Unit: Range");
                for (int ii = 0; ii < m_stAveragingInfo.Ranges.Length; ii++)
                {
                    log = " -- " + m_stAveragingInfo.Ranges[ii].Name;

                    log += " [" + m_stAveragingInfo.Ranges[ii].RangeItem[0].FileName;
                    if (m_stAveragingInfo.Ranges[ii].RangeItem.Count > 1)
                    {
                        log += " ... " + clsCommonUtil.getFileNumStr(m_stAveragingInfo.Ranges[ii].RangeItem.Count);
                    }
                    log += "]";

                    retArrLog.Add(log);
                }
            }

            // EigerRange
            if (m_stAveragingInfo.EigerRanges != null && m_stAveragingInfo.EigerRanges.Length > 0)
            {
                retArrLog.Add(" - Unit: EigerRange");
                for (int ii = 0; ii < m_stAveragingInfo.EigerRanges.Length; ii++)
                {
                    log = " -- " + m_stAveragingInfo.EigerRanges[ii].AveName;

                    // Items are tab-separated text. Only the first field of the first item is
                    // shown, and " ... other" marks that more items follow.
                    string[] splittxt = m_stAveragingInfo.EigerRanges[ii].Items[0].Split('\t');

                    log += " [" + splittxt[0];
                    if (m_stAveragingInfo.EigerRanges[ii].Items.Count > 1)
                    {
                        log += " ... other";
                    }
                    log += "]";

                    retArrLog.Add(log);
                }
            }

            // filter
            if (m_stAveragingInfo.Filters.Length > 0)
            {
                // The filter entry is written only when Filters has a non-zero length.
                retArrLog.Add(string.Format(" - Filter: {0}", m_stAveragingInfo.Filters));
            }

            // Significant
            log = "No.";
            // This second threshold line follows the checkbox on the form rather than the sign of
            // Significant. It is added after the earlier Threshold line, not in place of it.
            if (ckbAveSignificant.Checked)
            {
                log = string.Format("{0}", m_stAveragingInfo.Significant);
            }
            log = " - Threshold: " + log;
            retArrLog.Add(log);
        }

        /// <summary>
        /// マスク保存チェック
        /// </summary>
        /// <param name="retErr">エラー情報</param>
        private bool CheckMskSaveEntry(ref string retErr)
        {
            // Both checks write the same message, so a failure of either or both gives one line.
            // The result is false if either image source is null.
            retErr = "";
            bool bRet = true;

            if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList == null)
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

        /// <summary>
        /// マスク設定チェック
        /// </summary>
        /// <param name="retErr">エラー情報</param>
        private bool CheckMskSetEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            // This check runs only when range masking is enabled. The loop stops at the first row
            // whose checkbox cell is true, and a null cell counts as unchecked.
            if (ckbMskRange.Checked)
            {
                int iRow = 0;
                for (int ii = 0; ii < dgvMskRange.Rows.Count; ii++)
                {
                    bool bCheck = false;
                    if (dgvMskRange.Rows[ii].Cells[0].Value != null)
                    {
                        bCheck = (bool)dgvMskRange.Rows[ii].Cells[0].Value;
                    }

                    if (bCheck)
                    {
                        break;
                    }

                    iRow++;
                }

                // iRow reaching Rows.Count means no row was ticked. For example, 3 unchecked rows
                // leave iRow = 3, and an empty grid gives 0 >= 0; both fail.
                if (iRow >= dgvMskRange.Rows.Count)
                {
                    bRet = false;
                    retErr = "Range of the mask has not been set.";
                }
            }

            return bRet;
        }

        /// <summary>
        /// 測定条件の範囲指定エラーチェック.
        /// </summary>
        private bool CheckMskRangeEntry(Point start, Point last, ref string retErr)
        {
            bool bRet = false;

            retErr = "";

            // Start must not exceed last on either axis. Equal coordinates, such as a range one
            // pixel wide, pass.
            bool bSpecChk = false;
            // x範囲
            if (start.X > last.X)
            {
                bSpecChk = true;
            }

            // y範囲
            if (start.Y > last.Y)
            {
                bSpecChk = true;
            }

            if (bSpecChk)
            {
                retErr = "Input value is invalid.[Range specification]";
                return bRet;
            }

            // This searches for an existing mask range with the same start and last points; iCount
            // ends below Count only when a match is found.
            int iCount = 0;
            for (int ii = 0; ii < ARR_MASK_RANGE.Count; ii++)
            {
                if (start.Equals(ARR_MASK_RANGE[ii].pStart) &&
                    last.Equals(ARR_MASK_RANGE[ii].pLast))
                {
                    break;
                }

                iCount++;
            }

            // A duplicate returns false with an empty message. The caller can therefore tell a
            // duplicate (no text) from an invalid range (message set).
            if (iCount < ARR_MASK_RANGE.Count)
            {
                retErr = "";
                return bRet;
            }

            // The result is true only when the range is well ordered and not already present.
            bRet = true;

            return bRet;
        }

        /// <summary>
        /// マスク読込チェック
        /// </summary>
        /// <param name="retErr">エラー情報</param>
        private bool CheckMaskReadEntry(ref string retErr)
        {
            bool bRet = true;

            retErr = "";

            // The checks run as an else-if chain, so only the first failing reason is reported: an
            // empty path, then a missing file, then an extension that is not exactly ".mask".
            string sFile = txtMskAddMask.Text.Trim();

            if (sFile.Length == 0)
            {
                retErr = "- Please entry the read mask file.\r\n";
                bRet = false;
            }
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                retErr += "- The entry file does not exist.\r\n";
                bRet = false;
            }
            else if (!clsCommonUtil.getFileExtension(sFile).Equals(".mask"))
            {
                retErr += "- The entry file is invalid.\r\n";
                bRet = false;
            }

            return bRet;
        }
        #endregion

        /// <summary>
        /// 校正処理の情報を取得
        /// </summary>
        private void SetBefCaliParam()
        {
            // The stored calibration snapshot is replaced with a fresh instance built from the
            // numeric boxes. Decimal values become double, the center becomes a float PointF, and
            // Reliability is set to 1.
            BEFORE_CALI_PARAM = new stCalibrationParam();

            BEFORE_CALI_PARAM.Center = new PointF((float)ntbCenterX.Value, (float)ntbCenterY.Value);
            BEFORE_CALI_PARAM.Reliability = 1;
            BEFORE_CALI_PARAM.WaveLength = decimal.ToDouble(ntbWaveLength.Value);
            BEFORE_CALI_PARAM.Distance = decimal.ToDouble(ntbDistance.Value);
            BEFORE_CALI_PARAM.Horizontal = decimal.ToDouble(ntbHorizontal.Value);
            BEFORE_CALI_PARAM.Vertical = decimal.ToDouble(ntbVertical.Value);
        }

        /// <summary>
        /// Get前回集計条件
        /// </summary>
        private stCalibrationParam GetBefAggPrcParam()
        {
            // A new parameter object is filled from the stored aggregation snapshot, with
            // Reliability set to 1 instead of the stored value.
            stCalibrationParam stParam = new stCalibrationParam();

            stParam.ImgWidth = BEFORE_AGGPRC_PARAM.ImgWidth;
            stParam.ImgHeight = BEFORE_AGGPRC_PARAM.ImgHeight;
            stParam.Center = new PointF(BEFORE_AGGPRC_PARAM.Center.X, BEFORE_AGGPRC_PARAM.Center.Y);
            stParam.Reliability = 1;
            stParam.WaveLength = BEFORE_AGGPRC_PARAM.WaveLength;
            stParam.Distance = BEFORE_AGGPRC_PARAM.Distance;
            stParam.Horizontal = BEFORE_AGGPRC_PARAM.Horizontal;
            stParam.Vertical = BEFORE_AGGPRC_PARAM.Vertical;
            stParam.Match = BEFORE_AGGPRC_PARAM.Match;

            return stParam;
        }

        /// <summary>
        /// 半径を計算
        /// </summary>
        private double GetRadiusAve(double center_x, double center_y,
                                List<clsCalibrationCycleInfo> arrTeory, List<clsCalibrationCycleInfo> arrInfo)
        {
            // This averages the distance from (center_x, center_y) to each detected position whose
            // entry is enabled in both lists. arrTeory is indexed alongside arrInfo, so it needs
            // at least as many items.
            double rad = 0;
            double rad_sum = 0;
            int count = 0;

            for (int ii = 0; ii < arrInfo.Count; ii++)
            {
                if (arrInfo[ii].bEnable && arrTeory[ii].bEnable)
                {
                    double getRad = clsSettingUtil.getDistance2Point(center_x, center_y, arrInfo[ii].pfPos.X, arrInfo[ii].pfPos.Y);
                    rad_sum += getRad;
                    count++;
                }
            }

            // For example, distances 10 and 14 give 24 / 2 = 12. With no enabled pair, count is 0
            // and this double division gives NaN instead of throwing.
            rad = rad_sum / count;
            return rad;
        }

        /// <summary>
        /// Get集計条件
        /// </summary>
        private stCalibrationParam GetAggPrcParam()
        {
            stCalibrationParam stParam = new stCalibrationParam();

            // This collects the current aggregation settings. Image size comes from the
            // calibration detector, cast to int, geometry from the configuration, and pixel pitch
            // from the averaging info, while Match is set to 0.
            stParam.ImgWidth = (int)m_stCalibrationDetector.lWidth;
            stParam.ImgHeight = (int)m_stCalibrationDetector.lHeight;
            stParam.Center = new PointF((float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                (float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
            stParam.Reliability = 1;
            stParam.WaveLength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
            stParam.Distance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;
            stParam.PixPitch = m_stAveragingInfo.PixPitch;
            stParam.Horizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
            stParam.Vertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;
            stParam.Match = 0;

            return stParam;
        }


        /// <summary>
        /// ダークイメージ生成情報を設定
        /// </summary>
        /// <param name="img">イメージファイル.</param>
        /// <param name="msk">マスクファイル.</param>
        private void SetDramImgInfo(string img, string msk)
        {
            // The two image boxes' handlers are detached so the assignments below do not fire
            // txtImageFile_TextChanged, then re-attached. Removing with a new delegate works
            // because delegates compare equal by target and method.
            txtMskImgFile.TextChanged -= new System.EventHandler(txtImageFile_TextChanged);
            txtCalImgFile.TextChanged -= new System.EventHandler(txtImageFile_TextChanged);

            txtMskImgFile.Text = img;
            txtCalImgFile.Text = img;
            txtMskMaskFile.Text = msk;
            txtCalMaskFile.Text = msk;

            txtMskImgFile.TextChanged += new System.EventHandler(txtImageFile_TextChanged);
            txtCalImgFile.TextChanged += new System.EventHandler(txtImageFile_TextChanged);
        }

        /// <summary>
        /// 前回集計条件を更新
        /// </summary>
        private void SetAggPrcParam()
        {
            // This records the current settings as the snapshot that CheckAggPrcParam compares
            // against.
            stCalibrationParam stParam = GetAggPrcParam();
            SetAggPrcParam(stParam);
        }

        /// <summary>
        /// 前回集計条件を更新
        /// </summary>
        private void SetAggPrcParam(stCalibrationParam stParam)
        {
            // The snapshot is replaced with a new instance, and every field is copied, including
            // PixPitch, Reliability and Match.
            BEFORE_AGGPRC_PARAM = new stCalibrationParam();

            BEFORE_AGGPRC_PARAM.ImgWidth = stParam.ImgWidth;
            BEFORE_AGGPRC_PARAM.ImgHeight = stParam.ImgHeight;
            BEFORE_AGGPRC_PARAM.Center = new PointF(stParam.Center.X, stParam.Center.Y);
            BEFORE_AGGPRC_PARAM.Reliability = stParam.Reliability;
            BEFORE_AGGPRC_PARAM.WaveLength = stParam.WaveLength;
            BEFORE_AGGPRC_PARAM.Distance = stParam.Distance;
            BEFORE_AGGPRC_PARAM.PixPitch = stParam.PixPitch;
            BEFORE_AGGPRC_PARAM.Horizontal = stParam.Horizontal;
            BEFORE_AGGPRC_PARAM.Vertical = stParam.Vertical;
            BEFORE_AGGPRC_PARAM.Match = stParam.Match;
        }

        /// <summary>
        /// 前回集計条件をチェック
        /// </summary>
        private bool CheckAggPrcParam(stCalibrationParam stParam)
        {
            // Returns true when any compared field differs from the snapshot; Reliability and
            // Match are not compared. Equals is exact, so even a tiny floating-point difference in
            // center, wavelength, distance, tilts or pitch counts as a change.
            bool bRet = false;
            if (!stParam.ImgWidth.Equals(BEFORE_AGGPRC_PARAM.ImgWidth) ||
                !stParam.ImgHeight.Equals(BEFORE_AGGPRC_PARAM.ImgHeight))
            {
                bRet = true;
            }
            if (!stParam.Center.X.Equals(BEFORE_AGGPRC_PARAM.Center.X) ||
                !stParam.Center.Y.Equals(BEFORE_AGGPRC_PARAM.Center.Y))
            {
                bRet = true;
            }
            if (!stParam.WaveLength.Equals(BEFORE_AGGPRC_PARAM.WaveLength))
            {
                bRet = true;
            }
            if (!stParam.Distance.Equals(BEFORE_AGGPRC_PARAM.Distance))
            {
                bRet = true;
            }
            if (!stParam.Horizontal.Equals(BEFORE_AGGPRC_PARAM.Horizontal))
            {
                bRet = true;
            }
            if (!stParam.Vertical.Equals(BEFORE_AGGPRC_PARAM.Vertical))
            {
                bRet = true;
            }
            if (!stParam.PixPitch.Equals(BEFORE_AGGPRC_PARAM.PixPitch))
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// ファイル/DAT拡張子を確認
        /// </summary>
        /// <param name="file">チェック対象ファイル名.</param>
        private bool CheckEntryDat(string file)
        {
            bool bRet = true;

            // Only the first entry of SAVE_FILE_EXTENSION is accepted, compared as an exact string
            // with the extension returned for the file.
            if (!clsCommonUtil.getFileExtension(file).Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]))
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// ファイル/Band.Outの出力形式を確認
        /// </summary>
        /// <param name="file">チェック対象ファイル名.</param>
        private bool CheckEntryAnaOutputType(string file)
        {
            bool bRet = true;

            string sOutputTypeStringValue = "";
            string sOutputTypeValue = "";
            // The check fails when the output type cannot be read from the file, when it is empty,
            // or when CLS_ANAPLT does not accept it. The checks stop at the first failure.
            if (!clsDatUtil.GetOutputType(file, ref sOutputTypeStringValue, ref sOutputTypeValue))
            {
                bRet = false;

            }
            else if (sOutputTypeStringValue.Length == 0)
            {
                bRet = false;
            }
            else if (!CLS_ANAPLT.CheckOutputType(sOutputTypeStringValue))
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// ファイル/dat.outの出力形式を確認
        /// </summary>
        /// <param name="file">チェック対象ファイル名.</param>
        private bool CheckEntryAnaDatType(string file)
        {
            bool bRet = true;

            string sDatTypeStringValue = "";
            string sDatTypeValue = "";
            // This works like the output-type check but has no final acceptance step: reading must
            // succeed and give a non-empty type string.
            if (!clsDatUtil.GetDatType(file, ref sDatTypeStringValue, ref sDatTypeValue))
            {
                bRet = false;
            }
            else if (sDatTypeStringValue.Length == 0)
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 範囲指定の入力チェック
        /// </summary>
        private bool CheckEntryRange(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            // Both settings are checked independently and their messages appended, so a missing
            // file type and a missing image extension are both reported in one call. An extension
            // made only of whitespace counts as missing.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length == 0)
            {
                bRet = false;
                retErr += "- Please select the file type in the detector configuration.";
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim().Length == 0)
            {
                bRet = false;
                retErr += "- Please select the image extension in the file type.";
            }

            return bRet;
        }

        /// <summary>
        /// EIGER4個別指定の入力
        /// </summary>
        private void EntryEigerRange(int id)
        {
            // Returns at once while ADD_RANGE_FLG is set; the flag is cleared at the end of each
            // completed entry.
            if (ADD_RANGE_FLG)
            {
                return;
            }

            // Validation happens before the panel is locked and the handler detached, so an early
            // return here leaves the form unchanged.
            string sErr = "";
            if (!CheckEntryRange(ref sErr))
            {
                clsCommonUtil.showMsg(sErr);
                return;
            }

            LockPnlAverage(true);

            // The grid's change handler stays off while the dialog runs and the list is updated,
            // so grid changes made by ChangeAveRageEigerList do not reach
            // dgvAveRangeList_CellValueChanged. It is re-attached afterwards.
            dgvAveRangeList.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);

            clsEigerEntryList cEigerList = null;
            // A non-negative index selects the existing Eiger entry for this id. Otherwise a new
            // entry carrying the id is used, and it is not added to _EigerRangeList here.
            int iItemNo = GetIndexToId(IsHdfData, "", id);
            if (iItemNo >= 0)
            {
                cEigerList = _EigerRangeList[iItemNo];
            }
            else
            {
                cEigerList = new clsEigerEntryList();
                cEigerList.Id = id;
            }

            string sInput = txtAveInputPath.Text.Trim();
            DialogResult result = DialogResult.None;

            // Items are copied into a new list, so the array handed to the dialog does not share
            // storage with the stored entry.
            List<string> teItems = new List<string>();
            if (cEigerList.Items != null && cEigerList.Items.Count > 0)
            {
                teItems.AddRange(cEigerList.Items);
            }

            fmEigerList fm = new fmEigerList(
                CLS_LOG,
                CLS_SETUP.CLS_CONF_PRC,
                this.Python,
                COLOR_BACKGROUND,
                HDF_FILE_EXT,
                1,
                id,
                cEigerList.Process,
                cEigerList.AveName,
                teItems.ToArray(),
                sInput,
                EigerMasterFilter,
                false,
                null,
                m_bDebug
                );

            // Changes are applied only on OK, and the dialog is disposed whatever the result.
            result = fm.ShowDialog();
            if (result.Equals(DialogResult.OK))
            {
                ChangeAveRageEigerList(id, fm.Process, fm.AveName, fm.EntryItem);
            }

            fm.Dispose();
            fm = null;

            // The panel is unlocked and the handler restored, undoing the setup done before the
            // dialog.
            LockPnlAverage(false);

            dgvAveRangeList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);

            ADD_RANGE_FLG = false;
        }

        /// <summary>
        /// 範囲指定の入力
        /// </summary>
        private void EntryRange(int index)
        {
            // This uses the same guard and validation order as EntryEigerRange.
            if (ADD_RANGE_FLG)
            {
                return;
            }

            string sErr = "";
            if (!CheckEntryRange(ref sErr))
            {
                clsCommonUtil.showMsg(sErr);
                return;
            }

            LockPnlAverage(true);

            dgvAveRangeList.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);

            List<string> teItems = new List<string>();
            List<stFileListInfo> arrInfo = new List<stFileListInfo>();
            // index is also passed to the dialog as the process value. An index outside
            // ARR_RANGE_LIST, such as -1 or Count, means a new range with an empty name, type 0
            // and no items.
            int iProcessValue = index;
            int iType = 0;
            string sAveName = "";

            arrInfo.Clear();
            teItems.Clear();

            if (index >= 0 && index < ARR_RANGE_LIST.Count)
            {
                clsRangeSpecification stRange = ARR_RANGE_LIST[index];

                sAveName = stRange.Name;
                iType = stRange.Process;

                // Only file names, not full paths, are passed as the preselected items, via
                // getFileName.
                for (int ii = 0; ii < stRange.RangeItem.Count; ii++)
                {
                    teItems.Add(clsCommonUtil.getFileName(stRange.RangeItem[ii].FileName));
                }
            }

            // Every existing range is offered to the dialog, with its list position as Id and its
            // name as the text.
            for (int ii = 0; ii < ARR_RANGE_LIST.Count; ii++)
            {
                stFileListInfo st = new stFileListInfo();
                st.Id = ii;
                st.File = ARR_RANGE_LIST[ii].Name;
                arrInfo.Add(st);
            }

            string sInput = txtAveInputPath.Text.Trim();
            // The dialog filters by the single configured image extension, trimmed.
            string[] sExtension = new string[] { CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim() };

            fmFileList fm = new fmFileList(CLS_LOG, emDatType.Average, COLOR_BACKGROUND,
                sInput, sExtension, m_bDebug, false);
            fm.Text = "Average image file select";
            fm.SetInitAverage(iProcessValue, iType, sAveName, teItems, arrInfo);
            // The result is accepted only on OK with at least one selected file; an empty
            // selection leaves the range list unchanged.
            if (fm.ShowDialog(this).Equals(DialogResult.OK) && fm.ListEntry.Length > 0)
            {
                teItems = new List<string>(fm.ListEntry);
                iType = fm.Process;
                sAveName = fm.AveName;

                ChangeAverageList(index, sInput, iProcessValue, iType, sAveName, teItems);
            }
            fm.Dispose();
            fm = null;

            LockPnlAverage(false);

            dgvAveRangeList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);
            ADD_RANGE_FLG = false;

        }

        #region バックグランド処理による情報表示


        /// <summary>
        /// 情報パネルに表示
        /// </summary>
        public void SetInformation(emInformationMode emMode, string sInfo, string[] arrList)
        {
            // A null list is ignored entirely, even when earlier messages exist.
            if (arrList == null)
            {
                return;
            }

            // Messages accumulate in m_arrAutoSubSampleErrShow without duplicates. An empty list
            // redisplays the earlier ones, and the method returns if none exist yet.
            if (arrList.Length == 0)
            {
                if (m_arrAutoSubSampleErrShow.Count == 0)
                {
                    return;
                }
            }
            else
            {
                for (int ii = 0; ii < arrList.Length; ii++)
                {
                    // The mode is updated only when a new message is added. For example, a call
                    // with ["a","b"] in CounterFile mode adds both; a later call with ["a"] in
                    // Subtraction mode adds nothing, so the CounterFile title stays.
                    if (Array.IndexOf(m_arrAutoSubSampleErrShow.ToArray(), arrList[ii]) < 0)
                    {
                        m_arrAutoSubSampleErrShow.Add(arrList[ii]);
                        m_emInformation = emMode;
                    }
                }
            }

            // A mode equal to m_emNoShowInfo keeps the panel hidden, though the messages above
            // stay stored.
            if (m_emNoShowInfo.Equals(m_emInformation))
            {
                return;
            }

            string sTitle = "";
            lblInfoTitle.Text = DEF_STR;
            DgvClear(dgvInfoItem);

            // The title depends on the stored mode, not on emMode. Only Other uses sInfo, and any
            // mode not listed gets an empty title.
            switch (m_emInformation)
            {
                case emInformationMode.CounterFile:
                    sTitle = "There were no counter values of the following data in the specified counter file.\r\n\r\n";
                    break;
                case emInformationMode.Subtraction:
                    sTitle = "Subtraction process could not be performed ";
                    sTitle += "because the number of data points is different among these input files \r\n";
                    sTitle += "(Air, Cell, Background, Sample).\r\n\r\n";
                    break;
                case emInformationMode.DenominatorNegative:
                    sTitle = "SAngler could not calculate the output data correctly ";
                    sTitle += "because the count value of the dark level was larger than that of the measurement image to be processed.\r\n";
                    break;
                case emInformationMode.Other:
                    sTitle = sInfo;
                    break;
                default:
                    break;
            }

            pnlInformation_SetVisible(true, sTitle, m_arrAutoSubSampleErrShow.ToArray());
        }

        /// <summary>
        /// タイトル設定
        /// </summary>
        private void SetAutoTitle(string sTitle)
        {
            lblAutoTitle.Text = sTitle;
            // The label is centered in the panel using integer division: a panel width of 400 and
            // a label width of 121 give Left = 139.
            lblAutoTitle.Left = (pnlAuto.Width - lblAutoTitle.Width) / 2;
        }

        /// <summary>
        /// 処理状態設定
        /// </summary>
        /// <param name="status">status.</param>
        private void SetAutoStatus(string status)
        {
            lblAutoStatus.Text = status;
            lblAutoStatus.Left = (pnlAuto.Width - lblAutoStatus.Width) / 2;
            // Refresh repaints the panel immediately instead of waiting for the message loop, so
            // the status shows even during long work on the UI thread.
            pnlAuto.Refresh();
        }

        /// <summary>
        /// 中断状態設定
        /// </summary>
        public void SetStatusInterrupt()
        {
            // The suffix is appended to the last message set by SetStatuslbl; for example,
            // "Averaging" becomes "Averaging interrupted.".
            string status = m_sStatusMsg + " interrupted.";
            SetStatus(status);
        }

        /// <summary>
        /// 処理状態設定
        /// </summary>
        public void SetStatusDone()
        {
            // For example, "Averaging" becomes "Averaging Done.", with a space before "Done.".
            string status = m_sStatusMsg + " Done.";
            SetStatus(status);
        }

        /// <summary>
        /// 処理状態設定
        /// </summary>
        /// <param name="sMsg">status.</param>
        public void SetStatuslbl(string sMsg)
        {
            // The message is stored so that SetStatusDone and SetStatusInterrupt can later append
            // their suffix to it.
            m_sStatusMsg = sMsg;

            SetStatus(m_sStatusMsg);
        }

        /// <summary>
        /// 処理状態設定
        /// </summary>
        /// <param name="status">status.</param>
        public void SetStatus(string status)
        {
            ToolStripStatusLabel_SetText(tsStatus, status);
        }

        /// <summary>
        /// 処理状態設定(プログレスバー上書き制御)
        /// </summary>
        /// <param name="sStatus">テキスト.</param>
        /// <param name="iMax">ステージ数.</param>
        /// <param name="bProgressVisible">プログレスバー制御.</param>
        public void SetStatus(string sStatus, int iMax, bool bProgressVisible)
        {
            // When called from a worker thread, this re-invokes itself on the UI thread through
            // Invoke, which blocks until that call runs. On the UI thread it forwards to the
            // four-argument overload with true as the third argument.
            if (this.InvokeRequired)
            {
                Invoke(new Delegate_SetStatus(SetStatus), sStatus, iMax, bProgressVisible);
            }
            else
            {
                SetStatus(sStatus, iMax, true, bProgressVisible);
            }
        }
        #endregion
    }
}
