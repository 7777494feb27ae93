/*
 * Prepares data for the main form's processing steps from its controls and shared lists.
 * Calibration and aggregation parameters are copied into the BEFORE_CALI_PARAM and
 * BEFORE_AGGPRC_PARAM snapshots, and fChkAggPrcParam compares a new parameter set with the
 * aggregation snapshot to tell whether anything changed. Subtraction and dat-average settings are
 * read from grids and text boxes into SUBTRACTION_DATA, ARR_SUBTRACT_SMP, ARR_AVE_LIST and
 * CLS_SETUP.CLS_DATSUB, calling the matching init method before the paths are assigned. File entry
 * goes through the modal fmFileList dialog or a sorted file list, and duplicates by file string
 * are skipped without a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Timers;
using ExMarshallingDemo;
using imGIXS;
using clsImgAggrPrj;
using clsPltPrj;
using ImgAggrPrj_2.Properties;
using System.Runtime.CompilerServices;
namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// The function which check mask setting entry.
        /// </summary>
        /// <param name="retErr">Error message.</param>
        /// <returns>True: normal, False: abnormal.</returns>
        private bool fChkMskSetEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            //check range set
            if (this.ckbMskRange.Checked)
            {
                // With range masking on, at least one range item must be checked. cnt counts
                // unchecked items before the first checked one, so it reaches the item count only
                // when none is checked. Three items with the second checked stop at cnt 1; none
                // checked gives 3 and the error.
                int cnt = 0;
                for (int i = 0; i < this.lstvMskRange.Items.Count; i++)
                {
                    if (this.lstvMskRange.Items[i].Checked)
                    {
                        break;
                    }
                    cnt++;
                }

                if (cnt >= this.lstvMskRange.Items.Count)
                {
                    bRet = false;
                    retErr = "Range of the mask has not been set.";
                }
            } 
            
            return bRet;
        }
        /// <summary>
        /// Check mask range entry.
        /// </summary>
        /// <param name="start">Start point.</param>
        /// <param name="last">Last point.</param>
        /// <param name="retErr">Return error message.</param>
        /// <returns>True: normal, False: abnormal.</returns>
        private bool fChkMskRangeEntry(Point start, Point last, ref string retErr)
        {
            bool bRet = false;
            retErr = "";

            bool bCheck=false;
            // A range must run from start to last with neither coordinate decreasing; equal
            // values, a single row or column, still pass.
            if (start.X > last.X)
            {
                bCheck = true;
            }
            if (start.Y > last.Y)
            {
                bCheck = true;
            }
            if (bCheck)
            {
                retErr = "Input value is invalid.[Range specification]";
                return bRet;
            }

            int cnt = 0;
            // Looks for a stored range with the same start and last points, compared by value.
            for(int i=0;i<this.ARR_MASK_RANGE.Count;i++)
            {
                if (start.Equals(this.ARR_MASK_RANGE[i].pStart)
                   && last.Equals(this.ARR_MASK_RANGE[i].pLast))
                {
                    break;
                }
                cnt++;
            }

            //already exists
            if (cnt < this.ARR_MASK_RANGE.Count)
            {
                // A duplicate returns false with an empty message, so the caller can tell an
                // already-present range (no message) from an invalid one (message).
                retErr = "";
                return bRet;
            }

            
            bRet = true;
            return bRet;
        }
        /// <summary>
        /// Set max,min and value to calibration parameter.
        /// </summary>
        private void fSetBefCaliParam()
        {
            // A fresh parameter value is built on each call: the center is cast to float for
            // PointF, the decimal box values are converted to double, and reliability is fixed at
            // 1.
            BEFORE_CALI_PARAM = new stCalibrationParam();
            BEFORE_CALI_PARAM.pfCenter = new PointF((float)this.ntbCenterX.Value, (float)this.ntbCenterY.Value);
            BEFORE_CALI_PARAM.dReliability = 1;
            BEFORE_CALI_PARAM.dWaveLength = decimal.ToDouble(this.ntbWaveLength.Value);
            BEFORE_CALI_PARAM.dDistance = decimal.ToDouble(this.ntbDistance.Value);
            BEFORE_CALI_PARAM.dHorizontal = decimal.ToDouble(this.ntbHorizontal.Value);
            BEFORE_CALI_PARAM.dVertical = decimal.ToDouble(this.ntbVertical.Value);
        }
        /// <summary>
        /// Set index number to subrTACT SAMPLE.
        /// </summary>
        private void fUpdateArrSubtractSmp()
        {
            // Renumbers iId to each sample's position, e.g. after removing the middle one of ids
            // 0, 1, 2 the remaining samples become 0 and 1. Removing and reinserting at the same
            // index keeps the list length and order unchanged during the loop.
            for (int i = 0; i < this.ARR_SUBTRACT_SMP.Count; i++)
            {
                clsSubtractSample cSmp = this.ARR_SUBTRACT_SMP[i];
                cSmp.iId = i;
                this.ARR_SUBTRACT_SMP.RemoveAt(i);
                this.ARR_SUBTRACT_SMP.Insert(i, cSmp);
            }
        }
        /// <summary>
        /// Update input range list.
        /// </summary>
        private void fUpdInputRangeList()
        {
            int idx = -1;

            //select item
            if (this.lstvI_RangeList.SelectedItems.Count > 0)
            {
                idx = this.lstvI_RangeList.SelectedItems[0].Index;
            }

            // Both the range list and the item list are cleared and the file count reset to a
            // placeholder, so nothing stale survives the rebuild.
            this.lstvI_RangeList.Items.Clear();
            this.lstI_RangeItem.Items.Clear();
            this.lblI_FileNum.Text = "--- file";


            //fill-in the range list.
            this.lstvI_RangeList.BeginUpdate();
            // One row per ARR_RANGE_LIST entry is added in list order inside
            // BeginUpdate/EndUpdate, keeping list view index and ARR_RANGE_LIST index aligned.
            for (int i = 0; i < this.ARR_RANGE_LIST.Count; i++)
            {
                clsRangeSpecification cRanSpe = this.ARR_RANGE_LIST[i];

                ListViewItem itm = this.fGetRangeListItem(cRanSpe);
                this.lstvI_RangeList.Items.Add(itm);
            }
            this.lstvI_RangeList.EndUpdate();

            // Rebuilding ends any range-add state: the guard flag is cleared, the list re-enabled
            // and the Add button set back to its passive colours.
            ADD_RANGE_FLG = false;
            this.lstvI_RangeList.Enabled = true;
            this.btnAddRange.BackColor = BTN_PASSIVE;
            this.btnAddRange.ForeColor = BTN_PASSIVE_STR;
        }
        /// <summary>
        /// Set dat average data.
        /// </summary>
        private void fSetDatAverageData()
        {
            // The reset comes first; the paths are then taken from the current text boxes, passed
            // through chkPathEnd.
            CLS_SETUP.CLS_DATSUB.initDatAverage();
            CLS_SETUP.CLS_DATSUB.SUBTRACT_OUTPUT_PATH = CLS_COMMON.chkPathEnd(txtSubAveOutput.Text.Trim());
            CLS_SETUP.CLS_DATSUB.SUBTRACT_INPUT_PATH = CLS_COMMON.chkPathEnd(txtSubAveInput.Text.Trim());

            // Every average entry is given the same current input and output folders, replacing
            // whatever sInput it held before.
            for (int i = 0; i < this.ARR_AVE_LIST.Count; i++)
            {
                this.ARR_AVE_LIST[i].sInput = CLS_COMMON.chkPathEnd(txtSubAveInput.Text.Trim());
                this.ARR_AVE_LIST[i].sOutput = CLS_COMMON.chkPathEnd(txtSubAveOutput.Text.Trim()); ;
            }
        }
        /// <summary>
        /// Set subtraction data
        /// </summary>
        private void fSetSubtractionData()
        {
            double dBkMulti = 0;
            // Row 0 of the background grid must exist: column 1 holds the file and column 3 the
            // multiplier. A multiplier that does not parse leaves dBkMulti at 0.
            string sBkFile = this.dgSubBkFile.Rows[0].Cells[1].Value.ToString().Trim();
            double.TryParse(dgSubBkFile.Rows[0].Cells[3].Value.ToString(), out dBkMulti);


            // The input path stays empty here; each sample is located through its own sFile.
            SUBTRACTION_DATA.sInput = "";
            SUBTRACTION_DATA.sOutput = CLS_COMMON.chkPathEnd(txtSubSubOutput.Text.Trim());
            SUBTRACTION_DATA.bPsv = ckbSubPsv.Checked;
            SUBTRACTION_DATA.dPsv = decimal.ToDouble(ntbSubPsv.Value);
            SUBTRACTION_DATA.sBackFile = sBkFile;
            SUBTRACTION_DATA.dBkMulti = dBkMulti;
            // arrSample is rebuilt from ARR_SUBTRACT_SMP on every call, so it is cleared first to
            // avoid repeated samples.
            SUBTRACTION_DATA.arrSample.Clear();


            string sInput = "";
            string sOutput = CLS_COMMON.chkPathEnd(txtSubSubOutput.Text.Trim());
            CLS_SETUP.CLS_DATSUB.initSubtraction();
            CLS_SETUP.CLS_DATSUB.SUBTRACT_OUTPUT_PATH = sOutput;
            CLS_SETUP.CLS_DATSUB.SUBTRACT_INPUT_PATH = sInput;
            // Ids are renumbered 0 to n-1. Each output is the output folder, the sample's file
            // name without extension and SUBTRACT_FILE_EXTENSION joined, so sample a.dat gives the
            // folder plus "a" plus that extension.
            for (int i = 0; i < this.ARR_SUBTRACT_SMP.Count; i++)
            {
                clsSubtractSample cSmp = new clsSubtractSample();
                cSmp.iId = i;
                cSmp.sFile = this.ARR_SUBTRACT_SMP[i].sFile;
                cSmp.sOutput = sOutput + CLS_COMMON.getFileNameWithoutExtension(CLS_COMMON.getFileName(cSmp.sFile))
                                    + CLS_SETUP.CLS_DATSUB.SUBTRACT_FILE_EXTENSION;
                cSmp.dConc = this.ARR_SUBTRACT_SMP[i].dConc;
                cSmp.dMulti = this.ARR_SUBTRACT_SMP[i].dMulti;

                this.SUBTRACTION_DATA.arrSample.Add(cSmp);
            }
        }
        /// <summary>
        /// Set subtraction background file.
        /// </summary>
        /// <param name="file">set file</param>
        /// <param name="multi">multiplication factor</param>
        private void fSetSubBkFile(string file, double multi)
        {
            this.SUBTRACTION_DATA.sBackFile = file;
            this.SUBTRACTION_DATA.dBkMulti = multi;
        }
        /// <summary>
        /// Set subtraction cell file
        /// </summary>
        /// <param name="file">set file</param>
        /// <param name="multi">multiplication factor</param>
        private void fSetSubCellFile(string file, double multi)
        {
            // Only stores the values; in this file this is the only place that sets sCellFile and
            // dCellMulti.
            this.SUBTRACTION_DATA.sCellFile = file;
            this.SUBTRACTION_DATA.dCellMulti = multi;
        }
        /// <summary>
        /// Set subtraction sample data.
        /// </summary>
        /// <param name="cSmp">sample</param>
        private void fSetSubSmpData(clsSubtractSample cSmp)
        {
            // Samples are unique by sFile with an exact, case-sensitive match; a file already
            // present is ignored and keeps its existing concentration and multiplier.
            int cnt = 0;
            for (int i = 0; i < this.ARR_SUBTRACT_SMP.Count; i++)
            {
                if (cSmp.sFile.Equals(this.ARR_SUBTRACT_SMP[i].sFile))
                {
                    break;
                }
                cnt++;
            }

            if (cnt >= this.ARR_SUBTRACT_SMP.Count)
            {
                this.ARR_SUBTRACT_SMP.Add(cSmp);
            }
        }
        /// <summary>
        /// The function which set sub average list entry.
        /// </summary>
        /// <param name="idx"></param>
        private void fSetSubAveListEntry(int idx)
        {
            // A FLG_SUBTRACTION_PNL above 0 means an entry is already in progress, so the call
            // returns; the flag and the panel lock are released only after the dialog closes.
            if (this.FLG_SUBTRACTION_PNL > 0)
            {
                return;
            }
            FLG_SUBTRACTION_PNL = 1;
            fLockPnlSubAverage(true);

            List<string> arrCheck = new List<string>();
            List<string> arrInfo = new List<string>();
            List<stFileListInfo> arrSrc = new List<stFileListInfo>();

            // arrInfo is positional: the padded index first, then the dat type name.
            arrInfo.Add(CLS_COMMON.getDisitNumPadding(idx.ToString(), "0", 3));
            string sDatType = "";

            arrSrc.Clear();
            arrCheck.Clear();
            string sInputPath = this.txtSubAveInput.Text.Trim();
            // An idx at or past the list view count starts a new entry with the text box input
            // path. An existing entry uses its stored name, input path and file names, and the
            // list view's position indexes ARR_AVE_LIST, so both must stay the same length.
            if (idx < this.lstvSubAveList.Items.Count)
            {
                clsAverageSpecification cAverage = this.ARR_AVE_LIST[idx];

                sDatType = cAverage.sName;
                sInputPath = cAverage.sInput;

                //check items
                for (int j = 0; j < cAverage.AveItem.Count; j++)
                {
                    arrCheck.Add(cAverage.AveItem[j].FileName);
                }
            }
            arrInfo.Add(sDatType);

            
            //range specification list
            for (int i = 0; i < this.ARR_AVE_LIST.Count; i++)
            {
                stFileListInfo stInfo = new stFileListInfo();
                stInfo.Id = i;
                stInfo.File = this.ARR_AVE_LIST[i].sName;
                arrSrc.Add(stInfo);
            }

            // Dat average selection is filtered by SAVE_FILE_EXTENSION and rooted at the input
            // path chosen above.
            fmFileList fm = new fmFileList(CLS_LOG, emDatType.DatAverage, sInputPath, CLS_SETUP.SAVE_FILE_EXTENSION, DEBUG, true);
            fm.Text = "Average dat file select";
            fm.fSetInitDatAverage(arrInfo, arrCheck, arrSrc);
            DialogResult ret = fm.ShowDialog(this);

            if (ret == DialogResult.OK)
            {
                arrCheck = new List<string>(fm.ARR_LIST_ENTRY);
                arrInfo = new List<string>(fm.ARR_ENTRY_INFO);

                // For an existing entry the path passed on is its stored input path, not the text
                // box.
                fChgDatAveList(idx, sInputPath, arrInfo, arrCheck);

            }

            fm.Dispose();


            fLockPnlSubAverage(false);
            FLG_SUBTRACTION_PNL = 0;
        }
        /// <summary>
        /// The function which set subtraction sample list from data grid view.
        /// </summary>
        private void fSetArrSubSmplList()
        {
            // The list is rebuilt from the grid: column 1 is the file, 2 the concentration and 3
            // the multiplier, and a value that does not parse becomes 0.
            this.ARR_SUBTRACT_SMP.Clear();

            for (int i = 0; i < dgSmplFile.Rows.Count; i++)
            {
                clsSubtractSample cSmp = new clsSubtractSample();

                cSmp.iId = i;
                cSmp.sFile = this.dgSmplFile[1, i].Value.ToString();

                double dCnc = 0;
                double dMulti = 0;
                double.TryParse(this.dgSmplFile[2, i].Value.ToString(), out dCnc);
                double.TryParse(this.dgSmplFile[3, i].Value.ToString(), out dMulti);


                //output
                string sPath = CLS_COMMON.chkPathEnd(txtSubSubOutput.Text.Trim());
                // sOutput holds only the file name plus SUBTRACT_FILE_EXTENSION, without a folder;
                // fSetSubtractionData prefixes the output folder when it builds SUBTRACTION_DATA.
                string sOutput = CLS_COMMON.getFileNameWithoutExtension(CLS_COMMON.getFileName(cSmp.sFile))
                    + CLS_SETUP.CLS_DATSUB.SUBTRACT_FILE_EXTENSION;

                cSmp.dConc = dCnc;
                cSmp.dMulti = dMulti;
                cSmp.sOutput = sOutput;


                this.ARR_SUBTRACT_SMP.Add(cSmp);
            }
        }
        /// <summary>
        /// Entry file list.
        /// </summary>
        /// <param name="flg">0: Average</param>
        private void fSetFileList(int flg)
        {
            // Only flg 0 selects a text box, and any other value leaves txtPath null, so callers
            // pass 0.
            TextBox txtPath = null;
            if (flg == 0)
            {
                txtPath = this.txtAveInputPath;
            }

            // An empty path does nothing. Otherwise the configured file type is mapped to its id
            // and then to its image extensions, which filter the folder listing into ARR_ALL_FILE.
            if (txtPath.Text.Trim().Length > 0)
            {
                string sFileType = CLS_SETUP.CLS_CONF_PRC.getExtensionToFileTypeId(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType);
                string[] arrExtension = CLS_SETUP.CLS_CONF_PRC.getImgExtension(sFileType);

                // On failure focus returns to the path box and CLS_SETUP.FILE_PATH keeps its
                // earlier value; it is updated only after a successful listing.
                if (!CLS_COMMON.getFileList(txtPath.Text.Trim(), arrExtension, ref this.ARR_ALL_FILE))
                {
                    txtPath.Focus();
                    return;
                }
                else
                {
                    CLS_SETUP.FILE_PATH = txtPath.Text.Trim();
                }
            }

        }
        /// <summary>
        /// Check calibration parameters.
        /// </summary>
        /// <returns>Before calibration parameter.</returns>
        private stCalibrationParam fGetBefAggPrcParam()
        {
            // Returns a copy of the saved aggregation snapshot with reliability set to 1 rather
            // than the stored value.
            return new stCalibrationParam()
            {
                pfCenter = new PointF((float)BEFORE_AGGPRC_PARAM.pfCenter.X, (float)BEFORE_AGGPRC_PARAM.pfCenter.Y),
                dReliability = 1,
                dWaveLength = BEFORE_AGGPRC_PARAM.dWaveLength,
                dDistance = BEFORE_AGGPRC_PARAM.dDistance,
                dHorizontal = BEFORE_AGGPRC_PARAM.dHorizontal,
                dVertical = BEFORE_AGGPRC_PARAM.dVertical
            };
        }
        /// <summary>
        /// The function which get radius average.
        /// </summary>
        /// <param name="center_x">X</param>
        /// <param name="center_y">Y</param>
        /// <param name="arrTeory">Theoretical array</param>
        /// <param name="arrInfo">Information array</param>
        /// <returns>Radius average</returns>
        private double fGetRadiusAve(double center_x, double center_y, List<clsCalibrationCycleInfo> arrTeory, List<clsCalibrationCycleInfo> arrInfo)
        {
            //return value
            double dRet = 0;

            //total distance
            double dSumDis = 0;

            clsSetting cSetting = new clsSetting();
            string dbg = "";

            // Averages the distance from the given center to each point enabled in both lists;
            // arrTeory is indexed by arrInfo's positions, so it needs at least as many items.
            // Distances 10 and 12 give 11. With no point enabled in both, iCnt stays 0 and the
            // double division gives NaN.
            int iCnt = 0;
            //Get vector
            for (int i = 0; i < arrInfo.Count; i++)
            {
                if (arrInfo[i].bEnable && arrTeory[i].bEnable)
                {
                    //Get distance
                    double dis = cSetting.getDistance2Point(
                        center_x, center_y
                        , arrInfo[i].pfPos.X, arrInfo[i].pfPos.Y);

                    dSumDis += dis;
                    iCnt++;
                }
            }
            dRet = dSumDis / iCnt;

            // The result is also written to the console.
            dbg = "Refine Rad=" + dRet.ToString();
            Console.WriteLine(dbg);

            return dRet;
        }
        /// <summary>
        /// Check calibration parameters.
        /// </summary>
        /// <returns>Calibration parameter.</returns>
        private stCalibrationParam fGetAggPrcParam()
        {
            // Builds the parameter set from the configuration's center, wave length, distance and
            // horizontal and vertical slopes, with reliability 1.
            return new stCalibrationParam()
            {
                pfCenter = new PointF((float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.X, (float)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Center.Y),
                dReliability = 1,
                dWaveLength = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.WaveLength,
                dDistance = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Distance,
                dHorizontal = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeH,
                dVertical = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.SlopeV
            };
        }
        /// <summary>
        /// Set dram image file
        /// </summary>
        /// <param name="img">img</param>
        /// <param name="msk">msk</param>
        private void fSetDramImgInfo(string img, string msk)
        {
            // The same image and mask paths go to both the mask tab and the calibration tab so the
            // two stay in step.
            this.txtMskImgFile.Text = img;
            this.txtCalImgFile.Text = img;

            this.txtMskMaskFile.Text = msk;
            this.txtCalMaskFile.Text = msk;
        }
        /// <summary>
        /// Set upd full path to calibration parameter.
        /// </summary>
        private void fSetAggPrcParam()
        {
            // Takes the current configuration values as the new reference that fChkAggPrcParam
            // compares against.
            stCalibrationParam stParam = this.fGetAggPrcParam();
            this.fSetAggPrcParam(stParam);
        }
        /// <summary>
        /// Set calibration parameter.
        /// </summary>
        /// <param name="stParam">calibration parameter</param>
        private void fSetAggPrcParam(stCalibrationParam stParam)
        {
            // Fields are copied one by one into a fresh value, including reliability.
            BEFORE_AGGPRC_PARAM = new stCalibrationParam();
            BEFORE_AGGPRC_PARAM.pfCenter = new PointF(stParam.pfCenter.X, stParam.pfCenter.Y);
            BEFORE_AGGPRC_PARAM.dReliability = stParam.dReliability;
            BEFORE_AGGPRC_PARAM.dWaveLength = stParam.dWaveLength;
            BEFORE_AGGPRC_PARAM.dDistance = stParam.dDistance;
            BEFORE_AGGPRC_PARAM.dHorizontal = stParam.dHorizontal;
            BEFORE_AGGPRC_PARAM.dVertical = stParam.dVertical;
        }
        /// <summary>
        /// Check reflection parameter.
        /// </summary>
        /// <param name="stParam">reflection parameter</param>
        private bool fChkAggPrcParam(stCalibrationParam stParam)
        {
            // Returns true when the center, wave length, distance or either slope differs from the
            // snapshot. The comparison is exact equality, so any tiny float difference counts;
            // reliability is not compared.
            float fVal = stParam.pfCenter.X;
            if (!fVal.Equals(BEFORE_AGGPRC_PARAM.pfCenter.X)
                || !stParam.pfCenter.Y.Equals(BEFORE_AGGPRC_PARAM.pfCenter.Y))
            {
                return true;
            }
            else if (!stParam.dWaveLength.Equals(BEFORE_AGGPRC_PARAM.dWaveLength))
            {
                return true;
            }
            else if (!stParam.dDistance.Equals(BEFORE_AGGPRC_PARAM.dDistance))
            {
                return true;
            }
            else if (!stParam.dHorizontal.Equals(BEFORE_AGGPRC_PARAM.dHorizontal))
            {
                return true;
            }
            else if (!stParam.dVertical.Equals(BEFORE_AGGPRC_PARAM.dVertical))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// The function which entry check dat file.
        /// </summary>
        /// <param name="file">file</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkEntryDat(string file)
        {
            bool bRet = true;

            // Only the first entry of SAVE_FILE_EXTENSION is accepted, compared with a
            // case-sensitive string Equals.
            string sDatTmp = CLS_COMMON.getFileExtension(file);
            if (!sDatTmp.Equals(CLS_SETUP.SAVE_FILE_EXTENSION[0]))
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// The function which entry check analysis output type.
        /// </summary>
        /// <param name="file">file</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkEntryAnaOutputType(string file)
        {
            bool bRet = true;

            string sRetOut = "";
            // A file fails when its output type cannot be read, comes back empty, or is rejected
            // by CLS_ANAPLT.chkOutputType.
            clsDatFunc datFunc = new clsDatFunc(false);

            //get output data type
            if (!datFunc.getOutputType(file, ref sRetOut))
            {
                bRet = false;
            }
            else
            {
                if (sRetOut.Length == 0)
                {
                    bRet = false;
                }
                else if (!CLS_ANAPLT.chkOutputType(sRetOut))
                {
                    bRet = false;
                }
            }

            datFunc = null;
            return bRet;
        }
        /// <summary>
        /// The function which entry check analysis dat type.
        /// </summary>
        /// <param name="file">file</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkEntryAnaDatType(string file)
        {
            bool bRet = true;

            string sRetDat = "";
            // A file fails when its dat type cannot be read or comes back empty; the value itself
            // is not checked further.
            clsDatFunc datFunc = new clsDatFunc(false);

            //get data type
            if (!datFunc.getDatType(file, ref sRetDat))
            {
                bRet = false;
            }
            else
            {
                if (sRetDat.Length == 0)
                {
                    bRet = false;
                }
            }

            datFunc = null;
            return bRet;
        }
        /// <summary>
        /// Check duplicate analysis entry.
        /// </summary>
        /// <param name="sFile">file</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fChkDuplicateAnaEntry(string sFile)
        {
            bool bRet = true;
            // Returns false when the exact file string is already in ARR_ANALYSIS_LIST, so the
            // same file spelt differently is still accepted.
            for (int j = 0; j < this.ARR_ANALYSIS_LIST.Count; j++)
            {
                if (sFile.Equals(this.ARR_ANALYSIS_LIST[j]))
                {
                    bRet = false;
                    break;
                }
            }

            return bRet;
        }
        /// <summary>
        /// The function which entry dat file sample list.
        /// </summary>
        /// <param name="arrFile">Loading file</param>
        private void fEntryDatFileSmplList(string[] arrFile)
        {
            string sErr = "";
            List<string> arrAddDat = new List<string>();

            //file short check
            if (!CLS_COMMON.sortList(arrFile, ref arrAddDat, ref sErr))
            {
                CLS_COMMON.showMsg(sErr);
                return;
            }

            // Files with the wrong extension are collected for one message. Accepted files get
            // concentration and multiplier 1 and an output name of the base name plus
            // SUBTRACT_FILE_EXTENSION.
            foreach (string fn in arrAddDat.ToArray())
            {
                if (fChkEntryDat(fn))
                {
                    //out put
                    string sPath = CLS_COMMON.chkPathEnd(txtSubSubOutput.Text.Trim());
                    string sOutput = CLS_COMMON.getFileNameWithoutExtension(CLS_COMMON.getFileName(fn))
                        + CLS_SETUP.CLS_DATSUB.SUBTRACT_FILE_EXTENSION;


                    //new subtract Sample
                    clsSubtractSample cSmp = new clsSubtractSample();
                    // iId is the current list count; when the file is already listed
                    // fSetSubSmpData drops the new sample and nothing is added.
                    cSmp.iId = this.ARR_SUBTRACT_SMP.Count;
                    cSmp.sFile = fn;
                    cSmp.sOutput = sOutput;
                    cSmp.dConc = 1;
                    cSmp.dMulti = 1;

                    this.fSetSubSmpData(cSmp);
                }
                else
                {
                    sErr += "- " + fn + "\r\n";
                }
            }

            if (sErr.Length > 0)
            {
                CLS_COMMON.showMsg("Invalid file has been selected.\r\n\r\n" + sErr);
            }

            //list set
            this.dgSmplFile_Set();
        }
        /// <summary>
        /// Entry file.
        /// </summary>
        /// <param name="iIndex">Tab index number</param>
        /// <returns>True: normal, False: abnormal</returns>
        private bool fEntryAbsFile(int iIndex)
        {
            bool bRet = false;

            List<string> arrList = new List<string>();
            emAbsCategory emCat = emAbsCategory.None;
            // Tab indexes 0 to 3 map to Dark, Air, Cell and Water; any other index leaves None.
            switch (iIndex)
            {
                case 0: emCat = emAbsCategory.Dark; break;
                case 1: emCat = emAbsCategory.Air; break;
                case 2: emCat = emAbsCategory.Cell; break;
                case 3: emCat = emAbsCategory.Water; break;
            }
            clsAbsDataInfo cAbsData = this.m_cAbsData.getCategoryAbsData(emCat);
            // The dialog is preloaded with the category's current files when it has any.
            if (cAbsData.FilePath != null)
            {
                if (cAbsData.FilePath.Length > 0)
                {
                    arrList = new List<string>(cAbsData.FilePath);
                }
            }

            string sPath = this.txtAbsImgPath.Text.Trim();
            // Files are filtered by the detector's single image extension, the one fChkAddAbsFile
            // requires to be set.
            string[] arrExtension = new string[] { this.m_stCalibrationDetector.sImgExtension }; ;
            fmFileList fm = new fmFileList(this.CLS_LOG
                , emDatType.Abs
                , sPath
                , arrExtension
                , DEBUG
                , false);
            fm.Text = "Abs image file select";
            fm.fSetInitOther(arrList);
            DialogResult ret = fm.ShowDialog(this);

            // On OK both the category's stored files and the displayed list are replaced with the
            // selection, and only then is true returned.
            if (ret == DialogResult.OK)
            {
                arrList = new List<string>(fm.ARR_LIST_ENTRY);

                this.m_cAbsData.setFilePath(emCat, arrList.ToArray());
                this.lstAbsFile_SetItem(arrList.ToArray());

                bRet = true;
            }

            fm.Dispose();
            fm = null;

            return bRet;
        }
    }
}
