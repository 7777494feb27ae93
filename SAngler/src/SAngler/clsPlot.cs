/*
 * Holds the description of one plot: display strings for the two columns, centre, wavelength,
 * distance and the two axes, plus a list of plot parameter sets and combined linear and log X/Y
 * ranges. The combined ranges are derived state: AddParam and RemoveParam recompute them through
 * SetMaxMin, while ClearParam and Clear reset them to NaN. Code that changes a parameter's PlotFlg
 * or ranges in place must call SetMaxMin itself. Text fields start as "---", and Clone gives a
 * plot with a separate parameter list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Implements ICloneable by forwarding to the typed Clone method.
    /// </summary>
    public class clsPlot : ICloneable
    {
        /// <summary>共通文字列</summary>
        private const string DEF_STR = "---";

        /// <summary>一列目</summary>
        public string Col1st { get; set; }
        /// <summary>二列目</summary>
        public string Col2nd { get; set; }
        /// <summary>中心x</summary>
        public string CenterX { get; set; }
        /// <summary>中心y</summary>
        public string CenterY { get; set; }
        /// <summary>波長</summary>
        public string Wavelength { get; set; }
        /// <summary>距離</summary>
        public string Distance { get; set; }
        /// <summary>横</summary>
        public string Horizontal { get; set; }
        /// <summary>縦</summary>
        public string Vertical { get; set; }

        /// <summary>最大最小</summary>
        private clsDblRange m_cMaxMinX = new clsDblRange(double.NaN, double.NaN);
        /// <summary>最大最小</summary>
        public clsDblRange MaxMinX
        {
            // SetMaxMin and InitMaxMin replace the range objects rather than editing them, so a
            // caller holding an old range does not see later changes.
            get { return m_cMaxMinX; }
        }
        /// <summary>最大最小</summary>
        private clsDblRange m_cMaxMinY = new clsDblRange(double.NaN, double.NaN);
        /// <summary>最大最小</summary>
        public clsDblRange MaxMinY
        {
            get { return m_cMaxMinY; }
        }
        /// <summary>Log時最大最小</summary>
        private clsDblRange m_cLogMaxMinX = new clsDblRange(double.NaN, double.NaN);
        /// <summary>Log時最大最小</summary>
        public clsDblRange LogMaxMinX
        {
            get { return m_cLogMaxMinX; }
        }
        /// <summary>Log時最大最小</summary>
        private clsDblRange m_cLogMaxMinY = new clsDblRange(double.NaN, double.NaN);
        /// <summary>Log時最大最小</summary>
        public clsDblRange LogMaxMinY
        {
            get { return m_cLogMaxMinY; }
        }
        /// <summary>Param値</summary>
        private List<clsPlotParam> m_arrParam = null;
        /// <summary>Param値</summary>
        public clsPlotParam[] Params
        {
            // Returns a new array on each call; adding to or removing from it does not change the
            // plot.
            get { return m_arrParam.ToArray(); }
        }

        /// <summary>
        /// プロットパラメータの生成
        /// </summary>
        public clsPlot()
        {
            // The list is created before any other setup so that Params and SetMaxMin never meet a
            // null list.
            m_arrParam = new List<clsPlotParam>();
            Init();

            InitMaxMin();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsPlot()
        {
            m_arrParam = null;
            GC.Collect();
        }

        /// <summary>
        /// プロットパラメータの追加
        /// </summary>
        /// <param name="cParam">プロットパラメータ</param>
        public void AddParam(clsPlotParam cParam)
        {
            // Each addition recomputes all four combined ranges from every parameter, not only
            // from the new one.
            m_arrParam.Add(cParam);
            this.SetMaxMin();
        }

        /// <summary>
        /// プロットパラメータの削除
        /// </summary>
        /// <param name="iIndex">削除対象のインデックス</param>
        public void RemoveParam(int iIndex)
        {
            // An index outside the list makes RemoveAt throw ArgumentOutOfRangeException before
            // the ranges are recomputed.
            m_arrParam.RemoveAt(iIndex);
            this.SetMaxMin();
        }

        /// <summary>
        /// プロットパラメータの初期化
        /// </summary>
        public void ClearParam()
        {
            // An empty list means no ranges, so they are reset straight to NaN.
            m_arrParam.Clear();
            InitMaxMin();
        }

        /// <summary>
        /// クローン
        /// </summary>
        /// <returns></returns>
        public clsPlot Clone()
        {
            // The new plot's constructor already sets defaults; the text fields are then copied
            // over them.
            clsPlot retParam = new clsPlot();
            retParam.Col1st = this.Col1st;
            retParam.Col2nd = this.Col2nd;
            retParam.CenterX = this.CenterX;
            retParam.CenterY = this.CenterY;
            retParam.Wavelength = this.Wavelength;
            retParam.Distance = this.Distance;
            retParam.Horizontal = this.Horizontal;
            retParam.Vertical = this.Vertical;
            retParam.InitMaxMin();

            if (m_arrParam != null)
            {
                // The clone gets its own list holding the same elements, so adding or removing
                // parameters on one plot does not affect the other; its ranges are then recomputed
                // from that list.
                retParam.m_arrParam = new List<clsPlotParam>(this.m_arrParam);
                retParam.SetMaxMin();
            }
            return retParam;
        }

        /// <summary>
        /// クローン
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            return Clone();
        }
        /// <summary>
        /// プロットパラメータの削除
        /// </summary>
        public void Clear()
        {
            // Unlike Init, Clear also resets the ranges and empties the parameter list.
            this.Col1st = DEF_STR;
            this.Col2nd = DEF_STR;
            this.CenterX = DEF_STR;
            this.CenterY = DEF_STR;
            this.Wavelength = DEF_STR;
            this.Distance = DEF_STR;
            this.Horizontal = DEF_STR;
            this.Vertical = DEF_STR;

            InitMaxMin();

            //Param
            m_arrParam.Clear();
        }

        /// <summary>
        /// プロットパラメータのチェック
        /// </summary>
        /// <param name="col1">一列目</param>
        /// <returns></returns>
        public bool CheckPlotParam(string col1)
        {
            bool bRet = true;

            // Uses an exact, case-sensitive string comparison with Col1st, which is "---" until
            // set; col1 must not be null.
            if (!col1.Equals(this.Col1st))
                bRet = false;

            return bRet;
        }

        /// <summary>
        /// プロットパラメータの初期化
        /// </summary>
        private void Init()
        {
            this.Col1st = DEF_STR;
            this.Col2nd = DEF_STR;
            this.CenterX = DEF_STR;
            this.CenterY = DEF_STR;
            this.Wavelength = DEF_STR;
            this.Distance = DEF_STR;
            this.Horizontal = DEF_STR;
            this.Vertical = DEF_STR;
        }

        /// <summary>
        /// 最大最小の初期化
        /// </summary>
        private void InitMaxMin()
        {
            // NaN at both ends stands for "no range" in every one of the four combined ranges.
            m_cMaxMinX = new clsDblRange(double.NaN, double.NaN);
            m_cMaxMinY = new clsDblRange(double.NaN, double.NaN);
            m_cLogMaxMinX = new clsDblRange(double.NaN, double.NaN);
            m_cLogMaxMinY = new clsDblRange(double.NaN, double.NaN);
        }

        /// <summary>
        /// 最大最小の設定
        /// </summary>
        public void SetMaxMin()
        {
            // The starting values are extremes, so the first plotted parameter's bounds replace
            // them.
            double dMaxX = double.MinValue;
            double dMinX = double.MaxValue;
            double dMaxY = double.MinValue;
            double dMinY = double.MaxValue;
            double dMaxXLog = double.MinValue;
            double dMinXLog = double.MaxValue;
            double dMaxYLog = double.MinValue;
            double dMinYLog = double.MaxValue;

            // The ranges are reset first, so any axis whose final bounds fail the checks below
            // stays NaN.
            InitMaxMin();

            // For example, two plotted parameters with X ranges 1..5 and 2..8 give a combined X
            // range of 1..8. A third parameter with PlotFlg false is ignored whatever its range.
            for (int ii = 0; ii < m_arrParam.Count; ii++)
            {
                // Only parameters marked for plotting count. A NaN bound never replaces a running
                // value, because every comparison with NaN is false.
                if (m_arrParam[ii].PlotFlg)
                {
                    //X
                    if (dMaxX < m_arrParam[ii].MaxMinX.Max)
                    {
                        dMaxX = m_arrParam[ii].MaxMinX.Max;
                    }
                    if (dMinX > m_arrParam[ii].MaxMinX.Min)
                    {
                        dMinX = m_arrParam[ii].MaxMinX.Min;
                    }
                    //Y
                    if (dMaxY < m_arrParam[ii].MaxMinY.Max)
                    {
                        dMaxY = m_arrParam[ii].MaxMinY.Max;
                    }
                    if (dMinY > m_arrParam[ii].MaxMinY.Min)
                    {
                        dMinY = m_arrParam[ii].MaxMinY.Min;
                    }
                    if (dMaxXLog < m_arrParam[ii].LogMaxMinX.Max)
                    {
                        dMaxXLog = m_arrParam[ii].LogMaxMinX.Max;
                    }
                    if (dMinXLog > m_arrParam[ii].LogMaxMinX.Min)
                    {
                        dMinXLog = m_arrParam[ii].LogMaxMinX.Min;
                    }
                    if (dMaxYLog < m_arrParam[ii].LogMaxMinY.Max)
                    {
                        dMaxYLog = m_arrParam[ii].LogMaxMinY.Max;
                    }
                    if (dMinYLog > m_arrParam[ii].LogMaxMinY.Min)
                    {
                        dMinYLog = m_arrParam[ii].LogMaxMinY.Min;
                    }
                }
            }
            //極限値チェック
            if (clsCommonUtil.checkDoubleValueMaxMin(dMinX, true)) dMinX = double.NaN;
            // Each bound goes through checkDoubleValueMaxMin, with true for minima and false for
            // maxima, and is set to NaN when that check returns true.
            if (clsCommonUtil.checkDoubleValueMaxMin(dMaxX, false)) dMaxX = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMinY, true)) dMinY = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMaxY, false)) dMaxY = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMinXLog, true)) dMinXLog = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMaxXLog, false)) dMaxXLog = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMinYLog, true)) dMinYLog = double.NaN;
            if (clsCommonUtil.checkDoubleValueMaxMin(dMaxYLog, false)) dMaxYLog = double.NaN;

            // A combined range is replaced only when both its ends pass checkDoubleValueEnable;
            // otherwise it keeps the NaN range set by InitMaxMin.
            if (clsCommonUtil.checkDoubleValueEnable(dMinX) && clsCommonUtil.checkDoubleValueEnable(dMaxX))
                m_cMaxMinX = new clsDblRange(dMinX, dMaxX);
            if (clsCommonUtil.checkDoubleValueEnable(dMinY) && clsCommonUtil.checkDoubleValueEnable(dMaxY))
                m_cMaxMinY = new clsDblRange(dMinY, dMaxY);
            if (clsCommonUtil.checkDoubleValueEnable(dMinXLog) && clsCommonUtil.checkDoubleValueEnable(dMaxXLog))
                m_cLogMaxMinX = new clsDblRange(dMinXLog, dMaxXLog);
            if (clsCommonUtil.checkDoubleValueEnable(dMinYLog) && clsCommonUtil.checkDoubleValueEnable(dMaxYLog))
                m_cLogMaxMinY = new clsDblRange(dMinYLog, dMaxYLog);
        }
    }
}
