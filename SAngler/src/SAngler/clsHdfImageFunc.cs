/*
 * Writes an in-memory clsHdfImage out as either a delimited text dump or a Pilatus-style TIF or
 * CBF image, choosing the format from the output file's extension. The public entry points store
 * the target path in a field (_TextFile or _ImageFile), and the private writers then read that
 * field, so the path is always set before the writer runs. Both image writers build the same
 * metadata header from the image's properties. They report failure by returning false and filling
 * ErrMsg and ErrTrace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    public class clsHdfImageFunc
    {
        /// <summary>
        /// Each image writer clears ErrMsg and ErrTrace when it starts and fills them only when it
        /// catches an exception, so they describe the latest image-output attempt only.
        /// </summary>
        public emResultState Result { get; private set; } = emResultState.None;
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        private string _HdfFile = "";
        private string[] _Tags;
        private object _synLock = new object();
        private bool _Debug;
        private int _ParallelNum;
        public clsHdfImage ImageData { get; private set; }

        private System.Threading.Thread GetImageDataThread;
        private System.Threading.Thread OutputDataThread;
        public bool OnPrc_GetImageData { get; private set; }
        public bool OnPrc_OutputData { get; private set; }

        private string _ImageFile = "";
        private string _TextFile = "";

        public clsHdfImageFunc(int iParallelNum, bool bDebug)
        {
            _ParallelNum = iParallelNum;
            _Debug = bDebug;
        }

        ~clsHdfImageFunc()
        {

        }

        /// <summary>
        /// Picks the text format from the extension, compared without case and without its period:
        /// "out.TXT" gives TabTxt, "out.csv" gives Csv, and any other extension gives None.
        /// </summary>
        private emOutputTextType GetTextType(string file)
        {
            emOutputTextType emType = emOutputTextType.None;

            string ext = clsImgAggrPrj.clsCommonUtil.getFileExtension(file);
            //ピリオドは削除しているので
            ext = ext.Replace(".", "");
            ext = ext.ToLower();

            if (ext.Equals("txt"))
                emType = emOutputTextType.TabTxt;
            else if (ext.Equals("csv"))
                emType = emOutputTextType.Csv;

            return emType;
        }

        /// <summary>
        /// Works the same way as GetTextType: "tif" gives Tif, "cbf" gives Cbf, and anything else
        /// gives None, which OutputImageData treats as nothing to write.
        /// </summary>
        private emOutputImageType GetImageType(string file)
        {
            emOutputImageType emType = emOutputImageType.None;

            string ext = clsImgAggrPrj.clsCommonUtil.getFileExtension(file);
            //ピリオドは削除しているので
            ext = ext.Replace(".", "");
            ext = ext.ToLower();

            if (ext.Equals("tif"))
                emType = emOutputImageType.Tif;
            else if (ext.Equals("cbf"))
                emType = emOutputImageType.Cbf;

            return emType;
        }

        /// <summary>
        /// データをテキスト出力する
        /// </summary>
        /// <returns></returns>
        public bool OutputTextData(clsHdfImage cImage, string sOutputFile)
        {
            // The private overload reads the path from this field rather than from a parameter, so
            // it must be assigned before the call below.
            _TextFile = sOutputFile;

            emOutputTextType emType = GetTextType(sOutputFile);
            return OutputTextData(cImage, emType);
        }

        private bool OutputTextData(clsHdfImage cImage, emOutputTextType emType)
        {
            bool bResult = false;
            string sepChar = "";
            // A null image writes nothing and returns false without creating the file.
            if (cImage != null)
            {
                // When the type is None, sepChar stays empty and the values in each row are joined
                // with no separator at all.
                if (emType.Equals(emOutputTextType.TabTxt))
                {
                    sepChar = "\t";
                }
                else if (emType.Equals(emOutputTextType.Csv))
                {
                    sepChar = ",";
                }

                // The false argument overwrites any existing file instead of appending to it.
                using (var sw = new System.IO.StreamWriter(_TextFile, false, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    //File情報
                    for (int f = 0; f < cImage.Order.Files.Length; f++)
                    {
                        for (int i = 0; i < cImage.Order.Files[f].Datalists.Length; i++)
                        {
                            string strIndex = GetIndexStr(cImage.Order.Files[f].Datalists[i].Indexes);
                            sw.WriteLine($"{cImage.Order.Files[f].File} [{cImage.Order.Files[f].Datalists[i].Datalist} ({strIndex})]");
                        }
                    }
                    sw.WriteLine("");
                    sw.Flush();

                    var sw1 = new System.Diagnostics.Stopwatch();
                    sw1.Start();

                    //データ出力
                    List<string> newrec = new List<string>();
                    // Each element of Data becomes one output line, with its values joined by
                    // sepChar and flushed straight after writing.
                    for (int i = 0; i < cImage.Data.Length; i++)
                    {
                        newrec.Clear();

                        newrec.Add(string.Join(sepChar, cImage.Data[i]));

                        sw.WriteLine(newrec[0]);
                        sw.Flush();
                    }
                    sw1.Stop();
                    string elapsedTime = string.Format("{0:0.000}s", sw1.ElapsedMilliseconds / 1000.0);

                    sw1 = null;
                }
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// データをTif, Cbf画像出力
        /// </summary>
        public bool OutputImageData(clsHdfImage cImage, string sOutputFile)
        {
            bool bResult = false;
            // Extensions other than tif and cbf leave bResult false and touch neither the file nor
            // ErrMsg.
            emOutputImageType emType = GetImageType(sOutputFile);

            _ImageFile = sOutputFile;

            if (emType.Equals(emOutputImageType.Tif))
            {
                bResult = OutputTifData(cImage);
            }
            else if (emType.Equals(emOutputImageType.Cbf))
            {
                bResult = OutputCbfData(cImage);
            }

            return bResult;
        }

        /// <summary>
        /// Cbfデータ出力
        /// </summary>
        private bool OutputCbfData(clsHdfImage cImage)
        {
            bool bResult = false;
            ErrMsg = "";
            ErrTrace = "";

            // This header is built outside the try block, so an exception here reaches the caller
            // instead of being recorded in ErrMsg and ErrTrace. OutputTifData builds it inside its
            // try block.
            string strDescription = GetDiscription(cImage);

            try
            {
                // The detector label is the image Description and the DetectorNumber joined by a
                // comma. The timestamp is the local time at the moment of writing, not the
                // collection date.
                clsPilatusCbf cbfImage = new clsPilatusCbf(cImage.DataWidth, cImage.DataHeight, 0,
                                                            cImage.Data, $"{cImage.Description}, {cImage.DetectorNumber}",
                                                            DateTime.Now.ToString("yyyy:MM:dd HH:mm:ss"),
                                                            strDescription);
                byte[] arrData = cbfImage.SetImageDataBinary();

                // File.Create replaces any existing file at the path. The byte array from the CBF
                // builder is written unchanged.
                using (Stream file = File.Create(_ImageFile))
                {
                    using (BinaryWriter bw = new BinaryWriter(file))
                    {
                        bw.Write(arrData);
                        bw.Flush();
                    }
                }
                bResult = true;
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Tifデータ出力
        /// </summary>
        private bool OutputTifData(clsHdfImage cImage)
        {
            bool bResult = false;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                // Unlike the CBF path, an exception while building the header here is caught and
                // recorded.
                string strDescription = GetDiscription(cImage);
                
                string[] tags = new string[] { "" };
                clsPilatusTif tifImage = new clsPilatusTif(tags, (int)cImage.DataWidth, (int)cImage.DataHeight, 0, 0, 0, 4096, 4,
                                                            $"{cImage.Description}, {cImage.DetectorNumber}",
                                                            clsImgAggrPrj.emDataType.Array32, clsImgAggrPrj.emDataType.Array32,
                                                            cImage.Data, strDescription);
                // The TIF class produces the whole file as one byte array, which is then written
                // unchanged over any existing file.
                byte[] arrData = tifImage.SetImgByteData();

                using (Stream file = File.Create(_ImageFile))
                {
                    using (BinaryWriter bw = new BinaryWriter(file))
                    {
                        bw.Write(arrData);
                        bw.Flush();
                    }
                }
                bResult = true;
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Collapses runs of consecutive indexes into "a-b" ranges joined by "_". For example,
        /// 1,2,3,5,7,8 gives "1-3_5_7-8": 2 and 3 each extend the open "1-", the gap before 5
        /// closes it with 3 and appends "_5", 7 starts a new entry, and 8 opens "7-", which the
        /// check after the loop closes with 8.
        /// </summary>
        private string GetIndexStr(int[] arrIndexes)
        {
            string sIndex = "";

            //昇順に並び替え
            System.Array.Sort(arrIndexes, new clsImgAggrPrj.LogicalStringComparer());

            // The starting value of -1 is never compared, because index 0 is handled in its own
            // branch.
            int lastIndex = -1;
            for (int i = 0; i < arrIndexes.Length; i++)
            {
                if (i == 0)
                    sIndex = arrIndexes[0].ToString();
                else if ((lastIndex + 1) == arrIndexes[i])
                {
                    // Only one "-" is added per run, so a longer run still yields a single range.
                    if (!sIndex.Substring(sIndex.Length - 1).Equals("-"))
                        sIndex = sIndex + "-"; //-でつなげていく
                }
                else
                {
                    // A gap first closes any open range with the previous element, then starts a
                    // new entry. A duplicate such as 2,2 also counts as a gap and gives "2_2".
                    if (sIndex.Substring(sIndex.Length - 1).Equals("-"))
                        sIndex = sIndex + arrIndexes[i - 1].ToString();
                    sIndex = sIndex + "_" + arrIndexes[i].ToString();
                }
                lastIndex = arrIndexes[i];
            }

            //最後の-終了対応
            if (sIndex.Substring(sIndex.Length - 1).Equals("-"))
                sIndex = sIndex + arrIndexes[arrIndexes.Length - 1].ToString();

            return sIndex;
        }

        /// <summary>
        /// Builds the CBF-style header text. Its free-form lines sit between the ";" line that
        /// opens header_contents and the closing ";". The text ends with the "_array_data.data"
        /// tag, so the image writers can place binary data after it. Every line ends with CRLF.
        /// </summary>
        private string GetDiscription(clsHdfImage cImage)
        {
            // The header convention is written as an empty quoted string.
            string strHeader = $"_array_data.header_convention \"{""}\"" + "\r\n" +
                                    "_array_data.header_contents" + "\r\n" +
                                    ";\r\n";

            // These lines give detector and exposure values with their units in a fixed "# Key
            // value unit" layout. Some of the same values are repeated without units in the tag
            // list below.
            strHeader = strHeader + $"# Detector: {cImage.Description + ", " + cImage.DetectorNumber}" + "\r\n";
            strHeader = strHeader + $"# {cImage.DataCollectionDate}" + "\r\n";
            strHeader = strHeader + $"# Pixel_size {cImage.XPixelSize} m x {cImage.YPixelSize} m" + "\r\n";
            strHeader = strHeader + $"# Silicon sensor, thickness {cImage.SensorThickness} m" + "\r\n";
            strHeader = strHeader + $"# Exposure_time {cImage.CountTime} s" + "\r\n";
            strHeader = strHeader + $"# Exposure_period {cImage.FrameTime} s" + "\r\n";
            strHeader = strHeader + $"# Count_cutoff {cImage.CountrateCorrectionCountCutoff} counts" + "\r\n";
            strHeader = strHeader + $"# Threshold_setting {cImage.ThresholdEnergy} ev" + "\r\n";
            strHeader = strHeader + $"# Wavelength {cImage.IncidentWavelength} A" + "\r\n";
            strHeader = strHeader + $"# Beam_xy ({cImage.BeamCenterX}, {cImage.BeamCenterY}) pixels" + "\r\n";
            strHeader = strHeader + $"# Detector_distance {cImage.DetectorDistance} m" + "\r\n";

            //Hdf Master file
            string strHdfMaster = "";
            // With no source files the master entry stays empty. With three files it reads like
            // "first.h5...3 files", naming only the first file.
            if (cImage.Order.Files.Length > 0)
            {
                strHdfMaster = cImage.Order.Files[0].File;
                if (cImage.Order.Files.Length > 1)
                    strHdfMaster = strHdfMaster + $"...{cImage.Order.Files.Length} files";

            }

            //HDFタグ情報
            string strTag = strHeader;

            strTag = strTag + $"# HdfMaster: {strHdfMaster}" + "\r\n";
            strTag = strTag + $"#  {cImage.TagName}" + "\r\n";
            strTag = strTag + $"# IncidentWavelength: {cImage.IncidentWavelength}" + "\r\n";
            strTag = strTag + $"# BeamCenter: ({cImage.BeamCenterX}, {cImage.BeamCenterY})" + "\r\n";
            strTag = strTag + $"# BitDepthImage: {cImage.BitDepthImage}" + "\r\n";
            strTag = strTag + $"# BitDepthReadout: {cImage.BitDepthReadout}" + "\r\n";
            strTag = strTag + $"# CountTime: {cImage.CountTime}" + "\r\n";
            strTag = strTag + $"# Description: {cImage.Description}" + "\r\n";
            strTag = strTag + $"# AutoSummation: {cImage.AutoSummation}" + "\r\n";
            strTag = strTag + $"# Compression: {cImage.Compression}" + "\r\n";
            strTag = strTag + $"# CountrateCorrectionCountCutoff: {cImage.CountrateCorrectionCountCutoff}" + "\r\n";
            strTag = strTag + $"# DataCollectionDate: {cImage.DataCollectionDate}" + "\r\n";
            strTag = strTag + $"# EigerFwVersion: {cImage.EigerFwVersion}" + "\r\n";
            strTag = strTag + $"# FrameCountTime: {cImage.FrameCountTime}" + "\r\n";
            strTag = strTag + $"# FramePeriod: {cImage.FramePeriod}" + "\r\n";
            strTag = strTag + $"# NImages: {cImage.NImages}" + "\r\n";
            strTag = strTag + $"# NTrigger: {cImage.NTrigger}" + "\r\n";
            strTag = strTag + $"# NumberOfExcludedPixels: {cImage.NumberOfExcludedPixels}" + "\r\n";
            strTag = strTag + $"# PhotonEnergy: {cImage.PhotonEnergy}" + "\r\n";
            strTag = strTag + $"# SoftwareVersion: {cImage.SoftwareVersion}" + "\r\n";
            strTag = strTag + $"# TriggerMode: {cImage.TriggerMode}" + "\r\n";
            strTag = strTag + $"# PixelsInDetector: {cImage.XPixelsInDetector} x {cImage.YPixelsInDetector}" + "\r\n";
            strTag = strTag + $"# DetectorDistance: {cImage.DetectorDistance}" + "\r\n";
            strTag = strTag + $"# DetectorNumber: {cImage.DetectorNumber}" + "\r\n";
            strTag = strTag + $"# DetectorReadoutTime: {cImage.DetectorReadoutTime}" + "\r\n";
            strTag = strTag + $"# FrameTime: {cImage.FrameTime}" + "\r\n";

            bool bApplied = false;
            // Any positive PixelMaskApplied value is written as True, and zero or negative as
            // False.
            if (cImage.PixelMaskApplied > 0)
                bApplied = true;
            strTag = strTag + $"# PixelMaskApplied: {bApplied}" + "\r\n";
            strTag = strTag + $"# SensorMaterial: {cImage.SensorMaterial}" + "\r\n";
            strTag = strTag + $"# SensorThickness: {cImage.SensorThickness}" + "\r\n";
            strTag = strTag + $"# ThresholdEnergy: {cImage.ThresholdEnergy}" + "\r\n";
            strTag = strTag + $"# PixelSize: {cImage.XPixelSize} x {cImage.YPixelSize}" + "\r\n";
            // This ";" closes the header_contents text field opened at the top, so it must come
            // after every "#" line.
            strTag = strTag + ";\r\n";

            strTag = strTag + "\r\n";
            strTag = strTag + "_array_data.data" + "\r\n";
            strTag = strTag + "\r\n";

            return strTag;
        }
    }
}
