/*
 * Tests clsPilatusTif and clsImgInfoData against TIFF files built byte by byte in a temporary
 * folder that each test instance creates in its constructor and deletes in Dispose.
 * WritePilatusTif lays out a little-endian file with signed 32-bit pixels at 4096. The other tests
 * build a 16-bit file whose directory follows the pixels and a big-endian file, then write images
 * through SetImgByteData and read them back. Pixels are compared as arrData[y][x], while
 * getImgData and setImgData take x first.
 */
using System;
using System.IO;
using System.Linq;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class PilatusTifTests : IDisposable
    {
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());

        public PilatusTifTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        /// <summary>
        /// A Pilatus-style TIFF made byte by byte: IFD at 8, signed 32-bit pixels (SampleFormat 2) at 4096.
        /// </summary>
        private string WritePilatusTif(string sName, int[][] arrPix)
        {
            // Rows are arrPix[y], so the height is the row count and the width is the length of
            // the first row; the buffer holds 4096 header bytes plus 4 bytes per pixel.
            int iH = arrPix.Length, iW = arrPix[0].Length;
            byte[] byArr = new byte[4096 + iW * iH * 4];
            byArr[0] = byArr[1] = (byte)'I';
            byArr[2] = 42;
            // Bytes 4 to 7 hold the first directory's offset; only the low byte is set, which
            // gives 8.
            byArr[4] = 8;
            // Each row is tag, field type (3 SHORT, 4 LONG) and value: width, height, 32 bits per
            // sample, pixel data at 4096, and SampleFormat 2 for signed integers.
            int[,] arrEntry = { { 0x100, 4, iW }, { 0x101, 4, iH }, { 0x102, 3, 32 }, { 0x111, 4, 4096 }, { 0x153, 3, 2 } };
            BitConverter.GetBytes((short)arrEntry.GetLength(0)).CopyTo(byArr, 8);
            for (int i = 0; i < arrEntry.GetLength(0); i++)
            {
                // Each 12-byte entry starts at 10 + 12i, after the 2-byte count at 8: tag at +0,
                // type at +2, count 1 at +4 and value at +8. The four bytes after the last entry
                // stay zero, which ends the directory chain.
                BitConverter.GetBytes((short)arrEntry[i, 0]).CopyTo(byArr, 10 + i * 12);
                BitConverter.GetBytes((short)arrEntry[i, 1]).CopyTo(byArr, 12 + i * 12);
                BitConverter.GetBytes(1).CopyTo(byArr, 14 + i * 12);
                BitConverter.GetBytes(arrEntry[i, 2]).CopyTo(byArr, 18 + i * 12);
            }
            for (int y = 0; y < iH; y++)
            {
                for (int x = 0; x < iW; x++)
                {
                    // Row-major: pixel (x, y) sits at 4096 + (y * width + x) * 4, in the byte
                    // order BitConverter uses on this machine.
                    BitConverter.GetBytes(arrPix[y][x]).CopyTo(byArr, 4096 + (y * iW + x) * 4);
                }
            }
            string sFile = Path.Combine(m_sDir, sName);
            File.WriteAllBytes(sFile, byArr);
            return sFile;
        }

        [Fact]
        public void PilatusTiffFramesAreReadSummedAndAveraged()
        {
            int[][] arrPix = { new[] { -1, 5, 2 }, new[] { 7, 0, 3 } };
            string[] arrFile = { WritePilatusTif("a.tif", arrPix), WritePilatusTif("b.tif", arrPix) };

            clsPilatusTif cSum = new clsPilatusTif();
            foreach (string sFile in arrFile)
            {
                using (clsPilatusTif cTif = new clsPilatusTif())
                {
                    Assert.True(cTif.SetImageFile(sFile, emDataType.emDataUnKnown), cTif.ErrMsg);
                    Assert.Equal(3, cTif.Width);
                    Assert.Equal(2, cTif.Height);
                    Assert.Equal(emDataType.Int, cTif.DataType);
                    Assert.Equal(-1.0, cTif.arrData[0][0]);
                    Assert.Equal(7.0, cTif.DataMax);
                    // DataMin is 2, so the -1 and 0 pixels are left out of the minimum, even
                    // though arrData keeps the -1.
                    Assert.Equal(2.0, cTif.DataMin);
                    Assert.True(cSum.SumImgData(cTif), cSum.ErrMsg);
                }
            }
            // getImgData takes x then y, so (1, 0) is the 5 of the first row, summed twice to 10;
            // the two 7s sum to the maximum of 14.
            Assert.Equal(10.0, cSum.getImgData(1, 0));
            Assert.Equal(14.0, cSum.DataMax);
            Assert.Equal(arrFile, cSum.FileList);

            // Dividing by the two files brings each pixel back to a single frame's value: 10 / 2 =
            // 5.
            cSum.AveImgData(cSum.FileCount);
            Assert.Equal(5.0, cSum.getImgData(1, 0));
            Assert.Equal(7.0, cSum.DataMax);
            Assert.Equal(2.0, cSum.DataMin);
        }

        [Fact]
        public void SixteenBitTiffWithItsDirectoryAfterThePixelsIsRead()
        {
            // as common TIFF writers lay it out: 16-bit pixels at 8, the directory after them (past 32767)
            int iW = 200, iH = 100, iIfd = 8 + iW * iH * 2;
            int[,] arrEntry = { { 0x100, 3, iW }, { 0x101, 3, iH }, { 0x102, 3, 16 }, { 0x111, 4, 8 } };
            // Sized for the directory offset, a 2-byte entry count, four 12-byte entries and the
            // 4-byte zero link; the offset 8 + 200 * 100 * 2 = 40008 does not fit in a signed
            // 16-bit number.
            byte[] byArr = new byte[iIfd + 2 + arrEntry.GetLength(0) * 12 + 4];
            byArr[0] = byArr[1] = (byte)'I';
            byArr[2] = 42;
            BitConverter.GetBytes(iIfd).CopyTo(byArr, 4);
            for (int i = 0; i < iW * iH; i++)
            {
                // Pixel i holds i mod 1000, so row 5, column 3 is pixel 1003 with value 3, and the
                // last pixel, 19999, holds 999.
                BitConverter.GetBytes((ushort)(i % 1000)).CopyTo(byArr, 8 + i * 2);
            }
            BitConverter.GetBytes((short)arrEntry.GetLength(0)).CopyTo(byArr, iIfd);
            for (int i = 0; i < arrEntry.GetLength(0); i++)
            {
                BitConverter.GetBytes((short)arrEntry[i, 0]).CopyTo(byArr, iIfd + 2 + i * 12);
                BitConverter.GetBytes((short)arrEntry[i, 1]).CopyTo(byArr, iIfd + 4 + i * 12);
                BitConverter.GetBytes(1).CopyTo(byArr, iIfd + 6 + i * 12);
                // A SHORT value written as a 4-byte little-endian int puts its two meaningful
                // bytes first in the field, where the reader takes them.
                BitConverter.GetBytes(arrEntry[i, 2]).CopyTo(byArr, iIfd + 10 + i * 12);
            }
            string sFile = Path.Combine(m_sDir, "u16.tif");
            File.WriteAllBytes(sFile, byArr);

            clsPilatusTif cTif = new clsPilatusTif();
            Assert.True(cTif.SetImageFile(sFile), cTif.ErrMsg);
            Assert.Equal(iW, cTif.Width);
            Assert.Equal(3.0, cTif.arrData[5][3]);
            Assert.Equal(999.0, cTif.arrData[iH - 1][iW - 1]);
            Assert.Equal(999.0, cTif.DataMax);
        }

        [Fact]
        public void MotorolaOrderTiffIsReadInItsOwnByteOrder()
        {
            // "MM": every number is big-endian, and a SHORT value sits in the first two bytes of its field.
            int iW = 3, iH = 2;
            byte[] byArr = new byte[256 + iW * iH * 2];
            // Writes iVal into iLen bytes at iPos, most significant byte first.
            Action<int, int, int> put = (iVal, iLen, iPos) =>
            {
                for (int i = 0; i < iLen; i++)
                {
                    byArr[iPos + i] = (byte)(iVal >> (8 * (iLen - 1 - i)));
                }
            };
            byArr[0] = byArr[1] = (byte)'M';
            put(42, 2, 2);
            put(8, 4, 4);
            int[,] arrEntry = { { 0x100, 3, iW }, { 0x101, 3, iH }, { 0x102, 3, 16 }, { 0x111, 4, 256 } };
            put(arrEntry.GetLength(0), 2, 8);
            for (int i = 0; i < arrEntry.GetLength(0); i++)
            {
                put(arrEntry[i, 0], 2, 10 + i * 12);
                put(arrEntry[i, 1], 2, 12 + i * 12);
                put(1, 4, 14 + i * 12);
                // SHORT values take two bytes and LONG values take four, each starting at the
                // first byte of the 4-byte field.
                put(arrEntry[i, 2], arrEntry[i, 1] == 3 ? 2 : 4, 18 + i * 12);
            }
            for (int i = 0; i < iW * iH; i++)
            {
                // Pixels 300 to 305 start at offset 256; [1][1] is pixel 1 * 3 + 1 = 4, so it
                // holds 304, and the largest pixel is 305.
                put(300 + i, 2, 256 + i * 2);
            }
            string sFile = Path.Combine(m_sDir, "mm.tif");
            File.WriteAllBytes(sFile, byArr);

            clsPilatusTif cTif = new clsPilatusTif();
            Assert.True(cTif.SetImageFile(sFile), cTif.ErrMsg);
            Assert.Equal(iW, cTif.Width);
            Assert.Equal(iH, cTif.Height);
            Assert.Equal(304.0, cTif.arrData[1][1]);

            clsImgInfoData cInfo = new clsImgInfoData();
            string sErr = "";
            // clsImgInfoData parses the same bytes from memory rather than from the file.
            Assert.True(cInfo.setImgData(byArr, ref sErr), sErr);
            Assert.Equal((ulong)iW, cInfo.ulWidth);
            Assert.Equal(304.0, cInfo.getImgData(1, 1));
            Assert.Equal(305.0, cInfo.dMax);
        }

        [Fact]
        public void TiffWrittenInBothFormsIsReadBack()
        {
            double[][] arrData = { new[] { 0.0, 1, 2, 3 }, new[] { 10.0, 11, 12, 13 }, new[] { 20.0, 21, 22, 23 } };
            clsPilatusTif cSrc = new clsPilatusTif(new[] { "a.tif" }, 4, 3, 4 * 3 * 4 + 4096, 23, 0, 4096, 4,
                emDataType.Int, emDataType.Int, arrData, "test");
            string sFile = Path.Combine(m_sDir, "w1.tif");
            File.WriteAllBytes(sFile, cSrc.SetImgByteData());

            clsPilatusTif cImg = new clsPilatusTif();
            Assert.True(cImg.SetImageFile(sFile), cImg.ErrMsg);
            Assert.Equal(4, cImg.Width);
            Assert.Equal(3, cImg.Height);
            // [2][1] is the third row's second value, 21.
            Assert.Equal(21.0, cImg.arrData[2][1]);
            Assert.Equal(23.0, cImg.DataMax);

            // a pixel the sample format cannot hold: no image, and the reason
            clsPilatusTif cBad = new clsPilatusTif(new[] { "a.tif" }, 4, 3, 4 * 3 * 4 + 4096, 23, -1, 4096, 4,
                emDataType.UnsignedInt, emDataType.UnsignedInt, new[] { new[] { -1.0, 1, 2, 3 }, arrData[1], arrData[2] }, "test");
            // -1 cannot be stored in an unsigned pixel, so no bytes come back.
            Assert.Null(cBad.SetImgByteData());
            Assert.StartsWith("SetImgByteData Err", cBad.ErrMsg);

            // AzimuthalIntensityHistogram: an image converted through clsImgData, written by the 5-argument form
            clsPilatusTif cConv = new clsPilatusTif((clsImgData)cImg) { DataType = emDataType.Float };
            cConv.SetOutputModel("AzimuthalIntensityHistogram");
            // setImgData takes x then y, so (1, 2) changes arrData[2][1] from 21 to 0.5, and both
            // files written below must carry that value.
            cConv.setImgData(1, 2, 0.5);
            // the model text is written past the directory
            string sFile1 = Path.Combine(m_sDir, "w1m.tif");
            File.WriteAllBytes(sFile1, cConv.SetImgByteData());
            clsPilatusTif cModel = new clsPilatusTif();
            Assert.True(cModel.SetImageFile(sFile1), cModel.ErrMsg);
            Assert.Equal(0.5, cModel.arrData[2][1]);
            Assert.Equal("AzimuthalIntensityHistogram", cModel.IFDInfoDatas.Single(d => d.stTag.sTag == "Model").sData);
            string sFile2 = Path.Combine(m_sDir, "w2.tif");
            // Written again through the 5-argument form with an empty text, using the converted
            // image's own size, offset and data.
            File.WriteAllBytes(sFile2, cConv.SetImgByteData(cConv.Width, cConv.Height, (int)cConv.Offset, "", cConv.arrData));

            clsPilatusTif cBack = new clsPilatusTif();
            Assert.True(cBack.SetImageFile(sFile2), cBack.ErrMsg);
            Assert.Equal(emDataType.Float, cBack.DataType);
            // SampleFormat is a SHORT
            Assert.Equal(3, cBack.IFDInfoDatas.Single(d => d.stTag.sTag == "SampleFormat").iDataType);
            Assert.Equal(4, cBack.Width);
            Assert.Equal(0.5, cBack.arrData[2][1]);
            // A pixel that was not touched keeps its value through the conversion to float.
            Assert.Equal(13.0, cBack.arrData[1][3]);
        }
    }
}
