/*
 * Runs an external executable on one data file, waits for it to write a result file into an
 * "autorg_csv" subfolder beside that file, and parses the result into a stAutorgResultData. The
 * autorg method drives the sequence: setFilePath fills the path fields, setAutorgCsvDir makes sure
 * the output folder exists, getCommand builds the arguments, and after the process starts the
 * folder is polled until getResult can read the file. getResult and deleteDataFile rely on the
 * path fields that setFilePath sets, so they act on the file from the most recent autorg call.
 * Exception messages are kept in ErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Runtime;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ImgAggrPrj_2 {
    public class clsFuncAutorg : IDisposable
    {
        private bool m_bDebug = false;
        private const string m_sVersion = "0.0.1";

        private const int DEF_MININTERVAL = 10;
        private const double DEF_SMAXRG = 1.3;
        private const double DEF_SMINRG = 1;

        /// <summary>
        /// Each row holds the value passed after -f, the result file extension and the field
        /// separator, in that order. Rows are picked by the integer value of the output format
        /// enum, so the enum order must match the row order.
        /// </summary>
        private string[,] OUTPUT_FORMAT = {  
            {"None", "", ""}, //update_20180915 add
            {"csv", ".csv", ","}, 
            {"ssv", ".ssv", " "}, 
            {"table", ".tbl", ""}
        };

        /// <summary>
        /// Set only when setAutorgCsvDir or deleteFile catches an exception, and never reset after
        /// a later success.
        /// </summary>
        private string m_sErrMsg = "";
        private string m_sAutorgVer = "";
        private string m_sExePath = "";
        private string m_sDataPath = "";
        private string m_sFilePath = "";
        private string m_sResultFile = "";
        private string m_sCsvDir = "autorg_csv\\";

        /// <summary>
        /// autorg fills this through getResult, which replaces it with a new value before reading,
        /// so it is also reset when the result file has fewer than two lines.
        /// </summary>
        public stAutorgResultData m_stResultData;
        

        emOutputFormat m_emFormat = emOutputFormat.Table;   //update_20190103 format update
        /// <summary>
        /// These three settings reach the command line only when they differ from their defaults,
        /// so at the defaults the executable's own defaults apply.
        /// </summary>
        private int m_iMinInterval = DEF_MININTERVAL;
        private double m_dSmaxrg = DEF_SMAXRG;
        private double m_dSminrg = DEF_SMINRG;

        clsCommon CLS_COMMON = new clsCommon();

        public string ErrMsg { get { return m_sErrMsg; } }
        public string Version { get { return m_sVersion; } }
        public string AutorgVer { get { return m_sAutorgVer; } }

        public emOutputFormat Format { get { return m_emFormat; } set { m_emFormat = value; } } //update_20190103 format update
        public int MinInterval { get { return m_iMinInterval; } set { m_iMinInterval = value; } }
        public double SmaxRg { get { return m_dSmaxrg; } set { m_dSmaxrg = value; } }
        public double SminRg { get { return m_dSminrg; } set { m_dSminrg = value; } }

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId); 

        public clsFuncAutorg(string sExePath, bool bDebug = false)
        {
            m_sExePath = sExePath;
            m_bDebug = bDebug;

        }

        ~clsFuncAutorg()
        {
            CLS_COMMON = null;
        }

        public void Dispose()
        {
        }

        private void p_Exited(object sender, EventArgs e)
        {
            CLS_COMMON.showMsg("end", 0);
        }
        
        /// <summary>
        /// Returns false if the output folder cannot be made ready, if the result file does not
        /// appear in time, or if it cannot be parsed. On true, m_stResultData holds the parsed
        /// values.
        /// </summary>
        public bool autorg(string sFilePath)
        {
            bool bRet = true;
            setFilePath(sFilePath);
            if (setAutorgCsvDir())
            {
                string sCommand = getCommand();

                ProcessStartInfo p = new ProcessStartInfo()
                {
                    FileName = m_sExePath,

                    CreateNoWindow = true,
                    UseShellExecute = false,
                    Arguments = sCommand
                };
                // The Process object is not kept, so the method never waits for the program to
                // exit. Completion is judged only by the result file appearing.
                Process.Start(p);

                {
                    int iDone = 0;
                    int iCnt = 0;

                    while (iDone == 0)
                    {
                        Thread.Sleep(1000);

                        // Existence is the only test, so a result file already left there from an
                        // earlier run is accepted on the first check.
                        if(CLS_COMMON.chkFileExists(m_sDataPath + m_sCsvDir + m_sResultFile))
                        {
                            iDone = 1;
                        }

                        ++iCnt;
                        // The limit is the constant 10, not MinInterval. Because the count rises
                        // after each check, the file must be found within ten one-second passes,
                        // and the eleventh pass returns false even if it finds the file.
                        if(iCnt > DEF_MININTERVAL)
                        {
                            return false;
                        }
                    }
                    if(!getResult(ref m_stResultData))
                    {
                        return false;
                    }
                }
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        private bool setAutorgCsvDir()
        {
            bool bRet = false;
            try
            {
                // An empty data path, which happens when the input path has no directory part,
                // returns false without creating anything.
                if(m_sDataPath.Length > 0)
                {
                    if(CLS_COMMON.chkDirExists(m_sDataPath + m_sCsvDir))
                    {
                        bRet = true;
                    }
                    else
                    {
                        if (CLS_COMMON.createDirectory(m_sDataPath + m_sCsvDir))
                        {
                            bRet = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }

        private string getCommand()
        {
            string sCommand = "";

            // For example, with m_sDataPath "D:\data\", input "D:\data\s1.dat" and the csv row,
            // this builds "D:\data\s1.dat" -o "D:\data\autorg_csv\s1_autorg.csv" -f csv, with each
            // path in quotes.
            sCommand = "\"" + m_sFilePath + "\"";
            sCommand = sCommand + " -o \"" + m_sDataPath + m_sCsvDir + m_sResultFile + "\"";
            sCommand = sCommand + " -f " + OUTPUT_FORMAT[(int)m_emFormat, 0];
            if (m_iMinInterval != DEF_MININTERVAL)
            {
            sCommand = sCommand + " --mininterval " + m_iMinInterval.ToString();
            }
            // The literal 1 equals DEF_SMINRG, so this follows the same only-when-changed rule as
            // the other two options.
            if (m_dSminrg != 1)
            {
                sCommand = sCommand + " --sminrg " + m_dSminrg.ToString();
            }
            if (m_dSmaxrg != DEF_SMAXRG)
            {
                sCommand = sCommand + " --smaxrg " + m_dSmaxrg.ToString();
            }
            return sCommand;
        }

        private void setFilePath(string sFilePath)
        {
            m_sFilePath = sFilePath;
            m_sDataPath = CLS_COMMON.getDirectoryName(sFilePath);
            m_sDataPath = CLS_COMMON.chkPathEnd(m_sDataPath);
            // The result name comes from the input name without its extension, plus "_autorg" and
            // the extension from the format row, for example s1.dat giving s1_autorg.csv.
            m_sResultFile = getResultFile(m_sFilePath);
        }

        private string getResultFile(string sFile)
        {
            string sRet = "";

            sRet = CLS_COMMON.getFileNameWithoutExtension(sFile) + "_autorg" +
                    OUTPUT_FORMAT[(int)m_emFormat, 1];

            return sRet;
        }

        public bool getResult(ref stAutorgResultData retResult)
        {
            bool bRet = false;

            retResult = new stAutorgResultData();

            List<string> lstString = CLS_COMMON.getListStrToFile(m_sDataPath + m_sCsvDir + m_sResultFile);

            // Line one must be the header and line two the values. Any later lines are ignored.
            if (lstString.Count >= 2)
            {
                // An empty separator string, as in the "table" and "None" rows, splits on white
                // space.
                string[] arrHeader = lstString[0].Split(new string[] { OUTPUT_FORMAT[(int)m_emFormat, 2] }, StringSplitOptions.None);
                string[] arrData = lstString[1].Split(new string[] { OUTPUT_FORMAT[(int)m_emFormat, 2] }, StringSplitOptions.None);
                double dVal = 0;
                int iVal = 0;

                // Columns are matched by header text, so their order does not matter, and headers
                // not listed below are skipped.
                for (int x = 0; x < arrHeader.Length; x++)
                {
                    switch (arrHeader[x])
                    {
                        case ("File"):
                            retResult.sFile = arrData[x];
                            break;
                        case ("Rg"):
                            // A value that cannot be parsed is stored as NaN, matching the NaN
                            // defaults used in clsAnaGuiResult.
                            if (!double.TryParse(arrData[x], out dVal))
                            {
                                dVal = double.NaN;
                            }
                            retResult.dRg = dVal;
                            break;
                        case ("Rg StDev"):
                            if (!double.TryParse(arrData[x], out dVal))
                            {
                                dVal = double.NaN;
                            }
                            retResult.dRgStdev = dVal;
                            break;
                        case ("I(0)"):
                            if (!double.TryParse(arrData[x], out dVal))
                            {
                                dVal = double.NaN;
                            }
                            retResult.dI0 = dVal;
                            break;
                        case ("I(0) StDev"):
                            if (!double.TryParse(arrData[x], out dVal))
                            {
                                dVal = double.NaN;
                            }
                            retResult.dI0Stdev = dVal;
                            break;
                        case ("First point"):
                            // For the integer columns, a failed TryParse leaves iVal at 0, so
                            // unreadable text is stored as 0 rather than flagged.
                            int.TryParse(arrData[x], out iVal);
                            retResult.iFirstPoint = iVal;
                            break;
                        case ("Last point"):
                            int.TryParse(arrData[x], out iVal);
                            retResult.iLastPoint = iVal;
                            break;
                        case ("Quality"):
                            if (!double.TryParse(arrData[x], out dVal))
                            {
                                dVal = double.NaN;
                            }
                            retResult.dQuality = dVal;
                            break;
                        case ("Aggregated"):
                            int.TryParse(arrData[x], out iVal);
                            retResult.iAggregated = iVal;
                            break;
                        default:
                            break;
                    }
                }
                bRet = true;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        private bool deleteFile(string path)
        {
            bool bRet = false;

            FileStream fs = null;

            try
            {
                if (File.Exists(path))
                {
                    // Opening the file first makes a file held by another handle fail here. The
                    // exception is caught, its message is kept and the method returns false.
                    fs = new FileStream(path, FileMode.Open);
                    fs.Close();

                    //20171016 close後にDelete
                    System.IO.File.Delete(path);
                }
                // A path that does not exist also counts as success.
                bRet = true;
            }
            catch (Exception ex)
            {
                m_sErrMsg = ex.Message;
                bRet = false;
            }
            finally
            {
                if (fs != null)
                {
                    // Close can be called again on a stream that is already closed, so this covers
                    // both the normal path and a throw between open and close.
                    fs.Close();
                    fs = null;
                }
            }

            return bRet;
        }

        public bool deleteDataFile(List<string> lstFiles)
        {
            bool bRet = true;

            // Converts the list and hands it to the array overload, which does the work.
            bRet = deleteDataFile(lstFiles.ToArray());
            return bRet;
        }

        public bool deleteDataFile(string[] lstFiles)
        {
            bool bRet = true;

            try
            {
                for (int i = 0; i < lstFiles.Length; i++)
                {
                    // Names are joined to m_sDataPath from the latest setFilePath, not to the
                    // autorg_csv folder. A failure does not stop the loop, and the result is false
                    // if any single delete failed.
                    if (!deleteFile(m_sDataPath + lstFiles[i]))
                    {
                        bRet = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_sErrMsg = ex.Message;
                bRet = false;
            }
            return bRet;
        }

    }
}
