using System.IO;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class PilatusTifTests
    {
        [Fact]
        public void WrittenTiffIsReadBackWithItsSizeAndPixels()
        {
            double[][] data = new double[3][];
            for (int y = 0; y < 3; y++)
            {
                data[y] = new double[4];
                for (int x = 0; x < 4; x++)
                {
                    data[y][x] = y * 10 + x;
                }
            }
            clsPilatusTif src = new clsPilatusTif(new string[] { "a.tif" }, 4, 3, 4 * 3 * 4 + 4096, 23, 0, 4096, 4,
                emDataType.Int, emDataType.Int, data, "test");
            string file = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName() + ".tif");
            File.WriteAllBytes(file, src.SetImgByteData());
            try
            {
                clsPilatusTif img = new clsPilatusTif();
                Assert.True(img.SetImageFile(file), img.ErrMsg);
                Assert.Equal(4, img.Width);
                Assert.Equal(3, img.Height);
                Assert.Equal(21.0, img.arrData[2][1]);
                Assert.Equal(23.0, img.DataMax);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
