using System;
using System.Drawing;

using clsImgAggrPrj;

namespace SAngler
{
    public class clsGuinierAnalysis : IDisposable
    {
        private const double DEF_MAX_SRG = 1.3;
        private const string DEF_STR = "---";
        private const string MSG_AGGREGATED = "Possibly aggregated.";
        private const int DIGIT_I0 = 5;
        private const int DIGIT_RG = 2;
        private const int DIGIT_RANGE = 8;
        private const int DIGIT_RANGEPT = 0;
        private const int DIGIT_AGGREGATED = 5;

        public string Id { private set; get; } = "";
        public string FileName { private set; get; } = "";
        public string ErrMsg { private set; get; } = "";
        public string ErrTrace { private set; get; } = "";
        public clsAnalysisData AnalysisData
        {
            get
            {
                return m_cAnalysisData;
            }
        }
        public clsAnaGuiResult ResultData
        {
            get
            {
                // Returns what Clone() gives back, not the m_cGuiAnaResult field itself, whereas
                // AnalysisData returns its field directly.
                return m_cGuiAnaResult.Clone();
            }
        }
        public int MinPoints { set; get; } = 10;
        public double MaxSRg { set; get; } = DEF_MAX_SRG;

        /// <summary>
        /// Maps an Autorg version string in column 0 to a rule index in column 1 for
        /// GetResultAggregated. Index 0 treats any nonzero Aggregated value as aggregated, and
        /// index 1 treats any value of zero or more as aggregated.
        /// </summary>
        private readonly string[,] AUTORG_VER_DETAILS = new string[,]
        {
            {"2.4", "0" },
            {"3.0", "0" },
            {"3.1", "1" }
        };


        clsAnalysisData m_cAnalysisData = new clsAnalysisData();
        clsAnaGuiResult m_cGuiAnaResult = new clsAnaGuiResult();
        double m_dMaxSRg = DEF_MAX_SRG;


