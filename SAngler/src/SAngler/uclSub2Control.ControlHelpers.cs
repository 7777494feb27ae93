/*
 * Event handlers and helpers for a Windows Forms user control that shows sample data. They
 * restrict edit keys in a grid, redraw the concentration and phase labels when a value changes,
 * mark the conversion factor as manual after an edit, and pass facility and column choices on to
 * the main form. The field m_dBeforeEnter links these handlers: the Enter handlers (CellEnter and
 * ntbCheckValue_Enter) store the starting value, and the change and Leave handlers compare against
 * it, so the Enter handler has to run first. A value of NaN means there is nothing to compare.
 * Most UI setters check FORM_MAIN.InvokeRequired and run through FORM_MAIN.Invoke, so they can be
 * called from a non-UI thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclSub2Control : UserControl
    {
        #region event
        /// <summary>
        /// Puts the numeric key filter only on the text editing control of columns 3 and 4, and
        /// records the grid being edited in FORM_MAIN.DG_EDIT.
        /// </summary>
        private void dgvFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgvTemp = (DataGridView)sender;

                FORM_MAIN.DG_EDIT = dgvTemp;

                DataGridViewTextBoxEditingControl dgvTextBox = (DataGridViewTextBoxEditingControl)e.Control;
                // The grid can reuse one editing control for many cells, so the handler is removed
                // before it may be added again. Without this, handlers would pile up on the
                // control, and cells outside columns 3 and 4 would keep the filter. Removing a
                // handler that was never attached does nothing.
                dgvTextBox.KeyDown -= new KeyEventHandler(dgTextBox_KeyDown);
                if (dgvTemp.CurrentCell.OwningColumn.Index == 3 || dgvTemp.CurrentCell.OwningColumn.Index == 4)
                {
                    dgvTextBox.KeyDown += new KeyEventHandler(dgTextBox_KeyDown);
                }
            }
        }

        /// <summary>
        /// データグリッドビューのテキストボトックロールにキーダウンされた時
        /// 数値のみに制限させます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // When true, the key is blocked (see the end of the method).
            bool bNumFlg = false;

            // Control is tested first, so Ctrl+Shift combinations also land here. Only Ctrl+C and
            // Ctrl+V pass; every other Ctrl combination is blocked.
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                if (e.KeyCode != Keys.C && e.KeyCode != Keys.V) bNumFlg = true;
            }
            else if ((e.Modifiers & Keys.Shift) == Keys.Shift)
            {
                // With Shift alone, only the selection keys Home, End, Left and Right pass.
                // Shift+digit is blocked, so the symbols on the digit row can't be typed.
                if (e.KeyCode != Keys.Home && e.KeyCode != Keys.End &&
                    e.KeyCode != Keys.Left && e.KeyCode != Keys.Right) bNumFlg = true;
            }
            else
            {
                // D0–D9 and NumPad0–NumPad9 are contiguous ranges in the Keys enum, so a key
                // outside both ranges is not a digit. Such a key is blocked unless it is in the
                // list below. Decimal and Subtract are the numpad keys, so the main-row period
                // (OemPeriod) and minus (OemMinus) fall outside the list and are blocked.
                if (((int)e.KeyCode < (int)Keys.D0 || (int)Keys.D9 < (int)e.KeyCode) &&
                    ((int)e.KeyCode < (int)Keys.NumPad0 || (int)Keys.NumPad9 < (int)e.KeyCode))
                {
                    if (e.KeyCode != Keys.Back &&
                        e.KeyCode != Keys.Decimal &&
                        e.KeyCode != Keys.Subtract &&
                        e.KeyCode != Keys.Delete &&
                        e.KeyCode != Keys.Left &&
                        e.KeyCode != Keys.Right &&
                        e.KeyCode != Keys.Home &&
                        e.KeyCode != Keys.End)
                        bNumFlg = true;
                }
            }

            // Handled and SuppressKeyPress set to true block the key.
            e.Handled = bNumFlg;
            // SuppressKeyPress also stops the KeyPress event, so the character never reaches the
            // text box.
            e.SuppressKeyPress = bNumFlg;
        }
        /// <summary>
        /// Records the concentration in column 3 on entering the cell, so that CellValueChanged can
        /// skip the redraw when the value did not change. A text that can't be parsed is stored as
        /// -1.
        /// </summary>
        private void dgvSampleFile_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            

            // Works only when the grid has exactly one row. With zero or several rows nothing is
            // recorded, and m_dBeforeEnter keeps its earlier value.
            if (dgvSampleFile.Rows.Count != 1)
            {
                return;
            }

            // 濃度
            if (e.ColumnIndex == 3)
            {
                // Convert.ToString turns a null cell value into an empty string, which fails to
                // parse and so gives -1.
                if (!double.TryParse(Convert.ToString(dgvSampleFile.Rows[0].Cells[3].Value), out m_dBeforeEnter))
                    m_dBeforeEnter = -1;
            }
        }

        /// <summary>
        /// For the single-row grid, redraws lblConc and lblPhi after the column 3 value changes,
        /// and only when it differs from the value recorded in CellEnter.
        /// </summary>
        private void dgvSampleFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvSampleFile.Rows.Count != 1)
            {
                return;
            }

            if (e.ColumnIndex == 3)
            {
                double dConc = 0;

                // Example: 1.5 was recorded on enter and the user types 2. Since 2 != 1.5, lblConc
                // shows "2.000" and lblPhi is recomputed. Typing 1.5 again updates nothing.
                if (double.TryParse(dgvSampleFile.Rows[0].Cells[3].Value.ToString(), out dConc) &&
                    m_dBeforeEnter != dConc)
                {
                    // 濃度表示
                    lbl_SetTextDouble(lblConc, dConc, "0.000");

                    // 位相差
                    double dPsv = (double)ntbPsv.Value;
                    // The phase uses the current PSV value. ntbPsv_Leave recomputes it the same
                    // way when the PSV changes.
                    lbl_SetTextDouble(lblPhi, GetPhi(dConc, dPsv), "0.00000");
                }
            }
        }
        #endregion

        #region method
        /// <summary>
        /// リストを設定
        /// </summary>
        /// <param name="cCat"></param>
        private void dgvImageEiger_SetItem(clsCategoryDataInfo cCat)
        {
            // Clearing and refilling are wrapped between BeginUpdate and EndUpdate. A category
            // with FileCount 0 leaves the grid empty.
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(dgvImageEiger);

            clsImgAggrPrj.clsGuiUtil.dgv_Clear(dgvImageEiger);

            if (cCat.FileCount > 0) dgvImageEiger_SetAll(cCat.Files);

            clsImgAggrPrj.clsGuiUtil.EndUpdate(dgvImageEiger);

        }
        /// <summary>
        /// すべて設定
        /// </summary>
        private void dgvImageEiger_SetAll(string[] arrItems)
        {
            // FORM_MAIN turns the path strings into clsEigerEntryFile entries, and FORM_MAIN then
            // fills the grid from them.
            clsImgAggrPrj.clsEigerEntryFile[] arrSpFile =
                FORM_MAIN.ConvEigerEntryFileToString(arrItems);

            this.FORM_MAIN.dgvEigerFile_SetAll(dgvImageEiger, arrSpFile);
        }

        /// <summary>
        /// Highlights the box, then stores its starting value, but only for ntbPsv and
        /// ntbConversionFactor. Any other box sets NaN, so the Leave and ValueChanged handlers skip
        /// their comparison.
        /// </summary>
        private void ntbCheckValue_Enter(object sender, EventArgs e)
        {
            ControlEnter(sender, e);

            NumericUpDown nud = (NumericUpDown)sender;

            string sNm = nud.Name;

            // The match is made on the control's Name string, so renaming either control in the
            // designer stops the value from being recorded.
            if (sNm == "ntbPsv" ||
                sNm == "ntbConversionFactor")
            {
                m_dBeforeEnter = (double)nud.Value;
            }
            else
            {
                m_dBeforeEnter = double.NaN;
            }
        }

        /// <summary>
        ///  マウス　フォーカス⇒Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlEnter(object sender, EventArgs e)
        {
            // Sets the focus highlight color; ControlLeave puts back SystemColors.Window. The
            // thread check is made on FORM_MAIN, so the call runs on the main form's UI thread.
            Control ctr = (Control)sender;

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    ctr.BackColor = Color.LemonChiffon;
                }));
                return;
            }

            ctr.BackColor = Color.LemonChiffon;
        }

        /// <summary>
        /// Leave
        /// TextBoxの背景色を戻す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLeave(object sender, EventArgs e)
        {
            // Counterpart of ControlEnter; NudLeave calls it after fixing the displayed text.
            Control ctr = (Control)sender;

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    ctr.BackColor = SystemColors.Window;
                }));
                return;
            }

            ctr.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// マウス　フォーカス⇒Leave
        /// Textブランクなら
        /// Valueを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NudLeave(object sender, EventArgs e)
        {
            // The runtime type name is compared exactly, so a class derived from NumericUpDown has
            // a different name and only its highlight gets reset.
            if (!sender.GetType().Name.Equals("NumericUpDown")) return;

            NumericUpDown nud = (NumericUpDown)sender;

            // When the user erases the text, Value keeps its last number. Writing that number back
            // makes the display match, e.g. Value 0.5 with empty text shows "0.5" again.
            if (nud.Text.Trim().Length == 0)
            {
                string sTemp = string.Format("{0}", nud.Value);

                if (FORM_MAIN.InvokeRequired == true)
                {
                    this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                    {
                        nud.Text = sTemp;
                    }));
                }
                else
                {
                    nud.Text = sTemp;
                }

                nud.Text = nud.Value.ToString();
            }

            ControlLeave(sender, e);
        }

        /// <summary>
        /// Dataclear
        /// </summary>
        /// <param name="dgv"></param>
        private void DgvClear(DataGridView dgv)
        {
            // A null grid or a grid with no rows is left as it is.
            if (dgv != null && dgv.Rows.Count > 0)
            {
                if (FORM_MAIN.InvokeRequired == true)
                {
                    this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                    {
                        dgv.Rows.Clear();
                    }));
                    return;
                }

                dgv.Rows.Clear();
            }
        }

        /// <summary>
        /// 選択解除
        /// </summary>
        /// <param name="dgv"></param>
        private void DgvClearSelection(DataGridView dgv)
        {
            // Clears both the selection and CurrentCell, so no cell stays highlighted. Invoke
            // waits for each delegate to finish, so the two steps run in this order.
            if (dgv != null)
            {
                if (FORM_MAIN.InvokeRequired == true)
                {
                    this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                    {
                        dgv.ClearSelection();
                    }));
                    this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                    {
                        dgv.CurrentCell = null;
                    }));
                    return;
                }

                dgv.ClearSelection();
                dgv.CurrentCell = null;
            }
        }

        /// <summary>
        /// DataGridViewのフォーカスを失ったとき
        /// 選択を解除する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvLeave(object sender, EventArgs e)
        {
            // Handles the grid's Leave event so the selection disappears once focus moves away.
            DataGridView dgvTemp = (DataGridView)sender;

            DgvClearSelection(dgvTemp);
        }

        /// <summary>
        /// cmbのindex変更
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="iIndex"></param>
        private void cmbSelectIndex(ComboBox cmb, int iIndex)
        {
            // If the index changes, setting SelectedIndex raises SelectedIndexChanged, so the
            // handlers in this file run as they would for a user choice.
            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    cmb.SelectedIndex = iIndex;
                }));
                return;
            }

            cmb.SelectedIndex = iIndex;
        }

        /// <summary>
        /// ListBoxにファイルをセット
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="arrFile"></param>
        /// <param name="bPath"></param>
        private void lstFile_SetItem(ListBox lst, string[] arrFile, bool bPath)
        {
            // A null array leaves the list untouched, and an empty array only clears it. When
            // bPath is false, only the file name from getFileName is shown.
            if (arrFile != null)
            {
                if (FORM_MAIN.InvokeRequired == true)
                {
                    this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                    {
                        lst.Items.Clear();
                    }));
                }
                else
                {
                    lst.Items.Clear();
                }

                string sFile = "";
                // Each Add is marshaled on its own when needed. Invoke is synchronous, so the
                // lambda reads sFile before the loop changes it.
                for (int i = 0; i < arrFile.Length; i++)
                {
                    sFile = arrFile[i];

                    if (!bPath)
                    {
                        sFile = clsImgAggrPrj.clsCommonUtil.getFileName(sFile);
                    }

                    if (FORM_MAIN.InvokeRequired == true)
                    {
                        this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                        {
                            lst.Items.Add(sFile);
                        }));
                    }
                    else
                    {
                        lst.Items.Add(sFile);
                    }
                }
            }
        }

        /// <summary>
        /// 件数を表示
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="iLeftEnd"></param>
        /// <param name="iFileNum"></param>
        /// <param name="bDef"></param>
        private void lblFileNum_SetText(Label lbl, int iLeftEnd, int iFileNum, bool bDef)
        {
            // Sets the count text, then right-aligns the label so its right edge sits at iLeftEnd.
            // The width is read after the text is set, so it matches the new text if the label
            // resizes. Example: iLeftEnd 300 and width 60 give Left 240.
            lblFileNum_SetText(lbl, iFileNum, bDef);

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    // 右詰め
                    lbl.Left = iLeftEnd - lbl.Width;
                }));
                return;
            }

            // 右詰め
            lbl.Left = iLeftEnd - lbl.Width;
        }

        /// <summary>
        /// 件数を表示
        /// コントロールの右隣に表示する
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="ctrlLeftEnd"></param>
        /// <param name="iFileNum"></param>
        /// <param name="bDef"></param>
        private void lblFileNum_SetText(Label lbl, Control ctrlLeftEnd, int iFileNum, bool bDef)
        {
            // 左端
            int iLeftEnd = ctrlLeftEnd.Left + ctrlLeftEnd.Width;
            // The right edge of ctrlLeftEnd is Left + Width; e.g. Left 100 and Width 120 give 220,
            // and the label's right edge is placed there.
            lblFileNum_SetText(lbl, iLeftEnd, iFileNum, bDef);
        }

        /// <summary>
        /// ラベルに数値を表示する
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="dValue"></param>
        /// <param name="sFormat"></param>
        /// <param name="bDef"></param>
        private void lbl_SetTextDouble(Label lbl, double dValue, string sFormat, Boolean bDef = false)
        {
            // When bDef is true, the label shows DEF_STR instead of the number. Otherwise the
            // value is formatted in the current culture, e.g. 1.23456 with "0.000" gives "1.235".
            string sText = DEF_STR;
            if (!bDef) sText = dValue.ToString(sFormat);

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    lbl.Text = sText;
                }));
                return;
            }

            lbl.Text = sText;
        }

        /// <summary>
        /// 分類用換算類テキストボックス横のモード表示ラベルを設定する
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="emMode"></param>
        private void lblConversionFactorFlg_setText(Label lbl, clsImgAggrPrj.emAbsBaseType emMode)
        {
            // MANUAL hides the label; any other mode shows the enum member name.
            bool bVisible = true;
            if (emMode.Equals(clsImgAggrPrj.emAbsBaseType.MANUAL)) bVisible = false;

            string sText = emMode.ToString();

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    lbl.Text = sText;
                }));
            }
            else
            {
                lbl.Text = sText;
            }

            // The visibility is set after the text, using the flag computed from the mode.
            lblConversionFactorFlg_setVisible(lbl, bVisible);
        }

        /// <summary>
        /// ラベルのvisibleを設定する
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="bVisible"></param>
        private void lblConversionFactorFlg_setVisible(Label lbl, bool bVisible)
        {
            // Marshaled setter for Visible, used by lblConversionFactorFlg_setText.
            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    lbl.Visible = bVisible;
                }));
                return;
            }

            lbl.Visible = bVisible;
        }

        /// <summary>
        /// Marshaled setter for the Text of any control passed as sender.
        /// </summary>
        private void ControlSetText(object sender, string str)
        {
            Control ctr = (Control)sender;
            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    ctr.Text = str;
                }));
                return;
            }

            ctr.Text = str;
        }

        /// <summary>
        /// Marshaled setter for the Left position of any control passed as sender.
        /// </summary>
        private void ControlSetLeft(object sender, int left)
        {
            Control ctr = (Control)sender;

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    ctr.Left = left;
                }));
                return;
            }

            ctr.Left = left;
        }

        /// <summary>
        /// 件数を表示
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="iFileNum"></param>
        /// <param name="bDef"></param>
        private void lblFileNum_SetText(Label lbl, int iFileNum, bool bDef)
        {
            // Base overload that the positioning overloads call: the text comes from
            // getFileNumStr, or is DEF_STR when bDef is true.
            string sText = DEF_STR;
            if (!bDef) sText = clsImgAggrPrj.clsCommonUtil.getFileNumStr(iFileNum);

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    lbl.Text = sText;
                }));
                return;
            }

            lbl.Text = sText;
        }
        #endregion
        /// <summary>
        /// Restores the text and resets the highlight, then recomputes the phase if the PSV differs
        /// from the value stored in ntbCheckValue_Enter. It reads row 0, column 3 whenever at least
        /// one row exists, and nothing is redrawn if that concentration can't be parsed.
        /// </summary>
        private void ntbPsv_Leave(object sender, EventArgs e)
        {
            NudLeave(sender, e);
            double dPsv = (double)ntbPsv.Value;

            if (!double.IsNaN(m_dBeforeEnter) &&
                m_dBeforeEnter != dPsv)
            {
                double dConc = 0;
                if (dgvSampleFile.Rows.Count > 0 &&
                    double.TryParse(dgvSampleFile.Rows[0].Cells[3].Value.ToString(), out dConc))
                {
                    lblSetTextDouble(lblPhi, GetPhi(dConc, dPsv), "0.00000");
                }
            }
        }
        /// <summary>
        /// ラベルに数値を表示する
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="dValue"></param>
        /// <param name="sFormat"></param>
        /// <param name="bDef"></param>
        private void lblSetTextDouble(Label lbl, double dValue, string sFormat, Boolean bDef = false)
        {
            // Behaves the same as lbl_SetTextDouble: shows DEF_STR when bDef is true, otherwise
            // the value formatted with sFormat, marshaled when needed.
            string sText = DEF_STR;
            if (!bDef) sText = dValue.ToString(sFormat);

            if (FORM_MAIN.InvokeRequired == true)
            {
                this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                {
                    lbl.Text = sText;
                }));
                return;
            }

            lbl.Text = sText;
        }

        /// <summary>
        /// 換算係数値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntbConversionFactor_Leave(object sender, EventArgs e)
        {
            // If the factor differs from the value stored on Enter, the mode becomes MANUAL, which
            // also hides the mode label.
            bool bChange = false;
            double dConversionFactor = 0;
            NudLeave(sender, e);

            dConversionFactor = (double)ntbConversionFactor.Value;

            if (!double.IsNaN(m_dBeforeEnter) &&
                m_dBeforeEnter != dConversionFactor)
            {
                bChange = true;
            }

            if (bChange)
            {
                lblConversionFactorFlg_setText(lblConversionFactorFlg,
                    clsImgAggrPrj.emAbsBaseType.MANUAL);
            }
            // Resetting to NaN means that later ValueChanged events no longer see a value to
            // compare against.
            m_dBeforeEnter = double.NaN;
        }

        /// <summary>
        /// 換算係数値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntbConversionFactor_ValueChanged(object sender, EventArgs e)
        {
            // Runs on every value change, so while focus is in the box and a start value is
            // stored, spinning or typing a new value switches the mode to MANUAL at once.
            bool bChange = false;
            double dConversionFactor = 0;

            dConversionFactor = (double)ntbConversionFactor.Value;

            if (!double.IsNaN(m_dBeforeEnter) &&
                m_dBeforeEnter != dConversionFactor)
            {
                bChange = true;
            }

            if (bChange)
            {
                lblConversionFactorFlg_setText(lblConversionFactorFlg,
                    clsImgAggrPrj.emAbsBaseType.MANUAL);
            }
        }

        /// <summary>
        /// 換算係数値の表示を行う
        /// </summary>
        /// <param name="dConversionFactor"></param>
        /// <param name="emMode"></param>
        public void ntbConversionFactor_setValue(double dConversionFactor,
            clsImgAggrPrj.emAbsBaseType emMode)
        {
            // Assigning a decimal outside the box's Minimum or Maximum throws
            // ArgumentOutOfRangeException. Setting Value can raise ValueChanged, which may set the
            // label to MANUAL. The label is written afterwards, so the emMode passed in is what it
            // finally shows.
            m_emConversionFactorType = emMode;
            ntbConversionFactor.Value = (decimal)dConversionFactor;
            lblConversionFactorFlg_setText(lblConversionFactorFlg, emMode);
        }

        /// <summary>
        /// 施設リストの選択が行われる時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing happens unless the main tab index is Subtract_2; only then is the facility
            // sent on to the other controls.
            if (FORM_MAIN.SelectTabIndex != (int)emTabMainIndex.Subtract_2) return;

            FORM_MAIN.SendFacilityToOtherControl(Convert.ToString(cmbFacility.SelectedItem),
                emTabMainIndex.Subtract_2);

            // Setting -1 raises SelectedIndexChanged with a null SelectedItem, which
            // cmbCol_SelectedIndexChanged ignores.
            cmbColI0.SelectedIndex = -1;
            cmbColI1.SelectedIndex = -1;

            // 施設の選択が行われた場合
            if (cmbFacility.SelectedIndex != -1)
            {
                // 列名の設定する
                string sFacility = cmbFacility.SelectedItem.ToString();
                CLS_SETUP.cmbCol_SetItem(cmbColI0, sFacility, true);
                CLS_SETUP.cmbCol_SetItem(cmbColI1, sFacility, true);

                // Choosing index 0 fires cmbCol_SelectedIndexChanged, which sends the column and
                // saves the data. It needs cmbCol_SetItem to have added at least one item.
                cmbColI0.SelectedIndex = 0;
                cmbColI1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 列名がチェンジされた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItem, as after setting the index to -1, is ignored.
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedItem == null) return;

            string sCol = cmb.SelectedItem.ToString();

            int iIndex = 0;
            // Index 1 goes only to cmbColI1; any other combo sends index 0.
            if (cmb.Name.Equals("cmbColI1")) iIndex = 1;

            FORM_MAIN.SendColToOtherControl(iIndex, sCol,
                emTabMainIndex.Subtract_2);

            // データ保存
            dgvCategory_Set(0, CategoryData.DarkData, false);
        }

        /// <summary>
        /// PSVと収差補正係数のどちらを使用するかの変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbPsvFactor_CheckedChange(object sender, EventArgs e)
        {
            // Maps each radio button to the control it enables. Any other name leaves ctrlTarget
            // null when passed to rdb_CheckedChanged.
            RadioButton rdoBut = (RadioButton)sender;
            Control ctrlTarget = null;

            switch (rdoBut.Name)
            {
                case "rdbUsePsv": ctrlTarget = pnlUsePsv; break;
                case "rdbUseFactor": ctrlTarget = ntbFactor; break;
            }

            clsImgAggrPrj.clsGuiUtil.rdb_CheckedChanged(rdoBut, ctrlTarget);
        }

        /// <summary>
        /// TextBOXにDROP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDir_DragDrop(object sender, DragEventArgs e)
        {
            // Takes the dropped entries as file paths and hands them to the overload below.
            TextBox txt = (TextBox)sender;
            string[] sEntry = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            txtDir_DragDrop(txt, sEntry);
        }

        /// <summary>
        /// TextBOXにDROP
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="sFileDir"></param>
        private void txtDir_DragDrop(TextBox txt, string[] sFileDir)
        {
            // Only a drop of exactly one entry that passes checkEntryPath changes the text.
            // Several entries or a failing path leave the box unchanged, and the message from
            // checkEntryPath is not shown.
            string sPath = "";

            // Directoryが選択されている場合のみ
            if (sFileDir.Length == 1)
            {
                string sMsg = "";
                if (clsImgAggrPrj.clsCommonUtil.checkEntryPath(sFileDir[0], ref sMsg))
                {
                    // ディレクトリ選択されたらそれを代入
                    sPath = clsImgAggrPrj.clsCommonUtil.chkPathEnd((sFileDir[0]).Trim());

                    // Ctrl FORM_MAIN
                    if (FORM_MAIN.InvokeRequired == true)
                    {
                        this.FORM_MAIN.Invoke(new MethodInvoker(() =>
                        {
                            txt.Text = sPath;
                        }));
                        return;
                    }
                    txt.Text = sPath;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's components container when disposing is true, then lets the base
        /// class release the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
