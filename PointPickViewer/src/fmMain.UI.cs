/*
 * Handles the main form's mouse, keyboard, drag-and-drop, button, checkbox and label events. It
 * also fills the grids and info labels. A left drag on the 3D chart saves the press point and the
 * current angles, then calls GetMsMove. Picking a point in the point-pick chart, or entering a row
 * of the file grid, sets m_iSelectIndex and m_bSelectPlotOn and then calls SelectIndexControl.
 * Setting changes redraw through DrawMain, DrawPointPick and SetMainInfo, between
 * LockControl(true/false) and the action panel. dgvFileList_RowEnter is detached during those
 * redraws. Remote trace commands and debug sends both go through clsFileInfo_OnTrance, which sets
 * m_bTrace while ReceiveCommand runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

//Form追加
using System.IO;
using System.Diagnostics;

using clsImgAggrPrj;
using RemoteTrance;
using RemoteTranceObject;

namespace PointPickViewer
{
    public partial class fmMain : Form
    {
        #region "cht main control"

        //---------------------------
        // 3dChart MouseAction
        //---------------------------
        private void chtMain_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; m_bMouseOn blocks a second press from starting
            // another one.
            if (e.Button == MouseButtons.Left)
            {
                if (m_bMouseOn)
                {
                    return;
                }

                m_bMouseOn = true;

                // Saves the press location and the chart's current inclination and rotation in
                // fields, then passes the same location to GetMsMove.
                m_posMouseCapture = new Point(e.Location.X, e.Location.Y);

                m_iOnInclination = chtMain.ChartAreas[0].Area3DStyle.Inclination;
                m_iOnRotation = chtMain.ChartAreas[0].Area3DStyle.Rotation;

                GetMsMove(e.Location);
            }
        }

        private void chtMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!m_bMouseOn)
                {
                    return;
                }

                // m_posMouseCapture is written only on mouse down, so GetMsMove is skipped only
                // when the cursor sits exactly on the press point.
                if (!m_posMouseCapture.Equals(e.Location))
                {
                    GetMsMove(e.Location);
                }
            }
        }

        private void chtMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!m_bMouseOn)
                {
                    return;
                }

                m_bMouseOn = false;
            }
        }

        private void chtMain_MouseCaptureChanged(object sender, EventArgs e)
        {
            // Capture can be lost without a MouseUp. Clearing the flag here stops m_bMouseOn from
            // staying true, which would make every later MouseDown return early.
            if (m_bMouseOn)
            {
                Console.WriteLine("--> chtMain_MouseCaptureChanged");

                m_bMouseOn = false;
            }
        }

        //---------------------------
        // Point Position MouseEvent
        //---------------------------
        private void chtPointPick_MouseClick(object sender, MouseEventArgs e)
        {
            // With no point data loaded there is nothing to select, so the click is ignored.
            if (m_cPointData.arrData.Length == 0)
            {
                return;
            }

            chtPointPick.Focus();   //Mouse Holver

            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // HitTest returns the chart element under the cursor; only a hit on a
                    // DataPoint changes the selection.
                    HitTestResult utHit = chtPointPick.HitTest(e.X, e.Y);

                    if (utHit.ChartElementType == ChartElementType.DataPoint)
                    {
                        // The point index is used directly as the file grid row index, so the
                        // plotted points must be in the same order as the rows of dgvFileList.
                        m_iSelectIndex = utHit.PointIndex;

                        clsGuiUtil.dgv_ClearSelection(dgvFileList);

                        dgvFileList.Rows[m_iSelectIndex].Selected = true;
                        // A chart click always turns the selection plot on; unlike a grid click,
                        // it never toggles it off.
                        m_bSelectPlotOn = true;

                        SelectIndexControl(m_iSelectIndex);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during hit testing or row selection, such as an index beyond the
                    // grid's rows, is caught and shown as a message box.
                    clsCommonUtil.showMsg("Err chtExcerpt_MouseClick: " + ex.Message, 0);
                }
            }
        }

        //----------------------
        // Debug Mode
        //-----------------------
        private void dgvFileList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Ctrl+Alt+D switches debug mode on. Nothing in these handlers switches it back off,
            // and a second press does nothing once m_bDebug is set.
            if ((ModifierKeys & Keys.Alt) == Keys.Alt &&
                   (ModifierKeys & Keys.Control) == Keys.Control && (e.KeyData & Keys.D) == Keys.D)
            {
                if (!m_bDebug)
                {
                    m_bDebug = true;
                    SetControlDebug();
                    txtLog_SetLog("DebugMode --> True");
                }
            }
        }

        //----------------------------
        // dgv all data set
        //-------------------------
        //Debug files set
        private void dgvDebugSendData_SetAll(string[] arrFile)
        {
            // The grid is cleared and refilled inside BeginUpdate/EndUpdate, so the rebuild is not
            // repainted row by row.
            clsGuiUtil.BeginUpdate(dgvDebugSendData);

            clsGuiUtil.dgv_Clear(dgvDebugSendData);

            for (int i = 0; i < arrFile.Length; i++)
            {
                dgvDebugSendData.Rows.Add();

                // Column 0 holds the grid's row count right after the Add, zero-padded to four
                // digits, e.g. "0001" after the first file is added to an empty grid.
                dgvDebugSendData.Rows[i].Cells[0].Value = string.Format("{0:0000}", dgvDebugSendData.Rows.Count);
                dgvDebugSendData.Rows[i].Cells[1].Value = arrFile[i];
            }

            clsGuiUtil.dgv_ClearSelection(dgvDebugSendData);

            clsGuiUtil.EndUpdate(dgvDebugSendData);
        }

        //ColorTable set
        private void dgvColorTable_SetAll()
        {
            clsGuiUtil.BeginUpdate(dgvColorTable);

            clsGuiUtil.dgv_Clear(dgvColorTable);

            // Each colour index gets a row with a sample bitmap from GetSampleBmp and its R, G and
            // B values as text. The selection is cleared only when rows were added.
            if (CLS_COLORTABLE.ColorCount > 0)
            {
                for (int i = 0; i < CLS_COLORTABLE.ColorCount; i++)
                {
                    dgvColorTable.Rows.Add();

                    clsColorInfo utColor = CLS_COLORTABLE.getColorInfo(i);

                    dgvColorTable.Rows[i].Cells[0].Value = GetSampleBmp(i);
                    dgvColorTable.Rows[i].Cells[1].Value = utColor.R.ToString();
                    dgvColorTable.Rows[i].Cells[2].Value = utColor.G.ToString();
                    dgvColorTable.Rows[i].Cells[3].Value = utColor.B.ToString();
                }

                clsGuiUtil.dgv_ClearSelection(dgvColorTable);
            }

            clsGuiUtil.EndUpdate(dgvColorTable);
        }

        //Open file set
        private void dgvFileList_SetAll()
        {
            clsGuiUtil.BeginUpdate(dgvFileList);

            clsGuiUtil.dgv_Clear(dgvFileList);

            if (m_arrPlotData.Count > 0)
            {
                for (int i = 0; i < m_arrPlotData.Count; i++)
                {
                    dgvFileList.Rows.Add();
                    // Column 0 shows the plot data's own Id, not the row position, so the numbers
                    // stay tied to the data even if the Ids are not consecutive.
                    dgvFileList.Rows[i].Cells[0].Value = string.Format("{0:0000}", m_arrPlotData[i].Id);
                    dgvFileList.Rows[i].Cells[1].Value = m_arrPlotData[i].FileName;
                }
                // The file count label is updated only when there is data; after an empty load it
                // keeps its previous text.
                clsGuiUtil.lblFileNum_SetText(lblFileNum, dgvFileList, dgvFileList.Rows.Count);
            }

            clsGuiUtil.EndUpdate(dgvFileList);

            // Here the selection is cleared after EndUpdate, whereas the other fill methods clear
            // it inside the update block.
            clsGuiUtil.dgv_ClearSelection(dgvFileList);
        }

        //--------------------------------
        // DataGridView Control
        //--------------------------------
        //Drag & Drop
        private void dgv_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted, whatever it carries; the DragDrop handlers check for
            // FileDrop data and ignore anything else.
            e.Effect = DragDropEffects.All;
        }

        private void dgvFileList_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // FileDrop data is an array of full paths; SetFileList does all further filtering
                // and loading.
                string[] sFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                SetFileList(sFiles);
            }
        }

        private void dgvDebugSendData_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] sFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                List<string> csPltFile = new List<string>();

                for (int i = 0; i < sFiles.Length; i++)
                {
                    // Only files whose extension equals ".dat" exactly are kept. String.Equals is
                    // case-sensitive, so the result depends on what getFileExtension returns for
                    // upper-case extensions.
                    if (clsCommonUtil.getFileExtension(sFiles[i]).Equals(".dat"))
                    {
                        csPltFile.Add(sFiles[i]);
                    }
                }

                //sort
                List<string> csSrFileList = new List<string>();
                string sErrMsg = "";
                // The kept paths are ordered by sortList. If sorting fails, the error is shown and
                // the debug grid keeps its previous contents.
                if (!clsCommonUtil.sortList(csPltFile.ToArray(), ref csSrFileList, ref sErrMsg))
                {
                    clsCommonUtil.showMsg(sErrMsg, 0);
                    return;
                }

                //displayset
                dgvDebugSendData_SetAll(csSrFileList.ToArray());

                // The label shows the number of sorted .dat files that were loaded, not the number
                // of files dropped.
                clsGuiUtil.lblFileNum_SetText(lblDebugFileNum, csSrFileList.Count);
            }
        }

        private void dgvFileList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Console.WriteLine("--> dgvFileList_CellContentClick Index: " + e.RowIndex.ToString() + " RowEnter: " + m_bRowEnter.ToString());

            // RowEnter sets m_bRowEnter after handling the same click. When the flag is set, this
            // handler skips its own toggle, so one click does not toggle twice.
            if (!m_bRowEnter)
            {
                // Clicking content in the row that is already selected toggles the plot highlight.
                // A click on another row turns it on, but m_iSelectIndex itself is not changed
                // here.
                if (m_iSelectIndex == e.RowIndex)
                {
                    m_bSelectPlotOn = !m_bSelectPlotOn;
                }
                else
                {
                    m_bSelectPlotOn = true;
                }

                if (m_cPointData.arrData.Length != 0)
                {
                    SelectIndexControl(m_iSelectIndex);
                }
            }

            //状態確定
            m_bRowEnter = false;
        }

        private void dgvFileList_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            Console.WriteLine("--> dgvFileList_RowEnter Index: " + e.RowIndex.ToString());

            if (m_arrPlotData.Count > 0)
            {
                // RowEnter also fires when the grid changes its current row in code. The handler
                // is therefore detached during redraws elsewhere, so those changes do not flip the
                // selection state.
                clsGuiUtil.BeginUpdate(dgvFileList);

                int iSelectIndex = e.RowIndex;

                m_iSelectIndex = iSelectIndex;

                // Entering the row equal to m_iSelectBefIndex toggles the highlight; any other row
                // turns it on. For example, with m_iSelectBefIndex = 3 and the plot on, entering
                // row 3 turns it off.
                if (m_iSelectIndex == m_iSelectBefIndex)
                {
                    m_bSelectPlotOn = !m_bSelectPlotOn;
                }
                else
                {
                    m_bSelectPlotOn = true;
                }

                if (m_cPointData.arrData.Length != 0)
                {
                    SelectIndexControl(m_iSelectIndex);
                }

                // Tells the CellContentClick that follows in the same click that this row change
                // has already been handled.
                m_bRowEnter = true;

                clsGuiUtil.EndUpdate(dgvFileList);
            }
        }

        //--------------------------------
        // lbl Control
        //--------------------------------
        //lblDrawCount
        private void lblDrawCount_Set(int iCount, bool bDef = false)
        {
            string sText = DEF_STR;

            if (!bDef)
            {
                double dText = m_iDrawInterval;

                // Shows how many draws are left in the interval. For example, with m_iDrawInterval
                // = 10 and iCount = 3, the label shows 7, in the number format returned by
                // getFormatToString(0).
                sText = (dText - iCount).ToString(clsCommonUtil.getFormatToString(0));
            }

            lblDrawCount.Text = sText;
            // Refresh repaints the panel at once, so the countdown is visible during a long
            // drawing loop instead of waiting for the message loop.
            splitChart.Panel2.Refresh();
        }

        //lbl Q/I
        private void lblH_Q_SetText(emOutputType emType, bool bDef = false)
        {
            string sText = DEF_STR;

            // The header keeps the default text when bDef is set or when the type is None;
            // otherwise it shows the output type name followed by a colon.
            if (!bDef && !emType.Equals(emOutputType.None))
            {
                sText = GetOutputTypeString(emType) + ":";
            }

            lblH_Q.Text = sText;
        }

        private void lblQI_SetText(double dValue, bool bQ, bool bDef = false)
        {
            string sText = DEF_STR;

            Label lbl1 = null;
            Label lbl2 = null;

            if (bQ)
            {
                lbl1 = lblQ;
                lbl2 = lblH_Q;
            }
            else
            {
                lbl1 = lblI;
                lbl2 = lblH_I;
            }

            if (!bDef)
            {
                sText = dValue.ToString(clsCommonUtil.getFormatToString(17));
            }

            lbl1.Text = sText;
            // The value label is moved to the right of its header plus NUM_CHT_MAIN_STEP. The
            // header's text must be set first, because its Width is read here.
            lbl1.Left = lbl2.Left + lbl2.Width + NUM_CHT_MAIN_STEP;

            //release
            lbl1 = null;
            lbl2 = null;
        }

        //lbl Transmittance
        private void lblTransmittance_SetVisible(bool bVisible)
        {
            lblH_Transmittance.Visible = bVisible;
            lblTransmittance.Visible = bVisible;
        }

        private void lblTransmittance_SetText(double dTransmittance, bool bDef = false)
        {
            //Transmittance
            string sTransmittance = DEF_STR;

            if (!bDef)
            {
                // The value uses format 5 from getFormatToString, and the label is moved so it
                // sits just after its header with a NUM_CHT_MAIN_STEP gap.
                sTransmittance = dTransmittance.ToString(clsCommonUtil.getFormatToString(5));
            }

            lblTransmittance.Text = sTransmittance;
            //Left
            lblTransmittance.Left = lblH_Transmittance.Left + lblH_Transmittance.Width + NUM_CHT_MAIN_STEP;
        }

        //lbl Plot
        private void lblPlotMax_SetText(int iNum)
        {
            lblPlotMax.Text = iNum.ToString();
        }

        private void lblRangeX_SetText(clsDblRange cRange, bool bDef)
        {
            string sText = DEF_STR;

            // Both ends of the range must pass checkDoubleValueEnable; if either fails, the whole
            // label falls back to DEF_STR.
            if(!bDef && clsCommonUtil.checkDoubleValueEnable(cRange.Min) && clsCommonUtil.checkDoubleValueEnable(cRange.Max))
            {
                sText = cRange.Min.ToString(clsCommonUtil.getFormatToString(5)) + " - " + cRange.Max.ToString(clsCommonUtil.getFormatToString(5));
            }

            lblRangeX.Text = sText;
        }

        //lbl range
        private void lblDisplayRange_SetText(stIntRange stRange)
        {
            string sText = "[All]";

            // Stored indices are zero-based, and a value of 0 means "not set". Both at 0 shows
            // [All]. Min 4 and Max 9 shows "[0005 - 0010]"; Min 4 and Max 0 shows "[0005 - ]".
            if(stRange.Min > 0 || stRange.Max > 0)
            {
                string sMin = "";
                string sMax = "";

                sMin = string.Format("{0:0000}", stRange.Min + 1);

                if(stRange.Max > 0)
                {
                    sMax = string.Format("{0:0000}", stRange.Max + 1);
                }

                sText = string.Format("[{0} - {1}]", sMin, sMax);
            }

            lblDisplayRange.Text = sText;
        }

        //--------------------------------
        // txt control
        //--------------------------------
        private void txtLog_SetLog(string sLog)
        {
            string dtNow = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff");

            // Every entry is made to end with CRLF, so entries stay on separate lines.
            if(sLog.IndexOf("\r\n") < 0)
            {
                sLog = sLog + "\r\n";
            }

            // The new entry is put before the existing text, so the newest entry is at the top.
            // The whole text box is rebuilt on each call.
            StringBuilder sbLog = new StringBuilder(string.Format("{0} {1}", dtNow, sLog));
            sbLog.Append(txtLog.Text);

            txtLog.Text = sbLog.ToString();
        }

        private void txtDebug_SetLog(string sLog)
        {
            string dtNow = "";

            dtNow = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff");

            if (sLog.IndexOf("\r\n") < 0)
            {
                sLog = sLog + "\r\n";
            }

            // Same newest-first timestamped format as txtLog_SetLog, but written to the debug text
            // box.
            txtDebug.Text = dtNow + " "+ sLog + txtDebug.Text;
        }

        //--------------------------------
        // btn Control
        //--------------------------------
        //Point
        private void btnSetPoint_Click(object sender, EventArgs e)
        {
            double dPoint = (double)ntbPoint.Value;

            // A point value of zero is rejected before anything is locked or redrawn.
            if (dPoint == 0)
            {
                clsCommonUtil.showMsg("Please enter a value greater than 0.", 0);
                return;
            }

            pnlAction_SetVisible(true, "Drawing ...");
            
            LockControl(true);

            // Both fields get the same entered value.
            m_dPoint = dPoint;
            m_dEntryPoint = dPoint;

            // Detaching RowEnter keeps row changes made while the point data and display are
            // rebuilt from toggling the selection through dgvFileList_RowEnter. The handler is
            // attached again after SetData.
            dgvFileList.RowEnter -= new DataGridViewCellEventHandler(dgvFileList_RowEnter);

            //PointPickData
            SetPointData();
            //表示設定
            SetData();

            dgvFileList.RowEnter += new DataGridViewCellEventHandler(dgvFileList_RowEnter);

            LockControl(false);

            pnlAction_SetVisible(false, "");

            string sLog = "";
            sLog = "SetPoint --> ";
            // The log records the point value applied and how many files it was applied to.
            sLog = sLog + "Pt=" + m_dPoint.ToString() + ", File=" + m_arrPlotData.Count.ToString() + "\r\n";
            txtLog_SetLog(sLog);
        }

        private void btn3dOutput_Click(object sender, EventArgs e)
        {
            mnOutput3dPlotDataToolStripMenuItem_Click(null, null);
        }

        private void btnOutput_Click(object sender, EventArgs e)
        {
            OutputData();
        }

        //Log表示
        private void btnLog_Click(object sender, EventArgs e)
        {
            clsGuiUtil.BeginUpdate(this);
            // m_bLogShow is flipped and form_ShowLog applies the new state; the form update is
            // suspended meanwhile to avoid flicker during the layout change.
            m_bLogShow = !m_bLogShow;
            form_ShowLog();
            clsGuiUtil.EndUpdate(this);
        }

        //Log消去
        private void btnLogClear_Click(object sender, EventArgs e)
        {
            txtLog.Text = "";
        }

        //表示range
        private void btnOpenSetting_Click(object sender, EventArgs e)
        {
            //pnlに値設定
            pnlMainSetting.Left = splitChart.Left + NUM_CHT_MAIN_STEP;
            // The settings panel is placed just inside the chart splitter, below the open button.
            pnlMainSetting.Top = splitChart.Top + btnOpenSetting.Top + btnOpenSetting.Width + 15;

            ntbPlotMax.Value = (decimal)m_iMainPlotMax;

            //ALL
            bool bAll = true;
            // Display-all is chosen only when both stored range indices are 0.
            if (m_stMainLimitRangeIndex.Min > 0 || m_stMainLimitRangeIndex.Max > 0)
            {
                bAll = false;
            }
            rdbDisplayAll.Checked = bAll;
            rdbDisplayRange.Checked = !bAll;

            int iMin = 0;
            int iMax = 0;

            // Stored zero-based indices are shown one-based, e.g. index 4 appears as 5. A stored 0
            // is shown as 0, meaning not set.
            if (m_stMainLimitRangeIndex.Min > 0)
            {
                iMin = m_stMainLimitRangeIndex.Min + 1;
            }

            if(m_stMainLimitRangeIndex.Max > 0)
            {
                iMax = m_stMainLimitRangeIndex.Max + 1;
            }

            ntbDisplayStart.Value = iMin;
            ntbDisplayLast.Value = iMax;

            //X Range
            double dMin = 0;
            double dMax = 0;

            if(clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Min))
            {
                dMin = m_cMainXRange.Min;
            }

            if(clsCommonUtil.checkDoubleValueEnable(m_cMainXRange.Max))
            {
                dMax = m_cMainXRange.Max;
            }

            // When neither end of the X range is valid and non-zero, the inputs are filled with
            // the full X range of the data instead.
            if (dMin == 0 && dMax == 0)
            {
                ntbRange_Reset();
            }
            else
            {
                ntbRangeStart.Value = (decimal)dMin;
                ntbRangeLast.Value = (decimal)dMax;
            }

            //pnl表示
            pnlMainSetting.Visible = true;
            // The open button stays disabled while the panel is shown; Close or Set enables it
            // again.
            btnOpenSetting.Enabled = false;
        }

        private void btnCloseSetting_Click(object sender, EventArgs e)
        {
            pnlMainSetting.Visible = false;
            btnOpenSetting.Enabled = true;
        }

        private void btnSetSetting_Click(object sender, EventArgs e)
        {
            //entry check
            string sErrMsg = "";

            // All entries are validated by CheckEntrySetting before any field is changed. On
            // failure, the message is shown and the panel stays open.
            if (!CheckEntrySetting(ref sErrMsg))
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                return;
            }

            //setting
            //plotMax
            m_iMainPlotMax = (int)ntbPlotMax.Value;

            //Draw Range
            double x1 = (double)ntbRangeStart.Value;
            double x2 = (double)ntbRangeLast.Value;

            int iMin = 0;
            int iMax = 0;

            // Display-all leaves both indices at 0. The range option converts one-based entries
            // back to zero-based, e.g. 5 and 10 become 4 and 9. A 0 entry stays 0, meaning not
            // set.
            if (rdbDisplayAll.Checked)
            {
                iMin = 0;
            }
            else if (rdbDisplayRange.Checked)
            {
                iMin = (int)ntbDisplayStart.Value;
                iMax = (int)ntbDisplayLast.Value;

                if (iMin > 0)
                {
                    iMin--;
                }

                if(iMax > 0)
                {
                    iMax--;
                }
            }

            //check
            if(m_arrPlotData.Count > m_iMainPlotMax)
            {
                clsCommonUtil.showMsg(string.Format("The setting for the maximum display range is {0} data. You can change the condition from [Set].", m_iMainPlotMax), 0);
            }

            m_stMainLimitRangeIndex = new stIntRange(iMin, iMax);
            // The displayed page starts at the range start index, or at 0 for display-all.
            SetShowRangeIndex(iMin);

            //dX
            x1 = (double)ntbRangeStart.Value;
            x2 = (double)ntbRangeLast.Value;

            // The X range is replaced only when the upper entry is above zero; otherwise the
            // previous m_cMainXRange is kept.
            if(x2 > 0)
            {
                m_cMainXRange = new clsDblRange(x1, x2);
            }

            //panel
            pnlMainSetting.Visible = false;
            btnOpenSetting.Enabled = true;

            //set
            dgvFileList.RowEnter -= new DataGridViewCellEventHandler(dgvFileList_RowEnter);

            pnlAction_SetVisible(true, "Setting ...");
            LockControl(true);

            clsGuiUtil.BeginUpdate(chtMain);
            clsGuiUtil.BeginUpdate(chtPointPick);

            //dgv selction clear
            clsGuiUtil.dgv_ClearSelection(dgvFileList);

            DrawMain();
            DrawPointPick();
            SetMainInfo();

            //dgv selction clear
            clsGuiUtil.dgv_ClearSelection(dgvFileList);

            clsGuiUtil.EndUpdate(chtPointPick);
            clsGuiUtil.EndUpdate(chtMain);

            dgvFileList.RowEnter += new DataGridViewCellEventHandler(dgvFileList_RowEnter);

            LockControl(false);

            pnlAction_SetVisible(false, "");
        }

        private void btnResetRange_Click(object sender, EventArgs e)
        {
            // The X range inputs go back to the full range of the loaded data.
            ntbRange_Reset();
        }
        
        //debug
        private void btnDebugSend_Click(object sender, EventArgs e)
        {
            //Command Send
            if(cmbDebugCommand.SelectedIndex >= 0)
            {
                //Trace Start
                if (cmbDebugCommand.SelectedItem.ToString().Equals("Trace Start"))
                {
                    string sProcess = "Process";
                    if(m_sProcessName.Length > 0)
                    {
                        sProcess = m_sProcessName;
                    }

                    string sMarshal = "marshal";
                    if (m_sProcessMarshal.Length > 0)
                    {
                        sMarshal = m_sProcessMarshal;
                    }
                    
                    StartServer(sProcess, sMarshal);
                    return;
                }

                // Other items are turned back into commands from their text, so the combo items
                // must match the names that GetCommandToString accepts.
                emRemoteTraceCommand emCommand = CLS_SERVER.GetCommandToString(cmbDebugCommand.SelectedItem.ToString());

                if(!emCommand.Equals(emRemoteTraceCommand.None))
                {
                    double dPointPick = 0;
                    string[] sListFile = new string[0];

                    // Only SendPltDat carries a point value and the debug file list; all other
                    // commands are sent with 0 and an empty list.
                    if (emCommand.Equals(emRemoteTraceCommand.SendPltDat))
                    {
                        dPointPick = (double)ntbDebugPoint.Value;

                        sListFile = GetDebugSendFile();
                    }

                    //Event
                    clsFileInfo.clsFileInfoEventArg fEvnt = new clsFileInfo.clsFileInfoEventArg((int)emCommand, sListFile, dPointPick);

                    // The built event goes through the same handler as a remote event, so it is
                    // logged and runs with m_bTrace set.
                    clsFileInfo_OnTrance(fEvnt);
                }   
            }
        }

        //certical
        private void btnSlope_Click(object sender, EventArgs e)
        {
            Console.WriteLine("-->btnSlope_Click");
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            Console.WriteLine("-->btnReset_Click");

            clsGuiUtil.BeginUpdate(chtMain);

            // The view returns to inclination 8 and rotation 9. The rotation assist control gets
            // the same values, so both stay in step.
            chtMain.ChartAreas[0].Area3DStyle.Inclination = 8;
            chtMain.ChartAreas[0].Area3DStyle.Rotation = 9;

            clsGuiUtil.EndUpdate(chtMain);

            uclRotAssist.SetIncRot(8, 9);

            lblSlope_SetText();
        }

        private void btnSlope_MouseDown(object sender, MouseEventArgs e)
        {
            Console.WriteLine("-->btnSlope_MouseDown");

            // Ignored while another action is running or while a slope button is already held.
            if (m_bAction)
            {
                return;
            }

            if (m_bSlopeOn)
            {
                return;
            }

            m_bSlopeOn = true;

            m_bPrcAction = true;

            // The step comes from the button's name. Up lowers the inclination by 1, Down raises
            // it by 1, Left raises the rotation by 1 and Right lowers it by 1. Any other name
            // keeps the previous steps, which MouseUp sets to 0.
            switch (((Button)sender).Name)
            {
                case "btnUp":
                    m_iStepInclination = -1;
                    m_iStepRotation = 0;
                    break;
                case "btnDown":
                    m_iStepInclination = 1;
                    m_iStepRotation = 0;
                    break;
                case "btnLeft":
                    m_iStepInclination = 0;
                    m_iStepRotation = 1;
                    break;
                case "btnRight":
                    m_iStepInclination = 0;
                    m_iStepRotation = -1;
                    break;
            }

            Console.WriteLine("m_bSlopeOn = true");
            Console.WriteLine("Step: Inc= " + m_iStepInclination.ToString() + " Rot=" + m_iStepRotation.ToString());

            Console.WriteLine("tmBtnClick Start");


            // One step is applied right away, with m_bPrcAction set while it runs.
            SetChartMainSlope(m_iStepInclination, m_iStepRotation);

            Console.WriteLine("Finish: fSetChtMainSlope");

            m_bPrcAction = false;

            // The tmBtnClick timer is started with m_iSlopeOnCount reset to 0, while the button is
            // still marked as held.
            if (m_bSlopeOn)
            {
                m_iSlopeOnCount = 0;
                tmBtnClick.Enabled = true;
                tmBtnClick.Start();
            }
        }

        private void btnSlope_MouseUp(object sender, MouseEventArgs e)
        {
            //処理終了

            Console.WriteLine("-->btnSlope_MouseUp");

            // The timer is stopped first, so no step runs after the button is released. Then the
            // held state and the steps are cleared.
            tmBtnClick.Stop();
            m_bSlopeOn = false;

            m_iStepInclination = 0;
            m_iStepRotation = 0;

            m_iSlopeOnCount = 0;

            //Rotetion
            if (ckbRotAssist.Checked)
            {
                // With the rotation assist on, the chart takes the assist control's angles, with
                // the inclination sign flipped; for example, an assist inclination of 20 becomes
                // -20 on the chart.
                chtMain.ChartAreas[0].Area3DStyle.Inclination = (-1 * uclRotAssist.Inclination);
                chtMain.ChartAreas[0].Area3DStyle.Rotation = uclRotAssist.Rotation;

                lblSlope_SetText();
            }
        }

        //--------------------------------
        // Atention Area Control
        //--------------------------------
        private void btnAtentionClose_Click(object sender, EventArgs e)
        {
            Console.WriteLine("-->btnAtentionClose_Click");

            pnlAtention_SetVisible(false, "");

            // The "don't show again" choice is read only when the attention panel is closed.
            _bNoShowAtention = ckbNoShow.Checked;
        }

        //--------------------------------
        // opbRemoteServer
        //--------------------------------
        private void clsFileInfo_OnTrance(clsFileInfo.clsFileInfoEventArg e)
        {
            // m_bTrace stays set while ReceiveCommand runs. The log-axis checkbox handlers see it
            // and return at once, so checkbox changes made by the command do not redraw on their
            // own.
            m_bTrace = true;

            //log
            string sLog = "";

            // The log line records the command name, the point value and the file count before the
            // command runs.
            string sCmd = GetCommandString(e.Command);

            sLog = "OnTrace --> ";
            sLog = sLog + "Cmd=" + sCmd + ", ";
            sLog = sLog + "Pt=" + e.Point.ToString() + ", ";
            sLog = sLog + "File=" + e.FileList.Length.ToString() + "\r\n";
            txtLog_SetLog(sLog);

            ReceiveCommand(e.Command, e.Point, e.FileList);

            m_bTrace = false;
        }

        //--------------------------------
        // Control
        //--------------------------------
        //---------------------------
        // cmb debug command
        //--------------------------
        private void cmbDebugCommand_SetItem()
        {
            clsGuiUtil.BeginUpdate(cmbDebugCommand);

            cmbDebugCommand.Items.Clear();

            // Items are enum names in text form. btnDebugSend_Click converts them back by name,
            // and "Trace Start" is added last as a separate action.
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.PathPget.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.SendPltDat.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.Reset.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.IsRunnning.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.Finished.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.Shutdown.ToString());
            cmbDebugCommand.Items.Add(emRemoteTraceCommand.ErrCatch.ToString());
            cmbDebugCommand.Items.Add("Trace Start");

            clsGuiUtil.EndUpdate(cmbDebugCommand);
        }

        //--------------------------------
        // rdb Control
        //--------------------------------
        //Display Range
        private void rdbDisplay_CheckedChanged(object sender, EventArgs e)
        {
            // The start and last inputs can be edited only while the range option is selected.
            pnlDisplayRange.Enabled = rdbDisplayRange.Checked;
        }

        //--------------------------------
        // Checkbox Control
        //--------------------------------
        private void ckbLogX_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped during a remote trace command or another action, so the command or action
            // decides when to redraw.
            if (m_bTrace)
            {
                //remoteServerに処理をまかせる
                return;
            }

            if (m_bAction)
            {
                return;
            }

            // A redraw happens only when the checkbox differs from m_bLogX, so setting it to its
            // current value does nothing.
            if (m_bLogX != ckbLogX.Checked)
            {
                m_bLogX = ckbLogX.Checked;

                //set
                pnlAction_SetVisible(true, "Setting ...");

                LockControl(true);

                DrawMain();
                DrawPointPick();
                SetMainInfo();

                LockControl(false);

                pnlAction_SetVisible(false, "");
            }
        }

        private void ckbLogY_CheckedChanged(object sender, EventArgs e)
        {
            // Same rules as the X-axis handler: no redraw during a trace or an action, and only on
            // a real change of m_bLogY.
            if (m_bTrace)
            {
                //remoteServerに処理をまかせる
                return;
            }

            if (m_bAction)
            {
                return;
            }

            if (m_bLogY != ckbLogY.Checked)
            {
                m_bLogY = ckbLogY.Checked;

                //set
                pnlAction_SetVisible(true, "Setting ...");

                LockControl(true);

                DrawMain();
                DrawPointPick();
                SetMainInfo();

                LockControl(false);

                pnlAction_SetVisible(false, "");
            }
        }

        private void ckbGraphSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // The two checkboxes form a bit mask: point pick is 1 and transmittance is 2, so both
            // give 3 and neither gives 0. The sum is cast to emGraphSwitch.
            int iBase = 0;

            if(ckbSwitchPointPick.Checked)
            {
                iBase += 1;
            }

            if (ckbSwitchTransmittance.Checked)
            {
                iBase += 2;
            }

            m_emGraphSwitch = (emGraphSwitch)iBase;

            DrawPointPick();
        }

        private void ckbRotAssist_CheckedChanged(object sender, EventArgs e)
        {
            // The assist control is also shown in debug mode, but it can be used only while its
            // checkbox is checked.
            uclRotAssist.Visible = (ckbRotAssist.Checked || m_bDebug);
            uclRotAssist.Enabled = ckbRotAssist.Checked;
        }

        //---------------------
        // ckb 
        //----------------------
        private void ckbGraphSwitch_Set(emGraphSwitch emSwitch)
        {
            // Handlers are detached so that setting the checkboxes here does not call
            // DrawPointPick; they are attached again at the end.
            ckbSwitchPointPick.CheckedChanged -= new EventHandler(ckbGraphSwitch_CheckedChanged);
            ckbSwitchTransmittance.CheckedChanged -= new EventHandler(ckbGraphSwitch_CheckedChanged);

            clsGuiUtil.BeginUpdate(pnlGraphSwitch);

            ckbSwitchPointPick.Checked = false;
            ckbSwitchTransmittance.Checked = false;

            // The checkboxes are set from the bits of m_emGraphSwitch: bit 1 checks point pick and
            // bit 2 checks transmittance.
            if ((((int)m_emGraphSwitch) & 1) > 0)
            {
                ckbSwitchPointPick.Checked = true;
            }

            if ((((int)m_emGraphSwitch) & 2) > 0)
            {
                ckbSwitchTransmittance.Checked = true;
            }

            clsGuiUtil.EndUpdate(pnlGraphSwitch);

            ckbSwitchPointPick.CheckedChanged += new EventHandler(ckbGraphSwitch_CheckedChanged);
            ckbSwitchTransmittance.CheckedChanged += new EventHandler(ckbGraphSwitch_CheckedChanged);
        }

        //--------------------------------
        // lblEvnt Control
        //--------------------------------
        //Prev/Next
        private void lblMainPrevNext_MouseEnter(object sender, EventArgs e)
        {
            ((Label)sender).ForeColor = COLOR_HOVER_STRING;
        }

        /// <summary>
        /// Hover colouring is shared by the Prev and Next labels through the sender.
        /// </summary>
        private void lblMainPrevNext_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).ForeColor = COLOR_DEF_STRING;
        }

        private void lblMainPrevNext_Click(object sender, EventArgs e)
        {
            int iPrevNext = m_iShowMainChIndex;

            int iCopy = 0;

            // The upper limit is the last file index, or the range end index when one is set.
            int iMax = m_arrPlotData.Count - 1;

            if(m_stMainLimitRangeIndex.Max > 0)
            {
                iMax = m_stMainLimitRangeIndex.Max;
            }

            SetStatuslbl("Plot draw ...");

            switch (((Label)sender).Name)
            {
                case "lblMainPrev":
                    iCopy = -m_iMainPlotMax;
                    break;
                case "lblMainNext":
                    iCopy = m_iMainPlotMax;
                    break;
            }

            // Moves the page by m_iMainPlotMax and clamps it. For example, with 25 files, a page
            // size of 10 and a current start of 20, Next gives 30, clamped to 24. From 5, Prev
            // gives -5, which becomes the range start or 0.
            iPrevNext += iCopy;

            if(iPrevNext >= iMax)
            {
                iPrevNext = iMax;
            }

            if(iPrevNext < 0)
            {
                if(m_stMainLimitRangeIndex.Min > 0)
                {
                    iPrevNext = m_stMainLimitRangeIndex.Min;
                }
                else
                {
                    iPrevNext = 0;
                }
            }

            // The new start index is stored, then both charts and the info are redrawn.
            SetShowRangeIndex(iPrevNext);

            //draw
            pnlAction_SetVisible(true, "Loading ...");

            DrawMain();
            DrawPointPick();
            SetMainInfo();

            pnlAction_SetVisible(false, "");

            SetStatuslbl("");
        }

        //------------------------
        // ntb Control
        //-----------------------
        private void ntbRange_Reset()
        {
            //max
            double dMin = 0;
            double dMax = 0;

            // GetAllRangeX returns the data's full X range through its ref parameters, and both
            // inputs are set to it.
            GetAllRangeX(ref dMin, ref dMax);

            ntbRangeStart.Value = (decimal)dMin;
            ntbRangeLast.Value = (decimal)dMax;
        }

        //--------------------------------
        // Rot/Inc lblEvnt Control
        //--------------------------------
        private void lblSlope_SetText()
        {
            clsGuiUtil.BeginUpdate(pnlSlope);

            // The labels show the chart's current angles, so they must be refreshed after any
            // change to the angles.
            lblInclination.Text = "Inc: " + chtMain.ChartAreas[0].Area3DStyle.Inclination.ToString();
            lblRotation.Text = "Rot: " + chtMain.ChartAreas[0].Area3DStyle.Rotation.ToString();

            clsGuiUtil.EndUpdate(pnlSlope);
        }

        //-------------------------------
        // lblTotal Point
        //------------------------------
        private void lblTotalPoint_SetText(int iPoint = 0)
        {
            // The format groups thousands, e.g. 1234567 becomes "1,234,567", and it always shows
            // at least one digit, so 0 becomes "0".
            string sPoint = "Total: " + iPoint.ToString("#,###,###,##0");

            lblTotalPoint.Text = sPoint;
        }

        #endregion
    }
}
