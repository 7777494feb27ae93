/*
 * Serves as the shared base for the result writers. It keeps an ordered list of output lines, the
 * output path, the data type, the application name and version printed in headers, and the message
 * of the last failed write. Derived writers fill m_arrLines and pass it with m_sOutputFile to
 * WriteLines; SetLine and ClearLines let outside code add or drop lines directly. WriteLines
 * overwrites the target file in Shift_JIS and reports failure through its return value and ErrMsg
 * rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 結果生成基底クラス
    /// </summary>
    public class clsOutputBase
    {
        protected StreamWriter sw = null;

        /// <summary>アウトプット区切り</summary>
        protected const string OUTPUT_SPLIT = "\t";

        /// <summary>出力データ種別</summary>
        protected emOutputDataType m_emType = new emOutputDataType();

        /// <summary>結果ファイル</summary>
        protected string m_sOutputFile = "";
        /// <summary>配列データ</summary>
        protected List<string> m_arrLines = null;

        /// <summary>日付</summary>
        protected string m_sDate = "";
        /// <summary>アプリ</summary>
        protected string m_sApplication = "";
        /// <summary>バージョン</summary>
        protected string m_sVersion = "";
        /// <summary>エラーメッセージ</summary>
        protected string m_sErrMsg = "";

        /// <summary>結果行ファイル</summary>
        public string[] Lines
        {
            // Returns a new array on each call, so changing it leaves the stored lines untouched.
            get { return m_arrLines.ToArray(); }
        }

        /// <summary>エラーメッセージ</summary>
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        /// <summary>付加情報</summary>
        public emOutputType OutputType { get; set; }
        /// <summary>出力ファイル情報</summary>
        public string OutputFileName
        {
            get { return m_sOutputFile; }
        }

        /// <summary>
        /// 結果生成初期化
        /// </summary>
        /// <param name="emType">出力データ種別</param>
        /// <param name="sApplication">アプリ名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputBase(emOutputDataType emType, string sApplication, string sVersion)
        {
            m_emType = emType;
            m_sApplication = sApplication;
            m_sVersion = sVersion;
            m_arrLines = new List<string>();
            m_arrLines.Clear();
            // OutputType starts as -1 cast to emOutputType until a caller assigns it;
            // GetOutputString passes whatever value is set to clsConfigProcess.getOutputType.
            OutputType = (emOutputType)(-1);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputBase()
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
                sw = null;
            }
            m_arrLines.Clear();
            m_arrLines = null;

            GC.Collect();
        }

        /// <summary>
        /// 出力ファイル情報を返す
        /// </summary>
        /// <param name="sDir">ディレクトリ</param>
        /// <param name="sFile">ファイル名</param>
        /// <param name="sExtension">拡張子</param>
        public void SetOutputFile(string sDir, string sFile, string sExtension)
        {
            // The path is the directory after chkPathEnd, then the file name without its
            // extension, then sExtension verbatim; the extension must therefore carry its own dot
            // or suffix, as ".abs" or "_abs.dat" do.
            string sTmpDir = clsCommonUtil.chkPathEnd(sDir);
            string sTmpFile = clsCommonUtil.getFileNameWithoutExtension(sFile);

            m_sOutputFile = sTmpDir + sTmpFile + sExtension;
        }

        /// <summary>
        /// 出力行の設定
        /// </summary>
        /// <param name="sLine">行データ</param>
        public void SetLine(string sLine)
        {
            m_arrLines.Add(sLine);
        }

        /// <summary>
        /// 行データの初期化
        /// </summary>
        public void ClearLines()
        {
            m_arrLines.Clear();
        }

        /// <summary>
        /// 結果生成を行ファイルに出力
        /// </summary>
        /// <param name="sFile">出力ファイル名</param>
        /// <param name="arrLines">行データ</param>
        /// <returns></returns>
        public bool WriteLines(string sFile, string[] arrLines)
        {
            bool bRet = false;

            try
            {
                // Passing false makes the writer replace any existing file rather than append;
                // each array element becomes one line in Shift_JIS.
                using (StreamWriter strmWriter = new StreamWriter(sFile, false, Encoding.GetEncoding("shift_jis")))
                {
                    for (int i = 0; i < arrLines.Length; i++)
                    {
                        strmWriter.WriteLine(arrLines[i]);
                    }
                    strmWriter.Flush();
                }

                GC.Collect();

                bRet = true;
            }
            catch (Exception ex)
            {
                // Any exception from opening or writing is caught here. ErrMsg is not reset on a
                // later success, so it always shows the most recent failure.
                m_sErrMsg = ex.Message;
                bRet = false;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// アウトプットタイプのストリングを返す
        /// </summary>
        /// <returns></returns>
        public string GetOutputString()
        {
            // Builds a new clsConfigProcess on each call and returns its text for the current
            // OutputType.
            return new clsConfigProcess().getOutputType(OutputType);
        }

    }
}
