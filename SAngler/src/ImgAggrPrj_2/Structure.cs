using System;

namespace ImgAggrPrj_2
{
	/// <summary>
	/// 手法
	/// </summary>
	/// <remarks>グラフ表示データ手法</remarks>
	public enum emPlotType
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>imgファイルの平均</summary>
		ImgAverage,
		/// <summary>datファイルの平均</summary>
		DatAverage,
		/// <summary>差分</summary>
		Subtract,
		/// <summary>解析 Ln</summary>
		AnalysisLn,
		/// <summary>絶対検量差分</summary>
		AbsSubtract,
	}

	/// <summary>
	/// 線描画、塗りつぶし描画の描画方法の列挙型
	/// </summary>
	public enum emPaintMode
	{
		/// <summary>描画方法：対象外</summary>
		None = 0,
		/// <summary>描画方法：ブラシ</summary>
		Bright,
		/// <summary>描画方法：ペン</summary>
		Pen,
		/// <summary>描画方法：直線</summary>
		Line,
		/// <summary>描画方法：円</summary>
		Circle,
		/// <summary>描画方法：四角</summary>
		Square,
		/// <summary>描画方法：多角形</summary>
		Polygon,
		/// <summary>描画方法：リセット</summary>
		Reset,
	}

	/// <summary>
	/// カラーテーブル更新モードの列挙型
	/// </summary>
	public enum emColorTableMode
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>不透明度</summary>
		Opacity,
		/// <summary>色相</summary>
		Hue,
		/// <summary>明度</summary>
		Value,
		/// <summary>彩度</summary>
		Saturation,
		/// <summary>等色相線</summary>
		Isochromes,
		/// <summary>等階調線</summary>
		Isotones,
		/// <summary>等色相傾斜</summary>
		Isotints,
		/// <summary>2色階調</summary>
		TwoColorGradation,
	}

	/// <summary>
	/// 線・塗りつぶし描画の方向
	/// </summary>
	public enum emDirection
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>左上から右下</summary>
		TopLeft,
		/// <summary>右上から左下</summary>
		TopRight,
		/// <summary>左下から右上</summary>
		ButtomLeft,
		/// <summary>右下から左上</summary>
		ButtomRight,
	}

	/// <summary>
	/// 解析結果表示の状態
	/// </summary>
	public enum emMainTop
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>datファイルの平均</summary>
		DatAverage = 31,
		/// <summary>imgファイルの解析</summary>
		Average = 51,
		/// <summary>その他</summary>
		Other = 2,
	}

	/// <summary>
	/// 解析項目表示位置（左）の状態
	/// </summary>
	public enum emGuiResultCtrlLeft
	{
		/// <summary>Qmin-Qmax×Rg min</summary>
		HeaderRangeQ2 = 22,
		/// <summary>ファイル</summary>
		HeaderFile = HeaderRangeQ2,
		/// <summary>Qmax×Rg</summary>
		HeaderRangeQ = HeaderRangeQ2,
		/// <summary>Q×Rg</summary>
		HeaderLimit = HeaderRangeQ2,
		/// <summary>Rg</summary>
		HeaderRg = 22 * 10,
		/// <summary>I(0)</summary>
		HeaderI0 = HeaderRangeQ2,
		/// <summary>I(0)/C</summary>
		HeaderI0PerC = 22 * 10,
		/// <summary>Quality</summary>
		HeaderQuality = HeaderRangeQ2,
	}

	/// <summary>
	/// 解析項目表示位置（上）の状態
	/// </summary>
	public enum emGuiResultCtrlTop
	{
		/// <summary>ファイル</summary>
		File = 3,
		/// <summary>Qmin-Qmax×Rg min</summary>
		RangeQ2 = 3 + 14,
		/// <summary>Q×Rg</summary>
		RangeQ = 3 + 14 + 14,
		/// <summary>Limit</summary>
		Limit = 3 + 14 + 14 + 14,
		/// <summary>Rg</summary>
		Rg = 3 + 14 + 14 + 14,
		/// <summary>I(0)</summary>
		I0 = 3 + 14 + 14 + 14 + 14,
		/// <summary>I(0)/C</summary>
		I0PerC = 3 + 14 + 14 + 14 + 14,
		/// <summary>Quality</summary>
		Quality = 3 + 14 + 14 + 14 + 14 + 14,
	}

	/// <summary>
	/// 解析結果左ヘッダインデックス
	/// </summary>
	/// <remarks>
	/// 解析結果左ヘッダのインデックス
	///   BasePanel　≪Panel（左）≫
	///　　　┗AnaResultPanelLeft　≪Panel≫
	///　　　　　┗ClientPanel　≪Panel≫
	///　　　　　　　┣PositionPanel０　≪Panel≫
	///　　　　　　　┃　（振分けパネル）
	///　　　　　　　┃　　┣[index:0]λLinkageLabel　　　　　　　≪LinkageLabel≫ 「Filename」
	///　　　　　　　┃　　┗[index:1]UcoupledLabel　　　　　　　≪UcoupledLabel≫　「Qmin-Qmax×Rg min」
	///　　　　　　　┣PositionPanel１　≪Panel≫
	///　　　　　　　┃　（振分けパネル）
	///　　　　　　　┃　　┣[index:2]λLimitLabel(new)　　　　　≪LinkageLabel≫　「Qmax×Rg max」
	///　　　　　　　┃　　┣[index:3]λRgLabel　　　　　　　　　≪LinkageLabel≫　「Rg」
	///　　　　　　　┃　　┗[index:4]UcoupledLabel　　　　　　　≪UcoupledLabel≫　「Mol MW» by I(0)VP」
	///　　　　　　　┣PositionPanel２　≪Panel≫
	///　　　　　　　┃　（振分けパネル）
	///　　　　　　　　　┣[index:5]λI0Label 　　　　　　　　　≪LinkageLabel≫　「I(0)」
	///　　　　　　　　　┗[index:6]UcoupledLabel 　　　　　　　≪UcoupledLabel≫　「Mol MW» by SAbs」
	///　　　　　　　┗PositionPanel３　≪Panel≫
	///　　　　　　　　　（振分けパネル）
	///　　　　　　　　　┣[index:7]UcoupledLabel 　　　　　　　≪UcoupledLabel≫　「Quality=Qmax*Rg*I(0) [0.0-1.0]」
	///　　　　　　　　　┗[index:8]UcoupledLabel 　　　　　　　≪UcoupledLabel≫　「Estimated Msg H2O」
	///λ：LinkageLabel
	///U：UcoupledLabel
	/// </remarks>
	public enum emResultCtrlLeftIndex
	{
		/// <summary>ファイルのインデックス</summary>
		File = 0,
		/// <summary>Qmin-Qmax×Rg minのインデックス</summary>
		RangeQ2 = 1,
		/// <summary>Qmax×Rg maxのインデックス</summary>
		RangeQ = 2,
		/// <summary>Rgのインデックス</summary>
		Limit = 3,
		/// <summary>Mol MW by I(0)VPのインデックス</summary>
		Rg = 4,
		/// <summary>I(0)のインデックス</summary>
		I0 = 5,
		/// <summary>Mol MW by SAbsのインデックス</summary>
		I0PerC = 6,
		/// <summary>Qualityのインデックス</summary>
		Quality = 7,
		/// <summary>Msgのインデックス</summary>
		Msg = 8,
		/// <summary>件数</summary>
		Count = 9,
	}

	/// <summary>
	/// 解析処理の状態の列挙型
	/// </summary>
	public enum emSettingMode
	{
		/// <summary>対称外</summary>
		None = 0,
		/// <summary>Range Setting</summary>
		Range,
		/// <summary>Output Data Setting</summary>
		OutData,
		/// <summary>Output Result Setting</summary>
		OutResult,
		/// <summary>Capture Setting</summary>
		Capture,
		/// <summary>Scale Setting</summary>
		Scale,
		/// <summary>全データ数</summary>
		Count,
	}

	/// <summary>
	/// レンジ表示モードの列挙型
	/// </summary>
	public enum emGuiRangeMode
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>ファイル表示レンジ（メイン）</summary>
		FileRange,
		/// <summary>解析結果表示レンジ（結果）</summary>
		ResultRange,
	}

	/// <summary>
	/// パターンフィット結果格納構造体
	/// </summary>
	/// <remarks>atsasフォルダautorg.exeで実行した結果のRg半径を格納</remarks>
	public struct stAutorgResultData
	{
		/// <summary>軸方向ファイル名</summary>
		public String sFile;
		/// <summary>回転半径</summary>
		public Double dRg;
		/// <summary>回転半径誤差</summary>
		public Double dRgStdev;
		/// <summary>強度</summary>
		public Double dI0;
		/// <summary>強度誤差</summary>
		public Double dI0Stdev;
		/// <summary>最小距離</summary>
		public int iFirstPoint;
		/// <summary>最大距離</summary>
		public int iLastPoint;
		/// <summary>解析度</summary>
		public double dQuality;
		/// <summary>不明</summary>
		public int iAggregated;
	}

	/// <summary>
	/// 条件設定リスト
	/// </summary>
	public enum emUclPlotList
	{
		/// <summary>チェック列</summary>
		Check = 0,
		/// <summary>ファイル列</summary>
		File,
	}

	/// <summary>
	/// 条件設定リストGUIヘッダ
	/// </summary>
	public enum emDG_HideInfo
	{
		/// <summary>ID列のインデックス</summary>
		Id = 0,
		/// <summary>標準試料列のインデックス</summary>
		Std,
		/// <summary>色列のインデックス</summary>
		Color,
		/// <summary>試料名（ファイル名）列のインデックス</summary>
		Name,
		/// <summary>濃度（変換係数）列のインデックス</summary>
		Factor,
		/// <summary>実濃度（センサ分子量）列のインデックス</summary>
		Conc,
	}

	/// <summary>ステッチングポイントリスト</summary>
	public enum emDG_PhapeColumn
	{
		/// <summary>番号表示用の列インデックス</summary>
		No = 0,
		/// <summary>X座標表示用の列インデックス</summary>
		X,
		/// <summary>Y座標表示用の列インデックス</summary>
		Y,
		/// <summary>列件数</summary>
		Count,
	}

	/// <summary>
	/// 条件設定リストGUIヘッダ
	/// </summary>
	public enum emDG_AnalysisInfo
	{
		/// <summary>チェック列のインデックス</summary>
		Check = 0,
		/// <summary>ID列のインデックス</summary>
		Id,
		/// <summary>標準試料列のインデックス</summary>
		Std,
		/// <summary>色列のインデックス</summary>
		Color,
		/// <summary>試料名（ファイル名）列のインデックス</summary>
		Name,
		/// <summary>濃度（変換係数）列のインデックス</summary>
		Factor,
		/// <summary>多重度列のインデックス</summary>
		Multi,
		/// <summary>実濃度（センサ分子量）列のインデックス</summary>
		Conc,
	}

	/// <summary>条件設定リストID情報</summary>
	public enum emAverageInfo
	{
		/// <summary>ID</summary>
		Id = 0,
		/// <summary>Kekka.dat格納用の割合</summary>
		Prc,
		/// <summary>名前</summary>
		Name,
		/// <summary>ファイル件数</summary>
		Num,
	}
	/// <summary>
	/// 条件設定リストデータファイル
	/// </summary>
	public enum emDatAverageInfo
	{
		/// <summary>
		/// ID列のインデックス
		/// </summary>
		Id = 0,
		/// <summary>
		/// ファイル名列のインデックス
		/// </summary>
		Name,
		/// <summary>
		/// ファイル件数列のインデックス
		/// </summary>
		Num,
	}

	/// <summary>標準試料情報構造体</summary>
	public struct stStandardFactor
	{
		/// <summary>ID</summary>
		public string sId;
		/// <summary>標準試料名</summary>
		public string sName;
		/// <summary>標準試料用のファクター</summary>
		public double dFactor;
	}

	/// <summary>パターンフィット実行用コマンド情報</summary>
	public struct stRefineCalibrantInfo
	{
		/// <summary>回折線番号</summary>
		public int n;
		/// <summary>面間隔</summary>
		public double d;
		/// <summary>表示幅</summary>
		public int iWidth;
	}

	/// <summary>標準試料タイプ列挙型</summary>
	public enum emDatType
	{
		/// <summary>対象外</summary>
		None = 0,
		/// <summary>標準データの平均</summary>
		Average,
		/// <summary>datファイルの平均</summary>
		DatAverage,
		/// <summary>サンプルデータの平均</summary>
		Sample,
		/// <summary>解析対象データの平均</summary>
		Analysis,
		/// <summary>絶対検量データの平均</summary>
		Abs,
	}

	/// <summary>測定施設列挙型</summary>
	public enum emFacility
	{
		/// <summary>対称外</summary>
		None = 0,
		/// <summary>PF</summary>
		PF,
		/// <summary>SPring-8</summary>
		SPring_8,
	}

	/// <summary>絶対検量用次数情報構造体</summary>
	public struct stCmbAbsTargetInfo
	{
		/// <summary>ID</summary>
		public string sId;
		/// <summary>測定施設名</summary>
		public string sFacilityName;
		/// <summary>測定施設用の画像ファイル拡張子</summary>
		public string sExtension;
		/// <summary>カウントID</summary>
		public string sCountId;
		/// <summary>光路長ファイル名</summary>
		public string sCellName;
		/// <summary>光路長位置</summary>
		public int iCellIndex;
	}

	/// <summary>絶対検量用平均化処理用構造体</summary>
	public struct stAbsAverageInfo
	{
		/// <summary>ファイル名</summary>
		public string sImagePath;
		/// <summary>カウンターファイル</summary>
		public string sCounterFile;
		/// <summary>測定施設名のID</summary>
		public string sFacilityId;
		/// <summary>列ＩＤ</summary>
		public string sColId;
		/// <summary>平均値</summary>
		public double dAveValue;
	}

	/// <summary>標準試料平均化計算用構造体</summary>
	public struct stConcItem
	{
		/// <summary>波長</summary>
		public double dWavelength;
		/// <summary>基準値</summary>
		public double dAbs;
	}

	/// <summary>絶対検量実行用パラメータ構造体</summary>
	public struct stAbsTargetFileInfo
	{
		/// <summary>識別番号</summary>
		public int iNo;
		/// <summary>ファイルパス</summary>
		public string sPath;
	}

	/// <summary>絶対検量用ファイル構造体</summary>
	public struct stAbsFileInfo
	{
		/// <summary>識別番号</summary>
		public string sId;
		/// <summary>ファイルパス</summary>
		public string sFile;
		/// <summary>種別</summary>
		public string sCategory;
	}

	/// <summary>絶対検量用行列変数用アルゴリズム内部カウンター列挙型</summary>
	public enum emAbsCategory
	{
		/// <summary>対称外</summary>
		None = 0,
		/// <summary>暗電流</summary>
		Dark,
		/// <summary>空試料ｾﾙの透過電流</summary>
		Air,
		/// <summary>試料ｾﾙの透過電流</summary>
		Cell,
		/// <summary>対象試料溶液の透過電流</summary>
		Water,
	}

	/// <summary>Capture処理が実施可能か判定するための外部プロセスのLinkage構造体</summary>
	public struct stLinkageExternalExe
	{
		/// <summary>Gnuplotとのリンク状態</summary>
		public bool bLinkageGnuplot;
		/// <summary>Atsasとのリンク状態</summary>
		public bool bLinkageAtsas;
	}

	/// <summary>解析結果数値の印刷設定列挙型</summary>
	public enum emValueMode
	{
		/// <summary>対称外</summary>
		None = 0,
		/// <summary>Qmin-Qmax</summary>
		RangeQ2,
		/// <summary>Qmax</summary>
		RangeQ,
		/// <summary>Qmaxポイント</summary>
		RangePt,
		/// <summary>Qmax×Rg</summary>
		Limit,
		/// <summary>Rg</summary>
		Rg,
		/// <summary>I(0)</summary>
		I0,
		/// <summary>I(0)/C</summary>
		I0PerC,
		/// <summary>Quality</summary>
		Quality,
	}

	/// <summary>ビットマップ上にカーソル座標表示用と座標情報を格納する構造体</summary>
	public struct stShowIntensityInfo
	{
		/// <summary>X座標</summary>
		public int x;
		/// <summary>Y座標</summary>
		public int y;
		/// <summary>強度</summary>
		public double intensity;
	}

	/// <summary>ドラッグ操作開始時の四角形情報</summary>
	public struct stMoveSquareArea
	{
		/// <summary>左上（クリックした座標）座標</summary>
		public System.Drawing.Point pTopLeft;
		/// <summary>右下（カーソル位置）座標</summary>
		public System.Drawing.Point pButtomRight;
	}

}
