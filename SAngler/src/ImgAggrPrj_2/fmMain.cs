/*
 * Partial form code that sets up the tab controls of the main window and fills them from the
 * loaded configuration. The fInit* methods give controls their limits, columns and blank defaults.
 * form_load then copies detector settings from CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO into
 * m_stCalibrationDetector, and the fLoad* methods read that struct to fill the labels. Many
 * lookups turn a configured id or name into a combo index by walking a list that was added to the
 * combo in the same order, so the lists and combos must stay index-aligned. Each fLoad* step
 * catches its own errors, shows the message and logs it, so one failing step does not stop the
 * ones after it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using clsImgAggrPrj;

//同じfmMainの中に記載
namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        #region calibrationルーチン
        ///<summary>
        ///__ CALIBRATIONルーチン___
        ///タブの呼び出しと同時に初期化します.
        /// </summary>
        private void fInitCalibration()
        {
            //== 画面へ設定 ==
            lblCalDetcName.Text = DEF_STR;                                      //
            // Placeholder text for the detector model and file type until a detector is loaded
            // into the Calibration tab.
            lblCalDetcModel.Text = DEF_STR;                                     //
            lblCalDetcFileType.Text = DEF_STR;                                  //

            // Calibration data
            fInitCalibrant();

            // Centre coordinates are pixel positions and get no practical bound; both axes keep
            // five decimals.
            ntbCenterX.Maximum = decimal.MaxValue;
            ntbCenterX.Minimum = decimal.MinValue;
            ntbCenterX.DecimalPlaces = 5;
            ntbCenterY.Maximum = decimal.MaxValue;
            ntbCenterY.Minimum = decimal.MinValue;
            ntbCenterY.DecimalPlaces = 5;
            // Horizontal and vertical tilts are held to -89..89, the unit being degrees as shown
            // in the Averaging tab's tilt label.
            ntbHorizontal.Maximum = 89;
            ntbHorizontal.Minimum = -89;
            ntbHorizontal.DecimalPlaces = 5;
            ntbVertical.Maximum = 89;
            ntbVertical.Minimum = -89;
            ntbVertical.DecimalPlaces = 5;

            // Distance offsets start at zero and cannot go negative.
            ntbD_Add.Maximum = decimal.MaxValue;
            ntbD_Add.Minimum = 0;
            ntbD_Add.Value = 0;
            ntbD_AddN.Maximum = decimal.MaxValue;
            ntbD_AddN.Minimum = 0;
            ntbD_AddN.Value = 0;
            ntbD_AddW.Maximum = decimal.MaxValue;
            ntbD_AddW.Minimum = 0;
            ntbD_AddW.Value = 0;

            // Distance and wavelength take only non-negative values with five decimals;
            // fLoadCalibration later assigns the configured values into these limits.
            ntbDistance.Maximum = decimal.MaxValue;
            ntbDistance.Minimum = 0;
            ntbDistance.DecimalPlaces = 5;
            ntbWaveLength.Maximum = decimal.MaxValue;
            ntbWaveLength.Minimum = 0;
            ntbWaveLength.DecimalPlaces = 5;
            // Sector count defaults to 60; fLoadCalibration sets it back to 60 after loading, so
            // the configuration does not change it.
            ntbSector.Maximum = int.MaxValue;
            ntbSector.Minimum = 0;
            ntbSector.Value = 60;

            // Cleared so that no calibration file from an earlier session is shown.
            txtCalLoadFile.Text = "";

            //------------------
            //refineControl
            //------------------
            grpRefTilts.Enabled = fmMain.DEBUG;
            // The refine display and redraw controls start disabled and are only switched on by
            // later calibration steps.
            ckbRefDisplay.Enabled = false;       //
            btnRefRedraw.Enabled = false;        //

            //詳細解析画面表示
            ckbPltDisplay.Enabled = false;
            // The plot-display checkbox is hidden and off by default; it appears only when gnuplot
            // linkage is enabled.
            ckbPltDisplay.Checked = false;  //false=非表示
            ckbPltDisplay.Visible = false;
            // The external-program panel is shown whether or not linkage is enabled.
            pnlOuterExe.Visible = true;
            if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
            {
                // Linkage GNUplot
                ckbPltDisplay.Enabled = true;
                // Even with gnuplot linked, the checkbox starts unchecked, so nothing is plotted
                // until the user asks for it.
                ckbPltDisplay.Checked = false;  //false=非表示
                ckbPltDisplay.Visible = true;
                // Writes the external-program label only when linkage is on.
                lblOuterExe_SetText();

            }
            // The tilt refine controls are visible only in DEBUG builds and start disabled even
            // then, overriding the Enabled value given above.
            ckbRefTitls.Visible = fmMain.DEBUG;
            ckbRefTitls.Enabled = false;
            grpRefTilts.Visible = fmMain.DEBUG;
            grpRefTilts.Enabled = false;

        }

        #endregion

        #region aveルーチン
        /// <summary>
        /// Resets the Averaging tab: detector and geometry labels, the range list and its columns,
        /// input, mask, output and standard controls, and the output-type combo.
        /// </summary>
        private void fInitAveraging()
        {
            // Fills the facility data before the facility and counter-column combos are cleared
            // below.
            fInitFacility();
            // INPUT FILE

            lblS_Center.Text = DEF_STR;                                         //
            // These labels are later filled by fLoadInput from the configured geometry.
            lblAveDetcModel.Text = DEF_STR;                                     //
            lblS_Distance.Text = DEF_STR;                                       //
            lblAveDetcName.Text = DEF_STR;                                      //
            lblS_Tilts.Text = DEF_STR;                                          //
            lblS_WaveLength.Text = DEF_STR;                                     //
            lstvI_RangeList.Items.Clear();                                      //
            // Details view with HideSelection false keeps the selected range row highlighted while
            // focus is elsewhere.
            lstvI_RangeList.View = System.Windows.Forms.View.Details;           //
            lstvI_RangeList.HideSelection = false;                              //
            // Columns are No, Indiv., Ave. and Ave. Name, in the order fGetRangeListItem adds its
            // subitems.
            lstvI_RangeList.Columns.Add("No", 30, HorizontalAlignment.Center);  //
            lstvI_RangeList.Columns.Add("Indiv.", 40, HorizontalAlignment.Center);
            lstvI_RangeList.Columns.Add("Ave.", 40, HorizontalAlignment.Center);
            lstvI_RangeList.Columns.Add("Ave. Name", 108, HorizontalAlignment.Left);
            lstI_RangeItem.Items.Clear();                                       //
            txtAveInputPath.Text = "";                                          //
            // Mask use starts off, and its file panel stays disabled until the checkbox is set.
            ckbAveMask.Checked = false;                                         //
            pnlAveMaskFile.Enabled = false;                                     //
            txtAveMaskFile.Text = "";                                           //
            // Both process-unit checkboxes start clear; fLoadAveraging sets them from the
            // configured process flags.
            ckbPrcUnit_1.Checked = false;                                       //
            ckbPrcUnit_2.Checked = false;                                       //

            // OUTPUT FILE

            cmbAveOutCol.Text = DEF_STR;                                        //
            // SelectedIndex -1 leaves the combo with no item chosen until fLoadAveraging applies
            // the configured output type.
            cmbAveOutCol.SelectedIndex = -1;                                    //
            cmbFacility.Text = DEF_STR;                                         //
            cmbFacility.SelectedIndex = -1;                                     //
            cmbStdCol.Text = DEF_STR;                                           //
            cmbStdCol.SelectedIndex = -1;                                       //
            txtAveOutputPath.Text = "";                                         //

            // STANDARD

            txtAveStdFile.Text = "";                                            //
            // Shown until a file count is known.
            lblI_FileNum.Text = "--- file";                                     //
            // Average value takes whole numbers only (no decimals) and has no practical range
            // limit.
            ntbAveAbsAverage.Maximum = decimal.MaxValue;                        // 入力下限値無し : 無し                                       //
            ntbAveAbsAverage.Minimum = decimal.MinValue;                        // 入力下限値無し : 底は[2]
            ntbAveAbsAverage.DecimalPlaces = 0;                                 //
            ntbAveAbsAverage.Value = 0;                                         //
            // Standard values keep seven decimals; the file-based value and the entered value are
            // held in separate controls.
            ntbStandard.Maximum = decimal.MaxValue;                             // 入力下限値無し : 無し                                       //
            ntbStandard.Minimum = decimal.MinValue;                             // 入力下限値無し : 底は[2]
            ntbStandard.DecimalPlaces = 7;                                      //
            ntbStandard.Value = 0;                                              //
            ntbStdEnter.Maximum = decimal.MaxValue;                             // 入力下限値無し : 無し                                       //
            ntbStdEnter.Minimum = decimal.MinValue;                             // 入力下限値無し : 底は[2]
            ntbStdEnter.DecimalPlaces = 7;                                      //
            ntbStdEnter.Value = 0;                                              //
            // Both standard sources start unchecked with their panels disabled; fLoadAveraging
            // picks one from StandardFlg.
            rdbStdEnter.Checked = false;                                        //
            pnlStdEnter.Enabled = false;                                        //
            // The radio button and checkbox are given fixed positions at every initialisation.
            rdbStdFile.Top = 39;                                                //
            rdbStdFile.Left = 13;                                               //
            rdbStdFile.Checked = false;                                         //
            grpStdFile.Enabled = false;                                         //
            ckbStandard.Top = 67;                                               //
            ckbStandard.Left = 12;                                              //
            ckbStandard.Checked = false;                                        //
            // The whole standard group starts disabled.
            grpAveStandard.Enabled = false;                                     //

            //プロセス選択
            ckbPrcUnit_1.Checked = false;
            // Process checkboxes are cleared a second time here together with the combined-process
            // panel and its name.
            ckbPrcUnit_2.Checked = false;
            pnlAveProcAll.Enabled = false;
            txtAveProcAll.Text = "";

            // Output-type names are appended after the combo is cleared, so SelectedIndex in
            // fLoadAveraging indexes into CONFIG_OUTPUT_TYPE order.
            cmbAveOutCol.Items.AddRange(CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE);
        }

        #endregion

        #region subルーチン
        /// <summary>
        /// Resets the Subtraction tab: paths, the averaged-file list, the PSV value, the cell,
        /// background and sample grids, and the shared subtraction data.
        /// </summary>
        private void fInitSubtraction()
        {
            // fLoadSubtraction can later fill the averaged input from the configured output
            // folder.
            txtSubAveInput.Text = "";                                           //
            txtSubAveOutput.Text = "";                                          //
            txtSubSubOutput.Text = "";                                          //

            // Two columns: a narrow number column and a wide name column.
            lstvSubAveList.Columns.Add("No", 30, HorizontalAlignment.Left);     //
            lstvSubAveList.Columns.Add("Name", 324, HorizontalAlignment.Left);  //
            lstvSubAveList.Items.Clear();                                       //
            lstSubAveItem.Items.Clear();                                        //
            // Placeholder text until the file count is known.
            lblSubAveFileNum.Text = "--- file";                                 //

//== 画面へ設定 ==
            ntbSubPsv.Maximum = decimal.MaxValue;                   // 入力下限値無し : 無し           //
            ntbSubPsv.Minimum = decimal.MinValue;                   // 入力下限値無し : 底は[2]        //
            ntbSubPsv.DecimalPlaces = 3;                            //
            ntbSubPsv.Value = 0.734m;

            // The checkbox is placed 2 px above and 10 px to the right of grpSubPsv's top-left
            // corner.
            ckbSubPsv.Top = grpSubPsv.Top - 2;
            ckbSubPsv.Left = grpSubPsv.Left + 10;                   //位置確認

            //cell file
            dgSubCellFile_SetEnabled(false);

            // PSV use starts off with its group disabled.
            ckbSubPsv.Checked = false;                              //
            grpSubPsv.Enabled = false;                              //

            // Empties the background and sample file grids.
            clear_dg(dgSubBkFile);  //
            clear_dg(dgSmplFile);   //

            //データクリア
            fmMain.ARR_SUBTRACT_SMP.Clear();
            fmMain.SUBTRACTION_DATA.Clear();
        }
        #endregion subルーチン

        #region analysisルーチン
        /// <summary>
        /// Resets the Analysis tab list and shows the configured upper limit of plotted files.
        /// </summary>
        private void fInitAnalysis()
        {
            lstAnaList.Items.Clear();
            // The count label starts at zero.
            lblAnaListNum_SetText(0, true);

            // The notice text reads e.g. "(MAX 10 files)" when AnalysisMaxPlot is 10.
            lblAnaNotice.Text = "(MAX " + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + " files)";
        }
        #endregion analysisルーチン

        #region absルーチン
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void fInitAbs()
        {
            // Absを伸ばす(Averagingを小さくしたため分布図部分が煩いので)
            grpAbsBase.Width = 548;
            // The calibration group is given the same width as the base group so the two line up.
            grpAbsCalibration.Width = grpAbsBase.Width;

            // Clears every Abs input, label and list to its placeholder or empty value.
            lblAbsFacId.Text = DEF_STR;
            lblAbsDetcName.Text = DEF_STR;
            txtAbsImgPath.Text = "";
            txtAbsCntFile.Text = "";
            cmbAbsTarget.Items.Clear();
            cmbAbsTarget.Text = DEF_STR;
            lstAbsImgFile.Items.Clear();
            txtAbsCalCell.Text = "";
            txtAbsCalWater.Text = "";
            lblAbsOutputFile.Text = DEF_STR;
            // Null is passed as the file-count argument to set the initial count label.
            lblAbsFileNum_SetText(null);
            // The average field starts at "0".
            txtAbsAverage.Text = "0";

//測定条件の予測値を出力するためのファイル選択追加に伴って非表示
            lblAbsFacHeader.Visible = fmMain.DEBUG;
            // The facility header and id are visible only in DEBUG builds.
            lblAbsFacId.Visible = fmMain.DEBUG;

            // The average-set button stays disabled until a later step enables it.
            btnAbsAveSet.Enabled = false;

            // 前回処理フォルダ初期化
            m_sAbsBeforeImgPath = "";
            // Cleared so the next image folder and counter extension are not compared with values
            // from an earlier run.
            m_sAbsBeforeCntExtension = "";

            // CmbAbsTarget用配列初期化
            m_stAbsCmbTargetArr = null;

            // マルチデータ作成
            m_cAbsData = new clsAbsDataAll();

            // Layout is suspended while rows are cleared and added, then resumed without forcing a
            // layout.
            dgAbsAverage.SuspendLayout();
            clear_dg(dgAbsAverage);
            // One grid row per entry in m_cAbsData, with row index iCnt matching the emAbsData
            // value of that entry.
            for (int iCnt = 0; iCnt < m_cAbsData.Count; iCnt++)
            {
                dgAbsAverage.Rows.Add();

                // 所属データ取得
                clsAbsDataInfo cAbsDataTmp = null;
                int iDataType = iCnt;
                // The row index is matched to the Dark, Air, Cell or Water data by comparing it
                // with the emAbsData values.
                if (iDataType == (int)fmMain.emAbsData.Dark)
                {
                    cAbsDataTmp = m_cAbsData.DarkData;
                }
                else if (iDataType == (int)fmMain.emAbsData.Air)
                {
                    cAbsDataTmp = m_cAbsData.AirData;
                }
                else if (iDataType == (int)fmMain.emAbsData.Cell)
                {
                    cAbsDataTmp = m_cAbsData.CellData;
                }
                else if (iDataType == (int)fmMain.emAbsData.Water)
                {
                    cAbsDataTmp = m_cAbsData.WaterData;
                }

                // 初期値設定
                dgAbsAverage_Set(iCnt, cAbsDataTmp);
            }
            // Passing false lets the grid lay out again without forcing an immediate layout pass.
            dgAbsAverage.ResumeLayout(false);
        }
        #endregion
//============================================================================================
//＃'<functions for Form>
        #region form_load
        /// <summary>
        /// load()で実行する内容を書いています
        /// </summary>
        public void form_load()
        {
            // One try covers the copy into m_stCalibrationDetector and the calls to the load
            // steps; each load step also catches its own errors.
            try
            {
                // Detector file type and pixel size are copied only if a file type is configured;
                // otherwise the struct keeps what it had.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length > 0)
                {
                    //グローバル変数に代入
                    m_stCalibrationDetector.sName = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType;
                    m_stCalibrationDetector.dPxWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth;
                    m_stCalibrationDetector.dPxHeight = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight;
                }
                // Model name and image size in pixels are copied only when a detector type is
                // configured.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType.Length > 0)
                {
                    m_stCalibrationDetector.sModel = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType;
                    m_stCalibrationDetector.lWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
                    m_stCalibrationDetector.lHeight = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;
                }
                // The image extension is copied only when one is configured.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Length > 0)
                {
                    //グローバル変数に代入
                    m_stCalibrationDetector.sImgExtension = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension; 
                }
                //セットアップファイルへ引数の展開
                fLoadDetector();            //画面
                // Order matters: fLoadDetector selects the detector combos first, and the later
                // steps show m_stCalibrationDetector, which was filled above.
                fLoadMask();
                fLoadInput();               // input
                fLoadCalibration();                              // Calibration
                fLoadAveraging();                // Average
                fLoadAbs();             // abs

                // When LOGMODE is false the user is asked to review the settings and the Config
                // setting handler runs with null sender and args.
                if (!LOGMODE)                   //configfile読み込みokの場合
                {
                    string mes = "Please review the [Config setting] form.";
                    CLS_COMMON.showMsg(mes, MessageBoxIcon.None);
                    configSettingToolStripMenuItem_Click(null, null);
                }
            }
            catch (Exception e2)
            {
                // Any exception from the steps above is only shown as a message; the steps after
                // the failing one are skipped.
                CLS_COMMON.showMsg("Err form_load: " + e2.Message, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// CMBバインドなど
        /// </summary>
        private void fLoadDetector()
        {
            // fLoadCmbDetector returns false only after catching an exception; this wrapper then
            // writes it to the log.
            if (!fLoadCmbDetector())
            {
                CLS_LOG.WriteOneLine("Err fLoadDetector.", true);
            }
        }
       
        /// <summary>
        /// Mask時処理
        /// </summary>
        private void fLoadMask()
        {
            //初期ロード時
            btnMskSave.Enabled = false;
            // All mask editing controls start disabled.
            grpMskValue.Enabled = false;
            btnMskPaint.Enabled = false;

            try
            {
                //セットアップファイルへ引数の展開
                if (CLS_SETUP.CLS_IMG_OPE.m_ImgData != null)
                {
                    // They are enabled only when image data is already loaded.
                    btnMskSave.Enabled = true;
                    grpMskValue.Enabled = true;
                    btnMskPaint.Enabled = true;
                }

                // Shows the current detector in the Mask tab.
                lblDetector_SetText(emSelectTab.Mask, m_stCalibrationDetector);   // Mask Tab
            }
            catch (Exception e2)
            {
                // Errors are shown to the user and logged.
                CLS_COMMON.showMsg(e2.Message, MessageBoxIcon.None);
                CLS_LOG.WriteOneLine("Err fLoadMask.", true);
            }

        }

        /// <summary>
        /// キャリブレーション情報入力値処理(引数の展開)
        /// </summary>
        private void fLoadCalibration()
        {
            // Both calibration radio buttons are cleared before values are loaded.
            rdbWavelength.Checked = false;
            rdbDistance.Checked = false;

            // Controls start locked with false and are passed true below only when an image is
            // loaded.
            fLockCalControl(false);
            // Set to -1 inside the try so that, if no calibrant matches, the combo has no
            // selection.
            int iSel = 0;
            try
            {
                //セットアップファイルへ引数の展開
                ntbWaveLength.ForeColor = System.Drawing.Color.Black;
                // Each loaded value has its text colour reset to black; doubles from the
                // configuration are cast to decimal for the controls.
                ntbWaveLength.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
                ntbDistance.ForeColor = System.Drawing.Color.Black;
                ntbDistance.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;
                ntbCenterX.ForeColor = System.Drawing.Color.Black;
                ntbCenterX.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
                ntbCenterY.ForeColor = System.Drawing.Color.Black;
                ntbCenterY.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;
                //
                BEFORE_CENTER.X = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
                // The loaded centre is also stored in BEFORE_CENTER for later comparison with
                // edited values.
                BEFORE_CENTER.Y = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;

                iSel = -1;
                // An empty calibrant setting leaves iSel at -1.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant.Length > 0)
                {
                    // The configured value is turned into a display name and compared with each
                    // combo item's text; the first match wins.
                    string sCalibrant = CLS_SETUP.CLS_CONF_PRC.getCalibrantName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant);
                    if (cmbCalibrant.Items.Count > 0)
                    {
                        for (int i = 0; i < cmbCalibrant.Items.Count; i++)
                        {
                            if (sCalibrant.Equals(cmbCalibrant.Items[i].ToString()))
                            {
                                iSel = i;
                                break;
                            }
                        }
                    }
                }

                // Applies the found index or -1, which clears the selection.
                cmbCalibrant.SelectedIndex = iSel;

                //システムバインド
                if (CLS_SETUP.CLS_IMG_OPE.m_ImgData != null)
                {
                    // Only with image data loaded is true passed to fLockCalControl.
                    fLockCalControl(true);
                }

                { 
                    // The detector labels and tilts are written even when no image is loaded.
                    lblDetector_SetText(emSelectTab.Calibration, m_stCalibrationDetector);   // Cal Tab
                    //傾き
                    ntbHorizontal.ForeColor = System.Drawing.Color.Black;
                    // Tilt values go into controls limited to -89..89 by fInitCalibration.
                    ntbHorizontal.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
                    ntbVertical.ForeColor = System.Drawing.Color.Black;
                    ntbVertical.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;

//入力なし(read only)に戻す
                    //扇型分割数
                    ntbSector.Value = 60;
                }
            }
            catch (Exception e2)
            {
                // Errors are shown and logged; fields not yet reached keep their earlier values.
                CLS_COMMON.showMsg(e2.Message, MessageBoxIcon.None);
                CLS_LOG.WriteOneLine("Err fLoadCalibration.", true);
            }
        }

        /// <summary>
        /// ave時設定情報入力値処理(引数の展開)
        /// </summary>
        private void fLoadAveraging()
        {
            //初期化
            try
            {
                //セットアップファイルへ引数の展開

                //画像
                txtAveInputPath.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;

//読み込み専用のあるファイルの同定に使用しているので、
//                                保障を作る。
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder != null)
                {
                    // The configured input folder also becomes CLS_SETUP.FILE_PATH; a non-empty
                    // path is passed through chkPathEnd first.
                    CLS_SETUP.FILE_PATH = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;
                    if (CLS_SETUP.FILE_PATH.Length > 0)
                    {
                        CLS_SETUP.FILE_PATH = CLS_COMMON.chkPathEnd(CLS_SETUP.FILE_PATH);
                    }
                }

                // Remembers the shown input path in BEFORE_INPUT_PATH.
                BEFORE_INPUT_PATH = txtAveInputPath.Text;

                // The mask file name is always shown, but the mask checkbox is set only when
                // MaskFlg equals 1.
                txtAveMaskFile.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
                ckbAveMask.Checked = false;
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg == 1)
                {
                    ckbAveMask.Checked = true;
                }

                //プロセス選択
                if(CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
                {
                    // ProcessAll is a combined value; getPrcIndiv and getPrcAverage each decide
                    // one checkbox, and a checkbox left false is not cleared here.
                    ckbPrcUnit_1.Checked = true;
                }
                if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
                {
                    ckbPrcUnit_2.Checked = true;
                }

                // Name shown for the combined process output.
                txtAveProcAll.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName;

                //レンジリスト
                string sMes = "";
                // With no range list configured, the list view and ARR_RANGE_LIST are left as they
                // were.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range != null)
                {
                    // The view and ARR_RANGE_LIST are cleared together and filled together, so row
                    // i of the view matches ARR_RANGE_LIST[i].
                    lstvI_RangeList.Items.Clear();
                    ARR_RANGE_LIST.Clear();
                    lstvI_RangeList.BeginUpdate();

                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Count; i++)
                    {
                        // Ranges with a null name are skipped in both collections, which keeps the
                        // two aligned.
                        sMes = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i].Name;
                        if (sMes != null)
                        {
                            ListViewItem lvi = fGetRangeListItem(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i]);
                            lstvI_RangeList.Items.Add(lvi);
                            ARR_RANGE_LIST.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i]); //構造体に入れる
                        }
                    }
                    // BeginUpdate and EndUpdate hold back redraw while all rows are added.
                    lstvI_RangeList.EndUpdate();
                }
                //出力先
                txtAveOutputPath.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder;

                //標準ファイル
                ckbStandard.Checked = false;
                // All standard choices are reset before StandardFlg is applied.
                rdbStdEnter.Checked = false;
                rdbStdFile.Checked = false;
                cmbFacility.SelectedIndex = -1;
                cmbStdCol.SelectedIndex = -1;
                // StandardFlg 0 means no standard, 1 takes it from a file with a stored value, 2
                // means the value is entered directly; other positive values only tick the
                // checkbox.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg > 0)
                {
                    ckbStandard.Checked = true;

                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 1)
                    {
                        rdbStdFile.Checked = true;
                        txtAveStdFile.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile;
                        ntbStandard.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue;
                    }
//新規入力
                    else if(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg == 2)
                    {
                        rdbStdEnter.Checked = true;
                        ntbStdEnter.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue;
                    }
                }
                //初期表示文字
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo.Length > 0)
                {
                    // The configured column number is turned into a facility id; an empty id skips
                    // combo selection.
                    string sFailityId = CLS_SETUP.CLS_CONF_PRC.getFacilityIdToCount(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo);
                    if(sFailityId.Length > 0)
                    {
                        clsFacility cFacility = new clsFacility();
                        clsCounterFile cCounterFile = new clsCounterFile();
                        // Looks the facility up by id and, if found, selects the combo item whose
                        // text equals the facility name.
                        if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFailityId, (int)CLS_SETUP.CLS_CONF_PRC.emGetFacilityKind.getId, ref cFacility)) 
                        {
                            // The loop runs over FACILITY_INFO.Facility.Count but indexes
                            // cmbFacility.Items, so the combo has to list the facilities in the
                            // same order.
                            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.Count; i++)
                            {
                                if (cFacility.Name.Equals(cmbFacility.Items[i].ToString()))
                                {
                                    cmbFacility.SelectedIndex = i;
                                    break;
                                }
                            }
                            // Likewise the counter file for the column number is matched by name
                            // against cmbStdCol items, counting up to the facility's CounterFile
                            // count.
                            if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo, ref cCounterFile))
                            {
                                for (int i = 0; i < cFacility.CounterFile.Count; i++)
                                {
                                    if (cCounterFile.Name.Equals(cmbStdCol.Items[i].ToString()))
                                    {
                                        cmbStdCol.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                //データ出力形式
                cmbAveOutCol.SelectedIndex = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType;
            }
            catch (Exception e2)
            {
                // Errors are shown and logged; later settings in this method are then skipped.
                CLS_COMMON.showMsg(e2.Message, MessageBoxIcon.None);
                CLS_LOG.WriteOneLine("Err fLoadAveraging.", true);
            }
        }

        /// <summary>
        /// Uses the averaging output folder as the subtraction input folder when one is configured.
        /// </summary>
        private void fLoadSubtraction()
        {
            // An empty output folder leaves the subtraction input text as it is.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder.Length > 0)
            {
                txtSubAveInput.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder;
            }
        }

        /// <summary>
        /// abs時設定情報入力値処理(引数の展開)
        /// </summary>
        private void fLoadAbs()
        {
            // 所属データ表示初期化
            lblDetector_SetText(emSelectTab.Abs, m_stCalibrationDetector);   // Abs Tab
            // Clears any selected cell in the Abs average grid.
            dgAbsAverage.ClearSelection();
        }
        #endregion


        /// <summary>
        /// Form制御：AVEの処理詳細タブの対象情報を取得
        /// </summary>
        private ListViewItem fGetRangeListItem(clsRangeSpecification range)
        {
            // Builds one range-list row: the id as text, then Indiv. and Ave. marks, then the
            // name.
            ListViewItem lvi = new ListViewItem();

            // Defaults: "-" means the process is off, and DEF_STR is used for a missing name.
            string sIndiv = "-";
            string sAverage = "-";
            string sName = DEF_STR;

            //Individual
            if ((range.Process & (int)CLS_SETUP.CLS_CONF_PRC.emStatisticsProcess.Individual) > 0)
            {
                sIndiv = "*";
            }
            //Average
            if ((range.Process & (int)CLS_SETUP.CLS_CONF_PRC.emStatisticsProcess.Average) > 0)
            {
                sAverage = "*";
            }

            //Name           
            if (range.Name.Length > 0)
            {
                // An empty name keeps the DEF_STR placeholder.
                sName = range.Name;
            }

            // No.
            lvi.Text = range.Id;
            // 各タイプにチェックを入れる
            lvi.SubItems.Add(sIndiv);
            // Subitems are added in the same order as the columns created in fInitAveraging.
            lvi.SubItems.Add(sAverage);
            lvi.SubItems.Add(sName);

            // The caller adds the row to lstvI_RangeList.
            return lvi;
        }


        #region fLoadInput

        /// <summary>
        /// 入力ファイル関連情報(引数の展開)
        /// </summary>
        private void fLoadInput()
        {
            // Writes the configured geometry into the Averaging tab labels, each formatted with
            // getFormatStrDecimalValue(5) and followed by its unit.
            try
            {
                //セットアップファイルへ引数の展開
                lblS_WaveLength.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + " [A]";
                // Distance is shown in mm, the centre in pixels and the tilts in degrees.
                lblS_Distance.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + " [mm]";
                lblS_Center.Text = "X=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + "  Y=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + " [px]";
                lblS_Tilts.Text = "H=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + "  V=" + CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV.ToString(CLS_COMMON.getFormatStrDecimalValue(5)) + " [degree]";
                // Also shows the detector in the Averaging tab.
                lblDetector_SetText(emSelectTab.Averaging, m_stCalibrationDetector);
            }
            catch (Exception e2)
            {
                // Errors are shown and logged.
                CLS_COMMON.showMsg(e2.Message, MessageBoxIcon.None);
                CLS_LOG.WriteOneLine("Err fLoadInput.", true);
            }
        }

        #endregion

        #region cmbDetector
        /// <summary>
        /// カメラ(種類,機種,拡張子)をCMBAXにバインド
        /// ※DB用
        /// </summary>
        private bool fLoadCmbDetector()
        {
            // Stays true unless an exception is caught.
            bool bRtn = true;
            string[] sImgExtension = null;

            try
            {
                // Nothing is selected unless a file type is configured.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType != null
&& CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length > 0)
                {
                    // The file-type index is a position in DETECTOR_INFO.FileType, which
                    // fInitDetectorName adds to cmbDetcName in the same order, so it can be used
                    // as a combo index.
                    int iFileIdx = fGetCmbIdxFileType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType);

                    if (iFileIdx >= 0)
                    {
                        if (cmbDetcName.Items.Count > 0)
                        {
                            // The selected indices are also kept in m_stBeforeCmbValueArr as the
                            // current selection.
                            cmbDetcName.SelectedIndex = iFileIdx;
                            m_stBeforeCmbValueArr.iName = iFileIdx;

                            if (iFileIdx != -1)
                            {
                                // The model index comes from the detector types listed under the
                                // chosen file type.
                                int iModelIdx = fGetCmdIdxDecType(iFileIdx, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType);
                                if (iModelIdx >= 0)
                                {
                                    cmbDetcModel.SelectedIndex = iModelIdx;
                                    m_stBeforeCmbValueArr.iModel = iModelIdx;
                                }
                                
                                // For a custom detector type the configured image width and height
                                // go into the size controls.
                                if(CLS_SETUP.CLS_CONF_PRC.checkDetectorTypeCustom(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType))
                                {
                                    ntbDetcWidth.Value = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
                                    ntbDetcHeight.Value = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;
                                }

                                // Works on a copy of the extension list.
                                sImgExtension = new string[m_sDetcImgExtension.Length];
                                Array.Copy(m_sDetcImgExtension, sImgExtension, m_sDetcImgExtension.Length);

                                if (sImgExtension != null)
                                {
                                    // The configured extension is trimmed, and the first exact
                                    // match picks the file-type combo index, so the combo items
                                    // must follow m_sDetcImgExtension order.
                                    string sExt = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim();

                                    if (sExt.Length > 0)
                                    {
                                        for (int i = 0; i < sImgExtension.Length; i++)
                                        {
                                            if (sExt.Equals(sImgExtension[i]))
                                            {
                                                cmbDetcFileType.SelectedIndex = i;

                                                //現在項目保存
                                                m_stBeforeCmbValueArr.iFileType = i;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e2)
            {
                // On an exception the message is shown and false is returned; selections already
                // made stay in place.
                CLS_COMMON.showMsg(e2.Message, MessageBoxIcon.None);
                bRtn = false;
            }
            sImgExtension = null;

            return bRtn;
        }
        #endregion cmbDetector

        #region Calibration
        #region fDrawRefineRing

        /// <summary>
        /// 描画(Refine)_リファインリング描画機能。
        /// </summary>
        public void fDrawRefineRing(bool bRefRing = false)
        {
            // Refreshes the form first, then returns at once if no image is loaded.
            this.Refresh();

            bool bRet = false;

            if (CLS_SETUP.CLS_IMG_OPE.m_ImgData == null) { return; }

            // Without bRefRing, bRet stays false, so the picture control gets RANGERING_FLG false
            // and redraws with no ring geometry.
            if (bRefRing)
            {
                double dCenterX = (double)ntbCenterX.Value; //Xの入力値
                double dCenterY = (double)ntbCenterY.Value; //Yの入力値
                double dWaveL = (double)ntbWaveLength.Value;
                // Distance and pixel sizes are scaled by 10^7, the factor from millimetres to
                // ångström, the units the labels show for distance and wavelength; e.g. 250 mm
                // becomes 2.5×10^9.
                double dDistance = (double)ntbDistance.Value * (Math.Pow(10, 7));
                double dWidth = m_stCalibrationDetector.dPxWidth * (Math.Pow(10, 7));
                double dHeight = m_stCalibrationDetector.dPxHeight * (Math.Pow(10, 7));
                double dHorizontal = (double)ntbHorizontal.Value;
                double dVertical = (double)ntbVertical.Value;

                //照射中心計算値
                bRet = fSetRangeInfo(dCenterX, dCenterY,
                            dWaveL,
                            dDistance,
                            dWidth, dHeight,
                            dHorizontal, dVertical);
            }

            // The picture control draws the ring only according to this flag.
            uclPict.RANGERING_FLG = bRet;

            //
            this.fLockBtn(false, false);
            // fLockBtn is called with false before the redraw and with true after it.
            uclPict.showRefineRing(Color.Empty);
            this.fLockBtn(true, false);
        }
        #endregion fDrawRefineRing

        #region fDrawMask

        /// <summary>
        /// Maskの選択範囲表示枠を描画
        /// maskを行うとき以外、配列配置用の図を表示する
        /// </summary>
        /// <param name="enabled"></param>
        private void fDrawMskSampleRange(bool enabled)
        {
            // Enabled mode draws a black frame with red corner marks; disabled mode draws both in
            // gray.
            Color c1 = Color.Empty;
            Color c2 = Color.Empty;

            if (enabled)
            {
                c1 = Color.Black;
                c2 = Color.Red;
            }
            //ペイント非活性時 gray
            else
            {
                c1 = Color.Gray;
                c2 = Color.Gray;
            }

            // Draws onto a new bitmap the size of pbxMsk.
            Bitmap bmp = new Bitmap(pbxMsk.Width, pbxMsk.Height);
            using (Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                //線
                Pen pen = new Pen(c1, (float)1);
                // The dashed frame is inset one pixel, with corners at Width-2 and Height-2, so
                // the whole line lies inside the bitmap.
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Point[] drwPnt = new Point[]{
                            new Point(1, 1),
                            new Point(pbxMsk.Width - 2 , 1),
                            new Point(pbxMsk.Width - 2 , pbxMsk.Height - 2 ),
                            new Point(1 , pbxMsk.Height - 2 )
                        }
                // Four corners form a closed dashed rectangle.
                ;
                g.DrawPolygon(pen, drwPnt);

                //面
                System.Drawing.SolidBrush maeBrush = new System.Drawing.SolidBrush(c2);
                //Upper
                g.FillRectangle(maeBrush, 0,0,4,4);
                //Under
                g.FillRectangle(maeBrush,pbxMsk.Width - 4, pbxMsk.Height - 4, 4, 4);

                //開放
                pen.Dispose();
                // Pen and brush are disposed by hand because they are not in using blocks.
                maeBrush.Dispose();
                pen = null;
                maeBrush = null;

            }
            if (pbxMsk.Image != null)
            {
                // The earlier bitmap is disposed before the new one replaces it.
                pbxMsk.Image.Dispose();
                pbxMsk.Image = null;
            }
            pbxMsk.Image = bmp;
            // Forces a garbage collection after each redraw.
            GC.Collect();
        }

        #endregion fDrawMask

        #endregion calibration

        #region average

        /// <summary>
        /// 確認(クリック対象No)
        /// 選択した項目番目を返します。-1は存在しない
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int fGetSubAveListIdx(int id)
        {
            // Returns the position in ARR_AVE_LIST of the first entry whose iId equals id, or -1
            // if there is none.
            int iRet = -1;

            for (int i = 0; i < ARR_AVE_LIST.Count; i++)
            {
                if (id == ARR_AVE_LIST[i].iId)
                {
                    iRet = i;
                    break;
                }
            }

            return iRet;
        }

        #endregion average

        #region cmbDetector

        /// <summary>
        /// GET(入力ID=拡張子)
        /// stockされたID数の中からidに当てはまるイメージの番号を返します
        /// 無い場合は-1を返します。
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int fGetCmbIdxFileType(string id)
        {
            // Searches DETECTOR_INFO.FileType by Id; a null id or no match returns -1.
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
        /// Returns the index of the detector type with Id sDecId under file type iFileIdx, or -1;
        /// iFileIdx has to be a valid file-type index.
        /// </summary>
        private int fGetCmdIdxDecType(int iFileIdx, string sDecId)
        {
            int iRet = -1;

            if (sDecId != null)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iFileIdx].DetectorType.Count; i++)
                {
                    clsDetectorType cDetectorType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iFileIdx].DetectorType[i];
                    if (cDetectorType.Id.Equals(sDecId))
                    {
                        iRet = i;
                        break;
                    }
                }
            }

            return iRet;
        }

        #endregion

        #region ﾃﾞｨﾃｸﾀ
        /// <summary>
        /// ﾃﾞｨﾃｸﾀ情報の読み込み
        /// </summary>
        /// <param name="emSelect"></param>
        private void fInitDetectorName(emSelectTab emSelect)
        {

            // Only the Detector tab case assigns combos; for any other tab both stay null and
            // nothing changes.
            System.Windows.Forms.ComboBox cmbName = null;
            System.Windows.Forms.ComboBox cmbModel = null;

            switch (emSelect)
            {
                case emSelectTab.Detector:
                    cmbName = this.cmbDetcName;              //
                    cmbModel = this.cmbDetcModel;           //
                    break;
            }

            if (cmbName != null)
            {
                //DETECTOR
                cmbName.Items.Clear();
                // The name combo is cleared and given the placeholder text.
                cmbName.Text = DEF_STR;

                //DETECTOR
                cmbName.Items.Clear();            //
                cmbName.Text = DEF_STR;           //



                // Names are added in DETECTOR_INFO.FileType order, which the index lookups in
                // fLoadCmbDetector depend on.
                cmbName.BeginUpdate();

                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; i++)
                {
                    string sName = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].Name;
                    cmbName.Items.Add(sName);
                }
                cmbName.EndUpdate();
                // Left with no selection; the model combo is emptied so it has no entries from an
                // earlier selection.
                cmbName.SelectedIndex = -1;

                //
                if (cmbModel != null)
                {
                    cmbModel.Items.Clear();
                    cmbModel.Text = DEF_STR;
                }
            }
            cmbName = null;
            cmbModel = null;
        }

        #endregion
    }
}
