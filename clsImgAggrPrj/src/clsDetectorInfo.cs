using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Detector config (detector.xml).
    /// </summary>
    [XmlRoot("detector")]
    public class clsDetectorInfo
    {
        /// <summary>Detectors</summary>
        [XmlElement("FileType")]
        public List<clsFileType> FileType { get; set; } = new List<clsFileType>();
    }
}
