/*
 * Keeps a list of points (stAnalysisData) together with three scalar values and six cached min/max
 * ranges, and answers queries over that list. Lookups by X or by dFirstSq first snap the requested
 * value to the nearest stored one with getAxisXValToApprox, then search arrData for the first
 * point holding exactly that value. Range queries take the points inside an inclusive window and
 * report the smallest and largest value of a chosen column, plus the X positions of those
 * extremes. No method sorts arrData, so every index refers to the list's current order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    public class clsAnalysisData : ICloneable
    {
        public double dConc        = 0.0;
        public double dMulti       = 0.0;
        public double dFactor      = 0.0;

        /// <summary>
        /// Each range starts as (NaN, NaN), the same value that Clear puts back.
        /// </summary>
        public clsDblRange          cXMaxMin    = new clsDblRange(Double.NaN, Double.NaN);
        public clsDblRange          cXSqMaxMin  = new clsDblRange(Double.NaN, Double.NaN);
        public clsDblRange          cIMaxMin    = new clsDblRange(Double.NaN, Double.NaN);
        public clsDblRange          cLogMaxMin  = new clsDblRange(Double.NaN, Double.NaN);
        public clsDblRange          cIQ2MaxMin  = new clsDblRange(Double.NaN, Double.NaN);
        public clsDblRange          cLnMaxMin   = new clsDblRange(Double.NaN, Double.NaN);

        /// <summary>
        /// Points in the order they were added; the indexes returned below are positions in this
        /// list.
        /// </summary>
        public List<stAnalysisData> arrData     = new List<stAnalysisData>();

        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        public clsAnalysisData Clone()
        {
            clsAnalysisData retObj = new clsAnalysisData();

            retObj.dFactor      = this.dFactor;
            retObj.dMulti       = this.dMulti;
            retObj.dConc        = this.dConc;

            // Each range is rebuilt from its Min and Max, so the copy never shares a range object
            // with the original.
            retObj.cXMaxMin   = new clsDblRange(this.cXMaxMin.Min, this.cXMaxMin.Max);
            retObj.cXSqMaxMin = new clsDblRange(this.cXSqMaxMin.Min, this.cXSqMaxMin.Max);
            retObj.cIMaxMin   = new clsDblRange(this.cIMaxMin.Min, this.cIMaxMin.Max);
            retObj.cLogMaxMin = new clsDblRange(this.cLogMaxMin.Min, this.cLogMaxMin.Max);
            retObj.cIQ2MaxMin = new clsDblRange(this.cIQ2MaxMin.Min, this.cIQ2MaxMin.Max);
            retObj.cLnMaxMin  = new clsDblRange(this.cLnMaxMin.Min, this.cLnMaxMin.Max);

            // With an empty source the copy keeps its own new empty list; otherwise the elements
            // go into a new list, so adding or removing points in the copy leaves the original's
            // list unchanged.
            if (this.arrData.Count > 0)
            {
                retObj.arrData  = new List<stAnalysisData>(this.arrData);
            }

            return retObj;
        }
        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Clear()
        {
            this.dConc      = 0.0;
            this.dMulti     = 0.0;
            this.dFactor    = 0.0;
            // The ranges are replaced with new objects instead of being modified, so a range
            // reference taken earlier keeps its old Min and Max.
            this.cXMaxMin   = new clsDblRange(Double.NaN, Double.NaN);
            this.cXSqMaxMin = new clsDblRange(Double.NaN, Double.NaN);
            this.cIMaxMin   = new clsDblRange(Double.NaN, Double.NaN);
            this.cLogMaxMin = new clsDblRange(Double.NaN, Double.NaN);
            this.cIQ2MaxMin = new clsDblRange(Double.NaN, Double.NaN);
            this.cLnMaxMin  = new clsDblRange(Double.NaN, Double.NaN);

            // The list is emptied in place, so any holder of the arrData reference also sees it
            // become empty.
            this.arrData.Clear();
        }

        /// <summary>
        /// Returns the stored X (or dFirstSq) closest to dApprox by absolute difference. Example:
        /// for X values 0.1, 0.3 and 0.5 with dApprox 0.35, the distances are 0.25, 0.05 and 0.15,
        /// so 0.3 is returned. The switch selects a column only for X and Xsq.
        /// </summary>
        public double getAxisXValToApprox(emMaxMinType emType, double dApprox)
        {
            double retRet = Double.NaN;
            double dTmp = 0;
            double dMin = double.MaxValue;
            double dVal = 0;

            for (int i = 0; i < this.arrData.Count; i++)
            {
                switch(emType)
                {
                    case emMaxMinType.X:
                        dVal = this.arrData[i].dFirst;
                        break;
                    case emMaxMinType.Xsq:
                        dVal = this.arrData[i].dFirstSq;
                        break;
                }
                dTmp = Math.Abs(dVal - dApprox);
                // The strict less-than keeps the earliest point on a tie. With no points, or with
                // a NaN dApprox, where every comparison is false, the result stays NaN.
                if (dTmp < dMin)
                {
                    retRet  = dVal;
                    dMin    = dTmp;
                }
            }

            return retRet;
        }

        /// <summary>
        /// Copies every point whose X lies in cRangeX, both ends included, into retArrData in list
        /// order, and returns true if at least one point matched. retArrData is cleared first, so
        /// it must not be null and anything it held before is lost.
        /// </summary>
        public bool GetArrDataToRange(clsDblRange cRangeX, ref List<stAnalysisData> retArrData)
        {
            retArrData.Clear();
            bool bRet = false;

            for (int i = 0; i < this.arrData.Count; i++)
            {
                if ((this.arrData[i].dFirst >= cRangeX.Min) && (this.arrData[i].dFirst <= cRangeX.Max))
                { 
                    stAnalysisData stTmp = this.arrData[i];
                    retArrData.Add(stTmp);
                }
            }

            if (retArrData.Count > 0)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Within the inclusive X window, finds the smallest and largest value of the column chosen
        /// by emType. retMaxMin gets those two values, and retMaxMinX gets the X positions of the
        /// two points that hold them in ascending order, which is not the window's span. Example:
        /// points at X=1, 2 and 3 with I=5, 9 and 2 give retMaxMin (2, 9); the minimum is at X=3
        /// and the maximum at X=2, so retMaxMinX is (2, 3). Returns false if no point falls in the
        /// window.
        /// </summary>
        public bool GetMaxMinToRangeX(clsDblRange cRangeX, emMaxMinType emType, ref clsDblRange retMaxMinX, ref clsDblRange retMaxMin)
        {
            bool bRet = false;

            // Both outputs are set to NaN ranges before the scan, so after a false return the
            // caller holds these ranges instead of its previous objects.
            retMaxMin = new clsDblRange(Double.NaN, Double.NaN);
            retMaxMinX = new clsDblRange(Double.NaN, Double.NaN);

            double dTmpMin = Double.NaN;
            double dTmpMax = Double.NaN;
            double dTmpMinX = Double.NaN;
            double dTmpMaxX = Double.NaN;

            for (int i = 0; i < this.arrData.Count; i++)
            {
                if ((this.arrData[i].dFirst >= cRangeX.Min) && (this.arrData[i].dFirst <= cRangeX.Max))
                {
                    double dVal  = 0.0;
                    double dValX = 0.0;

                    switch (emType)
                    {
                        case emMaxMinType.X:
                            dVal = this.arrData[i].dFirst;
                            break;
                        case emMaxMinType.Xsq:
                            dVal = this.arrData[i].dFirstSq;
                            break;
                        case emMaxMinType.I:
                            dVal = this.arrData[i].dI;
                            break;
                        case emMaxMinType.Sigma:
                            dVal = this.arrData[i].dSigma;
                            break;
                        case emMaxMinType.LogI:
                            dVal = this.arrData[i].dLogI;
                            break;
                        case emMaxMinType.LogSigma:
                            dVal = this.arrData[i].dLogSigma;
                            break;
                        case emMaxMinType.IQ2:
                            dVal = this.arrData[i].dIQ2;
                            break;
                        case emMaxMinType.IQ2Sigma:
                            dVal = this.arrData[i].dIQ2Sigma;
                            break;
                        case emMaxMinType.LnI:
                            dVal = this.arrData[i].dLnI;
                            break;
                        case emMaxMinType.LnSigma:
                            dVal = this.arrData[i].dLnSigma;
                            break;
                    }

                    dValX = this.arrData[i].dFirst;

                    // The first point inside the window sets both extremes, since comparisons
                    // against the NaN starting values would always be false.
                    if (Double.IsNaN(dTmpMin))
                    {
                        dTmpMin  = dVal;
                        dTmpMinX = dValX;
                    }
                    if (Double.IsNaN(dTmpMax))
                    {
                        dTmpMax  = dVal;
                        dTmpMaxX = dValX;
                    }

                    // Because the comparisons are strict, the earliest point is kept when several
                    // points share an extreme value.
                    if (dTmpMin > dVal)
                    {
                        dTmpMin  = dVal;
                        dTmpMinX = dValX;
                    }
                    if (dTmpMax < dVal)
                    {
                        dTmpMax  = dVal;
                        dTmpMaxX = dValX;
                    }
                }
            }

            if ((!Double.IsNaN(dTmpMin)) && (!Double.IsNaN(dTmpMax)))
            {
                if (dTmpMax < dTmpMin)
                {
                    double tmp = dTmpMin;
                    dTmpMin     = dTmpMax;
                    dTmpMax     = tmp;
                }
                // The minimum can sit at a larger X than the maximum, so the two X positions are
                // put in order before they are stored.
                if (dTmpMaxX < dTmpMinX)
                {
                    double tmp = dTmpMinX;

                    dTmpMinX = dTmpMaxX;
                    dTmpMaxX = tmp;
                }

                retMaxMin   = new clsDblRange(dTmpMin, dTmpMax);
                retMaxMinX  = new clsDblRange(dTmpMinX, dTmpMaxX);

                bRet = true;
            }


            return bRet;
        }

        /// <summary>
        /// 全点での指定列の最小・最大（点がないときは NaN）
        /// </summary>
        public clsDblRange GetMaxMin(emMaxMinType emType)
        {
            clsDblRange cX = null;
            clsDblRange cRet = null;
            // The window from negative to positive infinity takes in every point whose X is not
            // NaN. cX receives the X positions of the extremes and is then discarded.
            GetMaxMinToRangeX(new clsDblRange(Double.NegativeInfinity, Double.PositiveInfinity), emType, ref cX, ref cRet);
            return cRet;
        }

        /// <summary>
        /// Same as GetMaxMinToRangeX, but the window and the returned X range are in X squared.
        /// </summary>
        public bool GetMaxMinToRangeXSq(clsDblRange cRangeXSq, emMaxMinType emType, ref clsDblRange retMaxMinX, ref clsDblRange retMaxMin)
        {
            bool bRet = false;

            retMaxMin = new clsDblRange(Double.NaN, Double.NaN);
            retMaxMinX = new clsDblRange(Double.NaN, Double.NaN);

            double dTmpMin = Double.NaN;
            double dTmpMax = Double.NaN;
            double dTmpMinX = Double.NaN;
            double dTmpMaxX = Double.NaN;

            for (int i = 0; i < this.arrData.Count; i++)
            {
                // Both the window test and the returned X positions use dFirstSq. The value
                // columns are read the same way as in GetMaxMinToRangeX.
                if ((this.arrData[i].dFirstSq >= cRangeXSq.Min) && (this.arrData[i].dFirstSq <= cRangeXSq.Max))
                {
                    double dVal = 0.0;
                    double dValX = 0.0; 

                    switch (emType)
                    {
                        case emMaxMinType.X:
                            dVal = this.arrData[i].dFirst;
                            break;
                        case emMaxMinType.Xsq:
                            dVal = this.arrData[i].dFirstSq;
                            break;
                        case emMaxMinType.I:
                            dVal = this.arrData[i].dI;
                            break;
                        case emMaxMinType.Sigma:
                            dVal = this.arrData[i].dSigma;
                            break;
                        case emMaxMinType.LogI:
                            dVal = this.arrData[i].dLogI;
                            break;
                        case emMaxMinType.LogSigma:
                            dVal = this.arrData[i].dLogSigma;
                            break;
                        case emMaxMinType.IQ2:
                            dVal = this.arrData[i].dIQ2;
                            break;
                        case emMaxMinType.IQ2Sigma:
                            dVal = this.arrData[i].dIQ2Sigma;
                            break;
                        case emMaxMinType.LnI:
                            dVal = this.arrData[i].dLnI;
                            break;
                        case emMaxMinType.LnSigma:
                            dVal = this.arrData[i].dLnSigma;
                            break;
                    }

                    dValX = this.arrData[i].dFirstSq;

                    if (Double.IsNaN(dTmpMin))
                    {
                        dTmpMin  = dVal;
                        dTmpMinX = dValX;
                    }
                    if (Double.IsNaN(dTmpMax))
                    {
                        dTmpMax  = dVal;
                        dTmpMaxX = dValX;
                    }

                    if (dTmpMin > dVal)
                    {
                        dTmpMin  = dVal;
                        dTmpMinX = dValX;
                    }
                    if (dTmpMax < dVal)
                    {
                        dTmpMax  = dVal;
                        dTmpMaxX = dValX;
                    }
                }
            }

            if ((!Double.IsNaN(dTmpMin)) && (!Double.IsNaN(dTmpMax)))
            {
                if (dTmpMax < dTmpMin)
                {
                    double tmp = dTmpMin;
                    dTmpMin     = dTmpMax;
                    dTmpMax     = tmp;
                }
                if (dTmpMaxX < dTmpMinX)
                {
                    double tmp = dTmpMinX;

                    dTmpMinX = dTmpMaxX;
                    dTmpMaxX = tmp;
                }

                retMaxMin   = new clsDblRange(dTmpMin, dTmpMax);
                retMaxMinX  = new clsDblRange(dTmpMinX, dTmpMaxX);

                bRet = true;
            }


            return bRet;
        }

        /// <summary>
        /// Snaps dVal to the nearest stored X, then returns the first index holding exactly that X.
        /// The exact comparison succeeds because the snapped value was read from this same list. If
        /// the list is empty the snapped value is NaN, which equals nothing, so the result is -1.
        /// </summary>
        public int getIndexToAxisXVal(double dVal)
        {
            int iRetRet = -1;

            dVal = this.getAxisXValToApprox(emMaxMinType.X, dVal);

            for (int i = 0; i < this.arrData.Count; i++)
            {
                if (this.arrData[i].dFirst == dVal)
                {
                    iRetRet = i;
                    break;
                }
            }

            return iRetRet;
        }
        /// <summary>
        /// Double.TryParse uses the current culture's number format; text that does not parse
        /// returns -1 without a search.
        /// </summary>
        public int getIndexToAxisXVal(string sVal)
        {
            int iRetRet     = -1;
            double dVal     = Double.NaN;

            if (Double.TryParse(sVal, out dVal))
            {
                dVal = this.getAxisXValToApprox(emMaxMinType.X, dVal);

                for (int i = 0; i < this.arrData.Count; i++)
                {
                    if (this.arrData[i].dFirst == dVal)
                    {
                        iRetRet = i;
                        break;
                    }
                }
            }


            return iRetRet;
        }

        /// <summary>
        /// Returns the X of the point at idx, or NaN when idx is outside 0 to Count-1.
        /// </summary>
        public double GetAxisXValueToIndex(int idx)
        {
            double dRetVal = Double.NaN;

            if ((idx >= 0) && (idx < this.arrData.Count))
            {
                dRetVal = this.arrData[idx].dFirst;
            }

            return dRetVal;
        }

        /// <summary>
        /// Uses the same snap-then-first-match search as getIndexToAxisXVal, but on dFirstSq.
        /// </summary>
        public int GetIndexToAxisXSqVal(double dVal)
        {
            int iRetRet = -1;

            dVal = this.getAxisXValToApprox(emMaxMinType.Xsq, dVal);

            for (int i = 0; i < this.arrData.Count; i++)
            {
                if (this.arrData[i].dFirstSq == dVal)
                {
                    iRetRet = i;
                    break;
                }
            }

            return iRetRet;
        }
        /// <summary>
        /// Parses using the current culture; text that does not parse returns -1.
        /// </summary>
        public int GetIndexToAxisXSqVal(string sVal)
        {
            int iRetRet     = -1;
            double dVal     = Double.NaN;

            if (Double.TryParse(sVal, out dVal))
            {
                dVal = this.getAxisXValToApprox(emMaxMinType.Xsq, dVal);

                for (int i = 0; i < this.arrData.Count; i++)
                {
                    if (this.arrData[i].dFirstSq== dVal)
                    {
                        iRetRet = i;
                        break;
                    }
                }
            }


            return iRetRet;
        }

        /// <summary>
        /// Passes the range's Min and Max on to the two-value overload.
        /// </summary>
        public void GetIndexRangeToAxisXSqRange(clsDblRange cRngXSq, ref clsDblRange cRetRng)
        {
            this.GetIndexRangeToAxisXSqRange(cRngXSq.Min, cRngXSq.Max, ref cRetRng);
        }
        /// <summary>
        /// Turns both ends into point indexes, each snapped to the nearest stored dFirstSq, and
        /// returns them as a range of doubles; for an empty list both ends are -1. The ends are not
        /// reordered, so a reversed input gives a reversed index range.
        /// </summary>
        public void GetIndexRangeToAxisXSqRange(double dRngXSqMin, double dRngXSqMax, ref clsDblRange cRetRng)
        {
            cRetRng = new clsDblRange(double.NaN, double.NaN);

            int iRngIdxMin = this.GetIndexToAxisXSqVal(dRngXSqMin);
            int iRngIdxMax = this.GetIndexToAxisXSqVal(dRngXSqMax);

            cRetRng = new clsDblRange(iRngIdxMin, iRngIdxMax);
        }



        /// <summary>
        /// Returns dFirstSq of the point at idx, or NaN for an index outside the list.
        /// </summary>
        public double GetAxisXSqValueToIndex(int idx)
        {
            double dRetVal = Double.NaN;

            if ((idx >= 0) && (idx < this.arrData.Count))
            {
                dRetVal = this.arrData[idx].dFirstSq;
            }

            return dRetVal;
        }
    }
}
