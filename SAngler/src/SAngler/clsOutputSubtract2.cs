/*
 * Builds the small-angle subtraction result file as a list of text lines and writes it out. The
 * header records concentration, time, application, Phi, an optional PSV, the conversion factor,
 * and the cell, background and sample files with multipliers. Formula text for Alpha, Beta, Phi,
 * the output and its standard error follows, then transmittance figures taken from the inherited
 * category results, facility and counter names, per-category counter file blocks, and finally the
 * tab-separated data rows. Callers set the path, rows, category conditions, CalbrationFactor,
 * ConversionFactorType, Phi and PSV before calling OutputData. Whether a cell file name was given
 * decides every cell line and term, and a nonzero PSV adds the PSV line and the expanded Phi
 * formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAngler
{
    /// <summary>
    /// SUBTRACTカテゴリファイル出力クラス(スモールアングラー)
    /// (Py[compare_saxs_4subtract_3.ipynb])
    /// </summary>
    public class clsOutputSubtract2 : clsOutputCategory
    {
        #region 定数

        //拡張子
        private const string FILE_EXTENSION = "_sub.dat";
        //出力DATクラス名
        private const string SUBTRACT_CLASS = "Subtract_2";

        #endregion

        #region フィールド

        //バックグランド係数
        private double m_dBackgroundMulti = 0.0d;

        //Cell係数
        private double m_dCellMulti = 0.0d;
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
        private string m_sBackgroundFile = "";
        //サンプルの関わるファイル
        private string m_sCellFile = "";
        //サンプルの関わるファイル
        private string m_sSampleFile = "";
        //出力Data
        private List<clsDatDataParam> m_arrData = new List<clsDatDataParam>();

        #endregion

        #region プロパティ

        /// <summary>
        /// 変換係数
        /// </summary>
        public double CalbrationFactor
        {
            // Backs the CF header line; it stays 0 until assigned.
            get { return m_dConversionFactor; }
            set { m_dConversionFactor = value; }
        }

        /// <summary>
        /// 変換係数タイプ
        /// </summary>
        public clsImgAggrPrj.emAbsBaseType ConversionFactorType
        {
            get { return m_emConversionFactorType; }
            set { m_emConversionFactorType = value; }
        }

        /// <summary>
        /// Psv値
        /// </summary>
        public double PSV { get; set; }

        /// <summary>
        /// Phi(Factor)
        /// </summary>
        public double Phi { get; set; }

        #endregion


        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsOutputSubtract2(string sApplication, string sVersion) 
        : base(emOutputDataType.Subtract, sApplication, sVersion)
        {
            // Sets the inherited transmittance standard category to Air when the object is
            // created, before any output is built.
            m_emTransmittanceStandardCategory = emFileCategory.Air;

            // PSV starts at 0, which OutputData treats as no PSV: the PSV header line is skipped
            // and the Phi formula line shows only the stored Phi.
            PSV = 0.0d;

            Phi = 0.0d;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputSubtract2()
        {
        }
        #endregion

        #region 外部ファイル県出力メソッド

        public void SetOutputFile(string sDir, string sFile)
        {
            // Passes the _sub.dat suffix to the base overload; OutputData writes to m_sOutputFile,
            // so this must run first.
            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        public void SetData(clsDatDataParam[] arrData)
        {
            // Copies the array into a new list so later changes to the caller's array size or
            // slots do not affect output, while the row objects are shared; a null array makes the
            // List constructor throw ArgumentNullException.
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
            // Cell and Background store file and multiplier and drop dConc; only Sample keeps a
            // concentration. Repeating a category overwrites its values, and categories such as
            // Dark or Air change nothing here.
            switch (emCat)
            {
                case emFileCategory.Cell:
                    m_sCellFile = sFile;
                    m_dCellMulti = dMulti;
                    break;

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
            // Cleared first so a repeated call rebuilds the whole file instead of appending to the
            // previous lines.
            m_arrLines.Clear();

            //***************************
            //*ヘッダ情報
            string sLine = "";
            // Reused to hold each counter file block before it is appended.
            string[] arrLines = null;

            sLine = "# Sample description:";
            m_arrLines.Add(sLine);

            sLine = "# Sample: c= " + m_dSampleConc.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // The timestamp is taken at output time and stored in m_sDate.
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

            // Phi is always printed, even when it is still its initial 0.
            sLine = "# Phi(Factor): " + Phi.ToString(
                                                    clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // Only a nonzero PSV is printed, with getFormatToString(3) rather than the 5 used for
            // other header values.
            if (PSV != 0.0d)
            {
                sLine = "# PSV: " + PSV.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(3));
                m_arrLines.Add(sLine);
            }

            sLine = "# CF: " + m_dConversionFactor.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(7));
            m_arrLines.Add(sLine);

            sLine = "# CF Type: " + m_emConversionFactorType.ToString();
            m_arrLines.Add(sLine);

            bool bCell = false;
            // Cell presence depends only on the file name, not the multiplier. If no Cell call was
            // made, or its name was empty, bCell stays false, and the cell header lines, cell
            // terms in Alpha and Beta, cell error terms, cell transmittance lines and cell counter
            // block are all left out.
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

            string sBuf = "";

            if (bCell)
            {
                // The same cell term is appended to both Alpha and Beta. With a cell multiplier of
                // 1, each line ends in " - [( I(Cell) * " plus the formatted 1 plus " ) /
                // T_Cell]". Without a cell file, sBuf stays empty and both lines end after their
                // own term.
                sBuf = " - [( I(Cell) * " + m_dCellMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                    + " ) / T_Cell]";
            }

            sLine = "# Alpha = [( I(Sample) * " + m_dSampleMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ) / T_Sample]" + sBuf;

            m_arrLines.Add(sLine);

            sLine = "# Beta = [( I(Background) * " + m_dBackgroundMulti.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                  + " ) / T_Background]" + sBuf;
            m_arrLines.Add(sLine);

            if (PSV != 0.0d)
            {
                // With PSV set, the line shows the expression 1 - (conc * PSV / 1000) and then the
                // stored Phi; Phi is not recomputed here. For conc 2 and PSV 0.73 the expression
                // is 1 - 1.46/1000 = 0.99854, but the number after '=' is whatever Phi holds. PSV
                // is printed with plain ToString in this line.
                sLine = "# Phi(Factor) = 1 - [(" + m_dSampleConc.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5))
                    + " * " + PSV.ToString() + ") ";
                sLine += "/ 1000] = " + Phi.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            }
            else
            {
                sLine = "# Phi(Factor) = " + Phi.ToString(
                                                clsImgAggrPrj.clsCommonUtil.getFormatToString(5));
            }

            m_arrLines.Add(sLine);

            // This is text only: the output formula subtracts Phi times Beta from Alpha and
            // divides by CF, and no row value is derived from it in this method.
            sLine = "# I(Output) = (1/CF)"
                  + " * [{Alpha} - Phi*{Beta}]";
            m_arrLines.Add(sLine);

            if (bCell)
            {
                // With a cell, the Alpha error line combines the sample and cell terms as the
                // square root of their summed squares; without one it is just the scaled sample
                // error over T_Sample. The Beta line below follows the same two cases.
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

            // The printed output error combines dSE(Alpha) with Phi-scaled dSE(Beta) in quadrature
            // and divides by CF.
            sLine = "# SE(Output) = (1/CF) * [ dSE(Alpha)^2 + (Phi * dSE(Beta))^2 ]^(1/2)";
            m_arrLines.Add(sLine);

            sLine = "# SE = Standard error.";
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //***************************
            //*透過率情報
            sLine = "# Dark I0: " + _stDark.dI0Average.ToString()
                  + ", I1: " + _stDark.dI1Average.ToString();
            // Dark, air and background averages come from inherited result structures, and
            // transmittances from inherited properties. They use default ToString, so their digits
            // are not controlled like the header numbers.
            m_arrLines.Add(sLine);

            sLine = "# Air I1/I0: " + _stAir.dAverage.ToString();
            m_arrLines.Add(sLine);

            sLine = "# T_air: " + TransmittanceAir.ToString();
            m_arrLines.Add(sLine);

            if (bCell)
            {
                // The cell transmittance lines appear only with bCell, matching the cell terms in
                // the formulas above.
                sLine = "# Cell I1/I0: " + _stCell.dAverage.ToString();
                m_arrLines.Add(sLine);

                sLine = "# T_cell: " + TransmittanceCell.ToString();
                m_arrLines.Add(sLine);
            }

            sLine = "# Background I1/I0: " + _stBack.dAverage.ToString();
            m_arrLines.Add(sLine);

            sLine = "# T_background: " + TransmittanceBackground.ToString();
            m_arrLines.Add(sLine);

            // A fresh result structure is passed by ref so GetOutputCategoryResult can fill it for
            // the sample category.
            stCategoryOutputResult stRes = new stCategoryOutputResult();

            // The sample average and T_sample lines are written only when GetOutputCategoryResult
            // returns true; otherwise the block goes straight to the closing ##.
            if (GetOutputCategoryResult(emFileCategory.Sample, ref stRes))
            {
                sLine = "# Sample I1/I0: " + stRes.dAverage.ToString();
                m_arrLines.Add(sLine);

                sLine = "# T_sample: " + TransmittanceSample.ToString();
                m_arrLines.Add(sLine);
            }

            m_arrLines.Add("##");

            //*Facility
            sLine = "# Facility: " + m_sFacility;
            m_arrLines.Add(sLine);

            // Facility and counter column names are written from inherited fields as they stand,
            // and empty strings if unset.
            sLine = "# I0 cnt: " + m_sCol0 + ", I1 cnt: " + m_sCol1;
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");

            //*各ファイルの情報
            arrLines = GetOutputCounterFileInfo(emFileCategory.Dark, 0);
            // Counter file blocks are appended whole, in the order Dark, Air, Cell (only with
            // bCell), Background, Sample, which is the same order as the transmittance block.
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
            // With no prior SetData the list is empty, giving Number of DATA: 0 and no rows.
            m_arrLines.Add(sLine);

            // Each row is Col1, Col2 and Col3 joined by tabs with default ToString, written
            // exactly as passed to SetData.
            for (int i = 0; i < m_arrData.Count; i++)
            {
                sLine = m_arrData[i].Col1.ToString() + "\t";

                //*SUBTRACTはIntensity計算式無し(Out I = I(Sample)となる)
                sLine += m_arrData[i].Col2.ToString() + "\t";

                sLine += m_arrData[i].Col3.ToString();

                m_arrLines.Add(sLine);
            }

            // The result of WriteLines is returned unchanged, so a false return is how the caller
            // learns the write failed.
            bool bRet = WriteLines(m_sOutputFile, m_arrLines.ToArray());

            return bRet;
        }
        #endregion
    }
}
