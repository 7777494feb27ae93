/*
 * Holds one detector's settings: id, model, width and height as long, pixel width and height as
 * double, and an image file extension.
 */
namespace SAngler
{
	public struct stSetDetector
	{
		public string sId;

		public string sModel;

		public long lWidth;

		public long lHeight;

		public double dPxWidth;

		public double dPxHeight;

		public string sImgExtension;

		/// <summary>
		/// Every parameter is optional, so omitted strings default to empty and omitted numbers to
		/// zero.
		/// </summary>
		public stSetDetector(string sEntId = "", string sEntModel = "", long lEntWidth = 0L, long lEntHeight = 0L, double dEntPxWidth = 0.0, double dEntPxHeight = 0.0, string sEntExtension = "")
		{
			this.sId = sEntId;
			this.sModel = sEntModel;
			this.lWidth = lEntWidth;
			this.lHeight = lEntHeight;
			this.dPxWidth = dEntPxWidth;
			this.dPxHeight = dEntPxHeight;
			this.sImgExtension = sEntExtension;
		}
	}
}
