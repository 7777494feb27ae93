/*
 * Holds two kinds of data record. clsAutorgResultData turns one header line and one data line,
 * split on a single separator character, into typed result fields; clsFuncAutorg.GetResult passes
 * it the first two lines of a result file and uses the boolean it returns. Numeric columns that
 * fail to parse are stored as NaN, and only some of them make the parse report failure.
 * clsHdfImage carries detector image metadata and pixel rows, all set once by its full constructor
 * and read through properties with private setters. Its pixel rows are deep-copied, so the
 * caller's array stays separate.
 */
using System;
using clsImgAggrPrj;

// Namespace following coding rule
namespace SAngler
{
    // Class following coding rule
    public class clsAutorgResultData : ICloneable
    {
        #region private variable

        /// <summary>
        /// Each field holds one column of a parsed result row. SetParam fills a field only when its
        /// exact header name appears, so a column missing from the header leaves the field at its
        /// default: 0 for numbers and null for _sFile.
        /// </summary>
        private string _sFile;
        /// <summary>
        /// Rg, I(0), their standard deviations and the Q range below are strict columns: a parse
        /// failure stores NaN and makes SetParam return false.
        /// </summary>
        private double _dRg;
        private double _dRgStdev;
        private double _dI0;
        private double _dI0Stdev;
        /// <summary>
        /// Integer columns: int has no NaN, so a value that fails to parse is stored as 0, the same
        /// as these initial values.
        /// </summary>
        private int _iFirstPoint = 0;
        private int _iLastPoint= 0;
        private double _dQuality;
        private double _dAggregated;
        private double _dMinQ;
        private double _dMaxQ;
        private double _dMonoG;
        private double _dMonoRg;
        private double _dMonoD;
        /// <summary>
        /// Quality-factor scores; among them only _dQfStdevScore affects SetParam's return value.
        /// </summary>
        private double _dQfBasicQuality;
        private double _dQfPositiveScore;
        private double _dQfFitConsistency;
        private double _dQfStdevScore;
        private double _dQfQrgScore;
        /// <summary>
        /// Same integer rule as the point indices: unparsable text gives 0 and never affects
        /// SetParam's return value.
        /// </summary>
        private int _iIpiFlag= 0;
        private int _iBicoFlag= 0;
        private double _dBmRatio;
        private double _dBicoG1;
        private double _dBicoG2;
        private double _dBicoRg1;
        private double _dBicoRg2;
        private double _dBicoD1;
        private double _dBicoD2;

        #endregion

        #region Property
        /// <summary>
        /// Every property is a read-only getter, so values change only inside the class, through
        /// SetParam or the object initializer in Clone.
        /// </summary>
        public string sFile { get { return _sFile; } }
        public double dRg { get { return _dRg; } }
        public double dRgStdev { get { return _dRgStdev; } }
        public double dI0 { get { return _dI0; } }
        public double dI0Stdev { get { return _dI0Stdev; } }
        public int iFirstPoint { get { return _iFirstPoint; } }
        public int iLastPoint { get { return _iLastPoint; } }
        public double dQuality { get { return _dQuality; } }
        public double dAggregated { get { return _dAggregated; } }
        public double dMinQ { get { return _dMinQ; } }
        public double dMaxQ { get { return _dMaxQ; } }
        public double dMonoG { get { return _dMonoG; } }
        public double dMonoRg { get { return _dMonoRg; } }
        public double dMonoD { get { return _dMonoD; } }
        public double dQfBasicQuality { get { return _dQfBasicQuality; } }
        public double dQfPositiveScore { get { return _dQfPositiveScore; } }
        public double dQfFitConsistency { get { return _dQfFitConsistency; } }
        public double dQfStdevScore { get { return _dQfStdevScore; } }
        public double dQfQrgScore { get { return _dQfQrgScore; } }
        public int iIpiFlag { get { return _iIpiFlag; } }
        public int iBicoFlag { get { return _iBicoFlag; } }
        public double dBmRatio { get { return _dBmRatio; } }
        public double dBicoG1 { get { return _dBicoG1; } }
        public double dBicoG2 { get { return _dBicoG2; } }
        public double dBicoRg1 { get { return _dBicoRg1; } }
        public double dBicoRg2 { get { return _dBicoRg2; } }
        public double dBicoD1 { get { return _dBicoD1; } }
        public double dBicoD2 { get { return _dBicoD2; } }

