using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;
using Python.Runtime;

namespace SAngler
{
	partial class fmMain
	{
		private void InitDetector()
		{
			this.InitDetectorName(emTabMainIndex.Detector);
			this.pnlDetcCustom.Enabled = false;
			this.ntbDetcWidth.Maximum = new decimal(2147483647);
			this.ntbDetcWidth.Minimum = 0.0m;
			this.ntbDetcWidth.DecimalPlaces = 0;
			this.ntbDetcWidth.Increment = 1.0m;
			this.ntbDetcWidth.Value = 0.0m;
			this.ntbDetcHeight.Maximum = new decimal(2147483647);
			this.ntbDetcHeight.Minimum = 0.0m;
			this.ntbDetcHeight.DecimalPlaces = 0;
			this.ntbDetcHeight.Increment = 1.0m;
			this.ntbDetcHeight.Value = 0.0m;
			this.lblDetcPxSize.Text = "(--- [mm/px])";
			this.m_stBeforeCmbValueArr.iName = -1;
			this.m_stBeforeCmbValueArr.iModel = -1;
			this.m_stBeforeCmbValueArr.iFileType = -1;
			this.pnlDetcBack.Width = 875;
			this.pnlDetcBack.Height = 605;
			this.txtDetcInput.Text = "";
			this.txtDetcOutput.Text = "";
			this.rdbDetcAve.Checked = true;
			this.cmbDetcFileType.Items.Clear();
			this.cmbDetcOutputFileType_SetItem();
			this.lblImageExtension_SetText(this.lblDetcInputFileType, "", true);
			this.lblImageExtension_SetText(this.lblDetcOutputFileType, "", true);
			this.lblFileNum_SetText(this.lblDetcTargetNum, 0, true);
			this.lblDetcInputFileType.Visible = m_bDebug;
			this.ttpBtn.SetToolTip(this.btnDetcInputBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnDetcOutputBrowse, "Browse");
			// TEST:Hide Detector Output
			this.grpDetcOutputImage.Visible = false;
			this.grpDetcOutputImage.Enabled = false;
			this.btnDetcOutput.Visible = false;
			this.btnDetcOutput.Enabled = false;
		}

