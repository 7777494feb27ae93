/*
 * Shows Guinier analysis results in three fixed panel slots, numbered 0 to 2, each built from one
 * panel and a set of labels. The vertical scrollbar picks which result fills slot 0, and the next
 * two results fill slots 1 and 2. pnlGuiResult_SetDataAll walks the three slots and calls
 * pnlGuiResult_SetData for each one. The slot getters turn a slot number into its control through
 * a switch. The horizontal scrollbar passes one shared offset to every slot. The remaining helpers
 * control the running panel and the progress bar, and release the form's components.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ImgAggrPrj_2
{
    public partial class fmAnaPlt : Form
    {
        // ギニエ解析結果用パネルにデータをセットする（複数行）
        private void pnlGuiResult_SetDataAll(int iStartIdx) {
            Panel pnlGuiRes = null; 

            for (int i = 0; i < 3; i++) {
                bool bVisible = true;

                // Only the upper bound is checked, so iStartIdx must be non-negative. For example,
                // with 6 results and iStartIdx 5, slot 0 shows result 5, and slots 1 and 2 get
                // null and are hidden.
                int iIdx = iStartIdx + i;
                clsAnaGuiResult cAnaGuiRes = null;

                // 配列にデータがなかったら非表示
                if (iIdx < m_arrAnaGuiResult.Count) {
                    cAnaGuiRes = m_arrAnaGuiResult[iIdx];
                }

                // This runs even when the result is null. The slot's labels are then reset to
                // placeholders before the panel is hidden, so no values from an earlier scroll
                // position remain.
                pnlGuiResult_SetData(i, cAnaGuiRes);
                if (cAnaGuiRes == null) {
                    bVisible = false;
                }

                // Visibility is set after the labels are written, so a slot is shown only once it
                // holds its new text.
                pnlGuiRes = pnlGuiResult_Get(i);
                pnlGuiRes.Visible = bVisible;
            }
            pnlGuiRes = null;
        }

        // ギニエ解析結果用パネルにデータをセットする
        private void pnlGuiResult_SetData(int idx,clsAnaGuiResult cResult) {
            string sStr = "";
            Label lblGuiRes = null;
           
            sStr = DEF_STR;
            if (cResult != null) {
                sStr = cResult.sFileName;
            }
            lblGuiRes = lblGuiResFile_Get(idx);
            // The label getters return null for an index outside 0 to 2. In that case the write is
            // skipped without error.
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            // The range is written only when both bounds are numbers. If either bound is NaN, the
            // placeholder stays. When both are set, the text is the q² range followed by the point
            // range in parentheses with " pt" appended.
            if ((cResult != null) && !(double.IsNaN(cResult.cRangeXsq.Min) || double.IsNaN(cResult.cRangeXsq.Max))) {
                sStr = CLS_GUI_ANA.getRangeStr(cResult, emValueMode.RangeQ2);
                sStr += " (" + CLS_GUI_ANA.getRangeStr(cResult, emValueMode.RangePt) + " pt)";
            }
            lblGuiRes = lblGuiResRangeQ2_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            // This uses the same both-bounds rule, but applied to cRangeX, which drives the q
            // range label.
            if ((cResult != null) && !(double.IsNaN(cResult.cRangeX.Min) || double.IsNaN(cResult.cRangeX.Max))) {
                sStr = CLS_GUI_ANA.getRangeStr(cResult, emValueMode.RangeQ);
            }
            lblGuiRes = lblGuiResRangeQ_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            // This is the third range label. It uses the same rule, checking cSRgLimit and
            // formatting it with emValueMode.Limit.
            if ((cResult != null) && !(double.IsNaN(cResult.cSRgLimit.Min) || double.IsNaN(cResult.cSRgLimit.Max))) {
                sStr = CLS_GUI_ANA.getRangeStr(cResult, emValueMode.Limit);
            }
            lblGuiRes = lblGuiResLimit_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            // Rg, I0 and I0/C have no NaN check. They are formatted whenever a result exists, so
            // whatever getValStr returns for a NaN value is what appears.
            if (cResult != null) {
                sStr = CLS_GUI_ANA.getValStr(cResult, emValueMode.Rg);
            }
            lblGuiRes = lblGuiResRg_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            if (cResult != null) {
                sStr = CLS_GUI_ANA.getValStr(cResult, emValueMode.I0);
            }
            lblGuiRes = lblGuiResI0_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            if (cResult != null) {
                sStr = CLS_GUI_ANA.getValStr(cResult, emValueMode.I0PerC);
            }
            lblGuiRes = lblGuiResI0perC_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = DEF_STR;
            // Quality does have its own NaN check, so a NaN quality shows DEF_STR like the ranges
            // do.
            if ((cResult != null) && !double.IsNaN(cResult.dQuality)) {
                sStr = CLS_GUI_ANA.getValStr(cResult, emValueMode.Quality);
            }
            lblGuiRes = lblGuiResQuality_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            sStr = "";
            // The message comes from CLS_GUI_ANA.getMsgAggregated. When there is no result, the
            // label is cleared to empty rather than showing DEF_STR.
            if (cResult != null) {
                sStr = CLS_GUI_ANA.getMsgAggregated(cResult);
            }
            lblGuiRes = lblGuiResMsg_Get(idx);
            if (lblGuiRes != null) {
                lblGuiRes.Text = sStr;
            }

            lblGuiRes = null;
        }

        // ギニエ解析結果用パネルオブジェクトを取得する
        private Panel pnlGuiResult_Get(int idx) {
            Panel pnlGuiResult = null;

            // There is no default case, so any index other than 0, 1 or 2 returns null. Every
            // getter below follows the same pattern.
            switch (idx) {
                case 0:
                    pnlGuiResult = pnlGuiRes_0;
                    break;
                case 1:
                    pnlGuiResult = pnlGuiRes_1;
                    break;
                case 2:
                    pnlGuiResult = pnlGuiRes_2;
                    break;
            }

            return pnlGuiResult;
        }

        // 実行中パネルの表示有無を切り替える
        private void pnlAction_Show(bool bVisible) {
            // Refresh repaints the form immediately, so the change in visibility is seen before
            // the caller goes on with its work.
            pnlAction.Visible = bVisible;

            // 画面を再描画して表示状態を即座に反映させる
            this.Refresh();
        }

        // ギニエ解析結果:ヘッダーファイル名labelオブジェクトを取得する
        private Label lblGuiRes_HFile_Get(int idx) {
            // This is one of the header-label getters. Each pairs with the value-label getter that
            // follows it and uses the same slot numbering.
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HFile_0;
                    break;
                case 1:
                    Res = lblGuiRes_HFile_1;
                    break;
                case 2:
                    Res = lblGuiRes_HFile_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ファイル名labelオブジェクトを取得する
        private Label lblGuiResFile_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResFile_0;
                    break;
                case 1:
                    Res = lblGuiResFile_1;
                    break;
                case 2:
                    Res = lblGuiResFile_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダー解析範囲(q^2)labelオブジェクトを取得する
        private Label lblGuiRes_HRangeQ2_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HRngQ2_0;
                    break;
                case 1:
                    Res = lblGuiRes_HRngQ2_1;
                    break;
                case 2:
                    Res = lblGuiRes_HRngQ2_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:解析範囲(q^2)labelオブジェクトを取得する
        private Label lblGuiResRangeQ2_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResRngQ2_0;
                    break;
                case 1:
                    Res = lblGuiResRngQ2_1;
                    break;
                case 2:
                    Res = lblGuiResRngQ2_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダー解析範囲(q)labelオブジェクトを取得する
        private Label lblGuiRes_HRangeQ_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HRngQ_0;
                    break;
                case 1:
                    Res = lblGuiRes_HRngQ_1;
                    break;
                case 2:
                    Res = lblGuiRes_HRngQ_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:解析範囲(q)labelオブジェクトを取得する
        private Label lblGuiResRangeQ_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResRngQ_0;
                    break;
                case 1:
                    Res = lblGuiResRngQ_1;
                    break;
                case 2:
                    Res = lblGuiResRngQ_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダー解析範囲(制限後)labelオブジェクトを取得する
        private Label lblGuiRes_HLimit_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HLimit_0;
                    break;
                case 1:
                    Res = lblGuiRes_HLimit_1;
                    break;
                case 2:
                    Res = lblGuiRes_HLimit_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:解析範囲(制限後)labelオブジェクトを取得する
        private Label lblGuiResLimit_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResLimit_0;
                    break;
                case 1:
                    Res = lblGuiResLimit_1;
                    break;
                case 2:
                    Res = lblGuiResLimit_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダー回転半径labelオブジェクトを取得する
        private Label lblGuiRes_HRg_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HRg_0;
                    break;
                case 1:
                    Res = lblGuiRes_HRg_1;
                    break;
                case 2:
                    Res = lblGuiRes_HRg_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:回転半径labelオブジェクトを取得する
        private Label lblGuiResRg_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResRg_0;
                    break;
                case 1:
                    Res = lblGuiResRg_1;
                    break;
                case 2:
                    Res = lblGuiResRg_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダーI0labelオブジェクトを取得する
        private Label lblGuiRes_HI0_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HI0_0;
                    break;
                case 1:
                    Res = lblGuiRes_HI0_1;
                    break;
                case 2:
                    Res = lblGuiRes_HI0_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:I0labelオブジェクトを取得する
        private Label lblGuiResI0_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResI0_0;
                    break;
                case 1:
                    Res = lblGuiResI0_1;
                    break;
                case 2:
                    Res = lblGuiResI0_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダーI0perClabelオブジェクトを取得する
        private Label lblGuiRes_HI0perC_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HI0PerC_0;
                    break;
                case 1:
                    Res = lblGuiRes_HI0PerC_1;
                    break;
                case 2:
                    Res = lblGuiRes_HI0PerC_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:I0perClabelオブジェクトを取得する
        private Label lblGuiResI0perC_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiResI0PerC_0;
                    break;
                case 1:
                    Res = lblGuiResI0PerC_1;
                    break;
                case 2:
                    Res = lblGuiResI0PerC_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:ヘッダー精度labelオブジェクトを取得する
        private Label lblGuiRes_HQuality_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_HQuality_0;
                    break;
                case 1:
                    Res = lblGuiRes_HQuality_1;
                    break;
                case 2:
                    Res = lblGuiRes_HQuality_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:精度labelオブジェクトを取得する
        private Label lblGuiResQuality_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_Quality_0;
                    break;
                case 1:
                    Res = lblGuiRes_Quality_1;
                    break;
                case 2:
                    Res = lblGuiRes_Quality_2;
                    break;
            }

            return Res;
        }
        // ギニエ解析結果:メッセージlabelオブジェクトを取得する
        private Label lblGuiResMsg_Get(int idx) {
            Label Res = null;

            switch (idx) {
                case 0:
                    Res = lblGuiRes_Msg_0;
                    break;
                case 1:
                    Res = lblGuiRes_Msg_1;
                    break;
                case 2:
                    Res = lblGuiRes_Msg_2;
                    break;
            }

            return Res;
        }

        // ギニエ解析結果の横スクロールバー Maximum 値をセットする
        private void sbhGuiResult_SetMaximum() {
            bool bVisible = true;

            // The offset range is the width PNL_GUIRES_WIDTH minus the visible width of slot 0.
            // For example, if the width is 1200 and the panel is 900 wide, Maximum is 300. A
            // result of 0 or below means the content fits, so the scrollbar is hidden.
            int iMax = PNL_GUIRES_WIDTH - pnlGuiRes_0.Width;
            if (iMax < 1) {
                iMax = 0;
                bVisible = false;
            }
            // By user scrolling, WinForms lets Value reach only Maximum − LargeChange + 1. So
            // LargeChange also limits how far the panels can shift.
            sbhGuiResult.Maximum = iMax;

            // Visible and Enabled always change together, so a hidden scrollbar cannot raise
            // scroll events.
            sbhGuiResult.Visible = bVisible;
            sbhGuiResult.Enabled = bVisible;
        }

        // ギニエ解析結果の横スクロールバー スクロールイベント
        private void sbhGuiResult_Scroll(object sender, ScrollEventArgs e) {
            // All three slots get the same offset, so their columns stay lined up as they scroll
            // sideways.
            pnlGuiResult_SetLeft(0, sbhGuiResult.Value);
            pnlGuiResult_SetLeft(1, sbhGuiResult.Value);
            pnlGuiResult_SetLeft(2, sbhGuiResult.Value);
        }

        // ギニエ解析結果の縦スクロールバー スクロールイベント
        private void sbvGuiResult_Scroll(object sender, ScrollEventArgs e) {
            // The scrollbar Value is the index of the result shown in slot 0. With Maximum set to
            // Count − 1, scrolling to the end puts the last result in slot 0 and hides the other
            // two slots.
            pnlGuiResult_SetDataAll(sbvGuiResult.Value);

            // ギニエ解析結果パネルの選択を行う
            if (m_iFileListSelectIndex >= 0) {

                // クリックされたアイテムが存在する場合
                clsAnalysisInfo cAnaInfo = this.m_arrAnalysisList[m_iFileListSelectIndex];
                // Slot contents have just changed, so the selection is applied again by the id of
                // the file selected in the list. A negative m_iFileListSelectIndex means nothing
                // is selected, and this step is skipped.
                pnlGuiResult_Select(cAnaInfo.sId);
            }
        }

        // ギニエ解析結果の縦スクロールバー Maximum 値をセットする
        private void sbvGuiResult_SetMaximum() {
            bool bVisible = false;

            // The range is based on the count of m_arrAnalysisList. For example, a count of 5
            // gives Maximum 4, and the scrollbar is shown because more than three items exist.
            int iMax = this.m_arrAnalysisList.Count;
            if (iMax > 0) {
                sbvGuiResult.Maximum = iMax - 1;
            }
            else {
                // With no items, both Maximum and Value are set to 0, so the next SetDataAll
                // starts from index 0.
                sbvGuiResult.Maximum = 0;
                sbvGuiResult.Value = 0;
            }
            
            // Three items or fewer all fit in the three slots. For example, a count of 3 gives
            // Maximum 2, but the scrollbar stays hidden and disabled.
            if (iMax > 3) {
                bVisible = true;
            }
            sbvGuiResult.Visible = bVisible;
            sbvGuiResult.Enabled = bVisible;
        }

        // プログレスバー最大値・最小値 表示更新
        private void tsProgress_Set(int iMax, int iMin) {
            // Every value later passed to tsProgress_Update must lie between these limits.
            // Otherwise setting the progress bar Value throws ArgumentOutOfRangeException.
            tsProgress.Minimum = iMin;
            tsProgress.Maximum = iMax;
        }

        // プログレスバー 表示切り替え
        private void tsProgress_Visible(bool bVisible) {
            // This only shows or hides the bar. The range and current value are kept.
            tsProgress.Visible = bVisible;
        }

        // プログレスバー 現在値 表示更新
        private void tsProgress_Update(int iValue) {
            // After setting the value, the form repaints and the calling thread sleeps for 200 ms
            // so the bar can be seen. Each call therefore adds about 0.2 s, so ten updates add
            // roughly two seconds.
            tsProgress.Value = iValue;

            // 画面を再描画して表示状態を即座に反映させる
            this.Refresh();

            // 処理を若干停止し、きちんと表示される用にする
            System.Threading.Thread.Sleep(200);
        }

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components. It is disposed only on an explicit
            // Dispose, not during finalization, and the base class is always called so the form's
            // own handles are released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