        #endregion
        /// <summary>
        /// Returns a new, independent record. The object initializer may assign the private fields
        /// because it runs inside the class. Numeric fields are copied by value and _sFile shares
        /// the same immutable string, so a later SetParam on either object leaves the other
        /// unchanged.
        /// </summary>
        public clsAutorgResultData Clone()
        {
            // The initializer lists all 28 fields. A field added to the class must also be added
            // here, or its clones carry the default value instead of the source's.
            return new clsAutorgResultData
            {
                // "Struct copy" for all primitive type.
                _sFile = _sFile,
                _dRg = _dRg,
                _dRgStdev = _dRgStdev,
                _dI0 = _dI0,
                _dI0Stdev = _dI0Stdev,
                _iFirstPoint= _iFirstPoint,
                _iLastPoint= _iLastPoint,
                _dQuality = _dQuality,
                _dAggregated = _dAggregated,
                _dMinQ = _dMinQ,
                _dMaxQ = _dMaxQ,
                _dMonoG = _dMonoG,
                _dMonoRg = _dMonoRg,
                _dMonoD = _dMonoD,
                _dQfBasicQuality = _dQfBasicQuality,
                _dQfPositiveScore = _dQfPositiveScore,
                _dQfFitConsistency = _dQfFitConsistency,
                _dQfStdevScore = _dQfStdevScore,
                _dQfQrgScore = _dQfQrgScore,
                _iIpiFlag = _iIpiFlag,
                _iBicoFlag = _iBicoFlag,
                _dBmRatio = _dBmRatio,
                _dBicoG1 = _dBicoG1,
                _dBicoG2 = _dBicoG2,
                _dBicoRg1 = _dBicoRg1,
                _dBicoRg2 = _dBicoRg2,
                _dBicoD1 = _dBicoD1,
                _dBicoD2 = _dBicoD2,
            };
        }

