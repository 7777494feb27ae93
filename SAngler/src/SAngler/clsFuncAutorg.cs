using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Links a data file to the data list it came from and its position there; the fields are
    /// stored exactly as passed.
    /// </summary>
    public struct stNoNormalizeInfo
    {
        public string File;
        public string Datalist;
        public int Index;

        public stNoNormalizeInfo(string sFile, string sDatalist, int iIndex)
        {
            File= sFile;
            Datalist= sDatalist;
            Index= iIndex;
        }
    }
    /// <summary>
    /// Runs either the autorg executable or the autorg_talvitec client/server pair on one data
    /// file. Results are exchanged only through a result file written under the data file's
    /// directory.
    /// </summary>
    public class clsFuncAutorg : IDisposable
    {
        #region Const value

        /// <summary>
        /// This is the version of this wrapper. The external tool's version is read at run time
        /// into AutorgVersion.
        /// </summary>
        private const string VERSION = "0.0.1";     // Version of clsFuncAutorg

        /// <summary>
        /// These defaults must stay equal to the tool's own defaults. GetCommand omits any option
        /// whose value still equals them.
        /// </summary>
        private const int DEF_MININTERVAL = 10;     // Default parameter
        private const double DEF_SMAXRG = 1.3;      // Default parameter
        private const double DEF_SMINRG = 1.0;      // Default parameter
        #endregion

        // Application name
        private const string BAT_AUTORG_TALVITEC= "autorg_talvitec_client.bat";
        private const string APP_AUTORG_TALVITEC = "autorg_talvitec.exe";

        private const string APP_AUTORG_TALVITEC_PATH = "autorg_talvitec\\";
        private const string LIB_AUTORG_TALVITEC = "lib\\";

        private bool m_bDebug = false;

        private emAutorgAppIndex m_emAutorgIndex;

        #region Dll import
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        #endregion

        public string Version { get { return VERSION; } }

        public emAutorgAppIndex AutorgIndex { get; private set; }

        // Output format

        public emOutputFormat Format { get; set;}
        /// <summary>
        /// Rows are indexed by (int)emOutputFormat. Columns are the name passed to -f, the result
        /// file extension, and the field separator. Only the csv and ssv rows have a one-character
        /// separator, which Convert.ToChar in the result parsing needs.
        /// </summary>
        private string[,] OUTPUT_FORMAT = {
            { "None",  "",     "" },        // emOutputFormat.None = 0
            { "csv",   ".csv", "," },       // emOutputFormat.csv = 1
            { "ssv",   ".ssv", " "},        // emOutputFormat.ssv = 2
            { "table", ".tbl", "" }         // emOutputFormat.table = 3
        };

        /// <summary>
        /// For autorg_talvitec this is a relative batch file path, so it resolves against the
        /// process working directory.
        /// </summary>
        private string m_sExePath = "";                     // Autorg Path
        private string m_sDllPath = "";                     // dll Path
        private string m_sLibPath = "";                     // lib Path
        private string m_sDataPath = "";                    // Data directory
        private string m_sFilePath = "";                    // Original file full path
        private string m_sResultFile = "";                  // Result file name
        /// <summary>
        /// Result files go into this subdirectory of the data file's own directory. For example,
        /// C:\data\s1.dat gives C:\data\autorg_csv\.
        /// </summary>
        private string m_sCsvDir = "autorg_csv\\";          // csv sub diretory
        /// <summary>
        /// Filled in by clsCommonUtil.startProcess and reset to -1 before each launch. The same
        /// field is reused for the analysis run and for the version query.
        /// </summary>
        private int m_iAutorgPid = -1;                      // Process id is saved
        private int m_iAutorgTalvitecPid = -1;                   // Process id is saved

        public string ErrMsg { get; private set; } = "";    // Error message
        public string ErrTrace { get; private set; } = "";  // Stack trace
        
        public string AutorgVersion { get; private set; } = "";          // Autorg version
        
        public int MinInterval { get; set; }= DEF_MININTERVAL;          // Autorg adjustable parameter
        public double SmaxRg { get; set; } = DEF_SMAXRG;                // Autorg adjustable parameter
        public double SminRg { get; set; } = DEF_SMINRG;                // Autorg adjustable parameter
        public clsAutorgResultData m_cResultData = new clsAutorgResultData();

        #region Constructor
        /// <summary>
        /// With bTalvitec set, sExePath is ignored and the fixed autorg_talvitec paths are used.
        /// </summary>
        public clsFuncAutorg(bool bTalvitec, string sExePath, bool bDebug = false)
        {
            if (bTalvitec)
            {
                // The client batch file is what gets launched. The server executable name is used
                // only to check whether the server process is running.
                m_sExePath = APP_AUTORG_TALVITEC_PATH + BAT_AUTORG_TALVITEC;
                m_sLibPath = APP_AUTORG_TALVITEC_PATH + LIB_AUTORG_TALVITEC;
                m_emAutorgIndex = emAutorgAppIndex.Autorg_talvitec;
            }
            else
            {
                m_sExePath = sExePath;
                m_sLibPath = "";
                m_emAutorgIndex = emAutorgAppIndex.Autorg;
            }
            m_bDebug = bDebug;
        }

        ~clsFuncAutorg()
        {
        }

        public void Dispose()
        {
        }
        #endregion

        #region Process for Autorg

        /// <summary>
        /// Termination processing of Process started by Autorg
        /// </summary>
        /// <param name="sender">Sender's object</param>
        /// <param name="e">Event data</param>
        private void ExitedProcess(object sender, EventArgs e)
        {
            clsCommonUtil.showMsg("end");
        }

        /// <summary>
        /// Performs guinier analysis on the specified file.
        /// </summary>
        /// <param name="sFilePath">Input binary file directory</param>
        /// <returns>result</returns>
        public bool Autorg(string sFilePath)
        {
            bool bRes= true;
            string sErrMsg = "";

            ErrMsg = "";
            ErrTrace = "";

            
            // This must run first. It sets m_sDataPath, which SetAutorgCsvDir checks, and
            // m_sResultFile, which the wait loop polls.
            SetFilePath(sFilePath, false);

            // Create CSV directry, if there is not csv directory for data
            if (SetAutorgCsvDir())
            {
                // Main execution
                try
                {
                    // Delete csv if there is
                    if (clsCommonUtil.chkFileExists(m_sDataPath+m_sCsvDir+m_sResultFile))
                    {
                        sErrMsg = "";
                        // An old result file is removed so the existence check below cannot pick
                        // up a previous run's output. If the file is still there, the run stops.
                        clsCommonUtil.deleteFile(m_sDataPath+m_sCsvDir+m_sResultFile, ref sErrMsg);
                        // The pause gives the file system time to finish the delete before the
                        // tool starts writing the same name.
                        System.Threading.Thread.Sleep(1000);
                        if (clsCommonUtil.chkFileExists(m_sDataPath+m_sCsvDir+m_sResultFile))
                        {
                            ErrMsg = sErrMsg;
                            return false;
                        }
                    }

                    // Edit command
                    string sCommand = GetCommand();
                    // Cleared so a failed launch does not leave a stale process id behind.
                    m_iAutorgPid = -1;
                    string sStdOut = "";

                    sErrMsg = "";
                    
                    if (clsCommonUtil.startProcess( m_sExePath, sCommand, true, ref m_iAutorgPid, ref sStdOut, ref sErrMsg ))
                    {
                        // Wait until the result csv file is created
                        int iWaitFile = 0;
                        int iCount = 0;
                        // The loop polls once a second. It stops when the result file appears, or
                        // after 31 polls of about 1 s with a timeout failure.
                        while (iWaitFile == 0)
                        {
                            System.Threading.Thread.Sleep(1000);

                            if (clsCommonUtil.chkFileExists(m_sDataPath+m_sCsvDir+m_sResultFile))
                            {
                                iWaitFile = 1;
                            }

                            // Set the maximum time to wait here.
                            iCount++;
                            if (iCount > 30)    // 30 sec including creating csv file
                            {
                                bRes= false;
                                break;
                            }
                        }

                        // Get result
                        if (bRes)
                        {
                            // GetResult waits again, up to about 31 s, until the file holds at
                            // least a header line and a data line. Existence alone does not mean
                            // the tool has finished writing.
                            if (GetResult(ref m_cResultData))
                            {
                                // The version is queried only after a successful parse. A version
                                // query failure does not change the return value.
                                GetAutorgVersion();
                            }
                            else
                            {
                                bRes = false;
                            }
                        }
                    }
                    else
                    {
                        bRes= false;
                    }

                }
                catch (Exception ex)
                {
                    ErrMsg= ex.Message;
                    ErrTrace = ex.StackTrace;
                    bRes= false;
                }
            }
            else
            {
                bRes= false;
            }

            return bRes;
        }

        /// <summary>
        /// Set csv directory
        /// </summary>
        private bool SetAutorgCsvDir()
        {
            // Returns false when no data directory is known, for example when the input path has
            // no directory part.
            bool bRes = false;
            string sErrMsg = "";

            // This also clears ErrMsg and ErrTrace for the callers, which have already cleared
            // them themselves.
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (m_sDataPath.Length > 0)
                {
                    if (clsCommonUtil.chkDirExists(m_sDataPath+m_sCsvDir))
                    {
                        bRes = true;
                    }
                    else
                    {
                        if (clsCommonUtil.createDirectory(m_sDataPath+m_sCsvDir, ref sErrMsg))
                        {
                            bRes = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg= ex.Message;
                ErrTrace = ex.StackTrace;
                bRes= false;
            }

            return bRes;
        }

        /// <summary>
        /// Get autorg command
        /// </summary>
        /// <returns>Command arguments</returns>
        private string GetCommand()
        {
            // Argument order is the input file, then -o with the output path, then -f with the
            // format name, then only the options that differ from the defaults.
            string sCommand= "";

            // Paths are quoted, so a data path containing spaces stays a single argument.
            sCommand= "\"" + m_sFilePath + "\"";
            sCommand += " -o \"" + m_sDataPath + m_sCsvDir + m_sResultFile + "\"";
            // Example: C:\data\s1.dat -o C:\data\autorg_csv\s1_autorg.csv -f csv. If MinInterval
            // is 5, --mininterval 5 is appended.
            sCommand += " -f " + OUTPUT_FORMAT[(int)Format, 0];

            // Edit arguments
            if (MinInterval != DEF_MININTERVAL)
            {
                sCommand += " --mininterval " + MinInterval.ToString();
            }
            if (SminRg != DEF_SMINRG)
            {
                // Values are formatted with the invariant culture, so the decimal separator is
                // always a period.
                sCommand += " --sminrg " + SminRg.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (SmaxRg != DEF_SMAXRG)
            {
                sCommand += " --smaxrg " + SmaxRg.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // Mono reads a backslash in the arguments as an escape, so the paths go with the system's separator.
            return sCommand.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Get autorg version string
        /// </summary>
        /// <returns>Application name and version</returns>
        public string GetVerString()
        {
            string sRetVer = "";

            // The prefix follows the mode chosen in the constructor. An unrecognised value gives
            // just the version text.
            switch(m_emAutorgIndex)
            {
                case emAutorgAppIndex.Autorg:
                    sRetVer = "autorg: ";
                    break;
                case emAutorgAppIndex.Autorg_talvitec:
                    sRetVer= "autorg_talvitec: ";
                    break;
                default:
                    break;
            }
            sRetVer+= AutorgVersion;

            return sRetVer;
        }

        /// <summary>
        /// Get autorg version
        /// </summary>
        private void GetAutorgVersion()
        {
            string sCommand = "-v";     // Edit version print command
            string sStdOut = "";
            string sStdErr = "";
            // The -v call reuses the analysis process id field, so that id is lost after this
            // call.
            m_iAutorgPid = -1;

            if (clsCommonUtil.startProcess(m_sExePath, sCommand, true, ref m_iAutorgPid, ref sStdOut, ref sStdErr ))
            {
                if (sStdOut.Length > 0)
                {
                    // When autorg application end abnormally,
                    // print the argument. The following contence usually shows in
                    // the beginning, from that it should be chegk the result.
                    if(sStdOut.Contains("args[0]=-v"))
                    {
                        // Output that echoes its arguments is treated as a failed run.
                        // AutorgVersion then keeps its earlier value.
                        sStdOut= "";
                        return;
                    }

                    AutorgVersion = "";
                    AutorgVersion = GetVersionDetails(sStdOut);
                }
            }
        }
        /// <summary>
        /// Pulls the bare version number out of the tool's -v output, using the layout of whichever
        /// tool is selected.
        /// </summary>
        private string GetVersionDetails(string sStr)
        {
            string sRetVersion = "";
            int iIndex = 0;

            switch (m_emAutorgIndex)
            {
                case emAutorgAppIndex.Autorg:
                    // Autorg version format example
                    // 2023-12-11
                    // autorg 2.3.1, Copyright (C) 1998-2023

                    iIndex = sStr.IndexOf("autorg ");
                    if (iIndex >= 0)
                    {
                        sStr = sStr.Substring(iIndex);
                    }
                    iIndex = sStr.IndexOf("Copyright ");
                    if (iIndex >= 0)
                    {
                        sStr = sStr.Substring(0, iIndex);
                    }
                    sStr = sStr.Replace("autorg ", "");
                    sStr = sStr.Trim();
                    // After removing "autorg " and trimming, the text is "2.3.1,". Cutting at the
                    // comma gives "2.3.1". If there is no comma, the cut is made at the first
                    // space instead.
                    iIndex = sStr.IndexOf(",");
                    if (iIndex < 0)
                    {
                        iIndex = sStr.IndexOf(" ");
                    }
                    if (iIndex >= 0)
                    {
                        sStr = sStr.Substring(0, iIndex);
                    }

                    sRetVersion = sStr;
                    break;

                case emAutorgAppIndex.Autorg_talvitec:
                    // Autorg_talvitec format example
                    // autorg_talvitec 3.5.7 built Feb 12 2026 19:29:44
                    // Copyright 1998-2021

                    iIndex = sStr.IndexOf("built ");
                    // The test is > 0, not >= 0, so a "built " at the very start of the output
                    // does not count as a match.
                    if (iIndex > 0)
                    {
                        // For example, "autorg_talvitec 3.5.7 built Feb ..." becomes "3.5.7" after
                        // removing the prefix and trimming.
                        sStr = sStr.Substring(0, iIndex);
                        sStr = sStr.Replace("autorg_talvitec ", "");
                        sStr = sStr.Trim();
                        sRetVersion = sStr;
                    }
                    else
                    {
                        // Without a "built " marker, the token after the program name is taken as
                        // the version. The output is split on single spaces only.
                        string[] strary = sStr.Split(' ');
                        for (int i = 0; i < strary.Length; i++)
                        {
                            if (strary[i].Equals("autorg_talvitec"))
                            {
                                // If the program name is the last token, i + 1 goes past the end
                                // and throws. No exception is caught in this method or in
                                // GetAutorgVersion.
                                sRetVersion = strary[i + 1];
                                break;
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            return sRetVersion;
        }

        #endregion

        #region Process for autorg_talvitec

        /// <summary>
        /// Starts the autorg_talvitec server through the client batch file. Success means only that
        /// the launch succeeded, not that the server is ready.
        /// </summary>
        public bool OpenAutorg_talvitec_server()
        {
            bool bRes= false;
            // The server is started with -S and stopped with -P, both sent through the same
            // client.
            string sCommand = "-S";     // Server start command
            m_iAutorgTalvitecPid = -1;

            string sStdOut = "";
            string sStdErr = "";


            if (clsCommonUtil.startProcess(m_sExePath, sCommand, true, ref m_iAutorgTalvitecPid, ref sStdOut, ref sStdErr))
            {
                bRes = true;
            }

            return bRes;
        }
        public void CloseAutorg_talvitec_server()
        {
            // The stop command is sent only when a process with the server executable name is
            // found. Nothing is sent otherwise.
            if (clsCommonUtil.chkProcess(APP_AUTORG_TALVITEC))
            {
                string sCommand = "-P"; // Termination command
                m_iAutorgTalvitecPid = -1;

                string sStdErr = "";
                string sStdOut = "";

                clsCommonUtil.startProcess(m_sExePath, sCommand, true, ref m_iAutorgTalvitecPid, ref sStdOut, ref sStdErr);
            }
        }

        /// <summary>
        /// Performs guinier analysis on the specified file.
        /// </summary>
        /// <param name="sFilePath">Input binary file directory</param>
        /// <returns>result</returns>
        public bool Autorg_talvitec(string sFilePath)
        {
            bool bRes = true;
            string sErrMsg = "";

            ErrMsg = "";
            ErrTrace = "";

            // The true flag adds "_talvitec" to the result file name, so the two tools' outputs
            // for the same data file do not overwrite each other.
            SetFilePath(sFilePath, true);

            // Create CSV directry, if there is not csv directory for data
            if (SetAutorgCsvDir())
            {
                // Main execution
                try
                {
                    // Delete csv if there is
                    if (clsCommonUtil.chkFileExists(m_sDataPath + m_sCsvDir + m_sResultFile))
                    {
                        sErrMsg = "";
                        clsCommonUtil.deleteFile(m_sDataPath + m_sCsvDir + m_sResultFile, ref sErrMsg);
                        System.Threading.Thread.Sleep(1000);
                        if (clsCommonUtil.chkFileExists(m_sDataPath + m_sCsvDir + m_sResultFile))
                        {
                            ErrMsg = sErrMsg;
                            return false;
                        }
                    }

                    bool bChkServerProcess;
                    // The server is started only if no process with its executable name exists
                    // yet. An already running server is reused.
                    bChkServerProcess = clsCommonUtil.chkProcess(APP_AUTORG_TALVITEC);
                    if(!bChkServerProcess)
                    {
                        bChkServerProcess= OpenAutorg_talvitec_server();
                    }

                    if( bChkServerProcess )
                    {
                        // Edit command
                        string sStdOut = "";
                        string sCommand = GetCommand_talvitec();

                        sErrMsg = "";
                        m_iAutorgTalvitecPid = -1;

                        if (clsCommonUtil.startProcess( m_sExePath, sCommand, true, ref m_iAutorgTalvitecPid, ref sStdOut, ref sErrMsg ))
                        {
                            // Wait until the result csv file is created
                            int iCount = 0;
                            bool bWaitFileWhile= true;
                            // The fixed 5 s head start lets the server, which may have just been
                            // launched, pick up the request before polling begins.
                            System.Threading.Thread.Sleep(5000);
                            while (bWaitFileWhile)
                            {
                                System.Threading.Thread.Sleep(1000);

                                if (clsCommonUtil.chkFileExists(m_sDataPath + m_sCsvDir + m_sResultFile))
                                {
                                    bWaitFileWhile = false;
                                }

                                // Set the maximum time to wait here.
                                iCount++;
                                // The total wait is therefore 5 s plus up to 61 polls of about 1
                                // s, longer than the autorg path allows.
                                if (iCount > 60)    // 60 sec including creating csv file
                                {
                                    bRes = false;
                                    bWaitFileWhile= false;
                                    break;
                                }
                            }

                            // Get result
                            if (bRes)
                            {
                                if (GetResult(ref m_cResultData))
                                {
                                    GetAutorgVersion();
                                }
                                else
                                {
                                    bRes = false;
                                }
                            }
                        }
                        else
                        {
                            bRes = false;
                        }
                    }
                    else
                    {
                        bRes= false;
                    }
                }
                catch (Exception ex)
                {
                    ErrMsg = ex.Message;
                    ErrTrace = ex.StackTrace;
                    bRes = false;
                }
            }
            else
            {
                bRes = false;
            }

            return bRes;
        }
        
        /// <summary>
        /// Get autorg command
        /// </summary>
        /// <returns>Command arguments</returns>
        private string GetCommand_talvitec()
        {
            string sCommand = "";

            // Target csv file
            sCommand = "-o \"" + m_sDataPath + m_sCsvDir + m_sResultFile + "\"";
            // The argument order differs from GetCommand: -o comes first, then the input file. No
            // format or fitting options are passed.
            sCommand += " \"" + m_sFilePath + "\"";

            // Mono reads a backslash in the arguments as an escape, so the paths go with the system's separator.
            return sCommand.Replace('\\', Path.DirectorySeparatorChar);
        }
        #endregion
        #region Common process for autorg and autorg_talvitec
        /// <summary>
        /// Set file infomation
        /// </summary>
        /// <param name="sFilePath">Target file path</param>
        /// <param name="bTalvitec">True for autorg_talvitec</param>
        private void SetFilePath(string sFilePath, bool bTalvitec)
        {
            // This state belongs to the instance. The last analysed file also decides where
            // DeleteDataFile looks for files.
            m_sFilePath = sFilePath;
            m_sDataPath = clsCommonUtil.getDirectoryName(sFilePath);
            // Makes sure the path ends with a separator, so names can be appended directly.
            m_sDataPath = clsCommonUtil.chkPathEnd(m_sDataPath);
            m_sResultFile = GetResultFile(m_sFilePath, bTalvitec);
        }

        /// <summary>
        /// Get result file name
        /// </summary>
        /// <param name="sFile">Target file(include full pass)</param>
        /// <param name="bTalvitec">True for autorg_talvitec</param>
        /// <returns>Result file name</returns>
        private string GetResultFile(string sFile, bool bTalvitec)
        {
            string sTalvitec = "";
            if (bTalvitec)
            {
                sTalvitec = "_talvitec";
            }
            // For example, s1.dat with csv gives s1_autorg.csv, or s1_autorg_talvitec.csv in
            // talvitec mode.
            return clsCommonUtil.getFileNameWithoutExtension(sFile) + "_autorg" + sTalvitec + OUTPUT_FORMAT[(int)Format, 1];

        }

        /// <summary>
        /// Get other information than Rg, I(0), DiceNumber (for example, datalist information, measurement condition) 
        /// </summary>
        /// <param name="sOtherData">Other information</param>
        /// <param name="retData">Return data list(Tag and data)</param>
        private void GetOtherResult(string sOtherData, ref List<stAutorgOtherData> retData)
        {
            // Quotes are removed before splitting, so a quoted field that contains the separator
            // will be split anyway.
            sOtherData = sOtherData.Replace("\"", "");
            // Each field is expected to look like Tag=Value. The tag is the text before the first
            // "=", and the value is the rest after it.
            string[] strData = sOtherData.Split( Convert.ToChar(OUTPUT_FORMAT[(int)Format, 2]) );


            // Initialize error message
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                string sData;
                for (int i = 0; i < strData.Length; i++)
                {
                    stAutorgOtherData stData = new stAutorgOtherData();
                    // A field with no "=" gives -1 here. Substring then throws, and the catch
                    // keeps the entries added so far.
                    int iIndex = strData[i].IndexOf("=");
                    sData = strData[i].Substring(0, iIndex);
                    stData.sTag = sData.Trim();
                    sData = strData[i].Substring(iIndex + 1, strData[i].Length - (iIndex + 1));
                    stData.sData = sData.Trim();
                    retData.Add(stData);
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }

            return;
        }

        /// <summary>
        /// Get result
        /// </summary>
        /// <param name="retResult">Return autorg result</param>
        /// <returns>result</returns>
        public bool GetResult(ref clsAutorgResultData retResult)
        {
            bool bRes = false;
            string sErrMsg = "";

            // A fresh object replaces the caller's reference, so values from an earlier run never
            // mix with this one.
            retResult = new clsAutorgResultData();

            List<stAutorgOtherData> lstOther = new List<stAutorgOtherData>();
            lstOther.Clear();

            // Wait result file
            int iCountFile = 0;
            int iWaitFile = 0;
            List<string> lstRes = null;

            while (iWaitFile == 0)
            {
                System.Threading.Thread.Sleep(1000);

                sErrMsg = "";
                // The file is read again on each poll, because the tool may still be writing it.
                lstRes = clsCommonUtil.getListStrToFile(m_sDataPath + m_sCsvDir + m_sResultFile, ref sErrMsg);

                // Two lines are needed: line 0 is the header and line 1 is the data row for the
                // single analysed file.
                if (lstRes.Count >= 2)
                {
                    iWaitFile = 1;
                }

                // Set the maximum time to wait here.
                iCountFile++;
                // The loop gives up after 31 polls of about 1 s, and the method then returns
                // false.
                if (iCountFile > 30)    // 30 sec including creating csv file
                {
                    break;
                }

            }

            if (iWaitFile == 1)
            {
                // Columns are paired with values by position, using the separator of the current
                // Format.
                bRes = retResult.SetParam(lstRes[0], lstRes[1], OUTPUT_FORMAT[(int)Format, 2]);
            }
            else
            {
                bRes = false;
            }

            return bRes;
        }

        #endregion

        #region Delete temporary file
        /// <summary>
        /// Returns true when the file is absent or has been deleted. Any exception becomes false,
        /// with the details in ErrMsg and ErrTrace.
        /// </summary>
        private bool DeleteFile(string path)
        {
            bool bRes = false;

            FileStream fs = null;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                if (File.Exists(path))
                {
                    // Opening the file first makes a file locked by another process fail with an
                    // exception here, before any delete is attempted.
                    fs = new FileStream(path, FileMode.Open);
                    fs.Close();
                    File.Delete(path);
                }
                bRes = true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                bRes = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }

            return bRes;
        }

        /// <summary>
        /// Delete data files
        /// </summary>
        /// <param name="lstFiles">Data files(with no path)</param>
        public bool DeleteDataFile(List<string> lstFiles)
        {
            // Converts the list and uses the array overload, so the same rules apply.
            string[] arrFiles= lstFiles.ToArray();
            return DeleteDataFile(arrFiles);
        }

        /// <summary>
        /// Delete data files
        /// </summary>
        /// <param name="lstFiles">Data files(with no path)</param>
        public bool DeleteDataFile(string[] lstFiles)
        {
            bool bRes = true;

            // Each DeleteFile call resets ErrMsg. After the loop, ErrMsg describes only the last
            // failure, and it is empty if the last file was deleted.
            ErrMsg= "";
            ErrTrace = "";
            try
            {
                for (int i = 0; i < lstFiles.Length; i++)
                {
                    // Names are relative to the directory of the last analysed file. Deletion
                    // continues past a failure, and any failure makes the result false.
                    if (!DeleteFile(m_sDataPath + lstFiles[i]))
                    {
                        bRes = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                bRes = false;
            }

            return bRes;
        }
        #endregion
    }
}
