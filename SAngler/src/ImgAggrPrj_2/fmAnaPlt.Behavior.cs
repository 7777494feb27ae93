/*
 * Runs the analysis form's background output jobs and drives its file grids, chart redraws and
 * status bar. fSetOutputData copies the enabled analysis entries and the output settings into
 * m_cOutput, which fOutputPltAnalysis and fOutputGuinierResult read on the worker thread to write
 * files while posting progress text. m_arrAnalysisList is the shared source for both grids and the
 * chart, and on Guinier forms m_arrAnaGuiResult is removed from at the same index so the two lists
 * stay aligned. m_bInsert mutes the grid edit handlers while rows are rebuilt, and chart redraws
 * sit between paired BeginControlUpdate and EndControlUpdate calls.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// ※ Analysis用フォームのBackGroundWorkerイベント及び挙動処理
    /// </summary>
    public partial class fmAnaPlt : Form
    {
        /// <summary>Analysis出力処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        /// <returns>処理結果</returns>
        private bool fOutputPltAnalysis(object sender, DoWorkEventArgs e)
        {
            bool rslt = false;

            BackgroundWorker wk = (BackgroundWorker)sender;
            string sOut = "";
            string sMsg = "";

            List<string> _log = new List<string>();
            string date = "";

            _log.Clear();

            // A millisecond timestamp is written to the console when the job starts, separate from
            // the file log.
            sMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> Output data Start";
            Console.WriteLine(sMsg);

            // If the cancel check fails, the method returns false before any file is written.
            if (!fChkRunProcCancel(wk, e))
            {
                return rslt;
            }


            // 個別出力
            if (m_cOutput.bIndiv)
            {
                // The first report carries a [max] field holding the item count, a caption and a
                // [vis] marker, all separated by tabs; later reports carry only a caption until
                // the collect step switches to [notvis].
                sOut = "[max]" + m_cOutput.arrList.Count.ToString() +
                       "\t[cap]Output individual data...\t[vis]";
                wk.ReportProgress(0, sOut);

                // m_cOutput.arrList holds only the entries that were enabled when fSetOutputData
                // ran, so its count can be smaller than the grid's row count.
                for (int i = 0; i < m_cOutput.arrList.Count; i++)
                {
                    // Each item takes a fresh seconds-resolution timestamp, so items written in a
                    // long run can carry different times.
                    date = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                    // Only Guinier entries get a result object; every other class is passed a null
                    // result.
                    clsAnaGuiResult g = null;
                    if ((m_cOutput.arrList[i].emClass).Equals(emAnaPltMode.Guinier))
                    {
                        g = m_cOutput.arrResult[i];
                    }

                    // A failed write sets e.Cancel so the worker completes as cancelled, and the
                    // remaining items and the collect step are skipped.
                    if (!CLS_OUTPUT.outputIndivAnalysisData(date,
                                                            m_cOutput.sPath,
                                                            m_cAnaFrmData.emState,
                                                            m_cOutput.arrList[i],
                                                            g))
                    {
                        e.Cancel = true;
                        return rslt;
                    }


                    sOut = "[cap]Output individual data...";
                    // The first argument is the item index, not a percentage; with 3 items the
                    // loop reports 0, 1 and 2, and the line after the loop reports 3.
                    wk.ReportProgress(i, sOut);

                    // Each item pauses the worker for 250 ms, so N items add at least (N + 1) ×
                    // 250 ms to the individual pass.
                    Thread.Sleep(250);
                }

                sOut = "[cap]Output individual data...";
                wk.ReportProgress(m_cOutput.arrList.Count, sOut);

                Thread.Sleep(250);
            }


            // 集計出力
            if (m_cOutput.bCollect)
            {
                // The collected output is written once for the whole set, after all individual
                // files when both options are on.
                date = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                // ※ 集計出力
                if (!CLS_OUTPUT.outputCollectAnalysisData(date,
                                                          m_cOutput.sPath,
                                                          m_cAnaFrmData.emState,
                                                          m_cOutput))
                {
                    e.Cancel = true;
                    return rslt;
                }


                sOut = "[cap]Output collected data...\t[notvis]";
                wk.ReportProgress(0, sOut);

                Thread.Sleep(250);
            }

            // The completion caption is posted only when every enabled step succeeded; the early
            // returns skip it.
            sOut = "[cap]All Complete!\t[notvis]";
            wk.ReportProgress(0, sOut);

            Thread.Sleep(250);

            // The return value is discarded by the DoWork handler, so callers detect failure
            // through e.Cancel, not through this result.
            rslt = true;

            return rslt;
        }

        /// <summary>Guinier出力</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        /// <returns>処理結果</returns>
        private bool fOutputGuinierResult(object sender, DoWorkEventArgs e)
        {
            bool rslt = false;

            BackgroundWorker wk = (BackgroundWorker)sender;
            string sOut = "";
            string sMsg = "";

            List<string> _log = new List<string>();
            string date = "";

            _log.Clear();

            // Same sequence as fOutputPltAnalysis, but it has no individual pass; only the
            // collected Guinier result file is produced.
            sMsg = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss fff") + " --> Output Result Start";
            Console.WriteLine(sMsg);

            if (!fChkRunProcCancel(wk, e))
            {
                return rslt;
            }


            // 集計出力
            if (m_cOutput.bCollect)
            {
                // When bCollect is false, nothing is written, yet the method still reports
                // completion and returns true.
                date = CLS_COMMON.getDate("yyyy/MM/dd", "HH:mm:ss");

                if (!CLS_OUTPUT.outputCollectGuinierResult(date,
                                                           m_cOutput.sPath,
                                                           m_cOutput))
                {
                    // A failed collect write cancels the worker so it completes as cancelled.
                    e.Cancel = true;
                    return rslt;
                }


                sOut = "[cap]Output collected data...\t[notvis]";
                wk.ReportProgress(0, sOut);

                Thread.Sleep(250);
            }

            sOut = "[cap]All Complete!\t[notvis]";
            wk.ReportProgress(0, sOut);

            Thread.Sleep(250);

            rslt = true;

            return rslt;
        }


        /// <summary>outputArrayにデータをセットする</summary>
        private void fSetOutputData()
        {
            // Must run before an output job starts, because both output methods read only
            // m_cOutput and never the live lists.
            string sPath = "";

            // 個別に作る
            sPath = CLS_COMMON.chkPathEnd(m_cSettingInfo.sOutPath);

            // The output folder comes from the settings after CLS_COMMON.chkPathEnd adjusts its
            // ending, so later code can append file names to it.
            m_cOutput.sPath = sPath;

            // Both lists are cleared first so that repeated runs do not accumulate entries from
            // earlier runs.
            m_cOutput.arrList.Clear();
            m_cOutput.arrResult.Clear();

            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                // Unchecked rows are left out of the output entirely.
                if (!m_arrAnalysisList[i].bEnable)
                {
                    continue;
                }

                clsAnalysisInfo a = m_arrAnalysisList[i];
                m_cOutput.arrList.Add(a);

                if ((a.emClass).Equals(emAnaPltMode.Guinier))
                {
                    // Indexing m_arrAnaGuiResult with the analysis-list index i relies on the two
                    // lists being index-aligned.
                    clsAnaGuiResult g = m_arrAnaGuiResult[i];
                    m_cOutput.arrResult.Add(g);
                }
            }

            // The individual and collect flags are copied as they stand at this moment, so changes
            // made to the settings later do not affect a job already prepared.
            m_cOutput.bIndiv = m_cSettingInfo.bOutIndiv;

            m_cOutput.bCollect = m_cSettingInfo.bOutCollect;

            // The collect file name is reset to an empty string, so it stays empty whenever
            // collected output is off.
            m_cOutput.sCollectFile = "";
            // 集計用ファイル名
            if (m_cSettingInfo.bOutCollect)
            {
                // The name is the configured base name with the first entry of SAVE_FILE_EXTENSION
                // appended.
                m_cOutput.sCollectFile = m_cSettingInfo.sOutCollect + CLS_SETUP.SAVE_FILE_EXTENSION[0];
            }
        }

        /// <summary>arrAnaListInfoを削除する</summary>
        private void fDelArrAnaListInfo()
        {
            // With an empty shared list, the method returns before the main form's list is
            // refreshed.
            int iCnt = CLS_ANAPLT.getCountData();
            if (iCnt == 0)
            {
                return;
            }

            for (int i = 0; i < iCnt; i++)
            {
                // An entry matches only when both its window handle and its name equal this
                // form's; only the first match is removed.
                if (m_cAnaFrmData.hwndFrm.Equals(CLS_ANAPLT.m_arrAnaInfo[i].hwndFrm)
                    && m_cAnaFrmData.sName.Equals(CLS_ANAPLT.m_arrAnaInfo[i].sName))
                {
                    // The break is needed because removal shifts the later entries down while iCnt
                    // stays fixed.
                    CLS_ANAPLT.delArrAnaListInfo(i);
                    break;
                }
            }

            ((fmMain)FORM_MAIN).fUpdateAnaPltList();
        }


        // ****************************
        // ステータスバー処理
        // ****************************
        /// <summary>ステータスバーのStatusテキストを出力する</summary>
        /// <param name="status">出力メッセージ</param>
        private void fSetStatuslbl(string status)
        {
            // The status text is replaced outright, not appended to.
            tsStatus.Text = status;
        }

        /// <summary>ステータスバーのTotalMemoryテキストを出力する</summary>
        /// <param name="def">text</param>
        private void fSetTotalMem(string def = "")
        {
            // The memory text is built first and then blanked unless debug mode is on, so outside
            // debug the label always ends up empty.
            tsMem.Text = "TotalMemory: ";
            if (def.Length == 0)
            {
                // An empty def means the current value from CLS_COMMON.getMemoryInfo is shown with
                // a " byte." suffix; any other text is shown as given.
                tsMem.Text += CLS_COMMON.getMemoryInfo() + " byte.";
            }
            else {
                tsMem.Text += def;
            }

            if (!m_bDebug)
            {
                tsMem.Text = "";
            }
        }
        // ****************************


        // ****************************
        // BackGroundWorker
        // ****************************
        /// <summary>Analysis出力処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void bwOutputAnalysis_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker wk = (BackgroundWorker)sender;

            // The boolean result is not used here; failure reaches RunWorkerCompleted only through
            // e.Cancel.
            fOutputPltAnalysis(sender, e);
        }

        /// <summary>(Guinier)出力処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void bwOutputGuinierResult_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker wk = (BackgroundWorker)sender;

            // Runs the collected Guinier result output on the worker thread.
            fOutputGuinierResult(sender, e);
        }

        /// <summary>(Guinier)Autorg一括処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void bwAutorgAll_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker wk = (BackgroundWorker)sender;

            // Runs fAutorgAll on the worker thread with the same sender and event arguments.
            fAutorgAll(sender, e);
        }
        // ****************************


        /// <summary>Enter処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void control_Enter(object sender, EventArgs e)
        {
            // Highlights the focused input control; control_Leave restores the standard window
            // colour.
            Control c = (Control)sender;
            //変更する
            c.BackColor = Color.LemonChiffon;
            c.Select();
        }

        /// <summary>Exit処理(色)元に戻す</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void control_Leave(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            c.BackColor = SystemColors.Window;
        }

        /// <summary>NumericUpdown(Leave)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ntb_Leave(object sender, EventArgs e)
        {
            // A NumericUpDown can lose focus with its text cleared; writing Value back keeps the
            // displayed text and the numeric value in agreement.
            NumericUpDown p = (NumericUpDown)sender;
            if (p.Text.Trim().Length == 0)
            {
                p.Text = p.Value.ToString();
            }

            control_Leave(sender, e);
        }


        // ******************************
        // 描画停止・開始(DataGridView用)
        // ******************************
        /// <summary>指定コントロールの再描画停止</summary>
        /// <param name="control"></param>
        public static void BeginControlUpdate(Control control)
        {
            //再描画停止
            SendMessage(
                new System.Runtime.InteropServices.HandleRef(control, control.Handle), WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>指定コントロールの再描画再開</summary>
        /// <param name="control"></param>
        public static void EndControlUpdate(Control control)
        {
            //再描画再開
            SendMessage(
                new System.Runtime.InteropServices.HandleRef(control, control.Handle), WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // WM_SETREDRAW with wParam 0 suspends painting and with 1 resumes it; resuming does
            // not repaint by itself, so Invalidate forces one. Each BeginControlUpdate must be
            // paired with this call or the control stays frozen.
            control.Invalidate();
        }
        // ******************************


        /// <summary>Fileリスト(DataGridView)</summary>
        private void dgPltFileList_Set()
        {
            // Painting is suspended for the whole rebuild so that rows are not drawn one by one.
            BeginControlUpdate(dgPltFileList);

            // 全削除
            dgPltList_Clear(dgPltFileList);


            // While m_bInsert is true, the dirty-state and value-changed handlers return at once,
            // so filling the checkbox column does not trigger redraws.
            m_bInsert = true;

            // ※ Analysisファイルリストの操作
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                // The grid was just cleared, so row i corresponds to analysis entry i; other
                // handlers rely on this alignment.
                clsAnalysisInfo a = m_arrAnalysisList[i];

                try
                {
                    dgPltFileList.Rows.Add();

                    dgPltFileList.Rows[i].Cells[0].Value = a.bEnable; // Checkbox
                    dgPltFileList.Rows[i].Cells[1].Value = a.sId;
                    // Entries that are not the standard get a blank 15×15 bitmap; the standard
                    // entry gets the circle icon, and the blank bitmap is disposed before it is
                    // replaced.
                    Bitmap b = new Bitmap(15, 15);
                    if (a.bStd)
                    {
                        b.Dispose();
                        b = Properties.Resources.ico_circle;
                    }

                    dgPltFileList.Rows[i].Cells[2].Value = b; // STDマーク

                    // サンプル枠
                    dgPltFileList.Rows[i].Cells[3].Value = fGetSampleBmp(a.iColor);

                    dgPltFileList.Rows[i].Cells[4].Value = a.sFileName;

                    // Factor, multiplier and concentration are formatted with the same number of
                    // decimals, taken from CLS_OUTPUT.DigitConcFactor.
                    dgPltFileList.Rows[i].Cells[5].Value = a.cShowData.dFactor.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                    dgPltFileList.Rows[i].Cells[6].Value = a.cShowData.dMulti.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                    dgPltFileList.Rows[i].Cells[7].Value = a.cShowData.dConc.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                }
                catch (Exception ex)
                {
                    // A failing row shows a message and the loop continues with the next entry.
                    CLS_COMMON.showMsg(ex.Message, 0);
                }
            }

            // Resetting the cached index to -1 makes the next selection change treat any row as
            // new.
            m_iFileListSelectIndex = -1;
            dgPltFileList.ClearSelection();

            // Edit handling is enabled again only after all rows are filled.
            m_bInsert = false;

            EndControlUpdate(dgPltFileList);
        }

        /// <summary>Hideリスト(DataGridView)</summary>
        private void dgPltHideList_Set()
        {
            // 全削除
            dgPltList_Clear(dgPltHideList);

            // iCnt packs the rows: if entry 0 is disabled and entry 1 is enabled, hide-list row 0
            // shows entry 1, so row numbers here do not match analysis-list indices.
            int iCnt = 0;
            // ※ Analysisファイルリストの操作
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                clsAnalysisInfo a = m_arrAnalysisList[i];

                try
                {
                    // Only checked entries appear; this grid has no checkbox or multiplier column,
                    // so its columns are shifted relative to the file list.
                    if (a.bEnable)
                    {
                        dgPltHideList.Rows.Add();

                        dgPltHideList.Rows[iCnt].Cells[0].Value = a.sId;
                        Bitmap b = new Bitmap(15, 15);
                        if (a.bStd)
                        {
                            b.Dispose();
                            b = Properties.Resources.ico_circle;
                        }

                        dgPltHideList.Rows[iCnt].Cells[1].Value = b; // STDマーク

                        // サンプル枠
                        dgPltHideList.Rows[iCnt].Cells[2].Value = fGetSampleBmp(a.iColor);

                        dgPltHideList.Rows[iCnt].Cells[3].Value = a.sFileName;

                        dgPltHideList.Rows[iCnt].Cells[4].Value = a.cShowData.dFactor.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                        dgPltHideList.Rows[iCnt].Cells[5].Value = a.cShowData.dConc.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));

                        iCnt++;
                    }
                }
                catch (Exception ex)
                {
                    CLS_COMMON.showMsg(ex.Message, 0);
                }
            }

            dgPltHideList.ClearSelection();
        }

        /// <summary>FileリストのSTDマーク部をセットする</summary>
        private void dgPltFileList_BaseSet()
        {
            // ※ Analysisファイルリストの操作
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                // Refreshes only the standard-mark column, assuming the file grid rows still match
                // m_arrAnalysisList one-to-one.
                try
                {
                    Bitmap b = new Bitmap(15, 15);
                    if (m_arrAnalysisList[i].bStd)
                    {
                        b.Dispose();
                        b = Properties.Resources.ico_circle;
                    }

                    dgPltFileList.Rows[i].Cells[2].Value = b; // STDマーク
                }
                catch (Exception ex)
                {
                    CLS_COMMON.showMsg(ex.Message, 0);
                }
            }
        }

        /// <summary>DataGridViewクリア関数</summary>
        /// <param name="dg">クリア対処DataGridView</param>
        private void dgPltList_Clear(DataGridView dg)
        {
            // Rows are removed from the last to the first so the remaining indices stay valid
            // while the loop runs.
            if (dg.Rows.Count > 0)
            {
                for (int i = (dg.Rows.Count - 1); i >= 0; i--)
                {
                    dg.Rows.RemoveAt(i);
                }
            }
        }

        /// <summary>Fileリスト(DataGridView)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_DragEnter(object sender, DragEventArgs e)
        {
            // Every drop effect is accepted; the drop handler itself checks for file-drop data.
            e.Effect = DragDropEffects.All;
        }

        /// <summary>Fileリスト(DataGridView)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_DragDrop(object sender, DragEventArgs e)
        {
            List<string> al = new List<string>();

            al.Clear();

            // Controls stay disabled while the dropped files are loaded and the chart is redrawn.
            fSetCtrl_Enabled(false);

            // A drop without file-drop data skips loading but still runs the redraw below.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] s = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                string sErr = "";
                List<string> tl = new List<string>();
                // CLS_COMMON.sortList puts the dropped paths into tl, and sErr carries the error
                // text when it fails.
                if (!CLS_COMMON.sortList(s, ref tl, ref sErr))
                {
                    CLS_COMMON.showMsg(sErr, 0);
                    // After a sort error the controls are enabled again before returning.
                    fSetCtrl_Enabled(true);
                    return;
                }

                // The sorted paths are registered in one call, so they are added in sorted order,
                // not in drop order.
                fEntryAnaFileList(tl.ToArray());
            }

            pnlAction_Show(true);

            // ※ アニメーションの表示
            BeginControlUpdate(this.chtMain);
            // The plot and the Guinier lines are drawn while chart painting is suspended; the
            // scale area is set after painting resumes.
            fDrawPlot();
            fDrawGuinierLine();
            EndControlUpdate(this.chtMain);

            fSetScaleArea();

            pnlAction_Show(false);

            fSetCtrl_Enabled(true);
        }

        /// <summary>Fileリスト(DataGridView)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }


            // Changes made while the grid is being filled are ignored.
            if (m_bInsert)
            {
                return;
            }

            // A checkbox edit normally commits only when the cell loses focus; committing at once
            // makes CellValueChanged fire on the click itself.
            if ((dgPltFileList.CurrentCellAddress.X == 0) && 
                (dgPltFileList.IsCurrentCellDirty))
            {
                dgPltFileList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>Fileリスト(CellValueChanged)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }


            if (m_bInsert)
            {
                return;
            }


            // Only a checkbox change in column 0 causes a redraw; edits to other columns are
            // handled in CellEndEdit.
            if (e.ColumnIndex == 0)
            {
                pnlAction_Show(true);

                // 描画処理
                BeginControlUpdate(this.chtMain);
                // The grid and m_arrAnalysisList are synchronised before drawing, so the plot
                // reflects the new check state.
                fSetArrAnalysisListToDG();
                fDrawPlot();

                fDrawGuinierLine();

                fSetScaleArea();
                EndControlUpdate(this.chtMain);

                pnlAction_Show(false);
            }
        }

        /// <summary>DataGridViewCellFormatting</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Columns 5 and 7 are the editable factor and concentration cells; only the current
            // cell gets the input highlight.
            if (dgPltFileList[e.ColumnIndex, e.RowIndex].Equals(dgPltFileList.CurrentCell))
            {
                // 入力項目の色
                if (dgPltFileList.CurrentCell.ColumnIndex == 5)
                {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }

                if (dgPltFileList.CurrentCell.ColumnIndex == 7)
                {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }
        
        /// <summary>DataGridViewCellParsing</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor")
                || dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
            {
                double val = 0;
                // Text that does not parse leaves val at 0, so invalid input is stored as 0.
                double.TryParse(e.Value.ToString(), out val);

                // Rounds to three decimals: 1.23456 × 1000 = 1234.56, which rounds to 1235 and
                // gives 1.235; Math.Round rounds midpoint values to even, so 1234.5 becomes 1234.
                val = Math.Round(val * 1000) / 1000;

                string sVal = val.ToString(CLS_COMMON.getFormatStrDecimalValue(CLS_OUTPUT.DigitConcFactor));
                e.Value = sVal;

                // ParsingApplied tells the grid to keep this formatted string as the cell value
                // instead of parsing the input itself.
                e.ParsingApplied = true;
            }
        }

        /// <summary>DataGridViewCellBeginEdit</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor")
                || dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
            {
                double d = 0;
                // If the old value does not parse, m_dBefValueDatagrid keeps whatever value was
                // stored before.
                if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out d))
                {
                    m_dBefValueDatagrid = d;
                }
            }
        }

        /// <summary>DataGridViewCellEndEdit</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // CellEndEdit compares the new value with the one stored in CellBeginEdit; an edit
            // that keeps the same value does nothing.
            if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor"))
            {
                double d = 0;
                if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out d))
                {
                    if (d != m_dBefValueDatagrid)
                    {
                        // Factor値更新
                        BeginControlUpdate(this.chtMain);

                        // A changed factor causes the grid to be synchronised, the plot to be
                        // updated and the form state to be set to Factor, which the title then
                        // shows.
                        fSetArrAnalysisListToDG();
                        fUpdatePlot();

                        EndControlUpdate(this.chtMain);

                        m_cAnaFrmData.emState = emStdState.Factor;
                        fmAnaPlt_SetTitle();
                    }
                }
            }
            else if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
            {
                double d = 0;
                if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out d))
                {
                    if (d != m_dBefValueDatagrid)
                    {
                        // Conc値更新
                        BeginControlUpdate(this.chtMain);

                        // A changed concentration does not redraw the plot; on Guinier forms it is
                        // copied into the result data and the result panel is refreshed.
                        fSetArrAnalysisListToDG();

                        EndControlUpdate(this.chtMain);

                        if ((m_cAnaFrmData.emClass).Equals(emAnaPltMode.Guinier))
                        {
                            fSetConcArrGuiResultData();

                            // The scroll handler is called with nulls only to refresh the result
                            // panel for the current scroll position.
                            sbvGuiResult_Scroll(null, null);
                        }
                    }
                }
            }
        }

        /// <summary>DataGridViewEditingControlShowing</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one text editing control for several cells.
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dg = (DataGridView)sender;

                DataGridViewTextBoxEditingControl _t =
                    (DataGridViewTextBoxEditingControl)e.Control;

                // Detaching before attaching stops the handler from being added twice, and it also
                // removes the digit filter when a cell from another column is edited.
                _t.KeyPress -=
                    new KeyPressEventHandler(dgTextBox_KeyPress);

                if (dgPltFileList.CurrentCell.OwningColumn.Name.Equals("clFactor")
                    || dgPltFileList.CurrentCell.OwningColumn.Name.Equals("clConc")) {
                    _t.KeyPress +=
                        new KeyPressEventHandler(dgTextBox_KeyPress);
                }
            }
        }

        /// <summary>DataGridViewCellContentClick</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row have RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView dg = (DataGridView)sender;
            if (dg.Columns[e.ColumnIndex].Name.Equals("clStd"))
            {
                //-----
                // ※ Std処理
                //-----
                fSetBaseArrList(e.RowIndex);
                // After the standard row changes, only the standard-mark column is redrawn.
                dgPltFileList_BaseSet();
            }
            else if (dg.Columns[e.ColumnIndex].Name.Equals("clColor"))
            {
                //-----
                // ※ Color処理
                //-----
                clsAnalysisInfo no = m_arrAnalysisList[e.RowIndex];

                // The colour dialog opens with the entry's current colour index; the choice is
                // read back from CLS_COLORTABLE.m_iSelectIndex.
                fmColorPallet f = new fmColorPallet(CLS_LOG, CLS_SETUP,
                                                    CLS_COLORTABLE, false,
                                                    no.iColor, m_bDebug);

                DialogResult ret = f.ShowDialog();
                f.Dispose();
                f = null;
                if (ret == DialogResult.OK)
                {
                    if (no.iColor != CLS_COLORTABLE.m_iSelectIndex)
                    {
                        no.iColor = CLS_COLORTABLE.m_iSelectIndex;
                        // The changed entry is written back at the same position, so the list
                        // order stays the same.
                        m_arrAnalysisList.RemoveAt(e.RowIndex);
                        m_arrAnalysisList.Insert(e.RowIndex, no);
                    }

                    // Both grids and the chart are rebuilt after OK, even when the same colour was
                    // chosen.
                    dgPltFileList_Set();
                    dgPltHideList_Set();
                    btnChtDraw_Click(null, null);
                }
            }
        }

        /// <summary>DataGridViewSelectionChanged</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_SelectionChanged(object sender, EventArgs e)
        {
            // With no selection, the cached index is reset and the result panel is given an empty
            // id.
            if (dgPltFileList.SelectedRows.Count == 0)
            {
                m_iFileListSelectIndex = -1;

                pnlGuiResult_Select("");
                return;
            }

            int ri = dgPltFileList.SelectedRows[0].Index;
            if (ri < 0)
            {
                return;
            }

            // The cache stops the result panel from being refreshed again when the same row is
            // selected again.
            if (m_iFileListSelectIndex != ri)
            {
                m_iFileListSelectIndex = dgPltFileList.SelectedRows[0].Index;

                // The grid row index is used directly as the analysis-list index, which relies on
                // the rows matching the list.
                pnlGuiResult_Select(m_arrAnalysisList[m_iFileListSelectIndex].sId);
            }
        }

        /// <summary>DataGridViewMouseClick</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_MouseClick(object sender, MouseEventArgs e)
        {
            // The right-click context menu is offered only on Guinier forms.
            if ((e.Button).Equals(MouseButtons.Right))
            {
                if (!(m_cAnaFrmData.emClass).Equals(emAnaPltMode.Guinier))
                {
                    return;
                }

                int ri = -1;
                if (!dgPltFileList_CheckSelect(sender, e, ref ri))
                {
                    return;
                }

                if (ri < 0)
                {
                    return;
                }

                BeginControlUpdate(dgPltFileList);

                dgPltFileList.ClearSelection();
                // Only the clicked row stays selected, so the menu acts on the row under the
                // pointer.
                dgPltFileList.Rows[ri].Selected = true;

                EndControlUpdate(dgPltFileList);

                cntMnGuiAna_SetMenu();

                // Cursor.Position is in screen coordinates, which the context menu's Show(Point)
                // overload expects.
                Point p = Cursor.Position;
                this.cntMnGuiAna.Show(p);
            }
        }

        /// <summary>Fileリストの選択チェック</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        /// <param name="retRowIndex">選択インデックスの取得</param>
        /// <returns>選択されているか(true：正常 false：異常)</returns>
        private bool dgPltFileList_CheckSelect(object sender, MouseEventArgs e, ref int retRowIndex)
        {
            bool rslt = false;

            retRowIndex = -1;

            DataGridView dg = (DataGridView)sender;

            DataGridView.HitTestInfo hit = dg.HitTest(e.X, e.Y);
            DataGridViewHitTestType type = hit.Type;

            // Only a hit on a data cell counts; clicks on headers or empty space return false with
            // the index left at -1.
            if (type == DataGridViewHitTestType.Cell)
            {
                rslt = true;

                retRowIndex = hit.RowIndex;
            }


            return rslt;
        }

        /// <summary>Fileリスト(DataGridView)Delete</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgPltFileList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Pressing Delete in the grid runs the same path as the delete button, confirmation
            // included.
            if (e.KeyCode == Keys.Delete)
            {
                btnListDelete_Click(sender, e);
            }
        }

        /// <summary>Fileリスト(DataGridView)削除処理(確認メッセージあり)</summary>
        /// <param name="idx">指定INDEX</param>
        /// <returns>削除ＯＫ：true 削除ＮＧ：false</returns>
        private bool dgPltFileList_Delete(int idx)
        {
            bool rslt = false;

            clsAnalysisInfo a = m_arrAnalysisList[idx];

            String msg = "Are you sure you want to delete?\r\n[" + a.sFileName + "]";

            // Nothing is removed unless the confirmation dialog returns Yes.
            if (CLS_COMMON.showMsg(msg, 3) == DialogResult.Yes)
            {
                m_arrAnalysisList.RemoveAt(idx);

                if ((m_cAnaFrmData.emClass).Equals(emAnaPltMode.Guinier))
                {
                    // On Guinier forms the result is removed at the same index so both lists stay
                    // aligned.
                    m_arrAnaGuiResult.RemoveAt(idx);
                }

                rslt = true;
            }

            return rslt;
        }


        /// <summary>値Tbox (KeyPress)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows only digits, backspace, '.' and '-'; their order is not checked, so text such
            // as "1-.2" gets through and becomes 0 in CellParsing.
            if (((e.KeyChar < '0') || ('9' < e.KeyChar)) &&
                ((e.KeyChar != '\b') && (e.KeyChar != '.') && (e.KeyChar != '-')))
            {
                e.Handled = true;
            }
        }

        /// <summary>Panel1(Resize)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void spcnBkHorizontal_Panel1_Resize(object sender, EventArgs e)
        {
            // ※ 中央に配置
            this.pnlAction.Left = (spcnBkHorizontal.Panel1.Width - this.pnlAction.Width) / 2;
            // Centres the action panel; for example, a panel width of 800 and an action panel
            // width of 200 give Left = 300.
            this.pnlAction.Top = (spcnBkHorizontal.Panel1.Height - this.pnlAction.Height) / 2;
        }

        /// <summary>Panel2(Resize)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void spcnBkHorizontal_Panel2_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>右Panel(控除機能)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnAnaHideR_Click(object sender, EventArgs e)
        {
            // The toggle flips the flag, sets the arrow icon that points the other way, collapses
            // the right pane when the flag is false, and updates the tooltip.
            if (m_bShowRight)
            {
                m_bShowRight = false;
                this.btnAnaHideR.Image = Properties.Resources.ico_left;
            }
            else
            {
                m_bShowRight = true;
                this.btnAnaHideR.Image = Properties.Resources.ico_right;
            }

            this.spcnBkHorizontal.Panel2Collapsed = !m_bShowRight;
            ttpBtn.SetToolTip(this.btnAnaHideR, fGetMsgOnttpBtn());
        }

        /// <summary>Charts描画処理</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnChtDraw_Click(object sender, EventArgs e)
        {
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }

            pnlAction_Show(true);

            // 描画処理
            BeginControlUpdate(this.chtMain);

            fSetArrAnalysisListToDG();
            fDrawPlot();

            fDrawGuinierLine();

            fSetScaleArea();
            EndControlUpdate(this.chtMain);

            pnlAction_Show(false);
        }

        /// <summary>Analysis(Delete)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnListDelete_Click(object sender, EventArgs e)
        {
            int iRow = -1;
            string delStr = "";
            // The file name is read before deletion because the entry is no longer in the list
            // afterwards and the log needs it.
            if (dgPltFileList.Rows.Count > 0 && dgPltFileList.SelectedRows.Count > 0)
            {
                iRow = dgPltFileList.SelectedRows[0].Index;
                delStr = m_arrAnalysisList[iRow].sFileName;
            }

            if (iRow < 0)
            {
                return;
            }

            // リストから削除
            if (dgPltFileList_Delete(iRow))
            {
                if ((m_cAnaFrmData.emClass).Equals(emAnaPltMode.Guinier))
                {
                    // On Guinier forms the result panel is refilled at the current scroll position
                    // and the scroll range is updated after the removal.
                    pnlGuiResult_SetDataAll(sbvGuiResult.Value);

                    sbvGuiResult_SetMaximum();
                }

                // The same row index is used in m_cAnaFrmData.arrFile, so that array must be
                // ordered like the grid.
                CLS_ANAPLT.delFileToFrmInfo(m_cAnaFrmData.arrFile[iRow], ref m_cAnaFrmData);

                // The shared form list is updated first and the main form's list is refreshed
                // afterwards.
                CLS_ANAPLT.updateArrAnaListInfo(m_cAnaFrmData);

                ((fmMain)FORM_MAIN).fUpdateAnaPltList();

                // ※ dgPltFileListの再験証
                dgPltFileList_Set();

                pnlAction_Show(true);

                // ※ アニメーションの表示
                BeginControlUpdate(this.chtMain);

                fDrawPlot();

                fDrawGuinierLine();

                EndControlUpdate(this.chtMain);

                fSetScaleArea();

                pnlAction_Show(false);

                List<string> _log = new List<string>();
                _log.Clear();
                // The deletion is logged only after every update has finished.
                fSetDelFileLog(delStr, ref _log);
                CLS_LOG.Write(_log.ToArray(), true);
            }
        }

        /// <summary>dgAnaFileListすべてチェック</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnChecked_Click(object sender, EventArgs e)
        {
            // Checks every row through one shared helper; the Unchecked button passes false.
            fSetdgAnaFileListAllChecked(true);
        }

        /// <summary>dgAnaFileListすべてチェック(解除)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnUnChecked_Click(object sender, EventArgs e)
        {
            fSetdgAnaFileListAllChecked(false);
        }



        /// <summary>リアルタイムの座標位置を取得し表示する</summary>
        /// <param name="dX">X座標</param>
        /// <param name="dY">Y座標</param>
        private void lblPlt_SetValue(double dX = double.NaN, double dY = double.NaN)
        {
            // Calling this with no arguments shows DEF_STR in both labels, because NaN is treated
            // as "no value".
            string sX = DEF_STR;
            string sY = DEF_STR;

            if (!double.IsNaN(dX))
            {
                sX = dX.ToString();
            }

            if (!double.IsNaN(dY))
            {
                sY = dY.ToString();
            }

            this.lblPltX.Text = sX;
            this.lblPltY.Text = sY;
        }

        /// <summary>lblPltXHeader, lblPltYHeaderの初期化</summary>
        /// <param name="bDef">true:---を入れる false:スケールを入れる</param>
        private void lblPltHeader_Init(bool bDef)
        {
            // The headers show DEF_STR when bDef is true and the chart axis labels otherwise, and
            // " : " is added to each in both cases.
            lblPltXHeader.Text = DEF_STR;
            lblPltYHeader.Text = DEF_STR;

            if (!bDef)
            {
                lblPltXHeader.Text = m_sChartLabelX;
                lblPltYHeader.Text = m_sChartLabelY;
            }
            lblPltXHeader.Text += " : ";
            lblPltYHeader.Text += " : ";

            // The value labels are placed 5 pixels right of their headers, computed after the
            // header text is set so the header's current width is used.
            lblPltX.Left = lblPltXHeader.Left + lblPltXHeader.Width + 5;
            lblPltY.Left = lblPltYHeader.Left + lblPltYHeader.Width + 5;
        }

        /// <summary>chtMain(Resize)</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chtMain_Resize(object sender, EventArgs e)
        {

        }
    }
}
