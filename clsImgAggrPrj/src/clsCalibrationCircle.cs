/*
 * Models one calibrant ring as pairs of theoretical and measured points at evenly spaced azimuths,
 * and fits detector geometry to the measured points. The usual order has five steps. First
 * construct the object, then set center, distance, wavelength and tilts directly or through
 * CreateTheoryCircle, which computes 2θ and the theoretical positions. Next fill the measured
 * points with SetSurveyData, then mark usable pairs with JudgeEnableData. Finally call the Refine
 * methods, which use only pairs enabled on both sides. Every fit builds normal equations with
 * AddNormal, solves them with Solve, and gets radius and per-pixel 2θ from clsSlopeCoordinate
 * objects made by GetSlope. The Refine methods return their results without changing this
 * instance's own center, distance, wavelength or tilts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 校正物質の一つのリング (面間隔 d)。方位 Count 個の理論点 (中心・距離・波長・傾きから
    /// 計算した位置) と実測点 (画像のピーク位置) を組で持ち、両者のずれから中心・距離・波長・傾きを求める。
    /// Distance と PxDist は同じ単位 (呼び出し側が設定の cm × 10^7 = nm にそろえる)。
    /// </summary>
    public class clsCalibrationCircle
    {
        /// <summary>stCalibrationParam.Distance (設定の単位) と Distance の比。</summary>
        public const double DIST_SCALE = 1e7;

        /// <summary>
        /// Tilts used by SetTwoTheta and RefineCenter; they are set only through SetTilts.
        /// RefineWavelengthDistance and RefineTiltsOne take tilts as arguments instead.
        /// </summary>
        private double m_dHorizontal;
        private double m_dVertical;
        /// <summary>
        /// Image size in pixels; JudgeEnableData uses it to reject theoretical points that fall off
        /// the image.
        /// </summary>
        private int m_iWidth;
        private int m_iHeight;

        /// <summary>
        /// Both arrays are indexed by azimuth and share the angles set in the constructor. They are
        /// public, so callers can also replace entries directly.
        /// </summary>
        public stCalibrationPoint[] m_arrTheory;
        public stCalibrationPoint[] m_arrSurvey;

        /// <summary>面間隔 (Wavelength と同じ単位)</summary>
        public double D { get; private set; }
        public PointF Center { get; set; }
        /// <summary>試料から検出器までの距離 (PxDist と同じ単位)</summary>
        public double Distance { get; set; }
        public double Wavelength { get; set; }
        /// <summary>一画素の大きさ (Distance と同じ単位)</summary>
        public double PxDist { get; private set; }
        /// <summary>散乱角 2θ [rad] (SetTwoTheta で計算)</summary>
        public double TwoTheta { get; private set; }
        /// <summary>傾きのないときの半径 [画素] (SetDefRadius で計算)</summary>
        public double DefRadius { get; private set; }
        /// <summary>方位の数</summary>
        public int Count { get { return m_arrTheory.Length; } }

        public clsCalibrationCircle(double dD, int iSector, double dPxDist, int iWidth, int iHeight)
        {
            D = dD;
            PxDist = dPxDist;
            m_iWidth = iWidth;
            m_iHeight = iHeight;
            // A zero iSector gives empty arrays. Count is then 0, every Refine method returns
            // false and GetCircleCenterDispersion returns -1.
            m_arrTheory = new stCalibrationPoint[iSector];
            m_arrSurvey = new stCalibrationPoint[iSector];
            for (int i = 0; i < iSector; i++)
            {
                // Angles are in degrees, evenly spaced from 0; for example, 36 sectors give 0, 10,
                // …, 350.
                m_arrTheory[i].dAngle = 360.0 * i / iSector;
                m_arrSurvey[i].dAngle = m_arrTheory[i].dAngle;
            }
        }

        public void SetTilts(double dHorizontal, double dVertical)
        {
            m_dHorizontal = dHorizontal;
            m_dVertical = dVertical;
        }

        /// <summary>
        /// 波長と面間隔から 2θ を求め (Bragg: λ = 2d·sinθ)、理論点の位置を計算し直す (有効フラグは残す)。
        /// 中心・距離・波長・傾きを設定してから呼ぶ。
        /// </summary>
        public void SetTwoTheta()
        {
            // The ratio Wavelength / (2D) must not exceed 1, or Asin gives NaN. For example, λ 1
            // and d 2 give sinθ 0.25 and 2θ ≈ 28.96°.
            TwoTheta = 2 * Math.Asin(Wavelength / (2 * D));
            clsSlopeCoordinate cSlope = GetSlope(Center, Distance, m_dHorizontal, m_dVertical);
            for (int i = 0; i < Count; i++)
            {
                double dRad = m_arrTheory[i].dAngle * Math.PI / 180;
                // The returned radius is used directly as a pixel offset from Center along this
                // azimuth.
                double dR = cSlope.GetRadius(dRad, TwoTheta);
                m_arrTheory[i].dDistance = dR;
                m_arrTheory[i].dTwoTheta = TwoTheta;
                m_arrTheory[i].pfPos = new PointF((float)(Center.X + dR * Math.Cos(dRad)), (float)(Center.Y + dR * Math.Sin(dRad)));
            }
        }

        public void SetDefRadius()
        {
            // The untilted radius is distance × tan 2θ / pixel size, and it needs TwoTheta to be
            // set first. For example, distance 1000, 2θ 45° and pixel size 0.1 give 10000 pixels.
            DefRadius = Distance * Math.Tan(TwoTheta) / PxDist;
        }

        /// <summary>
        /// stCondition (距離は設定の単位) で理論点を作り直す。
        /// </summary>
        public void CreateTheoryCircle(stCalibrationParam stCondition)
        {
            Center = stCondition.Center;
            // Scales the config distance to the same unit as PxDist; for example, 10 becomes 1e8.
            Distance = stCondition.Distance * DIST_SCALE;
            Wavelength = stCondition.WaveLength;
            SetTilts(stCondition.Horizontal, stCondition.Vertical);
            // The order matters. SetTwoTheta reads Center, Distance, Wavelength and the tilts, and
            // SetDefRadius reads the TwoTheta it produces.
            SetTwoTheta();
            SetDefRadius();
        }

        public stCalibrationPoint GetTheoryPoint(int iIndex)
        {
            return m_arrTheory[iIndex];
        }

        public stCalibrationPoint GetSurveyPoint(int iIndex)
        {
            return m_arrSurvey[iIndex];
        }

        /// <summary>
        /// Replaces the whole entry, so its dAngle is the angle SetTwoTheta will use for this
        /// azimuth next time.
        /// </summary>
        public void SetTheoryData(int iIndex, stCalibrationPoint stPoint)
        {
            m_arrTheory[iIndex] = stPoint;
        }

        /// <summary>
        /// The survey entry supplies the measured position and the bEnable flag that
        /// JudgeEnableData and every fit check.
        /// </summary>
        public void SetSurveyData(int iIndex, stCalibrationPoint stPoint)
        {
            m_arrSurvey[iIndex] = stPoint;
        }

        /// <summary>
        /// 実測点のある方位のうち、理論点が画像内にあり実測点との距離が dWidth [画素] 以内のものを有効にする。
        /// </summary>
        public void JudgeEnableData(double dWidth)
        {
            for (int i = 0; i < Count; i++)
            {
                PointF pt = m_arrTheory[i].pfPos;
                // Only the theory flag is rewritten, and it compares against the current
                // theoretical positions, so call this after SetTwoTheta.
                m_arrTheory[i].bEnable = m_arrSurvey[i].bEnable
                    && pt.X >= 0 && pt.Y >= 0 && pt.X < m_iWidth && pt.Y < m_iHeight
                    && GetDiff(i) <= dWidth;
            }
        }

        /// <summary>
        /// 理論点と実測点がともに有効な方位の数。
        /// </summary>
        public int GetEnableDataNum()
        {
            return GetEnableIndex().Count;
        }

        /// <summary>
        /// 有効な組の実測点と理論点の距離の二乗平均 [画素^2]。有効な組がなければ -1。
        /// </summary>
        public double GetCircleCenterDispersion()
        {
            // Returns the mean of squared distances, not its root. For example, offsets 3 and 4
            // pixels give (9 + 16) / 2 = 12.5. The value -1 tells "no data" apart from a perfect
            // fit of 0.
            List<int> arrIdx = GetEnableIndex();
            if (arrIdx.Count == 0)
            {
                return -1;
            }
            double dSum = 0;
            foreach (int i in arrIdx)
            {
                dSum += GetDiff(i) * GetDiff(i);
            }
            return dSum / arrIdx.Count;
        }

        /// <summary>
        /// 方位ごとの実測点と理論点 (角度、実測 X, Y、理論 X, Y、距離) の一覧。
        /// </summary>
        public List<string> DebugLogDifferencePosition(string sTitle)
        {
            List<string> arrRet = new List<string>();
            arrRet.Add(sTitle + " D=" + D.ToString());
            // Only enabled pairs are listed, in azimuth order, after the title line.
            foreach (int i in GetEnableIndex())
            {
                arrRet.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", m_arrTheory[i].dAngle,
                    m_arrSurvey[i].pfPos.X, m_arrSurvey[i].pfPos.Y, m_arrTheory[i].pfPos.X, m_arrTheory[i].pfPos.Y, GetDiff(i)));
            }
            return arrRet;
        }

        /// <summary>
        /// 有効な実測点がこのリング (2θ、距離、傾きは今の値) に最もよく乗る中心を求める。
        /// 各実測点の中心からの距離と理論半径の差を、一様なずれ + 中心のずれ·方向 で最小二乗近似して中心を動かす。
        /// </summary>
        /// <param name="retCenter">求めた中心</param>
        /// <param name="retReliability">残差の二乗平均平方根 [画素]</param>
        /// <returns>false: 有効な点が 5 未満、または求まらない</returns>
        public bool RefineCenter(ref PointF retCenter, out double retReliability)
        {
            retReliability = double.NaN;
            List<int> arrIdx = GetEnableIndex();
            // The fit has three unknowns (a uniform radius offset and the center shift in X and
            // Y), and five enabled pairs are demanded.
            if (arrIdx.Count < 5)
            {
                return false;
            }
            double dX = Center.X;
            double dY = Center.Y;
            double[] arrSol = null;
            // Each pass recomputes the measured points' polar coordinates around the current
            // center estimate, so the linearisation is redone up to 50 times.
            for (int iLoop = 0; iLoop < 50; iLoop++)
            {
                clsSlopeCoordinate cSlope = GetSlope(new PointF((float)dX, (float)dY), Distance, m_dHorizontal, m_dVertical);
                double[,] arrA = new double[3, 3];
                double[] arrB = new double[3];
                foreach (int i in arrIdx)
                {
                    double dPx = m_arrSurvey[i].pfPos.X - dX;
                    double dPy = m_arrSurvey[i].pfPos.Y - dY;
                    double dRho = Math.Sqrt(dPx * dPx + dPy * dPy);
                    double dRad = Math.Atan2(dPy, dPx);
                    // Model: measured radius − theoretical radius ≈ a + dx·cosφ + dy·sinφ. Here a
                    // is a uniform radius offset and (dx, dy) is how far the true center lies from
                    // the estimate.
                    double[] arrF = { 1, Math.Cos(dRad), Math.Sin(dRad) };
                    AddNormal(arrA, arrB, arrF, dRho - cSlope.GetRadius(dRad, TwoTheta));
                }
                arrSol = Solve(arrA, arrB);
                if (arrSol == null)
                {
                    return false;
                }
                // Only the center moves. The uniform offset arrSol[0] is not applied and is
                // subtracted from the residuals below.
                dX += arrSol[1];
                dY += arrSol[2];
                // The loop stops when |dx| + |dy| falls below 1e-6 pixel. Otherwise it ends after
                // 50 passes with the last estimate.
                if (Math.Abs(arrSol[1]) + Math.Abs(arrSol[2]) < 1e-6)
                {
                    break;
                }
            }

            clsSlopeCoordinate cFit = GetSlope(new PointF((float)dX, (float)dY), Distance, m_dHorizontal, m_dVertical);
            double dSq = 0;
            foreach (int i in arrIdx)
            {
                double dPx = m_arrSurvey[i].pfPos.X - dX;
                double dPy = m_arrSurvey[i].pfPos.Y - dY;
                // Residual left after removing the fitted offset. Its RMS is the reliability; for
                // example, residuals 1 and -1 give 1 pixel.
                double dRes = Math.Sqrt(dPx * dPx + dPy * dPy) - cFit.GetRadius(Math.Atan2(dPy, dPx), TwoTheta) - arrSol[0];
                dSq += dRes * dRes;
            }
            retReliability = Math.Sqrt(dSq / arrIdx.Count);
            retCenter = new PointF((float)dX, (float)dY);
            // retCenter is written even when it holds NaN, but the method then returns false.
            return !double.IsNaN(dX) && !double.IsNaN(dY);
        }

        /// <summary>
        /// 有効な実測点の散乱角 (中心と傾きは今の値) がこのリングの 2θ に合うように、
        /// bDistance なら距離を、そうでなく bWaveLength なら波長を求める。
        /// </summary>
        /// <param name="retWaveLength">波長</param>
        /// <param name="retDistance">距離 (設定の単位、Distance / DIST_SCALE)</param>
        public bool RefineWavelengthDistance(stRefineCalibrationFlg stFlg, double dHorizontal, double dVertical,
            ref double retWaveLength, ref double retDistance)
        {
            List<int> arrIdx = GetEnableIndex();
            if (arrIdx.Count == 0)
            {
                return false;
            }
            double dDist = Distance;
            double dWave = Wavelength;
            // When both flags are set, only the distance is refined and the current wavelength is
            // returned. With neither flag set, the current values are returned and the method
            // still reports success.
            if (stFlg.bDistance)
            {
                // tan2θ はほぼ距離に反比例するので、比で距離を直す (傾きがなければ 1 回で決まる)
                for (int iLoop = 0; iLoop < 50; iLoop++)
                {
                    double dTan = 0;
                    clsSlopeCoordinate cSlope = GetSlope(Center, dDist, dHorizontal, dVertical);
                    foreach (int i in arrIdx)
                    {
                        dTan += Math.Tan(cSlope.GetPixelTwoTheta(m_arrSurvey[i].pfPos.X, m_arrSurvey[i].pfPos.Y));
                    }
                    // Fixed-point update: new distance = old × (mean of tan 2θ over measured
                    // points) / tan of the target 2θ. For example, distance 100, mean tan 0.55 and
                    // target tan 0.5 give 110.
                    double dNew = dDist * (dTan / arrIdx.Count) / Math.Tan(TwoTheta);
                    // Stops on a relative change below 1e-12, or after 50 passes.
                    bool bEnd = Math.Abs(dNew - dDist) < dDist * 1e-12;
                    dDist = dNew;
                    if (bEnd)
                    {
                        break;
                    }
                }
            }
            else if (stFlg.bWaveLength)
            {
                double dSum = 0;
                clsSlopeCoordinate cSlope = GetSlope(Center, dDist, dHorizontal, dVertical);
                foreach (int i in arrIdx)
                {
                    dSum += cSlope.GetPixelTwoTheta(m_arrSurvey[i].pfPos.X, m_arrSurvey[i].pfPos.Y);
                }
                // Inverse Bragg from the mean measured 2θ. For example, d 2 and a mean 2θ of 60°
                // give λ = 2 × 2 × sin 30° = 2.
                dWave = 2 * D * Math.Sin(dSum / arrIdx.Count / 2);
            }
            // NaN or non-positive results return false and leave both ref outputs unchanged.
            if (double.IsNaN(dDist) || double.IsNaN(dWave) || dDist <= 0 || dWave <= 0)
            {
                return false;
            }
            // Converted back to config units, unlike the Distance property.
            retDistance = dDist / DIST_SCALE;
            retWaveLength = dWave;
            return true;
        }

        /// <summary>
        /// 画像内の有効な実測点の散乱角がこのリングの 2θ に合う傾き [度] を、(dHorizontal, dVertical) から
        /// ガウス・ニュートン法で求める (中心・距離・波長は今の値)。
        /// </summary>
        public bool RefineTiltsOne(int iWidth, int iHeight, double dHorizontal, double dVertical,
            ref double retHorizontal, ref double retVertical)
        {
            // Only enabled measured points inside the given image size take part. At least three
            // are required for the two unknowns.
            List<int> arrIdx = GetEnableIndex().FindAll(i => m_arrSurvey[i].pfPos.X >= 0 && m_arrSurvey[i].pfPos.Y >= 0
                && m_arrSurvey[i].pfPos.X < iWidth && m_arrSurvey[i].pfPos.Y < iHeight);
            if (arrIdx.Count < 3)
            {
                return false;
            }
            // The Jacobian comes from forward differences, stepping each tilt by 0.001 while the
            // other stays fixed.
            const double STEP = 1e-3;
            double dH = dHorizontal;
            double dV = dVertical;
            for (int iLoop = 0; iLoop < 50; iLoop++)
            {
                clsSlopeCoordinate c0 = GetSlope(Center, Distance, dH, dV);
                clsSlopeCoordinate cH = GetSlope(Center, Distance, dH + STEP, dV);
                clsSlopeCoordinate cV = GetSlope(Center, Distance, dH, dV + STEP);
                double[,] arrA = new double[2, 2];
                double[] arrB = new double[2];
                foreach (int i in arrIdx)
                {
                    PointF pt = m_arrSurvey[i].pfPos;
                    double dT = c0.GetPixelTwoTheta(pt.X, pt.Y);
                    double[] arrF = { (cH.GetPixelTwoTheta(pt.X, pt.Y) - dT) / STEP, (cV.GetPixelTwoTheta(pt.X, pt.Y) - dT) / STEP };
                    // Gauss-Newton step: the solve gives the tilt changes that minimise the
                    // squared gap between the target 2θ and each point's 2θ.
                    AddNormal(arrA, arrB, arrF, TwoTheta - dT);
                }
                double[] arrSol = Solve(arrA, arrB);
                if (arrSol == null)
                {
                    return false;
                }
                dH += arrSol[0];
                dV += arrSol[1];
                // The loop stops when the summed step is below 1e-9, or after 50 passes.
                if (Math.Abs(arrSol[0]) + Math.Abs(arrSol[1]) < 1e-9)
                {
                    break;
                }
            }
            if (double.IsNaN(dH) || double.IsNaN(dV))
            {
                return false;
            }
            retHorizontal = dH;
            retVertical = dV;
            return true;
        }

        private clsSlopeCoordinate GetSlope(PointF pfCenter, double dDistance, double dHorizontal, double dVertical)
        {
            // Square pixels are assumed: PxDist is passed for both pixel width and height.
            return new clsSlopeCoordinate(pfCenter, dDistance, PxDist, PxDist, 1, dHorizontal, dVertical);
        }

        private List<int> GetEnableIndex()
        {
            List<int> arrRet = new List<int>();
            for (int i = 0; i < Count; i++)
            {
                // A pair counts only when both its measured and theoretical points are flagged.
                if (m_arrSurvey[i].bEnable && m_arrTheory[i].bEnable)
                {
                    arrRet.Add(i);
                }
            }
            return arrRet;
        }

        private double GetDiff(int i)
        {
            // Euclidean pixel distance between the measured and theoretical points of one azimuth.
            double dX = m_arrSurvey[i].pfPos.X - m_arrTheory[i].pfPos.X;
            double dY = m_arrSurvey[i].pfPos.Y - m_arrTheory[i].pfPos.Y;
            return Math.Sqrt(dX * dX + dY * dY);
        }

        // 正規方程式 A·x = b に、一つの点 (係数 arrF、値 dVal) を足す
        private static void AddNormal(double[,] arrA, double[] arrB, double[] arrF, double dVal)
        {
            // Accumulates AᵀA and Aᵀb one point at a time into zeroed arrays sized to arrF. For
            // example, one point with f = (1, 2) and value 3 adds [[1,2],[2,4]] to A and [3,6] to
            // b.
            for (int r = 0; r < arrF.Length; r++)
            {
                for (int c = 0; c < arrF.Length; c++)
                {
                    arrA[r, c] += arrF[r] * arrF[c];
                }
                arrB[r] += arrF[r] * dVal;
            }
        }

        // ガウスの消去法 (部分ピボット)。特異なら null
        private static double[] Solve(double[,] arrA, double[] arrB)
        {
            int n = arrB.Length;
            for (int c = 0; c < n; c++)
            {
                int iPiv = c;
                for (int r = c + 1; r < n; r++)
                {
                    if (Math.Abs(arrA[r, c]) > Math.Abs(arrA[iPiv, c]))
                    {
                        iPiv = r;
                    }
                }
                // A pivot below 1e-300 counts as singular and returns null, which both Refine
                // callers turn into false.
                if (Math.Abs(arrA[iPiv, c]) < 1e-300)
                {
                    return null;
                }
                // Swapping rows of A and b puts the largest remaining entry on the diagonal.
                for (int k = 0; k < n; k++)
                {
                    double t = arrA[c, k]; arrA[c, k] = arrA[iPiv, k]; arrA[iPiv, k] = t;
                }
                double tb = arrB[c]; arrB[c] = arrB[iPiv]; arrB[iPiv] = tb;
                // Elimination overwrites arrA and arrB in place; the callers build fresh arrays on
                // every pass.
                for (int r = c + 1; r < n; r++)
                {
                    double f = arrA[r, c] / arrA[c, c];
                    for (int k = c; k < n; k++)
                    {
                        arrA[r, k] -= f * arrA[c, k];
                    }
                    arrB[r] -= f * arrB[c];
                }
            }
            double[] arrX = new double[n];
            // Back substitution from the last row upward on the upper-triangular system.
            for (int r = n - 1; r >= 0; r--)
            {
                double s = arrB[r];
                for (int k = r + 1; k < n; k++)
                {
                    s -= arrA[r, k] * arrX[k];
                }
                arrX[r] = s / arrA[r, r];
            }
            return arrX;
        }
    }
}
