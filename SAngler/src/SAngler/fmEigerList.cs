/*
 * Shows a modal picker for choosing a data folder, narrowing its file list with comma-separated
 * name terms, picking one file and one of its datalists, and moving frame indices from an index
 * grid into a sorted entry grid. The constructors copy their inputs and build the controls. Shown
 * loads the folder's file list and only then restores passed-in entries, because each entry's file
 * number is a position in that list. The handlers share _FullPathFile, _EntryList and the
 * _HdfParameters cache. Entry validates the choices, publishes them through Process, AveName,
 * EntryItem and Filter, and then sets DialogResult, which closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// The caller shows this form as a dialog and reads the public properties afterwards. They hold
    /// the confirmed values only when DialogResult is OK, because Cancel leaves them as the
    /// constructor set them.
    /// </summary>
    public class fmEigerList : Form
    {
        #region enum
        #endregion

        #region const
        /// <summary>
        /// Placeholder text for the number label and the item-count labels when there is no value
        /// to show, for example "No.---" for a new entry.
        /// </summary>
        private const string DEF_STR = "---";
        #endregion

        #region struct
        # region ListView連続選択用
        /// <summary>
        /// Sequential layout with platform-dependent character set, so this struct can be passed by
        /// reference to SendMessage as the Win32 list view item structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct LVITEM
        {
            /// <summary>
            /// Only LVIF_STATE is set here, so the list view reads only the state and stateMask
            /// members and ignores the rest of the structure.
            /// </summary>
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            /// <summary>
            /// Selects which state bits the message changes. state then gives the new values for
            /// those bits, so both hold LVIS_SELECTED to turn selection on.
            /// </summary>
            public uint stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        }
        #endregion

        #endregion

        #region member
        /// <summary>
        /// Matches the signature of lv_AddFile, which Init wraps into fileListDelegate.
        /// </summary>
        private delegate void FileListDelegate(ListView lv, string[] files, int startIndex, int count);
        private FileListDelegate fileListDelegate;

        /// <summary>
        /// Passed on to the helper that Init builds when the caller supplies none.
        /// </summary>
        private bool _Debug;
        /// <summary>
        /// Enables or disables the path text box and the Browse button in InitControl.
        /// </summary>
        private bool _PathChange;

        /// <summary>
        /// Log object from the caller. FormClosed sets it to null.
        /// </summary>
        private clsLog CLS_LOG;
        private clsEigerHdfPythonFunc _cPython;
        private clsConfigProcess _cConf; // for create python class of null only.
        /// <summary>
        /// Extensions the folder scan keeps and CheckEntryFile compares against. CheckEntryFile
        /// reads its Length, so it must be non-null by the time a file is selected.
        /// </summary>
        private string[] _FileExt;
        /// <summary>
        /// Starting folder, normalized by chkPathEnd and shown in txtPath by InitControl.
        /// </summary>
        private string _FilePath = "";
        /// <summary>
        /// Other stored entries, read only by CheckEntry to reject an average name already used by
        /// an entry with a different Id. It stays null when the caller passes null, and the check
        /// is then skipped.
        /// </summary>
        private clsEigerEntryList[] _ListExisting;

        /// <summary>
        /// Set by MouseDown and cleared by MouseUp on both grids.
        /// </summary>
        bool _IsMouseDown = false;

        /// <summary>
        /// Folder path recorded before a possible change. SetPathDiffPrc compares the new path with
        /// it to decide whether to reload.
        /// </summary>
        private string _BefPath = "";
        private Color _BackgroundColor = Color.Empty;

        /// <summary>
        /// Full paths of the current folder's files in scan order. Every FileNo in _EntryList and
        /// every number shown in cmbHdfFile is a position in this list, so it must only be refilled
        /// together with clearing or rebuilding the entries.
        /// </summary>
        private List<string> _FullPathFile = new List<string>();

        # region ListView連続選択用API
        /// <summary>
        /// Base value of the Win32 list view message range. LVM_SETITEMSTATE is at offset 43 from
        /// it.
        /// </summary>
        private const uint LVM_FIRST = 0x1000;
        private const uint LVM_SETITEMSTATE = (LVM_FIRST + 43);
        /// <summary>
        /// Tells the list view that the state and stateMask members of LVITEM are valid.
        /// </summary>
        private const uint LVIF_STATE = 0x0008;
        /// <summary>
        /// Selected-state bit for list view items.
        /// </summary>
        private const uint LVIS_SELECTED = 0x0002;
        #endregion
        #endregion

        #region コントロール
        /// <summary>
        /// Holds components such as the tooltip. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnSubEntry;
        private System.Windows.Forms.Button btnAddEntry;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox chkAveTotal;
        private System.Windows.Forms.CheckBox chkIndiv;
        private System.Windows.Forms.TextBox txtAveName;
        private System.Windows.Forms.GroupBox grpAll;
        private System.Windows.Forms.GroupBox grpEntry;
        private System.Windows.Forms.Label lblEntryNum;
        private System.Windows.Forms.ToolTip ttpBtn;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPathHeader;
        private System.Windows.Forms.Button btnClear;
        /// <summary>
        /// Entry grid with File, Datalist and Index columns. Row i always shows _EntryList[i],
        /// because it is rebuilt from the list after every change.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvEntryList;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Names of the datalists inside the selected file, in the order the helper reports them.
        /// The selected position is stored as DatalistIndex.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDatalist;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Holds "NNNN: name" strings, where NNNN is the file's position in _FullPathFile.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbHdfFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFileFilter;
        private System.Windows.Forms.TextBox txtFileFilter;
        /// <summary>
        /// Index grid with one text column listing the frame numbers "0", "1", … of the selected
        /// datalist. Multiple rows can be selected and added at once.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clDatalist;
        private System.Windows.Forms.DataGridViewTextBoxColumn clIndex;
        private System.Windows.Forms.Label lblIndexNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        /// <summary>
        /// Shows "No." followed by the three-digit entry Id, or the placeholder when the Id is
        /// negative.
        /// </summary>
        private System.Windows.Forms.Label lblNo;
        /// <summary>
        /// Panel with the Individual and Average total options. It is shown only in range-entry
        /// mode.
        /// </summary>
        private System.Windows.Forms.Panel pnlAve;
        #endregion

        #region プロパティ
        /// <summary>
        /// Bit set of output methods, in which 1 means Individual and 2 means Average total, as
        /// GetProcessUnit builds it. The constructor value sets the check boxes on Shown, and Entry
        /// replaces it.
        /// </summary>
        public int Process { get; private set; }
        /// <summary>
        /// Id of the entry being edited, or -1 for a new one. It drives the number label and the
        /// duplicate-name check.
        /// </summary>
        private int _Id = -1;
        /// <summary>
        /// Name for the averaged output. Entry leaves it empty when Average total is unchecked.
        /// </summary>
        public string AveName { get; private set; } = "";
        /// <summary>
        /// Selected items grouped per file and then per datalist. After Entry, each File is a full
        /// path taken from _FullPathFile. It stays null when the constructor got no items and Entry
        /// was never pressed.
        /// </summary>
        public clsEigerEntryFile[] EntryItem{ get; private set; }
        /// <summary>
        /// Comma-separated filter text. The constructor value seeds the filter box, and Entry
        /// stores the box's trimmed text.
        /// </summary>
        public string Filter { get; private set; } = "";
        /// <summary>
        /// Chooses the layout: range entry shows the averaging panel and dark entry hides it.
        /// </summary>
        public emStartupMode Startup { get; private set; }
        #endregion

        /// <summary>
        /// File parameters fetched from the helper, keyed by the HdfFile each set reports.
        /// SetHdfParameter keeps at most one set per file.
        /// </summary>
        private List<clsEigerHdfParameter> _HdfParameters = new List<clsEigerHdfParameter>();
        /// <summary>
        /// Flat list of chosen rows (file number, file, datalist position and name, frame index),
        /// kept sorted by btnAddEntry_Click and mirrored in dgvEntryList.
        /// </summary>
        private List<stEigerList> _EntryList = new List<stEigerList>();

        #region [API]ListView連続選択用
        /// <summary>
        /// Win32 SendMessage declared with a by-reference LVITEM, so the structure is marshalled as
        /// a pointer in lParam.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint uMsg, IntPtr wParam, ref LVITEM lParam);
        #endregion

        #region コンストラクタ
        /// <summary> コンストラクタ(Form生成用) </summary>
        /// <param name="cLog">ログ管理クラス</param>
        /// <param name="clrBack">背景色</param>
        /// <param name="iStartup">起動モード(0:エントリ追加, 1:ダーク追加)</param>
        /// <param name="id">編集対象ID</param>
        /// <param name="avename">平均名</param>
        /// <param name="arrItems">登録アイテム情報</param>
        public fmEigerList(clsLog cLog,clsConfigProcess cConf, clsEigerHdfPythonFunc cPython, Color clrBack, string[] arrFileExt, int iStartup, int id, int process, string avename, string[] arrItems, string path, string filter, bool pathchange, clsEigerEntryList[] arrExist,bool bDebug)
        {
            // Edit form of the constructor: an existing Id, its process bits and its average name
            // are shown again.
            InitForm(cLog, cConf, cPython, clrBack, arrFileExt, iStartup, id, process, avename, arrItems, path, filter, pathchange, arrExist, bDebug);
        }

        /// <summary>
        /// New-entry form: Id -1, process 0 and an empty average name, so the number shows the
        /// placeholder and both check boxes start unchecked.
        /// </summary>
        public fmEigerList(clsLog cLog, clsConfigProcess cConf, clsEigerHdfPythonFunc cPython, Color clrBack, string[] arrFileExt, int iStartup, string[] arrItems, string path, string filter, bool pathchange, clsEigerEntryList[] arrExist,bool bDebug)
        {
            InitForm(cLog, cConf, cPython, clrBack, arrFileExt, iStartup, -1, 0, "", arrItems, path, filter, pathchange, arrExist,bDebug);
        }

        /// <summary>
        /// Common setup for both constructors. It copies the arguments into fields and then runs
        /// Init, which reads many of those fields, so every assignment has to come before the call
        /// to Init.
        /// </summary>
        private void InitForm(
            clsLog now_cLog,
            clsConfigProcess cConf, 
            clsEigerHdfPythonFunc cPython,
            Color clrBack, 
            string[] arrFileExt, 
            int iStartup, 
            int id, 
            int process, 
            string avename, 
            string[] arrItems, 
            string path, 
            string filter, 
            bool pathchange, 
            clsEigerEntryList[] arrExist,
            bool bDebug)
        {
            // Must run first, because every later step reads or writes controls that it creates.
            InitializeComponent();

            this.CLS_LOG = now_cLog;
            this._cConf = cConf;
            this._cPython = cPython;
            // The extension array is copied, so later changes to the caller's array do not affect
            // this form.
            this._FileExt = null;
            if (arrFileExt != null)
            {
                this._FileExt = new string[arrFileExt.Length];
                Array.Copy(arrFileExt, this._FileExt, arrFileExt.Length);
            }

            // The path is normalized so the later comparison with _BefPath matches the same folder
            // written with or without a trailing separator.
            this._FilePath = clsCommonUtil.chkPathEnd(path);

            this._Id = id;
            this.Process = process;
            this.AveName = avename;
            this.Filter = filter;
            // Items are parsed here but shown only on Shown, once the folder's file list is
            // available.
            if((arrItems != null) && (arrItems.Length > 0))
            {
                // Parsed items are kept as given here. The file names must equal full paths in
                // _FullPathFile, or SetEntryList drops them on Shown.
                this.EntryItem = this.ConvEigerEntryFileToString(arrItems);
            }

            this._Debug = bDebug;

            this._PathChange = pathchange;
            this._BackgroundColor = clrBack;
            // Without a list of existing entries the field stays null, and CheckEntry then
            // performs no duplicate-name check.
            if (arrExist != null)
            {
                this._ListExisting = new clsEigerEntryList[arrExist.Length];
                Array.Copy(arrExist, this._ListExisting, arrExist.Length);
            }
            // The integer is cast straight to the enum. InitControl changes the layout only for
            // RangeEntry and DarkEntry, and any other value keeps the designer layout.
            this.Startup = (emStartupMode)iStartup;

            // Runs after every field is set, because InitControl reads the color, mode, path,
            // filter and pathchange values.
            this.Init();

            // Centers the dialog over its owner when it is shown with one.
            this.StartPosition = FormStartPosition.CenterParent;
        }
        #endregion

        #region Form操作
        /// <summary>
        /// Drops the log reference when the form closes.
        /// </summary>
        private void fmEigerList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Released on close. The form must not be reused after closing, because handlers would
            // then see a null log.
            this.CLS_LOG = null;
            GC.Collect();
        }
        #endregion

        /// <summary>
        /// Runs once when the form first appears. It restores the check boxes and name from the
        /// constructor values, loads the file list, and then rebuilds the entries on top of that
        /// list.
        /// </summary>
        private void fmEigerList_Shown(object sender, EventArgs e)
        {
            string strId = DEF_STR;
            // An Id of -1 means there is no stored entry and shows "No.---". For example, Id 7
            // shows "No.007".
            if (0 <= this._Id)
            {
                strId = string.Format("{0:000}", this._Id);
            }
            string strNo = string.Format("No.{0}", strId);

            this.lblNo.Text = strNo;

            // The event handlers are already attached by now. Setting chkAveTotal here raises
            // CheckedChanged, which enables txtAveName to match.
            this.chkIndiv.Checked = this.GetProcessUnitFlg(this.Process, emProcessUnit.Individual);
            this.chkAveTotal.Checked = this.GetProcessUnitFlg(this.Process, emProcessUnit.AllAverage);
            // The stored average name is shown only when averaging is enabled.
            if (true == this.chkAveTotal.Checked)
            {
                this.txtAveName.Text = this.AveName;
            }
            this.btnFileFilter_Click(null, null);   // ファイル一覧表示

            // Entries are restored only after the file list is loaded, because SetEntryList
            // resolves each stored full path against _FullPathFile. Files missing from the folder
            // are dropped.
            if (0 < this.cmbHdfFile.Items.Count)
            {
                // EntryItem is null when no items were passed, and SetEntryList then returns an
                // empty array, so the grid starts empty.
                stEigerList[] arrEntryItem = this.SetEntryList(this.EntryItem);
                this._EntryList = new List<stEigerList>(arrEntryItem);
                this.dgvEntryList_SetAll();
            }
        }

        #region 内部関数
        /// <summary>
        /// Makes sure a helper exists, then prepares controls, events, z-order and tab order in
        /// that order.
        /// </summary>
        private void Init()
        {
            if (_cPython != null)
            {
                // pass
            }
            else
            {
                // Without a supplied helper, one is built from the "py" folder under the working
                // directory. This requires _cConf to be non-null.
                string pypath = System.IO.Path.Combine(Environment.CurrentDirectory, "py");
                // The configured maximum parallelism and the debug flag are handed to the helper
                // it builds here.
                _cPython = new clsEigerHdfPythonFunc(pypath, _cConf.SYSTEM_INFO.MaxParallelism, this._Debug);
            }

            // Runs before InitEvent, so resetting the check boxes fires no handler. That is why
            // InitControl sets txtAveName.Enabled by hand.
            this.InitControl();                     // コントロール初期化

            this.InitEvent();                       // コントロールイベント設定
            this.SetCtrl_ZOrder();                  // コントロールのZOrderを設定
            this.SetCtrl_TabIndex();                // コントロールのタブインデックスを設定

            // Wraps lv_AddFile so a batch of file names can be added to a list view through the
            // delegate.
            this.fileListDelegate = new FileListDelegate(this.lv_AddFile);
       }

        /// <summary> コントロール初期化 </summary>
        private void InitControl()
        {
            // Applies the background color, arranges the panels for the startup mode, resets every
            // input to empty, and sizes the form around the main panel.
            this.BackColor = this._BackgroundColor;
            this.pnlMain.BackColor = this._BackgroundColor;
            this.pnlMain.Left = 0;
            this.pnlMain.Visible = true;
            this.pnlMain.Enabled = true;

            // Enum Equals compares values, so this is the same test as ==.
            if (this.Startup.Equals(emStartupMode.RangeEntry))
            {   // エントリ項目設定時
                this.pnlAve.Visible = true;
                this.pnlAve.Enabled = true;

                // Range entry shows the averaging panel, with the main panel 5 pixels below it.
                // Dark entry hides that panel and moves the main panel to the top.
                this.pnlMain.Top = this.pnlAve.Top + this.pnlAve.Height + 5;
            }
            else if (this.Startup.Equals(emStartupMode.DarkEntry))
            {   // ダークファイル登録時
                this.pnlAve.Visible = false;
                this.pnlAve.Enabled = false;

                this.pnlMain.Top = 0;
            }

            // コントロールの配置
            this.btnDelete.Top = this.pnlMain.Top + this.pnlMain.Height + 10;
            // Cancel and Entry share Delete's row, so all three bottom buttons line up.
            this.btnCancel.Top = this.btnDelete.Top;
            this.btnEntry.Top = this.btnDelete.Top;

            // Form height is the bottom edge of the buttons plus 47 pixels. It is recomputed
            // further down.
            this.Height = this.btnDelete.Top + this.btnDelete.Height + 47;

            #region パスコントロール
            // Shows "---" and right-aligns it to the entry grid's right edge, because the grid
            // holds no rows yet.
            this.lblItemNum_SetText(this.lblEntryNum, this.dgvEntryList, 0, true);
            // Shows "---" for the index count. This overload keeps the label where it is.
            this.lblItemNum_SetText(this.lblIndexNum, 0, true);

            this.txtPath.Text = this._FilePath;
            #endregion

            // Both options start unchecked. Shown sets them again from Process.
            this.chkIndiv.Checked = false;
            this.chkAveTotal.Checked = false;
            this.txtAveName.Enabled = this.chkAveTotal.Checked;

            this.txtAveName.Text = "";
            this.lblNo.Text = string.Format("No.{0}", DEF_STR);

            this.txtFileFilter.Text = this.Filter;
            // Both combos start empty with no selection. The file combo is filled later by
            // LoadFileList, and the datalist combo by LoadDatalist.
            this.cmbHdfFile.Items.Clear();
            this.cmbHdfFile.SelectedIndex = -1;
            this.cmbDatalist.Items.Clear();
            this.cmbDatalist.SelectedIndex = -1;

            #region ToolTip
            // The values are in milliseconds: one second before a tip appears or moves to another
            // control, and ten seconds on screen.
            this.ttpBtn.InitialDelay = 1000;      //起動までのマウスの待機時間
            this.ttpBtn.ReshowDelay = 1000;       //別のツールヒントを表示する時のマウスの待機時間
            this.ttpBtn.AutoPopDelay = 10000;   //表示を継続する時間
            // Tips are shown even when the form is not the active window.
            this.ttpBtn.ShowAlways = true;

            this.ttpBtn.SetToolTip(this.btnBrowse, "Browse");
            this.ttpBtn.SetToolTip(this.btnAddEntry, "Add");
            this.ttpBtn.SetToolTip(this.btnSubEntry, "Exclude");
            #endregion

            // Path editing and browsing follow the pathchange argument.
            this.txtPath.Enabled = this._PathChange;
            // Browsing follows the same flag as typing, so a fixed folder can't be changed by
            // either route.
            this.btnBrowse.Enabled = this._PathChange;

            // These positions replace the ones set above. The buttons sit directly under the main
            // panel, and the form height follows them.
            int iTop = this.pnlMain.Top + this.pnlMain.Height;
            this.btnCancel.Top = iTop;
            this.btnEntry.Top = iTop;
            this.btnDelete.Top = iTop;

            // The form is 15 pixels wider than the main panel.
            this.Width = this.pnlMain.Width + 15;
            this.Height = this.btnCancel.Top + this.btnCancel.Height + 45;

            // Both grids start empty. The index grid is filled when a datalist is chosen.
            clsGuiUtil.dgv_Clear(this.dgvIndex);
            clsGuiUtil.dgv_Clear(this.dgvEntryList);
        }

        /// <summary> コントロールイベント設定 </summary>
        private void InitEvent()
        {
            #region ボタン
            // Links each control to its handler. It is called once from Init, so handlers are
            // never attached twice.
            this.btnBrowse.Click += btnBrowse_Click;
            this.btnSubEntry.Click += btnSubEntry_Click;
            this.btnAddEntry.Click += btnAddEntry_Click;

            this.btnCancel.Click += btnCancel_Click;
            this.btnEntry.Click += btnEntry_Click;
            this.btnClear.Click += btnClear_Click;

            this.btnFileFilter.Click += btnFileFilter_Click;    // hdfファイル絞込み
            #endregion

            #region テキストボックス
            // The path box uses the shared focus handlers, not txtPath_Enter and txtPath_Leave.
            // Those two run only from txtDir_DragDrop, so a typed path takes effect when Filter is
            // pressed.
            this.txtPath.Enter += clsGuiUtil.control_Enter;
            this.txtPath.Leave += clsGuiUtil.control_Leave;
            this.txtPath.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            // AllowDrop is set on the text box in InitializeComponent. Without it this drop
            // handler would never run.
            this.txtPath.DragDrop += new DragEventHandler(this.txtDir_DragDrop);

            this.txtAveName.Enter += clsGuiUtil.control_Enter;
            this.txtAveName.Leave += clsGuiUtil.control_Leave;

            this.txtFileFilter.Enter += clsGuiUtil.control_Enter;
            this.txtFileFilter.Leave += clsGuiUtil.control_Leave;
            #endregion

            #region コンボボックス
            this.cmbHdfFile.Enter += clsGuiUtil.control_Enter;
            this.cmbHdfFile.Leave += clsGuiUtil.control_Leave;
            this.cmbHdfFile.SelectedIndexChanged += cmbHdfFile_SelectedIndexChanged;

            this.cmbDatalist.Enter += clsGuiUtil.control_Enter;
            this.cmbDatalist.Leave += clsGuiUtil.control_Leave;
            this.cmbDatalist.SelectedIndexChanged += cmbDatalist_SelectedIndexChanged;
            #endregion

            #region リストビュー

            this.dgvIndex.Enter += clsGuiUtil.control_Enter;
            this.dgvIndex.Leave += clsGuiUtil.control_Leave;
            // Double-click and Enter on the index grid act like the add button.
            this.dgvIndex.MouseDoubleClick += dgvIndex_MouseDoubleClick;
            this.dgvIndex.MouseDown += dgvIndex_MouseDown;
            this.dgvIndex.MouseMove += dgvIndex_MouseMove;
            this.dgvIndex.MouseUp += dgvIndex_MouseUp;
            this.dgvIndex.PreviewKeyDown += dgvIndex_PreviewKeyDown;

            this.dgvEntryList.Enter += clsGuiUtil.control_Enter;
            this.dgvEntryList.Leave += clsGuiUtil.control_Leave;
            // Double-click, Enter and Delete on the entry grid act like the exclude button.
            this.dgvEntryList.MouseDoubleClick += dgvEntryList_MouseDoubleClick;
            this.dgvEntryList.MouseDown += dgvEntryList_MouseDown;
            this.dgvEntryList.MouseMove += dgvEntryList_MouseMove;
            this.dgvEntryList.MouseUp += dgvEntryList_MouseUp;
            this.dgvEntryList.PreviewKeyDown += dgvEntryList_PreviewKeyDown;

            this.dgvEntryList.DragDrop += dgvEntryList_DragDrop;
            this.dgvEntryList.DragEnter += clsGuiUtil.control_DragEnter;
            #endregion

            #region チェックボックスイベント
            // Keeps the name box enabled only while Average total is checked.
            this.chkAveTotal.CheckedChanged += ckbPrcAverage_CheckedChanged;
            #endregion
            this.FormClosed += fmEigerList_FormClosed;
            // Shown, not Load, does the first file scan, so the form and its controls already
            // exist and are visible when it runs.
            this.Shown += new System.EventHandler(this.fmEigerList_Shown);
        }

        /// <summary> コントロールのZOrderを設定 </summary>
        private void SetCtrl_ZOrder()
        {
            // Keeps the main panel in front of the averaging panel where they overlap.
            this.pnlMain.BringToFront();
        }

        /// <summary> コントロールのタブインデックスを設定 </summary>
        private void SetCtrl_TabIndex()
        {
            // TabIndex counts within each parent, so the counter restarts at 0 for the form, the
            // averaging panel, the main panel, the List group box and the Entry group box.
            int iTab = 0;
            this.pnlMain.TabIndex = iTab++;
            this.btnDelete.TabIndex = iTab++;
            this.btnEntry.TabIndex = iTab++;
            this.btnCancel.TabIndex = iTab++;

            iTab = 0;
            this.chkIndiv.TabIndex = iTab++;
            this.chkAveTotal.TabIndex = iTab++;
            this.txtAveName.TabIndex = iTab++;

            iTab = 0;
            this.txtPath.TabIndex = iTab++;
            this.btnBrowse.TabIndex = iTab++;
            this.btnClear.TabIndex = iTab;
            this.grpAll.TabIndex = iTab++;
            this.btnAddEntry.TabIndex = iTab++;
            this.btnSubEntry.TabIndex = iTab++;
            this.grpEntry.TabIndex = iTab++;

            iTab = 0;
            this.txtFileFilter.TabIndex = iTab++;
            this.btnFileFilter.TabIndex = iTab++;
            this.cmbHdfFile.TabIndex = iTab++;
            this.cmbDatalist.TabIndex = iTab++;
            this.dgvIndex.TabIndex = iTab++;

            iTab = 0;
            this.dgvEntryList.TabIndex = iTab++;
        }
        #endregion

        #region テキストボックス イベント
        /// <summary> テキストボックス Enter イベント([ダークファイル]フォルダパス テキストボックス) </summary>
        private void txtPath_Enter(object sender, EventArgs e)
        {
            // Remembers the path on entry, so the path on leave can be compared with it to detect
            // a folder change.
            this._BefPath = this.txtPath.Text.Trim();
            // Calls the shared handler afterwards, so the normal focus behavior still applies.
            clsGuiUtil.control_Enter(sender, e);
        }

        /// <summary> テキストボックス Leave イベント([ダークファイル]フォルダパス テキストボックス) </summary>
        private void txtPath_Leave(object sender, EventArgs e)
        {
            // The text is trimmed and normalized in the same way as _BefPath, so only a real
            // folder change leads to a reload.
            string path = this.txtPath.Text.Trim();
            path = clsCommonUtil.chkPathEnd(path);
            this.SetPathDiffPrc(path);
            clsGuiUtil.control_Leave(sender, e);
        }

        /// <summary> テキストボックス DragDrop イベント([ダークファイル]フォルダパス テキストボックス) </summary>
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            // A drop is treated as an enter, a text change and a leave, so the same change
            // detection runs as for typing.
            this.txtPath_Enter(sender, e);

            // On a drop, the data holds the dropped paths as a string array.
            TextBox cTxt = (TextBox)sender;
            string[] folders = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // The shared helper receives the text box and the dropped paths. The leave step that
            // follows reads whatever text the helper left in the box.
            clsGuiUtil.txtDir_DragDrop(cTxt, folders);
            this.txtPath_Leave(sender, e);
        }
        #endregion

        #region ボタンイベント
        /// <summary> [確定]ボタンを押す </summary>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            // When validation fails, a message is shown and DialogResult stays unset, so the
            // dialog stays open for correction.
            string sErr = "";

            // 入力確認
            if (!this.CheckEntry(this._Id, ref sErr))
            {
                clsCommonUtil.showMsg(sErr);
                return;
            }

            // 各イメージ出力方法の指定
            this.Process = this.GetProcessUnit();

            // 平均値合計出力時のファイル名
            string avename = "";
            // The name is taken only when Average total is checked. Otherwise an empty name is
            // published even if the box still holds text.
            if (this.chkAveTotal.Checked)
            {
                avename = this.txtAveName.Text.Trim();
            }
            this.AveName = avename;

            // Built from _EntryList and _FullPathFile. An entry whose file number no longer fits
            // the current list is left out.
            this.EntryItem = this.GetEntryItem();

            // ファイルフィルタ
            this.Filter = this.txtFileFilter.Text.Trim();

            // OK is returned only when at least one entry resolves to a file in the current
            // folder. Otherwise the dialog closes as Cancel.
            if ((this.EntryItem != null) && (0 < this.EntryItem.Length))
            {
                // Setting DialogResult on a form shown as a dialog closes it and returns this
                // value to the caller.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
        }

        /// <summary>[Filter]ボタンを押す</summary>
        private void btnFileFilter_Click(object sender, EventArgs e)
        {
            // Shown calls this with a null sender. That skips clearing, so entries passed to the
            // constructor survive the first file list load.
            if (null != sender)
            {   // 直接呼出し時はスキップ
                // Pressing Filter discards the entries. The reload reads whatever folder txtPath
                // now holds, and its positions may not match existing FileNo values.
                this._EntryList.Clear();
                clsGuiUtil.dgv_Clear(this.dgvEntryList);
            }

            // The path is passed as typed. LoadFileList does nothing when it is empty.
            this.LoadFileList(this.txtPath.Text, this.txtFileFilter.Text);

        }

        /// <summary> [キャンセル]ボタンを押す </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog. The public properties keep their constructor values.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary> [ダークファイル]フォルダパス [参照]ボタンを押す </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The current path becomes both the dialog's start folder and the baseline for
            // detecting a change.
            this._BefPath = this.txtPath.Text.Trim();
            // Normalizing the baseline keeps the later comparison in SetPathDiffPrc independent of
            // a trailing separator.
            this._BefPath = clsCommonUtil.chkPathEnd(this._BefPath);

            string path = "";
            // A cancelled dialog returns false and leaves the path and entries untouched.
            if (this.SelectFolder("Select the data folder.", this._BefPath, ref path))
            {
                path = clsCommonUtil.chkPathEnd(path);
                // Reloads and clears entries only when the chosen folder differs from the
                // baseline. The text box is updated after the comparison.
                this.SetPathDiffPrc(path);
                this.txtPath.Text = path;
                this.txtPath.Focus();
            }
        }

        /// <summary>[選択項目の追加]ボタンを押す</summary>
        private void btnAddEntry_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected index row.
            if (0 == this.dgvIndex.SelectedRows.Count)
            {   // 何も選択されていない場合はスキップ
                return;
            }

            // Suspends redrawing of the entry grid while rows are added. EndUpdate below resumes
            // it.
            clsGuiUtil.BeginUpdate(this.dgvEntryList);

            #region ファイル情報取得
            int index = -1;
            string file = "";
            // The selected combo text "NNNN: name" gives the file's position and bare name. If it
            // does not parse, nothing is added.
            if (this.cmbHdfFile_GetInfo(this.cmbHdfFile.SelectedItem.ToString(), ref index, ref file))
            {
                // Four-digit zero padding matches the File column text, so the duplicate test
                // below can compare strings.
                string strFileNo = string.Format("{0:0000}", index);
                string fullpath = this.GetFullPathHdfFile(file);

                // The datalist's position in the combo is stored with each entry as DatalistIndex,
                // and GetEntryItem copies it into the result.
                int dataNo = this.cmbDatalist.SelectedIndex;
                string datalist = this.cmbDatalist.SelectedItem.ToString();

                #region Index取得＋重複確認用
                for(int i = 0; i < this.dgvIndex.SelectedRows.Count; i++)
                {
                    // Index-grid cells hold text written by SetIndexList, for example "4".
                    string strIndex = this.dgvIndex.Rows[this.dgvIndex.SelectedRows[i].Index].Cells[0].Value.ToString();
                    int index2 = -1;
                    // The cell text comes from i.ToString() in SetIndexList, so it always parses.
                    // index2 is the frame number stored in the entry.
                    int.TryParse(strIndex, out index2);

                    #region 重複確認
                    // j is declared outside the loop so that the test below can see whether the
                    // search ran to the end without a match.
                    int j = 0;
                    for(j = 0; j < this.dgvEntryList.Rows.Count; j++)
                    {
                        // Duplicates are found by comparing the grid's cell text. strFileNo uses
                        // the same "0000" format that dgvEntryList_Set writes, so the strings
                        // match.
                        if(strFileNo.Equals(this.dgvEntryList.Rows[j].Cells[0].Value.ToString()) &&
                            datalist.Equals(this.dgvEntryList.Rows[j].Cells[1].Value.ToString()) &&
                            strIndex.Equals(this.dgvEntryList.Rows[j].Cells[2].Value.ToString()) )
                        {
                            break;
                        }
                    }

                    // j equals the row count only when no row matched, so the item is new.
                    if(j >= this.dgvEntryList.Rows.Count)
                    {
                        // 指定リストにない項目だったら追加
                        List<stEigerList> tmpEntryList = new List<stEigerList>(this._EntryList);

                        // Arguments are file position, file name, datalist position, datalist name
                        // and frame index, the same order SetEntryList uses.
                        stEigerList stO = new stEigerList(index, file, dataNo, datalist, index2);
                        tmpEntryList.Add(stO);
                        this._EntryList.Clear();

                        // Keeps the entry list ordered by file number, then datalist name, then
                        // index, whatever order items are added in.
                        var sortOrder = 
                            from st1 in tmpEntryList
                            orderby st1.FileNo,
                                    st1.Datalist,
                                    st1.Index
                            select st1;

                        // The list is replaced by the sorted copy. For example, adding (0, "d", 5)
                        // after (0, "d", 7) and (1, "d", 0) places it first.
                        this._EntryList.AddRange(sortOrder.ToArray());
                        // Removes and reinserts every element in place. Order and content do not
                        // change.
                        this.SetIndexEntryList();
                        // The grid is rebuilt for each added row, so the duplicate test for the
                        // next selected row sees this one.
                        this.dgvEntryList_SetAll();
                    }

                    #endregion
                }
                #endregion

            }
            #endregion

            clsGuiUtil.EndUpdate(this.dgvEntryList);

            // Updates the count and right-aligns it to the grid, for example "3 items".
            this.lblItemNum_SetText(this.lblEntryNum, this.dgvEntryList, this._EntryList.Count, false);
            // Clears the index selection so the same rows are not added again by accident.
            clsGuiUtil.dgv_ClearSelection(this.dgvIndex);
        }

        /// <summary>[選択項目の除外]ボタンを押す</summary>
        private void btnSubEntry_Click(object sender, EventArgs e)
        {
            // Removes the selected entry rows from _EntryList and then rebuilds the grid from the
            // list.
            int selectindex = 0;

            if (0 == this.dgvEntryList.SelectedRows.Count)
            {   // 何も選択されていない場合はスキップ
                return;
            }

            clsGuiUtil.BeginUpdate(this.dgvEntryList);

            List<int> selectList = new List<int>();
            #region 選択項目のインデックス取得 
            // Collects the selected row positions. Grid row i always shows _EntryList[i], because
            // dgvEntryList_SetAll rebuilds the grid in list order.
            for (int i = this.dgvEntryList.SelectedRows.Count - 1; 0 <= i; i--)
            {
                // Because grid row i shows _EntryList[i], a selected row position is also the list
                // position to remove.
                selectindex = this.dgvEntryList.SelectedRows[i].Index;
                selectList.Add(selectindex);
            }
            #endregion

            // Each list position is tested against the remaining selected positions. For example,
            // with positions [1, 3] and four entries, i = 3 removes entry 3 and i = 1 removes
            // entry 1, leaving entries 0 and 2.
            if (0 < selectList.Count)
            {
                #region 指定項目を削除
                // Removal runs from the end so that positions not yet visited keep their meaning
                // after each RemoveAt. Matched positions are dropped from selectList so each is
                // removed once.
                for (int i = this._EntryList.Count - 1; 0 <= i; i--)
                {
                    int del = -1;

                    for (int j = 0; j < selectList.Count; j++)
                    {
                        if (i == selectList[j])
                        {
                            del = i;
                            selectList.RemoveAt(j);
                            break;
                        }
                    }

                    if (0 <= del)
                    {
                        this._EntryList.RemoveAt(del);
                    }
                }
                #endregion
            }

            // After the rebuild, grid rows again line up with list positions.
            this.SetIndexEntryList();
            this.dgvEntryList_SetAll();

            clsGuiUtil.EndUpdate(this.dgvEntryList);
            this.lblItemNum_SetText(this.lblEntryNum, this.dgvEntryList, this._EntryList.Count, false);
            // Clears selection so a repeated Delete or Enter does not remove rows the user did not
            // pick.
            clsGuiUtil.dgv_ClearSelection(this.dgvEntryList);
        }

        /// <summary> [平均値合計]の処理チェンジイベント </summary>
        private void ckbPrcAverage_CheckedChanged(object sender, EventArgs e)
        {
            // Only the enabled state follows the check box. The text is kept, so unchecking and
            // rechecking restores it.
            this.txtAveName.Enabled = this.chkAveTotal.Checked;
        }
        #endregion

        #region listView操作用
        /// <summary>
        /// Replaces every row with the current _EntryList in order. That keeps row i equal to list
        /// position i, which btnSubEntry_Click depends on.
        /// </summary>
        private void dgvEntryList_SetAll()
        {
            clsGuiUtil.dgv_Clear(this.dgvEntryList);
            for (int i = 0; i < this._EntryList.Count; i++)
            {
                this.dgvEntryList.Rows.Add();
                this.dgvEntryList_Set(i, this._EntryList[i]);
            }

            this.lblItemNum_SetText(this.lblEntryNum, this.dgvEntryList, this._EntryList.Count, false);
            clsGuiUtil.dgv_ClearSelection(this.dgvEntryList);
        }

        /// <summary>
        /// The file cell gets the four-digit form, for example 12 as "0012". The index cell holds
        /// the int itself, whose ToString gives "12", so the duplicate test can compare it with the
        /// index grid's text.
        /// </summary>
        private void dgvEntryList_Set(int index, stEigerList st)
        {
            this.dgvEntryList.Rows[index].Cells[0].Value = string.Format("{0:0000}", st.FileNo);
            this.dgvEntryList.Rows[index].Cells[1].Value = st.Datalist;
            this.dgvEntryList.Rows[index].Cells[2].Value = st.Index;
        }

        /// <summary>
        /// indexes must not be null. Each string becomes one row, and the label then shows the
        /// count, for example "3 items".
        /// </summary>
        private void dgvIndex_SetAll(string[] indexes)
        {
            clsGuiUtil.BeginUpdate(this.dgvIndex);
            clsGuiUtil.dgv_Clear(this.dgvIndex);
            for (int i = 0; i < indexes.Length; i++)
            {
                this.dgvIndex.Rows.Add();
                this.dgvIndex_Set(i, indexes[i]);
            }

            // This overload leaves the label's position unchanged.
            this.lblItemNum_SetText(this.lblIndexNum, indexes.Length, false);
            clsGuiUtil.EndUpdate(this.dgvIndex);
            clsGuiUtil.dgv_ClearSelection(this.dgvIndex);
        }

        private void dgvIndex_Set(int index, string value)
        {
            this.dgvIndex.Rows[index].Cells[0].Value = value;
        }

        /// <summary> [FileList]の描画用遅延関数 </summary>
        /// <param name="lv">[FileList]の参照</param>
        /// <param name="files">画像ファイルデータ</param>
        /// <param name="startIndex">ファイルの開始インデックス</param>
        /// <param name="count">挿入するファイルの個数</param>
        private void lv_AddFile(ListView lv, string[] files, int startIndex, int count)
        {
            // Adds count names starting at files[startIndex]. startIndex + count must not exceed
            // files.Length, and redrawing is suspended meanwhile.
            clsGuiUtil.BeginUpdate(lv);
            for (int i = 0; i < count; i++)
            {
                lv.Items.Add(files[startIndex + i]);
            }
            clsGuiUtil.EndUpdate(lv);
        }
        #endregion

        #region [Entry]ListView
        private void dgvEntryList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter and Delete both exclude the selected entries.
            if (Keys.Return == e.KeyCode)
            {   // [Enter]押し下げイベント ⇒ [Entry]解除イベント
                this.btnSubEntry_Click(sender, e);
            }
            else if (Keys.Delete == e.KeyCode)
            {   // [Delete]押し下げイベント ⇒ [Entry]解除イベント
                this.btnSubEntry_Click(sender, e);
            }
        }

        private void dgvEntryList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {   // ダブルクリック（左クリック）イベント ⇒ [Entry]解除イベント
                this.btnSubEntry_Click(sender, e);
            }
        }

        /// <summary> マウスボタン押し下げイベント (ListView用) </summary>        
        private void dgvEntryList_MouseDown(object sender, MouseEventArgs e)
        {
            this._IsMouseDown = true;
        }

        /// <summary> マウス移動イベント (ListView用) </summary> 
        private void dgvEntryList_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary> マウスボタン押し上げイベント (ListView用) </summary>        
        private void dgvEntryList_MouseUp(object sender, MouseEventArgs e)
        {
            this._IsMouseDown = false;
        }
        #endregion

        #region [Index]ListView
        /// <summary> [Index]ListView PreviewKeyDown イベント </summary>
        private void dgvIndex_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {   // [Enter]押し下げイベント ⇒ [Entry]追加イベント
                this.btnAddEntry_Click(sender, e);
            }
        }

        /// <summary> [Index]ListView MouseDoubleClick イベント </summary>
        private void dgvIndex_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {   // ダブルクリック（左クリック）イベント ⇒ [Entry]追加イベント
                this.btnAddEntry_Click(sender, e);
            }
        }

        /// <summary> [Index]ListView MouseDown イベント </summary>        
        private void dgvIndex_MouseDown(object sender, MouseEventArgs e)
        {
            this._IsMouseDown = true;
        }

        /// <summary> [Index]ListView MouseMove イベント </summary> 
        private void dgvIndex_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary> [Index]ListView MouseUp イベント </summary>        
        private void dgvIndex_MouseUp(object sender, MouseEventArgs e)
        {
            this._IsMouseDown = false;
        }
        #endregion

        #region コンボボックス
        /// <summary>
        /// Splits at every ':' and keeps only the first two pieces, the number and the name.
        /// </summary>
        private bool cmbHdfFile_GetInfo(string cmbText, ref int retIndex, ref string retFile)
        {
            bool bRet = false;
            retIndex = -1;
            retFile = "";

            // Combo text has the form "NNNN: name". The number before the first ':' becomes
            // retIndex and the text after it becomes retFile. For example, "0012: a.h5" gives 12
            // and "a.h5". Text without a ':' or with a non-numeric prefix returns false with -1
            // and "".
            string[] tmp = cmbText.Split(':');
            if (1 < tmp.Length)
            {
                if (int.TryParse(tmp[0].Trim(), out retIndex))
                {
                    retFile = tmp[1].Trim();
                    bRet = true;
                }
                else
                {
                    retIndex = -1;
                }
            }

            return bRet;
        }
        /// <summary>
        /// Starts a cascade: a new file loads its datalists, selecting the first one fills the
        /// index grid through cmbDatalist_SelectedIndexChanged, and so the grid always belongs to
        /// the shown file and datalist.
        /// </summary>
        private void cmbHdfFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 <= this.cmbHdfFile.SelectedIndex)
            {
                int index = -1;
                string file = "";
                if (this.cmbHdfFile_GetInfo(this.cmbHdfFile.SelectedItem.ToString(), ref index, ref file))
                {
                    // hdfファイル内のDatalist一覧取得
                    this.LoadDatalist(file);
                    // Selecting the first datalist raises its change event, which fills the index
                    // list.
                    if (0 < this.cmbDatalist.Items.Count)
                    {
                        this.cmbDatalist.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The current file combo text gives the file name, and the selected datalist name picks
        /// which frame count to list.
        /// </summary>
        private void cmbDatalist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 <= this.cmbDatalist.SelectedIndex)
            {
                int index = -1;
                string file = "";
                if (this.cmbHdfFile_GetInfo(this.cmbHdfFile.SelectedItem.ToString(), ref index, ref file))
                {
                    // Index一覧設定
                    this.SetIndexList(file, this.cmbDatalist.SelectedItem.ToString());
                }
            }
        }
        #endregion

        #region コンボボックスリスト操作用

        /// <summary>
        /// Matches by bare file name, not by full path. If two listed paths share a name, the first
        /// in list order wins. It returns "" when nothing matches.
        /// </summary>
        private string GetFullPathHdfFile(string file)
        {
            string fullpath = "";
            for (int i = 0; i < this._FullPathFile.Count; i++)
            {
                if (clsCommonUtil.getFileName(this._FullPathFile[i]).Equals(file))
                {
                    fullpath = this._FullPathFile[i];
                    break;
                }
            }

            return fullpath;
        }

        /// <summary>
        /// Rescans a folder into _FullPathFile and fills the file combo with the names that pass
        /// the filter. The datalist combo and index grid are emptied as well, because they
        /// described the old selection.
        /// </summary>
        private void LoadFileList(string path, string filters = "")
        {
            string sErr = "";

            #region パス確認
            // An empty path leaves the combos and index grid as they were.
            if (0 < path.Length)
            {
                // Clearing the file combo also drops its selection. The datalist combo is cleared
                // too, so no stale datalist points at the old file.
                this.cmbHdfFile.Items.Clear();
                this.cmbDatalist.Items.Clear();

                clsGuiUtil.dgv_Clear(this.dgvIndex);

                // フィルタが指定されていたら
                string[] filter = null;
                if (0 < filters.Length)
                {
                    // Splits at commas without removing empty pieces. For example, "a," gives "a"
                    // and "". An empty term trims to "", which Contains always accepts, so it
                    // filters nothing.
                    filter = filters.Split(',');
                }

                #region ファイル一覧取得
                // Collects the combo strings. _FullPathFile keeps every scanned file even when the
                // filter hides some.
                List<string> lstFile = new List<string>();
                this._FullPathFile.Clear();
                // The list is filled by reference, so it is cleared first to avoid keeping files
                // from the previous folder.
                if (false == clsCommonUtil.getFileList(path, this._FileExt, true, ref this._FullPathFile, ref sErr))
                {
                    // The combos stay empty after a failed scan, because they were cleared above.
                    clsCommonUtil.showMsg(sErr);
                    return;
                }
                else
                {
                    string tmpFile = "";

                    // An empty folder leaves the file combo empty.
                    if (0 < this._FullPathFile.Count)
                    {
                        if ((null == filter) || (filter.Length == 0))
                        {
                            for (int i = 0; i < this._FullPathFile.Count; i++)
                            {
                                // The number shown is the position in _FullPathFile, counted
                                // before filtering. FileNo therefore stays a valid index into
                                // _FullPathFile when the filter hides files. For example, if files
                                // 0 and 2 match, the combo shows "0000: a" and "0002: c", not 0
                                // and 1.
                                tmpFile  = string.Format("{0:0000}: {1}", 
                                                        i, 
                                                        clsCommonUtil.getFileName(this._FullPathFile[i]) );
                                lstFile.Add(tmpFile);
                            }
                        }
                        else
                        {
                            // [Filter]テキストが入力されていたらフィルタ
                            for (int i = 0; i < this._FullPathFile.Count; i++)
                            {
                                bool bFlg = true;
                                string name = clsCommonUtil.getFileName(this._FullPathFile[i]);
                                for (int j = 0; j < filter.Length; j++)
                                {
                                    // Every comma-separated term must occur in the name, so the
                                    // terms combine as AND. Contains is case-sensitive. For
                                    // example, "scan, 001" keeps only names holding both "scan"
                                    // and "001".
                                    if (false == name.Contains(filter[j].Trim()))
                                    {
                                        bFlg = false;
                                        break;
                                    }
                                }
                                
                                if (bFlg)
                                {
                                    // Uses the same unfiltered index as the unfiltered branch, so
                                    // that GetEntryItem can map FileNo back to a full path.
                                    tmpFile = string.Format("{0:0000}: {1}", 
                                                            i, 
                                                            clsCommonUtil.getFileName(this._FullPathFile[i]) );
                                    lstFile.Add(tmpFile);
                                }
                            }
                        }
                    }
                }
                #endregion

                #region コンボボックスにHdfファイル設定
                // AddRange with the whole array fills the combo in one call. No item is selected
                // until the user picks one.
                if (0 < lstFile.Count)
                {
                    this.cmbHdfFile.Items.AddRange(lstFile.ToArray());
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Fills the datalist combo from the chosen file's parameters and caches those parameters.
        /// When validation fails, the combo keeps its previous items.
        /// </summary>
        private void LoadDatalist(string hdffile)
        {
            string sErr = "";
            clsEigerHdfParameter hdfParam = null;
            string[] parameter = null;

            // Datalists are loaded only for a file whose extension matches and that still exists
            // on disk.
            if (this.CheckEntryFile(hdffile, ref sErr))
            {
                // Clears the old datalists and index rows before the new file's values arrive, so
                // nothing stale stays when the helper call fails.
                this.cmbDatalist.Items.Clear();

                clsGuiUtil.dgv_Clear(this.dgvIndex);

                // The name is turned back into the full path that the helper reads.
                string strFullpath = this.GetFullPathHdfFile(hdffile);
                if (null != this._cPython)
                {
                    // On success the parameters are cached before the datalist names are read from
                    // them.
                    if (this._cPython.GetParameters(strFullpath, ref hdfParam))
                    {
                        this.SetHdfParameter(hdfParam);
                    }
                    else
                    {
                        // Shows the helper's own error text and stops. The datalist combo stays
                        // empty.
                        clsCommonUtil.showMsg(this._cPython.ErrMsg);
                        return;
                    }

                    // Names are copied in the helper's order, so a datalist's combo position
                    // matches its position in the parameters.
                    parameter = new string[hdfParam.Datalists.Length];
                    for (int i = 0; i < hdfParam.Datalists.Length; i++)
                    {
                        parameter[i] = hdfParam.Datalists[i].Name;
                    }
                }
                else
                {   
                    // pass
                }

                if ((null != parameter) && (0 < parameter.Length))
                {
                    this.cmbDatalist.Items.AddRange(parameter);
                }

            }
        }

        /// <summary>
        /// Adds the parameters or replaces the cached set for the same file. A replacement keeps
        /// its list position.
        /// </summary>
        private void SetHdfParameter(clsEigerHdfParameter cParam)
        {
            // An existing cache entry for the same file is replaced in place, so the list holds at
            // most one parameter set per file.
            int findindex = this.GetIndexHdfParameters(cParam.HdfFile);
            if (0 > findindex)
            {
                this._HdfParameters.Add(cParam);
            }
            else
            {
                this._HdfParameters.RemoveAt(findindex);
                this._HdfParameters.Insert(findindex, cParam);
            }
        }

        private int GetIndexHdfParameters(string sHdfFile)
        {
            // Returns -1 when no cached set has this exact file string. The comparison is ordinal
            // and case-sensitive.
            return this._HdfParameters.FindIndex(delegate (clsEigerHdfParameter item)
            {
                return item.HdfFile.Equals(sHdfFile);
            });
        }

        /// <summary>
        /// Looks up the cached set for a file. It returns null when nothing is cached.
        /// </summary>
        private clsEigerHdfParameter GetHdfParameter(string sHdfFile)
        {
            clsEigerHdfParameter retClass = null;
            int index = this.GetIndexHdfParameters(sHdfFile);

            if (0 <= index)
            {
                // Returns a copy, so callers can change the result without altering the cached
                // parameters.
                retClass = this._HdfParameters[index].Clone();
            }

            return retClass;
        }

        /// <summary>
        /// Removes and reinserts each element at the same position, so the order and contents of
        /// the list stay unchanged.
        /// </summary>
        private void SetIndexEntryList()
        {
            for (int i = 0; i < this._EntryList.Count; i++)
            {
                stEigerList st = this._EntryList[i];
                this._EntryList.RemoveAt(i);
                this._EntryList.Insert(i, st);
            }
        }

        /// <summary>
        /// Fills the index grid with one row per frame of the named datalist in the given file. The
        /// grid is cleared only when both the path and the datalist name are known.
        /// </summary>
        private void SetIndexList(string hdffile, string datalist)
        {
            string[] indexes = null;
            // An empty path, meaning the name is not in the current folder list, skips the whole
            // lookup.
            string fullpath = this.GetFullPathHdfFile(hdffile);

            if ((0 < fullpath.Length) && (0 < datalist.Length))
            {
                clsGuiUtil.dgv_Clear(this.dgvIndex);

                // The cache is keyed by the full path as reported in HdfFile.
                clsEigerHdfParameter hdfParam = this.GetHdfParameter(fullpath);
                if (null == hdfParam)
                {
                    // Falls back to querying the file directly when nothing is cached. This result
                    // is not added to the cache.
                    if (null != this._cPython)
                    {
                        this._cPython.GetParameters(fullpath, ref hdfParam);
                    }
                }

                if (null != hdfParam)
                {
                    // When no datalist matches the name, parameter keeps its default value with a
                    // count of 0. The grid then stays empty after the clear above.
                    stDatalist parameter = new stDatalist();
                    for (int i = 0; i < hdfParam.Datalists.Length; i++)
                    {
                        if (hdfParam.Datalists[i].Name.Equals(datalist))
                        {
                            parameter = hdfParam.Datalists[i];
                            break;
                        }
                    }

                    // One index row is listed per frame, numbered from 0. For example, a Value of
                    // 3 lists 0, 1 and 2.
                    indexes = new string[parameter.Value];
                    for (int i = 0; i < parameter.Value; i++)
                    {
                        indexes[i] = i.ToString();
                    }
                }
            }

            // With no indexes the grid stays cleared, and the count label is not updated.
            if ((null != indexes) && (0 < indexes.Length))
            {
                this.dgvIndex_SetAll(indexes);
            }
        }
        #endregion

        #region ListView連続選択用
        /// <summary> ListViewの全アイテムを選択状態にする </summary>
        /// <param name="lv">対象とするListView</param>
        public void SelectAllItems(ListView lv)
        {
            // Builds an LVITEM that sets only the selected bit and sends it with LVM_SETITEMSTATE.
            // Other state bits of the items are untouched.
            LVITEM lvItem = new LVITEM();
            lvItem.mask = LVIF_STATE;
            lvItem.state = LVIS_SELECTED;
            lvItem.stateMask = LVIS_SELECTED;
            // Passing -1 as wParam to LVM_SETITEMSTATE applies the state to every item in the list
            // view, so one message selects all rows.
            SendMessage(lv.Handle, LVM_SETITEMSTATE, (IntPtr)(-1), ref lvItem);
        }
        #endregion

        #region DragDrop
        /// <summary> [Entry]ListView へのDragDropイベント </summary>
        /// <param name="sender">DrapDrop内部のsender</param>
        /// <param name="e">DrapDrop内部のe</param>
        private void dgvEntryList_DragDrop(object sender, DragEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Accepts a bare file name only when it is non-empty, its extension matches, it is in the
        /// folder list, and its full path still exists on disk. Messages add up in retErr.
        /// </summary>
        private bool CheckEntryFile(string file, ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            #region エントリ項目の確認
            // An empty name is rejected with a blank message line.
            if(0 == file.Length)
            {
                bRet = false;
                retErr += "\r\n";
            }
            else
            {
                // Each configured extension is compared in turn, and the first mismatch rejects
                // the file.
                for (int i = 0; i < this._FileExt.Length; i++)
                {
                    // The extension from getFileExtension is compared by exact string equality
                    // with each configured entry.
                    if (!clsCommonUtil.getFileExtension(file).Equals(this._FileExt[i]))
                    {
                        bRet = false;
                        retErr += "\r\n";
                        break;
                    }
                }

                if (bRet)
                {
                    // An empty full path means the name is not among the listed files.
                    string fullPath = this.GetFullPathHdfFile(file);
                    if (0 < fullPath.Length)
                    {
                        // The existence check runs at selection time, so a file deleted after the
                        // scan is caught here.
                        if (!clsCommonUtil.chkFileExists(fullPath))
                        {
                            bRet = false;
                            retErr += string.Format("- Enter file is not exists.\r\n");
                        }
                    }
                    else
                    {
                        bRet = false;
                        retErr += string.Format("- File information could not be retrieved.\r\n");
                    }
                }
            }
            #endregion

            return bRet;
        }

        /// <summary> 入力確認 </summary>
        private bool CheckEntry(int id, ref string retErr)
        {
            // Validates only the average-output settings. With Average total unchecked it always
            // returns true.
            string sErr = "";
            retErr = "";
            bool bRet = true;


            // The average name is checked only when "Average total" is on. Individual-only
            // processing needs no name.
            if (true == this.chkAveTotal.Checked)
            {   // [平均値合計]出力の場合
                string avename = "";

                #region 平均ファイル名
                avename = this.txtAveName.Text.Trim();
                string title = "Ave. file name";
                // A blank name is rejected before the save-name check runs.
                if (0 == avename.Length)
                {
                    retErr += string.Format("- Please input the [{0} ].\r\n", title);
                    bRet = false;
                }
                else
                {
                    string sErrMsg = "";
                    // The shared save-name check supplies its own message when the name cannot be
                    // used as an output file name.
                    if (false == clsCommonUtil.chkSaveFile(avename, ref sErrMsg))
                    {
                        retErr = string.Format("- {0}\r\n", sErrMsg);
                        bRet = false;
                    }
                    else
                    {
                        // 既存エントリとの競合チェック
                        if (null != this._ListExisting)
                        {
                            // Stops at the first conflict, so one message is added at most.
                            for (int i = 0; i < this._ListExisting.Length; i++)
                            {
                                // An existing entry with the same Id is the one being edited, so
                                // it may keep its own average name. An Id of -1 (a new entry) is
                                // compared against all existing entries.
                                if ((id != this._ListExisting[i].Id) && (avename.Equals(this._ListExisting[i].AveName)))
                                {
                                    retErr += string.Format("- The same name already exists.\r\n");
                                    bRet = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            return bRet;
        }

        #region パス入力確認用
        /// <summary> [フォルダパス]入力確認 </summary>
        /// <param name="path">入力パス</param>
        /// <param name="retErr">戻りエラーメッセージ</param>
        /// <returns>エラー結果(　true:正常　false:エラー）</returns>
        private bool CheckPathEntry(string path, ref string retErr)
        {
            // An empty path and a path that is not an existing directory each give a distinct
            // message.
            bool bRet = true;
            retErr = "";

            if (0 == path.Length)
            {
                bRet = false;
                retErr += "Please enter the path.\r\n";
            }
            else if (false == clsCommonUtil.chkDirExists(path))
            {
                bRet = false;
                retErr += "Input path is invalid.\r\n";
            }

            return bRet;
        }
        #endregion

        #region 直接入力エントリ配列の変換
        /// <summary> エントリ配列変換</summary>
        /// <param name="arrItems">入力エントリ配列</param>
        /// <returns>変換エントリ配列</returns>
        private clsEigerEntryFile[] ConvEigerEntryFileToString(string[] arrItems)
        {
            // Each input line is "file<TAB>datalist<TAB>index". A line without exactly three
            // fields yields an empty file, an empty datalist and index -1. An index that does not
            // parse is stored as 0 by TryParse.
            List<clsEigerEntryFile> retData = new List<clsEigerEntryFile>();

            // A null or empty input gives an empty array, never null.
            if ((null != arrItems) && (0 < arrItems.Length))
            {
                for (int i = 0; i < arrItems.Length; i++)
                {
                    string strFile = "";
                    string strDatalist = "";
                    int iIndex = -1;

                    // For example, "a.h5\td1\t3" gives file "a.h5", datalist "d1" and index 3.
                    string[] tmpfiles = arrItems[i].Split('\t');
                    if (3 == tmpfiles.Length)
                    {
                        strFile = tmpfiles[0].Trim();
                        strDatalist = tmpfiles[1].Trim();
                        string tmpIndex = tmpfiles[2].Trim();
                        iIndex = -1;
                        int.TryParse(tmpIndex, out iIndex);
                    }

                    int findFilesIndex = -1;
                    // Looks up an already collected file by exact, case-sensitive name.
                    for(int j = 0; j < retData.Count; j ++)
                    {
                        // Lines for a file already seen are merged into that file's groups, so
                        // repeated file names produce one item.
                        if(retData[j].File.Equals(strFile))
                        {
                            int findListsIndex = -1;
                            for (int k = 0; k < retData[j].Datalists.Count; k++)
                            {
                                if(retData[j].Datalists[k].Datalist.Equals(strDatalist))
                                {
                                    retData[j].Datalists[k].Indexes.Add(iIndex);
                                    findListsIndex = k;
                                    break;
                                }
                            }

                            if(0 > findListsIndex)
                            {
                                clsEigerEntryDatalist tmpData = new clsEigerEntryDatalist();
                                // A new datalist group gets the next position number within its
                                // file, starting at 0.
                                tmpData.DatalistIndex = retData[j].Datalists.Count;
                                tmpData.Datalist = strDatalist;
                                tmpData.Indexes = new List<int>();
                                tmpData.Indexes.Add(iIndex);

                                retData[j].Datalists.Add(tmpData);
                            }
                            findFilesIndex = j;
                            break;
                        }
                    }

                    // A first-seen file starts with one datalist group at position 0 that holds
                    // this line's index.
                    if(0 > findFilesIndex)
                    {
                        clsEigerEntryDatalist tmpDatalist = new clsEigerEntryDatalist();
                        tmpDatalist.DatalistIndex = 0;
                        tmpDatalist.Datalist = strDatalist;
                        tmpDatalist.Indexes = new List<int>();
                        tmpDatalist.Indexes.Add(iIndex);

                        clsEigerEntryFile tmpData = new clsEigerEntryFile();
                        tmpData.File = strFile;
                        tmpData.Datalists = new List<clsEigerEntryDatalist>();
                        tmpData.Datalists.Add(tmpDatalist);

                        retData.Add(tmpData);
                    }
                }
            }

            return retData.ToArray();
        }
        #endregion

        #region パス操作用
        /// <summary>入力フォルダパス更新時の処理分岐</summary>
        /// <param name="path">更新先フォルダパス</param>
        private void SetPathDiffPrc(string path)
        {
            // _BefPath is not updated here, so each caller sets the baseline before calling.
            this._BefPath = clsCommonUtil.chkPathEnd(this._BefPath);
            path = clsCommonUtil.chkPathEnd(path);

            // Both paths are normalized first, so the same folder with or without a trailing
            // separator does not trigger a reload.
            if (this._BefPath.Equals(path))
            {   // フォルダ未変更の場合、スキップ
            }
            else
            {
                // リセット
                this._EntryList.Clear();
                // Entries are cleared before the reload because their file numbers refer to the
                // old folder's list.
                this.dgvEntryList_SetAll();

                // The current filter text applies to the new folder at once.
                this.LoadFileList(path, this.txtFileFilter.Text);
            }
        }

        /// <summary>フォルダ指定ダイアログ</summary>
        /// <param name="title">選択ダイアログの説明文字列</param>
        /// <param name="defDir">選択ダイアログの初期表示</param>
        /// <param name="retPath">戻りフォルダパス</param>
        /// <returns>true:選択 / false:キャンセル</returns>
        private bool SelectFolder(string title, string defDir, ref string retPath)
        {
            // retPath is reset first, so a cancelled dialog hands back "".
            retPath = "";
            bool bRet = false;

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The dialog opens at the current folder when that path is valid.
            fbd.SelectedPath = defDir;
            fbd.Description = title;
            fbd.ShowNewFolderButton = true; // ディレクトリ作成ボタンを押下可

            // ダイアログを表示する
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                retPath = fbd.SelectedPath;
                bRet = true;
            }

            // The folder dialog is disposed whether it was confirmed or cancelled.
            fbd.Dispose();
            fbd = null;


            return (bRet);
        }
        #endregion

        #region other

        /// <summary>指定拡張子の画像ファイルを抽出</summary>
        /// <param name="arrFile">画像(複数)</param>
        /// <param name="arrExtension">拡張子(複数)</param>
        /// <returns>抽出したファイル</returns>
        private string[] GetFileToExtension(string[] arrFile, string[] arrExtension)
        {
            // A file is added at most once, because the inner loop stops at the first extension
            // that matches.
            List<string> retData = new List<string>();

            foreach (string file in arrFile)
            {
                for (int i = 0; i < arrExtension.Length; i++)
                {
                    if (clsCommonUtil.checkFileExtension(file, arrExtension[i]))
                    {
                        retData.Add(file);
                        break;
                    }
                }
            }

            return retData.ToArray();
        }

        /// <summary> アイテム数から文字列取得 </summary>
        /// <param name="itemnum">アイテム数</param>
        /// <returns>アイテム数の文字列</returns>
        private string GetItemNumStr(int itemnum)
        {
            // For example, 1 gives "1 item" and 2 gives "2 items".
            string retStr = itemnum.ToString();

            // Both 0 and 1 use the singular, so 0 gives "0 item" and 5 gives "5 items".
            if (itemnum < 2)
            {
                retStr += " item";
            }
            else
            {
                retStr += " items";
            }

            return retStr;
        }
        /// <summary> [item]ラベル設定 </summary>
        /// <param name="lbl">[item]ラベル</param>
        /// <param name="ctrlLeftEnd">ラベルの配置先</param>
        /// <param name="iFileNum">ファイル数</param>
        /// <param name="bDef">DEF_STRの使用有無</param>
        private void lblItemNum_SetText(Label lbl, Control ctrlLeftEnd, int iFileNum, bool bDef)
        {
            // Right-aligns the label to the right edge of the given control. The label is moved
            // after its text is set, so the new width is used.
            int iLeft = ctrlLeftEnd.Left + ctrlLeftEnd.Width;
            // Passes the control's right edge as the alignment point.
            lblItemNum_SetText(lbl, iLeft, iFileNum, bDef);
        }

        /// <summary> [item]ラベル設定 </summary>
        /// <param name="lbl">[item]ラベル</param>
        /// <param name="iFileNum">ファイル数</param>
        /// <param name="bDef">DEF_STRの使用有無</param>
        private void lblItemNum_SetText(Label lbl, int iFileNum, bool bDef)
        {
            // When bDef is true the count is ignored and "---" is shown.
            string sTxt = DEF_STR;
            if (!bDef)
            {
                sTxt = GetItemNumStr(iFileNum);
            }
            lbl.Text = sTxt;
        }

        /// <summary> [item]ラベル設定 </summary>
        /// <param name="lbl">[item]ラベル</param>
        /// <param name="iLeftEnd">ラベルの左端</param>
        /// <param name="iFileNum">ファイル数</param>
        /// <param name="bDef">DEF_STRの使用有無</param>
        private void lblItemNum_SetText(Label lbl, int iLeftEnd, int iFileNum, bool bDef)
        {
            lblItemNum_SetText(lbl, iFileNum, bDef);
            // Runs after the text is set, so the auto-sized width is current. For example, a right
            // edge of 312 and a width of 40 give Left = 272.
            lbl.Left = iLeftEnd - lbl.Width;
        }

        /// <summary> [ファイル名]ListBox設定 </summary>
        /// <param name="lst">[ファイル名]ListBox</param>
        /// <param name="arrFile">ファイル配列</param>
        /// <param name="bPath">パス付きの設定</param>
        private void lstFile_SetItem(ListBox lst, string[] arrFile, bool bPath)
        {
            // A null array leaves the list box empty. When bPath is false only the file names are
            // shown.
            lst.Items.Clear();
            if (null != arrFile)
            {
                string sTxt = "";
                for (int i = 0; i < arrFile.Length; i++)
                {
                    sTxt = arrFile[i];
                    if (!bPath)
                    {
                        sTxt = clsCommonUtil.getFileName(sTxt);
                    }
                    lst.Items.Add(sTxt);
                }
            }
        }


        /// <summary>
        /// Tests a flag by bitwise AND. process 0 reads false for every unit.
        /// </summary>
        private bool GetProcessUnitFlg(int process, emProcessUnit unit)
        {
            bool bRet = false;

            // process is a bit set of emProcessUnit flags, and any shared bit counts as set.
            if (0 < (process & ((int)unit)))
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Builds the bit set from the two check boxes, the reverse of what Shown does with
        /// GetProcessUnitFlg.
        /// </summary>
        private int GetProcessUnit()
        {
            int process = 0;

            // 各イメージ出力方法の指定
            if (this.chkIndiv.Checked)
            {
                // Individual contributes 1 and Average total contributes 2. Both checked gives 3,
                // and neither gives 0.
                process += 1;
            }
            if (this.chkAveTotal.Checked)
            {
                process += 2;
            }

            return process;
        }

        /// <summary> エントリリストボックスの項目をEntryItemに設定 </summary>
        /// <returns>登録アイテム</returns>
        private clsEigerEntryFile[] GetEntryItem()
        {
            // Regroups the flat sorted list into one item per full path, with one datalist group
            // per name holding that group's frame indices in list order.
            List<clsEigerEntryFile> retArr = new List<clsEigerEntryFile>();

            // Example: entries (0,"d1",0), (0,"d1",3), (0,"d2",1) and (2,"d1",5) give two files.
            // File 0 holds d1 with [0, 3] and d2 with [1], and file 2 holds d1 with [5].
            for (int i = 0; i < this._EntryList.Count; i++)
            {
                string fullpath = "";
                // FileNo is bounds-checked against _FullPathFile. An entry whose file number is
                // out of range is skipped rather than throwing.
                if ((0 <= this._EntryList[i].FileNo) &&
                    (this._EntryList[i].FileNo < this._FullPathFile.Count))
                {
                    fullpath = this._FullPathFile[this._EntryList[i].FileNo];
                }

                if (0 < fullpath.Length)
                {
                    // isNewItem stays true only when no collected file has this path.
                    // isNewDatalist turns true once the file is found and falls back to false if
                    // its datalist exists.
                    bool isNewItem = true;
                    bool isNewDatalist = false;
                    for (int j = 0; j < retArr.Count; j++)
                    {
                        if (fullpath.Equals(retArr[j].File))
                        {
                            isNewItem = false;
                            isNewDatalist = true;
                            for (int k = 0; k < retArr[j].Datalists.Count; k++)
                            {
                                if (this._EntryList[i].Datalist.Equals(retArr[j].Datalists[k].Datalist))
                                {
                                    isNewDatalist = false;
                                    retArr[j].Datalists[k].Indexes.Add(this._EntryList[i].Index);
                                    break;
                                }
                            }
                            if (isNewDatalist)
                            {
                                clsEigerEntryDatalist tmpData = new clsEigerEntryDatalist();
                                tmpData.Datalist = this._EntryList[i].Datalist;
                                tmpData.DatalistIndex = this._EntryList[i].DatalistIndex;
                                tmpData.Indexes = new List<int>();
                                tmpData.Indexes.Add(this._EntryList[i].Index);

                                retArr[j].Datalists.Add(tmpData);

                                // Paths are unique in retArr, so leaving the file loop after the
                                // first match skips nothing.
                                break;
                            }
                        }
                    }

                    // The first entry for a file creates the item with a one-datalist group
                    // holding this entry's index.
                    if (isNewItem)
                    {
                        clsEigerEntryFile stAdd = new clsEigerEntryFile();
                        stAdd.File = fullpath;
                        stAdd.Datalists = new List<clsEigerEntryDatalist>();
                        clsEigerEntryDatalist tmpData = new clsEigerEntryDatalist();
                        tmpData.DatalistIndex = this._EntryList[i].DatalistIndex;
                        tmpData.Datalist = this._EntryList[i].Datalist;
                        tmpData.Indexes = new List<int>();
                        tmpData.Indexes.Add(this._EntryList[i].Index);
                        stAdd.Datalists.Add(tmpData);

                        retArr.Add(stAdd);
                    }
                }
            }

            return retArr.ToArray();
        }

        /// <summary>
        /// Flattens grouped entries back to one row per index. Each datalist is expected to hold at
        /// least one index, since the first is read directly.
        /// </summary>
        private stEigerList[] SetEntryList(clsEigerEntryFile[] arrFiles)
        {
            // Expands each file's groups into one stEigerList per index. Files whose full path is
            // not in _FullPathFile are skipped.
            List<stEigerList> retArr = new List<stEigerList>();

            if (null != arrFiles)
            {
                for (int i = 0; i < arrFiles.Length; i++)
                {
                    int fileIndex = -1;
                    // Needs an exact full-path match, so items saved with a full path restore only
                    // while the same folder is loaded.
                    for(int j = 0; j < this._FullPathFile.Count; j ++)
                    {
                        if(arrFiles[i].File.Equals(this._FullPathFile[j]))
                        {
                            fileIndex = j;
                            break;
                        }
                    }

                    if(0 <= fileIndex)
                    {
                        for(int k = 0; k < arrFiles[i].Datalists.Count; k ++)
                        {
                            stEigerList stTmp = new stEigerList();
                            stTmp.FileNo = fileIndex;
                            stTmp.File = arrFiles[i].File;
                            stTmp.DatalistIndex = arrFiles[i].Datalists[k].DatalistIndex;
                            stTmp.Datalist = arrFiles[i].Datalists[k].Datalist;
                            // The first index fills the template row, and the others are copies
                            // that differ only in Index.
                            stTmp.Index = arrFiles[i].Datalists[k].Indexes[0];
                            retArr.Add(stTmp);

                            if(1 < arrFiles[i].Datalists[k].Indexes.Count)
                            {
                                for(int m = 1; m < arrFiles[i].Datalists[k].Indexes.Count; m++)
                                {
                                    // Same argument order as the stEigerList built in
                                    // btnAddEntry_Click.
                                    stEigerList tmpIdx = new stEigerList(stTmp.FileNo, stTmp.File, stTmp.DatalistIndex, stTmp.Datalist, arrFiles[i].Datalists[k].Indexes[m]);
                                    retArr.Add(tmpIdx);
                                }
                            }
                        }
                    }
                }
            }

            return retArr.ToArray();
        }        
        #endregion

        #region Windows フォーム デザイナー
        /// <summary>
        /// Releases the component container, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control with starting sizes and positions. InitControl later
        /// moves the panels and buttons and resizes the form. The Delete button starts hidden and
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmEigerList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblNo = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkAveTotal = new System.Windows.Forms.CheckBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.chkIndiv = new System.Windows.Forms.CheckBox();
            this.lblPathHeader = new System.Windows.Forms.Label();
            this.grpEntry = new System.Windows.Forms.GroupBox();
            this.dgvEntryList = new System.Windows.Forms.DataGridView();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clDatalist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblEntryNum = new System.Windows.Forms.Label();
            this.txtAveName = new System.Windows.Forms.TextBox();
            this.grpAll = new System.Windows.Forms.GroupBox();
            this.lblIndexNum = new System.Windows.Forms.Label();
            this.dgvIndex = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnFileFilter = new System.Windows.Forms.Button();
            this.txtFileFilter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbDatalist = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbHdfFile = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSubEntry = new System.Windows.Forms.Button();
            this.btnAddEntry = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.pnlAve = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.grpEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntryList)).BeginInit();
            this.grpAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndex)).BeginInit();
            this.pnlAve.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnClear);
            this.pnlMain.Controls.Add(this.btnBrowse);
            this.pnlMain.Controls.Add(this.txtPath);
            this.pnlMain.Controls.Add(this.lblPathHeader);
            this.pnlMain.Controls.Add(this.grpEntry);
            this.pnlMain.Controls.Add(this.grpAll);
            this.pnlMain.Controls.Add(this.btnSubEntry);
            this.pnlMain.Controls.Add(this.btnAddEntry);
            this.pnlMain.Location = new System.Drawing.Point(0, 55);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(600, 400);
            this.pnlMain.TabIndex = 85;
            // 
            // lblNo
            // 
            this.lblNo.AutoSize = true;
            this.lblNo.Location = new System.Drawing.Point(7, 7);
            this.lblNo.Name = "lblNo";
            this.lblNo.Size = new System.Drawing.Size(39, 12);
            this.lblNo.TabIndex = 25;
            this.lblNo.Text = "No.---";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(543, 29);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(50, 23);
            this.btnClear.TabIndex = 15;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(174, 26);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(80, 12);
            this.label26.TabIndex = 21;
            this.label26.Text = "Ave. file name:";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
            this.btnBrowse.Location = new System.Drawing.Point(558, 6);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnBrowse.TabIndex = 24;
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // chkAveTotal
            // 
            this.chkAveTotal.AutoSize = true;
            this.chkAveTotal.Location = new System.Drawing.Point(62, 25);
            this.chkAveTotal.Name = "chkAveTotal";
            this.chkAveTotal.Size = new System.Drawing.Size(93, 16);
            this.chkAveTotal.TabIndex = 20;
            this.chkAveTotal.Text = "Average total";
            this.chkAveTotal.UseVisualStyleBackColor = true;
            // 
            // txtPath
            // 
            this.txtPath.AllowDrop = true;
            this.txtPath.Location = new System.Drawing.Point(42, 8);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(510, 19);
            this.txtPath.TabIndex = 23;
            // 
            // chkIndiv
            // 
            this.chkIndiv.AutoSize = true;
            this.chkIndiv.Location = new System.Drawing.Point(62, 7);
            this.chkIndiv.Name = "chkIndiv";
            this.chkIndiv.Size = new System.Drawing.Size(72, 16);
            this.chkIndiv.TabIndex = 19;
            this.chkIndiv.Text = "Individual";
            this.chkIndiv.UseVisualStyleBackColor = true;
            // 
            // lblPathHeader
            // 
            this.lblPathHeader.AutoSize = true;
            this.lblPathHeader.Location = new System.Drawing.Point(9, 11);
            this.lblPathHeader.Name = "lblPathHeader";
            this.lblPathHeader.Size = new System.Drawing.Size(30, 12);
            this.lblPathHeader.TabIndex = 22;
            this.lblPathHeader.Text = "Path:";
            // 
            // grpEntry
            // 
            this.grpEntry.Controls.Add(this.dgvEntryList);
            this.grpEntry.Controls.Add(this.lblEntryNum);
            this.grpEntry.Location = new System.Drawing.Point(275, 51);
            this.grpEntry.Name = "grpEntry";
            this.grpEntry.Size = new System.Drawing.Size(318, 340);
            this.grpEntry.TabIndex = 20;
            this.grpEntry.TabStop = false;
            this.grpEntry.Text = "Entry item";
            // 
            // dgvEntryList
            // 
            this.dgvEntryList.AllowUserToAddRows = false;
            this.dgvEntryList.AllowUserToDeleteRows = false;
            this.dgvEntryList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvEntryList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvEntryList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEntryList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clFile,
            this.clDatalist,
            this.clIndex});
            this.dgvEntryList.EnableHeadersVisualStyles = false;
            this.dgvEntryList.Location = new System.Drawing.Point(12, 31);
            this.dgvEntryList.Name = "dgvEntryList";
            this.dgvEntryList.RowHeadersVisible = false;
            this.dgvEntryList.RowTemplate.Height = 21;
            this.dgvEntryList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEntryList.Size = new System.Drawing.Size(300, 290);
            this.dgvEntryList.TabIndex = 14;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "File";
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFile.Width = 55;
            // 
            // clDatalist
            // 
            this.clDatalist.HeaderText = "Datalist";
            this.clDatalist.Name = "clDatalist";
            this.clDatalist.ReadOnly = true;
            this.clDatalist.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clDatalist.Width = 175;
            // 
            // clIndex
            // 
            this.clIndex.HeaderText = "Index";
            this.clIndex.Name = "clIndex";
            this.clIndex.ReadOnly = true;
            this.clIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clIndex.Width = 50;
            // 
            // lblEntryNum
            // 
            this.lblEntryNum.AutoSize = true;
            this.lblEntryNum.Location = new System.Drawing.Point(232, 16);
            this.lblEntryNum.Name = "lblEntryNum";
            this.lblEntryNum.Size = new System.Drawing.Size(53, 12);
            this.lblEntryNum.TabIndex = 13;
            this.lblEntryNum.Text = "NN items";
            // 
            // txtAveName
            // 
            this.txtAveName.Location = new System.Drawing.Point(256, 23);
            this.txtAveName.Name = "txtAveName";
            this.txtAveName.Size = new System.Drawing.Size(331, 19);
            this.txtAveName.TabIndex = 17;
            // 
            // grpAll
            // 
            this.grpAll.Controls.Add(this.lblIndexNum);
            this.grpAll.Controls.Add(this.dgvIndex);
            this.grpAll.Controls.Add(this.btnFileFilter);
            this.grpAll.Controls.Add(this.txtFileFilter);
            this.grpAll.Controls.Add(this.label4);
            this.grpAll.Controls.Add(this.cmbDatalist);
            this.grpAll.Controls.Add(this.label2);
            this.grpAll.Controls.Add(this.cmbHdfFile);
            this.grpAll.Controls.Add(this.label1);
            this.grpAll.Location = new System.Drawing.Point(6, 51);
            this.grpAll.Name = "grpAll";
            this.grpAll.Size = new System.Drawing.Size(217, 340);
            this.grpAll.TabIndex = 19;
            this.grpAll.TabStop = false;
            this.grpAll.Text = "List";
            // 
            // lblIndexNum
            // 
            this.lblIndexNum.AutoSize = true;
            this.lblIndexNum.Location = new System.Drawing.Point(154, 103);
            this.lblIndexNum.Name = "lblIndexNum";
            this.lblIndexNum.Size = new System.Drawing.Size(53, 12);
            this.lblIndexNum.TabIndex = 29;
            this.lblIndexNum.Text = "NN items";
            // 
            // dgvIndex
            // 
            this.dgvIndex.AllowUserToAddRows = false;
            this.dgvIndex.AllowUserToDeleteRows = false;
            this.dgvIndex.AllowUserToResizeRows = false;
            this.dgvIndex.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIndex.ColumnHeadersVisible = false;
            this.dgvIndex.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3});
            this.dgvIndex.Location = new System.Drawing.Point(48, 100);
            this.dgvIndex.Name = "dgvIndex";
            this.dgvIndex.RowHeadersVisible = false;
            this.dgvIndex.RowTemplate.Height = 21;
            this.dgvIndex.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvIndex.Size = new System.Drawing.Size(100, 231);
            this.dgvIndex.TabIndex = 28;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn3.HeaderText = "Index";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 80;
            // 
            // btnFileFilter
            // 
            this.btnFileFilter.Location = new System.Drawing.Point(169, 18);
            this.btnFileFilter.Name = "btnFileFilter";
            this.btnFileFilter.Size = new System.Drawing.Size(40, 23);
            this.btnFileFilter.TabIndex = 27;
            this.btnFileFilter.Text = "Filter";
            this.btnFileFilter.UseVisualStyleBackColor = true;
            // 
            // txtFileFilter
            // 
            this.txtFileFilter.Location = new System.Drawing.Point(51, 20);
            this.txtFileFilter.Name = "txtFileFilter";
            this.txtFileFilter.Size = new System.Drawing.Size(115, 19);
            this.txtFileFilter.TabIndex = 26;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 97);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 12);
            this.label4.TabIndex = 25;
            this.label4.Text = "Index:";
            // 
            // cmbDatalist
            // 
            this.cmbDatalist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatalist.FormattingEnabled = true;
            this.cmbDatalist.Location = new System.Drawing.Point(53, 71);
            this.cmbDatalist.Name = "cmbDatalist";
            this.cmbDatalist.Size = new System.Drawing.Size(158, 20);
            this.cmbDatalist.TabIndex = 24;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 23;
            this.label2.Text = "Datalist:";
            // 
            // cmbHdfFile
            // 
            this.cmbHdfFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHdfFile.FormattingEnabled = true;
            this.cmbHdfFile.Location = new System.Drawing.Point(6, 45);
            this.cmbHdfFile.Name = "cmbHdfFile";
            this.cmbHdfFile.Size = new System.Drawing.Size(205, 20);
            this.cmbHdfFile.TabIndex = 22;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "HdfFile:";
            // 
            // btnSubEntry
            // 
            this.btnSubEntry.Location = new System.Drawing.Point(228, 215);
            this.btnSubEntry.Name = "btnSubEntry";
            this.btnSubEntry.Size = new System.Drawing.Size(40, 23);
            this.btnSubEntry.TabIndex = 17;
            this.btnSubEntry.Text = "<<";
            this.btnSubEntry.UseVisualStyleBackColor = true;
            // 
            // btnAddEntry
            // 
            this.btnAddEntry.Location = new System.Drawing.Point(228, 168);
            this.btnAddEntry.Name = "btnAddEntry";
            this.btnAddEntry.Size = new System.Drawing.Size(40, 23);
            this.btnAddEntry.TabIndex = 3;
            this.btnAddEntry.Text = ">>";
            this.btnAddEntry.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(514, 465);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 88;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(286, 465);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 86;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(360, 465);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 87;
            this.btnEntry.Text = "Entry";
            this.btnEntry.UseVisualStyleBackColor = true;
            // 
            // pnlAve
            // 
            this.pnlAve.Controls.Add(this.lblNo);
            this.pnlAve.Controls.Add(this.chkAveTotal);
            this.pnlAve.Controls.Add(this.txtAveName);
            this.pnlAve.Controls.Add(this.label26);
            this.pnlAve.Controls.Add(this.chkIndiv);
            this.pnlAve.Location = new System.Drawing.Point(0, 0);
            this.pnlAve.Name = "pnlAve";
            this.pnlAve.Size = new System.Drawing.Size(600, 50);
            this.pnlAve.TabIndex = 89;
            // 
            // fmEigerList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(609, 496);
            this.Controls.Add(this.pnlAve);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmEigerList";
            this.Text = "EntryList";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.grpEntry.ResumeLayout(false);
            this.grpEntry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntryList)).EndInit();
            this.grpAll.ResumeLayout(false);
            this.grpAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIndex)).EndInit();
            this.pnlAve.ResumeLayout(false);
            this.pnlAve.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