		private void InitMask()
		{
			this.txtMskImgFile.Text = "";
			this.txtMskMaskFile.Text = "";
			this.txtMskAddMask.Text = "";
			this.btnMskModRange.Visible = false;
			this.btnMskModRange.Enabled = false;
			this.lblMskDetcName.ForeColor = this.COLOR_SETTING_STRING;
			this.lblMskDetcModel.ForeColor = this.COLOR_SETTING_STRING;
			this.lblMskDetcFileType.ForeColor = this.COLOR_SETTING_STRING;
			this.lblMskDetcName.Text = SAngler.fmMain.DEF_STR;
			this.lblMskDetcModel.Text = SAngler.fmMain.DEF_STR;
			this.lblMskDetcFileType.Text = SAngler.fmMain.DEF_STR;
			this.ntbMskLeftX.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMskLeftX.Minimum = 0.0m;
			this.ntbMskLeftX.Value = 0.0m;
			this.ntbMskLeftY.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMskLeftY.Minimum = 0.0m;
			this.ntbMskLeftY.Value = 0.0m;
			this.ntbMskRightX.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMskRightX.Minimum = 0.0m;
			this.ntbMskRightX.Value = 0.0m;
			this.ntbMskRightY.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMskRightY.Minimum = 0.0m;
			this.ntbMskRightY.Value = 0.0m;
			this.ntbMskGreater.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMskGreater.Minimum = 0.0m;
			this.ntbMskGreater.Value = 0.0m;
			this.ckbMskLess0.Checked = false;
			this.ckbMskRange.Checked = false;
			this.ckbMskGreater.Checked = false;
			this.ckbMskInclude0.Checked = false;
			this.pnlMskInc.Enabled = false;
			this.pnlMskBack.Width = 875;
			this.pnlMskBack.Height = 605;
			this.ntbMskGreater.Enabled = false;
			this.pnlMskRange.Enabled = false;
			this.dgvMskRange_SetEnable(this.pnlMskRange.Enabled);
			this.ARR_MASK_RANGE.Clear();
			this.dgvMskRange.Columns[0].Resizable = DataGridViewTriState.False;
			this.dgvMskRange.Columns[2].Resizable = DataGridViewTriState.False;
			this.ttpBtn.SetToolTip(this.btnMskImgBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnMskMaskBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnMskAddMaskBrowse, "Browse");
			this.DrawMskSampleRange(false);
			this.lblMskAddMaskHeader.Visible = false;
			this.pnlMskAddMask.Enabled = false;
			this.pnlMskAddMask.Visible = false;
			this.btnMskReadMask.Enabled = false;
			this.btnMskReadMask.Visible = false;
			this.lblMskReflectUniformity_SetVisible(false);
			string str1 = SAngler.fmMain.DEF_STR;
			string str2 = SAngler.fmMain.DEF_STR;
			string str3 = SAngler.fmMain.DEF_STR;
			string str4 = SAngler.fmMain.DEF_STR;
			string str5 = SAngler.fmMain.DEF_STR;
			string str6 = SAngler.fmMain.DEF_STR;
			string str7 = SAngler.fmMain.DEF_STR;
			string str8 = SAngler.fmMain.DEF_STR;
			string str9 = SAngler.fmMain.DEF_STR;
			if (m_iPid != 0)
			{
				str1 = m_iPid.ToString();
				str3 = "Az_" + m_sProcessName;
				str4 = clsImgAggrPrj.clsCommonUtil.generatePassword(5);
				_EhcProcessName = string.Format("Ehc_{0}", m_sProcessName);
				_EhcProcessMarshal = clsImgAggrPrj.clsCommonUtil.generatePassword(5);
				str6 = _EhcProcessName;
				str7 = _EhcProcessMarshal;
			}
			this.lblMskPid.Text = str1;
			this.lblMskProcessName.Text = str3;
			this.lblMskProcessMarshal.Text = str4;
			this.lblMskUri.Text = str2;
			this.lblMskChildPid.Text = str5;
			this.lblMskSignificant.Text = DEF_STR;
			this.lblMskEhcName.Text = str6;
			this.lblMskEhcMarshal.Text = str7;
			this.lblMskEhcChild.Text = str8;
			this.lblMskEhcUri.Text = str9;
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
			this.lblMskEhcNameHeader.Visible = m_bDebug;
			this.lblMskEhcName.Visible = m_bDebug;
			this.lblMskEhcMarshalHeader.Visible = m_bDebug;
			this.lblMskEhcMarshal.Visible = m_bDebug;
			this.lblMskEhcChildHeader.Visible = m_bDebug;
			this.lblMskEhcChild.Visible = m_bDebug;
			this.lblMskEhcUriHeader.Visible = m_bDebug;
			this.lblMskEhcUri.Visible = m_bDebug;
			this.lblMskServerStart.Visible = false;
		}

