/*
 * Holds a line's enable flag, slope, intercept and two endpoint positions as public fields. Clone
 * returns an independent copy of all five fields, and Clear resets them to zero values.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
namespace SAngler
{
    /// <summary>
    /// Contains the Guinier Line data
    /// </summary>
    public class clsGuinierLine: ICloneable
    {
        public bool bEnable;                                 // enable                     
        public double dSlope;                                // slope     
        public double dIntercept;                            // intercept
        public PointF cFromPos;                              // from position
        public PointF cToPot;                                // to position

        /// <summary>
        /// Builds a new instance field by field, so the caller gets an independent copy rather than
        /// a shared reference.
        /// </summary>
        public clsGuinierLine Clone()
        {
            clsGuinierLine c = new clsGuinierLine();

            c.bEnable = this.bEnable;
            c.dSlope = this.dSlope;
            c.dIntercept = this.dIntercept;
 
            // PointF is a value type, so plain assignment would also copy it.
            c.cFromPos = new PointF(this.cFromPos.X, this.cFromPos.Y);
            c.cToPot = new PointF(this.cToPot.X, this.cToPot.Y);

            return c;   
        }

        // Implement IClonable's Clone() method.
        object ICloneable.Clone() => this.Clone();
        /// <summary>
        /// Clear the parameters 
        /// </summary>
        public void Clear()
        {
            // Clear leaves every field equal to its default, so a cleared line matches a newly
            // constructed one.
            bEnable = false; 
            dSlope = 0;
            dIntercept = 0;
            cFromPos = new PointF(0, 0);
            cToPot = new PointF(0, 0);
        }
    }
}
