/*
 * Declares the enumerations shared across the application for result states, file categories, tab
 * positions, processing modes and grid columns, plus the FormatNum digit-count constants.
 */
namespace SAngler
{
    /// <summary>
    /// Results status of thread processing.
    /// </summary>
    public enum emResultState : int
    {
        None = 0,
        /// <summary>
        /// Normal is 1, and Success is declared with the same value, so the two names compare
        /// equal.
        /// </summary>
        Normal,
        Error,
        /// <summary>処理成功（Normal と同じ値）</summary>
        Success = Normal,
        /// <summary>中断</summary>
        Interruption
    }

    public enum emThreadState : int
    {
        None = 0,
        BeginProcess,
        EndProcess,
        Stop
    }

    /// <summary>
    /// Has no access modifier, so it is visible only within this assembly.
    /// </summary>
    enum emOSVersion
    {
        X86,
        X64
    }
    /// <summary>
    /// 画像・dat ファイルの区分。Id は値を 2 桁にした文字列、英字は値から作るので 0 は None とする。
    /// 設定ファイルの区分名の照合と略称表示は先頭の 7 つ（None〜Gc）が対象。
    /// </summary>
    public enum emFileCategory
    {
        /// <summary>対象外</summary>
        None = 0,
        /// <summary>
        /// Members count up from Dark at 1 to Identification at 11. With the two-digit Id, Sample
        /// (5) gives "05" and Identification gives "11".
        /// </summary>
        Dark,
        Air,
        Cell,
        Background,
        Sample,
        Gc,
        Water,
        Zero,
        Absorption,
        Composition,
        Identification,
    }

    /// <summary>
    /// メイン画面のタブ。値はタブの並び順（tabMain.SelectedIndex）と一致する。
    /// </summary>
    public enum emTabMainIndex
    {
        /// <summary>
        /// Values run from 0 to 8 in declaration order, so Subtract_3 is 6 and AbsGc is 8.
        /// </summary>
        Detector = 0,
        Mask,
        Calibration,
        Averaging,
        Subtract_1,
        Subtract_2,
        Subtract_3,
        AbsW,
        AbsGc,
    }

    /// <summary>差分の種類（グラフ表示・差分処理）</summary>
    public enum emSubtractType
    {
        None = 0,
        DatAverage,
        Subtract_1,
        Subtract_2,
        /// <summary>
        /// Subtract_3 is 4; clsSubtract3Func passes this member to its base constructor.
        /// </summary>
        Subtract_3,
    }

    /// <summary>
    /// 処理単位。dat ファイルの「# Unit: 」の名前と照合するのは先頭の 5 つまで。
    /// </summary>
    public enum emProcessUnit
    {
        /// <summary>
        /// Individual is 1, AllAverage is 2 and Multi is 4, so each non-zero member occupies its
        /// own bit.
        /// </summary>
        None = 0,
        /// <summary>画像ごと</summary>
        Individual,
        /// <summary>全画像の平均</summary>
        AllAverage,
        /// <summary>複数画像（Eiger の平均の組。Individual と同じ指示に立つのでビットを分ける）</summary>
        Multi = 4,
    }

    /// <summary>出力データの種類（出力クラスの種別）</summary>
    public enum emOutputDataType
    {
        None = 0,
        ImgAverage,
        DatAverage,
        Subtract,
        AbsSubtract,
        AbsResult,
    }

    /// <summary>区分データの読み込みモード</summary>
    public enum emCategoryMode
    {
        None = 0,
        Average,
        Subtract_2,
        Subtract_3,
    }

    /// <summary>
    /// 自動実行モード。設定ファイルの Autorun.Mode に数値で保存される。
    /// </summary>
    public enum emAutorunMode
    {
        None = 0,
        PickAverage,
        NoPickAverage,
        PickSubtract1,
        NoPickSubtract1,
        PickSubtract3,
        NoPickSubtract3,
    }

