/*
 * Builds, for a given center point, the list of image pixels on each of a series of concentric
 * rings of growing radius, and hands out copies by ring index. Both constructors store the
 * geometry and find the farthest corner distance from the center. They divide that distance by
 * PixPitch to fix the ring count, then fill a jagged array one ring at a time. Ring points come
 * from a clsSlopeCoordinate built from the center, the scaled distance and pixel sizes, and the
 * Horizontal and Vertical angles; each ring is clipped to the image and de-duplicated. One
 * constructor runs under a BackgroundWorker with per-ring progress and cancellation; the other
 * does neither.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using clsImgAggrPrj;

namespace AzimuthalIntensityHistogram
{
    public class clsImageCoordinate
    {

        #region メンバー変数
        /// <summary>
        /// Slot i holds the distinct in-image pixels of the ring at radius (i+1)*PixPitch. It stays
        /// null when the corner distance is zero, and slots past a cancelled ring stay null.
        /// </summary>
        private Point[][] _arrCoord = null;
        #endregion


        #region プロパティ

        public double Distance { get; private set; }

        public double Wavelength { get; private set; }

        public double Horizontal { get; private set; }

        public double Vertical { get; private set; }

        public double PixWidth { get; private set; }

        public double PixHeight { get; private set; }

        public double PixPitch { get; private set; }

        public PointF Center { get; private set; }

        /// <summary>
        /// 画像幅。
        /// </summary>
        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>
        /// 中心点から画像の端までの動径の数。
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// Farthest corner distance divided by PixPitch; its floor becomes the final Length.
        /// </summary>
        public double MaxDist { get; private set; }

        //エラー
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        #endregion


        // 引数は画像中心座標、画像幅、画像高さ
        public clsImageCoordinate(object sender, DoWorkEventArgs e, PointF pfCenter, double dDistance = 0, double dWavelength = 0, double dHorizontal = 0, double dVertical = 0, double dPixWidth = 0, double dPixHeight = 0, double dPixPitch = 0, int iWidth = 0, int iHeight = 0)
        {
            BackgroundWorker cBgWork = (BackgroundWorker)sender;

            Center = new PointF(pfCenter.X, pfCenter.Y);
            Distance = dDistance;
            Wavelength = dWavelength;
            Horizontal = dHorizontal;
            Vertical = dVertical;
            PixWidth = dPixWidth;
            PixHeight = dPixHeight;
            PixPitch = dPixPitch;
            Width = iWidth;
            Height = iHeight;

            // 中心点から画像の端までの最大長を求める
            Length = GetCenterEdge(Center, Width, Height);

            // Length is zero only when every corner distance rounds up to 0, for example a 1x1
            // image centered at (0,0); then no rings are built.
            if (0 < Length)
            {
                // 各動径に沿った経線の座標
                MaxDist = Length / PixPitch;
                // Length is reused here as the ring count. Example: corner distance 112 with
                // PixPitch 0.5 gives MaxDist 224 and 224 rings.
                Length = (int)Math.Floor(MaxDist);
                _arrCoord = new Point[Length][]; // ジャグ配列
                SetAllCoordinate(sender, e);
            }
            else { }
        }

        // 引数は画像中心座標、画像幅、画像高さ
        public clsImageCoordinate(PointF pfCenter, double dDistance = 0, double dWavelength = 0, double dHorizontal = 0, double dVertical = 0, double dPixWidth = 0, double dPixHeight = 0, double dPixPitch = 0, int iWidth = 0, int iHeight = 0)
        {
            Center = new PointF(pfCenter.X, pfCenter.Y);
            Distance = dDistance;
            Wavelength = dWavelength;
            Horizontal = dHorizontal;
            Vertical = dVertical;
            PixWidth = dPixWidth;
            PixHeight = dPixHeight;
            PixPitch = dPixPitch;
            Width = iWidth;
            Height = iHeight;

            // 中心点から画像の端までの最大長を求める
            Length = GetCenterEdge(Center, Width, Height);

            if (0 < Length)
            {
                // 各動径に沿った経線の座標
                MaxDist = Length / PixPitch;
                Length = (int)Math.Floor(MaxDist);
                _arrCoord = new Point[Length][]; // ジャグ配列
                SetAllCoordinate();
            }
            else { }
        }

        ~clsImageCoordinate()
        {
            _arrCoord = null;
        }

        // 中心点から画像の端までの最大距離
        private int GetCenterEdge(PointF pfCenter, int iWidth, int iHeight)
        {
            // Measures to the four corner pixels (0,0), (0,H-1), (W-1,0) and (W-1,H-1), rounding
            // each distance up.
            double[] arrEdge = new double[4];
            double dX = pfCenter.X;
            double dY = pfCenter.Y;
            double dLength = 0;

            dLength = Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2));
            arrEdge[0] = Math.Ceiling(dLength);
            dLength = Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(iHeight - 1 - dY, 2));
            arrEdge[1] = Math.Ceiling(dLength);
            dLength = Math.Sqrt(Math.Pow(iWidth - 1 - dX, 2) + Math.Pow(dY, 2));
            arrEdge[2] = Math.Ceiling(dLength);
            dLength = Math.Sqrt(Math.Pow(iWidth - 1 - dX, 2) + Math.Pow(iHeight - 1 - dY, 2));
            arrEdge[3] = Math.Ceiling(dLength);

            // Example: center (100,50) in a 201x101 image puts every corner at 111.8, so this
            // returns 112.
            return (int)arrEdge.Select(d => d).Max();
        }

        // 各動径に沿った経線の座標
        private void SetAllCoordinate(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWork = (BackgroundWorker)sender;

            ErrMsg = "";
            ErrTrace = "";

            clsSettingUtil.getRadianFromDegree(Horizontal); // 水平傾斜角
            clsSettingUtil.getRadianFromDegree(Vertical);   // 垂直傾斜角
            double dLength = Distance * Math.Pow(10, 7);                // カメラ長(nm)
            double dPixWidth = PixWidth * Math.Pow(10, 7);              // 画素幅(nm)
            double dPixHeight = PixHeight * Math.Pow(10, 7);            // 画素高さ(nm)
            clsSlopeCoordinate cSlope = new clsSlopeCoordinate(Center, dLength, dPixWidth, dPixHeight, PixPitch, Horizontal, Vertical);

            string sCaption = "Get coordinate...";
            // The progress payload is tab-separated tagged fields: <max> with the ring count,
            // <cap> with the caption, and an empty <vis>.
            string sPrgBarArg = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", "<max>", Length, "\t", "<cap>", sCaption, "\t", "<vis>", "\t");
            bgWork.ReportProgress(0, sPrgBarArg);
            Thread.Sleep(10);

            for (int iRadius = 1; iRadius <= Length; iRadius++)  // 半径方向
            {
                // 処理中止の有無
                if (false == (clsGuiUtil.checkRunProcCancel(bgWork, e)))
                {
                    ErrMsg = "Cancel";
                    return;
                }

                // Ring radius in pixels: ring 1 sits at PixPitch and ring Length at about
                // MaxDist*PixPitch.
                double dRadius = iRadius * PixPitch;
                Point[] ptsArr = SetAllCoordinatesCircle(cSlope, Width, Height, dRadius);

                // Each slot gets its own array, so later edits to ptsArr cannot reach stored
                // rings.
                _arrCoord[iRadius - 1] = new Point[ptsArr.Length];
                Array.Copy(ptsArr, _arrCoord[iRadius - 1], ptsArr.Length);

                // Progress value equals the number of rings finished, against the <max> of Length
                // reported at 0.
                bgWork.ReportProgress(iRadius, sPrgBarArg);
                Thread.Sleep(10);
            }

            sPrgBarArg = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", "<max>", Length, "\t", "<cap>", "done.", "\t", "<vis>", "\t");
            // The final report sends the full count with the caption changed to "done.".
            bgWork.ReportProgress(Length, sPrgBarArg);
            Thread.Sleep(250);

            bgWork = null;
        }

        // 各動径に沿った経線の座標
        private void SetAllCoordinate()
        {
            ErrMsg = "";
            ErrTrace = "";

            clsSettingUtil.getRadianFromDegree(Horizontal); // 水平傾斜角
            clsSettingUtil.getRadianFromDegree(Vertical);   // 垂直傾斜角
            double dLength = Distance * Math.Pow(10, 7);                // カメラ長(nm)
            double dPixWidth = PixWidth * Math.Pow(10, 7);              // 画素幅(nm)
            double dPixHeight = PixHeight * Math.Pow(10, 7);            // 画素高さ(nm)
            clsSlopeCoordinate cSlope = new clsSlopeCoordinate(Center, dLength, dPixWidth, dPixHeight, PixPitch, Horizontal, Vertical);

            string sCaption = "Set coordinate...";
            string sPrgBarArg = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", "<max>", Length, "\t", "<cat>", sCaption, "\t", "<vis>", "\t");

            // Same ring loop as the worker version, without progress or cancellation.
            for (int iRadius = 1; iRadius <= Length; iRadius++)  // 半径方向
            {
                double dRadius = iRadius * PixPitch;
                Point[] ptsArr = SetAllCoordinatesCircle(cSlope, Width, Height, dRadius);

                _arrCoord[iRadius - 1] = new Point[ptsArr.Length];
                Array.Copy(ptsArr, _arrCoord[iRadius - 1], ptsArr.Length);
            }
        }

        // 円周座標
        private Point[] SetAllCoordinatesCircle(clsSlopeCoordinate cSlope, int iWidth, int iHeight, double radius)
        {
            // These are cleared on every ring, so after construction ErrMsg and ErrTrace reflect
            // only the last ring computed.
            ErrMsg = "";
            ErrTrace = "";

            List<Point> listPoint = new List<Point>();
            // The pixel radius is scaled by cSlope.PxDist before it goes to the clsSlopeCoordinate
            // methods.
            double dDist = radius * cSlope.PxDist;

            try
            {
                double dTwoTheta = cSlope.GetTwoTheta(dDist);

                // Half of the value from GetTwoTheta is passed on. The third argument is eight
                // times the pixel radius, truncated; at radius 10 it is 80, which grows with the
                // circumference of about 62.8.
                Point[] ptMat = cSlope.GetCoordinateArr(dDist, dTwoTheta / 2, (int)(8 * radius));

                for (int iIndex = 0; iIndex < ptMat.Length; iIndex++)
                {
                    // Keeps only points inside the image and drops repeats, in first-seen order.
                    // IndexOf is a linear search, so the cost grows with the square of the ring
                    // size.
                    if ((0 <= ptMat[iIndex].X && ptMat[iIndex].X < iWidth) && (0 <= ptMat[iIndex].Y && ptMat[iIndex].Y < iHeight) && listPoint.IndexOf(ptMat[iIndex]) < 0)
                    {
                        listPoint.Add(ptMat[iIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // Any exception leaves this ring empty rather than partly filled.
                listPoint.Clear();
            }
            return listPoint.ToArray();
        }

        // 座標を返す
        public Point[] GetCoordinate(int iIndex)
        {
            // Returns a copy of ring iIndex, which is zero-based and sits at radius
            // (iIndex+1)*PixPitch, so callers cannot alter the stored ring.
            Point[] pRet = new Point[_arrCoord[iIndex].Length];
            Array.Copy(_arrCoord[iIndex], pRet, _arrCoord[iIndex].Length);

            return pRet;
        }
    }
}
