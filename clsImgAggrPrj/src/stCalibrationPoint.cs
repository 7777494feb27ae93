using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 校正リング上の一点 (理論点または実測点)。
    /// </summary>
    public struct stCalibrationPoint
    {
        public bool bEnable;
        /// <summary>中心から見た方位角 [度]</summary>
        public double dAngle;
        /// <summary>画素位置</summary>
        public PointF pfPos;
        /// <summary>中心からの距離 [画素]</summary>
        public double dDistance;
        /// <summary>散乱角 2θ [rad]</summary>
        public double dTwoTheta;
        /// <summary>画素値</summary>
        public double dValue;
    }
}
