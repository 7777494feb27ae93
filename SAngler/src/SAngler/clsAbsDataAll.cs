/*
 * Computes absolute-intensity difference profiles for a water or glassy-carbon calibration.
 * SubtractAbs subtracts the cell profile from the water profile, and SubtractAbsGc subtracts the
 * air profile from the standard. Both derive each transmittance from category averages through
 * GetTransmittance, then share Subtract, which pairs points by index, scales intensity and sigma
 * by transmittance, and writes OutputFile and Range. CategoryData must be assigned before
 * subtracting or fetching results, because the dark, cell and air data come from it. Failures in
 * Subtract return false and leave the reason in ErrMsg.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 絶対強度化（水 / グラッシーカーボン）1 回分のデータ：カテゴリ（Dark/Air/Cell と Water/GC）、
    /// 読み込んだ dat ファイル、差分結果（OutputFile と プロット用の Range）。
    /// </summary>
    public class clsAbsDataAll
    {
        /// <summary>
        /// Cleared at the start of every Subtract call and set when it fails, so it only describes
        /// the latest subtraction.
        /// </summary>
        private string m_sErrMsg = "";
        private emAbsBaseType m_emBaseType;
        /// <summary>結果ファイルから読んだカテゴリ平均（I1/I0, I0, I1）</summary>
        private Dictionary<emFileCategory, stCategoryOutputResult> m_dicAverage = new Dictionary<emFileCategory, stCategoryOutputResult>();

        #region プロパティ
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }
        /// <summary>基準（Water / GlassyCarbon）</summary>
        public emAbsBaseType BaseType
        {
            get { return m_emBaseType; }
        }
        /// <summary>Dark/Air/Cell カテゴリ（他タブと共有）</summary>
        public clsCategoryDataAll CategoryData { get; set; }
        /// <summary>Water カテゴリ</summary>
        public clsCategoryDataInfo CategoryWater { get; set; } = new clsCategoryDataInfo(emFileCategory.Water);
        /// <summary>GC カテゴリ</summary>
        public clsCategoryDataInfo CategoryGc { get; set; } = new clsCategoryDataInfo(emFileCategory.Gc);
        public clsDatFile AirFile { get; set; } = new clsDatFile();
        public clsDatFile CellFile { get; set; } = new clsDatFile();
        public clsDatFile WaterFile { get; set; } = new clsDatFile();
        /// <summary>標準試料（GC）</summary>
        public clsDatFile StdFile { get; set; } = new clsDatFile();
        /// <summary>差分結果</summary>
        public clsDatFile OutputFile { get; set; } = new clsDatFile();
        /// <summary>差分結果のプロット点</summary>
        public clsRangePlotData Range { get; set; } = new clsRangePlotData(0);
        public string Date { get; set; } = "";
        public double Distance { get; set; }
        public double Wavelength { get; set; }
        public emOutputType OutputType { get; set; }
        #endregion

        public clsAbsDataAll(emAbsBaseType emBase)
        {
            m_emBaseType = emBase;
        }

        public void SetBaseType(emAbsBaseType emBase)
        {
            m_emBaseType = emBase;
        }

        /// <summary>
        /// 結果ファイルのカテゴリ平均を保持する（-1 は値なし）
        /// </summary>
        public void SetAverage(emFileCategory emCat, double dAverage, double dI0, double dI1)
        {
            stCategoryOutputResult st;
            // Merges into any existing entry instead of replacing it, so values from earlier calls
            // survive.
            if (!m_dicAverage.TryGetValue(emCat, out st))
            {
                st = new stCategoryOutputResult(emCat);
            }
            // -1 means "leave unchanged". Example: SetAverage(Water, 2.0, -1, 5.0) on a new entry
            // sets dAverage to 2.0 and dI1Average to 5.0, and leaves dI0Average as the constructor
            // set it.
            if (dAverage != -1) { st.dAverage = dAverage; }
            if (dI0 != -1) { st.dI0Average = dI0; }
            if (dI1 != -1) { st.dI1Average = dI1; }
            // Writing the entry back stores the updated value under the category.
            m_dicAverage[emCat] = st;
        }

        /// <summary>
        /// 出力用のカテゴリ結果。Water と GC はこのクラスのカテゴリから、他は CategoryData から求める。
        /// </summary>
        public stCategoryOutputResult GetOutputCategoryResult(emFileCategory emCat, int iCol0Index, int iCol1Index)
        {
            // Water and Gc are passed as this object's own category info; any other category is
            // looked up by its enum inside CategoryData.
            switch (emCat)
            {
                case emFileCategory.Water:
                    return CategoryData.GetOutputCategoryResult(CategoryWater, iCol0Index, iCol1Index);
                case emFileCategory.Gc:
                    return CategoryData.GetOutputCategoryResult(CategoryGc, iCol0Index, iCol1Index);
                default:
                    return CategoryData.GetOutputCategoryResult(emCat, iCol0Index, iCol1Index);
            }
        }

        /// <summary>
        /// 水の差分: I = I_water / T_water - I_cell / T_cell、
        /// SE = [ (SE_water / T_water)^2 + (SE_cell / T_cell)^2 ]^(1/2)。
        /// 透過率 T はカテゴリの暗補正後 (I1 - dark1) / (I0 - dark0) を Air の同じ比 dAirRatio で割ったもの。
        /// </summary>
        /// <param name="emNorm">規格化列</param>
        /// <param name="iCol0Index">I0 カウンタ列</param>
        /// <param name="iCol1Index">I1 カウンタ列</param>
        /// <param name="dAirRatio">Air の暗補正後 I1/I0</param>
        public bool SubtractAbs(emAbsNormColumn emNorm, int iCol0Index, int iCol1Index, double dAirRatio)
        {
            // Both transmittances use the same I0 and I1 columns and the same air ratio, so only
            // the sample and cell category averages differ.
            double dTWater = GetTransmittance(CategoryWater, iCol0Index, iCol1Index, dAirRatio);
            double dTCell = GetTransmittance(CategoryData.CellData, iCol0Index, iCol1Index, dAirRatio);
            return Subtract(WaterFile, dTWater, CellFile, dTCell);
        }

        /// <summary>
        /// GC の差分: I = I_std / T_std - I_air / T_air（誤差は水と同じく二乗和）。
        /// </summary>
        public bool SubtractAbsGc(emAbsNormColumn emNorm, int iCol0Index, int iCol1Index, double dAirRatio)
        {
            double dTStd = GetTransmittance(CategoryGc, iCol0Index, iCol1Index, dAirRatio);
            // The air category is divided by the air ratio, so with matching averages its
            // transmittance comes out as 1.
            double dTAir = GetTransmittance(CategoryData.AirData, iCol0Index, iCol1Index, dAirRatio);
            return Subtract(StdFile, dTStd, AirFile, dTAir);
        }

        /// <summary>
        /// カテゴリの透過率。画像が無いカテゴリ、およびカテゴリと Air の比がともに 0 のときは 1。
        /// </summary>
        private double GetTransmittance(clsCategoryDataInfo cCat, int iCol0Index, int iCol1Index, double dAirRatio)
        {
            // A missing or empty category gets transmittance 1, which leaves that profile
            // unscaled.
            if (cCat == null || cCat.FileCount == 0)
            {
                return 1.0;
            }
            // Dark-corrected I1/I0 for this category. Example: a ratio of 0.3 with an air ratio of
            // 0.6 gives T = 0.5.
            double dRatio = cCat.GetAverageCh(CategoryData.DarkData, iCol0Index, iCol1Index);
            // Returning 1 here avoids 0/0 when both ratios are zero; all other values are divided
            // directly.
            if (dRatio == 0.0 && dAirRatio == 0.0)
            {
                return 1.0;
            }
            return dRatio / dAirRatio;
        }

        /// <summary>
        /// I = I_a / T_a - I_b / T_b を点ごとに計算し、OutputFile と Range に格納する
        /// </summary>
        private bool Subtract(clsDatFile cFileA, double dTA, clsDatFile cFileB, double dTB)
        {
            bool bRet = true;
            m_sErrMsg = "";
            try
            {
                clsDatDataParam[] arrA = cFileA.Data;
                clsDatDataParam[] arrB = cFileB.Data;
                // Both profiles are paired point by point, so they must have the same length.
                if (arrA.Length != arrB.Length)
                {
                    m_sErrMsg = "The number of data is different.";
                    return false;
                }

                List<clsDatDataParam> arrOut = new List<clsDatDataParam>();
                // The point array is resized by replacing Range, so the file name is carried over
                // to the new object.
                string sFileName = Range.FileName;
                Range = new clsRangePlotData(arrA.Length);
                Range.FileName = sFileName;

                for (int i = 0; i < arrA.Length; ++i)
                {
                    // Worked example: A intensity 10 with T_a 0.5 gives 20, B intensity 6 with T_b
                    // 0.75 gives 8, so dY is 12.
                    double dA = arrA[i].Col2 / dTA;
                    double dB = arrB[i].Col2 / dTB;
                    double dSigmaA = arrA[i].Col3 / dTA;
                    double dSigmaB = arrB[i].Col3 / dTB;

                    stPlotParam st = new stPlotParam();
                    // The q value comes from profile A only; B's first column is never compared
                    // against it.
                    st.dX = arrA[i].Col1;
                    st.dXsq = Math.Pow(st.dX, 2);
                    st.dY = dA - dB;
                    // The sigmas are combined in quadrature. Example: 3 and 4 give 5.
                    st.dSigmaY = Math.Sqrt(Math.Pow(dSigmaA, 2) + Math.Pow(dSigmaB, 2));
                    // The log is taken only for positive differences.
                    st.dYlog = (st.dY > 0) ? Math.Log10(st.dY) : double.NaN;
                    Range.m_stDataArr[i] = st;

                    clsDatDataParam cOut = new clsDatDataParam();
                    cOut.Col1 = st.dX;
                    cOut.Col2 = st.dY;
                    cOut.Col3 = st.dSigmaY;
                    arrOut.Add(cOut);
                }
                // OutputFile changes only after every point is computed, but Range has already
                // been replaced, so after an exception the two can differ.
                OutputFile.Data = null;
                OutputFile.Data = arrOut.ToArray();
            }
            catch (Exception e)
            {
                // Any exception during pairing is turned into a false return with its message
                // kept.
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }
    }
}
