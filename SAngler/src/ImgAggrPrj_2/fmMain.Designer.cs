using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Private event & method

        private void tmAutoShow_Tick(object sender, EventArgs e)
        {
            lblAutoStatus.Visible = AUTORUN_SHOW;
            if (AUTORUN_SHOW) {
                this.tmAutoShow.Interval = AUTORUN_STR_SHOW;
            }
            else {
                this.tmAutoShow.Interval = AUTORUN_STR_HIDE;
            }
            AUTORUN_SHOW = !AUTORUN_SHOW;
        }

        // 画面サイズ変更
        private void fmMain_SizeChanged(object sender, EventArgs e)
        {
            int WIDTH = this.Width - UCL_WIDTH;
            uclPict.Left  = WIDTH;
            uclPlt.Left   = WIDTH;
            uclAna.Left   = WIDTH;
            uclAbs.Left = WIDTH;

            pnlDebug.Width = this.Width - (pnlDebug.Left + 16);
            txtDebug.Width = pnlDebug.Width - 20;
            btnDebClear.Left = pnlDebug.Width - 163;
            btnDebClose.Left = pnlDebug.Width - 88;
        }

        // 終了処理
        private void fmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            string MSTR = "";
            string FUNCTION_NAME = "";
            bool BLN = false;
            if (m_bLinkage) {
                tmLinkageInterval.Enabled = false;
                tmLinkageTimeout.Enabled = false;

                CLS_AUTO = null;
                return;
            }

            if (CLS_SETUP.AUTORUN_ON)
            {
                if (CLS_COMMON.showMsg("In autorun mode waiting, quit?", MSG_BUTTON.YESNO) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // ﾒﾓﾘ監視Timer OFF
            this.tmMemory.Enabled = false;
            this.tmAutoShow.Enabled = false;

            string PATH = CLS_COMMON.chkPathEnd(Application.StartupPath);

            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.PreviousSetting == 0)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO = new clsConfig();
            }

            FUNCTION_NAME = " - SaveConfig ...";
            CLS_LOG.WriteOneLine("-->> SaveConfig Start.");
            BLN = CLS_SETUP.CLS_CONF_PRC.saveConfig(PATH);
            if (!BLN)
            {
                MSTR = "failed to save the configuration file.\r\n";
                MSTR += "[" + CLS_SETUP.CLS_CONF_PRC.getErrMsg() + "]";
                CLS_COMMON.showMsg(MSTR);
                CLS_LOG.WriteOneLine(FUNCTION_NAME + "NG.");
            }
            else
            {
                CLS_LOG.WriteOneLine(FUNCTION_NAME + "OK.");
            }
            
            CLS_LOG.WriteOneLine("<<-- SaveConfig End.");
        }

        // 後処理
        private void fmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 終了ﾌﾗｸﾞ <一連の処理がすべて終わった事を明示>
            CLS_SETUP = null;
            CLS_COMMON = null;

            // Log
            CLS_LOG.Close();
            CLS_LOG.Dispose();
            CLS_LOG = null;

            // ﾏｽｸ画像を開放
            if (this.pbxMsk.Image != null) {
                this.pbxMsk.Image.Dispose();
                this.pbxMsk.Image = null;
            }

            if (this.dgSubCellFile != null) {
                this.dgSubCellFile.Dispose();
            }
            if (this.dgSubBkFile != null) {
                this.dgSubBkFile.Dispose();
            }
            if (this.dgSmplFile != null) {
                this.dgSmplFile.Dispose();
            }
        }

        // 画面表示完了
        private void fmMain_Shown(object sender, EventArgs e)
        {
            if (m_bLinkage) {
                if (m_bAutoStartNg) {
                    // --> Auto Exit
                    this.Close();
                    return;
                }
                m_emLinkageStatus = emLinkageStatus.CheckDirectory;
                this.tmLinkageInterval.Enabled = true;
                this.tmLinkageTimeout.Enabled = true;
            }
        }
        #region 解析List
        #region Button
        // ﾃﾞｰﾀ解析：Ln y
        private void btnAnaLnY_Click(object sender, EventArgs e)
        {
            string MSTR = "";

            // List CHK
            if (!fChkAnalysisLn(this.ARR_ANALYSIS_LIST.ToArray(), ref MSTR)) {
                CLS_COMMON.showMsg(MSTR);
                return;
            }

            // [Analysis Window] Data
            clsAnaFrmInfo INFO = new clsAnaFrmInfo();
            INFO.emClass = emAnaPltMode.Log;
            INFO.sName = CLS_ANAPLT.getListName(INFO.emClass);
            INFO.arrFile = new List<string>(this.ARR_ANALYSIS_LIST);

            // [Analysis Window] ｱﾌﾟﾘ起動<分析用処理>
            fAddFrmAnaPlt(INFO);
        }

        // ﾃﾞｰﾀ解析：Kratky Plot
        private void btnAnaKratky_Click(object sender, EventArgs e)
        {
            string MSTR = "";

            // List CHK
            if (!fChkAnalysisLn(this.ARR_ANALYSIS_LIST.ToArray(), ref MSTR)) {
                CLS_COMMON.showMsg(MSTR);
                return;
            }

            // [Analysis Window] Data
            clsAnaFrmInfo INFO = new clsAnaFrmInfo();
            INFO.emClass = emAnaPltMode.Kratky;
            INFO.sName = CLS_ANAPLT.getListName(INFO.emClass);
            INFO.arrFile = new List<string>(this.ARR_ANALYSIS_LIST);

            // [Analysis Window] ｱﾌﾟﾘ起動<分析用処理>
            fAddFrmAnaPlt(INFO);
        }

        // ﾃﾞｰﾀ解析：Guinier Plot
        private void btnAnaGuinier_Click(object sender, EventArgs e)
        {
            string MSTR = "";

            // List CHK
            if (!fChkAnalysisLn(this.ARR_ANALYSIS_LIST.ToArray(), ref MSTR)) {
                CLS_COMMON.showMsg(MSTR);
                return;
            }

            // [Analysis Window] Data
            clsAnaFrmInfo INFO = new clsAnaFrmInfo();
            INFO.emClass = emAnaPltMode.Guinier;
            INFO.sName = CLS_ANAPLT.getListName(INFO.emClass);
            INFO.arrFile = new List<string>(this.ARR_ANALYSIS_LIST);

            // [Analysis Window] ｱﾌﾟﾘ起動<分析用処理>
            fAddFrmAnaPlt(INFO);
        }

        // List Clear
        private void btnAnaListClear_Click(object sender, EventArgs e)
        {
            if (this.ARR_ANALYSIS_LIST.Count == 0) { return; }
            if (CLS_COMMON.showMsg("Analysis list clear?", MSG_BUTTON.YESNO) == DialogResult.Yes) {
                this.ARR_ANALYSIS_LIST.Clear();
                this.lstAnaList.Items.Clear();
                this.lblAnaListNum_SetText(0, true);
            }
        }

        // Delete
        private void btnAnaLnDelete_Click(object sender, EventArgs e)
        {
            if (this.ARR_ANALYSIS_LIST.Count == 0) { return; }

            int iIDX = this.lstAnaList.SelectedIndex;
            if (iIDX == -1) { return; }
            this.lstAnaList_Delete(iIDX);

            // ﾌｫｰｶｽ
            this.lstAnaList.Focus();

            if (this.lstAnaList.Items.Count > 0) {
                if (this.lstAnaList.Items.Count <= iIDX) {
                    // --> item末尾を選択時<1以上の数値持ち>
                    iIDX = 0;
                }
                this.lstAnaList.SelectedIndex = iIDX;
                this.ANALYSIS_BEF_IDX = iIDX;
            }
            this.lblAnaListNum_SetText(this.ARR_ANALYSIS_LIST.Count, false);
        }
        #endregion
        // 入力ﾌｧｲﾙ数
        private void lblAnaListNum_SetText(int iNum, bool bDef = false)
        {
            string sRtn = "--- file";
            if (!bDef) {
                sRtn = CLS_COMMON.getFileNumStr(iNum);
            }
            this.lblAnaListNum.Text = sRtn;
            this.lblAnaListNum.Left = this.lstAnaList.Left + this.lstAnaList.Width - this.lblAnaListNum.Width;
        }
        #endregion
        // 外部実行ﾌｧｲﾙ
        private void lblOuterExe_SetText()
        {
            string MSTR = DEF_STR;
            if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath.Length > 0 && CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExe.Length > 0) {
                MSTR = CLS_COMMON.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExePath) + CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.GnuplotExe;
            }
            this.lblOuterExe.Text = MSTR;
        }

        #region ToolStripProgressBar

        /// <summary>ﾌﾟﾛｸﾞﾚｽﾊﾞｰ表示最小値・最大値</summary>
        /// <param name="iMax">最大値</param>
        /// <param name="iMin">最小値</param>
        public void tsProgress_Set(int iMax, int iMin)
        {
            this.tsProgress.Minimum = iMin;
            this.tsProgress.Maximum = iMax;
        }

        // ﾌﾟﾛｸﾞﾚｽﾊﾞｰ表示
        private void tsProgress_Visible(bool bVisible)
        {
            this.tsProgress.Visible = bVisible;
        }

        /// <summary>ﾌﾟﾛｸﾞﾚｽﾊﾞｰ更新</summary>
        /// <param name="iValue">現在値</param>
        private void tsProgress_Update(int iValue)
        {
            this.tsProgress.Value = iValue;
            this.Refresh();
            Thread.Sleep(200);      // Max100%表示延長
        }

        #endregion

        #region Autorun

        private void tmLinkageInterval_Tick(object sender, EventArgs e)
        {
            if (CLS_SETUP.AUTORUN_PRC_FLG) {
                return;
            }
            CLS_SETUP.AUTORUN_PRC_FLG = true;
            this.tmLinkageInterval.Stop();
            Console.WriteLine("tmLinkageInterval_Tick ["+ m_emLinkageStatus.ToString() + "]");
            string MSTR = "";
            switch (m_emLinkageStatus) {
                case emLinkageStatus.CheckDirectory:
                    m_bLinkageIntervalEnabled = true;
                    if (this.CLS_AUTO.procCheckImgDir()) {
                        MSTR = "ImgDir Check ...OK.";
                        CLS_LOG.WriteOneLine(MSTR);
                        Console.WriteLine(MSTR);
                        this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder = this.CLS_AUTO.ImgPath;
                        this.CLS_SETUP.FILE_PATH = this.CLS_AUTO.ImgPath;
                        m_emLinkageStatus = emLinkageStatus.FileLoad;
                    }
                    break;
                case emLinkageStatus.FileLoad:
                    if (this.CLS_AUTO.chkFileList(this.CLS_AUTO.ImgPath, true)) {
                        this.tmLinkageTimeout.Enabled = false;
                        m_bLinkageTimeoutEnabled = false;
                        int RTN_CD = this.CLS_AUTO.procAutoAve();
                        if (RTN_CD == 9) {
                            this.tmLinkageInterval.Enabled = false;
                            m_bLinkageIntervalEnabled = false;
                        }
                    }
                    else {
                        MSTR = this.CLS_AUTO.ErrMsg;
                        if (MSTR.Length > 0) {
                            CLS_LOG.WriteOneLine(MSTR);
                        }
                    }
                    break;
            }
            //--> 明示的に二重起動抑止flag開放
            CLS_SETUP.AUTORUN_PRC_FLG = false;
            if (!m_bLinkageIntervalEnabled && !m_bLinkageTimeoutEnabled) {
                switch (m_emLinkageStatus) {
                    case emLinkageStatus.CheckDirectory:
                        break;
                    case emLinkageStatus.FileLoad:
                        this.fLinkageAutorun();
                        break;
                }
            }
            else {
                if (m_bLinkageIntervalEnabled) {
                    this.tmLinkageInterval.Start();
                }
            }
        }

        private void tmLinkageTimeout_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("tmLinkageTimeout_Tick");
            if (CLS_SETUP.AUTORUN_PRC_FLG) {
                this.tmLinkageTimeout.Interval = 2000;
                this.tmLinkageTimeout.Start();
                return;
            }
            this.tmLinkageInterval.Enabled = false;
            this.tmLinkageTimeout.Enabled = false;
            string MSTR = "FileMonitor is timeout.";
            Console.WriteLine(MSTR);
            CLS_LOG.WriteOneLine(MSTR);
            // --> Auto Exit
            this.Close();
        }
        #endregion
        #region Detector

        // Model<選択>
        private void cmbDetectorModel_SelectedIndexChanged()
        {
            this.ntbDetcWidth.Value = 0;
            this.ntbDetcHeight.Value = 0;
            if (this.cmbDetcModel.SelectedIndex != -1) {

                int iNameIDX = this.cmbDetcName.SelectedIndex;
                int iModelIDX = this.cmbDetcModel.SelectedIndex;

                clsDetectorType CLS_DTC_TYPE = this.CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iNameIDX].DetectorType[iModelIDX];

                this.ntbDetcWidth.Value = CLS_DTC_TYPE.Width;
                this.ntbDetcHeight.Value = CLS_DTC_TYPE.Height;

                this.pnlDetcCustom.Enabled = false;
                if (this.CLS_SETUP.CLS_CONF_PRC.checkDetectorTypeCustom(CLS_DTC_TYPE.Id)) {
                    this.pnlDetcCustom.Enabled = true;
                }
            }
            m_stBeforeCmbValueArr.iModel = this.cmbDetcModel.SelectedIndex;
        }

        private void cmbDetcName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_stBeforeCmbValueArr.iName != this.cmbDetcName.SelectedIndex) {
                if (this.cmbDetcName.SelectedIndex != -1) {
                    int IDX = this.cmbDetcName.SelectedIndex;
                    string PIX_SIZE = "(";
                    PIX_SIZE = PIX_SIZE + CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[IDX].PixWidth.ToString() + " x ";
                    PIX_SIZE = PIX_SIZE + CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[IDX].PixHeight.ToString();
                    PIX_SIZE = PIX_SIZE + " [mm/px])";
                    this.lblDetcPxSize.Text = PIX_SIZE;

                    #region Change<Detector File Type>

                    // DetectorModel init
                    this.fInitDetectorModel(IDX);

                    this.cmbDetcModel.SelectedIndex = -1;
                    m_stBeforeCmbValueArr.iModel = -1;
                    this.cmbDetectorModel_SelectedIndexChanged();

                    // DectectorFileType init
                    this.fInitDetectorFileType(IDX);

                    this.cmbDetcFileType.SelectedIndex = -1;
                    m_stBeforeCmbValueArr.iFileType = -1;

                    #endregion
                }
                m_stBeforeCmbValueArr.iName = this.cmbDetcName.SelectedIndex;
            }
        }

        private void cmbDetcModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sMsg = "";
            if (m_stBeforeCmbValueArr.iModel != this.cmbDetcModel.SelectedIndex) {
                this.cmbDetectorModel_SelectedIndexChanged();
            }

            sMsg = sMsg.Trim();
            if (sMsg.Length == 0) {
                sMsg = DEF_STR;
            }
        }

        // 入出力ﾌｧｲﾙ形式
        private void cmbDetcFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region 初期設定入力項目制御

            if (m_stBeforeCmbValueArr.iFileType != this.cmbDetcFileType.SelectedIndex) {
                m_stBeforeCmbValueArr.iFileType = this.cmbDetcFileType.SelectedIndex;
            }
            #endregion
        }

        // 入出力ﾌｧｲﾙ形式
        private void cmbCalDetcFileType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lblDetector_SetText(emSelectTab emSelect, stSetDetector stDetector)
        {
            this.lblDetector_SetText(emSelect, stDetector.sName, stDetector.sModel, stDetector.lWidth, stDetector.lHeight, stDetector.sImgExtension);
        }

        private void lblDetector_SetText(emSelectTab emSelect, string sFileTypeId, string sDetectorTypeId, long lWidth, long lHeight, string sImgExtension)
        {
            string sFileTypeName = DEF_STR;         // Detector名
            string sFileTypeSize = "";              // [mm/px]
            string sDetectorTypeName = DEF_STR;     // Model名
            string sDetectorTypeFileType = DEF_STR; // 入出力ﾌｧｲﾙ形式
            int iFileTypeIdx = -1;

            if (sFileTypeId == null || sDetectorTypeId == null || sImgExtension == null) { return; }

            // Detector名
            if (sFileTypeId.Length > 0) {
                iFileTypeIdx = this.CLS_SETUP.CLS_CONF_PRC.getFileTypeIdx(sFileTypeId);
                clsFileType CLS_FILE_TYPE = this.CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iFileTypeIdx].Clone();
                sFileTypeName = CLS_FILE_TYPE.Name;
                sFileTypeSize = "(" + CLS_FILE_TYPE.PixWidth.ToString("0.#####") + " x " + CLS_FILE_TYPE.PixHeight.ToString("0.#####") + " [mm/px])";
            }

            // 入出力ﾌｧｲﾙ形式
            if (sImgExtension.Length > 0) {
                string MSTR = sImgExtension;
                MSTR = MSTR.Replace(".", "");
                sDetectorTypeFileType = MSTR + " file";
            }

            // Model名
            if (sDetectorTypeId.Length > 0) {
                sDetectorTypeName = this.CLS_SETUP.CLS_CONF_PRC.getDetectorTypeName(sDetectorTypeId);
                sDetectorTypeName += " (" + lWidth.ToString() + " x " + lHeight.ToString() + " [px])";
            }

            switch (emSelect) {
                case emSelectTab.Mask:
                    lblMskDetcName.Text = sFileTypeName + " " + sFileTypeSize;
                    lblMskDetcModel.Text = sDetectorTypeName;
                    lblMskDetcFileType.Text = sDetectorTypeFileType;
                    break;
                case emSelectTab.Calibration:
                    lblCalDetcName.Text = sFileTypeName + " " + sFileTypeSize;
                    lblCalDetcModel.Text = sDetectorTypeName;
                    lblCalDetcFileType.Text = sDetectorTypeFileType;
                    break;
                case emSelectTab.Averaging:
                    lblAveDetcName.Text = sFileTypeName + " (" + sDetectorTypeFileType + ")";
                    lblAveDetcModel.Text = sDetectorTypeName;
                    break;
                case emSelectTab.Abs:
                    lblAbsDetcName.Text = sFileTypeName + " (" + sDetectorTypeFileType + ")";
                    break;
            }
        }
        #endregion
        // ﾌｧｲﾙﾘｽﾄ
        private void lstAbsFile_SetItem(string[] arrFile)
        {
            this.lstAbsImgFile.Items.Clear();
            if (arrFile != null) {
                string MSTR = "";
                for (int i = 0; i < arrFile.Length; i++) {
                    MSTR = CLS_COMMON.getFileName(arrFile[i]);
                    this.lstAbsImgFile.Items.Add(MSTR);
                }
            }

            // ﾌｧｲﾙ数
            this.lblAbsFileNum_SetText(arrFile);
        }

        // ﾌｧｲﾙ数
        private void lblAbsFileNum_SetText(string[] arrFile)
        {
            if (arrFile == null) {
                this.lblAbsFileNum.Text = "--- file";
                return;
            }
            this.lblAbsFileNum.Text = CLS_COMMON.getFileNumStr(arrFile.Length);
            return;
        }

        // ﾃﾞﾊﾞｲｽ選択の設定
        private void btnDetcSet_Click(object sender, EventArgs e)
        {
            string MSTR = "";
            // Detector Chk
            if (!this.fChkDetectorEntry(ref MSTR)) {
                CLS_COMMON.showMsg(MSTR);
                return;
            }
            // 確認
            if (CLS_COMMON.showMsg("Set as the initial value?", MSG_BUTTON.YESNO) == DialogResult.No) {
                return;
            }

            clsFileType CLS_FILE_TYPE = this.CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[this.cmbDetcName.SelectedIndex];

            m_stCalibrationDetector.sName = CLS_FILE_TYPE.Id;
            m_stCalibrationDetector.dPxWidth =  CLS_FILE_TYPE.PixWidth;
            m_stCalibrationDetector.dPxHeight = CLS_FILE_TYPE.PixHeight;
            m_stCalibrationDetector.sModel = CLS_FILE_TYPE.DetectorType[this.cmbDetcModel.SelectedIndex].Id;
            m_stCalibrationDetector.lWidth = (long)this.ntbDetcWidth.Value;
            m_stCalibrationDetector.lHeight = (long)this.ntbDetcHeight.Value;
            m_stCalibrationDetector.sImgExtension = m_sDetcImgExtension[this.cmbDetcFileType.SelectedIndex];

            // Config登録
            this.fSetConfDetector(m_stCalibrationDetector);

            this.lblDetector_SetText(emSelectTab.Mask, m_stCalibrationDetector);
            this.lblDetector_SetText(emSelectTab.Calibration, m_stCalibrationDetector);
            this.lblDetector_SetText(emSelectTab.Averaging, m_stCalibrationDetector);
            this.lblDetector_SetText(emSelectTab.Abs, m_stCalibrationDetector);

            // [Abs correction]init表示
            this.fInitAbs();

            // [Abs correction]制御
            this.fLoadAbs();
        }

        // 対象ﾌｧｲﾙのPathのﾌｫｰｶｽ喪失
        private void txtAbsImgPath_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);

            string PATH = this.txtAbsImgPath.Text.Trim();
            if (PATH.Length > 0)
            {
                if (CLS_COMMON.chkDirExists(PATH))
                {
                    if (!PATH.Equals(m_sAbsBeforeImgPath)) {
                        // --> 初期状態へ
                        this.lstAbsImgFile.Items.Clear();

                        // 変更前を保持
                        m_sAbsBeforeImgPath = PATH;
                    }
                }
                else {
                    // --> 初期状態へ
                    this.lstAbsImgFile.Items.Clear();

                    // 変更前を保持
                    m_sAbsBeforeImgPath = PATH;
                }
            }
        }
        
        // ﾌｧｲﾙ選択のﾌｫｰｶｽ喪失
        private void txtAbsCntFile_Leave(object sender, EventArgs e)
        {
            control_Leave(sender, e);

            string PATH = this.txtAbsCntFile.Text.Trim();
            if (PATH.Length > 0)
            {
                if (CLS_COMMON.chkFileExists(PATH))
                {
                    string EXTENSION = CLS_COMMON.getFileExtension(PATH);
                    if (!EXTENSION.Equals(m_sAbsBeforeCntExtension)) {
                        // 選択肢を初期化
                        m_stAbsCmbTargetArr = null;
                        this.cmbAbsTarget.BeginUpdate();
                        this.cmbAbsTarget.Items.Clear();
                        this.cmbAbsTarget.Text = DEF_STR;
                        this.cmbAbsTarget.SelectedIndex = -1;
                        this.cmbAbsTarget.EndUpdate();

                        // 設備IDを初期化
                        this.lblAbsFacId.Text = DEF_STR;

                        // 選択肢に登録
                        if (EXTENSION.Length > 0) {
                            clsFacility CLS_FAC = new clsFacility();
                            CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(EXTENSION, emFacColumn.Extension, ref CLS_FAC);
                            
                            if (CLS_FAC != null && EXTENSION.Equals(CLS_FAC.Extension)) {
                                this.lblAbsFacId.Text = CLS_FAC.Id;
                                this.cmbAbsTarget_SetItem(CLS_FAC);
                            }
                        }

                        // 変更前を保持
                        m_sAbsBeforeCntExtension = EXTENSION;
                    }
                }
                else {
                    // 選択肢を初期化
                    m_stAbsCmbTargetArr = null;
                    this.cmbAbsTarget.BeginUpdate();
                    this.cmbAbsTarget.Items.Clear();
                    this.cmbAbsTarget.Text = DEF_STR;
                    this.cmbAbsTarget.SelectedIndex = -1;
                    this.cmbAbsTarget.EndUpdate();

                    // 変更前を保持
                    m_sAbsBeforeCntExtension = "";
                }
            }
        }

        // DetcParamの入出力<厚さ>
        private void btnAbsAveSet_Click(object sender, EventArgs e)
        {
            if (CLS_COMMON.showMsg("Set the value in the [Averaging]tab?", MSG_BUTTON.YESNO) == DialogResult.No) {
                return;
            }

            double _dValue = 0.0;
            if (!double.TryParse(this.txtAbsAverage.Text, out _dValue)) {
                return;
            }
            this.ntbAveAbsAverage.Value = (decimal)_dValue;
        }

        // 平均ﾃﾞｰﾀ:CellClick
        private void dgAbsAverage_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView OBJ_DATA_GRID_VIEW = (DataGridView)sender;
            if (e.ColumnIndex == 0) {
                string MSTR = "";
                if (!this.fChkAddAbsFile(ref MSTR)) {
                    CLS_COMMON.showMsg(MSTR);
                    return;
                }
                this.dgAbsAveColButton_Click(e.RowIndex);
            }
        }

        // 平均ﾃﾞｰﾀ:CellClick<ﾌｧｲﾙ指定ﾎﾞﾀﾝ>
        private void dgAbsAveColButton_Click(int iIndex)
        {
            // ﾌｧｲﾙ指定処理へ
            bool bln = this.fEntryAbsFile(iIndex);
            clsAbsDataInfo INFO = null;
            switch (iIndex) {
                case 0:
                    INFO = this.m_cAbsData.DarkData;
                    break;
                case 1:
                    INFO = this.m_cAbsData.AirData;
                    break;
                case 2:
                    INFO = this.m_cAbsData.CellData;
                    break;
                case 3:
                    INFO = this.m_cAbsData.WaterData;
                    break;
            }

            // ﾌｧｲﾙ数表示
            if (bln) {
                this.dgAbsAverage.Rows[iIndex].Cells[3].Value = INFO.FilePath.Length.ToString();
            }
        }

        // 平均一覧の現在ｾﾙ変更
        private void dgAbsAverage_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.dgAbsAverage.CurrentCell != null) {
                int iRow = this.dgAbsAverage.CurrentCell.RowIndex;
                clsAbsDataInfo INFO = null;
                switch (iRow) {
                    case 0:
                        INFO = this.m_cAbsData.DarkData;
                        break;
                    case 1:
                        INFO = this.m_cAbsData.AirData;
                        break;
                    case 2:
                        INFO = this.m_cAbsData.CellData;
                        break;
                    case 3:
                        INFO = this.m_cAbsData.WaterData;
                        break;
                }
                // ﾌｧｲﾙﾘｽﾄの作成
                this.lstAbsFile_SetItem(INFO.FilePath);
            }
        }

        // keydown
        private void dgAbsAverage_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) {
                this.btnAbsAveDelete_Click(sender, e);
            }
        }

        // 平均一覧全消去
        private void btnAbsAveClear_Click(object sender, EventArgs e)
        {
            if (CLS_COMMON.showMsg("Clear data all?", MSG_BUTTON.YESNO) == DialogResult.No) {
                return;
            }

            this.m_cAbsData = new clsAbsDataAll();

            // 一覧ｸﾘｱ
            this.dgAbsAverage.SuspendLayout();
            for (int i = 0; i < this.m_cAbsData.Count; i++) {
                clsAbsDataInfo INFO = null;
                switch (i) {
                    case 0:
                        INFO = this.m_cAbsData.DarkData;
                        break;
                    case 1:
                        INFO = this.m_cAbsData.AirData;
                        break;
                    case 2:
                        INFO = this.m_cAbsData.CellData;
                        break;
                    case 3:
                        INFO = this.m_cAbsData.WaterData;
                        break;
                }
                this.dgAbsAverage_Set(i, INFO);
            }
            this.dgAbsAverage.ResumeLayout(false);

            // ﾌｧｲﾙﾘｽﾄﾎﾞｯｸｽ
            this.lstAbsImgFile.Items.Clear();

            // ﾌｧｲﾙ数
            this.lblAbsFileNum_SetText(null);

            this.dgAbsAverage.ClearSelection();
            this.Refresh();
        }

        // 平均一覧選択行消去
        private void btnAbsAveDelete_Click(object sender, EventArgs e)
        {
            int iIdx = this.dgAbsAverage.CurrentRow.Index;
            if (iIdx < 0 || iIdx >= this.m_cAbsData.Count) { return; }

            clsAbsDataInfo INFO = null;
            emAbsCategory emCate = emAbsCategory.None;
            switch (iIdx) {
                case 0:
                    emCate = emAbsCategory.Dark;
                    break;
                case 1:
                    emCate = emAbsCategory.Air;
                    break;
                case 2:
                    emCate = emAbsCategory.Cell;
                    break;
                case 3:
                    emCate = emAbsCategory.Water;
                    break;
            }
            INFO = this.m_cAbsData.getCategoryAbsData(emCate);

            // 確認
            string sAlphabet = INFO.getIdAlphabetStr(true);
            string MSTR = "Detelte the [" + sAlphabet + "] data?";
            if (CLS_COMMON.showMsg(MSTR, MSG_BUTTON.YESNO) == DialogResult.No) {
                return;
            }

            this.m_cAbsData.initAbsData(emCate);
            INFO = this.m_cAbsData.getCategoryAbsData(emCate);
            this.dgAbsAverage_Set(iIdx, INFO);

            // ﾌｧｲﾙﾘｽﾄﾎﾞｯｸｽ
            this.lstAbsImgFile.Items.Clear();

            // ﾌｧｲﾙ数
            this.lblAbsFileNum_SetText(null);
            
            // 再描画
            this.Refresh();
        }

        // StandardOfstの設定
        public void ntbStandard_SetValue(double dValue)
        {
            this.ntbStandard.Value = (decimal)dValue;
            this.Refresh();
        }
        #endregion
    }
}
