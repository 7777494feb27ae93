/*
 * Tests image aggregation with synthetic data: averaging along a ring with masked pixels, the
 * shape of a ring on a tilted detector, and turning a ring radius into q or 2θ. Slope builds the
 * clsSlopeCoordinate passed to GetAllCoordinatesCircle, which returns the pixels of one ring.
 * SetAggregateDist then averages those pixels, skipping masked ones. The tilt test recomputes 2θ
 * for each returned pixel with its own rotation matrices, independent of the library.
 */
using System;
using System.Drawing;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class ImgAggrTests
    {
        // Units as SAngler's fmMain.Averaging.cs passes them: config lengths (mm) × 10^7 (Å), tilts in degrees.
        private static clsSlopeCoordinate Slope(PointF pfCenter, double dDistCm, double dPixCm, double dPitch, double dH, double dV)
        {
            // Distance and pixel size are multiplied by 1e7, e.g. 20 becomes 2e8. The same pixel
            // value is passed for width and height, so pixels are square. Pitch and tilts pass
            // through unchanged.
            return new clsSlopeCoordinate(pfCenter, dDistCm * 1e7, dPixCm * 1e7, dPixCm * 1e7, dPitch, dH, dV);
        }

        [Fact]
        public void AveragingRadiusOnlyImageGivesItsProfileWithoutMaskedPixels()
        {
            const int W = 160, H = 150;
            const double PITCH = 0.5;
            PointF pfCenter = new PointF(77.3f, 71.6f);
            // A radial profile of exponential decay plus a constant, e.g. r = 40 gives 1000/e + 10
            // ≈ 377.9.
            Func<double, double> fProfile = r => 1000 * Math.Exp(-r / 40) + 10;
            double[][] data = new double[H][];
            int[][] mask = new int[H][];
            for (int y = 0; y < H; y++)
            {
                data[y] = new double[W];
                mask[y] = new int[W];
                for (int x = 0; x < W; x++)
                {
                    // The beam-stop arm (masked) holds a huge value that would spoil any average it entered.
                    bool bMask = x > pfCenter.X && Math.Abs(y - pfCenter.Y) < 6;
                    mask[y][x] = bMask ? 1 : 0;
                    // Each unmasked pixel holds the profile at its exact distance from the
                    // off-grid centre.
                    data[y][x] = bMask ? 1e9 : fProfile(Math.Sqrt(Math.Pow(x - pfCenter.X, 2) + Math.Pow(y - pfCenter.Y, 2)));
                }
            }
            clsImgData img = new clsImgData();
            img.Width = W;
            img.Height = H;
            img.arrData = data;

            clsImgAggr cAggr = new clsImgAggr(null, false, null);
            cAggr.ImageObjectList = new clsImgData[] { img };
            cAggr.SetMaskData(mask);
            clsSlopeCoordinate cSlope = Slope(pfCenter, 20, 0.0172, PITCH, 0, 0);
            // i runs 9, 19, …, 119, so the requested radius (i + 1) · PITCH runs from 5 to 60 in
            // steps of 5.
            for (int i = 9; i < 120; i += 10)
            {
                Point[] arrPt = null;
                cAggr.GetAllCoordinatesCircle(cSlope, W, H, (i + 1) * PITCH, ref arrPt);
                clsAggregateData cData = new clsAggregateData();
                string s1 = "", s2 = "", s3 = "";
                Assert.True(cData.SetAggregateDist(cAggr.ImageObjectList[0], arrPt, cAggr.MaskData, i + 1, 1, 0, 0, false, ref s1, ref s2, ref s3));
                // Distance times PITCH is the radius at which the expected value is taken. The 2 %
                // band allows for ring pixels sitting on whole-pixel positions.
                double dRadius = cData.Distance * PITCH;
                Assert.InRange(cData.Average, fProfile(dRadius) * 0.98, fProfile(dRadius) * 1.02);
                // Every radius from 5 to 60 crosses the masked arm to the right of the centre. So
                // Invalid must be non-zero, while the 1e9 values stay out of the average checked
                // above.
                Assert.True(cData.Invalid > 0);
                // Each ring pixel must be counted exactly once, as valid, invalid or dead.
                Assert.Equal(arrPt.Length, cData.Count + cData.Invalid + cData.Dead);
            }
        }

        [Fact]
        public void RingPixelsOnTiltedDetectorLieAtAskedTwoTheta()
        {
            const int W = 700, H = 700;
            const double DIST = 20, PIX = 0.0172, TILT_H = 8, TILT_V = -5;
            PointF pfCenter = new PointF(350.2f, 340.7f);
            clsSlopeCoordinate cSlope = Slope(pfCenter, DIST, PIX, 1, TILT_H, TILT_V);
            double dRadius = 250;
            // On an untilted detector a ring of R pixels sits at 2θ = atan(R · PIX / DIST). For
            // example, 250 · 0.0172 / 20 = 0.215 gives about 0.2118 rad.
            double dAsked = Math.Atan(dRadius * PIX / DIST);

            Point[] arrPt = null;
            new clsImgAggr(null, false).GetAllCoordinatesCircle(cSlope, W, H, dRadius, ref arrPt);

            // Independent forward projection: detector rotated by Ry(H)·Rx(V) about the beam centre.
            double h = TILT_H * Math.PI / 180, v = TILT_V * Math.PI / 180;
            // rx turns about x by the vertical tilt and ry about y by the horizontal tilt. The
            // loop below multiplies them as Ry·Rx for each pixel's in-plane position, then shifts
            // the result by DIST along the beam axis z.
            double[,] rx = { { 1, 0, 0 }, { 0, Math.Cos(v), -Math.Sin(v) }, { 0, Math.Sin(v), Math.Cos(v) } };
            double[,] ry = { { Math.Cos(h), 0, Math.Sin(h) }, { 0, 1, 0 }, { -Math.Sin(h), 0, Math.Cos(h) } };
            // Three quarters of a pixel seen from the sample: 0.75 · 0.0172 / 20 ≈ 6.45e-4 rad,
            // which allows for ring pixels rounded to whole positions.
            double dTol = 0.75 * PIX / DIST;
            double dMin = double.MaxValue, dMax = 0;
            // A ring with so few points that the loop below would barely test anything fails here.
            Assert.True(arrPt.Length > 1000);
            foreach (Point pt in arrPt)
            {
                double[] local = { (pt.X - pfCenter.X) * PIX, (pt.Y - pfCenter.Y) * PIX, 0 };
                double[] lab = new double[3];
                for (int r = 0; r < 3; r++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        double rot = 0;
                        for (int m = 0; m < 3; m++)
                        {
                            rot += ry[r, m] * rx[m, k];
                        }
                        lab[r] += rot * local[k];
                    }
                }
                lab[2] += DIST;
                // 2θ is the angle between the lab-frame pixel vector and the beam axis z.
                double dTwoTheta = Math.Atan2(Math.Sqrt(lab[0] * lab[0] + lab[1] * lab[1]), lab[2]);
                Assert.InRange(dTwoTheta, dAsked - dTol, dAsked + dTol);
                // The plain pixel radius from the centre is gathered only for the deformation
                // check after the loop.
                double dR = Math.Sqrt(Math.Pow(pt.X - pfCenter.X, 2) + Math.Pow(pt.Y - pfCenter.Y, 2));
                dMin = Math.Min(dMin, dR);
                dMax = Math.Max(dMax, dR);
            }
            // The tilt deforms the ring: it is no longer a circle of radius 250.
            Assert.True(dMax - dMin > 10);
        }

        [Fact]
        public void RingRadiusIsWrittenAsQOrTwoThetaOfTheOutputType()
        {
            // Radius (mm × 10^7) equal to the distance (mm): 2θ = 45°, q = 4π sin(22.5°) / λ with λ = 1.5 Å.
            double dQ = 4 * Math.PI * Math.Sin(Math.PI / 8) / 1.5;
            // With radius equal to distance, type 0 is expected to give ten times the q of type 1,
            // and type 2 to give 2θ in degrees. Agreement is required to 9 decimal places.
            Assert.Equal(dQ * 10, clsSettingUtil.getOutputTypeValueToR((emOutputType)0, 2e7, 2, 1.5), 9);
            Assert.Equal(dQ, clsSettingUtil.getOutputTypeValueToR((emOutputType)1, 2e7, 2, 1.5), 9);
            Assert.Equal(45.0, clsSettingUtil.getOutputTypeValueToR((emOutputType)2, 2e7, 2, 1.5), 9);
        }
    }
}
