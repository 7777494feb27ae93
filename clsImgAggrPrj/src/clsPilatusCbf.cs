/*
 * Loads a single CBF image file into the base class's pixel grid. SetImageFile reads the whole
 * file and passes its lines through SetHeaderData into HeaderData. SetImgData then takes width,
 * height and element type from that header, cuts out the binary block with GetImageBinary and
 * unpacks its byte-offset compressed differences into m_arrData. The header must be parsed before
 * SetImgData runs, because its size checks and grid allocation depend on it. SumImgData
 * accumulates further images into this one pixel by pixel, taking its metadata from the first
 * image it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace clsImgAggrPrj
{
    public class clsPilatusCbf : clsImgData
    {
        /// <summary>
        /// GetHeaderItem fills this header line by line. The same instance is reused across loads,
        /// so a key missing from a later file keeps the value parsed earlier.
        /// </summary>
        public clsPilatusCbfHeader HeaderData { get; private set; } = new clsPilatusCbfHeader();

        public clsPilatusCbf()
        { }
        /// <summary>
        /// Decodes the bytes as Shift_JIS text and passes every line, trimmed so trailing carriage
        /// returns are removed, to the header parser. Bytes from the binary block also become lines
        /// here, and lines that match no key are ignored by the parser.
        /// </summary>
        private bool SetHeaderData(byte[] byData)
        {
            bool bRet = false;
            string[] arrLine = System.Text.Encoding.GetEncoding("shift_jis").GetString(byData).Split('\n');
            if (arrLine != null)
            {
                for (int ii = 0; ii < arrLine.Length; ii++)
                {
                    this.HeaderData.GetHeaderItem(arrLine[ii].Trim());
                }

                bRet = true;
            }
            return bRet;
        }
        public bool SetHeaderData(string sFile, ref string retErr)
        {
            retErr = "";

            bool bRet = false;

            return bRet;
        }

        /// <summary>
        /// Matches by substring, so text such as "unsigned 32-bit integer" also yields Int. Any
        /// text without either phrase yields None.
        /// </summary>
        private emDataType GetBinaryElementType(string sText)
        {
            emDataType emRet = emDataType.None;

            if (sText.Contains("signed 16-bit integer"))
            {
                emRet = emDataType.Short;
            }
            else if (sText.Contains("signed 32-bit integer"))
            {
                emRet = emDataType.Int;
            }
            return emRet;
        }

        public bool SetImgData(byte[] byArr, emDataType emType)
        {
            bool bRet = false;

            // Size is the length of the whole buffer, header text included.
            this.Size = (ulong)byArr.Length;

            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                // Each missing header value is listed in ErrMsg before false is returned.
                if (this.HeaderData.Width <= 0 || this.HeaderData.Height <= 0 || this.HeaderData.BinaryElementType.Length == 0)
                {
                    this.ErrMsg = "It was not possible to get the set value from image data.\r\n\r\n";

                    if (this.HeaderData.Width <= 0)
                    {
                        this.ErrMsg += "- ImageWidth\r\n";
                    }
                    if (this.HeaderData.Height <= 0)
                    {
                        this.ErrMsg += "- ImageLength\r\n";
                    }
                    if (this.HeaderData.BinaryElementType.Length == 0)
                    {
                        this.ErrMsg += "- BinaryElementType\r\n";
                    }
                    return bRet;
                }

                // 1画素あたり最低1バイトの圧縮データが必要
                if (this.HeaderData.Width > byArr.Length || this.HeaderData.Height > byArr.Length ||
                    this.HeaderData.Width * this.HeaderData.Height > byArr.Length)
                {
                    // Example: a header of 100 by 100 needs a buffer of at least 10000 bytes,
                    // header text counted too.
                    this.ErrMsg = "The image size in the header does not match the image data.\r\n";
                    return bRet;
                }

                this.Width = (int)this.HeaderData.Width;
                this.Height = (int)this.HeaderData.Height;

                this.DataType = GetBinaryElementType(this.HeaderData.BinaryElementType);

                //Int16     :2byte
                //Int32     :4byte
                this.DataByte = 4;

                // 画像エリア確保
                this.m_arrData = new double[Height][];
                for (int y = 0; y < Height; y++)
                {
                    m_arrData[y] = new double[Width];
                }


                // Receives the compressed block that follows the binary start marker.
                byte[] byTextArr = null;
                if (!GetImageBinary(byArr, ref byTextArr))
                {
                    return bRet;
                }

                // idx walks the compressed bytes. lTotal is the running pixel value, because each
                // stored number is the difference from the previous pixel, and it carries across
                // row ends.
                int idx = 0;
                long lVal = 0, lTotal = 0;
                double dTotal = 0;

                for (int idy = 0; idy < Height; idy++)
                {
                    for (int idx2 = 0; idx2 < Width; idx2++)
                    {
                        dTotal = 0;

                        // When the block runs out, the rest of this row is skipped. Every later
                        // row stops at once on the same test, so those pixels stay 0.
                        if (idx >= byTextArr.Length)
                        {
                            break;
                        }
                        // One signed byte holds a difference from -127 to 127. The value -128
                        // means the real difference follows in a wider field. Example: bytes 05
                        // and 03 give pixels 5 and 8.
                        lVal = (sbyte)byTextArr[idx];

                        if (lVal > -128)
                        {
                            lTotal += lVal;

                            dTotal += lTotal;

                            idx++;
                        }
                        else if (lVal == -128)
                        {
                            idx++;
                            // BitConverter reads this two-byte difference in the machine's byte
                            // order, and Int16.MinValue escapes again to four bytes. Example on a
                            // little-endian machine: 80 2C 01 adds 300.
                            byte[] byTemp = new byte[2] { byTextArr[idx], byTextArr[idx + 1] };
                            lVal = Conv2Byte(byTemp);

                            if (lVal > Int16.MinValue)
                            {
                                lTotal += lVal;

                                dTotal += lTotal;

                                idx += 2;
                            }
                            else if (lVal == Int16.MinValue)
                            {
                                idx += 2;
                                // Reads a four-byte difference; Int32.MinValue escapes once more
                                // to an eight-byte field.
                                byTemp = new byte[4] { byTextArr[idx], byTextArr[idx + 1], byTextArr[idx + 2], byTextArr[idx + 3] };
                                lVal = Conv4Byte(byTemp, emType);

                                if (Math.Abs(lVal) <= Int32.MaxValue)
                                {
                                    lTotal += lVal;

                                    dTotal += lTotal;

                                    idx += 4;
                                }
                                else if (lVal > Int32.MinValue)
                                {
                                    lTotal += lVal;

                                    dTotal += lTotal;

                                    idx += 4;
                                }
                                else if (lVal == Int32.MinValue)
                                {

                                    idx += 4;
                                    byTemp = new byte[] { byTextArr[idx], byTextArr[idx + 1], byTextArr[idx + 2], byTextArr[idx + 3], byTextArr[idx + 4], byTextArr[idx + 5], byTextArr[idx + 6], byTextArr[idx + 7] };
                                    // The eight bytes are read as unsigned and cast to a signed
                                    // long, so a set top bit gives a negative difference.
                                    lVal = Conv8Byte(byTemp, emType);

                                    lTotal += lVal;

                                    dTotal += lTotal;

                                    idx += 8;
                                }
                            }

                        }

                        // Only values accepted by clsCommonUtil.checkDoubleValueEnable are
                        // written. The grid was freshly allocated with zeros, so += stores the
                        // decoded value, and rejected pixels stay 0.
                        if (clsCommonUtil.checkDoubleValueEnable(dTotal))
                        {
                            this.m_arrData[idy][idx2] += dTotal;
                        }
                    }
                }

                // ShowType records the type the caller passed, not the one read from the header.
                this.ShowType = emType;

                int ii = 0;
                double[] arrMax = new double[this.Height];

                try
                {
                    // Applies the same maximum and smallest-positive-minimum rule as
                    // setDataMaxMin. A failure here, such as an image with no positive pixel, is
                    // swallowed: DataMin keeps its earlier value and the load still reports
                    // success.
                    arrMax = new double[this.Height];

                    for (ii = 0; ii < this.Height; ii++)
                    {
                        var listTemp = this.m_arrData[ii];
                        arrMax[ii] = (double)listTemp.Cast<double>().Max();
                    }
                    this.DataMax = arrMax.Cast<double>().Max();


                    arrMax = new double[this.Height];

                    for (ii = 0; ii < this.Height; ii++)
                    {
                        double dMin = 0;
                        if (this.m_arrData[ii].Cast<double>().Where(n => n > 0).Count() > 0)
                        {
                            dMin = this.m_arrData[ii].Cast<double>().Where(n => n > 0).Min();
                        }
                        arrMax[ii] = dMin;
                    }

                    this.DataMin = arrMax.Cast<double>().Where(n => n > 0).Min();
                }
                catch (Exception) { }

                bRet = true;
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
            }

            return bRet;
        }

        private long Conv2Byte(byte[] byArr)
        {
            return BitConverter.ToInt16(byArr, 0);
        }
        private long Conv4Byte(byte[] byArr, emDataType emType)
        {
            return BitConverter.ToInt32(byArr, 0);
        }
        private long Conv8Byte(byte[] byArr, emDataType emType)
        {
            UInt64 i = BitConverter.ToUInt64(byArr, 0);
            return (long)i;
        }

        /// <summary>
        /// Scans for the four-byte binary start marker and returns every byte up to and including
        /// the marker, that is, the header text. iEndPos is set only on the iteration after the
        /// full match, so a marker that ends on the last byte of the buffer yields false.
        /// </summary>
        private bool GetImageText(byte[] byDataArr, ref byte[] retTextArr)
        {
            bool bRet = false;
            byte[] byArr = new byte[] { 0x0C, 0x1A, 0x04, 0xD5 };

            int iPos = 0;
            bool bOK = false;

            int iEndPos = -1;

            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                for (int ii = 0; ii < (int)byDataArr.Length; ii++)
                {
                    if (bOK)
                    {
                        iEndPos = ii;
                        break;
                    }

                    if (byDataArr[ii] == byArr[iPos])
                    {
                        iPos++;
                        if (iPos == byArr.Length)
                        {
                            iPos = (int)ii + 1;
                            bOK = true;
                        }
                    }
                    else
                    {
                        if (iPos > 0)
                        {
                            iPos = 0;
                        }
                    }
                }

                if (iEndPos > 0)
                {
                    retTextArr = new byte[iEndPos];

                    int idx = 0;
                    for (int ii = 0; ii < iEndPos; ii++)
                    {
                        retTextArr[idx] = byDataArr[ii];
                        idx++;
                    }

                    bRet = true;
                }
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// The copy starts at the first byte after the start marker. The end is the first
        /// occurrence of the end sequence found at or after that start. An occurrence before the
        /// start is skipped and the search repeats in the bytes after it. With no end sequence,
        /// iEndPos becomes the buffer length. The range from iStartPos to iEndPos, both included,
        /// is copied.
        /// </summary>
        private bool GetImageBinary(byte[] byDataArr, ref byte[] retByArr)
        {
            bool bRet = false;

            byte[] byArr = new byte[] { 0x0C, 0x1A, 0x04, 0xD5 };
            byte[] byChk = new byte[] { 0x2D, 0x2D, 0x43, 0x49, 0x46, 0x2D, 0x42, 0x49, 0x4E, 0x41, 0x52, 0x59 };

            int iStartPos = (int)ArrayEx.IndexOf<byte>(byDataArr, byArr) + byArr.Length;
            int iEndPos = (int)ArrayEx.IndexOf<byte>(byDataArr, byChk);
            bRet = true;
            for (; bRet;)
            {
                if (iEndPos == -1)
                {
                    iEndPos = byDataArr.Length;
                    bRet = false;
                }
                else if (iEndPos < iStartPos)
                {
                    // 0x2D、0x2D、0x43、0x49、0x46、0x2D、0x42、0x49、0x4E、0x41、0x52、0x59以外のところで見つかるとき
                    byte[] byTemp = new byte[byDataArr.Length - (iEndPos + byChk.Length)];
                    Array.Copy(byDataArr, iEndPos + byChk.Length, byTemp, 0, byDataArr.Length - (iEndPos + byChk.Length));

                    iEndPos = iEndPos + byChk.Length + ((int)ArrayEx.IndexOf<byte>(byTemp, byChk)) - 1;
                }
                else
                {
                    bRet = false;
                }
            }

            retByArr = new byte[iEndPos - iStartPos + 1];

            Array.Copy(byDataArr, iStartPos, retByArr, 0, iEndPos - iStartPos + 1);

            return true;
        }

        /// <summary>
        /// Reads only the header, so Width and Height are known without decoding pixels. The text
        /// up to the binary start marker goes to the header parser.
        /// </summary>
        public bool SetHeaderInfo(string sFile)
        {
            bool bRet = true;

            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                byte[] byData = readAllByte(sFile);

                byte[] byText = null;
                if (!GetImageText(byData, ref byText))
                {
                    return bRet;
                }
                if (!SetHeaderData(byText))
                {
                    bRet = false;
                }

                this.Width = (int)this.HeaderData.Width;
                this.Height = (int)this.HeaderData.Height;

            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// ErrMsg is overwritten at the end with sErrMsg, which collects the failure messages
        /// set earlier.
        /// </summary>
        public bool SetImageFile(string sFile, emDataType emType = emDataType.None)
        {
            bool bRet = true;
            string sErrMsg = "";

            this.ErrMsg = "";
            this.ErrTrace = "";

            System.Diagnostics.Stopwatch oSw = new System.Diagnostics.Stopwatch();

            oSw.Start();

            try
            {
                string sTemp = "";
                byte[] byData = readAllByte(sFile);
                // A header parse failure is recorded, but decoding is still attempted with
                // whatever HeaderData holds.
                if (!SetHeaderData(byData))
                {
                    sErrMsg = sTemp + "\r\n";
                    bRet = false;
                }

                if (this.SetImgData(byData, emType))
                {
                    // The file name is recorded only after a successful decode, and repeated calls
                    // on one instance append further names.
                    this.m_arrFileName.Add(sFile);
                }
                else
                {
                    bRet = false;
                    sErrMsg = sErrMsg + this.ErrMsg + "\r\n";
                }

            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                sErrMsg = sErrMsg + e.Message;
                bRet = false;
            }

            oSw.Stop();
            stThreadInfo thInfo = clsThreadInfoUtil.GetThreadInfo();
            string sLog = string.Format(@"------ [{0}] SetImageFile(CBF): {1}ms", thInfo.ThreadId, oSw.ElapsedMilliseconds);

            this.ErrMsg = sErrMsg;

            return bRet;
        }

        private void SetSumDotData(int x, int y, clsPilatusCbf cImgData)
        {
            double dImg = this.getImgData(x, y);
            double dCImg = cImgData.getImgData(x, y);

            double dSum = dImg + dCImg;

            this.setImgData(x, y, dSum);
        }

        /// <summary>
        /// Adds cImgData into this image. On the first call there is no grid yet, so it allocates
        /// one of the other image's size and copies its size, file list, type and a clone of its
        /// header. Later calls only append the other image's first file name, and they throw and
        /// return false if that image has none.
        /// </summary>
        public bool SumImgData(clsPilatusCbf cImgData)
        {
            bool bRet = false;
            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                // 2个目以降についてはヘッダ情報のコピーは不要

                if (this.isNullDataArr())
                {
                    this.createDataArr(cImgData.Width, cImgData.Height);

                    this.Height = cImgData.Height;
                    this.Width = cImgData.Width;
                    this.Size = cImgData.Size;
                    this.m_arrFileName = new List<string>(cImgData.m_arrFileName.ToArray());
                    this.DataByte = cImgData.DataByte;
                    this.Offset = cImgData.Offset;
                    this.DataType = cImgData.DataType;
                    this.HeaderData = cImgData.HeaderData.Clone();
                }
                else
                {
                    this.m_arrFileName.Add(cImgData.m_arrFileName[0]);
                }

                // getImgData and setImgData ignore out-of-range points. A smaller partner
                // therefore adds 0 at the pixels it lacks, and a larger one has its extra pixels
                // dropped.
                for (int x = 0; x < this.Width; x++)
                {
                    for (int y = 0; y < this.Height; y++)
                    {
                        SetSumDotData(x, y, cImgData);
                    }
                }

                // DataMax and DataMin become sums of the two images' values rather than being
                // recomputed from the summed grid. Example: maxima of 10 and 7 give DataMax 17
                // even if no single pixel sums to 17.
                this.DataMax += cImgData.DataMax;
                this.DataMin += cImgData.DataMin;

                bRet = true;
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
            }
            return bRet;
        }
    }
}
