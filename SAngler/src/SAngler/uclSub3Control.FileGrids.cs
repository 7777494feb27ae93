/*
 * Event handlers and helpers for a user control that edits subtraction inputs. The inputs are a
 * numeric conversion factor, an output folder, three one-row file grids (Air, Cell, Background), a
 * multi-row sample grid and a four-row category grid. File choices arrive by dialog or drag-drop
 * and are checked before being stored in m_cSubtraction or m_arrSubSample; grid rows are then
 * rebuilt from that stored state. Before an edit, the old value is captured in m_dBeforeEnter or
 * m_sBeforeEnter and compared after the edit, so unchanged values trigger no update. Both fields
 * are reset after each use so a stale capture never leaks into the next edit. Numeric cells share
 * the same key filters and the same round-to-five-decimals parsing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using clsImgAggrPrj;
using System.Drawing.Printing;
using System.Diagnostics.Contracts;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        /// <summary>
        /// Switches the flag label to the Conv mode only when the value captured before entry
        /// passes clsCommonUtil.checkDoubleValueEnable and differs from the new value. For example,
        /// a capture of 1.0 and a new value of 1.25 sets the flag, while a capture of 1.25 leaves
        /// the label alone. Because NaN never equals a number, after the reset below the enable
        /// check alone decides whether the flag is set.
        /// </summary>
        private void ntbConvFactor_ValueChanged(object sender, EventArgs e)
        {
            bool bFlg = false;
            double dValue = (double)ntbConversionFactor.Value;
            if (clsCommonUtil.checkDoubleValueEnable(m_dBeforeEnter) == true && m_dBeforeEnter != dValue)
            {
                bFlg = true;
            }
            if (bFlg == true)
            {
                lblConversionFactorFlg_setText(lblConversionFactorFlg, emAbsBaseType.Conv);
            }
            // The capture is cleared on every change, so a later change with no fresh capture
            // compares against NaN rather than an old value.
            m_dBeforeEnter = double.NaN;
        }
        /// <summary>
        /// Sets the factor from code. The label call runs after the Value assignment, so even if
        /// assigning Value raises ValueChanged and sets the Conv flag, the label ends up showing
        /// emMode. Casting NaN or infinity to decimal throws an OverflowException, and
        /// NumericUpDown rejects values outside its Minimum and Maximum.
        /// </summary>
        public void ntbConversionFactor_setValue(double dConversionFactor, emAbsBaseType emMode)
        {
            m_emConversionFactorType = emMode;
            this.ntbConversionFactor.Value = (decimal)dConversionFactor;
            lblConversionFactorFlg_setText(lblConversionFactorFlg, emMode);
        }
        /// <summary>
        /// Opens the folder picker at the directory part of the current output text, or with an
        /// empty start path when the box is blank. Whatever selectFolder leaves in sSelPath is
        /// written back to the box, and focus returns to it.
        /// </summary>
        private void btnFolderBrowse_Click(object sender, EventArgs e)
        {
            string sTmpPath = "";
            string sSelPath = "";
            sTmpPath = txtOutput.Text.Trim();
            if (sTmpPath.Length > 0)
            {
                sTmpPath = clsCommonUtil.getDirectoryName(sTmpPath);
            }
            clsGuiUtil.selectFolder(sTmpPath, ref sSelPath);
            txtOutput.Text = sSelPath;
            txtOutput.Focus();
        }
        /// <summary>
        /// Clears one category file after confirmation, choosing the category and grid from the
        /// button's name. An unknown name leaves dgv null and returns. An empty grid returns
        /// without asking, since there is nothing to clear. This handler is also called from the
        /// grid's Delete key handler with null event args, so it must not read e.
        /// </summary>
        private void btnCategoryFileClear_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            var emCategory = emFileCategory.None;
            DataGridView dgv = null;
            string sCategoryName = "";
            switch (btn.Name)
            {
                case "btnAirFileClear":
                    emCategory = emFileCategory.Air;
                    dgv = dgvAirFile;
                    break;
                case "btnCellFileClear":
                    emCategory = emFileCategory.Cell;
                    dgv = dgvCellFile;
                    break;
                case "btnBackgroundClear":
                    emCategory = emFileCategory.Background;
                    dgv = dgvBackground;
                    break;
            }
            sCategoryName = CategoryData.GetCategoryStr(emCategory, false, false);
            if (dgv == null)
            {
                return;
            }
            if (dgv.Rows.Count == 0)
            {
                return;
            }
            // Only a Yes answer clears. Cell and Background are reset in m_cSubtraction to an
            // empty file with multiplier 0. Air has no case here and is cleared only through
            // SetCategoryDataAndSendMainForm, which runs for every category.
            if (clsCommonUtil.showMsg(sCategoryName + " file clear?", 3) == DialogResult.Yes)
            {
                //- 減算関連データを更新
                switch (emCategory)
                {
                    case emFileCategory.Cell:
                        this.m_cSubtraction.SetCell("", 0);
                        break;
                    case emFileCategory.Background:
                        this.m_cSubtraction.SetBackground("", 0);
                        break;
                }
                this.SetCategoryDataAndSendMainForm("", 0, emCategory);
            }
        }
        /// <summary>
        /// Replaces a category file through the file dialog. The start directory is empty and the
        /// flag is false, whereas the sample browse passes true. Only the first returned file is
        /// used. Reloading is skipped when that path equals the one already shown in column 2 of
        /// the grid's single row. A new file that passes CheckDatFileEntry is stored with
        /// multiplier 1; otherwise the check message is shown.
        /// </summary>
        private void btnCategoryFileBrowse_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            string sMsg = "";
            string[] sFiles = null;
            string sDir = "";
            DataGridView dgv = null;
            var emCategory = emFileCategory.None;
            if (GetDatFileToDialogBox(sDir, false, ref sFiles, ref sMsg) == true)
            {
                switch (btn.Name)
                {
                    case "btnAirFileBrowse":
                        dgv = dgvAirFile;
                        emCategory = emFileCategory.Air;
                        break;
                    case "btnCellFileBrowse":
                        dgv = dgvCellFile;
                        emCategory = emFileCategory.Cell;
                        break;
                    case "btnBackgroundBrowse":
                        dgv = dgvBackground;
                        emCategory = emFileCategory.Background;
                        break;
                }
                m_sBeforeEnter = "";
                // An empty grid leaves the capture as an empty string, so any selected file counts
                // as different.
                if (dgv.Rows.Count > 0)
                {
                    m_sBeforeEnter = dgv.Rows[0].Cells[2].Value.ToString();
                }
                if (m_sBeforeEnter.Equals(sFiles[0]) == false)
                {
                    if (CheckDatFileEntry(emCategory, sFiles[0], ref sMsg) == true)
                    {
                        this.SetCategoryDataAndSendMainForm(sFiles[0], 1d, emCategory);
                    }
                    else
                    {
                        clsCommonUtil.showMsg(sMsg, 0);
                    }
                }
                // The capture is cleared so it cannot affect the next browse or drop.
                m_sBeforeEnter = "";
            }
        }
        /// <summary>
        /// Passes every file from the sample dialog to EntryDatFileSampleList, then focuses the
        /// sample grid.
        /// </summary>
        private void btnSampleBrowse_Click(object sender, EventArgs e)
        {
            string[] sFiles = null;
            string sMsg = "";
            string sDir = "";
            if (GetDatFileToDialogBox(sDir, true, ref sFiles, ref sMsg) == true)
            {
                this.EntryDatFileSampleList(sFiles);
                this.dgvSample.Focus();
            }
        }
        /// <summary>
        /// Drop handler shared by the three category grids. It is ignored while autorun is on. More
        /// than one file is rejected before anything changes, so the loop runs at most once. The
        /// category comes from the grid's name. A file that fails CheckDatFileEntry shows the
        /// message and returns. A new valid file is stored with multiplier 1, and
        /// dgvCategory_SetEnable then refreshes the enabled state.
        /// </summary>
        private void dgvCategoryFile_DragDrop(object sender, DragEventArgs e)
        {
            if (this.CLS_SETUP.AUTORUN_ON == true)
            {
                return;
            }
            DataGridView dgv = (DataGridView)sender;
            var emCategory = emFileCategory.None;
            List<string> arrMsg = new List<string>();
            arrMsg.Clear();
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true) 
            {
                string sMsg = "";
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                if (files.Length > 1)
                {
                    clsCommonUtil.showMsg("- Multiple file has been specified.\r\n", 0);
                    return;
                }
                foreach (string file in files) 
                {
                    m_sBeforeEnter = "";
                    if (dgv.Rows.Count > 0)
                    {
                        m_sBeforeEnter = dgv.Rows[0].Cells[2].Value.ToString();
                    }
                    // Dropping the file already shown does nothing, which avoids resetting its
                    // multiplier to 1.
                    if (m_sBeforeEnter.Equals(file) == false)
                    {
                        switch (dgv.Name)
                        {
                            case "dgvAirFile":
                                emCategory = emFileCategory.Air;
                                break;
                            case "dgvCellFile":
                                emCategory = emFileCategory.Cell;
                                break;
                            case "dgvBackground":
                                emCategory = emFileCategory.Background;
                                break;
                        }
                        if (this.CheckDatFileEntry(emCategory, file, ref sMsg) == false)
                        {
                            clsCommonUtil.showMsg(sMsg, 0);
                            return;
                        }
                        this.SetCategoryDataAndSendMainForm(file, 1d, emCategory);
                        this.dgvCategory_SetEnable();
                    }
                    m_sBeforeEnter = "";
                }
            }
            return;
        }
        /// <summary>
        /// Rebuilds a category grid from cSub. The grid is cleared first. A row is added only when
        /// the stored file path is non-empty, so a cleared category, or an unknown one, leaves zero
        /// rows, which the Clear handler's row-count check relies on. Columns are: 0 the fixed id
        /// "000", 1 the unit icon, 2 the path, 3 the DEF_STR placeholder, and 4 the multiplier
        /// formatted with getFormatToString(5).
        /// </summary>
        private void dgvCategoryFile_Set(DataGridView dgv, emFileCategory emCat, clsSubtractCondition3Info cSub)
        {
            DgvClear(dgv);
            string sFilePath = "";
            string sConc = "";
            string sMulti = "";
            var emUnit = emProcessUnit.None;
            switch (emCat)
            {
                case emFileCategory.Air:
                    sFilePath = cSub.Air.File;
                    emUnit = cSub.Air.Unit;
                    sConc = DEF_STR;
                    sMulti = cSub.Air.Multi.ToString(clsCommonUtil.getFormatToString(5));
                    break;
                case emFileCategory.Cell:
                    sFilePath = cSub.Cell.File;
                    emUnit = cSub.Cell.Unit;
                    sConc = DEF_STR;
                    sMulti = cSub.Cell.Multi.ToString(clsCommonUtil.getFormatToString(5));
                    break;
                case emFileCategory.Background:
                    sFilePath = cSub.Background.File;
                    emUnit = cSub.Background.Unit;
                    sConc = DEF_STR;
                    sMulti = cSub.Background.Multi.ToString(clsCommonUtil.getFormatToString(5));
                    break;
            }
            // A blank 13x13 bitmap is handed to GetUnitIcon, and the bitmap it returns is the one
            // placed in the icon cell.
            Bitmap bmp = new Bitmap(13, 13);
            if (sFilePath.Length > 0)
            {
                bmp = this.FORM_MAIN.GetUnitIcon(bmp, emUnit);
                dgv.Rows.Add();
                dgv.Rows[0].Cells[0].Value = "000";
                dgv.Rows[0].Cells[1].Value = bmp;
                dgv.Rows[0].Cells[2].Value = sFilePath;
                dgv.Rows[0].Cells[3].Value = sConc;
                dgv.Rows[0].Cells[4].Value = sMulti;
            }
        }
        /// <summary>
        /// Writes an edited multiplier (column 4) back to m_cSubtraction for the grid's category.
        /// The file is read from row 0, since these grids hold one row. The write happens only when
        /// that file matches the stored file and the multiplier actually changed, so redundant Set
        /// calls are skipped. A failed TryParse leaves dMulti at 0, so unparsable text stores a
        /// multiplier of 0.
        /// </summary>
        private void dgvCategoryFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentCell == null)
            {
                return;
            }
            if (e.ColumnIndex == 4)
            {
                double dMulti = 0;
                double.TryParse(dgv[e.ColumnIndex, e.RowIndex].Value.ToString(), out dMulti);
                string sFile = this.dgvCategoryFile_getData(dgv, 0, 2);
                switch (dgv.Name)
                {
                    case "dgvAirFile":
                        if (this.m_cSubtraction.Air.File.Equals(sFile) == true && this.m_cSubtraction.Air.Multi != dMulti)
                        {
                            this.m_cSubtraction.SetAir(this.m_cSubtraction.Air.File, dMulti);
                        }
                        break;
                    case "dgvCellFile":
                        if (this.m_cSubtraction.Cell.File.Equals(sFile) == true && this.m_cSubtraction.Cell.Multi != dMulti)
                        {
                            this.m_cSubtraction.SetCell(this.m_cSubtraction.Cell.File, dMulti);
                        }
                        break;
                    case "dgvBackground":
                        if (this.m_cSubtraction.Background.File.Equals(sFile) == true && this.m_cSubtraction.Background.Multi != dMulti)
                        {
                            this.m_cSubtraction.SetBackground(this.m_cSubtraction.Background.File, dMulti);
                        }
                        break;
                }
                return;
            }
            return;
        }
        /// <summary>
        /// Returns the cell text, or an empty string when row or col is out of range. For example,
        /// on an empty grid row 0 gives Rows.Count 0 &lt;= 0 and returns "", which never equals a
        /// stored non-empty file.
        /// </summary>
        private string dgvCategoryFile_getData(DataGridView dgv, int row, int col)
        {
            string sRet = "";
            if (dgv.Rows.Count <= row)
            {
                return sRet;
            }
            if (dgv.Columns.Count <= col)
            {
                return sRet;
            }
            sRet = dgv.Rows[row].Cells[col].Value.ToString();
            return sRet;
        }
        /// <summary>
        /// Delete on a category grid is routed to the matching clear button's handler, so the same
        /// confirmation prompt applies.
        /// </summary>
        private void dgvCategoryFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DataGridView dgv = (DataGridView)sender;
                Button btn = null;
                switch (dgv.Name)
                {
                    case "dgvAirFile":
                        btn = this.btnAirFileClear;
                        break;
                    case "dgvCellFile":
                        btn = this.btnCellFileClear;
                        break;
                    case "dgvBackground":
                        btn = this.btnBackgroundClear;
                        break;
                }
                if (btn != null)
                {
                    this.btnCategoryFileClear_Click(btn, null);
                }
            }
        }
        /// <summary>
        /// Background-only drop path that bypasses CheckDatFileEntry. Each path is checked with
        /// checkEntryPath, and failures are collected as "- path" lines. With at most one file, any
        /// failure shows the message and returns before the grid is refreshed. A valid file is
        /// stored in m_cSubtraction with multiplier 1, then the grid is rebuilt.
        /// </summary>
        private void dgvBackground_DragDrop(object sender, DragEventArgs e)
        {
            if (this.CLS_SETUP.AUTORUN_ON == true)
            {
                return;
            }
            List<string> arrMsg = new List<string>();
            arrMsg.Clear();
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                if (files.Length > 1)
                {
                    clsCommonUtil.showMsg("Multiple file has been specified.", 0);
                    return;
                }
                string sMsg = "";
                string sErrMsg = "";
                foreach (string file in files)
                {
                    if (clsCommonUtil.checkEntryPath(file, ref sErrMsg) == false)
                    {
                        sMsg = sMsg + "- " + file + "\r\n";
                        continue;
                    }
                    clsDatUtil.GetUnitToDatFile(file);
                    this.m_cSubtraction.SetBackground(file, 1);
                }
                if (sMsg.Length > 0)
                {
                    clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n" + sMsg, 0);
                    return;
                }
                this.dgvBackground_Set();
                this.dgvBackground.Focus();
            }
        }
        /// <summary>
        /// Rebuilds the background grid with exactly one row, even when the stored file is empty,
        /// unlike dgvCategoryFile_Set. No icon is written to column 1 here.
        /// </summary>
        public void dgvBackground_Set()
        {
            DgvClear(this.dgvBackground);
            this.dgvBackground.Rows.Add();
            this.dgvBackground.Rows[0].Cells[0].Value = "000";
            this.dgvBackground.Rows[0].Cells[2].Value = this.m_cSubtraction.Background.File;
            this.dgvBackground.Rows[0].Cells[3].Value = DEF_STR;
            this.dgvBackground.Rows[0].Cells[4].Value = this.m_cSubtraction.Background.Multi.ToString(clsCommonUtil.getFormatToString(5));
        }
        /// <summary>
        /// For the clBkMulti column, the typed text is parsed (0 if unparsable), rounded to five
        /// decimals away from zero and stored back as a formatted string. For example, 1.234567
        /// becomes 123456.7, rounds to 123457 and ends as 1.23457. Setting ParsingApplied keeps the
        /// grid from running its own conversion.
        /// </summary>
        private void dgvBackground_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name.Equals("clBkMulti") == true)
            {
                double dVal = 0;
                double.TryParse(e.Value.ToString(), out dVal);
                dVal = Math.Round(dVal * 100000, 0, MidpointRounding.AwayFromZero) / 100000;
                string sVal = dVal.ToString(clsCommonUtil.getFormatToString(5));
                e.Value = sVal;
                e.ParsingApplied = true;
            }
        }
        /// <summary>
        /// The editing text box is reused across cells, so the key filter is detached first and
        /// attached again only for the clBkMulti column. Without the removal, handlers would stack
        /// up across edits. Removing a handler that was never added has no effect.
        /// </summary>
        private void dgvBackground_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(this.dgTextBox_KeyDown);
                if (dgv.CurrentCell.OwningColumn.Name.Equals("clBkMulti") == true)
                {
                    tb.KeyDown += new KeyEventHandler(this.dgTextBox_KeyDown);
                }
            }
        }
        /// <summary>
        /// Delete is forwarded to btnBackgroundClear_Click with this grid as sender.
        /// </summary>
        private void dgvBackground_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.btnBackgroundClear_Click(sender, e);
            }
        }
        /// <summary>
        /// Reads the column and value from the current cell rather than from e, so it acts only
        /// while the current cell is the multiplier column. It stores the value only when the
        /// grid's row-0 file matches the stored background file and the multiplier changed.
        /// Unparsable text stores 0.
        /// </summary>
        private void dgvBackground_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvBackground.CurrentCell == null)
            {
                return;
            }
            if (this.dgvBackground.CurrentCell.ColumnIndex != 4)
            {
                return;
            }
            double dMulti = 0;
            double.TryParse(this.dgvBackground.CurrentCell.Value.ToString(), out dMulti);
            string sFile = this.dgvBackground_getData(0, 2);
            if (this.m_cSubtraction.Background.File.Equals(sFile) == true && this.m_cSubtraction.Background.Multi != dMulti)
            {
                this.m_cSubtraction.SetBackground(this.m_cSubtraction.Background.File, dMulti);
            }
        }
        /// <summary>
        /// Same bounds-checked read as dgvCategoryFile_getData, fixed to the background grid.
        /// </summary>
        private string dgvBackground_getData(int row, int col)
        {
            string sRet = "";
            if (this.dgvBackground.Rows.Count <= row)
            {
                return sRet;
            }
            if (this.dgvBackground.Columns.Count <= col)
            {
                return sRet;
            }
            sRet = this.dgvBackground.Rows[row].Cells[col].Value.ToString();
            return sRet;
        }
        /// <summary>
        /// Unlike the category grids, the sample grid accepts any number of dropped files and
        /// passes them all to EntryDatFileSampleList. Drops are ignored during autorun.
        /// </summary>
        private void dgvSample_DragDrop(object sender, DragEventArgs e)
        {
            if (this.CLS_SETUP.AUTORUN_ON == true)
            {
                return;
            }
            List<string> arrFileErr = new List<string>();
            arrFileErr.Clear();
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                EntryDatFileSampleList(files);
            }
        }
        /// <summary>
        /// Delete forwards to btnSampleDel_Click. Ctrl+V on column 3 or 4 pastes clipboard lines
        /// down that column, starting at the current row. The prompt appears only when there are
        /// more lines than the grid's total rows, not the rows remaining below. Lines beyond the
        /// last row are dropped. For example, with 4 rows, current row 2 and 3 lines, there is no
        /// prompt, rows 2 and 3 are filled and the third line is discarded.
        /// </summary>
        private void dgvSample_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.btnSampleDel_Click(sender, e);
            }
            if (e.Control && e.KeyCode == Keys.V && this.dgvSample.CurrentCell != null)
            {
                if (this.dgvSample.CurrentCell.ColumnIndex == 3 || this.dgvSample.CurrentCell.ColumnIndex == 4)
                {
                    int iColSMarking = this.dgvSample.CurrentCell.ColumnIndex;
                    if (this.dgvSample.Rows.Count > 0)
                    {
                        int iRowSMarking = this.dgvSample.CurrentCell.RowIndex;
                        string[] sClipText = clsGuiUtil.getClipboardTextSingle();
                        if (sClipText.Length != 0)
                        {
                            if (sClipText.Length > this.dgvSample.Rows.Count)
                            {
                                if (clsCommonUtil.showMsg("The number of items does not match that of the destination fields.\t\nDo you want to apply this copy?", 3).Equals(DialogResult.Yes) == false)
                                {
                                    e.IsInputKey = false;
                                    return;
                                }
                            }
                            clsGuiUtil.BeginUpdate(this.dgvSample);
                            for (int i = 0; i < sClipText.Length; i++)
                            {
                                if (iRowSMarking + i >= this.dgvSample.Rows.Count)
                                {
                                    break;
                                }
                                double dClipValue = 0;
                                // Each pasted line is parsed independently; an unparsable line
                                // writes 0 in the five-decimal format.
                                double.TryParse(sClipText[i], out dClipValue);
                                this.dgvSample.Rows[iRowSMarking + i].Cells[iColSMarking].Value = dClipValue.ToString(clsCommonUtil.getFormatToString(5));
                            }
                            clsGuiUtil.EndUpdate(this.dgvSample);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same five-decimal away-from-zero rounding as the background multiplier, but
        /// selects columns 3 and 4 by index instead of by name.
        /// </summary>
        private void dgvSample_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                double dVal = 0;
                double.TryParse(e.Value.ToString(), out dVal);
                dVal = Math.Round(dVal * 100000, 0, MidpointRounding.AwayFromZero) / 100000;
                string sVal = dVal.ToString(clsCommonUtil.getFormatToString(5));
                e.Value = sVal;
                e.ParsingApplied = true;
            }
        }
        /// <summary>
        /// Reattaches the numeric key filter only for columns 3 and 4. It is detached first because
        /// the editing control is shared between cells.
        /// </summary>
        private void dgvSample_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(this.dgTextBox_KeyDown);
                if (dgv.CurrentCell.OwningColumn.Index == 3 || dgv.CurrentCell.OwningColumn.Index == 4)
                {
                    tb.KeyDown += new KeyEventHandler(this.dgTextBox_KeyDown);
                }
            }
        }
        /// <summary>
        /// Leaving the grid pushes its current contents into the sample list through
        /// SetArrSubSampleList.
        /// </summary>
        private void dgvSample_Leave(object sender, EventArgs e)
        {
            this.SetArrSubSampleList();
        }
        /// <summary>
        /// Fills the already-added row iIndex from one sample. With bDef true, columns 5 and 6 keep
        /// the DEF_STR placeholder, centered. Otherwise column 5 takes the dark-data average for
        /// the two selected column indices, and column 6 takes the transmittance of
        /// m_arrCategorySample[iIndex]. That list must therefore hold an entry at iIndex. A
        /// negative result keeps the centered placeholder; a value of zero or more is shown
        /// right-aligned with five decimals.
        /// </summary>
        private void dgvSample_Set(int iIndex, clsSubtractSample cSubSample, bool bDef = false)
        {
            string sSName = clsCommonUtil.getFileNameWithoutExtension(cSubSample.File);
            clsCategoryDataInfo cData = this.GetCategorySampleToUnit(sSName);
            string sVal0 = DEF_STR;
            string sVal1 = DEF_STR;
            int iVal0Align = (int)DataGridViewContentAlignment.MiddleCenter;
            int iVal1Align = (int)DataGridViewContentAlignment.MiddleCenter;
            int iIdx0 = -1;
            int iIdx1 = -1;
            if (bDef == false)
            {
                // A value is computed only when both combos select a column.
                if (cmbColI0.SelectedIndex >= 0)
                {
                    iIdx0 = CategoryData.GetIndexToFacilityColName(cmbColI0.SelectedItem.ToString());
                }
                if (cmbColI1.SelectedIndex >= 0)
                {
                    iIdx1 = CategoryData.GetIndexToFacilityColName(cmbColI1.SelectedItem.ToString());
                }
                if (cData != null && iIdx0 >= 0 && iIdx1 >= 0)
                {
                    double dVal0 = cData.GetAverageCh(CategoryData.DarkData, iIdx0, iIdx1);
                    if (dVal0 >= 0)
                    {
                        sVal0 = dVal0.ToString(clsCommonUtil.getFormatToString(5));
                        iVal0Align = (int)DataGridViewContentAlignment.MiddleRight;
                    }
                    double dVal1 = CategoryData.GetTransmittance(this.m_arrCategorySample[iIndex], iIdx0, iIdx1);
                    if (dVal1 >= 0)
                    {
                        sVal1 = dVal1.ToString(clsCommonUtil.getFormatToString(5));
                        iVal1Align = (int)DataGridViewContentAlignment.MiddleRight;
                    }
                }
            }
            // A blank 13x13 bitmap is passed to GetUnitIcon with the sample's unit, and the
            // returned bitmap is shown in column 1.
            Bitmap bmp = new Bitmap(13, 13);
            bmp = this.FORM_MAIN.GetUnitIcon(bmp, cSubSample.Unit);
            this.dgvSample.Rows[iIndex].Cells[0].Value = clsCommonUtil.getDisitNumPadding(cSubSample.Id.ToString(), "0", 3);
            this.dgvSample.Rows[iIndex].Cells[1].Value = bmp;
            this.dgvSample.Rows[iIndex].Cells[2].Value = cSubSample.File;
            this.dgvSample.Rows[iIndex].Cells[3].Value = cSubSample.Conc;
            this.dgvSample.Rows[iIndex].Cells[4].Value = cSubSample.Multi;
            this.dgvSample.Rows[iIndex].Cells[5].Value = sVal0;
            this.dgvSample.Rows[iIndex].Cells[5].Style.Alignment = (DataGridViewContentAlignment)iVal0Align;
            this.dgvSample.Rows[iIndex].Cells[6].Value = sVal1;
            this.dgvSample.Rows[iIndex].Cells[6].Style.Alignment = (DataGridViewContentAlignment)iVal1Align;
        }
        /// <summary>
        /// Rebuilds every sample row in list order, so grid row i always mirrors m_arrSubSample[i].
        /// Each row is added before dgvSample_Set writes into it.
        /// </summary>
        private void dgvSample_SetAll(bool bDef = false)
        {
            DgvClear(this.dgvSample);
            for (int i = 0; i < m_arrSubSample.Count; i++)
            {
                this.dgvSample.Rows.Add();
                this.dgvSample_Set(i, this.m_arrSubSample[i], bDef);
            }
        }
        /// <summary>
        /// Deletes a sample after confirmation and returns true only on Yes. idx must be a valid
        /// list index, because the entry is read before asking. On Yes, the remembered index is
        /// reset to -1, the item is removed, dependent data is updated, the rows are rebuilt with
        /// computed values and the count label is refreshed.
        /// </summary>
        private bool dgvSample_Delete(int idx)
        {

            bool bRet = false;
            clsSubtractSample data = this.m_arrSubSample[idx];
            if (clsCommonUtil.showMsg($"Are you sure you want to delete?\r\n[{data.File}]", 3) == DialogResult.Yes)
            {
                this.m_iSubSampleBefIndex = -1;
                this.m_arrSubSample.RemoveAt(idx);
                UpdateArrSubtractSample();
                dgvSample_SetAll(false);
                lblFileNum_SetText(lblSampleNum, dgvSample, this.m_arrSubSample.Count, false);
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// Shared parsing handler that rounds edits to five decimals in columns 3 and 4. For the
        /// grids named dgSubBkFile, dgvSub2CellFile and dgvSub2BkFile, iColIdxVal is set to -1,
        /// which matches no column, so only column 4 is parsed there.
        /// </summary>
        private void dgvEdit_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            int iColIdxVal = 3;
            int iColIdxConc = 4;
            switch (dgv.Name)
            {
                case "dgSubBkFile":
                case "dgvSub2CellFile":
                case "dgvSub2BkFile":
                    iColIdxVal = -1;
                    break;
            }
            if (dgv.Columns[e.ColumnIndex].Index == iColIdxVal || dgv.Columns[e.ColumnIndex].Index == iColIdxConc)
            {
                double dVal = 0;
                double.TryParse(e.Value.ToString(), out dVal);
                dVal = Math.Round(dVal * 100000, 0, MidpointRounding.AwayFromZero) / 100000;
                string sVal = dVal.ToString(clsCommonUtil.getFormatToString(5));
                e.Value = sVal;
                e.ParsingApplied = true;
            }
        }
        /// <summary>
        /// Uses the same per-grid column choice as dgvEdit_CellParsing to attach the numeric key
        /// filter only to editable value columns. The filter is detached first to avoid duplicates.
        /// </summary>
        private void dgvEdit_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                int iColIdxVal = 3;
                int iColIdxConc = 4;
                switch (dgv.Name)
                {
                    case "dgSubBkFile":
                    case "dgvSub2CellFile":
                    case "dgvSub2BkFile":
                        iColIdxVal = -1;
                        break;
                }
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(this.dgTextBox_KeyDown);
                if (dgv.CurrentCell.OwningColumn.Index == iColIdxVal || dgv.CurrentCell.OwningColumn.Index == iColIdxConc)
                {
                    tb.KeyDown += new KeyEventHandler(this.dgTextBox_KeyDown);
                }
            }
        }
        /// <summary>
        /// Gives the current cell a LemonChiffon selection background with black text, but only
        /// when it sits in one of the grid's editable value columns. Other cells keep their default
        /// selection style.
        /// </summary>
        private void dgvEdit_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            int iColIdxVal = 3;
            int iColIdxConc = 4;
            switch (dgv.Name)
            {
                case "dgSubBkFile":
                case "dgvSub2CellFile":
                case "dgvSub2BkFile":
                    iColIdxVal = -1;
                    break;
            }
            if (dgv[e.ColumnIndex, e.RowIndex].Equals(dgv.CurrentCell) == true)
            {
                if (dgv.CurrentCell.ColumnIndex == iColIdxVal || dgv.CurrentCell.ColumnIndex == iColIdxConc)
                {
                    e.CellStyle.SelectionBackColor = Color.LemonChiffon;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
            }
        }
        /// <summary>
        /// Also records the grid being edited in m_dgvActive; dgvFile_CellEndEdit clears it. The
        /// key filter is reattached only for columns 3 and 4.
        /// </summary>
        private void dgvFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                m_dgvActive = dgv;
                DataGridViewTextBoxEditingControl tb = (DataGridViewTextBoxEditingControl)e.Control;
                tb.KeyDown -= new KeyEventHandler(this.dgTextBox_KeyDown);
                if (dgv.CurrentCell.OwningColumn.Index == 3 || dgv.CurrentCell.OwningColumn.Index == 4)
                {
                    tb.KeyDown += new KeyEventHandler(this.dgTextBox_KeyDown);
                }
            }
        }
        /// <summary>
        /// Captures the pre-edit value of column 3 or 4 in m_dBeforeEnter, for the end-of-edit
        /// comparison. When the old text does not parse, the capture keeps its previous value,
        /// which is NaN after a completed edit.
        /// </summary>
        public void dgvFile_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                double dBefVal = 0;
                if (double.TryParse(dgv[e.ColumnIndex, e.RowIndex].Value.ToString(), out dBefVal) == true)
                {
                    m_dBeforeEnter = dBefVal;
                }
            }
        }
        /// <summary>
        /// Closes an edit started in dgvFile_CellBeginEdit. For example, with a capture of 1.5,
        /// ending at 1.5 changes nothing, while ending at 2 makes dgvSample rewrite the sample
        /// list.
        /// </summary>
        private void dgvFile_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this.m_dgvActive != null)
            {
                this.m_dgvActive = null;
            }
            DataGridView dgv = (DataGridView)sender;
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                double dVal = 0;
                // The sample list is rewritten only for dgvSample, and only when the parsed value
                // differs from the captured one. A NaN capture never compares equal, so any
                // parsable value counts as a change.
                if (double.TryParse(dgv[e.ColumnIndex, e.RowIndex].Value.ToString(), out dVal) == true
                    && dVal != m_dBeforeEnter)
                {
                    if (dgv.Name.Equals("dgvSample") == true)
                    {
                        this.SetArrSubSampleList();
                    }
                }
            }
            // Clearing the capture here means each edit starts from NaN unless CellBeginEdit
            // stores a new value.
            m_dBeforeEnter = double.NaN;
        }
        /// <summary>
        /// Lets through digits, backspace, '.' and '-', and marks any other character handled so it
        /// is dropped. Only single characters are judged, so the placement of '-' or a repeated '.'
        /// is left to CellParsing, where unparsable text becomes 0.
        /// </summary>
        private void dgTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != '\b' && e.KeyChar != '.' && e.KeyChar != '-')
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// bEnable set to true means the key is suppressed. Keys in the D0–D9 or NumPad0–NumPad9
        /// ranges, and the listed editing and punctuation keys, pass through. For example, Keys.A
        /// (65) is above D9 (57) and below NumPad0 (96), is not in the list, and is suppressed.
        /// Keys.Subtract on the number pad is also suppressed, while OemMinus passes.
        /// </summary>
        private void dgTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            bool bEnable = false;
            if ((int)e.KeyData < (int)Keys.D0 || (int)e.KeyData > (int)Keys.D9)
            {
                if ((int)e.KeyData < (int)Keys.NumPad0 || e.KeyValue > (int)Keys.NumPad9)
                {
                    if (e.KeyData != Keys.Back
                        && e.KeyData != Keys.Decimal
                        && e.KeyData != Keys.Delete
                        && e.KeyData != Keys.Enter
                        && e.KeyData != Keys.Left
                        && e.KeyData != Keys.Right
                        && e.KeyData != Keys.Home
                        && e.KeyData != Keys.End
                        && e.KeyData != Keys.OemMinus
                        && e.KeyData != Keys.OemPeriod)
                    {
                        bEnable = true;
                    }
                }
            }
            // SuppressKeyPress also stops the KeyPress event for the key, so a blocked key never
            // reaches the text box.
            e.SuppressKeyPress = bEnable;
            e.Handled = bEnable;
        }
        /// <summary>
        /// Resets the category grid to exactly four empty rows, so row indices 0 to 3 exist for
        /// later per-row calls such as dgvCategoryColButton_Click. Cell selection mode is used,
        /// with a transparent selection background and black selection text. BeginUpdate and
        /// EndUpdate bracket the rebuild.
        /// </summary>
        private void dgvCategory_Init()
        {
            clsGuiUtil.BeginUpdate(this.dgvCategory);
            DgvClear(this.dgvCategory);
            this.dgvCategory.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.DefaultCellStyle.SelectionBackColor = Color.Transparent;
            this.dgvCategory.DefaultCellStyle.SelectionForeColor = Color.Black;
            for (int i = 0; i < 4; i++)
            {
                this.dgvCategory.Rows.Add();
            }
            clsGuiUtil.EndUpdate(this.dgvCategory);
        }
        /// <summary>
        /// Handles a row's image-file button. It fetches that row's category data and lets
        /// EntryImageFile fill it. On success it refreshes the row and shows the files, either in
        /// the image file list or in the Eiger grid. When the data has both files and a counter
        /// file, every file is checked against the counter file. Any file without counter data is
        /// listed by name in a message, and the data is not sent on; otherwise it goes to the other
        /// controls for the Subtract_3 tab.
        /// </summary>
        private void dgvCategoryColButton_Click(int iIndex)
        {
            bool bCancel = false;
            string[] sFiles = null;
            string sCounterFile = "";
            string[] sIdxError = null;
            string sMsg = "";
            var cCatData = this.GetCategoryDataToDgvRow(iIndex);
            if (cCatData != null)
            {
                bool bRet = this.EntryImageFile(ref bCancel, ref cCatData);
                if (bCancel == false)
                {
                    cCatData = null;
                }
                if (bRet == true)
                {
                    this.dgvCategory_Set(iIndex, cCatData, true);
                    // IsHdfData on the main form decides whether files are shown as a plain list
                    // or through dgvImageEiger_SetItem.
                    if (this.FORM_MAIN.IsHdfData == false)
                    {
                        this.lstFile_SetItem(this.lstImageFile, cCatData.Files, true);
                    }
                    else
                    {
                        this.dgvImageEiger_SetItem(cCatData);
                    }
                    lblFileNum_SetText(this.lblFileNum, lstImageFile, cCatData.Files.Length, false);
                }
                if (cCatData != null)
                {
                    if (cCatData.Files != null)
                    {
                        sFiles = cCatData.Files;
                    }
                    if (cCatData.CounterFile != null)
                    {
                        sCounterFile = cCatData.CounterFile;
                    }
                }
            }
            if (sFiles != null && sCounterFile.Length > 0)
            {
                this.CheckImageFileCounterData(sCounterFile, sFiles, ref sIdxError);
                // Each entry in sIdxError is a file lacking counter data. For example, two such
                // files produce a header line followed by two " - name" lines, and the send is
                // skipped.
                if (sIdxError.Length != 0)
                {
                    sMsg = "No data was found in the counter file.[" + cCatData.Category.ToString() + "]\r\n\r\n";
                    for (int i = 0; i < sIdxError.Length; i++)
                    {
                        string fn = clsCommonUtil.getFileName(sIdxError[i]);
                        sMsg = sMsg + " - " + fn + "\r\n";
                    }
                    clsCommonUtil.showMsg(sMsg, 0);
                    return;
                }
                this.FORM_MAIN.SendCategoryDataToOtherControl(cCatData, emTabMainIndex.Subtract_3);
            }
        }
    }
}
