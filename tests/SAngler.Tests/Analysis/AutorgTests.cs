/*
 * Runs automatic Guinier analysis through clsFuncAutorg against the autorg programs in BIN and
 * checks the Rg, I0, point range, aggregation flag and version it reports. The constructor gives
 * each test instance a fresh temporary folder, and Dispose deletes it with everything the analysis
 * wrote there. WriteProfile puts a synthetic subtracted profile into that folder for each test.
 * The first two tests call autorg.exe by its full path. The third runs the server mode with the
 * working directory switched to BIN, and must close that server and restore the directory whatever
 * the outcome.
 */
extern alias SAnglerExe;
using System;
using System.IO;
using System.Text;
using SAnglerExe::SAngler;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>
    /// Automatic Guinier analysis as SAngler runs it (clsFuncAutorg), with the programs of stubs/Autorg in bin/.
    /// </summary>
    [Collection("SAnglerForms")]
    public class AutorgTests : IDisposable
    {
        /// <summary>
        /// Two folders above the test assembly's base directory, then bin; every test here resolves
        /// its programs from this one path.
        /// </summary>
        private static readonly string BIN = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin"));
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own randomly named
        /// folder.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());

        public AutorgTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // Recursive, so output the analysis left beside the profile goes too.
            Directory.Delete(m_sDir, true);
        }

        /// <summary>
        /// Subtracted profile of a Guinier particle (Rg 30, I0 1000, sigma 1 % of I) up to q*Rg = 3, the first
        /// iUpturn points raised by half as aggregates do.
        /// </summary>
        private string WriteProfile(int iUpturn)
        {
            // The two header lines declare Q in 1/A and a concentration of 1 ahead of the
            // tab-separated rows.
            StringBuilder sb = new StringBuilder("# X axis OutputType: Q [1/A]\n# Sample Conc: 1\n");
            for (int i = 1; i <= 100; i++)
            {
                double dQ = 0.001 * i;
                double dI = 1000 * Math.Exp(-900 * dQ * dQ / 3) * (i <= iUpturn ? 1.5 : 1);
                // Invariant culture keeps the decimal point whatever the machine's locale; sigma
                // is 1 % of I.
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:E6}\t{1:E6}\t{2:E6}\n", dQ, dI, 0.01 * dI);
            }
            // The name is the same on every call, so one profile per test folder.
            string sFile = Path.Combine(m_sDir, "sample_sub.dat");
            File.WriteAllText(sFile, sb.ToString());
            return sFile;
        }

        [Fact]
        public void AutorgFindsTheGuinierRangeAndFitsRgAndI0()
        {
            clsFuncAutorg cAutorg = new clsFuncAutorg(false, Path.Combine(BIN, "autorg.exe"));
            cAutorg.Format = emOutputFormat.Csv;
            // ErrMsg becomes the failure message when Autorg returns false.
            Assert.True(cAutorg.Autorg(WriteProfile(0)), cAutorg.ErrMsg);

            clsAutorgResultData cRes = cAutorg.m_cResultData;
            Assert.Equal(30, cRes.dRg, 6);
            Assert.Equal(1000, cRes.dI0, 3);
            // From the first point to the last with q*Rg <= 1.3 (q = 0.043).
            Assert.Equal(1, cRes.iFirstPoint);
            Assert.Equal(43, cRes.iLastPoint);
            // No upturn was written, so the flag stays 0.
            Assert.Equal(0, cRes.dAggregated);
            Assert.Equal("1.0", cAutorg.AutorgVersion);
        }

        [Fact]
        public void AutorgAnalysesAProfileInAFolderWhoseNameHasASpace()
        {
            string sDir = Path.Combine(m_sDir, "data set");
            Directory.CreateDirectory(sDir);
            string sFile = Path.Combine(sDir, "sample_sub.dat");
            // Moved rather than rewritten, so the analysed data is exactly WriteProfile(0), now
            // under a folder name containing a space.
            File.Move(WriteProfile(0), sFile);

            clsFuncAutorg cAutorg = new clsFuncAutorg(false, Path.Combine(BIN, "autorg.exe"));
            cAutorg.Format = emOutputFormat.Csv;
            Assert.True(cAutorg.Autorg(sFile), cAutorg.ErrMsg);
            Assert.Equal(30, cAutorg.m_cResultData.dRg, 6);
        }

        [Fact]
        public void AutorgTalvitecLeavesOutTheAggregatedStartThroughItsServer()
        {
            string sCwd = Environment.CurrentDirectory;
            // The working directory is switched to BIN before the server-mode instance is created
            // with an empty program path, and restored in finally.
            Environment.CurrentDirectory = BIN;
            clsFuncAutorg cAutorg = new clsFuncAutorg(true, "");
            try
            {
                cAutorg.Format = emOutputFormat.Csv;
                // The first five points carry the 1.5 times upturn.
                Assert.True(cAutorg.Autorg_talvitec(WriteProfile(5)), cAutorg.ErrMsg);

                clsAutorgResultData cRes = cAutorg.m_cResultData;
                Assert.Equal(30, cRes.dRg, 6);
                // The fit must start past the five raised points.
                Assert.True(cRes.iFirstPoint > 5, cRes.iFirstPoint.ToString());
                Assert.Equal(1, cRes.dAggregated);
                Assert.Equal("autorg_talvitec: 1.0", cAutorg.GetVerString());
            }
            finally
            {
                // The server is closed before the directory is restored, even when an assertion
                // above failed.
                cAutorg.CloseAutorg_talvitec_server();
                Environment.CurrentDirectory = sCwd;
            }
        }
    }
}
