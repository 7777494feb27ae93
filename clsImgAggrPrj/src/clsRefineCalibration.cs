/*
 * Builds one clsCalibrationCircle per calibrant ring and finds the radial peaks used to refine the
 * calibration. init stores the image size, sector count and scaled pixel size and clears the
 * rings. setCalibrationTotal stores the wavelength, distance, tilts and center that setTheoryData
 * copies into each new ring. getCenterValueInfo locates a peak in one radial pixel column.
 * getPeakToGnuplot applies it to every ring's column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 校正物質の画像による校正パラメータの精密化。init → setCalibrationTotal → setTheoryData (リングごと)
    /// で各リングの理論点 (clsCalibrationCircle) を作り、呼び出し側が理論点を通る動径方向にピークを探して
    /// 実測点を入れる。
    /// </summary>
    public class clsRefineCalibration
    {
        /// <summary>
        /// Rings in the order setTheoryData adds them; this order is the index used by
        /// getCalibrationCircle and updateCalibrationCircle.
        /// </summary>
        private List<clsCalibrationCircle> m_arrCircle = new List<clsCalibrationCircle>();
        private int m_iWidth;
        private int m_iHeight;
        private int m_iSector;
        private double m_dPxDist;
        private double m_dWaveLength;
        private double m_dDistance;
        private double m_dHorizontal;
        private double m_dVertical;
        private PointF m_pfCenter;

        /// <summary>
        /// </summary>
        /// <param name="iWidth">画像幅</param>
        /// <param name="iHeight">画像高さ</param>
        /// <param name="iSector">一つのリングの方位の数</param>
        /// <param name="dPxDist">画素の大きさ (設定の単位。リングには × DIST_SCALE で渡す)</param>
        /// <param name="arrMask">マスク (理論点の判定には使わない。実測は呼び出し側がマスクを見る)</param>
        /// <param name="bDebug">デバッグ</param>
        public void init(int iWidth, int iHeight, int iSector, double dPxDist, int[][] arrMask, bool bDebug)
        {
            // Calling init again discards every ring from an earlier run.
            m_arrCircle.Clear();
            m_iWidth = iWidth;
            m_iHeight = iHeight;
            m_iSector = iSector;
            // Kept in the same scaled unit as the distance passed to setCalibrationTotal.
            m_dPxDist = dPxDist * clsCalibrationCircle.DIST_SCALE;
        }

        /// <summary>
        /// 全リング共通の条件。dDistance は画素の大きさと同じく × DIST_SCALE した値。傾きは度。
        /// </summary>
        public void setCalibrationTotal(double dWaveLength, double dDistance, double dHorizontal, double dVertical, PointF pfCenter)
        {
            // These are copied into each ring only when setTheoryData runs, so this must be called
            // before the rings are added; otherwise they stay zero.
            m_dWaveLength = dWaveLength;
            m_dDistance = dDistance;
            m_dHorizontal = dHorizontal;
            m_dVertical = dVertical;
            m_pfCenter = pfCenter;
        }

        /// <summary>
        /// 面間隔 dD のリングを足し、その理論点 (画像内のものを有効) を作る。
        /// </summary>
        public void setTheoryData(double dD)
        {
            // The ring is built from the size, sector count and pixel size stored by init.
            clsCalibrationCircle cCircle = new clsCalibrationCircle(dD, m_iSector, m_dPxDist, m_iWidth, m_iHeight);
            cCircle.Center = m_pfCenter;
            cCircle.Distance = m_dDistance;
            cCircle.Wavelength = m_dWaveLength;
            cCircle.SetTilts(m_dHorizontal, m_dVertical);
            cCircle.SetTwoTheta();
            cCircle.SetDefRadius();
            for (int i = 0; i < cCircle.Count; i++)
            {
                stCalibrationPoint stPt = cCircle.GetTheoryPoint(i);
                // A point counts only inside the image; with width 1000, X = 999.6 is enabled and
                // X = 1000 is not.
                stPt.bEnable = stPt.pfPos.X >= 0 && stPt.pfPos.Y >= 0 && stPt.pfPos.X < m_iWidth && stPt.pfPos.Y < m_iHeight;
                cCircle.SetTheoryData(i, stPt);
            }
            m_arrCircle.Add(cCircle);
        }

        public clsCalibrationCircle getCalibrationCircle(int iIndex)
        {
            return m_arrCircle[iIndex];
        }

        public void updateCalibrationCircle(int iIndex, clsCalibrationCircle cCircle)
        {
            m_arrCircle[iIndex] = cCircle;
        }

        /// <summary>
        /// 動径方向の画素列 arrData の最大 iMax のまわりで、半値 (最小値との中間) 以上の範囲の重心に
        /// いちばん近い番号を retIndex に返す。
        /// </summary>
        /// <returns>false: 最大が無効、平ら、または半値の範囲が列の端や無効な画素にかかる</returns>
        public bool getCenterValueInfo(List<stImageInfo> arrData, int iMax, out int retIndex)
        {
            retIndex = -1;
            // Returns false for an index of -1, which getPeakToGnuplot passes when a column has no
            // enabled pixel.
            if (iMax < 0 || iMax >= arrData.Count || !arrData[iMax].bEnabled)
            {
                return false;
            }
            // The baseline is the smallest enabled value; disabled pixels are ignored.
            double dMin = double.MaxValue;
            foreach (stImageInfo st in arrData)
            {
                if (st.bEnabled && st.dValue < dMin)
                {
                    dMin = st.dValue;
                }
            }
            double dHalf = (arrData[iMax].dValue + dMin) / 2;
            // When the maximum is no higher than the baseline the column is flat. Stopping here
            // also keeps the weight sum below from being zero.
            if (!(arrData[iMax].dValue > dMin))
            {
                return false;
            }
            // The band grows outward from the maximum while neighbors are enabled and at least the
            // half value.
            int iLow = iMax;
            int iHigh = iMax;
            while (iLow > 0 && arrData[iLow - 1].bEnabled && arrData[iLow - 1].dValue >= dHalf)
            {
                iLow--;
            }
            while (iHigh < arrData.Count - 1 && arrData[iHigh + 1].bEnabled && arrData[iHigh + 1].dValue >= dHalf)
            {
                iHigh++;
            }
            // A usable peak must be closed on both sides by an enabled pixel below half; touching
            // either end or a disabled pixel fails.
            if (iLow == 0 || iHigh == arrData.Count - 1 || !arrData[iLow - 1].bEnabled || !arrData[iHigh + 1].bEnabled)
            {
                return false;
            }
            // Values [1,2,6,10,7,3,1] give baseline 1, half 5.5, and band 2..4. Weights 5, 9 and 6
            // sum to 20, and (2x5 + 3x9 + 4x6) / 20 = 3.05, so the index is 3.
            double dSum = 0;
            double dSumI = 0;
            for (int i = iLow; i <= iHigh; i++)
            {
                dSum += arrData[i].dValue - dMin;
                dSumI += i * (arrData[i].dValue - dMin);
            }
            // A centroid of exactly 2.5 becomes 3.
            retIndex = (int)Math.Round(dSumI / dSum, MidpointRounding.AwayFromZero);
            return true;
        }

        /// <summary>
        /// リングごとの動径方向の画素列からピーク (getCenterValueInfo の点) を求める。
        /// </summary>
        /// <param name="dAngle">方位角 [度]</param>
        /// <param name="bDisplay">(表示はしない)</param>
        /// <param name="arrD">リングの面間隔</param>
        /// <param name="arrSurvey">リングごとの画素列</param>
        /// <param name="retPeak">リングごとのピーク (求まらなければ bEnabled = false)</param>
        public bool getPeakToGnuplot(double dAngle, bool bDisplay, double[] arrD, clsSurveyCalData[] arrSurvey, out stSurveyPeak[] retPeak)
        {
            // One entry per ring; a ring whose peak is not found keeps its default entry.
            retPeak = new stSurveyPeak[arrSurvey.Length];
            bool bRet = false;
            for (int i = 0; i < arrSurvey.Length; i++)
            {
                if (!arrSurvey[i].bEnabled || arrSurvey[i].stArrData == null)
                {
                    continue;
                }
                // The ring's pixels are copied into a list, which getCenterValueInfo takes.
                List<stImageInfo> arrData = new List<stImageInfo>(arrSurvey[i].stArrData);
                int iMax = -1;
                for (int j = 0; j < arrData.Count; j++)
                {
                    // Ties keep the first enabled maximum.
                    if (arrData[j].bEnabled && (iMax < 0 || arrData[j].dValue > arrData[iMax].dValue))
                    {
                        iMax = j;
                    }
                }
                int iPeak;
                if (getCenterValueInfo(arrData, iMax, out iPeak))
                {
                    retPeak[i].stPeak = arrData[iPeak];
                    bRet = true;
                }
            }
            // True when at least one ring gave a peak.
            return bRet;
        }
    }
}
