using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// The image files of a category (Dark, Air, Cell, Background) and its counter file (user config).
    /// </summary>
    public class clsCategoryItem
    {
        /// <summary>Category name</summary>
        public string Type { get; set; } = "";
        /// <summary>Number of the counter file (clsCounterFileItem.No)</summary>
        public string CounterNo { get; set; } = "";
        /// <summary>Image files</summary>
        [XmlElement("File")]
        public List<string> File { get; set; } = new List<string>();
    }
}
