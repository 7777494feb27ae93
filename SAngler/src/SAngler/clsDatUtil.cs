/*
 * Turns saved result files (averaged profiles, subtraction results, absolute-intensity data,
 * analysis logs and a fixed-column text layout) into the plot and analysis objects passed in by
 * the caller. Most loaders read the whole file through clsCommonUtil.getFileContents and then walk
 * the rows once through an if/else-if chain of regex prefix tests, so where prefixes overlap, the
 * order of the branches decides which branch a row reaches. Multi-row category blocks are cut out
 * by GetCategoryTexts, whose end index the caller copies into its own loop index, and are then
 * split by GetCategoryCounterImageFile. Single rows go to small helpers for channel counts,
 * counter names, averages and numeric columns. LoadDatToSAngler picks a loader from the "# Type:"
 * header, while the absolute-intensity, analysis-log and fixed-column loaders are public entry
 * points of their own. Every method is static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Static helpers that read the tool's '#'-headed text files: header rows start with "# Key:",
    /// data rows start with a digit, and every parse is line-by-line with the first matching prefix
    /// winning.
    /// </summary>
    public static class clsDatUtil
    {
        /// <summary>
        /// Loads a dat file into retParam by its "# Type:" header. Only ImgAverage, Subtract and
        /// AbsSubtract fill data and return true; DatAverage, Analysis Log and unknown types return
        /// false with retErr left empty.
        /// </summary>
        public static bool LoadDatToSAngler(string file, ref clsPlotParam retParam, ref string retErr)
        {
            bool bReturn = false;
            retErr = "";

            // PlotFlg and FileName are set before the read, so they stay set even when loading
            // fails.
            retParam.PlotFlg = true;
            retParam.FileName = file;

            emPlotType emType = emPlotType.None;
            string[] arrContents = null;
            string sErr = "";

            // The file is read once, and the same arrContents array is used both to find the type
            // and to fill retParam, so the "# Type:" header may sit anywhere in the file.
            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr) == true)
            {
                sErr = "";
                emType = GetPlotType(arrContents, ref sErr);
                switch (emType)
                {
                    case emPlotType.ImgAverage:
                        // ImgAverage gets fresh category storage before the load because its "#
                        // Dark " block writes straight into retParam.CategoryData with no null
                        // check, while the subtract loader creates CategoryData itself when it
                        // needs it.
                        retParam.InitCategory();
                        LoadAverageDataToSAngler(arrContents, ref retParam);
                        bReturn = true;
                        break;
                    case emPlotType.DatAverage:
                        break;
                    // Subtract and AbsSubtract share one loader; emType is passed on so the loaded
                    // PlotType records which of the two the file declared.
                    case emPlotType.Subtract:
                    case emPlotType.AbsSubtract:
                        LoadSubtractDataToSAngler(arrContents, emType, ref retParam);
                        bReturn = true;
                        break;
                }
            }
            else
            {
                retErr = sErr;
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Returns the camera distance when bDistance is true, otherwise the wavelength; NaN when
        /// the file cannot be read, the row is absent or its value does not parse.
        /// </summary>
        public static double GetDistanceWavelengthToAverageData(string sFile, bool bDistance)
        {
            double dReturn = double.NaN;

            string[] arrContents = null;
            string sErr = "";

            // The read error text in sErr is not passed on, so callers see the same NaN for an
            // unreadable file as for a missing row.
            if (clsCommonUtil.getFileContents(sFile, ref arrContents, ref sErr) == true)
            {
                if (bDistance == true)
                {
                    dReturn = GetDistanceToAverageData(arrContents);
                }
                else
                {
                    dReturn = GetWavelengthToAverageData(arrContents);
                }
            }

            return dReturn;
        }

        public static double GetDistanceToAverageData(string[] arrContents)
        {
            double dReturn = double.NaN;

            // Only the first "# Camera distance:" row counts; if it does not parse the search
            // stops and NaN is returned even if a later row would parse.
            foreach (string sRow in arrContents)
            {
                // Rows are matched as read, without trimming, so a header preceded by spaces is
                // not found here, although LoadAverageDataToSAngler, which trims each row first,
                // would find it. The number is parsed with the current culture's number format.
                if (Regex.IsMatch(sRow, @"^# Camera distance:") == true)
                {
                    string sDistance = sRow.Replace("# Camera distance:", "").Trim();

                    double dDistance = 0;

                    if (double.TryParse(sDistance, out dDistance) == false)
                    {
                        break;
                    }

                    dReturn = dDistance;

                    break;
                }
            }

            return dReturn;
        }

        public static double GetWavelengthToAverageData(string[] arrContents)
        {
            double dReturn = double.NaN;

            // Same first-row-only rule as the distance lookup: a bad value stops the search and
            // NaN is returned.
            foreach (string sRow in arrContents)
            {
                if (Regex.IsMatch(sRow, @"^# Wavelength:") == true)
                {
                    // Example: "# Wavelength: 1.54" leaves "1.54" once the prefix is removed and
                    // the rest trimmed, which parses to 1.54.
                    string sWavelength = sRow.Replace("# Wavelength:", "").Trim();

                    double dWavelength = 0;

                    if (double.TryParse(sWavelength, out dWavelength) == false)
                    {
                        break;
                    }

                    dReturn = dWavelength;

                    break;
                }
            }

            return dReturn;
        }

        /// <summary>
        /// Returns every "# Image: " path in file order; an unreadable file gives an empty array,
        /// never null.
        /// </summary>
        public static string[] GetImageToDatFile(string sDatFile)
        {
            string[] arrReturn = null;

            string[] arrContents = null;
            string sErr = "";

            string sFile = "";

            List<string> lstImgs = new List<string>();


            if (clsCommonUtil.getFileContents(sDatFile, ref arrContents, ref sErr) == true)
            {
                foreach (string sRow in arrContents)
                {
                    // The prefix includes the trailing space and rows are not trimmed, so an
                    // indented row or one without the space after the colon is not listed;
                    // repeated paths are all kept.
                    if (Regex.IsMatch(sRow, @"^# Image: ") == true)
                    {
                        sFile = sRow.Replace("# Image: ", "").Trim();

                        lstImgs.Add(sFile);
                    }
                }
            }

            arrReturn = lstImgs.ToArray();

            return arrReturn;
        }


        /// <summary>
        /// Reads the "# Unit: " header; when it is absent or unrecognised, the unit is inferred
        /// from the count of "# Image: " rows: one gives Individual, more gives AllAverage, none
        /// leaves None.
        /// </summary>
        public static emProcessUnit GetUnitToDatFile(string sDatFile)
        {
            emProcessUnit emReturn = emProcessUnit.None;

            string[] arrContents = null;
            string sErr = "";

            string sStr = "";
            List<string> lstImgs = new List<string>();

            // The existence check runs before the read; a missing file skips both loops and
            // reaches the image-count fallback with an empty list, which leaves None.
            if (clsCommonUtil.chkFileExists(sDatFile) == true)
            {
                if (clsCommonUtil.getFileContents(sDatFile, ref arrContents, ref sErr) == true)
                {
                    foreach (string sRow in arrContents)
                    {
                        // Unit and Image rows are collected in the same pass, so the fallback can
                        // use the image count even when the Unit row comes after the images.
                        if (Regex.IsMatch(sRow, @"^# Unit: ") == true)
                        {
                            sStr = sRow.Replace("# Unit: ", "").Trim();
                            // Only the first five enum values are tried, compared against the text
                            // by exact, case-sensitive name.
                            for (int icnt = 0; icnt < 5; icnt++)
                            {
                                // A later Unit row naming a known value overwrites an earlier
                                // result, while a later unknown value leaves the earlier result in
                                // place.
                                if (sStr.Equals(((emProcessUnit)icnt).ToString()) == true)
                                {
                                    emReturn = (emProcessUnit)icnt;
                                    break;
                                }
                            }
                        }
                        else if (Regex.IsMatch(sRow, @"^# Image: ") == true)
                        {
                            sStr = sRow.Replace("# Image: ", "").Trim();

                            lstImgs.Add(sStr);
                        }
                    }
                }
            }

            // Example: a file with three "# Image: " rows and no recognised Unit row gives
            // AllAverage; with exactly one image row it gives Individual.
            if (emReturn.Equals(emProcessUnit.None) == true)
            {
                if (lstImgs.Count == 1)
                {
                    emReturn = emProcessUnit.Individual;
                }
                else if (lstImgs.Count > 1)
                {
                    emReturn = emProcessUnit.AllAverage;
                }
            }

            return emReturn;
        }
        /// <summary>
        /// iMode 1 returns the "# Ch: " counts, 2 the "# Ch(SubtractDark): " counts, 3 the "#
        /// DarkCh: " counts; any other mode or an unreadable file returns null. For repeated rows
        /// the last one wins.
        /// </summary>
        public static clsCounterCh GetChInfoToDatFile(string sDatFile, int iMode)
        {
            clsCounterCh retCh = null;
            clsCounterCh retCh1 = null;
            clsCounterCh retCh2 = null;
            clsCounterCh retDark = null;

            string[] arrContents = null;
            string sErr = "";

            // All three kinds of channel rows are parsed in one pass whatever iMode is; the mode
            // only picks which parsed result is handed back at the end.
            if (clsCommonUtil.getFileContents(sDatFile, ref arrContents, ref sErr) == true)
            {
                foreach (string sRow in arrContents)
                {
                    // The three prefixes cannot match the same row, since "# Ch(" and "# DarkCh"
                    // already differ from "# Ch: " within the first few characters, so the test
                    // order has no effect here.
                    if (Regex.IsMatch(sRow, @"^# Ch: ") == true)
                    {
                        retCh1 = GetChCount(sRow.Replace("# Ch: ", "").Trim());
                    }
                    else if (Regex.IsMatch(sRow, @"^# Ch\(SubtractDark\): ") == true)
                    {
                        retCh2 = GetChCount(sRow.Replace("# Ch(SubtractDark): ", "").Trim());
                    }
                    else if (Regex.IsMatch(sRow, @"^# DarkCh: ") == true)
                    {
                        retDark = GetChCount(sRow.Replace("# DarkCh: ", "").Trim());
                    }
                }

                // The chosen result is given to a clsCounterCh constructor, so the returned object
                // is a new instance rather than the one GetChCount built; when the matching row
                // was absent that argument is null.
                switch (iMode)
                {
                    case 1:
                        retCh = new clsCounterCh(retCh1);
                        break;
                    case 2:
                        retCh = new clsCounterCh(retCh2);
                        break;
                    case 3:
                        retCh = new clsCounterCh(retDark);
                        break;
                    default:
                        break;
                }
            }

            return retCh;
        }

        public static void LoadAverageDataToSAngler(string[] arrContents, ref clsPlotParam retAverage)
        {
            // Rows are trimmed before matching, so leading spaces in the file do not hide a
            // header.
            for (int iIdx = 0; iIdx < arrContents.Length; iIdx++)
            {
                string sRow = arrContents[iIdx].Trim();

                // Each trimmed row enters at most one branch; rows matching none of them, such as
                // other comment rows, are ignored.
                if (Regex.IsMatch(sRow, @"^# Date: ") == true)
                {
                    string sDate = sRow.Replace("# Date: ", "").Trim();

                    retAverage.Date = sDate;
                }
                else if (Regex.IsMatch(sRow, @"^# BeamCenter") == true)
                {
                    string sCenterX = "";
                    string sCenterY = "";

                    GetParamCenter(sRow.Replace("# BeamCenter", "").Trim(), ref sCenterX, ref sCenterY);

                    retAverage.CenterX = sCenterX;
                    retAverage.CenterY = sCenterY;
                }
                else if (Regex.IsMatch(sRow, @"^# Wavelength:") == true)
                {
                    retAverage.Wavelength = sRow.Replace("# Wavelength:", "").Trim();
                }
                else if (Regex.IsMatch(sRow, @"^# Camera distance:") == true)
                {
                    retAverage.Distance = sRow.Replace("# Camera distance:", "").Trim();
                }
                else if (Regex.IsMatch(sRow, @"# Tilts") == true)
                {
                    string sHorizontal = "";
                    string sVertical = "";
                    GetParamTilts(sRow.Replace("# Tilts", "").Trim(), ref sHorizontal, ref sVertical);

                    retAverage.Horizontal = sHorizontal;
                    retAverage.Vertical = sVertical;
                }
                else if (Regex.IsMatch(sRow, @"^# 1st. Column:") == true)
                {
                    retAverage.Col1st = sRow.Replace("# 1st. Column:", "").Trim();
                }
                else if (Regex.IsMatch(sRow, @"^# 2nd. Column: ") == true)
                {
                    retAverage.Col2nd = sRow.Replace("# 2nd. Column:", "").Trim();
                }
                else if (Regex.IsMatch(sRow, @"^# Image:") == true)
                {
                    // Each "# Image:" row calls AddFiles once, in file order.
                    string sImgFile = sRow.Replace("# Image:", "").Trim();
                    retAverage.AddFiles(sImgFile);
                }
                else if (Regex.IsMatch(sRow, @"^# Unit:") == true)
                {
                    emProcessUnit emUnit = emProcessUnit.None;
                    // An unrecognised unit text gives None, and that None replaces any unit set by
                    // an earlier row.
                    emUnit = GetProcessUnit(sRow.Replace("# Unit:", "").Trim());
                    retAverage.ProcessUnit = emUnit;
                }

                else if (Regex.IsMatch(sRow, @"^# Ch: ") == true)
                {
                    string sCh = sRow.Replace("# Ch: ", "").Trim();
                    clsCounterCh clsCh = GetChCount(sCh);
                    retAverage.SetChCount(false, clsCh);
                }
                else if (Regex.IsMatch(sRow, @"^# Facility: ") == true)
                {
                    string sFacilityName = sRow.Replace("# Facility: ", "").Trim();
                    retAverage.FacilityName = sFacilityName;
                }
                else if (Regex.IsMatch(sRow, @"^# I0 cnt: ") == true)
                {
                    // Both counter names come from this one row; if the I1 part is missing, I1Name
                    // is set to an empty string rather than left unchanged.
                    string sI0Ch = "";
                    string sI1Ch = "";
                    GetColName(sRow, ref sI0Ch, ref sI1Ch);
                    retAverage.I0Name = sI0Ch;
                    retAverage.I1Name = sI1Ch;
                }
                else if (Regex.IsMatch(sRow, @"^# Dark ") == true)
                {
                    // This branch takes rows beginning "# Dark " with a space, which open a
                    // multi-row block; "# Dark:" with a colon is a single-row average handled
                    // further down. The block returned by GetCategoryTexts includes this header
                    // row.
                    string sCounterFile = "";
                    List<string> lstImgs = new List<string>();
                    lstImgs.Clear();

                    clsCategoryDataInfo clsInfo = new clsCategoryDataInfo();

                    int iEndIndex = 0;
                    string[] arrTexts = GetCategoryTexts(arrContents, iIdx, ref iEndIndex);
                    GetCategoryCounterImageFile(arrTexts, ref sCounterFile, ref lstImgs);

                    // Only the Dark block carries per-channel dark counts; they are passed on as
                    // an ordered array, which is null when the block has no "# DarkCh: " row.
                    stChCount[] arrStChCountDark = GetDarkChCount(arrTexts);


                    clsInfo.Category = emFileCategory.Dark;
                    clsInfo.CounterFile = sCounterFile;
                    clsInfo.SetFile(lstImgs.ToArray());
                    clsInfo.SetAverageChInfo(arrStChCountDark);
                    retAverage.CategoryData.SetCategoryDataInfo(emFileCategory.Dark, clsInfo);
                    // Skip the rows consumed by the Dark block so its "# Counter file:" and "#  -
                    // " rows are not re-parsed as headers.
                    iIdx = iEndIndex;

                }
                else if (Regex.IsMatch(sRow, @"^# Dark:") == true)
                {
                    double dAve0 = 0;
                    double dAve1 = 0;

                    string sParam = "";
                    sParam = sRow.Replace("# Dark:", "").Trim();

                    // Example: "# Dark: I0: 12.5, I1: 3.2" becomes "I0: 12.5, I1: 3.2" and gives
                    // 12.5 and 3.2; a missing part stays -1.
                    GetColAverage(sParam, ref dAve0, ref dAve1);

                    // The ratio slot is -1 here, while the single-value ratio rows in the other
                    // loaders pass their value in that slot and -1 in the two average slots.
                    retAverage.SetAverage(emFileCategory.Dark, -1, dAve0, dAve1);
                }

                else if (Regex.IsMatch(sRow, @"^\d") == true)
                {
                    // Data rows are recognised only by a leading digit, so a row starting with
                    // '-', '+' or '.' is not read as data, and a row whose first two columns do
                    // not parse is dropped without notice.
                    clsPlotData clsData = new clsPlotData();
                    if (GetLineDataValue(sRow, "\t", ref clsData) == true)
                    {
                        retAverage.AddDatas(clsData);
                    }
                }
            }

            // Called after all rows are added so the range covers every data point.
            retAverage.SetMaxMin();

            // PlotFlg is set again here as well as in LoadDatToSAngler, so callers that use this
            // loader directly also get a plotted result.
            retAverage.PlotFlg = true;
            retAverage.PlotType = emPlotType.ImgAverage;
        }

        public static void LoadSubtractDataToSAngler(string[] arrContents, emPlotType emType, ref clsPlotParam retSubtract)
        {
            int iIdx = 0;
            List<string> lstSamFile = new List<string>();
            // Defaults apply when no "# Class:" row exists or its value is not one of the three
            // known names.
            emCategoryMode emMode = emCategoryMode.Subtract_2;
            emSubtractType emSubType = emSubtractType.Subtract_2;
            // emMode and emSubType are locals updated as rows are read, so a category block that
            // appears before the "# Class:" row is handled with the default Subtract_2 mode.
            for (iIdx = 0; iIdx < arrContents.Length; iIdx++)
            {
                string sRow = arrContents[iIdx].Trim();
                double dValue = 0;
                string sVal = "";
                if (Regex.IsMatch(sRow, @"^# Date: ") == true)
                {
                    sVal = sRow.Replace("# Date: ", "").Trim();
                    retSubtract.Date = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# Class: ") == true)
                {
                    sVal = sRow.Replace("# Class: ", "").Trim();
                    // Class names are compared exactly and case-sensitively; an unknown class
                    // keeps whatever mode was already in effect, and SubType is still written with
                    // it.
                    switch (sVal)
                    {
                        case "Subtract_1":
                            // Subtract_1 has no category mode, which keeps the "... " block branch
                            // below from creating CategoryData.
                            emMode = emCategoryMode.None;
                            emSubType = emSubtractType.Subtract_1;
                            break;
                        case "Subtract_2":
                            emMode = emCategoryMode.Subtract_2;
                            emSubType = emSubtractType.Subtract_2;
                            break;
                        case "Subtract_3":
                            emMode = emCategoryMode.Subtract_3;
                            emSubType = emSubtractType.Subtract_3;
                            break;
                        default:
                            break;
                    }
                    retSubtract.SubType = emSubType;
                }
                else if (Regex.IsMatch(sRow, @"^# X axis OutputType: ") == true)
                {
                    sVal = sRow.Replace("# X axis OutputType: ", "").Trim();
                    retSubtract.Col1st = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# Phi\(Factor\): ") == true)
                {
                    sVal = sRow.Replace("# Phi(Factor): ", "").Trim();
                    // A parse failure stores NaN rather than keeping any earlier Phi.
                    if (double.TryParse(sVal, out dValue) == false)
                    {
                        dValue = double.NaN;
                    }
                    retSubtract.Phi = dValue;
                }
                else if (Regex.IsMatch(sRow, @"^# PSV: ") == true)
                {
                    sVal = sRow.Replace("# PSV: ", "").Trim();
                    // PsvFlg records whether a usable PSV value was read; it gates the Phi
                    // derivation after the loop, and a failed parse sets both the flag to false
                    // and Psv to NaN.
                    bool bPsvFlg = true;
                    if (double.TryParse(sVal, out dValue) == false)
                    {
                        bPsvFlg = false;
                        dValue = double.NaN;
                    }
                    retSubtract.PsvFlg = bPsvFlg;
                    retSubtract.Psv = dValue;
                }
                else if (Regex.IsMatch(sRow, @"^# CF: ") == true)
                {
                    // An unparsable conversion factor is stored as NaN, replacing any earlier
                    // value.
                    sVal = sRow.Replace("# CF: ", "").Trim();
                    if (double.TryParse(sVal, out dValue) == false)
                    {
                        dValue = double.NaN;
                    }
                    retSubtract.ConversionFactor = dValue;
                }
                else if (Regex.IsMatch(sRow, @"^# CF Type: ") == true)
                {
                    sVal = sRow.Replace("# CF Type: ", "").Trim();
                    emAbsBaseType emAbsType = emAbsBaseType.NONE;
                    // Only the exact names Water and GlassyCarbon are recognised; any other text
                    // stores NONE, replacing an earlier type.
                    switch (sVal)
                    {
                        case "Water":
                            emAbsType = emAbsBaseType.Water;
                            break;
                        case "GlassyCarbon":
                            emAbsType = emAbsBaseType.GlassyCarbon;
                            break;
                        default:
                            break;
                    }
                    retSubtract.ConversionFactorType = emAbsType;
                }
                else if (Regex.IsMatch(sRow, @"^# CellFile: ") == true)
                {
                    // The single-row "# CellFile: " header is tested before the "# CellFile ... "
                    // block pattern; the two differ at the character after "CellFile", so a row
                    // can reach only one of them.
                    sVal = sRow.Replace("# CellFile: ", "").Trim();
                    retSubtract.CellFile = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# Cell Multi: ") == true)
                {
                    sVal = sRow.Replace("# Cell Multi: ", "").Trim();
                    // Unlike Phi, PSV and CF, the multipliers and the sample concentration are
                    // written only on a successful parse, so a bad value leaves whatever
                    // retSubtract already held.
                    if (double.TryParse(sVal, out dValue) == true)
                    {
                        retSubtract.CellMulti = dValue;
                    }
                }
                else if (Regex.IsMatch(sRow, @"^# BackgroundFile: ") == true)
                {
                    sVal = sRow.Replace("# BackgroundFile: ", "").Trim();
                    retSubtract.BackgroundFile = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# Background Multi: ") == true)
                {
                    sVal = sRow.Replace("# Background Multi: ", "").Trim();
                    if (double.TryParse(sVal, out dValue) == true)
                    {
                        retSubtract.BackgroundMulti = dValue;
                    }
                }
                else if (Regex.IsMatch(sRow, @"^# SampleFile: ") == true)
                {
                    sVal = sRow.Replace("# SampleFile: ", "").Trim();
                    retSubtract.SampleFile = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# Sample Conc: ") == true)
                {
                    sVal = sRow.Replace("# Sample Conc: ", "").Trim();
                    if (double.TryParse(sVal, out dValue) == true)
                    {
                        retSubtract.SampleConc = dValue;
                    }
                }
                else if (Regex.IsMatch(sRow, @"^# Sample Multi: ") == true)
                {
                    sVal = sRow.Replace("# Sample Multi: ", "").Trim();
                    if (double.TryParse(sVal, out dValue) == true)
                    {
                        retSubtract.SampleMulti = dValue;
                    }
                }
                else if (Regex.IsMatch(sRow, @"^# Facility: ") == true)
                {
                    sVal = sRow.Replace("# Facility: ", "").Trim();
                    retSubtract.FacilityName = sVal;
                }
                else if (Regex.IsMatch(sRow, @"^# I0 cnt: ") == true)
                {
                    string sI0Ch = "";
                    string sI1Ch = "";
                    GetColName(sRow, ref sI0Ch, ref sI1Ch);
                    retSubtract.I0Name = sI0Ch;
                    retSubtract.I1Name = sI1Ch;
                }
                else if (Regex.IsMatch(sRow, @"^# DarkFile ... ") == true
                    || Regex.IsMatch(sRow, @"^# AirFile ... ") == true
                    || Regex.IsMatch(sRow, @"^# CellFile ... ") == true
                    || Regex.IsMatch(sRow, @"^# BackgroundFile ... ") == true
                    || Regex.IsMatch(sRow, @"^# SampleFile ... ") == true)
                {
                    // CategoryData is created lazily on the first block; for Subtract_1 it stays
                    // null here, and the block is then stored only when CategoryData exists.
                    if (retSubtract.CategoryData == null && emMode != emCategoryMode.None)
                    {
                        retSubtract.InitCategory();
                    }
                    emFileCategory emCategory = emFileCategory.None;
                    string sCounterFile = "";
                    List<string> lstImgs = new List<string>();
                    lstImgs.Clear();

                    clsCategoryDataInfo clsInfo = new clsCategoryDataInfo();

                    // The category is worked out again from the same row by repeating the five
                    // tests in the same order as the combined condition above, so exactly one of
                    // them is taken.
                    if (Regex.IsMatch(sRow, @"^# DarkFile ... ") == true)
                    {
                        emCategory = emFileCategory.Dark;
                    }
                    else if (Regex.IsMatch(sRow, @"^# AirFile ... ") == true)
                    {
                        emCategory = emFileCategory.Air;
                    }
                    else if (Regex.IsMatch(sRow, @"^# CellFile ... ") == true)
                    {
                        emCategory = emFileCategory.Cell;
                    }
                    else if (Regex.IsMatch(sRow, @"^# BackgroundFile ... ") == true)
                    {
                        emCategory = emFileCategory.Background;
                    }
                    else if (Regex.IsMatch(sRow, @"^# SampleFile ... ") == true)
                    {
                        emCategory = emFileCategory.Sample;
                    }


                    int iEndIndex = 0;
                    // GetCategoryTexts returns the header row and the rows after it up to a blank
                    // or "##" row; GetCategoryCounterImageFile then picks the counter file and the
                    // "#  - " image rows out of them.
                    string[] arrTexts = GetCategoryTexts(arrContents, iIdx, ref iEndIndex);
                    GetCategoryCounterImageFile(arrTexts, ref sCounterFile, ref lstImgs);

                    clsInfo.Category = emCategory;
                    clsInfo.CounterFile = sCounterFile;
                    clsInfo.SetFile(lstImgs.ToArray());

                    if (retSubtract.CategoryData != null)
                    {
                        retSubtract.CategoryData.SetCategoryDataInfo(emCategory, clsInfo);
                    }
                    // Resume after the block so its lines are not parsed again as top-level
                    // headers.
                    iIdx = iEndIndex;
                }
                else if (Regex.IsMatch(sRow, @"^# Dark I0:") == true)
                {
                    // These average rows create CategoryData whatever the class, so for Subtract_1
                    // a category block that follows such a row is stored, while one that comes
                    // before it is not.
                    if (retSubtract.CategoryData == null)
                    {
                        retSubtract.InitCategory();
                    }
                    double dAve0 = 0;
                    double dAve1 = 0;

                    string sParam = "";
                    sParam = sRow.Replace("# Dark ", "").Trim();

                    // GetColAverage strips the "# Dark " prefix itself, so the full row works;
                    // example "# Dark I0: 12.5, I1: 3.2" gives 12.5 for I0 and 3.2 for I1.
                    GetColAverage(sRow, ref dAve0, ref dAve1);

                    retSubtract.SetAverage(emFileCategory.Dark, -1, dAve0, dAve1);
                }
                else if (Regex.IsMatch(sRow, @"^# Air I1/I0:") == true)
                {
                    if (retSubtract.CategoryData == null)
                    {
                        retSubtract.InitCategory();
                    }
                    dValue = 0;
                    string sParam = "";
                    sParam = sRow.Replace("# Air I1/I0:", "").Trim();

                    // The TryParse result is ignored; an unparsable value leaves dValue at 0,
                    // which is then stored.
                    double.TryParse(sParam, out dValue);

                    retSubtract.SetAverage(emFileCategory.Air, dValue, -1, -1);
                }
                else if (Regex.IsMatch(sRow, @"^# Cell I1/I0:") == true)
                {
                    if (retSubtract.CategoryData == null)
                    {
                        retSubtract.InitCategory();
                    }
                    dValue = 0;
                    string sParam = "";
                    sParam = sRow.Replace("# Cell I1/I0:", "").Trim();

                    // As with the Air ratio, a value that does not parse is stored as 0.
                    double.TryParse(sParam, out dValue);

                    retSubtract.SetAverage(emFileCategory.Cell, dValue, -1, -1);
                }
                else if (Regex.IsMatch(sRow, @"^# Background I1/I0:") == true)
                {
                    if (retSubtract.CategoryData == null)
                    {
                        retSubtract.InitCategory();
                    }
                    dValue = 0;
                    string sParam = "";
                    sParam = sRow.Replace("# Background I1/I0:", "").Trim();

                    double.TryParse(sParam, out dValue);

                    // The Background ratio is stored under the Water category.
                    retSubtract.SetAverage(emFileCategory.Water, dValue, -1, -1);
                }
                else if (Regex.IsMatch(sRow, @"^# Sample I1/I0:") == true)
                {
                    if (retSubtract.CategoryData == null)
                    {
                        retSubtract.InitCategory();
                    }
                    dValue = 0;
                    string sParam = "";
                    sParam = sRow.Replace("# Sample I1/I0:", "").Trim();

                    double.TryParse(sParam, out dValue);

                    retSubtract.SetAverage(emFileCategory.Sample, dValue, -1, -1);
                }
                else if (Regex.IsMatch(sRow, @"^# File: ") == true)
                {
                    sVal = sRow.Replace("# File: ", "").Trim();
                    lstSamFile.Add(sVal);
                }
                else if (Regex.IsMatch(sRow, @"^\d") == true)
                {
                    clsPlotData clsData = new clsPlotData();
                    if (GetLineDataValue(sRow, "\t", ref clsData) == true)
                    {
                        retSubtract.AddDatas(clsData);
                    }
                }
            }

            // Phi is derived only when a PSV row parsed and Phi is still 0; a "# Phi(Factor):" row
            // that failed to parse leaves NaN, which is not 0, so no derivation happens then.
            if (retSubtract.PsvFlg == true
                && retSubtract.Phi == 0)
            {
                double dPhi = 0;
                // Example: SampleConc 5 and Psv 0.73 give 5 * 0.73 / 1000 = 0.00365, so Phi =
                // 0.99635.
                dPhi = retSubtract.SampleConc * retSubtract.Psv;
                dPhi /= 1000;
                dPhi = 1.0 - dPhi;
                retSubtract.Phi = dPhi;
            }

            // File names from "# File:" rows are set after the loop, in file order.
            retSubtract.SetAllFile(lstSamFile.ToArray());
            retSubtract.SetMaxMin();

            retSubtract.PlotFlg = true;
            // PlotType records the emType that was passed in, Subtract or AbsSubtract, so one
            // loader serves both file types.
            retSubtract.PlotType = emType;
        }

        /// <summary>
        /// Both directions are plain casts, so emPlotType and emDatType must keep matching numeric
        /// values.
        /// </summary>
        public static emDatType ConvDatTypeToPlotType(emPlotType emPlot)
        {
            return (emDatType)emPlot;
        }

        public static emPlotType ConvPlotTypeToDatType(emDatType emDat)
        {
            return (emPlotType)emDat;
        }

        /// <summary>
        /// Only the first "# Type:" row is examined; an unknown value returns None without
        /// searching further. retErr is always left empty.
        /// </summary>
        public static emPlotType GetPlotType(string[] arrContents, ref string retErr)
        {
            emPlotType emType = emPlotType.None;
            retErr = "";

            string sRow = "";

            for (int iIdx = 0; iIdx < arrContents.Length; iIdx++)
            {
                // Rows are not trimmed here, so a "# Type:" header with leading spaces is not
                // found, and the first matching row ends the search whether or not its value is
                // known.
                sRow = arrContents[iIdx];
                if (Regex.IsMatch(sRow, @"^# Type:") == true)
                {
                    switch (sRow.Replace("# Type:", "").Trim())
                    {
                        case "ImgAverage":
                            emType = emPlotType.ImgAverage;
                            break;
                        case "DatAverage":
                            emType = emPlotType.DatAverage;
                            break;
                        case "Subtract":
                            emType = emPlotType.Subtract;
                            break;
                        case "Analysis Log":
                            emType = emPlotType.AnalysisLn;
                            break;
                        case "AbsSubtract":
                            emType = emPlotType.AbsSubtract;
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }

            return emType;
        }

        public static emPlotType GetPlotType(string sFile, ref string retErr)
        {
            emPlotType emType = emPlotType.None;
            string sErr = "";
            retErr = "";
            string[] arrContents = null;

            // On a read failure the reader's message comes back in retErr; on success retErr is
            // cleared, since GetPlotType(string[]) never sets it.
            if (clsCommonUtil.getFileContents(sFile, ref arrContents, ref sErr) == true)
            {
                retErr = "";
                emType = GetPlotType(arrContents, ref retErr);
            }
            else
            {
                retErr = sErr;
                emType = emPlotType.None;
            }

            return emType;
        }

        public static emDatType GetDatType(string sFile, ref string retErr)
        {
            // The file is typed by name as an emPlotType first, then cast to emDatType by numeric
            // value, the same cast ConvDatTypeToPlotType uses.
            return (emDatType)GetPlotType(sFile, ref retErr);
        }

        /// <summary>
        /// These names must stay identical to the values matched in GetPlotType and
        /// GetDatTypeToTypeName, since files are typed by them.
        /// </summary>
        public static string GetTypeNameToDatType(emDatType emType)
        {
            string sName = "";

            // Any emDatType without a case, None included, gives an empty string.
            switch (emType)
            {
                case emDatType.Average:
                    sName = "ImgAverage";
                    break;
                case emDatType.DatAverage:
                    sName = "DatAverage";
                    break;
                case emDatType.Subtract:
                    sName = "Subtract";
                    break;
                case emDatType.Analysis:
                    sName = "Analysis Log";
                    break;
                case emDatType.Abs:
                    sName = "AbsSubtract";
                    break;
                default:
                    break;
            }

            return sName;
        }

        public static emDatType GetDatTypeToTypeName(string sType)
        {
            emDatType emType = emDatType.None;

            // Matching is exact and case-sensitive, "Analysis Log" includes its space, and any
            // unknown text gives None.
            switch (sType)
            {
                case "ImgAverage":
                    emType = emDatType.Average;
                    break;
                case "DatAverage":
                    emType = emDatType.DatAverage;
                    break;
                case "Subtract":
                    emType = emDatType.Subtract;
                    break;
                case "Analysis Log":
                    emType = emDatType.Analysis;
                    break;
                case "AbsSubtract":
                    emType = emDatType.Abs;
                    break;
                default:
                    break;
            }

            return emType;
        }

        /// <summary>
        /// Exact, case-sensitive match against the names of the first five emProcessUnit values;
        /// anything else gives None.
        /// </summary>
        public static emProcessUnit GetProcessUnit(string sUnit)
        {
            emProcessUnit emReturn = emProcessUnit.None;

            for (int iIdx = 0; iIdx < 5; iIdx++)
            {
                // ToString gives the enum member's identifier, so the comparison is against
                // identifiers, not any display text.
                string sType = ((emProcessUnit)iIdx).ToString();
                if (sUnit.Equals(sType) == true)
                {
                    emReturn = (emProcessUnit)iIdx;
                    break;
                }
            }

            return emReturn;
        }

        /// <summary>
        /// Parses tab-separated "[name]count" fields. A field with no bracket pair is skipped; a
        /// count that does not parse is stored as -1. Example: "[I0]120\t[I1]45" sets I0 = 120 and
        /// I1 = 45.
        /// </summary>
        public static clsCounterCh GetChCount(string sCount)
        {
            clsCounterCh clsRetCh = new clsCounterCh();

            // Splitting on tabs comes first, so each channel must sit in its own tab-separated
            // field; a field with two bracket pairs takes its name from the first pair and parses
            // the text left after both are removed.
            string[] arrs = sCount.Split('\t');
            Regex rxCh = new Regex(@"\[.+?\]");

            foreach (string sRow in arrs)
            {
                Match myMatch = rxCh.Match(sRow);
                if (myMatch.Success == true)
                {
                    // The inner pattern would accept an empty name, but the outer one needs at
                    // least one character between the brackets, so a field like "[]5" is skipped
                    // before it gets here.
                    string sCh = Regex.Match(myMatch.Value, @"\[(?<value>.*?)\]").Groups["value"].Value;
                    // The bracket part is removed so the remaining text, such as "120", can be
                    // parsed as the count.
                    string sTxt = Regex.Replace(sRow, @"\[.+?\]", "");
                    double dCount = -1;
                    double dRet = 0;

                    if (double.TryParse(sTxt, out dRet) == true)
                    {
                        dCount = dRet;
                    }

                    clsRetCh.SetCh(sCh, dCount);
                }
            }

            return clsRetCh;
        }

        /// <summary>
        /// Same parsing as GetChCount, but keeps every field in order, duplicates included, as an
        /// array.
        /// </summary>
        public static stChCount[] GetChCountArray(string sCount)
        {
            List<stChCount> lstCh = new List<stChCount>();

            string[] arrs = sCount.Split('\t');
            Regex rxCh = new Regex(@"\[.+?\]");

            foreach (string sRow in arrs)
            {
                Match myMatch = rxCh.Match(sRow);
                if (myMatch.Success == true)
                {
                    string sCh = Regex.Match(myMatch.Value, @"\[(?<value>.*?)\]").Groups["value"].Value;
                    string sTxt = Regex.Replace(sRow, @"\[.+?\]", "");
                    double dCount = -1;
                    double dRet = 0;

                    if (double.TryParse(sTxt, out dRet) == true)
                    {
                        dCount = dRet;
                    }

                    stChCount clsCh = new stChCount(sCh, dCount);

                    lstCh.Add(clsCh);
                }
            }

            return lstCh.ToArray();
        }


        /// <summary>
        /// False when the file cannot be read or has no "# Type:" row; otherwise compares the type
        /// name after mapping it to emDatType.
        /// </summary>
        public static bool CheckDatType(string file, emDatType emType)
        {
            bool bReturn = false;

            string sType = "";
            string retErr = "";

            // GetDatType gives the raw type text, for example "Subtract", which
            // GetDatTypeToTypeName maps to emDatType.Subtract before the comparison; an unknown
            // name maps to None and so matches only a request for None.
            if (GetDatType(file, ref sType, ref retErr) == false) return bReturn;

            if (emType.Equals(GetDatTypeToTypeName(sType)) == true)
            {
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Returns the raw text of the first "# Type:" row; retErr stays "No DatType." when none is
        /// found.
        /// </summary>
        public static bool GetDatType(string[] arrContents, ref string retType, ref string retErr)
        {
            bool bReturn = false;

            retType = "";
            retErr = "No DatType.";

            for (int i = 0; i < arrContents.Length; i++)
            {
                string item = arrContents[i];
                // Rows are not trimmed before matching, and the value after the prefix is trimmed
                // but not checked against known names.
                if (Regex.IsMatch(item, @"^# Type:") == true)
                {
                    retType = item.Replace("# Type:", "").Trim();

                    bReturn = true;
                    retErr = "";
                    break;
                }
            }

            return bReturn;
        }

        public static bool GetDatType(string file, ref string retType, ref string retErr)
        {
            bool bReturn = false;

            retErr = "";
            retType = "";

            string[] arrContents = null;
            string sErr = "";

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr) == true)
            {
                bReturn = GetDatType(arrContents, ref retType, ref retErr);
            }
            else
            {
                retErr = sErr;
                bReturn = false;
            }

            return bReturn;
        }

        public static bool GetOutputType(string file, ref string retType, ref string retErr)
        {
            bool bReturn = false;

            retType = "";
            retErr = "";

            string[] arrContents = null;
            string sErr = "";

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr) == true)
            {
                // The read error goes to retErr; otherwise the array overload sets both retType
                // and retErr.
                bReturn = GetOutputType(arrContents, ref retType, ref retErr);
            }
            else
            {
                retErr = sErr;
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// The first row matching any of the three keys wins, whichever comes earliest in the file.
        /// </summary>
        public static bool GetOutputType(string[] arrContents, ref string retType, ref string retErr)
        {
            bool bReturn = false;

            retType = "";
            retErr = "No OutputType.";

            for (int i = 0; i < arrContents.Length; i++)
            {
                string item = arrContents[i];
                if (Regex.IsMatch(item, @"^# 1st. Column:") == true)
                {
                    retType = item.Replace("# 1st. Column:", "").Trim();

                    retErr = "";
                    bReturn = true;
                    break;
                }
                else if (Regex.IsMatch(item, @"^# X axis OutputType:") == true)
                {
                    retType = item.Replace("# X axis OutputType:", "").Trim();

                    retErr = "";
                    bReturn = true;
                    break;
                }
                else if (Regex.IsMatch(item, @"^# OutputType:") == true)
                {
                    retType = item.Replace("# OutputType:", "").Trim();

                    retErr = "";
                    bReturn = true;
                    break;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Returns -1 cast to emOutputType when the output type cannot be read.
        /// </summary>
        public static emOutputType GetOutputTypeToAverageData(string sFile)
        {
            emOutputType emRtn = (emOutputType)(-1);

            string sType = "";
            string sErr = "";

            if (GetOutputType(sFile, ref sType, ref sErr) == true)
            {
                // A new clsConfigProcess is created on each call just to convert the text, and its
                // result is returned without further checks.
                emRtn = new clsImgAggrPrj.clsConfigProcess().getOutputTypeToString(sType);
            }

            return emRtn;
        }

        /// <summary>
        /// Loads an absolute-intensity file into retAbs; data rows are split by the given separator
        /// and kept only when three numbers parse.
        /// </summary>
        public static bool LoadDatAbsSubtractToSAngler(string file, string split, ref clsAbsDataAll retAbs, ref string retErr)
        {
            bool bReturn = false;

            retErr = "";

            // Both file name fields are written before the read, so they are set even when reading
            // fails.
            retAbs.OutputFile.FileName = file;
            retAbs.Range.FileName = file;

            List<stPlotParam> lstRange = new List<stPlotParam>();
            lstRange.Clear();

            string[] arrFile = null;

            string sI0Ch = "";
            string sI1Ch = "";

            string sErr = "";

            try
            {
                if (clsCommonUtil.getFileContents(file, ref arrFile, ref sErr) == true)
                {
                    int iIdx = 0;
                    emAbsBaseType emBaseType = emAbsBaseType.NONE;
                    // The base type is reset to NONE first, so a file without a "# Base:" row does
                    // not keep a previous value.
                    retAbs.SetBaseType(emBaseType);

                    // Each row is trimmed and tested against the branches in order. The order
                    // matters because the block patterns below also match "# CellFile: " and "#
                    // WaterFile: " rows, which their own branches catch first.
                    for (iIdx = 0; iIdx < arrFile.Length; iIdx++)
                    {
                        string sRow = arrFile[iIdx].Trim();
                        double dValue;
                        string sValue;

                        if (Regex.IsMatch(sRow, @"^# Date: ") == true)
                        {
                            sValue = sRow.Replace("# Date: ", "").Trim();
                            retAbs.Date = sValue;
                        }
                        else if (Regex.IsMatch(sRow, @"^# Type: ") == true)
                        {
                            sValue = sRow.Replace("# Type: ", "").Trim();

                        }
                        else if (Regex.IsMatch(sRow, @"^# Base: ") == true)
                        {
                            sValue = sRow.Replace("# Base: ", "").Trim();
                            // The base text must equal the enum member name exactly; any other
                            // value keeps the last recognised base, which starts as NONE.
                            if (sValue.Equals(emAbsBaseType.Water.ToString()) == true)
                            {
                                emBaseType = emAbsBaseType.Water;
                            }
                            else if (sValue.Equals(emAbsBaseType.GlassyCarbon.ToString()) == true)
                            {
                                emBaseType = emAbsBaseType.GlassyCarbon;
                            }
                            retAbs.SetBaseType(emBaseType);
                        }
                        else if (Regex.IsMatch(sRow, @"^# X axis OutputType: ") == true)
                        {
                            sValue = sRow.Replace("# X axis OutputType: ", "").Trim();
                            // The same converted output type is written to both retAbs and its
                            // OutputFile, so the two stay equal after loading.
                            emOutputType emOut = new clsImgAggrPrj.clsConfigProcess().getOutputTypeToString(sValue);
                            retAbs.OutputType = emOut;
                            retAbs.OutputFile.OutputType = emOut;
                        }
                        else if (Regex.IsMatch(sRow, @"^# Camera distance: ") == true)
                        {
                            sValue = sRow.Replace("# Camera distance: ", "").Trim();
                            dValue = 0;
                            // Distance and wavelength are written only when they parse, so bad
                            // text leaves whatever values retAbs already held.
                            if (double.TryParse(sValue, out dValue) == true)
                            {
                                retAbs.Distance = dValue;
                            }
                        }
                        else if (Regex.IsMatch(sRow, @"^# Wavelength: ") == true)
                        {
                            sValue = sRow.Replace("# Wavelength: ", "").Trim();
                            dValue = 0;
                            if (double.TryParse(sValue, out dValue) == true)
                            {
                                retAbs.Wavelength = dValue;
                            }
                        }
                        else if (Regex.IsMatch(sRow, @"^# CellFile: ") == true)
                        {
                            sValue = sRow.Replace("# CellFile: ", "").Trim();
                            retAbs.CellFile.FileName = sValue;
                        }
                        else if (Regex.IsMatch(sRow, @"^# WaterFile: ") == true)
                        {
                            sValue = sRow.Replace("# WaterFile: ", "").Trim();
                            retAbs.WaterFile.FileName = sValue;
                        }
                        else if (Regex.IsMatch(sRow, @"^# Facility: ") == true)
                        {
                            sValue = sRow.Replace("# Facility: ", "").Trim();
                        }
                        else if (Regex.IsMatch(sRow, @"^# I0 cnt: ") == true)
                        {
                            GetColName(sRow, ref sI0Ch, ref sI1Ch);
                        }

                        else if (Regex.IsMatch(sRow, @"^# Dark(?! I0: )") == true
                            || Regex.IsMatch(sRow, @"^# Air(?! I1/I0: )") == true
                            || Regex.IsMatch(sRow, @"^# Cell(?! I1/I0: )") == true
                            || Regex.IsMatch(sRow, @"^# Water(?! I1/I0: )") == true)
                        {
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            emFileCategory emCategory = emFileCategory.None;
                            string sCounterFile = "";
                            List<string> lstImgs = new List<string>();
                            lstImgs.Clear();

                            clsCategoryDataInfo clsInfo = new clsCategoryDataInfo();

                            // Plain prefixes are enough here because the combined condition above
                            // has already excluded the ratio rows.
                            if (Regex.IsMatch(sRow, @"^# Dark") == true)
                            {
                                emCategory = emFileCategory.Dark;
                            }
                            else if (Regex.IsMatch(sRow, @"^# Air") == true)
                            {
                                emCategory = emFileCategory.Air;
                            }
                            else if (Regex.IsMatch(sRow, @"^# Cell") == true)
                            {
                                emCategory = emFileCategory.Cell;
                            }
                            else if (Regex.IsMatch(sRow, @"^# Water") == true)
                            {
                                emCategory = emFileCategory.Water;
                            }

                            int iEndIndex = 0;
                            string[] arrTexts = GetCategoryTexts(arrFile, iIdx, ref iEndIndex);
                            GetCategoryCounterImageFile(arrTexts, ref sCounterFile, ref lstImgs);

                            clsInfo.Category = emCategory;
                            clsInfo.CounterFile = sCounterFile;
                            clsInfo.SetFile(lstImgs.ToArray());

                            retAbs.CategoryData.SetCategoryDataInfo(emCategory, clsInfo);
                            // Resume after the block so its inner rows are not taken as headers.
                            iIdx = iEndIndex;
                        }
                        else if (Regex.IsMatch(sRow, @"^# Dark I0: ") == true)
                        {
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            double dAve0 = 0;
                            double dAve1 = 0;

                            sValue = sRow.Replace("# Dark ", "").Trim();

                            // The full row is passed, since GetColAverage removes "# Dark "
                            // itself; example "# Dark I0: 8, I1: 2" gives averages 8 and 2.
                            GetColAverage(sRow, ref dAve0, ref dAve1);

                            retAbs.SetAverage(emFileCategory.Dark, -1, dAve0, dAve1);
                        }
                        else if (Regex.IsMatch(sRow, @"^# Air I1/I0: ") == true)
                        {
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            dValue = 0;
                            sValue = sRow.Replace("# Air I1/I0: ", "").Trim();

                            // As in the subtract loader, a ratio that does not parse is stored as
                            // 0.
                            double.TryParse(sValue, out dValue);

                            retAbs.SetAverage(emFileCategory.Air, dValue, -1, -1);
                        }
                        else if (Regex.IsMatch(sRow, @"^# Cell I1/I0: ") == true)
                        {
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            dValue = 0;
                            sValue = sRow.Replace("# Cell I1/I0: ", "").Trim();

                            double.TryParse(sValue, out dValue);

                            retAbs.SetAverage(emFileCategory.Cell, dValue, -1, -1);
                        }
                        else if (Regex.IsMatch(sRow, @"^# Water I1/I0: ") == true)
                        {
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            dValue = 0;
                            sValue = sRow.Replace("# Water I1/I0: ", "").Trim();

                            double.TryParse(sValue, out dValue);

                            retAbs.SetAverage(emFileCategory.Water, dValue, -1, -1);
                        }
                        else if (Regex.IsMatch(sRow, @"^# STD I1/I0: ") == true)
                        {
                            //標準試料 GlassyCarbonの場合にファイルあり
                            if (retAbs.CategoryData == null)
                            {
                                retAbs.CategoryData = new clsCategoryDataAll();
                            }
                            dValue = 0;
                            sValue = sRow.Replace("# STD I1/I0: ", "").Trim();

                            double.TryParse(sValue, out dValue);

                            // The standard-sample ratio is stored under the Gc category.
                            retAbs.SetAverage(emFileCategory.Gc, dValue, -1, -1);
                        }
                        else if (Regex.IsMatch(sRow, @"^\d") == true)
                        {
                            stPlotParam clsData = new stPlotParam();
                            // Parsed rows are gathered in lstRange and copied into retAbs only
                            // after the whole file has been read.
                            if (GetLineAbsSubtractDataValue(sRow, split, ref clsData) == true)
                            {
                                lstRange.Add(clsData);
                            }
                        }
                    }
                }
                else
                {
                    retErr = sErr;
                    bReturn = false;
                    return bReturn;
                }

                // The range array is replaced only when at least one data row parsed; otherwise
                // the previous array is kept.
                if (lstRange.Count > 0)
                {
                    retAbs.Range.m_stDataArr = new stPlotParam[lstRange.Count];
                    // The target is a new array sized to the list, so retAbs.Range does not share
                    // storage with lstRange.
                    Array.Copy(lstRange.ToArray(), retAbs.Range.m_stDataArr, lstRange.Count);
                }

                bReturn = true;
            }
            catch (Exception ex)
            {
                // Any exception during the read or the parse is reported through retErr; fields
                // already written to retAbs before it are left as they are.
                retErr = ex.Message;
                bReturn = false;
            }

            return bReturn;
        }

        private static string[] GetCategoryTexts(List<string> arrAll, int iStartIndex, ref int retEndIndex)
        {
            // Converts the list so both overloads share one implementation.
            return GetCategoryTexts(arrAll.ToArray(), iStartIndex, ref retEndIndex);
        }

        /// <summary>
        /// Collects the block of rows starting at iStartIndex up to, but not including, the first
        /// blank row or a row that is exactly "##". retEndIndex is the last row taken, so a caller
        /// that sets its loop index to it resumes on the terminator row.
        /// </summary>
        private static string[] GetCategoryTexts(string[] arrAll, int iStartIndex, ref int retEndIndex)
        {
            List<string> lstRets = new List<string>();
            lstRets.Clear();

            retEndIndex = iStartIndex;

            int iEndIndex = iStartIndex;

            for (int iIdx = iStartIndex; iIdx < arrAll.Length; iIdx++)
            {
                string sTxt = arrAll[iIdx].Trim();
                // Each row is trimmed before the test, so a row of only spaces also ends the
                // block, and the returned rows are trimmed copies.
                if (sTxt.Length == 0 || sTxt.Equals("##") == true)
                {
                    break;
                }
                lstRets.Add(sTxt);
                iEndIndex = iEndIndex + 1;
            }

            // With a block of 3 rows from index 10, iEndIndex reaches 13 and retEndIndex is 12. If
            // the start row itself is blank, retEndIndex is iStartIndex - 1, so the caller's loop
            // revisits nothing and still advances.
            retEndIndex = iEndIndex - 1;
            return lstRets.ToArray();
        }

        /// <summary>
        /// Collects the counter file and the image paths listed as "#  - " rows (two spaces) in a
        /// block; the last counter row wins.
        /// </summary>
        private static void GetCategoryCounterImageFile(string[] arrTexts, ref string retCounterFile, ref List<string> retImages)
        {
            // Both outputs are reset first, so a block with no counter row gives an empty counter
            // file and an empty image list.
            retCounterFile = "";
            retImages.Clear();

            for (int iIdx = 0; iIdx < arrTexts.Length; iIdx++)
            {
                string sLine = arrTexts[iIdx].Trim();
                string sTxt = "";
                if (Regex.IsMatch(sLine, @"^# Counter file: ") == true)
                {
                    sTxt = sLine.Replace("# Counter file: ", "");
                    retCounterFile = sTxt;
                }
                else if (Regex.IsMatch(sLine, @"^#  - ") == true)
                {
                    // The line is already trimmed, so the image rows need exactly two spaces
                    // between '#' and '-' to be recognised, and the stored path carries no
                    // surrounding spaces.
                    sTxt = sLine.Replace("#  - ", "");
                    retImages.Add(sTxt);
                }
            }
        }

        /// <summary>
        /// Returns null when the block has no "# DarkCh: " row; only the first one is used.
        /// </summary>
        private static stChCount[] GetDarkChCount(string[] arrTexts)
        {
            stChCount[] arrRetVal = null;
            for (int iIdx = 0; iIdx < arrTexts.Length; iIdx++)
            {
                string sLine = arrTexts[iIdx].Trim();
                string sTxt = "";
                if (Regex.IsMatch(sLine, @"^# DarkCh: ") == true)
                {
                    sTxt = sLine.Replace("# DarkCh: ", "");
                    // GetChCountArray is used instead of GetChCount so the order of channels and
                    // any repeated names in the row are kept.
                    arrRetVal = GetChCountArray(sTxt);
                    break;
                }
            }

            return arrRetVal;
        }

        /// <summary>
        /// Splits a row like "# I0 cnt: A, I1 cnt: B" on commas. Either name stays empty if its
        /// part is missing.
        /// </summary>
        private static void GetColName(string sLine, ref string retI0, ref string retI1)
        {
            retI0 = "";
            retI1 = "";

            // Every "# " in the row is removed, not only the leading one. Example: "# I0 cnt: ch1,
            // I1 cnt: ch2" becomes "I0 cnt: ch1, I1 cnt: ch2" and yields "ch1" and "ch2".
            sLine = sLine.Replace("# ", "");

            foreach (string sTexts in sLine.Split(','))
            {
                string sColName = "";
                // The keys are searched anywhere in each comma piece, and a later piece with the
                // same key overwrites an earlier one.
                if (Regex.IsMatch(sTexts, @"I0 cnt: ") == true)
                {
                    sColName = sTexts.Replace("I0 cnt: ", "");
                    sColName = sColName.Trim();
                    retI0 = sColName;
                }
                else if (Regex.IsMatch(sTexts, @"I1 cnt: ") == true)
                {
                    sColName = sTexts.Replace("I1 cnt: ", "");
                    sColName = sColName.Trim();
                    retI1 = sColName;
                }
            }
        }

        /// <summary>
        /// Reads "I0: x, I1: y" parts from a Dark row; a missing or unparsable part leaves -1.
        /// </summary>
        private static void GetColAverage(string sLine, ref double retAve0, ref double retAve1)
        {
            retAve0 = -1;
            retAve1 = -1;

            // Two literal prefixes are removed, so the helper accepts both a full Dark row and
            // text whose prefix the caller has already cut.
            sLine = sLine.Replace("# [a]Dark ", "");
            sLine = sLine.Replace("# Dark ", "");

            foreach (string sTexts in sLine.Split(','))
            {
                double dColVal = 0;
                // The I0 check comes first because "I1/I0: " text also contains "I0: ".
                if (Regex.IsMatch(sTexts, @"I0: ") == true)
                {
                    // A value that does not parse leaves -1 in place; for example "I0: n/a" keeps
                    // retAve0 at -1.
                    if (double.TryParse(sTexts.Replace("I0: ", "").Trim(), out dColVal) == true)
                    {
                        retAve0 = dColVal;
                    }
                }
                else if (Regex.IsMatch(sTexts, @"I1: ") == true)
                {
                    if (double.TryParse(sTexts.Replace("I1: ", "").Trim(), out dColVal) == true)
                    {
                        retAve1 = dColVal;
                    }
                }
            }
        }

        /// <summary>
        /// Reads an analysis log directly with Shift_JIS encoding and shared read-write access, so
        /// a file still open in another writer can be read.
        /// </summary>
        public static bool LoadDatLnAnalysisToSAngler(string file, string split, emAnaPltMode emCls, ref clsAnalysisInfo retAna, ref clsAnaGuiResult retResult, ref string retErr)
        {
            bool bReturn = false;

            string sLine;

            retErr = "";

            clsDblRange clsXRange = new clsDblRange(double.NaN, double.NaN);
            clsDblRange clsXsqRange = new clsDblRange(double.NaN, double.NaN);
            clsDblRange clsIRange = new clsDblRange(double.NaN, double.NaN);
            clsDblRange clsLogRange = new clsDblRange(double.NaN, double.NaN);
            clsDblRange clsIq2Range = new clsDblRange(double.NaN, double.NaN);
            clsDblRange clsLnRange = new clsDblRange(double.NaN, double.NaN);

            FileStream fStr = null;
            StreamReader stR = null;

            // Creates an instance and discards it; no state from it is used here.
            new clsAnalysisPlot();

            string sVal;

            try
            {
                fStr = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                stR = new StreamReader(fStr, Encoding.GetEncoding("Shift_JIS"));

                // Lines are read one at a time until the end of the stream and each is trimmed
                // before matching, so indented headers are still found.
                while (stR.EndOfStream == false)
                {
                    sLine = stR.ReadLine().Trim();

                    // The three output-type headers all write the same field, so when several
                    // appear the last one read wins, unlike GetOutputType, which stops at the
                    // first.
                    if (Regex.IsMatch(sLine, @"^# OutputType:") == true)
                    {
                        retAna.sOutputType = sLine.Replace("# OutputType:", "").Trim();
                    }
                    else if (Regex.IsMatch(sLine, @"^# X axis OutputType:") == true)
                    {
                        retAna.sOutputType = sLine.Replace("# X axis OutputType:", "").Trim();
                    }
                    else if (Regex.IsMatch(sLine, @"^# 1st. Column:") == true)
                    {
                        retAna.sOutputType = sLine.Replace("# 1st. Column:", "").Trim();
                    }
                    else if (Regex.IsMatch(sLine, @"^# Conc:") == true)
                    {
                        // "# Conc:" and "# Sample Conc:" both set dConc and the later row wins;
                        // only "# Conc:" also fills retResult.Conc. The anchored "^# Conc:" does
                        // not match "# Sample Conc:".
                        double dHit = 0;
                        sVal = sLine.Replace("# Conc:", "").Trim();
                        // Parse failures store 0 for this and the other numeric headers below.
                        double.TryParse(sVal, out dHit);
                        retAna.cOrgData.dConc = dHit;
                        retResult.Conc = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Sample Conc:") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# Sample Conc:", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retAna.cOrgData.dConc = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Sample Multi:") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# Sample Multi:", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retAna.cOrgData.dMulti = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Date:") == true)
                    {
                        sVal = sLine.Replace("# Date:", "").Trim();
                        retAna.sDate = sVal;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Q\^2Start: ") == true)
                    {
                        // Each bound of each range comes from its own row, so a file can give one
                        // bound without the other, which then keeps its earlier value.
                        double dHit = 0;
                        sVal = sLine.Replace("# Q^2Start: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cRangeXsq.Min = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Q\^2Last: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# Q^2Last: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cRangeXsq.Max = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# QStart: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# QStart: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cRangeX.Min = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# QLast: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# QLast: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cRangeX.Max = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# QRgLimitMin: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# QRgLimitMin: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cSRgLimit.Min = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# QRgLimitMax: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# QRgLimitMax: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.cSRgLimit.Max = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Rg: ") == true)
                    {
                        sVal = sLine.Replace("# Rg: ", "").Trim();

                        // Example: "# Rg: 31.2(0.8)" stores Rg 31.2 and DRg 0.8. A value with no
                        // '(' makes GetStringValueBracketsValue throw, and the catch below then
                        // ends the whole load with retErr set.
                        double dVal1 = 0;
                        double dVal2 = 0;

                        // Rg and the other bracket values are stored only when both the value and
                        // its bracketed error parse.
                        if (GetStringValueBracketsValue(sVal, ref dVal1, ref dVal2) == true)
                        {
                            retResult.Rg = dVal1;
                            retResult.DRg = dVal2;
                        }
                    }
                    else if (Regex.IsMatch(sLine, @"^# I0: ") == true)
                    {
                        // The "^# I0: " pattern does not match "# I0/Conc: ", because a slash, not
                        // a colon, follows "I0" there.
                        double dHit = 0;
                        sVal = sLine.Replace("# I0: ", "").Trim();

                        double dVal1 = 0;
                        double dVal2 = 0;

                        if (GetStringValueBracketsValue(sVal, ref dVal1, ref dVal2) == true)
                        {
                            retResult.I0 = dVal1;
                            retResult.DI0 = dVal2;
                        }
                    }
                    else if (Regex.IsMatch(sLine, @"^# I0/Conc: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# I0/Conc: ", "").Trim();

                        double dVal1 = 0;
                        double dVal2 = 0;

                        if (GetStringValueBracketsValue(sVal, ref dVal1, ref dVal2) == true)
                        {
                            retResult.I0PerC = dVal1;
                            retResult.DI0PerC = dVal2;
                        }
                    }
                    else if (Regex.IsMatch(sLine, @"^# Quality: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# Quality: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.Quality = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^# Aggregated: ") == true)
                    {
                        double dHit = 0;
                        sVal = sLine.Replace("# Aggregated: ", "").Trim();
                        double.TryParse(sVal, out dHit);
                        retResult.Aggregated = dHit;
                    }
                    else if (Regex.IsMatch(sLine, @"^\d") == true)
                    {
                        stAnalysisData item;
                        item = new stAnalysisData();

                        // bLog is true, so rows with an intensity of 0 or below keep NaN logs but
                        // are still added; the range objects passed in start as NaN and are
                        // widened row by row.
                        if (GetLineLnAnaDataValue(sLine, split, true, ref item, ref clsXRange,
                            ref clsXsqRange, ref clsIRange, ref clsLogRange, ref clsIq2Range, ref clsLnRange) == true)
                        {
                            retAna.cOrgData.arrData.Add(item);
                        }
                    }

                }

                // The shown data starts as a clone of the original, so later edits to it leave
                // cOrgData untouched.
                retAna.cShowData = retAna.cOrgData.Clone();

                bReturn = true;

            }
            catch (Exception ex)
            {
                retErr = ex.Message;
                bReturn = false;
            }
            finally
            {
                // The reader is closed before the stream it wraps, and both are released whether
                // the load succeeded or not.
                if (stR != null)
                {
                    stR.Close();
                    stR.Dispose();
                    stR = null;
                }

                if (fStr != null)
                {
                    fStr.Close();
                    fStr.Dispose();
                    fStr = null;
                }
            }


            return bReturn;
        }

        /// <summary>
        /// Parses "value(error)"; example "25.3(0.4)" gives 25.3 and 0.4. When several bracket
        /// pairs appear, the last one is used as the error.
        /// </summary>
        public static bool GetStringValueBracketsValue(string str, ref double retValue, ref double retBrackets)
        {
            bool bReturn = true;

            retValue = 0d;
            retBrackets = 0d;

            string sHit = "";
            double dRet = 0;

            // With no '(' IndexOf returns -1 and Substring throws, so the input must contain a
            // '('.
            int iPos = str.IndexOf('(');

            // The text before '(' is the value; double.TryParse accepts surrounding spaces by
            // default, so "25.3 (0.4)" parses too.
            sHit = str.Substring(0, iPos);
            if (double.TryParse(sHit, out dRet) == true)
            {
                retValue = dRet;
            }
            else
            {
                // A failed value does not stop the error part from being parsed, but the method
                // then returns false.
                retValue = 0d;
                bReturn = false;
            }

            Regex rg = new Regex(@"\(.+?\)", RegexOptions.IgnoreCase);
            for (Match m = rg.Match(str); m.Success; m = m.NextMatch())
            {
                sHit = m.Value;
                sHit = sHit.Replace("(", "");
                sHit = sHit.Replace(")", "");
            }

            if (double.TryParse(sHit, out dRet) == true)
            {
                retBrackets = dRet;
            }
            else
            {
                retBrackets = 0d;
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Parses a fixed-layout text file: the first row may hold a date, and column-positioned
        /// parameter rows and two-space-indented data rows come before the first dashed separator.
        /// Separator rows give the sample file and then the background file, and an output-type row
        /// ends the read.
        /// </summary>
        public static bool LoadSubtractDataToAxis(string[] arrContents, ref clsPlotParam retParam, ref string retErr)
        {
            bool bReturn = false;
            retErr = "";

            List<clsPlotData> lstDat = new List<clsPlotData>();

            lstDat.Clear();

            List<string> lstSampleFile = new List<string>();
            lstSampleFile.Clear();

            bool bSampleData = false;

            for (int iIdx = 0; iIdx < arrContents.Length; iIdx++)
            {
                string sRow = arrContents[iIdx].TrimEnd();
                string sVal = "";

                // Before the first "-----" row, a row whose first character is not whitespace
                // holds sample parameters and one starting with a single whitespace holds
                // background parameters. These checks run on the row with only trailing
                // whitespace removed, so leading whitespace is kept for the patterns.
                if (bSampleData == false)
                {
                    if (iIdx == 0)
                    {
                        // The first row is taken as a date only when it starts with exactly one
                        // space followed by one or two digits, three letters and four digits
                        // joined by hyphens; otherwise that row is skipped.
                        if (Regex.IsMatch(sRow, @"^ \d{1,2}-[a-zA-Z]{3}-\d{4}") == true)
                        {
                            GetFirstLineToAxis(sRow, ref sVal);
                            retParam.Date = sVal;
                        }
                    }
                    else if (Regex.IsMatch(sRow, @"^\S{1}.{11}\s{2}") == true)
                    {
                        double dConce = 0;
                        double dMulti = 0;
                        GetParamToAxis(sRow, ref dConce, ref dMulti);
                        retParam.SampleConc = dConce;
                        retParam.SampleMulti = dMulti;
                    }
                    else if (Regex.IsMatch(sRow, @"^\s{1}.{11}\s{2}") == true)
                    {
                        double dConce = 0;
                        double dMulti = 0;
                        GetParamToAxis(sRow, ref dConce, ref dMulti);
                        // Only the multiplier is taken from a background row.
                        retParam.BackgroundMulti = dMulti;
                    }
                    else if (Regex.IsMatch(sRow, @"^\s{2}") == true)
                    {
                        sRow = sRow.Trim();
                        // Example: "  0.01  12.5  0.3" is trimmed to "0.01  12.5  0.3" and becomes
                        // "0.01\t12.5\t0.3", giving Col1 0.01, Col2 12.5 and Se 0.3.
                        sRow = sRow.Replace("  ", "\t");
                        clsPlotData clsData = new clsPlotData();
                        if (GetLineDataValue(sRow, "\t", ref clsData) == true)
                        {
                            lstDat.Add(clsData);
                        }
                    }
                    else if (Regex.IsMatch(sRow, @"^-{5,}") == true)
                    {
                        // The first dashed row switches the parser into its second phase and names
                        // the sample file; data rows after it are no longer collected.
                        bSampleData = true;
                        string sFile = "";
                        GetFileNameToAxis(sRow, ref sFile);
                        retParam.SampleFile = sFile;
                        continue;
                    }
                }
                else
                {
                    // Every later dashed row overwrites BackgroundFile, so the last one before the
                    // output-type row wins.
                    if (Regex.IsMatch(sRow, @"^-{5,}") == true)
                    {
                        string sFile = "";
                        GetFileNameToAxis(sRow, ref sFile);
                        retParam.BackgroundFile = sFile;
                        continue;
                    }
                    else if (Regex.IsMatch(sRow, @"^# OutputType: ") == true)
                    {
                        // Any of the three output-type headers ends the read; the value is
                        // everything after the prefix, because the row was only trimmed at its
                        // end.
                        retParam.Col1st = sRow.Replace("# OutputType: ", "");
                        break;
                    }
                    else if (Regex.IsMatch(sRow, @"^# X axis OutputType: ") == true)
                    {
                        retParam.Col1st = sRow.Replace("# X axis OutputType: ", "");
                        break;
                    }
                    else if (Regex.IsMatch(sRow, @"^# 1st. Column: ") == true)
                    {
                        retParam.Col1st = sRow.Replace("# 1st. Column: ", "");
                        break;
                    }
                }
            }

            // lstSampleFile is never filled, so success depends only on at least one data row
            // having parsed.
            if (lstSampleFile.Count > 0 || lstDat.Count > 0)
            {
                retParam.PlotFlg = true;
                retParam.PlotType = emPlotType.Subtract;
                retParam.SetAllFile(lstSampleFile.ToArray());
                // The data rows are handed over in one SetAllDatas call, whereas the '#'-headed
                // loaders add them one at a time through AddDatas.
                retParam.SetAllDatas(lstDat.ToArray());

                bReturn = true;
            }

            return bReturn;
        }

        public static bool LoadSubtractDataToAxis(string file, ref clsPlotParam retParam, ref string retErr)
        {
            bool bReturn = false;
            retErr = "";

            string[] arrContents = null;
            string sErr = "";

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr) == true)
            {
                // FileName is set only when the file was read, unlike LoadDatToSAngler, which sets
                // it before reading.
                retParam.FileName = file;

                sErr = "";
                bReturn = LoadSubtractDataToAxis(arrContents, ref retParam, ref sErr);
                if (bReturn == false)
                {
                    // The inner loader never writes an error text, so a readable file with no data
                    // rows returns false with retErr empty.
                    retErr = sErr;
                }
            }
            else
            {
                retErr = sErr;
            }

            return bReturn;
        }

        private static void GetParamCenter(string line, ref string retCenterX, ref string retCenterY)
        {
            retCenterX = "";
            retCenterY = "";

            // Example: "X: 512.3 / Y: 498.1" splits into "X: 512.3" and "Y: 498.1", giving "512.3"
            // and "498.1" as text; pieces with other labels are ignored.
            foreach (string str in line.Split('/'))
            {
                string sText = str.Trim();
                if (Regex.IsMatch(sText, @"^X: ") == true)
                {
                    retCenterX = sText.Replace("X: ", "");
                }
                else if (Regex.IsMatch(sText, @"^Y: ") == true)
                {
                    retCenterY = sText.Replace("Y: ", "");
                }
            }
        }

        private static void GetParamTilts(string line, ref string retHorizontal, ref string retVertical)
        {
            retHorizontal = "";
            retVertical = "";

            // Same '/' layout as the centre row with "H: " and "V: " labels; for example "H: 0.1 /
            // V: -0.2" gives "0.1" and "-0.2".
            foreach (string str in line.Split('/'))
            {
                string sText = str.Trim();
                if (Regex.IsMatch(sText, @"^H: ") == true)
                {
                    retHorizontal = sText.Replace("H: ", "");
                }
                else if (Regex.IsMatch(sText, @"^V: ") == true)
                {
                    retVertical = sText.Replace("V: ", "");
                }
            }
        }

        /// <summary>
        /// Needs at least two fields and returns false if either of the first two is not numeric;
        /// the third, when numeric, is the error value. Log values are set only for inputs of zero
        /// or more, and log10 of 0 is negative infinity.
        /// </summary>
        public static bool GetLineDataValue(string line, string split, ref clsPlotData retData)
        {
            bool bReturn = true;
            // Each character of split acts as a separator, so a separator string of several
            // characters splits on any one of them.
            char[] chs = split.ToCharArray();
            string[] arrs = line.Split(chs);

            // retData is replaced with a new object even when parsing fails, so the caller's
            // earlier instance is never partly updated.
            retData = new clsPlotData();

            double dHit1;
            double dHit2;
            double dHit3;
            if (arrs.Length < 2)
            {
                bReturn = false;
            }
            else
            {
                if (double.TryParse(arrs[0], out dHit1) == true)
                {
                    // Example: "0.05\t120\t3" gives Col1 0.05 with LogCol1 about -1.301, Col2 120
                    // with LogCol2 about 2.079, and Se 3.
                    retData.Col1 = dHit1;

                    if (dHit1 >= 0.0) {
                        retData.LogCol1 = Math.Log10(dHit1);
                    }

                }
                else
                {
                    bReturn = false;
                }

                // The second column is parsed even after the first fails, but the false result
                // makes the shown callers drop the row.
                if (double.TryParse(arrs[1], out dHit2) == true)
                {
                    retData.Col2 = dHit2;

                    if (dHit2 >= 0.0) {
                        retData.LogCol2 = Math.Log10(dHit2);
                    }

                }
                else
                {
                    bReturn = false;
                }

                if (arrs.Length >= 3 && double.TryParse(arrs[2], out dHit3) == true)
                {
                    retData.Se = dHit3;
                }

            }
            return bReturn;
        }

        private static bool GetLineLnAnaDataValue(string line, string split, bool bLog, ref stAnalysisData retData,
            ref clsDblRange retXMaxMin, ref clsDblRange retXsqMaxMin, ref clsDblRange retIMaxMin, ref clsDblRange retLogMaxMin,
            ref clsDblRange retIQ2MaxMin, ref clsDblRange retLnMaxMin)
        {
            bool bReturn = false;

            bool bflg = true;
            char[] chs = split.ToCharArray();
            // Empty and blank fields are removed, so runs of separators count as one; for example
            // "0.02  50  5" split on a space still yields three fields.
            string[] arrs = line.Split(chs);
            List<string> lstHit = new List<string>();

            lstHit.AddRange(arrs);
            for (int index = lstHit.Count - 1; index >= 0; index--)
            {
                if (lstHit[index].Trim().Length == 0)
                {
                    lstHit.RemoveAt(index);
                }
            }
            arrs = lstHit.ToArray();

            retData = new stAnalysisData(); //ここで初期化を行っています。

            double dHit1;
            double dHit2;
            double dHit3;
            // Rows with fewer than three fields return false, and if any of the three fails to
            // parse the method returns false before writing anything to retData.
            if (arrs.Length >= 3)
            {
                if ((double.TryParse(arrs[0], out dHit1) == false)
                    || (double.TryParse(arrs[1], out dHit2) == false)
                    || (double.TryParse(arrs[2], out dHit3) == false))
                {
                    return bReturn;
                }

                retData.dFirst = dHit1;

                // Example: q = 0.02 gives q^2 = 0.0004, and with I = 50 the I*q^2 value is 0.02.
                retData.dFirstSq = Math.Pow(retData.dFirst, 2); //q^2

                retData.dLogFirst = double.NaN;

                if (retData.dFirst > 0.0) retData.dLogFirst = Math.Log10(retData.dFirst);

                // When checkDoubleValueEnable reports a bound as not usable, it is seeded with
                // this row's value; the comparisons below then widen min and max as later rows
                // arrive.
                if (clsCommonUtil.checkDoubleValueEnable(retXMaxMin.Max) == false)
                {
                    retXMaxMin.Max = dHit1;
                }
                if (clsCommonUtil.checkDoubleValueEnable(retXMaxMin.Min) == false)
                {
                    retXMaxMin.Min = dHit1;
                }

                if (clsCommonUtil.checkDoubleValueEnable(retXsqMaxMin.Max) == false)
                {
                    retXsqMaxMin.Max = retData.dFirstSq;
                }
                if (clsCommonUtil.checkDoubleValueEnable(retXsqMaxMin.Min) == false)
                {
                    retXsqMaxMin.Min = retData.dFirstSq;
                }

                if (retXMaxMin.Max < dHit1)
                {
                    retXMaxMin.Max = dHit1;
                }
                if (retXMaxMin.Min > dHit1)
                {
                    retXMaxMin.Min = dHit1;
                }
                if (retXsqMaxMin.Max < retData.dFirstSq)
                {
                    retXsqMaxMin.Max = retData.dFirstSq;
                }
                if (retXsqMaxMin.Min > retData.dFirstSq)
                {
                    retXsqMaxMin.Min = retData.dFirstSq;
                }

                retData.dI = dHit2;

                retData.dIQ2 = retData.dI * retData.dFirstSq;

                if (clsCommonUtil.checkDoubleValueEnable(retIMaxMin.Max) == false)
                {
                    retIMaxMin.Max = dHit2;
                }
                if (clsCommonUtil.checkDoubleValueEnable(retIMaxMin.Min) == false)
                {
                    retIMaxMin.Min = dHit2;
                }
                if (retIMaxMin.Max < dHit2)
                {
                    retIMaxMin.Max = dHit2;
                }
                if (retIMaxMin.Min > dHit2)
                {
                    retIMaxMin.Min = dHit2;
                }

                retData.dLogI = double.NaN;
                retData.dLnI = double.NaN;

                bflg = true;

                // With bLog false the logs are taken even for an intensity of 0 or below, where
                // Math.Log10 gives negative infinity or NaN.
                if (bLog == true)
                {
                    if (retData.dI <= 0)
                    {
                        //I の値が 0 になると 計算エラーになるので 解析の対象に成りません LOG LANログロウだけ
                        //ですが  飛ぶと思います
                        bflg = false;
                    }
                }
                if (bflg)
                {
                    retData.dLogI = Math.Log10(retData.dI);

                    if (clsCommonUtil.checkDoubleValueEnable(retLogMaxMin.Max) == false)
                    {
                        retLogMaxMin.Max = retData.dLogI;
                    }
                    if (clsCommonUtil.checkDoubleValueEnable(retLogMaxMin.Min) == false)
                    {
                        retLogMaxMin.Min = retData.dLogI;
                    }
                    if (retLogMaxMin.Max < retData.dLogI)
                    {
                        retLogMaxMin.Max = retData.dLogI;
                    }
                    if (retLogMaxMin.Min > retData.dLogI)
                    {
                        retLogMaxMin.Min = retData.dLogI;
                    }


                    retData.dLnI = Math.Log(retData.dI);
                    if (clsCommonUtil.checkDoubleValueEnable(retLnMaxMin.Max) == false)
                    {
                        retLnMaxMin.Max = retData.dLnI;
                    }
                    if (clsCommonUtil.checkDoubleValueEnable(retLnMaxMin.Min) == false)
                    {
                        retLnMaxMin.Min = retData.dLnI;
                    }
                    if (retLnMaxMin.Max < retData.dLnI)
                    {
                        retLnMaxMin.Max = retData.dLnI;
                    }
                    if (retLnMaxMin.Min > retData.dLnI)
                    {
                        retLnMaxMin.Min = retData.dLnI;
                    }
                }

                if (clsCommonUtil.checkDoubleValueEnable(retIQ2MaxMin.Max) == false)
                {
                    retIQ2MaxMin.Max = retData.dIQ2;
                }
                if (clsCommonUtil.checkDoubleValueEnable(retIQ2MaxMin.Min) == false)
                {
                    retIQ2MaxMin.Min = retData.dIQ2;
                }
                if (retIQ2MaxMin.Max < retData.dIQ2)
                {
                    retIQ2MaxMin.Max = retData.dIQ2;
                }
                if (retIQ2MaxMin.Min > retData.dIQ2)
                {
                    retIQ2MaxMin.Min = retData.dIQ2;
                }

                // The third column is the error of I, and dIQ2Sigma scales it by q^2 the same way
                // dIQ2 scales I.
                retData.dSigma = dHit3;

                retData.dIQ2Sigma = retData.dSigma * retData.dFirstSq;

                retData.dLogSigma = double.NaN;
                retData.dLnSigma = double.NaN;

                if ((retData.dSigma > 0.0) && (retData.dI > 0.0))
                {
                    retData.dLogSigma = retData.dSigma / (retData.dI * Math.Log(10.0));
                    retData.dLnSigma = retData.dSigma / retData.dI;
                }

                bReturn = true;

            }
            return bReturn;
        }

        /// <summary>
        /// Same three-number rule as the analysis rows; the log of Y stays NaN when Y is 0 or less.
        /// </summary>
        private static bool GetLineAbsSubtractDataValue(string line, string split, ref stPlotParam retData)
        {
            bool bReturn = false;

            char[] chs = split.ToCharArray();
            string[] arrs = line.Split(chs);

            List<string> lstHit = new List<string>();

            lstHit.AddRange(arrs);
            for (int index = lstHit.Count - 1; index >= 0; index--)
            {
                if (lstHit[index].Trim().Length == 0)
                {
                    lstHit.RemoveAt(index);
                }
            }
            arrs = lstHit.ToArray();

            retData = new stPlotParam();

            double dHit1;
            double dHit2;
            double dHit3;

            // Example: "0.1 200 4" split on a space gives dX 0.1, dXsq 0.01, dY 200, dYlog about
            // 2.301 and dSigmaY 4.
            if (arrs.Length >= 3)
            {
                if ((double.TryParse(arrs[0], out dHit1) == false)
                    || (double.TryParse(arrs[1], out dHit2) == false)
                    || (double.TryParse(arrs[2], out dHit3) == false))
                {
                    return bReturn;
                }

                retData.dX = dHit1;
                retData.dXsq = Math.Pow(retData.dX, 2); //q^2

                retData.dY = dHit2;
                double dLog = double.NaN;
                if (retData.dY > 0)
                {
                    dLog = Math.Log10(retData.dY);

                }

                retData.dYlog = dLog;

                retData.dSigmaY = dHit3;

                bReturn = true;
            }
            return bReturn;
        }

        private static void GetFirstLineToAxis(string line, ref string retDate)
        {
            string sRow = line.Trim();

            // IgnoreCase lets the three-letter part be in any case; the first match is taken, and
            // retDate is left unchanged when there is none.
            Regex rx = new Regex(@"\d{1,2}-[A-Z]{3}-\d{4}", RegexOptions.IgnoreCase);

            Match match = rx.Match(sRow);

            // The break makes this loop run at most once, so it acts as an if.
            while (match.Success)
            {
                retDate = match.Value;
                break;
            }
        }

        /// <summary>
        /// Two spaces become tabs before splitting. Conc adds 1 and Mult adds 2 to the count, so
        /// the loop stops early once the count reaches 3, which covers finding both; a failed parse
        /// stores 0.
        /// </summary>
        private static void GetParamToAxis(string line, ref double retConc, ref double retMulti)
        {
            retConc = 0;
            retMulti = 0;

            // Example: "S  Conc = 2.5  Mult = 1.0" becomes "S\tConc = 2.5\tMult = 1.0"; Conc gives
            // 2.5 and a count of 1, Mult gives 1.0 and a count of 3, and the loop stops there.
            string sRow = line.Replace("  ", "\t");
            char[] chs = "\t".ToCharArray();

            string[] arrs = sRow.Split(chs);

            double dVal = 0;
            int iCnt = 0;

            for (int i = 0; i < arrs.Length; i++)
            {
                string item = arrs[i].Trim();
                if (Regex.IsMatch(item, @"^Conc = ") == true)
                {
                    item = item.Replace("Conc = ", "");
                    double.TryParse(item, out dVal);
                    retConc = dVal;
                    iCnt++;
                }
                else if (Regex.IsMatch(item, @"^Mult = ") == true)
                {
                    item = item.Replace("Mult = ", "");
                    double.TryParse(item, out dVal);
                    retMulti = dVal;
                    iCnt += 2;
                }

                if (iCnt >= 3)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Removes every run of five or more dashes and keeps the rest as the file name.
        /// </summary>
        private static void GetFileNameToAxis(string line, ref string retFile)
        {
            string sRow = line.Trim();

            retFile = "";

            Regex rg = new Regex(@"-{5,}", RegexOptions.IgnoreCase);
            // Example: "----- sample.dat -----" is trimmed and then loses both dash runs, leaving
            // " sample.dat " with its inner spaces, because no trim follows the removal.
            retFile = rg.Replace(sRow, "");
        }
    }
}