		private void InitCalibration()
		{
			this.lblCalDetcName.ForeColor = this.COLOR_SETTING_STRING;
			this.lblCalDetcModel.ForeColor = this.COLOR_SETTING_STRING;
			this.lblCalDetcFileType.ForeColor = this.COLOR_SETTING_STRING;
			this.lblCalDetcName.Text = SAngler.fmMain.DEF_STR;
			this.lblCalDetcModel.Text = SAngler.fmMain.DEF_STR;
			this.lblCalDetcFileType.Text = SAngler.fmMain.DEF_STR;
			string str1 = SAngler.fmMain.DEF_STR;
			string str2 = SAngler.fmMain.DEF_STR;
			string str3 = SAngler.fmMain.DEF_STR;
			string str4 = SAngler.fmMain.DEF_STR;
			if (_EhcProcessName.Length > 0)
				str1 = _EhcProcessName;
			if (_EhcProcessMarshal.Length > 0)
				str2 = _EhcProcessMarshal;
			this.lblCalEhcName.Text = str1;
			this.lblCalEhcMarshal.Text = str2;
			this.lblCalEhcChild.Text = str3;
			this.lblCalEhcUri.Text = str4;
			this.ntbCenterX.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbCenterX.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbCenterX.DecimalPlaces = 5;
			this.ntbCenterY.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbCenterY.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbCenterY.DecimalPlaces = 5;
			this.ntbHorizontal.Maximum = new decimal(89);
			this.ntbHorizontal.Minimum = new decimal(-89);
			this.ntbHorizontal.DecimalPlaces = 5;
			this.ntbVertical.Maximum = new decimal(89);
			this.ntbVertical.Minimum = new decimal(-89);
			this.ntbVertical.DecimalPlaces = 5;
			this.ntbD_Add.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbD_Add.Minimum = 0.0m;
			this.ntbD_Add.Value = 0.0m;
			this.ntbD_AddW.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbD_AddW.Minimum = 0.0m;
			this.ntbD_AddW.Value = 0.0m;
			this.ntbDistance.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbDistance.Minimum = 0.0m;
			this.ntbDistance.DecimalPlaces = 5;
			this.ntbWaveLength.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbWaveLength.Minimum = 0.0m;
			this.ntbWaveLength.DecimalPlaces = 5;
			this.ntbSector.Maximum = new decimal(2147483647);
			this.ntbSector.Minimum = 0.0m;
			this.ntbSector.Value = (decimal)SAngler.fmMain.CALIBRATION_SECTOR_DEF;
			this.pnlRefine.Location = new Point(152, 446);
			this.pnlCalBack.Width = 875;
			this.pnlCalBack.Height = 605;
			this.txtCalLoadFile.Text = "";
			this.grpRefTilts.Enabled = true;
			this.ckbRefSurveyPoint.Enabled = false;
			this.ckbRefSurveyPoint.Checked = false;
			this.ckbRefSurveyPoint.Visible = true;
			this.ckbRefDisplay.Enabled = false;
			this.btnRefRedraw.Enabled = false;
			this.btnRegist.Visible = m_bDebug;
			this.btnRegist.Enabled = m_bDebug;
			this.lblCalEhcNameHeader.Visible = m_bDebug;
			this.lblCalEhcName.Visible = m_bDebug;
			this.lblCalEhcMarshalHeader.Visible = m_bDebug;
			this.lblCalEhcMarshal.Visible = m_bDebug;
			this.lblCalEhcChildHeader.Visible = m_bDebug;
			this.lblCalEhcChild.Visible = m_bDebug;
			this.lblCalEhcUriHeader.Visible = m_bDebug;
			this.lblCalEhcUri.Visible = m_bDebug;
			DgvClear(this.dgvCalParamHistory);
			ARR_PARAM_HISTORY.Clear();
			SetMatch(0.0, true);
			this.lblCalMatch.Visible = true;
			this.ttpBtn.SetToolTip(this.btnCalImgBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnCalMaskBrowse, "Browse");
		}

		private void InitAveCmbMulti(string sPitch)
		{
			string[] arrStrValue = sPitch.Split(',');
			List<int> listMinus = new List<int>();

			listMinus.Clear();
			int iMax = -1;

			int iValue = -1;
			for (int i = 0; i < arrStrValue.Length; i++)
			{
				iValue = -1;
				if (int.TryParse(arrStrValue[i], out iValue))
				{
					if (iValue < 0)
					{
						listMinus.Add(iValue);
					}
					else
					{
						iMax = iValue;
					}
				}
			}

			m_stArrAvePixPitch = new stComboInfo[iMax - listMinus.Count];

			int iCounter = 0;

			for (int j = 0; j < iMax; j++)
			{
				int iArrCounter = 0;
				for (int k = 0; k < listMinus.Count; k++)
				{
					int iMinus = (int)Math.Abs(listMinus[k]);

					if (j + 1 == iMinus)
					{
						break;
					}
					iArrCounter++;
				}

				if (iArrCounter >= listMinus.Count)
				{
					m_stArrAvePixPitch[iCounter] = new stComboInfo();
					m_stArrAvePixPitch[iCounter].sName = "1 / " + (j + 1).ToString();
					m_stArrAvePixPitch[iCounter].dValue = 1.0 / ((double)(j + 1));
					iCounter++;
				}
			}

		}