        /// <summary>
        /// Explicit interface implementation: callers holding an ICloneable get the same copy typed
        /// as object, while callers holding the class see the typed Clone above.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Parses one row: the i-th header token names the column whose value is the i-th data
        /// token. Returns false if any of the nine strict numeric columns (Rg, Rg StDev, I(0), I(0)
        /// StDev, Quality, Aggregated, Min Q, Max Q, QF stdev score) fails to parse; every other
        /// column is stored without affecting the result. Fields are not reset first, so a second
        /// call keeps values from the earlier row for columns absent in the later one.
        /// </summary>
        public bool SetParam(string sHeader, string sData, string sFormat)
        {
            // Starts true and is only ever cleared, so one failed strict column is enough for the
            // whole call to return false, even if later columns parse.
            bool bRes= true;
            // Convert.ToChar needs sFormat to be exactly one character, otherwise it throws; the
            // caller passes the separator column of its format table, such as "," or " ".
            string[] strHead = sHeader.Split(Convert.ToChar(sFormat));
            // Data tokens are split the same way; the header and data lines must use the same
            // separator for the indices to line up.
            string[] strData = sData.Split(Convert.ToChar(sFormat));
            // Reused for every column; TryParse overwrites it on each call, so no value from an
            // earlier column can leak into a later one.
            double dTmp = 0;
            int iTmp = 0;

            // Walks the header tokens only. A header name not matched by any case is ignored, and
            // a repeated name lets the later column win. A matched header needs a data token at
            // the same index, or strData[i] throws IndexOutOfRangeException.
            for (int i = 0; i < strHead.Length; i++)
            {

                // Matching is exact and case-sensitive, with no trimming, so " Rg" or "rg" matches
                // nothing and the field keeps its old value.
                switch (strHead[i])
                {
                    // The file name is stored as the raw token, without trimming or parsing, so
                    // this column never fails and an empty token gives an empty string.
                    case "File":
                        _sFile = strData[i];
                        break;
                    case "Rg":
                        // Example with header "File,Rg,Quality", data "s1.dat,25.3,abc" and
                        // separator "," under a period-decimal culture: _sFile becomes "s1.dat"
                        // and _dRg becomes 25.3. "abc" makes _dQuality NaN and clears bRes, so the
                        // call returns false. Parsing follows the current culture.
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            // NaN rather than TryParse's 0 marks the field as unparsed; callers
                            // can test it with double.IsNaN, since NaN compares unequal to
                            // everything, itself included.
                            dTmp= Double.NaN;
                            bRes = false;
                        }
                        // The assignment sits after the if block, so it runs for both outcomes:
                        // the parsed value or NaN.
                        _dRg = dTmp;
                        break;
                    case "Rg StDev":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dRgStdev = dTmp;
                        break;
                    case "I(0)":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dI0 = dTmp;
                        break;
                    case "I(0) StDev":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dI0Stdev = dTmp;
                        break;
                    case "First point":
                        // Int32.TryParse sets iTmp to 0 on failure, so a bad or empty value is
                        // stored as 0 and the return value is untouched.
                        Int32.TryParse(strData[i], out iTmp);
                        _iFirstPoint = iTmp;
                        break;
                    case "Last point":
                        Int32.TryParse(strData[i], out iTmp);
                        _iLastPoint= iTmp;
                        break;
                    case "Quality":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dQuality = dTmp;
                        break;
                    case "Aggregated":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dAggregated = dTmp;
                        break;
                    case "Min Q":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dMinQ = dTmp;
                        break;
                    case "Max Q":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dMaxQ = dTmp;
                        break;
                    // From here the Mono columns store NaN on failure but, unlike the columns
                    // above, leave bRes alone, so a bad or blank value here still lets the call
                    // succeed.
                    case "Mono G":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dMonoG = dTmp;
                        break;
                    case "Mono Rg":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dMonoRg = dTmp;
                        break;
                    case "Mono d":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dMonoD = dTmp;
                        break;
                    // The QF score columns follow the same NaN-only rule, except QF stdev score
                    // further down.
                    case "QF basic quality":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dQfBasicQuality = dTmp;
                        break;
                    case "QF positive score":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dQfPositiveScore = dTmp;
                        break;
                    case "QF fit consistency":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dQfFitConsistency = dTmp;
                        break;
                    // The one QF column that also clears bRes, so a bad value here makes the whole
                    // call return false.
                    case "QF stdev score":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                            bRes = false;
                        }
                        _dQfStdevScore = dTmp;
                        break;
                    case "QF qRg score":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dQfQrgScore = dTmp;
                        break;
                    // Flag columns use the integer rule: unparsable text becomes 0.
                    case "IpI flag":
                        Int32.TryParse(strData[i], out iTmp);
                        _iIpiFlag = iTmp;
                        break;
                    case "BiCo flag":
                        Int32.TryParse(strData[i], out iTmp);
                        _iBicoFlag = iTmp;
                        break;
                    // BiCo columns store NaN on failure without touching bRes.
                    case "BiCo G1":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoG1 = dTmp;
                        break;
                    case "BiCo G2":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoG2 = dTmp;
                        break;
                    case "BiCo Rg1":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoRg1 = dTmp;
                        break;
                    case "BiCo Rg2":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoRg2 = dTmp;
                        break;
                    case "BiCo d1":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoD1= dTmp;
                        break;
                    case "BiCo d2":
                        if (!Double.TryParse(strData[i], out dTmp))
                        {
                            dTmp = Double.NaN;
                        }
                        _dBicoD2 = dTmp;
                        break;
                }
            }

