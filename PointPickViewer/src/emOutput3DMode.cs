/*
 * Output choices for 3D mode: None as 0, Image 1, Data 2.
 */
namespace PointPickViewer
{
    public enum emOutput3DMode
    {
        None = 0,
        Image,
        Data,
    }
}
