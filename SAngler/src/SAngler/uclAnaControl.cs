/*
 * Keeps a list of analysis .dat files that the user builds by drag-and-drop or a file dialog, and
 * opens plot panels over that list in the Log, Guinier, Kratky or N_Kratky mode. m_arrAnalysisList
 * holds the entries, and the ListBox is rebuilt from it after every change, so a ListBox index
 * always points at the same entry in the list. Init has to run before the control is used: it
 * stores the main form, setup, log and plot objects, shows the maximum-count notice, sets the tab
 * order and wires every event handler. Each plot button checks the list against the configured
 * maximum and the .dat extension, then hands a copy of the list, with a mode and a name, to the
 * main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>処理結果射影表示 </summary>
    public partial class uclAnaControl : UserControl
    {
        #region ==========定数==========

        const string DEF_STR = "---";                                   // 未入力,取得失敗時の文字列

        const int CTRL_WATER_TOP        = 218;          // 水溶液散乱の上座標
        const int CTRL_WATER_IMAGE_HEIGHT = 174;        // 水溶液散乱パネルの高さ(画像)
        const int CTRL_WATER_DGV_HEIGHT = 121;          // 水溶液散乱パネルの高さ(DGV表示)

        const int CTRL_GC_TOP = 197;                            // GC散乱の上座標
        const int CTRL_GC_DGV_HEIGHT = 100;     // GC散乱パネルの高さ(DGV表示)
        const int CTRL_GC_IMAGE_HEIGHT = 188;   // GC散乱パネルの高さ(画像)

        #endregion

        #region ==========変数==========

        fmMain FORM_MAIN = null;              // 処理画面クラス
        clsSetup CLS_SETUP = null;              // 初期化処理クラス
        clsLog CLS_LOG = null;                  // ログ出力クラス

        private clsAnalysisPlot CLS_ANAPLT = new clsAnalysisPlot();

        private stLinkageExternalExe m_stLinkageExternalExe;            // 外部アプリケーション連携情報

        /// <summary>
        /// Holds the entries in the order they were added. The ListBox only mirrors this list, and
        /// the delete and plot handlers read from here rather than from the ListBox.
        /// </summary>
        private List<string> m_arrAnalysisList = new List<string>();     // 解析ファイルリスト
        /// <summary>
        /// Holds -1 when no selection is recorded. It is set to the index selected again after a
        /// deletion and reset to -1 inside lstAnalysisList_Delete.
        /// </summary>
        int m_iBefreIndex = -1;

        uclAnaLst UCL_LIST;

        bool m_bDebug = false;              // Debugログ出力有無

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public uclAnaControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~uclAnaControl()
        {
            // Runs on the finalizer thread. It only drops the references this control holds and
            // forces a garbage collection; it does not dispose the objects it drops.
            FORM_MAIN = null;
            CLS_SETUP = null;
            CLS_LOG = null;

            CLS_ANAPLT = null;

            System.GC.Collect();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="cSet"></param>
        /// <param name="cLog"></param>
        public void Init(Form frm, clsAnalysisPlot cAnaPlt, clsSetup cSet, clsLog cLog, stLinkageExternalExe stLinkageExe, bool bDebug)
        {
            // The cast throws InvalidCastException unless the caller passes an fmMain. The plot
            // handlers need this reference for AddFrmAnaPlt.
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;

            // Replaces the instance created at the field declaration, so plot names come from the
            // caller's clsAnalysisPlot.
            CLS_ANAPLT = cAnaPlt;

            // Builds a new struct from the three flags instead of keeping the argument, so only
            // these three flags are carried over.
            m_stLinkageExternalExe = new stLinkageExternalExe(stLinkageExe.bLinkageGnuplot,
                                                              stLinkageExe.bLinkageAtsas,
                                                              stLinkageExe.bLinkageAutorgTalvitec
                                                              );

            m_bDebug = bDebug;

            // 解析ファイルリスト
            lstAnalysisList.Items.Clear();
            // Passes the right edge of the ListBox and a count of 0. The final argument is true on
            // the paths that show an empty list (here and after Clear) and false after adding or
            // deleting entries.
            clsGuiUtil.lblFileNum_SetText(lblListNum, lstAnalysisList.Left + lstAnalysisList.Width, 0, true);

            // 解析ファイル最大数テキスト表示
            lblNotice_SetText(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot);

            // タブ順設定
            SetTabIndex();

            // GUIイベント初期化処理
            InitEvent();
        }

        /// <summary>
        /// タブ順設定
        /// </summary>
        private void SetTabIndex()
        {
            int idx = 0;

            // [資料データ]-[解析ファイルリスト]
            grpAnalysis.TabIndex = idx++;
            // The group box and the four plot buttons are numbered 0 to 4 in the control's own tab
            // order.
            btnLnY.TabIndex = idx++;
            btnGuinier.TabIndex = idx++;
            btnKratky.TabIndex = idx++;
            btnNKratky.TabIndex = idx++;

            // Numbering restarts at 0 because the controls inside the group box have a tab order
            // of their own. The result is list, Browse, Clear, then Delete, which differs from the
            // designer values.
            idx = 0;
            lstAnalysisList.TabIndex = idx++;
            btnListBrowse.TabIndex = idx++;
            btnListClear.TabIndex = idx++;
            btnListDelete.TabIndex = idx++;

        }

        #region GUI

        /// <summary>
        /// GUIイベント初期化処理
        /// </summary>
        private void InitEvent()
        {
            // 解析ファイル
            btnListBrowse.Click += new EventHandler(btnListBrowse_Click);
            // Each call adds these handlers again, so calling Init more than once makes every
            // click run its handler once per call.
            btnListDelete.Click += new EventHandler(btnListDelete_Click);
            btnListClear.Click += new EventHandler(btnListClear_Click);

            lstAnalysisList.DragDrop += new DragEventHandler(lstAnalysisList_DragDrop);
            lstAnalysisList.DragEnter += new DragEventHandler(lstAnalysisList_DragEnter);
            // PreviewKeyDown lets the Delete key go through the same path as the Delete button.
            lstAnalysisList.PreviewKeyDown += new PreviewKeyDownEventHandler(lstAnalysisList_PreviewKeyDown);

            btnKratky.Click += new EventHandler(btnKratky_Click);
            btnNKratky.Click += new EventHandler(btnN_Kratky_Click);
            btnGuinier.Click += new EventHandler(btnGuinier_Click);
            btnLnY.Click += new EventHandler(btnLnY_Click);

         
        }

        /// <summary>
        /// 解析ファイル最大数テキスト表示
        /// </summary>
        /// <param name="iMaxPlot"></param>
        public void SetNoticeText(int iMaxPlot)
        {
            // Public entry point so the notice can be refreshed when the configured maximum
            // changes after Init.
            lblNotice_SetText(iMaxPlot);
        }

        /// <summary>
        /// dat拡張子ファイルチェック
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private Boolean CheckEntryDat(string file)
        {
            // Only the first entry of SAVE_FILE_EXTENSION is compared, with string.Equals, which
            // is ordinal and case-sensitive.
            Boolean bRet = true;

            // 拡張子取得
            string ext = clsCommonUtil.getFileExtension(file);

            // 拡張子ファイルチェック
            if (ext.Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]) == false)
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 選択ファイル種類チェック
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public bool CheckAnalysisType(string sFile, ref string retErr)
        {
            Boolean bRet = true;
            // retErr is cleared on entry, so a caller that reuses one variable gets only this
            // file's message.
            retErr = "";

            bool bNoFile = false;
            string sErr = "";

            if (CheckEntryDat(sFile) == false)
            {
                bNoFile = true;
                sErr = "Not dat file.";
            }

            if (bNoFile == true)
            {
                // For example, "C:\x.txt" yields "- Not dat file. [C:\x.txt]" followed by CRLF.
                retErr = "- " + sErr
                       + " [" + sFile + "]" + "\r\n";

                // Falseで終了
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// [Analysis]選択ファイル種類チェック
        /// </summary>
        /// <param name="arrFile"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckAnalysisLn(string[] arrFile, ref string retErr)
        {
            Boolean bRet = true;
            retErr = "";

            // ファイル未選択
            if (arrFile.Length == 0)
            {
                // An empty list is checked first. In that case neither the maximum nor the
                // extensions are looked at.
                retErr = "- Please set the [Analysis file list]." + "\r\n";
                bRet = false;

            }
            // ファイル数設定最大値チェック
            else if (arrFile.Length > CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot)
            {
                // With a maximum of 10 and 11 entries, the message ends "(MAX: 10)". The per-file
                // checks are skipped in this branch.
                retErr = "- The number of the selected file exceeds the maximum value."
                       + "(MAX: " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + ")"
                       + "\r\n";

                bRet = false;

            }
            else
            {
                // 1行ずつ取得
                for (int i = 0; i < arrFile.Length; i++)
                {
                    string sErr = "";

                    // The message for each file that fails is appended, so retErr can list several
                    // files, one per line.
                    if (CheckAnalysisType(arrFile[i], ref sErr) == false)
                    {
                        retErr += sErr;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// 解析ファイルリスト重複チェック
        /// </summary>
        /// <param name="sFile"></param>
        /// <returns></returns>
        private Boolean CheckDuplicateAnaEntry(string sFile)
        {
            Boolean bRet = true;

            // List.IndexOf uses the default string equality, so the same path written with
            // different letter case counts as a new entry.
            int i = m_arrAnalysisList.IndexOf(sFile);
            if (i >= 0)
            {
                // Falseで終了
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 解析Listにファイルを集計する
        /// </summary>
        /// <param name="arrFile"></param>
        private void EntryDatFileAnalysisList(string[] arrFile)
        {
            // sErr gathers the messages for all rejected files so they can be shown in one box.
            // sErrChk is reused both for the sort error and for each file's message.
            string sErr = "";
            string sErrChk = "";

            List<string> sortFile = new List<string>();

            // ファイル整列 Ctrlキーで複数選択した時に整列させるため
            if (clsCommonUtil.sortList(arrFile, ref sortFile, ref sErrChk) == false)
            {
                // When sorting fails, nothing is added and the list and label stay as they were.
                clsCommonUtil.showMsg(sErrChk, 0);
                return;
            }

            foreach (string s in sortFile.ToArray())
            {
                if (CheckAnalysisType(s, ref sErrChk))
                {
                    // A file that is already in the list is skipped without a message, unlike a
                    // file with a wrong extension.
                    if (CheckDuplicateAnaEntry(s))
                    {
                        // 解析Listに累積
                        m_arrAnalysisList.Add(s);
                    }
                }
                else
                {
                    sErr += sErrChk;
                }
            }

            if (sErr.Length > 0)
            {
                // Shown once after the loop, so the valid files in the same batch have still been
                // added.
                clsCommonUtil.showMsg("Invalid file has been selected." + "\r\n" + "\r\n" + sErr, 0);
            }

            // ListBox設定
            lstAnalysisList_Set();

            // 解析ファイル数
            clsGuiUtil.lblFileNum_SetText(lblListNum, lstAnalysisList.Left + lstAnalysisList.Width, m_arrAnalysisList.Count, false);
        }

        /// <summary>
        /// dat拡張子ファイル選択用ダイアログ表示
        /// </summary> 
        /// <param name="sPath"></param> 
        /// <param name="bMulti"></param> 
        /// <param name="retFiles"></param> 
        /// <param name="retErr"></param> 
        bool GetDatFileToDialogBox(string sPath, Boolean bMulti, ref string[] retFiles, ref string retErr)
        {
            // The dialog filter only narrows what the dialog shows. Entries still pass the
            // extension check in EntryDatFileAnalysisList.
            string filter = "dat file(*.dat)|*.dat";

            // retFiles stays null when the dialog is cancelled or throws, because SelectFile only
            // assigns it on OK.
            retFiles = null;

            return SelectFile(filter, sPath, bMulti, ref retFiles);                                // ダイアログ表示
        }

        /// <summary>
        /// ファイル選択ダイアログ表示
        /// </summary>
        bool SelectFile(string filter, string path, bool multi, ref string[] retFiles)
        {
            OpenFileDialog ofd = new OpenFileDialog();        // OpenFileDialog生成
            bool ret = false;

            try
            {
                ofd.Filter = filter;                          // [ファイルの種類]は指定パラメータ
                ofd.Title = "select the file.";               // ダイアログのタイトル

                ofd.Multiselect = multi;                      // 複数ファイル選択

                // An empty path leaves InitialDirectory unset, and the Browse button always passes
                // an empty path.
                if (path.Length > 0)
                {
                    ofd.InitialDirectory = path;              // 初期表示フォルダ
                }

                ofd.CheckFileExists = true;                   // 存在するファイルを指定
                ofd.CheckPathExists = true;                   // 存在するパスを指定

                // ダイアログを表示
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ret = true;

                    retFiles = ofd.FileNames;                 // ファイル名取得

                }
            }
            catch (Exception ex)
            {
                string sMsg = "Err selectFile: " + ex.Message;
                // Exceptions are logged through CLS_LOG and the method returns false, so the
                // caller treats them like a cancel.
                CLS_LOG.HandleMessage(sMsg, true, true, true);
            }
            finally
            {
                if (ofd != null)
                {
                    // Runs on every path, whether the dialog returned OK, was cancelled or threw.
                    ofd.Dispose();
                    ofd = null;
                }
            }

            return ret;
        }

        /// <summary>
        /// [Analysis]解析ファイルリストを参照クリックイベント
        /// </summary>
        void btnListBrowse_Click(Object sender, EventArgs e)
        {
            string sPath = "";
            string[] files = null;
            string sErr = "";

            // dat拡張子ファイル選択用ダイアログ表示
            if (GetDatFileToDialogBox(sPath, true, ref files, ref sErr))
            {
                // 解析Listに累積(集計)する
                EntryDatFileAnalysisList(files);

                // focus設定
                lstAnalysisList.Focus();
            }
        }

        /// <summary>
        /// [Analysis]解析ファイルリストから削除クリックイベント
        /// </summary>
        void btnListDelete_Click(Object sender, EventArgs e)
        {
            // リストチェック
            if (m_arrAnalysisList.Count == 0)
            {
                // Also guards lstAnalysisList_Delete, which indexes m_arrAnalysisList directly.
                return;
            }

            // 選択番号取得
            int idx = lstAnalysisList.SelectedIndex;

            if (idx == -1)
            {
                // SelectedIndex is -1 when nothing is selected. Because the ListBox mirrors the
                // list, any other value is a valid list index.
                return;
            }

            // 解析ファイルListBox削除・ListBox設定
            lstAnalysisList_Delete(idx);

            // Listにfucusを当てる(ListのキーボードイベントでDeleteをさせないので)
            lstAnalysisList.Focus();

            // リストから削除してもリストがある時
            if (lstAnalysisList.Items.Count > 0)
            {
                // 削除したのが最後だったら先頭を表示
                if (lstAnalysisList.Items.Count <= idx)
                {
                    // Example: with 3 entries and index 2 deleted, 2 entries remain and 2 <= 2, so
                    // the first entry is selected. With index 1 deleted, entry 1 is now the one
                    // that moved up, and it gets selected.
                    idx = 0;
                }
                // The rebuild in lstAnalysisList_Delete clears the selection, so it is set again
                // here. If the user answered No, the count is unchanged and the same index is
                // simply selected again.
                lstAnalysisList.SelectedIndex = idx;

                // 記録しておく
                m_iBefreIndex = idx;
            }

            // 解析ファイル数
            clsGuiUtil.lblFileNum_SetText(lblListNum, lstAnalysisList.Left + lstAnalysisList.Width, m_arrAnalysisList.Count, false);

        }

        /// <summary>
        /// [Analysis]解析ファイルリストをクリアクリックイベント
        /// </summary>
        void btnListClear_Click(Object sender, EventArgs e)
        {
            // リストが0件
            if (m_arrAnalysisList.Count == 0)
            {
                return;
            }

            // Mode 3 of showMsg is used here as a Yes/No question, and only Yes clears the list.
            if (clsCommonUtil.showMsg("Analysis list clear?", 3) == DialogResult.Yes)
            {
                // Clear
                m_arrAnalysisList.Clear();
                // The list and the ListBox are both cleared so they stay in step without a
                // rebuild.
                lstAnalysisList.Items.Clear();

                // 解析ファイル数
                clsGuiUtil.lblFileNum_SetText(lblListNum, lstAnalysisList.Left + lstAnalysisList.Width, 0, true);
            }
        }

        /// <summary>
        /// LogYクリックイベント
        /// </summary>
        /// <param name="e"></param>
        void btnLnY_Click(Object sender, EventArgs e)
        {
            // Analysisエラー
            string sErr = "";
            // ToArray passes a snapshot, so the check does not work on the live list.
            if (CheckAnalysisLn(m_arrAnalysisList.ToArray(), ref sErr) == false)
            {
                clsCommonUtil.showMsg(sErr, 0);
                return;
            }

            // 解析パネル画面作成
            clsAnaFrmInfo enAnaInfo = new clsAnaFrmInfo();

            // 共通
            enAnaInfo.emClass = emAnaPltMode.Log;

            // Info登録
            enAnaInfo.sName = CLS_ANAPLT.GetListName(enAnaInfo.emClass);
            // The panel gets its own copy of the list, so later adds, deletes or a clear here do
            // not change a panel that is already open.
            enAnaInfo.arrFile = new List<string>(m_arrAnalysisList);

            // Each click adds a new panel through the main form, even when the list is the same as
            // before.
            FORM_MAIN.AddFrmAnaPlt(enAnaInfo);

        }

        /// <summary>
        /// Same flow as LogY, with the Kratky mode.
        /// </summary>
        void btnKratky_Click(Object sender, EventArgs e)
        {
            // Analysisエラー
            string sErr = "";
            if (CheckAnalysisLn(m_arrAnalysisList.ToArray(), ref sErr) == false)
            {
                clsCommonUtil.showMsg(sErr, 0);
                return;
            }

            // 解析パネル画面作成
            clsAnaFrmInfo enAnaInfo = new clsAnaFrmInfo();

            // 共通
            enAnaInfo.emClass = emAnaPltMode.Kratky;

            enAnaInfo.sName = CLS_ANAPLT.GetListName(enAnaInfo.emClass);
            enAnaInfo.arrFile = new List<string>(m_arrAnalysisList);

            FORM_MAIN.AddFrmAnaPlt(enAnaInfo);
        }

        /// <summary>
        /// Same flow as LogY, with the N_Kratky mode. The name comes from GetListName for that
        /// mode.
        /// </summary>
        void btnN_Kratky_Click(Object sender, EventArgs e)
        {
            // 解析エラー
            string sErr = "";
            if (CheckAnalysisLn(m_arrAnalysisList.ToArray(), ref sErr) == false)
            {
                clsCommonUtil.showMsg(sErr, 0);
                return;
            }

            // 解析パネル画面作成
            clsAnaFrmInfo enAnaInfo = new clsAnaFrmInfo();

            // 共通
            enAnaInfo.emClass = emAnaPltMode.N_Kratky;

            enAnaInfo.sName = CLS_ANAPLT.GetListName(enAnaInfo.emClass);
            enAnaInfo.arrFile = new List<string>(m_arrAnalysisList);

            FORM_MAIN.AddFrmAnaPlt(enAnaInfo);
        }

        /// <summary>
        /// Same flow as LogY, with the Guinier mode.
        /// </summary>
        void btnGuinier_Click(Object sender, EventArgs e)
        {
            // 解析エラー
            string sErr = "";
            if (CheckAnalysisLn(m_arrAnalysisList.ToArray(), ref sErr) == false)
            {
                clsCommonUtil.showMsg(sErr, 0);
                return;
            }

            // 解析パネル画面作成
            clsAnaFrmInfo enAnaInfo = new clsAnaFrmInfo();

            // 共通
            enAnaInfo.emClass = emAnaPltMode.Guinier;

            enAnaInfo.sName = CLS_ANAPLT.GetListName(enAnaInfo.emClass);
            enAnaInfo.arrFile = new List<string>(m_arrAnalysisList);

            FORM_MAIN.AddFrmAnaPlt(enAnaInfo);
        }

        /// <summary>
        /// 解析ファイルリスト キーボードイベント
        /// </summary>
        /// <param name="e"></param>
        void lstAnalysisList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // リストが0件
            if (m_arrAnalysisList.Count == 0)
            {
                // This guard means the Delete key does nothing on an empty list, before
                // btnListDelete_Click is reached.
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                // The key event args are passed on as the EventArgs. btnListDelete_Click does not
                // read them.
                btnListDelete_Click(sender, e);
            }
        }

        /// <summary>
        /// 解析ファイルリストボックス 設定
        /// </summary>
        void lstAnalysisList_Set()
        {
            // Rebuilds the ListBox from scratch in list order, which keeps ListBox index i equal
            // to list index i and drops the current selection.
            lstAnalysisList.Items.Clear();

            // 先頭から順に追加
            for (int i = 0; i < m_arrAnalysisList.Count; i++)
            {
                // ListBoxに登録
                String sFile = m_arrAnalysisList[i];
                lstAnalysisList.Items.Add(sFile);
            }
        }

        /// <summary>
        /// 蓄積済みファイルListBox削除・ListBox設定
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        bool lstAnalysisList_Delete(int idx)
        {
            // Read before the question is asked so that only the file name, without its folder,
            // appears in the message.
            string sFile = m_arrAnalysisList[idx];

            if (clsCommonUtil.showMsg("Are you sure you want to delete?"
                                     + "\r\n"
                                     + "[" + clsCommonUtil.getFileName(sFile) + "]", 3) == DialogResult.No)
            {
                // On No, nothing is removed and m_iBefreIndex keeps its value.
                return false;
            }

            // 記録情報 無し
            m_iBefreIndex = -1;

            // リストから削除
            m_arrAnalysisList.RemoveAt(idx);

            // ListBox設定
            lstAnalysisList_Set();

            return true;
        }

        /// <summary>
        /// 解析用ファイル ドラッグアンドドロップイベント
        /// </summary>
        /// <param name="e"></param>
        void lstAnalysisList_DragDrop(object sender, DragEventArgs e)
        {
            //自動処理中は有効としない
            if (CLS_SETUP.AUTORUN_ON)
            {
                return;
            }

            List<String> matchfiles = new List<String>();

            // 取得したファイル情報を初期化
            matchfiles.Clear();

            // 取得した情報が存在するかどうかをチェック
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only FileDrop data is handled. Other kinds of dragged data fall through and do
                // nothing.
                string[] dragfiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                // ファイルを整列する
                string sErr = "";
                List<string> sortFile = new List<string>();

                // ファイル整列 Ctrlキーで複数選択した時に整列させるため
                if (clsCommonUtil.sortList(dragfiles, ref sortFile, ref sErr) == false)
                {
                    clsCommonUtil.showMsg(sErr, 0);
                    return;
                }

                // 解析用ファイルListにエントリする
                EntryDatFileAnalysisList(sortFile.ToArray());

            }
        }

        /// <summary>
        /// 解析用ドロップファイルパスチェック
        /// </summary>
        /// <param name="e"></param>
        void lstAnalysisList_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted here. Filtering by data kind and extension happens only on
            // drop.
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// 解析ファイル最大数テキスト表示
        /// </summary>
        /// <param name="iMaxPlot"></param>
        private void lblNotice_SetText(int iMaxPlot)
        {
            // For example, a maximum of 10 shows "(MAX 10 files)".
            string txt = "(MAX " + iMaxPlot.ToString() + " files)";
            lblNotice.Text = txt;
        }



        #endregion

    }
}
