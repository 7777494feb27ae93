/*
 * Copies values from the form's controls into the shared configuration object
 * CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO, checks user input before calibration and averaging runs,
 * turns groups of controls on and off, recolours buttons, and saves a mask to a text file from a
 * background worker. Each check method appends one message line per failed rule to a ref string
 * and returns true only when no rule failed, even though its flag is named is_err.
 * fChkProcessParam calls fSetConfAve only after every averaging check passes, so that
 * configuration is written from checked values. fGetWidthSurveyData reads pixel intensities along
 * a line, skipping pixels that are masked or outside the image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Threading;
using System.Resources;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
	public partial class fmMain : clsInvisibleForm
	{
		// (Detector file parameter)
		private struct stSetDetector{
			/// <summary>
			/// fSetConfDetector(stSetDetector) forwards only the first seven fields; dDistance,
			/// dWavelength, dSector and iSectorPos are not copied into the configuration there.
			/// </summary>
			public string sName;
			public string sModel; 
			public string sImgExtension; 
			public long lWidth; 
			public long lHeight;
			public double dPxWidth;
			public double dPxHeight;
			public double dDistance;
			public double dWavelength;
			public decimal[] dSector;
			public int iSectorPos;
		}
			
		/// <summary>
		/// Writes the averaging tab into CONFIG_INFO; fChkProcessParam calls it only after all of
		/// its checks pass, which is why SelectedItem and SelectedIndex below are not tested for -1
		/// or null.
		/// </summary>
		private void fSetConfAve(){
			// -- Input path & data --
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder = txtAveInputPath.Text.Trim();
			// InputFolder keeps the trimmed text as typed, while FILE_PATH gets the same text
			// passed through CLS_COMMON.chkPathEnd.
			CLS_SETUP.FILE_PATH = CLS_COMMON.chkPathEnd( txtAveInputPath.Text.Trim() );
			// MaskFlg is 1 with the file name when masking is checked; otherwise it is 0 with an
			// empty name, so a file name typed earlier is not kept.
			int iMask = 0;
			string sMaskName = "";
			if( ckbAveMask.Checked ){
				iMask = 1;
				sMaskName = txtAveMaskFile.Text.Trim();
			}
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg = iMask;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile = sMaskName;

			// ProcessAll is a bit set: 1 for ckbPrcUnit_1 and 2 for ckbPrcUnit_2, so both checked
			// gives 3; ProcessAllName is filled only when bit 2 is set.
			iMask = 0;
			sMaskName = "";
			if( ckbPrcUnit_1.Checked ) iMask ++;
			if( ckbPrcUnit_2.Checked ){
				iMask += 2;
				sMaskName = txtAveProcAll.Text.Trim();
			}
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll = iMask;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName = sMaskName;
			
			iMask = 0;
			// The range list is cleared before it is rebuilt, so repeated calls don't add
			// duplicates; only ranges with Process above 0 are copied.
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Clear();
			for( int ii = 0; ii < ARR_RANGE_LIST.Count; ii ++ ){
				clsRangeSpecification range = ARR_RANGE_LIST[ii];
				if( range.Process > 0 )
					CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Add( range );
			}
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder = txtAveOutputPath.Text.Trim();
			
			// -- Standarization --
			iMask = 0;
			sMaskName = "";
			double stdValue = 0;
			double aveAbsVal = 0;
			string absStdColName = "";
			// StandardFlg is 0 for no normalization, 1 for the file method and 2 for an entered
			// value; in entered mode the file name, column id and ABS_AVE_VALUE keep the reset
			// values above.
			if( ckbStandard.Checked ){
				if( rdbStdEnter.Checked ){
					iMask = 2;
					stdValue = decimal.ToDouble( ntbStdEnter.Value );
				}else if( rdbStdFile.Checked ){
					iMask = 1;
					sMaskName = txtAveStdFile.Text.Trim();
					stdValue = decimal.ToDouble( ntbStandard.Value );
					aveAbsVal = decimal.ToDouble( ntbAveAbsAverage.Value );
					
					clsFacility vFacility = new clsFacility();
					clsCounterFile vCounter = new clsCounterFile();
					// ColumnNo is the Id of the first counter file whose Name matches the selected
					// column text; if the facility lookup fails or no name matches, it stays
					// empty.
					if( CLS_SETUP.CLS_CONF_PRC.getFacilityInfo( cmbFacility.SelectedItem.ToString(), 1, ref vFacility ) ){
						for(int ii = 0; ii < vFacility.CounterFile.Count; ii ++){
							if( vFacility.CounterFile[ii].Name.Equals(cmbStdCol.SelectedItem.ToString()) ){
								absStdColName = vFacility.CounterFile[ii].Id;
								break;
							}
						}
					}
				}
			}
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFlg = iMask;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardFile = sMaskName;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.StandardValue = stdValue;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ColumnNo = absStdColName;
			CLS_SETUP.ABS_AVE_VALUE = aveAbsVal;
			
			// -- Average file parameter --
			int iOut = 0;
			// OutputType stores the combo index directly, so the combo's item order decides the
			// output type.
			iOut = cmbAveOutCol.SelectedIndex;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType = iOut;			
		}
		/// <summary>
		/// Set the detector configuration.
		/// </summary>
		/// <param name="stDetector">Dector parameter.</param>
		private void fSetConfDetector( stSetDetector stDetector ){
			// Only the file type, model, extension, image size and pixel size reach the
			// configuration; wavelength and distance are set by fSetConfig instead.
			fSetConfDetector( stDetector.sName, stDetector.sModel, stDetector.sImgExtension, stDetector.lWidth, stDetector.lHeight, stDetector.dPxWidth, stDetector.dPxHeight);
		}
		/// <summary>
		/// Set the detector configuration.
		/// </summary>
		/// <param name="sName">File extension name</param>
		/// <param name="sModel">Detector Model.</param>
		/// <param name="sImgExtension">FileType</param>
		/// <param name="lWidth">Image Width</param>
		/// <param name="lHeight">Image Height</param>
		/// <param name="dPxWidth">Pixel width</param>
		/// <param name="dPxHeight">Pixel height</param>
		private void fSetConfDetector( string sName, string sModel, string sImgExtension, long lWidth, long lHeight, double dPxWidth, double dPxHeight){
			// sName is stored as FileType and sModel as DetectorType.
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = sName;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = sImgExtension;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = dPxWidth;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = dPxHeight;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType = sModel;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = lWidth;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = lHeight;
		}
		/// <summary>
		/// Set the configuration file.
		/// </summary>
		private void fSetConfig(){
			// WaveLength
			double dWL = decimal.ToDouble( ntbWaveLength.Value );
			// Writes the calibration tab and m_stCalibrationDetector into CONFIG_INFO; unlike
			// fSetConfDetector it also sets wavelength, distance, calibrant, beam center and
			// tilts. The calibrant is taken by using cmbCalibrant.SelectedIndex as an index into
			// CALIBRANT_INFO.Calibrant, so the combo order must match that list, and an index of
			// -1 is out of range.
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength = dWL;
			// Distance
			double dDis = decimal.ToDouble( ntbDistance.Value );
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance = dDis;
			// Calibrant Standard
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Calibrant = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[ cmbCalibrant.SelectedIndex ].Id;
			// center.X( ntbImgCenterX )
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X = (float)ntbCenterX.Value;
			// center.Y( ntbImgCenterY )
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y = (float)ntbCenterY.Value;
			// -- Detector parameter -- 
			// FileType( m_stCalibrationDetector )
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = m_stCalibrationDetector.sName;
			// ImgExtension
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = m_stCalibrationDetector.sImgExtension;
			// PixWidth
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = m_stCalibrationDetector.dPxWidth;
			// PixHeight
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = m_stCalibrationDetector.dPxHeight;
			// DetectorType
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType = m_stCalibrationDetector.sModel;
			// Image width
			long lImgW = (long)m_stCalibrationDetector.lWidth;
			// Image height
			long lImgH = (long)m_stCalibrationDetector.lHeight;
			// Image width and height come from the detector struct, not from the loaded image.
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = lImgW;
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = lImgH;
			// Angle Inclination( ntbTiltH, ntbTiltV )
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH = decimal.ToDouble( ntbHorizontal.Value );
			// SlopeH and SlopeV are read from ntbHorizontal and ntbVertical.
			CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV = decimal.ToDouble( ntbVertical.Value );
		}
		/// <summary>
		/// Enables or disables the calibration controls together. The tilt group and its checkbox
		/// change only while the group is visible, so a hidden tilt group keeps its previous state.
		/// </summary>
		private void fLockCalControl( bool bEnable ){
			// Center
			grpCalBC.Enabled = bEnable;
			ckbRefBC.Enabled = bEnable;
			// WL/SD
			grpCalWLSD.Enabled = bEnable;
			ckbRefWL.Enabled = bEnable;
			// Tilt
			if( grpRefTilts.Visible ) grpRefTilts.Enabled = bEnable;
			if( grpRefTilts.Visible ) ckbRefTitls.Enabled = bEnable;
			// Std Diffration
			grpCalCalibrant.Enabled = bEnable;
			// Last control
			pnlRefine.Enabled = bEnable;
			// These four controls are also set by fLockBtn, so whichever of the two methods runs
			// last decides their state.
			pnlOuterExe.Enabled = bEnable;
			btnRegist.Enabled = bEnable;
			btnCalSave.Enabled = bEnable;
		}
		/// <summary>
		/// Lack the all control of form 
		/// </summary>
		/// <param name="flg">Lock flg</param>
		/// <param name="auto">Auto-run flag</param>
		private void fLockBtn( bool flg, bool auto ){
			// Enables or disables the detector, mask, calibration and averaging controls in one
			// call.
			if( CLS_SETUP.CLS_IMG_OPE.m_ImgData != null ) btnMskSave.Enabled = flg;
			// (Detector file parameter)
			grpDetc.Enabled = flg;
			btnDetcSet.Enabled = flg;
			// (Mask file parameter)
			btnMskSave.Enabled = flg;
			grpMsk.Enabled = flg;
			// (Calibration file parameter)
			btnCalSave.Enabled = flg;
			grpCalFile.Enabled = flg;
			// (Calibration setting control Area)
			grpCalSetting.Enabled = flg;
			grpCalDetector.Enabled = flg;
			pnlRefine.Enabled = flg;
			btnRegist.Enabled = flg;
			// (Average process control Area)
			pnlOuterExe.Enabled = flg;
			btnAveRun.Enabled = flg;
			grpAveInput.Enabled = flg;
			grpAveOutput.Enabled = flg;
			grpSubAve.Enabled = flg;
			grpSubSub.Enabled = flg;
			grpAbsBase.Enabled = flg;
			grpAbsCalibration.Enabled = flg;
			btnAbsCalRun.Enabled = flg;
			// When auto is true, the auto-run button keeps its current state; only calls with auto
			// false change it.
			if( !auto ) btnAveAuto.Enabled = flg;
		}
		/// <param name="active">activation flag</param>
		private void fLockPnlAverage( bool active ){
			// Recolours btnAddRange: active uses BTN_ACTIVE for the back colour and BTN_ACTIVE_STR
			// for the text, and passive uses the BTN_PASSIVE pair. The two methods below apply the
			// same rule to btnSubAveAdd and btnSubSmplAdd.
			Color cBackColor = Color.Empty;
			Color stv = Color.Empty;
			if( active ){
				cBackColor = BTN_ACTIVE;
				stv = BTN_ACTIVE_STR;
			}else{
				cBackColor = BTN_PASSIVE;
				stv = BTN_PASSIVE_STR;
			}
			btnAddRange.BackColor = cBackColor;
			btnAddRange.ForeColor = stv;
		}
		/// <param name="active">activation flag</param>
		private void fLockPnlSubAverage( bool active ){
			// Same colour rule as fLockPnlAverage, applied to btnSubAveAdd.
			Color cBackColor = Color.Empty;
			Color stv = Color.Empty;
			if( active ){
				cBackColor = BTN_ACTIVE;
				stv = BTN_ACTIVE_STR;
			}else{
				cBackColor = BTN_PASSIVE;
				stv = BTN_PASSIVE_STR;
			}
			btnSubAveAdd.BackColor = cBackColor;
			btnSubAveAdd.ForeColor = stv;
		}
		/// <param name="active">activation flag</param>
		private void fLockPnlSubSample( bool active ){
			// Same colour rule as fLockPnlAverage, applied to btnSubSmplAdd.
			Color cBackColor = Color.Empty;
			Color stv = Color.Empty;
			if( active ){
				cBackColor = BTN_ACTIVE;
				stv = BTN_ACTIVE_STR;
			}else{
				cBackColor = BTN_PASSIVE;
				stv = BTN_PASSIVE_STR;
			}
			btnSubSmplAdd.BackColor = cBackColor;
			btnSubSmplAdd.ForeColor = stv;
		}
		/// <summary>
		/// Checks that calibration can be registered. A true result means every check passed; each
		/// failed check adds its own line, so the user sees all problems at once.
		/// </summary>
		private bool fChkRegistCalibration( ref string retErr ){
			retErr = "";
			bool is_err = true;

			if( CLS_SETUP.CLS_IMG_OPE.m_ImgData == null ){
				is_err = false;
				retErr = retErr + "- Load an image data.\r\n";
			}
			// Check detector information.
			if( m_stCalibrationDetector.sName == null ){
				is_err = false;
				retErr = retErr + "- Please select the detector name.\r\n";
			}else if( m_stCalibrationDetector.sName.Length == 0 ){
				is_err = false;
				retErr = retErr + "- Please select the detector name.\r\n";
			}
			if( m_stCalibrationDetector.sModel == null ){
				is_err = false;
				retErr = retErr + "- Please select the detector model.\r\n";
			}else if( m_stCalibrationDetector.sModel.Length == 0 ){
				is_err = false;
				retErr = retErr + "- Please select the detector model.\r\n";
			}else{
				// Width and height are checked only when a model is set, so a missing model hides
				// size errors.
				if( m_stCalibrationDetector.lWidth == 0 ){
					is_err = false;
					retErr = retErr + "- Please enter the image width.\r\n";
				}
				if( m_stCalibrationDetector.lHeight == 0 ){
					is_err = false;
					retErr = retErr + "- Please enter the image height.\r\n";
				}
			}
			if( m_stCalibrationDetector.sImgExtension == null ){
				is_err = false;
				retErr = retErr + "- Please select the file tyle.\r\n";
			}else if( m_stCalibrationDetector.sImgExtension.Length == 0 ){
				is_err = false;
				retErr = retErr + "- Please select the file tyle.\r\n";
			}
			// Wavelength and distance must be strictly positive; zero counts as not entered.
			if( ntbWaveLength.Value <= 0 ){
				is_err = false;
				retErr = retErr + "- Please enter the wavelength.\r\n";
			}
			if( ntbDistance.Value <= 0 ){
				is_err = false;
				retErr = retErr + "- Please enter the camera distance.\r\n";
			}
			if( cmbCalibrant.SelectedIndex == -1 ){
				is_err = false;
				retErr = retErr + "- Please select the calibrant.\r\n";
			}
			// A sector count of exactly zero is rejected.
			if( ntbSector.Value == 0 ){
				is_err = false;
				retErr = retErr + "- Please enter the num sector.\r\n";
			}
			return is_err;
		}
		/// <summary>
		/// Drawing rings needs only a loaded image.
		/// </summary>
		private bool fChkCalibDrawRing( ref string retErr ){
			retErr = "";
			bool is_err = true;

			if( CLS_SETUP.CLS_IMG_OPE.m_ImgData == null ){
				is_err = false;
				retErr = retErr + "- Load an image data.\r\n";
			}
			return is_err;
		}
		/// <summary>
		/// Check the refine calibration parameter.
		/// </summary>
		/// <param name="retErr">error messsage</param>
		private bool fChkRefineCalibration( ref string retErr ){
			retErr = "";
			bool is_err = true;
			// 1. Image data empty
			if( CLS_SETUP.CLS_IMG_OPE.m_ImgData == null ){
				is_err = false;
				retErr = retErr + "- Load an image data.\r\n";
			}
			// 2. Refinement check status
			// Base point / Beam Center. WaveLength / SampleDetcotr distance, Tilt on horizontal axis / Tilt on vertical axis
			if( !ckbRefBC.Checked && !ckbRefTitls.Checked && !ckbRefWL.Checked ){
				is_err = false;
				retErr = retErr + "- Refine item has not been selected.\r\n";
			}else if( ckbRefWL.Checked ){
				if( !rdbDistance.Checked && !rdbWavelength.Checked ){
					is_err = false;
					retErr = retErr + "- Please select one or the other.[WaveLength/Camera distance]\r\n";
				}
			}
			// 3. Calibrant check
			if( cmbCalibrant.SelectedIndex == -1 ){
				is_err = false;
				retErr = retErr + "- Calibrant has not been selected.\r\n";
			}else{
				// Calibrant check
				int iNoRow = 0;
				// Stops at the first calibrant row that is checked and has a width and value above
				// 0; if the loop reaches the end, no row is usable. For example, with 3 rows where
				// only row 2 is checked but has width 0, iNoRow ends at 3. The row count comes
				// from myD_Backs, so the other row arrays are indexed with the same range.
				for( iNoRow = 0; iNoRow < myD_Backs.Length; iNoRow ++ ){
					if( myD_Ckbs[iNoRow].Checked && myD_Widths[iNoRow].Value > 0 && myD_Values[iNoRow].Value > 0 ) break;
				}
				// A missing usable row is accepted when the extra calibrant item is turned on.
				if( iNoRow >= myD_Backs.Length && !ckbAdd.Checked ){
					is_err = false;
					retErr = retErr + "- Please select and setting Calibrant item.\r\n";
				}
				if( ckbAdd.Checked ){
					// The extra item needs all three of its values to be non-zero.
					if( ntbD_AddN.Value == 0 || ntbD_AddW.Value == 0 || ntbD_Add.Value == 0 ){
						is_err = false;
						retErr = retErr + "- Please setting Calibrant item.\r\n";
					}
				}
			}
			// Detector presence check.
			if( string.IsNullOrEmpty( m_stCalibrationDetector.sName ) ){
				is_err = false;
				retErr = retErr + "- FileType has not been selected.\r\n";
			}else if( string.IsNullOrEmpty( m_stCalibrationDetector.sModel ) ){
				is_err = false;
				retErr = retErr + "- DetectorType has not been selected.\r\n";
			}
			// About set values
			if( ntbWaveLength.Value <= 0 ){
				is_err = false;
				retErr = retErr + "- Please enter the Wevelength.\r\n";
			}
			if( ntbDistance.Value <= 0 ){
				is_err = false;
				retErr = retErr + "- Please enter the Camera distance.\r\n";
			}
			if( ntbSector.Value == 0 ){
				is_err = false;
				retErr = retErr + "- Please specify Sector.\r\n";
			}
			return is_err;
		}
		/// <summary>
		/// The parameter check of the image averaging.
		/// </summary>
		/// <param name="retErr">error message.</param>
		private bool fChkProcessParam( bool auto, ref string retErr ){
			retErr = "";
			bool is_err = true;
			string strInput = "";
			
			// About calibration file.
			if( m_stCalibrationDetector.sImgExtension == null ){
				retErr = retErr + "- Please select the [Image extension].\r\n";
				is_err = false;
			}else{
				strInput = m_stCalibrationDetector.sImgExtension;
				if( strInput.Length == 0 ){
					retErr = retErr + "- Please select the [image extension].\r\n";
					is_err = false;
				}
			}

			// About input data path.
			strInput = txtAveInputPath.Text.Trim();
			if( strInput.Length == 0 ){
				retErr = retErr + "- Please enter the [InputDataPath].\r\n";
				is_err = false;
			}else if( !CLS_COMMON.chkDirExists(strInput) ){
				retErr = retErr + "- " + CLS_COMMON.getErrMsg() + "\r\n";
				is_err = false;
			}else{
				// Get all file in the directory.
				fSetFileList(0);
				// fSetFileList(0) refreshes ARR_ALL_FILE as part of this check; the list is read
				// only when the input folder exists.
				if( ARR_ALL_FILE.Count == 0 ){
					retErr = retErr + "- There is no image data in the specified folder.\r\n";
					is_err = false;
				}
			}
			
			// About MaskFile.
			if( ckbAveMask.Checked ){
				strInput = txtAveMaskFile.Text.Trim();
				if( strInput.Length == 0 ){
					retErr = retErr + "- Please enter the [MaskFile].\r\n";
					is_err = false;
				}else if( !CLS_COMMON.chkFileExists(strInput) ){
					retErr = retErr + "- Input file does not exist.[MaskFile]\r\n";
					is_err = false;
				}
			}
			
			// About processate.
			if( !ckbPrcUnit_1.Checked && !ckbPrcUnit_2.Checked && fGetValidRangeListData() == 0 ){
				retErr = retErr + "- Please specify the [ProcessUnit].\r\n";
				is_err = false;
			}else if( auto ){
				if( ckbPrcUnit_2.Checked || (fGetValidRangeListData() > 0) ){
					retErr = retErr + "- In Auto-run mode, You can only select All-individual.\r\n";
					is_err = false;
				}
			}else{
				if( ckbPrcUnit_2.Checked ){
					strInput = txtAveProcAll.Text.Trim();
					if( strInput.Length == 0 ){
						retErr = retErr + "- Please enter the [ProcessUnit/OutputName]\r\n";
						is_err = false;
					}else if( !CLS_COMMON.chkSaveFile(strInput) ){
						retErr = retErr + "- " + CLS_COMMON.getErrMsg() + "[ProcessUnit/OutputName]\r\n";
						is_err = false;
					}
				}
			}
			
			// About output path.
			strInput = txtAveOutputPath.Text.Trim();
			if( strInput.Length == 0 ){
				retErr = retErr + "- Please enter the [OutputDataPath].\r\n";
				is_err = false;
			}else if( !CLS_COMMON.chkDirExists(strInput) ){
				retErr = retErr + "- " + CLS_COMMON.getErrMsg() + "\r\n";
				is_err = false;
			}
			// About Standardization
			if( ckbStandard.Checked ){		//Use Standardization.
				// With normalization on, either an entered non-zero factor or the file method must
				// be chosen.
				if( rdbStdEnter.Checked ){	// Enter
					if( ntbStdEnter.Value == 0 ){
					retErr = retErr + "- Please enter the [NormalizationFactor].\r\n";
						is_err = false;
					}
				}else if( rdbStdFile.Checked ){	// File
					// File Path
					strInput = txtAveStdFile.Text.Trim();
					// Blank & whitespace
					if( strInput.Length == 0 ){
						retErr = retErr + "- Please enter the [NormalizationFile].\r\n";
						is_err = false;
					}else{
						// A new clsFacility is used until getFacilityInfo fills it for the
						// selected facility.
						clsFacility vFacility = new clsFacility();
						if( cmbFacility.SelectedIndex == -1 ){
							retErr = retErr + "- Please select the [Facility].\r\n";
							is_err = false;
						}else{
							if( !CLS_SETUP.CLS_CONF_PRC.getFacilityInfo( cmbFacility.SelectedItem.ToString(), 1, ref vFacility )){
								retErr = retErr + "- Failed to get the configuration file. [Facility].\r\n";
								is_err = false;
							}
						}
						if( cmbStdCol.SelectedIndex == -1 ){
							// Must select the column.
							retErr = retErr + "- Please select the [Column].\r\n";
							is_err = false;
						}

						// Extension check
						if( !CLS_COMMON.chkFileExists( strInput ) ){
							retErr = retErr + "- Input file does not exist.[NormalizationFile]\r\n";
							is_err = false;
						}else if( !vFacility.Extension.Equals( CLS_COMMON.getFileExtension(strInput) ) ){
							retErr = retErr + "- Chose a different file.[NormalizationFile]\r\n";
							is_err = false;
						}else if( !CLS_SETUP.loadStandardInfo( strInput, vFacility ) ){
							retErr = retErr + "- Failed to get the file.\r\n[" + CLS_SETUP.getErrMsg() + "]\r\n";
							is_err = false;
						}
					}
					// In file mode the factor must also be non-zero, and this is checked even when
					// the file checks fail.
					if( ntbStandard.Value == 0 ){
						retErr = retErr + "- Please enter the [NormalizationFactor].\r\n";
						is_err = false;
					}
				}else{ // There is no choice.
					retErr = retErr + "- Please select the setting method of Normalization.[Normalization]\r\n";
					is_err = false;
				}
			}
			// About output file.
			if( cmbAveOutCol.SelectedIndex == -1 ){
				retErr = retErr + "- Please enter the [1stColumn].\r\n";
				is_err = false;
			}
			
			// Setting configuration file 
			if( is_err ) fSetConfAve();
			return is_err;
		}
		/// <summary>
		/// Save mask data.
		/// </summary>
		/// <param name="sender">Background worker.</param>
		/// <param name="e">Work event arguments.</param>
		private bool fSaveMaskData( object sender, DoWorkEventArgs e ){
			// Returns true only when an exception is caught. Normal completion, an empty file
			// name, a true result from getMaskData and cancellation all return false.
			bool is_err = false;
			StreamWriter cls_Write = null;
			BackgroundWorker backgroundWorker1 = (BackgroundWorker)sender;
			List<string> log = new List<string>();
			string progressData = "";
			try{
				// Check the saving file name.
				if( MSK_SAVE_FILE.Length == 0 ) return is_err;
				
				// Size and file name come from the first loaded image; arrChk is indexed [x, y],
				// width by height.
				long iImgHeight = (long)( (clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0] ).Height;
				long iImgWidth = (long)( (clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0] ).Width;
				string sFile = ( (clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0] ).FileName;
				bool[,] arrChk = new bool[ iImgWidth, iImgHeight ];
				string outTX = "";

				// Progress bar
				progressData = "[cap]Saving...\t[max]100\t[percent]";
				// Progress messages are tab-separated tagged fields such as [cap], [max],
				// [percent] and [vis].
				backgroundWorker1.ReportProgress( 0, progressData );
				
				log.Add( "-->> MaskSave Start." );
				log.Add( " - MaskFile: " + MSK_SAVE_FILE );
				log.Add( " - ImgFile: " + sFile );
				log.Add( " - Size: W=" + iImgWidth.ToString() + " H=" + iImgHeight.ToString() );
				CLS_LOG.Write( log.ToArray(), true );
				// The mask file is overwritten, not appended, and written with the Shift_JIS
				// encoding; three "# " header lines come first.
				cls_Write = new StreamWriter(MSK_SAVE_FILE, false, Encoding.GetEncoding("shift_jis"));
				Console.WriteLine( "<MaskSave Start> " + CLS_COMMON.getDate("yyyy/MM/dd","HH:mm:ss fff") );
				// Writting header infomation.
				string buff = "";
				buff = "# ImageFile=" + sFile;
				cls_Write.WriteLine( buff );
				buff = "# Width=" + iImgWidth.ToString();
				cls_Write.WriteLine( buff );
				buff = "# Height=" + iImgHeight.ToString();
				cls_Write.WriteLine( buff );
				// If getMaskData returns true, the method ends here, leaving only the header in
				// the file.
				if( uclPict.getMaskData( ref arrChk, ref outTX) ) return is_err;
				// Writting body infomation.
				double nowPercent = 0;
				// Writes one line per image row: each masked point is written as "X Y", and points
				// are separated by tabs, for example "3 5\t4 5". Rows with no points write no
				// line, so the line count can be lower than the height.
				for( long yy = 0; yy < iImgHeight; yy++ ){
					// Cancel process.
					if( !fChkRunProcCancel( backgroundWorker1, e ) )	return is_err;
					
					int iLocPnt = 0;
					Point[] buffData = uclPict.getMaskData1Line( arrChk, (int)yy );
					buff = "";
					for( int ii = 0; ii < buffData.Length; ii ++ ){
						// iLocPnt puts a tab before every point except the first.
						if( iLocPnt > 0 ) buff += "\t";
						buff += buffData[ii].X.ToString() + " " + buffData[ii].Y.ToString();
						iLocPnt ++;
					}
					if( buff.Length > 0 )
						cls_Write.WriteLine( buff );
					// ProgressBar
					nowPercent = Math.Round((double)(yy + 1) / (double)iImgHeight * 100);	// Percent
					progressData = "[cap]Saving...\t[percent]";
					backgroundWorker1.ReportProgress((int)nowPercent, progressData );	// Send progress percent.To the MainFrom for display.
				}
				progressData = "[cap]All Complete !\t[vis]\t[percent]";
				// The final report passes the configured ImgHeight as the progress value along
				// with the [vis] tag.
				backgroundWorker1.ReportProgress((int)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight, progressData );	// Send progress percent.To the MainFrom for display.
				Thread.Sleep(250);
				Console.WriteLine( "<MaskSave End> " + CLS_COMMON.getDate("yyyy/MM/dd","HH:mm:ss fff") );
				CLS_LOG.WriteOneLine( "<<-- MaskSave End.", true );
			}catch( Exception e1 ){
				Console.WriteLine( "Err: " + e1.Message );
				is_err = true;
			}finally{
				// Closes the writer on every path, including the early returns and exceptions.
				if( cls_Write != null ){
					cls_Write.Close();
					cls_Write.Dispose();
					cls_Write = null;
				}
			}
			return is_err;
		}
		/// <summary>
		/// debug write on the console thearyCalibration infomation
		/// </summary>
		/// <param name="arrTheory">array of clsCalibrationCycleInfo</param>
		private void debugWriteConsoleTheory( List<clsCalibrationCycleInfo> arrTheory ){
			// Prints a tab-separated header and one row per entry to the console.
			string strTmp = "";
			strTmp = "Enable\tAngle\tX\tY\tDist\tTheta\tValue";
			Console.WriteLine( strTmp );
			for(int ii=0; ii<arrTheory.Count; ii++){
				strTmp = arrTheory[ii].bEnable.ToString() 
					+ "\t" + arrTheory[ii].dAngle 
					+ "\t" + arrTheory[ii].pfPos.X.ToString() 
					+ "\t" + arrTheory[ii].pfPos.Y.ToString() 
					+ "\t" + arrTheory[ii].dDistance.ToString() 
					+ "\t" + arrTheory[ii].dTheta.ToString() 
					+ "\t" + arrTheory[ii].dValue.ToString();
				Console.WriteLine( strTmp );
			}
		}
		/// <summary>
		/// Get intensities value on the line.
		/// </summary>
		/// <param name="pos"> Center position.[px] </param>
		/// <param name="angle"> Angle.[°] </param>
		/// <param name="width"> Line Width.[px] </param>
		/// <param name="retArr"> AharyStrage for receiving the results..[px] </param>
		private bool fGetWidthSurveyData( PointF pos, double angle, int width, int imgWidth, int imgHeight, ref stImageInfo[] retArr ){
			// Fills result with sample points from getCoordinate2Distance for a line through pos
			// at the given angle and width. Points outside the image or masked get bEnabled false
			// and a NaN value; the others get the first image's intensity. Returns true when at
			// least one point received an intensity.
			List<stImageInfo> result = new List<stImageInfo>();
			clsSetting setting =new clsSetting();
			bool is_err = false;

			setting.getCoordinate2Distance( pos, angle, width, ref result );
			// Each changed element is written back at the same index with RemoveAt and Insert, so
			// the order and count of result stay unchanged.
			for( int ii = result.Count - 1; ii >= 0; ii -- ){
				stImageInfo rectmp = result[ii];
				
				// Valid coordinates are 0 ≤ X < imgWidth and 0 ≤ Y < imgHeight; with imgWidth 100,
				// X = 100 is outside.
				if( rectmp.pPos.X >= imgWidth || rectmp.pPos.Y >= imgHeight || rectmp.pPos.X < 0 || rectmp.pPos.Y < 0 ){
					rectmp.bEnabled = false;
					rectmp.dValue = double.NaN;
					result.RemoveAt(ii);
					result.Insert( ii, rectmp );
				}else if( CLS_SETUP.getMaskData( rectmp.pPos.X, rectmp.pPos.Y ) ){
					rectmp.bEnabled = false;
					rectmp.dValue = double.NaN;
					result.RemoveAt(ii);
					result.Insert( ii, rectmp );
				}else{
					// Image intensity option in concrete.
					double toutFukusu = ( (clsImgData)CLS_SETUP.CLS_IMG_OPE.m_ImgData[0] ).getImgData( rectmp.pPos.X, rectmp.pPos.Y );
					rectmp.dValue = toutFukusu;
					result.RemoveAt(ii);
					result.Insert( ii, rectmp );
					is_err = true;
				}
			}
			retArr = result.ToArray();
			return is_err;
		}
	}
}
