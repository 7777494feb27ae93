/*
 * Sums a list of detector image files of one format into a single image, optionally normalizing
 * each file by a factor taken from matching sample records before adding it. SetParam must run
 * first, because it stores the file list and the normalization settings that SumFile reads.
 * SumFile either loops over the files itself, loading each into a reused reader and adding it into
 * an accumulator, or splits the list into chunks, sums each chunk on a child instance in parallel,
 * and merges the chunk results. Per-file problems are gathered as stErrItem entries, while
 * exception text goes to ErrMsg and ErrTrace. clsMaskData is a separate, cloneable holder for a
 * jagged integer grid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Holds a grid as an array of rows, indexed [row][column]; the width and height fields size
    /// the rows here and in Clone.
    /// </summary>
    public class clsMaskData : ICloneable
    {
        /// <summary>
        /// The outer length equals the height given at construction, and CopyMaskData only accepts
        /// a source with that same number of rows.
        /// </summary>
        public int[][] m_arrMaskData;
        
        private int m_iWidth;
        private int m_iHeight;

        /// <summary>
        /// 配列を生成するクラス。サイズがなければ配列を作らない。
        /// </summary>
        /// <param name="iWidth">横幅</param>
        /// <param name="iHeight">高さ</param>
        /// <param name="arrData">初期化用配列</param>
        public clsMaskData(int iWidth = default, int iHeight = default, int[][] arrData = default)
        {
            // Zero sizes, the defaults, give an empty outer array with no rows; Clone relies on
            // this form and sizes the new instance itself afterwards.
            this.m_iWidth = iWidth;
            this.m_iHeight = iHeight;
            m_arrMaskData = new int[iHeight][];
            for (int i = 0, loopTo = iHeight - 1; i <= loopTo; i++)
                m_arrMaskData[i] = new int[iWidth];
            // The source is copied only if its row count equals iHeight; otherwise CopyMaskData
            // returns false, that result is ignored here, and the rows stay zero-filled.
            if (arrData is object)
            {
                CopyMaskData(arrData);
            }
        }

        /// <summary>
        /// Deep copy: the new instance gets freshly allocated rows, and CopyMaskData then replaces
        /// each with a copy of this instance's row, so later changes to either grid do not reach
        /// the other.
        /// </summary>
        public clsMaskData Clone()
        {
            var cNew = new clsMaskData();
            cNew.m_iWidth = m_iWidth;
            cNew.m_iHeight = m_iHeight;
            cNew.m_arrMaskData = new int[m_iHeight][];
            for (int i = 0, loopTo = m_iHeight - 1; i <= loopTo; i++)
                cNew.m_arrMaskData[i] = new int[m_iWidth];
            cNew.CopyMaskData(m_arrMaskData);
            return cNew;
        }

        /// <summary>
        /// Explicit ICloneable member that returns the typed Clone result as object.
        /// </summary>
        object ICloneable.Clone() { return Clone(); }
        /// <summary>
        /// 配列を複写するメソッド。
        /// </summary>
        /// <param name="arrData">複写する2次元配列。</param>
        /// <returns></returns>
        public bool CopyMaskData(int[][] arrData)
        {
            bool ret = false;
            // Only the outer lengths are compared; each row is reallocated at the source row's
            // length and m_iWidth keeps its old value. For example, a 2-row grid of width 3 copied
            // from two rows of length 5 ends up with rows of length 5.
            if (m_arrMaskData.Length == arrData.Length)
            {
                for (int y = 0, loopTo = arrData.Length - 1; y <= loopTo; y++)
                {
                    m_arrMaskData[y] = new int[arrData[y].Length];
                    Array.Copy(arrData[y], m_arrMaskData[y], arrData[y].Length);
                }

                ret = true;
            }

            return ret;
        }

    }

    /// <summary>
    /// Configured by the constructor and SetParam, run through SumImageFile or SumFile; results are
    /// read from SumImageData and ErrItems.
    /// </summary>
    public class clsImageObject
    {
        #region Enum
        /// <summary>
        /// Formats SumFile can read; Stl and Osc share one reader, and None, given for any other
        /// extension, leaves SumFile without a reader.
        /// </summary>
        public enum emImageExtension
        {
            None,
            Tif,
            Cbf,
            Stl,
            Osc
        }
        /// <summary>
        /// Selects how GetNormalizeFactor derives each file's factor; None yields 1.0.
        /// </summary>
        public enum emNormalizeMode
        {
            None,
            DarkCount,
            DarkFactor,
            Factor
        }
        #endregion

        #region Property
        /// <summary>
        /// Text and stack trace of the last failure caught in SumFile or SetSumImageData, or copied
        /// from the image object that reported it; a successful run does not reset them.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";
        /// <summary>
        /// Number of chunks the file list is split into when SumMax is 0; it is also passed on to
        /// each child instance.
        /// </summary>
        public int ProcessorMax { get; private set; }
        /// <summary>
        /// Null until SetParam runs, so Files, SumFile and GetSplitArrFile need SetParam called
        /// first.
        /// </summary>
        private List<string> _arrFile;
        public string[] Files
        {
            get
            {
                return _arrFile.ToArray();
            }
        }

        public string UnitName { get; private set; } = "";
        private List<stMainOrder> _EigerItems;
        public stMainOrder[] EigerItems
        {
            get
            {
                return _EigerItems.ToArray();
            }
        }

        public bool Normalize { get; private set; }
        /// <summary>
        /// Set by SetParam, then overwritten for each file by the sequential loop in SumFile with
        /// GetNormalizeFactor's result, so after a run it holds the last file's factor.
        /// </summary>
        public double NormalizeFactor { get; private set; }
        public double Multiplier { get; private set; }
        public double SampleThickness { get; private set; }
        public bool SubDark { get; private set; }
        public bool UseDarkCount { get; private set; }
        public double DarkFactor { get; private set; }
        /// <summary>
        /// Channel column handed to ChAve.GetCh when DarkCount or DarkFactor mode reads a sample's
        /// channel averages.
        /// </summary>
        public int ColIndex { get; private set; } = -1;
        /// <summary>
        /// Replaced by the constructor argument. Above 1 it is both the chunk count and the
        /// parallelism limit, 0 means ProcessorMax chunks with no limit, and 1 or below keeps
        /// SumFile sequential.
        /// </summary>
        public int SumMax { get; private set; } = -1;
        /// <summary>
        /// Cast to clsImgData and passed to adjustStdData together with each file's factor when
        /// Normalize is set.
        /// </summary>
        public object DarkData { get; private set; }
        public emNormalizeMode NormalizeMode { get; private set; }
        private List<object> _arrImageData;
        public object[] ImageDatas
        {
            get
            {
                return _arrImageData.ToArray();
            }
        }

        public object SumImageData { get; private set; }
        /// <summary>
        /// One slot per chunk; SumParallelFile writes only its own index, so parallel workers never
        /// share a slot.
        /// </summary>
        private object[] _arrTempSum;
        private List<stErrItem> _arrErrItems = new List<stErrItem>();
        public stErrItem[] ErrItems
        {
            get
            {
                return _arrErrItems.ToArray();
            }
        }

        /// <summary>
        /// Guards _arrErrItems, which parallel chunk workers append to concurrently.
        /// </summary>
        private object _syncLock = new object();
        #endregion

        #region Method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iSumMax">引数の値と処理プロセサ数で総数計算する。0: プロセス全部で可能。n: n数</param>
        /// <param name="iProcessorMax"></param>
        public clsImageObject(int iSumMax, int iProcessorMax)
        {
            SumMax = iSumMax;
            ProcessorMax = iProcessorMax;
        }

        /// <summary>
        /// Finalizer that empties and drops the lists; _arrErrItems has no null check because its
        /// field initializer always creates it.
        /// </summary>
        ~clsImageObject()
        {
            if (_arrFile is object)
            {
                _arrFile.Clear();
                _arrFile = null;
            }
            if (_EigerItems is object)
            {
                _EigerItems.Clear();
                _EigerItems = null;
            }
            if (_arrImageData is object)
            {
                _arrImageData.Clear();
                _arrImageData = null;
            }

            _syncLock = null;
            _arrErrItems.Clear();
            _arrErrItems = null;
        }

        /// <summary>
        /// sFile only selects the format through its extension; the files summed are those stored
        /// by SetParam. Error items from an earlier run are cleared first.
        /// </summary>
        public bool SumImageFile(string sFile, clsCategoryDataInfo[] arrSample)
        {
            var emExt = GetImageExtension(sFile);
            _arrErrItems.Clear();
            return SumFile(emExt, arrSample);
        }

        public bool AverageImageFile(string sFile, clsCategoryDataInfo[] arrSample)
        {
            bool ret = false;
            var emExt = GetImageExtension(sFile);
            return ret;
        }

        /// <summary>
        /// 配列のデータをスレッド数で分割する。
        /// </summary>
        /// <param name="arrFile">スレッド分割するファイル群。</param>
        /// <param name="iStart">スレッド開始Index</param>
        /// <param name="iLength">スレッドで利用するファイル数</param>
        /// <returns>スレッド用ファイル群</returns>
        public string[] GetFile(string[] arrFile, int iStart, int iLength)
        {
            var arrTemp = new List<string>();
            for (int i = iStart, loopTo = iStart + iLength - 1; i <= loopTo; i++)
            {
                if (i >= arrFile.Length)
                    break;
                arrTemp.Add(arrFile[i]);
            }

            return arrTemp.ToArray();
        }

        /// <summary>
        /// 総和プロセッサ数毎に振り分けた配列を作る。
        /// </summary>
        /// <returns>プロセッサ数分の配列</returns>
        private List<string[]> GetSplitArrFile()
        {
            var list = new List<string[]>() {  };
            // Nothing is split unless there are more files than SumMax, and an empty list is
            // returned otherwise; SumFile calls this only in the split case. The list always has
            // exactly as many chunks as iSplitLength.
            if (_arrFile.Count > SumMax)
            {
                int iSplitLength = SumMax;
                if (SumMax == 0)
                    iSplitLength = ProcessorMax;
                // Chunk size is the file count divided by the chunk count, raised by one when
                // there is a remainder. Example: 10 files in 4 chunks give 10 / 4 = 2 with
                // remainder 2, so the size is 3.
                int iSt = _arrFile.Count / iSplitLength;
                int iMod = _arrFile.Count % iSplitLength;
                int iLen = iSt;
                if (iMod > 0)
                    iSt += 1;
                for (int i = 0, loopTo = iSplitLength - 1; i <= loopTo; i++)
                {
                    iLen = iSt;
                    // The chunk that reaches the end is cut to what remains, so 10 files in 4
                    // chunks give 3, 3, 3 and 1. Chunks that start past the end get a negative
                    // length and come back empty, so 5 files in 4 chunks give 2, 2, 1 and 0.
                    if (_arrFile.Count <= i * iSt + iLen)
                        iLen = _arrFile.Count - i * iSt;
                    var arrTemp = GetFile(_arrFile.ToArray(), i * iSt, iLen);
                    list.Add(arrTemp);
                }
            }

            return list;
        }

        /// <summary>
        /// 引数を初期化する。
        /// </summary>
        /// <param name="arrFile">表示されるファイル名</param>
        /// <param name="sUnitName">ユニット名</param>
        /// <param name="bNormalize">正規化するか</param>
        /// <param name="emMode">正規化係数の算出モード</param>
        /// <param name="dNormalizeFactor">正規化係数</param>
        /// <param name="iColIndex"> チャンネル番号にアクセスする対象ファイルのカラム。-1以下でチャンネルにアクセスする。0～でアクセスする</param>
        /// <param name="dSampleThickness"></param>
        /// <param name="dMultiplier"></param>
        /// <param name="bSubDark"></param>
        /// <param name="bUseDarkCount"></param>
        /// <param name="dDarkFactor">bUseDarkCount == Falseの場合、この変数に入っている値が利用されます。noise(DarkFactor) = factor(Normalize) * dDarkFactor</param>
        /// <param name="cDark">bUseDarkCount == Trueの場合、Listに入っているCTN、Dark補正を使って、dDarkFactorを算出します。</param>
        public void SetParam(string[] arrFile
                            , string sUnitName
                            , bool bNormalize
                            , emNormalizeMode emMode
                            , double dNormalizeFactor
                            , int iColIndex
                            , double dSampleThickness
                            , double dMultiplier
                            , bool bSubDark
                            , bool bUseDarkCount
                            , double dDarkFactor
                            , object cDark)
        {
            // The list is copied, so later changes to the caller's array do not affect the run.
            // SumFile reads every value stored here, and SumParallelFile passes them all to each
            // child.
            _arrFile = new List<string>(arrFile);
            UnitName = sUnitName;
            Normalize = bNormalize;
            NormalizeMode = emMode;
            NormalizeFactor = dNormalizeFactor;
            ColIndex = iColIndex;
            SampleThickness = dSampleThickness;
            Multiplier = dMultiplier;
            SubDark = bSubDark;
            UseDarkCount = bUseDarkCount;
            DarkFactor = dDarkFactor;
            DarkData = cDark;            
        }

        /// <summary>
        /// 強制的に指定する正規化モードを再セットする
        /// </summary>
        /// <param name="emMode"></param>
        /// <param name="dDarkFactor"></param>
        /// <param name="dFactor"></param>
        private void SetNormalizeMode(emNormalizeMode emMode, double dDarkFactor, double dFactor)
        {
            NormalizeMode = emMode;
            DarkFactor = dDarkFactor;
            NormalizeFactor = dFactor;
        }

        /// <summary>
        /// Finds the sample whose unit name or file list matches this file's name without
        /// extension. DarkCount gives Multiplier × SampleThickness × the channel's dark-subtracted
        /// average, DarkFactor subtracts the DarkFactor property from the channel average instead,
        /// Factor returns dFactor, and None returns 1.0.
        /// </summary>
        public double GetNormalizeFactor(string sFile, clsCategoryDataInfo[] arrSample, double dFactor)
        {
            string sUnit = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(sFile);
            // cSample is null when no sample matches this file's unit, and the DarkCount and
            // DarkFactor modes then return the default factor.
            var cSample = GetCategorySampleToUnit(arrSample, sUnit);
            double dNfactor = 1.0;
            double dSubFactor = 0.0;
            // With an empty sample array every mode, Factor included, yields 1.0.
            if (arrSample.Length == 0)
                return dNfactor;
            if (cSample is null && NormalizeMode != emNormalizeMode.Factor)
                return dNfactor;
            switch (NormalizeMode)
            {
                case emNormalizeMode.DarkCount:
                    {
                        dSubFactor = cSample.ChAve.GetCh(ColIndex).dChSubDark;
                        dNfactor = Multiplier * SampleThickness * dSubFactor;
                        break;
                    }
                case emNormalizeMode.DarkFactor:
                    {
                        // Example: a channel average of 110, DarkFactor 10, Multiplier 2 and
                        // SampleThickness 0.5 give 2 × 0.5 × 100 = 100. An average below
                        // DarkFactor gives a negative factor, which SumFile records as
                        // DenominatorNegative.
                        dSubFactor = cSample.ChAve.GetCh(ColIndex).dCh - DarkFactor;
                        dNfactor = Multiplier * SampleThickness * dSubFactor;
                        break;
                    }

                case emNormalizeMode.Factor:
                    {
                        // SumFile passes its current NormalizeFactor here, so in Factor mode the
                        // value from SetParam is kept for every file.
                        dNfactor = dFactor;
                        break;
                    }
            }

            return dNfactor;
        }

        /// <summary>
        /// Tempの総和ファイルバッファを用意する。
        /// </summary>
        /// <param name="iLength">バッファサイズ</param>
        public void SetTempSumInit(int iLength)
        {
            // Called with the chunk count before the parallel loop, so each chunk has a slot.
            _arrTempSum = new object[iLength];
        }

        /// <summary>
        /// 並列化された各プロセッサ用の総和ファイル読み込み処理
        /// </summary>
        /// <param name="iIndex">プロセッサ番号</param>
        /// <param name="arrFile">対象ファイル</param>
        private void SumParallelFile(int iIndex, emImageExtension emExt, string[] arrFile, clsCategoryDataInfo[] arrSample)
        {
            try
            {
                // The child gets SumMax 1, which sends its SumFile down the sequential path, so a
                // chunk is not split again.
                var cTemp = new clsImageObject(1, ProcessorMax);
                cTemp.SetParam(arrFile
                                    , UnitName
                                    , Normalize
                                    , NormalizeMode
                                    , NormalizeFactor
                                    , ColIndex
                                    , SampleThickness
                                    , Multiplier
                                    , SubDark
                                    , UseDarkCount
                                    , DarkFactor
                                    , DarkData);
                bool bSum = cTemp.SumFile(emExt, arrSample);
                // Several chunks can finish at once, so appending to the shared error list is done
                // under the lock.
                lock (_syncLock)
                    _arrErrItems.AddRange(cTemp.ErrItems);
                // A successful chunk stores its sum; a failed one stores a plain object, which the
                // merge in SumFile cannot cast to clsImgData from slot 1 on, so the merge throws
                // and SumFile returns false. If an exception escapes here, the slot stays null.
                if (bSum)
                {
                    _arrTempSum[iIndex] = cTemp.SumImageData;
                }
                else
                {
                    _arrTempSum[iIndex] = new object();
                }

                cTemp = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ファイル総和（平均）を行う処理。
        /// </summary>
        /// <param name="emExt">画像ファイルの種類</param>
        /// <returns></returns>
        public bool TotalFile(emImageExtension emExt, clsCategoryDataInfo[] arrSample)
        {
            bool ret = false;
            SumImageData = null;
            return ret;
        }

        /// <summary>
        /// Sets the result directly, bypassing SumFile; a null cData is stored as is.
        /// </summary>
        public bool SetSumImageData(clsImgData cData)
        {
            bool bRet = true;
            SumImageData = null;
            try
            {
                SumImageData = cData;
                bRet = true;
            }
            catch (Exception ex)
            {
                SumImageData = null;
                bRet = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bRet;
        }

        /// <summary>
        /// Sums every file in _arrFile into one image of the format emExt, stores it in
        /// SumImageData and returns true when a sum was produced. On any early return SumImageData
        /// stays null; exceptions are caught and their text is kept in ErrMsg and ErrTrace.
        /// </summary>
        public bool SumFile(emImageExtension emExt, clsCategoryDataInfo[] arrSample)
        {
            var bRet = false;
            object cTemp = null;
            object cSum = null;
            SumImageData = null;
            try
            {
                // cTemp is reused to load each file and cSum accumulates them. With None both stay
                // null, so the sequential path loads no file and ends with false.
                switch (emExt)
                {
                    case emImageExtension.Tif:
                        {
                            cTemp = new clsPilatusTif();
                            cSum = new clsPilatusTif();
                            break;
                        }

                    case emImageExtension.Cbf:
                        {
                            cTemp = new clsPilatusCbf();
                            cSum = new clsPilatusCbf();
                            break;
                        }

                    case emImageExtension.Stl:
                    case emImageExtension.Osc:
                        {
                            cTemp = new clsRaxisImg();
                            cSum = new clsRaxisImg();
                            break;
                        }
                }

                // The list is split only when SumMax is 0 or above 1 and there are more files than
                // SumMax. For example, SumMax 4 with 4 files runs sequentially, while 5 files are
                // split into four chunks.
                bool bParallelExe = false;
                if (SumMax > 1 | SumMax == 0)
                {
                    if (_arrFile.Count > SumMax)
                        bParallelExe = true;
                }
                else
                {
                    bParallelExe = false;
                }

                if (bParallelExe)
                {
                    var arrSplit = GetSplitArrFile();
                    SetTempSumInit(arrSplit.Count);
                    var po = new ParallelOptions();
                    {
                        if (SumMax > 1)
                        {
                            po.MaxDegreeOfParallelism = SumMax;
                        }
                        else if (SumMax == 0)
                        {
                            // -1 removes the limit on how many chunks run at once.
                            po.MaxDegreeOfParallelism = -1;
                        }
                    }

                    Parallel.For(0, arrSplit.Count, po, i =>
                    {
                        clsThreadInfoUtil.GetStrThreadInfo(clsThreadInfoUtil.GetThreadInfo());
                        var iCheck = i;
                        SumParallelFile(iCheck, emExt, arrSplit[iCheck], arrSample);
                    }
    );
                    // Slot 0 becomes the accumulator, replacing the instance created above, and
                    // the later chunks are added into it; a chunk whose arrData is null is
                    // skipped.
                    cSum = _arrTempSum[0];
                    for (int j = 1, loopTo = _arrTempSum.Length - 1; j <= loopTo; j++)
                    {
                        var cTempSum = (clsImgData)_arrTempSum[j];
                        if (cTempSum.arrData is object)
                        {
                            ((clsImgData)cSum).addImgData(cTempSum);
                        }
                    }
                }
                else
                {
                    var sw = new Stopwatch();
                    sw.Start();
                    for (int i = 0, loopTo1 = _arrFile.Count - 1; i <= loopTo1; i++)
                    {
                        // The factor is recomputed for each file from that file's sample. A
                        // negative factor is only recorded, and the file is still normalized and
                        // added.
                        NormalizeFactor = GetNormalizeFactor(_arrFile[i], arrSample, NormalizeFactor);
                        if (NormalizeFactor < 0.0)
                        {
                            var cErr = new stErrItem(emInformationMode.DenominatorNegative, _arrFile[i]);
                            lock (_syncLock)
                                _arrErrItems.Add(cErr);
                        }

                        // A zero factor fails the sum when Normalize is set; otherwise the file is
                        // still summed.
                        if (NormalizeFactor == 0.0 && Normalize)
                        {
                            return bRet;
                        }

                        SetNormalizeMode(NormalizeMode, DarkFactor, NormalizeFactor);
                        string sUnit = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(_arrFile[i]);
                        // When Normalize is set, a file with no matching sample ends the sum with
                        // false, even in Factor mode, where GetNormalizeFactor did not need one.
                        var cSample = GetCategorySampleToUnit(arrSample.ToArray(), sUnit);
                        switch (emExt)
                        {
                            case emImageExtension.Tif:
                                {
                                    // A file that cannot be loaded ends the sum with false and
                                    // leaves ErrMsg as it was.
                                    if (!((clsPilatusTif)cTemp).SetImageFile(_arrFile[i]))
                                    {
                                        return bRet;
                                    }

                                    if (Normalize)
                                    {
                                        if (cSample is null)
                                        {
                                            return bRet;
                                        }

                                        if (NormalizeFactor == 0.0)
                                        {
                                            return bRet;
                                        }

                                        // Normalization is applied to the loaded image before it
                                        // is added, using DarkData and this file's factor.
                                        if (!((clsImgData)cTemp).adjustStdData((clsImgData)DarkData, NormalizeFactor))
                                        {
                                            ErrMsg = ((clsImgData)cTemp).ErrMsg;
                                            ErrTrace = ((clsImgData)cTemp).ErrTrace;
                                            return bRet;
                                        }
                                    }

                                    // Adds this file into cSum, which keeps the running total
                                    // across loop iterations.
                                    if (!((clsPilatusTif)cSum).SumImgData(((clsPilatusTif)cTemp)))
                                    {
                                        ErrMsg = ((clsImgData)cSum).ErrMsg;
                                        ErrTrace = ((clsImgData)cSum).ErrTrace;
                                        return bRet;
                                    }

                                    break;
                                }

                            // Same steps as the Tif case with the Cbf reader: load, normalize if
                            // requested, then add.
                            case emImageExtension.Cbf:
                                {
                                    if (!((clsPilatusCbf)cTemp).SetImageFile(_arrFile[i]))
                                    {
                                        return bRet;
                                    }

                                    if (Normalize)
                                    {
                                        if (cSample is null)
                                        {
                                            return bRet;
                                        }

                                        if (NormalizeFactor == 0.0)
                                        {
                                            return bRet;
                                        }

                                        if (!((clsImgData)cTemp).adjustStdData((clsImgData)DarkData, NormalizeFactor))
                                        {
                                            ErrMsg = ((clsImgData)cTemp).ErrMsg;
                                            ErrTrace = ((clsImgData)cTemp).ErrTrace;
                                            return bRet;
                                        }
                                    }

                                    if (!((clsPilatusCbf)cSum).SumImgData(((clsPilatusCbf)cTemp)))
                                    {
                                        ErrMsg = ((clsImgData)cSum).ErrMsg;
                                        ErrTrace = ((clsImgData)cSum).ErrTrace;
                                        return bRet;
                                    }

                                    break;
                                }

                            // Stl and Osc share the Raxis reader and go through the same load,
                            // normalize and add steps.
                            case emImageExtension.Stl:
                            case emImageExtension.Osc:
                                {
                                    if (!((clsRaxisImg)cTemp).SetImageFile(_arrFile[i]))
                                    {
                                        return bRet;
                                    }

                                    if (Normalize)
                                    {
                                        if (cSample is null)
                                        {
                                            return bRet;
                                        }

                                        if (NormalizeFactor == 0.0)
                                        {
                                            return bRet;
                                        }

                                        if (!((clsImgData)cTemp).adjustStdData((clsImgData)DarkData, NormalizeFactor))
                                        {
                                            ErrMsg = ((clsImgData)cTemp).ErrMsg;
                                            ErrTrace = ((clsImgData)cTemp).ErrTrace;
                                            return bRet;
                                        }
                                    }

                                    if (!((clsRaxisImg)cSum).SumImgData(((clsRaxisImg)cTemp)))
                                    {
                                        ErrMsg = ((clsImgData)cSum).ErrMsg;
                                        ErrTrace = ((clsImgData)cSum).ErrTrace;
                                        return bRet;
                                    }

                                    break;
                                }
                        }
                    }

                    sw.Stop();
                    clsThreadInfoUtil.GetThreadInfo();
                }

                // Reached once every file has been processed. A non-null accumulator counts as
                // success, so in the sequential path an empty file list also returns true with the
                // newly created accumulator.
                SumImageData = cSum;
                bRet = cSum is object;
            }
            catch (Exception ex)
            {
                bRet = false;
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }

            return bRet;
        }

        /// <summary>
        /// Returns the sample found by indexOfSampleToUnit, or null when none matches.
        /// </summary>
        private clsCategoryDataInfo GetCategorySampleToUnit(clsCategoryDataInfo[] arrSample, string sUnit)
        {
            clsCategoryDataInfo cRet = null;
            int iPoint = indexOfSampleToUnit(arrSample, sUnit);
            if (iPoint >= 0)
                cRet = arrSample[iPoint];
            return cRet;
        }

        /// <summary>
        /// 現在のユニット名、または、 CTNファイル名(Lst:ユニットリスト用)が
        /// アングラー試料と一致（合致）しているかどうか調べる。
        /// </summary>
        /// <param name="sUnit">ユニット名、または、 CTNファイル名</param>
        /// <returns>ユニット情報のIndex (-1:一致なし)</returns>
        private int indexOfSampleToUnit(clsCategoryDataInfo[] arrSample, string sUnit)
        {
            // Compares exactly and case-sensitively against each sample's UnitName, and also
            // against its first FileCount entries of Files with the extension removed; a null
            // arrSample gives -1.
            int iRet = -1;
            if (arrSample is object)
            {
                for (int i = 0, loopTo = arrSample.Length - 1; i <= loopTo; i++)
                {
                    if (sUnit.Equals(arrSample[i].UnitName))
                    {
                        iRet = i;
                        break;
                    }
                    else
                    {
                        for (int j = 0, loopTo1 = arrSample[i].FileCount - 1; j <= loopTo1; j++)
                        {
                            if (sUnit.Equals(clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(arrSample[i].Files[j])))
                            {
                                iRet = i;
                                break;
                            }
                        }
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// Matching is case-sensitive on the returned extension; anything else gives None, and
        /// SumFile then fails.
        /// </summary>
        private emImageExtension GetImageExtension(string sFile)
        {
            var extm = emImageExtension.None;
            switch (clsImgAggrPrj.clsCommonUtil.getFileExtension(sFile))
            {
                case ".tif":
                    {
                        extm = emImageExtension.Tif;
                        break;
                    }

                case ".cbf":
                    {
                        extm = emImageExtension.Cbf;
                        break;
                    }

                case ".stl":
                    {
                        extm = emImageExtension.Stl;
                        break;
                    }

                case ".osc":
                    {
                        extm = emImageExtension.Osc;
                        break;
                    }
            }

            return extm;
        }

        #endregion
    }

    /// <summary>
    /// Pairs a problem kind with the file it came from. SumFile adds DenominatorNegative entries
    /// for negative factors and, in parallel runs, collects the children's entries.
    /// </summary>
    public struct stErrItem
    {
        public emInformationMode ErrType;
        public string File;
        public stErrItem(emInformationMode emType, string sFile)
        {
            ErrType = emType;
            File = sFile;
        }
    }
}
