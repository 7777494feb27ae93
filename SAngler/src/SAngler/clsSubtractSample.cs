/*
 * Describes one subtraction sample entry: id, process unit, file, output, Conc and Multi. It has a
 * field-by-field copy and a reset to empty values.
 */
using System;

namespace SAngler
{
	public class clsSubtractSample : ICloneable
	{
		public int Id { get; set; }
		public emProcessUnit Unit { get; set; }
		public string File { get; set; }
		public string Output { get; set; }
		public double Conc { get; set; }
		public double Multi { get; set; }

		/// <summary>
		/// Copies all six properties one at a time, so any property added later must also be added
		/// here and in Clear.
		/// </summary>
		public clsSubtractSample Clone()
		{
			clsSubtractSample objNewClass = new clsSubtractSample();
			objNewClass.Id = this.Id;
			objNewClass.Unit = this.Unit;
			objNewClass.File = this.File;
			objNewClass.Output = this.Output;
			objNewClass.Conc = this.Conc;
			objNewClass.Multi = this.Multi;

			return objNewClass;
		}
		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Sets strings to empty rather than null and Unit to None, so File and Output are never
		/// null after construction.
		/// </summary>
		public void Clear()
		{
			this.Id = 0;
			this.Unit = emProcessUnit.None;
			this.File = "";
			this.Output = "";
			this.Conc = 0;
			this.Multi = 0;
		}
		public clsSubtractSample()
		{
			// A new instance starts in the same state as one that has been cleared.
			this.Clear();
		}
	}
}
