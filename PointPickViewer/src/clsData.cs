using System;

namespace PointPickViewer
{
    public class clsData : ICloneable
    {
        #region "Public Property"
        public double Col1 { set; get; }
        /// <summary>
        /// Stays NaN unless the three-argument constructor computes it, so parameterless instances
        /// and negative inputs carry NaN.
        /// </summary>
        public double LogCol1 { set; get; } = double.NaN;
        public double Col2 { set; get; }
        public double LogCol2 { set; get; } = double.NaN;
        public double Se { set; get; }
        #endregion


        #region "Constructor"
        public clsData() { }
        public clsData(double dCol1, double dCol2, double dSe)
        {
            Col1 = dCol1;
            Col2 = dCol2;
            Se = dSe;

            // Only non-negative values get a logarithm; a negative keeps NaN, and zero gives
            // negative infinity from Math.Log10.
            if (Col1 >= 0)
            {
                LogCol1 = Math.Log10(Col1);
            }

            if (Col2 >= 0)
            {
                LogCol2 = Math.Log10(Col2);
            }
        }

        #endregion


        #region "Public Method"

        public clsData Clone()
        {
            // Copies the stored log fields instead of recomputing them, so a clone keeps whatever
            // values were set.
            return new clsData()
            {
                Col1 = this.Col1,
                LogCol1 = this.LogCol1,
                Col2 = this.Col2,
                LogCol2 = this.LogCol2,
                Se = this.Se,
            };
        }

        //クローンの定型文
        object ICloneable.Clone()
        {
            // The interface version returns the typed copy boxed as object.
            return this.Clone();
        }

        #endregion
    }
}
