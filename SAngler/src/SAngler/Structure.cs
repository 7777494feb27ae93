using System;

namespace SAngler
{
	/// <summary>
	/// グラフの表示モード
	/// </summary>
	/// <remarks>Y軸表示グラフ平滑化手法。値は画像一覧のアイコン番号と出力フォルダ名の番号を兼ねる（Log, Guinier, Kratky, N_Kratky の順）</remarks>
	public enum emAnaPltMode
	{
		/// <summary>対象外</summary>
		None = -1,
		/// <summary>Log</summary>
		Log = 0,
		/// <summary>ギニエ</summary>
		Guinier,
		/// <summary>クラトキー</summary>
		Kratky,
		/// <summary>規格化クラトキー</summary>
		N_Kratky,
	}

	/// <summary>
	/// ファイル処理状況
	/// </summary>
	public enum emLinkageStatus
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>座標系処理中</summary>
		Coordinate,
		/// <summary>ディレクトリチェック中</summary>
		CheckDirectory,
		/// <summary>ファイル表示（読み込み）中</summary>
		FileLoad,
		/// <summary>平均処理中</summary>
		Average,
		/// <summary>差分処理中</summary>
		Subtract,
		/// <summary>解析処理中</summary>
		Analysis,
	}

	/// <summary>
	/// X軸最大・最小値取得対象
	/// </summary>
	public enum emMaxMinType
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>X軸</summary>
		X,
		/// <summary>X2軸</summary>
		Xsq,
		/// <summary>Y軸</summary>
		I,
		/// <summary>Y軸誤差</summary>
		Sigma,
		/// <summary>Y軸_Log</summary>
		LogI,
		/// <summary>LogY軸誤差</summary>
		LogSigma,
		/// <summary>Kratky軸</summary>
		IQ2,
		/// <summary>Kratky誤差</summary>
		IQ2Sigma,
		/// <summary>Ln(I(q))軸</summary>
		LnI,
		/// <summary>Ln(I(q))軸誤差</summary>
		LnSigma,
	}

	/// <summary>データ保存フォーマット</summary>
	public enum emOutputFormat
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>csv</summary>
		Csv,
		/// <summary>ssv</summary>
		Ssv,
		/// <summary>table</summary>
		table,
	}

	/// <summary>
	/// 情報表示モードの列挙型
	/// </summary>
	public enum emInformationMode
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>標準表示</summary>
		Standard,
		/// <summary>差分表示</summary>
		Subtraction,
		/// <summary>カウンターファイル未登録</summary>
		CounterFile,
		/// <summary>分母が負</summary>
		DenominatorNegative,
		/// <summary>その他</summary>
		Other,
	}

	/// <summary>
	/// 標準試料の換算状態
	/// </summary>
	public enum emStdState
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>換算状態：Scale</summary>
		Scale,
		/// <summary>換算状態：CNorm</summary>
		CNorm,
		/// <summary>換算状態：Factor</summary>
		Factor,
	}

	/// <summary>カラーテーブル表示リスト</summary>
	public enum emDG_ColorTableInfo
	{
		/// <summary>ID列のインデックス</summary>
		Id = 0,
		/// <summary>カラーコード列のインデックス</summary>
		ClrId,
		/// <summary>色列のインデックス</summary>
		Color,
		/// <summary>R値列のインデックス</summary>
		R,
		/// <summary>G値列のインデックス</summary>
		G,
		/// <summary>B値列のインデックス</summary>
		B,
	}

	/// <summary>ファイル操作シミュレーション情報</summary>
	public struct stFileListInfo
	{
		/// <summary>チェックボックスのチェック状態</summary>
		public int Id;
		/// <summary>ファイルパス</summary>
		public string File;
	}

	/// <summary>処理対象ファイルタイプ列挙型</summary>
	public enum emFileType
	{
		/// <summary>対称外</summary>
		None = 0,
		/// <summary>Pilatusカウンター</summary>
		Pilatus,
		/// <summary>Rapid</summary>
		R_Axis,
	}

	/// <summary>測定施設情報構造体</summary>
	public struct stFacilityInfo
	{
		/// <summary>識別番号</summary>
		public int iNo;
		/// <summary>測定施設名</summary>
		public string sName;
		/// <summary>測定施設用の画像ファイル列数</summary>
		public int iColMax;
		/// <summary>測定施設用の画像ファイル拡張子</summary>
		public string sExtension;
	}

	/// <summary>標準試料の種別列挙型（コマンドライン連携の datatype=base|data。ライブラリの画素型 emDataType とは別）</summary>
	public enum emAutoDataType
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>バッファ</summary>
		Background,
		/// <summary>試料</summary>
		Sample,
		/// <summary>光路長</summary>
		Cell
	}

	/// <summary>絶対検量コマンド用情報構造体</summary>
	public struct stAbsCalibrationInfo
	{
		/// <summary>ファイル名</summary>
		public string sAirFile;
		/// <summary>ファイル名</summary>
		public string sCellFile;
		/// <summary>ファイル名</summary>
		public string sWaterFile;
		/// <summary>ファイル名</summary>
		public string sGcFile;
		/// <summary>測定施設名のID</summary>
		public string sFacilityId;
		/// <summary>I0列ＩＤ</summary>
		public string sCol0Id;
		/// <summary>I1列ＩＤ</summary>
		public string sCol1Id;
		/// <summary>出力フォルダ</summary>
		public string sOutputDir;
		/// <summary>出力ファイル名</summary>
		public string sOutputBaseFile;
	}

	/// <summary>解析データ用構造体</summary>
	public struct stAnalysisData
	{
		/// <summary>X値</summary>
		public double dFirst;
		/// <summary>X^2値</summary>
		public double dFirstSq;
		/// <summary>Log X値</summary>
		public double dLogFirst;
		/// <summary>Y値（強度）</summary>
		public double dI;
		/// <summary>誤差</summary>
		public double dSigma;
		/// <summary>LogY値（強度）</summary>
		public double dLogI;
		/// <summary>Log誤差</summary>
		public double dLogSigma;
		/// <summary>Kratky（クラトキー）</summary>
		public double dIQ2;
		/// <summary>Kratky誤差</summary>
		public double dIQ2Sigma;
		/// <summary>Ln(I(q))</summary>
		public double dLnI;
		/// <summary>Ln(I(q)誤差</summary>
		public double dLnSigma;
	}

	/// <summary>グラフプロット点構造体</summary>
	public struct stPlotParam
	{
		/// <summary>X値</summary>
		public double dX;
		/// <summary>X^2値</summary>
		public double dXsq;
		/// <summary>Y値（強度）</summary>
		public double dY;
		/// <summary>LogY値（強度）</summary>
		public double dYlog;
		/// <summary>Y値誤差</summary>
		public double dSigmaY;
	}

	/// <summary>換算・解析結果画面の状態列挙型</summary>
	public enum emPlotMode
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>換算データ画面</summary>
		Average,
		/// <summary>解析結果画面</summary>
		Subtract,
	}

	/// <summary>IQグラフの表示開始点と終了点格納用構造体</summary>
	public struct stRangePoint
	{
		/// <summary>表示開始点インデックス</summary>
		public System.Drawing.Point pStart;
		/// <summary>表示終了点インデックス</summary>
		public System.Drawing.Point pLast;
	}
}
