/*
 * Tests clsDatSubtract on tab-separated .dat files written into a temporary folder for each test.
 * One test subtracts a scaled background and cell from a sample, and the other averages several
 * files into one. WriteDat puts the two-line column header first, and the loaders read the q unit
 * back from it as the output type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class DatFileTests : IDisposable
    {
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());

        public DatFileTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        private string WriteDat(string sName, string sRows)
        {
            string sFile = Path.Combine(m_sDir, sName);
            // Rows are given with spaces for readability and turned into the tab-separated columns
            // the loader reads.
            File.WriteAllText(sFile, "# 1st. Column: q(nm^-1)\n# 2nd. Column: I(q)\n" + sRows.Replace(' ', '\t'));
            return sFile;
        }

        [Fact]
        public void SampleDatIsSubtractedByBackgroundAndCell()
        {
            clsDatSubtract cSub = new clsDatSubtract();
            // Sets up the subtractor before its background and cell files are loaded.
            cSub.initSubtraction();
            Assert.True(cSub.SUBTRACT_BACKGROUND_FILE.loadDatFile(WriteDat("bk.dat", "0.1 4 0.5\n0.2 6 1\n")));
            Assert.True(cSub.SUBTRACT_CELL_FILE.loadDatFile(WriteDat("cell.dat", "0.1 2 1\n0.2 2 1\n")));
            clsDatFile cSample = new clsDatFile();
            Assert.True(cSample.loadDatFile(WriteDat("s.dat", "0.1 10 1\n0.2 20 2\n")), cSample.ErrMsg);
            Assert.Equal("q(nm^-1)", cSample.sOutputType);
            Assert.Equal(2, cSample.arrData.Count);

            // factor = 1 - 10 * 0.7 / 1000 = 0.993
            clsSubtractResult cRes = new clsSubtractResult
            {
                dMulti = 1, dBkMulti = 1, dCellMulti = 1, dConc = 10, dPsv = 0.7, bPsv = true,
                sOutput = Path.Combine(m_sDir, "s" + cSub.SUBTRACT_FILE_EXTENSION)
            };
            Assert.True(cSub.subtractSample(cSample, ref cRes), cSub.getErrMsg());
            Assert.True(cSub.outputSubtractData(cRes, "2024/01/01"), cSub.getErrMsg());

            clsDatFile cOut = new clsDatFile();
            Assert.True(cOut.loadDatFile(cRes.sOutput), cOut.ErrMsg);
            Assert.Equal(0.1, cOut.arrData[0].dCol1);
            // The cell weight is 1 - 0.993 = 0.007, so the value is 10 - 3.972 - 0.014 = 6.014.
            Assert.Equal(10 - 0.993 * 4 - 0.007 * 2, cOut.arrData[0].dCol2, 9);
            // The errors add in quadrature, each scaled by its weight: the sample's 1, the
            // background's 0.5 * 0.993 and the cell's 1 * 0.007.
            Assert.Equal(Math.Sqrt(1 + Math.Pow(0.993 * 0.5, 2) + Math.Pow(0.007, 2)), cOut.arrData[0].dCol3, 9);
        }

        [Fact]
        public void DatFilesAreAveraged()
        {
            // b.dat has no q = 0.2 row.
            List<string> arrFile = new List<string> { WriteDat("a.dat", "0.1 10 3\n0.2 1 1\n"), WriteDat("b.dat", "0.1 20 4\n") };
            clsDatSubtract cSub = new clsDatSubtract();
            clsDatAverage cAve = new clsDatAverage { sOutputName = Path.Combine(m_sDir, "ave.dat") };
            Assert.True(cSub.setAveDatFile(arrFile, ref cAve), cSub.getErrMsg());
            Assert.Equal("q(nm^-1)", cAve.sOutput);
            Assert.True(cSub.outputDatAverageData(cAve, "2024/01/01"), cSub.getErrMsg());

            clsDatFile cOut = new clsDatFile();
            Assert.True(cOut.loadDatFile(cAve.sOutputName), cOut.ErrMsg);
            Assert.Equal(2, cOut.arrData.Count);
            // mean of 10 and 20; error of the mean sqrt(3^2 + 4^2) / 2
            Assert.Equal(15.0, cOut.arrData[0].dCol2);
            Assert.Equal(2.5, cOut.arrData[0].dCol3);
            // Only a.dat has q = 0.2, so that point is averaged over one file and stays 1.
            Assert.Equal(1.0, cOut.arrData[1].dCol2);
        }
    }
}
