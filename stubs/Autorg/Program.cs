// Stand-in for the two automatic Guinier programs SAngler starts and that cannot be had here:
//  - ATSAS autorg:    autorg.exe <file> -o <result> -f csv|ssv [--mininterval n] [--sminrg x] [--smaxrg y], and -v;
//  - autorg_talvitec: a server (autorg_talvitec.exe) driven through its client script autorg_talvitec_client.bat:
//                     -S starts the server, -P stops it, -o <result> <file> asks it to analyse a file, -v.
// Built once as autorg.exe and copied as autorg_talvitec/autorg_talvitec.exe; the name it runs under picks the
// interface. It reads a .dat profile (q, I, sigma), finds the Guinier range (ln I linear in q^2, with
// q_min*Rg <= sminrg and q_max*Rg <= smaxrg) and fits Rg and I(0) there by weighted least squares. It writes the
// one-row table clsFuncAutorg reads back: File, Rg, Rg StDev, I(0), I(0) StDev, First point, Last point (1-based),
// Quality, Aggregated.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace Autorg
{
    /// <summary>
    /// Guinier range found in one profile and the fit on it.
    /// </summary>
    public class clsGuinierFit
    {
        public double Rg, RgStDev, I0, I0StDev, Quality;
        /// <summary>First and last point of the range, 0-based over the data lines</summary>
        public int First, Last;
        public int Aggregated;
    }

    public static class Program
    {
        private const string VERSION = "1.0";
        private const string SERVER_NAME = "autorg_talvitec";
        private const string PORT_FILE = "autorg_talvitec.port";
        private static readonly CultureInfo INV = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            string sName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            try
            {
                if (args.Length == 0)
                {
                    Console.Error.WriteLine("usage: " + sName + " <file> -o <result> [-f csv|ssv] | -v");
                    return 1;
                }
                if (args[0] == "-v")
                {
                    // clsFuncAutorg cuts the version out of these two layouts.
                    if (sName == SERVER_NAME)
                        Console.WriteLine(SERVER_NAME + " " + VERSION + " built (SAngler stand-in)");
                    else
                        Console.WriteLine("autorg " + VERSION + ", Copyright (SAngler stand-in)");
                    return 0;
                }
                if (sName != SERVER_NAME)
                {
                    return Run(args);
                }
                switch (args[0])
                {
                    case "-S": return StartServer();
                    case "--serve": return Serve();
                    default: return AskServer(args);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(sName + ": " + ex.Message);
                return 1;
            }
        }

        #region Analysis

        /// <summary>
        /// One analysis: reads the options, fits and writes the result file.
        /// </summary>
        public static int Run(string[] args)
        {
            string sFile = "", sOut = "", sFormat = "csv";
            int iMinInterval = 10;
            double dSminRg = 1.0, dSmaxRg = 1.3;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-o": sOut = args[++i]; break;
                    case "-f": sFormat = args[++i]; break;
                    case "--mininterval": iMinInterval = int.Parse(args[++i], INV); break;
                    case "--sminrg": dSminRg = double.Parse(args[++i], INV); break;
                    case "--smaxrg": dSmaxRg = double.Parse(args[++i], INV); break;
                    default: sFile = args[i]; break;
                }
            }
            if (sFile.Length == 0 || sOut.Length == 0)
            {
                throw new ArgumentException("a data file and -o <result> are needed.");
            }
            List<double[]> arrData = LoadDat(sFile);
            clsGuinierFit cFit = FindGuinier(arrData, iMinInterval, dSminRg, dSmaxRg);
            if (cFit == null)
            {
                throw new InvalidOperationException("no Guinier range found in " + sFile);
            }
            WriteResult(sOut, sFormat == "ssv" ? " " : ",", sFile, cFit);
            return 0;
        }

        /// <summary>
        /// Data lines of a .dat file: lines that start with a digit and hold q, I and sigma (tab, space or comma
        /// separated), counted as SAngler's loader counts them.
        /// </summary>
        public static List<double[]> LoadDat(string sFile)
        {
            List<double[]> arrData = new List<double[]>();
            foreach (string sRaw in File.ReadAllLines(sFile))
            {
                string sLine = sRaw.Trim();
                if (sLine.Length == 0 || !char.IsDigit(sLine[0])) continue;
                string[] arrCol = sLine.Split(new[] { '\t', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                double dQ, dI, dSig;
                if (arrCol.Length >= 3
                    && double.TryParse(arrCol[0], NumberStyles.Float, INV, out dQ)
                    && double.TryParse(arrCol[1], NumberStyles.Float, INV, out dI)
                    && double.TryParse(arrCol[2], NumberStyles.Float, INV, out dSig))
                {
                    arrData.Add(new[] { dQ, dI, dSig });
                }
            }
            return arrData;
        }

        /// <summary>
        /// Searches every range of at least iMinInterval usable points (I > 0, sigma > 0) for the fit of
        /// ln I = ln I0 - Rg^2/3 * q^2 with weights (I/sigma)^2. A range counts when its slope is negative,
        /// q_first*Rg <= dSminRg and q_last*Rg <= dSmaxRg. Quality = covered q*Rg span / dSmaxRg, divided by
        /// 1 + (reduced chi^2 - 1) where chi^2 exceeds 1; the best range wins, the longer one on a tie.
        /// Aggregated is 1 when the usable points before the range lie on average more than 3 sigma above the line.
        /// </summary>
        public static clsGuinierFit FindGuinier(List<double[]> arrData, int iMinInterval, double dSminRg, double dSmaxRg)
        {
            int n = arrData.Count;
            // Prefix sums of the weighted terms; index k holds the sums over points 0..k-1.
            double[,] arrSum = new double[n + 1, 7];
            for (int k = 0; k < n; k++)
            {
                double dQ = arrData[k][0], dI = arrData[k][1], dSig = arrData[k][2];
                bool bUse = dI > 0 && dSig > 0;
                double dW = bUse ? Math.Pow(dI / dSig, 2) : 0, dX = dQ * dQ, dY = bUse ? Math.Log(dI) : 0;
                double[] arrTerm = { bUse ? 1 : 0, dW, dW * dX, dW * dX * dX, dW * dY, dW * dX * dY, dW * dY * dY };
                for (int j = 0; j < 7; j++) arrSum[k + 1, j] = arrSum[k, j] + arrTerm[j];
            }
            clsGuinierFit cBest = null;
            int iBestCount = 0;
            double dBestA = 0, dBestB = 0;
            for (int s = 0; s < n; s++)
            {
                if (arrSum[s + 1, 0] == arrSum[s, 0]) continue;
                for (int e = s + 1; e < n; e++)
                {
                    if (arrSum[e + 1, 0] == arrSum[e, 0]) continue;
                    int iCount = (int)(arrSum[e + 1, 0] - arrSum[s, 0]);
                    if (iCount < Math.Max(iMinInterval, 3)) continue;
                    double dS = arrSum[e + 1, 1] - arrSum[s, 1], dSx = arrSum[e + 1, 2] - arrSum[s, 2];
                    double dSxx = arrSum[e + 1, 3] - arrSum[s, 3], dSy = arrSum[e + 1, 4] - arrSum[s, 4];
                    double dSxy = arrSum[e + 1, 5] - arrSum[s, 5], dSyy = arrSum[e + 1, 6] - arrSum[s, 6];
                    double dD = dS * dSxx - dSx * dSx;
                    if (!(dD > 0)) continue;
                    double dB = (dS * dSxy - dSx * dSy) / dD;
                    double dA = (dSxx * dSy - dSx * dSxy) / dD;
                    if (!(dB < 0)) continue;
                    double dRg = Math.Sqrt(-3 * dB);
                    double dQs = arrData[s][0], dQe = arrData[e][0];
                    if (dQs * dRg > dSminRg || dQe * dRg > dSmaxRg) continue;
                    double dChi = Math.Max(0, dSyy - dA * dSy - dB * dSxy) / (iCount - 2);
                    double dQuality = (dQe - dQs) * dRg / dSmaxRg / (1 + Math.Max(0, dChi - 1));
                    if (cBest == null || dQuality > cBest.Quality || (dQuality == cBest.Quality && iCount > iBestCount))
                    {
                        cBest = new clsGuinierFit
                        {
                            Rg = dRg,
                            RgStDev = 1.5 * Math.Sqrt(dS / dD) / dRg,
                            I0 = Math.Exp(dA),
                            I0StDev = Math.Exp(dA) * Math.Sqrt(dSxx / dD),
                            Quality = Math.Min(1, dQuality),
                            First = s,
                            Last = e,
                        };
                        iBestCount = iCount;
                        dBestA = dA;
                        dBestB = dB;
                    }
                }
            }
            if (cBest != null)
            {
                double dZ = 0;
                int iCnt = 0;
                for (int k = 0; k < cBest.First; k++)
                {
                    double dQ = arrData[k][0], dI = arrData[k][1], dSig = arrData[k][2];
                    if (!(dI > 0 && dSig > 0)) continue;
                    dZ += (Math.Log(dI) - (dBestA + dBestB * dQ * dQ)) * dI / dSig;
                    iCnt++;
                }
                cBest.Aggregated = (iCnt > 0 && dZ / iCnt > 3) ? 1 : 0;
            }
            return cBest;
        }

        /// <summary>
        /// Writes the header and the result row, through a temporary file so a reader never sees half a file.
        /// </summary>
        public static void WriteResult(string sOut, string sSep, string sFile, clsGuinierFit cFit)
        {
            string[] arrHead = { "File", "Rg", "Rg StDev", "I(0)", "I(0) StDev", "First point", "Last point", "Quality", "Aggregated" };
            string[] arrVal =
            {
                sFile, cFit.Rg.ToString("R", INV), cFit.RgStDev.ToString("R", INV), cFit.I0.ToString("R", INV),
                cFit.I0StDev.ToString("R", INV), (cFit.First + 1).ToString(INV), (cFit.Last + 1).ToString(INV),
                cFit.Quality.ToString("0.####", INV), cFit.Aggregated.ToString(INV),
            };
            string sTmp = sOut + ".tmp";
            File.WriteAllText(sTmp, string.Join(sSep, arrHead) + "\n" + string.Join(sSep, arrVal) + "\n");
            if (File.Exists(sOut)) File.Delete(sOut);
            File.Move(sTmp, sOut);
        }

        #endregion

        #region autorg_talvitec server

        private static string PortFile()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), PORT_FILE);
        }

        /// <summary>
        /// -S: starts "--serve" as a process of its own (its streams are not the caller's, so the caller's
        /// wait ends) and returns once the server has announced its port.
        /// </summary>
        private static int StartServer()
        {
            string sExe = Assembly.GetEntryAssembly().Location;
            ProcessStartInfo psi = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + sExe + "\" --serve")
                : new ProcessStartInfo(sExe, "--serve");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = psi.RedirectStandardOutput = psi.RedirectStandardError = true;
            File.Delete(PortFile());
            Process.Start(psi);
            for (int i = 0; i < 100 && !File.Exists(PortFile()); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            return File.Exists(PortFile()) ? 0 : 1;
        }

        /// <summary>
        /// The server: takes one request per connection (the client's arguments, one per line), answers "OK" or
        /// the error, and ends on -P.
        /// </summary>
        private static int Serve()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            File.WriteAllText(PortFile(), ((IPEndPoint)listener.LocalEndpoint).Port.ToString(INV));
            bool bRun = true;
            while (bRun)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader sr = new StreamReader(client.GetStream(), Encoding.UTF8))
                using (StreamWriter sw = new StreamWriter(client.GetStream(), new UTF8Encoding(false)))
                {
                    List<string> arrArg = new List<string>();
                    string sLine;
                    while ((sLine = sr.ReadLine()) != null && sLine.Length > 0) arrArg.Add(sLine);
                    string sAnswer = "OK";
                    if (arrArg.Count > 0 && arrArg[0] == "-P")
                    {
                        bRun = false;
                    }
                    else
                    {
                        try { Run(arrArg.ToArray()); }
                        catch (Exception ex) { sAnswer = ex.Message; }
                    }
                    sw.WriteLine(sAnswer);
                }
            }
            listener.Stop();
            File.Delete(PortFile());
            return 0;
        }

        /// <summary>
        /// Client: hands the arguments to the running server and prints its answer.
        /// </summary>
        private static int AskServer(string[] args)
        {
            if (!File.Exists(PortFile()))
            {
                throw new InvalidOperationException("the server is not running (start it with -S).");
            }
            using (TcpClient client = new TcpClient("127.0.0.1", int.Parse(File.ReadAllText(PortFile()), INV)))
            using (StreamReader sr = new StreamReader(client.GetStream(), Encoding.UTF8))
            using (StreamWriter sw = new StreamWriter(client.GetStream(), new UTF8Encoding(false)))
            {
                foreach (string s in args) sw.WriteLine(s);
                sw.WriteLine();
                sw.Flush();
                string sAnswer = sr.ReadLine() ?? "no answer";
                Console.WriteLine(sAnswer);
                return sAnswer == "OK" ? 0 : 1;
            }
        }

        #endregion
    }
}
