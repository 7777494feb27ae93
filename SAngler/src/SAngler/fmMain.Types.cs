/*
 * Declares helper types nested in the main form: a tab-page name and display pair, delegate
 * signatures for loading, data receipt, detector info and status updates, column enums for several
 * grids, and a record of earlier combo-box selections.
 */
using clsImgAggrPrj;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SAngler
{
	public partial class fmMain : clsInvisibleForm
	{
		private struct stTabPageItem
		{
			public string sTabPageName;

			public string sDisplay;

			/// <summary>
			/// value1 becomes sTabPageName and value2 becomes sDisplay.
			/// </summary>
			public stTabPageItem(string value1, string value2)
			{
				this.sTabPageName = value1;
				this.sDisplay = value2;
			}
		} 

		public delegate void Delegate_Load();

		public delegate void Delegate_ReceiveData(double dPoint, string sFile);

		public delegate void Delegate_NonArgs();

		public delegate void Delegate_SetAveDetectorInfo(string sFileExt, double dPixWidth, double dPixHeight);

		public delegate void Delegate_SetStatus(string sStatus, int iNum, bool bVisible);

		public delegate void Delegate_SetStatusCounter(string sStatus, int iNum, bool bCounter, bool bVisible);

		/// <summary>
		/// Members get 0, 1, 2 in declared order. Code that casts these enums to int depends on
		/// that order, so reordering changes which index each name means.
		/// </summary>
		private enum emAveRangeEigerColumn
		{
			File,
			Datalist,
			Num
		}

		private enum emAveRangeListColumn
		{
			No,
			File,
			Indiv,
			Ave,
			Name
		}

		private enum emCalParamHistoryColumn
		{
			No,
			CenterX,
			CenterY,
			Wavelength,
			Distance,
			Horizontal,
			Vertical,
			Match
		}

		private enum emListColumn
		{
			Id,
			File,
			Conc,
			Multi
		}

		/// <summary>
		/// CHK is 0 and RIGHT_BOTTOM is 3, following declaration order.
		/// </summary>
		private enum DGVC_RANGE
		{
			CHK,
			LEFT_UP,
			SEPARATE,
			RIGHT_BOTTOM
		}

		private enum emSubAveListColumn
		{
			No,
			File,
			Name
		}

		/// <summary>
		/// Three int fields named for name, model and file type. As a struct it is copied on
		/// assignment, so a stored value does not follow later changes.
		/// </summary>
		private struct stBeforeCmbValue
		{
			public int iName;

			public int iModel;

			public int iFileType;
		}
	}
}
