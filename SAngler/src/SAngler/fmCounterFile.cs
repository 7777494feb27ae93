/*
 * Lets the user build a list of counter file paths, kept in m_arrCounterFile, which the caller
 * reads through CounterFiles once the dialog closes. The list starts from the paths passed to the
 * constructor. It grows through the Add button, which takes a typed or browsed path, or by
 * dropping files on the grid, and it shrinks through Clear and Delete. Every change to the list is
 * followed by a full rebuild of the grid through dgvCounterFile_AllSet and a refresh of the count
 * label, so grid row i always shows list entry i. Entry and Cancel only set DialogResult and leave
 * the list as it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmCounterFile : Form
    {
        #region 定数・列挙型
        private const String DEF_STR = "---";

        /// <summary>
        /// Column indexes into dgvCounterFile; they must match the order clNo, clCounterFile given
        /// to Columns.AddRange in the designer code.
        /// </summary>
        private enum emCounterColumn : int
        {
            No = 0,
            FileName = 1,
        } /////////////////////// enum

        #endregion ///////////////////////////////////////////////////////////////




        #region プロパティ

        /// <summary>
        /// Filled by splitting the comma-separated constructor argument, and used for the label
        /// text, the browse filter and the drop check; Split does not trim, so any spaces written
        /// around the commas stay in the entries.
        /// </summary>
        private String[] _FileExtensions;

        /// <summary>
        /// Builds a new array from the list on each read, so the caller cannot change the form's
        /// list through the returned array.
        /// </summary>
        public String[] CounterFiles
        {
            get { return m_arrCounterFile.ToArray(); }
        }
        #endregion ///////////////////////////////////////////////////////////////




        #region メンバ

        /// <summary>
        /// Applied as the form's BackColor in Init; it stays Color.Empty only until the constructor
        /// assigns it.
        /// </summary>
        private Color m_clrBackgroundColor = Color.Empty;
        private Boolean m_bDebug;

        /// <summary>
        /// The paths in display order; a path's position here is its grid row index, which
        /// btnDelFile_Click relies on when it removes by the current row's index.
        /// </summary>
        private List<String> m_arrCounterFile = new List<string>();

        #endregion  ///////////////////////////////////////////////////////////////




        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public fmCounterFile(string sFileExtension, String[] arrAlreadyFile, Color clrBack, Boolean bDebug)
        {
            // Controls must exist before Init reads and configures them.
            InitializeComponent();

            // 必要なデータを付与する
            _FileExtensions = sFileExtension.Split(',');
            m_clrBackgroundColor    = clrBack;
            m_bDebug                = bDebug;

            // 引数を合成
            SetAlreadyFile(arrAlreadyFile);

            // 共通の初期化
            Init();
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            this.BackColor = m_clrBackgroundColor;

            // Countファイルの拡張子
            String sFileExtension = "";
            // Joins the extensions with ", " for display, e.g. entries ".csv" and ".txt" give
            // "FileExt: .csv, .txt".
            for (int i=0;i<_FileExtensions.Length;i++)
            {
                if (i>0) sFileExtension += ", ";
                sFileExtension += _FileExtensions[i];
            }
            lblFileExtension.Text = "FileExt: " + sFileExtension;
            // The extension label is shown only in debug mode.
            lblFileExtension.Visible = m_bDebug;

            dgvCounterFile.Columns[(int)emCounterColumn.No].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Replaces the tab order set in the designer code.
            this.SetCtrl_TabIndex();

            // event
            this.InitEvent();

            // Shows the paths already copied in by SetAlreadyFile, which is why the constructor
            // calls SetAlreadyFile before Init.
            dgvCounterFile_AllSet();

            lblFileNum_SetText(m_arrCounterFile.Count);
        }

        /// <summary>
        /// ctrlのTabIndex
        /// </summary>
        private void SetCtrl_TabIndex()
        {
            int nTabIndex = 0;
            pnlCntFile.TabIndex = nTabIndex++;
            btnAddFile.TabIndex= nTabIndex++;
            dgvCounterFile.TabIndex = nTabIndex++;
            btnClearFile.TabIndex = nTabIndex++;
            btnDelFile.TabIndex = nTabIndex++;
            btnEntry.TabIndex = nTabIndex++;
            btnCancel.TabIndex = nTabIndex++;


            // Numbering starts again at 0 because txtCntFile and btnCntBrowse sit inside
            // pnlCntFile, and TabIndex orders only controls that share a parent.
            nTabIndex = 0;
            txtCntFile.TabIndex = nTabIndex++;
            btnCntBrowse.TabIndex = nTabIndex++;
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Event処理
        /// </summary>
        private void InitEvent()
        {
            txtCntFile.Enter    += clsGuiUtil.control_Enter;
            txtCntFile.Leave    += clsGuiUtil.control_Leave;

            btnCntBrowse.Click  += new EventHandler(btnCntBrowse_Click);
            btnAddFile.Click    += new EventHandler(btnAddFile_Click);
            btnCancel.Click     += new EventHandler(btnCancel_Click);
            btnEntry.Click      += new EventHandler(btnEntry_Click);
            btnClearFile.Click  += new EventHandler(btnClearFile_Click);
            btnDelFile.Click    += new EventHandler(btnDelFile_Click);

            // Handlers are attached here in code, so InitEvent must run just once; a second call
            // would make each click run its handler twice.
            dgvCounterFile.CellValueChanged += dgvCounterFile_CellValueChanged;
            dgvCounterFile.DragDrop         += new DragEventHandler(dgvCounterFile_DragDrop);
            // DragDrop is raised only if the DragEnter handler sets a drop effect other than None;
            // AllowDrop is already enabled in the designer code.
            dgvCounterFile.DragEnter        += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// カウンタファイルパスの引数を合成
        /// </summary>
        /// <param name="arrFile"></param>
        private void SetAlreadyFile(String[] arrFile)
        {
            // An empty array keeps the empty list created by the field initializer; otherwise the
            // list becomes a copy of the argument, so later edits do not touch the caller's array.
            if (arrFile.Length == 0) return;
            m_arrCounterFile = new List<string>(arrFile);
        }

        #endregion ///////////////////////////////////////////////////////////////



        #region フォームイベント

        /// <summary>
        /// ファイル参照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCntBrowse_Click(object sender, EventArgs e)
        {
            String sFilter  = "counter file(";
            String sDir     = txtCntFile.Text.Trim();

            if (_FileExtensions.Length == 0)
            {
                clsCommonUtil.showMsg("Err: No file extension.", 0);
                return;
            }

            String sExts1 = "", sExts2 = "", sEach = "";
            // Builds the dialog filter from the extensions, e.g. ".csv" and ".txt" give "counter
            // file(*.csv,*.txt)|*.csv;*.txt": commas in the displayed part, semicolons in the
            // pattern part.
            for(int i=0;i<_FileExtensions.Length;i++)
            {
                sEach = String.Format("*{0}", _FileExtensions[i]);
                if (i > 0) { sExts1 += ","; sExts2 += ";"; }
                sExts1 += sEach;
                sExts2 += sEach;
            }
            sFilter += String.Format("{0})|{1}", sExts1, sExts2);

            // When the text box holds a path, the dialog opens in the directory that
            // clsCommonUtil.getDirectoryName returns for it; with an empty box, InitialDirectory
            // stays empty.
            if (sDir.Length > 0) sDir = clsCommonUtil.getDirectoryName(sDir);

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = sDir;
            dlg.Filter = sFilter;
            dlg.Title = "Select the Counter file.";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            // Only a confirmed selection replaces the text box contents; the path is not added to
            // the list until Add is pressed.
            if (dlg.ShowDialog() == DialogResult.OK)
                txtCntFile.Text = dlg.FileName;

            dlg.Dispose();
            dlg            = null;

            txtCntFile.Focus();
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// １個追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            // The trimmed path is both validated and stored, so leading and trailing spaces never
            // reach the list.
            String sFile = txtCntFile.Text.Trim();
            String sErr  = "";

            if (!ChkAddCounterFile(sFile, ref sErr))
            {
                clsCommonUtil.showMsg(sErr, 0);
                return;
            }

            m_arrCounterFile.Add(sFile);
            // Replaces the list with a copy of itself; contents and order are unchanged.
            m_arrCounterFile = new List<string>(m_arrCounterFile.ToArray());
            dgvCounterFile_AllSet();

            lblFileNum_SetText(m_arrCounterFile.Count);

            // The box is cleared only on success, so a rejected path stays in place for
            // correction.
            txtCntFile.Text = "";
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Entryボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it; the edited list
            // stays readable through CounterFiles.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Canselボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The list is not rolled back here; only the result code differs from Entry.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Clearボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearFile_Click(object sender, EventArgs e)
        {
            // With an empty list it returns at once, without asking for confirmation.
            if (m_arrCounterFile.Count == 0) return;

            DialogResult ret = clsCommonUtil.showMsg("Entry files clear?", 3);
            // Only a Yes answer clears the list; any other answer leaves it untouched.
            if (ret != System.Windows.Forms.DialogResult.Yes) return;

            m_arrCounterFile.Clear();
            dgvCounterFile_AllSet();

            lblFileNum_SetText(m_arrCounterFile.Count);
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// DELボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelFile_Click(object sender, EventArgs e)
        {
            // Without a current row there is nothing to delete.
            if (dgvCounterFile.CurrentRow == null) return;
            // Row index equals list index because dgvCounterFile_AllSet writes entry i into row i.
            int iIdx = dgvCounterFile.CurrentRow.Index;
            if ((iIdx < 0) || (m_arrCounterFile.Count == 0))
            {
                return;
            }

            DialogResult bRet = clsCommonUtil.showMsg(
                                              "Delete the counter file?" + "\r\n\r\n"
                                            + " - " + m_arrCounterFile[iIdx] + "\r\n"
                                        , 3);
            if (bRet != System.Windows.Forms.DialogResult.Yes) return;

            // Removing shifts later entries up by one; the rebuild below renumbers the rows to
            // match.
            m_arrCounterFile.RemoveAt(iIdx);

            m_arrCounterFile = new List<string>(m_arrCounterFile.ToArray());
            dgvCounterFile_AllSet();

            lblFileNum_SetText(m_arrCounterFile.Count);
        } //////////////////////////////////////////////////////////////////////////


        private void fmCounterFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_arrCounterFile.Clear();
            m_arrCounterFile = null;
            GC.Collect();
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Fileラベルセット
        /// </summary>
        /// <param name="iFileNum"></param>
        private void lblFileNum_SetText(int iFileNum)
        {
            String text = DEF_STR;

            text = clsCommonUtil.getFileNumStr(iFileNum);

            lblFileNum.Text = text;

            // Right-aligns the label with the grid's right edge: with the grid at Left 4 and Width
            // 462, a label 60 wide is placed at 4 + 462 - 60 = 406.
            lblFileNum.Left = dgvCounterFile.Left + dgvCounterFile.Width - lblFileNum.Width;
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// ファイルドロップ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCounterFile_DragDrop(object sender, DragEventArgs e)
        {
            List<String> arr = new List<String>();

            arr.Clear();

            // ファイルドロップ
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String sInvalids = "";

                // ドロップされた複数ファイル取得
                foreach (String sPath in (string[])e.Data.GetData(DataFormats.FileDrop, false))
                {
                    // Set when the path matches any extension, even if it is then skipped as a
                    // duplicate, so duplicates never count as invalid.
                    Boolean bValid = false;
                    for (int i=0;i<_FileExtensions.Length;i++)
                    {
                        if (clsCommonUtil.checkFileExtension(sPath, _FileExtensions[i]))
                        {
                            // Skips paths already in the list or already taken earlier in this
                            // drop; List.IndexOf compares strings exactly, so the same path in a
                            // different letter case counts as new.
                            if (m_arrCounterFile.IndexOf(sPath) < 0 && arr.IndexOf(sPath) < 0)
                                arr.Add(sPath);
                            bValid = true;
                            break;
                        }
                    }

                    if (!bValid)// 該当なしは、無効な拡張子あり
                    {
                        // Collects every file with an unmatched extension so that a single message
                        // can list them all.
                        sInvalids = sInvalids + "- " + sPath + "\r\n";
                    }

                } // foreach

                // 無効な拡張子
                // →間違いファイルがあったら、全ファイルを保持しない
                if (sInvalids.Length > 0)
                {
                    // One invalid file rejects the whole drop: none of the valid paths gathered in
                    // arr are added.
                    clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n" + sInvalids, 0);
                    return;
                }

                // New paths are appended after the existing entries, in the order they were
                // dropped.
                m_arrCounterFile.AddRange(arr);
                m_arrCounterFile = new List<string>(m_arrCounterFile.ToArray());

                // フォーム(グリッド)表示データ更新
                dgvCounterFile_AllSet();

                lblFileNum_SetText(m_arrCounterFile.Count);

            } // if (e.Data.GetDataPresent(DataFormats.FileDrop))
        } //////////////////////////////////////////////////////////////////////////

        #endregion  ///////////////////////////////////////////////////////////////




        #region 共通

        /// <summary>
        /// カウンタファイル追加時のチェック
        /// </summary>
        /// <param name="retErr"></param>
        /// <returns>成功･･･ true</returns>
        private Boolean ChkAddCounterFile(String sFile, ref String retErr)
        {
            // Checks run in order and the first failure decides the message: empty input, then
            // file existence, then an exact match with an entry already in the list.
            retErr = "";
            Boolean bRet = true;

            // カウンタファイルの名称
            if (sFile.Length == 0)
            {
                retErr = "Please entry the file.";
                bRet = false;
            }
                // ファイルの存在チェック
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                retErr = "The file is Invalid.";
                bRet = false;
            }
            else if (m_arrCounterFile.IndexOf(sFile) >= 0)
            {
                retErr = "The same name already exists.";
                bRet = false;
            }

            return bRet;
        } //////////////////////////////////////////////////////////////////////////

        #endregion  ///////////////////////////////////////////////////////////////




        #region dgvCounterFile

        /// <summary>
        /// 全表示
        /// </summary>
        private void dgvCounterFile_AllSet()
        {
            // The rebuild is bracketed by clsGuiUtil.BeginUpdate and EndUpdate.
            clsGuiUtil.BeginUpdate(dgvCounterFile);
            // All rows are removed first, so after a delete or clear the row count drops to the
            // list count.
            dgvCounterFile.Rows.Clear();

            for (int i = 0; i < m_arrCounterFile.Count; i++)
            {
                dgvCounterFile_Set(i, m_arrCounterFile[i]);
            }
            // Runs after the rows are filled, once for the whole rebuild.
            clsGuiUtil.dgv_ClearSelection(dgvCounterFile);
            clsGuiUtil.EndUpdate(dgvCounterFile);
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// １行分（指定分）表示
        /// </summary>
        /// <param name="idx"></param>
        private void dgvCounterFile_Set(int idx, String sFileName)
        {
            String sNo = "";

            // Adds blank rows until row idx exists; after the Clear in dgvCounterFile_AllSet and
            // with ascending indexes, each call adds exactly one row.
            while (dgvCounterFile.Rows.Count <= idx)
            {
                dgvCounterFile.Rows.Add();
            }

            // Displayed numbers are 1-based: list index 0 is shown from the value 1.
            sNo = clsCommonUtil.getDisitNumPadding((idx + 1).ToString(), "0", 2);
            dgvCounterFile.Rows[idx].Cells[(int)emCounterColumn.No].Value           = sNo;
            dgvCounterFile.Rows[idx].Cells[(int)emCounterColumn.FileName].Value      = sFileName;
        } //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// file名称が長い場合、セルの幅を拡張
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCounterFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // ファイル列幅自動
            if (e.ColumnIndex == (int)emCounterColumn.FileName)
            {
                // カウンタファイルの名称・・・67文字が基準
                if (dgvCounterFile.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Length > 67)
                {
                    // Writing a cell value in code also raises CellValueChanged, so each path
                    // written by dgvCounterFile_Set passes through here; a path longer than 67
                    // characters switches the column to size itself to its cells.
                    dgvCounterFile.Columns[(int)emCounterColumn.FileName].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
                else
                {
                    // Otherwise the column goes back to the designer width of 410 with auto-sizing
                    // turned off; the width is set before the mode change.
                    dgvCounterFile.Columns[(int)emCounterColumn.FileName].Width = 410;
                    dgvCounterFile.Columns[(int)emCounterColumn.FileName].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
            }
        } //////////////////////////////////////////////////////////////////////////
        #endregion ///////////////////////////////////////////////////////////////



    } /////////// class
} ////////////// namespace
