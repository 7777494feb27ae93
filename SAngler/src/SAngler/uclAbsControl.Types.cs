/*
 * Private enum of uclAbsControl giving four category rows fixed integer values.
 */
namespace SAngler
{
	using System.Windows.Forms;

	public partial class uclAbsControl : UserControl
	{
		/// <summary>
		/// Values run contiguously from 0 to 3, so casts map to positions.
		/// </summary>
		private enum emCategoryRow : int
		{
			Dark = 0,
			Air = 1,
			Cell_Gc = 2,
			Water = 3,
		}
	}
}
