/*
 * Reads and writes the analysis settings as the XML file ana_system.xml in a given folder, using
 * XmlSerializer and clsAnaSystemConfig as the serialized shape. Load and save catch every
 * exception and report it through ErrMsg and ErrTrace with a false return instead of throwing.
 * Callers should check the return value and read ErrMsg after each call. Clone gives an
 * independent copy of both the settings and the last error text.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Text;

using clsImgAggrPrj;			//アプリケーション依存とする

namespace SAngler
{
	/// <summary>
	/// アプリケーション各種構成情報にアクセスするクラス
	/// </summary>
	public class clsAnalysisToolConfigProcess : ICloneable
	{
		#region プロパティ定義
		/// <summary>
		/// Load and save both build the file path from this name, and AnaSystemFileName exposes it
		/// to callers.
		/// </summary>
		private const string SYSTEM_FILE_NAME = "ana_system.xml";							//システム情報

		/// <summary>
		/// Starts with constructor defaults; a successful LoadAnaSystem replaces the whole object,
		/// while a failed load keeps the previous one.
		/// </summary>
		public clsAnaSystemConfig ANA_SYSTEM_INFO;	//システム情報

		/// <summary>
		/// Cleared at the start of each check, load or save and filled only on failure, so both
		/// properties describe the most recent call alone.
		/// </summary>
		public string ErrMsg { get; private set; } = "";
		public string ErrTrace { get; private set; } = "";
		#endregion

		#region クラス初期化
		private const string DEF_STR = "---";	//デフォルトconfigファイルの文字列

		//デフォルトトパス定義
		public string[] ATSAS_DEF_PATH = new string[] { @"C:\ATSAS\bin\autorg.exe", @"C:\Program Files (x86)\ATSAS 3.0.0\bin\autorg.exe" };


		public clsAnalysisToolConfigProcess() {
			ANA_SYSTEM_INFO = new clsAnaSystemConfig();
		}
		/// <summary>
		/// Destructor
		/// </summary>
		~clsAnalysisToolConfigProcess() {
			ANA_SYSTEM_INFO = null;
			System.GC.Collect();
		}

		/// <summary>
		/// システム設定情報の新しいインスタンスを生成する
		/// </summary>
		public clsAnalysisToolConfigProcess Clone() {
			// The settings are copied through their own Clone, so changing the copy's values
			// leaves this instance unchanged.
			return new clsAnalysisToolConfigProcess {
				ANA_SYSTEM_INFO = this.ANA_SYSTEM_INFO.Clone(),
				ErrMsg = this.ErrMsg,
				ErrTrace = this.ErrTrace
			};
		}

		object ICloneable.Clone() {
			return Clone();
		}

		#endregion

		#region 設定ファイル操作
		public string AnaSystemFileName {
			get { return SYSTEM_FILE_NAME; }
		}

		/// <summary>
		/// ファイル存在チェック
		/// </summary>
		/// <param name="file">ファイル名</param>
		/// <returns></returns>
		private bool CheckFileExists(string file) {
			ErrMsg = "";
			ErrTrace = "";

			// Only the message is set here; ErrTrace stays empty because no exception occurred.
			if (!clsCommonUtil.chkFileExists(file)) {
				ErrMsg = "Error: File does not exist.\r\n[" + file + "]";
				return false;
			}

			return true;
		}

		/// <summary>
		/// システム情報設定ファイル読み込み
		/// </summary>
		/// <param name="path">フォルダパス</param>
		/// <returns>true=読み込み成功</returns>
		public bool LoadAnaSystem(string path) {
			bool ret = false;

			ErrMsg = "";
			ErrTrace = "";

			FileStream fs = null;
			// The file is looked for in the folder, passed with or without a trailing separator.
			string file = System.IO.Path.Combine(path, SYSTEM_FILE_NAME);
			// A missing file returns false before anything is opened, leaving ANA_SYSTEM_INFO as
			// it was.
			if (!CheckFileExists(file)) {
				return ret;
			}
				
			try {
				//XMLファイルからオブジェクトを復元する
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				XmlSerializer xs = new XmlSerializer(typeof(clsAnaSystemConfig));
				// XmlSerializer builds the object with the parameterless constructor, so elements
				// missing from the file keep their default values.
				this.ANA_SYSTEM_INFO = (clsAnaSystemConfig)xs.Deserialize(fs);

				ret = true;
					
			} catch (Exception e) {
				ErrMsg = e.Message;
				ErrTrace = e.StackTrace;

			} finally {
				if (fs != null) {
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}

			return ret;
		}

		/// <summary>
		/// システム情報設定ファイル保存
		/// </summary>
		/// <param name="path">フォルダパス</param>
		/// <returns>true:保存成功</returns>
		public bool SaveAnaSystem(string path) {
			bool ret = false;
			XmlSerializer xs = null;
			StreamWriter sr = null;

			ErrMsg = "";
			ErrTrace = "";

			try {
				//XmlSerializerオブジェクトを作成（オブジェクトの型を指定）
				xs = new XmlSerializer(typeof(clsAnaSystemConfig));

				//書き込むファイルを開く（UTF-8 BOM無し）
				sr = new StreamWriter(path + SYSTEM_FILE_NAME, false, new System.Text.UTF8Encoding(false));

				//シリアライズし、XMLファイルに保存する
				xs.Serialize(sr, this.ANA_SYSTEM_INFO);

				ret = true;

			} catch (Exception e) {
				ErrMsg = e.Message;
				ErrTrace = e.StackTrace;

			} finally {
				//ファイルを閉じる
				if (sr != null) {
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (xs != null) {
					xs = null;
				}
			}

			return ret;
		}
		#endregion
	}


	/// <summary>
	/// システム情報クラス
	/// </summary>
	[XmlRoot("ana_system")]
	public class clsAnaSystemConfig : ICloneable
	{
		/// <summary>
		/// システム情報コンストラクタ
		/// </summary>
		public clsAnaSystemConfig() {
			// These defaults apply both to a fresh configuration and to any element absent from a
			// loaded file.
			AutorgExe = "";
			AnalysisMaxPlot = 300;
			GuinierMinPt = 10;
			GuinierViewMin = 0.0;
			GuinierViewMax = 0.005;
		}

		[XmlElement("autorg_exe")]
		public string AutorgExe { get; set; }

		[XmlElement("analysis_max_plot")]
		public int AnalysisMaxPlot { get; set; }

		[XmlElement("guinier_min_pt")]
		public int GuinierMinPt { get; set; }

		[XmlElement("guinier_view_min")]
		public double GuinierViewMin { get; set; }

		[XmlElement("guinier_view_max")]
		public double GuinierViewMax { get; set; }

		/// <summary>
		/// システム情報の新しいインスタンスを生成する
		/// </summary>
		public clsAnaSystemConfig Clone() {
			// Every member is a value type or an immutable string, so this member-wise copy shares
			// no mutable state with the original.
			clsAnaSystemConfig objCopy = new clsAnaSystemConfig {
				AutorgExe = this.AutorgExe,
				AnalysisMaxPlot = this.AnalysisMaxPlot,
				GuinierMinPt = this.GuinierMinPt,
				GuinierViewMin = this.GuinierViewMin,
				GuinierViewMax = this.GuinierViewMax,
			};
			return objCopy;
		}

		object ICloneable.Clone() {
			return Clone();
		}
	}
}
