/*
 * Settings dialog for the fmAnaPlt plot form that, depending on the mode given to the constructor,
 * shows one of four panels: plot range, scaling, data output or screen capture. The constructor
 * must run its steps in order: fInitFrmInfo fills the per-mode table, fInit shows the chosen
 * panel, sizes the form and resets every control, fSetCtrlTabIndex sets the tab order, and fLoad
 * copies values from the caller's settings. When Entry is clicked, btnEntry_Click routes to the
 * handler for the active mode. That handler validates the inputs, writes them into m_cRetSetting,
 * hands the parent a clone through fPassParentSettingInfo and closes with OK. Close returns Cancel
 * and leaves the parent's settings untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 解析結果プロット処理フォーム
    /// </summary>
    /// <comment>
    /// ・範囲等の簡易情報表示を行う。
    /// </comment>
    public partial class fmAnaPltSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Per-mode layout record: form title, form width and Entry button caption, stored in
        /// m_arrFrmSetting at the index (int)emSettingMode.
        /// </summary>
        private struct stFrmInfo
        {
            public emSettingMode emMode;
            public int           iWidth;
            public string        sTitle;
            public string        sBtnCaption;
        }
        /// <summary>
        /// Placeholder text for the scale labels when no converted value exists; the capture
        /// confirmation message also shows it when no information position is selected.
        /// </summary>
        private const string DEF_STR = "---";

        /// <summary>
        /// When true, the converted scale range labels are visible; they are computed and read
        /// whether or not they are shown.
        /// </summary>
        private bool               m_bDebug;
        private emSettingMode      m_emMode;
        /// <summary>
        /// Six slots indexed by casting emSettingMode to int, so every mode value used here must
        /// fall in 0 to 5 or indexing throws IndexOutOfRangeException.
        /// </summary>
        private stFrmInfo[]        m_arrFrmSetting= new stFrmInfo[6];
        /// <summary>
        /// Replaced in the constructor by the caller's settings; read for initial values and for
        /// the reset and validation bounds, and never written by this form.
        /// </summary>
        private clsSettingInfo     m_cDefSetting  = new clsSettingInfo();
        /// <summary>
        /// Working copy that the entry handlers fill; a clone of it is what the parent finally
        /// receives.
        /// </summary>
        private clsSettingInfo     m_cRetSetting  = new clsSettingInfo();
        /// <summary>
        /// Used only by ntbSclRange_Leave to turn the scale range inputs into the values shown in
        /// the range labels.
        /// </summary>
        private clsAnalysisData    m_cReferData;
        /// <summary>
        /// Prefixed to ":" to form the caption of the scale range axis label.
        /// </summary>
        private string             m_sOutputType = "";

        /// <summary>
        /// Form that receives the result in its m_cSettingInfo field.
        /// </summary>
        private fmAnaPlt    FRM_PARENT          = null;
        private clsCommon   CLS_COMMON          = new clsCommon();

        /// <summary>
        /// Extensions offered in the capture save dialog; the filter string is built from them in
        /// order.
        /// </summary>
        private string[]    ARR_IMG_TYPE        = {".jpg",".png",".bmp"};
        /// <summary>
        /// Items of the information position combo; the selected index is stored as iCapInfoSpace.
        /// </summary>
        private string[]    ARR_INFO_SPACE      = {"Top","Bottom"};
        private string[]    ARR_OUTPUT_FILE_CLASS = {"_ln","_kra","_gui" };
        private string[]    ARR_OUTPUT_INDIV_LABEL= {"I", "Sigma","Ln_I", "Ln_Sigma",
                                                     "I_Org", "Sigma_Org","Ln_I_Org", "Ln_Sigma_Org" };
        private string[,]   OUTPUT_INDIV_LABEL = new string [2,12]{
                                                    {"X","I","Sig","X","LnI", "LnI_Sig",      "X","I_ana","Sig_ana","X","LnI_ana", "LnI_Sig_ana"},
                                                    {"X","I","Sig","X","I*Q2","I*Q2_Sig",     "X","I_ana","Sig_ana","X","I*Q2_ana","I*Q2_Sig_ana"}
                                                 };


        /// <summary>
        /// コンストラクタ(フォームサイズ調整を移す)
        /// 
        /// </summary>
        /// <param name="fmPrt">呼び出し元フォーム</param>
        /// <param name="emMode">保存モード</param>
        /// <param name="debug">デバッグモード</param>
        public fmAnaPltSettings( fmAnaPlt fmPrt, emSettingMode emMode, clsSettingInfo cDef, clsAnalysisData cOrg, string sOutputType, bool debug = false)
        {
            //設定初期値
            InitializeComponent();

            //初期値をセットする
            FRM_PARENT    = fmPrt;
            // The mode decides which panel fInit shows and which handler btnEntry_Click calls.
            m_emMode      = emMode;
            m_bDebug      = debug;
            m_cDefSetting = cDef;
            // Edits go into a clone, so the caller's default object stays as it was, even on
            // Cancel.
            m_cRetSetting = m_cDefSetting.Clone();
            m_cReferData  = cOrg;
            m_sOutputType = sOutputType; 

            //ツールチップの設定
            ttpBtn.InitialDelay = 1000;                 //最初の表示時間
            ttpBtn.ReshowDelay  = 1000;                 //表示間隔
            ttpBtn.AutoPopDelay = 10000;                //一番長い時間で該当する時間
            ttpBtn.ShowAlways   = true;

            //項目の設定
            ttpBtn.SetToolTip(this.btnOutputBrowse, "Browse");
            // Items must exist before fLoad sets SelectedIndex; an index other than -1 or a valid
            // item index throws ArgumentOutOfRangeException.
            cmbCapInfoSpace.Items.AddRange(ARR_INFO_SPACE);
            
            // fInit needs the table from fInitFrmInfo, and fLoad must come after fInit, because
            // fInit zeroes the values and widens the limits that the loaded values need.
            fInitFrmInfo();
            fInit( );
            fSetCtrlTabIndex();
            fLoad();            
            
        }

        /// <summary>
        /// フォーム情報初期化
        /// </summary>
        private void fInitFrmInfo()
        {

            // None has no panel, so fInit leaves w_pnlView null and throws at the layout step; the
            // constructor's mode must be one of the five panel modes.
            m_arrFrmSetting[(int)emSettingMode.None].emMode             = emSettingMode.None;
            m_arrFrmSetting[(int)emSettingMode.None].iWidth             = 0;
            m_arrFrmSetting[(int)emSettingMode.None].sTitle             = "";
            m_arrFrmSetting[(int)emSettingMode.None].sBtnCaption        = "";

            m_arrFrmSetting[(int)emSettingMode.Range].emMode            = emSettingMode.Range;
            // Each width is the panel width plus 10: pnlRange 300 gives 310, pnlScale 400 gives
            // 410, pnlOutput 440 gives 450 and pnlCapture 330 gives 340.
            m_arrFrmSetting[(int)emSettingMode.Range].iWidth            = 310;
            m_arrFrmSetting[(int)emSettingMode.Range].sTitle            = "Graph settings";
            m_arrFrmSetting[(int)emSettingMode.Range].sBtnCaption       = "Entry";

            m_arrFrmSetting[(int)emSettingMode.OutData].emMode          = emSettingMode.OutData;
            m_arrFrmSetting[(int)emSettingMode.OutData].iWidth          = 450;
            m_arrFrmSetting[(int)emSettingMode.OutData].sTitle          = "Output settings";
            m_arrFrmSetting[(int)emSettingMode.OutData].sBtnCaption     = "Save";

            m_arrFrmSetting[(int)emSettingMode.OutResult].emMode        = emSettingMode.OutResult;
            m_arrFrmSetting[(int)emSettingMode.OutResult].iWidth        = 450;
            m_arrFrmSetting[(int)emSettingMode.OutResult].sTitle        = "Output settings";
            m_arrFrmSetting[(int)emSettingMode.OutResult].sBtnCaption   = "Save";

            m_arrFrmSetting[(int)emSettingMode.Capture].emMode          = emSettingMode.Capture;
            m_arrFrmSetting[(int)emSettingMode.Capture].iWidth          = 340;
            m_arrFrmSetting[(int)emSettingMode.Capture].sTitle          = "Capture settings";
            m_arrFrmSetting[(int)emSettingMode.Capture].sBtnCaption     = "Save";

            m_arrFrmSetting[(int)emSettingMode.Scale].emMode            = emSettingMode.Scale;
            m_arrFrmSetting[(int)emSettingMode.Scale].iWidth            = 410;
            m_arrFrmSetting[(int)emSettingMode.Scale].sTitle            = "Scale settings";
            m_arrFrmSetting[(int)emSettingMode.Scale].sBtnCaption       = "Entry";
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void  fInit()
        {
            
            //画面情報クリア
            pnlRange.Visible  = false;
            // All four panels are hidden and disabled first, so only the chosen one is shown and
            // can take focus.
            pnlRange.Enabled  = false;
            pnlScale.Visible  = false;
            pnlScale.Enabled  = false;
            pnlOutput.Visible = false;
            pnlOutput.Enabled = false;
            pnlCapture.Visible= false;
            pnlCapture.Enabled= false;

            Panel w_pnlView = null;

            //対象パネルの設定
            switch( m_emMode )
            {
            case emSettingMode.Range:
                pnlRange.Left = 0;
                pnlRange.Top = 0;
                pnlRange.Visible = true;
                pnlRange.Enabled = true;
                w_pnlView = pnlRange;
                break;
            case emSettingMode.Scale:
                pnlScale.Left = 0;
                pnlScale.Top = 0;
                pnlScale.Visible = true;
                pnlScale.Enabled = true;
                w_pnlView = pnlScale;
                break;
            case emSettingMode.OutData:
                pnlOutput.Left= 0;
                pnlOutput.Top = 0;
                pnlOutput.Visible = true;
                pnlOutput.Enabled = true;
                w_pnlView = pnlOutput;
                break;
            case emSettingMode.OutResult:
                pnlOutput.Left= 0;
                pnlOutput.Top = 0;
                pnlOutput.Visible = true;
                pnlOutput.Enabled = true;
                w_pnlView = pnlOutput;
                break;
            case emSettingMode.Capture:
                    pnlCapture.Left = 0;
                pnlCapture.Top = 0;
                pnlCapture.Visible = true;
                pnlCapture.Enabled = true;
                w_pnlView = pnlCapture;
                break;
            }

            //タイトルの設定
            this.Text           = m_arrFrmSetting[(int)m_emMode].sTitle;
            // The title and button caption come from the table, so Range and Scale show "Entry"
            // and the other modes show "Save".
            btnEntry.Text      = m_arrFrmSetting[(int)m_emMode].sBtnCaption;

            //フォーム全体のサイズを調整する
            //内容物のサイズを設定する
            //ディスプレイの起動ボタン調整
            int grpBtnPlt = w_pnlView.Top + w_pnlView.Height + 5;                                                   //ボタン群のトップを計算
            btnEntry.Top = grpBtnPlt;
            btnEntry.Left = 5;
            btnClose.Top = grpBtnPlt;                                                                       //ボタン群のトップを移動
            btnClose.Left = w_pnlView.Left + w_pnlView.Width - (btnClose.Width + 10);


            int fmMinHeight = grpBtnPlt + btnEntry.Height + 43;

            // The width comes from the per-mode table, while the height is taken from the button
            // position plus a fixed 43.
            this.Width          = m_arrFrmSetting[(int)m_emMode].iWidth;                                                        //横幅
            this.Height          = fmMinHeight;                                                                     //高さ

            w_pnlView = null;

            //レンジの最大値／最小値を
            fInitPnlRange();
            fInitPnlScale();
            fInitPnlCapture();
            fInitPnlOutput();


            return;
        }


        //出力設定の初期化
        public void fInitPnlOutput()
        {
            // In OutResult mode only one-file output is allowed: Individual is disabled and One
            // file is checked with its name box enabled. In OutData mode Individual is enabled and
            // starts unchecked, and One file starts unchecked with its name box disabled.
            bool w_sFlgIndiv = true;
            bool w_sFlgOne = false;
            if(m_emMode.Equals(emSettingMode.OutResult))
            {
                w_sFlgIndiv = false;
                w_sFlgOne   = true;
            }
            ckbOutputIndiv.Checked          = false;
            ckbOutputIndiv.Enabled          = w_sFlgIndiv;
            ckbOutputCollect.Checked        = w_sFlgOne;
            ckbOutputCollect.Enabled        = true;
            // Matches what ckbOutputCollect_CheckedChanged sets whenever the user toggles One file
            // later.
            txtOutputCollect.Enabled        = w_sFlgOne;
        }


        /// <summary>
        /// 画像保存設定の初期化
        /// </summary>
        private void fInitPnlCapture()
        {
            // NumericUpDown limits default to 0 to 100, so they are widened to the full decimal
            // range before fLoad assigns saved sizes; otherwise Value would throw
            // ArgumentOutOfRangeException.
            ntbCapImgWidth.Maximum          =decimal.MaxValue;
            ntbCapImgWidth.Minimum          =decimal.MinValue;
            ntbCapImgWidth.DecimalPlaces    =  0;
            ntbCapImgWidth.Increment        =  1;
            // Zero here means "no size given", and checkEntryCapture rejects it.
            ntbCapImgWidth.Value             =  0;

            ntbCapImgHeight.Maximum         =decimal.MaxValue;
            ntbCapImgHeight.Minimum         =decimal.MinValue;
            ntbCapImgHeight.DecimalPlaces   =  0;
            ntbCapImgHeight.Increment       =  1;
            ntbCapImgHeight.Value            =  0;
            return ;
        }


        /// <summary>
        /// レンジプロット設定の初期化
        /// </summary>
        private void fInitPnlRange()
        {
            //レンジプロットの初期化
            ntbRngStX.Maximum          =decimal.MaxValue;
            ntbRngStX.Minimum          =decimal.MinValue;
            // Range values allow eight decimal places and step by 0.01 with the arrows.
            ntbRngStX.DecimalPlaces    =  8;
            ntbRngStX.Increment        =  0.01m;
            ntbRngStX.Value             =  0;
            ntbRngLtX.Maximum          =decimal.MaxValue;
            ntbRngLtX.Minimum          =decimal.MinValue;
            ntbRngLtX.DecimalPlaces    =  8;
            ntbRngLtX.Increment        =  0.01m;
            ntbRngLtX.Value             =  0;

            ntbRngStY.Maximum          =decimal.MaxValue;
            ntbRngStY.Minimum          =decimal.MinValue;
            ntbRngStY.DecimalPlaces    =  8;
            ntbRngStY.Increment        =  0.01m;
            ntbRngStY.Value             =  0;
            ntbRngLtY.Maximum          =decimal.MaxValue;
            ntbRngLtY.Minimum          =decimal.MinValue;
            ntbRngLtY.DecimalPlaces    =  8;
            ntbRngLtY.Increment        =  0.01m;
            ntbRngLtY.Value             =  0;

            // Both plot type boxes start cleared; fLoad checks them again from the saved chart
            // type.
            ckbRngPltLine.Checked       =false;
            ckbRngPltDot.Checked        =false;

        }


        /// <summary>
        /// 標準化計算設定の初期化
        /// </summary>
        private void fInitPnlScale()
        {
            ntbSclRangeSt.Maximum        =decimal.MaxValue;
            ntbSclRangeSt.Minimum        =decimal.MinValue;
            ntbSclRangeSt.DecimalPlaces  =  8;
            ntbSclRangeSt.Increment      =  0.01m;
            ntbSclRangeSt.Value           =  0;

            ntbSclRangeLt.Maximum        =decimal.MaxValue;
            ntbSclRangeLt.Minimum        =decimal.MinValue;
            ntbSclRangeLt.DecimalPlaces  =  8;
            ntbSclRangeLt.Increment      =  0.01m;
            ntbSclRangeLt.Value           =  0;

            // Neither scaling option starts selected; if fLoad finds iSclFitMode other than 0 or
            // 1, both stay cleared and checkEntryScale rejects Entry.
            rdbSclPeak.Checked          = false;
            rdbSclRange.Checked         = false;

            lblSclRangeSt.Text          = DEF_STR;
            lblSclRangeLt.Text          = DEF_STR;


            // The labels stay hidden unless debugging, yet btnSclEntryClick reads its saved range
            // from their text.
            lblSclRangeSt.Visible       = m_bDebug;
            lblSclRangeLt.Visible       = m_bDebug;

        }


        /// <summary>
        /// ロード処理
        /// </summary>
        private void fLoad()
        {

            //設定情報をセットする
            ntbRng_SetValue(m_cDefSetting.cRngStart.X, m_cDefSetting.cRngStart.Y, m_cDefSetting.cRngLast.X, m_cDefSetting.cRngLast.Y);
            // Chart type maps to checkboxes: Line checks Line, plus Marker when bRngPltMark is
            // set; Point checks Marker only; any other type leaves both cleared. btnRngEntryClick
            // maps them back.
            if(m_cDefSetting.emRngPltType.Equals(SeriesChartType.Line))
            {
                ckbRngPltLine.Checked   = true;
                if(m_cDefSetting.bRngPltMark)
                    ckbRngPltDot.Checked    = true;
            }
            else if(m_cDefSetting.emRngPltType.Equals(SeriesChartType.Point))
                ckbRngPltDot.Checked    = true;

            //標準化設定情報
            ntbSclRange_SetValue(m_cDefSetting.cSclRange.Min, m_cDefSetting.cSclRange.Max);
            // The Leave handler is called directly to fill the converted labels; it reads only
            // sender, so null event args are fine.
            ntbSclRange_Leave(ntbSclRangeSt, null);
            ntbSclRange_Leave(ntbSclRangeLt, null);

            lblSclAxisX.Text = m_sOutputType + ":";

            // Mode 0 selects peak normalization and mode 1 selects range normalization.
            if(m_cDefSetting.iSclFitMode == 0)
            {
                rdbSclRange.Checked = false;
                rdbSclPeak.Checked  = true;
            }
            else if(m_cDefSetting.iSclFitMode == 1)
            {
                rdbSclPeak.Checked  = false;
                rdbSclRange.Checked = true;
            }
            
            //結果出力設定情報
            txtOutput.Text = m_cDefSetting.sOutPath;
            
            //スクリーンキャプチャ設定情報
            ckbCapInfo.Checked = m_cDefSetting.bCapInfo;
            // Must be -1, 0 or 1 because the combo holds two items.
            cmbCapInfoSpace.SelectedIndex = m_cDefSetting.iCapInfoSpace;
            ckbCapScale.Checked = m_cDefSetting.bCapScale;
            // Whole-number sizes go straight into Value; this works because fInitPnlCapture
            // widened the limits.
            ntbCapImgWidth.Value = m_cDefSetting.iCapImgWidth;
            ntbCapImgHeight.Value = m_cDefSetting.iCapImgHeight;
            return;
        }

        /// <summary>
        /// Taborderの設定
        /// </summary>
        private void fSetCtrlTabIndex()
        {
            // Tab order counts from 0 inside each container, because TabIndex only orders siblings
            // under the same parent.
            int iInd = 0;

            //大枠設定
            pnlRange.TabIndex    = iInd++;
            pnlScale.TabIndex    = iInd++;
            pnlCapture.TabIndex  = iInd++;
            pnlOutput.TabIndex   = iInd++;
            btnEntry.TabIndex     = iInd++;
            btnClose.TabIndex    = iInd++;

            //レンジパネル設定
            iInd = 0;
            grpRngPltType.TabIndex     = iInd++;
            grpRngPltRange.TabIndex    = iInd++;

            //図形表示
            iInd = 0;
            ckbRngPltLine.TabIndex       = iInd++;
            ckbRngPltDot.TabIndex        = iInd++;

            //図形表示範囲
            iInd = 0;
            ntbRngStX.TabIndex           = iInd++;
            ntbRngLtX.TabIndex           = iInd++;

            ntbRngStY.TabIndex           = iInd++;
            ntbRngLtY.TabIndex           = iInd++;

            btnRngReset.TabIndex         = iInd++;

            //スケーリング方法
            iInd = 0;
            rdbSclPeak.TabIndex          = iInd++;
            rdbSclRange.TabIndex          = iInd++;

            //スケーリング計算範囲
            grpSclRange.TabIndex = iInd++;


            iInd = 0;
            ntbSclRangeSt.TabIndex            = iInd++;
            ntbSclRangeLt.TabIndex            = iInd++;
            btnSclReset.TabIndex              = iInd++;

            //出力設定

            iInd = 0;
            // The browse panel comes first in the output group; inside it the path box (0) comes
            // before the browse button (1).
            pnlOutBrowse.TabIndex       = iInd++;
            ckbOutputIndiv.TabIndex     = iInd++;
            ckbOutputCollect.TabIndex   = iInd++;
            txtOutputCollect.TabIndex   = iInd++;

            iInd = 0;
            txtOutput.TabIndex        = iInd++;
            btnOutputBrowse.TabIndex  = iInd++;

            //キャプチャ設定
            iInd = 0;
            ckbCapInfo.TabIndex       = iInd++;
            pnlCapInfo.TabIndex       = iInd++;
            ntbCapImgWidth.TabIndex   = iInd++;
            ntbCapImgHeight.TabIndex  = iInd++;
            ckbCapScale.TabIndex      = iInd++;

            iInd = 0;
            cmbCapInfoSpace.TabIndex  = iInd++;                
        }


        /// <summary>
        /// フォルダ指定ダイアログを表示する
        /// </summary>
        /// <param name="title">フォルダ指定時のメッセージ</param>
        /// <param name="defDir">開かれるフォルダ</param>
        /// <param name="retPath">戻り値</param>
        /// <returns>true:選択 or false:キャンセル</returns>
        private bool fSelectFolder(string title, string defDir, ref string retPath)
        {
            // Cleared first so the caller gets an empty path when the dialog is cancelled.
            retPath = "";  
            bool w_ret = false;

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            folderBrowserDialog.SelectedPath = defDir;
            folderBrowserDialog.Description = title;
            folderBrowserDialog.ShowNewFolderButton =true;

            // Only OK returns true and fills retPath; any other result leaves "" and false.
            if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                retPath = folderBrowserDialog.SelectedPath;
                w_ret = true;
            }

            // Disposed here because the dialog is created anew on each call.
            folderBrowserDialog.Dispose();
            folderBrowserDialog = null;
            return w_ret;
        }

        /// <summary>
        /// ファイル名指定ダイアログを表示する
        /// </summary>
        /// <param name="filter">拡張子のフィルター</param>
        /// <param name="defext">デフォルト拡張子</param>
        /// <param name="title">ダイアログのタイトル</param>
        /// <param name="defdir">開かれるフォルダ</param>
        /// <param name="init">初期ファイル名</param>
        /// <returns></returns>
        private string fGetSaveFile(string filter, string defext, string title, string defDir="", string initfile="")
        {

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.DefaultExt          = defext;                       //拡張子を付さない場合の拡張子
            saveFileDialog1.AddExtension        = true;                         //ファイル名が拡張子を含んでいない場合、自動的に拡張子を付加する
            saveFileDialog1.RestoreDirectory    = true;
            saveFileDialog1.Filter              = filter;                       //保存ファイルダイアログボックスの拡張子の対象
            // FilterIndex counts from 1, so the first filter entry (.jpg) is preselected.
            saveFileDialog1.FilterIndex         = 1;                            //最初に表示するFilter条件
            saveFileDialog1.InitialDirectory    = defDir;                   //初期フォルダを指定
            saveFileDialog1.FileName            = initfile;                     //デフォルトファイル名
            saveFileDialog1.Title               = title;                        //ダイアログのタイトル
            // Stays empty unless OK is pressed, so callers treat a zero-length result as a cancel.
            string retSaveName = "";
            if(saveFileDialog1.ShowDialog() == DialogResult.OK) 
            {
                retSaveName = saveFileDialog1.FileName;
            }
            saveFileDialog1.Dispose();
            saveFileDialog1 = null;
            return  retSaveName;
        }


        /// <summary>
        /// 親フォームへ設定情報を渡す
        /// </summary>
        /// <param name="cData">設定情報</param>
        private void fPassParentSettingInfo(clsSettingInfo cData)
        {
            // Replaces the parent's m_cSettingInfo with cData.Clone(); every entry handler calls
            // this before closing with OK, and it is the only way results reach the parent.
            if(FRM_PARENT.m_cSettingInfo == null)
            {
                FRM_PARENT.m_cSettingInfo = new clsSettingInfo();
            }
            FRM_PARENT.m_cSettingInfo = cData.Clone();
            return;
        }




        /// <summary>
        /// 範囲プロットの保存
        /// </summary>
        private void btnRngEntryClick()
        {
            string w_sErrInfo = "";
            // On failure all collected errors are shown and the form stays open, with focus on the
            // range panel.
            if(!checkEntryRange(ref w_sErrInfo))
            {
                CLS_COMMON.showMsg(w_sErrInfo, 0);
                this.pnlRange.Focus();
                return;
            }

            double w_stX   = decimal.ToDouble(ntbRngStX.Value);
            double w_ltX   = decimal.ToDouble(ntbRngLtX.Value);
            double w_stY   = decimal.ToDouble(ntbRngStY.Value);
            double w_ltY   = decimal.ToDouble(ntbRngLtY.Value);

            // Line alone saves Line without markers, Line plus Marker saves Line with markers, and
            // Marker alone saves Point; checkEntryRange has already rejected the case with neither
            // box checked.
            SeriesChartType       w_emGraphType = SeriesChartType.Line;
            bool                  w_bMark       = false;
            if(ckbRngPltLine.Checked == true)
            {
                if (ckbRngPltDot.Checked == true)
                {
                    w_bMark = true;
                }
            }else
            {
                if(ckbRngPltDot.Checked == true)
                    w_emGraphType = SeriesChartType.Point;
            }

            m_cRetSetting.emRngPltType = w_emGraphType;
            m_cRetSetting.bRngPltMark = w_bMark;
            // The points are stored as float, so the 8-decimal inputs lose precision here.
            m_cRetSetting.cRngStart = new PointF((float)w_stX, (float)w_stY);
            m_cRetSetting.cRngLast = new PointF((float)w_ltX, (float)w_ltY);
            // A range entry also sets the scale range to the new X start and limit.
            m_cRetSetting.cSclRange = new clsDblRange(w_stX, w_ltX);

            //親へ情報を移す
            fPassParentSettingInfo(m_cRetSetting);

            // DialogResult is set before Close so the caller's ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
            Close();
        }



        /// <summary>
        /// 画像保存の保存ボタン処理
        /// </summary>
        private void btnCapEntryClick()
        {
            string w_sMsg   = "";
            string w_sErrInfo = "";
            if(!checkEntryCapture(ref w_sErrInfo))
            {
                CLS_COMMON.showMsg(w_sErrInfo, 0);
                return;
            }
            
            // A null selection appears as the placeholder only in the confirmation text; the
            // stored index is still -1.
            string w_sInfoSpace = (cmbCapInfoSpace.SelectedItem == null) ? DEF_STR : cmbCapInfoSpace.SelectedItem.ToString();                   //情報の場所
            // The values are whole numbers because DecimalPlaces is 0, and the cast keeps the
            // integer part.
            int    w_iImgWidth  = (int)ntbCapImgWidth.Value;                                        //出力サイズ情報  横
            int    w_iImgHeight = (int)ntbCapImgHeight.Value;                                       //出力サイズ情報  縦

            w_sMsg  = "Capture the Graph under the following conditions?\r\n\r\n";
            w_sMsg += "- Information space: [ " + w_sInfoSpace + " ]\r\n";
            w_sMsg += "- Image size: [ Width= " + w_iImgWidth.ToString() + " Height= " + w_iImgHeight.ToString() + " ]\r\n";
            // Answering No returns to the form without saving anything.
            if( CLS_COMMON.showMsg(w_sMsg, 3) == DialogResult.No)
            {
                return;
            }

            //保存フォルダ
            //保存ファイル
            string w_sTypeName  = "";
            string w_sTypeExt   = "";
            string w_sTypeTitle = "";
            string w_sDefDir    = "";

            // Produces "jpg file(*.jpg)|*.jpg|png file(*.png)|*.png|bmp file(*.bmp)|*.bmp", the
            // name|pattern pairs that SaveFileDialog.Filter expects.
            for(int i =0; i < ARR_IMG_TYPE.Length; i++)
            {
                string w_sExt   = ARR_IMG_TYPE[i].Replace(".","");                          //拡張子を作成する
                if(w_sTypeName.Length > 0)
                    w_sTypeName += "|";
                w_sTypeName +=  w_sExt + " file" + "(*" +  ARR_IMG_TYPE[i] + ")|*" + ARR_IMG_TYPE[i];             //ファイル設定であるname1|wild1|name2|wild2
            }

            w_sTypeTitle = "Capture screen plot";
            w_sDefDir    = "";
            string retSaveName = fGetSaveFile(w_sTypeName, w_sTypeExt, w_sTypeTitle, w_sDefDir);
            // A cancelled save dialog keeps the form open and nothing is saved.
            if(retSaveName.Length == 0)
            {
                return;
            }
            
            
            // Only these capture fields and the file name are written; the parent receives them
            // through the clone below.
            m_cRetSetting.bCapInfo      = ckbCapInfo.Checked;                       //情報付加
            m_cRetSetting.iCapInfoSpace = cmbCapInfoSpace.SelectedIndex;            //情報配置場所
            m_cRetSetting.iCapImgWidth  = w_iImgWidth;                             //キャプチャ保存画像サイズ横
            m_cRetSetting.iCapImgHeight = w_iImgHeight;                            //キャプチャ保存画像サイズ縦
            m_cRetSetting.sCapFile      = retSaveName;                             //保存ファイル名

            //親へ情報を移す
            fPassParentSettingInfo(m_cRetSetting);


            this.DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// 出力設定Entryクリック処理
        /// </summary>
        private void btnOutEntryClick()
        {
            string w_sErrInfo = "";
            if(!checkEntryOutput(ref w_sErrInfo))
            {
                CLS_COMMON.showMsg(w_sErrInfo, 0);
                return;
            }


            // The path is trimmed and then passed through chkPathEnd before storing; the one-file
            // name is stored even when One file is unchecked.
            m_cRetSetting.sOutPath      = CLS_COMMON.chkPathEnd(this.txtOutput.Text.Trim());
            m_cRetSetting.bOutIndiv     = ckbOutputIndiv.Checked;
            m_cRetSetting.bOutCollect   = ckbOutputCollect.Checked;
            m_cRetSetting.sOutCollect   = txtOutputCollect.Text.Trim();

            //親へ情報を移す
            fPassParentSettingInfo(m_cRetSetting);


            this.DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// 標準化処理 Enteryボタン処理
        /// </summary>
        private void btnSclEntryClick()
        {
            string w_sErrInfo = "";
            string w_sMsg     = "";
            if(!checkEntryScale(ref w_sErrInfo))
            {
                CLS_COMMON.showMsg(w_sErrInfo, 0);
                return;
            }


            // Peak fit is mode 0 and Range fit is mode 1; checkEntryScale has already ensured one
            // of them is selected.
            int w_iSclMode          = 0;
            string w_sSclMode       = "";

            if(rdbSclPeak.Checked == true)
            {
                w_iSclMode          = 0;
                w_sSclMode          = "Peak fit";
            }
            if(rdbSclRange.Checked == true)
            {
                w_iSclMode          = 1;
                w_sSclMode          = "Range fit"; 
            }

            w_sMsg = "Scale at the specified settings?\r\n";
            w_sMsg = w_sMsg + "- Scale mode: [ " + w_sSclMode + " ]\r\n";
            // The confirmation shows the raw input values, while the saved range comes from the
            // converted labels below.
            w_sMsg = w_sMsg + "- Range: [ " + ntbSclRangeSt.Value.ToString() + " - " + ntbSclRangeLt.Value.ToString() + " ]\r\n";
            if( CLS_COMMON.showMsg(w_sMsg, 3) == DialogResult.No)
            {
                return;
            }


            this.m_cRetSetting.iSclFitMode = w_iSclMode;

            // The labels are recomputed so they match the current inputs even if focus never left
            // an up-down.
            ntbSclRange_Leave(ntbSclRangeSt, null);
            ntbSclRange_Leave(ntbSclRangeLt, null);
            double w_valSt  = 0;
            double w_valLt  = 0;
            // If a label still holds the placeholder, TryParse fails and leaves 0 for that end of
            // the range.
            double.TryParse(lblSclRangeSt.Text, out w_valSt);
            double.TryParse(lblSclRangeLt.Text, out w_valLt);
            this.m_cRetSetting.cSclRange = new clsDblRange(w_valSt, w_valLt);

            //親へ情報を移す
            fPassParentSettingInfo(this.m_cRetSetting);



            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 範囲プロットの入力値チェック
        /// </summary>
        /// <param name="retErr">エラー内容</param>
        /// <return >チェック結果 true:正常  false:異常</return>
        private bool checkEntryRange(ref string retErr)
        {
            // Every failed check adds a line, so the user sees all problems at once; the heading
            // is added in front only when something failed.
            bool    isVal    = true;
            string  w_sMessage = "";

            double w_stX   = decimal.ToDouble(ntbRngStX.Value);
            double w_ltX   = decimal.ToDouble(ntbRngLtX.Value);
            double w_stY   = decimal.ToDouble(ntbRngStY.Value);
            double w_ltY   = decimal.ToDouble(ntbRngLtY.Value);

            //プロットタイプが選択されているか確認する
            if( ckbRngPltLine.Checked == false &&
                ckbRngPltDot.Checked == false )
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Please select the plot type.\r\n";
            }

            //最大値／最小値
            if( w_stX >= w_ltX ||
                w_stY >= w_ltY )
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Maximum value and the minimum value is invalid.\r\n";
            }else
            {
                // X is rejected only when the whole range lies outside the reset bounds. For
                // example, with bounds 0 to 10, a range of 10 to 12 is accepted because it touches
                // 10.
                if(w_ltX   < m_cDefSetting.cDefResetRangeStart.X ||
                    w_stX  > m_cDefSetting.cDefResetRangeLast.X   )
                {
                    isVal = false;
                    w_sMessage = w_sMessage + "- Range of the X-axis is invalid.\r\n";
                }
                // Y uses <= and >=, so merely touching the reset bounds is rejected. With bounds 0
                // to 10, a range of 10 to 12 fails here.
                if(w_ltY   <= m_cDefSetting.cDefResetRangeStart.Y ||
                    w_stY  >= m_cDefSetting.cDefResetRangeLast.Y   )
                {
                    isVal = false;
                    w_sMessage = w_sMessage + "- Range of the Y-axis is invalid.\r\n";
                }

                // The widths are positive here because of the first check, so Log10 is defined.
                double w_rngMaxMin_X = w_ltX - w_stX;
                double w_rngMaxMin_Y = w_ltY - w_stY;

                double w_rngMaxMinLog_X = Math.Log10(w_rngMaxMin_X);
                double w_rngMaxMinLog_Y = Math.Log10(w_rngMaxMin_Y);

                // Widths below 1e-6 are rejected; for example, a width of 0.0000005 has a log of
                // about -6.3.
                if(w_rngMaxMinLog_X < -6 || 
                    w_rngMaxMinLog_Y < -6) 
                {
                    isVal = false;
                    w_sMessage = w_sMessage + "- Input range is too narrow.\r\n";
                }
            }

            if(!isVal)
            {
                w_sMessage = "Input value is invalid.\r\n" + w_sMessage;
            }

            retErr = w_sMessage;

            return isVal;
        }

        /// <summary>
        /// 画像保存の入力値チェック
        /// </summary>
        /// <param name="retErr">エラー内容</param>
        /// <return >チェック結果 true:正常  false:異常</return>
        private bool checkEntryCapture(ref string retErr)
        {
            bool    isVal       = true;
            string  w_sMessage  = "";
            retErr = "";
            
            int    w_iImgWidth  = (int)ntbCapImgWidth.Value;                                        //出力サイズ情報  横
            int    w_iImgHeight = (int)ntbCapImgHeight.Value;                                       //出力サイズ情報  縦


            //出力サイズ
            if(w_iImgWidth == 0 || w_iImgHeight == 0)
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Please specify the image size.\r\n";
            }

            //出力位置情報
            if( ckbCapInfo.Checked == true && cmbCapInfoSpace.SelectedIndex == -1 )
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Please select the information position.\r\n";
            }

            if(!isVal)
            {
                w_sMessage = "Input value is invalid.\r\n" + w_sMessage;
            }

            retErr = w_sMessage;

            return isVal;
        }


        /// <summary>
        /// 出力設定入力値チェック
        /// </summary>
        /// <param name="retErr">エラー内容</param>
        /// <return >チェック結果 true:正常  false:異常</return>
        private bool checkEntryOutput(ref string retErr)
        {
            bool    isVal       = true;
            string  w_sMessage  = "";
            retErr = "";

            string w_sPath   = "";
            
            w_sPath = txtOutput.Text.Trim();
            // The output folder must pass chkDirExists after trimming.
            if(!CLS_COMMON.chkDirExists(w_sPath))
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Input path is invalid.\r\n";
            }


            //チェック方法設定
            if(ckbOutputIndiv.Checked == false && 
                ckbOutputCollect.Checked == false )
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Please select the output method.\r\n";
            }

            //統合出力の場合はファイル名のチェック
            if(ckbOutputCollect.Checked == true)
            {
                w_sPath = txtOutputCollect.Text.Trim();
                if(w_sPath.Length==0)
                {
                    isVal = false;
                    w_sMessage = w_sMessage + "- Please enter the output file name.\r\n";
                }else
                {
                    // The one-file name is checked by chkSaveFile, and its error text comes from
                    // getErrMsg.
                    if(!CLS_COMMON.chkSaveFile(w_sPath))            //ファイル名のみのチェック
                    {
                        isVal = false;
                        w_sMessage = w_sMessage + "- " + CLS_COMMON.getErrMsg() + "\r\n";
                    }
                }
            }

            if(!isVal)
            {
                w_sMessage = "Input value is invalid.\r\n" + w_sMessage;
            }

            retErr = w_sMessage;

            return isVal;
        }


        /// <summary>
        /// 標準化処理 入力値チェック
        /// </summary>
        /// <param name="retErr">エラー内容</param>
        /// <return >チェック結果 true:正常  false:異常</return>
        private bool checkEntryScale(ref string retErr)
        {
            bool    isVal       = true;
            string  w_sMessage  = "";
            retErr = "";

            //チェック方法設定
            if(rdbSclPeak.Checked == false && 
                rdbSclRange.Checked == false )
            {
                isVal = false;
                w_sMessage = w_sMessage + "- Please select the scaling type.\r\n";
            }else
            {
                double w_stX    = decimal.ToDouble(ntbSclRangeSt.Value);
                double w_ltX    = decimal.ToDouble(ntbSclRangeLt.Value);

                //最大値／最小値
                if(w_stX > w_ltX)
                {
                    isVal = false;
                    w_sMessage = w_sMessage + "- Maximum value and the minimum value is invalid.\r\n";
                }
            }

            if(!isVal)
            {
                w_sMessage = "Input value is invalid.\r\n" + w_sMessage;
            }

            retErr = w_sMessage;

            return isVal;
        }



        /// <summary>
        /// フォームクローズ
        /// </summary>
        private void fmAnaPltSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the helper and the reference data and forces a collection once the dialog is
            // closed.
            CLS_COMMON = null;

            m_cReferData = null;
            GC.Collect();
        }

        /// <summary>
        /// コントロールの入力中処理
        /// </summary>
        private void control_Enter(object sender, EventArgs e)
        {
            Control w_con = (Control)sender;
            // Highlights the control that has focus; control_Leave restores the window colour.
            w_con.BackColor = Color.LemonChiffon;
            w_con.Select();
        }

        /// <summary>
        /// コントロールの入力終了処理
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            Control w_con = (Control)sender;
            w_con.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// NumericUpdown処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntb_Leave(object sender, EventArgs e)
        {

            NumericUpDown ntbWk = (NumericUpDown)sender;

            // If the user cleared the text, the box shows the current Value again instead of
            // staying blank.
            if(ntbWk.Text.Trim().Length == 0)
            {
                ntbWk.Text = ntbWk.Value.ToString();
            }

            control_Leave(sender, e);
        }

        /// <summary>
        /// 画像保存設定のNumericUpdownのフォーカスが外れた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntbImgScale_Leave(object sender, EventArgs e)
        {
            ntb_Leave(sender, e);

            // With fixed rate on, the other dimension follows using dCapImgRaito as height per
            // width. For example, ratio 0.75: width 800 gives height 600, and height 600 gives
            // width 800.
            if(ckbCapScale.Checked)
            {
                int w_width     = (int)ntbCapImgWidth.Value;
                int w_height    = (int)ntbCapImgHeight.Value;
                double w_val    = 0;
                string w_sName  = ((Control)sender).Name;


                // The changed control is identified by its Name string, so renaming either up-down
                // breaks this branch.
                switch(w_sName)
                {
                case "ntbCapImgWidth":
                    {
                        w_val      = m_cDefSetting.dCapImgRaito * w_width;
                        // Math.Round rounds a .5 result to the nearest even integer.
                        w_height   = (int)Math.Round(w_val);
                        ntbCapImgHeight.Value    = w_height;
                    }
                    break;
                case "ntbCapImgHeight":
                    {
                        w_val     = w_height / m_cDefSetting.dCapImgRaito;
                        w_width   = (int)Math.Round(w_val);
                        ntbCapImgWidth.Value    = w_width;
                    }
                    break;
                }

            }
        }
        

        /// <summary>
        /// 標準化計算設定のNumericUpdownのフォーカスが外れた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ntbSclRange_Leave(object sender, EventArgs e)
        {
            ntb_Leave(sender, e);

            //標準化情報にアニソン置換数するラベルをセットする
            NumericUpDown   w_ntb = (NumericUpDown)sender;
            double w_val    = decimal.ToDouble(w_ntb.Value);
            double w_rval   = 0;

            string w_sVal   = DEF_STR;
            if(!double.IsNaN(w_val))
            {
                // The input passes through getAxisXValToApprox for the X axis; a NaN result leaves
                // the placeholder in the label.
                w_rval = m_cReferData.getAxisXValToApprox(emMaxMinType.X, w_val);
                if(!double.IsNaN(w_rval))
                {
                    w_sVal   = w_rval.ToString();
                }
            }
            // The sender's Name decides which label is updated; any other control updates neither.
            switch(w_ntb.Name)
            {
                case "ntbSclRangeSt":   lblSclRangeSt.Text    = w_sVal; break;
                case "ntbSclRangeLt":   lblSclRangeLt.Text    = w_sVal; break;
            }
            w_ntb = null;
        }


        /// <summary>
        /// 統合ファイルボタンによるドキュメントの表示
        /// </summary>
        private void ckbOutputCollect_CheckedChanged(object sender, EventArgs e)
        {
            // The file name box is enabled only while One file is checked.
            txtOutputCollect.Enabled = ckbOutputCollect.Checked;
        }

        /// <summary>
        /// 情報挿入チェックによる画面表示
        /// </summary>
        private void ckbCapInfo_CheckedChanged(object sender, EventArgs e)
        {
            // The position controls can be used only while information output is checked.
            pnlCapInfo.Enabled = ckbCapInfo.Checked;
        }

        /// <summary>
        /// Entryボタンの処理
        /// </summary>
        private void btnEntry_Click(object sender, EventArgs e)
        {
            // Dispatches to the handler for the current mode; OutData and OutResult share one
            // handler, and None does nothing.
            switch(m_emMode)
            {
            case emSettingMode.Range:       //レンジ設定モード
                btnRngEntryClick();
                break;

            case emSettingMode.Scale:       //標準化設定モード
                btnSclEntryClick();
                break;

            case emSettingMode.OutData:
            case emSettingMode.OutResult:   //結果出力データ設定
                btnOutEntryClick();
                break;

            case emSettingMode.Capture:     //キャプチャー設定
                btnCapEntryClick();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Closeボタンのクリック処理
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel skips fPassParentSettingInfo, so the parent keeps its previous settings.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// プロット座標情報リセットボタン
        /// </summary>
        private void btnRngReset_Click(object sender, EventArgs e)
        {
            // Restores the default reset bounds from the settings, not the values loaded at start.
            ntbRng_SetValue(m_cDefSetting.cDefResetRangeStart.X, m_cDefSetting.cDefResetRangeStart.Y, m_cDefSetting.cDefResetRangeLast.X, m_cDefSetting.cDefResetRangeLast.Y);
        }

        /// <summary>
        /// 標準化設定リセットボタン
        /// </summary>
        private void btnSclReset_Click(object sender, EventArgs e)
        {
            // The scale range resets to the X reset bounds, and the labels are recomputed for the
            // new values.
            ntbSclRange_SetValue(m_cDefSetting.cDefResetRangeStart.X, m_cDefSetting.cDefResetRangeLast.X);
            ntbSclRange_Leave(ntbSclRangeSt, null);
            ntbSclRange_Leave(ntbSclRangeLt, null);
        }

        /// <summary>
        /// 出力設定画面ボタン
        /// </summary>
        private void btnOutputBrowse_Click(object sender, EventArgs e)
        {
            string retPath  = "";
            // The current path is the starting folder; on cancel the text is left unchanged.
            if(fSelectFolder("Select the data folder.", txtOutput.Text.Trim(), ref retPath))
            {
                txtOutput.Text = retPath;
            }
            return;
        }


        #region レンジ部分

        /// <summary>
        /// レンジ値設定
        /// </summary>
        /// <param name="dMinX">レンジ最小値x</param>
        /// <param name="dMaxX">レンジ最大値x</param>
        private void ntbRng_SetValue(double dMinX, double dMinY, double dMaxX, double dMaxY )
        {
            // Values are rounded with getRoundNumeric to the up-down's eight decimal places before
            // the decimal cast; the last argument is 2 for starts and 1 for limits.
            ntbRngStX.Value = (decimal)CLS_COMMON.getRoundNumeric(dMinX, ntbRngStX.DecimalPlaces, 2);
            ntbRngLtX.Value = (decimal)CLS_COMMON.getRoundNumeric(dMaxX, ntbRngLtX.DecimalPlaces, 1);
            ntbRngStY.Value = (decimal)CLS_COMMON.getRoundNumeric(dMinY, ntbRngStY.DecimalPlaces, 2);
            ntbRngLtY.Value = (decimal)CLS_COMMON.getRoundNumeric(dMaxY, ntbRngLtY.DecimalPlaces, 1);
            return ;
        }

        #endregion

        #region 標準化計算部分
        /// <summary>
        /// レンジ値設定
        /// </summary>
        /// <param name="dMin">レンジ最小値</param>
        /// <param name="dMax">レンジ最大値</param>
        private void ntbSclRange_SetValue(double dMin, double dMax)
        {
            // The decimal places come from the range up-downs, which are 8, the same as the scale
            // up-downs.
            ntbSclRangeSt.Value = (decimal)CLS_COMMON.getRoundNumeric(dMin, ntbRngStX.DecimalPlaces, 2);
            ntbSclRangeLt.Value = (decimal)CLS_COMMON.getRoundNumeric(dMax, ntbRngStY.DecimalPlaces, 1);
            return;
        }
        #endregion


    }
}
