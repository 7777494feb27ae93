/*
 * Decodes an image in TIFF layout from a byte array into a width-by-height array of doubles, along
 * with header facts and the largest and smallest positive sample values. setImgData drives the
 * work: getHeaderInfo reads the byte-order mark, version and first directory offset, then calls
 * getIFDInfo once per 12-byte directory entry, which appends each entry to arrIFDInfo. setImgData
 * then takes width, height, first strip offset and bits per sample from those entries and reads
 * the pixels as raw samples. iByteOrder is set first and governs every later multi-byte read, and
 * errors travel through ERR_MSG and the retErr argument.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace clsImgAggrPrj
{
    public class clsImgInfoData : ICloneable
    {
        private const long     IMG_DEAD_VAL = -999;        // このデータは未設定ですというinfoを記録するため、デッドデータなる文字を用意しています

        private const String   IMG_MASK_SPLIT = "\t";      // マスクデータを区切る文字

        public String sFileName = "";
        public ulong ulWidth;           // 画像サイズ(幅)
        public ulong ulHeight;          // 画像サイズ(高さ)
        public ulong ulSize;            // ファイルサイズ

        public double dMax;             // データの最大値
        public double dMin;             // データの最小値

        /// <summary>
        /// Indexed [x, y]: the first index runs over the width and the second over the height, as
        /// in getImgData(x, y).
        /// </summary>
        public double[,] dDataArr;      // ピクセルごとの値を保持する配列

        /// <summary>
        /// Byte-order name set by getHeaderInfo; iByteOrder is 0 for an "II" mark and 1 for "MM"
        /// and is passed to clsCommonUtil.getOrderBytes for every multi-byte field read after the
        /// mark.
        /// </summary>
        public String   sBiteOrder = "";
        public int      iByteOrder;
        /// <summary>
        /// Decimal text of the 2-byte version field; its value is not checked.
        /// </summary>
        public String   sVersion = "";

        /// <summary>
        /// Byte position of the first pixel, taken from the StripOffset entry.
        /// </summary>
        public long     lOffset;

        public int iDataByte;           // 1ピクセルあたりのバイト数
        /// <summary>
        /// One entry per directory entry read, named or not; it is not cleared, so calling
        /// setImgData again on the same object appends a second set.
        /// </summary>
        public List<clsIFDData> arrIFDInfo = new List<clsIFDData>();

        /// <summary>
        /// Last error from header parsing or a caught exception; setImgData's own size checks
        /// report only through retErr.
        /// </summary>
        public String ERR_MSG = "";
        
        public clsImgInfoData()
        {
        }

        ~clsImgInfoData()
        {
            dDataArr = null;
        }

        /// <summary>
        /// クローン作成
        /// </summary>
        /// <returns></returns>
        public clsImgInfoData Clone()
        {
            // Deep-copies the pixels into a new ulWidth by ulHeight array, so pixel edits on
            // either object stay separate, but the new arrIFDInfo list holds the same clsIFDData
            // objects as the source. With nonzero sizes and a null dDataArr the copy loop throws.
            clsImgInfoData newObj = new clsImgInfoData();

            newObj.sFileName    = sFileName;
            newObj.ulWidth      = ulWidth;
            newObj.ulHeight     = ulHeight;
            newObj.ulSize       = ulSize;

            newObj.dMax         = dMax;
            newObj.dMin         = dMin;

            newObj.ERR_MSG      = ERR_MSG;

            newObj.iByteOrder   = iByteOrder;
            newObj.sBiteOrder   = sBiteOrder;
            newObj.sVersion     = sVersion ;

            newObj.lOffset      = lOffset;

            newObj.iDataByte    = iDataByte ;

            newObj.dDataArr = new double[ulWidth, ulHeight];

            newObj.arrIFDInfo = new List<clsIFDData>();
            for (int i = 0; i < arrIFDInfo.Count; i++)
            {
                newObj.arrIFDInfo.Add(arrIFDInfo[i]);
            }

            for (int j = 0; j < (int)ulHeight; j++)
            {
                for (int k = 0; k < (int)ulWidth; k++)
                {
                    newObj.dDataArr[k, j] = dDataArr[k, j];
                }
            }

            return newObj;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Sets only the name and sizes; dDataArr is not allocated or resized, and setImgData later
        /// overwrites width and height from the tags.
        /// </summary>
        public void setImgInfo(String filename, ulong width, ulong height, ulong size )
        {
            sFileName = filename;
            ulWidth = width;
            ulHeight = height;
            ulSize = size;
        }

        /// <summary>
        /// Parses the header, then reads every pixel as an integer of BitsPerSample bits in the
        /// file's byte order (unsigned for 8 and 16, signed for 32).
        /// Returns false with a reason in retErr when a required tag is missing or the sizes do not
        /// fit.
        /// </summary>
        public bool setImgData(Byte[] byArr, ref String retErr)
        {
            bool bRet = false;
            // Byteオフセット
            long lByteOffset = 0;
            // 最大値用.
            double dMax = 0;
            // 最小値用.
            double dMin = 0;

            // Total byte count; the pixel area is whatever lies after lOffset.
            long iLoadFByte = byArr.Length;
            // BitsPerSample 値
            int iBits = 0;

            // ヘッダ情報調査
            try
            {
                // ヘッダあたりの情報取得
                if (!getHeaderInfo(byArr))
                {
                    // getHeaderInfo reports through ERR_MSG, so its message is handed to the
                    // caller.
                    retErr = getErrMsg();
                    return bRet;
                }

                // ヘッダ情報格納
                for (int iFor1 = 0; iFor1 < arrIFDInfo.Count; iFor1++)
                {
                    // When a tag appears more than once the last entry wins, since each match
                    // overwrites the field.
                    clsIFDData wData = arrIFDInfo[iFor1];
                    if (wData.sTag != null)
                    {
                        if (wData.sTag.Equals("ImageWidth"))
                        {
                            ulWidth = (ulong)wData.iData;
                        }
                        if (wData.sTag.Equals("ImageLength"))
                        {
                            ulHeight = (ulong)wData.iData;
                        }
                        if (wData.sTag.Equals("StripOffset"))
                        {
                            lOffset = wData.iData;
                            // With several strips the value points to the list of strip offsets (two SHORTs
                            // are stored in the value itself); the first strip's offset is used.
                            if (wData.iDataType == 3 && wData.iDataNum == 2)
                            {
                                // E.g. iData 0x00100008 gives offset 8, the low 16 bits.
                                lOffset = wData.iData & 0xFFFF;
                            }
                            else if (wData.iDataNum > 1)
                            {
                                // With more entries iData is the position of the offset list, and
                                // its first element is read as 2 bytes for type 3 and 4 bytes
                                // otherwise.
                                lOffset = wData.iDataType == 3 ? (long)BitConverter.ToUInt16(clsCommonUtil.getOrderBytes(byArr, wData.iData, 2, iByteOrder), 0) : (long)BitConverter.ToUInt32(clsCommonUtil.getOrderBytes(byArr, wData.iData, 4, iByteOrder), 0);
                            }
                        }
                        if (wData.sTag.Equals("BitsPerSample"))
                        {
                            // Only 8, 16 and 32 set the byte width later; other values, or a
                            // missing tag, leave it derived from the data length.
                            iBits = wData.iData;
                        }
                    }
                }

                
                // Zero counts as missing, and each missing tag gets its own line; e.g. without
                // ImageWidth retErr ends with "- ImageWidth".
                if (ulWidth == 0 || ulHeight == 0 || lOffset == 0)
                {
                    retErr = "It was not possible to get the set value from image data.\r\n\r\n";
                    if (ulWidth == 0)
                    {
                        retErr += "- ImageWidth\r\n";
                    }
                    if (ulHeight == 0)
                    {
                        retErr += "- ImageLength\r\n";
                    }
                    if (lOffset == 0)
                    {
                        retErr += "- StripOffset\r\n";
                    }
                    
                    return bRet;
                }

                // 画像サイズがデータ量に収まるか確認
                long lAvail = iLoadFByte - lOffset;
                // Needs at least one byte per pixel after the offset. E.g. 1000 bytes, offset 8
                // and 10 by 10 pixels leave 992 bytes, and 992 / 10 / 10 = 9, so the check passes.
                if (lOffset < 0 || lAvail <= 0 || (ulong)lAvail / ulWidth / ulHeight == 0)
                {
                    retErr = "The image size does not match the image data.\r\n";
                    return bRet;
                }

                // ヘッダ情報確認
                dDataArr = new double[ulWidth, ulHeight];
                // The bytes per pixel come from BitsPerSample when it is 8, 16 or 32. Otherwise
                // they are derived from the leftover length; in the example above this is 9, used
                // as the stride between pixels.
                iDataByte = (int)((iLoadFByte - lOffset) / ((long)ulWidth * (long)ulHeight));
                if (iBits == 8 || iBits == 16 || iBits == 32)
                {
                    iDataByte = iBits / 8;
                }

                for (int iFor1 = 0; iFor1 < (int)ulHeight; iFor1++)
                {
                    for (int iFor2 = 0; iFor2 < (int)ulWidth; iFor2++)
                    {
                        // Rows follow each other without padding; e.g. width 10, 2 bytes per pixel
                        // and offset 8 put pixel (3, 1) at 1*10*2 + 3*2 + 8 = 34.
                        lByteOffset = iFor1 * (long)ulWidth * iDataByte + iFor2 * iDataByte + lOffset;
                        // Reads 1 or 2 bytes when iDataByte is 1 or 2, and 4 bytes otherwise. A
                        // read past the array makes the catch return false.
                        double iTemp;
                        if (iDataByte == 1)
                        {
                            iTemp = byArr[lByteOffset];
                        }
                        else if (iDataByte == 2)
                        {
                            iTemp = BitConverter.ToUInt16(clsCommonUtil.getOrderBytes(byArr, lByteOffset, 2, iByteOrder), 0);
                        }
                        else
                        {
                            // Only the first four bytes of each stride are read, so with a derived
                            // width such as 9 the remaining bytes of each pixel are skipped.
                            Byte[] byTemp = new byte[4] { byArr[lByteOffset], byArr[lByteOffset + 1], byArr[lByteOffset + 2], byArr[lByteOffset + 3] };
                            iTemp = BitConverter.ToInt32(clsCommonUtil.getOrderBytes(byTemp, 0, 4, iByteOrder), 0);
                        }
                        // The array is new and zeroed on each call, so adding stores the value
                        // once per pixel and replaces any earlier image.
                        dDataArr[iFor2, iFor1] += iTemp;
                        // 最大最小値を取得
                        // dMaxData 最大値格納.
                        // dMinData 最小値格納.
                        if (dMax < iTemp)
                        {
                            dMax = iTemp;
                        }
                        // dMin treats 0 as not yet set and ignores values that are not positive;
                        // e.g. pixels 0, 5, 3 give dMin 3 and dMax 5, while an image with no
                        // positive value leaves both at 0.
                        if ((dMin > iTemp || dMin == 0) && iTemp > 0)
                        {
                            dMin = iTemp;
                        }
                    }
                }

                // 最大最小値を設定.
                this.dMax = dMax;
                this.dMin = dMin;

                bRet = true;
            }
            catch (Exception e)
            {
                // Any exception, such as an index past the array, lands here; bRet stays false and
                // dDataArr may hold a partly filled image.
                retErr = e.Message;
                ERR_MSG = e.Message;
            }

            return bRet;
        }

        /// <summary>
        /// Reads the 8-byte header, then each entry of the first directory through getIFDInfo; the
        /// pointer after that directory's entries is not followed, so later directories are not
        /// read. Returns false with ERR_MSG set when an entry fails or the array is too short.
        /// </summary>
        private bool getHeaderInfo(Byte[] byArr)
        {
            bool bRet = false;
            Byte[] byTemp = null;
            String sTemp = "";

            int iTemp = 0;
            long lTemp = 0;
            int iNum = 0;

            long lNextFile = 0;
            long lNextOffset = 0;


            try
            {
                // ヘッダ情報の読取開始
                byTemp = new Byte[2] { byArr[0], byArr[1] };
                // With any other mark, iByteOrder and sBiteOrder keep their current values, 0 and
                // empty on a new object, and parsing continues.
                sTemp = System.Text.Encoding.ASCII.GetString(byTemp);
                // バイト順のバイオーダを判定、II = Intel順、MM = Motorola順
                if (sTemp.Equals("II"))
                {
                    iByteOrder = 0;
                    sBiteOrder = "Intel";
                }
                else if (sTemp.Equals("MM"))
                {
                    iByteOrder = 1;
                    sBiteOrder = "Motorola";
                }

                // 規格のバージョンを判定
                byTemp = new Byte[2] { byArr[2], byArr[3] };
                // Every number from here on is read in the byte order just found.
                iTemp = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byTemp, 0, 2, iByteOrder), 0);
                sTemp = iTemp.ToString();
                sVersion = sTemp;

                // 4～7バイト目を最初のIFD(Image File Directory)のオフセット値として取得
                byTemp = new Byte[4] { byArr[4], byArr[5], byArr[6], byArr[7] };
                // The whole 4-byte first-IFD offset is read as unsigned.
                lTemp = BitConverter.ToUInt32(clsCommonUtil.getOrderBytes(byTemp, 0, 4, iByteOrder), 0);

                // IFDの先頭2バイトにディレクトリエントリーの個数が格納されています
                // ディレクトリエントリーのサイズは12バイトで固定されています
                byTemp = new Byte[2] { byArr[lTemp], byArr[lTemp + 1] };
                // The entry count is read as a signed 16-bit value; a count of zero or below reads
                // no entries.
                iNum = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byTemp, 0, 2, iByteOrder), 0);

                // 2バイトずらした位置からディレクトリエントリーの個数ごとにデータを取得
                lNextFile = lTemp + 2;
                // Entries are 12 bytes each and start right after the count; e.g. a directory at 8
                // with 3 entries puts them at 10, 22 and 34, with nextPos carrying each new
                // position.
                for (int iFor = 0; iFor < iNum; iFor++)
                {
                    if (!getIFDInfo(byArr, (long)lNextFile, ref lNextOffset))
                    {
                        // ERR_MSG is already set by getIFDInfo; entries read before the failure
                        // stay in arrIFDInfo.
                        return false;
                    }
                    lNextFile = lNextOffset;
                }

                bRet = true;
            }
            catch (Exception e)
            {
                // An array shorter than the header, or an offset past its end, ends up here as an
                // index exception.
                ERR_MSG = e.Message;
            }
            return bRet;

        }

        /// <summary>
        /// Decodes one 12-byte entry at startPos: tag (2 bytes), field type (2), count (4) and
        /// value or offset (4), each read with iByteOrder. Known tags get a name in sTag; unknown
        /// ones are still appended with sTag null. On success nextPos is startPos + 12; on failure
        /// false is returned with ERR_MSG set and nothing is appended.
        /// </summary>
        private bool getIFDInfo( Byte[] byArr, long startPos, ref long nextPos )
        {
            bool bRet = false;
            Byte[] byTemp = null;
            clsIFDData cData = new clsIFDData();
            bool bIFDFlg = false;
            try
            {
                // 0-1 2バイト目にタグ
                byTemp = new Byte[2] { byArr[startPos], byArr[startPos + 1] };
                cData.iTag = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byTemp, 0, 2, iByteOrder), 0);

                if (cData.iTag == 0x0100)
                {
                    cData.sTag = "ImageWidth";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0101)
                {
                    cData.sTag = "ImageLength";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0102)
                {
                    cData.sTag = "BitsPerSample";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0103)
                {
                    cData.sTag = "Compression";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0106)
                {
                    cData.sTag = "PhotometricInterpretation";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0111)
                {
                    cData.sTag = "StripOffset";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0116)
                {
                    cData.sTag = "RowsPerStrip";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0117)
                {
                    cData.sTag = "StripByteCounts";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x011A)
                {
                    cData.sTag = "XResolusion";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x011B)
                {
                    cData.sTag = "YResolusion";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0128)
                {
                    cData.sTag = "ResolutionUnit";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0140)
                {
                    cData.sTag = "ColorMap";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x00FE)
                {
                    cData.sTag = "NewSubfileType";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0107)
                {
                    cData.sTag = "Thresholding";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0108)
                {
                    cData.sTag = "CellWidth";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0109)
                {
                    cData.sTag = "CellLength";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x010A)
                {
                    cData.sTag = "FillOrder";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x010E)
                {
                    cData.sTag = "ImageDescription";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x010F)
                {
                    cData.sTag = "Make";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0110)
                {
                    cData.sTag = "Model";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0112)
                {
                    cData.sTag = "Orientation";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0115)
                {
                    cData.sTag = "SamplePerPixel";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0118)
                {
                    cData.sTag = "MinSampleValue";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0119)
                {
                    cData.sTag = "MaxSampleValue";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x011C)
                {
                    cData.sTag = "PlanarConfiguration";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0122)
                {
                    cData.sTag = "GrayResponseUnit";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0123)
                {
                    cData.sTag = "GrayResponseCurve";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0131)
                {
                    cData.sTag = "Software";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0132)
                {
                    cData.sTag = "DateTime";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x013B)
                {
                    cData.sTag = "Artist";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x013C)
                {
                    cData.sTag = "HostComputer";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x0152)
                {
                    cData.sTag = "ExtraSamples";
                    bIFDFlg = true;
                }
                else if (cData.iTag == 0x8298)
                {
                    cData.sTag = "Copyright";
                    bIFDFlg = true;
                }


                byTemp = new Byte[2] { byArr[startPos + 2], byArr[startPos + 3] };
                // 2-3 2バイト目にフィールドタイプ
                cData.iDataType = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byTemp, 0, 2, iByteOrder), 0);

                // 4-7 4バイト目にフィールド長
                byTemp = new Byte[4] { byArr[startPos + 4], byArr[startPos + 5], byArr[startPos + 6], byArr[startPos + 7] };
                cData.iDataNum = BitConverter.ToInt32(clsCommonUtil.getOrderBytes(byTemp, 0, 4, iByteOrder), 0);

                // バイト 8-11 はフィールド タイプおよびフィールド長の値に応じて、値までのポインタか、
                // 値自体が含まれています。フィールド値が 4 バイト以下の場合、値は、ここに左よせで格納されて
                // います。フィールド値が 4 バイトを超える場合は、値へのオフセットがここに格納されています。

                byTemp = new Byte[4] { byArr[startPos + 8], byArr[startPos + 9], byArr[startPos + 10], byArr[startPos + 11] };
                cData.iData = BitConverter.ToInt32(clsCommonUtil.getOrderBytes(byTemp, 0, 4, iByteOrder), 0);
                // A Motorola file keeps one or two SHORT values in the first bytes of the field.
                if (iByteOrder == 1 && cData.iDataType == 3 && cData.iDataNum <= 2)
                {
                    // E.g. iData 0x01000200 becomes 0x0100, that is 256; with two values only the
                    // first survives, which is the one setImgData uses as the strip offset.
                    cData.iData = (int)((uint)cData.iData >> 16);
                }

                if (bIFDFlg)
                {
                    if (cData.iDataType == 2)
                    {
                        // The sum is taken as long so a large offset plus count cannot wrap around
                        // int and slip past the check.
                        if (cData.iDataNum < 0 || cData.iData < 0 || (long)cData.iData + cData.iDataNum > byArr.Length)
                        {
                            ERR_MSG = "The tag value lies outside the image data.";
                            return bRet;
                        }
                        byTemp = new Byte[cData.iDataNum];
                        Array.Copy(byArr, cData.iData, byTemp, 0, cData.iDataNum);
                        // Text fields of named tags are decoded with code page 932; entries of
                        // other types keep sData null.
                        cData.sData = System.Text.Encoding.GetEncoding(932).GetString(byTemp);
                    }
                
                }

                // Unnamed entries are kept with sTag null, and setImgData skips them.
                arrIFDInfo.Add(cData);

                nextPos = startPos + 12;

                bRet = true;
            }
            catch (Exception e)
            {
                ERR_MSG = e.Message;
            }
            return bRet;
        }


        /// <summary>
        /// Returns dDataArr[x, y]; x runs over the width and y over the height, and out-of-range
        /// indexes throw.
        /// </summary>
        public double getImgData(int x, int y)
        {
            return dDataArr[x, y];
        }

        public String getErrMsg()
        {
            return ERR_MSG;
        }
    }

}