		private void InitAveraging()
		{
			this.lblCounterFileNum.ForeColor = this.COLOR_SETTING_STRING;

			this.cmbFacility.Items.Clear();
			this.cmbFacility.Text = SAngler.fmMain.DEF_STR;
			this.cmbSelectIndex(this.cmbFacility, -1);
			this.cmbAveCounterFile.Items.Clear();
			this.cmbAveCounterFile.Text = SAngler.fmMain.DEF_STR;
			this.cmbSelectIndex(this.cmbAveCounterFile, -1);

			this.cmbNormCol.Text = SAngler.fmMain.DEF_STR;
			this.cmbNormCol.Items.Clear();
			this.cmbSelectIndex(this.cmbNormCol, -1);

			DgvClear(this.dgvAveRangeList);
			this.lstAveRangeItem.Items.Clear();
			this.lblFileNum_SetText(this.lblAveFileNum, 0, true);

			this.txtAveInputPath.Text = "";
			this.pnlAveMaskFile.Enabled = true;
			this.txtAveMaskFile.Text = "";
			this.ckbPrcAllIndiv.Checked = false;
			this.ckbPrcAllAve.Checked = false;

			this.chkPrcEigerTargetIndiv.Checked = false;
			this.chkPrcEigerTargetAll.Checked = false;
			this.pnlPrcEigerTargetAllName.Enabled = this.chkPrcEigerTargetAll.Checked;

			this.ckbAveSignificant.Checked = false;
			this.ntbAveSignificant.Enabled = this.ckbAveSignificant.Checked;

			this.cmbAveOutCol.Text = SAngler.fmMain.DEF_STR;
			this.cmbSelectIndex(this.cmbAveOutCol, -1);
			this.txtAveOutputPath.Text = "";

			this.lblAveHSampleThickness.Text = "Sample\r\nThickness [cm]";

			this.ntbAveAbsAverage.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbAveAbsAverage.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbAveAbsAverage.DecimalPlaces = 0;
			this.ntbAveAbsAverage.Value = 0.0m;
			this.ntbMultipleFactor.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbMultipleFactor.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbMultipleFactor.DecimalPlaces = 7;
			this.ntbMultipleFactor.Value = 1.0m;
			this.ntbSampleThickness.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbSampleThickness.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbSampleThickness.DecimalPlaces = 7;
			this.ntbSampleThickness.Value = new decimal(1, 0, 0, false, (byte)1);
			this.ntbUseFactor.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbUseFactor.Minimum = new decimal(-1, -1, -1, true, (byte)0);
			this.ntbUseFactor.DecimalPlaces = 7;
			this.ntbUseFactor.Value = 1.0m;

			this.ntbAveSignificant.Maximum = new decimal(-1, -1, -1, false, (byte)0);
			this.ntbAveSignificant.Minimum = 0.0m;
			this.ntbAveSignificant.DecimalPlaces = 3;
			this.ntbAveSignificant.Value = new decimal(3);

			this.rdbUseFactor.Checked = false;
			this.pnlUseFactor.Enabled = false;

			this.rdbUseFile.Top = 38;
			this.rdbUseFile.Left = 13;
			this.rdbUseFile.Checked = false;
			this.grpUseFile.Enabled = false;

			this.ckbNormlize.Top = 64;
			this.ckbNormlize.Left = 13;
			this.ckbNormlize.Checked = false;
			this.grpAveNormlize.Enabled = false;

			this.ckbPrcAllIndiv.Checked = false;
			this.ckbPrcAllAve.Checked = false;

			this.rdbEigerRuleDatalist.Checked = true;
			this.rdbEigerRuleSerial.Checked = false;

			this.pnlPrcAllAve.Enabled = false;
			this.txtPrcAllAve.Text = "";

			this.cmbSubDark.Items.Clear();
			this.cmbSubDark.Items.AddRange(this.CMBITEM_SUBDARK);
			this.cmbSelectIndex(this.cmbSubDark, 0);

			this.dgvAveRangeList.Columns[2].Resizable = DataGridViewTriState.False;
			this.dgvAveRangeList.Columns[3].Resizable = DataGridViewTriState.False;

			this.dgvAveRangeList.ScrollBars = ScrollBars.None;

			m_arrDarkFile.Clear();
			m_dDarkCountAverage = -1;

			// ツールチップの内容切り替え時Reset
			this.ttpBtn.SetToolTip(this.ntbSampleThickness, "Samp. Thickness [cm]");
			this.ttpBtn.SetToolTip(this.ntbMultipleFactor, "Multiplier");

			this.dgvCategory_Init();
			this.dgvCategory.AutoGenerateColumns = false;

			this.dgvCategory.Columns[1].Resizable = DataGridViewTriState.False;
			this.dgvCategory.Columns[1].ReadOnly = true;
			this.dgvCategory.Columns[0].Resizable = DataGridViewTriState.False;
			this.dgvCategory.Columns[0].ReadOnly = true;
			this.dgvCategory.Columns[2].Resizable = DataGridViewTriState.False;
			this.dgvCategory.Columns[2].ReadOnly = true;
			this.dgvCategory.Columns[4].Resizable = DataGridViewTriState.False;
			this.dgvCategory.Columns[4].ReadOnly = true;
			this.dgvCategory.Columns[3].Resizable = DataGridViewTriState.False;
			this.dgvCategory.Columns[3].ReadOnly = false;

			this.dgvCategory.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

			this.dgvCategory_Set();
			DgvClearSelection(this.dgvCategory);

			string[] arr = null;
			arr = clsGuiUtil.getCounterCmbItemArr(this.m_arrCounterFile.ToArray());
			clsGuiUtil.dgv_setCmbItem(this.dgvCategory, arr, 3, "Counter", 50, this.COLOR_DGV_COUNTER_NON);

			this.lstImageFile.Items.Clear();

			this.dgvImageEiger.Top = this.lstImageFile.Top;
			this.dgvImageEiger.Left = this.lstImageFile.Left;
			this.dgvImageEiger.Height = this.lstImageFile.Height;
			clsGuiUtil.dgv_Clear(this.dgvImageEiger);
			this.dgvImageEiger.Visible = false;
			this.dgvImageEiger.Enabled = false;
			this.ctrlAveDark_SetEnabled();

			this.pnlAveBack.Width = 868;
			this.pnlAveBack.Height = 605;

			this.ttpBtn.SetToolTip(this.btnAveInBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnAveMaskBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnAveOutBrowse, "Browse");
			this.ttpBtn.SetToolTip(this.btnPrcEigerTargetReload, "Reload");

			this.lblFileNum_SetText(this.lblCounterFileNum, 0, true);

			this.cmbAveMulti.Text = SAngler.fmMain.DEF_STR;
			this.cmbSelectIndex(this.cmbAveMulti, -1);

			this.lblAvePixcel.Text = SAngler.fmMain.DEF_STR;
			this.lblAvePitch.Text = "1.00000";
			this.lblAvePitch.Left = this.lblAvePixcel.Left + this.lblAvePixcel.Width;
			this.cmbAveMulti.Left = this.lblAvePitch.Left + this.lblAvePitch.Width + 15;

			this.pnlPointPickViewerState.Visible = m_bDebug;

			this.lblAutoPid.Text = SAngler.fmMain.DEF_STR;
			this.lblAutoUri.Text = SAngler.fmMain.DEF_STR;
			this.lblAutoPid.ForeColor = COLOR_SETTING_STRING;
			this.lblAutoUri.ForeColor = COLOR_SETTING_STRING;

			this.dgvAveRangeEiger.Height = this.lstAveRangeItem.Height;
			this.dgvAveRangeEiger.Top = this.lstAveRangeItem.Top;
			this.dgvAveRangeEiger.Left = this.lstAveRangeItem.Left;
			this.dgvAveRangeEiger.Enabled = false;
			this.dgvAveRangeEiger.Visible = false;

			this.txtPrcEigerFilter.Text = "";
			clsGuiUtil.dgv_Clear(this.dgvPrcEigerTargetFile);
			this.txtPrcEigerTargetAllName.Text = "";
			this.lblPrcEigerTargetNum.Text = SAngler.fmMain.DEF_STR;
			this.pnlPrcEigerTargetAllName.Enabled = this.chkPrcEigerTargetAll.Checked;

			this.grpPrcAll.Height = this.grpPrcEigerAll.Height;
			this.grpPrcEigerAll.Top = this.grpPrcAll.Top;
			this.grpPrcEigerAll.Left = this.grpPrcAll.Left;
			this.grpPrcEigerAll.Visible = false;
			this.grpPrcEigerAll.Enabled = false;

		}



