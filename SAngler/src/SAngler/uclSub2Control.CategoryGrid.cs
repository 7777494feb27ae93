/*
 * Drives the five-row category editor grid (dgvCategory) and the per-category file grids on the
 * Subtract_2 tab. It handles counter-file selection, averaging, subtraction, DAT file
 * drag-and-drop, multiplier edits and counter-number edits. Several pieces of state are shared
 * across these methods: m_arrDgvRowEnable and m_arrDgvRowResultVisible (one flag per grid row),
 * m_cSubtraction (the subtraction inputs), CategoryData, CounterFiles and m_cCategorySample. The
 * Average and Subtract buttons follow the same sequence: validate, ask for confirmation, write a
 * log, lock the buttons, run prcAverage or prcSubtract, redraw the grid, then unlock. The grid
 * events read category data through GetCategoryDataToDgvRow and push changes to the other tabs
 * through the FORM_MAIN.Send* calls.
 */
using clsImgAggrPrj;
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclSub2Control : UserControl
    {
        #region イベント
        #region Counter file
        /// <summary>
        /// Opens the counter-file dialog for the selected facility. When the user confirms, it
        /// stores the chosen files, redraws every category row and then works out again which rows
        /// may be edited.
        /// </summary>
        private void btnCounterFile_Click(object sender, EventArgs e)
        {
            // The selected item text is used below as the facility code, so nothing can be looked
            // up until a facility is chosen.
            if (this.cmbFacility.SelectedIndex == -1)
            {
                // The user sees an informational message and no dialog is opened.
                clsCommonUtil.showMsg("Please select the Facility.", emMsgType.Info);
                return;
            }

            clsFacility tFacility = new clsFacility();
            // getFacilityInfo fills tFacility by reference. When it returns false, the handler
            // stops here without opening the dialog or changing any counter-file state.
            if (!this.CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(),
                emFacilitySearch.Code, ref tFacility))
            {
                return;
            }

            // The dialog receives the facility's extension, the currently held counter files as an
            // array, the main form's background colour and the debug flag.
            fmCounterFile frm = new fmCounterFile(tFacility.Extension, this.CounterFiles.ToArray(), FORM_MAIN.COLOR_BACKGROUND, this.m_bDebug) { Text = "Counter file select" };
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                /* カウンタファイルを画面上にセットする */
                FORM_MAIN.SendCounterFileToOtherControl(frm.CounterFiles, emTabMainIndex.Subtract_2);

                // There is one flag per dgvCategory row, and dgvCategory_Init adds exactly five
                // rows. Every flag is set to true first, and the loop below then recomputes each
                // one.
                m_arrDgvRowEnable = new bool[] { true, true, true, true, true };

                /* カウンタファイルをメンバ変数で保持する */
                this.CounterFiles = new List<string>(frm.CounterFiles);

                /* カウンタファイルをメンバ変数で保持する */
                this.CategoryData.SetCounterFileInfo(this.CounterFiles.ToArray(), FORM_MAIN.IsHdfData);

                /* カウンタファイルをDataGridViewにセットする */
                dgvCategory_CounterFileSet();

                /* カテゴリデータをGridViewにセットする */
                dgvCategory_SetAll(true);

                /* スケール情報の値を各コントロールにセット */
                SetControlToCounterFileData();

                /* カウンタファイルの数を出力 */
                lblFileNum_SetText(lblCounterFileNum, this.CounterFiles.Count, false);

                #region -> 各行の選択状態を設定する。
                // For each row, the file currently held in m_cSubtraction for that row's category
                // is chosen. CheckCategoryDataEnableRow then decides from that file whether the
                // row stays editable. Any message it returns in sMsg is not shown here.
                for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
                {
                    string sMsg = "";

                    // The row index is turned into the category data object that belongs to that
                    // row.
                    var cData = GetCategoryDataToDgvRow(i);
                    // This default is overwritten for every row by the check at the end of the
                    // loop body.
                    bool bEnabled = true;

                    /* 読込データの判定 */
                    string sFile = "";
                    // A category without a case here keeps sFile empty and is checked against an
                    // empty path.
                    switch (cData.Category)
                    {
                        case emFileCategory.Air:
                            if (m_cSubtraction.Air != null)
                            {
                                sFile = m_cSubtraction.Air.File;
                            }
                            break;
                        case emFileCategory.Cell:
                            if (m_cSubtraction.Cell != null)
                            {
                                sFile = m_cSubtraction.Cell.File;
                            }
                            break;
                        case emFileCategory.Background:
                            if (m_cSubtraction.Background != null)
                            {
                                sFile = m_cSubtraction.Background.File;
                            }
                            break;
                        case emFileCategory.Sample:
                            // Only the first sample entry stands for the Sample row, and an empty
                            // Samples array leaves sFile empty.
                            if (m_cSubtraction.Samples.Length != 0)
                            {
                                sFile = m_cSubtraction.Samples[0].File;
                            }
                            break;
                    }
                    // cData is passed by reference, so the check can update the row's category
                    // data as well as return the enabled state.
                    bEnabled = CheckCategoryDataEnableRow(sFile, cData.Category, ref cData, ref sMsg);

                    m_arrDgvRowEnable[i] = bEnabled;
                    // The computed flag is applied straight away to the row's read-only state and
                    // colours.
                    dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
                }
                #endregion
            }
            // Disposal runs whether the dialog ended with OK or with another result.
            frm.Dispose();
            frm = null;
        }
        #endregion

        #region 平均化処理
        /// <summary>
        /// 平均化処理を行う。
        /// </summary>
        private void btnAverage_Click(object sender, EventArgs e)
        {
            // Collects the start-of-averaging log lines; SetAveragingLog fills it before the list
            // is written in one call.
            List<string> arrLog = new List<string>();

            string sErrMsg = "";
            // CheckAverageEntry puts the reason for rejection into sErrMsg. Nothing is locked or
            // logged when the check fails.
            if (!CheckAverageEntry(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, emMsgType.Info);
                return;
            }

            /* 確認メッセージ */
            if (clsCommonUtil.showMsg("Averaging?", emMsgType.YesNoNoFocus) == DialogResult.No)
            {
                // Answering No leaves the grid, the log and the button state unchanged.
                return;
            }

            /* 再描画 */
            this.Refresh();

            /* 平均化処理の情報をセット */
            if (!SetAverageInfo())
            {
                // SetAverageInfo failing stops the handler before the status bar text is changed
                // or the buttons are locked.
                clsCommonUtil.showMsg("Err: setAverageInfo", emMsgType.Info);
                return;
            }

            /* ステータスバー表示変更 */
            FORM_MAIN.SetStatuslbl("Averaging...");

            /* ログ出力(開始情報) */
            arrLog.Clear();

            /* 各GridViewの選択状態をクリアする */
            DgvClearSelection(this.dgvCategory);

            /* ログ情報の編集 */
            SetAveragingLog(ref arrLog);

            /* ログ出力 */
            CLS_LOG.Write(arrLog.ToArray(), true);

            /* ボタン表示設定 */
            FORM_MAIN.LockBtn(false, false, true);

            /* 平均化処理 */
            if (prcAverage())
            {
                /* カテゴリエディタの表示 */
                clsGuiUtil.BeginUpdate(dgvCategory);
                // bDef is false, so rows whose result-visible flag is set show their average and
                // transmittance columns.
                dgvCategory_SetAll(false);
                // This closes the update bracket opened just above; dgvCategory_SetAll also opens
                // and closes its own bracket inside it.
                clsGuiUtil.EndUpdate(dgvCategory);
                // Forces the control to repaint so the refreshed rows appear before the
                // information panel is updated.
                this.Refresh();

                /* カウンタファイル未取得テキストデータのカテゴリ情報を取得する */
                string[] arrList = GetNoCounterFileListCategoryAll();
                // Text data that had no counter-file entry is reported in the information panel.
                // The list is then cleared so the next run does not report it again.
                if (arrList.Length > 0)
                {
                    // The information panel is switched to counter-file mode and given the
                    // collected list.
                    FORM_MAIN.SetInformation(emInformationMode.CounterFile, "", arrList);
                    // Empties the list of category data that had no counter-file entry.
                    SetClearNoCounterFileListCategoryAll();
                }
            }

            /* ステータスバー表示変更 */
            FORM_MAIN.LockBtn(true, false, true);

            /* ステータスバー表示変更 */
            FORM_MAIN.SetStatusDone();
        }
        #endregion

        #region Subtract処理
        /// <summary>
        /// Subtract処理を行う。
        /// </summary>
        private void btnSubtract_Click(object sender, EventArgs e)
        {
            /* 入力判定 */
            string sErrMsg = "";
            // CheckEntryData fills sErrMsg with the reason the inputs are not ready. Nothing is
            // built or logged when the check fails.
            if (!CheckEntryData(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, emMsgType.Info);
                return;
            }

            /* 確認メッセージ */
            if (clsCommonUtil.showMsg("Do you want to start the Subtraction process?", emMsgType.YesNoNoFocus) == DialogResult.No)
            {
                // Declining the prompt happens before SetSubtractionData, so m_cSubtraction is not
                // rebuilt.
                return;
            }

            /* 引き算入力情報作成 */
            SetSubtractionData();

            /* ステータスバー表示変更 */
            FORM_MAIN.SetStatuslbl("Subtraction...");

            /* 結果表示可否情報配列を初期化 */
            m_arrDgvRowResultVisible = new bool[5];

            /* ログ情報作成 */
            List<string> arrLog = new List<string>();
            // The result-visible flags were replaced with five false values just above.
            // dgvCategory_Set therefore shows no Result or Trance value for a non-Dark row until a
            // flag is set to true again.
            arrLog.Clear();
            /* ログ出力(開始情報) */
            SetSubtractionLog(ref arrLog);

            /* ログ出力 */
            CLS_LOG.Write(arrLog.ToArray(), true);

            /* ボタン表示設定 */
            FORM_MAIN.LockBtn(false, false, true);

            /* 再描画 */
            this.Refresh();
            /* Subtract処理 */
            if (prcSubtract())
            {
                /* 条件設定情報画面情報にコピー */
                SetConfigToCondition();

                /* プロットコントロールに色情報を渡す */
                UCL_PLOT.SetPlotColor();

                /* 平均化エディタ画面情報からプロット情報の編集 */
                UCL_PLOT.DrawPlotFileList(UCL_PLOT.PlotTabSelectIndex, false);

                /* カテゴリエディタの表示 */
                clsGuiUtil.BeginUpdate(dgvCategory);
                // bDef is false, so any row whose result flag has become true shows its computed
                // average and transmittance.
                dgvCategory_SetAll(false);
                // Ends the update bracket on dgvCategory that was opened just before the redraw.
                clsGuiUtil.EndUpdate(dgvCategory);

                /* カウンタファイル未取得テキストデータのカテゴリ情報を取得する */
                string[] arrList = GetNoCounterFileListCategoryAll();
                // Missing counter-file entries are shown once and then cleared, the same as after
                // averaging.
                if (arrList.Length > 0)
                {
                    FORM_MAIN.SetInformation(emInformationMode.CounterFile, "", arrList);
                    // Sample files that could not be written are reported next from
                    // m_arrSubtractSampeErr, in Subtraction mode.
                    SetClearNoCounterFileListCategoryAll();
                }

                /* サンプルで書込み不可の場合は情報画面に表示する */
                FORM_MAIN.SetInformation(emInformationMode.Subtraction, "", m_arrSubtractSampeErr.ToArray());
            }

            /* ボタン表示設定 */
            FORM_MAIN.LockBtn(true, false, true);

            /* ステータスバー表示変更 */
            FORM_MAIN.SetStatusDone();
        }
        #endregion
        #endregion

        #region ファイル下部パネルデータグリッドビューイベント
        #region コメント取得統一メソッド １つのデータ分のDATファイルパスを取得する
        /// <summary>
        /// 指定ファイルのカテゴリ情報を設定し、メイン画面へ送る
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="dMulti"></param>
        /// <param name="emCat"></param>
        private void SetCategoryDataAndSendMainForm(string sFile, double dMulti, emFileCategory emCat)
        {
            // The row stays enabled unless the check below decides otherwise. This includes the
            // case where the path does not exist or is not a DAT file.
            bool bEnabled = true;
            // This stays false, so setting or clearing a file always hides that row's result until
            // a new calculation runs.
            bool bResFlag = false;

            /* GridView列の判定用に一時変数に格納 */
            int iRowIdx = -1;
            // Maps the category to its dgvCategory row: Air is 1, Cell is 2, Background is 3 and
            // Sample is 4.
            switch (emCat)
            {
                // For example, dropping a file on the Air grid writes to both flag arrays at index
                // 1.
                case emFileCategory.Air: iRowIdx = 1; break;
                case emFileCategory.Cell: iRowIdx = 2; break;
                case emFileCategory.Background: iRowIdx = 3; break;
                case emFileCategory.Sample: iRowIdx = 4; break;
            }

            /* カテゴリー情報を取得 */
            var cData = GetCategoryDataInfo(emCat);

            /* ファイルパス指定 */
            if (sFile.Length > 0)
            {
                /* ファイル存在チェック */
                if (clsCommonUtil.chkFileExists(sFile) && clsCommonUtil.checkFileExtension(sFile, EXTENSION_DAT))
                {
                    // Any text that CheckCategoryDataEnableRow places in sMsg aborts the whole
                    // method, so the flags, the other tabs and the grid keep their previous state.
                    string sMsg = "";
                    // cData is passed by reference so the check can update the category data as
                    // well as return the enabled state.
                    bEnabled = CheckCategoryDataEnableRow(sFile, emCat, ref cData, ref sMsg);
                    /* 返事がある場合は候補をクリアして終了する */
                    if (sMsg.Length > 0)
                    {
                        clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                        // Because this return comes before the flags and the stored category data
                        // are written, a rejected file leaves no trace.
                        return;
                    }
                }
            }
            else
            {
                /* クリア */
                if (cData != null)
                {
                    // An empty path clears the loaded state of the category data and makes the row
                    // editable again.
                    cData.FileLoad = false;
                    // Clearing the file always leaves the row enabled.
                    bEnabled = true;
                }
            }
            // The enable flag for this row takes the value decided above.
            m_arrDgvRowEnable[iRowIdx] = bEnabled;
            // The result-visible flag is written as false for the same row.
            m_arrDgvRowResultVisible[iRowIdx] = bResFlag;

            /* ファイルパスを画面コントロールにセットする */
            FORM_MAIN.SendCategoryFileToOtherControl(sFile, dMulti, emCat, emTabMainIndex.Subtract_2);

            /* エディタデータ格納クラス情報をGridViewコントロールにセットする */
            FORM_MAIN.SendCategoryDataToOtherControl(cData, emTabMainIndex.Subtract_2);

            /* エディタデータ格納クラス情報をMainFormにセットする */
            this.CategoryData.SetCategoryDataInfo(emCat, cData);

            /* カテゴリーエディタの設定 */
            dgvCategory_SetAll();
        }
        #endregion

        #region CellValueChanged
        /// <summary>
        /// 表示情報変更時発動イベント
        /// </summary>
        private void dgvCategoryFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // While auto-run is on, edits to the file grids are ignored.
            if (CLS_SETUP.AUTORUN_ON)
            {
                return;
            }
            // The same handler serves every file grid, so the grid is identified from the sender.
            DataGridView dgv = (DataGridView)sender;

            // The handler does nothing when the grid has no current cell.
            if (dgv.CurrentCell == null)
            {
                return;
            }

            // Column 4 is where dgvCategoryFile_Set writes the multiplier.
            if (e.ColumnIndex == 4)
            {
                /* 倍率 */
                double dMulti = 0;
                // Text that does not parse leaves dMulti at 0, and that 0 is then compared and
                // stored like any other value.
                double.TryParse(dgv[e.ColumnIndex, e.RowIndex].Value.ToString(), out dMulti);


                // Column 2 holds the file path, which dgvCategoryFile_Set also writes.
                string sFile = dgv.Rows[e.RowIndex].Cells[2].Value.ToString();
                // Only the Air, Cell and Background grids are handled, so a multiplier edit on the
                // sample grid is not stored here.
                switch (dgv.Name)
                {
                    /* エアデータ */
                    case "dgvAirFile":
                        // The multiplier is stored only when the row still shows the file held in
                        // m_cSubtraction and the value really differs. SetAir then replaces the
                        // entry with the same file and the new multiplier.
                        if ((m_cSubtraction.Air.File.Equals(sFile)) &&
                            (m_cSubtraction.Air.Multi != dMulti))
                        {
                            /* 現在のファイル名を格納 */
                            /* 入力された倍率を格納 */
                            m_cSubtraction.SetAir(m_cSubtraction.Air.File, dMulti);
                        }
                        // The Air grid case is complete once the changed multiplier has been
                        // stored.
                        break;

                    /* セルデータ */
                    case "dgvCellFile":
                        // The Cell grid follows the same rule: same file, different multiplier.
                        if ((this.m_cSubtraction.Cell.File.Equals(sFile)) &&
                            (this.m_cSubtraction.Cell.Multi != dMulti))
                        {
                            /* 現在のファイル名を格納 */
                            /* 入力された倍率を格納 */
                            m_cSubtraction.SetCell(m_cSubtraction.Cell.File, dMulti);
                        }
                        // The Cell grid case is complete once the changed multiplier has been
                        // stored.
                        break;

                    /* バックデータ */
                    case "dgvBackgroundFile":
                        // The Background grid follows the same rule as Air and Cell.
                        if ((m_cSubtraction.Background.File.Equals(sFile)) &&
                            (m_cSubtraction.Background.Multi != dMulti))
                        {
                            /* 現在のファイル名を格納 */
                            /* 入力された倍率を格納 */
                            m_cSubtraction.SetBackground(m_cSubtraction.Background.File, dMulti);
                        }
                        // The Background grid case is complete once the changed multiplier has
                        // been stored.
                        break;
                }
            }
        }
        #endregion

        #region DragDrop
        /// <summary>
        /// ファイル下部パネルのデータグリッドビューにファイル(1つのデータ分のDATファイル)をドラッグ＆ドロップした際のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategoryFile_DragDrop(object sender, DragEventArgs e)
        {
            // While auto-run is on, dropped files are ignored.
            if (CLS_SETUP.AUTORUN_ON)
            {
                return;
            }

            // The dropped-on grid's name decides which category the file is assigned to.
            DataGridView dgv = (DataGridView)sender;
            // If the grid name matches no case below, the category stays None.
            emFileCategory emCat = emFileCategory.None;

            /* 情報出力用文字列配列 */
            List<string> arrMsg = new List<string>();
            // Clears the message list before any dropped item is examined.
            arrMsg.Clear();

            /* Drag&Dropでファイルが渡されているかどうかを調べる */
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                /* Drag&Dropされたファイル（フォルダ）名を取得 */
                string[] arrItems = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                // Exactly one item is accepted per drop, so the loop below runs at most once.
                if (arrItems.Length > 1)
                {
                    // The user is told that only one file may be dropped at a time.
                    clsCommonUtil.showMsg("Multiple file has been specified.", emMsgType.Info);
                    /* 処理終了 */
                    return;
                }

                // Collects the paths of non-DAT files, which are reported together after the loop.
                string sMsg = "";
                // Walks through the dropped paths, which is at most one because of the check
                // above.
                foreach (string sFile in arrItems)
                {
                    /* 指定ファイルの拡張子判定 */
                    if (!clsCommonUtil.checkFileExtension(sFile, EXTENSION_DAT))
                    {
                        // A non-DAT path is only noted here and skipped; the message is shown
                        // after the loop.
                        sMsg += "- " + sFile + "\r\n";
                        // Nothing else is done with a path that is not a DAT file.
                        continue;
                    }

                    /* 一度指定した際の値をクリアする */
                    string sFileCmp = "";
                    // The grid's first row, column 2, holds the path currently shown. Dropping
                    // that same file again changes nothing except m_sBeforeEnter.
                    if (dgv.Rows.Count > 0 && dgv.Rows[0].Cells[2].Value != null)
                    {
                        // The path shown in the grid's first row is read for the comparison below.
                        sFileCmp = dgv.Rows[0].Cells[2].Value.ToString();
                    }
                    // The category work is done only when the dropped path differs from the one
                    // already shown.
                    if (!sFileCmp.Equals(sFile))
                    {
                        // Translates the grid name into the category that the dropped file belongs
                        // to.
                        switch (dgv.Name)
                        {
                            case "dgvAirFile":
                                // A drop on the Air grid assigns the file to the Air category.
                                emCat = emFileCategory.Air;
                                break;
                            case "dgvCellFile":
                                // A drop on the Cell grid assigns the file to the Cell category.
                                emCat = emFileCategory.Cell;
                                break;
                            case "dgvBackgroundFile":
                                // A drop on the Background grid assigns the file to the Background
                                // category.
                                emCat = emFileCategory.Background;
                                break;
                            case "dgvSampleFile":
                                // A drop on the Sample grid assigns the file to the Sample
                                // category.
                                emCat = emFileCategory.Sample;
                                break;
                        }

                        // CheckDatFileEntry puts its reason into the same sMsg, so a rejection
                        // shows only that message and ends the drop.
                        if (!CheckDatFileEntry(emCat, sFile, ref sMsg))
                        {
                            // The reason written by CheckDatFileEntry is shown to the user.
                            clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                            /* 処理終了 */
                            return;
                        }

                        // A newly dropped file always starts with a multiplier of 1.
                        SetCategoryDataAndSendMainForm(sFile, 1, emCat);
                        // SetCategoryDataAndSendMainForm has just updated m_arrDgvRowEnable, so
                        // every row's styling is applied again.
                        dgvCategory_SetEnable();
                    }
                    // Cleared for each DAT path that reaches this point, whether or not it was
                    // new.
                    m_sBeforeEnter = "";
                }
                // Only non-DAT names reach this point in sMsg, because a rejection by
                // CheckDatFileEntry has already returned.
                if (sMsg.Length > 0)
                {
                    // The collected non-DAT paths are shown together under one heading.
                    clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n" + sMsg, emMsgType.Info);
                    /* 処理終了 */
                    return;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Subコントロールの各グリッドビューにファイルをセットする
        /// </summary>
        private void dgvCategoryFile_Set(DataGridView dgv, emFileCategory emCat, clsSubtractCondition2Info cSub)
        {
            // The grid is always cleared first, so it ends up empty when the category has no file.
            DgvClear(dgv);

            /* 格納用変数を初期化 */
            string sFile = "";
            // Columns 3 and 4 show text built here rather than the raw numbers.
            string sCon = "";
            string sMul = "";
            // Stays None unless a file is present; GetUnitToDatFile then takes the unit from the
            // DAT path.
            emProcessUnit emUnit = emProcessUnit.None;

            // Air, Cell and Background have no concentration, so DEF_STR is shown for them. Only
            // Sample reads a concentration, taken from its first entry, and the sample array is
            // checked for null and for being empty.
            switch (emCat)
            {
                case emFileCategory.Air:
                    sFile = cSub.Air.File;
                    sCon = DEF_STR;
                    // The multiplier is formatted with the format that clsCommonUtil returns for
                    // emScaleData.透過率. The concentration and the dgvEdit_CellParsing output use
                    // the same format.
                    sMul = cSub.Air.Multi.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                    break;
                // The Cell entry supplies its file path and multiplier in the same way as Air.
                case emFileCategory.Cell:
                    sFile = cSub.Cell.File;
                    sCon = DEF_STR;
                    sMul = cSub.Cell.Multi.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                    break;
                // The Background entry supplies its file path and multiplier in the same way as
                // Air.
                case emFileCategory.Background:
                    sFile = cSub.Background.File;
                    sCon = DEF_STR;
                    sMul = cSub.Background.Multi.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                    break;
                case emFileCategory.Sample:
                    // A null or empty Samples array leaves every value empty, so no row is added.
                    if (cSub.Samples != null && cSub.Samples.Length != 0)
                    {
                        // Only the first sample entry is shown in the grid.
                        sFile = cSub.Samples[0].File;
                        // The concentration is shown only for Sample rows and uses the same number
                        // format as the multiplier.
                        sCon = cSub.Samples[0].Conc.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                        // The sample multiplier is formatted the same way as the other categories.
                        sMul = cSub.Samples[0].Multi.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                    }
                    break;
            }

            /* アイコン */
            Bitmap imgClose = new Bitmap(13, 13);

            /* 格納用変数にデータが含まれているかどうか */
            if (sFile.Length > 0)
            {
                /* ファイル名から単位を取得する */
                emUnit = clsDatUtil.GetUnitToDatFile(sFile);

                /* アイコン情報セット */
                imgClose = FORM_MAIN.GetUnitIcon(imgClose, emUnit);

                /* データグリッドビューに情報をセット */
                dgv.Rows.Add();
                // Exactly one row is written. The cell indexes set here are the ones read back
                // elsewhere: column 2 holds the path in the drop handler and column 4 holds the
                // multiplier in the value-changed handler.
                dgv.Rows[0].Cells[0].Value = "000";
                // Column 1 shows the unit icon that FORM_MAIN.GetUnitIcon chose for the file.
                dgv.Rows[0].Cells[1].Value = imgClose;
                // Column 2 holds the file path that the drop and edit handlers compare against.
                dgv.Rows[0].Cells[2].Value = sFile;
                // Column 3 holds the concentration, which only the sample grid treats as editable.
                dgv.Rows[0].Cells[3].Value = sCon;
                // Column 4 holds the multiplier, which dgvCategoryFile_CellValueChanged reads
                // back.
                dgv.Rows[0].Cells[4].Value = sMul;
            }
        }

        /// <summary>
        /// 各Dgvコントロール設定
        /// </summary>
        private void dgvCategory_Init()
        {
            // Grid updates are suspended until EndUpdate, so clearing and adding rows does not
            // repaint each step.
            clsGuiUtil.BeginUpdate(dgvCategory);

            /* 行をクリア */
            DgvClear(dgvCategory);

            /* 選択状態設定変更 */
            dgvCategory.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // Transparent selection with black text means selecting a cell does not paint the
            // usual highlight.
            dgvCategory.DefaultCellStyle.SelectionBackColor = Color.Transparent;
            // Keeps selected cell text black so it stays readable without the highlight.
            dgvCategory.DefaultCellStyle.SelectionForeColor = Color.Black;

            /* 行を追加 */
            for (int i = 0; i < 5; i++)
            {
                // Five rows are added. This matches the lengths of m_arrDgvRowEnable and
                // m_arrDgvRowResultVisible, which are both indexed by row number.
                dgvCategory.Rows.Add();
            }

            /* Grid設定終了 */
            clsGuiUtil.EndUpdate(dgvCategory);
        }

        /// <summary>
        /// GridIndexに対するイメージ入力ボタンが押下された場合の処理
        /// </summary>
        private void dgvCategoryColButton_Click(int iIndex)
        {
            // EntryImageFile sets this by reference, together with its boolean result and possibly
            // the category data.
            bool bSample = false;

            /* GridViewの情報をクラスに格納する */
            clsCategoryDataInfo cData = GetCategoryDataToDgvRow(iIndex);

            /* 呼出時にタイトルに追加する */
            string[] arrFiles = null;
            string sCounterFile = "";

            /* エントリ確認エラーメッセージ */
            string[] arrFileCnt = null;
            // Filled only when the counter check below finds image files missing from the counter
            // file.
            string sMsg = "";

            // Without category data for the row, nothing is entered. arrFiles then stays null and
            // the counter check at the end is skipped.
            if (cData != null)
            {
                /* モード判定関係なく、popに送るpathを設定する */
                bool bRes = EntryImageFile(ref bSample, ref cData);

                /* 追加終了時リストビューにリスト表示 */
                /* Popupでキャンセルされた時の処置 */
                if (bSample)
                {
                    if (cData.Equals(emFileCategory.Sample))
                    {
                        m_cCategorySample = cData.Clone();
                        cData = null;
                    }
                }
                else
                {
                    cData = null;
                }

                if (bRes)
                {
                    /* GridView表示 */
                    dgvCategory_Set(iIndex, cData, true);
                    if (FORM_MAIN.IsHdfData)
                    {
                        /* HDFを表示 */
                        dgvImageEiger_SetItem(cData);
                    }
                    else
                    {
                        /* ListViewにファイルを表示していく */
                        lstFile_SetItem(lstImageFile, cData.Files, true);
                    }

                    /* ファイル数をセットする */
                    lblFileNum_SetText(lblImageFileNum, lstImageFile, cData.Files.Length, false);
                }

                // arrFiles and sCounterFile are filled only while cData still holds data after the
                // steps above. The counter check therefore runs only when both image files and a
                // counter file are known.
                if (cData != null)
                {
                    if (cData.Files != null)
                    {
                        arrFiles = cData.Files;
                    }
                    if (cData.CounterFile != null)
                    {
                        sCounterFile = cData.CounterFile;
                    }
                }
            }

            /* カウンタファイルが設定されているかどうか */
            if (arrFiles != null && sCounterFile.Length > 0)
            {
                /* カウンタファイルにイメージファイルの日付が記集されているかどうか */
                /* サンプルの場合、カウンタファイル存在エラーまたはデータ存在エラーが発生したら、エラーメッセージを収集してメッセージを表示する */
                CheckImageFileCounterData(sCounterFile, arrFiles, ref arrFileCnt);
                // arrFileCnt lists the image files that the counter file does not cover. Any entry
                // produces one message with each file name on its own line, and the method returns
                // before the data is broadcast.
                if (arrFileCnt.Length > 0)
                {
                    sMsg = string.Format("No data was found in the counter file.[{0}]\r\n\r\n\n", cData.Category);
                    for (int i = 0; i < arrFileCnt.Length; i++)
                    {
                        // Only the file name is shown, not the full path.
                        string sFile = clsCommonUtil.getFileName(arrFileCnt[i]);
                        sMsg += string.Format(" - {0}\r\n", sFile);
                    }
                    clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                    return;
                }

                // The category data reaches the other tab controls only when every image file was
                // found in the counter file.
                FORM_MAIN.SendCategoryDataToOtherControl(cData, emTabMainIndex.Subtract_2);
            }
        }

        #region --- 分割 ---

        /// <summary>
        /// エディタ画面のデータグリッドビューの選択状態の開始イベント
        /// (入力エラーが発生しているシチュエーションを想定して使用)
        /// </summary>
        private void dgvCategory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// エディタ画面のデータグリッドビューの選択状態変更イベント
        /// </summary>
        private void dgvCategory_CurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentCell is null while the grid has no current cell, and then the file views are
            // left as they are.
            if (dgvCategory.CurrentCell != null)
            {
                /* ListViewにリスト情報をクリア*/
                lstImageFile.Items.Clear();

                /* HDF表示用Dgvをクリア */
                clsGuiUtil.dgv_Clear(dgvImageEiger);

                /* 選択中のRowを保持する */
                int iRowIndex = dgvCategory.CurrentCell.RowIndex;

                /* 選択範囲変更前行の取得 */
                m_iBeforeEnterIndex = iRowIndex;

                /* 該当ファイルを取得を行う */
                clsCategoryDataInfo cData = null;
                // Returns the category data for the selected row, or null, which the branch below
                // handles.
                cData = GetCategoryDataToDgvRow(iRowIndex);

                /* ListViewにファイルが含まれているかどうか */
                bool bClear = true;
                // Stays 0 when the row has no data or no files. With no data, bClear also stays
                // true and the count label is passed the clear flag.
                int iFile = 0;
                // Category data without a file list is not cleared, but shows a count of zero.
                if (cData != null)
                {
                    bClear = false;
                    if (cData.Files != null)
                    {
                        iFile = cData.Files.Length;
                        // HDF data is listed in dgvImageEiger; other data is listed in
                        // lstImageFile. The two views were both emptied above.
                        if (FORM_MAIN.IsHdfData)
                        {
                            dgvImageEiger_SetItem(cData);
                        }
                        else
                        {
                            /* ListViewにファイルを表示していく */
                            lstFile_SetItem(lstImageFile, cData.Files, true);
                        }
                    }
                }

                /* ファイル数をセットする */
                lblFileNum_SetText(lblImageFileNum, lstImageFile.Left + lstImageFile.Width, iFile, bClear);
            }
        }

        /// <summary>
        /// エディタ画面のデータグリッドビューのセル内容クリックイベント
        /// </summary>
        private void dgvCategory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The grid is taken from the sender so the handler does not depend on a particular
            // control.
            DataGridView dgv = (DataGridView)sender;
            switch (e.ColumnIndex)
            {
                // The Files column button works only on rows whose enable flag is set. Clicks on
                // disabled rows do nothing.
                case (int)emEditCategoryColIndex.Files:
                    if (m_arrDgvRowEnable[e.RowIndex])
                    {
                        /* 追加可能かどうかを判定する、不可の場合は追加不可メッセージを返す */
                        string sMsg = "";
                        // CheckAddCategoryFile explains in sMsg why no more files may be added,
                        // and the entry dialog is then not opened.
                        if (!CheckAddCategoryFile(ref sMsg))
                        {
                            clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                            return;
                        }
                        /* Dgvボタン押下時処理 */
                        dgvCategoryColButton_Click(e.RowIndex);
                    }
                    break;

                // Clicking the counter column clears the row's loaded state and sends the data to
                // the other controls. The counter number itself is not changed here.
                case (int)emEditCategoryColIndex.CounterFile:
                    /* 該当ファイルを取得を行う */
                    clsCategoryDataInfo cData = GetCategoryDataToDgvRow(e.RowIndex);
                    /* クリア */
                    if (cData != null)
                    {
                        // Only FileLoad is reset; the files and counter values of the category
                        // data are kept.
                        cData.FileLoad = false;
                        /* エディタデータ格納クラス情報をGridViewコントロールにセットする */
                        FORM_MAIN.SendCategoryDataToOtherControl(cData, emTabMainIndex.Subtract_2);
                    }
                    break;
            }
        }

        /// <summary>
        /// エディタ画面のデータグリッドビューのセル変更時に発動するイベント(カウンタファイル情報呼出用)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // This handler reacts only while the Subtract_2 tab is selected.
            if (FORM_MAIN.SelectTabIndex != (int)emTabMainIndex.Subtract_2)
            {
                return;
            }
            // Only edits to the counter-number column go through the checks below.
            int iCounterNoColIndex = (int)emEditCategoryColIndex.CounterFile;
            string[] arrFileCnt = null;
            string sMsg = "";
            /* カウンタ番号のセル変更時に実行 */
            if (e.ColumnIndex == iCounterNoColIndex)
            {
                /* 該当ファイルを取得を行う */
                clsCategoryDataInfo cData = GetCategoryDataToDgvRow(e.RowIndex);

                /* セル入力中用処理、背景色を白色に */
                clsGuiUtil.dgv_setBackColorToValue(this.dgvCategory[e.ColumnIndex, e.RowIndex], Color.White, FORM_MAIN.COLOR_DGV_COUNTER_NON);

                /* 変更を加えて、Enter状態になっているかどうか現在の選択値を取得 */
                string sValue = "";
                if (this.dgvCategory.Rows[e.RowIndex].Cells[iCounterNoColIndex].Value != null)
                {
                    sValue = this.dgvCategory.Rows[e.RowIndex].Cells[iCounterNoColIndex].Value.ToString();
                }

                /* 現在のカウンタ番号が選択状態になったあとの値に含まれているかどうか*/
                /* 変更している場合は、現在のカウンタ番号に包含関係がない判定とする */
                bool bExist = false;
                // Despite its name, bExist is true when the cell value differs from the stored
                // counter number, so only real changes are processed.
                if (cData.CounterNo != sValue)
                {
                    bExist = true;
                }

                if (bExist)
                {
                    string sImgFile = "";
                    /* エディタ画面で変更された値を取得 */
                    if (sValue.Length > 0)
                    {
                        // The counter file is looked up by its number. If no match is found,
                        // sImgFile stays empty and the edit is neither accepted nor rejected.
                        clsCounterFileInfo cCountFile = CategoryData.GetCounterFileInfo(sValue, emCounterFileSearch.No);

                        if (cCountFile != null)
                        {
                            sImgFile = cCountFile.FileName;
                        }
                    }

                    /* 取得した値がカウンタファイルに含まれているかどうか */
                    /* サンプルの場合、カウンタファイル存在エラーまたはデータ存在エラーが発生したら、エラーメッセージを収集してメッセージを表示する */
                    if (sImgFile.Length > 0 && cData.Files != null)
                    {
                        // The new counter number is kept only if the counter file covers every
                        // image file in the row.
                        CheckImageFileCounterData(sImgFile, cData.Files, ref arrFileCnt);
                        if (arrFileCnt.Length == 0)
                        {
                            // The number and the resolved counter file name are stored together.
                            // EntryCounterFile then returns the category data that is broadcast.
                            cData.CounterNo = sValue;
                            cData.CounterFile = sImgFile;

                            cData = EntryCounterFile(cData);


                            /* エディタデータ格納クラス情報をGridViewコントロールにセットする */
                            FORM_MAIN.SendCategoryDataToOtherControl(cData, emTabMainIndex.Subtract_2);
                        }
                        else
                        {
                            // This builds one message that lists each uncovered image file by
                            // name.
                            sMsg = string.Format("No data was found in the counter file.[{0}]\r\n\r\n", cData.Category);
                            for (int i = 0; i < arrFileCnt.Length; i++)
                            {
                                string sFile = clsCommonUtil.getFileName(arrFileCnt[i]);
                                sMsg += string.Format(" - {0}\r\n", sFile);
                            }
                            clsCommonUtil.showMsg(sMsg, emMsgType.Info);
                            // Blanking the cell raises this event again with an empty value.
                            // sImgFile then stays empty, so that second pass does nothing.
                            this.dgvCategory.Rows[e.RowIndex].Cells[iCounterNoColIndex].Value = "";
                        }
                    }
                }
            }
        }
        #endregion

        #region GUIリフレッシュ
        /// <summary>
        /// エディタ画面のデータグリッドビューにスケール情報をセットする
        /// </summary>
        /// <param name="iRowIdx"></param>
        /// <param name="cCategory"></param>
        private void dgvCategory_Set(int iRowIdx, clsCategoryDataInfo cCategory, bool bDef = false)
        {
            #region 判定処理
            /* 行判定 */
            if (iRowIdx < 0 || iRowIdx >= dgvCategory.Rows.Count)
            {
                // A row index outside the grid's rows is ignored without any change.
                return;
            }
            #endregion

            #region 初期化
            /* Category名 */
            string sCategory = DEF_STR;

            /* 件数 */
            string sCntFile = DEF_STR;

            /* (Iin)感度補正値 */
            string sIin_Corrected = DEF_STR;

            /* (Iout)感度補正値 */
            string sIout_Corrected = DEF_STR;

            /* Trance値 */
            string sTrance = DEF_STR;

            /* 結果値 */
            string sResult = DEF_STR;

            /* Counter */
            string sCounter = "";

            /* 表示位置 */
            DataGridViewContentAlignment iCorrectedBC = DataGridViewContentAlignment.MiddleLeft;
            // Each numeric column is left-aligned while it shows the default text, and switches to
            // right alignment once it holds a number.
            DataGridViewContentAlignment iCorrectedBC2 = DataGridViewContentAlignment.MiddleLeft;
            DataGridViewContentAlignment iResultBC = DataGridViewContentAlignment.MiddleLeft;
            DataGridViewContentAlignment iTranceBC = DataGridViewContentAlignment.MiddleLeft;

            #region Dgvのテキストに代入する値を格納
            /* Category名 */
            sCategory = cCategory.GetCategoryStr(false, true);

            /* 件数 */
            sCntFile = cCategory.FileCount.ToString();

            /* Counter No */
            if (cCategory.CounterNo.Length > 0)
            {
                // A non-empty CounterNo is shown as it is. Otherwise the number is looked up from
                // the counter file name.
                sCounter = cCategory.CounterNo;
            }
            else if (cCategory.CounterFile != null && cCategory.CounterFile.Length > 0)
            {
                clsCounterFileInfo cCnt = CategoryData.GetCounterFileInfo(cCategory.CounterFile, emCounterFileSearch.FileName);
                if (cCnt != null)
                {
                    // The counter number found by file name is shown as text.
                    sCounter = string.Format("{0}", cCnt.No);
                }
            }

            /* 装置対象列取得 */
            int iI0 = -1;
            // This stays -1 when the combo has no selection, and the channel lookups below are
            // then passed -1.
            int iI1 = -1;
            /* Dgvにファイルが含まれているかどうか */
            if (cmbColI0.SelectedIndex != -1)
            {
                // The selected facility column name is turned into a channel index through
                // CategoryData.
                iI0 = CategoryData.GetIndexToFacilityColName(cmbColI0.SelectedItem.ToString());
            }
            if (cmbColI1.SelectedIndex != -1)
            {
                // The second channel index is found the same way from the other combo.
                iI1 = CategoryData.GetIndexToFacilityColName(cmbColI1.SelectedItem.ToString());
            }

            /* 以下Avgデータがある場合の代入処理 */
            if (cCategory.Category.Equals(emFileCategory.Dark))
            {
                /* 感度補正以下の各Category代入処理 */

                if (cCategory.Files != null && cCategory.Files.Length > 0)
                {
                    /* 引く側 */
                    double dI0 = -1;
                    // Both corrected values are shown only when they are finite and not negative.
                    // With "#0.#####", for example, 0.1234567 is shown as 0.12346.
                    double dI1 = -1;
                    // Without channel averages, the Dark row keeps DEF_STR in both corrected
                    // columns.
                    if (cCategory.ChAve != null)
                    {
                        /* 感度補正(引く側)を格納 */
                        dI0 = cCategory.ChAve.GetCh(iI0).dCh;
                        // A finite, non-negative I0 value is written right-aligned into the first
                        // corrected column.
                        if (clsCommonUtil.checkDoubleValueEnable(dI0) && dI0 >= 0)
                        {
                            sIin_Corrected = dI0.ToString("#0.#####");
                            iCorrectedBC = DataGridViewContentAlignment.MiddleRight;
                        }

                        /* 引かれる側 */
                        /* 感度補正(引かれる側)を格納 */
                        dI1 = cCategory.ChAve.GetCh(iI1).dCh;
                        // A finite, non-negative I1 value is written right-aligned into the second
                        // corrected column.
                        if (clsCommonUtil.checkDoubleValueEnable(dI1) && dI1 >= 0)
                        {
                            sIout_Corrected = dI1.ToString("#0.#####");
                            iCorrectedBC2 = DataGridViewContentAlignment.MiddleRight;
                        }
                    }
                }
            }
            else
            {
                // A non-Dark row shows a result only when it has files, bDef is false and its
                // result-visible flag is set. Both button handlers and
                // SetCategoryDataAndSendMainForm decide that flag.
                if (cCategory.FileCount > 0 && !bDef && m_arrDgvRowResultVisible[iRowIdx])
                {
                    /* ファイルの数が1つ以上である場合 */
                    /* 結果を格納 */
                    double dAvg = cCategory.GetAverageCh(CategoryData.DarkData, iI0, iI1);
                    // The transmittance is calculated only after a valid, non-negative average. A
                    // bad average leaves both columns at DEF_STR.
                    if (dAvg >= 0 && clsCommonUtil.checkDoubleValueEnable(dAvg))
                    {
                        // The average is formatted with the format for emScaleData.質量.
                        sResult = dAvg.ToString(clsCommonUtil.getFormatToString((int)emScaleData.質量));
                        iResultBC = DataGridViewContentAlignment.MiddleRight;

                        /* トランスミット */
                        double dTrance = CategoryData.GetTransmittance(cCategory, iI0, iI1);
                        // A transmittance that is not a valid number keeps DEF_STR while the
                        // average is still shown.
                        if (clsCommonUtil.checkDoubleValueEnable(dTrance))
                        {
                            sTrance = dTrance.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                            iTranceBC = DataGridViewContentAlignment.MiddleRight;
                        }
                    }
                }
            }
            #endregion

            #region 初期値セット
            // The Files column is a button, and its label is reset to Entry on every redraw.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Files].Value = "Entry";

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Category].Value = sCategory;
            // Every computed column is made read-only. Only the Files button and the counter
            // column remain interactive, subject to the row-level read-only state.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Category].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Count].Value = sCntFile;
            // The file count column is read-only because it is derived from the category data.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Count].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected].Value = sIin_Corrected;
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected].Style.Alignment = iCorrectedBC;
            // The first corrected column is read-only because it is derived from the channel
            // averages.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected2].Value = sIout_Corrected;
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected2].Style.Alignment = iCorrectedBC2;
            // The second corrected column is read-only for the same reason.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Corrected2].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Result].Value = sResult;
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Result].Style.Alignment = iResultBC;
            // The Result column is read-only because it is derived from the average.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Result].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Trance].Value = sTrance;
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Trance].Style.Alignment = iTranceBC;
            // The transmittance column is read-only because it is derived from the average and the
            // channels.
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.Trance].ReadOnly = true;

            /* カウント情報 */
            dgvCategory.Rows[iRowIdx].Cells[(int)emEditCategoryColIndex.CounterFile].Value = sCounter;
            #endregion
            #endregion
        }

        /// <summary>
        /// エディタ画面の括弧書きを含め全行のグリッドビューの選択状態を変更する
        /// </summary>
        /// <param name="iRow"></param>
        /// <param name="bEnable"></param>
        private void dgvCategory_SetEnable(int iRow, bool bEnable)
        {
            // Colours for an enabled row. The disabled branch below replaces them with greyer
            // system colours.
            Color color = SystemColors.Window;
            Color color2 = SystemColors.Control;
            Color color3 = SystemColors.ButtonFace;
            Color color4 = SystemColors.WindowText;

            Color color5 = Color.Empty;
            Color color6 = Color.Empty;

            // A disabled row uses control colours for the background and GrayText for the text.
            if (!bEnable)
            {
                color = SystemColors.Control;
                color2 = SystemColors.ControlLight;
                color3 = SystemColors.ScrollBar;
                color4 = SystemColors.GrayText;
            }
            // The counter cell starts with the no-counter colour. The block below switches it to
            // window colours once the cell holds a counter number.
            color5 = FORM_MAIN.COLOR_DGV_COUNTER_NON;
            color6 = SystemColors.ScrollBar;

            // A disabled row becomes read-only as a whole, including the Files button and counter
            // columns.
            dgvCategory.Rows[iRow].ReadOnly = !bEnable;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Category].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Category].Style.ForeColor = color4;
            // The Files button column uses the button-face colour instead of the cell background
            // colour.
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Files].Style.BackColor = color3;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Files].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Count].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Count].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Corrected].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Corrected].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Corrected2].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Corrected2].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Result].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Result].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Trance].Style.BackColor = color;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.Trance].Style.ForeColor = color4;
            dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.CounterFile].Style.ForeColor = color4;

            /* 選択可能/不可に応じた背景色の変更 */
            if (dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.CounterFile].Value != null)
            {
                // An empty string counts as no counter, the same as a null value.
                if (dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.CounterFile].Value.ToString().Length > 0)
                {
                    color5 = SystemColors.Window;
                    color6 = SystemColors.Control;
                }
            }
            // Both colour candidates and the enabled flag are passed to clsGuiUtil, which sets the
            // counter cell's background.
            clsGuiUtil.dgv_setBackColorToEnabled(dgvCategory.Rows[iRow].Cells[(int)emEditCategoryColIndex.CounterFile], bEnable, color5, color6);
        }

        /// <summary>
        /// エディタ画面の行のデータグリッドビューの選択状態を変更する
        /// </summary>
        /// <param name="bEnable"></param>
        private void dgvCategory_SetEnable(bool bEnable)
        {
            Color baseColor = SystemColors.Window;
            Color color = SystemColors.Control;
            Color color2 = SystemColors.ButtonFace;
            Color color3 = SystemColors.WindowText;

            Color color4 = Color.Empty;
            Color color5 = Color.Empty;

            if (!bEnable)
            {
                baseColor = SystemColors.Control;
                color = SystemColors.ControlLight;
                color2 = SystemColors.ScrollBar;
                color3 = SystemColors.GrayText;
            }

            // Disabling the whole grid also blocks all cell interaction, not just the styling.
            dgvCategory.Enabled = bEnable;
            // Visual styles are turned off so the column header colours set next are applied.
            dgvCategory.EnableHeadersVisualStyles = false;
            dgvCategory.BackgroundColor = baseColor;
            dgvCategory.GridColor = color;
            dgvCategory.ColumnHeadersDefaultCellStyle.BackColor = baseColor;
            dgvCategory.ColumnHeadersDefaultCellStyle.ForeColor = color3;

            // Row styling is applied to the Dark, Air, Cell and Background rows listed here.
            dgvCategory_SetEnable((int)emEditCategoryDgvIndex.Dark, bEnable);
            dgvCategory_SetEnable((int)emEditCategoryDgvIndex.Air, bEnable);
            dgvCategory_SetEnable((int)emEditCategoryDgvIndex.Cell, bEnable);
            dgvCategory_SetEnable((int)emEditCategoryDgvIndex.Background, bEnable);
        }

        /// <summary>
        /// エディタ画面の行のデータグリッドビューの選択状態を変更する
        /// </summary>
        private void dgvCategory_SetEnable()
        {
            // Styling is applied again to every row from the stored flags, for example after a
            // drop has changed one of them.
            for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
            {
                dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
            }
        }

        /// <summary>
        /// カテゴリエディタデータグリッドを設定する「感度補正ありAve呼出→スケール情報出力」
        /// </summary>
        private void dgvCategory_SetAll(bool bDef = false)
        {
            // Holds each row's category data in turn; rows without data get a newly created empty
            // object.
            clsCategoryDataInfo cCategory = null;
            // Repainting is suspended while all rows are rewritten.
            clsGuiUtil.BeginUpdate(dgvCategory);
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                // Rows without category data get a new empty object for their category. Sample is
                // kept as a clone in m_cCategorySample, and the other categories are registered in
                // CategoryData.
                cCategory = GetCategoryDataToDgvRow(i);
                if (cCategory == null)
                {
                    emFileCategory emCat = GetFileCategoryToDgvRow(i);
                    cCategory = new clsCategoryDataInfo(emCat);
                    if (emCat.Equals(emFileCategory.Sample))
                    {
                        m_cCategorySample = cCategory.Clone();
                    }
                    else
                    {
                        CategoryData.SetCategoryDataInfo(emCat, cCategory);
                    }
                }

                // Each row is drawn with the same bDef, so true forces default text in every
                // non-Dark result column.
                dgvCategory_Set(i, cCategory, bDef);
            }
            clsGuiUtil.EndUpdate(dgvCategory);
        }

        #region カウンタ関連
        /// <summary>
        /// エディタ画面の行のグリッドビューのカウンタファイル情報を削除する
        /// </summary>
        private void dgvCategory_ConterFileClear()
        {
            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                // Only the displayed counter numbers are blanked. The category data keeps its
                // CounterNo and CounterFile.
                dgvCategory.Rows[i].Cells[(int)emEditCategoryColIndex.CounterFile].Value = "";
            }
        }

        /// <summary>
        /// エディタ画面の行のグリッドビューのカウンタファイルを初期処理にセットする
        /// (カウンタファイルの更新時にはこちらを使用しないで上に書いたクリアメソッドを使用する)
        /// </summary>
        private void dgvCategory_CounterFileSet()
        {
            // Turns the held counter files into combo items and installs them in the counter
            // column. This must run after CounterFiles changes for the new files to be offered.
            string[] items = clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            clsGuiUtil.dgv_setCmbItem(dgvCategory, items, (int)emEditCategoryColIndex.CounterFile, "CounterFile", 100, FORM_MAIN.COLOR_DGV_COUNTER_NON);
        }
        #endregion

        /// <summary>
        /// 編集可能セルの選択色を設定する
        /// </summary>
        private void dgvEdit_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Column 3 is concentration and column 4 is multiplier. The Air, Cell and Background
            // grids have no editable concentration, so -1 is used and never matches.
            int iConcIndex = 3;
            int iMultiIndex = 4;
            switch (dgv.Name)
            {
                case "dgvAirFile":
                case "dgvCellFile":
                case "dgvBackgroundFile":
                    iConcIndex = -1;
                    break;
            }

            /* Current行の場合のみ色を反映する */
            if (dgv[e.ColumnIndex, e.RowIndex].Equals(dgv.CurrentCell))
            {
                /* 選択行に存在する編集可能対象列 */
                if (dgv.CurrentCell.ColumnIndex == iConcIndex || dgv.CurrentCell.ColumnIndex == iMultiIndex)
                {
                    // The editable columns get a light yellow selection background with black
                    // text.
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// エディタ画面のグリッドビューのCellParsingイベント
        /// </summary>
        private void dgvEdit_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            int iConcIndex = 3;
            int iMultiIndex = 4;
            switch (dgv.Name)
            {
                case "dgvAirFile":
                case "dgvCellFile":
                case "dgvBackgroundFile":
                    iConcIndex = -1;
                    break;
            }

            // Parsing is overridden only for the concentration and multiplier columns; other
            // columns use the grid's default parsing.
            if (dgv.Columns[e.ColumnIndex].Index == iConcIndex || dgv.Columns[e.ColumnIndex].Index == iMultiIndex)
            {
                double dValue = 0;
                // Text that cannot be parsed becomes 0 instead of raising a data error.
                double.TryParse(e.Value.ToString(), out dValue);
                // Rounds to five decimals, with halves going away from zero. For example, 0.123456
                // becomes 12345.6, rounds to 12346 and ends as 0.12346.
                dValue = Math.Round(dValue * 100000, 0, MidpointRounding.AwayFromZero) / 100000;
                string sValue = dValue.ToString(clsCommonUtil.getFormatToString((int)emScaleData.透過率));
                e.Value = sValue;
                // Setting ParsingApplied tells the grid to keep this formatted string as the cell
                // value instead of parsing the input itself.
                e.ParsingApplied = true;
            }
        }
        #endregion
    }
}
