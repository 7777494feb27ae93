/*
 * A user control that lists the analysis plot windows held by a clsAnalysisPlot, shows details of
 * the selected one, and offers a right-click menu to open the selected data in another plot mode
 * or to close the plot. Init must run first: it stores the parent fmMain and the clsAnalysisPlot,
 * and it wires every event handler. The main form pushes changes through UpdateArrAnaListInfo.
 * That call updates the stored data, then rebuilds the ListView and clears the details. Row i of
 * the ListView is entry i of CLS_ANAPLT, because lstvForm_Set adds items in that order, and every
 * selection lookup relies on this index match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Diagnostics;

using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// クラス名：解析リストUC <para/>
    /// 概要    ：解析リストを表示する
    /// </summary>
    public class uclAnaLst : UserControl
    {
        /// <summary>
        /// Placeholder text shown in the detail labels and file count whenever no entry is
        /// selected.
        /// </summary>
        private const string DEF_STR = "---";

        /// <summary>解析分類</summary>
        private clsAnalysisPlot CLS_ANAPLT = null;
        /// <summary>親フォーム</summary>
        private fmMain FORM_MAIN = null;

        /// <summary>デバック時は「情報表示領域」使用。</summary>
        private bool m_bDebug = false;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds one item per CLS_ANAPLT entry, in the same order, so an item's Index doubles as
        /// the data index.
        /// </summary>
        private ListView lstvForm;
        private GroupBox grpFrmDetail;
        private Label label3;
        private Label lblAnaClass;
        private Label lblAnaName;
        private ListBox lstFile;
        private Label lblAnaFileNum;
        private Label label1;
        private ColumnHeader clId;
        private ColumnHeader clName;
        private ColumnHeader clFileNum;
        private Label lblHwndHeader;
        private Label lblHwnd;
        private Label lblIdHeader;
        private Label lblId;
        /// <summary>
        /// Rebuilt on every right-click by cntspAnaMenu_Set to match the clicked entry's mode.
        /// </summary>
        private ContextMenuStrip cntspAnaMenu;
        private ToolStripMenuItem plotLogToolStripMenuItem;
        private ToolStripMenuItem plotKratkyToolStripMenuItem;
        private ToolStripMenuItem plotGuinierToolStripMenuItem;
        private ToolStripMenuItem closePlotToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem plotNKratkyToolStripMenuItem;

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", EntryPoint = "AttachThreadInput")]
        private static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

        #region // プロパティ

        /// <summary>
        /// デバック時は「情報表示領域」使用
        /// </summary>
        public bool Debug
        {
            // Write-only; the debug labels' visibility is applied only inside Init, so setting
            // this afterwards changes nothing on screen until Init runs again.
            set { this.m_bDebug = value; }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public uclAnaLst()
        {
            InitializeComponent();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~uclAnaLst()
        {
            CLS_ANAPLT = null;
            FORM_MAIN = null;
            System.GC.Collect();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="cPlt">解析分類</param>
        /// <param name="frm">親Form</param>
        /// <param name="debug">デバック時は「解析情報」みえるよ</param>
        public void Init(clsAnalysisPlot cPlt, Form frm,bool debug)
        {
            // The cast throws if frm is not an fmMain; it must come before InitStringColor, which
            // reads colors from FORM_MAIN.
            FORM_MAIN = (fmMain)frm;

            InitStringColor();

            lblAnaName.Text = DEF_STR;
            lblAnaClass.Text = DEF_STR;

            // Passing true shows the placeholder instead of a count.
            lblAnaFileNum_SetText( 0, true);
            this.lstFile.Items.Clear();

            this.lstvForm.Items.Clear();

            this.m_bDebug = debug;
            this.CLS_ANAPLT = cPlt;

            // デバック
            this.lblHwndHeader.Visible = this.m_bDebug;
            // The handle and ID labels are visible only in debug mode, though SetDetailInfo still
            // fills them either way.
            this.lblHwnd.Visible = this.m_bDebug;
            this.lblHwnd.Text = DEF_STR;

            this.lblIdHeader.Visible = this.m_bDebug;
            this.lblId.Visible = this.m_bDebug;
            this.lblId.Text = DEF_STR;

            // Images are added in the order Log, Guinier, Kratky, N Kratky because lstvForm_Set
            // uses (int)emClass as the image index, so the image at position n is drawn for the
            // mode whose value is n.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(32,32);

            imageList.Images.Add(Properties.Resources.ico_anaLog01);
            imageList.Images.Add(Properties.Resources.ico_anaGui01);
            imageList.Images.Add(Properties.Resources.ico_anaKra01);
            imageList.Images.Add(Properties.Resources.ico_anaNKra01);
            this.lstvForm.View = View.LargeIcon;
            this.lstvForm.LargeImageList = imageList;

            // Handlers are added with +=, so Init is meant to run once; each extra call would
            // subscribe them again and make each event fire once per call.
            this.InitEvent();
        }

        /// <summary>
        /// stringの色初期化
        /// </summary>
        private void InitStringColor()
        {
            // Only the ID, handle and class labels take the main form's string color; the name
            // label keeps its designer styling.
            lblId.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblHwnd.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;

            lblAnaClass.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        /// <summary>
        /// 各イベント初期化
        /// </summary>
        private void InitEvent()
        {
            lstvForm.SelectedIndexChanged += new EventHandler(this.lstvForm_SelectedIndexChanged);
            lstvForm.DoubleClick += new EventHandler(this.lstvForm_DoubleClick);

            lstvForm.MouseClick += new MouseEventHandler(this.lstvForm_MouseClick);

            plotLogToolStripMenuItem.Click += new EventHandler(this.plotLogToolStripMenuItem_Click);
            plotKratkyToolStripMenuItem.Click += new EventHandler(this.plotKratkyToolStripMenuItem_Click);
            plotGuinierToolStripMenuItem.Click += new EventHandler(this.plotGuinierToolStripMenuItem_Click);
            plotNKratkyToolStripMenuItem.Click += new EventHandler(this.plotNKratkyToolStripMenuItem_Click);

            closePlotToolStripMenuItem.Click += new EventHandler(this.closePlotToolStripMenuItem_Click);
        }

        /// <summary>
        /// 「保持している解析情報」の内容をメインから更新
        /// </summary>
        /// <param name="cAna"></param>
        public void UpdateArrAnaListInfo( clsAnaFrmInfo cAna)
        {
            // The stored data is changed first so that the rebuild below reads the new state.
            CLS_ANAPLT.UpdateArrAnaListInfo(cAna);
            this.UpdateList();
        }

        /// <summary>
        /// UCの解析リストを更新
        /// </summary>
        public void UpdateList()
        {
            lstvForm_Set();

            // Rebuilding the ListView drops any selection, so the details are cleared to match.
            ResetDetailInfo();
        }

        /// <summary>
        /// Lst選択したUserの詳細情報
        /// </summary>
        /// <param name="cInfo"></param>
        private void SetDetailInfo(clsAnaFrmInfo cInfo)
        {
            lblAnaName.Text = cInfo.sName;
            // The class label text comes from clsAnalysisPlot.GetClassName rather than the enum's
            // own name.
            lblAnaClass.Text = CLS_ANAPLT.GetClassName(cInfo.emClass, false);
            lblHwnd.Text = cInfo.hwndFrm.ToString();
            lblId.Text = cInfo.iId.ToString();

            lblAnaFileNum_SetText(cInfo.arrFile.Count);

            /// 並び替え
            string sDir = "";
            // sortList fills arrSortName, which becomes the list box contents; sDir is also filled
            // but not read here.
            List<string> arrSortName = new List<string>();
            clsCommonUtil.sortList(cInfo.arrFile, ref arrSortName, ref sDir);
            this.lstFile.Items.Clear();
            this.lstFile.Items.AddRange(arrSortName.ToArray());
        }

        /// <summary>
        /// 解析情報リセット
        /// </summary>
        private void ResetDetailInfo()
        {
            lblAnaName.Text = DEF_STR;
            lblAnaClass.Text = DEF_STR;
            lblHwnd.Text = DEF_STR;
            lblId.Text = DEF_STR;

            lblAnaFileNum_SetText(0, true);
            this.lstFile.Items.Clear();
        }

        /// <summary>
        /// lstv操作ふぁんじょん
        /// </summary>
        /// <returns></returns>
        private bool chkAction_lstvForm()
        {
            // Returns true only when the list has items and one is selected; MultiSelect is off,
            // so at most one is.
            bool bFlag = true;

            // リストが0のとき
            if (this.lstvForm.Items.Count == 0)
            { bFlag = false; }

            //  選択されているものが無い場合
            if (this.lstvForm.SelectedItems.Count == 0)
            { bFlag = false; }

            return bFlag;
        }

        /// <summary>
        /// 選択したインデックスの解析情報
        /// </summary>
        /// <returns></returns>
        private clsAnaFrmInfo GetSelectFrmInfoData()
        {
            clsAnaFrmInfo cRtn = null;

            if (chkAction_lstvForm())
            {
                /// 解析リストで選択した行
                int idx = lstvForm.SelectedItems[0].Index;
                // The ListView index is used directly as the CLS_ANAPLT index; null is returned
                // when nothing is selected.
                if (idx >= 0)
                    cRtn = CLS_ANAPLT.GetAnaFrmInfo(idx);
            }

            return cRtn;
        }

        /// <summary>
        /// 解析Plot開いて
        /// </summary>
        /// <param name="emCls"></param>
        private void AddFrmAnaPlt(emAnaPltMode emCls)
        {
            // Menu clicks can arrive after the selection was lost, so the request is dropped in
            // that case.
            if (!chkAction_lstvForm())
                return;

            // 選択しているFormをコピー
            clsAnaFrmInfo cInfo = GetSelectFrmInfoData().Clone();

            // The mode and display name are rewritten on the value returned by Clone, and the main
            // form receives that value rather than the listed entry.
            cInfo.emClass = emCls;
            cInfo.sName = CLS_ANAPLT.GetListName(cInfo.emClass);
            /// 選択しているFormのうち「Form側」の解析リストを更新
            FORM_MAIN.AddFrmAnaPlt(cInfo);
        }

        #region lst操作系 イベント
        /// <summary>
        /// lstv操作イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no stored data there is nothing to look up by index.
            if (CLS_ANAPLT.GetCountData() == 0) { return; }

            // The event also fires when the selection is cleared, which empties the detail panel.
            if (this.lstvForm.SelectedIndices.Count == 0)
            {
                ResetDetailInfo();
                return;
            }

            clsAnaFrmInfo cInfo = new clsAnaFrmInfo();
            // The out parameter replaces the instance created just above with the entry at the
            // selected index.
            CLS_ANAPLT.GetFrmInfoData(this.lstvForm.SelectedIndices[0],out cInfo);
            SetDetailInfo(cInfo);
        }

        /// <summary>
        /// リストにセット処理
        /// </summary>
        private void lstvForm_Set()
        {
            lstvForm.Items.Clear();

            int iNum = CLS_ANAPLT.GetCountData();
            // The list was already cleared above, so an empty store leaves an empty list.
            if (iNum == 0) { return; }

            for (int i = 0; i < iNum; i++)
            {
                clsAnaFrmInfo cInfo = CLS_ANAPLT.GetAnaFrmInfo(i);

                // The mode value doubles as the index into the ImageList built in Init.
                int icon = (int)cInfo.emClass;

                ListViewItem item = new ListViewItem( cInfo.sName, icon);
                // Sub-items follow the column order Name, Id, File; in the LargeIcon view Init
                // sets, only the name and icon are drawn.
                item.SubItems.Add(cInfo.iId.ToString());
                item.SubItems.Add(cInfo.arrFile.Count.ToString());

                lstvForm.Items.Add(item);
            }
        }

        /// <summary>
        /// List DoubleClickでFor前面表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvForm_DoubleClick(object sender, EventArgs e)
        {
            if (!chkAction_lstvForm()) { return; }

            // 選択した解析Formの情報
            clsAnaFrmInfo cInfo = new clsAnaFrmInfo();
            // The stored window handle is passed to clsGuiUtil.activeForm to bring that plot
            // window forward.
            CLS_ANAPLT.GetFrmInfoData(this.lstvForm.SelectedIndices[0], out cInfo);
            clsGuiUtil.activeForm(cInfo.hwndFrm);
        }

        /// <summary>
        /// MouseR時にコンテキストメニュー出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstvForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (!chkAction_lstvForm()) { return; }

            // Only the right button opens the menu; left clicks are handled by selection and
            // double-click.
            if (e.Button.Equals(MouseButtons.Right))
            {
                // 選択した解析Formの情報
                clsAnaFrmInfo cInfo = GetSelectFrmInfoData();

                // メニュー構築
                cntspAnaMenu_Set( cInfo);

                // Cursor.Position is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects.
                Point pnt = Cursor.Position;
                //ContextMenuStripを、クリックされた位置に表示する
                this.cntspAnaMenu.Show(pnt);
            }
        }

        /// <summary>
        /// コンテキストメニュー構築処理
        /// </summary>
        /// <param name="cSelect">選択した解析情報</param>
        private void cntspAnaMenu_Set( clsAnaFrmInfo cSelect)
        {
            // All four plot items start enabled; only the one matching the entry's current mode is
            // turned off.
            bool bLog = true;
            bool bKra = true;
            bool bGui = true;
            bool bNKra = true;

            // 選択した情報に応じてメニューを排除
            switch (cSelect.emClass)
            {
                // Example: a Kratky entry leaves Log, Guinier and N Kratky enabled and disables
                // Kratky; a mode not listed here leaves all four enabled. Close Plot is never
                // changed.
                case emAnaPltMode.Log:
                    bLog = false;
                    break;
                case emAnaPltMode.Kratky:
                    bKra = false;
                    break;
                case emAnaPltMode.Guinier:
                    bGui = false;
                    break;
                case emAnaPltMode.N_Kratky:
                    bNKra = false;
                    break;
            }

            // メニュー構築処理
            this.plotLogToolStripMenuItem.Enabled = bLog;
            this.plotGuinierToolStripMenuItem.Enabled = bGui;
            this.plotKratkyToolStripMenuItem.Enabled = bKra;
            this.plotNKratkyToolStripMenuItem.Enabled = bNKra;
            return;
        }

        /// <summary>
        /// Plot New
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void plotLogToolStripMenuItem_Click(object sender, EventArgs e) { AddFrmAnaPlt(emAnaPltMode.Log); }
        /// <summary>
        /// Like the Log handler, the Guinier, Kratky and N Kratky items each pass their own mode to
        /// AddFrmAnaPlt.
        /// </summary>
        private void plotGuinierToolStripMenuItem_Click(object sender, EventArgs e) { AddFrmAnaPlt(emAnaPltMode.Guinier); }
        private void plotKratkyToolStripMenuItem_Click(object sender, EventArgs e) { AddFrmAnaPlt(emAnaPltMode.Kratky); }
        private void plotNKratkyToolStripMenuItem_Click(object sender, EventArgs e) { AddFrmAnaPlt(emAnaPltMode.N_Kratky); }

        /// <summary>
        /// Close Plot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closePlotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 選択した解析Formの情報
            clsAnaFrmInfo cInfo = GetSelectFrmInfoData();
            // The plot window is found from its stored handle and cast to fmAnaPlt before closing.
            fmAnaPlt frm = (fmAnaPlt)clsGuiUtil.getForm(cInfo.hwndFrm);
            frm.Close();
        }
        #endregion lst操作系 イベント

        #region たのしい関数たち

        /// <summary>
        /// 解析中の解析Form全てClose
        /// </summary>
        public void KillAllForm()
        {
            // すでに解析中がある場合、全てのFormをCloseする
            if (lstvForm.Items.Count > 0)
            {
                // The loop count is taken from CLS_ANAPLT, not from the ListView, and each entry's
                // window is looked up by handle and closed.
                int max = CLS_ANAPLT.GetCountData();
                for (int i = 0; i < max; i++)
                {
                    fmAnaPlt frm = (fmAnaPlt)clsGuiUtil.getForm(CLS_ANAPLT.GetAnaFrmInfo(i).hwndFrm);
                    frm.Close();
                }
                // The stored entries and both lists are cleared only after every window has been
                // closed.
                CLS_ANAPLT.ClearAllArrAnaListInfo();
                this.lstFile.Items.Clear();
                this.lstvForm.Items.Clear();
            }
        }

        /// <summary>
        /// ファイル数を「File:XX」形式の文字列にしてラベルに表示
        /// </summary>
        /// <param name="iNum">ファイル数</param>
        /// <param name="bDef">trueのとき既定文字列を表示</param>
        private void lblAnaFileNum_SetText(int iNum, bool bDef=false)
        {
            string strRtn = DEF_STR;
            if (!bDef)
                strRtn = clsCommonUtil.getFileNumStr((int)iNum);

            lblAnaFileNum.Text = strRtn;

            // Right-aligns the label with the list box edge once AutoSize has resized it; for
            // example, Left 15 + Width 572 = 587, and a 35-wide label gets Left 552.
            lblAnaFileNum.Left = lstFile.Left + lstFile.Width - lblAnaFileNum.Width;
        }
        #endregion

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which was created with it, so disposing it also
            // releases the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal is called on both paths so that child controls are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstvForm = new System.Windows.Forms.ListView();
            this.clName = new System.Windows.Forms.ColumnHeader();
            this.clId = new System.Windows.Forms.ColumnHeader();
            this.clFileNum = new System.Windows.Forms.ColumnHeader();
            this.grpFrmDetail = new System.Windows.Forms.GroupBox();
            this.lblIdHeader = new System.Windows.Forms.Label();
            this.lblId = new System.Windows.Forms.Label();
            this.lblHwndHeader = new System.Windows.Forms.Label();
            this.lblHwnd = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAnaFileNum = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblAnaClass = new System.Windows.Forms.Label();
            this.lblAnaName = new System.Windows.Forms.Label();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.cntspAnaMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.plotLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotKratkyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotGuinierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.closePlotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotNKratkyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grpFrmDetail.SuspendLayout();
            this.cntspAnaMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstvForm
            // 
            this.lstvForm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clName,
            this.clId,
            this.clFileNum});
            this.lstvForm.Location = new System.Drawing.Point(16, 18);
            this.lstvForm.MultiSelect = false;
            this.lstvForm.Name = "lstvForm";
            this.lstvForm.Size = new System.Drawing.Size(604, 349);
            this.lstvForm.TabIndex = 0;
            this.lstvForm.UseCompatibleStateImageBehavior = false;
            // 
            // clName
            // 
            this.clName.DisplayIndex = 1;
            this.clName.Text = "Name";
            this.clName.Width = 100;
            // 
            // clId
            // 
            this.clId.DisplayIndex = 0;
            this.clId.Text = "Id";
            this.clId.Width = 35;
            // 
            // clFileNum
            // 
            this.clFileNum.Text = "File";
            this.clFileNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.clFileNum.Width = 50;
            // 
            // grpFrmDetail
            // 
            this.grpFrmDetail.Controls.Add(this.lblIdHeader);
            this.grpFrmDetail.Controls.Add(this.lblId);
            this.grpFrmDetail.Controls.Add(this.lblHwndHeader);
            this.grpFrmDetail.Controls.Add(this.lblHwnd);
            this.grpFrmDetail.Controls.Add(this.label1);
            this.grpFrmDetail.Controls.Add(this.lblAnaFileNum);
            this.grpFrmDetail.Controls.Add(this.label3);
            this.grpFrmDetail.Controls.Add(this.lblAnaClass);
            this.grpFrmDetail.Controls.Add(this.lblAnaName);
            this.grpFrmDetail.Controls.Add(this.lstFile);
            this.grpFrmDetail.Location = new System.Drawing.Point(17, 373);
            this.grpFrmDetail.Name = "grpFrmDetail";
            this.grpFrmDetail.Size = new System.Drawing.Size(603, 250);
            this.grpFrmDetail.TabIndex = 1;
            this.grpFrmDetail.TabStop = false;
            this.grpFrmDetail.Text = "Details";
            // 
            // lblIdHeader
            // 
            this.lblIdHeader.AutoSize = true;
            this.lblIdHeader.Location = new System.Drawing.Point(272, 22);
            this.lblIdHeader.Name = "lblIdHeader";
            this.lblIdHeader.Size = new System.Drawing.Size(18, 12);
            this.lblIdHeader.TabIndex = 9;
            this.lblIdHeader.Text = "ID:";
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblId.Location = new System.Drawing.Point(294, 22);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(35, 12);
            this.lblId.TabIndex = 8;
            this.lblId.Text = "label2";
            // 
            // lblHwndHeader
            // 
            this.lblHwndHeader.AutoSize = true;
            this.lblHwndHeader.Location = new System.Drawing.Point(342, 21);
            this.lblHwndHeader.Name = "lblHwndHeader";
            this.lblHwndHeader.Size = new System.Drawing.Size(42, 12);
            this.lblHwndHeader.TabIndex = 7;
            this.lblHwndHeader.Text = "Handle:";
            // 
            // lblHwnd
            // 
            this.lblHwnd.AutoSize = true;
            this.lblHwnd.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblHwnd.Location = new System.Drawing.Point(393, 21);
            this.lblHwnd.Name = "lblHwnd";
            this.lblHwnd.Size = new System.Drawing.Size(35, 12);
            this.lblHwnd.TabIndex = 6;
            this.lblHwnd.Text = "label2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "File:";
            // 
            // lblAnaFileNum
            // 
            this.lblAnaFileNum.AutoSize = true;
            this.lblAnaFileNum.Location = new System.Drawing.Point(550, 43);
            this.lblAnaFileNum.Name = "lblAnaFileNum";
            this.lblAnaFileNum.Size = new System.Drawing.Size(35, 12);
            this.lblAnaFileNum.TabIndex = 4;
            this.lblAnaFileNum.Text = "label4";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(479, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "Class:";
            // 
            // lblAnaClass
            // 
            this.lblAnaClass.AutoSize = true;
            this.lblAnaClass.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblAnaClass.Location = new System.Drawing.Point(521, 21);
            this.lblAnaClass.Name = "lblAnaClass";
            this.lblAnaClass.Size = new System.Drawing.Size(35, 12);
            this.lblAnaClass.TabIndex = 2;
            this.lblAnaClass.Text = "label2";
            // 
            // lblAnaName
            // 
            this.lblAnaName.AutoSize = true;
            this.lblAnaName.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAnaName.Location = new System.Drawing.Point(13, 18);
            this.lblAnaName.Name = "lblAnaName";
            this.lblAnaName.Size = new System.Drawing.Size(52, 16);
            this.lblAnaName.TabIndex = 1;
            this.lblAnaName.Text = "label1";
            // 
            // lstFile
            // 
            this.lstFile.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstFile.FormattingEnabled = true;
            this.lstFile.HorizontalScrollbar = true;
            this.lstFile.Location = new System.Drawing.Point(15, 58);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(572, 173);
            this.lstFile.TabIndex = 0;
            // 
            // cntspAnaMenu
            // 
            this.cntspAnaMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plotLogToolStripMenuItem,
            this.plotGuinierToolStripMenuItem,
            this.plotKratkyToolStripMenuItem,
            this.plotNKratkyToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closePlotToolStripMenuItem});
            this.cntspAnaMenu.Name = "cntspAnaMenu";
            this.cntspAnaMenu.Size = new System.Drawing.Size(181, 142);
            // 
            // plotLogToolStripMenuItem
            // 
            this.plotLogToolStripMenuItem.Name = "plotLogToolStripMenuItem";
            this.plotLogToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.plotLogToolStripMenuItem.Text = "Plot Log";
            // 
            // plotKratkyToolStripMenuItem
            // 
            this.plotKratkyToolStripMenuItem.Name = "plotKratkyToolStripMenuItem";
            this.plotKratkyToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.plotKratkyToolStripMenuItem.Text = "Plot Kratky";
            // 
            // plotGuinierToolStripMenuItem
            // 
            this.plotGuinierToolStripMenuItem.Name = "plotGuinierToolStripMenuItem";
            this.plotGuinierToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.plotGuinierToolStripMenuItem.Text = "Plot Guinier";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // closePlotToolStripMenuItem
            // 
            this.closePlotToolStripMenuItem.Name = "closePlotToolStripMenuItem";
            this.closePlotToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.closePlotToolStripMenuItem.Text = "Close Plot";
            // 
            // plotNKratkyToolStripMenuItem
            // 
            this.plotNKratkyToolStripMenuItem.Name = "plotNKratkyToolStripMenuItem";
            this.plotNKratkyToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.plotNKratkyToolStripMenuItem.Text = "Plot N Kratky";
            // 
            // uclAnaLst
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpFrmDetail);
            this.Controls.Add(this.lstvForm);
            this.Name = "uclAnaLst";
            this.Size = new System.Drawing.Size(650, 660);
            this.grpFrmDetail.ResumeLayout(false);
            this.grpFrmDetail.PerformLayout();
            this.cntspAnaMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