            // True when every strict column that appeared parsed, including when none of them
            // appeared at all; a NaN stored for a lenient column does not change it.
            return bRes;
        }
    }

}

// Namespace following coding rule
namespace SAngler
{
    // Class following coding rule
    public class clsHdfImage
    {
        #region Public member

        /// <summary>
        /// Order
        /// </summary>
        public stMainOrder Order { get; private set; }

        /// <summary>
        /// Created tag
        /// </summary>
        public string TagName { get; private set; } = "";

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; private set; } = "";

        /// <summary>
        /// Width of image
        /// </summary>
        public long DataWidth { get; private set; }

        /// <summary>
        /// Height of image
        /// </summary>
        public long DataHeight { get; private set; }

        /// <summary>
        /// Incident wave length
        /// </summary>
        public double IncidentWavelength { get; private set; }

        /// <summary>
        /// Beam center x position
        /// </summary>
        public double BeamCenterX { get; private set; }

        /// <summary>
        /// Beam center y portion
        /// </summary>
        public double BeamCenterY { get; private set; }

        // EIGER
        /// <summary>
        /// Bit depth image
        /// </summary>
        public int BitDepthImage { get; private set; }

        /// <summary>
        /// Bit depth readout
        /// </summary>
        public int BitDepthReadout { get; private set; }

        /// <summary>
        /// Count time(Exposure time)
        /// </summary>
        public double CountTime { get; private set; }

        /// <summary>
        /// Compression
        /// </summary>
        public string Compression { get; private set; } = "";

        /// <summary>
        /// Auto summation enable <br />
        /// true: Enable <br />
        /// false: Disable <br />
        /// </summary>
        public int AutoSummation { get; private set; }

        /// <summary>
        /// Countrate correction count cutoff
        /// </summary>
        public long CountrateCorrectionCountCutoff { get; private set; }

        /// <summary>
        /// Data collection date
        /// </summary>
        public string DataCollectionDate { get; private set; } = "";

        /// <summary>
        /// Eiger fw version
        /// </summary>
        public string EigerFwVersion { get; private set; } = "";

        /// <summary>
        /// Frame count time(Exposure time in burst trigger)
        /// </summary>
        public double FrameCountTime { get; private set; }

        /// <summary>
        /// Frame period(Exposure period in burst trigger) <br />
        /// When the detector is used without using the signal interlocked with X-ray irradiation, this value becomes effective.<br />
        /// </summary>
        public double FramePeriod { get; private set; }

        /// <summary>
        ///  Number of capture
        /// </summary>
        public int NImages { get; private set; }

        /// <summary>
        ///  Number of Trigger
        /// </summary>
        public int NTrigger { get; private set; }

        /// <summary>
        /// Number of excluded pixels
        /// </summary>
        public long NumberOfExcludedPixels { get; private set; }

        /// <summary>
        /// Photon energy
        /// </summary>
        public double PhotonEnergy { get; private set; }

        /// <summary>
        /// Software version
        /// </summary>
        public string SoftwareVersion { get; private set; } = "";

        /// <summary>
        /// Trigger mode
        /// </summary>
        public string TriggerMode { get; private set; }= "";

        /// <summary>
        /// X Pixel In Detector
        /// </summary>
        public int XPixelsInDetector { get; private set; }

        /// <summary>
        /// Y Pixel In Detector
        /// </summary>
        public int YPixelsInDetector { get; private set; }

        /// <summary>
        /// Detector Distance
        /// </summary>
        public double DetectorDistance { get; private set; }

        /// <summary>
        /// Detector number
        /// </summary>
        public string DetectorNumber { get; private set; } = "";

        /// <summary>
        /// Detector Readout Time
        /// </summary>
        public double DetectorReadoutTime { get; private set; }

