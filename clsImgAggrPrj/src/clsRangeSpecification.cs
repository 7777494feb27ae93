using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A group of image files to average (user config).
    /// </summary>
    public class clsRangeSpecification
    {
        /// <summary>Id</summary>
        public string Id { get; set; } = "";
        /// <summary>Name of the average</summary>
        public string Name { get; set; } = "";
        /// <summary>Processes (bit 1 = each file, bit 2 = average)</summary>
        public int Process { get; set; } = 0;
        /// <summary>Files</summary>
        [XmlElement("RangeItem")]
        public List<clsFileItem> RangeItem { get; set; } = new List<clsFileItem>();
    }
}
