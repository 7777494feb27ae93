/*
 * Geometry and profile-fitting helpers for ring measurements. One group converts between
 * wavelength, spacing d, detector distance and ring radius using the Bragg relation sinθ = nλ/(2d)
 * with the ring at 2θ. Another finds a circle center from three points and converts between
 * points, distances and polar coordinates. A third samples integer pixel positions along a line
 * with getCoordinate2Distance. getMaxValueSurvey, getHalfValueInfoSurvey, getLorentzFuncItem,
 * getApproximationData and getGaussianData then read or rewrite dValue over a list in that order,
 * locating the peak by index and fitting model curves around it. Angles are radians unless a
 * method converts from degrees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
namespace clsImgAggrPrj
{
    public class clsSetting
    {

        /// <summary>
        /// Point list that the constructor clears; no other shown member reads or writes it.
        /// </summary>
        List<stPointInfo> ARR_POINT_DATA = new List<stPointInfo>();

        public struct stPointInfo
        {
            public double dValX;
            public double dValY;
            public double dValX4;
            public double dValX3;
            public double dValX2;
            public double dValX2Y;
            public double dValXY;
            public Point pPos;

        }


        /// <summary>
        /// Record keyed by position: the stWidth overload of addArrayListPos treats two entries
        /// with equal dX and dY as duplicates.
        /// </summary>
        public struct stWidth
        {
            public int iIdx;
            public double dX;
            public double dY;
            public double dData;
        }

        public clsSetting()
        {
            ARR_POINT_DATA.Clear();
        }
        ~clsSetting()
        {

        }

        /// <summary>
        /// Bragg relation with order 1: θ = asin(λ/(2d)), and the ring lies at 2θ from the beam, so
        /// radius = distance·tan 2θ. Example: λ = 1, d = 1 gives θ = π/6, tan(π/3) ≈ 1.732, and
        /// distance 100 gives about 173.2. If λ/(2d) exceeds 1, Asin returns NaN and so does the
        /// result.
        /// </summary>
        public Double getRadius(double wavelength, double distance, double d)
        {
            double ret = 0;
            Double dData = Math.Asin(wavelength / (2 * d));

            ret = distance * Math.Tan(2 * dData);

            return ret;
        }

        /// <summary>
        /// distance -> L
        /// </summary>
        /// <param name="wavelength"></param>
        /// <param name="radius"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public Double getDistance(double wavelength, double radius, double d)
        {
            // Inverse of getRadius for the same θ: distance = radius / tan 2θ, so λ = 1, d = 1,
            // radius 173.2 gives about 100.
            double ret = 0;
            Double dData = Math.Asin(wavelength / (2 * d));

            ret = radius / (Math.Tan(2 * dData));



            return ret;
        }

        public Double getD(double wavelength,double distance , double radius)
        {


            double ret = 0;
            // atan(radius/distance) is the full scattering angle 2θ, so it is halved before the
            // sine. Example: radius equal to distance gives 2θ = π/4 and d = λ/(2·sin(π/8)) ≈
            // 1.307λ.
            Double dTheta = Math.Atan(radius/distance);
            ret = wavelength / (2 * Math.Sin(dTheta / 2));
            return ret;
        }



        public Double getRefineDistance(double wavelength, double d ,double radius , int n)
        {
            double ret = 0;
            double dTemp = 0;
            // Order n scales the Bragg sine: sinθ = nλ/(2d). Each intermediate value is written to
            // the console. A ratio above 1 makes θ and the result NaN.
            dTemp = (double)(n * wavelength) / (2 * d);
            Console.WriteLine("(double)n * wavelength) / (2 * d) =" + dTemp.ToString());
            Double dTheta = Math.Asin(dTemp);
            Console.WriteLine("Theta=" + dTheta.ToString());
            dTemp = Math.Tan(2 * dTheta);
            Console.WriteLine("Math.Tan(2 * dTheta) =" + dTemp.ToString());
            double dD = radius / dTemp;


            Console.WriteLine("radius / dTemp =" + dD.ToString());
            ret = dD;

            return ret;
        }

        /// <summary>
        /// distance -> L
        /// radius -> X
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="d"></param>
        /// <param name="radius"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public Double getRefineWaveLength(double distance, double d, double radius, int n)
        {
            double ret = 0;
            double dTemp = 0;
            // Reverses the Bragg relation for wavelength: θ is half of atan(radius/distance), and
            // λ = 2d·sinθ / n, returned in dD.
            dTemp = radius / distance;
            dTemp = Math.Atan(dTemp);
            double dTheta = (double)0.5 * dTemp;
            Console.WriteLine("Theta=" + dTheta.ToString());
            double dD = ((2 * d) * Math.Sin(dTheta)) / (double)n;


            ret = dD;

            return ret;
        }


        public bool getCenterPosition(Point p1, Point p2, Point p3, ref double retCenterX, ref double retCenterY)
        {
            bool bRet = false;
            double da = 0;
            double db = 0;
            double dc = 0;
            double dd = 0;
            double de = 0;
            double df = 0;
            // Center (X,Y) of the circle through three points, from the perpendicular-bisector
            // equations. For pair p1,p3, Y = da − X·(p1.X−p3.X)/(p1.Y−p3.Y); db is the same for
            // p1,p2. Equating the two gives X = (da−db)/dc, and Y then comes from the p1,p2
            // equation 2X(p1.X−p2.X) + 2Y(p1.Y−p2.Y) = dd. Example: (0,1), (1,0), (0,−1) give da =
            // 0, db = 0, dc = 1, so X = 0 and Y = 0.
            da = ((Math.Pow(p1.X, 2) - Math.Pow(p3.X, 2)) + (Math.Pow(p1.Y, 2) - Math.Pow(p3.Y, 2))) / (2 * ((double)p1.Y - p3.Y));
            db = ((Math.Pow(p1.X, 2) - Math.Pow(p2.X, 2)) + (Math.Pow(p1.Y, 2) - Math.Pow(p2.Y, 2))) / (2 * ((double)p1.Y - p2.Y));

            dc = (((double)p1.X - p3.X) / ((double)p1.Y - p3.Y)) - (((double)p1.X - p2.X) / ((double)p1.Y - p2.Y));
            dd = (Math.Pow(p1.X, 2) - Math.Pow(p2.X, 2)) + ((Math.Pow(p1.Y, 2) - Math.Pow(p2.Y, 2)));

            de = -2 * ((double)p1.X - p2.X);
            df = 2 * ((double)p1.Y - p2.Y);

            retCenterX = (da - db) / dc;

            retCenterY = (dd + de * retCenterX) / df;

            // Only NaN is tested. Equal Y values for p1 and p2 or p1 and p3 put zero in a divisor
            // and yield NaN or infinity.
            if (!Double.IsNaN(retCenterX) && !Double.IsNaN(retCenterY))
            {
                bRet = true;
            }

            return bRet;
        }


        public Double getDistance2Point(Point p1, Point p2)
        {
            double ret = 0;



            // Euclidean distance; the PointF overload widens to double and uses the four-argument
            // form.
            ret = Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2);
            ret = Math.Sqrt(ret);

            return ret;
        }

        public Double getDistance2Point(PointF p1, PointF p2)
        {
            return getDistance2Point((double)p1.X, (double)p1.Y, (double)p2.X, (double)p2.Y);
        }

        public Double getDistance2Point(double p1_x, double p1_y, double p2_x, double p2_y)
        {
            double ret = 0;

            ret = Math.Pow(p2_x - p1_x, 2) + Math.Pow(p2_y - p1_y, 2);
            ret = Math.Sqrt(ret);

            return ret;
        }

        public void getCoordinate2RadiusAngle(PointF center, Double radius, Double angle, ref double dRetPosX, ref double dRetPosY)
        {
            double cos, sin, x, y;

            // Angle is taken in radians with no conversion, unlike getCoordinate2Distance. Zero
            // radians points along +X from center.
            cos = Math.Cos(angle);
            sin = Math.Sin(angle);


            x = radius * cos;
            y = radius * sin;


            dRetPosX = center.X + x;
            dRetPosY = center.Y + y;
        }

        public void getPos2Distance(PointF Pos , PointF Center , double dDistance , bool bInner , ref PointF retPos )
        {
            // Moves Pos along the ray from Center by dDistance, so a positive value moves outward
            // and a negative one inward. If Pos equals Center, p1p2 is 0 and the angle becomes
            // NaN.
            double p1p2 = getDistance2Point(Pos, Center);

            double diffX = (double)Pos.X - Center.X;
            double diffY = (double)Pos.Y - Center.Y;
            // Acos only returns 0..π, so a point with negative diffY is mirrored to 2π − dRad to
            // get the full angle. Example: Center (10,10), Pos (13,14): distance 5, angle
            // acos(0.6); dDistance 5 makes length 10, giving (16,18).
            double dRad = Math.Acos(diffX / (double)p1p2);
            if(diffY < 0)
            {
                dRad = Math.PI + (Math.PI - dRad);
            }
            double dLength = p1p2 + dDistance;
            double resX = 0;
            double resY = 0;
            resX = dLength * Math.Cos(dRad);
            resY = dLength * Math.Sin(dRad);
            retPos = new PointF();
            retPos.X = (float)(Center.X + resX);
            retPos.Y = (float)(Center.Y + resY);

        }



        /// <summary>
        /// pos の座標からangle方向にdistance分の座標を配列で返す
        /// </summary>
        /// <param name="pos">基準位置</param>
        /// <param name="angle">角度</param>
        /// <param name="distance">距離</param>
        /// <param name="retArr">距離分の座標</param>
        public void getCoordinate2Distance(PointF pos, Double angle, int distance, ref List<stImageInfo> retArr)
        {
            // Samples 2·distance+1 positions, one pixel apart, along the line through pos. Each is
            // rounded to an int pixel. Entries are ordered i = distance … 1, then 0 at pos, then
            // −1 … −distance. Example: distance 2 gives i = 2, 1, 0, −1, −2. With distance 0 only
            // the center entry is produced.
            double dx = 0, dy = 0;
            List<stImageInfo> arrUpper = new List<stImageInfo>();
            List<stImageInfo> arrDown = new List<stImageInfo>();

            retArr.Clear();
            //度→ラジアン　変換
            angle = getRadianFromDegree(angle);


            for (int i = 1; i <= distance; i++)
            {
                //上側の座標取得
                dx = pos.X + (i * Math.Cos(angle));
                dy = pos.Y + (i * Math.Sin(angle));
                stImageInfo stTemp = new stImageInfo();
                stTemp.i = i;
                stTemp.bEnabled = true;
                stTemp.pPos.X = (int)Math.Round(dx);
                stTemp.pPos.Y = (int)Math.Round(dy);
                addArrayListPos(stTemp, ref arrUpper);
                //下側の座標取得
                dx = pos.X + (-i * Math.Cos(angle));
                dy = pos.Y + (-i * Math.Sin(angle));

                stTemp = new stImageInfo();
                stTemp.i = -i;
                stTemp.bEnabled = true;
                stTemp.pPos.X = (int)Math.Round(dx);
                stTemp.pPos.Y = (int)Math.Round(dy);
                addArrayListPos(stTemp, ref arrDown);
            }

            // arrUpper was filled from i = 1 outward, so walking it backwards puts the far
            // +distance end first.
            for (int i = arrUpper.Count - 1; i >= 0; i--)
            {
                stImageInfo temp = arrUpper[i];
                addArrayListPos(temp, ref retArr);
            }
            //中心座標を入れる

            stImageInfo stDef = new stImageInfo();
            stDef.i = 0;
            stDef.bEnabled = true;
            stDef.pPos.X = (int)Math.Round((double)pos.X);
            stDef.pPos.Y = (int)Math.Round((double)pos.Y);
            addArrayListPos(stDef, ref retArr);

            for (int i = 0; i < arrDown.Count; i++)
            {
                stImageInfo temp = arrDown[i];
                addArrayListPos(temp, ref retArr);
            }


        }

        /// <summary>
        /// The scan has no body and leaves i equal to the count, so every call appends add to the
        /// end of retArr.
        /// </summary>
        private void addArrayListPos(stImageInfo add, ref List<stImageInfo> retArr)
        {
            int i = 0;
            for (i = 0; i < retArr.Count; i++)

            {
            }
            if (i >= retArr.Count)
            {
                retArr.Add(add);
            }
        }

        /// <summary>
        /// Appends add only if no existing entry has the same dX and dY, so retArr holds each
        /// position at most once.
        /// </summary>
        private void addArrayListPos(stWidth add, ref ArrayList retArr)
        {
            int i = 0;
            for (i = 0; i < retArr.Count; i++)

            {
                stWidth temp = (stWidth)retArr[i];
                if (temp.dX == add.dX && temp.dY == add.dY)
                {
                    break;
                }
            }
            if (i >= retArr.Count)
            {
                retArr.Add(add);
            }
        }

        /// <summary>
        /// Copies the position of the first entry whose i equals idx. The counter i counts only
        /// non-matching entries before the match, so it stays below Count when a match exists; if
        /// none matches, false is returned and retPos is left unchanged.
        /// </summary>
        private bool getPosToWidthArr(int idx, List<stImageInfo> arrWidth, ref System.Drawing.Point retPos)
        {

            bool bRet = true;
            int i = 0;
            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                if (idx == arrWidth[ii].i)
                {
                    retPos = new Point(arrWidth[ii].pPos.X, arrWidth[ii].pPos.Y);
                    break;
                }
                i++;
            }
            if (i >= arrWidth.Count)
            {
                bRet = false;
            }
            return bRet;
        }


        public void getMaxValueInfo(int flg, List<stImageInfo> arrWidth,
                   ref int iRetIdx, ref double dRetValue, ref double dRetX, ref double dRetY)
        {
            double dRetXSurvey = 0, dRetYSurvey = 0;
            int iRetIdxSurvey = 0;
            double dRetValueSurvey = 0;


            List<stImageInfo> arrWidthApx = new List<stImageInfo>();
            List<stImageInfo> arrRet = new List<stImageInfo>();

            dRetValue = 0;
            dRetX = 0;
            dRetY = 0;

            //最大値とX、Y位置計算　実測値から
            getMaxValueSurvey(arrWidth, ref dRetValueSurvey,
                    ref dRetXSurvey, ref dRetYSurvey, ref iRetIdxSurvey);


            dRetX = dRetXSurvey;
            dRetY = dRetYSurvey;
            iRetIdx = iRetIdxSurvey;
            dRetValue = dRetValueSurvey;
        }

        //最大値とX、Y位置計算　実測値から
        public void getMaxValueSurvey(List<stImageInfo> arrWidth,
                   ref double retValue, ref double retX, ref double retY, ref int retIdx)
        {

            // Finds the largest dValue, starting from 0. A list of only negative values leaves
            // every result at 0, while an entry equal to 0 still qualifies.
            retX = 0;
            retY = 0;
            retIdx = 0;

            retValue = 0;


            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                stImageInfo temp = arrWidth[ii];

                // Ties keep the later index and move the position to the midpoint of the running
                // position and the new one. Example: value 5 at x = 10 and x = 20 gives 15; a
                // third tie at x = 30 gives 22.5.
                if (retValue <= temp.dValue)
                {

                    if (retX == 0 && retY == 0)
                    {
                        retX = temp.pPos.X;
                        retY = temp.pPos.Y;
                    }
                    else if (retValue == temp.dValue)
                    {
                        retX = (double)(retX + temp.pPos.X) / 2;
                        retY = (double)(retY + temp.pPos.Y) / 2;
                    }

                    else
                    {
                        retX = temp.pPos.X;
                        retY = temp.pPos.Y;
                    }
                    retValue = temp.dValue;
                    retIdx = ii;

                }

            }



        }



        /// <summary>
        /// 半値幅　計算→　両側から　半値になるポイント見つける
        ///           半値から配列がないときは線形補完でポイントを探して計算など
        /// </summary>
        /// <param name="arrWidth"></param>
        /// <param name="halfValue"></param>
        /// <param name="retHalfWidth"></param>
        public void getHalfValueInfoSurvey(List<stImageInfo> arrWidth, double halfValue, int maxIdx, ref double retHalfWidth)
        {
            stImageInfo temp;
            int[] iPosLi = null;
            int[] iPosRi = null;

            stImageInfo prmL;
            stImageInfo prmR;
            stImageInfo def;

            ArrayList arrPos = new ArrayList();


            //左
            iPosLi = new int[2];
            // 999 marks a bracket end as not found. On the left of maxIdx, [0] tracks the last
            // entry below halfValue and [1] takes the first entry above it after that. An entry
            // exactly at halfValue sets both ends to itself.
            iPosLi[0] = 999;
            iPosLi[1] = 999;
            for (int ii = 0; ii < maxIdx; ii++)
            {
                temp = arrWidth[ii];
                if (temp.dValue < halfValue)
                {
                    iPosLi[0] = ii;
                }
                else if (temp.dValue > halfValue)
                {
                    if (iPosLi[0] == 999)
                    {
                        continue;
                    }
                    else
                    {

                        iPosLi[1] = ii;
                        break;
                    }
                }
                else
                {
                    iPosLi[0] = ii;
                    iPosLi[1] = ii;
                    break;
                }

            }
            // A side is only used when both ends of its bracket were found.
            if (iPosLi[0] != 999 && iPosLi[1] != 999)
            {
                arrPos.Add(iPosLi);
            }





            //右
            iPosRi = new int[2];
            iPosRi[0] = 999;
            iPosRi[1] = 999;
            // The right side scans from maxIdx outward, mirroring the left. [0] tracks the last
            // entry above halfValue and [1] the first entry below it after that.
            for (int ii = maxIdx; ii < arrWidth.Count; ii++)
            {
                temp = arrWidth[ii];
                if (temp.dValue > halfValue)
                {
                    iPosRi[0] = ii;
                }
                else if (temp.dValue < halfValue)
                {
                    if (iPosRi[0] == 999)
                    {
                        continue;
                    }
                    else
                    {
                        iPosRi[1] = ii;
                        break;
                    }
                }
                else
                {
                    iPosRi[0] = ii;
                    iPosRi[1] = ii;
                    break;
                }

            }
            if (iPosRi[0] != 999 && iPosRi[1] != 999)
            {
                arrPos.Add(iPosRi);
            }





            // Position is measured in entry i steps, not pixels, relative to the i of the peak
            // entry.
            double dValDiff = 0;
            double dHalfValDiff = 0;
            double dDist = 0;
            double dDist2 = 0;
            double dDist3 = 0;
            double dPosDiff = 0;
            retHalfWidth = 0;

            //middle point
            def = arrWidth[maxIdx];

            string sData = "";

            sData = "HalfVal" + "\t" + "Idx" + "\t" + "X" + "\t" + "Y" + "\t" + "Data" +
                     "\t" + "NextIdx" + "\t" + "X" + "\t" + "Y" + "\t" + "Data" +
                    "\t" + "ValueDiff" + "\t" + "HalfPos" + "\t" + "Half";

            for (int ii = 0; ii < arrPos.Count; ii++)
            {
                int[] iPos = (int[])arrPos[ii];
                prmL = arrWidth[iPos[0]];
                prmR = arrWidth[iPos[1]];
                dValDiff = prmR.dValue - prmL.dValue;
                dHalfValDiff = halfValue - prmL.dValue;


                sData = halfValue.ToString();
                sData = sData + "\t" + prmL.i.ToString();
                sData = sData + "\t" + prmL.pPos.X.ToString();
                sData = sData + "\t" + prmL.pPos.Y.ToString();
                sData = sData + "\t" + prmL.dValue.ToString();
                sData = sData + "\t" + prmR.i.ToString();
                sData = sData + "\t" + prmR.pPos.X.ToString();
                sData = sData + "\t" + prmR.pPos.Y.ToString();
                sData = sData + "\t" + prmR.dValue.ToString();
                sData = sData + "\t" + dValDiff.ToString();
                sData = sData + "\t" + dHalfValDiff.ToString();


                // Linear interpolation inside the bracket. The fraction (halfValue − L)/(R − L) is
                // scaled by R.i − L.i, and the distance is |L.i − peak.i + offset|. Example: L.i 5
                // value 2, R.i 4 value 6, halfValue 4, peak i 0 give fraction 0.5, offset −0.5,
                // distance 4.5. An exact hit has zero difference, so the fraction is 0.
                dDist2 = (dValDiff == 0) ? 0 : dHalfValDiff / dValDiff;
                dPosDiff = prmR.i - prmL.i;
                dDist3 = dPosDiff * dDist2;
                dDist = Math.Abs((prmL.i - def.i) + dDist3);
                sData = sData + "\t" + dDist.ToString();

                // One bracket returns its distance as it is; a second is averaged with the first,
                // giving the mean of the left and right half widths.
                if (retHalfWidth == 0)
                {
                    retHalfWidth = dDist;
                }
                else
                {
                    retHalfWidth = retHalfWidth + dDist;
                    retHalfWidth = retHalfWidth / 2;
                }
                sData = sData + "\r\n" + "AVE_Dist:" + dDist.ToString();
            }

        }


        public double getLorentzFuncItem(List<stImageInfo> arrWidth, int maxIdx, double halfWidth)
        {
            double dRetAlpha = 0;
            stImageInfo temp;
            // Estimates a Lorentzian amplitude. For each entry, r² is the squared pixel distance
            // to the peak entry, and the unit-area shape is γ/(π(r² + γ²)) with γ = halfWidth.
            // Each measured dValue is divided by that shape, and the mean ratio is returned.
            stImageInfo def = arrWidth[maxIdx];

            string strData = "";
            strData = "1" + "\t" + "2" + "\t" + "3" + "\t" + "4" + "\t" + "5" + "\t" + "6";

            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                temp = arrWidth[ii];
                double dpow = getDistance2Point((double)temp.pPos.X, (double)temp.pPos.Y, (double)def.pPos.X, (double)def.pPos.Y);
                dpow = Math.Pow(dpow, 2);
                double dHalfWidth = Math.Pow(halfWidth, 2);
                double dValue = halfWidth / (dpow + dHalfWidth);
                //pai
                double dValue2 = dValue / Math.PI;
                double dChk = temp.dValue / dValue2;


                strData = dpow.ToString();
                strData = strData + "\t" + halfWidth.ToString();
                strData = strData + "\t" + dHalfWidth.ToString();
                strData = strData + "\t" + dValue.ToString();
                strData = strData + "\t" + dValue2.ToString();
                strData = strData + "\t" + dChk.ToString();
                dRetAlpha = dRetAlpha + dChk;
            }

            // Averaged over every entry, the peak included. An entry with dValue 0 adds 0 to the
            // sum.
            dRetAlpha = dRetAlpha / arrWidth.Count;


            return dRetAlpha;
        }


        public void getApproximationData(List<stImageInfo> arrWidth, double halfWidth, double alpha, int maxIdx,
     ref List<stImageInfo> arrRet)
        {
            stImageInfo temp;
            // Produces one model entry per input, in input order. Each keeps i and position, and
            // dValue is set to alpha·sqrt(halfWidth) / (π(r² + halfWidth)), where r is the pixel
            // distance to the peak entry.
            stImageInfo def = arrWidth[maxIdx];
            arrRet.Clear();
            double dValue = 0;
            string strData = "";

            strData = "Idx" + "\t" + "X" + "\t" + "Y" + "\t" + "Data";
            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                temp = arrWidth[ii];
                double dpow = getDistance2Point((double)temp.pPos.X, (double)temp.pPos.Y, (double)def.pPos.X, (double)def.pPos.Y);
                dpow = Math.Pow(dpow, 2);
                dValue = alpha * (((1 / Math.PI) * (Math.Sqrt(halfWidth) / (dpow + halfWidth))));
                temp.dValue = dValue;
                strData = temp.i.ToString();
                strData = strData + "\t" + temp.pPos.X.ToString();
                strData = strData + "\t" + temp.pPos.Y.ToString();
                strData = strData + "\t" + temp.dValue.ToString();
                arrRet.Add(temp);
            }

        }


        /// <summary>
        /// ガウス関数の　f(x) = y0 * e＾-((x-x0)^2 + (y-y0)^2) / 2分散^2) を計算
        /// 
        /// </summary>
        /// <param name="arrWidth"></param>
        /// <param name="sigmaSqrt"></param>
        /// <param name="maxIdx"></param>
        /// <param name="arrRet"></param>
        public void getGaussianData(List<stImageInfo> arrWidth, double sigmaSqrt, int maxIdx,
              ref List<stImageInfo> arrRet)
        {
            stImageInfo temp;
            // Gaussian around the peak entry: dValue = peak dValue · exp(−r² / (2·sigmaSqrt)), so
            // sigmaSqrt acts as the variance. Example: r² = 8, sigmaSqrt = 4 gives exp(−1) ≈ 0.368
            // of the peak. The peak entry itself keeps its full value.
            stImageInfo def = arrWidth[maxIdx];
            double dValue = 0;
            arrRet.Clear();
            string strData = "";
            strData = "Idx" + "\t" + "X" + "\t" + "Y" + "\t" + "Data";
            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                temp = arrWidth[ii];
                double dDist = Math.Pow(temp.pPos.X - def.pPos.X, 2) + Math.Pow(temp.pPos.Y - def.pPos.Y, 2);
                double dexp = -(dDist / (2 * sigmaSqrt));
                dValue = def.dValue * Math.Exp(dexp);
                temp.dValue = dValue;

                strData = temp.i.ToString();
                strData = strData + "\t" + temp.pPos.X.ToString();
                strData = strData + "\t" + temp.pPos.Y.ToString();
                strData = strData + "\t" + temp.dValue.ToString();

                arrRet.Add(temp);

            }
        }

        public void modAverageCoordinate(List<double[]> arrWidth, double sigmaSqr, int maxIdx,
               ref double[] refValue)
        {
            double[] widthTemp = null;
            double[] widthDef = arrWidth[maxIdx];

            double diffAve = 0;

            for (int ii = 0; ii < arrWidth.Count; ii++)
            {
                widthTemp = arrWidth[ii];
                double dLog = Math.Log(widthDef[3]) - Math.Log(widthTemp[3]);
                double dProduct = 2 * sigmaSqr * dLog;

                double dRoot = Math.Sqrt(dProduct);
                double dDiff = widthTemp[0] - dRoot;
                diffAve = diffAve + dDiff;
            }

            diffAve = diffAve / arrWidth.Count;
        }


        /// <summary>
        /// デルタθを計算
        /// </summary>
        /// <param name="x_ie"></param>
        /// <param name="y_ie"></param>
        /// <param name="x_it"></param>
        /// <param name="y_it"></param>
        /// <param name="center_x"></param>
        /// <param name="center_y"></param>
        /// <param name="two_theta_e"></param>
        /// <returns></returns>
        public Double getDeltaTheta(double x_ie, double y_ie, double x_it, double y_it,
            double center_x, double center_y, double two_theta_e)
        {
            double ret = 0;
            // AB is the gap between the measured point (x_ie, y_ie) and the theoretical point
            // (x_it, y_it). AS and OS resolve it against the angle two_theta_e (radians), with OS
            // shortened from the measured point's distance to the center. The angle correction is
            // atan(AS/OS).
            double dAB = getDistance2Point(x_ie, y_ie, x_it, y_it);
            double dAS = dAB * Math.Cos(two_theta_e);
            double dOS = getDistance2Point(x_ie, y_ie, center_x, center_y) - (dAB * Math.Sin(two_theta_e));

            ret = Math.Atan(dAS / dOS);

            return ret;

        }

        /// <summary>
        /// ΔL　計算
        /// </summary>
        /// <param name="dSubDist"></param>
        /// <param name="two_theta_t"></param>
        /// <param name="d_theta"></param>
        /// <param name="L0"></param>
        /// <returns></returns>
        public Double getDeltaL(double dSubDist, double two_theta_t, double d_theta, double L0)
        {
            double ret = 0;
            // The corrected angle 2θt + Δθ gives a new distance L1 = dSubDist / tan(angle), and
            // the change from L0 is returned. Example: dSubDist 100, angle π/4, L0 90 give L1 =
            // 100 and ΔL = 10.
            double dAngle = two_theta_t + d_theta;
            double dDist = Math.Tan(dAngle);

            double l1 = dSubDist / dDist;
            ret = l1 - L0;
            return ret;
        }

        public Double getDeltaL_(double theory_rad, double survey_rad, double d, double base_dist)
        {
            double ret = 0;
            // Scales base_dist by the relative change between the two radii; d does not enter the
            // result. Example: base 100, theory 0.5, survey 0.55 gives 10.
            ret = (base_dist / theory_rad) * (survey_rad - theory_rad);

            return ret;
        }


        public Double getCenterCalculation(bool flgX, double x_ie, double y_ie, double center, double two_theta_t, double deltaTheta,
        double sectorAngle, double L0, double deltaL)
        {
            double ret = 0;
            // The in-plane offset is (L0 + ΔL)·tan(2θt + Δθ). Only sectorAngle is in degrees and
            // is converted here. Example: offset 50 with sector 60° gives x_ie − 25 when flgX is
            // set.
            double dAngle = two_theta_t + deltaTheta;
            double dAt = Math.Tan(dAngle);
            double dDist = L0 + deltaL;
            double dDistBC_AD = dDist * dAt;
            double dCos = 0;
            double dRetPos = 0;
            //ラジアン変換
            sectorAngle = getRadianFromDegree(sectorAngle);
            if (flgX)
            {
                //サンプルの左右の時はX方向
                dCos = dDistBC_AD * Math.Cos(sectorAngle);
                dRetPos = x_ie - dCos;
            }
            else
            {
                dCos = dDistBC_AD * Math.Sin(sectorAngle);
                dRetPos = y_ie - dCos;
            }

            ret = dRetPos;
            return ret;
        }




        /// <summary>
        /// ラジアンを度に変換して返す
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        public Double getDegreeFromRadian(double radian)
        {
            double ret = 0;
            // Example: π gives 180.
            ret = (radian * 180) / Math.PI;
            return ret;
        }

        /// <summary>
        /// 度を　ラジアンに変換して返す
        /// </summary>
        /// <param name="degree"></param>
        /// <returns></returns>
        public Double getRadianFromDegree(double degree)
        {
            double ret = 0;
            // Example: 180 gives π; getCoordinate2Distance and getCenterCalculation use this for
            // their degree inputs.
            ret = (degree * Math.PI) / 180;
            return ret;
        }




        /// <summary>
        /// 円に対しての直線距離の角度を求める
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        public Double getCircleSlope(double radius, double dist)
        {
            double ret = 0;
            // Angle whose cosine is radius/dist. Example: radius 1, dist 2 gives π/3. A radius
            // larger than dist makes the ratio exceed 1 and the result NaN.
            double dData = radius / dist;                       //コサインの数値を計算
            ret = Math.Acos(dData);                         //コサイン　アークコサイン　
            return ret;                                     //アークコサイン　＝　θの値になる
        }

        public Double getEllipseDist(double x, double y, double theta)
        {
            double ret = 0;
            // Polar radius of an axis-aligned ellipse with semi-axes x and y at angle theta: r =
            // 1/sqrt(cos²θ/x² + sin²θ/y²). Example: theta 0 gives x, and x = y = 5 gives 5 at
            // every angle. A zero axis makes the matching term infinite.
            double dCos = Math.Cos(theta);
            double dSin = Math.Sin(theta);
            double dCosX = dCos / x;
            double dSinY = dSin / y;

            double dPow_CosX = Math.Pow(dCosX, 2);
            double dPow_SinY = Math.Pow(dSinY, 2);

            double dBunbo = 1 / (dPow_CosX + dPow_SinY);

            ret = Math.Sqrt(dBunbo);


            return ret;
        }


        public void getEllipsePoint(double dist, double theta, ref PointF retPoint)
        {
            // Converts dist and theta to a point relative to the origin; callers add a center if
            // they need one, as getCoordinate2RadiusAngle does.
            retPoint = new PointF();
            double dCos = dist * Math.Cos(theta);
            double dSin = dist * Math.Sin(theta);
            retPoint.X = (float)dCos;
            retPoint.Y = (float)dSin;


        }
    }


}
