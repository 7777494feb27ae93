/*
 * Writes a 3 x 2 R-AXIS image, reads it twice and sums the two reads into one clsRaxisImg. The sum
 * is then converted to a Pilatus TIFF, written out and read back. WriteRaxis is internal so other
 * tests can write the same kind of file.
 */
using System;
using System.IO;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class RaxisImgTests
    {
        /// <summary>
        /// An R-AXIS file: 1024-byte big-endian header (name, size at 768/772, output ratio at 800), then 16-bit pixels.
        /// </summary>
        internal static string WriteRaxis(ushort[] arrPix, int iW, int iH, float fRatio, string sFile = null)
        {
            byte[] byArr = new byte[1024 + arrPix.Length * 2];
            System.Text.Encoding.ASCII.GetBytes("R-AXIS").CopyTo(byArr, 0);
            // BitConverter gives the host's little-endian bytes, and reversing them puts width,
            // height, ratio and pixels into the big-endian order the header describes.
            Action<byte[], int> putBE = (byVal, iPos) => { Array.Reverse(byVal); byVal.CopyTo(byArr, iPos); };
            putBE(BitConverter.GetBytes(iW), 768);
            putBE(BitConverter.GetBytes(iH), 772);
            putBE(BitConverter.GetBytes(fRatio), 800);
            for (int i = 0; i < arrPix.Length; i++)
            {
                putBE(BitConverter.GetBytes(arrPix[i]), 1024 + i * 2);
            }
            // If no path is given, a random .osc file in the temp folder is used.
            sFile = sFile ?? Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName() + ".osc");
            File.WriteAllBytes(sFile, byArr);
            return sFile;
        }

        [Fact]
        public void RaxisImageIsReadAndSummed()
        {
            // 32768 + 100 holds 100 x the output ratio 8
            string sFile = WriteRaxis(new ushort[] { 0, 1, 2, 3, 32868, 5 }, 3, 2, 8f);
            try
            {
                clsRaxisImg cSum = new clsRaxisImg();
                for (int i = 0; i < 2; i++)
                {
                    // Each read image is disposed after it is summed, and cSum's values are
                    // checked only after both reads are gone.
                    using (clsRaxisImg cImg = new clsRaxisImg())
                    {
                        Assert.True(cImg.SetImageFile(sFile), cImg.ErrMsg);
                        Assert.Equal(3, cImg.Width);
                        Assert.Equal(2, cImg.Height);
                        Assert.Equal(new double[] { 3, 800, 5 }, cImg.arrData[1]);
                        Assert.Equal(800.0, cImg.DataMax);
                        // The minimum is 1, the smallest positive pixel, even though a 0 pixel is
                        // present.
                        Assert.Equal(1.0, cImg.DataMin);
                        Assert.True(cSum.SumImgData(cImg), cSum.ErrMsg);
                    }
                }
                // Pixel (1, 1) is the 800 pixel, so after two sums it is 1600.
                Assert.Equal(1600.0, cSum.getImgData(1, 1));
                Assert.Equal(1600.0, cSum.DataMax);
                // FileCount goes up by one for each SumImgData call.
                Assert.Equal(2, cSum.FileCount);
                Assert.Equal("R-AXIS", cSum.m_cHeaderData.Name);

                // AzimuthalIntensityHistogram's working image: converted to TIFF and read back
                clsPilatusTif cTif = new clsPilatusTif();
                Assert.True(cTif.ConvertTif(cSum), cTif.ErrMsg);
                File.WriteAllBytes(sFile + ".tif", cTif.SetImgByteData(cTif.Width, cTif.Height, (int)cTif.Offset, "", cTif.arrData));
                clsPilatusTif cBack = new clsPilatusTif();
                Assert.True(cBack.SetImageFile(sFile + ".tif"), cBack.ErrMsg);
                // The TIFF read back holds row 1 doubled: 3, 800 and 5 become 6, 1600 and 10.
                Assert.Equal(new double[] { 6, 1600, 10 }, cBack.arrData[1]);
            }
            finally
            {
                File.Delete(sFile);
                File.Delete(sFile + ".tif");
            }
        }
    }
}
