/*
 * Holds capture, range-plot, output and scale-fit options as public mutable fields. Clone makes a
 * field-by-field copy, and Clear returns an existing instance to the same values the field
 * initializers give a new one. The explicit ICloneable.Clone forwards to the typed Clone, so
 * copies made through the interface and directly come out the same.
 */
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    public class clsSettingInfo:ICloneable
    {
        public bool bCapInfo = false;
        public int iCapInfoSpace = 0;

        public bool bCapScale = false;
        public double dCapImgRaito = 0.0;
        public int iCapImgWidth = 0;
        public int iCapImgHeight = 0;
        public string sCapFile = "";

        public SeriesChartType emRngPltType = SeriesChartType.Point;
        public bool bRngPltMark = false;

        public PointF cRngStart = new PointF();
        public PointF cRngLast = new PointF();

        public string sOutPath = "";
        public bool bOutIndiv = false;
        public bool bOutCollect = false;
        public string sOutCollect = "";

        public int iSclFitMode = 0;
        /// <summary>
        /// Both bounds start as NaN, and Clear restores that same NaN pair.
        /// </summary>
        public clsDblRange cSclRange = new clsDblRange(double.NaN, double.NaN);

        public PointF cDefResetRangeStart = new PointF();
        public PointF cDefResetRangeLast = new PointF();

        #region ICloneable 멤버

        /// <summary>
        /// Any field added to this class must also be copied here and reset in Clear, or clones and
        /// resets will keep stale values. cSclRange is rebuilt from Min and Max rather than
        /// assigned, so the clone does not hold the original's range object.
        /// </summary>
        public clsSettingInfo Clone()
        {
            return new clsSettingInfo()
            {
                bCapInfo = this.bCapInfo,
                iCapInfoSpace = this.iCapInfoSpace,

                bCapScale = this.bCapScale,
                dCapImgRaito = this.dCapImgRaito,
                iCapImgWidth = this.iCapImgWidth,
                iCapImgHeight = this.iCapImgHeight,
                sCapFile = this.sCapFile,

                emRngPltType = this.emRngPltType,
                bRngPltMark = this.bRngPltMark,

                cRngStart = new PointF(this.cRngStart.X, this.cRngStart.Y),
                cRngLast = new PointF(this.cRngLast.X, this.cRngLast.Y),

                sOutPath = this.sOutPath,
                bOutIndiv = this.bOutIndiv,
                bOutCollect = this.bOutCollect,
                sOutCollect = this.sOutCollect,

                iSclFitMode = this.iSclFitMode,
                cSclRange = new clsDblRange(this.cSclRange.Min, this.cSclRange.Max),

                cDefResetRangeStart = new PointF(this.cDefResetRangeStart.X, this.cDefResetRangeStart.Y),
                cDefResetRangeLast = new PointF(this.cDefResetRangeLast.X, this.cDefResetRangeLast.Y)
            };
        }

        /// <summary>
        /// Explicit interface implementation returning object, so code using the class directly
        /// gets the typed Clone with no cast.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion

        /// <summary>
        /// Assigns a new clsDblRange instead of changing the current one, so code still holding the
        /// old range object keeps its old bounds.
        /// </summary>
        public void Clear()
        {
            bCapInfo = false;
            iCapInfoSpace = 0;

            bCapScale = false;
            dCapImgRaito = 0.0;
            iCapImgWidth = 0;
            iCapImgHeight = 0;
            sCapFile = "";

            emRngPltType = SeriesChartType.Point;
            bRngPltMark = false;

            cRngStart = new PointF();
            cRngLast = new PointF();

            sOutPath = "";
            bOutIndiv = false;
            bOutCollect = false;
            sOutCollect = "";

            iSclFitMode = 0;
            cSclRange = new clsDblRange(double.NaN, double.NaN);

            cDefResetRangeStart = new PointF();
            cDefResetRangeLast = new PointF();
        }
    }
}
