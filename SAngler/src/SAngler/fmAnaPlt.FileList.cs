/*
 * Manages the plot form's list of analysis entries. The file grid, the hide grid and the chart are
 * kept in step with m_arrAnalysisList: drop, edit, paste, delete and colour or standard changes
 * write to that list and then redraw the chart. Row i of dgPltFileList is rebuilt from entry i, so
 * handlers index the list by grid row. m_bInsert silences the check-box handlers during rebuilds,
 * and m_dBefValueDatagrid carries a cell's value from begin-edit to end-edit. The paint handler
 * draws grid lines in the plot area, and the mouse handlers record a left-drag region in
 * FLG_MOUSE_CAP, START_MS_CAP_POS and LAST_MOUSE_POS.
 */
using clsImgAggrPrj;
using SAngler.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SAngler
{
  public partial class fmAnaPlt : Form
  {
    #region Button n TextBox_KeyPress

    /// <summary>
    /// Set bitmap for legend.
    /// </summary>
    private Bitmap GetStandardBmp(Bitmap bmp)
    {
      // Draws onto a copy so the incoming bitmap can be disposed below; callers must use the
      // returned bitmap and drop their argument, as both grid setters do by reassigning bmpStd.
      Bitmap bmpTmp = new Bitmap(bmp);
      using (Graphics gp = Graphics.FromImage(bmpTmp))
      {
        gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        // A 13 px white disc at (1,1) under an 11 px tomato disc at (2,2) leaves a one-pixel white
        // ring, sized to sit inside the 15x15 cell bitmaps.
        gp.FillEllipse(new SolidBrush(Color.White), 1, 1, 13, 13);
        gp.FillEllipse(new SolidBrush(Color.Tomato), 2, 2, 11, 11);
      }
      // The argument is disposed here, so the caller's reference is dead after this call.
      bmp.Dispose();
      bmp = null;
      GC.Collect();

      return bmpTmp;
    }
    /// <summary>
    /// Set bitmap for dg 'PltFileList' column 2.
    /// </summary>
    private void dgPltFileList_Set()
    {
      // Begin and end update bracket the whole rebuild so the grid repaints once, not once per
      // cell.
      clsGuiUtil.BeginUpdate(dgPltFileList);

      // Removes every old row, disposing its column-2 bitmap, so the grid is empty and each new
      // row lands at index i.
      dgPltList_Clear(dgPltFileList);

      // While true, the dirty-state and value-changed handlers return early, so filling the
      // check-box column does not trigger redraws; it is cleared again after the loop.
      m_bInsert = true;
      for (int i = 0; i < m_arrAnalysisList.Count; i++)
      {
        clsAnalysisInfo anaInfo = m_arrAnalysisList[i];
        try
        {
          // The row is added before its cells are filled, so even if filling throws, the row count
          // still advances and later rows stay aligned with their list index.
          dgPltFileList.Rows.Add();
          dgPltFileList.Rows[i].Cells[0].Value = anaInfo.bEnable;
          dgPltFileList.Rows[i].Cells[1].Value = anaInfo.sId;
          // Non-standard entries keep a blank 15x15 bitmap; standard ones get the ringed marker
          // from GetStandardBmp.
          Bitmap bmpStd = new Bitmap(15, 15);
          if (anaInfo.bStd) bmpStd = GetStandardBmp(bmpStd);
          dgPltFileList.Rows[i].Cells[2].Value = bmpStd;
          // Column 3 is a colour swatch built from the entry's colour index.
          dgPltFileList.Rows[i].Cells[3].Value = GetSampleBmp(anaInfo.iColor);
          dgPltFileList.Rows[i].Cells[4].Value = anaInfo.sFileName;
          // Factor, multiplier and concentration are stored as formatted strings. The parsing and
          // end-edit handlers read them back with double.TryParse.
          dgPltFileList.Rows[i].Cells[5].Value = anaInfo.cShowData.dFactor.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
          dgPltFileList.Rows[i].Cells[6].Value = anaInfo.cShowData.dMulti.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
          dgPltFileList.Rows[i].Cells[7].Value = anaInfo.cShowData.dConc.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
        }
        catch (Exception ex)
        {
          // A failure on one row is reported and the loop goes on with the next entry.
          clsCommonUtil.showMsg(ex.Message, 0);
        }
      }
      // Resetting to -1 makes the next SelectionChanged treat any row as a new selection.
      m_iFileListSelectIndex = -1;

      clsGuiUtil.dgv_ClearSelection(dgPltFileList);
      m_bInsert = false;

      clsGuiUtil.EndUpdate(dgPltFileList);
    }
    /// <summary>
    /// Set bitmap for dg 'PltHideList' column 1.
    /// </summary>
    private void dgPltHideList_Set()
    {
      // Only enabled entries get a row here, so hide-grid row numbers are not list indexes. With
      // enable flags [true, false, true], rows 0 and 1 hold entries 0 and 2.
      dgPltList_Clear(dgPltHideList);

      int iShowCount = 0;

      for (int i = 0; i < m_arrAnalysisList.Count; i++)
      {
        clsAnalysisInfo anaInfo = m_arrAnalysisList[i];
        try
        {
          if (anaInfo.bEnable)
          {
            dgPltHideList.Rows.Add();
            dgPltHideList.Rows[iShowCount].Cells[0].Value = anaInfo.sId;

            Bitmap bmpStd = new Bitmap(15, 15);
            if (anaInfo.bStd) bmpStd = GetStandardBmp(bmpStd);
            dgPltHideList.Rows[iShowCount].Cells[1].Value = bmpStd;

            dgPltHideList.Rows[iShowCount].Cells[2].Value = GetSampleBmp(anaInfo.iColor);
            dgPltHideList.Rows[iShowCount].Cells[3].Value = anaInfo.sFileName;
            dgPltHideList.Rows[iShowCount].Cells[4].Value = anaInfo.cShowData.dFactor.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
            // The hide grid carries factor and concentration but no multiplier column.
            dgPltHideList.Rows[iShowCount].Cells[5].Value = anaInfo.cShowData.dConc.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));

            iShowCount++;
          }
        }
        catch (Exception ex)
        {
          clsCommonUtil.showMsg(ex.Message, 0);
        }
      }
      clsGuiUtil.dgv_ClearSelection(dgPltHideList);
    }
    /// <summary>
    /// Set bitmap for dg 'PltFileList' column 2. 
    /// <para>- dgPltFileList 레이블을 붉은색 행을 변경할 때</para>
    /// </summary>
    private void dgPltFileList_BaseSet()
    {
      // Only the standard-marker column is replaced; rows are not rebuilt. This expects the grid
      // to have one row per list entry, and a missing row throws and is reported per row.
      clsGuiUtil.BeginUpdate(dgPltFileList);

      for (int i = 0; i < m_arrAnalysisList.Count; i++)
      {
        try
        {
          Bitmap bmpStd = new Bitmap(15, 15);
          if (m_arrAnalysisList[i].bStd) bmpStd = GetStandardBmp(bmpStd);

          // The old marker bitmap is disposed before the cell gets its replacement.
          if (dgPltFileList.Rows[i].Cells[2].Value != null)
          {
            ((Bitmap)dgPltFileList.Rows[i].Cells[2].Value).Dispose();
            GC.Collect();
          }
          dgPltFileList.Rows[i].Cells[2].Value = bmpStd;
        }
        catch (Exception ex)
        {
          clsCommonUtil.showMsg(ex.Message, 0);
        }
      }

      clsGuiUtil.EndUpdate(dgPltFileList);
    }
    /// <summary>
    /// Data Grid List Clear.
    /// </summary>
    private void dgPltList_Clear(DataGridView dg)
    {
      // Rows are removed from the last one down so removal never shifts the index of a row still
      // to be visited. Whatever bitmap sits in column 2 is disposed first.
      if (dg.Rows.Count > 0)
      {
        for (int i = dg.Rows.Count - 1; i >= 0; i--)
        {
          //i행 2열에 이미지가 있으면 dipose 시킨다.
          if (dg.Rows[i].Cells[2].Value != null)
          {
            ((Bitmap)dg.Rows[i].Cells[2].Value).Dispose();
            GC.Collect();
          }
          dg.Rows.RemoveAt(i);
        }
      }
    }
    /// <summary>
    /// File DataGrid Drag and Drop.
    /// </summary>
    private void dgPltFileList_DragDrop(object sender, DragEventArgs e)
    {
      List<string> aLog = new List<string>();
      aLog.Clear();

      /// Button, TextBox Control Disabled.
      SetCtrl_Enabled(false);

      //sample list drop event
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        // A file drop carries an array of full paths.
        string[] arrFileName = (string[])e.Data.GetData(DataFormats.FileDrop, false);

        string sResultData = "";
        List<string> newArr = new List<string>();
        //파일 이름을 정렬하여 newArr에 저장한다.
        if (!clsCommonUtil.sortList(arrFileName, ref newArr, ref sResultData))
        {
          // On a sort failure the message is shown, controls are re-enabled and the redraw below
          // is skipped.
          clsCommonUtil.showMsg(sResultData, 0);
          SetCtrl_Enabled(true);
          return;
        }
        // Entries are registered in the sorted order, which fixes their list and grid order.
        EntryAnaFileList(newArr.ToArray());
      }
      // The redraw runs for any drop, file or not.
      pnlAction_Show(true);

      // This is the usual chart refresh order: plot, Guinier line, then scale area, all inside one
      // update.
      clsGuiUtil.BeginUpdate(chtMain);
      DrawPlot();
      DrawGuinierLine();
      SetScaleArea();
      clsGuiUtil.EndUpdate(chtMain);

      pnlAction_Show(false);

      /// Button, TextBox Control Enabled.
      SetCtrl_Enabled(true);
      this.Refresh();
    }
    /// <summary>
    /// Data Grid View Current Cell State Changed.
    /// </summary>
    private void dgPltFileList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
      // With no entries there is nothing to redraw, so edits are ignored.
      if (m_arrAnalysisList.Count == 0) return;  //When Creating the Graph or data is not created.
      // Programmatic fills are ignored.
      if (m_bInsert) return;
      //Commit the checkbox edit at once so that the value changed event runs.
      if (dgPltFileList.CurrentCellAddress.X == 0 && dgPltFileList.IsCurrentCellDirty)
      {
        // A check-box edit normally stays uncommitted until the cell loses focus; committing now
        // makes CellValueChanged fire on the click itself.
        dgPltFileList.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }
    /// <summary>
    /// Data Grid Check Box Events when Value is Changed.
    /// </summary>
    private void dgPltFileList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (m_arrAnalysisList.Count == 0) return; //When Creating the Graph or data is not created.
      if (m_bInsert) return;

      //column 0 Checkbox Change.
      if (e.ColumnIndex == 0)
      {
        // A toggled check box rereads the grid through SetArrAnalysisListToDG and redraws, in the
        // same order as btnChtDraw_Click.
        pnlAction_Show(true);
        clsGuiUtil.BeginUpdate(chtMain);
        SetArrAnalysisListToDG();
        DrawPlot();
        DrawGuinierLine();
        SetScaleArea();
        clsGuiUtil.EndUpdate(chtMain);
        pnlAction_Show(false);
        this.Refresh();
      }
    }
    /// <summary>
    /// Format Datagrid Cell.
    /// <para>-dgPltFileList 의edit on Current Cell 새로운 형식 appply</para>
    /// </summary>
    private void dgPltFileList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      ///Row 수정되고 있는 Style Set.
      if (dgPltFileList[e.ColumnIndex, e.RowIndex].Equals(dgPltFileList.CurrentCell))
      {
        // Columns 5 and 7 are the editable factor and concentration cells; while current, they get
        // a pale yellow background with black text.
        if (dgPltFileList.CurrentCell.ColumnIndex == 5 || dgPltFileList.CurrentCell.ColumnIndex == 7)
        {
          e.CellStyle.SelectionBackColor = Color.LemonChiffon;
          e.CellStyle.SelectionForeColor = Color.Black;
        }
      }
    }
    /// <summary>
    /// Parse the String to the Right Value Type for Datagridview Cell.
    /// </summary>
    private void dgPltFileList_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor")
          || dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
      {
        // Text that does not parse becomes 0.
        double dTmp = 0;
        double.TryParse(e.Value.ToString(), out dTmp);
        // Rounds to three decimals. For example, 1.23456 becomes 1234.56, rounds to 1235 and ends
        // as 1.235, before being formatted with the concentration/factor digit setting.
        dTmp = Math.Round(dTmp * 1000) / 1000;
        string sTmp = dTmp.ToString(clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
        e.Value = sTmp;
        // The value stays a string like the other cells, and ParsingApplied stops the grid's own
        // conversion.
        e.ParsingApplied = true;
      }
    }
    /// <summary>
    /// dgPltFileList Begin Edit.
    /// </summary>
    private void dgPltFileList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor")
          || dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
      {
        double dTmp = 0;
        // Keeps the value as it was when editing began, for comparison in CellEndEdit. If that
        // value does not parse, the previous stored value is left in place.
        if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out dTmp))
        {
          m_dBefValueDatagrid = dTmp;
        }
      }
    }
    /// <summary>
    /// dgPltFileList End Edit.
    /// </summary>
    private void dgPltFileList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // A factor change updates the list, redraws the plot and marks the form state as Factor,
      // then refreshes the title. Retyping the same number does nothing.
      if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clFactor"))
      {
        double dTmp = 0;
        if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out dTmp))
        {
          //Factor 값이 다를 경우.
          if (dTmp != m_dBefValueDatagrid)
          {
            clsGuiUtil.BeginUpdate(chtMain);
            SetArrAnalysisListToDG();
            UpdatePlot();
            clsGuiUtil.EndUpdate(chtMain);

            //Factor 값 표준물질 양 변경 확인
            m_cAnaFrmData.emState = emStdState.Factor;
            fmAnaPlt_SetTitle();
          }
        }
      }
      else if (dgPltFileList.Columns[e.ColumnIndex].Name.Equals("clConc"))
      {
        // A concentration change only updates the list. In Guinier mode the result data is
        // recomputed from the new concentrations, and the scroll handler is called with nulls to
        // refresh the result panel.
        double dTmp = 0;
        if (double.TryParse(dgPltFileList[e.ColumnIndex, e.RowIndex].Value.ToString(), out dTmp))
        {
          //value changed 일 경우.
          if (dTmp != m_dBefValueDatagrid)
          {
            clsGuiUtil.BeginUpdate(chtMain);
            SetArrAnalysisListToDG();
            clsGuiUtil.EndUpdate(chtMain);

            //분석테이블 농도값으로 Guiner State, 재분석
            if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier))
            {
              SetConcArrGuiResultData();
              sbvGuiResult_Scroll(null, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Data Grid Edit Control Show Event.
    /// </summary>
    private void dgPltFileList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      // The grid reuses one editing text box across cells, so the key filter is always removed
      // first and re-added only for factor and concentration. This avoids double subscription and
      // leaves other text columns unfiltered.
      if (e.Control is DataGridViewTextBoxEditingControl)
      {
        DataGridView dg = (DataGridView)sender;
        DataGridViewTextBoxEditingControl txt = (DataGridViewTextBoxEditingControl)e.Control;

        txt.KeyPress -= new KeyPressEventHandler(dgTextBox_KeyPress);
        if (dgPltFileList.CurrentCell.OwningColumn.Name.Equals("clFactor") || dgPltFileList.CurrentCell.OwningColumn.Name.Equals("clConc"))
        {
          txt.KeyPress += new KeyPressEventHandler(dgTextBox_KeyPress);
        }
      }
    }
    /// <summary>
    /// dgPltFileList 색상 확인용 data grid 셀 선택.
    /// </summary>
    private void dgPltFileList_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      // Header clicks come with row -1.
      if (e.RowIndex < 0) return;
      DataGridView dg = (DataGridView)sender;
      //column Standard
      if (dg.Columns[e.ColumnIndex].Name.Equals("clStd"))
      {
        // A click in the standard column marks that row's entry, then only the marker bitmaps are
        // redrawn.
        SetBaseArrList(e.RowIndex);
        dgPltFileList_BaseSet();
      }
      //column Color
      else if (dg.Columns[e.ColumnIndex].Name.Equals("clColor"))
      {
        clsAnalysisInfo anaInfo = m_arrAnalysisList[e.RowIndex];

        // The palette opens on the entry's current colour; the chosen index is read afterwards
        // from CLS_COLORTABLE.m_iSelectIndex.
        var colSelector = new fmColorPallet(CLS_LOG, CLS_SETUP, CLS_COLORTABLE, false, anaInfo.iColor, m_bDebug);
        DialogResult result = colSelector.ShowDialog();
        colSelector.Dispose();
        GC.Collect();

        if (result == DialogResult.OK)
        {
          if (anaInfo.iColor != CLS_COLORTABLE.m_iSelectIndex)
          {
            anaInfo.iColor = CLS_COLORTABLE.m_iSelectIndex;
            // Remove and insert at the same index write the updated entry back into its slot
            // without changing the order.
            m_arrAnalysisList.RemoveAt(e.RowIndex);
            m_arrAnalysisList.Insert(e.RowIndex, anaInfo);
          }

          // CellValueChanged is detached while both grids are rebuilt, so refilling the check
          // boxes causes no redraws; btnChtDraw_Click then redraws once.
          dgPltFileList.CellValueChanged -= new DataGridViewCellEventHandler(dgPltFileList_CellValueChanged);
          dgPltFileList_Set();
          dgPltHideList_Set();
          clsGuiUtil.dgv_ClearSelection(dgPltFileList);
          dgPltFileList.CellValueChanged += new DataGridViewCellEventHandler(dgPltFileList_CellValueChanged);

          btnChtDraw_Click(null, null);
        }
      }
    }
    /// <summary>
    /// dgPltFileList 의 선택된 행이 dgGuinierResult 의 선택된 행으로 변경.
    /// </summary>
    private void dgPltFileList_SelectionChanged(object sender, EventArgs e)
    {
      // With no selection the stored index is cleared and an empty id clears the result panel's
      // selection.
      if (dgPltFileList.SelectedRows.Count == 0)
      {
        m_iFileListSelectIndex = -1;
        pnlGuiResult_Select("");
        return;
      }

      int iTmp = dgPltFileList.SelectedRows[0].Index;
      if (iTmp < 0) return;
      // The result panel is only told when the selected row actually changes.
      if (m_iFileListSelectIndex != iTmp)
      {
        m_iFileListSelectIndex = dgPltFileList.SelectedRows[0].Index;
        pnlGuiResult_Select(m_arrAnalysisList[m_iFileListSelectIndex].sId);
      }
    }
    /// <summary>
    /// dgPltFileList가 클릭되면.
    /// </summary>
    private void dgPltFileList_MouseClick(object sender, MouseEventArgs e)
    {
      // The right-click menu exists only in Guinier and N_Kratky modes.
      if (e.Button.Equals(MouseButtons.Right))
      {
        if (!m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier)
            && !m_cAnaFrmData.emClass.Equals(emAnaPltMode.N_Kratky)) return;

        int iRowIndex = -1;
        // A click outside a cell shows no menu.
        if (!dgPltFileList_CheckSelect(sender, e, ref iRowIndex)) return;
        if (iRowIndex < 0) return;

        clsGuiUtil.BeginUpdate(dgPltFileList);
        clsGuiUtil.dgv_ClearSelection(dgPltFileList);
        // The row under the cursor is selected first, so the menu acts on it; this also fires
        // SelectionChanged.
        dgPltFileList.Rows[iRowIndex].Selected = true;
        clsGuiUtil.EndUpdate(dgPltFileList);

        cntMnGuiAna_SetMenu();
        // Cursor.Position is in screen coordinates, which is what the menu's Show(Point) expects.
        Point pt = System.Windows.Forms.Cursor.Position;
        cntMnGuiAna.Show(pt);
      }
    }
    /// <summary>
    /// 선택한 셀 유무 확인.
    /// </summary>
    private bool dgPltFileList_CheckSelect(object sender, MouseEventArgs e, ref int retRowIndex)
    {
      bool bRes = false;

      retRowIndex = -1;
      DataGridView dg = (DataGridView)sender;
      // Only a hit on a cell counts; headers and blank space return false with the row left at -1.
      DataGridView.HitTestInfo hit = dg.HitTest(e.X, e.Y);
      DataGridViewHitTestType type = hit.Type;
      if (type == DataGridViewHitTestType.Cell)
      {
        bRes = true;
        retRowIndex = hit.RowIndex;
      }
      return bRes;
    }
    /// <summary>
    /// Data Grid Preview KeyDown Event.
    /// <para>- dgPltFileList : delete button</para>
    /// <para>- dgPltFileList : Excel의 붙여넣기를 수행한다</para>
    /// <para>- dgPltFileList : 붙여넣기가 발생할 때 dgAnaFileList 빈 셀 체크하고 dgAnaFileList 업데이트(draw)를 수행한다</para>
    /// </summary>
    private void dgPltFileList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // The Delete key removes the selected row, with confirmation, through the button handler.
      if (e.KeyCode == Keys.Delete)
      {
        btnListDelete_Click(sender, e);
      }
      if (e.Control && e.KeyCode == Keys.V)
      {
        // Ctrl+V with no current cell does nothing.
        if (dgPltFileList.CurrentCell == null) return;
        int iTmp = dgPltFileList.CurrentCell.ColumnIndex;
        //Start paste event at selected Standard, Factor or Concentration.
        if (iTmp == 7 || iTmp == 6 || iTmp == 5)
        {
          if (dgPltFileList.Rows.Count > 0)
          {
            int iRowIndex = dgPltFileList.CurrentCell.RowIndex;

            // The clipboard is split into single values. These are written down the current column
            // starting at the current row, and the loop stops at the last grid row. With four
            // rows, current row 3 and three pasted values, only row 3 is written.
            string[] arrPaste = clsGuiUtil.getClipboardTextSingle();

            /// Empty Check.
            if (0 != arrPaste.Length)
            {
              clsGuiUtil.BeginUpdate(dgPltFileList);
              for (int j = 0; j < arrPaste.Length; j++)
              {
                //선택된 Row 부터 엑셀 행 카운트 만큼 행 체크.
                if (iRowIndex + j >= dgPltFileList.Rows.Count) break;
                double dTmp = 0;
                // Pasted text that does not parse is written as 0.
                double.TryParse(arrPaste[j], out dTmp);
                dgPltFileList.Rows[iRowIndex + j].Cells[iTmp].Value = dTmp.ToString(clsCommonUtil.getFormatToString(7));
              }
              clsGuiUtil.EndUpdate(dgPltFileList);
            }
          }

          // The chart is redrawn after any paste into columns 5–7, even when the clipboard was
          // empty.
          btnChtDraw_Click(null, null);
        }
      }
    }
    /// <summary>
    /// dgPltFileList의 선택된 행만 삭제하는 기능.
    /// </summary>
    private bool dgPltFileList_Delete(int idx)
    {
      bool bRes = false;

      //file name을 받아옴 배열에서 삭제하기 전에
      clsAnalysisInfo anInfo = m_arrAnalysisList[idx];
      // Nothing is removed unless the confirmation returns Yes.
      if (clsCommonUtil.showMsg("Are you sure you want to delete?\r\n\r\n"
                                + "[" + anInfo.sFileName + "]", 3)
          == DialogResult.Yes)
      {
        // The caller still holds the old index after this removal, and it uses that index to find
        // the matching form-info file.
        m_arrAnalysisList.RemoveAt(idx);

        // In Guinier and N-Kratky mode m_arrAnaGuiResult is kept at the same index as m_arrAnalysisList, so the
        // matching result is removed too.
        if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier) || m_cAnaFrmData.emClass.Equals(emAnaPltMode.N_Kratky))
          m_arrAnaGuiResult.RemoveAt(idx);

        // The data range is recomputed without the removed entry.
        UpdateDataRange();
        bRes = true;
      }
      return bRes;
    }
    /// <summary>
    /// Set Text box KeyPress.
    /// </summary>
    private void dgTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      //0~9, BackSpace, 소수점, 유효숫자 음수가능.
      if ((e.KeyChar < '0' || e.KeyChar > '9'))
      {
        // Digits, backspace, '.' and '-' pass; every other key is swallowed. Their position is not
        // checked, so text like "1-.2" can be typed, and CellParsing then turns it into 0.
        if (e.KeyChar != '\b' && e.KeyChar != '.' && e.KeyChar != '-') // Accept only digits, back space,decimal,minus sign.
        {
          e.Handled = true;
        }
      }
    }

    #endregion
    #region From function

    /// <summary>
    /// 메인 form의 aggregate 패널.
    /// </summary>
    private void spcnBkHorizontal_Panel1_Resize(object sender, EventArgs e)
    {
      // Keeps the action panel centred in Panel1; integer division drops half pixels.
      pnlAction.Left = (spcnBkHorizontal.Panel1.Width - pnlAction.Width) / 2;
      pnlAction.Top = (spcnBkHorizontal.Panel1.Height - pnlAction.Height) / 2;
    }
    /// <summary>
    /// From 메인 form의 macro 패널.
    /// </summary>
    private void spcnBkHorizontal_Panel2_Resize(object sender, EventArgs e)
    {
    }
    #endregion
    #region Button

    /// <summary>
    /// Hide and Show the right panel.
    /// </summary>
    private void btnAnaHideR_Click(object sender, EventArgs e)
    {
      // The arrow icon shows the direction the next click will move the panel, and Panel2
      // collapses when m_bShowRight is false.
      if (m_bShowRight)
      {
        m_bShowRight = false;
        btnAnaHideR.Image = global::SAngler.Properties.Resources.ico_left;
      }
      else
      {
        m_bShowRight = true;
        btnAnaHideR.Image = global::SAngler.Properties.Resources.ico_right;
      }
      spcnBkHorizontal.Panel2Collapsed = !m_bShowRight;

      ttpBtn.SetToolTip(btnAnaHideR, GetHideButtonToolTip());
    }
    /// <summary>
    /// dgPltFileList check state에 따라 D.T chart Draw.
    /// <para>dgGuinierResult 포함</para>
    /// </summary>
    private void btnChtDraw_Click(object sender, EventArgs e)
    {
      // With no entries, nothing is redrawn.
      if (m_arrAnalysisList.Count == 0) return;

      pnlAction_Show(true);
      clsGuiUtil.BeginUpdate(chtMain);
      SetArrAnalysisListToDG();
      DrawPlot();
      DrawGuinierLine();
      SetScaleArea();
      clsGuiUtil.EndUpdate(chtMain);
      chtMain.Refresh();
      pnlAction_Show(false);
    }
    /// <summary>
    /// dgPltList에서 선택한 행을 delete하는 기능.
    /// </summary>
    private void btnListDelete_Click(object sender, EventArgs e)
    {
      int iTmpIndex = -1;
      string sFileName = "";
      //선택된 셀의 index 확인
      if (dgPltFileList.Rows.Count > 0 && dgPltFileList.SelectedRows.Count > 0)
      {
        // Only the first selected row is deleted.
        iTmpIndex = dgPltFileList.SelectedRows[0].Index;
        // The file name is read before deletion because the log entry needs it afterwards.
        sFileName = m_arrAnalysisList[iTmpIndex].sFileName;
      }
      //마지막 데이터 삭제시 list가 스크롤이 되지 않는 오류로 인해 추가함
      if (iTmpIndex < 0) return;

      if (dgPltFileList_Delete(iTmpIndex))
      {
        if (m_cAnaFrmData.emClass.Equals(emAnaPltMode.Guinier)
            || m_cAnaFrmData.emClass.Equals(emAnaPltMode.N_Kratky))
        {
          // The Guinier result list shrank too, so the panel is refilled at the current scroll
          // position and the scroll maximum is reset.
          pnlGuiResult_SetDataAll(sbvGuiResult.Value);
          sbvGuiResult_SetMaximum();
        }

        // arrFile is indexed with the grid row, so it must be in the same order as
        // m_arrAnalysisList.
        CLS_ANAPLT.DelFileToFrmInfo(m_cAnaFrmData.arrFile[iTmpIndex], ref m_cAnaFrmData);

        CLS_ANAPLT.UpdateArrAnaListInfo(m_cAnaFrmData);

        // The main form's list is told about the removal.
        FORM_MAIN.UpdateAnaPltList();

        // The grid is rebuilt from the shortened list, so the row indexes match again.
        dgPltFileList_Set();
        pnlAction_Show(true);
        clsGuiUtil.BeginUpdate(chtMain);
        DrawPlot();
        DrawGuinierLine();
        SetScaleArea();
        clsGuiUtil.EndUpdate(chtMain);
        pnlAction_Show(false);
        this.Refresh();

        //delete 로그 기록
        List<string> lstTmp = new List<string>();
        lstTmp.Clear();
        // SetDelFileLog builds the log lines for the deleted file, which are then written out.
        SetDelFileLog(sFileName, ref lstTmp);
        CLS_LOG.Write(lstTmp.ToArray(), true);
      }
    }
    /// <summary>
    /// File List Grid에서 선택된 셀을 체크시키기.
    /// </summary>
    private void btnChecked_Click(object sender, EventArgs e)
    {
      SetdgAnaFileListAllChecked(true);
    }
    /// <summary>
    /// File List Grid에서 선택된 셀을 체크해제시키기.
    /// </summary>
    private void btnUnChecked_Click(object sender, EventArgs e)
    {
      SetdgAnaFileListAllChecked(false);
    }

    #endregion

    #region mouse event

    /// <summary>
    /// 현재 fmAnaPlt의 graph 좌표값 표시.
    /// </summary>
    private void lblPlt_SetValue(double dX = double.NaN, double dY = double.NaN)
    {
      // Both arguments default to NaN. A value that fails checkDoubleValueEnable shows DEF_STR, so
      // a call with no arguments resets both labels.
      string sX = DEF_STR, sY = DEF_STR;
      if (clsCommonUtil.checkDoubleValueEnable(dX)) sX = dX.ToString();
      if (clsCommonUtil.checkDoubleValueEnable(dY)) sY = dY.ToString();

      lblPltX.Text = sX;
      lblPltY.Text = sY;
    }
    /// <summary>
    /// label value header
    /// <para>fmAnaPlt form의 menu 범위 바이딩 필요</para>
    /// </summary>
    private void lblPltHeader_Init(bool bDef)
    {
      // With bDef the headers read DEF_STR followed by " : ". Otherwise they show the chart axis
      // labels, and the X label gets a "Log" prefix in double-log mode.
      lblPltXHeader.Text = DEF_STR;
      lblPltYHeader.Text = DEF_STR;
      string sLog = "";
      if (m_bDoubleLog) sLog = "Log";
      if (!bDef)
      {
        lblPltXHeader.Text = sLog + m_sChartLabelX;
        lblPltYHeader.Text = m_sChartLabelY;
      }
      lblPltXHeader.Text += " : ";
      lblPltYHeader.Text += " : ";

      // Value labels are moved to 5 px right of their headers because the header text just
      // changed.
      lblPltX.Left = lblPltXHeader.Left + lblPltXHeader.Width + 5;
      lblPltY.Left = lblPltYHeader.Left + lblPltYHeader.Width + 5;
    }

    #endregion

    #region chtMain_*
    /// <summary>
    /// Main chart resize
    /// </summary>
    private void chtMain_Resize(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Main chart background draw
    /// </summary>
    private void chtMain_Paint(object sender, PaintEventArgs e)
    {
      // Nothing is painted when CheckDataCount fails.
      if (!CheckDataCount()) return;

      int iTmpPos = 0;
      double dViewMin = 0, dViewMax = 0, dTmp = 0, dEnd = 0, iPos = 0;
      int iPxS = 0, iPxL = 0;
      double dIntervalMajor = 0, dIntervalMinor = 0;

      /// 선 색상 지정.
      Pen pnMajorGrid = new Pen(Color.FromArgb(100, Color.Gray));
      Pen pnMinorGrid = new Pen(Color.FromArgb(100, Color.Silver));

      // Refreshes the plot-area pixel bounds PLT_AREA_PX_ST and PLT_AREA_PX_LT, which clip every
      // line below.
      GetPlotAreaSize();

      //Y 축 draw
      dViewMin = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
      dViewMax = chtMain.ChartAreas[0].AxisY.ScaleView.ViewMaximum;
      if (clsCommonUtil.checkDoubleValueEnable(dViewMin) && clsCommonUtil.checkDoubleValueEnable(dViewMax))
      {
        dIntervalMajor = chtMain.ChartAreas[0].AxisY.MajorGrid.Interval;
        dIntervalMinor = chtMain.ChartAreas[0].AxisY.MinorGrid.Interval;
        iPxS = (int)PLT_AREA_PX_ST.Y;
        iPxL = (int)PLT_AREA_PX_LT.Y;

        // Major lines run over the whole multiples of the interval inside the view. With view 0.3
        // to 2.7 and interval 1, i goes 1..2 and lines are drawn at 1 and 2.
        dTmp = Math.Ceiling(dViewMin / dIntervalMajor);
        dEnd = Math.Floor(dViewMax / dIntervalMajor);
        for (double i = dTmp; i <= dEnd; i++)
        {
          iPos = i;
          iTmpPos = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(iPos * dIntervalMajor);
          // Only positions strictly between the pixel bounds are drawn, so the plot border is not
          // overdrawn.
          if (iPxS < iTmpPos && iTmpPos < iPxL)
            e.Graphics.DrawLine(pnMajorGrid, (int)PLT_AREA_PX_ST.X, iTmpPos, (int)PLT_AREA_PX_LT.X, iTmpPos);
        }

        dTmp = Math.Ceiling(dViewMin / dIntervalMinor);
        dEnd = Math.Floor(dViewMax / dIntervalMinor);
        for (double i = dTmp; i <= dEnd; i++)
        {
          // Minor positions that are also major multiples are skipped. With major 1 and minor
          // 0.25, i=4 gives 1.0 (skipped) and i=5 gives 1.25 (drawn).
          if ((i * dIntervalMinor) % dIntervalMajor != 0)
          {
            iPos = i;
            iTmpPos = (int)chtMain.ChartAreas[0].AxisY.ValueToPixelPosition(iPos * dIntervalMinor);
            if (iPxS < iTmpPos && iTmpPos < iPxL)
              e.Graphics.DrawLine(pnMinorGrid, (int)PLT_AREA_PX_ST.X, iTmpPos, (int)PLT_AREA_PX_LT.X, iTmpPos);
          }
        }
      }

      //X 축 draw
      dViewMin = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
      dViewMax = chtMain.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
      // Same as the Y axis, but with vertical lines clipped by the X pixel bounds.
      if (clsCommonUtil.checkDoubleValueEnable(dViewMin) && clsCommonUtil.checkDoubleValueEnable(dViewMax))
      {
        dIntervalMajor = chtMain.ChartAreas[0].AxisX.MajorGrid.Interval;
        dIntervalMinor = chtMain.ChartAreas[0].AxisX.MinorGrid.Interval;
        iPxS = (int)PLT_AREA_PX_ST.X;
        iPxL = (int)PLT_AREA_PX_LT.X;

        dTmp = Math.Ceiling(dViewMin / dIntervalMajor);
        dEnd = Math.Floor(dViewMax / dIntervalMajor);
        for (double i = dTmp; i <= dEnd; i++)
        {
          iPos = i;
          iTmpPos = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(iPos * dIntervalMajor);
          if (iPxS < iTmpPos && iTmpPos < iPxL)
            e.Graphics.DrawLine(pnMajorGrid, iTmpPos, (int)PLT_AREA_PX_ST.Y, iTmpPos, (int)PLT_AREA_PX_LT.Y);
        }

        dTmp = Math.Ceiling(dViewMin / dIntervalMinor);
        dEnd = Math.Floor(dViewMax / dIntervalMinor);
        for (double i = dTmp; i <= dEnd; i++)
        {
          if ((i * dIntervalMinor) % dIntervalMajor != 0)
          {
            iPos = i;
            iTmpPos = (int)chtMain.ChartAreas[0].AxisX.ValueToPixelPosition(iPos * dIntervalMinor);
            if (iPxS < iTmpPos && iTmpPos < iPxL)
              e.Graphics.DrawLine(pnMinorGrid, iTmpPos, (int)PLT_AREA_PX_ST.Y, iTmpPos, (int)PLT_AREA_PX_LT.Y);
          }
        }
      }
      pnMajorGrid.Dispose();
      pnMinorGrid.Dispose();
      pnMajorGrid = null;
      pnMinorGrid = null;

      //마우스좌표로 Scale 영역 표시
      if (FLG_MOUSE_CAP)
      {
        /// Pixel Position 값.
        /// <para>Start Point가 될 값, width, height</para>
        Point ptSetPoint = new Point(); int iWidth = 0, iHeight = 0;
        // Converts the drag start and the latest mouse point into a rectangle, which is filled
        // with translucent grey as the selection preview.
        GetScaleShowArea(START_MS_CAP_POS, LAST_MOUSE_POS, ref ptSetPoint, ref iWidth, ref iHeight);

        Rectangle rt = new Rectangle(ptSetPoint.X, ptSetPoint.Y, iWidth, iHeight);  //선택 영역
        SolidBrush drawBrush = new SolidBrush(Color.FromArgb(100, 125, 125, 125));                 // 선택 영역 색 정의
        e.Graphics.FillRectangle(drawBrush, rt);           // 선택 영역 채우기
        drawBrush.Dispose();
      }

      GC.Collect();
    }
    /// <summary>
    /// 마우스 캡쳐 변환.
    /// </summary>
    private void chtMain_MouseCaptureChanged(object sender, EventArgs e)
    {
      //캡쳐돼있지 않으면.
      if (!Capture)
      {
        // When capture is lost during a drag, the flag is cleared, the capture panel is hidden and
        // the capture values are reset. The check reads the form's Capture property.
        if (FLG_MOUSE_CAP)
        {
          FLG_MOUSE_CAP = false;

          pnlMsCap_SetVisible(FLG_MOUSE_CAP);
          ResetMsCapVal();
        }
      }
    }
    /// <summary>
    /// 마우스 클릭할 때.
    /// </summary>
    private void chtMain_MouseClick(object sender, MouseEventArgs e)
    {
      if (m_arrAnalysisList.Count == 0) return;

      if (e.Button == MouseButtons.Right)
      {
        // A right click in the chart calls DrawScaleArea(true).
        DrawScaleArea(true);
      }
    }
    /// <summary>
    /// 마우스 클릭했을 때 - down. 
    /// <para>선택 범위의 시작점 설정</para>
    /// </summary>
    private void chtMain_MouseDown(object sender, MouseEventArgs e)
    {
      if (m_arrAnalysisList.Count == 0) return;

      if (e.Button == MouseButtons.Left)
      {
        // A second press during an active drag is ignored.
        if (FLG_MOUSE_CAP) return;
        // A drag can only start inside the plot area.
        if (!CheckPlotArea(e.Location)) return;

        // Start and last points both begin at the click, so the first paint draws a zero-size
        // rectangle.
        START_MS_CAP_POS = e.Location;  //Start point
        LAST_MOUSE_POS = e.Location;
        MS_CAP_1 = GetMainPixelPositionToValue(e.Location.X, e.Location.Y);  //시작점 Defult Settting

        if (!FLG_MOUSE_CAP)
        {
          FLG_MOUSE_CAP = true;
          // The min and max labels start equal to the click's chart value.
          lblScaleMinX.Text = MS_CAP_1.X.ToString();
          lblScaleMinY.Text = MS_CAP_1.Y.ToString();
          lblScaleMaxX.Text = MS_CAP_1.X.ToString();
          lblScaleMaxY.Text = MS_CAP_1.Y.ToString();
        }

        // The capture panel is positioned and shown inside one update.
        clsGuiUtil.BeginUpdate(this);
        pnlMsCap_SetPosition();
        pnlMsCap_SetVisible(FLG_MOUSE_CAP);
        clsGuiUtil.EndUpdate(this);

        if (FLG_MOUSE_CAP)
        {
          // A cross cursor marks an active drag.
          chtMain.Cursor = Cursors.Cross;
        }
      }
    }

    #endregion
  }
}
