using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// A group of Eiger HDF5 frames to average (user config).
    /// </summary>
    public class clsEigerEntryList
    {
        /// <summary>Id (row of the list)</summary>
        public int Id { get; set; } = 0;
        /// <summary>Processes (bit 1 = each frame, bit 2 = average)</summary>
        public int Process { get; set; } = 0;
        /// <summary>Name of the average</summary>
        public string AveName { get; set; } = "";
        /// <summary>Frames as "file TAB datalist TAB index"</summary>
        [XmlElement("Item")]
        public List<string> Items { get; set; } = new List<string>();

        /// <summary>
        /// Number of frames.
        /// </summary>
        public int GetItemNum()
        {
            return Items.Count;
        }
    }
}
