using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using RemoteTrance;
using Python.Runtime;
using System.Management;

// 追加
using clsImgAggrPrj;
using SAngler;

namespace SAngler
{
#pragma warning disable IDE1006
	/// <summary>
	/// メインフォームクラス
	/// </summary>
	public partial class fmMain :clsInvisibleForm
	{
		#region 固定値定義

		/// <summary>
		/// アプリケーション名称
		/// </summary>
		private const string APPLICATION = "SAngler";

		/// <summary>
		/// バージョン情報
		/// </summary>
		private const string VERSION     = "3.0.2 1Beta";

		/// <summary>
		/// 処理途中の表示結果出力要否
		/// 
		/// 【閲覧ソフト相違】
		///	閲覧ソフト側に合わせて、表示している結果を
		///	bmpファイルで出力する場合、Trueに設定してください。
		/// </summary>
		private const bool OUTPUT_IMAGE_DATA  = false;

		/// <summary>
		/// ツール実行関連
		/// </summary>
		#region 関連プロセス定義

		#region 別アプリケーション名

		/// <summary>
		/// [関連プロセス][アプリケーション] ConfigCustom.exe
		/// </summary>
		private const string APP_CONFIG_CUSTOM  = "ConfigCustom.exe";

		/// <summary>
		/// [関連プロセス][アプリケーション] ポイントピックビュワー
		/// </summary>
		private const string APP_POINTPICKVIEWER = "PointPickViewer.exe";


		/// <summary>
		/// [関連プロセス][アプリケーション] 方位角積分ヒストグラムビュワー
		/// </summary>
		private const string APP_AIH             = "AzimuthalIntensityHistogram.exe";

		/// <summary>
		/// [関連プロセス][アプリケーション] AnalysisTool
		/// </summary>
		private const string APP_ANALYSIS_TOOL   = "AnalysisTool.exe";

		#endregion


		#region サブWindow プロセス名/エンドポイントマーシャル名

		/// <summary>
		/// ポイントピックビューワープロセス名
		/// </summary>
		private const string POINTPICKVIEWER_PROCESS = "PointPick";

		/// <summary>
		/// ポイントピックビューワー用マーシャル名
		/// </summary>
		private const string POINTPICKVIEWER_MARSHAL = "message";

		#endregion


		#region 環境変数

		/// <summary>
		/// 環境変数名
		/// </summary>
		private const string STR_ENV_VAR_PYTHONNET_PYDLL = "PYTHONNET_PYDLL";

		/// <summary>
		/// 環境変数名
		/// </summary>
		private const string STR_ENV_PATH = "PATH";

		/// <summary>
		/// Pythonランタイム指定用DLL
		/// </summary>
		private const string STR_PYTHON_DLL = "python39.dll";

		#endregion
		#endregion


		/// <summary>
		/// ログフォーマットをAngler V2ログ形式に変換する場合の出力ファイル形式
		/// </summary>
		private const string LOGFILE_SPECIFIC_STR = "sag_sys";

		/// <summary>
		/// ログフォーマットをAngler V2ログ形式に変換する場合の出力ファイル形式
		/// </summary>
		private const string LOGFILE_AUTORUN_STR  = "autorun";

		/// <summary>
		/// テンポラリーファイル
		/// </summary>
		private const string STR_TEMP_DIR         = "sag_work\\";

		/// <summary>
		/// デフォルト文字列
		/// </summary>
		private const string	DEF_STR		= "---";
		/// <summary>空文字列</summary>
		private const string	STR_EMPTY	= "";

		/// <summary>
		/// 以下、Eiger 外部ツール連携用設定値
		/// ※ １時凌ぎのため、上記外部ツール設定内に記載してしまうと
		/// 影響範囲が他言語/Verにまで影響してしまうため、窮余の策として記述します。
		/// 
		/// ※ 根本原因はアプリケーションプロセスの起動から終了まで同期してしまっている設計の為
		/// 非同期で実装すれば解消できます。
		///   ただ、内部構造上根本解決するためには広範囲な影響度をもつ変更工数を
		///   要する見込みの為、一時対応として Eiger 関連に限定して実装する
		/// </summary>
		#region 関連プロセス定義(Eiger変換ツール用)

		#region 別アプリケーション名

		/// <summary>
		/// [関連プロセス][アプリケーション] EigerHdfConverter
		/// </summary>
		private const string APP_EHC_TOOL = "EigerHdfConverter.exe";

		#endregion
		#endregion


		/// <summary>
		/// Pythonで読み込むファイルのクラス名
		/// </summary>
		private const string STR_IMPORT_PYTHON = "py";

		/// <summary>
		/// Hdf変換出力時に処理させる外部プロセス名
		/// </summary>
		private const string STR_PROCESS_EXE = "EigerHdfImageOutput.exe";

		#endregion


		#region タイマイベント

		/// <summary>
		/// プロセスマネージャータイマイベント発生間隔
		/// </summary>
		private const int TIMER_PROCESS_MGR	= 1000;		// タイマー間隔[msec]：１秒

		/// <summary>
		/// Timerクリック回数
		/// </summary>
		private int _iTimerCount = 0;



		private const int	TIMER_CYCLE			= 4;
		#endregion


		#region 変数定義

		#region　Eigerプロトコル関連

		/// <summary>
		/// Eigerプロトコルモードフラグ
		/// </summary>
		private bool	LOGMODE = false;

		#endregion



		#region デバッグ用変数


		/// <summary>
		/// デバッグモード FALSEは製品用のFALSEの事
		/// </summary>
		private bool m_bDebug = false;



		private int m_iPid  = 0;
		#endregion
		#endregion

		#region 定数定義

		#region 描画系

		/// <summary>
		/// フォーム高さ値[pixcel]
		/// </summary>
		private const int FORM_HEIGHT = 720;

		/// <summary>
		/// フォーム幅値[pixcel]
		/// </summary>
		private const int FORM_WIDTH  = 1580;

		/// <summary>
		/// 画像領域左上位置[pixcel]
		/// </summary>
		private const int UCL_LEFT    = 631;

		/// <summary>
		/// 画像領域右下位置[pixcel]
		/// </summary>
		private const int UCL_TOP     =  29;

		/// <summary>
		/// 画像領域幅[pixcel]
		/// </summary>
		private const int UCL_WIDTH   = 685;

		/// <summary>
		/// 画像領域高さ[pixcel]
		/// </summary>
		private const int UCL_HEIGHT  = 640;

		/// <summary>
		/// 自動実行ステータス帯長さ：表示中[msec]
		/// </summary>
		private const int AUTORUN_STR_SHOW = 4000;

		/// <summary>
		/// 自動実行ステータス帯長さ：折畳中[msec]
		/// </summary>
		private const int AUTORUN_STR_HIDE = 500;

		/// <summary>
		/// メモリ使用量タイマー発生間隔[msec]
		/// </summary>
		private const int TOTALMEMORY_UPDATE = 3000;

		#endregion

		#region 処理系
		/// <summary>
		/// キャリブレーション回数初期値
		/// </summary>
		private const int CALIBRATION_COUNT_TOTAL = 1;

		/// <summary>
		/// キャリブレーション回数最大値
		/// </summary>
		private const int CALIBRATION_COUNT_MAX   = 5;

		/// <summary>
		/// 開始角度初期値
		/// </summary>
		private const int CALIBRATION_SECTOR_DEF  = 360;

		/// <summary>
		/// 論理プロセッサ数設定値(快速化＝最大値/LOGICAL_PROCESSOR_DIVで乗算、快速×2を許容する)
		/// </summary>
		private const int LOGICAL_PROCESSOR_DIV = 2;		// 2023/11/27	変更

		#endregion

		#endregion

		#region メンバー変数

		#region オブジェクト/設定関連

		/// <summary>
		/// 平均化パラメータ
		/// </summary>
		private stAverageParametor m_stAveParam;



