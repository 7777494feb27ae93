/*
 * Handles the main window's menu, tab switching, mask tab, calibration tab and dark-image entry,
 * mostly as button and event handlers working on shared form state. The mask tab is driven by
 * btnMskDraw_Click, which loads the image (or starts an HDF conversion) and recreates two
 * zero-filled working masks at detector size. m_arrMskTmpValueSet holds threshold, rectangle and
 * loaded-file masks, and m_arrMskTmpDrawingSet holds the hand-painted mask. btnMskSet_Click,
 * btnMskReadMask_Click and btnMskPaint_Click rebuild or extend these arrays and overlay them on
 * uclPict in gold, so Draw has to come first. CLS_SETUP.AUTORUN_ON blocks tab changes, the config
 * dialog and the first item of the option, tools and analysis menus.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Python.Runtime;

#region Remote
using RemoteTrance;
using RemoteTranceObject;
#endregion

namespace SAngler
{
	public partial class fmMain : clsInvisibleForm
	{
		#region Menu
		/// <summary>
		/// Does nothing while autorun is on or before the configuration is loaded. The modal fmConf
		/// is disposed explicitly after ShowDialog, and SetLinkageFlg runs only when the dialog
		/// closes with OK.
		/// </summary>
		private void configSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			#region Check
			if (CLS_SETUP.AUTORUN_ON) return;
			if (!_bLoadConf) return;
			#endregion

			fmConf f = new fmConf(this, CLS_SETUP.CLS_CONF_PRC, _cSys, CLS_LOG);
			f.Text = "Config Setting";
			DialogResult r = f.ShowDialog((IWin32Window)this);
			f.Dispose();

			if (r == DialogResult.OK) SetLinkageFlg();
		}

		/// <summary>
		/// Runs each time the Option menu is clicked, so every drop-down item is re-enabled or
		/// disabled to match the current autorun state.
		/// </summary>
		private void optionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < optionToolStripMenuItem.DropDownItems.Count; i++)
			{
				optionToolStripMenuItem.DropDownItems[i].Enabled = !CLS_SETUP.AUTORUN_ON;
			}
		}

		private void toolsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only the first drop-down item is tied to autorun; the others keep whatever state
			// they have.
			toolsToolStripMenuItem.DropDownItems[0].Enabled = !CLS_SETUP.AUTORUN_ON;
		}

		private void analysisToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AnalysisToolToolStripMenuItem.DropDownItems[0].Enabled = !CLS_SETUP.AUTORUN_ON;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Builds the credit lines handed to fmAbout as an array. Empty strings act as spacer
			// lines, and the inline font tags are passed through unchanged.
			List<string> lstWriters = new List<string>();
			lstWriters.Add("Written by T. Example and M. Sample ");
			lstWriters.Add("Copyright (C) Example Scattering Group, Example Lab, 2015 - ");
			// Each extra credit block is added only when its external-tool linkage flag is set,
			// and that flag can change after the config dialog runs SetLinkageFlg.
			if (LINKAGE_EXTERNAL_EXE.bLinkageGnuplot)
			{
				lstWriters.Add("");
				lstWriters.Add("");
				lstWriters.Add("This system used GNUPLOT for the calibration process. ");
				lstWriters.Add("GNUPLOT Copyright (C) 1986 -1993, 1998, 2004, 2007 ");
				lstWriters.Add("Thomas Williams, Colin Kelley ");
			}
			if (LINKAGE_EXTERNAL_EXE.bLinkageAtsas)
			{
				lstWriters.Add("");
				lstWriters.Add("");
				lstWriters.Add("This system links the \"autorg.exe\" of ATSAS. ");
				lstWriters.Add("ATSAS Copyright (C) ATSAS Team, EMBL, ");
				lstWriters.Add("Hamburg Outstation, 2007-2014 ");
				lstWriters.Add("If you used \"autorg\", you have to cite: ");
				lstWriters.Add("Petoukhov <font italic>et al</font>. (2012) <font italic>J. Appl. Cryst.</font> 45. 342-350.");
				lstWriters.Add(@" http://dx.doi.org/10.1107/S0021889812007662 ");
			}

			fmAbout fmAbtForm = new fmAbout(CLS_LOG, COLOR_SETTING_STRING, APPLICATION, VERSION, lstWriters.ToArray());
			fmAbtForm.Text = "About";
			fmAbtForm.ShowDialog(this);
			fmAbtForm.Dispose();
		}
		#endregion


		#region TabControl

		/// <summary>
		/// タブ切り替え
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			#region Front Process
			// Paired with EndUpdate further down. The method has no early return, so the pair
			// always completes.
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(tabMain);
			// Hides every tab panel and user control first, so only the controls that the chosen
			// SetTab_ method shows stay visible afterwards.
			pnlDetcBack.Visible    =
			pnlMskBack.Visible     =
			pnlCalBack.Visible     =
			pnlAveBack.Visible     =
			uclSub1.Visible        =
			uclSub2.Visible        =
			uclSub3.Visible        =
			uclCtrlW.Visible       =
			uclCtrlGc.Visible      =
			uclPict.Visible        =
			uclPlt.Visible         =
			uclAbs.Visible         =
			uclAbsGc.Visible       = false;
			SelectTabIndex = tabMain.SelectedIndex;
			#endregion

			// Mask and Calibration share one setup method, and Averaging and the three Subtract
			// tabs share another, each told which tab it serves by index. An index not listed here
			// leaves everything hidden.
			switch (tabMain.SelectedIndex)
			{
				case (int)emTabMainIndex.Detector:      SetTab_Detector();               break;
				case (int)emTabMainIndex.Mask:          SetTab_MaskCalibration((int)emTabMainIndex.Mask);        break;
				case (int)emTabMainIndex.Calibration:   SetTab_MaskCalibration((int)emTabMainIndex.Calibration); break;
				case (int)emTabMainIndex.Averaging:       SetTab_AveSub((int)emTabMainIndex.Averaging);              break;
				case (int)emTabMainIndex.Subtract_1:      SetTab_AveSub((int)emTabMainIndex.Subtract_1);             break;
				case (int)emTabMainIndex.Subtract_2:    SetTab_AveSub((int)emTabMainIndex.Subtract_2);           break;
				case (int)emTabMainIndex.Subtract_3: SetTab_AveSub((int)emTabMainIndex.Subtract_3);        break;
				case (int)emTabMainIndex.AbsW:    SetTab_Abs();                    break;
				case (int)emTabMainIndex.AbsGc:  SetTab_AbsGc();                  break;
			}

			#region End Process
			clsImgAggrPrj.clsGuiUtil.EndUpdate(tabMain);
			this.Refresh();
			#endregion
		}

		/// <summary>
		/// Cancelling here stops the tab change, so SelectedIndexChanged never fires while autorun
		/// is on.
		/// </summary>
		private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (CLS_SETUP.AUTORUN_ON) e.Cancel = true;
		}
		#endregion End - TabControl


		#region Detector
		#endregion End - Detector


		#region Mask

		/// <summary>
		/// saveボタン押下
		/// 
		/// [Status]
		///   処理中：[保存中]
		///   完了 ：[完了]
		/// </summary>
		private void btnMskSave_Click(object sender, EventArgs e)
		{
			#region Check
			// Validation and the Yes/No confirmation both come before the status label changes, so
			// a rejected or declined save leaves the status untouched.
			string msg = "";
			if (!CheckMskSaveEntry(ref msg)) return;

			if (clsImgAggrPrj.clsCommonUtil.showMsg("Save Mask Data?", clsImgAggrPrj.clsCommonUtil.MSG_TYPE.YESNO) == DialogResult.No) return;
			#endregion

			SetStatuslbl("Mask data saving...");

			// Mask File保存
			string filter = "mask file(*.mask)|*.mask";
			string ext    = "mask";
			string strFN  = txtMskMaskFile.Text;

			// With no mask path entered, the suggested name is getFileNameWithoutExtension of the
			// image path plus ".mask". For example, an image named img001.tif suggests
			// img001.mask.
			if (strFN.Length == 0)
			{
				strFN = clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(txtMskImgFile.Text) + ".mask";
			}
			// SaveFile receives the original sender and event arguments together with the filter,
			// extension and suggested name.
			SaveFile(sender, e, filter, ext, strFN);

			SetStatusDone();
		}

		/// <summary>
		/// Loads the mask file named in the add-mask box into a temporary clsSetup sized to the
		/// detector. It merges that mask into the accumulated value mask and redraws, so repeated
		/// loads build up.
		/// </summary>
		private void btnMskReadMask_Click(object sender, EventArgs e)
		{
			#region Entry Check
			string msg = "";
			if (!CheckMaskReadEntry(ref msg))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				return;
			}
			#endregion


			string strMaskFile1 = txtMskAddMask.Text.Trim();
			
			// The action panel is shown for the whole load. The failure path hides it again before
			// returning.
			uclPict.pnlAction_Show(true);
			clsSetup clsSetup_Temp = new clsSetup();
			clsSetup_Temp.initMaskData((int)m_stCalibrationDetector.lWidth, (int)m_stCalibrationDetector.lHeight);
			if (!clsSetup_Temp.LoadMaskData(strMaskFile1, (int)m_stCalibrationDetector.lWidth, (int)m_stCalibrationDetector.lHeight))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(clsSetup_Temp.ErrMsg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				clsSetup_Temp = null;
				uclPict.pnlAction_Show(false);
				return;
			}

			int[][] arrTemp;

			// When no Draw has created the value mask yet, a zero-filled array is built here with
			// rows indexed by y (Height rows of Width entries), giving the merge a base.
			if(m_arrMskTmpValueSet == null)
			{
				m_arrMskTmpValueSet = new int[(int)m_stCalibrationDetector.lHeight][];
				for (int i = 0; i < (int)m_stCalibrationDetector.lHeight; i++)
				{
					m_arrMskTmpValueSet[i] = new int[(int)m_stCalibrationDetector.lWidth];
				}
			}

			arrTemp = CopyMaskData(clsSetup_Temp.MaskData);
			// The merged result replaces m_arrMskTmpValueSet. A later Set click rebuilds that
			// array from zero and discards loaded masks.
			m_arrMskTmpValueSet = AddMaskData(m_arrMskTmpValueSet, arrTemp);

			// Same overlay sequence as in btnMskSet_Click and btnMskPaint_Click: add the mask,
			// turn on process mode, set the gold colour, draw, then load the image into the
			// control.
			uclPict.AddMaskData(m_arrMskTmpValueSet);
			uclPict.FLG_PROCESS = true;
			uclPict.PROCESS_COLOR = Color.FromArgb(255, Color.Gold);
			uclPict.DrawImg(Color.FromArgb(255, Color.Gold));
			uclPict.LoadImage();

			uclPict.pnlAction_Show(false);
		}

		/// <summary>
		/// Starts the remote server once and keeps it in _cServer for later clicks, then launches
		/// the APP_AIH program with key=value arguments built from the labels' parent id, process
		/// name and marshal name.
		/// </summary>
		private void btnMskUniformity_Click(object sender, EventArgs e)
		{
			string strParentPid = lblMskPid.Text;
			string strMainProcessName = lblMskProcessName.Text;
			string strMainProcessMarshal = lblMskProcessMarshal.Text;

			#region Process Start
			if(_cServer == null)
			{
				_cServer = new clsRemoteServer(strMainProcessName, strMainProcessMarshal);
				// Inside this block the OnTrance handler is removed before it is added, so it
				// stays attached only once even if this block runs again.
				if(_cServer != null)
				{
					((RemoteTrance.clsRemoteBase)_cServer).FileInfo.OnTrance -= clsFileInfo_OnTrance;
					((RemoteTrance.clsRemoteBase)_cServer).FileInfo.OnTrance += clsFileInfo_OnTrance;
					lblMskUri.Text = _cServer.ProcessUri;
					lblMskServerStart.Visible = m_bDebug;
				}
				else
				{
					clsImgAggrPrj.clsCommonUtil.showMsg("No start RemoteServer.", clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
					return;
				}
			}
		
			string strMskFile = txtMskMaskFile.Text.Trim();
			string strDebug = "";

			// Debug is "1" when debugging and otherwise empty, which produces "Debug=" with no
			// value.
			if(m_bDebug) strDebug = "1";

			// A result looks like: ParentPID=1234 Process=Main Marshal=Obj MaskFile="D:\a.mask"
			// Ext=tif Debug=1. Only the mask path is quoted.
			string strArgument = string.Format("ParentPID={0} Process={1} Marshal={2} MaskFile=\"{3}\" Ext={4} Debug={5}",
												strParentPid, strMainProcessName, strMainProcessMarshal, strMskFile,
												m_stCalibrationDetector.sImgExtension, strDebug);

			int iProcessId = 0;
			string strErr = "";
			string strProcessId = "";
			// On failure the error is shown and nothing changes. On success the child id goes into
			// lblMskChildPid and the reflect-uniformity label is hidden.
			if(!clsImgAggrPrj.clsCommonUtil.startProcess(APP_AIH, strArgument, false, ref iProcessId, ref strProcessId, ref strErr))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(strErr, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				return;
			}
			lblMskChildPid.Text = iProcessId.ToString();
			lblMskReflectUniformity_SetVisible(false);
			#endregion
		}

		private void btnMskCancelMask_Click(object sender, EventArgs e)
		{
			int msk_cnt = txtMskAddMask.Text.Trim().Length;
		}

		/// <summary>
		/// 描画ボタン押下
		/// 
		/// [Status]
		///   処理中：[表示中]
		///   完了 ：[完了]
		/// </summary>
		private void btnMskDraw_Click(object sender, EventArgs e)
		{
			#region Local Variable
			// Serves both the Mask and Calibration Draw buttons and picks the image and mask boxes
			// by the sender's name. The shared fields are cleared first, so for any other sender
			// they stay empty and txtImgFile stays null.
			_MskCalImageFile = "";
			_MskCalMaskFile  = "";
			Control ctrl = (Control)sender;
			string strImgFN    = "";
			TextBox txtImgFile = null;
			string msg = "";
			string[] arrExt = null;

			bool bDataTransfer = false;
			int iWidth;
			int iHeight;
			double dCenterX;
			double dCenterY;

			if(ctrl.Name.Equals("btnMskDraw"))
			{
				_MskCalImageFile = txtMskImgFile.Text.Trim();
				_MskCalMaskFile  = txtMskMaskFile.Text.Trim();
				txtImgFile = txtMskImgFile;
			}
			else if(ctrl.Name.Equals("btnCalDraw"))
			{
				_MskCalImageFile = txtCalImgFile.Text.Trim();
				_MskCalMaskFile  = txtCalMaskFile.Text.Trim();
				txtImgFile = txtCalImgFile;
			}

			// 入力チェック
			if (!CheckDrawImage(_MskCalImageFile, _MskCalMaskFile, m_stCalibrationDetector, arrExt, ref msg))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				return;
			}
			strImgFN = _MskCalImageFile;
			bDataTransfer = false;
			// For HDF data, a converted temporary image is drawn if its file still exists.
			// Otherwise the converter is started and this click ends without loading anything.
			if(IsHdfData)
			{
				if(_HdfTempImageFile.Length > 0)
				{
					if(clsImgAggrPrj.clsCommonUtil.chkFileExists(_HdfTempImageFile))
						strImgFN = _HdfTempImageFile;
					else
						bDataTransfer = true;
				}
				else
				{
					bDataTransfer = true;
				}
			}
			if(bDataTransfer)
			{
				StartEigerHdfConverter();
				return;
			}
			#endregion

			#region Control lock
			// Buttons and calibration controls are locked while the image loads and unlocked at
			// the end. Any early return after this point unlocks them again.
			LockBtn(false, false, false);
			LockCalControl(false);
			uclPict.LockControl(false);
			ckbRefDisplay.Enabled      = false;
			ckbRefSurveyPoint.Enabled  = false;
			this.Refresh();
			#endregion

			#region Dram Image Initialize

			// LoadImage takes a category object, so the single image path is wrapped into a
			// one-file set. The mask path is passed along for checking.
			List<string> list_file = new List<string>();
			list_file.Add(strImgFN);

			clsCategoryDataInfo clsImgFile = new clsCategoryDataInfo();
			clsImgFile.SetFile(list_file.ToArray());

			// Check mask file
			if(!LoadImage(clsImgFile, (int)m_stCalibrationDetector.lWidth, (int)m_stCalibrationDetector.lHeight, _MskCalMaskFile))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(CLS_SETUP.CLS_IMG_OPE.ErrMsg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				LockBtn(true, false, false);
				LockCalControl(true);
				uclPict.LockControl(true);
				txtImgFile.Focus();
				return;
			}

			#endregion

			#region Mask Data Check
			string[] items = new string[2]{_MskCalImageFile, _MskCalMaskFile };
			List<string> conv_items = null;
			// For HDF data, an entry may hold tab-separated fields and only the first is kept as
			// the image path. For example, "x.h5<TAB>extra" becomes "x.h5".
			if (IsHdfData)
			{
				conv_items = new List<string>(items);
				_MskCalImageFile = conv_items[0].Split('\t')[0];
				_MskCalMaskFile = conv_items[1];
			}
			// The temporary HDF path is cleared after every draw. The next HDF draw therefore
			// finds it empty and starts the converter again.
			_HdfTempImageFile = "";


			if (_MskCalMaskFile.Length > 0)
			{
				int width = (int)m_stCalibrationDetector.lWidth;
				int height = (int)m_stCalibrationDetector.lHeight;
				// The mask check receives the image region's start plus half its size. For
				// example, dX = 100 with a region width of 200 gives range_x = 100 + 100 = 200.
				int start_x = (int)CLS_SETUP.CLS_CONF_PRC.m_stImageRegion.dX;
				int start_y = (int)CLS_SETUP.CLS_CONF_PRC.m_stImageRegion.dY;
				int x_radius = (int)CLS_SETUP.CLS_CONF_PRC.m_stImageRegion.lWidth / 2;
				int y_radius = (int)CLS_SETUP.CLS_CONF_PRC.m_stImageRegion.lHeight / 2;
				int range_x = start_x + x_radius;
				int range_y = start_y + y_radius;
				if (!CheckMaskFile(_MskCalMaskFile, width, height, range_x, range_y, ref msg))
				{
					clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
					LockBtn(true, false, false);
					LockCalControl(true);
					uclPict.LockControl(true);
					txtImgFile.Focus();
					return;
				}
			}
			#endregion

			SetDramImgInfo(_MskCalImageFile, _MskCalMaskFile);

			// The circle centre comes from the configuration and is set on the image operations
			// before the intensity range is read.
			dCenterX = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X;
			dCenterY = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y;

			#region Setting 2 controls
			iWidth  = (int)m_stCalibrationDetector.lWidth;
			iHeight = (int)m_stCalibrationDetector.lHeight;

			// Mask file(ON/OFF)
			SetCommonMask(iWidth, iHeight, _MskCalMaskFile);

			// LIG-Picture Control
			PBX_IMG.SetImgData(CLS_SETUP);
			PBX_IMG.SetImgInfo(iWidth, iHeight, m_dScale);
			double dMaxValue = 0;
			double dMinValue = 0;

			CLS_SETUP.CLS_IMG_OPE.SetCircleCenter(dCenterX, dCenterY);
			CLS_SETUP.CLS_IMG_OPE.GetImgMaxMin(ref dMaxValue, ref dMinValue);

			long lAverage = (System.Convert.ToInt64(dMaxValue) - System.Convert.ToInt64(dMinValue)) / 2;
			// Display intensity uses the image's own min and max, with a fixed average of 500 and
			// a brightness scale of 200. The properties below repeat the same four values.
			PBX_IMG.SetDataIntensityInit(System.Convert.ToInt64(dMinValue), System.Convert.ToInt64(dMaxValue), 500, 200, true);
			PBX_IMG.MaxValue   = System.Convert.ToInt64(dMaxValue);
			PBX_IMG.MinValue   = System.Convert.ToInt64(dMinValue);
			PBX_IMG.AveValue   = 500;
			PBX_IMG.BrightScale = 200;

			// LIG-Picture Control
			PBX_IMG.MakeBitmap(Color.Empty, false, null);

			#region Mask
			string maskfile = "";
			
			// A mask-file argument is passed only when the drawn file differs from the entered
			// path. That happens when the HDF temporary image was drawn, and then the original HDF
			// path is passed.
			if (!_MskCalImageFile.Equals(strImgFN)) maskfile = _MskCalImageFile;
			uclPict.SetImgData(PBX_IMG, CLS_SETUP.CLS_IMG_OPE, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center, maskfile);
			#endregion

			// Save button
			btnMskSave.Enabled = true;
			#endregion

			grpMskValue.Enabled    =
			btnMskPaint.Enabled    = true;
			// The reference display and survey-point checkboxes are unlocked only once a calibrant
			// is selected.
			if (cmbCalibrant.SelectedIndex >= 0)
			{
				ckbRefDisplay.Enabled               =
				ckbRefSurveyPoint.Enabled           = true;
			}

			ntbCenterX.ForeColor                    =
			ntbCenterY.ForeColor                    =
			ntbWaveLength.ForeColor                 =
			ntbDistance.ForeColor                   =
			ntbHorizontal.ForeColor                 =
			ntbVertical.ForeColor                   = Color.Black;
			SetMatch(0, true);

			#region Create used-variable
			// Both working masks are recreated zero-filled at detector size on every draw. This
			// discards any masks from earlier Set, Paint or Read clicks.
			m_arrMskTmpValueSet = new int[iHeight][];
			for (int i = 0; i < iHeight; i++)
			{
				m_arrMskTmpValueSet[i] = new int[iWidth];
			}
			m_arrMskTmpDrawingSet = new int[iHeight][];
			for (int i = 0; i < iHeight; i++)
			{
				m_arrMskTmpDrawingSet[i] = new int[iWidth];
			}
			#endregion


			#region 画像処理後のコントロール設定
			// Same unlock calls as the error paths, now reached after a successful draw.
			LockBtn(true, false, false);
			LockCalControl(true);
			uclPict.LockControl(true);
			this.Refresh();
			#endregion
		}

		private void btnDetcOutputBrowse_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns false with a message when the detector's image extension is null or empty. That
		/// extension is the browse filter for image files, so it must be set first.
		/// </summary>
		private bool CheckImageBrowseClick(ref string retErr)
		{
			retErr = "";
			bool bRet = true;
			if (m_stCalibrationDetector.sImgExtension == null)
			{
				bRet = false;
			}
			else if (m_stCalibrationDetector.sImgExtension.Length == 0)
			{
				bRet = false;
			}

			if (!bRet)
			{
				retErr = "Please SET the Detector's information.";
			}
			return bRet;
		}

		/// <summary>
		/// Browseボタン押下(画像ファイル、mask)
		/// </summary>
		private void btnFileBrowse_Click(object sender, EventArgs e)
		{
			// Chooses the filter and target box by button name. The four mask buttons use "mask",
			// the image buttons use the detector extension, and the averaging input uses ".h5".
			Button btn         = (Button)sender;
			TextBox tb         = null;
			string filter      = "";
			string msg         = "";

			switch (btn.Name)
			{
				case "btnMskMaskBrowse":
				case "btnCalMaskBrowse":
				case "btnAveMaskBrowse":
				case "btnMskAddMaskBrowse":
					filter = "mask";

					if(btn.Name.Equals("btnMskMaskBrowse"))        tb = txtMskMaskFile;
					else if(btn.Name.Equals("btnCalMaskBrowse"))   tb = txtCalMaskFile;
					else if(btn.Name.Equals("btnAveMaskBrowse"))   tb = txtAveMaskFile;
					else if(btn.Name.Equals("btnMskAddMaskBrowse")) tb = txtMskAddMask;

					break;

				case "btnMskImgBrowse":
				case "btnCalImgBrowse":
					msg = "";
					// On a failed check tb stays null, so no file dialog opens.
					if (!CheckImageBrowseClick(ref msg))
					{
						clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
						tb = null;
						break;
					}
					filter = m_stCalibrationDetector.sImgExtension;

					if(btn.Name.Equals("btnMskImgBrowse"))       tb = txtMskImgFile;
					if(btn.Name.Equals("btnCalImgBrowse"))       tb = txtCalImgFile;

					break;

				case "btnAveInBrowse":
					filter = ".h5";
					tb     = txtAveInputPath;

					break;
			}

			if (tb != null)
			{
				// Calls the overload below with a one-element extension array.
				btnFileBrowse_Click(new string[] { filter }, tb);
			}
		}
		/// <summary>
		/// The dialog starts in the directory of the path already in the box, if any. The box
		/// changes only when a file is selected, and it gets focus only when it is editable.
		/// </summary>
		private void btnFileBrowse_Click(string[] arrFileExt, TextBox txt)
		{
			string filter = clsImgAggrPrj.clsGuiUtil.getFileFilter(arrFileExt);
			string sPath = "";
			if (txt != null)
			{
				sPath = txt.Text.Trim();
				if (sPath.Length > 0)
				{
					sPath = clsImgAggrPrj.clsCommonUtil.getDirectoryName(sPath);
				}
			}
			string reFN = "";
			string strErr = "";
			if (clsImgAggrPrj.clsGuiUtil.selectFileOne(filter, sPath, ref reFN, ref strErr))
			{
				if (txt != null)
				{
					txt.Text = reFN;
					if (!txt.ReadOnly)
					{
						txt.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Mask File Clearボタン押下
		/// </summary>
		private void btnMaskClear_Click(object sender, EventArgs e)
		{
			// Only the Mask and Calibration clear buttons map to a box; other names do nothing.
			Button btn    = (Button)sender;
			TextBox tb    = null;

			switch (btn.Name)
			{
				case "btnMskMaskClear":        tb = txtMskMaskFile;        break;
				case "btnCalMaskClear":        tb = txtCalMaskFile;        break;
			}

			if (tb != null)
			{
				tb.Text = "";
			}
			tb  = null;
		}

		private void btnMskMaskClear_Click(object sender, EventArgs e)
		{
			if (txtMskMaskFile.Text.Trim().Length > 0)
				txtMskMaskFile.Text = "";
		}

		/// <summary>
		/// Rebuilds the value mask from zero on each click: threshold mask first, then checked
		/// rectangles, then the painted mask laid on top. Masks loaded through Read are not kept.
		/// </summary>
		private void btnMskSet_Click(object sender, EventArgs e)
		{
			#region Check
			string msg = "";
			if (!CheckMskSetEntry(ref msg))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				return;
			}
			#endregion
			uclPict.pnlAction_Show(true);

			//Brushの重ね塗り動作追加に伴い追加
			MSK_MAIN_IMG = PBX_IMG;

			// Initial value
			int iWidth  = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Width;
			int iHeight = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Height;

			m_arrMskTmpValueSet = new int[iHeight][];
			for (int i = 0; i < iHeight; i++)
			{
				m_arrMskTmpValueSet[i] = new int[iWidth];
			}
			uclPict.ClearTempMask();

			// COMMON MASK
			double h_max = -999;
			double h_min = -999;
			bool bZeroFlg = false;
			if (ckbMskLess0.Checked)
			{
				h_min   = 0;
				bZeroFlg = ckbMskInclude0.Checked;
			}
			if (ckbMskGreater.Checked)
			{
				h_max = System.Convert.ToDouble(ntbMskGreater.Value);
			}

			if (!h_min.Equals(-999) || !h_max.Equals(-999))
			{
				CLS_SETUP.MakeMaskData(h_min, h_max, bZeroFlg, ref m_arrMskTmpValueSet);
			}

			// RANGE
			if (ckbMskRange.Checked)
			{
				bool bool_num;
				// Grid row i matches ARR_MASK_RANGE[i]. The checkbox in cell 0 decides whether
				// that row is applied, and a null value counts as unchecked.
				for (int i = 0; i < dgvMskRange.Rows.Count; i++)
				{
					bool_num = false;
					if (dgvMskRange.Rows[i].Cells[0].Value != null)
					{
						bool_num = (Boolean)dgvMskRange.Rows[i].Cells[0].Value;
					}
					if (bool_num)
					{
						int start_x = ARR_MASK_RANGE[i].pStart.X;
						int start_y = ARR_MASK_RANGE[i].pStart.Y;
						int last_x  = ARR_MASK_RANGE[i].pLast.X;
						int last_y  = ARR_MASK_RANGE[i].pLast.Y;
						int max_x   = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Width;
						int max_y   = ((clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0]).Height;
						// Only the end corner is clamped to the image. For example, start (10,20),
						// end (5000,30) and width 1024 fill rows 20 to 30, columns 10 to 1023
						// inclusive, with 1.
						if (last_x >= max_x) last_x = max_x - 1;
						if (last_y >= max_y) last_y = max_y - 1;

						for(int j = start_y; j <= last_y; j++)
						{
							for(int k = start_x; k <= last_x; k++)
							{
								m_arrMskTmpValueSet[j][k] = 1;
							}
						}
					}
				}
			}

			// The painted layer is added only when it exists, that is after a Draw or Paint.
			uclPict.AddMaskData(m_arrMskTmpValueSet);
			if (m_arrMskTmpDrawingSet != null)
			{
				uclPict.AddMaskData(m_arrMskTmpDrawingSet);
			}
			uclPict.FLG_PROCESS  = true;
			uclPict.PROCESS_COLOR = Color.FromArgb(255, Color.Gold);
			uclPict.DrawImg(Color.FromArgb(255, Color.Gold));
			uclPict.LoadImage();

			uclPict.pnlAction_Show(false);
		}

		/// <summary>
		/// Opens the paint editor on a clone of the main picture at scale 1 and base size, seeded
		/// with the current painted mask. On OK, the edited mask replaces m_arrMskTmpDrawingSet and
		/// both layers are overlaid again.
		/// </summary>
		private void btnMskPaint_Click(object sender, EventArgs e)
		{
			fmPictEdit f              = null;
			clsShowImg clsPBX         = null;
			clsMaskData clsSaveData = null;
			string strErr = "";

			try
			{
				clsPBX         = uclPict.PBX_MAIN.Clone();

				clsPBX.ShowScale  = 1.0;
				clsPBX.Width      = clsPBX.WidthBase;
				clsPBX.Height     = clsPBX.HeightBase;
				clsPBX.MakeBitmap(Color.Empty, false, null);

				clsSaveData = new clsMaskData(clsPBX.Width, clsPBX.Height, m_arrMskTmpDrawingSet);

				f = new fmPictEdit(CLS_LOG, CLS_SETUP.CLS_CONF_PRC, (clsImgAggrPrj.clsImgData)((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList)[0],
					clsPBX.CLS_DATAINTENSITY, clsPBX.bmpOriginal, clsPBX.Width, clsPBX.Height, clsSaveData, m_bDebug);

				DialogResult result = f.ShowDialog();
				if (result == DialogResult.OK)
				{
					uclPict.pnlAction_Show(true);

					uclPict.ClearTempMask();
					// The painted layer is replaced by a copy of the editor's mask data, and its
					// size follows whatever the editor returns.
					m_arrMskTmpDrawingSet = new int[uclPict.IMG_PROCESS_ARR.Length][];
					for (int i = 0; i < uclPict.IMG_PROCESS_ARR.Length; i++)
					{
						m_arrMskTmpDrawingSet[i] = new int[uclPict.IMG_PROCESS_ARR[i].Length];
					}
					m_arrMskTmpDrawingSet = CLS_SETUP.CopyMaskData(clsSaveData.m_arrMaskData);

					// Maskの合成
					if(m_arrMskTmpValueSet != null)
						uclPict.AddMaskData(m_arrMskTmpValueSet);
					uclPict.AddMaskData(m_arrMskTmpDrawingSet);
					uclPict.FLG_PROCESS  = true;
					uclPict.PROCESS_COLOR = Color.FromArgb(255, Color.Gold);
					uclPict.DrawImg(Color.FromArgb(255, Color.Gold));
					uclPict.LoadImage();

					uclPict.pnlAction_Show(false);
				}
			}

			catch (Exception Err)
			{
				 strErr = "Err btnMskPaint_Click: " + Err.Message;
				 CLS_LOG.HandleMessage(strErr, true, true, m_bDebug);
			}

			finally
			{
				if (f != null)
				{
					f.Dispose();
					f = null;
				}

				if (clsPBX != null)
				{
					clsPBX = null;
				}
				if (clsSaveData != null)
				{
					clsSaveData = null;
				}
			}
		}

		/// <summary>
		/// Add appends a new range that is switched on. Modify replaces the selected entry in place
		/// and keeps its checkbox state. Validation runs before either, so invalid corners leave
		/// the list and grid unchanged.
		/// </summary>
		private void btnMskAddRange_Click(object sender, EventArgs e)
		{
			int iRowIndex = -1;
			bool bOnOff   = false;
			string strMsg = "";
			string strBtnName = ((Button)sender).Name;
			bool bAdd     = false;
			if (strBtnName == "btnMskAddRange")
			{
				bAdd = true;
				iRowIndex = dgvMskRange.Rows.Count;
				bOnOff = true;
			}
			else if (strBtnName == "btnMskModRange")
			{
				iRowIndex = dgvMskRange.SelectedRows[0].Index;
			}
			if (iRowIndex < 0)
			{
				return;
			}

			stRangePoint sSampleRange = new stRangePoint();
			sSampleRange.pStart = new Point((int)ntbMskLeftX.Value, (int)ntbMskLeftY.Value);
			sSampleRange.pLast  = new Point((int)ntbMskRightX.Value, (int)ntbMskRightY.Value);

			// Check
			if (!CheckMskRangeEntry(sSampleRange.pStart, sSampleRange.pLast, ref strMsg))
			{
				if (strMsg.Length > 0)
				{
					clsImgAggrPrj.clsCommonUtil.showMsg(strMsg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				}
				return;
			}

			if (bAdd)
			{
				ARR_MASK_RANGE.Add(sSampleRange);
				dgvMskRange.Rows.Add(1);
			}
			else
			{
				// RemoveAt followed by Insert at the same index keeps the list position in step
				// with the grid row.
				ARR_MASK_RANGE.RemoveAt(iRowIndex);
				ARR_MASK_RANGE.Insert(iRowIndex, sSampleRange);
				if (dgvMskRange.Rows[iRowIndex].Cells[0].Value != null)
				{
					bOnOff = (Boolean)dgvMskRange.Rows[iRowIndex].Cells[0].Value;
				}
			}
			dgvMskRange_Set(iRowIndex, bOnOff, sSampleRange);

			SetEnableMskModRange();

			// Scrolls when the row is outside the five rows starting at the first visible one. For
			// example, first = 3 and row 9 gives 9 >= 8, so the grid scrolls to row 9.
			int first_disp_line = dgvMskRange.FirstDisplayedScrollingRowIndex;
			if (first_disp_line > iRowIndex || iRowIndex >= first_disp_line + 5)
				dgvMskRange.FirstDisplayedScrollingRowIndex = iRowIndex;
			dgvMskRange.Rows[iRowIndex].Selected = true;
		}

		/// <summary>
		/// Mask Rangeのチェック
		/// </summary>
		private void ckbMskRange_CheckedChanged(object sender, EventArgs e)
		{
			// Updates the sample-range drawing, runs the shared checkbox handler, enables the grid
			// to match and, when checked, moves focus to the first corner box.
			DrawMskSampleRange(ckbMskRange.Checked);

			ckb_CheckedChanged(sender, e);

			dgvMskRange_SetEnable(ckbMskRange.Checked);

			if(ckbMskRange.Checked)
				ntbMskLeftX.Focus();
		}

		private void ckbMskGreater_CheckedChanged(object sender, EventArgs e)
		{
			ntbMskGreater.Enabled = ckbMskGreater.Checked; 
		}

		private void ckbMskLess0_CheckedChanged(object sender, EventArgs e)
		{
			pnlMskInc.Enabled = ckbMskLess0.Checked; 
		}

		#endregion End - Mask

		#region Calibration

		/// <summary>
		/// Saveボタン押下
		/// </summary>
		private void btnCalSave_Click(object sender, EventArgs e)
		{
			#region Check
			// SetCalibration runs before SaveFile so the saved file holds the current parameters.
			// No default file name is suggested.
			string msg = "";
			if (!CheckRegistCalibration(ref msg))
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(msg, clsImgAggrPrj.clsCommonUtil.MSG_TYPE.ERR);
				return;
			}

			if (clsImgAggrPrj.clsCommonUtil.showMsg("Save Calibration File?", clsImgAggrPrj.clsCommonUtil.MSG_TYPE.YESNO) == DialogResult.No) return;
			#endregion

			SetStatuslbl("Calibration file saving...");

			// CalibrationFile保存
			SetCalibration();
			string filter = "calibration file(*.cal)|*.cal";
			string ext    = "cal";
			SaveFile(sender, e, filter, ext, "");

			SetStatusDone();
		}

		/// <summary>
		/// Returns true only when detector id, model and image extension all equal the loaded
		/// calibration's values. All three are compared every time.
		/// </summary>
		private bool CheckChangeDetectorInfo()
		{
			bool bRet = true;
			if (!m_stCalibrationDetector.sId.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.FileType))
			{
				bRet = false;
			}
			if (!m_stCalibrationDetector.sModel.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.DetectorType))
			{
				bRet = false;
			}
			if (!m_stCalibrationDetector.sImgExtension.Equals(CLS_SETUP.CLS_CONF_PRC.CALIBRATION_INFO.ImgExtension))
			{
				bRet = false;
			}
			return bRet;
		}

		private void btnCalLoad_Click(object sender, EventArgs e)
		{
			#region initialization
			string strPath = "";
			string strErr  = "";
			#endregion

			// The browse overload writes the chosen path into txtCalLoadFile. Cancelling leaves
			// the previous text, which is loaded again if it is not empty.
			btnFileBrowse_Click(new string[] { "cal" }, txtCalLoadFile);

			strPath = txtCalLoadFile.Text.Trim();
			if (strPath.Length == 0) return;

			CLS_LOG.WriteOneLine("-->> Calibration file load Start.", true);
			SetStatuslbl("Calibration file loading...");

			// On failure the status shows an error, the message is logged, and the form is not
			// updated from the file.
			if (!CLS_SETUP.CLS_CONF_PRC.loadCalibration(strPath))
			{
				strErr = "Err LoadCalibrationFile: " + CLS_SETUP.CLS_CONF_PRC.ErrMsg;
				SetStatuslbl("Calibration file loading...Err");
				CLS_LOG.HandleMessage(strErr, true, true, m_bDebug);
				return;
			}
			txtCalLoadFile.Text = strPath;
			SetCalInfoData();
		}

		/// <summary>
		/// After a calibration load, this expands the stored data, reloads the calibration and
		/// input fields, and redraws any loaded image around BEFORE_CENTER.
		/// </summary>
		private void SetCalInfoData()
		{
			//バイナリをXMLに展開する
			CLS_SETUP.CLS_CONF_PRC.setConfCali();

			LoadConfCali();

			LoadInput();

			SetStatusDone();
			CLS_LOG.WriteOneLine("<<-- Calibration file load End.", true);

			if ((object[])CLS_SETUP.CLS_IMG_OPE.ImageObjectList != null)
			{
				uclPict.pnlAction_Show(true);

				// 画像が存在していたら、再描画
				uclPict.SetCenter(BEFORE_CENTER.X, BEFORE_CENTER.Y);

				uclPict.DrawImg(Color.Empty);
				uclPict.LoadImage();

				uclPict.pnlAction_Show(false);
			}
		}

		/// <summary>
		/// MaskファイルClearボタン押下
		/// </summary>
		private void btnCalMskClear_Click(object sender, EventArgs e)
		{
			if (txtCalMaskFile.Text.Trim().Length > 0)
				txtCalMaskFile.Text = "";
		}


		/// <summary>
		/// パラメータの履歴よりCalibrationに登録する
		/// </summary>
		private void btnParamSet_Click(object sender, EventArgs e)
		{
			// Acts only when exactly one history row is selected.
			if (dgvCalParamHistory.SelectedRows.Count != 1) return;

			int idx = dgvCalParamHistory.SelectedRows[0].Index;
			if (idx > ARR_PARAM_HISTORY.Count) return;

			// The chosen history entry is copied into the calibration values before they are
			// registered.
			SetCalibrationToHistory(idx);
			RegistCalibrationParam();
		}

		private void dgvCalParamHistory_MouseUp(object sender, MouseEventArgs e)
		{
			// The mouse button is saved on mouse-up so the double-click handler can react to the
			// left button only. It is reset to None after use.
			m_mbMouseBotton = e.Button;
		}

		private void dgvCalParamHistory_DoubleClick(object sender, EventArgs e)
		{
			if (m_mbMouseBotton == MouseButtons.Left)
			{
				btnParamSet_Click(sender, e);
				m_mbMouseBotton = MouseButtons.None;
			}
		}

		#endregion End - Calibration


		#region dgvCategory
		/// <summary>
		/// 初期化
		/// </summary>
		private void dgvCategory_Init()
		{
			// Resets the grid to a single empty row with cell selection and a transparent
			// selection colour.
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(dgvCategory);

			// データクリア
			DgvClear(dgvCategory);

			dgvCategory.SelectionMode = DataGridViewSelectionMode.CellSelect;
			dgvCategory.DefaultCellStyle.SelectionBackColor = Color.Transparent;
			dgvCategory.DefaultCellStyle.SelectionForeColor = Color.Black;

			// 行背景設定
			dgvCategory.Rows.Add();

			clsImgAggrPrj.clsGuiUtil.EndUpdate(dgvCategory);
		}

		#endregion End - dgvCategory

		#region dgvCategoryColButton_Click

		/// <summary>
		/// Lets the user enter dark image files, then shows their count in row 0, cell 2, and lists
		/// them either in the Eiger grid or in the file list. Filling the dark-count average must
		/// succeed before the category grid and list are refreshed again.
		/// </summary>
		private void dgvCategoryColButton_Click()
		{
			#region Initialization
			bool bRet = false;
			#endregion

			#region initialization
			// ファイル情報を登録
			bRet = EntryImageFile();
			// Stops when no dark data exists, before the entry result is checked.
			if (m_cCategoryData.DarkData == null) return;
			if (!bRet) return;
			
			dgvCategory.Rows[0].Cells[2].Value = m_cCategoryData.DarkData.Files.Length.ToString();
			
			if (IsHdfData)
			{
				dgvImageEiger_SetItem();
			}
			else
			{
				clsImgAggrPrj.clsGuiUtil.lstFile_SetItem(lstImageFile, m_cCategoryData.DarkData.Files, true);
			}
			#endregion

			bRet = GetDarkCountAverage();
			if (!bRet) return;

			#region 画像の総数を取得する
			dgvCategory_Set();
			if (IsHdfData)
			{
				dgvImageEiger_SetItem();
			}
			else
			{
				lstFile_SetItem(lstImageFile, m_cCategoryData.DarkData.Files, true);
			}
			#endregion
		}
		#endregion

		#region その他のメソッド
		/// <summary>
		/// 画像ファイルの登録
		/// </summary>
		private bool EntryImageFile()
		{
			// The dialog's start directory comes from the first dark file; for HDF that is its
			// first tab field. If getting the directory throws, the dark files are cleared and
			// false is returned.
			bool bRet = false;
			List<string> listNewItems = new List<string>();
			string sPath = "";

			// 最初のアイテムからパスを取得する
			#region 最初のアイテムからパスを取得する
			if (m_cCategoryData.DarkData != null)
			{
				if (m_cCategoryData.DarkData.Files != null)
				{
					if (m_cCategoryData.DarkData.Files.Length > 0 && m_cCategoryData.DarkData.Files[0].Length > 0)
					{
						string Single_File = m_cCategoryData.DarkData.Files[0];

						if (IsHdfData)
						{
							Single_File = Single_File.Split('\t')[0];
						}

						try
						{
							sPath = clsImgAggrPrj.clsCommonUtil.getDirectoryName(Single_File);
						}
						catch (Exception)
						{
							m_cCategoryData.DarkData.ClearFile();
							sPath = "";
							return false;
						}
					}
				}
			}
			#endregion

			// Hdfの場合はEigerEntry画面を呼び出す
			if (IsHdfData)
			{
				// HDF entry with no earlier dark file falls back to the averaging input path as
				// its start directory.
				if (sPath.Length == 0)
				{
					sPath = txtAveInputPath.Text.Trim();
				}
				string[] retItems = null;

				bRet = EntryEigerCategoryFile(sPath, m_cCategoryData.DarkData.Files, true, ref retItems);


				if (bRet)
				{
					m_cCategoryData.SetFile(emFileCategory.Dark, retItems.ToArray(), 0);
				}
			}
			// Hdfでない場合はEntry画面を呼び出す
			else
			{
				// Non-HDF data uses the generic entry dialog. Only a true result replaces the dark
				// file set.
				bRet = EntryCategoryFile(emFileCategory.Dark, sPath, m_cCategoryData.DarkData.Files, true, ref listNewItems);

				if (bRet)
				{
					m_cCategoryData.SetFile(emFileCategory.Dark, listNewItems.ToArray(), 0);
				}
			}

			return bRet;
		}

		/// <summary>
		/// EigerのEntryファイルの登録
		/// </summary>
		/// <param name="sPath">[I] パス</param>
		/// <param name="arrItems">[I] 名称Items</param>
		/// <param name="bPathChange">[I] 親画面からパスが変更されているかどうか</param>
		/// <param name="retItems">[O] 戻りのItems</param>
		/// <returns>true:更新、false:不変</returns>
		private bool EntryEigerCategoryFile(string sPath, string[] arrItems, bool bPathChange, ref string[] retItems)
		{
			#region initialization
			// Returns true only when fmEigerList closes with OK, and then retItems holds EntryItem
			// converted against sPath. Otherwise retItems stays null.
			bool bRet = false;
			retItems  = null;
			#endregion

			#region Error Message Check
			// The detector's image extension is the only extension the Eiger list dialog offers.
			string[] csExt = new string[] { m_stCalibrationDetector.sImgExtension };

			fmEigerList fm = new fmEigerList(
			CLS_LOG, CLS_SETUP.CLS_CONF_PRC, Python, COLOR_BACKGROUND, 
			csExt, 2, arrItems, sPath, EigerMasterFilter, bPathChange, null, m_bDebug);


			if (fm.ShowDialog(this).Equals(DialogResult.OK))
			{
				retItems = ConvStringToEigerEntryFile(sPath, fm.EntryItem);

				bRet = true;
			}
			// The dialog is disposed whatever the result, after EntryItem has been read.
			fm.Dispose();
			fm = null;
			#endregion

			return bRet;
		}

		#endregion
	}
}
