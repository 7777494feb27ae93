/*
 * Implements a modal file-picking dialog: the left list shows the files of one folder, filtered by
 * the given extensions and by a typed prefix, and the user moves names into the right-hand entry
 * list. The constructor lays out the form for the startup mode, revealing at most one of two
 * header panels, and loads the folder listing; a caller then seeds the entry list and header
 * fields through one of the fSetInit methods. Pressing Entry validates the header and list, writes
 * results into the public ARR_LIST_ENTRY and ARR_ENTRY_INFO fields and closes with OK. Entries are
 * held as bare names and joined to FILE_PATH only at Entry time, so changing folder clears them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class fmFileList : Form
    {
        #region<const>
        /// <summary>
        /// Placeholder shown in the index labels until fLoadAverage or fLoadDatAverage replaces it
        /// with the caller's id.
        /// </summary>
        const string DEF_STR = "---";
        #endregion

        #region<WIN API>
        /// <summary>
        /// Managed layout of the Win32 list-view item structure; field order and types must match
        /// the native layout because it is passed by reference to SendMessage. SelectAllItems fills
        /// only mask, state and stateMask.
        /// </summary>
        private struct LVITEM
        {
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        }

        const uint LVM_FIRST = 0x1000;      // ListViews LVM_FIRST
        /// <summary>
        /// With LVIF_STATE in mask, LVM_SETITEMSTATE changes only the bits named in stateMask, so
        /// setting both state and stateMask to LVIS_SELECTED selects an item without touching its
        /// other state bits.
        /// </summary>
        const uint LVM_SETITEMSTATE = LVM_FIRST + 43;
        const uint LVIF_STATE = 0x8;
        const uint LVIS_SELECTED = 0x0002;

        /// <summary>
        /// Overload taking the struct by ref, so lParam is marshalled as a pointer to the LVITEM.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(
            IntPtr hWnd, uint uMsg,
            IntPtr wParam, ref LVITEM lParam);
        #endregion

        #region<Global Variable>
        /// <summary>
        /// Shows the extension filter label when true.
        /// </summary>
        private bool DEBUG;
        /// <summary>
        /// When false, the path box and Browse button are disabled, fixing the folder to the one
        /// passed in.
        /// </summary>
        private bool m_bPathChange;
        /// <summary>
        /// Folder whose files are listed; btnEntry_Click joins entry names to it, so it must be the
        /// folder those names came from.
        /// </summary>
        private string FILE_PATH = "";
        private string[] FILE_EXTENSION;
        private emDatType STARTUP_MODE;

        private clsLog CLS_LOG;
        private clsCommon CLS_COMMON = new clsCommon();
        /// <summary>
        /// Entries already saved by the caller; fChkEntry checks names against it, so
        /// fSetInitAverage or fSetInitDatAverage must set it before Entry in those modes.
        /// </summary>
        private List<stFileListInfo> ARR_LIST_EXISTING;

        /// <summary>
        /// Path text captured when the path box is entered or Browse is clicked; fSetPathDiffPrc
        /// skips reloading when the new path equals it.
        /// </summary>
        private string m_sBefPath = "";
        
        /// <summary>
        /// Bare file names from the current folder; fSetFileList filters these into lstvAllFile.
        /// </summary>
        private List<string> ARR_LIST_ALL = new List<string>();
        /// <summary>
        /// In: full paths from the caller, displayed by file name only. Out: after Entry, full
        /// paths as returned by sortList.
        /// </summary>
        public List<string> ARR_LIST_ENTRY = new List<string>();
        /// <summary>
        /// Average layout is index, mode bits as text, range name; DatAverage layout is id, name.
        /// After Entry it is empty in the other modes.
        /// </summary>
        public List<string> ARR_ENTRY_INFO;
        /// <summary>
        /// Shared by both lists: set on mouse down so moving the pointer selects each item it
        /// passes over, giving drag selection; cleared on mouse up.
        /// </summary>
        private bool IS_MOUSE_DOWN;
        #endregion

        #region<Main Plocedure>
        /// <summary>
        /// Layout and the folder listing run here, before any fSetInit call, so the entry list
        /// starts empty with a count of zero.
        /// </summary>
        public fmFileList(clsLog cLog,
                          emDatType startup, string path, string[] arr_extension,
                          bool debug, bool pathchange)
        {
            InitializeComponent();

            CLS_LOG = cLog;
            STARTUP_MODE = startup;
            FILE_PATH = CLS_COMMON.chkPathEnd(path);
            FILE_EXTENSION = arr_extension;
            DEBUG = debug;
            m_bPathChange = pathchange;

            fInit();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Drops the helper objects and forces a collection once the form has closed.
        /// </summary>
        private void fmFileList_FormClosed(object sender, FormClosedEventArgs e)
        {
            CLS_LOG = null;
            CLS_COMMON = null;
            GC.Collect();
        }
        #endregion

        #region<Private Function>
        /// <summary>
        /// Arranges the form for STARTUP_MODE. Both header panels are parked at the top-left,
        /// hidden and disabled, and the chosen one is revealed with pnlMain pushed below it.
        /// Buttons and form size follow pnlMain: in Average mode Top is 51, so buttons sit at 51 +
        /// 346 = 397 and Height becomes 397 + 23 + 45 = 465. Abs mode keeps the designer Top of 0.
        /// </summary>
        private void fInit()
        {
            fSetCtrl_ZOrder();
            fSetCtrl_TabIndex();

            pnlAve.Left = 0; pnlAve.Top = 0;
            pnlAve.Visible = false; pnlAve.Enabled = false;
            pnlDatAve.Left = 0; pnlDatAve.Top = 0;
            pnlDatAve.Visible = false; pnlDatAve.Enabled = false;
            pnlMain.Left = 0;
            pnlMain.Visible = true; pnlMain.Enabled = true;

            fSetCtrl_AddFileNum(0);

            txtPath.Text = FILE_PATH;
            txtFind.Text = "";

            ttpBtn.InitialDelay = 1000;
            ttpBtn.ReshowDelay = 1000;
            ttpBtn.AutoPopDelay = 10000;
            ttpBtn.ShowAlways = true;
            ttpBtn.SetToolTip(btnBrowse, "Browse");
            ttpBtn.SetToolTip(btnAddEntry, "Add");
            ttpBtn.SetToolTip(btnSubEntry, "Exclude");

            lblExtention.Visible = DEBUG;
          
            txtPath.Enabled = m_bPathChange;
            btnBrowse.Enabled = m_bPathChange;
            
            // For two extensions this gives e.g. "Filter: .bmp, .tif"; the separator goes before
            // every item except the first.
            string str = "Filter: ";
            for (int i = 0; i < FILE_EXTENSION.Length; i++)
            {
                if (i > 0)
                    str = str + ", ";
                str += FILE_EXTENSION[i];
            }
            lblExtention.Text = str;

            switch (STARTUP_MODE)
            {
                case emDatType.Average:
                    pnlMain.Top = 51;
                    pnlAve.Visible = true; pnlAve.Enabled = true;
                    fInitAverage();
                    break;
                case emDatType.DatAverage:
                    pnlMain.Top = 31;
                    pnlDatAve.Visible = true;pnlDatAve.Enabled = true;
                    fInitDatAverage();
                    break;
                case emDatType.Sample:
                case emDatType.Analysis:
                    pnlMain.Top = 2;
                    fInitOther();
                    break;
                case emDatType.Abs:
                    break;
            }

            int btn_Tp = pnlMain.Top + pnlMain.Height;
            btnCancel.Top = btn_Tp; btnEntry.Top = btn_Tp; btnDelete.Top = btn_Tp;
            Width = pnlMain.Width + 15;
            Height = (btnCancel.Top + btnCancel.Height) + 45;

            // Reapplies list geometry and adds the single column each list needs to show text in
            // Details view, as the designer defines none.
            lstvAllFile.Top = 75; lstvAllFile.Left = 7; lstvAllFile.Height = 245; lstvAllFile.Width = 225;
            lstvEntryFile.Top = 31; lstvEntryFile.Left = 7; lstvEntryFile.Height = 289; lstvEntryFile.Width = 225;
            lstvAllFile.Columns.Add("File", 200, HorizontalAlignment.Left);
            lstvEntryFile.Columns.Add("File", 200, HorizontalAlignment.Left);
            lstvAllFile.Items.Clear(); lstvEntryFile.Items.Clear();
            // FILE_PATH was normalised in the constructor; with the empty default prefix every
            // listed file is shown.
            fLoadFileList(FILE_PATH);
            fSetFileList();
        }
        /// <summary>
        /// Later BringToFront calls win, so pnlMain ends on top of both header panels where they
        /// overlap.
        /// </summary>
        private void fSetCtrl_ZOrder()
        {
            pnlAve.BringToFront();
            pnlDatAve.BringToFront();
            pnlMain.BringToFront();
        }
        /// <summary>
        /// The counter restarts at 0 for each container because TabIndex orders only controls
        /// sharing a parent. Inside pnlMain the order is file list, &gt;&gt;, &lt;&lt;, entry list;
        /// inside the file list group it is path, browse, reload, prefix, list.
        /// </summary>
        private void fSetCtrl_TabIndex()
        {
            int i;

            i = 0;
            pnlAve.TabIndex = i++;
                pnlDatAve.TabIndex = i++;
                pnlMain.TabIndex = i++;
                    btnDelete.TabIndex = i++; btnEntry.TabIndex = i++; btnCancel.TabIndex = i++;

            //Average
            i = 0;
            ckbPrcIndiv.TabIndex = i++;
                ckbPrcAverage.TabIndex = i++;
                txtRangeName.TabIndex = i++;
            //DatAverage
            i = 0;
            txtSubAveName.TabIndex = i++;

            //メイン画面
            i = 0;
            //FileList
            grpAll.TabIndex = i++;
                btnAddEntry.TabIndex = i++; btnSubEntry.TabIndex = i++;
                grpEntry.TabIndex = i++;
            //All file list
            i = 0;
            txtPath.TabIndex = i++;
                btnBrowse.TabIndex = i++;
                btnReload.TabIndex = i++; txtFind.TabIndex = i++;
                lstvAllFile.TabIndex = i++;
            //Entry file list
            i = 0;
            lstvEntryFile.TabIndex = i++;
        }

        private void fInitAverage()
        {
            lblAveIdx.Text = DEF_STR;
            txtRangeName.Text = "";
            ckbPrcIndiv.Checked = false;
            ckbPrcAverage.Checked = false;
            // The range name is editable only while Average is ticked;
            // ckbPrcAverage_CheckedChanged keeps the two in step.
            txtRangeName.Enabled = false;
        }
        private void fInitDatAverage()
        {
            lblSubAveId.Text = DEF_STR;
            txtSubAveName.Text = "";
        }
        private void fInitOther()
        {
            // Delete stays hidden and disabled in Sample and Analysis modes.
            btnDelete.Visible = false;
            btnDelete.Enabled = false;
        }

        /// <summary>
        /// Copies the caller's lists into new List objects, then fills the Average header and entry
        /// list. arrInfo needs at least three items in the layout ARR_ENTRY_INFO describes.
        /// </summary>
        public void fSetInitAverage(List<string> arrInfo, List<string> arrFile, List<stFileListInfo> arrExisting)
        {
            ARR_LIST_ENTRY = new List<string>(arrFile);
            ARR_LIST_EXISTING = new List<stFileListInfo>(arrExisting);
            ARR_ENTRY_INFO = new List<string>(arrInfo);

            fLoadAverage();
        }
        public void fSetInitDatAverage(List<string> arrInfo, List<string> arrFile, List<stFileListInfo> arrExisting)
        {
            ARR_LIST_ENTRY = new List<string>(arrFile);
            ARR_LIST_EXISTING = new List<stFileListInfo>(arrExisting);
            ARR_ENTRY_INFO = new List<string>(arrInfo);

            fLoadDatAverage();
        }
        /// <summary>
        /// Sample and Analysis modes carry no header info, so only the entry list is seeded.
        /// </summary>
        public void fSetInitOther(List<string> arrFile)
        {
            ARR_LIST_ENTRY = new List<string>(arrFile);

            fLoadOther();
        }

        /// <summary>
        /// Mode is a bit set: bit 1 ticks Individual and bit 2 ticks Average, so "3" ticks both.
        /// Text that fails to parse leaves mode 0 and both boxes clear.
        /// </summary>
        private void fLoadAverage()
        {
            lblAveIdx.Text = ARR_ENTRY_INFO[0];
            int mode = 0;
            int.TryParse(ARR_ENTRY_INFO[1], out mode);
            ckbPrcIndiv.Checked = false;
            ckbPrcAverage.Checked = false;
            if((mode & 0x01) > 0)
                ckbPrcIndiv.Checked = true;
            if((mode & 0x02) > 0)
                ckbPrcAverage.Checked = true;
            txtRangeName.Text = ARR_ENTRY_INFO[2];
            fLoadEntryList();
        }
        private void fLoadDatAverage()
        {
            lblSubAveId.Text = ARR_ENTRY_INFO[0];
            txtSubAveName.Text = ARR_ENTRY_INFO[1];
            fLoadEntryList();
        }
        private void fLoadOther()
        {
            fLoadEntryList();
        }

        /// <summary>
        /// Shows each stored full path by file name only, which is why btnEntry_Click rebuilds full
        /// paths from FILE_PATH.
        /// </summary>
        private void fLoadEntryList()
        {
            int i;

            lstvEntryFile.Items.Clear();
            for (i = 0; i < ARR_LIST_ENTRY.Count; i++)
            {
                lstvEntryFile.Items.Add(CLS_COMMON.getFileName(ARR_LIST_ENTRY[i]));
            }
            fSetCtrl_AddFileNum(ARR_LIST_ENTRY.Count);
        }

        /// <summary>
        /// An empty path leaves both the list and FILE_PATH unchanged. Otherwise a failed listing
        /// shows the helper's error message, and FILE_PATH becomes path in either case.
        /// </summary>
        private void fLoadFileList(string path)
        {
            if (path.Length > 0)
            {
                ARR_LIST_ALL.Clear();
                if (!CLS_COMMON.getFileList(path, FILE_EXTENSION, ref ARR_LIST_ALL))
                {
                    CLS_COMMON.showMsg(CLS_COMMON.getErrMsg());
                }
                FILE_PATH = path;
            }
        }
        /// <summary>
        /// Rebuilds lstvAllFile from ARR_LIST_ALL, keeping names that begin with find under a
        /// case-sensitive StartsWith; the empty default keeps every name. Selection is cleared at
        /// the end so nothing stays selected in the new list.
        /// </summary>
        private void fSetFileList(string find = "")
        {
            int i;
            List<string> ARR_LIST_FIND = new List<string>();
            ARR_LIST_FIND.Clear();

            lstvAllFile.Items.Clear();

            if (ARR_LIST_ALL != null)
            {
                for(i = 0;i < ARR_LIST_ALL.Count; i++)
                {
                    if (ARR_LIST_ALL[i].StartsWith(find))
                        ARR_LIST_FIND.Add(ARR_LIST_ALL[i]);
                }
            }

            if (ARR_LIST_FIND.Count > 0)
            {
                for (i = 0; i < ARR_LIST_FIND.Count; i++)
                {
                    lstvAllFile.Items.Add(ARR_LIST_FIND[i]);
                }
            }
            lstvAllFile.SelectedIndices.Clear();
            
        }
        /// <summary>
        /// Sends one message instead of touching each item: an item index of -1 in wParam applies
        /// the state to every item in the list.
        /// </summary>
        public void SelectAllItems(ListView lv)
        {
            LVITEM lvi = new LVITEM();
            lvi.mask = LVIF_STATE;
            lvi.state = LVIS_SELECTED;
            lvi.stateMask = LVIS_SELECTED;
            SendMessage(lv.Handle, LVM_SETITEMSTATE, new IntPtr(-1), ref lvi);
        }

        /// <summary>
        /// Right-aligns the count label with the entry list's right edge; with the list at Left 7
        /// and Width 225 the label ends at x = 232.
        /// </summary>
        private void fSetCtrl_AddFileNum(int fileNum)
        {
            lblEntryFileNum.Text = CLS_COMMON.getFileNumStr(fileNum);
            lblEntryFileNum.Left = (lstvEntryFile.Left + lstvEntryFile.Width) - lblEntryFileNum.Width;
        }

        /// <summary>
        /// Gathers every failure message into retErr rather than stopping at the first. A name is
        /// required only in DatAverage mode, or in Average mode with Average ticked. The duplicate
        /// test skips the entry with the same id, so saving entry 3 under its own name passes,
        /// while another entry 5 already holding that name fails.
        /// </summary>
        private bool fChkEntry(int id, ref string retErr)
        {
            retErr = "";
            bool ret = true;
            string strPath = "";

            switch (STARTUP_MODE)
            {
                case emDatType.Average:
                    strPath = txtRangeName.Text.Trim();
                    break;
                case emDatType.DatAverage:
                    strPath = txtSubAveName.Text.Trim();
                    break;
                case emDatType.Sample:
                default:
                    break;
            }

            if (STARTUP_MODE == emDatType.DatAverage ||
                (STARTUP_MODE == emDatType.Average && ckbPrcAverage.Checked))
            {
                string name = "Range";
                if (STARTUP_MODE == emDatType.DatAverage)
                    name = "Average";
                if (strPath.Length == 0)
                {
                    retErr += ("- Please enter the [" + name + " ].\r\n");
                    ret = false;
                }
                else if (!CLS_COMMON.chkSaveFile(strPath))
                {
                    retErr = "- " + CLS_COMMON.getErrMsg() + "\r\n";
                    ret = false;
                }
                else
                {
                    for (int i = 0; i < ARR_LIST_EXISTING.Count; i++)
                    {
                        if (id != ARR_LIST_EXISTING[i].Id &&
                            strPath.Equals(ARR_LIST_EXISTING[i].File))
                        {
                            retErr += ("- The same name already exists.\r\n");
                            ret = false;
                            break;
                        }
                    }
                }
            }

            // Every mode, including Sample and Analysis, needs at least one entry file.
            if (lstvEntryFile.Items.Count == 0)
            {
                retErr += ("- Please set the [Average file list].\r\n");
                ret = false;
            }

            return ret;
            
        }
        /// <summary>
        /// Called only by Reload; empty text and a folder that chkDirExists rejects each give their
        /// own message.
        /// </summary>
        private bool fChkPathEntry(string path,ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            if (path.Length == 0)
            {
                bRet = false;
                retErr += ("Please enter the path.\r\n");
            }
            else if (!CLS_COMMON.chkDirExists(path))
            {
                bRet = false;
                retErr += ("Input path is invalid.\r\n");
            }

            return bRet;
        }

        /// <summary>
        /// Reloads only when the path differs after both sides are normalised, so leaving the box
        /// unchanged keeps the entry list. On a change the entry list is emptied, since its names
        /// belong to the old folder, and the file list is refiltered with the current prefix.
        /// </summary>
        private void fSetPathDiffPrc(string path)
        {
            m_sBefPath = CLS_COMMON.chkPathEnd(m_sBefPath);
            path = CLS_COMMON.chkPathEnd(path);

            if (m_sBefPath.Equals(path))
                return;

            string find = txtFind.Text.Trim();
            ARR_LIST_ALL.Clear();
            ARR_LIST_ENTRY.Clear();
            fLoadFileList(path);
            fSetFileList(find);
            fLoadEntryList();
        }

        /// <summary>
        /// Returns false with an empty path when the dialog is cancelled; defDir preselects the
        /// starting folder.
        /// </summary>
        private bool fSelectFolder(string title, string defDir, ref string retPath)
        {
            retPath = "";
            bool ret = false;

            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = defDir;
            dlg.Description = title;
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                retPath = dlg.SelectedPath;
                ret = true;
            }

            dlg.Dispose();
            dlg = null;
            return ret;
        }
        /// <summary>
        /// Highlights whichever control gains focus; shared by both lists, the prefix box and the
        /// name boxes.
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            ctrl.BackColor = Color.LemonChiffon;
            ctrl.Select();
        }
        private void control_Leave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            ctrl.BackColor = SystemColors.Window;
        }
        #endregion

        #region<Control Event>
        /// <summary>
        /// Records the path before editing so txtPath_Leave can tell whether it changed.
        /// </summary>
        private void txtPath_Enter(object sender, EventArgs e)
        {
            m_sBefPath = txtPath.Text.Trim();
            control_Enter(sender, e);
        }
        /// <summary>
        /// Applies an edited path when focus leaves; an unchanged path ends as a no-op inside
        /// fSetPathDiffPrc.
        /// </summary>
        private void txtPath_Leave(object sender, EventArgs e)
        {
            string strPath = txtPath.Text.Trim();

            strPath = CLS_COMMON.chkPathEnd(strPath);
            fSetPathDiffPrc(strPath);

            control_Leave(sender, e);
        }
        /// <summary>
        /// Refilters from the already loaded names on every change; the folder is not read again.
        /// </summary>
        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            string find = txtFind.Text.Trim();
            fSetFileList(find);
        }
        /// <summary>
        /// Takes the id from the header label in the two average modes; the placeholder text fails
        /// to parse and leaves id 0 for the duplicate check.
        /// </summary>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            string strErr = "";
            int id = 0;
            int mode;

            switch (STARTUP_MODE)
            {
                case emDatType.Average:
                    int.TryParse(lblAveIdx.Text, out id);
                    break;
                case emDatType.DatAverage:
                    int.TryParse(lblSubAveId.Text, out id);
                    break;
                case emDatType.None:
                    break;
                case emDatType.Sample:
                    break;
            }

            if (!fChkEntry(id,ref strErr))
            {
                CLS_COMMON.showMsg(strErr);
                return;
            }

            // Rebuilt from the controls in the same layout fSetInitAverage and fSetInitDatAverage
            // read, so a caller can feed it back in; the mode sum is what fLoadAverage's bit tests
            // expect.
            ARR_ENTRY_INFO = new List<string>();

            switch (STARTUP_MODE)
            {
                case emDatType.Average:
                    ARR_ENTRY_INFO.Add(lblAveIdx.Text);
                    mode = 0;
                    if (ckbPrcIndiv.Checked)
                        mode += (int)emAveType.Indiv; //0x01;
                    if (ckbPrcAverage.Checked)
                        mode += (int)emAveType.Ave; //0x02;
                    ARR_ENTRY_INFO.Add(mode.ToString());
                    ARR_ENTRY_INFO.Add(txtRangeName.Text.Trim());
                    break;
                case emDatType.DatAverage:
                    ARR_ENTRY_INFO.Add(lblSubAveId.Text);
                    ARR_ENTRY_INFO.Add(txtSubAveName.Text.Trim());
                    break;
                case emDatType.Sample:
                case emDatType.Analysis:
                    break;
                case emDatType.None:
                default:
                    break;
            }
           

            // Joins each displayed name to FILE_PATH to rebuild full paths, then replaces
            // ARR_LIST_ENTRY with the sorted result. A sort failure shows the error and returns
            // with the dialog still open and ARR_LIST_ENTRY as it was.
            string[] arrPath = new string[lstvEntryFile.Items.Count];

            for(int i = 0;i < arrPath.Length; i++)
            {
                arrPath[i] = CLS_COMMON.chkPathEnd(FILE_PATH) + lstvEntryFile.Items[i].Text;
            }

            List<string> arrRet = new List<string>();
            if(!CLS_COMMON.sortList(arrPath,ref arrRet,ref strErr))
            {
                CLS_COMMON.showMsg(strErr);
                return;
            }

            ARR_LIST_ENTRY.Clear();
            ARR_LIST_ENTRY.AddRange(arrRet);

            // Setting DialogResult closes the modal dialog, after which the caller reads
            // ARR_LIST_ENTRY and ARR_ENTRY_INFO.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Rereads the folder even when the path is unchanged, picking up files added since the
        /// last load; the entry list is kept.
        /// </summary>
        private void btnReload_Click(object sender, EventArgs e)
        {
            string strErr = "";

            string strPath = txtPath.Text.Trim();
            strPath = CLS_COMMON.chkPathEnd(strPath);

            if (!fChkPathEntry(strPath,ref strErr))
            {
                CLS_COMMON.showMsg(strErr);
                return;
            }

            string find = txtFind.Text.Trim();

            fLoadFileList(strPath);
            fSetFileList(find);
        }

        /// <summary>
        /// The chosen path is applied before it is written to the box; Focus then fires
        /// txtPath_Enter, which records it as the before path, so leaving the box later does not
        /// reload again.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            m_sBefPath = txtPath.Text.Trim();
            m_sBefPath = CLS_COMMON.chkPathEnd(m_sBefPath);

            string strPath = "";
            if (fSelectFolder("Select the data folder.", m_sBefPath, ref strPath))
            {
                
                strPath = CLS_COMMON.chkPathEnd(strPath);
                fSetPathDiffPrc(strPath);

                txtPath.Text = strPath;
                txtPath.Focus();
            }
        }

        /// <summary>
        /// Adds each selected name not yet listed: the inner search leaves fileCnt equal to the
        /// count only when no match was found, so a name already present is skipped. BeginUpdate
        /// and EndUpdate hold off redraws during the loop.
        /// </summary>
        private void btnAddEntry_Click(object sender, EventArgs e)
        {
            int i;

            if (lstvAllFile.SelectedItems.Count == 0)
                return;

            lstvEntryFile.BeginUpdate();
            for (i = 0; i < lstvAllFile.SelectedItems.Count; i++)
            {
                string strName = lstvAllFile.SelectedItems[i].Text;

                int fileCnt = 0;
                for (fileCnt = 0; fileCnt < lstvEntryFile.Items.Count; fileCnt++)
                {
                    if (strName.Equals(lstvEntryFile.Items[fileCnt].Text))
                        break;
                }
                if (fileCnt >= lstvEntryFile.Items.Count)
                {
                    lstvEntryFile.Items.Add(strName);
                }

            }
            lstvEntryFile.EndUpdate();

            fSetCtrl_AddFileNum(lstvEntryFile.Items.Count);

            lstvAllFile.SelectedItems.Clear();
           
        }

        /// <summary>
        /// Removes from the highest selected index downward, so each removal does not shift the
        /// indices still waiting to be removed.
        /// </summary>
        private void btnSubEntry_Click(object sender, EventArgs e)
        {
            int i;
            int selIdx = 0;

            if (lstvEntryFile.SelectedIndices.Count == 0)
                return;

            lstvEntryFile.BeginUpdate();
            for(i = lstvEntryFile.SelectedIndices.Count - 1; i >= 0;i--)
            {
                selIdx = lstvEntryFile.SelectedIndices[i];
                lstvEntryFile.Items.RemoveAt(selIdx);
            }
            lstvEntryFile.EndUpdate();
            lblEntryFileNum.Text = CLS_COMMON.getFileNumStr(lstvEntryFile.Items.Count);
            lstvEntryFile.SelectedIndices.Clear();
            
        }

        private void ckbPrcAverage_CheckedChanged(object sender, EventArgs e)
        {
            txtRangeName.Enabled = ckbPrcAverage.Checked;
        }

        /// <summary>
        /// Return or Delete removes the selected entries; Ctrl+A selects them all through one
        /// native message.
        /// </summary>
        private void lstvEntryFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            
                if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Delete))
                {
                    btnSubEntry_Click(sender, e);
                    return;
                }

                if ((e.KeyCode == Keys.A) && (e.Modifiers == Keys.Control))
                {
                    // ctrl-A for select all
                    if (lstvEntryFile.Items.Count > 0)
                    {
                        lstvEntryFile.BeginUpdate();
                        SelectAllItems(lstvEntryFile);
                        lstvEntryFile.EndUpdate();
                    }
                }
            
        }

        /// <summary>
        /// A left double-click removes the selection, which includes the item just clicked.
        /// </summary>
        private void lstvEntryFile_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                btnSubEntry_Click(sender, e);
            }
        }

        private void lstvEntryFile_MouseDown(object sender, MouseEventArgs e)
        {
            IS_MOUSE_DOWN = true;
        }

        /// <summary>
        /// While a button is held, each item under the pointer is added to the selection; nothing
        /// is deselected here.
        /// </summary>
        private void lstvEntryFile_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item = null;
            if (!IS_MOUSE_DOWN)
                return;

            item = lstvEntryFile.GetItemAt(e.X, e.Y);
            if (item != null)
                item.Selected = true;
        }

        private void lstvEntryFile_MouseUp(object sender, MouseEventArgs e)
        {
            IS_MOUSE_DOWN = false;
        }

        /// <summary>
        /// Return adds the selected files; Ctrl+A selects every file currently shown by the prefix
        /// filter.
        /// </summary>
        private void lstvAllFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                btnAddEntry_Click(sender, e);
                return;
            }

            if ((e.KeyCode == Keys.A) && (e.Modifiers == Keys.Control))
            {
                // ctrl-A for select all
                if (lstvAllFile.Items.Count > 0)
                {
                    lstvAllFile.BeginUpdate();
                    SelectAllItems(lstvAllFile);
                    lstvAllFile.EndUpdate();
                }
            }
        }

        /// <summary>
        /// A left double-click adds the selection, which includes the item just clicked.
        /// </summary>
        private void lstvAllFile_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                btnAddEntry_Click(sender, e);
            }
        }

        private void lstvAllFile_MouseDown(object sender, MouseEventArgs e)
        {
            IS_MOUSE_DOWN = true;
        }

        private void lstvAllFile_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item = null;
            if (!IS_MOUSE_DOWN)
                return;

            item = lstvAllFile.GetItemAt(e.X, e.Y);
            if (item != null)
                item.Selected = true;
        }

        private void lstvAllFile_MouseUp(object sender, MouseEventArgs e)
        {
            IS_MOUSE_DOWN = false;
        }
        #endregion
    }
}
