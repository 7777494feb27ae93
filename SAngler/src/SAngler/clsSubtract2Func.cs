/*
 * Performs a weighted subtraction in which each curve's intensity is first multiplied by its Multi
 * and divided by its transmittance, and the sum is then scaled by 1 / conversion factor. Before
 * calling SubtractSample, the caller sets UseCell and the background and cell transmittances
 * through properties. SubtractSample sets the sample transmittance itself from its argument and
 * loads the sample through the base class's SetSampleInfo. Points are paired by index, so the
 * background and, when used, the cell must match the sample's length. Col3 errors are combined in
 * quadrature with the same weights as the Col2 terms, and the result replaces m_arrDataParam only
 * after all rows are built.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Two-file subtraction with volume fraction Phi: sample minus Phi times background, plus (Phi
    /// - 1) times cell.
    /// </summary>
    public class clsSubtract2Func : clsSubtractBaseFunc
    {
        /// <summary>Psv</summary>
        private bool m_bPsv;
        /// <summary>PsvValue</summary>
        private double m_dPsv;
        /// <summary>Phi</summary>
        private double m_dPhi;

        /// <summary>
        /// When false, both cell terms stay 0 and m_cCell is never read, so no cell data needs to
        /// be loaded.
        /// </summary>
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
        /// <param name="bPsvFlg">Psv</param>
        /// <param name="dPsv">PsvValue</param>
        /// <param name="dPhi">Phi</param>
        public clsSubtract2Func(emAbsBaseType emCfType
                                    , emOutputType emOutput
                                    , double dConversionFactor
                                    , bool bPsvFlg, double dPsv, double dPhi)
            : base(emSubtractType.Subtract_2, emCfType, emOutput)
        {
            // Its reciprocal scales both the Col2 result and the Col3 error of every row.
            m_dConversionFactor = dConversionFactor;
            // m_bPsv and m_dPsv are stored but not used in this calculation.
            m_bPsv = bPsvFlg;
            m_dPsv = dPsv;
            // Weights the background by Phi and the cell by Phi - 1; for example, Phi 1 removes
            // the cell term entirely.
            m_dPhi = dPhi;
            this.UseCell = false;
            // Transmittances start at 0 and must be set before subtracting, or the results become
            // infinity or NaN.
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
            // Every branch below assigns bRet explicitly, so this initial true is never returned
            // unchanged.
            bool bRet = true;

            try
            {
                // Sampleをセット
                if (SetSampleInfo(sSampleFile, dConc, dMulti))
                {
                    // The cell length is tested only when UseCell is set; with it off, the
                    // short-circuit keeps m_cCell from being touched.
                    if (m_cBackground.Data.Length == m_cSample.Data.Length
                            && (!this.UseCell || (this.UseCell && m_cCell.Data.Length == m_cSample.Data.Length)))
                    {
                        // 透過率をセット
                        this.TransmittanceSample = dTransSample;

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

                        // Computed once for all rows. Example: CF 0.5 gives 2, doubling every Col2
                        // and Col3 value.
                        double dNE_c = 1 / m_dConversionFactor; // NewExponent_curve

                        for (int ii = 0; ii < m_cSample.Data.Length; ii++)
                        {
                            clsDatDataParam clsTmp = new clsDatDataParam();

                            // Col1
                            clsTmp.Col1 = m_cSample.Data[ii].Col1;

                            // Col2
                            dSampCol2Org = m_cSample.Data[ii].Col2;
                            dSampCol3Org = m_cSample.Data[ii].Col3;
                            dBkgCol2Org = m_cBackground.Data[ii].Col2;
                            dBkgCol3Org = m_cBackground.Data[ii].Col3;

                            // When UseCell is false these locals keep their initial 0 and m_cCell
                            // is not indexed.
                            if (this.UseCell)
                            {
                                dCellCol2Org = m_cCell.Data[ii].Col2;
                                dCellCol3Org = m_cCell.Data[ii].Col3;
                            }
                            
                            double dRePreSample = 0;
                            double dBkgSub = 0;
                            double dCellSub = 0;

                            // Formula(Sample係数 * Multiple / Tr%)
                            dRePreSample = dSampCol2Org * m_cSample.Multi;
                            dRePreSample = dRePreSample / TransmittanceSample;
                            
                            // Formula(phi * Bkg係数 * Multiple / Tr%)
                            dBkgSub = m_dPhi * dBkgCol2Org * m_cBackground.Multi;
                            dBkgSub = dBkgSub / TransmittanceBack;
                            
                            // Formula((Phi - 1) * Cell係数 * Multiple / Tr%)
                            dCellSub = 0;
                            if (this.UseCell)
                            {
                                // With Phi below 1 this term is negative. Example: Phi 0.8 and
                                // cell 5, with multiplier and transmittance 1, gives -1.
                                dCellSub = (m_dPhi - 1) * dCellCol2Org * m_cCell.Multi;
                                dCellSub = dCellSub / TransmittanceCell;
                            }

                            // Example: sample 10, background 4, Phi 0.5, no cell, all multipliers
                            // and transmittances 1, CF 1 gives 10 - 2 = 8.
                            dSubCol2 = (dRePreSample - dBkgSub + dCellSub);
                            dSubCol2 = dNE_c * dSubCol2;

                            double dSampCol3Org_sq;
                            // The sample error is scaled exactly like its intensity, then squared
                            // for the quadrature sum.
                            dSampCol3Org_sq = Math.Pow(((dSampCol3Org * m_cSample.Multi) / TransmittanceSample), 2);

                            // dBkgSub is reused here: from now on it holds the squared scaled
                            // background error, not the Col2 term.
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

                            double dPhi_sq = Math.Pow(m_dPhi, 2);

                            // Variance: s² + Phi²·b² + (Phi - 1)²·c², the weights of the Col2 formula squared.
                            dSubCol3 = dSampCol3Org_sq + dPhi_sq * dBkgSub + Math.Pow(m_dPhi - 1, 2) * dCellSub;
                            // Example: sample error 3, background error 4, Phi 1 and no cell, with
                            // CF 1, give √(9 + 16) = 5.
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
                        // Any mismatch, whether background or cell, gives the same message, so the
                        // caller cannot tell which file differed.
                        this.m_sErrMsg = "The number of data is different.";
                        bRet = false;
                    }
                }
                else
                {
                    // SetSampleInfo failed; no message is set here, so m_sErrMsg holds whatever
                    // that call left.
                    bRet = false;
                }

            }
            catch (Exception ex)
            {
                // The exception message replaces any earlier message, and the stack trace is not
                // kept.
                this.m_sErrMsg = ex.Message;
                bRet = false;
            }

            return bRet;
        }


    }   // End of class Subtract_2.
}
