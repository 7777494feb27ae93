using System;

namespace clsImgAggrPrj
{
	/// <summary>
	/// 差分の結果を保持する
	/// </summary>
	public class clsSubtractResult:ICloneable{
		/// <summary>
		/// 出力ファイル名(差し替え済み)
		/// </summary>
		public string sOutput = "";

		/// <summary>
		/// バックグラウンド
		/// </summary>
		public string sBackground = "";

		/// <summary>
		/// バックグラウンドに対する倍率
		/// </summary>
		public double dBkMulti;

		/// <summary>
		/// セル(Psv補正用)
		/// </summary>
		public string sCell = "";

		/// <summary>
		/// セルに対する倍率
		/// </summary>
		public double dCellMulti;

		/// <summary>
		/// サンプル濃度
		/// </summary>
		public double dConc;

		/// <summary>
		/// 計算結果格納用ファイル
		/// </summary>
		public clsDatFile cFile;

		/// <summary>
		/// 全体に対する倍率
		/// </summary>
		public double dMulti;

		/// <summary>
		/// Psv値
		/// </summary>
		public double dPsv;

		/// <summary>
		/// PSV補正を行なうかどうか
		/// </summary>
		public bool bPsv;
		#region ICloneable メンバ

		public clsSubtractResult Clone() {
			clsSubtractResult ret = new clsSubtractResult();
			ret.sOutput = sOutput;
			ret.sBackground = sBackground;
			ret.dBkMulti = dBkMulti;
			ret.sCell = sCell;
			ret.dCellMulti = dCellMulti;
			ret.dConc = dConc;
			ret.dMulti = dMulti;
			ret.dPsv = dPsv;
			ret.bPsv = bPsv;
			// Throws if cFile is null. Only the list is copied, so the row objects stay shared.
			ret.cFile = cFile.Clone();
			return ret;
		}

		object ICloneable.Clone() {
			return Clone();
		}

		#endregion
	}
}