		/// <summary>
		/// 画素サイズ設定配列
		/// </summary>
		private stComboInfo[] m_stArrAvePixPitch;

		#endregion


		#region 外部参照
		/// <summary>
		/// 背面パネル高さ
		/// </summary>
		private const int BACKPANEL_HEIGHT = 27;
		#endregion


		#region Class群
		/// <summary>
		/// 設定情報
		/// </summary>
		private clsSetup     CLS_SETUP;

		/// <summary>
		/// ログ管理
		/// </summary>
		private clsLog       CLS_LOG;

		/// <summary>
		/// 自動処理
		/// </summary>
		private clsCommonLog _AutorunProcess;

		/// <summary>
		/// デバッグ管理
		/// </summary>
		private clsDebugOutput CLS_DEBUG;

		/// <summary>
		/// 画像表示
		/// </summary>
		private clsShowImg   PBX_IMG;

		/// <summary>
		/// 画像表示(非表示用)
		/// </summary>
		private int[][] m_arrMskTmpValueSet;		// Processing.cs
		/// <summary>
		/// This is a jagged array and starts as null. Each row is a separate array that can differ
		/// in length or be null, so length and null checks have to be made per row, not once for
		/// the whole array.
		/// </summary>
		private int[][] m_arrMskTmpDrawingSet;	// UiFormUpdate.cs

		/// <summary>
		/// 板選択処理
		/// </summary>
		private clsShowImg   MSK_MAIN_IMG;



		/// <summary>
		/// Hdf処理(Eiger用クラス)
		/// </summary>
		private clsEigerHdfOutputFunc	_cEigerOutput	= null;
		/// <summary>
		/// Hdf処理(Eiger用クラス)
		/// </summary>
		private clsEigerHdfBaseFunc		_cEigerDark		= null;

		/// <summary>
		/// 処理済み件数
		/// </summary>
		private int _Processed;

		#endregion

		#region キャリブレーション関連

		/// <summary>
		/// 読込ファイルのビーム中心
		/// </summary>
		PointF BEFORE_CENTER;

		/// <summary>
		/// 最終出力ファイルに使用する値
		/// </summary>
		private stLinkageExternalExe LINKAGE_EXTERNAL_EXE;

		/// <summary>
		/// 変更前補正情報
		/// </summary>
		clsImgAggrPrj.stCalibrationParam BEFORE_CALI_PARAM;

		/// <summary>
		/// 変更後補正情報
		/// </summary>
		clsImgAggrPrj.stCalibrationParam AFTER_CALI_PARAM;

		/// <summary>
		/// Refineフラグ
		/// </summary>
		clsImgAggrPrj.stRefineCalibrationFlg REFINE_CALIBRAION;

		/// <summary>
		/// Refine開始角度
		/// </summary>
		int REFINE_CALI_SECTOR;

		/// <summary>
		/// 集計処理に使用する変更前補正情報
		/// </summary>
		clsImgAggrPrj.stCalibrationParam BEFORE_AGGPRC_PARAM;

		/// <summary>
		/// マウスボタン操作
		/// </summary>
		MouseButtons m_mbMouseBotton = MouseButtons.None;

		/// <summary>
		/// キャリブレーション処理抜ける時の挙動
		/// </summary>
		bool m_bDebugOmitCalibration = false;

		/// <summary>
		/// This starts as false, the default for bool, until it is set.
		/// </summary>
		private bool ADD_RANGE_FLG;
		#endregion


		#region 平均化関連

		private stAveragingInfo m_stAveragingInfo;

		#endregion


		#region 全体処理関連

		/// <summary>
		/// 自動処理関連
		/// </summary>
		stAverageAutorunInfo m_stAutorunInfo;

		/// <summary>
		/// 処理条件1関連
		/// </summary>
		clsSubtractCondition1Info m_cAutoSubtract1Cond;

		/// <summary>
		/// 処理条件3関連
		/// </summary>
		clsSubtractCondition3Info m_cAutoSubtract3Cond;

		/// <summary>
		/// パネル移動禁止
		/// </summary>
		private bool m_bAutoPanelMove;

		/// <summary>
		/// パネル移動可能位置
		/// </summary>
		private Point m_pAutoPanelPos;

		#endregion

		/// <summary>
		/// AnalysisTool制御用クラス
		/// </summary>
		private clsRemoteTraceFunc					m_cRemote = null;

		/// <summary>
		/// Eiger2プロトコル関連設定用
		/// ※アドレス変更しない
		/// </summary>
		private RemoteTrance.clsRemoteServer		_cServer = null;

		/// <summary>
		/// EigerHdfConverter出力用 Uri通知設定用
		/// </summary>
		private RemoteTrance.clsRemoteServer		_EhcServer = null;

		/// <summary>
		/// EigerHdfConverter プロセス番号
		/// </summary>
		private int									_EhcToolPid;

		/// <summary>
		/// 固定表示処理
		/// </summary>
		private bool								_bTrace = false;

		/// <summary>
		/// IPアドレス表示用 システム情報取得クラス
		/// </summary>
		private clsSystemInfoFunc					_cSys	= null;

		/// <summary>
		/// 科学計算プロセス数判定
		/// </summary>
		private int _iTotalLogicalProcessor;

		#region ツール

		/// <summary>
		/// ツールメニューの子メニューアイテムのサブアイテム
		/// </summary>
		private ToolStripMenuItem[] toolsMenuItem;

		/// <summary>
		/// ツールプロセスの状態を管理するトリガー
		/// </summary>
		private int[] m_arrToolMenuItemPid;

		#endregion

		/// <summary>
		/// IO出力用平均画素ピッチ
		/// </summary>
		private double m_dAvePixPitch;

		/// <summary>
		/// 開始処理他検出器自動設定
		/// </summary>
		private bool m_bAutoStartNg;
		/// <summary>
		/// 情報表示モード
		/// </summary>
		private emInformationMode m_emInformation;

		/// <summary>
		/// 非表示時の変数
		/// </summary>
		private emInformationMode m_emNoShowInfo;

		/// <summary>
		/// 検出器画像の拡張子文字列
		/// Hdf5, CBF, TIFF
		/// </summary>
		private string[] m_sDetcImgExtension;
		/// <summary>
		/// 検出器設定ファイル一覧
		/// </summary>
		private string[] _arrDetcTargetFile = null;

		#region autorg_kek連携用定数値
		/// <summary>
		/// AutoRg-KEKプロセスファイル名
		/// </summary>
		private const string APP_AUTORG_TALVITEC = "autorg_talvitec.exe";
		/// <summary>
		/// AutoRg-KEK用バッチプロセスファイル名
		/// </summary>
		private const string DAT_AUTORG_KEK = "autorg_kek_client.bat";
		/// <summary>
		/// AutoRg-KEK出力先フォルダ名
		/// </summary>
		private const string APP_AUTORG_KEK_PATH = "autorg_kek\\";
		/// <summary>
		/// AutoRg-KEKライブラリフォルダ名
		/// </summary>
		private const string LIB_AUTORG_KEK = "lib\\";

		#endregion


		/// <summary>
		/// ツール連携の有無
		/// </summary>
		private bool m_bLinkage;

		/// <summary>
		/// 起動時引数
		/// </summary>
		private string[] m_arrArgs;

		/// <summary>
		/// Auto自動化処理クラス
		/// </summary>
		private clsAuto CLS_AUTO;		//自動化処理全般を統括するクラス

		/// <summary>
		/// 連携状況
		/// </summary>
		private emLinkageStatus m_emLinkageStatus;


		/// <summary>
		/// キャリブラント表示削減
		/// </summary>
		private const int CALIBRANT_SHOW_LOW = 5;

		/// <summary>
		/// CB用コントロール
		/// </summary>
		private System.Windows.Forms.CheckBox[] myD_Ckbs;

