/*
 * Stores the values read from a CBF header as text or numbers and parses them one line at a time.
 * GetHeaderItem receives one trimmed line, tests it against a fixed sequence of prefixes and
 * stores the remainder in the matching property. Lines starting with '#' are matched against the
 * comment-style detector keys, and all others against MIME-style keys such as
 * X-Binary-Size-Fastest-Dimension. Numeric keys go through TryParse, so text that does not parse
 * leaves 0. Clone copies every property into a new instance, which lets one image's header be
 * handed on to an accumulated image.
 */
using System;
using System.Text;

namespace clsImgAggrPrj
{
    public class clsPilatusCbfHeader : ICloneable
    {
        # region 属性
        /// <summary>
        /// Only GetHeaderItem and Clone write these properties. Text values default to an empty
        /// string and numbers to 0 until a matching line is seen.
        /// </summary>
        public string Version { get; private set; } = "";
        public string Detector { get; private set; } = "";
        public string Date { get; private set; } = "";
        public string PxSize { get; private set; } = "";
        public string Device { get; private set; } = "";
        public string ExposureTime { get; private set; } = "";
        public string ExposurePeriod { get; private set; } = "";
        public string Tau { get; private set; } = "";
        public long CountCutOff { get; private set; }
        public string ThreshouldSetting { get; private set; } = "";
        public string GainSetting { get; private set; } = "";
        public int N_excudedPixels { get; private set; }
        public string ExcludedPixels { get; private set; } = "";
        public string FlatField { get; private set; } = "";
        public string TrimFile { get; private set; } = "";
        public string ImagePath { get; private set; } = "";
        public string RatecorrLutDirectory { get; private set; } = "";
        public int RetreggerMode { get; private set; }
        public string ContentType { get; private set; } = "";
        public string ContentTransferEncoding { get; private set; } = "";
        public long BinarySize { get; private set; }
        public int BinaryId { get; private set; }
        public string BinaryElementType { get; private set; } = "";
        /// <summary>
        /// Holds 0 for little-endian and 1 for any other byte order text.
        /// </summary>
        public int ByteOrder { get; private set; }
        public string ContentMD5 { get; private set; } = "";
        public long BinaryNumElements { get; private set; }
        /// <summary>
        /// Width comes from the fastest-varying dimension and Height from the second one. The image
        /// loader refuses to decode unless both are positive.
        /// </summary>
        public long Width { get; private set; }
        public long Height { get; private set; }
        public long BinarySizePadding { get; private set; }
        # endregion

