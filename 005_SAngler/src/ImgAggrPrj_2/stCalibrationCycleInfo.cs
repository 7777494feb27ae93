namespace ImgAggrPrj_2
{
    /// <summary>
    /// One calibration cycle's measured results; bEnable marks whether the cycle is used.
    /// </summary>
    public struct stCalibrationCycleInfo
    {
        public bool bEnable;
        public double dAngle;
        public double dX;
        public double dY;
        public double dDistance;
        public double dTheta;
        public double dValue;
    }
}
