/*
 * Holds per-image display settings in public fields: the scale and placement of an image, its
 * brightness figures and inversion flag, and the geometry of a ring drawn for range and bearing
 * measurement. Each class has a typed Clone that copies its fields into a new instance. Its
 * explicit ICloneable.Clone returns that same copy as object, so callers can snapshot settings and
 * change the copy without touching the original.
 */
using System.Drawing;

namespace SAngler
{
    public class cScaleInfo : System.ICloneable
    {
        public string sImgFile = "";
        public double dScale = 0;
        public Point pStart;
        public Point pCenter;
        public long lWidth;
        public long lHeight;
        /// <summary>
        /// Copies each field into a new instance. Rebuilding the points gives the same result as
        /// assigning them, since Point is a value type.
        /// </summary>
        public cScaleInfo Clone()
        {
            cScaleInfo clone = new cScaleInfo();
            clone.sImgFile = this.sImgFile;
            clone.dScale = this.dScale;
            clone.lHeight = this.lHeight;
            clone.lWidth = this.lWidth;
            clone.pStart = new Point(this.pStart.X, this.pStart.Y);
            clone.pCenter = new Point(this.pCenter.X, this.pCenter.Y);
            return clone;
        }
        #region System.ICloneable 成员

        /// <summary>
        /// Callers going through the ICloneable interface get the same field copy, returned as
        /// object.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion
    }
    public class cBrightInfo : System.ICloneable
    {
        public long lMax;
        public long lMin;
        public long lAve;
        public double dBright;
        public bool bReversal = true;//整幅影像是否反色
        public cBrightInfo Clone()
        {
            cBrightInfo clone = new cBrightInfo();
            clone.bReversal = this.bReversal;
            clone.dBright = this.dBright;
            clone.lAve = this.lAve;
            clone.lMax = this.lMax;
            clone.lMin = this.lMin;
            return clone;
        }
        #region System.ICloneable 成员

        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion
    }

    /// <summary>
    /// 测距测方位时用于绘制圈环
    /// </summary>
    public class cRangeRingInfo : System.ICloneable
    {
        public double dCenterX, dCenterY;//中心点XY坐标
        public double dRadius;//在屏幕上求得的距离像素值(Screen Y)
        public double dInWidth, dOutWidth;//环的半径线宽
        public double dHorizontal, dVertical;
        public Point[] posArrCircle = null;

        public cRangeRingInfo Clone()
        {
            cRangeRingInfo clone = new cRangeRingInfo();
            clone.dCenterX = this.dCenterX;
            clone.dCenterY = this.dCenterY;
            clone.dRadius = this.dRadius;
            clone.dInWidth = this.dInWidth;
            clone.dOutWidth = this.dOutWidth;
            clone.dHorizontal = this.dHorizontal;
            clone.dVertical = this.dVertical;
            // An empty array is not copied, so the clone's posArrCircle stays null rather than
            // empty. Otherwise a new array holds the Point values, so points changed in one
            // instance do not affect the other.
            if (posArrCircle != null && posArrCircle.Length != 0)
            {
                clone.posArrCircle = new Point[posArrCircle.Length];
                posArrCircle.CopyTo(clone.posArrCircle, 0);
            }
            return clone;
        }

        #region System.ICloneable 成员

        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion

        ~cRangeRingInfo()
        {
            if (posArrCircle != null)
                posArrCircle = null;
        }
    }
}
