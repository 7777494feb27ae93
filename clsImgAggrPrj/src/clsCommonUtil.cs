/*
 * Static helpers shared by the suite's programs: file and folder checks, listings and text reads,
 * number rounding and formatting, axis scaling, message boxes and process control. File helpers
 * such as deleteFile and getFileList clear the static ERR_MSG, set it on failure, copy it into a
 * retErr ref parameter and return false instead of throwing. getErrMsg reads it later, so the text
 * lasts only until another helper overwrites it. The number formatters split a value into mantissa
 * and power of ten through getDecimalPlaceToValue, getRoundNumeric and getNumericDigitPower, and
 * the axis helpers pass results through correctErrorValue to drop floating-point noise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;

namespace clsImgAggrPrj
{
    public static class clsCommonUtil
    {
        /// <summary>
        /// Static, so all callers and threads share one message; a helper that writes it replaces
        /// whatever an earlier call left.
        /// </summary>
        static string ERR_MSG = "";

        /// <summary>
        /// Returns the text left by the last helper that wrote ERR_MSG. It is the only way to get
        /// the reason from createFile and getFileListFullPath, which have no retErr parameter.
        /// </summary>
        public static string getErrMsg()
        {
            return ERR_MSG;
        }

        /// <summary>
        /// src is encoded with Encoding.ASCII, Encoding.Convert turns those bytes into destEnc
        /// bytes, and destEnc decodes them back, so the result holds what the ASCII bytes carried.
        /// </summary>
        public static string convEncoding(string src, Encoding destEnc)
        {
            Encoding srcEnc;

            srcEnc = Encoding.ASCII;

            byte[] srcBuffer = Encoding.ASCII.GetBytes(src);

            byte[] destBuffer = Encoding.Convert(srcEnc, destEnc, srcBuffer);

            string destStr = destEnc.GetString(destBuffer);

            return destStr;
        }

        /// <summary>
        /// Left-pads by putting disit copies of padding in front of target and keeping the last
        /// disit characters. "7" with ("0", 3) gives "007", and a longer target is cut to its tail:
        /// "12345" with 3 gives "00012345" and then "345". disit 0 gives an empty string.
        /// </summary>
        public static string getDisitNumPadding(this string target, string padding, int disit)
        {
            string ret = "";
            for (int i = 0; i < disit; i++)
            {
                ret = ret + padding;
            }
            ret = ret + target;
            ret = ret.Substring(ret.Length - disit, disit);

            return ret;
        }

        /// <summary>
        /// getDisitNumPadding("0", "0", n) yields n zeros, so 3 gives the format "0.000". 0 gives
        /// "0", which makes ToString round to a whole number.
        /// </summary>
        public static string getFormatStrDecimalValue(int iDecPlace)
        {
            string ret = "0";

            string strDec = getDisitNumPadding("0", "0", iDecPlace);
            if (strDec.Length > 0)
            {
                ret = ret + "." + strDec;
            }
            
            return ret;
        }

        /// <summary>
        /// Collects each character the regex flags into err_char, separated by spaces, and any
        /// match makes the result false. The set is '=', whitespace and \ / : * ? " &lt; &gt; |.
        /// The whole string is checked, so a full path containing '\' or ':' fails as well; "a
        /// b?.txt" reports "[space ?]".
        /// </summary>
        public static bool chkSaveFile(string file, ref string retErr)
        {
            bool ret = true;

            ERR_MSG = "";

            string err_char = "";
            Regex r = new Regex("[=\\s\\\\/:\\*\\?\\\"<>\\|]", RegexOptions.IgnoreCase);

            for (Match match = r.Match(file); match.Success; match = match.NextMatch())
            {
                ret = false;
                if (err_char.Length > 0)
                {
                    err_char = err_char + " ";
                }
                string str = match.Value;
                // Only a plain space gets a name; a tab or line break is put into the message as
                // the character itself.
                if (str.Equals(" "))
                {
                    str = "space";
                }
                err_char = err_char + str;
            }

            if (err_char.Length > 0)
            {
                ERR_MSG = "It is contains characters which must not be used. [" + err_char + "]";
            }

            // retErr is written on success too, with the empty text set at the start.
            retErr = ERR_MSG;
            return ret;
        }

        /// <summary>
        /// kind selects the buttons: 0 OK, 1 OKCancel, 2 RetryCancel, 3 YesNo, 4 YesNoCancel, 5 YesNo
        /// with No as the default button. 3 to 5 use the Question icon, and any other value falls
        /// back to OK with Warning.
        /// </summary>
        public static DialogResult showMsg(string sMessage, int kind = 0)
        {
            MessageBoxDefaultButton msgDefault = MessageBoxDefaultButton.Button1;
            MessageBoxButtons msgButton = MessageBoxButtons.OK;
            MessageBoxIcon msgIcon = MessageBoxIcon.Warning;

            if (kind == 0)
            {
                msgButton = MessageBoxButtons.OK;
            }
            else if (kind == 1)
            {
                msgButton = MessageBoxButtons.OKCancel;
            }
            else if (kind == 2)
            {
                msgButton = MessageBoxButtons.RetryCancel;
            }
            else if (kind == 3)
            {
                msgButton = MessageBoxButtons.YesNo;
                msgIcon = MessageBoxIcon.Question;
            }
            else if (kind == 4)
            {
                msgButton = MessageBoxButtons.YesNoCancel;
                msgIcon = MessageBoxIcon.Question;
            }
            else if (kind == 5)
            {
                msgButton = MessageBoxButtons.YesNo;
                msgIcon = MessageBoxIcon.Question;
                msgDefault = MessageBoxDefaultButton.Button2;
            }

            return MessageBox.Show(sMessage, "", msgButton, msgIcon, msgDefault);
        }

        /// <summary>
        /// The message kinds the programs pass as enums (emMsgType, emMessageBoxButton, MSG_TYPE,
        /// clsConst.emMsgFlg, Utility.eMsgBox ...) hold the kind number of showMsg(string, int) as
        /// their value. MessageBoxIcon values show OK with Warning, as kind 0.
        /// </summary>
        public static DialogResult showMsg(string sMessage, Enum emType)
        {
            // Convert.ToInt32 reads the enum's numeric value, so MSG_TYPE.YESNO becomes kind 3 and
            // MSG_TYPE.ERR becomes kind 0.
            return showMsg(sMessage, Convert.ToInt32(emType));
        }

        /// <summary>
        /// Shows the given buttons; any choice beyond OK alone gets the Question icon.
        /// </summary>
        public static DialogResult showMsg(string sMessage, MessageBoxButtons emButton)
        {
            return MessageBox.Show(sMessage, "", emButton, emButton == MessageBoxButtons.OK ? MessageBoxIcon.Warning : MessageBoxIcon.Question);
        }

        /// <summary>
        /// Message kinds nested in clsCommonUtil, valued as the kind numbers of showMsg.
        /// </summary>
        public enum MSG_TYPE { ERR = 0, YESNO = 3 }
        /// <summary>
        /// Critical here and None below are both 0, so through showMsg(string, Enum) they show OK
        /// with the Warning icon.
        /// </summary>
        public enum enumMsgStyle { Critical = 0 }
        public enum emStatusBar { None = 0 }

        /// <summary>
        /// File.Exists also returns false for a null, empty or malformed path and for one the
        /// caller may not read, so those are reported as missing too. On success ERR_MSG is left
        /// empty.
        /// </summary>
        public static bool chkFileExists(string file)
        {

            ERR_MSG = "";
            if (!System.IO.File.Exists(file))
            {
                ERR_MSG = "Error: File does not exist.\r\n" + "[" + file + "]";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like chkFileExists but with Directory.Exists, so a path to a file counts as a
        /// missing folder. The message puts the path on an indented second line.
        /// </summary>
        public static bool chkDirExists(string path)
        {
            ERR_MSG = "";

            if (!Directory.Exists(path))
            {
                ERR_MSG = "Error: Directory does not exist.\r\n";
                ERR_MSG += "   [" + path + "]";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A missing file is an error here, not a no-op, and chkFileExists's message is replaced
        /// with this method's own wording. An exception from File.Delete, such as for a locked file
        /// or missing access rights, becomes retErr.
        /// </summary>
        public static bool deleteFile(string file, ref string retErr)
        {
            bool ret = true;

            try
            {
                // ファイルの存在チェック
                if (!chkFileExists(file))
                {
                    ERR_MSG = "Error: Specified file does not exist.\r\n";
                    ERR_MSG += "   [" + file + "]";
                    ret = false;
                }
                else
                {
                    // ファイル削除
                    System.IO.File.Delete(file);
                }
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
                ret = false;
            }
            retErr = ret ? "" : ERR_MSG;
            return ret;
        }

        /// <summary>
        /// Creates an empty file only when none exists, and closes the stream at once so the file
        /// is not held open. There is no retErr, so the reason for a false result is read through
        /// getErrMsg.
        /// </summary>
        public static bool createFile(string path)
        {
            bool ret = false;
            try
            {
                // 存在チェック
                if (chkFileExists(path))
                {
                    ERR_MSG = "Error: Specified file already exists.\r\n";
                    ERR_MSG += "   [" + path + "]";
                    ret = false;
                }
                else
                {
                    using (FileStream fs = System.IO.File.Create(path))
                    {
                        fs.Close();
                        ret = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// An existing folder counts as failure here, although Directory.CreateDirectory would
        /// accept it. Missing parent folders along the path are created by that call.
        /// </summary>
        public static bool createDirectory(string path, ref string retErr)
        {
            bool ret = true;

            DirectoryInfo di = null;

            try
            {
                // ディレクトリの存在チェック
                if (chkDirExists(path))
                {
                    ERR_MSG = "Error: Specified folder already exists.\r\n";
                    ERR_MSG += "   [" + path + "]";
                    ret = false;

                }
                else
                {
                    // ディレクトリ作成
                    di = System.IO.Directory.CreateDirectory(path);
                }
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
                ret = false;
            }
            finally
            {
                if (di != null)
                {
                    di = null;
                }
            }
            // retErr is chosen by ret because, after a successful creation, ERR_MSG still holds
            // the "does not exist" text that chkDirExists wrote.
            retErr = ret ? "" : ERR_MSG;
            return ret;
        }

        public static string getFileName(string path)
        {
            return System.IO.Path.GetFileName(path); 
        }

        public static string getDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        public static string getFileNameWithoutExtension(string file)
        {
            return System.IO.Path.GetFileNameWithoutExtension(file); 
        }

        /// <summary>
        /// Rebuilds the path as folder plus name without extension, so C:\a\b.txt gives C:\a\b. For
        /// a bare name the folder part is empty and chkPathEnd adds nothing, so b.txt gives b.
        /// </summary>
        public static string getFilePathWithoutExtension(string filePath)
        {
            string filePathNoExt = getDirectoryName(filePath);
            string fileNameNoExt = getFileName(filePath);

            fileNameNoExt = getFileNameWithoutExtension(fileNameNoExt);

            filePathNoExt = chkPathEnd(filePathNoExt);
            string ret = filePathNoExt + fileNameNoExt;
            
            return ret;
        }

        /// <summary>
        /// FileInfo.Extension keeps the dot, e.g. ".txt", and is empty when the name has none.
        /// </summary>
        public static string getFileExtension(string file)
        {
            string fileExt = "";

            FileInfo fInfo = new FileInfo(file);
            fileExt = fInfo.Extension;
            fInfo = null;
            return fileExt;
        }

        /// <summary>
        /// Counts below 2 take the singular: 0 gives "0 file", 1 gives "1 file" and 2 gives "2
        /// files".
        /// </summary>
        public static string getFileNumStr(int fileNum)
        {
            string fileNumber = fileNum.ToString();

            if (fileNum < 2)
            {
                fileNumber = fileNumber + " file";
            }
            else
            {
                fileNumber = fileNumber + " files";
            }

            return fileNumber;
        }

        /// <summary>
        /// Lines come back in file order, empty ones included. If reading fails part way, retLines
        /// still gets the lines read so far while the result is false.
        /// </summary>
        public static bool getFileContents(string file, ref string[] retLines, ref string retErr)
        {
            bool ret = false;

            ERR_MSG = "";
            List<string> retArr = new List<string>();

            StreamReader sr = null;
            string line;

            try
            {
                // This StreamReader constructor still detects a byte order mark, so a UTF-8 or
                // UTF-16 file that has one is read in that encoding rather than Shift_JIS.
                sr = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));

                // ファイルを一行ごと読み込む
                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    retArr.Add(line);
                }
               
                ret = true;

            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
            }

            retLines = retArr.ToArray();
            retErr = ERR_MSG;
            return ret;
        }

        /// <summary>
        /// Reads the whole file as bytes. On failure retArr is left as it was and sErrMsg holds the reason.
        /// </summary>
        public static bool GetFileContentsToByte(string sFile, ref byte[] retArr, ref string sErrMsg)
        {
            try
            {
                retArr = File.ReadAllBytes(sFile);
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// True for a usable number: neither NaN nor infinite.
        /// </summary>
        public static bool checkDoubleValueEnable(double dValue)
        {
            return !(double.IsNaN(dValue) || double.IsInfinity(dValue));
        }

        /// <summary>
        /// Adds a backslash unless the path already ends in one. An empty path stays empty, so
        /// chkPathEnd(folder) + name gives the bare name when there is no folder. A path ending in
        /// '/' still gets a backslash.
        /// </summary>
        public static string chkPathEnd(string path)
        {
            if (path.Length > 0)
            {
                if (path.Substring(path.Length - 1, 1) != "\\")
                {
                    path = path + "\\";
                }
            }
            return path;
        }

        /// <summary>
        /// Returns bare file names (full paths with bFullPath) in natural order. Each extension
        /// becomes the pattern "*"+ext+"?"; a file that matches more than one pattern is listed
        /// once per match.
        /// </summary>
        public static bool getFileList(string path, string[] arr_Extensions, bool bFullPath,
                                  ref List<string> retList, ref string retErr)
        {
            // retList is emptied before the try, so after a failure the caller's list is empty
            // rather than holding an older listing.
            retList.Clear();
            ERR_MSG = "";
            bool ret = false;

            List<string> fileList = new List<string>();

            try
            {
                // An empty extension array lists nothing and still returns true.
                for (int i = 0; i < arr_Extensions.Length; i++)
                {
                    // fileに絞込む
                    string pattern = "*" + arr_Extensions[i] + "?";
                    // In a GetFiles pattern '?' matches zero or one character, so ".tif" gives
                    // "*.tif?" and finds both .tif and .tiff. A missing folder makes GetFiles
                    // throw into the catch.
                    string[] arrFiles = System.IO.Directory.GetFiles(path, pattern);

                    // 得られたファイル名に [path]を付けない ( pathは削除する ) 
                    for (int n = 0; n < arrFiles.Length && !bFullPath; n++)
                    {
                        arrFiles[n] = Path.GetFileName(arrFiles[n]);
                    }

                    // 抽出したファイルを fileListに加える
                    fileList.AddRange(arrFiles.ToArray());
                }

                // ソート [***.1 ...  ***.N, ***.1a .... *** .Na]
                string[] fileArr = fileList.ToArray();
                
                // Natural order puts "img2" before "img10". With full paths the common folder
                // prefix compares equal, so the names decide.
                Array.Sort(fileArr, new LogicalStringComparer());

                // A new list is assigned to the ref parameter. The caller's variable then points
                // at it, while the list object passed in stays cleared.
                retList = new List<string>(fileArr);

                ret = true;
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            retErr = ERR_MSG;
            return ret;
        }

        /// <summary>
        /// ToArray hands a copy to the array overload, so arrList keeps its order and only retList
        /// comes back sorted.
        /// </summary>
        public static bool sortList(List<string> arrList, ref List<string> retList, ref string retErr)
        {
            bool ret = sortList(arrList.ToArray(), ref retList, ref retErr);

            return ret;
        }

        /// <summary>
        /// Array.Sort works in place, so the caller's array is reordered as well as copied into
        /// retList.
        /// </summary>
        public static bool sortList(string[] arrList, ref List<string> retList, ref string retErr)
        {
            bool ret = true;

            // retList must already exist, because it is cleared and filled rather than replaced.
            // retErr is emptied first so that success reports no text.
            retList.Clear();
            retErr = "";
            try
            {
                // ソート [***.1 ...  ***.N, ***.1a .... *** .Na]
                Array.Sort(arrList, new LogicalStringComparer());

                retList.AddRange(arrList);
                ret = true;
            }
            catch (System.Exception ex)
            {
                retErr = ex.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Joins path and file by plain concatenation, so path needs its trailing separator (see
        /// chkPathEnd). The error text is discarded, so a failed read looks the same as a file with
        /// no non-blank lines: an empty list.
        /// </summary>
        public static List<string> getListStrToFile(string path, string file)
        {
            string sErr = "";
            return getListStrToFile(path + file, ref sErr);
            
        }

        /// <summary>
        /// Reads the whole file as Shift_JIS and splits on CRLF, CR or LF. Each piece is trimmed
        /// and pieces left empty are dropped, so "  a \r\n\r\nb" gives ["a", "b"].
        /// </summary>
        public static List<string> getListStrToFile(string file, ref string retErr)
        {
            List<string> retList = new List<string>();
            ERR_MSG = "";

            retList.Clear();

            // ファイルを一行ずつ読み込む
            StreamReader sr = null;

            string[] sep = { "\r\n", "\r", "\n" };

            string strLine = "";
            try
            {
            
                sr = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis"));

                strLine = sr.ReadToEnd();
                string[] strSplitLine = strLine.Split(sep, StringSplitOptions.None);

                foreach (string s in strSplitLine)
                {
                    string strData = s.Trim();
                    if (strData.Length > 0)
                    {
                        retList.Add(strData);
                    }
                }
                
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
                // Clearing here means a failure returns no lines at all, whatever was collected
                // before the exception.
                retList.Clear();
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
            }


            retErr = ERR_MSG;
            return retList;
        }

        /// <summary>
        /// Same listing as getFileList with bFullPath set, but without retErr: on false the reason
        /// stays in ERR_MSG for getErrMsg. On success retList is replaced by a new list instead of
        /// filling the cleared one.
        /// </summary>
        public static bool getFileListFullPath(string path, string[] arr_Extensions,
                                       ref List<string> retList)
        {
            retList.Clear();
            ERR_MSG = "";
            bool ret = false;

            List<string> uptFileList = new List<string>();

            try
            {
                for (int i = 0; i < arr_Extensions.Length; i++)
                {
                    // fileに絞込む
                    string pattern = "*" + arr_Extensions[i] + "?";
                    string[] arrFiles = System.IO.Directory.GetFiles(path, pattern);

                    // 抽出したファイルを fileListに加える
                    uptFileList.AddRange(arrFiles.ToArray());
                }

                // ソート [***.1 ...  ***.N, ***.1a .... *** .Na]
                string[] arrList = uptFileList.ToArray();
                Array.Sort(arrList, new LogicalStringComparer());

                retList = new List<string>(arrList);

                ret = true;
            }
            catch (System.Exception ex)
            {
                ERR_MSG = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// day and time are DateTime format strings such as "yyyy/MM/dd" and "HH:mm:ss". The date
        /// comes from DateTime.Today and the time from DateTime.Now, so time fields given to getDay
        /// show midnight.
        /// </summary>
        public static string getDate(string day, string time)
        {
            return getDay(day) + " " + getTime(time);
        }

        public static string getDay(string day)
        {
            DateTime dt = DateTime.Today;

            return dt.ToString(day);
        }

        public static string getTime(string time)
        {
            DateTime dt = DateTime.Now;

            return dt.ToString(time);
        }

        /// <summary>
        /// GetTotalMemory(false) gives the bytes the managed heap is thought to hold, without
        /// forcing a collection. "#,0" groups thousands with the current culture's separator.
        /// </summary>
        public static string getMemoryInfo()
        {
            return string.Format("{0:#,0}", System.GC.GetTotalMemory(false));
        }

        /// <summary>
        /// With log set, zero is replaced by 1e-15 so that it maps to -15 instead of negative
        /// infinity, and a negative value gives NaN from Log10. Without log the value passes
        /// through.
        /// </summary>
        public static double getLogValue(double value, bool log)
        {
            double tmp = value;

            if (log)
            {
                if (tmp == 0.0) tmp = 1.0e-15;
                tmp = Math.Log10(tmp);
            }
            return tmp;
        }

        /// <summary>
        /// Scales by 10^iDecPlace, rounds to a whole number and scales back. (2.345, 2, 1) ceils to
        /// 235 and gives 2.35, and (2.349, 2, 2) floors to 234 and gives 2.34. iRound values other
        /// than 0, 1 and 2 skip the rounding step.
        /// </summary>
        public static double getRoundNumeric(double dNum, int iDecPlace, int iRound = 0)
        {
            double retNum = dNum;

            // Negative places round to tens and beyond: (1234, -1) scales to 123.4, rounds to 123
            // and returns 1230.
            double iPower = Math.Pow(10, iDecPlace);
            retNum = retNum * iPower;

            // Math.Round without a mode rounds exact halves to the even neighbour, so 0.125 at two
            // places scales to 12.5 and returns 0.12.
            if (iRound == 0)
            {
                // 四捨五入
                retNum = Math.Round(retNum);
            }
            else if (iRound == 1)
            {
                // 切り上げ
                retNum = Math.Ceiling(retNum);
            }
            else if (iRound == 2)
            {
                // 切り捨て
                retNum = Math.Floor(retNum);
            }

            retNum = retNum / iPower;

            return retNum;
        }

        /// <summary>
        /// Returns floor(log10|v|), the power of ten of the leading digit: 1234 gives 3, 7 gives 0
        /// and 0.05 gives -2. Zero makes Log10 return negative infinity, whose cast to int has no
        /// specified value. getStrNumericDecimalPower and getNumericFactorialNotation handle zero
        /// before calling it.
        /// </summary>
        public static int getDecimalPlaceToValue(double dValue)
        {
            // 値から指数を求める
            int iPow = 0;

            double dPow = Math.Floor(Math.Log10(Math.Abs(dValue)));
            iPow = (int)dPow;

            return iPow;
        }

        /// <summary>
        /// 指定された値を指定された有効桁数にて仮数部と指数部に分割
        /// し、仮数部、指数部で表示する文字列を作成する 
        /// </summary>
        /// <param name="dNum"></param>
        /// <param name="iDecPlace"></param>
        /// <param name="retDecimal"></param>
        /// <param name="retPowDigit"></param>
        public static void getNumericDigitPower(double dNum, int iDecPlace, ref double retDecimal, ref int retPowDigit)
        {
            retDecimal = 0;
            retPowDigit = 0;

            // 元値の小数点の有効桁数を計算
            double dPow = getDecimalPlaceToValue(dNum);

	        // For dPow 0 the division would be by 1, so all three branches return dNum / 10^dPow
	        // rounded to iDecPlace places. 12345 at 2 places gives 1.23 and power 4, and 0.00456
	        // gives 4.56 and -3. Rounding can lift the mantissa to 10: 9.999 gives 10 with power
	        // 0.
	        if(dPow == 0)
            {
                // 元値の有効数字数が 1桁以下の場合
                retPowDigit = (int)dPow;
                retDecimal = getRoundNumeric(dNum, iDecPlace,0);
            }
            else if(dPow > 0)
            {
                // 元値の有効数字数が 1桁以上の場合
                retPowDigit = (int)dPow;

                // 仮数部 = 対象値 / 10 ^ (有効数字桁数 -1)
                double dMantissa = dNum / Math.Pow(10, dPow);

                // 仮説部の丸め桁数Indexで丸め
                retDecimal = getRoundNumeric(dMantissa, iDecPlace,0);
            }
            else if(dPow < 0)
            {
                // 元値の有効数字数が 1桁以下の場合

                retPowDigit = (int)dPow;

                // 仮数部 = 対象値 / 10 ^ (有効数字桁数 -1)
                double dMantissa = dNum / Math.Pow(10, dPow);
                // 仮説部の丸め桁数Indexで丸め
                retDecimal = getRoundNumeric(dMantissa, iDecPlace, 0);
            }
        }

        /// <summary>
        /// 小数点以下の不要な桁を削除して 
        /// </summary>
        /// <param name="sDecimal"></param>
        /// <returns></returns>
        private static string getStrNumericDecFormatZero(string sDecimal)
        {
            // Trims trailing zeros after the point but keeps the first decimal digit: "1.2300"
            // gives "1.23" and "4.000" gives "4.0". Text without a '.' is returned unchanged,
            // including text formatted with a comma as decimal separator, and so is text ending at
            // the point.
            string retStr = sDecimal;
            
            //小数点位置
            int iPosPoint = sDecimal.IndexOf(".");
            //小数の最終位置
            int iLength = sDecimal.Length;

            //最終桁が0で満たされているか
            if(iPosPoint >= 0 && iPosPoint < iLength - 1)
            {

                int iZeroCount = iLength;

                // The loop stops above iPosPoint + 1, which is why one digit after the point
                // survives.
                for(int i = iLength - 1; i > iPosPoint + 1; i--)
                {
                    string s = sDecimal.Substring(i, 1);
                    if(!s.Equals("0"))
                    {
                        break;
                    }
                    iZeroCount = i;
                }

                // iZeroCount still equal to iLength means the last digit was not 0, so the text is
                // kept as it is.
                if(iZeroCount != iLength)
                {
                    //最終桁に値があった場合は 0で満たされている桁
                    //を削除して、strDecimalを更新
                    retStr = sDecimal.Substring(0, iZeroCount);
                }
            }
            
            return retStr;
        }

        /// <summary>
        /// 実数値を指定された書式(sFormat)による文字列として戻す
        /// </summary>
        public static string getStrNumericDouble(double dValue, string sNullStr, string sFormat="")
        {
            // NaN yields sNullStr. Finite values and infinities go to ToString with the current
            // culture, and an empty sFormat uses the default format.
            string retStr = sNullStr;
            if(!double.IsNaN(dValue))
            {
                if(sFormat.Length > 0)
                {
                    retStr = dValue.ToString(sFormat);
                }
                else
                {
                    retStr = dValue.ToString();
                }
            }
            return retStr;
        }

        /// <summary>
        /// 数値情報を文字列に変換する   
        /// </summary>
        /// <param name="dNum"> 数値 </param>
        /// <param name="iDecPlace"> 小数点以下丸め桁数 </param>
        /// <param name="bPower"> true = 最後にべき乗数を付け数値を整形する / false = べき乗数を付けない </param>
        /// <returns>   数値整形結果文字列 </returns>
        public static string getStrNumericDecimalPower(double dNum, int iDecPlace, bool bPower)
        {
            string ret = "";

            // Zero prints with at most two decimals: iDecPlace 3 gives "0.00", 1 gives "0.0", and
            // 0 or less gives "0" through the empty format.
            if (dNum == 0)
            {
                int iDec = 2;
                if (iDec > iDecPlace)
                {
                    iDec = iDecPlace;
                }
                ret = dNum.ToString(getFormatToString(iDec));
                return ret;
            }

            double dInt = Math.Truncate(dNum);
            // dNum % 1 carries the sign of dNum, so -2.5 gives -0.5. Any non-zero remainder sends
            // the value down the mantissa path below.
            double dMod = dNum % 1;

            double dOut_Num = 0;     // 仮数部

            int iOut_XPow = 0;       // 指数部

            // Whole numbers print plainly unless bPower is set. 1200 gives "1200", or with bPower
            // and 2 places "1.2 *10^3", because "1.20" loses its trailing zero.
            if (dMod == 0)
            {
                if (bPower)
                {
                    getNumericDigitPower(dNum, iDecPlace, ref dOut_Num, ref iOut_XPow);
                    string sDec = dOut_Num.ToString( getFormatStrDecimalValue(iDecPlace) );
                    sDec = getStrNumericDecFormatZero(sDec);

                    string sPow = "";
                    if (iOut_XPow != 0)
                    {
                        sPow = " *10^" + iOut_XPow.ToString();
                    }

                    ret = sDec + sPow;
                }
                else
                {
                    ret = ((int)dInt).ToString() ;
                }
            }
            else
            {
                // Values with a fraction go through the mantissa whatever bPower says. At 2 places
                // 12.5 gives "1.25 *10^1", 0.5 gives "5.0 *10^-1", and 3.25 stays "3.25" because
                // its power is 0.
                getNumericDigitPower(dNum, iDecPlace, ref dOut_Num, ref iOut_XPow);

                string sDec = "";
                string sPow = "";

                double dMod_Num = dOut_Num % 1;
                if (dMod_Num == 0)
                {
                    sDec = dOut_Num.ToString( getFormatStrDecimalValue(iDecPlace) );
                }
                else
                {
                    sDec = dOut_Num.ToString( getFormatStrDecimalValue(iDecPlace) );
                }

                sDec = getStrNumericDecFormatZero(sDec);

                if(iOut_XPow != 0)
                {
                    sPow = " *10^" + iOut_XPow.ToString();
                }

                ret = sDec + sPow;
            }

            return ret;
        }

        /// <summary>
        /// Like getStrNumericDecimalPower, but keeps the fixed decimals and writes "*10^" without a
        /// space. 12345 at 2 places gives "1.23*10^4" with bPower and "12345.00" without it.
        /// Magnitudes below 1 get the power regardless of bPower, e.g. 0.0456 gives "4.56*10^-2",
        /// and values from 1 to below 10 print plainly.
        /// </summary>
        public static string getNumericFactorialNotation(double dNum, int iDecPlace, bool bPower=false)
        {
            string ret = "";

            double dIntPlace = 0;
            double dMantissa = 0;

            // Zero skips the logarithm, which would be negative infinity, and prints with
            // iDecPlace decimals, e.g. "0.00".
            if (dNum == 0)
            {
                ret = dNum.ToString( getFormatToString(iDecPlace) );
                return ret;
            }

            dIntPlace = getDecimalPlaceToValue(dNum);

            // dMantissa lies between 1 and 10 in magnitude, e.g. 1.2345 for 12345. It is printed
            // only together with a power of ten.
            dMantissa = dNum * Math.Pow(10, -1 * dIntPlace);

            //小数桁が0場合
            if (dIntPlace == 0)
            {
                double d = getRoundNumeric(dNum, iDecPlace, 0);
                ret = d.ToString( getFormatToString(iDecPlace) );
            }
            else if (dIntPlace < 0) 
            {
                //小数桁が1桁以下
                double d = getRoundNumeric(dMantissa, iDecPlace, 0);
                ret = d.ToString( getFormatToString(iDecPlace) ) ;

                // doubleで出力されているので，
                //一度 intに変換して文字列に変更する
                ret = ret + "*10^" + ((int)dIntPlace).ToString();
            }
            else if(dIntPlace > 0)
            {
                //小数桁が1桁以上
                if(bPower)
                {
                    //整形数 (仮数部 * 10^小数桁)
                    double d = getRoundNumeric(dMantissa, iDecPlace, 0);
                    ret = d.ToString( getFormatToString(iDecPlace) ) ;
                    ret = ret + "*10^" + ((int)dIntPlace).ToString();
                }
                else
                {
                    //整数部
                    double d = dNum;
                    d = getRoundNumeric(dNum, iDecPlace, 0);
                    ret = d.ToString( getFormatToString(iDecPlace) ) ;
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Gives the same pattern as getFormatStrDecimalValue for positive counts ("0.000" for 3).
        /// For 0 or less it returns an empty format, which ToString treats as general, so 1.5
        /// prints "1.5" and not "2" as with "0".
        /// </summary>
        public static string getFormatToString(int iDecPlace)
        {
            string ret = "";

            if (iDecPlace > 0)
            {
                ret = "0.";

                for(int i = 0; i < iDecPlace; i++)
                {
                    ret = ret + "0";
                }
            }

            return ret;
        }

        /// <summary>
        /// Multiplies by 10 (1 nm is 10 Å), so 2.5 gives 25; convAToNm divides by 10 to go back.
        /// </summary>
        public static double convNmToA(double dA)
        {
            double res = dA * 10;

            return res;
        }

        public static double convAToNm(double dNm)
        {
            double res = dNm / 10;

            return res;
        }

        /// <summary>
        /// Divides by 2π, the inverse of convQToS, so 6.2832 gives about 1.
        /// </summary>
        public static double convSToQ(double dQ)
        {
            double res = dQ / (2 * Math.PI);

            return res;
        }

        public static double convQToS(double dS)
        {
            double res = (2 * Math.PI) * dS ;

            return res;
        }

        /// <summary>
        /// Checks an entered file (bFile) or folder path. Returns 0 when it exists as that kind,
        /// else the emFileDirErrCode flags: Blank|NotExist for an empty entry, Invalid|NotExist for a
        /// path where nothing exists, Invalid|NotFileOrPath for a path of the other kind.
        /// </summary>
        public static int CheckFileDirEntry(string sEntry, bool bFile)
        {
            // Whitespace-only entries count as blank. A non-blank entry is not trimmed for the
            // existence checks below.
            if (sEntry == null || sEntry.Trim().Length == 0)
            {
                return (int)(emFileDirErrCode.Blank | emFileDirErrCode.NotExist);
            }
            // File.Exists is false for a folder, so once something exists at the path bIsFile
            // alone tells the two kinds apart.
            bool bIsFile = File.Exists(sEntry);
            if (!bIsFile && !Directory.Exists(sEntry))
            {
                return (int)(emFileDirErrCode.Invalid | emFileDirErrCode.NotExist);
            }
            if (bIsFile != bFile)
            {
                return (int)(emFileDirErrCode.Invalid | emFileDirErrCode.NotFileOrPath);
            }
            return 0;
        }

        /// <summary>
        /// True when the result of CheckFileDirEntry holds the given error.
        /// </summary>
        public static bool GetFileDirError(int iErrCode, emFileDirErrCode emErr)
        {
            // Any flag in emErr that is also set in iErrCode makes this true, so a result of
            // Invalid|NotExist answers true for NotExist alone. A result of 0 answers false for
            // every flag.
            return (iErrCode & (int)emErr) != 0;
        }

        /// <summary>
        /// True while a minimum (bMin) or maximum search still holds its start value
        /// (double.MaxValue / double.MinValue), that is when no value was found.
        /// </summary>
        public static bool checkDoubleValueMaxMin(double dValue, bool bMin)
        {
            // Infinity in the matching direction also counts as an untouched start value
            // (+infinity for bMin, -infinity otherwise), and NaN gives false both ways.
            return bMin ? dValue >= double.MaxValue : dValue <= double.MinValue;
        }

        /// <summary>
        /// True when an existing file or folder is entered.
        /// </summary>
        public static bool checkEntryPath(string sPath, ref string retErr)
        {
            // retErr is built here because chkFileExists and chkDirExists each leave only their
            // own message in ERR_MSG. When both fail, the folder message from the later call is
            // the one left there.
            retErr = "";
            if (!chkFileExists(sPath) && !chkDirExists(sPath))
            {
                retErr = "Error: Specified path does not exist.\r\n   [" + sPath + "]";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the file's extension with sExt, given with or without its dot, ignoring case.
        /// </summary>
        public static bool checkFileExtension(string sFile, string sExt)
        {
            // An empty sExt becomes "." and matches no file, because Path.GetExtension gives ""
            // for a name without an extension.
            if (!sExt.StartsWith("."))
            {
                sExt = "." + sExt;
            }
            return string.Equals(Path.GetExtension(sFile), sExt, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Puts the pair in order, so that dMax is not below dMin.
        /// </summary>
        public static void checkMaxMin(ref double dMax, ref double dMin)
        {
            // A NaN in either value leaves both as they are, since the comparison is then false.
            if (dMax < dMin)
            {
                double dTmp = dMax;
                dMax = dMin;
                dMin = dTmp;
            }
        }

        /// <summary>
        /// Drops the floating-point error of a computed value by keeping 15 significant digits,
        /// e.g. 0.1 * 3 gives 0.3. NaN and infinities are returned as they are.
        /// </summary>
        public static double correctErrorValue(double dValue)
        {
            if (!checkDoubleValueEnable(dValue))
            {
                return dValue;
            }
            // G15 keeps 15 significant digits, fewer than the 17 a double can need, so
            // 0.30000000000000004 prints as "0.3" and parses back to 0.3. The invariant culture
            // keeps this round trip independent of the decimal separator.
            return double.Parse(dValue.ToString("G15", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Without bRecursive, Directory.Delete throws for a folder that still holds files or
        /// folders, and that message comes back in retErr. ERR_MSG is written here only by
        /// chkDirExists.
        /// </summary>
        public static bool deleteDirectory(string sPath, bool bRecursive, ref string retErr)
        {
            retErr = "";
            try
            {
                if (!chkDirExists(sPath))
                {
                    retErr = "Error: Specified folder does not exist.\r\n   [" + sPath + "]";
                    return false;
                }
                Directory.Delete(sPath, bRecursive);
                return true;
            }
            catch (Exception ex)
            {
                retErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// One generator shared by all calls. generatePassword locks it because a Random instance
        /// must not be used by several threads at once.
        /// </summary>
        private static readonly Random RANDOM = new Random();

        /// <summary>
        /// A random string of iLength letters and digits.
        /// </summary>
        public static string generatePassword(int iLength)
        {
            // The 62 letters and digits are each drawn with equal chance by Random.Next. An
            // iLength of 0 or below gives an empty string.
            const string CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder sb = new StringBuilder();
            lock (RANDOM)
            {
                for (int i = 0; i < iLength; i++)
                {
                    sb.Append(CHARS[RANDOM.Next(CHARS.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rounds an axis end outwards on its leading digit: up for a maximum (bMax), down for a
        /// minimum, e.g. 3.7 gives 4 and 0.0123 gives 0.01. Zero, NaN and infinities stay.
        /// </summary>
        public static double getBuffMaxMin(bool bMax, double dValue)
        {
            if (dValue == 0 || !checkDoubleValueEnable(dValue))
            {
                return dValue;
            }
            // dPow is the power of ten of the leading digit, e.g. 100 for 370 and 0.01 for 0.0123,
            // so the quotient below lies between 1 and 10 in magnitude.
            double dPow = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(dValue))));
            // Cleaning the quotient before Ceiling keeps a value like 3.0000000000000004 from
            // being raised to 4. For negatives Ceiling moves toward zero, so a maximum of -3.7
            // gives -3.
            double dRate = correctErrorValue(dValue / dPow);
            return correctErrorValue((bMax ? Math.Ceiling(dRate) : Math.Floor(dRate)) * dPow);
        }

        /// <summary>
        /// Id as letters: 1 to 26 give A to Z; higher ids get the count of full 26-blocks as a
        /// prefix (27 gives "1A", 52 gives "1Z").
        /// </summary>
        public static string getIdAlphabetStr(int iId, bool bLower)
        {
            // A multiple of 26 keeps Z instead of wrapping to a zero letter, which is why 52 gives
            // "1Z" and 53 gives "2A". Adding 64 maps 1 to 26 onto 'A' to 'Z'. Zero also becomes
            // 26, so 0 gives "-1Z".
            int iMod = iId % 26;
            if (iMod == 0)
            {
                iMod = 26;
            }
            string sRet = ((char)(iMod + 64)).ToString();
            if (iId != iMod)
            {
                sRet = ((iId - iMod) / 26).ToString() + sRet;
            }
            return bLower ? sRet.ToLower() : sRet;
        }

        /// <summary>
        /// Grid step for an axis: the first of 1, 2, 5 times a power of ten that gives at most
        /// 10 steps over the span (span 37 gives 5). 0 for an empty or invalid span.
        /// </summary>
        public static double getIntervalMaxMin(double dMax, double dMin)
        {
            double dSpan = Math.Abs(dMax - dMin);
            if (dSpan == 0 || !checkDoubleValueEnable(dSpan))
            {
                return 0;
            }
            // dPow is one decade below the span's leading digit, e.g. 1 for 37, and the candidates
            // are 1, 2, 5 and then 10 of that unit. For 37, 37/1 and 37/2 exceed 10 and 37/5 = 7.4
            // does not. A span of 80 falls through to 10.
            double dPow = Math.Pow(10, Math.Floor(Math.Log10(dSpan)) - 1);
            foreach (double dStep in new double[] { 1, 2, 5 })
            {
                if (correctErrorValue(dSpan / (dStep * dPow)) <= 10)
                {
                    return correctErrorValue(dStep * dPow);
                }
            }
            return correctErrorValue(10 * dPow);
        }

        /// <summary>
        /// How far dMin lies above the multiple of dInterval below it (0.3 on a step of 1 gives
        /// 0.3). Axis offsets of -this put the grid lines on multiples of the step.
        /// </summary>
        public static double getOffsetValue(double dInterval, double dMin)
        {
            if (dInterval == 0 || !checkDoubleValueEnable(dInterval) || !checkDoubleValueEnable(dMin))
            {
                return 0;
            }
            // Floor keeps the result between 0 and a positive step for negatives too: -0.3 on a
            // step of 1 gives -0.3 - (-1) = 0.7.
            double dRate = correctErrorValue(dMin / dInterval);
            return correctErrorValue((dRate - Math.Floor(dRate)) * dInterval);
        }

        /// <summary>
        /// A colour sample: cSample filled inside a grey frame, iMargin pixels from the edge of an
        /// iWidth x iHeight bitmap of cBack.
        /// </summary>
        public static Bitmap getSampleBitmap(Color cBack, Color cSample, int iWidth = 15, int iHeight = 10, int iMargin = 1)
        {
            // The caller owns the returned Bitmap and must dispose it; only the Graphics and the
            // brush are disposed here.
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            using (SolidBrush br = new SolidBrush(cSample))
            {
                g.Clear(cBack);
                // One pixel is taken off width and height because DrawRectangle draws its outline
                // one pixel beyond them. That keeps the grey frame iMargin pixels from the right
                // and bottom edges too: a 15x10 bitmap with margin 1 gets a 12x7 rectangle at
                // (1,1).
                Rectangle rc = new Rectangle(iMargin, iMargin, iWidth - 2 * iMargin - 1, iHeight - 2 * iMargin - 1);
                g.FillRectangle(br, rc);
                g.DrawRectangle(Pens.Gray, rc);
            }
            return bmp;
        }

        /// <summary>
        /// Cuts the text to at most iLimit characters.
        /// </summary>
        public static string getStrCharacterLimit(string sText, int iLimit)
        {
            // A negative iLimit cuts to an empty string through Math.Max, and text within the
            // limit is returned as it is.
            return sText.Length > iLimit ? sText.Substring(0, Math.Max(iLimit, 0)) : sText;
        }

        /// <summary>
        /// Starts sExe with sArgs; a relative name is looked up beside this program first, as
        /// Windows does. A .exe of the suite is run through mono when this runs under Mono. With
        /// bWait it waits for the end and returns the standard output and error (retErr). retPid is
        /// the id of the started process.
        /// </summary>
        public static bool startProcess(string sExe, string sArgs, bool bWait, ref int retPid, ref string retOut, ref string retErr)
        {
            try
            {
                // Backslashes become the running system's separator, so names written for Windows
                // also resolve on systems that use '/'.
                sExe = sExe.Replace('\\', Path.DirectorySeparatorChar);
                // Path.Combine returns sExe itself when it is already rooted, so an absolute path
                // passes through unchanged.
                string sLocal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sExe);
                if (File.Exists(sLocal))
                {
                    sExe = sLocal;
                }
                ProcessStartInfo psi = new ProcessStartInfo(sExe, sArgs);
                // Mono.Runtime is a type found only under Mono. The file must exist so that the
                // path given to mono is real.
                if (Type.GetType("Mono.Runtime") != null && checkFileExtension(sExe, ".exe") && File.Exists(sExe))
                {
                    psi = new ProcessStartInfo("mono", "\"" + sExe + "\" " + sArgs);
                }
                // UseShellExecute must be false for stream redirection. Without bWait the child
                // gets a window and keeps its own output streams.
                psi.UseShellExecute = false;
                psi.CreateNoWindow = bWait;
                psi.RedirectStandardOutput = bWait;
                psi.RedirectStandardError = bWait;
                Process prc = Process.Start(psi);
                // retPid is set before any waiting, so callers get it even when bWait is false and
                // the process keeps running.
                retPid = prc.Id;
                if (bWait)
                {
                    // 標準エラーは別に読み、どちらかが詰まって止まらないようにする
                    System.Threading.Tasks.Task<string> tErr = prc.StandardError.ReadToEndAsync();
                    // Standard output is read to its end before WaitForExit, since a child that
                    // fills a redirected pipe cannot finish until that pipe is drained.
                    retOut = prc.StandardOutput.ReadToEnd();
                    prc.WaitForExit();
                    retErr = tErr.Result;
                }
                return true;
            }
            catch (Exception ex)
            {
                retErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The running process with this id, or null.
        /// </summary>
        public static Process getProcess(int iPid)
        {
            try
            {
                // GetProcessById throws when no process has the id. The catch turns that, like an
                // error from HasExited, into null.
                Process prc = Process.GetProcessById(iPid);
                return prc.HasExited ? null : prc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool checkProcessByPid(int iPid)
        {
            return getProcess(iPid) != null;
        }

        public static void closeProcess(int iPid)
        {
            Process prc = getProcess(iPid);
            if (prc != null)
            {
                prc.Kill();
                // Waits at most 5000 ms after Kill and then returns whether or not the process has
                // ended.
                prc.WaitForExit(5000);
            }
        }

        /// <summary>
        /// True when a process of this program name (with or without ".exe") runs. Under Mono a
        /// program runs as "mono", so its command line (/proc) is searched for the name as well.
        /// </summary>
        public static bool chkProcess(string sName)
        {
            string sBase = Path.GetFileNameWithoutExtension(sName);
            // iSelf keeps the command-line search from finding this program's own command line.
            int iSelf = Process.GetCurrentProcess().Id;
            foreach (Process prc in Process.GetProcesses())
            {
                try
                {
                    // The name test runs first and short-circuits. Where /proc is absent the read
                    // throws and the catch skips the process, so only names count there. The
                    // command-line test is a case-sensitive substring match, so "app" also finds
                    // "myapp".
                    if (prc.ProcessName.Equals(sBase, StringComparison.OrdinalIgnoreCase)
                        || (prc.Id != iSelf && File.ReadAllText("/proc/" + prc.Id + "/cmdline").Contains(sBase)))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    // 終了済みのプロセス、/proc の無い環境
                }
            }
            return false;
        }

        /// <summary>
        /// Brings the window with this handle to the front when it belongs to this program (see
        /// clsGuiUtil.activeForm); windows of other programs are left as they are.
        /// </summary>
        public static void activeProcess(IntPtr hWnd)
        {
            clsGuiUtil.activeForm(hWnd);
        }

        /// <summary>
        /// iLen bytes from lPos of an image file, turned into the machine's order when the file's
        /// order differs (iByteOrder 1: Motorola, "MM").
        /// </summary>
        public static byte[] getOrderBytes(byte[] byArr, long lPos, int iLen, int iByteOrder)
        {
            byte[] byRet = new byte[iLen];
            Array.Copy(byArr, lPos, byRet, 0, iLen);
            // Reverses when the file is Motorola order on a little-endian machine, or another
            // order on a big-endian one; a value other than 1 counts as Intel order. On x86 the
            // bytes 00 01 with iByteOrder 1 come back as 01 00, which BitConverter.ToUInt16 reads
            // as 1.
            if ((iByteOrder == 1) == BitConverter.IsLittleEndian)
            {
                Array.Reverse(byRet);
            }
            return byRet;
        }
    }

    
    
}
