/*
 * Read a tab-separated, Shift_JIS .dat file into a list of three-column rows. The path is kept,
 * and so is the text after the "# 1st. Column:" header, which serves as the X-axis label.
 * loadDatFile clears the object first and leaves it empty on any failure, keeping the exception
 * message in ErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace clsImgAggrPrj
{
    /// <summary>
    /// スライス画像から作成された.datファイルのパラメータクラス
    /// </summary>
    public class clsDatFile : ICloneable
    {
		/// <summary>
		/// Clear does not reset this, so after a later successful load it can still hold an earlier
		/// failure's message.
		/// </summary>
		private string m_sErrMsg = "";

		/// <summary>
		/// エラー内容
		/// </summary>
		public string ErrMsg{
			get{ return m_sErrMsg; }
		}

		/// <summary>
        /// 対象ファイル名
        /// </summary>
        public string sFileName = "";

		/// <summary>
        /// X軸の値
        /// </summary>
        public string sOutputType = "";

        /// <summary>
        /// データ格納列
        /// </summary>
        public List<clsDatDataParam> arrData = new List<clsDatDataParam>();
        #region ICloneable メンバ

        public clsDatFile Clone()
        {
            clsDatFile ret = new clsDatFile();
            ret.sFileName = sFileName;
            ret.sOutputType = sOutputType;
            // Copies the list but not its rows, so the clone and the original share the same
            // clsDatDataParam objects.
            ret.arrData = new List<clsDatDataParam>(arrData);

            return ret;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

		public void Clear(){
			sFileName = "";
			sOutputType = "";
			arrData.Clear();
		}

		/// <summary>
		/// .datファイルを読み込む
		/// </summary>
		/// <param name="file">.datファイルのパス</param>
		/// <returns></returns>
		public bool loadDatFile(string file){
			bool bRet = true;
			StreamReader sr = null;

			Clear();
			try{
				sr = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));

				sFileName = file;
				while( sr.EndOfStream == false ){
					string str = sr.ReadLine().Trim();
					if( str.Contains("# 1st. Column:")){
						//X軸のコメント
						sOutputType = str.Replace("# 1st. Column:", "").Trim();
						continue;
					}

					// Any other line containing '#' anywhere is skipped, and so is any blank line.
					if(str.Contains("#")==false && str.Length > 0){
						//データ行

						double dVal = 0;
						clsDatDataParam param = null;
						// A data line with fewer than three tab-separated fields throws when
						// indexed, which the catch turns into an empty object and false. A field
						// that does not parse is stored as 0.
						string[] arrTmp = str.Split('\t');
						param = new clsDatDataParam();

						double.TryParse(arrTmp[0], out dVal);
						param.dCol1 = dVal;

						double.TryParse(arrTmp[1], out dVal);
						param.dCol2 = dVal;

						double.TryParse(arrTmp[2], out dVal);
						param.dCol3 = dVal;

						arrData.Add(param);
						continue;
					}
				}
			}catch(System.Exception e){
				this.Clear();
				m_sErrMsg = e.Message;
				bRet = false;
			}finally{
				if(sr != null){
					sr.Close();
					sr.Dispose();
					sr = null;
				}
			}
			return bRet;
		}

	}
}
