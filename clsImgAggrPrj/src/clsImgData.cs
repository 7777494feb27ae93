/*
 * Holds one image as a grid of double values together with its size, value range and the list of
 * source files that went into it. Pixels are read and written through getImgData and setImgData,
 * which ignore coordinates outside Width and Height, so whole-image operations built on them
 * accept a partner image of another size. Width and Height must be set before the arrData setter,
 * InitData or Clone are used, because those size their rows from these two values. addImgData,
 * aveImgData and adjustStdData change pixels in place. addImgData and aveImgData then recompute
 * DataMax and DataMin through setDataMaxMin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace clsImgAggrPrj
{
    public class clsImgData : IDisposable
    {
        protected const long IMG_DEAD_VAL = -999;
        protected List<string> m_arrFileName = new List<string>();
        /// <summary>
        /// Indexed [y][x], so each inner array is one row of Width values.
        /// </summary>
        protected double[][] m_arrData;

        public emDataType DataType { get; set; } = emDataType.None;
        public emDataType ShowType { get; set; } = emDataType.None;
        /// <summary>
        /// Builds a new array on each call, so a caller that changes the result leaves the stored
        /// list unchanged.
        /// </summary>
        public string[] FileList { get { return m_arrFileName.ToArray(); } }
        /// <summary>
        /// Indexes the first entry directly, so it throws when no file has been recorded.
        /// </summary>
        public string FileName { get { return m_arrFileName[0]; } }
        public string ErrMsg { get; protected set; } = "";
        public string ErrTrace { get; protected set; } = "";
        public int Width { get; set; }
        public int Height { get; set; }
        public ulong Size { get; set; }
        public double DataMax { get; protected set; }
        public double DataMin { get; protected set; }
        public long Offset { get; set; }
        public int DataByte { get; set; }
        /// <summary>
        /// The setter copies value row by row into fresh rows of Width values, so later changes to
        /// the caller's arrays do not reach this image. value needs at least Height rows of at
        /// least Width entries, or the row index or Array.Copy throws.
        /// </summary>
        public double[][] arrData
        {
            get { return m_arrData; }
            set
            {
                m_arrData = new double[this.Height][];
                for (int ii = 0; ii < Height; ii++)
                {
                    m_arrData[ii] = new double[this.Width];
                    Array.Copy((double[])value[ii], (double[])m_arrData[ii], Width);
                }
            }
        }
        public bool isNullDataArr()
        {
            bool bRet = false;
            if (this.m_arrData == null)
            {
                bRet = true;
            }
            return bRet;
        }
        public int FileCount { get { return m_arrFileName.Count; } }

        public clsImgData()
        { }
        ~clsImgData()
        { }

        public void Dispose()
        {
            this.m_arrData = null;
        }
        /// <summary>
        /// Makes a deep copy of the file list and the pixel rows. Height and Width bound the copy,
        /// so m_arrData must already hold that many rows and columns.
        /// </summary>
        public clsImgData Clone()
        {
            clsImgData retObj = new clsImgData();
            retObj.m_arrFileName = new List<string>(this.m_arrFileName.ToArray());
            retObj.Width = Width;
            retObj.Height = Height;
            retObj.Size = Size;
            retObj.DataMax = DataMax;
            retObj.DataMin = DataMin;
            retObj.ErrMsg = ErrMsg;
            retObj.ErrTrace = ErrTrace;
            retObj.Offset = Offset;
            retObj.DataByte = DataByte;
            retObj.m_arrData = new double[this.Height][];
            for (int ii = 0; ii < Height; ii++)
            {
                retObj.m_arrData[ii] = new double[this.Width];
                Array.Copy((double[])this.m_arrData[ii], (double[])retObj.m_arrData[ii], Width);
            }
            return retObj;
        }

        public void InitData()
        {
            // With a zero or negative side, the current grid is left as it is.
            if (this.Width > 0 && this.Height > 0)
            {
                this.m_arrData = new double[this.Height][];
                for (int ii = 0; ii < this.Height; ii++)
                {
                    this.m_arrData[ii] = new double[this.Width];
                    for (int ij = 0; ij < this.Width; ij++)
                    {
                        this.m_arrData[ii][ij] = 0;
                    }
                }
            }
        }

        public double getImgData(int x, int y)
        {
            // Coordinates outside the grid read as 0 instead of throwing.
            double dRet = 0;
            if (x >= 0 && x < this.Width &&
                y >= 0 && y < this.Height)
            {
                dRet = this.m_arrData[y][x];
            }
            return dRet;
        }
        public void setImgData(int x, int y, double value)
        {
            // Writes outside the grid are dropped without error.
            if (x >= 0 && x < this.Width &&
                y >= 0 && y < this.Height)
            {
                this.m_arrData[y][x] = value;
            }
        }
        /// <summary>
        /// Allocates a zeroed grid but leaves Width and Height untouched. Callers such as
        /// SumImgData set those afterwards so that the accessors accept the new area.
        /// </summary>
        public void createDataArr(int width, int height)
        {
            this.m_arrData = new double[height][];
            for (int ii = 0; ii < height; ii++)
            {
                this.m_arrData[ii] = new double[width];
            }
        }
        public void setFiles(string[] arrFiles)
        {
            m_arrFileName.Clear();
            // The list is replaced by a copy of arrFiles.
            m_arrFileName = new List<string>(arrFiles);
        }
        public void addFile(string sFile)
        {
            m_arrFileName.Add(sFile);
        }
        public void clearFile()
        {
            m_arrFileName.Clear();
        }

        protected byte[] readAllByte(string sFile)
        {
            byte[] retArr = null;
            System.Diagnostics.Stopwatch oSw = new System.Diagnostics.Stopwatch();
            oSw.Start();

            string sErrMsg = "";

            // A failed read returns null rather than throwing, so callers must handle a null
            // buffer.
            if (!clsCommonUtil.GetFileContentsToByte(sFile, ref retArr, ref sErrMsg))
            {
                retArr = null;
            }

            oSw.Stop();
            string sLog = string.Format(@"File.FileStream.Read: {0}ms", oSw.ElapsedMilliseconds);

            oSw = null;

            return retArr;
        }

        /// <summary>
        /// Subtracts the dark image's mean at this pixel, which is its summed value divided by its
        /// file count, then divides by dFactor. Example: a dark sum of 30 over 3 files gives 10, so
        /// a value of 110 with dFactor 2 becomes (110 - 10) / 2 = 50. Without a dark image, only
        /// the division is applied.
        /// </summary>
        private void ParallelSetImgData(clsImgData cDark, int x, int y, double dFactor)
        {
            double dData = 0;
            if (cDark != null)
            {
                dData = cDark.getImgData(x, y);
                dData /= (double)cDark.FileCount;
            }

            double dTarget = this.getImgData(x, y);

            dTarget = (dTarget - dData) / dFactor;

            this.setImgData(x, y, dTarget);
        }

        /// <summary>
        /// Any exception inside a row is swallowed, so the rest of that row is skipped and the
        /// caller goes on with the next row.
        /// </summary>
        private void setParallelImgData(clsImgData cDark, int iIdxY, double dFactor)
        {
            int ij = 0;

            try
            {
                for (ij = 0; ij < this.Width; ij++)
                {
                    ParallelSetImgData(cDark, ij, iIdxY, dFactor);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Corrects every row in order. Row errors are swallowed in setParallelImgData, so false
        /// comes only from failures outside the per-row work. DataMax and DataMin are not
        /// recomputed here.
        /// </summary>
        public bool adjustStdData(clsImgData cDark, double dFactor)
        {
            bool bRet = false;

            this.ErrMsg = "";
            this.ErrTrace = "";

            int ii = 0;
            System.Diagnostics.Stopwatch oSw = new System.Diagnostics.Stopwatch();

            try
            {
                oSw.Start();
                for (ii = 0; ii < this.Height; ii++)
                {
                    int idy = ii;

                    this.setParallelImgData(cDark, idy, dFactor);
                }
                oSw.Stop();

                clsThreadInfoUtil.GetThreadInfo();
                oSw = null;

                bRet = true;
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
            }
            return bRet;
        }

        /// <summary>
        /// DataMax is the largest value in the grid, taken as the maximum of the per-row maxima.
        /// DataMin is the smallest strictly positive value: a row with no positive value
        /// contributes 0, which the final filter drops. Example: rows [0, 3, -1] and [5, 0, 2] give
        /// row maxima 3 and 5, so DataMax is 5. Their positive row minima are 3 and 2, so DataMin
        /// is 2.
        /// </summary>
        public bool setDataMaxMin()
        {
            bool bRet = false;
            try
            {
                int ii = 0;
                double[] arrMax = new double[this.Height];

                arrMax = new double[this.Height];

                for (ii = 0; ii < this.Height; ii++)
                {
                    var listTemp = this.m_arrData[ii];
                    arrMax[ii] = (double)listTemp.Cast<double>().Max();
                }
                this.DataMax = arrMax.Cast<double>().Max();


                arrMax = new double[this.Height];

                for (ii = 0; ii < this.Height; ii++)
                {
                    double dMin = 0;
                    if (this.m_arrData[ii].Cast<double>().Where(n => n > 0).Count() > 0)
                    {
                        dMin = this.m_arrData[ii].Cast<double>().Where(n => n > 0).Min();
                    }
                    arrMax[ii] = dMin;
                }
                // If no pixel is positive, the filtered sequence is empty and Min throws, so the
                // method returns false with ErrMsg set. A zero Height fails the same way at the
                // Max above.
                this.DataMin = arrMax.Cast<double>().Where(n => n > 0).Min();

                bRet = true;
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Adds cAdd pixel by pixel over this image's size, after appending cAdd's file names. cAdd
        /// must be at least as large, or the indexer throws and false is returned with ErrMsg set,
        /// possibly after part of the grid was already summed.
        /// </summary>
        public bool addImgData(clsImgData cAdd)
        {
            bool bRet = false;

            try
            {
                m_arrFileName.AddRange(cAdd.m_arrFileName);

                for (int ii = 0; ii < this.Height; ii++)
                {
                    for (int ij = 0; ij < this.Width; ij++)
                    {
                        this.m_arrData[ii][ij] += cAdd.m_arrData[ii][ij];
                    }
                }

                bRet = this.setDataMaxMin();
            }
            catch (Exception e)
            {
                this.ErrMsg = e.Message;
                this.ErrTrace = e.StackTrace;
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Adds cAve and halves every pixel, which gives the mean of two images. Repeated calls
        /// weight earlier images less: averaging a, then b, then c gives ((a + b) / 2 + c) / 2.
        /// </summary>
        public bool aveImgData(clsImgData cAve)
        {
            bool bRet = false;

            if (this.addImgData(cAve))
            {
                try
                {
                    for (int ii = 0; ii < this.Height; ii++)
                    {
                        for (int ij = 0; ij < this.Width; ij++)
                        {
                            this.m_arrData[ii][ij] = this.m_arrData[ii][ij] / 2.0;
                        }
                    }

                    bRet = setDataMaxMin();
                }
                catch (Exception e)
                {
                    this.ErrMsg = e.Message;
                    this.ErrTrace = e.StackTrace;
                    bRet = false;
                }
            }
            return bRet;
        }
    }
}
