using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A facility and the layout of its counter files (facility config).
    /// </summary>
    public class clsFacility
    {
        /// <summary>Id</summary>
        public string Id { get; set; } = "";
        /// <summary>Name shown (e.g. PF)</summary>
        public string Name { get; set; } = "";
        /// <summary>Column of the image file name in the counter file (1-based)</summary>
        public int ImgCol { get; set; } = 1;
        /// <summary>Extensions of the counter files, comma separated (e.g. ".txt")</summary>
        public string Extension { get; set; } = "";
        /// <summary>Separator of the counter file columns (tab, comma, space or the character itself)</summary>
        public string Split { get; set; } = "";
        /// <summary>Counter columns</summary>
        [XmlElement("CounterFile")]
        public List<clsCounterFile> CounterFile { get; set; } = new List<clsCounterFile>();

        /// <summary>
        /// Deep copy.
        /// </summary>
        public clsFacility Clone()
        {
            return clsConfigProcess.copy(this);
        }

        /// <summary>
        /// Index of the counter column with the Id, -1 if none.
        /// </summary>
        public int indexOfCounterFileToId(string sId)
        {
            return CounterFile.FindIndex(c => c.Id.Equals(sId));
        }

        /// <summary>
        /// Index of the counter column with the name, -1 if none.
        /// </summary>
        public int indexOfCounterFileToName(string sName)
        {
            return CounterFile.FindIndex(c => c.Name.Equals(sName));
        }
    }
}
