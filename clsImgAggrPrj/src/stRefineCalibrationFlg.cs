/*
 * A value type of four public boolean flags, each defaulting to false.
 */
namespace clsImgAggrPrj
{
    public struct stRefineCalibrationFlg
    {
        public bool bCenter;
        public bool bWaveLength;
        public bool bDistance;
        public bool bTilts;
    }
}