		/// <summary>
		/// CB用値設定コントロール
		/// </summary>
		private System.Windows.Forms.NumericUpDown[] myD_Values;

		/// <summary>
		/// CB用値コントロール
		/// </summary>
		private System.Windows.Forms.NumericUpDown[] myD_Widths;

		/// <summary>
		/// CB用コントロール
		/// </summary>
		private System.Windows.Forms.Label[] myD_lblWidths;

		/// <summary>
		/// パネルファイル：コントロール
		/// </summary>
		private System.Windows.Forms.Panel[] myD_Backs;

		/// <summary>
		/// 平均化対象情報
		/// </summary>
		private clsCategoryDataInfo m_cAutorunBaseSample;

		/// <summary>
		/// 平均化対象情報
		/// </summary>
		private System.Collections.Generic.List<clsCategoryDataInfo> m_arrCategorySample;

		/// <summary>
		/// エラー通知用
		/// </summary>
		private List<stErrItem> _arrErrItems = null;

		/// <summary>
		/// This is a public, writable field and is not initialised here. It stays null until
		/// assigned, and any code holding the form can replace it.
		/// </summary>
		public DataGridView DG_EDIT;

		/// <summary>
		/// 試料厚コンボボックス前回値
		/// </summary>
		private stBeforeCmbValue m_stBeforeCmbValueArr;

		/// <summary>
		/// 検出器種類情報
		/// </summary>
		/// <remarks>
		/// Class数が増えるため、リソースを再利用する形式
		/// ConfigFileに対する影響はなし
		/// </remarks>
		private stSetDetector m_stCalibrationDetector;

		/// <summary>
		/// 設定ファイルの読込制御用
		/// </summary>
		private bool _bLoadConf	= false;

		#region クラス群

		/// <summary>
		/// 処理適用パラメータ関連処理のクラス
		/// </summary>
		private clsStartInfoFunc _cStartInfo		= null;

		#endregion
		#endregion

		#region コンポーネント

		/// <summary>
		/// New変数用
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Form系

		/// <summary>
		/// メニュー
		/// </summary>
		private System.Windows.Forms.MenuStrip menuStrip1;

		/// <summary>
		/// ファイルメニュー
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;

		/// <summary>
		/// オプションメニュー
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;

		/// <summary>
		/// ユーザーコントロール：画像表示
		/// </summary>
		private uclPictBox uclPict;

		/// <summary>
		/// タブ
		/// </summary>
		private System.Windows.Forms.TabControl tabMain;

		/// <summary>
		/// マスクタブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpMask;

		/// <summary>
		/// キャリブレーションタブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpCalibration;

		/// <summary>
		/// 平均化タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpAveraging;

		/// <summary>
		/// 終了ボタン
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

		/// <summary>
		/// CofigCustomボタン
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem configCustomToolStripMenuItem;

		/// <summary>
		/// メモリタイマ
		/// </summary>
		private System.Windows.Forms.Timer tmMemory;

		/// <summary>
		/// プロット画像
		/// </summary>
		private uclPlot uclPlt;

		/// <summary>
		/// 情報表示帯
		/// </summary>
		private System.Windows.Forms.Panel pnlInformation;

		/// <summary>
		/// 情報表示帯閉じるボタン
		/// </summary>
		private System.Windows.Forms.Button btnInfoClose;

		/// <summary>
		/// 自動処理表示用パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlAuto;

		/// <summary>
		/// 自動処理表示用文字列
		/// </summary>
		private System.Windows.Forms.Label lblAutoStatus;

		/// <summary>
		/// 自動処理表示用タイマー
		/// </summary>
		private System.Windows.Forms.Timer tmAutoShow;

		/// <summary>
		/// 設定メニュー
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem configSettingToolStripMenuItem;

		/// <summary>
		/// 自動処理タイマー
		/// </summary>
		private System.Windows.Forms.Timer tmAuto;

		/// <summary>
		/// 差分処理1タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpSubtract1;

		/// <summary>
		/// ツールチップ
		/// </summary>
		private System.Windows.Forms.ToolTip ttpBtn;

		/// <summary>
		/// ステータスバーストリップ
		/// </summary>
		private System.Windows.Forms.StatusStrip sttStatus;

		/// <summary>
		/// ステータスバーストリップラベル
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel tsStatus;

		/// <summary>
		/// ステータスバーストリップメモリ
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel tsMem;

		/// <summary>
		/// ステータスバーストリッププログレスバー
		/// </summary>
		private System.Windows.Forms.ToolStripProgressBar tsProgress;

		/// <summary>
		/// バージョン情報メニュー
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

		/// <summary>
		/// Timer：連携間隔処理
		/// </summary>
		private System.Windows.Forms.Timer tmLinkageInterval;

		/// <summary>
		/// Timer：連携タイムアウト処理
		/// </summary>
		private System.Windows.Forms.Timer tmLinkageTimeout;

		/// <summary>
		/// 検出器タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpDetector;

		/// <summary>
		/// 検出器タブ用背景
		/// </summary>
		private System.Windows.Forms.PictureBox pbxBack;

		/// <summary>
		/// 散乱強度タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpAbsW;

		/// <summary>
		/// 散乱強度補正タブ
		/// </summary>
		private uclAbsPlt uclAbs;

		/// <summary>
		/// 差分処理2タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpSubtract2;

		/// <summary>
		/// 検出器情報の外壁パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlDetcBack;

		/// <summary>
		/// 検出器情報：設定情報変更ボタン
		/// </summary>
		private System.Windows.Forms.Button btnDetcSet;

		/// <summary>
		/// 検出器情報：検出器設定グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpDetc;

		/// <summary>
		/// 検出器情報：画像形式ラベル
		/// </summary>
		private System.Windows.Forms.Label label60;

		/// <summary>
		/// 検出器情報：画像形式選択
		/// </summary>
		private System.Windows.Forms.ComboBox cmbDetcFileType;

		/// <summary>
		/// 検出器情報：画素ピッチ測定結果
		/// </summary>
		private System.Windows.Forms.Label lblDetcPxSize;

		/// <summary>
		/// 検出器情報：画素ピッチ測定結果ラベル
		/// </summary>
		private System.Windows.Forms.Label label55;

		/// <summary>
		/// 検出器情報：設定検出器情報
		/// </summary>
		private System.Windows.Forms.ComboBox cmbDetcName;

		/// <summary>
		/// 検出器情報：設定検出器ラベル
		/// </summary>
		private System.Windows.Forms.Label label56;

		/// <summary>
		/// 検出器情報：Cusomize選択時パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlDetcCustom;

		/// <summary>
		/// 検出器情報：Cusomize選択時画素ピッチ
		/// </summary>
		private System.Windows.Forms.Label label57;

		/// <summary>
		/// 検出器情報：Height
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbDetcHeight;

		/// <summary>
		/// 検出器情報：Cusomize選択時画素数ラベル
		/// </summary>
		private System.Windows.Forms.Label label58;

		/// <summary>
		/// 検出器情報：Width
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbDetcWidth;

		/// <summary>
		/// 検出器情報：Widthラベル
		/// </summary>
		private System.Windows.Forms.Label label59;

		/// <summary>
		/// 検出器情報：機種選択
		/// </summary>
		private System.Windows.Forms.ComboBox cmbDetcModel;

		/// <summary>
		/// マスク/板選択タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskBack;

		/// <summary>
		/// マスク/板選択タブ画像用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpMsk;

		/// <summary>
		/// 板選択タブ：描画ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskDraw;

		/// <summary>
		/// 板選択タブ：設定用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpMskSetting;

		/// <summary>
		/// 板選択タブ：画像2：実行ステータスラベル
		/// </summary>
		private System.Windows.Forms.Label label24;

		/// <summary>
		/// 板選択タブ：画像2：ガンマーファイル拡張子
		/// </summary>
		private System.Windows.Forms.Label lblMskDetcFileType;