		private void InitSubtraction_1()
		{
			this.uclSub1.Visible = false;
			this.uclSub1.Init(this, this.uclPlt, this.CLS_SETUP, this.CLS_LOG, this.m_bDebug);
			this.uclSub1.Left = 0;
			this.uclSub1.Top = 0;
			this.uclSub1.Visible = true;
		}

		private void InitSubtraction_2()
		{
			this.uclSub2.Visible = false;
			this.uclSub2.Init(this, this.uclPlt, this.CLS_SETUP, this.CLS_LOG,
				   this.IsHdfData, this.m_bDebug,
				   ref this.m_cCategoryData, ref m_arrCounterFile);
			this.uclSub2.Left = 0;
			this.uclSub2.Top = 0;
			this.uclSub2.Visible = true;
		}

		private void InitSubtraction_3()
		{
			this.uclSub3.Visible = false;
			this.uclSub3.Init(this, this.uclPlt, this.CLS_SETUP, this.CLS_LOG,
				   this.m_bDebug,
				   ref this.m_cCategoryData, ref m_arrCounterFile);
			this.uclSub3.Left = 0;
			this.uclSub3.Top = 0;
			this.uclSub3.Visible = true;
		}

		private void InitAbsW(bool bReset)
		{
			this.uclCtrlW.Visible = false;
			if (!bReset)
			{
				this.uclCtrlW.Init(this, this.uclAbs, this.CLS_SETUP, this.CLS_LOG,
					   emAbsBaseType.Water, this.m_bDebug,
					   ref this.m_cCategoryData, ref m_arrCounterFile);
			}
			this.uclCtrlW.Left = 0;
			this.uclCtrlW.Top = 0;
			this.uclCtrlW.Visible = true;
		}
		private void InitAbsGc(bool bReset)
		{
			this.uclCtrlGc.Visible = false;
			if (!bReset)
			{
				this.uclCtrlGc.Init(this, this.uclAbsGc, this.CLS_SETUP, this.CLS_LOG,
					   emAbsBaseType.Gc, this.m_bDebug,
					   ref this.m_cCategoryData, ref m_arrCounterFile);
			}
			this.uclCtrlGc.Left = 0;
			this.uclCtrlGc.Top = 0;
			this.uclCtrlGc.Visible = true;
		}

