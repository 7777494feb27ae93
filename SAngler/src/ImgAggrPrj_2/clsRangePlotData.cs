using System;
using System.Linq;
using System.Windows.Forms;

namespace ImgAggrPrj_2
{
	/// <summary>
	/// グラフプロットデータクラス
	/// </summary>
	public class clsRangePlotData : ICloneable
	{
		/// <summary>グラフプロットデータを格納した構造体の配列</summary>
		public stPlotParam[] m_stDataArr;

		/// <summary>
		/// ファイル名プロパティ
		/// </summary>
		/// <value>ファイル名コンテキスト</value>
		public string FileName
		{
			get
			{
				return m_sFileName;
			}
			set
			{
				m_sFileName = value;
			}
		}

		/// <summary>ファイル名を格納するコンテキスト</summary>
		private string m_sFileName = "";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iDataCnt">プロットデータ件数</param>
		public clsRangePlotData(int iDataCnt = 0)
		{
			// A count of zero or less leaves m_stDataArr null, which is the state the default
			// constructor gives Clone.
			if (iDataCnt > 0)
			{
				// グラフプロットデータを格納した構造体の配列
				m_stDataArr = new stPlotParam[iDataCnt];
			}
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~clsRangePlotData()
		{
			if (m_stDataArr != null)
			{
				m_stDataArr = null;
			}
		}

		/// <summary>
		///　プロットデータをディープコピーした値を返す。
		/// </summary>
		/// <returns>clsRangePlotDataオブジェクト：ディープコピーした値</returns>
		public clsRangePlotData Clone()
		{
			//メンバ変数をディープコピー
			clsRangePlotData cloneObj = new clsRangePlotData();
			cloneObj.m_sFileName = this.m_sFileName;
			// stPlotParam holds only doubles, so Array.Copy yields an independent copy. Edits to
			// the clone's points do not affect this object. A null source array stays null.
			if (this.m_stDataArr != null)
			{
				cloneObj.m_stDataArr = new stPlotParam[this.m_stDataArr.Length];
				Array.Copy(this.m_stDataArr, cloneObj.m_stDataArr, this.m_stDataArr.Length);
			}

			//ディープコピーが完了したオブジェクトを返す。
			return cloneObj;
		}

		/// <summary>
		///　プロットデータをディープコピーした値を返す。
		/// </summary>
		/// <returns>clsRangePlotDataオブジェクト：ディープコピーした値だがobject型を返す。</returns>
		object System.ICloneable.Clone()
		{
			//ディープコピーが完了したオブジェクトを返す。
			return Clone();
		}

		/// <summary>
		///	指定するレンジ範囲内での最小値及び最大値を返す。
		/// </summary>
		/// <param name="cRangeX">指定レンジ</param>
		/// <param name="bXsq">X軸を自乗表示する場合:true。しない場合:false。</param>
		/// <param name="bYLog">Y軸をLog表示する場合:true。しない場合:false。</param>
		/// <param name="retY">戻り値：最小値及び最大値</param>
		/// <returns>false（固定）</returns>
		public bool getMinMaxToX(clsDblRange cRangeX, bool bXsq, bool bYLog, ref clsDblRange retY)
		{
			bool bRet = false;
			retY = new clsDblRange(double.NaN, double.NaN);

			// Only this method tolerates a null array. The other lookups index m_stDataArr
			// directly and require it to be allocated.
			if (m_stDataArr != null)
			{
				// ローカル変数の初期化
				double dMin = double.NaN;
				double dMax = double.NaN;
				double dData = double.NaN;

				// レンジに該当したデータに対してアクセス
				bool bFlg = false;
				for (int i = 0; i < m_stDataArr.Length; i++)
				{
					// フラグを初期値に戻しておく。
					bFlg = false;

					// Both bounds are inclusive. Points whose selected X is NaN never fall in
					// range.
					if (bXsq)
					{
						// X^2値の値がレンジ内
						if (cRangeX.Min <= m_stDataArr[i].dXsq && m_stDataArr[i].dXsq <= cRangeX.Max)
						{
							// フラグを立てる。
							bFlg = true;
						}
					}
					else
					{
						// X値の値がレンジ内
						if (cRangeX.Min <= m_stDataArr[i].dX && m_stDataArr[i].dX <= cRangeX.Max)
						{
							// フラグを立てる。
							bFlg = true;
						}
					}

					// The NaN checks seed min and max from the first in-range point. When no point
					// is in range, retY stays (NaN, NaN).
					if (bFlg)
					{
						// ローカル変数にインデックス番号で指定したY値を格納する。（場合に応じてLOG表示）
						dData = getDataYToIndex(i, bYLog);

						// 最大値、最小値、が代入されているかチェック
						if (double.IsNaN(dMax))
						{
							// 最大値、最小値が初期値の場合、代入する。
							dMax = dData;
						}

						// 最大値、最小値、が代入されているかチェック
						if (double.IsNaN(dMin))
						{
							// 最大値、最小値が初期値の場合、代入する。
							dMin = dData;
						}

						// ローカル変数の値が最大値より大きい場合
						if (dMax < dData)
						{
							// 最大値を書き換える。
							dMax = dData;
						}

						// ローカル変数の値が最小値より小さい場合
						if (dMin > dData)
						{
							// 最小値を書き換える。
							dMin = dData;
						}
					}
				}

				// クラスの初期化
				retY = new clsDblRange(dMin, dMax);
			}

			// 戻り値は常にfalse（結果は引数retYで返す）
			return bRet;
		}

		/// <summary>
		///　指定した値をY値（強度）として含むプロット点のインデックス値を返す。
		/// </summary>
		/// <param name="dValueY">Y値（強度）</param>
		/// <param name="bLog">Log表示:true 標準表示:false</param>
		/// <returns>プロット点のインデックス値を返す。</returns>
		public int getIndexToDataY(double dValueY, bool bLog)
		{
			//戻り値用変数の宣言・初期化
			int iRetIndex = -1;

			// 検索方法は、プロットデータに直接アクセスして、プロットデータをパースする方式
			for (int i = 0; i < m_stDataArr.Length; i++)
			{
				// 初期値
				double dData = m_stDataArr[i].dY;

				if (bLog)
				{
					// Logの場合
					dData = m_stDataArr[i].dYlog;
				}

				// The flag chooses dYlog over dY. The search returns the first point whose
				// selected Y equals the value exactly, or -1.
				if (dValueY == dData)
				{
					// 該当データがあった場合
					iRetIndex = i;
					break;
				}
			}

			return iRetIndex;
		}

		/// <summary>
		///　指定した値をX値　or　X^2値として含むプロット点のインデックス値を返す。
		/// </summary>
		/// <param name="dValueX">X値 or X^2値</param>
		/// <param name="bXsq">X値:false X^2値:true</param>
		/// <returns>プロット点のインデックス値を返す。</returns>
		public int getIndexToDataX(double dValueX, bool bXsq)
		{
			//戻り値用変数の宣言・初期化
			int iRetIndex = -1;

			// 検索方法は、プロットデータに直接アクセスして、プロットデータをパースする方式
			for (int i = 0; i < m_stDataArr.Length; i++)
			{
				// 初期値
				double dData = m_stDataArr[i].dX;

				if (bXsq)
				{
					// X^2の場合
					dData = m_stDataArr[i].dXsq;
				}

				// This is an exact floating-point comparison. A value computed separately, e.g.
				// squared again from dX, may differ in the last bit and return -1. Callers should
				// pass values read from this array.
				if (dValueX == dData)
				{
					// 該当データがあった場合
					iRetIndex = i;
					// The first match wins, so duplicate X values always resolve to the lowest
					// index.
					break;
				}
			}

			return iRetIndex;
		}

		/// <summary>
		///　プロット点のX値　or　X^2値 を返す。
		/// </summary>
		/// <param name="iIdx">プロット点のインデックス番号</param>
		/// <param name="bXsq">X値:false X^2:true</param>
		/// <returns>プロット点のX値 or X^2値</returns>
		public double getDataXToIndex(int iIdx, bool bXsq)
		{
			// The index is not range-checked. An index of -1 from the lookup methods must be
			// handled before calling this.
			double dRetX = double.NaN;

			if (bXsq)
			{
				dRetX = m_stDataArr[iIdx].dXsq;
			}
			else
			{
				dRetX = m_stDataArr[iIdx].dX;
			}

			return dRetX;
		}

		/// <summary>
		///　プロット点のY値（強度）を返す。
		/// </summary>
		/// <param name="iIdx">インデックス</param>
		/// <param name="bLog">Y値:false LogY値:true</param>
		/// <returns>プロット点のY値（強度）</returns>
		public double getDataYToIndex(int iIdx, bool bLog)
		{
			double dRetY = double.NaN;

			if (bLog)
			{
				dRetY = m_stDataArr[iIdx].dYlog;
			}
			else
			{
				dRetY = m_stDataArr[iIdx].dY;
			}

			return dRetY;
		}

		/// <summary>
		///　指定したX値　or　X^2値に該当するプロット点のY値（強度）を返す。
		/// </summary>
		/// <param name="dX">X値 or X^2値</param>
		/// <param name="bXsq">X値:false X^2値:true</param>
		/// <param name="bYLog">標準Y値:false LogY値:true</param>
		/// <returns>該当するプロット点のY値（強度）</returns>
		public double getDataYToX(double dX, bool bXsq, bool bYLog)
		{
			//戻り値用変数の宣言・初期化
			double dRetY = double.NaN;

			// 検索方法は、プロットデータに直接アクセスして、プロットデータをパースする方式
			for (int i = 0; i < m_stDataArr.Length; i++)
			{
				// 初期値
				double dData = m_stDataArr[i].dX;

				if (bXsq)
				{
					// X^2の場合
					dData = m_stDataArr[i].dXsq;
				}

				// This uses the same exact match as getIndexToDataX. NaN is returned when no point
				// matches, and also when the target is NaN.
				if (dX == dData)
				{
					// 該当データがあった場合
					// 該当データのY値を取得する。
					dRetY = getDataYToIndex(i, bYLog);
					break;
				}
			}

			return dRetY;
		}

		/// <summary>
		///　指定したX値　or　X^2値に近似値に該当するプロット点のY値（強度）を返す。
		/// </summary>
		/// <param name="dApproxX">X値 or X^2値（近似値）</param>
		/// <param name="bXsq">X値:false X^2値:true</param>
		/// <param name="bYLog">標準Y値:false LogY値:true</param>
		/// <returns>該当するプロット点のY値（強度）</returns>
		public double getApproximateDataToX(double dApproxX, bool bXsq, bool bYLog)
		{
			//戻り値用変数の宣言・初期化
			double dRetY = double.NaN;
			double dAbsLocal = 0.0f;
			double dAbsTemp = double.NaN;

			// インデックスを格納する変数の初期化
			int iSaveIndex = -1;

			// 検索方法は、プロットデータに直接アクセスして、プロットデータをパースする方式
			for (int i = 0; i < m_stDataArr.Length; i++)
			{
				double dData = m_stDataArr[i].dX;
				if (bXsq)
				{
					dData = m_stDataArr[i].dXsq; // X^2値を代入
				}

				// 新しい値と比較する【指定 - 比較値】
				dAbsLocal = Math.Abs(dApproxX - dData);

				// The NaN sentinel seeds the search with the first point. For an empty array the
				// index stays -1 and NaN is returned.
				if (double.IsNaN(dAbsTemp))
				{
					// 値の初期化
					dAbsTemp = dAbsLocal;
					iSaveIndex = i;
				}

				// The strict comparison keeps the earlier index on a tie. For example, with X
				// values 1.0 and 2.0 and a target of 1.5, both distances are 0.5 and index 0 is
				// chosen. Any point whose distance is NaN is never chosen.
				if (dAbsTemp > dAbsLocal)
				{
					// 値の入れ替え
					dAbsTemp = dAbsLocal;
					iSaveIndex = i;
				}
			}

			// インデックス番号が正常に取得できた場合は取得する
			if (iSaveIndex >= 0)
			{
				// 該当データのY値を取得する。
				dRetY = getDataYToIndex(iSaveIndex, bYLog);
			}

			return dRetY;
		}

		/// <summary>
		/// X^2のレンジ範囲でのX値のレンジ範囲を保持しているデータを返す
		/// </summary>
		/// <param name="cRngXSq">レンジ状態のクラス</param>
		/// <param name="bXsq">X値:false X^2値:true</param>
		/// <param name="cRetRng">X^2のレンジ範囲でのX値のレンジ範囲を保持しているデータ</param>
		public void getIndexRangeToDataXRange(clsDblRange cRngXSq, bool bXsq, ref clsDblRange cRetRng)
		{
			// The range's Min and Max are interpreted as X or X^2 according to bXsq, not always as
			// X^2.
			getIndexRangeToDataXRange(cRngXSq.Min, cRngXSq.Max, bXsq, ref cRetRng);
		}

		/// <summary>
		/// X^2のレンジ範囲でのX値のレンジ範囲を保持しているデータを返す
		/// </summary>
		/// <param name="dRngXMin">X値最小値 or X^2値最小値</param>
		/// <param name="dRngXMax">X値最大値 or X^2値最大値</param>
		/// <param name="bXsq">X値:false X^2値:true</param>
		/// <param name="cRetRng">X^2のレンジ範囲でのX値のレンジ範囲を保持しているデータ</param>
		public void getIndexRangeToDataXRange(double dRngXMin, double dRngXMax, bool bXsq, ref clsDblRange cRetRng)
		{
			// 戻り値用変数の初期化
			cRetRng = new clsDblRange(double.NaN, double.NaN);

			// 指定されたのデータのインデックス値を取得する
			int iMin = getIndexToDataX(dRngXMin, bXsq);
			int iMax = getIndexToDataX(dRngXMax, bXsq);

			// Indices are stored as doubles in the range. Either end is -1 when its bound is not
			// exactly equal to any X or X^2 value in the array.
			cRetRng = new clsDblRange(iMin, iMax);
		}
	}
}