		/// <summary>
		/// 板選択タブ：検出器名ラベル
		/// </summary>
		private System.Windows.Forms.Label label35;

		/// <summary>
		/// 板選択タブ：画像2：ガンマーIP
		/// </summary>
		private System.Windows.Forms.Label label48;

		/// <summary>
		/// 板選択タブ：検出器名
		/// </summary>
		private System.Windows.Forms.Label lblMskDetcName;

		/// <summary>
		/// 板選択タブ：検出器名ラベル
		/// </summary>
		private System.Windows.Forms.Label lblMskDetcModel;

		/// <summary>
		/// 板選択タブ：クリアボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskMaskClear;

		/// <summary>
		/// 板選択タブ：板選択ラベル
		/// </summary>
		private System.Windows.Forms.Label label47;

		/// <summary>
		/// 板選択タブ：外壁用外壁外壁板ファイル用ボタン
		/// </summary>
		private System.Windows.Forms.Panel pnlMskMsk;

		/// <summary>
		/// 板選択タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskMaskBrowse;

		/// <summary>
		/// 板選択タブ：板選択用表示文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtMskMaskFile;

		/// <summary>
		/// 板選択タブ：外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskImg;

		/// <summary>
		/// 板選択タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskImgBrowse;

		/// <summary>
		/// 板選択タブ：表示文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtMskImgFile;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label16;

		/// <summary>
		/// 板選択タブ：グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpMskValue;

		/// <summary>
		/// 板選択タブ：描画
		/// </summary>
		private System.Windows.Forms.Button btnMskPaint;

		/// <summary>
		/// 板選択タブ：描画Include 外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskInc;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label lblMskIncRight;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label lblMskIncLeft;

		/// <summary>
		/// 板選択タブ：変更
		/// </summary>
		private System.Windows.Forms.CheckBox ckbMskInclude0;

		/// <summary>
		/// 板選択タブ：Greater設定用
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMskGreater;

		/// <summary>
		/// 板選択タブ：Greater許可設定用
		/// </summary>
		private System.Windows.Forms.CheckBox ckbMskGreater;

		/// <summary>
		/// 板選択タブ：外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskRange;

		/// <summary>
		/// 板選択タブ：範囲登録ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskModRange;

		/// <summary>
		/// 板選択タブ：範囲登録グリッド
		/// </summary>
		private System.Windows.Forms.DataGridView dgvMskRange;

		/// <summary>
		/// 板選択タブ：範囲登録用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpMskRange;

		/// <summary>
		/// 板選択タブ：右下範囲外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskRangeLt;

		/// <summary>
		/// 板選択タブ：右下ラベル
		/// </summary>
		private System.Windows.Forms.Label label22;

		/// <summary>
		/// 板選択タブ：右下ラベル
		/// </summary>
		private System.Windows.Forms.Label label19;

		/// <summary>
		/// 板選択タブ：Y座標相当 ROIエリア右下範囲
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMskRightY;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label12;

		/// <summary>
		/// 板選択タブ：X座標相当 ROIエリア右下範囲
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMskRightX;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label13;

		/// <summary>
		/// 板選択タブ：左上ラベル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlMskRangeSt;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label21;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label10;

		/// <summary>
		/// 板選択タブ：Y座標相当 ROIエリア左上範囲
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMskLeftY;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label11;

		/// <summary>
		/// 板選択タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label14;

		/// <summary>
		/// 板選択タブ：X座標相当 ROIエリア左上範囲
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMskLeftX;

		/// <summary>
		/// 板選択タブ：表示用画像
		/// </summary>
		private System.Windows.Forms.PictureBox pbxMsk;

		/// <summary>
		/// 板選択タブ：範囲追加ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskAddRange;

		/// <summary>
		/// 板選択タブ：Greater範囲処理可否
		/// </summary>
		private System.Windows.Forms.CheckBox ckbMskRange;

		/// <summary>
		/// 板選択タブ：設定下限値以下処理
		/// </summary>
		private System.Windows.Forms.CheckBox ckbMskLess0;

		/// <summary>
		/// 板選択タブ：板選択生成ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskSet;

		/// <summary>
		/// 板選択タブ：保存ボタン
		/// </summary>
		private System.Windows.Forms.Button btnMskSave;

		/// <summary>
		/// 全体処理タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlAveBack;

		/// <summary>
		/// 全体処理タブ：Ⅰ0y単位用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpI_pUnit;

		/// <summary>
		/// 全体処理タブ：端数処理用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpPrcRange;

		/// <summary>
		/// 全体処理タブ：範囲指定一覧
		/// </summary>
		private System.Windows.Forms.DataGridView dgvAveRangeList;

		/// <summary>
		/// 全体処理タブ：端数設定用削除ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRangeListDel;

		/// <summary>
		/// 全体処理タブ：端数設定用クリアボタン
		/// </summary>
		private System.Windows.Forms.Button btnRangeListClear;

		/// <summary>
		/// 全体処理タブ：対象ファイル総数数値ラベル
		/// </summary>
		private System.Windows.Forms.Label lblAveFileNum;

		/// <summary>
		/// 全体処理タブ：端数処理登録リストボックス
		/// </summary>
		private System.Windows.Forms.ListBox lstAveRangeItem;

		/// <summary>
		/// 全体処理タブ：範囲指定追加ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAddRange;

		/// <summary>
		/// 全体処理タブ：全体処理用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpPrcAll;

		/// <summary>
		/// 全体処理タブ：MGy表記
		/// </summary>
		private System.Windows.Forms.Label label25;

		/// <summary>
		/// 全体処理タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlPrcAllAve;

		/// <summary>
		/// 全体処理タブ：全統合データ作成ラベル
		/// </summary>
		private System.Windows.Forms.Label label20;

		/// <summary>
		/// 全体処理タブ：全統合データ作成用テキスト
		/// </summary>
		private System.Windows.Forms.TextBox txtPrcAllAve;

		/// <summary>
		/// 全体処理タブ：全統合データ作成可否
		/// </summary>
		private System.Windows.Forms.CheckBox ckbPrcAllAve;

		/// <summary>
		/// 全体処理タブ：個々の統合データ作成可否
		/// </summary>
		private System.Windows.Forms.CheckBox ckbPrcAllIndiv;

		/// <summary>
		/// 全体処理タブ：自動処理ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAveAuto;

		/// <summary>
		/// 全体処理タブ：出力設定用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpAveOutput;

		/// <summary>
		/// 全体処理タブ：正規化係数取得 単位選択ラベル
		/// </summary>
		private System.Windows.Forms.Label label17;

		/// <summary>
		/// 全体処理タブ：規格化実施可否
		/// </summary>
		private System.Windows.Forms.CheckBox ckbNormlize;

		/// <summary>
		/// 全体処理タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlAveOutput;

		/// <summary>
		/// 全体処理タブ：出力パス参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAveOutBrowse;

		/// <summary>
		/// 全体処理タブ：出力用表示文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtAveOutputPath;

		/// <summary>
		/// 全体処理タブ：出力先ラベル
		/// </summary>
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// 全体処理タブ：ファイル名RULE制御
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAveOutCol;

		/// <summary>
		/// 全体処理タブ：正規化用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpAveNormlize;

		/// <summary>
		/// 全体処理タブ：正規化係数のファイル参照
		/// </summary>
		private System.Windows.Forms.RadioButton rdbUseFile;

		/// <summary>
		/// 全体処理タブ：正規化係数を手動入力
		/// </summary>
		private System.Windows.Forms.RadioButton rdbUseFactor;

		/// <summary>
		/// 全体処理タブ：正規化係数のファイル参照グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpUseFile;

		/// <summary>
		/// 全体処理タブ：施設
		/// </summary>
		private System.Windows.Forms.Label label36;

