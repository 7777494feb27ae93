/*
 * Holds the inputs and results of a ring aggregation: the loaded images, a mask, a ring centre and
 * per-ring results, and works out which pixels lie on a ring. Both GetAllCoordinatesCircle
 * overloads sample points around a ring, about eight per pixel of radius, and pass them through
 * GetInside. GetInside keeps each in-image pixel once, in the order it was first hit.
 * GetCenterEdge gives the radius needed to reach the farthest image corner. Clone rebuilds these
 * parts through each image's Clone, SetMaskData and the result list. Dispose disposes the images
 * and empties the mask and results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 画像の集計 (円環平均) の対象。読み込んだ画像 (ImageObjectList)、マスク、円環ごとの集計結果を持ち、
    /// 円環の画素座標を求める。
    /// </summary>
    public class clsImgAggr : IDisposable
    {
        private clsConfigProcess m_cConfig;
        private bool m_bDebug;
        /// <summary>
        /// Set by SetCircleCenter and carried over by Clone.
        /// </summary>
        private PointF m_pfCenter;

        /// <summary>読み込んだ画像 (先頭が集計対象)。</summary>
        public clsImgData[] ImageObjectList { get; set; }
        /// <summary>マスク [y][x] (0 以外は集計しない)。</summary>
        public int[][] MaskData { get; private set; }
        /// <summary>円環ごとの集計結果。</summary>
        public clsResultData ResultData { get; private set; } = new clsResultData();
        public string ErrMsg { get; set; } = "";

        /// <summary>
        /// </summary>
        /// <param name="cConfig">設定 (null 可)</param>
        /// <param name="bDebug">デバッグ</param>
        /// <param name="oOption">(呼び出し側はすべて null)</param>
        public clsImgAggr(clsConfigProcess cConfig, bool bDebug, object oOption = null)
        {
            m_cConfig = cConfig;
            m_bDebug = bDebug;
        }

        /// <summary>
        /// Each row is copied, so later changes to the caller's array do not reach MaskData. A null
        /// argument leaves no mask.
        /// </summary>
        public void SetMaskData(int[][] arrMask)
        {
            MaskData = null;
            if (arrMask != null)
            {
                MaskData = new int[arrMask.Length][];
                for (int i = 0; i < arrMask.Length; i++)
                {
                    MaskData[i] = (int[])arrMask[i].Clone();
                }
            }
        }

        /// <summary>
        /// 円環の中心 (画素)。
        /// </summary>
        public void SetCircleCenter(double dX, double dY)
        {
            m_pfCenter = new PointF((float)dX, (float)dY);
        }

        /// <summary>
        /// 中心 (dX, dY) から画像 (幅 dWidth、高さ dHeight) の最も遠い角までの距離 [画素] (切り上げ)。
        /// </summary>
        public long GetCenterEdge(double dX, double dY, double dWidth, double dHeight)
        {
            // Corners are at 0 and size−1, the last pixel index. With centre (50, 50) in a 100×100
            // image, the corner (0, 0) is about 70.71 away and the result is 71.
            double dMax = 0;
            foreach (double dCx in new double[] { 0, dWidth - 1 })
            {
                foreach (double dCy in new double[] { 0, dHeight - 1 })
                {
                    dMax = Math.Max(dMax, Math.Sqrt((dCx - dX) * (dCx - dX) + (dCy - dY) * (dCy - dY)));
                }
            }
            return (long)Math.Ceiling(dMax);
        }

        /// <summary>
        /// 半径 dRadius [画素] (傾きのない円) の円環の、画像内の画素 (重複なし、最初に当たった順)。
        /// </summary>
        public void GetAllCoordinatesCircle(clsSlopeCoordinate cSlope, int iWidth, int iHeight, double dRadius, ref Point[] retPoints)
        {
            // The pixel radius is scaled by cSlope.PxDist. GetCoordinateArr receives that
            // distance, half of GetTwoTheta's value and a point count of 8 per pixel of radius, so
            // radius 10 asks for 80 points. The points are then filtered to the image.
            double dDist = dRadius * cSlope.PxDist;
            double dTwoTheta = cSlope.GetTwoTheta(dDist);
            retPoints = GetInside(cSlope.GetCoordinateArr(dDist, dTwoTheta / 2, (int)(8 * dRadius)), iWidth, iHeight).ToArray();
        }

        /// <summary>
        /// 中心 pfCenter、横半径 dRadiusH、縦半径 dRadiusV の楕円 (半径 dRadius の円を傾き分縮めたもの) の、
        /// 画像内の画素 (重複なし)。
        /// </summary>
        public void GetAllCoordinatesCircle(PointF pfCenter, double dWidth, double dHeight, double dRadius,
            double dRadiusH, double dRadiusV, ref List<Point> retPoints)
        {
            // Eight samples per pixel of radius give steps of about 2π/8 ≈ 0.79 pixel along a
            // circle of that radius. A radius below 0.125 gives no samples, and Math.Max turns a
            // negative count into an empty array.
            int iNum = (int)(8 * dRadius);
            Point[] arrPt = new Point[Math.Max(iNum, 0)];
            for (int i = 0; i < arrPt.Length; i++)
            {
                double dAngle = 2 * Math.PI * i / arrPt.Length;
                // Rounding to the nearest pixel makes neighbouring samples often land on the same
                // pixel; GetInside removes these repeats.
                arrPt[i] = new Point((int)Math.Round(pfCenter.X + dRadiusH * Math.Cos(dAngle)),
                                     (int)Math.Round(pfCenter.Y + dRadiusV * Math.Sin(dAngle)));
            }
            retPoints = GetInside(arrPt, dWidth, dHeight);
        }

        private static List<Point> GetInside(Point[] arrPt, double dWidth, double dHeight)
        {
            List<Point> arrRet = new List<Point>();
            HashSet<Point> hsSeen = new HashSet<Point>();
            foreach (Point pt in arrPt)
            {
                // HashSet.Add returns false for a pixel already seen, so each pixel is added once
                // and the first-hit order is kept. Points outside 0..width−1 or 0..height−1 are
                // dropped.
                if (pt.X >= 0 && pt.X < dWidth && pt.Y >= 0 && pt.Y < dHeight && hsSeen.Add(pt))
                {
                    arrRet.Add(pt);
                }
            }
            return arrRet;
        }

        /// <summary>
        /// 先頭の画像の最大値と最小値 (0 より大きい値のうち)。
        /// </summary>
        public void GetImgMaxMin(ref double retMax, ref double retMin)
        {
            // ImageObjectList must hold at least one image; a null or empty list throws here.
            retMax = ImageObjectList[0].DataMax;
            retMin = ImageObjectList[0].DataMin;
        }

        /// <summary>
        /// 出力 .dat に付ける、先頭の画像のヘッダ (TIFF は画像説明、CBF はヘッダの値) を "# " 付きの行で返す。
        /// </summary>
        public string[] GetOutputHeaderLine(emDataImage emImage)
        {
            List<string> arrRet = new List<string>();
            // With no image, or with an image whose type does not match emImage, no header lines
            // are returned.
            clsImgData cImg = (ImageObjectList != null && ImageObjectList.Length > 0) ? ImageObjectList[0] : null;
            if (emImage == emDataImage.Tiff && cImg is clsPilatusTif)
            {
                foreach (stIFDData st in ((clsPilatusTif)cImg).IFDInfoDatas)
                {
                    // Tag 270 is the TIFF ImageDescription. Its text is split on CR, LF and NUL,
                    // with empty pieces dropped. A line "abc" becomes "# abc", and a line already
                    // starting with "#" is kept as it is.
                    if (st.stTag.iId == 270 && st.sData != null)
                    {
                        foreach (string s in st.sData.Split(new char[] { '\r', '\n', '\0' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            arrRet.Add(s.StartsWith("#") ? s : "# " + s);
                        }
                    }
                }
            }
            else if (emImage == emDataImage.Cbf && cImg is clsPilatusCbf)
            {
                // CBF output is always these eight header fields in this fixed order.
                clsPilatusCbfHeader cHead = ((clsPilatusCbf)cImg).HeaderData;
                arrRet.Add("# Detector: " + cHead.Detector);
                arrRet.Add("# Date: " + cHead.Date);
                arrRet.Add("# Pixel_size: " + cHead.PxSize);
                arrRet.Add("# Exposure_time: " + cHead.ExposureTime);
                arrRet.Add("# Exposure_period: " + cHead.ExposurePeriod);
                arrRet.Add("# Tau: " + cHead.Tau);
                arrRet.Add("# Count_cutoff: " + cHead.CountCutOff.ToString());
                arrRet.Add("# Threshold_setting: " + cHead.ThreshouldSetting);
            }
            return arrRet.ToArray();
        }

        public clsImgAggr Clone()
        {
            // The copy shares the same configuration object.
            clsImgAggr cRet = new clsImgAggr(m_cConfig, m_bDebug);
            if (ImageObjectList != null)
            {
                cRet.ImageObjectList = new clsImgData[ImageObjectList.Length];
                for (int i = 0; i < ImageObjectList.Length; i++)
                {
                    // Null entries stay null in the copy.
                    cRet.ImageObjectList[i] = (ImageObjectList[i] == null) ? null : ImageObjectList[i].Clone();
                }
            }
            cRet.SetMaskData(MaskData);
            cRet.m_pfCenter = m_pfCenter;
            // The copy receives the same result entries in the same order, one at a time.
            for (int i = 0; i < ResultData.GetAggrCnt(); i++)
            {
                cRet.ResultData.AddrangeAggrData(new clsAggregateData[] { ResultData.GetAggrData(i) });
            }
            cRet.ErrMsg = ErrMsg;
            return cRet;
        }

        public void Dispose()
        {
            // The list and mask are set to null and the results cleared afterwards. A second
            // Dispose then finds a null list and disposes nothing.
            if (ImageObjectList != null)
            {
                foreach (clsImgData cImg in ImageObjectList)
                {
                    if (cImg != null)
                    {
                        cImg.Dispose();
                    }
                }
            }
            ImageObjectList = null;
            MaskData = null;
            ResultData.ClearAggrData();
        }
    }
}
