/*
 * Holds a 2-D intensity grid read from one or more detector image files, a per-cell mask and a
 * color scale, and turns them into bitmaps and lists of sampled values. LoadImageData picks a
 * reader from the first file's extension and passes each file's reader to SumImgData of one
 * accumulating reader. It copies the result into Data row by row while tracking its min and max,
 * builds an all-zero Mask, marks cells listed in an optional mask file, and rebuilds the color
 * table and a logarithmic ValueLevel scale. GetColor maps a value to a table color through
 * ValueLevel, and MakeBitmap uses it together with Mask to paint each cell. GetData, MakeBitmap
 * and AddMaskData index Mask, so a successful LoadImageData must come before them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using clsImgAggrPrj;
using System.Text.RegularExpressions;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// Pairs the intensity grid with its mask and color mapping; an instance built only through the
    /// constructor has Data and a color scale but no Mask.
    /// </summary>
    public class clsDataIntensity : ICloneable
    {
        private readonly Color PILATUS_OVER_COLOR = Color.Yellow;
        /// <summary>
        /// Opaque color that MakeBitmap paints on every masked cell in place of the value's color.
        /// </summary>
        private readonly Color MASK_COLOR = Color.FromArgb(255, 20, 64, 20);

        /// <summary>
        /// Separates the coordinate entries on one line of a mask file, so a single line can list
        /// several cells.
        /// </summary>
        private const char IMG_MASK_SPLIT = '\t';
        private const long PILATUS_MAX_VAL = 1048576L;

        private clsImgAggrPrj.clsColorFunc _cColorTable;
        /// <summary>
        /// Paths of the files last given to LoadImageData, kept in the order they were passed.
        /// </summary>
        private List<string> _arrFiles;

        /// <summary>
        /// Constructor-supplied statistics that ResetInfo copies back into MinValue, MaxValue,
        /// AveValue and BrightScale.
        /// </summary>
        private double m_dDefMinValue;
        private double m_dDefMaxValue;
        private double m_dDefAveValue;
        private double m_dDefBrightScale;

        public string[] Files
        {
            // Returns a new array on each call, so callers cannot change the stored list; before
            // any LoadImageData call the list is null and this getter throws.
            get
            {
                return _arrFiles.ToArray();
            }
        }
        public double[][] Data { get; set; }
        public int DataWidth
        {
            get
            {
                // Width is read from row 0 only, so every row is expected to be the same length; a
                // null Data or null first row gives 0.
                int tmpDataWidth = 0;
                if (this.Data != null)
                {
                    if (this.Data[0] != null)
                    {
                        tmpDataWidth = this.Data[0].Length;
                    }
                }

                return tmpDataWidth;
            }
        }
        public int DataHeight
        {
            get
            {
                int tmpDataHeight = 0;
                if (this.Data != null)
                {
                    tmpDataHeight = this.Data.Length;
                }

                return tmpDataHeight;
            }
        }
        /// <summary>
        /// Mask[y][x] is 0 for a cell in use and 1 for a masked cell; rows and columns match Data.
        /// </summary>
        public int[][] Mask { get; private set; }
        public string MaskFile { get; private set; } = "";
        public bool Log { get; set; }
        /// <summary>
        /// Ascending lower bounds of the color bins, one per color table entry, filled by
        /// SetLevelValue.
        /// </summary>
        public double[] ValueLevel { get; private set; }

        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
        public double AveValue { get; private set; }
        public double BrightScale { get; set; }
        public bool Reversal { get; set; }

        /// <summary>
        /// ErrMsg and ErrTrace carry the message and stack trace of the last caught failure; most
        /// methods clear them at entry, so they describe only the latest call.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// Copies each row of arrData into a new array, so later changes to the caller's arrays do
        /// not reach Data. With a null arrData nothing is set up: Data, the color table and
        /// ValueLevel stay null, and GetColor then returns Color.Empty. In log mode dMinValue and
        /// dMaxValue must be positive for Math.Log10 to give a usable scale.
        /// </summary>
        public clsDataIntensity(bool bLog = false, double[][] arrData = null, double dMinValue = 0, double dMaxValue = 0, double dAveValue = 0, double dBrightScale = 0, bool bReversal = false)
        {
            if (arrData != null)
            {
                this.Data = new double[arrData.Length][];
                for (int i = 0; i < arrData.Length; i++)
                {
                    Data[i] = new double[arrData[i].Length];
                    Array.Copy(arrData[i], Data[i], arrData[i].Length);
                }

                m_dDefMinValue = dMinValue;
                m_dDefMaxValue = dMaxValue;
                m_dDefAveValue = dAveValue;
                m_dDefBrightScale = dBrightScale;

                // Stores the given statistics first so that ResetInfo can restore them later.
                ResetInfo();

                Reversal = bReversal;

                Log = bLog;
                // The color table must exist before SetLevelValue, because the number of levels is
                // taken from its length.
                SetColorTable();
                SetLevelValue(dMaxValue, dMinValue, bLog);
            }
        }

        ~clsDataIntensity()
        {
            Data = null;
            _cColorTable = null;
        }

        /// <summary>
        /// MemberwiseClone is shallow: Data, Mask, ValueLevel and the color table are shared with
        /// the original, so AddMaskData or writes into Data on one object show up on the other.
        /// </summary>
        public clsDataIntensity Clone()
        {
            return (clsDataIntensity)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// After LoadImageData this replaces the measured MinValue and MaxValue with the
        /// constructor values, which are 0 when the constructor got no arguments.
        /// </summary>
        public void ResetInfo()
        {
            MinValue = m_dDefMinValue;
            MaxValue = m_dDefMaxValue;
            AveValue = m_dDefAveValue;
            BrightScale = m_dDefBrightScale;
        }

        /// <summary>
        /// Builds a new color function from three clsColorInfo colors each time it is called, which
        /// replaces any earlier table.
        /// </summary>
        private void SetColorTable()
        {
            _cColorTable = new clsImgAggrPrj.clsColorFunc();
            var clr1 = new clsImgAggrPrj.clsColorInfo(255, 255, 0, 0);
            var clr2 = new clsImgAggrPrj.clsColorInfo(255, 50, 50, 50);
            var clr3 = new clsImgAggrPrj.clsColorInfo(255, 255, 255, 255);

            _cColorTable.createColorTable(150, 130, clr3, clr2, clr1, null, emColorTableMode.NCube, false, false);
        }

        /// <summary>
        /// Splits the range into as many equal-width bins as the color table has entries, and
        /// stores each bin's lower edge; the top edge dMaxValue is never stored itself. Linear
        /// example with 4 entries, min 0, max 100: width 25, levels 0, 25, 50, 75. Log example with
        /// 4 entries, min 1, max 10000: log range 0 to 4, width 1, levels 1, 10, 100, 1000, so the
        /// bins are equal in decades.
        /// </summary>
        private void SetLevelValue(double dMaxValue, double dMinValue, bool bLog)
        {
            ValueLevel = new double[_cColorTable.ColorTable.Length];
            double dWidth = 0;
            if (bLog)
            {
                var dLogMax = Math.Log10(dMaxValue);
                var dLogMin = Math.Log10(dMinValue);
                dWidth = (dLogMax - dLogMin) / _cColorTable.ColorTable.Length;
                for (int i = 0; i < _cColorTable.ColorTable.Length; i++)
                {
                    var dVal = Math.Pow(10, dLogMin + dWidth * i);
                    ValueLevel[i] = dVal;
                }
            }
            else
            {
                dWidth = (dMaxValue - dMinValue) / _cColorTable.ColorTable.Length;
                for (int i = 0; i < _cColorTable.ColorTable.Length; i++)
                {
                    ValueLevel[i] = dMinValue + dWidth * i;
                }
            }
        }

        /// <summary>
        /// Finds the bin for a value: at or above the last level gives the last index, below the
        /// first level gives 0, and otherwise a linear scan finds i with ValueLevel[i] &lt;= value
        /// &lt; ValueLevel[i+1]. With levels 0, 25, 50, 75: 60 gives 2, 80 gives 3 and -5 gives 0.
        /// NaN fails every comparison and returns -1, as does a null ValueLevel.
        /// </summary>
        private int GetColorIndex(double dValue)
        {
            int iCol = -1;
            if (this.ValueLevel != null)
            {
                if (dValue >= this.ValueLevel[this.ValueLevel.Length - 1])
                {
                    iCol = this.ValueLevel.Length - 1;
                }
                else if (dValue < this.ValueLevel[0])
                {
                    iCol = 0;
                }
                else
                {
                    for (int i = 0; i < this.ValueLevel.Length - 1; i++)
                    {
                        if (dValue >= this.ValueLevel[i] && dValue < this.ValueLevel[i + 1])
                        {
                            iCol = i;
                            break;
                        }
                    }
                }
            }

            return iCol;
        }

        /// <summary>
        /// Returns Color.Empty when no bin is found or when reading the color table throws, so a
        /// caller gets a blank color instead of an exception.
        /// </summary>
        public Color GetColor(double dValue)
        {
            Color mColor = Color.Empty;

            var iCol = GetColorIndex(dValue);
            try
            {
                if (iCol != -1)
                {
                    clsColorInfo clr = _cColorTable.getColorInfo(iCol);
                    mColor = Color.FromArgb(clr.Alpha, clr.R, clr.G, clr.B);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return mColor;
        }

        /// <summary>
        /// Returns the Data values of the unmasked points, in the order the points are given;
        /// masked points are skipped, so the result can be shorter than arrCoord. X is the column
        /// and Y the row, and each point must lie inside Data and Mask or indexing throws.
        /// </summary>
        public double[] GetData(Point[] arrCoord, int iIndex = -1)
        {
            var arrData = new List<double>();
            var arrLog = new List<string>();

            for (int i = 0; i < arrCoord.Length; i++)
            {
                if (Mask[arrCoord[i].Y][arrCoord[i].X] == 0)
                {
                    arrData.Add(Data[arrCoord[i].Y][arrCoord[i].X]);
                    // Builds a tab-separated "x y value" text for each sample and adds it to
                    // arrLog, a local list that is not returned.
                    string sLog = arrCoord[i].X.ToString() + '\t' + arrCoord[i].Y + '\t' + Data[arrCoord[i].Y][arrCoord[i].X];
                    arrLog.Add(sLog);
                }


            }
            return arrData.ToArray();
        }

        /// <summary>
        /// Draws a 1-pixel mark at pos on bmp and returns a new Bitmap copied from it; the bitmap
        /// passed in is always disposed in finally, so the caller must use only the returned one.
        /// On an exception the result is null and ErrMsg and ErrTrace hold the error.
        /// </summary>
        public Bitmap DrawCrossPoint(Color clr, Point pos, bool bCross, Bitmap bmp)
        {
            Bitmap bmp2 = null;
            Pen penP = null;
            Point p1 = new Point();
            Point p2 = new Point();
            Point p3 = new Point();
            Point p4 = new Point();
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                penP = new Pen(clr, 1F);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // A cross is a "+" with arms reaching 4 pixels from pos; otherwise an "X" is
                    // drawn with diagonals reaching 5 pixels in each direction.
                    if (bCross)
                    {
                        p1 = new Point(pos.X, pos.Y - 4);
                        p2 = new Point(pos.X, pos.Y + 4);
                        p3 = new Point(pos.X - 4, pos.Y);
                        p4 = new Point(pos.X + 4, pos.Y);
                    }
                    else
                    {
                        p1 = new Point(pos.X - 5, pos.Y - 5);
                        p2 = new Point(pos.X + 5, pos.Y + 5);
                        p3 = new Point(pos.X + 5, pos.Y - 5);
                        p4 = new Point(pos.X - 5, pos.Y + 5);
                    }
                    g.DrawLine(penP, p1, p2);
                    g.DrawLine(penP, p3, p4);
                }
                // The copy is made after the Graphics object is disposed, so it includes the drawn
                // lines.
                bmp2 = new Bitmap(bmp);
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }

                GC.Collect();
            }

            return bmp2;
        }
        /// <summary>
        /// Paints the top-left iDataWidth by iDataHeight cells, centres that image on an iRetWidth
        /// by iRetHeight canvas and draws a red cross at pCenter. Both data sizes must not exceed
        /// the sizes of Data and Mask. Returns null on failure, with ErrMsg and ErrTrace set.
        /// </summary>
        public Bitmap MakeBitmap(Point pCenter, int iDataWidth, int iDataHeight, int iRetWidth, int iRetHeight)
        {
            Bitmap bmpMake = null;
            Bitmap bmpB = new Bitmap(iDataWidth, iDataHeight);
            BitmapPlus bmp = new BitmapPlus(bmpB);
            Graphics g = null;

            try
            {
                // Pixels are written through BitmapPlus between BeginAccess and EndAccess, and
                // EndAccess comes before bmpB is drawn onto the canvas.
                bmp.BeginAccess();
                for (int i = 0; i < iDataHeight; i++)
                {
                    for (int j = 0; j < iDataWidth; j++)
                    {
                        Color clr = Color.Empty;
                        // A masked cell takes MASK_COLOR whatever its value; an unmasked cell
                        // takes its color from the value scale.
                        if (Mask[i][j] == 0)
                        {
                            var dVal = this.Data[i][j];
                            clr = GetColor(dVal);
                        }
                        else
                        {
                            clr = MASK_COLOR;
                        }

                        bmp.SetPixel(j, i, clr);
                    }
                }

                bmp.EndAccess();

                // The offset is half the size difference, cut to an int when drawing: a 1000-pixel
                // canvas and 981 data pixels give 9.5, drawn at 9. If the canvas is smaller than
                // the data, the offset is negative and the edges are cut off.
                var dOffsetX = (iRetWidth - iDataWidth) / 2.0;
                var dOffsetY = (iRetHeight - iDataHeight) / 2.0;
                bmpMake = new Bitmap(iRetWidth, iRetHeight);
                g = Graphics.FromImage(bmpMake);
                g.DrawImage(bmpB, (int)dOffsetX, (int)dOffsetY, iDataWidth, iDataHeight);

                // pCenter is in canvas coordinates, not data coordinates, because the cross is
                // drawn on the centred canvas. DrawCrossPoint disposes the canvas it receives and
                // returns a copy, which replaces bmpMake.
                bmpMake = DrawCrossPoint(Color.Red, pCenter, true, bmpMake);
            }
            catch (Exception ex)
            {
                if (bmpMake != null)
                {
                    bmpMake.Dispose();
                    bmpMake = null;
                }

                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }
            finally
            {
                // bmpB has already been drawn onto the canvas by this point, so it can be freed
                // whether or not drawing succeeded.
                if (bmpB != null)
                {
                    bmpB.Dispose();
                    bmpB = null;
                }

                if (g != null)
                {
                    g.Dispose();
                    g = null;
                }

                bmp = null;

                GC.Collect();
            }

            return bmpMake;
        }

        /// <summary>
        /// Returns true only when a known extension is found and every file reads and combines
        /// without error. All files are handled by the reader chosen from the first file's
        /// extension, and arrFile must not be empty. An unknown extension leaves the slot null and
        /// returns false without setting ErrMsg. Data, Mask, MinValue and MaxValue are replaced
        /// only on success, but Files is updated as soon as the extension is read.
        /// </summary>
        public bool LoadImageData(string[] arrFile, string sMask = "")
        {
            var bRet = false;

            clsImgAggr cimg = new clsImgAggr(null, false, null);
            clsPilatusTif ctif = null;
            clsPilatusTif ctif2 = null;
            clsPilatusCbf ccbf = null;
            clsPilatusCbf ccbf2 = null;
            clsRaxisImg cstl = null;
            clsRaxisImg cstl2 = null;

            try
            {
                // Only the first file's extension selects the reader, so every file in the set is
                // expected to share its format.
                var sExt = clsCommonUtil.getFileExtension(arrFile[0]);
                _arrFiles = new List<string>(arrFile);

                cimg.ImageObjectList = new clsImgData[1];
                switch (sExt)
                {
                    case ".tif":
                        ctif = new clsPilatusTif();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            // Each file gets its own reader, which is disposed at the end of its
                            // using block once its data has been passed to the accumulating
                            // reader.
                            using (ctif2 = new clsPilatusTif())
                            {
                                // A file that cannot be opened returns false at once without
                                // setting ErrMsg; a SumImgData failure copies the accumulator's
                                // error.
                                if (!ctif2.SetImageFile(arrFile[i], emDataType.emDataUnKnown))
                                {
                                    return false;
                                }
                                if (!ctif.SumImgData(ctif2))
                                {
                                    ErrMsg = ctif.ErrMsg;
                                    ErrTrace = ctif.ErrTrace;
                                    return false;
                                }
                            }
                        }

                        cimg.ImageObjectList[0] = ctif;
                        break;

                    // The .stl and .osc branches run the same steps with clsRaxisImg.
                    case ".stl":
                        cstl = new clsRaxisImg();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (cstl2 = new clsRaxisImg())
                            {
                                if (!cstl2.SetImageFile(arrFile[i]))
                                {
                                    return false;
                                }

                                if (!cstl.SumImgData(cstl2))
                                {
                                    ErrMsg = cstl.ErrMsg;
                                    ErrTrace = cstl.ErrTrace;
                                    return false;
                                }
                            }
                        }

                        cimg.ImageObjectList[0] = cstl;
                        break;

                    case ".osc":
                        cstl = new clsRaxisImg();

                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (cstl2 = new clsRaxisImg())
                            {
                                if (!cstl2.SetImageFile(arrFile[i]))
                                {
                                    return false;
                                }

                                if (!cstl.SumImgData(cstl2))
                                {
                                    ErrMsg = cstl.ErrMsg;
                                    ErrTrace = cstl.ErrTrace;
                                    return false;
                                }
                            }
                        }

                        cimg.ImageObjectList[0] = cstl;
                        break;

                    case ".cbf":
                        ccbf = new clsPilatusCbf();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (ccbf2 = new clsPilatusCbf())
                            {
                                if (!ccbf2.SetImageFile(arrFile[i], emDataType.emDataUnKnown))
                                {
                                    return false;
                                }

                                if (!ccbf.SumImgData(ccbf2))
                                {
                                    ErrMsg = ccbf.ErrMsg;
                                    ErrTrace = ccbf.ErrTrace;
                                    return false;
                                }
                            }
                        }

                        cimg.ImageObjectList[0] = ccbf;
                        break;
                }

                if (cimg.ImageObjectList[0] != null)
                {
                    // The width comes from row 0 of the combined image, and every row is copied
                    // with that width.
                    var iWid = ((clsImgData)cimg.ImageObjectList[0]).arrData[0].Length;
                    var iHei = ((clsImgData)cimg.ImageObjectList[0]).arrData.Length;

                    // Min and max start from the opposite extremes so the first row always
                    // replaces them; the LINQ Max and Min on each row throw on an empty row, and
                    // that exception ends up in the catch.
                    double dMax = double.MinValue;
                    double dMin = double.MaxValue;
                    Data = new double[iHei][];
                    for (int y = 0; y < iHei; y++)
                    {
                        this.Data[y] = new double[iWid];
                        Array.Copy(((clsImgData)cimg.ImageObjectList[0]).arrData[y], this.Data[y], iWid);
                        double dMaxLine = ((clsImgData)cimg.ImageObjectList[0]).arrData[y].Max();
                        double dMinLine = ((clsImgData)cimg.ImageObjectList[0]).arrData[y].Min();
                        if (dMax < dMaxLine)
                        {
                            dMax = dMaxLine;
                        }
                        if (dMin > dMinLine)
                        {
                            dMin = dMinLine;
                        }
                    }
                    MinValue = dMin;
                    MaxValue = dMax;

                    // New int arrays are all zeros, so every cell starts unmasked before any mask
                    // file marks cells.
                    Mask = new int[iHei][];
                    for (int y = 0; y < iHei; y++)
                    {
                        Mask[y] = new int[iWid];
                    }
                    if (sMask.Length > 0)
                    {
                        MaskFile = sMask;
                        // The result of LoadMaskData is not checked, so a mask file that cannot be
                        // read still lets the load report success; only ErrMsg records the
                        // problem.
                        LoadMaskData(sMask, iWid, iHei);

                    }

                    SetColorTable();
                    // The level scale is always logarithmic from 1 up to the measured maximum,
                    // whatever the Log property holds, so every value below 1 falls into the first
                    // color.
                    SetLevelValue(MaxValue, 1, true);

                    bRet = true;
                }

            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                bRet = false;
            }

            cimg.Dispose();
            cimg = null;

            return bRet;
        }

        /// <summary>
        /// Does the same load as the other overload while running inside a BackgroundWorker DoWork
        /// handler, reporting progress for each file and for processing, and hands the combined
        /// reader object and its kind back through retImage and retImgType. ReportProgress throws
        /// unless the worker reports progress. On an early return false, retImage stays null and
        /// retImgType stays unknown.
        /// </summary>
        public bool LoadImageData(object sender, DoWorkEventArgs e, string[] arrFile, string sMask, ref object retImage, ref emImageDataType retImgType)
        {
            var bRet = false;

            retImage = null;
            retImgType = emImageDataType.emUnknownImageType;

            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            var sCaption = "Load image...";
            // The tagged, tab-separated text is passed as the UserState of every progress report;
            // the percent argument is the index of the file just finished.
            var sProgress = string.Format("<max>{0}\t<cap>{1}\t<vis>", arrFile.Length, sCaption);
            bgWorker.ReportProgress(0, sProgress);

            clsImgAggr cimg = new clsImgAggr(null, false, null);
            clsPilatusTif ctif = null;
            clsPilatusTif ctif2 = null;
            clsPilatusCbf ccbf = null;
            clsPilatusCbf ccbf2 = null;
            clsRaxisImg cstl = null;
            clsRaxisImg cstl2 = null;

            try
            {
                var sExt = clsCommonUtil.getFileExtension(arrFile[0]);
                _arrFiles = new List<string>(arrFile);

                cimg.ImageObjectList = new clsImgData[1];
                switch (sExt)
                {
                    case ".tif":
                        ctif = new clsPilatusTif();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (ctif2 = new clsPilatusTif())
                            {
                                if (!ctif2.SetImageFile(arrFile[i], emDataType.emDataUnKnown))
                                {
                                    return false;
                                }
                                if (!ctif.SumImgData(ctif2))
                                {
                                    ErrMsg = ctif.ErrMsg;
                                    ErrTrace = ctif.ErrTrace;
                                    return false;
                                }
                            }

                            // Reports after each file and pauses 10 ms before reading the next
                            // one.
                            bgWorker.ReportProgress(i, sProgress);
                            Thread.Sleep(10);
                        }

                        cimg.ImageObjectList[0] = ctif;
                        // The accumulating reader itself is returned to the caller, so its
                        // lifetime passes to the caller instead of this method.
                        retImage = ctif;
                        retImgType = emImageDataType.emClsPilatusTif;
                        break;

                    case ".stl":
                        cstl = new clsRaxisImg();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (cstl2 = new clsRaxisImg())
                            {
                                if (!cstl2.SetImageFile(arrFile[i]))
                                {
                                    return false;
                                }

                                if (!cstl.SumImgData(cstl2))
                                {
                                    ErrMsg = cstl.ErrMsg;
                                    ErrTrace = cstl.ErrTrace;
                                    return false;
                                }
                            }

                            bgWorker.ReportProgress(i, sProgress);
                            Thread.Sleep(10);
                        }

                        cimg.ImageObjectList[0] = cstl;
                        retImage = cstl;                       
                        retImgType = emImageDataType.emClsRaxisImg;
                        break;

                    case ".osc":
                        cstl = new clsRaxisImg();

                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (cstl2 = new clsRaxisImg())
                            {
                                if (!cstl2.SetImageFile(arrFile[i]))
                                {
                                    return false;
                                }

                                if (!cstl.SumImgData(cstl2))
                                {
                                    ErrMsg = cstl.ErrMsg;
                                    ErrTrace = cstl.ErrTrace;
                                    return false;
                                }
                            }

                            bgWorker.ReportProgress(i, sProgress);
                            Thread.Sleep(10);
                        }

                        cimg.ImageObjectList[0] = cstl;
                        retImage = cstl;
                        retImgType = emImageDataType.emClsRaxisImg;
                        break;

                    case ".cbf":
                        ccbf = new clsPilatusCbf();
                        for (int i = 0; i < arrFile.Length; i++)
                        {
                            var sFileTitle = clsCommonUtil.getFileNameWithoutExtension(arrFile[i]);
                            using (ccbf2 = new clsPilatusCbf())
                            {
                                if (!ccbf2.SetImageFile(arrFile[i], emDataType.emDataUnKnown))
                                {
                                    return false;
                                }

                                if (!ccbf.SumImgData(ccbf2))
                                {
                                    ErrMsg = ccbf.ErrMsg;
                                    ErrTrace = ccbf.ErrTrace;
                                    return false;
                                }
                            }

                            bgWorker.ReportProgress(i, sProgress);
                            Thread.Sleep(10);
                        }

                        cimg.ImageObjectList[0] = ccbf;
                        retImage = ccbf;
                        retImgType = emImageDataType.emClsPilatusCbf;
                        break;
                }

                // The "done" report is sent with percent equal to the file count, and a 250 ms
                // pause follows before processing starts.
                sProgress = string.Format("<max>{0}\t<cap>{1}done.\t<percent>\t<vis>", arrFile.Length, sCaption);
                bgWorker.ReportProgress(arrFile.Length, sProgress);
                Thread.Sleep(250);

                if (cimg.ImageObjectList[0] != null)
                {
                    sCaption = "Processing image...";
                    sProgress = string.Format("<max>{0}\t<cap>{1}\t", cimg.ImageObjectList.Length, sCaption);
                    bgWorker.ReportProgress(0, sProgress);
                    Thread.Sleep(10);

                    var iHei = ((clsImgData)cimg.ImageObjectList[0]).arrData.Length;
                    var iWid = ((clsImgData)cimg.ImageObjectList[0]).arrData[0].Length;

                    double dMax = double.MinValue;
                    double dMin = double.MaxValue;
                    Data = new double[iHei][];
                    for (int y = 0; y < iHei; y++)
                    {
                        this.Data[y] = new double[iWid];
                        Array.Copy(((clsImgData)cimg.ImageObjectList[0]).arrData[y], this.Data[y], iWid);
                        double dMaxLine = ((clsImgData)cimg.ImageObjectList[0]).arrData[y].Max();
                        double dMinLine = ((clsImgData)cimg.ImageObjectList[0]).arrData[y].Min();
                        if (dMax < dMaxLine)
                        {
                            dMax = dMaxLine;
                        }
                        if (dMin > dMinLine)
                        {
                            dMin = dMinLine;
                        }
                    }
                    MinValue = dMin;
                    MaxValue = dMax;

                    Mask = new int[iHei][];
                    for (int y = 0; y < iHei; y++)
                    {
                        Mask[y] = new int[iWid];
                    }
                    if (sMask.Length > 0)
                    {
                        MaskFile = sMask;
                        LoadMaskData(sMask, iWid, iHei);
                    }

                    SetColorTable();
                    // As in the other overload, the scale is logarithmic from 1 to the maximum
                    // whatever Log holds.
                    SetLevelValue(MaxValue, 1, true);

                    sProgress = string.Format("<max>{0}\t<cap>{1}done.\t", cimg.ImageObjectList.Length, sCaption);
                    bgWorker.ReportProgress(cimg.ImageObjectList.Length, sProgress);
                    Thread.Sleep(250);

                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // The caption ends with "interruption." and the max field is 0 when loading fails
                // with an exception.
                sProgress = string.Format("<max>{0}\t<cap>{1}interruption.\t", 0, sCaption);
                bgWorker.ReportProgress(cimg.ImageObjectList.Length, sProgress);
                bRet = false;
            }

            // retImage is handed back to the caller, so clsImgAggr must not dispose it.
            cimg.ImageObjectList = null;
            cimg.Dispose();
            cimg = null;

            return bRet;
        }

        /// <summary>
        /// Reads the file's lines and handles every line that does not start with '#'; each line is
        /// split on tabs into entries, and each entry is passed on as "x y" cell coordinates.
        /// Returns true whenever the file itself was read, even if some entries failed to parse.
        /// Mask must already be sized iHeight by iWidth.
        /// </summary>
        public bool LoadMaskData(string sFile, int iWidth, int iHeight)
        {
            bool bRet = false;

            string[] arrLine = null;
            string sErrMsg = "";

            ErrMsg = "";
            ErrTrace = "";
            if (clsCommonUtil.getFileContents(sFile, ref arrLine, ref sErrMsg))
            {
                for (int i = 0; i < arrLine.Length; i++)
                {
                    if (!Regex.IsMatch(arrLine[i], "^#"))
                    {
                        string[] arrMask = arrLine[i].Split(IMG_MASK_SPLIT);
                        // SetMaskData clears ErrMsg at its start, so once all lines are read
                        // ErrMsg reflects only the last processed line.
                        SetMaskData(arrMask, iWidth, iHeight);
                    }
                }

                bRet = true;
            }
            else
            {
                ErrMsg = sErrMsg;
            }

            return bRet;
        }

        /// <summary>
        /// Marks each entry of one line in turn; a parse error stops the rest of that line, is
        /// saved in ErrMsg and ErrTrace, and returns false, and the entries before it stay marked.
        /// </summary>
        private bool SetMaskData(string[] arrMask, int iWidth, int iHeight)
        {
            bool bRet = false;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                for (int i = 0; i < arrMask.Length; i++)
                {
                    SetMaskDataLine(arrMask[i], iWidth, iHeight);
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bRet;
        }

        /// <summary>
        /// Splits an entry on spaces and parses the first two tokens as column and row; "10 20"
        /// marks Mask[20][10]. Coordinates outside the grid are ignored, and tokens after the
        /// second are not read. An empty or non-numeric token throws FormatException and too few
        /// tokens throw IndexOutOfRangeException; SetMaskData catches both.
        /// </summary>
        private void SetMaskDataLine(string sLine, int iWidth, int iHeight)
        {
            int iX = 0;
            int iY = 0;

            string[] arrMask = sLine.Split(' ');
            iX = int.Parse(arrMask[0]);
            iY = int.Parse(arrMask[1]);

            if ((0 <= iX) && (iX < iWidth))
            {
                if ((0 <= iY) && (iY < iHeight))
                {
                    Mask[iY][iX] = 1;
                }
            }
        }

        /// <summary>
        /// Marks each given point as masked without bounds checks, so a point outside the grid
        /// throws IndexOutOfRangeException and Mask must already exist. Marking a cell twice has no
        /// further effect, and no call here clears a mark.
        /// </summary>
        public void AddMaskData(Point[] arrAdd)
        {
            for (int i = 0; i < arrAdd.Length; i++)
            {
                Mask[arrAdd[i].Y][arrAdd[i].X] = 1;
            }
        }
    }
}
