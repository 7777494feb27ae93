/*
 * Builds one subtraction result file ending in "_sub.dat": a block of "#" header lines describing
 * the inputs, the formula and the transmittances, followed by tab-separated data rows. The caller
 * picks the output name with SetOutputFile, hands over the rows with SetData, and registers the
 * cell, background and sample files with SetCategoryCondition. OutputData then reads all of this
 * state, together with the transmittance, facility and counter values inherited from the base
 * class, and writes the whole file in one call. Nothing here computes intensities: the header only
 * describes the formula, and the rows are written as given. Any setting not supplied before
 * OutputData keeps its default of zero or an empty string and is printed that way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAngler
{
    /// <summary>
    /// SUBTRACTカテゴリファイル出力クラス(Py[saxs_subtract_ver3_0.ipynb])
    /// (Gc無し)
    /// </summary>
    public class clsOutputSubtract3 : clsOutputCategory
    {
        #region 定数

        //拡張子
        private const string FILE_EXTENSION = "_sub.dat";
        //出力DATクラス名
        private const string SUBTRACT_CLASS = "Subtract_3";

        #endregion

        #region フィールド

        //Cell係数
        private double m_dCellMulti = 0.0d;
        //バックグランド係数
        private double m_dBackgroundMulti = 0.0d;
        //サンプル濃度
        private double m_dSampleConc = 0.0d;
        //サンプル係数
        private double m_dSampleMulti = 0.0d;
        //変換係数
        private double m_dConversionFactor = 0.0d;
        //変換係数タイプ
        private clsImgAggrPrj.emAbsBaseType
                                m_emConversionFactorType = 0;

        //サンプルの関わるファイル
        private string m_sCellFile = "";
        //サンプルの関わるファイル
        private string m_sBackgroundFile = "";
        //サンプルの関わるファイル
        private string m_sSampleFile = "";
        //出力Data
        private List<clsDatDataParam> m_arrData = new List<clsDatDataParam>();

        #endregion

        #region プロパティ

        /// <summary>
        /// 変換係数
        /// </summary>
        public double ConversionFactor
        {
            // CF only appears in the header text and the formula lines. OutputData does not divide
            // the data rows by it.
            get { return m_dConversionFactor; }
            set { m_dConversionFactor = value; }
        }

        /// <summary>
        /// 変換係数タイプ
        /// </summary>
        public clsImgAggrPrj.emAbsBaseType ConversionFactorType
        {
            // Printed through the enum's ToString in the CF Type line. The default of 0 prints the
            // name the enum gives zero, or the digit 0 if it has no such member.
            get { return m_emConversionFactorType; }
            set { m_emConversionFactorType = value; }
        }

        #endregion


        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsOutputSubtract3(string sApplication, string sVersion) 
        : base(emOutputDataType.Subtract, sApplication, sVersion)
        {
            // Transmittances are referenced to Air, as in clsOutputSubtract2.
            m_emTransmittanceStandardCategory = emFileCategory.Air;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputSubtract3()
        {
        }
        #endregion

        #region 外部ファイル県出力メソッド

        /// <summary>
        /// Forwards to the inherited three-argument overload with FILE_EXTENSION fixed, so callers
        /// of this class cannot choose another suffix.
        /// </summary>
        public void SetOutputFile(string sDir, string sFile)
        {
            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        public void SetData(clsDatDataParam[] arrData)
        {
            // Copies the caller's array into a new list. A null array throws here.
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
            // Cell, Background and Sample are stored. Other categories are ignored.
            switch (emCat)
            {
                // A later call for the same category overwrites the earlier file name and
                // multiplier. dConc is dropped for Cell and Background.
                case emFileCategory.Cell:
                    m_sCellFile = sFile;
                    m_dCellMulti = dMulti;
                    break;

                case emFileCategory.Background:
                    m_sBackgroundFile = sFile;
                    m_dBackgroundMulti = dMulti;
                    break;

                // Only this branch sets the concentration, which feeds the "c=" line, the "Sample
                // Conc" line and nothing else.
                case emFileCategory.Sample:
                    m_sSampleFile = sFile;
                    m_dSampleMulti = dMulti;
                    m_dSampleConc = dConc;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// データ出力
        /// </summary>
        /// <returns></returns>
        public bool OutputData()
        {
            // m_arrLines is the inherited line buffer. Clearing it makes each call rebuild the
            // file from scratch rather than append to lines left by an earlier call.
            m_arrLines.Clear();

            //***************************
            //*ヘッダ情報
            string sLine = "";
            // Reused for each block of counter-file lines taken from the base class near the end
            // of the method.
            string[] arrLines = null;

            sLine = "# Sample description:";
            m_arrLines.Add(sLine);

            // Every concentration and multiplier goes through getFormatToString(5). CF is the only
            // value here that uses 7.
            sLine = "# Sample: c= " + m_dSampleConc.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // The date is read when the file is built, and it is kept in m_sDate as well as
            // printed.
            m_sDate = clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            sLine = "# Date: " + m_sDate;
            m_arrLines.Add(sLine);

            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);

            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);

            sLine = "# Class: " + SUBTRACT_CLASS;
            m_arrLines.Add(sLine);

            sLine = "# X axis OutputType: " + GetOutputString();
            m_arrLines.Add(sLine);

            // This variant applies no Phi, so both Phi and PSV are always written as "None".
            sLine = "# Phi(Factor): " + "None";
            m_arrLines.Add(sLine);

            sLine = "# PSV: " + "None";
            m_arrLines.Add(sLine);

            sLine = "# CF: " + m_dConversionFactor.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(7));
            m_arrLines.Add(sLine);

            sLine = "# CF Type: " + m_emConversionFactorType.ToString();
            m_arrLines.Add(sLine);

            bool bCell = false;
            // Cell use is decided only by a non-empty file name. A cell multiplier that is set
            // without a file name is not written.
            if (m_sCellFile.Length > 0)
            {
                bCell = true;
            }

            if (bCell)
            {
                sLine = "# CellFile: " + m_sCellFile;
                m_arrLines.Add(sLine);

                sLine = "# Cell Multi: " + m_dCellMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
                m_arrLines.Add(sLine);
            }

            // Unlike the cell lines, the background and sample lines are written even when their
            // file names are empty.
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

            // Holds the cell term text, or stays empty so that Alpha and Beta end right after
            // their own transmittance division.
            string sBuf = "";

            // The cell term is subtracted from both Alpha and Beta, so it cancels in Alpha - Beta
            // apart from the two transmittance divisions.
            if (bCell)
            {
                sBuf = " - [( I(Cell) * " + m_dCellMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                    + " ) / T_Cell]";
            }

            // With a cell file set, Alpha reads "[( I(Sample) * m ) / T_Sample] - [( I(Cell) * c )
            // / T_Cell]", where m and c are the formatted sample and cell multipliers. Without a
            // cell file it ends after T_Sample].
            sLine = "# Alpha = [( I(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ) / T_Sample]" + sBuf;

            m_arrLines.Add(sLine);

            sLine = "# Beta = [( I(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ) / T_Background]" + sBuf;
            m_arrLines.Add(sLine);

            // Background is subtracted with no Phi factor. This is the formula difference from
            // Subtract_2.
            sLine = "# I(Output) = (1/CF)"
                  + " * [{Alpha} - {Beta}]";
            m_arrLines.Add(sLine);

            // With a cell, the cell error is added in quadrature to both Alpha's and Beta's error.
            // Without one, each is the single scaled term.
            if (bCell)
            {
                // The cell-case line is built in two parts so that the sample and cell terms sit
                // in one square-root expression. For example, scaled terms of 6 and 8 give 10.
                sLine = "# dSE(Alpha) = [{( SE(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                    + " ) ";
                sLine += "/ T_Sample }^2 + {( SE(Cell) * " + m_dCellMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                    + " ) / T_Cell }^2 ]^(1/2)";
            }
            else
            {
                sLine = "# dSE(Alpha) = ( SE(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                      + " ) / T_Sample";
            }

            m_arrLines.Add(sLine);

            if (bCell)
            {
                sLine = "# dSE(Beta) = [{( SE(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                      + " ) ";
                sLine += "/ T_Background }^2 + {( SE(Cell) * " + m_dCellMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                      + " ) / T_Cell }^2 ]^(1/2)";
            }
            else
            {
                sLine = "# dSE(Beta) = ( SE(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                      + " ) / T_Background";
            }

            m_arrLines.Add(sLine);

            // Plain quadrature sum. For example, dSE(Alpha)=3 and dSE(Beta)=4 give 5 before the
            // 1/CF scaling.
            sLine = "# SE(Output) = (1/CF) * [ dSE(Alpha)^2 + dSE(Beta)^2 ]^(1/2)";
            m_arrLines.Add(sLine);

            sLine = "# SE = Standard error.";
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //***************************
            //*透過率情報
            sLine = "# Dark I0: " + _stDark.dI0Average.ToString()
                  + ", I1: " + _stDark.dI1Average.ToString();
            // Dark and Air lines are always written. The _st structures and Transmittance
            // properties are not set anywhere in this class, so their values are whatever the base
            // class holds when OutputData runs.
            m_arrLines.Add(sLine);

            sLine = "# Air I1/I0: " + _stAir.dAverage.ToString();
            m_arrLines.Add(sLine);

            sLine = "# T_air: " + TransmittanceAir.ToString();
            m_arrLines.Add(sLine);

            if (bCell)
            {
                // Cell counts and transmittance appear only with a cell file, matching the cell
                // header lines and the cell terms in the formulas.
                sLine = "# Cell I1/I0: " + _stCell.dAverage.ToString();
                m_arrLines.Add(sLine);

                sLine = "# T_cell: " + TransmittanceCell.ToString();
                m_arrLines.Add(sLine);
            }

            // Background lines are always written, whether or not a background file name was set.
            sLine = "# Background I1/I0: " + _stBack.dAverage.ToString();
            m_arrLines.Add(sLine);

            sLine = "# T_background: " + TransmittanceBackground.ToString();
            m_arrLines.Add(sLine);

            // The sample transmittance is written unconditionally here from _stSample, whereas
            // Subtract_2 first checks that a sample result exists.
            sLine = "# Sample I1/I0: " + _stSample.dAverage.ToString();
            m_arrLines.Add(sLine);

            sLine = "# T_sample: " + TransmittanceSample.ToString();
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //*Facility
            sLine = "# Facility: " + m_sFacility;
            m_arrLines.Add(sLine);

            // m_sCol0 and m_sCol1 are printed as the counter names for I0 and I1.
            sLine = "# I0 cnt: " + m_sCol0 + ", I1 cnt: " + m_sCol1;
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //*各ファイルの情報
            arrLines = GetOutputCounterFileInfo(emFileCategory.Dark, 0);
            m_arrLines.AddRange(arrLines);

            arrLines = GetOutputCounterFileInfo(emFileCategory.Air, 0);
            m_arrLines.AddRange(arrLines);

            if (bCell)
            {
                arrLines = GetOutputCounterFileInfo(emFileCategory.Cell, 0);
                m_arrLines.AddRange(arrLines);
            }

            arrLines = GetOutputCounterFileInfo(emFileCategory.Background, 0);
            m_arrLines.AddRange(arrLines);

            arrLines = GetOutputCounterFileInfo(emFileCategory.Sample, 0);
            m_arrLines.AddRange(arrLines);

            //***************************
            //*Index情報
            sLine = "# Number of DATA: " + m_arrData.Count;
            // The count comes from the list copied in SetData, so it always equals the number of
            // rows the loop below writes.
            m_arrLines.Add(sLine);

            // Rows are written in list order, as Col1, Col2 and Col3 separated by tabs. An empty
            // list gives "Number of DATA: 0" and no rows.
            for (int i = 0; i < m_arrData.Count; i++)
            {
                // Columns use ToString with no format argument, so unlike the header values they
                // have no fixed number of decimals.
                sLine = m_arrData[i].Col1.ToString() + "\t";

                //*SUBTRACTはIntensity計算式無し(Out I = I(Sample)となる)
                sLine += m_arrData[i].Col2.ToString() + "\t";

                sLine += m_arrData[i].Col3.ToString();

                m_arrLines.Add(sLine);
            }

            // The method returns WriteLines' result and nothing else. m_arrLines keeps the built
            // lines after this call, until the next OutputData clears them.
            bool bRet = WriteLines(m_sOutputFile, m_arrLines.ToArray());

            return bRet;
        }
        #endregion
    }
}
