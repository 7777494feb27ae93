using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A PointPickViewer menu holding outside programs (system config).
    /// </summary>
    public class clsCustomMenu
    {
        /// <summary>Menu text</summary>
        public string MenuName { get; set; } = "";
        /// <summary>Items of the menu</summary>
        [XmlElement("CustomFunc")]
        public List<clsCustomFunc> CustomFunc { get; set; } = new List<clsCustomFunc>();
    }
}
