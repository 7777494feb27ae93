/*
 * Keeps the parameters of one Eiger HDF5 master file and turns them into "# " header lines for a
 * .dat output. SetParameter fills every value in a single call. Only the file, the datalists and
 * the image size are public; the other values are private and are read only by GetOutputHeader.
 * GetOutputHeader also takes an order and adds a line for each datalist of that order that belongs
 * to this master file. Clone gives a copy whose two arrays are separate from this object's.
 */
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Eiger HDF5 マスターファイルの情報（Worker.GetHdfParameters の値）。
    /// </summary>
    public class clsEigerHdfParameter
    {
        /// <summary>マスターファイル</summary>
        public string HdfFile { get; private set; } = "";
        /// <summary>データリスト</summary>
        public stDatalist[] Datalists { get; private set; } = new stDatalist[0];
        /// <summary>画像の幅</summary>
        public int XPixelsInDetector { get; private set; }
        /// <summary>画像の高さ</summary>
        public int YPixelsInDetector { get; private set; }

        /// <summary>
        /// Starts as an empty array, so Clone and GetOutputHeader work before SetParameter; the
        /// Frames line then shows "()".
        /// </summary>
        private int[] _ParallelNum = new int[0];
        private double _HighTimeRes, _Frames, _ExposureTime, _OmegaStep, _WaveLength, _Threshold, _PixelSize;
        private double _AngleIncrement, _PhiStart, _PhiIncrement, _BeamCenterX, _BeamCenterY, _Distance, _ThresholdEnergy;
        /// <summary>
        /// _DetectorDistance is an integer kept beside the double _Distance, and the header prints
        /// both.
        /// </summary>
        private int _DetectorDistance, _OmegaStart, _PhiEnd, _Compression, _BitDepth, _MatrixDepth;
        private long _LapTime, _CountCutoff;
        /// <summary>
        /// _PhiStartText keeps the text form of the phi start beside the numeric _PhiStart, and the
        /// Phi line prints both.
        /// </summary>
        private string _PhiStartText, _SerialNumber, _EigerConf, _SoftwareVersion, _SensorMaterial, _SensorName;
        private string _DetectorDescription, _DetectorType;

        /// <summary>
        /// 値を設定する（引数の並びは Worker.GetHdfParameters の並び）。
        /// </summary>
        public void SetParameter(string sHdfFile, stDatalist[] arrDatalists, int[] arrParallelNum, double dHighTimeRes, double dFrames,
            double dExposureTime, int iDetectorDistance, int iOmegaStart, double dOmegaStep, string sPhiStart, int iPhiEnd,
            string sSerialNumber, long lLapTime, string sEigerConf, string sSoftwareVersion, double dWaveLength, double dThreshold,
            int iCompression, int iBitDepth, long lCountCutoff, double dPixelSize, string sSensorMaterial, string sSensorName,
            int iWidth, int iHeight, double dAngleIncrement, string sDetectorDescription, double dPhiStart, double dPhiIncrement,
            int iMatrixDepth, string sDetectorType, double dBeamCenterX, double dBeamCenterY, double dDistance, double dThresholdEnergy)
        {
            HdfFile = sHdfFile;
            // Copies both arrays so that later writes into the caller's arrays do not show up
            // here. A null array throws at this point.
            Datalists = (stDatalist[])arrDatalists.Clone();
            _ParallelNum = (int[])arrParallelNum.Clone();
            _HighTimeRes = dHighTimeRes;
            _Frames = dFrames;
            _ExposureTime = dExposureTime;
            _DetectorDistance = iDetectorDistance;
            _OmegaStart = iOmegaStart;
            _OmegaStep = dOmegaStep;
            _PhiStartText = sPhiStart;
            _PhiEnd = iPhiEnd;
            _SerialNumber = sSerialNumber;
            _LapTime = lLapTime;
            _EigerConf = sEigerConf;
            _SoftwareVersion = sSoftwareVersion;
            _WaveLength = dWaveLength;
            _Threshold = dThreshold;
            _Compression = iCompression;
            _BitDepth = iBitDepth;
            _CountCutoff = lCountCutoff;
            _PixelSize = dPixelSize;
            _SensorMaterial = sSensorMaterial;
            _SensorName = sSensorName;
            // The width and height go into the public properties, unlike the other values, which
            // stay private for the header.
            XPixelsInDetector = iWidth;
            YPixelsInDetector = iHeight;
            _AngleIncrement = dAngleIncrement;
            _DetectorDescription = sDetectorDescription;
            _PhiStart = dPhiStart;
            _PhiIncrement = dPhiIncrement;
            _MatrixDepth = iMatrixDepth;
            _DetectorType = sDetectorType;
            _BeamCenterX = dBeamCenterX;
            _BeamCenterY = dBeamCenterY;
            _Distance = dDistance;
            _ThresholdEnergy = dThresholdEnergy;
        }

        public clsEigerHdfParameter Clone()
        {
            // MemberwiseClone copies every field. The two arrays are then cloned again so the copy
            // and this object do not share array instances.
            clsEigerHdfParameter cRet = (clsEigerHdfParameter)MemberwiseClone();
            cRet.Datalists = (stDatalist[])Datalists.Clone();
            cRet._ParallelNum = (int[])_ParallelNum.Clone();
            return cRet;
        }

        /// <summary>
        /// .dat に書く HDF の情報（"# " で始まる行）。
        /// </summary>
        /// <param name="stOrder">出力に使った画像</param>
        /// <param name="sTagName">出力の名前（データリストと画像番号）</param>
        public string[] GetOutputHeader(stMainOrder stOrder, string sTagName)
        {
            List<string> lstLine = new List<string>();
            lstLine.Add(string.Format("# HdfFile: {0}", HdfFile));
            lstLine.Add(string.Format("# HdfTag: {0}", sTagName));
            foreach (stEigerFileInfo stFile in stOrder.Files)
            {
                // Only file entries whose path equals HdfFile exactly, as an ordinal and
                // case-sensitive comparison, are used. In an order that spans several master
                // files, the other files add no Datalist lines.
                if (stFile.File != HdfFile)
                {
                    continue;
                }
                foreach (stDatalistInfo stInfo in stFile.Datalists)
                {
                    // Every Datalists entry whose Name matches a requested datalist adds one line.
                    // For example, an order asking for data_000001 and data_000002, when both are
                    // present, gives two lines. A name that is not found adds nothing, and a
                    // repeated name gives repeated lines.
                    foreach (stDatalist stList in Datalists)
                    {
                        if (stList.Name == stInfo.Datalist)
                        {
                            lstLine.Add(string.Format("# Datalist: {0} {1} images (No.{2}-{3})", stList.Name, stList.Value, stList.Low, stList.High));
                        }
                    }
                }
            }
            lstLine.Add(string.Format("# Detector: {0} [{1}] S/N {2}", _DetectorDescription, _DetectorType, _SerialNumber));
            lstLine.Add(string.Format("# Sensor: {0} {1}", _SensorMaterial, _SensorName));
            lstLine.Add(string.Format("# PixelsInDetector: {0} x {1}, PixelSize: {2}", XPixelsInDetector, YPixelsInDetector, _PixelSize));
            lstLine.Add(string.Format("# BitDepth: {0}, MatrixDepth: {1}, Compression: {2}, CountCutoff: {3}", _BitDepth, _MatrixDepth, _Compression, _CountCutoff));
            // The parallel counts are joined with commas. For example, {2, 3} prints as "(2,3)".
            lstLine.Add(string.Format("# Frames: {0} ({1}), ExposureTime: {2}, HighTimeRes: {3}, LapTime: {4}", _Frames, string.Join(",", _ParallelNum), _ExposureTime, _HighTimeRes, _LapTime));
            lstLine.Add(string.Format("# Wavelength: {0}, Threshold: {1}, ThresholdEnergy: {2}", _WaveLength, _Threshold, _ThresholdEnergy));
            // _Distance prints first, followed by _DetectorDistance in parentheses.
            lstLine.Add(string.Format("# DetectorDistance: {0} ({1}), BeamCenter: ({2}, {3})", _Distance, _DetectorDistance, _BeamCenterX, _BeamCenterY));
            lstLine.Add(string.Format("# Omega: {0} step {1}, AngleIncrement: {2}", _OmegaStart, _OmegaStep, _AngleIncrement));
            lstLine.Add(string.Format("# Phi: {0} ({1}) to {2} step {3}", _PhiStart, _PhiStartText, _PhiEnd, _PhiIncrement));
            lstLine.Add(string.Format("# EigerConf: {0}, SoftwareVersion: {1}", _EigerConf, _SoftwareVersion));
            // The lines come back in a fixed order: file, tag, datalists, then the detector
            // values.
            return lstLine.ToArray();
        }
    }
}
