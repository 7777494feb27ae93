using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Facility config (facility.xml).
    /// </summary>
    [XmlRoot("facility")]
    public class clsFacilityInfo
    {
        /// <summary>Facilities</summary>
        [XmlElement("Facility")]
        public List<clsFacility> Facility { get; set; } = new List<clsFacility>();
    }
}
