/*
 * Subtracts a background curve from a sample curve point by point, scales the difference by the
 * reciprocal of the conversion factor, and combines the Col3 errors in quadrature. SubtractSample
 * first loads the sample through the base class's SetSampleInfo. It then requires the background
 * and sample to have the same number of points and pairs their rows by index. Col1 of each output
 * row is copied from the sample. The result replaces m_arrDataParam only after every row is built;
 * on a length mismatch or exception it is left as it was and m_sErrMsg holds the reason.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Subtract1の処理演算を内包するクラス
    /// </summary>
    public class clsSubtract1Func : clsSubtractBaseFunc
    {
        /// <summary>
        /// クラスコンストラクタ
        /// </summary>
        /// <param name="emCfType">校正方式</param>
        /// <param name="emOutput">出力方式</param>
        /// <param name="dConversionFactor">変換係数</param>
        public clsSubtract1Func(emAbsBaseType emCfType
                                    , emOutputType emOutput
                                    , double dConversionFactor)
            : base(emSubtractType.Subtract_1, emCfType, emOutput)
        {
            // Stored for SubtractSample, where its reciprocal scales both the Col2 difference and
            // the Col3 error.
            m_dConversionFactor = dConversionFactor;
        }

        /// <summary>
        /// 減算処理
        /// </summary>
        /// <param name="sSample">Sampleデータ</param>
        /// <param name="dConc">質量</param>
        /// <param name="dMulti">質量係数</param>
        public bool SubtractSample(string sSample, double dConc, double dMulti)
        {
            // Starting false makes every path that does not finish the loop report failure,
            // including SetSampleInfo returning false, which sets no message here.
            bool bRet = false;

            try
            {
                // Sampleをセット
                if (this.SetSampleInfo(sSample, dConc, dMulti))
                {
                    // 一致チェック
                    if (m_cBackground.Data.Length == this.m_cSample.Data.Length)
                    {
                        // Rows are collected in a separate list, so an exception partway through
                        // leaves the previous m_arrDataParam intact.
                        List<clsDatDataParam> cNewData = new List<clsDatDataParam>();
                        cNewData.Clear();

                        // col2演算前一時保管
                        double dSubCol2 = 0;
                        double dSubCol3 = 0;
                        double dSampCol2Org = 0;
                        double dSampCol3Org = 0;
                        double dBkgCol2Org = 0;
                        double dBkgCol3Org = 0;

                        // Example: CF 4 gives dNE_c 0.25. CF 0 gives infinity in every output row.
                        double dNE_c = 1 / m_dConversionFactor; // NewExponent_curve.

                        // Rows are paired by index only; the background's Col1 values are never
                        // compared with the sample's, so both files must list points in the same
                        // order.
                        for (int ii = 0; ii < m_cSample.Data.Length; ii++)
                        {
                            clsDatDataParam clsTmp = new clsDatDataParam();

                            // Col1
                            clsTmp.Col1 = m_cSample.Data[ii].Col1;

                            // Col2 変数取得
                            dSampCol2Org = m_cSample.Data[ii].Col2;
                            dSampCol3Org = m_cSample.Data[ii].Col3;
                            dBkgCol2Org = m_cBackground.Data[ii].Col2;
                            dBkgCol3Org = m_cBackground.Data[ii].Col3;

                            // Col2計算
                            dSubCol2 = dNE_c;

                            double dSampCol2;
                            double dBkgCol2;

                            // Each side's own Multi scales both its intensity here and its error
                            // below, before the two are combined.
                            dSampCol2 = dSampCol2Org * m_cSample.Multi;
                            dBkgCol2 = dBkgCol2Org * m_cBackground.Multi;
                            // Example: sample 10×2 and background 6×1 with CF 2 give (20 - 6)/2 =
                            // 7.
                            dSubCol2 = dSubCol2 * (dSampCol2 - dBkgCol2);

                            // Col3計算
                            double dSampCol3;
                            double dBkgCol3;

                            dSampCol3 = dSampCol3Org * m_cSample.Multi;
                            dBkgCol3 = dBkgCol3Org * m_cBackground.Multi;

                            // √[(A)^2 + (B)^2] / CF
                            dSubCol3 = Math.Pow(dSampCol3, 2) + Math.Pow(dBkgCol3, 2);
                            // Example: scaled errors 3 and 4 give √25 = 5, and with CF 2 the
                            // stored Col3 is 2.5.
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
                        // bRet stays false from its initial value, so no explicit assignment is
                        // needed here.
                        this.m_sErrMsg = "The number of data is different.";
                    }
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
    }
}
