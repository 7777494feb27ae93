/*
 * Holds small value types shared by the forms and image classes. Two structs fix their values at
 * construction: one holds the inputs for building image coordinates, and one holds trackbar
 * settings. Three enums name the drawing target, the dot mark shape and the loaded image format.
 * As structs, two instances compare equal by default when all of their fields match.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// 座標生成時の条件（前回値の比較用）.
    /// </summary>
    public struct stCoordinateInfo
    {
        public PointF Center { get; private set; }
        public double Distance { get; private set; }
        public double Wavelength { get; private set; }
        public double Horizontal { get; private set; }
        public double Vertical { get; private set; }
        public double PixWidth { get; private set; }
        public double PixHeight { get; private set; }
        public double PixPitch { get; private set; }
        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }

        /// <summary>
        /// The parameters match the inputs to clsImageCoordinate's constructor and are copied
        /// one-to-one. The private setters mean no value can change after construction.
        /// </summary>
        public stCoordinateInfo(PointF pfCenter, double dDistance, double dWavelength, double dHorizontal, double dVertical,
                                double dPixWidth, double dPixHeight, double dPixPitch, int iImageWidth, int iImageHeight)
        {
            Center = pfCenter;
            Distance = dDistance;
            Wavelength = dWavelength;
            Horizontal = dHorizontal;
            Vertical = dVertical;
            PixWidth = dPixWidth;
            PixHeight = dPixHeight;
            PixPitch = dPixPitch;
            ImageWidth = iImageWidth;
            ImageHeight = iImageHeight;
        }
    }

    /// <summary>
    /// TrackBarの設定値.
    /// </summary>
    public struct stTrackBarParam
    {
        public int Min { get; private set; }
        public int Max { get; private set; }
        public int Value { get; private set; }
        public int TickFrequency { get; private set; }
        public TickStyle TickStyle { get; private set; }

        /// <summary>
        /// Values are stored exactly as given, with no range check against Min and Max.
        /// </summary>
        public stTrackBarParam(int iMin, int iMax, int iValue, int iTickFrequency, TickStyle emTickStyle)
        {
            Min = iMin;
            Max = iMax;
            Value = iValue;
            TickFrequency = iTickFrequency;
            TickStyle = emTickStyle;
        }
    }

    /// <summary>
    /// 描画対象の画像.
    /// </summary>
    public enum emBitmapMode
    {
        /// <summary>
        /// In clsShowImg.GetBitmap, Original and Process return new copies and Temp returns null.
        /// </summary>
        Original = 0,
        Process,
        Temp
    }

    /// <summary>
    /// 点の描画形状.
    /// </summary>
    public enum emDotMark
    {
        /// <summary>
        /// DrawDot uses Circle, Plus and Cross as marks of fixed display size, while Square fills
        /// one source pixel at the current zoom.
        /// </summary>
        Circle = 0,
        Plus,
        Cross,
        Square
    }

    /// <summary>
    /// 読み込んだ画像のクラス種別. clsDataIntensity と fmMain が別の名前で同じ値を使う.
    /// </summary>
    public enum emImageDataType
    {
        Unknown = 0,
        Tif,
        Cbf,
        Raxis,
        /// <summary>
        /// Each alias has the same value as a member above it. A switch therefore cannot use both
        /// names of one value, because the compiler rejects duplicate case labels.
        /// </summary>
        emUnknownImageType = Unknown,
        emClsPilatusTif = Tif,
        emClsPilatusCbf = Cbf,
        emClsRaxisImg = Raxis
    }
}
