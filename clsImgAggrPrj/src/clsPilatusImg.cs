/*
 * Reads a TIFF-style image held in a byte array and loads its pixels, taken as raw 32-bit
 * integers, into a grid of doubles. setImgData first calls getHeaderInfo, which reads the
 * byte-order mark, the version and the first directory offset. getHeaderInfo then walks that
 * directory, calling getIFDInfo once per 12-byte entry; each call appends a decoded entry to
 * m_arrIFDInfo and returns the next entry's position. setImgData then takes width, height and
 * pixel offset from that list, checks that they fit inside the buffer, and copies every pixel into
 * m_dDataArr while tracking a maximum. Errors inside the parse are reported through m_sErrMsg and
 * a false return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace clsImgAggrPrj
{
    public class clsPilatusImg : clsImgData
    {
        /// <summary>
        /// Directory entries in file order, appended by getIFDInfo and scanned by setImgData; the
        /// list is not cleared between calls.
        /// </summary>
        public List   <stIFDData>       m_arrIFDInfo = new List<stIFDData>();

        public int                  m_iByteOrder = 0;           //0:Intel, 1:Motorola
        public string               m_sBiteOrder = "";          //"Intel" or "Motorola"
        public string               m_sVersion = "";            //"0042"(=TIFF)

        public clsPilatusImg()
        {}
        ~clsPilatusImg()
        {
            m_dDataArr = null;
            m_arrIFDInfo = null;
        }
        public bool setImgData(byte[] byArr, ref string retErr)
        {
            bool   ret = false;
            retErr = "";
            Int64  retInt64;
            double retMax, retMin;

            // Stored before parsing so the size check below can measure the bytes left after the
            // pixel offset; a null array throws here, outside the try block.
            m_ulSize   = ((UInt64)(byArr.Length));
            try
            {
                // On failure the reason is already in m_sErrMsg, whether getHeaderInfo or
                // getIFDInfo set it.
                if(getHeaderInfo(byArr)==false){
                    retErr = m_sErrMsg;
                    return ret;
                }

                //Entries with an unknown tag have no name
                for (int ii = 0; ii < m_arrIFDInfo.Count; ii++)
                {
                    stIFDData stTemp = m_arrIFDInfo[ii];
                    if (stTemp.sTag == null)
                        continue;

                    if (stTemp.sTag.Equals("ImageWidth"))
                    {
                        // A negative iData becomes a very large UInt64 here and is then rejected
                        // by the size check below.
                        m_ulWidth = ((UInt64)(stTemp.iData));
                    }
                    if (stTemp.sTag.Equals("ImageLength"))
                    {
                        m_ulHeight = ((UInt64)(stTemp.iData));
                    }
                    // If a tag appears more than once, the later entry wins. Only the first strip
                    // offset is used, so the pixels are taken as one continuous block. With several
                    // strips the value points to the list of offsets (two SHORTs are stored in it).
                    if (stTemp.sTag.Equals("StripOffset"))
                    {
                        m_lOffset = ((Int64)(stTemp.iData));
                        if (stTemp.iDataType == 3 && stTemp.iDataNum == 2)
                        {
                            // Two SHORTs fit in the 4-byte value field, so the first offset sits
                            // in the low 16 bits; e.g. field bytes 00 10 00 20 read on a
                            // little-endian host give 0x20001000, which the mask turns into 4096.
                            m_lOffset = stTemp.iData & 0xFFFF;
                        }
                        else if (stTemp.iDataNum > 1)
                        {
                            // Here iData is the byte position of the offset array, and only its
                            // first element is read, as 2 or 4 bytes according to the type.
                            m_lOffset = stTemp.iDataType == 3 ? (Int64)BitConverter.ToUInt16(byArr, stTemp.iData) : (Int64)BitConverter.ToUInt32(byArr, stTemp.iData);
                        }
                    }
                }
                //If there is no ImageWidth, ImageLength and StripOffset in tif file
                if (m_ulWidth == 0 || m_ulHeight == 0 ||
                    m_lOffset == 0)
                {
                    // A zero value counts as missing, so each of the three values that is zero
                    // gets its own line in the message.
                    retErr = "It was not possible to get the set value from image data.\r\n\r\n";
                    if (m_ulWidth == 0)
                    {
                        retErr += "- " + "ImageWidth";
                        retErr += "\r\n";
                    }
                    if (m_ulHeight == 0)
                    {
                        retErr += "- " + "ImageLength";
                        retErr += "\r\n";
                    }
                    if (m_lOffset == 0)
                    {
                        retErr += "- " + "StripOffset";
                        retErr += "\r\n";
                    }
                    return false;
                }
                //The pixel data (4 bytes per pixel) must fit after StripOffset
                UInt64 ulAvail = (m_lOffset > 0 && (UInt64)m_lOffset < m_ulSize) ?
                                 m_ulSize - (UInt64)m_lOffset : 0;
                // ulAvail is the number of bytes after the offset, or 0 when the offset lies
                // outside the buffer. Bounding width and height by ulAvail first keeps their
                // product from overflowing UInt64. Example: offset 4096, width 487, height 195 and
                // a 383956-byte buffer give ulAvail 379860, and 487*195 = 94965 equals 379860/4,
                // so the image passes exactly.
                if (m_ulWidth > ulAvail || m_ulHeight > ulAvail ||
                    m_ulWidth * m_ulHeight > ulAvail / 4)
                {
                    retErr = "The image size does not match the size of the image data.\r\n";
                    m_sErrMsg = retErr;
                    return false;
                }
                // Indexed [x, y], column first, so callers address it by horizontal position and
                // then by row.
                m_dDataArr = new double[m_ulWidth, m_ulHeight];
                // Each pixel takes 4 bytes, as the size check above assumes, so trailing bytes
                // after the pixel block do not change the pixel stride.
                m_iDataByte = 4;

                retInt64 = 0;
                retMax = retMin = 0;
                for(int y=0; y<(int)m_ulHeight; y++){
                    for(int x=0; x<(int)m_ulWidth; x++){
                        // Rows are packed with no padding: position = (y*width + x)*4 + offset,
                        // e.g. x 2, y 1, width 487 and offset 4096 give 6052.
                        retInt64 = (y * ((Int64)m_ulWidth) * m_iDataByte + 
                                          x * m_iDataByte + m_lOffset);
                        // The four bytes are taken in the host's byte order as a signed 32-bit
                        // value, whatever m_iByteOrder holds.
                        double temp = (double)(
                                BitConverter.ToInt32(new byte[] { byArr[retInt64], 
                                                             byArr[retInt64 + 1], 
                                                             byArr[retInt64 + 2], 
                                                             byArr[retInt64 + 3] }, 
                                0));
                        // The array was just allocated with zeros, so the sum equals the pixel
                        // value.
                        m_dDataArr[x, y] += temp;
                        if(retMax < temp){
                            retMax = temp; 
                        }else if(retMin > temp && (int)temp > 0){ 
                            retMin = temp; 
                        }
                    }
                }
                // retMax starts at 0, so it stays 0 when no pixel is positive.
                m_dMax = retMax; 
                m_dMin = retMin;
                ret = true;
            }
            catch (System.Exception ex) 
            {
                // Index errors from a malformed buffer end here, and fields such as m_dDataArr
                // keep whatever was set before the error.
                retErr = ex.Message;
                m_sErrMsg = ex.Message;
            }
            return ret;
        }
        /// <summary>
        /// Reads the 8-byte header and the first directory only; the 4-byte next-directory offset
        /// after the entries is not followed. Returns true when every entry parses, and also when
        /// the entry count is zero or negative, in which case no entry is added.
        /// </summary>
        private bool getHeaderInfo(byte[] byArr)
        {
            bool     ret    = false;
            byte[]   byTemp = null;
            string   sTemp  = "";
            int      iTemp  = 0;
            Int64    pos    = 0;
            int      entryNum = 0;

            try
            {
                //0-1byte Byte order (2byte)
                byTemp = new byte[2] { byArr[0], byArr[1] };
                sTemp = System.Text.Encoding.ASCII.GetString(byTemp);
                // Any other mark leaves both byte-order fields at their previous values and
                // parsing continues; BitConverter below reads in the host's order either way.
                if (sTemp.Equals("II")) { 
                    m_iByteOrder = 0; 
                    m_sBiteOrder = "Intel"; 
                }
                else if(sTemp.Equals("MM")) { 
                    m_iByteOrder = 1;
                    m_sBiteOrder = "Motorola";
                }
    
                //2-3byte Version(2byte)(=TIFF)
                byTemp = new byte[2] { byArr[2], byArr[3] };
                // Read as a signed 16-bit number and stored as decimal text, e.g. bytes 2A 00 on a
                // little-endian host give "42".
                iTemp = BitConverter.ToInt16(byTemp, 0);
                sTemp = iTemp.ToString();
                m_sVersion = sTemp;
    
                //4bytes or more, IFD position (it assumes that it is after the header.)
                byTemp = new byte[4] { byArr[4], byArr[5], byArr[6], byArr[7] };
                // The whole 4-byte IFD offset is read as unsigned, so an IFD after the pixel block
                // is found.
                pos = BitConverter.ToUInt32(byTemp, 0);        // IFD position

                // pos comes from the file, so an offset past the end throws here, and the catch
                // turns that into a false return.
                byTemp = new byte[2] { byArr[pos], byArr[pos + 1] };
                entryNum = BitConverter.ToInt16(byTemp, 0);   // Number of IFD entries
                pos += 2;                       


                Int64 nextPos = 0;
                for (int i = 0; i < entryNum; i++)
                {
                    //it gets one IFD data in a directory
                    if (getIFDInfo(byArr, pos, ref nextPos) == false)
                    {
                        return false;
                    }
                    // Entries are 12 bytes apart, so each pass moves pos on by 12.
                    pos = nextPos;
                }
                ret = true;
            }
            catch (System.Exception ex)
            {
                m_sErrMsg = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Decodes one 12-byte entry at startPos: tag (2 bytes), type (2), count (4) and value or
        /// position (4). The entry is appended even when its tag is not in the table, with sTag
        /// left null; nextPos is set only on success.
        /// </summary>
        private bool getIFDInfo(byte[] byArr, Int64 startPos, ref Int64 nextPos){
            bool       ret =false;
            byte[]     byTemp = null;
            stIFDData  stIFD = new stIFDData();
            bool       bTemp = false;

            try
            {
                byTemp = new byte[2] { byArr[startPos], byArr[startPos + 1] }; // Tag type
                stIFD.iTag = BitConverter.ToInt16(byTemp, 0);
                // bTemp marks a tag found in this table; only such entries get their string data
                // decoded.
                if(stIFD.iTag == 0x100)
                {
                    stIFD.sTag = "ImageWidth";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x101)
                {
                    stIFD.sTag = "ImageLength";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x102)
                {
                    stIFD.sTag = "BitsPerSample";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x103)
                {
                    stIFD.sTag = "Compression";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x106)
                {
                    stIFD.sTag = "PhotometricInterpretation";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x111)
                {
                    stIFD.sTag = "StripOffset";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x116)
                {
                    stIFD.sTag = "RowsPerStrip";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x117)
                {
                    stIFD.sTag = "StripByteCounts";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x11A)
                {
                    stIFD.sTag = "XResolusion";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x11B)
                {
                    stIFD.sTag = "YResolusion";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x128)
                {
                    stIFD.sTag = "ResolutionUnit";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x140)
                {
                    stIFD.sTag = "ColorMap";
                    bTemp = true;
                } 
                else if(stIFD.iTag == 0xFE)
                {
                    stIFD.sTag = "NewSubfileType";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x107)
                {
                    stIFD.sTag = "Thresholding";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x108)
                {
                    stIFD.sTag = "CellWidth";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x109)
                {
                    stIFD.sTag = "CellLength";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x10A)
                {
                    stIFD.sTag = "FillOrder";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x10E)
                {
                    stIFD.sTag = "ImageDescription";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x10F)
                {
                    stIFD.sTag = "Make";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x110)
                {
                    stIFD.sTag = "Model";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x112)
                {
                    stIFD.sTag = "Orientation";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x115)
                {
                    stIFD.sTag = "SamplePerPixel";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x118)
                {
                    stIFD.sTag = "MinSampleValue";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x119)
                {
                    stIFD.sTag = "MaxSampleValue";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x11C)
                {
                    stIFD.sTag = "PlanarConfiguration";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x122)
                {
                    stIFD.sTag = "GrayResponseUnit";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x123)
                {
                    stIFD.sTag = "GrayResponseCurve";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x131)
                {
                    stIFD.sTag = "Software";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x132)
                {
                    stIFD.sTag = "DateTime";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x13B)
                {
                    stIFD.sTag = "Artist";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x13C)
                {
                    stIFD.sTag = "HostComputer";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x152)
                {
                    stIFD.sTag = "ExtraSamples";
                    bTemp = true;
                }
                else if(stIFD.iTag == 0x8298)
                {
                    stIFD.sTag = "Copyright";
                    bTemp = true;
                }


    
                byTemp = new byte[2] {byArr[startPos + 2], byArr[startPos + 3]};  // Data type
                stIFD.iDataType = BitConverter.ToInt16(byTemp, 0);
    
                //It converts the byte array into intarray (4bytes).
                byTemp = new byte[4] {byArr[startPos + 4], byArr[startPos + 5],
                                      byArr[startPos + 6], byArr[startPos + 7]};// Number of data
                stIFD.iDataNum = BitConverter.ToInt32(byTemp, 0);
    
                //It converts the byte array into intarray (4bytes)
                byTemp = new byte[4] {byArr[startPos + 8], byArr[startPos + 9], 
                                      byArr[startPos +10], byArr[startPos +11]}; // Data
                // Kept as raw 32 bits. setImgData reads it as a value or as a position depending
                // on type and count, and the string branch below always reads it as a position.
                stIFD.iData = BitConverter.ToInt32(byTemp, 0);
    
                if(bTemp && stIFD.iDataType == 0x02){ // string type
                    // Checked in Int64 so that a large position plus count cannot overflow int
                    // before it is compared with the buffer length.
                    if (stIFD.iDataNum < 0 || stIFD.iData < 0 ||
                        (Int64)stIFD.iData + (Int64)stIFD.iDataNum > (Int64)byArr.Length)
                    {
                        m_sErrMsg = "The string data of tag " + stIFD.sTag + " is outside the image data.";
                        return false;
                    }
                    byTemp = new byte[stIFD.iDataNum];

                    Array.Copy(byArr, stIFD.iData, byTemp, 0, stIFD.iDataNum);
                    // Code page 932 is Shift-JIS; all count bytes are decoded as they are, so any
                    // NUL bytes in the range stay in sData.
                    stIFD.sData = Encoding.GetEncoding(932).GetString(byTemp); //Shift-JIS
                }
                m_arrIFDInfo.Add(stIFD); //it add IFD information int he m_arrIFDInfo

                // Set only after the entry is stored, so a failed read leaves the caller's nextPos
                // unchanged.
                nextPos = startPos + 12;
                ret = true;
            }
            catch (System.Exception ex)
            {
                m_sErrMsg = ex.Message;
            }
            return ret;
        }
    }
}
