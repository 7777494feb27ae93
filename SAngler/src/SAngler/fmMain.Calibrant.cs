/*
 * Prepares the main form's analysis tabs and refinement tools: it switches plot modes per tab,
 * draws refinement rings and the mask-sampling frame, and fills the detector, facility and
 * calibrant combo boxes. SetCaliItemCount builds one checkbox and numeric row per calibrant d
 * value in the myD_* arrays. SetEnableCalibrantInfo later reads those rows, so it needs
 * SetCaliItemCount to have run first; it stores a ranked, rated list in ARR_REFINE_CALI_D.
 * SetRefCalibrationInfo resets the REFINE_CALIBRAION flags and the sector, then refills them from
 * the form. Image and mask state live in CLS_SETUP: the HDF and load helpers fill
 * CLS_IMG_OPE.ImageObjectList, which DrawRefineRing and JudgeEnableCoordinate read as element 0,
 * and the mask helpers copy and merge jagged int arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Data.SqlClient;

namespace SAngler
{
    /// <summary>
    /// メイン画面のフォームクラス
    /// </summary>
    public partial class fmMain : clsInvisibleForm
    {
        #region 指定した解析タブのUI制御：Set_TabXXXX
        /// <summary>
        /// 積算・和画像タブ
        /// </summary>
        private void Set_TabAveraging()
        {
            pnlAveBack.Visible = true;
            DgvClearSelection(dgvAveRangeList);

            // カテゴリ機能による入力情報のEnabled制御
            dgvCategory.Controls[0].Enabled = dgvCategory.Visible;

            // reload機能の追加
            if (IsHdfData)
            {
                // The reload click handler is called directly with null sender and arguments, so
                // HDF data gets its Eiger target list reloaded each time this tab is set up.
                btnPrcEigerTargetReload_Click(null, null);
            }

            // Categoryの読込結果に上書きする（Category読込が有る場合に可能）
            if (m_cCategoryData.CheckFacility())
            {
                // Looks up the category's facility name in the configured facility list; IndexOf
                // gives -1 when it is absent, and then the selection is left alone.
                var idx = Array.IndexOf(
                    CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.ToArray(),
                    m_cCategoryData.Facility);
                // The index must also fit the combo box's items, and the selection is only
                // assigned when it differs from the current one.
                if ((idx >= 0) &&
                    cmbFacility.Items.Count > idx &&
                    cmbFacility.SelectedIndex != idx)
                {
                    cmbFacility.SelectedIndex = idx;
                }
            }

            // Runs after the facility override above, so it sees the facility that was just
            // selected.
            dgvCategory_Set();

            // Counter_列の Itemのセット
            cmbAveCounterFile_SetItem();
        }

        /// <summary>
        /// Subtractページのinitを指定ページで処理する：SetTab_AveSub
        /// </summary>
        /// <param name="iTab">取得したいページ</param>
        private void SetTab_AveSub(int iTab)
        {
            uclPlt.Visible = true;
            uclPlt.Enabled = true;

            // Tab numbers 3 to 6 map to plot modes; any other number keeps None for both the mode
            // and the subtract type, which turns the plot mode off.
            var mode = emPlotMode.None;
            var type = emSubtractType.None;

            switch (iTab)
            {
                // Tab 3 is averaging and also runs the full averaging-tab setup; Subtract 1 loads
                // nothing here, while Subtract 2 and 3 load their own data.
                case 3:
                    mode = emPlotMode.Average;
                    Set_TabAveraging();
                    break;
                case 4:
                    uclSub1.Visible = true;
                    mode = emPlotMode.Subtract;
                    type = emSubtractType.Subtract_1;
                    break;
                case 5:
                    uclSub2.Visible = true;
                    mode = emPlotMode.Subtract;
                    type = emSubtractType.Subtract_2;
                    LoadSubtraction_2();
                    break;
                case 6:
                    uclSub3.Visible = true;
                    mode = emPlotMode.Subtract;
                    type = emSubtractType.Subtract_3;
                    LoadSubtraction_3();
                    break;
                default:
                    break;
            }

            // The mode is applied only after the tab-specific setup above, and the plot file grid
            // selection is cleared afterwards.
            uclPlt.SetPlotMode(mode, type);
            uclPlt.dgvPlotFile_ClearSelection();
        }

        /// <summary>
        /// WFormulaのinitをする。:SetTab_Abs
        /// </summary>
        private void SetTab_Abs()
        {
            // The control gets the category data together with a new array built from the counter
            // file list.
            uclCtrlW.Set_TabAbs(m_cCategoryData, m_arrCounterFile.ToArray());

            uclCtrlW.Visible = true;
            uclAbs.Visible = true;
            uclAbs.Enabled = true;
            // The shared plot control is set to no mode while the W formula tab is shown.
            uclPlt.SetPlotMode(emPlotMode.None, emSubtractType.None);

            // W formula タブ初期化
            LoadAbsW();
        }

         /// <summary>
        /// Gc Formulaのinit
        /// </summary>
        private void SetTab_AbsGc()
        {
            // Same setup as the W formula tab, applied to the Gc controls.
            uclCtrlGc.Set_TabAbs(m_cCategoryData, m_arrCounterFile.ToArray());

            uclCtrlGc.Visible = true;
            uclAbsGc.Visible = true;
            uclAbsGc.Enabled = true;
            uclPlt.SetPlotMode(emPlotMode.None, emSubtractType.None);

            // Gc formula タブ初期化
            LoadAbsGc();
        }
        #endregion

        #region リファインイメント関数
        /// <summary>
        /// リファインイメントで画像の表示をする：DrawRefineRing
        /// </summary>
        public void DrawRefineRing(bool bRefRing = false)
        {
            // Repaints the form first. When there is no image operation object or no image list,
            // the method returns before anything is drawn.
            this.Refresh();

            bool bRangeRing = false;
            if (CLS_SETUP.CLS_IMG_OPE is null)
            {
                return;
            }
            if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList is null)
            {
                return;
            }

            double x0 = decimal.ToDouble(ntbCenterX.Value);
            double y0 = decimal.ToDouble(ntbCenterY.Value);

            // Range rings are only computed when bRefRing is true; otherwise bRangeRing stays
            // false and the picture gets no range ring.
            if (bRefRing)
            {
                double waveLength = (double)ntbWaveLength.Value;
                        // Scaling by 10^7 turns millimetres into ångströms, e.g. 200 mm gives
                        // 2.0e9 Å.
                        double distance = (double)ntbDistance.Value * Math.Pow(10, 7);   // mm to Å
                // Pixel width and height are scaled by the same 10^7 factor as the distance and
                // rounded to five decimal places before they go to SetRangeInfo.
                double pixelWidth = m_stCalibrationDetector.dPxWidth * Math.Pow(10, 7);
                        pixelWidth = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(pixelWidth, 5);
                double pixelHeight = m_stCalibrationDetector.dPxHeight * Math.Pow(10, 7);
                        pixelHeight = clsImgAggrPrj.clsCommonUtil.getRoundNumeric(pixelHeight, 5);
                double slopeH = (double)ntbHorizontal.Value;
                double slopeV = (double)ntbVertical.Value;

                // The return value of SetRangeInfo decides whether the picture control draws range
                // rings.
                bRangeRing = SetRangeInfo(x0, y0, waveLength, distance,
                    pixelWidth, pixelHeight, slopeH, slopeV);
            }

            // The centre comes from the form's X/Y inputs in both branches; the survey-point
            // circles follow the checkbox.
            uclPict.SetCenter(x0, y0);
            uclPict.RangeRingFlg = bRangeRing;
            uclPict.SurveyCircleFlg = ckbRefSurveyPoint.Checked;

            // LockBtn is called with false before ShowRefineRing and with true after it,
            // bracketing the drawing.
            LockBtn(false, false, false);
            uclPict.ShowRefineRing(Color.Empty);
            LockBtn(true, false, false);
        }
        #endregion

        #region Mask Sampling関数
        /// <summary>
        /// マスク範囲をPictureBoxに描く処理
        /// </summary>
        /// <param name="enabled">活性(false=グレー)</param>
        private void DrawMskSampleRange(bool enabled)
        {
            // When enabled, the frame is black and the corner markers red; when disabled, both are
            // gray.
            Color c  = Color.Empty;
            Color c2 = Color.Empty;

            if (enabled)
            {
                c  = Color.Black;
                c2 = Color.Red;
            }
            else
            {
                c  = Color.Gray;
                c2 = Color.Gray;
            }

            // A new bitmap the size of the picture box is drawn on every call.
            var bmp = new Bitmap(pbxMsk.Width, pbxMsk.Height);
            using (Graphics g = Graphics.FromImage((Image)bmp))
            {
                var p = new Pen(c, 1.0F);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // The dashed frame is inset one pixel from each edge so the whole line stays
                // inside the bitmap; for a width of 100, x runs from 1 to 98.
                var rect = new Point[]
                {
                    new Point(1, 1),
                    new Point(pbxMsk.Width - 2, 1),
                    new Point(pbxMsk.Width - 2, pbxMsk.Height - 2),
                    new Point(1, pbxMsk.Height - 2)
                };
                g.DrawPolygon(p, rect);
                var b = new SolidBrush(c2);
                // 4x4 filled squares mark the top-left and bottom-right corners.
                g.FillRectangle(b, 0, 0, 4, 4);
                g.FillRectangle(b, pbxMsk.Width - 4, pbxMsk.Height - 4, 4, 4);
                p.Dispose();
                b.Dispose();
                p = null;
                b = null;
            }

            // 前に描いたImageを破棄しておく
            if (pbxMsk.Image != null)
            {
                // The previous image is disposed before it is replaced, so its bitmap resources
                // are released rather than left behind on each redraw.
                pbxMsk.Image.Dispose();
                pbxMsk.Image = null;
            }

            pbxMsk.Image = (Image)bmp;

            // Forces a garbage collection after every redraw.
            GC.Collect();
        }
        #endregion

        #region 検出器コンボボックス処理の関数
        /// <summary>
        /// FileTypeのIDからアイテム位置を取得する
        /// </summary>
        /// <param name="id">FileTypeのID</param>
        /// <returns>アイテム位置（該当なしは-1）</returns>
        private int GetCmbIdxFileType(string id)
        {
            // Linear search of the configured file types by Id; the first match wins, and a null
            // id or no match returns -1.
            int iRet = -1;

            if (id != null)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; i++)
                {
                    if (id.Equals(CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].Id))
                    {
                        iRet = i;
                        break;
                    }
                }
            }

            return iRet;
        }
        /// <summary>
        /// 検出器型式のIDからアイテム位置を取得する
        /// </summary>
        /// <param name="iFileIdx">FileTypeのアイテム位置</param>
        /// <param name="sDecId">検出器型式のID</param>
        /// <returns>アイテム位置（該当なしは-1）</returns>
        private int GetCmdIdxDecType(int iFileIdx, string sDecId)
        {
            // Same search within the detector types of one file type; the first match wins.
            int iRet = -1;

            if (sDecId != null)
            {
                // iFileIdx is used as an index without a check, so callers must pass a valid file
                // type position; -1 would throw.
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iFileIdx].DetectorType.Count; i++)
                {
                    if (CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iFileIdx].DetectorType[i].Id.Equals(sDecId))
                    {
                        iRet = i;
                        break;
                    }
                }
            }

            return iRet;
        }
        /// <summary>
        /// コンボボックス設定関数
        /// </summary>
        /// <param name="emSelect">選択タブ</param>
        private void InitDetectorName(emTabMainIndex emSelect)
        {
            ComboBox cmbName = null;
            ComboBox cmbModel = null;

            // Only the Detector tab has name and model combo boxes; any other tab leaves both
            // null, and nothing is changed.
            switch (emSelect)
            {
                case emTabMainIndex.Detector:
                    cmbName = cmbDetcName;
                    cmbModel = cmbDetcModel;
                    break;
                default:
                    break;
            }
            if (cmbName != null)
            {
                // Items are cleared and the text is reset to DEF_STR; cmbSelectIndex with -1
                // leaves nothing selected.
                cmbName.Items.Clear();
                cmbName.Text = DEF_STR;

                cmbName.Items.Clear();
                cmbName.Text = DEF_STR;
                cmbSelectIndex(cmbName, -1);

                // The model combo is emptied too, so it never keeps models belonging to a
                // different name.
                if (cmbModel != null)
                {
                    cmbModel.Items.Clear();
                    cmbModel.Text = DEF_STR;
                }
            }
        }
        /// <summary>
        /// DetectorModelのコンボボックス初期化
        /// </summary>
        /// <param name="FileType">Date File Type</param>
        private void InitDetectorModel(int FileType)
        {
            // The combo is always emptied; a FileType of -1 leaves it empty with only the default
            // text.
            cmbDetcModel.Items.Clear();
            cmbDetcModel.Text = DEF_STR;

            if (FileType != -1)
            {
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(cmbDetcModel);
                for (int i = 0; i < (CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType.Count); i++)
                {
                    clsImgAggrPrj.clsDetectorType stDetectorTypeInfo = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType[i];
                    // Each item is the name plus its size, e.g. a type with width 1475 and height
                    // 1679 shows as "Name (1475x1679)".
                    string sDetcInfo = " (" + stDetectorTypeInfo.Width.ToString() + "x" +
                        stDetectorTypeInfo.Height.ToString() + ")";

                    //customの時表示させない
                    if((CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(stDetectorTypeInfo.Id)).Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM))
                    {
                        // Types that resolve to the custom code are listed by name only, with no
                        // size.
                        sDetcInfo = "";
                    }

                    string sCmbString = stDetectorTypeInfo.Name + sDetcInfo;
                    cmbDetcModel.Items.Add(sCmbString);
                }
                clsImgAggrPrj.clsGuiUtil.EndUpdate(cmbDetcModel);
            }
        }
        /// <summary>
        /// DetectorImageFileTypeのコンボボックス設定
        /// </summary>  
        /// <param name="iName">検出器名のコンボボックスのアイテム位置</param>
        private void InitDetectorFileType(int iName)
        {
            // iName is used as the position in the configured file type list, and a negative value
            // leaves the combo empty.
            cmbDetcFileType.Items.Clear();
            cmbDetcFileType.Text = DEF_STR;

            if (iName >= 0)
            {
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(cmbDetcFileType);

                string sFileType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iName].ImgExtension;

                string[] arrItem = null;

                // The extension list is also kept in the field m_sDetcImgExtension, so other code
                // can read it.
                m_sDetcImgExtension = CLS_SETUP.CLS_CONF_PRC.getImgExtension(sFileType);
                
                // Configよりコピー
                arrItem = new string[m_sDetcImgExtension.Length];
                // The combo items are built from a copy of that array, not from the field itself.
                Array.Copy(m_sDetcImgExtension, arrItem, m_sDetcImgExtension.Length);

                for (int i = 0; i < arrItem.Length ; i++)
                {
                    // The dot is removed for display, e.g. ".tif" shows as "tif".
                    string stmp = arrItem[i].Replace(".", "");
                    cmbDetcFileType.Items.Add(stmp);
                }

                clsImgAggrPrj.clsGuiUtil.EndUpdate(cmbDetcFileType);
            }
        }
        /// <summary>
        /// DetectorのComboBoxの更新
        /// </summary>  
        /// <param name="cmbModel">検出器型式のコンボボックスのアイテムセット位置</param>
        /// <param name="FileType">読込むファイル形式</param>
        private void InitDetectorType(ComboBox cmbModel, string FileType)
        {
            // FileType must not be null, because its Length is read; an empty string leaves the
            // combo empty.
            cmbModel.Items.Clear();
            cmbModel.Text = DEF_STR;

            if (FileType.Length > 0)
            {
                // Every configured file type whose Id matches adds its models, so duplicate Ids
                // would append their models one after another.
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; i++)
                {
                    if (FileType.Equals(CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].Id))
                    {
                        clsImgAggrPrj.clsGuiUtil.BeginUpdate(cmbModel);

                        for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].DetectorType.Count; j++)
                        {
                            clsImgAggrPrj.clsDetectorType stDetectorTypeInfo = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].DetectorType[j];
                            string sDetcInfo = " (" + stDetectorTypeInfo.Width.ToString() + "x" +
                                stDetectorTypeInfo.Height.ToString() + ")";
                            //customの時表示させない
                            if ((CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(stDetectorTypeInfo.Id)).Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM))
                            {
                                sDetcInfo = "";
                            }

                            string sCmbString = stDetectorTypeInfo.Name + sDetcInfo;
                            cmbModel.Items.Add(sCmbString);
                        }
                        clsImgAggrPrj.clsGuiUtil.EndUpdate(cmbModel);
                    }
                }
            }

            // チェックしない
            cmbSelectIndex(cmbModel, -1);
        }
        /// <summary>
        /// Calibrantのアイテム数のセット
        /// </summary>
        public void SetCaliItemCount()
        {
            // The selected index is used directly as a position in the configured calibrant list,
            // so the combo items must be in the same order.
            int idx = cmbCalibrant.SelectedIndex;

            clsImgAggrPrj.clsGuiUtil.BeginUpdate(pnlD);

            // Old rows are removed; with no selection (-1) the panel stays empty and the myD_*
            // arrays keep their earlier contents.
            pnlD.Controls.Clear();

            if (idx >= 0)
            {
                var calibInfo = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[idx];
                int callen = calibInfo.D.Count;

                // Each array is replaced with one slot per d value of the calibrant.
                myD_Ckbs = new CheckBox[callen];
                myD_Values = new NumericUpDown[callen];
                myD_Widths = new NumericUpDown[callen];
                myD_lblWidths = new Label[callen];
                myD_Backs = new Panel[callen];

                vsbChb.Minimum = 0;
                // The scrollbar runs from 0 to callen-1 with a large step of 5 and is shown only
                // for more than five rows, e.g. 8 d values give a maximum of 7 and a visible bar.
                vsbChb.Maximum = callen - 1;
                vsbChb.LargeChange = 5;
                vsbChb.SmallChange = 1;
                vsbChb.Value = 0;

                vsbChb.Visible = false;
                if (callen > 5)
                {
                    vsbChb.Visible = true;
                    vsbChb.Enabled = true;
                }

                for (int i = 0; i < callen; i++)
                {
                    string sValue = "";
                    sValue = (i + 1).ToString();
                    int n = i + 1;
                    // Rows are 200-pixel-wide panels stacked at y = BACKPANEL_HEIGHT * i; the
                    // control names and labels are 1-based, e.g. "ckbD1" with the text "d1=".
                    myD_Backs[i] = new Panel();
                    myD_Backs[i].Name = "pnlBack" + n.ToString();
                    myD_Backs[i].Width = 200;
                    myD_Backs[i].Height = BACKPANEL_HEIGHT;
                    myD_Backs[i].Location = new System.Drawing.Point(2, myD_Backs[i].Height * i);

                    myD_Ckbs[i] = new CheckBox();
                    myD_Ckbs[i].Name = "ckbD" + n.ToString();
                    myD_Ckbs[i].Text = "d" + sValue + "=";
                    // Every row starts checked, so all d values are used by SetEnableCalibrantInfo
                    // until the user unchecks some.
                    myD_Ckbs[i].Checked = true;
                    myD_Ckbs[i].AutoSize = true;
                    myD_Ckbs[i].Location = new System.Drawing.Point(4, 4);

                    myD_Values[i] = new NumericUpDown();
                    myD_Values[i].Name = "ntbD_Value" + n.ToString();
                    // decimal(-1, -1, -1, false, 0) sets all 96 bits, which is decimal.MaxValue,
                    // so the only real bound is the minimum of zero.
                    myD_Values[i].Maximum = new decimal(-1, -1, -1, false, 0);
                    myD_Values[i].Minimum = decimal.Zero;
                    myD_Values[i].Width = 70;
                    myD_Values[i].TextAlign = HorizontalAlignment.Right;
                    myD_Values[i].DecimalPlaces = 5;
                    // decimal(1, 0, 0, false, 1) is 0.1, the step for the five-decimal d value.
                    myD_Values[i].Increment = new decimal(1, 0, 0, false, 1);
                    // Setting Value outside 0..Maximum throws ArgumentOutOfRangeException, so a
                    // negative configured d would fail here.
                    myD_Values[i].Value = (decimal)calibInfo.D[i].Value;
                    myD_Values[i].Location = new System.Drawing.Point(52, 4);
                    myD_Values[i].Enter += this.ControlEnter;
                    myD_Values[i].Leave += this.NudLeave;

                    myD_lblWidths[i] = new Label();
                    myD_lblWidths[i].Name = "lblWidth" + n.ToString();
                    myD_lblWidths[i].Text = "+/-";
                    myD_lblWidths[i].AutoSize = true;
                    myD_lblWidths[i].Location = new System.Drawing.Point(125, 7);

                    myD_Widths[i] = new NumericUpDown();
                    myD_Widths[i].Name = "ntbD_Width" + n.ToString();
                    myD_Widths[i].Maximum = new decimal(-1, -1, -1, false, 0);
                    myD_Widths[i].Minimum = decimal.Zero;
                    myD_Widths[i].Width = 45;
                    // The width starts at 15 in steps of 1; SetEnableCalibrantInfo reads it as an
                    // int.
                    myD_Widths[i].Value = 15;
                    myD_Widths[i].Increment = 1;
                    myD_Widths[i].TextAlign = HorizontalAlignment.Right;
                    myD_Widths[i].Location = new System.Drawing.Point(150, 4);
                    myD_Widths[i].Enter += this.ControlEnter;
                    myD_Widths[i].Leave += this.NudLeave;

                    myD_Backs[i].Controls.Add(myD_Ckbs[i]);
                    myD_Backs[i].Controls.Add(myD_lblWidths[i]);

                    myD_Backs[i].Controls.Add(myD_Values[i]);
                    myD_Backs[i].Controls.Add(myD_Widths[i]);
                }
                // All row panels are added in one call while the panel's updates are suspended.
                this.pnlD.Controls.AddRange(myD_Backs);
                
            }

            clsImgAggrPrj.clsGuiUtil.EndUpdate(pnlD);
            pnlD.Refresh();
        }
        /// <summary>
        /// Calibrantの値を入力する
        /// </summary>
        private void SetEnableCalibrantInfo()
        {
            // Reads the myD_* arrays built by SetCaliItemCount; if they were never built,
            // myD_Backs is null and Count() throws.
            List<stRefineCalibrantInfo> arrRCInfo = new List<stRefineCalibrantInfo>();
            arrRCInfo.Clear();

            for (int i = 0; i < myD_Backs.Count(); i++)
            {
                if (myD_Ckbs[i].Checked)
                {
                    stRefineCalibrantInfo stRet = new stRefineCalibrantInfo(
                        true, 0, decimal.ToDouble(myD_Values[i].Value), (int)myD_Widths[i].Value, 1);
                    arrRCInfo.Add(stRet);

                }
            }

            // When ckbAdd is checked, one extra d value with its own width is appended from the
            // separate inputs.
            if (ckbAdd.Checked)
            {
                // d=で指定したアドレスを追加する
                stRefineCalibrantInfo stRet = new stRefineCalibrantInfo(true, 0, 
                    decimal.ToDouble(ntbD_Add.Value), (int)ntbD_AddW.Value, 1);
                arrRCInfo.Add(stRet);
            }

            // With nothing selected, ARR_REFINE_CALI_D is not touched here; SetRefCalibrationInfo
            // clears it beforehand, so it ends up empty there.
            if (arrRCInfo.Count > 0)
            {
                // 降順でソートかけて、比率を与える
                arrRCInfo = new List<stRefineCalibrantInfo>(SetSortD(arrRCInfo.ToArray()));

                // After the descending sort, n becomes the 1-based rank, so the largest d gets
                // n=1. Removing and reinserting at the same index writes the changed item back
                // into the list.
                for (int i = 0; i < arrRCInfo.Count; i++)
                {
                    stRefineCalibrantInfo stRet = arrRCInfo[i];
                    stRet.n = i + 1;
                    arrRCInfo.RemoveAt(i);
                    arrRCInfo.Insert(i, stRet);
                }
                // Rate step is 1/(count-1) when there are more than two items, else 1. The rate is
                // 1 + step*i, and the last (smallest d) is fixed at 2.0. Four items give 1.0,
                // 1.333, 1.667, 2.0; two give 1.0, 2.0; a single item gets 2.0.
                double sa = 1.0;
                if (arrRCInfo.Count > 2)
                {
                    // 比率の差を計算（ｎ＝３の時は差は１）
                    sa = 1.0 / (double)(arrRCInfo.Count - 1);
                }
                // 比率を格納
                for (int i = 0; i < arrRCInfo.Count; i++)
                {
                    stRefineCalibrantInfo stRet = arrRCInfo[i];
                    if (i == arrRCInfo.Count - 1)
                    {
                        // 一番小さな数の時は２に固定
                        stRet.dRate = 2.0;
                    }
                    else
                    {
                        stRet.dRate = 1.0 + (sa * i);
                    }
                    arrRCInfo.RemoveAt(i);
                    arrRCInfo.Insert(i, stRet);
                }
                // The result is stored as a new list in the shared field.
                ARR_REFINE_CALI_D = new List<stRefineCalibrantInfo>(arrRCInfo);
            }
        }
        /// <summary>
        /// 降順にソートし再格納する
        /// </summary>
        private stRefineCalibrantInfo[] SetSortD(stRefineCalibrantInfo[] arrCal)
        {
            // OrderByDescending is a stable sort, so equal d values keep their input order:
            // checked rows first, then the added value.
            List<stRefineCalibrantInfo> arrRCInfo = new List<stRefineCalibrantInfo>
                (new List<stRefineCalibrantInfo>(arrCal).OrderByDescending(x => x.d));

            return (arrRCInfo.ToArray());
        }

        /// <summary>
        /// リファインメント情報をセットする
        /// </summary>
        private void SetRefCalibrationInfo()
        {
            //configにリファインメント情報を格納
            REFINE_CALIBRAION.bCenter = false;
            // All flags are reset first, so an unchecked option always ends up false.
            REFINE_CALIBRAION.bDistance = false;
            REFINE_CALIBRAION.bTilts = false;
            REFINE_CALIBRAION.bWaveLength = false;

            // ARR_REFINE_CALI_D must already exist, because it is cleared rather than reassigned
            // here.
            ARR_REFINE_CALI_D.Clear();
            REFINE_CALI_SECTOR = 0;

            //centerのチェック
            REFINE_CALIBRAION.bCenter = ckbRefBC.Checked;
            //tiltsのチェック
            REFINE_CALIBRAION.bTilts = ckbRefTilts.Checked;
            //distanceとwavelengthのチェック
            if (ckbRefWL.Checked)
            {
                // Wavelength and distance are only set when ckbRefWL is checked, and then follow
                // whichever radio button is checked; otherwise both stay false.
                REFINE_CALIBRAION.bWaveLength = rdbWavelength.Checked;
                REFINE_CALIBRAION.bDistance = rdbDistance.Checked;
            }

            //セクターのコンボボックスアイテムをセット
            REFINE_CALI_SECTOR = (int)ntbSector.Value;
            //各formulaのRangeの値をセット
            SetEnableCalibrantInfo();

            // The six parameter inputs have their text color set back to black before
            // SetBefCaliParam runs last.
            ntbCenterX.ForeColor = Color.Black;
            ntbCenterY.ForeColor = Color.Black;
            ntbDistance.ForeColor = Color.Black;
            ntbWaveLength.ForeColor = Color.Black;
            ntbHorizontal.ForeColor = Color.Black;
            ntbVertical.ForeColor = Color.Black;

            SetBefCaliParam();
        }
        #endregion

        #region RTP用の関数
        /// <summary>
        /// リファインイメントか、RTP実測値算出向けに、
        /// 配置されたDとDの中から理論的にマイクロダイヤモンドの板の影響を
        /// 受けず、画像内に配置されるpointを選別して、
        /// arrTeoryにenableとdAngleの判断をして格納。同様にそれを座標に
        /// 変換してarrSurveyに格納する
        /// </summary>
        /// <param name="retArrTeory"></param>
        /// <param name="retArrSurvey"></param>
        private void JudgeEnableCoordinate
            (ref List<clsImgAggrPrj.clsCalibrationCycleInfo> retArrTeory,
            ref List<clsImgAggrPrj.clsCalibrationCycleInfo> retArrSurvey)
        {
            //arrTeoryのEnableがTrueのものを判定してマイナスがある場合は
            //falseにしてかえす
            for (int i = 0; i < retArrSurvey.Count; i++)
            {
                // Both lists are indexed in parallel, so retArrTeory must have at least as many
                // items as retArrSurvey; items are changed in place.
                if (retArrTeory[i].bEnable == false)
                {
                    retArrSurvey[i].bEnable = false;
                }
                else
                {
                    // The image size comes from element 0 of the image list, which must be an
                    // object array holding a clsImgData there.
                    int iimgWidth = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Width;
                    int iimgHeight = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Height;

                    // Valid positions lie in [0,width) by [0,height); with width 1000, X=1000 is
                    // outside, and the point is disabled in both lists.
                    if (retArrSurvey[i].pfPos.X < 0 ||
                        retArrSurvey[i].pfPos.X >= iimgWidth ||
                        retArrSurvey[i].pfPos.Y < 0 ||
                        retArrSurvey[i].pfPos.Y >= iimgHeight)
                    {
                        retArrSurvey[i].bEnable = false;
                        retArrTeory[i].bEnable = false;
                    }
                }
            }

            //追加元後半分が有効になっているかを確認して判断する
            for (int i = 0; i < retArrSurvey.Count; i++)
            {
                //ここで前後を探りenableがtrueだったら反対側も確認し、
                //反対側がenableでなければfalseにする
                if (retArrSurvey[i].bEnable)
                {
                    // The opposite angle wraps at 360, e.g. 90 gives 270 and 270 gives 450 % 360 =
                    // 90.
                    double dAngle2 = (retArrSurvey[i].dAngle + 180) % 360;
                    int j = 0;
                    for (j = 0; j < retArrSurvey.Count; j++)
                    {
                        // The angles are compared with exact double equality, so a partner is
                        // found only if its stored angle matches exactly.
                        if (retArrSurvey[j].dAngle == dAngle2 &&
                            retArrSurvey[j].bEnable)
                        {
                            //対側の角度の座標がすでにenableになっているので
                            //有効のままにする
                            break;
                        }
                    }
                    // The loop ran to the end without finding an enabled opposite point, so this
                    // point is disabled in both lists and only symmetric pairs stay enabled.
                    if (j >= retArrSurvey.Count)
                    {
                        retArrSurvey[i].bEnable = false;
                        retArrTeory[i].bEnable = false;
                    }
                }
            }
        }
        #endregion

        #region SetMaskSampleRange Module
        /// <summary>
        /// MSKの保存範囲を利用可能かどうか
        /// </summary>
        private void SetEnableMskModRange()
        {
            bool c = false;
            // The button is enabled only when at least one mask range is stored, and it is only
            // changed while visible.
            if (ARR_MASK_RANGE.Count > 0)
            {
                c = true;
            }

            if (btnMskModRange.Visible)
            {
                btnMskModRange.Enabled = c;
            }
        }
        /// <summary>
        /// Copies the range start to the left X/Y inputs and the last point to the right X/Y
        /// inputs; values outside an input's range make NumericUpDown throw.
        /// </summary>
        private void SetDataMskRange(stRangePoint stData)
        {
            ntbMskLeftX.Value = (decimal)stData.pStart.X;
            ntbMskLeftY.Value = (decimal)stData.pStart.Y;
            ntbMskRightX.Value = (decimal)stData.pLast.X;
            ntbMskRightY.Value = (decimal)stData.pLast.Y;
        }
        #endregion

        #region Mask画像のMaskファイル変換

        /// <summary>
        /// 同じ行列のMaskデータを、arrAdd配列の値非ゼロの画素を採用した
        /// 新しいMask配列を生成して返却する
        /// </summary>
        private int[][] AddMaskData(int[][] arrSource, int[][] arrAdd)
        {
            // Works on a copy, so neither input array is changed.
            int[][] retArr = CopyMaskData(arrSource);

            // Rows follow arrSource while columns follow arrAdd, so arrAdd needs at least as many
            // rows and each of its rows must be no longer than the source row.
            for (int i = 0; i < arrSource.Length; i++)
            {
                for (int j = 0; j < arrAdd[i].Length; j++)
                {
                    // Non-zero added values overwrite and zeros keep the source: source 0 with add
                    // 3 gives 3, source 1 with add 0 stays 1, and source 1 with add 2 gives 2.
                    if (arrAdd[i][j] != 0 && arrAdd[i][j] != retArr[i][j])
                    {
                        retArr[i][j] = arrAdd[i][j];
                    }
                }
            }

            return retArr;
        }
        /// <summary>
        /// 同じ行列の配列をコピーして返却する
        /// </summary>
        private int[][] CopyMaskData(int[][] arrSource)
        {
            // Deep copy row by row, which keeps ragged row lengths, so changing the copy never
            // touches the source.
            int[][] arrCopy = new int[arrSource.Length][];
            for (int i = 0; i < arrSource.Length; i++)
            {
                arrCopy[i] = new int[arrSource[i].Length];
                Array.Copy(arrSource[i], arrCopy[i],
                    arrSource[i].Length);
            }
            return arrCopy;
        }
        #endregion

        #region Hdf専用の積算和画像の関数

        /// <summary>
        /// Hdf専用で積算和画像を作成する。同時に、その他必要な情報を
        /// 関連したクラスを通じてインスタンス変数にセットする
        /// </summary>
        private bool SetHdfImageData(clsImgAggrPrj.clsEigerHdf cEiger)
        {
            bool bRet = false;

            // トータル画像の作成
            CLS_SETUP.SetNormlizeFactor(1);

            clsImageObject cImg = new clsImageObject(0, 0);
            // The list is cleared before summing, so a failed sum leaves it null and
            // DrawRefineRing then returns early.
            CLS_SETUP.CLS_IMG_OPE.ImageObjectList = null;
            if (cImg.SetSumImageData(cEiger))
            {
                // On success, the list holds just the summed image at element 0, which is where
                // the other methods read it from.
                CLS_SETUP.CLS_IMG_OPE.ImageObjectList = new clsImgAggrPrj.clsImgData[1];
                ((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0] = cImg.SumImageData;
                bRet = true;
            }

            return bRet;
        }
        #endregion

        #region 画像ロードメソッド
        /// <summary>
        /// 画像の情報をロードメソッド
        /// </summary>
        /// <param name="cSample">処理を行うsampleデータ情報</param>
        /// <param name="iDetcWidth">検出器の幅</param>
        /// <param name="iDetcHeight">検出器の高さ</param>
        /// <param name="mask">マスクファイル</param>
        /// <returns>true:正常処理</returns>
        private bool LoadImage(clsCategoryDataInfo cSample,
            int iDetcWidth, int iDetcHeight, string mask = "")
        {
            this.Refresh();
            // The single sample is wrapped in an array because LoadImgData takes the sample list
            // by ref.
            clsCategoryDataInfo [] arrSampleData = new List<clsCategoryDataInfo>() { cSample}.ToArray();
            stErrItem[] arrIgnoreErr = null;

            CLS_SETUP.SetNormlizeFactor(1);

            // Returns LoadImgData's result directly; the image operation object and the sample
            // array are passed by ref.
            return CLS_SETUP.LoadImgData(cSample.Files, false, m_cCategoryData, "Display",
                        null, -1, 1, 0, 0, 0, false, false, _iTotalLogicalProcessor, false,
                        ref CLS_SETUP.CLS_IMG_OPE, ref arrSampleData, ref arrIgnoreErr);
        }
        #endregion

        #region setCommonMask関連処理
        /// <summary>
        /// MaskDataを初期化、maskファイルをロードして
        /// Mask画像のwidthとheightを判定して設定する関数
        /// </summary>
        /// <param name="iWidth">検出器・imageのwidth</param>
        /// <param name="iHeight">検出器・imageのheight</param>
        /// <param name="sMaskFile">setting時のmaskファイル</param>
        private bool SetCommonMask(int iWidth, int iHeight,
            string sMaskFile)
        {
            bool bRet = false;

            // Allocates iHeight rows before initMaskData runs for the given size.
            CLS_SETUP.MaskData = new int[iHeight][];

            CLS_SETUP.initMaskData(iWidth, iHeight);

            // An empty file name counts as success with the initialised mask; otherwise the result
            // of LoadMaskData is returned.
            if (sMaskFile.Length > 0)
            {
                bRet = CLS_SETUP.LoadMaskData(sMaskFile, iWidth, iHeight);
            }else{
                bRet = true;
            }

            return bRet;
        }
        #endregion

        #region Combobox系の関数
        /// <summary>
        /// comboboxのアイテムを文字列配列で取得する
        /// </summary>
        /// <param name="cmb">対象のComboBox名</param>
        private string[] GetCmbItems(ComboBox cmb)
        {
            string[] arrItems = new string[cmb.Items.Count];

            for (int i = 0; i < cmb.Items.Count; i++)
            {
                // Each item is cast to string, so a non-string item throws InvalidCastException.
                arrItems[i] = (string)cmb.Items[i];
            }

            return arrItems;
        }
        /// <summary>
        /// Counter_列のアイテムセットをする
        /// </summary>
        /// <param name="cmbCol">対象のComboBox名</param>
        /// <param name="Name">施設情報名</param>
        private void InitCmbCntCol(ComboBox cmbCol, string Name)
        {
            cmbCol.BeginUpdate();
            cmbCol.Items.Clear();
            cmbCol.Text = DEF_STR;

            // Every facility whose name matches adds its counter files; an empty name leaves only
            // the default text.
            if (Name.Length > 0)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                {
                    if (Name.Equals(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].Name))
                    {
                        for (int j = 0; j < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile.Count; j++)
                        {
                            cmbCol.Items.Add(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility[i].CounterFile[j].Name);
                        }
                    }
                }
            }

            cmbCol.EndUpdate();
        }
        #endregion

        #region Calibrantのイニシャライズ系の関数
        /// <summary>
        /// setting conditionのcmbCalibrantをイニシャライズする
        /// </summary>
        private void InitCalibrant()
        {
            cmbCalibrant_Set();
        }

        #endregion

        #region リファインイメントの関数群

        /// <summary>
        /// リファインメント結果のログ格納処理
        /// </summary>
        private string[] SetRefResultLog(
            clsImgAggrPrj.stCalibrationParam stCal)
        {
            // Match is a fraction shown as a percentage rounded away from zero to one decimal,
            // e.g. 0.98765 gives 98.765, then 98.8, shown as "98.8 %".
            string[] ret = new List<string>()
            {
                    "RefineCalibration TotalResult.",
                    string.Format(" - Img: W={0} H={1}", stCal.ImgWidth, stCal.ImgHeight),
                    string.Format(" - BC: X={0} Y={1}", stCal.Center.X, stCal.Center.Y),
                    string.Format(" - Wavelength: {0}", stCal.WaveLength),
                    string.Format(" - Distance: {0}", stCal.Distance),
                    string.Format(" - Tilts: H={0} V={1}", stCal.Horizontal, stCal.Vertical),
                    string.Format(" - Match: {0:##0.0} %",
                        Math.Round(stCal.Match * 100.0, 1, MidpointRounding.AwayFromZero)),
            }.ToArray();

            return ret;
        }
        private string[] SetRefResultDLog(double d, int n,
            clsImgAggrPrj.stCalibrationParam stCal)
        {
            // Per-d result lines give the d value and its rank n, and have no match line.
            string[] ret = new List<string>()
            {
                    "RefineCalibration Result.",
                    string.Format(" - d={0} n={1}", d, n),
                    string.Format(" - Img: W={0} H={1}", stCal.ImgWidth, stCal.ImgHeight),
                    string.Format(" - BC: X={0} Y={1}", stCal.Center.X, stCal.Center.Y),
                    string.Format(" - Wavelength: {0}", stCal.WaveLength),
                    string.Format(" - Distance: {0}", stCal.Distance),
                    string.Format(" - Tilts: H={0} V={1}", stCal.Horizontal, stCal.Vertical),
            }.ToArray();

            return ret;
        }

        /// <summary>
        /// リファインメントの設定情報を格納
        /// </summary>
        private void SetRefCaliSettingLog(string img, string mask,
            int sector, ref List<string> retArrLog)
        {
            // The list is cleared first, so afterwards it holds exactly these nine lines.
            retArrLog.Clear();
            retArrLog.Add("RefineCalibration Setting.");
            retArrLog.Add(" - ImgFile: " + img);
            // An empty mask path is logged as "None.".
            if (mask.Length == 0)
            {
                mask = "None.";
            }
            retArrLog.Add(" - MaskFile: " + mask);
            // Centre, wavelength, distance, tilts and calibrant are read from the stored
            // configuration, not from the form inputs.
            retArrLog.Add(" - BC: X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X +
                " Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);
            retArrLog.Add(" - Wavelength: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength);
            retArrLog.Add(" - Distance: " + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance);
            retArrLog.Add(" - Tilts: H=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH +
                " V=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV);
            retArrLog.Add(" - Calibrant: " +
                CLS_SETUP.CLS_CONF_PRC.getCalibrantName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant));
            retArrLog.Add(" - Sector: " + sector);
        }
        #endregion
    }
}