		/// <summary>
		/// 全体処理タブ：施設SampleTransTimeと同様
		/// </summary>
		private System.Windows.Forms.ComboBox cmbFacility;

		/// <summary>
		/// 全体処理タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlAveStdFactor;

		/// <summary>
		/// Subtract nonDark file処理用
		/// </summary>
		private System.Windows.Forms.Panel pnlNonOrDark;

		/// <summary>
		/// 全体処理タブ：Subtract nonDark file処理用
		/// </summary>
		private System.Windows.Forms.RadioButton rdbNonDark;

		/// <summary>
		/// 全体処理タブ：Subtract Dark file処理用
		/// </summary>
		private System.Windows.Forms.RadioButton rdbUseDark;

		/// <summary>
		/// 全体処理タブ：正規化係数 画素で割る値
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbAveAbsAverage;

		/// <summary>
		/// 全体処理タブ：正規化係数 画素で割る値ラベル
		/// </summary>
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// 全体処理タブ：Dark控除分選択
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSubDark;

		/// <summary>
		/// 全体処理タブ：正規化係数 出力先ラベル
		/// </summary>
		private System.Windows.Forms.Label label5;

		/// <summary>
		/// 全体処理タブ：強度表記ラベル
		/// </summary>
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// 全体処理タブ：正規化係数単位用ラベル
		/// </summary>
		private System.Windows.Forms.Label label7;

		/// <summary>
		/// 全体処理タブ：正規化係数 出力先分離判定用
		/// </summary>
		private System.Windows.Forms.ComboBox cmbNormCol;

		/// <summary>
		/// 全体処理タブ：正規化で掛ける値
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbMultipleFactor;

		/// <summary>
		/// 全体処理タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label15;

		/// <summary>
		/// 全体処理タブ：標準化処理用外壁パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlUseFactor;

		/// <summary>
		/// 全体処理タブ：強度 ラベル
		/// </summary>
		private System.Windows.Forms.Label label18;

		/// <summary>
		/// 全体処理タブ：標準化強度参照
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbUseFactor;

		/// <summary>
		/// 全体処理タブ：入力用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpAveInput;

		/// <summary>
		/// 全体処理タブ：平均化処理対象用グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpAveData;

		/// <summary>
		/// 全体処理タブ：パネルファイル：ボタン
		/// </summary>
		private System.Windows.Forms.Panel pnlAveMaskFile;

		/// <summary>
		/// 全体処理タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAveMaskBrowse;

		/// <summary>
		/// 全体処理タブ：表示用文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtAveMaskFile;

		/// <summary>
		/// 全体処理タブ：処理対象外壁パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlAveInput;

		/// <summary>
		/// 全体処理タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAveInBrowse;

		/// <summary>
		/// 全体処理タブ：表示用文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtAveInputPath;

		/// <summary>
		/// 全体処理タブ：処理実施ボタン
		/// </summary>
		private System.Windows.Forms.Button btnAveRun;

		/// <summary>
		/// 補正タブパネル外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlCalBack;

		/// <summary>
		/// 補正タブ：履歴パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlParamHistory;

		/// <summary>
		/// 補正タブ：補正情報履歴
		/// </summary>
		private System.Windows.Forms.DataGridView dgvCalParamHistory;

		/// <summary>
		/// 補正タブ：履歴情報クリアボタン
		/// </summary>
		private System.Windows.Forms.Button btnHistoryClear;

		/// <summary>
		/// 補正パラメータ
		/// </summary>
		private System.Windows.Forms.Label label67;

		/// <summary>
		/// 補正タブ：履歴情報適用ボタン
		/// </summary>
		private System.Windows.Forms.Button btnParamSet;

		/// <summary>
		/// 補正タブ：補正パラメータ　グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalFile;

		/// <summary>
		/// 補正タブ：補正パラメータ　表示用文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtCalLoadFile;

		/// <summary>
		/// 補正タブ：補正パラメータ　参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalLoad;

		/// <summary>
		/// 補正タブ：RefineControl
		/// </summary>
		private System.Windows.Forms.Panel pnlRefine;

		/// <summary>
		/// 補正タブ：一致判定画像
		/// </summary>
		private System.Windows.Forms.PictureBox pbxCalMatch;

		/// <summary>
		/// 補正タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label49;

		/// <summary>
		/// 補正タブ：一致判定パラメータ数
		/// </summary>
		private System.Windows.Forms.Label lblCalMatch;

		/// <summary>
		/// 補正タブ：開始角度ラベル
		/// </summary>
		private System.Windows.Forms.Label label37;

		/// <summary>
		/// 補正タブ：開始角度角度指定
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbSector;

		/// <summary>
		/// 補正タブ：自動補正ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRefine;

		/// <summary>
		/// 補正タブ：保存ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalSave;

		/// <summary>
		/// 補正タブ：補正登録ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRegist;

		/// <summary>
		/// 補正タブ：検出器設定情報 グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalDetector;

		/// <summary>
		/// 補正タブ：画像形式選択ラベル
		/// </summary>
		private System.Windows.Forms.Label lblCalDetcFileType;

		/// <summary>
		/// 補正タブ：選択検出器名ラベル
		/// </summary>
		private System.Windows.Forms.Label lblCalDetcName;

		/// <summary>
		/// 補正タブ：機種選択ラベル
		/// </summary>
		private System.Windows.Forms.Label lblCalDetcModel;

		/// <summary>
		/// 補正タブ：状態ラベル
		/// </summary>
		private System.Windows.Forms.Label label38;

		/// <summary>
		/// 補正タブ：補正値検出器情報ラベル
		/// </summary>
		private System.Windows.Forms.Label label40;

		/// <summary>
		/// 補正タブ：補正値形式ラベル
		/// </summary>
		private System.Windows.Forms.Label label44;

		/// <summary>
		/// 補正タブ：表示設定 グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalSetting;

		/// <summary>
		/// 補正タブ：散乱点表示チェックボックス
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRefSurveyPoint;

		/// <summary>
		/// 補正タブ：板切替ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalMaskClear;

		/// <summary>
		/// 補正タブ：再描画ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRefRedraw;

		/// <summary>
		/// 補正タブ：ビーム中心表示チェックボックス
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRefBC;

		/// <summary>
		/// 補正タブ：WL・SD表示チェックボックス
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRefWL;

		/// <summary>
		/// 補正タブ：検出器傾き表示チェックボックス
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRefTilts;

		/// <summary>
		/// 補正タブ：画像表示チェックボックス
		/// </summary>
		private System.Windows.Forms.CheckBox ckbRefDisplay;

		/// <summary>
		/// 補正タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label51;

		/// <summary>
		/// 補正タブ：描画ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalDraw;

		/// <summary>
		/// 補正タブ：画像ファイル選択用外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlCalImg;

		/// <summary>
		/// 補正タブ：画像参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalImgBrowse;

		/// <summary>
		/// 補正タブ：表示対象文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtCalImgFile;

		/// <summary>
		/// 補正タブ：板ファイル用外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlCalMask;

		/// <summary>
		/// 補正タブ：画像参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalMaskBrowse;

		/// <summary>
		/// 補正タブ：表示対象文字列
		/// </summary>
		private System.Windows.Forms.TextBox txtCalMaskFile;

		/// <summary>
		/// 補正タブ：波長・距離 グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalWLSD;

		/// <summary>
		/// 補正タブ：波長選択ラベル
		/// </summary>
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// 補正タブ：RadioButton
		/// </summary>
		private System.Windows.Forms.Panel pnlInput01;

		/// <summary>
		/// 補正タブ：距離指定
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbDistance;

		/// <summary>
		/// 補正タブ：波長指定
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbWaveLength;

		/// <summary>
		/// 補正タブ：距離指定可否
		/// </summary>
		private System.Windows.Forms.RadioButton rdbDistance;

