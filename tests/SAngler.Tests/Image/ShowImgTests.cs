extern alias sangler;
using System.Drawing;
using clsImgAggrPrj;
using sangler::SAngler;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>The image view's bitmap and the lines drawn over it (clsShowImg).</summary>
    public class ShowImgTests
    {
        [Fact]
        public void AnUnreadablePixelFailsTheBitmapAndAVerticalLineFollowsTheXOrigin()
        {
            // a 2 x 2 image and mask shown at 3 x 3: the third column has no mask value
            clsSetup cSet = new clsSetup();
            cSet.MaskData = new[] { new int[2], new int[2] };
            cSet.CLS_IMG_OPE = new clsImgAggr(null, false);
            cSet.CLS_IMG_OPE.ImageObjectList = new clsImgData[] { new clsPilatusTif(new[] { "a.tif" }, 2, 2, 4112, 4, 1, 4096, 4,
                emDataType.Int, emDataType.Int, new[] { new[] { 1.0, 2 }, new[] { 3.0, 4 } }, "") };
            clsShowImg cShow = new clsShowImg(0, 0);
            cShow.SetImgData(cSet);
            cShow.SetDataIntensityInit(0, 4, 2, 1.0, false);
            cShow.SetImgInfo(3, 3, 1.0);
            Assert.False(cShow.MakeBitmap(Color.Empty));
            Assert.NotEqual("", cShow.ErrMsg);

            // scrolled to (2, 5): the line at image x 6 is drawn in view column 4
            cShow.SetImgInfo(10, 10, 1.0);
            cShow.bmpOriginal = new Bitmap(10, 10);
            cShow.StartX = 2;
            cShow.StartY = 5;
            using (Bitmap bmp = cShow.DrawLineY(Color.Red, 6, 0))
            {
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(4, 5).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(1, 5).ToArgb());
            }
        }
    }
}
