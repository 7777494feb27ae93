using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A detector (image file type) and its models (detector config).
    /// </summary>
    public class clsFileType
    {
        /// <summary>Id</summary>
        public string Id { get; set; } = "";
        /// <summary>Name shown (e.g. Pilatus)</summary>
        public string Name { get; set; } = "";
        /// <summary>Pixel width [mm/px]</summary>
        public double PixWidth { get; set; } = 0;
        /// <summary>Pixel height [mm/px]</summary>
        public double PixHeight { get; set; } = 0;
        /// <summary>Extensions of the image files, comma separated (e.g. ".tif,.cbf")</summary>
        public string ImgExtension { get; set; } = "";
        /// <summary>Models</summary>
        [XmlElement("DetectorType")]
        public List<clsDetectorType> DetectorType { get; set; } = new List<clsDetectorType>();
    }
}
