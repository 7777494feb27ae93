/*
 * Shows a subtracted absolute-intensity result and derives a conversion factor (CF) from it. Data
 * arrives through SetData, either from the caller or from a .dat file dropped on the result group.
 * SetData picks the Q range, SetValue averages the points inside it, and
 * SetConversionFactorToFactor combines that average with the factor box into a CF that goes
 * through uclCf to ChangeValueConversionFactor and DrawPlot. Init must run once first, because it
 * creates the chart area and both series that DrawPlot reads by position; SetNistData and
 * SetDivideSig take effect only on the next recomputation. The Set button writes range, value,
 * factor and CF to the output file, then hands the CF to the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 絶対強度化の結果表示と変換係数（CF）の算出。
    /// 水: Value = Q 範囲の I の平均、CF = Value / Factor（Factor は水の散乱強度 [cm^-1]）。
    /// GC: Value = Q 範囲の I / I(NIST) の平均、CF = Value * Factor。
    /// 差分結果 I / CF を基準（水は Factor の直線、GC は NIST データ）と重ねて描く。
    /// </summary>
    public partial class uclAbsPlt : UserControl
    {
        //***************************************************************
        // 定数定義
        //***************************************************************
        //共通
        private const int MINE_WIDTH = 635;                                                 // コントロールサイズ（標準）：幅
        private const int MINE_HEIGHT = 660;                                                // コントロールサイズ（標準）：高さ
        /// <summary>
        /// Starting value of the factor box for water; for glassy carbon the box starts at 1 and
        /// multiplies instead of dividing.
        /// </summary>
        private const double PLOT_FACTOR = 0.0165;                                          // プロットファクター（水）

        /// <summary>
        /// Used both for formatting the Value text and as the digit count passed to uclCf.Init.
        /// </summary>
        private const int DIGIT_NUM = 7;                                                    //計算ファイルへ吐き出す際の小数点桁数
        /// <summary>
        /// Shown in the file, date and Value fields before data is loaded, and in the Value field
        /// when the average is NaN.
        /// </summary>
        private const string DEF_STR = "---";                                               // DEF値

        //***************************************************************
        // ローカル変数
        //***************************************************************
        private fmMain FORM_MAIN;                                                           // ParentForm(フォームオブジェクト)
        /// <summary>
        /// Null until SetData runs; both value-changed handlers check it so events raised during
        /// Init do nothing.
        /// </summary>
        private clsAbsDataAll CLS_ABS;                                                      // 絶対強度化データ
        /// <summary>
        /// Read only for glassy carbon; when null, GetValue returns NaN and no CF is set.
        /// </summary>
        private clsStandardNistData m_cNist;                                                // NIST GC データ
        private emAbsBaseType m_emBaseType;                                                 // 水 / GC
        private bool m_bDebug;                                                              // デバッグフラグ
        private bool m_bDivideSig;                                                          // 平均を 1/SE^2 で重み付け
        /// <summary>
        /// Both start as NaN. m_dConversionFactor changes only when a newly computed CF is
        /// accepted, so the plot and the saved file may still use the previous CF.
        /// </summary>
        private double m_dValue = double.NaN;                                               // Value
        private double m_dConversionFactor = double.NaN;                                    // CF

        public uclAbsPlt()
        {
            InitializeComponent();
        }

        /// ****************************************************************
        /// <summary>
        /// コントロール初期化
        /// </summary>
        public void Init(fmMain frm, bool bDebug, emAbsBaseType emBase)
        {
            m_bDebug = bDebug;
            FORM_MAIN = frm;
            m_emBaseType = emBase;

            // Width & Height
            this.Width = MINE_WIDTH;
            this.Height = MINE_HEIGHT;

            // 画面表示項目初期化
            lblResultFile.Text = DEF_STR;
            lblResultDate.Text = DEF_STR;
            txtIntercept.Text = DEF_STR;

            // Raised so any Q value from the data can be assigned; the minimum is left at the
            // control's default of zero.
            ntbRngMin.Maximum = Decimal.MaxValue;
            ntbRngMax.Maximum = Decimal.MaxValue;

            ntbPltFactor.Maximum = Decimal.MaxValue;
            ntbPltFactor.Minimum = 0;
            ntbPltFactor.DecimalPlaces = 5;
            // A decimal of 1 with scale 2, i.e. 0.01 per arrow step.
            ntbPltFactor.Increment = new decimal(1, 0, 0, false, 2);
            // label3 shows the operator applied between Value and the factor: glassy carbon
            // multiplies, water divides.
            if (m_emBaseType.Equals(emAbsBaseType.GlassyCarbon))
            {
                label3.Text = "*";
                ntbPltFactor.Value = 1M;
            }
            else
            {
                label3.Text = "/";
                ntbPltFactor.Value = (decimal)PLOT_FACTOR;
            }

            uclCf.Init(DIGIT_NUM, this, m_bDebug);

            // Series are added by position here, and DrawPlot relies on Series[0] being the blue
            // data and Series[1] the red reference.
            chtAbs.ChartAreas.Add(new ChartArea("Abs"));
            chtAbs.Series.Add(new Series("Data") { ChartArea = "Abs", ChartType = SeriesChartType.Line, Color = Color.Blue });
            chtAbs.Series.Add(new Series("Ref") { ChartArea = "Abs", ChartType = SeriesChartType.Line, Color = Color.Red });
            chtAbs.ChartAreas[0].AxisX.Title = "q";
            chtAbs.ChartAreas[0].AxisY.Title = "I / CF";
            // The glassy-carbon curve falls by decades, so it is drawn on log-log axes.
            chtAbs.ChartAreas[0].AxisX.IsLogarithmic = m_emBaseType.Equals(emAbsBaseType.GlassyCarbon);
            chtAbs.ChartAreas[0].AxisY.IsLogarithmic = m_emBaseType.Equals(emAbsBaseType.GlassyCarbon);

            grpResult.AllowDrop = true;

            // Tabキーの動きを制御
            setCtrlTabIndex();

            // These stay disabled until SetData or a dropped file has shown a result.
            EnableResult(false);
        }

        /// ****************************************************************
        /// <summary>
        /// Tab移動調整
        /// </summary>
        private void setCtrlTabIndex()
        {
            // Two numbering sequences: chart and group among this control's children, then the
            // inputs restart at 0 inside grpResult, so Tab goes Q min, Q max, factor, CF, Set.
            int iTabIndex = 0;
            chtAbs.TabIndex = iTabIndex++;
            grpResult.TabIndex = iTabIndex++;

            iTabIndex = 0;
            ntbRngMin.TabIndex = iTabIndex++;
            ntbRngMax.TabIndex = iTabIndex++;
            ntbPltFactor.TabIndex = iTabIndex++;
            uclCf.TabIndex = iTabIndex++;
            btnSetAverage.TabIndex = iTabIndex++;
        }

        /// <summary>
        /// Only the editable inputs are toggled; labels and the read-only Value box keep their
        /// state.
        /// </summary>
        private void EnableResult(bool bEnable)
        {
            ntbRngMin.Enabled = bEnable;
            ntbRngMax.Enabled = bEnable;
            ntbPltFactor.Enabled = bEnable;
            uclCf.Enabled = bEnable;
            btnSetAverage.Enabled = bEnable;
        }

        /// <summary>
        /// 平均を 1/SE^2 で重み付けするか（システム設定 AbsDivideSig）
        /// </summary>
        public void SetDivideSig(bool bDivideSig)
        {
            // Read on the next GetValue call; setting it does not recompute by itself.
            m_bDivideSig = bDivideSig;
        }

        /// <summary>
        /// NIST GC データ（GC の基準）
        /// </summary>
        public void SetNistData(clsStandardNistData cNist)
        {
            // Used by SetData to clip the range, by GetValue to divide, and by DrawPlot as the
            // reference curve; setting it does not redraw.
            m_cNist = cNist;
        }

        /// <summary>
        /// 差分結果を表示し、全 Q 範囲（GC は NIST データと重なる範囲）で CF を求める
        /// </summary>
        public void SetData(clsAbsDataAll cAbs)
        {
            // Stored first so the range handler fired below sees non-null data.
            CLS_ABS = cAbs;

            // 画面に表示
            lblResultFile.Text = CLS_ABS.OutputFile.FileName;
            lblResultDate.Text = CLS_ABS.Date;

            stPlotParam[] arrData = CLS_ABS.Range.m_stDataArr;
            // With no points, the labels are updated but the inputs, Value and plot keep their
            // previous state.
            if (arrData == null || arrData.Length == 0)
            {
                return;
            }
            // Takes the first and last points as the ends of the range, so the points are expected
            // in ascending X.
            double dMin = arrData[0].dX;
            double dMax = arrData[arrData.Length - 1].dX;
            if (m_emBaseType.Equals(emAbsBaseType.GlassyCarbon) && m_cNist != null && m_cNist.arrData.Length > 0)
            {
                stPlotParam[] arrNist = m_cNist.arrData;
                // Example: data spanning 0.01 to 0.5 and NIST data spanning 0.02 to 0.3 give a
                // range of 0.02 to 0.3, so every averaged point lies inside the reference data.
                dMin = Math.Max(dMin, arrNist[0].dX);
                dMax = Math.Min(dMax, arrNist[arrNist.Length - 1].dX);
            }

            // The handler recomputes once, after both ends are set.
            ntbRngMin.ValueChanged -= ntbRng_ValueChanged;
            // Rounded to five places to match DecimalPlaces; for example a first point at
            // 0.0123456 gives a minimum of 0.01235, which then leaves that point out of the
            // average.
            ntbRngMin.Value = (decimal)Math.Round(dMin, 5, MidpointRounding.AwayFromZero);
            ntbRngMin.ValueChanged += ntbRng_ValueChanged;
            ntbRngMax.Value = (decimal)Math.Round(dMax, 5, MidpointRounding.AwayFromZero);
            // Called explicitly because setting the maximum raises no event when its value is
            // unchanged.
            SetValue();

            EnableResult(true);
        }

        /// ****************************************************************
        /// <summary>
        /// Q 範囲の Value と CF を求めて表示する
        /// </summary>
        private void SetValue()
        {
            m_dValue = GetValue((double)ntbRngMin.Value, (double)ntbRngMax.Value);
            // A NaN average is shown as DEF_STR.
            txtIntercept.Text = double.IsNaN(m_dValue) ? DEF_STR : m_dValue.ToString(clsCommonUtil.getFormatToString(DIGIT_NUM));
            // The CF is always recomputed after Value so the two stay in step.
            SetConversionFactorToFactor();
        }

        /// <summary>
        /// Value と Factor から CF を求める（水: Value / Factor、GC: Value * Factor）
        /// </summary>
        private void SetConversionFactorToFactor()
        {
            double dFactor = (double)ntbPltFactor.Value;
            // Example: water with Value 0.033 and factor 0.0165 gives CF 2.0; glassy carbon with
            // Value 0.5 and factor 1 gives CF 0.5.
            double dCf = m_emBaseType.Equals(emAbsBaseType.GlassyCarbon) ? m_dValue * dFactor : m_dValue / dFactor;
            // A CF that fails this check or is not positive, such as one from a NaN Value, is
            // ignored, so uclCf, the stored CF and the plot keep their previous state.
            if (clsCommonUtil.checkDoubleValueEnable(dCf) && dCf > 0)
            {
                uclCf.SetTargetValue(dCf);
                // The stored CF is read back from uclCf's TargetValue after setting it.
                ChangeValueConversionFactor(uclCf.TargetValue);
            }
        }

        /// <summary>
        /// Q 範囲 [dMin, dMax] の平均。水は I、GC は I / I(NIST)。
        /// SetDivideSig(true) のときは 1/SE^2 で重み付けする。点が無ければ NaN。
        /// </summary>
        private double GetValue(double dMin, double dMax)
        {
            double dSum = 0.0;
            double dWeight = 0.0;
            stPlotParam[] arrData = CLS_ABS.Range.m_stDataArr;
            bool bGc = m_emBaseType.Equals(emAbsBaseType.GlassyCarbon);
            // Without reference data the ratio cannot be formed.
            if (bGc && m_cNist == null)
            {
                return double.NaN;
            }
            for (int i = 0; i < arrData.Length; i++)
            {
                // Bounds are inclusive; point order does not matter here.
                if (arrData[i].dX < dMin || arrData[i].dX > dMax)
                {
                    continue;
                }
                double dY = arrData[i].dY;
                double dSigma = arrData[i].dSigmaY;
                if (bGc)
                {
                    // Intensity and error are both divided by the reference at this X, so
                    // weighting applies to the ratio.
                    double dNist = m_cNist.GetApproxYToX(arrData[i].dX);
                    dY /= dNist;
                    dSigma /= dNist;
                }
                double dW = 1.0;
                if (m_bDivideSig)
                {
                    // Points without an error cannot be weighted and are left out.
                    if (!(dSigma > 0)) { continue; }
                    // Example: errors of 0.1 and 0.2 give weights 100 and 25, so the first point
                    // counts four times as much.
                    dW = 1.0 / (dSigma * dSigma);
                }
                // Without weighting dW is 1 and this is a plain mean; with the weights above and Y
                // values 2 and 4 the result is (200 + 100) / 125 = 2.4.
                dSum += dW * dY;
                dWeight += dW;
            }
            // NaN when no point is in range, or when weighting dropped them all.
            return (dWeight > 0) ? dSum / dWeight : double.NaN;
        }

        /// <summary>
        /// CF を変更して描き直す（uclNumericUpDownControl から）
        /// </summary>
        public void ChangeValueConversionFactor(double dValue)
        {
            // This is the value the Set button writes out and passes to the main form.
            m_dConversionFactor = dValue;
            DrawPlot();
        }

        /// <summary>
        /// I / CF と基準を描く
        /// </summary>
        private void DrawPlot()
        {
            Series cData = chtAbs.Series[0];
            Series cRef = chtAbs.Series[1];
            // Cleared first so a missing dataset leaves an empty chart.
            cData.Points.Clear();
            cRef.Points.Clear();
            if (CLS_ABS == null || CLS_ABS.Range.m_stDataArr == null)
            {
                chtAbs.Invalidate();
                return;
            }
            bool bGc = m_emBaseType.Equals(emAbsBaseType.GlassyCarbon);
            stPlotParam[] arrData = CLS_ABS.Range.m_stDataArr;
            foreach (stPlotParam st in arrData)
            {
                double dY = st.dY / m_dConversionFactor;
                // Log axes cannot show zero or negative values.
                if (bGc && !(st.dX > 0 && dY > 0)) { continue; }
                // On water's linear axes every point is plotted, including zero or negative ones.
                cData.Points.AddXY(st.dX, dY);
            }
            if (bGc)
            {
                if (m_cNist != null)
                {
                    foreach (stPlotParam st in m_cNist.arrData)
                    {
                        // The reference is drawn unscaled; with factor 1 the scaled data lies on
                        // it, because I / CF is then about I(NIST) / Factor.
                        if (st.dX > 0 && st.dY > 0) { cRef.Points.AddXY(st.dX, st.dY); }
                    }
                }
            }
            else if (arrData.Length > 0)
            {
                // Water's reference is a horizontal line at the factor across the data's X span;
                // since CF = Value / Factor, the mean of I / CF over the range equals the factor.
                cRef.Points.AddXY(arrData[0].dX, (double)ntbPltFactor.Value);
                cRef.Points.AddXY(arrData[arrData.Length - 1].dX, (double)ntbPltFactor.Value);
            }
            chtAbs.Invalidate();
        }

        private void ntbRng_ValueChanged(object sender, EventArgs e)
        {
            // Guards against events raised before any data is loaded.
            if (CLS_ABS != null)
            {
                SetValue();
            }
        }

        private void ntbPltFactor_ValueChanged(object sender, EventArgs e)
        {
            if (CLS_ABS != null)
            {
                // Only the CF is recomputed; Value is unchanged because the range is the same.
                SetConversionFactorToFactor();
            }
        }

        /// ****************************************************************
        /// <summary>
        /// CF を結果ファイル（.abs）に書き、Subtraction タブへ設定する
        /// </summary>
        private void btnSetAverage_Click(object sender, EventArgs e)
        {
            //確認
            if (clsCommonUtil.showMsg("Set the value in the [Subtraction] tabs?", 3) == DialogResult.No)
            {
                return;
            }

            // Results are written first; if writing fails the CF is not passed to the main form.
            clsOutputAbsResult cOut = new clsOutputAbsResult(m_emBaseType, FORM_MAIN.AppName, FORM_MAIN.AppVersion);
            // CLS_ABS is non-null here because the button is enabled only at the end of a SetData
            // call that found data.
            cOut.DataFile = CLS_ABS.OutputFile.FileName;
            cOut.RangeQ = new clsDblRange((double)ntbRngMin.Value, (double)ntbRngMax.Value);
            cOut.ScaleRange = cOut.RangeQ;
            cOut.ScaleSetting = emAbsGcFit.Range;
            cOut.ConversionFactor = m_dConversionFactor;
            cOut.Value = m_dValue;
            cOut.Factor = (double)ntbPltFactor.Value;
            cOut.SetOutputFile(CLS_ABS.OutputFile.FileName);
            if (!cOut.OutputData())
            {
                clsCommonUtil.showMsg(cOut.ErrMsg);
                return;
            }

            FORM_MAIN.SetConversionFactor(m_emBaseType, m_dConversionFactor);
        }

        /// ****************************************************************
        /// <summary>
        /// Drag-Drop
        /// </summary>
        private void grpResult_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag is accepted here; the file count and extension are checked on drop.
            e.Effect = DragDropEffects.All;
        }

        /// ****************************************************************
        /// <summary>
        /// Drag-Drop: 絶対強度化の結果ファイル（.dat）を読み込んで表示する
        /// </summary>
        private void grpResult_DragDrop(object sender, DragEventArgs e)
        {
            // Drags that carry no files are ignored without a message.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            string[] arrFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // Only one file at a time is loaded.
            if (arrFiles.Length > 1)
            {
                clsCommonUtil.showMsg("Multiple file has been specified.");
                return;
            }
            if (!clsCommonUtil.checkFileExtension(arrFiles[0], ".dat"))
            {
                clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n- " + arrFiles[0] + "\r\n");
                return;
            }

            // A new object is loaded for each drop, so a failed load leaves the current data
            // displayed.
            clsAbsDataAll cAbs = new clsAbsDataAll(m_emBaseType);
            string sErrMsg = "";
            if (!clsDatUtil.LoadDatAbsSubtractToSAngler(arrFiles[0], "\t", ref cAbs, ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg);
                return;
            }
            // Uses the same path as caller-supplied data, so range, Value, CF and plot all reset
            // for the new file.
            SetData(cAbs);
        }
    }
}
