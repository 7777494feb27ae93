using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Loads and saves the settings of the programs and looks values up in them.
    /// Each load/save takes the folder of the file (the file name is fixed) or the file itself.
    /// </summary>
    public class clsConfigProcess
    {
        private const string SYSTEM_FILE_NAME = "system.xml";
        private const string FACILITY_FILE_NAME = "facility.xml";
        private const string DETECTOR_FILE_NAME = "detector.xml";
        private const string CALIBRANT_FILE_NAME = "calibrant.xml";
        private const string CONFIG_FILE_NAME = "config.xml";

        /// <summary>System config</summary>
        public clsSystemInfo SYSTEM_INFO = new clsSystemInfo();
        /// <summary>Facility config</summary>
        public clsFacilityInfo FACILITY_INFO = new clsFacilityInfo();
        /// <summary>Detector config</summary>
        public clsDetectorInfo DETECTOR_INFO = new clsDetectorInfo();
        /// <summary>Calibrant config</summary>
        public clsCalibrantInfo CALIBRANT_INFO = new clsCalibrantInfo();
        /// <summary>User config</summary>
        public clsConfig CONFIG_INFO = new clsConfig();
        /// <summary>Calibration (*.cal)</summary>
        public clsCalibration CALIBRATION_INFO = new clsCalibration();
        /// <summary>Region of the image</summary>
        public stImageRegion m_stImageRegion;

        /// <summary>Code of the detector models whose size the user enters</summary>
        public string CODE_CUSTOM { get; } = "CUSTOM";
        /// <summary>Units of the output; clsConfig.OutputType and emOutputType are indexes of it</summary>
        public string[] CONFIG_OUTPUT_TYPE { get; } = new string[] { "Q [1/nm]", "Q [1/A]", "2Theta [deg]" };

        /// <summary>Reason of the last failure</summary>
        public string ErrMsg { get; private set; } = "";

        #region load / save

        /// <summary>Loads the system config (folder or file).</summary>
        public bool loadSystem(string sPath)
        {
            return load(sPath, SYSTEM_FILE_NAME, ref SYSTEM_INFO);
        }

        /// <summary>Saves the system config (folder or file).</summary>
        public bool saveSystem(string sPath)
        {
            return save(sPath, SYSTEM_FILE_NAME, SYSTEM_INFO);
        }

        /// <summary>Loads the facility config (folder or file).</summary>
        public bool loadFacility(string sPath)
        {
            return load(sPath, FACILITY_FILE_NAME, ref FACILITY_INFO);
        }

        /// <summary>Loads the detector config (folder or file).</summary>
        public bool loadDetector(string sPath)
        {
            return load(sPath, DETECTOR_FILE_NAME, ref DETECTOR_INFO);
        }

        /// <summary>Loads the calibrant config (folder or file).</summary>
        public bool loadCalibrant(string sPath)
        {
            return load(sPath, CALIBRANT_FILE_NAME, ref CALIBRANT_INFO);
        }

        /// <summary>
        /// Loads the user config (folder or file). Without the file the defaults are used.
        /// </summary>
        public bool loadConfig(string sPath)
        {
            if (!File.Exists(getFilePath(sPath, CONFIG_FILE_NAME)))
            {
                ErrMsg = "";
                CONFIG_INFO = new clsConfig();
                return true;
            }
            return load(sPath, CONFIG_FILE_NAME, ref CONFIG_INFO);
        }

        /// <summary>Saves the user config (folder or file).</summary>
        public bool saveConfig(string sPath)
        {
            return save(sPath, CONFIG_FILE_NAME, CONFIG_INFO);
        }

        /// <summary>Loads a calibration file (*.cal).</summary>
        public bool loadCalibration(string sFile)
        {
            return load(sFile, null, ref CALIBRATION_INFO);
        }

        /// <summary>Saves CALIBRATION_INFO to a calibration file (*.cal).</summary>
        public bool saveCalibration(string sFile)
        {
            return save(sFile, null, CALIBRATION_INFO);
        }

        /// <summary>
        /// Mends the tag spelling of the config files in the folder. The files written by this
        /// class need no mending.
        /// </summary>
        public bool fixSpell(string sPath)
        {
            ErrMsg = "";
            return true;
        }

        /// <summary>
        /// Copies the loaded calibration into the user config.
        /// </summary>
        public void setConfCali()
        {
            CONFIG_INFO.Center = CALIBRATION_INFO.Center;
            CONFIG_INFO.WaveLength = CALIBRATION_INFO.WaveLength;
            CONFIG_INFO.Distance = CALIBRATION_INFO.Distance;
            CONFIG_INFO.SlopeH = CALIBRATION_INFO.SlopeH;
            CONFIG_INFO.SlopeV = CALIBRATION_INFO.SlopeV;
            CONFIG_INFO.PixWidth = CALIBRATION_INFO.PixWidth;
            CONFIG_INFO.PixHeight = CALIBRATION_INFO.PixHeight;
            CONFIG_INFO.ImgWidth = CALIBRATION_INFO.ImgWidth;
            CONFIG_INFO.ImgHeight = CALIBRATION_INFO.ImgHeight;
            CONFIG_INFO.FileType = CALIBRATION_INFO.FileType;
            CONFIG_INFO.DetectorType = CALIBRATION_INFO.DetectorType;
            CONFIG_INFO.ImgExtension = CALIBRATION_INFO.ImgExtension;
            CONFIG_INFO.Calibrant = CALIBRATION_INFO.Calibrant;
        }

        /// <summary>
        /// Deep copy.
        /// </summary>
        public clsConfigProcess Clone()
        {
            clsConfigProcess cRet = new clsConfigProcess();
            cRet.SYSTEM_INFO = copy(SYSTEM_INFO);
            cRet.FACILITY_INFO = copy(FACILITY_INFO);
            cRet.DETECTOR_INFO = copy(DETECTOR_INFO);
            cRet.CALIBRANT_INFO = copy(CALIBRANT_INFO);
            cRet.CONFIG_INFO = copy(CONFIG_INFO);
            cRet.CALIBRATION_INFO = copy(CALIBRATION_INFO);
            cRet.m_stImageRegion = m_stImageRegion;
            cRet.ErrMsg = ErrMsg;
            return cRet;
        }

        /// <summary>
        /// The file: sPath itself, or sFile in the folder sPath.
        /// Backslashes are read as the folder separator of the system.
        /// </summary>
        private static string getFilePath(string sPath, string sFile)
        {
            string sRet = sPath.Replace('\\', Path.DirectorySeparatorChar);
            if (sFile != null && (Directory.Exists(sRet) || sRet.EndsWith(Path.DirectorySeparatorChar.ToString())))
            {
                sRet = Path.Combine(sRet, sFile);
            }
            return sRet;
        }

        private bool load<T>(string sPath, string sFile, ref T retObj)
        {
            ErrMsg = "";
            string sFileName = getFilePath(sPath, sFile);
            if (!File.Exists(sFileName))
            {
                ErrMsg = string.Format("Error: File does not exist.[{0}]", sFileName);
                return false;
            }
            try
            {
                using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    retObj = (T)new XmlSerializer(typeof(T)).Deserialize(fs);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                return false;
            }
        }

        private bool save<T>(string sPath, string sFile, T obj)
        {
            ErrMsg = "";
            try
            {
                using (StreamWriter sw = new StreamWriter(getFilePath(sPath, sFile), false, new UTF8Encoding(false)))
                {
                    new XmlSerializer(typeof(T)).Serialize(sw, obj);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deep copy through the XML form.
        /// </summary>
        internal static T copy<T>(T obj)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                xs.Serialize(ms, obj);
                ms.Position = 0;
                return (T)xs.Deserialize(ms);
            }
        }

        #endregion

        #region lookups

        /// <summary>
        /// Facility whose Id or Name (emSearch) is sSearch.
        /// </summary>
        public bool getFacilityInfo(string sSearch, emFacilitySearch emSearch, ref clsFacility retFacility)
        {
            clsFacility cFac = FACILITY_INFO.Facility.Find(f => (emSearch == emFacilitySearch.Name ? f.Name : f.Id).Equals(sSearch));
            if (cFac == null)
            {
                ErrMsg = string.Format("Error: Facility is not found.[{0}]", sSearch);
                return false;
            }
            retFacility = cFac;
            return true;
        }

        /// <summary>
        /// Counter column, of any facility, whose Id or Name (emSearch) is sSearch.
        /// </summary>
        public bool getCounterFileInfo(string sSearch, emCounterFileSearch emSearch, ref clsCounterFile retCounter)
        {
            foreach (clsFacility cFac in FACILITY_INFO.Facility)
            {
                clsCounterFile cCnt = cFac.CounterFile.Find(c => (emSearch == emCounterFileSearch.Name ? c.Name : c.Id).Equals(sSearch));
                if (cCnt != null)
                {
                    retCounter = cCnt;
                    return true;
                }
            }
            ErrMsg = string.Format("Error: Counter is not found.[{0}]", sSearch);
            return false;
        }

        /// <summary>
        /// Counter column named sColName of the facility sFacilityId.
        /// </summary>
        public bool getCounterFileInfoToColName(string sFacilityId, string sColName, ref clsCounterFile retCounter)
        {
            clsFacility cFac = null;
            if (!getFacilityInfo(sFacilityId, emFacilitySearch.Id, ref cFac))
            {
                return false;
            }
            int idx = cFac.indexOfCounterFileToName(sColName);
            if (idx < 0)
            {
                ErrMsg = string.Format("Error: Counter is not found.[{0}]", sColName);
                return false;
            }
            retCounter = cFac.CounterFile[idx];
            return true;
        }

        /// <summary>
        /// Id of the counter column named sColName of the facility sFacilityId, "" if none.
        /// </summary>
        public string getCounterFileId(string sFacilityId, string sColName)
        {
            clsCounterFile cCnt = null;
            return getCounterFileInfoToColName(sFacilityId, sColName, ref cCnt) ? cCnt.Id : "";
        }

        /// <summary>
        /// Id of the facility holding the counter column sCounterId, "" if none.
        /// </summary>
        public string getFacilityIdToCount(string sCounterId)
        {
            clsFacility cFac = FACILITY_INFO.Facility.Find(f => f.indexOfCounterFileToId(sCounterId) >= 0);
            return cFac == null ? "" : cFac.Id;
        }

        /// <summary>
        /// Separator of the counter file columns: "tab", "comma", "space" or the character itself.
        /// </summary>
        public bool getCountFileSplit(string sSplit, ref string retSplit, ref char retChar)
        {
            switch ((sSplit ?? "").ToLower())
            {
                case "tab": retSplit = "\t"; break;
                case "comma": retSplit = ","; break;
                case "space": retSplit = " "; break;
                default: retSplit = sSplit ?? ""; break;
            }
            if (retSplit.Length != 1)
            {
                ErrMsg = string.Format("Error: Separator is not valid.[{0}]", sSplit);
                return false;
            }
            retChar = retSplit[0];
            return true;
        }

        /// <summary>
        /// Detector whose Id or Name (emSearch) is sSearch, null if none.
        /// </summary>
        public clsFileType getFileType(string sSearch, emFileTypeSearch emSearch)
        {
            return DETECTOR_INFO.FileType.Find(f => (emSearch == emFileTypeSearch.Name ? f.Name : f.Id).Equals(sSearch));
        }

        /// <summary>
        /// Index of the detector with the Id, -1 if none.
        /// </summary>
        public int getFileTypeIdx(string sId)
        {
            return DETECTOR_INFO.FileType.FindIndex(f => f.Id.Equals(sId));
        }

        /// <summary>
        /// Image extensions (comma separated) of the detector with the Id, "" if none.
        /// </summary>
        public string getExtensionToFileTypeId(string sId)
        {
            clsFileType cType = getFileType(sId, emFileTypeSearch.Id);
            return cType == null ? "" : cType.ImgExtension;
        }

        /// <summary>
        /// The extensions of a comma separated list.
        /// </summary>
        public string[] getImgExtension(string sExtension)
        {
            return Array.ConvertAll(sExtension.Split(','), s => s.Trim());
        }

        /// <summary>
        /// Image extensions of the detector whose Id or Name (emSearch) is sSearch, null if none.
        /// </summary>
        public string[] getImageExtension(string sSearch, emFileTypeSearch emSearch)
        {
            clsFileType cType = getFileType(sSearch, emSearch);
            return cType == null ? null : getImgExtension(cType.ImgExtension);
        }

        /// <summary>
        /// Detector model with the Id, null if none.
        /// </summary>
        public clsDetectorType getDetectorType(string sId)
        {
            foreach (clsFileType cType in DETECTOR_INFO.FileType)
            {
                clsDetectorType cDetc = cType.DetectorType.Find(d => d.Id.Equals(sId));
                if (cDetc != null)
                {
                    return cDetc;
                }
            }
            return null;
        }

        /// <summary>
        /// Code of a detector model Id: the part after the last '_'.
        /// </summary>
        public string getDetectorTypeId(string sId)
        {
            return sId.Substring(sId.LastIndexOf('_') + 1);
        }

        /// <summary>
        /// Whether the detector model's size is entered by the user.
        /// </summary>
        public bool checkDetectorTypeCustom(string sId)
        {
            return getDetectorTypeId(sId).Equals(CODE_CUSTOM);
        }

        /// <summary>
        /// Name of the calibrant with the Id, "" if none.
        /// </summary>
        public string getCalibrantName(string sId)
        {
            clsCalibrantItem cItem = CALIBRANT_INFO.Calibrant.Find(c => c.Id.Equals(sId));
            return cItem == null ? "" : cItem.Name;
        }

        /// <summary>
        /// Whether the process code asks for each file (bit 1).
        /// </summary>
        public bool getPrcIndiv(int iProcess)
        {
            return (iProcess & 1) != 0;
        }

        /// <summary>
        /// Whether the process code asks for the average (bit 2).
        /// </summary>
        public bool getPrcAverage(int iProcess)
        {
            return (iProcess & 2) != 0;
        }

        /// <summary>
        /// Whether the group emType is set in the flags iSettingType.
        /// </summary>
        public bool checkSettingType(int iSettingType, emSettingType emType)
        {
            return (iSettingType & (int)emType) != 0;
        }

        /// <summary>
        /// Text of the output unit, "" if none.
        /// </summary>
        public string getOutputType(emOutputType emType)
        {
            int idx = (int)emType;
            return idx >= 0 && idx < CONFIG_OUTPUT_TYPE.Length ? CONFIG_OUTPUT_TYPE[idx] : "";
        }

        /// <summary>
        /// Output unit of a text (spaces ignored), -1 if none.
        /// </summary>
        public emOutputType getOutputTypeToString(string sType)
        {
            string sFind = (sType ?? "").Replace(" ", "");
            return (emOutputType)Array.FindIndex(CONFIG_OUTPUT_TYPE, s => s.Replace(" ", "").Equals(sFind));
        }

        #endregion
    }
}