        /// <summary>
        /// SetAnaData runs first and clears the result. A non-null cResult then replaces the whole
        /// result, including the Id, FileName and Conc that SetAnaData had just written.
        /// </summary>
        public clsGuinierAnalysis(string sId = "", string sFileName = "", clsAnalysisData cData = null, clsAnaGuiResult cResult = null, int iMinPt = 10)
        {
            SetAnaData(cData, sId, sFileName);
            SetGuiAnaData(cResult);
            this.MinPoints = iMinPt;
        }
        ~clsGuinierAnalysis()
        {
            m_cAnalysisData = null;
            m_cGuiAnaResult = null;
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// On null input it only sets ErrMsg and returns false, so the held data and result stay as
        /// they were.
        /// </summary>
        public bool SetAnaData(clsAnalysisData cData, string sId, string sFileName)
        {
            bool bRet = false;
            ErrMsg = "";
            ErrTrace = "";
            if (cData == null)
            {
                ErrMsg = "Data is Null.";
                bRet = false;
            }
            else
            {
                m_cAnalysisData = cData.Clone();
                // Clearing the result here makes sure no range or fit from the previous data set
                // survives.
                m_cGuiAnaResult.Clear();
                Id = sId;
                FileName = sFileName;
                // Empty strings leave the cleared result's Id and FileName untouched, rather than
                // writing "" into it.
                if (Id.Length > 0) m_cGuiAnaResult.Id = Id;
                if (FileName.Length > 0) m_cGuiAnaResult.FileName = FileName;
                // Conc is copied only when clsCommonUtil accepts the value, so the I0/C values in
                // GetRgI0 use whatever Conc the cleared result holds otherwise.
                if (clsCommonUtil.checkDoubleValueEnable(m_cAnalysisData.dConc))
                {
                    m_cGuiAnaResult.Conc = m_cAnalysisData.dConc;
                }
                bRet = true;
            }
            return bRet;
        }

        public bool SetGuiAnaData(clsAnaGuiResult cData)
        {
            bool bRet = false;
            ErrMsg = "";
            ErrTrace = "";
            if (cData == null)
            {
                ErrMsg = "Data is Null.";
                bRet = false;
            }
            else
            {
                m_cGuiAnaResult = cData.Clone();
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// Returns the plain mean of dFirstSq and dLnI over points whose dFirstSq lies inside
        /// cRangeXsq, bounds included. Unlike the weighted fit, it does not skip points with dI
        /// &lt;= 0. For example, points (1, 5), (2, 4) and (3, 3) average to (2, 4). The result is
        /// stored as float, so precision drops before the unweighted fit uses it.
        /// </summary>
        public bool GetAverageXsqY(ref PointF retAve)
        {
            retAve = new PointF();
            ErrMsg = "";
            ErrTrace = "";
            bool bRet = false;
            double dTmpX = 0;
            double dTmpY = 0;
            int iCnt = 0;
            for (int ii = 0; ii < m_cAnalysisData.arrData.Count; ii++)
            {
                if (m_cAnalysisData.arrData[ii].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                    m_cAnalysisData.arrData[ii].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max)
                {
                    dTmpX += m_cAnalysisData.arrData[ii].dFirstSq;
                    dTmpY += m_cAnalysisData.arrData[ii].dLnI;
                    iCnt++;
                }
            }
            if (iCnt == 0)
            {
                ErrMsg = "Not found the average values.";
                bRet = false;
            }
            else
            {
                double dAverateX = dTmpX / (double)iCnt;
                double dAverateY = dTmpY / (double)iCnt;
                retAve = new PointF((float)dAverateX, (float)dAverateY);
                bRet = true;
            }
            return bRet;
        }


        /// <summary>
        /// Weighted least-squares overload, with weights 1/dLnSigma^2. Only points inside cRangeXsq
        /// that have dI &gt; 0 and dSigma &gt; 0 are used. Outputs stay NaN when it returns false.
        /// </summary>
        public bool GetFormulaValue(ref double retA, ref double retB, ref double retErrA, ref double retErrB)
        {
            bool bRet = false;
            ErrMsg = "";
            ErrTrace = "";
            retA = double.NaN;
            retB = double.NaN;
            retErrA = double.NaN;
            retErrB = double.NaN;

            decimal deBunbo;
            deBunbo = 0;
            decimal deRetErrA;
            deRetErrA = 0;
            decimal deRetErrB;
            deRetErrB = 0;
            decimal deTmpW;
            deTmpW = 0;
            decimal deTmpwx;
            deTmpwx = 0;
            decimal deTmpwxx;
            deTmpwxx = 0;
            decimal deTmpxinpY;
            deTmpxinpY = 0;
            decimal deTmpwxy;
            deTmpwxy = 0;

            int iCnt = 0;
            for (int ii = 0; ii < m_cAnalysisData.arrData.Count; ii++)
            {
                if (m_cAnalysisData.arrData[ii].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                    m_cAnalysisData.arrData[ii].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max &&
                    m_cAnalysisData.arrData[ii].dI > 0 && m_cAnalysisData.arrData[ii].dSigma > 0)
                {
                    double dTmpLnSigma = m_cAnalysisData.arrData[ii].dLnSigma;

                    double dW = (1 / Math.Pow(dTmpLnSigma, 2));                                     // w  : calculates the weight from error
                    double dWx = (dW * m_cAnalysisData.arrData[ii].dFirstSq);                       // wx : calculates the product of the weight and scattering vector of the wid vector "q"
                    double dWxx = (dW * Math.Pow(m_cAnalysisData.arrData[ii].dFirstSq, 2));         // wx*x : calculates the product of the product and scattering vector of the wid vector "q" again
                    double dWxinpY = (dW * m_cAnalysisData.arrData[ii].dLnI);                       // wx*inpY : calculates the product of the weight and natural logarithm of the scattered intensity "I"
                    double dWxy = (dW * m_cAnalysisData.arrData[ii].dFirstSq * m_cAnalysisData.arrData[ii].dLnI); // wxy : calculates the product of weight, scattering vector of the wide vector "q", and natural logarithm of scattered intensity "I"

                    // Each (decimal) cast throws OverflowException if the double is NaN, infinite
                    // or outside decimal range, for example when dLnSigma is 0 and dW becomes
                    // infinite.
                    deTmpW += (decimal)dW;
                    deTmpwx += (decimal)dWx;
                    deTmpwxx += (decimal)dWxx;
                    deTmpxinpY += (decimal)dWxinpY;
                    deTmpwxy += (decimal)dWxy;

                    iCnt++;
                }
            }

            if (iCnt == 0)
            {
                ErrMsg = "No Data.";
            }
            else
            {
                // denominator
                deBunbo = (deTmpW * deTmpwxx - (decimal)Math.Pow((double)deTmpwx, 2));
                // One point, or rounding with identical q^2, can leave the denominator at or
                // below zero instead of exactly zero.
                if (iCnt < 2 || deBunbo <= 0)
                {
                    ErrMsg = "Denominator is zero.";
                    return false;
                }

                // Closed-form weighted least squares for ln I = A + B*q^2, where the weights are
                // 1/ln-sigma^2. A is the intercept and B is the slope. The sums are kept in
                // decimal to limit cancellation in the denominator. If every selected point has
                // the same q^2, the denominator is zero and the method returns false above.
                retA = (double)((1 / deBunbo * (deTmpwxx * deTmpxinpY - deTmpwxy * deTmpwx)));
                // Continuing the example: wy = 8 and wxy = 11, so A = (5*8 - 11*3)/1 = 7 and B =
                // (2*11 - 3*8)/1 = -2, which is the line through both points.
                retB = (double)(1 / deBunbo * (deTmpW * deTmpwxy - deTmpwx * deTmpxinpY));

                // Standard errors of the intercept and slope, taken from the weighted normal
                // matrix. In the example errA = sqrt(5/1) and errB = sqrt(2/1).
                deRetErrA = deTmpwxx / deBunbo;
                retErrA = Math.Sqrt((double)deRetErrA);

                deRetErrB = deTmpW / deBunbo;
                retErrB = Math.Sqrt((double)deRetErrB);

                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Unweighted overload: slope = sum(dx*dy)/sum(dx^2) around the mean from GetAverageXsqY,
        /// and intercept = meanY - slope*meanX. For (1, 5), (2, 4), (3, 3) the deviations give -2/2
        /// = -1 and an intercept of 4 + 2 = 6. It uses the same range filter as GetAverageXsqY and
        /// does not check dI or sigma.
        /// </summary>
        public bool GetFormulaValue(ref double retInclination, ref double retIntercept)
        {
            bool bRet = false;
            retInclination = double.NaN;
            retIntercept = double.NaN;
            ErrMsg = "";
            ErrTrace = "";
            double dsumCross = 0;
            double dsumSquareX = 0;
            int iCnt = 0;

            PointF ftAve = new PointF();
            if (!GetAverageXsqY(ref ftAve))
            {
                bRet = false;
            }
            else
            {
                for (int ii = 0; ii < m_cAnalysisData.arrData.Count; ii++)
                {
                    if (m_cAnalysisData.arrData[ii].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                        m_cAnalysisData.arrData[ii].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max)
                    {
                        double dDeltaX = m_cAnalysisData.arrData[ii].dFirstSq - ftAve.X;
                        double dDeltaY = m_cAnalysisData.arrData[ii].dLnI - ftAve.Y;

                        double dProductDelta = dDeltaX * dDeltaY;
                        double dSquareDeltaX = Math.Pow(dDeltaX, 2);
                        dsumCross += dProductDelta;
                        dsumSquareX += dSquareDeltaX;
                        iCnt++;
                    }
                }
                if (iCnt == 0)
                {
                    bRet = false;
                    ErrMsg = "Not found the Inclination of the formula.";
                }
                else
                {
                    // Double division does not throw. If every selected point has the same
                    // dFirstSq, dsumSquareX is 0, the slope comes out NaN or infinite, and the
                    // method still returns true.
                    retInclination = dsumCross / dsumSquareX;
                    retIntercept = -(retInclination * ftAve.X) + ftAve.Y;
                    bRet = true;
                }
            }
            return bRet;
        }


        /// <summary>
        /// Evaluates the line stored in LineSlope and LineIntercept. Only the four-argument GetRgI0
        /// writes those fields.
        /// </summary>
        public double GetLineValue(double dXsq)
        {
            return (m_cGuiAnaResult.LineSlope * dXsq + m_cGuiAnaResult.LineIntercept);
        }

        /// <summary>
        /// Takes the intercept A, slope B and their errors from the weighted GetFormulaValue. It
        /// stores the line and its end points at the range bounds, then derives Rg, I0 and errors
        /// and resets Quality and Aggregated to NaN. For example, A = 7 and B = -2 give Rg =
        /// sqrt(6), about 2.449, and I0 = e^7, about 1096.6.
        /// </summary>
        public bool GetRgI0(double dA, double dB, double dErrA, double dErrB)
        {
            bool bRet = true;
            double dTmpLine = 0;

            m_cGuiAnaResult.Quality = double.NaN;
            m_cGuiAnaResult.Aggregated = double.NaN;
            m_cGuiAnaResult.LineSlope = dB;
            m_cGuiAnaResult.LineIntercept = dA;

            // Line Value
            dTmpLine = GetLineValue(m_cGuiAnaResult.cRangeXsq.Min);
            m_cGuiAnaResult.LineFromPos = new PointF((float)m_cGuiAnaResult.cRangeXsq.Min, (float)dTmpLine);
            dTmpLine = GetLineValue(m_cGuiAnaResult.cRangeXsq.Max);
            m_cGuiAnaResult.LineToPos = new PointF((float)m_cGuiAnaResult.cRangeXsq.Max, (float)dTmpLine);

            // Math.Abs makes Rg real for either slope sign. The Guinier slope is -Rg^2/3, so 3*|B|
            // is Rg^2.
            m_cGuiAnaResult.Rg = Math.Sqrt(Math.Abs(dB) * 3);                              // Rg=sqrt(m_dB*(-3));
            m_cGuiAnaResult.I0 = Math.Exp(dA);                                            // I0=exp(m_dA);

            m_cGuiAnaResult.I0PerC = m_cGuiAnaResult.I0 / m_cGuiAnaResult.Conc;             // I0/C

            // First-order error propagation of sqrt(3|B|). With B = -2 and errB = sqrt(2), this is
            // 0.5 * 6^-0.5 * 3*1.414, about 0.866.
            m_cGuiAnaResult.DRg = (0.5 * Math.Pow(Math.Abs(dB) * 3, -0.5) * (dErrB * 3));  // dRg=0.5*(abs((m_dB*(-3))^-0.5)*(m_dErrB*(-3)));
            m_cGuiAnaResult.DI0 = (m_cGuiAnaResult.I0 * dErrA);                             // dI0=I0*m_dErrA;
            m_cGuiAnaResult.DI0PerC = (m_cGuiAnaResult.DI0 / m_cGuiAnaResult.Conc);        // dI0/C

            // SetSRgLimit needs the Rg set above. The residuals are built only when the limit
            // succeeds, and the result's return value is that of the last step run.
            bRet = SetSRgLimit(m_cGuiAnaResult.cRangeXsq);
            if (bRet)
            {
                bRet = SetResidualError(m_cGuiAnaResult.cRangeXsq);
            }
            return bRet;
        }
        /// <summary>
        /// Pairs with the unweighted fit. It sets only Rg, I0, I0/C, DRg and DI0, leaving the
        /// stored line, DI0PerC, Quality and Aggregated as they were.
        /// </summary>
        public bool GetRgI0(double dInclination, double dIntercept)
        {
            bool bRet = true;
            double dErrA = 0;
            double dErrB = 0;
            double dErrRg = 0;
            double dErrI0 = 0;

            m_cGuiAnaResult.Rg = Math.Sqrt(Math.Abs(dInclination) * 3);                 // Rg=sqrt(m_dB*3)
            m_cGuiAnaResult.I0 = Math.Exp(dIntercept);                                  // I0=exp(m_dA)
            m_cGuiAnaResult.I0PerC = m_cGuiAnaResult.I0 / m_cGuiAnaResult.Conc;           // I0/C

            // Errors here come from GetErrorValue, which weights by dSigma rather than dLnSigma.
            // They are then mapped as sqrt(3*errB) and exp(errA), and each stays 0 when
            // clsCommonUtil rejects its input.
            if (GetErrorValue(m_cGuiAnaResult.cRangeXsq, ref dErrA, ref dErrB))
            {
                if (clsCommonUtil.checkDoubleValueEnable(dErrB))
                {
                    dErrRg = Math.Sqrt(dErrB * 3);                                      // dRg=sqrt(DErrB*3)
                }
                if (clsCommonUtil.checkDoubleValueEnable(dErrA))
                {
                    dErrI0 = Math.Exp(dErrA);                                           // dI0=exp(DErrA)
                }
            }
            m_cGuiAnaResult.DRg = dErrRg;
            m_cGuiAnaResult.DI0 = dErrI0;

            bRet = SetSRgLimit(m_cGuiAnaResult.cRangeXsq);
            if (bRet)
            {
                bRet = SetResidualError(m_cGuiAnaResult.cRangeXsq);
            }
            return bRet;
        }
        public bool SetResidualError(clsDblRange cRangeXsq)
        {
            m_cGuiAnaResult.ResidualError.Clear();
            for (int ii = 0; ii < m_cAnalysisData.arrData.Count; ii++)
            {
                if (m_cAnalysisData.arrData[ii].dFirstSq >= cRangeXsq.Min &&
                    m_cAnalysisData.arrData[ii].dFirstSq <= cRangeXsq.Max &&
                    m_cAnalysisData.arrData[ii].dI > 0)
                {
                    double dX = m_cAnalysisData.arrData[ii].dFirstSq;
                    double dErr = GetApproxStraightValue(dX) - m_cAnalysisData.arrData[ii].dLnI;
                    stAnaGuiResidualError stData = new stAnaGuiResidualError(dX, dErr);
                    m_cGuiAnaResult.ResidualError.Add(stData);
                }
            }
            return true;
        }

        /// <summary>
        /// Converts the q^2 range to data indices, then multiplies dFirst at both ends by Rg to get
        /// the q*Rg bounds. For example, dFirst values of 0.01 and 0.03 with Rg = 40 give a limit
        /// of 0.4 to 1.2.
        /// </summary>
        public bool SetSRgLimit(clsDblRange cRangeXsq)
        {
            bool bRet = false;
            double dPosX1 = double.NaN;
            double dPosX2 = double.NaN;
            double dNolX1 = double.NaN;
            double dNolX2 = double.NaN;
            clsDblRange cRangeIdx = new clsDblRange(double.NaN, double.NaN);

            m_cAnalysisData.GetIndexRangeToAxisXSqRange(cRangeXsq, ref cRangeIdx);
            if (!clsCommonUtil.checkDoubleValueEnable(cRangeIdx.Min) || !clsCommonUtil.checkDoubleValueEnable(cRangeIdx.Max))
            {
                bRet = false;
            }
            else
            {
                // The index bounds are truncated to int before they are used to index arrData.
                dPosX1 = m_cAnalysisData.arrData[(int)cRangeIdx.Min].dFirst;
                dPosX2 = m_cAnalysisData.arrData[(int)cRangeIdx.Max].dFirst;

                dNolX1 = dPosX1 * m_cGuiAnaResult.Rg;
                dNolX2 = dPosX2 * m_cGuiAnaResult.Rg;

                m_cGuiAnaResult.cSRgLimit = new clsDblRange(dNolX1, dNolX2);
                bRet = true;
            }
            return bRet;
        }

        public void SetLineEnable(bool bEnable)
        {
            m_cGuiAnaResult.LineEnable = bEnable;
        }
        /// <summary>
        /// Stores the point range, then passes the truncated point numbers to GetAxisXValueToIndex
        /// and GetAxisXSqValueToIndex. Their returns are kept as cRangeX and cRangeXsq. cRangeXsq
        /// is the bound that the fit, average, residual and limit methods compare against dFirstSq,
        /// so this must run before fitting.
        /// </summary>
        public void SetRangePt(double dStart, double dLast)
        {
            double dRangeIdx = 0;
            double dRangeIdx2 = 0;

            m_cGuiAnaResult.cRangePt = new clsDblRange(dStart, dLast);

            dRangeIdx = m_cAnalysisData.GetAxisXValueToIndex((int)dStart);
            dRangeIdx2 = m_cAnalysisData.GetAxisXValueToIndex((int)dLast);
            m_cGuiAnaResult.cRangeX = new clsDblRange(dRangeIdx, dRangeIdx2);

            dRangeIdx = m_cAnalysisData.GetAxisXSqValueToIndex((int)dStart);
            dRangeIdx2 = m_cAnalysisData.GetAxisXSqValueToIndex((int)dLast);
            m_cGuiAnaResult.cRangeXsq = new clsDblRange(dRangeIdx, dRangeIdx2);
        }
        public void SetRangePt(int iStart, int iLast)
        {
            SetRangePt((double)iStart, (double)iLast);
        }
        public void SetRangePt(clsDblRange cRangePt)
        {
            SetRangePt(cRangePt.Min, cRangePt.Max);
        }

        /// <summary>
        /// Guinier line ln I0 - Rg^2 * q^2 / 3, built from the stored Rg and I0 rather than from
        /// the line fields. It gives NaN unless both values are usable and I0 &gt; 0. With Rg =
        /// sqrt(6), I0 = e^7 and q^2 = 1 it returns 7 - 2 = 5.
        /// </summary>
        public double GetApproxStraightValue(double dValXsq)
        {
            double dRet = double.NaN;
            if (clsCommonUtil.checkDoubleValueEnable(m_cGuiAnaResult.Rg) &&
                clsCommonUtil.checkDoubleValueEnable(m_cGuiAnaResult.I0) && (m_cGuiAnaResult.I0 > 0))
            {
                dRet = -(Math.Pow(m_cGuiAnaResult.Rg, 2) * dValXsq / 3) + Math.Log(m_cGuiAnaResult.I0);
            }
            return dRet;
        }

        /// <summary>
        /// Returns error estimates with weights 1/dSigma^2 over in-range points, with no dI filter.
        /// It returns true in every case. With no point in range all sums are 0, and both outputs
        /// are NaN from 0/0.
        /// </summary>
        public bool GetErrorValue(clsDblRange cRangeXsq, ref double retSigA, ref double retSigB)
        {
            retSigA = double.NaN;
            retSigB = double.NaN;
            double dTmpBunbo = 0;
            double dTmpW = 0;
            double dTmpWxx = 0;
            double dTmpwx = 0;

            for (int ii = 0; ii < m_cAnalysisData.arrData.Count; ii++)
            {
                if (m_cAnalysisData.arrData[ii].dFirstSq >= cRangeXsq.Min && m_cAnalysisData.arrData[ii].dFirstSq <= cRangeXsq.Max)
                {
                    double dTmpSigma = m_cAnalysisData.arrData[ii].dSigma;
                    double dTmpWx = m_cAnalysisData.arrData[ii].dFirstSq;
                    double dTmpSigSq = Math.Pow(dTmpSigma, 2);
                    double dW = 1.0 / dTmpSigSq;
                    double dWx = dW * dTmpWx;
                    double dWxx = dW * Math.Pow(dTmpWx, 2);
                    dTmpW += dW;
                    dTmpwx += dWx;
                    dTmpWxx += dWxx;
                }
            }
            dTmpBunbo = dTmpW * dTmpWxx - Math.Pow(dTmpwx, 2);
            double dERetSigA = dTmpWxx / dTmpBunbo;
            retSigA = Math.Sqrt(dERetSigA);
            double dERetSigB = dTmpW / dTmpBunbo;
            retSigB = Math.Sqrt(dERetSigB);
            return true;
        }

        /// <summary>
        /// Returns "---" unless both ends pass clsCommonUtil's check. Otherwise each end is rounded
        /// and formatted to iDecPlace digits and joined as "min to max".
        /// </summary>
        public string GetRangeStr(clsDblRange cRange, int iDecPlace)
        {
            string sRet = DEF_STR;
            double dMin = 0;
            double dMax = 0;
            string sFormat = clsCommonUtil.getFormatToString(iDecPlace);
            if (clsCommonUtil.checkDoubleValueEnable(cRange.Min) && clsCommonUtil.checkDoubleValueEnable(cRange.Max))
            {
                dMin = clsCommonUtil.getRoundNumeric(cRange.Min, iDecPlace, 0);
                dMax = clsCommonUtil.getRoundNumeric(cRange.Max, iDecPlace, 0);
                sRet = dMin.ToString(sFormat) + " to " + dMax.ToString(sFormat);
            }
            return sRet;
        }

        public string GetRangeStr(clsAnaGuiResult cResult, emValueMode emVal)
        {
            string sRet = "";
            switch (emVal)
            {
                case emValueMode.RangeQ2:
                    sRet = GetRangeStr(cResult.cRangeXsq, DIGIT_RANGE);
                    break;
                case emValueMode.RangeQ:
                    sRet = GetRangeStr(cResult.cRangeX, DIGIT_RANGE);
                    break;
                case emValueMode.RangePt:
                    // Adds 1 to each end before display, so a stored point range of 0 to 9 reads
                    // "1 to 10".
                    clsDblRange cTemp = new clsDblRange(cResult.cRangePt.Min + 1, cResult.cRangePt.Max + 1);
                    sRet = GetRangeStr(cTemp, DIGIT_RANGEPT);
                    break;
                case emValueMode.Limit:
                    sRet = GetRangeStr(cResult.cSRgLimit, DIGIT_RG);
                    break;
            }
            // A mode not listed in the switch yields "" here, whereas GetValStr yields "---".
            return sRet;
        }
        /// <summary>
        /// Each value starts as "---" and is replaced only when it passes clsCommonUtil's check. An
        /// error is appended in parentheses only when it also passes, in "0.00E+0" form, so 0.866
        /// shows as "8.66E-1".
        /// </summary>
        public string GetValStr(clsAnaGuiResult cResult, emValueMode emVal)
        {
            string sRet = "";
            double dTemp = 0;
            sRet = DEF_STR;

            switch (emVal)
            {
                case emValueMode.Rg:
                    if (clsCommonUtil.checkDoubleValueEnable(cResult.Rg))
                    {
                        dTemp = clsCommonUtil.getRoundNumeric(cResult.Rg, DIGIT_RG, 0);
                        sRet = dTemp.ToString(clsCommonUtil.getFormatToString(DIGIT_RG));
                        if (clsCommonUtil.checkDoubleValueEnable(cResult.DRg))
                        {
                            sRet += " (" + cResult.DRg.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.I0:
                    if (clsCommonUtil.checkDoubleValueEnable(cResult.I0))
                    {
                        dTemp = clsCommonUtil.getRoundNumeric(cResult.I0, DIGIT_I0, 0);
                        sRet = dTemp.ToString(clsCommonUtil.getFormatToString(DIGIT_I0));
                        if (clsCommonUtil.checkDoubleValueEnable(cResult.DI0))
                        {
                            sRet += " (" + cResult.DI0.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.I0PerC:
                    if (clsCommonUtil.checkDoubleValueEnable(cResult.I0PerC))
                    {
                        dTemp = clsCommonUtil.getRoundNumeric(cResult.I0PerC, DIGIT_I0, 0);
                        sRet = dTemp.ToString(clsCommonUtil.getFormatToString(DIGIT_I0));
                        if (clsCommonUtil.checkDoubleValueEnable(cResult.DI0PerC))
                        {
                            sRet += " (" + cResult.DI0PerC.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.Quality:
                    if (clsCommonUtil.checkDoubleValueEnable(cResult.Quality))
                    {
                        // The "%" format multiplies by 100, so 0.87 shows as "87%".
                        sRet = cResult.Quality.ToString("#0%");
                    }
                    break;
                case emValueMode.Aggregated:
                    if (clsCommonUtil.checkDoubleValueEnable(cResult.Aggregated))
                    {
                        sRet = cResult.Aggregated.ToString(clsCommonUtil.getFormatToString(DIGIT_AGGREGATED));
                    }
                    break;
            }
            return sRet;
        }
        /// <summary>
        /// Picks a rule index from emAutorg and the version table, then applies that rule to
        /// Aggregated. Autorg_kek, any other mode, or an Autorg version not found by exact string
        /// match all leave the index at 0.
        /// </summary>
        public bool GetResultAggregated(clsAnaGuiResult cResult)
        {
            bool bRet = false;
            int iIndex = 0;

            //0.0 : 2.4.x
            //0.0 : 3.0.x 
            //1.0 : 3.1.x

            if (cResult.emAutorg.Equals(emAutorgAppIndex.Autorg))
            {
                for (int ii = 0; ii < AUTORG_VER_DETAILS.GetLength(0); ii++)
                {
                    if (cResult.AutorgVersion.Equals(AUTORG_VER_DETAILS[ii, 0]))
                    {
                        int.TryParse(AUTORG_VER_DETAILS[ii, 1], out iIndex);
                        break;
                    }
                }
            }
            else if (cResult.emAutorg.Equals(emAutorgAppIndex.Autorg_kek))
            {
                iIndex = 0;
            }
            if (iIndex == 0)
            {
                // NaN does not equal 0.0, so under rule 0 a NaN Aggregated counts as aggregated.
                // Under rule 1, NaN >= 0 is false.
                if (!cResult.Aggregated.Equals(0.0))
                {
                    bRet = true;
                }
            }
            else if (iIndex == 1)
            {
                if (cResult.Aggregated >= 0)
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Returns the message only when cResult.Def is false and GetResultAggregated reports
        /// aggregation, otherwise "".
        /// </summary>
        public string GetMsgAggregated(clsAnaGuiResult cResult)
        {
            string sRet = "";
            if (!cResult.Def)
            {
                if (GetResultAggregated(cResult))
                {
                    sRet = MSG_AGGREGATED;
                }
            }
            return sRet;
        }
    }

}
