/*
 * Lists the analysis plot windows held in a clsAnalysisPlot collection, shows details of the
 * selected entry, and lets the user raise a plot window, open another plot kind over the same
 * data, or close plots. init must run before any user action, because every handler dereferences
 * the collection and main form it stores. List view items are rebuilt from m_arrAnaInfo in order,
 * so a selected item's index is used directly as an index into that collection. A right click
 * shows a context menu whose choices either go to fmMain to open a new plot or close the matching
 * fmAnaPlt window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ImgAggrPrj_2
{
	public partial class uclAnaLst : UserControl
	{
		[DllImport("user32.dll")]
		private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

		/// <summary>
		/// Placeholder text for the detail labels whenever no entry is shown.
		/// </summary>
		private const string DEF_STR = "---";
		/// <summary>
		/// Null until init runs; each handler below uses it without a null check.
		/// </summary>
		clsAnalysisPlot	CLS_ANAPLT;
		clsCommon CLS_COMMON = new clsCommon();
		fmMain			FORM_MAIN;
		bool m_bDebug;
		public bool Debug { set { m_bDebug = value; }}

        /**
		 * コンストラクタ
		 */
        public uclAnaLst()
        {
            InitializeComponent();
        }

		/**
		 * デストラクタ
		 */
		~uclAnaLst()
		{
			CLS_ANAPLT = null;
			FORM_MAIN = null;
			GC.Collect();
		}

		//----------public
		/**
		 * 初期化
		 * @param[in]	cPlt	Analysis Plotクラス
		 * @param[in]	frm	親フォーム
		 * @param[in]	debug	デバッグモード
		 * @retval なし
		 */
		public void init(clsAnalysisPlot cPlt, Form frm, bool debug)
		{
			// The cast throws InvalidCastException unless the parent form is an fmMain.
			FORM_MAIN = (fmMain)frm;
			lblAnaName.Text = DEF_STR;
			lblAnaClass.Text = DEF_STR;
			// Passing true shows the default "--- file" text rather than a count.
			lblAnaFileNum_SetText(0, true);
			lstFile.Items.Clear();
			lstvForm.Items.Clear();
			//--アプリ情報の保存
			m_bDebug = debug;
			CLS_ANAPLT = cPlt;
			//--Debugモード描写
			lblHwndHeader.Visible = m_bDebug;
			lblHwnd.Visible = m_bDebug;
			lblHwnd.Text = DEF_STR;
			lblIdHeader.Visible = m_bDebug;
			lblId.Visible = m_bDebug;
			lblId.Text = DEF_STR;
			//--listのイメージ
			ImageList imgList = new ImageList();
			imgList.ImageSize = new Size(32, 32);
			imgList.Images.Add(Properties.Resources.ico_anaLog01);
			imgList.Images.Add(Properties.Resources.ico_anaKra01);
			imgList.Images.Add(Properties.Resources.ico_anaGui01);
			lstvForm.View = View.LargeIcon;
			lstvForm.LargeImageList = imgList;
		}

		/**
		 * AnaInfoListの更新
		 * @param[in]	cAna	Analysis Infoデータ
		 * @retval なし
		 */
		public void updateArrAnaListInfo(clsAnaFrmInfo cAna)
		{
			// The collection is updated first and the view rebuilt from it afterwards, which keeps
			// list indexes aligned with m_arrAnaInfo.
			CLS_ANAPLT.updateArrAnaListInfo(cAna);
			updateList();
		}

		/**
		 * AnaInfo_Listの表示更新
		 * @param[in]	なし
		 * @retval なし
		 */
		public void updateList()
		{
			// Rebuilding clears the selection, so the details panel is reset to match.
			lstvForm_Set();
			resetDetailInfo();
		}
		//----------private
		/**
		 * Formの取得
		 * @param[in]	hWnd	ウィンドウハンドル
		 * @retval	クラスのFormデータ
		 */
		private Form getForm(IntPtr hWnd)
		{
			Form cForm = null;
			// Linear search by window handle; returns null when no open form has that handle.
			foreach (Form f in Application.OpenForms) {
				if (hWnd.Equals(f.Handle)) {
					cForm = f;
					break;
				}
			}
			return cForm;
		}

		/**
		 * Formのアクティブ化
		 * @param[in]	hWnd	ウィンドウハンドル
		 * @retval	なし
		 */
		private void activeForm(IntPtr hWnd)
		{
			Form tgtForm = null;

			// TopMost is cleared on every open form, the target included, so no other window stays
			// pinned above it.
			foreach (Form f in Application.OpenForms) {
				if (hWnd.Equals(f.Handle)) {
					tgtForm = f;
				}
				f.TopMost = false;
			}

			if (tgtForm != null) {
				// A minimized window is restored first so that Activate brings up a visible
				// window.
				if (tgtForm.WindowState == FormWindowState.Minimized) {
					tgtForm.WindowState = FormWindowState.Normal;
				}
				tgtForm.Activate();
				// Setting TopMost true and then false lifts the window to the top of the z-order
				// without leaving it topmost.
				tgtForm.TopMost = true;
				tgtForm.TopMost = false;
				tgtForm = null;
			}
		}

		/**
		 * 表示IDに対する Detailsを更新する
		 * @param[in]	cInfo	Analysis Infoデータ
		 * @retval	なし
		 */
		private void setDetailInfo(clsAnaFrmInfo cInfo)
		{
			lblAnaName.Text = cInfo.sName;
			lblAnaClass.Text = CLS_ANAPLT.getClassName(cInfo.emClass, false);
			lblHwnd.Text = cInfo.hwndFrm.ToString();
			lblId.Text = cInfo.iId.ToString();
			lblAnaFileNum_SetText(cInfo.arrFile.Count, false);

			// sortList fills arrSort with the ordered file names for display; sRep is passed only
			// because the call requires it.
			List<string> arrSort = new List<string>();
			string sRep = "";
			CLS_COMMON.sortList(cInfo.arrFile, ref arrSort, ref sRep);
			lstFile.Items.Clear();
			lstFile.Items.AddRange(arrSort.ToArray());
		}

		/**
		 * Detailsをデフォルトの値に戻す
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void resetDetailInfo()
		{
			lblAnaName.Text = DEF_STR;
			lblAnaClass.Text = DEF_STR;
			lblHwnd.Text = DEF_STR;
			lblId.Text = DEF_STR;
			lblAnaFileNum_SetText(0, true);
			lstFile.Items.Clear();
		}

		/**
		 * Action情報からList_Formが何も選択していないかチェックする
		 * @param[in]	なし
		 * @retval	bool	false:対象なし、true:対象あり
		 */
		private bool chkAction_lstvForm()
		{
			// False when the list is empty or nothing is selected; callers treat false as nothing
			// to act on.
			bool bRetc = true;

			if (lstvForm.Items.Count == 0) {
				bRetc = false;
			} else if (lstvForm.SelectedItems.Count == 0) {
				bRetc = false;
			}

			return bRetc;
		}

		/**
		 * 選択要素のデータ情報を取得
		 * @param[in]	なし
		 * @retval	clsAnaFrmInfoデータ
		 */
		private clsAnaFrmInfo getSelectFrmInfoData()
		{
			clsAnaFrmInfo cRetc = null;

			if (chkAction_lstvForm()) {
				// With MultiSelect off there is at most one selected item, and its index is the
				// position in m_arrAnaInfo.
				int iNum = lstvForm.SelectedItems[0].Index;
				if (iNum >= 0) {
					cRetc = CLS_ANAPLT.m_arrAnaInfo[iNum];
				}
			}

			return cRetc;
		}

		/**
		 * Analysis Plotウィンドウを開く
		 * @param[in]	emCls	Plotの種類
		 * @retval		なし
		 */
		private void addFrmAnaPlt(emAnaPltMode emCls)
		{
			//--Action情報からList_Formが何も選択していないかチェックする
			if (!chkAction_lstvForm()) {
				return;
			}
			//--現在選択しているデータを取得する
			clsAnaFrmInfo cCopy = getSelectFrmInfoData();
			//--切り替え情報を作成する
			clsAnaFrmInfo cNew = cCopy.Clone();
			cNew.emClass = emCls;
			cNew.sName = CLS_ANAPLT.getListName(cNew.emClass);
			FORM_MAIN.fAddFrmAnaPlt(cNew);
		}
		//----------event
		/**
		 * list_Item変更時の動作
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void lstvForm_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no data there is nothing to show, and the detail panel is left as it is.
			if (CLS_ANAPLT.getCountData() == 0) {
				return;
			}

			if (lstvForm.SelectedIndices.Count == 0) {
				resetDetailInfo();
				return;
			}

			clsAnaFrmInfo cInfo = new clsAnaFrmInfo();
			// getFrmInfoData fills cInfo for the selected index, which then drives every detail
			// label and the file list.
			CLS_ANAPLT.getFrmInfoData(lstvForm.SelectedIndices[0], ref cInfo);
			setDetailInfo(cInfo);
		}

		/**
		 * lstvForm表示設定
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void lstvForm_Set()
		{
			lstvForm.Items.Clear();

			//--データが空の場合は処理をしない
			int iCount = CLS_ANAPLT.getCountData();
			if (iCount == 0) {
				return;
			}

			for (int i=0; i < iCount; i++) {
				// Example: an emClass value of 2 gives image index 1, the second icon added in
				// init.
				int iImgNum = (int)CLS_ANAPLT.m_arrAnaInfo[i].emClass-1;
				ListViewItem lstvItem = new ListViewItem(CLS_ANAPLT.m_arrAnaInfo[i].sName, iImgNum);
				// Sub-items follow the column order after the name: Id, then file count.
				lstvItem.SubItems.Add(CLS_ANAPLT.m_arrAnaInfo[i].iId.ToString());
				lstvItem.SubItems.Add(CLS_ANAPLT.m_arrAnaInfo[i].arrFile.Count.ToString());
				lstvForm.Items.Add(lstvItem);
			}
		}

		/**
		 * lstvFormがダブルクリック
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void lstvForm_DoubleClick(object sender, EventArgs e)
		{
			//--Action情報からList_Formが何も選択していないかチェックする
			if (!chkAction_lstvForm()) {
				return;
			}
			//--データを取得する
			clsAnaFrmInfo cInfo = new clsAnaFrmInfo();
			CLS_ANAPLT.getFrmInfoData(lstvForm.SelectedIndices[0], ref cInfo);
			//--開く処理を行う
			activeForm(cInfo.hwndFrm);
		}

		/**
		 * lstvForm上でマウスをクリック
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void lstvForm_MouseClick(object sender, MouseEventArgs e)
		{
			//--Action情報からList_Formが何も選択していないかチェックする
			if (!chkAction_lstvForm()) {
				return;
			}
			// Only a right click opens the menu; selection changes themselves are handled by
			// SelectedIndexChanged.
			if (e.Button.Equals(MouseButtons.Right)) {
				clsAnaFrmInfo cSelect = getSelectFrmInfoData();
				cntspAnaMenu_Set(cSelect);
				//--現在のマウス位置にメニューを表示する
				Point pPos = Cursor.Position;
				cntspAnaMenu.Show(pPos);
			}
		}

		/**
		 * cntspAnaMenu固有設定
		 * @param[in]	cSelect	選択データ
		 * @retval	なし
		 */
		private void cntspAnaMenu_Set(clsAnaFrmInfo cSelect)
		{
			// Disables only the menu item for the selected entry's own plot kind; the other two
			// stay enabled, and Close Plot is never disabled here.
			bool bLog = true;
			bool bKra = true;
			bool bGui = true;
			switch (cSelect.emClass) {
				case emAnaPltMode.Log:
					bLog = false;
					break;
				case emAnaPltMode.Kratky:
					bKra = false;
					break;
				case emAnaPltMode.Guinier:
					bGui = false;
					break;
			}
			plotLogToolStripMenuItem.Enabled = bLog;
			plotKratkyToolStripMenuItem.Enabled = bKra;
			plotGuinierToolStripMenuItem.Enabled = bGui;
		}

		/**
		 * plotLogToolStripMenuItem_Click
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void plotLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			addFrmAnaPlt(emAnaPltMode.Log);
		}

		/**
		 * plotKratkyToolStripMenuItem_Click
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void plotKratkyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			addFrmAnaPlt(emAnaPltMode.Kratky);
		}

		/**
		 * plotGuinierToolStripMenuItem_Click
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void plotGuinierToolStripMenuItem_Click(object sender, EventArgs e)
		{
			addFrmAnaPlt(emAnaPltMode.Guinier);
		}

		/**
		 * Close Plot処理
		 * @param[in]	なし
		 * @retval	なし
		 */
		private void closePlotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			clsAnaFrmInfo cInfo = getSelectFrmInfoData();

			// The handle stored in the entry is matched against open forms, and the found form is
			// closed as an fmAnaPlt.
			Form cForm = getForm(cInfo.hwndFrm);
			((fmAnaPlt)cForm).Close();
			cForm = null;
		}

		/**
		 * すべてのFormを閉じる動作
		 * @param[in]	なし
		 * @retval	なし
		 */
		public void killAllForm()
		{
			// Walks list items and m_arrAnaInfo with the same index, closing each plot window,
			// then clears the collection and both lists; an empty list does nothing.
			if (lstvForm.Items.Count > 0) {
				for (int i = 0; i < lstvForm.Items.Count; i++) {
					clsAnaFrmInfo cInfo = CLS_ANAPLT.m_arrAnaInfo[i];
					Form cForm = getForm(cInfo.hwndFrm);
					((fmAnaPlt)cForm).Close();
					cForm = null;
				}
				CLS_ANAPLT.m_arrAnaInfo.Clear();
				lstFile.Items.Clear();
				lstvForm.Items.Clear();
			}
		}

		/**
		 * lblAnaFileNumのSetText
		 * @param[in]	iNum	ファイル数
		 * @param[in]	bDef	Defaultの場合は---を表示
		 * @retval	なし
		 */
		private void lblAnaFileNum_SetText(int iNum, bool bDef=false)
		{
			// Shown when bDef is true; otherwise clsCommon formats the count.
			string sRep = "--- file";
			if (!bDef) {
				sRep = CLS_COMMON.getFileNumStr(iNum);
			}
			lblAnaFileNum.Text = sRep;
			//--右詰での表示位置変更
			lblAnaFileNum.Left =lstFile.Left+lstFile.Width-lblAnaFileNum.Width;
		}
	}
}
