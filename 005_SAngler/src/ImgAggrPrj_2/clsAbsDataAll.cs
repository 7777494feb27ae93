using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ImgAggrPrj_2
{
    public class clsAbsDataAll
    {
        private clsCommon CLS_COMMON = new clsCommon();
        private const string OUTPUT_SPLIT = "\t";

        private string m_sDate = "";
        private string m_sErrMsg = "";
        private clsAbsDataInfo[] m_cAbsData = new clsAbsDataInfo[4];
        public clsImgAggrPrj.clsDatFile cCellFile;
        public clsImgAggrPrj.clsDatFile cWaterFile;
        public clsImgAggrPrj.clsDatFile cOutputFile;
        public clsRangePlotData cRange;

        #region プロパティ
        public string SPLIT
        {
            get { return OUTPUT_SPLIT; }
        }
        public string Date
        {
            get { return m_sDate; }
            set { m_sDate = value; }
        }
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }
        public clsAbsDataInfo DarkData
        {
            // The getter and setter both clone, so callers never hold a reference to the stored
            // entry and cannot change it in place.
            get { return m_cAbsData[0].Clone(); }
            set { m_cAbsData[0] = value.Clone(); }
        }
        public clsAbsDataInfo AirData
        {
            get { return m_cAbsData[1].Clone(); }
            set { m_cAbsData[1] = value.Clone(); }
        }
        public clsAbsDataInfo CellData
        {
            get { return m_cAbsData[2].Clone(); }
            set { m_cAbsData[2] = value.Clone(); }
        }
        public clsAbsDataInfo WaterData
        {
            get { return m_cAbsData[3].Clone(); }
            set { m_cAbsData[3] = value.Clone(); }
        }
        /// <summary>
        /// Airの実效カウント値（dark分を差し引いたカウント値）
        /// </summary>
        public double AirCount
        {
            // These are dark-corrected counts: each category's average minus the dark average.
            get { return m_cAbsData[1].Average - m_cAbsData[0].Average; }
        }
        /// <summary>
        /// Cellの実效カウント値（dark分を差し引いたカウント値）
        /// </summary>
        public double CellCount
        {
            get { return m_cAbsData[2].Average - m_cAbsData[0].Average; }
        }
        /// <summary>
        /// Waterの実效カウント値（dark分を差し引いたカウント値）
        /// </summary>
        public double WaterCount
        {
            get { return m_cAbsData[3].Average - m_cAbsData[0].Average; }
        }
        public int Count
        {
            get { return m_cAbsData.Length; }
        }
        #endregion

        public clsAbsDataAll()
        {
            // Slots 0 to 3 get ids "01" to "04" and the categories Dark, Air, Cell and Water.
            // Every other method maps a category to its index as the enum value minus 1, which
            // relies on this layout.
            for (int i = 0; i < m_cAbsData.Length; ++i)
            {
                string cat = CLS_COMMON.getDisitNumPadding((i + 1).ToString(), "0", 2);
                emAbsCategory emCat = emAbsCategory.None;
                switch (cat)
                {
                    case "01":
                        emCat = emAbsCategory.Dark;
                        break;
                    case "02":
                        emCat = emAbsCategory.Air;
                        break;
                    case "03":
                        emCat = emAbsCategory.Cell;
                        break;
                    case "04":
                        emCat = emAbsCategory.Water;
                        break;
                    default:
                        break;
                }

                m_cAbsData[i] = new clsAbsDataInfo();
                m_cAbsData[i].Id = cat;
                m_cAbsData[i].Category = emCat;
                m_cAbsData[i].Average = 0.0;
            }
        }
        ~clsAbsDataAll()
        {
            m_cAbsData = null;
            CLS_COMMON = null;
            GC.Collect();
        }

        /// <summary>
        /// 測定対象の画像ファイル情報が存在チェック
        /// </summary>
        /// <param name="emCat">測定対象番号</param>
        /// <returns>存在の有無</returns>
        public bool chkEntryImgFile(emAbsCategory emCat)
        {
            bool bRet = false;

            // The index is the enum value minus 1. A category outside Dark to Water falls outside
            // the four slots and makes the array access throw.
            int nIdx = (int)emCat - 1;
            if((m_cAbsData[nIdx] != null) && (m_cAbsData[nIdx].FilePath != null) && (m_cAbsData[nIdx].FilePath.Length > 0))
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// 吸光度の測定対象情報の初期化
        /// </summary>
        public void initAbsData(emAbsCategory emCat)
        {
            int nIdx = (int)emCat - 1;
            // This rebuilds a single slot with the same id and category it got from the
            // constructor, discarding its file list.
            string cat = CLS_COMMON.getDisitNumPadding(((int)emCat).ToString(), "0", 2);
            m_cAbsData[nIdx] = new clsAbsDataInfo();
            m_cAbsData[nIdx].Id = cat;
            m_cAbsData[nIdx].Category = emCat;
            m_cAbsData[nIdx].Average = 0.0;
        }
        /// <summary>
        /// 吸光度情報から指定カテゴリの情報を取得する
        /// </summary>
        /// <param name="emCat">取得するカテゴリ</param>
        /// <returns>指定カテゴリの吸光度情報</returns>
        public clsAbsDataInfo getCategoryAbsData(emAbsCategory emCat)
        {
            clsAbsDataInfo cRetAbsData = null;
            cRetAbsData = m_cAbsData[(int)emCat - 1].Clone();
            return cRetAbsData;
        }
        public void setFilePath(emAbsCategory emCat, string[] arrFilePath)
        {
            int nIndex = (int)emCat - 1;
            m_cAbsData[nIndex].setFilePath(arrFilePath);
        }
        public void setAverage(emAbsCategory emCat, double dAverage)
        {
            int nIndex = (int)emCat - 1;
            m_cAbsData[nIndex].Average = dAverage;
        }

        /// <summary>
        /// 吸光度を差し引く
        /// </summary>
        public bool subtractAbs()
        {
            bool bRet = true;

            try
            {
                // Water and cell profiles are paired point by point, so both must have the same
                // length. A mismatch returns false without setting ErrMsg.
                if(cWaterFile.arrData.Count != cCellFile.arrData.Count)
                {
                    return false;
                }
                if(cRange == null)
                {
                    // The plot container is created only on first use. An existing one is reused,
                    // so its m_stDataArr must hold at least as many slots as the water file has
                    // rows.
                    cRange = new clsRangePlotData(cWaterFile.arrData.Count);
                }

                // A fresh list is built on every call, so output from an earlier subtraction never
                // leaks into this one.
                cOutputFile.arrData = new List<clsImgAggrPrj.clsDatDataParam>();
                cOutputFile.arrData.Clear();

                double dCell = 0.0;
                double dCellSigma = 0.0;
                double dWater = 0.0;
                double dWaterSigma = 0.0;
                double dMinus = 0.0;
                double dMinusSigma = 0.0;
                double dWaterAirAbsRatio = double.NaN;
                double dCellAirAbsRatio = double.NaN;

                // When both the water count and the air count are zero, the ratio would be 0/0 =
                // NaN. The ratio is forced to 1.0 instead, which leaves the water profile
                // unscaled.
                if((WaterCount == 0.0) && (AirCount == 0.0))
                {
                    dWaterAirAbsRatio = 1.0;
                }
                else
                {
                    // This ratio is the dark-corrected water count relative to air. Example: dark
                    // 100, air 1000, water 550 gives (550-100)/(1000-100) = 0.5.
                    dWaterAirAbsRatio = WaterCount / AirCount;
                }
                // This uses the same 0/0 rule as the water ratio, applied to the cell count.
                if((CellCount == 0.0) && (AirCount == 0.0))
                {
                    dCellAirAbsRatio = 1.0;
                }
                else
                {
                    dCellAirAbsRatio = CellCount / AirCount;
                }

                for (int i = 0; i < cWaterFile.arrData.Count; ++i )
                {
                    //各データ格納
                    cRange.m_stDataArr[i] = new stPlotParam();
                    cRange.m_stDataArr[i].dX = cWaterFile.arrData[i].dCol1;
                    cRange.m_stDataArr[i].dXsq = Math.Pow(cRange.m_stDataArr[i].dX, 2);

                    // Dividing by the ratio normalises the profile to air. With a ratio of 0.5, a
                    // reading of 200 becomes 400.
                    dWater = cWaterFile.arrData[i].dCol2 / dWaterAirAbsRatio; //この部分の定義は、I(Water) -　I(Dark) /　I(Air) - I(Dark) と同じ
                    // The sigma is scaled by the same ratio as its value, so the relative error is
                    // unchanged.
                    dWaterSigma = cWaterFile.arrData[i].dCol3 / dWaterAirAbsRatio;
                    // The sigma is squared here so the two variances can be added below.
                    dWaterSigma = Math.Pow(dWaterSigma, 2);

                    dCell = cCellFile.arrData[i].dCol2 / dCellAirAbsRatio; //この部分の定義は、I(Cell) -　I(Dark) /　I(Air) - I(Dark) と同じ
                    dCellSigma = cCellFile.arrData[i].dCol3 / dCellAirAbsRatio;
                    dCellSigma = Math.Pow(dCellSigma, 2);

                    dMinus = dWater - dCell;
                    // The sigmas are combined in quadrature as the square root of the summed
                    // variances. Example: 3 and 4 give 5.
                    dMinusSigma = Math.Sqrt(dWaterSigma + dCellSigma);

                    cRange.m_stDataArr[i].dY = dMinus;
                    cRange.m_stDataArr[i].dSigmaY = dMinusSigma;

                    //Logの差し引き値
                    double dTmpLog = double.NaN;
                    // The log is taken only for positive differences. Zero or negative values are
                    // stored as NaN.
                    if(cRange.m_stDataArr[i].dY > 0)
                    {
                        dTmpLog = Math.Log10(cRange.m_stDataArr[i].dY);
                    }
                    cRange.m_stDataArr[i].dYlog = dTmpLog;

                    clsImgAggrPrj.clsDatDataParam cOut = new clsImgAggrPrj.clsDatDataParam();
                    cOut.dCol1 = cRange.m_stDataArr[i].dX;
                    cOut.dCol2 = cRange.m_stDataArr[i].dY;
                    cOut.dCol3 = cRange.m_stDataArr[i].dSigmaY;
                    cOutputFile.arrData.Add(cOut);
                }
            }
            catch(Exception e)
            {
                // Any exception ends the subtraction. Its message is kept in ErrMsg and false is
                // returned, and the output list may be partly filled.
                m_sErrMsg = e.Message;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 吸光度情報のファイルを出力する
        /// </summary>
        /// <param name="date">基本情報</param>
        public bool outputAbsSubtractData(string date)
        {
            bool bRet = false;
            StreamWriter cWrite = null;
            try
            {
                string outputStr = "";
                string outputFilePath = cOutputFile.sFileName;

                // The file is overwritten, not appended to, and is written in Shift_JIS encoding.
                cWrite = new StreamWriter(outputFilePath, false, System.Text.Encoding.GetEncoding("shift_jis"));
                cWrite.WriteLine("# Date: " + date);
                cWrite.WriteLine("# Type: AbsSubtract");
                cWrite.WriteLine("# X axis OutputType: " + cOutputFile.sOutputType);
                cWrite.WriteLine("# CellFile: " + cCellFile.sFileName);
                cWrite.WriteLine("# WaterFile: " + cWaterFile.sFileName);
                cWrite.WriteLine("");
                cWrite.WriteLine("# 1st. Column: " + cOutputFile.sOutputType);
                cWrite.WriteLine("# 2st. Column: I(export)");
                cWrite.WriteLine("# 3st. Column: SigmaI(export)");
                // The four averages are written so the normalisation stated in the header can be
                // rechecked from the file alone.
                cWrite.WriteLine("# a[Dark]: " + DarkData.Average.ToString());
                cWrite.WriteLine("# b[Air]: " + AirData.Average.ToString());
                cWrite.WriteLine("# c[Cell]: " + CellData.Average.ToString());
                cWrite.WriteLine("# d[Water]: " + WaterData.Average.ToString());

                // The formula text mirrors the arithmetic in subtractAbs, so it has to be edited
                // together with that method.
                outputStr = "# I(export) = "
                          + "(I_water / ((d - a) / (b - a))) - "
                          + "(I_cell / ((c - a) / (b - a)))";
                cWrite.WriteLine(outputStr);
                outputStr = "# SigmaI(export) = ( ( SigmaI_water / ((d - a) / (b - a)) )^2 "
                          + "+ ( SigmaI_cell / ((c - a) / (b - a)) )^2 )^(1/2)";
                cWrite.WriteLine(outputStr);
                cWrite.WriteLine("");

                for (int i = 0; i < cOutputFile.arrData.Count; ++i)
                {
                    clsImgAggrPrj.clsDatDataParam data = cOutputFile.arrData[i];
                    // Numbers are formatted with the current culture, so the decimal separator
                    // follows the machine's locale.
                    outputStr = data.dCol1.ToString() + SPLIT;
                    outputStr += data.dCol2.ToString() + SPLIT;
                    outputStr += data.dCol3.ToString();
                    cWrite.WriteLine(outputStr);
                }
                bRet = true;
            }
            catch(Exception e)
            {
                m_sErrMsg = e.Message;
            }
            finally
            {
                // The writer is closed even when writing fails partway, so the file handle is
                // released.
                if(cWrite != null)
                {
                    cWrite.Close();
                    cWrite.Dispose();
                    cWrite = null;
                }
            }
            return bRet;
        }
    }
    /// <summary>
    /// 吸光度計算時に必要な情報をインスタンスと
    /// </summary>
    public class clsAbsDataInfo : ICloneable
    {
        private const string DEF_STR = "---";

        private string m_sId = "";
        private emAbsCategory m_emCategory;
        /// <summary>
        /// Average starts as NaN. clsAbsDataAll sets it to 0.0 for every slot it creates.
        /// </summary>
        private double m_dAverage = double.NaN;
        private string[] m_arrFilePath;

        #region プロパティ
        public emAbsCategory Category
        {
            get { return m_emCategory; }
            set { m_emCategory = value; }
        }
        public string Id
        {
            get { return m_sId; }
            set { m_sId = value; }
        }
        public double Average
        {
            get { return m_dAverage; }
            set { m_dAverage = value; }
        }
        public string[] FilePath
        {
            get { return m_arrFilePath; }
        }
        #endregion
        #region クローン

        /// <summary>
        /// クローン作成
        /// </summary>
        /// <returns>クローンインスタンス</returns>
        public clsAbsDataInfo Clone()
        {
            clsAbsDataInfo cRetClone = new clsAbsDataInfo();
            cRetClone.m_sId = this.m_sId;
            cRetClone.m_emCategory = this.m_emCategory;
            cRetClone.m_dAverage = this.m_dAverage;
            if(this.m_arrFilePath != null)
            {
                // The file list is copied through setFilePath, so the clone does not share the
                // array with the original.
                cRetClone.setFilePath(this.m_arrFilePath);
            }
            return cRetClone;
        }
        /// <summary>
        /// クローン作成
        /// </summary>
        /// <returns>クローンインスタンス</returns>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        #endregion

        public clsAbsDataInfo()
        {
        }
        ~clsAbsDataInfo()
        {
            if(m_arrFilePath != null)
            {
                m_arrFilePath = null;
            }
        }

        /// <summary>
        /// 取得ファイル名をセットする
        /// </summary>
        /// <param name="arrFile">取得ファイル名</param>
        public void setFilePath(string[] arrFile)
        {
            // The incoming array is copied, so later changes by the caller do not alter the stored
            // paths.
            m_arrFilePath = new string[arrFile.Length];
            Array.Copy(arrFile, m_arrFilePath, arrFile.Length);
        }

        /// <summary>
        /// 取得対象の画像ファイル数を取得する
        /// </summary>
        /// <returns>ファイル数</returns>
        public int countFile()
        {
            int nRetVal = 0;
            if(m_arrFilePath != null)
            {
                nRetVal = m_arrFilePath.Length;
            }
            return nRetVal;
        }
        /// <summary>
        /// カテゴリ番号を文字列で取得する
        /// </summary>
        /// <param name="bLower">小文字の文字列で取得するか（true:小文字の取得,false:大文字で取得）</param>
        /// <returns>カテゴリ名（文字列）</returns>
        public string getCategoryStr(bool bLower = false)
        {
            // Any category other than the four measurement categories returns "---".
            string sRetVal = DEF_STR;
            switch (m_emCategory)
            {
                case emAbsCategory.Dark:
                case emAbsCategory.Air:
                case emAbsCategory.Cell:
                case emAbsCategory.Water:
                    sRetVal = m_emCategory.ToString();
                    if(bLower)
                    {
                        sRetVal = sRetVal.ToLower();
                    }
                    break;
                default:
                    //何もしない
                    break;
            }
            return sRetVal;
        }
        /// <summary>
        /// カテゴリ内ID番号をアルファベットに置き換えて文字列で取得する
        /// </summary>
        /// <param name="bLower">小文字の文字列で取得するか（true:小文字の取得,false:大文字で取得）</param>
        /// <returns>ID番号のアルファベット表現</returns>
        public string getIdAlphabetStr(bool bLower = false)
        {
            string sRetVal = DEF_STR;
            // An empty id or one that does not parse as a number returns "---".
            if(m_sId.Length <= 0)
            {
                return sRetVal;
            }
            int nIdNum;
            if(!int.TryParse(m_sId, out nIdNum))
            {
                return sRetVal;
            }
            // Ids map 1 to A through 26 to Z, with the modulus moved from 0 to 26 so that
            // multiples of 26 give Z. Higher ids get the count of completed 26-blocks as a numeric
            // prefix: 27 becomes "1A" and 52 becomes "1Z".
            int mod = nIdNum % 26;
            if(mod == 0)
            {
                mod = 26;
            }
            // Adding 64 turns 1 to 26 into the character codes of 'A' to 'Z'.
            sRetVal = ((char)(mod + 64)).ToString();
            if(nIdNum != mod)
            {
                sRetVal = ((nIdNum - mod) / 26).ToString() + sRetVal;
            }
            if(bLower)
            {
                sRetVal = sRetVal.ToLower();
            }
            else
            {
                sRetVal = sRetVal.ToUpper();
            }
            return sRetVal;
        }
    }
}
