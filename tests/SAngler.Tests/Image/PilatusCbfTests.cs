/*
 * Builds a 4 x 3 CBF file in memory and checks what clsPilatusCbf reads from it. The file has an
 * ASCII header with the binary section's fields, fixed marker bytes, pixels compressed by
 * CompressByteOffset, and the closing boundary. The test then checks the size, the pixel values,
 * the data type, the value range and the parsed header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class PilatusCbfTests
    {
        /// <summary>
        /// CBF byte-offset compression: each delta in one byte, or 0x80 then 2 bytes, or 0x80 0x8000 then 4 bytes.
        /// </summary>
        private static byte[] CompressByteOffset(int[] arrPix)
        {
            List<byte> arrRet = new List<byte>();
            // Deltas start from 0, so the first pixel is stored as its own value.
            long lLast = 0;
            foreach (int iPix in arrPix)
            {
                long lDelta = iPix - lLast;
                lLast = iPix;
                if (Math.Abs(lDelta) < 128)
                {
                    // Casting through sbyte keeps the two's-complement byte, so a delta of -5 is
                    // stored as 0xFB.
                    arrRet.Add((byte)(sbyte)lDelta);
                    continue;
                }
                arrRet.Add(0x80);
                // For example, 1000 - 6 = 994 does not fit in one byte, so it is written as 0x80
                // and then a 2-byte short.
                if (Math.Abs(lDelta) < 32768)
                {
                    arrRet.AddRange(BitConverter.GetBytes((short)lDelta));
                    continue;
                }
                // For example, 100000 - 1000 = 99000 is too big for a short, so the marker
                // short.MinValue comes first, then the 4-byte int. BitConverter writes
                // little-endian on little-endian hosts, matching the header's byte order.
                arrRet.AddRange(BitConverter.GetBytes(short.MinValue));
                arrRet.AddRange(BitConverter.GetBytes((int)lDelta));
            }
            return arrRet.ToArray();
        }

        [Fact]
        public void ByteOffsetCbfIsReadWithItsHeader()
        {
            // The values cover all three delta widths as well as negative deltas and a negative
            // pixel.
            int[] arrPix = { 5, 3, 6, 1000, 100000, 100001, 0, -1, 7, 7, 7, 7 };
            byte[] byBin = CompressByteOffset(arrPix);
            string sHead = "###CBF: VERSION 1.5\r\n# Detector: PILATUS 100K\r\n# Exposure_time 1.000000 s\r\n\r\n_array_data.data\r\n;\r\n"
                + "--CIF-BINARY-FORMAT-SECTION--\r\nContent-Type: application/octet-stream;\r\n     conversions=\"x-CBF_BYTE_OFFSET\"\r\n"
                + "Content-Transfer-Encoding: BINARY\r\nX-Binary-Size: " + byBin.Length + "\r\nX-Binary-ID: 1\r\n"
                + "X-Binary-Element-Type: \"signed 32-bit integer\"\r\nX-Binary-Element-Byte-Order: LITTLE_ENDIAN\r\n"
                + "X-Binary-Number-of-Elements: 12\r\nX-Binary-Size-Fastest-Dimension: 4\r\nX-Binary-Size-Second-Dimension: 3\r\n\r\n";
            List<byte> arrFile = new List<byte>(Encoding.ASCII.GetBytes(sHead));
            arrFile.AddRange(new byte[] { 0x0C, 0x1A, 0x04, 0xD5 });
            arrFile.AddRange(byBin);
            arrFile.AddRange(Encoding.ASCII.GetBytes("\r\n--CIF-BINARY-FORMAT-SECTION----\r\n;\r\n"));
            string sFile = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName() + ".cbf");
            File.WriteAllBytes(sFile, arrFile.ToArray());
            try
            {
                clsPilatusCbf cCbf = new clsPilatusCbf();
                Assert.True(cCbf.SetImageFile(sFile, emDataType.emDataUnKnown), cCbf.ErrMsg);
                Assert.Equal(4, cCbf.Width);
                Assert.Equal(3, cCbf.Height);
                Assert.Equal(emDataType.Int, cCbf.DataType);
                // Row 1 checks the 4-byte deltas and the negative pixel after decompression.
                Assert.Equal(new double[] { 100000, 100001, 0, -1 }, cCbf.arrData[1]);
                Assert.Equal(7.0, cCbf.arrData[2][3]);
                Assert.Equal(100001.0, cCbf.DataMax);
                // The minimum is 3, the smallest positive pixel, not 0 or -1.
                Assert.Equal(3.0, cCbf.DataMin);
                Assert.Equal("1.000000 s", cCbf.HeaderData.ExposureTime);
                // A ByteOrder of 0 goes with the header's LITTLE_ENDIAN.
                Assert.Equal(0, cCbf.HeaderData.ByteOrder);
                Assert.Equal(new[] { sFile }, cCbf.FileList);
            }
            finally
            {
                File.Delete(sFile);
            }
        }
    }
}
