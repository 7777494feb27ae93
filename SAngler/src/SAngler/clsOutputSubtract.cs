/*
 * Builds a subtraction result file as a list of text lines and writes it out. The file starts with
 * '#' header lines: sample concentration, creation time, application and version, conversion
 * factor and type, the background and sample file names with their multipliers, and the formula
 * text. One tab-separated line per data row follows. Callers set the path with SetOutputFile, the
 * rows with SetData, each category's file, multiplier and concentration with SetCategoryCondition,
 * and the conversion factor properties, all before OutputData. Any value not set is written as its
 * initial zero or empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAngler
{
    /// <summary>
    /// SUBTRACTカテゴリファイル出力クラス
    /// (Py[compare_saxs_4subtract_3.ipynb])
    /// </summary>
    public class clsOutputSubtract : clsOutputBase
    {
        #region 定数

        //拡張子
        private const string FILE_EXTENSION = "_sub.dat";
        //出力DATクラス名
        private const string SUBTRACT_CLASS = "Subtract_1";

        #endregion

        #region フィールド

        //バックグランド係数
        private double m_dBackgroundMulti = 0.0d;
        //サンプルの関わるファイル
        private string m_sBackgroundFile = "";
        //サンプル係数
        private double m_dSampleMulti = 0.0d;
        //サンプルの関わるファイル
        private string m_sSampleFile = "";
        //サンプル濃度
        private double m_dSampleConc = 0.0d;
        //変換係数
        private double m_dConversionFactor = 0.0d;
        //変換係数タイプ
        private clsImgAggrPrj.emAbsBaseType m_emConversionFactorType;
        //出力Data
        private List<clsDatDataParam> m_arrData = new List<clsDatDataParam>();

        #endregion

        /// <summary>
        /// 変換係数
        /// </summary>
        public double ConversionFactor
        {
            // Backs the CF header line and is the divisor named in the formula text; it stays 0
            // until assigned.
            get { return m_dConversionFactor; }
            set { m_dConversionFactor = value; }
        }

        /// <summary>
        /// 変換係数タイプ
        /// </summary>
        public clsImgAggrPrj.emAbsBaseType ConversionFactorType
        {
            // Only the enum member's name is written, on the CF Type line; if never assigned it
            // holds the enum's default value.
            get { return m_emConversionFactorType; }
            set { m_emConversionFactorType = value; }
        }

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsOutputSubtract(string sApplication, string sVersion)
            : base(emOutputDataType.Subtract, sApplication, sVersion)
        {

        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputSubtract()
        {
        }
        #endregion

        #region 外部ファイル県出力メソッド

        public void SetOutputFile(string sDir, string sFile)
        {
            // Passes the _sub.dat suffix to the base overload; OutputData writes to m_sOutputFile,
            // so this must run before it.
            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        public void SetData(clsDatDataParam[] arrData)
        {
            // Copies the array into a new list, so resizing or reassigning the caller's array
            // later does not change what is written, though the row objects themselves are shared;
            // a null array makes the List constructor throw ArgumentNullException.
            m_arrData = new List<clsDatDataParam>(arrData);
        }

        /// <summary>
        /// 対象ファイル情報設定
        /// </summary>
        /// <param name="emCat"></param>
        /// <param name="sFile"></param>
        /// <param name="dMulti"></param>
        /// <param name="dConc"></param>
        public void SetCategoryCondition(
                                emFileCategory emCat,
                                string sFile,
                                double dMulti,
                                double dConc)
        {
            // Background stores only file and multiplier, so dConc is dropped for it; Sample
            // stores all three. A second call for the same category overwrites the first, and any
            // other category, such as Cell, is ignored here.
            switch (emCat)
            {
                case emFileCategory.Background:
                    m_sBackgroundFile = sFile;
                    m_dBackgroundMulti = dMulti;
                    break;

                case emFileCategory.Sample:
                    m_sSampleFile = sFile;
                    m_dSampleMulti = dMulti;
                    m_dSampleConc = dConc;
                    break;

                default:
                    break;
            }
        }

        public bool OutputData()
        {
            // Cleared first so that calling OutputData twice rebuilds the file instead of
            // appending a second header and duplicate rows.
            m_arrLines.Clear();

            //***************************
            //*ヘッダ情報
            string sLine = "";

            sLine = "# Sample description:";
            m_arrLines.Add(sLine);

            // Header numbers go through getFormatToString(5), while the CF line below uses
            // getFormatToString(7).
            sLine = "# Sample: c= " + m_dSampleConc.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // The timestamp is taken when OutputData runs and kept in m_sDate, so it records when
            // the file was built, not when the data was set.
            m_sDate = clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            sLine = "# Date: " + m_sDate;
            m_arrLines.Add(sLine);

            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);

            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);

            // The fixed tag Subtract_1 marks this header layout; clsOutputSubtract2 writes
            // Subtract_2 in the same position.
            sLine = "# Class: " + SUBTRACT_CLASS;
            m_arrLines.Add(sLine);

            sLine = "# X axis OutputType: " + GetOutputString();
            m_arrLines.Add(sLine);

            // This writer has no Phi or PSV values, so both lines are the fixed text None, where
            // clsOutputSubtract2 writes numbers.
            sLine = "# Phi(Factor): " + "None";
            m_arrLines.Add(sLine);

            sLine = "# PSV: " + "None";
            m_arrLines.Add(sLine);

            sLine = "# CF: " + m_dConversionFactor.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(7));
            m_arrLines.Add(sLine);

            sLine = "# CF Type: " + m_emConversionFactorType.ToString();
            m_arrLines.Add(sLine);

            sLine = "# BackgroundFile: " + m_sBackgroundFile;
            m_arrLines.Add(sLine);

            sLine = "# Background Multi: " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            sLine = "# SampleFile: " + m_sSampleFile;
            m_arrLines.Add(sLine);

            sLine = "# Sample Conc: " + m_dSampleConc.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            sLine = "# Sample Multi: " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            // The formula lines only print the calculation with the current multipliers filled in;
            // with a sample multiplier of 1 and a background multiplier of 0.98, those two
            // formatted numbers appear inside the brackets. Nothing in the data rows is computed
            // from them here.
            sLine = "# I(Output) = (1 / CF) * [{ I(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " }";
            sLine += " - { I(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " }]";
            m_arrLines.Add(sLine);

            sLine = "# dSE(Sample) = [ SE(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ]^2";
            m_arrLines.Add(sLine);

            sLine = "# dSE(Background) = [ SE(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ]^2";
            m_arrLines.Add(sLine);

            sLine = "# SE(Output) = (1 / CF) * [{ dSE(Sample) + dSE(Background) }^(1/2) ]";
            m_arrLines.Add(sLine);

            sLine = "# SE = Standard error.";
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //***************************
            //*Index情報
            sLine = "# Number of DATA: " + m_arrData.Count;
            // With no prior SetData the list is empty, so this reads Number of DATA: 0 and the
            // loop adds no rows.
            m_arrLines.Add(sLine);

            // Each row is Col1, Col2 and Col3 joined by tabs using their default ToString, so row
            // precision is not set by the header formats, and the values go out exactly as passed
            // to SetData.
            for (int i = 0; i < m_arrData.Count; i++)
            {
                sLine = m_arrData[i].Col1.ToString() + "\t";

                //*SUBTRACTはIntensity計算式無し(Out I = I(Sample)となる)
                sLine += m_arrData[i].Col2.ToString() + "\t";

                sLine += m_arrData[i].Col3.ToString();

                m_arrLines.Add(sLine);
            }

            // Whatever WriteLines returns becomes the method's result, so the caller learns of a
            // failed write only through a false return.
            bool bRet = WriteLines(m_sOutputFile, m_arrLines.ToArray());

            return bRet;
        }
        #endregion
    }
}
