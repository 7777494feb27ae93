/*
 * Writes a short summary file with the extension ".abs" that records how a conversion factor was
 * obtained from a data file. The summary holds the source file, the Q range used, the factor
 * itself, and the relation between the result value and the coefficient that produced it. Callers
 * set DataFile, RangeQ, ConversionFactor, Value and Factor, plus ScaleRange and ScaleSetting for
 * an Air type. They then choose the path with SetOutputFile and call OutputData, which rebuilds
 * the inherited line list and passes it to WriteLines. The type given to the constructor decides
 * whether the GC scale lines appear and whether the formula line divides or multiplies.
 */
using System;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Absデータ結果取得クラス
    /// </summary>
    public class clsOutputAbsResult : clsOutputBase
    {
        /// <summary>ファイル</summary>
        private const string FILE_EXTENSION = ".abs";

        /// <summary>被積分値種類</summary>
        private emAbsBaseType m_emAbsType;
        /// <summary>換算係数</summary>
        private double m_dConversionFactor = 0d;

        /// <summary>結果値</summary>
        private double m_dValue = 0d;
        /// <summary>係数</summary>
        private double m_dFactor = 0d;

        /// <summary>合わせ種別[GC]</summary>
        private emAbsGcFit m_emSetting;

        /// <summary>被積分値ファイル</summary>
        private string m_sDataFile = "";

        /// <summary>被積分値ファイル</summary>
        public string DataFile
        {
            get { return m_sDataFile; }
            set { m_sDataFile = value; }
        }

        /// <summary>Q範囲</summary>
        private clsDblRange m_cRangeQ = new clsDblRange(double.NaN, double.NaN);
        /// <summary>Q範囲</summary>
        public clsDblRange RangeQ
        {
            // RangeQ starts with NaN at both ends; if it is never set, the Q Range line prints
            // those NaN values.
            get { return m_cRangeQ; }
            set { m_cRangeQ = value; }
        }

        /// <summary>合わせ用のGCスケールピーク範囲</summary>
        private clsDblRange m_cScareRange = new clsDblRange(double.NaN, double.NaN);
        /// <summary>合わせ用のGCスケールピーク範囲</summary>
        public clsDblRange ScaleRange
        {
            // Read only for an Air type; for a Cell type this range is never printed.
            get { return m_cScareRange; }
            set { m_cScareRange = value; }
        }

        /// <summary>換算係数</summary>
        public double ConversionFactor
        {
            get { return m_dConversionFactor; }
            set { m_dConversionFactor = value; }
        }

        /// <summary>結果値</summary>
        public double Value
        {
            get { return m_dValue; }
            set { m_dValue = value; }
        }

        /// <summary>係数</summary>
        public double Factor
        {
            get { return m_dFactor; }
            set { m_dFactor = value; }
        }


        /// <summary>合わせ種別[GC]</summary>
        public emAbsGcFit ScaleSetting
        {
            get { return m_emSetting; }
            set { m_emSetting = value; }
        }


        /// <summary>
        /// 被積分値データ取得クラス
        /// </summary>
        /// <param name="emAbsType">被積分値種類</param>
        /// <param name="sApplication">アプリケーション名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputAbsResult(emAbsBaseType emAbsType, string sApplication, string sVersion)
            : base(emOutputDataType.AbsResult, sApplication, sVersion)
        {
            // The type is fixed for the instance; it selects the formula and the Air-only lines in
            // OutputData.
            m_emAbsType = emAbsType;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputAbsResult()
        {
        }

        /// <summary>
        /// 結果ファイルの設定
        /// </summary>
        /// <param name="sPath">パス</param>
        public void SetOutputFile(string sPath)
        {
            // Splits a full path into a normalized directory and a base name with its extension
            // removed, then appends ".abs"; for example, a path ending in "run1.dat" yields
            // "run1.abs" in the same directory.
            string sDir = clsCommonUtil.getDirectoryName(sPath);
            sDir = clsCommonUtil.chkPathEnd(sDir);
            string sFile = clsCommonUtil.getFileName(sPath);
            sFile = clsCommonUtil.getFileNameWithoutExtension(sFile);

            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        /// <summary>
        /// 結果ファイルの設定
        /// </summary>
        /// <param name="sDir">ディレクトリ</param>
        /// <param name="sFile">ファイル</param>
        public void SetOutputFile(string sDir, string sFile)
        {
            // Unlike the single-path overload, this takes the directory and file name separately
            // and relies on the base method for both clean-ups.
            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        /// <summary>
        /// 結果生成
        /// </summary>
        /// <returns></returns>
        public bool OutputData()
        {
            // dValue1 and dValue2 are reused for both range lines: dValue2 holds the minimum and
            // dValue1 the maximum.
            double dValue1 = 0d;
            double dValue2 = 0d;

            // Clearing first makes each call write a complete file, dropping lines added earlier
            // through SetLine.
            m_arrLines.Clear();
            string sLine = "";

            m_sDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

            sLine = "# Date: " + m_sDate;
            m_arrLines.Add(sLine);
            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);
            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);
            sLine = "# AbsType: " + m_emAbsType.ToString();//被積分値種類
            m_arrLines.Add(sLine);
            sLine = "# File: " + m_sDataFile;//ファイル
            m_arrLines.Add(sLine);

            // Both ends are rounded to 7 decimals with halfway values pushed away from zero, then
            // formatted with the pattern for 7. NaN stays NaN through Math.Round, so unset bounds
            // still print. The minimum comes first, as "# Q Range: min - max".
            dValue2 = m_cRangeQ.Min;
            dValue2 = System.Math.Round(dValue2, 7, MidpointRounding.AwayFromZero);
            dValue1 = m_cRangeQ.Max;
            dValue1 = System.Math.Round(dValue1, 7, MidpointRounding.AwayFromZero);
            sLine = "# Q Range: " +
                dValue2.ToString(clsCommonUtil.getFormatToString(7)) + " - " +
                dValue1.ToString(clsCommonUtil.getFormatToString(7));//Q範囲
            m_arrLines.Add(sLine);

            // The scale peak range is written only for an Air type, using the same rounding and
            // format as the Q range.
            if (m_emAbsType.Equals(emAbsBaseType.Air))//GC時は出力
            {
                dValue2 = m_cScareRange.Min;
                dValue2 = System.Math.Round(dValue2, 7, MidpointRounding.AwayFromZero);
                dValue1 = m_cScareRange.Max;
                dValue1 = System.Math.Round(dValue1, 7, MidpointRounding.AwayFromZero);
                sLine = "# Scale Range: " +
                    dValue2.ToString(clsCommonUtil.getFormatToString(7)) + " - " +
                    dValue1.ToString(clsCommonUtil.getFormatToString(7));//GCスケール
                m_arrLines.Add(sLine);
            }
            // The stored conversion factor is printed as given and is not recomputed from Value
            // and Factor here.
            sLine = "# CF: " + m_dConversionFactor.ToString(clsCommonUtil.getFormatToString(7));//換算係数
            m_arrLines.Add(sLine);

            double dVal1 = 0d;
            double dVal2 = 0d;
            // Both operands are rounded to 7 decimals, but Factor is then formatted with the
            // pattern for 5, while Value uses the pattern for 7.
            dVal1 = m_dValue;
            dVal1 = System.Math.Round(dVal1, 7, MidpointRounding.AwayFromZero);
            dVal2 = m_dFactor;
            dVal2 = System.Math.Round(dVal2, 7, MidpointRounding.AwayFromZero);
            //結果値
            switch (m_emAbsType)
            {
                // For a Cell type the line documents CF = Value / Factor, and for an Air type CF =
                // Value * Factor. For example, Value 8 and Factor 4 correspond to CF 2 under Cell
                // and to CF 32 under Air.
                case emAbsBaseType.Cell:
                    sLine = "# CF = (" +
                        dVal1.ToString(clsCommonUtil.getFormatToString(7)) + " / " +
                        dVal2.ToString(clsCommonUtil.getFormatToString(5)) + ")";
                    break;
                case emAbsBaseType.Air:
                    sLine = "# CF = (" +
                        dVal1.ToString(clsCommonUtil.getFormatToString(7)) + " * " +
                        dVal2.ToString(clsCommonUtil.getFormatToString(5)) + ")";
                    break;
            }
            m_arrLines.Add(sLine);
            // The fit setting is appended after the formula line, and only for an Air type.
            if (m_emAbsType.Equals(emAbsBaseType.Air))//GC時は出力
            {
                //合わせ種類
                sLine = "# ScaleSetting: " + m_emSetting.ToString();
                m_arrLines.Add(sLine);
            }

            // Returns true on a successful write; on failure it returns false and ErrMsg holds the
            // exception message.
            return WriteLines(m_sOutputFile, m_arrLines.ToArray());
        }
    }
}
