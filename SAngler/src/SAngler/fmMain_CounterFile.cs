/*
 * Collects and tidies the lists of files that have no counter file or category, and builds the
 * counter-file drop-down column for the category grid. GetNoCounterFile merges the files not
 * entered in the shared category data with those left over in each sample category. It then passes
 * them through SumNoSample, so each file name appears once. The ALL-category helpers work on the
 * category of grid row 0 in m_cCategoryData, reading or resetting its unassigned file list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        //--------------------------------------------------
        // Methods
        //--------------------------------------------------
        #region Private Method

        /// <summary>
        /// GridView列に、ComboBox列を取得
        /// </summary>
        private DataGridViewComboBoxColumn GetDgvCmbColumn(emCategoryMode emMode)
        {
            DataGridViewComboBoxColumn retColumn = new DataGridViewComboBoxColumn();
            DataGridView dgvSetting = null;
            
            string[] arrCounterFile = null;
            int iColumnIndexAdd = -1;

            // 列幅を未入力にした場合は表示しない
            int iWidth = 0;

            // Only Average mode picks a source grid and a counter-file list; any other mode leaves
            // dgvSetting null, so the check below returns the column without any name, items or
            // settings.
            if (emMode == emCategoryMode.Average) {
                arrCounterFile = m_arrCounterFile.ToArray();
                dgvSetting = dgvCategory;
                iColumnIndexAdd = dgAveColCounter.Index;
                iWidth = dgAveColCounter.Width;
            }

            // エラーチェック
            if (dgvSetting == null) {
                return retColumn;
            }

            // リスト追加
            if (arrCounterFile != null) {
                if (arrCounterFile.Length > 0) {
                    for (int i = 0; i < arrCounterFile.Length; i++) {
                        // Items are the 1-based positions of the counter files, not their names:
                        // three files give items built from 1, 2 and 3, each passed through
                        // getDisitNumPadding with width 2.
                        retColumn.Items.Add(clsCommonUtil.getDisitNumPadding((i+1).ToString(), "0", 2));
                    }
                }
            }

            // プロパティ設定
            retColumn.Name = dgvSetting.Columns[iColumnIndexAdd].Name;
            // The width is the grid column's own.
            retColumn.Width = iWidth;
            retColumn.HeaderText = dgvSetting.Columns[iColumnIndexAdd].HeaderText;
            retColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            // The drop-down button is drawn only in the current cell, so the other cells of the
            // column look like plain text.
            retColumn.DisplayStyleForCurrentCellOnly = true;
            // When the grid is bound, the chosen item is read from and written to the row object's
            // CounterFile property.
            retColumn.DataPropertyName = "CounterFile";
            retColumn.ReadOnly = false;

            return retColumn;
        }

        /// <summary>
        /// カウンタファイル未入力のファイルリスト削除ALL カテゴリーについて
        /// </summary>
        private void SetClearNoCounterFileListCategoryAll(emCategoryMode emMode)
        {
            clsCategoryDataAll cCategControl = null;

            // Average and Subtract_2 both use m_cCategoryData as the category object.
            if (emMode == emCategoryMode.Average) {
                cCategControl = m_cCategoryData;
            } else if (emMode == emCategoryMode.Subtract_2) {
                cCategControl = m_cCategoryData;
            }

            // The category of grid row 0 is used; the summaries treat it as the ALL category.
            emFileCategory emCate = GetFileCategoryToDgvRow(0);

            // カテゴリーに対応した、cmbDataのアドレスを取得
            clsCategoryDataInfo cAll = cCategControl.GetCategoryDataInfo(emCate);
            // The list is reset only when it has entries; an already empty list is left as it is.
            if (cAll.NoFiles.Length > 0) {
                cAll.SetNoFileList(null);
            }
        }

        /// <summary>
        /// カテゴリーに属さないファイルリストを取得 カテゴリーALL
        /// </summary>
        private string[] GetNoCounterFileListCategoryAll()
        {
            List<string> lstRetFile = new List<string>();

            // カテゴリーに対応した、cmbDataのアドレスを取得
            emFileCategory emCate = GetFileCategoryToDgvRow(0);
            // This reads m_cCategoryData whatever the mode.
            clsCategoryDataInfo cControl = m_cCategoryData.GetCategoryDataInfo(emCate);
            if (cControl.NoFiles.Length > 0) {
                // 格納
                lstRetFile.AddRange(cControl.NoFiles);
            }

            return lstRetFile.ToArray();
        }

        /// <summary>
        /// カウンタファイル未入力のファイルを取得
        /// </summary>
        private string[] GetNoCounterFile()
        {
            List<string> lstRetFile = new List<string>();

            // Dark、sample  エントリーされていないファイル取得.
            string[] arrNoEntryAll = m_cCategoryData.GetNoEntryFileAll();
            // Sample個別 エントリーされていないファイル取得.
            List<string> lstNoSmpFile = new List<string>();
            // Each sample category adds its own unassigned files; sample categories with none add
            // nothing.
            for (int i = 0; i < m_arrCategorySample.Count; i++) {
                if (m_arrCategorySample[i].NoFiles.Length > 0) {
                    lstNoSmpFile.AddRange(m_arrCategorySample[i].NoFiles);
                }
            }

            if (arrNoEntryAll.Length > 0 || lstNoSmpFile.Count > 0) {
                if (arrNoEntryAll.Length > 0) {
                    lstRetFile.AddRange(arrNoEntryAll);
                }
                if (lstNoSmpFile.Count > 0) {
                    lstRetFile.AddRange(lstNoSmpFile.ToArray());
                }
            }

            // Files that appear in both the shared and the per-sample lists are kept once: shared
            // [a, b] and samples [b, c] give [a, b, c].
            return SumNoSample(lstRetFile.ToArray());
        }

        /// <summary>
        /// 重複するファイルを削除
        /// </summary>
        private string[] SumNoSample(string[] arrList)
        {
            List<string> lstSum = new List<string>();

            for (int i = 0; i < arrList.Length; i++) {
                // A value is added only if it is not yet in the result, so each name keeps the
                // position of its first occurrence.
                if (Array.IndexOf(lstSum.ToArray(), arrList[i]) < 0) {
                    lstSum.Add(arrList[i]);
                }
            }

            return lstSum.ToArray();
        }

        #endregion

    }
}