        # region コピー作成
        /// <summary>
        /// Copies property by property. Strings are immutable, so sharing them with the original
        /// still gives an independent copy.
        /// </summary>
        public clsPilatusCbfHeader Clone()
        {
            clsPilatusCbfHeader oClone = new clsPilatusCbfHeader
            {
                Version = this.Version,
                Detector = this.Detector,
                Date = this.Date,
                PxSize = this.PxSize,
                Device = this.Device,
                ExposureTime = this.ExposureTime,

                ExposurePeriod = this.ExposurePeriod,

                Tau = this.Tau,
                CountCutOff = this.CountCutOff,

                ThreshouldSetting = this.ThreshouldSetting,
                GainSetting = this.GainSetting,
                N_excudedPixels = this.N_excudedPixels,
                ExcludedPixels = this.ExcludedPixels,
                FlatField = this.FlatField,
                TrimFile = this.TrimFile,
                ImagePath = this.ImagePath,
                RatecorrLutDirectory = this.RatecorrLutDirectory,
                RetreggerMode = this.RetreggerMode,

                // CBFファイル仕様
                ContentType = this.ContentType,
                ContentTransferEncoding = this.ContentTransferEncoding,
                BinarySize = this.BinarySize,
                BinaryId = this.BinaryId,
                BinaryElementType = this.BinaryElementType,
                ByteOrder = this.ByteOrder,
                ContentMD5 = this.ContentMD5,
                BinaryNumElements = this.BinaryNumElements,
                Width = this.Width,
                Height = this.Height,
                BinarySizePadding = this.BinarySizePadding,
            };

            return oClone;
        }
        /// <summary> ICloneable の Clone() メソッド </summary>
        object ICloneable.Clone()
        {
            // Lets the header be used through ICloneable, while the public Clone returns the typed
            // instance.
            return this.Clone();
        }
        #endregion
        /// <summary>
        /// Each call sets at most one property, chosen by the first prefix that matches, and a line
        /// that matches none is ignored. sLine must not be null, since its Length is read first.
        /// </summary>
        public void GetHeaderItem(string sLine)
        {
            if (sLine.Length == 0)
            {
                return;
            }

            string sTemp = "";
            // The '^' in each pattern anchors the test at the start of the line.
            if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^#"))
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^###CBF: "))
                {
                    // Replace removes every occurrence of the key text, not only the leading one,
                    // so the same text inside the value disappears too.
                    sTemp = sLine.Replace(@"###CBF: ", "");
                    this.Version = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Detector: "))
                {
                    sTemp = sLine.Replace(@"# Detector: ", "");
                    this.Detector = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Pixel_size "))
                {
                    sTemp = sLine.Replace(@"# Pixel_size ", "");
                    this.PxSize = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Silicon sensor, "))
                {
                    // Only the leading "# " is dropped, so Device keeps "Silicon sensor, " at its
                    // start. Example: "# Silicon sensor, thickness 0.000320 m" stores "Silicon
                    // sensor, thickness 0.000320 m".
                    sTemp = sLine.Replace(@"# ", "");
                    this.Device = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Exposure_time "))
                {
                    sTemp = sLine.Replace(@"# Exposure_time ", "");
                    // Units stay in the text, so the exposure time and period are stored as
                    // strings, not numbers.
                    this.ExposureTime = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Exposure_period "))
                {
                    sTemp = sLine.Replace(@"# Exposure_period ", "");
                    this.ExposurePeriod = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Tau = "))
                {
                    sTemp = sLine.Replace(@"# Tau = ", "");
                    this.Tau = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Count_cutoff "))
                {
                    long lVal = 0;

                    // Example: "# Count_cutoff 1000 counts" stores 1000. A value that does not
                    // parse stores 0.
                    sTemp = sLine.Replace(@"# Count_cutoff ", "");
                    sTemp = sTemp.Replace(@" counts", "");
                    long.TryParse(sTemp, out lVal);
                    this.CountCutOff = lVal;

                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Threshold_setting: "))
                {
                    sTemp = sLine.Replace(@"# Threshold_setting: ", "");
                    this.ThreshouldSetting = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Gain_setting: "))
                {
                    sTemp = sLine.Replace(@"# Gain_setting: ", "");
                    this.GainSetting = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# N_excluded_pixels = "))
                {
                    int iVal = 0;

                    sTemp = sLine.Replace(@"# N_excluded_pixels = ", "");
                    int.TryParse(sTemp, out iVal);
                    this.N_excudedPixels = iVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Excluded_pixels: "))
                {
                    sTemp = sLine.Replace(@"# Excluded_pixels: ", "");
                    this.ExcludedPixels = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Flat_field: "))
                {
                    sTemp = sLine.Replace(@"# Flat_field: ", "");
                    this.FlatField = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Trim_file: "))
                {
                    sTemp = sLine.Replace(@"# Trim_file: ", "");
                    this.TrimFile = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Image_path: "))
                {
                    sTemp = sLine.Replace(@"# Image_path: ", "");
                    this.ImagePath = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Ratecorr_lut_directory: "))
                {
                    sTemp = sLine.Replace(@"# Ratecorr_lut_directory: ", "");
                    this.RatecorrLutDirectory = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# Retrigger_mode: "))
                {
                    int iVal = 0;

                    sTemp = sLine.Replace(@"# Retrigger_mode: ", "");
                    int.TryParse(sTemp, out iVal);
                    this.RetreggerMode = iVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^# \d{2,}"))
                {
                    // This branch is tested last, so a line made of "# " followed by two or more
                    // digits becomes the date text only if no earlier key claimed it.
                    sTemp = sLine.Replace(@"# ", "");
                    this.Date = sTemp;
                }
            }
            else
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^Content-Type: "))
                {
                    sTemp = sLine.Replace(@"Content-Type: ", "");
                    this.ContentType = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"conversions="))
                {
                    // This pattern is matched anywhere in the line, not only at its start. The
                    // text is appended to ContentType, so it extends whatever value the
                    // Content-Type line stored.
                    sTemp = sLine.Trim();
                    this.ContentType += sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Size: "))
                {
                    long lVal = 0;
                    sTemp = sLine.Replace(@"X-Binary-Size: ", "");
                    long.TryParse(sTemp, out lVal);
                    // X-Binary-Size must be a plain integer; a value with other text parses to 0.
                    this.BinarySize = lVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^Content-Transfer-Encoding: "))
                {
                    sTemp = sLine.Replace(@"Content-Transfer-Encoding: ", "");
                    this.ContentTransferEncoding = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-ID: "))
                {
                    int iVal = 0;

                    sTemp = sLine.Replace(@"X-Binary-ID: ", "");
                    int.TryParse(sTemp, out iVal);
                    this.BinaryId = iVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Element-Type: "))
                {
                    sTemp = sLine.Replace(@"X-Binary-Element-Type: ", "");
                    this.BinaryElementType = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Element-Byte-Order: "))
                {
                    int iVal = 0;
                    sTemp = sLine.Replace(@"X-Binary-Element-Byte-Order: ", "");
                    // Tests the whole line case-insensitively; any value without LITTLE_ENDIAN
                    // becomes 1.
                    if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"LITTLE_ENDIAN", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        iVal = 0;
                    }
                    else
                    {
                        iVal = 1;
                    }
                    this.ByteOrder = iVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^Content-MD5: "))
                {
                    sTemp = sLine.Replace(@"Content-MD5: ", "");
                    this.ContentMD5 = sTemp;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Number-of-Elements: "))
                {
                    long lVal = 0;

                    sTemp = sLine.Replace(@"X-Binary-Number-of-Elements: ", "");
                    long.TryParse(sTemp, out lVal);
                    this.BinaryNumElements = lVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Size-Fastest-Dimension: "))
                {
                    long lVal = 0;

                    sTemp = sLine.Replace(@"X-Binary-Size-Fastest-Dimension: ", "");
                    long.TryParse(sTemp, out lVal);
                    // The loader copies this value into the image Width and checks it against the
                    // buffer length.
                    this.Width = lVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Size-Second-Dimension: "))
                {
                    long lVal = 0;

                    sTemp = sLine.Replace(@"X-Binary-Size-Second-Dimension: ", "");
                    long.TryParse(sTemp, out lVal);
                    this.Height = lVal;
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(sLine, @"^X-Binary-Size-Padding: "))
                {
                    long lVal = 0;

                    sTemp = sLine.Replace(@"X-Binary-Size-Padding: ", "");
                    long.TryParse(sTemp, out lVal);
                    this.BinarySizePadding = lVal;
                }
            }
        }
    }
}
