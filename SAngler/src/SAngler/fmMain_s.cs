/*
 * Loads the acquired startup configuration into the main form and fills each tab: Detector, Mask,
 * Input/Plot, Calibration, Averaging, and the subtraction and normalization user controls.
 * ReflectForm is the entry point. It copies the startup settings into CLS_SETUP and creates the
 * shared Python helper and the image aggregator. It then calls the tab loaders in a fixed order,
 * because later loaders read fields that earlier ones set. Every loader catches its own exceptions
 * and passes them to CLS_LOG, so one failing tab does not stop the rest. Several loaders re-invoke
 * themselves on the UI thread when they are called from another thread.
 */
namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        public void ReflectForm()
        {
            try
            {
                // Suspends redraw of the whole form while every tab is filled. The matching
                // EndUpdate sits after the try/catch, so it is reached even when the body throws,
                // because the catch logs and swallows the exception.
                clsImgAggrPrj.clsGuiUtil.BeginUpdate(this);

                // Takes a local copy of the debug flag, which is passed to the Python helper and
                // the image aggregator created below.
                bool bDebug  = m_bDebug;

                SetStatus("Reflecting the acquired data on the screen...", (int)emStatusColor.ORDINARY, false);

                // The process configuration comes from _cStartInfo, so _cStartInfo must be set
                // before this call. It is set to null near the end of the method, so each run
                // consumes one start info.
                CLS_SETUP.CLS_CONF_PRC = _cStartInfo.Prc;

                // The Python helper is created only once and reused on later calls. Its scripts
                // are looked up in a "py" folder under the current working directory, not the
                // executable's folder.
                if (Python == null)
                {
                    string strPycDir  = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "py");
                    Python = new clsEigerHdfPythonFunc(strPycDir,
                                                       CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.MaxParallelism,
                                                       bDebug);
                }

                // 共通データを設定メンバーへ保存
                this.SetCommonDataToConfig();

                // 各タブ用コントロールへインスタンス連携
                this.uclSub2.SetFacility();
                // These controls receive their facility setup before their Load calls further
                // down, which pass them the category data.
                this.uclSub3.SetFacility();
                this.uclCtrlW.SetFacility();
                this.uclCtrlGc.SetFacility();

                // Any AbsDivideSig greater than zero turns on divided-signal mode. For example, 2
                // gives true, and 0 or a negative value gives false.
                bool binSigDivideFlag = false;

                if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AbsDivideSig > 0)
                {
                    binSigDivideFlag = true;
                }
                this.uclCtrlW.SetDivideSig(binSigDivideFlag);

                // 解析結果保存先カウンターファイル(平均計算で使用する暗電流ファイル)
                string sDirFile = "";
                // The dark-data counter number and its counter file are kept only while the tab
                // loaders below run. Both are cleared to empty once loading ends, whether or not
                // it succeeded.
                _sDefAveDarkCounterNo   = m_cCategoryData.DarkData.CounterNo;
                // GetCounterFile also fills sDirFile by ref, but that value is not used
                // afterwards.
                _sDefAveDarkCounterFile = this.GetCounterFile(_sDefAveDarkCounterNo,
                                                        ref sDirFile);

                // タイトルH表示
                string title = "";
                // In debug mode the process id is appended to the window title. For example, with
                // PID 1234 the suffix is " - DEBUG [PID: 1234]". Otherwise an empty string is
                // appended.
                if (bDebug)
                {
                    title = string.Format(" - DEBUG [PID: {0}]", _cStartInfo.PID);
                }
                // The suffix is appended to the current text rather than replacing it, so each
                // call adds another suffix.
                this.Text += title;

                // ContextMenu初期化
                this.InitControlMenu();

                // コンテナ設定
                PBX_IMG = new clsShowImg(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.ImgMarginWidth,
                                         CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.ImgMarginHeight);

                // NIST data is handed to the absolute-normalization control only when some has
                // already been loaded.
                if (NistData != null)
                {
                    this.uclAbsGc.SetNistData(NistData);
                }

                // 汎用クラスインスタンス生成
                CLS_SETUP.CLS_IMG_OPE = new clsImgAggrPrj.clsImgAggr(CLS_SETUP.CLS_CONF_PRC, bDebug, null);

                // 各タブ表示処理
                this.LoadDetector();            // Detectorタブ表示処理
                // LoadMask must run before LoadCalibration, because it fills _EhcProcessName and
                // _EhcProcessMarshal, which LoadCalibration shows.
                this.LoadMask();                // Maskタブ表示処理
                // LoadInput reads calibration center, wavelength, distance and slopes straight
                // from the configuration, not from the Calibration tab controls, so its place
                // before LoadCalibration does not matter.
                this.LoadInput();               // Input(Plotタブ)表示処理

                this.LoadCalibration();         // Calibrationタブ表示処理

                // LoadAveraging may call SetAveDetectorInfo, which switches HDF mode. When the
                // mode changes, that clears ranges and category data in the configuration.
                this.LoadAveraging();           // Averagingタブ表示処理

                // Subtraction1 is loaded without arguments. The other controls each get the shared
                // category data and a fresh array copy of the counter file list.
                this.uclSub1.Load();            // Subtraction1タブ表示処理
                this.uclSub2.Load(m_cCategoryData, m_arrCounterFile.ToArray());
                                                // Subtraction2タブ表示処理
                this.uclSub3.Load(m_cCategoryData, m_arrCounterFile.ToArray());
                                                // Subtraction3タブ表示処理
                this.uclCtrlW.Load(m_cCategoryData, m_arrCounterFile.ToArray());
                                                // Absoluteタブ表示処理

                this.uclCtrlGc.Load(m_cCategoryData, m_arrCounterFile.ToArray());
                                                // Normalize汎用タブ表示処理

                if (!LOGMODE)
                {
                    // ログモード時は処理しない
                    clsImgAggrPrj.clsCommonUtil.showMsg("Please review the [Config setting] form.");
                    // Outside log mode the user is told to check the configuration, and the config
                    // form is opened directly with a null sender and null event arguments.
                    configSettingToolStripMenuItem_Click(null, null);
                }
            }
            catch (System.Exception ex)
            {
                // Errors from any step above stop the remaining steps. The cleanup below still
                // runs.
                string   sErr  = "";
                sErr = "Err form_load: " + ex.Message;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
            }

            // Clears the temporary dark counter values set before the tab loads, so later code
            // does not see stale defaults.
            _sDefAveDarkCounterNo   = "";
            _sDefAveDarkCounterFile = "";

            // ステータスバー表示初期化
            this.SetStatus("", (int)emStatusColor.ORDINARY, false);

            // Resets the button lock state, with the flags true, false and false, after loading.
            this.LockBtn(true, false, false);

            _cStartInfo = null;

            // Marks the configuration as loaded, whether loading succeeded or was stopped by an
            // error.
            _bLoadConf  = true;

            // Resumes redraw of the form, matching the BeginUpdate at the start of the method.
            clsImgAggrPrj.clsGuiUtil.EndUpdate(this);
        }

        // Detectorタブの画面反映処理
        private void LoadDetector()
        {
            // 検出器機種・形式一覧を取得
            cmbDetcName.BeginUpdate();
            // Adds the detector names in the same order as DETECTOR_INFO.FileType, so combo index
            // i matches list index i. LoadCmbDetector relies on this when it selects by a FileType
            // index.
            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; i++)
            {
                string sType = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[i].Name;
                cmbDetcName.Items.Add(sType);
            }
            // The item list is filled inside BeginUpdate/EndUpdate, so the combo redraws once
            // rather than once per item.
            cmbDetcName.EndUpdate();

            // The stored selections are applied only after the name combo has its items, since
            // LoadCmbDetector skips selection when the combo is empty.
            this.LoadCmbDetector();

            bool bOriginal = true;
            // With no stored image extension, the label is drawn in its "original" state. Any
            // non-empty extension switches it to the configured display.
            if (m_stCalibrationDetector.sImgExtension.Length > 0)
            {
                bOriginal = false;
            }
            this.lblImageExtension_SetText(this.lblDetcInputFileType, m_stCalibrationDetector.sImgExtension, bOriginal);
        }


        // Maskタブの画面反映処理
        private void LoadMask()
        {
            // All three mask editing controls start disabled and are enabled only when images are
            // already loaded. If the check below throws, they stay disabled.
            this.btnMskSave.Enabled = false;
            this.grpMskValue.Enabled = false;
            this.btnMskPaint.Enabled = false;

            try
            {
                // 画像取込が済んでいる場合は、各ボタンを有効化する
                if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList != null)
                {
                    this.btnMskSave.Enabled = true;
                    this.grpMskValue.Enabled = true;
                    this.btnMskPaint.Enabled = true;
                }

                // 選択画像情報欄を更新
                this.lblDetector_SetText(emTabMainIndex.Mask, m_stCalibrationDetector);

                // Maskの有効範囲に関するラジオボタンのチェックを更新
                this.SetEnableMskModRange();

                // Every process label defaults to DEF_STR. The URL and child-PID values are never
                // changed in this method, so they always show the default here.
                string 
                sPid = DEF_STR,
                sUrl = DEF_STR,
                sProcessName = DEF_STR,
                sProcessMarshal = DEF_STR,
                sChildPid = DEF_STR,
                sEhcName = DEF_STR,
                sEhcMarshal = DEF_STR,
                sEhcChild = DEF_STR,
                sEhcUri = DEF_STR;
                // Process names and generated values are produced only when a process id is known.
                // With m_iPid equal to 0, every label keeps DEF_STR and the Ehc fields are left as
                // they were.
                if (this.m_iPid != 0)
                {
                    // The displayed PID is the decimal text of m_iPid.
                    sPid = this.m_iPid.ToString();

                    // The "Az_" and "Ehc_" names share the same process name, with different
                    // prefixes.
                    sProcessName = "Az_" + this.m_sProcessName;
                    // Each call produces a new 5-length value from generatePassword, so these
                    // labels change on every load.
                    sProcessMarshal = clsImgAggrPrj.clsCommonUtil.generatePassword(5);

                    // The Ehc name and value are stored in fields as well as shown, because
                    // LoadCalibration displays the same pair on its tab.
                    _EhcProcessName = string.Format("Ehc_{0}", this.m_sProcessName);
                    _EhcProcessMarshal = clsImgAggrPrj.clsCommonUtil.generatePassword(5);
                    sEhcName = _EhcProcessName;
                    sEhcMarshal = _EhcProcessMarshal;
                }
                // These labels are written even when they are hidden below, so switching debug on
                // later would show current values.
                this.lblMskPid.Text = sPid;
                this.lblMskProcessName.Text = sProcessName;
                this.lblMskProcessMarshal.Text = sProcessMarshal;
                this.lblMskUri.Text = sUrl;
                this.lblMskChildPid.Text = sChildPid;
                // The significant label is always reset to the default here, regardless of the
                // process id.
                this.lblMskSignificant.Text = DEF_STR;
                this.lblMskEhcName.Text = sEhcName;
                this.lblMskEhcMarshal.Text = sEhcMarshal;
                this.lblMskEhcChild.Text = sEhcChild;
                this.lblMskEhcUri.Text = sEhcUri;

                // The whole process information block, headers included, is visible only in debug
                // mode.
                this.lblMskHeadPid.Visible = m_bDebug;
                this.lblMskPid.Visible = m_bDebug;
                this.lblMskHeadUri.Visible = m_bDebug;
                this.lblMskUri.Visible = m_bDebug;
                this.lblMskHeadProcessName.Visible = m_bDebug;
                this.lblMskProcessName.Visible = m_bDebug;
                this.lblMskHeadProcessMarshal.Visible = m_bDebug;
                this.lblMskProcessMarshal.Visible = m_bDebug;
                this.lblMskHeadChildPid.Visible = m_bDebug;
                this.lblMskChildPid.Visible = m_bDebug;
                this.lblMskHeadSignificant.Visible = m_bDebug;
                this.lblMskSignificant.Visible = m_bDebug;

                // The Ehc labels follow the same debug-only visibility as the block above.
                this.lblMskEhcNameHeader.Visible = m_bDebug;
                this.lblMskEhcName.Visible = m_bDebug;
                this.lblMskEhcMarshalHeader.Visible = m_bDebug;
                this.lblMskEhcMarshal.Visible = m_bDebug;
                this.lblMskEhcChildHeader.Visible = m_bDebug;
                this.lblMskEhcChild.Visible = m_bDebug;
                this.lblMskEhcUriHeader.Visible = m_bDebug;
                this.lblMskEhcUri.Visible = m_bDebug;

                // The server-start label is always hidden on load.
                this.lblMskServerStart.Visible = false;
            }
            catch (System.Exception ex)
            {
                // The error text includes the stack trace, so the log shows where inside the mask
                // setup it failed.
                string   sErr;
                sErr = "Err LoadMask: " + ex.Message + "\r\n\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
            }
        }

        // Calibrationタブの画面反映処理
        private void LoadCalibration()
        {
            // Called from another thread, the method re-runs itself on the UI thread through
            // Invoke and returns, so the control updates below always run on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Delegate_Load(LoadCalibration));
                return;
            }

            // Calibration controls start locked. They are unlocked at the end only when images are
            // loaded, so with no image they stay locked even if loading succeeds.
            LockCalControl(false);

            // ComboBox初期化
            this.InitCalibrant();

            // マッチ係数表示
            this.SetMatch(0.00, true);

            // Calibrationタブコントロールに情報を設定する
            int iIdx = 0;
            // iIdx keeps 0 only if lblDetector_SetText throws. Otherwise it is set to -1 before
            // the calibrant lookup.
            try
            {
                // 選択画像情報欄を更新
                this.lblDetector_SetText(emTabMainIndex.Calibration, m_stCalibrationDetector);

                // Calibrantデータを取得
                iIdx = -1;
                // The calibrant selection stays -1, meaning no selection, unless a calibrant is
                // configured and its display name is among the combo items. IndexOf also returns
                // -1 when the name is missing.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant.Length > 0)
                {
                    string sName = CLS_SETUP.CLS_CONF_PRC.getCalibrantName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant);

                    if (cmbCalibrant.Items.Count > 0)
                    {
                        iIdx = cmbCalibrant.Items.IndexOf(sName);
                    }
                }

                // The configured center is also kept in BEFORE_CENTER as the previous center for
                // later comparison.
                BEFORE_CENTER.X = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
                BEFORE_CENTER.Y = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;

                // Each numeric box is reset to black text before its value is set. The value is
                // converted from double to decimal, which throws if it is outside the decimal
                // range.
                ntbWaveLength.ForeColor = System.Drawing.Color.Black;
                ntbWaveLength.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;

                ntbDistance.ForeColor = System.Drawing.Color.Black;
                ntbDistance.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;

                ntbCenterX.ForeColor = System.Drawing.Color.Black;
                ntbCenterX.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;

                ntbCenterY.ForeColor = System.Drawing.Color.Black;
                ntbCenterY.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;

                // The calibrant is selected between the center and slope values. Any
                // SelectedIndexChanged handler on the combo fires at this point.
                cmbCalibrant.SelectedIndex = iIdx;

                ntbHorizontal.ForeColor = System.Drawing.Color.Black;
                ntbHorizontal.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;

                ntbVertical.ForeColor = System.Drawing.Color.Black;
                ntbVertical.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;

                // The sector count always returns to CALIBRATION_SECTOR_DEF rather than to a
                // stored value.
                ntbSector.Value = CALIBRATION_SECTOR_DEF;

                // The Ehc values shown here come from LoadMask. They fall back to DEF_STR when
                // LoadMask did not set them, for example when m_iPid was 0.
                string sEhcName = DEF_STR,
                       sEhcMarshal = DEF_STR,
                       sEhcChild = DEF_STR,
                       sEhcUri = DEF_STR;
                // The name and the value are checked separately, so either one can show DEF_STR on
                // its own.
                if (_EhcProcessName.Length > 0)
                {
                    sEhcName = _EhcProcessName;
                }
                if(_EhcProcessMarshal.Length > 0)
                {
                    sEhcMarshal = _EhcProcessMarshal;
                }

                // Child and URI always show the default here, since no code in this method assigns
                // them.
                this.lblCalEhcName.Text = sEhcName;
                this.lblCalEhcMarshal.Text = sEhcMarshal;
                this.lblCalEhcChild.Text = sEhcChild;
                this.lblCalEhcUri.Text = sEhcUri;
                // As on the Mask tab, the Ehc block is visible only in debug mode.
                this.lblCalEhcNameHeader.Visible = m_bDebug;
                this.lblCalEhcName.Visible = m_bDebug;
                this.lblCalEhcMarshalHeader.Visible = m_bDebug;
                this.lblCalEhcMarshal.Visible = m_bDebug;
                this.lblCalEhcChildHeader.Visible = m_bDebug;
                this.lblCalEhcChild.Visible = m_bDebug;
                this.lblCalEhcUriHeader.Visible = m_bDebug;
                this.lblCalEhcUri.Visible = m_bDebug;

                // 画像が読み込まれているか？
                if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList != null)
                {
                    // Unlocks the calibration controls only when an image list exists.
                    this.LockCalControl(true);
                }
            }
            catch (System.Exception ex)
            {
                string   sErr;
                sErr = "Err LoadCalibration: " + ex.Message + "\r\n\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
            }
        }

        // Averagingタブの画面反映処理
        private void LoadAveraging()
        {
            // Same UI-thread re-entry as in LoadCalibration: a call from another thread is re-run
            // through Invoke and then returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new Delegate_Load(LoadAveraging));
                return;
            }

            // A failure at any point logs the error and leaves the remaining Averaging controls
            // unfilled.
            try
            {
                // 施設・アップロード列を設定
                CLS_SETUP.SetFacilityCmbBox(this.cmbFacility);

                // アップロードチェックボックスの列を設定
                this.cmbAveOutCol.Items.AddRange(CLS_SETUP.CLS_CONF_PRC.CONFIG_OUTPUT_TYPE);

                // ピクセルピッチComboBoxを設定
                this.InitAveCmbMulti(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PixPitch);

                this.cmbAveMulti_SetItem();              // ピクセルピッチComboBoxに項目を設定

                cmbSelectIndex(cmbAveMulti, (int)emAngularBin.BIN_1);

                // These two setup calls run before the configuration values are read into the
                // locals below.
                this.SetConditionToConfigAveraging();
                // Autorun settings are transferred right after the averaging settings.
                this.SetConditionToConfigAutorun();

                // Averagingタブ用画面変数
                bool bNormalize = false,
                     bUseFactor = false,
                     bUseDark = false;
                // These defaults survive when normalization is off, or when the factor mode is
                // used: thickness 0.1, multiplier 1, dark factor 0.
                double dUseFactor = 0d,
                       dSampleThickness = 0.1d,
                       dMultipleFactor = 1d,
                       dDarkFactor = 0d;
                // The index values start at -1, which leaves the combos with no selection unless a
                // match is found below. The sub-dark index starts at 0.
                int iFacilityIdx = -1,
                    iNormColIdx = -1,
                    iSubDarkIdx = 0,            // 暗電流減算実施種類 0,1,2
                    iRefFileIdx = -1;
                // Both process flags start false and are set only when the configured process
                // value says so.
                bool bPrcAll        = false,    // プロセス設定「各ファイルに対し一括処理を行う」
                     bPrcAve        = false;    // プロセス設定「スタック画像に対し一括処理を行う」

                //--------------------
                // Input
                //--------------------

                // 規定の入力フォルダを設定 ※Destroy時に保存されているので残さず保存されていることが条件
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder != null)
                {
                    // Holds the folder in CLS_SETUP.FILE_PATH. chkPathEnd is applied only to a
                    // non-empty path, so an empty folder stays empty.
                    CLS_SETUP.FILE_PATH = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;

                    if (CLS_SETUP.FILE_PATH.Length > 0)
                    {
                        CLS_SETUP.FILE_PATH = clsImgAggrPrj.clsCommonUtil.chkPathEnd(CLS_SETUP.FILE_PATH);
                    }
                }

                // Process
                //  All
                if (CLS_SETUP.CLS_CONF_PRC.getPrcIndiv(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
                {
                    // Both flags are derived from the same ProcessAll setting through two
                    // different getters, so each can be true on its own.
                    bPrcAll = true;
                }
                //  Average
                if (CLS_SETUP.CLS_CONF_PRC.getPrcAverage(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll))
                {
                    bPrcAve = true;
                }


                //--------------------
                // Output
                //--------------------

                // ピクセルピッチ
                this.cmbAveMulti_SetIndex(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixelPitch);

                // 規格化設定
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.NormFlg > 0)
                {
                    // Normalization has two exclusive sources. With UseFactor on, the multiplier
                    // becomes the factor value. Otherwise it comes from file settings: sub-dark,
                    // dark count, thickness and multiplier.
                    bNormalize = true;

                    // ２次元強度(補正係数)指定
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseFactor > 0)
                    {
                        bUseFactor = true;
                        // In factor mode the same Multiplier value fills dUseFactor, while
                        // dMultipleFactor keeps its default of 1.
                        dUseFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.Multiplier;
                    }
                    else
                    {
                        // 暗電流減算処理(サンプル画像データ減算)
                        iSubDarkIdx = 0;
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SubDark > 0)
                        {
                            // This path sets only index 0 or 1. For example, SubDark equal to 3
                            // still gives 1.
                            iSubDarkIdx = 1;
                        }

                        // 暗電流測定ファイル
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseDarkCount > 0)
                        {
                            bUseDark = true;
                            // With a dark count file, the manual dark factor is forced to 0.
                            // Without one, the configured DarkFactor is used. For example,
                            // UseDarkCount 0 and DarkFactor 5 give bUseDark false and a dark
                            // factor of 5.
                            dDarkFactor = 0d;
                        }
                        else
                        {
                            bUseDark = false;
                            dDarkFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.DarkFactor;
                        }

                        // Thickness and multiplier are read only in file mode. Factor mode keeps
                        // the defaults 0.1 and 1 in those boxes.
                        dSampleThickness = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleThickness;
                        dMultipleFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.Multiplier;
                    }
                }

                // 範囲リスト
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range != null)
                {
                    // Range(Tth/Q/AxR)
                    this.DgvClear(dgvAveRangeList);
                    
                    // Only ranges whose Process value is nonzero are copied into the working list,
                    // so disabled entries are dropped from the grid.
                    ARR_RANGE_LIST.Clear();
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Count; i++)
                    {
                        if (!CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i].Process.Equals(0))
                        {
                            ARR_RANGE_LIST.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i]);
                        }
                    }

                    //Eiger Target
                    _EigerRangeList.Clear();
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange.Count; i++)
                    {
                        if (!CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange[i].Process.Equals(0))
                        {
                            _EigerRangeList.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange[i]);
                        }
                    }

                    // UI部更新
                    this.dgvAveRangeList_Set();
                }

                // Facility
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId.Length > 0)
                {
                    // The facility lookup fills cFacility by ref. The facility is applied only
                    // when the lookup returns true.
                    clsImgAggrPrj.clsFacility cFacility = new clsImgAggrPrj.clsFacility();
                    if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId,
                                          clsImgAggrPrj.emFacilitySearch.ID_NO,
                                          ref cFacility))
                    {
                        m_stAveragingInfo.Facility = cFacility;
                        // Array.IndexOf compares with Equals. The combo index is found only if the
                        // looked-up object equals an entry of the facility list; otherwise it
                        // stays -1.
                        iFacilityIdx  = System.Array.IndexOf(CLS_SETUP.CLS_CONF_PRC.FACILITY_INFO.Facility.ToArray(),
                                                                                                    cFacility);
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.NormCol.Length > 0)
                        {
                            // The normalization column index is resolved against the found
                            // facility's counter files.
                            iNormColIdx = cFacility.indexOfCounterFileToId(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.NormCol);
                        }

                        // Fills the counter file combo for this facility. The reference file
                        // search below depends on it, since it scans cmbAveCounterFile items.
                        this.SetControlAveCounterFile(cFacility);
                    }
                }

                // Ref. file
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleCounterNo.Length > 0 && cmbAveCounterFile.Items.Count > 0)
                {
                    // Selects the first counter file item whose text exactly matches the
                    // configured sample counter number. With no match, the index stays -1.
                    for (int i = 0; i < cmbAveCounterFile.Items.Count; i++)
                    {
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleCounterNo.Equals(cmbAveCounterFile.Items[i].ToString()))
                        {
                            iRefFileIdx = i;
                            break;
                        }
                    }
                }

                // 設定内容を反映
                this.txtAveInputPath.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;
                this.txtAveMaskFile.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
                this.ckbPrcAllIndiv.Checked = bPrcAll;
                this.ckbPrcAllAve.Checked = bPrcAve;
                // The Eiger target checkboxes mirror the same two process flags as the plain-file
                // checkboxes.
                this.chkPrcEigerTargetIndiv.Checked = bPrcAll;
                this.chkPrcEigerTargetAll.Checked = bPrcAve;
                this.txtPrcAllAve.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName;
                this.txtAveOutputPath.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder;
                this.txtPrcEigerFilter.Text = EigerMasterFilter;
                this.ckbNormlize.Checked = bNormalize;
                this.rdbUseFactor.Checked = bUseFactor;
                // The radio states follow from the flags. For example, normalization on with the
                // factor off checks rdbUseFile. With normalization off, all four radios are
                // unchecked.
                this.rdbUseFile.Checked = bNormalize && !bUseFactor;
                this.rdbNonDark.Checked = bNormalize && !bUseDark;
                this.rdbUseDark.Checked = bNormalize && bUseDark;
                // These decimal casts throw if a configured double is outside the decimal range,
                // or outside the numeric box's allowed range.
                this.ntbUseFactor.Value = (decimal)dUseFactor;
                this.ntbSampleThickness.Value = (decimal)dSampleThickness;
                this.ntbMultipleFactor.Value = (decimal)dMultipleFactor;
                // The handler is detached while the index is set, so loading does not run
                // cmbSubDark_SelectedIndexChanged. It is attached again right after.
                this.cmbSubDark.SelectedIndexChanged -= new System.EventHandler(this.cmbSubDark_SelectedIndexChanged);
                this.cmbSubDark.SelectedIndex = iSubDarkIdx;
                this.cmbSubDark.SelectedIndexChanged += new System.EventHandler(this.cmbSubDark_SelectedIndexChanged);
                this.ntbAveAbsAverage.Value = (decimal)dDarkFactor;
                // The normalization column is cleared before the facility is selected and set only
                // afterwards, so the stored column index is applied after any change the facility
                // selection causes.
                this.cmbNormCol.SelectedIndex = -1;
                this.cmbFacility.SelectedIndex = iFacilityIdx;
                this.cmbNormCol.SelectedIndex = iNormColIdx;
                this.cmbAveCounterFile.SelectedIndex = iRefFileIdx;
                // OutputType is used directly as an index into the CONFIG_OUTPUT_TYPE items added
                // at the start of this method.
                this.cmbAveOutCol.SelectedIndex = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType;

                // 取込み検出器情報を表示
                if (m_stCalibrationDetector.dPxWidth > 0)
                {
                    // Detector info is applied only for a positive pixel width. This call also
                    // decides IsHdfData, which the file list branch below reads.
                    this.SetAveDetectorInfo(m_stCalibrationDetector.sImgExtension, m_stCalibrationDetector.dPxWidth, m_stCalibrationDetector.dPxHeight);
                }

                // カウンターファイル
                SetCounterFile(emCategoryMode.Average);

                // スタックリスト部イベント設定
                this.dgvAveRangeList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAveRangeList_CellValueChanged);

                // apply選択項目を初期化
                this.DgvClearSelection(dgvAveRangeList);

                // The category grid header reads "Item" for HDF data and "File" otherwise. The
                // matching list is built for the chosen mode.
                this.dgvCategory_Set();
                string header = "File";
                if (IsHdfData)
                {
                    header = "Item";
                    this.dgvImageEiger_SetItem();        // HDFファイル一覧作成
                }
                else
                {
                    this.lstImageFile_SetItem();        // 画像ファイルリストビュー作成
                }
                this.dgvCategory.Columns[(int)emColumnIndexCategoryAve.FILE_NAME].HeaderText = header;

                // The loaded input path is kept as the previous path.
                BEFORE_INPUT_PATH = this.txtAveInputPath.Text;
                // The Eiger target list is reloaded only for a non-empty input path. Its selection
                // is then cleared so that no row starts selected.
                if (this.txtAveInputPath.Text.Length > 0)
                {
                    this.btnPrcEigerTargetReload_Click(null, null);
                    clsImgAggrPrj.clsGuiUtil.dgv_ClearSelection(dgvPrcEigerTargetFile);
                }
            }
            catch (System.Exception ex)
            {
                string   sErr;
                sErr = "Err LoadAveraging: " + ex.Message + "\r\n\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
            }
        }


        // Averagingタブの検出器情報の反映処理
        private void SetAveDetectorInfo(string sFileExt, double dPixWidth, double dPixHeight)
        {
            // Called from another thread, the method forwards its three arguments through Invoke
            // and returns, so the label and layout changes run on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Delegate_SetAveDetectorInfo(SetAveDetectorInfo),
                                          sFileExt, dPixWidth, dPixHeight);
                return;
            }

            // Only the width is kept as the averaging pixel pitch. The height argument is not used
            // in this method.
            m_dAvePixPitch = dPixWidth;

            // 配置されている検出器情報を表示
            string str;
            // For example, a width of 0.075 produces the label "0.075 [mm/px] *".
            str = string.Format("{0} [mm/px] *",
                                dPixWidth);

            this.lblAvePixcel.Text = str;
            // Places the pitch label right after the pixel label, and the multiplier combo 15
            // pixels after that. For example, a pixel label with Left 10 and Width 100 puts the
            // pitch label at 110; a pitch label 40 wide then puts the combo at 165.
            this.lblAvePitch.Left = this.lblAvePixcel.Left + this.lblAvePixcel.Width;
            this.cmbAveMulti.Left = this.lblAvePitch.Left + this.lblAvePitch.Width + 15;

            // The old HDF state is saved so that a change of mode can be detected after the
            // extension check.
            bool bExBefore = IsHdfData;
            IsHdfData = false;
            // HDF mode is on when the extension exactly matches any entry of HDF_FILE_EXT. The
            // Equals comparison is case-sensitive, so a differently cased extension counts as
            // non-HDF.
            for (int i = 0; i < HDF_FILE_EXT.Length; i++)
            {
                if (sFileExt.Equals(HDF_FILE_EXT[i]))
                {
                    IsHdfData = true;
                }
            }

            // Switching between HDF and plain images discards data tied to the old mode. That
            // covers counter items, dark, air and cell files, the reference file, both range
            // lists, and the stored ranges and categories in the configuration.
            if (!bExBefore.Equals(IsHdfData))
            {
                // Clear Dark before choice
                m_cCategoryData.ClearCounterDataItem();
                
                // Each category is cleared, and the other controls are told, only when it
                // currently holds files.
                if(m_cCategoryData.DarkData.FileCount > 0)
                {
                    m_cCategoryData.DarkData.ClearFile();
                    m_cCategoryData.DarkData.CounterFile = "";
                    m_cCategoryData.DarkData.CounterNo = "";
                    this.SendCategoryDataToOtherControl(m_cCategoryData.DarkData, emTabMainIndex.Detector);
                }
                if(m_cCategoryData.AirData.FileCount > 0)
                {
                    m_cCategoryData.AirData.ClearFile();
                    m_cCategoryData.AirData.CounterFile = "";
                    m_cCategoryData.AirData.CounterNo = "";
                    this.SendCategoryDataToOtherControl(m_cCategoryData.AirData, emTabMainIndex.Detector);
                }
                if(m_cCategoryData.CellData.FileCount > 0)
                {
                    m_cCategoryData.CellData.ClearFile();
                    m_cCategoryData.CellData.CounterFile = "";
                    m_cCategoryData.CellData.CounterNo = "";
                    this.SendCategoryDataToOtherControl(m_cCategoryData.CellData, emTabMainIndex.Detector);
                }
                // Ref. file
                this.SendCounterFileToOtherControl(null ,emTabMainIndex.Detector);
                // Range(Tth/Q/AxR)
                ARR_RANGE_LIST.Clear();
                _EigerRangeList.Clear();
                clsImgAggrPrj.clsGuiUtil.dgv_Clear(dgvAveRangeList);
                // 設定リセット
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.EigerRange.Clear();
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Clear();

            }

            // The plain-file controls and the HDF controls are shown and enabled as exact
            // opposites, so only one set is usable at a time.
            this.lstImageFile.Visible = !IsHdfData;
            this.lstImageFile.Enabled = !IsHdfData;
            this.dgvImageEiger.Visible = IsHdfData;
            this.dgvImageEiger.Enabled = IsHdfData;
            this.lstAveRangeItem.Visible = !IsHdfData;
            this.lstAveRangeItem.Enabled = !IsHdfData;
            this.lblAveFileNum.Visible = !IsHdfData;
            this.dgvAveRangeEiger.Visible = IsHdfData;
            this.dgvAveRangeEiger.Enabled = IsHdfData;

            string header = "File";
            if (IsHdfData)
            {
                header = "Item";
            }
            // The range grid column header follows the same "Item"/"File" rule as the category
            // grid.
            this.dgvAveRangeList.Columns[(int)emAveRangeListColumn.File].HeaderText = header;

            // The HDF process group and the plain process group are swapped the same way.
            grpPrcEigerAll.Visible = IsHdfData;
            grpPrcEigerAll.Enabled = IsHdfData;
            grpPrcAll.Visible = !IsHdfData;
            grpPrcAll.Enabled = !IsHdfData;

        }

        /// <summary>
        /// Rewires the input path box and its browse button for HDF mode, which picks a file, or
        /// plain mode, which picks a directory. The group title changes to match.
        /// </summary>
        private void SetAveHdfObject(bool bHdf)
        {
            string sData = "";
            if (bHdf)
            {
                sData = "Data file";
                // Both handlers are removed before one is added. Removing a delegate that was
                // never attached does nothing, so exactly one DragDrop handler remains whatever
                // the previous state was.
                this.txtAveInputPath.DragDrop -= new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
                this.txtAveInputPath.DragDrop -= new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
                this.txtAveInputPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
                // The browse button is rewired the same way, leaving exactly one Click handler.
                this.btnAveInBrowse.Click -= new System.EventHandler(btnPathBrowse_Click);
                this.btnAveInBrowse.Click -= new System.EventHandler(btnFileBrowse_Click);
                this.btnAveInBrowse.Click += new System.EventHandler(btnFileBrowse_Click);
            }
            else
            {
                sData = "Data path";
                this.txtAveInputPath.DragDrop -= new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
                this.txtAveInputPath.DragDrop -= new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
                this.txtAveInputPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDir_DragDrop);
                this.btnAveInBrowse.Click -= new System.EventHandler(btnPathBrowse_Click);
                this.btnAveInBrowse.Click -= new System.EventHandler(btnFileBrowse_Click);
                this.btnAveInBrowse.Click += new System.EventHandler(btnPathBrowse_Click);
            }
            this.grpAveData.Text = sData;
        }
        // Subtraction2タブの画面反映処理
        private void LoadSubtraction_2()
        {
            // Detector info is set before the tab data, and the tab gets a fresh array copy of the
            // counter file list.
            this.uclSub2.SetDetectorInfo(m_stCalibrationDetector);
            this.uclSub2.Set_TabSubtract2(m_cCategoryData, m_arrCounterFile.ToArray());
        }

        // Subtraction3タブの画面反映処理
        private void LoadSubtraction_3()
        {
            // Same order for Subtraction3: detector info first, then the category data and a copy
            // of the counter files.
            this.uclSub3.SetDetectorInfo(m_stCalibrationDetector);
            this.uclSub3.Set_TabSubtract3(m_cCategoryData, m_arrCounterFile.ToArray());
        }

        // AbsoluteW汎用タブの画面反映処理
        private void LoadAbsW()
        {
            // Same order for the absolute tab control.
            this.uclCtrlW.SetDetectorInfo(m_stCalibrationDetector);
            this.uclCtrlW.Set_TabAbs(m_cCategoryData, m_arrCounterFile.ToArray());
        }
        // Normalize汎用タブの画面反映処理
        private void LoadAbsGc()
        {
            // Same order for the normalization control.
            this.uclCtrlGc.SetDetectorInfo(m_stCalibrationDetector);
            this.uclCtrlGc.Set_TabAbs(m_cCategoryData, m_arrCounterFile.ToArray());
        }

        // Inputタブの画面反映処理
        private void LoadInput()
        {
            try
            {
                // 検出器
                lblDetector_SetText(emTabMainIndex.Averaging, m_stCalibrationDetector);

                // The detector name and the value named s置換 are both filled by ref from the
                // detector id.
                string s置換 = "",
                    sType = "",
                    sName = "";
                CLS_SETUP.GetDetectorName(this.m_stCalibrationDetector.sId,
                    ref sName, ref s置換);

                sType = this.GetDetectorFileType(this.m_stCalibrationDetector.sImgExtension);

                // If the name, s置換 or the file type is empty, the method returns early. In that
                // case m_stAveParam keeps its old values and the plot control is not updated.
                if (sName.Length == 0 || s置換.Length == 0 || sType.Length == 0)
                {
                    return;
                }
                // For example, a detector named A with file type B gives "A (B)".
                m_stAveParam.sDetectorName = sName + " (" + sType + ")";

                m_stAveParam.sDetectorModel = CLS_SETUP.GetDetectorModel(this.m_stCalibrationDetector.sModel,
                        this.m_stCalibrationDetector.lWidth,
                        this.m_stCalibrationDetector.lHeight);

                // The center is converted from double to float for the PointF.
                m_stAveParam.pfCenter = new System.Drawing.PointF((float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X,
                                                                        (float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y);

                m_stAveParam.dWavelength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength;
                m_stAveParam.dDistance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance;

                m_stAveParam.dHorizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH;
                m_stAveParam.dVertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV;

                // The settings are sent with false as the second argument, after every field above
                // is set.
                this.uclPlt.SetAverageSetting(m_stAveParam, false);

            }
            catch (System.Exception ex)
            {
                string   sErr;
                sErr = "Err LoadInput: " + ex.Message + "\r\n\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
            }
           
            // The method returns the same way whether it finished, returned early or logged an
            // error.
            return;
        }

        // Detector画面(cmbDetcName, cmbDetcModel, cmbDetcFileType)を表示する
        private bool LoadCmbDetector()
        {
            // Returns false only when an exception was caught. A missing or unmatched
            // configuration still returns true, with nothing selected.
            bool bCheck = true;
            string[] sDetcExt = null;

            try
            {
                // Nothing is selected unless a file type is configured.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType != null &&
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length > 0)
                {
                    // 形式を表示
                    int iIdx = GetCmbIdxFileType(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType);
                    // A negative index means the configured type is not in the detector list. Then
                    // no name, model or extension is selected.
                    if (iIdx >= 0)
                    {
                        // The device object read here is not used further in this method.
                        clsImgAggrPrj.clsFileType cDevice
                                            = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iIdx];

                        // 機種を表示
                        if (this.cmbDetcName.Items.Count > 0)
                        {
                            // The same iIdx selects the detector name, which is valid because
                            // LoadDetector adds names in FileType order. The selected indices are
                            // also kept in m_stBeforeCmbValueArr as the previous selection.
                            cmbSelectIndex(cmbDetcName, iIdx);
                            m_stBeforeCmbValueArr.iName = iIdx;
                            if (iIdx != -1)
                            {
                                // 型を表示
                                int iDecIdx = GetCmdIdxDecType(iIdx, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType);
                                // The model is selected only when the configured detector type is
                                // found for this detector.
                                if (iDecIdx >= 0)
                                {
                                    cmbSelectIndex(cmbDetcModel, iDecIdx);
                                    m_stBeforeCmbValueArr.iModel = iDecIdx;
                                }

                                // Only a custom detector type takes its width and height from the
                                // configuration. Other types keep the boxes' current values.
                                if (CLS_SETUP.CLS_CONF_PRC.checkDetectorTypeCustom(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType))
                                {
                                    // From another thread, each size value is set through its own
                                    // Invoke call. On the UI thread both are set directly.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                        {
                                            ntbDetcWidth.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
                                        }));
                                        this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                        {
                                            ntbDetcHeight.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;
                                        }));
                                    }
                                    else
                                    {
                                        ntbDetcWidth.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
                                        ntbDetcHeight.Value = (decimal)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;
                                    }
                                }

                                // 拡張子を表示
                                sDetcExt = new string[m_sDetcImgExtension.Length];
                                // The extension list is copied into a local array, and the search
                                // runs on the copy.
                                System.Array.Copy(m_sDetcImgExtension, sDetcExt, m_sDetcImgExtension.Length);

                                if (sDetcExt != null)
                                {
                                    string sExt = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Trim();
                                    // A blank extension, after trimming, leaves the file type
                                    // selection unchanged.
                                    if (sExt.Length > 0)
                                    {
                                        // IndexOf returns -1 when the extension is not in the
                                        // list, and that -1 is passed to cmbSelectIndex and stored
                                        // as the previous selection.
                                        int iTemp = System.Array.IndexOf(sDetcExt, sExt);
                                        cmbSelectIndex(cmbDetcFileType, iTemp);
                                        m_stBeforeCmbValueArr.iFileType = iTemp;
                                    }
                                }
                            }
                        }
                    }
                }
             }
            catch (System.Exception ex)
            {
                // The exception is logged with its stack trace and the method reports failure.
                string   sErr;
                sErr = "Err LoadCmbDetector: " + ex.Message + "\r\n\r\n" + ex.StackTrace;
                CLS_LOG.HandleMessage(sErr, true, true, m_bDebug);
                bCheck = false;
            }

            sDetcExt = null;
            return bCheck;
        }

        // Detectorタブ 表示
        private void SetTab_Detector()
        {
            // Shows the detector panel and sets the plot control to no plot mode.
            this.pnlDetcBack.Visible = true;
            // Plotタブ PlotMode変更
            uclPlt.SetPlotMode(emPlotMode.None, emSubtractType.None);
        }

        // 設定対象のタブがMaskまたはCalibrationタブの場合の画面反映処理
        private void SetTab_MaskCalibration(int iTab)
        {
            // Suspends drawing of the picture control while its state is reset. The matching
            // EndUpdate comes before the plot mode change.
            clsImgAggrPrj.clsGuiUtil.BeginUpdate(this.uclPict);

            // image描画用user ctrl: 表示を有効化
            this.uclPict.Visible = true;
            this.uclPict.Enabled = true;

            // Tab 1 shows the mask panel and tab 2 the calibration panel. Any other value shows
            // neither panel but still resets the reference display below.
            switch (iTab)
            {
                case 1:
                    this.pnlMskBack.Visible = true;
                    break;
                case 2:
                    this.pnlCalBack.Visible = true;
                    break;
            }

            // The handler is detached while the box is unchecked, so resetting it does not run
            // ckbRefDisplay_CheckedChanged. It is attached again right after.
            this.ckbRefDisplay.CheckedChanged -= new System.EventHandler(this.ckbRefDisplay_CheckedChanged);
            this.ckbRefDisplay.Checked = false;
            this.ckbRefDisplay.CheckedChanged += new System.EventHandler(this.ckbRefDisplay_CheckedChanged);
            // Survey point display is turned off and redraw is disabled until a reference display
            // is chosen again.
            this.ckbRefSurveyPoint.Checked = false;
            this.btnRefRedraw.Enabled = false; ;

            // インジケータ更新
            this.uclPict.RangeRingFlg = false;
            // The range ring flag is turned off and its list emptied before DrawRefineRing is
            // called with false.
            this.uclPict.ARR_RANGERING.Clear();
            DrawRefineRing(false);

            // Drawing resumes once the rings are cleared. Then the plot control is set to no plot
            // mode, as on the Detector tab.
            clsImgAggrPrj.clsGuiUtil.EndUpdate(this.uclPict);

            // Plotタブ PlotMode変更
            uclPlt.SetPlotMode(emPlotMode.None, emSubtractType.None);
        }
    }
}
