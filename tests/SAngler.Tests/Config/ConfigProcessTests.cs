/*
 * Checks that clsConfigProcess survives a round trip through its files, and checks its lookups
 * against the config files shipped with the application. The save-and-load test changes values on
 * one instance, saves them to a temp folder and reads them into a fresh instance, so every value
 * checked afterwards came back from disk. setConfCali then copies the calibration into the config.
 * Another test loads each shipped file and queries facilities, counter files, file types,
 * detectors, calibrants and output types. The last test shows that a missing user config falls
 * back to defaults, while a missing system.xml or a malformed calibration file fails with ErrMsg
 * set.
 */
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class ConfigProcessTests
    {
        /// <summary>The folder of the shipped config files (SAngler/config).</summary>
        private static string ShippedFolder([CallerFilePath] string sSource = "")
        {
            // CallerFilePath fills sSource at the call site with this source file's path. Going
            // three levels up from its folder (Config, SAngler.Tests, tests) reaches the root that
            // holds SAngler/config.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sSource), "..", "..", "..", "SAngler", "config"));
        }

        private static string NewFolder()
        {
            // Each call gives a new random folder, and the caller deletes it.
            string sDir = Path.Combine(Path.GetTempPath(), "saxs_conf_" + Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        [Fact]
        public void ChangedSettingsAndCalibrationSurviveSaveAndLoad()
        {
            string sDir = NewFolder();
            try
            {
                clsConfigProcess cPrc = new clsConfigProcess();
                // The shipped files supply a full starting state, so the only values that differ
                // are the ones set below.
                Assert.True(cPrc.loadSystem(ShippedFolder()), cPrc.ErrMsg);
                Assert.True(cPrc.loadConfig(ShippedFolder()), cPrc.ErrMsg);
                cPrc.SYSTEM_INFO.MaxParallelism = 3;
                // The setting type is stored as emSettingType flags joined with bitwise OR. After
                // reload, checkSettingType is expected to find CalcGc inside this pair and Height
                // outside it.
                cPrc.SYSTEM_INFO.PreviousSettingType = (int)(emSettingType.common | emSettingType.absgc);
                clsCustomMenu cMenu = new clsCustomMenu { MenuName = "Tools" };
                cMenu.CustomFunc.Add(new clsCustomFunc { Menu = "Fit", Exe = "fit.exe", Args = "-a" });
                cPrc.SYSTEM_INFO.PointPickViewerMenu.Add(cMenu);
                cPrc.CONFIG_INFO.Center = new PointF(243.5f, 300.25f);
                cPrc.CONFIG_INFO.WaveLength = 1.5;
                cPrc.CONFIG_INFO.Normalize.SampleCounterNo = "002";
                // The second constructor argument, -1, is what reads back as Air.Conc after
                // loading.
                cPrc.CONFIG_INFO.Air = new clsSubtractFile("air.dat", -1.0d, 1.0d);
                // Process 3 is expected to switch on both the individual and the average
                // processing, as checked after reload.
                clsRangeSpecification cRange = new clsRangeSpecification { Id = "000", Name = "ave", Process = 3 };
                cRange.RangeItem.Add(new clsFileItem { No = "000", FileName = "a.tif" });
                cPrc.CONFIG_INFO.Range.Add(cRange);
                // Autorun is saved as null, yet after reload it is an object with an empty
                // RefinePrefix, so loading supplies a default.
                cPrc.CONFIG_INFO.Autorun = null;
                cPrc.CALIBRATION_INFO.Center = new PointF(100.5f, 200.25f);
                cPrc.CALIBRATION_INFO.Distance = 2000.5;
                cPrc.CALIBRATION_INFO.WaveLength = 1.0;
                cPrc.CALIBRATION_INFO.SlopeH = 0.25;
                cPrc.CALIBRATION_INFO.PixWidth = 0.172;
                cPrc.CALIBRATION_INFO.DetectorType = "PILATUS_300K";
                string sCal = Path.Combine(sDir, "a.cal");
                // saveSystem gets the folder with a trailing separator, saveConfig gets the bare
                // folder, and saveCalibration gets a full file path. loadSystem is given a folder
                // earlier and the system.xml path below, and both forms are expected to work.
                Assert.True(cPrc.saveSystem(clsCommonUtil.chkPathEnd(sDir)), cPrc.ErrMsg);
                Assert.True(cPrc.saveConfig(sDir), cPrc.ErrMsg);
                Assert.True(cPrc.saveCalibration(sCal), cPrc.ErrMsg);

                clsConfigProcess cLoad = new clsConfigProcess();
                Assert.True(cLoad.loadSystem(clsCommonUtil.chkPathEnd(sDir) + "system.xml"), cLoad.ErrMsg);
                Assert.True(cLoad.loadConfig(sDir), cLoad.ErrMsg);
                Assert.True(cLoad.loadCalibration(sCal), cLoad.ErrMsg);
                Assert.Equal(3, cLoad.SYSTEM_INFO.MaxParallelism);
                Assert.True(cLoad.checkSettingType(cLoad.SYSTEM_INFO.PreviousSettingType, emSettingType.CalcGc));
                Assert.False(cLoad.checkSettingType(cLoad.SYSTEM_INFO.PreviousSettingType, emSettingType.Height));
                Assert.Equal("fit.exe", cLoad.SYSTEM_INFO.PointPickViewerMenu[0].CustomFunc[0].Exe);
                // PixPitch is never set in this test, so this value comes from the shipped system
                // file and survived the save and load.
                Assert.Equal("5, -3", cLoad.SYSTEM_INFO.PixPitch);
                Assert.Equal(300.25f, cLoad.CONFIG_INFO.Center.Y);
                Assert.Equal(1.5, cLoad.CONFIG_INFO.WaveLength);
                Assert.Equal("002", cLoad.CONFIG_INFO.Normalize.SampleCounterNo);
                Assert.Equal(-1.0, cLoad.CONFIG_INFO.Air.Conc);
                Assert.Equal("a.tif", cLoad.CONFIG_INFO.Range[0].RangeItem[0].FileName);
                Assert.True(cLoad.getPrcIndiv(cLoad.CONFIG_INFO.Range[0].Process) && cLoad.getPrcAverage(cLoad.CONFIG_INFO.Range[0].Process));
                // Col0 is also untouched here, so it checks that a shipped config value was
                // carried through the round trip.
                Assert.Equal("PF_I0", cLoad.CONFIG_INFO.Col0);
                Assert.Equal("", cLoad.CONFIG_INFO.Autorun.RefinePrefix);

                // setConfCali overwrites the config's centre, distance, tilt, pixel width and
                // detector type with the calibration values. For example, Y goes from 300.25 to
                // 200.25.
                cLoad.setConfCali();
                Assert.Equal(200.25f, cLoad.CONFIG_INFO.Center.Y);
                Assert.Equal(2000.5, cLoad.CONFIG_INFO.Distance);
                Assert.Equal(0.25, cLoad.CONFIG_INFO.SlopeH);
                Assert.Equal(0.172, cLoad.CONFIG_INFO.PixWidth);
                Assert.Equal("PILATUS_300K", cLoad.CONFIG_INFO.DetectorType);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void ShippedFilesLoadAndAnswerTheLookups()
        {
            clsConfigProcess cPrc = new clsConfigProcess();
            string sDir = ShippedFolder();
            // fixSpell runs on the shipped folder before any load; only its success is checked.
            Assert.True(cPrc.fixSpell(sDir));
            Assert.True(cPrc.loadSystem(sDir), cPrc.ErrMsg);
            Assert.True(cPrc.loadFacility(sDir), cPrc.ErrMsg);
            Assert.True(cPrc.loadDetector(sDir), cPrc.ErrMsg);
            Assert.True(cPrc.loadCalibrant(sDir), cPrc.ErrMsg);
            Assert.True(cPrc.loadConfig(sDir), cPrc.ErrMsg);

            clsFacility cFac = null;
            // Searching by name returns the very object stored as the second facility, not a copy.
            // The same string searched as an ID fails, so each emFacilitySearch mode matches one
            // field only.
            Assert.True(cPrc.getFacilityInfo("SPring-8, BL45XU", emFacilitySearch.name, ref cFac));
            Assert.Same(cFac, cPrc.FACILITY_INFO.Facility[1]);
            // The config's FacilityId, searched as a key, resolves the facility whose counter
            // files and split are used below.
            Assert.True(cPrc.getFacilityInfo(cPrc.CONFIG_INFO.FacilityId, emFacilitySearch.Keys, ref cFac));
            Assert.Equal("PF", cFac.Name);
            Assert.False(cPrc.getFacilityInfo("SPring-8, BL45XU", emFacilitySearch.ID, ref cFac));
            // A counter-file id is built from the facility id and a counter name. It resolves to a
            // counter file with Col 3, and back to its facility.
            string sId = cPrc.getCounterFileId(cFac.Id, "I1");
            clsCounterFile cCnt = null;
            Assert.True(cPrc.getCounterFileInfo(sId, emCounterFileSearch.ID, ref cCnt));
            Assert.Equal(3, cCnt.Col);
            Assert.Equal("PF", cPrc.getFacilityIdToCount(sId));
            string sSplit = "";
            char cSplit = ' ';
            // The facility's split setting gives a separator string and char; the shipped value
            // yields a tab. An empty setting returns false.
            Assert.True(cPrc.getCountFileSplit(cFac.Split, ref sSplit, ref cSplit));
            Assert.Equal('\t', cSplit);
            Assert.False(cPrc.getCountFileSplit("", ref sSplit, ref cSplit));

            clsFileType cType = cPrc.getFileType("Pilatus", emFileTypeSearch.Layer);
            Assert.Equal(0.172, cType.PixWidth);
            // The file type's extensions are found by mapping its id through
            // getExtensionToFileTypeId.
            Assert.Equal(new[] { ".tif", ".cbf" }, cPrc.getImgExtension(cPrc.getExtensionToFileTypeId(cType.Id)));
            Assert.Equal(619, cPrc.getDetectorType(cPrc.CONFIG_INFO.DetectorType).Height);
            // The last detector type listed under this file type counts as custom, while the
            // detector type named in the config does not.
            Assert.True(cPrc.checkDetectorTypeCustom(cType.DetectorType[cType.DetectorType.Count - 1].Id));
            Assert.False(cPrc.checkDetectorTypeCustom(cPrc.CONFIG_INFO.DetectorType));
            Assert.Equal(1, cPrc.getFileTypeIdx(cPrc.getFileType("SPring-8, BL45XU", emFileTypeSearch.Name).Id));
            Assert.Equal("Silver behenate", cPrc.getCalibrantName(cPrc.CONFIG_INFO.Calibrant));
            Assert.Equal(58.38, cPrc.CALIBRANT_INFO.Calibrant[0].D[0].Value);
            // Turning the label into an output type and back is expected to give the third entry
            // of CONFIG_OUTPUT_TYPE.
            Assert.Equal(cPrc.CONFIG_OUTPUT_TYPE[2], cPrc.getOutputType(cPrc.getOutputTypeToString("2Theta[deg]")));
        }

        [Fact]
        public void WithoutUserConfigTheDefaultsAreUsedButOtherFilesAreRequired()
        {
            string sDir = NewFolder();
            try
            {
                clsConfigProcess cPrc = new clsConfigProcess();
                // WaveLength is set to 9 first, so reading 0 afterwards proves loadConfig reset it
                // to the default.
                cPrc.CONFIG_INFO.WaveLength = 9;
                // The folder is empty, yet loadConfig still succeeds and leaves a non-null
                // Normalize.
                Assert.True(cPrc.loadConfig(sDir));
                Assert.Equal(0, cPrc.CONFIG_INFO.WaveLength);
                Assert.NotNull(cPrc.CONFIG_INFO.Normalize);
                // Unlike the config, system.xml is required: the empty folder fails and ErrMsg
                // names the file.
                Assert.False(cPrc.loadSystem(sDir));
                Assert.Contains("system.xml", cPrc.ErrMsg);
                // Content that is not XML makes loadCalibration return false with a message
                // instead of throwing.
                File.WriteAllText(Path.Combine(sDir, "b.cal"), "not xml");
                Assert.False(cPrc.loadCalibration(Path.Combine(sDir, "b.cal")));
                Assert.NotEqual("", cPrc.ErrMsg);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }
    }
}
