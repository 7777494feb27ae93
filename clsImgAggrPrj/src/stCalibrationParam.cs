using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Calibration settings for an imaging-plate diffraction image. Being a struct, assignment
    /// copies every field, so edits to a copy do not reach the original.
    /// </summary>
    public struct stCalibrationParam
    {
        /// <summary>
        /// Beam centre on the plate.
        /// </summary>
        public PointF Center;
        public double WaveLength;
        /// <summary>
        /// 得られた回折像に照射したX線ビームとイメージングプレートの距離
        /// </summary>
        public double Distance;
        /// <summary>
        /// X線ビームへのイメージングプレートの水平方向の傾き
        /// </summary>
        public double Horizontal;
        /// <summary>
        /// X線ビームへのイメージングプレートの垂直方向の傾き
        /// </summary>
        public double Vertical;
        /// <summary>
        /// 理論点と実測点の一致率
        /// </summary>
        public double Match;
        public double Reliability;
        /// <summary>
        /// 校正リングの面間隔 d と、その重み n
        /// </summary>
        public double D;
        public int N;
        /// <summary>
        /// 有効な (理論点と実測点がそろった) 点の数
        /// </summary>
        public int EnableDataNum;
        public int ImgWidth;
        public int ImgHeight;
        public double PixPitch;
    }
}
