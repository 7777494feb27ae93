/*
 * Produces a subtracted sample curve by combining, point by point, the sample, background and
 * optional cell data held by the base class. The caller loads the background (and the cell when
 * UseCell is true) through the base setters and sets their transmittances first. SubtractSample
 * then loads the sample, checks that the curves have the same length, and builds a new result list
 * read through Data. At each point, every intensity is scaled by its multiplier over its
 * transmittance, errors are combined in quadrature, and both results are divided by the conversion
 * factor.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    public class clsSubtract3Func : clsSubtractBaseFunc
    {
        public bool UseCell { get; set; }

        /// <summary>
        /// Cell透過率
        /// </summary>
        public double TransmittanceCell { get; set; }

        /// <summary>
        /// Background透過率
        /// </summary>
        public double TransmittanceBack { get; set; }

        /// <summary>
        /// Sample透過率
        /// </summary>
        public double TransmittanceSample { get; set; }

        /// <summary>
        /// クラスコンストラクタ
        /// </summary>
        /// <param name="emCfType">校正方式</param>
        /// <param name="emOutput">出力方式</param>
        /// <param name="dConversionFactor">変換係数</param>
        public clsSubtract3Func(emAbsBaseType emCfType
                                    , emOutputType emOutput
                                    , double dConversionFactor)
            : base(emSubtractType.Subtract_3, emCfType, emOutput)
        {
            // Stored in the base field and used as a divisor in SubtractSample, so a factor of 0
            // gives infinite results instead of an exception.
            m_dConversionFactor = dConversionFactor;
            this.UseCell = false;
            // All transmittances start at 0, and a double division by 0 gives infinity or NaN.
            // TransmittanceBack, and TransmittanceCell when UseCell is set, must be given real
            // values before SubtractSample.
            TransmittanceCell = 0;
            TransmittanceBack = 0;
            TransmittanceSample = 0;
        }

        /// <summary>
        /// 減算処理
        /// </summary>
        /// <param name="sSampleFile">Sampleデータ</param>
        /// <param name="dConc">質量</param>
        /// <param name="dMulti">質量係数</param>
        /// <param name="dTransSample">Transmittance(%)</param>
        public bool SubtractSample(string sSampleFile, double dConc, double dMulti, double dTransSample)
        {
            bool bRet = true;

            try
            {
                // Sampleをセット
                if (SetSampleInfo(sSampleFile, dConc, dMulti))
                {
                    // dTransSample replaces TransmittanceSample for this call and remains set for
                    // later reads.
                    this.TransmittanceSample = dTransSample;

                    // Points are paired by index, not by Col1, so all arrays must have the same
                    // length. A background or cell that was never loaded throws here, and the
                    // catch turns that into ErrMsg.
                    if (m_cBackground.Data.Length == m_cSample.Data.Length
                            && (!this.UseCell || (this.UseCell && m_cCell.Data.Length == m_cSample.Data.Length)))
                    {
                        // 減算処理

                        List<clsDatDataParam> cNewData = new List<clsDatDataParam>();
                        cNewData.Clear();

                        double dSubCol2 = 0;
                        double dSubCol3 = 0;
                        double dSampCol2Org = 0;
                        double dSampCol3Org = 0;
                        double dBkgCol2Org = 0;
                        double dBkgCol3Org = 0;
                        double dCellCol2Org = 0;
                        double dCellCol3Org = 0;

                        // Example: a conversion factor of 2 gives 0.5, halving both the intensity
                        // and the error.
                        double dNE_c = 1 / m_dConversionFactor; // NewExponent_curve

                        for (int ii = 0; ii < m_cSample.Data.Length; ii++)
                        {
                            clsDatDataParam clsTmp = new clsDatDataParam();

                            // Col1
                            clsTmp.Col1 = m_cSample.Data[ii].Col1;

                            // Col2
                            dSampCol2Org = (double)m_cSample.Data[ii].Col2;
                            dSampCol3Org = (double)m_cSample.Data[ii].Col3;
                            dBkgCol2Org = (double)m_cBackground.Data[ii].Col2;
                            dBkgCol3Org = (double)m_cBackground.Data[ii].Col3;

                            if (this.UseCell)
                            {
                                dCellCol2Org = (double)m_cCell.Data[ii].Col2;
                                dCellCol3Org = (double)m_cCell.Data[ii].Col3;
                            }

                            double dRePreSample = 0;
                            double dBkgSub = 0;
                            double dCellSub = 0;

                            // Formula(Sample係数 * Multiple / Tr%)
                            dRePreSample = dSampCol2Org * m_cSample.Multi;
                            dRePreSample = dRePreSample / TransmittanceSample;

                            // Formula(Bkg係数 * Multiple / Tr%)
                            dBkgSub = dBkgCol2Org * m_cBackground.Multi;
                            dBkgSub = dBkgSub / TransmittanceBack;

                            // Formula(Cell係数 * Multiple / Tr%)
                            dCellSub = 0;
                            if (this.UseCell)
                            {
                                dCellSub = dCellCol2Org * m_cCell.Multi;
                                dCellSub = dCellSub / TransmittanceCell;
                            }

                            // The cell terms cancel, so the value equals scaled sample minus
                            // scaled background. Example: sample 10 × 1 / 0.5 = 20 and background
                            // 4 × 1 / 0.8 = 5 give 15 before the factor is applied.
                            dSubCol2 = dRePreSample - dCellSub - (dBkgSub - dCellSub);
                            dSubCol2 = dNE_c * dSubCol2;

                            // (Tr% = Transmittance)
                            double dSampCol3Org_sq;
                            dSampCol3Org_sq = Math.Pow(((dSampCol3Org * m_cSample.Multi) / TransmittanceSample), 2);

                            dBkgSub = dBkgCol3Org * m_cBackground.Multi;
                            dBkgSub = dBkgSub / TransmittanceBack;
                            dBkgSub = Math.Pow(dBkgSub, 2);

                            dCellSub = 0;
                            if (this.UseCell)
                            {
                                dCellSub = dCellCol3Org * m_cCell.Multi;
                                dCellSub = dCellSub / TransmittanceCell;
                                dCellSub = Math.Pow(dCellSub, 2);
                            }

                            double dSampCell_sq = Math.Sqrt(dSampCol3Org_sq + dCellSub);
                            double dBkgCell_sq = Math.Sqrt(dBkgSub + dCellSub);

                            // The error is the square root of the sample, background and cell
                            // squares, with the cell square counted twice. Example: sample 3 and
                            // background 4 with no cell give 5 before the factor is applied.
                            dSubCol3 = Math.Pow(dSampCell_sq, 2) + Math.Pow(dBkgCell_sq, 2);
                            dSubCol3 = Math.Sqrt(dSubCol3);
                            dSubCol3 = dNE_c * dSubCol3;

                            // クラスに書き込み
                            clsTmp.Col2 = dSubCol2;
                            clsTmp.Col3 = dSubCol3;

                            cNewData.Add(clsTmp);
                        }

                        // クラスに書き込み
                        m_arrDataParam = new List<clsDatDataParam>(cNewData);

                        bRet = true;
                    }
                    else
                    {
                        this.m_sErrMsg = "The number of data is different.";
                        bRet = false;
                    }
                }
                else
                {
                    bRet = false;
                }

            }
            catch (Exception ex)
            {
                this.m_sErrMsg = ex.Message;
                bRet = false;
            }

            return bRet;
        }

    }   // End of Subtract_3 class.
}
