using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Calibrant config (calibrant.xml).
    /// </summary>
    [XmlRoot("calibrant")]
    public class clsCalibrantInfo
    {
        /// <summary>Calibrants</summary>
        [XmlElement("Calibrant")]
        public List<clsCalibrantItem> Calibrant { get; set; } = new List<clsCalibrantItem>();
    }
}
