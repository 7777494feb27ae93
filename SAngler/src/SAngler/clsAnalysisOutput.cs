/*
 * Writes scattering analysis data as tab-separated Shift_JIS text files, and saves a picture of a
 * control as an image file. Each public writer builds its path from the target folder, a file name
 * without extension and the first setup save extension. It creates the folder when it is missing,
 * then writes a '#' header, a column description, one label line and one line per data point. The
 * label and data-line helpers must keep the same column order: OUTPUT_INDIV_LABEL names the
 * columns, getOutputLabel drops the normalized names when the factor is 1.0, and the data-line
 * builders leave out the same values in that case. Writers report failure by returning false and
 * keeping the message in ErrMsg, which each call clears first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Holds no per-file state between calls. Only ErrMsg carries over from the last writer call,
    /// so read it straight after a call returns false.
    /// </summary>
    public class clsAnalysisOutput
    {
        /// <summary>
        /// Passed as the second argument of clsCommonUtil.getStrNumericDouble for every log and ln
        /// column. The Guinier result table passes an empty string there instead.
        /// </summary>
        private const string OUTPUT_LOGLN_NEGATIVE      = "0";
        /// <summary>
        /// Written in both LineX and LineY on every data row after the first two when a Guinier
        /// line is enabled. Rows 0 and 1 carry the line's end points.
        /// </summary>
        private const string OUTPUT_GUINIER_NOTLINE     = "0";
        private const string OUTPUT_GUINIER_RESULT_NON  = "";

        private const int FORM_WIDTH                    = 1280;
        private const int FORM_HEIGHT                   = 720;
        private const int TOTALMEMORY_UPDATE            = 3000;

        /// <summary>
        /// Digit counts handed to the clsCommonUtil format helpers. They are also exposed read-only
        /// through the Digit* properties below.
        /// </summary>
        private const int DIGIT_CONC_FACTOR             = 7;
        private const int DIGIT_RANGE                   = 8;
        private const int DIGIT_SRGLIMIT                = 2;
        private const int DIGIT_RG                      = 2;
        private const int DIGIT_I0                      = 5;

        /// <summary>
        /// Indexed by getOutputClassIndex: 0 Log, 1 Kratky, 2 Guinier, 3 N_Kratky. Keep this order in all
        /// three arrays.
        /// </summary>
        private string[] ARR_OUTPUT_FILE_CLASS          = { "_log", "_kra", "_gui", "_nkr" };
        private string[] ARR_OUTPUT_X_LABEL             = { "X axis", "X squared", "", "X*Rg" };

        /// <summary>
        /// Twelve names per plot mode. Indexes 0 to 5 are the original data and indexes 6 to 11 the
        /// "_nm" normalized data. getOutputLabel drops indexes 6 and up when a file's factor is
        /// 1.0, and the data-line builders skip the shown data in that case, so the header and the
        /// rows keep the same width.
        /// </summary>
        private string[] OUTPUT_INDIV_LABEL =
        {
            "X, I, SigI, X1, LogI, LogI_Sig, X_nm, I_nm, SigI_nm, X1_nm, LogI_nm, LogI_Sig_nm",
            "X, I, SigI, X1, I*Q2, I*Q2_Sig, X_nm, I_nm, SigI_nm, X1_nm, I*Q2_nm, I*Q2_Sig_nm",
            "X, I, SigI, X_sqd, LnI, LnI_Sig, X_nm, I_nm, SigI_nm, X_sqd_nm, LnI_nm, LnI_Sig_nm",
            "X, I, SigI, X*Rg, I*(X*Rg)2/I0, I*(X*Rg)2/I0_Sig, X_nm, I_nm, SigI_nm, X*Rg_nm, I*(X*Rg)2/I0_nm, I*(X*Rg)2/I0_Sig_nm"
        };

        public int DigitConcFactor
        {
            get { return DIGIT_CONC_FACTOR; }
        }

        public int DigitRange
        {
            get { return DIGIT_RANGE;       }
        }

        public int DigitSrgLimit
        {
            get { return DIGIT_SRGLIMIT;    }
        }

        public int DigitRg
        {
            get { return DIGIT_RG;          }
        }

        public int DigitI0
        {
            get { return DIGIT_I0;          }
        }

        public string ErrMsg
        {
            get { return m_sErrMsg;         }
        }

        private clsSetup  CLS_SETUP     = null;

        private string  m_sErrMsg       = "";
        private bool    m_bDebug        = false;
        private string  m_sApplication  = "";
        private string  m_sVersion      = "";
        
        /// <summary>
        /// cSet supplies SAVE_FILE_EXTENSION[0], which every output path ends with. sApplication
        /// and sVersion go into the second header line of every text file.
        /// </summary>
        public clsAnalysisOutput(clsSetup cSet, string sApplication, string sVersion, bool bDebug = false)
        {                        
            CLS_SETUP   = cSet;
            m_sApplication = sApplication;
            m_sVersion  = sVersion;
            m_bDebug    = bDebug;
        }

        ~clsAnalysisOutput()
        {
            CLS_SETUP   = null;
        }
        /// <summary>
        /// Writes one table of Guinier fit results, with one row per entry of cData.arrResult. The
        /// path is the folder plus the collect file name plus the save extension, with no plot-mode
        /// suffix. Returns true only after every row is written.
        /// </summary>
        public bool OutputCollectGuinierResult(string path, clsAnaOutput cData)
        {
            bool            bRet                = false;

            m_sErrMsg                           = "";

            StreamWriter    sw                  = null;

            try
            {
                string sWriteS                  = "";
                string sFile                    = "";

                int iClassIdx                   = getOutputClassIndex(cData.arrList[0].emClass);

                sFile                           = clsCommonUtil.chkPathEnd(path);
                sFile                          += clsCommonUtil.getFileNameWithoutExtension(cData.sCollectFile);

                sFile                          += CLS_SETUP.SAVE_FILE_EXTENSION[0];

                // The folder is created before the writer opens. If creation fails, the method
                // returns false without touching any file, and the finally block has nothing to
                // close.
                if(!clsCommonUtil.chkDirExists(path) )
                {
                    if(!clsCommonUtil.createDirectory(path, ref m_sErrMsg))
                    {
                        m_sErrMsg = clsCommonUtil.getErrMsg();

                        return bRet;
                    }
                }

                // Any existing file with this name is overwritten, not appended to.
                sw = new StreamWriter(sFile, false, System.Text.Encoding.GetEncoding("shift_jis"));

                sw.WriteLine("# Date: " +DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                sw.WriteLine("# " + m_sApplication + " Version: " + m_sVersion);
                sw.WriteLine("# Type: Guinier Result");

                sw.WriteLine("# No.\tFile");
                // Loops over arrResult.Count but reads names from arrList[i], so arrList needs at
                // least as many entries as arrResult.
                for(int i=0; i<cData.arrResult.Count; i++)
                {
                    // Uses the same padding width, 3, as the table rows below, so the numbers in
                    // this list match the No. column.
                    sWriteS = "# " +clsCommonUtil.getDisitNumPadding((i+1).ToString(), "0", 3);
                    sWriteS = sWriteS + "\t" +cData.arrList[i].sFileName;

                    sw.WriteLine(sWriteS);
                }
                sw.WriteLine("");

                // The column order here must match the order of the values appended in the loop
                // below. There are 16 names for 16 values.
                sWriteS = "# No.\tQ^2Start\tQ^2Last\tQStart\tQLast\tQRgLimitMin\tQRgLimitMax\tConc\tRg\tdRg\tI0\tdI0\tI0/Conc\tdI0/Conc\tQuality\tAggregated";
                sw.WriteLine(sWriteS);

                for(int i=0; i<cData.arrResult.Count; i++)
                {
                    sWriteS  = clsCommonUtil.getDisitNumPadding((i+1).ToString(), "0", 3);
                    // Q ranges use DIGIT_RANGE, the QRg limits use DIGIT_SRGLIMIT, concentration
                    // uses DIGIT_CONC_FACTOR, and Rg uses DIGIT_RG. I0 and I0/Conc use DIGIT_I0.
                    // The empty second argument differs from the log columns, which pass
                    // OUTPUT_LOGLN_NEGATIVE.
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cRangeXsq.Min, "",   clsCommonUtil.getFormatToString(DIGIT_RANGE));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cRangeXsq.Max, "",   clsCommonUtil.getFormatToString(DIGIT_RANGE));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cRangeX.Min, "",    clsCommonUtil.getFormatToString(DIGIT_RANGE));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cRangeX.Max, "",    clsCommonUtil.getFormatToString(DIGIT_RANGE));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cSRgLimit.Min, "",  clsCommonUtil.getFormatToString(DIGIT_SRGLIMIT));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].cSRgLimit.Max, "",  clsCommonUtil.getFormatToString(DIGIT_SRGLIMIT));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].Conc, "",          clsCommonUtil.getFormatToString(DIGIT_CONC_FACTOR));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].Rg, "",            clsCommonUtil.getFormatToString(DIGIT_RG));
                    // The uncertainties dRg, dI0 and dI0/Conc use fixed scientific notation with
                    // two decimals. Quality uses plain two decimals.
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].DRg, "",           "0.00E+0");
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].I0, "",            clsCommonUtil.getFormatToString(DIGIT_I0));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].DI0, "",           "0.00E+0");
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].I0PerC, "",        clsCommonUtil.getFormatToString(DIGIT_I0));
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].DI0PerC, "",       "0.00E+0");
                    sWriteS += "\t" +clsCommonUtil.getStrNumericDouble(cData.arrResult[i].Quality, "",       "0.00");
                    sWriteS += "\t" +cData.arrResult[i].Aggregated.ToString();
    
                    sw.WriteLine(sWriteS);
                }

                bRet = true;
            }
            catch(Exception ex)
            {
                // Any exception, including a failed write or a bad encoding name, ends up as the
                // message in ErrMsg, and the method returns false.
                m_sErrMsg = ex.Message;
            }
            finally
            {
                // Runs on success, on exception and on the early return after a failed folder
                // creation. In that last case sw is still null.
                if(sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Writes the data of several files side by side in one table. Each output row holds data
        /// point i of every file in arrList. Every file is written with the plot mode of
        /// arrList[0]. Each file needs at least as many points as arrList[0].cShowData. For Guinier
        /// and N_Kratky, arrResult needs one entry per file, because the row builder reads
        /// cResults[i].
        /// </summary>
        public bool OutputCollectAnalysisData(string path, emStdState emState, clsAnaOutput cData)
        {            
            bool            bRet                = false;

            m_sErrMsg                           = "";

            StreamWriter    sw                  = null;

            try
            {
                string sWriteS                  = "";
                string sFile                    = "";
                bool bLine                      = false;
                // One factor and one line flag per file. getOutputLabel uses them to decide, file
                // by file, whether to add the normalized and LineX/LineY column names.
                double[] dF                     = new double[cData.arrList.Count];
                bool[] bL                       = new bool[cData.arrList.Count];

                int iClassIdx                   = getOutputClassIndex(cData.arrList[0].emClass);

                sFile                           = clsCommonUtil.chkPathEnd(path);
                sFile                          += clsCommonUtil.getFileNameWithoutExtension(cData.sCollectFile);

                sFile                          += CLS_SETUP.SAVE_FILE_EXTENSION[0];

                if(!clsCommonUtil.chkDirExists(path) )
                {
                    if(!clsCommonUtil.createDirectory(path, ref m_sErrMsg))
                    {
                        m_sErrMsg = clsCommonUtil.getErrMsg();

                        return bRet;
                    }
                }

                sw = new StreamWriter(sFile, false, System.Text.Encoding.GetEncoding("shift_jis"));

                sw.WriteLine("# Date: " +DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                sw.WriteLine("# " + m_sApplication + " Version: " + m_sVersion);
                sw.WriteLine("# Type: Analysis Log");
                sw.WriteLine("# Plot Type: " +GetClassName(cData.arrList[0].emClass));
                sw.WriteLine("# X axis OutputType: " +cData.arrList[0].sOutputType);

                sWriteS = getStateNameStandard(emState);
                sw.WriteLine("# Analysis status: " +sWriteS);
                sw.WriteLine("");


                sw.WriteLine("# No.\tFile\tFactor\tConc");
                for(int i=0; i<cData.arrList.Count; i++)
                {
                    // Width 2 here matches the "_NN" suffix that getOutputLabel adds to every
                    // column name. For example, file 3 is listed as 03 and its columns end in _03.
                    sWriteS  = "# " +clsCommonUtil.getDisitNumPadding((i+1).ToString(), "0", 2);
                    sWriteS += "\t" +cData.arrList[i].sFileName;
                    // Factor and concentration are written with DIGIT_CONC_FACTOR decimal places,
                    // the same as the single-file header.
                    sWriteS += "\t" +cData.arrList[i].cShowData.dFactor.ToString(clsCommonUtil.getFormatStrDecimalValue(DIGIT_CONC_FACTOR));
                    sWriteS += "\t" +cData.arrList[i].cShowData.dConc.ToString(clsCommonUtil.getFormatStrDecimalValue(DIGIT_CONC_FACTOR));
    
                    sw.WriteLine(sWriteS);
                }
                sw.WriteLine("");
                
                // NaN keeps the "_nm" note in the description whatever the factors are, because
                // each file in the table can have its own factor.
                sWriteS = getOutputLabelDescription(cData.arrList[0].emClass, double.NaN);
                sw.WriteLine(sWriteS);
                sw.WriteLine("");
 
                for(int i=0; i<cData.arrList.Count; i++)
                {
                    bLine = false;
                    // Line flags are read from arrResult only in Guinier mode. For other modes
                    // they stay false, and arrResult is not touched in this loop.
                    if(cData.arrList[i].emClass.Equals(emAnaPltMode.Guinier) )
                    {
                        bLine = cData.arrResult[i].LineEnable;
                    }
                    bL[i] = bLine;
                    dF[i] = cData.arrList[i].cShowData.dFactor;
                }
                sWriteS = getOutputLabel(cData.arrList[0].emClass, dF, bL, cData.arrList.Count);
                sw.WriteLine(sWriteS);


                // The number of rows comes from the first file's shown data. All the other files
                // are indexed with the same row numbers.
                for(int i=0; i<cData.arrList[0].cShowData.arrData.Count; i++)
                {
                    sWriteS = getOutputDataLineCollectFile(i, cData.arrList[0].emClass, cData.arrList, cData.arrResult);
                    sw.WriteLine(sWriteS);
                }

                bRet = true;
            }
            catch(Exception ex)
            {
                m_sErrMsg = ex.Message;
            }
            finally
            {
                if(sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Writes one file's data in the current plot mode. The file name gets the mode suffix, for
        /// example "_gui" for Guinier, before the save extension. cResult may be null for Guinier,
        /// which then gets no line columns. N_Kratky reads Rg and I0 from cResult, so it needs a
        /// non-null result.
        /// </summary>
        public bool OutputIndivAnalysisData(string path, emStdState emState, clsAnalysisInfo cData, clsAnaGuiResult cResult)
        {            
            bool            bRet                = false;

            m_sErrMsg                           = "";

            StreamWriter    sw                  = null;

            try
            {
                string sWriteS                  = "";
                string sFile                    = "";
                string sFileExtension           = "";
                // One-element arrays let this method share getOutputLabel with the collect writer.
                // With iFileMax 1, no "_NN" suffix is added to the column names.
                double[] dF                     = new double[]{ 0.0 };
                bool[] bL                       = new bool[]{ false };

                int iClassIdx                   = getOutputClassIndex(cData.emClass);
                
                // For a mode outside the four known ones, the suffix stays empty, and the file is
                // named with only the source name and the save extension.
                if(iClassIdx != -99)
                {
                    sFileExtension              = GetFileClass(cData.emClass);
                    string sXLabel              = ARR_OUTPUT_X_LABEL[iClassIdx];
                }

                sFile                           = clsCommonUtil.chkPathEnd(path);
                sFile                          += clsCommonUtil.getFileNameWithoutExtension(cData.sFileName);

                sFile                          += sFileExtension +CLS_SETUP.SAVE_FILE_EXTENSION[0];

                if(!clsCommonUtil.chkDirExists(path) )
                {
                    if(!clsCommonUtil.createDirectory(path, ref m_sErrMsg))
                    {
                        m_sErrMsg = clsCommonUtil.getErrMsg();

                        return bRet;
                    }
                }

                sw = new StreamWriter(sFile, false, System.Text.Encoding.GetEncoding("shift_jis"));

                sw.WriteLine("# Date: " +DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                sw.WriteLine("# " + m_sApplication + " Version: " + m_sVersion);
                sw.WriteLine("# Type: Analysis Log");
                sw.WriteLine("# Plot Type: " +GetClassName(cData.emClass));
                sw.WriteLine("# X axis OutputType: " +cData.sOutputType);

                sWriteS = getStateNameStandard(emState);
                sw.WriteLine("# Analysis status: " +sWriteS);
                sw.WriteLine("# File: " +cData.sFileName);
                
                dF[0] = cData.cShowData.dFactor;
                sw.WriteLine("# Factor: " +cData.cShowData.dFactor.ToString(clsCommonUtil.getFormatStrDecimalValue(DIGIT_CONC_FACTOR)));
                sw.WriteLine("# Conc: " +cData.cShowData.dConc.ToString(clsCommonUtil.getFormatStrDecimalValue(DIGIT_CONC_FACTOR)));
                sw.WriteLine("");

                
                // Passing the real factor drops the "_nm" note when the factor is exactly 1.0,
                // because no normalized columns are written then.
                sWriteS = getOutputLabelDescription(cData.emClass, dF[0]);
                sw.WriteLine(sWriteS);

                bL[0] = false;
                // The header gets LineX and LineY only under the same condition that adds line
                // values to the rows below. Otherwise the header and the rows would differ in
                // width.
                if(cData.emClass.Equals(emAnaPltMode.Guinier) && cResult != null)
                {
                    bL[0] = cResult.LineEnable;
                }
                sWriteS = getOutputLabel(cData.emClass, dF, bL, 1);
                sw.WriteLine(sWriteS);

                for(int i=0; i<cData.cShowData.arrData.Count; i++)
                {
                    sWriteS = getOutputDataLineOneFile(i, cData.emClass, dF[0], cData.cOrgData, cData.cShowData, cResult);
                    // The line values are appended here, after the original and shown columns, in
                    // the same place getOutputLabel puts LineX/LineY. For example, with 3 rows and
                    // an enabled line, row 0 ends with the From point, row 1 with the To point,
                    // and row 2 with "0\t0".
                    if(cData.emClass.Equals(emAnaPltMode.Guinier) )
                    {
                        string sLineFromX = OUTPUT_GUINIER_NOTLINE;
                        string sLineFromY = OUTPUT_GUINIER_NOTLINE;

                        if(cResult != null && cResult.LineEnable)
                        {
                            if(i == 0)
                            {
                                // Written with default double formatting, not through the
                                // digit-count helpers.
                                sLineFromX = cResult.LineFromPos.X.ToString();
                                sLineFromY = cResult.LineFromPos.Y.ToString();
                            }
                            else if(i == 1)
                            {
                                sLineFromX = cResult.LineToPos.X.ToString();
                                sLineFromY = cResult.LineToPos.Y.ToString();
                            }

                            sWriteS += "\t" +sLineFromX +"\t" +sLineFromY;
                        }
                    }

                    sw.WriteLine(sWriteS);
                }
        
                bRet = true;
            }
            catch(Exception ex)
            {
                m_sErrMsg   = ex.Message;

                bRet        = false;
            }
            finally
            {

                if(sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
            }

            return bRet;
        }
        /// <summary>
        /// Builds the '#' comment block that explains each column for a plot mode. Every line ends
        /// with "\r\n", so the caller's WriteLine leaves a blank line after the block. Pass NaN as
        /// dFactor to keep the "_nm" note unconditionally.
        /// </summary>
        private string getOutputLabelDescription(emAnaPltMode emCls, double dFactor)
        {
            string sStr         = "";
            string sAppend      = "";
            string sXArg        = "";
            string sDetail      = "";

            // Log and Kratky repeat X as their fourth column, so the first description line reads
            // "X, X1". Guinier describes its fourth column separately as X_sqd, and N_Kratky names
            // it X*Rg.
            if(emCls.Equals(emAnaPltMode.Log) || emCls.Equals(emAnaPltMode.Kratky) )
            {
                sXArg = ", X1";

                if(emCls.Equals(emAnaPltMode.Log) )
                {
                    sAppend  = "# LogI: The Common logarithm of \"I\".\r\n";
                    sAppend += "# LogI_Sig: Standard deviation value of \"LogI\".\r\n";
                }
                else if(emCls.Equals(emAnaPltMode.Kratky) )
                {
                    sAppend  = "# I*Q2: I * X^2.\r\n";
                    sAppend += "# I*Q2_Sig: Standard deviation value of \"I*Q2\".\r\n";                    
                }
            }
            else if(emCls.Equals(emAnaPltMode.Guinier) )
            {
                sAppend  = "# X_sqd: The value of the X axis squared value.\r\n";
                sAppend += "# LnI: The natural logarithm of \"I\".\r\n";
                sAppend += "# LnI_Sig: Standard deviation value of \"LnI\".\r\n";
                sAppend += "# Line: The result of Guinier analysis.\r\n";
            }
            else if(emCls.Equals(emAnaPltMode.N_Kratky) )
            {
                sXArg    = ", X*Rg";
                sAppend  = "# I*(X*Rg)2/I0: I * (X * Rg)^2 / I0, with Rg and I0 of the Guinier analysis.\r\n";
                sAppend += "# I*(X*Rg)2/I0_Sig: Standard deviation value of \"I*(X*Rg)2/I0\".\r\n";
            }

            sDetail = "# * \"_nm\" means the Normalized values.\r\n";
            // The note is dropped only for an exact factor of 1.0. Any other value, NaN included,
            // keeps it.
            if(!double.IsNaN(dFactor) && dFactor == 1.0)
            {
                sDetail = "";
            }

            sStr  = "# X" +sXArg +": X-axis values.\r\n";
            sStr += "# I: Scattering intensity.\r\n";
            sStr += "# SigI: Standard deviation value of \"I\".\r\n";
            sStr += sAppend;
            sStr += sDetail;
            
            return sStr;
        }

        /// <summary>
        /// Builds one tab-separated label line that starts with "# ". For each file, it takes the
        /// mode's label list and adds a "_NN" suffix when there is more than one file. For example,
        /// with two Log files and factors 1.0 and 2.0, file 1 adds six names ending in _01 and file
        /// 2 adds twelve ending in _02. Returns an empty string, with no "# ", for an unknown mode.
        /// </summary>
        private string getOutputLabel(emAnaPltMode emCls, double[] dFactor, bool[] bLine, int iFileMax)
        {
            string sStr             = "";
            string[] sPostFix       = {"LineX", "LineY"};

            int iClassIdx = getOutputClassIndex(emCls);

            if(iClassIdx != -99)
            {
                sStr = "# ";
                for(int i=0; i<iFileMax; i++)
                {
                    string sFileIdx = "";
                    if(iFileMax > 1)
                    {
                        sFileIdx = "_" +clsCommonUtil.getDisitNumPadding((i+1).ToString(), "0", 2);
                    }
                    
                    string sLabel           = OUTPUT_INDIV_LABEL[iClassIdx];
                    string[] sLabelArr      = sLabel.Split(',');

                    for(int j=0; j<sLabelArr.Length; j++)
                    {
                        bool bCheck = true;
                        // Indexes 6 and up are the normalized columns. They are left out exactly
                        // when the data builders skip the shown data.
                        if(dFactor[i] == 1.0 && j >= 6)
                        {
                            bCheck = false;
                        }

                        if(bCheck)
                        {
                            // A tab goes before every name except the very first of the line, so
                            // the line starts with "# X" and not with "# \t".
                            if(i > 0 || j > 0)
                            {
                                sStr += "\t";
                            }
                            sStr += sLabelArr[j].Trim() +sFileIdx;
                        }
                    }

                    // LineX and LineY follow all of this file's other columns, matching where the
                    // row builders append the line positions.
                    if(emCls.Equals(emAnaPltMode.Guinier) && bLine[i])
                    {
                        for(int j=0; j<sPostFix.Length; j++) 
                        {
                            sStr += "\t" +sPostFix[j].Trim() +sFileIdx;
                        }
                    }
                }
            }

            return sStr;
        }

        /// <summary>
        /// Builds data row iIdx of one file. It writes the six original columns from cOrg and then,
        /// when dFactor is not 1.0, the six shown columns from cShow. The order matches
        /// OUTPUT_INDIV_LABEL. Guinier line positions are not added here; the caller appends them.
        /// An unknown mode returns an empty string.
        /// </summary>
        private string getOutputDataLineOneFile(int iIdx, emAnaPltMode emCls, double dFactor, clsAnalysisData cOrg, clsAnalysisData cShow, clsAnaGuiResult cResult)
        {
            string sStr             = ""; 

            switch(emCls)
            {
                case emAnaPltMode.Log:

                    // The fourth value repeats dFirst, because the Log label list names it X1.
                    sStr    = cOrg.arrData[iIdx].dFirst.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dI.ToString()           +"\t";
                    sStr   += cOrg.arrData[iIdx].dSigma.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dFirst.ToString()       +"\t";
                    sStr   += clsCommonUtil.getStrNumericDouble(cOrg.arrData[iIdx].dLogI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                    sStr   += clsCommonUtil.getStrNumericDouble(cOrg.arrData[iIdx].dLogSigma, OUTPUT_LOGLN_NEGATIVE, "");

                    if(dFactor != 1.0)
                    {
                        sStr   += "\t";
                        sStr   += cShow.arrData[iIdx].dFirst.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dI.ToString()        +"\t";
                        sStr   += cShow.arrData[iIdx].dSigma.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dFirst.ToString()    +"\t";

                        sStr   += clsCommonUtil.getStrNumericDouble(cShow.arrData[iIdx].dLogI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                        sStr   += clsCommonUtil.getStrNumericDouble(cShow.arrData[iIdx].dLogSigma, OUTPUT_LOGLN_NEGATIVE, "");                    
                    }

                    break;

                case emAnaPltMode.Kratky:

                    sStr    = cOrg.arrData[iIdx].dFirst.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dI.ToString()           +"\t";
                    sStr   += cOrg.arrData[iIdx].dSigma.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dFirst.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dIQ2.ToString()         +"\t";
                    sStr   += cOrg.arrData[iIdx].dIQ2Sigma.ToString();

                    if(dFactor != 1.0)
                    {
                        sStr   += "\t";
                        sStr   += cShow.arrData[iIdx].dFirst.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dI.ToString()        +"\t";
                        sStr   += cShow.arrData[iIdx].dSigma.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dFirst.ToString()    +"\t";

                        sStr   += cShow.arrData[iIdx].dIQ2.ToString()      +"\t";
                        sStr   += cShow.arrData[iIdx].dIQ2Sigma.ToString();                    
                    }
                    break;

                case emAnaPltMode.N_Kratky:
                    // Both the original and the shown blocks use the same cResult, so Rg and I0 of
                    // this file's Guinier fit scale both blocks.
                    sStr    = getOutputNKratky(cOrg.arrData[iIdx], cResult);
                    if(dFactor != 1.0)
                    {
                        sStr   += "\t" +getOutputNKratky(cShow.arrData[iIdx], cResult);
                    }
                    break;

                case emAnaPltMode.Guinier:

                    sStr    = cOrg.arrData[iIdx].dFirst.ToString()       +"\t";
                    sStr   += cOrg.arrData[iIdx].dI.ToString()           +"\t";
                    sStr   += cOrg.arrData[iIdx].dSigma.ToString()       +"\t";
                    // Guinier writes dFirstSq in the X_sqd column where Log and Kratky repeat
                    // dFirst.
                    sStr   += cOrg.arrData[iIdx].dFirstSq.ToString()     +"\t";
                    sStr   += clsCommonUtil.getStrNumericDouble(cOrg.arrData[iIdx].dLnI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                    sStr   += clsCommonUtil.getStrNumericDouble(cOrg.arrData[iIdx].dLnSigma, OUTPUT_LOGLN_NEGATIVE, "");

                    if(dFactor != 1.0)
                    {
                        sStr   += "\t";
                        sStr   += cShow.arrData[iIdx].dFirst.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dI.ToString()        +"\t";
                        sStr   += cShow.arrData[iIdx].dSigma.ToString()    +"\t";
                        sStr   += cShow.arrData[iIdx].dFirstSq.ToString()  +"\t";

                        sStr   += clsCommonUtil.getStrNumericDouble(cShow.arrData[iIdx].dLnI, OUTPUT_LOGLN_NEGATIVE, "")     +"\t";
                        sStr   += clsCommonUtil.getStrNumericDouble(cShow.arrData[iIdx].dLnSigma, OUTPUT_LOGLN_NEGATIVE, "")    ;                    
                    }
                    break;
            }

            return sStr;
        }

        /// <summary>
        /// One file's N-Kratky columns as fmAnaPlt plots them: X, I, SigI, X*Rg, I*(X*Rg)^2/I0 and its sigma,
        /// with Rg and I0 of the file's Guinier result.
        /// </summary>
        private string getOutputNKratky(stAnalysisData st, clsAnaGuiResult cResult)
        {
            // dNorm equals Rg squared divided by I0, and it scales both dIQ2 and its sigma. For
            // example, with Rg 2 and I0 8, dNorm is 0.5; a point at X 0.1 with dIQ2 0.04 gives
            // X*Rg 0.2 and a value of 0.02. An I0 of zero gives an infinite or NaN double here
            // rather than an exception.
            double dNorm = cResult.Rg * cResult.Rg / cResult.I0;
            return st.dFirst +"\t" +st.dI +"\t" +st.dSigma +"\t" +(st.dFirst * cResult.Rg) +"\t" +(st.dIQ2 * dNorm) +"\t" +(st.dIQ2Sigma * dNorm);
        }

        /// <summary>
        /// Builds data row iIdx across all files. Each file adds its own block in the same layout
        /// as getOutputDataLineOneFile, and a tab goes between blocks. Whether the shown columns
        /// are added depends on each file's own factor, just as in getOutputLabel.
        /// </summary>
        private string getOutputDataLineCollectFile(int iIdx, emAnaPltMode emCls, List<clsAnalysisInfo> cDatas, List<clsAnaGuiResult> cResults)
        {
            string sStr             = "";

            switch(emCls)
            {
                case emAnaPltMode.Log:

                    for(int i=0; i<cDatas.Count; i++)
                    {
                        if(i > 0)
                        {
                            sStr += "\t";
                        }
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dFirst.ToString()       +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dI.ToString()           +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dSigma.ToString()       +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dFirst.ToString()       +"\t";
                        sStr += clsCommonUtil.getStrNumericDouble(cDatas[i].cOrgData.arrData[iIdx].dLogI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                        sStr += clsCommonUtil.getStrNumericDouble(cDatas[i].cOrgData.arrData[iIdx].dLogSigma, OUTPUT_LOGLN_NEGATIVE, "");

                        if(cDatas[i].cShowData.dFactor != 1.0)
                        {
                            sStr += "\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dFirst.ToString()    +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dI.ToString()        +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dSigma.ToString()    +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dFirst.ToString()    +"\t";

                            sStr += clsCommonUtil.getStrNumericDouble(cDatas[i].cShowData.arrData[iIdx].dLogI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                            sStr += clsCommonUtil.getStrNumericDouble(cDatas[i].cShowData.arrData[iIdx].dLogSigma, OUTPUT_LOGLN_NEGATIVE, "");                    
                        } 
                    }
 
                    break;

                case emAnaPltMode.Kratky:

                    for(int i=0; i<cDatas.Count; i++)
                    {
                        if(i > 0)
                        {
                            sStr += "\t";
                        }
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dFirst.ToString()       +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dI.ToString()           +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dSigma.ToString()       +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dFirst.ToString()       +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dIQ2.ToString()         +"\t";
                        sStr += cDatas[i].cOrgData.arrData[iIdx].dIQ2Sigma.ToString();

                        if(cDatas[i].cShowData.dFactor != 1.0)
                        {
                            sStr += "\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dFirst.ToString()    +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dI.ToString()        +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dSigma.ToString()    +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dFirst.ToString()    +"\t";

                            sStr += cDatas[i].cShowData.arrData[iIdx].dIQ2.ToString()      +"\t";
                            sStr += cDatas[i].cShowData.arrData[iIdx].dIQ2Sigma.ToString();  
                        }
                    }
                    break;



                case emAnaPltMode.N_Kratky:
                    for(int i=0; i<cDatas.Count; i++)
                    {
                        // cResults[i] must exist for every file, because N_Kratky scales each file
                        // by its own Rg and I0.
                        sStr   += (i > 0 ? "\t" : "") +getOutputNKratky(cDatas[i].cOrgData.arrData[iIdx], cResults[i]);
                        if(cDatas[i].cShowData.dFactor != 1.0)
                        {
                            sStr   += "\t" +getOutputNKratky(cDatas[i].cShowData.arrData[iIdx], cResults[i]);
                        }
                    }
                    break;

                case emAnaPltMode.Guinier:
                    for(int i=0; i<cDatas.Count; i++)
                    {
                        // In Guinier mode, each file's line values go at the end of that file's
                        // block, not at the end of the row. This matches the LineX/LineY names
                        // that getOutputLabel adds per file.
                        string sLineFromX = OUTPUT_GUINIER_NOTLINE;
                        string sLineFromY = OUTPUT_GUINIER_NOTLINE;

                        if(i > 0)
                        {
                            sStr += "\t";
                        }

                        sStr    += cDatas[i].cOrgData.arrData[iIdx].dFirst.ToString()    +"\t";
                        sStr    += cDatas[i].cOrgData.arrData[iIdx].dI.ToString()        +"\t";
                        sStr    += cDatas[i].cOrgData.arrData[iIdx].dSigma.ToString()    +"\t";
                        sStr    += cDatas[i].cOrgData.arrData[iIdx].dFirstSq.ToString()  +"\t";
                        sStr    += clsCommonUtil.getStrNumericDouble(cDatas[i].cOrgData.arrData[iIdx].dLnI, OUTPUT_LOGLN_NEGATIVE, "") +"\t";
                        sStr    += clsCommonUtil.getStrNumericDouble(cDatas[i].cOrgData.arrData[iIdx].dLnSigma, OUTPUT_LOGLN_NEGATIVE, "");

                        if(cDatas[i].cShowData.dFactor != 1.0)
                        {
                            sStr    += "\t";
                            sStr    += cDatas[i].cShowData.arrData[iIdx].dFirst.ToString()    +"\t";
                            sStr    += cDatas[i].cShowData.arrData[iIdx].dI.ToString()        +"\t";
                            sStr    += cDatas[i].cShowData.arrData[iIdx].dSigma.ToString()    +"\t";
                            sStr    += cDatas[i].cShowData.arrData[iIdx].dFirstSq.ToString()  +"\t";

                            sStr   += clsCommonUtil.getStrNumericDouble(cDatas[i].cShowData.arrData[iIdx].dLnI, OUTPUT_LOGLN_NEGATIVE, "")     +"\t";
                            sStr   += clsCommonUtil.getStrNumericDouble(cDatas[i].cShowData.arrData[iIdx].dLnSigma, OUTPUT_LOGLN_NEGATIVE, "");                    
                        }

                        // cResults is read for every file in Guinier mode, so it needs one entry
                        // per file. iIdx is the data row: row 0 gets the From point, row 1 the To
                        // point, and later rows "0".
                        if(cResults[i].LineEnable)
                        {
                            if(iIdx == 0)
                            {
                                sLineFromX = cResults[i].LineFromPos.X.ToString();
                                sLineFromY = cResults[i].LineFromPos.Y.ToString();
                            }
                            else if(iIdx == 1)
                            {
                                sLineFromX = cResults[i].LineToPos.X.ToString();
                                sLineFromY = cResults[i].LineToPos.Y.ToString();
                            }

                            sStr    += "\t" +sLineFromX +"\t";
                            sStr    += sLineFromY;
                        }
                    }
                    break;
            }

            return sStr;
        }

        /// <summary>
        /// Draws the control into a bitmap and can stack bmpInfo above or below it on a white
        /// canvas. The result is saved in the format picked from the file extension. bmpInfo is
        /// disposed before the method returns, so the caller must not use it afterwards.
        /// </summary>
        public void SaveControlImage(Control c, Bitmap bmpInfo, int iSpace, string file)
        {
            int iW          = c.Size.Width;             
            int iH          = c.Size.Height;             
            int iMaxX       = 0;
            int iMaxY       = 0;

            // JPEG stays the format for any extension other than the three checked below.
            ImageFormat ifm = ImageFormat.Jpeg;             

            string sExt     = clsCommonUtil.getFileExtension(file);

            if(sExt.Equals(".jpg") )
            {
                ifm = ImageFormat.Jpeg;
            }
            else if(sExt.Equals(".png") )
            {
                ifm = ImageFormat.Png;
            }
            else if(sExt.Equals(".bmp") )
            {
                ifm = ImageFormat.Bmp;
            }

            // The capture uses the control's current size, so a control sized to zero would make
            // the Bitmap constructor throw.
            Bitmap bmpCtrl  = new Bitmap(iW, iH);
            c.DrawToBitmap(bmpCtrl, new Rectangle(0, 0, iW, iH));

            iMaxX    = bmpCtrl.Width;
            iMaxY    = bmpCtrl.Height;

            // The canvas is as wide as the wider of the two images and as tall as both plus 15.
            // For example, a control of 800x600 with info of 1000x100 gives a 1000x715 canvas.
            if(bmpInfo != null)
            {
                if(iMaxX < bmpInfo.Width)
                {
                    iMaxX = bmpInfo.Width;
                }
                
                iMaxY += (bmpInfo.Height +15);
            }

            Bitmap  bmpWrite        = new Bitmap(iMaxX, iMaxY);

            int iExtInfoPosY        = 0;

            Graphics gGraphics      = Graphics.FromImage(bmpWrite);
            try
            {
                gGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                // New bitmaps start transparent. The white fill gives the gaps and the unused
                // width a white background, which JPEG and BMP output would otherwise not keep as
                // intended.
                gGraphics.FillRectangle(Brushes.White, 0, 0, iMaxX, iMaxY);

                if(bmpInfo != null)
                {
                    // With iSpace 0, the info sits at the top and the control starts 10 below it,
                    // at y 110 in the example, leaving 5 blank rows at the bottom. With iSpace 1,
                    // the control sits at the top and the info is drawn at control height plus 15.
                    // Any other value leaves the info out, though the canvas keeps its extra
                    // height.
                    if(iSpace == 0)
                    {
                        gGraphics.DrawImage(bmpInfo, 0, iExtInfoPosY, bmpInfo.Width, bmpInfo.Height);
                        iExtInfoPosY = bmpInfo.Height + 10;
                    }
                    else if(iSpace == 1)
                    {
                        gGraphics.DrawImage(bmpInfo, 0, bmpCtrl.Height + 15, bmpInfo.Width, bmpInfo.Height);
                        iExtInfoPosY = 0;
                    }
                }
                gGraphics.DrawImage(bmpCtrl, 0, iExtInfoPosY, iW, iH);
            }
            finally
            {
                if(gGraphics != null)
                {
                    gGraphics.Dispose();
                }
            }

            // The file is written only after the graphics are disposed, so the drawing is complete
            // when saved. A failure here throws to the caller, because this method catches no
            // exceptions.
            // GDI+ opens the name as it stands, so folders joined with '\' get this system's separator.
            bmpWrite.Save(file.Replace('\\', Path.DirectorySeparatorChar), ifm);

            // The captured and composed bitmaps are released only on the normal path. An exception
            // from Save skips this disposal.
            bmpCtrl.Dispose();
            bmpWrite.Dispose();

            bmpCtrl     = null;
            bmpWrite    = null;

            if(bmpInfo != null)
            {
                bmpInfo.Dispose();
                bmpInfo = null;
            }
        }

        /// <summary>
        /// Returns -99 for any mode other than Log, Kratky, Guinier or N_Kratky. Callers check for this
        /// sentinel before indexing the label arrays.
        /// </summary>
        private int getOutputClassIndex(emAnaPltMode emCls)
        {
            int iClassIdx = -99;
            switch(emCls)
            {
                case emAnaPltMode.Log:
                    iClassIdx = 0;
                    break;
                case emAnaPltMode.Kratky:
                    iClassIdx = 1;
                    break;
                case emAnaPltMode.Guinier:
                    iClassIdx = 2;
                    break;
                case emAnaPltMode.N_Kratky:
                    iClassIdx = 3;
                    break;
            }

            return iClassIdx;
        }

        /// <summary>
        /// Gives the mode name written in the "# Plot Type:" header line. It is empty for any mode
        /// other than the four known ones.
        /// </summary>
        public string GetClassName(emAnaPltMode emMode)
        {
	        string sRet = "";

            switch(emMode)
            {
                case emAnaPltMode.Log:
                    sRet = "Log";
                    break;

                case emAnaPltMode.Kratky:
                    sRet = "Kratky";
                    break;

                case emAnaPltMode.Guinier:
                    sRet = "Guinier";
                    break;

                case emAnaPltMode.N_Kratky:
                    sRet = "N_Kratky";
                    break;
            }

            return sRet;
        }

        /// <summary>
        /// Gives the file name suffix from ARR_OUTPUT_FILE_CLASS that OutputIndivAnalysisData puts
        /// before the save extension. It is empty for an unknown mode.
        /// </summary>
        public string GetFileClass(emAnaPltMode emClass)
        {
	        string sRet     = "";
	        int iClassIdx   = getOutputClassIndex(emClass);

            if(iClassIdx != -99)
            {
                sRet = ARR_OUTPUT_FILE_CLASS[iClassIdx];
            }
            
            return sRet;
        }

        /// <summary>
        /// Gives the text for the "# Analysis status:" header line. Any state other than Scale,
        /// CNorm or Factor is written as "None", and CNorm appears as "Concentration".
        /// </summary>
        private string getStateNameStandard(emStdState emState)
        {
	        string sName        = "None";

            switch(emState)
            {
            case emStdState.Scale:
                sName   = "Scale";
                break;
            case emStdState.CNorm:
                sName   = "Concentration";
                break;
            case emStdState.Factor:
                sName   = "Factor";
                break;
            }

            return sName;
        }
    }
}
