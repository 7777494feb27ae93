/*
 * Checks three behaviours of the colour code: building a 150-entry table from three anchor
 * colours, converting RGB to HSV and back, and the names written for two absorption base types.
 * Each test creates its own objects.
 */
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class ColorTableTests
    {
        [Fact]
        public void IntensityTableOf001RunsWhiteToGreyAtTheStartPositionThenToRed()
        {
            // AzimuthalIntensityHistogram's table: its length is the number of intensity levels.
            clsColorFunc cFunc = new clsColorFunc();
            cFunc.createColorTable(150, 130, new clsColorInfo(255, 255, 255, 255), new clsColorInfo(255, 50, 50, 50),
                new clsColorInfo(255, 255, 0, 0), null, emColorTableMode.NCube, false, false);

            // Both the array length and ColorCount are checked, so the table size and the reported
            // count must agree.
            Assert.Equal(150, cFunc.ColorTable.Length);
            Assert.Equal(150, cFunc.ColorCount);
            clsColorInfo c0 = cFunc.getColorInfo(0), c130 = cFunc.getColorInfo(130), c149 = cFunc.getColorInfo(149);
            Assert.Equal(new[] { 255, 255, 255, 255 }, new[] { c0.Alpha, c0.R, c0.G, c0.B });
            // Index 130 matches the second argument, so the grey anchor falls exactly at that
            // entry.
            Assert.Equal(new[] { 50, 50, 50 }, new[] { c130.R, c130.G, c130.B });
            Assert.Equal(new[] { 255, 0, 0 }, new[] { c149.R, c149.G, c149.B });
        }

        [Fact]
        public void PalletteHsvValuesConvertBackToTheSameRgb()
        {
            clsColorFunc cFunc = new clsColorFunc();
            clsHSV hsv = cFunc.convRgbToHsv(new clsColorInfo(255, 255, 0, 25));
            // For R 255, G 0, B 25 the hue is 360 minus 60 times 25/255, about 354.1, reported as
            // 354; saturation and value use a 0 to 255 scale.
            Assert.Equal(new[] { 354, 255, 255 }, new[] { hsv.H, hsv.S, hsv.V });
            clsColorInfo rgb = cFunc.convHsvtoRgb(hsv);
            Assert.Equal(new[] { 255, 0, 25 }, new[] { rgb.R, rgb.G, rgb.B });
        }

        [Fact]
        public void ConversionFactorTypeNamesWrittenToFilesAreTheNamesReadBack()
        {
            // "# CF Type:" is written with ToString() and read back as "Water" / "GlassyCarbon".
            Assert.Equal("Water", emAbsBaseType.AbsW.ToString());
            Assert.Equal("GlassyCarbon", emAbsBaseType.Gc.ToString());
        }
    }
}