		public void SetCommonDataToConfig()
		{
			// 設定ファイルからデータをSet
			this.CLS_SETUP.CLS_CONF_PRC = this._cStartInfo.Prc.Clone();
			this.NistData = this._cStartInfo.NistData.Clone();
			this._cSys = this._cStartInfo.Sys.Clone();
			this.m_iPid = this._cStartInfo.PID;
			this.m_sProcessName = this._cStartInfo.ProcessName;
			this.CLS_LOG = this._cStartInfo.Log;
			this.LOGMODE = this._cStartInfo.LogOn;
			this.LINKAGE_EXTERNAL_EXE = this._cStartInfo.LinkageExe;
			string[] arrOut = null;
			string sMsg = "";

			this._iTotalLogicalProcessor = this._cSys.TotalLogicalProcessor;

			// Debug
			if (CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.Debug.Length > 0)
			{
				int iDebug = -1;
				if (int.TryParse(CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.Debug, out iDebug) && iDebug > 0)
				{
					this.m_bDebug = true;
				}
			}
			else
			{
				this.m_bDebug = false;
			}

			// Detector
			if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType.Length > 0)
			{
				this.m_stCalibrationDetector.sId = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType;
				this.m_stCalibrationDetector.dPxWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth;
				this.m_stCalibrationDetector.dPxHeight = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight;
			}

