/*
 * Reads an R-AXIS image into the inherited pixel array and sums several such images into one.
 * SetImageFile reads the whole file and parses the header with clsRaxisImgHeader. It checks that
 * the pixel block fits after the header, then decodes 16-bit big-endian values from the end of the
 * file. SumImgData takes size, format and a header copy from the first image added, then adds
 * pixel by pixel. Both methods clear ErrMsg and ErrTrace first, and on failure fill them and
 * return false instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// R-AXIS 画像 (.osc/.stl) を読む。画素はファイル末尾の Width x Height 個の 16 bit ビッグエンディアン値。
    /// </summary>
    public class clsRaxisImg : clsImgData
    {
        /// <summary>
        /// The header fields are read up to the 4-byte output ratio at byte 800, so a file needs at
        /// least 804 bytes before SetHeader can index it.
        /// </summary>
        private const int RAXIS_HEADER_MIN = 804;

        /// <summary>
        /// SumImgData replaces this with a clone, so a summed image never shares a header object
        /// with its source.
        /// </summary>
        public clsRaxisImgHeader m_cHeaderData = new clsRaxisImgHeader();

        /// <summary>
        /// 読んだファイルのバイト順 (0 Intel, 1 Motorola)。R-AXIS は 1。
        /// </summary>
        public int ByteOrder { get; private set; } = 1;

        public clsRaxisImg()
        { }

        public bool SetImageFile(string sFile)
        {
            bool bRet = false;
            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                byte[] byArr = this.readAllByte(sFile);
                // A short or unreadable file is rejected here, before SetHeader would read past
                // the end of the array.
                if (byArr == null || byArr.Length < RAXIS_HEADER_MIN)
                {
                    this.ErrMsg = "It is not an R-AXIS image.\r\n[" + sFile + "]";
                    return bRet;
                }
                m_cHeaderData.SetHeader(byArr);

                // The product is taken in long so that a large header width times height cannot
                // overflow int.
                long lPixel = (long)m_cHeaderData.Width * m_cHeaderData.Height;
                if (m_cHeaderData.Width <= 0 || m_cHeaderData.Height <= 0 || lPixel * 2 > byArr.Length - RAXIS_HEADER_MIN)
                {
                    this.ErrMsg = "The image size in the header does not match the image data.\r\n[" + sFile + "]";
                    return bRet;
                }

                this.Width = m_cHeaderData.Width;
                this.Height = m_cHeaderData.Height;
                this.Size = (ulong)byArr.Length;
                this.DataByte = 2;
                // Offset is counted back from the end because the pixels are the last Width x
                // Height values; e.g. a 3,000,000-byte file of 1000 x 1000 gives 1,000,000.
                this.Offset = byArr.Length - lPixel * 2;
                this.DataType = emDataType.UnsignedShort;
                this.ShowType = emDataType.UnsignedShort;
                this.createDataArr(this.Width, this.Height);

                long lPos = this.Offset;
                for (int y = 0; y < this.Height; y++)
                {
                    for (int x = 0; x < this.Width; x++)
                    {
                        // Bytes 0x01 0x02 give 258. A stored 32868 with output ratio 8 becomes
                        // (32868 - 32768) x 8 = 800.
                        int iVal = (byArr[lPos] << 8) | byArr[lPos + 1];
                        lPos += 2;
                        // 32767 を超える値は出力比で縮めて上位ビットを立ててある
                        this.m_arrData[y][x] = (iVal > 32767) ? (iVal - 32768) * (double)m_cHeaderData.OutputRatio : iVal;
                    }
                }

                // The range is computed only after every pixel is filled.
                this.setDataMaxMin();
                // SumImgData copies these names, so a sum keeps the list of every file it
                // contains.
                this.m_arrFileName.Add(sFile);
                bRet = true;
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
            }

            return bRet;
        }

        /// <summary>
        /// cImgData を足し込む。最初の一枚で大きさとヘッダ (複製) を写す。大きさは揃っていること。
        /// </summary>
        public bool SumImgData(clsRaxisImg cImgData)
        {
            bool bRet = false;
            this.ErrMsg = "";
            this.ErrTrace = "";

            try
            {
                // An empty target takes its geometry from the first image, so the loop bounds
                // below come from it.
                if (this.isNullDataArr())
                {
                    this.Width = cImgData.Width;
                    this.Height = cImgData.Height;
                    this.Size = cImgData.Size;
                    this.Offset = cImgData.Offset;
                    this.DataByte = cImgData.DataByte;
                    this.DataType = cImgData.DataType;
                    this.ShowType = cImgData.ShowType;
                    this.ByteOrder = cImgData.ByteOrder;
                    this.m_cHeaderData = cImgData.m_cHeaderData.Clone();
                    this.InitData();
                }
                this.m_arrFileName.AddRange(cImgData.m_arrFileName);

                // Bounds come from this image, so a smaller cImgData throws an index exception,
                // which the catch turns into false.
                for (int y = 0; y < this.Height; y++)
                {
                    for (int x = 0; x < this.Width; x++)
                    {
                        this.m_arrData[y][x] += cImgData.m_arrData[y][x];
                    }
                }
                // Max and min are recomputed over the running sum after each addition.
                this.setDataMaxMin();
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
