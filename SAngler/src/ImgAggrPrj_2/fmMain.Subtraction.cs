/*
 * Partial form logic for the subtraction and averaging screens: it edits the sample, background
 * and cell file lists, checks and confirms a subtraction run, and keeps a timer-driven autorun
 * averaging loop going. Shared lists such as ARR_SUBTRACT_SMP, ARR_AVE_LIST, ARR_ANALYSIS_LIST and
 * the SUBTRACTION_DATA object hold the state, and the grids and list views are rebuilt from them
 * after each change, not edited in place. Grid edits go the other way: begin-edit stores the old
 * numeric value, end-edit compares against it, and only a real change is copied back into the
 * shared list. Key handlers attached to the reused editing text box limit multiplier and
 * concentration cells to numeric input, and DG_EDIT records which grid is being edited so copy and
 * paste can reach its current cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ImgAggrPrj_2 {
    public partial class fmMain : clsInvisibleForm {

        //*************ボタン制御*************

        //サンプルファイル&重み付けリスト制御
        private Boolean btnSubSmplCheck() {
            //サンプルリスト終了
            if (ARR_SUBTRACT_SMP.Count == 0) { return false; }
            // A positive FLG_SUBTRACTION_PNL blocks sample-list actions in the same way an empty
            // sample list or a missing selection does.
            if (FLG_SUBTRACTION_PNL > 0) { return false; }
            if (dgSmplFile.SelectedRows.Count == 0) { return false; }
            // Only the first selected row counts, so a multi-row selection deletes a single sample
            // per call.
            int rowindex = dgSmplFile.SelectedRows[0].Index;
            if (rowindex == -1) { return false; }
            return true;
        }
        /// <summary>
        /// [btnSubSmplDel]サンプルリストから削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubSmplDel_Click(object sender, EventArgs e) {
            if (!btnSubSmplCheck()) { return; }//リストの選択エラー
            int rowindex = dgSmplFile.SelectedRows[0].Index;
            // dgSmplFile_Delete asks for confirmation and rebuilds the grid only on Yes; on No the
            // row stays and rowindex still points at it.
            dgSmplFile_Delete(rowindex);
            dgSmplFile.Focus();
            if (dgSmplFile.Rows.Count > 0) {
                // After a delete the old index can be past the end. Example: three rows with index
                // 2 selected, one is removed, 2 <= 2 holds, and the selection wraps to row 0.
                if (dgSmplFile.Rows.Count <= rowindex) {
                    rowindex = 0;
                }
                // The current cell goes to column 1, the file name, so the grid's caret and the
                // selected row agree; SUBTRACT_SMPL_BEF_IDX then records this row as the last
                // selection.
                dgSmplFile.CurrentCell = dgSmplFile[1, rowindex];
                dgSmplFile.Rows[rowindex].Selected = true;
                SUBTRACT_SMPL_BEF_IDX = rowindex;
            }

        }

        /// <summary>
        /// [btnSubSubtract]差分開始ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubSubtract_Click(object sender, EventArgs e) {
            //エラー判定
            String sErrMsg = "";
            // Validation comes first and fills sErrMsg by reference; a failed check shows a
            // caution message and ends the handler before any data is gathered or any button is
            // locked.
            if (!fChkSubtract(ref sErrMsg)) {
                CLS_COMMON.showMsg(sErrMsg, (int)clsCommon.emMessageType.Caution);
                return;
            }
            //メッセージ
            String sMsg = "Do you want to start the Subtraction process?";
            // The run starts only after the user answers Yes; any other answer lets execution
            // continue, since only DialogResult.No returns.
            if (CLS_COMMON.showMsg(sMsg, (int)clsCommon.emMessageType.YNquestion) == DialogResult.No) {
                return;
            }
            //差分データ情報抽出
            fSetSubtractionData();

            //差分スぺ作成開始
            fSetStatuslbl("Subtraction...");

            //差分スペクトル作成データログ出力(UI)
            List<String> arrLog = new List<string>();
            // The list is new and already empty; fSetSubtractionLog fills it by reference and the
            // whole block goes to CLS_LOG in one Write call.
            arrLog.Clear();
            fSetSubtractionLog(ref arrLog);
            CLS_LOG.Write(arrLog.ToArray(), true);

            //ボタン制御
            fLockBtn(false, false);

            //差分実行
            if (fSubtractionPrc()) {
                // The plot is refreshed in this order: colors, then the file list, then the
                // drawing. The excerpt view is redrawn only when PLOT_EXCERPT is positive.
                uclPlt.setPlotColor();
                uclPlt.setListPlotFile();
                uclPlt.drawPlot();
                if (uclPlt.PLOT_EXCERPT > 0) { uclPlt.drawPlotEx(); }
                uclPlt.setBtnScaleEnabled();


                //エラー情報出力
                txtInformation.Text = "";
                // The information box is cleared, then standard-info messages and then per-sample
                // subtraction errors are written in that order, so both sets show together.
                fSetInformation(clsInvisibleForm.emInformationMode.Standard, CLS_SETUP.ARR_NO_STANDARD_INFO);
                fSetInformation(clsInvisibleForm.emInformationMode.Subtraction, ARR_SUBTRACTION_SMPL_ERR);


            }
            fLockBtn(true, false);
            // The "Done" status is set even when the subtraction returned false; only the plot and
            // information refresh depend on success.
            fSetStatuslbl("Subtraction...Done.");

        }



        //*************Dataset装飾*************

        /// <summary>
        /// [lstvSubAveList]ダブルクリックイベント[sender]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvSubAveList_MouseDoubleClick(object sender, MouseEventArgs e) {
            // Only a left double-click opens the entry, and btnSubAveCheck must confirm a valid
            // selection before SelectedItems[0] is read.
            if (e.Button == MouseButtons.Left) {
                if (btnSubAveCheck()) {
                    int idx = lstvSubAveList.SelectedItems[0].Index;
                    fSetSubAveListEntry(idx);
                }
                return;
            }
        }

        /// <summary>
        /// [lstvSubAveList]キープレスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvSubAveList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Return opens the selected averaging entry just as a double-click does; Delete goes
            // through the same path as the delete button, with its checks and confirmation.
            if (e.KeyCode == Keys.Return) {
                if (btnSubAveCheck()) {
                    int idx = lstvSubAveList.SelectedItems[0].Index;
                    fSetSubAveListEntry(idx);
                }
                return;
            } else if (e.KeyCode == Keys.Delete) { btnSubAveDel_Click(sender, e); ; }
        }

        /// <summary>
        /// リストの削除
        /// </summary>
        /// <param name="idx">削除したいリストのインデックス</param>
        private bool lstvSubAveList_Delete(int idx) {
            // Builds a confirmation text naming the entry and summarizing its files: the first
            // file name alone, the first name followed by a count string when there are several,
            // or "None." when the entry holds no files.
            clsAverageSpecification cAve = ARR_AVE_LIST[idx];
            String sMsg = "Are you sure you want to delete?\r\n\r\n";
            sMsg += "- Name: " + cAve.sName + "\r\n";

            //ファイル名データ
            sMsg += "- File: ";
            string strresult = "";
            if (cAve.AveItem.Count > 0) {
                strresult = CLS_COMMON.getFileName(cAve.AveItem[0].FileName);
                if (cAve.AveItem.Count > 1) {
                    strresult = strresult + " ... " + CLS_COMMON.getFileNumStr(cAve.AveItem.Count);
                }
            } else {
                strresult = "None.";
            }
            sMsg += strresult;

            if (CLS_COMMON.showMsg(sMsg, (int)clsCommon.emMessageType.YNquestion) == DialogResult.No) {
                return false;
            }
            // Removing from ARR_AVE_LIST and rebuilding the view right away keeps list positions
            // and view indices in step, since later handlers read ARR_AVE_LIST by the view's item
            // index.
            ARR_AVE_LIST.RemoveAt(idx);
            lstvSubAveList_Set();
            return true;
        }

        /// <summary>
        /// [lstvSubAveList]リストの作成
        /// </summary>
        private void lstvSubAveList_Set() {
            // The detail list and file-count label are reset as well, because rebuilding drops the
            // selection that fed them.
            lstvSubAveList.Items.Clear();
            lstSubAveItem.Items.Clear();
            lblSubAveFileNum.Text = "--- file";
            // BeginUpdate and EndUpdate around the loop stop the list view from repainting once
            // per added item.
            lstvSubAveList.BeginUpdate();
            for (int i = 0; i < ARR_AVE_LIST.Count; i++) {
                clsAverageSpecification cSub = ARR_AVE_LIST[i];
                // Renumbers every entry so iId always equals its position; after a delete at index
                // 1 of three entries, the former entry 2 becomes iId 1. The RemoveAt and Insert
                // pair writes the updated entry back into the same slot.
                cSub.iId = i;
                ARR_AVE_LIST.RemoveAt(i);
                ARR_AVE_LIST.Insert(i, cSub);

                ListViewItem lv = new ListViewItem();
                // The id is zero-padded to three characters for display, so 7 shows as "007".
                lv.Text = CLS_COMMON.getDisitNumPadding(cSub.iId.ToString(), "0", 3);
                lv.SubItems.Add(cSub.sName);
                lstvSubAveList.Items.Add(lv);
            }
            lstvSubAveList.EndUpdate();
        }


        /// <summary>
        /// [lstvSubAveList]選択インデックスが変わったときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvSubAveList_SelectedIndexChanged(object sender, EventArgs e) {
            // This event also fires when the selection is cleared; idx then stays -1 and the
            // detail list remains empty with the "--- file" label.
            lstSubAveItem.Items.Clear();
            lblSubAveFileNum.Text = "--- file";
            int idx = -1;
            if (lstvSubAveList.SelectedItems.Count > 0) {
                idx = lstvSubAveList.SelectedItems[0].Index;
            }
            if (idx != -1) {
                clsAverageSpecification cSub = ARR_AVE_LIST[idx];
                // The label shows the file count and the list below shows every file path of the
                // selected averaging entry, indexed through ARR_AVE_LIST.
                lblSubAveFileNum.Text = CLS_COMMON.getFileNumStr(cSub.AveItem.Count);
                lstSubAveItem.BeginUpdate();
                for (int i = 0; i < cSub.AveItem.Count; i++) {
                    lstSubAveItem.Items.Add(cSub.AveItem[i].FileName);
                }
                lstSubAveItem.EndUpdate();
            }
        }

        /// <summary>
        /// [lstAnaList]キープレスイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstAnaList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Delete is ignored when the analysis list is empty, so the delete handler is never
            // reached with nothing to remove.
            if (ARR_ANALYSIS_LIST.Count == 0) { return; }
            if (e.KeyCode == Keys.Delete) {
                btnAnaLnDelete_Click(sender, e);
            }
        }

        /// <summary>
        /// [lstAnaList]アイテム群を表示させます。
        /// </summary>
        private void lstAnaList_Set() {
            // The list box is rebuilt entirely from ARR_ANALYSIS_LIST, which stays the single
            // source for its contents.
            lstAnaList.Items.Clear();
            for (int i = 0; i < ARR_ANALYSIS_LIST.Count; i++) {
                String strFile = ARR_ANALYSIS_LIST[i];
                lstAnaList.Items.Add(strFile);
            }
        }

        /// <summary>
        /// [lstAnaList]ファイルを削除します
        /// </summary>
        /// <param name="idx">削除したいファイルのインデックス</param>
        private bool lstAnaList_Delete(int idx) {
            string strFile = ARR_ANALYSIS_LIST[idx];
            String sMsg = "Are you sure you want to delete?\r\n[" + CLS_COMMON.getFileName(strFile) + "]";
            if (CLS_COMMON.showMsg(sMsg, (int)clsCommon.emMessageType.YNquestion) == DialogResult.No) {
                return false;
            }
            // The remembered selection index is reset before removal because positions after idx
            // shift down by one.
            ANALYSIS_BEF_IDX = -1;
            ARR_ANALYSIS_LIST.RemoveAt(idx);
            lstAnaList_Set();
            return true;
        }

        /// <summary>
        /// [lstAnaList]DragDropイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstAnaList_DragDrop(object sender, DragEventArgs e) {
            // Drops are ignored while autorun is on, so the file lists cannot change during
            // automatic processing.
            if (CLS_SETUP.AUTORUN_ON) { return; }
            List<String> lstFile = new List<String>();
            lstFile.Clear();
            string[] arrSelectedFile;
            if (e.Data.GetDataPresent("FileDrop")) {
                arrSelectedFile = (string[])e.Data.GetData("FileDrop", false);
                String strReturn = "";
                List<String> lstAryFile = new List<string>();
                // sortList turns the dropped paths into an ordered list or reports why it could
                // not; on failure nothing is added to the analysis list.
                if (!CLS_COMMON.sortList(arrSelectedFile, ref lstAryFile, ref strReturn)) {
                    CLS_COMMON.showMsg(strReturn, (int)clsCommon.emMessageType.Caution);
                    return;
                }
                fEntryDatFileAnalysisList(lstAryFile.ToArray());
            }
        }

        /// <summary>
        /// [lstAnaList]DragEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstAnaList_DragEnter(object sender, DragEventArgs e) {
            // Every drag is accepted here; whether the content is usable is decided only in the
            // DragDrop handler.
            e.Effect = DragDropEffects.All;
        }


        /// <summary>
        /// [dgSmplFile]DragDropイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_DragDrop(object sender, DragEventArgs e) {
            // Autorun also blocks sample drops; these dropped paths go to fEntryDatFileSmplList as
            // given, without the sorting the analysis list applies.
            if (CLS_SETUP.AUTORUN_ON) { return; }
            List<String> lstFile = new List<String>();
            lstFile.Clear();
            if (e.Data.GetDataPresent("FileDrop")) {
                string[] arrSelectedFile = (string[])e.Data.GetData("FileDrop", false);
                fEntryDatFileSmplList(arrSelectedFile);
            }
        }

        /// <summary>
        /// [dgSmplFile]DragEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_DragEnter(object sender, DragEventArgs e) {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// [dgSmplFile]KeyPressイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                btnSubSmplDel_Click(sender, e);
            }
        }

        /// <summary>
        /// [dgSmplFile]DataGridViewCell表示前に書式設定(カスタム)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            // Applies only to the concentration and multiplier columns; other columns keep the
            // grid's default parsing.
            if (dg.Columns[e.ColumnIndex].Name.Equals("clConc") || dg.Columns[e.ColumnIndex].Name.Equals("clMulti")) {
                double dValue = 0;
                // Text that does not parse leaves dValue at 0, so an invalid entry is stored as
                // zero, not rejected.
                Double.TryParse(e.Value.ToString(), out dValue);
                // Rounds to three decimals: 1.23456 becomes 1234.56, rounds to 1235, and divides
                // back to 1.235. Math.Round without a mode rounds exact midpoints to the even
                // neighbour.
                dValue = Math.Round(dValue * 1000) / 1000;
                string dValue_round = dValue.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
                e.Value = dValue_round;
                // Setting ParsingApplied tells the grid that e.Value is final, so its own
                // conversion is skipped.
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// [tbSubSmlFile]DataGridViewTextBoxCell編集時の設定(小数点以外数値以外入力不可)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            if (e.Control is DataGridViewTextBoxEditingControl) {
                DataGridView dg = (DataGridView)sender;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                // The grid reuses one editing text box for every cell, so the handler is removed
                // first to keep it from stacking and then added back only for numeric columns.
                tb.KeyDown -= new KeyEventHandler(dgTextBox_KeyDown);
                if (dg.CurrentCell.OwningColumn.Name.Equals("clConc") || dg.CurrentCell.OwningColumn.Name.Equals("clMulti")) {
                    tb.KeyDown += new KeyEventHandler(dgTextBox_KeyDown);
                }
            }
        }

        /// <summary>
        /// [dgSmplFile]フォーカスがはずれた際に「clConc」「clMulti」のデータをSetArrSubSmplList()へ飛ばす
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_Leave(object sender, EventArgs e) {

            // Leaving the grid pushes whatever is shown in it back into ARR_SUBTRACT_SMP, covering
            // edits that never reached an end-edit comparison.
            Console.WriteLine("dgSmplFile_Leave");
            //ARR_SUBTRACT_SMPに入れて保存
            fSetArrSubSmplList();
        }

        /// <summary>
        /// [dgSmplFile]DataGridView 書式設定injection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSmplFile_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // Only the current cell, and only in column 2 or 3, gets a light highlight with black
            // text so the editable number stands out from the normal selection color.
            if (dgSmplFile[e.ColumnIndex, e.RowIndex].Equals(dgSmplFile.CurrentCell)) {
                if (dgSmplFile.CurrentCell.ColumnIndex == 2 || dgSmplFile.CurrentCell.ColumnIndex == 3) {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// [dgSmplFile,dgSubBkFile,dgSubCellFile]BeginEdit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgFile_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            // Records the value before editing so the end-edit handler can tell whether it really
            // changed; if the text does not parse, the previous stored value is left as it is.
            if (dg.Columns[e.ColumnIndex].Name.Equals("clMulti") || dg.Columns[e.ColumnIndex].Name.Equals("clConc")) {
                double dValue = 0;
                if (double.TryParse(dg[e.ColumnIndex, e.RowIndex].Value.ToString(), out dValue)) {
                    m_dBefValueDatagridview = dValue;
                }
            }
        }

        /// <summary>
        /// [dgSmplFile,dgSubBkFile,dgSubCellFile]編集後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgFile_CellEndEdit(object sender, DataGridViewCellEventArgs e) {


            // Clears the reference set when the editing control appeared, marking that no grid is
            // being edited any longer.
            if (DG_EDIT != null) {
                DG_EDIT = null;
            }

            DataGridView dg = (DataGridView)sender;
            if (dg.Columns[e.ColumnIndex].Name.Equals("clConc") || dg.Columns[e.ColumnIndex].Name.Equals("clMulti")) {
                double dValue = 0;
                if (Double.TryParse(dg[e.ColumnIndex, e.RowIndex].Value.ToString(), out dValue)) {
                    // Only the sample grid writes back, and only when the parsed value differs
                    // from the one before editing. Because NaN never equals a number, a value
                    // whose old text did not parse always counts as changed.
                    if (dValue != m_dBefValueDatagridview && dg.Name.Equals("dgSmplFile")) {
                        //ARR_SUBTRACT_SMPに入れて保存
                        fSetArrSubSmplList();
                    }
                }
            }
            // Reset to NaN so the next begin-edit starts with no stale value from this cell.
            m_dBefValueDatagridview = Double.NaN;
        }
        private void dgFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {

            if (e.Control is DataGridViewTextBoxEditingControl) {
                DataGridView dg = (DataGridView)sender;
                // Remembers which grid owns the active editor; dg_CopySet works on DG_EDIT, so
                // copy and paste act only while an edit is in progress.
                DG_EDIT = dg;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(dgTextBox_KeyDown);
                if (dg.CurrentCell.OwningColumn.Name.Equals("clConc") || dg.CurrentCell.OwningColumn.Name.Equals("clMulti")) {
                    tb.KeyDown += new KeyEventHandler(dgTextBox_KeyDown);
                }
            }
        }

        /// <summary>
        /// 小数点以下以外数値以外入力不可
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTextBox_KeyPress(object sender, KeyPressEventArgs e) {
            //小数点以外数値以外入力不可
            if (e.KeyChar < 48 || 57 < e.KeyChar) {
                //BackSpace、小数点、マイナス以外制限
                if (e.KeyChar != 8 && e.KeyChar != 46 && e.KeyChar != 45) {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// コピー・ペースト機能
        /// </summary>
        /// <param name="bCopy">true:コピー　false:貼付け</param>
        private void dg_CopySet(bool bCopy) {
            String strData = "";
            // Copy and paste act only on columns 2 and 3 of the grid being edited; a copy is
            // skipped when the cell text is empty.
            if (DG_EDIT.CurrentCell.ColumnIndex == 2 || DG_EDIT.CurrentCell.ColumnIndex == 3) {
                if (bCopy) {
                    //Copy
                    strData = DG_EDIT.CurrentCell.Value.ToString();
                    if (strData.Length > 0) {
                        Clipboard.SetText(strData);
                        Console.WriteLine("Copy: " + strData);
                    }
                } else {
                    //Paste
                    strData = Clipboard.GetText();
                    // Pasted text goes in as is, without numeric checks; the column's CellParsing
                    // handler turns it into a rounded number or zero when the edit is committed.
                    DG_EDIT.CurrentCell.Value = strData;
                }
            }
        }
        private void dgTextBox_KeyDown(object sender, KeyEventArgs e) {
            Boolean bUnlockKeyInput = false;
            // Ctrl+C and Ctrl+V pass through; any other Ctrl combination is suppressed.
            if ((e.Modifiers & Keys.Control) == Keys.Control) {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.V) {
                    //Copy and Paste

                } else {
                    bUnlockKeyInput = true;
                }
            } else if ((e.Modifiers & Keys.Shift) == Keys.Shift) {
                //編集系なら
                if (e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) {
                    //Shift+Home or Shift+End 
                } else {
                    bUnlockKeyInput = true;
                }
            } else if ((int)e.KeyCode < 48 || 57 < (int)e.KeyCode) {
                if ((int)e.KeyCode < 96 || 105 < (int)e.KeyCode) {
                    if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Decimal && e.KeyCode != Keys.Subtract && e.KeyCode != Keys.Delete) {
                        if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Home && e.KeyCode != Keys.End) {
                            bUnlockKeyInput = true;
                        }
                    }
                }
            }
            // Handled set to true suppresses the key, so this flag is true exactly when the key is
            // to be blocked.
            e.Handled = bUnlockKeyInput;
        }

        /// <summary>
        /// [dgSmplFile]DataGridView 再設定
        /// </summary>
        private void dgSmplFile_Set() {
            // The grid is cleared first so row i lines up with ARR_SUBTRACT_SMP[i]; the later row
            // lookups depend on that.
            clear_dg(dgSmplFile);
            for (int i = 0; i < ARR_SUBTRACT_SMP.Count; i++) {
                clsSubtractSample cSub = ARR_SUBTRACT_SMP[i];
                dgSmplFile.Rows.Add();
                dgSmplFile.Rows[i].Cells[0].Value = CLS_COMMON.getDisitNumPadding(cSub.iId.ToString(), "0", 3);//No
                dgSmplFile.Rows[i].Cells[1].Value = cSub.sFile;//Filename
                dgSmplFile.Rows[i].Cells[2].Value = cSub.dConc;//Conc.
                dgSmplFile.Rows[i].Cells[3].Value = cSub.dMulti;//Multi
            }
        }

        /// <summary>
        /// [dgAbsAverage]DataGridView 再設定
        /// </summary>
        /// <param name="iRowIdx"></param>
        /// <param name="cAbs"></param>
        private void dgAbsAverage_Set(int iRowIdx, clsAbsDataInfo cAbs) {
            // DEF_STR fills every column when cAbs is null or its average is NaN; the row at
            // iRowIdx has to exist already, because nothing is added here.
            String sId = DEF_STR;
            String sCategory = DEF_STR;
            String sCnt = DEF_STR;
            String sAbs = DEF_STR;
            if (cAbs != null) {
                sId = cAbs.getIdAlphabetStr(true);
                sCategory = cAbs.getCategoryStr(false);
                sCnt = cAbs.countFile().ToString();
                if (!Double.IsNaN(cAbs.Average)) {
                    sAbs = cAbs.Average.ToString();
                }
            }
            dgAbsAverage.Rows[iRowIdx].Cells[0].Value = "File";
            dgAbsAverage.Rows[iRowIdx].Cells[1].Value = sId;
            dgAbsAverage.Rows[iRowIdx].Cells[2].Value = sCategory;
            dgAbsAverage.Rows[iRowIdx].Cells[3].Value = sCnt;
            dgAbsAverage.Rows[iRowIdx].Cells[4].Value = sAbs;
        }

        /// <summary>
        /// [dgSmplFile]DataGridView の選択Indexを取得
        /// </summary>
        /// <returns></returns>
        private int dgSmplFile_getIndex() {
            int Idx = -1;
            // Returns -1 when the grid is empty or nothing is selected; otherwise the first
            // selected row's index.
            if (dgSmplFile.Rows.Count > 0 && dgSmplFile.SelectedRows.Count > 0) {
                Idx = dgSmplFile.SelectedRows[0].Index;
            }
            return Idx;
        }

        /// <summary>
        /// [dgSmplFile]DataGridView からデータ取得
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private String dgSmplFile_getData(int row, int col) {
            String sValue = "";
            // A row or column at or past the end yields an empty string in place of a cell value.
            if (dgSmplFile.Rows.Count <= row) { return sValue; }
            if (dgSmplFile.Columns.Count <= col) { return sValue; }
            sValue = dgSmplFile.Rows[row].Cells[col].Value.ToString();
            return sValue;
        }

        /// <summary>
        /// [dgSmplFile]サンプルファイルを削除します
        /// </summary>
        private bool dgSmplFile_Delete(int idx) {

            bool result = false;
            clsSubtractSample cSub = ARR_SUBTRACT_SMP[idx];
            String strMsg = "Are you sure you want to delete?\r\n[" + cSub.sFile + "]";
            // The sample is removed only after a Yes; the remembered selection is reset, the list
            // is updated, and the grid is rebuilt from it, in that order.
            if (CLS_COMMON.showMsg(strMsg, (int)clsCommon.emMessageType.YNquestion) == DialogResult.Yes) {
                SUBTRACT_SMPL_BEF_IDX = -1;
                ARR_SUBTRACT_SMP.RemoveAt(idx);
                fUpdateArrSubtractSmp();
                dgSmplFile_Set();
                result = true;
            }

            return result;
        }
        /// <summary>
        /// [dgSubBkFile]DragDropイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_DragDrop(object sender, DragEventArgs e) {
            if (CLS_SETUP.AUTORUN_ON) { return; }
            List<String> lstFile = new List<String>();
            lstFile.Clear();
            if (e.Data.GetDataPresent("FileDrop")) {
                string[] arrSelectedFile = (string[])e.Data.GetData("FileDrop", false);

                String strErr = "";

                //配列ソート（リスト変換）
                string[] arrTmp = arrSelectedFile;
                // Background takes exactly one file; several dropped files are rejected as a whole
                // before any of them is checked.
                if (arrTmp.Length > 1) {
                    CLS_COMMON.showMsg("Multiple file has been specified.", (int)clsCommon.emMessageType.Caution);
                    return;
                } else {
                    foreach (string file in arrTmp) {
                        if (fChkEntryDat(file)) {
                            // A valid file is set with a multiplier of 1, so each newly dropped
                            // background starts unweighted.
                            fSetSubBkFile(file, 1d);
                        } else {
                            strErr = strErr + "- " + file + "\r\n";
                        }
                    }
                    if (strErr.Length > 0) {
                        CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + strErr, (int)clsCommon.emMessageType.Caution);
                        return;
                    } else {
                        // The grid is rebuilt only when every dropped file passed fChkEntryDat;
                        // otherwise the invalid paths are listed and the grid is left as it was.
                        dgSubBkFile_Set();
                        dgSubBkFile.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// [dgSubBkFile]DragEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_DragEnter(object sender, DragEventArgs e) {
            // ドラッグするデータの形式が指定したものならばカーソル表示に変更する
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// [dgSubBkFile]DataGridView 再設定
        /// </summary>
        public void dgSubBkFile_Set() {
            // The background grid always holds one row: number "000", the file path, DEF_STR in
            // the concentration column, and the multiplier shown with three decimals.
            clear_dg(dgSubBkFile);

            //setitem
            dgSubBkFile.Rows.Add();
            //添え字Primary(No,0host,1file,2conc,3multi)
            dgSubBkFile.Rows[0].Cells[0].Value = "000";
            dgSubBkFile.Rows[0].Cells[1].Value = SUBTRACTION_DATA.sBackFile;
            dgSubBkFile.Rows[0].Cells[2].Value = DEF_STR;
            dgSubBkFile.Rows[0].Cells[3].Value = SUBTRACTION_DATA.dBkMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
        }

        /// <summary>
        /// [dgSubBkFile]DataGridViewCell表示前に書式設定(カスタム)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            // Same three-decimal rounding as the sample grid, here applied only to the background
            // multiplier column.
            if (dg.Columns[e.ColumnIndex].Name.Equals("clBkMulti")) {
                double dValue = 0;
                Double.TryParse(e.Value.ToString(), out dValue);
                dValue = Math.Round(dValue * 1000) / 1000;
                string dValue_round = dValue.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
                e.Value = dValue_round;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// [tbSubSmlFile]DataGridViewTextBoxCell編集時の設定(小数点以外数値以外入力不可)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            if (e.Control is DataGridViewTextBoxEditingControl) {
                DataGridView dg = (DataGridView)sender;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                // The numeric key filter is attached only while the background multiplier column
                // is edited.
                tb.KeyDown -= new KeyEventHandler(dgTextBox_KeyDown);
                if (dg.CurrentCell.OwningColumn.Name.Equals("clBkMulti")) {
                    tb.KeyDown += new KeyEventHandler(dgTextBox_KeyDown);
                }
            }
        }

        /// <summary>
        /// [dgSubBkFile]DataGridView 書式設定injection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            if (dgSubBkFile[e.ColumnIndex, e.RowIndex].Equals(dgSubBkFile.CurrentCell)) {
                if (dgSubBkFile.CurrentCell.ColumnIndex == 3) {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// [dgSubBkFile]KeyDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                btnSubBkFileClear_Click(sender, e);
            }
        }

        /// <summary>
        /// [dgSubBkFile]値変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubBkFile_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Returns early when no cell is current, and skips every column but 3, the multiplier.
            if (dgSubBkFile.CurrentCell == null) { return; }//イベント抜け
            if (dgSubBkFile.CurrentCell.ColumnIndex != 3) { return; }//MultiColumn以外スルー

            double dVal = 0;
            // A value that fails to parse leaves dVal at 0, and that 0 is stored as the
            // multiplier.
            Double.TryParse(dgSubBkFile.CurrentCell.Value.ToString(), out dVal);

            String sBkFilePath = dgSubBkFile_getData(0, 1);
            //重み付けbkパスと差分リクエストが同じだったら
            if (SUBTRACTION_DATA.sBackFile.Equals(sBkFilePath)) {
                //値が異なる場合は
                if (SUBTRACTION_DATA.dBkMulti != dVal) {
                    Console.WriteLine("Bk Bef:[Multi]=" + SUBTRACTION_DATA.dBkMulti.ToString() + "->" + dVal.ToString());
                    SUBTRACTION_DATA.dBkMulti = dVal;
                }
            }
        }

        /// <summary>
        /// [dgSubBkFile]DataGridView からデータ取得
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private String dgSubBkFile_getData(int row, int col) {
            String sValue = "";
            if (dgSubBkFile.Rows.Count <= row) { return sValue; }
            if (dgSubBkFile.Columns.Count <= col) { return sValue; }
            sValue = dgSubBkFile.Rows[row].Cells[col].Value.ToString();
            return sValue;
        }

        /// <summary>
        /// [dgSubCellFile]DataGridView 書式設定injection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            // Only column 3 of the current cell gets the highlight, matching the single editable
            // multiplier column of the cell grid.
            if (dgSubCellFile[e.ColumnIndex, e.RowIndex].Equals(dgSubCellFile.CurrentCell)) {
                if (dgSubCellFile.CurrentCell.ColumnIndex == 3) {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// [dgSubCellFile]DragDropイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_DragDrop(object sender, DragEventArgs e) {
            if (CLS_SETUP.AUTORUN_ON) { return; }
            List<String> lstFile = new List<String>();
            lstFile.Clear();
            if (e.Data.GetDataPresent("FileDrop")) {
                string[] arrSelectedFile = (string[])e.Data.GetData("FileDrop", false);

                String strErr = "";

                //配列ソート（リスト変換）
                string[] arrTmp = arrSelectedFile;
                // Cell files follow the same single-file rule as the background grid; each new
                // file also starts with a multiplier of 1.
                if (arrTmp.Length > 1) {
                    CLS_COMMON.showMsg("Multiple file has been specified.", (int)clsCommon.emMessageType.Caution);
                    return;
                } else {
                    foreach (string file in arrTmp) {
                        if (fChkEntryDat(file)) {
                            fSetSubCellFile(file, 1d);
                        } else {
                            strErr = strErr + "- " + file + "\r\n";
                        }
                    }
                    if (strErr.Length > 0) {
                        CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + strErr, (int)clsCommon.emMessageType.Caution);
                        return;
                    } else {
                        // The grid is rebuilt from SUBTRACTION_DATA only after every dropped file
                        // has passed the check.
                        dgSubCellFile_Set();
                        dgSubCellFile.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// [dgSubCellFile]DragEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_DragEnter(object sender, DragEventArgs e) {
            // ドラッグするデータの形式が指定したものならばカーソル表示に変更する
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// [dgSubCellFile]CurrentCellChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_CurrentCellChanged(object sender, EventArgs e) {
            if (dgSubCellFile.CurrentCell == null) { return; }

            int iColIdx = dgSubCellFile.CurrentCell.ColumnIndex;
            // Writes the new current column to the console each time it changes; nothing else
            // happens here.
            Console.WriteLine("col:" + iColIdx.ToString());
        }

        /// <summary>
        /// DataGridView 全体の行数を0にします。
        /// </summary>
        private void clear_dg(DataGridView dg) {
            if (dg.Rows.Count > 0) {
                // Rows are removed from the last to the first so each removal leaves the remaining
                // indices unchanged.
                for (int i = dg.Rows.Count - 1; i >= 0; i--) {
                    dg.Rows.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// [dgSubCellFile]DataGridView 再設定
        /// </summary>
        public void dgSubCellFile_Set() {
            clear_dg(dgSubCellFile);

            //setitem
            dgSubCellFile.Rows.Add();
            //添え字Primary(No,0host,1file,2conc,3multi)
            dgSubCellFile.Rows[0].Cells[0].Value = "000";
            // Mirrors the background grid: one row numbered "000" holding the cell file and its
            // multiplier with three decimals.
            dgSubCellFile.Rows[0].Cells[1].Value = SUBTRACTION_DATA.sCellFile;
            dgSubCellFile.Rows[0].Cells[2].Value = DEF_STR;
            dgSubCellFile.Rows[0].Cells[3].Value = SUBTRACTION_DATA.dCellMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
        }

        /// <summary>
        /// [dgSubCellFile]DataGridViewCell表示前に書式設定(カスタム)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            // Rounding and the zero fallback work as in the other grids, here only for the cell
            // multiplier column.
            if (dg.Columns[e.ColumnIndex].Name.Equals("clCellMulti")) {
                double dValue = 0;
                Double.TryParse(e.Value.ToString(), out dValue);
                dValue = Math.Round(dValue * 1000) / 1000;
                string dValue_round = dValue.ToString(CLS_COMMON.getFormatStrDecimalValue(3));
                e.Value = dValue_round;
                e.ParsingApplied = true;
            }
        }
        /// <summary>
        /// [dgSubCellFile]DataGridViewTextBoxCell編集時の設定(小数点以外数値以外入力不可)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            if (e.Control is DataGridViewTextBoxEditingControl) {
                DataGridView dg = (DataGridView)sender;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(dgTextBox_KeyDown);
                if (dg.CurrentCell.OwningColumn.Name.Equals("clCellMulti")) {
                    tb.KeyDown += new KeyEventHandler(dgTextBox_KeyDown);
                }
            }
        }

        /// <summary>
        /// [dgSubCellFile]KeyDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                btnSubCellFileClear_Click(sender, e);
            }
        }

        /// <summary>
        /// [dgSubCellFile]値変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgSubCellFile_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Same write-back rule as the background grid: column 3 only, unparseable text becomes
            // 0, and dCellMulti changes only when the row's path equals sCellFile.
            if (dgSubCellFile.CurrentCell == null) { return; }//イベント抜け
            if (dgSubCellFile.CurrentCell.ColumnIndex != 3) { return; }//MultiColumn以外スルー

            double dVal = 0;
            Double.TryParse(dgSubCellFile.CurrentCell.Value.ToString(), out dVal);

            String sCellFilePath = dgSubCellFile_getData(0, 1);
            //重み付けcellパスと差分リクエストが同じだったら
            if (SUBTRACTION_DATA.sCellFile.Equals(sCellFilePath)) {
                //値が異なる場合は
                if (SUBTRACTION_DATA.dCellMulti != dVal) {
                    Console.WriteLine("Cell Bef:[Multi]=" + SUBTRACTION_DATA.dCellMulti.ToString() + "->" + dVal.ToString());
                    SUBTRACTION_DATA.dCellMulti = dVal;
                }
            }
        }

        /// <summary>
        /// [dgSubCellFile]DataGridView からデータ取得
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private String dgSubCellFile_getData(int row, int col) {
            String sValue = "";
            if (dgSubCellFile.Rows.Count <= row) { return sValue; }
            if (dgSubCellFile.Columns.Count <= col) { return sValue; }
            sValue = dgSubCellFile.Rows[row].Cells[col].Value.ToString();
            return sValue;
        }

        /// <summary>
        /// [dgSubCellFile]DataGridView 歯抜け
        /// </summary>
        /// <param name="bEnable"></param>
        private void dgSubCellFile_SetEnabled(bool bEnable) {
            // Turning header visual styles off lets the custom header color show; when enabled
            // again, the visual styles take the headers back, so the grey set here no longer
            // shows.
            dgSubCellFile.EnableHeadersVisualStyles = bEnable;
            if (bEnable == false) {
                dgSubCellFile_SetHeaderColor(SystemColors.ActiveBorder);
                // Disabled is shown by greying both the header text and the cell text; the grid's
                // Enabled property itself is not changed.
                dgSubCellFile.ForeColor = SystemColors.ActiveBorder;
            } else {
                dgSubCellFile.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// [dgSubCellFile]DataGridView HeaderCellカラー設定
        /// </summary>
        /// <param name="color"></param>
        private void dgSubCellFile_SetHeaderColor(Color color) {
            for (int i = 0; i < dgSubCellFile.Columns.Count; i++) {
                dgSubCellFile.Columns[i].HeaderCell.Style.ForeColor = color;
            }
        }

        /// <summary>
        /// [pnlInformation]x
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInfoClose_Click(object sender, EventArgs e) {
            // The information panel is hidden and disabled together so it neither shows nor takes
            // input.
            pnlInformation.Visible = false;
            pnlInformation.Enabled = false;
        }

        /// <summary>
        /// [btnDebug]x
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDebClose_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// [btnDebClear]クリアボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDebClear_Click(object sender, EventArgs e) {
            txtDebug.Text = "";
        }

        /// <summary>
        /// [tmMemory]MemorySizeを取得、画面設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmMemory_Tick(object sender, EventArgs e) {
            // Each tick refreshes the memory display; an empty argument is passed on each call.
            fSetTotalMem("");
        }

        /// <summary>
        /// [tmAuto]Autoモード表示、自動平均化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmAuto_Tick(object sender, EventArgs e) {
            String strMsg = "";
            Boolean bUpdatePlot = true;
            // AUTORUN_PRC_FLG guards against a second tick starting a run while one is still busy,
            // and it is cleared once averaging returns.
            if (CLS_SETUP.AUTORUN_PRC_FLG) { return; }
            CLS_SETUP.AUTORUN_PRC_FLG = true;

            pnlInformation.Visible = false;
            pnlInformation.Enabled = false;
            // Refresh repaints the form at once so the hidden panel and new status show before the
            // blocking work below.
            this.Refresh();

            strMsg = "[Autorun-mode] Averaging...";
            fSetStatuslbl(strMsg);
            fSetAutoStatus(strMsg);
            pnlAuto.Refresh();
            // The one-second sleep runs on the UI thread, so the form stays frozen until it ends
            // and averaging finishes.
            System.Threading.Thread.Sleep(1000);
            bUpdatePlot = fAveragingPrc();
            CLS_SETUP.AUTORUN_PRC_FLG = false;

            strMsg = "[Autorun-mode] Averaging...Done.";
            fSetStatuslbl(strMsg);
            fSetAutoStatus(strMsg);

            // The plot and information are redrawn and the status set to "Waiting..." only when
            // averaging reports something to update; otherwise the "Done." status stays.
            if (bUpdatePlot) {
                uclPlt.setPlotColor();
                uclPlt.setListPlotFile();
                uclPlt.drawPlot();
                txtInformation.Text = "";
                fSetInformation(clsInvisibleForm.emInformationMode.Standard, CLS_SETUP.ARR_NO_STANDARD_INFO);
                if (uclPlt.PLOT_EXCERPT > 0) { uclPlt.drawPlotEx(); }

                strMsg = "[Autorun-mode] Waiting...";
                fSetStatuslbl(strMsg);
                fSetAutoStatus(strMsg);

            }
        }

    }
}
