/*
 * Writes one image-averaging result as a text file: "#" header lines, then one tab-separated row
 * per aggregate. The caller sets the geometry and normalization properties, then calls
 * SetOutputFile, SetData, SetFile and SetImgHeader. SetChCount is needed when the channel block is
 * printed, and SetDarkFile is optional. OutputData then rebuilds the inherited m_arrLines list in
 * a fixed order and hands it to WriteLines. The order is: common header, channel counts, column
 * descriptions, dark files, normalization details, image header between "##" markers, and data
 * rows. Each row holds a converted radial coordinate, the Average, the StdDev and, in debug mode,
 * three counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 平均化処理の付加情報を適宜保存するクラス
    /// </summary>
    public class clsOutputAveraging : clsOutputBase
    {
        #region 定数
        /// <summary>
        /// ファイル拡張子
        /// </summary>
        private const string FILE_EXTENSION = ".dat";
        #endregion
        #region メンバー変数
        /// <summary>
        /// 中心座標
        /// </summary>
        private PointF m_pfCenter;
        /// <summary>
        /// 処理に使用したファイル
        /// </summary>
        private string[] m_arrFile;
        /// <summary>
        /// 処理に使用したファイル
        /// </summary>
        private string[] m_arrDarkFile;
        /// <summary>
        /// ダーク平均値
        /// </summary>
        private clsCounterCh m_cDarkCh;
        /// <summary>
        /// 平均値
        /// </summary>
        private clsCounterCh m_cCh;
        /// <summary>
        /// 画像のヘッダー文字列
        /// </summary>
        private string[] m_arrImgHeader;
        /// <summary>
        /// 出力するデータ
        /// </summary>
        private clsResultData m_cData;
        /// <summary>
        /// 付加情報出力
        /// </summary>
        private bool m_bDebug;
        #endregion
        #region プロパティ
        /// <summary>
        /// 検出器のピクセルサイズ
        /// </summary>
        public double PixWidth { get; set; }
        /// <summary>
        /// 検出器/ビニングのピクセルサイズ
        /// </summary>
        public double PixPitch { get; set; }
        /// <summary>
        /// 中心座標
        /// </summary>
        public PointF Center
        {
            get { return m_pfCenter; }
            // Copies X and Y into m_pfCenter, which OutputData prints as the "# BeamCenter" line.
            set { m_pfCenter = new PointF(value.X, value.Y); }
        }
        /// <summary>
        /// 波長
        /// </summary>
        public double Wavelength { get; set; }
        /// <summary>
        /// カメラ長
        /// </summary>
        public double Distance { get; set; }
        /// <summary>
        /// 検出器の傾きH
        /// </summary>
        public double Horizontal { get; set; }
        /// <summary>
        /// 検出器の傾きV
        /// </summary>
        public double Vertical { get; set; }
        /// <summary>
        /// ダーク補正する
        /// </summary>
        public bool SubtractDark { get; set; }
        /// <summary>
        /// 規格化する
        /// </summary>
        public bool Normlize { get; set; }
        /// <summary>
        /// 規格化係数配布する
        /// </summary>
        public bool UseFactor { get; set; }
        /// <summary>
        /// ダーク規格化処理する
        /// </summary>
        public bool UseDarkCount { get; set; }
        /// <summary>
        /// 規格化係数
        /// </summary>
        public double NormalizeFactor { get; set; }
        /// <summary>
        /// ダーク値
        /// </summary>
        public double DarkFactor { get; set; }
        /// <summary>
        /// 乗算値
        /// </summary>
        public double Multiplier { get; set; }
        /// <summary>
        /// 試料厚さ
        /// </summary>
        public double SampleThickness { get; set; }
        /// <summary>
        /// 意義のあるCount
        /// </summary>
        public double Significant { get; set; }
        /// <summary>
        /// 規格化チャンネル
        /// </summary>
        public string NormCol { get; set; }
        /// <summary>
        /// 規格化チャンネル名
        /// </summary>
        public string NormColName { get; set; }
        /// <summary>
        /// Counterファイル
        /// </summary>
        public string CounterFile { get; set; }
        /// <summary>
        /// ダーク用Counterファイル
        /// </summary>
        public string DarkCounterFile { get; set; }
        /// <summary>
        /// 処理方式
        /// </summary>
        public emProcessUnit ProcessUnit { get; set; }
        /// <summary>
        /// 設備情報
        /// </summary>
        public clsFacility Facility { get; set; }
        #endregion
        #region 初期化、破棄
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="emType">出力データの種類</param>
        /// <param name="sApplication">アプリケーション名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputAveraging(emOutputDataType emType, string sApplication, string sVersion, bool bDebug)
            : base(emOutputDataType.ImgAverage, sApplication, sVersion)
        {
            // The base constructor always receives ImgAverage; the emType argument is not used
            // here. bDebug decides whether OutputData adds the "# Ch(SubtractDark)" line and the
            // three extra columns on each data row.
            m_bDebug = bDebug;
            Init();
            return;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputAveraging() { }

        /// <summary>
        /// メンバー変数を初期化する
        /// </summary>
        private void Init()
        {
            // PixPitch and NormalizeFactor start at 1 so a product with them is unchanged.
            // CounterFile starts as "" so the Length test in OutputData does not meet a null.
            // OutputType is inherited from the base class.
            PixWidth = 0;
            PixPitch = 1;
            Wavelength = 0;
            Distance = 0;
            Horizontal = 0;
            Vertical = 0;
            SubtractDark = false;
            Normlize = false;
            UseFactor = false;
            NormCol = "";
            NormColName = "";
            DarkFactor = 0;
            NormalizeFactor = 1;
            Multiplier = 0;
            SampleThickness = 0;
            Significant = 0;
            OutputType = emOutputType.None;
            CounterFile = "";
            DarkCounterFile = "";
            ProcessUnit =  emProcessUnit.None;
            return;
        }
        #endregion
        #region 公開関数
        /// <summary>
        /// 保存するファイルを設定する
        /// </summary>
        /// <param name="sDir"></param>
        /// <param name="sFile"></param>
        new public void SetOutputFile(string sDir, string sFile)
        {
            // Strips any extension from sFile and passes the bare name with ".dat" to the base
            // three-argument overload, so "run01.tif" and "run01" give the same name. The new
            // modifier hides the base two-argument version when called through this type.
            string sName = clsCommonUtil.getFileNameWithoutExtension(sFile);
            SetOutputFile(sDir, sName, FILE_EXTENSION);
            return;
        }
        /// <summary>
        /// 出力するデータを設定する
        /// </summary>
        /// <param name="cResult"></param>
        public void SetData(clsResultData cResult)
        {
            // Keeps a reference to cResult rather than a copy. A null leaves m_cData null, and
            // OutputData then fails when it reads GetAggrCnt.
            m_cData = null;
            if (cResult != null)
            {
                m_cData = cResult;
            }
            return;
        }
        /// <summary>
        /// 出力する処理ファイルを設定する
        /// </summary>
        /// <param name="arrFile"></param>
        public void SetFile(string[] arrFile)
        {
            // Stores a copy of the array, so later edits to the caller's array do not change the
            // "# Image:" lines. OutputData reads m_arrFile.Length without a null test, so this
            // must be called with a non-null array first.
            m_arrFile = null;
            if (arrFile != null)
            {
                m_arrFile = new string[arrFile.Length];
                Array.Copy(arrFile, m_arrFile, arrFile.Length);
            }
            return;
        }
        /// <summary>
        /// 出力するダーク処理ファイルを設定する
        /// </summary>
        /// <param name="arrFile"></param>
        public void SetDarkFile(string[] arrFile)
        {
            // Copies the dark file list, or clears it on null. OutputData prints it only while
            // normalizing with channel counts and using dark data.
            m_arrDarkFile = null;
            if (arrFile != null)
            {
                m_arrDarkFile = new string[arrFile.Length];
                Array.Copy(arrFile, m_arrDarkFile, arrFile.Length);
            }
            return;
        }
        /// <summary>
        /// 出力するヘッダーを設定する
        /// </summary>
        /// <param name="arrHeader"></param>
        public void SetImgHeader(string[] arrHeader)
        {
            // Copies the image header lines; OutputData writes them verbatim between two "##"
            // markers, or leaves that section empty on null.
            m_arrImgHeader = null;
            if (arrHeader != null)
            {
                m_arrImgHeader = new string[arrHeader.Length];
                Array.Copy(arrHeader, m_arrImgHeader, arrHeader.Length);
            }
            return;
        }
        /// <summary>
        /// 出力するCh情報を設定する
        /// </summary>
        /// <param name="cDarkCh"></param>
        /// <param name="cCh"></param>
        public void SetChCount(clsCounterCh cDarkCh, clsCounterCh cCh)
        {
            // Each argument is copied through the clsCounterCh copy constructor. A null argument
            // keeps whatever was stored by an earlier call instead of clearing it.
            if (cDarkCh != null)
            {
                m_cDarkCh = new clsCounterCh(cDarkCh);
            }
            if (cCh != null)
            {
                m_cCh = new clsCounterCh(cCh);
            }
            return;
        }
        /// <summary>
        /// ChCountを取得する
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        public double GetChCount(int iIndex)
        {
            // Returns the dark-subtracted value of channel iIndex, or -1 when the index is outside
            // 0..ChCount-1. m_cCh must already be set by SetChCount.
            double dCount = -1;
            if (iIndex >= 0 && iIndex < m_cCh.ChCount)
            {
                dCount = m_cCh.GetCh(iIndex).dChSubDark;
            }
            return dCount;
        }

        /// <summary>
        /// ChCountを取得する
        /// </summary>
        /// <param name="sColName"></param>
        /// <returns></returns>
        public double GetChCount(string sColName)
        {
            // No range check here: the result for an unknown column name is whatever
            // clsCounterCh.GetCh does with it.
            return m_cCh.GetCh(sColName).dChSubDark;
        }
        /// <summary>
        /// データを出力する
        /// </summary>
        public bool OutputData()
        {
            string sStringA = "";
            string sStringB = "";

            // Clearing first lets OutputData be called again without repeating earlier lines.
            m_arrLines.Clear();
            // 共通情報
            string sLine = "";

            // The date is taken at output time, so each call stamps the moment it writes.
            m_sDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            sLine = "# Date: " + m_sDate;
            m_arrLines.Add(sLine);
            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);
            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);
            sLine = "# BeamCenter X: " + m_pfCenter.X.ToString(clsCommonUtil.getFormatToString(5)) + "/ Y: " + m_pfCenter.Y.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);
            sLine = "# Wavelength: " + Wavelength.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);
            sLine = "# Camera distance: " + Distance.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);
            // Prints PixWidth and PixPitch as the two factors whose product later scales each
            // aggregate's Distance.
            sLine = "# PixPitch: " + PixWidth.ToString(clsCommonUtil.getFormatToString(7)) + " * " + PixPitch.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);
            sLine = "# Tilts H: " + Horizontal.ToString(clsCommonUtil.getFormatToString(5))+ "/ V: " + Vertical.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // One "# Image:" line per file passed to SetFile, in the given order.
            for (int iCount = 0; iCount < m_arrFile.Length; iCount++)
            {
                sLine = "# Image: " + m_arrFile[iCount].ToString();
                m_arrLines.Add(sLine);
            }
            sLine = "# Unit: " + this.ProcessUnit.ToString();
            m_arrLines.Add(sLine);
            // Only a non-empty counter file name gets a line; the "" default from Init skips it.
            if (CounterFile.Length > 0)
            {
                sLine = "# Counter file: " + CounterFile;
                m_arrLines.Add(sLine);
            }
            // The channel block needs Facility set and normalization by counter channels (not a
            // fixed factor). It also requires m_cCh, which GetCh reads without a null test.
            if (Facility != null && Normlize == true && UseFactor == false)
            {
                sStringA = "";
                sStringB = "";
                // Builds two tab-separated lists of "[name]value". For one channel "I0" with dCh
                // 1000 and DarkFactor 20, without UseDarkCount, A is "[I0]1000" and B is
                // "[I0]980". With UseDarkCount, B takes the stored dChSubDark instead.
                for (int iChCnt = 0; iChCnt < m_cCh.ChCount; iChCnt++)
                {
                    if (iChCnt > 0)
                    {
                        sStringA += "\t";
                        sStringB += "\t";
                    }
                    sStringA += "[" + m_cCh.GetCh(iChCnt).sColName + "]" + m_cCh.GetCh(iChCnt).dCh;
                    if (UseDarkCount == true)
                    {
                        sStringB += "[" + m_cCh.GetCh(iChCnt).sColName + "]" + m_cCh.GetCh(iChCnt).dChSubDark;
                    }
                    else
                    {
                        sStringB += "[" + m_cCh.GetCh(iChCnt).sColName + "]" + (m_cCh.GetCh(iChCnt).dCh - DarkFactor);
                    }
                }
                sLine = "# Ch: " + sStringA;
                m_arrLines.Add(sLine);
                // The dark-subtracted list is written only in debug mode; the raw list always is.
                if (m_bDebug == true)
                {
                    sLine = "# Ch(SubtractDark): " + sStringB;
                    m_arrLines.Add(sLine);
                }
            }
            // 列の情報
            m_arrLines.Add("##");

            // 1列目
            sStringA = new clsConfigProcess().getOutputType(OutputType);
            // The first column's description comes from clsConfigProcess.getOutputType for the
            // current OutputType.
            sLine = "# 1st. Column: " + sStringA;
            m_arrLines.Add(sLine);

            // 2列目
            sStringA = "# 2nd. Column: I(export) = ";
            // The second and third column lines are built together so that both later receive the
            // same normalization divisor text.
            sStringB = "# 3rd. Column: SE I(export) = ";

            if (SubtractDark == true)
            {
                sStringA += "( I(ORG) - I(Dark) )";
                sStringB += "SE Delta";
            }
            else
            {
                sStringA += "I(ORG)";
                sStringB += "SE I(ORG)";
            }

            // lstLine gathers normalization details here but is flushed only after the dark file
            // list, so these lines come after the column descriptions and dark files.
            List<string> lstLine = new List<string>();
            lstLine.Clear();
            string sText = "";
            if (Normlize == true)
            {
                string sAppend = "";
                // With a fixed factor the divisor is Multiplier alone, and a "# Factor:" line
                // records it.
                if (UseFactor == true)
                {
                    sAppend = " / " + Multiplier.ToString(clsCommonUtil.getFormatToString(7));
                    sText = "# Factor: " + Multiplier.ToString(clsCommonUtil.getFormatToString(7));
                    lstLine.Add(sText);
                    sText = "";
                }
                else
                {
                    // Writes the divisor as text. For NormColName "I0", DarkFactor 20,
                    // SampleThickness 0.1 and Multiplier 2, the suffix reads " / [( [I0] - 20 ) *
                    // 0.1… * 2…]", with digits set by getFormatToString(7).
                    sAppend = " / [( [" + NormColName + "] - " + DarkFactor + " ) * ";
                    sAppend += SampleThickness.ToString(clsCommonUtil.getFormatToString(7)) + " * " + Multiplier.ToString(clsCommonUtil.getFormatToString(7)) + "]";

                    // The dark channel values are listed only when dark counts are in use and
                    // SetChCount supplied a dark set.
                    if (UseDarkCount == true && m_cDarkCh != null)
                    {
                        string Line = "";
                        for (int i = 0; i < m_cDarkCh.ChCount; i++)
                        {
                            if (i > 0)
                            {
                                Line += "\t";
                            }
                            Line += "[" + m_cDarkCh.GetCh(i).sColName + "]" + m_cDarkCh.GetCh(i).dCh;
                        }
                        sLine = "# DarkCh: " + Line;
                        lstLine.Add(sLine);
                    }
                    sText = "# DarkCounts(Average): " + DarkFactor;
                    lstLine.Add(sText);

                    sText = "# SampleThickness[cm]: " + SampleThickness.ToString(clsCommonUtil.getFormatToString(7));
                    lstLine.Add(sText);

                    sText = "# Multiplier: " + Multiplier.ToString(clsCommonUtil.getFormatToString(7));
                    lstLine.Add(sText);

                    sText = "# Threshold: ";
                    // A Significant of zero or below prints "None." rather than a number.
                    if (Significant > 0)
                    {
                        sText += Significant;
                    }
                    else
                    {
                        sText += "None.";
                    }
                    lstLine.Add(sText);
                }
                // The same suffix goes on both the value and the error description, since both are
                // divided by the same quantity.
                sStringA += sAppend;
                sStringB += sAppend;
            }
            m_arrLines.Add(sStringA);
            m_arrLines.Add(sStringB);

            // 3列目
            sStringA = "# SE = Standard error.";
            m_arrLines.Add(sStringA);

            // 4列目
            if (SubtractDark == true)
            {
                // Defines the Delta that the third-column line refers to when dark subtraction is
                // on.
                sStringA = "# Delta = I(ORG) - I(Dark)";
                m_arrLines.Add(sStringA);
            }

            // 規格化する場合の情報
            if (Normlize == true && UseFactor == false)
            {
                // ダーク値を使い出力
                if (SubtractDark == true || UseDarkCount == true)
                {
                    // The dark file list is printed only when normalizing by channels, dark data
                    // is used, and SetDarkFile gave a non-empty list. It opens with a count text
                    // from getFileNumStr, then writes one "# - " line per file.
                    if (m_arrDarkFile != null && m_arrDarkFile.Length > 0)
                    {
                        string sFile = clsCommonUtil.getFileNumStr(m_arrDarkFile.Length);
                        sStringA = "# Dark File: " + sFile;
                        m_arrLines.Add(sStringA);

                        for (int iCount = 0; iCount < m_arrDarkFile.Length; iCount++)
                        {
                            sStringA = "# - " + m_arrDarkFile[iCount];
                            m_arrLines.Add(sStringA);
                        }
                    }
                }
            }
            // Normalization details gathered above are appended here, after the dark file list.
            if (lstLine.Count > 0)
            {
                m_arrLines.AddRange(lstLine.ToArray());
                lstLine.Clear();
            }

            // The "##" pair brackets the image header block even when no header lines were set.
            m_arrLines.Add("##");
            // ヘッダー情報を追加
            if (m_arrImgHeader != null)
            {
                m_arrLines.AddRange(m_arrImgHeader);
            }
            m_arrLines.Add("##");

            // m_cData must have been set by SetData; the count line tells a reader how many rows
            // follow.
            int iDataCount = m_cData.GetAggrCnt();
            sStringA = "# Number of DATA: " + iDataCount.ToString();
            m_arrLines.Add(sStringA);

            for (int i = 0; i < iDataCount; i++)
            {
                clsAggregateData cRef = (clsAggregateData)m_cData.GetAggrData(i);
                sLine = "";
                sStringA = "";
                // Converts the aggregate's Distance with the pixel product and a factor of 10^7
                // before the output-type conversion. For example, Distance 100, PixWidth 0.000172
                // and PixPitch 1 give 100 × 0.000172 × 10^7 = 172000.
                double dVal =cRef.Distance * (PixWidth * PixPitch) * Math.Pow(10, 7);
                double dR = clsSettingUtil.getOutputTypeValueToR(OutputType, dVal, Distance, Wavelength);
                // Truncates to 17 decimal places toward zero through RoundDigit before formatting.
                dR = RoundDigit(dR, 17);
                sStringA = dR.ToString();
                string sStringC = "";
                string sStringD = "";
                string sStringE = "";
                // Debug rows add three columns: Total, Count, and the sum of Dead and Invalid.
                if (m_bDebug == true)
                {
                    double dTotal = cRef.Total;
                    sStringE = "\t" + dTotal.ToString() + "\t" + cRef.Count.ToString() + "\t" + (cRef.Dead + cRef.Invalid).ToString();
                }
                // An Average or StdDev that fails checkDoubleValueEnable is written as an empty
                // field. The surrounding tabs stay, so every row keeps the same column positions.
                if (clsCommonUtil.checkDoubleValueEnable(cRef.Average) == true)
                {
                    double dAverage = (double)cRef.Average;
                    sStringC = dAverage.ToString();
                }

                // 常にStdDevを出力する
                if (clsCommonUtil.checkDoubleValueEnable(cRef.StdDev) == true)
                {
                    double dStdDev = (double)cRef.StdDev;
                    sStringD = dStdDev.ToString();
                }
                sLine = sStringA + "\t" + sStringC + "\t" + sStringD;
                sLine += sStringE;
                m_arrLines.Add(sLine);
            }
            // The method's result is whatever WriteLines reports for writing the collected lines
            // to the file set by SetOutputFile.
            return WriteLines(m_sOutputFile, m_arrLines.ToArray());
        }
        #endregion
        #region 内部関数
        /// <summary>
        /// 指定桁数で切り捨て
        /// </summary>
        /// <param name="dValue">値</param>
        /// <param name="iDigit">桁数</param>
        /// <returns>切り捨てた値</returns>
        private double RoundDigit(double dValue, int iDigit)
        {
            // Scales by 10^iDigit, truncates toward zero and scales back. RoundDigit(1.239, 2)
            // gives 123.9, then 123, then 1.23, and -1.239 gives -1.23. A negative iDigit
            // truncates to the left of the point: RoundDigit(1234, -2) gives 12.34, then 12, then
            // 1200. iDigit 0 keeps the integer part.
            double dRet = 1.0;

            if (iDigit != 0)
            {
                dRet = System.Math.Pow(10, iDigit);
            }

            return System.Math.Truncate(dValue * dRet) / dRet;
        }
        #endregion
    }
}
