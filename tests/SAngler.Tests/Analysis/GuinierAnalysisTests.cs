/*
 * Checks clsGuinierAnalysis on exact Guinier profiles built by GuinierProfile, with no randomness,
 * so fitted values can be asserted to many decimals. The first test fits the same range twice:
 * once with the overload that also returns parameter errors, and once with the plain slope and
 * intercept overload. For each fit it turns the result into Rg, I0, I0 per concentration, their
 * errors, the q·Rg limits and the residuals. A range lying wholly past the data must fail with "No
 * Data.". The theory shows that the aggregation flag and its message depend on the autorg version
 * stored in the result.
 */
extern alias SAnglerExe;
using System;
using System.Collections.Generic;
using clsImgAggrPrj;
using SAnglerExe::SAngler;
using Xunit;

namespace SAngler.Tests
{
    public class GuinierAnalysisTests
    {
        /// <summary>
        /// Points of I = I0 exp(-Rg^2 q^2 / 3) with sigma = 2 % of I, as SAngler's .dat loader fills them.
        /// </summary>
        internal static clsAnalysisData GuinierProfile(double dRg, double dI0, int iCount, double dQMax, double dConc)
        {
            // dConc is what I0PerC divides by, e.g. I0 1000 at conc. 2 gives 500.
            clsAnalysisData cData = new clsAnalysisData { dConc = dConc, dFactor = 1 };
            for (int i = 1; i <= iCount; i++)
            {
                // Points are evenly spaced from dQMax/iCount up to dQMax; 40 points to 0.04 gives
                // steps of 0.001, never q = 0.
                double dQ = dQMax * i / iCount;
                double dI = dI0 * Math.Exp(-dRg * dRg * dQ * dQ / 3);
                // dLnSigma is sigma/I = 0.02, the propagated error of ln I, so every point has the
                // same weight in ln I.
                cData.arrData.Add(new stAnalysisData
                {
                    dFirst = dQ, dFirstSq = dQ * dQ, dI = dI, dSigma = 0.02 * dI,
                    dLnI = Math.Log(dI), dLnSigma = 0.02,
                });
            }
            return cData;
        }

        [Fact]
        public void WeightedAndPlainFitsGiveTheRgAndI0OfTheProfileBack()
        {
            // 40 points up to q*Rg = 1.2 of Rg 30, I0 1000, conc. 2.
            clsAnalysisData cData = GuinierProfile(30, 1000, 40, 0.04, 2);
            clsGuinierAnalysis cGui = new clsGuinierAnalysis("00", "a.dat", cData, null, 10);
            // Indices 0 to 39 inclusive cover all 40 points.
            cGui.SetRangePt(0, 39);

            double dA = 0, dB = 0, dErrA = 0, dErrB = 0;
            Assert.True(cGui.GetFormulaValue(ref dA, ref dB, ref dErrA, ref dErrB), cGui.ErrMsg);
            Assert.True(cGui.GetRgI0(dA, dB, dErrA, dErrB));
            clsAnaGuiResult cRes = cGui.ResultData;
            Assert.Equal(30, cRes.Rg, 6);
            Assert.Equal(1000, cRes.I0, 3);
            Assert.Equal(500, cRes.I0PerC, 3);
            // dRg = 1.5 dB / Rg, dI0 = I0 dA
            Assert.Equal(1.5 * dErrB / 30, cRes.DRg, 9);
            Assert.Equal(1000 * dErrA, cRes.DI0, 6);
            // The limits are q·Rg at the range ends: 0.001 × 30 = 0.03 and 0.04 × 30 = 1.2.
            Assert.Equal(0.001 * 30, cRes.cSRgLimit.Min, 9);
            Assert.Equal(0.04 * 30, cRes.cSRgLimit.Max, 9);
            Assert.Equal(40, cRes.ResidualError.Count);
            // The data lies exactly on the line, so every one of the 40 residuals is zero.
            Assert.All(cRes.ResidualError, r => Assert.Equal(0, r.ResidualError, 6));

            double dSlope = 0, dIntercept = 0;
            // The plain fit ignores the sigmas, and the assertions allow looser precision.
            Assert.True(cGui.GetFormulaValue(ref dSlope, ref dIntercept), cGui.ErrMsg);
            Assert.True(cGui.GetRgI0(dSlope, dIntercept));
            Assert.Equal(30, cGui.ResultData.Rg, 3);
            Assert.Equal(1000, cGui.ResultData.I0, 1);
        }

        [Fact]
        public void FitOfARangeWithoutPointsFails()
        {
            clsGuinierAnalysis cGui = new clsGuinierAnalysis("00", "a.dat", GuinierProfile(30, 1000, 40, 0.04, 1), null, 10);
            // The profile has only indices 0 to 39, so 50 to 60 selects no point.
            cGui.SetRangePt(50, 60);
            double dA = 0, dB = 0, dErrA = 0, dErrB = 0;
            Assert.False(cGui.GetFormulaValue(ref dA, ref dB, ref dErrA, ref dErrB));
            Assert.Equal("No Data.", cGui.ErrMsg);
        }

        [Theory]
        [InlineData("3.1", 0.0, true)]
        [InlineData("3.1", -1.0, false)]
        [InlineData("2.4", 0.0, false)]
        [InlineData("2.4", 1.0, true)]
        public void AggregationFlagFollowsTheAutorgVersion(string sVersion, double dAggregated, bool bFlag)
        {
            // The same Aggregated value reads oppositely by version: under 3.1 a 0 raises the flag
            // and −1 does not, while under 2.4 a 1 raises it and 0 does not.
            clsAnaGuiResult cRes = new clsAnaGuiResult { Def = false, emAutorg = emAutorgAppIndex.Autorg, AutorgVersion = sVersion, Aggregated = dAggregated };
            // The parameterless instance is enough, since both methods read only the passed
            // result.
            clsGuinierAnalysis cGui = new clsGuinierAnalysis();
            Assert.Equal(bFlag, cGui.GetResultAggregated(cRes));
            Assert.Equal(bFlag ? "Possibly aggregated." : "", cGui.GetMsgAggregated(cRes));
        }
    }
}