		/// <summary>
		/// 補正タブ：選択可否
		/// </summary>
		private System.Windows.Forms.RadioButton rdbWavelength;

		/// <summary>
		/// 補正タブ：検出器傾き グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpRefTilts;

		/// <summary>
		/// 補正タブ：検出器傾き値
		/// </summary>
		private System.Windows.Forms.Label label27;

		/// <summary>
		/// 補正タブ：vertical表記
		/// </summary>
		private System.Windows.Forms.Label label41;

		/// <summary>
		/// 補正タブ：Horizontal表記
		/// </summary>
		private System.Windows.Forms.Label label42;

		/// <summary>
		/// 補正タブ：補正値数値入力：vertical
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbVertical;

		/// <summary>
		/// 補正タブ：補正値数値入力：horizontal
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbHorizontal;

		/// <summary>
		/// 補正タブ：ビーム中心 グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalBC;

		/// <summary>
		/// 補正タブ：ビーム中心用WorkAreaパネル
		/// </summary>
		private System.Windows.Forms.Panel pnlCalRefBC;

		/// <summary>
		/// 補正タブ：RefineXline表記
		/// </summary>
		private System.Windows.Forms.Label label26;

		/// <summary>
		/// 補正タブ：Y表記
		/// </summary>
		private System.Windows.Forms.Label label33;

		/// <summary>
		/// 補正タブ：X表記
		/// </summary>
		private System.Windows.Forms.Label label34;

		/// <summary>
		/// 補正タブ：ビーム中心指定
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbCenterY;

		/// <summary>
		/// 補正タブ：ビーム中心指定
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbCenterX;

		/// <summary>
		/// 補正タブ：キャリブラント グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpCalCalibrant;

		/// <summary>
		/// 補正タブ：calibrantパスファイル選択ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCalibLoad;

		/// <summary>
		/// 補正タブ：calibrantのUD
		/// </summary>
		private System.Windows.Forms.VScrollBar vsbChb;

		/// <summary>
		/// 補正タブ：値Add外壁パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlCalAdd;

		/// <summary>
		/// 補正タブ：値Add Width
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbD_AddW;

		/// <summary>
		/// 補正タブ：値Add Width表記
		/// </summary>
		private System.Windows.Forms.Label label31;

		/// <summary>
		/// 補正タブ：値Add 値
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbD_Add;

		/// <summary>
		/// 補正タブ：値Add可否
		/// </summary>
		private System.Windows.Forms.CheckBox ckbAdd;

		/// <summary>
		/// 補正タブ：値設定用外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlD;

		/// <summary>
		/// 補正タブ：キャリブラント選択
		/// </summary>
		private System.Windows.Forms.ComboBox cmbCalibrant;

		/// <summary>
		/// 補正タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label32;

		private System.Windows.Forms.Label lblAutoTitle;

		private System.Windows.Forms.TabPage tbpAbsGc;

		/// <summary>
		/// ポイントピックビューワー 起動ボタン
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem pointPickViewerToolStripMenuItem;

		/// <summary>
		/// ツールチップ
		/// </summary>
		private System.Windows.Forms.ToolTip ttpCounterFile;
		#endregion

		/// <summary>
		/// 情報表示項目
		/// </summary>
		private System.Windows.Forms.DataGridView dgvInfoItem;

		private System.Windows.Forms.Label lblInfoTitle;

		private uclAbsControl uclCtrlGc;

		private uclAbsControl uclCtrlW;

		private uclSub2Control uclSub2;

		/// <summary>
		/// カウントファイル枚数表示
		/// </summary>
		private System.Windows.Forms.Label lblCounterFileNum;

		/// <summary>
		/// カウントファイル
		/// </summary>
		private System.Windows.Forms.Button btnCounterFile;

		/// <summary>
		/// カウントファイル
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAveCounterFile;

		/// <summary>
		/// カウント値文字列
		/// </summary>
		private System.Windows.Forms.Label label8;

		/// <summary>
		/// カウントファイル文字列
		/// </summary>
		private System.Windows.Forms.Label label29;

		/// <summary>
		/// 試料厚入力
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbSampleThickness;

		/// <summary>
		/// 科学計算項目
		/// </summary>
		private System.Windows.Forms.DataGridView dgvCategory;

		/// <summary>
		/// 対象ファイル
		/// </summary>
		private System.Windows.Forms.ListBox lstImageFile;

		private uclSub1Control uclSub1;

		private System.Windows.Forms.Label label9;

		/// <summary>
		/// ハーフ表記
		/// </summary>
		private System.Windows.Forms.Label lblAveHSampleThickness;

		private uclAbsPlt uclAbsGc;

		/// <summary>
		/// マルチ選択
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAveMulti;

		/// <summary>
		/// ピクセル表記
		/// </summary>
		private System.Windows.Forms.Label lblAvePixcel;

		/// <summary>
		/// ピッチ
		/// </summary>
		private System.Windows.Forms.Label label30;

		/// <summary>
		/// ピッチ表記
		/// </summary>
		private System.Windows.Forms.Label lblAvePitch;

		private System.Windows.Forms.DataGridViewCheckBoxColumn clCheck;

		private System.Windows.Forms.DataGridViewTextBoxColumn clStart;

		private System.Windows.Forms.DataGridViewTextBoxColumn clPastern;

		private System.Windows.Forms.DataGridViewTextBoxColumn clLast;

		/// <summary>
		/// ポイントピックビューワー状態表示パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlPointPickViewerState;

		/// <summary>
		/// ポイントピックビューワー Uri
		/// </summary>
		private System.Windows.Forms.Label lblAutoUri;

		/// <summary>
		/// ポイントピックビューワー Uri項目
		/// </summary>
		private System.Windows.Forms.Label lblH_Uri;

		/// <summary>
		/// ポイントピックビューワー プロセスID
		/// </summary>
		private System.Windows.Forms.Label lblAutoPid;

		/// <summary>
		/// ポイントピックビューワー プロセスID項目
		/// </summary>
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// 差分処理3タブ
		/// </summary>
		private System.Windows.Forms.TabPage tbpSubtract3;

		private uclSub3Control uclSub3;

		/// <summary>
		/// トップメニュー：ツールボタン
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;

		/// <summary>
		/// トップメニュー：ツールボタン
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem AnalysisToolToolStripMenuItem;

 


		#region 各タブ用コンポーネント

		/// <summary>
		/// マスクタブ：再度表示しない
		/// </summary>
		private System.Windows.Forms.CheckBox ckbNotShow;

		/// <summary>
		/// 板選択処理
		/// </summary>
		private System.Windows.Forms.Button btnMskReadMask;

		/// <summary>
		/// 形式
		/// </summary>
		private System.Windows.Forms.Label lblMskAddMaskHeader;

		/// <summary>
		/// 形式
		/// </summary>
		private System.Windows.Forms.Panel pnlMskAddMask;

		/// <summary>
		/// 形式
		/// </summary>
		private System.Windows.Forms.Button btnMskAddMaskBrowse;

		/// <summary>
		/// 形式
		/// </summary>
		private System.Windows.Forms.TextBox txtMskAddMask;

		/// <summary>
		/// ポイントピックビューワー起動中有無
		/// </summary>
		private System.Windows.Forms.Label lblMskServerStart;

		/// <summary>
		/// ポイントピックビューワー Uri項目 
		/// </summary>
		private System.Windows.Forms.Label lblMskUri;

		/// <summary>
		/// ポイントピックビューワー Uri項目 
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadUri;

		/// <summary>
		/// ポイントピックビューワー タイトル
		/// </summary>
		private System.Windows.Forms.Label lblMskProcessMarshal;

		/// <summary>
		/// ポイントピックビューワー タイトル
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadProcessMarshal;

		/// <summary>
		/// ポイントピックビューワー 名称
		/// </summary>
		private System.Windows.Forms.Label lblMskProcessName;

