/*
 * Drives the averaging tab of the main form: it fills the range-list grid from the HDF (Eiger)
 * range list or the plain range list, chosen by IsHdfData, and reacts to row entry, double-click,
 * keys and cell edits on that grid. Entering a row shows that range's files, in a list box or, for
 * HDF data, in a grid built by grouping tab-separated file/datalist/index lines into entry
 * objects; ConvStringToEigerEntryFile turns such objects back into lines. Edits to the
 * calculation, averaging and name columns are checked and then written to the stored lists, with
 * the change handler detached meanwhile. Other helpers compute aggregate data for image regions,
 * build one HDF order per line, show the parameter history and copy or paste cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;	// Local化の為のLibrary
using System.IO;            // グリッドの読み出し時に必要
using System.Drawing;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        //--------------------------------------------------
        // 平均化
        //--------------------------------------------------
        #region AVERAGE RangList Action

        /// <summary>
        /// GridView RangListを読み込み、1行目にログを表示
        /// </summary>
        private void dgvAveRangeList_Set()
        {
            string sID = "";
            string sName = "";
            int iCnt = 0;
            bool bCalc = false;
            bool bAvg = false;
            bool bDsp = false;

            // Clears the range grid, the file list box, the HDF file grid and the file count
            // before refilling, so a row shown earlier leaves nothing behind.
            DgvClear(dgvAveRangeList);
            lstAveRangeItem.Items.Clear();
            clsGuiUtil.dgv_Clear(dgvAveRangeEiger);
            lblFileNum_SetText(lblAveFileNum, 0, true);

            //--Eiger--
            clsGuiUtil.BeginUpdate(dgvAveRangeList);

            // The row count comes from the list that matches the current data type; both branches
            // below index their list with the same i.
            int iCount = ARR_RANGE_LIST.Count;
            if(IsHdfData == true) {
                iCount = _EigerRangeList.Count;
            }

            for(int i = 0;i < iCount;i++) {
                if (IsHdfData == true) {
                    clsEigerEntryList cItem = _EigerRangeList[i];
                    // The item's Id is set to its position and written back in place, so the grid
                    // row and the list item share the same number when a row is entered later.
                    cItem.Id = i;
                    _EigerRangeList.RemoveAt(i);
                    _EigerRangeList.Insert(i, cItem);

                    // Example: i = 7 gives the ID "007"; row entry parses it back to 7 to find the
                    // item.
                    sID = string.Format("{0:000}", i);
                    // 算出処理
                    bCalc = CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(cItem.Process);
                    // 平均化
                    bAvg = CLS_SETUP.CLS_CONF_PRC.getPrcAverage(cItem.Process);
                    // The name column can be edited only when averaging is on for this range's
                    // process.
                    bDsp = bAvg;
                    sName = "";
                    if (cItem.AveName.Length > 0) {
                        sName = cItem.AveName;
                    }

                    // A range without an item list counts as 0 files.
                    iCnt = 0;
                    if (cItem.Items != null) {
                        iCnt = cItem.Items.Count;
                    }

                } else {
                    clsRangeSpecification cRange = ARR_RANGE_LIST[i];
                    // Plain ranges keep their ID as padded text, written back so the grid cell and
                    // the list item hold the same string for matching on row entry.
                    cRange.Id = clsCommonUtil.getDisitNumPadding(i.ToString(), "0", 3);
                    sID = cRange.Id;
                    ARR_RANGE_LIST.RemoveAt(i);
                    ARR_RANGE_LIST.Insert(i, cRange);

                    // 算出処理
                    bCalc = CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(cRange.Process);
                    // 平均化
                    bAvg = CLS_SETUP.CLS_CONF_PRC.getPrcAverage(cRange.Process);
                    bDsp = bAvg;
                    sName = "";
                    if (cRange.Name.Length > 0) {
                        sName = cRange.Name;
                    }

                    iCnt = cRange.RangeItem.Count;

                }

                // Column layout used throughout this file: 0 ID, 1 file count, 2 calculation
                // checkbox, 3 averaging checkbox, 4 free name.
                dgvAveRangeList.Rows.Add();
                dgvAveRangeList.Rows[i].Cells[0].Value = sID;
                dgvAveRangeList.Rows[i].Cells[2].Value = bCalc;
                dgvAveRangeList.Rows[i].Cells[3].Value = bAvg;
                dgvAveRangeList.Rows[i].Cells[1].Value = iCnt.ToString();
                dgvAveRangeList.Rows[i].Cells[4].Value = sName;
                dgvAveRangeList.Rows[i].Cells[4].ReadOnly = !bDsp;
            }

            dgvAveRangeList.ScrollBars = ScrollBars.Both;
            clsGuiUtil.EndUpdate(dgvAveRangeList);
            //--Eiger--
        }

        #region Eiger mode GridView

        /// <summary>
        /// Datagridview ImageのListをセットする
        /// </summary>
        public void dgvEigerFile_SetAll(DataGridView dgv, clsEigerEntryFile[] files) {
            clsGuiUtil.BeginUpdate(dgv);

            // Every call rebuilds the grid from nothing, so passing null leaves it empty.
            clsGuiUtil.dgv_Clear(dgv);

            if (files != null) {
                for (int i = 0; i < files.Length; i++) {
                    // Adds one row per datalist of each file, not one per index: a file with
                    // datalist A (3 indexes) and B (1 index) gives two rows with counts 3 and 1.
                    for (int k = 0; k < files[i].Datalists.Count; k++) {
                        dgv.Rows.Add();
                        // Only the file name is shown, without its directory.
                        dgv.Rows[dgv.Rows.Count - 1].Cells[0].Value = clsCommonUtil.getFileName(files[i].File);
                        dgv.Rows[dgv.Rows.Count - 1].Cells[1].Value = files[i].Datalists[k].Datalist;
                        dgv.Rows[dgv.Rows.Count - 1].Cells[2].Value = string.Format("{0}", files[i].Datalists[k].Indexes.Count);
                    }
                }
            }

            clsGuiUtil.EndUpdate(dgv);
            clsGuiUtil.dgv_ClearSelection(dgv);
        }

        /// <summary>
        /// Datagridview Average Rangeのチェック状態管理。
        /// チェックされたLineのファイルListを表示する。Eiger ON
        /// </summary>
        private void dgvAveRangeEiger_SetAll(clsEigerEntryFile[] files) {
            dgvEigerFile_SetAll(dgvAveRangeEiger, files);
        }

        /// <summary>
        /// Datagridview ImageのListをセットする。Eiger ON
        /// </summary>
        private void dgvImageEiger_SetAll(string[] arrItems) {
            // Dark-image lines are grouped by file and datalist before display.
            clsEigerEntryFile[] list = ConvEigerEntryFileToString(arrItems);
            dgvEigerFile_SetAll(dgvImageEiger, list);
        }

        #endregion

        /// <summary>
        /// GridView レンジデータをダブルクリック
        /// </summary>
        private void dgvAveRangeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the left button opens a range for entry.
            if (e.Button != MouseButtons.Left) {
                return;
            }

            // ボタンの活性判定
            if (!btnRangeListCheck()) {
                return;
            }

            // Rows are filled in list order, so the selected row's index is also the range's
            // position in its list.
            int Index = dgvAveRangeList.SelectedRows[0].Index;

            // IsHdfData picks the HDF entry path or the plain one; both take the same row index.
            if (IsHdfData) {
                EntryEigerRange(Index);
            } else {
                EntryRange(Index);
            }
        }

        /// <summary>
        /// Convert String
        /// </summary>
        public string[] ConvStringToEigerEntryFile(string sPath, clsEigerEntryFile[] arrFile) {
            // Undoes the grouping of ConvEigerEntryFileToString: each index of each datalist
            // becomes one line of Path.Combine(sPath, file), datalist and index, split by tabs.
            List<string> lstItem = new List<string>();

            for (int i = 0; i < arrFile.Length; i++) {
                for (int k=0;k<arrFile[i].Datalists.Count;k++)
                    for (int n = 0; n < arrFile[i].Datalists[k].Indexes.Count; n++) {
                        // Example: file a.h5 with datalist D and indexes 2 and 4 gives two lines,
                        // one ending "\tD\t2" and one ending "\tD\t4", both starting with the
                        // combined path.
                        string line = string.Format("{0}\t{1}\t{2}",
                            Path.Combine(sPath, arrFile[i].File),
                            arrFile[i].Datalists[k].Datalist,
                            arrFile[i].Datalists[k].Indexes[n]);
                        lstItem.Add(line);
                    }
            }

            return lstItem.ToArray();
        }

        /// <summary>
        /// Convert FileNameToString
        /// </summary>
        public clsEigerEntryFile[] ConvEigerEntryFileToString(string[] arrItems) {

            // Groups tab-separated file/datalist/index lines into one entry per file, each holding
            // one datalist per distinct name with its indexes in input order.
            List<clsEigerEntryFile> isExportFiles = new List<clsEigerEntryFile>();

            if (arrItems != null && arrItems.Length > 0) {
                for (int i = 0; i < arrItems.Length; i++) {
                    string FileName = "";
                    string DataName = "";
                    int dataIndex = -1;

                    // Fields are file, datalist and index. A line with one field gets an empty
                    // datalist name and index -1; a third field that is not a number leaves the
                    // index at 0, since int.TryParse sets its output to 0 on failure.
                    string[] splitarrs = arrItems[i].Split('\t');
                    FileName = splitarrs[0].Trim();
                    if (splitarrs.Length > 1) {
                        DataName = splitarrs[1].Trim();

                        if (splitarrs.Length > 2) {
                            string dl = splitarrs[2].Trim();
                            dataIndex = -1;
                            int.TryParse(dl, out dataIndex);
                        }
                    }

                    int findfile = -1;
                    // Looks for an entry with the same file text; names are compared exactly, so
                    // the same file given with a different path becomes a separate entry.
                    for (int k = 0; k < isExportFiles.Count; k++) {
                        if (isExportFiles[k].File.Equals(FileName)) {
                            int list_find = -1;
                            clsEigerEntryFile export = null;
                            for(int l=0;l< isExportFiles[k].Datalists.Count;l++) {
                                export = isExportFiles[k];
                                // A matching datalist gets the index appended and is written back
                                // at the same position.
                                if (export.Datalists[l].Datalist.Equals(DataName)) {
                                    clsEigerEntryDatalist setData = export.Datalists[l];
                                    setData.Indexes.Add(dataIndex);
                                    export.Datalists.RemoveAt(l);
                                    export.Datalists.Insert(l, setData);
                                    list_find = l;
                                    break;
                                }
                            }

                            // A new datalist name in a known file takes the current datalist count
                            // as its number, so a file's datalists are numbered 0, 1, 2 in order
                            // of first appearance.
                            if(list_find<0) {
                                clsEigerEntryDatalist item = new clsEigerEntryDatalist();
                                item.DatalistIndex = isExportFiles[k].Datalists.Count;
                                item.Datalist = DataName;
                                item.Indexes = new List<int>();
                                item.Indexes.Add(dataIndex);

                                // export is still null only when the found entry had no datalists,
                                // because the scan above assigns it on its first pass; a fresh
                                // entry is made and replaces it.
                                if (export==null) {
                                    export = new clsEigerEntryFile();
                                    export.File = FileName;
                                    export.Datalists = new List<clsEigerEntryDatalist>();
                                }
                                export.Datalists.Add(item);
                            }

                            // The entry is written back at its own position, so files stay in
                            // order of first appearance.
                            isExportFiles.RemoveAt(k);
                            isExportFiles.Insert(k, export);

                            findfile = k;
                            break;
                        }
                    }

                    // A file not seen before starts a new entry with one datalist numbered 0.
                    // Example: lines a/D/3, a/D/5, a/M/0 give one entry a with D [3, 5] as 0 and M
                    // [0] as 1.
                    if (findfile<0) {
                        clsEigerEntryDatalist item = new clsEigerEntryDatalist();
                        item.DatalistIndex = 0;
                        item.Datalist = DataName;
                        item.Indexes = new List<int>();
                        item.Indexes.Add(dataIndex);

                        clsEigerEntryFile export = new clsEigerEntryFile();
                        export.File = FileName;
                        export.Datalists = new List<clsEigerEntryDatalist>();
                        export.Datalists.Add(item);
                        
                        isExportFiles.Add(export);
                    }
                }
            }

            return isExportFiles.ToArray();
        }

        #endregion

        #region AVERAGE 集計機能独自処理
        /// <summary>
        /// 集計機能独自処理 集計構造体を取得
        /// </summary>
        private clsAggregateData[] GetAggregateData(double[][] arrData, int[][] arrMask, Point[][] arrCoord, int iItemNum, bool bSubThreshold, double dSignificant)
        {
            List<clsAggregateData> lstAggregate = new List<clsAggregateData>();

            List<string> lstErr = new List<string>();

            clsImgData cImgData = new clsImgData();
            // Width comes from the first row's length and height from the row count, so arrData
            // needs at least one row and is treated as rectangular.
            cImgData.Width = arrData[0].Length;
            cImgData.Height = arrData.Length;
            // dataデータ 2次配列コピー（arrData の setter が行ごとに写す）
            cImgData.arrData = arrData;
            // Data最大、最小確認
            cImgData.setDataMaxMin();

            string sErr = "";

            // Each non-null point set is one region; null entries are skipped but still use up a
            // number, because the region number passed on is i + 1.
            for (int i = 0; i < arrCoord.Length; i++) {
                Point[] pPoints = arrCoord[i];
                if (pPoints == null) {
                    continue;
                }

                sErr = "";

                // 集計構造体 計算
                string retErrLog = "";
                string retWanLog = "";

                clsAggregateData cAggre = new clsAggregateData();

                // A region is kept only when SetAggregateDist reports success; any message it
                // leaves in sErr is collected either way.
                if (cAggre.SetAggregateDist(cImgData, pPoints, arrMask, i + 1, iItemNum, 0, dSignificant, bSubThreshold, ref sErr, ref retErrLog, ref retWanLog)) {
                    lstAggregate.Add(cAggre);
                }
                cAggre = null;

                // エラー格納
                if (sErr.Length > 0) {
                    lstErr.Add(sErr);
                }
            }

            // 平均値０しかない場合はアイテムを破棄
            int iAverageOKItem = 0;
            // If every kept region has an average of exactly 0, the whole result is dropped; one
            // non-zero region keeps all of them, zeros included. Averages 0 and 0 give an empty
            // array; 0 and 2.5 keep both.
            for (int i = 0; i < lstAggregate.Count; i++) {
                if (lstAggregate[i].Average != 0) {
                    iAverageOKItem++;
                }
            }
            if (iAverageOKItem == 0) {
                lstAggregate.Clear();
            }

            return lstAggregate.ToArray();
        }
        #endregion

        #region AvgStart

        /// <summary>
        /// ストリングをファイルリストの形に整える
        /// </summary>
        private string[] GetHdfFileToString(string[] arrItems)
        {
            // Sorts the caller's array in place with LogicalStringComparer, then keeps a line's
            // first field whenever it differs from the previous line's. Each file is listed once
            // as long as the sort puts a file's lines next to each other.
            Array.Sort(arrItems, new LogicalStringComparer());

            List<string> lstFile = new List<string>();

            string sBefFile = "";
            for (int i = 0; i < arrItems.Length; i++) {
                string[] arr = arrItems[i].Split('\t');
                if (!sBefFile.Equals(arr[0])) {
                    lstFile.Add(arr[0]);
                    sBefFile = arr[0];
                }
            }

            return lstFile.ToArray();
        }

        /// <summary>
        /// ファイルリストをGridViewの形に整える
        /// </summary>
        private clsEigerHdfOrder[] ConvEigerHdfOrderToString(string[] arrItems)
        {
            // Sorts the caller's array in place, then turns every line into its own order with one
            // file, one datalist and one index; order and file Ids count up from 0 in sorted
            // order.
            Array.Sort(arrItems, new LogicalStringComparer());

            List<clsEigerHdfOrder> lstOrder = new List<clsEigerHdfOrder>();
            int OrderCount = 0;
            string sBefFile = "";
            string sBefData = "";
            int BefDatalistIndex = 0;
            for (int i = 0; i < arrItems.Length; i++) {
                string fileName = "";
                string dataName = "";
                int dataIdx = -1;

                string[] splitarrs = arrItems[i].Split('\t');
                // Only lines with exactly three fields are read; any other line gives an order
                // with empty file and datalist names and index -1.
                if (splitarrs.Length == 3) {
                    fileName = splitarrs[0].Trim();
                    dataName = splitarrs[1].Trim();
                    string dl = splitarrs[2].Trim();
                    dataIdx = -1;
                    int.TryParse(dl, out dataIdx);
                }

                if (!sBefFile.Equals(fileName) || !sBefData.Equals(dataName)) {
                    if (!sBefFile.Equals(fileName)) {
                        BefDatalistIndex = 0;
                    } else if (sBefFile.Equals(fileName) && !sBefData.Equals(dataName)) {
                        BefDatalistIndex++;
                    }
                }

                stDatalistInfo wInfo = new stDatalistInfo();
                wInfo.DatalistIndex = BefDatalistIndex;
                wInfo.Datalist = dataName;
                wInfo.Indexes = new int[] { dataIdx };

                stEigerFileInfo wfile = new stEigerFileInfo();
                wfile.Id = OrderCount;
                wfile.File = fileName;
                wfile.Datalists = new stDatalistInfo[] { wInfo };

                stMainOrder wwork = new stMainOrder();
                wwork.Id = OrderCount;
                wwork.Files = new stEigerFileInfo[] { wfile };

                clsEigerHdfOrder ho = new clsEigerHdfOrder(OrderCount, 0, 2, true, false, false, "", false, wwork);

                lstOrder.Add(ho);

                OrderCount++;
            }

            return lstOrder.ToArray();
        }
        #endregion

        //--------------------------------------------------
        // 平均化イベント
        //--------------------------------------------------
        #region AVERAGE Event

        /// <summary>
        /// レンジリスト RowEnter
        /// </summary>
        private void dgvAveRangeList_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // While a range is being added, the refresh on row entry is skipped.
            if (ADD_RANGE_FLG) {
                return;
            }

            int iIndex = 0;
            bool bClear = false;

            // An empty grid or a row index of -1 clears the file list and the count label, and
            // forgets the remembered row so that the next entry reloads.
            if (dgvAveRangeList.Rows.Count == 0) {
                bClear = true;
            }

            iIndex = e.RowIndex;
            if (iIndex == -1) {
                bClear = true;
            }

            if (bClear) {
                lstAveRangeItem.Items.Clear();
                m_iBefIndexDatagridview = -1;
                lblFileNum_SetText(lblAveFileNum, 0, true);
                return;
            }

            // インデクスが違うなら
            if (m_iBefIndexDatagridview != iIndex && dgvAveRangeList.Rows[iIndex].Cells[0].Value != null) {
                // クリック時の前回Index
                m_iBefIndexDatagridview = iIndex;

                // Datagridviewのファイル一覧にセットする。
                string sGridID = dgvAveRangeList.Rows[iIndex].Cells[0].Value.ToString();

                //--Eiger--
                if (IsHdfData) {
                    // Entering the same row again reloads nothing. For HDF data the ID text is
                    // parsed to a number and matched to the _EigerRangeList Ids; no match or null
                    // Items leaves list null, which shows an empty grid.
                    clsEigerEntryFile[] list = null;

                    clsGuiUtil.dgv_Clear(dgvAveRangeEiger);

                    int iIDgrid = 0;
                    int.TryParse(sGridID, out iIDgrid);
                    for (int k=0;k<_EigerRangeList.Count;k++) {
                        if (iIDgrid == _EigerRangeList[k].Id) {
                            if (_EigerRangeList[k].Items != null) {
                                list = ConvEigerEntryFileToString(_EigerRangeList[k].Items.ToArray());
                            }
                            break;
                        }
                    }
                    dgvAveRangeEiger_SetAll(list);
                } else {
                    // Plain ranges are matched by ID string; no match leaves -1, and
                    // lstAveRangeItem_SetList then only clears the list.
                    int iIdxRange = -1;
                    // リスト格納
                    lstAveRangeItem.Items.Clear();
                    for (int i = 0; i < ARR_RANGE_LIST.Count; i++) {
                        clsRangeSpecification cRange = ARR_RANGE_LIST[i];
                        if (sGridID.Equals(cRange.Id)) {
                            iIdxRange = i;
                            break;
                        }
                    }

                    // リスト格納
                    lstAveRangeItem_SetList(iIdxRange);
                }

                //--Eiger--
            }
        }

        /// <summary>
        /// GridViewレンジリスト キーダウン
        /// </summary>
        private void dgvAveRangeList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter opens the selected range as a double-click does; Delete goes to the same
            // handler as the delete button.
            if (e.KeyCode == Keys.Enter) {
                // ボタンの活性判定
                if (!btnRangeListCheck()) {
                    return;
                }

                int Index = dgvAveRangeList.SelectedRows[0].Index;

                if (IsHdfData) {
                    EntryEigerRange(Index);
                } else {
                    EntryRange(Index);
                }

            } else if (e.KeyCode==Keys.Delete) {
                btnRangeListDel_Click(sender, e);
            }
        }

        /// <summary>
        /// GridViewレンジリスト
        /// </summary>
        private void dgvAveRangeList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row changes are ignored. The handler is detached while it runs so that its
            // own writes to the name cell do not raise it again, and it is attached again at the
            // end.
            if (e.RowIndex < 0) {
                return;
            }

            // イベント削除
            dgvAveRangeList.CellValueChanged -= new DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);

            // Only the calculation, averaging and name columns lead to checks and a write back to
            // the stored lists.
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 4) {
                bool bReadonly = false;
                string sName = "";

                // AVE = On（集計）の場合は、任意文字列の入力を無効にする
                if (e.ColumnIndex == 3) {
                    // Turning averaging off empties the name and locks the cell; turning it on
                    // unlocks it. A null value also leaves the cell unlocked.
                    if (dgvAveRangeList[3, e.RowIndex].Value != null) {
                        if ((bool)dgvAveRangeList[3, e.RowIndex].Value == true) {
                            bReadonly = false;
                        } else {
                            dgvAveRangeList[4, e.RowIndex].Value = "";
                            bReadonly = true;
                        }
                    }

                    dgvAveRangeList[4, e.RowIndex].ReadOnly = bReadonly;
                }
                if (e.ColumnIndex == 4) {

                    if (dgvAveRangeList[4, e.RowIndex].Value != null) {
                        sName = dgvAveRangeList[4, e.RowIndex].Value.ToString();
                    }

                    // 文字列が入っている場合にチェック
                    if (sName.Length > 0) {
                        // 違反可能字チェック
                        string retErr = "";
                        // A non-empty name must not clash with another checked row and must pass
                        // chkSaveFile; on failure the message is shown and the name is cleared, so
                        // an empty name is what gets stored.
                        bool bRet = dgvAreRangeList_CheckName(e.RowIndex, sName, ref retErr);

                        // 違反文字が含まれているかチェック
                        if (bRet) {
                            retErr = "";
                            if (!clsCommonUtil.chkSaveFile(sName, ref retErr)) {
                                bRet = false;
                            }
                        }

                        if (!bRet) {
                            clsCommonUtil.showMsg(retErr, 0);
                            dgvAveRangeList[4, e.RowIndex].Value = "";
                        }
                    }
                }

                // The whole grid is written back after every handled change, to the HDF list or
                // the plain list depending on IsHdfData.
                if (IsHdfData) {
                    // HDF File用
                    ChangeAveEigerListAll();
                } else {
                    // 平均化＋処理系への書き込みを行う。
                    ChangeAverageListAll();
                }
            }

            // イベント作成
            dgvAveRangeList.CellValueChanged += new DataGridViewCellEventHandler(dgvAveRangeList_CellValueChanged);
        }

        /// <summary>
        /// 対象のレンジリスト名称が、該当スペルかチェックする
        /// チェックリストにあるか、使用可能文字かどうか。
        /// </summary>
        /// <param name="index">対象行</param>
        /// <param name="sCheckName">チェック名称</param>
        /// <param name="retErr">エラー時ログ</param>
        /// <returns>true=存在していない / false=存在している</returns>
        private bool dgvAreRangeList_CheckName(int index, string sCheckName, ref string retErr)
        {
            // Returns true when the name is free. Only rows with averaging checked and a name
            // present are compared, and the row being edited is skipped.
            retErr = "";
            bool bRet = true;

            string sName = "";
            // 全行走査
            for (int i = 0; i < dgvAveRangeList.Rows.Count; i++) {
                // 自行はパス
                if (i == index) {
                    continue;
                }

                // チェックONになっていて名称に値が入っている場合
                if (dgvAveRangeList[3, i].Value != null &&
                    (bool)dgvAveRangeList[3, i].Value == true &&
                    dgvAveRangeList[4, i].Value != null) {
                    sName = dgvAveRangeList[4, i].Value.ToString();
                    // 対象同スペルがある場合 - エラー
                    if (sName.Equals(sCheckName)) {
                        retErr += "- The same name already exists.\r\n";
                        bRet = false;
                        break;
                    } else {
                        // 使用可能のスペルか確認
                        string retErr2 = "";
                        // When another checked row has a different name, the check still fails if
                        // that row's own name does not pass chkSaveFile.
                        if (!clsCommonUtil.chkSaveFile(sName, ref retErr2)) {
                            retErr += "- " + retErr2 + "\r\n";
                            bRet = false;
                            break;
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// GridView Cell CurrentCellDirtyStateChange チェックボックス
        /// このクラス独自のものなので、変更不可
        /// </summary>
        private void dgvAveRangeList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Checkbox clicks in columns 2 and 3 are committed at once, so CellValueChanged fires
            // right away instead of when the cell loses focus.
            if (dgvAveRangeList.CurrentCellAddress.X == 2 || dgvAveRangeList.CurrentCellAddress.X == 3) {
                //一度チェックボックスのセルであることを確認し、
                //セルがダーティ状態なら確定させる
                if (dgvAveRangeList.IsCurrentCellDirty == true) {
                    dgvAveRangeList.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }
        #endregion

        //--------------------------------------------------
        // 画面反映
        //--------------------------------------------------
        #region Disp action

        /// <summary>
        /// [平均化] レンジ設定ログ取得
        /// </summary>
        private void lstAveRangeItem_SetList(int iIndex)
        {
            lstAveRangeItem.Items.Clear();
            // Any index outside the list, including the -1 from a failed lookup, leaves the list
            // empty and the count label unchanged.
            if (iIndex < 0) {
                return;
            }
            if (iIndex >= ARR_RANGE_LIST.Count) {
                return;
            }

            clsRangeSpecification cRange = ARR_RANGE_LIST[iIndex];

            // リスト格納
            for (int i = 0; i < cRange.RangeItem.Count; i++) {
                // Only file names are listed, without their directories.
                lstAveRangeItem.Items.Add(clsCommonUtil.getFileName(cRange.RangeItem[i].FileName));
            }

            // 枚数格納
            lblFileNum_SetText(lblAveFileNum, cRange.RangeItem.Count, false);
        }

        /// <summary>イメージファイルリスト化</summary>
        private void lstImageFile_SetItem()
        {
            clsGuiUtil.BeginUpdate(lstImageFile);

            this.lstImageFile.Items.Clear();
            if (m_cCategoryData.DarkData.FileCount > 0) {
                this.lstImageFile.Items.AddRange(m_cCategoryData.DarkData.Files);
            }

            clsGuiUtil.EndUpdate(lstImageFile);
        }

        /// <summary>イメージリストボックスの有効化制御</summary>
        private void lstImageFile_SetEnable(bool bEnable)
        {
            Color colBack = SystemColors.Window;

            if (!bEnable) {
                colBack = SystemColors.Window;

            }
            // When called from another thread, the property changes are marshalled to the UI
            // thread.
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(() => { this.lstImageFile.Enabled = bEnable; }));
                this.Invoke(new MethodInvoker(() => { this.lstImageFile.BackColor = colBack; }));

            }
            else {
                this.lstImageFile.Enabled = bEnable;
                this.lstImageFile.BackColor = colBack;
            }
        }

        /// <summary>Dark用グリッドビュー表示 [getDarkData()]実行後に使用。Eiger ON</summary>
        private void dgvImageEiger_SetItem()
        {
            clsGuiUtil.BeginUpdate(dgvImageEiger);

            clsGuiUtil.dgv_Clear(dgvImageEiger);
            if (m_cCategoryData.DarkData.FileCount > 0) {
                dgvImageEiger_SetAll(m_cCategoryData.DarkData.Files);
            }

            clsGuiUtil.EndUpdate(dgvImageEiger);
        }

        /// <summary>dgvImageEigerの有効化制御 Eiger ON</summary>
        private void dgvImageEiger_SetEnable(bool bEnable)
        {
            Color colBack = SystemColors.Window;
            Color colGrid = SystemColors.Control;
            Color colButton = SystemColors.ButtonFace;
            Color colText = SystemColors.WindowText;

            // In the disabled state the grid lines and text are greyed; the background keeps the
            // window color.
            if (!bEnable) {
                colBack = SystemColors.Window;
                colGrid = SystemColors.ControlLight;
                colButton = SystemColors.ScrollBar;
                colText = SystemColors.GrayText;
            }

            // Header visual styles are turned off so the header colors set here take effect; calls
            // from another thread are marshalled to the UI thread.
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.Enabled = bEnable; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.EnableHeadersVisualStyles = false; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.BackgroundColor = colBack; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.GridColor = colGrid; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.ColumnHeadersDefaultCellStyle.BackColor = colBack; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.ColumnHeadersDefaultCellStyle.ForeColor = colText; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.DefaultCellStyle.BackColor = colBack; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.DefaultCellStyle.ForeColor = colText; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.Columns[1].DefaultCellStyle.BackColor = colButton; }));
                this.Invoke(new MethodInvoker(() => { this.dgvImageEiger.Columns[1].DefaultCellStyle.ForeColor = colText; }));
            }
            else {
                this.dgvImageEiger.Enabled = bEnable;
                this.dgvImageEiger.EnableHeadersVisualStyles = false;
                this.dgvImageEiger.BackgroundColor = colBack;
                this.dgvImageEiger.GridColor = colGrid;
                this.dgvImageEiger.ColumnHeadersDefaultCellStyle.BackColor = colBack;
                this.dgvImageEiger.ColumnHeadersDefaultCellStyle.ForeColor = colText;
                this.dgvImageEiger.DefaultCellStyle.BackColor = colBack;
                this.dgvImageEiger.DefaultCellStyle.ForeColor = colText;
            }
        }

        /// <summary>計算実行 ON のキャプチャ画像 - Datagridview</summary>
        private void dgvCalParamHistory_Set()
        {
            clsGuiUtil.BeginUpdate(dgvCalParamHistory);

            dgvCalParamHistory.Rows.Clear();

            // Rows are numbered from 1 with two digits; the values use the format returned by
            // getFormatToString(5).
            for (int i = 0; i < ARR_PARAM_HISTORY.Count; i++) {
                this.dgvCalParamHistory.Rows.Add();
                this.dgvCalParamHistory.Rows[i].Cells[0].Value = (i + 1).ToString("00");
                this.dgvCalParamHistory.Rows[i].Cells[1].Value = ARR_PARAM_HISTORY[i].Center.X.ToString(clsCommonUtil.getFormatToString(5));
                this.dgvCalParamHistory.Rows[i].Cells[2].Value = ARR_PARAM_HISTORY[i].Center.Y.ToString(clsCommonUtil.getFormatToString(5));
                this.dgvCalParamHistory.Rows[i].Cells[3].Value = ARR_PARAM_HISTORY[i].WaveLength.ToString(clsCommonUtil.getFormatToString(5));
                this.dgvCalParamHistory.Rows[i].Cells[4].Value = ARR_PARAM_HISTORY[i].Distance.ToString(clsCommonUtil.getFormatToString(5));
                this.dgvCalParamHistory.Rows[i].Cells[5].Value = ARR_PARAM_HISTORY[i].Horizontal.ToString(clsCommonUtil.getFormatToString(5));
                this.dgvCalParamHistory.Rows[i].Cells[6].Value = ARR_PARAM_HISTORY[i].Vertical.ToString(clsCommonUtil.getFormatToString(5));
                // Match is a fraction shown as a percentage to one decimal, with midpoints rounded
                // away from zero: 0.4567 gives 45.7.
                double dRatio = Math.Round(ARR_PARAM_HISTORY[i].Match * 100, 1, MidpointRounding.AwayFromZero);
                this.dgvCalParamHistory.Rows[i].Cells[7].Value = dRatio.ToString("#0.0");
            }

            // Keeps the last three rows in view: with 5 entries the first shown row is index 2, so
            // rows 2 to 4 are visible; with 3 or fewer it stays at 0.
            if (ARR_PARAM_HISTORY.Count > 0) {
                int iViewTop = 0;
                // 表示される行数を３行として、表示スクロールを最下部に合わせる。
                if (ARR_PARAM_HISTORY.Count - 1 > 2) {
                    iViewTop = (ARR_PARAM_HISTORY.Count - 1) - 2;
                }

                // スクロールさせる。
                dgvCalParamHistory.FirstDisplayedScrollingRowIndex = iViewTop;
                // 最終行を選択する。
                dgvCalParamHistory.Rows[ARR_PARAM_HISTORY.Count - 1].Selected = true;
            }


            clsGuiUtil.EndUpdate(dgvCalParamHistory);

            tabMain.Refresh();
            return;
        }
        #endregion

        #region "クリップ関連"

        /// <summary>
        /// DataGridView コピー貼り付け
        /// </summary>
        /// <param name="bCopy">true=コピー / false=貼り付け</param>
        private void dg_CopySet(bool bCopy)
        {
            string sText = "";

            // Copy and paste apply only to columns 2 and 3 of the current cell in DG_EDIT; other
            // columns do nothing.
            switch(DG_EDIT.CurrentCell.ColumnIndex) {

                case 2:
                case 3:
                if (bCopy) {
                    // An empty cell is not copied, so the clipboard keeps what it held before.
                    sText = DG_EDIT.CurrentCell.Value.ToString();
                    if (sText.Length > 0) {
                        Clipboard.SetText(sText);
                    }
                } else {
                    // Paste writes the clipboard text as it is, which is an empty string when the
                    // clipboard holds no text.
                    sText = Clipboard.GetText();
                    DG_EDIT.CurrentCell.Value = sText;
                }
                break;
                default:
                break;
            }
        }
        #endregion
    }
}
