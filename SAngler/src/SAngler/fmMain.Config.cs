/*
 * Copies the form's autorun settings into the shared configuration object, sets the enabled state
 * and colours of groups of controls, and checks user input before calibration registration, ring
 * drawing, refinement and processing. The enable/colour methods test InvokeRequired, so they can
 * be called from a worker thread and still change controls on the UI thread. Each Check* method
 * clears its ref message string, runs all of its checks without stopping at the first failure,
 * adds one CRLF-terminated line per problem and returns false if any check failed.
 * CheckProcessParam calls CheckCounterFileEntry, which loads a counter file for a facility and
 * looks up a sample file in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Al = System.Windows.Forms.AnchorStyles;

namespace SAngler
{
  using clsImgAggrPrj;
  using System.Drawing.Drawing2D;
  using System.Linq;
  using System.Drawing.Imaging;
  using System.Runtime.InteropServices;
  using System.Diagnostics;
  using System.IO;
  using static clsImgAggrPrj.clsCommonUtil;

  partial class fmMain
  {
    /// <summary>
    /// Writes the current autorun state from m_stAutorunInfo, the Air/Cell/Background subtraction
    /// entries, the facility and column ids and the counter file list into
    /// CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO, then calls SetConfigCategoryData. Fields that the
    /// selected mode does not use are cleared in m_stAutorunInfo first, so the stored configuration
    /// gets zero or empty values for them.
    /// </summary>
    private void SetConfigAutorunSetting(string[] arrCounterFile, string sFacilityId, string sCol0Id, string sCol1Id)
    {
      // The three NoPick modes zero dPoint before it is copied. For example, mode NoPickSubtract1
      // with dPoint 12.5 stores Point = 0.0, and m_stAutorunInfo also keeps 0.0 afterwards.
      if ((m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickAverage)) ||
          (m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickSubtract1)) ||
          (m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickSubtract3)))
      {
        m_stAutorunInfo.dPoint = 0.0d;
      }
      // The two average modes clear the output path and conversion factor. NoPickAverage matches
      // both conditions, so its Point, OutputFolder and ConversionFactor are all stored empty or
      // zero.
      if ((m_stAutorunInfo.emMode.Equals(emAutorunMode.NoPickAverage))||
         (m_stAutorunInfo.emMode.Equals(emAutorunMode.PickAverage)))
      {
        m_stAutorunInfo.sOutputPath = "";
        m_stAutorunInfo.dConversionFactor = 0.0d;
      }
      // Mode and ConversionFactorType are stored as int casts of their enums, so the stored
      // numbers follow the order of the enum members.
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Mode = (int)m_stAutorunInfo.emMode;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Point = m_stAutorunInfo.dPoint;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.RefinePrefix = m_stAutorunInfo.sPrefix;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.OutputFolder = m_stAutorunInfo.sOutputPath;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.SampleCounterNo = m_stAutorunInfo.sSampleCounterNo;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor = m_stAutorunInfo.dConversionFactor;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType = (int)(m_stAutorunInfo.emConversionFactorType);
      // Each subtraction entry is a new clsSubtractFile built from the File, Conc and Multi of the
      // form's Air, Cell and Background members, and it replaces whatever entry the configuration
      // held before.
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = new clsImgAggrPrj.clsSubtractFile(Air.File, Air.Conc, Air.Multi);
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell = new clsImgAggrPrj.clsSubtractFile(Cell.File, Cell.Conc, Cell.Multi);
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background = new clsImgAggrPrj.clsSubtractFile(Background.File, Background.Conc, Background.Multi);

      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId = sFacilityId;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0 = sCol0Id;
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1 = sCol1Id;

      // The counter file list comes from the m_arrCounterFile field, turned into an array, passed
      // through GetCounterFileList and wrapped in a new List that is assigned to the
      // configuration.
      CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles = new List<clsImgAggrPrj.clsCounterFileItem>(GetCounterFileList(m_arrCounterFile.ToArray()));

      // Runs last, after every autorun field above has been written.
      SetConfigCategoryData();
    }
    /// <summary>
    /// Calibration 制御の有効化を行います
    /// </summary>
    /// <param name="bEnable">制御を行うかのフラグ</param>
    private void LockCalControl(bool bEnable)
    {
      // Off the UI thread, each control is changed by its own synchronous Invoke call. On the UI
      // thread, the properties are set directly. Both branches touch the same controls. btnRegist
      // changes only when m_bDebug is set; otherwise it keeps its current state.
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(() => grpCalBC.Enabled = bEnable));  //BeamCenter x,y
        Invoke(new MethodInvoker(() => ckbRefBC.Enabled = bEnable));  //RefineBC
        Invoke(new MethodInvoker(() => grpCalWLSD.Enabled = bEnable));//WaveLength,SampleDist
        Invoke(new MethodInvoker(() => ckbRefWL.Enabled = bEnable));  //RefineWL,SD
        Invoke(new MethodInvoker(() => grpRefTilts.Enabled = bEnable));  //Tilts
        Invoke(new MethodInvoker(() => ckbRefTilts.Enabled = bEnable));  //RefineTilts
        Invoke(new MethodInvoker(() => grpCalCalibrant.Enabled = bEnable));  //Calibrant
        Invoke(new MethodInvoker(() => pnlRefine.Enabled = bEnable));  //RefineParameter
        Invoke(new MethodInvoker(() => pnlParamHistory.Enabled = bEnable));//ParamHistory
        Invoke(new MethodInvoker(() => btnCalSave.Enabled = bEnable));//ParamHistory
        if (m_bDebug)
        {
          Invoke(new MethodInvoker(() => btnRegist.Enabled = bEnable));//ParamHistory
        }
      }
      else
      {
        grpCalBC.Enabled = bEnable;   //BeamCenter x,y
        ckbRefBC.Enabled = bEnable;   //RefineBC
        grpCalWLSD.Enabled = bEnable; //WaveLength,SampleDist
        ckbRefWL.Enabled = bEnable;   //RefineWL,SD
        grpRefTilts.Enabled = bEnable;   //Tilts
        ckbRefTilts.Enabled = bEnable;   //RefineTilts
        grpCalCalibrant.Enabled = bEnable;   //Calibrant
        pnlRefine.Enabled = bEnable;   //RefineParameter
        pnlParamHistory.Enabled = bEnable; //ParamHistory
        if (m_bDebug)
        {
          btnRegist.Enabled = bEnable;  //ParamHistory
        }
        btnCalSave.Enabled = bEnable;  //ParamHistory
      }
    }
    /// <summary>
    /// flg is the Enabled value for the detector, mask, calibration, averaging and subtraction
    /// controls. A true auto leaves btnAveAuto unchanged. A true other makes the category data
    /// always go to the Averaging tab. Calling LockBtn() with the defaults enables everything.
    /// </summary>
    public void LockBtn(bool flg = true, bool auto = false, bool other = false)
    {
      // btnMskSave is changed here only when an image operation object with a non-null image list
      // exists.
      if ((CLS_SETUP.CLS_IMG_OPE != null) &&
          (CLS_SETUP.CLS_IMG_OPE.ImageObjectList != null))
      {
        if (InvokeRequired)
        {
          Invoke(new MethodInvoker(() => btnMskSave.Enabled = flg));
        }
        else
        {
          btnMskSave.Enabled = flg;
        }
      }
      // Invoke is synchronous, so every control state below has been applied on the UI thread
      // before the method moves on to the grid and list updates.
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(() => grpDetc.Enabled = flg));
        Invoke(new MethodInvoker(() => btnDetcSet.Enabled = flg));
        Invoke(new MethodInvoker(() => btnMskSave.Enabled = flg));
        Invoke(new MethodInvoker(() => grpMsk.Enabled = flg));
        Invoke(new MethodInvoker(() => btnCalSave.Enabled = flg));
        Invoke(new MethodInvoker(() => grpCalFile.Enabled = flg));
        Invoke(new MethodInvoker(() => grpCalSetting.Enabled = flg));
        Invoke(new MethodInvoker(() => grpCalDetector.Enabled = flg));
        Invoke(new MethodInvoker(() => pnlRefine.Enabled = flg));
        Invoke(new MethodInvoker(() => pnlParamHistory.Enabled = flg));
        if (m_bDebug)
        {
          Invoke(new MethodInvoker(() => btnRegist.Enabled = flg));
        }
        Invoke(new MethodInvoker(() => btnAveRun.Enabled = flg));
        Invoke(new MethodInvoker(() => grpAveInput.Enabled = flg));
        Invoke(new MethodInvoker(() => grpAveOutput.Enabled = flg));
        Invoke(new MethodInvoker(() => grpI_pUnit.Enabled = flg));
        Invoke(new MethodInvoker(() => uclSub1.Enabled = flg));
        Invoke(new MethodInvoker(() => uclSub2.Enabled = flg));
        Invoke(new MethodInvoker(() => uclSub3.Enabled = flg));
        Invoke(new MethodInvoker(() => uclCtrlW.Enabled = flg));
        Invoke(new MethodInvoker(() => uclCtrlGc.Enabled = flg));
      }
      else
      {
        grpDetc.Enabled = flg;
        btnDetcSet.Enabled = flg;
        btnMskSave.Enabled = flg;
        grpMsk.Enabled = flg;
        btnCalSave.Enabled = flg;
        grpCalFile.Enabled = flg;
        grpCalSetting.Enabled = flg;
        grpCalDetector.Enabled = flg;
        pnlRefine.Enabled = flg;
        pnlParamHistory.Enabled = flg;
        if (m_bDebug)
        {
          btnRegist.Enabled = flg;
        }
        btnAveRun.Enabled = flg;
        grpAveInput.Enabled = flg;
        grpAveOutput.Enabled = flg;
        grpI_pUnit.Enabled = flg;
        uclSub1.Enabled = flg;
        uclSub2.Enabled = flg;
        uclSub3.Enabled = flg;
        uclCtrlW.Enabled = flg;
        uclCtrlGc.Enabled = flg;
      }
      if (m_bDebug)
      {
        if (InvokeRequired)
        {
          Invoke(new MethodInvoker(() => btnRegist.Enabled = flg));
        }
        else
        {
          btnRegist.Enabled = flg;
        }
      }
      // After the fixed controls, the category grid gets the same flag. Then the file list that
      // matches the data kind gets it: the Eiger grid for HDF data, the plain image list
      // otherwise. Finally, ctrlAveDark_SetEnabled applies its own rules to the dark-averaging
      // controls.
      dgvCategory_SetEnable(flg);
      if (IsHdfData)
      {
        dgvImageEiger_SetEnable(flg);
      }
      else
      {
        lstImageFile_SetEnable(flg);
      }
      ctrlAveDark_SetEnabled();
      // With other false, the category data is sent only when "use dark" is checked and
      // GetDarkCountAverage returns true. Because of short-circuit evaluation, GetDarkCountAverage
      // is called only when the radio button is checked. With other true, the data is always sent.
      if (!other)
      {
        bool bSetAvereageNameList = false;
        if ((rdbUseDark.Checked && GetDarkCountAverage()))
        {
          bSetAvereageNameList = true;
        }
        if (bSetAvereageNameList) { SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging); }
      }
      else
      {
        SendCategoryDataToOtherControl(null, emTabMainIndex.Averaging);
      }
      //クリアー後は移行ボタンを有効にする
      if (!auto)
      {
        // btnAveAuto follows flg only for calls made with auto false, so a call made during
        // autorun leaves the button as it was.
        if (InvokeRequired)
        {
          Invoke(new MethodInvoker(() => btnAveAuto.Enabled = flg));
        }
        else
        {
          btnAveAuto.Enabled = flg;
        }
      }
    }

    /// <summary>
    /// Changes only the colours of btnAddRange through btn_SetActive; its Enabled state is not
    /// touched.
    /// </summary>
    private void LockPnlAverage(bool active)
    {
      btn_SetActive(btnAddRange, active);
    }
    /// <summary>
    /// The active state shows a Tomato background with white text, and the inactive state a
    /// Transparent background with black text. Both colours are chosen before the thread check, so
    /// the Invoke lambdas capture values that are already final.
    /// </summary>
    private void btn_SetActive(Button btn, bool bActive)
    {
      Color clrBtnBack = Color.Empty;
      Color clrBtnFore = Color.Empty;
      Color back_on = Color.Tomato;
      Color back_off = Color.Transparent;
      Color fore_on = Color.White;
      Color fore_off = Color.Black;
      if (bActive)
      {
        clrBtnBack = back_on;
        clrBtnFore = fore_on;
      }
      else
      {
        clrBtnBack = back_off;
        clrBtnFore = fore_off;
      }
      if (InvokeRequired)
      {
        Invoke(new MethodInvoker(() => btn.BackColor = clrBtnBack));
        Invoke(new MethodInvoker(() => btn.ForeColor = clrBtnFore));
      }
      else
      {
        btn.BackColor = clrBtnBack;
        btn.ForeColor = clrBtnFore;
      }
    }

    /// <summary>
    /// Calibration 登録前の入力チェックを行います
    /// </summary>
    /// <param name="retErr">エラーメッセージ</param>
    /// <returns>true=OK,false=NG</returns>
    private bool CheckRegistCalibration(ref string retErr)
    {
      // Any earlier text in retErr is discarded. Every check runs, so the caller sees all problems
      // at once. For example, no image loaded plus a wavelength of 0 gives two lines and a false
      // result.
      retErr = "";
      bool info = true;

      // Only a null ImageObjectList counts as "no image"; an empty list passes this check.
      if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList == null)
      {
        info = false;
        retErr += "- Load an image data.\r\n";
      }
      // A null id and an empty id give the same message. The null test must come first because
      // Length cannot be read on null.
      if (m_stCalibrationDetector.sId == null)
      {
        info = false;
        retErr += "- Please select the detector name.\r\n";
      }
      else if (m_stCalibrationDetector.sId.Length == 0)
      {
        info = false;
        retErr += "- Please select the detector name.\r\n";
      }

      // Width and height are checked only when a model is selected, so a missing model reports one
      // message rather than three. Zero is the only size rejected here.
      if (m_stCalibrationDetector.sModel == null)
      {
        info = false;
        retErr += "- Please select the detector model.\r\n";
      }
      else if (m_stCalibrationDetector.sModel.Length == 0)
      {
        info = false;
        retErr += "- Please select the detector model.\r\n";
      }
      else
      {
        if (m_stCalibrationDetector.lWidth == 0)
        {
          info = false;
          retErr += "- Please enter the image width.\r\n";
        }
        if (m_stCalibrationDetector.lHeight == 0)
        {
          info = false;
          retErr += "- Please enter the image height.\r\n";
        }
      }
      if (m_stCalibrationDetector.sImgExtension == null)
      {
        info = false;
        retErr += "- Please select the file tyle.\r\n";
      }
      else if (m_stCalibrationDetector.sImgExtension.Length == 0)
      {
        info = false;
        retErr += "- Please select the file tyle.\r\n";
      }

      // Wavelength and distance must be strictly positive, while the sector count only has to be
      // non-zero.
      if (ntbWaveLength.Value <= 0)
      {
        info = false;
        retErr += "- Please enter the wavelength.\r\n";
      }
      if (ntbDistance.Value <= 0)
      {
        info = false;
        retErr += "- Please enter the camera distance.\r\n";
      }
      // A SelectedIndex of -1 means no calibrant is chosen in the combo box.
      if (cmbCalibrant.SelectedIndex == -1)
      {
        info = false;
        retErr += "- Please select the calibrant.\r\n";
      }


      if (ntbSector.Value == 0)
      {
        info = false;
        retErr += "- Please enter the num sector.\r\n";
      }

      return info;
    }

    /// <summary>
    /// リング描画前の入力チェックを行います
    /// </summary>
    /// <param name="retErr">エラーメッセージ</param>
    /// <returns>true=OK,false=NG</returns>
    private bool CheckCalibDrawRing(ref string retErr)
    {
      // Drawing rings needs only a loaded image list, so retErr ends up either empty or holding
      // that single message.
      retErr = "";
      bool info = true;

      if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList == null)
      {
        info = false;
        retErr += "- Load an image data.\r\n";
      }

      return info;
    }
    /// <summary>
    /// Refine 実行前の入力チェックを行います
    /// </summary>
    /// <param name="bStart">Refine 開始時のチェックかのフラグ</param>
    /// <param name="retErr">エラーメッセージ</param>
    /// <returns>true=OK,false=NG</returns>
    private bool CheckRefineCalibration(bool bStart, ref string retErr)
    {
      // This check also catches a null CLS_IMG_OPE; both the null object and the null image list
      // give the same "Load an image data" line.
      retErr = "";
      bool info = true;
      bool bImg = false;
      if (CLS_SETUP.CLS_IMG_OPE == null)
      {
        bImg = true;
      }
      else if (CLS_SETUP.CLS_IMG_OPE.ImageObjectList == null)
      {
        bImg = true;
      }
      if (bImg)
      {
        info = false;
        retErr += "- Load an image data.\r\n";
      }
      // Extra checks for starting a refine: at least one of the beam-center, tilts or wavelength
      // refine boxes must be checked. Because of the else-if, the wavelength/distance radio choice
      // is checked only when some box is checked; it must be made when wavelength refine is on.
      if (bStart)
      {
        if (!ckbRefBC.Checked && !ckbRefTilts.Checked && !ckbRefWL.Checked)
        {
          info = false;
          retErr += "- Refine item has not been selected.\r\n";
        }
        else if (ckbRefWL.Checked && (!rdbDistance.Checked && !rdbWavelength.Checked))
        {
          info = false;
          retErr += "- Please select one or the other.[WaveLength/Camera distance]\r\n";
        }
      }
      if (cmbCalibrant.SelectedIndex == -1)
      {
        info = false;
        retErr += "- Calibrant has not been selected.\r\n";
      }
      else
      {
        // The loop stops at the first d-spacing row whose check box is on and whose width and
        // value are both positive; if no row qualifies, iDs ends equal to myD_Backs.Count(). The
        // count comes from myD_Backs, while the rows are read from myD_Ckbs, myD_Widths and
        // myD_Values at the same index. Example: rows (unchecked), (checked, width 0), (checked,
        // width 0.1, value 3.2) break at iDs = 2, so the check passes.
        int iDs = 0;
        for (; iDs < myD_Backs.Count(); iDs++)
        {
          //DedcativedSpacingの選択、値が入力されていればよしとする
          if (myD_Ckbs[iDs].Checked && myD_Widths[iDs].Value > 0 && myD_Values[iDs].Value > 0)
          {
            break;
          }
        }
        // A checked additional entry (ckbAdd) can stand in for a qualifying row, but then its own
        // width and value must both be non-zero.
        if (iDs >= myD_Backs.Count()  && !ckbAdd.Checked)
        {
          info = false;
          retErr += "- Please select and setting Calibrant item.\r\n";
        }
        if (ckbAdd.Checked)
        {
          if (ntbD_AddW.Value == 0 || ntbD_Add.Value == 0)
          {
            info = false;
            retErr += "- Please check the inputed Calibrant setting.\r\n";
          }
        }
      }

      // The detector id is checked before the model. Because of the else-if, the model message
      // appears only when the id is non-empty, so at most one of the two lines is added.
      if (m_stCalibrationDetector.sId.Length == 0)
      {
        info = false;
        retErr += "- FileType has not been selected.\r\n";
      }
      else if (m_stCalibrationDetector.sModel.Length == 0)
      {
        info = false;
        retErr += "- DetectorType has not been selected.\r\n";
      }

      if (ntbWaveLength.Value <= 0)
      {
        info = false;
        retErr += "- Please enter the Wevelength.\r\n";
      }
      if (ntbDistance.Value <= 0)
      {
        info = false;
        retErr += "- Please enter the Camera distance.\r\n";
      }
      if (ntbSector.Value == 0)
      {
        info = false;
        retErr += "- Please specify Sector.\r\n";
      }

      return info;
    }
    /// <summary>
    /// 処理パラメータの入力チェックを行います
    /// </summary>
    /// <param name="auto">Auto-run かのフラグ</param>
    /// <param name="retErr">エラーメッセージ</param>
    /// <returns>true=OK,false=NG</returns>
    private bool CheckProcessParam(bool auto, ref string retErr)
    {
      // Checks the averaging/processing inputs in order: image extension, input folder, process
      // unit, output names, range-list folders, output folder, normalization settings, and the
      // column and pixel-pitch choices. The auto flag limits the process unit to all-individual.
      // sExtension is reused as a scratch string for names and paths after the extension check.
      retErr = "";
      bool info = true;
      string sErr;
      string sExtension = "";
      string sInputDir;
      string file;

      //データの拡張子
      if (m_stCalibrationDetector.sImgExtension == null)
      {
        retErr += "- Please select the [Image extension].\r\n";
        info = false;
      }
      else
      {
        sExtension = m_stCalibrationDetector.sImgExtension;
        if (sExtension.Length == 0)
        {
          retErr += "- Please select the [image extension].\r\n";
          info = false;
        }
      }
      //folder 名入力チェック
      sInputDir = txtAveInputPath.Text.Trim();
      // Range-list directories below go through chkPathEnd as well, so the string comparison with
      // sInputDir sees both paths in the same form.
      sInputDir = chkPathEnd(sInputDir);
      if (sInputDir.Length == 0)
      {
        retErr += "- Please enter the [InputDataPath].\r\n";
        info = false;
      }
      else if (!chkDirExists(sInputDir))
      {
        retErr += "- Directory does not exist.[InputDataPath]\r\n";
        info = false;
      }
      //ファイル指定の確認
      int iFileCnt = GetValidRangeListData();
      CheckBox chkT = null;
      CheckBox chkA = null;
      // chkT and chkA point at either the Eiger check boxes or the ordinary check boxes, so the
      // shared test below works for both data kinds.
      if (IsHdfData)
      {
        chkT = chkPrcEigerTargetIndiv;
        chkA = chkPrcEigerTargetAll;
      }
      else
      {
        chkT = ckbPrcAllIndiv;
        chkA = ckbPrcAllAve;
      }
      // This error is raised only when the individual box, the all box and the range list are all
      // absent.
      if ((!chkT.Checked) &&
          (!chkA.Checked) &&
          (iFileCnt == 0))
      {
        retErr += "- Please specify the [ProcessUnit].\r\n";
        info = false;
      }
      else if (auto)
      {
        // In autorun, only individual processing is allowed: a ticked "all" box or any range entry
        // is rejected. Example: HDF data with Individual ticked and 0 range entries passes; the
        // same with 2 range entries fails.
        int iValidFileCnt = GetValidRangeListData();
        bool noErr = true;
        if (IsHdfData)
        {
          if ((chkPrcEigerTargetAll.Checked) || (iValidFileCnt > 0))
          {
            noErr = false;
          }
        }
        else
        {
          if ((ckbPrcAllAve.Checked) || (iValidFileCnt > 0))
          {
            noErr = false;
          }
        }
        if (!noErr)
        {
          retErr += "- In Auto-run mode, You can only select All-individual.\r\n";
          info = false;
        }
      }
      else
      {
        // Outside autorun, a ticked "all" unit needs an output name that is non-empty and accepted
        // by chkSaveFile. chkSaveFile's own message is prefixed to the field tag.
        if (IsHdfData)
        {
          if (chkPrcEigerTargetAll.Checked)
          {
            sExtension = txtPrcEigerTargetAllName.Text.Trim();
            sErr = "";
            if (sExtension.Length == 0)
            {
              retErr += "- Please enter the [ProcessUnit/OutputName]\r\n";
              info = false;
            }
            else if (!chkSaveFile(sExtension, ref sErr))
            {
              retErr += "- " + sErr + "[ProcessUnit/OutputName]\r\n";
              info = false;
            }
          }
          // For HDF individual processing with rows in the grid, at least one row must have its
          // column-0 cell ticked, unless the Eiger range list has entries. The cell value is cast
          // directly to bool.
          if (chkPrcEigerTargetIndiv.Checked &&
              dgvPrcEigerTargetFile.Rows.Count > 0)
          {
            bool bFile = false;
            for (int ii = 0; ii < dgvPrcEigerTargetFile.Rows.Count; ii++)
            {
              if ((bool)dgvPrcEigerTargetFile.Rows[ii].Cells[0].Value)
              {
                bFile = true;
                break;
              }
            }
            if (!bFile && _EigerRangeList.Count == 0)
            {
              retErr += "- Please check on the file[TargetFile].\r\n";
              info = false;
            }
          }
        }
        else if (ckbPrcAllAve.Checked)
        {
          sExtension = txtPrcAllAve.Text.Trim();
          sErr = "";
          if (sExtension.Length == 0)
          {
            retErr += "- Please enter the [ProcessUnit/OutputName]\r\n";
            info = false;
          }
          else if (!chkSaveFile(sExtension, ref sErr))
          {
            retErr += "- " + sErr + "[ProcessUnit/OutputName]\r\n";
            info = false;
          }
        }
        // Each range entry's first file must be in the input folder. For HDF data, the path is the
        // first tab-separated field of Items[0]. Entries whose process needs averaging
        // (getPrcAverage) must also have a name. The loop stops at the first failing entry, so at
        // most one range-list line is added.
        if (iFileCnt > 0)
        {
          string strInputDir = "";
          if (IsHdfData)
          {
            for (int ii = 0; ii < _EigerRangeList.Count; ii++)
            {
              clsEigerEntryList info1 = _EigerRangeList[ii];
              strInputDir = getDirectoryName(info1.Items[0].Split('\t')[0]);
              strInputDir = chkPathEnd(strInputDir);
              if (!sInputDir.Equals(strInputDir))
              {
                retErr += "- There is no designated image data in the specified folder.[RangeList/ImageFile]\r\n";
                info = false;
                break;
              }
              else if ((CLS_SETUP.CLS_CONF_PRC.getPrcAverage(info1.Process)) && (info1.AveName.Length == 0))
              {
                retErr += "- Please enter the average name.[RangeList/AverageName]\r\n";
                info = false;
                break;
              }
            }
          }
          else
          {
            for (int ii = 0; ii < ARR_RANGE_LIST.Count; ii++)
            {
              clsRangeSpecification info1 = ARR_RANGE_LIST[ii];
              strInputDir = getDirectoryName(info1.RangeItem[0].FileName);
              strInputDir = chkPathEnd(strInputDir);
              if (!sInputDir.Equals(strInputDir))
              {
                retErr += "- There is no designated image data in the specified folder.[RangeList/ImageFile]\r\n";
                info = false;
                break;
              }
              else if ((CLS_SETUP.CLS_CONF_PRC.getPrcAverage(info1.Process)) && (info1.Name.Length == 0))
              {
                retErr += "- Please enter the average name.[RangeList/AverageName]\r\n";
                info = false;
                break;
              }
            }
          }
        }
      }
      chkT = null;
      chkA = null;
      //出力フォルダ fileに保存名が入っていないこと
      sExtension = txtAveOutputPath.Text.Trim();
      if (sExtension.Length == 0)
      {
        retErr += "- Please enter the [OutputDataPath].\r\n";
        info = false;
      }
      else if (!chkDirExists(sExtension))
      {
        retErr += "- Directory does not exist.[OutputDataPath]\r\n";
        info = false;
      }

      // Normalization takes either a direct factor, which must be non-zero, or a computed factor.
      // The computed factor needs a facility, a counter file containing the sample, a dark choice,
      // a column, a dark source, a multiple factor and a sample thickness. If neither radio button
      // is chosen, an error line is added.
      if (ckbNormlize.Checked)
      {
        // facility starts as a new object and is passed by ref to getFacilityInfo. The checks
        // after a failed lookup still run with whatever object it holds.
        clsFacility facility = new clsFacility();
        //正規化係数の直接入力
        if (rdbUseFactor.Checked)
        {
          //正規化係数(入力)未入力はエラー
          if (ntbUseFactor.Value == 0)
          {
            retErr += "- Please enter the [NormalizationFactor].\r\n";
            info = false;
          }
        }
        //正規化係数を計算する
        else if (rdbUseFile.Checked)
        {
          if (cmbFacility.SelectedIndex == -1)
          {
            retErr += "- Please select the [Facility].\r\n";
            info = false;
          }
          else if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(), emFacilitySearch.Name, ref facility))
          {
            retErr += "- Failed to get the configuration file. [Facility].\r\n";
            info = false;
          }
          //CounterFileのチェック
          string sCountFile = "";
          if (cmbAveCounterFile.SelectedIndex == -1)
          {
            retErr += "- Please select the [CounterFile].\r\n";
            info = false;
          }
          else
          {
            string sSel = cmbAveCounterFile.SelectedItem.ToString();
            file = "";
            List<string> File_S = new List<string>();
            // An empty path from GetCounterFile means failure, and the message returned through
            // file is appended as it is.
            sCountFile = GetCounterFile(sSel, ref file);
            if (sCountFile.Length == 0)
            {
              info = false;
              retErr += file;
            }
            else
            {
              // Flg records whether the sample passed the counter-file check. The sample name is
              // taken from the first range entry, the first ticked Eiger row, or the first file
              // with the detector extension in the input folder. Flg stays false when no sample is
              // found, except in autorun with an empty folder listing.
              bool Flg = false;
              if (facility != null)
              {
                string chkFile = "";
                if (IsHdfData)
                {
                  if (_EigerRangeList.Count > 0)
                  {
                    chkFile = _EigerRangeList[0].Items[0];
                  }
                  else
                  {
                    for (int ii = 0; ii < dgvPrcEigerTargetFile.Rows.Count; ii++)
                    {
                      if ((bool)dgvPrcEigerTargetFile.Rows[ii].Cells[0].Value)
                      {
                        DataGridViewRow row = dgvPrcEigerTargetFile.Rows[ii];
                        chkFile = row.Cells[1].Value.ToString();

                        //待回収のステータスなら取得する
                        if (Python == null)
                        {
                          // If Python is null or GetParameters fails, chkFile keeps the bare file
                          // name from the grid and the loop ends there.
                          break;
                        }
                        clsEigerHdfParameter prm = null;
                        string path = System.IO.Path.Combine(sInputDir, chkFile); //待回収の対象Fileで
                        if (!Python.GetParameters(path, ref prm))
                        {
                          break;
                        }
                        chkFile = string.Format("{0}\t{1}\t{2}",
                                                      path,
                                                      prm.Datalists[0].Name,
                                                      0);//今回使わないので 0 固定
                        break;
                      }
                    }
                  }
                }
                else
                {
                  if (ARR_RANGE_LIST.Count > 0)
                  {
                    chkFile = getFileName(ARR_RANGE_LIST[0].RangeItem[0].FileName);
                  }
                  else
                  {
                    string path = "";
                    if (getFileList(sInputDir, new string[] { m_stCalibrationDetector.sImgExtension }, true, ref File_S, ref path))
                    {
                      if (File_S.Count > 0)
                      {
                        chkFile = File_S[0];
                      }
                      else
                      {
                        if (auto)
                        {
                          Flg = true;
                        }
                      }
                    }
                  }
                }
                // The counter file is opened and searched only when a sample name was found.
                if (chkFile.Length > 0)
                {
                  Flg = CheckCounterFileEntry(facility, sCountFile, chkFile, auto);
                }
              }
              // These messages are added only for non-HDF data; for HDF, a false Flg adds nothing
              // and leaves info as it is. File_S is filled only by the folder listing, so cases
              // taken from the range list get the second message.
              if ((!Flg) && (!IsHdfData))
              {
                if (File_S.Count > 0)
                {
                  retErr += "- No data was found in the counter file. [CounterFile]\r\n";
                }
                else
                {
                  retErr += "- There is no data for the specified image in the counter file you selected. [ImageFile/CounterFile].\r\n";

                }
                info = false;
              }
            }
          }
          //Darkデータの選択例をエラーメッセージとして出力する
          if (cmbSubDark.SelectedIndex == -1)
          {
            string strErrMsg = "";

            //"Dark_counts" or "SameAsSample" or "StIMG_ini" or "DarkFactor" のいずれかを選択する例を表記する
            for (int i = 0; i < CMBITEM_SUBDARK.Length; i++)
            {
              // Builds the list of dark choices from CMBITEM_SUBDARK. For example, items A and B
              // give "\"A\" or \"B\" ", so the line reads: - Please select "A" or "B" .
              if (strErrMsg.Length > 0) { strErrMsg += "or "; }
              strErrMsg += "\"" + CMBITEM_SUBDARK[i] + "\" ";
            }

            retErr += "- Please select " + strErrMsg + ".\r\n";
            info = false;
          }
          //Normalizationに使用するカラム番号が指定されているか
          if (cmbNormCol.SelectedIndex == -1)
          {
            retErr += "- Please select the [Column].\r\n";
            info = false;
          }
          if (!rdbUseDark.Checked && !rdbNonDark.Checked)
          {
            retErr += "- Please select \"Dark_counts\" or DarkFactor.\r\n";
            info = false;
          }

          if (rdbUseDark.Checked)
          {
            // With dark counts in use, at least one dark file is needed, plus a counter file name
            // in row 0, column 3 of the category grid. The first dark file must then be found in
            // that counter file; the name is stripped to its file name for non-HDF data. A failure
            // message comes back through file.
            file = "";
            if (m_cCategoryData.DarkData.Files == null)
            {
              retErr += "- Please select the [Dark ImageFile].\r\n";
              info = false;
            }
            else if (m_cCategoryData.DarkData.Files.Length == 0)
            {
              retErr += "- Please select the [Dark ImageFile].\r\n";
              info = false;
            }
            else if (dgvCategory.Rows[0].Cells[3].Value != null)
            {
              sExtension = dgvCategory.Rows[0].Cells[3].Value.ToString();
              string sFile = m_cCategoryData.DarkData.Files[0];
              if (!IsHdfData)
              {
                sFile = getFileName(sFile);
              }
              if (!CheckEntryCounterFile(facility, sExtension, sFile, ref file))
              {
                retErr += file;
                info = false;
              }
            }
            else
            {
              retErr += "- Please select the [Dark CounterFile].\r\n";
              info = false;
            }
          }
          // A zero multiple factor reports the same NormalizationFactor text as a missing direct
          // factor.
          if (ntbMultipleFactor.Value == 0)
          {
            retErr += "- Please enter the [NormalizationFactor].\r\n";
            info = false;
          }
          //SampleThickness未入力はエラー
          if (ntbSampleThickness.Value == 0)
          {
            retErr += "- Please enter the [SampleThickness].\r\n";
            info = false;
          }
        }
        else
        {
          //InputしたかOutputしたかのチェックboxの選択が出来否か
          retErr += "- Please select the setting method of Normalization.[Normalization]\r\n";
          info = false;
        }
      }
      //Conversionに使用するカラム番号が指定されているか
      if (cmbAveOutCol.SelectedIndex == -1)
      {
        // The column and pixel-pitch choices are checked whether or not normalization is on.
        retErr += "- Please enter the [1stColumn].\r\n";
        info = false;
      }
      if (cmbAveMulti.SelectedIndex == -1)
      {
        retErr += "- Please enter the [PixelPitch].\r\n";
        info = false;
      }
      return info;
    }

    /// <summary>
    /// 指定Fileが指定したCounterFile内に存在するかをチェックを行います
    /// </summary>
    /// <returns>true=OK,false=NG</returns>
    public bool CheckCounterFileEntry(clsFacility cFacility, string sCounterFile, string sCheckFileName, bool bAutorun)
    {
      // A null facility returns false with no log entry. Otherwise the counter file is loaded for
      // the facility and the current data kind, and sCheckFileName is looked up under the id of
      // the facility's first counter definition. In autorun, a missing entry is accepted, but a
      // load failure or an empty name still gives false.
      bool b = false;
      if (cFacility != null)
      {
        string sMsg = "";
        Stopwatch sw = new Stopwatch();
        sw.Start();
        clsCounterFileInfo cCounterFileInfo = new clsCounterFileInfo();
        cCounterFileInfo.FileName = sCounterFile;
        if (cCounterFileInfo.LoadFile(cFacility, IsHdfData))
        {
          if (sCheckFileName.Length > 0)
          {
            double dCount = 0.0d;
            // Example: with bAutorun false, a name that is not in the counter file returns false;
            // with bAutorun true, the same name returns true.
            if (cCounterFileInfo.GetCounterInfoPlus(sCheckFileName, cFacility.CounterFile[0].Id, ref dCount))
            {
              b = true;
            }
            else
            {
              if (bAutorun)
              {
                b = true;
              }
            }
          }
        }
        // The measured time covers both loading and lookup. It is logged with the thread id
        // whenever a facility was given, whatever the result.
        sw.Stop();
        stThreadInfo st = clsThreadInfoUtil.GetThreadInfo();
        sMsg = string.Format("-->[{0}] CheckCounterFileEntry: {1}ms", st.ThreadId, sw.ElapsedMilliseconds);
        CLS_LOG.HandleMessage(sMsg, false, true, m_bDebug);
        sw = null;
      }
      return b;
    }
  }
}
