/*
 * Checks the transmittance, counter-file and subtraction arithmetic of the SAngler code against
 * small files written into a temporary directory. Each test instance gets its own directory
 * holding one counter file, created in the constructor and deleted with all its contents in
 * Dispose. The helper methods build dark, air and cell category data from images named in that
 * counter file, add categories for further images, and load .dat profiles written by
 * SubtractionData. Each test then compares the results with hand-traced numbers.
 */
extern alias sangler;
using System;
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;
using sangler::SAngler;
using clsDatFile = sangler::SAngler.clsDatFile;
using clsDatDataParam = sangler::SAngler.clsDatDataParam;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>
    /// Transmittance and subtraction rules of the subtraction and absolute-intensity panels.
    /// Counts: dark I0 100 / I1 10; air 1100 / 510 (ratio 0.5); cell 1100 / 260 (0.25, T 0.5);
    /// water 1100 / 210 (0.2, T 0.4); GC 1100 / 110 (0.1, T 0.2).
    /// </summary>
    public class SubtractionRulesTests : IDisposable
    {
        /// <summary>
        /// A random name gives every test instance, and so every xUnit test, its own directory, so
        /// no files are shared between tests.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_sub_" + Path.GetRandomFileName());
        private readonly string m_sCounter;

        public SubtractionRulesTests()
        {
            Directory.CreateDirectory(m_sDir);
            // Every test starts from this counter file; some tests append to it or add a second
            // counter file beside it.
            m_sCounter = SubtractionData.WriteCounter(m_sDir, "counter.txt");
        }

        public void Dispose()
        {
            // The recursive delete also removes any counter and .dat files the test added.
            Directory.Delete(m_sDir, true);
        }

        /// <summary>Category data with dark, air and cell images counted in one counter file.</summary>
        private clsCategoryDataAll NewCategoryData()
        {
            // The facility set first defines the counter layout: image name in column 1, I0 in
            // column 2 and I1 in column 3.
            clsCategoryDataAll cAll = new clsCategoryDataAll();
            cAll.SetFacility(SubtractionData.Facility());
            cAll.SetCounterFileInfo(new[] { m_sCounter }, false);
            // The same array is passed by ref to all three calls, and its contents are never
            // checked.
            string[] arrNo = null;
            cAll.SetFile(emFileCategory.Dark, new[] { Path.Combine(m_sDir, "dark.tif") });
            // Counter number "01" names the first file given to SetCounterFileInfo. Each Assert
            // fails the test if the image's row cannot be matched.
            Assert.True(cAll.SetCounterFile(emFileCategory.Dark, "01", m_sCounter, false, ref arrNo));
            cAll.SetFile(emFileCategory.Air, new[] { Path.Combine(m_sDir, "air.tif") });
            Assert.True(cAll.SetCounterFile(emFileCategory.Air, "01", m_sCounter, false, ref arrNo));
            cAll.SetFile(emFileCategory.Cell, new[] { Path.Combine(m_sDir, "cell.tif") });
            Assert.True(cAll.SetCounterFile(emFileCategory.Cell, "01", m_sCounter, false, ref arrNo));
            return cAll;
        }

        private clsCategoryDataInfo NewCategory(clsCategoryDataAll cAll, emFileCategory emCat, string sImage)
        {
            clsCategoryDataInfo cCat = new clsCategoryDataInfo(emCat);
            cCat.SetFile(new[] { Path.Combine(m_sDir, sImage) });
            cCat.CounterFile = m_sCounter;
            // The counter file is set before SetChCount so the counts for this image can be read
            // from it.
            return cAll.SetChCount(cCat, false);
        }

        private clsDatFile LoadDat(string sName, string sRows)
        {
            clsDatFile cDat = new clsDatFile();
            // With no image list, WriteDat writes neither image nor counter-file header lines.
            Assert.True(cDat.LoadDatFile(SubtractionData.WriteDat(m_sDir, sName, null, sRows)));
            return cDat;
        }

        [Fact]
        public void TransmittanceIsTheDarkCorrectedRatioOverAir()
        {
            clsCategoryDataAll cAll = NewCategoryData();
            // Traced: the cell ratio is (260-10)/(1100-100) = 0.25 and the air ratio is
            // (510-10)/1000 = 0.5, so T = 0.25/0.5 = 0.5. Air over itself gives 1.0.
            Assert.Equal(0.5, cAll.GetTransmittance(emFileCategory.Cell, 0, 1), 9);
            Assert.Equal(1.0, cAll.GetTransmittance(emFileCategory.Air, 0, 1), 9);
            // Dark has no transmittance.
            Assert.Equal(-1.0, cAll.GetTransmittance(emFileCategory.Dark, 0, 1));
        }

        [Fact]
        public void CounterFileStillBeingWrittenKeepsItsCompleteRows()
        {
            // The last row is cut short: I1 of s3.tif is not written yet.
            File.AppendAllText(m_sCounter, "s3.tif\t1100");
            clsCategoryDataAll cAll = NewCategoryData();
            Assert.Equal(0.5, cAll.GetTransmittance(emFileCategory.Cell, 0, 1), 9);
        }

        [Fact]
        public void FixedLayoutSubtractFileIsReadForPlotting()
        {
            // The rows are a date-time line, sample and background lines with Conc and Mult, two
            // data rows, two file lines and an OutputType header. The Asserts read the date token,
            // the sample Conc, the background Mult, both data rows and the column title.
            string[] arrRow = { " 12-Jan-2024 10:00:00", "sample_00001  Conc = 2.0  Mult = 1.5", " back_000001  Conc = 0.0  Mult = 0.9",
                                "  0.1000  2.000  0.100", "  0.2000  1.000  0.050", "----- sample.dat", "----- back.dat", "# OutputType: Q [1/nm]" };
            clsPlotParam cParam = new clsPlotParam();
            string sErr = "";
            Assert.True(clsDatUtil.LoadSubtractDataToAxis(arrRow, ref cParam, ref sErr), sErr);
            Assert.Equal("12-Jan-2024", cParam.Date);
            Assert.Equal(2.0, cParam.SampleConc);
            Assert.Equal(0.9, cParam.BackgroundMulti);
            Assert.Equal(2, cParam.Datas.Length);
            Assert.Equal(1.0, cParam.Datas[1].Col2);
            Assert.Equal("Q [1/nm]", cParam.Col1st);
        }

        [Fact]
        public void CounterNumberIsCheckedAgainstTheFileItNames()
        {
            clsCategoryDataAll cAll = NewCategoryData();
            // Counter file 02 has no row for the cell image.
            string sOther = Path.Combine(m_sDir, "counter2.txt");
            // The second counter file has dark and air rows but no cell.tif row.
            File.WriteAllText(sOther, "dark.tif\t100\t10\nair.tif\t1100\t510\n");
            Assert.True(cAll.SetCounterFileInfo(new[] { m_sCounter, sOther }, false));
            Assert.Equal(0, cAll.CheckCounterFile(cAll.CellData, "01", false));
            // The check returns 0 when the named file holds the cell row and 3 for counter 02,
            // which lacks it.
            Assert.Equal(3, cAll.CheckCounterFile(cAll.CellData, "02", false));
        }

        [Fact]
        public void WaterCalibrationSubtractsCellEachOverItsTransmittance()
        {
            clsCategoryDataAll cAll = NewCategoryData();
            clsAbsDataAll cAbs = new clsAbsDataAll(emAbsBaseType.Water);
            cAbs.CategoryData = cAll;
            cAbs.CategoryWater = NewCategory(cAll, emFileCategory.Water, "water.tif");
            cAbs.WaterFile = LoadDat("water.dat", "0.1\t2\t0.4\n0.2\t1\t0.2\n");
            cAbs.CellFile = LoadDat("cell.dat", "0.1\t1\t0.3\n0.2\t0.5\t0.1\n");
            // Air minus dark averaged over counters 0 and 1: (510-10)/(1100-100) = 0.5.
            double dAirRatio = cAll.AirData.GetAverageCh(cAll.DarkData, 0, 1);

            // Water T = ((210-10)/1000)/0.5 = 0.4 and cell T = 0.5. The second row is 1/0.4 -
            // 0.5/0.5 = 1.5, and the Range holds the same point as x 0.2, y 1.5.
            Assert.True(cAbs.SubtractAbs(emAbsNormColumn.None, 0, 1, dAirRatio), cAbs.ErrMsg);
            clsDatDataParam[] arrOut = cAbs.OutputFile.Data;
            // 2 / 0.4 - 1 / 0.5 = 3; SE = [(0.4 / 0.4)^2 + (0.3 / 0.5)^2]^(1/2)
            Assert.Equal(3.0, arrOut[0].Col2, 9);
            Assert.Equal(Math.Sqrt(1 + 0.36), arrOut[0].Col3, 9);
            Assert.Equal(1.5, arrOut[1].Col2, 9);
            Assert.Equal(0.2, cAbs.Range.m_stDataArr[1].dX, 9);
            Assert.Equal(1.5, cAbs.Range.m_stDataArr[1].dY, 9);

            // A one-row cell profile against the two-row water profile must make SubtractAbs fail
            // with this message.
            cAbs.CellFile = LoadDat("cell1.dat", "0.1\t1\t0.3\n");
            Assert.False(cAbs.SubtractAbs(emAbsNormColumn.None, 0, 1, dAirRatio));
            Assert.Equal("The number of data is different.", cAbs.ErrMsg);
        }

        [Fact]
        public void GlassyCarbonCalibrationSubtractsAir()
        {
            clsCategoryDataAll cAll = NewCategoryData();
            clsAbsDataAll cAbs = new clsAbsDataAll(emAbsBaseType.GlassyCarbon);
            cAbs.CategoryData = cAll;
            cAbs.CategoryGc = NewCategory(cAll, emFileCategory.Gc, "gc.tif");
            cAbs.StdFile = LoadDat("gc.dat", "0.1\t2\t0.2\n");
            cAbs.AirFile = LoadDat("air.dat", "0.1\t1\t0.1\n");
            // GC T = ((110-10)/1000)/0.5 = 0.2, and air T is 1.
            double dAirRatio = cAll.AirData.GetAverageCh(cAll.DarkData, 0, 1);

            Assert.True(cAbs.SubtractAbsGc(emAbsNormColumn.None, 0, 1, dAirRatio), cAbs.ErrMsg);
            // 2 / 0.2 - 1 / 1
            Assert.Equal(9.0, cAbs.OutputFile.Data[0].Col2, 9);
        }

        [Fact]
        public void Subtraction3TakesEachFileOverItsTransmittanceAndTheCellOnlyWidensTheError()
        {
            string sSample = SubtractionData.WriteDat(m_sDir, "s.dat", null, "0.1\t10\t1\n");
            // Every file here has a single row at q = 0.1, with sample 10, background 4 and cell
            // 3, and each error is 1.
            clsSubtract3Func cFunc = new clsSubtract3Func(emAbsBaseType.MANUAL, emOutputType.None, 2.0);
            cFunc.SetBackgroundInfo(SubtractionData.WriteDat(m_sDir, "b.dat", null, "0.1\t4\t1\n"), 1.0);
            cFunc.SetCellInfo(SubtractionData.WriteDat(m_sDir, "c.dat", null, "0.1\t3\t1\n"), 1.0);
            cFunc.UseCell = true;
            cFunc.TransmittanceBack = 0.8;
            cFunc.TransmittanceCell = 0.5;

            // The cell value 3 does not enter the mean. Only its error, 1/0.5, is added twice in
            // the squared sum, giving the 8.
            Assert.True(cFunc.SubtractSample(sSample, 1.0, 2.0, 0.5), cFunc.ErrMsg);
            // (1 / 2) * [10 * 2 / 0.5 - 4 / 0.8]
            Assert.Equal(17.5, cFunc.Data[0].Col2, 9);
            // (1 / 2) * [(1 * 2 / 0.5)^2 + (1 / 0.8)^2 + 2 * (1 / 0.5)^2]^(1/2)
            Assert.Equal(0.5 * Math.Sqrt(16 + 1.5625 + 8), cFunc.Data[0].Col3, 9);
        }

        [Fact]
        public void Subtraction2WeightsTheCellByPhiMinusOneAndItsErrorByTheSquare()
        {
            string sSample = SubtractionData.WriteDat(m_sDir, "s.dat", null, "0.1\t10\t1\n");
            // The expected values below use a phi of 0.5: 0.5 weights the background term and 0.5
            // - 1 weights the cell term.
            clsSubtract2Func cFunc = new clsSubtract2Func(emAbsBaseType.MANUAL, emOutputType.None, 2.0, false, 0, 0.5);
            cFunc.SetBackgroundInfo(SubtractionData.WriteDat(m_sDir, "b.dat", null, "0.1\t4\t1\n"), 1.0);
            cFunc.SetCellInfo(SubtractionData.WriteDat(m_sDir, "c.dat", null, "0.1\t3\t1\n"), 1.0);
            cFunc.UseCell = true;
            cFunc.TransmittanceBack = 0.8;
            cFunc.TransmittanceCell = 0.5;

            // Traced: 0.5 * (40 - 2.5 - 3) = 17.25. The squared error terms are 16 + 0.390625 + 1.
            Assert.True(cFunc.SubtractSample(sSample, 1.0, 2.0, 0.5), cFunc.ErrMsg);
            // (1 / 2) * [10 * 2 / 0.5 - 0.5 * 4 / 0.8 + (0.5 - 1) * 3 / 0.5]
            Assert.Equal(0.5 * (40 - 2.5 - 3), cFunc.Data[0].Col2, 9);
            // (1 / 2) * [(1 * 2 / 0.5)^2 + 0.5^2 * (1 / 0.8)^2 + (0.5 - 1)^2 * (1 / 0.5)^2]^(1/2)
            Assert.Equal(0.5 * Math.Sqrt(16 + 0.25 * 1.5625 + 0.25 * 4), cFunc.Data[0].Col3, 9);
        }
    }

    /// <summary>Files of the subtraction tests: counter file and averaged .dat profiles.</summary>
    internal static class SubtractionData
    {
        /// <summary>Facility PF: image name, I0, I1 separated by tabs.</summary>
        public static clsFacility Facility()
        {
            // These column numbers match the tab-separated rows that WriteCounter writes: image,
            // I0, I1.
            clsFacility cFac = new clsFacility { Id = "PF", Name = "PF", ImgCol = 1, Extension = ".txt", Split = "tab" };
            cFac.CounterFile.Add(new clsCounterFile { Id = "PF_I0", Name = "I0", Col = 2 });
            cFac.CounterFile.Add(new clsCounterFile { Id = "PF_I1", Name = "I1", Col = 3 });
            return cFac;
        }

        public static string WriteCounter(string sDir, string sName)
        {
            string sFile = Path.Combine(sDir, sName);
            // Besides the ratios in the class summary, back gives 400/1000 = 0.4, s1 gives 0.3 and
            // s2 gives 0.2. Each row ends in a newline, so a row appended later starts on its own
            // line.
            File.WriteAllText(sFile, "dark.tif\t100\t10\nair.tif\t1100\t510\ncell.tif\t1100\t260\nwater.tif\t1100\t210\n"
                                   + "gc.tif\t1100\t110\nback.tif\t1100\t410\ns1.tif\t1100\t310\ns2.tif\t1100\t210\n");
            return sFile;
        }

        /// <summary>An averaged profile; with images it names them and the counter file.</summary>
        public static string WriteDat(string sDir, string sName, string[] arrImage, string sRows, string sCounter = "")
        {
            string sFile = Path.Combine(sDir, sName);
            // Every profile starts with these two header lines.
            List<string> arrLine = new List<string> { "# Type: ImgAverage", "# X axis OutputType: Q [1/nm]" };
            if (arrImage != null)
            {
                foreach (string sImage in arrImage)
                {
                    arrLine.Add("# Image: " + Path.Combine(sDir, sImage));
                }
                // The counter-file line is written only when images are given, and it is empty
                // unless sCounter is passed.
                arrLine.Add("# Counter file: " + sCounter);
            }
            // The newline after the header puts the first caller-supplied row (x, y, error
            // separated by tabs) on its own line.
            File.WriteAllText(sFile, string.Join("\n", arrLine) + "\n" + sRows);
            return sFile;
        }
    }
}