    /// <summary>
    /// autorg アプリの種類。値は解析画面の表示名配列 AUTORG_APP（"", "autorg", "autorg_kek"）の添字。
    /// autorg_talvitec と autorg_kek は同じアプリの別名。
    /// </summary>
    public enum emAutorgAppIndex
    {
        None = 0,
        Autorg,
        Autorg_kek,
        /// <summary>
        /// Autorg_kek and Autorg_talvitec are both 2.
        /// </summary>
        Autorg_talvitec = Autorg_kek,
    }

    /// <summary>HDF 変換のテキスト出力形式</summary>
    public enum emOutputTextType
    {
        None = 0,
        TabTxt,
        Csv,
    }

    /// <summary>HDF 変換の画像出力形式</summary>
    public enum emOutputImageType
    {
        None = 0,
        Tif,
        Cbf,
    }

    /// <summary>外部プロセス管理の稼働状態</summary>
    public enum emOperationStatus
    {
        None = 0,
        InOperation,
        Stop,
    }

    /// <summary>検出器出力（画像の合成）の方法</summary>
    public enum emDetcOutputType
    {
        None = 0,
        /// <summary>加算</summary>
        Add,
        /// <summary>平均</summary>
        Ave,
    }

    /// <summary>連携処理の結果（procAutoAve の戻り値 -1:エラー, 0:継続, 9:終了）</summary>
    public enum emErrorStatus
    {
        /// <summary>
        /// Only -1 and 9 are named; the continue result 0 has no member here.
        /// </summary>
        Error = -1,
        /// <summary>ファイルが来なくなり平均化を終えた</summary>
        End = 9,
    }

    /// <summary>ステータス表示の種類（SetStatus の数値引数）</summary>
    public enum emStatusColor
    {
        ORDINARY = 0,
    }

    /// <summary>平均化の角度ビン（cmbAveMulti の項目番号）</summary>
    public enum emAngularBin
    {
        BIN_1 = 0,
    }

    /// <summary>平均化タブ区分一覧（dgvCategory）の列</summary>
    public enum emColumnIndexCategoryAve
    {
        /// <summary>ファイル数の列</summary>
        FILE_NAME = 2,
    }

    /// <summary>自動実行の処理済み判定方法</summary>
    public enum emMonitorRefine
    {
        None = 0,
        /// <summary>接頭辞で判定</summary>
        Prefix,
    }

    /// <summary>fmEigerList の起動モード</summary>
    public enum emStartupMode
    {
        None = 0,
        RangeEntry,
        DarkEntry,
    }

    /// <summary>解析ファイル一覧（fmAnaPlt.dgPltFileList）の列</summary>
    public enum emDgPltFileColumn
    {
        Chk = 0,
        ID = 1,
        /// <summary>
        /// Factor is 5 and Conc is 7, so unnamed columns lie between the named ones.
        /// </summary>
        Factor = 5,
        Conc = 7,
    }

    /// <summary>プロットファイル一覧（uclPlot.dgvPlotFile）の列</summary>
    public enum emDgvcPlot
    {
        PlotFlg = 0,
    }

    /// <summary>保存ファイル拡張子（clsSetup.SAVE_FILE_EXTENSION）の添字</summary>
    public enum emExtSave
    {
        EXT_I_DAT = 0,
    }

    /// <summary>画像保存時の用紙の向き</summary>
    public enum emPageMode
    {
        /// <summary>横</summary>
        Land = 0,
    }
    /// <summary>数値を文字列にするときの小数点以下の桁数</summary>
    public static class FormatNum
    {
        /// <summary>
        /// The constants give digit counts of 3, 5 and 7; emScaleData below uses the same values 3
        /// and 5.
        /// </summary>
        public const int Num3 = 3;
        public const int Num5 = 5;
        public const int Num7 = 7;
    }

    /// <summary>区分一覧の値を表示するときの小数点以下の桁数</summary>
    public enum emScaleData
    {
        /// <summary>カウント平均</summary>
        質量 = 3,
        /// <summary>透過率・倍率・濃度</summary>
        透過率 = 5,
    }
}
