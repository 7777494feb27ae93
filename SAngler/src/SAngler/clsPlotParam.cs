/*
 * Holds one dat file as drawn on a graph: header text, conversion inputs (sample, cell,
 * background, factor, PSV), image files, data points, counter channel values and per-category
 * averages. Files and Datas return new arrays copied from private lists, so the lists are changed
 * only through the Add and Set methods. The four min/max ranges are computed only by SetMaxMin
 * (which Clone also calls), not when points are added, so SetMaxMin must run after the data
 * changes. Clone gives a copy with its own lists, points, average table and category data.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// グラフに表示する dat ファイル1件分のヘッダ情報とデータ
    /// </summary>
    public class clsPlotParam : ICloneable
    {
        /// <summary>dat ファイル名</summary>
        public string FileName { get; set; } = "";
        /// <summary>表示有無</summary>
        public bool PlotFlg { get; set; }
        /// <summary>データの種類</summary>
        public emPlotType PlotType { get; set; } = emPlotType.None;
        /// <summary>差分の種類</summary>
        public emSubtractType SubType { get; set; } = emSubtractType.None;
        /// <summary>処理単位</summary>
        public emProcessUnit ProcessUnit { get; set; } = emProcessUnit.None;
        /// <summary>線の色（カラーテーブルの番号）</summary>
        public int Color { get; set; }

        /// <summary>一列目</summary>
        public string Col1st { get; set; } = "";
        /// <summary>二列目</summary>
        public string Col2nd { get; set; } = "";
        /// <summary>中心x</summary>
        public string CenterX { get; set; } = "";
        /// <summary>中心y</summary>
        public string CenterY { get; set; } = "";
        /// <summary>波長</summary>
        public string Wavelength { get; set; } = "";
        /// <summary>距離</summary>
        public string Distance { get; set; } = "";
        /// <summary>横</summary>
        public string Horizontal { get; set; } = "";
        /// <summary>縦</summary>
        public string Vertical { get; set; } = "";
        /// <summary>日付</summary>
        public string Date { get; set; } = "";
        /// <summary>測定施設名</summary>
        public string FacilityName { get; set; } = "";
        /// <summary>I0 の列名</summary>
        public string I0Name { get; set; } = "";
        /// <summary>I1 の列名</summary>
        public string I1Name { get; set; } = "";

        /// <summary>試料ファイル</summary>
        public string SampleFile { get; set; } = "";
        /// <summary>試料濃度</summary>
        public double SampleConc { get; set; } = double.NaN;
        /// <summary>試料の倍率</summary>
        public double SampleMulti { get; set; } = double.NaN;
        /// <summary>セルファイル</summary>
        public string CellFile { get; set; } = "";
        /// <summary>セルの倍率</summary>
        public double CellMulti { get; set; } = double.NaN;
        /// <summary>バックグラウンドファイル</summary>
        public string BackgroundFile { get; set; } = "";
        /// <summary>バックグラウンドの倍率</summary>
        public double BackgroundMulti { get; set; } = double.NaN;
        /// <summary>換算係数</summary>
        public double ConversionFactor { get; set; } = double.NaN;
        /// <summary>換算係数の種類</summary>
        public emAbsBaseType ConversionFactorType { get; set; }
        /// <summary>PSV を使うか</summary>
        public bool PsvFlg { get; set; }
        /// <summary>PSV</summary>
        public double Psv { get; set; } = double.NaN;
        /// <summary>Φ</summary>
        public double Phi { get; set; } = double.NaN;

        /// <summary>区分データ（InitCategory で作る）</summary>
        public clsCategoryDataAll CategoryData { get; set; }

        /// <summary>画像ファイル</summary>
        private List<string> m_arrFiles = new List<string>();
        /// <summary>画像ファイル</summary>
        public string[] Files { get { return m_arrFiles.ToArray(); } }

        /// <summary>データ</summary>
        private List<clsPlotData> m_arrDatas = new List<clsPlotData>();
        /// <summary>データ</summary>
        public clsPlotData[] Datas { get { return m_arrDatas.ToArray(); } }

        /// <summary>カウンターのチャンネル値（試料）</summary>
        private clsCounterCh m_cCh;
        /// <summary>カウンターのチャンネル値（Dark）</summary>
        private clsCounterCh m_cDarkCh;
        /// <summary>区分ごとの平均値</summary>
        private Dictionary<emFileCategory, stCategoryOutputResult> m_dicAverage = new Dictionary<emFileCategory, stCategoryOutputResult>();

        /// <summary>最大最小</summary>
        public clsDblRange MaxMinX { get; private set; } = new clsDblRange(double.NaN, double.NaN);
        /// <summary>最大最小</summary>
        public clsDblRange MaxMinY { get; private set; } = new clsDblRange(double.NaN, double.NaN);
        /// <summary>Log時最大最小</summary>
        public clsDblRange LogMaxMinX { get; private set; } = new clsDblRange(double.NaN, double.NaN);
        /// <summary>Log時最大最小</summary>
        public clsDblRange LogMaxMinY { get; private set; } = new clsDblRange(double.NaN, double.NaN);

        /// <summary>画像ファイルの追加</summary>
        public void AddFiles(string sFile)
        {
            // No duplicate check is made, so the same image file can be listed more than once.
            m_arrFiles.Add(sFile);
        }

        /// <summary>画像ファイルの設定（置き換え）</summary>
        public void SetAllFile(string[] arrFile)
        {
            // The array is copied into a new list, so later writes to the caller's array do not
            // reach this object. A null array makes the List constructor throw
            // ArgumentNullException.
            m_arrFiles = new List<string>(arrFile);
        }

        /// <summary>データの追加</summary>
        public void AddDatas(clsPlotData cData)
        {
            // The ranges are not refreshed here; call SetMaxMin once all points have been added.
            m_arrDatas.Add(cData);
        }

        /// <summary>データの設定（置き換え）</summary>
        public void SetAllDatas(clsPlotData[] arrData)
        {
            // Only the list is new; the clsPlotData objects themselves are shared with the
            // caller's array.
            m_arrDatas = new List<clsPlotData>(arrData);
        }

        /// <summary>区分データの作成</summary>
        public void InitCategory()
        {
            // CategoryData stays null until this runs, and each call replaces any previous
            // category data with an empty one.
            CategoryData = new clsCategoryDataAll();
        }

        /// <summary>
        /// 区分の平均値の設定
        /// </summary>
        /// <param name="emCat">区分</param>
        /// <param name="dAverage">平均（透過率）、ないときは -1</param>
        /// <param name="dI0Average">I0 の平均、ないときは -1</param>
        /// <param name="dI1Average">I1 の平均、ないときは -1</param>
        public void SetAverage(emFileCategory emCat, double dAverage, double dI0Average, double dI1Average)
        {
            // Assigning through the indexer overwrites an existing entry for the same category,
            // where Add would throw. Per the parameter notes, -1 marks a missing average.
            m_dicAverage[emCat] = new stCategoryOutputResult(emCat, "", null, dAverage, dI0Average, dI1Average);
        }

        /// <summary>
        /// カウンターのチャンネル値の設定
        /// </summary>
        /// <param name="bDark">Dark の値か</param>
        /// <param name="cCh">チャンネル値</param>
        public void SetChCount(bool bDark, clsCounterCh cCh)
        {
            // Only the reference is kept. Clone's MemberwiseClone copies these references, so a
            // clone shares both channel objects with the original.
            if (bDark) m_cDarkCh = cCh;
            else m_cCh = cCh;
        }

        /// <summary>
        /// データから最大最小を求める（数値でない点は除く）
        /// </summary>
        public void SetMaxMin()
        {
            // Each axis is scanned separately, so the minimum X and minimum Y may come from
            // different points.
            MaxMinX = GetRange(d => d.Col1);
            MaxMinY = GetRange(d => d.Col2);
            LogMaxMinX = GetRange(d => d.LogCol1);
            LogMaxMinY = GetRange(d => d.LogCol2);
        }

        private clsDblRange GetRange(Func<clsPlotData, double> fnVal)
        {
            // Both bounds start at NaN so the first finite value sets them. If the data is empty
            // or has no finite values, the range stays (NaN, NaN).
            double dMin = double.NaN;
            double dMax = double.NaN;
            foreach (clsPlotData d in m_arrDatas)
            {
                double v = fnVal(d);
                // Infinite values are skipped as well as NaN, for example a log of zero. Example:
                // Col1 values 2, NaN, -1 and 5 give min -1 and max 5. LogCol1 defaults to NaN, so
                // points whose log was never set are left out of the log range.
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                if (double.IsNaN(dMin) || v < dMin) dMin = v;
                if (double.IsNaN(dMax) || v > dMax) dMax = v;
            }
            return new clsDblRange(dMin, dMax);
        }

        /// <summary>
        /// クローン（データ点も複製する）
        /// </summary>
        public clsPlotParam Clone()
        {
            // MemberwiseClone copies references, so the lists, the average dictionary and the
            // category data are rebuilt below. The counter channel objects are still shared.
            clsPlotParam ret = (clsPlotParam)MemberwiseClone();
            ret.m_arrFiles = new List<string>(m_arrFiles);
            // Each point is cloned, so editing a point in the copy leaves the original unchanged.
            ret.m_arrDatas = m_arrDatas.ConvertAll(d => d.Clone());
            ret.m_dicAverage = new Dictionary<emFileCategory, stCategoryOutputResult>(m_dicAverage);
            ret.CategoryData = CategoryData == null ? null : CategoryData.Clone();
            // The ranges are recomputed from the copied points, so they match the copy's data even
            // if the original's ranges were out of date.
            ret.SetMaxMin();
            return ret;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
