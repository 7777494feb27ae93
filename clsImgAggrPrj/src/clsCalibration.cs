/*
 * Holds calibration values as public fields with no behavior. Strings start empty rather than null
 * and numeric fields start at zero, so an unfilled instance reads as zero wavelength, distance and
 * image size.
 */
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 校正ファイル (*.cal) の内容 (clsConfigProcess.CALIBRATION_INFO)。長さは設定の単位 (cm)、傾きは度。
    /// </summary>
    public class clsCalibration
    {
        /// <summary>ビーム中心 [画素] (Center.X = … と書けるようにフィールド)</summary>
        public PointF Center;
        public double WaveLength;
        public double Distance;
        public double SlopeH;
        public double SlopeV;
        public double PixWidth;
        public double PixHeight;
        public long ImgWidth;
        public long ImgHeight;
        public string FileType = "";
        public string DetectorType = "";
        public string ImgExtension = "";
        public string Calibrant = "";
        public int Sector;
        public double Match;
    }
}
