/*
 * A modal file picker. It lists the files of one folder that match the given extensions and lets
 * the user move them into an entry list. In the Average and DatAverage modes it also collects an
 * id, a process bitmask and an average file name. The constructor stores the settings and runs
 * Init, which lays out the panels for the startup mode and wires the event handlers. A caller
 * fills the entry list through one of the SetInit methods, and the Shown event loads the folder
 * listing. btnEntry_Click validates the input, rebuilds _ListEntry as sorted full paths and closes
 * with DialogResult.OK; ListEntry, Id, Process and AveName then hold the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmFileList : Form
    {
        #region Receptor

        #region FileListDelegate

        /// <summary>
        /// Signature for adding count consecutive names from files, starting at startIndex, to a
        /// list view; lv_AddFile matches it.
        /// </summary>
        private delegate void FileListDelegate(ListView lv, string[] files, int startIndex, int count);

        /// <summary>
        /// Bound to lv_AddFile at the end of Init.
        /// </summary>
        private FileListDelegate fileListDelegate = null;

        #endregion

        #region SendMessage

        /// <summary>
        /// Base value of the Win32 list-view message range; list-view messages are offsets from it.
        /// </summary>
        const uint LVM_FIRST = 0x1000;
        /// <summary>
        /// 0x1000 + 43 = 0x102B, the list-view message that applies an item state.
        /// </summary>
        const uint LVM_SETITEMSTATE = LVM_FIRST + 43;

        /// <summary>
        /// Managed mirror of the leading fields of the Win32 LVITEM structure, kept in the same
        /// order so the default sequential layout marshals it by reference to SendMessage.
        /// SelectAllItems fills only mask, state and stateMask.
        /// </summary>
        struct LVITEM
        {
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        }

        /// <summary>
        /// Mask flag telling the list view that the state and stateMask fields are valid.
        /// </summary>
        const uint LVIF_STATE = 0x0008;
        /// <summary>
        /// State bit for a selected item; used as both the value and the mask, so only the
        /// selection bit changes.
        /// </summary>
        const uint LVIS_SELECTED = 0x2;

        /// <summary>
        /// P/Invoke overload of SendMessage whose lParam is passed as a pointer to the LVITEM
        /// struct above.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg, IntPtr wParam, ref LVITEM lParam);

        #endregion

        #endregion

        #region private const

        /// <summary>特殊文字</summary>
        private const string DEF_STR = "---";

        #endregion

        #region member

        /// <summary>
        /// When true, Init shows the extension filter label.
        /// </summary>
        private bool _bDebug = false;
        /// <summary>
        /// When false, Init disables the path box and the browse button, so the folder cannot be
        /// changed.
        /// </summary>
        private bool m_bPathChange = false;
        /// <summary>
        /// Extensions used to filter both the folder listing and dropped files. Init reads its
        /// Length, so it must not be null.
        /// </summary>
        private string[] _FileExtension = null;

        /// <summary>
        /// Chooses which option panel is shown and which fields CheckEntry and btnEntry_Click read.
        /// For any value other than Average, DatAverage, Subtract or Analysis, Init keeps the
        /// designer layout.
        /// </summary>
        private emDatType _StartupMode = emDatType.None;

        /// <summary>
        /// Log object handed in by the caller; released in fmFileList_FormClosed.
        /// </summary>
        private clsLog CLS_LOG = null;

        /// <summary>
        /// Existing records supplied by SetInitAverage or SetInitDatAverage. CheckEntry scans it
        /// for name clashes, so one of those methods must run before Entry is pressed in those
        /// modes.
        /// </summary>
        private List<stFileListInfo> _LIST_EXISTING = null;

        #region file
        /// <summary>
        /// Folder whose files are listed. Stored with clsCommonUtil.chkPathEnd applied and updated
        /// by LoadFileList whenever a non-empty path is loaded. btnEntry_Click prefixes it to every
        /// entry name.
        /// </summary>
        private string _FilePath = "";

        /// <summary>
        /// Path as it stood when txtPath got focus or Browse was pressed; fSetPathDiffPrc compares
        /// against it to skip reloads when the folder has not changed.
        /// </summary>
        private string m_sBefPath = "";

        /// <summary>
        /// Applied to the form and the main panel in Init.
        /// </summary>
        private System.Drawing.Color m_clrBackgroundColor = System.Drawing.Color.Empty;

        #endregion

        #endregion

        #region public member
        #region file 

        /// <summary>All file list</summary>
        private List<string> _ListAll = new List<string>();

        #endregion

        #region lsitbox

        /// <summary>Entried list for all</summary>
        private List<string> _ListEntry = new List<string>();

        /// <summary>Entried file list for all</summary>
        public string[] ListEntry
        {
            // Returns a new array, so callers cannot change the internal list through it. After OK
            // it holds the full paths that btnEntry_Click sorted.
            get { return _ListEntry.ToArray(); }
        }

        #endregion

        #region Setting info

        /// <summary>Selection number</summary>
        public int Id
        {   get; private set; } = -1;

        /// <summary>Processng</summary>
        public int Process
        {   get; private set; }

        /// <summary>Ave. file name</summary>
        public string AveName
        {   get; private set; } = "";

        #endregion

        #endregion

        #region Mouse

        /// <summary>
        /// Shared by both list views: set on mouse down and cleared on mouse up, so moving with the
        /// button held selects each item passed over.
        /// </summary>
        private bool _IsMouseDown = false;

        #endregion

        #region Constractor destractor

        /// <summary>Constractor destractor</summary>
        public fmFileList(clsLog cLog, emDatType startup, Color clrBack, string path, string[] arr_extension, bool debug,bool pathchange)
        {
            // Controls must exist before Init touches them, so this call comes first.
            InitializeComponent();

            CLS_LOG = cLog;

            _StartupMode = startup;
            // The path gets its trailing end normalised by chkPathEnd before it is shown in
            // txtPath or prefixed to entry names.
            _FilePath = clsCommonUtil.chkPathEnd(path);
            _FileExtension = arr_extension;

            _bDebug = debug;
            m_bPathChange = pathchange;

            m_clrBackgroundColor = clrBack;

            // Init reads the fields set above (colour, extensions, mode, debug and path flags), so
            // it must run after they are assigned.
            Init();

            // Centres the dialog over its owner when shown modally.
            StartPosition = FormStartPosition.CenterParent;
        }

        #endregion

        #region Form event

        #region fmFileList

        /// <summary>
        /// Drops the log reference and forces a garbage collection when the dialog closes.
        /// </summary>
        private void fmFileList_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            CLS_LOG = null;

            GC.Collect();
        }

        /// <summary>
        /// Loads the folder listing only once the form is visible, then shows it unfiltered.
        /// </summary>
        private void fmFileList_Shown(object sender, EventArgs e)
        {
            //file list.
            LoadFileList(_FilePath);
            // Called with no argument, the find text is empty, so every loaded file is listed.
            SetFileList();
        }

        #endregion


        #endregion

        #region private method

        /// <summary>Form initial</summary>
        private void Init()
        {
            #region setting (initial parameter)

            //Background color
            this.BackColor = m_clrBackgroundColor;
            // Sub-panels keep their own colour, so the main panel is set explicitly.
            pnlMain.BackColor = m_clrBackgroundColor;

            //Panel ZOrder
            SetCtrl_ZOrder();

            //Panel TabIndex
            SetCtrl_TabIndex();

            //Panel Average
            pnlAve.Left = 0;
            // Both option panels sit at the top-left corner of the form; only the one for the
            // current mode is made visible, and pnlMain is pushed down below it.
            pnlAve.Top = 0;
            // The designer places the panel outside the visible area; it stays hidden unless the
            // Average mode turns it on.
            pnlAve.Visible = false;
            // Disabled as well as hidden so its controls cannot take focus through Tab.
            pnlAve.Enabled = false;

            //Panel SubAverage
            pnlDatAve.Left = 0;
            // Same top-left slot as pnlAve; the two are never shown together.
            pnlDatAve.Top = 0;
            // Hidden and disabled until the DatAverage mode enables it.
            pnlDatAve.Visible = false;
            // Disabled so it stays out of the tab order while hidden.
            pnlDatAve.Enabled = false;

            //Panel Main
            pnlMain.Left = 0;
            // The main panel is always shown; only its Top changes per mode.
            pnlMain.Visible = true;
            // Stays enabled in every mode.
            pnlMain.Enabled = true;

            // Shows a count of zero before any entries are loaded.
            clsGuiUtil.lblFileNum_SetText(lblEntryFileNum, lstvEntryFile, 0, true);

            // Shows the normalised startup path; m_sBefPath is filled only when the box gets
            // focus.
            txtPath.Text = _FilePath;
            // Starts with an empty filter, so SetFileList matches every file.
            txtFind.Text = "";

            //Tool tip.
            ttpBtn.InitialDelay = 1000;
            // Both delays are in milliseconds: a tip appears after one second and again one second
            // after moving to another control.
            ttpBtn.ReshowDelay = 1000;
            // A tip stays up for ten seconds.
            ttpBtn.AutoPopDelay = 10000;
            // Tips show even when the form is not the active window.
            ttpBtn.ShowAlways = true;

            // The browse button shows only an image, so its meaning is given by this tip.
            ttpBtn.SetToolTip(btnBrowse, "Browse");
            // The arrow buttons carry only "<<" and ">>", so their meaning is given by tips.
            ttpBtn.SetToolTip(btnAddEntry, "Add");
            // Tip text for the button that removes entries.
            ttpBtn.SetToolTip(btnSubEntry, "Exclude");

            // The extension list is a diagnostic shown only in debug mode.
            lblExtension.Visible = _bDebug;

            // One flag controls both ways of changing the folder by hand.
            txtPath.Enabled = m_bPathChange;
            // Same flag as the path box.
            btnBrowse.Enabled = m_bPathChange;
            
            // Builds a comma-separated list, e.g. extensions {".a", ".b"} give "Filter: .a, .b".
            string sWk = "Filter: ";
            // Runs once per extension; with an empty array the label reads just "Filter: ".
            for (int i = 0; i < _FileExtension.Length; i++)
            {
                // A separator goes before every extension except the first.
                if (i > 0)
                {
                    // Separator between extensions.
                    sWk += ", ";
                }
                // Appends the extension as given, with no normalisation.
                sWk += _FileExtension[i];
            }
            // The label is filled in every mode, though it is only visible in debug mode.
            lblExtension.Text = sWk;

            #endregion

            #region Initial (Init part)

            // Each mode shifts pnlMain down by the height of its option panel (designer heights 50
            // and 30) plus a one-pixel gap. The buttons and form height below are derived from the
            // result.
            switch (_StartupMode)
            {

                #region Average

                // Average mode shows the individual/average check boxes and the name box.
                case emDatType.Average:
                    // pnlAve is 50 pixels high, so the main panel starts just below it.
                    pnlMain.Top = 51;
                    // Shows the Average option panel.
                    pnlAve.Visible = true;
                    // Enables it so its controls join the tab order.
                    pnlAve.Enabled = true;

                    //Panel Average
                    InitAverage();

                    // Leaves pnlDatAve hidden.
                    break;

                #endregion

                #region DatAverage

                // DatAverage mode shows only the id label and the average name box.
                case emDatType.DatAverage:
                    // pnlDatAve is 30 pixels high, so the main panel starts just below it.
                    pnlMain.Top = 31;
                    // Shows the DatAverage option panel.
                    pnlDatAve.Visible = true;
                    // Enables it so its name box can be edited.
                    pnlDatAve.Enabled = true;

                    //Panel DatAverage
                    InitDatAverage();

                    // Leaves pnlAve hidden.
                    break;

                #endregion

                #region Subtract,Analysis

                // Subtract and Analysis show no option panel.
                case emDatType.Subtract:
                // Shares the Subtract layout.
                case emDatType.Analysis:
                    // Only a small top margin, since no option panel sits above.
                    pnlMain.Top = 2;

                    // Hides the Delete button.
                    InitOther();

                    // No option panel is enabled in these modes.
                    break;

                #endregion

            }
            // Bottom edge of the main panel. Example for Average: 51 + 366 = 417.
            int iClientaTop = pnlMain.Top + pnlMain.Height;

            // The three buttons sit directly under the main panel.
            btnCancel.Top = iClientaTop;
            // Aligned with Cancel.
            btnEntry.Top = iClientaTop;
            // Aligned with Cancel.
            btnDelete.Top = iClientaTop;

            // 600 + 15 = 615 pixels, the panel width plus room for the window frame.
            this.Width = pnlMain.Width + 15;
            // Example for Average: 417 + 23 + 45 = 485 pixels, enough for the buttons, the title
            // bar and a margin.
            this.Height = btnCancel.Top + btnCancel.Height + 45;

            // Re-applies the list geometry inside each group box, overriding the designer values.
            lstvAllFile.Top = 55;
            // Left edge inside grpAll.
            lstvAllFile.Left = 7;
            // Height inside grpAll.
            lstvAllFile.Height = 245;
            // Width inside grpAll.
            lstvAllFile.Width = 250;

            // Entry list geometry inside grpEntry; its height is set slightly shorter than in the
            // designer.
            lstvEntryFile.Top = 37;
            // Left edge inside grpEntry.
            lstvEntryFile.Left = 7;
            // Height inside grpEntry.
            lstvEntryFile.Height = 260;
            // Width inside grpEntry.
            lstvEntryFile.Width = 250;

            // Details view shows nothing without a column. The headers are hidden, so this single
            // 200-pixel column only sets the visible width of the names.
            lstvAllFile.Columns.Add("File", 200,HorizontalAlignment.Left);
            // Same single hidden-header column for the entry list.
            lstvEntryFile.Columns.Add("File", 200,HorizontalAlignment.Left);

            //Clear.
            lstvAllFile.Items.Clear();
            // Starts both lists empty; content comes from SetInit* and the Shown event.
            lstvEntryFile.Items.Clear();

            #endregion

            //Initial event.
            InitEvent();

            // delegate of File list update
            fileListDelegate = new FileListDelegate(lv_AddFile);
        }
        /// <summary>Initial event</summary>
        private void InitEvent()
        {
            #region button

            // Handlers are wired here in code rather than in the designer file, after the initial
            // control values have been set.
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // Reload re-reads the folder typed in the path box.
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // Removes the selected entries.
            this.btnSubEntry.Click += new System.EventHandler(this.btnSubEntry_Click);
            // Adds the selected files to the entries.
            this.btnAddEntry.Click += new System.EventHandler(this.btnAddEntry_Click);
            // Closes with Cancel.
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // Validates and closes with OK.
            this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
            // Empties the path and both lists.
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);

            #endregion

            #region textbox

            // Enter records the current path and Leave reloads when it changed; these two together
            // detect a path change.
            this.txtPath.Enter += new System.EventHandler(this.txtPath_Enter);
            // Reloads the lists if the typed folder differs from the one recorded on Enter.
            this.txtPath.Leave += new System.EventHandler(this.txtPath_Leave);
            // The shared helper handles drag feedback; the drop is handled here so it can trigger
            // a path change.
            this.txtPath.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);
            // Applies a dropped folder and reloads.
            this.txtPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);

            // Every keystroke re-filters the folder listing.
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            // Shared focus handlers from clsGuiUtil are used for the remaining inputs.
            this.txtFind.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            // Shared leave handler.
            this.txtFind.Leave += new System.EventHandler(clsGuiUtil.control_Leave);

            // Same shared focus handlers for the average name boxes.
            this.txtRangeName.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            // Shared leave handler.
            this.txtRangeName.Leave += new System.EventHandler(clsGuiUtil.control_Leave);
            // Shared enter handler.
            this.txtSubAveName.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            // Shared leave handler.
            this.txtSubAveName.Leave += new System.EventHandler(clsGuiUtil.control_Leave);

            #endregion

            #region listview

            // Shared focus handlers for the entry list.
            this.lstvEntryFile.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            // Shared leave handler.
            this.lstvEntryFile.Leave += new System.EventHandler(clsGuiUtil.control_Leave);
            // Double-click removes the selected entries.
            this.lstvEntryFile.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseDoubleClick);
            // Mouse down, move and up together give drag-to-select.
            this.lstvEntryFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseDown);
            // Selects items passed over while the button is held.
            this.lstvEntryFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseMove);
            // Ends drag-to-select.
            this.lstvEntryFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseUp);
            // Return or Delete removes entries; Ctrl+A selects all.
            this.lstvEntryFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lstvEntryFile_PreviewKeyDown);
            // Files dropped from outside become entries, filtered by extension.
            this.lstvEntryFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstvEntryFile_DragDrop);
            // Shared drag feedback.
            this.lstvEntryFile.DragEnter += new System.Windows.Forms.DragEventHandler(clsGuiUtil.control_DragEnter);

            // Shared focus handlers for the folder list.
            this.lstvAllFile.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            // Shared leave handler.
            this.lstvAllFile.Leave += new System.EventHandler(clsGuiUtil.control_Leave);
            // Double-click adds the selected files.
            this.lstvAllFile.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseDoubleClick);
            // Starts drag-to-select.
            this.lstvAllFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseDown);
            // Selects items passed over while the button is held.
            this.lstvAllFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseMove);
            // Ends drag-to-select.
            this.lstvAllFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseUp);
            // Return adds files; Ctrl+A selects all.
            this.lstvAllFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lstvAllFile_PreviewKeyDown);

            #endregion

            #region radio button, combobox ...

            // Keeps the name box enabled only while Average is checked.
            this.ckbPrcAverage.CheckedChanged += new System.EventHandler(this.ckbPrcAverage_CheckedChanged);

            #endregion

            #region Form

            // Releases the log reference on close.
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fmFileList_FormClosed);
            // The folder listing is loaded here, after the caller's SetInit call has filled the
            // entries.
            this.Shown += new System.EventHandler(this.fmFileList_Shown);

            #endregion
        }

        /// <summary>Set ZOrder</summary>
        private void SetCtrl_ZOrder()
        {
            // Each BringToFront puts a panel on top, so the last call wins. pnlMain ends up above
            // the option panels, which Init moves to the same corner.
            pnlAve.BringToFront();
            // Brought up after pnlAve.
            pnlDatAve.BringToFront();
            // Called last, so the main panel is topmost.
            pnlMain.BringToFront();
        }
        /// <summary>Set TabIndex</summary>
        private void SetCtrl_TabIndex()
        {
            // TabIndex orders controls only among siblings of one parent, so the counter restarts
            // at 0 for each container below.
            int iTabIndex = 0;

            #region panel index

            // Form-level order: option panel first, then the main panel, then the bottom buttons.
            pnlAve.TabIndex = iTabIndex++;
            // After pnlAve.
            pnlDatAve.TabIndex = iTabIndex++;
            // After the option panels.
            pnlMain.TabIndex = iTabIndex++;

            // Bottom buttons follow the panels.
            btnDelete.TabIndex = iTabIndex++;
            // After Delete.
            btnEntry.TabIndex = iTabIndex++;
            // Last at form level.
            btnCancel.TabIndex = iTabIndex++;

            #endregion

            #region Average

            // Children of pnlAve: individual, average, then the name box.
            iTabIndex = 0;

            // First in pnlAve.
            ckbPrcIndiv.TabIndex = iTabIndex++;
            // Second in pnlAve.
            ckbPrcAverage.TabIndex = iTabIndex++;
            // Third in pnlAve.
            txtRangeName.TabIndex = iTabIndex++;

            #endregion

            #region Sub Average

            // pnlDatAve has a single focusable box.
            iTabIndex = 0;

            // Only focusable control in pnlDatAve.
            txtSubAveName.TabIndex = iTabIndex++;

            #endregion

            #region Main

            // Children of pnlMain, in screen order from the path row to the entry group.
            iTabIndex = 0;

            // Path box first.
            txtPath.TabIndex = iTabIndex++;
            // Browse button next.
            btnBrowse.TabIndex = iTabIndex++;
            // The counter is not advanced here, so btnClear and grpAll both get index 2.
            btnClear.TabIndex = iTabIndex;

            // Folder group after the path row.
            grpAll.TabIndex = iTabIndex++;
            // Add button between the two groups.
            btnAddEntry.TabIndex = iTabIndex++;
            // Remove button after Add.
            btnSubEntry.TabIndex = iTabIndex++;
            // Entry group last in pnlMain.
            grpEntry.TabIndex = iTabIndex++;

            // Children of grpAll.
            iTabIndex = 0;

            // Reload first in grpAll.
            btnReload.TabIndex = iTabIndex++;
            // Filter box next.
            txtFind.TabIndex = iTabIndex++;
            // Folder list last in grpAll.
            lstvAllFile.TabIndex = iTabIndex++;

            // Children of grpEntry.
            iTabIndex = 0;

            // Only focusable control in grpEntry.
            lstvEntryFile.TabIndex = iTabIndex++;

            #endregion
        }

        #region Average

        /// <summary>Average initial
        /// <para>Average : pnlAve</para>
        /// </summary>
        private void InitAverage()
        {
            // Shows the placeholder until LoadAverage sets a real id.
            lblAveIdx.Text = DEF_STR;
            // Clears the name box.
            txtRangeName.Text = "";
            // Both process options start unchecked.
            ckbPrcIndiv.Checked = false;
            // Unchecked average option.
            ckbPrcAverage.Checked = false;
            // Disabled here because Checked is already false, so setting it false raises no
            // CheckedChanged event to sync the box.
            txtRangeName.Enabled = false;
        }

        #endregion

        #region Sub Average

        /// <summary>Subtract initial
        /// <para>Sub Average : pnlDatAve</para>
        /// </summary>
        private void InitDatAverage()
        {
            // Shows the placeholder until LoadDatAverage sets a real id.
            lblSubAveId.Text = DEF_STR;
            // Clears the name box.
            txtSubAveName.Text = "";
        }
        #endregion

        #region Other

        /// <summary>
        /// Used by the Subtract and Analysis modes.
        /// </summary>
        private void InitOther()
        {
            // Hides the Delete button.
            btnDelete.Visible = false;
            // Also disabled, so it cannot be triggered.
            btnDelete.Enabled = false;
        }

        #endregion

        #region Setting

        /// <summary>Setting</summary>
        public void SetInitAverage(int id, int process, string aveName, List<string> arrFile, List<stFileListInfo> arrExisting)
        {
            // Copies the lists, so later edits in the dialog do not touch the caller's lists.
            _ListEntry = new List<string>(arrFile);
            // Kept for the duplicate-name check in CheckEntry.
            _LIST_EXISTING = new List<stFileListInfo>(arrExisting);

            // Id is shown as a three-digit number and excluded from the duplicate check.
            Id = id;
            // Bitmask: bit 1 means individual, bit 2 means average.
            Process = process;
            // Shown in the name box.
            AveName = aveName;


          // Pushes the values into the Average controls and the entry list.
          LoadAverage();
        }

        /// <summary>Setting</summary>
        public void SetInitDatAverage(int id, string aveName, List<string> arrFile, List<stFileListInfo> arrExisting)
        {
            // Copies of the caller's lists, as in SetInitAverage.
            _ListEntry = new List<string>(arrFile);
            // Kept for the duplicate-name check in CheckEntry.
            _LIST_EXISTING = new List<stFileListInfo>(arrExisting);

            // Id and name only; DatAverage has no process bitmask.
            Id = id;
            // Shown in the name box.
            AveName = aveName;

            // Pushes the values into the DatAverage controls and the entry list.
            LoadDatAverage();
        }
        /// <summary>
        /// For modes without an option panel: only the entry list is set, and _LIST_EXISTING stays
        /// null.
        /// </summary>
        public void SetInitOther(List<string> arrFile)
        {
            // Copies the caller's list.
            _ListEntry = new List<string>(arrFile);
            // Shows the entries.
            LoadOther();
        }
        #endregion

        #region Display

        /// <summary>Display</summary>
        private void LoadAverage()
        {
            // A negative Id keeps the "---" placeholder; otherwise it is zero-padded, e.g. 7
            // becomes "007".
            string sWk = DEF_STR;
            // Pads to three digits.
            if (Id >= 0) sWk = Id.ToString("000");
            // Shows the id.
            lblAveIdx.Text = sWk;

            // Cleared first so that only bits present in Process end up checked.
            ckbPrcIndiv.Checked = false;
            // Cleared before the bits are applied.
            ckbPrcAverage.Checked = false;

            // Process 3 checks both boxes, 2 only Average, 1 only Individual.
            if ((Process & 1) > 0) ckbPrcIndiv.Checked = true;
            // Checking Average raises CheckedChanged, which enables txtRangeName.
            if ((Process & 2) > 0) ckbPrcAverage.Checked = true;
            // Shows the stored name.
            txtRangeName.Text = AveName;

            // Shows the entries.
            LoadEntryList();
        }
        /// <summary>Display</summary>
        private void LoadDatAverage()
        {
            // Same id formatting as LoadAverage.
            string sWk = DEF_STR;
            // Pads to three digits.
            if (Id >= 0) sWk = Id.ToString("000");
            // Shows the id.
            lblSubAveId.Text = sWk;
            // Shows the stored name.
            txtSubAveName.Text = AveName;

            // Shows the entries.
            LoadEntryList();
        }

        /// <summary>Display</summary>
        private void LoadOther()
        {
            // Other modes have no option fields, so only the entry list is shown.
            LoadEntryList();
        }

        /// <summary>Display entry list</summary>
        private void LoadEntryList()
        {
            //Entry file list
            lstvEntryFile.Items.Clear();
            // _ListEntry may hold full paths; only the file-name part is shown, and btnEntry_Click
            // later rebuilds full paths from _FilePath.
            for (int i = 0; i < _ListEntry.Count; i++)
            {
                // Shows the name part only.
                lstvEntryFile.Items.Add(clsCommonUtil.getFileName(_ListEntry[i]));
            }
            // Updates the count label.
            clsGuiUtil.lblFileNum_SetText(lblEntryFileNum, lstvEntryFile, lstvEntryFile.Items.Count);
        }
        /// <summary>Display all file list</summary>
        private void LoadFileList(string path)
        {
            // An empty path leaves _ListAll and _FilePath untouched.
            if (path.Length > 0)
            {
                // Receives the error text from getFileList.
                string sMsg = "";

                // Cleared before the call, so a failed read leaves whatever getFileList added.
                _ListAll.Clear();

                // Fills _ListAll with files in path whose extension is in _FileExtension.
                bool bRet = clsCommonUtil.getFileList(path, this._FileExtension,false, ref _ListAll, ref sMsg);
                // Shows the error and continues.
                if (bRet == false)
                {
                    // Reports the failure to the user.
                    clsCommonUtil.showMsg(sMsg);
                }

                // Recorded even when listing failed, so later entries are prefixed with this
                // folder.
                _FilePath = path;
            }
        }
        /// <summary>Display the file list filtered by leading text</summary>
        /// <param name="find">Leading text of the file name</param>
        private void SetFileList(string find = "")
        {
            // Rebuilds the visible list from _ListAll every time, so clearing the filter brings
            // back every file.
            lstvAllFile.Items.Clear();

            // Holds the names that pass the filter.
            List<string> arrListAll = new List<string>();
            // Starts empty.
            arrListAll.Clear();

            // Skipped if the list is null.
            if (_ListAll != null)
            {
                // Checks every loaded file against the filter.
                for (int i = 0; i < _ListAll.Count; i++)
                {
                    // Case-sensitive prefix match; an empty find matches every name.
                    if (_ListAll[i].StartsWith(find))
                    {
                        // Keeps the matching name.
                        arrListAll.Add(_ListAll[i]);
                    }
                }
            }

            // Nothing is added when no name matched.
            if (arrListAll.Count > 0)
            {
                // Shows the matches in their stored order.
                for (int i = 0; i < arrListAll.Count; i++)
                {
                    // Adds one match to the view.
                    lstvAllFile.Items.Add(arrListAll[i]);
                }
            }
            // Leaves nothing selected after a refresh.
            lstvAllFile.SelectedIndices.Clear();
        }
        /// <summary>
        /// Selects every item with one list-view message instead of touching each ListViewItem.
        /// </summary>
        public void SelectAllItems(ListView lv)
        {
            // Only the state fields matter; the other fields stay at their defaults.
            LVITEM lvi = new LVITEM();
            // Marks the state fields as valid.
            lvi.mask = LVIF_STATE;
            // Sets the selected bit.
            lvi.state = LVIS_SELECTED;
            // Touches only the selected bit.
            lvi.stateMask = LVIS_SELECTED;

            // An item index of -1 in wParam applies the state to all items of the list view.
            SendMessage(lv.Handle, LVM_SETITEMSTATE, (IntPtr)(-1), ref lvi);
        }
        #endregion

        #region Check

        /// <summary>Check entry</summary>
        /// <param name="retErr">Error contents</param>
        /// <returns>True:OK, False:NG</returns>
        private bool CheckEntry(int id, ref string retErr)
        {
            // Accumulates messages, one line per problem.
            retErr = "";

            // Stays true unless a check fails.
            bool bRet = true;

            // Name to validate; stays empty for the other modes.
            string sFileName = "";

            // Picks the name box that belongs to the current mode.
            switch (_StartupMode)
            {
                // Name box of pnlAve.
                case emDatType.Average:
                    // Trimmed Average name.
                    sFileName = txtRangeName.Text.Trim();
                    break;
                // Name box of pnlDatAve.
                case emDatType.DatAverage:
                    // Trimmed DatAverage name.
                    sFileName = txtSubAveName.Text.Trim();
                    break;
                // No name in this mode.
                case emDatType.None:
                    break;
                // No name in this mode.
                case emDatType.Subtract:
                    break;
            }

            // A name is required only when Average mode has the Average option checked, or in
            // DatAverage mode. Every other case returns true.
            if (((_StartupMode == emDatType.Average) && (ckbPrcAverage.Checked)) ||
                (_StartupMode == emDatType.DatAverage))
            {
                // Field name quoted in the message.
                string sParameterName = "Ave. file name";

                // A blank or whitespace-only name fails, since the text was trimmed.
                if (sFileName.Length == 0)
                {
                    // Asks for the name.
                    retErr = retErr + "- Please input the [" + sParameterName + " ].\r\n";

                    // Marks failure.
                    bRet = false;
                }
                else
                {
                    // Gets the reason from chkSaveFile.
                    string sErr = "";
                    // chkSaveFile supplies its own reason when the name is unusable as a file
                    // name.
                    if (clsCommonUtil.chkSaveFile(sFileName, ref sErr) == false)
                    {
                        // Replaces the message with the reason.
                        retErr = "- " + sErr + "\r\n";

                        // Marks failure.
                        bRet = false;
                    }
                    else
                    {
                        // Looks for another record with the same name. The record with the same id
                        // is skipped, so re-entering an existing record under its own name passes.
                        for (int nCnt = 0; nCnt < _LIST_EXISTING.Count; nCnt++)
                        {
                            // Other record, same name.
                            if ((id != _LIST_EXISTING[nCnt].Id) &&
                                (sFileName.Equals(_LIST_EXISTING[nCnt].File)))
                            {
                                // Reports the clash.
                                retErr = retErr + "- The same name already exists.\r\n";

                                // Marks failure.
                                bRet = false;
                                // One clash is enough.
                                break;
                            }
                        }
                    }
                }
            }

            // True only if every check that applies passed.
            return bRet;
        }
        /// <summary>Check path</summary>
        /// <param name="retErr">Error contents</param>
        private bool CheckPathEntry(string path, ref string retErr)
        {
            // Stays true unless a check fails.
            bool bRet = true;

            // Starts with no message.
            retErr = "";

            // An empty path fails without a directory lookup.
            if (path.Length == 0)
            {
                // Marks failure.
                bRet = false;

                // Asks for a path.
                retErr += "Please enter the path.\r\n";
            }
            else
            {
                // The path must name an existing directory.
                if (clsCommonUtil.chkDirExists(path) == false)
                {
                    // Marks failure.
                    bRet = false;
                    // Reports the invalid path.
                    retErr += "Input path is invalid.\r\n";
                }
            }

            // True when the folder exists.
            return bRet;
        }

        /// <summary>change path</summary>
        /// <param name="path">path</param>
        private void fSetPathDiffPrc(string path)
        {
            // Both sides are normalised by chkPathEnd so that paths differing only in their
            // trailing end compare as equal.
            m_sBefPath = clsCommonUtil.chkPathEnd(m_sBefPath);
            // Same normalisation for the new path.
            path = clsCommonUtil.chkPathEnd(path);

            // The same folder keeps the current lists and entries.
            if (m_sBefPath.Equals(path))
            {
                // Nothing changed.
                return;
            }

            // The current filter is re-applied to the new listing.
            string sFind = this.txtFind.Text.Trim();

            // Entries belong to one folder, so they are dropped along with the listing. If the new
            // path is empty, LoadFileList does nothing and both lists stay empty.
            _ListAll.Clear();
            // Drops the entries of the old folder.
            _ListEntry.Clear();

            // Loads the new folder and records it in _FilePath.
            LoadFileList(path);
            // Applies the current filter.
            SetFileList(sFind);
            // With _ListEntry just cleared, this empties the entry view and resets its count.
            LoadEntryList();
        }

        #endregion

        #region Menu 

        #region path

        /// <summary>Select folder</summary>
        /// <param name="title">folder dialog box discription</param>
        /// <param name="defDir">default folder path</param>
        /// <param name="retPath">selected folder path</param>
        /// <returns>True(OK) or False(no selected folder)</returns>
        private bool fSelectFolder(string title, string defDir, ref string retPath)
        {
            // Stays empty when the dialog is cancelled.
            retPath = "";

            // False unless OK is pressed.
            bool bRet = false;

            // Disposed below once the result has been read.
            FolderBrowserDialog dlgBrowse = new FolderBrowserDialog();
            // Opens at the current folder.
            dlgBrowse.SelectedPath = defDir;

            // Text shown in the dialog.
            dlgBrowse.Description = title;
            // Lets the user create a folder.
            dlgBrowse.ShowNewFolderButton = true;
            // Only OK returns a path.
            if (dlgBrowse.ShowDialog() == DialogResult.OK)
            {
                // Takes the chosen folder.
                retPath = dlgBrowse.SelectedPath;

                // Marks success.
                bRet = true;
            }

            // Releases the dialog.
            dlgBrowse.Dispose();
            // Drops the reference.
            dlgBrowse = null;

            // True when a folder was chosen.
            return bRet;
        }

        #endregion

        #endregion

        #region Extension

        /// <summary>
        /// Keeps the files whose extension matches any entry of arrExtension, preserving their
        /// order. The break stops a file from being added twice when several extensions match.
        /// </summary>
        private string[] GetFileToExtension(string[] arrFile, string[] arrExtension)
        {
            // Collects the matches.
            List<string> list = new List<string>();

            // Checks each dropped file.
            foreach (var fileName in arrFile)
            {
                // Tries each extension in turn.
                for (int i = 0; i < arrExtension.Length; i++)
                {
                    // Extension test for one file.
                    if (clsCommonUtil.checkFileExtension(fileName, arrExtension[i]))
                    {
                        // Keeps the file.
                        list.Add(fileName);
                        // Stops at the first matching extension.
                        break;
                    }
                }
            }
            // An empty array when nothing matched.
            return list.ToArray();
        }
        #endregion
        #endregion

        #region Event

        #region textbox

        /// <summary>
        /// Records the path at focus time so txtPath_Leave can tell whether it changed.
        /// </summary>
        private void txtPath_Enter(object sender, EventArgs e)
        {
            // Stores the trimmed path.
            m_sBefPath = txtPath.Text.Trim();

            // Shared focus behaviour from clsGuiUtil.
            clsGuiUtil.control_Enter(sender, e);
        }
        /// <summary>
        /// Normalises the typed path and reloads both lists only if it differs from the path
        /// recorded on Enter.
        /// </summary>
        private void txtPath_Leave(object sender, EventArgs e)
        {
            // Trims the typed path.
            string sPath = txtPath.Text.Trim();
            // Normalises its trailing end.
            sPath = clsCommonUtil.chkPathEnd(sPath);

            //change path
            fSetPathDiffPrc(sPath);

            // Shared leave behaviour from clsGuiUtil.
            clsGuiUtil.control_Leave(sender, e);
        }

        /// <summary>
        /// Filters only the loaded names; the folder is not re-read.
        /// </summary>
        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            //find
            string sFind = txtFind.Text.Trim();

            // Rebuilds the visible list.
            SetFileList(sFind);
        }
        /// <summary>
        /// Wraps the drop in the same Enter/Leave pair as a typed edit, so the old path is recorded
        /// first and the change check runs afterwards.
        /// </summary>
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            //Focus event.
            txtPath_Enter(sender, e);

            // The handler is attached to txtPath, so the sender is that text box.
            TextBox txtBox = (TextBox)sender;
            // Reads the dropped paths.
            string[] arrDir = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // clsGuiUtil writes the dropped folder into the box.
            clsGuiUtil.txtDir_DragDrop(txtBox, arrDir);


            //change path
            txtPath_Leave(sender, e);

        }

        #endregion

        #region button

        /// <summary>To entry.</summary>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            // Gathers error text from validation and sorting.
            string sRetErr = "";

            #region get from current entry info.

            // Id of the record being edited. If the label still shows "---", TryParse fails and
            // sets iId to 0.
            int iId = 0;
            // Reads the id label of the current mode.
            switch (_StartupMode)
            {
                // Id label of pnlAve.
                case emDatType.Average:
                    // Parses the Average id.
                    int.TryParse(lblAveIdx.Text, out iId);
                    break;

                // Id label of pnlSubAve.
                case emDatType.DatAverage:
                    // Parses the DatAverage id.
                    int.TryParse(lblSubAveId.Text, out iId);
                    break;

                // No id in this mode.
                case emDatType.None:
                    break;

                // No id in this mode.
                case emDatType.Subtract:
                    break;
            }
            // Validation comes first, so nothing below changes when the input is rejected.
            if (CheckEntry(iId, ref sRetErr) == false)
            {
                // Shows the collected messages.
                clsCommonUtil.showMsg(sRetErr);
                // The dialog stays open.
                return;
            }

            // Copies the option panel values into the public properties.
            switch (_StartupMode)
            {
                // Builds the Average results.
                case emDatType.Average:
                    // Bitmask built from the check boxes.
                    int iProcess = 0;
                    // Stays empty unless Average is checked.
                    string sAveName = "";

                    // Example: both boxes checked give 1 + 2 = 3, matching the decoding in
                    // LoadAverage.
                    if (ckbPrcIndiv.Checked) iProcess++;
                    // Only the Average option supplies a name.
                    if (ckbPrcAverage.Checked)
                    {
                        // Adds bit 2.
                        iProcess = iProcess + 2;

                        // Takes the trimmed name.
                        sAveName = txtRangeName.Text.Trim();
                    }

                    // Stores the bitmask.
                    Process = iProcess;
                    // The name is stored empty when Average is unchecked.
                    AveName = sAveName;

                    // Done for Average.
                    break;

                // DatAverage keeps only a name.
                case emDatType.DatAverage:
                    // Takes the trimmed name.
                    string sSubAveName = txtSubAveName.Text.Trim();

                    // Stores the name.
                    AveName = sSubAveName;

                    // Done for DatAverage.
                    break;

                // No fields in this mode.
                case emDatType.None:
                    break;

                // No fields in this mode.
                case emDatType.Subtract:
                    break;
            }

            #endregion

            #region Entry selection information.

            // The view, not the list passed in, is the source of truth: _ListEntry is rebuilt from
            // the displayed names.
            _ListEntry.Clear();
            // An empty view leaves _ListEntry empty.
            if (lstvEntryFile.Items.Count > 0)
            {
                // One full path per displayed entry.
                string[] arrEntryOnedirFileName = new string[lstvEntryFile.Items.Count];
                // Builds each path in turn.
                for (int nCnt = 0; nCnt < arrEntryOnedirFileName.Length; nCnt++)
                {
                    // Every entry is taken to live in _FilePath, e.g. folder "D:\x\" and item
                    // "a.dat" give "D:\x\a.dat".
                    arrEntryOnedirFileName[nCnt] = clsCommonUtil.chkPathEnd(_FilePath) +
                                                   lstvEntryFile.Items[nCnt].Text;
                }

                // Receives the sorted paths.
                List<string> arrEntry = new List<string>();
                // Sorts the paths; on failure the dialog stays open and _ListEntry is left
                // cleared.
                if (clsCommonUtil.sortList(arrEntryOnedirFileName, ref arrEntry, ref sRetErr) == false)
                {
                    // Shows the sort error.
                    clsCommonUtil.showMsg(sRetErr);
                    // The dialog stays open.
                    return;
                }

                // Stores the sorted full paths.
                _ListEntry.AddRange(arrEntry);
            }

            #endregion

            // Setting DialogResult closes a modal dialog; the caller then reads ListEntry and the
            // properties.
            DialogResult = DialogResult.OK;
            
        }

        /// <summary>Clear path and lists.</summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Emptying the box and then running the leave logic clears the lists through
            // fSetPathDiffPrc when the recorded path was not already empty.
            this.txtPath.Text = "";
            // Runs the path-change check.
            txtPath_Leave(this.txtPath, null);

            // Cleared again here, so the lists end up empty whether or not a path change was
            // detected.
            _ListAll.Clear();
            // Drops the entries.
            _ListEntry.Clear();
            // Empties the folder view.
            lstvAllFile.Items.Clear();
            // Empties the entry view.
            lstvEntryFile.Items.Clear();

            // Resets the count label.
            clsGuiUtil.lblFileNum_SetText(lblEntryFileNum, lstvEntryFile, lstvEntryFile.Items.Count);
        }

        /// <summary>Cancel or close form.</summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the modal dialog; ListEntry still holds the last values set.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>reload</summary>
        private void btnReload_Click(object sender, EventArgs e)
        {
            // Receives the path check message.
            string sMsg = "";

            // Uses the text in the box, which may differ from _FilePath if it was typed but not
            // yet left.
            string sPath = this.txtPath.Text.Trim();
            // Normalises the trailing end.
            sPath = clsCommonUtil.chkPathEnd(sPath);

            // The folder must exist before it is re-read.
            if (CheckPathEntry(sPath, ref sMsg) == false)
            {
                // Shows why the path was rejected.
                clsCommonUtil.showMsg(sMsg);
                // Keeps the current lists.
                return;
            }

            // Reloads while keeping the current filter. Entries are not cleared here, unlike a
            // path change.
            string sFind = this.txtFind.Text.Trim();

            // Re-reads the folder.
            LoadFileList(sPath);
            // Applies the filter.
            SetFileList(sFind);
        }

        /// <summary>path select</summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Recorded before the dialog opens, so fSetPathDiffPrc compares the chosen folder with
            // the one in the box.
            m_sBefPath = this.txtPath.Text.Trim();
            // Normalised the same way as the chosen path.
            m_sBefPath = clsCommonUtil.chkPathEnd(m_sBefPath);
            // Stays empty when the dialog is cancelled.
            string sSelectPath = "";

            // Cancelling changes nothing.
            if (fSelectFolder(	"Select the data folder.", m_sBefPath, ref sSelectPath) == true)
            {
                // Normalised before the comparison.
                sSelectPath = clsCommonUtil.chkPathEnd(sSelectPath);

                //change path
                fSetPathDiffPrc(sSelectPath);

                // The box is updated after the reload.
                this.txtPath.Text = sSelectPath;
                // Moves focus back to the path box.
                this.txtPath.Focus();
            }
        }

        /// <summary>Listview selected with buttons</summary>
        private void btnAddEntry_Click(object sender, EventArgs e)
        {
            //Selected count.
            if (lstvAllFile.SelectedItems.Count == 0)
            {
                // Nothing is selected, so there is nothing to add.
                return;
            }

            // Suspends redraw while several items are added.
            clsGuiUtil.BeginUpdate(lstvEntryFile);

            // Adds each selected file once. A name already present in the entry view is skipped,
            // so repeated adds create no duplicates.
            for (int nCnt = 0; nCnt < lstvAllFile.SelectedItems.Count; nCnt++)
            {
                // Name of the selected file.
                string sName = lstvAllFile.SelectedItems[nCnt].Text;
                // Ends equal to Items.Count when no match is found.
                int nSearch = 0;
                // Linear search through the entries.
                for (nSearch = 0; nSearch < lstvEntryFile.Items.Count; nSearch++)
                {
                    // Match found.
                    if (sName.Equals(lstvEntryFile.Items[nSearch].Text))
                    {
                        // Stops the search.
                        break;
                    }
                }
                // Reaching the end means the name is new.
                if (nSearch >= lstvEntryFile.Items.Count)
                {
                    // Adds the new name.
                    lstvEntryFile.Items.Add(sName);
                }
            }

            // Resumes redraw.
            clsGuiUtil.EndUpdate(lstvEntryFile);

            // Updates the count label.
            clsGuiUtil.lblFileNum_SetText(lblEntryFileNum,lstvEntryFile, lstvEntryFile.Items.Count);

            // Clears the selection, so pressing Add again does nothing.
            lstvAllFile.SelectedItems.Clear();
        }

        /// <summary>Listview exclude with buttons.</summary>
        private void btnSubEntry_Click(object sender, EventArgs e)
        {
            // Index of the item being removed.
            int nIdx = 0;

            // Nothing is selected, so there is nothing to remove.
            if (lstvEntryFile.SelectedIndices.Count == 0)
            {
                return;
            }

            // Suspends redraw while removing.
            lstvEntryFile.BeginUpdate();

            // Removes from the highest index down, so earlier indices stay valid. Example: with
            // items 1 and 3 selected, item 3 is removed first, then item 1.
            for (int nCnt = (lstvEntryFile.SelectedIndices.Count - 1); nCnt >= 0; nCnt--)
            {
                // Index of the next item to remove.
                nIdx = lstvEntryFile.SelectedIndices[nCnt];
                // Removes it.
                lstvEntryFile.Items.RemoveAt(nIdx);
            }

            // Resumes redraw.
            lstvEntryFile.EndUpdate();

            // Sets the count text directly through getFileNumStr rather than lblFileNum_SetText.
            lblEntryFileNum.Text = clsCommonUtil.getFileNumStr(lstvEntryFile.Items.Count);

            // Leaves nothing selected.
            lstvEntryFile.SelectedIndices.Clear();
        }

        #endregion

        #region check, radio

        /// <summary>Check changed</summary>
        private void ckbPrcAverage_CheckedChanged(object sender, EventArgs e)
        {
            // The name box is editable only while the average option is checked.
            txtRangeName.Enabled = ckbPrcAverage.Checked;
        }

        #endregion
        
        #region listvew

        #region function
        /// <summary>
        /// Adds files[startIndex] through files[startIndex + count - 1], e.g. startIndex 10 and
        /// count 5 add items 10 to 14. Redraw is suspended during the adds.
        /// </summary>
        private void lv_AddFile(ListView lv, string[] files, int startIndex, int count) 
        {
            // Suspends redraw.
            clsGuiUtil.BeginUpdate(lv);
            
           // Adds each name in turn.
           for (int nCnt = 0; nCnt < count; nCnt++)
           {
               // Adds one name.
               lv.Items.Add(files[startIndex + nCnt]);
           }

           // Resumes redraw.
           clsGuiUtil.EndUpdate(lv);
        }
        #endregion

        #region Entry

        private void lstvEntryFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return and Delete both remove the selected entries.
            if ((e.KeyCode == Keys.Return) || e.KeyCode == Keys.Delete)
            {
                // Same removal as the button.
                btnSubEntry_Click(sender, e);
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                // Ctrl+A on an empty list does nothing.
                if (this.lstvEntryFile.Items.Count > 0)
                {
                    // Suspends redraw during the selection.
                    this.lstvEntryFile.BeginUpdate(); // ここで一時停止
                    // Selects every entry with one message.
                    SelectAllItems(this.lstvEntryFile);
                    // Resumes redraw.
                    this.lstvEntryFile.EndUpdate(); // ここで処理が行われる
                }
            }
        }
        private void lstvEntryFile_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click removes entries.
            if (e.Button == MouseButtons.Left)
            {
                // Removes the selection.
                btnSubEntry_Click(sender, e);
            }
        }
        private void lstvEntryFile_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts drag-to-select.
            _IsMouseDown = true;
        }
        private void lstvEntryFile_MouseMove(object sender, MouseEventArgs e)
        {
            // Item under the cursor, if any.
            ListViewItem item = null;

            //ドラッグ中でない場合は抜ける
            if (_IsMouseDown == false)
            {
                // The button is not held, so nothing is selected.
                return;
            }

            // Finds the item under the cursor.
            item = lstvEntryFile.GetItemAt(e.X, e.Y);

            // Empty space under the cursor selects nothing.
            if (item != null)
            {
                // Adds to the selection without clearing earlier items.
                item.Selected = true;
            }
        }
        private void lstvEntryFile_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends drag-to-select.
            _IsMouseDown = false;
        }
        #endregion

        #region All
        private void lstvAllFile_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return adds the selected files; Delete is not handled in this list.
            if (e.KeyCode == Keys.Return)
            {
                // Same add as the button.
                btnAddEntry_Click(sender, e);
            }
            else if(e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                // Ctrl+A on an empty list does nothing.
                if (this.lstvAllFile.Items.Count > 0) 
                {
                    // Suspends redraw during the selection.
                    this.lstvAllFile.BeginUpdate(); // ここで一時停止
                    // Selects every file with one message.
                    SelectAllItems(this.lstvAllFile);
                    // Resumes redraw.
                    this.lstvAllFile.EndUpdate(); // ここで処理が行われる
                }
            }
        }
        private void lstvAllFile_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click adds files.
            if (e.Button == MouseButtons.Left)
            {
                // Adds the selection.
                btnAddEntry_Click(sender, e);
            }
        }
        private void lstvAllFile_MouseDown(object sender, MouseEventArgs e)
        {
            // Shares the same flag as the entry list.
            _IsMouseDown = true;
        }
        private void lstvAllFile_MouseMove(object sender, MouseEventArgs e)
        {
            // Item under the cursor, if any.
            ListViewItem item = null;

            //ドラッグ中でない場合は抜ける
            if (_IsMouseDown == false)
            {
                // The button is not held, so nothing is selected.
                return;
            }

            // Finds the item under the cursor.
            item = lstvAllFile.GetItemAt(e.X, e.Y);

            // Empty space under the cursor selects nothing.
            if (item != null)
            {
                // Extends the selection.
                item.Selected = true;
            }
        }
        private void lstvAllFile_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends drag-to-select.
            _IsMouseDown = false;
        }

        #endregion

        #region Drag and Drop

        private void lstvEntryFile_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Full paths of the dropped files.
                var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                
                // Files with other extensions are dropped from the list first.
                files = GetFileToExtension(files, this._FileExtension);

                // Nothing matched, so nothing changes.
                if(files.Length == 0) return;

                // Entries are stored as bare names joined to _FilePath later, so dropped files
                // must come from the listed folder.
                string sAllPath = txtPath.Text.Trim();
                // Normalised before the comparison.
                sAllPath = clsCommonUtil.chkPathEnd(sAllPath);
                
                // The folder of the first matching file decides for the whole drop.
                string sWkPath = clsCommonUtil.getDirectoryName(files[0]);
                // Normalised the same way.
                sWkPath = clsCommonUtil.chkPathEnd(sWkPath);

                // Same folder: the names are appended without a duplicate check.
                if (sAllPath.Equals(sWkPath))
                {
                    // Adds each dropped name.
                    foreach(var fileName in files)
                    {
                        // Name part only.
                        this.lstvEntryFile.Items.Add(clsCommonUtil.getFileName(fileName));
                    }
                }
                else if(sAllPath.Length == 0)
                {
                    // With no folder set, the drop's folder becomes the path. txtPath_Leave loads
                    // its listing and clears the entries before the names are added.
                    txtPath.Text = sWkPath;
                    // Runs the path-change check.
                    this.txtPath_Leave(txtPath, null);

                    // Adds each dropped name.
                    foreach (var fileName in files)
                    {
                        // Name part only.
                        this.lstvEntryFile.Items.Add(clsCommonUtil.getFileName(fileName));
                    }
                }
                // A drop from another folder while a path is set adds nothing; only the count is
                // refreshed.
                clsGuiUtil.lblFileNum_SetText(lblEntryFileNum, lstvEntryFile, lstvEntryFile.Items.Count);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
