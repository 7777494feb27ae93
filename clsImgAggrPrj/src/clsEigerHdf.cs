namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger HDF5 から作った画像（積算和の画像として clsImgData と同じに扱う）。
    /// </summary>
    public class clsEigerHdf : clsImgData
    {
    }
}
