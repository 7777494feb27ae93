// EigerHdfConverter stand-in: a small working replacement for the outside program EigerHdfConverter.exe,
// which SAngler starts (fmMain.StartEigerHdfConverter) to turn an Eiger HDF5 master file into an image.
// Arguments as SAngler sends them: ParentPID=<pid> Process=<name> Marshal=<marshal> HdfFile="<master.h5>" Output="<folder>".
// It sums every frame of every datalist through the Python module Worker (bin/py, the one SAngler uses),
// writes <folder>/<master file name>.tif (counts over 1e9 as -2, as SAngler reads Worker's frames) and sends
// the path back over IPC as SUBTRACT (fmMain.Ehc_OnTrance -> ReceiveEhcData, which draws it). Exit code 0 on success.
using System;
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;
using Python.Runtime;
using RemoteTrance;

namespace EigerHdfConverter
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> dicArg = new Dictionary<string, string>();
            foreach (string sArg in args)
            {
                int iPos = sArg.IndexOf('=');
                if (iPos > 0)
                {
                    dicArg[sArg.Substring(0, iPos)] = sArg.Substring(iPos + 1).Trim('"');
                }
            }
            string sHdfFile;
            string sOutput;
            if (!dicArg.TryGetValue("HdfFile", out sHdfFile) || !dicArg.TryGetValue("Output", out sOutput))
            {
                Console.Error.WriteLine("Usage: EigerHdfConverter.exe ParentPID=<pid> Process=<name> Marshal=<marshal> HdfFile=<master.h5> Output=<folder>");
                return 2;
            }

            string sImage = Path.Combine(sOutput, Path.GetFileNameWithoutExtension(sHdfFile) + ".tif");
            string sErr = Convert(sHdfFile, sImage);
            if (sErr.Length > 0)
            {
                Console.Error.WriteLine(sErr);
                return 1;
            }

            string sProcess;
            string sMarshal;
            if (dicArg.TryGetValue("Process", out sProcess) && dicArg.TryGetValue("Marshal", out sMarshal))
            {
                clsRemoteClient client = new clsRemoteClient(sProcess, sMarshal);
                if (!client.StartClient())
                {
                    Console.Error.WriteLine(client.ErrMsg);
                    return 1;
                }
                client.FileInfo.DataTrance((int)emRemoteTraceCommand.SUBTRACT, new string[] { sImage }, 0);
            }
            Console.WriteLine(sImage);
            return 0;
        }

        /// <summary>
        /// Sum of all frames of the master file written as a TIFF; the error text, or "" when done.
        /// </summary>
        private static string Convert(string sHdfFile, string sImage)
        {
            string sPyDll = Environment.GetEnvironmentVariable("PYTHONNET_PYDLL");
            Runtime.PythonDLL = string.IsNullOrEmpty(sPyDll) ? "libpython3.11.so.1.0" : sPyDll;
            PythonEngine.Initialize();

            Queue<stRecieveMainData> queue = new Queue<stRecieveMainData>();
            MainDataChecker checker = new MainDataChecker(queue, new object(), 1);
            int iWidth;
            int iHeight;
            using (Py.GIL())
            {
                dynamic sys = Py.Import("sys");
                sys.path.append(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "py"));
                dynamic worker = Py.Import("Worker");
                if (worker.IsMasterFile(sHdfFile).ToString() != "1")
                {
                    return "This file is not master file: " + sHdfFile;
                }

                object[] arrParam = (object[])worker.GetHdfParameters(sHdfFile);
                iWidth = int.Parse(arrParam[22].ToString());
                iHeight = int.Parse(arrParam[23].ToString());
                List<stDatalistInfo> lstDatalist = new List<stDatalistInfo>();
                foreach (object oName in (object[])arrParam[0])
                {
                    object[] arrNum = (object[])worker.GetDataNum(sHdfFile, oName);
                    int[] arrIndexes = new int[int.Parse(arrNum[0].ToString())];
                    for (int i = 0; i < arrIndexes.Length; i++)
                    {
                        arrIndexes[i] = i;
                    }
                    lstDatalist.Add(new stDatalistInfo(0, lstDatalist.Count, (string)oName, arrIndexes));
                }
                stMainOrder stOrder = new stMainOrder(0, new[] { new stEigerFileInfo(0, sHdfFile, lstDatalist.ToArray()) });
                worker.StartThread(new[] { new[] { stOrder } }, 1, iWidth, iHeight, "", checker.ParallelMax, checker.ToPython());
            }
            if (queue.Count == 0)
            {
                return "No image was read from " + sHdfFile;
            }

            long[,] arrSum = queue.Dequeue().Data;
            double[][] arrData = new double[iHeight][];
            for (int y = 0; y < iHeight; y++)
            {
                arrData[y] = new double[iWidth];
                for (int x = 0; x < iWidth; x++)
                {
                    arrData[y][x] = arrSum[y, x] > 1e9 ? -2 : arrSum[y, x];
                }
            }
            File.WriteAllBytes(sImage, new clsPilatusTif().SetImgByteData(iWidth, iHeight, 4096, "EigerHdfConverter: " + sHdfFile, arrData));
            return "";
        }
    }
}
