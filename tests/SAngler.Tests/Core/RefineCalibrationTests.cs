/*
 * Builds a synthetic silver behenate pattern of Gaussian rings around a known centre, then drives
 * clsRefineCalibration step by step from a wrong centre and distance. In each sector it samples a
 * short line through every theory ring point, takes the peak, and stores it as survey data. It
 * then refines the centre and, after that, the distance. Order matters: theory rings are added
 * after init and setCalibrationTotal, all survey points are stored before JudgeEnableData, and
 * CreateTheoryCircle is rerun with the improved centre before the distance step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using clsImgAggrPrj;
using Xunit;

namespace SAngler.Tests
{
    public class RefineCalibrationTests
    {
        // Silver behenate orders 2..5 (d in Å), λ = 1 Å, pixel 0.0172 cm, distance 25 cm: rings at about 50, 75, 100, 125 px.
        [Fact]
        public void RefinementRecoversCentreAndDistanceOfCalibrantImage()
        {
            const int W = 320, H = 300, SECTOR = 72, WIDTH = 10;
            // Orders 2 to 5 of the 58.38 Å spacing, e.g. 29.19 and 19.46 Å.
            double[] arrD = { 58.38 / 2, 58.38 / 3, 58.38 / 4, 58.38 / 5 };
            double dPix = 0.0172, dWave = 1.0, dDist = 25.0;
            PointF pfTrue = new PointF(160.4f, 148.7f);
            double[][] img = new double[H][];
            for (int y = 0; y < H; y++)
            {
                img[y] = new double[W];
                for (int x = 0; x < W; x++)
                {
                    double r = Math.Sqrt(Math.Pow(x - pfTrue.X, 2) + Math.Pow(y - pfTrue.Y, 2));
                    foreach (double d in arrD)
                    {
                        // Bragg angle 2θ = 2 · asin(λ / 2d), and radius = distance · tan 2θ /
                        // pixel size. For d = 29.19 that gives 25 · tan(0.03426) / 0.0172 ≈ 49.8
                        // px.
                        double r0 = dDist * Math.Tan(2 * Math.Asin(dWave / (2 * d))) / dPix;
                        // Each ring is a Gaussian of height 1000 and width σ = 1.5 px, and
                        // overlapping rings add up.
                        img[y][x] += 1000 * Math.Exp(-Math.Pow(r - r0, 2) / (2 * 1.5 * 1.5));
                    }
                }
            }

            // Start 4 px / 3 px off the centre and 4 % off the distance, as fmMain's GetSurveyData does.
            stCalibrationParam stGuess = new stCalibrationParam();
            stGuess.Center = new PointF(164.4f, 145.7f);
            stGuess.WaveLength = dWave;
            stGuess.Distance = dDist * 1.04;
            clsRefineCalibration cRef = new clsRefineCalibration();
            cRef.init(W, H, SECTOR, dPix, null, false);
            // The distance is passed multiplied by 1e7, with both tilts 0, starting from the
            // deliberately wrong guess.
            cRef.setCalibrationTotal(dWave, stGuess.Distance * 1e7, 0, 0, stGuess.Center);
            foreach (double d in arrD)
            {
                // One calibration circle is added per spacing, indexed 0 to 3 in this order, which
                // getCalibrationCircle(j) relies on below.
                cRef.setTheoryData(d);
            }
            for (int i = 0; i < SECTOR; i++)
            {
                for (int j = 0; j < arrD.Length; j++)
                {
                    clsCalibrationCircle cCircle = cRef.getCalibrationCircle(j);
                    stCalibrationPoint stTheory = cCircle.GetTheoryPoint(i);
                    stCalibrationPoint stSurvey = new stCalibrationPoint();
                    stSurvey.dAngle = stTheory.dAngle;
                    List<stImageInfo> arrLine = new List<stImageInfo>();
                    int iMax = 0;
                    // The theory point's angle is in degrees. The line takes 21 samples, from
                    // -WIDTH to +WIDTH pixels along that direction, each rounded to a whole pixel.
                    double dRad = stTheory.dAngle * Math.PI / 180;
                    for (int k = -WIDTH; k <= WIDTH; k++)
                    {
                        stImageInfo st = new stImageInfo();
                        st.bEnabled = true;
                        st.pPos = new Point((int)Math.Round(stTheory.pfPos.X + k * Math.Cos(dRad)), (int)Math.Round(stTheory.pfPos.Y + k * Math.Sin(dRad)));
                        st.dValue = img[st.pPos.Y][st.pPos.X];
                        arrLine.Add(st);
                        // iMax keeps the first highest sample, since a tie does not replace it.
                        iMax = (st.dValue > arrLine[iMax].dValue) ? arrLine.Count - 1 : iMax;
                    }
                    int iPeak;
                    // getCenterValueInfo judges the line around iMax and returns the peak index. A
                    // rejected line is stored disabled with no position.
                    stSurvey.bEnable = cRef.getCenterValueInfo(arrLine, iMax, out iPeak);
                    if (stSurvey.bEnable)
                    {
                        stSurvey.pfPos = arrLine[iPeak].pPos;
                    }
                    cCircle.SetSurveyData(i, stSurvey);
                }
            }

            // fmMain.RefineCenter: centre from the ring with most points and from the first with at least 15.
            PointF pfSum = new PointF();
            for (int j = 0; j < arrD.Length; j++)
            {
                cRef.getCalibrationCircle(j).CreateTheoryCircle(stGuess);
                // With the same WIDTH, each ring must keep at least 15 enabled points for the
                // centre step.
                cRef.getCalibrationCircle(j).JudgeEnableData(WIDTH);
                Assert.True(cRef.getCalibrationCircle(j).GetEnableDataNum() >= 15);
            }
            PointF pfCenter = new PointF();
            double dRel;
            // The outer ring (about 125 px) and the inner ring (about 50 px) each give a centre.
            // Their midpoint must land within 0.3 px of the true centre.
            Assert.True(cRef.getCalibrationCircle(3).RefineCenter(ref pfCenter, out dRel));
            PointF pfCenter0 = new PointF();
            Assert.True(cRef.getCalibrationCircle(0).RefineCenter(ref pfCenter0, out dRel));
            stGuess.Center = new PointF((pfCenter.X + pfCenter0.X) / 2, (pfCenter.Y + pfCenter0.Y) / 2);
            Assert.InRange(stGuess.Center.X, pfTrue.X - 0.3, pfTrue.X + 0.3);
            Assert.InRange(stGuess.Center.Y, pfTrue.Y - 0.3, pfTrue.Y + 0.3);

            // Then distance ring by ring, averaged.
            stRefineCalibrationFlg stFlg = new stRefineCalibrationFlg();
            stFlg.bDistance = true;
            double dSum = 0;
            for (int j = 0; j < arrD.Length; j++)
            {
                clsCalibrationCircle cCircle = cRef.getCalibrationCircle(j);
                // The theory circle is rebuilt at the refined centre. Only bDistance is set, so
                // the wavelength must come back exactly unchanged.
                cCircle.CreateTheoryCircle(stGuess);
                double dW = 0, dD = 0;
                Assert.True(cCircle.RefineWavelengthDistance(stFlg, 0, 0, ref dW, ref dD));
                Assert.Equal(dWave, dW);
                dSum += dD;
            }
            // The guess started 4 % off, at 26. The mean over the four rings must be within 0.5 %
            // of 25, i.e. ±0.125.
            Assert.InRange(dSum / arrD.Length, dDist * 0.995, dDist * 1.005);
        }
    }
}
