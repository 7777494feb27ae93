using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A calibrant and its lattice spacings (calibrant config).
    /// </summary>
    public class clsCalibrantItem
    {
        /// <summary>Id</summary>
        public string Id { get; set; } = "";
        /// <summary>Name shown</summary>
        public string Name { get; set; } = "";
        /// <summary>Lattice spacings</summary>
        [XmlElement("D")]
        public List<clsCalibrantD> D { get; set; } = new List<clsCalibrantD>();
    }
}
