using System;
using System.Linq;
using System.Drawing;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// Result of one Guinier analysis; NaN marks values not yet computed, and the formatting code
    /// shows them as "---".
    /// </summary>
    public class clsAnaGuiResult : ICloneable
    {
        public string   sId = "";   //A string to identify this result such as subject or category
        public string   sFileName = "";   //The Image file name that been used for analysis
        public double   dFactor = double.NaN;   //update_20180910 add
        public double   dConc = double.NaN;   //The concentration level in mg/ml
        public string   sXType = "";   //Q vs Q^2
        /// <summary>
        /// The three ranges describe the same selection in q, q^2 and point index; setRangePt sets
        /// all of them together.
        /// </summary>
        public clsDblRange cRangeX = new clsDblRange(double.NaN, double.NaN);   //Q value range specified by the user
        public clsDblRange cRangeXsq = new clsDblRange(double.NaN, double.NaN);   //Q^2 value range specified by the user
        public clsDblRange cRangePt = new clsDblRange(double.NaN, double.NaN);   //Point range specified by the user
        /// <summary>
        /// Each range is a new object on Clone, so copies do not share them with the original.
        /// </summary>
        public clsDblRange cSRgLimit = new clsDblRange(double.NaN, double.NaN);   //S*Rg Limit upper and lower range

        public double   dRg = double.NaN;   //Radius of Gyration
        public double   dDRg = double.NaN;   //Sigma value Radius of Gyration
        public double   dI0 = double.NaN;   //Extrapolated scattering intensity at zero Q Value
        public double   dDI0 = double.NaN;   //Simga Valuue Extrapolated scattering intensity
        public double   dI0PerC = double.NaN;   //I0 / rnough concentration
        public double   dDI0PerC = double.NaN;   //Sigma Valuue I0 / rnough concentration

        public bool     bLineEnable;   // Line display modea update 20180716
        /// <summary>
        /// Set from B of the weighted fit; getLineValue uses it together with dLineIntercept.
        /// </summary>
        public double   dLineSlope;   // Linear approximate straight line Slope value a = B * X + C  
        public double   dLineIntercept;   // Linear approximate straight line Intercept value a = B * X + C  
        public System.Drawing.PointF cLineFromPos = new PointF();  //Position of Line
        public System.Drawing.PointF cLineToPos = new PointF();  //Position of Line

        public double   dQuality = double.NaN;   //The quality of fit
        /// <summary>
        /// Only values above 0 mean aggregated; 0 is the cleared value.
        /// </summary>
        public int     iAggregated;   //Aggregated flag, possbile to aggregrated if > 0


        public clsAnaGuiResult Clone()   //update20180914 Add.
        {
            clsAnaGuiResult cRet = new clsAnaGuiResult()
            {
                sId = sId,
                sFileName = sFileName,
                dFactor = dFactor,
                dConc = dConc,
                sXType = sXType,
                cRangeX = new clsDblRange(cRangeX.Min, cRangeX.Max),
                cRangeXsq = new clsDblRange(cRangeXsq.Min, cRangeXsq.Max),
                cRangePt = new clsDblRange(cRangePt.Min, cRangePt.Max),
                cSRgLimit = new clsDblRange(cSRgLimit.Min, cSRgLimit.Max),
                dRg = dRg,
                dDRg = dDRg,
                dI0 = dI0,
                dDI0 = dDI0,
                dI0PerC = dI0PerC,
                dDI0PerC = dDI0PerC,
                bLineEnable = bLineEnable,
                dLineSlope = dLineSlope,
                dLineIntercept = dLineIntercept,
                cLineFromPos = new PointF(cLineFromPos.X, cLineFromPos.Y),
                cLineToPos = new PointF(cLineToPos.X, cLineToPos.Y),
                dQuality = dQuality,
                iAggregated = iAggregated
            };
            return cRet;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Returns every field to its initial value: NaN for numbers not yet computed, 0 for line
        /// values and the flag.
        /// </summary>
        public void Clear()
        {
            sId = "";
            sFileName = "";
            dFactor = double.NaN;
            dConc = double.NaN;
            sXType = "";
            cRangeX = new clsDblRange(double.NaN, double.NaN);
            cRangeXsq = new clsDblRange(double.NaN, double.NaN);
            cRangePt = new clsDblRange(double.NaN, double.NaN);
            cSRgLimit = new clsDblRange(double.NaN, double.NaN);

            dRg = double.NaN;
            dDRg = double.NaN;
            dI0 = double.NaN;
            dDI0 = double.NaN;
            dI0PerC = double.NaN;
            dDI0PerC = double.NaN;

            bLineEnable = false;
            dLineSlope = 0;
            dLineIntercept = 0;
            cLineFromPos = new PointF();
            cLineToPos = new PointF();

            dQuality = double.NaN;
            iAggregated = 0;
        }
    }
}
