using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;


namespace ImgAggrPrj_2
{
    public class clsGuinierAnalysis : IDisposable
    {
        /// <summary>
        /// Default for MaxSRg.
        /// </summary>
        const double DEF_MAX_SRG = 1.3;
        /// <summary>
        /// Placeholder text used whenever a value, or either end of a range, is NaN.
        /// </summary>
        const string DEF_STR = "---";
        const string MSG_AGGREGATED = "Possibly aggregated.";

        /// <summary>
        /// Decimal places for display: I0 and I0/c use 5, Rg and the s*Rg limits 2, q and q^2
        /// ranges 8, point ranges 0. getValStr rounds with the literals 2 and 5, so changing a
        /// constant here changes the format string but not the rounding.
        /// </summary>
        const int DIGIT_I0 = 5;
        const int DIGIT_RG = 2;
        const int DIGIT_RANGE = 8;
        const int DIGIT_RANGEPT = 0;


        /// <summary>
        /// Replaced by a clone in setAnaData; every fit and conversion reads its arrData.
        /// </summary>
        clsAnalysisData m_cAnalysisData = new clsAnalysisData();
        /// <summary>
        /// Working result: the fits read their inputs (cRangeXsq, dConc) from it and the getRgI0
        /// overloads write their outputs into it.
        /// </summary>
        clsAnaGuiResult m_cGuiAnaResult = new clsAnaGuiResult();

        clsCommon CLS_COMMON = new clsCommon();

        string m_sId = "";
        string m_sFileName = "";

        string m_sErrMsg = "";
        int m_iMinPoints = 10;
        double m_dMaxSRg = DEF_MAX_SRG;

        /// <summary>
        /// Unlike ResultData, this returns the stored object itself, so changes made through it
        /// reach later fits.
        /// </summary>
        public clsAnalysisData AnalysisData { get { return m_cAnalysisData; } }
        /// <summary>
        /// Returns a copy, so callers cannot change the stored result through it.
        /// </summary>
        public clsAnaGuiResult ResultData { get { return m_cGuiAnaResult.Clone(); } }
        public string Id { get { return m_sId; } }
        public string FileName { get { return m_sFileName; } }

        public string ErrMsg { get { return m_sErrMsg; } }
        public int MinPoints { get { return m_iMinPoints; } set { m_iMinPoints = value; } }
        public double MaxSRg { get { return m_dMaxSRg; } set { m_dMaxSRg = value; } }

        public clsGuinierAnalysis(
            string sId = "",
            string sFileName = "",
            clsAnalysisData cData = null,
            clsAnaGuiResult cResult = null,
            int iMinPt = 10
        )
        {
             // setAnaData clears the result and setGuiAnaData then replaces it, so a non-null
             // cResult overrides the id, file name and concentration set first.
             setAnaData(cData, sId, sFileName);
             // With the default null cResult, the result from setAnaData stays in place, but
             // ErrMsg is set to "Data is Null." even though construction went ahead.
             setGuiAnaData(cResult);
             m_iMinPoints = iMinPt;
         }

