/*
 * Loads and saves the threshold settings as az_config.xml in a folder the caller names, and keeps
 * the current values in AzConf, which starts with the clsAzConfig defaults. loadConfig runs
 * CheckConfig first, so a missing file is reported through ErrMsg and AzConf stays as it was. Read
 * and parse errors also go to ErrMsg and ErrTrace. SaveConfig writes whatever AzConf holds at that
 * moment.
 */
using System;
using System.Text;
using System.Xml.Serialization;

using Utility;
using clsImgAggrPrj;
using System.IO;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// クラス：一般データ設定
    /// 処理：一般データ設定を管理する
    /// </summary>
    public class clsAzConfigPrc
    {
        /// <summary>
        /// ファイルのパス.
        /// </summary>
        private const string AZ_CONF_FILE = "az_config.xml";
        /// <summary>
        /// 設定値.
        /// </summary>
        public clsAzConfig AzConf { get; private set; }
        /// <summary>
        /// エラーメッセージ.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// エラートレース.
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        public clsAzConfigPrc()
        {
            // 設定ファイルが無いときの既定値
            AzConf = new clsAzConfig();
        }
        /// <summary>
        /// 設定ファイル確認関数
        /// </summary>
        public bool CheckConfig(string sPath)
        {
            // ローカルフォルダに設定ファイルの有無を確認する
            string sConfigFile = sPath + AZ_CONF_FILE;

            // エラートレース情報初期化
            ErrMsg = "";
            // Both messages are cleared on every check, so after loadConfig they describe only
            // that call's failure.
            ErrTrace = "";

            bool b = clsCommonUtil.chkFileExists(sConfigFile);

            if (!b)
            {
                ErrMsg = string.Format("Error: File does not exist.[{0}]", sConfigFile);
            }

            // 存在チェックがOKの場合のみTrueを返す                       
            return b;
        }

        /// <summary>
        /// FilePathで指定されている設定ファイルを読み込む.
        /// </summary>
        /// <returns>成否の結果を返す。False:異常終了。True：正常終了</returns> 
        public bool loadConfig(string sPath)
        {
            // 命令結果
            bool bRes = false;

            // 一気に読み込むようにする
            FileStream xr = null;

            // ファイルのチェック
            bRes = CheckConfig(sPath);
            // A missing file returns false here with ErrMsg already set by CheckConfig, and
            // nothing is opened.
            if (!bRes)
            {
                // 引数設定異常
                return bRes;
            }

            // ファイル名を決める
            string sConfigFile = sPath + AZ_CONF_FILE;

            try
            {
                // ファイルを開く
                xr = new FileStream(sConfigFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // 逆シリアル化して、オブジェクト化する
                XmlSerializer serializer1 = new XmlSerializer(typeof(clsAzConfig));

                // On any failure AzConf keeps its earlier value, the defaults before the first
                // successful load.
                AzConf = (clsAzConfig)serializer1.Deserialize(xr);

                // 正常処理
                bRes = true;
            }
            catch (Exception ex)
            {
                // エラー
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                bRes = false;
            }
            finally
            {
                // すべてのContorolを開放する
                if (xr != null)
                {
                    // The null check covers a FileStream constructor that threw, in which case
                    // there is nothing to release.
                    xr.Close();
                    xr.Dispose();
                    xr = null;
                }
            }

            // True only when the file existed and was deserialised without an exception.
            return bRes;
        }

        /// <summary>
        /// 設定ファイルを保存する.
        /// </summary>
        /// <returns>成否の結果を返す。False:異常終了。True：正常終了</returns> 
        public bool SaveConfig(string sPath)
        {
            // 命令結果
            bool bRes = false;

            XmlSerializer serializer1 = null;
            StreamWriter sw = null;

            try
            {
                // XmlSerializerオブジェクトを作成する
                serializer1 = new XmlSerializer(typeof(clsAzConfig));

                // ファイル名を決める
                string sConfigFile = sPath + AZ_CONF_FILE;

                // Optingsの設定はUTF8形式で保存する
                sw = new StreamWriter(sConfigFile, false, new UTF8Encoding(false));

                // シリアル化して保存する
                serializer1.Serialize(sw, AzConf);

                // 保存の終了
                bRes = true;
            }
            catch (Exception ex)
            {
                // エラー
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                bRes = false;
            }
            finally
            {
                // 保存バッファの開放
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }

                // ConfigSetting用のシリアル化バッファの開放
                if (serializer1 != null)
                {
                    serializer1 = null;
                }
            }

            return bRes;
        }
    }
}
