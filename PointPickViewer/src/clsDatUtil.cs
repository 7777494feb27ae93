/*
 * Reads the plot data text files the viewer shows and turns them into clsPlotData objects.
 * LoadDatToSAngler reads a file through clsCommonUtil.getFileContents and finds its kind from the
 * first "# Type:" header with GetPlotType. It then hands the lines to the average or subtract
 * loader, which read "#" header lines for settings and parse tab-separated lines that start with a
 * digit as X/Y rows through GetLineDataValue. LoadSubtractDataToAxis reads a different,
 * space-aligned layout that a dashed line divides. The remaining methods map between type names
 * and the emPlotType and emDatType enums, pull single header values out of a file, and pick pieces
 * out of header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// common
using clsImgAggrPrj;

namespace PointPickViewer
{
    public static class clsDatUtil
    {
        /// <summary>
        /// Returns true only for ImgAverage, DatAverage and Subtract files. Any other or missing
        /// type returns false with retErr left empty, while a read failure copies the reader's
        /// message into retErr. retParam is always replaced by a new object, and its FileName is
        /// set even when loading fails.
        /// </summary>
        public static Boolean LoadDatToSAngler(string file, ref clsPlotData retParam, ref string retErr)
        {
            Boolean bOk = false;
            retErr = "";
            retParam = new clsPlotData();

            retParam.FileName = file;
            string[] arrContents = null;
            string sErr = "";
            emPlotType emPlot = emPlotType.None;

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr))
            {
                sErr = "";
                emPlot = GetPlotType(arrContents, ref sErr);

                // None, and types that have no case here such as AnalysisLn or AbsSubtract, leave
                // bOk false.
                switch (emPlot)
                {
                    case emPlotType.None:
                        break;

                    case emPlotType.ImgAverage:
                        LoadAverageDataToSAngler(arrContents, ref retParam);
                        bOk = true;
                        break;

                    // DatAverage and Subtract files share one layout, so both go through the
                    // subtract loader.
                    case emPlotType.DatAverage:
                    case emPlotType.Subtract:
                        LoadSubtractDataToSAngler(arrContents, emPlot, ref retParam);
                        bOk = true;
                        break;
                }
            }
            else
            {
                retErr = sErr;
                bOk = false;
            }

            return bOk;
        }

        /// <summary>
        /// Treats every line before the first line that starts with a digit as header and reads
        /// only the "# 1st. Column:" entry from it. Each later digit-led line is then parsed as a
        /// tab-separated row. Rows are added with AddData, so a repeated X value replaces the
        /// earlier row in its place, and rows that fail to parse are dropped. For example, with
        /// five header lines the first data line is index 5, so headers 0 to 4 are scanned and rows
        /// from 5 on are read.
        /// </summary>
        public static void LoadAverageDataToSAngler(string[] arrContents, ref clsPlotData retAverage)
        {
            // When no line starts with a digit, every line is header and no row is read.
            int iStartRow = arrContents.Length;
            for (int ii = 0; ii < arrContents.Length; ii++)
            {
                // A digit as first character is what marks a data row; lines starting with "#" and
                // blank lines never qualify.
                if (System.Text.RegularExpressions.Regex.IsMatch(arrContents[ii], @"^\d"))
                {
                    iStartRow = ii;
                    break;
                }
            }
            // Only lines before the first data line are searched, so a "# 1st. Column:" header
            // placed after the data has no effect.
            for (int ii = 0; ii < iStartRow; ii++)
            {
                string sLine = arrContents[ii];

                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# 1st. Column:"))
                {
                    // The text after the prefix is mapped to an emOutputType value by
                    // clsConfigProcess.
                    string sOutType = sLine.Replace(@"# 1st. Column:", "").Trim();
                    clsConfigProcess cConfProcess = new clsConfigProcess();
                    retAverage.OutputType = cConfProcess.getOutputTypeToString(sOutType);
                    cConfProcess = null;
                }
            }

            for (int ii = iStartRow; ii < arrContents.Length; ii++)
            {
                string line = arrContents[ii];
                // Lines after the data start that don't begin with a digit, such as comments
                // between rows, are skipped.
                if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^\d"))
                {
                    clsData data = new clsData();
                    if (GetLineDataValue(line, "\t", ref data))
                    {
                        retAverage.AddData(data);
                    }
                }
            }
            // These mark the result as a plottable average; SubType is reset to None because
            // averages carry no subtract class.
            retAverage.PlotFlg = true;
            retAverage.PlotMode = emPlotMode.Average;
            retAverage.SubType = emSubtractType.None;
        }

        /// <summary>
        /// Makes one pass over the trimmed lines and treats each by its prefix. "# Class:" sets
        /// SubType, "# X axis OutputType:" sets OutputType and "# T_sample:" sets Transmittance. A
        /// list of known headers is ignored, and lines starting with a digit become tab-separated
        /// rows added through AddData. Any other line is ignored. Properties without a matching
        /// header keep whatever retSubtract already held.
        /// </summary>
        public static void LoadSubtractDataToSAngler(string[] arrContents, emPlotType emType, ref clsPlotData retSubtract)
        {
            int iLineIndex = 0;
            List<string> lstCategory = new List<string>();
            // Starts as Subtract_2, so a "# Class:" line with an unknown value still stores
            // Subtract_2, or the class taken from an earlier "# Class:" line.
            emSubtractType subType = emSubtractType.Subtract_2;

            for (; iLineIndex < arrContents.Length; iLineIndex++)
            {
                // Trimming first means a data row indented with spaces or tabs is still recognised
                // by its leading digit.
                string line = arrContents[iLineIndex].Trim();

                string sNum = "";
                // for Date line
                if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Date: "))
                {
                    // do nothing
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Class: "))
                {
                    sNum = line.Replace(@"# Class: ", "").Trim();
                    // For example "# Class: Subtract_3" leaves sNum as "Subtract_3" and selects
                    // Subtract_3; the match is exact and case-sensitive.
                    switch (sNum)
                    {
                        case "Subtract_1":
                            subType = emSubtractType.Subtract_1;
                            break;
                        case "Subtract_2":
                            subType = emSubtractType.Subtract_2;
                            break;
                        case "Subtract_3":
                            subType = emSubtractType.Subtract_3;
                            break;
                    }
                    retSubtract.SubType = subType;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# X axis OutputType: "))
                {
                    sNum = line.Replace(@"# X axis OutputType: ", "").Trim();
                    clsConfigProcess cConfProcess = new clsConfigProcess();
                    retSubtract.OutputType = cConfProcess.getOutputTypeToString(sNum);
                    cConfProcess = null;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Phi(Factor): ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# PSV: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# CF: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# CF Type: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# CellFile: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Cell Multi: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# BackgroundFile: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Background Multi: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# SampleFile: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Sample Conc: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Sample Multi: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Facility: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# I0 cnt: ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# DarkFile ... ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# AirFile ... ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# CellFile ... ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# BackgroundFile ... ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# SampleFile ... ")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Dark I0:")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Air I1/I0:")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Cell I1/I0:")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Background I1/I0:")
                    || System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Sample I1/I0:"))
                {
                    // nothing to do
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# T_sample: "))
                {
                    sNum = line.Replace(@"# T_sample: ", "").Trim();
                    Double dVal = 0.0;
                    // A value that fails to parse leaves Transmittance unchanged, so a clsPlotData
                    // freshly created by LoadDatToSAngler keeps the default 0.
                    if (Double.TryParse(sNum, out dVal))
                    {
                        retSubtract.Transmittance = dVal;
                    }
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# File: "))
                {
                    // nothing to do
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^\d"))
                {
                    clsData data = new clsData();
                    if (GetLineDataValue(line, "\t", ref data))
                    {
                        retSubtract.AddData(data);
                    }
                }
            }

            // PlotMode is Subtract for both DatAverage and Subtract files.
            retSubtract.PlotFlg = true;
            retSubtract.PlotMode = emPlotMode.Subtract;
        }

        /// <summary>
        /// emPlotType -> emDatType
        /// </summary>
        /// <param name="emPlot"></param>
        /// <returns></returns>
        public static emDatType ConvDatTypeToPlotType(emPlotType emPlot)
        {
            // A plain numeric cast: each emPlotType value becomes the emDatType value with the
            // same number, so the result is right only where the two enums' numbering lines up.
            return (emDatType)emPlot;
        }

        /// <summary>
        /// emDatType -> emPlotType
        /// </summary>
        /// <param name="emDat"></param>
        /// <returns></returns>
        public static emPlotType ConvPlotTypeToDatType(emDatType emDat)
        {
            // The reverse numeric cast, with the same dependence on matching enum numbering.
            return (emPlotType)emDat;
        }
        /// <summary>
        /// Only the first "# Type:" line counts. The loop stops there even when its text matches
        /// none of the cases, which gives None. For example "# Type: Subtract" trims to "Subtract"
        /// and gives emPlotType.Subtract. retErr is always returned empty.
        /// </summary>
        public static emPlotType GetPlotType(string[] arrContents, ref string retErr)
        {
            emPlotType retType = emPlotType.None;
            retErr = "";

            string sLine = "";
            for (int ii = 0; ii < arrContents.Length; ii++)
            {
                sLine = arrContents[ii];

                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Type:"))
                {
                    string sType = sLine.Replace(@"# Type:", "").Trim();
                    switch (sType)
                    {
                        case "ImgAverage":
                            retType = emPlotType.ImgAverage;
                            break;

                        case "DatAverage":
                            retType = emPlotType.DatAverage;
                            break;

                        case "Subtract":
                            retType = emPlotType.Subtract;
                            break;

                        case "Analysis Log":
                            retType = emPlotType.AnalysisLn;
                            break;

                        case "AbsSubtract":
                            retType = emPlotType.AbsSubtract;
                            break;
                    }
                    break;
                }
            }
            return retType;
        }

        public static emPlotType GetPlotType(string sFile, ref string retErr)
        {
            // Reads the file and delegates to the line-array overload; when reading fails it
            // returns None with the reader's error in retErr.
            emPlotType retType = emPlotType.None;
            retErr = "";

            string sErr = "";
            string[] arrContents = null;
            if (clsCommonUtil.getFileContents(sFile, ref arrContents, ref sErr))
            {
                retErr = "";
                retType = GetPlotType(arrContents, ref retErr);
            }
            else
            {
                retErr = sErr;
                retType = emPlotType.None;
            }

            return retType;
        }

        public static emDatType GetDatType(string sFile, ref string retErr)
        {
            // Combines the file read and type detection, then casts the result to emDatType by
            // number.
            return (ConvDatTypeToPlotType(GetPlotType(sFile, ref retErr)));
        }

        public static string GetTypeNameToDatType(emDatType emType)
        {
            // Maps an emDatType to the text used in "# Type:" headers; emDatType.Average maps to
            // "ImgAverage", and any value without a case gives an empty string.
            string retStr = "";
            switch (emType)
            {
                case emDatType.Average:
                    retStr = "ImgAverage";
                    break;
                case emDatType.DatAverage:
                    retStr = "DatAverage";
                    break;
                case emDatType.Subtract:
                    retStr = "Subtract";
                    break;
                case emDatType.Analysis:
                    retStr = "Analysis Log";
                    break;
                case emDatType.Abs:
                    retStr = "AbsSubtract";
                    break;
            }
            return retStr;
        }
        public static emDatType GetDatTypeToTypeName(string sType)
        {
            // The inverse of GetTypeNameToDatType; the match is exact and case-sensitive, and
            // unknown text gives emDatType.None.
            emDatType retType = emDatType.None;
            switch (sType)
            {
                case "ImgAverage":
                    retType = emDatType.Average;
                    break;
                case "DatAverage":
                    retType = emDatType.DatAverage;
                    break;
                case "Subtract":
                    retType = emDatType.Subtract;
                    break;
                case "Analysis Log":
                    retType = emDatType.Analysis;
                    break;
                case "AbsSubtract":
                    retType = emDatType.Abs;
                    break;
            }
            return retType;
        }
        /// <summary>
        /// DATタイプをチェック
        /// </summary>
        /// <param name="file"></param>
        /// <param name="emType"></param>
        /// <returns></returns>
        public static Boolean CheckDatType(string file, emDatType emType)
        {
            // Returns false when the file can't be read or has no "# Type:" line. Otherwise the
            // raw type text is mapped with GetDatTypeToTypeName. A file whose type text is
            // unrecognised therefore maps to None and matches only when emType is emDatType.None.
            Boolean bOk = false;
            string sType = "";
            string sErr = "";

            if (!GetDatType(file, ref sType, ref sErr)) { return bOk; }

            if (emType.Equals(GetDatTypeToTypeName(sType)))
            {
                bOk = true;
            }
            return bOk;
        }

        /// <summary>
        /// ダットファイルからタイプを取得
        /// </summary>
        /// <param name="arrContents"></param>
        /// <param name="retType"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public static Boolean GetDatType(string[] arrContents, ref string retType, ref string retErr)
        {
            // Returns the raw text after the first "# Type:" prefix, trimmed. retErr starts as "No
            // DatType." and is cleared only when such a line is found, so content without one
            // returns false with that message.
            Boolean bOk = false;
            retType = "";
            retErr = "No DatType.";
            for (int ii = 0; ii < arrContents.Length; ii++)
            {
                string sLine = arrContents[ii];
                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Type:"))
                {
                    retType = sLine.Replace(@"# Type:", "").Trim();
                    bOk = true;
                    retErr = "";
                    break;
                }
            }
            return bOk;
        }

        /// <summary>
        /// ダットファイルからタイプを取得
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retType"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public static Boolean GetDatType(string file, ref string retType, ref string retErr)
        {
            // Reads the file and delegates; a read failure returns false with the reader's message
            // in retErr and retType empty.
            Boolean bOk = false;
            retErr = "";
            retType = "";
            string[] arrContents = null;
            string sErr = "";

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr))
            {
                bOk = GetDatType(arrContents, ref retType, ref retErr);
            }
            else
            {
                retErr = sErr;
                bOk = false;
            }

            return bOk;
        }

        /// <summary>
        /// 任意のダットファイルからOutputTypeを取得
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static emOutputType GetOutputType(string file)
        {
            string[] arrContents = null;
            string sErr = "";
            emOutputType retType = emOutputType.None;

            // A read failure is not reported and simply yields emOutputType.None.
            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr))
            {
                retType = GetOutputType(arrContents);
            }
            return retType;
    }

        /// <summary>
        /// 任意のダットファイルからOutputTypeを取得
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static emOutputType GetOutputType(string[] arrContents)
        {
            // Checks each line against three prefixes and stops at the first line that matches any
            // of them. Whichever of "# 1st. Column:", "# X axis OutputType:" or "# OutputType:"
            // comes first in the content therefore decides. When none is found, or the value after
            // it is empty, clsConfigProcess is not called and None is returned.
            emOutputType retType = emOutputType.None;
            string sTypeName = "";

            for (int ii = 0; ii < arrContents.Length; ii++)
            {
                string sLine = arrContents[ii];
                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# 1st. Column:"))
                {
                    sTypeName = sLine.Replace(@"# 1st. Column:", "").Trim();
                    break;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# X axis OutputType:"))
                {
                    sTypeName = sLine.Replace(@"# X axis OutputType:", "").Trim();
                    break;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# OutputType:"))
                {
                    sTypeName = sLine.Replace(@"# OutputType:", "").Trim();
                    break;
                }
            }

            if (0 < sTypeName.Length)
            {
                clsConfigProcess cProcess = new clsConfigProcess();
                retType = cProcess.getOutputTypeToString(sTypeName);
            }

            return retType;
        }

        /// <summary>
        /// カテゴリ内の行群を取得(空行まで)
        /// </summary>
        /// <param name="arrAll"></param>
        /// <param name="iStartIndex"></param>
        /// <param name="retEndIndex"></param>
        /// <returns></returns>
        static string[] GetCategoryTexts(List<string> arrAll, int iStartIndex, ref int retEndIndex)
        {
            // Copies the list to an array and uses the array overload.
            return GetCategoryTexts(arrAll.ToArray(), iStartIndex, ref retEndIndex);
        }

        /// <summary>
        /// カテゴリ内の行群を取得(空行まで)
        /// </summary>
        /// <param name="arrAll"></param>
        /// <param name="iStartIndex"></param>
        /// <param name="retEndIndex"></param>
        /// <returns></returns>
        static string[] GetCategoryTexts(string[] arrAll, int iStartIndex, ref int retEndIndex)
        {
            List<string> lstTexts = new List<string>();
            lstTexts.Clear();
            retEndIndex = iStartIndex;
            int iIndex = iStartIndex;

            for (int ii = iStartIndex; ii < arrAll.Length; ii++)
            {
                string sLine = arrAll[ii].Trim();
                if (sLine.Length == 0)
                {
                    break;
                }
                lstTexts.Add(sLine);
                iIndex++;
            }
            retEndIndex = iIndex - 1;
            return lstTexts.ToArray();
        }

        /// <summary>
        /// カウンタファイルとイメージファイルを抽出
        /// </summary>
        /// <param name="arrTexts">カテゴリ内の行群</param>
        /// <param name="retCounterFile">カウンタファイルパス</param>
        /// <param name="retImages">集計に使用したイメージファイルパス</param>
        static void GetCategoryCounterImageFile(string[] arrTexts, ref string retCounterFile, ref List<string> retImages)
        {
            // retImages must already exist because it is cleared, not replaced. If several "#
            // Counter file: " lines appear, the last one wins, and each "#  - " line (two spaces
            // after the hash) adds one image path in order.
            retCounterFile = "";
            retImages.Clear();

            for (int jj = 0; jj < arrTexts.Length; jj++)
            {
                string line = arrTexts[jj].Trim();
                string sPath = "";
                if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^# Counter file: "))
                {
                    sPath = line.Replace(@"# Counter file: ", "");
                    retCounterFile = sPath;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(line, @"^#  - "))
                {
                    sPath = line.Replace(@"#  - ", "");
                    retImages.Add(sPath);
                }
            }
        }

        /// <summary>
        /// カテゴリ名よりI0,I1取得
        /// </summary>
        /// <param name="sLine"></param>
        /// <param name="retI0"></param>
        /// <param name="retI1"></param>
        static void GetColName(string sLine, ref string retI0, ref string retI1)
        {
            // Both outputs start empty and stay so when their item is missing. Every "# " is
            // removed from the line, which is then split on commas. Each item containing "I0 cnt:
            // " or "I1 cnt: " supplies the trimmed text after it; for example "# I0 cnt: A, I1
            // cnt: B" gives "A" and "B".
            retI0 = "";
            retI1 = "";

            sLine = sLine.Replace("# ", "");
            string[] arrItems = sLine.Split(',');
            for (int ii = 0; ii < arrItems.Length; ii++)
            {
                string sVal = "";
                string ss = arrItems[ii];
                if (System.Text.RegularExpressions.Regex.IsMatch(ss, @"I0 cnt: "))
                {
                    sVal = ss.Replace(@"I0 cnt: ", "");
                    sVal = sVal.Trim();
                    retI0 = sVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(ss, @"I1 cnt: "))
                {
                    sVal = ss.Replace(@"I1 cnt: ", "");
                    sVal = sVal.Trim();
                    retI1 = sVal;
                }
            }
        }

        /// <summary>
        /// 平均値を取得
        /// </summary>
        /// <param name="sLine"></param>
        /// <param name="retAve0"></param>
        /// <param name="retAve1"></param>
        static void GetColAverage(string sLine, ref double retAve0, ref double retAve1)
        {
            // -1.0 marks an average that is missing or fails to parse. After the Dark prefixes are
            // removed, comma-separated items containing "I0: " or "I1: " are parsed. For example
            // "# Dark I0: 12.5, I1: 3.0" gives 12.5 and 3.0.
            retAve0 = -1.0;
            retAve1 = -1.0;

            sLine = sLine.Replace(@"# [a]Dark ", "");
            sLine = sLine.Replace(@"# Dark ", "");

            string[] arrValues = sLine.Split(',');
            for (int ii = 0; ii < arrValues.Length; ii++)
            {
                double dVal = 0.0;
                string ss = arrValues[ii];
                if (System.Text.RegularExpressions.Regex.IsMatch(ss, @"I0: "))
                {
                    ss = ss.Replace(@"I0: ", "").Trim();
                    if (Double.TryParse(ss, out dVal)) { retAve0 = dVal; }
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(ss, @"I1: "))
                {
                    ss = ss.Replace(@"I1: ", "").Trim();
                    if (Double.TryParse(ss, out dVal)) { retAve1 = dVal; }
                }
            }
        }

        /// <summary>
        /// グラフ用データ読込
        /// </summary>
        /// <param name="arrContents"></param>
        /// <param name="retParams"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public static Boolean LoadSubtractDataToAxis(string[] arrContents, ref clsPlotData retParam, ref string retErr)
        {
            // Reads a space-aligned layout in two phases. Before the first line of five or more
            // dashes, lines that start with two spaces are data rows. After it, the scan only
            // looks for an output type line and stops at the first one. The result succeeds when
            // at least one row parsed, and SetData then replaces any rows retParam already held
            // without merging repeated X values. retParam must not be null.
            Boolean bOk = false;
            retErr = "";

            List<clsData> lstData = new List<clsData>();
            lstData.Clear();
            List<string> lstCategory = new List<string>();
            lstCategory.Clear();

            Boolean bDataArea = false;
            int ii = 0;

            while (ii < arrContents.Length)
            {
                string sVal = "";
                // Only trailing whitespace is removed, because the leading spaces are what tell
                // headings and data rows apart.
                string sLine = arrContents[ii].TrimEnd();
                // Header phase, tested in order. The first line is always skipped. Any line with
                // two spaces after its first twelve characters is taken as a heading. Only a line
                // that fails that test and starts with two spaces is parsed as data.
                if (!bDataArea)
                {
                    // #ファイル名
                    if (ii == 0)
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^ \d{1,2}-[a-zA-Z]{3}-\d{4}"))
                        {
                            // do nothing
                        }
                    }
                    // X軸に1文字以上の文字を除外,残りをスペースで区切る
                    // 3つ以上,柔軟に対応できるように
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^\S{1}.{11}\s{2}")
                        || System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^\s{1}.{11}\s{2}")
                        )
                    {
                        // do nohting
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^\s{2}"))
                    {
                        // Data columns are separated by two spaces, which become tabs for
                        // GetLineDataValue; for example "  1.0  2.5" becomes 1.0, a tab, then 2.5.
                        sLine = sLine.Trim();
                        sLine = sLine.Replace("  ", "\t");
                        clsData data = new clsData();
                        if (GetLineDataValue(sLine, "\t", ref data))
                        {
                            lstData.Add(data);
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^-{5,}"))
                    {
                        // The dashed line ends the data rows; nothing after it is read as data.
                        bDataArea = true;
                    }
                }
                else
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# OutputType: ")
                        || System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# X axis OutputType: ")
                        || System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# 1st. Column: ")
                        )
                    {
                        sVal = sLine.Replace(@"# OutputType: ", "");
                        clsConfigProcess cConfProcess = new clsConfigProcess();
                        retParam.OutputType = cConfProcess.getOutputTypeToString(sVal);
                        cConfProcess = null;
                        // Stopping here means later lines are never read.
                        break;
                    }
                }
                ii++;
            }

            // With no parsed rows, retParam's data is left as it was and false is returned.
            if (lstCategory.Count > 0 || lstData.Count > 0)
            {
                //参照する数値表示用
                retParam.PlotFlg = true;
                retParam.PlotMode = emPlotMode.Subtract;

                retParam.SetData(lstData.ToArray());
                bOk = true;
            }

            return bOk;
        }

        /// <summary>
        /// ファイル名からグラフ用データ読込
        /// </summary>
        /// <param name="file"></param>
        /// <param name="retParams"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public static Boolean LoadSubtractDataToAxis(string file, ref clsPlotData retParam, ref string retErr)
        {
            // FileName is set only after a successful read; on a read failure false is returned
            // and retParam is left untouched.
            Boolean bOk = false;
            retErr = "";
            string sErr = "";
            string[] arrContents = null;

            if (clsCommonUtil.getFileContents(file, ref arrContents, ref sErr))
            {
                retParam.FileName = file;
                sErr = "";

                bOk = LoadSubtractDataToAxis(arrContents, ref retParam, ref sErr);
            }

            return bOk;
        }

        /// <summary>
        /// 表示データを取得
        /// </summary>
        /// <param name="line"></param>
        /// <param name="split"></param>
        /// <param name="retData"></param>
        /// <returns></returns>
        static Boolean GetLineDataValue(string line, string split, ref clsData retData)
        {
            // Splits on every character of split, needs at least two fields and ignores any extra
            // ones, and parses the first two fields with Double.TryParse in the current culture.
            // For example "0.5", a tab, then "120" gives Col1 0.5 and Col2 120. On failure retData
            // is a new default clsData and false is returned, which the loaders use to drop the
            // row.
            Boolean bOk = true;
            char[] arrSp = split.ToCharArray();
            string[] sValues = line.Split(arrSp);
            retData = new clsData();

            double dTemp = new double();
            double dCol1 = new double();
            double dCol2 = new double();

            if (sValues.Length < 2)
            {
                bOk = false;
            }
            else
            {
                if (!Double.TryParse(sValues[0], out dCol1))  // Col1
                {
                    bOk = false;
                }
                if (!Double.TryParse(sValues[1], out dCol2))  // Col2
                {
                    bOk = false;
                }
                if (!Double.TryParse(sValues[1], out dTemp))  // for Log 2
                {
                    bOk = false;
                }
                if (bOk) { retData = new clsData(dCol1, dCol2, dTemp); }
            }

            return bOk;
        }

    }
}