        ~clsGuinierAnalysis()
        {
            m_cAnalysisData = null;
            m_cGuiAnaResult = null;
            CLS_COMMON = null;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns false and leaves both stored objects unchanged when cData is null. Otherwise it
        /// resets the result, then copies id, file name and concentration into it only when they
        /// are non-empty or non-NaN.
        /// </summary>
        public bool setAnaData(clsAnalysisData cData, string sId, string sFileName)
        {
            bool bRet = false;

            if (cData == null)
            {
                m_sErrMsg = "Data is Null.";
                bRet = false;
            }
            else
            {
                // The data is cloned, so later changes by the caller do not reach this analysis.
                m_cAnalysisData = cData.Clone();
                m_cGuiAnaResult.Clear();

                m_sId = sId;
                m_sFileName = sFileName;

                if (m_sId.Length > 0)
                {
                    m_cGuiAnaResult.sId = m_sId;
                }

                if (m_sFileName.Length > 0)
                {
                    m_cGuiAnaResult.sFileName = m_sFileName;
                }

                if (!double.IsNaN(m_cAnalysisData.dConc))
                {
                    m_cGuiAnaResult.dConc = m_cAnalysisData.dConc;
                }

                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Replaces the whole result, ranges included, with a copy; the analysis data is not
        /// touched.
        /// </summary>
        public bool setGuiAnaData(clsAnaGuiResult cData)
        {
            bool bRet = false;

            if (cData == null)
            {
                m_sErrMsg = "Data is Null.";
                bRet = false;
            }
            else
            {
                m_cGuiAnaResult = cData.Clone();
                bRet = true;
            }
            return bRet;
        }

        public bool getAverageXsqY(ref PointF retAve)
        {
            // A false return leaves retAve at (0, 0).
            retAve = new System.Drawing.PointF();

            bool bRet = false;
            double dSumXsq = 0;
            double dSumY = 0;
            int iCnt = 0;

            for (int i = 0; i < m_cAnalysisData.arrData.Count; i++)
            {
                // Both bounds are inclusive; with a NaN range every comparison is false and no
                // point is counted.
                if(m_cAnalysisData.arrData[i].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                    m_cAnalysisData.arrData[i].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max)
                {
                    dSumXsq = dSumXsq + m_cAnalysisData.arrData[i].dFirstSq;
                    dSumY = dSumY + m_cAnalysisData.arrData[i].dLnI;
                    ++iCnt;
                }
            }
            
            if(iCnt == 0)
            {
                m_sErrMsg = "Not found the average values.";
                bRet = false;
            }
            else
            {
                double dAveXsq = dSumXsq / (double)iCnt;
                double dAveY = dSumY / (double)iCnt;

                // The means are narrowed to float here, and the unweighted fit subtracts these
                // float values from double data.
                retAve = new PointF((float)dAveXsq, (float)dAveY);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Weighted least squares for ln I = A + B q^2 with weight 1/(dLnSigma)^2; only points with
        /// I &gt; 0 and sigma &gt; 0 in the range are used.
        /// </summary>
        public bool getFormulaValue(ref double retA, ref double retB, ref double retErrA, ref double retErrB)
        {
            bool bRet = false;
            // Outputs start as NaN so a failed fit leaves nothing that looks like a result.
            retA = double.NaN;
            retB = double.NaN;
            retErrA = double.NaN;
            retErrB = double.NaN;

            decimal delta = 0;
	        decimal deltaErrA = 0;
	        decimal deltaErrB = 0;

            decimal U0 = 0;
            decimal U1 = 0;
            decimal U2 = 0;
            decimal V0 = 0;
            decimal V1 = 0;

	        // Counts the points used; with none, all four outputs stay NaN.
	        int	    i	= 0;

            for (int i1 = 0; i1 < m_cAnalysisData.arrData.Count; i1++)
            {
                if (m_cAnalysisData.arrData[i1].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                    m_cAnalysisData.arrData[i1].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max &&
                    m_cAnalysisData.arrData[i1].dI > 0 &&
                    m_cAnalysisData.arrData[i1].dSigma > 0  )
                {
                    // dLnSigma serves as the standard deviation of ln I, so a point with dLnSigma
                    // 0.1 gets weight 100.
                    double dvar = m_cAnalysisData.arrData[i1].dLnSigma;
                    double dvar1 = 1.0 / System.Math.Pow(dvar, 2.0);
                    double dx2 = dvar1 * m_cAnalysisData.arrData[i1].dFirstSq;
                    double dx3 = dvar1 * System.Math.Pow(m_cAnalysisData.arrData[i1].dFirstSq, 2.0);
                    double dy1 = dvar1 * m_cAnalysisData.arrData[i1].dLnI;
                    double dy2 = dvar1 * m_cAnalysisData.arrData[i1].dFirstSq * m_cAnalysisData.arrData[i1].dLnI;

                    // The sums are kept in decimal to lessen cancellation in U0*U2 - U1^2; a
                    // weight beyond decimal range throws OverflowException.
                    U0 = U0 + (decimal)dvar1;
                    U1 = U1 + (decimal)dx2;
                    U2 = U2 + (decimal)dx3;
                    V0 = V0 + (decimal)dy1;
                    V1 = V1 + (decimal)dy2;

                    ++i;
                }
            }

            if (i == 0)
            {  // Not found the value.
                m_sErrMsg = "No Data.";
            }
            else
            {  // Found the value.
                // Calculating A, B
                delta = U0 * U2 - (decimal)(System.Math.Pow((double)U1, 2.0));
                // Cramer's rule. Example: two points of weight 1 at q^2 = 0 and 1 with ln I = 2
                // and 1 give U0 = 2, U1 = 1, U2 = 1, V0 = 3, V1 = 1, delta = 1, so A = 2 and B =
                // -1.
                retA = (double)((1 / delta) * (V0 * U2 - V1 * U1));
                retB = (double)((1 / delta) * (U0 * V1 - U1 * V0));

                // Calculating dA, dB
                deltaErrA = U2 / delta; // dA=sqrt(cA)
                // Errors are the square roots of the diagonal of the inverse normal matrix: var(A)
                // = U2/delta, var(B) = U0/delta.
                retErrA = System.Math.Sqrt((double)deltaErrA);
                deltaErrB = U0 / delta; // dB=sqrt(cB)
                retErrB = System.Math.Sqrt((double)deltaErrB);

                bRet = true;
                System.Console.WriteLine("y = " + retA.ToString() + " + " + retB.ToString() + "x");
                System.Console.WriteLine("ErrA: " + retErrA.ToString() + " ErrB: " + retErrB.ToString());
            }
            return bRet;
        }

        //=======================
        // Formula:  Ln I = -(Rg^2 / 3) q^2 + Ln I0
        //=======================
        public bool getFormulaValue(ref double retInclination, ref double retIntercept)
        {
            bool bRet = false;
            retInclination = double.NaN;
            retIntercept = double.NaN;

            double dSumEq = 0;
            double dSumUnder = 0;
            int iCnt = 0;
            PointF cAve = new PointF();
            // The means come from the same range filter as the loop below, so both cover the same
            // points.
            if (!getAverageXsqY(ref cAve))
            {
                bRet = false;
            }
            else
            {
                // Unweighted least squares around the mean point: slope = sum(dx*dy)/sum(dx^2),
                // and the intercept makes the line pass through the mean.
                for (int i = 0; i < m_cAnalysisData.arrData.Count; i++)
                {
                    if (m_cAnalysisData.arrData[i].dFirstSq >= m_cGuiAnaResult.cRangeXsq.Min &&
                        m_cAnalysisData.arrData[i].dFirstSq <= m_cGuiAnaResult.cRangeXsq.Max)
                    {
                        double dXsq = m_cAnalysisData.arrData[i].dFirstSq - cAve.X;
                        double dY = m_cAnalysisData.arrData[i].dLnI - cAve.Y;
                        double dEq = dXsq * dY;
                        double dUnder = Math.Pow(dXsq, 2);

                        dSumEq = dSumEq + dEq;
                        dSumUnder = dSumUnder + dUnder;
                        ++iCnt;
                    }
                }

                if (iCnt == 0)
                {
                    bRet = false;
                    m_sErrMsg = "Not found the Inclination of the formula.";
                }
                else
                {
                    // If all points share one q^2, dSumUnder is 0 and the slope becomes NaN or
                    // infinite with no error set.
                    retInclination = dSumEq / dSumUnder;
                    retIntercept = -1 * retInclination * cAve.X + cAve.Y;
                    System.Console.WriteLine("Inc: " + retInclination.ToString() + " Int: " + retIntercept.ToString());
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Reads the slope and intercept that only the four-argument getRgI0 stores; the
        /// two-argument overload leaves them as they were.
        /// </summary>
        public double getLineValue(double dXsq)
        {
            double dRet = 0;

            dRet = m_cGuiAnaResult.dLineSlope * dXsq + m_cGuiAnaResult.dLineIntercept;

            return dRet;
        }

        /// <summary>
        /// dA and dB are the intercept and slope of ln I = A + B q^2 from the weighted fit.
        /// </summary>
        public bool getRgI0(double dA, double dB, double dErrA, double dErrB)
        {
            bool bRet = true;
            string sLog = "";

            double dVal = 0;

            // No quality score or aggregation flag is computed here, so after this call Quality
            // shows "---" and getMsgAggregated returns empty.
            m_cGuiAnaResult.dQuality = double.NaN;
            m_cGuiAnaResult.iAggregated = 0;

            m_cGuiAnaResult.dLineSlope = dB;
            m_cGuiAnaResult.dLineIntercept = dA;

            // The line ends are taken at the q^2 range ends for drawing; this must follow the
            // slope and intercept assignments because getLineValue reads them.
            dVal = getLineValue(m_cGuiAnaResult.cRangeXsq.Min);
            m_cGuiAnaResult.cLineFromPos = new PointF((float)(m_cGuiAnaResult.cRangeXsq.Min), (float)dVal);

            dVal = getLineValue(m_cGuiAnaResult.cRangeXsq.Max);
            m_cGuiAnaResult.cLineToPos = new PointF((float)(m_cGuiAnaResult.cRangeXsq.Max), (float)dVal);

            // From B = -Rg^2/3, Rg = sqrt(3|B|); e.g. B = -300 gives Rg = 30.
            m_cGuiAnaResult.dRg = Math.Sqrt(3 * Math.Abs(dB));
            // I0 = e^A; e.g. A = 2 gives about 7.389.
            m_cGuiAnaResult.dI0 = Math.Exp(dA);
            // dConc is NaN unless a concentration was set, which makes I0/c NaN and shows the
            // placeholder.
            m_cGuiAnaResult.dI0PerC = m_cGuiAnaResult.dI0 / m_cGuiAnaResult.dConc;

            // Error propagation d(sqrt(3|B|)) = 3 dB / (2 sqrt(3|B|)); e.g. B = -300, dB = 6 gives
            // 0.3.
            m_cGuiAnaResult.dDRg = 0.5 * Math.Pow(Math.Abs(dB) * 3, -0.5) * (dErrB * 3);
            // dI0 = I0 * dA because d(e^A)/dA = e^A.
            m_cGuiAnaResult.dDI0 = m_cGuiAnaResult.dI0 * dErrA;
            // Like dI0PerC, this is NaN when no concentration was set.
            m_cGuiAnaResult.dDI0PerC = m_cGuiAnaResult.dDI0 / m_cGuiAnaResult.dConc;

            sLog = sLog + " A: " + dA.ToString();
            sLog = sLog + " dA: " + dErrA.ToString();
            sLog = sLog + " B: " + dB.ToString();
            sLog = sLog + " dB: " + dErrB.ToString();

            sLog = sLog + " Rg: " + m_cGuiAnaResult.dRg.ToString();
            sLog = sLog + " dRg: " + m_cGuiAnaResult.dDRg.ToString();
            sLog = sLog + " I0: " + m_cGuiAnaResult.dI0.ToString();
            sLog = sLog + " dI0: " + m_cGuiAnaResult.dDI0.ToString();
            sLog = sLog + " I0/Per: " + m_cGuiAnaResult.dI0PerC.ToString();
            sLog = sLog + " dI0/Per: " + m_cGuiAnaResult.dDI0PerC.ToString();

            System.Console.WriteLine(sLog);

            // The return value reflects only whether the s*Rg limits could be set, not the fit
            // itself.
            bRet = setSRgLimit(m_cGuiAnaResult.cRangeXsq);

            return bRet;
        }

        /// <summary>
        /// Variant used with the unweighted fit; its error values come from getErrorValue, which
        /// weights by dSigma, not dLnSigma.
        /// </summary>
        public bool getRgI0(double dInclination, double dIntercept)
        {
            bool bRet = true;
            double dVarSigA = double.NaN;
            double dVarSigB = double.NaN;
            double dRg = 0;
            double dI0 = 0;

            // Unlike the four-argument overload, this does not set the line slope, intercept or
            // end points, nor reset Quality, Aggregated or dDI0PerC.
            m_cGuiAnaResult.dRg = Math.Sqrt(3 * Math.Abs(dInclination));
            m_cGuiAnaResult.dI0 = Math.Exp(dIntercept);
            m_cGuiAnaResult.dI0PerC = m_cGuiAnaResult.dI0 / m_cGuiAnaResult.dConc;

            // The errors use the same q^2 range as the fit, weighted by dSigma.
            if (getErrorValue(m_cGuiAnaResult.cRangeXsq, ref dVarSigA, ref dVarSigB))
            {
                if (!double.IsNaN(dVarSigB))
                {
                    dRg = 0.5 * Math.Pow(Math.Abs(dInclination) * 3, -0.5) * (dVarSigB * 3);
                }
                if (!double.IsNaN(dVarSigA))
                {
                    dI0 = m_cGuiAnaResult.dI0 * dVarSigA;
                }
            }

            // When an error is NaN or the error step fails, 0 is stored instead of NaN, so the
            // display shows "(0.00E+0)" rather than omitting the error.
            m_cGuiAnaResult.dDRg = dRg;
            m_cGuiAnaResult.dDI0 = dI0;

            System.Console.WriteLine("dRg: " + dRg.ToString() + " dI0: " + dI0.ToString());

            bRet = setSRgLimit(m_cGuiAnaResult.cRangeXsq);
            return bRet;
        }

        /// <summary>
        /// Converts the fitted q^2 range into s*Rg at the first and last indices, e.g. q from 0.01
        /// to 0.04 with Rg 30 gives 0.3 to 1.2.
        /// </summary>
        public bool setSRgLimit(clsDblRange cRangeXsq)
        {
            bool bRet = false;
            double dStart = double.NaN;
            double dEnd = double.NaN;
            double dLimitStart = double.NaN;
            double dLimitEnd = double.NaN;

            // A NaN at either end after the lookup means the q^2 range could not be mapped to
            // indices, and the stored limits are left as they were.
            clsDblRange cRangeIndex = new clsDblRange(double.NaN, double.NaN);
            m_cAnalysisData.getIndexRangeToAxisXSqRange(cRangeXsq, ref cRangeIndex);

            if (double.IsNaN(cRangeIndex.Min) || double.IsNaN(cRangeIndex.Max))
            {
                bRet = false;
            }
            else
            {
                // The index range is cast to int, which truncates any fractional index.
                dStart = m_cAnalysisData.arrData[((int)(cRangeIndex.Min))].dFirst;
                dEnd = m_cAnalysisData.arrData[((int)(cRangeIndex.Max))].dFirst;
                // The limits multiply q (dFirst), not q^2, by Rg, so dRg must already be set by
                // getRgI0.
                dLimitStart = dStart * m_cGuiAnaResult.dRg;
                dLimitEnd = dEnd * m_cGuiAnaResult.dRg;

                m_cGuiAnaResult.cSRgLimit = new clsDblRange(dLimitStart, dLimitEnd);
                bRet = true;
            }
            return bRet;
        }

        public void setLineEnable(bool bEnable)
        {
            m_cGuiAnaResult.bLineEnable = bEnable;
        }

        /// <summary>
        /// Point indices are zero-based here; the display adds 1 to each.
        /// </summary>
        public void setRangePt(double dStart, double dLast)
        {
            // Each point index is converted to q and to q^2 through the analysis data. The int
            // casts truncate fractional points, while cRangePt keeps the values as given. This
            // must run before any fit, because the fits read cRangeXsq.
            double  dFirst = 0;
            double  dEnd = 0;

            m_cGuiAnaResult.cRangePt = new clsDblRange(dStart, dLast);

            dFirst = m_cAnalysisData.getAxisXValueToIndex((int)(dStart));
            dEnd = m_cAnalysisData.getAxisXValueToIndex((int)(dLast));
            m_cGuiAnaResult.cRangeX = new clsDblRange(dFirst, dEnd);

            dFirst = m_cAnalysisData.getAxisXSqValueToIndex((int)(dStart));
            dEnd = m_cAnalysisData.getAxisXSqValueToIndex((int)(dLast));
            m_cGuiAnaResult.cRangeXsq = new clsDblRange(dFirst, dEnd);
        }

        public void setRangePt(int iStart, int iLast)
        {
            setRangePt((double)iStart, (double)iLast);
        }    
        
        public void setRangePt(clsDblRange cRangePt)
        {
            setRangePt(cRangePt.Min, cRangePt.Max);
        }

        /// <summary>
        /// Uses Rg and I0 rather than the stored line, so it also works for results loaded through
        /// setGuiAnaData. Example: Rg 30, I0 = e^2, q^2 0.001 gives 2 - 900 * 0.001 / 3 = 1.7.
        /// </summary>
        public double getApproxStraightValue(double dValXsq)
        { 
            double dRet = double.NaN;

            if((!double.IsNaN(m_cGuiAnaResult.dRg)) &&
                (!double.IsNaN(m_cGuiAnaResult.dI0)) &&
                (m_cGuiAnaResult.dI0 > 0))
            {
                double dRgP2 = Math.Pow(m_cGuiAnaResult.dRg, 2.0);
                double dTmp = dRgP2 * dValXsq;
                // Evaluates the Guinier line ln I0 - Rg^2 q^2 / 3 at the given q^2; NaN when Rg or
                // I0 is unusable.
                dRet = (-1 * (dTmp / 3)) + Math.Log(m_cGuiAnaResult.dI0);
            }
            return dRet;
        }

        /// <summary>
        /// Errors for a fit of q^2 weighted by 1/dSigma^2: the square roots of the diagonal of the
        /// inverse of [[sum w, sum w q^2], [sum w q^2, sum w q^4]]. Intensities do not enter.
        /// Example: weights 1 at q^2 = 0 and 1 give dInitial = 1, SigA = 1 and SigB = about 1.414.
        /// </summary>
        public bool getErrorValue(clsDblRange cRangeXsq, ref double retSigA, ref double retSigB)
        {
            bool bRet = false;
            retSigA = double.NaN;
		    retSigB = double.NaN;

            double    dInitial;

            double    dsum2	= 0;	//	u
            double    dsum1	= 0;	//	v
            double    dres	= 0;	//	resA			

	        int	    i	= 0;
	        double	x,y,var = 0.0;	//	Sigma2
	        double	x1,x2 = 0.0;
	        double  y2 = 0.0;


            for (i = 0; i < m_cAnalysisData.arrData.Count; i++)
            {
                // No filter on dSigma here; a zero sigma gives an infinite weight and a non-finite
                // result.
                if (m_cAnalysisData.arrData[i].dFirstSq >= (cRangeXsq.Min) &&
                    m_cAnalysisData.arrData[i].dFirstSq <= (cRangeXsq.Max))
                {
                    x = m_cAnalysisData.arrData[i].dSigma;
                    y = m_cAnalysisData.arrData[i].dFirstSq;
                    var = Math.Pow(x, 2);
                    x1 = 1 / var;
                    x2 = x1 * y;
                    y2 = x1 * Math.Pow(y, 2);

                    dsum2 = dsum2 + x1;
                    dsum1 = dsum1 + x2;
                    dres = dres + y2;
                }
            }
            // With no points in range every sum is 0, so both results come out NaN, yet the method
            // still returns true.
            dInitial = dsum2 * dres - Math.Pow(dsum1, 2);
            double d1 = dres / dInitial;
            retSigA = Math.Sqrt(d1);
            double d2 = dsum2 / dInitial;
            retSigB = Math.Sqrt(d2);
            bRet = true;


            return bRet;
        }

        /// <summary>
        /// Each end is rounded first and then formatted with the format string for iDecPlace,
        /// joined by " to ".
        /// </summary>
        public string getRangeStr(clsDblRange cRange, int iDecPlace)
        {
            string sRet = DEF_STR;
            double  dMin = 0;
            double  dMax = 0;
            string  sFormat = CLS_COMMON.getFormatStrDecimalValue(iDecPlace);

            if(!double.IsNaN(cRange.Min) && !double.IsNaN(cRange.Max))
            {
                dMin = CLS_COMMON.getRoundNumeric(cRange.Min, iDecPlace);
                dMax = CLS_COMMON.getRoundNumeric(cRange.Max, iDecPlace);
                sRet = dMin.ToString(sFormat) + " to " + dMax.ToString(sFormat);
            }
            return sRet;
        }

        /// <summary>
        /// Modes other than the four handled return an empty string, not the "---" placeholder.
        /// </summary>
        public string getRangeStr(clsAnaGuiResult cResult, emValueMode emVal)
        {
            string sRet = "";
            clsDblRange cRange;

            switch (emVal)
            {
                case emValueMode.RangeQ2:
                    sRet = getRangeStr(cResult.cRangeXsq, DIGIT_RANGE);
                    break;
                case emValueMode.RangeQ:
                    sRet = getRangeStr(cResult.cRangeX, DIGIT_RANGE);
                    break;
                case emValueMode.RangePt:
                    // Shown one-based, e.g. stored points 0 to 9 appear as "1 to 10".
                    cRange = new clsDblRange(cResult.cRangePt.Min + 1, cResult.cRangePt.Max + 1);
                    sRet = getRangeStr(cRange, DIGIT_RANGEPT); // no decimal  
                    break;
                case emValueMode.Limit:
                    sRet = getRangeStr(cResult.cSRgLimit, DIGIT_RG);
                    break;
            }
            return sRet;
        }

        /// <summary>
        /// Any NaN value, or an unhandled mode, returns "---". A non-NaN error is appended in
        /// scientific notation with two decimals, e.g. 0.3 as "3.00E-1".
        /// </summary>
        public string getValStr(clsAnaGuiResult cResult, emValueMode emVal)   
        {
            string sRet = "";
            double  dVal = 0;

            sRet = DEF_STR;

            switch(emVal)
            {
                case emValueMode.Rg:
                    if(!double.IsNaN(cResult.dRg))
                    {
                        dVal = CLS_COMMON.getRoundNumeric(cResult.dRg, 2);
                        sRet = dVal.ToString(CLS_COMMON.getFormatStrDecimalValue(DIGIT_RG));
                        if (!double.IsNaN(cResult.dDRg))
                        {
                            sRet = sRet + " (" + cResult.dDRg.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.I0:
                    if(!double.IsNaN(cResult.dI0))
                    {
                        dVal = CLS_COMMON.getRoundNumeric(cResult.dI0, 5);
                        sRet = dVal.ToString(CLS_COMMON.getFormatStrDecimalValue(DIGIT_I0));
                        if (!double.IsNaN(cResult.dDI0))
                        {
                            sRet = sRet + " (" + cResult.dDI0.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.I0PerC:
                    if(!double.IsNaN(cResult.dI0PerC))
                    {
                        dVal = CLS_COMMON.getRoundNumeric(cResult.dI0PerC, 5);
                        sRet = dVal.ToString(CLS_COMMON.getFormatStrDecimalValue(DIGIT_I0));
                        if (!double.IsNaN(cResult.dDI0PerC))
                        {
                            sRet = sRet + " (" + cResult.dDI0PerC.ToString("0.00E+0") + ")";
                        }
                    }
                    break;
                case emValueMode.Quality:
                    if(!double.IsNaN(cResult.dQuality))
                    {
                        // The "%" format multiplies by 100, so 0.87 shows as "87%".
                        sRet = cResult.dQuality.ToString("#0%");
                    }
                    break;
            }
            return sRet;
        }

        /// <summary>
        /// Any positive iAggregated gives the message and zero or below gives an empty string, so
        /// only a result whose flag was set outside the four-argument getRgI0 can show it.
        /// </summary>
        public string getMsgAggregated(clsAnaGuiResult cResult)
        {
            string sRet = "";

            if(cResult.iAggregated > 0)
            {
                sRet = MSG_AGGREGATED;
            }

            return sRet;
        }
    }
}
