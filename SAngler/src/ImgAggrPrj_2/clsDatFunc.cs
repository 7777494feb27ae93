/*
 * Reads the Shift_JIS text .dat files used by SAngler into plot and analysis objects. Each loader
 * opens the file with shared read-write access and walks it line by line. It routes "# Key:"
 * header lines into fields of the ref result object and hands the other numeric lines to a private
 * row parser, which also widens running min/max ranges. loadDatSubtractToAxis instead parses a
 * fixed-column layout split into sections by dashed lines. On any exception, every public reader
 * returns false and leaves the message in ErrMsg. getDatType and getOutputType read only until one
 * header is found, and chkDatType and the two converters translate the Type header to and from
 * emDatType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using ImgAggrPrj_2;
using System.Drawing;

namespace ImgAggrPrj_2
{
	/// <summary>
	/// Holds only the last error text and a debug flag, so one instance can run several loads in
	/// turn. ErrMsg should be read right after a false return, because the next failure replaces
	/// it.
	/// </summary>
	public class clsDatFunc
	{
		#region 構造体
		#endregion
		#region 定数
		#endregion
		#region テーブル変数
		#endregion
		#region Property
		private bool m_bDebug;
		/// <summary>
		/// Write-only: the flag can be set here but not read back through this property.
		/// </summary>
		public bool Debug
		{
			set
			{
				this.m_bDebug = value;
			}
		}	//デバッグ用メッセージBox
		
		/// <summary>
		/// Text of the last caught exception. It is empty until some read fails, and later
		/// successful calls do not clear it.
		/// </summary>
		public string ErrMsg
		{
			get
			{
				return this.m_sErrMsg;
			}
		}		//エラーメッセージ
		#endregion
		#region  変数
		private string m_sErrMsg = "";
		#endregion
		#region コンストラクタ・デストラクタ
		/// <summary>
		/// debug defaults to false, so new clsDatFunc() and new clsDatFunc(false) behave the same.
		/// </summary>
		public clsDatFunc( bool debug = false )
		{
			this.m_bDebug = debug;
		}
		#endregion
		#region イベント
		#endregion
		#region メソッド
		private void init()
		{
		}

		/// <summary>
		/// Datファイルの読み込み
		/// </summary>
		/// <param name="file"></param>
		/// <param name="retParam"></param>
		public bool loadDatToSAngler( string file, ref clsPlotParam retParam )
		{
			bool ret = false;

			// dMaxVal and dMinVal start at 0 and are only pushed outward from the running Y range
			// after each accepted row, so the stored pair always spans 0.
			double dMaxVal = 0;
			double dMinVal = 0;

			// -1 means no value has been seen yet. getLineDataValue replaces a -1 with the first
			// parsed value, so a real bound of exactly -1 is treated the same as unset.
			double dXmax = -1;
			double dXmin = -1;
			double dYmax = -1;
			double dYmin = -1;

			// These fields are written before the file is opened, so they are set even when
			// opening or reading fails. ImgAverage stays as the type when no recognized "# Type:"
			// line is found.
			retParam.bPlot = true;
			retParam.sFileName = file;
			retParam.emType = emPlotType.ImgAverage;

			List<clsPlotData> arrData = new List<clsPlotData>();
			arrData.Clear();

			List<string> arrFile = new List<string>();
			arrFile.Clear();

			FileStream fs = null;
			StreamReader sr = null;

			try
			{
				// FileShare.ReadWrite lets the file be read while another process still has it
				// open for writing.
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
				while (sr.EndOfStream == false)
				{
					// Lines are trimmed first, so the ^-anchored tests below still match headers
					// that are indented.
					string str = sr.ReadLine().Trim();

					double dVal = 0;
					string sVal = "";

					// The tests form one else-if chain. Each line is handled by the first prefix
					// it matches, and a line that starts with '#' but matches none is ignored.
					if (Regex.IsMatch(str, "^# Type:"))
					{
						string type = str.Replace("# Type:", "").Trim();
						// Type values other than these five leave emType as it was, which is
						// normally the ImgAverage default set above.
						switch (type)
						{
							case "ImgAverage":
								retParam.emType = emPlotType.ImgAverage;
								break;
							case "DatAverage":
								retParam.emType = emPlotType.DatAverage;
								break;
							case "Subtract":
								retParam.emType = emPlotType.Subtract;
								break;
							case "Analysis Log":
								retParam.emType = emPlotType.AnalysisLn;
								break;
							case "AbsSubtract":
								retParam.emType = emPlotType.AbsSubtract;
								break;
						}
					}
					else if (Regex.IsMatch(str, "^# 1st. Column:"))
					{
						// The 1st. Column, OutputType and X axis OutputType headers all write
						// s1stCol, so whichever of them appears last in the file wins.
						retParam.s1stCol = str.Replace("# 1st. Column:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# OutputType:"))
					{
						retParam.s1stCol = str.Replace("# OutputType:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# X axis OutputType:"))
					{
						retParam.s1stCol = str.Replace("# X axis OutputType:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# 2nd. Column: "))
					{
						retParam.s2ndCol = str.Replace("# 2nd. Column:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# Date:"))
					{
						retParam.sDate = str.Replace("# Date:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# BeamCenter"))
					{
						// getParamCenter splits the rest on '/'. For example, "X: 512.0 / Y:
						// 480.5" gives sCenterX "512.0" and sCenterY "480.5", both kept as
						// strings.
						getParamCenter(str.Replace("# BeamCenter", "").Trim(), ref retParam.sCenterX, ref retParam.sCenterY);
					}
					else if (Regex.IsMatch(str, "^# Wavelength:"))
					{
						retParam.sWaveLength = str.Replace("# Wavelength:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# Camera distance:"))
					{
						retParam.sDistance = str.Replace("# Camera distance:", "").Trim();
					}
					else if (Regex.IsMatch(str, "# Tilts"))
					{
						// The Tilts text is split the same way into its H: and V: parts.
						getParamTilts(str.Replace("# Tilts", "").Trim(), ref retParam.sHorizontal, ref retParam.sVertical);
					}
					else if (Regex.IsMatch(str, "^# Image:"))
					{
						// Image and File lines append to the same list in file order, and
						// duplicates are kept.
						string sFile = str.Replace("# Image:", "").Trim();
						arrFile.Add(sFile);
					}
					else if (Regex.IsMatch(str, "^# File:"))
					{
						string sFile = str.Replace("# File:", "").Trim();
						arrFile.Add(sFile);
					}
					else if (Regex.IsMatch(str, "^# PSV:"))
					{
						// A PSV value of "None" clears bPSV and leaves dPSV as it was. Any other
						// text sets bPSV, and text that does not parse stores 0, because TryParse
						// outputs 0 on failure.
						dVal = 0;
						sVal = str.Replace("# PSV:", "").Trim();
						if (sVal.Equals("None"))
						{
							retParam.bPSV = false;
						}
						else
						{
							retParam.bPSV = true;
							double.TryParse(sVal, out dVal);
							retParam.dPSV = dVal;
						}
					}
					else if (Regex.IsMatch(str, "^# BackgroundFile:"))
					{
						retParam.sBkFileName = str.Replace("# BackgroundFile:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# Background Multi:"))
					{
						// Background Multi, Sample Conc and Sample Multi are parsed with TryParse
						// under the current culture, and unparsable text becomes 0.
						dVal = 0;
						sVal = str.Replace("# Background Multi:", "").Trim();
						double.TryParse(sVal, out dVal);
						retParam.dBkMulti = dVal;
					}
					else if (Regex.IsMatch(str, "^# SampleFile:"))
					{
						retParam.sSmpFileName = str.Replace("# SampleFile:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# Sample Conc:"))
					{
						dVal = 0;
						sVal = str.Replace("# Sample Conc:", "").Trim();
						double.TryParse(sVal, out dVal);
						retParam.dSmpConc = dVal;
					}
					else if (Regex.IsMatch(str, "^# Sample Multi:"))
					{
						dVal = 0;
						sVal = str.Replace("# Sample Multi:", "").Trim();
						double.TryParse(sVal, out dVal);
						retParam.dSmpMulti = dVal;
					}
					else if (!Regex.IsMatch(str, "^#{1,}") && str.Length > 0)
					{
						// Any non-empty line not starting with '#' is treated as a tab-separated
						// data row. Rows whose first two fields do not both parse are dropped.
						clsPlotData data = new clsPlotData();
						// getLineDataValue widens dXmax through dYmin in place. dMaxVal and
						// dMinVal are then stretched from those running values, not from this row
						// alone.
						if (getLineDataValue(str, "\t", true, ref data, ref dXmax, ref dXmin, ref dYmax, ref dYmin))
						{
							if (dMaxVal < dYmax)
							{
								dMaxVal = dYmax;
							}
							if( dMinVal > dYmin )
							{
								dMinVal = dYmin;
							}
							arrData.Add(data);
						}
					}
				}
				// New lists are built from the locals, and they replace any lists retParam already
				// held.
				retParam.arrFile = new List<string>(arrFile);
				retParam.arrData = new List<clsPlotData>(arrData);

				retParam.dMaxVal = dMaxVal;
				retParam.dMinVal = dMinVal;
				retParam.dXMax = dXmax;
				retParam.dXMin = dXmin;
				retParam.dYMax = dYmax;
				retParam.dYMin = dYmin;
				ret = true;
			}
			catch (Exception ex)
			{
				// After a failure, retParam keeps the header fields read so far, but arrFile,
				// arrData and the ranges are not assigned.
				this.m_sErrMsg = ex.Message;
			}
			finally
			{
				if (sr != null)
				{
					// StreamReader.Close also closes fs, so the later Close and Dispose on fs have
					// no further effect.
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// DatタイプからDatファイル中の文字列に変換します
		/// </summary>
		/// <param name="emType"></param>
		/// <returns></returns>
		public string getTypeNameToDatType(emDatType emType)
		{
			// Returns the same strings that loadDatToSAngler and getDatTypeToTypeName recognize,
			// so the two converters round-trip for these five values. Any other emDatType gives an
			// empty string.
			string ret = "";

			switch(emType)
			{
				case emDatType.Average:
					ret = "ImgAverage";
					break;
				case emDatType.DatAverage:
					ret = "DatAverage";
					break;
				case emDatType.Sample:
					ret = "Subtract";
					break;
				case emDatType.Analysis:
					ret = "Analysis Log";
					break;
				case emDatType.Abs:
					ret = "AbsSubtract";
					break;
				default:
					break;
			}
			return ret;
		}
		/// <summary>
		/// 固有タイプの中のタイプの文字列からemDatTypeに変換する
		/// </summary>
		/// <returns></returns>
		public emDatType getDatTypeToTypeName(string sType)
		{
			// Matching is exact and case-sensitive, and any unrecognized or empty string maps to
			// emDatType.None. Callers pass text already trimmed, as getDatType does.
			emDatType ret = emDatType.None;

			switch (sType)
			{
				case "ImgAverage":
					ret = emDatType.Average;
					break;
				case "DatAverage":
					ret = emDatType.DatAverage;
					break;
				case "Subtract":
					ret = emDatType.Sample;
					break;
				case "Analysis Log":
					ret = emDatType.Analysis;
					break;
				case "AbsSubtract":
					ret = emDatType.Abs;
					break;
			}
			return ret;
		}
		/// <summary>
		/// 想定のファイルタイプであるか
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public bool chkDatType(string file, emDatType emType) 
		{
			// False when the file cannot be read or has no "# Type:" line. Because unknown type
			// text maps to None, passing emDatType.None returns true for a file whose Type value
			// is unrecognized.
			bool ret = false;

			string sType = "";
			if (!getDatType(file, ref sType))
			{
				return ret;
			}
			if( emType.Equals( getDatTypeToTypeName(sType)))
			{
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Scans until the first "# Type:" line and stops, so only the first one counts. retType is
		/// cleared before reading, so it is empty whenever the result is false.
		/// </summary>
		public bool getDatType( string file, ref string retType)
		{
			bool ret = false;

			FileStream fs = null;
			StreamReader sr = null;

			retType = "";

			try
			{
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
				while (sr.EndOfStream == false)
				{
					string str = sr.ReadLine().Trim();

					if (Regex.IsMatch(str, "^# Type:"))
					{
						retType = str.Replace("# Type:", "").Trim();
						ret = true;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				ret = false;
				this.m_sErrMsg = ex.Message;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// 出力タイプを取得する
		/// </summary>
		/// <param name="file"></param>
		/// <param name="retType"></param>
		/// <returns></returns>
		public bool getOutputType(string file, ref string retType)
		{
			bool ret = false;

			retType = "";

			FileStream fs = null;
			StreamReader sr = null;

			try
			{
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));

				while (sr.EndOfStream == false)
				{
					string str = sr.ReadLine().Trim();

					// Stops at the first of these three headers in file order, whatever its kind.
					// For example, a file with "# X axis OutputType:" before "# 1st. Column:"
					// returns the X axis value.
					if (Regex.IsMatch(str, "^# 1st. Column:"))
					{
						retType = str.Replace("# 1st. Column:", "").Trim();
						ret = true;
						break;
					}
					else if (Regex.IsMatch(str, "^# X axis OutputType:"))
					{
						retType = str.Replace("# X axis OutputType:", "").Trim();
						ret = true;
						break;
					}
					else if (Regex.IsMatch(str, "^# OutputType:"))
					{
						retType = str.Replace("# OutputType:", "").Trim();
						ret = true;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				this.m_sErrMsg = ex.Message;
				ret = false;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}


		/// <summary>
		/// SAnglerの吸収差スペクトルファイルを読み込みます
		/// </summary>
		/// <param name="file"></param>
		/// <param name="split"></param>
		/// <param name="retAbs"></param>
		/// <returns></returns>
		public bool loadDatAbsSubtractToSAngler( string file, string split, ref clsAbsDataAll retAbs)
		{
			bool ret = false;

			FileStream fs = null;
			StreamReader sr = null;

			// Both file name fields are set before opening, so they hold the path even when the
			// load fails.
			retAbs.cOutputFile.sFileName = file;
			retAbs.cRange.FileName = file;
			List<stPlotParam> arrData = new List<stPlotParam>();
			arrData.Clear();

			try
			{
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader( fs, Encoding.GetEncoding("Shift_JIS"));
				while( sr.EndOfStream == false )
				{
					string str = sr.ReadLine().Trim();

					double dVal = 0;
					string sVal = "";
					if ( Regex.IsMatch(str, "^# Date:") )
					{
						sVal = str.Replace("# Date:", "").Trim();
						retAbs.Date = sVal;
					}
					else if( Regex.IsMatch(str, "^# Type:") )
					{
						sVal = str.Replace("# Type:", "").Trim();
					}
					else if( Regex.IsMatch(str, "^# X axis OutputType:") )
					{
						sVal = str.Replace("# X axis OutputType:", "").Trim();
						retAbs.cOutputFile.sOutputType = sVal;
					}
					else if( Regex.IsMatch(str, "^# CellFile:") )
					{
						sVal = str.Replace("# CellFile:", "").Trim();
						retAbs.cCellFile.sFileName = sVal;
					}
					else if ( Regex.IsMatch(str, "^# WaterFile:") )
					{
						sVal = str.Replace("# WaterFile:", "").Trim();
						retAbs.cWaterFile.sFileName = sVal;
					}
					else if( Regex.IsMatch(str, "^# a\\[Dark\\]:") )
					{
						dVal = 0;
						sVal = str.Replace("# a[Dark]:", "").Trim();
						double.TryParse( sVal, out dVal);
						// Each of the a[Dark] to d[Water] headers stores one average under its
						// category through setAverage, and an unparsable value is stored as 0.
						retAbs.setAverage(emAbsCategory.Dark, dVal);
					}
					else if( Regex.IsMatch(str, "^# b\\[Air\\]:") )
					{
						dVal = 0;
						sVal = str.Replace("# b[Air]:", "").Trim();
						double.TryParse(sVal, out dVal);
						retAbs.setAverage(emAbsCategory.Air, dVal);
					}
					else if( Regex.IsMatch(str, "^# c\\[Cell\\]:") )
					{
						dVal = 0;
						sVal = str.Replace("# c[Cell]:", "").Trim();
						double.TryParse(sVal, out dVal);
						retAbs.setAverage(emAbsCategory.Cell, dVal);
					}
					else if( Regex.IsMatch(str, "^# d\\[Water\\]:") )
					{
						dVal = 0;
						sVal = str.Replace("# d[Water]:", "").Trim();
						double.TryParse(sVal, out dVal);
						retAbs.setAverage(emAbsCategory.Water, dVal);
					}
					else if( Regex.IsMatch(str, "^\\d") )
					{
						stPlotParam arrLnAnalysis = new stPlotParam();
						// Rows with fewer than three non-empty fields, or with a field that does
						// not parse, are dropped without error.
						if (getLineAbsSubtractDataValue(str, split, ref arrLnAnalysis))
						{
							arrData.Add(arrLnAnalysis);
						}
					}
				}

				// When no row was accepted, m_stDataArr is left as it was rather than emptied.
				if (arrData.Count > 0)
				{
					retAbs.cRange.m_stDataArr = new stPlotParam[arrData.Count];
					Array.Copy(arrData.ToArray(), retAbs.cRange.m_stDataArr, arrData.Count);
				}
				ret = true;
			}
			catch (Exception ex)
			{
				this.m_sErrMsg = ex.Message;
				ret = false;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// SAnglerのLnAnalysis対応のDatファイルを読み込みます
		/// </summary>
		/// <param name="file"></param>
		/// <param name="split"></param>
		/// <param name="emCls"></param>
		/// <param name="retAna"></param>
		/// <returns></returns>
		public bool loadDatLnAnalysisToSAngler(string file, string split, emAnaPltMode emCls, ref clsAnalysisInfo retAna)
		{
			bool ret = false;

			// Every range starts as NaN/NaN, which the row parser treats as unset. A range stays
			// NaN when no row feeds it, for example cLogMaxMin when every intensity is 0 or
			// negative.
			clsDblRange cXMaxMin = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cXsqMaxMin = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cIMaxMin = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cLogMaxMin = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cIQ2MaxMin = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cLnMaxMin = new clsDblRange(double.NaN, double.NaN);

			FileStream fs = null;
			StreamReader sr = null;

			clsAnalysisPlot cLnPlot = new clsAnalysisPlot();

			try
			{
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
				while (sr.EndOfStream == false)
				{
					string str = sr.ReadLine().Trim();

					double dVal = 0;
					string sVal = "";
					// The three output type headers all write sOutputType, so the last one in the
					// file wins.
					if (Regex.IsMatch(str, "^# OutputType:"))
					{
						retAna.sOutputType = str.Replace("# OutputType:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# X axis OutputType:"))
					{
						retAna.sOutputType = str.Replace("# X axis OutputType:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# 1st. Column:"))
					{
						retAna.sOutputType = str.Replace("# 1st. Column:", "").Trim();
					}
					else if (Regex.IsMatch(str, "^# Sample Conc:"))
					{
						dVal = 0;
						sVal = str.Replace("# Sample Conc:", "").Trim();
						double.TryParse(sVal, out dVal);
						retAna.cOrgData.dConc = dVal;
					}
					else if ( Regex.IsMatch(str, "^# Sample Multi:") )
					{
						dVal = 0;
						sVal = str.Replace("# Sample Multi:", "").Trim();
						double.TryParse(sVal, out dVal);
						retAna.cOrgData.dMulti = dVal;
					}
					else if (Regex.IsMatch(str, "^# Date:"))
					{
						sVal = str.Replace("# Date:", "").Trim();
						retAna.sDate = sVal;
					}
					else if (Regex.IsMatch(str, "^\\d"))
					{
						// Rows are appended to whatever list retAna.cOrgData.arrData already
						// holds, so a reused retAna keeps its earlier rows.
						stAnalysisData arrLnAnalysis = new stAnalysisData();
						// bLog is passed as true, so log and ln values are computed only for
						// positive intensities.
						if (getLineLnAnaDataValue(str, split, true, ref arrLnAnalysis,
							ref cXMaxMin, ref cXsqMaxMin, ref cIMaxMin, ref cLogMaxMin, ref cIQ2MaxMin, ref cLnMaxMin))
						{
							retAna.cOrgData.arrData.Add(arrLnAnalysis);
						}
					}
				}

				// New range objects are built from the accumulated Min and Max, so retAna does not
				// hold the local instances.
				retAna.cOrgData.cXMaxMin = new clsDblRange( cXMaxMin.Min, cXMaxMin.Max);
				retAna.cOrgData.cXSqMaxMin = new clsDblRange(cXsqMaxMin.Min, cXsqMaxMin.Max);
				retAna.cOrgData.cIMaxMin = new clsDblRange(cIMaxMin.Min, cIMaxMin.Max);
				retAna.cOrgData.cLogMaxMin = new clsDblRange(cLogMaxMin.Min, cLogMaxMin.Max);
				retAna.cOrgData.cIQ2MaxMin = new clsDblRange(cIQ2MaxMin.Min, cIQ2MaxMin.Max);
				retAna.cOrgData.cLnMaxMin = new clsDblRange( cLnMaxMin.Min, cLnMaxMin.Max);
				// cShowData is set from cOrgData.Clone() after all ranges are stored, so the copy
				// includes them.
				retAna.cShowData = retAna.cOrgData.Clone();
				ret = true;
			}
			catch ( Exception ex )
			{
				this.m_sErrMsg = ex.Message;
				ret = false;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// Subtractを使用して減算ファイルを読み込みます
		/// </summary>
		/// <param name="file"></param>
		/// <param name="retParam"></param>
		/// <returns></returns>
		public bool loadDatSubtractToAxis(string file, ref clsPlotParam retParam)
		{
			// Reads a fixed-column layout rather than "# Key:" headers. The first line holds a
			// date, leading spaces tell the parameter lines apart, data rows start with two
			// spaces, and a dashed line switches to a section that supplies file names and the
			// output type.
			bool ret = false;

			double dMaxVal = 0;
			double dMinVal = 0;

			double dXMax = -1;
			double dXMin = -1;
			double dYMax = -1;
			double dYMin = -1;

			// iRow counts every line before the first dashed line, matched or not. Only the line
			// at iRow 0 is checked for a date.
			int iRow = 0;

			retParam.bPlot = true;
			retParam.sFileName = file;
			retParam.emType = emPlotType.Subtract;

			List<clsPlotData> arrData = new List<clsPlotData>();
			arrData.Clear();

			List<string> arrFile = new List<string>();
			arrFile.Clear();

			// bSample becomes true at the first line of five or more dashes. From then on, only
			// file names and the output type are read.
			bool bSample = false;

			FileStream fs = null;
			StreamReader sr = null;

			try
			{
				fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
				while (sr.EndOfStream == false)
				{
					// Lines are not trimmed here, because their leading spaces decide what kind of
					// line each one is.
					string str = sr.ReadLine();
					string sVal = "";

					if (bSample)
					{
						// After the first dashed line, each further dashed line overwrites
						// sBkFileName, so the last one before the output type wins.
						if (Regex.IsMatch(str, "^-{5,}"))
						{
							getFileNameToAxis(str, ref retParam.sBkFileName);
							continue;
						}
						else if (Regex.IsMatch(str, "^# OutputType: "))
						{
							// Reading stops at the first output type line. Only the prefix is
							// removed, so the stored value keeps any trailing spaces.
							retParam.sOutputType = str.Replace("# OutputType: ", "");
							break;
						}
						else if (Regex.IsMatch(str, "^# X axis OutputType: "))
						{
							retParam.sOutputType = str.Replace("# X axis OutputType: ", "");
							break;
						}
						else if (Regex.IsMatch(str, "^# 1st. Column: "))
						{
							retParam.sOutputType = str.Replace("# 1st. Column: ", "");
							break;
						}
						else
						{
							continue;
						}
					}

					sVal = "";
					if (iRow == 0)
					{
						// The date must follow exactly one leading space and consist of one or two
						// digits, a dash, three letters, a dash and four digits. If the line does
						// not match, sDate is left unchanged.
						if (Regex.IsMatch(str, "^ \\d{1,2}-[a-zA-Z]{3}-\\d{4}"))
						{
							getFirstLineToAxis(str, ref sVal);
							retParam.sDate = sVal;
						}
					}
					else if (Regex.IsMatch(str, "^\\S{1}.{11}\\s{2}"))
					{
						// A non-space first character, then any eleven characters, then two spaces
						// marks the sample parameter line that holds Conc and Mult.
						getParamToAxis(str, ref retParam.dSmpConc, ref retParam.dSmpMulti);
					}
					else if (Regex.IsMatch(str, "^\\s{1}.{11}\\s{2}"))
					{
						// A line starting with one whitespace character in the same column layout
						// is the background parameter line: its Conc goes into d and is discarded,
						// and only Mult is kept. These tests run before the two-space test, so a
						// line fitting both patterns is taken as a parameter line.
						double d = 0;
						getParamToAxis(str, ref d, ref retParam.dBkMulti);
					}
					else if (Regex.IsMatch(str, "^\\s{2}"))
					{
						// Data rows are trimmed and each pair of spaces becomes a tab. For
						// example, "0.0100  2.5E+02" becomes "0.0100\t2.5E+02" for
						// getLineDataValue.
						str = str.Trim();
						str = str.Replace("  ", "\t");
						clsPlotData data = new clsPlotData();
						if (getLineDataValue(str, "\t", true, ref data, ref dXMax, ref dXMin, ref dYMax, ref dYMin))
						{
							if (dMaxVal < dYMax)
							{
								dMaxVal = dYMax;
							}
							if (dMinVal > dYMin)
							{
								dMinVal = dYMin;
							}
							arrData.Add(data);
						}
					}
					else if (Regex.IsMatch(str, "^-{5,}"))
					{
						// The first dashed line names the sample file: getFileNameToAxis removes
						// the dashes, and the rest becomes sSmpFileName.
						bSample = true;
						getFileNameToAxis(str, ref retParam.sSmpFileName);
					}
					iRow++;
				}
				// Nothing in this layout adds to arrFile, so the stored file list is empty.
				retParam.arrFile = new List<string>(arrFile);
				retParam.arrData = new List<clsPlotData>(arrData);

				retParam.dMaxVal = dMaxVal;
				retParam.dMinVal = dMinVal;
				retParam.dXMax = dXMax;
				retParam.dXMin = dXMin;
				retParam.dYMax = dYMax;
				retParam.dYMin = dYMin;

				ret = true;
			}
			catch (Exception ex)
			{
				this.m_sErrMsg = ex.Message;
				ret = false;
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// "# BeamCenter"のラインを文字列に変換し、X,Yの値を返す
		/// </summary>
		/// <param name="line"></param>
		private void getParamCenter(string line, ref string retCenterX, ref string retCenterY)
		{
			// Both outputs are cleared first, so a part missing from the line leaves its value
			// empty. Only parts that start with "X: " or "Y: " after trimming are used, and a
			// repeated part overwrites the earlier one.
			retCenterX = "";
			retCenterY = "";
			string str = line;
			string[] arrStr = str.Split('/');
			for (int j = 0; j < arrStr.Length; j++)
			{
				string tmp = arrStr[j].Trim();
				if (Regex.IsMatch(tmp, "^X: "))
				{
					retCenterX = tmp.Replace("X: ", "");
				}
				else if (Regex.IsMatch(tmp, "^Y: "))
				{
					retCenterY = tmp.Replace("Y: ", "");
				}
			}
		}
		/// <summary>
		/// "# Tilts"のラインを文字列に変換し、垂直、水平の値を返す
		/// </summary>
		/// <param name="line"></param>
		/// <param name="retHorizontal"></param>
		/// <param name="retVertical"></param>
		private void getParamTilts(string line, ref string retHorizontal, ref string retVertical)
		{
			// Works like getParamCenter. For example, "H: 0.5 / V: -0.2" gives "0.5" and "-0.2",
			// and a missing part stays empty.
			retHorizontal = "";
			retVertical = "";

			string str = line;
			string[] arrStr = str.Split('/');
			for (int j = 0; j < arrStr.Length; j++)
			{
				string tmp = arrStr[j].Trim();
				if (Regex.IsMatch(tmp, "^H: "))
				{
					retHorizontal = tmp.Replace("H: ", "");
				}
				else if (Regex.IsMatch(tmp, "^V: "))
				{
					retVertical = tmp.Replace("V: ", "");
				}
			}
		}
		/// <summary>
		/// ラインの文字列をclsPlotData型変数に格納
		/// </summary>
		/// <param name="line"></param>
		/// <param name="split"></param>
		/// <returns>-</returns>
		private bool getLineDataValue(string line, string split, bool bLog, ref clsPlotData retData,
			ref double retMaxX, ref double retMinX, ref double retMaxY, ref double retMinY)
		{
			// ret starts true and turns false when either column fails to parse. retData and the X
			// range may already have been updated from the first column by then.
			bool ret = true;

			// split is turned into a character array, so each of its characters acts as a
			// separator on its own.
			char[] sp = split.ToCharArray();
			string[] arrVal = line.Split(sp);
			// retData is replaced with a new object, so the instance the caller passed in is not
			// filled.
			retData = new clsPlotData();

			double d = 0;
			if (double.TryParse(arrVal[0], out d))
			{
				retData.d1Col = d;
				// The first parsed X becomes both max and min, and later values widen them. For
				// example, X values 0.02, 0.01 and 0.05 give min 0.01 and max 0.05.
				if (retMaxX == -1)
				{
					retMaxX = d;
				}
				if (retMinX == -1)
				{
					retMinX = d;
				}
				if (retMaxX < d)
				{
					retMaxX = d;
				}
				if (retMinX > d)
				{
					retMinX = d;
				}
			}
			else
			{
				ret = false;
			}

			// arrVal[1] throws IndexOutOfRangeException when the line has no separator. In the
			// loaders, that ends the whole load through their catch.
			if (double.TryParse(arrVal[1], out d))
			{
				retData.d2Col = d;

				bool bOK = true;
				// With bLog true, a zero or negative Y is still stored in d2Col but is left out of
				// the Y range. For example, Y values 5, 0 and 2 give a range of 2 to 5.
				if (bLog && d <= 0)
				{
					bOK = false;
				}
				if (bOK)
				{
					if (retMaxY == -1)
					{
						retMaxY = d;
					}
					if (retMinY == -1)
					{
						retMinY = d;
					}
					if (retMaxY < d)
					{
						retMaxY = d;
					}
					if (retMinY > d)
					{
						retMinY = d;
					}
				}
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// ラインの文字列をLnのAnalysis用の構造体に格納
		/// </summary>
		/// <param name="line"></param>
		/// <param name="split"></param>
		/// <param name="bLog"></param>
		/// <param name="retData"></param>
		/// <param name="retXMaxMin"></param>
		/// <param name="retIMaxMin"></param>
		/// <param name="retLogMaxMin"></param>
		/// <param name="retIQ2MaxMin"></param>
		/// <param name="retLnMaxMin"></param>
		/// <returns></returns>
		private bool getLineLnAnaDataValue(string line, string split, bool bLog, 
			ref stAnalysisData retData,
			ref clsDblRange retXMaxMin, ref clsDblRange retXsqMaxMin, ref clsDblRange retIMaxMin, 
			ref clsDblRange retLogMaxMin, ref clsDblRange retIQ2MaxMin, ref clsDblRange retLnMaxMin)
		{
			bool ret = false;

			// Empty fields are removed afterward, so runs of separators, such as several tabs
			// between columns, still yield three values.
			char[] sp = split.ToCharArray();
			string[] arrVal = line.Split(sp);

			List<string> arrList = new List<string>();
			arrList.AddRange(arrVal);

			// The loop runs backward so that RemoveAt does not shift entries that are still to be
			// checked.
			for (int i = arrList.Count - 1; i >= 0; i--)
			{
				if (arrList[i].Trim().Length == 0)
				{
					arrList.RemoveAt(i);
				}
			}
			arrVal = arrList.ToArray();

			retData = new stAnalysisData();

			double q = 0;
			double I = 0;
			double s = 0;

			// Fewer than three fields, or any unparsable field, returns false before any range is
			// touched.
			if (arrVal.Length < 3)
			{
				return ret;
			}
			if (!double.TryParse(arrVal[0], out q) || !double.TryParse(arrVal[1], out I) || !double.TryParse(arrVal[2], out s))
			{
				return ret;
			}

			// For example, q=0.1, I=200 and s=4 give dFirstSq 0.01 and dIQ2 2. Below, dLogI is
			// about 2.301 and dLnI about 5.298, dIQ2Sigma is 0.04, dLnSigma is 0.02 and dLogSigma
			// is about 0.00869.
			retData.dFirst = q;
			retData.dFirstSq = Math.Pow(retData.dFirst, 2);

			// NaN means the range has no value yet, so the first row sets both ends. Any
			// comparison with NaN is false, which is why this check must come before the < and >
			// tests.
			if (double.IsNaN(retXMaxMin.Max))
			{
				retXMaxMin.Max = q;
			}
			if (double.IsNaN(retXMaxMin.Min))
			{
				retXMaxMin.Min = q;
			}
			if (double.IsNaN(retXsqMaxMin.Max))
			{
				retXsqMaxMin.Max = retData.dFirstSq;
			}
			if (double.IsNaN(retXsqMaxMin.Min))
			{
				retXsqMaxMin.Min = retData.dFirstSq;
			}

			if (retXMaxMin.Max < q)
			{
				retXMaxMin.Max = q;
			}
			if (retXMaxMin.Min > q)
			{
				retXMaxMin.Min = q;
			}

			if (retXsqMaxMin.Max < retData.dFirstSq)
			{
				retXsqMaxMin.Max = retData.dFirstSq;
			}
			if (retXsqMaxMin.Min > retData.dFirstSq)
			{
				retXsqMaxMin.Min = retData.dFirstSq;
			}
			retData.dI = I;
			retData.dIQ2 = retData.dI * retData.dFirstSq;

			if (double.IsNaN(retIMaxMin.Max))
			{
				retIMaxMin.Max = I;
			}
			if (double.IsNaN(retIMaxMin.Min))
			{
				retIMaxMin.Min = I;
			}

			if (retIMaxMin.Max < I)
			{
				retIMaxMin.Max = I;
			}
			if (retIMaxMin.Min > I)
			{
				retIMaxMin.Min = I;
			}

			// Log and ln start as NaN and are set only when the gate below allows it. Rows with I
			// <= 0 keep NaN and leave the log and ln ranges unchanged.
			retData.dLogI = double.NaN;
			retData.dLnI = double.NaN;

			bool bOK = true;
			if (bLog && retData.dI <= 0)
			{
				bOK = false;
			}
			if (bOK)
			{
				retData.dLogI = Math.Log10(retData.dI);
				if (double.IsNaN(retLogMaxMin.Max))
				{
					retLogMaxMin.Max = retData.dLogI;
				}
				if (double.IsNaN(retLogMaxMin.Min))
				{
					retLogMaxMin.Min = retData.dLogI;
				}
				if (retLogMaxMin.Max < retData.dLogI)
				{
					retLogMaxMin.Max = retData.dLogI;
				}
				if (retLogMaxMin.Min > retData.dLogI)
				{
					retLogMaxMin.Min = retData.dLogI;
				}

				retData.dLnI = Math.Log(retData.dI);
				if (double.IsNaN(retLnMaxMin.Max))
				{
					retLnMaxMin.Max = retData.dLnI;
				}
				if (double.IsNaN(retLnMaxMin.Min))
				{
					retLnMaxMin.Min = retData.dLnI;
				}
				if (retLnMaxMin.Max < retData.dLnI)
				{
					retLnMaxMin.Max = retData.dLnI;
				}
				if (retLnMaxMin.Min > retData.dLnI)
				{
					retLnMaxMin.Min = retData.dLnI;
				}
			}

			// The I·q² range takes every accepted row, including those with a non-positive I.
			if (double.IsNaN(retIQ2MaxMin.Max))
			{
				retIQ2MaxMin.Max = retData.dIQ2;
			}
			if (double.IsNaN(retIQ2MaxMin.Min))
			{
				retIQ2MaxMin.Min = retData.dIQ2;
			}

			if (retIQ2MaxMin.Max < retData.dIQ2)
			{
				retIQ2MaxMin.Max = retData.dIQ2;
			}
			if (retIQ2MaxMin.Min > retData.dIQ2)
			{
				retIQ2MaxMin.Min = retData.dIQ2;
			}

			retData.dSigma = s;
			retData.dIQ2Sigma = retData.dSigma * retData.dFirstSq;

			retData.dLogSigma = double.NaN;
			retData.dLnSigma = double.NaN;

			if ( retData.dSigma > 0 && retData.dI > 0 )
			{
				retData.dLogSigma = retData.dSigma / (retData.dI * Math.Log(10));
				retData.dLnSigma = retData.dSigma / retData.dI;
			}

			ret = true;

			return ret;
		}

		/// <summary>
		/// ラインの文字列をstPlotParam型変数に格納
		/// </summary>
		/// <param name="line"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		private bool getLineAbsSubtractDataValue(string line, string split, ref stPlotParam retData)
		{
			bool ret = false;

			char[] sp = split.ToCharArray();
			string[] arrVal = line.Split(sp);

			List<string> arrList = new List<string>();
			arrList.AddRange(arrVal);

			for (int i = arrList.Count - 1; i >= 0; i--)
			{
				if (arrList[i].Trim().Length == 0)
				{
					arrList.RemoveAt(i);
				}
			}
			arrVal = arrList.ToArray();

			// retData is a new stPlotParam. Like the analysis parser, this one needs at least
			// three non-empty, parseable fields.
			retData = new stPlotParam();

			double dX = 0;
			double dY = 0;
			double dSy = 0;

			if (arrVal.Length < 3)
			{
				return ret;
			}
			if (!double.TryParse(arrVal[0], out dX) || !double.TryParse(arrVal[1], out dY) || !double.TryParse(arrVal[2], out dSy))
			{
				return ret;
			}

			retData.dX = dX;
			retData.dXsq = Math.Pow(retData.dX, 2);
			retData.dY = dY;

			// dYlog stays NaN when Y <= 0, and no ranges are tracked here. For example, X 0.2, Y
			// 1000 and σ 3 give dXsq 0.04 and dYlog 3.
			double logY = double.NaN;

			if (retData.dY > 0)
			{
				logY = Math.Log10(retData.dY);
			}

			retData.dYlog = logY;
			retData.dSigmaY = dSy;

			ret = true;

			return ret;
		}

		/// <summary>
		/// 1ライン目を文字列に変換し、日付を取得する
		/// </summary>
		/// <param name="line"></param>
		/// <param name="retDate"></param>
		private void getFirstLineToAxis(string line, ref string retDate)
		{
			string str = line.Trim();
			// Finds the first date-like token anywhere in the trimmed line, ignoring case. The
			// loop body returns on its first pass, so it acts as a single if, and retDate keeps
			// its old value when nothing matches.
			Regex r = new Regex("\\d{1,2}-[A-Z]{3}-\\d{4}", RegexOptions.IgnoreCase);
			Match m = r.Match(str);
			while (m.Success)
			{
				retDate = m.Value;
				return;
			}
		}

		/// <summary>
		/// パラメータラインの文字列を変換し、濃度と倍率を取得する
		/// </summary>
		/// <param name="line"></param>
		/// <param name="retConc"></param>
		/// <param name="retMulti"></param>
		private void getParamToAxis(string line, ref double retConc, ref double retMulti)
		{
			// Both outputs are reset to 0, so a missing Conc or Mult reads as 0.
			retMulti = 0;
			retConc = 0;

			// Double spaces become tabs, so fields separated by two or more spaces split apart
			// while text like "Conc = 1.5" keeps its single spaces.
			string str = line.Replace("  ", "\t");
			char[] sp = "\t".ToCharArray();
			string[] arrStr = str.Split(sp);

			double dVal = 0;

			// f adds 1 for Conc and 2 for Mult, so it reaches 3 once both have been found, and the
			// scan stops early.
			int f = 0;
			for (int i = 0; i < arrStr.Length; i++)
			{
				string tmp = arrStr[i].Trim();
				if (Regex.IsMatch(tmp, "^Conc = "))
				{
					tmp = tmp.Replace("Conc = ", "");
					double.TryParse(tmp, out dVal);
					retConc = dVal;
					f++;
				}
				else if (Regex.IsMatch(tmp, "^Mult = "))
				{
					tmp = tmp.Replace("Mult = ", "");
					double.TryParse(tmp, out dVal);
					retMulti = dVal;
					f += 2;
				}
				if (f >= 3)
				{
					break;
				}
			}
		}
		/// <summary>
		/// 行の文字列を変換し、ファイル名を返す
		/// </summary>
		/// <param name="line"></param>
		/// <param name="retFile"></param>
		private void getFileNameToAxis(string line, ref string retFile)
		{
			string str = line.Trim();
			retFile = "";
			// Removes every run of five or more dashes after trimming. For example, "-----
			// sample.dat -----" becomes " sample.dat " with its inner spaces kept.
			Regex r = new Regex("-{5,}", RegexOptions.IgnoreCase);
			retFile = r.Replace(str, "");
		}
		#endregion
		#region private
		#endregion
	}
}