		/// <summary>
		/// ポイントピックビューワー 名称
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadProcessName;

		/// <summary>
		/// ポイントピックビューワー プロセスID項目
		/// </summary>
		private System.Windows.Forms.Label lblMskPid;

		/// <summary>
		/// ポイントピックビューワー プロセスID項目
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadPid;

		/// <summary>
		/// 板選択処理
		/// </summary>
		private System.Windows.Forms.Button btnMskUniformity;

		/// <summary>
		/// 板選択処理
		/// </summary>
		private System.Windows.Forms.Label lblMskChildPid;

		/// <summary>
		/// 板選択処理
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadChildPid;

		/// <summary>
		/// 解析メニュー
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem analysisStripMenuItem;

		/// <summary>
		/// 処理タブ：検出器出力ボタン
		/// </summary>
		private System.Windows.Forms.Button btnDetcOutput;

		/// <summary>
		/// 処理タブ：画像出力設定グループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpDetcOutputImage;

		/// <summary>
		/// 処理タブ：加算画像
		/// </summary>
		private System.Windows.Forms.RadioButton rdbDetcAdd;

		/// <summary>
		/// 処理タブ：平均化画像
		/// </summary>
		private System.Windows.Forms.RadioButton rdbDetcAve;

		/// <summary>
		/// 処理タブ：画像形式ラベル
		/// </summary>
		private System.Windows.Forms.Label lblDetcOutputFileType;

		/// <summary>
		/// 処理タブ：ファイル名
		/// </summary>
		private System.Windows.Forms.Label label23;

		/// <summary>
		/// 処理タブ：出力先フォルダ指定用外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlDetcOutput;

		/// <summary>
		/// 処理タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnDetcOutputBrowse;

		/// <summary>
		/// 処理タブ：表示文字領域
		/// </summary>
		private System.Windows.Forms.TextBox txtDetcOutput;

		/// <summary>
		/// 処理タブ：入力フォルダ指定用外壁
		/// </summary>
		private System.Windows.Forms.Panel pnlDetcInput;

		/// <summary>
		/// 処理タブ：参照ボタン
		/// </summary>
		private System.Windows.Forms.Button btnDetcInputBrowse;

		/// <summary>
		/// 処理タブ：表示文字領域
		/// </summary>
		private System.Windows.Forms.TextBox txtDetcInput;

		/// <summary>
		/// 処理タブ：出力先ラベル
		/// </summary>
		private System.Windows.Forms.Label label28;

		/// <summary>
		/// 処理タブ：読込ラベル
		/// </summary>
		private System.Windows.Forms.Label label39;

		/// <summary>
		/// 処理タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label43;

		/// <summary>
		/// 処理タブ：処理対象ファイル数
		/// </summary>
		private System.Windows.Forms.Label lblDetcTargetNum;

		/// <summary>
		/// 処理タブ：入力画像形式ラベル
		/// </summary>
		private System.Windows.Forms.Label lblDetcInputFileType;

		/// <summary>
		/// 処理タブ：出力制御
		/// </summary>
		private System.Windows.Forms.ComboBox cmbDetcOutputFileType;


		/// <summary>
		/// 処理タブ：制度
		/// </summary>
		private System.Windows.Forms.Label lblMskSignificant;

		/// <summary>
		/// 処理タブ：制度
		/// </summary>
		private System.Windows.Forms.Label lblMskHeadSignificant;

		/// <summary>
		/// 処理タブ：制度
		/// </summary>
		private System.Windows.Forms.NumericUpDown ntbAveSignificant;

		/// <summary>
		/// 処理タブ：制度
		/// </summary>
		private System.Windows.Forms.CheckBox ckbAveSignificant;

		/// <summary>
		/// 処理タブ：実線反射面形状
		/// </summary>
		private System.Windows.Forms.Label lblMskReflectUniformity;

		/// <summary>
		/// 補正タブ：対象検出画像一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn dgAveColCategory;

		/// <summary>
		/// 補正タブ：対象検出画像一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewButtonColumn dgAveColFileBtn;

		/// <summary>
		/// 補正タブ：対象検出画像一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn dgAveColFile;

		/// <summary>
		/// 補正タブ：対象検出画像一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewComboBoxColumn dgAveColCounter;

		/// <summary>
		/// 補正タブ：対象検出画像一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn dgAveColAverage;

		/// <summary>
		/// ノメルミラー
		/// </summary>
		private System.Windows.Forms.Label lblInfoFileNum;

		/// <summary>
		/// ノメルミラー
		/// </summary>
		private System.Windows.Forms.Label label45;

		/// <summary>
		/// タスクバー実行：処理中
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel tsProgressCount;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcMarshal;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcMarshalHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcName;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcNameHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcMarshal;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcMarshalHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcName;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcNameHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcChild;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcChildHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcChild;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcChildHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcUri;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblMskEhcUriHeader;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcUri;

		/// <summary>
		/// EigerHdfConverter連携パネル
		/// </summary>
		private System.Windows.Forms.Label lblCalEhcUriHeader;

		/// <summary>
		/// ツールボタン：EigerHdfConverter
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem eigerHdfConverterToolStripMenuItem;

		/// <summary>
		/// EigerHdf画像
		/// </summary>
		private System.Windows.Forms.DataGridView dgvAveRangeEiger;

		/// <summary>
		/// EigerHdf画像
		/// </summary>
		private System.Windows.Forms.DataGridView dgvImageEiger;

		/// <summary>
		/// 処理タブグループ
		/// </summary>
		private System.Windows.Forms.GroupBox grpPrcEigerAll;

		/// <summary>
		/// Dataset名称入力パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlPrcEigerTargetAllName;

		/// <summary>
		/// 処理タブ：ラベル
		/// </summary>
		private System.Windows.Forms.Label label50;

		/// <summary>
		/// 統合対象データセットグループ名称
		/// </summary>
		private System.Windows.Forms.TextBox txtPrcEigerTargetAllName;

		/// <summary>
		/// 開始
		/// </summary>
		private System.Windows.Forms.CheckBox chkPrcEigerTargetAll;

		/// <summary>
		/// 開始
		/// </summary>
		private System.Windows.Forms.CheckBox chkPrcEigerTargetIndiv;

		/// <summary>
		/// 対象データセットフィルタ
		/// </summary>
		private System.Windows.Forms.TextBox txtPrcEigerFilter;

		/// <summary>
		/// 対象ファイル総数数値ラベル
		/// </summary>
		private System.Windows.Forms.Label lblPrcEigerTargetNum;

		/// <summary>
		/// 検出器ファイル一覧
		/// </summary>
		private System.Windows.Forms.DataGridView dgvPrcEigerTargetFile;

		/// <summary>
		/// 対象データセットフィルタ
		/// </summary>
		private System.Windows.Forms.Label lblAvePrcEigerFilterHeader;

		/// <summary>
		/// 対象データセット再取得
		/// </summary>
		private System.Windows.Forms.Button btnPrcEigerTargetReload;

		/// <summary>
		/// 全体処理用添数ファイル名称
		/// MASTERってつくやつ
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn clAveRangeFile;

		/// <summary>
		/// 全体処理用添数ファイル内対象データセット
		/// /exchange/data とか
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn clAveRangeDatalist;

		/// <summary>
		/// 全体処理用添数ファイル内添数
		/// exchange/data_000001とか000002とか
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn clAveRangeIndex;

		/// <summary>
		/// 添数番号のみ、IndivやAveを気にしない
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colAveRangeNo;

		/// <summary>
		/// ファイル名称
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colAveRangeFile;

		/// <summary>
		/// 個別ファイルフラグ
		/// </summary>
		private System.Windows.Forms.DataGridViewCheckBoxColumn colAveRangeIndiv;

