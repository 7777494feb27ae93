/*
 * Fills the combo boxes, masks and calibration inputs behind the main form's mask, calibration and
 * tab screens, and forwards each BackgroundWorker job to its processing method. Mask building
 * keeps two pixel arrays the size of the first loaded image: m_bArrMskTmpValueSet, rebuilt from
 * the threshold and range settings on each Set, and m_bArrMskTmpDrawingSet, taken from the
 * freehand editor. Both arrays are merged into uclPict, the value set first. Many handlers are
 * shared between buttons or check boxes and choose what to act on by comparing the sender's
 * control name with fixed strings, so renaming a designer control changes their behaviour. Redraws
 * wrap uclPict calls between fLockBtn/control_Lock with false and then with true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using clsImgAggrPrj;
using ImgAggrPrj_2;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace ImgAggrPrj_2
{
    /* 影像解析メイン */
    public partial class fmMain : clsInvisibleForm
    {
        /* カウンターファイル名に合わせた、画像ファイルコンボボックスの作成処理 */
        private void cmbAbsTarget_SetItem(clsFacility cFacility)
        {
            // Clearing the array and the items rebuilds both from scratch, so entry i of
            // m_stAbsCmbTargetArr always describes combo item i and the selected index can be used
            // to look up the counter file.
            m_stAbsCmbTargetArr = null;
            // EndUpdate sits in the finally block so the combo box resumes repainting even when
            // filling it fails part way.
            cmbAbsTarget.BeginUpdate();
            cmbAbsTarget.Items.Clear();
            try
            {
                // One entry per counter file. A facility with no counter files gives an empty
                // array and an empty combo box.
                m_stAbsCmbTargetArr = new stCmbAbsTargetInfo[cFacility.CounterFile.Count];
                for (int i = 0; i < cFacility.CounterFile.Count; i++)
                {
                    // The facility id, name and extension are copied into every entry, so each
                    // entry stands alone without a reference back to cFacility.
                    m_stAbsCmbTargetArr[i].sId = cFacility.Id;
                    m_stAbsCmbTargetArr[i].sFacilityName = cFacility.Name;
                    m_stAbsCmbTargetArr[i].sExtension = cFacility.Extension;
                    m_stAbsCmbTargetArr[i].sCountId = cFacility.CounterFile[i].Id;
                    m_stAbsCmbTargetArr[i].sCellName = cFacility.CounterFile[i].Name;
                    // The counter file's Col value is kept as the cell index for that item.
                    m_stAbsCmbTargetArr[i].iCellIndex = cFacility.CounterFile[i].Col;
                    cmbAbsTarget.Items.Add(cFacility.CounterFile[i].Name);
                }
            }
            catch (Exception err)
            {
                // The error is shown to the user and not rethrown. Items added before the failure
                // stay in the combo box.
                string sMsg = "Err: " + err.Message;
                CLS_COMMON.showMsg(sMsg, CLS_DEF.MSGICON.ERROR);
            }
            finally
            {
                cmbAbsTarget.EndUpdate();
            }
        }
   
        /* BackgroundWorkerイベント   一括処理（主メソッドを実行する。）*/
        private void bwAbsCalibration_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each DoWork handler runs on the worker's thread and passes sender and e unchanged to
            // its processing method, so that method receives the same BackgroundWorker and event
            // arguments.
            BackgroundWorker worker = sender as BackgroundWorker;
            fAbsCalibration(sender, e);
        }
        private void bwAbsAverage_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            fAbsAverage(sender, e);
        }
        private void bwAggProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            this.fRunProcess(sender, e);
        }
        private void bwSaveMask_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            this.fSaveMaskData(sender, e);
        }
        private void bwRefCalibration_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            this.fRefCalibrationRev(sender, e);
        }
        private void bwSubtraction_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            fSubtractSample(sender, e);
        }
        private void bwDatAverage_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            fDatAverage(sender, e);
        }
        /* Enter(背景を薄黄色、テキストを黒)、Leave(背景を白)  */
        private void control_refineEnter(object sender, EventArgs e)
        {
            // Sets black text first, then applies the same highlight and focus as control_Enter.
            Control ctrl = (Control)sender;
            ctrl.ForeColor = Color.Black;
            //Text テキスト色
            control_Enter(sender, e);
        }
        private void control_Enter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            ctrl.BackColor = Color.LemonChiffon;
            // Select gives the control focus when the highlight is applied.
            ctrl.Select();
        }
        private void control_Leave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            ctrl.BackColor = SystemColors.Window;
        }
        /* DataGrid  Leave(0a:選択行解除) */
        private void dg_Leave(object sender, EventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            dg.ClearSelection();
        }
        /* nTextBox  Leave(空欄なら値を再表示し、背景を白)  */
        private void ntb_Leave(object sender, EventArgs e)
        {
            NumericUpDown ntb = (NumericUpDown)sender;
            // A blank edit box would show nothing while Value still holds the last number. Writing
            // Value back as text keeps the display and the value in step.
            if (ntb.Text.Trim().Length == 0)
            {
                ntb.Text = ntb.Value.ToString();
            }
            
            control_Leave(sender, e);
        }
        private void ntbCenter_Leave(object sender, EventArgs e)
        {
            // ntb_Leave runs first so that blank text is restored before Value is read below.
            ntb_Leave(sender, e);
            Console.WriteLine("ntbCenter_Leave");
            bool bIsChanged = false;
            double dBuf = 0.0;
            NumericUpDown ntb = (NumericUpDown)sender;
            dBuf = decimal.ToDouble(ntb.Value);

            // The centre is only pushed to the picture when an image is loaded. Otherwise the edit
            // only changes the box.
            if (CLS_SETUP.CLS_IMG_OPE.m_ImgData != null)
            {
                if (ntb.Name.Equals("ntbCenterX"))
                {
                    // BEFORE_CENTER is stored as float, so the new value is compared and then
                    // narrowed. For example, 512.25 is stored unchanged, and the redraw runs only
                    // when the value differs from the stored one.
                    if (BEFORE_CENTER.X != dBuf)
                    {
                        BEFORE_CENTER.X = (float) dBuf;
                        bIsChanged = true;
                    }
                }
                else if (ntb.Name.Equals("ntbCenterY"))
                {
                    if (BEFORE_CENTER.Y != dBuf)
                    {
                        BEFORE_CENTER.Y = (float) dBuf;
                        bIsChanged = true;
                    }
                }

                // The lock and panel calls with false and then true wrap the redraw, the same
                // bracket btnMskDraw_Click uses around image loading.
                if (bIsChanged)
                {
                    this.fLockBtn(false, false);
                    this.uclPict.control_Lock(false);
                    this.uclPict.pnlAction_Show(true);

                    // The centre is set before drawImg and loadImage so the new position shows in
                    // the redraw.
                    this.uclPict.setCenter(BEFORE_CENTER.X, BEFORE_CENTER.Y);
                    this.uclPict.drawImg(Color.Empty);
                    this.uclPict.loadImage();

                    this.fLockBtn(true, false);
                    this.uclPict.control_Lock(true);
                    this.uclPict.pnlAction_Show(false);
                }
            }
        }
        /* ckbをCheck状態元にして、Enableを設定  */
        private void ckb_CheckedChanged(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            Control cInner = null;
            bool blnEnable = false;
            CheckBox ckb;
            RadioButton rdb;
            // The sender's name picks the dependent control. That control's Enabled follows the
            // sender's Checked state, and the sender itself is left as it is.
            switch (ctrl.Name)
            {
                case "ckbMskLess0":
                    cInner = this.pnlMskInc;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbMskGreater":
                    cInner = this.ntbMskGreater;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbMskRange":
                    cInner = this.pnlMskRange;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbRefDisplay":
                    cInner = this.btnRefRedraw;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbAveMask":
                    cInner = this.pnlAveMaskFile;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbPrcUnit_2":
                    cInner = this.pnlAveProcAll;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbStandard":
                    cInner = this.grpAveStandard;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                case "ckbSubPsv":
                    cInner = this.grpSubPsv;
                    ckb = (CheckBox)ctrl;
                    blnEnable = ckb.Checked;
                    break;
                // A radio button raises CheckedChanged both when it is checked and when it is
                // unchecked, so pnlStdEnter and grpStdFile each follow their own button as the
                // user switches between them.
                case "rdbStdEnter":
                    cInner = this.pnlStdEnter;
                    rdb = (RadioButton)ctrl;
                    blnEnable = rdb.Checked;
                    break;
                case "rdbStdFile":
                    cInner = this.grpStdFile;
                    rdb = (RadioButton)ctrl;
                    blnEnable = rdb.Checked;
                    break;
            }
            cInner.Enabled = blnEnable;
        }

        /* CheckBox checkedChanged イベント */
        private void ckbSubPsv_CheckedChanged(object sender, EventArgs e)
        {
            // One check state drives both the cell value file inputs and the comparison group, so
            // they are always enabled or disabled together.
            bool blnCheck = ckbSubPsv.Checked;
            this.dgSubCellFile_SetEnabled(blnCheck);    //Cell値ファイルの入力項目、Enableを設定
            this.grpSubPsv.Enabled = blnCheck;          //Cell値比較開始する・しないのGroupBoxを設定
        }
        /* about close 関連の処理 */
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each string becomes one line of the About dialog. Two empty strings separate each
            // optional block, and each block is added only when its LINKAGE_EXTERNAL_EXE flag is
            // set.
            List<string> lstWriters = new List<string>();
            string sBuf = "";
            sBuf = "Written by T. Example and M. Sample ";
            lstWriters.Add(sBuf);
            sBuf = "Copyright (C) Example Scattering Group, Example Lab, 2015 - ";
            lstWriters.Add(sBuf);
            if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
            {
                lstWriters.Add("");
                lstWriters.Add("");
                sBuf = "This system used GNUPLOT for the calibration process. ";
                lstWriters.Add(sBuf);
                sBuf = "GNUPLOT Copyright (C) 1986 -1993, 1998, 2004, 2007 ";
                lstWriters.Add(sBuf);
                sBuf = "Thomas Williams, Colin Kelley ";
                lstWriters.Add(sBuf);
            }
            if (LINKAGE_EXTERNAL_EXE.bLinkageAtsas)
            {
                lstWriters.Add("");
                lstWriters.Add("");
                sBuf = "This system links the \"autorg.exe\" of ATSAS. ";
                lstWriters.Add(sBuf);
                sBuf = "ATSAS Copyright (C) ATSAS Team, EMBL, ";
                lstWriters.Add(sBuf);
                sBuf = "Hamburg Outstation, 2007-2014 ";
                lstWriters.Add(sBuf);
                sBuf = "If you used \"autorg\", you have to cite: ";
                lstWriters.Add(sBuf);
                sBuf = "Petoukhov <font italic>et al</font>. (2012) <font italic>J. Appl. Cryst.</font> 45. 342-350.";
                lstWriters.Add(sBuf);
                sBuf = @" http://dx.doi.org/10.1107/S0021889812007662 ";
                lstWriters.Add(sBuf);
            }


            // The dialog is modal and is disposed as soon as it closes.
            fmAbout fmAbtForm = new fmAbout(CLS_LOG, APPLICATION, VERSION, lstWriters.ToArray());
            fmAbtForm.Text = "About";
            fmAbtForm.ShowDialog(this);
            fmAbtForm.Dispose();
        }
        /* config カスタマーイベント処理 */
        private void configCustomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The executable name is appended straight onto the path returned by chkPathEnd.
            // Process.Start returns without waiting, so the main form stays usable while the other
            // program runs.
            string sPath = CLS_COMMON.chkPathEnd(Application.StartupPath);
            CLS_LOG.WriteOneLine("-->> ConfigCustom.exe Start.", true);
            Process.Start(sPath + APP_CONFIG_CUSTOM);
        }
        /* configSetting処理 */
        private void configSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is disposed before its result is checked. Only the returned DialogResult
            // is used afterwards.
            fmConf fm = new fmConf(this.CLS_SETUP, this.CLS_LOG);
            fm.Text = "Config Setting";
            DialogResult fResult = fm.ShowDialog(this);
            fm.Dispose();
            if (fResult == DialogResult.OK)
            {
                // After OK, the maximum plot count label, the linkage flags and the external exe
                // label are refreshed from the new settings.
                this.lblAnaNotice.Text = "(MAX " + this.CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AnalysisMaxPlot.ToString() + " files)";
                this.fSetLinkageFlg();
                this.lblOuterExe_SetText();
                bool blnBuf = false;
                // The plot display check box is shown and enabled only while the plotting linkage
                // flag is set.
                if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
                {
                    blnBuf = true;
                }
                this.ckbPltDisplay.Enabled = blnBuf;
                this.ckbPltDisplay.Visible = blnBuf;
            }
        }
        //  Option : 自動実行中はメニュー配下を操作不可にする
        private void optionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This runs on each click of the menu, so the sub-items are re-enabled or disabled
            // from the current AUTORUN_ON value every time the menu opens.
            for (int i = 0; i < this.optionToolStripMenuItem.DropDownItems.Count; i++)
            {
                optionToolStripMenuItem.DropDownItems[i].Enabled = !CLS_SETUP.AUTORUN_ON;
            }
        }
        /* タブインデックス処理 */
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isImage = false;
            bool isPlot = false;
            bool isAnalysis = false;
            bool isAbsolute = false;

            // The cases are fixed tab indexes, so reordering the tabs changes which panel each one
            // shows. Index 0 and any unlisted index leave all four flags false and hide every
            // panel.
            switch (this.tabMain.SelectedIndex)
            {
                case 1:        // 画像確認
                case 2:        // ｷｬﾘﾌﾞﾚｰｼｮﾝ
                    // Entering the image or calibration tab turns the reference ring display off
                    // and empties the ring list, so rings from a previous calibration are not
                    // drawn over the image.
                    if (this.ckbRefDisplay.Checked)
                    {
                        this.ckbRefDisplay.Checked = false;
                        this.uclPict.RANGERING_FLG = false;
                        this.uclPict.ARR_RANGERING.Clear();
                    }
                    isImage = true;
                    break;
                case 3:        // 平均
                case 4:        // 背景差
                    isImage = false;
                    isPlot = true;
                    if (this.tabMain.SelectedIndex == 3)
                    {
                        this.uclPlt.setPlotMode(emPlotMode.Average);
                    }
                    else if (this.tabMain.SelectedIndex == 4)
                    {
                        this.uclPlt.setPlotMode(emPlotMode.Subtract);
                        // Only the subtraction tab reloads its data each time it is selected. The
                        // average tab just switches the plot mode.
                        this.fLoadSubtraction();
                    }
                    break;
                case 5:        // 解析
                    isAnalysis = true;
                    break;
                case 6:        //absolute intensity
                    isAbsolute = true;
                    break;
            }
            // Each panel is both hidden and disabled unless its flag is set, so at most one of the
            // four is active.
            this.uclPlt.Visible = isPlot;
            this.uclPlt.Enabled = isPlot;
            this.uclPict.Visible = isImage;
            this.uclPict.Enabled = isImage;
            if (isImage)
            {
                // On tabs 1 and 2 the check box was just cleared above, so this always passes
                // false.
                this.fDrawRefineRing(this.ckbRefDisplay.Checked);
            }
            this.uclAna.Visible = isAnalysis;
            this.uclAna.Enabled = isAnalysis;
            this.uclAbs.Visible = isAbsolute;
            this.uclAbs.Enabled = isAbsolute;
        }
        private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Cancelling Selecting keeps the current tab for as long as the auto run is on.
            if (CLS_SETUP.AUTORUN_ON)
            {
                e.Cancel = true;  //メイン操作無効
            }
        }
        /* Mask Save/Draw  */
        private void btnMskSave_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            // Save stops without a prompt when validation fails. Any message is left to
            // fChkMskSaveEntry.
            if (!this.fChkMskSaveEntry(ref sErrMsg))
            {
                return;
            }

            if (CLS_COMMON.showMsg("Save Mask Data?", CLS_DEF.MSG_BUTTON.YesNo) == DialogResult.No) 
            {
                return;               // Mask Dataを「ファイル保存」しますか?
            }
            fSetStatuslbl("Mask data saving...");

            string sFilter = "mask file(*.mask)|*.mask";
            string sExtension = "mask";
            string sMaskFile = this.txtMskMaskFile.Text;
            // With no mask file name entered, the suggested name is the image file name with its
            // extension replaced by ".mask".
            if (sMaskFile.Length == 0)
            {
                sMaskFile = CLS_COMMON.getFileNameWithoutExtension(this.txtMskImgFile.Text) + ".mask";
            }
            
            this.fSaveFile(sender, e, sFilter, sExtension, sMaskFile);
            fSetStatuslbl("Mask data saving...Done.");
        }
        private void btnMskDraw_Click(object sender, EventArgs e)
        {
            // The button name decides whether the mask tab or the calibration tab inputs are used.
            // For any other sender both names stay empty and tbImgName stays null.
            Control Btn = (Control) sender;
            string sImgFileName = "";
            string sMaskFileName = "";
            TextBox tbImgName = null;
            
            //クリックしたボタンにより、対象の入力項目を切替え
            if (Btn.Name.Equals("btnMskDraw"))
            {
                sImgFileName = this.txtMskImgFile.Text.Trim();
                sMaskFileName = this.txtMskMaskFile.Text.Trim();
                tbImgName = this.txtMskImgFile;
            }
            else if (Btn.Name.Equals("btnCalDraw"))
            {
                sImgFileName = this.txtCalImgFile.Text.Trim();
                sMaskFileName = this.txtCalMaskFile.Text.Trim();
                tbImgName = this.txtCalImgFile;
            }
            
            string sChk = "";
            string[] sAppendFile = null;
            // sAppendFile is passed as null, so only the single image and the optional mask are
            // checked against the calibration detector.
            if (!this.fChkDrawImage(sImgFileName, sMaskFileName, m_stCalibrationDetector, sAppendFile, ref sChk))
            {
                CLS_COMMON.showMsg(sChk, CLS_DEF.MSGICON.ERROR);
                return;
            }
            this.fLockBtn(false, false);
            this.uclPict.control_Lock(false);
            this.Refresh();
            List<string> lstImgFiles = new List<string>();
            lstImgFiles.Add(sImgFileName);
            this.ckbRefDisplay.Enabled = false;
            // The list holds one image. On failure the error comes from the image operation object
            // and focus returns to the image box.
            if (!this.fLoadImage(lstImgFiles, sMaskFileName))
            {
                CLS_COMMON.showMsg(this.CLS_SETUP.CLS_IMG_OPE.getErrMsg(), CLS_DEF.MSGICON.ERROR);
                tbImgName.Focus();
            }
            else
            {
                this.fSetDramImgInfo(sImgFileName, sMaskFileName);
                // Reference rings can only be turned on when a calibrant is selected.
                if (this.cmbCalibrant.SelectedIndex >= 0)
                {
                    this.ckbRefDisplay.Enabled = true;
                }
                // Both temporary mask arrays are reallocated at the first image's width and
                // height, so masks built or drawn for an earlier image are dropped on every
                // successful draw.
                int iWidth = (int) ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
                int iHeight = (int) ((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;
                this.m_bArrMskTmpValueSet = new bool[iWidth, iHeight];
                this.m_bArrMskTmpDrawingSet = new bool[iWidth, iHeight];
            }
            this.fLockBtn(true, false);
            this.uclPict.control_Lock(true);
            this.Refresh();
        }
        /* [...]ボタンの処理 */
        private void btnImgBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "";
            Button btn = (Button)sender;
            TextBox tbBuf = null;
            // Without a detector image extension no filter can be built, so the handler returns
            // silently.
            if (this.m_stCalibrationDetector.sImgExtension == null)
            {
                return;
            }
            else if (this.m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                return;
            }
            switch (btn.Name)
            {
                case "btnMskImgBrowse":
                    tbBuf = this.txtMskImgFile;
                    break;
                case "btnCalImgBrowse":
                    tbBuf = this.txtCalImgFile;
                    break;
                default:
                    break;
            }
            string sBuf = "";
            // getImgExtension turns the detector's extension setting into a list. Each entry is
            // trimmed before it goes into the filter.
            string[] arrExtension = this.CLS_SETUP.CLS_CONF_PRC.getImgExtension(this.m_stCalibrationDetector.sImgExtension);
            foreach (string ext in arrExtension)
            {
                sBuf = ext.Trim();
                if (sFilter.Length > 0)
                {
                    sFilter += "|";
                }
                // Each extension adds one pair to the filter; ".img" gives "img file(*.img)|*.img".
                sFilter = sFilter + sBuf.Replace(".","") + " file(*" + sBuf + ")|*" + sBuf;
            }

            this.fSelectFile(sender, e, sFilter);
            // tbBuf only decides which box gets focus afterwards. An unknown button name still
            // opens the dialog but moves no focus.
            if (tbBuf != null)
            {
                tbBuf.Focus();
            }
            btn = null;
            tbBuf = null;
        }
        /* [...]ボタンの処理 */
        private void btnMaskBrowse_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            TextBox tbBuf = null;
            switch (btn.Name)
            {
                case "btnMskMaskBrowse":
                    tbBuf = this.txtMskMaskFile;
                    break;
                case "btnCalMaskBrowse":
                    tbBuf = this.txtCalMaskFile;
                    break;
                default:
                    break;
            }
            // The same mask filter serves both tabs, and the button name only chooses which box is
            // focused afterwards.
            string sFilter = "mask file(*.mask)|*.mask";
            this.fSelectFile(sender, e, sFilter);
            if (tbBuf != null)
            {
                tbBuf.Focus();
            }
            btn = null;
            tbBuf = null;
        }
        /* [×]ボタンの処理 */
        private void btnMaskClear_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            TextBox tbBuf = null;
            // Only the two named buttons clear a box. Any other sender does nothing.
            switch (btn.Name)
            {
                case "btnMskMaskClear":
                    tbBuf = this.txtMskMaskFile;
                    break;
                case "btnCalMaskClear":
                    tbBuf = this.txtCalMaskFile;
                    break;
                default:
                    break;
            }

            if (tbBuf != null)
            {
                tbBuf.Text = "";
            }
            btn = null;
            tbBuf = null;
        }
      
        private void btnMskMaskBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "mask file(*.mask)|*.mask";
            this.fSelectFile(sender, e, sFilter);
            this.txtMskMaskFile.Focus();
        }
        private void btnMskMaskClear_Click(object sender, EventArgs e)
        {
            // The box is cleared only when it holds more than whitespace.
            string sBuf = this.txtMskMaskFile.Text.Trim();
            if (sBuf.Length > 0)
            {
                this.txtMskMaskFile.Text = "";
            }
        }
        private void btnMskSet_Click(object sender, EventArgs e)
        {
            string sChk = "";
            // Set stops with the validation message when the entries are invalid.
            if (!fChkMskSetEntry(ref sChk))
            {
                CLS_COMMON.showMsg(sChk, CLS_DEF.MSGICON.ERROR);
                return;
            }

            uclPict.pnlAction_Show(true);
            // The current picture is kept in MSK_MAIN_IMG before the mask overlay is drawn on it.
            MSK_MAIN_IMG = PBX_IMG;  //Mask処理後, 温存用

            int iWidth = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
            int iHeight = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;
            // The value mask is rebuilt on each Set, so earlier threshold and range masks are
            // replaced. The freehand mask in m_bArrMskTmpDrawingSet is kept.
            this.m_bArrMskTmpValueSet = new bool[iWidth, iHeight];
            this.uclPict.clearTempMask();
            // -999 marks a threshold as unset. For example, with only Greater checked at 1000,
            // dGorT stays -999, dLorT becomes 1000 and bMskInc stays false.
            double dGorT = -999;
            double dLorT = -999;
            bool bMskInc = false;

            //Mask Set 0 VALUE                        以外
            if (ckbMskLess0.Checked)
            {
                dGorT = 0;
                bMskInc = ckbMskInclude0.Checked;
            }
            //Mask Set　Greater Then					以外
            if (ckbMskGreater.Checked)
            {
                dLorT = decimal.ToDouble(ntbMskGreater.Value);
            }
            // makeMaskData is called only when at least one threshold was set. With both boxes
            // unchecked, the value mask stays all false apart from any ranges.
            if (!dGorT.Equals(-999) || !dLorT.Equals(-999))
            {
                CLS_SETUP.makeMaskData(dGorT, dLorT, bMskInc, ref m_bArrMskTmpValueSet);
            }
            //Mask Set　RANGE
            if (ckbMskRange.Checked)
            {
                // Row i of the list view matches ARR_MASK_RANGE[i] because btnMskAddRange_Click
                // appends to both together. Only checked rows are applied.
                for (int i = 0; i < lstvMskRange.Items.Count; i++)
                {
                    if (lstvMskRange.Items[i].Checked)
                    {
                        int iBufSX = ARR_MASK_RANGE[i].pStart.X;
                        int iBufSY = ARR_MASK_RANGE[i].pStart.Y;
                        int iBufLX = ARR_MASK_RANGE[i].pLast.X;
                        int iBufLY = ARR_MASK_RANGE[i].pLast.Y;
                        int iImgWidth = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Width;
                        int iImgHeight = (int)((clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0]).Height;
                        // Only the end corner is clamped, to the last pixel. For example, with
                        // width 1024 and an end X of 2000, the loop runs up to 1023. Both loops
                        // include their bounds.
                        if (iBufLX >= iImgWidth)
                        {
                            iBufLX = iImgWidth - 1;
                        }
                        if (iBufLY >= iImgHeight)
                        {
                            iBufLY = iImgHeight - 1;
                        }
                        for (int iY = iBufSY; iY <= iBufLY; iY++)
                        {
                            for (int iX = iBufSX; iX <= iBufLX; iX++)
                            {
                                this.m_bArrMskTmpValueSet[iX, iY] = true;
                            }
                        }
                    }
                }
            }
            // The value mask is added first and the freehand mask second, if one exists, so the
            // overlay shows both.
            this.uclPict.addMaskData(this.m_bArrMskTmpValueSet);
            if (this.m_bArrMskTmpDrawingSet != null)
            {
                this.uclPict.addMaskData(this.m_bArrMskTmpDrawingSet);
            }
            this.uclPict.FLG_PROCESS = true;
            // Gold is set both as the process colour and as the draw colour, so the mask overlay
            // is painted in gold.
            this.uclPict.PROCESS_COLOR = Color.FromName("Gold");
            this.uclPict.drawImg(Color.FromName("Gold"));
            this.uclPict.loadImage();
            uclPict.pnlAction_Show(false);
        }
        /* Mask Paint FreeHand処理 */
        private void btnMskPaint_Click(object sender, EventArgs e)
        {
            fmPictEdit fmEdit = null;
            clsShowImg cShowImg = null;
            clsMaskData cMask = null;
            string sErrMsg = "";

            try
            {
                // The editor works on a clone reset to scale 1.0 and base size, so its bitmap has
                // one pixel per image pixel whatever zoom the main picture has.
                cShowImg = this.uclPict.PBX_MAIN.Clone();
                cShowImg.dShowScale = 1.0;
                cShowImg.ulWidth = cShowImg.ulWidthBase;
                cShowImg.ulHeight = cShowImg.ulHeightBase;
                cShowImg.makeBitmap(Color.Empty, false, null);
                // The mask object starts from the current freehand mask, so earlier strokes can be
                // edited rather than redrawn.
                cMask = new clsMaskData((int)cShowImg.ulWidth, (int)cShowImg.ulHeight, this.m_bArrMskTmpDrawingSet);
                fmEdit = new fmPictEdit(this.CLS_LOG, this.CLS_SETUP, cShowImg.CLS_DATAINTENSITY, cShowImg.bmpOriginal, cMask, this.DEBUG);
                DialogResult fResult = fmEdit.ShowDialog();
                if (fResult == DialogResult.OK)
                {
                    uclPict.pnlAction_Show(true);
                    uclPict.clearTempMask();
                    // The new array's size comes from uclPict.IMG_PROCESS_ARR. The copy reads
                    // cMask.m_arrMaskData at those same indexes.
                    this.m_bArrMskTmpDrawingSet = new bool[uclPict.IMG_PROCESS_ARR.GetLength(0), uclPict.IMG_PROCESS_ARR.GetLength(1)];
                    for (int iY = 0; iY < this.uclPict.IMG_PROCESS_ARR.GetLength(1); iY++)
                    {
                        for (int iX = 0; iX < this.uclPict.IMG_PROCESS_ARR.GetLength(0); iX++)
                        {
                            this.m_bArrMskTmpDrawingSet[iX, iY] = cMask.m_arrMaskData[iX, iY];
                        }
                    }
                    // clearTempMask emptied the overlay, so the value mask is added again before
                    // the new freehand mask to keep both visible.
                    if (this.m_bArrMskTmpValueSet != null)
                    {
                        this.uclPict.addMaskData(this.m_bArrMskTmpValueSet);
                    }
                    this.uclPict.addMaskData(this.m_bArrMskTmpDrawingSet);
                    this.uclPict.FLG_PROCESS = true;
                    this.uclPict.PROCESS_COLOR = Color.FromName("Gold");
                    this.uclPict.drawImg(Color.FromName("Gold"));
                    this.uclPict.loadImage();
                    uclPict.pnlAction_Show(false);
                }
            }
            catch (Exception err)
            {
                sErrMsg = "Err: " + err.Message;
                CLS_LOG.WriteOneLine(sErrMsg, true);
                CLS_COMMON.showMsg(sErrMsg, CLS_DEF.MSGICON.ERROR);
            }
            finally
            {
                // The editor form is always disposed, whether it returned OK, was cancelled or an
                // error occurred.
                if (fmEdit != null)
                {
                    fmEdit.Dispose();
                    fmEdit = null;
                }
                if (cShowImg != null)
                {
                    cShowImg = null;
                }
                if (cMask != null)
                {
                    cMask = null;
                }
            }
        }
        /* Mask Set Range(Left-top/Right-Buttom) Paint処理 */
        private void btnMskAddRange_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            stRangePoint stRange = new stRangePoint();
            // The NumericUpDown values are truncated to int for the two corners.
            stRange.pStart = new Point((int)this.ntbMskLeftX.Value, (int)this.ntbMskLeftY.Value);
            stRange.pLast = new Point((int)this.ntbMskRightX.Value, (int)this.ntbMskRightY.Value);
            // An empty message means the entry was rejected without an error to show.
            if (!this.fChkMskRangeEntry(stRange.pStart, stRange.pLast, ref sErrMsg))
            {
                if (sErrMsg.Length > 0)
                {
                    CLS_COMMON.showMsg(sErrMsg, CLS_DEF.MSGICON.ERROR);
                }
                return;
            }
            // The range and its list row are added together to keep the index pairing that
            // btnMskSet_Click relies on. New rows start checked, so the range applies on the next
            // Set.
            ARR_MASK_RANGE.Add(stRange);
            string sLeftTop, sRightBottom;
            sLeftTop = "(" + stRange.pStart.X.ToString() + "," + stRange.pStart.Y.ToString() + ")";
            sRightBottom = "(" + stRange.pLast.X.ToString() + "," + stRange.pLast.Y.ToString() + ")";
            ListViewItem lvi = new ListViewItem();
            lvi.Checked = true;
            // The item text stays empty and the sub-items read, for example, "(10,20)", "-",
            // "(100,200)".
            lvi.SubItems.Add(sLeftTop);
            lvi.SubItems.Add("-");
            lvi.SubItems.Add(sRightBottom);
            this.lstvMskRange.Items.Add(lvi);
            // All four corner boxes go back to 0 after a successful add, ready for the next range.
            this.ntbMskLeftX.Value = 0;
            this.ntbMskLeftY.Value = 0;
            this.ntbMskRightX.Value = 0;
            this.ntbMskRightY.Value = 0;
        }
        /* Rangeチェック状態変更による、Rectangle Line描画切替え */
        private void ckbMskRange_CheckedChanged(object sender, EventArgs e)
        {
            // The range rectangles are drawn or removed first. The shared handler then enables
            // pnlMskRange, and focus moves to the first corner box when ranges are switched on.
            fDrawMskSampleRange(this.ckbMskRange.Checked);
            this.ckb_CheckedChanged(sender, e);
            if (ckbMskRange.Checked)
            {
                this.ntbMskLeftX.Focus();
            }
        }
        /* Greaterコントロールの、Enable変更 */
        private void ckbMskGreater_CheckedChanged(object sender, EventArgs e)
        {
            this.ntbMskGreater.Enabled = this.ckbMskGreater.Checked;
        }
        /* Less0コントロールの、Enable変更 */
        private void ckbMskLess0_CheckedChanged(object sender, EventArgs e)
        {
            this.pnlMskInc.Enabled = this.ckbMskLess0.Checked;
        }
        /* Cal File処理:Save/load/Detail */
        private void btnCalSave_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            // Save stops with a message when the calibration entries are invalid.
            if (!fChkRegistCalibration(ref sErrMsg))
            {
                CLS_COMMON.showMsg(sErrMsg, CLS_DEF.MSGICON.ERROR);
                return;
            }

            if (CLS_COMMON.showMsg("Save Calibration File?", CLS_DEF.MSG_BUTTON.YesNo) == DialogResult.No) 
            {
                return;               // Calibration Dataを「ファイル保存」しますか?
            }
            fSetStatuslbl("Calibration file saving...");

            // fSetCalibration runs before the save dialog so that the file holds the values
            // currently on screen. An empty default name leaves naming to the user.
            fSetCalibration();
            string sFilter = "calibration file(*.cal)|*.cal";
            string sExtension = "cal";
            fSaveFile(sender, e, sFilter, sExtension, "");
            fSetStatuslbl("Calibration file saving...Done.");
        }
        private bool fChkChangeDetectorInfo()
        {
            // Returns true only when the detector name, model and image extension all equal the
            // loaded CALIBRATION_INFO. Any one mismatch returns false.
            bool bBuf = true;
            if (!m_stCalibrationDetector.sName.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.FileType))
            {
                bBuf = false;
            }
            if (!m_stCalibrationDetector.sModel.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.DetectorType))
            {
                bBuf = false;
            }
            if (!m_stCalibrationDetector.sImgExtension.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgExtension))
            {
                bBuf = false;
            }
            return bBuf;
        }
        private void btnCalLoad_Click(object sender, EventArgs e)
        {
            string sPath = "";
            string sChk = "";
            // Cancelling the dialog leaves sPath empty, and the handler returns before any
            // logging.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "calibration file(*.cal)|*.cal";
            ofd.Title = "Select the calibration file.";
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                sPath = ofd.FileName;
            }
            ofd.Dispose();
            ofd = null;

            if (sPath.Length == 0)
            {
                return;
            }
            CLS_LOG.WriteOneLine("-->> Calibration file load Start.", true);
            fSetStatuslbl("Calibration file loading...");
            // When loading fails, the error is shown, the status shows Err and the input boxes
            // keep their earlier values.
            if (!CLS_SETUP.CLS_CONF_PRC.loadCalibration(sPath))
            {
                sChk = CLS_SETUP.CLS_CONF_PRC.getErrMsg();
                CLS_COMMON.showMsg(sChk, CLS_DEF.MSGICON.ERROR);
                fSetStatuslbl("Calibration file loading...Err");
                CLS_LOG.WriteOneLine("Err LoadCalibrationFile.", true);
                return;
            }
            this.txtCalLoadFile.Text = sPath;
            this.CLS_SETUP.CLS_CONF_PRC.setConfCali();  // 設定ファイル内容から、設定項目(CALIBRATION_INFO)へ設定

            // The screen is refilled from the loaded settings before the redraw. The redraw uses
            // BEFORE_CENTER and runs only when an image is already loaded.
            this.fLoadConfCali();
            this.fLoadInput();
            fSetStatuslbl("Calibration file loading...Done.");
            CLS_LOG.WriteOneLine("<<-- Calibration file load End.", true);
            if (CLS_SETUP.CLS_IMG_OPE.m_ImgData != null)
            {
                this.uclPict.pnlAction_Show(true);
                this.uclPict.setCenter(BEFORE_CENTER.X, BEFORE_CENTER.Y);
                this.uclPict.drawImg(Color.Empty);
                this.uclPict.loadImage();
                this.uclPict.pnlAction_Show(false);
            }
        }
        private void btnCalImgBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "";
            // Unlike btnImgBrowse_Click, this checks the detector name rather than its extension
            // before building the filter.
            if (this.m_stCalibrationDetector.sName.Length == 0)
            {
                CLS_COMMON.showMsg("Please select the detector name.", CLS_DEF.MSGICON.ERROR);
                return;
            }
            string sBuf = "";
            string[] arrExtension = this.CLS_SETUP.CLS_CONF_PRC.getImgExtension(this.m_stCalibrationDetector.sImgExtension);
            foreach (string ext in arrExtension)
            {
                sBuf = ext.Trim();
                if (sFilter.Length > 0)
                {
                    sFilter += "|";
                }
                // Builds the same filter format as btnImgBrowse_Click, one description and pattern
                // pair per extension.
                sFilter = sFilter + sBuf.Replace(".", "") + " file(*" + sBuf + ")|*" + sBuf;
            }
            this.fSelectFile(sender, e, sFilter);
            this.txtCalImgFile.Focus();
        }
        private void btnCalMskBrowse_Click(object sender, EventArgs e)
        {
            string sFilter = "mask file(*.mask)|*.mask";
            this.fSelectFile(sender, e, sFilter);
            this.txtCalMaskFile.Focus();
        }
        private void btnCalMskClear_Click(object sender, EventArgs e)
        {
            // The box is cleared only when it holds more than whitespace.
            string sBuf = this.txtCalMaskFile.Text.Trim();
            if (sBuf.Length > 0)
            {
                this.txtCalMaskFile.Text = "";
            }
        }
        private void btnRefRedraw_Click(object sender, EventArgs e)
        {
            this.Refresh();
            Console.WriteLine("btnRefRedraw_Click");
            double dBeamCenterX = decimal.ToDouble(this.ntbCenterX.Value);
            double dBeamCenterY = decimal.ToDouble(this.ntbCenterY.Value);
            double dWaveLength = decimal.ToDouble(this.ntbWaveLength.Value);
            // The distance and both pixel sizes are multiplied by 10^7 so they reach fSetRangeInfo
            // on the same scale. For example, a distance of 2.5 becomes 25,000,000.
            double dCameraLength = decimal.ToDouble(this.ntbDistance.Value) * Math.Pow(10.0, 7.0);
            double dPixelSizeX = this.m_stCalibrationDetector.dPxWidth * Math.Pow(10.0, 7.0);
            double dPixelSizeY = this.m_stCalibrationDetector.dPxHeight * Math.Pow(10.0, 7.0);
            double dHorizontalProportion = decimal.ToDouble(this.ntbHorizontal.Value);
            double dVerticalProportion = decimal.ToDouble(this.ntbVertical.Value);
            bool blnReturn = fSetRangeInfo(dBeamCenterX, dBeamCenterY, dWaveLength, dCameraLength, dPixelSizeX, dPixelSizeY, dHorizontalProportion, dVerticalProportion);
            // When the ring data cannot be built, the display check box is cleared and nothing is
            // redrawn.
            if (!blnReturn)
            {
                this.ckbRefDisplay.Checked = false;
                return;
            }
            // After the centre is set and rings are flagged, the calibration tab's draw runs with
            // btnCalDraw as sender. That reloads the calibration image and mask with the rings.
            this.uclPict.setCenter(dBeamCenterX, dBeamCenterY);
            this.uclPict.RANGERING_FLG = true;
            this.btnMskDraw_Click(this.btnCalDraw, e);
        }
        private void btnCalibLoad_Click(object sender, EventArgs e)
        {
            // The calibrant settings are read using the application's startup folder. Errors carry
            // a "[CALIBRANT]" prefix and leave the combo box unchanged.
            string sPath = CLS_COMMON.chkPathEnd(Application.StartupPath);
            string sChk = "";
            //CalibrantFile load処理
            if (!CLS_SETUP.CLS_CONF_PRC.loadCalibrant(sPath))
            {
                sChk = "[CALIBRANT] " + CLS_SETUP.CLS_CONF_PRC.ERR_MSG;
                CLS_COMMON.showMsg(sChk, CLS_DEF.MSGICON.ERROR);
                CLS_LOG.WriteOneLine("Err: CALIBRANT ConfigFile load err.", true);
                return;
            }
            // On success the calibrant combo box and the item count are refreshed from the new
            // data.
            this.cmbCalibrant_Set();
            this.fSetCaliItemCount();
        }
    }
}
