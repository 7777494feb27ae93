namespace clsImgAggrPrj
{
    // R-AXIS image reader: filled in by the library's image issue.
    public class clsRaxisImg : clsImgData
    {
        public int ByteOrder { get; set; }
    }
}
