/*
 * Calls the Python module Worker directly through pythonnet on files written by WriteEigerFiles.
 * WriteEigerFiles runs an h5py script through python3. ConfirmPython initializes the engine once
 * per process, and ImportWorker adds the py folder to sys.path and imports Worker while the GIL is
 * held. Orders built by Order go to Worker.StartThread together with a MainDataChecker callback.
 * The queue of summed frames is read after the GIL block ends, when every result the run produces
 * has been queued.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using clsImgAggrPrj;
using Python.Runtime;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>
    /// The Python module Worker (SAngler/py) read through pythonnet the way clsEigerHdfPythonFunc calls it,
    /// on a small Eiger-like master file with two data files written by h5py.
    /// </summary>
    public class WorkerTests
    {
        /// <summary>
        /// Writes test_master.h5 (iWidth x iHeight pixels, 4 x 3 unless given) linking data_000001 (3 frames, No.1-3) and
        /// data_000002 (2 frames, No.4-5). Frame k (0..4 over both files) holds 100 * k + (y * iWidth + x); pixel (3, 2) of
        /// frame 4 is 0xFFFFFFFF.
        /// </summary>
        internal static string WriteEigerFiles(string sDir, int iWidth = 4, int iHeight = 3)
        {
            // The script takes the folder, width and height from argv. The frames are uint32, so
            // 0xFFFFFFFF fits. Data file 1 stores frames[0:3] and data file 2 stores frames[3:5],
            // each with its image_nr_low and image_nr_high attributes, and the master links both
            // files through ExternalLink.
            string sScript = @"
import sys, h5py, numpy as np
d, w, h = sys.argv[1], int(sys.argv[2]), int(sys.argv[3])
frames = [np.arange(w * h, dtype=np.uint32).reshape(h, w) + 100 * k for k in range(5)]
frames[4][2, 3] = 0xFFFFFFFF
for n, (lo, hi) in enumerate([(1, 3), (4, 5)], 1):
    with h5py.File('%s/test_data_%06d.h5' % (d, n), 'w') as f:
        ds = f.create_dataset('entry/data/data', data=np.array(frames[lo - 1:hi]))
        ds.attrs['image_nr_low'] = lo
        ds.attrs['image_nr_high'] = hi
with h5py.File(d + '/test_master.h5', 'w') as f:
    for n in (1, 2):
        f['entry/data/data_%06d' % n] = h5py.ExternalLink('test_data_%06d.h5' % n, 'entry/data/data')
    det = f.create_group('entry/instrument/detector')
    det['description'] = b'Dectris EIGER2 Si 1M'
    det['detector_number'] = b'E-02-0001'
    det['detector_distance'] = 1.25
    det['beam_center_x'] = 1.5
    det['beam_center_y'] = 2.5
    det['count_time'] = 0.5
    det['frame_time'] = 0.5
    det['x_pixel_size'] = 7.5e-05
    det['sensor_material'] = b'Si'
    det['threshold_energy'] = 4000.0
    spec = det.create_group('detectorSpecific')
    spec['x_pixels_in_detector'] = w
    spec['y_pixels_in_detector'] = h
    spec['nimages'] = 5
    spec['ntrigger'] = 1
    spec['compression'] = b'bslz4'
    f['entry/instrument/beam/incident_wavelength'] = 1.0
";
            string sPy = Path.Combine(sDir, "write.py");
            File.WriteAllText(sPy, sScript);
            // Uses /usr/bin/python3 when it exists and otherwise python3 from PATH. The script
            // path and the folder are quoted so that paths containing spaces survive.
            ProcessStartInfo psi = new ProcessStartInfo(File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3",
                "\"" + sPy + "\" \"" + sDir + "\" " + iWidth + " " + iHeight);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                // Stderr is read to the end before WaitForExit, so a child that fills the pipe
                // cannot block both processes.
                string sErr = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit fails the test with the script's error output as the message.
                Assert.True(p.ExitCode == 0, sErr);
            }
            return Path.Combine(sDir, "test_master.h5");
        }

        /// <summary>Starts Python once (libpython from PYTHONNET_PYDLL, else Debian's) and frees the GIL for other threads.</summary>
        internal static void ConfirmPython()
        {
            // Locking on the type lets tests running in parallel initialize Python only once.
            lock (typeof(WorkerTests))
            {
                if (!PythonEngine.IsInitialized)
                {
                    string sDll = Environment.GetEnvironmentVariable("PYTHONNET_PYDLL");
                    // PythonDLL has to be set before Initialize, because that is when libpython is
                    // loaded.
                    Runtime.PythonDLL = string.IsNullOrEmpty(sDll) ? "libpython3.11.so.1.0" : sDll;
                    PythonEngine.Initialize();
                    // Releases the GIL that the initializing thread holds, so later Py.GIL() calls
                    // on any thread can take it.
                    PythonEngine.BeginAllowThreads();
                }
            }
        }

        private static string PyFolder([CallerFilePath] string sSource = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sSource), "..", "..", "..", "SAngler", "py"));
        }

        private static dynamic ImportWorker()
        {
            dynamic sys = Py.Import("sys");
            sys.path.append(PyFolder());
            return Py.Import("Worker");
        }

        /// <summary>
        /// Worker returns these strings as arrays of byte values. Each element is cast to int and
        /// narrowed to a byte, which throws for values outside 0 to 255, and the bytes are then
        /// decoded as UTF-8.
        /// </summary>
        private static string Text(object o)
        {
            List<byte> lst = new List<byte>();
            foreach (object c in (object[])o)
            {
                lst.Add(Convert.ToByte((int)c));
            }
            return Encoding.UTF8.GetString(lst.ToArray());
        }

        private static stMainOrder Order(int iId, string sFile, string sDatalist, params int[] arrIndexes)
        {
            // The order, the file info and the datalist info all share iId, and the datalist index
            // is always 0.
            return new stMainOrder(iId, new[] { new stEigerFileInfo(iId, sFile, new[] { new stDatalistInfo(iId, 0, sDatalist, arrIndexes) }) });
        }

        [Fact]
        public void WorkerReadsMasterFileParametersAndSumsTheFramesOfEachOrder()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "saxs_eiger_" + Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            try
            {
                string sMaster = WriteEigerFiles(sDir);
                ConfirmPython();
                Queue<stRecieveMainData> queue = new Queue<stRecieveMainData>();
                using (Py.GIL())
                {
                    dynamic worker = ImportWorker();
                    // Worker's results are Python objects, so they are compared as strings: "1"
                    // for the master file and "0" for a data file.
                    Assert.Equal("1", worker.IsMasterFile(sMaster).ToString());
                    Assert.Equal("0", worker.IsMasterFile(Path.Combine(sDir, "test_data_000001.h5")).ToString());

                    object[] arrParam = (object[])worker.GetHdfParameters(sMaster);
                    // Several positions echo the script: [5] is detector_distance 1.25 scaled to
                    // 1250, [22] and [23] are w and h, and [31] is beam_center_y.
                    Assert.Equal(34, arrParam.Length);
                    Assert.Equal(new object[] { "data_000001", "data_000002" }, (object[])arrParam[0]);
                    Assert.Equal(new object[] { 3, 2 }, (object[])arrParam[1]);
                    Assert.Equal("1250", arrParam[5].ToString());
                    Assert.Equal("E-02-0001", Text(arrParam[10]));
                    Assert.Equal("2", arrParam[16].ToString());
                    Assert.Equal("4", arrParam[22].ToString());
                    Assert.Equal("3", arrParam[23].ToString());
                    Assert.Equal("Dectris EIGER2 Si 1M", Text(arrParam[25]));
                    Assert.Equal(2.5, double.Parse(arrParam[31].ToString()));

                    object[] arrNum = (object[])worker.GetDataNum(sMaster, "data_000002");
                    // The values read back for data_000002 are its frame count 2, then its
                    // image_nr_high 5, then its image_nr_low 4, all as the script wrote them.
                    Assert.Equal(new[] { "2", "5", "4" }, Array.ConvertAll(arrNum, o => o.ToString()));

                    // Order 7: frames 0 and 2 of data_000001; order 8: frame 1 of data_000002 (frame 4 overall).
                    MainDataChecker checker = new MainDataChecker(queue, new object(), 2);
                    stMainOrder[][] arrBatches = { new[] { Order(7, sMaster, "data_000001", 0, 2), Order(8, sMaster, "data_000002", 1) } };
                    // The queue is read only after the GIL block, and both orders' results are in
                    // it by then.
                    worker.StartThread(arrBatches, 2, 4, 3, "", checker.ParallelMax, checker.ToPython());
                    // Without cancelling, CallbackEnd stays false.
                    Assert.False(checker.CallbackEnd);
                }

                Dictionary<int, stRecieveMainData> dic = new Dictionary<int, stRecieveMainData>();
                foreach (stRecieveMainData st in queue)
                {
                    dic.Add(st.Id, st);
                }
                Assert.Equal(2, dic.Count);
                Assert.Equal(4, dic[7].Width);
                Assert.Equal(3, dic[7].Height);
                // Data is indexed [y, x]. Order 7 sums frames 0 and 2 at x = 2, y = 1: (0 + 6) +
                // (200 + 6) = 212.
                Assert.Equal(0L + 200 + 2 * 6, dic[7].Data[1, 2]);
                Assert.Equal(400L + 1 * 4 + 2, dic[8].Data[1, 2]);
                // The 0xFFFFFFFF pixel comes back unsigned as a long, not as -1.
                Assert.Equal(0xFFFFFFFFL, dic[8].Data[2, 3]);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void WorkerStopsOnCancelAndSaysSo()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "saxs_eiger_" + Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            try
            {
                string sMaster = WriteEigerFiles(sDir);
                ConfirmPython();
                Queue<stRecieveMainData> queue = new Queue<stRecieveMainData>();
                MainDataChecker checker = new MainDataChecker(queue, new object(), 1);
                // With CancelOn set before StartThread, neither of the two single-order batches
                // yields a result, and CallbackEnd reports the stop.
                checker.CancelOn = true;
                using (Py.GIL())
                {
                    dynamic worker = ImportWorker();
                    stMainOrder[][] arrBatches = { new[] { Order(1, sMaster, "data_000001", 0) }, new[] { Order(2, sMaster, "data_000001", 1) } };
                    worker.StartThread(arrBatches, 2, 4, 3, "", 1, checker.ToPython());
                }
                Assert.True(checker.CallbackEnd);
                Assert.Empty(queue);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }
    }
}
