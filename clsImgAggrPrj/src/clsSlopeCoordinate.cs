using System;
using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 傾いた検出器上の円環座標。試料から検出器までの距離 Distance と画素の大きさ (同じ単位) と
    /// ビーム中心から、散乱角 2θ の円錐が検出器と交わる画素を求める。
    /// 検出器は中心画素を通り、水平傾き (縦軸まわり) と垂直傾き (横軸まわり) だけ回っている。
    /// </summary>
    public class clsSlopeCoordinate
    {
        private PointF m_pfCenter;
        private double m_dPixWidth;
        private double m_dPixHeight;
        // 検出器面内の x, y 方向の単位ベクトル (試料から見た実空間)
        private double[] m_arrEx;
        private double[] m_arrEy;

        /// <summary>
        /// 試料から検出器までの距離 (画素の大きさと同じ単位)。
        /// </summary>
        public double Distance { get; private set; }

        /// <summary>
        /// 一画素の大きさ (幅と高さの平均、Distance と同じ単位)。半径[画素] × PxDist が検出器上の長さ。
        /// </summary>
        public double PxDist { get; private set; }

        /// <summary>
        /// </summary>
        /// <param name="pfCenter">ビーム中心 [画素]</param>
        /// <param name="dDistance">試料から検出器までの距離</param>
        /// <param name="dPixWidth">画素幅 (距離と同じ単位)</param>
        /// <param name="dPixHeight">画素高さ (距離と同じ単位)</param>
        /// <param name="dPitch">円環の刻み [画素] (円環の位置には関わらない)</param>
        /// <param name="dHorizontal">水平傾き [度]</param>
        /// <param name="dVertical">垂直傾き [度]</param>
        public clsSlopeCoordinate(PointF pfCenter, double dDistance, double dPixWidth, double dPixHeight,
            double dPitch, double dHorizontal, double dVertical)
        {
            m_pfCenter = pfCenter;
            Distance = dDistance;
            m_dPixWidth = dPixWidth;
            m_dPixHeight = dPixHeight;
            PxDist = (dPixWidth + dPixHeight) / 2;

            double dH = dHorizontal * Math.PI / 180;
            double dV = dVertical * Math.PI / 180;
            m_arrEx = new double[] { Math.Cos(dH), 0, -Math.Sin(dH) };
            m_arrEy = new double[] { Math.Sin(dV) * Math.Sin(dH), Math.Cos(dV), Math.Sin(dV) * Math.Cos(dH) };
        }

        /// <summary>
        /// 傾きのない検出器で、ビーム中心からの距離 dDist (Distance と同じ単位) の位置の散乱角 2θ [rad]。
        /// </summary>
        public double GetTwoTheta(double dDist)
        {
            return Math.Atan(dDist / Distance);
        }

        /// <summary>
        /// 散乱角 2·dTheta の円環上の iNum 点の画素座標 (中心から見た画像上の方位角を 0 から等分。
        /// 円錐が検出器と交わらない方位は除く)。
        /// 位置は dTheta と傾きから決まるので、dRadius (傾きのない円の半径) の単位は呼び出し側の
        /// ものでよい (AzimuthalIntensityHistogram は距離、SAngler は画素)。
        /// </summary>
        /// <param name="dRadius">傾きのない円の半径</param>
        /// <param name="dTheta">θ [rad] (散乱角の半分)</param>
        /// <param name="iNum">点数</param>
        public Point[] GetCoordinateArr(double dRadius, double dTheta, int iNum)
        {
            List<Point> arrRet = new List<Point>();
            for (int i = 0; i < iNum; i++)
            {
                double dAngle = 2 * Math.PI * i / iNum;
                double dR = GetRadius(dAngle, 2 * dTheta);
                if (!double.IsNaN(dR))
                {
                    arrRet.Add(new Point((int)Math.Round(m_pfCenter.X + dR * Math.Cos(dAngle)),
                                         (int)Math.Round(m_pfCenter.Y + dR * Math.Sin(dAngle))));
                }
            }
            return arrRet.ToArray();
        }

        /// <summary>
        /// 画像上の方位角 dAngle [rad] の方向で散乱角が dTwoTheta [rad] になる、中心からの距離 [画素]。
        /// 求まらない (円錐が検出器と交わらない) ときは NaN。
        /// </summary>
        public double GetRadius(double dAngle, double dTwoTheta)
        {
            // 中心から s 画素の点 P(s) = C + s·D、C = (0, 0, Distance)。cos2θ = Pz / |P| を s について解く。
            double dCos = Math.Cos(dTwoTheta);
            double[] arrD = new double[3];
            for (int k = 0; k < 3; k++)
            {
                arrD[k] = Math.Cos(dAngle) * m_dPixWidth * m_arrEx[k] + Math.Sin(dAngle) * m_dPixHeight * m_arrEy[k];
            }
            double dDz = arrD[2];
            double dD2 = arrD[0] * arrD[0] + arrD[1] * arrD[1] + arrD[2] * arrD[2];
            double dL = Distance;
            double dA = dDz * dDz - dCos * dCos * dD2;
            double dB = 2 * dL * dDz * (1 - dCos * dCos);
            double dC = dL * dL * (1 - dCos * dCos);

            if (Math.Abs(dA) < 1e-30)
            {
                return (dB == 0) ? 0 : -dC / dB;
            }
            double dDisc = dB * dB - 4 * dA * dC;
            if (dDisc < 0)
            {
                return double.NaN;
            }
            double dRet = double.NaN;
            foreach (double s in new double[] { (-dB + Math.Sqrt(dDisc)) / (2 * dA), (-dB - Math.Sqrt(dDisc)) / (2 * dA) })
            {
                // 円錐の前側 (Pz > 0) で、中心から外向きの最小の解
                if (s >= 0 && dL + s * dDz > 0 && (double.IsNaN(dRet) || s < dRet))
                {
                    dRet = s;
                }
            }
            return dRet;
        }

        /// <summary>
        /// 画素 (dX, dY) の散乱角 2θ [rad] (傾きを含む)。
        /// </summary>
        public double GetPixelTwoTheta(double dX, double dY)
        {
            double dU = (dX - m_pfCenter.X) * m_dPixWidth;
            double dV = (dY - m_pfCenter.Y) * m_dPixHeight;
            double dPx = dU * m_arrEx[0] + dV * m_arrEy[0];
            double dPy = dU * m_arrEx[1] + dV * m_arrEy[1];
            double dPz = Distance + dU * m_arrEx[2] + dV * m_arrEy[2];
            return Math.Atan2(Math.Sqrt(dPx * dPx + dPy * dPy), dPz);
        }
    }
}
