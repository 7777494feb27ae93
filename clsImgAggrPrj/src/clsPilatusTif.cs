/*
 * Reads uncompressed TIFF bytes into a double[][] pixel grid, writes such a grid back out as TIFF
 * bytes, and combines frames by summing and averaging. Reading runs GetHeaderInfo, which takes the
 * byte order, version and first directory, then calls GetIFDInfo for each 12-byte entry;
 * SetImgHeaderData then turns the entries into Width, Height, Offset, DataByte and DataType, and
 * SetImgValueData decodes the pixels found at Offset. Writing goes the other way: SetIFDInfo or
 * ConvertIFD fills the entry list, and SetImgByteData lays out the header, the entries, their
 * texts and the pixels in one byte array. Both directions share the entry list m_arrIFDInfo and
 * the IFD_TAG id table, and SetIFDTag must fill IFD_TAG before any entry is built or named.
 */
namespace clsImgAggrPrj
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;

    public class clsPilatusTif : clsImgData
    {
        /// <summary>
        /// Directory entries, held in the order SetImgByteData writes them. GetIFDInfo appends one
        /// for each entry read from a file, SetIFDInfo rebuilds the whole list, and ConvertIFD and
        /// SetOutputModel add to it.
        /// </summary>
        private List<stIFDData> m_arrIFDInfo = new List<stIFDData>();

        /// <summary>
        /// 0x23 is 35 slots, one for each case from 0 to 34 in SetIFDTag.
        /// </summary>
        private const int IFD_TAG_MAX = 0x23;

        /// <summary>
        /// These indexes are positions in IFD_TAG, not tag ids; for example, index 5 holds id 0x111
        /// named "StripOffset". Each one must stay in step with the case numbers in SetIFDTag.
        /// </summary>
        const int IFD_TAG_INDEX_IMGWIDTH = 0;               //　画像幅
        const int IFD_TAG_INDEX_IMGHEIGHT = 1;              //  画像高さ
        const int IFD_TAG_INDEX_BITSPERSAMPLE = 2;
        const int IFD_TAG_INDEX_PHOTOMETRICINTERPRETATION = 4; //  画像の色
        const int IFD_TAG_INDEX_OFFSET = 5;                 //  画像のオフセット
        const int IFD_TAG_INDEX_ROWSPERSTRIP = 6;
        const int IFD_TAG_INDEX_STRIPBYTECOUNTS = 7;
        const int IFD_TAG_INDEX_NEWSUBFILETYPE = 12;
        const int IFD_TAG_INDEX_IMAGEDESCRIPTION = 17;
        const int IFD_TAG_INDEX_SAMPLEFORMAT = 33;          //  データフォーマット
        const int IFD_TAG_INDEX_ARTIST = 29;

        /// <summary>
        /// Lookup table of tag ids and names, filled by SetIFDTag. GetIFDInfo names an entry it
        /// reads by finding the entry's id here, and the builders copy an id and name from it by
        /// index.
        /// </summary>
        private stIFDTag[] IFD_TAG = new stIFDTag[IFD_TAG_MAX];

        /// <summary>
        /// The getter hands out a new array, so changing that array leaves the list unchanged.
        /// Setting null empties the list, and any other array is copied into a new list.
        /// </summary>
        public stIFDData[] IFDInfoDatas
        {
            get
            {
                return m_arrIFDInfo.ToArray();
            }
            set
            {
                if (value == null)
                {
                    m_arrIFDInfo.Clear();
                }
                else
                {
                    m_arrIFDInfo = new List<stIFDData>(value);
                }
            }
        }
        /// <summary>
        /// 0 for an "II" file and 1 for an "MM" file, as set by GetHeaderInfo. It steers every
        /// multi-byte read through clsCommonUtil.getOrderBytes, decides the byte reversal in
        /// SetImgValueData, and picks the mark that SetImgByteData writes.
        /// </summary>
        public int ByteOrder { get; private set; } = 0;
        /// <summary>
        /// The text for ByteOrder, "Intel" or "Motorola"; GetBiteOrder produces the same pairing.
        /// </summary>
        public string BiteOrder { get; private set; } = "";
        /// <summary>
        /// Decimal text of the 2-byte number that follows the order mark; both ConvertTif overloads
        /// set it to "42".
        /// </summary>
        public string Version { get; private set; } = "";
        public string OutputArtist { get; set; } = "";

        /// <summary>
        /// Only the tag table is built here; the entry list stays empty until a file is read or
        /// SetIFDInfo runs.
        /// </summary>
        public clsPilatusTif()
        {
            m_arrIFDInfo.Clear();
            SetIFDTag();
        }

        /// <summary>
        /// Takes the size, range, type and pixel data of another image, then builds a fresh
        /// directory from them with an empty description. ByteOrder keeps its default of 0, so
        /// SetImgByteData writes an "II" file.
        /// </summary>
        public clsPilatusTif(clsImgData cBase)
        {
            this.setFiles(cBase.FileList);
            this.Width = cBase.Width;
            this.Height = cBase.Height;
            this.Size = cBase.Size;
            this.DataMax = cBase.DataMax;
            this.DataMin = cBase.DataMin;
            this.Offset = cBase.Offset;
            this.DataByte = cBase.DataByte;
            this.DataType = cBase.DataType;
            this.ShowType = cBase.ShowType;
            this.arrData = cBase.arrData;
            m_arrIFDInfo.Clear();
            // SetIFDTag has to run before SetIFDInfo, because SetIFDInfo copies ids and names out
            // of IFD_TAG by index.
            SetIFDTag();
            SetIFDInfo(this.Width, this.Height, (int)this.Offset, this.DataType,"",0);
        }

        /// <summary>
        /// Sets every image field from the arguments and builds the directory with sImgDiscription
        /// as the ImageDescription text.
        /// </summary>
        public clsPilatusTif(string[] arrFileList,int iWidth,int iHeight,
            UInt64 ulSize,double dMax, double dMin,long lOffset,int iDataByte,
            emDataType emType, emDataType emShow, double[][] arr,string sImgDiscription)
        {
            SetIFDTag();
            m_arrIFDInfo.Clear();
            InitData();
            this.setFiles(arrFileList);
            this.Width = iWidth;
            this.Height = iHeight;
            this.Size = ulSize;
            this.DataMax = dMax;
            this.DataMin = dMin;
            this.Offset = lOffset;
            this.DataByte = iDataByte;
            this.DataType = emType;
            this.ShowType = emShow;
            this.arrData = arr;
            // A null sImgDiscription throws here when Length is read, and the constructor has no
            // catch.
            SetIFDInfo(this.Width, this.Height, (int)this.Offset, this.DataType, sImgDiscription,sImgDiscription.Length);
        }

        /// <summary>
        /// Reads the file and parses only its header, leaving the pixel grid alone; on success the
        /// path is added to the file list. A failure returns false and leaves the exception text in
        /// ErrMsg and ErrTrace.
        /// </summary>
        public bool SetHeaderInfo(string sFile)
        {
            bool bRes = false;

            try
            {
                byte[] byArr = this.readAllByte(sFile);
                if (SetImgData(byArr,true))
                {
                    m_arrFileName.Add(sFile);
                    bRes = true;
                }
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }

            return bRes;
        }

        /// <summary>
        /// Loads the header and the pixels from a file. With emType None, the pixels are decoded as
        /// the type named by the file's SampleFormat; any other emType overrides that for decoding
        /// only, while DataType still comes from the file.
        /// </summary>
        public bool SetImageFile(string sFile, emDataType emType = emDataType.None)
        {
            bool bRes = false;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                byte[] byArr = this.readAllByte(sFile);
                // Makes sure the grid exists before decoding starts; SetImgHeaderData calls
                // InitData again once it knows the size.
                if (m_arrData == null)
                {
                    InitData();
                }
                if(emType.Equals(emDataType.None))
                {
                    if (SetImgData(byArr,false))
                    {
                        m_arrFileName.Add(sFile);
                        bRes = true;
                    }
                }
                else
                {
                    if(SetImgData(byArr,emType,false))
                    {
                        m_arrFileName.Add(sFile);
                        bRes = true;
                    }
                }

            }
            catch(Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }

            return bRes;
        }

        /// <summary>
        /// The header is parsed first, and pixels are decoded only when that succeeded and
        /// bOnlyHeader is false. Pixels are decoded as DataType, which SetImgHeaderData has just
        /// taken from SampleFormat; a file with no SampleFormat entry keeps whatever DataType the
        /// object held before the call.
        /// </summary>
        public bool SetImgData(byte[] byArr,bool bOnlyHeader)
        {
            bool bRes = false;
            ErrMsg = "";
            ErrTrace = "";
            Stopwatch sw = new Stopwatch();

            try
            {
                bRes = SetImgHeaderData(byArr);
                if (bRes && !bOnlyHeader)
                {
                    sw.Start();
                    bRes = SetImgValueData(byArr,this.DataType);
                    sw.Stop();
                }
                sw = null;
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }

            return bRes;
        }

        /// <summary>
        /// Same steps as the other overload, except that the pixels are decoded as emType whatever
        /// SampleFormat says.
        /// </summary>
        public bool SetImgData(byte[] byArr,emDataType emType, bool bOnlyHeader)
        {
            bool bRes = false;
            ErrMsg = "";
            ErrTrace = "";

            try
            {
                bRes = SetImgHeaderData(byArr);
                if (bRes && !bOnlyHeader)
                {
                    bRes = SetImgValueData(byArr, emType);
                }
            }
            catch (Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }

            return bRes;
        }

        /// <summary>
        /// Size is set to the length of the whole file. SetImgValueData later uses it to work out
        /// the pixel size when BitsPerSample is missing.
        /// </summary>
        private bool SetImgHeaderData(byte[] byArr)
        {
            bool bRes = false;
            
            this.Size = (UInt64)byArr.Length;
            ErrMsg = "";
            ErrTrace = "";

            try
            {
                // When this returns false, Width and the other image fields are left untouched.
                if(!GetHeaderInfo(byArr))
                {
                    return bRes;
                }
                
                // Entries are matched by the name GetIFDInfo copied from IFD_TAG, so these case
                // strings must be spelled exactly as in SetIFDTag. The list is not cleared before
                // GetHeaderInfo appends to it, so entries from an earlier read are still here;
                // since the loop runs in list order, the last entry for a tag sets the value.
                for(int i = 0; i < m_arrIFDInfo.Count;i++)
                {
                    stIFDData stData = m_arrIFDInfo[i];
                    // GetIFDInfo sets a name only for ids it finds in IFD_TAG; any other entry
                    // keeps whatever name a new stIFDTag starts with and matches none of the
                    // cases.
                    if (stData.stTag.sTag != null)
                    {
                        switch (stData.stTag.sTag)
                        {
                            case "ImageWidth":
                                this.Width = stData.iData;
                                break;
                            case "ImageLength":
                                this.Height = stData.iData;
                                break;
                            case "StripOffset":
                                this.Offset = stData.iData;
                                // 複数ストリップでは値は位置の表へのオフセット（SHORT 2 個は値そのもの）。先頭ストリップの位置を使う
                                if (stData.iDataType == 3 && stData.iDataNum == 2)
                                {
                                    // Example for an Intel file with offsets 0x0010 and 0x2010:
                                    // the field reads as 0x20100010, and the mask keeps 0x0010.
                                    // For a Motorola file, GetIFDInfo has already shifted the
                                    // first SHORT down, so the mask leaves it unchanged.
                                    this.Offset = stData.iData & 0xFFFF;
                                }
                                else if (stData.iDataNum > 1)
                                {
                                    // Here iData is the file position of the offset table. Its
                                    // first entry is read as 2 bytes for a SHORT (type 3) or as 4
                                    // bytes otherwise, in the file's byte order.
                                    this.Offset = stData.iDataType == 3 ? (long)BitConverter.ToUInt16(clsCommonUtil.getOrderBytes(byArr, stData.iData, 2, this.ByteOrder), 0) : (long)BitConverter.ToUInt32(clsCommonUtil.getOrderBytes(byArr, stData.iData, 4, this.ByteOrder), 0);
                                }
                                break;
                            case "BitsPerSample":
                                // For example, 32 bits gives 4 bytes and 16 bits gives 2. A value
                                // that is not a whole number of bytes rounds down, so 12 gives 1.
                                this.DataByte = stData.iData / 8;
                                break;
                            case "SampleFormat":
                                // SampleFormat 1, 2 and 3 map to UnsignedInt, Int and Float; any
                                // other value gives None.
                                this.DataType = this.GetDataType(stData.iData);
                                break;
                        }
                    }
                }

                // Runs only after Width and Height have been taken from the entries.
                InitData();
                bRes = true;
            }
            catch(Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
                bRes = false;
            }

            return bRes;
        }

        private bool SetImgValueData(byte[] byArr,emDataType emType)
        {
            // 1画素のバイト数は BitsPerSample (8, 16, 32) から。無ければデータ量から求める
            if (this.DataByte != 1 && this.DataByte != 2 && this.DataByte != 4)
            {
                // Example: Size 12288, Offset 4096 and a 64 x 32 image give (12288 - 4096) / 2048
                // = 4 bytes. The division drops any remainder, and a zero width or height throws,
                // which the calling SetImgData catches.
                this.DataByte = (int)(((long)this.Size - this.Offset) / (this.Width * this.Height));
            }
            Stopwatch sw = new Stopwatch();

            sw.Start();
            
            double dMaxDot = 0;
            double dMinDot = 0;
            double dPixData = 0;

            sw.Start();

            long lPos = 0;

            for (int y = 0; y < this.Height; y++)
            {
                for (int x = 0; x < this.Width; x++)
                {
                    // Pixels are read as one row-major block starting at Offset, with no gaps
                    // between rows. Example: Width 100, DataByte 4, Offset 4096, y 2 and x 3 give
                    // 2*100*4 + 3*4 + 4096 = 4908.
                    lPos = ((long)y * (long)this.Width * (long)this.DataByte) + ((long)x * (long)this.DataByte) + (long)this.Offset;
                    
                    // 1, 2 バイトの画素は残りを 0 で埋める
                    byte byData1 = byArr[lPos];
                    byte byData2 = this.DataByte == 1 ? (byte)0 : byArr[lPos + 1];
                    byte byData3 = this.DataByte == 1 || this.DataByte == 2 ? (byte)0 : byArr[lPos + 2];
                    byte byData4 = this.DataByte == 1 || this.DataByte == 2 ? (byte)0 : byArr[lPos + 3];

                    byte[] byArr1 = new byte[4] { byData1, byData2, byData3, byData4 };
                    // The bytes are reversed when the file's order differs from the machine's, as
                    // for a Motorola file on a little-endian machine. Only the first DataByte
                    // bytes are reversed, so the zero padding stays at the high end: big-endian 01
                    // 02 becomes 02 01 00 00, which reads as 0x0102 = 258.
                    if ((this.ByteOrder == 1) == BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(byArr1, 0, Math.Min(this.DataByte, 4));
                    }
                    // The pixel is reset first, so a value that
                    // clsCommonUtil.checkDoubleValueEnable rejects leaves 0 in the grid.
                    this.m_arrData[y][x] = 0;
                    dPixData = this.GetPixelData(emType, byArr1);

                    if (clsCommonUtil.checkDoubleValueEnable(dPixData))
                    {
                        this.m_arrData[y][x] = dPixData;
                        // Only positive values count toward the range, and a minimum of 0 stands
                        // for "not set yet". Example: pixels 0, 5 and 3 give a maximum of 5 and a
                        // minimum of 3; with no positive pixel, both stay 0.
                        if (dPixData > 0)
                        {
                            if (dMaxDot < dPixData)
                            {
                                dMaxDot = dPixData;
                            }
                            if (dMinDot > dPixData || dMinDot == 0)
                            {
                                dMinDot = dPixData;
                            }
                        }
                    }
                }
            }
            
            // ShowType records the type actually used for decoding, which differs from DataType
            // when a caller forced one.
            ShowType = emType;
            DataMin = dMinDot;
            DataMax = dMaxDot;
            sw.Stop();
            sw = null;
            
            return true;
        }

        /// <summary>
        /// Fills IFD_TAG with fixed pairs of id and name. The IFD_TAG_INDEX constants and the
        /// literal indexes in ConvertIFD and SetOutputModel point at these slots, and the names are
        /// the strings SetImgHeaderData switches on. Reordering the slots or renaming a tag breaks
        /// both.
        /// </summary>
        private void SetIFDTag()
        {
            for (int i = 0; i < IFD_TAG.Length; i++)
            {
                IFD_TAG[i] = new stIFDTag();

                switch (i)
                {
                    case 0:
                        IFD_TAG[i].iId = 0x100;
                        IFD_TAG[i].sTag = "ImageWidth";
                        break;
                    case 1:
                        IFD_TAG[i].iId = 0x101;
                        IFD_TAG[i].sTag = "ImageLength";
                        break;
                    case 2:
                        IFD_TAG[i].iId = 0x102;
                        IFD_TAG[i].sTag = "BitsPerSample";
                        break;
                    case 3:
                        IFD_TAG[i].iId = 0x103;
                        IFD_TAG[i].sTag = "Compression";
                        break;
                    case 4:
                        IFD_TAG[i].iId = 0x106;
                        IFD_TAG[i].sTag = "PhotometricInterpretation";
                        break;
                    case 5:
                        IFD_TAG[i].iId = 0x111;
                        IFD_TAG[i].sTag = "StripOffset";
                        break;
                    case 6:
                        IFD_TAG[i].iId = 0x116;
                        IFD_TAG[i].sTag = "RowsPerStrip";
                        break;
                    case 7:
                        IFD_TAG[i].iId = 0x117;
                        IFD_TAG[i].sTag = "StripByteCounts";
                        break;
                    case 8:
                        IFD_TAG[i].iId = 0x11A;
                        IFD_TAG[i].sTag = "XResolusion";
                        break;
                    case 9:
                        IFD_TAG[i].iId = 0x11B;
                        IFD_TAG[i].sTag = "YResolusion";
                        break;
                    case 10:
                        IFD_TAG[i].iId = 0x128;
                        IFD_TAG[i].sTag = "ResolutionUnit";
                        break;
                    case 11:
                        IFD_TAG[i].iId = 0x140;
                        IFD_TAG[i].sTag = "ColorMap";
                        break;
                    case 12:
                        IFD_TAG[i].iId = 0xFE;
                        IFD_TAG[i].sTag = "NewSubfileType";
                        break;
                    case 13:
                        IFD_TAG[i].iId = 0x107;
                        IFD_TAG[i].sTag = "Thresholding";
                        break;
                    case 14:
                        IFD_TAG[i].iId = 0x108;
                        IFD_TAG[i].sTag = "CellWidth";
                        break;
                    case 15:
                        IFD_TAG[i].iId = 0x109;
                        IFD_TAG[i].sTag = "CellLength";
                        break;
                    case 16:
                        IFD_TAG[i].iId = 0x10A;
                        IFD_TAG[i].sTag = "FillOrder";
                        break;
                    case 17:
                        IFD_TAG[i].iId = 0x10E;
                        IFD_TAG[i].sTag = "ImageDescription";
                        break;
                    case 18:
                        IFD_TAG[i].iId = 0x10F;
                        IFD_TAG[i].sTag = "Make";
                        break;
                    case 19:
                        IFD_TAG[i].iId = 0x110;
                        IFD_TAG[i].sTag = "Model";
                        break;
                    case 20:
                        IFD_TAG[i].iId = 0x112;
                        IFD_TAG[i].sTag = "Orientation";
                        break;
                    case 21:
                        IFD_TAG[i].iId = 0x115;
                        IFD_TAG[i].sTag = "SamplePerPixel";
                        break;
                    case 22:
                        IFD_TAG[i].iId = 0x118;
                        IFD_TAG[i].sTag = "MinSampleValue";
                        break;
                    case 23:
                        IFD_TAG[i].iId = 0x119;
                        IFD_TAG[i].sTag = "MaxSampleValue";
                        break;
                    case 24:
                        IFD_TAG[i].iId = 0x11C;
                        IFD_TAG[i].sTag = "PlanarConfiguration";
                        break;
                    case 25:
                        IFD_TAG[i].iId = 0x122;
                        IFD_TAG[i].sTag = "GrayResponseUnit";
                        break;
                    case 26:
                        IFD_TAG[i].iId = 0x123;
                        IFD_TAG[i].sTag = "GrayResponseCurve";
                        break;
                    case 27:
                        IFD_TAG[i].iId = 0x131;
                        IFD_TAG[i].sTag = "Software";
                        break;
                    case 28:
                        IFD_TAG[i].iId = 0x132;
                        IFD_TAG[i].sTag = "DateTime";
                        break;
                    case 29:
                        IFD_TAG[i].iId = 0x13B;
                        IFD_TAG[i].sTag = "Artist";
                        break;
                    case 30:
                        IFD_TAG[i].iId = 0x13C;
                        IFD_TAG[i].sTag = "HostComputer";
                        break;
                    case 31:
                        IFD_TAG[i].iId = 0x13D;
                        IFD_TAG[i].sTag = "Predictor";
                        break;
                    case 32:
                        IFD_TAG[i].iId = 0x152;
                        IFD_TAG[i].sTag = "ExtraSamples";
                        break;
                    case 33:
                        IFD_TAG[i].iId = 0x153;
                        IFD_TAG[i].sTag = "SampleFormat";
                        break;
                    case 34:
                        IFD_TAG[i].iId = 0x8298;
                        IFD_TAG[i].sTag = "Copyright";
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the whole entry list with ten entries for a single-strip image of 32-bit
        /// samples. As in TIFF, type 3 is a SHORT and type 4 is a LONG. SampleFormat is stored as 3
        /// here, but SetImgByteData overwrites it from DataType when writing.
        /// </summary>
        public void SetIFDInfo(int iWidth, int iHeight, int iOffset, emDataType emType, string sImgDescription, int iImgDescriptionLen)
        {
            m_arrIFDInfo.Clear();
            stIFDData stTmp;

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_NEWSUBFILETYPE].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_NEWSUBFILETYPE].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = 0;
            m_arrIFDInfo.Add(stTmp);
            
            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_IMGWIDTH].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_IMGWIDTH].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = iWidth;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_IMGHEIGHT].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_IMGHEIGHT].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = iHeight;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_BITSPERSAMPLE].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_BITSPERSAMPLE].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            // 32 matches the 4-byte values that SetImgByteData writes for every DataType.
            stTmp.iData = 32;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_PHOTOMETRICINTERPRETATION].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_PHOTOMETRICINTERPRETATION].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            stTmp.iData = 1;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_OFFSET].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_OFFSET].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            // The pixel block starts at iOffset, the same place SetImgByteData writes pixels from
            // when Offset holds this value.
            stTmp.iData = iOffset;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_ROWSPERSTRIP].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_ROWSPERSTRIP].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            // Setting RowsPerStrip to the height puts the whole image in one strip.
            stTmp.iData = iHeight;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_STRIPBYTECOUNTS].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_STRIPBYTECOUNTS].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            // Example: a 100 x 50 image with offset 4096 gives 100*50*4 + 4096 = 24096.
            stTmp.iData = (iWidth * iHeight * 4) + iOffset;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_SAMPLEFORMAT].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_SAMPLEFORMAT].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            // 3 is the floating-point SampleFormat, which GetDataType maps to Float.
            stTmp.iData = 3;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_IMAGEDESCRIPTION].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_IMAGEDESCRIPTION].sTag;
            // Type 2 is ASCII text. iData is the file position SetImgByteData writes the text to.
            // iDataNum is the string's character count, but the bytes written are its Shift_JIS
            // encoding, which is longer when the text contains double-byte characters.
            stTmp.iDataType = 2;
            stTmp.iDataNum = iImgDescriptionLen;
            stTmp.iData = 0x244; 
            stTmp.sData = sImgDescription;
            m_arrIFDInfo.Add(stTmp);
        }

        /// <summary>
        /// Builds the complete file in one array sized Offset plus Width*Height*DataByte, so the
        /// header, the entries and every text must end before Offset. Any exception, such as a text
        /// position past the end of the array, is caught and gives null, with the message and stack
        /// trace in ErrMsg.
        /// </summary>
        public byte[] SetImgByteData()
        {
            byte[] byArr = new byte[Convert.ToInt32(this.Offset) + (this.Width * this.Height * this.DataByte)];
            int iPos = 0;
            int iNextOffset = 0;
            byte[] byRes = null;
            try
            {
                // ByteOrder 0 writes "II" and 1 writes "MM", each followed by 42 in that order;
                // any other value leaves the first four bytes at 0. Every number after these is
                // written with BitConverter.GetBytes, that is, in the machine's byte order.
                if (this.ByteOrder == 0)
                {
                    byArr[iPos] = 0x49;
                    byArr[iPos + 1] = 0x49;
                }
                else if(this.ByteOrder == 1)
                {
                    byArr[iPos] = 0x4D;
                    byArr[iPos + 1] = 0x4D;
                }

                if (this.ByteOrder == 0)
                {
                    byArr[iPos + 2] = 0x2A;
                    byArr[iPos + 3] = 0x00;
                }
                else if(this.ByteOrder == 1)
                {
                    byArr[iPos + 2] = 0x00;
                    byArr[iPos + 3] = 0x2A;
                }
                
                // The first directory is placed at position 8, and the 4 bytes at position 4 hold
                // that position.
                iPos = 8;
                byRes = BitConverter.GetBytes(iPos);
                iNextOffset = 4;
                for(int iCnt = 0; iCnt < byRes.Length; iCnt++)
                {
                    byArr[iNextOffset + iCnt] = byRes[iCnt];
                }

                //Number of Directory
                byRes = BitConverter.GetBytes((Int16)(this.m_arrIFDInfo.Count));
                // From position 10 on, each entry takes 12 bytes: 2 for the id, 2 for the type, 4
                // for the count and 4 for the value or position. Ten entries end at 130. The array
                // starts zeroed, so the 4 bytes after the last entry read as 0, which ends the
                // directory chain.
                byArr[iPos] = byRes[0];
                byArr[iPos + 1] = byRes[1];
                iPos += 2;
                for (int iCnt = 0; iCnt < this.m_arrIFDInfo.Count; iCnt++)
                {
                    stIFDData stData = this.m_arrIFDInfo[iCnt];
                    if (stData.stTag.iId == IFD_TAG[IFD_TAG_INDEX_SAMPLEFORMAT].iId)
                    {
                        // 下で書く画素の型に合わせる
                        stData.iData = GetSampleFormat(this.DataType);
                    }
                    // Tag ids above 0x7FFF, such as 0x8298, wrap to negative numbers when cast to
                    // Int16, but the two low bytes written are the same.
                    byRes = BitConverter.GetBytes((Int16)(stData.stTag.iId));
                    byArr[iPos] = byRes[0];
                    byArr[iPos + 1] = byRes[1];
                    iPos += 2;

                    byRes = BitConverter.GetBytes((Int16)(stData.iDataType));
                    byArr[iPos] = byRes[0];
                    byArr[iPos + 1] = byRes[1];
                    iPos += 2;

                    byRes = BitConverter.GetBytes(stData.iDataNum);
                    byArr[iPos] = byRes[0];
                    byArr[iPos + 1] = byRes[1];
                    byArr[iPos + 2] = byRes[2];
                    byArr[iPos + 3] = byRes[3];
                    iPos += 4;

                    byRes = BitConverter.GetBytes(stData.iData);
                    byArr[iPos] = byRes[0];
                    byArr[iPos + 1] = byRes[1];
                    byArr[iPos + 2] = byRes[2];
                    byArr[iPos + 3] = byRes[3];
                    iPos += 4;

                    // Each text is copied to the position held in iData, writing over whatever is
                    // already there; a text placed at or past Offset would overlap the pixel
                    // block.
                    if (stData.sData != null)
                    {
                        int iDesPos = stData.iData;
                        byRes = Encoding.GetEncoding("shift_jis").GetBytes(stData.sData);
                        for (int x = 0; x < byRes.Length;x++)
                        {
                            byArr[iDesPos++] = byRes[x];
                        }
                    }
                }

                // Pixels are written row by row from Offset, 4 bytes each. Int and Long are
                // written as Int32 and UnsignedInt as UInt32; Convert rounds to the nearest
                // integer, with ties going to even, and throws on values out of range, such as a
                // negative UnsignedInt, which ends in the null result. Every other type, None
                // included, is written as a 4-byte float.
                iNextOffset = Convert.ToInt32(this.Offset);
                for (int y = 0; y < this.Height; y++)
                {
                    for(int x = 0; x < this.Width;x++)
                    {
                        switch (this.DataType)
                        {
                            case emDataType.Int:
                            case emDataType.Long:
                                byRes = BitConverter.GetBytes(Convert.ToInt32(this.m_arrData[y][x]));
                                break;
                            case emDataType.UnsignedInt:
                                byRes = BitConverter.GetBytes(Convert.ToUInt32(this.m_arrData[y][x]));
                                break;
                            default:
                                byRes = BitConverter.GetBytes((float)this.m_arrData[y][x]);
                                break;
                        }
                        for (int iCnt = 0; iCnt < byRes.Length; iCnt++)
                        {
                            byArr[iNextOffset++] = byRes[iCnt];
                        }
                    }
                }
            }
            catch(Exception e)
            {
                string sErr = string.Format("SetImgByteData Err: {0}", e.Message);
                sErr += string.Format(" --: {0}", e.StackTrace);
                this.ErrMsg = sErr;
                byArr = null;
            }

            return byArr;
        }

        /// <summary>
        /// iWidth x iHeight の arr を、画素 4 byte (リトルエンディアン) で iOffset から置く TIFF にする。
        /// IFD は SetIFDInfo で作り直す。
        /// </summary>
        public byte[] SetImgByteData(int iWidth, int iHeight, int iOffset, string sImgDiscription, double[][] arr)
        {
            // Sets the size and layout, forces 4 bytes per pixel and Intel order, and rebuilds the
            // directory, all before SetImgByteData runs. This overload has no catch of its own, so
            // a null sImgDiscription throws to the caller.
            this.Width = iWidth;
            this.Height = iHeight;
            this.Offset = iOffset;
            this.DataByte = 4;
            this.ByteOrder = 0;
            this.arrData = arr;
            SetIFDInfo(iWidth, iHeight, iOffset, this.DataType, sImgDiscription, sImgDiscription.Length);
            return SetImgByteData();
        }

        /// <summary>
        /// Reads the value from the start of the 4-byte buffer that SetImgValueData builds. Types
        /// not listed, None included, are read as Int32. Example: bytes 00 00 80 3F read as Float
        /// on a little-endian machine give 1.0.
        /// </summary>
        private double GetPixelData(emDataType emType,byte[] byArr)
        {
            double val = 0;
            switch(emType)
            {
                case emDataType.Double:
                    val = BitConverter.ToDouble(byArr, 0);
                    break;
                case emDataType.Float:
                    val = BitConverter.ToSingle(byArr, 0);
                    break;
                case emDataType.Int:
                    val = BitConverter.ToInt32(byArr, 0);
                    break;
                case emDataType.Long:
                    val = BitConverter.ToInt64(byArr, 0);
                    break;
                case emDataType.Short:
                    val = BitConverter.ToInt16(byArr, 0);
                    break;
                case emDataType.UnsignedInt:
                    val = (double)BitConverter.ToUInt32(byArr, 0);
                    break;
                case emDataType.UnsignedLong:
                    val = (double)BitConverter.ToUInt64(byArr, 0);
                    break;
                case emDataType.UnsignedShort:
                    val = BitConverter.ToUInt16(byArr,0);
                    break;
                default:
                    val = (double)BitConverter.ToInt32(byArr, 0);
                    break;
            }

            return val;
        }
        
        /// <summary>
        /// GetDataType の逆: SetImgByteData が画素を書く型の SampleFormat (1 UInt32, 2 Int32, 3 Float)。
        /// </summary>
        private int GetSampleFormat(emDataType emType)
        {
            switch (emType)
            {
                case emDataType.UnsignedInt:
                    return 1;
                case emDataType.Int:
                case emDataType.Long:
                    return 2;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Maps a SampleFormat value to a type. With no match it returns None, and SetImgValueData
        /// then decodes as Int32 through the default case of GetPixelData.
        /// </summary>
        private emDataType GetDataType(int iSampleFormat)
        {
            emDataType emRes = emDataType.None;
            switch(iSampleFormat)
            {
                case 1:
                    emRes = emDataType.UnsignedInt;
                    break;
                case 2:
                    emRes = emDataType.Int;
                    break;
                case 3:
                    emRes = emDataType.Float;
                    break;
                default:
                    break;
            }
            return emRes;
        }

        /// <summary>
        /// DataType picks both the pixel encoding and the SampleFormat value that SetImgByteData
        /// writes.
        /// </summary>
        public void SetDataType(emDataType emType)
        {
            this.DataType = emType;
        }

        private bool SetHeaderInfo()
        {
            return false;
        }

        /// <summary>
        /// Parses the 8-byte file header and the first directory only; the next-directory position
        /// after its entries is not followed. If the first two bytes are neither "II" nor "MM",
        /// ByteOrder stays as it was. A read past the end of a short array throws and comes back as
        /// false.
        /// </summary>
        private bool GetHeaderInfo(byte[] byArr)
        {
            bool bRes = false;

            byte[] byData = null;
            string sByOr = "";
            int iVer = 0;
            long llNext = 0;
            int iLoop = 0;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                byData = new byte[] { byArr[0], byArr[1] };
                sByOr = Encoding.ASCII.GetString(byData);

                switch (sByOr)
                {
                    case "II":
                        this.ByteOrder = 0;
                        this.BiteOrder = "Intel";
                        break;
                    case "MM":
                        this.ByteOrder = 1;
                        this.BiteOrder = "Motorola";
                        break;
                }
                byData = new byte[] { byArr[2], byArr[3] };
                // The version is read in the file's byte order, so a valid file gives 42 in either
                // order.
                iVer = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byData, 0, 2, this.ByteOrder), 0);
                sByOr = iVer.ToString();
                this.Version = sByOr;

                byData = new byte[] { byArr[4], byArr[5], byArr[6], byArr[7] };
                // The first directory's position is read as unsigned, so values up to 0xFFFFFFFF
                // are kept.
                llNext = (long)BitConverter.ToUInt32(clsCommonUtil.getOrderBytes(byData, 0, 4, this.ByteOrder), 0);

                byData = new byte[] { byArr[llNext], byArr[llNext + 1] };
                // This is the entry count. A count of 0x8000 or more turns negative through
                // ToInt16, and the loop then reads nothing.
                iLoop = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byData, 0, 2, this.ByteOrder), 0);
                long sPos = llNext + 2;
                long ePos = 0;
                // Entries follow one another 12 bytes apart. The first entry that fails stops
                // parsing with false, while the entries already read stay in the list.
                for (int i = 0; i < iLoop; i++)
                {
                    if (!GetIFDInfo(byArr, sPos, ref ePos))
                    {
                        return false;
                    }
                    sPos = ePos;
                }
                bRes = true;
            }
            catch(Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }

            return bRes;
        }

        /// <summary>
        /// Appends, without clearing the list, entries for an uncompressed single-strip image built
        /// from the fields ConvertTif has set, plus a Software text and a DateTime text. Types 3,
        /// 4, 5 and 2 are SHORT, LONG, RATIONAL and ASCII; for the rational and text entries, iData
        /// is a file position, not the value.
        /// </summary>
        private void ConvertIFD()
        {
            string sArtist = "";
            stIFDData stTmp;

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_IMGWIDTH].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_IMGWIDTH].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = this.Width;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_IMGHEIGHT].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_IMGHEIGHT].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = this.Height;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[IFD_TAG_INDEX_BITSPERSAMPLE].iId;
            stTmp.stTag.sTag = IFD_TAG[IFD_TAG_INDEX_BITSPERSAMPLE].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            stTmp.iData = 32;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[3].iId;
            stTmp.stTag.sTag = IFD_TAG[3].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            stTmp.iData = 1;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[4].iId;
            stTmp.stTag.sTag = IFD_TAG[4].sTag;
            stTmp.iDataType = 3;
            stTmp.iDataNum = 1;
            stTmp.iData = 1;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[5].iId;
            stTmp.stTag.sTag = IFD_TAG[5].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = (int)this.Offset;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[6].iId;
            stTmp.stTag.sTag = IFD_TAG[6].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            stTmp.iData = (int)this.Height;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[7].iId;
            stTmp.stTag.sTag = IFD_TAG[7].sTag;
            stTmp.iDataType = 4;
            stTmp.iDataNum = 1;
            // Size minus Offset: for example, 24096 - 4096 = 20000 bytes for a 100 x 50 image at 4
            // bytes per pixel.
            stTmp.iData = (int)this.Size - (int)this.Offset;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[8].iId;
            stTmp.stTag.sTag = IFD_TAG[8].sTag;
            stTmp.iDataType = 5;
            stTmp.iDataNum = 1;
            stTmp.iData = 0x01E4;
            m_arrIFDInfo.Add(stTmp);

            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[9].iId;
            stTmp.stTag.sTag = IFD_TAG[9].sTag;
            stTmp.iDataType = 5;
            stTmp.iDataNum = 1;
            stTmp.iData = 0x01EC;
            m_arrIFDInfo.Add(stTmp);

            sArtist = "TVX TIFF";
            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[27].iId;
            stTmp.stTag.sTag = IFD_TAG[27].sTag;
            stTmp.iDataType = 2;
            // The count is fixed at 20 and is not taken from the text's length.
            stTmp.iDataNum = 20;
            // Texts are written from 0x100, past the directory entries that start at 8.
            stTmp.iData = 0x140;
            stTmp.sData = sArtist;
            m_arrIFDInfo.Add(stTmp);

            // The date and time text comes from clsCommonUtil.getDate with the yyyy:MM:dd and
            // HH:mm:ss patterns; its count is fixed at 32.
            sArtist = clsCommonUtil.getDate("yyyy:MM:dd", "HH:mm:ss");
            stTmp = new stIFDData();
            stTmp.stTag = new stIFDTag();
            stTmp.stTag.iId = IFD_TAG[28].iId;
            stTmp.stTag.sTag = IFD_TAG[28].sTag;
            stTmp.iDataType = 2;
            stTmp.iDataNum = 32;
            stTmp.iData = 0x160;
            stTmp.sData = sArtist;
            m_arrIFDInfo.Add(stTmp);
        }

        /// <summary>
        /// Reads one 12-byte entry at startPos (id, type, count, value) in the file's byte order,
        /// appends it to the list and sets nextPos 12 bytes further on. A read out of range is
        /// caught and gives false without adding the entry.
        /// </summary>
        private bool GetIFDInfo(byte[] byArr,long startPos,ref long nextPos)
        {
            bool bRes = false;

            byte[] byData = null;
            stIFDData stData = new stIFDData();
            bool bFlag = false;
            int iId = 0;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                byData = new byte[] { byArr[startPos], byArr[startPos + 1] };
                iId = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byData, 0, 2, this.ByteOrder), 0);
                stData.stTag = new stIFDTag();
                stData.stTag.iId = iId;
                // A linear search of the id table; an entry with an unknown id gets no name but is
                // still kept.
                for (int i = 0; i < IFD_TAG.Length; i++)
                {
                    if (iId == this.IFD_TAG[i].iId)
                    {
                        stData.stTag.sTag = this.IFD_TAG[i].sTag;
                        bFlag = true;
                        break;
                    }
                }

                byData = new byte[] { byArr[(startPos + 2)], byArr[(startPos + 3)] };
                stData.iDataType = BitConverter.ToInt16(clsCommonUtil.getOrderBytes(byData, 0, 2, this.ByteOrder), 0);

                byData = new byte[] { byArr[(startPos + 4)], byArr[(startPos + 5)], byArr[(startPos + 6)], byArr[(startPos + 7)] };
                stData.iDataNum = BitConverter.ToInt32(clsCommonUtil.getOrderBytes(byData, 0, 4, this.ByteOrder), 0);

                byData = new byte[] { byArr[(startPos + 8)], byArr[(startPos + 9)], byArr[(startPos + 10)], byArr[(startPos + 11)] };
                stData.iData = BitConverter.ToInt32(clsCommonUtil.getOrderBytes(byData, 0, 4, this.ByteOrder), 0);
                // A Motorola file keeps one or two SHORT values in the first bytes of the field.
                if (this.ByteOrder == 1 && stData.iDataType == 3 && stData.iDataNum <= 2)
                {
                    // Example: a Motorola SHORT of 32 arrives as bytes 00 20 00 00, which read as
                    // 0x00200000, and the shift gives 0x20 = 32.
                    stData.iData = (int)((uint)stData.iData >> 16);
                }
                // Text is read only for known tags: iDataNum bytes are taken from the position in
                // iData and decoded with code page 932.
                if (bFlag && stData.iDataType == 2)
                {
                    byData = new byte[stData.iDataNum];
                    Array.Copy(byArr, stData.iData, byData, 0, stData.iDataNum);
                    stData.sData = Encoding.GetEncoding(932).GetString(byData);
                }

                m_arrIFDInfo.Add(stData);
                nextPos = startPos + 12;
                bRes = true;
            }
            catch(Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }
            return bRes;

        }
        
        /// <summary>
        /// Adds the pixel of cImgData at (x, y) to this image's pixel at the same place, through
        /// getImgData and setImgData.
        /// </summary>
        private void SetSumDotData(int x,int y,clsPilatusTif cImgData)
        {
            double val = 0;
            double valA = 0;

            val = this.getImgData(x,y);
            valA = cImgData.getImgData(x, y);

            double sum = val + valA;
            this.setImgData(x,y,sum);
        }

        /// <summary>
        /// Adds a frame into the running sum held by this object. On the first call, when no grid
        /// exists yet, this object takes the size, layout, byte order, type and file list of
        /// cImgData and drops its own directory entries, so SetIFDInfo has to run again before
        /// SetImgByteData can write a full directory. The loop spans this image's size.
        /// </summary>
        public bool SumImgData(clsPilatusTif cImgData)
        {
            bool bRes = false;
            ErrMsg = "";
            ErrTrace = "";
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();
                if (this.isNullDataArr())
                {
                    this.createDataArr(cImgData.Width, cImgData.Height);
                    this.Height = cImgData.Height;
                    this.Width = cImgData.Width;
                    this.Size = cImgData.Size;
                    this.m_arrFileName = new List<string>(cImgData.m_arrFileName.ToArray());
                    this.Offset = cImgData.Offset;
                    this.DataByte = cImgData.DataByte;
                    this.ByteOrder = cImgData.ByteOrder;
                    this.BiteOrder = cImgData.BiteOrder;
                    this.DataType = cImgData.DataType;
                    this.IFDInfoDatas = null;
                    this.InitData();
                }
                else
                {
                    // Only the first file name of cImgData is added; if cImgData has an empty file
                    // list, this throws and the sum returns false.
                    this.m_arrFileName.Add(cImgData.m_arrFileName[0]);
                }

                for (int y = 0; y < this.Height; y++)
                {
                    for (int x = 0; x < this.Width; x++)
                    {
                        this.SetSumDotData(x,y,cImgData);
                    }
                }
                // Here the range comes from setDataMaxMin, not from the positive-only scan in
                // SetImgValueData.
                this.setDataMaxMin();
                sw.Stop();
                sw = null;
                bRes = true;
            }
            catch(Exception e)
            {
                ErrMsg = e.Message;
                ErrTrace = e.StackTrace;
            }
            return bRes;
        }

        /// <summary>
        /// Turns the sum into a mean by dividing every pixel by iFileNum; for example, 3 frames
        /// summing to 300 give 100. The range is divided too instead of being rescanned, because
        /// dividing by a positive count keeps the largest and smallest values in place.
        /// </summary>
        public void AveImgData(int iFileNum)
        {
            for(int x = 0; x < this.Width; x++)
            {
                for(int y = 0; y < this.Height; y++)
                {
                    var dat = this.getImgData(x, y);
                    dat = dat / iFileNum;
                    this.setImgData(x,y,dat);
                }
            }
            this.DataMax = this.DataMax / iFileNum;
            this.DataMin = this.DataMin / iFileNum;
        }

        /// <summary>
        /// Copies the size, range, file list and pixels of a CBF image into a TIFF layout with
        /// pixels at 4096, then builds the directory with ConvertIFD. DataType None means
        /// SetImgByteData will write 4-byte floats with SampleFormat 3. Each grid row is created
        /// with Width elements, so a source row longer than that throws and the method returns
        /// false.
        /// </summary>
        public bool ConvertTif(clsPilatusCbf cCbf)
        {
            bool bRes = false;

            try
            {
                string sByteO = this.GetBiteOrder(cCbf.HeaderData.ByteOrder);
                this.ByteOrder = cCbf.HeaderData.ByteOrder;
                this.BiteOrder = sByteO;
                this.Offset = 4096;
                this.Width = cCbf.Width;
                this.Height = cCbf.Height;
                this.DataByte = cCbf.DataByte;
                // Example: DataByte 4 and a 100 x 50 image give 20000 + 4096 = 24096.
                this.Size = GetSize(this.DataByte, this.Width, this.Height, this.Offset);
                this.DataType = emDataType.None;
                this.ShowType = emDataType.None;
                this.Version = "42";
                this.DataMax = cCbf.DataMax;
                this.DataMin = cCbf.DataMin;
                // ConvertIFD appends to any entries already in the list, so a second conversion
                // into the same object repeats them.
                this.ConvertIFD();
                this.InitData();
                this.m_arrFileName = new List<string>(cCbf.FileList);
                // Rows are created fresh after InitData and filled by copying, so the grid does
                // not share row arrays with the source.
                for (int i = 0; i < this.Height; i++)
                {
                    m_arrData[i] = new double[this.Width];
                    Array.Copy(cCbf.arrData[i], m_arrData[i], cCbf.arrData[i].Length);
                }
                bRes = true;
            }
            catch(Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Same steps as the CBF overload, taking the byte order, size, range and pixels from cRax.
        /// </summary>
        public bool ConvertTif(clsRaxisImg cRax)
        {
            bool bRes = false;
            
            try
            {
                string sByteO = this.GetBiteOrder(cRax.ByteOrder);
                this.ByteOrder = cRax.ByteOrder;
                this.BiteOrder = sByteO;
                this.Offset = 4096;
                this.Width = cRax.Width;
                this.Height = cRax.Height;
                this.DataByte = cRax.DataByte;
                this.Size = GetSize(this.DataByte, this.Width, this.Height, this.Offset);
                this.DataType = emDataType.None;
                this.ShowType = emDataType.None;
                this.Version = "42";
                this.DataMax = cRax.DataMax;
                this.DataMin = cRax.DataMin;
                this.ConvertIFD();
                this.InitData();
                this.m_arrFileName = new List<string>(cRax.FileList);
                for (int i = 0; i < this.Height; i++)
                {
                    m_arrData[i] = new double[this.Width];
                    Array.Copy(cRax.arrData[i], m_arrData[i],cRax.arrData[i].Length);
                }
                bRes = true;
            }
            catch(Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// 0 gives "Intel", 1 gives "Motorola", and any other value gives an empty string.
        /// </summary>
        private string GetBiteOrder(int iByteOrder)
        {
            string sRes = "";
            switch(iByteOrder)
            {
                case 0:
                    sRes = "Intel";
                    break;
                case 1:
                    sRes = "Motorola";
                    break;
                default:
                    break;
            }
            return sRes;
        }

        /// <summary>
        /// Pixel bytes plus the space before the pixels: for example, 2 bytes per pixel, a 64 x 32
        /// image and offset 4096 give 4096 + 4096 = 8192. The product is computed in int before the
        /// cast.
        /// </summary>
        private UInt64 GetSize(int iDataByte,int iWidth,int iHeight,long lOffset)
        {
            UInt64 ulRes = (UInt64)(iDataByte * (iWidth * iHeight));
            ulRes += (UInt64)(lOffset);
            return ulRes;
        }

        /// <summary>
        /// Sets the Model text, the tag in IFD_TAG slot 19, which is written at position 0x100.
        /// With no Model entry, a new one is appended at the end; otherwise the first match is
        /// updated and put back at the same index, which keeps the order SetImgByteData writes.
        /// ConvertIFD places the Software text at 0x140, which leaves 64 bytes for the model before
        /// the two texts overlap.
        /// </summary>
        public void SetOutputModel(string sModel)
        {
            int iPos = -1;
            List<int> arrIdx = m_arrIFDInfo.Select((item, index) => new { Index = index, Value = item }).Where(item => item.Value.stTag.iId == IFD_TAG[19].iId).Select(item => item.Index).ToList();

            stIFDData stNew;
            if (arrIdx.Count == 0)
            {
                stNew = new stIFDData();
                stNew.stTag = new stIFDTag();
                stNew.stTag.iId = IFD_TAG[19].iId;
                stNew.stTag.sTag = IFD_TAG[19].sTag;
                stNew.iDataType = 2;
                stNew.iDataNum = sModel.Length;
                stNew.iData = 0x100;
                stNew.sData = sModel;
                m_arrIFDInfo.Add(stNew);
                return;
            }

            iPos = arrIdx[0];
            stNew = m_arrIFDInfo[iPos];
            stNew.iDataType = 2;
            stNew.iDataNum = sModel.Length;
            stNew.iData = 0x100;
            stNew.sData = sModel;
            m_arrIFDInfo.RemoveAt(iPos);
            m_arrIFDInfo.Insert(iPos, stNew);
        }
    }
}
