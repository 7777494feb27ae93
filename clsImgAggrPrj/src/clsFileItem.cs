/*
 * Hold a numbered file entry for XML serialization, writing the number as the attribute "no" and
 * the name as the element "file_name"; the constructor starts both as empty strings.
 */
using System;
using System.Xml.Serialization;

namespace clsImgAggrPrj {
	public class clsFileItem : ICloneable {
		[XmlAttribute(AttributeName = "no")]
		public string No { get; set; }

		[XmlElement(ElementName = "file_name")]
		public string FileName { get; set; }

		public clsFileItem() {
			No = "";
			FileName = "";
		}

		public clsFileItem Clone() {
			clsFileItem ret = new clsFileItem();
			ret.No = No;
			ret.FileName = FileName;

			return ret;
		}

		#region ICloneable メンバ

		object ICloneable.Clone() {
			return this.Clone();
		}

		#endregion
	}
}
