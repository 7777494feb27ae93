/*
 * Combine .dat files in two ways: by averaging several files row by row, and by subtracting a
 * scaled background, and optionally a scaled cell, from a sample. setAveDatFile loads each file
 * and passes it to setDatDataParamEx, which builds per-X sums of intensities, squared errors and
 * counts in a clsDatAverage; outputDatAverageData turns those sums into means. For subtraction the
 * caller loads SUBTRACT_BACKGROUND_FILE, and SUBTRACT_CELL_FILE when bPsv is set, fills the
 * factors in a clsSubtractResult, then calls subtractSample and outputSubtractData. Failures
 * return false, and most of them leave the exception text in ERR_MSG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
	/// <summary>
	/// dat形式ファイルを使った差分計算
	/// </summary>
	public class clsDatSubtract{
		//出力ファイルの拡張は以下のように設定
		public string SUBTRACT_FILE_EXTENSION = "_sub.dat";				//差分
		public string ABSSUB_FILE_EXTENSION = "_abs.dat";				//平均値

		/// <summary>
		/// Column separator written between the three values of each output data row.
		/// </summary>
		public string SUBTRACT_OUTPUT_SPLIT = "\t";

		/// <summary>
		/// 入力フォルダパス
		/// </summary>
		public string SUBTRACT_INPUT_PATH = "";

		/// <summary>
		/// 出力フォルダパス
		/// </summary>
		public string SUBTRACT_OUTPUT_PATH = "";

		/// <summary>
		/// バックグラウンドファイル格納用
		/// </summary>
		public clsDatFile SUBTRACT_BACKGROUND_FILE = new clsDatFile();

		/// <summary>
		/// セルファイル格納用
		/// </summary>
		public clsDatFile SUBTRACT_CELL_FILE = new clsDatFile();

		/// <summary>
		/// 引き算した結果
		/// </summary>
		public List<clsSubtractResult> ARR_SUBTRACT_RESULT = new List<clsSubtractResult>();

		/// <summary>
		/// 平均を求める
		/// </summary>
		public List<clsDatAverage> ARR_DAT_AVERAGE = new List<clsDatAverage>();

		/// <summary>
		/// エラー時に保持
		/// </summary>
		public string ERR_MSG = "";

		/// <summary>
		/// Resets the paths, both input files and the subtraction results; ARR_DAT_AVERAGE and
		/// ERR_MSG are left as they are.
		/// </summary>
		public void init() {
			SUBTRACT_INPUT_PATH = "";
			SUBTRACT_OUTPUT_PATH = "";
			SUBTRACT_BACKGROUND_FILE = new clsDatFile();
			SUBTRACT_CELL_FILE = new clsDatFile();

			ARR_SUBTRACT_RESULT.Clear();
		}

		/// <summary>
		/// ファイル平均化リスト初期化
		/// </summary>
		public void initDatAverage() {
			ARR_DAT_AVERAGE.Clear();
		}

		/// <summary>
		/// 差分初期化
		/// </summary>
		public void initSubtraction() {
			SUBTRACT_BACKGROUND_FILE = new clsDatFile();
			SUBTRACT_CELL_FILE = new clsDatFile();

			ARR_SUBTRACT_RESULT.Clear();
		}

		/// <summary>
		/// 平均値計算ファイルセット
		/// </summary>
		/// <returns></returns>
		public bool setAveDatFile(List<string> arrFile, ref clsDatAverage retDat) {
			// retDat is added to, not reset, so it should start empty or hold only sums from files
			// meant to be averaged together.
			bool bRet = true;
			string strUnit1 = "";

			try {
				//リスト
				for(int i = 0; i < arrFile.Count; i++) {
					clsDatFile cFile = new clsDatFile();
					if(cFile.loadDatFile(arrFile[i]) == false) {
						// Returns at once without setting ERR_MSG. Rows of earlier files in the
						// list stay in retDat, and its sOutput is not updated.
						return false;
					}

					//ファイル格納
					setDatDataParamEx(cFile, ref retDat);

					if(i == 0) {
						strUnit1 = cFile.sOutputType;
					}

					// Once the X-axis labels disagree, the label becomes "---" and stays that way
					// for later files. Example: labels q, q, r give "---". An empty list leaves
					// sOutput as an empty string.
					if(strUnit1.Equals(cFile.sOutputType) == false) {
						strUnit1 = "---";
					}
				}

				retDat.sOutput = strUnit1;
			} catch(Exception ex) {
				ERR_MSG = ex.Message;
				bRet = false;
			} finally {
			}

			return bRet;
		}

		/// <summary>
		/// 累積値加算
		/// </summary>
		/// <param name="cFile"></param>
		/// <param name="retDat"></param>
		public void setDatDataParamEx(clsDatFile cFile, ref clsDatAverage retDat) {
			// Rows are merged by exact double equality of dCol1. dCol2 sums the intensities and
			// dCol3 sums the squared errors. Example: rows (1.0, 10, 3) and then (1.0, 14, 4) give
			// count 2, dCol2 24 and dCol3 25.
			for(int i = 0; i < cFile.arrData.Count; i++) {
				clsDatDataParam cTmp = cFile.arrData[i];

				//リストの検索
				int iCnt = 0;
				for(int j = 0; j < retDat.arrData.Count; j++) {
					//同じcol1の値がある場合
					if(cTmp.dCol1 == retDat.arrData[j].cDat.dCol1) {
						retDat.arrData[j].iCount += 1;
						retDat.arrData[j].cDat.dCol2 += cTmp.dCol2;
						retDat.arrData[j].cDat.dCol3 += Math.Pow(cTmp.dCol3,2);
						break;
					}

					// iCnt counts the entries checked without a match. It reaches arrData.Count
					// only when the loop ends without a break, meaning no entry has this dCol1.
					iCnt += 1;
				}

				if(iCnt >= retDat.arrData.Count) {
					clsDatDataParamEx cAdd = new clsDatDataParamEx();
					cAdd.iCount = 1;
					cAdd.cDat.dCol1 = cTmp.dCol1;
					cAdd.cDat.dCol2 = cTmp.dCol2;
					cAdd.cDat.dCol3 = Math.Pow(cTmp.dCol3, 2);

					retDat.arrData.Add( cAdd );
					// Re-sorting after every insert keeps arrData ordered by dCol1, which is the
					// order the averaged file is written in.
					retDat.sortCol1();
				}
			}

			retDat.arrFile.Add(cFile.sFileName);
		}

		/// <summary>
		/// サンプルデータの引き算を行う
		/// </summary>
		/// <param name="sample">サンプルデータ</param>
		/// <param name="retResult">引き算した結果</param>
		/// <returns></returns>
		public bool subtractSample(clsDatFile sample, ref clsSubtractResult retResult) {
			// Rows are paired by index, not by dCol1, so background, cell and sample must list the
			// same X values in the same order. The caller sets dMulti, dBkMulti, dCellMulti,
			// dConc, dPsv and bPsv on retResult beforehand; its cFile is replaced by a new file
			// carrying the sample's name and label.
			bool bRet = true;

			try {
				retResult.sBackground = this.SUBTRACT_BACKGROUND_FILE.sFileName;
				retResult.sCell = this.SUBTRACT_CELL_FILE.sFileName;
				retResult.cFile = new clsDatFile();
				retResult.cFile.sFileName = sample.sFileName;
				retResult.cFile.sOutputType = sample.sOutputType;
				retResult.cFile.arrData = new List<clsDatDataParam>();
				retResult.cFile.arrData.Clear();

				double dCol2 = 0, dCol3 = 0;
				double dSample_Col2 = 0, dSample_Col3 = 0;
				double dBk_Col2 = 0, dBk_Col3 = 0;
				double dCell_Col2 = 0, dCell_Col3 = 0;
				double dTmp = 0;
				double dFactor = 0;

				//データ数が同じかどうか確認
				if(this.SUBTRACT_BACKGROUND_FILE.arrData.Count != sample.arrData.Count){
					return false;
				}

				//計算した行分ループ
				for(int i = 0; i < sample.arrData.Count; i++){
					clsDatDataParam cAdd = new clsDatDataParam();
					cAdd.dCol1 = sample.arrData[i].dCol1;
					dSample_Col2 = sample.arrData[i].dCol2;
					dSample_Col3 = sample.arrData[i].dCol3;

					getDatFileData(SUBTRACT_BACKGROUND_FILE,i,ref dBk_Col2,ref dBk_Col3);
					if(retResult.bPsv == true) {
						getDatFileData(SUBTRACT_CELL_FILE, i, ref dCell_Col2, ref dCell_Col3);
					}

					dTmp = 0;
					dCol2 = 0;
					dCol3 = 0;
					double dTmp2 = 0;
					double dTmp3 = 0;

					// Factor = 1 - conc * psv / 1000. Example: dConc 5 and dPsv 0.73 give 0.00365,
					// so the factor is 0.99635 and (factor - 1) is -0.00365.
					dFactor = retResult.dConc * retResult.dPsv / 1000;
					dFactor  = 1 - dFactor;

					dTmp = dSample_Col2 * retResult.dMulti;
					// With PSV correction the background is scaled by the factor and the cell term
					// is added with weight (factor - 1). That weight is negative whenever conc *
					// psv is positive, so cell intensity is removed.
					if(retResult.bPsv == true) {
						dTmp2 = dFactor * dBk_Col2 * retResult.dBkMulti;
						dTmp3 = (dFactor - 1) * dCell_Col2 * retResult.dCellMulti;
					} else {
						dTmp2 = dBk_Col2 * retResult.dBkMulti;
						dTmp3 = 0;
					}
					dCol2 = dTmp - dTmp2 + dTmp3;

					// Errors combine as the square root of the sum of the squared scaled errors.
					// Example without PSV: sample sigma 3 and background sigma 4, with both
					// multipliers 1, give sqrt(9 + 16) = 5.
					dTmp = dSample_Col3 * retResult.dMulti;
					dTmp = Math.Pow(dTmp, 2);

					if(retResult.bPsv == true) {
						dTmp2 = dFactor * dBk_Col3 * retResult.dBkMulti;
						dTmp3 = (dFactor - 1) * dCell_Col3 * retResult.dCellMulti;
						dTmp3 = Math.Pow(dTmp3, 2);
					} else {
						dTmp2 = dBk_Col3 * retResult.dBkMulti;
						dTmp3 = 0;
					}
					// Squared here for both branches; the cell term is squared inside its own
					// branch and is 0 without PSV.
					dTmp2 = Math.Pow(dTmp2, 2);

					dCol3 = dTmp + dTmp2 + dTmp3;
					dCol3 = Math.Sqrt(dCol3);

					cAdd.dCol2 = dCol2;
					cAdd.dCol3 = dCol3;

					retResult.cFile.arrData.Add(cAdd); 
				}
			}catch (Exception e){
				ERR_MSG = e.Message;
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// バックグラウンドのデータを取得する
		/// </summary>
		/// <param name="col">col1の値</param>
		/// <param name="retI">col2の値</param>
		/// <param name="retSigma">col3の値</param>
		public void getBackgroundData(double col, ref double retI,ref double retSigma) {
			// Looks up by exact dCol1 match rather than by index. Both values are 0, not NaN, when
			// no row matches; the first matching row wins.
			retI = 0;
			retSigma = 0;
			for(int i = 0; i < SUBTRACT_BACKGROUND_FILE.arrData.Count; i++) {
				if(col == SUBTRACT_BACKGROUND_FILE.arrData[i].dCol1) {
					retI = SUBTRACT_BACKGROUND_FILE.arrData[i].dCol2;
					retSigma = SUBTRACT_BACKGROUND_FILE.arrData[i].dCol3;
					return;
				}
			}
		}

		/// <summary>
		/// インデックス値を取得
		/// </summary>
		/// <param name="cFile"></param>
		/// <param name="iIndex"></param>
		/// <param name="retI"></param>
		/// <param name="retSigma"></param>
		public void getDatFileData(clsDatFile cFile,int iIndex, ref double retI, ref double retSigma) {
			// NaN marks an index outside the file's rows and carries through any arithmetic that
			// uses the result.
			retI = double.NaN;
			retSigma = double.NaN;
			if(iIndex >= 0 && cFile.arrData.Count > iIndex) {
				retI = cFile.arrData[iIndex].dCol2;
				retSigma = cFile.arrData[iIndex].dCol3;
			}
		}
		

		/// <summary>
		/// 平均値の出力
		/// </summary>
		/// <param name="dat"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		public bool outputDatAverageData(clsDatAverage dat, string date) {
			bool bRet = false;
			StreamWriter sw = null;
			// Overwrites dat.sOutputName in Shift_JIS. It writes '#' header lines for the date,
			// type, X-axis label and each averaged file, then a blank line, then one row per
			// dCol1. loadDatFile can read the rows back but skips all of these headers, since none
			// carries the "# 1st. Column:" marker.
			try {
				string strTmp = "";
				sw = new StreamWriter(dat.sOutputName, false, Encoding.GetEncoding("shift_jis"));

				//ヘッダ部
				sw.WriteLine("# Date: " + date);
				sw.WriteLine("# Type: DatAverage");
				sw.WriteLine("# X axis OutputType: " + dat.sOutput);
				for(int i = 0; i < dat.arrFile.Count; i++){
					strTmp = "# File: " + dat.arrFile[i];
					sw.WriteLine(strTmp);
				}

				//出力結果
				sw.WriteLine("");
				for(int i = 0; i < dat.arrData.Count; i++) {
					clsDatDataParamEx cTmp = dat.arrData[i];

					// For entries created by setDatDataParamEx, iCount is at least 1, so the
					// divisions below do not divide by zero.
					strTmp = cTmp.cDat.dCol1.ToString() + this.SUBTRACT_OUTPUT_SPLIT;
					// Col2 is the mean of the summed intensities and Col3 the error of that mean,
					// the square root of the summed squared errors divided by the count. Example:
					// errors 3 and 4 give 2.5.
					strTmp += (cTmp.cDat.dCol2 / cTmp.iCount).ToString() + this.SUBTRACT_OUTPUT_SPLIT;
					strTmp += (Math.Sqrt(cTmp.cDat.dCol3) / cTmp.iCount).ToString();
					sw.WriteLine(strTmp);
				}

				// bRet becomes true only after every line is written. The writer is closed in
				// finally either way, so a failure can leave a partly written file.
				bRet = true;
			}catch(Exception ex){
				this.ERR_MSG = ex.Message;
			}finally{
				if (sw != null) {
					sw.Close();
					sw.Dispose();
					sw = null;
				}
			}

			return bRet;
		}

		/// <summary>
		/// 差分結果の出力
		/// </summary>
		/// <param name="result"></param>
		/// <param name="date"></param>
		/// <returns></returns>
		public bool outputSubtractData(clsSubtractResult result,string date) {
			// result.sOutput is the full output path and is overwritten. result.cFile must be set,
			// as subtractSample does; otherwise the header line throws, and the method returns
			// false with ERR_MSG set.
			bool bRet = false;
			StreamWriter sw = null;
			try {
				string strTmp = "";
				//ファイル名の生成
				string strOut = result.sOutput;
				sw = new StreamWriter(strOut, false, Encoding.GetEncoding("shift_jis"));


				//ヘッダ部
				sw.WriteLine("# Date: " + date);
				sw.WriteLine("# Type: Subtract");
				sw.WriteLine("# X axis OutputType: " + result.cFile.sOutputType);
				// Header values are printed with three decimals, while the formula lines below
				// print the parameters with full ToString precision.
				if(result.bPsv == true) {
					strTmp = "# PSV: " + result.dPsv.ToString("0.000");
				} else {
					strTmp = "# PSV: None";
				}
				sw.WriteLine(strTmp);
				if(result.bPsv == true) {
					strTmp = "# CellFile: " + result.sCell;
					sw.WriteLine(strTmp);
					strTmp = "# Cell Multi: " + result.dCellMulti.ToString("0.000");
					sw.WriteLine(strTmp);
				}
				strTmp = "# BackgroundFile: " + result.sBackground;
				sw.WriteLine(strTmp);
				strTmp = "# Background Multi: " + result.dBkMulti.ToString("0.000");
				sw.WriteLine(strTmp);

				strTmp = "# SampleFile: " + result.cFile.sFileName;
				sw.WriteLine(strTmp);
				strTmp = "# Sample Conc:" + result.dConc.ToString("0.000");
				sw.WriteLine(strTmp);
				strTmp = "# Sample Multi:" + result.dMulti.ToString("0.000");
				sw.WriteLine(strTmp);

				sw.WriteLine("");

				string strFactor = "";
				// The formula text mirrors the arithmetic in subtractSample; a change to one
				// belongs in the other too, so that output files describe how they were computed.
				if(result.bPsv == true) {
					strTmp = "# Factor = 1 - (" + "(" + result.dConc.ToString() + " * " + result.dPsv.ToString() + ") / 1000)";
					sw.WriteLine(strTmp);
					strFactor = "Factor";
				}

				strTmp = "# I(Output) = ( I(Sample) * " + result.dMulti.ToString() + " )";
				if(result.bPsv == true) {
					strTmp += " - ( " + strFactor + " * I(Background) * " + result.dBkMulti.ToString() + " )";
					strTmp += " + ( (" + strFactor + " - 1) * I(Cell) * " + result.dCellMulti.ToString() + " )";
				}else {
					strTmp += " - ( I(Background) * " + result.dBkMulti.ToString() + " )";
				}

				sw.WriteLine(strTmp);
				strTmp = "# dSigma(Sample) = ( Sigma(Sample) * " + result.dMulti.ToString() + " )^2";
				sw.WriteLine(strTmp);

				if(result.bPsv == true) {
					strTmp = "# dSigma(Background) = ( " + strFactor + " * Sigma(Background) * " + result.dBkMulti.ToString() + " )^2";
				}else {
					strTmp = "# dSigma(Background) = ( Sigma(Background) * " + result.dBkMulti.ToString() + " )^2";
				}
				sw.WriteLine(strTmp);
				if(result.bPsv == true) {
					strTmp = "# dSigma(Cell) = ( (" + strFactor + " - 1) * Sigma(Cell) * " + result.dCellMulti.ToString() + " )^2";
					sw.WriteLine(strTmp);
					strTmp = "# Sigma(Output) = ( dSigma(Sample) + dSigma(Background) + dSigma(Cell) )^(1/2)";
				}else {
					strTmp = "# Sigma(Output) = ( dSigma(Sample) + dSigma(Background) )^(1/2)";
				}
				sw.WriteLine(strTmp);

				//出力結果
				sw.WriteLine("");
				for (int i = 0; i < result.cFile.arrData.Count; i++) {
					clsDatDataParam cTmp = result.cFile.arrData[i];
					strTmp = cTmp.dCol1.ToString() + this.SUBTRACT_OUTPUT_SPLIT;
					strTmp += cTmp.dCol2.ToString() + this.SUBTRACT_OUTPUT_SPLIT;
					strTmp += cTmp.dCol3.ToString();
					sw.WriteLine(strTmp);
				}

				bRet = true;
			}catch(Exception ex){
				this.ERR_MSG = ex.Message;
			}finally{
				if (sw != null) {
					sw.Close();
					sw.Dispose();
					sw = null;
				}
			}

			return bRet;
		}


		/// <summary>
		/// エラー内容を取得する
		/// </summary>
		/// <returns></returns>
		public string getErrMsg() {
			return this.ERR_MSG;
		}

	}

	/// <summary>
	/// 平均化された複数のファイルの結果を格納する
	/// </summary>
	public class clsDatAverage:ICloneable{

		/// <summary>
		/// 結果格納用パス
		/// </summary>
		public string sOutputName = "";

		/// <summary>
		/// X軸
		/// </summary>
		public string sOutput = "";

		/// <summary>
		/// 対象ファイル名(パス)を格納する
		/// </summary>
		public List<string> arrFile = new List<string>();

		/// <summary>
		/// 処理対象ファイル
		/// </summary>
		public List<clsDatDataParamEx> arrData = new List<clsDatDataParamEx>();
		#region ICloneable メンバ

		/// <summary>
		/// Copies both lists but shares the clsDatDataParamEx entries, so updating an existing
		/// entry through the clone also changes the original's sums and counts.
		/// </summary>
		public clsDatAverage Clone() {
			clsDatAverage ret = new clsDatAverage();
			ret.sOutputName = sOutputName;
			ret.sOutput = sOutput;
			ret.arrFile = new List<string>(arrFile);
			ret.arrData = new List<clsDatDataParamEx>(arrData);
			return ret;
		}

		object ICloneable.Clone() {
			return Clone();
		}

		#endregion

		/// <summary>
		/// col1の値でソートする
		/// </summary>
		public void sortCol1() {
			this.arrData.Sort(Col1ByID);
		}

		/// <summary>
		/// Compares dCol1 after scaling by 10^7 and truncating to long. Values closer than about
		/// 1e-7 can therefore compare equal, even though setDatDataParamEx keeps them as separate
		/// entries. Example: 2.5 and 2.50000001 both become 25000000.
		/// </summary>
		private static int Col1ByID(clsDatDataParamEx a, clsDatDataParamEx b) {
			long lA = (long)(a.cDat.dCol1 * Math.Pow(10, 7));
			long iT = (long)(b.cDat.dCol1 * Math.Pow(10, 7));

			// The comparison of the scaled values orders a before or after b.
			int iRet = lA.CompareTo(iT);

			return iRet;
		}
	}
}
