using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ImgAggrPrj_2;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class uclAbsPlt : UserControl
    {
        //***************************************************************
        // 定数定義
        //***************************************************************
        //共通
        private const int MINE_WIDTH = 635;                                                 // コントロールサイズ（標準）：幅
        private const int MINE_HEIGHT = 660;                                                // コントロールサイズ（標準）：高さ
        private const double PLOT_FACTOR = 0.0165;                                          // プロットファクター

        private const int DIGIT_NUM = 7;                                                    //計算ファイルへ吐き出す際の小数点桁数
        private const string DEF_STR = "---";                                               // DEF値

        //***************************************************************
        // ローカル変数
        //***************************************************************
        // クラスのメンバ
        private fmMain FORM_MAIN;                                                           // ParentForm(フォームオブジェクト)

        // クラスのメンバ
        private clsAbsDataAll CLS_ABS;                                                        // デンシトメータデータファイルクラス
        private bool m_bDebug;                                                              // デバッグフラグ
        private clsCommon CLS_COMMON = new clsCommon();                                     // 共通クラス
        /// <summary>
        /// Starts as NaN so that the first ValueChanged, raised when init sets 0.0165, only records
        /// the value and does not recompute the averaging factor.
        /// </summary>
        private double m_dBefPltFactor = double.NaN;                                        // プロットファクター前回値
        public uclAbsPlt()
        {
            InitializeComponent();
            // The range plot is created here, not in InitializeComponent, because its constructor
            // takes this control.
            uclRange = new uclRangeGraph(this);

            // Drag & Drop領域を追加
            this.Controls.Add(uclRange);
            uclRange.Location = new Point(6, 6);
            uclRange.Name = "uclRange";         
        }
        ~uclAbsPlt()
        {
            CLS_ABS = null;
            CLS_COMMON = null;
            FORM_MAIN = null;
            GC.Collect();
        }
        /// ****************************************************************
        /// <summary>
        /// コントロール初期化
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="bDebug"></param>
        public void init(Form frm, bool bDebug)
        {
            m_bDebug = bDebug;
            FORM_MAIN = (fmMain)frm;

            // Width & Height
            this.Width = MINE_WIDTH;
            this.Height = MINE_HEIGHT;

            //resultグループの位置とサイズを調整
            grpResult.Width = this.Width - (grpResult.Left + 7);
            // With the standard height 660 and a group height of 109, the group's Top becomes 511,
            // leaving 40 px below it.
            grpResult.Top = (this.Height - (grpResult.Height + 40));

            uclRange.Width = grpResult.Width;
            // The plot fills the space down to 10 px above the group; with Top 6 and the group at
            // 511, the height is 495.
            uclRange.Height = grpResult.Top - (uclRange.Top + 10);
            uclRange.init(uclRange.Width, uclRange.Height, true, m_bDebug);

            // 画面表示項目初期化
            lblResultFile.Text = DEF_STR;
            lblResultDate.Text = DEF_STR;
            clsDblRange cRange = new clsDblRange(double.NaN, double.NaN);
            lblRngQ_SetText(cRange);


            txtIntercept.Text = "0";
            txtAveFactor.Text = "0";

            // The limits are widened before Value is set so that any decimal typed later stays in
            // range.
            ntbPltFactor.Maximum = Decimal.MaxValue;
            ntbPltFactor.Minimum = Decimal.MinValue;
            ntbPltFactor.DecimalPlaces = 5;
            // The increment is 0.01, while five decimal places let 0.0165 show as 0.01650.
            ntbPltFactor.Increment = new decimal(1, 0, 0, false, 2);
            ntbPltFactor.Value = 0.0165M;





            grpResult.AllowDrop = true;

            // Tabキーの動きを制御（Focusを設定するタイミングによってはNG）
            setCtrlTabIndex();

            // These stay disabled until setData or loadData has shown a file.
            ntbPltFactor.Enabled = false;
            btnSetAverage.Enabled = false;
        }
        /// ****************************************************************
        /// <summary>
        /// Tab移動調整
        /// </summary>
        private void setCtrlTabIndex()
        {
            int iTabIndex = 0;
            uclRange.TabIndex = iTabIndex++;
            grpResult.TabIndex = iTabIndex++;

            // Numbering restarts at 0 because these two controls sit inside grpResult, which has
            // its own tab order.
            iTabIndex = 0;
            ntbPltFactor.TabIndex = iTabIndex++;
            btnSetAverage.TabIndex = iTabIndex++;
        }

        public void setData(clsAbsDataAll cAbs)
        {
            CLS_ABS = cAbs;

            // 画面に表示
            lblResultFile.Text = CLS_ABS.cOutputFile.sFileName;
            lblResultDate.Text = CLS_ABS.Date;


            // The first and last dX give the Q range, so the array needs at least one point.
            clsDblRange cRange = new clsDblRange(cAbs.cRange.m_stDataArr[0].dX, cAbs.cRange.m_stDataArr[cAbs.cRange.m_stDataArr.Length - 1].dX);

            uclRange.setData(cAbs.cRange, false, cRange, 10);
            ntbPltFactor.Enabled = true;
            btnSetAverage.Enabled = true;

        }

        /// ****************************************************************
        /// <summary>
        /// 結果吐き出しファイル読込処理
        /// </summary>
        /// <param name="sFileName"></param>
        private void loadData(string sFileName)
        {
            // 測定データ１件分を保持するクラス
            CLS_ABS = new clsAbsDataAll();

            CLS_ABS.cCellFile = new clsDatFile();
            CLS_ABS.cWaterFile = new clsDatFile();
            CLS_ABS.cOutputFile = new clsDatFile();
            CLS_ABS.cOutputFile.sFileName = sFileName;
            CLS_ABS.cRange = new clsRangePlotData(0);

            // メッセージ
            string sErrMsg = "";

            // Densitometer処理クラス
            clsDatFunc cDat = new clsDatFunc(false);
            // On failure CLS_ABS keeps the new, partly filled object, while the labels and plot
            // still show the earlier file.
            if (!cDat.loadDatAbsSubtractToSAngler(sFileName, CLS_ABS.SPLIT, ref CLS_ABS))
            {
                sErrMsg = cDat.ErrMsg;
                CLS_COMMON.showMsg(sErrMsg);
                return;
            }

            // 画面に表示
            lblResultFile.Text = CLS_ABS.cOutputFile.sFileName;
            lblResultDate.Text = CLS_ABS.Date;


            // The first and last dX give the Q range, so the array needs at least one point.
            clsDblRange cRange = new clsDblRange(CLS_ABS.cRange.m_stDataArr[0].dX, CLS_ABS.cRange.m_stDataArr[CLS_ABS.cRange.m_stDataArr.Length - 1].dX);

            uclRange.setData(CLS_ABS.cRange, false, cRange, 10);
            ntbPltFactor.Enabled = true;
            btnSetAverage.Enabled = true;

        }


        /// ****************************************************************
        /// <summary>
        /// Averaging倍率を計算
        /// </summary>
        private void setAveFactor()
        {

            string sIntercept = txtIntercept.Text.Trim();

            double dIntercept = double.NaN;
            double dPltFactor = (double)ntbPltFactor.Value;
            // Text that is not a number also leaves the previous averaging factor unchanged.
            if (!double.TryParse(sIntercept, out dIntercept))
            {
                return;
            }

            // A non-positive intercept or plot factor leaves the previous averaging factor shown
            // unchanged.
            if (dIntercept <= 0)
            {
                return;
            }
            if (dPltFactor <= 0)
            {
                return;
            }

            // For example, an intercept of 0.033 with a plot factor of 0.0165 gives 2.
            double dAveFactor = dIntercept / dPltFactor;

            bool bBackColor = false;
            if (dAveFactor > 0)
            {
                bBackColor = true;
            }
            //表示
            txtAveFactor_SetText(dAveFactor, bBackColor);
        }
        /// ****************************************************************
        /// <summary>
        /// 格納してダブルしてファイルかチェック
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool chkEntryDat(string file)
        {
            // 判定フラグ
            bool FLAG_CHK = true;

            // 拡張子判定
            if ((CLS_COMMON.getFileExtension(file) != ".dat"))
            {

                FLAG_CHK = false;
            }

            return FLAG_CHK;

        }



        /// ****************************************************************
        /// <summary>
        /// Control Enter
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            Control ctrl = ((Control)sender);

            ctrl.BackColor = Color.LemonChiffon;
            ctrl.Select();
        }

        /// ****************************************************************
        /// <summary>
        /// Control Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void control_Leave(object sender, EventArgs e)
        {
            Control ctrl = ((Control)sender);

            ctrl.BackColor = System.Drawing.SystemColors.Window;

        }
        private void ntb_Leave(object sender, EventArgs e)
        {
            NumericUpDown ntb = ((NumericUpDown)sender);

            // An emptied box gets its text back from the retained Value.
            if (ntb.Text.Trim().Length == 0)
            {
                //0は保持
                ntb.Text = ntb.Value.ToString();
            }

            // Restores the normal background colour set on Enter.
            this.control_Leave(sender, e);
        }

        private void ntbPltFactor_ValueChanged(object sender, EventArgs e)
        {
            double dPltFactor = (double)ntbPltFactor.Value;
            if (double.IsNaN(m_dBefPltFactor) == false)
            {
                //前回値が有効値であるなら
                //Averagingの値を再計算する
                setAveFactor();
            }

            //前回値を保持
            m_dBefPltFactor = dPltFactor;


        }
        /// ****************************************************************
        /// <summary>
        /// lblRngQ.Text
        /// </summary>
        /// <param name="cRange"></param>
        public void lblRngQ_SetText(clsDblRange cRange)
        {
            string sFormat = DEF_STR;

            // If either end is NaN, the label shows "---".
            if (!(double.IsNaN(cRange.Min)) && !(double.IsNaN(cRange.Max)))
            {


                string sValueFormat = CLS_COMMON.getFormatStrDecimalValue(DIGIT_NUM);
                sFormat = cRange.Min.ToString(sValueFormat) + " - " + cRange.Max.ToString(sValueFormat);


        }

            lblRngQ.Text = sFormat;

    }

        public void txtIntercept_SetValue(double dValue, bool bLog)
    {

            // A NaN value shows as "0", which setAveFactor then rejects as non-positive.
            string sFormat = "0";

            if (!(double.IsNaN(dValue)))
            {
                if (bLog)
                {
                    //対数変換
                    dValue = Math.Pow(10, dValue);
                }

                string sDecimalFormat = CLS_COMMON.getFormatStrDecimalValue(DIGIT_NUM);               

                sFormat = dValue.ToString(sDecimalFormat);


        }

            txtIntercept.Text = sFormat;
            //AveFactorを計算
            ntbPltFactor_ValueChanged(ntbPltFactor, null);
            

        }

        private void txtAveFactor_SetText(double dValue, bool bBackColor)
        {
            //背景色
            Color colorBack = System.Drawing.SystemColors.GradientInactiveCaption; 
            if (bBackColor)
            {
                colorBack = Color.Pink;
        }

            string sDecimalFormat = CLS_COMMON.getFormatStrDecimalValue(DIGIT_NUM);
            string sFormat = dValue.ToString(sDecimalFormat);

            //表示色と値を設定
            txtAveFactor.BackColor = colorBack;
            txtAveFactor.Text = sFormat;

            //btnSetAverageの活性非活性
            bool bEnabled = false;
            // Setting is allowed only for a positive factor.
            if (dValue > 0) { bEnabled = true; }
            btnSetAverage.Enabled = bEnabled;

            //更新
            this.Refresh();


    }

        /// ****************************************************************
        /// <summary>
        /// Averagingの値を設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetAverage_Click(object sender, EventArgs e)
        {
            //確認
            if(CLS_COMMON.showMsg("Set the value in the [Averaging]tab?",(int)clsCommon.MSGBTNS.MB_YESNO) == DialogResult.No)
            {
                return;
            }

            //テキストボックスの値を設定
            double dValue = 0;
            // The value passed on is the displayed text parsed back, so it carries only the shown
            // decimal places.
            if (double.TryParse(txtAveFactor.Text, out dValue) == false)
            {

                return;
            }

            FORM_MAIN.ntbStandard_SetValue(dValue);
     
        }

        /// ****************************************************************
        /// <summary>
        /// Drag-Drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grpResult_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag is accepted here; the file count and extension are checked on drop.
            e.Effect = DragDropEffects.All;


        }

        /// ****************************************************************
        /// <summary>
        /// Drag-Drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grpResult_DragDrop(object sender, DragEventArgs e)
        {

            List<string> Files = new List<string>();
            Files.Clear();

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] MyFiles;
                string ErrMsg = "";

                MyFiles = (String[])e.Data.GetData(DataFormats.FileDrop, false);

                // Only one file at a time is loaded.
                if (MyFiles.Length > 1)
                {
                    CLS_COMMON.showMsg("Multiple file has been specified.");
                    return;
                }

                foreach (String file in MyFiles)
                {
                    if (!(this.chkEntryDat(file)))
                    {
                        ErrMsg = "Invalid file has been selected.\r\n\r\n";
                        ErrMsg += "- " + file + "\r\n";
                        CLS_COMMON.showMsg(ErrMsg);
                        return;
                    }
                }

                loadData(MyFiles[0]);

            }

        }
    }
}
