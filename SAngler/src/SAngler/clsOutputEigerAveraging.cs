/*
 * Writes an averaged Eiger image result as a text file of "#" header lines followed by
 * tab-separated data rows. The caller sets the geometry and normalization properties, then calls
 * SetOutputFile, SetData, SetItems and SetImgHeader, with SetChCount and SetDarkItems as needed.
 * SetItems flattens the processing order into "file, datalist, index" entries. OutputData rebuilds
 * the inherited m_arrLines with fixed numeric formats and writes them through WriteLines. The
 * sections are: common header, processed items, channel counts, column descriptions, dark items,
 * normalization details, image header between "##" markers, and one row per aggregate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Eiger画像の付加情報を適宜保存するクラス
    /// </summary>
    public class clsOutputEigerAveraging : clsOutputBase
    {
        #region 定数
        /// <summary>
        /// ファイル拡張子
        /// </summary>
        private const string FileExtension = ".dat";
        #endregion
        #region メンバー変数
        /// <summary>
        /// 処理に使用したファイル
        /// </summary>
        private string[] _Items;
        /// <summary>
        /// 処理に使用したファイル
        /// </summary>
        private string[] _DarkItems;
        /// <summary>
        /// ダーク平均値
        /// </summary>
        private clsCounterCh _cDarkCh;
        /// <summary>
        /// 平均値
        /// </summary>
        private clsCounterCh _cCh;
        /// <summary>
        /// 画像のヘッダー文字列
        /// </summary>
        private string[] m_arrImgHeader;
        /// <summary>
        /// 付加情報出力
        /// </summary>
        private bool _Debug;
        /// <summary>
        /// 出力するデータ
        /// </summary>
        private clsResultData _cData;
        #endregion
        #region プロパティ
        /// <summary>
        /// 中心座標
        /// </summary>
        public PointF Center { get; set; }
        /// <summary>
        /// 検出器のピクセルサイズ
        /// </summary>
        public double PixWidth { get; set; }
        /// <summary>
        /// 検出器/ビニングのピクセルサイズ
        /// </summary>
        public double PixPitch { get; set; }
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
        public clsOutputEigerAveraging(emOutputDataType emType, string sApplication, string sVersion, bool bDebug)
            : base(emOutputDataType.ImgAverage, sApplication, sVersion)
        {
            // The base receives ImgAverage whatever emType is; bDebug controls the "#
            // Ch(SubtractDark)" line and the three extra row columns.
            _Debug = bDebug;
            Init();
            return;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputEigerAveraging() { }

        /// <summary>
        /// メンバー変数を初期化する
        /// </summary>
        private void Init()
        {
            // PixPitch and NormalizeFactor default to 1, so a product with them is unchanged; the
            // other numbers default to 0 and the strings to "".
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
            // Drops any extension from sFile and passes the bare name with ".dat" to the base
            // three-argument overload.
            string sName = clsCommonUtil.getFileNameWithoutExtension(sFile);
            SetOutputFile(sDir, sName, FileExtension);
            return;
        }
        /// <summary>
        /// 出力するデータを設定する
        /// </summary>
        /// <param name="cResult"></param>
        public void SetData(clsResultData cResult)
        {
            // Stores the reference as given; OutputData needs it non-null when it reads
            // GetAggrCnt.
            _cData = null;
            if (cResult != null)
            {
                _cData = cResult;
            }
            return;
        }
        /// <summary>
        /// 出力する処理ファイルを設定する
        /// </summary>
        /// <param name="stItem"></param>
        public void SetItems(stMainOrder stItem)
        {
            // Flattens every file, datalist and index into one "file\tdatalist\tindex" string.
            // File "f1" with datalist "d1" and indexes 0 and 1 gives "f1\td1\t0" and "f1\td1\t1".
            // With no files, _Items stays null and OutputData prints no "# Item:" lines.
            _Items = null;
            List<string> lItem = new List<string>();
            string sFile = "";
            string sDataList = "";

            _Items = null;
            if (stItem.Files != null && stItem.Files.Length > 0)
            {
                for (int i = 0; i < stItem.Files.Length; i++)
                {
                    sFile = stItem.Files[i].File;
                    for (int j = 0; j < stItem.Files[i].Datalists.Length; j++)
                    {
                        sDataList = stItem.Files[i].Datalists[j].Datalist;
                        for (int k = 0; k < stItem.Files[i].Datalists[j].Indexes.Length; k++)
                        {
                            string sItem = string.Format("{0}\t{1}\t{2}",
                                sFile, sDataList, stItem.Files[i].Datalists[j].Indexes[k]);
                            lItem.Add(sItem);
                        }
                    }
                }
                _Items = lItem.ToArray();
            }
            return;
        }
        /// <summary>
        /// 出力するダーク処理ファイルを設定する
        /// </summary>
        /// <param name="arrDarkItems"></param>
        public void SetDarkItems(string[] arrDarkItems)
        {
            // Entries are copied as given. OutputData splits each on tabs and reads three fields,
            // so each entry needs the same "file\tdatalist\tindex" form that SetItems builds.
            _DarkItems = null;
            if (arrDarkItems != null)
            {
                _DarkItems = new string[arrDarkItems.Length];
                Array.Copy(arrDarkItems, _DarkItems, arrDarkItems.Length);
            }
            return;
        }
        /// <summary>
        /// 出力するヘッダーを設定する
        /// </summary>
        /// <param name="arrHeader"></param>
        public void SetImgHeader(string[] arrHeader)
        {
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
            // Each argument is copied through the clsCounterCh copy constructor; a null argument
            // leaves the earlier stored value untouched.
            if (cDarkCh != null)
            {
                _cDarkCh = new clsCounterCh(cDarkCh);
            }
            if (cCh != null)
            {
                _cCh = new clsCounterCh(cCh);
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
            // Returns the dark-subtracted value of channel iIndex, or -1 when the index is out of
            // range; _cCh must already be set.
            double dCount = -1;
            if (iIndex >= 0 && iIndex < _cCh.ChCount)
            {
                dCount = _cCh.GetCh(iIndex).dChSubDark;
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
            // The result for an unknown name depends on clsCounterCh.GetCh.
            return _cCh.GetCh(sColName).dChSubDark;
        }
        /// <summary>
        /// データを出力する
        /// </summary>
        public bool OutputData()
        {
            string sStringA = "";
            string sStringB = "";

            // Clearing lets repeated calls produce a fresh file instead of appending to earlier
            // lines.
            m_arrLines.Clear();
            // 共通情報
            string sLine = "";

            m_sDate= clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            sLine = string.Format("# Date: {0}", m_sDate);
            m_arrLines.Add(sLine);
            sLine = string.Format("# {0} Version: {1}", m_sApplication, m_sVersion);
            m_arrLines.Add(sLine);
            sLine = string.Format("# Type: {0}", m_emType);
            m_arrLines.Add(sLine);
            // The custom format "0.00000" always prints five decimals, and "0.0000000" below
            // prints seven.
            sLine = string.Format("# BeamCenter X: {0:0.00000}/ Y: {1:0.00000}", Center.X, Center.Y);
            m_arrLines.Add(sLine);
            sLine = string.Format("# Wavelength: {0:0.00000}", Wavelength);
            m_arrLines.Add(sLine);
            sLine = string.Format("# Camera distance: {0:0.00000}", Distance);
            m_arrLines.Add(sLine);
            sLine = string.Format("# PixPitch: {0:0.0000000} * {1:0.00000}", PixWidth, PixPitch);
            m_arrLines.Add(sLine);
            sLine = string.Format("# Tilts H: {0:0.00000}/ V: {1:0.00000}", Horizontal, Vertical);
            m_arrLines.Add(sLine);

            // A null _Items list is skipped, so output still succeeds when SetItems found no
            // files.
            if (_Items != null)
            {
                for (int i = 0; i < _Items.Length; i++)
                {
                    sLine = string.Format("# Item: {0}", _Items[i]);
                    m_arrLines.Add(sLine);
                }
            }
            sLine = string.Format("# Unit: {0}", ProcessUnit);
            m_arrLines.Add(sLine);
            // Both null and empty counter file names are skipped.
            if (CounterFile != null && CounterFile.Length > 0)
            {
                sLine = string.Format("# Counter file: {0}", CounterFile);
                m_arrLines.Add(sLine);
            }
            // The channel list is written only with Facility set and normalization by channels,
            // not a fixed factor; _cCh must be set by SetChCount.
            if (Facility != null && Normlize == true && UseFactor == false)
            {
                sStringA = "";
                sStringB = "";
                for (int iChCnt = 0; iChCnt < _cCh.ChCount; iChCnt++)
                {
                    if (iChCnt > 0)
                    {
                        sStringA += "\t";
                        sStringB += "\t";
                    }
                    // For channel "I0" with dCh 1000 and DarkFactor 20, without UseDarkCount the
                    // raw entry is "[I0]1000" and the dark entry is "[I0]980"; with UseDarkCount
                    // the dark entry uses dChSubDark.
                    sStringA += string.Format("[{0}]{1}", _cCh.GetCh(iChCnt).sColName, _cCh.GetCh(iChCnt).dCh);
                    if (UseDarkCount == true)
                    {
                        sStringB += string.Format("[{0}]{1}", _cCh.GetCh(iChCnt).sColName, _cCh.GetCh(iChCnt).dChSubDark);
                    }
                    else
                    {
                        sStringB += string.Format("[{0}]{1}", _cCh.GetCh(iChCnt).sColName, _cCh.GetCh(iChCnt).dCh - DarkFactor);
                    }
                }
                sLine = "# Ch: " + sStringA;
                m_arrLines.Add(sLine);
                if (_Debug == true)
                {
                    sLine = "# Ch(SubtractDark): " + sStringB;
                    m_arrLines.Add(sLine);
                }
            }
            // 列の情報
            m_arrLines.Add("##");

            // 1列目
            sStringA = new clsConfigProcess().getOutputType(OutputType);
            // The description of the first column comes from clsConfigProcess.getOutputType for
            // OutputType.
            sLine = string.Format("# 1st. Column: {0}", sStringA);
            m_arrLines.Add(sLine);

            // 2列目
            sStringA = "# 2nd. Column: I(export) = ";
            // The value and error description lines get the same divisor suffix later, so they are
            // built side by side.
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

            // Normalization details collect here and are written after the dark item list.
            List<string> lstLine = new List<string>();
            lstLine.Clear();
            string sText = "";
            if (Normlize == true)
            {
                string sAppend = "";
                if (UseFactor == true)
                {
                    // With a fixed factor, Multiplier alone is shown as the divisor and recorded
                    // in a "# Factor:" line.
                    sAppend = " / " + Multiplier.ToString(clsCommonUtil.getFormatToString(7));
                    sText = "# Factor: " + Multiplier.ToString(clsCommonUtil.getFormatToString(7));
                    lstLine.Add(sText);
                    sText = "";
                }
                else
                {
                    // For NormColName "I0", DarkFactor 20, SampleThickness 0.1 and Multiplier 2
                    // the suffix reads " / [( [I0] - 20 ) * 0.1… * 2…]".
                    sAppend = " / [( [" + NormColName + "] - " + DarkFactor + " ) * ";
                    sAppend += SampleThickness.ToString(clsCommonUtil.getFormatToString(7)) + " * " + Multiplier.ToString(clsCommonUtil.getFormatToString(7)) + "]";

                    // Dark channel values are listed only when dark counts are used and a dark set
                    // was stored.
                    if (UseDarkCount == true && _cDarkCh != null)
                    {
                        string Line = "";
                        for (int i = 0; i < _cDarkCh.ChCount; i++)
                        {
                            if (i > 0)
                            {
                                Line += "\t";
                            }
                            Line += "[" + _cDarkCh.GetCh(i).sColName + "]" + _cDarkCh.GetCh(i).dCh;
                        }
                        sLine = "# DarkCh: " + Line;
                        lstLine.Add(sLine);
                    }
                    sText = string.Format("# DarkCounts(Average): {0}", DarkFactor);
                    lstLine.Add(sText);

                    sText = string.Format("# SampleThickness[cm]: {0:0.0000000}", SampleThickness);
                    lstLine.Add(sText);

                    sText = string.Format("# Multiplier: {0:0.0000000}", Multiplier);
                    lstLine.Add(sText);

                    // A Significant of zero or below is shown as "None.".
                    sText = "# Threshold: ";
                    if (Significant > 0)
                    {
                        sText += string.Format("{0}", Significant);
                    }
                    else
                    {
                        sText += "None.";
                    }
                    lstLine.Add(sText);
                }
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
                sStringA = "# Delta = I(ORG) - I(Dark)";
                m_arrLines.Add(sStringA);
            }

            // 規格化する場合の情報
            if (Normlize == true && UseFactor == false)
            {
                // ダーク値を使い出力
                if (SubtractDark == true || UseDarkCount == true)
                {
                    // Dark items are listed only while normalizing by channels with dark data in
                    // use. The count line adds "s" above one, so 1 gives "1 item" and 3 gives "3
                    // items".
                    if (_DarkItems != null)
                    {
                        sStringA = string.Format("# Dark item: {0} item", _DarkItems.Length);
                        if (_DarkItems.Length > 1)
                        {
                            sStringA += "s";
                        }
                        m_arrLines.Add(sStringA);

                        for (int i = 0; i < _DarkItems.Length; i++)
                        {
                            // Each entry must split into at least three tab-separated fields.
                            // "f1\td1\t0" prints as "# Dark Item: f1(d1) [0]".
                            string[] Item = _DarkItems[i].Split('\t');
                            sStringA = string.Format("# Dark Item: {0}({1}) [{2}]", Item[0], Item[1], Item[2]);
                            m_arrLines.Add(sStringA);
                        }
                    }
                }
            }
            // The collected normalization details land after the dark items and before the image
            // header.
            if (lstLine.Count > 0)
            {
                m_arrLines.AddRange(lstLine.ToArray());
                lstLine.Clear();
            }

            // The "##" pair surrounds the image header lines, or nothing when none were set.
            m_arrLines.Add("##");
            // ヘッダー情報を追加
            if (m_arrImgHeader != null)
            {
                m_arrLines.AddRange(m_arrImgHeader);
            }
            m_arrLines.Add("##");

            // _cData must be set by SetData; the count line precedes exactly that many rows.
            int iDataCount = _cData.GetAggrCnt();
            sStringA = "# Number of DATA: " + iDataCount.ToString();
            m_arrLines.Add(sStringA);

            for (int i = 0; i < iDataCount; i++)
            {
                clsAggregateData cRef = (clsAggregateData)_cData.GetAggrData(i);
                sLine = "";
                sStringA = "";
                // Scales the aggregate's Distance by PixWidth × PixPitch × 10^7. Distance 100 with
                // PixWidth 0.000172 and PixPitch 1 gives 172000, which getOutputTypeValueToR then
                // converts using the camera distance and wavelength.
                double dVal = cRef.Distance * (PixWidth * PixPitch) * Math.Pow(10, 7);
                double dR = clsSettingUtil.getOutputTypeValueToR(OutputType, dVal, Distance, Wavelength);
                // Truncates toward zero at 17 decimal places before formatting.
                dR = RoundDigit(dR, 17);
                sStringA = dR.ToString();
                string sStringC = "";
                string sStringD = "";
                string sStringE = "";
                double dAverage = 0;
                double dStdDev = 0;
                // Debug rows carry Total, Count, and Dead plus Invalid as three extra columns.
                if (_Debug == true)
                {
                    double dTotal = cRef.Total;
                    sStringE = "\t" + dTotal.ToString() + "\t" + cRef.Count.ToString() + "\t" + (cRef.Dead + cRef.Invalid).ToString();
                }
                // Values failing checkDoubleValueEnable are written as empty fields, and the tabs
                // are kept so column positions do not shift.
                if (clsCommonUtil.checkDoubleValueEnable(cRef.Average) == true)
                {
                    dAverage = (double)cRef.Average;
                    sStringC = dAverage.ToString();
                }

                // 常にStdDevを出力する
                if (clsCommonUtil.checkDoubleValueEnable(cRef.StdDev) == true)
                {
                    dStdDev = (double)cRef.StdDev;
                    sStringD = dStdDev.ToString();
                }
                sLine = sStringA + "\t" + sStringC + "\t" + sStringD;
                sLine += sStringE;
                m_arrLines.Add(sLine);
            }
            // Returns whatever WriteLines reports for writing to the file chosen by SetOutputFile.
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
            // Multiplies by 10^iDigit, truncates toward zero and divides back. RoundDigit(1.239,
            // 2) gives 1.23 and RoundDigit(-1.239, 2) gives -1.23. A negative iDigit cuts whole
            // digits, so RoundDigit(1234, -2) gives 1200.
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
