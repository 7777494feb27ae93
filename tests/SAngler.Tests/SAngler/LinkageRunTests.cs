/*
 * Runs SAngler.exe under Mono as a separate process with key=value arguments and checks the .dat
 * files it leaves, on Pilatus TIFF sets generated in a per-test temp folder. Images writes three
 * frames per folder, Run starts the process and waits for it, and Intensities reads the intensity
 * column back. The test saves a .cal first, then runs the background, then the sample with
 * basepath pointing at the background output, so the order matters: the sample run reads
 * background_all.dat written by the earlier run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>
    /// Command-line (linkage) mode: bin/SAngler.exe started with the arguments clsAuto reads, on 487 x 619 Pilatus
    /// images made here (calibration: centre 243, 309; 0.1 A; 1000 mm).
    /// </summary>
    [Collection("SAnglerForms")]
    public class LinkageRunTests : IDisposable
    {
        /// <summary>
        /// Resolved two levels above the test's base directory; it holds SAngler.exe and is also
        /// the process's working directory.
        /// </summary>
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
        /// <summary>
        /// A random suffix keeps parallel or repeated runs apart; Dispose removes the whole tree
        /// recursively.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_linkage_" + Path.GetRandomFileName());

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        /// <summary>Three images: a ripple + 10 n, and for a sample a Gaussian spot of 1000 at the centre.</summary>
        private string Images(string sName, bool bSample)
        {
            string sFolder = Directory.CreateDirectory(Path.Combine(m_sDir, "data", sName)).FullName;
            // Frame n adds 10 n, giving offsets 0, 10 and 20, so the mean of the three frames
            // equals frame 1.
            for (int n = 0; n < 3; n++)
            {
                double[][] d = new double[619][];
                for (int y = 0; y < 619; y++)
                {
                    d[y] = new double[487];
                    for (int x = 0; x < 487; x++)
                    {
                        // Squared distance from the calibration centre (243, 309); at r = 60 the
                        // spot is 1000 * e^-1, about 368.
                        double dR2 = (x - 243.0) * (x - 243.0) + (y - 309.0) * (y - 309.0);
                        d[y][x] = (x + y) % 50 + 10 * n + (bSample ? 1000 * Math.Exp(-dR2 / 3600) : 0);
                    }
                }
                // Files are named sName_0 to sName_2, which is why the background check compares
                // against b_1.
                File.WriteAllBytes(Path.Combine(sFolder, sName + "_" + n + ".tif"), new clsPilatusTif().SetImgByteData(487, 619, 4096, "", d));
            }
            return sFolder;
        }

        private int Run(params string[] arrArg)
        {
            // Arguments are joined with single spaces and not quoted, so an argument containing a
            // space would be split by the receiving process.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(BIN, "SAngler.exe") + "\" " + string.Join(" ", arrArg)) { UseShellExecute = false, WorkingDirectory = BIN };
            // Lets Mono resolve file paths regardless of case and separator.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                // 180000 ms is three minutes; the process is killed and the test fails instead of
                // hanging. The exit code is returned but the test does not check it.
                if (!p.WaitForExit(180000)) { p.Kill(); throw new TimeoutException("SAngler did not close by itself"); }
                return p.ExitCode;
            }
        }

        /// <summary>
        /// Blank and '#' lines are skipped and the second tab field is taken, so the array index
        /// counts only filled rings, not file rows.
        /// </summary>
        private static double[] Intensities(string sFile)
        {
            // A ring with no pixels is written with empty values.
            return File.ReadAllLines(sFile).Where(s => s.Length > 0 && !s.StartsWith("#")).Select(s => s.Split('\t')[1])
                       .Where(s => s.Length > 0).Select(double.Parse).ToArray();
        }

        [Fact]
        public void BackgroundThenSampleAreAveragedSubtractedAndAnalysed()
        {
            string sBase = Images("b", false), sSample = Images("s", true);
            clsConfigProcess cConf = new clsConfigProcess();
            cConf.CALIBRATION_INFO.Center = new PointF(243, 309);
            cConf.CALIBRATION_INFO.WaveLength = 0.1;
            cConf.CALIBRATION_INFO.Distance = 1000;
            cConf.CALIBRATION_INFO.PixWidth = cConf.CALIBRATION_INFO.PixHeight = 0.172;
            cConf.CALIBRATION_INFO.ImgWidth = 487;
            cConf.CALIBRATION_INFO.ImgHeight = 619;
            string sCal = Path.Combine(m_sDir, "a.cal");
            // On failure the assertion message shows cConf.ErrMsg.
            Assert.True(cConf.saveCalibration(sCal), cConf.ErrMsg);
            // The output folders are there before the runs, as the beamline makes them.
            string sAve = Path.Combine(m_sDir, "work", "ave");
            Directory.CreateDirectory(Path.Combine(sAve, "base"));
            Directory.CreateDirectory(Path.Combine(sAve, "smp"));

            // Without calfile= the run is refused: nothing is averaged.
            Run("imgpath=" + sBase, "avepath=" + Path.Combine(sAve, "base"), "datatype=base", "filetype=p", "xunit=Q[1/nm]");
            Assert.Empty(Directory.GetFiles(Path.Combine(sAve, "base")));

            // Same arguments as the refused run, plus calfile=.
            Run("imgpath=" + sBase, "avepath=" + Path.Combine(sAve, "base"), "calfile=" + sCal, "datatype=base", "filetype=p", "xunit=Q[1/nm]");
            // Each image alone, then all three into background_all: the mean of +0, +10, +20 is image 1.
            double[] arrAll = Intensities(Path.Combine(sAve, "base", "background_all.dat"));
            // More than 300 filled rings rules out a nearly empty profile passing the equality
            // below.
            Assert.True(arrAll.Length > 300);
            Assert.Equal(Intensities(Path.Combine(sAve, "base", "b_1.dat")), arrAll);

            Run("imgpath=" + sSample, "avepath=" + Path.Combine(sAve, "smp"), "calfile=" + sCal, "datatype=data", "basepath=" + Path.Combine(sAve, "base"),
                "filetype=p", "xunit=Q[1/nm]");
            // The subtracted profile lands in a subtract folder beside smp and base, not inside
            // smp.
            double[] arrSub = Intensities(Path.Combine(sAve, "subtract", "s_1_sub.dat"));
            double[] arrS = Intensities(Path.Combine(sAve, "smp", "s_1.dat")), arrB = Intensities(Path.Combine(sAve, "base", "background_all.dat"));
            // Ring 5 of the subtracted file must equal sample minus background to 6 decimal
            // places.
            Assert.Equal(arrS[5] - arrB[5], arrSub[5], 6);
            // Only result rows beginning with "00" are counted; field 8 of each is compared with
            // the Rg below.
            string[] arrRes = File.ReadAllLines(Path.Combine(sAve, "analysis", "guinier", "guinier_result.dat")).Where(s => s.StartsWith("00")).ToArray();
            Assert.Equal(4, arrRes.Length);
            // The spot exp(-r^2 / 60^2) is exp(-q^2 Rg^2 / 3) with Rg = 0.268 nm at 0.1 A and 1000 mm.
            Assert.All(arrRes, s => Assert.Equal(0.27, double.Parse(s.Split('\t')[8]), 2));
            // The run must also leave the plot image in the guinier folder.
            Assert.True(File.Exists(Path.Combine(sAve, "analysis", "guinier", "indiv_gui.png")));
        }
    }
}