        /// <summary>
        /// Frame Time
        /// </summary>
        public double FrameTime { get; private set; }

        /// <summary>
        /// Pixel mask applied
        /// </summary>
        public int PixelMaskApplied { get; private set; }

        /// <summary>
        /// Sensor material
        /// </summary>
        public string SensorMaterial { get; private set; } = "";


        /// <summary>
        /// Sensor thickness
        /// </summary>
        public double SensorThickness { get; private set; }

        /// <summary>
        /// Threshold energy
        /// </summary>
        
        public double ThresholdEnergy { get; private set; }

        /// <summary>
        /// X pixel size
        /// </summary>
        public double XPixelSize { get; private set; }

        /// <summary>
        /// Y pixel size
        /// </summary>
        public double YPixelSize { get; private set; }

        /// <summary>
        /// Binery data
        /// </summary>
        public double[][] Data { get; private set; }

        /// <summary>
        /// Filled from the last constructor argument; stays empty after the parameterless
        /// constructor.
        /// </summary>
        public string Model { get; private set; } = "";

        /// <summary>
        /// Error message
        /// </summary>
        /// <value>Set error message</value>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        #endregion

        #region public method
        /// <summary>
        /// Generate<br />
        /// </summary>
        public clsHdfImage()
        {
        }

        /// <summary>
        /// Generate<br />
        /// </summary>
        /// <param name="sTagName">Created tag</param>
        /// <param name="dIncidentWavelength">incident wave length</param>
        /// <param name="dBeamCenterX">Beam center x position</param>
        /// <param name="dBeamCenterY">Beam center y position</param>
        /// <param name="iBitDepthImage">Bit depth image</param>
        /// <param name="iBitDepthReadout">Bit depth readout</param>
        /// <param name="dCountTime">Count time</param>
        /// <param name="sDescription">Description</param>
        /// <param name="iAutoSummation">Auto summation:1 enable, 0 unenable</param>
        /// <param name="sCompression">compression</param>
        /// <param name="lCountrateCorrectionCountCutoff">Countrate Correction Count Cutoff</param>
        /// <param name="sDataCollectionDate">Data Collection Date</param>
        /// <param name="sEigerFwVersion">Eiger firm ware version</param>
        /// <param name="dFrameCountTime">Frame count Time(Exposure time of measurement. When using a shutter, it is not entered.)</param>
        /// <param name="dFramePeriod">Frame Period</param>
        /// <param name="iNImages">Number of Images</param>
        /// <param name="iNTrigger">Number of Trigger</param>
        /// <param name="lNumberOfExcludedPixels">Number of excluded pixels</param>
        /// <param name="dPhotonEnergy">Photon energy</param>
        /// <param name="sSoftwareVersion">Software version</param>
        /// <param name="sTriggerMode">Trigger mode</param>
        /// <param name="iXPixelsInDetector">X Pixels In Detector</param>
        /// <param name="iYPixelsInDetector">Y Pixels In Detector</param>
        /// <param name="dDetectorDictance">Detector Distance</param>
        /// <param name="sDetectorNumber">Detector number</param>
        /// <param name="dDetectorReadoutTime">Detector Readout time</param>
        /// <param name="dFrameTime">Frame Time</param>
        /// <param name="iPixelMaskApplied">Pixel mask applied</param>
        /// <param name="sSensorMaterial">Sensor material</param>
        /// <param name="dSensorThickness">Sensor thickness</param>
        /// <param name="dThresholdEnergy">Threshold energy</param>
        /// <param name="dXPixelSize">X pixel size</param>
        /// <param name="dYPixelSize">Y pixel size</param>
        /// <param name="stOrder">Order </param>
        /// <param name="arrData">Binary data</param>
        /// <param name="sModel">Model</param>
        public clsHdfImage(string sTagName, double dIncidentWavelength, double dBeamCenterX, double dBeamCenterY, int iBitDepthImage, int iBitDepthReadout, double dCountTime, string sDescription, int iAutoSummation, string sCompression, long lCountrateCorrectionCountCutoff, string sDataCollectionDate, string sEigerFwVersion, double dFrameCountTime, double dFramePeriod, int iNImages, int iNTrigger, long lNumberOfExcludedPixels, double dPhotonEnergy, string sSoftwareVersion, string sTriggerMode, int iXPixelsInDetector, int iYPixelsInDetector, double dDetectorDictance, string sDetectorNumber, double dDetectorReadoutTime, double dFrameTime, int iPixelMaskApplied, string sSensorMaterial, double dSensorThickness, double dThresholdEnergy, double dXPixelSize, double dYPixelSize, stMainOrder stOrder, double[][] arrData, string sModel)
        {
            // Scalar arguments are stored unchanged, with no range or null checks, so a null
            // string argument replaces the empty-string default with null.
            TagName = sTagName;
            IncidentWavelength = dIncidentWavelength;
            BeamCenterX = dBeamCenterX;
            BeamCenterY = dBeamCenterY;
            BitDepthImage = iBitDepthImage;
            BitDepthReadout = iBitDepthReadout;
            CountTime = dCountTime;
            Description = sDescription;
            AutoSummation = iAutoSummation;
            Compression = sCompression;
            CountrateCorrectionCountCutoff = lCountrateCorrectionCountCutoff;
            DataCollectionDate = sDataCollectionDate;
            EigerFwVersion = sEigerFwVersion;
            FrameCountTime = dFrameCountTime;
            FramePeriod = dFramePeriod;
            NImages = iNImages;
            NTrigger = iNTrigger;
            NumberOfExcludedPixels = lNumberOfExcludedPixels;
            PhotonEnergy = dPhotonEnergy;
            SoftwareVersion = sSoftwareVersion;
            TriggerMode = sTriggerMode;
            XPixelsInDetector= iXPixelsInDetector;
            YPixelsInDetector= iYPixelsInDetector;
            DetectorDistance = dDetectorDictance;
            DetectorNumber= sDetectorNumber;
            DetectorReadoutTime= dDetectorReadoutTime;
            FrameTime= dFrameTime;
            PixelMaskApplied= iPixelMaskApplied;
            SensorMaterial= sSensorMaterial;
            SensorThickness = dSensorThickness;
            ThresholdEnergy= dThresholdEnergy;
            XPixelSize= dXPixelSize;
            YPixelSize= dYPixelSize;

            // Order is rebuilt through the stMainOrder constructor from the argument's Id and
            // Files rather than stored directly; this constructor is the only place in the class
            // that sets it.
            Order = new clsImgAggrPrj.stMainOrder(stOrder.Id, stOrder.Files);
            // With a null array, Data stays null and DataHeight and DataWidth keep 0.
            if (arrData != null)
            {
                // Deep copy: a new outer array and a new array per row, each sized to its own
                // source row, so jagged input keeps its shape.
                Data = new double[arrData.Length][];
                for (int iH = 0; iH < arrData.Length; iH++)
                {
                    Data[iH] = new double[arrData[iH].Length];
                    // Copying the doubles row by row means later edits to the caller's arrays do
                    // not reach this object, and edits here do not reach the caller.
                    Array.Copy(arrData[iH], Data[iH], arrData[iH].Length);
                }
                // Height is the row count. Example: 3 rows of 4 values give DataHeight 3 and
                // DataWidth 4.
                DataHeight = arrData.Length;
                // Width is read from row 0 only, so a non-null array must have at least one row,
                // and rows of other lengths do not change it.
                DataWidth = arrData[0].Length;
            }
            Model = sModel;


        }


        /// <summary>
        /// Destructor
        /// </summary>
        ~clsHdfImage()
        {
            // Runs only when the garbage collector finalizes the object; it drops the reference to
            // the pixel rows.
            Data = null;
        }

        #endregion
    }
}
