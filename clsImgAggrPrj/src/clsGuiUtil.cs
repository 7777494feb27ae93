using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Shared WinForms helpers: redraw control, entry colours, drag and drop into text boxes,
    /// file and folder choosers, DataGridView and label helpers. Setters run on the control's
    /// thread when called from a worker.
    /// </summary>
    public static class clsGuiUtil
    {
        /// <summary>
        /// ラベル等の初期表示
        /// </summary>
        private const string DEF_STR = "---";

        /// <summary>
        /// 入力中のコントロールの背景色
        /// </summary>
        private static readonly Color COLOR_ENTER = Color.LemonChiffon;

        /// <summary>
        /// Runs act on the thread of ctrl.
        /// </summary>
        private static void invoke(Control ctrl, MethodInvoker act)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(act);
            }
            else
            {
                act();
            }
        }

        /// <summary>
        /// Holds the layout (and the item redraw of lists) until EndUpdate.
        /// </summary>
        public static void BeginUpdate(Control ctrl)
        {
            invoke(ctrl, () =>
            {
                ctrl.SuspendLayout();
                if (ctrl is ListBox) ((ListBox)ctrl).BeginUpdate();
                if (ctrl is ComboBox) ((ComboBox)ctrl).BeginUpdate();
                if (ctrl is ListView) ((ListView)ctrl).BeginUpdate();
            });
        }

        public static void EndUpdate(Control ctrl)
        {
            invoke(ctrl, () =>
            {
                if (ctrl is ListBox) ((ListBox)ctrl).EndUpdate();
                if (ctrl is ComboBox) ((ComboBox)ctrl).EndUpdate();
                if (ctrl is ListView) ((ListView)ctrl).EndUpdate();
                ctrl.ResumeLayout();
                ctrl.Invalidate();
            });
        }

        /// <summary>
        /// The open form of this program with the given window handle, or null.
        /// </summary>
        public static Form getForm(IntPtr hWnd)
        {
            foreach (Form f in Application.OpenForms)
            {
                if (hWnd.Equals(f.Handle))
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Brings the open form with the given handle to the front, restoring it if minimized.
        /// </summary>
        public static void activeForm(IntPtr hWnd)
        {
            Form tgtForm = getForm(hWnd);
            if (tgtForm != null)
            {
                if (tgtForm.WindowState == FormWindowState.Minimized)
                {
                    tgtForm.WindowState = FormWindowState.Normal;
                }
                tgtForm.Activate();
                // TopMost on and straight off raises the window without pinning it.
                tgtForm.TopMost = true;
                tgtForm.TopMost = false;
            }
        }

        /// <summary>
        /// Moves the control with the given handle with the mouse while the left button stays
        /// down; called from its MouseDown.
        /// </summary>
        public static void movePanel(IntPtr hWnd)
        {
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null)
            {
                return;
            }
            Point ptMouse = Control.MousePosition;
            Point ptStart = ctrl.Location;
            MouseEventHandler evMove = null;
            evMove = (s, e) =>
            {
                if (Control.MouseButtons != MouseButtons.Left)
                {
                    ctrl.MouseMove -= evMove;
                    return;
                }
                ctrl.Location = new Point(ptStart.X + Control.MousePosition.X - ptMouse.X, ptStart.Y + Control.MousePosition.Y - ptMouse.Y);
            };
            ctrl.MouseMove += evMove;
        }

        /// <summary>
        /// Marks the stop of a BackgroundWorker: false (and e.Cancel set) once a cancel is
        /// pending, true while the work may go on.
        /// </summary>
        public static bool checkRunProcCancel(BackgroundWorker bw, DoWorkEventArgs e)
        {
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Facility and both column (I0, I1) choices must be made; the missing ones are listed in
        /// retErr.
        /// </summary>
        public static bool checkFacilityColEntry(ComboBox cmbFacility, ComboBox cmbColI0, ComboBox cmbColI1, ref string retErr)
        {
            retErr = "";
            if (cmbFacility.SelectedIndex < 0)
            {
                retErr += "- Please select the [Facility].\r\n";
            }
            if (cmbColI0.SelectedIndex < 0)
            {
                retErr += "- Please select the [I0 column].\r\n";
            }
            if (cmbColI1.SelectedIndex < 0)
            {
                retErr += "- Please select the [I1 column].\r\n";
            }
            return retErr.Length == 0;
        }

        #region 入力コントロールのイベント
        public static void control_Enter(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = COLOR_ENTER;
        }

        public static void control_Leave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = SystemColors.Window;
        }

        /// <summary>
        /// An emptied NumericUpDown shows its Value again.
        /// </summary>
        public static void ntb_Leave(object sender, EventArgs e)
        {
            NumericUpDown ntb = sender as NumericUpDown;
            if (ntb != null && ntb.Text.Trim().Length == 0)
            {
                ntb.Text = ntb.Value.ToString();
            }
            control_Leave(sender, e);
        }

        /// <summary>
        /// Files dropped from outside are accepted.
        /// </summary>
        public static void control_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public static void dgv_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The target control is enabled while the radio button is checked.
        /// </summary>
        public static void rdb_CheckedChanged(RadioButton rdb, Control ctrlTarget)
        {
            if (ctrlTarget != null)
            {
                ctrlTarget.Enabled = rdb.Checked;
            }
        }

        /// <summary>
        /// One dropped file with the extension sExt (any file if sExt is empty) is put in the box.
        /// </summary>
        public static void txtFile_DragDrop(TextBox txt, string[] arrFile, string sExt)
        {
            if (arrFile.Length == 1 && (sExt.Length == 0 || clsCommonUtil.checkFileExtension(arrFile[0], sExt)))
            {
                invoke(txt, () => txt.Text = arrFile[0].Trim());
            }
            invoke(txt, () => txt.Focus());
        }

        /// <summary>
        /// One dropped existing path is put in the box, ending with the separator.
        /// </summary>
        public static void txtDir_DragDrop(TextBox txt, string[] arrDir)
        {
            string sMsg = "";
            if (arrDir.Length == 1 && clsCommonUtil.checkEntryPath(arrDir[0], ref sMsg))
            {
                string sPath = clsCommonUtil.chkPathEnd(arrDir[0].Trim());
                invoke(txt, () => txt.Text = sPath);
            }
        }
        #endregion

        #region ファイル・フォルダ選択
        /// <summary>
        /// "tif file(*.tif)|*.tif|..." for the extensions (given with or without their dot).
        /// </summary>
        public static string getFileFilter(string[] arrExt)
        {
            List<string> arrFilter = new List<string>();
            foreach (string sExt in arrExt)
            {
                string sName = sExt.TrimStart('.');
                arrFilter.Add(sName + " file(*." + sName + ")|*." + sName);
            }
            return string.Join("|", arrFilter);
        }

        private static bool selectFile(string sFilter, string sInitDir, bool bMulti, ref string[] retFiles, ref string retErr)
        {
            retErr = "";
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = sFilter;
                    dlg.InitialDirectory = sInitDir;
                    dlg.Multiselect = bMulti;
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    retFiles = dlg.FileNames;
                    return true;
                }
            }
            catch (Exception ex)
            {
                retErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Open dialog for one file: true and its full path when chosen, false when cancelled
        /// (retErr empty) or failed (retErr holds the reason).
        /// </summary>
        public static bool selectFileOne(string sFilter, string sInitDir, ref string retFile, ref string retErr)
        {
            string[] arrFile = null;
            bool bRet = selectFile(sFilter, sInitDir, false, ref arrFile, ref retErr);
            if (bRet)
            {
                retFile = arrFile[0];
            }
            return bRet;
        }

        public static bool selectFileMulti(string sFilter, string sInitDir, ref string[] retFiles, ref string retErr)
        {
            return selectFile(sFilter, sInitDir, true, ref retFiles, ref retErr);
        }

        /// <summary>
        /// Folder dialog; retPath is the chosen folder, or sInitPath when cancelled.
        /// </summary>
        public static void selectFolder(string sInitPath, ref string retPath)
        {
            retPath = sInitPath;
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = sInitPath;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retPath = dlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Save dialog; the chosen path, or "" when cancelled.
        /// </summary>
        public static string getSaveFile(string sFilter, string sDefExt, string sTitle, string sInitDir = "", string sFile = "")
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = sFilter;
                dlg.DefaultExt = sDefExt;
                dlg.Title = sTitle;
                dlg.InitialDirectory = sInitDir;
                dlg.FileName = sFile;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : "";
            }
        }

        /// <summary>
        /// The first column of each line of the clipboard text (as copied from a sheet column).
        /// </summary>
        public static string[] getClipboardTextSingle()
        {
            string sText = Clipboard.ContainsText() ? Clipboard.GetText().TrimEnd('\r', '\n') : "";
            if (sText.Length == 0)
            {
                return new string[0];
            }
            string[] arrLine = sText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < arrLine.Length; i++)
            {
                arrLine[i] = arrLine[i].Split('\t')[0];
            }
            return arrLine;
        }
        #endregion

        #region DataGridView
        public static void dgv_Clear(DataGridView dgv)
        {
            invoke(dgv, () => dgv.Rows.Clear());
        }

        public static void dgv_ClearSelection(DataGridView dgv)
        {
            invoke(dgv, () => dgv.ClearSelection());
        }

        /// <summary>
        /// Counter file numbers for a combo box: "01" to "NN", one per counter file.
        /// </summary>
        public static string[] getCounterCmbItemArr(string[] arrCounterFile)
        {
            string[] arrItem = new string[arrCounterFile.Length];
            for (int i = 0; i < arrItem.Length; i++)
            {
                arrItem[i] = clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 2);
            }
            return arrItem;
        }

        /// <summary>
        /// Makes column iCol a combo box column of arrItem (bound to sProperty, iWidth wide, cells
        /// of cBack). Values that are no longer items become empty.
        /// </summary>
        public static void dgv_setCmbItem(DataGridView dgv, string[] arrItem, int iCol, string sProperty, int iWidth, Color cBack)
        {
            DataGridViewColumn colOld = dgv.Columns[iCol];
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            col.Name = colOld.Name;
            col.HeaderText = colOld.HeaderText;
            col.Width = iWidth;
            col.DataPropertyName = sProperty;
            col.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            col.DisplayStyleForCurrentCellOnly = true;
            col.DefaultCellStyle.BackColor = cBack;
            col.Items.AddRange(arrItem);

            object[] arrValue = new object[dgv.Rows.Count];
            for (int i = 0; i < arrValue.Length; i++)
            {
                arrValue[i] = dgv[iCol, i].Value;
            }
            dgv.Columns.RemoveAt(iCol);
            dgv.Columns.Insert(iCol, col);
            for (int i = 0; i < arrValue.Length; i++)
            {
                dgv[iCol, i].Value = Array.IndexOf(arrItem, Convert.ToString(arrValue[i])) >= 0 ? arrValue[i] : "";
            }
        }

        public static void dgv_setBackColorToEnabled(DataGridViewCell cell, bool bEnable, Color cEnable, Color cDisable)
        {
            cell.Style.BackColor = bEnable ? cEnable : cDisable;
        }

        /// <summary>
        /// cValue for a cell that holds a value, cEmpty for an empty one.
        /// </summary>
        public static void dgv_setBackColorToValue(DataGridViewCell cell, Color cValue, Color cEmpty)
        {
            cell.Style.BackColor = (cell.Value != null && cell.Value.ToString().Length > 0) ? cValue : cEmpty;
        }
        #endregion

        #region Label, ListBox
        public static void lbl_SetTextStr(Label lbl, string sText)
        {
            invoke(lbl, () => lbl.Text = sText);
        }

        public static void lbl_SetTextInt(Label lbl, int iValue)
        {
            lbl_SetTextStr(lbl, iValue.ToString());
        }

        /// <summary>
        /// With bDef the placeholder "---" is shown in place of the number.
        /// </summary>
        public static void lbl_SetTextDouble(Label lbl, double dValue, string sFormat, bool bDef = false)
        {
            lbl_SetTextStr(lbl, bDef ? DEF_STR : dValue.ToString(sFormat));
        }

        /// <summary>
        /// Shows the file count ("3 files"), or "---" with bDef.
        /// </summary>
        public static void lblFileNum_SetText(Label lbl, int iFileNum, bool bDef = false)
        {
            lbl_SetTextStr(lbl, bDef ? DEF_STR : clsCommonUtil.getFileNumStr(iFileNum));
        }

        /// <summary>
        /// Shows the file count with the label's right edge at iRight.
        /// </summary>
        public static void lblFileNum_SetText(Label lbl, int iRight, int iFileNum, bool bDef)
        {
            lblFileNum_SetText(lbl, iFileNum, bDef);
            invoke(lbl, () => lbl.Left = iRight - lbl.Width);
        }

        /// <summary>
        /// Shows the file count right-aligned with the list control.
        /// </summary>
        public static void lblFileNum_SetText(Label lbl, Control ctrlList, int iFileNum, bool bDef = false)
        {
            lblFileNum_SetText(lbl, ctrlList.Left + ctrlList.Width, iFileNum, bDef);
        }

        /// <summary>
        /// Shows the mode of the conversion factor beside its box; the MANUAL mode hides it.
        /// </summary>
        public static void lblConversionFactorFlg_setText(Label lbl, Enum emMode)
        {
            invoke(lbl, () =>
            {
                lbl.Text = emMode.ToString();
                lbl.Visible = !emMode.ToString().Equals("MANUAL");
            });
        }

        /// <summary>
        /// Lists the files, as full paths with bPath or else by file name.
        /// </summary>
        public static void lstFile_SetItem(ListBox lst, string[] arrFile, bool bPath)
        {
            if (arrFile == null)
            {
                return;
            }
            invoke(lst, () =>
            {
                lst.Items.Clear();
                foreach (string sFile in arrFile)
                {
                    lst.Items.Add(bPath ? sFile : clsCommonUtil.getFileName(sFile));
                }
            });
        }
        #endregion
    }
}
