/*
 * Plain mutable data holder. Every field is public and starts as false or zero until assigned.
 */
using System.Drawing;

namespace clsImgAggrPrj
{
    public class clsCalibrationCycleInfo
    {
        public bool bEnable;
        /// <summary>方位角 [度]</summary>
        public double dAngle;
        public PointF pfPos;
        public double dDistance;
        public double dTheta;
        public double dValue;
    }
}
