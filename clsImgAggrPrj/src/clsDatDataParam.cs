/*
 * Hold one three-column row of a .dat file and, in the Ex form, a running sum for one row plus the
 * count of files that added to it. Clone on the Ex form also copies the inner row, so the copy's
 * sums are independent of the original's.
 */
using System;

namespace clsImgAggrPrj
{
	/// <summary>
	/// 計算した値を格納する
	/// </summary>
	public class clsDatDataParam : ICloneable{
		public double dCol1;
		public double dCol2;
		public double dCol3;
		#region ICloneable メンバ

		public clsDatDataParam Clone() {
			clsDatDataParam ret = new clsDatDataParam();
			ret.dCol1 = dCol1;
			ret.dCol2 = dCol2;
			ret.dCol3 = dCol3;

			return ret;
		}

		object ICloneable.Clone() {
			return Clone();
		}

		#endregion
	}

	/// <summary>
	/// 計算した値を格納する2(ファイル複数対応)
	/// </summary>
	public class clsDatDataParamEx : ICloneable {
		public clsDatDataParam cDat = new clsDatDataParam();
		public int iCount;
		#region ICloneable メンバ

		public clsDatDataParamEx Clone() {
			clsDatDataParamEx ret = new clsDatDataParamEx();
			ret.iCount = iCount;
			ret.cDat  = cDat.Clone();
			return ret;
		}

		object ICloneable.Clone() {
			return Clone();
		}

		#endregion
	}
}
