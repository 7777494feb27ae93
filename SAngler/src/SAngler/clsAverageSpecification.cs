/*
 * Holds one averaging job: an id, input and output strings, a name and a list of file items. Its
 * copy method gives the clone a list of its own.
 */
using System.Collections.Generic;
using System;

namespace SAngler
{
	public class clsAverageSpecification : ICloneable
	{
		public int iId;
		public string sInput = "";

		public string sOutput = "";
		public string sName = "";

		public List<clsImgAggrPrj.clsFileItem> AveItem = new List<clsImgAggrPrj.clsFileItem>();

		public clsAverageSpecification Clone()
		{
			clsAverageSpecification objNewClass = new clsAverageSpecification();
			objNewClass.iId = this.iId;
			objNewClass.sInput = this.sInput;
			objNewClass.sOutput = this.sOutput;
			objNewClass.sName = this.sName;
			if (this.AveItem != null)
			{
				// The new list holds the same item references as the original. Editing an item
				// shows in both copies, but adding or removing items does not. If AveItem is null,
				// the clone keeps its own empty list.
				objNewClass.AveItem = new List<clsImgAggrPrj.clsFileItem>(this.AveItem);
			}
			return objNewClass;
		}
		object ICloneable.Clone()
		{
			return this.Clone();
		}
	}
}
