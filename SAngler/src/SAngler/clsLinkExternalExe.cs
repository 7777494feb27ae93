/*
 * Two plain value structs: one holds on/off flags named for Gnuplot, Atsas and AutorgTalvitec, the
 * other holds calibrant refinement settings behind an enable flag.
 */
namespace SAngler
{
	public struct stLinkageExternalExe
	{
		public bool bLinkageGnuplot;

		public bool bLinkageAtsas;

		public bool bLinkageAutorgTalvitec;

		public stLinkageExternalExe(bool bGnuplot = false, bool bAtsas = false, bool bAutorgTalvitec = false)
		{
			this.bLinkageGnuplot = bGnuplot;
			this.bLinkageAtsas = bAtsas;
			this.bLinkageAutorgTalvitec = bAutorgTalvitec;
		}
	}

	public struct stRefineCalibrantInfo
	{
		public bool bEnable;
		public int n;
		public double d;
		public int iWidth;
		public double dRate;

		/// <summary>
		/// Every parameter is optional, so a call with no arguments yields false and zeros in all
		/// five fields.
		/// </summary>
		public stRefineCalibrantInfo(bool enabled = false, int n = 0, double d = 0, int width = 0, double rate = 0)
		{
			this.bEnable = enabled;
			this.n = n;
			this.d = d;
			this.iWidth = width;
			this.dRate = rate;
		}
	}
}
