using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// User config (config.xml): the settings of the previous run. A new object holds the defaults.
    /// </summary>
    [XmlRoot("config")]
    public class clsConfig
    {
        // Detector
        /// <summary>Detector (clsFileType.Id)</summary>
        public string FileType { get; set; } = "";
        /// <summary>Detector model (clsDetectorType.Id)</summary>
        public string DetectorType { get; set; } = "";
        /// <summary>Extension of the image files</summary>
        public string ImgExtension { get; set; } = "";
        /// <summary>Image width [px]</summary>
        public long ImgWidth { get; set; } = 0;
        /// <summary>Image height [px]</summary>
        public long ImgHeight { get; set; } = 0;
        /// <summary>Pixel width [mm/px]</summary>
        public double PixWidth { get; set; } = 0;
        /// <summary>Pixel height [mm/px]</summary>
        public double PixHeight { get; set; } = 0;

        // Calibration
        /// <summary>Beam center [px]</summary>
        public PointF Center { get; set; } = new PointF(0, 0);
        /// <summary>Wavelength [A]</summary>
        public double WaveLength { get; set; } = 0;
        /// <summary>Camera distance [mm]</summary>
        public double Distance { get; set; } = 0;
        /// <summary>Horizontal tilt [deg]</summary>
        public double SlopeH { get; set; } = 0;
        /// <summary>Vertical tilt [deg]</summary>
        public double SlopeV { get; set; } = 0;
        /// <summary>Calibrant (clsCalibrantItem.Id)</summary>
        public string Calibrant { get; set; } = "";
        /// <summary>1 = use the mask</summary>
        public int MaskFlg { get; set; } = 0;
        /// <summary>Mask file</summary>
        public string MaskFile { get; set; } = "";

        // Averaging
        /// <summary>Input folder</summary>
        public string InputFolder { get; set; } = "";
        /// <summary>Output folder</summary>
        public string OutputFolder { get; set; } = "";
        /// <summary>Unit of the output (index of clsConfigProcess.CONFIG_OUTPUT_TYPE)</summary>
        public int OutputType { get; set; } = 0;
        /// <summary>Processes of all files (bit 1 = each file, bit 2 = average)</summary>
        public int ProcessAll { get; set; } = 0;
        /// <summary>Name of the average of all files</summary>
        public string ProcessAllName { get; set; } = "";
        /// <summary>Pixel pitch</summary>
        public double PixelPitch { get; set; } = 1;
        /// <summary>Groups of files to average</summary>
        [XmlElement("Range")]
        public List<clsRangeSpecification> Range { get; set; } = new List<clsRangeSpecification>();
        /// <summary>Groups of Eiger frames to average</summary>
        [XmlElement("EigerRange")]
        public List<clsEigerEntryList> EigerRange { get; set; } = new List<clsEigerEntryList>();
        /// <summary>Filter of the Eiger files</summary>
        public string Filter { get; set; } = "";
        /// <summary>Facility (clsFacility.Id)</summary>
        public string FacilityId { get; set; } = "";
        /// <summary>Counter column I0 (clsCounterFile.Id)</summary>
        public string Col0 { get; set; } = "";
        /// <summary>Counter column I1 (clsCounterFile.Id)</summary>
        public string Col1 { get; set; } = "";
        /// <summary>Counter column of the normalization (clsCounterFile.Id)</summary>
        public string NormCol { get; set; } = "";
        /// <summary>Normalization</summary>
        public clsNormalizeInfo Normalize { get; set; } = new clsNormalizeInfo();
        /// <summary>Counter files</summary>
        [XmlElement("CounterFiles")]
        public List<clsCounterFileItem> CounterFiles { get; set; } = new List<clsCounterFileItem>();
        /// <summary>Categories</summary>
        [XmlElement("Categories")]
        public List<clsCategoryItem> Categories { get; set; } = new List<clsCategoryItem>();

        // Subtraction
        /// <summary>Air</summary>
        public clsSubtractFile Air { get; set; } = new clsSubtractFile();
        /// <summary>Cell</summary>
        public clsSubtractFile Cell { get; set; } = new clsSubtractFile();
        /// <summary>Background</summary>
        public clsSubtractFile Background { get; set; } = new clsSubtractFile();
        /// <summary>Conversion factor</summary>
        public double ConversionFactor { get; set; } = 0;
        /// <summary>Kind of the conversion factor (emAbsBaseType)</summary>
        public int ConversionFactorType { get; set; } = 0;
        /// <summary>Subtract 1: background</summary>
        public clsSubtractFile Sub1Background { get; set; } = new clsSubtractFile();
        /// <summary>Subtract 1: output folder</summary>
        public string Sub1OutputFolder { get; set; } = "";
        /// <summary>Subtract 1: samples</summary>
        [XmlElement("Sub1Samples")]
        public List<clsSubtractFile> Sub1Samples { get; set; } = new List<clsSubtractFile>();
        /// <summary>Subtract 2: output folder</summary>
        public string Sub2OutputFolder { get; set; } = "";
        /// <summary>Subtract 2: 1 = use the partial specific volume</summary>
        public int UsePsv { get; set; } = 0;
        /// <summary>Subtract 2: phi</summary>
        public double Phi { get; set; } = 0;
        /// <summary>Subtract 2: partial specific volume</summary>
        public double Psv { get; set; } = 0;
        /// <summary>Subtract 3: output folder</summary>
        public string Sub3OutputFolder { get; set; } = "";
        /// <summary>Subtract 3: number of the sample counter file</summary>
        public string Sub3SampleCounterNo { get; set; } = "";
        /// <summary>Subtract 3: samples</summary>
        [XmlElement("Sub3Samples")]
        public List<clsSubtractFile> Sub3Samples { get; set; } = new List<clsSubtractFile>();
        /// <summary>Absolute intensity by water: water file</summary>
        public string AbsWWaterFile { get; set; } = "";
        /// <summary>Absolute intensity by glassy carbon: glassy carbon file</summary>
        public string AbsGcGcFile { get; set; } = "";
        /// <summary>Average of dat files: input folder</summary>
        public string DatAverageInputFolder { get; set; } = "";
        /// <summary>Average of dat files: output folder</summary>
        public string DatAverageOutputFolder { get; set; } = "";
        /// <summary>Autorun</summary>
        public clsAutorunInfo Autorun { get; set; } = new clsAutorunInfo();

        public clsConfig()
        {
        }

        /// <summary>
        /// Deep copy of cConf.
        /// </summary>
        public clsConfig(clsConfig cConf)
        {
            clsConfig cCopy = cConf.Clone();
            foreach (PropertyInfo p in typeof(clsConfig).GetProperties())
            {
                p.SetValue(this, p.GetValue(cCopy));
            }
        }

        /// <summary>
        /// Deep copy.
        /// </summary>
        public clsConfig Clone()
        {
            return clsConfigProcess.copy(this);
        }

        /// <summary>
        /// File of the counter file with the number, "" if none.
        /// </summary>
        public string getCounterFilePath(string sNo)
        {
            clsCounterFileItem cItem = CounterFiles?.Find(c => c.No.Equals(sNo));
            return cItem == null ? "" : cItem.File;
        }
    }
}
