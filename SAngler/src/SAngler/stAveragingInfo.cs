using System.Drawing;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 平均化処理の条件（平均化タブと連携コマンドの設定値）
    /// </summary>
    public struct stAveragingInfo
    {
        /// <summary>入力フォルダ</summary>
        public string InputPath;
        /// <summary>出力フォルダ</summary>
        public string OutputPath;
        /// <summary>出力の1列目の種類</summary>
        public emOutputType OutputType;
        /// <summary>マスクを使うか</summary>
        public bool MaskFlg;
        /// <summary>マスクファイル</summary>
        public string MaskFile;
        /// <summary>全画像をまとめて平均するか（0:しない 1:する）</summary>
        public int ProcessAll;
        /// <summary>全画像平均の出力名</summary>
        public string PrcAllAveName;
        /// <summary>処理範囲</summary>
        public clsRangeSpecification[] Ranges;
        /// <summary>Eiger の処理範囲</summary>
        public clsEigerEntryList[] EigerRanges;
        /// <summary>Eiger の対象ファイル</summary>
        public string[] EigerTargetFile;
        /// <summary>Eiger のフィルタ</summary>
        public string Filters;
        /// <summary>Eiger のファイル名規則（連番）</summary>
        public bool FileRuleSerial;
        /// <summary>HDF データか</summary>
        public bool IsHdfData;
        /// <summary>測定施設</summary>
        public clsFacility Facility;
        /// <summary>カウンターファイル</summary>
        public string CounterFile;
        /// <summary>Dark のカウンターファイル</summary>
        public string DarkCounterFile;
        /// <summary>規格化するか</summary>
        public bool NormalizeFlg;
        /// <summary>係数を使うか</summary>
        public bool UseFactor;
        /// <summary>Dark を差し引くか</summary>
        public bool SubtractDark;
        /// <summary>Dark のカウントを使うか</summary>
        public bool DarkCount;
        /// <summary>規格化に使う列の ID</summary>
        public string ColNo;
        /// <summary>規格化に使う列の番号</summary>
        public int ColIndex;
        /// <summary>規格化係数</summary>
        public double NormalizeFactor;
        /// <summary>倍率</summary>
        public double Multiplier;
        /// <summary>試料の厚さ [cm]</summary>
        public double SampleThickness;
        /// <summary>Dark の係数</summary>
        public double DarkFactor;
        /// <summary>ピクセルピッチ</summary>
        public double PixPitch;
        /// <summary>有意とする値</summary>
        public double Significant;
    }

    /// <summary>
    /// 平均化の処理単位（出力1件分の画像）
    /// </summary>
    public struct stAveragingProcess
    {
        /// <summary>処理名（出力ファイル名）</summary>
        public string ProcessName;
        /// <summary>画像ファイル</summary>
        public string[] Files;
        /// <summary>処理単位</summary>
        public emProcessUnit Unit;
    }

    /// <summary>
    /// 自動実行の設定
    /// </summary>
    public struct stAverageAutorunInfo
    {
        /// <summary>モード</summary>
        public emAutorunMode emMode;
        /// <summary>抜き出し値</summary>
        public double dPoint;
        /// <summary>出力フォルダ</summary>
        public string sOutputPath;
        /// <summary>処理済み判定の接頭辞</summary>
        public string sPrefix;
        /// <summary>Air ファイル</summary>
        public string sAirFile;
        /// <summary>Air の倍率</summary>
        public double dAirMulti;
        /// <summary>Cell ファイル</summary>
        public string sCellFile;
        /// <summary>Cell の倍率</summary>
        public double dCellMulti;
        /// <summary>Background ファイル</summary>
        public string sBackgroundFile;
        /// <summary>Background の倍率</summary>
        public double dBackgroundMulti;
        /// <summary>換算係数</summary>
        public double dConversionFactor;
        /// <summary>換算係数の種類</summary>
        public emAbsBaseType emConversionFactorType;
        /// <summary>測定施設の ID</summary>
        public string sFacilityId;
        /// <summary>I0 列の ID</summary>
        public string sCol0Id;
        /// <summary>I1 列の ID</summary>
        public string sCol1Id;
        /// <summary>試料のカウンター番号</summary>
        public string sSampleCounterNo;
    }

    /// <summary>
    /// 平均化に使った幾何パラメータ（グラフの詳細表示用）
    /// </summary>
    public struct stAverageParametor
    {
        /// <summary>ビーム中心</summary>
        public PointF pfCenter;
        /// <summary>水平の傾き</summary>
        public double dHorizontal;
        /// <summary>垂直の傾き</summary>
        public double dVertical;
        /// <summary>カメラ距離</summary>
        public double dDistance;
        /// <summary>波長</summary>
        public double dWavelength;
        /// <summary>検出器名</summary>
        public string sDetectorName;
        /// <summary>検出器モデル</summary>
        public string sDetectorModel;
    }

    /// <summary>
    /// 区分のカウンター平均の条件
    /// </summary>
    public struct stAverageInfo
    {
        /// <summary>測定施設の ID</summary>
        public string sFacilityId;
        /// <summary>I0 列の ID</summary>
        public string sCol0Id;
        /// <summary>I0 列の名称</summary>
        public string sCol0Name;
        /// <summary>I1 列の ID</summary>
        public string sCol1Id;
        /// <summary>I1 列の名称</summary>
        public string sCol1Name;
        /// <summary>I0 列の番号</summary>
        public int iCol0Index;
        /// <summary>I1 列の番号</summary>
        public int iCol1Index;
        /// <summary>カウンターファイル</summary>
        public string[] arrCounterFile;
        /// <summary>平均値</summary>
        public double dAverage;
    }

    /// <summary>
    /// 校正のデバッグ表示用の探索点
    /// </summary>
    public struct stDebugSurveyPoint
    {
        /// <summary>面間隔の番号</summary>
        public int iIdxD;
        /// <summary>点の番号</summary>
        public int iNo;
        /// <summary>位置</summary>
        public Point pos;
    }

    /// <summary>
    /// autorg の結果のその他の項目（タグ=値）
    /// </summary>
    public struct stAutorgOtherData
    {
        /// <summary>タグ</summary>
        public string sTag;
        /// <summary>値</summary>
        public string sData;
    }
}