			if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType.Length > 0)
			{
				this.m_stCalibrationDetector.sModel = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType;
				this.m_stCalibrationDetector.lWidth = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth;
				this.m_stCalibrationDetector.lHeight = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight;
			}

			if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension.Length > 0)
			{
				this.m_stCalibrationDetector.sImgExtension = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension;
				this.IsHdfData = false;
				if (this.m_stCalibrationDetector.sImgExtension.Contains(".h5"))
				{
					this.IsHdfData = true;
				}
			}

			// カウンタファイル
			this.m_arrCounterFile.Clear();
			if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles != null &&
				this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count > 0)
			{
				for (int i = 0; i < this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
				{
					this.m_arrCounterFile.Add(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File);
				}
			}

			// Categories
			if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId.Length > 0)
			{
				this.FacilityName = "";
				clsFacility fac = new clsFacility();
				if (this.CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId,
					emFacilitySearch.Id, ref fac))
				{
					this.FacilityName = fac.Name;
				}

				// Column情報
				clsCounterFile counterInfo = null;
				this.Col0Name = "";
				this.Col1Name = "";
				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0.Length > 0)
				{
					counterInfo = null;
					if (this.CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0,
						emCounterFileSearch.Id, ref counterInfo))
					{
						this.Col0Name = counterInfo.Name;
					}
				}
				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1.Length > 0)
				{
					counterInfo = null;
					if (this.CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1,
						emCounterFileSearch.Id, ref counterInfo))
					{
						this.Col1Name = counterInfo.Name;
					}
				}

				if (!this.m_cCategoryData.CheckFacility())
				{
					this.m_cCategoryData.SetFacility(fac);
				}
				Stopwatch sw = new Stopwatch();
				sw.Start();
				this.m_cCategoryData.SetCounterFileInfo(this.m_arrCounterFile.ToArray(), this.IsHdfData);
				sw.Stop();
				string message = string.Format("--> m_cCategoryData.SetCounterFileInfo: {0}ms", sw.ElapsedMilliseconds);

				this.CLS_LOG.HandleMessage(message, false, this.m_bDebug, this.m_bDebug);
				sw = null;

				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories != null &&
					this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Count > 0)
				{
					for (int i = 0; i < this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.Count; i++)
					{
						clsCategoryDataInfo cate = new clsCategoryDataInfo(null);
						cate.Category = m_cCategoryData.GetCategoryToString(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories[i].Type);
						cate.CounterNo = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories[i].CounterNo;
						cate.CounterFile = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.getCounterFilePath(cate.CounterNo);
						cate.SetFile(this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories[i].File.ToArray());

						this.m_cCategoryData.SetCategoryDataInfo(cate.Category, cate);
						this.m_cCategoryData.SetCounterFile(cate.Category, cate.CounterNo, cate.CounterFile,
							this.IsHdfData, ref arrOut);
						if (arrOut.Length > 0)
						{
							sMsg = string.Format("No data was found in the counter file.[{0}]\r\n", cate.Category);
							for (int j = 0; j < arrOut.Length; j++)
							{
								string sFile = clsCommonUtil.getFileName(arrOut[j]);
								sMsg += string.Format(" - {0}\r\n", sFile);
							}
							clsCommonUtil.showMsg(sMsg, clsCommonUtil.emStatusBar.None);
						}
					}
				}
				this.Air = new clsSubtractFile();
				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air != null)
				{
					this.Air.File = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
					this.Air.Conc = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Conc;
					this.Air.Multi = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Multi;
				}
				this.Cell = new clsSubtractFile();
				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell != null)
				{
					this.Cell.File = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File;
					this.Cell.Conc = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Conc;
					this.Cell.Multi = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Multi;
				}
				this.Background = new clsSubtractFile();
				if (this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background != null)
				{
					this.Background.File = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.File;
					this.Background.Conc = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Conc;
					this.Background.Multi = this.CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Multi;
				}
			}
		}
	}
}
