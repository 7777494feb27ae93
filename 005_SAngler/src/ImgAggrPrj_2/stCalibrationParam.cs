namespace ImgAggrPrj_2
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
        public clsImgAggrPrj.stDblCoordinate stCenter;
        public double dWaveLength;
        /// <summary>
        /// 得られた回折像に照射したX線ビームとイメージングプレートの距離
        /// </summary>
        public double dDistance;
        /// <summary>
        /// X線ビームへのイメージングプレートの水平方向の傾き
        /// </summary>
        public double dHorizontal;
        /// <summary>
        /// X線ビームへのイメージングプレートの垂直方向の傾き
        /// </summary>
        public double dVertical;
    }
}
