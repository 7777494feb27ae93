/*
 * Drives gnuplot from /usr/bin through clsFuncGnuplot: start it, set a log file, hide its window,
 * write the data, fit a line and print the result to a file that getFitResult reads. The points
 * (1, 3), (2, 5) and (3, 7) lie on y = 2x + 1, so the fit gives a = 2 and b = 1.
 */
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class GnuplotTests
    {
        [Fact]
        public void GnuplotFitsDataAndItsResultIsRead()
        {
            // The trailing separator is needed because file paths below are built by plain
            // concatenation, as in sDir + "result.txt".
            string sDir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(sDir);
            clsFuncGnuplot cGnu = new clsFuncGnuplot { ExeName = "gnuplot", ExePath = "/usr/bin/", DataPath = sDir, DataFile = "line.dat" };
            try
            {
                Assert.True(cGnu.start(), cGnu.ErrMsg);
                Assert.True(cGnu.setLogFile(sDir, "fit.log"), cGnu.ErrMsg);
                Assert.True(cGnu.hideWindow());

                string sData = "";
                // setDataFile writes the rows and returns the name of the written file in sData,
                // which the fit command then uses.
                Assert.True(cGnu.setDataFile(new string[,] { { "1", "3" }, { "2", "5" }, { "3", "7" } }, ref sData), cGnu.ErrMsg);
                string sResult = sDir + "result.txt";
                Assert.True(cGnu.executeLine(new[] {
                    "f(x) = a*x + b", "a = 1", "b = 0.5", "set fit quiet",
                    "fit f(x) '" + sData + "' via a, b",
                    "set print '" + sResult + "'", "print sprintf('a = %.3f', a)", "print sprintf('b = %.3f', b)", "unset print" }), cGnu.ErrMsg);

                List<string> arrResult = new List<string>();
                Assert.True(cGnu.getFitResult(new[] { "a", "b" }, 4, sResult, ref arrResult));
                // Four slots are asked for but only two names are given, and the unused slots come
                // back empty.
                Assert.Equal(new[] { "2.000", "1.000", "", "" }, arrResult);
                Assert.True(File.Exists(sDir + "fit.log"));
            }
            finally
            {
                // exit runs in finally, so the gnuplot process is ended even when an assertion
                // fails.
                cGnu.exit();
                Directory.Delete(sDir, true);
            }
        }
    }
}
