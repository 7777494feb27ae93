using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A lattice spacing of a calibrant (calibrant config).
    /// </summary>
    public class clsCalibrantD
    {
        /// <summary>d [A]</summary>
        [XmlText]
        public double Value { get; set; }
    }
}