		/// <summary>
		/// 平均化フラグ
		/// </summary>
		private System.Windows.Forms.DataGridViewCheckBoxColumn colAveRangeAve;

		/// <summary>
		/// データセット名称
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colAveRangeName;

		/// <summary>
		/// 処理対象フラグ(汎用LIST用)
		/// </summary>
		private System.Windows.Forms.DataGridViewCheckBoxColumn ClEigerCheck;

		/// <summary>
		/// 向き指定(EigerHdf専用)
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

		/// <summary>
		/// 検出器取得：ファイル対象を全てチェック
		/// </summary>
		private System.Windows.Forms.CheckBox chkPrcEigerTargetAllCheck;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisNo;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisCenterX;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisCenterY;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisWavelength;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisDistance;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisHorizontal;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisVertical;

		/// <summary>
		/// 補正情報一覧
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn colHisMatch;

		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

		private System.Windows.Forms.DataGridViewTextBoxColumn clInfoNo;

		private System.Windows.Forms.DataGridViewTextBoxColumn clInfoItem;

		/// <summary>
		/// Eiger個別出力設定パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlPrcEigerIndividual;

		/// <summary>
		/// Eiger出力ファイル名規則：連番
		/// </summary>
		private System.Windows.Forms.RadioButton rdbEigerRuleSerial;

		/// <summary>
		/// Eiger出力ファイル名規則：データセット名
		/// </summary>
		private System.Windows.Forms.RadioButton rdbEigerRuleDatalist;

		/// <summary>
		/// Eiger出力ファイル名規則ラベル
		/// </summary>
		private System.Windows.Forms.Label label46;
		#endregion
		#endregion

		/// <summary>
		/// プロジェクト名
		/// </summary>
		public string AppName
		{
			// This returns the compile-time constant APPLICATION, so the name changes only with a
			// rebuild.
			get { return APPLICATION; }
		}

		/// <summary>
		/// バージョン情報
		/// </summary>
		public string AppVersion
		{
			// This returns the compile-time constant VERSION, which is fixed at build time and
			// cannot be changed by configuration.
			get { return VERSION; }
		}

		#region プロパティ

		/// <summary>
		/// ワークエリア パス文字列
		/// </summary>
		public string WorkPath { get; private set; } = "";
		/// <summary>
		/// ワークエリア判定用 フォルダ文字列
		/// </summary>
		public string HdfDatalistCommonHierarchy { get; private set; } = "";
		/// <summary>
		/// EigerのMasterファイルを探すための文字列
		/// </summary>
		public string EigerMasterFilter { get; set; } = "_master";


		/// <summary>
		/// 検出器情報:施設名
		/// </summary>
		public string FacilityName { get; set; }

		/// <summary>
		/// Angler V2標準規格値を格納するクラス
		/// </summary>
		public clsStandardNistData NistData { get; private set; }

		/// <summary>
		/// 画像の横位置
		/// </summary>
		public string Col0Name { get; private set; } = "";

		/// <summary>
		/// 画像の縦位置
		/// </summary>
		public string Col1Name { get; private set; } = "";

		/// <summary>
		/// 選択した参照強度
		/// </summary>
		public clsImgAggrPrj.emAbsBaseType ConversionFactorType { get; set; }

		/// <summary>
		/// There is no range check on set, so zero, negative values, NaN and infinities are stored
		/// exactly as given. Read it together with ConversionFactorType, which is set separately
		/// and is not kept in step by this property.
		/// </summary>
		public double ConversionFactor { get; set; }

		#region グラフ用各ファイル情報

		/// <summary>
		/// パス名
		/// 
		/// ※この結果クラス内でClassがプロパティ化しているのがなんとも
		/// </summary>
		public clsImgAggrPrj.clsSubtractFile Air { get; set; }

		/// <summary>
		/// パス名
		/// </summary>
		public clsImgAggrPrj.clsSubtractFile Cell { get; set; }

		/// <summary>
		/// パス名
		/// </summary>
		public clsImgAggrPrj.clsSubtractFile Background { get; set; }

		#endregion

		/// <summary>
		/// Python通信用
		/// </summary>
		public clsEigerHdfPythonFunc Python					{ get; private set; } = null;

		/// <summary>
		/// 選択中のタブ番号
		/// </summary>
		public int SelectTabIndex { get; set; }
		/// <summary>
		/// フォルダ参照カウントファイル名称
		/// </summary>
		public string NoLoopCounterFileName { get; private set; } = "";

        #endregion

		/// <summary>
		/// 共通中止ボタン押下判定
		/// </summary>
        public bool CommonInterrupted
        {
			get;
			// The private setter means only code inside fmMain can raise or clear the interrupt
			// flag. Other classes can read it but cannot reset it.
			private set;
        }

		/// <summary>
		/// Dispose操作
		/// </summary>
		public bool OnClose
		{
			get;
			// Only fmMain can set this. It starts as false, the default for bool, until the form
			// sets it.
			private set;
		}

		/// <summary>
		/// Hdfデータかどうか
		/// (mergin等)
		/// </summary>
		public bool IsHdfData
        {
			get;
			// Only fmMain decides whether the current data counts as HDF. Outside readers see
			// false until the form sets it.
			private set;
        }

        #region ErrorMessage用
        /// <summary>
        /// 処理失敗の理由
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// 例外を受けた先の状況のメソッドを記載する
        /// </summary>
        public string ErrTrace { get; private set; } = "";
        #endregion

		#region システムパス調整
		/// <summary>
		/// システム側パス値調整
		/// </summary>
		/// <remarks>相対パスの場合は絶対パスに変換する</remarks>
		private void AdjustmentSystemPath()
		{
			// This is a local work copy; the configured value is overwritten only by the
			// assignment at the end of the method.
			string sLogPath = "";

			// The condition below reads Length, so the value stored here has to be a non-null
			// string. The configured value is passed through chkPathEnd first, and only its result
			// is tested and written back.
			sLogPath	= clsImgAggrPrj.clsCommonUtil.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath);

			// 初期値が空文字列で無い際は
			if (0 < sLogPath.Length								// 2024/01/16	ログパス設定値が空文字列の場合も、システムのパスを用いるように変更
			&& !Path.IsPathRooted(sLogPath))
            {
				// Path.GetFullPath resolves a relative path against the process's current working
				// directory, not the executable's folder. With a working directory of C:\Work,
				// "log\" becomes "C:\Work\log\". If anything changes the current directory before
				// this method runs, the log path ends up somewhere else, so keep this call early
				// in start-up.
				sLogPath	= Path.GetFullPath(sLogPath);
			}

			// 調整後のログパスを格納する
			CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.SysLogPath			= sLogPath;  // sysフォルダ
		}

		/// <summary>
		/// 2024/07/02	Angler4.0開発	検出器取得:
		/// 
		/// 連携プロセス設定
		/// </summary>
		private void SetLinkageFlg()
		{
            #region 外部呼出プロセス運用変更に伴う対応

            #region ===== 2024/08/19	異常値補正ツール追加に伴い、表示画像制御追加=====
            // The three flags below are set every time, whatever value LINKAGE_EXTERNAL_EXE held
            // before, so a configured value for them does not survive this call. Atsas and Gnuplot
            // linkage stay off, and AutorgKek linkage is on.
            LINKAGE_EXTERNAL_EXE.bLinkageAtsas		= false;					// AtsasのDATMERGE実行を運用停止
			LINKAGE_EXTERNAL_EXE.bLinkageGnuplot	= false;					// Gnuplotを運用停止
			// This is the only one of the three links left enabled. Changing this line turns the
			// AutorgKek linkage off for every run that goes through SetLinkageFlg.
			LINKAGE_EXTERNAL_EXE.bLinkageAutorgTalvitec	= true;						// AutorgKekの連携を有効にする
            #endregion
            #endregion
        }
		#endregion
	}
}
#pragma warning restore IDE1006
