/*
 * Drives an external gnuplot process by writing command lines to its redirected standard input.
 * start launches the executable from ExePath + ExeName, keeps the Process in m_Pr and its input
 * writer in m_Sw, and places the window on Windows. execute and executeLine, and the helpers built
 * on them such as setWindowInfo, clearWindow and setLogFile, need a successful start first; exit
 * sends quit and releases both objects. setDataFile writes two-column text files for plotting,
 * getFitResult waits for a result file and pulls named values from it, and the delete methods
 * remove these files. Failures come back as false, with the exception text kept in ErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Runtime.InteropServices;

namespace clsImgAggrPrj
{
    public class clsFuncGnuplot : IDisposable
    {
        /// <summary>
        /// Used by start to place the new gnuplot window at the stored left, top, width and height;
        /// the final 1 asks for a repaint.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int MoveWindow(IntPtr hwnd, int x, int y, int nWidth, int nHeight, int bRepaint);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out Int32 lpdwProcessId);

        /// <summary>
        /// Used by hideWindow; this user32 call minimizes the window rather than destroying it.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool CloseWindow(IntPtr hWnd);

        private const String m_sVersion = "0.0.1";

        /// <summary>
        /// Joined to m_sExePath by plain concatenation in start, so a non-empty ExePath must end
        /// with a directory separator: "bin\" gives "bin\gnuplot.exe", while "bin" would give
        /// "bingnuplot.exe".
        /// </summary>
        private String m_sExeName = "gnuplot.exe";
        private String m_sExePath = "";
        private String m_sLogPath = "";
        /// <summary>
        /// Default log name; setLogFile and deleteLogFile both build m_sLogPath + m_sLogFile, so
        /// they refer to the same file as long as neither field changes in between.
        /// </summary>
        private String m_sLogFile = "sag_cali.log";
        /// <summary>
        /// Directory prefix, concatenated without a separator, for every file written by
        /// setDataFile and removed by deleteDataFile; setDataFile refuses to write when it is
        /// empty.
        /// </summary>
        private String m_sDataPath = "";
        /// <summary>
        /// File name used by the setDataFile overload without a file argument, which also refuses
        /// to write when this is empty.
        /// </summary>
        private String m_sDataFile = "";

        /// <summary>
        /// m_Pr and m_Sw are created together by start and released together by exit; every command
        /// method writes through m_Sw, so nothing can be sent before a successful start.
        /// </summary>
        private Process m_Pr;
        private StreamWriter m_Sw;

        /// <summary>
        /// Message of the most recent caught exception; it is never reset on success, so it is only
        /// meaningful right after a method returned false.
        /// </summary>
        private String m_sErrMsg = "";

        /// <summary>
        /// Window rectangle applied by start through MoveWindow; the two-argument setWindowInfo
        /// also reuses the left and top values.
        /// </summary>
        private int m_iMainLeft;
        private int m_iMainTop;
        private int m_iMainWidth;
        private int m_iMainHeight;

        public String ExeName
        {
            get
            {
                return m_sExeName;
            }
            set
            {
                m_sExeName = value;
            }
        }

        public String ExePath
        {
            get
            {
                return m_sExePath;
            }
            set
            {
                m_sExePath = value;
            }
        }

        public String LogPath
        {
            get
            {
                return m_sLogPath;
            }
            set
            {
                m_sLogPath = value;
            }
        }

        public String LogFile
        {
            get
            {
                return m_sLogFile;
            }
            set
            {
                m_sLogFile = value;
            }
        }
        public String DataPath
        {
            get
            {
                return m_sDataPath;
            }
            set
            {
                m_sDataPath = value;
            }
        }

        public String DataFile
        {
            get
            {
                return m_sDataFile;
            }
            set
            {
                m_sDataFile = value;
            }
        }

        public String ErrMsg
        {
            get
            {
                return m_sErrMsg;
            }
        }

        public String Version
        {
            get
            {
                return m_sVersion;
            }
        }

        public int MainLeft
        {
            get
            {
                return m_iMainLeft;
            }
            set
            {
                m_iMainLeft = value;
            }
        }

        public int MainTop
        {
            get
            {
                return m_iMainTop;
            }
            set
            {
                m_iMainTop = value;
            }
        }

        public int MainWidth
        {
            get
            {
                return m_iMainWidth;
            }
            set
            {
                m_iMainWidth = value;
            }
        }

        public int MainHeight
        {
            get
            {
                return m_iMainHeight;
            }
            set
            {
                m_iMainHeight = value;
            }
        }

        /// <summary>
        /// Only stores the window rectangle; no process is started until start is called.
        /// </summary>
        public clsFuncGnuplot(int left = 0, int top = 0, int width = 0, int height = 0)
        {
            m_iMainLeft = left;
            m_iMainTop = top;
            m_iMainWidth = width;
            m_iMainHeight = height;
        }

        /// <summary>
        /// Releases the writer and process object when exit was not called, but unlike exit it
        /// sends no quit command; exceptions are swallowed because one escaping a finalizer would
        /// end the application.
        /// </summary>
        ~clsFuncGnuplot()
        {
            try
            {
                if(m_Pr != null || m_Sw != null)
                {
                    m_Sw.Close();
                    m_Sw.Dispose();
                    m_Sw = null;
                    m_Pr.Close();
                    m_Pr.Dispose();
                    m_Pr = null;
                }
            }
            catch (Exception)
            {
            }
        }


        public void Dispose(){
        }

        /// <summary>
        /// Returns true once gnuplot runs and its input writer is captured; on any exception it
        /// stores the message, calls exit to release whatever was created and returns false. A
        /// non-empty path replaces ExePath for this and later starts.
        /// </summary>
        public bool start(String path = "")
        {
            bool bRet = false;
            
            if (path.Length > 0)
            {
                m_sExePath = path;
            }

            try
            {
                // Starting again while a session is open first ends the old one, so only one
                // process and writer are held at a time.
                if(m_Pr != null || m_Sw != null)
                {
                    exit();
                }

                m_Pr = new Process();
                m_Pr.StartInfo.FileName = m_sExePath + m_sExeName;
                // Redirecting standard input requires UseShellExecute to be false; commands
                // written to the stream reach gnuplot as if typed at its prompt.
                m_Pr.StartInfo.UseShellExecute = false;
                m_Pr.StartInfo.CreateNoWindow = true;
                m_Pr.StartInfo.RedirectStandardInput = true;
                m_Pr.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                m_Pr.Start();

                // Waits one second before taking the writer and reading MainWindowHandle, giving
                // the new process time to create its window; a process with no main window yet
                // reports a zero handle.
                System.Threading.Thread.Sleep(1000);

                m_Sw = m_Pr.StandardInput;

                // With the default constructor arguments the window is moved to 0,0 with size 0 by
                // 0. user32 exists on Windows only.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    MoveWindow(m_Pr.MainWindowHandle, m_iMainLeft, m_iMainTop, m_iMainWidth, m_iMainHeight, 1);
                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
                // Releases a partly created process, so a failed start leaves m_Pr and m_Sw null.
                exit();
            }
            return bRet;
        }

	// アプリケーション終了関数
        public bool exit()
        {
            // Sends quit, then closes the writer and releases the Process object, leaving both
            // fields null so start can run again. Process.Close frees the handle but does not kill
            // the process. Returns true also when nothing was open.
            bool bRet = false;

            try
            {
                if (m_Sw != null)
                {
                    // execute catches its own errors and waits 500 ms, so a failed quit still lets
                    // the writer and process be released.
                    execute("quit");
                    m_Sw.Close();
                    m_Sw.Dispose();
                    m_Sw = null;
                }

                if (m_Pr != null)
                {
                    m_Pr.Close();
                    m_Pr.Dispose();
                    m_Pr = null;
                }

                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }

	// ウィンドウ位置指定設定関数
        public bool setWindowInfo(int PosX, int PosY, int Width, int Height)
        {
            // Sends both terminal settings in one executeLine batch; e.g. PosX 10, PosY 20, Width
            // 640, Height 480 give "set terminal windows size 640, 480" followed by "set terminal
            // windows position 10, 20".
            bool bRet = false;

            String sCommand = "";
            List<String> lstCom = new List<String>();
            lstCom.Clear();

            sCommand = "set terminal windows size ";
            sCommand += Width.ToString() + ", " + Height.ToString();
            lstCom.Add(sCommand);

            sCommand = "set terminal windows position ";
            sCommand += PosX.ToString() + ", " + PosY.ToString();
            lstCom.Add(sCommand);

            bRet = executeLine(lstCom.ToArray());

            return bRet;
        }

        /// <summary>
        /// Keeps the stored MainLeft and MainTop and changes only the size.
        /// </summary>
        public bool setWindowInfo(int Width, int Height)
        {
            bool bRet = setWindowInfo(m_iMainLeft, m_iMainTop, Width, Height);
            return bRet;
        }

        /// <summary>
        /// gnuplot 座標軸を除いた表示エリアを初期化
        /// </summary>
	// ウィンドウクリア関数
        public bool clearWindow()
        {
            // Returns execute's result, which only says the command was written, not that gnuplot
            // ran it.
            bool bRet = false;
            String sCommand = "clear";
            bRet = execute(sCommand);
            return bRet;               
        }

        /// <summary>
        /// Scans every running process for one whose Id equals m_Pr.Id and returns true on the
        /// first match. An exception on one entry is written to the console and the scan goes on;
        /// when m_Pr is null every comparison throws, so the result is false.
        /// </summary>
        public bool confirmProcess()
        {
            bool bRet = false;
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                try
                {
                    if (m_Pr.Id.Equals(p.Id))
                    {
                        bRet = true;
                        break;
                    }
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine("エラー: {0}", e.Message);
                }
            }
            processes = null;
            return bRet;
        }

	// ウィンドウ非表示関数
        public bool hideWindow()
        {
            // Off Windows it returns true without touching anything; on Windows it returns
            // CloseWindow's result for gnuplot's main window handle.
            bool bRet = false;
            bRet = Environment.OSVersion.Platform != PlatformID.Win32NT || CloseWindow(m_Pr.MainWindowHandle);
            return bRet;
        }

        /// <summary>
        /// logファイル名の設定
        /// （gnuplotのfitningのみ）
        /// </summary>
        /// <param name="path">パスを取得</param>
        /// <param name="file">ファイル名を取得</param>
        /// <returns></returns>
	// logファイル名設定関数
        public bool setLogFile(String path, String file)
        {
            // Stores the path and name before sending them, so deleteLogFile later removes the
            // same file that gnuplot was told to log to.
            bool bRet = false;

            m_sLogPath = path;
            m_sLogFile = file;

            String sCommand;
            // Single quotes are doubled so the name stays inside gnuplot's single-quoted string,
            // where backslashes are literal; e.g. path "log\" and file "a'b.log" give set fit
            // logfile 'log\a''b.log'.
            sCommand = "set fit logfile '" + (m_sLogPath + m_sLogFile).Replace("'", "''") + "'";

            bRet = execute(sCommand);

            return bRet;
        }

        /// <summary>
        /// ファイルのチェックと削除
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool deleteFile(String path)
        {
            // Returns true when the file is absent or was deleted. The file is first opened with
            // FileMode.Open, which asks for read and write access, and closed again; if that open
            // or the delete throws, the message goes to ErrMsg and false is returned.
            bool bRet = false;

            FileStream fs = null;
            try
            {
                if (File.Exists(path))
                {
                    fs = new FileStream(path, FileMode.Open);
                    fs.Close();
                    File.Delete(path);
                }
                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            finally
            {
                // Closes the stream when an exception came after the open but before the close in
                // the try block.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Logファイルを削除する
        /// </summary>
        /// <returns></returns>
	// Logファイル削除関数
        public bool deleteLogFile()
        {
            // Removes the file named by the current LogPath and LogFile values, the same pair
            // setLogFile sent to gnuplot.
            bool bRet = true;
                
            try
            {
                // Logファイルの消去
                bRet = deleteFile(m_sLogPath + m_sLogFile);
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// アプリケーションで利用したデータファイル削除
        /// </summary>
        /// <param name="lstFiles"></param>
        /// <returns></returns>
	// データファイル削除関数
        public bool deleteDataFile(List<String> lstFiles)
        {
            // Converts the list and defers to the array overload; a null list throws here, outside
            // any catch.
            bool bResult = true;
            bResult = deleteDataFile(lstFiles.ToArray());
            return bResult;
        }

        /// <summary>
        /// アプリケーションで作成したデータファイル削除
        /// 処理終了したときに念のため毎回消しておきたい
        /// </summary>
        /// <param name="lstFiles"></param>
        /// <returns></returns>
	// データファイル削除関数
        public bool deleteDataFile(String[] lstFiles)
        {
            // Prefixes each name with m_sDataPath and keeps going after a failure, returning false
            // if any deletion failed; ErrMsg then holds the last failure's message. An empty array
            // returns true.
            bool bResult = true;

            try
            {
                for (int i = 0; i < lstFiles.Length; i++)
                {
                    if (!deleteFile(m_sDataPath + lstFiles[i]))
                    {
                        bResult = false;
                    }
                }
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// 単体のコマンドをGnuplotにわたす
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
	// 単体コマンド実行関数
        public bool execute(String command)
        {
            // Writes one line, flushes and waits 500 ms; true only means the line reached the
            // pipe, since gnuplot's output is never read. Before start m_Sw is null, the write
            // throws and false is returned.
            bool bRet = false;
            try
            {
                m_Sw.WriteLine(command);
                m_Sw.Flush();
                System.Threading.Thread.Sleep(500);
                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 配列でまとまったコマンドをGnuplotにわたす
        /// </summary>
        /// <param name="commands"></param>
        /// <returns></returns>
	// 複数コマンド実行関数
        public bool executeLine(String[] commands)
        {
            // Writes all lines first, then flushes and waits once, so a batch costs one 500 ms
            // pause instead of one per command; an empty array still flushes, waits and returns
            // true.
            bool bRet = false;

            try
            {
                for (int i = 0; i < commands.Length; i++)
                {
                    m_Sw.WriteLine(commands[i]);
                }
                m_Sw.Flush();
                System.Threading.Thread.Sleep(500);
                bRet = true;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }

            return bRet;
        }

	// フィット結果取得関数
        public bool getFitResult(String[] param, int iStanza, String file, ref List<String> retResult)
        {
            // Waits for file to exist, then looks up each name in param and appends its value text
            // to retResult in groups of four, leaving slots past param.Length empty. Returns false
            // when the file does not appear in time or reads as empty.
            retResult.Clear();

            bool bRet = false;

            int iLoop = 0;
            int iExist = 0;

            // 数値取得数が少なくても必ず4つずつ取得する
            int iChk = 0;
            // The group count is param.Length divided by iStanza, rounded up; e.g. 5 names and
            // iStanza 4 give 2 groups, so 8 entries with the last three empty. iStanza 0 throws
            // DivideByZeroException, which is not caught here.
            if ((param.Length % iStanza) > 0)
            {
                iChk = 1;
            }
            // 何番目の行数に何項目取得するか
            int iLine = (param.Length / iStanza) + iChk;

            // Fitting実行結果である一時ファイルが出力されるまで検知を繰り返す
            System.Console.WriteLine("Start:" + System.DateTime.Now.ToString("HH:mm:ss fff"));

            // データ出力先にデータ出力できてるか確認
            if (File.Exists(file))
            {
                iExist = 1;
            }

            // もしデータ出力先にデータがなかったらループスタート
            while (iExist == 0)
            {
                // Checks once a second and gives up after roughly ten seconds, leaving retResult
                // empty.
                System.Threading.Thread.Sleep(1000);
                // データ出力先にデータ出力できてるか確認
                if (File.Exists(file))
                {
                    iExist = 1;
                }
                iLoop++;
                if (iLoop == 10)
                {
                    // データ取出しに失敗していることを戻り値にセットして処理を抜ける
                    return bRet;
                }
            }

            System.Console.WriteLine("End:" + System.DateTime.Now.ToString("HH:mm:ss fff"));

            // 一時データを1行ごとに取得する
            List<String> listStr = getListStrToFile(file);
            // getListStrToFile returns an empty list both for an empty file and for a read error.
            if (listStr.Count == 0)
            {
                return bRet;        // 取得出来ていないので処理終了
            }

            // Stringを1行ずつ読み込みparamにセットされた値だけを1つずつ取得する
            // 配列で確保してる数値に満たない場合は値が入ってないままにしている
            String sTemp;
            for (int i = 0; i < iLine; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    sTemp = "";

                    if (listStr.Count > 0)
                    {
                        if ((i * 4) + j < param.Length)
                        {
                            // Takes the first line that begins with the name followed by " =", so
                            // later lines for the same name are ignored; a name with no such line
                            // yields an empty string.
                            sTemp = getValueToListString(listStr, param[(i * 4) + j]);
                        }
                    }
                    else
                    {
                        System.Console.WriteLine("No Target!");
                    }

                    retResult.Add(sTemp);
                }
            }



            bRet = true;

            return bRet;
        }

        /// <summary>
        /// 1列以上のデータをファイルに出力する
        /// </summary>
        /// <param name="arrData"></param>
        /// <param name="retPath"></param>
        /// <returns></returns>
	// 1列以上のデータをファイルに出力する関数
        public bool setDataFile(String[,] arrData, ref String retPath)
        {
            // Writes the first two columns of each row, separated by one space, to DataPath +
            // DataFile in Shift_JIS, replacing any existing file; e.g. row {"1", "2.5"} becomes
            // the line "1 2.5". Further columns are not written, and a one-column array throws
            // inside the try, giving false. retPath is set only on success.
            retPath = "";
            bool bRet = false;

            StreamWriter sw = null;

            // データが出力されるパス、ファイル名が指定されていないと処理終了
            if (m_sDataPath.Length == 0 || m_sDataFile.Length == 0)
            {
                // Returns false without touching ErrMsg.
                return false;
            }

            try
            {
                // ファイルが既にあったら消去する
                if (File.Exists(m_sDataPath + m_sDataFile))
                {
                    File.Delete(m_sDataPath + m_sDataFile);
                }

                // Append mode has no effect because the file was just deleted, so writing starts
                // from an empty file.
                sw = new StreamWriter(m_sDataPath + m_sDataFile, true, Encoding.GetEncoding("shift_jis"));

                // Values全部
                String sLine;
                for (int i = 0; i < arrData.GetLength(0); i++)
                {
                    sLine = arrData[i, 0] + " " + arrData[i, 1];
                    sw.WriteLine(sLine);
                }

                bRet = true;
                retPath = m_sDataPath + m_sDataFile;
                // Backslashes are doubled so the path can sit inside a double-quoted gnuplot
                // string, where backslash starts an escape; e.g. data\a.txt becomes data\\a.txt.
                retPath = retPath.Replace(@"\", @"\\");
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            finally
            {
                // Closing the writer flushes the remaining lines to disk before the path is used.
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
        /// Same as the other overload but writes to DataPath + file, so only DataPath must be set
        /// and DataFile is left unchanged.
        /// </summary>
        public bool setDataFile(String file, String[,] arrData, ref String retPath)
        {
            retPath = "";
            bool bRet = false;

            StreamWriter sw = null;

            // データが出力されるパスが指定されていないと処理終了
            if (m_sDataPath.Length == 0)
            {
                return false;
            }

            try
            {
                // ファイルが既にあったら消去する
                if (File.Exists(m_sDataPath + file))
                {
                    File.Delete(m_sDataPath + file);
                }

                sw = new StreamWriter(m_sDataPath + file, true, Encoding.GetEncoding("shift_jis"));

                // Values全部
                String sLine;
                for (int i = 0; i < arrData.GetLength(0); i++)
                {
                    sLine = arrData[i, 0] + " " + arrData[i, 1];
                    sw.WriteLine(sLine);
                }

                bRet = true;
                retPath = m_sDataPath + file;
                retPath = retPath.Replace(@"\", @"\\");
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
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

	// ファイルの中からデータ取得関数
        /// <summary>
        /// (@"Last set of iteration results" , ":")        // Fitting時にだけ使えるデータの取得
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private List<String> getTargetListStrToStreamReader(StreamReader sr, String param)
        {
            // Returns every line from the first one starting with param through the end of the
            // stream, that line included; with no match the list is empty. Lines are not trimmed
            // here, unlike the list-based helpers.
            bool bTarget = false;
            List<String> retStr = new List<string>();
            retStr.Clear();

            while (!sr.EndOfStream)
            {
                String line = sr.ReadLine();
                if (line.StartsWith(param))
                {
                    bTarget = true;
                }
                if (bTarget)
                {
                    retStr.Add(line);
                }
            }

            return retStr;
        }


        /// <summary>
        /// targetで指定した部分を切り取る
        /// 1つ目のtargetでスタート
        /// 2つ目のtargetで終了
        /// </summary>
        /// <param name="list"></param>
        /// <param name="target"></param>
        /// <returns></returns>
	// リストの中からターゲットされた文字列を抜粋関数
        private List<String> getTargetListStrToListString(List<String> list, String target)
        {
            // Collects trimmed lines from one line starting with target up to, but not including,
            // the next such line; a third marker starts collecting again. E.g. x, T1, a, T2, b,
            // T3, c gives T1, a, T3, c.
            bool bTarget = false;
            List<String> retStr = new List<string>();
            retStr.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                String line = list[i].Trim();       // 前後の空白を削除
                if (line.StartsWith(target))
                {
                    if (bTarget)
                    {
                        bTarget = false;
                    }
                    else
                    {
                        bTarget = true;
                    }
                }
                if (bTarget)
                {
                    retStr.Add(line);
                }
            }

            return retStr;
        }

        /// <summary>
        /// Treats each trimmed line of five or more asterisks as a delimiter numbered from 0 and
        /// returns the block opening at delimiter number iStanza, with its opening line but without
        /// the closing one. E.g. *****, a, *****, b, *****, c with iStanza 1 gives *****, b. Only
        /// one block is returned, because later delimiters carry higher numbers.
        /// </summary>
        private List<String> getTargetListStrToListStringStanza(int iStanza, List<String> list)
        {
            bool bTarget = false;
            List<String> retStr = new List<string>();
            retStr.Clear();

            int iCount = 0;
            Regex rg = new Regex(@"^\*{5,}");

            for (int i = 0; i < list.Count; i++)
            {
                // 前後の空白を削除
                String line = list[i].Trim();       
                if (rg.IsMatch(line))
                {
                    if (bTarget)
                    {
                        bTarget = false;
                    }
                    else
                    {
                        if (iStanza == iCount)
                        {
                            bTarget = true;
                        }
                    }
                    iCount++;
                }
                if (bTarget)
                {
                    retStr.Add(line);
                }
            }

            return retStr;
        }






        /// <summary>
        /// 指定したリストから指定文字列を切り取る
        /// </summary>
        /// <param name="list"></param>
        /// <param name="param"></param>
        /// <returns></returns>
	// リストの中から指定文字列を切り取る関数
        private String getValueToListString(List<String> list, String param)
        {
            // Returns the trimmed text after "param =" on the first line that begins with it; the
            // " =" suffix keeps name a from matching a line for ab. E.g. param a and line "a = 1.5
            // +/- 0.1" give "1.5 +/- 0.1"; no match gives an empty string.
            String retValue = "";
            String SPLIT_CHAR = " =";

            // 行中に目的となる文字列があるか確認
            for (int i = 0; i < list.Count; i++)
            {
                // 行中に目的となる文字列があるか確認
                String s = param + SPLIT_CHAR;
                if (System.Text.RegularExpressions.Regex.IsMatch(list[i], "^" + s))
                {
                    retValue = list[i].Replace(s, "").Trim();
                    break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// ファイルの中身をString型のListに1行ごとに取得する
        /// </summary>
        /// <param name="path"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private List<String> getListStrToFile(String path, String file)
        {
            return getListStrToFile(path + file);
        }
        /// <summary>
        /// Reads the whole file as Shift_JIS, splits at CRLF, CR or LF, trims each line and keeps
        /// only non-empty ones, so blank lines vanish and indexes no longer match file line
        /// numbers. Any failure clears the list, stores the message in ErrMsg and returns an empty
        /// list.
        /// </summary>
        private List<String> getListStrToFile(String file)
        {
            List<String> retStrList = new List<string>();
            retStrList.Clear();

            StreamReader sr = null;

            String[] sSplit = new[] { "\r\n", "\r", "\n" };

            String sLine = "";

            try
            {
                sr = new StreamReader(file, Encoding.GetEncoding("shift_jis"));
                sLine = sr.ReadToEnd();
                foreach (String line in sLine.Split(sSplit, StringSplitOptions.None))
                {
                    String sTemp = line.Trim();
                    if (sTemp.Length > 0)
                    {
                        retStrList.Add(sTemp);
                    }
                }
            }
            catch (System.Exception e)
            {
                m_sErrMsg = e.Message;
                retStrList.Clear();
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

            return retStrList;
        }


    }
}
