using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// The geometry helpers of clsSetting, called statically. clsSetting keeps no state between
    /// these calls, so one instance serves them all.
    /// </summary>
    public static class clsSettingUtil
    {
        private static readonly clsSetting CLS_SETTING = new clsSetting();

        /// <summary>
        /// Converts a radius on the detector into the x value of the output type (the order of
        /// clsConfigProcess.CONFIG_OUTPUT_TYPE: Q [1/nm], Q [1/A], 2Theta [deg]). The radius is in mm
        /// scaled by 10^7 (Angstrom), the distance in mm as the config holds it, the wavelength in Angstrom.
        /// </summary>
        public static double getOutputTypeValueToR(emOutputType emType, double dRadius, double dDistance, double dWaveLength)
        {
            double dTwoTheta = System.Math.Atan(dRadius / (dDistance * System.Math.Pow(10, 7)));
            switch ((int)emType)
            {
                case 0:
                    return 10 * 4 * System.Math.PI * System.Math.Sin(dTwoTheta / 2) / dWaveLength;
                case 1:
                    return 4 * System.Math.PI * System.Math.Sin(dTwoTheta / 2) / dWaveLength;
                default:
                    return CLS_SETTING.getDegreeFromRadian(dTwoTheta);
            }
        }

        public static double getRadianFromDegree(double degree)
        {
            return CLS_SETTING.getRadianFromDegree(degree);
        }

        public static double getDistance2Point(PointF p1, PointF p2)
        {
            return CLS_SETTING.getDistance2Point(p1, p2);
        }

        public static double getDistance2Point(double p1_x, double p1_y, double p2_x, double p2_y)
        {
            return CLS_SETTING.getDistance2Point(p1_x, p1_y, p2_x, p2_y);
        }

        public static void getPos2Distance(PointF Pos, PointF Center, double dDistance, bool bInner, ref PointF retPos)
        {
            CLS_SETTING.getPos2Distance(Pos, Center, dDistance, bInner, ref retPos);
        }

        public static void getCoordinate2Distance(PointF pos, double angle, int distance, ref List<stImageInfo> retArr)
        {
            CLS_SETTING.getCoordinate2Distance(pos, angle, distance, ref retArr);
        }

        /// <summary>
        /// Index of the largest value in arrWidth (from clsSetting.getMaxValueInfo).
        /// </summary>
        public static void getMaxValueInfo(List<stImageInfo> arrWidth, out int retIdx)
        {
            retIdx = 0;
            double dValue = 0, dX = 0, dY = 0;
            CLS_SETTING.getMaxValueInfo(0, arrWidth, ref retIdx, ref dValue, ref dX, ref dY);
        }
    }
}
