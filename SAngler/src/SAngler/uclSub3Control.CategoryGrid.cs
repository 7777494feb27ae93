/*
 * Drives the category grid (dgvCategory) of the Subtract_3 tab and the buttons, combos and drop
 * targets around it. dgvCategory_SetAll and dgvCategory_Set fill each row from the category data
 * in CategoryData: name, file count, I0/I1 channel averages for Dark, and averaged counter and
 * transmittance for the other rows. The dgvCategory_SetEnable overloads colour and lock rows from
 * the per-row flags in m_arrDgvRowEnable, and m_arrDgvRowResultVisible decides whether a row's
 * results are shown. Cell events validate a chosen counter against the row's image files and
 * broadcast changed categories through FORM_MAIN. The button handlers run the subtraction, clear
 * data and choose counter files, and each one resets these flags, stores its data first and then
 * redraws the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        #region DGV categoty情報系
        
        /// <summary>
        /// 指定Row情報をセットする
        /// </summary>
        /// <param name="iRow">対象行</param>
        /// <param name="bEnable">Falseは除外</param>
        private void dgvCategory_SetEnable(int iRow, bool bEnable)
        {
            // The colours start as the enabled palette; bEnabled is used for display cells,
            // bDisabled for the Entry button cell and fDisabled for all text, and the branch below
            // replaces them when the row is disabled.
            Color bEnabled = SystemColors.Window;
            Color cEnabled = SystemColors.Control;
            Color bDisabled = SystemColors.ButtonFace;
            Color fDisabled = SystemColors.WindowText;

            Color colBack = Color.Empty;
            Color colCon = Color.Empty;

            #region 設定値

            // 入力可
            if (!bEnable)
            {
                // Disabled palette: greyed backgrounds and GrayText foreground, so every cell of
                // the row reads as inactive along with the ReadOnly flag set below.
                bEnabled = SystemColors.Control;
                cEnabled = SystemColors.ControlLight;
                // 入力不可
                bDisabled = SystemColors.ScrollBar;
                fDisabled = SystemColors.GrayText;
            }

            // CounterNo.
            colBack = this.FORM_MAIN.COLOR_DGV_COUNTER_NON;
            // Together with colBack, these are the counter cell's colours while no counter is
            // chosen; a non-empty combo value replaces them further down.
            colCon = SystemColors.ScrollBar;

            #endregion

            // 読取り専用
            dgvCategory.Rows[iRow].ReadOnly = !bEnable;

            #region 背景

            // カテゴリ
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Category].Style.BackColor = bEnabled;
            // Category, Num, I0Ave, I1Ave, Ch1Ave and Transmitance share bEnabled as background,
            // the Entry cell takes bDisabled, and every cell listed here takes fDisabled as text
            // colour.
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Category].Style.ForeColor = fDisabled;

            // Entry Button
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Entry].Style.BackColor = bDisabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Entry].Style.ForeColor = fDisabled;

            // Count num
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Num].Style.BackColor = bEnabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Num].Style.ForeColor = fDisabled;

            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.I0Ave].Style.BackColor = bEnabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.I0Ave].Style.ForeColor = fDisabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.I1Ave].Style.BackColor = bEnabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.I1Ave].Style.ForeColor = fDisabled;

            // CounterNo
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Style.ForeColor = fDisabled;

            // 反映
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Ch1Ave].Style.BackColor = bEnabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Ch1Ave].Style.ForeColor = fDisabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Transmitance].Style.BackColor = bEnabled;
            dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.Transmitance].Style.ForeColor = fDisabled;

            // A null or empty counter value keeps the "no counter" colours. Any non-empty value
            // switches to normal window colours. For example, a value of "" leaves colBack at
            // FORM_MAIN.COLOR_DGV_COUNTER_NON.
            if ((dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value != null) &&
                (dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value.ToString().Length > 0))
            {
                colBack = SystemColors.Window;
                colCon = SystemColors.Control;
            }
            // The counter combo cell is coloured through clsGuiUtil with the row flag and the
            // value-dependent pair chosen above, not with the fixed styles the other cells get.
            clsGuiUtil.dgv_setBackColorToEnabled(dgvCategory.Rows[iRow].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb], bEnable, colBack, colCon);
            #endregion
        }

        /// <summary>
        /// DataGridView引数Row情報をEnabledにセットする
        /// </summary>
        /// <param name="bEnable">Falseは除外</param>
        private void dgvCategory_SetEnable(bool bEnable)
        {
            // Uses the same palette as the per-row overload, but here it colours the grid itself
            // (background, grid lines, column headers) before each row is restyled.
            Color bEnabled = SystemColors.Window;
            Color cEnabled = SystemColors.Control;
            Color bDisabled = SystemColors.ButtonFace;
            Color fDisabled = SystemColors.WindowText;

            Color colBack = Color.Empty;
            Color colCon = Color.Empty;

            #region 設定値

            // 入力可
            if (!bEnable)
            {
                bEnabled = SystemColors.Control;
                cEnabled = SystemColors.ControlLight;
                // 入力不可
                bDisabled = SystemColors.ScrollBar;
                fDisabled = SystemColors.GrayText;
            }

            #endregion

            #region 背景

            // 入力可
            dgvCategory.Enabled = bEnable;
            // Header visual styles are switched off so the header BackColor and ForeColor set
            // below are used instead of the system theme.
            dgvCategory.EnableHeadersVisualStyles = false;
            dgvCategory.BackgroundColor = bEnabled;
            dgvCategory.GridColor = cEnabled;
            dgvCategory.ColumnHeadersDefaultCellStyle.BackColor = bEnabled;
            dgvCategory.ColumnHeadersDefaultCellStyle.ForeColor = fDisabled;

            #endregion

            // Rows 0 to 3 are indexed directly, so the grid needs at least four rows. Every row
            // gets the same flag, and the per-row values in m_arrDgvRowEnable are not consulted
            // here.
            dgvCategory_SetEnable(0, bEnable);
            dgvCategory_SetEnable(1, bEnable);
            dgvCategory_SetEnable(2, bEnable);
            dgvCategory_SetEnable(3, bEnable);
        }

        private void dgvCategory_SetEnable()
        {
            // Reapplies each stored flag to its row. The loop is bounded by the length of
            // m_arrDgvRowEnable, not by the grid's row count.
            for (int i = 0; i < this.m_arrDgvRowEnable.Length; i++)
            {
                this.dgvCategory_SetEnable(i, this.m_arrDgvRowEnable[i]);
            }
        }

        #endregion

        #region イベント(dgv)

        /// <summary>
        /// 左右キー無効
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategory_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // 処理なし(左右キーを押下されても何もしない)
        }

        /// <summary>
        /// When the selection moves, the file panel is rebuilt for the new row: both the file list
        /// and the Eiger grid are emptied first, and then only one of them is refilled.
        /// </summary>
        private void dgvCategory_CurrentCellChanged(object sender, EventArgs e)
        {
            // A null current cell means no row is selected, and the file panel is left untouched.
            if (dgvCategory.CurrentCell == null) { return; }

            #region 初期化

            lstImageFile.Items.Clear();                                                                             // リストファイルリス
            clsGuiUtil.dgv_Clear(dgvImageEiger);                                // diffract_image
            #endregion

            #region 値設定

            // 位置取得
            int iIdx = dgvCategory.CurrentCell.RowIndex;
            // m_iBeforeEnterIndex records which row's files are now being shown.
            m_iBeforeEnterIndex = iIdx;

            // Category情報
            clsCategoryDataInfo cCategory = null;
            cCategory = GetCategoryDataToDgvRow(iIdx);

            // エラー情報
            bool bErr = true;

            // bErr stays true only when the row has no category at all. A category whose Files is
            // null still reports zero files, but without the error state.
            int iFileNum = 0;               // Count数
            if (cCategory != null)
            {
                bErr = false;

                // File数
                if (cCategory.Files != null)
                {
                    iFileNum = cCategory.Files.Length;                        ;
                    // HDF data goes to the Eiger grid and all other data to the plain list, so
                    // only one of the two views is filled for a row.
                    if( FORM_MAIN.IsHdfData )
                    {
                        dgvImageEiger_SetItem( cCategory );
                    }
                    else
                    {
                        lstFile_SetItem( lstImageFile, cCategory.Files, true );                    // lstImage
                    }
                }
            }

            // ファイル数
            lblFileNum_SetText(lblFileNum, iFileNum, bErr);
            #endregion
        }

        /// <summary>
        /// DataGrid CellContentクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCategory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // Only the Entry button column and the counter combo column react to a click; clicks
            // in any other column do nothing.
            switch (e.ColumnIndex)
            {
                // Clicks on rows marked false in m_arrDgvRowEnable are ignored. For the other
                // rows, CheckAddCategoryFile must pass before dgvCategoryColButton_Click registers
                // files for the row.
                case (int)emSubCategoryTaskDataCategory.Entry:
                    // Dark/Air/Sampleだけ
                    if (!m_arrDgvRowEnable[e.RowIndex])
                    {
                        return;
                    }

                    #region カウンターファイル未設定

                    string sMsg = "";
                    // On failure, the message filled in by CheckAddCategoryFile is shown and
                    // nothing is registered.
                    if (!CheckAddCategoryFile(ref sMsg))
                    {
                        clsCommonUtil.showMsg(sMsg, 0);
                        return;
                    }
                    #endregion

                    #region カテゴリーファイル登録

                    dgvCategoryColButton_Click(e.RowIndex);
                    #endregion
                    break;

                case (int)emSubCategoryTaskDataCategory.CounterNoCmb:
                    #region カウンターファイルクリア
                    // フォーカスアウトを考慮し、ここで処理を行う
                    clsCategoryDataInfo cCategoryClear = GetCategoryDataToDgvRow(e.RowIndex);
                    // Without a category for the row there is nothing to reset. Otherwise FileLoad
                    // is set to false, and the category is broadcast as coming from Subtract_3.
                    if (cCategoryClear != null)
                    {
                        cCategoryClear.FileLoad = false;
                            // 他のコントロールに通知
                        FORM_MAIN.SendCategoryDataToOtherControl(cCategoryClear , emTabMainIndex.Subtract_3);
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Checks a newly chosen counter number against the row's image files, then either stores
        /// it in the category and broadcasts it, or rejects it and blanks the cell.
        /// </summary>
        private void dgvCategory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The change is handled only while FORM_MAIN reports selected tab index 6; in all
            // other cases the new cell value is left without validation.
            if (this.FORM_MAIN.SelectTabIndex != 6)
            {
                return;
            }

            int iCounterColIndex = (int)emSubCategoryTaskDataCategory.CounterNoCmb;
            string[] sErr = null;
            string sMsg = "";

            if (e.ColumnIndex == iCounterColIndex)
            {
                clsCategoryDataInfo cCategoryINfo = GetCategoryDataToDgvRow(e.RowIndex);
                // The cell's background is recoloured from its new value (white or
                // COLOR_DGV_COUNTER_NON) before any validation, so even a rejected value briefly
                // gets the "set" colour.
                clsGuiUtil.dgv_setBackColorToValue(dgvCategory[e.ColumnIndex, e.RowIndex], Color.White, FORM_MAIN.COLOR_DGV_COUNTER_NON);

                string sCounterNo = "";
                // A null cell value is treated as the empty string.
                if (dgvCategory.Rows[e.RowIndex].Cells[iCounterColIndex].Value != null)
                {
                    sCounterNo = dgvCategory.Rows[e.RowIndex].Cells[iCounterColIndex].Value.ToString();
                }

                #region 変更時

                // 変更判定
                bool bChange = false;
                // Blanking the cell after a rejection re-enters this handler. The empty number
                // then either equals the stored CounterNo or yields no counter file, so a second
                // validation never runs.
                if (cCategoryINfo.CounterNo != sCounterNo)
                {
                    bChange = true;
                }
                #endregion

                if (bChange)
                {
                    // CounterFileInfoから探す
                    string sCounterFile = "";
                    // An empty number means the counter was cleared. No lookup is made and
                    // sCounterFile stays empty, so a cleared cell does not clear CounterNo in the
                    // category here.
                    if (sCounterNo.Length > 0)
                    {
                        // CounterNoから
                        clsCounterFileInfo cCounterInfo = this.CategoryData.GetCounterFileInfo(sCounterNo, emCounterFileSearch.No);
                        // A number unknown to CategoryData also leaves sCounterFile empty, and
                        // validation is skipped.
                        if (cCounterInfo != null)
                        {
                            sCounterFile = cCounterInfo.FileName;
                        }
                    }                    
                    
                    // Validation needs both a counter file and image files. A category whose Files
                    // is null keeps its previous counter.
                    if ((sCounterFile.Length > 0) && (cCategoryINfo.Files != null))
                    {
                        #region カウンターファイル妥当性チェック
                        // sErr receives the image files for which no counter data was found. An
                        // empty array means every file matched, and the counter is accepted.
                        CheckImageFileCounterData( sCounterFile , cCategoryINfo.Files , ref sErr );
                        if( sErr.Length == 0 )
                        {
                            // The number and its file are both written before EntryCounterFile
                            // runs. The category object it returns is the one that gets broadcast.
                            cCategoryINfo.CounterNo = this.dgvCategory.Rows[e.RowIndex].Cells[iCounterColIndex].Value.ToString();                            
                            cCategoryINfo.CounterFile = sCounterFile;

                            cCategoryINfo = EntryCounterFile( cCategoryINfo );

                            // 他のコントロールに通知
                            FORM_MAIN.SendCategoryDataToOtherControl( cCategoryINfo, emTabMainIndex.Subtract_3 );
                        }
                        else
                        {
                            // The message starts with the category as a heading, followed by one "
                            // - name" line for each failing file, showing the file name without
                            // its directory. For example, two failing paths give two dash lines.
                            sMsg = string.Format("No data was found in the counter file.[{0}]\r\n\r\n", cCategoryINfo.Category.ToString());

                            for (int i = 0; i < sErr.Length; i++)
                            {
                                // ファイル名の取り出し＆メッセージ表示
                                string sFileName = clsCommonUtil.getFileName(sErr[i]);
                                sMsg += string.Format(" - {0}\r\n", sFileName);
                            }
                            // After the message the cell is blanked, so the grid does not show a
                            // counter that was never stored in the category.
                            clsCommonUtil.showMsg( sMsg, 0 );
                            // カウンターファイルのクリア
                            dgvCategory.Rows[e.RowIndex].Cells[iCounterColIndex].Value = "";
                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Fills one row's display cells. Indexes outside the grid are ignored. For non-Dark rows,
        /// bDef true keeps the averaged counter and the transmittance at their placeholders.
        /// </summary>
        private void dgvCategory_Set(int iRowIdx, clsCategoryDataInfo cCategory, bool bDef = false)
        {
            #region 値

            if ((iRowIdx < 0) || (iRowIdx >= this.dgvCategory.Rows.Count))
            {
                return;
            }

            // 表示するものを用意する
            string sCategoryName = DEF_STR;
            // Every display value starts as DEF_STR and centred. A value is replaced, and
            // right-aligned, only once it has been computed, so missing data shows as a centred
            // placeholder.
            string sCategoryNum = DEF_STR;

            string sCategoryAliveMean0 = DEF_STR;
            string sCategoryAliveMean1 = DEF_STR;
            string sCategoryAliveMeanCap = DEF_STR;
            string sCategoryCounterTime = DEF_STR;
            string sCategoryTrance = DEF_STR;

            // The counter ID defaults to empty rather than DEF_STR, so the combo shows no
            // selection when no counter is known.
            string sCategoryCounterID = "";

            // Alignments are held as int and cast back to DataGridViewContentAlignment when they
            // are applied to the cells.
            int iAliveColcap = (int)DataGridViewContentAlignment.MiddleCenter;             
            int iI0AveAlignment = (int)DataGridViewContentAlignment.MiddleCenter;             
            int iAliveColcap1 = (int)DataGridViewContentAlignment.MiddleCenter;   
            int iTrance = (int)DataGridViewContentAlignment.MiddleCenter;   

            #endregion

            #region カテゴリ

            sCategoryName = cCategory.GetCategoryStr(false, true);
            #endregion
            #region カテゴリNum

            sCategoryNum = cCategory.FileCount.ToString();
            #endregion
            #region カウンター番号

            // A stored CounterNo takes precedence. Otherwise the number is looked up from the
            // counter file name, and a file that CategoryData does not know leaves the ID empty.
            if (cCategory.CounterNo.Length > 0)
            {
                // カウンターNo設定の場合
                sCategoryCounterID = cCategory.CounterNo;
            }
            // カウンターファイル有か
            else if (cCategory.CounterFile != null && cCategory.CounterFile.Length > 0)
            {
                clsCounterFileInfo cCounter = this.CategoryData.GetCounterFileInfo( cCategory.CounterFile , emCounterFileSearch.FileName );
                if (cCounter != null)
                {
                    sCategoryCounterID = string.Format("{0}", cCounter.No);
                }
            }
            #endregion
            #region adjust

            // -1 means no column is chosen. Otherwise GetIndexToFacilityColName turns the selected
            // combo text into a column index for ChAve and GetAverageCh.
            int iIntB0 = -1;
            int iIntB1 = -1;

            // 設定I0、I1が有効か
            if (cmbColI0.SelectedIndex != -1 )
            {
                string sColI0 = cmbColI0.SelectedItem.ToString();
                iIntB0 = CategoryData.GetIndexToFacilityColName( sColI0 );
            }
            if (cmbColI1.SelectedIndex != -1 )
            {
                string sColI1 = cmbColI1.SelectedItem.ToString();
                iIntB1 = CategoryData.GetIndexToFacilityColName( sColI1 );
            }
            #endregion

            // The Dark row shows raw channel averages from ChAve; all other rows show the combined
            // counter average and the transmittance.
            if (cCategory.Category.Equals(emFileCategory.Dark))
            {
                #region データがあるか

                if ((cCategory.Files != null) && (cCategory.Files.Length > 0))
                {
                    if( cCategory.ChAve != null )
                    {
                        #region ch情報

                        // I0
                        if (iIntB0 >= 0)
                        {
                            // "#0.#####" gives up to five decimals with no trailing zeros: 12.3
                            // shows as "12.3" and 0.123456 as "0.12346".
                            stChCount cCh = cCategory.ChAve.GetCh(iIntB0);
                            sCategoryAliveMean0 = cCh.dCh.ToString( "#0.#####");
                            iI0AveAlignment = (int)DataGridViewContentAlignment.MiddleRight;
                        }

                        // I1
                        if (iIntB1 >= 0)
                        {
                            // When only I1 is chosen, its average goes into the I0Ave column and
                            // I1Ave stays DEF_STR. For example, I0 unset and I1 set puts channel
                            // I1's average in the first column.
                            if (iIntB0 < 0)
                            {
                                stChCount cCh = cCategory.ChAve.GetCh(iIntB1);
                                sCategoryAliveMean0 = cCh.dCh.ToString( "#0.#####");
                                iI0AveAlignment = (int)DataGridViewContentAlignment.MiddleRight;
                            }
                            else
                            {
                                stChCount cCh = cCategory.ChAve.GetCh(iIntB1);
                                sCategoryAliveMean1 = cCh.dCh.ToString("#0.#####");
                                iAliveColcap1 = (int)DataGridViewContentAlignment.MiddleRight;
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            else
            {
                #region カウンター0・1件数およびI0・I1・ChAverageを取得
                //-----------------------------------------------------

                cCategory = this.GetCategoryDataToDgvRow(iRowIdx);

                // The passed category has just been replaced by the one stored for this row.
                // Results appear only when bDef is false, the row's m_arrDgvRowResultVisible flag
                // is true and the category has at least one file.
                if ((!bDef) && (m_arrDgvRowResultVisible[iRowIdx]) && (cCategory.FileCount > 0) )
                {
                    // 画像に対応するカウンターの平均値

                    // I0 , I1平均値
                    double dAve = cCategory.GetAverageCh(this.CategoryData.DarkData, iIntB0 , iIntB1 );
                    // A negative average, or one rejected by checkDoubleValueEnable, leaves both
                    // result columns at DEF_STR. Transmittance is computed only after a valid
                    // average and is checked on its own.
                    if ((clsCommonUtil.checkDoubleValueEnable(dAve)) && (dAve >= 0))
                    {
                        sCategoryCounterTime = dAve.ToString(clsCommonUtil.getFormatToString(3));
                        iAliveColcap = (int)DataGridViewContentAlignment.MiddleRight;

                        // Transmittance
                        double dTransmitance = this.CategoryData.GetTransmittance( cCategory.Category , iIntB0 , iIntB1 );
                        if (clsCommonUtil.checkDoubleValueEnable(dTransmitance))
                        {
                            sCategoryTrance = dTransmitance.ToString(clsCommonUtil.getFormatToString(5));
                            iTrance = (int)DataGridViewContentAlignment.MiddleRight;
                        }
                    }
                }
                #endregion
            }

            #region 値セット

            // データセット
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Entry].Value = "Entry";

            // Category, Num and the four result cells are made read-only here, while the Entry and
            // counter combo cells keep whatever ReadOnly state they already have.
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Category].Value = sCategoryName;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Category].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Num].Value = sCategoryNum;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Num].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I0Ave].Value = sCategoryAliveMean0;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I0Ave].Style.Alignment = (DataGridViewContentAlignment)iI0AveAlignment;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I0Ave].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I1Ave].Value = sCategoryAliveMean1;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I1Ave].Style.Alignment = (DataGridViewContentAlignment)iAliveColcap1;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.I1Ave].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Ch1Ave].Value = sCategoryCounterTime;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Ch1Ave].Style.Alignment = (DataGridViewContentAlignment)iAliveColcap;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Ch1Ave].ReadOnly = true;

            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Transmitance].Value = sCategoryTrance;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Transmitance].Style.Alignment = (DataGridViewContentAlignment)iTrance;
            dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.Transmitance].ReadOnly = true;

            // Writing the counter cell can raise CellValueChanged. An ID taken from CounterNo
            // shows no change there, but an ID looked up from CounterFile differs from an empty
            // CounterNo, so on tab index 6 it is validated again.
            this.dgvCategory.Rows[iRowIdx].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value = sCategoryCounterID;

            #endregion
        }

        /// <summary>
        /// 全データを表示する
        /// </summary>
        private void dgvCategory_SetAll(bool bDef = false)
        {
            clsCategoryDataInfo cCategory = null;

            #region UI非表示
            // Redrawing is suspended for the whole pass. Because exceptions are caught inside the
            // try, EndUpdate is always reached.
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            #endregion

            try
            {
                for (int i = 0; i < this.dgvCategory.Rows.Count; i++)
                {
                    cCategory = this.GetCategoryDataToDgvRow(i);

                    // A row without stored data gets a fresh empty category with the row's file
                    // category and an Id built from the 1-based row number. It is registered in
                    // CategoryData before it is displayed, so later lookups find it.
                    if (cCategory == null)
                    {
                        // 初期化
                        emFileCategory emCat = GetFileCategoryToDgvRow(i);
                        cCategory = new clsCategoryDataInfo(null);
                        cCategory.Category = emCat;
                        cCategory.Id = clsCommonUtil.getDisitNumPadding( (i+1).ToString() , "0" , 2 );
                        this.CategoryData.SetCategoryDataInfo( emCat , cCategory , 0 );
                    }

                    dgvCategory_Set(i, cCategory, bDef);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining rows and is shown as a message. Rows already
                // filled keep their new values.
                clsCommonUtil.showMsg(ex.Message, 0);
            }

            #region UI表示
            clsGuiUtil.EndUpdate(this.dgvCategory);
            #endregion
        }

        private void dgvCategory_ConterFileClear()
        {
            // Blanks every counter combo cell; each write can raise CellValueChanged for its row.
            for (int i = 0; i < this.dgvCategory.Rows.Count; i++)
            {
                dgvCategory.Rows[i].Cells[(int)emSubCategoryTaskDataCategory.CounterNoCmb].Value = "";
            }
        }

        /// <summary>
        /// カウンターファイルセット CMBファイル設定
        /// </summary>
        private void dgvCategory_CounterFileSet()
        {
            // The combo items are rebuilt from CounterFiles on each call, so the list follows the
            // current counter-file selection.
            string[] sItems = clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            clsGuiUtil.dgv_setCmbItem(dgvCategory, sItems, (int)emSubCategoryTaskDataCategory.CounterNoCmb, "CounterFile", 100, this.FORM_MAIN.COLOR_DGV_COUNTER_NON);
        }

        #endregion

        #region イベント(dgvImageEiger)

        /// <summary>
        /// Clears and refills the Eiger grid with redrawing suspended. A category with no files
        /// leaves the grid empty.
        /// </summary>
        private void dgvImageEiger_SetItem( clsCategoryDataInfo cCat )
        {
            // UI非表示
            clsGuiUtil.BeginUpdate( dgvImageEiger );

            clsGuiUtil.dgv_Clear(dgvImageEiger);

            if( cCat.FileCount > 0 )
            {
                dgvImageEiger_SetAll(cCat.Files );
            }

            // UI表示
            clsGuiUtil.EndUpdate( dgvImageEiger );
        }

        /// <summary>
        /// DataGridview Alive更新
        /// </summary>
        /// <param name="arrItems">画像一覧</param>
        private void dgvImageEiger_SetAll( string[] arrItems )
        {
            // Both the conversion of the paths into entry records and the drawing into the grid
            // are delegated to FORM_MAIN.
            clsEigerEntryFile[] arrEigerEntryResults = this.FORM_MAIN.ConvEigerEntryFileToString( arrItems );
            this.FORM_MAIN.dgvEigerFile_SetAll( this.dgvImageEiger , arrEigerEntryResults );
        }

        #endregion

        #region イベント(button)

        /// <summary>
        /// Backgroundファイルクリア
        /// </summary>
        private void btnBackgroundClear_Click(object sender, EventArgs e)
        {
            // When the background file path is empty there is nothing to clear. Otherwise the data
            // and grid are cleared only after a Yes answer.
            if (m_cSubtraction.Background.File.Length == 0)
            {
                return;
            }

            if (clsCommonUtil.showMsg("Background file clear?", 3) == DialogResult.Yes)
            {
                // SetBackground("", 0) removes the background from m_cSubtraction before its grid
                // is cleared.
                m_cSubtraction.SetBackground("", 0);
                DgvClear(dgvBackground);
            }
        }

        /// <summary>
        /// Sampleファイル一覧クリア
        /// </summary>
        private void btnSampleClear_Click(object sender, EventArgs e)
        {
            if (m_arrSubSample.Count == 0)
            {
                return;
            }

            if (clsCommonUtil.showMsg("Sample file list clear?", 3) == DialogResult.Yes)
            {
                // The remembered sample index is reset to -1 together with the list and
                // m_cSubtraction.Samples, so no row that no longer exists stays referenced.
                m_iSubSampleBefIndex = -1;
                m_arrSubSample.Clear();
                m_cSubtraction.Samples = null;
                DgvClear(dgvSample);
            }
        }

        /// <summary>
        /// 選択Sample削除
        /// </summary>
        private void btnSampleDel_Click(object sender, EventArgs e)
        {
            // CheckSubSample must pass; the first selected row is then deleted, and focus goes
            // back to the sample grid.
            if (!CheckSubSample())
            {
                return;
            }

            int iSelIdx = dgvSample.SelectedRows[0].Index;
            dgvSample_Delete(iSelIdx);
            dgvSample.Focus();

            // The selection stays at the same index, or moves to row 0 when the last row was
            // deleted. With 5 rows, deleting row 2 selects the next row (now row 2), while
            // deleting row 4 leaves 4 rows and selects row 0.
            if (dgvSample.Rows.Count > 0)
            {
                // 選択位置の再設定
                if (dgvSample.Rows.Count <= iSelIdx)
                {
                    iSelIdx = 0;
                }
                // Column 1 becomes the current cell, and m_iSubSampleBefIndex follows the new
                // selection.
                dgvSample.CurrentCell = dgvSample[1, iSelIdx];
                dgvSample.Rows[iSelIdx].Selected = true;
                m_iSubSampleBefIndex = iSelIdx;
            }
        }

        /// <summary>
        /// Subtraction実行
        /// </summary>
        private void btnSubtract_Click(object sender, EventArgs e)
        {
            #region 入力チェック

            string sMsg = "";
            // The process runs only after CheckEntryData passes and the user answers Yes; a No
            // answer leaves everything unchanged.
            if (!CheckEntryData(ref sMsg))
            {
                clsCommonUtil.showMsg(sMsg, 0);
                return;
            }

            if (clsCommonUtil.showMsg("Do you want to start the Subtraction process?", 3) == DialogResult.No)
            {
                return;
            }
            #endregion

            // The subtraction inputs are set and the log is written before the run starts.
            // Resetting m_arrDgvRowResultVisible to four false entries hides results in
            // dgvCategory_Set until a row's flag is set again.
            SetSubtractionData();
            FORM_MAIN.SetStatuslbl("Subtraction...");
            m_arrDgvRowResultVisible = new bool[4];

            // ログ出力
            List<string> lstLog = new List<string>();
            SetSubtractionLog(ref lstLog);
            CLS_LOG.Write(lstLog.ToArray(), true);

            // LockBtn is called with false before the run and with true after it, whether
            // prcSubtract succeeds or fails.
            FORM_MAIN.LockBtn(false, false, true);

            // Only on success are the conditions stored, the plot recoloured and redrawn, both
            // grids refilled, and notices posted.
            if (prcSubtract())
            {
                SetConfigToCondition();

                // プロット更新
                UCL_PLOT.SetPlotColor();
                UCL_PLOT.DrawPlotFileList(UCL_PLOT.PlotTabSelectIndex, false);

                // dgvCategory_SetAll also begins and ends its own update inside this outer pair.
                clsGuiUtil.BeginUpdate(dgvCategory);
                dgvCategory_SetAll(false);
                dgvSample_SetAll(false);
                clsGuiUtil.EndUpdate(dgvCategory);

                // カウンターファイル未登録の通知
                string[] arrNoCounter = GetNoCounterFileListCategoryAll();
                // Categories without a counter file are reported once, after which ClearNoEntryAll
                // is called on CategoryData. The sample-error notice is posted even when
                // m_arrSubtractSampeErr is empty.
                if (arrNoCounter.Length > 0)
                {
                    FORM_MAIN.SetInformation(emInformationMode.CounterFile, "", arrNoCounter);
                    CategoryData.ClearNoEntryAll();
                }
                FORM_MAIN.SetInformation(emInformationMode.Subtraction, "", m_arrSubtractSampeErr.ToArray());
            }

            FORM_MAIN.LockBtn(true, false, true);
            FORM_MAIN.SetStatusDone();
        }

        /// <summary>
        /// カテゴリ全クリア
        /// </summary>
        private void btnCategoryClear_Click(object sender, EventArgs e)
        {
            if (clsCommonUtil.showMsg("Clear data all?", 3) == DialogResult.No)
            {
                return;
            }

            // After confirmation, each of the four rows gets a fresh category that keeps only the
            // old Id and Category.
            for (int i = 0; i < 4; i++)
            {
                clsCategoryDataInfo cOld = GetCategoryDataToDgvRow(i);
                clsCategoryDataInfo cNew = new clsCategoryDataInfo(null);
                cNew.Id = cOld.Id;
                cNew.Category = cOld.Category;
                CategoryData.SetCategoryDataInfo(cOld.Category, cNew, 0);
            }

            // All rows become enabled and all results hidden, to match the emptied data.
            m_arrDgvRowEnable = new bool[] { true, true, true, true };
            m_arrDgvRowResultVisible = new bool[4];

            // SetCategoryDataAndSendMainForm is called with an empty path for Air, Cell and
            // Background; Dark is not among them and is reset only by the loop above.
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Air);
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Cell);
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Background);

            clsGuiUtil.BeginUpdate(dgvCategory);
            // bDef true keeps every row's result columns at their placeholders.
            dgvCategory_SetAll(true);
            clsGuiUtil.EndUpdate(dgvCategory);

            // The file list, the file count label and the grid selection are reset, so no files
            // from the old data stay visible.
            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblFileNum, 0, true);
            clsGuiUtil.dgv_ClearSelection(dgvCategory);
            this.Refresh();
        }

        private void btnCategoryDelete_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// カウンターファイル選択
        /// </summary>
        private void btnCounterFile_Click(object sender, EventArgs e)
        {
            // A facility must be selected. Its settings supply the file extension passed to the
            // counter file dialog.
            if (cmbFacility.SelectedIndex == -1)
            {
                clsCommonUtil.showMsg("Please select the Facility.", 0);
                return;
            }

            clsFacility cFacility = new clsFacility();
            // When no facility with the selected name is found, the click ends without a message.
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref cFacility))
            {
                return;
            }

            fmCounterFile frmCounter = new fmCounterFile(cFacility.Extension, CounterFiles.ToArray(), FORM_MAIN.COLOR_BACKGROUND, m_bDebug);
            frmCounter.Text = "Counter file select";

            // On OK the new list is broadcast first, then stored locally and in CategoryData.
            // After that the grid is rebuilt and each row's enabled state is checked again.
            if (frmCounter.ShowDialog(this) == DialogResult.OK)
            {
                // 他のコントロールに通知
                FORM_MAIN.SendCounterFileToOtherControl(frmCounter.CounterFiles.ToArray(), emTabMainIndex.Subtract_3);

                // Every row is first enabled; the loop below then decides each flag again.
                m_arrDgvRowEnable = new bool[] { true, true, true, true };
                CounterFiles = new List<string>(frmCounter.CounterFiles);
                CategoryData.SetCounterFileInfo(CounterFiles.ToArray(), FORM_MAIN.IsHdfData);

                SetCounterFileInTtp();
                lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count, false);
                dgvCategory_CounterFileSet();
                // This runs after SetCounterFileInfo and dgvCategory_CounterFileSet, so the
                // counter lookups in dgvCategory_Set and the combo items both use the new files.
                dgvCategory_SetAll(true);
                SetControlToCounterFileData();

                // 行ごとの有効判定
                for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
                {
                    string sMsg = "";
                    clsCategoryDataInfo cCategory = GetCategoryDataToDgvRow(i);
                    bool bEnable = true;
                    string sFile = "";

                    // Dark has no case here, so its sFile stays empty. Air, Cell and Background
                    // take their file from m_cSubtraction when it is set.
                    switch (cCategory.Category)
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
                    }

                    // The verdict is stored in m_arrDgvRowEnable and applied to its row right
                    // away.
                    bEnable = CheckCategoryDataEnableRow(sFile, cCategory.Category, ref cCategory, ref sMsg);
                    m_arrDgvRowEnable[i] = bEnable;
                    dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
                }
            }

            // The dialog is disposed after ShowDialog returns, whatever the result.
            frmCounter.Dispose();
            frmCounter = null;
        }

        #endregion

        #region イベント(cmb)

        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Facility changes are handled only while the selected tab index is 6.
            if (FORM_MAIN.SelectTabIndex != 6)
            {
                return;
            }

            // 他のコントロールに通知
            FORM_MAIN.SendFacilityToOtherControl(Convert.ToString(cmbFacility.SelectedItem), emTabMainIndex.Subtract_3);

            // Both column choices are cleared. If a facility is selected, both lists are then
            // reloaded for it, and the first entry is selected in each.
            cmbColI0.SelectedIndex = -1;
            cmbColI1.SelectedIndex = -1;

            if (cmbFacility.SelectedIndex != -1)
            {
                string sFacility = cmbFacility.SelectedItem.ToString();
                CLS_SETUP.cmbCol_SetItem(cmbColI0, sFacility, true);
                CLS_SETUP.cmbCol_SetItem(cmbColI1, sFacility, true);
                cmbColI0.SelectedIndex = 0;
                cmbColI1.SelectedIndex = 0;
            }
        }

        private void cmbCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One handler serves both column combos: a sender named cmbColI1 sends column 1, and
            // any other sender sends column 0.
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedItem == null)
            {
                return;
            }

            string sCol = cmb.SelectedItem.ToString();
            int iColNo = 0;
            if (cmb.Name.Equals("cmbColI1"))
            {
                iColNo = 1;
            }

            // 他のコントロールに通知
            FORM_MAIN.SendColToOtherControl(iColNo, sCol, emTabMainIndex.Subtract_3);
            // After the broadcast, only row 0 is redrawn, using CategoryData.DarkData.
            dgvCategory_Set(0, CategoryData.DarkData, false);
        }

        private void cmbAddRangeItem(ComboBox cmb, string[] arr)
        {
            // Called from another thread, the add is marshalled to FORM_MAIN's UI thread with
            // Invoke, which blocks until it is done.
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    cmb.Items.AddRange(arr);
                }));
                return;
            }

            cmb.Items.AddRange(arr);
        }

        private void cmbSampleCounter_SetItem()
        {
            // UI非表示
            clsGuiUtil.BeginUpdate(cmbSampleCounter);

            cmbSampleCounter.Text = DEF_STR;
            // The old index is captured before the items are cleared. It is restored only if it is
            // still within the new item count, and otherwise becomes -1.
            int iSelIdx = cmbSampleCounter.SelectedIndex;
            cmbSampleCounter.Items.Clear();

            string[] sItems = clsGuiUtil.getCounterCmbItemArr(CounterFiles.ToArray());
            cmbAddRangeItem(cmbSampleCounter, sItems);

            if (iSelIdx >= cmbSampleCounter.Items.Count)
            {
                iSelIdx = -1;
            }
            cmbSelectIndex(cmbSampleCounter, iSelIdx);

            // UI表示
            clsGuiUtil.EndUpdate(cmbSampleCounter);
        }

        #endregion

        #region イベント(txt)

        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // FileDrop data is the array of dropped paths, and it is passed on to clsGuiUtil's
            // handler.
            string[] sFileDir = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            clsGuiUtil.txtDir_DragDrop(txt, sFileDir);
        }

        private void txtDir_DragDrop(TextBox txt, string[] sFileDir)
        {
            // 1件のみ受付
            if (sFileDir.Length != 1)
            {
                return;
            }

            string sErr = "";
            if (!clsCommonUtil.checkEntryPath(sFileDir[0], ref sErr))
            {
                return;
            }

            string sPath = clsCommonUtil.chkPathEnd(sFileDir[0].Trim());
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    txt.Text = sPath;
                }));
                return;
            }

            txt.Text = sPath;
        }

        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true; base disposal always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
